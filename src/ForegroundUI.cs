/*
 * Hosts the foreground UI layer. A single scene instance registers itself in Awake and exposes
 * properties that load each panel prefab from Resources by path. ShowPanel instantiates a chosen
 * prefab under respawnTra, so panels created through it end up as children of that transform.
 * Clear later tears them down by broadcasting Unload through that subtree, then releases unused
 * assets.
 */
using UnityEngine;
using System.Collections;

public class ForegroundUI : MonoBehaviour {
	
	static ForegroundUI instance;
	/// <summary>
	/// Reading this before Awake has run only logs an error and still returns null.
	/// </summary>
	public static ForegroundUI Instance {
		get {
			if(instance == null) {
				Debug.LogError("no ForegroundUI instance now!");
			}
			return instance;
		}	
		// A second assignment logs an error but still overwrites the reference, so the newest
		// instance wins.
		private set {
			if(instance != null) {
				Debug.LogError("more than 1 ForegroundUI instance now!");
			}
			instance = value;
		}
	}
	/// <summary>
	/// Parent for each panel created by ShowPanel. Its layer is copied onto every such panel, and
	/// Clear broadcasts through it.
	/// </summary>
	public Transform respawnTra;
	public GameObject universalClockPrefab;
	
	void Awake() {
		Instance = this;
	}
	
    /// <summary>
    /// Each prefab property calls Resources.Load on every access rather than caching. A path with
    /// no asset yields null, and ShowPanel would then throw in Instantiate.
    /// </summary>
    public GameObject settingsPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Settings") as GameObject;
        }
    }
	public GameObject helpPanelPrefab {
		get {
			return Resources.Load("Prefabs/ForegroundUI/Panel-Help") as GameObject;
		}
	}
	public GameObject extendMenuPrefab {
		get {
			return Resources.Load("Prefabs/ForegroundUI/Panel-ExtendMenu") as GameObject;
		}
	}
	public GameObject bindSNSPanelPrefab {
		get {
			return Resources.Load("Prefabs/ForegroundUI/Panel-BindSNS") as GameObject;
		}
	}
	public GameObject updateStatusPanelPrefab {
		get {
			return Resources.Load("Prefabs/ForegroundUI/Panel-UpdateStatus") as GameObject;
		}
	}
	public GameObject privacyPanelPrefab {
		get {
			return Resources.Load("Prefabs/ForegroundUI/Panel-Privacy") as GameObject;
		}
	}
	public GameObject buyPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Buy") as GameObject;
        }
    }
	public GameObject exchangePanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Exchange") as GameObject;
        }
    }
	public GameObject storePanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Store") as GameObject;
        }
    }
    public GameObject changeItemPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-ChangeItem") as GameObject;
        }
    }
	public GameObject simplePokerRecorderPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-SimplePokerRecorder") as GameObject;
        }
    }
	public GameObject userInfoPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-UserInfo") as GameObject;
        }
    }
	public GameObject editPasswordPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-EditPassword") as GameObject;
        }
    }
    public GameObject visitorRegularizePanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-VisitorRegularize") as GameObject;
        }
    }
	public GameObject vipInfoPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-VipInfo") as GameObject;
        }
    }
    public GameObject vipPosterPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-VIPPoster") as GameObject;
        }
    }
	public GameObject rechargePanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Recharge") as GameObject;
        }
    }
	public GameObject rateForMePanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-RateForMe") as GameObject;
        }
    }
	public GameObject winPanelPrefab {
        get {
            return Resources.Load("Prefabs/ForegroundUI/Panel-Win") as GameObject;
        }
    }
    public GameObject GiftPanelPrefab {
        get {
            return Resources.Load ("Prefabs/ForegroundUI/Panel-Gift") as GameObject;
        }
    }
	/// <summary>
	/// Instantiates the prefab and reparents it under respawnTra. It then resets its local
	/// transform, puts it on respawnTra's layer through TransformHelper and returns the new object.
	/// </summary>
	public GameObject ShowPanel(GameObject panelPrefab) {
		GameObject panel = Instantiate(panelPrefab) as GameObject;
		panel.transform.parent = respawnTra;
		TransformHelper.ResetTransform(panel.transform);
		TransformHelper.SetLayer(panel.transform, respawnTra.gameObject.layer);
        // Restores the prefab's own local position after the reset. For example, a prefab authored
        // at (0, 50, 0) sits 50 units above respawnTra's origin.
        panel.transform.localPosition = panelPrefab.transform.localPosition;
		return panel;
	}
	/// <summary>
	/// Even with the default time of 0, the clearing runs inside a coroutine, so it happens after
	/// this call returns rather than during it.
	/// </summary>
	public void Clear(float time = 0) {
		StartCoroutine(DelayClear(time));
	}
	IEnumerator DelayClear(float time) {
		yield return new WaitForSeconds(time);
		// Each component under respawnTra that defines Unload receives the message.
		// DontRequireReceiver keeps objects without one from raising an error.
		respawnTra.gameObject.BroadcastMessage("Unload", SendMessageOptions.DontRequireReceiver);
		// Yielding on the unload operation keeps the coroutine alive until Unity has finished
		// releasing assets that are no longer referenced.
		yield return Resources.UnloadUnusedAssets();
    }
}
