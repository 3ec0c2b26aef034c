using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Servers;
using GCmd = Proto.GUCmd.CmdType;
using HCmd = Proto.FenmeTo.CmdType;
using CCmd = Proto.CUCmd.CmdType;

/// <summary>The gift panel, opening a gift, collecting its items.</summary>
public class GiftTests : SceneTest
{
	/// <summary>Logged in to the hall (which lists the goods) and chat.</summary>
	static void Ready()
	{
		Commodity.totalDict.Clear();
		StartGame();
		Until(() => StateManager.State is StateManager.Hall && game.Peers.Length > 0 && ChatLoggedIn());
	}

	static byte[] Item(string cname, int count) { return new MessageWriter().Str(1, cname).Int(2, count).Int(3, 0).GetData(); }

	/// <summary>A gift reply (game SGift, hall SGiftResult / SRewardResult, chat SPromtCodeResult): result 1, gift 2.</summary>
	static byte[] Reply(MessageWriter gift, int result = 0) { return new MessageWriter().Int(1, result).Msg(2, gift == null ? null : gift.GetData()).GetData(); }

	static Transform Panel() { return ForegroundUI.Instance.respawnTra.Find("Panel-Gift(Clone)"); }
	static ItemGift[] Items(string cname) { return Panel().GetComponentsInChildren<ItemGift>().Where(i => i.name.StartsWith("ItemGift(name=" + cname + ",")).ToArray(); }
	[Fact]
	public void AGiftOpensABoxThatBurstsOnClickOrAfterEightSeconds()
	{
		Ready();
		game.PushToAll(GCmd.S_GIFT, Reply(new MessageWriter().Msg(3, Item("speaker", 2)).Str(5, "新手礼包")));
		Until(() => Panel() != null && Panel().childCount == 1);	// the game server's box comes first
		chat.PushToAll(CCmd.S_PROMT_CODE_RESULT, Reply(new MessageWriter().Msg(3, Item("kickCard", 1))));	// a promotion code's
		Until(() => Panel() != null && Panel().childCount == 2);
		Assert.Equal(1, ForegroundUI.Instance.respawnTra.childCount);	// one panel, two boxes
		HallGift[] boxes = Panel().GetComponentsInChildren<HallGift>();
		Assert.Equal(2, boxes.Length);

		boxes[0].SendMessage("OnClick");
		Assert.Equal("恭喜获得新手礼包，快去背包看看多了什么吧", LastToast());
		Assert.Contains(AudioManager.Instance.礼物炸开, AudioSource.PlayedClips);
		Assert.Single(Items("speaker"));
		Assert.Equal(7, MyInfo.Instance.GetItemCount("speaker"));	// 5 in the bag + 2
		FrameLoop.Step(0.02f);
		Assert.False(boxes[0]);

		// The other box opens by itself 8 s after it came; each box bursts once.
		FrameLoop.Run(7.5f);
		Assert.True(boxes[1]);
		FrameLoop.Run(0.6f);
		Assert.False(boxes[1]);
		Assert.Equal("恭喜获得神秘礼包，快去背包看看多了什么吧", LastToast());
		Assert.Equal(2, MyInfo.Instance.GetItemCount("kickCard"));
		Assert.Single(Items("speaker"));
		Assert.Single(Items("kickCard"));
	}

	[Fact]
	public void GiftPacksPopKnownItemsAndSplitEachAmountIntoPiecesThatAddUpExactly()
	{
		Ready();
		hall.PushToAll(HCmd.S_REWARD_RESULT, Reply(new MessageWriter().Long(1, 7).Long(2, 5000)
			.Msg(3, Item("speaker", 1)).Msg(3, Item("noSuchThing", 3)).Msg(3, Item("expCard", 2)).Int(7, 30)));
		Until(() => Panel() != null);
		Assert.Empty(Panel().GetComponentsInChildren<HallGift>());	// a reward has no box
		Assert.Equal(1 + 1 + 2 + 2 + 3, Panel().childCount);
		Assert.Equal(6, MyInfo.Instance.GetItemCount("speaker"));	// credited at once
		Assert.Equal(3 + 2, MyInfo.Instance.GetItemCount("expCard"));
		Assert.Equal(0, MyInfo.Instance.GetItemCount("noSuchThing"));
		Assert.Equal(new long[] { 3, 4 }, Items("GoldEgg").Select(i => i.addMoney).OrderBy(m => m));
		Assert.Equal(new long[] { 2500, 2500 }, Items("ExpCoin").Select(i => i.addExp));
		Assert.Equal(new long[] { 10, 10, 10 }, Items("Yinpiao").Select(i => i.addCash));
		Assert.Equal(5000, MyInfo.Instance.money);	// money waits for the collecting
		// Icons: the goods' own sprite at its atlas size, the default one for goods the atlas lacks.
		Assert.Equal("goodsicon-default", Items("expCard")[0].uiSprite.spriteName);
		Assert.Equal(new Vector3(80, 80, 1), Items("GoldEgg")[0].uiSprite.transform.localScale);

		// Failed or empty results open nothing.
		int toasts = ToastPanel.Instance.toastRespawnParent.childCount;
		hall.PushToAll(HCmd.S_GIFT_RESULT, Reply(new MessageWriter().Long(1, 100), 3));
		hall.PushToAll(HCmd.S_GIFT_RESULT, Reply(null));
		Until(() => ToastPanel.Instance.toastRespawnParent.childCount > toasts);
		FrameLoop.Run(0.1f);
		Assert.StartsWith("错误:3", LastToast());
		Assert.Empty(Panel().GetComponentsInChildren<HallGift>());
	}

	[Fact]
	public void AnItemFallsBouncesSettlesAndIsCollectedOnceOnHoverOrAfterEightToTenSeconds()
	{
		Ready();
		UnityEngine.Random.seed = 6;	// an egg fast enough sideways to keep some speed after the bounce
		hall.PushToAll(HCmd.S_REWARD_RESULT, Reply(new MessageWriter().Long(1, 1000).Long(2, 100)));
		Until(() => Panel() != null);
		ItemGift egg = Items("GoldEgg").Single(), coin = Items("ExpCoin").Single();

		// Fall (dt 0.01: 20 units/s less each frame) until below the plane at -200, then bounce.
		var p = new System.Collections.Generic.List<Vector3>();
		while (p.Count < 3 || p[p.Count - 3].y >= -200)
		{
			FrameLoop.Step(0.01f);
			p.Add(egg.transform.localPosition);
			Assert.False(egg.btnCldr.enabled);
		}
		int n = p.Count;
		Vector3 vIn = (p[n - 3] - p[n - 4]) * 100, vBefore = (p[n - 4] - p[n - 5]) * 100, vOut = (p[n - 1] - p[n - 2]) * 100;
		Assert.Equal(-20, vIn.y - vBefore.y, 0.1);
		Assert.Equal(-vIn.y / 2 - 20, vOut.y, 0.1);	// half the vertical speed back, then gravity
		Assert.Equal(Mathf.Abs(vIn.x) + vIn.y * 0.3f, Mathf.Abs(vOut.x), 0.1);	// friction

		FrameLoop.Run(3f);
		Assert.True(egg.btnCldr.enabled);
		Assert.False(egg.enabled);
		Vector3 rest = egg.transform.localPosition;
		FrameLoop.Run(0.2f);
		Assert.Equal(rest, egg.transform.localPosition);

		egg.SendMessage("OnHover", true);
		egg.SendMessage("OnHover", true);
		Assert.Equal(6000, MyInfo.Instance.money);	// once
		Assert.Equal("6000", PersonInfoPanel.Instance.lblMoney.text);
		FrameLoop.Run(0.32f);
		Assert.Equal(new Vector3(-360, 200, rest.z), egg.transform.localPosition);
		UILabel label = Panel().GetComponentsInChildren<UILabel>().Single();
		Assert.Equal("1000▓", label.text);
		float y = label.transform.localPosition.y;
		FrameLoop.Run(0.2f);
		Assert.False(egg);	// 0.5 s after the hover
		Assert.True(label.transform.localPosition.y > y);
		FrameLoop.Run(1f);
		Assert.False(label);

		// The coin collects itself 8 to 10 s after it popped (about 5 s ago).
		long exp = MyInfo.Instance.exp;
		FrameLoop.Run(2.9f);
		Assert.Equal(exp, MyInfo.Instance.exp);
		FrameLoop.Run(2.2f);
		Assert.Equal(exp + 100, MyInfo.Instance.exp);
	}

	[Fact]
	public void ThePanelClosesItselfOnceNothingIsLeftAndOpensAfreshForTheNextGift()
	{
		Ready();
		chat.PushToAll(CCmd.S_REWARD, new MessageWriter().Msg(1, new MessageWriter().Msg(3, Item("noSuchThing", 1)).GetData()).Str(2, "登录奖励").GetData());
		Until(() => GiftPanel.HasInstance);
		Assert.Equal("登录奖励", LastToast());
		FrameLoop.Step(0.02f);
		Assert.False(GiftPanel.HasInstance);	// nothing popped: closed at once
		Assert.Null(Panel());

		hall.PushToAll(HCmd.S_GIFT_RESULT, Reply(new MessageWriter().Msg(3, Item("speaker", 1))));
		Until(() => Panel() != null);
		GiftPanel first = Panel().GetComponent<GiftPanel>();
		FrameLoop.Run(8.1f);	// the box bursts
		Assert.True(first);
		FrameLoop.Run(10.5f);	// the item collects itself and goes, then its panel
		Assert.False(first);
		Assert.Equal(0, ForegroundUI.Instance.respawnTra.childCount);
		Assert.Empty(Debug.Errors);
	}
}
