/*
 * Single seat panel registered in Awake, so RefreshInterface works even before Start has run.
 * Start and every Refresh copy GameEventManager.windPlayers into the four seat icons and redraw
 * them. The ready buttons are then set from MyInfo.Instance.isReady and GameEventManager.IsPlayer.
 * Clicks only send a UReady request; the buttons change only on a later refresh.
 */
using UnityEngine;

/// <summary>
/// 选座面板：牌桌的四个座位（windArray，按座位号），自己的准备/取消准备按钮和语音按钮上的喇叭数。
/// 只有一个，静态方法经由 Instance。
/// </summary>
public class WindSubPanel : MonoBehaviour
{
	private static WindSubPanel instance;
	public static WindSubPanel Instance
	{
		get { return instance; }
		private set
		{
			if (instance != null && value != null)
			{
				Debug.LogError("more than 1 WindSubPanel instance now!");
			}
			instance = value;
		}
	}

	/// <summary>
	/// Refresh touches every slot, so all four must be assigned and windPlayers must have at least
	/// as many entries, or it throws.
	/// </summary>
	public WindIcon[] windArray = new WindIcon[4];
	public GameObject btnReady, btnCancelReady;
	public UILabel lblYuyinCount;	// 语音按钮上的喇叭数

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Refresh();
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// 没有选座面板时什么都不做。
	/// </summary>
	public static void RefreshInterface()
	{
		if (Instance)
		{
			Instance.Refresh();
		}
	}

	/// <summary>
	/// 每个座位换成牌桌上现在坐的人（GameEventManager.windPlayers）再重画。
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < windArray.Length; i++)
		{
			// The seat number is reassigned from the array index on each refresh.
			windArray[i].windID = i;
			windArray[i].playerInfo = GameEventManager.windPlayers[i];
			windArray[i].Refresh();
		}
		RefreshMyReady();
	}

	/// <summary>
	/// 准备了只显示取消准备，没准备的玩家只显示准备；旁观者两个都不显示。
	/// </summary>
	public void RefreshMyReady()
	{
		bool ready = MyInfo.Instance.isReady;
		// A spectator (IsPlayer false) gets both buttons hidden whatever isReady holds. A player
		// with isReady true sees only the cancel button.
		NGUITools.SetActive(btnReady, GameEventManager.IsPlayer && !ready);
		NGUITools.SetActive(btnCancelReady, GameEventManager.IsPlayer && ready);
	}

	public static void RefreshYuyinBtnInterface(int speakerCount)
	{
		if (Instance)
		{
			// lblYuyinCount must be assigned, or this throws once the panel exists.
			Instance.lblYuyinCount.text = speakerCount.ToString();
		}
	}

	void OnReadyBtnClick()
	{
		// Sends 1 to ask to be ready; 0 in OnCancelReadyBtnClick asks to cancel.
		GameEventManager.Instance.RequestReady(new Proto.GUCmd.UReady(1));
	}

	void OnCancelReadyBtnClick()
	{
		GameEventManager.Instance.RequestReady(new Proto.GUCmd.UReady(0));
	}
}
