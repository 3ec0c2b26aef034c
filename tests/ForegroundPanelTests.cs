/*
 * Checks the foreground UI: how toasts are built, sized, stacked and faded, the loading mask's
 * input block and timeout, the UniversalClock countdown, the billboard's empty and refreshed
 * texts, and when PrivacyInfoSlot destroys its parts. Most tests call StartGame first so the panel
 * instances exist. The null-helpers test skips it on purpose. Time moves only through
 * FrameLoop.Run and Step, so every duration in the checks is simulated seconds.
 */
using System;
using Proto;
using UnityEngine;
using static SceneParts;
using Xunit;

/// <summary>Toasts, the loading mask, the countdown clock, the billboard (as the hall scene holds it) and privacy slots.</summary>
public class ForegroundPanelTests : SceneTest
{
	const string Long = "一二三四五六七八九十一二三四五"; // 15 characters: 300 px at font size 20, wrapped at 200

	/// <summary>
	/// Toasts are appended under the respawn parent, so the last child is the latest one.
	/// </summary>
	static Toast Newest()
	{
		Transform parent = ToastPanel.Instance.toastRespawnParent;
		return parent.GetChild(parent.childCount - 1).GetComponent<Toast>();
	}

	/// <summary>
	/// Reads the frame colour from the prefab itself. A toast is checked against the prefab it
	/// should come from, not against a fixed colour.
	/// </summary>
	static Color FrameColor(GameObject toastPrefab)
	{
		return toastPrefab.GetComponent<Toast>().toastFrame.color;
	}

	[Fact]
	public void ToastsShowTheirTextFromTheRightPrefab()
	{
		StartGame();
		Toast toast = Toast.CreateToast("你好");
		Assert.Equal("你好", toast.toastLabel.text);
		Assert.Same(ToastPanel.Instance.toastRespawnParent, toast.transform.parent);
		Assert.Equal(FrameColor(ToastPanel.Instance.toastPrefab), toast.toastFrame.color);
		// 2 characters at size 20: the label sits at (-20, 10) in a 70 x 50 frame.
		Assert.Equal(new Vector3(-20, 10, 0), toast.toastLabel.transform.localPosition);
		// The frame adds 30 to the label on each axis. Two characters at size 20 make a 40 × 20
		// label and a 70 × 50 frame. The label's offset (-20, 10) is half of 40 × 20.
		Assert.Equal(new Vector3(70, 50, 1), toast.toastFrame.transform.localScale);

		Toast error = Toast.CreateErrorToast(Long);
		Assert.Equal(FrameColor(ToastPanel.Instance.toastErrorPrefab), error.toastFrame.color);
		// 300 px of text wraps at 200 into two lines, 200 × 40. Adding 30 on each axis gives the
		// 230 × 70 frame.
		Assert.Equal(200, error.toastLabel.lineWidth);
		Assert.Equal(new Vector3(230, 70, 1), error.toastFrame.transform.localScale);

		Toast.CreateUnknownErrorToast(999);
		// An unknown code is shown as "错误:" followed by the code.
		Assert.Equal("错误:999", Newest().toastLabel.text);
		Assert.Equal(FrameColor(ToastPanel.Instance.toastErrorPrefab), Newest().toastFrame.color);
		Toast.CreateUnknownErrorToast(ResultType.C_SPEAKER_NOT_ENOUGH);
		// For a ResultType the number is followed by "---" and the enum name.
		Assert.Equal("错误:2---C_SPEAKER_NOT_ENOUGH", Newest().toastLabel.text);
	}

	[Fact]
	public void NewToastPushesOlderOnesUpAndHidesThePreviousEarly()
	{
		StartGame();
		Toast first = Toast.CreateToast("一二三");
		float y = first.transform.localPosition.y;
		FrameLoop.Run(0.5f);
		Toast second = Toast.CreateToast(Long);
		Assert.Same(first, second.previousToast);
		Assert.Equal(y, second.transform.localPosition.y);
		// The new toast takes the base y. The older one moves up by half the sum of both heights:
		// (50 + 70) / 2 = 60.
		Assert.Equal(y + (50 + 70) / 2, first.transform.localPosition.y, 3);

		// The first now hides 1 s after it came (4 s less 3), fades, and is gone.
		FrameLoop.Run(0.45f);
		// At 0.95 s it is still fully opaque, just before the early hide.
		Assert.Equal(1f, first.toastLabel.color.a);
		FrameLoop.Run(0.1f + ForegroundScene.FadeTime);
		Assert.False(first);
		Assert.Equal(1f, second.toastLabel.color.a);

		// The walk up stops at the destroyed toast.
		Toast third = Toast.CreateToast("三");
		// The third toast is 50 high and the second 70, so the second also moves up 60. The
		// destroyed first toast is left alone.
		Assert.Equal(y + (50 + 70) / 2, second.transform.localPosition.y, 3);
		Assert.Equal(y, third.transform.localPosition.y);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ToastFadesAfterFourSecondsAndIsDestroyedWhenTheFadeEnds()
	{
		StartGame();
		Toast toast = Toast.CreateToast("再见");
		FrameLoop.Run(3.9f);
		// Still fully opaque at 3.9 s. The fade starts at 4 s.
		Assert.Equal(1f, toast.toastLabel.color.a);
		FrameLoop.Run(0.1f + ForegroundScene.FadeTime / 2);
		// Halfway through the fade, both the label and the frame are partly transparent.
		Assert.InRange(toast.toastLabel.color.a, 0.1f, 0.9f);
		Assert.InRange(toast.toastFrame.color.a, 0.1f, 0.9f);
		Assert.True(toast);
		FrameLoop.Run(ForegroundScene.FadeTime / 2 + 0.05f);
		Assert.False(toast);
	}

	[Fact]
	public void WithoutToastPanelTheHelpersReturnNull()
	{
		// Without StartGame there is no ToastPanel. Each helper returns null, and the
		// unknown-error helper logs an error instead.
		Assert.Null(Toast.CreateToast("x"));
		Assert.Null(Toast.CreateErrorToast("x"));
		Assert.Null(Toast.CreateToast("x", true));
		Toast.CreateUnknownErrorToast(999);
		Assert.Contains("no ToastPanel instance now!", Debug.Errors);
	}

	[Fact]
	public void LoadingMaskBlocksInputUntilTimeoutOrEndLoading()
	{
		StartGame();
		FrameLoop.Step(0.02f);
		LoadingMaskPanel mask = LoadingMaskPanel.Instance;
		UISprite sprite = mask.GetComponentInChildren<UISprite>();
		// The input-blocking collider is off until StartLoading.
		Assert.False(mask.inputMaskCldr.enabled);

		mask.StartLoading();
		Assert.True(mask.inputMaskCldr.enabled);
		FrameLoop.Run(1f);
		// The mask sprite has faded in to half alpha after 1 s.
		Assert.Equal(0.5f, sprite.color.a, 3);
		FrameLoop.Run(13.9f);
		// The default timeout ends between 14.9 and 15.1 s. After that the collider is off and the
		// sprite fades back to 0.
		Assert.True(mask.inputMaskCldr.enabled);
		FrameLoop.Run(0.2f);
		Assert.False(mask.inputMaskCldr.enabled);
		FrameLoop.Run(1f);
		Assert.Equal(0f, sprite.color.a, 3);

		// With an explicit timeout of 3, EndLoading after 1 s ends it early.
		mask.StartLoading(3);
		FrameLoop.Run(1f);
		mask.EndLoading();
		Assert.False(mask.inputMaskCldr.enabled);
		FrameLoop.Run(1f);
		Assert.Equal(0f, sprite.color.a, 3);
	}

	[Fact]
	public void SecondStartLoadingRestartsTheTimeout()
	{
		StartGame();
		LoadingMaskPanel.Instance.StartLoading();
		FrameLoop.Run(10f);
		LoadingMaskPanel.Instance.StartLoading();
		FrameLoop.Run(6f);
		// The timeout counts from the second call: 6 s after it the mask is still on, and 15.1 s
		// after it the mask is off.
		Assert.True(LoadingMaskPanel.Instance.inputMaskCldr.enabled);
		FrameLoop.Run(9.1f);
		Assert.False(LoadingMaskPanel.Instance.inputMaskCldr.enabled);
	}

	[Fact]
	public void UniversalClockCountsDownAndReopensAfterHide()
	{
		StartGame();
		UniversalClock.ShowUniversalClock(5);
		UniversalClock clock = UniversalClock.Instance;
		// The clock is created under the foreground respawn transform.
		Assert.Same(ForegroundUI.Instance.respawnTra, clock.transform.parent);
		Assert.True(clock.lblTimer.gameObject.activeSelf);
		// Values under 10 are padded to two digits, while 120 keeps all three.
		Assert.Equal("05", clock.lblTimer.text);
		FrameLoop.Run(1f);
		Assert.Equal("04", clock.lblTimer.text);
		FrameLoop.Run(6f);
		// After running past zero the clock stays at "00".
		Assert.Equal("00", clock.lblTimer.text);

		UniversalClock.HideUniversalClockInterface();
		FrameLoop.Step(0.02f);
		// Hiding destroys the clock at the end of the frame, so the next Show makes a new
		// instance.
		Assert.False(clock);
		UniversalClock.ShowUniversalClock(120);
		Assert.NotSame(clock, UniversalClock.Instance);
		Assert.Equal("120", UniversalClock.Instance.lblTimer.text);
	}

	[Fact]
	public void ClockTicksOnWholeSecondsAndShowingAgainRestartsIt()
	{
		StartGame();
		UniversalClock.ShowUniversalClock(2.5f);
		UILabel label = UniversalClock.Instance.lblTimer;
		// The shown value is the remaining time rounded up. 2.5 shows 03, 2.04 left still shows
		// 03, and 1.98 left shows 02.
		Assert.Equal("03", label.text);
		FrameLoop.Run(0.46f);
		Assert.Equal("03", label.text);
		FrameLoop.Run(0.06f);
		Assert.Equal("02", label.text);

		UniversalClock.ShowUniversalClock(10);
		// Showing again while visible reuses the same label and restarts the count. 10 less 2.5
		// leaves 7.5, shown as 08.
		Assert.Same(label, UniversalClock.Instance.lblTimer);
		Assert.Equal("10", label.text);
		FrameLoop.Run(2.5f);
		Assert.Equal("08", label.text);
	}

	[Fact]
	public void BillboardWithoutAnnouncementShowsPlaceholdersAndRefreshesWhenOneComes()
	{
		CommonData.BillboardText = string.Empty;
		// Refreshing before any panel exists must not log errors. The empty-errors check at the
		// end covers it.
		BillboardPanel.RefreshInterface();
		BillboardPanel panel = HallScene.Billboard(new GameObject("Lobby"));
		FrameLoop.Run(0.5f);
		Assert.True(BillboardPanel.HasInstance);
		// With empty billboard text the panel shows placeholder texts and the plain button sprite.
		Assert.Equal("还木有公告哦", panel.lblContent.text);
		Assert.Equal("还木有时间哦", panel.lblDate.text);
		Assert.Equal("button-pullright", panel.sprOpenButton.spriteName);
		Assert.Equal(Vector3.zero, panel.transform.Find("Board").localPosition);

		CommonData.BillboardText = "新公告";
		// A refresh updates the panel that already exists, with the text and with the sprite that
		// marks news.
		BillboardPanel.RefreshInterface();
		Assert.Equal("新公告", panel.lblContent.text);
		Assert.Equal("button-new news", panel.sprOpenButton.spriteName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void PrivacySlotDropsInputAtFrameEndAndLabelAtOnce()
	{
		PrivacyInfoSlot slot = new GameObject("Slot").AddComponent<PrivacyInfoSlot>();
		slot.rightInput = Add<UIInput>(slot.gameObject, "Input");
		slot.bottomLabel = Add<UILabel>(slot.gameObject, "Label-Bottom");

		// The input stays until the frame ends, while the label goes at once. After the call the
		// slot has one child, and after one step it has none.
		slot.DestroyRightInput();
		Assert.True(slot.rightInput);
		slot.DestroyBottomLabel();
		Assert.False(slot.bottomLabel);
		Assert.Equal(1, slot.transform.childCount);
		FrameLoop.Step(0.02f);
		Assert.False(slot.rightInput);
		Assert.Equal(0, slot.transform.childCount);
	}
}
