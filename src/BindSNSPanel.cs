/*
 * Shows the player's Weibo binding state and lets them bind, unbind, post a status or follow the
 * game's account. Awake passes each new panel to the static Instance setter, which keeps one live
 * panel and sets hasInstance; OnDestroy clears that flag. Load creates the panel through
 * ForegroundUI when none is live, then calls Refresh. Refresh reads MyInfo.Instance.weibo and
 * switches between the unbound and bound groups. Other code can set ShouldRefresh so that Update
 * runs Refresh on the panel's next frame.
 */
using System;
using UnityEngine;

public class BindSNSPanel : BaseTempSingletonPanel {
	private static bool hasInstance = false;		//临时单例标记
	private static BindSNSPanel instance;			//临时单例引用

	public UILabel lblWeiboNickname;
	public UIInput weiboEmail;
	public UIInput weiboPsw;

    public GameObject grpUnbound;
    public GameObject grpBound;

    public GameObject btnSafeBind;
    public GameObject btnQuickBind;
    public UIInput iptTextWeibo;

	private bool shouldRefresh;

	public UIButtonMessage btnMsgFollowUs;
	public UILabel btnLblFollowUs;

	/// <summary>
	/// Pool of preset post texts; when the post box is empty, Refresh fills it with one picked at
	/// random.
	/// </summary>
	public static readonly string[] DEFAULT_TEXTS = {
		"大家快来陪我玩爱掼蛋吧",
		"我很喜欢爱掼蛋，就像老鼠爱大米一样爱",
		"爱掼蛋是世上最好玩的棋牌游戏，推荐给大家，千万别错过",
		"全家人都爱掼蛋，一起玩吧",
		"啊啊啊，我不行了，太喜欢爱掼蛋了",
		"我是爱掼蛋的忠实粉丝，大家陪我一起爱掼蛋吧",
		"没见过比这更好玩的游戏了，快来玩吧"
	};

    public static bool HasInstance
    {
        get
        {
            return hasInstance;
        }
    }

	/// <summary>
	/// 临时单例Panel的引用自动化。
	/// 当引用被赋值时，如果已存在实例，则先销毁旧实例。
	/// 如果新值非空，则设置 hasInstance 为 true
	/// </summary>
	/// <value>The instance.</value>
	public static BindSNSPanel Instance {
		get {
			return instance;
		}
		// Unity's equality treats destroyed objects as null, so only a still-living older panel is
		// logged and destroyed, and the newest panel wins.
		private set {
			if (instance != null) {
				Debug.LogError("more than 1 BindSNSPanel instance now!");
				Destroy(instance.gameObject);
			}
			instance = value;
			if (instance) {
				hasInstance = true;
			}
		}
	}

    void Awake() {
		Instance = this;
    }

    protected override void OnDestroy() {
		// instance keeps its stale reference, but Unity's null check treats a destroyed object as
		// false, so Load and RefreshInterface still treat the panel as absent. A panel that
		// replaced this one keeps the flag.
		if (instance == this) {
			hasInstance = false;
		}
		base.OnDestroy();
    }

	/// <summary>
	/// 如果临时单例不存在，则通过ForegroundUI接口载入并唯一化，然后刷新。
	/// </summary>
	public static void Load() {
		if (!Instance) {
			ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.bindSNSPanelPrefab);
		}
		Instance.Refresh();
    }

    //供外面上下文使用的刷新接口
	public static void RefreshInterface() {
        if (Instance) {
			Instance.Refresh();
		}
	}

	public void Refresh() {
		// A missing weibo object or a missing token counts as unbound. The bind button each
		// platform can't use is hidden: quick bind on iPhone, and safe bind on platforms other
		// than iPhone and Android.
		if (MyInfo.Instance.weibo == null || !MyInfo.Instance.weibo.HasToken) {
			lblWeiboNickname.text = "未绑定";
            NGUITools.SetActive(grpBound, false);
                NGUITools.SetActive(grpUnbound, true);
            switch(Application.platform) {
            case RuntimePlatform.IPhonePlayer:
            	NGUITools.SetActive(btnQuickBind, false);
                break;
            case RuntimePlatform.Android:
                break;
            default:
                NGUITools.SetActive(btnSafeBind, false);
                break;
            }
		}
		else {
            NGUITools.SetActive(grpBound, true);
            NGUITools.SetActive(grpUnbound, false);
            // A null User means the account query has not returned yet. Once it has, and the game
            // state is Playing, this panel opens UpdateStatusPanel and closes itself.
            if (MyInfo.Instance.weibo.User == null) {
				lblWeiboNickname.text = "正在查询";
            }
            else {
				lblWeiboNickname.text = MyInfo.Instance.weibo.ScreenName;
                if (StateManager.State is StateManager.Playing) {
                    UpdateStatusPanel.Load();
                    this.Unload();
                }
			}

			// Swapping the UIButtonMessage target lets one button either follow the account or
			// open its page, depending on hasFollowedUs.
			if (MyInfo.Instance.weibo.hasFollowedUs) {
				btnMsgFollowUs.functionName = "OnVisitUsBtnClick";
				btnLblFollowUs.text = "访问爱掼蛋";
			}
			else {
				btnMsgFollowUs.functionName = "OnFollowUsBtnClick";
				btnLblFollowUs.text = "成为粉丝";
			}
            if (string.IsNullOrEmpty(iptTextWeibo.text)) {
                // Random.Range with int bounds excludes the maximum, so the index runs from 0 to 6
                // for the seven texts. Text the player has typed is kept.
                iptTextWeibo.text = DEFAULT_TEXTS[UnityEngine.Random.Range(0, DEFAULT_TEXTS.Length)];
            }
		}
	}

	/// <summary>
	/// Setter only, and ignored when no panel is live; the Refresh itself runs in Update on the
	/// next frame.
	/// </summary>
	public static bool ShouldRefresh {
		set {
			if (hasInstance) {
				instance.shouldRefresh = value;
			}
		}
	}

	void Update() {
		if (shouldRefresh) {
			Refresh();
			shouldRefresh = false;
		}
	}

    void OnSafeBindBtnClick() {
        switch(Application.platform) {
        case RuntimePlatform.Android:
            break;
        case RuntimePlatform.IPhonePlayer:
            break;
        default:
            // On platforms other than Android and iPhone, a toast points the player to quick bind.
            Toast.CreateErrorToast("只有移动平台可以这样绑定到微博哦，使用快速绑定吧！");
            break;
        }
    }

	void OnQuickBindBtnClick() {
		// Both fields must be filled before a login is attempted; the first empty one shows its
		// own toast and stops the handler.
		if (string.IsNullOrEmpty(weiboEmail.text)) {
			Toast.CreateErrorToast("请填写正确的新浪微博登录账号。您也可以选择安全登录。");
			return;
		}
		if (string.IsNullOrEmpty(weiboPsw.text)) {
			Toast.CreateErrorToast("请填写正确的新浪微博登录密码。您也可以选择安全登录。");
			return;
		}
        string email = weiboEmail.text;
		string password = weiboPsw.text;
		// Replaces any previous weibo object with one carrying the entered credentials; the login
		// call that follows uses this new object.
		MyInfo.Instance.weibo = new WeiboSSO(PlayerEventManager.Instance.weiboAppKey, PlayerEventManager.Instance.weiboAppSecret, new Proto.Model.Weibo() { has_weibo_username = true, weibo_username = email, has_weibo_password = true, weibo_password = password });
		Toast.CreateToast("正在登录微博");
		MyInfo.Instance.weibo.ClientLogin();
    }

	void OnFabuBtnClick() {
		if (MyInfo.Instance.weibo == null) {
			Debug.LogError("没有绑定微博呢");
			Refresh();
			return;
		}
		if (string.IsNullOrEmpty(iptTextWeibo.text)) {
			Toast.CreateErrorToast("发空微博？无聊了吧~~");
		}
		else {
			string txt = iptTextWeibo.text;
			// Makes sure the post mentions the account: "玩吧" is sent as "玩吧@爱掼蛋", while text that
			// already contains the mention is sent unchanged.
			if (!txt.Contains("@爱掼蛋")) {
				txt += "@爱掼蛋";
			}
			MyInfo.Instance.weibo.UpdateStatus(txt);
		}
	}

	void OnFollowUsBtnClick() {
		MyInfo.Instance.weibo.FollowOurWeibo();
	}

	void OnVisitUsBtnClick() {
		Application.OpenURL("http://weibo.com/example-game");
	}

    void OnCancelBindBtnClick() {
        // Unbinding submits an empty token to the hall server and clears the local weibo object,
        // so the following Refresh shows the unbound group.
        HallEventManager.Instance.RequestSubmitWeiboInfo(new Proto.FenmeTo.USubmitWeiboInfo() {
            has_token = true,
            token = string.Empty,
            has_validity = true
        });
        MyInfo.Instance.weibo = null;
        Refresh();
    }

	public static void ClearInputStatusText() {
		if (Instance) {
			// The next Refresh while bound finds the box empty and puts in a new default text.
			Instance.iptTextWeibo.text = string.Empty;
		}
	}
}
