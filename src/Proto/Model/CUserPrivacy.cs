/*
 * Holds two protobuf-style message types and moves them to and from a byte wire format built on
 * ProtoBasic helpers. CUserPrivacy pairs each optional field with a has_ flag that its setters
 * raise. GetData encodes only the flagged fields, and ParseFrom walks a byte range tag by tag,
 * calling those same setters so the flags mark what the buffer carried. CBagItem only decodes: it
 * reads three fields and logs each one the buffer did not supply. Both parsers stop at the first
 * field number they do not know and return what they have read so far.
 */
using System.Linq;
using System.Text;
using Proto.Basic;
using UnityEngine;
namespace Proto.Model
{
    /// <summary>
    /// Optional user profile, contact, device and location fields. A field counts as present only
    /// when its has_ flag is true, whatever its value, so a set field with an empty string is still
    /// passed to the encoder and printed.
    /// </summary>
    public class CUserPrivacy
    {
        /// <summary>
        /// Each has_ flag starts false and is raised only by the matching Set method. Assigning the
        /// public value field directly leaves the flag false, so GetData and ToString skip that
        /// value.
        /// </summary>
        public bool has_real_name = false;

        public string real_name;

        public bool has_id_card = false;

        public string id_card;

        public bool has_phone_number = false;

        public string phone_number;

        public bool has_email = false;

        public string email;

        public bool has_city = false;

        public string city;

        public bool has_addr = false;

        public string addr;

        public bool has_school = false;

        public string school;

        public bool has_job = false;

        public string job;

        public bool has_company = false;

        public string company;

        public bool has_device = false;

        public string device;

        public bool has_imei = false;

        public string imei;

        /// <summary>
        /// Longitude and latitude are plain ints, written as fields 23 and 24, and read back only
        /// when their wire type is Varint.
        /// </summary>
        public bool has_longitude = false;

        public int longitude;

        public bool has_latitude = false;

        public int latitude;

        /// <summary>
        /// With every flag false, GetData adds nothing to the buffer and ToString yields just the
        /// prefix CUserPrivacy:.
        /// </summary>
        public CUserPrivacy()
        {

        }

        /// <summary>
        /// Every setter follows this pattern: raise the flag, then store the value. Calling one
        /// twice keeps only the last value, which is also what happens when ParseFrom meets a
        /// repeated field.
        /// </summary>
        public void SetRealName(string v)
        {
            has_real_name = true;
            real_name = v;
        }

        public void SetIdCard(string v)
        {
            has_id_card = true;
            id_card = v;
        }

        /// <summary>
        /// Marks phone_number present; ParseFrom calls it for field 3.
        /// </summary>
        public void SetPhoneNunber(string v)
        {
            has_phone_number = true;
            phone_number = v;
        }

        public void SetEmail(string v)
        {
            has_email = true;
            email = v;
        }

        public void SetCity(string v)
        {
            has_city = true;
            city = v;
        }

        public void SetAddr(string v)
        {
            has_addr = true;
            addr = v;
        }

        public void SetSchool(string v)
        {
            has_school = true;
            school = v;
        }

        public void SetJob(string v)
        {
            has_job = true;
            job = v;
        }

        public void SetCompany(string v)
        {
            has_company = true;
            company = v;
        }

        public void SetDevice(string v)
        {
            has_device = true;
            device = v;
        }

        public void SetImei(string v)
        {
            has_imei = true;
            imei = v;
        }

        public void SetLongitude(int v)
        {
            has_longitude = true;
            longitude = v;
        }

        public void SetLatitude(int v)
        {
            has_latitude = true;
            latitude = v;
        }

        /// <summary>
        /// Encodes the present fields, each through ProtoBasic.EncoderBody with its field number,
        /// and appends them to one ProtoBuffer in ascending field-number order: 1 to 5, then 11 to
        /// 14, then 21 to 24. ParseFrom switches on these same numbers, so a number changed here
        /// must change there too.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer pb = new ProtoBuffer();
            if (has_real_name)
            {
                // Only the listed numbers are recognised by ParseFrom; encoding any other number,
                // such as 6, would make ParseFrom stop at that field.
                pb.AddBytes(ProtoBasic.EncoderBody(1, real_name));
            }

            if (has_id_card)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(2, id_card));
            }

            if (has_phone_number)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(3, phone_number));
            }

            if (has_email)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(4, email));
            }

            if (has_city)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(5, city));
            }

            if (has_addr)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(11, addr));
            }

            if (has_school)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(12, school));
            }

            if (has_job)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(13, job));
            }

            if (has_company)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(14, company));
            }

            if (has_device)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(21, device));
            }

            if (has_imei)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(22, imei));
            }

            // The int values go through the int overload of EncoderBody rather than the string
            // one, and ParseFrom expects them with wire type Varint.
            if (has_longitude)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(23, longitude));
            }

            if (has_latitude)
            {
                pb.AddBytes(ProtoBasic.EncoderBody(24, latitude));
            }

            // Returns the accumulated bytes from the buffer; when no flag is raised nothing was
            // added to it.
            return pb.GetData();
        }

        /// <summary>
        /// Builds a debug line listing only the present fields, in alphabetical order of label
        /// rather than field-number order. With only city "X" and latitude 5 set, the result is
        /// CUserPrivacy:;city=X;lattitude=5.
        /// </summary>
        public override string ToString()
        {
            // The prefix has no trailing separator, so each entry brings its own leading
            // semicolon.
            StringBuilder sb = new StringBuilder("CUserPrivacy:");

            if (has_addr)
            {
                sb.Append(";addr=");
                sb.Append(addr);
            }

            if (has_city)
            {
                sb.Append(";city=");
                sb.Append(city);
            }

            if (has_company)
            {
                sb.Append(";company=");
                sb.Append(company);
            }

            if (has_device)
            {
                sb.Append(";device="); 
                sb.Append(device);
            }

            if (has_email)
            {
                sb.Append(";email=");
                sb.Append(email);
            }

            if (has_id_card)
            {
                sb.Append(";id card=");
                sb.Append(id_card);
            }

            if (has_imei)
            {
                sb.Append(";imei=");
                sb.Append(imei);
            }

            if (has_job)
            {
                sb.Append(";job=");
                sb.Append(job);
            }

            if (has_latitude)
            {
                sb.Append(";lattitude=");
                sb.Append(latitude);
            }

            if (has_longitude)
            {
                sb.Append(";longtitude=");
                sb.Append(longitude);
            }

            if (has_phone_number)
            {
                sb.Append(";phone number=");
                sb.Append(phone_number);
            }

            if (has_real_name)
            {
                sb.Append(";realname=");
                sb.Append(real_name);
            }

            if (has_school)
            {
                sb.Append(";school=");
                sb.Append(school);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Decodes the bytes from offset up to offset + size in buf into a new CUserPrivacy. Each
        /// pass reads a tag, then its payload, and moves off past both. The loop ends when off
        /// reaches the end of the range or when an unknown field number is met.
        /// </summary>
        public static CUserPrivacy ParseFrom(byte[] buf, int offset, int size)
        {
            CUserPrivacy up = new CUserPrivacy();

            int off = offset;
            // The bound is relative to offset, so buf may hold other data before and after this
            // message. A size of zero skips the loop and returns an instance with every flag
            // false.
            while (off < offset + size)
            {
                // The tag is examined three times at the same off: once for its byte length and
                // once each for field number and wire type. Only then is off moved past it.
                int header = ProtoBasic.GetHeaderLength(buf, off);
                WireType type;

                int fieldNum = ProtoBasic.GetFieldNum(buf, off);
                type = ProtoBasic.GetWireType(buf, off);
                off += header;

                switch (fieldNum)
                {
                    case 1:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                // The payload length is itself a varint: dataLen is how many bytes
                                // that varint takes, and leng is the value it holds. For a
                                // 200-byte string the prefix takes two bytes, so off moves by 2
                                // and then by 200.
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                // GetInt decodes the value at the same off that GetVarintDataLeng
                                // measured, so both calls must run before off moves.
                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                // GetString reads exactly leng bytes at off. Off moves by leng
                                // only afterwards, so the next tag is read right after the string.
                                up.SetRealName(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                // A known field number that arrives with another wire type is only
                                // logged, and its field stays unset.
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 2:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetIdCard(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 3:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetPhoneNunber(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 4:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetEmail(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 5:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetCity(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 11:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetAddr(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 12:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetSchool(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 13:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetJob(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 14:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetCompany(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 21:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetDevice(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 22:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;

                                up.SetImei(ProtoBasic.GetString(buf, off, leng));
                                off += leng;
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    case 23:
                        {
                            // Numeric fields carry no length prefix: the varint is the value, so
                            // dataLen alone moves off. For longitude 300 the varint takes two
                            // bytes, so off moves by 2.
                            if (type == WireType.Varint)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int data = ProtoBasic.GetInt(buf, off);
                                off += dataLen;
                                up.SetLongitude(data);
                            }
                            else
                            {
                                Debug.LogError("error");
                            }

                            break;
                        }
                    case 24:
                        {
                            if (type == WireType.Varint)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);
                                int data = ProtoBasic.GetInt(buf, off);
                                off += dataLen;
                                up.SetLatitude(data);
                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    // Any field number not handled above ends parsing at once and returns the
                    // fields read so far. For fields 1, 7 and 2 in that order, only field 1 is
                    // set.
                    default:
                        {
                            return up;

                        }
                }
            }
            // Reached when off is no longer below offset + size.
            return up;
        }
    }


    /// <summary>
    /// Decode-only item record with a string name, a count and a state. Its has_ flags are private
    /// and are used only by ParseFrom to log missing fields. The three-argument constructor sets
    /// the values but leaves the flags false.
    /// </summary>
    public class CBagItem
    {
        bool has_cname = false;
        public string cname;
        bool has_count = false;
        public int count;
        bool has_state = false;
        public int state;

        public CBagItem() { }
        public CBagItem(string cname,int count,int state)
        {
            this.cname = cname;
            this.count = count;
            this.state = state;
        }


        /// <summary>
        /// Decodes buf from offset up to offset + size with the same tag-then-payload loop as
        /// CUserPrivacy.ParseFrom. Field 1 is cname (length-delimited), and fields 2 and 3 are
        /// count and state (both Varint). Each value is assigned directly and its flag is raised
        /// right after.
        /// </summary>
        public static CBagItem ParseFrom(byte[] buf, int offset, int size)
        {
            CBagItem g = new CBagItem();
            int off = offset;
            while (off < offset + size)
            {
                int header = ProtoBasic.GetHeaderLength(buf, off);
                int fieldNum;
                WireType type;


                fieldNum = ProtoBasic.GetFieldNum(buf, off);
                type = ProtoBasic.GetWireType(buf, off);
                off += header;

                switch (fieldNum)
                {
                    case 1:
                        {
                            if (type == WireType.Length_delimited)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int leng = ProtoBasic.GetInt(buf, off);
                                off += dataLen;
                                // cname is stored before its flag is raised and before off moves
                                // past the string bytes.
                                g.cname = ProtoBasic.GetString(buf, off, leng);
                                g.has_cname = true;
                                off += leng;


                            }
                            else
                            {
                                Debug.LogError("error");
                            }


                            break;
                        }

                    // count and state read the varint value in place and advance off by its byte
                    // length only.
                    case 2:
                        {
                            if (type == WireType.Varint)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int data = ProtoBasic.GetInt(buf, off);
                                off += dataLen;
                                g.count = data;
                                g.has_count = true;


                            }
                            else
                            {
                                // A wrong wire type logs and leaves count unset, so the
                                // missing-count check also fires unless a later field 2 sets it.
                                Debug.LogError("error");
                            }


                            break;
                        }
                    case 3:
                        {
                            if (type == WireType.Varint)
                            {
                                int dataLen = ProtoBasic.GetVarintDataLeng(buf, off);

                                int data = ProtoBasic.GetInt(buf, off);
                                off += dataLen;
                                g.state = data;
                                g.has_state = true;


                            }
                            else
                            {
                                Debug.LogError("error");
                            }
                            break;
                        }
                    // An unknown field number ends parsing. Before returning, each field not yet
                    // supplied is reported on its own log line, and the item is still returned
                    // with C# defaults for those fields: null cname, zero count or state.
                    default:
                        {
                            if(!g.has_cname) Debug.LogError("miss cname in cbagitem");
                            if(!g.has_count) Debug.LogError("miss count in cbagitem");
                            if(!g.has_state) Debug.LogError("miss state in cbagitem");
                            return g;
                        }
                }
            }

            // The same missing-field checks run when the loop ends at offset + size; a size of
            // zero logs all three.
            if (!g.has_cname) Debug.LogError("miss cname in cbagitem");
            if (!g.has_count) Debug.LogError("miss count in cbagitem");
            if (!g.has_state) Debug.LogError("miss state in cbagitem");
            return g;
        }

        /// <summary>
        /// Formats all three fields regardless of their flags. For cname "a", count 3 and state 1,
        /// the text after the prefix is cname:a,count:3state:1, with no separator before state.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("CBagItem：");
            sb.Append("cname:");
            sb.Append(cname);
            sb.Append(",count:");
            sb.Append(count);
            sb.Append("state:");
            sb.Append(state);
            return sb.ToString();
        }
    }

}
