/*
 * Shows a hint panel offering a VIP exchange or a kick card. It keeps a single registered
 * instance, created through ForegroundUI only when none exists. It logs an analytics event on
 * start and closes itself after either button is handled.
 */
using UnityEngine;

using Proto;
using Proto.GUCmd;

public class KickFailHintPanel : BaseTempSingletonPanel {
	
	static bool hasInstance;
	public static bool HasInstance {
		get {
			return hasInstance;
		}	
	}
	
	static KickFailHintPanel instance;
	public static KickFailHintPanel Instance {
		get {
			// Unlike GiftPanel, reading Instance never creates the panel; use Load for that.
			return instance;
		}	
		private set {
			if(instance != null) {
				Debug.LogError("more than 1 KickFailHintPanel instance now!");
				// The older duplicate is destroyed so only the newest stays registered.
				Destroy(instance.gameObject);
			}
			instance = value;
			if(instance) {
				hasInstance = true;
			}
		}
	}
	void Awake() {
		Instance = this;
	}
	/// <summary>
	/// Clears both the flag and the reference, so Load can create a fresh panel afterwards.
	/// </summary>
	protected override void OnDestroy() {
		hasInstance = false;
        instance = null;
	}
	
    static GameObject Prefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-KickFailHint") as GameObject;
        }
	}
    public static void Load() {
        if (!Instance) {
            ForegroundUI.Instance.ShowPanel(Prefab);
        }
    }
	public static void UnloadInterface() {
		if(Instance) {
			Instance.Unload();
		}	
    }

    void Start() {
        MobclickAgent.Event("enter_kickhint");
    }
	
	/// <summary>
	/// Opens the exchange panel for the VIP product, records the click and closes the hint.
	/// </summary>
	void OnBuyVipBtnClick() {
        ExchangePanel.Load(ExchangePanel.Common2VipExchangeProduct);
        MobclickAgent.Event("kick_click_chongzhivip");
		Unload();
	}
	void OnBuyKickCardBtnClick() {
        // Requests a purchase of one kickCard, then closes without waiting for the reply.
        GameEventManager.Instance.RequestBuyCommodity(new UBuyCommodity("kickCard", 1, 1, 0));
		Unload();
	}
}
