// Stands in for the game's chat server (Proto.CUCmd over the shared Cmd framing). It takes each
// user's login, relays text and voice messages to the users named in them who are connected,
// answers the sender's voice with SVoiceResult (one speaker used per voice, counted per user from
// the speakers every account starts with in hall-data.txt), answers heartbeats with the same
// timestamp, and lets the host or a test push any chat message. It keeps no other game rules.
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using Proto.CUCmd;

namespace Servers {
	public class ChatServer : StandInServer {
		/// <summary>
		/// The port the client's chat code connects to.
		/// </summary>
		public const int PORT = 11142;

		private readonly int startSpeakers;
		private readonly Dictionary<string, int> speakers = new Dictionary<string, int>();

		public ChatServer() : this(Path.Combine(AppContext.BaseDirectory, HallServer.DATA_FILE)) {
		}

		public ChatServer(string dataPath) : base("chat") {
			startSpeakers = (int)new DataFile(dataPath).Number("bag", "speaker");
		}

		/// <summary>
		/// The speakers that user has left.
		/// </summary>
		public int GetSpeakers(string username) {
			lock (speakers) {
				int n;
				return speakers.TryGetValue(username, out n) ? n : startSpeakers;
			}
		}

		public void SetSpeakers(string username, int count) {
			lock (speakers) {
				speakers[username] = count;
			}
		}

		public void PushToAll(CmdType type, byte[] content) {
			PushAll(new Cmd(type, content).GetData());
		}

		/// <summary>
		/// Sends a chat message to every link that user logged in on.
		/// </summary>
		public void PushTo(string username, CmdType type, byte[] content) {
			SendToUsers(new List<string> { username }, type, content);
		}

		protected override void OnCmd(Peer peer, byte[] bytes) {
			Cmd cmd = Cmd.ParseFrom(bytes, 0, bytes.Length);
			MessageReader m = new MessageReader(cmd.content);
			switch (cmd.type) {
			case CmdType.U_LOGIN:
				ULogin login = new ULogin(m.Str(1), m.Str(2));
				peer.username = login.username;
				Keep(login);
				peer.Send(new Cmd(CmdType.S_LOGIN_RESULT, Ok().GetData()).GetData());
				break;
			case CmdType.U_SEND_TEXT_MSG:
				USendTextMsg text = new USendTextMsg(m.Str(1), m.Strs(2), m.Str(3));
				Keep(text);
				// BTextMsg: from_username, content.
				SendToUsers(text.to_usernames, CmdType.B_TEXT_MSG, new MessageWriter().Str(1, text.from_username).Str(2, text.content).GetData());
				break;
			case CmdType.U_SEND_VOICE_MSG:
				USendVoiceMsg voice = new USendVoiceMsg(m.Str(1), m.Strs(2), m.Bytes(3) ?? new byte[0]);
				Keep(voice);
				peer.Send(new Cmd(CmdType.S_VOICE_RESULT, RelayVoice(voice).GetData()).GetData());
				break;
			case CmdType.S_HB_REQ:
				SHBReq ping = SHBReq.ParseFrom(cmd.content, 0, cmd.content.Length);
				Keep(ping);
				peer.Send(new Cmd(CmdType.U_HB_RES, new UHBRes(ping.timestamp).GetData()).GetData());
				break;
			case CmdType.U_HB_RES:
				Keep(UHBRes.ParseFrom(cmd.content, 0, cmd.content.Length));
				break;
			default:
				Log("unknown cmd " + cmd.type + " from peer " + peer.id);
				return;
			}
			Log("peer " + peer.id + ": " + cmd.type);
		}

		/// <summary>
		/// Named users of whom none is connected: nobody hears it (no speaker used). Otherwise it
		/// takes a speaker (talking to nobody named too) and goes to the named users. The result
		/// carries the speakers left.
		/// </summary>
		private MessageWriter RelayVoice(USendVoiceMsg voice) {
			if (voice.to_usernames.Count > 0 && OnlinePeers(voice.to_usernames).Count == 0) {
				return Result(ResultType.C_NO_TO_USERS).Int(2, GetSpeakers(voice.from_username));
			}
			int left;
			lock (speakers) {
				left = GetSpeakers(voice.from_username);
				if (left <= 0) {
					return Result(ResultType.C_SPEAKER_NOT_ENOUGH).Int(2, left);
				}
				speakers[voice.from_username] = --left;
			}
			// BVoiceMsg: from_username, content.
			SendToUsers(voice.to_usernames, CmdType.B_VOICE_MSG, new MessageWriter().Str(1, voice.from_username).Msg(2, voice.content).GetData());
			return Result(ResultType.OK).Int(2, left);
		}

		private List<Peer> OnlinePeers(List<string> usernames) {
			List<Peer> found = new List<Peer>();
			foreach (Peer p in Peers) {
				if (p.username != null && usernames.Contains(p.username)) {
					found.Add(p);
				}
			}
			return found;
		}

		private void SendToUsers(List<string> usernames, CmdType type, byte[] content) {
			byte[] data = new Cmd(type, content).GetData();
			foreach (Peer p in OnlinePeers(usernames)) {
				p.Send(data);
			}
		}
	}
}
