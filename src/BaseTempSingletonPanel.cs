using UnityEngine;

/// <summary>
/// 临时单例Panel，这种Panel在整个游戏周期内只能存在一个，
/// 每次打开需要新开一个Prefab的Clone实例，关闭时需要摧毁。
/// 通常情况下，这种Panel不会在每个ControllerScene载入时一直存在，而是根据需要打开，事后一定关掉。
/// 例如：商城面板、背包面板等
/// </summary>
public abstract class BaseTempSingletonPanel : MonoBehaviour {

	/// <summary>
	/// 当panel自身的关闭按钮被点击，或Esc键被按下等情况，需要响应这个回调函数。
	/// </summary>
	protected virtual void OnCloseBtnClick()
	{
		// Closing destroys the panel rather than hiding it, so every reopen creates a fresh
		// instance.
		Unload();
	}

	/// <summary>
	/// 关闭并销毁临时单例Panel。
	/// </summary>
	public virtual void Unload()
	{
		Destroy(gameObject);
		Destroy(this);
	}

	protected virtual void OnDestroy() {
		// Frees UI assets left unused by this panel, half a second after it is gone.
		MainRoot.Instance.UnloadUnusedUIAssetsAfter(0.5f);
	}
}
