/*
 * Orders cards with PD highest, then PX, then cards of hostNum, then all others by ascending rank
 * value; suit is never considered.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 根部host排序
/// </summary>
public class SortByNumWithHost : IComparer<Poker>
{

    PokerNumType hostNum;
    /// <summary>
    /// Only the host-taking constructor is meant for use; this one logs an error and leaves hostNum
    /// at its default.
    /// </summary>
    private SortByNumWithHost()
    {
        Debug.LogError("不准这样调用，请适用带参数的构造函数");
    }

    public SortByNumWithHost(PokerNumType host)
    {
        this.hostNum = host;
    }
    /// <summary>
    /// IComparer reads only the sign, so ±100 acts as ±1. Two host-rank cards reach the last line
    /// and compare equal.
    /// </summary>
    public int Compare(Poker p, Poker p1)
    {
        if (p.NumType == PokerNumType.PD && p1.NumType != PokerNumType.PD)
            return 100;
        else if (p.NumType != PokerNumType.PD && p1.NumType == PokerNumType.PD)
            return -100;
        else if (p.NumType == PokerNumType.PD && p1.NumType == PokerNumType.PD)
            return 0;

        if (p.NumType == PokerNumType.PX && p1.NumType != PokerNumType.PX)
            return 100;
        else if (p.NumType != PokerNumType.PX && p1.NumType == PokerNumType.PX)
            return -100;
        else if (p.NumType == PokerNumType.PX && p1.NumType == PokerNumType.PX)
            return 0;

        if (p.NumType == hostNum && p1.NumType != hostNum)
            return 100;
        else if (p.NumType != hostNum && p1.NumType == hostNum)
            return -100;
        return p.NumType - p1.NumType;
    }
}
