using System.Text;

namespace Proto.GUCmd
{
	/// <summary>
	/// 游戏（牌桌）命令的种类。U_ 客户端发出，S_ 服务器回给发送者，B_ 服务器广播给桌上的人，
	/// J_ 裁判（主持人）发出，M_ 两边都发。没有字段的请求（如 UShowRoom）内容为空。
	/// 0 不用，表示没有收到类型。
	/// </summary>
	public enum CmdType
	{
		// 登录、房间、桌子
		U_LOGIN = 1,					// ULogin
		S_LOGIN_RESULT = 2,				// SLoginResult
		U_SHOW_ROOM = 3,				// UShowRoom（没有字段）
		S_SHOW_ROOM = 4,				// SShowRoom
		U_CHOOSE_TABLE = 5,				// UChooseTable
		S_CHOOSE_TABLE_RESULT = 6,		// SChooseTableResult
		U_LEAVE_TABLE = 7,				// ULeaveTable（没有字段）
		S_LEAVE_TABLE_RESULT = 8,		// SLeaveTableResult
		U_SHOW_TABLE = 9,				// UShowTable（没有字段）
		S_SHOW_TABLE_RESULT = 10,		// SShowTableResult
		B_TABLE_CHANGED = 11,			// BTableChanged
		B_TABLE_IN_OUT = 12,			// BTableInOut
		U_CHOOSE_SEAT = 13,				// UChooseSeat
		B_PLAYER_CHOOSE_SEAT = 14,		// BPlayerChooseSeat
		U_READY = 15,					// UReady
		B_USER_READY = 16,				// BUserReady
		U_KICK_OUT = 17,				// UKickOut
		S_KICK_OUT_RESULT = 18,			// SKickOutResult
		B_KICK_OUT = 19,				// BKickOut
		B_KICK_OUT_COUNTER = 20,		// BKickOutCounter

		// 级数、天梯
		U_HOST_INFO = 21,				// UHostInfo（没有字段）
		S_HOST_INFO = 22,				// SHostInfo
		U_LADDER_INFO = 23,				// ULadderInfo
		S_RANK_LIST = 24,				// SRankList
		U_MATCH = 25,					// UMatch（没有字段）
		S_MATCH_RESULT = 26,			// SMatchResult
		B_MATCH_INFO = 27,				// BMatchInfo
		U_CANCEL_MATCH = 28,			// UCancelMatch（没有字段）
		S_CANCEL_MATCH_RESULT = 29,		// SCancelMatchResult

		// 一局：发牌、进贡、还贡、出牌
		S_START_ROUND = 30,				// SStartRound
		B_JIN_GONG_REQUEST = 31,		// BJinGongRequest
		U_JIN_GONG = 32,				// UJinGong
		S_JIN_GONG_RESULT = 33,			// SJinGongResult
		B_JIN_GONG_POKER = 34,			// BJinGongPoker
		B_JIN_GONG_RESULT = 35,			// BJinGongResult
		B_HUAN_GONG_REQUEST = 36,		// BHuanGongRequest
		U_HUAN_GONG = 37,				// UHuanGong
		S_HUAN_GONG_RESULT = 38,		// SHuanGongResult
		B_HUAN_GONG_POKER = 39,			// BHuanGongPoker
		B_KANG_GONG = 40,				// BKangGong
		B_CHU_PAI_KEY_OWNER = 41,		// BChuPaiKeyOwner
		S_CHU_PAI_KEY = 42,				// SChuPaiKey
		U_CHU_PAI = 43,					// UChuPai
		S_CHU_PAI_RESULT = 44,			// SChuPaiResult
		B_CHU_PAI = 45,					// BChuPai
		B_JIE_FENG = 46,				// BJieFeng
		U_ESCAPE = 47,					// UEscape（没有字段）
		S_ESCAPE_RESULT = 48,			// SEscapeResult
		B_ESCAPE = 49,					// BEscape
		U_TEMP_LEAVE = 50,				// UTempLeave
		B_TEMP_LEAVE = 51,				// BTempLeave
		B_ROUND_END = 52,				// BRoundEnd
		M_CARD_LAYOUT = 53,				// MCardLayout（两边都发）

		// 道具
		U_COMMODITY_LIST = 54,			// UCommodityList（没有字段）
		S_COMMODITY_LIST = 55,			// SCommodityList
		U_MY_BAG = 56,					// UMyBag（没有字段）
		S_MY_BAG_RESULT = 57,			// SMyBagResult
		U_BUY_COMMODITY = 58,			// UBuyCommodity
		S_BUY_RESULT = 59,				// SBuyResult
		U_USE_COMMODITY = 60,			// UUseCommodity
		S_USE_COMMODITY_RESULT = 61,	// SUseCommodityResult
		B_USE_COMMODITY = 62,			// BUseCommodity

		// 裁判（主持人）
		J_SET_TEAM_NAME = 63,			// JSetTeamName
		B_TEAM_NAME = 64,				// BTeamName
		J_START_ROUND = 65,				// JStartRound（没有字段）
		J_START_CHUPAI = 66,			// JStartChupai（没有字段）
		J_SHOW_STATS = 67,				// JShowStats
		B_SHOW_STATS = 68,				// BShowStats
		J_STOP_GAME = 69,				// JStopGame（没有字段）
		J_PAUSE_GAME = 70,				// JPauseGame（没有字段）
		B_PAUSE_GAME = 71,				// BPauseGame（没有字段）
		B_RESUME_GAME = 72,				// BResumeGame（没有字段）
		J_RECOVER_DATA = 73,			// JRecoverData（没有字段）
		B_RECOVER_DATA = 74,			// BRecoverData（没有字段）
		J_END_GAME = 75,				// JEndGame（没有字段）
		B_END_GAME = 76,				// BEndGame

		// 心跳（两边都发）
		S_HB_REQ = 77,					// SHBReq
		U_HB_RES = 78,					// UHBRes

		// 透视插件、牌谱仪
		U_POKER_PEEPER = 79,			// UPokerPeeper
		S_POKER_PEEPER_RESULT = 80,		// SPokerPeeperResult
		U_CLOSE_POKER_PEEPER = 81,		// UClosePokerPeeper
		S_CLOSE_POKER_PEEPER_RESULT = 82,	// SClosePokerPeeperResult
		U_POKER_RECORDER = 83,			// UPokerRecorder（没有字段）
		S_POKER_RECORDER_RESULT = 84,	// SPokerRecorderResult
		U_CLOSE_POKER_RECORDER = 85,	// UClosePokerRecorder（没有字段）
		S_CLOSE_POKER_RECORDER_RESULT = 86,	// SClosePokerRecorderResult

		// 服务器主动发的
		S_GIFT = 87,					// SGift
		S_PUNISH = 88,					// SPunish
		S_TOAST = 89,					// SToast
	}

	/// <summary>
	/// 一条游戏命令：种类和消息本身的字节（消息自己的 GetData 的结果），与 Proto.CUCmd.Cmd 同形。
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
