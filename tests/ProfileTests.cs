/*
 * Drives the logged-in hall through its extend menu: the profile, the real-information form, Weibo
 * binding and status posting. Helpers log in with a chosen device id, send OnClick to objects
 * found by path, and open a fresh menu for each entry. Tests step FrameLoop after clicks that
 * close or replace panels, because a closed panel only compares false once a frame has ended.
 * Results are read from panel singletons, MyInfo, the last toast and the messages the test hall
 * server received.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Proto.FenmeTo;
using Servers;

/// <summary>The extend menu, the profile, Weibo binding and posting a status.</summary>
public class ProfileTests : SceneTest
{
	/// <summary>
	/// StartGame reads the device id, so it has to be set first. Until then polls until the state
	/// machine reaches the hall, and every test needs that before it touches the menu.
	/// </summary>
	static void LogIn(string deviceId = "abcdefgh")
	{
		SystemInfo.deviceUniqueIdentifier = deviceId;	// the visitor login's user name
		StartGame();
		Until(() => StateManager.State is StateManager.Hall);
	}

	/// <summary>
	/// With no path the message goes to the component's own object. Otherwise it goes to the
	/// descendant named by a slash-separated path such as "Group-Gender/Checkbox-Female".
	/// </summary>
	static void Click(Component c, string path = null)
	{
		(path == null ? c.transform : c.transform.Find(path)).gameObject.SendMessage("OnClick");
	}

	/// <summary>
	/// The returned array is in child order, which the first test ties to the buttons' stacking
	/// from the bottom up.
	/// </summary>
	static ExtendMenuButton[] OpenMenu()
	{
		Click(PersonInfoPanel.Instance.btnExtend.transform);
		return ExtendMenu.Instance.GetComponentsInChildren<ExtendMenuButton>();
	}

	static void ClickMenu(string text)
	{
		// Single throws if no button has this label or if two do, so a channel that drops an entry
		// makes this fail loudly.
		Click(OpenMenu().Single(b => b.uiLabel.text == text));
		// The step lets the closed menu be destroyed before the next OpenMenu, which would
		// otherwise find two menus.
		FrameLoop.Step(0.02f);
	}

	/// <summary>
	/// activeSelf reads only the object's own flag and ignores whether its parents are active.
	/// </summary>
	static bool Active(GameObject go) { return go.activeSelf; }

	[Fact]
	public void ExtendMenuStacksItsButtonsRunsOneAndClosesAndLogsOut()
	{
		LogIn();
		Assert.Equal("掼蛋新手", PersonInfoPanel.Instance.lblNickname.text);	// the frame shows the login
		Assert.Equal("figure-男", PersonInfoPanel.Instance.sprFigure.spriteName);
		ExtendMenuButton[] buttons = OpenMenu();
		ExtendMenu menu = ExtendMenu.Instance;
		// While the menu is open the extend button is hidden, and it comes back once a menu action
		// has run.
		Assert.False(Active(PersonInfoPanel.Instance.btnExtend));
		// Load hands back the open menu rather than building a second one.
		Assert.Same(menu, ExtendMenu.Load());
		Assert.Equal(new[] { "退出登录", "商店评星", "设置", "真实信息", "新浪微博", "个人信息", "VIP中心" }, buttons.Select(b => b.uiLabel.text));
		Assert.Equal("button-vip中心", buttons[6].uiSprite.spriteName);
		// Button i sits i button heights above oriPnt, so the seventh, VIP, button is 6 ×
		// MenuButtonHeight up.
		for (int i = 0; i < buttons.Length; i++)
			Assert.Equal(menu.oriPnt + Vector3.up * ProfileScene.MenuButtonHeight * i, buttons[i].transform.localPosition);
		// The collider is as tall as all seven buttons. The background below is the same height
		// plus 36 (-120 + 150 + 6).
		Assert.Equal(new Vector3(192, 7 * ProfileScene.MenuButtonHeight, 1), menu.fgCldr.localScale);
		Assert.Equal(new Vector3(192, 7 * ProfileScene.MenuButtonHeight - 120 + 150 + 6, 1), menu.uiSlcSpr.transform.localScale);

		Click(buttons[2]);	// settings: the action, then the menu closes and gives the extend button back
		FrameLoop.Step(0.02f);
		Assert.True(SettingsPanel.Instance);
		// A destroyed object compares false, so this checks that the menu is gone after the step.
		Assert.False(menu);
		Assert.True(Active(PersonInfoPanel.Instance.btnExtend));

		Component[] screens = { PersonInfoPanel.Instance, HallScene.Lobby, BillboardPanel.Instance, WindSubPanel.Instance, TiantiSubPanel.Instance };
		Assert.All(screens, s => Assert.True(s));
		ClickMenu("退出登录");
		Assert.Null(MyInfo.Instance);
		Assert.IsType<StateManager.NotLoggedIn>(StateManager.State);
		Assert.All(screens, s => Assert.False(s));	// the hall scene goes with the login
		// Logging out also tells the hall server that the client has left.
		Until(() => hall.Received.OfType<ULeaveHall>().Any());
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void MenuEntriesFollowChannelAndPlatformAndASecondMenuReplacesTheFirst()
	{
		LogIn();
		ClickMenu("商店评星");
		// The store-rating entry only shows a toast on a platform other than iOS.
		Assert.StartsWith("目前只有iOS版", LastToast());
		ClickMenu("真实信息");
		Assert.True(PrivacyPanel.Instance);
		Until(() => hall.Received.OfType<UGetPrivacy>().Any());
		ClickMenu("VIP中心");
		Assert.True(VIPInfoPanel.Instance);

		// With this sale channel the store-rating entry is not built, and the VIP entry is still
		// the top button.
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		ExtendMenuButton[] buttons = OpenMenu();
		Assert.DoesNotContain(buttons, b => b.uiLabel.text == "商店评星");
		Assert.Equal("VIP中心", buttons.Last().uiLabel.text);
		ExtendMenu first = ExtendMenu.Instance;
		// Shows a second menu directly while one is open. The newer menu wins and the older one is
		// destroyed.
		ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.extendMenuPrefab);
		FrameLoop.Step(0.02f);
		Assert.False(first);
		Assert.True(ExtendMenu.Instance);
		Assert.Single(Debug.Errors);	// "more than 1 ExtendMenu instance now!"
	}

	[Fact]
	public void ProfileShowsTheAccountFollowsTheHallAndSendsOnlyChangedFields()
	{
		LogIn();
		ClickMenu("个人信息");
		UserInfoPanel p = UserInfoPanel.Instance;
		// The 8-character user name keeps its first two and last two characters with four stars
		// between them. The test with "abc" shows a 3-character name keeping one at each end.
		Assert.Equal("ab****fg", p.lblUsername.text);
		// The device-id login is a visitor, so only the visitor group, with its regularize button,
		// is shown.
		Assert.True(Active(p.grpForVisitor));
		Assert.False(Active(p.grpForNonVisitor));
		Assert.Equal("掼蛋新手", p.iptNickname.text);
		Assert.True(p.chkMale.isChecked && !p.chkFemale.isChecked);
		Assert.Equal("爱掼蛋", p.iptDescription.text);
		Assert.Equal("", p.iptEmail.text);

		// CUser: username 1, nickname 2, email 17
		hall.PushToAll(CmdType.S_USER_INFO, new MessageWriter().Int(1, 0).Msg(2, new MessageWriter()
			.Str(1, "abcdefgh").Str(2, "推来的").Str(17, "a@b.c").GetData()).GetData());
		// The push is handled asynchronously, so the test polls for the e-mail before checking the
		// nickname.
		Until(() => p.iptEmail.text == "a@b.c");
		Assert.Equal("推来的", p.iptNickname.text);

		// An empty nickname is refused with a toast before anything is sent.
		p.iptNickname.text = "";
		Click(p, "Button-Save");
		Assert.Equal("昵称不能为空!", LastToast());
		p.iptNickname.text = "推来的";
		Click(p, "Group-Gender/Checkbox-Female");	// the pair is a radio group: 男 unticks
		Assert.False(p.chkMale.isChecked);
		Click(p, "Button-Save");
		// MyInfo changes only when the hall's reply comes back, so the test waits for it.
		Until(() => MyInfo.Instance.gender == 0);
		UEditUserInfo sent = hall.Received.OfType<UEditUserInfo>().Single();
		Assert.True(sent.has_new_sex && sent.new_sex == 0);
		// The nickname equals the pushed value and the e-mail and description are unchanged, so
		// only the sex field is marked present.
		Assert.False(sent.has_new_nickname || sent.has_email || sent.has_description);
		Assert.True(p.chkFemale.isChecked && !p.chkMale.isChecked);
		Click(p, "Group-Gender/Checkbox-Male");
		Click(p, "Group-Gender/Checkbox-Male");	// a ticked radio box stays ticked
		Click(p, "Button-Save");
		Until(() => MyInfo.Instance.gender == 1);
		sent = hall.Received.OfType<UEditUserInfo>().Last();
		Assert.True(sent.has_new_sex && sent.new_sex == 1);

		// Regularizing replaces the profile panel instead of stacking on it.
		Click(p, "Group-Visitor/Button-Regularize");
		FrameLoop.Step(0.02f);
		Assert.True(VisitorRegularizePanel.Instance);
		Assert.False(p);
	}

	static PrivacyInfoSlot Slot(string name)
	{
		// SingleOrDefault gives null while the hall's data has not arrived, which is what callers
		// poll for. It throws if two rows share a label.
		return PrivacyPanel.Instance.slotsTable.GetComponentsInChildren<PrivacyInfoSlot>().SingleOrDefault(s => s.leftLabel.text == name);
	}

	[Fact]
	public void RealInfoShowsTheHallsFieldsAndSavesTheChangedOne()
	{
		LogIn();
		ClickMenu("真实信息");
		Until(() => Slot("真实姓名") != null);
		Assert.Equal(9, PrivacyPanel.Instance.slotsTable.transform.childCount);	// the fields one can edit
		Assert.Equal("张三", Slot("真实姓名").rightInput.text);
		Assert.Equal("南京", Slot("所在城市").rightInput.text);
		Assert.Equal("", Slot("公司").rightInput.text);
		// An empty editable field gets no bottom label.
		Assert.False(Slot("公司").bottomLabel);
		Slot("所在城市").rightInput.text = "苏州";
		Click(PrivacyPanel.Instance, "Button-Save");
		Until(() => LastToast() == "修改成功");
		Proto.Model.CUserPrivacy sent = hall.Received.OfType<USubmitPrivacy>().Single().privacy_data;
		// The privacy message's ToString lists only the fields set, so only the changed city
		// appears.
		Assert.Equal("CUserPrivacy:;city=苏州", sent.ToString());
		Slot("真实姓名").rightInput.text = "李四";	// each save sends what changed since the last one
		Click(PrivacyPanel.Instance, "Button-Save");
		Slot("所在城市").rightInput.text = "南京";
		Click(PrivacyPanel.Instance, "Button-Save");
		// The three saves are answered asynchronously, so the test waits for all of them before
		// comparing the last two.
		Until(() => hall.Received.OfType<USubmitPrivacy>().Count() == 3);
		Assert.Equal(new[] { "CUserPrivacy:;realname=李四", "CUserPrivacy:;city=南京" },
			hall.Received.OfType<USubmitPrivacy>().Skip(1).Select(s => s.privacy_data.ToString()));

		Click(PrivacyPanel.Instance, "Button-Close");
		FrameLoop.Step(0.02f);
		ClickMenu("真实信息");
		// Reopening the panel refetches from the hall, so it shows the values saved above.
		Until(() => Slot("真实姓名") != null && Slot("真实姓名").rightInput.text == "李四");
		Assert.Equal("南京", Slot("所在城市").rightInput.text);

		// Device data is shown, not edited: in the bottom label, without the input.
		hall.PushToAll(CmdType.S_PRIVACY_RESULT, new MessageWriter().Int(1, 0).Msg(2, new MessageWriter().Str(21, "iPad").GetData()).GetData());
		Until(() => Slot("设备") != null);
		// One more frame lets the new row lay out before its labels are read.
		FrameLoop.Step(0.02f);
		Assert.Equal("iPad", Slot("设备").bottomLabel.text);
		Assert.False(Slot("设备").rightInput);
		// The device row is added to the nine editable rows.
		Assert.Equal(10, PrivacyPanel.Instance.slotsTable.transform.childCount);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ShortNamesMaskToFirstAndLastAndAnAccountIsNoVisitor()
	{
		LogIn("abc");
		// The device id is changed after login, and the panel loaded next shows the account groups
		// instead of the visitor ones.
		SystemInfo.deviceUniqueIdentifier = "another device";
		UserInfoPanel.Load();
		UserInfoPanel p = UserInfoPanel.Instance;
		Assert.Equal("a*c", p.lblUsername.text);
		Assert.True(Active(p.grpForNonVisitor));
		Assert.False(Active(p.grpForVisitor));
		Click(p, "Group-NonVisitor/Button-EditPassword");
		FrameLoop.Step(0.02f);
		Assert.True(EditPasswordPanel.Instance);
		Assert.False(p);
	}

	[Fact]
	public void WeiboBindingBindsPostsFollowsAndCancels()
	{
		LogIn();
		ClickMenu("新浪微博");
		BindSNSPanel p = BindSNSPanel.Instance;
		Assert.Equal("未绑定", p.lblWeiboNickname.text);
		Assert.True(Active(p.grpUnbound) && Active(p.btnQuickBind));
		Assert.False(Active(p.grpBound) || Active(p.btnSafeBind));	// safe bind only on mobiles

		// The account is checked before the password. Each missing field stops the bind with its
		// own toast and leaves MyInfo.weibo null.
		Click(p, "Group-Unbound/Button-QuickBind");
		Assert.StartsWith("请填写正确的新浪微博登录账号", LastToast());
		p.weiboEmail.text = "me@weibo";
		Click(p, "Group-Unbound/Button-QuickBind");
		Assert.StartsWith("请填写正确的新浪微博登录密码", LastToast());
		Assert.Null(MyInfo.Instance.weibo);
		p.weiboPsw.text = "secret";
		Click(p, "Group-Unbound/Button-QuickBind");
		Assert.Equal("正在登录微博", LastToast());
		// The binding object exists with a token right after the click, before the panel has
		// refreshed.
		WeiboSSO weibo = MyInfo.Instance.weibo;
		Assert.True(weibo.HasToken);

		FrameLoop.Step(0.02f);	// the sign-in's answer: the panel refreshes, the hall gets the token
		Assert.Equal("me@weibo", p.lblWeiboNickname.text);
		Until(() => hall.Received.OfType<USubmitWeiboInfo>().Any());
		Assert.NotEmpty(hall.Received.OfType<USubmitWeiboInfo>().Single().token);
		Assert.True(Active(p.grpBound));
		// The status text starts as one of the panel's default texts.
		Assert.Contains(p.iptTextWeibo.text, BindSNSPanel.DEFAULT_TEXTS);
		Assert.Equal("成为粉丝", p.btnLblFollowUs.text);
		Click(p, "Group-Bound/Button-FollowUs");
		FrameLoop.Step(0.02f);	// the follow's answer: the open panel refreshes
		Assert.True(weibo.hasFollowedUs);
		Assert.Equal("访问爱掼蛋", p.btnLblFollowUs.text);
		// Once following, the same button opens a page instead, which is recorded as one opened
		// URL.
		Click(p, "Group-Bound/Button-FollowUs");
		Assert.Single(Application.OpenedURLs);

		p.iptTextWeibo.text = "好玩";
		Click(p, "Group-Bound/Button-Fabu");
		p.iptTextWeibo.text = "真好玩@爱掼蛋";
		Click(p, "Group-Bound/Button-Fabu");
		p.iptTextWeibo.text = "";
		Click(p, "Group-Bound/Button-Fabu");
		Assert.Equal("发空微博？无聊了吧~~", LastToast());
		// Text without the mention tag gets it appended, text that already has it is posted as it
		// is, and empty text is refused without posting.
		Assert.Equal(new[] { "好玩@爱掼蛋", "真好玩@爱掼蛋" }, weibo.postedStatuses);

		Click(p, "Group-Bound/Button-CancelBind");
		Assert.Null(MyInfo.Instance.weibo);
		Assert.Equal("未绑定", p.lblWeiboNickname.text);
		Until(() => hall.Received.OfType<USubmitWeiboInfo>().Count() == 2);
		USubmitWeiboInfo sent = hall.Received.OfType<USubmitWeiboInfo>().Last();
		// Cancelling clears the binding locally and sends the hall a present but empty token.
		Assert.True(sent.has_token && sent.token == "");
	}

	[Fact]
	public void BindingPanelFollowsPlatformAndQuery()
	{
		LogIn();
		// On iPhone the safe-bind button replaces quick bind.
		Application.platform = RuntimePlatform.IPhonePlayer;
		BindSNSPanel.Load();
		BindSNSPanel p = BindSNSPanel.Instance;
		Assert.False(Active(p.btnQuickBind));
		Assert.True(Active(p.btnSafeBind));

		// A binding known by its token only (the game makes none): the user is still being queried.
		MyInfo.Instance.weibo = new WeiboSSO("k", "s", new Proto.Model.Weibo { has_weibo_token = true, weibo_token = "t" });
		// RefreshInterface is static and updates the open panel from MyInfo.
		BindSNSPanel.RefreshInterface();
		Assert.Equal("正在查询", p.lblWeiboNickname.text);
	}

	/// <summary>Weibo's quick bind from the menu.</summary>
	static BindSNSPanel QuickBind()
	{
		// No frame is stepped here, so the sign-in's answer is handled at the caller's next step.
		ClickMenu("新浪微博");
		BindSNSPanel p = BindSNSPanel.Instance;
		p.weiboEmail.text = "me@weibo";
		p.weiboPsw.text = "secret";
		Click(p, "Group-Unbound/Button-QuickBind");
		return p;
	}

	[Fact]
	public void QuickBindDuringPlayOpensThePostingPanel()
	{
		GameTests.SitDown();
		GameTests.StartRound(53);
		BindSNSPanel p = QuickBind();
		// When the answer comes during a round, the binding panel closes and the posting panel
		// opens in its place.
		FrameLoop.Step(0.02f);
		Assert.False(p);
		Assert.True(UpdateStatusPanel.Instance);
	}

	[Fact]
	public void PostingAStatusShowsThePhotoAndSendsItByTheCheckbox()
	{
		LogIn();
		QuickBind();
		UpdateStatusPanel.Load();	// no photo: nothing loads
		FrameLoop.Step(0.02f);
		// With no photo address nothing loads, so the photo keeps no material.
		Assert.Null(UpdateStatusPanel.Instance.photo.material);
		UpdateStatusPanel.Instance.uiInput.text = "赢了";
		// With the checkbox cleared, the status goes out without a picture and the panel closes.
		UpdateStatusPanel.Instance.chkWithPhoto.isChecked = false;
		Click(UpdateStatusPanel.Instance, "Button-Fabu");
		FrameLoop.Step(0.02f);
		Assert.False(UpdateStatusPanel.Instance);

		// A temporary file stands in for the current photo. Its contents give the 64-pixel width
		// asserted below.
		string png = Path.GetTempFileName();
		File.WriteAllBytes(png, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 });
		PhotoManager.Instance.curPhotoUploadAddr = png;
		PhotoManager.Instance.curPhotoWWWAddr = png.TrimStart('/');	// no leading "/": the "file:///" form
		UpdateStatusPanel.Load();
		FrameLoop.Run(0.1f);	// Start, then the WWW
		UpdateStatusPanel s = UpdateStatusPanel.Instance;
		Assert.Equal(64, s.photo.material.mainTexture.width);
		s.uiInput.text = "看我@爱掼蛋";
		Click(s, "Button-Fabu");
		// The file is deleted right after the click, and the picture is still recorded by its
		// path.
		File.Delete(png);
		FrameLoop.Step(0.02f);
		Assert.Equal("正在上传图片，请耐心等待", LastToast());
		// The first status came from the photo-less panel above, with the mention tag appended.
		Assert.Equal(new[] { "赢了@爱掼蛋", "看我@爱掼蛋" }, MyInfo.Instance.weibo.postedStatuses);
		Assert.Equal(new[] { png }, MyInfo.Instance.weibo.postedPictures);

		PhotoManager.Instance.curPhotoWWWAddr = png;	// gone: no preview, no error
		UpdateStatusPanel.Load();
		FrameLoop.Run(0.1f);
		Assert.Null(UpdateStatusPanel.Instance.photo.material);
		Assert.Empty(Debug.Errors);
	}
}
