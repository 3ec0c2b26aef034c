/// <summary>
/// The player's role at a table.
/// </summary>
public enum CharacterType {
	None,		// 不在桌上
	Player,		// 玩家
	Watcher,	// 旁观
	Presenter,	// 裁判（主持）
}
