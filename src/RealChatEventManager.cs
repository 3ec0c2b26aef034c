/*
 * Implements the chat-server side of messaging. Each outgoing request is serialized with GetData,
 * wrapped in a Cmd tagged with its command type and written to the CServerClient singleton. The
 * response handlers turn incoming text, voice, system and heartbeat messages into panel updates.
 * Senders are resolved through seat and player lookups, and a lost connection triggers re-init and
 * re-login once the user is logged in.
 */
using UnityEngine;
using Proto;
using Proto.CUCmd;
using Proto.Model;

public class RealChatEventManager : ChatEventManager {
	public const string TAG = "RealChatEventManager:";

	public RealChatEventManager() {}

	/// <summary>
	/// Logs the command type, then writes to the chat connection; every request here except Init
	/// and ShutDown goes through this path.
	/// </summary>
	private static void SendCmd(Proto.CUCmd.Cmd cmd) {
		DebugManager.SendCmdTypeDebug("######聊天客户端发送消息类型：" + cmd.type + "######");
		CServerClient.Instance.WriteCmd(cmd);
	}

	public override void RequestInit(string ipa, int port) {
		DebugManager.RequestFunctionDebug(">C.RequestInit");
		CServerClient.Instance.Init(ipa, port);
	}

	public override void RequestLogin(Proto.CUCmd.ULogin login) {
		DebugManager.RequestFunctionDebug(">C.RequestLogin");
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_LOGIN, login.GetData());
		SendCmd(cmd);
	}

	public override void RequestShutDown() {
		DebugManager.RequestFunctionDebug(">C.shut down");
		CServerClient.Instance.Close();
	}

	public override void RequestSendTextMsg(USendTextMsg request) {
		DebugManager.RequestFunctionDebug(">C.SendTextMsg:username=" + request.from_username + ",content=" + request.content);
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_SEND_TEXT_MSG, request.GetData());
		SendCmd(cmd);
	}
	public override void RequestSendVoiceMsg(USendVoiceMsg request) {

		DebugManager.RequestFunctionDebug(">C.SendVoiceMsg:username=" + request.from_username + ",length=" + request.content.Length);
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_SEND_VOICE_MSG, request.GetData());
		SendCmd(cmd);
	}

	public override void RequestHBRes(UHBRes request) {
		DebugManager.HeartBeatDebug("聊天发送回应心跳" + request.timestamp);
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_HB_RES, request.GetData());
		SendCmd(cmd);
	}

	/// <summary>
	/// Sends with the S_HB_REQ type, while RequestHBRes uses U_HB_RES.
	/// </summary>
	public override void RequestHBReq(SHBReq request) {
		DebugManager.HeartBeatDebug("      ######      聊天发送请求心跳" + request.timestamp + "   @" + Time.realtimeSinceStartup);
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.S_HB_REQ, request.GetData());
		SendCmd(cmd);
	}

	public override void RequestMailBox(UMailBox re) {
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_MAILBOX, re.GetData());
		SendCmd(cmd);
	}
	public override void RequestReadMail(UReadMail re) {
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_READ_MAIL, re.GetData());
		SendCmd(cmd);
	}
	public override void RequestSubmitPromoCode(USubmitPromtCode re) {
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_SUBMIT_PROMT_CODE, re.GetData());
		SendCmd(cmd);
	}
	public override void RequestRequestReward(URequestReward re) {
		Proto.CUCmd.Cmd cmd = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_REQUEST_REWARD, re.GetData());
		SendCmd(cmd);
	}

	/// <summary>
	/// An OK login needs no further action here; any other result is only logged.
	/// </summary>
	public override void ResponseLoginResult(SLoginResult result) {
		DebugManager.ResponseFunctionDebug("<Chat.ResponseLoginResult(result=" + result.result);
		if ((Proto.ResultType)result.result == Proto.ResultType.OK) {
            return;
		} else {
			Debug.LogError("未知错误:" + result.result);
		}
	}

	/// <summary>
	/// A seat id from 0 to 3 marks a seated sender; -1 covers spectators and system senders. The
	/// display name falls back to the raw username when no player entry is found.
	/// </summary>
	public override void ResponseTextMsg(BTextMsg result) {
		Debug.Log("<ResponseTextMsg(from=" + result.from_username + "," + result.content + ")");
		// 检查哪一家这要播放
		int windId = GetPlayerWindID(result.from_username);
		PlayerInfo playerinfo = GameEventManager.GetPlayerByUsername(result.from_username);
		string nickname = (playerinfo == null) ? result.from_username : playerinfo.nickname;


		// Seated senders get a bubble at their seat during WindSubPanel or Playing, and a
		// figureless cloud otherwise. History marks our own messages and shows our own Nickname
		// for them.
		if (0 <= windId && windId <= 3) {
			// 文玩家的聊天气泡
			if (StateManager.State is StateManager.WindSubPanel ||
					StateManager.State is StateManager.Playing) {
				ChatPanel.PopupTextCloudInterface(windId, result.content);
			} else {
				ChatPanel.PopupFigurelessTextCloudInterface(nickname, result.content);
			}

			// 更新聊天历史记录
			if (result.from_username == Username) {
				ChatPanel.AddTextBubbleInterface(true, Nickname, result.content);
			} else {
				ChatPanel.AddTextBubbleInterface(false, nickname, result.content);
			}
		} else {
			// 更新聊天历史记录  --------旁观者发言，或者系统发言
			if (MyInfo.isEnterpriseVersion && GameEventManager.IsWatcher) {
				RollingNewsPanel.AddQueuedNews(result.content);
			} else {
				ChatPanel.PopupFigurelessTextCloudInterface(nickname, result.content);
			}
			ChatPanel.AddTextBubbleInterface(false, nickname, result.content);
		}
	}
	public override void ResponseVoiceResult(SVoiceResult result) {
		// The logged count shows -1 when the result carries no remaining speaker count.
		Debug.Log("<ResponseVoiceResult(result=" + result.result + ", leftSpeakerCount=" + (result.has_speaker_left_count?result.speak_left_count:-1) + ")");
		switch (((Proto.ResultType)result.result)) {
			case Proto.ResultType.OK:
				// 扣除喇叭道具，刷新界面
				MyInfo.Instance.UsedItem("speaker", result.speak_left_count);
				FirstPersonGamePanel.RefreshYuyinBtnInterface(result.speak_left_count);
				TopdownGamePanel.RefreshYuyinBtnInterface(result.speak_left_count);
				WindSubPanel.RefreshYuyinBtnInterface(MyInfo.Instance.GetItemCount("speaker"));
				ChatPanel.RefreshYuyinBtnsInterface(result.speak_left_count);
				if (ChatPanel.Instance) {
					ChatPanel.Instance.SendAudioSucceed();
				}
				break;
			case Proto.ResultType.C_SPEAKER_NOT_ENOUGH:
				Toast.CreateErrorToast("对不起，您的喇叭数量不够！");
				// On failure the local speaker count is overwritten with the server's value so
				// every button matches it.
				MyInfo.Instance.SetItemCount("speaker", result.speak_left_count);
				FirstPersonGamePanel.RefreshYuyinBtnInterface(result.speak_left_count);
				TopdownGamePanel.RefreshYuyinBtnInterface(result.speak_left_count);
				WindSubPanel.RefreshYuyinBtnInterface(MyInfo.Instance.GetItemCount("speaker"));
				ChatPanel.RefreshYuyinBtnsInterface(result.speak_left_count);
				break;
			case Proto.ResultType.C_NO_TO_USERS:
				Toast.CreateErrorToast("没人听你说话哦！");
				break;
			default:
				Toast.CreateUnknownErrorToast(result.result);
				break;
		}
	}
	public override void ResponseVoiceMsg(BVoiceMsg result) {
		UnitySpeex.ClipDecoder clipDecoder = new UnitySpeex.ClipDecoder(new Speex.OggSpeexDecoder(result.content).GetSpeexFrames());
		AudioClip clip = clipDecoder.GetClip();
		Debug.Log("<Response收到语音消息(from=" + result.from_username + ")");
		// Only seated senders get a nickname lookup, and a seated sender with no player entry is
		// shown as the username in parentheses. Unseated senders keep the plain username.
		int windId = GetPlayerWindID(result.from_username);
		string nickname = result.from_username;
		// 如果是玩家发的消息
		if (0 <= windId && windId <= 3) {
			PlayerInfo playerinfo = GameEventManager.GetPlayerByUsername(result.from_username);
			nickname = (playerinfo == null) ? "(" + result.from_username + ")" : playerinfo.nickname;
		}
		// The playback task receives the raw message bytes, the seat id, whether we sent it, and
		// the display name.
		new AudioChatManager.AudioReceiveTask(result.content, windId, result.from_username == Username, nickname).Start();

	}
	public override void ResponseSysMsg(BSysTextMsg result) {
		Debug.Log("<ResponseSysMsg(result=" + result.msg);
		RollingNewsPanel.AddQueuedNews(result.msg);
	}
	public override void ResponseSySVoiceMsg(BSysVoiceMsg msg) {
		Debug.Log("<ResponseSySVoiceMsg(msg.nick=" + msg.from_nickname);
		// System voice uses seat id 4, outside the player seats 0 to 3, and falls back to "系统"
		// when no sender nickname is present.
		new AudioChatManager.AudioReceiveTask(msg.content, 4, false, msg.has_from_nickname? msg.from_nickname : "系统").Start();
	}
	public override void ResponseHBReq(SHBReq result) {
		DebugManager.HeartBeatDebug("聊天收到请求心跳" + result.timestamp);
		// Answers a heartbeat request by echoing its timestamp.
		RequestHBRes(new UHBRes(result.timestamp));
	}
	public override void ResponseHBRes(UHBRes result) {
		DebugManager.HeartBeatDebug("聊天收到回应心跳" + result.timestamp);
	}
	public override void ResponseAnyMessage() {

	}

	public override void ResponseCanNotConnectToServer() {
	}

	/// <summary>
	/// After login, a dropped chat connection is re-opened to the stored chat address on port
	/// 11142. It then logs in again with the stored username and token; before login nothing is
	/// done.
	/// </summary>
	public override void ResponseDisConnectToServer() {
		if (StateManager.State is StateManager.NotLoggedIn) {
			// 当没有登陆的时候不用重连chat
		} else {
			RequestInit(MyInfo.Instance.chatServerAddr, 11142);
			RequestLogin(new ULogin(MyInfo.Username, MyInfo.Instance.token));
		}
	}
}
