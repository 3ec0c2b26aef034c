/*
 * Decodes a room message from a byte window into public fields, most paired with a has_ flag that
 * records whether the field arrived. Nested tables and currency entries are handed to
 * CTable.ParseFrom and Currency.ParseFrom, each limited to its own length-delimited slice of the
 * same buffer, and appended to lists. ToString writes the flagged fields for debugging. DispInd
 * and IsError derive values from room_id and type after parsing.
 */
using System;
using System.Collections.Generic;
using Proto.Basic; 
using System.Text;
using System.Linq;
using UnityEngine;

namespace Proto.Model { 
   public class CRoom { 
       // fields declare
              public List<CTable>  tables = new List<CTable>();
 
               /// <summary>
               /// Private, so only ToString can see whether room_id was received. Outside code sees
               /// just the value, which is 0 when absent.
               /// </summary>
               private bool  has_room_id;
               public long  room_id;
 
               /// <summary>
               /// Also private. IsError reads type directly and cannot tell an absent field 2 from
               /// a received 0.
               /// </summary>
               private bool  has_type;
               public int  type;
 
               public bool  has_max_player_num;
               public long  max_player_num;
 
               public bool  has_current_player_num;
               public long  current_player_num;
 
              public bool  has_score_threshold;
               public int  score_threshhold;
 
               public bool  has_vip_threshhold;
               public int  vip_shreshhold;
 
              public bool  has_money_threshhold;
               public int  money_thresh_hold;
 
               public bool  has_target_host;
               public PokerNumType  target_host;
 
               public bool  has_room_name;
               public string  room_name;
 
              public bool  has_description;
               public string  description;
 
             /// <summary>
             /// Created inline like tables, so both lists are never null on a new object. ParseFrom
             /// appends one Currency per field 12.
             /// </summary>
             public List<Currency>  currency_threshhold = new List<Currency>();
 
              /// <summary>
              /// with_audience and race_id have no has_ flag, so an absent field and a received 0
              /// look the same.
              /// </summary>
              public int  with_audience;
 
              public int  race_id;
  
              public bool  hasPicName;//添加字段hasPicName用来判断是否有传递房间图片名 2015-12-25
              public string  picName;//添加字段picName用来接收房间图片名 2015-12-25
 
             // [2] object method.
            public CRoom() {
            } 
            /// <summary>
            /// Reads fields from buf starting at offset until pos reaches offset + size. For each
            /// field, the header length, field number and wire type are all read at the same
            /// position, and only then is pos moved past the header. The value is then read and pos
            /// moved past it. A field that appears twice overwrites a scalar or appends to a list.
            /// </summary>
            public static CRoom ParseFrom (byte[] buf, int offset, int size) {
                CRoom message = new CRoom();
                int pos = offset;
                while(pos<offset+size) {
                    int headLength = ProtoBasic.GetHeaderLength(buf, pos);
                    int fieldNum = ProtoBasic.GetFieldNum(buf,pos);
                    WireType wireType = ProtoBasic.GetWireType(buf,pos);
                    pos += headLength;
                    switch(fieldNum) {
                        case 1:
                            // On a wire-type mismatch, "error" is logged and break leaves the
                            // switch. pos is not moved past the value, so the next pass reads from
                            // just after the header.
                            if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                            }
                            // pos advances by the number of bytes the varint occupies, as given by
                            // GetVarintDataLeng, not by the decoded value.
                            int var_leng_1 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            // Fields 1, 3 and 4 are read as long through GetLong. The other varint
                            // fields use GetInt.
                            long value_1 = ProtoBasic.GetLong(buf,pos);
                            pos += var_leng_1;
                            message.room_id = value_1;
                            message.has_room_id = true;
                            break;
                        case 2:
                            if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                            }
                            int var_leng_2 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_2 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_2;
                            message.type = value_2;
                            message.has_type = true;
                            break;
                        case 3:
                            if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                            }
                            int var_leng_3 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            long value_3 = ProtoBasic.GetLong(buf,pos);
                            pos += var_leng_3;
                            message.max_player_num = value_3;
                            message.has_max_player_num = true;
                            break;
                        case 4:
                            if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                            }
                            int var_leng_4 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            long value_4 = ProtoBasic.GetLong(buf,pos);
                            pos += var_leng_4;
                            message.current_player_num = value_4;
                            message.has_current_player_num = true;
                            break;
                        case 5:
                            if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                            }
                            int var_leng_5 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_5 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_5;
                            message.score_threshhold =   value_5 ;
                            message.has_score_threshold = true;
                            break;
                        case 6: 
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_6 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_6 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_6;
                             message.vip_shreshhold =   value_6 ;
                             message.has_vip_threshhold = true;
                             break;
                        case 7: 
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_7 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_7 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_7;
                             message.money_thresh_hold =   value_7 ;
                             message.has_money_threshhold = true;
                             break;
                         case 8:
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_8 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_8 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_8;
                             // The cast accepts any int, including values that have no named
                             // PokerNumType member. No range check is made.
                             message.target_host =  (PokerNumType)value_8 ;
                             message.has_target_host = true;
                             break;
                         case 9: 
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            // A length-delimited field starts with a varint length. For example,
                            // with a one-byte length of 5 at pos 10, pos moves to 11, the payload
                            // is bytes 11 to 15, and pos ends at 16.
                            int var_leng_9 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_9 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_9;
                            // CTable.ParseFrom sees only this length_9-byte window. pos then
                            // advances by the declared length whatever the nested parser read, so
                            // the outer loop resumes after the sub-message even if the table
                            // parser stopped early.
                            message.tables.Add(CTable.ParseFrom(buf, pos,length_9));
                            pos += length_9;
                            break;
                        case 10: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_10 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_10 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_10;
                             // Decodes exactly length_10 bytes. A zero length still sets
                             // has_room_name.
                             message.room_name  = ProtoBasic.GetString(buf,pos,length_10);
                             message.has_room_name = true;
                             pos += length_10;
                             break;
                        case 11: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_11 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_11 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_11;
                             message.description  = ProtoBasic.GetString(buf,pos,length_11);
                             message.has_description = true;
                             pos += length_11;
                             break;
                        case 12: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_12 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_12 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_12;
                             // Same windowing as the tables case: each field 12 adds one Currency,
                             // and pos skips the whole slice.
                             message.currency_threshhold.Add(Currency.ParseFrom(buf, pos,length_12));
                             pos += length_12;
                             break;
                         case 13:
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_13 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_13 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_13;
                             // No flag is set for fields 13 and 14, unlike the other scalar
                             // fields.
                             message.with_audience =   value_13 ;
                             break;
                        case 14:
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
 
                             int var_leng_14 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_14 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_14;
                             message.race_id =   value_14 ;
                             break;
                        case 15: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_15 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_15 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_15;
                             // The flag and the string are set together, so a received picName
                             // always has hasPicName true.
                             message.hasPicName = true;
                             message.picName  = ProtoBasic.GetString(buf,pos,length_15);
                             pos += length_15;
                             break;
                        // An unknown field number ends parsing without any log, and fields after
                        // it in the window are not read.
                        default:
                             return message;
                    }
                }
                // Reached once pos is at or past offset + size. Because the test uses <, a value
                // that runs past the end also ends the loop here.
                return message;
            } 
 
           /// <summary>
           /// Writes only fields whose flags are set, then always the table count and each
           /// currency, with labels and values run together. A room with room_id 3 and type 2 and
           /// nothing else gives "CRoom:room ID=3type=2tables count=0currency list=".
           /// with_audience, race_id, picName and the tables themselves are left out.
           /// </summary>
           public override string ToString() {
               StringBuilder builder = new  StringBuilder("CRoom:");
               if(has_room_id) {
                builder.Append("room ID=");
                builder.Append(room_id);
               }
               if(has_type) {
                builder.Append("type=");
                builder.Append(type);
               }
               if(has_max_player_num) {
                builder.Append("max player number=");
                builder.Append(max_player_num);
               }
               if(has_current_player_num) {
                builder.Append("current player number=");
                builder.Append(current_player_num);
               }
               if(has_score_threshold) {
                builder.Append("score threshhold=");
                builder.Append(score_threshhold);
               }
               if(has_vip_threshhold) {
                builder.Append("vip threshhold=");
                builder.Append(vip_shreshhold);
               }
               if(has_money_threshhold) {
                builder.Append("money threshhold=");
                builder.Append(money_thresh_hold);
               }
               if(has_target_host) {
                builder.Append("target threshhold=");
                // Appending an enum writes its member name, or its number when no member matches.
                builder.Append(target_host);
               }
               builder.Append("tables count=");
                builder.Append(tables.Count);
               if(has_room_name) {
                builder.Append("room name =");
                builder.Append(room_name);
               }
               if(has_description) {
                builder.Append("description =");
                builder.Append(description);
               }
               builder.Append("currency list=");
               foreach(var item in currency_threshhold) {
                builder.Append(item.ToString());
                }
                return builder.ToString();
           }

        ////////////////////////////////////////////
        // 用最简单的方式来实现客户端对于房间ID的需要
        public long DispInd
        {
            get
            {
                // Worked out on each read, not stored. room_id 0 gives 1 and room_id 41 gives 42.
                // If field 1 never arrived, room_id is 0 and this still returns 1.
                return this.room_id + 1;
            }
        }
        // 简单错误测试
        public bool IsError
        {
            get
            {
                // True for 0 or any negative type. This includes a room whose field 2 never
                // arrived, since type then keeps its default of 0.
                return (this.type < 1); //房间的类型不对
            }
        }
    }
}
