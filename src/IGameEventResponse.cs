/// <summary>
/// 游戏服务器发来的回复和广播（GameEventManager 的 Response… 方法）。
/// 调用方都经由 GameEventManager.Instance，所以这里不另列方法。
/// </summary>
public interface IGameEventResponse {
}
