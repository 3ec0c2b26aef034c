/*
 * Contract shared by played hands: their cards, type code and protocol form.
 */
using System.Collections.Generic;
using Proto.Model;

/// <summary>
/// 一手牌的牌型（出牌、上家出的牌）
/// </summary>
public interface IPokersPattern
{
    List<Poker> Pokers { get; }
    int TypeCode { get; }
    CPokerPattern ToCPokerPattern();
}
