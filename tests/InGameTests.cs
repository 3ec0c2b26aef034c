/*
 * Tests the player's in-game panel through whole rounds. Deal sits down at a table and pushes a
 * round start with a chosen hand. Each test then pushes server commands, clicks cards and buttons
 * by sending OnClick, or presses mouse keys, and checks both the panel's widgets and the commands
 * the game server received. Cards are written in the text form that CardRulesTests.Cards parses,
 * and every message is built field by field with MessageWriter. Pushes take effect over frames, so
 * checks follow Until or FrameLoop.Run, and animations are run out before positions or the card
 * pool are read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Proto.GUCmd;
using Servers;
using static GameTests;	// Flush, Push, SitDown

/// <summary>The player's panel in a round, driven by the stand-in game server through the real
/// game manager. Me in seat 0 (figures equal seats), 老王 opposite in seat 2; level 5 unless said.</summary>
public class InGameTests : SceneTest
{
	static FirstPersonGamePanel P { get { return FirstPersonGamePanel.Instance; } }
	static MagicianCardLayout Hand { get { return P.myCardLayout; } }

	/// <summary>
	/// Commands the game server has received, filtered by type and kept in arrival order; tests
	/// index into the result, for example [1] for the second play.
	/// </summary>
	static T[] Got<T>() { return game.Received.OfType<T>().ToArray(); }

	static MessageWriter Msg() { return new MessageWriter(); }

	/// <summary>
	/// Card text becomes pokerID bytes in the written order, which matters wherever the bytes sent
	/// are compared with Assert.Equal.
	/// </summary>
	static byte[] Ids(string hand) { return CardRulesTests.Cards(hand).Select(p => p.pokerID).ToArray(); }

	static byte Id(string card) { return Ids(card)[0]; }

	/// <summary>
	/// Type goes in field 1 and the card ids in field 2; a null hand gives an empty card list,
	/// which is how a pass is written.
	/// </summary>
	static byte[] Pattern(int type, string hand) { return Msg().Int(1, type).Msg(2, hand == null ? new byte[0] : Ids(hand)).GetData(); }

	static void Click(string card) { Hand.GetCardByPokerID(Id(card)).SendMessage("OnClick"); }

	static void Click(Component button) { button.SendMessage("OnClick"); }

	/// <summary>
	/// Each column is copied with ToArray, so later layout changes can't alter a snapshot already
	/// taken.
	/// </summary>
	static List<byte[]> Columns() { return Hand.VerticalCardsLayout.Select(c => c.ToArray()).ToList(); }

	static List<byte[]> Cols(params string[] columns) { return columns.Select(Ids).ToList(); }

	/// <summary>
	/// Press and release fall in separate frame steps at the positions down and up; how far apart
	/// they are decides whether the shortcut fires, as the 42 px and 28 px cases show.
	/// </summary>
	static Vector3 Clicked(KeyCode key, Vector3 down, Vector3 up)
	{
		Input.MoveMouse(down);
		Input.PressKey(key);
		FrameLoop.Step(0.02f);
		Input.MoveMouse(up);
		Input.ReleaseKey(key);
		FrameLoop.Step(0.02f);
		return up;
	}

	/// <summary>Logged in, at table 101 in seat 0, then the round starts with this hand (both teams
	/// on `level`) and 老王 in seat 2.</summary>
	static void Deal(string hand, int level = 5)
	{
		SitDown();
		// Both levels go in fields 1 and 2 and the hand in field 4; the four players fill fields 5
		// to 8, which are seats 0 to 3, with this user in seat 0 and wang, shown as 老王, in seat 2.
		Push(CmdType.S_START_ROUND, Msg().Int(1, level).Int(2, level).Int(3, 1).Msg(4, Ids(hand))
			.Msg(5, Msg().Str(1, MyInfo.Username).GetData()).Msg(6, Msg().Str(1, "li").GetData())
			.Msg(7, Msg().Str(1, "wang").Str(2, "老王").GetData()).Msg(8, Msg().Str(1, "zhao").GetData()));
		int n = hand.Split(' ').Length;
		// The expected count comes from the words in the text, so duplicate cards count twice; the
		// half second that follows lets the deal animation finish.
		Until(() => Hand.cards.Count == n);
		FrameLoop.Run(0.5f);
	}

	[Fact]
	public void DealLaysOutByRankLevelCardsTogetherVerticallyAndShowsCounts()
	{
		Deal("Kd 3s 5h X 7c 5s D 7d As");
		// Ranks run low to high, with the level rank 5 placed after A and with X and D last; cards
		// of equal rank share one column, as 7c and 7d do.
		Assert.Equal(Cols("3s", "7c 7d", "Kd", "As", "5s 5h", "X", "D"), Columns());
		Assert.True(P.btnMatrix.active);
		Assert.False(P.btnVerticality.active);
		Assert.Equal("27", P.frmNicknames[2].lblLeftPokerCount.text);
		Assert.Equal("老王", P.frmNicknames[2].lblNickname.text);
		Assert.Equal("5", P.lblOurHost.text);
		Assert.True(P.hostArrowOurs.active);
		// columns left to right, cards of a column stacked upwards
		Vector3 c7 = Hand.GetCardByPokerID(Id("7c")).transform.localPosition, d7 = Hand.GetCardByPokerID(Id("7d")).transform.localPosition;
		Assert.True(Hand.GetCardByPokerID(Id("3s")).transform.localPosition.x < c7.x && c7.x == d7.x && c7.y < d7.y);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void RedealKeepsTheSavedArrangementOnlyForTheSameCards()
	{
		Deal("3s 4c 4d 9h");
		// Selecting 3s and 9h and pressing the one-column button moves them together into the last
		// column.
		Click("3s"); Click("9h");
		Click(P.btnLichengyilie.GetComponent<UIButton>());
		Assert.Equal(Cols("4c 4d", "3s 9h"), Columns());
		// DealCards with unchanged MyPokers keeps the saved arrangement.
		P.DealCards();
		Assert.Equal(Cols("4c 4d", "3s 9h"), Columns());
		// Index 0 of the sorted MyPokers is 3s, so the cards no longer match, and the columns come
		// out as 4c 4d then 9h.
		GameEventManager.MyPokers.RemoveAt(0);
		P.DealCards();
		Assert.Equal(Cols("4c 4d", "9h"), Columns());
		// Unity destroys objects at the end of a frame, hence the step before counting the hand's
		// children.
		FrameLoop.Step(0.02f);
		Assert.Equal(3, Hand.transform.childCount);
	}

	[Fact]
	public void PlayAndPassGoThroughTheServerAndOthersShowAtTheirSeats()
	{
		Deal("7s 7c 7d 7h 3s 4c");
		Assert.False(P.btnChuPai.gameObject.active);
		// Field 3 set to 1 makes this a turn that must play, so the pass button stays hidden; the
		// push with 0 further down shows it.
		Push(CmdType.S_CHU_PAI_KEY, Msg().Str(1, "k1").Int(2, 20).Int(3, 1));
		Until(() => P.btnChuPai.gameObject.active);
		Assert.False(P.btnBuChu.gameObject.active);	// must play
		Click("7s"); Click("7c"); Click("7d"); Click("7h");
		Assert.True(P.btnLichengyilie.active);
		Click(P.btnChuPai);
		Until(() => Hand.cards.Count == 2);
		// The play carries the key from the prompt and pattern type 8 for the four sevens; the
		// hand drops to 2 and the pool shows 4 icons.
		UChuPai sent = Got<UChuPai>().Single();
		Assert.Equal("k1", sent.key);
		Assert.Equal(8, sent.pattern.type);
		Assert.Equal(Ids("7s 7c 7d 7h"), sent.pattern.pokers);
		Assert.Equal(2, GameEventManager.MyPokers.Count);
		Assert.Equal(4, CardPool.Instance.GetComponentsInChildren<CardIcon>().Length);
		Assert.False(P.btnChuPai.gameObject.active);
		Assert.True(P.btnHuifulipai.active);

		Push(CmdType.S_CHU_PAI_KEY, Msg().Str(1, "k2").Int(2, 20).Int(3, 0));
		Until(() => P.btnBuChu.gameObject.active);
		// A pass goes out as a play of type 0 with no cards and shows the pass sign at seat 0.
		Click(P.btnBuChu);
		Until(() => CardPool.Instance.buchuSigns[0].active);
		Assert.Equal(0, Got<UChuPai>()[1].pattern.type);
		Assert.Empty(Got<UChuPai>()[1].pattern.pokers);
		Assert.Equal("figure_unhappy", P.figures[0].sprFigure.spriteName);

		// B_CHU_PAI holds the seat in field 1, an optional pattern in field 2 and the cards left
		// in field 3; without a pattern, that seat passed.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 1).Msg(2, Pattern(1, "As")).Int(3, 26));
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 2).Int(3, 32));
		Until(() => CardPool.Instance.buchuSigns[2].active);
		Assert.Equal("?", P.frmNicknames[2].lblLeftPokerCount.text);	// 32 or more: unseen
		FrameLoop.Run(0.5f);
		CardIcon ace = CardPool.Instance.GetComponentsInChildren<CardIcon>().Single();	// a play clears the others' old ones
		Assert.Equal(Id("As"), ace.poker.pokerID);
		Assert.Equal(CardPool.Instance.figPositions[1], ace.transform.localPosition);
		Assert.Equal("26", P.frmNicknames[1].lblLeftPokerCount.text);
	}

	[Fact]
	public void FollowingWithWildCardsTakesTheLastPlaysPattern()
	{
		Deal("6s 6c 7s 7c 8h 8h 3s", 8);	// the two 8h are wild: three pairs or two triples
		// The last play is type 7, and the sent pattern must match it, so the wild cards are read
		// as three pairs.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 1).Msg(2, Pattern(7, "3d 3c 3h 4d 4c 4h")).Int(3, 21));
		Push(CmdType.S_CHU_PAI_KEY, Msg().Str(1, "k").Int(2, 20).Int(3, 0));
		Until(() => P.btnChuPai.gameObject.active);
		foreach (byte id in Ids("6s 6c 7s 7c 8h 8h")) Hand.GetCardByPokerID(id).SendMessage("OnClick");
		Click(P.btnChuPai);
		Until(() => Got<UChuPai>().Length == 1);
		Assert.Equal(7, Got<UChuPai>()[0].pattern.type);
	}

	[Fact]
	public void AStraightFlushFollowsAStraightAsABombAndOneColumnPutsItInFront()
	{
		// The five hearts form a straight flush, type 9, which is allowed to follow a type 5
		// straight.
		Deal("3h 4h 5h 6h 7h 9s", 8);
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 1).Msg(2, Pattern(5, "9c Td Js Qc Kd")).Int(3, 22));
		Push(CmdType.S_CHU_PAI_KEY, Msg().Str(1, "k").Int(2, 20).Int(3, 0));
		Until(() => P.btnChuPai.gameObject.active);
		Click("3h"); Click("4h"); Click("5h"); Click("6h"); Click("7h");
		Click(P.btnLichengyilie.GetComponent<UIButton>());
		// The order inside the front column is not checked, hence the sorting on both sides.
		Assert.Equal(Ids("3h 4h 5h 6h 7h").OrderBy(i => i), Columns()[0].OrderBy(i => i));
		// Arranging clears the selection, so the five cards are chosen again before the play.
		Click("3h"); Click("4h"); Click("5h"); Click("6h"); Click("7h");
		Click(P.btnChuPai);
		Until(() => Got<UChuPai>().Length == 1);
		Assert.Equal(9, Got<UChuPai>()[0].pattern.type);
	}

	[Fact]
	public void TableSentAgainWithMyTurnToFollowPlaysWildCardsAsTheRestoredPattern()
	{
		Deal("3s", 8);
		// The acting seat is in field 1, the key in 2 and the must-play flag in 4 (0 here), with
		// the hand in 5; seats 1 to 3 have their last plays in fields 11 to 13.
		MessageWriter playing = Msg().Int(1, 0).Str(2, "k9").Int(3, 20).Int(4, 0).Msg(5, Ids("6s 6c 7s 7c 8h 8h 3s"))
			.Msg(12, Pattern(7, "4d 4c 4h 5d 5c 5s")).Msg(13, Pattern(0, null));	// seat 3 passed: seat 2's play is to follow
		Push(CmdType.S_SHOW_TABLE_RESULT, Msg().Int(1, 0).Msg(2, Table(101, 6, playing)));
		Until(() => P.btnBuChu.gameObject.active);
		foreach (byte id in Ids("6s 6c 7s 7c 8h 8h")) Hand.GetCardByPokerID(id).SendMessage("OnClick");
		Click(P.btnChuPai);
		Until(() => Got<UChuPai>().Length == 1);
		Assert.Equal(7, Got<UChuPai>()[0].pattern.type);
	}

	/// <summary>
	/// The playing state goes in field 19 and the table id in field 2, with this user at seatField:
	/// 6 puts them in seat 0, and 15 in the watcher test makes them a watcher.
	/// </summary>
	static byte[] Table(long id, int seatField, MessageWriter playing)
	{
		return Msg().Long(2, id).Msg(seatField, Msg().Str(1, MyInfo.Username).GetData()).Msg(19, playing.GetData()).GetData();
	}

	static byte[] PoolIds() { return CardPool.Instance.GetComponentsInChildren<CardIcon>().Select(c => c.poker.pokerID).OrderBy(i => i).ToArray(); }

	[Fact]
	public void TableSentAgainMidRoundBringsBackTheHandLastPlaysClockAndTurn()
	{
		Deal("3s");
		MessageWriter playing = Msg().Int(1, 0).Str(2, "k9").Int(3, 20).Int(4, 1).Msg(5, Ids("9c 9d Kd")).Int(7, 20)
			.Msg(11, Pattern(2, "As Ac")).Msg(13, Pattern(1, "2d"));
		Push(CmdType.S_SHOW_TABLE_RESULT, Msg().Int(1, 0).Msg(2, Table(101, 6, playing)));
		// Must-play in field 4 hides the pass button, starts the clock at seat 0 and keeps k9 for
		// the next play.
		Until(() => P.btnChuPai.gameObject.active);
		Assert.False(P.btnBuChu.gameObject.active);	// must play
		Assert.True(P.GetComponentInChildren<FirstPersonClockPanel>().clocks[0].gameObject.active);
		Assert.Equal("k9", GameEventManager.Instance.myChupaiKey);
		Assert.Equal(3, Hand.cards.Count);
		Assert.Equal("20", P.frmNicknames[1].lblLeftPokerCount.text);
		FrameLoop.Run(0.5f);
		Assert.Equal(Ids("As Ac 2d").OrderBy(i => i), PoolIds());	// both seats' plays stay

		// A second table message with seat 2 to act moves the clock there and hides the play
		// button.
		Push(CmdType.S_SHOW_TABLE_RESULT, Msg().Int(1, 0).Msg(2, Table(101, 6, Msg().Int(1, 2).Int(3, 20).Msg(5, Ids("9c")))));
		Until(() => P.GetComponentInChildren<FirstPersonClockPanel>().clocks[2].gameObject.active);
		Assert.False(P.btnChuPai.gameObject.active);
	}

	[Fact]
	public void WatcherEnteringATableInPlaySeesTheRoundAndSeatZerosPlayAndPass()
	{
		SitDown();
		MessageWriter playing = Msg().Int(1, 0).Int(3, 20).Msg(5, Ids("5c 5d 9s")).Msg(11, Pattern(1, "As"));
		// With this user at field 15, the panel's controls stay hidden and the hand on show is
		// seat 0's.
		Push(CmdType.S_CHOOSE_TABLE_RESULT, Msg().Int(1, 0).Msg(2, Table(102, 15, playing)));
		Until(() => StateManager.State is StateManager.Playing);
		Assert.True(GameEventManager.IsWatcher);
		Assert.False(P.playerControlParent.active);
		Assert.Equal(3, Hand.cards.Count);	// seat 0's hand
		Assert.True(P.GetComponentInChildren<FirstPersonClockPanel>().clocks[0].gameObject.active);

		// A watcher's hand follows seat 0's plays, so 3 cards minus the pair leaves 1.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 0).Msg(2, Pattern(2, "5c 5d")).Int(3, 1));
		Until(() => Hand.cards.Count == 1);
		FrameLoop.Run(0.5f);
		Assert.Subset(new HashSet<byte>(PoolIds()), new HashSet<byte>(Ids("5c 5d")));
		// Without a pattern, this B_CHU_PAI is seat 0's pass.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 0).Int(3, 1));
		Until(() => CardPool.Instance.buchuSigns[0].active);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void SelectionWithoutPatternGoesAsSingleAndShortcutsActOnTheVisibleButton()
	{
		Deal("3s 9c Kd Ah");
		Push(CmdType.S_CHU_PAI_KEY, Msg().Str(1, "k").Int(2, 20).Int(3, 1));
		Until(() => P.btnChuPai.gameObject.active);
		Clicked(KeyCode.Mouse1, Vector3.zero, Vector3.zero);	// nothing chosen: nothing sent
		Click("3s"); Click("9c");
		Clicked(KeyCode.Mouse1, Vector3.zero, new Vector3(30, 30, 0));	// 42 px away: no play
		Flush();
		Assert.Empty(Got<UChuPai>());
		// At 20,20 the release is about 28 px from the press, so the selection is played; at
		// 30,30, about 42 px, it was not.
		Clicked(KeyCode.Mouse1, Vector3.zero, new Vector3(20, 20, 0));
		Until(() => Got<UChuPai>().Length == 1);
		// Two unrelated cards form no pattern and still go out as type 1 carrying both cards.
		Assert.Equal(1, Got<UChuPai>()[0].pattern.type);
		Assert.Equal(Ids("3s 9c"), Got<UChuPai>()[0].pattern.pokers);

		Until(() => !P.btnChuPai.gameObject.active);
		// The tribute prompt for seat 0 shows its button, and the same right-click shortcut then
		// presses it with the preselected Ah.
		Push(CmdType.B_JIN_GONG_REQUEST, Msg().Int(1, 0).Int(3, 15));
		Until(() => P.btnJinGong.gameObject.active);
		GameUI.DisableInputInterface();	// typing in the chat: no shortcuts
		Clicked(KeyCode.Mouse1, Vector3.zero, Vector3.zero);
		Flush();
		Assert.Empty(Got<UJinGong>());
		GameUI.RecoverInputInterface();
		Clicked(KeyCode.Mouse1, Vector3.zero, Vector3.zero);
		Until(() => Got<UJinGong>().Length == 1);
		Assert.Equal(Id("Ah"), Got<UJinGong>()[0].poker);
	}

	[Fact]
	public void TributePreselectsHighestNonWildCardAndHandsItOver()
	{
		Deal("3s 5h Kd 9c");
		Push(CmdType.B_JIN_GONG_REQUEST, Msg().Int(1, 0).Int(3, 15));
		Until(() => P.btnJinGong.gameObject.active);
		Assert.Equal(new[] { Id("Kd") }, Hand.ChosenCards);	// 5h is the wild card
		Click("3s");
		Assert.Equal(new[] { Id("3s") }, Hand.ChosenCards);	// one card only
		// Clicking 3s a second time deselects it, so pressing the button with nothing chosen shows
		// the toast.
		Click("3s");
		Click(P.btnJinGong);
		Assert.Equal("请选择最大的一张牌进贡！", LastToast());
		// With multi-select on, two chosen cards are refused with an error log rather than a
		// toast, and nothing is sent.
		Hand.singleSelect = false;
		Click("3s"); Click("9c");
		Click(P.btnJinGong);
		Assert.Contains("selected pokers more than 1", Debug.Errors);
		Flush();
		Assert.Empty(Got<UJinGong>());
		Hand.DeselectAll();
		Click("Kd");
		Click(P.btnJinGong);
		Until(() => !P.btnJinGong.gameObject.active && Hand.cards.Count == 3);
		Assert.Equal(Id("Kd"), Got<UJinGong>().Single().poker);
		Assert.DoesNotContain(GameEventManager.MyPokers, p => p.pokerID == Id("Kd"));

		// Seat 3 gives Ah; the result moves Kd from seat 0 to seat 1 and Ah from seat 3 to seat 0,
		// so seat 1 ends with 27+1=28 and seat 3 with 27-1=26.
		Push(CmdType.B_JIN_GONG_POKER, Msg().Int(1, 3).Int(2, Id("Ah")));
		Push(CmdType.B_JIN_GONG_RESULT, Msg().Int(1, 0).Int(2, 1).Int(3, Id("Kd")).Int(4, 3).Int(5, 0).Int(6, Id("Ah")));
		Until(() => Hand.cards.Count == 4);
		Assert.Equal(Ids("3s 9c Ah 5h"), GameEventManager.MyPokers.Select(p => p.pokerID));	// re-sorted
		Assert.Equal(Cols("3s", "9c", "Ah", "5h"), Columns());
		FrameLoop.Run(1f);
		Assert.Empty(CardPool.Instance.GetComponentsInChildren<CardIcon>());	// Kd went on to seat 1
		Assert.Equal("28", P.frmNicknames[1].lblLeftPokerCount.text);
		Assert.Equal("26", P.frmNicknames[3].lblLeftPokerCount.text);
	}

	[Fact]
	public void ReturnTributeHasItsOwnToastsAndMovesCardsBetweenSeats()
	{
		Deal("3s 4c 9c");
		// A request aimed at another seat only shows a waiting toast and starts that seat's clock.
		Push(CmdType.B_HUAN_GONG_REQUEST, Msg().Int(1, 2).Int(3, 15));
		Until(() => LastToast() == "请等待别人还贡");
		Assert.True(P.GetComponentInChildren<FirstPersonClockPanel>().clocks[2].gameObject.active);
		Push(CmdType.B_HUAN_GONG_REQUEST, Msg().Int(1, 0).Int(3, 15));
		Until(() => P.btnHuanGong.gameObject.active);
		Assert.True(P.GetComponentInChildren<FirstPersonClockPanel>().clocks[0].gameObject.active);
		// Nothing chosen and two chosen each give their own toast, and nothing is sent.
		Click(P.btnHuanGong);
		Assert.Equal("请选择一张牌还贡！", LastToast());
		Hand.singleSelect = false;
		Click("3s"); Click("4c");
		Click(P.btnHuanGong);
		Assert.Equal("请只选择一张牌还贡！", LastToast());
		Hand.DeselectAll();
		Hand.singleSelect = true;
		Click("3s");
		Click(P.btnHuanGong);
		Until(() => !P.btnHuanGong.gameObject.active);
		Assert.Equal(Id("3s"), Got<UHuanGong>().Single().poker);

		// Each push holds the giver, the receiver and the card: seat 1 gives Qh to seat 0 and 2d
		// to seat 3, so seat 3 ends at 27+2=29 and seat 1 at 27-2=25.
		Push(CmdType.B_HUAN_GONG_POKER, Msg().Int(1, 0).Int(2, 3).Int(3, Id("3s")));
		Push(CmdType.B_HUAN_GONG_POKER, Msg().Int(1, 1).Int(2, 0).Int(3, Id("Qh")));
		Push(CmdType.B_HUAN_GONG_POKER, Msg().Int(1, 1).Int(2, 3).Int(3, Id("2d")));
		// 2d is the last card to arrive, so waiting for its icon means all three moves are under
		// way.
		Until(() => P.GetComponentsInChildren<CardIcon>().Any(c => c.poker.pokerID == Id("2d")));
		Assert.Equal(Ids("4c 9c Qh"), GameEventManager.MyPokers.Select(p => p.pokerID));
		Assert.Equal(Cols("4c", "9c", "Qh"), Columns());
		FrameLoop.Run(1f);
		Assert.Equal(3, P.GetComponentsInChildren<CardIcon>().Length);	// the cards to seat 3 are gone
		Assert.Equal("29", P.frmNicknames[3].lblLeftPokerCount.text);
		Assert.Equal("25", P.frmNicknames[1].lblLeftPokerCount.text);
	}

	[Fact]
	public void ArrangeOneColumnRestoreClearAndMatrix()
	{
		Deal("3s 4c 4d 4h 4s 9h 9s");
		Click("4c"); Click("4d"); Click("4h"); Click("4s");	// a bomb goes in front
		Click(P.btnLichengyilie.GetComponent<UIButton>());
		// The bomb column is laid out as 4s 4h 4c 4d, not in the order of selection.
		Assert.Equal(Cols("4s 4h 4c 4d", "3s", "9s 9h"), Columns());
		Assert.True(P.btnHuifulipai.active);
		Click("3s"); Click("9s");	// anything else goes last
		Click(P.btnLichengyilie.GetComponent<UIButton>());
		// A second arrangement keeps the first one's front column; 9h stays alone where 9s left
		// it.
		Assert.Equal(Cols("4s 4h 4c 4d", "9h", "3s 9s"), Columns());
		Click(P.btnHuifulipai.GetComponent<UIButton>());
		// Restore returns to the rank order from the deal.
		Assert.Equal(Cols("3s", "4s 4h 4c 4d", "9s 9h"), Columns());

		Click("9h");
		FrameLoop.Run(0.5f);
		float raised = Hand.GetCardByPokerID(Id("9h")).transform.localPosition.y;
		Click(P.transform.Find("PlayerControl/Btn-ClearSelection").GetComponent<UIButton>());
		Assert.Empty(Hand.ChosenCards);
		// Clearing the selection lowers the raised card by exactly selectOffset.
		Assert.Equal(raised - Hand.selectOffset, Hand.GetCardByPokerID(Id("9h")).transform.localPosition.y);

		Clicked(KeyCode.Mouse2, Vector3.zero, Vector3.zero);	// middle click: matrix
		Assert.True(P.btnVerticality.active);
		// In matrix view the arranging buttons are disabled and restore is tinted grey at 0.5.
		Assert.False(P.btnLichengyilie.GetComponent<UIButton>().isEnabled);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), P.btnHuifulipai.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().color);
		FrameLoop.Run(0.5f);
		Assert.Single(Hand.cards.Select(c => c.transform.localPosition.y).Distinct());	// one row
		Clicked(KeyCode.Mouse2, Vector3.zero, Vector3.zero);
		Assert.True(P.btnMatrix.active);
		Assert.True(P.btnHuifulipai.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void TemporaryLeaveButtonsAndPauseMask()
	{
		Deal("3s");
		Assert.True(P.btnZanLi.gameObject.active);
		Assert.False(P.btnHuiFu.gameObject.active);
		// Leaving sends UTempLeave with 1, swaps in the resume button and marks the figure;
		// resuming sends 0.
		Click(P.btnZanLi);
		Until(() => P.btnHuiFu.gameObject.active);
		Assert.False(P.btnZanLi.gameObject.active);
		Assert.Equal(1, Got<UTempLeave>().Single().temp_leave_or_not);
		Assert.True(P.figures[0].zanliSign.active);
		Click(P.btnHuiFu);
		Until(() => P.btnZanLi.gameObject.active);
		Assert.False(P.btnHuiFu.gameObject.active);
		Assert.Equal(0, Got<UTempLeave>()[1].temp_leave_or_not);

		Push(CmdType.B_PAUSE_GAME, Msg());
		Until(() => P.pauseMask.active);
		Push(CmdType.B_RESUME_GAME, Msg());
		Until(() => !P.pauseMask.active);
	}

	[Fact]
	public void RecorderCheckboxAndPeeperColumnsPerSeat()
	{
		Deal("3s");
		// Checking the recorder sends UPokerRecorder, and unchecking it sends UClosePokerRecorder.
		Click(P.chkUsePokerRecorder);
		Until(() => Got<UPokerRecorder>().Length == 1);
		Click(P.chkUsePokerRecorder);
		Until(() => Got<UClosePokerRecorder>().Length == 1);

		// The result for seat 2 builds a layout named by seat under peeperParent, with equal ranks
		// grouped and the level rank 5 placed after 9.
		Push(CmdType.S_POKER_PEEPER_RESULT, Msg().Int(1, 0).Int(2, 2).Msg(3, Ids("9c 3h X 3s 5d")));
		Until(() => P.peeperParent.childCount == 1);
		CardLayout peeper = P.peeperParent.GetChild(0).GetComponent<CardLayout>();
		Assert.Equal("Peeper 2", peeper.name);
		Assert.Equal(new[] { Ids("3s 3h"), Ids("9c"), Ids("5d"), Ids("X") }, peeper.VerticalCardsLayout.Select(c => c.ToArray()));
		Assert.Equal(5, peeper.GetComponentsInChildren<CardIcon>().Length);
		// A second result for the same seat rebuilds that layout, and the old icons are gone after
		// one frame.
		Push(CmdType.S_POKER_PEEPER_RESULT, Msg().Int(1, 0).Int(2, 2).Msg(3, Ids("Kd")));
		Until(() => peeper.cards.Count == 1);
		FrameLoop.Step(0.02f);
		Assert.Single(peeper.GetComponentsInChildren<CardIcon>());
		Assert.Equal(1, P.peeperParent.childCount);	// the same layout, rebuilt
		Push(CmdType.S_CLOSE_POKER_PEEPER_RESULT, Msg().Int(1, 0).Int(2, 2));
		Until(() => P.peeperParent.childCount == 0);
	}

	[Fact]
	public void RoundEndSaddensALossAndCheersAWinBlackeningBothEnemiesOnADoubleWin()
	{
		Deal("3s");
		// Usernames in fields 1 to 4 give the finishing order. li in seat 1 goes first, so seats 1
		// and 3 laugh, while this player, though second, is sad alongside seat 2, and no cheer
		// plays.
		Push(CmdType.B_ROUND_END, Msg().Str(1, "li").Str(2, MyInfo.Username).Str(3, "zhao").Str(4, "wang").Int(5, 5).Int(6, 6).Int(7, 2));
		Until(() => StateManager.State is StateManager.WindSubPanel);
		Assert.Equal(new[] { "figure_unhappy", "figure_laugh", "figure_unhappy", "figure_laugh" }, P.figures.Select(f => f.sprFigure.spriteName));
		Assert.DoesNotContain(AudioManager.Instance.胜利欢呼, AudioSource.PlayedClips);
		Assert.Empty(Hand.cards);

		// This player and wang finish first and second, so both opponents are blackened and the
		// cheer plays; three seconds later the figures are back to normal.
		Push(CmdType.B_ROUND_END, Msg().Str(1, MyInfo.Username).Str(2, "wang").Str(3, "li").Str(4, "zhao").Int(5, 8).Int(6, 5).Int(7, 1));
		Until(() => P.figures[1].sprFigure.spriteName == "figure_zhahei");
		Assert.Equal(new[] { "figure_laugh", "figure_zhahei", "figure_laugh", "figure_zhahei" }, P.figures.Select(f => f.sprFigure.spriteName));
		Assert.Contains(AudioManager.Instance.胜利欢呼, AudioSource.PlayedClips);
		FrameLoop.Run(3f);
		Assert.Equal("figure_normal", P.figures[1].sprFigure.spriteName);
	}

	[Fact]
	public void PlaysShowTheirEffects()
	{
		Deal("3s");
		InGameEffect fx = InGameEffect.Instance;
		// A type 7 play starts the effect at x 540 sliding left; halfway it is near 540-480=60,
		// within 40.8 to 79.2, and after 1.2 s it is hidden and reset.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 1).Msg(2, Pattern(7, "3d 3c 3h 4d 4c 4h")).Int(3, 21));
		Until(() => fx.gameObject.active);
		Assert.Equal(540f, fx.transform.localPosition.x);
		FrameLoop.Run(0.5f);
		Assert.InRange(fx.transform.localPosition.x, 540 - 960 * 0.52f, 540 - 960 * 0.48f);
		FrameLoop.Run(0.7f);
		Assert.False(fx.gameObject.active);
		Assert.Equal(new Vector3(0, -178, -70), fx.transform.localPosition);

		// A type 9 play adds the Tonghuashun prefab under the card pool; it is still there after
		// 2.9 s and gone 0.2 s later.
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 2).Msg(2, Pattern(9, "8c 9c Tc Jc Qc")).Int(3, 22));
		Until(() => CardPool.Instance.transform.Find("Tonghuashun(Clone)") != null);
		FrameLoop.Run(2.9f);
		Assert.NotNull(CardPool.Instance.transform.Find("Tonghuashun(Clone)"));
		FrameLoop.Run(0.2f);
		Assert.Null(CardPool.Instance.transform.Find("Tonghuashun(Clone)"));

		Transform cam = fx.shakedCamera;
		// The anchor under the camera is disabled while a bomb shakes the camera and enabled again
		// once the camera is back where it started.
		UIAnchor anchor = new GameObject("Anchor").AddComponent<UIAnchor>();
		anchor.transform.parent = cam;
		Vector3 at = cam.localPosition;
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 3).Msg(2, Pattern(8, "6c 6d 6h 6s")).Int(3, 23));
		Until(() => cam.localPosition != at);
		Assert.False(anchor.enabled);
		float early = cam.localPosition.magnitude;
		FrameLoop.Run(0.5f);
		Assert.Equal(at, cam.localPosition);
		Assert.True(anchor.enabled);
		Assert.InRange(early, 0.1f, 10f);

		// a second bomb while the first still shakes: the first ends, the second shakes on
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 1).Msg(2, Pattern(8, "7c 7d 7h 7s")).Int(3, 19));
		Until(() => cam.localPosition != at);
		FrameLoop.Run(0.3f);
		Push(CmdType.B_CHU_PAI, Msg().Int(1, 2).Msg(2, Pattern(8, "9c 9d 9h 9s")).Int(3, 18));
		Until(() => P.frmNicknames[2].lblLeftPokerCount.text == "18");
		FrameLoop.Run(0.3f);
		Assert.True(fx.gameObject.active);
		Assert.False(anchor.enabled);
		FrameLoop.Run(0.5f);
		Assert.Equal(at, cam.localPosition);
		Assert.True(anchor.enabled);
		Assert.False(fx.gameObject.active);
	}

	[Fact]
	public void StoreOpensFromTheGameInTheInGameStateOnThePurchaseTab()
	{
		Deal("3s");
		// Opening the store from a round sets its sub panel to x 113, then one frame later shows
		// the non-default tab group and records game_click_store.
		Click(P.transform.Find("Btn-EnterStore").GetComponent<UIButton>());
		StorePanel store = StorePanel.Instance;
		Assert.NotNull(store);
		Assert.Equal(113f, store.subPanelParent.localPosition.x);
		FrameLoop.Step(0.02f);
		Assert.True(store.undefaultGroup && !store.defaultGroup);
		Assert.Contains("game_click_store", MobclickAgent.Events);
	}
}
