using UnityEngine;

/// <summary>
/// A countdown. StartTick shows the clock and calls Tick at once and then once a second with the
/// whole seconds left, down to 0. HideClock stops it and hides the clock. By default a clock shows
/// no digits and hides itself when the time is up; a clock with digits overrides Tick.
/// </summary>
public abstract class BaseClock : MonoBehaviour
{
	float endTime;

	protected virtual void StartTick(float leftTime)
	{
		CancelInvoke("_Tick");
		NGUITools.SetActive(gameObject, true);
		endTime = Time.time + leftTime;
		Tick(Mathf.CeilToInt(leftTime));
		if (leftTime > 0)
		{
			// The next tick falls where the seconds left are whole: 5.5 s gives 6 now, 5 after 0.5 s.
			float first = leftTime - Mathf.Floor(leftTime);
			InvokeRepeating("_Tick", first > 0 ? first : 1, 1);
		}
	}

	void _Tick()
	{
		int left = Mathf.Max(0, Mathf.RoundToInt(endTime - Time.time));
		if (left <= 0)
		{
			CancelInvoke("_Tick");
		}
		Tick(left);
	}

	protected virtual void Tick(int intLeftTime)
	{
		if (intLeftTime <= 0)
		{
			HideClock();
		}
	}

	public virtual void HideClock()
	{
		CancelInvoke("_Tick");
		NGUITools.SetActive(gameObject, false);
	}
}
