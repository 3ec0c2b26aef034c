// Stands in for NGUI 2.x UIButtonTween: plays the tweens on its target (the object it is on when
// none is set), on a click or when Play is called. When all of them have finished it sends
// callWhenFinished to eventReceiver.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public enum Trigger { OnClick, None }

	public GameObject tweenTarget;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	int mActive = 0;

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Play(true);
	}

	public void Play (bool forward)
	{
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		mActive = 0;
		foreach (UITweener tw in tweens)
		{
			if (!go.activeSelf) NGUITools.SetActive(go, true);
			++mActive;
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
	}
}
