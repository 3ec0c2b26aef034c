/*
 * Decodes a registration reply from a protobuf byte range into a result code and an optional user
 * id. It uses the same header-then-payload walk through ProtoBasic as the other message parsers.
 * ParseFrom fills a new instance, and ToString renders it as text.
 */
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.PUCmd
{
    /// <summary>
    /// 注册
    /// </summary>
    public class SRegisterResult
    {
        /// <summary>
        /// 注册结果
        /// </summary>
        public int result;

        /// <summary>
        /// 用户id
        /// </summary>
        public bool has_user_id = false;
        /// <summary>
        /// Valid only when has_user_id is true. result has no flag, so an absent result reads as 0.
        /// </summary>
        public long user_id;

        public SRegisterResult()
        {

        }

        public static SRegisterResult ParseFrom(byte[] buf, int offset, int size)
        {
            SRegisterResult result = new SRegisterResult();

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
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            int protoresult = ProtoBasic.GetInt(buf, index);
                            index += varintLen;

                            result.result = protoresult;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    case 2:
                        if (wireType == WireType.Varint)
                        {
                            int varintLen = ProtoBasic.GetVarintDataLeng(buf, index);
                            // Read with GetLong because the id is a long, unlike the int result
                            // code.
                            long protoid = ProtoBasic.GetLong(buf, index);
                            index += varintLen;

                            result.user_id = protoid;
                            result.has_user_id = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        break;

                    default:
                        // An unknown field number returns what was read so far.
                        return result;
                }
            }

            return result;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("SRegisterResult:");
            sb.Append("result=");
            sb.Append(result);
            // The id is appended with no separator: result 0 and id 42 give
            // SRegisterResult:result=0user id=42. Without an id, only the result part is printed.
            if (has_user_id)
            {
                sb.Append("user id=");
                sb.Append(user_id);
            }

            return sb.ToString();
        }
    }
}
