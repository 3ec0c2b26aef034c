/*
 * Tests the player's own data and the hall connection. The networked tests first log in through
 * the start flow, then drive the client in one of two ways: through pushes from the shared hall
 * server, or through a QuietHall that only counts incoming commands so the test can answer them in
 * its own order. Pushed messages are queued when they arrive and handled on a frame step, so
 * assertions come after FrameLoop.Step or after Until. The bag and level tests build MyInfo and
 * PlayerInfo directly, with no connection at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Proto.FenmeTo;
using Proto.Model;
using Servers;

/// <summary>Player state, the connections, the hall and the start that joins them.</summary>
public class HallTests : SceneTest
{
	/// <summary>A hall that answers nothing: the test pushes the replies itself.</summary>
	class QuietHall : StandInServer
	{
		/// <summary>
		/// Incremented with Interlocked in OnCmd and polled by the tests' Until calls, such as
		/// waiting for 2 after two edit requests.
		/// </summary>
		public int cmds;
		/// <summary>
		/// Listening starts at construction with Start(0), and tests connect to the Port it reports
		/// rather than to a fixed number.
		/// </summary>
		public QuietHall() : base("quiet hall") { Start(0); }
		/// <summary>
		/// Only counts; nothing is answered, so any reply a test needs must come from PushAll.
		/// </summary>
		protected override void OnCmd(Peer peer, byte[] cmd) { Interlocked.Increment(ref cmds); }
	}

	/// <summary>Logged in by the start to the hall and chat.</summary>
	internal static void LogIn()
	{
		StartGame();
		// Until polls until the state is Hall and ChatLoggedIn is true, so callers begin with both
		// the hall and chat sessions up.
		Until(() => StateManager.State is StateManager.Hall && ChatLoggedIn());
	}

	/// <summary>
	/// A reply body holding only field 1, the result code; in the edit test, 0 applies an edit and
	/// a nonzero code drops it.
	/// </summary>
	static byte[] Result(int result) { return new MessageWriter().Int(1, result).GetData(); }

	static byte[] UserInfo(string username, string nickname)
	{
		// Field 1 is result 0 and field 2 is a nested user with username in field 1 and nickname
		// in field 2; a username other than this player's leaves MyInfo alone, as the buy test
		// checks.
		return new MessageWriter().Int(1, 0).Msg(2, new MessageWriter().Str(1, username).Str(2, nickname).GetData()).GetData();
	}

	[Fact]
	public void StartConnectsAPushReachesTheHandlerNextFrameAndAStoppedServerDisconnects()
	{
		LogIn();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, MyInfo.Username);	// the visitor login
		Assert.Equal(chatAddress, MyInfo.Instance.chatServerAddr);
		int raised = 0;
		HallEventManager.Instance.refreshMyInfo += m => raised++;

		hall.PushToAll(CmdType.S_USER_INFO, UserInfo(MyInfo.Username, "推来的昵称"));
		// The push is queued but not handled yet, so the nickname keeps its old value until the
		// FrameLoop step below, which applies it and raises refreshMyInfo exactly once.
		Until(() => ServerConnection.PendingCount > 0, false);
		Assert.NotEqual("推来的昵称", MyInfo.Nickname);
		FrameLoop.Step(0.02f);
		Assert.Equal("推来的昵称", MyInfo.Nickname);
		Assert.Equal(1, raised);

		// Stopping the hall server drops the connection, and the client has to fall back to
		// NotLoggedIn.
		hall.Stop();
		Until(() => StateManager.State is StateManager.NotLoggedIn);
	}

	[Fact]
	public void EditUserInfoGoesToTheHallAndItsReplyUpdatesMyInfo()
	{
		LogIn();
		int gender = MyInfo.Instance.gender;
		MyInfo refreshed = null;
		HallEventManager.Instance.refreshMyInfo += m => refreshed = m;
		UEditUserInfo edit = new UEditUserInfo();
		edit.SetNewNickname("新昵称");
		edit.SetDescription("打牌去");

		// Only the nickname and description are flagged by their setters, so the hall's reply
		// leaves gender unchanged.
		HallEventManager.Instance.RequestEditUserInfo(edit);
		Until(() => refreshed != null);

		UEditUserInfo got = hall.Received.OfType<UEditUserInfo>().Single();
		Assert.True(got.has_new_nickname && got.has_description);
		Assert.False(got.has_new_sex || got.has_email);
		Assert.Equal("新昵称", got.new_nickname);
		Assert.Equal("打牌去", got.description);
		// The event passes the same MyInfo instance rather than a new object.
		Assert.Same(MyInfo.Instance, refreshed);
		Assert.Equal("新昵称", MyInfo.Nickname);
		Assert.Equal("打牌去", MyInfo.Instance.description);
		Assert.Equal(gender, MyInfo.Instance.gender);

		refreshed = null;	// the hall's next user info keeps the edit
		HallEventManager.Instance.RequestUserInfo(new UUserInfo(MyInfo.Username, UUserInfo.ATTR_ALL_INFO));
		Until(() => refreshed != null);
		Assert.Equal(new[] { "新昵称", "打牌去" }, new[] { MyInfo.Nickname, MyInfo.Instance.description });
	}

	[Fact]
	public void BagCountsByNameAndUsingEquippingAttainingChangeIt()
	{
		// Built from an empty CUser with no connection, so every count starts at 0.
		MyInfo me = new MyInfo(new CUser(), "token");
		Assert.Equal(0, me.GetItemCount("speaker"));
		// AttainItems adds to the count (2 then 3 gives 5), while SetItemCount replaces it.
		me.AttainItems("speaker", 2);
		me.AttainItems("speaker", 3);
		me.SetItemCount("kickCard", 1);
		Assert.Equal(5, me.GetItemCount("speaker"));
		// FindMyBagItem returns the entry's index in MyBagItems: speaker came first at 0 and
		// kickCard at 1; it returns -1 once the item is gone.
		Assert.Equal(1, me.FindMyBagItem("kickCard"));

		me.InstalledItem("speaker", 4, true);
		Assert.Equal(1, me.MyBagItems[0].state);
		me.InstalledItem("speaker", 4, false);
		Assert.Equal(0, me.MyBagItems[0].state);
		// UsedItem takes the remaining count, not the number used, so 5 becomes 3; a count of 0
		// removes the entry.
		me.UsedItem("speaker", 3);
		Assert.Equal(3, me.GetItemCount("speaker"));

		me.UsedItem("speaker", 0);	// the last one leaves the bag
		// SetItemCount with 0 also removes the entry, which leaves the bag empty.
		me.SetItemCount("kickCard", 0);
		Assert.Empty(me.MyBagItems);
		Assert.Equal(-1, me.FindMyBagItem("speaker"));
		Assert.Empty(Debug.Errors);
		me.UsedItem("hammer", 1);	// using what the bag lacks is an error, then the server's count stands
		Assert.Single(Debug.Errors);
		Assert.Equal(1, me.GetItemCount("hammer"));
	}

	[Fact]
	public void PlayerInfoShowsLevelTitleAndRates()
	{
		// levelTable is static and shared; the title comes from the entry whose level_number
		// matches the user's level.
		PlayerInfo.levelTable = new List<ExpLevel> { new ExpLevel { level_number = 3, level_name = "熟手" } };
		PlayerInfo p = new PlayerInfo(new CUser { has_level = true, level = 3, has_win_count = true, win_count = 2,
			has_lose_count = true, lose_count = 1, has_escape_count = true, escape_count = 1 });
		Assert.Equal("3级", p.LevelFormatString);
		Assert.Equal("熟手", p.Chenghao);
		// Win rate counts wins over wins plus losses: 2 of 3 rounds to 67%. Escape rate counts
		// escapes over all three counts: 1 of 2+1+1 gives 25%.
		Assert.Equal("67%", p.winRateString);
		Assert.Equal("25%", p.escapeRateString);
		Assert.Equal(string.Empty, p.deskItem);
		PlayerInfo newcomer = new PlayerInfo(new CUser());
		// With zero games the rate reads 0%, and with no level there is no title.
		Assert.Equal("0%", newcomer.winRateString);
		Assert.Equal(string.Empty, newcomer.Chenghao);
	}

	[Fact]
	public void EditResultsAnswerTheEditsInOrderAndAFailedOneChangesNothing()
	{
		LogIn();
		QuietHall quiet = new QuietHall();
		// Reconnects the hall session to the QuietHall, so replies come only when the test pushes
		// them.
		HallEventManager.Instance.RequestInit("127.0.0.1", quiet.Port);
		string description = MyInfo.Instance.description;
		int raised = 0;
		HallEventManager.Instance.refreshMyInfo += m => raised++;
		UEditUserInfo first = new UEditUserInfo();
		first.SetDescription("第一次");
		UEditUserInfo second = new UEditUserInfo();
		second.SetNewNickname("第二次");
		HallEventManager.Instance.RequestEditUserInfo(first);
		HallEventManager.Instance.RequestEditUserInfo(second);
		// Both edits must reach the server before any reply, so each reply answers the oldest
		// pending edit.
		Until(() => quiet.cmds == 2, false);

		// The first reply carries a nonzero result, so the description edit is dropped; the second
		// carries 0, applies the nickname edit, and alone raises refreshMyInfo.
		quiet.PushAll(new Cmd(CmdType.S_EDIT_USER_INFO_RESULT, Result((int)Proto.ResultType.COMMODITY_USER_NOT_HAVE)).GetData());
		quiet.PushAll(new Cmd(CmdType.S_EDIT_USER_INFO_RESULT, Result(0)).GetData());
		Until(() => raised > 0);
		Assert.Equal(description, MyInfo.Instance.description);
		Assert.Equal("第二次", MyInfo.Nickname);
		Assert.Equal(1, raised);
		quiet.Stop();
	}

	[Fact]
	public void OwnCloseIsQuietGarbageIsADisconnectAndARefusedConnectIsReportedNextFrame()
	{
		LogIn();
		// A close started by the client, even after the server has lost the peer and a frame has
		// passed, leaves the state at Hall.
		HallEventManager.Instance.RequestShutDown();
		Until(() => hall.Peers.Length == 0, false);
		FrameLoop.Step(0.02f);
		Assert.IsType<StateManager.Hall>(StateManager.State);

		QuietHall quiet = new QuietHall();
		HallEventManager.Instance.RequestInit("127.0.0.1", quiet.Port);
		Until(() => quiet.Peers.Length == 1, false);
		quiet.Peers[0].Stream.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, 0, 4);	// a length no Cmd has
		Until(() => StateManager.State is StateManager.NotLoggedIn);

		// The port is kept before Stop so that the next connect is aimed at a closed port.
		int port = quiet.Port;
		quiet.Stop();
		HallEventManager.Instance.RequestInit("127.0.0.1", port);
		// The refused connect is not reported during RequestInit; the next frame step logs
		// ResponseCanNotConnectToServer.
		Assert.DoesNotContain(Debug.Entries, e => e.message.Contains("CanNotConnect"));
		FrameLoop.Step(0.02f);
		Assert.Contains(Debug.Entries, e => e.message.Contains("ResponseCanNotConnectToServer"));
	}

	[Fact]
	public void BuyReplySetsMoneyCashAndCountAFailedOneAndAnotherUsersInfoChangeNothing()
	{
		LogIn();
		MyInfo me = MyInfo.Instance;
		// SBuyResult: result, cname, current money, current count, (6) second money
		hall.PushToAll(CmdType.S_BUY_RESULT, new MessageWriter().Int(1, 4).Str(2, "kickCard").Long(3, 1).Int(4, 99).GetData());
		hall.PushToAll(CmdType.S_USER_INFO, UserInfo("someone else", "别人"));
		// A successful buy sets money from field 3, cash from field 6 and the speaker count from
		// field 4, all as absolute values.
		hall.PushToAll(CmdType.S_BUY_RESULT, new MessageWriter().Int(1, 0).Str(2, "speaker").Long(3, 4000).Int(4, 9).Long(6, 25).GetData());
		Until(() => me.money == 4000);
		Assert.Equal(25, me.cash);
		Assert.Equal(9, me.GetItemCount("speaker"));
		Assert.Equal(1, me.GetItemCount("kickCard"));	// as the login's bag had it
		Assert.NotEqual("别人", me.nickname);

		HallEventManager.Instance.RequestLeaveHall(new ULeaveHall());
		// LogoutSuccessful clears MyInfo.Instance and sets NotLoggedIn at once; the test then
		// confirms that the ULeaveHall still reached the server.
		HallEventManager.Instance.LogoutSuccessful();
		Assert.Null(MyInfo.Instance);
		Assert.IsType<StateManager.NotLoggedIn>(StateManager.State);
		Until(() => hall.Received.OfType<ULeaveHall>().Any(), false);
	}
}
