/*
 * Turns byte ranges received from a server into plain objects with public fields, one class per
 * message, and builds the heartbeat message sent the other way. Each static ParseFrom walks the
 * range from offset to offset+size with a local cursor pos. At each step it reads a field header,
 * moves past it, and picks a branch by field number. Within that branch it checks the wire type,
 * then reads a number, a string or a nested message. Nested messages are handed as a sub-range to
 * the nested type's own ParseFrom, so parsing recurses through the model types. No state is shared
 * between calls; callers only need to pass the bounds of one message body.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Model;
using Proto.Basic;

namespace Proto.FenmeTo
{
    /// <summary>
    /// Login reply: an integer result code plus up to three optional nested parts. Each part has a
    /// has_ flag that is set only when its field is actually parsed.
    /// </summary>
    public class SLoginResult
    {
        public int result;
        /// <summary>
        /// Stays false unless field 2 is decoded. While false, user keeps its default of null, and
        /// ToString relies on this flag to avoid touching it.
        /// </summary>
        public bool has_user = false;
        public CUser user;
        public bool has_hall_data = false;
        public SHallData hall_data;
        public bool has_room_data = false;
        public SRoomData room_data;

        public SLoginResult()
        {
        }

        /// <summary>
        /// Decodes fields 1 to 4 from buf[offset, offset+size). A field that never appears keeps
        /// its default: result stays 0 and each flag stays false. If a field repeats, the later
        /// value overwrites the earlier one.
        /// </summary>
        public static SLoginResult ParseFrom(byte[] buf, int offset, int size)
        {
            SLoginResult ret = new SLoginResult();
            int pos = offset;
            // Only the start of each field is compared with the end bound. For example, with
            // offset 10 and size 20, the loop ends once pos reaches 30 or more.
            while (pos < offset + size)
            {
                // All three header reads look at the same pos. The cursor moves past the header
                // only after field number and wire type are both known, so the reads must stay
                // ahead of this increment.
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                // Every known field number has its own branch. Any other number, including 0, goes
                // to default and ends parsing at once.
                switch (field_num)
                {
                    case 1:
                        // Field 1 must arrive as a varint. With any other wire type a log line is
                        // written and result keeps its previous value, which is 0 if nothing was
                        // read.
                        if (wire_type == WireType.Varint)
                        {
                            // The varint's byte count is taken first and the value is decoded from
                            // the same pos. Only after both reads is the cursor moved, so GetInt
                            // still sees the start of the number.
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            // A length-delimited value starts with a varint length prefix.
                            // len_leng is how many bytes that prefix takes, and value_leng is the
                            // body length it encodes.
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The nested parser gets exactly the body bytes. Example: with a
                            // 1-byte prefix encoding 12, pos moves by 1, CUser sees 12 bytes, and
                            // pos then moves by 12 to the next header.
                            ret.user = CUser.ParseFrom(buf, pos, value_leng);
                            ret.has_user = true;
                            // Skipping the whole body here keeps the cursor on a header boundary
                            // no matter how much of the body the nested parser consumed.
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 3:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.hall_data = SHallData.ParseFrom(buf, pos, value_leng);
                            ret.has_hall_data = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 4:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.room_data = SRoomData.ParseFrom(buf, pos, value_leng);
                            ret.has_room_data = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    // An unrecognised field number returns what has been parsed so far. Any bytes
                    // left in the range are not examined.
                    default:
                        return ret;
                }
            }
            // Normal end, reached when the cursor has covered the whole range.
            return ret;
        }

        /// <summary>
        /// Parts are joined with no separator between them. A reply with only result 0 prints
        /// "SLoginResult:result=0".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("SLoginResult:");
            sb.Append("result=" + result);
            // The flag guards the dereference. When field 2 was absent, user is null and is not
            // printed.
            if (has_user)
            {
                sb.Append("user =" + user.ToString());
            }
            if (has_hall_data)
            {
                sb.Append("hall data=" + hall_data.ToString());
            }
            if (has_room_data)
            {
                sb.Append("room data=" + room_data.ToString());
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// User-info reply: a result code and an optional user, with the same field layout as fields 1
    /// and 2 of the login reply.
    /// </summary>
    public class SUserInfo
    {
        public int result;
        public bool has_user = false;
        public CUser user;

        public SUserInfo()
        {
        }

        /// <summary>
        /// Same cursor walk as the other parsers, but it knows only fields 1 and 2. Field 3 or
        /// higher ends parsing through the default branch.
        /// </summary>
        public static SUserInfo ParseFrom(byte[] buf, int offset, int size)
        {
            SUserInfo ret = new SUserInfo();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // A second occurrence of field 2 replaces the earlier user. has_user
                            // stays true either way.
                            ret.user = CUser.ParseFrom(buf, pos, value_leng);
                            ret.has_user = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        // Stops on the first field number it does not recognise.
                        return ret;
                }
            }
            return ret;
        }

        public override string ToString()
        {
            // Label text differs from the class name. The result and user parts follow directly
            // after it.
            StringBuilder sb = new StringBuilder("SUser Info:");
            sb.Append("result=" + result);
            if (has_user)
            {
                sb.Append("user=" + user.ToString());
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// Room-list reply: a result code and field 2 repeated once per room.
    /// </summary>
    public class SShowRoomsResult
    {
        public int result;
        /// <summary>
        /// Created with the object, so a reply with no field 2 gives an empty list, not null.
        /// </summary>
        public List<CRoom> rooms = new List<CRoom>();

        public SShowRoomsResult()
        {
        }

        public static SShowRoomsResult ParseFrom(byte[] buf, int offset, int size)
        {
            SShowRoomsResult ret = new SShowRoomsResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    // Every occurrence of field 2 appends one room, so the list order is the order
                    // the rooms appear in the bytes.
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // Each room is parsed from its own body range. A later room cannot
                            // overwrite an earlier one, unlike the single-value fields elsewhere
                            // in this file.
                            CRoom new_room = CRoom.ParseFrom(buf, pos, value_leng);
                            ret.rooms.Add(new_room);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        // Rooms collected before an unknown field are kept in the returned object.
                        return ret;
                }
            }
            return ret;
        }
    }


    /// <summary>
    /// Gift reply: a result code and an optional gift flagged by has_gift.
    /// </summary>
    public class SGiftResult
    {
        public int result;
        public bool has_gift = false;
        /// <summary>
        /// Stays null unless field 2 is decoded, so check has_gift before using it.
        /// </summary>
        public Proto.Model.CGift gift = null;

        public SGiftResult()
        {
        }

        public static SGiftResult ParseFrom(byte[] buf, int offset, int size)
        {
            SGiftResult ret = new SGiftResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The gift is decoded from the body range between the length prefix
                            // and the next header.
                            ret.gift = CGift.ParseFrom(buf, pos, value_leng);
                            ret.has_gift = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Prints the gift only when has_gift is true, so an absent gift is never dereferenced.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("SGiftResult:");
            sb.Append("result=" + result);
            if (has_gift)
            {
                sb.Append("gift=" + gift.ToString());
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// Chat-server address reply. Only field 1 is stored; field 2 is read past but not kept.
    /// </summary>
    public class SChatServerAddr
    {
        /// <summary>
        /// Null when field 1 is absent or arrives with another wire type.
        /// </summary>
        public string addr;

        public SChatServerAddr()
        {
        }

        public static SChatServerAddr ParseFrom(byte[] buf, int offset, int size)
        {
            SChatServerAddr ret = new SChatServerAddr();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // GetString reads exactly value_leng bytes starting after the length
                            // prefix.
                            ret.addr = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        // Not kept, but its value is stepped over so the next header is read.
                        int skip_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                        // For a length-delimited field 2 the skip covers the prefix and its
                        // payload. Example: a 1-byte prefix encoding 10 gives skip_leng 11. For a
                        // varint, only the varint's own bytes are skipped.
                        if (wire_type == WireType.Length_delimited)
                        {
                            skip_leng += ProtoBasic.GetInt(buf, pos);
                        }
                        // Moving past the value lands pos on the next header, so a field that
                        // follows field 2 is still read.
                        pos += skip_leng;
                        break;
                    default:
                        // Field numbers other than 1 and 2 end parsing.
                        return ret;
                }
            }
            return ret;
        }

        public override string ToString()
        {
            // No separator follows the label, so the output reads "SChatServerAddrserver addr="
            // followed by the address.
            StringBuilder sb = new StringBuilder("SChatServerAddr");
            sb.Append("server addr=" + addr);
            return sb.ToString();
        }
    }
    /// <summary>
    /// Commodity list with a single repeated field 1. It has no result code.
    /// </summary>
    public class SCommodityList
    {
        public List<CCommodity> commoditys = null;

        public SCommodityList()
        {
            // The constructor replaces the null initializer, so every instance starts with an
            // empty, non-null list.
            commoditys = new List<CCommodity>();
        }

        public static SCommodityList ParseFrom(byte[] buf, int offset, int size)
        {
            SCommodityList ret = new SCommodityList();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // Each field-1 body becomes one commodity, appended in arrival order.
                            ret.commoditys.Add(CCommodity.ParseFrom(buf, pos, value_leng));
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        // Any field number other than 1 ends parsing, keeping the commodities read
                        // so far.
                        return ret;
                }
            }
            return ret;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("SCommodityList:");

            // Each entry is prefixed with its index. The first entry prints "commodity0"
            // immediately followed by the commodity's own text.
            for (int i = 0; i < commoditys.Count; i++)
            {
                sb.Append("commodity" + i + commoditys[i].ToString());
            }
            return sb.ToString();
        }

    }


    /// <summary>
    /// Bag reply: a result code and an optional bag flagged by has_myBag.
    /// </summary>
    public class SMyBagResult
    {
        public int result;
        /// <summary>
        /// Set together with bag when field 2 parses. It stays false and bag stays null otherwise.
        /// </summary>
        public bool has_myBag = false;
        public Proto.Model.CBag bag = null;

        public SMyBagResult()
        {
        }

        public static SMyBagResult ParseFrom(byte[] buf, int offset, int size)
        {
            SMyBagResult ret = new SMyBagResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The bag's fields are decoded by CBag from the sub-range given by the
                            // length prefix.
                            ret.bag = CBag.ParseFrom(buf, pos, value_leng);
                            ret.has_myBag = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
        /// <summary>
        /// Like the other replies, the optional part is printed only when its flag is set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("SMyBagResult:");
            sb.Append("result=" + result);
            if (has_myBag)
            {
                sb.Append("bag=" + bag.ToString());
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// Reuses the base type from Proto.GUCmd unchanged and declares no members of its own.
    /// </summary>
    public class SBuyResult:Proto.GUCmd.SBuyResult
    {

        public SBuyResult()
        {
        }

    }

    /// <summary>
    /// Calls the base parameterless constructor explicitly and adds nothing further.
    /// </summary>
    public class SUseCommodityResult: Proto.GUCmd.SUseCommodityResult
    {
        public SUseCommodityResult():base()
        {
        }

    }

    /// <summary>
    /// Use-commodity message with four fields: two length-delimited strings (fields 1 and 2)
    /// followed by two varints (fields 3 and 4).
    /// </summary>
    public class BUseCommodity
    {
        public string username;
        public string cname;
        /// <summary>
        /// Decoded as a plain int from field 3, with no range check. It stays 0 when absent.
        /// </summary>
        public int use_or_not;
        public int count;
        public BUseCommodity()
        {
        }

        public static BUseCommodity ParseFrom(byte[] buf, int offset, int size)
        {
            BUseCommodity ret = new BUseCommodity();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The string value is taken from value_leng bytes after the prefix,
                            // and the cursor then skips those bytes.
                            ret.username = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.cname = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 3:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            // Field 4 uses the same varint path as field 3: the length is
                            // measured, the value decoded, and then the cursor is advanced.
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.use_or_not = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 4:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.count = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        // A fifth or unknown field number stops parsing, so fields after it are
                        // not read.
                        return ret;
                }
            }
            return ret;
        }
    }


    /// <summary>
    /// Room-choice reply: a result code and an optional game server address string.
    /// </summary>
    public class SChooseRoomResult
    {
        public int result;
        public bool has_game_server_addr = false;
        /// <summary>
        /// Null unless has_game_server_addr is true.
        /// </summary>
        public string game_server_addr;

        public SChooseRoomResult()
        {
        }

        public static SChooseRoomResult ParseFrom(byte[] buf, int offset, int size)
        {
            SChooseRoomResult ret = new SChooseRoomResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The flag is set only after the string is read, so both always change
                            // together here.
                            ret.game_server_addr = ProtoBasic.GetString(buf, pos, value_leng);
                            ret.has_game_server_addr = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Same wire layout as the room-list reply: result in field 1 and rooms repeated in field 2.
    /// </summary>
    public class SLeaveRoomResult
    {
        public int result;
        /// <summary>
        /// Starts empty, so a reply carrying only a result still gives a usable empty list.
        /// </summary>
        public List<CRoom> rooms = new List<CRoom>();

        public SLeaveRoomResult()
        {
        }

        public static SLeaveRoomResult ParseFrom(byte[] buf, int offset, int size)
        {
            SLeaveRoomResult ret = new SLeaveRoomResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // Rooms are appended in the order they appear, one per field-2
                            // occurrence.
                            CRoom new_room = CRoom.ParseFrom(buf, pos, value_leng);
                            ret.rooms.Add(new_room);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }

    }


    /// <summary>
    /// Room in/out notice with three varints and a string. It has no presence flags, so absent
    /// numbers read as 0 and an absent nickname as null.
    /// </summary>
    public class BRoomInOut
    {
        public int in_or_out;
        /// <summary>
        /// Held as a long because field 2 is decoded with GetLong, unlike the int fields around it.
        /// </summary>
        public long room_id;
        public int room_player_count;
        public string nickname;
        public BRoomInOut()
        {
        }

        public static BRoomInOut ParseFrom(byte[] buf, int offset, int size)
        {
            BRoomInOut ret = new BRoomInOut();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.in_or_out = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            // The byte count still comes from GetVarintDataLeng; only the decode
                            // differs. This lets values beyond int range be stored in room_id.
                            long ret_value = ProtoBasic.GetLong(buf, pos);
                            pos += value_leng;
                            ret.room_id = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 3:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.room_player_count = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 4:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The nickname is read from the length-delimited field 4.
                            ret.nickname = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }


    /// <summary>
    /// Leave-hall reply holding only a result code in field 1.
    /// </summary>
    public class SLeaveHallResult
    {
        public int result;
        public SLeaveHallResult()
        {
        }

        public static SLeaveHallResult ParseFrom(byte[] buf, int offset, int size)
        {
            SLeaveHallResult ret = new SLeaveHallResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        // Any field other than 1 stops parsing immediately.
                        return ret;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Has no fields and no ParseFrom, so it carries nothing except its type.
    /// </summary>
    public class SBeenReplaced
    {
        public SBeenReplaced()
        {
        }

    }
    
    /// <summary>
    /// Holds two strings from fields 1 and 2. Either stays null when missing.
    /// </summary>
    public class SErrorState
    {
        public string current_state;
        public string correct_state;

        public SErrorState()
        {
        }

        public static SErrorState ParseFrom(byte[] buf, int offset, int size)
        {
            SErrorState ret = new SErrorState();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // Field 1 fills current_state and field 2 fills correct_state, each
                            // read through the same length-prefix path.
                            ret.current_state = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.correct_state = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Heartbeat message, the only type in this file that is both encoded and decoded.
    /// </summary>
    public class SHBReq
    {
        /// <summary>
        /// Written by GetData as field 1 and read back from field 1 by ParseFrom.
        /// </summary>
        public long timestamp;
        public SHBReq()
        {
        }
        /// <summary>
        /// Lets the sender fill the timestamp in one step before calling GetData.
        /// </summary>
        public SHBReq(long time)
        {
            timestamp = time;
        }
        /// <summary>
        /// Encodes the timestamp as field 1 into a fresh ProtoBuffer and returns its bytes.
        /// ParseFrom reads field 1 back with GetLong, so a round trip through both keeps the value.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer pb = new ProtoBuffer();
            // EncoderBody receives the field number 1 that ParseFrom expects; changing one
            // requires changing the other.
            pb.AddBytes(ProtoBasic.EncoderBody(1, timestamp));

            return pb.GetData();
        }

        /// <summary>
        /// Decodes only field 1. Any other field number ends the walk.
        /// </summary>
        public static SHBReq ParseFrom(byte[] buf, int offset, int size)
        {
            SHBReq ret = new SHBReq();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            // Read with GetLong to match the long type of timestamp.
                            long ret_value = ProtoBasic.GetLong(buf, pos);
                            pos += value_leng;
                            ret.timestamp = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Reward reply: a result code and an optional gift flagged by has_gift.
    /// </summary>
    public class SRewardResult
    {
        public int result;
        public bool has_gift = false;
        public CGift gift;

        public SRewardResult()
        {
        }

        public static SRewardResult ParseFrom(byte[] buf, int offset, int size)
        {
            SRewardResult ret = new SRewardResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The flag is set before the gift is parsed, unlike the other replies
                            // in this file, where it is set after.
                            ret.has_gift = true;
                            ret.gift = CGift.ParseFrom(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Privacy-change reply: a result code plus an optional message string.
    /// </summary>
    public class SChangePrivacyResult
    {
        public int result;
        public bool has_msg = false;
        /// <summary>
        /// Meaningful only when has_msg is true; otherwise null.
        /// </summary>
        public string msg;
        public SChangePrivacyResult()
        {
        }

        public static SChangePrivacyResult ParseFrom(byte[] buf, int offset, int size)
        {
            SChangePrivacyResult ret = new SChangePrivacyResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.msg = ProtoBasic.GetString(buf, pos, value_leng);
                            ret.has_msg = true;
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Trade reply with seven fields. Only result and url carry presence flags, so for the other
    /// fields absence and default values look the same.
    /// </summary>
    public class STradeNoResult
    {
        public string cname;
        public int count;
        public int currency_type;
        public long currency_count;
        /// <summary>
        /// Filled from field 5 by Proto.Model.Trade.ParseFrom. It stays null if that field is
        /// missing.
        /// </summary>
        public Proto.Model.Trade trade;

        /// <summary>
        /// Separates a missing field 6 from a result that is actually 0.
        /// </summary>
        public bool has_result;
        public int result;
        /// <summary>
        /// Set with url when field 7 parses, so url is non-null whenever this is true.
        /// </summary>
        public bool has_url;
        public string url;

        public STradeNoResult()
        {
        }
        public static STradeNoResult ParseFrom(byte[] buf, int offset, int size)
        {
            STradeNoResult ret = new STradeNoResult();
            int pos = offset;
            while (pos < offset + size)
            {
                int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
                int field_num = ProtoBasic.GetFieldNum(buf, pos);
                WireType wire_type = ProtoBasic.GetWireType(buf, pos);
                pos += header_leng;

                switch (field_num)
                {
                    case 1:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.cname = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.count = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 3:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            ret.currency_type = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 4:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            // currency_count is a long, so field 4 uses GetLong while fields 2 and
                            // 3 use GetInt.
                            long ret_value = ProtoBasic.GetLong(buf, pos);
                            pos += value_leng;
                            ret.currency_count = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 5:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            // The body range after the length prefix is passed to the trade
                            // model's own parser.
                            ret.trade = Proto.Model.Trade.ParseFrom(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 6:
                        if (wire_type == WireType.Varint)
                        {
                            int value_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int ret_value = ProtoBasic.GetInt(buf, pos);
                            pos += value_leng;
                            // Both flag and value are written only when field 6 is a varint.
                            ret.has_result = true;
                            ret.result = ret_value;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    case 7:
                        if (wire_type == WireType.Length_delimited)
                        {
                            int len_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
                            int value_leng = ProtoBasic.GetInt(buf, pos);//len
                            pos += len_leng;
                            ret.has_url = true;
                            // The URL string comes from field 7's length-delimited body.
                            ret.url = ProtoBasic.GetString(buf, pos, value_leng);
                            pos += value_leng;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("error");
                        }
                        break;
                    default:
                        return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Output uses comma-prefixed name=value pairs and covers fields 1 to 5 only, leaving
        /// result and url out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("STradeNoResult");
            sb.Append(",cname=" + cname);
            sb.Append(",count=" + count);
            sb.Append(",currency_type=" + currency_type);
            sb.Append(",currency_count=" + currency_count);
            sb.Append(",trade=" + trade.ToString());
            return sb.ToString();
        }
    }
}
