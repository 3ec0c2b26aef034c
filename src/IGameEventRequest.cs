/// <summary>
/// 牌桌上客户端发给游戏服务器的请求（GameEventManager 的 Request… 方法）。
/// 调用方都经由 GameEventManager.Instance，所以这里不另列方法。
/// </summary>
public interface IGameEventRequest {
}
