/*
 * Wraps one ServerConnection named Chat in a lazily made singleton. ReceiveCmd parses the outer
 * Cmd and then its content as the message type that cmd.type names. Connection failures pass
 * straight on to ChatEventManager when it exists.
 */
using UnityEngine;
using Proto.CUCmd;

/// <summary>
/// The chat connection on the shared framing (ServerConnection): Init(ip, port) connects, WriteCmd
/// sends a chat Cmd, Close ends it. What the chat server sends goes, on the main thread
/// (ServerConnection.HandOverAll), to ChatEventManager.Instance's Response method for its type.
/// </summary>
public class CServerClient : IServerConnectionListener {
	private static CServerClient instance;
	public static CServerClient Instance {
		get {
			if (instance == null) {
				// The first read of Instance creates the client and its connection, but nothing
				// connects until Init is called.
				instance = new CServerClient();
			}
			return instance;
		}
	}

	private readonly ServerConnection connection;

	private CServerClient() {
		connection = new ServerConnection("Chat", this);
	}

	public void Init(string ip, int port) {
		connection.Init(ip, port);
	}

	public void WriteCmd(Cmd cmd) {
		connection.WriteCmd(cmd.GetData());
	}

	public void Close() {
		connection.Close();
	}

	public void ReceiveCmd(byte[] data) {
		Cmd cmd = Cmd.ParseFrom(data, 0, data.Length);
		ChatEventManager mgr = ChatEventManager.Instance;
		// With no ChatEventManager, the parsed Cmd is logged and dropped.
		if (mgr == null) {
			Debug.LogError("no ChatEventManager, chat cmd dropped: " + cmd);
			return;
		}
		byte[] c = cmd.content;
		// ResponseAnyMessage runs for every Cmd, unknown types included, before any typed handler.
		mgr.ResponseAnyMessage();
		switch (cmd.type) {
		case CmdType.S_LOGIN_RESULT:
			mgr.ResponseLoginResult(SLoginResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.B_TEXT_MSG:
			mgr.ResponseTextMsg(BTextMsg.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_VOICE_RESULT:
			mgr.ResponseVoiceResult(SVoiceResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.B_VOICE_MSG:
			mgr.ResponseVoiceMsg(BVoiceMsg.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.B_SYS_TEXT_MSG:
			mgr.ResponseSysMsg(BSysTextMsg.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.B_SYS_VOICE_MSG:
			mgr.ResponseSySVoiceMsg(BSysVoiceMsg.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_HB_REQ:
			mgr.ResponseHBReq(SHBReq.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.U_HB_RES:
			mgr.ResponseHBRes(UHBRes.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_MAILBOX:
			mgr.ResponseMailBox(SMailBox.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_MAIL_DETAIL:
			mgr.ResponseMailDetail(SMailDetail.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_PROMT_CODE_RESULT:
			mgr.ResponseProtCodeResult(SPromtCodeResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_REWARD_RESULT:
			mgr.ResponseRewardResult(SRewardResult.ParseFrom(c, 0, c.Length));
			break;
		case CmdType.S_REWARD:
			mgr.ResponseReward(SReward.ParseFrom(c, 0, c.Length));
			break;
		// An unknown type reaches only ResponseAnyMessage and the log.
		default:
			Debug.LogError("unknown chat cmd: " + cmd);
			break;
		}
	}

	public void ResponseCanNotConnectToServer() {
		if (ChatEventManager.Instance != null) {
			ChatEventManager.Instance.ResponseCanNotConnectToServer();
		}
	}

	public void ResponseDisConnectToServer() {
		if (ChatEventManager.Instance != null) {
			ChatEventManager.Instance.ResponseDisConnectToServer();
		}
	}
}
