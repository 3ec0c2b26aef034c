using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Stopwatch = System.Diagnostics.Stopwatch;
using Proto.Model;
using UnityEngine;
using Xunit;

/// <summary>Issue 10: the store, the buy panel, refill and recharge, the lobby's tips and daily goods.</summary>
public class StoreTests : SceneTest
{
	static void Until(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.ElapsedMilliseconds < 5000, "timed out");
			FrameLoop.Step(0.02f);
			Thread.Sleep(1);
		}
	}

	static void LogIn()
	{
		MyInfo.Instance = null;
		StoreKitBinding.Reset();
		StartGame();
		Until(() => StateManager.State is StateManager.Hall);
	}

	static int Got<T>(object[] received) { return received.OfType<T>().Count(); }

	static void Click(Component panel, string button, string message = "OnClick", object arg = null)
	{
		panel.transform.Find(button).gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static string LastToast()
	{
		Transform t = ToastPanel.Instance.toastRespawnParent;
		return t.GetChild(t.childCount - 1).GetComponent<Toast>().toastLabel.text;
	}

	/// <summary>The frames of the tab's page, once replaced ones are gone at the end of a frame.</summary>
	static string[] Frames(InStoreSubPanel tab)
	{
		FrameLoop.Step(0.02f);
		Transform p = tab.myPageSys.transform;
		return Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i)).Where(c => c).Select(c => c.name).ToArray();
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Exception);
	}
	static RefillProduct Product(string name, string description, params int[] channels)
	{
		Prepayment p = new Prepayment { name = name, displayName = name, description = description, price = 1000, currency_type = CurrencyType.C_CASH, currency_count = 10000 };
		p.channels.AddRange(channels);
		return new RefillProduct(p);
	}

	[Fact]
	public void StoreOpensOnceSlidesToTheTabAndFollowsMyMoney()
	{
		LogIn();
		StorePanel.Load(StorePanel.StateType.InGame, StorePanel.SubPanelName.Bag);
		StorePanel store = StorePanel.Instance;
		Assert.Same(ForegroundUI.Instance.respawnTra, store.transform.parent);
		Until(() => Got<Proto.FenmeTo.UMyBag>(hall.Received) == 1);
		StorePanel.Load(StorePanel.StateType.InGame, StorePanel.SubPanelName.Bag);	// the same tab asks again
		Until(() => Got<Proto.FenmeTo.UMyBag>(hall.Received) == 2);
		Assert.Same(store, StorePanel.Instance);
		FrameLoop.Step(0.02f);
		Assert.True(store.undefaultGroup && !store.defaultGroup);
		Assert.Equal(new[] { "Item speaker", "Item kickCard", "Item deskCoffee" }, Enumerable.Range(0, 3).Select(i => BagSubPanel.Instance.framesTable.transform.GetChild(i).name));

		var tabs = new[] { Tuple.Create(StorePanel.SubPanelName.Purchase, 113f, 0), Tuple.Create(StorePanel.SubPanelName.Bag, -9887f, 1),
			Tuple.Create(StorePanel.SubPanelName.Refill, -19887f, 2), Tuple.Create(StorePanel.SubPanelName.Exchange, -29887f, 3) };
		foreach (var tab in tabs)
		{
			store.springPositionArrow.enabled = false;
			StorePanel.Load(StorePanel.StateType.InGame, tab.Item1);
			Assert.Equal(tab.Item2, store.subPanelParent.localPosition.x);
			Assert.Equal(StoreScene.ArrowTargets[tab.Item3], store.springPositionArrow.target);
			Assert.True(store.springPositionArrow.enabled);
		}
		FrameLoop.Run(1);
		Assert.True(Vector3.Distance(StoreScene.ArrowTargets[3], store.springPositionArrow.transform.localPosition) < 0.01f);

		// Purchase pages follow the store tags; exchange lists the hall's offers.
		Assert.Equal(new[] { "Goods:speaker", "Goods:kickCard" }, Frames(PurchaseSubPanel.Instance));
		Click(PurchaseSubPanel.Instance, "Button-Nav2");
		Assert.Equal(new[] { "Goods:lockCard", "Goods:deskCoffee" }, Frames(PurchaseSubPanel.Instance));
		Assert.False(PurchaseSubPanel.Instance.navButtons[2].isEnabled);
		Click(ExchangeSubPanel.Instance.myPageSys, "Exchange:cash2coin/Button-Exchange");
		Assert.Equal("cash2coin", ExchangePanel.Instance.product);

		MyInfo.Instance.money = 4321;
		MyInfo.Instance.cash = 12;
		FrameLoop.Step(0.02f);
		Assert.Equal("4321 [FFFFFF]▓[-]", store.lblMoney.text);
		Assert.Equal("12 [FFFFFF]㈠[-]", store.lblCash.text);

		StorePanel second = ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.storePanelPrefab).GetComponent<StorePanel>();
		FrameLoop.Step(0.02f);
		Assert.Same(second, StorePanel.Instance);
		Assert.True(store == null);
		second.Reset();
		Input.PressKey(KeyCode.Escape);
		FrameLoop.Step(0.02f);
		Assert.True(second == null);
		NoExceptions();
	}

	[Fact]
	public void BlockedPaymentsOpenNoRefill()
	{
		LogIn();
		UIManager.Instance.blockAllPayment = true;
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		Assert.False(StorePanel.Instance);
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Exchange);
		StorePanel.Instance.Reset(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		FrameLoop.Step(0.02f);
		Assert.Equal(113f, StorePanel.Instance.subPanelParent.localPosition.x);
		Assert.False(StorePanel.Instance.btnGotoRefill);
		Assert.True(StorePanel.Instance.defaultGroup && !StorePanel.Instance.undefaultGroup);
	}

	[Fact]
	public void BuyStepsByUnitsAndTheHallsReplyClosesThePanel()
	{
		LogIn();
		BuyPanel.Load(Commodity.GetCommodityByName("deskCoffee"));
		BuyPanel buy = BuyPanel.Instance;
		Assert.Equal(new[] { "咖啡", "单位:1个", "桌上的一杯咖啡", "1", "500金币" }, new[] { buy.lblDispName.text, buy.lblCount.text, buy.lblInfo.text, buy.lblInputAmout.text, buy.lblTotalCost.text });
		Assert.Equal(new Vector3(100, 60, 1), buy.pic.transform.localScale);	// 200 x 120 shrunk to fit
		Click(buy, "Button-GoMore");
		Assert.Equal("1000金币", buy.lblTotalCost.text);
		for (int i = 0; i < 3; i++) Click(buy, "Button-GoLess");
		Assert.Equal("0", buy.lblInputAmout.text);
		Click(buy, "Button-Confirm");
		Assert.Equal("到底买不买啊？\n啊能不要耍我啊？", LastToast());

		// Holding repeats from 0.5 s on, every 0.1 s, by more units the longer it is held.
		Click(buy, "Button-GoMore", "OnPress", true);
		FrameLoop.Run(2.02f);
		Click(buy, "Button-GoMore", "OnPress", false);
		int held = int.Parse(buy.lblInputAmout.text);
		Assert.InRange(held, 20, 40);	// 16 repeats
		FrameLoop.Run(1);
		Assert.Equal(held.ToString(), buy.lblInputAmout.text);
		Click(buy, "Button-GoLess", "OnPress", true);
		FrameLoop.Run(3);
		Click(buy, "Button-GoLess", "OnPress", false);
		Assert.Equal("0", buy.lblInputAmout.text);

		Click(buy, "Button-GoMore");
		Click(buy, "Button-GoMore");
		MyInfo.Instance.money = 1;
		Click(buy, "Button-Confirm");
		BuyPanel.CloseBuyPanelInterface("speaker");	// another product's reply leaves it open
		Until(() => MyInfo.Instance.money == 5000);
		Proto.FenmeTo.UBuyCommodity sent = hall.Received.OfType<Proto.FenmeTo.UBuyCommodity>().Single();
		Assert.Equal(new object[] { "deskCoffee", 2, 0 }, new object[] { sent.cname, sent.count, sent.currency_type });
		Assert.Equal(3, MyInfo.Instance.GetItemCount("deskCoffee"));
		FrameLoop.Step(0.02f);
		Assert.False(BuyPanel.HasInstance);
		NoExceptions();
	}

	[Fact]
	public void AtATableTheOrderGoesToTheGameServer()
	{
		LogIn();
		MyInfo.Instance.roomInfo = new CRoom();
		GameEventManager.Instance.RequestLogin(new Proto.GUCmd.ULogin(MyInfo.Username, ""));
		GameEventManager.Instance.RequestChooseTable(new Proto.GUCmd.UChooseTable(101, 1));
		Until(() => StateManager.IsInGServer);
		BuyPanel.Load(Commodity.GetCommodityByName("lockCard"));
		BuyPanel buy = BuyPanel.Instance;
		Assert.Equal(new Vector3(150, 100, 1), buy.pic.transform.localScale);	// a card keeps its size
		Assert.Equal("数 量", buy.lblCount.text);
		Click(buy, "Button-Confirm");
		Until(() => !BuyPanel.HasInstance);
		Assert.Equal("lockCard", game.Received.OfType<Proto.GUCmd.UBuyCommodity>().Single().cname);
		Assert.Empty(hall.Received.OfType<Proto.FenmeTo.UBuyCommodity>());

		BuyPanel.Load(Commodity.GetCommodityByName("expCard"));
		Assert.Equal("开发者很懒，没有留下任何信息", BuyPanel.Instance.lblInfo.text);
	}

	[Fact]
	public void RefillShowsWhatThisPlatformCanPayAndRechargeEndsUnpaid()
	{
		LogIn();
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		RefillSubPanel refill = RefillSubPanel.Instance;
		Assert.Equal(new[] { "Refill:RMB_6", "Refill:RMB_30", "Refill:RMB_1000" }, Frames(refill));
		RefillFrame big = refill.myPageSys.transform.Find("Refill:RMB_1000").GetComponent<RefillFrame>();
		Assert.Equal(new[] { "10000银票", "RMB￥1,000.00", "10000钻石" }, new[] { big.lblDispName.text, big.lblPrice.text, big.lblTargetCurrencyAmount.text });
		Assert.Equal("goodsicon-cashbox", big.sprPic.spriteName);

		long cash = MyInfo.Instance.cash;
		Click(big, "Button-Buy");
		RechargePanel recharge = RechargePanel.Instance;
		Assert.Equal(new[] { "10000银票", "RMB￥1,000.00", "支付宝网页" }, new[] { recharge.lblDispName.text, recharge.lblPrice.text, recharge.lblChannel.text });
		Click(recharge, "Button-Pay");
		Assert.Equal("http://pay.example.invalid/alipay", Application.OpenedURLs.Last());
		Assert.Equal(RechargePanel.UNPAID_TEXT, recharge.lblState.text);

		// On Android sold by Wiyun only the SMS channel pays: the big product's frame goes.
		Application.platform = RuntimePlatform.Android;
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Wiyun;
		RefillSubPanel.RefreshInterface();
		Assert.Equal(new[] { "Refill:RMB_6", "Refill:RMB_30" }, Frames(refill));
		Click(refill.myPageSys.transform.Find("Refill:RMB_6"), "Button-Buy");
		Assert.Same(recharge, RechargePanel.Instance);
		Assert.Equal(new[] { "60银票", "微云短信", "" }, new[] { recharge.lblDispName.text, recharge.lblChannel.text, recharge.lblState.text });
		Click(recharge, "Button-Pay");
		Assert.Equal(RechargePanel.UNPAID_TEXT, recharge.lblState.text);

		// Nowhere to pay: the button is off.
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Baoruan;
		recharge.Refresh(RefillProduct.GetProductByName("RMB_6"));
		Assert.False(recharge.btnPay.isEnabled);
		FrameLoop.Run(1);
		Assert.Equal(cash, MyInfo.Instance.cash);
		NoExceptions();
	}

	[Fact]
	public void OnAnAppStoreIPhoneAppleValidatesTheProductsAndThePurchaseEndsUnpaid()
	{
		LogIn();
		Application.platform = RuntimePlatform.IPhonePlayer;
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.AppStore;
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		Assert.Equal(RefillProduct.AlliOSProductIDString, StoreKitBinding.RequestedProductData.Single());
		Assert.Empty(Frames(RefillSubPanel.Instance));

		StoreKitBinding.MarkProductValid("com.calvalin.guandan.RMB_30");
		StorePanel.Instance.GotoRefillSubPanel();
		Assert.Equal(new[] { "Refill:RMB_30" }, Frames(RefillSubPanel.Instance));
		long cash = MyInfo.Instance.cash;
		Click(RefillSubPanel.Instance.myPageSys.transform.Find("Refill:RMB_30"), "Button-Buy");
		Assert.Equal("com.calvalin.guandan.RMB_30", StoreKitBinding.RequestedPurchases.Single());
		Assert.False(RechargePanel.Instance);
		Assert.Equal("购买未完成：" + StoreKitBinding.UNPAID, LastToast());
		Assert.Equal(cash, MyInfo.Instance.cash);
		Assert.Subset(new HashSet<string>(MobclickAgent.Events), new HashSet<string> { "enter_store", "enter_refill_panel", "refill_panel_click_goumai" });
	}

	[Fact]
	public void LobbyTipsTurnEverySixSecondsAnnouncementsEveryTwentyAndDailyGoodsOpenTheBuyPanel()
	{
		LogIn();
		CommonData.DailyGoodsList.Add("speaker");
		CommonData.AnnouncementList.AddRange(new[] { "甲", "乙", "丙" });
		try
		{
			LeftPanelTurn1 lobby = StoreScene.Lobby(StartScene.UILayer);	// the hall's scene, once logged in
			FrameLoop.Step(0.02f);
			Assert.Contains(lobby.LblGameTip.text, CommonData.TipList);
			Assert.Equal("喇叭", lobby.GdBtnDailyCommodity.lblDispName.text);
			string[] texts = lobby.AnmLblAnnouncement.texts;
			int first = Array.IndexOf(texts, lobby.AnmLblAnnouncement.label.text);
			Assert.True(first >= 0);

			lobby.LblGameTip.text = "旧";
			FrameLoop.Run(5.9f, 0.1f);
			Assert.Equal("旧", lobby.LblGameTip.text);
			Click(lobby, "Button-NextTip");
			Assert.Contains(lobby.LblGameTip.text, CommonData.TipList);
			lobby.LblGameTip.text = "旧";
			FrameLoop.Run(5.9f, 0.1f);	// the click restarted the 6 s
			Assert.Equal("旧", lobby.LblGameTip.text);
			FrameLoop.Run(0.2f, 0.1f);
			Assert.Contains(lobby.LblGameTip.text, CommonData.TipList);
			FrameLoop.Run(8.2f, 0.1f);
			Assert.Equal(texts[(first + 1) % 3], lobby.AnmLblAnnouncement.label.text);

			Click(lobby, "Button-DailyGoods/Button-Buy");
			Assert.Equal("喇叭", BuyPanel.Instance.lblDispName.text);

			CommonData.DailyGoodsList.Clear();
			LeftPanelTurn1 empty = StoreScene.Lobby(StartScene.UILayer);
			FrameLoop.Step(0.02f);
			Assert.False(empty.GdBtnDailyCommodity.gameObject.activeSelf);
			NoExceptions();
		}
		finally
		{
			CommonData.DailyGoodsList.Clear();
			CommonData.AnnouncementList.Clear();
		}
	}

	[Fact]
	public void ProductIdsComeFromTheNameAndTheDescriptionTags()
	{
		RefillProduct six = Product("RMB_6", "六元[3]{12}(6)"), ten = Product("USD_10_a", "[10]{10}(10)"), bare = Product("gold", "");
		Assert.Equal("com.calvalin.guandan.RMB_6", six.iOSProductID);
		Assert.Equal(new[] { "003", "012", "000066825006" }, new[] { six.WiyunProductID, six.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(six.description) });
		Assert.Equal(new[] { "010", "010", "000066825010" }, new[] { ten.WiyunProductID, ten.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(ten.description) });
		Assert.Equal(new string[] { null, null, null }, new[] { bare.WiyunProductID, bare.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(bare.description) });
		Assert.Equal(new[] { "RMB", "USD", "gold" }, new[] { six.RealCurrencyCode, ten.RealCurrencyCode, bare.RealCurrencyCode });

		RefillProduct.totalList.Clear();
		Assert.Equal("", RefillProduct.AlliOSProductIDString);
		RefillProduct.totalList.AddRange(new[] { six, ten, bare });
		Assert.Equal("com.calvalin.guandan.RMB_6,com.calvalin.guandan.USD_10_a,com.calvalin.guandan.gold", RefillProduct.AlliOSProductIDString);
		Assert.Same(ten, RefillProduct.GetProductByName("USD_10_a"));
		Assert.Null(RefillProduct.GetProductByName("USD"));
	}

	[Fact]
	public void OnlyTheFirstUsableChannelDecidesAndAppleMustKnowTheProduct()
	{
		new GameObject("AnalysisManager").AddComponent<AnalysisManager>().saleChannel = AnalysisManager.SaleChannelName.AppStore;
		Application.platform = RuntimePlatform.IPhonePlayer;
		PayChannel.ResetPayChannels(new List<PayChannel> { new PayChannel { pay_channel_id = PayChannel.CHANNEL_WEB_ALIPAY }, new PayChannel { pay_channel_id = PayChannel.CHANNEL_IOS_IAP } });
		// Web Alipay is off on the App Store build, channel 9 is unknown: Apple's channel decides.
		RefillProduct apple = Product("RMB_6", "", 9, PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP), other = Product("RMB_30", "", PayChannel.CHANNEL_IOS_IAP);
		RefillProduct.totalList.Clear();
		RefillProduct.totalList.AddRange(new[] { apple, other });
		Assert.False(apple.IsSupportedNow);
		RefillProduct.SetiOSGoodsValidation(new List<string> { "com.calvalin.guandan.RMB_6" });
		Assert.True(apple.IsSupportedNow);
		Assert.False(other.IsSupportedNow);
		Assert.False(Product("none", "").IsSupportedNow);

		// Elsewhere web Alipay comes first and answers alone; the flag no longer counts.
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		Assert.True(Product("web", "", PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP).IsSupportedNow);
	}
}
