// The host's part for the gift panel: the Panel-Gift prefab that ForegroundUI loads, the gift box,
// flying item and rising number prefabs it holds, and the item atlas their icons come from,
// registered the way the host loads the Resources folder.
using UnityEngine;
using static SceneParts;

public static class GiftScene {
	public const string PanelPath = "Prefabs/ForegroundUI/Panel-Gift";
	/// <summary>Size of the gift box's collider and of its turning light.</summary>
	public const float BoxSize = 160, LightSize = 320;

	public static void Build() {
		GiftPanel panel = Resources.NewPrefab(PanelPath).AddComponent<GiftPanel>();
		panel.hallGiftPrefab = HallGift();
		panel.itemGiftPrefab = ItemGift();
		panel.popupNumberPrefab = Resources.NewPrefab(PanelPath + "/Label-PopupNumber");
		panel.popupNumberPrefab.AddComponent<UILabel>();
		ItemAtlas();
	}

	/// <summary>The item atlas: the goods' icons by cname, and the default icon.</summary>
	static void ItemAtlas() {
		UIAtlas atlas = Resources.NewPrefab(AtlasManager.ITEM_ATLAS_PATH).AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UIAtlas.Sprite(Commodity.DEFAULT_SPRITE_NAME, 64, 64));
		atlas.spriteList.Add(new UIAtlas.Sprite("GoldEgg", 80, 80));
		atlas.spriteList.Add(new UIAtlas.Sprite("ExpCoin", 60, 60));
		atlas.spriteList.Add(new UIAtlas.Sprite("Yinpiao", 90, 50));
		atlas.spriteList.Add(new UIAtlas.Sprite("speaker", 64, 64));
		atlas.spriteList.Add(new UIAtlas.Sprite("kickCard", 96, 64));
	}

	/// <summary>The gift box: a click on its collider opens it; the light behind it turns.</summary>
	static GameObject HallGift() {
		GameObject root = Resources.NewPrefab(PanelPath + "/HallGift");
		HallGift gift = root.AddComponent<HallGift>();
		root.AddComponent<BoxCollider>().size = new Vector3(BoxSize, BoxSize, 1);
		Message(root, null, "OnGiftClick");
		gift.lightBg = Sprite(root, "Sprite-Light", LightSize).transform;
		Sprite(root, "Sprite-Box", BoxSize);
		return root;
	}

	/// <summary>A flying item: its icon in a child sprite, collected when the mouse goes over it.</summary>
	static GameObject ItemGift() {
		GameObject root = Resources.NewPrefab(PanelPath + "/ItemGift");
		ItemGift item = root.AddComponent<ItemGift>();
		item.btnCldr = root.AddComponent<BoxCollider>();
		Message(root, null, "OnGiftHover", UIButtonMessage.Trigger.OnMouseOver);
		item.uiSprite = Sprite(root, "Sprite-Item", 1);
		return root;
	}

	static UISprite Sprite(GameObject parent, string name, float size) {
		return Widget<UISprite>(parent, name, new Vector3(size, size, 1));
	}
}
