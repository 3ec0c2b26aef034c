using Guandan;
using Proto.Model;
using Xunit;

// ParseToPattern with the level GameEventManager keeps (both teams on level 5: 5h is the wild card).
public class PokerLogicTests : SceneTest, System.IDisposable
{
    // The player made for the level lookup goes with the test.
    public void Dispose() { MyInfo.Instance = null; }

    static BasePokersPattern Parse(string hand)
    {
        if (MyInfo.Instance == null) MyInfo.Instance = new MyInfo(new CUser(), "");
        GameEventManager.Instance.team1Host = PokerNumType.P5;
        GameEventManager.Instance.team2Host = PokerNumType.P5;
        return PokerLogic.Instance.ParseToPattern(CardRulesTests.Cards(hand));
    }

    [Fact]
    public void ParseToPattern_RecognisesSelections()
    {
        BasePokersPattern pair = Parse("9s 9h");
        Assert.IsType<AA>(pair);
        Assert.Equal(new byte[] { 7, 20 }, pair.ToCPokerPattern().pokers.ToArray());
        Assert.Equal(pair.TypeCode, pair.ToCPokerPattern().type);

        Assert.IsType<ABCDE>(Parse("3s 4c 6d 7s 5h"));      // heart level card fills the gap
        Assert.IsType<SuperABCDE>(Parse("8c 9c Tc Jc Qc"));
        Assert.IsType<SuperABCDE>(Parse("8c 9c Jc Qc 5h"));
        Assert.IsType<XXDD>(Parse("X D X D"));
        Assert.IsType<AAAA>(Parse("7s 7c 7d 7s 5h"));
        Assert.Null(Parse("3s 4c 9d"));
        Assert.Null(Parse("X D"));
    }
}
