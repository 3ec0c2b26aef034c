/*
 * Holds what both game panels share. Reset empties the card pool and the effects, CleanUp empties
 * only the pool, and the voice button's speaker count comes from the bag. The base hooks do
 * nothing, so Refresh (host signs, then players) only shows what a subclass overrides.
 */
using UnityEngine;
using Proto.GUCmd;

/// <summary>
/// 游戏面板（玩家的第一人称面板、旁观者的俯视面板）的共同部分：桌面的牌池、聊天按钮和语音（喇叭）按钮。
/// 子类按自己的布局显示人物、级数和各种按钮。
/// </summary>
public abstract class BaseGamePanel : MonoBehaviour
{
	public GameObject chatBtnsParent;	// 聊天、语音按钮
	public UILabel lblSpeakerCount;		// 语音按钮上的喇叭数

	/// <summary>
	/// 新的一局（或刚进桌）：清空牌池和特效
	/// </summary>
	public virtual void Reset()
	{
		// CardPool and InGameEffect may be absent; each is skipped when its Instance is null.
		if (CardPool.Instance)
		{
			CardPool.Instance.ClearAll();
		}
		if (InGameEffect.Instance)
		{
			InGameEffect.Instance.Reset();
		}
	}

	/// <summary>
	/// 按 GameEventManager 的状态刷新级数标志和所有人物
	/// </summary>
	protected virtual void Refresh()
	{
		RefreshHostSigns();
		RefreshPlayers();
	}

	/// <summary>
	/// 一局结束后清理桌面
	/// </summary>
	public virtual void CleanUp()
	{
		if (CardPool.Instance)
		{
			CardPool.Instance.ClearAll();
		}
	}

	public virtual void StartRound() { }

	public virtual void RefreshHostSigns() { }

	public virtual void RefreshZanli() { }

	public virtual void JingongRequest(BJinGongRequest jingongRequest) { }

	protected virtual void RefreshPlayers() { }

	protected virtual void RefreshPlayer(int windID) { }

	/// <summary>
	/// 按背包里的喇叭数刷新语音按钮
	/// </summary>
	public void RefreshYuyinBtn()
	{
		// The count used is the bag's speaker item.
		RefreshYuyinBtn(MyInfo.Instance.GetItemCount("speaker"));
	}

	/// <summary>
	/// 语音按钮上显示剩余喇叭数，太多时显示“很多”
	/// </summary>
	public void RefreshYuyinBtn(int leftSpeakerCount)
	{
		// Without a label nothing is shown. A count of 999 shows as 999, while 1000 and up show
		// the fixed text.
		if (lblSpeakerCount)
		{
			lblSpeakerCount.text = leftSpeakerCount > 999 ? "很多" : leftSpeakerCount.ToString();
		}
	}
}
