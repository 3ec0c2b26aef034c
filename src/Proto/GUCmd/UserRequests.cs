/*
 * Builds the request messages the client sends. Each class with data encodes its fields through
 * GetData into a ProtoBuffer, using ProtoBasic.EncoderBody with fixed field numbers. Classes with
 * only an empty constructor have no payload and no GetData. Optional fields are written only when
 * their has_ flag is set, and the constructors decide those flags. UHBRes can also decode, reading
 * field 1 back into timestamp.
 */
using System;
using Proto.Basic;
using Proto.Model;

namespace Proto.GUCmd
{
    public class UChooseTable
    {
        /// <summary>
        /// Encoded from a long as field 1.
        /// </summary>
        public long table_id;

        /// <summary>
        /// The only constructor sets has_type to true, so every instance writes field 2.
        /// </summary>
        public bool has_type = false;
        public int type;

        public UChooseTable(long table_id,int type)
        {
            this.table_id = table_id;

            has_type = true;
            this.type = type;
        }

        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.table_id));
            if (has_type)
            {
                buf.AddBytes(ProtoBasic.EncoderBody(2, this.type));
            }

            return buf.GetData();
        }
    }

    /// <summary>
    /// Like UShowTable, UOutLook, UBackToTable and the other classes here that have only an empty
    /// constructor, this class has no fields and no GetData.
    /// </summary>
    public class ULeaveTable
    {
        public ULeaveTable() 
        {
        }
    }

    public class UShowTable
    {
        public UShowTable() { }
    }

    public class UKickOut
    {
        public int seat;
        public UKickOut(int seat)
        {
            this.seat = seat;
        }

        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.seat));
            return buf.GetData();
        }
    }

    public class UChooseSeat
    {
        public int seat;
        public UChooseSeat(int seat)
        {
            this.seat = seat;
        }
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, seat));

            return buf.GetData();
        }
    }

    public class UReady
    {
        /// <summary>
        /// Sent unchanged as field 1, with no range check here; the same holds for
        /// temp_leave_or_not in UTempLeave.
        /// </summary>
        public int ready_or_not;
        public UReady(int ready_or_not)
        {
            this.ready_or_not = ready_or_not;
        }
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, ready_or_not));

            return buf.GetData();
        }
    }

    public class UOutLook
    {
        public UOutLook() { }
    }

    public class UBackToTable
    {
        public UBackToTable() { }
    }

    public class UTempLeave
    {
        public int temp_leave_or_not;
        public UTempLeave(int temp_leave_or_not)
        {
            this.temp_leave_or_not = temp_leave_or_not;
        }

        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, temp_leave_or_not));

            return buf.GetData();
        }
    }

    public class UJinGong
    {
        public byte poker;
        public UJinGong(byte poker)
        {
            this.poker = poker;
        }
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            // The byte is widened to int before encoding, the same way UHuanGong and MCardLayout
            // write their single card byte.
            buf.AddBytes(ProtoBasic.EncoderBody(1, (int)this.poker));

            return buf.GetData();
        }
    }

    public class UHuanGong
    {
        public byte poker;
        public UHuanGong(byte poker)
        {
            this.poker = poker;
        }
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, (int)this.poker));

            return buf.GetData();
        }
    }

    public class UChuPai
    {
        public string key;
        /// <summary>
        /// Must be set: GetData calls pattern.GetData() and nests its bytes as field 2, so a null
        /// pattern throws NullReferenceException.
        /// </summary>
        public Proto.Model.CPokerPattern pattern;
        public UChuPai(string key, Proto.Model.CPokerPattern pattern)
        {
            this.key = key;
            this.pattern = pattern;
        }
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            // The key goes out as field 1 text ahead of the nested pattern bytes.
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.key));
            buf.AddBytes(ProtoBasic.EncoderBody(2, this.pattern.GetData()));

            return buf.GetData();
        }
    }

    public class UHostInfo
    {
        public UHostInfo() { }
    }

    public class UMatch
    {
        public UMatch() { }
    }

    public class UCancelMatch
    {
        public UCancelMatch() { }
    }

    public class UCommodityList
    {
        public UCommodityList() { }
    }

    public class UMyBag
    {
        public UMyBag() { }
    }

    public class UBuyCommodity
    {
        public string cname;
        public int count;

        /// <summary>
        /// Only the constructor that takes a receiver sets has_receiver, and GetData writes field 3
        /// only in that case.
        /// </summary>
        public bool has_receiver = false;
        public string reveiver;

        public int time_unit;
        public int currency_type;
        public UBuyCommodity(string cname, int count, int time_unit, int currency_type)
        {
            this.cname = cname;
            this.count = count;
            this.time_unit = time_unit;
            this.currency_type = currency_type;
        }

        /// <summary>
        /// Runs the four-argument constructor first to fill the common fields, then stores the
        /// receiver and sets its flag.
        /// </summary>
        public UBuyCommodity(string cname, int count, string receiver, int time_unit, int currency_type)
            : this(cname, count, time_unit, currency_type)
        {
            this.reveiver = receiver;

            this.has_receiver = true;
        }

        /// <summary>
        /// Field order is 1, 2, an optional 3, then 4 and 5. Without a receiver, the encoded
        /// message goes straight from field 2 to field 4.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.cname));
            buf.AddBytes(ProtoBasic.EncoderBody(2, this.count));
            if (has_receiver)
            {
                buf.AddBytes(ProtoBasic.EncoderBody(3, this.reveiver));
            }
            buf.AddBytes(ProtoBasic.EncoderBody(4, this.time_unit));
            buf.AddBytes(ProtoBasic.EncoderBody(5, this.currency_type));

            return buf.GetData();

        }
    }

    public class UUseCommodity
    {
        public string cname;
        public int count;
        public int use_or_not;
        public UUseCommodity(string cname, int count, int use_or_not)
        {
            this.cname = cname;
            this.count = count;
            this.use_or_not = use_or_not;
        }
        /// <summary>
        /// Always writes all three fields in order, and use_or_not is sent as a plain int.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.cname));
            buf.AddBytes(ProtoBasic.EncoderBody(2, this.count));
            buf.AddBytes(ProtoBasic.EncoderBody(3, this.use_or_not));

            return buf.GetData();

        }
    }

    public class UHBRes
    {
        /// <summary>
        /// Starts at 0, so a ParseFrom input with no field 1 yields a timestamp of 0.
        /// </summary>
        public long timestamp = 0;

        public UHBRes() { }

        public UHBRes(long time_stamp) {
            this.timestamp = time_stamp;
        }

        /// <summary>
        /// Encodes timestamp as field 1, the same field that ParseFrom reads back.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1,this.timestamp));

            return buf.GetData();
        }

        /// <summary>
        /// Reads field 1 as a long varint into timestamp. A wrong wire type throws an Exception
        /// here, unlike SHallData and SRoomData, which only log. Any other field number returns at
        /// once with what has been read so far.
        /// </summary>
        public static UHBRes ParseFrom(byte[] buf, int offset, int size)
        {
            UHBRes res = new UHBRes();
            int addr = offset;
            while (addr < offset + size)
            {
                int field_num;
                int header_length = ProtoBasic.GetHeaderLength(buf, addr);
                field_num = ProtoBasic.GetFieldNum(buf, addr);
                WireType wire_type = ProtoBasic.GetWireType(buf, addr);

                //move the address to the body
                addr += header_length;
                switch (field_num)
                {
                case 0x01://timestamp 时间戳
                    {
                        if (wire_type == WireType.Varint)
                        {
                            int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
                            long timestamp = ProtoBasic.GetLong(buf, addr);
                            // The cursor moves by the varint's encoded length from
                            // GetVarintDataLeng, not by a fixed eight bytes.
                            addr += varintData_length;

                            res.timestamp = timestamp;
                        }
                        else
                        {
                            throw new Exception("error");
                        }
                    } break;
                default:
                    {
                        return res;
                    }
                }
            }

            return res;
        }

    }

    public class UEscape
    {
        public UEscape()
        {
        }
    }
}
