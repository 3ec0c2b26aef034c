using UnityEngine;

/// <summary>
/// The UI's global switches and the Esc key: the open panel that wants Esc registers its close
/// handler with SetEscDelegate, and Esc calls it.
/// </summary>
public class UIManager : MonoBehaviour {
	public delegate void EscDelegate();

	private static UIManager instance;
	public static UIManager Instance {
		get { return instance; }
		private set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 UIManager instance now!");
			}
			instance = value;
		}
	}

	private static EscDelegate escDelegate;

	/// <summary>
	/// null clears it; a later call replaces the earlier handler.
	/// </summary>
	public static void SetEscDelegate(EscDelegate d) {
		escDelegate = d;
	}

	/// <summary>
	/// Payments switched off for this build: the refill entries open nothing.
	/// </summary>
	public bool blockAllPayment = false;

	public bool IsPlayer {
		get { return GameEventManager.IsPlayer; }
	}

	public bool IsPresenter {
		get { return GameEventManager.IsPresenter; }
	}

	/// <summary>
	/// Everyone at a table may chat, except watchers in the enterprise build.
	/// </summary>
	public bool CanChat {
		get { return !MyInfo.isEnterpriseVersion || !GameEventManager.IsWatcher; }
	}

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
			escDelegate = null;
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && escDelegate != null) {
			escDelegate();
		}
	}
}
