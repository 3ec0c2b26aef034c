/*
 * Shows at most one countdown clock at a time beside a seat. Each show hides every clock first,
 * then activates the chosen one and sends it StartTick with the time.
 */
using UnityEngine;

/// <summary>
/// 游戏中各人物旁的倒计时钟：clocks 按人物编号排列，0 号是自己的。同一时间只显示一个钟。
/// </summary>
public class FirstPersonClockPanel : MonoBehaviour
{
	private static FirstPersonClockPanel instance;
	public static FirstPersonClockPanel Instance
	{
		get { return instance; }
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 FirstPersonClockPanel instance now!");
			}
			instance = value;
		}
	}

	public FirstPersonOtherClock[] clocks = new FirstPersonOtherClock[4];

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void ShowMyClock(float time)
	{
		ShowClock(0, time);
	}

	public void ShowTheirClock(int figID, float time)
	{
		// Seat 0 is the local player's clock and is reached only through ShowMyClock. Indexes past
		// the end of the array are rejected with a log.
		if (figID <= 0 || figID >= clocks.Length)
		{
			Debug.LogError("ShowTheirClock: wrong figID " + figID);
			return;
		}
		ShowClock(figID, time);
	}

	public void HideClock()
	{
		foreach (FirstPersonOtherClock clock in clocks)
		{
			if (clock)
			{
				clock.HideClock();
			}
		}
	}

	void ShowClock(int figID, float time)
	{
		// Hiding everything first keeps at most one clock visible.
		HideClock();
		// 钟自己开始倒计时（StartTick），时间到了自己隐藏
		NGUITools.SetActive(clocks[figID].gameObject, true);
		clocks[figID].SendMessage("StartTick", time);
	}
}
