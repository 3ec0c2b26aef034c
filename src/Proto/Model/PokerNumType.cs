namespace Proto.Model
{
	/// <summary>
	/// 牌的点数（也是级数）。2 到 A 连续编号，相邻点数差 1（顺子、连对、钢板靠 +1 判断）；
	/// 小王、大王排在 16 之后（与 A 隔开，两张百搭也补不成带王的顺子），所以点数大于 16 的就是王。服务器发的级数就是这些数。
	/// 全局的 PokerNumType 是它的别名（src/PokerNumType.cs），两个名字是同一个类型。
	/// </summary>
	public enum PokerNumType
	{
		P2 = 2,
		P3 = 3,
		P4 = 4,
		P5 = 5,
		P6 = 6,
		P7 = 7,
		P8 = 8,
		P9 = 9,
		P10 = 10,
		PJ = 11,
		PQ = 12,
		PK = 13,
		PA = 14,
		PX = 19,	// 小王
		PD = 20,	// 大王
	}
}
