/*
 * Shows one card face from its Poker and passes clicks up to its parent. A card whose collider is
 * off ignores clicks.
 */
using UnityEngine;

/// <summary>
/// 一张牌的显示：牌面精灵由 poker 决定。手牌里的牌点一下就选中或取消（交给所在的 MagicianCardLayout）。
/// </summary>
public class CardIcon : MonoBehaviour
{
	public enum CardType
	{
		Horizontal,	// 正面朝上的牌（手牌、桌面上的牌）
	}

	public Poker poker;
	public UISprite sprCard;

	void Awake()
	{
		// A sprCard set in the inspector is kept; otherwise the card's own UISprite is used.
		if (sprCard == null)
		{
			sprCard = GetComponent<UISprite>();
		}
	}

	/// <summary>
	/// 按 poker 换牌面（只有横放的正面一种）。两副牌中相同的牌（牌号差 54）用同一个精灵。
	/// </summary>
	public void Refresh(CardType type)
	{
		if (poker == null)
		{
			Debug.LogError("CardIcon.Refresh: no poker on " + name);
			return;
		}
		// For example, pokerID 60 gives poker_6, the same sprite as pokerID 6.
		sprCard.spriteName = "poker_" + (poker.pokerID % 54);
	}

	/// <summary>
	/// 出掉的牌不能再点
	/// </summary>
	public void DisableCollider()
	{
		if (collider != null)
		{
			collider.enabled = false;
		}
	}

	/// <summary>
	/// 手牌里的牌被点到：交给所在的牌列（MagicianCardLayout.OnCardClick）
	/// </summary>
	void OnClick()
	{
		// Clicks that arrive while the collider is off are dropped.
		if (collider != null && !collider.enabled)
		{
			return;
		}
		if (transform.parent != null)
		{
			// DontRequireReceiver means a parent without OnCardClick raises no error.
			transform.parent.SendMessage("OnCardClick", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
