// Stands in for NGUI 2.x UIButton and UIButtonMessage.
using UnityEngine;

/// <summary>
/// A button takes clicks while its collider is enabled; a disabled button shows disabledColor on
/// the widget of tweenTarget (the object it is on when none is set).
/// </summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	static readonly Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	bool mHasDefault = false;
	Color mDefaultColor = Color.white;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col != null && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col == null || col.enabled == value) return;
			if (tweenTarget == null) tweenTarget = gameObject;
			UIWidget widget = tweenTarget.GetComponent<UIWidget>();
			if (widget != null)
			{
				if (!mHasDefault) { mHasDefault = true; mDefaultColor = widget.color; }
				widget.color = value ? mDefaultColor : disabledColor;
			}
			col.enabled = value;
		}
	}

	void Awake ()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

/// <summary>
/// Sends functionName (with the button's object as its argument) to target, or to the object it is
/// on when no target is set, when its trigger happens.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease, OnMouseOver }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnHover (bool isOver)
	{
		if (enabled && isOver && trigger == Trigger.OnMouseOver) Send();
	}

	void OnPress (bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = (target == null) ? gameObject : target;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
