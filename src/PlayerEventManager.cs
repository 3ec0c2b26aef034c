using UnityEngine;

/// <summary>
/// The player's own account services: here, the Weibo app the game signs in with. The instance
/// hears the Weibo SDK's answers to a finished sign-in and follow.
/// </summary>
public class PlayerEventManager {
	private static PlayerEventManager instance;
	public static PlayerEventManager Instance {
		get { return instance; }
		set {
			if (instance != null && value != null) {
				Debug.LogError("more than 1 PlayerEventManager instance now!");
			}
			if (instance != null) {
				WeiboSSO.loginSucceededEvent -= instance.OnWeiboLoginSucceeded;
				WeiboSSO.followSucceededEvent -= instance.OnWeiboFollowSucceeded;
			}
			instance = value;
			if (instance != null) {
				WeiboSSO.loginSucceededEvent += instance.OnWeiboLoginSucceeded;
				WeiboSSO.followSucceededEvent += instance.OnWeiboFollowSucceeded;
			}
		}
	}

	public string weiboAppKey {
		get { return CommonData.weiboAppKey; }
	}

	public string weiboAppSecret {
		get { return CommonData.weiboAppSecret; }
	}

	/// <summary>
	/// A Weibo sign-in has finished: the hall gets the token, and an open binding panel refreshes
	/// in its next Update.
	/// </summary>
	private void OnWeiboLoginSucceeded(string token) {
		Proto.FenmeTo.USubmitWeiboInfo info = new Proto.FenmeTo.USubmitWeiboInfo();
		info.SetToken(token);
		HallEventManager.Instance.RequestSubmitWeiboInfo(info);
		BindSNSPanel.ShouldRefresh = true;
	}

	/// <summary>
	/// The game's Weibo account is followed: an open binding panel refreshes in its next Update.
	/// </summary>
	private void OnWeiboFollowSucceeded() {
		BindSNSPanel.ShouldRefresh = true;
	}
}
