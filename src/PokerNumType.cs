// 全局的 PokerNumType（Matcher、SortByNumWithHost、GameEventManager 等直接写 PokerNumType）
// 就是 Proto.Model.PokerNumType：同一个枚举的两个名字，级数在两边之间无需转换。
global using PokerNumType = Proto.Model.PokerNumType;
