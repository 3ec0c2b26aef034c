/*
 * Uses xUnit to check how byte ids map to Poker cards, how SortByNumWithHost orders a hand, and
 * which hands the Matcher patterns accept at level 5. Every hand is built from short text by
 * Cards, so each case goes through Poker.GetPokerListFromProto just as protocol ids do.
 */
using System.Collections.Generic;
using Guandan;
using Proto.Model;
using Xunit;

// Card rules: Poker ids, hand order (SortByNumWithHost) and the rules Matcher rests on.
// Level is 5 throughout: 5h is the wild card (逢人配), 5s is a plain level card.
public class CardRulesTests : SceneTest
{
    const PokerNumType Level = PokerNumType.P5;

    // "3s 5h Td X D": rank 2-9/T/J/Q/K/A + suit s/h/c/d, X small joker, D big joker.
    // A card named twice takes the second deck's id (+54).
    public static List<Poker> Cards(string hand)
    {
        var ids = new List<byte>();
        foreach (string c in hand.Split(' '))
        {
            int id;
            if (c == "X") id = 52;
            else if (c == "D") id = 53;
            else id = "shcd".IndexOf(c[1]) * 13 + "23456789TJQKA".IndexOf(c[0]);
            // Only one +54 is added, so "5h 5h" gives 16 and 70, and a third 5h would give 70
            // again.
            if (ids.Contains((byte)id)) id += 54;
            ids.Add((byte)id);
        }
        return Poker.GetPokerListFromProto(ids);
    }

    [Fact]
    public void PokerIds_TwoDecksSameCard_HeartLevelIsWild()
    {
        Poker a = new Poker(14), b = new Poker(14 + 54);   // 3h in both decks
        Assert.Equal(PokerNumType.P3, a.NumType);
        Assert.Equal(PokerSuitType.HEART, a.SuitType);
        // Ids 54 apart are the same card from the two decks, so 14 and 68 both read as 3h.
        Assert.Equal(a.NumType, b.NumType);
        Assert.Equal(a.SuitType, b.SuitType);
        Assert.Equal((byte)68, b.pokerID);
        // 53 + 54 = 107 is the second deck's big joker.
        Assert.True(new Poker(53 + 54).IsJoker);
        Assert.Equal(PokerNumType.PD, new Poker(53 + 54).NumType);
        Assert.True(Cards("5h")[0].IsHeartHost(Level));
        Assert.False(Cards("5s")[0].IsHeartHost(Level));
        Assert.Equal("10", Poker.GetNumTypeString(Cards("Ts")[0].NumType));
        Assert.Equal("A", Poker.GetNumTypeString(PokerNumType.PA));
    }

    [Fact]
    public void SortByNumWithHost_LevelAboveAces_JokersOnTop()
    {
        List<Poker> hand = Cards("D 5s As X 3c 5h Kd 2s");
        // Plain ranks rise from 2 to A, both level cards 5s and 5h come after the ace, and X then
        // D end the hand.
        hand.Sort(new SortByNumWithHost(Level));
        var order = hand.ConvertAll(p => p.NumType);
        Assert.Equal(new List<PokerNumType> { PokerNumType.P2, PokerNumType.P3, PokerNumType.PK, PokerNumType.PA,
            PokerNumType.P5, PokerNumType.P5, PokerNumType.PX, PokerNumType.PD }, order);
    }

    /// <summary>
    /// A pair is two equal ranks or two identical jokers. The 5h wild can stand for any plain rank,
    /// but never for a joker.
    /// </summary>
    [Theory]
    [InlineData("7s 7c", true)]
    [InlineData("7s 8s", false)]
    [InlineData("X X", true)]
    [InlineData("X D", false)]
    [InlineData("5s 9c", false)]   // a level card of another suit is not wild
    [InlineData("5h 9c", true)]    // one wild
    [InlineData("5h X", false)]    // the wild never pairs a joker
    [InlineData("5h 5h", true)]    // two wilds
    public void Pairs(string hand, bool ok) { Assert.Equal(ok, Matcher.MatchAA(Cards(hand), Level)); }

    /// <summary>
    /// Three of a rank plus a pair, in either order. Wilds may fill the triple or the pair, jokers
    /// may form the pair only without a wild, and four of a kind with a single is refused.
    /// </summary>
    [Theory]
    [InlineData("3s 3c 3d 9s 9c", true)]
    [InlineData("9s 9c 3s 3c 3d", true)]
    [InlineData("3s 3c 3d X X", true)]
    [InlineData("3s 3c 3d 9s Tc", false)]
    [InlineData("3s 3c 3d 3h 9c", false)]
    [InlineData("3s 3c 9s 9c 5h", true)]
    [InlineData("3s 3c 3d 9c 5h", true)]
    [InlineData("3s 3c 3d X 5h", false)]
    [InlineData("X X D D 5h", false)]
    [InlineData("3s 3c 3d 5h 5h", true)]
    [InlineData("3s 3c 9c 5h 5h", true)]
    [InlineData("3s 3c X 5h 5h", false)]
    public void TriplesWithPairs(string hand, bool ok) { Assert.Equal(ok, Matcher.MatchAAAXX(Cards(hand), Level)); }

    /// <summary>
    /// Three pairs on consecutive ranks. A counts low before 2 or high after K, but a run never
    /// wraps from K over A to 2, and 5s counts as a plain 5.
    /// </summary>
    [Theory]
    [InlineData("3s 3c 4s 4c 6s 6c", false)]
    [InlineData("3s 3c 4s 4c 5s 5c", true)]
    [InlineData("As Ac 2s 2c 3s 3c", true)]
    [InlineData("Qs Qc Ks Kc As Ac", true)]
    [InlineData("Ks Kc As Ac 2s 2c", false)]
    [InlineData("3s 3c 4s 5s 5c 5h", true)]
    [InlineData("As 2s 2c 3s 3c 5h", true)]
    [InlineData("As 2s 3s 3c 5h 5h", true)]
    [InlineData("3s 3c 6s 6c 5h 5h", false)]
    [InlineData("3s 3c 5s 5c 5h 5h", true)]
    [InlineData("3s 4s 4c 6s 5h 5h", false)]
    [InlineData("3s 4s 4c 5c 5h 5h", true)]
    public void ConsecutivePairs(string hand, bool ok) { Assert.Equal(ok, Matcher.MatchAABBCC(Cards(hand), Level)); }

    /// <summary>
    /// Five consecutive ranks under the same rule for A. Each 5h fills one gap, so "2s 4c Ad 5h 5h"
    /// reads as A 2 3 4 5.
    /// </summary>
    [Theory]
    [InlineData("3s 4c 5d 6s 7s", true)]
    [InlineData("As 2c 3d 4s 5s", true)]
    [InlineData("Ts Jc Qd Ks As", true)]
    [InlineData("Js Qc Kd As 2s", false)]
    [InlineData("3s 4c 5d 6s 8s", false)]
    [InlineData("3s 4c 6d 7s 5h", true)]
    [InlineData("As 2c 3d 4s 5h", true)]
    [InlineData("As 2c 3d 6s 5h", false)]
    [InlineData("3s 4c 7d 5h 5h", true)]
    [InlineData("2s 4c Ad 5h 5h", true)]
    [InlineData("3s 4c 8d 5h 5h", false)]
    public void Straights(string hand, bool ok) { Assert.Equal(ok, Matcher.MatchABCDE(Cards(hand), Level)); }

    /// <summary>
    /// Jokers never join triples, bombs, pair runs or straights, even with wilds. Only the four
    /// jokers together match MatchXXDD.
    /// </summary>
    [Fact]
    public void JokersRefused()
    {
        Assert.False(Matcher.MatchAAA(Cards("X X 5h"), Level));
        Assert.False(Matcher.MatchAAAA(Cards("X X 5h 5h"), Level));
        Assert.False(Matcher.MatchAAAA(Cards("X X D D"), Level));
        Assert.True(Matcher.MatchXXDD(Cards("X D X D")));
        Assert.False(Matcher.MatchAABBCC(Cards("Ks Kc As Ac X X"), Level));
        Assert.False(Matcher.MatchAAABBB(Cards("As Ac Ad X X 5h"), Level));
        Assert.False(Matcher.MatchABCDE(Cards("Ks As X 5h 5h"), Level));	// no wild card bridges A to a joker
    }
}
