/*
 * Drives the client's chat end to end against the chat server reached through `chat`. A second
 * client, `Other`, logs into the same server, keeps every text and voice broadcast it gets, and
 * can send its own. `Seat` builds the common start: it sits down through the GameTests helpers,
 * logs `Other` in, and pushes a table that puts it in seat 1. Each test then presses UI elements
 * with SendMessage and moves simulated time with FrameLoop. It waits with `Until` for the network
 * before it checks bubbles, clouds, toasts and what the server received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Proto.CUCmd;
using Servers;
using static GameTests;

/// <summary>Chat (phrases, emoticons, typed text, voice, system news) on the stand-in chat server.</summary>
public class ChatTests : SceneTest
{
	/// <summary>"other" (对家) at our table: a plain client of the chat server; frames hand it what arrives.</summary>
	class Other : IServerConnectionListener
	{
		/// <summary>
		/// The connection this client owns. The constructor opens it and every `Send` writes to it.
		/// </summary>
		readonly ServerConnection link;
		/// <summary>
		/// Holds the content of each B_TEXT_MSG in the order it arrived. Tests wait on its Count.
		/// </summary>
		public readonly List<string> texts = new List<string>();
		public readonly List<BVoiceMsg> voices = new List<BVoiceMsg>();
		public Other()
		{
			// The client connects and logs in with an empty token straight away. That gives the
			// server a second ULogin, which `Seat` waits for.
			link = new ServerConnection("other", this);
			link.Init(chatAddress, ChatServer.PORT);
			Send(CmdType.U_LOGIN, new ULogin("other", "").GetData());
		}
		public void Send(CmdType type, byte[] content) { link.WriteCmd(new Cmd(type, content).GetData()); }
		/// <summary>
		/// Addresses only MyInfo.Username, so the text goes to the client under test.
		/// </summary>
		public void Say(string text) { Send(CmdType.U_SEND_TEXT_MSG, new USendTextMsg("other", new List<string> { MyInfo.Username }, text).GetData()); }
		/// <summary>
		/// Reads the outer Cmd first and then parses its body by type. Every command type other
		/// than text and voice messages is ignored.
		/// </summary>
		public void ReceiveCmd(byte[] data)
		{
			Cmd c = Cmd.ParseFrom(data, 0, data.Length);
			if (c.type == CmdType.B_TEXT_MSG) texts.Add(BTextMsg.ParseFrom(c.content, 0, c.content.Length).content);
			if (c.type == CmdType.B_VOICE_MSG) voices.Add(BVoiceMsg.ParseFrom(c.content, 0, c.content.Length));
		}
		/// <summary>
		/// Left empty: this client does nothing when its connection fails or drops.
		/// </summary>
		public void ResponseCanNotConnectToServer() { }
		public void ResponseDisConnectToServer() { }
	}

	/// <summary>Seated by the start in seat 0, chat logged in, "other" in seat 1 if wanted, playing if asked.</summary>
	static Other Seat(object state, bool withOther = true)
	{
		SitDown();
		Other other = null;
		if (withOther)
		{
			other = new Other();
			// Two logins are needed: one from the start's own login and one from `Other`.
			Until(() => chat.Received.OfType<ULogin>().Count() == 2);
			// CTable field 7 is seat 1, so this seats `other` at our table. The wait on
			// windPlayers[1] confirms that the client applied it.
			PushTable(MyTable().Msg(7, User("other", "对家")));
			Until(() => GameEventManager.windPlayers[1] != null);
		}
		// A round starts only for the Playing state, with a one-card hand.
		if (state is StateManager.Playing) StartRound(53);
		FrameLoop.Step(0.02f);	// the chat panel follows the state
		return other;
	}

	/// <summary>
	/// The newest entry in the chat log. Last() throws if the log is still empty.
	/// </summary>
	static ChatBubble LastBubble { get { return ChatPanel.Instance.chatBubbles.Last(); } }
	/// <summary>
	/// Children are appended as they are created, so the last child is the most recent. There must
	/// be at least one child.
	/// </summary>
	static Transform Newest(Transform parent) { return parent.GetChild(parent.childCount - 1); }
	/// <summary>
	/// A wrong path makes Find return null, and the call then throws instead of passing silently.
	/// </summary>
	static void Click(Transform t, string path) { t.Find(path).gameObject.SendMessage("OnClick"); }
	/// <summary>
	/// Returns null while no toast exists, so `Until` comparisons keep waiting instead of throwing.
	/// </summary>
	static string NewestToast
	{
		get
		{
			Transform t = ToastPanel.Instance.toastRespawnParent;
			return t.childCount == 0 ? null : Newest(t).GetComponent<Toast>().toastLabel.text;
		}
	}

	/// <summary>
	/// A sine that moves 0.3 rad per sample, scaled to `peak`. For example, Wave(0.25f, 8000) gives
	/// 8000 samples within ±0.25 that come close to the peak many times.
	/// </summary>
	static float[] Wave(float peak, int n) { return Enumerable.Range(0, n).Select(i => peak * Mathf.Sin(i * 0.3f)).ToArray(); }

	/// <summary>
	/// Builds a mono clip at 8000 Hz, so `samples` sets the length: 4000 samples is 0.5 s and 8000
	/// is 1 s. The clip is Speex-encoded into the bytes a voice message carries.
	/// </summary>
	static byte[] Voice(float peak, int samples)
	{
		AudioClip clip = AudioClip.Create("v", samples, 1, 8000, false, false);
		clip.SetData(Wave(peak, samples), 0);
		return new UnitySpeex.ClipEncoder(clip).Data;
	}

	static float[] Samples(AudioClip clip)
	{
		// Sized from clip.samples, so the array holds the whole clip from offset 0.
		float[] s = new float[clip.samples];
		clip.GetData(s, 0);
		return s;
	}

	/// <summary>Holds the voice button for `seconds`, a voice of that peak in the microphone, then waits for the recording's end.</summary>
	static void Speak(float seconds, float peak)
	{
		// The microphone must be fed before the press, so the recording has audio to take.
		Microphone.Feed(Wave(peak, 8000));
		GameObject yuyin = ChatPanel.Instance.sendBoxParent.Find("Button-Yuyin").gameObject;
		// The press and the release mark the recording. FrameLoop.Run advances simulated time
		// while the button is held.
		yuyin.SendMessage("OnPress", true);
		FrameLoop.Run(seconds);
		yuyin.SendMessage("OnPress", false);
		// Waits out the recording's tail after release, plus margin, before the caller checks the
		// results.
		FrameLoop.Run(0.6f);
	}

	[Fact]
	public void PhrasesAndEmoticonsReachTheTableAsCloudsAndLogBubbles()
	{
		// The seat panel state, so no round is started and the chat uses the seat-panel layout.
		Other other = Seat(new StateManager.WindSubPanel());
		ChatPanel panel = ChatPanel.Instance;
		panel.ShowLiaotianSubPanel();
		FrameLoop.Step(0.02f);
		LiaotianSubPanel.Instance.duanyuBtnList[2].SendMessage("OnClick");
		// Waits for both ends: the local log bubble and the copy that reached `other` through the
		// server.
		Until(() => panel.chatBubbles.Count == 1 && other.texts.Count == 1);
		// Sending a phrase closes the sub panel.
		Assert.False(LiaotianSubPanel.Instance.gameObject.activeSelf);
		Assert.Equal("我等到花都谢了", other.texts[0]);
		// My own bubble puts the content first and my nickname after a colon. Bubbles from other
		// players put the nickname first.
		Assert.Equal("我等到花都谢了:" + MyInfo.Nickname, LastBubble.label.text);
		TextCloud cloud = Newest(panel.cloudParent).GetComponent<TextCloud>();
		Assert.Equal((Vector2)panel.windCloudPositions[0], (Vector2)cloud.transform.localPosition);	// it drifts along z
		Assert.Equal(0, cloud.padSpr.transform.localEulerAngles.y, 3);

		// A bracketed emoticon name is not printed as text. The bubble label keeps only "对家:" and
		// the emoticon is drawn as a sprite.
		other.Say("[大笑]");
		Until(() => panel.chatBubbles.Count == 2);
		cloud = Newest(panel.cloudParent).GetComponent<TextCloud>();
		Assert.Equal((Vector2)panel.windCloudPositions[1], (Vector2)cloud.transform.localPosition);
		Assert.Equal(180, cloud.padSpr.transform.localEulerAngles.y, 3);	// mirrored at seat 1
		Assert.Equal("对家:", LastBubble.label.text);
		Assert.Equal("[大笑]", ((TextBubble)LastBubble).emoticonSprite.spriteName);

		// Field 15 is the audience, so this moves `other` from seat 1 to the watchers.
		PushTable(MyTable().Msg(15, User("other", "对家")));	// now watching: no seat, no figure
		Until(() => GameEventManager.watchers.Count == 1);
		other.Say("你好");
		Until(() => panel.chatBubbles.Count == 3);
		Assert.Equal("对家:你好", LastBubble.label.text);
		// Position and pivot are compared together as a single pair.
		Assert.Equal(new object[] { new Vector3(4, 0, 0), UIWidget.Pivot.Left }, new object[] { LastBubble.label.transform.localPosition, LastBubble.label.pivot });	// another's sits on the left
		// A watcher has no figure at the table, so the text goes to the figureless cloud parent.
		Assert.Equal("对家:你好", Newest(panel.figurelessCloudParent).GetComponent<FigurelessTextCloud>().phraseLbl.text);
		Assert.Empty(Debug.Errors);

		// Keeps a reference so the check after leaving can show the bubble object was destroyed,
		// not just taken out of the list.
		ChatBubble first = panel.chatBubbles[0];
		LeaveTable();	// leaving the table clears its chat
		Assert.Empty(panel.chatBubbles);
		Assert.False(first);
	}

	[Fact]
	public void TypedTextIsSentAndClearedEmptyOnlyWarnsEnterSendsOnDesktop()
	{
		Other other = Seat(new StateManager.WindSubPanel());
		LiaotianSubPanel sub = LiaotianSubPanel.Instance;
		ChatPanel.Instance.ShowLiaotianSubPanel();
		// An empty input only brings a toast, and the sub panel stays open.
		Click(sub.transform, "Button-Send");
		Assert.Equal("至少输一点儿内容吧", NewestToast);
		Assert.True(sub.gameObject.activeSelf);
		sub.customTextInput.text = "打得好";
		Click(sub.transform, "Button-Send");
		// A successful send empties the input and closes the sub panel.
		Assert.Equal(string.Empty, sub.customTextInput.text);
		Assert.False(sub.gameObject.activeSelf);

		for (int i = 0; i < 2; i++)	// the first Enter opens the panel, the second sends
		{
			Input.PressKey(KeyCode.Return);
			FrameLoop.Step(0.02f);
			Input.ReleaseKey(KeyCode.Return);
			FrameLoop.Step(0.02f);
			Assert.Equal(i == 0, sub.gameObject.activeSelf);
			// The text set on the first pass is what the second Enter sends. The assignment after
			// the second Enter goes into a closed panel and is never sent.
			sub.customTextInput.text = "再来";
		}
		Until(() => other.texts.Count == 2);
		// The server got exactly these two sends, in order.
		Assert.Equal(new[] { "打得好", "再来" }, chat.Received.OfType<USendTextMsg>().Select(m => m.content));
		// The recipients are everyone at the table, me included.
		Assert.Equal(new[] { MyInfo.Username, "other" }, chat.Received.OfType<USendTextMsg>().First().to_usernames);
	}

	[Fact]
	public void ChatButtonTogglesTheSubPanelTabsListPhrasesAndEmoticonsLayoutFollowsTheState()
	{
		// Starts playing without a second client, to get the in-game layout.
		Seat(new StateManager.Playing(), false);
		GameUI game = GameUI.Instance;
		ChatPanel panel = ChatPanel.Instance;
		// In Playing the panel is anchored at the bottom. The hall values checked after LeaveTable
		// are the other layout.
		Assert.Equal(UIAnchor.Side.Bottom, panel.myAnchor.side);
		Assert.Equal(new Vector3(-282, -100, 0), panel.sendBoxParent.localPosition);
		Assert.Equal(320, panel.cloudParent.localPosition.y);

		Click(panel.sendBoxParent, "Button-Liaotian");
		FrameLoop.Step(0.02f);
		LiaotianSubPanel sub = LiaotianSubPanel.Instance;
		Assert.True(sub.gameObject.activeSelf);
		// While the sub panel is open, game input is disabled. Closing it turns input back on.
		Assert.False(game.IsInputEnabled);
		Assert.Equal(28, sub.duanyuPageSys.transform.childCount);
		// The 11th button starts the second page at x = pageWidth, so the first page holds buttons
		// 0 to 9.
		Assert.Equal(sub.duanyuPageSys.pageWidth, sub.duanyuBtnList[10].transform.localPosition.x);	// 10 to a page
		// The emoticon buttons follow ChatScene.Emoticons in ordinal order, not in their declared
		// order.
		Assert.Equal(ChatScene.Emoticons.OrderBy(e => e, StringComparer.Ordinal), sub.biaoqingBtnList.Select(b => b.Text));

		Click(panel.sendBoxParent, "Button-Liaotian");
		Assert.False(sub.gameObject.activeSelf);
		Assert.True(game.IsInputEnabled);
		LeaveTable();
		Assert.Equal(UIAnchor.Side.Center, panel.myAnchor.side);
		Assert.Equal(new Vector3(269, 18, 0), panel.sendBoxParent.localPosition);
		Assert.Equal(0, panel.cloudParent.localPosition.y);
		// Only a known, bracketed name counts. An unknown bracketed name, a bare name and null all
		// return false.
		Assert.True(ChatPanel.GetIsEmoticon("[再见]"));
		Assert.False(ChatPanel.GetIsEmoticon("[没有]") || ChatPanel.GetIsEmoticon("再见") || ChatPanel.GetIsEmoticon(null));
	}

	[Fact]
	public void VoiceIsRecordedSentHeardAndCostsASpeaker()
	{
		Other other = Seat(new StateManager.WindSubPanel());
		// With no speakers, pressing to talk opens the buy panel and sends nothing to the server.
		MyInfo.Instance.SetItemCount("speaker", 0);
		Speak(0.1f, 0.25f);
		Assert.True(BuyPanel.HasInstance);
		Assert.Empty(chat.Received.OfType<USendVoiceMsg>());

		MyInfo.Instance.SetItemCount("speaker", 5);
		Speak(1, 0.25f);
		ChatPanel panel = ChatPanel.Instance;
		Until(() => panel.chatBubbles.Count == 1 && other.voices.Count == 1);
		// One successful voice costs one speaker, 5 to 4, and the in-game counter label follows.
		Assert.Equal(4, MyInfo.Instance.GetItemCount("speaker"));
		Assert.Equal("4", FirstPersonGamePanel.Instance.lblSpeakerCount.text);
		Assert.Equal("2\":" + MyInfo.Nickname, LastBubble.label.text);	// 1 s held and 0.5 s after release
		Assert.Equal(panel.windCloudPositions[0], Newest(panel.cloudParent).localPosition);
		// Reverses what `Voice` does: it reads the Ogg Speex bytes, the frames, a clip and then
		// the samples.
		float[] heard = Samples(new UnitySpeex.ClipDecoder(new Speex.OggSpeexDecoder(other.voices[0].content).GetSpeexFrames()).GetClip());
		// Allows ±200 samples around 12000.
		Assert.InRange(heard.Length, 11800, 12200);
		Assert.Equal(1f, heard.Max(), 2);	// normalised from a peak of 0.25

		// 4000 samples at 8000 Hz is 0.5 s, which shows as 1". The 1.5 s recording above shows as
		// 2".
		other.Send(CmdType.U_SEND_VOICE_MSG, new USendVoiceMsg("other", new List<string> { MyInfo.Username }, Voice(0.5f, 4000)).GetData());
		Until(() => panel.chatBubbles.Count == 2);
		Assert.Equal("对家:1\"", LastBubble.label.text);
		AudioCloud cloud = Newest(panel.cloudParent).GetComponent<AudioCloud>();
		Assert.Equal(panel.windCloudPositions[1], cloud.transform.localPosition);
		// An incoming voice plays without any click.
		Assert.Contains(cloud.audio.clip, AudioSource.PlayedClips);
	}

	[Fact]
	public void VoiceResultsWarnWhenNobodyHearsOrSpeakersRunOut()
	{
		Seat(new StateManager.WindSubPanel(), false);
		// Field 8 seats "away" in seat 2. That user never logs into chat, so nobody is there to
		// hear.
		PushTable(MyTable().Msg(8, User("away", "不在")));
		Until(() => GameEventManager.windPlayers[2] != null);
		Speak(0.5f, 0.5f);
		Until(() => NewestToast == "没人听你说话哦！");
		// The server still counts 5, so a voice nobody hears costs no speaker.
		Assert.Equal(5, chat.GetSpeakers(MyInfo.Username));

		// The plain table empties seat 2, leaving me alone at the table.
		PushTable(MyTable());
		Until(() => GameEventManager.windPlayers[2] == null);
		Speak(0.5f, 0.5f);	// talking to nobody still costs a speaker
		Until(() => MyInfo.Instance.GetItemCount("speaker") == 4);

		// Only the server's count is set to 0. The client still holds 4 until the refusal tells it
		// otherwise.
		chat.SetSpeakers(MyInfo.Username, 0);
		Speak(0.5f, 0.5f);
		Until(() => NewestToast == "对不起，您的喇叭数量不够！");
		Assert.Equal(0, MyInfo.Instance.GetItemCount("speaker"));
		// Across the three attempts, exactly one bubble is logged.
		Assert.Single(ChatPanel.Instance.chatBubbles);
	}

	[Fact]
	public void SystemNewsRollsInTurnAndSystemVoicePlaysInTheSystemSlot()
	{
		HallTests.LogIn();
		// Both news items arrive together. The panel shows them one after the other, not side by
		// side.
		chat.PushToAll(CmdType.B_SYS_TEXT_MSG, new MessageWriter().Str(1, "欢迎").GetData());
		chat.PushToAll(CmdType.B_SYS_TEXT_MSG, new MessageWriter().Str(1, "比赛开始").GetData());
		UILabel news = RollingNewsPanel.Instance.newsLabel;
		Until(() => news.text == "欢迎");
		// After 3 more seconds the first item is still showing.
		FrameLoop.Run(3f);
		Assert.Equal("欢迎", news.text);
		Until(() => news.text == "比赛开始");

		// 8000 samples is 1 s, so the log shows 1". System voices use the figureless cloud with
		// the system's name.
		chat.PushToAll(CmdType.B_SYS_VOICE_MSG, new MessageWriter().Msg(1, Voice(0.5f, 8000)).GetData());
		Until(() => ChatPanel.Instance.chatBubbles.Count == 1);
		FigurelessAudioCloud cloud = Newest(ChatPanel.Instance.figurelessCloudParent).GetComponent<FigurelessAudioCloud>();
		Assert.Equal("系统:", cloud.nicknameLbl.text);
		Assert.Contains(cloud.audio.clip, AudioSource.PlayedClips);
		Assert.Equal("系统:1\"", LastBubble.label.text);
	}

	[Fact]
	public void HeartbeatIsEchoedAndADroppedLinkLogsInAgainOnlyWhileLoggedIn()
	{
		HallTests.LogIn();
		// The heartbeat reply must carry the timestamp of the request unchanged.
		chat.PushTo(MyInfo.Username, CmdType.S_HB_REQ, new SHBReq(123456789).GetData());
		Until(() => chat.Received.OfType<UHBRes>().Any());
		Assert.Equal(123456789, chat.Received.OfType<UHBRes>().Single().timestamp);

		MyInfo.Instance.token = "saved-token";	// the start's visitor login has none to keep
		// The server drops the link. The client connects again and logs in with the token it kept.
		chat.Peers.Single().Close();
		Until(() => chat.Received.OfType<ULogin>().Count() == 2);
		Assert.Equal("saved-token", chat.Received.OfType<ULogin>().Last().token);

		// After logout, a dropped link must not be reopened.
		ExtendMenu.Load().SendMessage("OnLogoutBtnClick");
		chat.Peers.Single().Close();
		// Waits until no peers or pending connections are left. The 20 short frames that follow
		// give any reconnect time to show before the count is checked.
		Until(() => chat.Peers.Length == 0 && ServerConnection.PendingCount == 0);
		for (int i = 0; i < 20; i++) { FrameLoop.Step(0.02f); Thread.Sleep(5); }
		Assert.Empty(chat.Peers);
		Assert.Equal(2, chat.Received.OfType<ULogin>().Count());
	}
}
