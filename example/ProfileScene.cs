// The host's part for the player's own frame: the hall's PersonInfoPanel and the PhotoManager in
// the start scene, and the prefabs of the extend menu and of the panels it and the profile open,
// registered the way the host loads the Resources folder. Each button is a UIButtonMessage that
// sends its handler's name to its panel.
using UnityEngine;
using static SceneParts;

/// <summary>
/// Builds the player's info frame and PhotoManager as scene objects. It also registers, under Dir,
/// the prefabs of the extend menu and of each panel that the menu or the profile opens.
/// </summary>
public static class ProfileScene {
	public const string Dir = "Prefabs/ForegroundUI/";
	/// <summary>Height of one extend menu button.</summary>
	public const float MenuButtonHeight = 48;

	public static void Build(ForegroundUI foreground) {
		// PhotoManager sits on its own root object, outside the UI.
		new GameObject("PhotoManager").AddComponent<PhotoManager>();

		GameObject frame = new GameObject("Panel-PersonInfo");
		// The frame and the extend menu button take the foreground's layer.
		frame.layer = foreground.gameObject.layer;
		frame.transform.localPosition = new Vector3(-360, 200, 0);
		PersonInfoPanel person = frame.AddComponent<PersonInfoPanel>();
		person.sprFigure = Add<UISprite>(frame, "Sprite-Figure");
		// These are two figure sprite names for PersonInfoPanel to choose between.
		person.maleFigure = "figure-男";
		person.femaleFigure = "figure-女";
		person.lblNickname = Add<UILabel>(frame, "Label-Nickname");
		person.lblLevel = Add<UILabel>(frame, "Label-Level");
		person.lblMoney = Add<UILabel>(frame, "Label-Money");
		person.lblCash = Add<UILabel>(frame, "Label-Cash");
		person.btnExtend = Button(frame, "Button-Extend", frame, "OnExtendBtnClick");

		ExtendMenu menu = Panel<ExtendMenu>("Panel-ExtendMenu");
		// These offsets are local to the menu root: oriPnt is at y -120 and the background at y
		// -150.
		menu.oriPnt = new Vector3(0, -120, 0);
		menu.fgCldr = Add<BoxCollider>(menu.gameObject, "Collider").transform;
		menu.uiSlcSpr = Add<UISlicedSprite>(menu.gameObject, "Sprite-Background");
		menu.uiSlcSpr.transform.localPosition = new Vector3(0, -150, 0);
		GameObject item = Resources.NewPrefab(Dir + "Button-ExtendMenu");
		item.layer = foreground.gameObject.layer;
		// The prefab root is itself the button. Its click sends OnExtendMenuBtnClick to that same
		// root, where ExtendMenuButton sits.
		Button(item, null, item, "OnExtendMenuBtnClick");
		ExtendMenuButton eb = item.AddComponent<ExtendMenuButton>();
		// Each extend menu button is 48 units tall.
		eb.height = MenuButtonHeight;
		eb.uiSprite = Add<UISprite>(item, "Sprite-Icon");
		eb.uiLabel = Add<UILabel>(item, "Label");
		menu.extendMenuButtonPrefab = item;

		UserInfoPanel user = Panel<UserInfoPanel>("Panel-UserInfo");
		user.lblUsername = Add<UILabel>(user.gameObject, "Label-Username");
		user.iptNickname = Add<UIInput>(user.gameObject, "Input-Nickname");
		user.iptEmail = Add<UIInput>(user.gameObject, "Input-Email");
		user.iptDescription = Add<UIInput>(user.gameObject, "Input-Description");
		GameObject gender = Child(user.gameObject, "Group-Gender");
		user.chkMale = Add<UICheckbox>(gender, "Checkbox-Male");
		// Both checkboxes share one radioButtonRoot, so they act as a single radio group: checking
		// one unchecks the other.
		user.chkMale.radioButtonRoot = gender.transform;
		user.chkFemale = Add<UICheckbox>(gender, "Checkbox-Female");
		user.chkFemale.radioButtonRoot = gender.transform;
		// The visitor and non-visitor groups each hold their own button.
		user.grpForVisitor = Child(user.gameObject, "Group-Visitor");
		Button(user.grpForVisitor, "Button-Regularize", user.gameObject, "OnVisitorRegulizeBtnClick");
		user.grpForNonVisitor = Child(user.gameObject, "Group-NonVisitor");
		Button(user.grpForNonVisitor, "Button-EditPassword", user.gameObject, "OnEditPasswordBtnClick");
		Button(user.gameObject, "Button-Save", user.gameObject, "OnSaveBtnClick");

		BindSNSPanel bind = Panel<BindSNSPanel>("Panel-BindSNS");
		bind.lblWeiboNickname = Add<UILabel>(bind.gameObject, "Label-WeiboNickname");
		// The bind panel is split into two groups. The unbound group holds the email, password and
		// two bind buttons; the bound group holds the text input and the follow, Fabu and cancel
		// buttons.
		bind.grpUnbound = Child(bind.gameObject, "Group-Unbound");
		bind.weiboEmail = Add<UIInput>(bind.grpUnbound, "Input-Email");
		bind.weiboPsw = Add<UIInput>(bind.grpUnbound, "Input-Password");
		bind.btnQuickBind = Button(bind.grpUnbound, "Button-QuickBind", bind.gameObject, "OnQuickBindBtnClick");
		bind.btnSafeBind = Button(bind.grpUnbound, "Button-SafeBind", bind.gameObject, "OnSafeBindBtnClick");
		bind.grpBound = Child(bind.gameObject, "Group-Bound");
		bind.iptTextWeibo = Add<UIInput>(bind.grpBound, "Input-Text");
		GameObject follow = Button(bind.grpBound, "Button-FollowUs", bind.gameObject, "OnFollowUsBtnClick");
		// Both the follow button's UIButtonMessage and its Label are kept in fields.
		bind.btnMsgFollowUs = follow.GetComponent<UIButtonMessage>();
		bind.btnLblFollowUs = Add<UILabel>(follow, "Label");
		Button(bind.grpBound, "Button-Fabu", bind.gameObject, "OnFabuBtnClick");
		Button(bind.grpBound, "Button-CancelBind", bind.gameObject, "OnCancelBindBtnClick");

		UpdateStatusPanel status = Panel<UpdateStatusPanel>("Panel-UpdateStatus");
		status.uiInput = Add<UIInput>(status.gameObject, "Input-Text");
		status.photo = Add<UITexture>(status.gameObject, "Texture-Photo");
		status.chkWithPhoto = Add<UICheckbox>(status.gameObject, "Checkbox-WithPhoto");
		status.lblRewardInfo = Add<UILabel>(status.gameObject, "Label-RewardInfo");
		status.lblScreenName = Add<UILabel>(status.gameObject, "Label-ScreenName");
		Button(status.gameObject, "Button-Fabu", status.gameObject, "OnFabuBtnClick");

		// These two panels get nothing but their close button.
		Panel<EditPasswordPanel>("Panel-EditPassword");
		Panel<VisitorRegularizePanel>("Panel-VisitorRegularize");
		PrivacyPanel privacy = Panel<PrivacyPanel>("Panel-Privacy");
		GameObject scroll = Child(privacy.gameObject, "Panel-Slots");
		// The slots sit in a one-column table inside a draggable panel. UIDragPanelContents on
		// each slot lets dragging a slot scroll that panel.
		scroll.AddComponent<UIDraggablePanel>();
		privacy.slotsTable = Add<UITable>(scroll, "Table");
		privacy.slotsTable.columns = 1;
		GameObject slotPrefab = Resources.NewPrefab(Dir + "PrivacyInfoSlot");
		PrivacyInfoSlot slot = slotPrefab.AddComponent<PrivacyInfoSlot>();
		slot.dragContent = slotPrefab.AddComponent<UIDragPanelContents>();
		slot.leftLabel = Add<UILabel>(slotPrefab, "Label-Left");
		slot.rightInput = Add<UIInput>(slotPrefab, "Input-Right");
		// The input sits 120 units right of the left label, and the bottom label sits 30 units
		// below.
		slot.rightInput.transform.localPosition = new Vector3(120, 0, 0);
		slot.rightInput.label = Add<UILabel>(slot.rightInput.gameObject, "Label");
		slot.bottomLabel = Add<UILabel>(slotPrefab, "Label-Bottom");
		slot.bottomLabel.transform.localPosition = new Vector3(0, -30, 0);
		privacy.slotPrefab = slotPrefab;
		Button(privacy.gameObject, "Button-Save", privacy.gameObject, "OnSaveBtnClick");
		Panel<SettingsPanel>("Panel-Settings");
		Panel<VIPInfoPanel>("Panel-VipInfo");
	}

	/// <summary>A panel prefab under the ForegroundUI folder, with its close button.</summary>
	static T Panel<T>(string name) where T : MonoBehaviour {
		// The close button is added before T and sends OnCloseBtnClick to the panel root, where T
		// sits.
		GameObject root = Resources.NewPrefab(Dir + name);
		Button(root, "Button-Close", root, "OnCloseBtnClick");
		return root.AddComponent<T>();
	}
}
