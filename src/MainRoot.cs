using UnityEngine;

/// <summary>
/// 开始场景根物体上的脚本，Unity最先调用的类。
/// 负责启动游戏，并提供全局的资源释放。
/// </summary>
public class MainRoot : MonoBehaviour {

	static MainRoot instance;
	public static MainRoot Instance {
		get {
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
		// 在这里创建并连接各个管理器（大厅、游戏、聊天），地址取自设置文件。
	}

	/// <summary>
	/// 若干秒后释放不再使用的UI资源（例如刚关闭的Panel所用的资源）。
	/// </summary>
	public void UnloadUnusedUIAssetsAfter(float seconds) {
		Invoke("UnloadUnusedUIAssets", seconds);
	}

	void UnloadUnusedUIAssets() {
		Resources.UnloadUnusedAssets();
	}
}
