// Stands in for the game's table server (Proto.GUCmd over the shared Cmd framing). It decodes each
// request with the game's own message classes (filled from the received fields), keeps it for the
// host or a test to read, and answers with the plain reply that lets the client's response path
// run: an OK result, the table the client asked for holding just that client, lists from
// game-data.txt, the bag, purchases and uses from the player's account (the Accounts the hall
// stand-in shares), a seat or ready change broadcast to every client, and a play echoed back as its
// result. No other game rules: nothing is dealt, checked, scored or matched. PushToAll sends any
// game message (a deal, a tribute request, another player's play) to the clients.
using System;
using System.Collections.Generic;
using System.IO;
using Proto.GUCmd;
using Proto.Model;

namespace Servers {
	public class GameServer : StandInServer {
		public const string DATA_FILE = "game-data.txt";

		private readonly DataFile data;
		private readonly Accounts accounts;
		// The seat each client last took (a table chosen as a player, a seat chosen), which the
		// broadcasts of its ready state and tribute name.
		private readonly Dictionary<int, int> seats = new Dictionary<int, int>();

		/// <summary>
		/// A game server on the players' accounts that the hall stand-in keeps (HallServer.accounts).
		/// </summary>
		public GameServer(Accounts accounts) : this(Path.Combine(AppContext.BaseDirectory, DATA_FILE), accounts) {
		}

		public GameServer(string dataPath, Accounts accounts) : base("game") {
			data = new DataFile(dataPath);
			this.accounts = accounts;
		}

		/// <summary>
		/// Sends a game message of that type to every client.
		/// </summary>
		public void PushToAll(CmdType type, byte[] content) {
			PushAll(new Cmd(type, content).GetData());
		}

		protected override void OnCmd(Peer peer, byte[] bytes) {
			Cmd cmd = Cmd.ParseFrom(bytes, 0, bytes.Length);
			MessageReader m = new MessageReader(cmd.content);
			object request;
			switch (cmd.type) {
			case CmdType.U_LOGIN:
				ULogin login = new ULogin(m.Str(1), m.Str(2));
				peer.username = login.username;
				request = login;
				Reply(peer, CmdType.S_LOGIN_RESULT, Ok());
				break;
			case CmdType.U_SHOW_ROOM:
				request = new UShowRoom();
				Reply(peer, CmdType.S_SHOW_ROOM, Tables(Ok(), 2));
				break;
			case CmdType.U_CHOOSE_TABLE:
				UChooseTable choose = new UChooseTable(m.Long(1), m.Int(2));
				request = choose;
				Reply(peer, CmdType.S_CHOOSE_TABLE_RESULT, Ok().Msg(2, TableWith(peer, choose.table_id, choose.type)));
				break;
			case CmdType.U_LEAVE_TABLE:
				request = new ULeaveTable();
				lock (seats) {
					seats.Remove(peer.id);
				}
				Reply(peer, CmdType.S_LEAVE_TABLE_RESULT, Tables(Ok(), 2));
				break;
			case CmdType.U_SHOW_TABLE:
				// The stand-in keeps no tables: OK without one leaves the client's table as it is.
				request = new UShowTable();
				Reply(peer, CmdType.S_SHOW_TABLE_RESULT, Ok());
				break;
			case CmdType.U_CHOOSE_SEAT:
				UChooseSeat seat = new UChooseSeat(m.Int(1));
				request = seat;
				lock (seats) {
					seats[peer.id] = seat.seat;
				}
				Broadcast(CmdType.B_PLAYER_CHOOSE_SEAT, new MessageWriter().Str(1, peer.username).Int(2, seat.seat));
				break;
			case CmdType.U_READY:
				UReady ready = new UReady(m.Int(1));
				request = ready;
				Broadcast(CmdType.B_USER_READY, new MessageWriter().Int(1, SeatOf(peer)).Int(2, ready.ready_or_not));
				break;
			case CmdType.U_KICK_OUT:
				UKickOut kick = new UKickOut(m.Int(1));
				request = kick;
				Reply(peer, CmdType.S_KICK_OUT_RESULT, Ok());
				Broadcast(CmdType.B_KICK_OUT, new MessageWriter().Int(1, kick.seat));
				break;
			case CmdType.U_HOST_INFO:
				request = new UHostInfo();
				string[] host = First("host");
				Reply(peer, CmdType.S_HOST_INFO, new MessageWriter().Int(1, int.Parse(host[0])).Int(2, int.Parse(host[1])).Int(3, int.Parse(host[2])));
				break;
			case CmdType.U_LADDER_INFO:
				ULadderInfo ladder = new ULadderInfo(m.Int(1));
				request = ladder;
				Reply(peer, CmdType.S_RANK_LIST, RankList(ladder.scoreCount));
				break;
			case CmdType.U_MATCH:
				// Matching is the server's rule: the client only hears how many are waiting; a test
				// or the host pushes the match result.
				request = new UMatch();
				Reply(peer, CmdType.B_MATCH_INFO, new MessageWriter().Int(1, 1));
				break;
			case CmdType.U_CANCEL_MATCH:
				request = new UCancelMatch();
				Reply(peer, CmdType.S_CANCEL_MATCH_RESULT, Ok());
				break;
			case CmdType.U_JIN_GONG:
				UJinGong jingong = new UJinGong((byte)m.Int(1));
				request = jingong;
				Reply(peer, CmdType.S_JIN_GONG_RESULT, Ok().Int(2, jingong.poker));
				Broadcast(CmdType.B_JIN_GONG_POKER, new MessageWriter().Int(1, SeatOf(peer)).Int(2, jingong.poker));
				break;
			case CmdType.U_HUAN_GONG:
				UHuanGong huangong = new UHuanGong((byte)m.Int(1));
				request = huangong;
				Reply(peer, CmdType.S_HUAN_GONG_RESULT, Ok().Int(2, huangong.poker));
				break;
			case CmdType.U_CHU_PAI:
				byte[] patternBytes = m.Bytes(2) ?? new byte[0];
				UChuPai chupai = new UChuPai(m.Str(1), CPokerPattern.ParseFrom(patternBytes, 0, patternBytes.Length));
				request = chupai;
				// The play comes back as its own result.
				Reply(peer, CmdType.S_CHU_PAI_RESULT, Ok().Msg(2, patternBytes));
				break;
			case CmdType.U_ESCAPE:
				request = new UEscape();
				Reply(peer, CmdType.S_ESCAPE_RESULT, Ok());
				break;
			case CmdType.U_TEMP_LEAVE:
				UTempLeave leave = new UTempLeave(m.Int(1));
				request = leave;
				Broadcast(CmdType.B_TEMP_LEAVE, new MessageWriter().Str(1, peer.username).Int(2, leave.temp_leave_or_not));
				break;
			case CmdType.M_CARD_LAYOUT:
				request = MCardLayout.ParseFrom(cmd.content, 0, cmd.content.Length);
				Broadcast(CmdType.M_CARD_LAYOUT, cmd.content, peer);
				break;
			case CmdType.U_COMMODITY_LIST:
				request = new UCommodityList();
				MessageWriter list = new MessageWriter();
				foreach (string[] r in data.Records("commodity")) {
					list.Msg(1, new MessageWriter().Str(1, r[0]).Int(2, int.Parse(r[1])).Str(3, r[2]).Int(4, int.Parse(r[3])).Int(5, int.Parse(r[4])).GetData());
				}
				Reply(peer, CmdType.S_COMMODITY_LIST, list);
				break;
			case CmdType.U_MY_BAG:
				request = new UMyBag();
				Reply(peer, CmdType.S_MY_BAG_RESULT, Ok().Msg(2, accounts.Of(peer.username).Bag()));
				break;
			case CmdType.U_BUY_COMMODITY:
				UBuyCommodity buy = m.Has(3)
					? new UBuyCommodity(m.Str(1), m.Int(2), m.Str(3), m.Int(4), m.Int(5))
					: new UBuyCommodity(m.Str(1), m.Int(2), m.Int(4), m.Int(5));
				request = buy;
				Reply(peer, CmdType.S_BUY_RESULT, BuyResult(accounts, peer.username, buy.cname, buy.count));
				break;
			case CmdType.U_USE_COMMODITY:
				UUseCommodity use = new UUseCommodity(m.Str(1), m.Int(2), m.Int(3));
				request = use;
				// An item equipped rather than spent (buy mode 0) is equipped (1) or taken off (0) and
				// keeps its count; any other use takes its count off, taking an item off (0) leaves it.
				string[] record = data.Records("commodity").Find(r => r[0] == use.cname);
				int left = record != null && record[4] == "0"
					? accounts.Of(peer.username).Equip(use.cname, use.use_or_not, data.Records("commodity").FindAll(r => r[1] == record[1]).ConvertAll(r => r[0]))
					: accounts.Of(peer.username).Add(use.cname, use.use_or_not == 1 ? -use.count : 0);
				Reply(peer, CmdType.S_USE_COMMODITY_RESULT, Ok().Str(2, use.cname).Int(3, use.use_or_not).Int(4, left));
				Broadcast(CmdType.B_USE_COMMODITY, new MessageWriter().Str(1, peer.username).Str(2, use.cname).Int(3, use.use_or_not).Int(4, use.count), peer);
				break;
			case CmdType.J_SET_TEAM_NAME:
				JSetTeamName teamName = new JSetTeamName(m.Int(1), m.Str(2));
				request = teamName;
				Broadcast(CmdType.B_TEAM_NAME, new MessageWriter().Int(1, teamName.team).Str(2, teamName.name));
				break;
			case CmdType.J_START_ROUND:
				request = new JStartRound();	// dealing is the server's rule: the host pushes SStartRound
				break;
			case CmdType.J_START_CHUPAI:
				request = new JStartChupai();
				break;
			case CmdType.J_SHOW_STATS:
				JShowStats stats = new JShowStats(m.Int(1));
				request = stats;
				Broadcast(CmdType.B_SHOW_STATS, new MessageWriter().Int(1, stats.type));
				break;
			case CmdType.J_PAUSE_GAME:
				request = new JPauseGame();
				Broadcast(CmdType.B_PAUSE_GAME, new MessageWriter());
				break;
			case CmdType.J_RECOVER_DATA:
				request = new JRecoverData();
				Broadcast(CmdType.B_RECOVER_DATA, new MessageWriter());
				break;
			case CmdType.J_STOP_GAME:
				request = new JStopGame();
				Broadcast(CmdType.B_END_GAME, new MessageWriter());
				break;
			case CmdType.J_END_GAME:
				request = new JEndGame();
				Broadcast(CmdType.B_END_GAME, new MessageWriter());
				break;
			case CmdType.S_HB_REQ:
				SHBReq hb = SHBReq.ParseFrom(cmd.content, 0, cmd.content.Length);
				request = hb;
				Reply(peer, CmdType.U_HB_RES, new MessageWriter().Long(1, hb.timestamp));
				break;
			case CmdType.U_HB_RES:
				request = UHBRes.ParseFrom(cmd.content, 0, cmd.content.Length);
				break;
			case CmdType.U_POKER_PEEPER:
				// The stand-in knows no hands: the seat comes back without cards.
				UPokerPeeper peeper = new UPokerPeeper(m.Int(1));
				request = peeper;
				Reply(peer, CmdType.S_POKER_PEEPER_RESULT, Ok().Int(2, peeper.seat));
				break;
			case CmdType.U_CLOSE_POKER_PEEPER:
				UClosePokerPeeper closePeeper = new UClosePokerPeeper(m.Int(1));
				request = closePeeper;
				Reply(peer, CmdType.S_CLOSE_POKER_PEEPER_RESULT, Ok().Int(2, closePeeper.seat));
				break;
			case CmdType.U_POKER_RECORDER:
				request = new UPokerRecorder();
				Reply(peer, CmdType.S_POKER_RECORDER_RESULT, Ok());
				break;
			case CmdType.U_CLOSE_POKER_RECORDER:
				request = new UClosePokerRecorder();
				Reply(peer, CmdType.S_CLOSE_POKER_RECORDER_RESULT, Ok());
				break;
			default:
				Log("unknown cmd " + cmd.type + " from peer " + peer.id);
				return;
			}
			Keep(request);
			Log("peer " + peer.id + ": " + cmd.type);
		}

		protected override void OnPeerGone(Peer peer) {
			lock (seats) {
				seats.Remove(peer.id);
			}
		}

		private void Reply(Peer peer, CmdType type, MessageWriter message) {
			peer.Send(new Cmd(type, message.GetData()).GetData());
		}

		private void Broadcast(CmdType type, MessageWriter message) {
			PushToAll(type, message.GetData());
		}

		/// <summary>
		/// To every client but the sender.
		/// </summary>
		private void Broadcast(CmdType type, byte[] content, Peer sender) {
			byte[] cmd = new Cmd(type, content).GetData();
			foreach (Peer p in Peers) {
				if (p != sender) {
					p.Send(cmd);
				}
			}
		}

		private void Broadcast(CmdType type, MessageWriter message, Peer sender) {
			Broadcast(type, message.GetData(), sender);
		}

		private int SeatOf(Peer peer) {
			lock (seats) {
				int seat;
				return seats.TryGetValue(peer.id, out seat) ? seat : -1;
			}
		}

		private string[] First(string kind) {
			return data.Records(kind)[0];
		}

		/// <summary>
		/// The room's tables from the data file (CTable: room id 1, table id 2, type 3, player count 4)
		/// as the repeated field given.
		/// </summary>
		private MessageWriter Tables(MessageWriter message, int field) {
			foreach (string[] r in data.Records("table")) {
				message.Msg(field, Table(long.Parse(r[0])).Int(3, int.Parse(r[1])).Int(4, int.Parse(r[2])).GetData());
			}
			return message;
		}

		/// <summary>
		/// A table of the data file's room.
		/// </summary>
		private MessageWriter Table(long tableId) {
			return new MessageWriter().Long(1, long.Parse(First("room")[0])).Long(2, tableId);
		}

		/// <summary>
		/// The chosen table holding only the client: in seat 0 as a player (type 1), among the
		/// audience as a watcher (2), among the judges as a presenter (3). Both teams on level 2.
		/// </summary>
		private byte[] TableWith(Peer peer, long tableId, int type) {
			byte[] user = new MessageWriter().Str(1, peer.username).GetData();
			MessageWriter table = Table(tableId).Int(10, (int)PokerNumType.P2).Int(11, (int)PokerNumType.P2).Int(12, 1);
			if (type == 1) {
				table.Msg(6, user);
				lock (seats) {
					seats[peer.id] = 0;
				}
			} else if (type == 3) {
				table.Msg(14, user);
			} else {
				table.Msg(15, user);
			}
			return table.GetData();
		}

		/// <summary>
		/// SRankList: score name, the first count entries of the board (CListEntry nickname,
		/// score, rank), my score and rank.
		/// </summary>
		private MessageWriter RankList(int count) {
			MessageWriter list = Ok();
			foreach (string[] r in data.Records("score_name")) {
				list.Str(2, r[0]);
			}
			List<string[]> board = data.Records("rank");
			for (int i = 0; i < board.Count && i < count; i++) {
				list.Msg(3, new MessageWriter().Str(1, board[i][0]).Long(2, long.Parse(board[i][1])).Long(3, i + 1).GetData());
			}
			string[] mine = First("my_rank");
			return list.Int(4, int.Parse(mine[0])).Int(5, int.Parse(mine[1]));
		}
	}
}
