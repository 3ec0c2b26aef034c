/*
 * Manages the overlay panel in which gift boxes and reward items appear. The panel is created on
 * demand: static calls go through Load, which has ForegroundUI instantiate the gift prefab, and
 * Awake then registers the new object. Gifts and items are spawned as its children, and the panel
 * unloads itself once its last child is gone.
 */
using UnityEngine;

public class GiftPanel : BaseTempSingletonPanel {
	
	/// <summary>
	/// Set when a panel registers and cleared when that registered panel is destroyed, so callers
	/// can check for a panel without triggering the lazy load in Instance.
	/// </summary>
	static bool hasInstance;
	public static bool HasInstance {
		get {
			return hasInstance;
		}	
	}
	
	static GiftPanel instance;
	public static GiftPanel Instance {
		get {
			// Reading Instance while no panel exists creates one. If the prefab is active, its
			// Awake fills instance during the instantiate call, before this getter returns.
			if(!instance) {
				Load();
			}
			return instance;
		}	
		private set {
			if(instance != null) {
				Debug.LogError("more than 1 GiftPanel instance now!");
				// The older duplicate is destroyed, so only the newest panel stays registered.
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
	protected override void OnDestroy() {
		// A panel that replaced this one keeps the flag.
		if(instance == this) {
			hasInstance = false;
		}
		base.OnDestroy();
	}
	
	static void Load() {
		if(!instance) {
			ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.GiftPanelPrefab);
		}
	}
	public static void UnloadInterface() {
		if(Instance) {
			Instance.Unload();
		}
	}
	
	public GameObject hallGiftPrefab;
	public GameObject itemGiftPrefab;
	public GameObject popupNumberPrefab;
	public float degPerSec = 60;
	
	public static void ShowAGift(Proto.Model.CGift gift) {
		Load();
		Instance._ShowAGift(gift);
	}
	public static void ShowAReward(Proto.Model.CGift gift) {
		Load();
		Instance._ShowAReward(gift);
	}
	/// <summary>
	/// Places the gift box at the panel's centre at unit scale. The HallGift component takes over
	/// from there.
	/// </summary>
	void _ShowAGift(Proto.Model.CGift gift) {
		GameObject hallGiftObj = Instantiate(hallGiftPrefab) as GameObject;
		hallGiftObj.transform.parent = transform;
		hallGiftObj.transform.localPosition = Vector3.zero;
		hallGiftObj.transform.localScale = Vector3.one;
		HallGift hallGift = hallGiftObj.GetComponent<HallGift>();
		hallGift.gift = gift;
	}
	void _ShowAReward(Proto.Model.CGift gift) {
		ItemGift.PopGiftPacks(gift);
	}
	void Update() {
		// Once every gift and item child has been destroyed, the panel unloads itself and asks
		// Unity to free unused assets.
		if(transform.childCount == 0) {
			Unload();
			Resources.UnloadUnusedAssets();
		}
	}
}
