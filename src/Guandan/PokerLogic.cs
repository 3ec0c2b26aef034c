using System.Collections.Generic;
using UnityEngine;

namespace Guandan
{
    /// <summary>
    /// 掼蛋牌型逻辑：选出的牌能组成什么牌型（用 Matcher，当前级牌的红桃是逢人配）
    /// </summary>
    public class PokerLogic
    {
        static PokerLogic instance;
        public static PokerLogic Instance
        {
            get
            {
                if (instance == null)
                    instance = new PokerLogic();
                return instance;
            }
        }

        /// <summary>
        /// 上一手出的牌，自己出牌成功后清空
        /// </summary>
        public IPokersPattern LastChuPai;

        /// <summary>
        /// 按当前级数（GameEventManager.HostNum）解析选中的牌；组不成任何牌型返回 null。
        /// 同一组牌能组成几种牌型时，取大的：四王、同花顺、炸弹在前。
        /// </summary>
        public BasePokersPattern ParseToPattern(List<Poker> pokers)
        {
            if (pokers == null || pokers.Count == 0)
                return null;
            PokerNumType host = GameEventManager.HostNum;

            if (Matcher.MatchXXDD(pokers))
                return new XXDD(pokers);
            if (Matcher.MatchSuperABCDE(pokers, host))
                return new SuperABCDE(pokers);
            if (Matcher.MatchAAAA(pokers, host))
                return new AAAA(pokers);

            switch (pokers.Count)
            {
                case 1:
                    if (Matcher.MatchA(pokers))
                        return new A(pokers);
                    break;
                case 2:
                    if (Matcher.MatchAA(pokers, host))
                        return new AA(pokers);
                    break;
                case 3:
                    if (Matcher.MatchAAA(pokers, host))
                        return new AAA(pokers);
                    break;
                case 5:
                    if (Matcher.MatchAAAXX(pokers, host))
                        return new AAAXX(pokers);
                    if (Matcher.MatchABCDE(pokers, host))
                        return new ABCDE(pokers);
                    break;
                case 6:
                    if (Matcher.MatchAABBCC(pokers, host))
                        return new AABBCC(pokers);
                    if (Matcher.MatchAAABBB(pokers, host))
                        return new AAABBB(pokers);
                    break;
            }
            Debug.Log("不是任何牌型：" + pokers.Count + "张");
            return null;
        }
    }
}
