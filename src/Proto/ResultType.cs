namespace Proto
{
	/// <summary>
	/// 服务器返回的结果码（各 S*Result 消息的 result 字段）。OK 为 0，其余依次编号。
	/// </summary>
	public enum ResultType
	{
		OK = 0,

		// 聊天
		C_NO_TO_USERS = 1,			// 没有收听的人
		C_SPEAKER_NOT_ENOUGH = 2,	// 喇叭不够

		// 道具
		COMMODITY_USER_NOT_HAVE = 3,		// 用户没有此物品
		COMMODITY_COUNT_NOT_ENOUGH = 4,		// 物品数量不够
		COMMODITY_ALREADY_IN_USE = 5,		// 已经装备
		COMMODITY_ALREADY_NOT_USE = 6,		// 已经卸下
		COMMODITY_VALIDITY_EXPIRED = 7,		// 已经过期
		COMMODITY_USE_NOT_NECESSARY = 8,	// 不需要使用
	}
}
