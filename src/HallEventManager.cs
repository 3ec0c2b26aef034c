using System.Collections.Generic;
using UnityEngine;
using Proto;
using Proto.FenmeTo;
using Proto.Model;

/// <summary>
/// The hall: every request wraps its Proto.FenmeTo message in a hall Cmd and writes it to the hall
/// connection; the Cmds the hall sends come back, one frame later on the main thread, to the
/// Response method for their type, which updates MyInfo and tells the panels.
/// </summary>
public class HallEventManager : IServerConnectionListener {
	private static HallEventManager instance;
	public static HallEventManager Instance {
		get { return instance; }
		set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 HallEventManager instance now!");
			}
			instance = value;
		}
	}

	/// <summary>
	/// Raised with MyInfo.Instance whenever the hall changes the player's info.
	/// </summary>
	public delegate void RefreshMyInfo(MyInfo myInfo);
	public RefreshMyInfo refreshMyInfo;

	private readonly ServerConnection connection;
	// The token of the login in flight: the login result does not repeat it.
	private string loginToken;
	/// <summary>
	/// The hall's rooms as the login or the last leave-room reply listed them; MyInfo.SetRoom looks
	/// the player's room up here.
	/// </summary>
	public List<CRoom> rooms = new List<CRoom>();
	// Edits sent and not yet answered, oldest first: the result only says whether it worked.
	private readonly Queue<UEditUserInfo> sentEdits = new Queue<UEditUserInfo>();

	public HallEventManager() {
		connection = new ServerConnection("Hall", this);
	}

	private void SendCmd(Cmd cmd) {
		DebugManager.SendCmdTypeDebug("######大厅客户端发送消息类型：" + cmd.type + "######");
		connection.WriteCmd(cmd.GetData());
	}

	/// <summary>
	/// A reply about the player's account that arrives while nobody is logged in is dropped.
	/// </summary>
	private static bool IsLoggedIn(string reply) {
		if (MyInfo.Instance == null) {
			Debug.LogError(reply + " while not logged in");
			return false;
		}
		return true;
	}

	private void RaiseRefreshMyInfo() {
		if (refreshMyInfo != null && MyInfo.Instance != null) {
			refreshMyInfo(MyInfo.Instance);
		}
	}

	// 请求
	public void RequestInit(string ipa, int port) {
		DebugManager.RequestFunctionDebug(">H.RequestInit " + ipa + ":" + port);
		connection.Init(ipa, port);
	}

	public void RequestShutDown() {
		DebugManager.RequestFunctionDebug(">H.shut down");
		connection.Close();
	}

	public void RequestLogin(ULogin login) {
		DebugManager.RequestFunctionDebug(">H.RequestLogin:username=" + login.username);
		loginToken = login.token;
		SendCmd(new Cmd(CmdType.U_LOGIN, login.GetData()));
	}

	public void RequestUserInfo(UUserInfo request) {
		DebugManager.RequestFunctionDebug(">H.RequestUserInfo:username=" + request.username);
		SendCmd(new Cmd(CmdType.U_USER_INFO, request.GetData()));
	}

	public void RequestMyBag(UMyBag request) {
		DebugManager.RequestFunctionDebug(">H.RequestMyBag");
		SendCmd(new Cmd(CmdType.U_MY_BAG, new byte[0]));
	}

	public void RequestBuyCommodity(UBuyCommodity request) {
		DebugManager.RequestFunctionDebug(">H.RequestBuyCommodity:cname=" + request.cname + ",count=" + request.count);
		SendCmd(new Cmd(CmdType.U_BUY_COMMODITY, request.GetData()));
	}

	public void RequestEditUserInfo(UEditUserInfo request) {
		DebugManager.RequestFunctionDebug(">H.RequestEditUserInfo");
		if (connection.IsConnected) {
			sentEdits.Enqueue(request);
		}
		SendCmd(new Cmd(CmdType.U_EDIT_USER_INFO, request.GetData()));
	}

	public void RequestSubmitWeiboInfo(USubmitWeiboInfo request) {
		DebugManager.RequestFunctionDebug(">H.RequestSubmitWeiboInfo:" + request);
		SendCmd(new Cmd(CmdType.U_SUBMIT_WEIBO_INFO, request.GetData()));
	}

	public void RequestLeaveRoom(ULeaveRoom request) {
		DebugManager.RequestFunctionDebug(">H.RequestLeaveRoom");
		SendCmd(new Cmd(CmdType.U_LEAVE_ROOM, new byte[0]));
	}

	public void RequestLeaveHall(ULeaveHall request) {
		DebugManager.RequestFunctionDebug(">H.RequestLeaveHall");
		SendCmd(new Cmd(CmdType.U_LEAVE_HALL, new byte[0]));
	}

	public void RequestUserPricacy(UGetPrivacy request) {
		DebugManager.RequestFunctionDebug(">H.RequestUserPricacy");
		SendCmd(new Cmd(CmdType.U_GET_PRIVACY, new byte[0]));
	}

	public void RequestSubmitPrivacy(USubmitPrivacy request) {
		DebugManager.RequestFunctionDebug(">H.RequestSubmitPrivacy:" + request.privacy_data);
		SendCmd(new Cmd(CmdType.U_SUBMIT_PRIVACY, request.GetData()));
	}

	/// <summary>
	/// The player has left the hall: the account is forgotten and the client is logged out. The
	/// hall link stays up for the next login.
	/// </summary>
	public void LogoutSuccessful() {
		Debug.Log("<H.LogoutSuccessful");
		sentEdits.Clear();
		loginToken = null;
		MyInfo.Instance = null;
		StateManager.State = new StateManager.NotLoggedIn();
	}

	// 收到的命令
	public void ReceiveCmd(byte[] data) {
		Cmd cmd = Cmd.ParseFrom(data, 0, data.Length);
		byte[] c = cmd.content;
		switch (cmd.type) {
		case CmdType.S_LOGIN_RESULT:
			ResponseLoginResult(SLoginResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_USER_INFO:
			ResponseUserInfo(SUserInfo.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_MY_BAG_RESULT:
			ResponseMyBagResult(SMyBagResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_BUY_RESULT:
			ResponseBuyResult(Proto.GUCmd.SBuyResult.ParseFrom(c, 0, c.Length).ToFenmeTo());
			break;
		case CmdType.S_EDIT_USER_INFO_RESULT:
			ResponseEditUserInfoResult(SEditUserInfoResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_SUBMIT_WEIBO_RESULT:
			ResponseSubmitWeiboResult(SSubmitWeiboResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_LEAVE_ROOM_RESULT:
			ResponseLeaveRoomResult(SLeaveRoomResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_LEAVE_HALL_RESULT:
			ResponseLeaveHallResult(SLeaveHallResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_PRIVACY_RESULT:
			ResponsePrivacyResult(SPrivacyResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_CHANGE_PRIVACY_RESULT:
			ResponseChangePrivacyResult(SChangePrivacyResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_GIFT_RESULT:
			ResponseGiftResult(SGiftResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_REWARD_RESULT:
			ResponseRewardResult(SRewardResult.ParseFrom(c, 0, c.Length));
			break;
		default:
			Debug.LogError("大厅收到未知消息类型:" + cmd.type);
			break;
		}
	}

	public void ResponseCanNotConnectToServer() {
		DebugManager.ResponseFunctionDebug("<H.ResponseCanNotConnectToServer");
		Toast.CreateErrorToast("无法连接服务器，请检查网络");
	}

	/// <summary>
	/// The hall's session ends with its link, so the player is logged out.
	/// </summary>
	public void ResponseDisConnectToServer() {
		DebugManager.ResponseFunctionDebug("<H.ResponseDisConnectToServer");
		sentEdits.Clear();
		StateManager.State = new StateManager.NotLoggedIn();
		Toast.CreateErrorToast("与服务器断开连接");
	}

	/// <summary>
	/// OK brings the player's account: MyInfo is made from it, with the chat address, the level
	/// table, the bag and the rooms from the hall data, in the room the room data names.
	/// </summary>
	public void ResponseLoginResult(SLoginResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseLoginResult(result=" + result.result);
		if ((ResultType)result.result != ResultType.OK || !result.has_user) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		MyInfo.Instance = null;
		MyInfo me = new MyInfo(result.user, loginToken);
		if (result.has_hall_data) {
			me.chatServerAddr = result.hall_data.chat_server_addr;
			PlayerInfo.levelTable = result.hall_data.level;
			if (result.hall_data.has_my_bag) {
				me.MyBagItems = result.hall_data.myBag.items;
			}
			// 商店：支付渠道、充值产品、商品和兑换
			PayChannel.ResetPayChannels(result.hall_data.pay_channels);
			RefillProduct.totalList.Clear();
			foreach (Prepayment prepayment in result.hall_data.prepayment) {
				RefillProduct.totalList.Add(new RefillProduct(prepayment));
			}
			Commodity.totalDict.Clear();
			foreach (CCommodity commodity in result.hall_data.commoditys) {
				Commodity.totalDict[commodity.cname] = new Commodity(commodity);
			}
			ExchangeSubPanel.totalList = result.hall_data.exchange;
			rooms = result.hall_data.rooms;
		}
		if (result.has_room_data) {
			me.SetRoom(result.room_data.roomid);
		}
		MyInfo.Instance = me;
		StateManager.State = new StateManager.Hall();
		RaiseRefreshMyInfo();
	}

	/// <summary>
	/// Our own user's info refreshes MyInfo; another user's is only logged.
	/// </summary>
	public void ResponseUserInfo(SUserInfo result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseUserInfo(result=" + result.result);
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (!result.has_user || MyInfo.Instance == null || result.user.username != MyInfo.Username) {
			Debug.Log("user info not ours: " + result);
			return;
		}
		MyInfo.Instance.Refresh(result.user);
		RaiseRefreshMyInfo();
	}

	public void ResponseMyBagResult(SMyBagResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseMyBagResult(result=" + result.result);
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (!IsLoggedIn("SMyBagResult")) {
			return;
		}
		MyInfo.Instance.MyBagItems = result.has_myBag ? result.bag.items : null;
		BagSubPanel.RefreshInterface();
	}

	/// <summary>
	/// The hall reports what the buyer has now: money (and cash, by currency or as second money)
	/// and the count of the bought item.
	/// </summary>
	public void ResponseBuyResult(Proto.FenmeTo.SBuyResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseBuyResult(" + result);
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (!IsLoggedIn("SBuyResult")) {
			return;
		}
		MyInfo me = MyInfo.Instance;
		me.money = result.current_money;
		if (result.has_current_currency) {
			if (result.current_currency.type == CurrencyType.C_CASH) {
				me.cash = result.current_currency.count;
			} else if (result.current_currency.type == CurrencyType.C_COIN) {
				me.money = result.current_currency.count;
			}
		}
		if (result.has_current_second_money) {
			me.cash = result.current_second_money;
		}
		me.SetItemCount(result.cname, result.current_count);
		BuyPanel.CloseBuyPanelInterface(result.cname);
		Toast.CreateToast("购买成功");
		RaiseRefreshMyInfo();
	}

	/// <summary>
	/// The result answers the oldest edit sent: on OK its set fields become the player's.
	/// </summary>
	public void ResponseEditUserInfoResult(SEditUserInfoResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseEditUserInfoResult(result=" + result.result);
		if (sentEdits.Count == 0) {
			Debug.LogError("edit result without an edit sent");
			return;
		}
		UEditUserInfo edit = sentEdits.Dequeue();
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (!IsLoggedIn("SEditUserInfoResult")) {
			return;
		}
		MyInfo me = MyInfo.Instance;
		if (edit.has_new_nickname) me.nickname = edit.new_nickname;
		if (edit.has_new_sex) me.gender = edit.new_sex;
		if (edit.has_email) me.email = edit.email;
		if (edit.has_description) me.description = edit.description;
		Toast.CreateToast("修改成功");
		RaiseRefreshMyInfo();
	}

	public void ResponseSubmitWeiboResult(SSubmitWeiboResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseSubmitWeiboResult(result=" + result.result);
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
		}
	}

	/// <summary>
	/// Back in the hall with the hall's rooms: the room, its race and the seat are gone.
	/// </summary>
	public void ResponseLeaveRoomResult(SLeaveRoomResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseLeaveRoomResult(result=" + result.result + ",rooms=" + result.rooms.Count);
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (!IsLoggedIn("SLeaveRoomResult")) {
			return;
		}
		rooms = result.rooms;
		MyInfo me = MyInfo.Instance;
		me.SetRoom(-1);
		me.curRaceInfo = null;
		me.tableID = -1;
		me.windID = -1;
		StateManager.State = new StateManager.Hall();
	}

	public void ResponseLeaveHallResult(SLeaveHallResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseLeaveHallResult(result=" + result.result);
		if ((ResultType)result.result != ResultType.OK) {
			Debug.LogError("离开大厅失败:" + result.result);
		}
	}

	/// <summary>
	/// The privacy data goes to the open real-info panel (none sent: every field empty).
	/// </summary>
	public void ResponsePrivacyResult(SPrivacyResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponsePrivacyResult(result=" + result.result + (result.has_pricacy_data ? "," + result.privacy_data : string.Empty));
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		PrivacyPanel.RefreshInterface(result.has_pricacy_data ? result.privacy_data : new CUserPrivacy());
	}

	public void ResponseChangePrivacyResult(SChangePrivacyResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseChangePrivacyResult(result=" + result.result + (result.has_msg ? "," + result.msg : string.Empty));
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		Toast.CreateToast(result.has_msg ? result.msg : "修改成功");
	}

	/// <summary>
	/// A gift opens as a gift box in the gift panel; its things reach MyInfo as they pop and are
	/// collected.
	/// </summary>
	public void ResponseGiftResult(SGiftResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseGiftResult(result=" + result.result + (result.has_gift ? "," + result.gift : string.Empty));
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (result.has_gift && IsLoggedIn("SGiftResult")) {
			GiftPanel.ShowAGift(result.gift);
		}
	}

	/// <summary>
	/// A reward pops its things straight into the gift panel, with no box to open.
	/// </summary>
	public void ResponseRewardResult(SRewardResult result) {
		DebugManager.ResponseFunctionDebug("<H.ResponseRewardResult(result=" + result.result + (result.has_gift ? "," + result.gift : string.Empty));
		if ((ResultType)result.result != ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (result.has_gift && IsLoggedIn("SRewardResult")) {
			GiftPanel.ShowAReward(result.gift);
		}
	}
}
