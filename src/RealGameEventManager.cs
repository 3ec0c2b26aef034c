/*
 * Turns requests into framed commands and turns server commands into updates of the shared table
 * state. Seats live in windPlayers, indexed 0 to 3 by seat. Figure-indexed arrays such as
 * leftNoPokersArray are reached through WindID2FigID, and figure 0 is the viewer's own place. This
 * client's own entry is always the MyInfo.Instance object, so reference checks find its seat. Each
 * handler updates the state first, then Character, then the panels. The last play is kept in two
 * copies, lastChuPai and PokerLogic.Instance.LastChuPai, which are set or cleared together in most
 * places.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using Proto.GUCmd;
using Proto.Model;

/// <summary>
/// 连接游戏服务器的游戏管理事件类。每个请求把它的 Proto.GUCmd 消息装进一条游戏命令写到游戏连接上；
/// 服务器发来的命令由 MainRoot 每帧交给 ReceiveCmd，再按种类交给对应的 Response… 方法，
/// 它更新 GameEventManager 保存的牌桌状态（座位、级数、手牌、上一手牌、身份、暂停、统计、桌子列表），
/// 再通知显示它们的面板。
/// </summary>
public class RealGameEventManager : GameEventManager, IServerConnectionListener {
	public const int POKERS_PER_PLAYER = 27;	// 两副牌四个人，每人27张

	// SChuPaiResult.result 的值（与 FirstPersonGamePanel.ChuPaiResult 一致）
	public const int CHUPAI_SUCCESS = 0;
	public const int CHUPAI_NOT_MATCH = 1;
	public const int CHUPAI_NOT_LARGER = 2;

	/// <summary>
	/// Item name under which the remaining kick cards are stored in the own item counts.
	/// </summary>
	public const string KICK_CARD = "kickCard";

	/// <summary>
	/// The single connection that every request is written to.
	/// </summary>
	private readonly ServerConnection connection;
	/// <summary>
	/// Shared empty body for commands with no fields. For those requests, the object passed in is
	/// not serialized at all.
	/// </summary>
	private static readonly byte[] NO_FIELDS = new byte[0];

	/// <summary>
	/// 最后收到服务器消息的时刻（Time.realtimeSinceStartup），ResponseAnyMessage 记下。
	/// </summary>
	public float lastResponseTime;

	public RealGameEventManager() {
		// Named "Game" and given this object as its listener, so connection events come back to
		// this class.
		connection = new ServerConnection("Game", this);
	}

	/// <summary>
	/// content is an already-serialized message body. It is wrapped with its command type into one
	/// frame and written.
	/// </summary>
	private void SendCmd(CmdType type, byte[] content) {
		DebugManager.SendCmdTypeDebug("######游戏客户端发送消息类型：" + type + "######");
		connection.WriteCmd(new Cmd(type, content).GetData());
	}

	#region 请求
	/// <summary>
	/// Only opens the connection. This method sends no message.
	/// </summary>
	public override void RequestInit(string ipa, int port) {
		DebugManager.RequestFunctionDebug(">G.RequestInit " + ipa + ":" + port);
		connection.Init(ipa, port);
	}
	public override void RequestLogin(ULogin login) {
		DebugManager.RequestFunctionDebug(">G.RequestLogin:username=" + login.username);
		SendCmd(CmdType.U_LOGIN, login.GetData());
	}
	public override void RequestShowRoom(UShowRoom showroom) {
		DebugManager.RequestFunctionDebug(">G.RequestShowRoom");
		SendCmd(CmdType.U_SHOW_ROOM, NO_FIELDS);
	}
	public override void RequestChooseTable(UChooseTable choosetable) {
		DebugManager.RequestFunctionDebug(">G.RequestChooseTable:table_id=" + choosetable.table_id);
		SendCmd(CmdType.U_CHOOSE_TABLE, choosetable.GetData());
	}
	public override void RequestLeaveTable(ULeaveTable leavetable) {
		DebugManager.RequestFunctionDebug(">G.RequestLeaveTable");
		SendCmd(CmdType.U_LEAVE_TABLE, NO_FIELDS);
	}
	public override void RequestKickOut(UKickOut kickout) {
		DebugManager.RequestFunctionDebug(">G.RequestKickOut:seat=" + kickout.seat);
		SendCmd(CmdType.U_KICK_OUT, kickout.GetData());
	}
	public override void RequestShowTable(UShowTable showtable) {
		DebugManager.RequestFunctionDebug(">G.RequestShowTable");
		SendCmd(CmdType.U_SHOW_TABLE, NO_FIELDS);
	}
	public override void RequestChooseSeat(UChooseSeat chooseseat) {
		DebugManager.RequestFunctionDebug(">G.RequestChooseSeat:seat=" + chooseseat.seat);
		SendCmd(CmdType.U_CHOOSE_SEAT, chooseseat.GetData());
	}
	public override void RequestReady(UReady ready) {
		DebugManager.RequestFunctionDebug(">G.RequestReady:" + ready.ready_or_not);
		SendCmd(CmdType.U_READY, ready.GetData());
	}
	public override void RequestChuPai(UChuPai chupai) {
		DebugManager.RequestFunctionDebug(">G.RequestChuPai:type=" + chupai.pattern.type);
		SendCmd(CmdType.U_CHU_PAI, chupai.GetData());
	}
	public override void RequestJinGong(UJinGong jingong) {
		DebugManager.RequestFunctionDebug(">G.RequestJinGong:poker=" + jingong.poker);
		SendCmd(CmdType.U_JIN_GONG, jingong.GetData());
	}
	public override void RequestHuanGong(UHuanGong huangong) {
		DebugManager.RequestFunctionDebug(">G.RequestHuanGong:poker=" + huangong.poker);
		SendCmd(CmdType.U_HUAN_GONG, huangong.GetData());
	}
	public override void RequestHostInfo(UHostInfo hostinfo) {
		DebugManager.RequestFunctionDebug(">G.RequestHostInfo");
		SendCmd(CmdType.U_HOST_INFO, NO_FIELDS);
	}
	public override void RequestLadderInfo(ULadderInfo ladderinfo) {
		DebugManager.RequestFunctionDebug(">G.RequestLadderInfo:count=" + ladderinfo.scoreCount);
		SendCmd(CmdType.U_LADDER_INFO, ladderinfo.GetData());
	}
	public override void RequestMatch(UMatch match) {
		DebugManager.RequestFunctionDebug(">G.RequestMatch");
		SendCmd(CmdType.U_MATCH, NO_FIELDS);
	}
	public override void RequestCancelMatch(UCancelMatch cancelmatch) {
		DebugManager.RequestFunctionDebug(">G.RequestCancelMatch");
		SendCmd(CmdType.U_CANCEL_MATCH, NO_FIELDS);
	}
	public override void RequestCommoditylist(UCommodityList commoditylist) {
		DebugManager.RequestFunctionDebug(">G.RequestCommoditylist");
		SendCmd(CmdType.U_COMMODITY_LIST, NO_FIELDS);
	}
	public override void RequestMyBag(UMyBag mybag) {
		DebugManager.RequestFunctionDebug(">G.RequestMyBag");
		SendCmd(CmdType.U_MY_BAG, NO_FIELDS);
	}
	public override void RequestBuyCommodity(UBuyCommodity buycom) {
		DebugManager.RequestFunctionDebug(">G.RequestBuyCommodity:cname=" + buycom.cname + ",count=" + buycom.count);
		SendCmd(CmdType.U_BUY_COMMODITY, buycom.GetData());
	}
	public override void RequestUseCommodity(UUseCommodity usecom) {
		DebugManager.RequestFunctionDebug(">G.RequestUseCommodity:cname=" + usecom.cname + ",use=" + usecom.use_or_not);
		SendCmd(CmdType.U_USE_COMMODITY, usecom.GetData());
	}
	public override void RequestTmpLeave(UTempLeave request) {
		DebugManager.RequestFunctionDebug(">G.RequestTmpLeave:" + request.temp_leave_or_not);
		SendCmd(CmdType.U_TEMP_LEAVE, request.GetData());
	}
	/// <summary>
	/// Closes the connection without sending anything to the server.
	/// </summary>
	public override void RequestShutDown() {
		DebugManager.RequestFunctionDebug(">G.shut down");
		connection.Close();
	}
	public override void RequestJudgeSetTeamName(JSetTeamName setTeamNames) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeSetTeamName:team=" + setTeamNames.team + ",name=" + setTeamNames.name);
		SendCmd(CmdType.J_SET_TEAM_NAME, setTeamNames.GetData());
	}
	public override void RequestJudgeStartRound(JStartRound mayStartRound) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeStartRound");
		SendCmd(CmdType.J_START_ROUND, NO_FIELDS);
	}
	public override void RequestJudgeChupai(JStartChupai jchupai) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeChupai");
		SendCmd(CmdType.J_START_CHUPAI, NO_FIELDS);
	}
	public override void RequestEscape(UEscape escape) {
		DebugManager.RequestFunctionDebug(">G.RequestEscape");
		SendCmd(CmdType.U_ESCAPE, NO_FIELDS);
	}
	public override void RequestJudgeShowStats(JShowStats showStats) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeShowStats:type=" + showStats.type);
		SendCmd(CmdType.J_SHOW_STATS, showStats.GetData());
	}
	public override void RequestJudgeRestartGame(JStopGame restart) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeRestartGame");
		SendCmd(CmdType.J_STOP_GAME, NO_FIELDS);
	}
	public override void RequestJudgePauseGame(JPauseGame pause) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgePauseGame");
		SendCmd(CmdType.J_PAUSE_GAME, NO_FIELDS);
	}
	public override void RequestJudgeRecoverData(JRecoverData re) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeRecoverData");
		SendCmd(CmdType.J_RECOVER_DATA, NO_FIELDS);
	}
	public override void RequestJudgeEndGame(JEndGame re) {
		DebugManager.RequestFunctionDebug(">G.RequestJudgeEndGame");
		SendCmd(CmdType.J_END_GAME, NO_FIELDS);
	}
	public override void RequestHBReq(SHBReq request) {
		DebugManager.HeartBeatDebug(">G.RequestHBReq:" + request.timestamp);
		SendCmd(CmdType.S_HB_REQ, request.GetData());
	}
	public override void RequestHBRes(UHBRes request) {
		DebugManager.HeartBeatDebug(">G.RequestHBRes:" + request.timestamp);
		SendCmd(CmdType.U_HB_RES, request.GetData());
	}
	public override void RequestPokerPeeper(UPokerPeeper re) {
		DebugManager.RequestFunctionDebug(">G.RequestPokerPeeper:seat=" + re.seat);
		SendCmd(CmdType.U_POKER_PEEPER, re.GetData());
	}
	public override void RequestClosePokerPeeper(UClosePokerPeeper re) {
		DebugManager.RequestFunctionDebug(">G.RequestClosePokerPeeper:seat=" + re.seat);
		SendCmd(CmdType.U_CLOSE_POKER_PEEPER, re.GetData());
	}
	public override void RequestPokerRecoder(UPokerRecorder re) {
		DebugManager.RequestFunctionDebug(">G.RequestPokerRecoder");
		SendCmd(CmdType.U_POKER_RECORDER, NO_FIELDS);
	}
	public override void RequestClosePokerRecoder(UClosePokerRecorder re) {
		DebugManager.RequestFunctionDebug(">G.RequestClosePokerRecoder");
		SendCmd(CmdType.U_CLOSE_POKER_RECORDER, NO_FIELDS);
	}
	/// <summary>
	/// The same command type also arrives from the server, where ResponseMCardLayout stores it per
	/// seat.
	/// </summary>
	public override void RequestCardLayout(MCardLayout layout) {
		DebugManager.RequestFunctionDebug(">G.RequestCardLayout:seat=" + layout.seat);
		SendCmd(CmdType.M_CARD_LAYOUT, layout.GetData());
	}
	#endregion

	#region 收到的命令
	/// <summary>
	/// 连接每帧在主线程交来的一条命令：先记下收到了消息，再按种类解析并交给对应的 Response… 方法。
	/// </summary>
	public void ReceiveCmd(byte[] data) {
		// The whole frame is parsed first. Its content is then handed to the per-type parser with
		// offset 0 and its full length.
		Cmd cmd = Cmd.ParseFrom(data, 0, data.Length);
		byte[] c = cmd.content;
		int n = c.Length;
		// Called before the switch, so lastResponseTime advances even for unknown command types.
		ResponseAnyMessage();
		switch (cmd.type) {
		case CmdType.S_LOGIN_RESULT: ResponseLoginResult(SLoginResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_SHOW_ROOM: ResponseShowRoom(SShowRoom.ParseFrom(c, 0, n)); break;
		case CmdType.S_CHOOSE_TABLE_RESULT: ResponseChooseTableResult(SChooseTableResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_LEAVE_TABLE_RESULT: ResponseLeaveTableResult(SLeaveTableResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_SHOW_TABLE_RESULT: ResponseShowTableResult(SShowTableResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_TABLE_CHANGED: ResponseTableChanged(BTableChanged.ParseFrom(c, 0, n)); break;
		case CmdType.B_TABLE_IN_OUT: ResponseTableInOut(BTableInOut.ParseFrom(c, 0, n)); break;
		case CmdType.B_PLAYER_CHOOSE_SEAT: ResponsePlayerChooseSeat(BPlayerChooseSeat.ParseFrom(c, 0, n)); break;
		case CmdType.B_USER_READY: ResponseUserReady(BUserReady.ParseFrom(c, 0, n)); break;
		case CmdType.S_KICK_OUT_RESULT: ResponseKickOutResult(SKickOutResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_KICK_OUT: ResponseKickOut(BKickOut.ParseFrom(c, 0, n)); break;
		case CmdType.B_KICK_OUT_COUNTER: ResponseKickOutCounter(BKickOutCounter.ParseFrom(c, 0, n)); break;
		case CmdType.S_HOST_INFO: ResponseHostInfo(SHostInfo.ParseFrom(c, 0, n)); break;
		case CmdType.S_RANK_LIST: ResponseLadderInfo(SRankList.ParseFrom(c, 0, n)); break;
		case CmdType.S_MATCH_RESULT: ResponseMatchResult(SMatchResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_MATCH_INFO: ResponseMatchInfo(BMatchInfo.ParseFrom(c, 0, n)); break;
		case CmdType.S_CANCEL_MATCH_RESULT: ResponseCancelMatchResult(SCancelMatchResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_START_ROUND: ResponseStartRound(SStartRound.ParseFrom(c, 0, n)); break;
		case CmdType.B_JIN_GONG_REQUEST: ResponseJinGongRequest(BJinGongRequest.ParseFrom(c, 0, n)); break;
		case CmdType.S_JIN_GONG_RESULT: ResponseJinGongResult(SJinGongResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_JIN_GONG_POKER: ResponseJinGongPoker(BJinGongPoker.ParseFrom(c, 0, n)); break;
		case CmdType.B_JIN_GONG_RESULT: ResponseBJinGongResult(BJinGongResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_HUAN_GONG_REQUEST: ResponseHuangongRequest(BHuanGongRequest.ParseFrom(c, 0, n)); break;
		case CmdType.S_HUAN_GONG_RESULT: ResponseSHuangongResult(SHuanGongResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_HUAN_GONG_POKER: ResponseHuanGongPoker(BHuanGongPoker.ParseFrom(c, 0, n)); break;
		case CmdType.B_KANG_GONG: ResponseKanGong(BKangGong.ParseFrom(c, 0, n)); break;
		case CmdType.B_CHU_PAI_KEY_OWNER: ResponseChupaiKeyOwner(BChuPaiKeyOwner.ParseFrom(c, 0, n)); break;
		case CmdType.S_CHU_PAI_KEY: ResponseChupaiKey(SChuPaiKey.ParseFrom(c, 0, n)); break;
		case CmdType.S_CHU_PAI_RESULT: ResponseChupaiResult(SChuPaiResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_CHU_PAI: ResponseChupai(BChuPai.ParseFrom(c, 0, n)); break;
		case CmdType.B_JIE_FENG: ResponseJieFeng(BJieFeng.ParseFrom(c, 0, n)); break;
		case CmdType.S_ESCAPE_RESULT: ResponseEscapeResult(SEscapeResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_ESCAPE: ResponseEscape(BEscape.ParseFrom(c, 0, n)); break;
		case CmdType.B_TEMP_LEAVE: ResponseTmpLeave(BTempLeave.ParseFrom(c, 0, n)); break;
		case CmdType.B_ROUND_END: ResponseRoundEnd(BRoundEnd.ParseFrom(c, 0, n)); break;
		case CmdType.M_CARD_LAYOUT: ResponseMCardLayout(MCardLayout.ParseFrom(c, 0, n)); break;
		case CmdType.S_COMMODITY_LIST: ResponseCommodityList(SCommodityList.ParseFrom(c, 0, n)); break;
		case CmdType.S_MY_BAG_RESULT: ResponseMyBagResult(SMyBagResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_BUY_RESULT: ResponseBuyResult(SBuyResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_USE_COMMODITY_RESULT: ResponseUseCommodityResult(SUseCommodityResult.ParseFrom(c, 0, n)); break;
		case CmdType.B_USE_COMMODITY: ResponseUseCommodity(BUseCommodity.ParseFrom(c, 0, n)); break;
		case CmdType.B_TEAM_NAME: ResponseBTeamName(BTeamName.ParseFrom(c, 0, n)); break;
		case CmdType.B_SHOW_STATS: ResponseMShowStats(BShowStats.ParseFrom(c, 0, n)); break;
		// Pause, resume and recover carry no fields, so their objects are created without reading
		// the content.
		case CmdType.B_PAUSE_GAME: ResponsePauseGame(new BPauseGame()); break;
		case CmdType.B_RESUME_GAME: ResponseResumeGame(new BResumeGame()); break;
		case CmdType.B_RECOVER_DATA: ResponseBRecoverData(new BRecoverData()); break;
		case CmdType.B_END_GAME: ResponseEndGame(BEndGame.ParseFrom(c, 0, n)); break;
		case CmdType.S_HB_REQ: ResponseHBReq(SHBReq.ParseFrom(c, 0, n)); break;
		case CmdType.U_HB_RES: ResponseHBRes(UHBRes.ParseFrom(c, 0, n)); break;
		case CmdType.S_POKER_PEEPER_RESULT: ResponsePokerPeeperResult(SPokerPeeperResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_CLOSE_POKER_PEEPER_RESULT: ResponseClosePokerPeeperResult(SClosePokerPeeperResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_POKER_RECORDER_RESULT: ResponsePokerRecoderResult(SPokerRecorderResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_CLOSE_POKER_RECORDER_RESULT: ResponseClosePokerRecoderResult(SClosePokerRecorderResult.ParseFrom(c, 0, n)); break;
		case CmdType.S_GIFT: ResponseGift(SGift.ParseFrom(c, 0, n)); break;
		case CmdType.S_PUNISH: ResponsePunish(SPunish.ParseFrom(c, 0, n)); break;
		case CmdType.S_TOAST: ResponseToast(SToast.ParseFrom(c, 0, n)); break;
		// An unknown type is only logged. The frame is dropped and no state changes.
		default:
			Debug.LogError("游戏收到未知消息类型:" + cmd.type);
			break;
		}
	}
	#endregion

	#region 牌桌状态
	/// <summary>
	/// Valid seats are 0 to 3. The -1 used for "not seated" fails this check.
	/// </summary>
	private static bool IsSeat(int seat) {
		return seat >= 0 && seat < 4;
	}

	/// <summary>
	/// False whenever MyInfo.Instance is null, so no name matches this client until own info
	/// exists.
	/// </summary>
	private static bool IsMe(string username) {
		return MyInfo.Instance != null && username == MyInfo.Username;
	}

	/// <summary>
	/// 自己用 MyInfo.Instance（刷新成服务器发来的），别人每次新建。
	/// </summary>
	private static PlayerInfo ToPlayerInfo(CUser user) {
		// Returning the same MyInfo object keeps identity checks working. ApplyTable finds its own
		// seat with windPlayers[i] == me.
		if (IsMe(user.username)) {
			MyInfo.Instance.Refresh(user);
			return MyInfo.Instance;
		}
		return new PlayerInfo(user);
	}

	/// <summary>
	/// 座位、主持人、旁观者里找这个用户，找不到返回 null（不记错误，GetPlayerByUsername 会记）。
	/// </summary>
	private static PlayerInfo FindInTable(string username) {
		// The search order is seats, then presenters, then watchers, and the first match wins.
		int seat = GetPlayerWindID(username);
		if (seat >= 0) {
			return windPlayers[seat];
		}
		PlayerInfo p = presenters.Find(x => x != null && x.username == username);
		if (p == null) {
			p = watchers.Find(x => x != null && x.username == username);
		}
		return p;
	}

	/// <summary>
	/// 把这个用户从座位和两个旁观名单里拿掉，返回原来的 PlayerInfo（没有时 null）。
	/// </summary>
	private static PlayerInfo RemoveFromTable(string username) {
		// Looked up before removal, so the caller can move the same object elsewhere, as
		// ResponsePlayerChooseSeat does.
		PlayerInfo found = FindInTable(username);
		// Every matching seat is cleared, not just the first, so a name left on two seats ends up
		// on none.
		for (int i = 0; i < windPlayers.Length; i++) {
			if (windPlayers[i] != null && windPlayers[i].username == username) {
				windPlayers[i] = null;
			}
		}
		presenters.RemoveAll(x => x != null && x.username == username);
		watchers.RemoveAll(x => x != null && x.username == username);
		return found;
	}

	/// <summary>
	/// 身份从牌桌得出：有座位是玩家，在主持人名单里是主持人，在旁观名单里是旁观者，都不在是 None。
	/// UIManager 的身份跟着改（WindID2FigID 和面板看它）。
	/// </summary>
	protected void RefreshCharacter() {
		// Checked in priority order: a seat beats the presenter list, and the presenter list beats
		// the watcher list. Without MyInfo.Instance the result is None.
		CharacterType c = CharacterType.None;
		if (MyInfo.Instance != null) {
			if (MyInfo.WindID >= 0) {
				c = CharacterType.Player;
			} else if (presenters.Exists(x => x != null && IsMe(x.username))) {
				c = CharacterType.Presenter;
			} else if (watchers.Exists(x => x != null && IsMe(x.username))) {
				c = CharacterType.Watcher;
			}
		}
		Character = c;
	}

	/// <summary>
	/// 服务器发来的整张桌子：座位、主持人和旁观者、两队级数和队名、局数；正在打牌时还有手牌、
	/// 各家剩余牌数、出牌权和暂停状态。自己的座位放 MyInfo.Instance，座位面板由此看到自己的准备状态。
	/// </summary>
	protected void ApplyTable(CTable table) {
		// me is used without a null check, so MyInfo.Instance must exist before any table is
		// applied.
		MyInfo me = MyInfo.Instance;
		me.tableID = table.table_id;
		me.SetRoom(table.room_id);
		// Reset first, then set again only when one of the four seats holds the own MyInfo object.
		// If none does, windID stays -1.
		me.windID = -1;
		CUser[] users = { table.user1, table.user2, table.user3, table.user4 };
		bool[] hasUsers = { table.has_user1, table.has_user2, table.has_user3, table.has_user4 };
		for (int i = 0; i < 4; i++) {
			// A seat is filled only when its has_ flag is set and the user is non-null. Otherwise
			// it is emptied.
			windPlayers[i] = hasUsers[i] && users[i] != null ? ToPlayerInfo(users[i]) : null;
			if (windPlayers[i] == me) {
				me.windID = i;
			}
		}
		// Presenters and watchers are rebuilt from scratch, so the server's lists fully replace
		// the local ones.
		presenters.Clear();
		if (table.judges != null) {
			foreach (CUser u in table.judges) {
				presenters.Add(ToPlayerInfo(u));
			}
		}
		watchers.Clear();
		if (table.audience != null) {
			foreach (CUser u in table.audience) {
				watchers.Add(ToPlayerInfo(u));
			}
		}
		// Levels, team names and round count keep their old values when the message leaves them
		// out.
		if (table.has_team1_host) team1Host = table.team1_host;
		if (table.has_team2_host) team2Host = table.team2_host;
		if (table.has_host_team) hostTeam = table.host_team;
		if (table.has_team1_name) teamNames[1] = table.team1_name;
		if (table.has_team2_name) teamNames[2] = table.team2_name;
		if (table.has_round_count) noRound = table.round_count;
		// Character comes from the final seats and lists. Playing data is applied last, after
		// me.windID is known, because it maps seats to figures and compares the key owner with
		// WindID.
		RefreshCharacter();
		if (table.has_playing_data && table.playing_data != null) {
			ApplyPlayingData(table.playing_data);
		}
	}

	/// <summary>
	/// 断线重连、恢复数据时的牌局：手牌（按级牌排好）、各家剩余牌数（按人物位置）、出牌权、暂停。
	/// </summary>
	private void ApplyPlayingData(PlayingData data) {
		// The hand is replaced only when the message has pokers. It is then sorted with HostNum as
		// the level card.
		if (data.has_pokers) {
			myPokers.Clear();
			myPokers.AddRange(Poker.GetPokerListFromProto(data.my_pokers));
			myPokers.Sort(new SortByNumWithHost(HostNum));
		}
		// Counts arrive by seat and are stored by figure position. For example, seat 2's count
		// goes to index WindID2FigID(2).
		int[] leftCounts = { data.left_count1, data.left_count2, data.left_count3, data.left_count4 };
		for (int seat = 0; seat < 4; seat++) {
			leftNoPokersArray[WindID2FigID(seat)] = leftCounts[seat];
		}
		// The key is kept only when this client owns it. Otherwise myChupaiKey keeps its previous
		// value.
		if (data.has_chupai_key && data.chupai_key_owner_seat == WindID) {
			myChupaiKey = data.chupai_key;
		}
		// Paused only when the flag is present and equals 1. A missing flag means not paused.
		isPaused = data.has_is_pauseed && data.ispaused == 1;
	}

	/// <summary>
	/// 一局的牌面状态清空：手牌、各家剩余牌数、上一手牌、出牌权。
	/// </summary>
	private void ClearRound() {
		// Both copies of the last play are cleared together with the hand and counts.
		myPokers.Clear();
		for (int i = 0; i < leftNoPokersArray.Length; i++) {
			leftNoPokersArray[i] = 0;
		}
		lastChuPai = null;
		Guandan.PokerLogic.Instance.LastChuPai = null;
		myChupaiKey = string.Empty;
		// Card layouts and chosen cards are stored per seat, 0 to 3.
		for (int i = 0; i < 4; i++) {
			verticalCardsLayouts[i] = null;
			chosenCardss[i] = null;
		}
	}

	/// <summary>
	/// 离开牌桌：座位、旁观者、牌局、暂停和统计都清掉，自己回到大厅（不在任何座位，不再准备）。
	/// </summary>
	protected void LeaveTable() {
		// Every seat is emptied, including this client's own.
		for (int i = 0; i < windPlayers.Length; i++) {
			windPlayers[i] = null;
		}
		presenters.Clear();
		watchers.Clear();
		ClearRound();
		isPaused = false;
		stats = null;
		noRound = 0;
		// Skipped when own info is missing. The state, Character and panel steps below still run.
		if (MyInfo.Instance != null) {
			MyInfo.Instance.tableID = -1;
			MyInfo.Instance.windID = -1;
			MyInfo.Instance.isReady = false;
			MyInfo.Instance.isZanli = false;
		}
		RefreshCharacter();
		// The state goes back to Hall before the game panel cleans up.
		StateManager.State = new StateManager.Hall();
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.CleanUp();
		}
	}

	/// <summary>
	/// 进了一张桌子（进桌、匹配成功、重新登录、服务器重发桌子）：照桌子摆好；正在打牌就回到牌局，否则进入选座状态。
	/// </summary>
	private void EnterTable(CTable table) {
		ApplyTable(table);
		// A table counts as in play only when it carries playing data. That decides both the state
		// chosen and whether the round is redrawn.
		bool playing = table.has_playing_data && table.playing_data != null;
		if (playing) {
			StateManager.State = new StateManager.Playing();
		} else {
			StateManager.State = new StateManager.WindSubPanel();
		}
		RefreshTablePanels();
		// The round is drawn only after the panels are refreshed for the new state.
		if (playing) {
			ShowRoundOnPanel(table.playing_data);
		}
	}

	/// <summary>
	/// 座位有变化：选座面板和游戏面板重画。
	/// </summary>
	private void RefreshTablePanels() {
		WindSubPanel.RefreshInterface();
		if (MyInfo.Instance != null) {
			FirstPersonGamePanel.RefreshInterface();
		}
	}

	/// <summary>
	/// 一局开始（或断线后回到牌局）：游戏面板重置、重画人物和级数，把手牌发到面板上（旁观者拿到的是 0 号座位的牌），
	/// 暂停时盖上暂停蒙层。回到牌局时（data 不为 null）还摆出别人各自的上一手牌，记下出牌人要跟的那一手，轮到自己就让自己出牌，否则等出牌的人。
	/// </summary>
	private void ShowRoundOnPanel(PlayingData data) {
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!panel) {
			return;
		}
		// Reset, refresh, StartRound and DealCards run in this order both for a fresh round (data
		// null) and when rejoining a round.
		panel.Reset();
		FirstPersonGamePanel.RefreshInterface();
		panel.StartRound();
		panel.DealCards();
		if (data != null) {
			CPokerPattern[] lastChupais = { data.last_chupai1, data.last_chupai2, data.last_chupai3, data.last_chupai4 };
			for (int seat = 0; seat < 4; seat++) {
				BasePokersPattern pattern = PatternFromProto(lastChupais[seat]);
				// Figure 0 is the viewer's own place, so only the other three figures get their
				// last play redrawn here.
				if (pattern != null && WindID2FigID(seat) != 0) {
					panel.OtherChuPai(WindID2FigID(seat), pattern, true);
				}
			}
			// 要跟的上一手牌：从出牌人的上家往回数最近的一手；该他先出时没有
			lastChuPai = null;
			// Worked example: with the key owner at seat 1, the loop checks seats (1+3)%4=0, then
			// 3, then 2, and stops at the first real pattern. When must_chupai is 1 the loop does
			// not run and lastChuPai stays null.
			for (int back = 3; data.must_chupai != 1 && lastChuPai == null && back > 0; back--) {
				lastChuPai = PatternFromProto(lastChupais[(data.chupai_key_owner_seat + back) % 4]);
			}
			// PokerLogic gets the same pattern, so both copies match.
			Guandan.PokerLogic.Instance.LastChuPai = lastChuPai;
			// The server's remaining time is passed on, so the countdown resumes from where it
			// was.
			if (data.chupai_key_owner_seat == WindID) {
				panel.PleaseChuPai(data.must_chupai == 1, data.left_time);
			} else {
				panel.WaitChuPai(WindID2FigID(data.chupai_key_owner_seat), data.left_time);
			}
		}
		// The pause mask is laid last, over everything dealt and drawn above.
		if (isPaused) {
			panel.ShowPauseMask();
		}
	}

	/// <summary>
	/// 游戏面板上这些人物的剩余牌数重画。
	/// </summary>
	private static void RefreshLeftPokerCounts(params int[] figIDs) {
		// Does nothing when no game panel exists.
		if (FirstPersonGamePanel.Instance) {
			foreach (int fig in figIDs) {
				FirstPersonGamePanel.Instance.RefreshLeftPokerCount(fig);
			}
		}
	}

	/// <summary>
	/// 服务器的牌型转成本地牌型类；不出（类型 0）、没有牌型或不认识的类型给 null。
	/// </summary>
	protected static BasePokersPattern PatternFromProto(CPokerPattern cp) {
		// A missing or empty card list returns null before the type is read, so a pass logs no
		// error.
		if (cp == null || cp.pokers == null || cp.pokers.Count == 0) {
			return null;
		}
		List<Poker> pokers = Poker.GetPokerListFromProto(cp.pokers);
		// Type numbers 1 to 10 map to the local pattern classes in the order listed. Any other
		// number is logged.
		switch (cp.type) {
		case 1: return new Guandan.A(pokers);
		case 2: return new Guandan.AA(pokers);
		case 3: return new Guandan.AAA(pokers);
		case 4: return new Guandan.AAAXX(pokers);
		case 5: return new Guandan.ABCDE(pokers);
		case 6: return new Guandan.AABBCC(pokers);
		case 7: return new Guandan.AAABBB(pokers);
		case 8: return new Guandan.AAAA(pokers);
		case 9: return new Guandan.SuperABCDE(pokers);
		case 10: return new Guandan.XXDD(pokers);
		default:
			Debug.LogError("不认识的牌型:" + cp.type);
			return null;
		}
	}

	private static string NicknameOfSeat(int seat) {
		// Falls back to the seat label plus its number when the seat is out of range or empty. For
		// example, seat 5 gives "座位5".
		return IsSeat(seat) && windPlayers[seat] != null ? windPlayers[seat].nickname : ("座位" + seat);
	}

	private static bool IsOK(int result) {
		// Result codes are compared through ResultType, and only OK counts as success.
		return (ResultType)result == ResultType.OK;
	}
	#endregion

	#region 响应：登录、房间、桌子
	/// <summary>
	/// 断线后重新登录时带着正在进行的桌子，回到那张桌子（打牌中就回到牌局）。
	/// </summary>
	public override void ResponseLoginResult(SLoginResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseLoginResult(result=" + result.result);
		// On failure only a toast appears, and the table state is untouched.
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		// A successful login without a table leaves the client where it is.
		if (result.has_table && result.table != null) {
			EnterTable(result.table);
		}
	}

	public override void ResponseShowRoom(SShowRoom showroom) {
		DebugManager.ResponseFunctionDebug("<G.ResponseShowRoom(result=" + showroom.result + ",tables=" + showroom.tables.Count);
		if (!IsOK(showroom.result)) {
			Toast.CreateUnknownErrorToast(showroom.result);
			return;
		}
		// The table list is replaced as a whole by the server's list.
		totalTableInfoList = GetTableListFromProto(showroom.tables);
	}

	/// <summary>
	/// 自己的桌子照新的摆；房间里别的桌子只在桌子列表里补上。
	/// </summary>
	public override void ResponseTableChanged(BTableChanged other) {
		DebugManager.ResponseFunctionDebug("<G.ResponseTableChanged");
		if (!other.has_table || other.table == null) {
			Debug.LogError("BTableChanged without a table");
			return;
		}
		// Only the table this client is at is applied in full. Another table is added once if
		// missing, and its existing entry is not updated here.
		if (MyInfo.Instance != null && other.table.table_id == MyInfo.TableID) {
			ApplyTable(other.table);
			RefreshTablePanels();
		} else if (GetTableIndexByID(other.table.table_id) < 0) {
			totalTableInfoList.Add(new SimpleTableInfo(other.table));
		}
	}

	public override void ResponseChooseTableResult(SChooseTableResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseChooseTableResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		// An OK result with no table is logged and otherwise ignored.
		if (!result.has_table || result.table == null) {
			Debug.LogError("SChooseTableResult OK without a table");
			return;
		}
		EnterTable(result.table);
	}

	public override void ResponseLeaveTableResult(SLeaveTableResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseLeaveTableResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		// The client leaves first, then the returned table list replaces the local one.
		LeaveTable();
		totalTableInfoList = GetTableListFromProto(result.tables);
	}

	public override void ResponseShowTableResult(SShowTableResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseShowTableResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (result.has_table && result.table != null) {
			EnterTable(result.table);
		}
	}

	/// <summary>
	/// 别的桌子只记日志。进了自己桌子的人先算旁观者，选了座位（BPlayerChooseSeat）才上座；
	/// 出去的人从座位和旁观名单里拿掉。
	/// </summary>
	public override void ResponseTableInOut(BTableInOut tableinout) {
		DebugManager.ResponseFunctionDebug("<G.ResponseTableInOut(in=" + tableinout.in_or_out + ",table=" + tableinout.table_id + ",count=" + tableinout.table_player_count);
		// Ignored unless own info exists, the table is this client's, and the message names a
		// user.
		if (MyInfo.Instance == null || tableinout.table_id != MyInfo.TableID || !tableinout.has_user || tableinout.user == null) {
			return;
		}
		string username = tableinout.user.username;
		// 1 means entering. Any other value is treated as leaving.
		if (tableinout.in_or_out == 1) {
			// Someone already on a seat or in a list is not added again, so repeated entry
			// messages create no duplicates.
			if (FindInTable(username) == null) {
				watchers.Add(ToPlayerInfo(tableinout.user));
			}
		} else {
			RemoveFromTable(username);
			// When the leaver is this client, its seat number is reset as well.
			if (IsMe(username)) {
				MyInfo.Instance.windID = -1;
			}
		}
		RefreshCharacter();
		RefreshTablePanels();
	}

	/// <summary>
	/// 有人坐到某个座位（换座时原来的座位空出来）。自己坐下就是玩家。
	/// </summary>
	public override void ResponsePlayerChooseSeat(BPlayerChooseSeat chooseseat) {
		DebugManager.ResponseFunctionDebug("<G.ResponsePlayerChooseSeat(username=" + chooseseat.username + ",seat=" + chooseseat.seat);
		// An out-of-range seat is logged and the message dropped.
		if (!IsSeat(chooseseat.seat)) {
			Debug.LogError("bad seat " + chooseseat.seat);
			return;
		}
		// Removing first turns this into a move: the old seat and any list entry are cleared
		// before the new seat is set.
		PlayerInfo p = RemoveFromTable(chooseseat.username);
		if (p == null) {
			if (IsMe(chooseseat.username)) {
				p = MyInfo.Instance;
			} else {
				// 不认识的人：先按名字占座，再要一次整张桌子
				p = new PlayerInfo();
				p.username = chooseseat.username;
				// The reply goes through ResponseShowTableResult and EnterTable, which replaces
				// this name-only entry with full user data.
				RequestShowTable(new UShowTable());
			}
		}
		windPlayers[chooseseat.seat] = p;
		// Only this client's own windID follows the seat. Other players are known only by their
		// place in windPlayers.
		if (IsMe(chooseseat.username)) {
			MyInfo.Instance.windID = chooseseat.seat;
		}
		RefreshCharacter();
		RefreshTablePanels();
	}

	public override void ResponseUserReady(BUserReady ready) {
		DebugManager.ResponseFunctionDebug("<G.ResponseUserReady(seat=" + ready.seat + ",ready=" + ready.ready_or_not);
		// A ready flag for an invalid or empty seat is logged and ignored.
		if (!IsSeat(ready.seat) || windPlayers[ready.seat] == null) {
			Debug.LogError("ready for an empty seat " + ready.seat);
			return;
		}
		// Only 1 means ready. Any other value clears the flag.
		windPlayers[ready.seat].isReady = ready.ready_or_not == 1;
		WindSubPanel.RefreshInterface();
	}

	/// <summary>
	/// 只告诉被计数的那个座位的人（自己）还能踢几次。
	/// </summary>
	public override void ResponseKickOutCounter(BKickOutCounter result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseKickOutCounter(seat=" + result.seat + ",count=" + result.count);
		// Compared with the own WindID, so a count for another seat shows nothing.
		if (result.seat == WindID) {
			Toast.CreateToast("本桌您还可以踢人" + result.count + "次");
		}
	}

	/// <summary>
	/// 踢人成功时记下剩下的踢人卡；被拒绝时打开提示（买VIP或踢人卡）。
	/// </summary>
	public override void ResponseKickOutResult(SKickOutResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseKickOutResult(result=" + result.result);
		if (!IsOK(result.result)) {
			// Any failure result opens the hint panel instead of a toast.
			KickFailHintPanel.Load();
			return;
		}
		// Without left_count, the stored kick-card count stays as it was.
		if (result.has_left_count) {
			MyInfo.Instance.SetItemCount(KICK_CARD, result.left_count);
		}
		Toast.CreateToast("踢人成功");
	}

	/// <summary>
	/// 被踢的座位空出来；被踢的是自己就离开牌桌。
	/// </summary>
	public override void ResponseKickOut(BKickOut result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseKickOut(seat=" + result.seat + ",username=" + result.username);
		// With a username, the name decides. Without one, the seat is compared with WindID.
		bool isMe = result.has_username ? IsMe(result.username) : result.seat == WindID;
		if (isMe) {
			LeaveTable();
			Toast.CreateErrorToast("您被踢出了牌桌");
		} else if (IsSeat(result.seat)) {
			windPlayers[result.seat] = null;
		} else {
			Debug.LogError("kick out of bad seat " + result.seat);
			// A bad seat returns before the panels are redrawn.
			return;
		}
		RefreshTablePanels();
	}
	#endregion

	#region 响应：级数、天梯
	public override void ResponseHostInfo(SHostInfo hostinfo) {
		DebugManager.ResponseFunctionDebug("<G.ResponseHostInfo(team1=" + hostinfo.team1_host + ",team2=" + hostinfo.team2_host + ",host_team=" + hostinfo.host_team);
		// All three level values are overwritten without has_ checks, then the level signs are
		// redrawn.
		team1Host = hostinfo.team1_host;
		team2Host = hostinfo.team2_host;
		hostTeam = hostinfo.host_team;
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.RefreshHostSigns();
		}
	}

	/// <summary>
	/// 天梯信息成为当前房间的比赛信息（积分名、排行榜、我的积分和名次），天梯面板重画。
	/// </summary>
	public override void ResponseLadderInfo(SRankList ladderinfo) {
		DebugManager.ResponseFunctionDebug("<G.ResponseLadderInfo(result=" + ladderinfo.result + ",scores=" + ladderinfo.scores.Count);
		if (!IsOK(ladderinfo.result)) {
			Toast.CreateUnknownErrorToast(ladderinfo.result);
			return;
		}
		// A new RaceInfo replaces the old one each time, and score entries keep the server's
		// order.
		RaceInfo race = new RaceInfo();
		race.hasScoreName = ladderinfo.has_score_name;
		race.scoreName = ladderinfo.score_name;
		foreach (CListEntry e in ladderinfo.scores) {
			RaceScore s = new RaceScore();
			s.nickname = e.nickname;
			s.score = (int)e.score;
			race.scores.Add(s);
		}
		MyInfo.Instance.curRaceInfo = race;
		// Own score and rank keep their previous values when the message leaves them out.
		if (ladderinfo.has_my_score) MyInfo.Instance.raceScore = ladderinfo.my_score;
		if (ladderinfo.has_my_rank) MyInfo.Instance.raceRank = ladderinfo.my_rank;
		TiantiSubPanel.RefreshInterface();
	}

	/// <summary>
	/// 匹配结束：按钮恢复；成功就进匹配到的桌子。
	/// </summary>
	public override void ResponseMatchResult(SMatchResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseMatchResult(result=" + result.result);
		// The matching buttons are reset before the result is checked, so they reset on failure
		// too.
		TiantiSubPanel.StoppedPipeiInterface();
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (result.has_table && result.table != null) {
			EnterTable(result.table);
		}
	}

	public override void ResponseMatchInfo(BMatchInfo matchinfo) {
		DebugManager.ResponseFunctionDebug("<G.ResponseMatchInfo(playercount=" + matchinfo.playercount);
	}

	public override void ResponseCancelMatchResult(SCancelMatchResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseCancelMatchResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		// Unlike the match result, the buttons are reset only when cancelling succeeds.
		TiantiSubPanel.StoppedPipeiInterface();
	}
	#endregion

	#region 响应：一局
	/// <summary>
	/// 开局：两队级数、局数、座位上的人，手牌按级牌排好，每家27张，进入打牌状态。
	/// </summary>
	public override void ResponseStartRound(SStartRound startround) {
		DebugManager.ResponseFunctionDebug("<G.ResponseStartRound(pokers=" + startround.pokers.Count);
		team1Host = startround.team1_host;
		team2Host = startround.team2_host;
		hostTeam = startround.host_team;
		// Without round_count the round number counts up by one, so 3 becomes 4.
		noRound = startround.has_round_count ? startround.round_count : noRound + 1;
		CUser[] users = { startround.user1, startround.user2, startround.user3, startround.user4 };
		for (int i = 0; i < 4; i++) {
			// A null user leaves that seat as it was rather than emptying it.
			if (users[i] != null) {
				windPlayers[i] = ToPlayerInfo(users[i]);
			}
		}
		// Cleared after the seats are set, so the hand and counts below start from empty.
		ClearRound();
		if (startround.has_pokers) {
			myPokers.AddRange(Poker.GetPokerListFromProto(startround.pokers));
			myPokers.Sort(new SortByNumWithHost(HostNum));
		}
		// Every figure starts at 27 cards, whatever size the received hand has.
		for (int i = 0; i < leftNoPokersArray.Length; i++) {
			leftNoPokersArray[i] = POKERS_PER_PLAYER;
		}
		isPaused = false;
		StateManager.State = new StateManager.Playing();
		// Null means a fresh round: cards are dealt but no earlier plays are drawn.
		ShowRoundOnPanel(null);
	}

	public override void ResponseJinGongRequest(BJinGongRequest jingongRequest) {
		DebugManager.ResponseFunctionDebug("<G.ResponseJinGongRequest(seat1=" + jingongRequest.seat1 + ",time=" + jingongRequest.time);
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.JingongRequest(jingongRequest);
		}
	}

	public override void ResponseJinGongResult(SJinGongResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseJinGongResult(result=" + result.result);
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!IsOK(result.result)) {
			if (panel) {
				panel.JingongFailed();
			}
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (panel) {
			panel.JingongSucceed();
		}
	}

	/// <summary>
	/// 进贡的牌离开进贡人的手（自己的手牌由游戏面板拿出）。
	/// </summary>
	public override void ResponseJinGongPoker(BJinGongPoker jingong) {
		DebugManager.ResponseFunctionDebug("<G.ResponseJinGongPoker(from=" + jingong.from_seat + ",poker=" + jingong.poker);
		// The giver loses one card at its figure index. For example, a giver at seat 3 decrements
		// WindID2FigID(3).
		leftNoPokersArray[WindID2FigID(jingong.from_seat)]--;
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.Jingonged(jingong);
		}
		RefreshLeftPokerCounts(WindID2FigID(jingong.from_seat));
	}

	/// <summary>
	/// 进贡的牌到了收贡人手里（给自己的由游戏面板放进手牌）。
	/// </summary>
	public override void ResponseBJinGongResult(BJinGongResult jingongresult) {
		DebugManager.ResponseFunctionDebug("<G.ResponseBJinGongResult(to1=" + jingongresult.to_seat1 + ",poker1=" + jingongresult.poker1);
		// One or two receivers each gain one card.
		leftNoPokersArray[WindID2FigID(jingongresult.to_seat1)]++;
		if (jingongresult.has_to_seat2) {
			leftNoPokersArray[WindID2FigID(jingongresult.to_seat2)]++;
		}
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.JingongFinish(jingongresult);
		}
		// With no second receiver, the first figure is passed twice and simply redrawn again.
		RefreshLeftPokerCounts(WindID2FigID(jingongresult.to_seat1), WindID2FigID(jingongresult.has_to_seat2 ? jingongresult.to_seat2 : jingongresult.to_seat1));
	}

	public override void ResponseHuangongRequest(BHuanGongRequest huangongRequest) {
		DebugManager.ResponseFunctionDebug("<G.ResponseHuangongRequest(seat1=" + huangongRequest.seat1 + ",time=" + huangongRequest.time);
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!panel) {
			return;
		}
		// If either seat that must return a card is this client, it is asked to choose. Otherwise
		// the panel waits on seat1.
		if (huangongRequest.seat1 == WindID || (huangongRequest.has_seat2 && huangongRequest.seat2 == WindID)) {
			panel.PleaseHuanGong(huangongRequest.time);
		} else {
			panel.WaitHuanGong(WindID2FigID(huangongRequest.seat1), huangongRequest.time);
		}
	}

	public override void ResponseSHuangongResult(SHuanGongResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseSHuangongResult(result=" + result.result);
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!IsOK(result.result)) {
			if (panel) {
				panel.HuanGongFailed();
			}
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (panel) {
			panel.HuanGongSucceed();
		}
	}

	/// <summary>
	/// 还贡的牌从一家到另一家；游戏面板按是否涉及自己分三种画。
	/// </summary>
	public override void ResponseHuanGongPoker(BHuanGongPoker huangong) {
		DebugManager.ResponseFunctionDebug("<G.ResponseHuanGongPoker(from=" + huangong.from_seat + ",to=" + huangong.to_seat + ",poker=" + huangong.poker);
		int fromFig = WindID2FigID(huangong.from_seat);
		int toFig = WindID2FigID(huangong.to_seat);
		// The card only moves between figures, so the total across figures is unchanged.
		leftNoPokersArray[fromFig]--;
		leftNoPokersArray[toFig]++;
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!panel) {
			return;
		}
		// Figure 0 is the viewer. Giving, receiving and watching two others each use their own
		// panel call.
		if (fromFig == 0) {
			panel.IHuanGongToOther(toFig, huangong.poker);
		} else if (toFig == 0) {
			panel.OtherHuanGongToMe(fromFig, huangong.poker);
		} else {
			panel.OtherHuangongToOther(fromFig, toFig, new Poker(huangong.poker));
		}
		RefreshLeftPokerCounts(fromFig, toFig);
	}

	public override void ResponseKanGong(BKangGong kangong) {
		DebugManager.ResponseFunctionDebug("<G.ResponseKanGong(seat1=" + kangong.seat1);
		// Names one or both refusing seats, falling back to seat labels for empty seats.
		string who = NicknameOfSeat(kangong.seat1);
		if (kangong.has_seat2) {
			who += "和" + NicknameOfSeat(kangong.seat2);
		}
		Toast.CreateToast(who + "抗贡！");
	}

	public override void ResponseChupaiKeyOwner(BChuPaiKeyOwner owner) {
		DebugManager.ResponseFunctionDebug("<G.ResponseChupaiKeyOwner(seat=" + owner.seat + ",left_time=" + owner.left_time);
		// 轮到自己时由 SChuPaiKey 让自己出牌
		if (owner.seat != WindID && FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.WaitChuPai(WindID2FigID(owner.seat), owner.left_time);
		}
	}

	/// <summary>
	/// 别人出牌或不出：记下他剩下的牌数和这一手牌，游戏面板在他的位置上显示。
	/// 自己的出牌由 SChuPaiResult 处理。
	/// </summary>
	public override void ResponseChupai(BChuPai chupai) {
		DebugManager.ResponseFunctionDebug("<G.ResponseChupai(seat=" + chupai.seat + ",left=" + chupai.left_poker_num);
		int fig = WindID2FigID(chupai.seat);
		// The count is set from the server's number, not worked out from the cards played.
		leftNoPokersArray[fig] = chupai.left_poker_num;
		BasePokersPattern pattern = chupai.has_pattern ? PatternFromProto(chupai.pattern) : null;
		// A pass leaves the last play as it was. Only a real pattern replaces it in both copies.
		if (pattern != null) {
			lastChuPai = pattern;
			Guandan.PokerLogic.Instance.LastChuPai = pattern;
		}
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		// Counts and the last play are already stored. Panel work is skipped when there is no
		// panel, or when figure 0 is this client sitting as a player.
		if (!panel || (fig == 0 && IsPlayer)) {
			return;
		}
		if (fig == 0) {
			// 旁观者、主持人看 0 号座位：它的出牌和不出像自己的一样放上桌
			panel.ChupaiOrBuchuSucceed(new SChuPaiResult { has_pattern = chupai.has_pattern, pattern = chupai.pattern });
		} else if (pattern != null) {
			panel.OtherChuPai(fig, pattern);
		} else {
			panel.OtherBuChu(fig);
		}
		panel.RefreshLeftPokerCount(fig);
	}

	/// <summary>
	/// 轮到自己出牌：记下这一轮的出牌 Key（出牌请求要带上它）。
	/// </summary>
	public override void ResponseChupaiKey(SChuPaiKey chupaikey) {
		DebugManager.ResponseFunctionDebug("<G.ResponseChupaiKey(key=" + chupaikey.key + ",must=" + chupaikey.must_chupai + ",left_time=" + chupaikey.left_time);
		// The key is stored before the panel prompts for a play, so a play made from that prompt
		// can carry it.
		myChupaiKey = chupaikey.key;
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.PleaseChuPai(chupaikey.must_chupai == 1, chupaikey.left_time);
		}
	}

	/// <summary>
	/// 自己出牌（或不出）的结果：成功时这一手成为上一手牌，自己的牌数减少，游戏面板把牌放上桌；
	/// 牌型不对、不够大各有提示。
	/// </summary>
	public override void ResponseChupaiResult(SChuPaiResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseChupaiResult(result=" + result.result);
		switch (result.result) {
		case CHUPAI_SUCCESS:
			BasePokersPattern pattern = result.has_pattern ? PatternFromProto(result.pattern) : null;
			if (pattern != null) {
				lastChuPai = pattern;
				// The own count drops by the cards played and never goes below zero. With 5 left,
				// a 3-card pattern gives 2 and a 6-card one gives 0.
				leftNoPokersArray[0] = Mathf.Max(0, leftNoPokersArray[0] - pattern.Pokers.Count);
			}
			if (FirstPersonGamePanel.Instance) {
				FirstPersonGamePanel.Instance.ChupaiOrBuchuSucceed(result);
			}
			// Success returns here, so ChuPaiFailed runs only for the failure cases below.
			return;
		case CHUPAI_NOT_MATCH:
			Toast.CreateErrorToast("牌型不对，请重新出牌");
			break;
		case CHUPAI_NOT_LARGER:
			Toast.CreateErrorToast("您的牌不够大");
			break;
		default:
			Toast.CreateUnknownErrorToast(result.result);
			break;
		}
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.ChuPaiFailed();
		}
	}

	/// <summary>
	/// 接风：新的一轮，没有上一手牌。
	/// </summary>
	public override void ResponseJieFeng(BJieFeng jiefeng) {
		DebugManager.ResponseFunctionDebug("<G.ResponseJieFeng(" + jiefeng.jiefeng);
		// Both copies are cleared, so no earlier play remains to be beaten.
		lastChuPai = null;
		Guandan.PokerLogic.Instance.LastChuPai = null;
		Toast.CreateToast(NicknameOfSeat(jiefeng.jiefeng) + "接风");
	}

	/// <summary>
	/// 自己逃跑成功：扣掉赔偿，离开牌桌。
	/// </summary>
	public override void ResponseEscapeResult(SEscapeResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseEscapeResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (result.has_compensation) {
			// compensation is subtracted only when present. The table is left in either case.
			MyInfo.Instance.money -= result.compensation;
			Toast.CreateToast("逃跑扣除" + result.compensation + "金币");
		}
		LeaveTable();
	}

	/// <summary>
	/// 别人逃跑：他的座位空出来。
	/// </summary>
	public override void ResponseEscape(BEscape result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseEscape(seat=" + result.seat + ",compensation=" + result.compensation);
		string who = result.player != null ? result.player.nickname : NicknameOfSeat(result.seat);
		// The own seat is never emptied here. Own escape goes through ResponseEscapeResult and
		// LeaveTable.
		if (IsSeat(result.seat) && result.seat != WindID) {
			windPlayers[result.seat] = null;
		}
		Toast.CreateToast(who + "逃跑了");
		RefreshTablePanels();
	}

	/// <summary>
	/// 暂离只记在自己身上（游戏面板换暂离/恢复按钮）；别人的暂离只记日志。
	/// </summary>
	public override void ResponseTmpLeave(BTempLeave result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseTmpLeave(username=" + result.username + ",leave=" + result.temp_leave_or_not);
		// Another player's temporary leave changes nothing locally.
		if (!IsMe(result.username)) {
			return;
		}
		MyInfo.Instance.isZanli = result.temp_leave_or_not == 1;
		FirstPersonGamePanel.RefreshZanliInterface();
	}

	/// <summary>
	/// 一局结束：下一局的级数，自己赢得的金币，输赢表情；大家要重新准备，回到选座状态。
	/// </summary>
	public override void ResponseRoundEnd(BRoundEnd roundend) {
		DebugManager.ResponseFunctionDebug("<G.ResponseRoundEnd(next1=" + roundend.next_team1_host + ",next2=" + roundend.next_team2_host);
		team1Host = roundend.next_team1_host;
		team2Host = roundend.next_team2_host;
		hostTeam = roundend.host_team;
		string[] usernames = { roundend.username1, roundend.username2, roundend.username3, roundend.username4 };
		int[] scores = { roundend.score1, roundend.score2, roundend.score3, roundend.score4 };
		int[] moneys = { roundend.money1, roundend.money2, roundend.money3, roundend.money4 };
		int mine = -1;
		// Finds which of the four result slots holds this client by username. That slot's money is
		// then added to the own balance.
		for (int i = 0; i < 4; i++) {
			if (IsMe(usernames[i])) {
				mine = i;
			}
		}
		if (mine >= 0) {
			MyInfo.Instance.money += moneys[mine];
		}
		// The table, when sent, is applied before the ready flags are cleared, so the cleared
		// flags are the ones that remain.
		if (roundend.table != null) {
			ApplyTable(roundend.table);
		}
		foreach (PlayerInfo p in windPlayers) {
			if (p != null) {
				p.isReady = false;
			}
		}
		// Cleared directly as well, in case own info is not on any seat.
		MyInfo.Instance.isReady = false;
		ClearRound();
		StateManager.State = new StateManager.WindSubPanel();
		RefreshTablePanels();
		// Drawn last, after the state has gone back to seat choosing and the panels are refreshed.
		ShowRoundEndOnPanel(usernames);
	}

	/// <summary>
	/// 一局结束的输赢表情：usernames 按出完牌的先后（头游在前），头游一方赢；头游和二游是同一方（双上）时，
	/// 另一方被炸黑。然后收起这一局的牌。
	/// </summary>
	private void ShowRoundEndOnPanel(string[] usernames) {
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		if (!panel) {
			return;
		}
		// Only the first two names are used: who finished first and who finished second.
		int first = GetPlayerWindID(usernames[0]);
		int second = GetPlayerWindID(usernames[1]);
		if (first < 0) {
			Debug.LogError("round end: the first one is not seated " + usernames[0]);
			return;
		}
		if (IsPlayer) {
			// Equal seat parity means the same team. For example, the first finisher at seat 2
			// with own seat 0 is a win. Only seated players get a win or loss.
			panel.WinOrLose(first % 2 == WindID % 2);
		}
		// When the second finisher is on the first finisher's side (e.g. seats 2 and 0), the other
		// pair is blackened. A second name with no seat skips this.
		if (second >= 0 && second % 2 == first % 2) {
			panel.ZhaheiEnemies(WindID2FigID(first));
		}
		// Clears the finished round's cards whenever the first finisher is seated.
		panel.CleanUp();
	}

	/// <summary>
	/// 玩家的牌的排列（给主持人和旁观者看）：按座位记下列和选中的牌。
	/// </summary>
	public override void ResponseMCardLayout(MCardLayout layout) {
		DebugManager.ResponseFunctionDebug("<G.ResponseMCardLayout(seat=" + layout.seat);
		if (!IsSeat(layout.seat)) {
			Debug.LogError("card layout of bad seat " + layout.seat);
			return;
		}
		// Stored by seat, not by figure, and kept until ClearRound.
		verticalCardsLayouts[layout.seat] = layout.card_columns;
		chosenCardss[layout.seat] = layout.chosen_cards;
	}
	#endregion

	#region 响应：道具
	public override void ResponseUseCommodityResult(SUseCommodityResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseUseCommodityResult(result=" + result.result + ",cname=" + result.cname);
		_UseItem(result);
	}

	/// <summary>
	/// 购买结果和大厅的一样（金币、货币、道具数），交给大厅处理。
	/// </summary>
	public override void ResponseBuyResult(SBuyResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseBuyResult(result=" + result.result + ",cname=" + result.cname);
		if (HallEventManager.Instance == null) {
			Debug.LogError("no HallEventManager for SBuyResult");
			return;
		}
		HallEventManager.Instance.ResponseBuyResult(result.ToFenmeTo());
	}

	/// <summary>
	/// 道具列表成为全部商品（Commodity.totalDict，按名字）。
	/// </summary>
	public override void ResponseCommodityList(SCommodityList list) {
		DebugManager.ResponseFunctionDebug("<G.ResponseCommodityList(count=" + list.commoditys.Count);
		// The dictionary is rebuilt from scratch. A repeated cname keeps the later entry.
		Commodity.totalDict.Clear();
		foreach (CCommodity c in list.commoditys) {
			Commodity.totalDict[c.cname] = new Commodity(c);
		}
	}

	public override void ResponseMyBagResult(SMyBagResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseMyBagResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		// A missing bag sets the items to null rather than to an empty list.
		MyInfo.Instance.MyBagItems = result.bag != null ? result.bag.items : null;
		BagSubPanel.RefreshInterface();
	}

	/// <summary>
	/// 桌上有人装上或卸下桌面道具（不计数的道具）：他的桌面道具跟着变，游戏面板重画他。
	/// </summary>
	public override void ResponseUseCommodity(BUseCommodity usecom) {
		DebugManager.ResponseFunctionDebug("<G.ResponseUseCommodity(username=" + usecom.username + ",cname=" + usecom.cname + ",use=" + usecom.use_or_not);
		PlayerInfo p = FindInTable(usecom.username);
		Commodity com = Commodity.GetCommodityByName(usecom.cname);
		// Ignored when the person or the item is unknown, or when the item is bought in multiples.
		if (p == null || com == null || com.buy_mode == Commodity.BuyMode.MULTIPLE) {
			return;
		}
		if (usecom.use_or_not == 1) {
			p.deskItem = usecom.cname;
		} else if (p.deskItem == usecom.cname) {
			p.deskItem = string.Empty;
		}
		// Only seated players are redrawn. Presenters and watchers are updated without a redraw.
		int seat = GetPlayerWindID(usecom.username);
		if (seat >= 0) {
			FirstPersonGamePanel.RefreshPlayerInterface(seat);
		}
	}
	#endregion

	#region 响应：裁判（主持人）
	public override void ResponseBTeamName(BTeamName teamName) {
		DebugManager.ResponseFunctionDebug("<G.ResponseBTeamName(team=" + teamName.team + ",name=" + teamName.name);
		// Only teams 1 and 2 are stored, at those same indices of teamNames.
		if (teamName.team != 1 && teamName.team != 2) {
			Debug.LogError("bad team " + teamName.team);
			return;
		}
		teamNames[teamName.team] = teamName.name;
	}

	public override void ResponseMShowStats(BShowStats showStats) {
		DebugManager.ResponseFunctionDebug("<G.ResponseMShowStats(type=" + showStats.type);
		// The latest stats replace the old ones. LeaveTable clears them.
		stats = showStats;
	}

	public override void ResponseResumeGame(BResumeGame result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseResumeGame");
		isPaused = false;
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.HidePauseMask();
		}
	}

	public override void ResponsePauseGame(BPauseGame result) {
		DebugManager.ResponseFunctionDebug("<G.ResponsePauseGame");
		isPaused = true;
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.ShowPauseMask();
		}
	}

	/// <summary>
	/// 服务器要重新灌牌局数据：这一局的牌面先清空，等随后的消息把它补回来。
	/// </summary>
	public override void ResponseBRecoverData(BRecoverData data) {
		DebugManager.ResponseFunctionDebug("<G.ResponseBRecoverData");
		// The panel is cleaned too, so no cards from the cleared round stay on screen.
		ClearRound();
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.CleanUp();
		}
	}

	/// <summary>
	/// 比赛结束：照最后的桌子摆好，局数归零，回到选座状态。
	/// </summary>
	public override void ResponseEndGame(BEndGame result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseEndGame");
		// The table is optional. Seats stay as they were when it is missing.
		if (result.has_table && result.table != null) {
			ApplyTable(result.table);
		}
		noRound = 0;
		ClearRound();
		isPaused = false;
		StateManager.State = new StateManager.WindSubPanel();
		Toast.CreateToast("比赛结束");
		RefreshTablePanels();
	}
	#endregion

	#region 响应：心跳、插件、其他
	public override void ResponseAnyMessage() {
		// Uses real time since startup, which Unity keeps counting regardless of Time.timeScale.
		lastResponseTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 服务器的心跳请求：带着同一个时间戳回应。
	/// </summary>
	public override void ResponseHBReq(SHBReq result) {
		DebugManager.HeartBeatDebug("<G.ResponseHBReq:" + result.timestamp);
		// The reply carries the server's timestamp unchanged.
		RequestHBRes(new UHBRes(result.timestamp));
	}

	public override void ResponseHBRes(UHBRes result) {
		DebugManager.HeartBeatDebug("<G.ResponseHBRes:" + result.timestamp);
	}

	public override void ResponsePokerPeeperResult(SPokerPeeperResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponsePokerPeeperResult(result=" + result.result + ",seat=" + result.seat);
		// A success that names no seat is treated as an error as well.
		if (!IsOK(result.result) || !result.has_seat) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.PeeperShown(WindID2FigID(result.seat), result.pokers);
		}
	}

	public override void ResponseClosePokerPeeperResult(SClosePokerPeeperResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseClosePokerPeeperResult(result=" + result.result + ",seat=" + result.seat);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		if (FirstPersonGamePanel.Instance) {
			FirstPersonGamePanel.Instance.PeeperClosed(WindID2FigID(result.seat));
		}
	}

	public override void ResponsePokerRecoderResult(SPokerRecorderResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponsePokerRecoderResult(result=" + result.result + ",counts=" + result.left_count.Count);
		// Only failures show anything. The counts in a successful reply are not stored here.
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
		}
	}

	public override void ResponseClosePokerRecoderResult(SClosePokerRecorderResult result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseClosePokerRecoderResult(result=" + result.result);
		if (!IsOK(result.result)) {
			Toast.CreateUnknownErrorToast(result.result);
		}
	}

	/// <summary>
	/// 收到礼包：礼物面板里出现一个礼盒，打开后物品记进背包，金币、经验、钻石在收取时加到自己身上。
	/// </summary>
	public override void ResponseGift(SGift result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseGift(result=" + result.result);
		// A result without a gift is shown as an error with the same result code.
		if (!IsOK(result.result) || !result.has_gift || result.gift == null) {
			Toast.CreateUnknownErrorToast(result.result);
			return;
		}
		GiftPanel.ShowAGift(result.gift);
	}

	/// <summary>
	/// 处罚：扣金币（和经验），告诉自己原因。
	/// </summary>
	public override void ResponsePunish(SPunish result) {
		DebugManager.ResponseFunctionDebug("<G.ResponsePunish(reason=" + result.reason + ",money=" + result.money);
		// Money is always subtracted. Experience is subtracted only when the message includes it.
		MyInfo.Instance.money -= result.money;
		if (result.has_exp) {
			MyInfo.Instance.exp -= result.exp;
		}
		Toast.CreateErrorToast(result.reason);
	}

	/// <summary>
	/// 服务器驳回请求时的提示；type 不为 0 是错误提示。
	/// </summary>
	public override void ResponseToast(SToast result) {
		DebugManager.ResponseFunctionDebug("<G.ResponseToast(type=" + result.type + ",toast=" + result.toast);
		// A type other than 0 shows as an error toast.
		Toast.CreateToast(result.toast, result.type != 0);
	}

	public override void ResponseCanNotConnectToServer() {
		DebugManager.ResponseFunctionDebug("<G.ResponseCanNotConnectToServer");
		Toast.CreateErrorToast("无法连接游戏服务器，请检查网络");
	}

	/// <summary>
	/// 与游戏服务器断开：在牌桌上的就离开牌桌回到大厅。
	/// </summary>
	public override void ResponseDisConnectToServer() {
		DebugManager.ResponseFunctionDebug("<G.ResponseDisConnectToServer");
		// The table is left only when the state says the client is in the game server. The toast
		// shows in every case.
		if (StateManager.IsInGServer) {
			LeaveTable();
		}
		Toast.CreateErrorToast("与游戏服务器断开连接");
	}
	#endregion
}
