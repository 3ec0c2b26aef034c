/*
 * Evolve first syncs the cards with VerticalCardsLayout and then tweens each card to its slot.
 * GetColumnPos centres the columns on the layout's origin and stacks rows upward and toward the
 * front. TweenCard reparents a card and destroys it after its flight when the new parent is not a
 * CardLayout.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一手牌按列摆放：VerticalCardsLayout 的每一列是一串牌号，列从左到右，列里的牌从下往上叠。
/// Evolve 让牌（cards）飞到各自的位置；列里有而 cards 里没有的牌会按牌号新建（如记牌器里别人的牌），
/// cards 里有而列里没有的牌被销毁。
/// </summary>
public class CardLayout : MonoBehaviour
{
	public const float EVOLVE_TIME = 0.3f;		// 整理时牌移动的秒数
	public const float TWEEN_CARD_TIME = 0.5f;	// 交给别人的牌飞行的秒数

	public int figID;
	public int windID;
	public bool isSmall;		// 小牌（记牌器）：牌缩小，间距也缩小

	public float columnSpace = 40f;		// 列距
	public float rowSpace = 25f;		// 同一列相邻两张牌的距离
	public float smallScale = 0.5f;

	public List<CardIcon> cards = new List<CardIcon>();

	private List<List<byte>> verticalCardsLayout = new List<List<byte>>();
	public List<List<byte>> VerticalCardsLayout
	{
		get { return verticalCardsLayout; }
	}

	/// <summary>
	/// Scale is 0.5 for small layouts and applies to both the spacing and newly made cards.
	/// </summary>
	protected float Scale
	{
		get { return isSmall ? smallScale : 1f; }
	}

	public void Evolve()
	{
		Evolve(EVOLVE_TIME);
	}

	/// <summary>
	/// 让每张牌在 duration 秒内移到它在列里的位置
	/// </summary>
	public virtual void Evolve(float duration)
	{
		// The sync runs first, so every id in the columns has a card to move.
		SyncCards();
		int colCount = verticalCardsLayout.Count;
		for (int col = 0; col < colCount; col++)
		{
			List<byte> column = verticalCardsLayout[col];
			for (int row = 0; row < column.Count; row++)
			{
				TweenCard(GetCardByPokerID(column[row]), transform, GetColumnPos(col, row, colCount), duration);
			}
		}
	}

	/// <summary>
	/// 第 col 列（共 colCount 列，居中）第 row 张牌的位置；上面的牌在前
	/// </summary>
	protected Vector3 GetColumnPos(int col, int row, int colCount)
	{
		// x centres the columns: with 3 columns at spacing 40, columns 0, 1, 2 sit at -40, 0, 40,
		// and with 4 they sit at -60, -20, 20, 60. Row 2 sits 50 up at z -2, in front of rows 0
		// and 1. Small layouts halve x and y.
		return new Vector3((col - (colCount - 1) / 2f) * columnSpace * Scale, row * rowSpace * Scale, -row);
	}

	public CardIcon GetCardByPokerID(byte pokerID)
	{
		foreach (CardIcon card in cards)
		{
			// The card check skips destroyed cards. An id listed twice finds the same card, so it
			// still gets only one card.
			if (card && card.poker.pokerID == pokerID)
			{
				return card;
			}
		}
		return null;
	}

	/// <summary>
	/// 按列补齐缺的牌、去掉多的牌
	/// </summary>
	void SyncCards()
	{
		HashSet<byte> ids = new HashSet<byte>();
		foreach (List<byte> column in verticalCardsLayout)
		{
			foreach (byte id in column)
			{
				ids.Add(id);
				if (GetCardByPokerID(id) == null)
				{
					cards.Add(CreateCard(id));
				}
			}
		}
		// The loop runs backward so that RemoveAt does not skip the next card; destroyed entries
		// are removed as well.
		for (int i = cards.Count - 1; i >= 0; i--)
		{
			if (!cards[i] || !ids.Contains(cards[i].poker.pokerID))
			{
				if (cards[i])
				{
					Destroy(cards[i].gameObject);
				}
				cards.RemoveAt(i);
			}
		}
	}

	CardIcon CreateCard(byte pokerID)
	{
		GameObject go = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
		go.name = "Card" + pokerID;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		// Small layouts scale the prefab's own scale, for example 60 by 80 down to 30 by 40.
		go.transform.localScale = go.transform.localScale * Scale;
		TransformHelper.SetLayer(go.transform, gameObject.layer);
		CardIcon card = go.GetComponent<CardIcon>();
		card.poker = new Poker(pokerID);
		card.Refresh(CardIcon.CardType.Horizontal);
		return card;
	}

	/// <summary>
	/// 把牌飞到 parent 下的 localPos。不落在牌列里的牌（parent 上没有 CardLayout，即交到别人手里的牌）飞到后消失。
	/// </summary>
	public static void TweenCard(CardIcon card, Transform parent, Vector3 localPos)
	{
		TweenCard(card, parent, localPos, TWEEN_CARD_TIME);
	}

	protected static void TweenCard(CardIcon card, Transform parent, Vector3 localPos, float duration)
	{
		if (card.transform.parent != parent)
		{
			// Unity keeps the world position when reparenting, so the card flies from where it was
			// into the new parent's space.
			card.transform.parent = parent;
		}
		TweenPosition tween = TweenPosition.Begin(card.gameObject, duration, localPos);
		if (parent.GetComponent<CardLayout>() == null)
		{
			// A zero or negative duration destroys the card at once rather than waiting for the
			// tween to end.
			if (duration <= 0f)
			{
				Destroy(card.gameObject);
			}
			else
			{
				tween.onFinished = delegate(UITweener t) { Destroy(t.gameObject); };
			}
		}
	}
}
