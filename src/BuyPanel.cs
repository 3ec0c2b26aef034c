/*
 * Lets the player choose a quantity of one commodity and send a purchase request. Awake passes
 * each new panel to a static Instance setter that keeps one live panel. Load either reuses that
 * panel or shows a new one from ForegroundUI, then calls Refresh with the commodity. Refresh fills
 * the labels and picture and resets Amount. The plus and minus buttons step Amount, repeating
 * while held, and RefreshCost redraws quantity and price after each change. Confirm sends the
 * request to the game server or the hall server.
 */
using UnityEngine;
using System.Text;

using Proto.Model;

public class BuyPanel: BaseTempSingletonPanel {
    private static bool hasInstance = false;        //临时单例标记
    private static BuyPanel instance;            //临时单例引用

    public UILabel lblDispName;
    public UILabel lblCount;
    public UILabel lblInputAmout;
    public UILabel lblTotalCost;
    public UILabel lblInfo;
    public UISprite pic;

    private int amount;
    /// <summary>
    /// Set by Refresh and read by RefreshCost, the step handlers and Confirm, so these need a
    /// Refresh first.
    /// </summary>
    private Commodity curCommodity;

    public static bool HasInstance {
        get {
            return hasInstance;
        }
    }

    /// <summary>
    /// 临时单例Panel的引用自动化。
    /// 当引用被赋值时，如果已存在实例，则先销毁旧实例。
    /// 如果新值非空，则设置 hasInstance 为 true
    /// </summary>
    /// <value>The instance.</value>
    public static BuyPanel Instance {
        get {
            return instance;
        }
        private set {
            if(instance != null) {
                Debug.LogError("more than 1 BuyPanel instance now!");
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
        if(instance == this) {
            hasInstance = false;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// 如果临时单例不存在，则通过ForegroundUI接口载入并唯一化，然后用商品刷新。
    /// </summary>
    public static void Load(Commodity cmdty) {
        BuyPanel panel;
        if(Instance) {
            panel = Instance;
        } else {
            GameObject obj = ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.buyPanelPrefab);
            panel = obj.GetComponent<BuyPanel>();
        }
        panel.Refresh(cmdty);
    }

    //供外面上下文使用的卸载接口
    public static void UnloadInterface() {
		if(Instance) {
			Instance.Unload();
		}
	}

    private int Amount {
        get {
            return amount;
        }
        set {
            amount = value;
        }
    }

    /// <description>
    /// 清空所有之前依附的数据并重新构建商城显示内容
    /// </description>
    public void Refresh(Commodity cmdty) {
        // While the panel is shown, Esc closes it through OnCancelBtnClick.
        UIManager.SetEscDelegate(OnCancelBtnClick);
        curCommodity = cmdty;
        lblDispName.text = curCommodity.DisplayName;
        // SINGLE shows the unit string and MULTIPLE a generic quantity label; any other mode
        // leaves the previous text.
        switch (cmdty.buy_mode)
        {
		case Commodity.BuyMode.SINGLE:
            lblCount.text = string.Format("单位:{0}", curCommodity.BasicUnitString);
			break;
		case Commodity.BuyMode.MULTIPLE:
            lblCount.text = "数 量";
			break;
		default:
			break;
        }
        pic.atlas = cmdty.Atlas;
        pic.spriteName = cmdty.SpriteName;
        lblInfo.text = string.IsNullOrEmpty ( curCommodity.Description) ? "开发者很懒，没有留下任何信息" : curCommodity.Description;
        // Each Refresh resets the quantity to one step of UnitCount.
        Amount = cmdty.UnitCount;
        RefreshCost();
        // Non-card pictures are shrunk to fit 100 wide and 90 high, keeping the aspect ratio. A
        // scale of 200x120 becomes 100x60; a scale of 80x180 becomes 40x90.
        pic.MakePixelPerfect ();
        if (!cmdty.IsCard) {
            if (pic.transform.localScale.x > 100f) {
                Vector3 scale = pic.transform.localScale;
                scale.y = scale.y * 100f / scale.x;
                scale.x = 100f;
                pic.transform.localScale = scale;
            }
            if (pic.transform.localScale.y > 90f) {
                Vector3 scale = pic.transform.localScale;
                scale.x = scale.x * 90f / scale.y;
                scale.y = 90f;
                pic.transform.localScale = scale;
            }
        }
    }

    private void RefreshCost() {
        lblInputAmout.text = string.Empty + Amount;
        StringBuilder costSB = new StringBuilder();
        // Total is Amount times price times BaseUnitSize, followed by the currency symbol. For
        // example, Amount 3, price 2 and BaseUnitSize 10 give "60" plus the symbol.
        costSB.Append(Amount * curCommodity.price * curCommodity.BaseUnitSize).Append(CurrencyType.GetCurrencySymbol(curCommodity.currency_type));
        lblTotalCost.text = costSB.ToString();
    }

    void OnGoLessBtnClick() {
        Amount -= curCommodity.UnitCount;
        if(Amount < 0) {
            Amount = 0;
        }
        RefreshCost();
    }

    private float goLessBtnDownTime;
    void OnGoLessBtnPress() {
        goLessBtnDownTime = Time.time;
        // The first repeat comes 0.5 s after the press, then one every 0.1 s until release cancels
        // it.
        InvokeRepeating ("GoLessRepeatedly", 0.5f, 0.1f);
    }

    void GoLessRepeatedly() {
        // The step grows with hold time: ceil(t^1.5) units of UnitCount. That gives 1 at 0.5 s, 2
        // at 1.1 s and 3 at 2.0 s; the result is floored at zero.
        Amount -= Mathf.CeilToInt(Mathf.Pow(Time.time - goLessBtnDownTime, 1.5f)) * curCommodity.UnitCount;
        if(Amount < 0) {
            Amount = 0;
        }
        RefreshCost();
    }

    void OnGoLessBtnRelease() {
        CancelInvoke ("GoLessRepeatedly");
    }

    void OnGoMoreBtnClick() {
        Amount += curCommodity.UnitCount;
        RefreshCost();
    }

    private float goMoreBtnDownTime;
    void OnGoMoreBtnPress() {
        goMoreBtnDownTime = Time.time;
        InvokeRepeating ("GoMoreRepeatedly", 0.5f, 0.1f);
    }

    void GoMoreRepeatedly() {
        // Same growth as GoLessRepeatedly, but added, and with no lower clamp needed.
        Amount += Mathf.CeilToInt(Mathf.Pow(Time.time - goMoreBtnDownTime, 1.5f)) * curCommodity.UnitCount;
        RefreshCost();
    }

    void OnGoMoreBtnRelease() {
        CancelInvoke ("GoMoreRepeatedly");
    }

    void OnConfirmBtnClick() {
        if(Amount <= 0) {
            Toast.CreateErrorToast("到底买不买啊？" + "\n" + "啊能不要耍我啊？");
            return;
        }
 
        Toast.CreateToast("交易中，请稍后……");
        // The request goes to the game server while in one, otherwise to the hall; both send
        // Amount times BaseUnitSize as the quantity.
        if (StateManager.IsInGServer) {
            GameEventManager.Instance.RequestBuyCommodity(new Proto.GUCmd.UBuyCommodity(curCommodity.ProductName,
                    Amount * curCommodity.BaseUnitSize, curCommodity.MinAmount, curCommodity.currency_type));
        } else {
            HallEventManager.Instance.RequestBuyCommodity(new Proto.FenmeTo.UBuyCommodity(curCommodity.ProductName,
                    Amount * curCommodity.BaseUnitSize, curCommodity.MinAmount, curCommodity.currency_type));
        }
    }

    void OnCancelBtnClick() {
		Unload();
    }

	public static void CloseBuyPanelInterface(string curName) {
		if (!Instance) {
			return;
		}
		// Closes only when the shown commodity has this product name, so calls naming another
		// product leave the panel open.
		if (Instance.curCommodity.ProductName == curName) {
			Instance.Unload();
		}
	}

}
