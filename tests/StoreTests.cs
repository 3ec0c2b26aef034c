/*
 * Exercises the store, buy, refill and recharge panels and the lobby against the test hall and
 * game servers. Login resets StoreKitBinding's recorded requests, so the iOS tests see only their
 * own. Frames steps one frame so that replaced page frames are destroyed, then lists the page's
 * direct children. Purchases are checked two ways: in MyInfo once the server's reply has been
 * applied, and in the messages the servers received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Proto.Model;
using UnityEngine;
using Xunit;
using HallBuy = Proto.FenmeTo.UBuyCommodity;

/// <summary>The store, the buy panel, refill and recharge, the lobby's tips and daily goods.</summary>
public class StoreTests : SceneTest
{
	static void LogIn()
	{
		StoreKitBinding.Reset();
		StartGame();
		Until(() => StateManager.State is StateManager.Hall);
	}

	/// <summary>
	/// The message and its argument are given explicitly, so "OnPress" with true and then false can
	/// simulate holding a button down.
	/// </summary>
	static void Click(Component panel, string button, string message = "OnClick", object arg = null)
	{
		panel.transform.Find(button).gameObject.SendMessage(message, arg);
	}

	/// <summary>The frames of the tab's page, once replaced ones are gone at the end of a frame.</summary>
	static string[] Frames(InStoreSubPanel tab)
	{
		// Page frames that were replaced still exist until the frame ends, so the step comes
		// before the read.
		FrameLoop.Step(0.02f);
		// GetComponentsInChildren also returns the page itself and deeper descendants, and the
		// parent filter keeps only the frames.
		return tab.myPageSys.GetComponentsInChildren<Transform>().Where(t => t.parent == tab.myPageSys.transform).Select(t => t.name).ToArray();
	}

	/// <summary>
	/// Only exceptions fail the test; other logged errors are allowed.
	/// </summary>
	static void NoExceptions() { Assert.DoesNotContain(Debug.Entries, e => e.type == LogType.Exception); }

	/// <summary>
	/// Builds a refill product from a prepayment with the given name, description tags and
	/// pay-channel ids.
	/// </summary>
	static RefillProduct Product(string name, string description, params int[] channels)
	{
		Prepayment p = new Prepayment { name = name, description = description };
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
		// Each tab has its own x offset, and the Bag tab's is -9887.
		Assert.Equal(-9887f, store.subPanelParent.localPosition.x);
		StorePanel.Load(StorePanel.StateType.InGame, StorePanel.SubPanelName.Bag);	// the same tab asks again
		// Every Load asks the hall for the bag again, but the store panel stays the same instance.
		Until(() => hall.Received.OfType<Proto.FenmeTo.UMyBag>().Count() == 2);
		Assert.Same(store, StorePanel.Instance);
		FrameLoop.Step(0.02f);
		Assert.True(store.undefaultGroup && !store.defaultGroup);
		var tabs = new[] { StorePanel.SubPanelName.Purchase, StorePanel.SubPanelName.Refill, StorePanel.SubPanelName.Exchange };
		for (int i = 0; i < 3; i++)
		{
			// The arrow's spring is switched off first so that the check below proves Load
			// re-enabled it.
			store.springPositionArrow.enabled = false;
			StorePanel.Load(StorePanel.StateType.InGame, tabs[i]);
			// Purchase, Refill and Exchange slide to 113, -19887 and -29887, and the arrow aims at
			// targets 0, 2 and 3.
			Assert.Equal(new[] { 113f, -19887f, -29887f }[i], store.subPanelParent.localPosition.x);
			Assert.Equal(StoreScene.ArrowTargets[new[] { 0, 2, 3 }[i]], store.springPositionArrow.target);
			Assert.True(store.springPositionArrow.enabled);
		}

		// Purchase pages follow the store tags; exchange lists the hall's offers.
		Assert.Equal(new[] { "Goods:speaker", "Goods:kickCard" }, Frames(PurchaseSubPanel.Instance));
		Click(PurchaseSubPanel.Instance, "Button-Nav2");
		Assert.Equal(new[] { "Goods:lockCard", "Goods:deskCoffee" }, Frames(PurchaseSubPanel.Instance));
		// An exchange frame's button opens ExchangePanel with that frame's product.
		Click(ExchangeSubPanel.Instance.myPageSys, "Exchange:cash2coin/Button-Exchange");
		Assert.Equal("cash2coin", ExchangePanel.Instance.product);

		MyInfo.Instance.money = 4321;
		MyInfo.Instance.cash = 12;
		FrameLoop.Step(0.02f);
		// The labels append a colored currency sign after the amounts.
		Assert.Equal(new[] { "4321 [FFFFFF]▓[-]", "12 [FFFFFF]㈠[-]" }, new[] { store.lblMoney.text, store.lblCash.text });

		// A second store panel destroys the first once a frame ends. Escape then closes the
		// second.
		StorePanel second = ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.storePanelPrefab).GetComponent<StorePanel>();
		second.Reset();
		FrameLoop.Step(0.02f);
		Assert.True(store == null && StorePanel.Instance == second);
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
		// With payments blocked, asking for the Refill tab opens no store at all.
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		Assert.False(StorePanel.Instance);
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Exchange);
		// Resetting an open store to Refill lands on the Purchase position, 113, and removes the
		// button that goes to refill.
		StorePanel.Instance.Reset(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		FrameLoop.Step(0.02f);
		Assert.Equal(113f, StorePanel.Instance.subPanelParent.localPosition.x);
		Assert.False(StorePanel.Instance.btnGotoRefill);
	}

	[Fact]
	public void BuyStepsByUnitsAndTheHallsReplyClosesThePanel()
	{
		LogIn();
		BuyPanel.Load(Commodity.GetCommodityByName("deskCoffee"));
		BuyPanel buy = BuyPanel.Instance;
		Assert.Equal(new[] { "咖啡", "单位:1个", "桌上的一杯咖啡", "500金币" }, new[] { buy.lblDispName.text, buy.lblCount.text, buy.lblInfo.text, buy.lblTotalCost.text });
		Assert.Equal(new Vector3(100, 60, 1), buy.pic.transform.localScale);	// 200 x 120 shrunk to fit
		// One unit more doubles the 500 total to 1000. Three steps back from 2 stop at 0.
		Click(buy, "Button-GoMore");
		Assert.Equal("1000金币", buy.lblTotalCost.text);
		for (int i = 0; i < 3; i++) Click(buy, "Button-GoLess");
		Assert.Equal("0", buy.lblInputAmout.text);
		// Confirming a count of 0 only shows a toast.
		Click(buy, "Button-Confirm");
		Assert.Equal("到底买不买啊？\n啊能不要耍我啊？", LastToast());

		// Held 2 s: 16 repeats from 0.5 s on, each by more units the longer it is held; release stops.
		Click(buy, "Button-GoMore", "OnPress", true);
		FrameLoop.Run(2.02f);
		Click(buy, "Button-GoMore", "OnPress", false);
		string held = buy.lblInputAmout.text;
		// The exact count depends on the repeat timing, so only a range is checked.
		Assert.InRange(int.Parse(held), 20, 40);
		FrameLoop.Run(1);
		Assert.Equal(held, buy.lblInputAmout.text);
		// Held long enough, GoLess reaches 0 and stays there.
		Click(buy, "Button-GoLess", "OnPress", true);
		FrameLoop.Run(3);
		Assert.Equal("0", buy.lblInputAmout.text);
		Click(buy, "Button-GoLess", "OnPress", false);

		Click(buy, "Button-GoMore");
		Click(buy, "Button-GoMore");
		// Money set to 1 locally is not checked before sending. The hall's reply then sets money
		// to 5000 - 1000.
		MyInfo.Instance.money = 1;
		Click(buy, "Button-Confirm");
		BuyPanel.CloseBuyPanelInterface("speaker");	// another product's reply leaves it open
		Until(() => MyInfo.Instance.money == 5000 - 2 * 500);
		HallBuy sent = hall.Received.OfType<HallBuy>().Single();
		// Currency type 0 is the coin price, and the item count ends at 3.
		Assert.Equal(new object[] { "deskCoffee", 2, 0, 3 }, new object[] { sent.cname, sent.count, sent.currency_type, MyInfo.Instance.GetItemCount("deskCoffee") });
		FrameLoop.Step(0.02f);
		// The reply for this product closes the panel after a frame.
		Assert.False(BuyPanel.HasInstance);
		NoExceptions();
	}

	/// <summary>Orders count of the item in the buy panel; the reply closes it.</summary>
	static void Order(string cname, int count)
	{
		BuyPanel.Load(Commodity.GetCommodityByName(cname));
		// The panel starts at one unit, so count - 1 clicks reach count.
		for (int i = 1; i < count; i++) Click(BuyPanel.Instance, "Button-GoMore");
		Click(BuyPanel.Instance, "Button-Confirm");
		// The panel closes only when the server's reply arrives.
		Until(() => !BuyPanel.HasInstance);
	}

	[Fact]
	public void TwoOrdersInTheHallAndOneAtTheTableTakePriceTimesCountOffItsMoneyAndAddUp()
	{
		LogIn();
		Order("speaker", 2);	// 2 × 100 of the money
		BuyPanel.Load(Commodity.GetCommodityByName("lockCard"));
		Assert.Equal(new Vector3(150, 100, 1), BuyPanel.Instance.pic.transform.localScale);	// a card keeps its size
		Assert.Equal("数 量", BuyPanel.Instance.lblCount.text);
		Order("lockCard", 1);	// 20 of the second money
		// Choosing a table moves the client to the game server, so later orders go there.
		GameEventManager.Instance.RequestChooseTable(new Proto.GUCmd.UChooseTable(101, 1));
		Until(() => StateManager.IsInGServer);
		Order("speaker", 1);	// at the table: to the game server, on the same account
		MyInfo me = MyInfo.Instance;
		// Money 5000 - 3 × 100 = 4700, cash 30 - 20 = 10, speakers 5 + 3 = 8 and one lock card.
		Assert.Equal(new long[] { 5000 - 3 * 100, 30 - 20, 5 + 3, 1 }, new long[] { me.money, me.cash, me.GetItemCount("speaker"), me.GetItemCount("lockCard") });
		Assert.Equal("speaker", game.Received.OfType<Proto.GUCmd.UBuyCommodity>().Single().cname);
		Assert.Equal(2, hall.Received.OfType<HallBuy>().Count());
		BuyPanel.Load(Commodity.GetCommodityByName("expCard"));
		// An item with no description gets the default text.
		Assert.Equal("开发者很懒，没有留下任何信息", BuyPanel.Instance.lblInfo.text);
	}

	[Fact]
	public void RefillShowsWhatThisPlatformCanPayAndRechargeEndsUnpaid()
	{
		LogIn();
		long cash = MyInfo.Instance.cash;
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		StorePanel.Load(StorePanel.StateType.InHall, StorePanel.SubPanelName.Refill);
		RefillSubPanel refill = RefillSubPanel.Instance;
		// Only the products payable on this platform and channel get frames.
		Assert.Equal(new[] { "Refill:RMB_6", "Refill:RMB_30", "Refill:RMB_1000" }, Frames(refill));
		RefillFrame big = refill.myPageSys.transform.Find("Refill:RMB_1000").GetComponent<RefillFrame>();
		Assert.Equal(new[] { "10000银票", "RMB￥1,000.00", "10000钻石" }, new[] { big.lblDispName.text, big.lblPrice.text, big.lblTargetCurrencyAmount.text });
		Click(big, "Button-Buy");
		RechargePanel recharge = RechargePanel.Instance;
		Assert.Equal(new[] { "RMB￥1,000.00", "支付宝网页" }, new[] { recharge.lblPrice.text, recharge.lblChannel.text });
		// The web channel opens a payment page and the state label shows unpaid.
		Click(recharge, "Button-Pay");
		Assert.Equal("http://pay.example.invalid/alipay", Application.OpenedURLs.Last());
		Assert.Equal(RechargePanel.UNPAID_TEXT, recharge.lblState.text);

		// On Android sold by Wiyun only the SMS channel pays: the big product's frame goes.
		Application.platform = RuntimePlatform.Android;
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Wiyun;
		// RefreshInterface is static and rebuilds the open refill page for the new platform and
		// channel.
		RefillSubPanel.RefreshInterface();
		Assert.Equal(new[] { "Refill:RMB_6", "Refill:RMB_30" }, Frames(refill));
		Click(refill.myPageSys.transform.Find("Refill:RMB_6"), "Button-Buy");
		Assert.Equal(new[] { "60银票", "微云短信", "" }, new[] { recharge.lblDispName.text, recharge.lblChannel.text, recharge.lblState.text });
		Click(recharge, "Button-Pay");
		Assert.Equal(RechargePanel.UNPAID_TEXT, recharge.lblState.text);
		FrameLoop.Run(1);
		// Nothing is credited, even a second after paying.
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
		// All product ids are requested from StoreKit as one comma-joined string.
		Assert.Equal(RefillProduct.AlliOSProductIDString, StoreKitBinding.RequestedProductData.Single());
		// No frames are shown until Apple marks products valid.
		Assert.Empty(Frames(RefillSubPanel.Instance));

		StoreKitBinding.MarkProductValid("com.calvalin.guandan.RMB_30");
		// Going to the Refill tab again rebuilds it with only the validated product.
		StorePanel.Instance.GotoRefillSubPanel();
		Assert.Equal(new[] { "Refill:RMB_30" }, Frames(RefillSubPanel.Instance));
		long cash = MyInfo.Instance.cash;
		Click(RefillSubPanel.Instance.myPageSys.transform.Find("Refill:RMB_30"), "Button-Buy");
		Assert.Equal("com.calvalin.guandan.RMB_30", StoreKitBinding.RequestedPurchases.Single());
		// On iPhone the purchase goes through StoreKit directly, without RechargePanel. The unpaid
		// result becomes a toast and cash is unchanged.
		Assert.False(RechargePanel.Instance);
		Assert.Equal("购买未完成：" + StoreKitBinding.UNPAID, LastToast());
		Assert.Equal(cash, MyInfo.Instance.cash);
		// Entering the store and the refill panel and buying are recorded as analytics events.
		Assert.Subset(new HashSet<string>(MobclickAgent.Events), new HashSet<string> { "enter_store", "enter_refill_panel", "refill_panel_click_goumai" });
	}

	[Fact]
	public void LobbyAfterLoginOffersADailyCommodityTurnsTipsAndAnnouncementsAndOpensTheBillboard()
	{
		LogIn();
		Until(() => HallScene.Lobby);	// the hall scene comes with the hall, after the hall's commodities
		LeftPanelTurn1 lobby = HallScene.Lobby;
		FrameLoop.Step(0.02f);
		Commodity daily = lobby.GdBtnDailyCommodity.commodity;
		Assert.Contains(daily.ProductName, new[] { "speaker", "expCard" });	// lobby.txt's daily goods
		Assert.Equal(daily.DisplayName, lobby.GdBtnDailyCommodity.lblDispName.text);
		Assert.Equal(3, CommonData.AnnouncementList.Count);
		// The announcement shown first is one of the three, and the test later expects the next
		// one, wrapping modulo 3.
		int first = CommonData.AnnouncementList.IndexOf(lobby.AnmLblAnnouncement.label.text);
		Assert.True(first >= 0);
		// A marker text shows whether the tip has been replaced.
		lobby.LblGameTip.text = "旧";
		FrameLoop.Run(5.9f, 0.1f);
		Assert.Equal("旧", lobby.LblGameTip.text);
		// A click shows a new tip at once and restarts the six-second timer.
		Click(lobby, "Button-NextTip");
		Assert.Contains(lobby.LblGameTip.text, CommonData.TipList);
		lobby.LblGameTip.text = "旧";
		FrameLoop.Run(5.9f, 0.1f);	// the click restarted the 6 s
		Assert.Equal("旧", lobby.LblGameTip.text);
		// After 8.4 s more the timer has fired again and the announcement has moved on by one.
		FrameLoop.Run(8.4f, 0.1f);
		Assert.Contains(lobby.LblGameTip.text, CommonData.TipList);
		Assert.Equal(CommonData.AnnouncementList[(first + 1) % 3], lobby.AnmLblAnnouncement.label.text);

		BillboardPanel billboard = BillboardPanel.Instance;
		Assert.Equal(new[] { "本周末比赛房天梯积分双倍", "2015年12月25日", "button-new news" },
			new[] { billboard.lblContent.text, billboard.lblDate.text, billboard.sprOpenButton.spriteName });
		Assert.Equal(new Vector3(300, 0, 0), billboard.transform.Find("Board").localPosition);	// a new text opens it
		GameObject open = billboard.sprOpenButton.transform.parent.gameObject;	// a tap: press, release, click
		open.SendMessage("OnPress", true);
		open.SendMessage("OnPress", false);
		open.SendMessage("OnClick");
		// A full tap toggles the board, and the button sprite changes with it.
		Assert.Equal("button-pullright", billboard.sprOpenButton.spriteName);

		Click(lobby, "Button-DailyGoods/Button-Buy");
		Assert.Equal(daily.DisplayName, BuyPanel.Instance.lblDispName.text);
		CommonData.DailyGoodsList.Clear();	// the next start reads lobby.txt again
		// Rebuilding the lobby with no daily goods hides the daily-commodity button.
		LeftPanelTurn1 empty = StoreScene.Lobby(lobby.transform.parent.gameObject);
		FrameLoop.Step(0.02f);
		Assert.False(empty.GdBtnDailyCommodity.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void ProductIdsComeFromTheNameAndTheDescriptionTags()
	{
		// Tags in the description give the other store ids: [3] gives "003", {12} gives "012", and
		// (6) gives "000066825006". A product with no tags gets null for all three.
		RefillProduct six = Product("RMB_6", "六元[3]{12}(6)"), ten = Product("USD_10_a", "[10]{10}(10)"), bare = Product("gold", "");
		// The iOS id is a fixed prefix followed by the product name.
		Assert.Equal("com.calvalin.guandan.RMB_6", six.iOSProductID);
		foreach (var p in new[] { Tuple.Create(six, "003", "012", "000066825006"), Tuple.Create(ten, "010", "010", "000066825010"), Tuple.Create(bare, (string)null, (string)null, (string)null) })
			Assert.Equal(new[] { p.Item2, p.Item3, p.Item4 }, new[] { p.Item1.WiyunProductID, p.Item1.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(p.Item1.description) });
		// The currency code is the part of the name before the first underscore, or the whole name
		// when there is none.
		Assert.Equal(new[] { "RMB", "USD", "gold" }, new[] { six.RealCurrencyCode, ten.RealCurrencyCode, bare.RealCurrencyCode });
		RefillProduct.totalList.Clear();
		// An empty product list joins to an empty string. Otherwise the ids are comma-joined in
		// list order.
		Assert.Equal("", RefillProduct.AlliOSProductIDString);
		RefillProduct.totalList.AddRange(new[] { six, ten });
		Assert.Equal("com.calvalin.guandan.RMB_6,com.calvalin.guandan.USD_10_a", RefillProduct.AlliOSProductIDString);
		// Lookup by name is exact, so "USD" finds nothing although "USD_10_a" exists.
		Assert.Null(RefillProduct.GetProductByName("USD"));

		// On an App Store iPhone only the first usable channel decides (9 is unknown, web Alipay off).
		new GameObject().AddComponent<AnalysisManager>().saleChannel = AnalysisManager.SaleChannelName.AppStore;
		Application.platform = RuntimePlatform.IPhonePlayer;
		PayChannel.ResetPayChannels(new List<PayChannel> { new PayChannel { pay_channel_id = PayChannel.CHANNEL_WEB_ALIPAY }, new PayChannel { pay_channel_id = PayChannel.CHANNEL_IOS_IAP } });
		six.channels.AddRange(new[] { 9, PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP });
		ten.channels.Add(PayChannel.CHANNEL_IOS_IAP);
		// On an App Store iPhone, channel 9 and web Alipay are skipped and iOS IAP decides. A
		// product stays unsupported until Apple validates it.
		Assert.False(six.IsSupportedNow);
		RefillProduct.SetiOSGoodsValidation(new List<string> { six.iOSProductID });
		// ten has IAP but was not validated, and bare has no channels.
		Assert.True(six.IsSupportedNow && !ten.IsSupportedNow && !bare.IsSupportedNow);
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		// With a channel where web Alipay is usable it comes first, and the product is supported
		// without any validation.
		Assert.True(Product("web", "", PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP).IsSupportedNow);
	}
}
