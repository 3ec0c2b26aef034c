/// <summary>
/// 花色。大小王没有花色，用 JOKER
/// </summary>
public enum PokerSuitType
{
    SPADE = 0,      // 黑桃
    HEART = 1,      // 红桃（红桃级牌是逢人配）
    CLUB = 2,       // 梅花
    DIAMOND = 3,    // 方块
    JOKER = 4,      // 大小王
}
