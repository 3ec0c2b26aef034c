/*
 * Decodes protobuf-encoded messages into plain C# objects: a linked Weibo account, an SMS payment
 * code, an exchange offer and a VIP configuration. Each class has a static ParseFrom that walks
 * the bytes from offset to offset + size. For each field it reads the header through ProtoBasic,
 * steps past it, and uses the field number to read either a varint or a length-prefixed string at
 * the current index. Parsing stops early and returns the partly filled object at the first field
 * number a class does not handle. Only Weibo records which fields were present, through has_
 * flags; the other classes keep their defaults for missing fields. The classes share no state, and
 * each ParseFrom call builds a new object.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
    /// <summary>
    /// 绑定微博
    /// </summary>
    public class Weibo
    {
        // field_1
        public bool has_weibo_uid = false;
        /// <summary>
        /// ParseFrom sets this together with has_weibo_uid. While the flag is false the string
        /// stays null, and ToString prints the text null in its place.
        /// </summary>
        public string weibo_uid;

        // field_2
        public bool has_weibo_token = false;
        /// <summary>
        /// Read from a length-prefixed payload in the same way as weibo_uid, and guarded by
        /// has_weibo_token in ToString.
        /// </summary>
        public string weibo_token;
        
        // field_3
        public bool has_weibo_validity = false;
        /// <summary>
        /// Decoded from a varint as an int. has_weibo_validity tells a decoded 0 apart from the
        /// default 0 of an absent field.
        /// </summary>
        public int weibo_validity = 0;

        // field_4
        public bool has_weibo_username = false;
        /// <summary>
        /// Filled from field 4. It shows as user= in ToString.
        /// </summary>
        public string weibo_username;

        // field_5
        public bool has_weibo_password = false;
        /// <summary>
        /// ToString never prints this value, only has_weibo_password as True or False.
        /// </summary>
        public string weibo_password;

        // field_6
        public bool has_weibo_auth_type = false;
        /// <summary>
        /// Decoded like weibo_validity, but ToString leaves it out.
        /// </summary>
        public int weibo_auth_type = 0;

        /// <summary>
        /// Leaves every has_ flag false; ParseFrom sets only the flags of the fields it finds.
        /// </summary>
        public Weibo()
        { }

        /// <summary>
        /// Reads the fields of one Weibo message that starts at buf[offset] and spans size bytes,
        /// in any order. If a field appears twice, the later value overwrites the earlier one,
        /// because each case assigns directly.
        /// </summary>
        public static Weibo ParseFrom(byte[] buf, int offset, int size)
        {
            Weibo result = new Weibo();

            int len = 0;
            // index is an absolute position in buf, so the loop compares it with offset + size
            // rather than with size.
            int index = offset;

            // The bound is checked only before each header; the cases themselves do not compare
            // their lengths with offset + size. An empty range (size 0) skips the loop.
            while (index < offset + size)
            {
                // The header is the protobuf tag, a varint of (field number << 3) | wire type. Its
                // byte count is measured rather than assumed to be one; for example, field 1 with
                // wire type 2 is the single byte 0x0A.
                len = ProtoBasic.GetHeaderLength(buf, index);
                // Casting the raw number to the private enum does not validate it, so any number
                // outside 1 to 6 reaches the default case.
                FieldNum fieldNum = (FieldNum)ProtoBasic.GetFieldNum(buf, index);
                WireType wireType = ProtoBasic.GetWireType(buf, index);

                // After this step index points at the field's payload, which the cases below read.
                index += len;

                switch (fieldNum)
                {
                    // A length-delimited payload is a varint byte count followed by that many
                    // string bytes.
                    case FieldNum.UID:
                        if (wireType == WireType.Length_delimited)
                        {
                            // Both calls read at the same index: the first gives how many bytes
                            // the length varint occupies, the second gives its value. For the
                            // payload 0x03 'a' 'b' 'c', varintLen is 1 and strlen is 3, so index
                            // ends 4 bytes later.
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            // This must come before GetString so that the string starts after the
                            // length prefix, not on it.
                            index += varintLen;
                            result.has_weibo_uid = true;
                            result.weibo_uid = ProtoBasic.GetString(buf, index, strlen);
                            // Moves index to the next field's header, which the next loop pass
                            // reads.
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // Same length-prefixed read as field 1, stored in weibo_token.
                    case FieldNum.TOKEN:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            result.has_weibo_token = true;
                            result.weibo_token = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case FieldNum.VALIDITY:
                        // A varint payload has no length prefix, so GetVarintDataLeng alone says
                        // how far to advance. For example, 300 is encoded as 0xAC 0x02 and moves
                        // index by 2.
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int validity = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            result.has_weibo_validity = true;
                            result.weibo_validity = validity;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // Field 4 is the username, read as a length-prefixed string.
                    case FieldNum.USERNAME:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            result.has_weibo_username = true;
                            result.weibo_username = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // Field 5 is stored as read; its presence is the only part ToString shows.
                    case FieldNum.PASSWORD:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            result.has_weibo_password = true;
                            result.weibo_password = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // Field 6 is a varint like field 3 and sets has_weibo_auth_type.
                    case FieldNum.AUTHTYPE:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int authtype = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            result.has_weibo_auth_type = true;
                            result.weibo_auth_type = authtype;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    // An unhandled field number returns at once with whatever was decoded so far;
                    // bytes after it are not read.
                    default:
                        return result;
                }
            }

            // Reached when the loop consumes the whole range; fields never seen keep their flags
            // false.
            return result;
        }

        /// <summary>
        /// Builds one line such as Weibo(uid=u1,token=null,validity=30,user=null,has_psw=False).
        /// The has_ flags, not null checks, choose between each value and the text null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Weibo(");
            sb.AppendFormat("uid={0},", has_weibo_uid ? weibo_uid : "null")
                .AppendFormat("token={0},", has_weibo_token ? weibo_token : "null")
                .AppendFormat("validity={0},", has_weibo_validity ? weibo_validity.ToString() : "null")
                .AppendFormat("user={0},", has_weibo_username ? weibo_username : "null")
                .AppendFormat("has_psw={0})", has_weibo_password);

            return sb.ToString();
        }

        /// <summary>
        /// Protobuf field numbers of the Weibo message; only ParseFrom uses them.
        /// </summary>
        private enum FieldNum
        {
            UID = 1,
            TOKEN = 2,
            VALIDITY = 3,
            USERNAME = 4,
            PASSWORD = 5,
            AUTHTYPE = 6,
        }
    }

    /// <summary>
    /// 短信支付代码
    /// </summary>
    public class SmsPayCode
    {
        // field 1
        public int channel = 0;

        // field 2
        public string pay_code;

        /// <summary>
        /// channel starts at 0 and pay_code at null. With no presence flags, a missing field looks
        /// the same as a decoded default.
        /// </summary>
        public SmsPayCode()
        { }

        /// <summary>
        /// Uses the same walk as Weibo.ParseFrom but switches on the raw field number: 1 is the
        /// varint channel, 2 is the length-prefixed pay code, and any other number ends parsing.
        /// </summary>
        public static SmsPayCode ParseFrom(byte[] buf, int offset, int size)
        {
            SmsPayCode result = new SmsPayCode();

            int len = 0;
            int index = offset;

            while (index < offset + size)
            {
                len = ProtoBasic.GetHeaderLength(buf, index);
                int field_num = ProtoBasic.GetFieldNum(buf, index);
                WireType wireType = ProtoBasic.GetWireType(buf, index);

                index += len;

                switch (field_num)
                {
                    case 1:
                        // channel is read with GetInt, so it must be a varint; the header check
                        // compares against WireType.Varint.
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            result.channel = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 2:
                        if (wireType == WireType.Length_delimited)
                        {
                            // The length prefix and string bytes are read as in Weibo; for
                            // example, 0x04 followed by four bytes moves index by 5.
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            result.pay_code = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    default:
                        // Returns early at the first unknown field number, with channel and
                        // pay_code as far as they were read.
                        return result;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// 兑换(折扣信息)
    /// </summary>
    public class Exchange
    {
        /// <summary>
        /// Used by ParseFrom. Because the setters are private, an instance made this way is filled
        /// only by decoding.
        /// </summary>
        public Exchange()
        { }

        /// <summary>
        /// Fills every property directly; the int sourceAmount argument widens to the long
        /// property.
        /// </summary>
        public Exchange(string name, string displayName, string description, string pic, int sourceType, int sourceAmount, int targetType, long targetAmount)
        {
            this.name = name;
            this.displayName = displayName;
            this.description = description;
            this.pic = pic;
            this.sourceType = sourceType;
            this.sourceAmount = sourceAmount;
            this.targetType = targetType;
            this.targetAmount = targetAmount;
        }

        //===============================
        // 协议

        // field 1
        public string name { get; private set; }

        // field 2
        public string displayName { get; private set; }

        // field 3
        public string description { get; private set; }

        // field 4
        public string pic { get; private set; }

        // field 5
        public int sourceType { get; private set; }

        // field 6
        public long sourceAmount { get; private set; }

        // field 7
        public int targetType { get; private set; }

        // field 8
        public long targetAmount { get; private set; }

        // 协议
        //===============================

        public static Exchange ParseFrom(byte[] buf, int offset, int size)
        {
            // Decodes fields 1 to 4 as length-prefixed strings and fields 5 to 8 as varints.
            // ParseFrom can assign the private setters because it is a member of Exchange.
            Exchange exchange = new Exchange();

            int len = 0;
            int index = offset;

            while (index < offset + size)
            {
                len = ProtoBasic.GetHeaderLength(buf, index);
                int field_num = ProtoBasic.GetFieldNum(buf, index);
                WireType wireType = ProtoBasic.GetWireType(buf, index);

                // The same header step as the other parsers; after it, index points at the payload
                // of field_num.
                index += len;

                switch (field_num)
                {
                    case 1:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            exchange.name = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 2:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            exchange.displayName = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 3:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            exchange.description = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 4:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            exchange.pic = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    // The two type codes, fields 5 and 7, are read with GetInt into int
                    // properties.
                    case 5:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            exchange.sourceType = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 6:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            // Fields 6 and 8 go through GetLong, so amounts beyond int range are
                            // kept in the long properties.
                            long temp = ProtoBasic.GetLong(buf, index);
                            index += varintLen;
                            exchange.sourceAmount = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 7:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            exchange.targetType = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 8:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            long temp = ProtoBasic.GetLong(buf, index);
                            index += varintLen;

                            exchange.targetAmount = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    default:
                        // An unknown field number returns the exchange with only the fields read
                        // before it.
                        return exchange;
                }
            }

            return exchange;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Prints the eight values in field order, separated by commas. A string that was never
            // set prints as empty, e.g. Exchange(gold,,,,1,100,2,5000).
            sb.AppendFormat("Exchange({0},{1},{2},{3},{4},{5},{6},{7})",
                name, displayName, description, pic, sourceType,
                sourceAmount, targetType, targetAmount);

            return sb.ToString();
        }
    }

    /// <summary>
    /// VIP配置
    /// </summary>
    public class VipConfig
    {
        // field 1
        public int level = 0;

        // field 2 
        public string name;

        // field 3 
        public int exp_add = 0;

        // field 4
        public int money_add = 0;

        // field 5
        public int day_exp = 0;

        // field 6
        public int day_money = 0;

        // field 7
        public int day_speaker = 0;

        // field 8
        public int body_count = 0;

        // field 9
        public int hair_count = 0;

        // field 10
        public int desk_item_count = 0;

        // field 11
        public int random_cycle = 0;

        // field 12
        public int validity_speaker = 0;

        // field 13
        public int poker_peeper = 0;

        // field 14
        public int poker_counter = 0;

        // field 15
        public int poker_recorder = 0;

        // field 16
        public string description;

        // field 17
        public List<string> item_list = new List<string>();

        /// <summary>
        /// All counts start at 0 and the strings at null. item_list starts empty but not null, so
        /// callers can enumerate it even when field 17 never appears.
        /// </summary>
        public VipConfig()
        { }

        /// <summary>
        /// Fields 1 to 15 are int varints, 16 is a string and 17 a repeated string. Scalar fields
        /// keep the last value seen, while every occurrence of field 17 is appended.
        /// </summary>
        public static VipConfig ParseFrom(byte[] buf, int offset, int size)
        {
            VipConfig config = new VipConfig();

            int len = 0;
            int index = offset;

            while (index < offset + size)
            {
                // Fields 16 and 17 need a two-byte tag: for example, (17 << 3) | 2 = 138, which is
                // above 127. That is why the measured header length is added rather than 1.
                len = ProtoBasic.GetHeaderLength(buf, index);
                int field_num = ProtoBasic.GetFieldNum(buf, index);
                WireType wireType = ProtoBasic.GetWireType(buf, index);

                index += len;

                switch (field_num)
                {
                    // Cases 1 and 3 to 15 share one shape: read a varint, advance by its byte
                    // count, and assign the int.
                    case 1:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.level = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            config.name = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 3:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.exp_add = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 4:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.money_add = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 5:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.day_exp = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 6:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.day_money = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 7:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.day_speaker = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 8:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.body_count = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 9:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.hair_count = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 10:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.desk_item_count = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 11:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.random_cycle = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 12:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.validity_speaker = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 13:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.poker_peeper = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 14:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.poker_counter = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    case 15:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int temp = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            config.poker_recorder = temp;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // The description is read once; a second field 16 would replace the first.
                    case 16:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);

                            index += varintLen;
                            config.description = ProtoBasic.GetString(buf, index, strlen);
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;
                    // Unlike field 16, each occurrence adds a new entry instead of replacing the
                    // previous one.
                    case 17:
                        if (wireType == WireType.Length_delimited)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int strlen = ProtoBasic.GetInt(buf, index);
                            
                            index += varintLen;
                            // Each field 17 entry adds one string, in buffer order; two entries
                            // give a two-item list. Each call creates a new config, so lists never
                            // carry over between calls.
                            config.item_list.Add(ProtoBasic.GetString(buf, index, strlen));
                            index += strlen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    default:
                        // Returns early at the first unknown field number; item_list holds only
                        // the entries read before it.
                        return config;
                }
            }

            // After a full pass, item_list holds every field 17 string in the range.
            return config;
        }
    }
}
