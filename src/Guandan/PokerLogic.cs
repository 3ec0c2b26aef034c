/*
 * Decides the card pattern of a selection. ParseToPattern walks a fixed order of type codes, asks
 * Matcher about each one through Match, and returns the first hit built as its pattern class.
 * LastChuPai, the previous play, lets a follow-up selection prefer that play's type. The current
 * host rank is read from GameEventManager.HostNum on every parse.
 */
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
        /// 上一手出的牌（别人出的），自己出牌成功后、接风和一局清空时清空
        /// </summary>
        public IPokersPattern LastChuPai;

        /// <summary>
        /// 依次试的牌型代码（BasePokersPattern.TypeCode）：四王、同花顺、炸弹在前（有上一手牌时接着试它的牌型），
        /// 五张的三带二在顺子前，六张的三连对在钢板前。
        /// </summary>
        static readonly int[] PARSE_ORDER = { 10, 9, 8, 1, 2, 3, 4, 5, 6, 7 };

        /// <summary>
        /// 按当前级数（GameEventManager.HostNum）解析选中的牌；组不成任何牌型返回 null。
        /// 同一组牌能组成几种牌型时，四王、同花顺、炸弹在前；不是炸弹时，有上一手牌（跟牌）且能组成它的牌型就取它。
        /// </summary>
        public BasePokersPattern ParseToPattern(List<Poker> pokers)
        {
            if (pokers == null || pokers.Count == 0)
                return null;
            PokerNumType host = GameEventManager.HostNum;

            BasePokersPattern pattern = null;
            // The loop stops at the first non-null pattern, so earlier codes win.
            for (int i = 0; pattern == null && i < PARSE_ORDER.Length; i++)
            {
                // Index 3 is reached only after the three bomb types (10, 9, 8) have failed. The
                // previous play's type is then tried before the regular order resumes. Example:
                // after a steel plate (7), a selection that fits both three pairs (6) and steel
                // plate comes back as 7.
                if (i == 3 && LastChuPai != null)
                    pattern = Match(LastChuPai.TypeCode, pokers, host);
                if (pattern == null)
                    pattern = Match(PARSE_ORDER[i], pokers, host);
            }
            if (pattern == null)
                Debug.Log("不是任何牌型：" + pokers.Count + "张");
            return pattern;
        }

        /// <summary>
        /// 选中的牌组成这个牌型代码的牌型时给出它，否则 null（张数由 Matcher 查）。
        /// </summary>
        static BasePokersPattern Match(int typeCode, List<Poker> pokers, PokerNumType host)
        {
            // Codes outside 1–10 fall through to null, so an unexpected LastChuPai type is simply
            // skipped.
            switch (typeCode)
            {
                case 1: return Matcher.MatchA(pokers) ? new A(pokers) : null;
                case 2: return Matcher.MatchAA(pokers, host) ? new AA(pokers) : null;
                case 3: return Matcher.MatchAAA(pokers, host) ? new AAA(pokers) : null;
                case 4: return Matcher.MatchAAAXX(pokers, host) ? new AAAXX(pokers) : null;
                case 5: return Matcher.MatchABCDE(pokers, host) ? new ABCDE(pokers) : null;
                case 6: return Matcher.MatchAABBCC(pokers, host) ? new AABBCC(pokers) : null;
                case 7: return Matcher.MatchAAABBB(pokers, host) ? new AAABBB(pokers) : null;
                case 8: return Matcher.MatchAAAA(pokers, host) ? new AAAA(pokers) : null;
                case 9: return Matcher.MatchSuperABCDE(pokers, host) ? new SuperABCDE(pokers) : null;
                case 10: return Matcher.MatchXXDD(pokers) ? new XXDD(pokers) : null;
            }
            return null;
        }
    }
}
