/*
 * Each class here holds the values of one outgoing request in public fields, and its GetData
 * method turns them into a byte array. GetData makes a new ProtoBuffer on every call, appends the
 * EncoderBody output for each value under a fixed field number in ascending order, and returns the
 * buffer's bytes, so calling it again gives the same result. An optional value is paired with a
 * has_ flag, which a constructor overload or a Set method turns on. GetData writes an optional
 * value only when its flag is true, so a value assigned to its field directly, without the flag,
 * is left out.
 */
using System.Text;
using Proto.Basic;

namespace Proto.FenmeTo
{
    //充值
    public class URequestTradeNo
    {
        /// <summary>
        /// Fields 1, 2, 4 and 5 are written on every GetData call. The receiver goes out as field
        /// 3, and only when has_receiver is set.
        /// </summary>
        public string cname;//商品名
        public int count;
        public bool has_receiver;
        public string receiver;
        public int channel;
        public int client_version;

        //默认
        public URequestTradeNo(string name, int count, int channel, int client_version)
        {
            cname = name;
            this.count = count;
            this.channel = channel;
            this.client_version = client_version;
        }

        /// <summary>
        /// This chains to the four-argument constructor first and then sets has_receiver, so
        /// GetData includes field 3. The flag is set even when receiver is null.
        /// </summary>
        public URequestTradeNo(string name, int count, string receiver, int channel, int client_version) :
            this(name, count, channel, client_version)
        {
            has_receiver = true;
            this.receiver = receiver;
        }

        /// <summary>
        /// With a receiver, the field numbers come out as 1, 2, 3, 4, 5. Without one they are 1, 2,
        /// 4, 5, so field 3 is left out entirely rather than sent as an empty value.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, cname));
            data.AddBytes(ProtoBasic.EncoderBody(2, count));
            if (has_receiver)
            {
                data.AddBytes(ProtoBasic.EncoderBody(3, receiver));
            }
            data.AddBytes(ProtoBasic.EncoderBody(4, channel));
            data.AddBytes(ProtoBasic.EncoderBody(5, client_version));
            return data.GetData();
        }
    }

    /// <summary>
    /// Both trade numbers are required here and are always written, as fields 1 and 2.
    /// </summary>
    public class UCheckTrade
    {
        public string trade_no;
        public string outer_trade_no;

        public UCheckTrade(string trade_no, string outer_trade_no)
        {
            this.trade_no = trade_no;
            this.outer_trade_no = outer_trade_no;
        }

        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, trade_no));
            data.AddBytes(ProtoBasic.EncoderBody(2, outer_trade_no));
            return data.GetData();
        }
    }

    /// <summary>
    /// This request has no fields and no GetData method.
    /// </summary>
    public class UGetPrivacy { }

    public class UEditUserInfo 
    {
        /// <summary>
        /// Each has_ flag belongs to the value field just below it. A new instance has every flag
        /// false, so GetData appends nothing until at least one Set method has been called.
        /// </summary>
        public bool has_new_nickname;
        public string new_nickname;
        public bool has_new_sex;
        public int new_sex;
        public bool has_email;
        public string email;
        public bool has_description;
        public string description;

        public UEditUserInfo()
        {

        }

        /// <summary>
        /// Each Set method sets the value and its flag together, even when the value is null or
        /// empty. Calling it again only replaces the value. Nothing in this class turns a flag back
        /// off.
        /// </summary>
        public void SetNewNickname(string new_nickname) 
        {
            this.new_nickname = new_nickname;
            has_new_nickname = true;
        }

        public void SetSex(int sex)
        {
            new_sex = sex;
            has_new_sex = true;
        }

        public void SetEmail(string email)
        {
            has_email = true;
            this.email = email;
        }

        public void SetDescription(string description)
        {
            has_description = true;
            this.description = description;
        }

        /// <summary>
        /// For example, after SetSex(1) and SetDescription("x"), only field 2 and then field 4 are
        /// appended, and the nickname and email are left out.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            if (has_new_nickname)
            {
                data.AddBytes(ProtoBasic.EncoderBody(1, new_nickname));
            }

            if (has_new_sex)
            {
                data.AddBytes(ProtoBasic.EncoderBody(2, new_sex));
            }

            if (has_email)
            {
                data.AddBytes(ProtoBasic.EncoderBody(3, email));
            }

            if (has_description)
            {
                data.AddBytes(ProtoBasic.EncoderBody(4, description));
            }

            return data.GetData();
        }
    }

    public class UBindEmail
    {
        public string bind_email;

        public UBindEmail(string bind_email)
        {
            this.bind_email = bind_email;
        }

        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, bind_email));
            return data.GetData();
        }
    }

    public class URequestBackground
    {
        public string bg_name;
        /// <summary>
        /// Only the two-argument constructor sets this flag, so the flag decides whether field 2 is
        /// sent, not the value of timestamp.
        /// </summary>
        public bool hasTimeStamp = false;
        public long timestamp;

        public URequestBackground(string bgname)
        {
            this.bg_name = bgname;
        }

        public URequestBackground(string bgname, long time) : this(bgname)
        {
            hasTimeStamp = true;
            this.timestamp = time;
        }

        /// <summary>
        /// new URequestBackground("a", 0) writes field 1 and also field 2 with the value 0. new
        /// URequestBackground("a") writes field 1 only.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, bg_name));
            if (hasTimeStamp)
            {
                data.AddBytes(ProtoBasic.EncoderBody(2, timestamp));
            }
            return data.GetData();
        }
    }

    /// <summary>
    /// Seven optional values, numbered 1 to 7 in GetData, use the same flag-and-setter pattern as
    /// UEditUserInfo.
    /// </summary>
    public class USubmitWeiboInfo
    {
        public bool has_uid;
        public string uid;
        public bool has_token;
        public string token;
        public bool has_validity;
        public int validity;
        public bool has_refresh_token;
        public string refresh_token;
        public bool has_weibo_username;
        public string weibo_username;
        public bool has_weibo_password;
        public string weibo_password;
        public bool has_weibo_auth_type;
        public int weibo_auth_type;

        public USubmitWeiboInfo()
        {

        }

        public void SetUID(string uid)
        {
            has_uid = true;
            this.uid = uid;
        }

        public void SetToken(string token)
        {
            has_token = true;
            this.token = token;
        }

        public void SetValidity(int validity)
        {
            has_validity = true;
            this.validity = validity;
        }

        public void SetRefreshToken(string refresh_token)
        {
            has_refresh_token = true;
            this.refresh_token = refresh_token;
        }

        public void SetWeiboUsername(string weibo_username)
        {
            has_weibo_username = true;
            this.weibo_username = weibo_username;
        }

        public void SetWeiboPassword(string weibo_password)
        {
            has_weibo_password = true;
            this.weibo_password = weibo_password;
        }

        public void SetWeiboAuthType(int type)
        {
            has_weibo_auth_type = true;
            this.weibo_auth_type = type;
        }

        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();

            if(has_uid)
            {
                data.AddBytes(ProtoBasic.EncoderBody(1, uid));
            }
            if (has_token)
            {
                data.AddBytes(ProtoBasic.EncoderBody(2, token));
            }
            if (has_validity)
            {
                data.AddBytes(ProtoBasic.EncoderBody(3, validity));
            }
            if (has_refresh_token)
            {
                data.AddBytes(ProtoBasic.EncoderBody(4, refresh_token));
            }
            if (has_weibo_username)
            {
                data.AddBytes(ProtoBasic.EncoderBody(5, weibo_username));
            }
            if (has_weibo_password)
            {
                data.AddBytes(ProtoBasic.EncoderBody(6, weibo_password));
            }
            if (has_weibo_auth_type)
            {
                data.AddBytes(ProtoBasic.EncoderBody(7, weibo_auth_type));
            }

            return data.GetData();
        }

        /// <summary>
        /// String entries are chosen by a null check and not by their has_ flag, so a flagged null
        /// prints "null" and a value assigned without its flag still prints. The two int entries
        /// follow their flags. Token, refresh token and password print as *** whenever they are
        /// non-null. The output ends after the authType entry and its trailing comma.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("USubmitWeiboInfo(");

            sb.AppendFormat("uid={0},", uid == null ? "null" : uid)
                .AppendFormat("token={0},", token == null ? "null" : "***")
                .AppendFormat("validity={0},", has_validity ? validity.ToString() : "null")
                .AppendFormat("refreshtoken={0},", refresh_token == null ? "null" : "***")
                .AppendFormat("passport={0},", weibo_username == null ? "null" : weibo_username)
                .AppendFormat("password={0},", weibo_password == null ? "null" : "***")
                .AppendFormat("authType={0},", has_weibo_auth_type ? weibo_auth_type.ToString() : "null");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Both passwords are required and are always written, as fields 1 and 2.
    /// </summary>
    public class UEditPassword
    {
        public string old_password;
        public string new_password;

        public UEditPassword(string old, string new_pass)
        {
            old_password = old;
            new_password = new_pass;
        }

        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, old_password));
            data.AddBytes(ProtoBasic.EncoderBody(2, new_password));
            return data.GetData();
        }
    }

    /// <summary>
    /// The count here is a long and is passed to EncoderBody as one. The optional receiver works
    /// the same way as in URequestTradeNo, written as field 3 only when the three-argument
    /// constructor was used.
    /// </summary>
    public class UExchange
    {
        public string ex_name;
        public long count;
        public bool has_receiver;
        public string receiver;

        //默认
        public UExchange(string exname, long count)
        {
            ex_name = exname;
            this.count = count;
        }

        public UExchange(string exname, long count, string receiver) : this(exname, count)
        {
            has_receiver = true;
            this.receiver = receiver;
        }

        public byte[] GetData()
        {
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, ex_name));
            data.AddBytes(ProtoBasic.EncoderBody(2, count));
            if (has_receiver)
            {
                data.AddBytes(ProtoBasic.EncoderBody(3, receiver));
            }
            return data.GetData();
        }
    }

    /// <summary>
    /// All four values are required and have no presence flags.
    /// </summary>
    public class UVisitorRegularize
    {
        public string username;//登录用户名
        public string nickname;//昵称
        public string password;//密码
        public int sex;//性别

        //默认
        public UVisitorRegularize(string username, string nickname, string password, int sex)
        {
            this.username = username;
            this.nickname = nickname;
            this.password = password;
            this.sex = sex;
        }

        //协议字节流转换
        public byte[] GetData()
        {
            // Username, nickname, password and sex are written as fields 1 to 4, always in that
            // order.
            ProtoBuffer data = new ProtoBuffer();
            data.AddBytes(ProtoBasic.EncoderBody(1, username));
            data.AddBytes(ProtoBasic.EncoderBody(2, nickname));
            data.AddBytes(ProtoBasic.EncoderBody(3, password));
            data.AddBytes(ProtoBasic.EncoderBody(4, sex));
            return data.GetData();
        }
    }
}
