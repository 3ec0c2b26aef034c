using System.Text;

namespace Proto.CUCmd
{
	/// <summary>
	/// 聊天命令的种类。U_ 客户端发出，S_ 服务器回给发送者，B_ 服务器转发（广播）给其他人。
	/// 0 不用，表示没有收到类型。
	/// </summary>
	public enum CmdType
	{
		U_LOGIN = 1,				// ULogin
		S_LOGIN_RESULT = 2,			// SLoginResult
		U_SEND_TEXT_MSG = 3,		// USendTextMsg
		B_TEXT_MSG = 4,				// BTextMsg
		U_SEND_VOICE_MSG = 5,		// USendVoiceMsg
		S_VOICE_RESULT = 6,			// SVoiceResult
		B_VOICE_MSG = 7,			// BVoiceMsg
		B_SYS_TEXT_MSG = 8,			// BSysTextMsg
		B_SYS_VOICE_MSG = 9,		// BSysVoiceMsg
		S_HB_REQ = 10,				// SHBReq 心跳请求（两边都发）
		U_HB_RES = 11,				// UHBRes 心跳回应（两边都发）
		U_MAILBOX = 12,				// UMailBox
		S_MAILBOX = 13,				// SMailBox
		U_READ_MAIL = 14,			// UReadMail
		S_MAIL_DETAIL = 15,			// SMailDetail
		U_SUBMIT_PROMT_CODE = 16,	// USubmitPromtCode
		S_PROMT_CODE_RESULT = 17,	// SPromtCodeResult
		U_REQUEST_REWARD = 18,		// URequestReward
		S_REWARD_RESULT = 19,		// SRewardResult
		S_REWARD = 20,				// SReward
	}

	/// <summary>
	/// 一条聊天命令：种类和消息本身的字节（消息自己的 GetData 的结果）。
	/// 线上是字段 1 种类、字段 2 消息字节；外面再加长度前缀是连接的事。
	/// </summary>
	public class Cmd
	{
		public CmdType type;
		/// <summary>
		/// 消息的字节，按 type 用对应消息的 ParseFrom(content, 0, content.Length) 解析。
		/// 没有字段 2 时是空数组，不是 null。
		/// </summary>
		public byte[] content = new byte[0];

		public Cmd(CmdType type, byte[] content)
		{
			this.type = type;
			this.content = content ?? new byte[0];
		}

		public byte[] GetData()
		{
			return CmdFraming.EncodeCmd((int)this.type, this.content);
		}

		/// <summary>
		/// 未知字段号、或长度超出 [offset, offset + size) 时结束，返回已读到的部分。
		/// 不认识的种类照原样保存（强转成 CmdType），由接收方决定怎么处理。
		/// </summary>
		public static Cmd ParseFrom(byte[] buf, int offset, int size)
		{
			int type;
			byte[] content;
			CmdFraming.ParseCmd(buf, offset, size, out type, out content);
			return new Cmd((CmdType)type, content);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("Cmd:");
			sb.Append("type=" + type);
			sb.Append(",length=" + content.Length);
			return sb.ToString();
		}
	}
}
