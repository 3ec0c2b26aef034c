/*
 * Decides whether a list of cards forms a given shape, treating heart cards of the host rank as
 * wild. The shapes are one card, a pair, three or four-plus of one rank, a triple with a pair, two
 * adjacent triples, three consecutive pairs, a five-rank run, or a one-suit run. Each host-taking
 * method copies the input, counts and strips the heart host cards, sorts the rest with the shared
 * rank comparer, then branches on the wild count. The host-free helpers get that shortened,
 * wild-free list and test whether its gaps can be filled by the removed wilds. Rank steps come
 * from enum arithmetic, and ace-low forms are listed explicitly because the sort puts PA after P2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Guandan
{
    public class Matcher
    {
        /// <summary>
        /// The comparer holds no state, so every method reuses this one instance. It orders by rank
        /// value alone, so cards of equal rank may land in either order.
        /// </summary>
        static SortByNumType sortByNumType = new SortByNumType();

        /// <summary>
        /// Any single card passes. MatchAAA also calls this with the one card left after two wilds
        /// are removed.
        /// </summary>
        public static bool MatchA(List<Poker> pokers)
        {
            return pokers.Count == 1;            
        }

        /// <summary>
        /// With one wild, the lone remaining card may be any rank but PX or PD, e.g. heart host
        /// plus a 9 passes. Two wilds always pass, and a third count cannot occur in two cards.
        /// </summary>
        public static bool MatchAA(List<Poker> pokerList,PokerNumType host)
        {
            //拎出来，先清洗，逻辑会更清晰，因为分情况太多了
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 2)
                return false;
            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);

            switch (count)
            {
                case 0:
                    return pokers.Count == 2 && pokers[0].NumType == pokers[1].NumType;
                case 1:
                    // The one wild may not pair with PX or PD; every other rank is accepted.
                    if (pokers[0].NumType!=PokerNumType.PX&& pokers[0].NumType!=PokerNumType.PD)
                        return true;
                    return false;
                case 2:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Six cards, IsJoker cards refused up front, so helpers never see them. One wild leaves
        /// five cards that must be a triple and a pair on adjacent ranks. Two wilds leave four
        /// cards, tried as a triple plus an adjacent single, or as two adjacent pairs the wilds
        /// raise to triples. Any other wild count falls through to false.
        /// </summary>
        public static bool MatchAAABBB(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 6)
                return false;
            foreach (var p in pokerList)
            {
                if (p.IsJoker)
                    return false;
            }

            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);

            // Sorting follows the removal, so the fixed indices below refer only to non-wild
            // cards.
            pokers.Sort(sortByNumType);
            switch (count)
            {
                //打出333茬888 就不能出444茬777.不方便clamp
                case 0:
                    // A A A 2 2 2 sorts as 2 2 2 A A A, so it needs its own test.
                    if (pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P2 &&
                        pokers[3].NumType == PokerNumType.PA && pokers[4].NumType == PokerNumType.PA && pokers[5].NumType == PokerNumType.PA)
                        return true;

                    // The two triples must sit on consecutive rank values: 5 5 5 6 6 6 passes, 5 5
                    // 5 7 7 7 fails.
                    if (pokers[0].NumType == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType &&
                        pokers[2].NumType + 1 == pokers[3].NumType && pokers[3].NumType == pokers[4].NumType && pokers[4].NumType == pokers[5].NumType)
                        return true;
                    return false;
                case 1:
                    return MatchAAABB(pokers);
                case 2:
                    return MatchAAAB(pokers)||MatchAABB(pokers);
            }
            return false;
        }

        /// <summary>
        /// Five cards, with no IsJoker check here, so any two equal ranks can serve as the pair.
        /// The case count equals the number of wilds, and more than two falls through to false.
        /// </summary>
        public static bool MatchAAAXX(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);
            pokers.Sort(sortByNumType);
            switch (count)
            {
                case 0:
                    // Both ends must be pairs and the middle card must join exactly one of them. 4
                    // 4 4 9 9 and 4 4 9 9 9 pass; five equal cards fail both branches.
                    if (pokers[0].NumType == pokers[1].NumType && pokers[3].NumType == pokers[4].NumType)
                        if ((pokers[2].NumType == pokers[0].NumType && pokers[2].NumType != pokers[3].NumType) ||
                            (pokers[2].NumType == pokers[4].NumType && pokers[1].NumType != pokers[2].NumType))
                            return true;
                    return false;
                case 1:
                    // Four cards remain: either a triple plus a single that the wild pairs, or two
                    // pairs with one lifted to a triple by the wild.
                    return MatchAAAX(pokers)||MatchAAXX(pokers);
                case 2:
                    // MatchAAA gets the already-cleaned list, so its own wild count is zero and it
                    // simply tests three equal non-joker ranks. Otherwise a pair plus a single
                    // take one wild each.
                    return MatchAAA(pokers, host) || MatchAAX(pokers);
            }
            return false;
        }

        /// <summary>
        /// Six cards for three consecutive pairs, IsJoker cards refused. One wild leaves five cards
        /// whose gap lies in an end pair (MatchABBCC) or the middle pair (MatchAABCC). Two wilds
        /// leave four cards: two adjacent pairs, pairs two ranks apart, or two singles beside a
        /// pair in either arrangement.
        /// </summary>
        public static bool MatchAABBCC(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 6)
                return false;

            foreach (var p in pokerList)
            {
                if (p.IsJoker)
                    return false;
            }

            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);
            pokers.Sort(sortByNumType);
            switch (count)
            {
                case 0:
                    if (pokers[0].NumType == pokers[1].NumType && pokers[2].NumType == pokers[3].NumType && pokers[4].NumType == pokers[5].NumType)
                    {
                        // Three consecutive pairs such as 6 6 7 7 8 8. The second test accepts A A
                        // 2 2 3 3, which sorts as 2 2 3 3 A A.
                        if (pokers[1].NumType + 1 == pokers[2].NumType && pokers[3].NumType + 1 == pokers[4].NumType)
                            return true;
                        else if (pokers[0].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P3 && pokers[4].NumType == PokerNumType.PA)
                            return true;
                    }
                    return false;
                case 1:
                    return MatchABBCC(pokers)||MatchAABCC(pokers);
                case 2:
                    return MatchAABB(pokers) || MatchAACC(pokers) || MatchABCC(pokers) || MatchABBC(pokers);
            }
            return false;
        }

        /// <summary>
        /// Three cards of one rank, IsJoker cards refused. With one wild, the two cards left go to
        /// MatchAA, whose own count is then zero, so they must match. Two wilds leave one card,
        /// which always fits; three fall through to false.
        /// </summary>
        public static bool MatchAAA(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 3)
                return false;
            foreach (var p in pokerList)
            {
                if (p.IsJoker)
                    return false;
            }
            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);
            switch (count)
            {
                case 0:
                    if (pokers[0].NumType == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType)
                        return true;
                    return false;
                case 1:
                    return MatchAA(pokers, host);
                case 2:
                    return MatchA(pokers);
            }
            return false;
        }

        /// <summary>
        /// Five cards for five consecutive ranks. After wilds are stripped, the remaining ranks
        /// must be distinct and fit one five-rank window. One wild leaves four cards for
        /// MatchABCDE_X; two leave three cards for MatchABCDE_XX.
        /// </summary>
        public static bool MatchABCDE(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);

            pokers.Sort(sortByNumType);
            switch (count)
            {
                case 0:
                    // The run 2 3 4 5 A is listed outright. Any other run needs each sorted rank
                    // exactly one above the last, so a repeated rank always fails.
                    if (pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.P4 && pokers[3].NumType == PokerNumType.P5 && pokers[4].NumType == PokerNumType.PA)
                        return true;
                    else if (pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType && pokers[3].NumType + 1 == pokers[4].NumType)
                        return true;
                    return false;
                case 1:
                    return MatchABCDE_X(pokers);
                case 2:
                    return MatchABCDE_XX(pokers);
            }
            return false;
        }

        /// <summary>
        /// Adds a one-suit condition to MatchABCDE: only the cards left after wilds are removed
        /// must share pokers[0]'s suit, so wilds are exempt. The rank test then receives the
        /// original list and counts the wilds again on its own.
        /// </summary>
        public static bool MatchSuperABCDE(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            int count = GetHeartHostCardCount(pokers, host);
            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);

            //扑苹果。。。同花顺
            for (int i = 1; i < pokers.Count; ++i)
            {
                if (pokers[0].SuitType != pokers[i].SuitType)
                    return false;
            }

            return MatchABCDE(pokerList, host);
        }

        /// <summary>
        /// Four or more cards of one rank, IsJoker cards refused, with wilds adding to the count:
        /// three 7s plus a heart host card pass as four 7s. Unlike the other matchers, there is no
        /// upper card count.
        /// </summary>
        public static bool MatchAAAA(List<Poker> pokerList, PokerNumType host)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count < 4)
                return false;

            foreach (var p in pokerList)
            {
                if (p.IsJoker)
                    return false;
            }

            int count = GetHeartHostCardCount(pokers, host);

            //除去所有掸牌，先看有几个掸牌，如果不是都为掸牌，rest是相同的牌
            if (count != 0)
                RemoveAllHeartHostCard(pokers, host);

            // Every remaining card must share pokers[0]'s rank and have an int rank value of at
            // most 16. If every card was a wild, the loop never runs and the result is true.
            for (int i = 0; i < pokers.Count; ++i)
            {
                if (pokers[0].NumType != pokers[i].NumType)
                    return false;
                if ((int)pokers[i].NumType > 16)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Five sorted cards form pair, single, pair on consecutive ranks, e.g. 4 4 5 6 6, where
        /// the wild completes the 5s. The fixed test covers A A 2 3 3, which sorts as 2 3 3 A A.
        /// </summary>
        public static bool MatchAABCC(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.P3 && pokers[3].NumType == PokerNumType.PA && pokers[4].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            bool checkB = pokers[0].NumType == pokers[1].NumType && pokers[3].NumType == pokers[4].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkB)
                return true;
            return false;
        }
        /// <summary>
        /// Two pairs exactly two ranks apart, e.g. 4 4 6 6, so two wilds supply the middle pair. 3
        /// 3 A A stands for A A, 2 2, 3 3 with the 2s missing.
        /// </summary>
        public static bool MatchAACC(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P3 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.PA && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;


            bool checkB = pokers[0].NumType == pokers[1].NumType && pokers[2].NumType == pokers[3].NumType && pokers[1].NumType == pokers[2].NumType - 2;
            if (checkB)
                return true;
            return false;
        }
        /// <summary>
        /// Three cards are left by two wilds: a pair plus a single of another rank. The single may
        /// not be an IsJoker card, matching MatchAA's rule. Sorting puts the single either last
        /// (checkA) or first (checkB).
        /// </summary>
        public static bool MatchAAX(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 3)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType != pokers[2].NumType && !pokers[2].IsJoker;
            bool checkB = !pokers[0].IsJoker && pokers[0].NumType != pokers[1].NumType && pokers[1].NumType == pokers[2].NumType;
            return checkA || checkB;
        }
        /// <summary>
        /// Two singles around a pair on three consecutive ranks, e.g. 4 5 5 6, so two wilds
        /// complete the 4s and 6s. 2 2 3 A is the ace-low form A 2 2 3.
        /// </summary>
        public static bool MatchABBC(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P3 && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;


            bool checkB = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkB)
                return true;
            return false;
        }
        /// <summary>
        /// Two singles beside a pair on three consecutive ranks, with the pair highest (checkB, 4 5
        /// 6 6) or lowest (checkC, 4 4 5 6). checkA and checkA2 are the same shapes with a low ace.
        /// </summary>
        public static bool MatchABCC(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.PA && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            // A 2 3 3 sorts as 2 3 3 A.
            bool checkA2 = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.P3 && pokers[3].NumType == PokerNumType.PA;
            if (checkA2)
                return true;
            bool checkB = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType;

            bool checkC = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            return checkC || checkB;
        }
        /// <summary>
        /// Four cards are left by one wild in a five-card run, and they must fit a five-rank window
        /// with at most one gap. checkE is four in a row, so the wild extends either end. A1, B1
        /// and C1 put a two-step gap after the second, third or first card. The four fixed tests
        /// are the ace-low runs missing 2, 3, 4 or 5.
        /// </summary>
        public static bool MatchABCDE_X(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P3 && pokers[1].NumType == PokerNumType.P4 && pokers[2].NumType == PokerNumType.P5 && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;

            bool checkB = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P4 && pokers[2].NumType == PokerNumType.P5 && pokers[3].NumType == PokerNumType.PA;
            if (checkB)
                return true;

            bool checkC = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.P5 && pokers[3].NumType == PokerNumType.PA;
            if (checkC)
                return true;

            bool checkD = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.P4 && pokers[3].NumType == PokerNumType.PA;
            if (checkD)
                return true;

            bool checkE = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkE)
                return true;
            bool checkA1 = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 2 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkA1)
                return true;

            bool checkB1 = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 2 == pokers[3].NumType;
            if (checkB1)
                return true;

            bool checkC1 = pokers[0].NumType + 2 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkC1)
                return true;
        
            return false;

        }

        /// <summary>
        /// Three cards are left by two wilds in a five-card run; their ranks must be distinct and
        /// span at most five. The sorted steps tried are 1+1, 1+2, 2+1, 2+2, 3+1 and 1+3. For
        /// example, 5 7 9 passes checkK with the wilds as 6 and 8. The six fixed tests pair the ace
        /// with every two of 2 to 5.
        /// </summary>
        public static bool MatchABCDE_XX(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 3)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P3 && pokers[2].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            bool checkB = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P4 && pokers[2].NumType == PokerNumType.PA;
            if (checkB)
                return true;
            bool checkC = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P5 && pokers[2].NumType == PokerNumType.PA;
            if (checkC)
                return true;

            bool checkD = pokers[0].NumType == PokerNumType.P3 && pokers[1].NumType == PokerNumType.P4 && pokers[2].NumType == PokerNumType.PA;
            if (checkD)
                return true;
            bool checkE = pokers[0].NumType == PokerNumType.P3 && pokers[1].NumType == PokerNumType.P5 && pokers[2].NumType == PokerNumType.PA;
            if (checkE)
                return true;
            bool checkF = pokers[0].NumType == PokerNumType.P4 && pokers[1].NumType == PokerNumType.P5 && pokers[2].NumType == PokerNumType.PA;
            if (checkF)
                return true;

            bool checkG = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType;
            if (checkG)
                return true;
            bool checkI = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 2 == pokers[2].NumType;
            if (checkI)
                return true;
            bool checkJ = pokers[0].NumType + 2 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType;
            if (checkJ)
                return true;

            bool checkK = pokers[0].NumType + 2 == pokers[1].NumType && pokers[1].NumType + 2 == pokers[2].NumType;
            if (checkK)
                return true;

            bool checkL = pokers[0].NumType + 3 == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType;
            if (checkL)
                return true;

            bool checkM = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType + 3 == pokers[2].NumType;
            if (checkM)
                return true;
            return false;
        }

        /// <summary>
        /// Two pairs on adjacent ranks, e.g. 7 7 8 8. In MatchAABBCC the two wilds add a third pair
        /// at either end; in MatchAAABBB they raise both pairs to triples. 2 2 A A is the ace-low
        /// form.
        /// </summary>
        public static bool MatchAABB(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.PA && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            bool checkB = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType;
            if (checkB)
                return true;
            return false;
        }

        /// <summary>
        /// Two pairs of different ranks; one wild then lifts either pair to a triple. A list
        /// holding both a PD and a PX is refused before the pair test, though a pair of either
        /// alone is accepted.
        /// </summary>
        public static bool MatchAAXX(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;

            foreach (var p in pokerList)
            {
                if (p.NumType == PokerNumType.PD)
                {
                    foreach(var p2 in pokerList)
                    {
                        if (p2.NumType == PokerNumType.PX)
                            return false;
                    }
                }
            }
             
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType != pokers[2].NumType && pokers[2].NumType == pokers[3].NumType;
            if (checkA)
                return true;
            return false;
        }

        /// <summary>
        /// Five cards are left by one wild: a triple and a pair on adjacent ranks in either order,
        /// e.g. 5 5 5 6 6 or 5 5 6 6 6. The fixed tests are the two ace-low forms.
        /// </summary>
        public static bool MatchAAABB(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.PA && pokers[3].NumType == PokerNumType.PA && pokers[4].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            bool checkB = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P2 && pokers[3].NumType == PokerNumType.PA && pokers[4].NumType == PokerNumType.PA;
            if (checkB)
                return true;
            bool checkC = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType && pokers[3].NumType == pokers[4].NumType;
            if (checkC)
                return true;
            bool checkD = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType && pokers[3].NumType == pokers[4].NumType;
            if (checkD)
                return true;
            return false;
        }

        /// <summary>
        /// A triple and a single of another rank, with the single not an IsJoker card. After
        /// sorting, the single sits last (checkA) or first (checkB), and the wild pairs it.
        /// </summary>
        public static bool MatchAAAX(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType != pokers[3].NumType && !pokers[3].IsJoker;
            if (checkA)
                return true;
            bool checkB = !pokers[0].IsJoker && pokers[0].NumType != pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType;
            if (checkB)
                return true;
            return false;
        }

        /// <summary>
        /// Four cards are left by two wilds: a triple plus a single one rank away, e.g. 8 8 8 9 or
        /// 8 9 9 9, and the wilds complete the single's triple. checkA and checkA1 are the ace-low
        /// forms.
        /// </summary>
        public static bool MatchAAAB(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);

            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P2 && pokers[3].NumType == PokerNumType.PA;
            if (checkA)
                return true;
            bool checkA1 = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.PA && pokers[2].NumType == PokerNumType.PA && pokers[3].NumType == PokerNumType.PA;
            if (checkA1)
                return true;
            bool checkB = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType;
            if (checkB)
                return true;
            bool checkB1 = pokers[0].NumType + 1 == pokers[1].NumType && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType;
            if (checkB1)
                return true;
            return false;
        }

        /// <summary>
        /// Five cards for three consecutive pairs with the gap in an end pair: single then two
        /// pairs (checkABB1, 4 5 5 6 6), or two pairs then single (checkBAA1, 4 4 5 5 6). checkA
        /// and checkAA1 are A A 2 2 3 3 missing one ace or one 3.
        /// </summary>
        public static bool MatchABBCC(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 5)
                return false;
            pokers.Sort(sortByNumType);
            bool checkA = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P3 && pokers[3].NumType == PokerNumType.P3 && pokers[4].NumType == PokerNumType.PA;
            if (checkA)
                return true;

            bool checkAA1 = pokers[0].NumType == PokerNumType.P2 && pokers[1].NumType == PokerNumType.P2 && pokers[2].NumType == PokerNumType.P3 && pokers[3].NumType == PokerNumType.PA && pokers[4].NumType == PokerNumType.PA ;
            if (checkAA1)
                return true;

            bool checkABB1 = pokers[0].NumType == pokers[1].NumType - 1 && pokers[1].NumType == pokers[2].NumType && pokers[2].NumType + 1 == pokers[3].NumType && pokers[3].NumType == pokers[4].NumType;
            if (checkABB1)
                return true;
            bool checkBAA1 = pokers[0].NumType == pokers[1].NumType && pokers[1].NumType + 1 == pokers[2].NumType && pokers[2].NumType == pokers[3].NumType && pokers[3].NumType + 1 == pokers[4].NumType;
            if (checkBAA1)
                return true;
            return false;
        }

        /// <summary>
        /// Four cards that sort to exactly PX PX PD PD. It takes no host and ignores wilds.
        /// </summary>
        public static bool MatchXXDD(List<Poker> pokerList)
        {
            List<Poker> pokers = new List<Poker>(pokerList);
            if (pokers.Count != 4)
                return false;
            pokers.Sort(sortByNumType);
            if (pokers[0].NumType == PokerNumType.PX && pokers[1].NumType == PokerNumType.PX && pokers[2].NumType == PokerNumType.PD && pokers[3].NumType == PokerNumType.PD)
                return true;
            return false;
        }

        /// <summary>
        /// 获取掸牌的数量（除因为掸牌的逢人配形成的牌型之外，用于判断牌型用）
        /// </summary>
        public static int GetHeartHostCardCount(List<Poker> pokers, PokerNumType hostType)
        {
            int count = 0;
            for (int i = 0; i < pokers.Count; ++i)
            {
                if (pokers[i].NumType == hostType && pokers[i].SuitType == PokerSuitType.HEART)
                    count++;
            }
            return count;
        }

        public static List<Poker> RemoveAllHeartHostCard(List<Poker> pokers, PokerNumType host)
        {
            // Walks backwards so RemoveAt never shifts cards not yet visited. It edits and returns
            // the list passed in, which is why callers hand it a copy.
            for (int i = pokers.Count - 1; i >= 0; --i)
            {
                if (IsHeartHostCard(pokers[i], host))
                    pokers.RemoveAt(i);
            }
            return pokers;
        }


        public static bool IsHeartHostCard(Poker poker, PokerNumType host)
        {
            return poker.NumType == host && poker.SuitType == PokerSuitType.HEART;
        }


    }

    public class SortByNumType : IComparer<Poker>
    {
        public int Compare(Poker p1, Poker p2)
        {
            // Subtracting the enum values yields negative, zero or positive, giving ascending rank
            // order regardless of suit. Every sequence check above depends on this order, such as
            // PA sorting after P2.
            return p1.NumType - p2.NumType;
        }
    }
}
