/*
 * Manages the local hand. chosenCards holds the selected pokerIDs in click order.
 * VerticalCardsLayout holds the hand as ordered columns of pokerIDs; every layout operation
 * rewrites it, and PlaceCards turns it into positions, either as columns or as a wrapped matrix.
 * Evolve places the cards, then saves the columns and selection to GameEventManager and sends them
 * when a player has spectators. TryLoadCardLayout restores a save only when it holds exactly the
 * cards in hand. TakeOutCard and Insert keep the columns and selection consistent with cards, but
 * callers must call Evolve to move anything.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto.GUCmd;

/// <summary>
/// 自己的手牌：点选牌（选中的牌升起），出牌/进贡/还贡时取出牌，收到牌时插入，
/// 以及各种理牌：默认按点数分列（级牌放在一起，在王之前）、选中的牌理成一列、竖理（按列）和横理（矩阵）。
/// 每次整理后记下当前的列（GameEventManager.verticalCardsLayouts），有裁判或旁观时发给服务器。
/// </summary>
public class MagicianCardLayout : CardLayout
{
	public float selectOffset = 20f;	// 选中的牌升起的高度
	public int matrixRowLength = 14;	// 横理时每行的牌数
	public float matrixColumnSpace = 30f;
	public float matrixRowSpace = 60f;

	/// <summary>
	/// 进贡、还贡时只能选一张：选新的牌会取消旧的
	/// </summary>
	public bool singleSelect = false;

	private bool isMatrix = false;
	/// <summary>
	/// Ids are stored instead of CardIcons, so a selection survives re-layouts and is resolved
	/// through GetCardByPokerID.
	/// </summary>
	private List<byte> chosenCards = new List<byte>();
	public List<byte> ChosenCards
	{
		get { return chosenCards; }
	}

	#region 选牌

	public void OnCardClick(CardIcon card)
	{
		// Clicking a selected card deselects it. Any other card goes through Select, which in
		// singleSelect mode replaces the previous choice. Evolve then raises or lowers the cards.
		if (chosenCards.Contains(card.poker.pokerID))
		{
			chosenCards.Remove(card.poker.pokerID);
			OnSelectionChanged();
		}
		else
		{
			Select(card);
		}
		Evolve();
	}

	public void Select(CardIcon card)
	{
		if (card == null || !cards.Contains(card))
		{
			Debug.LogError("选的牌不在手牌里");
			return;
		}
		if (singleSelect)
		{
			// Clearing first leaves at most one id selected.
			chosenCards.Clear();
		}
		if (!chosenCards.Contains(card.poker.pokerID))
		{
			chosenCards.Add(card.poker.pokerID);
		}
		OnSelectionChanged();
	}

	/// <summary>
	/// 取消选择，牌在下次 Evolve 时落下
	/// </summary>
	public void DeselectAll()
	{
		chosenCards.Clear();
		OnSelectionChanged();
	}

	/// <summary>
	/// 取消选择，升起的牌立刻落回原位
	/// </summary>
	public void DeselectAndRetractAll()
	{
		// The copy is taken before clearing, so PlaceCards moves only the previously raised cards,
		// instantly (duration 0). Other cards are not touched, and nothing is saved.
		HashSet<byte> retracted = new HashSet<byte>(chosenCards);
		DeselectAll();
		PlaceCards(0f, retracted);
	}

	/// <summary>
	/// 选中的牌，按选的顺序
	/// </summary>
	public List<Poker> GetSelectedPokers()
	{
		List<Poker> pokers = new List<Poker>();
		// Ids with no card in hand are skipped.
		foreach (byte id in chosenCards)
		{
			CardIcon card = GetCardByPokerID(id);
			if (card)
			{
				pokers.Add(card.poker);
			}
		}
		return pokers;
	}

	void OnSelectionChanged()
	{
		FirstPersonGamePanel panel = FirstPersonGamePanel.Instance;
		// Only the panel's own layout reports selection changes, so other layouts never toggle its
		// buttons.
		if (panel && panel.myCardLayout == this)
		{
			if (chosenCards.Count > 0)
			{
				panel.SelectedSomeCards();
			}
			else
			{
				panel.SelectedNoCard();
			}
		}
	}

	#endregion

	#region 取出、插入

	/// <summary>
	/// 把牌从手牌里取出，放到 parent 下（位置不变）
	/// </summary>
	public CardIcon TakeOutCard(byte pokerID, Transform parent)
	{
		CardIcon card = GetCardByPokerID(pokerID);
		if (card == null)
		{
			Debug.LogError("手牌里没有这张牌：" + pokerID);
			return null;
		}
		// Removing the card from cards, every column and the selection keeps all three in step.
		// Emptied columns are dropped, so Insert and PlaceCards never see an empty column.
		cards.Remove(card);
		foreach (List<byte> column in VerticalCardsLayout)
		{
			column.Remove(pokerID);
		}
		VerticalCardsLayout.RemoveAll(column => column.Count == 0);
		if (chosenCards.Remove(pokerID))
		{
			OnSelectionChanged();
		}
		card.transform.parent = parent;
		return card;
	}

	public List<CardIcon> TakeOutCards(List<byte> pokerIDs, Transform parent)
	{
		List<CardIcon> taken = new List<CardIcon>();
		foreach (byte id in pokerIDs)
		{
			// Missing ids are logged and skipped, so the result can be shorter than pokerIDs.
			CardIcon card = TakeOutCard(id, parent);
			if (card)
			{
				taken.Add(card);
			}
		}
		return taken;
	}

	/// <summary>
	/// 收到的牌放进同点数的那一列；没有这样的列就按点数新开一列
	/// </summary>
	public void Insert(CardIcon card)
	{
		PokerNumType host = GameEventManager.HostNum;
		// rank is the card's default column index, so placement follows the same order
		// LipaiAsDefault uses.
		int rank = GetColumnIndexWhenGameBegin(card.poker.NumType, host);
		cards.Add(card);

		int at = VerticalCardsLayout.Count;
		for (int i = 0; i < VerticalCardsLayout.Count; i++)
		{
			List<byte> column = VerticalCardsLayout[i];
			// A column takes the card only if every card in it has the same rank. A column mixed
			// by Lichengyilie never matches, so the card starts a new column.
			if (column.TrueForAll(id => GetColumnIndexWhenGameBegin(new Poker(id).NumType, host) == rank))
			{
				column.Add(card.poker.pokerID);
				SortColumn(column, host);
				return;
			}
			// at ends up as the first column whose first card ranks higher; if there is none, the
			// new column goes last. Example: column ranks 0, 3, 5 with a new rank 4 put the new
			// column at index 2.
			if (at == VerticalCardsLayout.Count && GetColumnIndexWhenGameBegin(new Poker(column[0]).NumType, host) > rank)
			{
				at = i;
			}
		}
		VerticalCardsLayout.Insert(at, new List<byte> { card.poker.pokerID });
	}

	/// <summary>
	/// 一局结束：销毁所有手牌
	/// </summary>
	public void CleanUp()
	{
		foreach (CardIcon card in cards)
		{
			if (card)
			{
				Destroy(card.gameObject);
			}
		}
		cards.Clear();
		VerticalCardsLayout.Clear();
		chosenCards.Clear();
		// singleSelect is reset so the next round starts in multi-select mode.
		singleSelect = false;
	}

	#endregion

	#region 理牌

	/// <summary>
	/// 点数在开局默认理牌时的列号：2 到 A 从左到右（跳过级数），然后级牌、小王、大王
	/// </summary>
	public static int GetColumnIndexWhenGameBegin(PokerNumType num, PokerNumType host)
	{
		// Big king is column 14, small king 13 and the host rank 12.
		if (num == PokerNumType.PD)
		{
			return 14;
		}
		if (num == PokerNumType.PX)
		{
			return 13;
		}
		if (num == host)
		{
			return 12;
		}
		// Other ranks count up from P2, and those above the host shift down one to close its gap.
		// Example, with 2 to A in order from P2 and host 5: 4 gives 2, 6 gives 4-1=3 and A gives
		// 12-1=11, so the twelve non-host ranks fill 0–11.
		int index = num - PokerNumType.P2;
		return num > host ? index - 1 : index;
	}

	/// <summary>
	/// 用记下的列（服务器发来的或本局整理过的）摆牌；记下的列和手牌不一致时返回 false
	/// </summary>
	public bool TryLoadCardLayout()
	{
		// The saved arrays are indexed by seat 0–3, so any other windID has nothing to load.
		if (windID < 0 || windID >= 4)
		{
			return false;
		}
		List<List<byte>> saved = GameEventManager.Instance.verticalCardsLayouts[windID];
		if (saved == null)
		{
			return false;
		}
		HashSet<byte> inHand = new HashSet<byte>();
		foreach (CardIcon card in cards)
		{
			inHand.Add(card.poker.pokerID);
		}
		HashSet<byte> inSaved = new HashSet<byte>();
		foreach (List<byte> column in saved)
		{
			foreach (byte id in column)
			{
				// Any id not in hand, or appearing twice, rejects the save. Together with the
				// count check below, this means the save holds exactly the cards in hand.
				if (!inHand.Contains(id) || !inSaved.Add(id))
				{
					return false;
				}
			}
		}
		if (inSaved.Count != inHand.Count)
		{
			return false;
		}

		VerticalCardsLayout.Clear();
		foreach (List<byte> column in saved)
		{
			// Empty saved columns are skipped, and every column is copied, so later edits never
			// change the stored lists.
			if (column.Count > 0)
			{
				VerticalCardsLayout.Add(new List<byte>(column));
			}
		}
		chosenCards.Clear();
		List<byte> savedChosen = GameEventManager.Instance.chosenCardss[windID];
		if (savedChosen != null)
		{
			// The saved selection is filtered to cards still in hand.
			chosenCards.AddRange(savedChosen.FindAll(id => inHand.Contains(id)));
		}
		OnSelectionChanged();
		return true;
	}

	/// <summary>
	/// 默认理牌：按点数分列，级牌（含红桃级牌）一列，大小王各一列
	/// </summary>
	public void LipaiAsDefault()
	{
		PokerNumType host = GameEventManager.HostNum;
		VerticalCardsLayout.Clear();
		foreach (CardIcon card in cards)
		{
			int col = GetColumnIndexWhenGameBegin(card.poker.NumType, host);
			// The list grows until index col exists; empty gaps are removed afterwards. Example: a
			// hand of only 3s and big kings grows to 15 columns, and the removal leaves 2.
			while (VerticalCardsLayout.Count < col + 1)
			{
				VerticalCardsLayout.Add(new List<byte>());
			}
			VerticalCardsLayout[col].Add(card.poker.pokerID);
		}
		VerticalCardsLayout.RemoveAll(column => column.Count == 0);
		foreach (List<byte> column in VerticalCardsLayout)
		{
			SortColumn(column, host);
		}
	}

	/// <summary>
	/// 把选中的牌理成一列，放在第 columnIndex 列（-1：放在最后），然后取消选择
	/// </summary>
	public void Lichengyilie(int columnIndex)
	{
		if (chosenCards.Count == 0)
		{
			return;
		}
		// The new column is sorted by rank, not kept in click order.
		List<byte> newColumn = new List<byte>(chosenCards);
		SortColumn(newColumn, GameEventManager.HostNum);
		foreach (List<byte> column in VerticalCardsLayout)
		{
			column.RemoveAll(id => newColumn.Contains(id));
		}
		VerticalCardsLayout.RemoveAll(column => column.Count == 0);
		// -1, or any index beyond the count, appends the column. The index is read after emptied
		// columns are removed, so it counts only the remaining columns.
		if (columnIndex < 0 || columnIndex > VerticalCardsLayout.Count)
		{
			VerticalCardsLayout.Add(newColumn);
		}
		else
		{
			VerticalCardsLayout.Insert(columnIndex, newColumn);
		}
		// This only clears the selection. Callers still need Evolve to lower the cards and move
		// the new column into place.
		DeselectAll();
	}

	/// <summary>
	/// 横理：牌按列的顺序一行行排开
	/// </summary>
	public void MatrixLipai()
	{
		// This only sets the flag. Positions change on the next Evolve.
		isMatrix = true;
	}

	/// <summary>
	/// 竖理：按列摆
	/// </summary>
	public void VerticalityLipai()
	{
		isMatrix = false;
	}

	static void SortColumn(List<byte> column, PokerNumType host)
	{
		SortByNumWithHost byNum = new SortByNumWithHost(host);
		column.Sort((x, y) =>
		{
			int c = byNum.Compare(new Poker(x), new Poker(y));
			// Equal ranks are ordered by pokerID % 54.
			return c != 0 ? c : (x % 54).CompareTo(y % 54);
		});
	}

	#endregion

	#region 摆放

	public override void Evolve(float duration)
	{
		// Placing before saving makes the stored layout match what was just shown.
		PlaceCards(duration, null);
		SaveCardLayout();
	}

	/// <summary>
	/// 把牌（only 不为 null 时只是其中的牌）在 duration 秒内移到位
	/// </summary>
	void PlaceCards(float duration, HashSet<byte> only)
	{
		int colCount = VerticalCardsLayout.Count;
		int total = 0;
		foreach (List<byte> column in VerticalCardsLayout)
		{
			total += column.Count;
		}
		int index = 0;
		for (int col = 0; col < colCount; col++)
		{
			List<byte> column = VerticalCardsLayout[col];
			// continue still runs row++ and index++. Skipped or missing cards therefore keep their
			// matrix slot, and placing only some cards gives the same positions as placing all of
			// them.
			for (int row = 0; row < column.Count; row++, index++)
			{
				byte id = column[row];
				CardIcon card = GetCardByPokerID(id);
				if (card == null)
				{
					Debug.LogError("牌列里的牌不在手牌里：" + id);
					continue;
				}
				if (only != null && !only.Contains(id))
				{
					continue;
				}
				Vector3 pos = isMatrix ? GetMatrixPos(index, total) : GetColumnPos(col, row, colCount);
				if (chosenCards.Contains(id))
				{
					// Selected cards rise by selectOffset in both column and matrix mode.
					pos.y += selectOffset;
				}
				TweenCard(card, transform, pos, duration);
			}
		}
	}

	Vector3 GetMatrixPos(int index, int total)
	{
		// Example: with 14 per row and 27 cards, index 20 is row 1, slot 6. rowLength is min(14,
		// 13) = 13, so x is (6-6)*30 = 0, y is -60 and z is -6.
		int row = index / matrixRowLength;
		int inRow = index % matrixRowLength;
		int rowLength = Mathf.Min(matrixRowLength, total - row * matrixRowLength);
		return new Vector3((inRow - (rowLength - 1) / 2f) * matrixColumnSpace, -row * matrixRowSpace, -inRow);
	}

	/// <summary>
	/// 记下当前的列和选中的牌；有裁判或旁观的时候发给服务器
	/// </summary>
	void SaveCardLayout()
	{
		if (windID < 0 || windID >= 4)
		{
			return;
		}
		// The columns are copied so later edits to VerticalCardsLayout don't change the stored or
		// sent lists.
		List<List<byte>> columns = new List<List<byte>>();
		foreach (List<byte> column in VerticalCardsLayout)
		{
			columns.Add(new List<byte>(column));
		}
		GameEventManager.Instance.verticalCardsLayouts[windID] = columns;
		GameEventManager.Instance.chosenCardss[windID] = new List<byte>(chosenCards);
		// Only a seated player with spectators sends the layout. In every other case it is only
		// stored locally.
		if (GameEventManager.IsPlayer && GameEventManager.HasSpectator)
		{
			GameEventManager.Instance.RequestCardLayout(new MCardLayout(windID, columns, new List<byte>(chosenCards)));
		}
	}

	#endregion
}
