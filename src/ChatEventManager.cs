using UnityEngine;
using Proto.CUCmd;

/// <summary>
/// The chat protocol's manager: the requests the client sends to the chat server, and the
/// responses CServerClient hands it on the main thread, one method per message.
/// RealChatEventManager talks to the server; EmptyChatEventMgr drops everything.
/// </summary>
public abstract class ChatEventManager {
	private static ChatEventManager instance;
	public static ChatEventManager Instance {
		get { return instance; }
		set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 ChatEventManager instance now!");
			}
			instance = value;
		}
	}

	// 玩家信息，和GameEventManager的一样
	protected static string Username {
		get { return MyInfo.Username; }
	}
	protected static string Nickname {
		get { return MyInfo.Nickname; }
	}
	/// <summary>
	/// The seat (0 to 3) of that user at our table, -1 for spectators and strangers.
	/// </summary>
	protected static int GetPlayerWindID(string username) {
		return GameEventManager.GetPlayerWindID(username);
	}

	// 请求
	public abstract void RequestInit(string ipa, int port);	// 连接聊天服务器
	public abstract void RequestLogin(ULogin login);
	public abstract void RequestShutDown();
	public abstract void RequestSendTextMsg(USendTextMsg request);
	public abstract void RequestSendVoiceMsg(USendVoiceMsg request);
	public abstract void RequestHBRes(UHBRes request);
	public abstract void RequestHBReq(SHBReq request);
	public abstract void RequestMailBox(UMailBox re);
	public abstract void RequestReadMail(UReadMail re);
	public abstract void RequestSubmitPromoCode(USubmitPromtCode re);
	public abstract void RequestRequestReward(URequestReward re);

	// 收到的命令
	public abstract void ResponseLoginResult(SLoginResult result);
	public abstract void ResponseVoiceResult(SVoiceResult result);
	public abstract void ResponseTextMsg(BTextMsg result);
	public abstract void ResponseVoiceMsg(BVoiceMsg result);
	public abstract void ResponseSysMsg(BSysTextMsg result);
	public abstract void ResponseSySVoiceMsg(BSysVoiceMsg msg);
	public abstract void ResponseHBReq(SHBReq result);
	public abstract void ResponseHBRes(UHBRes result);
	public abstract void ResponseAnyMessage();	// 每收到一条命令，在交给对应的方法之前
	public abstract void ResponseCanNotConnectToServer();
	public abstract void ResponseDisConnectToServer();

	// 邮件和奖励：只记下收到了什么
	public virtual void ResponseMailBox(SMailBox result) {
		DebugManager.ResponseFunctionDebug("<C.ResponseMailBox(" + result + ")");
	}
	public virtual void ResponseMailDetail(SMailDetail result) {
		DebugManager.ResponseFunctionDebug("<C.ResponseMailDetail(" + result + ")");
	}
	/// <summary>
	/// A reward the server sends of itself: its things pop into the gift panel, its words in a toast.
	/// </summary>
	public virtual void ResponseReward(SReward result) {
		DebugManager.ResponseFunctionDebug("<C.ResponseReward(" + result + ")");
		if (result.has_gift) {
			GiftPanel.ShowAReward(result.gift);
		}
		if (result.has_msg) {
			Toast.CreateToast(result.msg);
		}
	}
	/// <summary>
	/// A good promotion code brings a gift box to open.
	/// </summary>
	public virtual void ResponseProtCodeResult(SPromtCodeResult result) {
		DebugManager.ResponseFunctionDebug("<C.ResponseProtCodeResult(" + result + ")");
		if ((Proto.ResultType)result.result != Proto.ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
		} else if (result.has_gift) {
			GiftPanel.ShowAGift(result.gift);
		}
	}
	/// <summary>
	/// A granted reward request pops its things into the gift panel.
	/// </summary>
	public virtual void ResponseRewardResult(SRewardResult result) {
		DebugManager.ResponseFunctionDebug("<C.ResponseRewardResult(" + result + ")");
		if ((Proto.ResultType)result.result != Proto.ResultType.OK) {
			Toast.CreateUnknownErrorToast(result.result);
		} else if (result.has_gift) {
			GiftPanel.ShowAReward(result.gift);
		}
	}
}
