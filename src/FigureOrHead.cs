/*
 * Drives one seat's character sprite by name: every sprite name is figurePrefix plus an expression
 * key. The VIP and away decorations are toggled from PlayerInfo, and a temporary expression goes
 * back to normal after expressionTime through a named Invoke. Card-play animations read the
 * respawn point either in world space or in the parent's local space.
 */
using UnityEngine;

/// <summary>
/// 一个玩家的人物（游戏中）或头像（选座时）：人物精灵、VIP 装饰、暂离标志和表情（笑、不高兴、被炸黑）。
/// 对手出的牌从 cardRespawnTra（没有时是人物自己）的位置飞出。
/// </summary>
public class FigureOrHead : MonoBehaviour
{
	public UISprite sprFigure;
	public GameObject vipDeco;		// VIP 装饰
	public GameObject zanliSign;		// 暂离标志
	public Transform cardRespawnTra;	// 出牌的起点
	public string figurePrefix = "figure_";
	public float expressionTime = 3f;	// 表情持续的秒数

	public const string NORMAL = "normal", LAUGH = "laugh", UNHAPPY = "unhappy", ZHAHEI = "zhahei";

	/// <summary>
	/// 出牌起点的世界坐标
	/// </summary>
	public Vector3 CardRespawnPosInWorld
	{
		get { return (cardRespawnTra != null ? cardRespawnTra : transform).position; }
	}

	/// <summary>
	/// 出牌起点在人物父物体（游戏面板）里的坐标
	/// </summary>
	public Vector3 CardRespawnPosInParent
	{
		get
		{
			Transform parent = transform.parent;
			// Without a parent, the world position is returned unchanged.
			return parent != null ? parent.InverseTransformPoint(CardRespawnPosInWorld) : CardRespawnPosInWorld;
		}
	}

	/// <summary>
	/// 按玩家显示人物和装饰；自己（MyInfo）暂离时显示暂离标志。
	/// </summary>
	public void ResetFigureDeco(PlayerInfo p)
	{
		// Any pending ResetExpression is dropped, since the sprite is set back to normal right
		// here.
		CancelInvoke("ResetExpression");
		sprFigure.enabled = true;
		sprFigure.spriteName = figurePrefix + NORMAL;
		if (vipDeco) NGUITools.SetActive(vipDeco, p.vipLevel > 0);
		MyInfo me = p as MyInfo;
		// The away sign can only show for the local player's MyInfo. For every other PlayerInfo,
		// the cast gives null and the sign is hidden.
		if (zanliSign) NGUITools.SetActive(zanliSign, me != null && me.isZanli);
	}

	/// <summary>
	/// 空座位：什么都不显示
	/// </summary>
	public void ResetToEmpty()
	{
		CancelInvoke("ResetExpression");
		sprFigure.enabled = false;
		if (vipDeco) NGUITools.SetActive(vipDeco, false);
		if (zanliSign) NGUITools.SetActive(zanliSign, false);
	}

	public void Laugh() { ShowExpression(LAUGH); }

	public void Unhappy() { ShowExpression(UNHAPPY); }

	/// <summary>
	/// 被炸黑
	/// </summary>
	public void Zhahei() { ShowExpression(ZHAHEI); }

	void ShowExpression(string expression)
	{
		sprFigure.spriteName = figurePrefix + expression;
		CancelInvoke("ResetExpression");
		// Restarting the timer means each new expression lasts the full expressionTime. Invoke
		// uses the method name, so renaming ResetExpression would stop the revert without any
		// error.
		Invoke("ResetExpression", expressionTime);
	}

	void ResetExpression()
	{
		sprFigure.spriteName = figurePrefix + NORMAL;
	}
}
