/*
 * Boots the client in Awake. It loads settings and lobby data, adds UIManager, creates the player,
 * hall and game managers, starts the hall and game connections with a guest hall login, and
 * subscribes the in-app purchase callbacks. When the hall reports the player, LoginGameAndChat
 * logs into the game server and chat. Update passes received commands on every frame and keeps the
 * chat panel in step with the state. OnDestroy shuts the connections down and clears the static
 * managers and the player.
 */
using UnityEngine;

/// <summary>
/// 开始场景根物体上的脚本，Unity最先调用的类。
/// 负责启动游戏，并提供全局的资源释放。
/// </summary>
public class MainRoot : MonoBehaviour {

	static MainRoot instance;
	string chatUsername;	// 游戏和聊天服务器上登录的账号
	System.Type chatLayoutState;	// 聊天面板按其摆放的状态
	public static MainRoot Instance {
		get {
			// The getter logs when nothing has registered yet, but still returns null.
			if(instance == null) {
				Debug.LogError("no MainRoot instance now!");
			}
			return instance;
		}
		private set {
			if(instance != null) {
				Debug.LogError("more than 1 MainRoot instance now!");
			}
			instance = value;
		}
	}

	void Awake() {
		Instance = this;
		// 创建并连接各个管理器（大厅、游戏、聊天），地址取自设置文件。
		ServerSettings.EnsureLoaded();
		CommonData.LoadLobbyData();
		gameObject.AddComponent<UIManager>();
		PlayerEventManager.Instance = new PlayerEventManager();
		HallEventManager.Instance = new HallEventManager();
		// hallIp and hallPort come from the ServerSettings loaded above, so the settings must be
		// loaded before this call.
		HallEventManager.Instance.RequestInit(ServerSettings.hallIp, ServerSettings.hallPort);
		// 游客登录：用户名是设备号。
		HallEventManager.Instance.RequestLogin(new Proto.FenmeTo.ULogin(SystemInfo.deviceUniqueIdentifier, string.Empty));
		// The game manager exists before the refreshMyInfo subscription, so LoginGameAndChat
		// always finds it.
		GameEventManager.Instance = new RealGameEventManager();
		GameEventManager.Instance.RequestInit(ServerSettings.gameIp, ServerSettings.gamePort);
		// 大厅登录带来玩家：登录游戏服务器，并连接大厅给出地址的聊天服务器
		HallEventManager.Instance.refreshMyInfo += LoginGameAndChat;
		// 苹果内购（StoreKit）的回答
		StoreKitBinding.productListReceivedEvent += RechargePanel.OnAppleProductListReceived;
		StoreKitBinding.purchaseFailedEvent += RechargePanel.OnApplePurchaseFailed;
	}

	/// <summary>
	/// 大厅登录成功后用同一账号和token登录游戏服务器，再连接聊天服务器（大厅给的chatServerAddr，端口11142）并登录；
	/// 同一账号的信息刷新不再登录。大厅没给聊天地址时聊天关闭（EmptyChatEventMgr）。
	/// </summary>
	void LoginGameAndChat(MyInfo me) {
		// Repeat refreshes for the same username stop here. A different username logs in again.
		if (me.username == chatUsername) {
			return;
		}
		chatUsername = me.username;
		GameEventManager.Instance.RequestLogin(new Proto.GUCmd.ULogin(me.username, me.token));
		// The kind of chat manager is chosen only once, at the first login. Later logins reuse it
		// even if chatServerAddr changes.
		if (ChatEventManager.Instance == null) {
			if (string.IsNullOrEmpty(me.chatServerAddr)) {
				ChatEventManager.Instance = new EmptyChatEventMgr();
			} else {
				ChatEventManager.Instance = new RealChatEventManager();
			}
		}
		// Init and login are sent even to the empty manager.
		ChatEventManager.Instance.RequestInit(me.chatServerAddr, 11142);
		ChatEventManager.Instance.RequestLogin(new Proto.CUCmd.ULogin(me.username, me.token));
	}

	/// <summary>
	/// 状态变了，聊天面板按新状态摆放（收起聊天子面板）；离开桌子时清掉这一桌的聊天。
	/// </summary>
	void FollowStateWithChat() {
		object state = StateManager.State;
		// Without a ChatPanel, chatLayoutState is not updated, so the panel gets reset once it
		// appears. An unchanged state type returns early.
		if (!ChatPanel.Instance || state.GetType() == chatLayoutState) {
			return;
		}
		// leftTable is computed from the previous state. Example: the previous state was Playing
		// and the client is no longer in the game server, so the table's chat is cleared before
		// the reset.
		bool leftTable = (chatLayoutState == typeof(StateManager.WindSubPanel) || chatLayoutState == typeof(StateManager.Playing))
			&& !StateManager.IsInGServer;
		chatLayoutState = state.GetType();
		if (leftTable) {
			ChatPanel.Instance.Clear();
		}
		ChatPanel.Instance.Reset();
	}

	/// <summary>
	/// 每帧把各连接收到的命令交给它们的管理器（主线程），聊天面板跟上状态。
	/// </summary>
	void Update() {
		// Commands are handed to their managers here, on the main thread.
		ServerConnection.HandOverAll();
		FollowStateWithChat();
	}

	/// <summary>
	/// 游戏结束：断开连接，忘掉这次启动的管理器和玩家。
	/// </summary>
	void OnDestroy() {
		// Unsubscribing keeps a later MainRoot's Awake from adding a second handler.
		StoreKitBinding.productListReceivedEvent -= RechargePanel.OnAppleProductListReceived;
		StoreKitBinding.purchaseFailedEvent -= RechargePanel.OnApplePurchaseFailed;
		if (ChatEventManager.Instance != null) {
			ChatEventManager.Instance.RequestShutDown();
			ChatEventManager.Instance = null;
		}
		if (HallEventManager.Instance != null) {
			HallEventManager.Instance.RequestShutDown();
			HallEventManager.Instance = null;
		}
		GameEventManager.Instance.RequestShutDown();
		GameEventManager.Instance = null;
		PlayerEventManager.Instance = null;
		MyInfo.Instance = null;
		// The state returns to NotLoggedIn after the managers and the player are gone.
		StateManager.State = new StateManager.NotLoggedIn();
	}

	/// <summary>
	/// 若干秒后释放不再使用的UI资源（例如刚关闭的Panel所用的资源）。
	/// </summary>
	public void UnloadUnusedUIAssetsAfter(float seconds) {
		// Each call schedules its own unload, so repeated calls unload repeatedly.
		Invoke("UnloadUnusedUIAssets", seconds);
	}

	void UnloadUnusedUIAssets() {
		// Frees only assets that nothing references any more.
		Resources.UnloadUnusedAssets();
	}
}
