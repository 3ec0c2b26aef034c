/*
 * Encodes and decodes a poker pattern message with two fields: an int type (field 1) and a byte
 * list of pokers (field 2). GetData writes the fields through ProtoBuffer. ParseFrom reads them
 * back from a window of a shared buffer, and ToString builds a debug line. Type is treated as
 * required: if it is absent, parsing logs "miss type" but still returns the object.
 */
using System;
using System.Text;
using System.Linq;
using Proto.Basic; 
using UnityEngine;
using System.Collections.Generic;

namespace Proto.Model {
   /// <summary>
   /// 扑克牌型
   /// </summary>
   public class CPokerPattern {
        // fields declare
        /// <summary>
        /// 牌型类型
        /// </summary>
        private bool  has_type;
        public int type;
 
        /// <summary>
        /// 扑克"列表"
        /// </summary>
        public bool  haspokers;
        /// <summary>
        /// Each element comes from one raw byte of field 2. ParseFrom appends to this list, so a
        /// repeated field 2 adds to earlier entries instead of replacing them.
        /// </summary>
        public List<byte> pokers ;
  
     // [2] object method.
        public CPokerPattern() {
            pokers = new List<byte>();
        }
        /// <summary>
        /// Keeps the caller's list by reference, so later changes the caller makes show up here.
        /// has_type and haspokers stay false. pokers must not be null, because GetData and ToString
        /// read it.
        /// </summary>
        public CPokerPattern(int type, List<byte> pokers) {
            this.type = type;
            this.pokers = pokers;
        }


        public Byte[] GetData() {
            ProtoBuffer protoBuffer = new ProtoBuffer();
            protoBuffer.AddBytes(ProtoBasic.EncoderBody(1, this.type));
            // An empty list writes no field 2, so a decoded copy has haspokers false.
            if(this.pokers.Count>0) {
                protoBuffer.AddBytes(ProtoBasic.EncoderBody(2, this.pokers.ToArray()));
            }
 
            return protoBuffer.GetData();
        }
 
        public static CPokerPattern ParseFrom (byte[] buf, int offset, int size) {
            CPokerPattern message = new CPokerPattern();
            int pos = offset;
            while(pos<offset+size) {
                int headLength = ProtoBasic.GetHeaderLength(buf, pos);
                int fieldNum = ProtoBasic.GetFieldNum(buf,pos);
                WireType wireType = ProtoBasic.GetWireType(buf,pos);
                pos += headLength;
                switch(fieldNum) {
                    case 1:
                        if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                        }
                        int var_leng_1 = ProtoBasic.GetVarintDataLeng(buf,pos);
                        int value_1 = ProtoBasic.GetInt(buf,pos);
                        pos += var_leng_1;
                        message.type =  value_1;
                        message.has_type = true;
                        break;
                    case 2: 
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                        }
                        int var_leng_2 = ProtoBasic.GetVarintDataLeng(buf,pos);
                        int length_2 = ProtoBasic.GetInt(buf,pos);
                        pos += var_leng_2;
                        // Copies length_2 raw bytes, one per element. For example, a length of 2
                        // followed by bytes 3 and 14 gives pokers {3, 14} and moves pos on by 2.
                        for(int i=0;i<length_2;i++) {
                            message.pokers.Add(buf[pos+i]);
                        }
                        message.haspokers = true;
                        pos += length_2;
                        break;
                    default:
                        if(!message.has_type) {
                            Debug.LogError("miss type");
                        }
                        // An unknown field number ends parsing at once and returns what has been
                        // read so far. The rest of the window is not read.
                        return message;
                }
            }
            if(!message.has_type) {
                Debug.LogError("miss type");
            }
            return message;
        } 
 
        public override string ToString() {
            StringBuilder builder = new  StringBuilder("CPokerPattern:");
            // No separator goes between parts, and each poker gets a leading comma. Type 5 with
            // pokers {3, 14} gives "CPokerPattern:type=5pokers=,3,14".
            builder.Append("type="+type);
            builder.Append("pokers=");
            foreach(var item in pokers) {
                builder.Append(","+item);
                }
            return builder.ToString();
        }
   }
}
