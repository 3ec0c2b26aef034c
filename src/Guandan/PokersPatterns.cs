/*
 * Small pattern classes that differ only in the TypeCode they report. These codes are the ones
 * PokerLogic's PARSE_ORDER and Match use, the ones LastChuPai is compared by, and the ones
 * CardPool's TYPE_ constants test when choosing effects. All card data goes to BasePokersPattern
 * through the base constructor.
 */
using System.Collections.Generic;

namespace Guandan
{
    /// <summary>
    /// 单张
    /// </summary>
    public class A : BasePokersPattern
    {
        public A(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 1; } }
    }

    /// <summary>
    /// 对子
    /// </summary>
    public class AA : BasePokersPattern
    {
        public AA(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 2; } }
    }

    /// <summary>
    /// 三张
    /// </summary>
    public class AAA : BasePokersPattern
    {
        public AAA(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 3; } }
    }

    /// <summary>
    /// 三带二
    /// </summary>
    public class AAAXX : BasePokersPattern
    {
        public AAAXX(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 4; } }
    }

    /// <summary>
    /// 顺子（五张）
    /// </summary>
    public class ABCDE : BasePokersPattern
    {
        public ABCDE(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 5; } }
    }

    /// <summary>
    /// 三连对
    /// </summary>
    public class AABBCC : BasePokersPattern
    {
        public AABBCC(List<Poker> pokers) : base(pokers) { }
        public override int TypeCode { get { return 6; } }
    }

    /// <summary>
    /// 钢板（两个连着的三张）
    /// </summary>
    public class AAABBB : BasePokersPattern
    {
        public AAABBB(List<Poker> pokers) : base(pokers) { }
        /// <summary>
        /// 7 equals CardPool.TYPE_GANGBAN, which plays the airplane effect.
        /// </summary>
        public override int TypeCode { get { return 7; } }
    }

    /// <summary>
    /// 炸弹（四张或更多同点数）
    /// </summary>
    public class AAAA : BasePokersPattern
    {
        public AAAA(List<Poker> pokers) : base(pokers) { }
        /// <summary>
        /// 8 equals CardPool.TYPE_ZHADAN. PokerLogic tries it third, after 10 and 9.
        /// </summary>
        public override int TypeCode { get { return 8; } }
    }

    /// <summary>
    /// 同花顺
    /// </summary>
    public class SuperABCDE : BasePokersPattern
    {
        public SuperABCDE(List<Poker> pokers) : base(pokers) { }
        /// <summary>
        /// 9 equals CardPool.TYPE_TONGHUASHUN, which plays the straight-flush effect.
        /// </summary>
        public override int TypeCode { get { return 9; } }
    }

    /// <summary>
    /// 四王
    /// </summary>
    public class XXDD : BasePokersPattern
    {
        public XXDD(List<Poker> pokers) : base(pokers) { }
        /// <summary>
        /// 10 equals CardPool.TYPE_SIWANG and is the first code PokerLogic tries.
        /// </summary>
        public override int TypeCode { get { return 10; } }
    }
}
