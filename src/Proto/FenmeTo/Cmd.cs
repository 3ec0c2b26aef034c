using System.Text;

namespace Proto.FenmeTo
{
	/// <summary>
	/// 大厅命令的种类。U_ 客户端发出，S_ 服务器回复（也可由服务器主动推送）。
	/// 0 不用，表示没有收到类型。
	/// </summary>
	public enum CmdType
	{
		U_LOGIN = 1,					// ULogin
		S_LOGIN_RESULT = 2,				// SLoginResult
		U_USER_INFO = 3,				// UUserInfo
		S_USER_INFO = 4,				// SUserInfo
		U_MY_BAG = 5,					// UMyBag（没有字段）
		S_MY_BAG_RESULT = 6,			// SMyBagResult
		U_BUY_COMMODITY = 7,			// UBuyCommodity
		S_BUY_RESULT = 8,				// SBuyResult
		U_EDIT_USER_INFO = 9,			// UEditUserInfo
		S_EDIT_USER_INFO_RESULT = 10,	// SEditUserInfoResult
		U_SUBMIT_WEIBO_INFO = 11,		// USubmitWeiboInfo
		S_SUBMIT_WEIBO_RESULT = 12,		// SSubmitWeiboResult
		U_LEAVE_ROOM = 13,				// ULeaveRoom（没有字段）
		S_LEAVE_ROOM_RESULT = 14,		// SLeaveRoomResult
		U_LEAVE_HALL = 15,				// ULeaveHall（没有字段）
		S_LEAVE_HALL_RESULT = 16,		// SLeaveHallResult
		U_GET_PRIVACY = 17,				// UGetPrivacy（没有字段）
		S_PRIVACY_RESULT = 18,			// SPrivacyResult
		S_GIFT_RESULT = 19,				// SGiftResult（服务器推送：送来的礼包）
		S_REWARD_RESULT = 20,			// SRewardResult（服务器推送：领到的奖励）
		U_SUBMIT_PRIVACY = 21,			// USubmitPrivacy
		S_CHANGE_PRIVACY_RESULT = 22,	// SChangePrivacyResult
	}

	/// <summary>
	/// 一条大厅命令：种类和消息本身的字节（消息自己的 GetData 的结果），与 Proto.CUCmd.Cmd 同形。
	/// 线上是字段 1 种类、字段 2 消息字节；外面的长度前缀由连接（CmdFraming）加。
	/// </summary>
	public class Cmd
	{
		public CmdType type;
		/// <summary>
		/// 按 type 用对应消息的 ParseFrom(content, 0, content.Length) 解析。没有字段 2 时是空数组。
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
		/// 不认识的种类照原样保存，由接收方决定怎么处理。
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
