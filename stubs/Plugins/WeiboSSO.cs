// Stand-in for the Weibo single sign-on SDK (account sign-in, posting a status, following the
// game's account). Nothing leaves the machine: ClientLogin signs the given account in at once and
// answers through loginSucceededEvent, the follow answers through followSucceededEvent, and posts
// and the follow are recorded here for the host or a test to read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeiboSSO {
	private readonly string appKey;
	private readonly Proto.Model.Weibo account;

	private string token;
	/// <summary>
	/// The signed-in account (its user name), null until a sign-in succeeds.
	/// </summary>
	public object User { get; private set; }
	public string ScreenName { get; private set; }
	public bool hasFollowedUs;
	public readonly List<string> postedStatuses = new List<string>();
	public readonly List<string> postedPictures = new List<string>();

	/// <summary>
	/// The SDK's answer to a finished sign-in, raised with the new token.
	/// </summary>
	public static event Action<string> loginSucceededEvent;
	/// <summary>
	/// The SDK's answer to a finished follow of the game's account.
	/// </summary>
	public static event Action followSucceededEvent;

	/// <summary>
	/// An account that already carries a token (bound before) counts as signed in.
	/// </summary>
	public WeiboSSO(string appKey, string appSecret, Proto.Model.Weibo account) {
		this.appKey = appKey;
		this.account = account;
		if (account != null && account.has_weibo_token && !string.IsNullOrEmpty(account.weibo_token)) {
			token = account.weibo_token;
			User = account.has_weibo_username ? account.weibo_username : account.weibo_uid;
			ScreenName = User as string;
		}
	}

	public bool HasToken {
		get { return !string.IsNullOrEmpty(token); }
	}

	/// <summary>
	/// Signs in with the account's user name and password and answers through loginSucceededEvent;
	/// without both nothing changes.
	/// </summary>
	public void ClientLogin() {
		if (account == null || string.IsNullOrEmpty(account.weibo_username) || string.IsNullOrEmpty(account.weibo_password)) {
			Debug.LogError("WeiboSSO: no account to sign in");
			return;
		}
		token = appKey + ":" + account.weibo_username;
		User = account.weibo_username;
		ScreenName = account.weibo_username;
		if (loginSucceededEvent != null) {
			loginSucceededEvent(token);
		}
	}

	public void UpdateStatus(string status) {
		if (SignedIn()) {
			postedStatuses.Add(status);
		}
	}

	public void UpdatePictureStatus(string status, string pictureAddr) {
		if (SignedIn()) {
			postedStatuses.Add(status);
			postedPictures.Add(pictureAddr);
		}
	}

	public void FollowOurWeibo() {
		if (SignedIn()) {
			hasFollowedUs = true;
			if (followSucceededEvent != null) {
				followSucceededEvent();
			}
		}
	}

	private bool SignedIn() {
		if (!HasToken) {
			Debug.LogError("WeiboSSO: not signed in");
		}
		return HasToken;
	}
}
