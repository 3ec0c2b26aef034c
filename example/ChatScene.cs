// The host's part: the chat UI of the start scene (ChatPanel with its send box, log, voice button
// and LiaotianSubPanel; the news bar) and the prefabs and atlases it uses, as the scene and the
// Resources folder would hold them.
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

/// <summary>
/// Builds the chat UI under a given root and registers the prefabs and atlases it uses through
/// Resources.NewPrefab. Build fills every ChatPanel field and then passes the same atlases to
/// BuildLiaotian, so the atlases are made first and the prefabs that reference them come after.
/// </summary>
public static class ChatScene {
	/// <summary>Emoticons: the atlas's bracketed sprites (its other sprites are no emoticons).</summary>
	public static readonly string[] Emoticons = { "[大笑]", "[流汗]", "[生气]", "[再见]", "[害羞]" };
	/// <summary>Seconds a popped cloud takes to grow to full size.</summary>
	public const float PopTime = 0.2f;

	/// <summary>
	/// Handler names given to Button and Message go to the GameObject passed as target. For most
	/// buttons that is the chat panel, so its components must carry methods with those names.
	/// </summary>
	public static void Build(GameObject uiRoot) {
		UIAtlas emoticons = Atlas("Atlases/Emoticon", 40, 40, Emoticons);
		// The frame is 48 by 48, but Atlas gives every sprite in one call the same size. So the
		// frame is added on its own, after the 40 by 40 emoticons.
		emoticons.spriteList.Add(new UIAtlas.Sprite("emoticon-frame", 48, 48));
		UIAtlas chatAtlas = Atlas("Atlases/Chat", 120, 40, "Tab-Front-DuanYu", "Tab-Back-DuanYu", "Tab-Front-BiaoQing", "Tab-Back-BiaoQing", "cloud-phrase");
		// This sprite's 90 by 80 size matches the pad that AudioCloudPrefab makes and names after
		// this sprite.
		chatAtlas.spriteList.Add(new UIAtlas.Sprite("cloud-emoticon", 90, 80));

		GameObject panel = Child(uiRoot, "Panel-Chat");
		ChatPanel chat = panel.AddComponent<ChatPanel>();
		chat.myAnchor = panel.AddComponent<UIAnchor>();
		chat.emoticonAtlas = emoticons;
		chat.chatBubbles = new List<ChatBubble>();
		chat.showhideParent = Child(panel, "ShowHide").transform;
		chat.sendBoxParent = Child(chat.showhideParent.gameObject, "SendBox").transform;
		Button(chat.sendBoxParent.gameObject, "Button-Liaotian", panel, "OnLiaotianBtnClick");
		GameObject yuyin = Button(chat.sendBoxParent.gameObject, "Button-Yuyin", panel, "OnYuyinBtnDown");
		// Button sets up a single click message. Changing its trigger to OnPress and adding a
		// second message on OnRelease turns the button into a press and release pair: holding it
		// sends OnYuyinBtnDown and letting go sends OnYuyinBtnUp.
		yuyin.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		Message(yuyin, panel, "OnYuyinBtnUp", UIButtonMessage.Trigger.OnRelease);
		GameObject bar = Child(chat.sendBoxParent.gameObject, "RecordBar");
		chat.recordBar = bar.AddComponent<UISlider>();
		chat.recordBar.foreground = Widget<UISprite>(bar, "Foreground", new Vector3(200, 10, 1)).transform;
		// fullSize equals the foreground's 200 by 10 scale, so a full bar exactly fills the
		// foreground sprite.
		chat.recordBar.fullSize = new Vector2(200, 10);
		TweenScale barTween = bar.AddComponent<TweenScale>();
		barTween.from = Vector3.zero;
		barTween.enabled = false;
		// The bar starts at scale zero with its TweenScale switched off, so it shows only once
		// that tween is played.
		bar.transform.localScale = Vector3.zero;
		chat.recordBarTween = panel.AddComponent<UIButtonTween>();
		chat.recordBarTween.tweenTarget = bar;
		// With trigger None no input plays this tween; only code that drives recordBarTween brings
		// the bar up.
		chat.recordBarTween.trigger = UIButtonTween.Trigger.None;

		chat.chatlogFrame = Child(chat.showhideParent.gameObject, "ChatLog").transform;
		chat.dragPanel = Child(chat.chatlogFrame.gameObject, "Panel-Drag").AddComponent<UIDraggablePanel>();
		chat.chatLogTable = Child(chat.dragPanel.gameObject, "Table").AddComponent<UITable>();
		// One column makes the log a vertical list, with one bubble per row.
		chat.chatLogTable.columns = 1;
		chat.cloudParent = Child(panel, "Clouds").transform;
		chat.figurelessCloudParent = Child(panel, "FigurelessClouds").transform;
		// There are four positions, one per seat index: 0 bottom, 1 right, 2 top, 3 left. This is
		// the same order as the seats in InGameScene.Build.
		chat.windCloudPositions = new[] { new Vector3(0, -150, 0), new Vector3(300, 0, 0), new Vector3(0, 150, 0), new Vector3(-300, 0, 0) };
		chat.ingameCloudPositions = new[] { new Vector3(-200, -200, 0), new Vector3(380, 40, 0), new Vector3(0, 220, 0), new Vector3(-380, 40, 0) };

		chat.textBubblePrefab = Resources.NewPrefab("Prefabs/Chat/Bubble-Text");
		TextBubble text = chat.textBubblePrefab.AddComponent<TextBubble>();
		text.label = Widget<UILabel>(text.gameObject, "Label", new Vector3(20, 20, 1));
		// Text wider than 480 units wraps onto further lines.
		text.label.lineWidth = 480;
		text.label.transform.localPosition = new Vector3(4, 0, 0);	// the layout of another's bubble: TextBubble moves only ours
		text.label.pivot = UIWidget.Pivot.Left;
		text.emoticonSprite = Widget<UISprite>(text.gameObject, "Emoticon", new Vector3(40, 40, 1));
		text.emoticonSprite.atlas = emoticons;
		chat.audioBubblePrefab = Resources.NewPrefab("Prefabs/Chat/Bubble-Audio");
		AudioBubble audio = chat.audioBubblePrefab.AddComponent<AudioBubble>();
		// Each audio bubble has its own AudioSource. Its collider lets it take the click that
		// sends OnPlayBtnClick.
		audio.gameObject.AddComponent<AudioSource>();
		audio.label = Widget<UILabel>(audio.gameObject, "Label", new Vector3(20, 20, 1));
		audio.gameObject.AddComponent<BoxCollider>();
		Message(audio.gameObject, null, "OnPlayBtnClick");

		// Text and audio clouds each come in a plain and a figureless kind. The generic helpers
		// give both kinds the same layout, and T decides which component goes on the root.
		chat.popupTextBubblePrefab = TextCloudPrefab<TextCloud>("Prefabs/Chat/Cloud-Text", chatAtlas, emoticons);
		chat.figurelessTextCloudPrefab = TextCloudPrefab<FigurelessTextCloud>("Prefabs/Chat/Cloud-FigurelessText", chatAtlas, emoticons);
		chat.popupAudioBubblePrefab = AudioCloudPrefab<AudioCloud>("Prefabs/Chat/Cloud-Audio", chatAtlas);
		chat.figurelessAudioCloudPrefab = AudioCloudPrefab<FigurelessAudioCloud>("Prefabs/Chat/Cloud-FigurelessAudio", chatAtlas);
		// Only the figureless audio cloud gets a nickname label, added on top of the shared
		// layout.
		chat.figurelessAudioCloudPrefab.GetComponent<FigurelessAudioCloud>().nicknameLbl =
			Widget<UILabel>(chat.figurelessAudioCloudPrefab, "Nickname", new Vector3(20, 20, 1));

		BuildLiaotian(panel, chat, chatAtlas, emoticons);

		GameObject news = Child(uiRoot, "Panel-RollingNews");
		news.transform.localPosition = new Vector3(0, 300, 0);
		Widget<UILabel>(news, "Label-News", new Vector3(20, 20, 1)).pivot = UIWidget.Pivot.Left;
		// Label-News is the only UILabel under news, so GetComponentInChildren returns it. Its
		// left pivot anchors the text at its left end.
		news.AddComponent<RollingNewsPanel>().newsLabel = news.GetComponentInChildren<UILabel>();
	}

	/// <summary>
	/// sub.chatLog is the same UITable as chat.chatLogTable, so the sub-panel and the chat panel
	/// share one log.
	/// </summary>
	static void BuildLiaotian(GameObject chatPanel, ChatPanel chat, UIAtlas chatAtlas, UIAtlas emoticons) {
		GameObject go = Child(chatPanel, "Panel-Liaotian");
		LiaotianSubPanel sub = go.AddComponent<LiaotianSubPanel>();
		sub.chatLog = chat.chatLogTable;
		sub.tabDuanyu = Tab(go, "Tab-DuanYu", chatAtlas, "OnDuanyuTabClick");
		sub.tabBiaoqing = Tab(go, "Tab-BiaoQing", chatAtlas, "OnBiaoqingTabClick");
		sub.boxDuanyu = Child(go, "Box-DuanYu").transform;
		sub.boxBiaoqing = Child(go, "Box-BiaoQing").transform;
		// pageWidth is columns * cell.x + 20. For phrase pages that is 2 * 220 + 20 = 460, with 10
		// cells per page; for emoticon pages it is 4 * 60 + 20 = 260, with 12 cells per page.
		sub.duanyuPageSys = Pages(sub.boxDuanyu, 5, 2, new Vector2(220, 40));
		sub.biaoqingPageSys = Pages(sub.boxBiaoqing, 3, 4, new Vector2(60, 60));

		GameObject input = Child(go, "Input");
		sub.customTextInput = input.AddComponent<UIInput>();
		sub.customTextInput.label = Widget<UILabel>(input, "Label", new Vector3(20, 20, 1));
		input.AddComponent<BoxCollider>();
		// Send reports to the sub-panel's GameObject, while Exit reports to the chat panel's.
		Button(go, "Button-Send", go, "OnSendCustomTextBtnClick");
		Button(go, "Button-Exit", chatPanel, "OnExitLiaotianBtnClick");

		// Both send-button prefabs carry SendButton and send the same OnSendBtnClick message. They
		// differ only in showing a Text label or an Emoticon sprite from the emoticon atlas.
		sub.duanyuButtonPrefab = Resources.NewPrefab("Prefabs/Chat/Button-DuanYu");
		sub.duanyuButtonPrefab.AddComponent<SendButton>();
		Widget<UILabel>(sub.duanyuButtonPrefab, "Text", new Vector3(20, 20, 1));
		sub.duanyuButtonPrefab.AddComponent<BoxCollider>();
		Message(sub.duanyuButtonPrefab, null, "OnSendBtnClick");
		sub.biaoqingButtonPrefab = Resources.NewPrefab("Prefabs/Chat/Button-BiaoQing");
		sub.biaoqingButtonPrefab.AddComponent<SendButton>();
		Widget<UISprite>(sub.biaoqingButtonPrefab, "Emoticon", new Vector3(40, 40, 1)).atlas = emoticons;
		sub.biaoqingButtonPrefab.AddComponent<BoxCollider>();
		Message(sub.biaoqingButtonPrefab, null, "OnSendBtnClick");
	}

	/// <summary>A text cloud: pad, phrase label and emoticon, growing from nothing when it pops.</summary>
	static GameObject TextCloudPrefab<T>(string path, UIAtlas chatAtlas, UIAtlas emoticons) where T : TextCloud {
		// The phrase label and the emoticon sprite both start disabled, so the pad is the only
		// widget enabled when the prefab is made.
		GameObject root = Resources.NewPrefab(path);
		T cloud = root.AddComponent<T>();
		cloud.padSpr = Widget<UISprite>(root, "Pad", Vector3.one);
		cloud.padSpr.atlas = chatAtlas;
		cloud.phraseLbl = Widget<UILabel>(root, "Phrase", new Vector3(20, 20, 1));
		cloud.phraseLbl.lineWidth = 200;
		cloud.phraseLbl.enabled = false;
		cloud.emoticonSpr = Widget<UISprite>(root, "Emoticon", new Vector3(40, 40, 1));
		cloud.emoticonSpr.atlas = emoticons;
		cloud.emoticonSpr.enabled = false;
		Pop(root);
		return root;
	}

	/// <summary>
	/// Audio clouds use a fixed pad, the cloud-emoticon sprite at its atlas size, and carry their
	/// own AudioSource.
	/// </summary>
	static GameObject AudioCloudPrefab<T>(string path, UIAtlas chatAtlas) where T : AudioCloud {
		GameObject root = Resources.NewPrefab(path);
		T cloud = root.AddComponent<T>();
		root.AddComponent<AudioSource>();
		cloud.padSpr = Widget<UISprite>(root, "Pad", new Vector3(90, 80, 1));
		cloud.padSpr.atlas = chatAtlas;
		cloud.padSpr.spriteName = "cloud-emoticon";
		Pop(root);
		return root;
	}

	/// <summary>
	/// Every cloud prefab gets this TweenScale, which grows it from zero over PopTime seconds. Its
	/// end scale is left at the tween's default.
	/// </summary>
	static void Pop(GameObject root) {
		TweenScale pop = root.AddComponent<TweenScale>();
		pop.from = Vector3.zero;
		pop.duration = PopTime;
	}

	/// <summary>
	/// A drag scale of (1, 0, 0) lets the panel move only sideways, so pages sit side by side.
	/// pageWidth is one page's cells plus a 20 unit gap; for example, 3 columns of 60 give 200.
	/// </summary>
	static UIPageSystem Pages(Transform box, int rows, int columns, Vector2 cell) {
		GameObject drag = Child(box.gameObject, "Panel-Drag");
		drag.AddComponent<UIDraggablePanel>().scale = new Vector3(1, 0, 0);
		UIPageSystem pages = Child(drag, "Pages").AddComponent<UIPageSystem>();
		pages.rows = rows;
		pages.columns = columns;
		pages.cellSize = cell;
		pages.pageWidth = columns * cell.x + 20;
		return pages;
	}

	/// <summary>
	/// The collider makes the tab clickable, and its handler goes to parent, the sub-panel's
	/// object.
	/// </summary>
	static UISprite Tab(GameObject parent, string name, UIAtlas atlas, string handler) {
		UISprite tab = Widget<UISprite>(parent, name, new Vector3(120, 40, 1));
		tab.atlas = atlas;
		tab.gameObject.AddComponent<BoxCollider>();
		Message(tab.gameObject, parent, handler);
		return tab;
	}

	/// <summary>
	/// Every sprite named in one call gets the same width and height. Sprites of another size are
	/// added to spriteList afterwards.
	/// </summary>
	static UIAtlas Atlas(string path, float width, float height, params string[] sprites) {
		UIAtlas atlas = Resources.NewPrefab(path).AddComponent<UIAtlas>();
		foreach (string s in sprites) atlas.spriteList.Add(new UIAtlas.Sprite(s, width, height));
		return atlas;
	}
}
