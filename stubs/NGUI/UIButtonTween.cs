// Stands in for NGUI 2.x UIButtonTween: plays the tweens on its target (the object it is on when
// none is set), on a click or when Play is called. When all of them have finished it sends
// callWhenFinished to eventReceiver and raises onFinished.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnActivate, None }

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;
	public bool resetOnPlay = false;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public UITweener.OnFinished onFinished;

	int mActive = 0;

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Play(true);
	}

	void OnPress (bool isPressed)
	{
		if (enabled && trigger == Trigger.OnPress) Play(isPressed);
	}

	void OnActivate (bool isActive)
	{
		if (enabled && trigger == Trigger.OnActivate) Play(isActive);
	}

	public void Play (bool forward)
	{
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		mActive = 0;
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (!go.activeSelf) NGUITools.SetActive(go, true);
			++mActive;
			if (resetOnPlay) tw.Reset();
			tw.onFinished = OnFinished;
			tw.Play(forward);
		}
	}

	void OnFinished (UITweener tween)
	{
		if (--mActive != 0) return;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
		if (onFinished != null) onFinished(tween);
	}
}
