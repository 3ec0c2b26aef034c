// Stands in for NGUI 2.x UITweener and its tweens (TweenPosition, TweenRotation, TweenScale,
// TweenColor). A tween moves its value from `from` to `to` over `duration` seconds, one step each
// frame, then disables itself and raises onFinished. Play(false) runs it backwards.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn }

	public delegate void OnFinished (UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public OnFinished onFinished;

	float mDirection = 1f;
	float mFactor = 0f;

	/// <summary>
	/// How far along the tween is, 0 at `from` and 1 at `to`.
	/// </summary>
	public float tweenFactor { get { return mFactor; } }

	void Update ()
	{
		mFactor += (duration > 0f) ? mDirection * Time.deltaTime / duration : mDirection;

		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>
	/// Sets the value for the factor, shaped by the method.
	/// </summary>
	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		OnUpdate(val, isFinished);
	}

	/// <summary>
	/// Plays forward (towards `to`) or in reverse (towards `from`) from where it is now.
	/// </summary>
	public void Play (bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Stops the tween where it is (the game's local addition to NGUI, sent as a message before Play).
	/// </summary>
	public void Stop ()
	{
		enabled = false;
	}

	/// <summary>
	/// Rewinds to the start of the current direction and sets that value.
	/// </summary>
	public void Reset ()
	{
		mFactor = (mDirection < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	abstract protected void OnUpdate (float factor, bool isFinished);

	/// <summary>
	/// With no duration to tween over, sets the end value at once and stops.
	/// </summary>
	protected void FinishIfInstant ()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}

	/// <summary>
	/// Adds the tween to the object (or takes the one it has) and starts it afresh from its start.
	/// </summary>
	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mDirection = 1f;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.method = Method.Linear;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos, Method method)
	{
		TweenPosition comp = Begin(go, duration, pos);
		comp.method = method;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale, Method method)
	{
		TweenScale comp = Begin(go, duration, scale);
		comp.method = method;
		return comp;
	}
}

/// <summary>
/// Turns between two sets of Euler angles.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localEulerAngles = from * (1f - factor) + to * factor;
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localEulerAngles;
		comp.to = rot.eulerAngles;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>
/// Tweens the colour of the widget on the same object.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = from * (1f - factor) + to * factor;
	}
}
