/*
 * Tests GameEventManager and the table UI against the game server reached through `game`, with the
 * `hall` and `chat` handles also in use. Its helpers are shared by the other in-game and chat
 * tests. SitDown logs in and joins table 101 as a player. MyTable and TableWithWang build CTable
 * messages by field number, and PushTable or Push broadcast them to every client. Flush uses a
 * heartbeat round trip as a barrier. Tests wait on state with Until instead of fixed delays, and
 * they check what the server received through `Got` and `Last`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Stopwatch = System.Diagnostics.Stopwatch;
using UnityEngine;
using Xunit;
using Proto.GUCmd;
using Proto.Model;
using Servers;

/// <summary>The game manager and the table (seats, ladder, kick, items), over the stand-in game server.</summary>
public class GameTests : SceneTest
{
	// Until, Flush, Push, LastToast, SitDown and the table's helpers serve the in-game and chat tests too (using static).
	static void Click(Component button) { button.SendMessage("OnClick"); }
	/// <summary>
	/// Counts the messages of type T the game server has received so far.
	/// </summary>
	static int Got<T>() { return game.Received.OfType<T>().Count(); }
	/// <summary>
	/// The newest received message of type T. It throws if there is none.
	/// </summary>
	static T Last<T>() { return game.Received.OfType<T>().Last(); }

	/// <summary>Everything sent before has reached the server once a request made now has.</summary>
	internal static void Flush()
	{
		// Requests sent earlier travel the same connection ahead of this heartbeat. Once the
		// server's UHBRes count grows, they have arrived. The final step lets the UI apply any
		// answers.
		int n = Got<UHBRes>();
		GameEventManager.Instance.RequestHBRes(new UHBRes(0));
		Until(() => Got<UHBRes>() > n);
		FrameLoop.Step(0.02f);
	}

	/// <summary>
	/// Goes to every connected client, not only to this one.
	/// </summary>
	internal static void Push(CmdType type, MessageWriter m) { game.PushToAll(type, m.GetData()); }

	/// <summary>
	/// A CUser body: field 1 is the username and field 2 the nickname.
	/// </summary>
	internal static byte[] User(string name, string nick = null) { return new MessageWriter().Str(1, name).Str(2, nick).GetData(); }

	/// <summary>Logged in by the start (hall, game and chat), seated at table 101 in seat 0.</summary>
	internal static void SitDown()
	{
		HallTests.LogIn();
		// Joining with 1 takes a seat as a player. The watch test later uses 2.
		GameEventManager.Instance.RequestChooseTable(new UChooseTable(101, 1));
		Until(() => StateManager.State is StateManager.WindSubPanel);
	}

	/// <summary>Table 101 of the room, me in seat 0; CTable fields 7 to 9 seat others, 15 is the audience.</summary>
	internal static MessageWriter MyTable(long room = 1)
	{
		// Field 1 is the room, field 2 the table id, and field 6 puts me in seat 0.
		return new MessageWriter().Long(1, room).Long(2, 101).Msg(6, User(MyInfo.Username));
	}

	/// <summary>My table with 老王 (level 3, 3 won, 1 lost, 1 escaped, score 66, ready) in seat 2.</summary>
	static MessageWriter TableWithWang(long room = 1)
	{
		// The shown rates follow from these counts: 3 won of 4 decided is 75%, and 1 escape in 5
		// games is 20%.
		return MyTable(room).Msg(8, new MessageWriter().Str(1, "wang").Str(2, "老王").Str(4, "常胜").Int(5, 3).Int(10, 3).Int(11, 1).Int(12, 1).Int(13, 1).Int(15, 66).GetData());
	}

	/// <summary>
	/// A table change carries the whole CTable in field 1, so every push replaces the table's full
	/// state.
	/// </summary>
	internal static void PushTable(MessageWriter table) { Push(CmdType.B_TABLE_CHANGED, new MessageWriter().Msg(1, table.GetData())); }

	internal static void LeaveTable()
	{
		GameEventManager.Instance.RequestLeaveTable(new ULeaveTable());
		Until(() => StateManager.State is StateManager.Hall);
	}

	/// <summary>The server starts a round (both teams on level 3) with this hand.</summary>
	internal static void StartRound(params byte[] hand)
	{
		// Fields 1 and 2 put both teams on level 3, and field 4 is the hand. The wait confirms the
		// state switch.
		Push(CmdType.S_START_ROUND, new MessageWriter().Int(1, 3).Int(2, 3).Int(3, 1).Msg(4, hand));
		Until(() => StateManager.State is StateManager.Playing);
	}

	[Fact]
	public void SeatsShowTheirPlayersAndTheirButtonsSendTheRequests()
	{
		SitDown();	// the start logged in to the game server after the hall; the table seats me in the login's room
		Assert.Equal(MyInfo.Username, Last<ULogin>().username);
		WindSubPanel panel = WindSubPanel.Instance;
		WindIcon wang = panel.windArray[2], empty = panel.windArray[1], mine = panel.windArray[0];
		Assert.Equal(new object[] { 0, CharacterType.Player, MyInfo.Nickname, "新手房" },
			new object[] { MyInfo.WindID, GameEventManager.Character, mine.frmNickname.lblNickname.text, MyInfo.RoomInfo.room_name });
		PushTable(TableWithWang());
		Until(() => wang.frmNickname.lblNickname.text == "老王");
		// All six seat labels are compared at once.
		Assert.Equal(new[] { "3级", "熟手", "75%", "20%", "逃跑率", "常胜" },
			new[] { wang.lblLevel.text, wang.lblChenghao.text, wang.winRateLabel.text, wang.escapeRateLabel.text, wang.sprCover3Label.spriteName, wang.lblDescription.text });
		FrameLoop.Run(1.2f);
		Assert.Equal(0f, wang.readySprite.tweenFactor);	// ready plays the sign back, not ready forward
		Assert.Equal(1f, empty.readySprite.tweenFactor);
		Assert.Equal("", empty.frmNickname.lblNickname.text);
		Assert.Equal("", empty.winRateLabel.text);
		// Kicking and clicking my own seat are disabled, while the seat-2 player can be kicked.
		Assert.False(mine.btnKick.isEnabled);
		Assert.False(mine.GetComponent<UIButton>().isEnabled);
		Assert.True(wang.btnKick.isEnabled);

		PushTable(TableWithWang(3));	// a race room shows the ladder score
		// A race room shows the score in the escape-rate label.
		Until(() => wang.escapeRateLabel.text == "66");
		Assert.Equal("积分", wang.sprCover3Label.spriteName);

		// Clicking a seat opens its info. The kick closes it, the server's broadcast empties the
		// seat, and the request carried seat 2.
		Click(wang);
		Assert.True(wang.windInfoTra.gameObject.activeSelf);
		Click(wang.btnKick);
		Assert.False(wang.windInfoTra.gameObject.activeSelf);
		Until(() => GameEventManager.windPlayers[2] == null);	// the kick broadcast empties the seat
		Assert.Equal(2, Last<UKickOut>().seat);

		GameEventManager.Instance.RequestChooseTable(new UChooseTable(101, 2));	// watching: only players may take a seat
		Until(() => GameEventManager.IsWatcher);
		Click(empty);
		// Flush makes sure a UChooseSeat is not just still on its way before its absence is
		// checked.
		Flush();
		Assert.Equal(0, Got<UChooseSeat>());
		GameEventManager.Instance.RequestChooseTable(new UChooseTable(101, 1));
		Until(() => GameEventManager.IsPlayer);
		Click(empty);
		// The seat change moves me from seat 0 to seat 1 and vacates seat 0.
		Until(() => MyInfo.WindID == 1);
		Assert.Null(GameEventManager.windPlayers[0]);
		Assert.Equal(MyInfo.Nickname, empty.frmNickname.lblNickname.text);
	}

	[Fact]
	public void TableResponsesUpdateTheSeatsAndTheSeatPanel()
	{
		SitDown();
		WindSubPanel panel = WindSubPanel.Instance;
		Assert.True(panel.btnReady.activeSelf);
		// The table result seats the player in seat 2. The broadcasts then move them to seat 3,
		// with a ready value of 0.
		Push(CmdType.S_SHOW_TABLE_RESULT, new MessageWriter().Int(1, 0).Msg(2, TableWithWang().GetData()));
		Push(CmdType.B_PLAYER_CHOOSE_SEAT, new MessageWriter().Str(1, "wang").Int(2, 3));
		Push(CmdType.B_USER_READY, new MessageWriter().Int(1, 3).Int(2, 0));
		Until(() => panel.windArray[3].playerInfo != null && !panel.windArray[3].playerInfo.isReady);
		Assert.Null(GameEventManager.windPlayers[2]);
		Assert.Equal("老王", panel.windArray[3].frmNickname.lblNickname.text);

		Click(panel.btnReady.transform);	// answered with BUserReady for my seat
		Until(() => MyInfo.Instance.isReady);
		Assert.True(panel.btnCancelReady.activeSelf);
		Assert.False(panel.btnReady.activeSelf);
		Assert.False(panel.windArray[1].GetComponent<UIButton>().isEnabled);	// no seat change once ready

		// The table then gains a watcher while the seat-3 player is kicked. That leaves me and the
		// watcher.
		Push(CmdType.B_TABLE_IN_OUT, new MessageWriter().Int(1, 1).Long(2, 101).Int(3, 3).Msg(4, User("kan", "看客")));
		Push(CmdType.B_KICK_OUT, new MessageWriter().Int(1, 3).Str(2, "wang"));
		Until(() => GameEventManager.windPlayers[3] == null && GameEventManager.watchers.Count == 1);
		Assert.Equal(new[] { MyInfo.Username, "kan" }, GameEventManager.GetInTableUsernames());

		long money = MyInfo.Instance.money;
		StartRound(53);
		Push(CmdType.B_ROUND_END, new MessageWriter().Str(1, MyInfo.Username).Int(5, 4).Int(6, 3).Int(7, 2).Int(8, 2).Int(12, 100));
		Until(() => StateManager.State is StateManager.WindSubPanel);
		Assert.Equal(money + 100, MyInfo.Instance.money);
		Assert.Equal(PokerNumType.P4, GameEventManager.Instance.team1Host);
		Assert.Equal(PokerNumType.P3, GameEventManager.HostNum);	// team 2 on level, we are team 1
		Assert.False(MyInfo.Instance.isReady);
		Assert.True(panel.btnReady.activeSelf);

		Push(CmdType.B_KICK_OUT, new MessageWriter().Int(1, 0).Str(2, MyInfo.Username));	// kicked myself
		Until(() => StateManager.State is StateManager.Hall);
		// A table id of -1 means no table.
		Assert.Equal(-1, MyInfo.TableID);
		Assert.Empty(GameEventManager.GetInTableUsernames());
		Assert.Equal("您被踢出了牌桌", LastToast());
	}

	[Fact]
	public void RefusedKickOpensTheHintWhoseButtonsOpenTheExchangeOrBuyAKickCard()
	{
		SitDown();
		// Kick result 3 opens the hint panel.
		Push(CmdType.S_KICK_OUT_RESULT, new MessageWriter().Int(1, 3));
		Until(() => KickFailHintPanel.HasInstance);	// from its prefab in the start scene's Resources
		Click(KickFailHintPanel.Instance.transform.Find("Button-BuyVip"));
		// The VIP button opens the exchange on the VIP product and closes the hint.
		Assert.Equal(ExchangePanel.Common2VipExchangeProduct, ExchangePanel.Instance.product);
		Assert.Equal("VIP", ExchangePanel.Instance.lblProductName.text);
		Until(() => !KickFailHintPanel.HasInstance);

		// Reopens the hint to try its second button.
		KickFailHintPanel.Load();
		int kickCards = MyInfo.Instance.GetItemCount("kickCard");
		Click(KickFailHintPanel.Instance.transform.Find("Button-BuyKickCard"));
		Until(() => MyInfo.Instance.GetItemCount("kickCard") == kickCards + 1);
		UBuyCommodity buy = Last<UBuyCommodity>();
		// The request buys one kick card, with a time unit of 1 and currency type 0. The hint
		// closes, and the analytics event is recorded.
		Assert.Equal(new object[] { "kickCard", 1, 1, 0 }, new object[] { buy.cname, buy.count, buy.time_unit, buy.currency_type });
		Assert.False(KickFailHintPanel.HasInstance);
		Assert.Contains("kick_click_chongzhivip", MobclickAgent.Events);
	}

	[Fact]
	public void LadderShowsMyRoomAndTheBoardMatchesAndAMatchBringsMeToTheTable()
	{
		HallTests.LogIn();
		TiantiSubPanel t = TiantiSubPanel.Instance;
		Transform board = t.transform.Find("Board");
		// Rows are 30 apart, from 150 at row 0 down to 150 - 10 × 30 = -150 at row 10.
		Assert.Equal(new[] { 150f, 120f, -150f }, new[] { 0, 1, 10 }.Select(i => board.Find("Label-Score " + i).localPosition.y));
		Assert.Equal(100f, board.Find("Label-Score 0").localPosition.x);
		// Ranks are shown 1-based, so row 10 reads "11".
		Assert.Equal("11", board.Find("Label-Rank 10").GetComponent<UILabel>().text);
		GameEventManager.Instance.RequestLadderInfo(new ULadderInfo(10));
		UILabel name2 = board.Find("Label-Name 2").GetComponent<UILabel>(), name3 = board.Find("Label-Name 3").GetComponent<UILabel>();
		// A stale value that the reply must clear, showing that rows without data are emptied.
		name3.text = "old";
		Until(() => name2.text == "小李飞刀");
		Assert.Equal("640", board.Find("Label-Score 2").GetComponent<UILabel>().text);
		Assert.Equal("", name3.text);
		Assert.Equal(new[] { "2", "我的天梯积分", "120", "37" }, new[] { t.lblRoomDispID.text, t.lblScoreName.text, t.lblMyScore.text, t.lblMyRank.text });	// room 1 shows as 2

		Click(t.btnKuaisupipei.transform);
		// While matching, the back button is disabled, the start button gives way to the stop
		// button, and the animation runs.
		Assert.False(t.fanhuiBtn.isEnabled);
		Assert.True(t.btnZhongzhipipei.activeSelf && !t.btnKuaisupipei.activeSelf);
		Assert.True(TiantiPipeiAnimation.Instance != null);
		Click(t.btnZhongzhipipei.transform);
		Until(() => t.fanhuiBtn.isEnabled);	// the cancel result restores the buttons
		Assert.True(t.btnKuaisupipei.activeSelf && !t.btnZhongzhipipei.activeSelf);
		Assert.True(TiantiPipeiAnimation.Instance == null);
		Click(t.btnKuaisupipei.transform);
		// The match result seats me at table 101 in the race room and ends the animation.
		Push(CmdType.S_MATCH_RESULT, new MessageWriter().Int(1, 0).Msg(2, TableWithWang(3).GetData()));
		Until(() => StateManager.State is StateManager.WindSubPanel);
		Assert.Equal(new object[] { 101L, 0, 7, true }, new object[] { MyInfo.TableID, MyInfo.WindID, MyInfo.RoomInfo.race_id, t.fanhuiBtn.isEnabled });
		Assert.True(TiantiPipeiAnimation.Instance == null);
		// Two match requests and one cancel were sent.
		Assert.Equal(2, Got<UMatch>());
		Assert.Equal(1, Got<UCancelMatch>());

		// The back button leaves the room. The wait covers both the hall request and the cleared
		// RoomInfo.
		Click(t.fanhuiBtn);
		Until(() => hall.Received.OfType<Proto.FenmeTo.ULeaveRoom>().Any() && MyInfo.RoomInfo == null);
		t.Reset();	// no race without a room
		Assert.False(t.padMyScore.activeSelf || t.padMyRank.activeSelf);
		Assert.Equal(211f, t.lblRoomDescrp.transform.localPosition.y);
	}

	[Fact]
	public void UsingAnItemUpdatesTheBagAndEachErrorHasItsToast()
	{
		SitDown();
		StorePanel.Load(StorePanel.StateType.InGame, StorePanel.SubPanelName.Bag);	// the bag tab asks the hall for the bag
		// Waits until the hall's bag reply has been logged before reading the tab.
		Until(() => Debug.Entries.Exists(e => e.message.StartsWith("<H.ResponseMyBagResult")));
		Assert.Equal("3", BagSubPanel.Instance.FindItemFrame("expCard").lblCount.text);
		GameEventManager.Instance.RequestCommoditylist(new UCommodityList());
		GameEventManager.Instance.RequestMyBag(new UMyBag());
		Until(() => MyInfo.Instance.FindMyBagItem("deskTea") >= 0);
		Assert.True(Commodity.GetCommodityByName("expCard").CanUseInStore);
		Assert.False(Commodity.GetCommodityByName("speaker").CanUseInStore);

		// This count is only local and is overridden. The server's 3 less 1 gives the 2 checked
		// below.
		MyInfo.Instance.SetItemCount("expCard", 9);
		int userInfos = hall.Received.OfType<Proto.FenmeTo.UUserInfo>().Count();
		GameEventManager.Instance.RequestUseCommodity(new UUseCommodity("expCard", 1, 1));	// one of the account's three
		Until(() => MyInfo.Instance.GetItemCount("expCard") == 2);
		Assert.Equal("2", BagSubPanel.Instance.FindItemFrame("expCard").lblCount.text);	// the open tab is redrawn
		Until(() => hall.Received.OfType<Proto.FenmeTo.UUserInfo>().Count() == userInfos + 1);	// usable in the store: refetch

		// Desk items are equipped, not spent: each keeps its count, one equipped per type, and the stand-in's bag agrees.
		GameEventManager.Instance.RequestUseCommodity(new UUseCommodity("deskCoffee", 1, 1));
		GameEventManager.Instance.RequestUseCommodity(new UUseCommodity("deskTea", 1, 1));
		CBagItem tea = MyInfo.Instance.MyBagItems[MyInfo.Instance.FindMyBagItem("deskTea")];
		CBagItem coffee = MyInfo.Instance.MyBagItems[MyInfo.Instance.FindMyBagItem("deskCoffee")];
		Until(() => tea.state == 1);
		// Equipping tea unequipped coffee of the same type. Both counts stay 1.
		Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { coffee.count, coffee.state, tea.count, tea.state });
		List<CBagItem> mine = MyInfo.Instance.MyBagItems;
		GameEventManager.Instance.RequestMyBag(new UMyBag());
		// Waits for a new list object, not for changes to the old one.
		Until(() => MyInfo.Instance.MyBagItems != mine);
		tea = MyInfo.Instance.MyBagItems[MyInfo.Instance.FindMyBagItem("deskTea")];
		coffee = MyInfo.Instance.MyBagItems[MyInfo.Instance.FindMyBagItem("deskCoffee")];
		Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { coffee.count, coffee.state, tea.count, tea.state });

		var errors = new Dictionary<int, string> { { 5, "物品已经装备了！" }, { 6, "物品已经卸下了" }, { 4, "物品数量不够" },
			{ 3, "您不拥有此物品" }, { 7, "物品已经过期" }, { 8, "不需要使用此物品" } };
		// Each error code of the use result brings its own toast. Every code is awaited in turn.
		foreach (var e in errors)
		{
			Push(CmdType.S_USE_COMMODITY_RESULT, new MessageWriter().Int(1, e.Key).Str(2, "deskTea"));
			Until(() => LastToast() == e.Value);
		}
		// An unknown item name only logs an error, and tea's state is unchanged.
		Push(CmdType.S_USE_COMMODITY_RESULT, new MessageWriter().Int(1, 0).Str(2, "nothing"));
		Until(() => Debug.Errors.Any(x => x.Contains("can't find item nothing")));
		Assert.Equal(1, tea.state);
	}

	[Fact]
	public void DebuggingManagerAnswersLocally()
	{
		SitDown();
		// Shuts the connected manager down and puts in one that answers locally. The final check
		// shows no UReady reached the server.
		GameEventManager.Instance.RequestShutDown();
		GameEventManager.Instance = new ForUpperGameEventMgr();
		GameEventManager.Instance.RequestReady(new UReady(1));
		Assert.True(GameEventManager.windPlayers[0].isReady);

		GameEventManager.Instance.RequestChuPai(new UChuPai("k", new CPokerPattern(2, new List<byte> { 7, 20 })));
		// Pattern 2 with cards 7 and 20 becomes a Guandan.AA play.
		Assert.IsType<Guandan.AA>(GameEventManager.Instance.lastChuPai);
		Assert.Equal(new byte[] { 7, 20 }, GameEventManager.Instance.lastChuPai.Pokers.Select(p => p.pokerID));

		GameEventManager.Instance.RequestTmpLeave(new UTempLeave(1));
		Assert.True(MyInfo.Instance.isZanli);

		GameEventManager.Instance.RequestJudgeShowStats(new JShowStats(4));
		Assert.Null(GameEventManager.Instance.stats);
		// Without the presenter role the stats request is refused with a logged error, and stats
		// stay null.
		Assert.Contains("只有主持人可以发送该请求！", Debug.Errors.Last());
		GameEventManager.Character = CharacterType.Presenter;	// no server seats a judge here
		GameEventManager.Instance.RequestJudgeShowStats(new JShowStats(4));
		Assert.Equal(4, GameEventManager.Instance.stats.type);
		Assert.Empty(game.Received.OfType<UReady>());
	}

	[Fact]
	public void SidePanelTurnsAwayInTheSeatPanelAndBack()
	{
		SitDown();
		Transform side = HallScene.Lobby.transform.parent;	// the start scene's side panel
		// With 0.02 s steps the side panel has not turned after 0.08 s. It reaches 90° by 0.58 s
		// and turns back after leaving.
		FrameLoop.Run(0.08f, 0.02f);
		Assert.Equal(0f, side.localEulerAngles.y);
		FrameLoop.Run(0.5f, 0.02f);
		Assert.Equal(90f, side.localEulerAngles.y, 2);
		LeaveTable();
		FrameLoop.Run(0.5f, 0.02f);
		Assert.Equal(0f, side.localEulerAngles.y, 2);
	}

	[Fact]
	public void TableLookups()
	{
		// No server is used here. The table state is built by hand around a player in seat 1.
		MyInfo.Instance = new MyInfo(new CUser { has_username = true, username = "me" }, "");
		UIManager ui = new GameObject("UI").AddComponent<UIManager>();
		GameEventManager.Character = CharacterType.Player;
		MyInfo.Instance.windID = 1;
		// A presenter with the same username as a seated player, to show which one a lookup
		// prefers.
		PlayerInfo a = new PlayerInfo { username = "a" }, dupPresenter = new PlayerInfo { username = "a" };
		GameEventManager.windPlayers[1] = MyInfo.Instance;
		GameEventManager.windPlayers[3] = a;
		GameEventManager.presenters.Add(dupPresenter);
		GameEventManager.presenters.Add(new PlayerInfo { username = "judge" });
		GameEventManager.watchers.Add(new PlayerInfo { username = "w" });
		GameEventManager m = GameEventManager.Instance;
		m.team1Host = PokerNumType.P5; m.team2Host = PokerNumType.P9;

		Assert.Same(a, GameEventManager.GetPlayerByUsername("a"));	// seats before presenters
		Assert.Equal("w", GameEventManager.GetPlayerByUsername("w").username);
		Assert.Null(GameEventManager.GetPlayerByUsername("nobody"));
		// A failed lookup returns null and logs an error that names the user.
		Assert.Contains("nobody", Debug.Errors.Last());
		// Seats in index order come first, then presenters, then watchers. Duplicate names are
		// kept.
		Assert.Equal(new[] { "me", "a", "a", "judge", "w" }, GameEventManager.GetInTableUsernames());
		// Only the seated "a" is returned. Presenters and watchers are left out.
		Assert.Equal(new[] { "a" }, GameEventManager.GetInTableUsernamesWithoutMe());
		Assert.Equal(3, GameEventManager.GetPlayerWindID("a"));
		// Anyone without a seat gets -1.
		Assert.Equal(-1, GameEventManager.GetPlayerWindID("judge"));

		Assert.Equal(PokerNumType.P9, GameEventManager.OurHostNum);	// seat 1 plays for team 2
		Assert.Equal(PokerNumType.P5, GameEventManager.TheirHostNum);
		// `hosts` is lazy, so each SetHostTeam runs inside ToArray just before its tuple is read.
		// Team 2 is ours, team 1 theirs, and 0 is none, with HostNum P5.
		var hosts = new[] { 2, 1, 0 }.Select(team => { SetHostTeam(m, team); return Tuple.Create(GameEventManager.WhoseHost, GameEventManager.HostNum); });
		Assert.Equal(new[] { Tuple.Create(GameEventManager.OUR_HOST, PokerNumType.P9), Tuple.Create(GameEventManager.THEIR_HOST, PokerNumType.P5),
			Tuple.Create(GameEventManager.NONE_HOST, PokerNumType.P5) }, hosts.ToArray());

		// For my seat 1, each seat maps to (seat - 1 + 4) % 4: 0→3, 1→0, 2→1, 3→2. FigID2WindID
		// reverses it, so 0 gives 1.
		Assert.Equal(new[] { 3, 0, 1, 2 }, Enumerable.Range(0, 4).Select(GameEventManager.WindID2FigID));
		Assert.Equal(1, GameEventManager.FigID2WindID(0));
		GameEventManager.Character = CharacterType.Watcher;	// a spectator looks from seat 0
		// A watcher gets the identity mapping.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(GameEventManager.WindID2FigID));
		Assert.Equal(2, GameEventManager.FigID2WindID(2));
	}

	/// <summary>The team on level comes from the server: SHostInfo sets it.</summary>
	static void SetHostTeam(GameEventManager m, int team)
	{
		// Passes the current host levels back, so only host_team changes.
		m.ResponseHostInfo(new SHostInfo { team1_host = m.team1Host, team2_host = m.team2Host, host_team = team });
	}

	[Fact]
	public void RoundPlaysAndConnectionFaults()
	{
		SitDown();
		// Field 9 sets the round number to 2.
		Push(CmdType.S_START_ROUND, new MessageWriter().Int(1, 3).Int(2, 3).Int(3, 1).Msg(4, new byte[] { 53, 1, 20, 5 }).Int(9, 2));
		Until(() => StateManager.State is StateManager.Playing);
		Assert.Equal(new byte[] { 5, 20, 1, 53 }, GameEventManager.MyPokers.Select(p => p.pokerID));	// 7, 9, the level 3, the joker
		// Seat 2 starts with 27 cards.
		Assert.Equal(27, GameEventManager.Instance.leftNoPokersArray[2]);
		Assert.Equal(2, GameEventManager.Instance.noRound);

		Push(CmdType.S_CHU_PAI_KEY, new MessageWriter().Str(1, "key7").Int(2, 20).Int(3, 1));
		Until(() => GameEventManager.Instance.myChupaiKey == "key7");
		// The play must use the key the server just sent.
		GameEventManager.Instance.RequestChuPai(new UChuPai("key7", new CPokerPattern(1, new List<byte> { 1 })));
		Until(() => GameEventManager.Instance.lastChuPai != null);
		Assert.Equal("key7", Last<UChuPai>().key);
		// My count goes from 27 to 26 after playing one card.
		Assert.Equal(26, GameEventManager.Instance.leftNoPokersArray[0]);

		// An empty pattern from seat 1 is a pass that leaves it 25 cards. The result code 2 then
		// brings a toast.
		Push(CmdType.B_CHU_PAI, new MessageWriter().Int(1, 1).Msg(2, new CPokerPattern(0, new List<byte>()).GetData()).Int(3, 25));
		Push(CmdType.S_CHU_PAI_RESULT, new MessageWriter().Int(1, 2));
		Until(() => LastToast() == "您的牌不够大");
		Assert.Equal(25, GameEventManager.Instance.leftNoPokersArray[1]);
		Assert.IsType<Guandan.A>(GameEventManager.Instance.lastChuPai);	// a pass keeps the last play
		Push(CmdType.S_CHU_PAI_RESULT, new MessageWriter().Int(1, 1));
		Until(() => LastToast() == "牌型不对，请重新出牌");

		Push(CmdType.S_HB_REQ, new MessageWriter().Long(1, 123456789L));
		Until(() => game.Received.OfType<UHBRes>().Any(h => h.timestamp == 123456789L));
		// An unknown command type logs an error with its number.
		game.PushToAll((CmdType)999, new byte[0]);
		Until(() => Debug.Errors.Any(e => e.Contains("游戏收到未知消息类型:999")));

		Push(CmdType.B_PAUSE_GAME, new MessageWriter());
		Until(() => GameEventManager.IsPaused);
		// Stopping the server while paused sends the client back to the hall with a toast. It
		// empties the hand, clears the pause and the role.
		game.Stop();
		Until(() => StateManager.State is StateManager.Hall);
		Assert.Equal("与游戏服务器断开连接", LastToast());
		Assert.Empty(GameEventManager.MyPokers);
		Assert.False(GameEventManager.IsPaused);
		Assert.Equal(CharacterType.None, GameEventManager.Character);
	}

	[Fact]
	public void RoomTableListFollowsTheServer()
	{
		SitDown();
		GameEventManager.Instance.RequestShowRoom(new UShowRoom());
		// The room reply lists three tables.
		Until(() => GameEventManager.TotalTableInfoList.Count == 3);
		Assert.Equal(new long[] { 101, 102, 103 }, GameEventManager.TotalTableInfoList.Select(t => t.tableID));
		Assert.Equal(2, GameEventManager.GetTableIndexByID(103));
		// An unknown table id gives null.
		Assert.Null(GameEventManager.GetTableInfoByID(999));

		// Another table's change joins the list; who enters another table is not ours to seat.
		Push(CmdType.B_TABLE_CHANGED, new MessageWriter().Msg(1, new MessageWriter().Long(2, 104).Msg(6, User("x")).GetData()));
		Push(CmdType.B_TABLE_IN_OUT, new MessageWriter().Int(1, 1).Long(2, 104).Int(3, 2).Msg(4, User("y")));
		Push(CmdType.S_SHOW_ROOM, new MessageWriter().Int(1, 3));
		// Room error 3 shows the unknown-error toast with the enum name.
		Until(() => LastToast() == "错误:3---COMMODITY_USER_NOT_HAVE");
		// Table 104 was added, but the user who entered it did not join our table.
		Assert.Equal(4, GameEventManager.TotalTableInfoList.Count);
		Assert.Equal(new[] { MyInfo.Username }, GameEventManager.GetInTableUsernames());

		LeaveTable();
		Assert.Equal(3, GameEventManager.TotalTableInfoList.Count);
		Assert.Equal(-1, MyInfo.WindID);
		Assert.False(GameEventManager.IsPlayer);
	}
}
