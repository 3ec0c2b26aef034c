using System.Collections.Generic;
using Proto.Model;

/// <summary>
/// 牌型基类：一手牌和它的牌型代码。牌型代码就是发给服务器的 CPokerPattern.type，
/// 0 是不出；1 单张，2 对子，3 三张，4 三带二，5 顺子，6 三连对，7 钢板，8 炸弹，9 同花顺，10 四王
/// （Guandan 命名空间里的各牌型类）。
/// </summary>
public abstract class BasePokersPattern : IPokersPattern
{
    protected List<Poker> pokers;

    protected BasePokersPattern(List<Poker> pokers)
    {
        this.pokers = new List<Poker>(pokers);
    }

    public List<Poker> Pokers { get { return pokers; } }

    public abstract int TypeCode { get; }

    /// <summary>
    /// 发给服务器的牌型：牌型代码和每张牌的牌号
    /// </summary>
    public CPokerPattern ToCPokerPattern()
    {
        List<byte> ids = new List<byte>();
        foreach (Poker p in pokers)
        {
            ids.Add(p.pokerID);
        }
        return new CPokerPattern(TypeCode, ids);
    }

    /// <summary>
    /// 不出：牌型代码 0，没有牌
    /// </summary>
    public static CPokerPattern GetBuchuCPattern()
    {
        return new CPokerPattern(0, new List<byte>());
    }
}
