// The host's part for the hall: the side panel (LeftRotationParent), the ladder panel (TiantiSubPanel,
// the InsideRoomSubPanel of a race room) with its matching animation's prefab and the kick hint's
// prefab in the start scene; the hall scene's screens, the seat panel (WindSubPanel and its four
// WindIcons), the lobby (LeftPanelTurn1) and the billboard, come up once the game reaches the hall,
// as the hall scene loads after login; at logout they go, with the ladder, the side panel and the
// player's frame, as the hall scene does. Each button is a UIButtonMessage that sends its handler's
// name to its panel.
using UnityEngine;
using static SceneParts;

public static class HallScene {
	public const string KickFailHintPath = "Prefabs/ForegroundUI/Panel-KickFailHint";
	public const string TiantiPipeiPath = "Prefabs/ForegroundUI/Panel-TiantiPipei";

	/// <summary>The hall scene's lobby, once the hall scene has loaded.</summary>
	public static LeftPanelTurn1 Lobby { get; private set; }

	/// <summary>Loads the hall scene's screens the first time the game is in the hall, and takes
	/// the hall's screens down once it is logged out after that.</summary>
	class Loader : MonoBehaviour {
		bool loaded;
		void Update() {
			if (!loaded && StateManager.State is StateManager.Hall) {
				Load(gameObject);
				loaded = true;
			}
			else if (loaded && StateManager.State is StateManager.NotLoggedIn) {
				Destroy(PersonInfoPanel.Instance.gameObject);
				Destroy(WindSubPanel.Instance.gameObject);
				Destroy(TiantiSubPanel.Instance.gameObject);
				Destroy(gameObject);
			}
		}
	}

	public static void Build(ForegroundUI foreground) {
		GameObject hint = Resources.NewPrefab(KickFailHintPath);
		hint.AddComponent<KickFailHintPanel>();
		Button(hint, "Button-BuyVip", hint, "OnBuyVipBtnClick");
		Button(hint, "Button-BuyKickCard", hint, "OnBuyKickCardBtnClick");
		Button(hint, "Button-Close", hint, "OnCloseBtnClick");

		GameObject side = new GameObject("Panel-Left");
		side.layer = foreground.gameObject.layer;
		side.transform.localPosition = new Vector3(-300, 0, 0);
		side.AddComponent<LeftRotationParent>();
		side.AddComponent<Loader>();
		Ladder(side.layer);
	}

	static void Load(GameObject side) {
		Lobby = StoreScene.Lobby(side);
		Billboard(side).transform.localPosition = new Vector3(0, 250, 0);
		Seats(side.layer);
	}

	/// <summary>The seat panel: four seats, each a button (taking the seat, or opening its
	/// player's info with the kick and add-friend buttons), and the ready and cancel-ready buttons.</summary>
	static void Seats(int layer) {
		GameObject go = new GameObject("Panel-Wind");
		go.layer = layer;
		WindSubPanel panel = go.AddComponent<WindSubPanel>();
		panel.btnReady = StoreScene.Button(go, "Button-Ready", go, "OnReadyBtnClick").gameObject;
		panel.btnCancelReady = StoreScene.Button(go, "Button-CancelReady", go, "OnCancelReadyBtnClick").gameObject;
		panel.lblYuyinCount = Add<UILabel>(go, "Label-YuyinCount");
		Vector3[] positions = { new Vector3(0, -200, 0), new Vector3(300, 0, 0), new Vector3(0, 200, 0), new Vector3(-300, 0, 0) };
		for (int i = 0; i < 4; i++) {
			GameObject seat = StoreScene.Button(go, "Wind" + i, null, "OnWindFrameBtnClick").gameObject;
			seat.transform.localPosition = positions[i];
			WindIcon w = seat.AddComponent<WindIcon>();
			w.figure = Child(seat, "Head").AddComponent<FigureOrHead>();
			w.figure.sprFigure = Add<UISprite>(w.figure.gameObject, "Sprite-Head");
			w.readySprite = Add<UISprite>(seat, "Sprite-Ready").gameObject.AddComponent<TweenColor>();
			w.frmNickname = Child(seat, "NicknameFrame").AddComponent<NicknameFrame>();
			w.frmNickname.lblNickname = Add<UILabel>(w.frmNickname.gameObject, "Label-Nickname");
			w.frmNickname.sprVip = Add<UISprite>(w.frmNickname.gameObject, "Sprite-Vip");
			w.windInfoTra = Child(seat, "WindInfo").transform;
			GameObject info = w.windInfoTra.gameObject;
			w.lblLevel = Add<UILabel>(info, "Label-Level");
			w.lblChenghao = Add<UILabel>(info, "Label-Chenghao");
			w.winRateLabel = Add<UILabel>(info, "Label-WinRate");
			w.escapeRateLabel = Add<UILabel>(info, "Label-EscapeRate");
			w.sprCover3Label = Add<UISprite>(info, "Sprite-EscapeRateCaption");
			w.lblDescription = Add<UILabel>(info, "Label-Description");
			w.btnKick = StoreScene.Button(info, "Button-Kick", seat, "OnKickBtnClick");
			w.btnJiaweihaoyou = StoreScene.Button(info, "Button-Jiaweihaoyou", seat, "OnJiaweihaoyouBtnClick");
			StoreScene.Button(info, "Button-Cancel", seat, "OnWindInfoCancelBtnClick");
			panel.windArray[i] = w;
		}
	}

	/// <summary>The ladder panel: the room's picture, number and description, my score and rank,
	/// the board (a row's templates: rank and name at the top, score at the bottom) and the match,
	/// cancel and return buttons. Filled while inactive: its Awake lays the board out.</summary>
	static void Ladder(int layer) {
		GameObject go = new GameObject("Panel-Tianti");
		go.layer = layer;
		go.SetActive(false);
		TiantiSubPanel t = go.AddComponent<TiantiSubPanel>();
		t.sprPic = Add<UISprite>(go, "Sprite-Pic");
		t.lblRoomDispID = Add<UILabel>(go, "Label-RoomDispID");
		t.lblRoomDescrp = Add<UILabel>(go, "Label-RoomDescrp");
		t.padMyScore = Child(go, "Pad-MyScore");
		t.lblScoreName = Add<UILabel>(t.padMyScore, "Label-ScoreName");
		t.lblMyScore = Add<UILabel>(t.padMyScore, "Label-MyScore");
		t.padMyRank = Child(go, "Pad-MyRank");
		t.lblMyRank = Add<UILabel>(t.padMyRank, "Label-MyRank");
		GameObject board = Child(go, "Board");
		t.topRankLabel = Add<UILabel>(board, "Label-Rank").gameObject;
		t.topRankLabel.transform.localPosition = new Vector3(-100, 150, 0);
		t.topNameLabel = Add<UILabel>(board, "Label-Name").gameObject;
		t.topNameLabel.transform.localPosition = new Vector3(0, 150, 0);
		t.bottomScoreLabel = Add<UILabel>(board, "Label-Score").gameObject;
		t.bottomScoreLabel.transform.localPosition = new Vector3(100, -150, 0);
		t.btnKuaisupipei = Button(go, "Button-Kuaisupipei", go, "OnTiantiKuaisupipeiBtnClick");
		t.btnZhongzhipipei = Button(go, "Button-Zhongzhipipei", go, "OnTiantiZhongzhipipeiBtnClick");
		t.btnZhongzhipipei.SetActive(false);
		t.fanhuiBtn = StoreScene.Button(go, "Button-Fanhui", go, "OnTableReturnBtnClick");
		t.tiantiPipeiAnimationPrefab = Resources.NewPrefab(TiantiPipeiPath);
		t.tiantiPipeiAnimationPrefab.AddComponent<TiantiPipeiAnimation>();
		go.SetActive(true);
	}

	/// <summary>The billboard: the board slides open when the open button is clicked; releasing
	/// a press on the button tells the panel.</summary>
	public static BillboardPanel Billboard(GameObject parent) {
		GameObject go = Child(parent, "Panel-Billboard");
		BillboardPanel panel = go.AddComponent<BillboardPanel>();
		GameObject board = Child(go, "Board");
		TweenPosition slide = board.AddComponent<TweenPosition>();
		slide.to = new Vector3(300, 0, 0);
		slide.duration = 0.3f;
		slide.enabled = false;
		panel.lblContent = Add<UILabel>(board, "Label-Content");
		panel.lblDate = Add<UILabel>(board, "Label-Date");
		GameObject button = Child(go, "Button-Open");
		button.AddComponent<BoxCollider>();
		button.AddComponent<UIButtonTween>().tweenTarget = board;
		Message(button, go, "OnOpenBtnClick", UIButtonMessage.Trigger.OnRelease);
		panel.sprOpenButton = Add<UISprite>(button, "Sprite-Open");
		return panel;
	}
}
