/*
 * Keeps at most one copy of the animation alive through the static instance, which each new copy
 * sets in its own Awake. ShowWithClearOther first stops any current copy, then asks ForegroundUI
 * to show the prefab held by TiantiSubPanel. If that panel or its prefab is missing, it logs an
 * error and shows nothing.
 */
using UnityEngine;

/// <summary>
/// 天梯匹配中的动画：天梯面板的 tiantiPipeiAnimationPrefab 的一个实例，放在前景 UI 里，
/// 匹配结束（或取消）时去掉。同时只有一个。
/// </summary>
public class TiantiPipeiAnimation : MonoBehaviour
{
	private static TiantiPipeiAnimation instance;
	public static TiantiPipeiAnimation Instance
	{
		get { return instance; }
		private set
		{
			// Setting null never logs, so clearing the reference is always quiet.
			if (instance != null && value != null)
			{
				Debug.LogError("more than 1 TiantiPipeiAnimation instance now!");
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
		// Stop clears instance before the deferred destroy, so a newer copy may already be
		// registered when this runs; this check keeps the old copy from wiping it.
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// 先去掉正在显示的，再显示一个新的。
	/// </summary>
	public static void ShowWithClearOther()
	{
		StopInterface();
		// The Unity object bool test is false for both a null panel and a destroyed one.
		if (!TiantiSubPanel.Instance || TiantiSubPanel.Instance.tiantiPipeiAnimationPrefab == null)
		{
			Debug.LogError("no tiantiPipeiAnimationPrefab");
			return;
		}
		ForegroundUI.Instance.ShowPanel(TiantiSubPanel.Instance.tiantiPipeiAnimationPrefab);
	}

	/// <summary>
	/// 没有在显示时什么都不做。
	/// </summary>
	public static void StopInterface()
	{
		if (instance)
		{
			instance.Stop();
		}
	}

	void Stop()
	{
		// 物体到帧末才销毁，先放开 instance，紧接着显示的新动画才不算第二个。
		instance = null;
		Destroy(gameObject);
	}
}
