/*
 * Scene-wide holder for the card prefab, the viewpoint seat and a flag that gates mouse shortcuts.
 * The static helpers flip that flag and do nothing when no GameUI exists.
 */
using UnityEngine;

/// <summary>
/// 游戏界面的根：保存牌的预制体，管理快捷键输入的开关（聊天输入时关掉），给出桌面视角。
/// </summary>
public class GameUI : MonoBehaviour
{
	private static GameUI instance;
	public static GameUI Instance
	{
		get { return instance; }
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 GameUI instance now!");
			}
			instance = value;
		}
	}

	/// <summary>
	/// 视角：屏幕上 0 号人物（自己的位置）对应的座位。玩家从自己的座位看，旁观者从 0 号座位看。
	/// </summary>
	public static int View
	{
		// Example: a player at WindID 2 sees seat 2 drawn as figure 0. Spectators, or a missing
		// UIManager, give 0.
		get { return UIManager.Instance != null && UIManager.Instance.IsPlayer ? MyInfo.WindID : 0; }
	}

	public GameObject cardIconPrefab;

	/// <summary>
	/// The flag starts true, so every new GameUI begins with input enabled.
	/// </summary>
	private bool isInputEnabled = true;
	/// <summary>
	/// 鼠标快捷键（右键出牌、中键换理牌方式）是否可用
	/// </summary>
	public bool IsInputEnabled
	{
		get { return isInputEnabled; }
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

	public static void DisableInputInterface()
	{
		if (Instance)
		{
			Instance.isInputEnabled = false;
		}
	}

	public static void RecoverInputInterface()
	{
		if (Instance)
		{
			Instance.isInputEnabled = true;
		}
	}
}
