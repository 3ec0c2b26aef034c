/*
 * Shows, in the middle of the table, what each of the four seats last played, or a pass sign for
 * that seat. PutCards, PutCard and BuChu are the entry points, and all of them work on figCards, a
 * list per seat indexed 0–3 in the same order as figPositions and buchuSigns. Cards added here are
 * reparented under the pool and tweened into a row at their seat. ClearFig destroys those cards,
 * while DetachCards only forgets them, so their objects survive for whoever takes them next.
 * PutCards also plays a table effect for the steel-plate, straight-flush, bomb and four-king type
 * codes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 桌子中间的牌池：每个人物出的牌（或“不出”标志）摆在他自己的位置。
/// 出特殊牌型时放对应的特效：钢板飞机、同花顺、炸弹震屏。
/// </summary>
public class CardPool : MonoBehaviour
{
	private static CardPool instance;
	public static CardPool Instance
	{
		get { return instance; }
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 CardPool instance now!");
			}
			instance = value;
		}
	}

	// 牌型代码（BasePokersPattern.TypeCode）
	public const int TYPE_GANGBAN = 7, TYPE_ZHADAN = 8, TYPE_TONGHUASHUN = 9, TYPE_SIWANG = 10;
	public const float PUT_TIME = 0.3f;	// 牌飞进牌池的秒数

	/// <summary>
	/// 各人物出的牌在牌池里的中心位置（按人物编号）
	/// </summary>
	public Vector3[] figPositions = new Vector3[] {
		new Vector3(0f, -60f, 0f), new Vector3(150f, 0f, 0f), new Vector3(0f, 60f, 0f), new Vector3(-150f, 0f, 0f) };
	public float cardSpace = 20f;
	public GameObject[] buchuSigns = new GameObject[4];	// 各人物的“不出”标志

	/// <summary>
	/// One list per seat. A seat id outside 0–3 throws on indexing in every method here.
	/// </summary>
	private List<CardIcon>[] figCards = new List<CardIcon>[] {
		new List<CardIcon>(), new List<CardIcon>(), new List<CardIcon>(), new List<CardIcon>() };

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

	/// <summary>
	/// 出牌：替换人物原来的牌，按牌型放特效
	/// </summary>
	public void PutCards(int figID, List<CardIcon> cards, int typeCode)
	{
		// Clearing first drops the seat's previous play and hides its pass sign, so a new play
		// always replaces the old one instead of adding to it.
		ClearFig(figID);
		foreach (CardIcon card in cards)
		{
			AddCard(figID, card);
		}
		Arrange(figID);
		PlayEffect(typeCode);
	}

	/// <summary>
	/// 放一张牌（进贡、还贡），不清掉这个人物已有的牌
	/// </summary>
	public void PutCard(int figID, CardIcon card)
	{
		if (card == null)
		{
			Debug.LogError("PutCard: no card for fig " + figID);
			return;
		}
		// Only the pass sign is hidden. The seat's existing cards stay, so tribute cards stack
		// next to whatever is already there.
		SetBuchuSign(figID, false);
		AddCard(figID, card);
		Arrange(figID);
	}

	/// <summary>
	/// 不出：清掉人物的牌，显示“不出”
	/// </summary>
	public void BuChu(int figID)
	{
		ClearFig(figID);
		SetBuchuSign(figID, true);
	}

	public void ClearFig(int figID)
	{
		foreach (CardIcon card in figCards[figID])
		{
			if (card)
			{
				Destroy(card.gameObject);
			}
		}
		figCards[figID].Clear();
		SetBuchuSign(figID, false);
	}

	/// <summary>
	/// 有人出牌后，排在他后面的人物（其余三个）摆着的都是上一轮的牌，清掉
	/// </summary>
	public void ClearNextFigsInPool(int figID)
	{
		// Example: figID 2 clears seats 3, 0 and 1, leaving only seat 2's cards on the table.
		for (int i = 1; i < 4; i++)
		{
			ClearFig((figID + i) % 4);
		}
	}

	/// <summary>
	/// 人物的牌离开牌池（交给别人），牌池不再管它们
	/// </summary>
	public void DetachCards(int figID)
	{
		// The cards keep their parent and are not destroyed. After this call, ClearFig no longer
		// touches them.
		figCards[figID].Clear();
	}

	public void ClearAll()
	{
		for (int i = 0; i < 4; i++)
		{
			ClearFig(i);
		}
	}

	void AddCard(int figID, CardIcon card)
	{
		if (card.transform.parent != transform)
		{
			card.transform.parent = transform;
		}
		figCards[figID].Add(card);
	}

	/// <summary>
	/// 人物的牌在他的位置上横着排开
	/// </summary>
	void Arrange(int figID)
	{
		List<CardIcon> list = figCards[figID];
		for (int i = 0; i < list.Count; i++)
		{
			// Example: three cards with cardSpace 20 get x offsets (0-1)*20=-20, 0 and 20, centred
			// on the seat, with z 0, -1 and -2 so each card sits at its own depth.
			Vector3 pos = figPositions[figID] + new Vector3((i - (list.Count - 1) / 2f) * cardSpace, 0f, -i);
			TweenPosition.Begin(list[i].gameObject, PUT_TIME, pos);
		}
	}

	void SetBuchuSign(int figID, bool show)
	{
		if (buchuSigns[figID])
		{
			NGUITools.SetActive(buchuSigns[figID], show);
		}
	}

	void PlayEffect(int typeCode)
	{
		InGameEffect effect = InGameEffect.Instance;
		if (!effect)
		{
			return;
		}
		switch (typeCode)
		{
		case TYPE_GANGBAN:
			effect.PlayAirplaneEffect();
			break;
		case TYPE_TONGHUASHUN:
			effect.PlayTonghuashun();
			break;
		case TYPE_ZHADAN:
		case TYPE_SIWANG:
			// Bomb and four kings share the camera shake and the zhadan_ frame animation. Any
			// other code, or a missing InGameEffect, plays nothing.
			InGameEffect.ShakeTransform(effect.shakedCamera, 10f, 0.1f, 0.5f, 0f);
			effect.PlayFrameAnimation("zhadan_");
			break;
		}
	}
}
