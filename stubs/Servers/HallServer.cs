// Stands in for the game's hall server (Proto.FenmeTo over the shared Cmd framing). It decodes each
// request with the game's own message classes (filled from the received fields), keeps it for the
// host or a test to read, and answers with the plain reply that lets the client's response path
// run: an OK result, with the player's account (Accounts, shared with the game stand-in: a
// purchase takes its price, an accepted edit and submitted privacy fields are kept) and the rooms
// (and the login's room), levels and the store's lists (commodities, refill products, pay channels,
// exchanges) from hall-data.txt. No other game rules: nothing is checked. PushToAll sends any hall
// message to the clients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Proto.FenmeTo;

namespace Servers {
	public class HallServer : StandInServer {
		public const string DATA_FILE = "hall-data.txt";

		// CUser's fields that the data file gives as they are, by name: number, and whether the value
		// is text. The account gives username, nickname, gender, description, money, cash and email.
		private static readonly Dictionary<string, KeyValuePair<int, bool>> userFields = new Dictionary<string, KeyValuePair<int, bool>> {
			{ "level", new KeyValuePair<int, bool>(5, false) },
			{ "exp", new KeyValuePair<int, bool>(6, false) },
			{ "vip_level", new KeyValuePair<int, bool>(9, false) },
			{ "win_count", new KeyValuePair<int, bool>(10, false) },
			{ "lose_count", new KeyValuePair<int, bool>(11, false) },
			{ "escape_count", new KeyValuePair<int, bool>(12, false) },
			{ "ready", new KeyValuePair<int, bool>(13, false) },
			{ "temp_leave", new KeyValuePair<int, bool>(14, false) },
			{ "race_score", new KeyValuePair<int, bool>(15, false) },
			{ "desk_item", new KeyValuePair<int, bool>(16, true) },
		};

		private readonly DataFile data;
		/// <summary>
		/// The players' accounts, started from this data file; the game stand-in shares them.
		/// </summary>
		public readonly Accounts accounts;

		public HallServer() : this(Path.Combine(AppContext.BaseDirectory, DATA_FILE)) {
		}

		public HallServer(string dataPath) : base("hall") {
			data = new DataFile(dataPath);
			accounts = new Accounts(data);
		}

		/// <summary>
		/// Sends a hall message of that type to every client.
		/// </summary>
		public void PushToAll(CmdType type, byte[] content) {
			PushAll(new Cmd(type, content).GetData());
		}

		protected override void OnCmd(Peer peer, byte[] bytes) {
			Cmd cmd = Cmd.ParseFrom(bytes, 0, bytes.Length);
			MessageReader m = new MessageReader(cmd.content);
			object request;
			CmdType replyType;
			byte[] reply;
			switch (cmd.type) {
			case CmdType.U_LOGIN:
				ULogin login = new ULogin(m.Str(1), m.Str(2));
				peer.username = login.username;
				request = login;
				replyType = CmdType.S_LOGIN_RESULT;
				Account account = accounts.Of(login.username);
				reply = Ok().Msg(2, User(account)).Msg(3, HallData(account)).Msg(4, new MessageWriter().Long(1, long.Parse(data.Records("login_room")[0][0])).GetData()).GetData();
				break;
			case CmdType.U_USER_INFO:
				UUserInfo info = new UUserInfo(m.Str(1), new List<byte>(m.Bytes(2) ?? new byte[0]));
				request = info;
				replyType = CmdType.S_USER_INFO;
				reply = Ok().Msg(2, User(accounts.Of(info.username))).GetData();
				break;
			case CmdType.U_MY_BAG:
				request = new UMyBag();
				replyType = CmdType.S_MY_BAG_RESULT;
				reply = Ok().Msg(2, accounts.Of(peer.username).Bag()).GetData();
				break;
			case CmdType.U_BUY_COMMODITY:
				UBuyCommodity buy = m.Has(3)
					? new UBuyCommodity(m.Str(1), m.Int(2), m.Str(3), m.Int(4), m.Int(5))
					: new UBuyCommodity(m.Str(1), m.Int(2), m.Int(4), m.Int(5));
				request = buy;
				replyType = CmdType.S_BUY_RESULT;
				reply = BuyResult(accounts, peer.username, buy.cname, buy.count).GetData();
				break;
			case CmdType.U_EDIT_USER_INFO:
				UEditUserInfo edit = new UEditUserInfo();
				if (m.Has(1)) edit.SetNewNickname(m.Str(1));
				if (m.Has(2)) edit.SetSex(m.Int(2));
				if (m.Has(3)) edit.SetEmail(m.Str(3));
				if (m.Has(4)) edit.SetDescription(m.Str(4));
				request = edit;
				Account editor = accounts.Of(peer.username);
				if (edit.has_new_nickname) editor.nickname = edit.new_nickname;
				if (edit.has_new_sex) editor.gender = edit.new_sex;
				if (edit.has_email) editor.email = edit.email;
				if (edit.has_description) editor.description = edit.description;
				replyType = CmdType.S_EDIT_USER_INFO_RESULT;
				reply = Ok().GetData();
				break;
			case CmdType.U_SUBMIT_WEIBO_INFO:
				USubmitWeiboInfo weibo = new USubmitWeiboInfo();
				if (m.Has(1)) weibo.SetUID(m.Str(1));
				if (m.Has(2)) weibo.SetToken(m.Str(2));
				if (m.Has(3)) weibo.SetValidity(m.Int(3));
				if (m.Has(4)) weibo.SetRefreshToken(m.Str(4));
				if (m.Has(5)) weibo.SetWeiboUsername(m.Str(5));
				if (m.Has(6)) weibo.SetWeiboPassword(m.Str(6));
				if (m.Has(7)) weibo.SetWeiboAuthType(m.Int(7));
				request = weibo;
				replyType = CmdType.S_SUBMIT_WEIBO_RESULT;
				reply = Ok().GetData();
				break;
			case CmdType.U_LEAVE_ROOM:
				request = new ULeaveRoom();
				replyType = CmdType.S_LEAVE_ROOM_RESULT;
				reply = Rooms(Ok(), 2).GetData();
				break;
			case CmdType.U_LEAVE_HALL:
				request = new ULeaveHall();
				replyType = CmdType.S_LEAVE_HALL_RESULT;
				reply = Ok().GetData();
				break;
			case CmdType.U_GET_PRIVACY:
				request = new UGetPrivacy();
				replyType = CmdType.S_PRIVACY_RESULT;
				reply = Ok().Msg(2, accounts.Of(peer.username).privacy).GetData();
				break;
			case CmdType.U_SUBMIT_PRIVACY:
				byte[] submitted = m.Bytes(1) ?? new byte[0];
				request = new USubmitPrivacy(Proto.Model.CUserPrivacy.ParseFrom(submitted, 0, submitted.Length));
				Account submitter = accounts.Of(peer.username);
				submitter.privacy = submitter.privacy.Concat(submitted).ToArray();
				replyType = CmdType.S_CHANGE_PRIVACY_RESULT;
				reply = Ok().GetData();
				break;
			default:
				Log("unknown cmd " + cmd.type + " from peer " + peer.id);
				return;
			}
			Keep(request);
			Log("peer " + peer.id + ": " + cmd.type + " -> " + replyType);
			peer.Send(new Cmd(replyType, reply).GetData());
		}

		/// <summary>
		/// CUser: the account, with the rest of the data file's user records.
		/// </summary>
		private byte[] User(Account account) {
			MessageWriter user = new MessageWriter().Str(1, account.username).Str(2, account.nickname).Int(3, account.gender)
				.Str(4, account.description).Long(7, account.money).Long(8, account.cash).Str(17, account.email);
			foreach (string[] r in data.Records("user")) {
				KeyValuePair<int, bool> f;
				if (!userFields.TryGetValue(r[0], out f)) {
					continue;
				}
				if (f.Value) {
					user.Str(f.Key, r[1]);
				} else {
					user.Long(f.Key, long.Parse(r[1]));
				}
			}
			return user.GetData();
		}

		/// <summary>
		/// The hall's rooms from the data file (CRoom: id 1, type 2, name 10, race id 14) as the
		/// repeated field given.
		/// </summary>
		private MessageWriter Rooms(MessageWriter message, int field) {
			foreach (string[] r in data.Records("room")) {
				message.Msg(field, new MessageWriter().Long(1, long.Parse(r[0])).Int(2, int.Parse(r[1])).Int(14, int.Parse(r[2])).Str(10, r[3]).GetData());
			}
			return message;
		}

		/// <summary>
		/// SHallData: rooms (1), commodities (2), chat server address (4), bag (5), level table (8), refill
		/// products (9), pay channels (10), exchanges (15).
		/// </summary>
		private byte[] HallData(Account account) {
			MessageWriter hall = Rooms(new MessageWriter(), 1);
			foreach (string[] r in data.Records("commodity")) {
				hall.Msg(2, new MessageWriter().Str(1, r[0]).Int(2, int.Parse(r[1])).Str(3, r[2]).Int(4, int.Parse(r[3]))
					.Int(5, int.Parse(r[4])).Str(6, Rest(r, 7)).Int(10, int.Parse(r[6])).Int(15, int.Parse(r[5])).GetData());
			}
			foreach (string[] r in data.Records("chat_server_addr")) {
				hall.Str(4, r[0]);
			}
			hall.Msg(5, account.Bag());
			foreach (string[] r in data.Records("level")) {
				hall.Msg(8, new MessageWriter().Int(1, int.Parse(r[0])).Str(2, r[1]).Long(3, long.Parse(r[2])).GetData());
			}
			foreach (string[] r in data.Records("prepayment")) {
				MessageWriter p = new MessageWriter().Str(1, r[0]).Str(2, r[1]).Str(3, Rest(r, 7)).Double(4, double.Parse(r[2]))
					.Int(5, int.Parse(r[3])).Long(6, long.Parse(r[4])).Str(8, r[5]);
				foreach (string channel in r[6].Split(',')) {
					p.Int(7, int.Parse(channel));
				}
				hall.Msg(9, p.GetData());
			}
			foreach (string[] r in data.Records("pay_channel")) {
				hall.Msg(10, new MessageWriter().Int(1, int.Parse(r[0])).Str(2, r[1]).Str(3, r.Length > 2 ? r[2] : null).GetData());
			}
			foreach (string[] r in data.Records("exchange")) {
				hall.Msg(15, new MessageWriter().Str(1, r[0]).Str(2, r[1]).Str(3, Rest(r, 7)).Str(4, r[2]).Int(5, int.Parse(r[3]))
					.Long(6, long.Parse(r[4])).Int(7, int.Parse(r[5])).Long(8, long.Parse(r[6])).GetData());
			}
			return hall.GetData();
		}

		/// <summary>
		/// The values from index on, joined by spaces (a description may hold spaces).
		/// </summary>
		private static string Rest(string[] r, int index) {
			return index < r.Length ? string.Join(" ", r, index, r.Length - index) : string.Empty;
		}
	}
}
