// The host's part: the in-game UI (GameUI with the player's panel, card pool, clocks and effects) as
// the scene holds it, and the prefabs and atlases it loads, registered the way the host loads the
// Resources folder and the asset bundles.
using UnityEngine;
using static SceneParts;

/// <summary>
/// Builds the in-game UI as a new GameUI root on GameLayer and registers the prefabs and atlases it
/// loads. Build fills the FirstPersonGamePanel, CardPool, clock and effect fields, then returns the
/// GameUI.
/// </summary>
public static class InGameScene {
	/// <summary>The layer of the in-game UI and its camera.</summary>
	public const int GameLayer = 8;
	public const string CardIconPath = "Prefabs/InGame/CardIcon";
	public const string TonghuashunPath = "Prefabs/InGame/Tonghuashun";
	/// <summary>A card's size in its atlas.</summary>
	public static readonly Vector2 CardSize = new Vector2(60, 80);
	/// <summary>
	/// These are desk item sprite names; the local Atlas sizes them like cards.
	/// </summary>
	public static readonly string[] DeskItems = { "deskCoffee", "deskTea" };

	public static GameUI Build() {
		GameObject root = new GameObject("GameUI");
		root.layer = GameLayer;
		GameUI ui = root.AddComponent<GameUI>();
		UICamera cam = Child(root, "Camera").AddComponent<UICamera>();
		// 1 << 8 is 256, so this camera sends input events only to objects on layer 8.
		cam.eventReceiverMask = 1 << GameLayer;
		// This is set before anything else because CardLayout.CreateCard instantiates
		// GameUI.Instance.cardIconPrefab.
		ui.cardIconPrefab = CardPrefab();
		// The background is registered at the bundle path as a bare UISprite with no atlas.
		Resources.NewPrefab(BundleManager.INGAME_BG_PATH).AddComponent<UISprite>();

		GameObject panelGo = Child(root, "Panel-FirstPerson");
		FirstPersonGamePanel panel = panelGo.AddComponent<FirstPersonGamePanel>();
		UIAtlas deskAtlas = Atlas("DeskAtlas", DeskItems);
		panel.frmNicknames = new NicknameFrame[4];
		panel.deskItems = new UISprite[4];
		// Seat index order is 0 bottom, 1 right, 2 top, 3 left. The chat cloud positions in
		// ChatScene follow the same order.
		Vector3[] seats = { new Vector3(0, -250, 0), new Vector3(400, 0, 0), new Vector3(0, 250, 0), new Vector3(-400, 0, 0) };
		for (int fig = 0; fig < 4; fig++) {
			FigureOrHead figure = Child(panelGo, "Figure" + fig).AddComponent<FigureOrHead>();
			figure.transform.localPosition = seats[fig];
			figure.sprFigure = Add<UISprite>(figure.gameObject, "Sprite-Figure");
			figure.vipDeco = Child(figure.gameObject, "VipDeco");
			figure.zanliSign = Child(figure.gameObject, "ZanliSign");
			figure.cardRespawnTra = Child(figure.gameObject, "CardRespawn").transform;
			panel.figures[fig] = figure;

			// The desk item and the nickname frame sit under each figure, so they move with its
			// seat.
			panel.deskItems[fig] = Add<UISprite>(figure.gameObject, "Sprite-DeskItem");
			panel.deskItems[fig].atlas = deskAtlas;

			NicknameFrame frame = Child(figure.gameObject, "NicknameFrame").AddComponent<NicknameFrame>();
			frame.lblNickname = Add<UILabel>(frame.gameObject, "Label-Nickname");
			frame.sprVip = Add<UISprite>(frame.gameObject, "Sprite-Vip");
			frame.lblLeftPokerCount = Add<UILabel>(frame.gameObject, "Label-LeftPokerCount");
			panel.frmNicknames[fig] = frame;
		}
		panel.hostArrowOurs = Child(panelGo, "HostArrowOurs");
		panel.hostArrowTheirs = Child(panelGo, "HostArrowTheirs");
		panel.lblOurHost = Add<UILabel>(panelGo, "Label-OurHost");
		panel.lblTheirHost = Add<UILabel>(panelGo, "Label-TheirHost");

		panel.myCardLayout = Child(panelGo, "MyCardLayout").AddComponent<MagicianCardLayout>();
		// Our own hand sits at y -150, above the bottom figure at y -250.
		panel.myCardLayout.transform.localPosition = new Vector3(0, -150, 0);

		panel.playerControlParent = Child(panelGo, "PlayerControl");
		panel.btnChuPai = Button(panel.playerControlParent, "Btn-ChuPai", panelGo, "OnChuPaiBtnClick");
		panel.btnBuChu = Button(panel.playerControlParent, "Btn-BuChu", panelGo, "OnBuChuBtnClick");
		panel.btnJinGong = Button(panel.playerControlParent, "Btn-JinGong", panelGo, "OnJinGongBtnClick");
		panel.btnHuanGong = Button(panel.playerControlParent, "Btn-HuanGong", panelGo, "OnHuanGongBtnClick");
		// These four fields hold GameObjects, not UIButtons, which is why .gameObject is taken.
		panel.btnLichengyilie = Button(panel.playerControlParent, "Btn-Lichengyilie", panelGo, "OnLichengyilieBtnClick").gameObject;
		panel.btnHuifulipai = Button(panel.playerControlParent, "Btn-Huifulipai", panelGo, "OnHuifulipaiBtnClick").gameObject;
		panel.btnMatrix = Button(panel.playerControlParent, "Btn-Matrix", panelGo, "OnMatrixBtnClick").gameObject;
		panel.btnVerticality = Button(panel.playerControlParent, "Btn-Verticality", panelGo, "OnVerticalityBtnClick").gameObject;
		// The clear-selection button keeps no field; all it does is send its message.
		Button(panel.playerControlParent, "Btn-ClearSelection", panelGo, "OnClearSelectionBtnClick");
		panel.btnZanLi = Button(panel.playerControlParent, "Btn-ZanLi", panelGo, "OnZanLiBtnClick");
		panel.btnHuiFu = Button(panel.playerControlParent, "Btn-HuiFu", panelGo, "OnHuiFuBtnClick");
		// The store button hangs off the panel rather than playerControlParent, so hiding the
		// controls leaves it in place.
		Button(panelGo, "Btn-EnterStore", panelGo, "OnEnterStoreBtnClick");

		panel.chatBtnsParent = Child(panelGo, "ChatBtns");
		Button(panel.chatBtnsParent, "Btn-Liaotian", panelGo, "OnLiaotianBtnClick");
		panel.lblSpeakerCount = Add<UILabel>(panel.chatBtnsParent, "Label-SpeakerCount");

		panel.chkUsePokerRecorder = Child(panelGo, "Chk-UsePokerRecorder").AddComponent<UICheckbox>();
		// The checkbox starts unchecked, and each change sends OnUsePokerRecorderChkChange to the
		// panel.
		panel.chkUsePokerRecorder.isChecked = false;
		panel.chkUsePokerRecorder.eventReceiver = panelGo;
		panel.chkUsePokerRecorder.functionName = "OnUsePokerRecorderChkChange";
		panel.peeperParent = Child(panelGo, "PeeperParent").transform;
		// Index 0 is at the origin; indices 1 to 3 lie right, top and left, following the seat
		// order.
		panel.cardLayoutPositions = new Vector2[] { Vector2.zero, new Vector2(300, 0), new Vector2(0, 180), new Vector2(-300, 0) };
		panel.pauseMask = Child(panelGo, "PauseMask");
		panel.pauseMask.SetActive(false);

		CardPool pool = Child(panelGo, "CardPool").AddComponent<CardPool>();
		for (int fig = 0; fig < 4; fig++) {
			// There is one sign per figure index 0 to 3, and each starts hidden.
			pool.buchuSigns[fig] = Add<UISprite>(pool.gameObject, "Sprite-BuChu" + fig).gameObject;
			pool.buchuSigns[fig].SetActive(false);
		}

		FirstPersonClockPanel clocks = Child(panelGo, "ClockPanel").AddComponent<FirstPersonClockPanel>();
		for (int fig = 0; fig < 4; fig++) {
			// There is one clock per figure index, and each starts inactive.
			clocks.clocks[fig] = Child(clocks.gameObject, "Clock" + fig).AddComponent<FirstPersonOtherClock>();
			clocks.clocks[fig].gameObject.SetActive(false);
		}

		GameObject effectGo = Child(panelGo, "InGameEffect");
		UISprite effectSprite = effectGo.AddComponent<UISprite>();
		// Effect sprites also get CardSize, because the local Atlas sizes every sprite that way.
		effectSprite.atlas = Atlas("EffectAtlas", new[] { "plane_01", "plane_02", "zhadan_01", "zhadan_02" });
		effectGo.AddComponent<UISpriteAnimation>();
		InGameEffect effect = effectGo.AddComponent<InGameEffect>();
		effect.tonghuashunPrefab = Resources.NewPrefab(TonghuashunPath);
		effect.tonghuashunPrefab.AddComponent<UISprite>();
		// Reset is called only after tonghuashunPrefab has been set.
		effect.Reset();
		return ui;
	}

	/// <summary>The card prefab: a sprite from the card atlas (one sprite per card of a deck) that
	/// takes clicks.</summary>
	static GameObject CardPrefab() {
		// Names run from poker_0 to poker_53. CardIcon.Refresh uses pokerID % 54, so every card id
		// maps into this range; for example, 60 maps to poker_6.
		string[] names = new string[54];
		for (int i = 0; i < 54; i++) names[i] = "poker_" + i;
		GameObject prefab = Resources.NewPrefab(CardIconPath);
		prefab.layer = GameLayer;
		// The prefab's scale is CardSize, 60 by 80. CardLayout.CreateCard multiplies this scale
		// for small layouts.
		prefab.transform.localScale = new Vector3(CardSize.x, CardSize.y, 1);
		prefab.AddComponent<UISprite>().atlas = Atlas("CardAtlas", names);
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<CardIcon>();
		return prefab;
	}

	/// <summary>
	/// Atlases are registered under Atlases/, and every sprite gets CardSize whatever the atlas
	/// holds.
	/// </summary>
	static UIAtlas Atlas(string name, string[] sprites) {
		UIAtlas atlas = Resources.NewPrefab("Atlases/" + name).AddComponent<UIAtlas>();
		foreach (string s in sprites) atlas.spriteList.Add(new UIAtlas.Sprite(s, CardSize.x, CardSize.y));
		return atlas;
	}

	/// <summary>A button whose click sends `function` to `target`; its sprite is its tween target.</summary>
	static UIButton Button(GameObject parent, string name, GameObject target, string function) {
		GameObject go = Child(parent, name);
		go.AddComponent<UISprite>();
		SceneParts.Button(go, null, target, function);
		// The UISprite is added first and the UIButton last, and the UIButton is what this
		// returns.
		return go.AddComponent<UIButton>();
	}
}
