/*
 * Holds a single static reference to the spectator panel, so callers can forward speaker counts
 * without checking for the panel themselves.
 */
using UnityEngine;

/// <summary>
/// 旁观者（俯视）看到的游戏面板。
/// </summary>
public class TopdownGamePanel : BaseGamePanel
{
	private static TopdownGamePanel instance;
	public static TopdownGamePanel Instance
	{
		get { return instance; }
		private set
		{
			// Unlike the other panels, this logs an error whenever a reference already exists,
			// including when the value being set is null.
			if (instance != null)
			{
				Debug.LogError("more than 1 TopdownGamePanel instance now!");
			}
			instance = value;
		}
	}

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

	public static void RefreshYuyinBtnInterface(int leftSpeakerCount)
	{
		// Does nothing while no panel exists.
		if (Instance)
		{
			Instance.RefreshYuyinBtn(leftSpeakerCount);
		}
	}
}
