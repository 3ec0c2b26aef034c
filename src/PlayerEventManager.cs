using UnityEngine;

/// <summary>
/// The player's own account services: here, the Weibo app the game signs in with.
/// </summary>
public class PlayerEventManager {
	private static PlayerEventManager instance;
	public static PlayerEventManager Instance {
		get { return instance; }
		set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 PlayerEventManager instance now!");
			}
			instance = value;
		}
	}

	public string weiboAppKey {
		get { return CommonData.weiboAppKey; }
	}

	public string weiboAppSecret {
		get { return CommonData.weiboAppSecret; }
	}
}
