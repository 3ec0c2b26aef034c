/*
 * Turns server card numbers into suit and rank for a two-deck game, and turns ranks into display
 * text. The constructor folds both decks onto one index with id % 54, so two ids 54 apart get the
 * same suit and rank while pokerID still tells them apart. GetPokerListFromProto builds one Poker
 * per id, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一张扑克牌，由服务器的牌号（byte）构成。
/// 两副牌：0~53 是第一副，54~107 是第二副，牌号相差 54 的是同一张牌。
/// 一副牌里（id % 54）：0~51 每 13 张一种花色（黑桃、红桃、梅花、方块），每种花色从 2 排到 A；
/// 52 是小王，53 是大王。
/// </summary>
public class Poker
{
    const int ONE_DECK = 54;
    static readonly string[] FACES = { "J", "Q", "K", "A" };

    public byte pokerID;
    public PokerNumType NumType;
    public PokerSuitType SuitType;

    public Poker(byte id)
    {
        pokerID = id;
        // For example, id 60 gives index 6, the same index as id 6.
        int index = id % ONE_DECK;
        if (index == 52)
        {
            NumType = PokerNumType.PX;
            SuitType = PokerSuitType.JOKER;
        }
        else if (index == 53)
        {
            NumType = PokerNumType.PD;
            SuitType = PokerSuitType.JOKER;
        }
        else
        {
            // Index 25 gives rank P2 + 12 and suit 1, since 25 % 13 = 12 and 25 / 13 = 1.
            // GetNumTypeString turns P2 + 12 into "A".
            NumType = PokerNumType.P2 + index % 13;
            SuitType = (PokerSuitType)(index / 13);
        }
    }

    public bool IsJoker
    {
        get { return NumType == PokerNumType.PX || NumType == PokerNumType.PD; }
    }

    /// <summary>
    /// 是否红桃级牌（逢人配）
    /// </summary>
    public bool IsHeartHost(PokerNumType host)
    {
        return Guandan.Matcher.IsHeartHostCard(this, host);
    }

    /// <summary>
    /// 级数/点数显示用的文字：2~10、J、Q、K、A，小王、大王
    /// </summary>
    public static string GetNumTypeString(PokerNumType num)
    {
        if (num == PokerNumType.PX)
            return "小王";
        if (num == PokerNumType.PD)
            return "大王";
        // Offsets 0 to 8 give "2" to "10", and offsets 9 to 12 index FACES, so offset 10 gives
        // "Q". Any other value is logged and shown as its raw number.
        int offset = num - PokerNumType.P2;
        if (offset >= 0 && offset < 9)
            return (2 + offset).ToString();
        if (offset >= 9 && offset < 13)
            return FACES[offset - 9];
        Debug.LogError("未知的点数 " + (int)num);
        return ((int)num).ToString();
    }

    public static List<Poker> GetPokerListFromProto(List<byte> pokerIDs)
    {
        List<Poker> pokers = new List<Poker>();
        foreach (byte id in pokerIDs)
        {
            pokers.Add(new Poker(id));
        }
        return pokers;
    }

    public override string ToString()
    {
        return SuitType + "_" + NumType + "_" + pokerID;
    }
}
