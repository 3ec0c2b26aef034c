using UnityEngine;

/// <summary>
/// 从资源包里取大件资源。资源包由宿主加载后按路径登记（Resources），这里按路径取出。
/// </summary>
public static class BundleManager
{
	public const string INGAME_BG_PATH = "Prefabs/InGame/InGameBg";

	/// <summary>
	/// 游戏中的桌面背景；没有加载时为 null。
	/// </summary>
	public static GameObject ingameBgPrefab
	{
		get { return Resources.Load(INGAME_BG_PATH) as GameObject; }
	}
}
