// The host's part for the store: the lobby's left panel (tips, announcements, the daily goods),
// which the hall scene holds, and the prefabs of the store, buy, recharge and exchange panels and of the frames
// the store's tabs fill, registered the way the host loads the Resources folder. Each button is a
// UIButtonMessage that sends its handler's name to its panel.
using UnityEngine;
using static SceneParts;

public static class StoreScene {
	public const string Dir = "Prefabs/ForegroundUI/";
	public const string FrameDir = "Prefabs/Store/";
	/// <summary>Where the store's arrow points for purchase, bag, refill and exchange.</summary>
	public static readonly Vector3[] ArrowTargets = {
		new Vector3(-300, 240, 0), new Vector3(-180, 240, 0), new Vector3(-60, 240, 0), new Vector3(60, 240, 0) };
	/// <summary>Size of a page's cell in the store's tabs.</summary>
	public static readonly Vector2 Cell = new Vector2(200, 160);

	public static void Build(ForegroundUI foreground) {
		Store();
		Buy();
		Recharge();
		GameObject exchange = Resources.NewPrefab(Dir + "Panel-Exchange");
		exchange.AddComponent<ExchangePanel>().lblProductName = Add<UILabel>(exchange, "Label-Name");
		Button(exchange, "Button-Close", exchange, "OnCloseBtnClick");
		UIAtlas items = AtlasManager.itemAtlas;
		items.spriteList.Add(new UIAtlas.Sprite("goodsicon-cash", 120, 80));
		items.spriteList.Add(new UIAtlas.Sprite("goodsicon-cashbox", 150, 120));
		items.spriteList.Add(new UIAtlas.Sprite("deskCoffee", 200, 120));
		items.spriteList.Add(new UIAtlas.Sprite("lockCard", 150, 100));
	}

	/// <summary>The lobby's left panel (the hall scene's, see HallScene): a tip with its next
	/// button, the announcements, and the daily goods button whose buy button the panel handles.</summary>
	public static LeftPanelTurn1 Lobby(GameObject parent) {
		GameObject go = Child(parent, "Panel-LeftTurn1");
		LeftPanelTurn1 lobby = go.AddComponent<LeftPanelTurn1>();
		lobby.LblGameTip = Add<UILabel>(go, "Label-Tip");
		Button(go, "Button-NextTip", go, "OnNextTipBtnClick");
		GameObject announcement = Child(go, "Label-Announcement");
		announcement.AddComponent<UILabel>();
		lobby.AnmLblAnnouncement = announcement.AddComponent<AnimatedLabel>();
		lobby.GdBtnDailyCommodity = GoodsButton(Child(go, "Button-DailyGoods"), go);
		return lobby;
	}

	static void Store() {
		GameObject root = Resources.NewPrefab(Dir + "Panel-Store");
		StorePanel store = root.AddComponent<StorePanel>();
		store.subPanelParent = Child(root, "SubPanels").transform;
		store.springPositionArrow = Add<SpringPosition>(root, "Sprite-Arrow");
		store.springPositionArrow.enabled = false;
		store.targetPositions = ArrowTargets;
		store.lblMoney = Add<UILabel>(root, "Label-Money");
		store.lblCash = Add<UILabel>(root, "Label-Cash");
		Button(root, "Button-Close", root, "OnCloseBtnClick");
		// The hall's entry has every tab and refill; the game's only purchase and bag.
		store.defaultGroup = Child(root, "Group-Hall");
		Button(store.defaultGroup, "Button-Purchase", root, "GotoPurchaseSubPanel");
		Button(store.defaultGroup, "Button-Exchange", root, "GotoExchangeSubPanel");
		Button(store.defaultGroup, "Button-Bag", root, "GotoBagSubPanel");
		store.btnGotoRefill = Button(store.defaultGroup, "Button-Refill", root, "OnRefillBtnClick").gameObject;
		store.undefaultGroup = Child(root, "Group-Game");
		Button(store.undefaultGroup, "Button-Purchase", root, "GotoPurchaseSubPanel");
		Button(store.undefaultGroup, "Button-Bag", root, "GotoBagSubPanel");

		// Each tab sits where sliding the parent to its x shows it at 0.
		GameObject tabs = store.subPanelParent.gameObject;
		PurchaseSubPanel purchase = Tab<PurchaseSubPanel>(tabs, "SubPanel-Purchase", -113, 3);
		purchase.goodsFramePrefab = GoodsButton(Resources.NewPrefab(FrameDir + "Frame-Goods"), null).gameObject;
		ExchangeSubPanel exchange = Tab<ExchangeSubPanel>(tabs, "SubPanel-Exchange", 29887, 0);
		exchange.exchangeFramePrefab = ExchangeFrame();
		RefillSubPanel refill = Tab<RefillSubPanel>(tabs, "SubPanel-Refill", 19887, 0);
		refill.goodsFramePrefab = RefillFrame();
		GameObject bagGo = Child(tabs, "SubPanel-Bag");
		bagGo.transform.localPosition = new Vector3(9887, 0, 0);
		BagSubPanel bag = bagGo.AddComponent<BagSubPanel>();
		bag.framesTable = Add<UITable>(bagGo, "Table-Items");
		bag.itemFramePrefab = BagItemFrame();
	}

	/// <summary>A tab: its navigation buttons and its page system.</summary>
	static T Tab<T>(GameObject parent, string name, float x, int pages) where T : InStoreSubPanel {
		GameObject go = Child(parent, name);
		go.transform.localPosition = new Vector3(x, 0, 0);
		UIButton[] nav = new UIButton[pages];
		for (int i = 0; i < pages; i++) {
			nav[i] = Button(go, "Button-Nav" + i, go, "OnNavigationBtnClick");
		}
		UIPageSystem pageSys = Add<UIPageSystem>(go, "PageSystem");
		pageSys.rows = 2;
		pageSys.columns = 3;
		pageSys.cellSize = Cell;
		pageSys.pageWidth = 3 * Cell.x;
		T tab = go.AddComponent<T>();
		tab.myPageSys = pageSys;
		tab.navButtons = nav;
		return tab;
	}

	/// <summary>A goods button; its buy button sends OnBuyBtnClick to target (the button itself
	/// when null).</summary>
	static GoodsButton GoodsButton(GameObject go, GameObject target) {
		GoodsButton goods = go.AddComponent<GoodsButton>();
		goods.lblDispName = Add<UILabel>(go, "Label-Name");
		goods.lblPrice = Add<UILabel>(go, "Label-Price");
		goods.sprPic = Add<UISprite>(go, "Sprite-Pic");
		Button(go, "Button-Buy", target ?? go, "OnBuyBtnClick");
		return goods;
	}

	static GameObject RefillFrame() {
		GameObject go = Resources.NewPrefab(FrameDir + "Frame-Refill");
		RefillFrame frame = go.AddComponent<RefillFrame>();
		frame.lblDispName = Add<UILabel>(go, "Label-Name");
		frame.lblPrice = Add<UILabel>(go, "Label-Price");
		frame.lblTargetCurrencyAmount = Add<UILabel>(go, "Label-Target");
		frame.sprPic = Add<UISprite>(go, "Sprite-Pic");
		Button(go, "Button-Buy", go, "OnBuyBtnClick");
		return go;
	}

	static GameObject ExchangeFrame() {
		GameObject go = Resources.NewPrefab(FrameDir + "Frame-Exchange");
		Add<UILabel>(go, "Label-Name");
		Add<UILabel>(go, "Label-Price");
		Add<UISprite>(go, "Sprite-Pic");
		Button(go, "Button-Exchange", null, "OnExchangeBtnClick");
		return go;
	}

	static GameObject BagItemFrame() {
		GameObject go = Resources.NewPrefab(FrameDir + "Frame-BagItem");
		BagItemFrame frame = go.AddComponent<BagItemFrame>();
		frame.sprPic = Add<UISprite>(go, "Sprite-Pic");
		frame.lblCount = Add<UILabel>(go, "Label-Count");
		frame.equippedSign = Child(go, "Sprite-Equipped");
		return go;
	}

	static void Buy() {
		GameObject go = Resources.NewPrefab(Dir + "Panel-Buy");
		BuyPanel buy = go.AddComponent<BuyPanel>();
		buy.lblDispName = Add<UILabel>(go, "Label-Name");
		buy.lblCount = Add<UILabel>(go, "Label-Count");
		buy.lblInputAmout = Add<UILabel>(go, "Label-Amount");
		buy.lblTotalCost = Add<UILabel>(go, "Label-TotalCost");
		buy.lblInfo = Add<UILabel>(go, "Label-Info");
		buy.pic = Add<UISprite>(go, "Sprite-Pic");
		// Plus and minus: a click steps once, holding repeats until release.
		foreach (string name in new[] { "GoLess", "GoMore" }) {
			UIButton btn = Button(go, "Button-" + name, go, "On" + name + "BtnClick");
			Message(btn.gameObject, go, "On" + name + "BtnPress", UIButtonMessage.Trigger.OnPress);
			Message(btn.gameObject, go, "On" + name + "BtnRelease", UIButtonMessage.Trigger.OnRelease);
		}
		Button(go, "Button-Confirm", go, "OnConfirmBtnClick");
		Button(go, "Button-Cancel", go, "OnCancelBtnClick");
	}

	static void Recharge() {
		GameObject go = Resources.NewPrefab(Dir + "Panel-Recharge");
		RechargePanel recharge = go.AddComponent<RechargePanel>();
		recharge.lblDispName = Add<UILabel>(go, "Label-Name");
		recharge.lblPrice = Add<UILabel>(go, "Label-Price");
		recharge.lblTargetCurrencyAmount = Add<UILabel>(go, "Label-Target");
		recharge.lblChannel = Add<UILabel>(go, "Label-Channel");
		recharge.lblState = Add<UILabel>(go, "Label-State");
		recharge.btnPay = Button(go, "Button-Pay", go, "OnPayBtnClick");
		Button(go, "Button-Close", go, "OnCloseBtnClick");
	}

	/// <summary>A UIButton with a collider, sending fn to target on a click.</summary>
	public static UIButton Button(GameObject parent, string name, GameObject target, string fn) {
		return SceneParts.Button(parent, name, target, fn).AddComponent<UIButton>();
	}
}
