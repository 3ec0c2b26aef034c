/*
 * Runs the store panel, which switches between four sub-panels by sliding one shared parent to a
 * fixed x position. It also moves a spring-animated arrow to the matching entry in
 * targetPositions. Load creates the panel through ForegroundUI if needed and calls Reset. Reset
 * applies the payment block, removes the button group not used in the chosen entry state and opens
 * the requested sub-panel. The Goto methods do their sub-panel work first, then return early when
 * the parent is already in place, so repeated calls skip the slide and arrow animation.
 */
using UnityEngine;
using Calvalin;
using Calvalin.IAP.Android;
using Calvalin.IAP.iOS;
using Proto.FenmeTo;
using Proto;

public class StorePanel : BaseTempSingletonPanel
{
    /// <summary>
    /// The x position of the purchase sub-panel. The others sit at -9887 (bag), -19887 (refill) and
    /// -29887 (exchange).
    /// </summary>
    private const float xOffset=113;

    private static StorePanel instance;

    public static StorePanel Instance
    {
        get
        {
            return instance;
        }
        // A duplicate StorePanel destroys the older panel's game object before taking its place.
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 StorePanel instance now!");
                GameObject.Destroy(instance.gameObject);
            }
            instance = value;
        }
    }


	/**
	 *商店的两种状态代表2个入口，一个是大厅，一个是游戏，防止游戏中弹出大厅充值卷UI
	 *默认是大厅状态
	 */
	public enum StateType
    {
        InHall,
        InGame
    }
	
    public enum SubPanelName
    {
        Purchase = 0,
        Exchange,
        Bag,
		Refill
    }

    public Transform subPanelParent;

    public SpringPosition springPositionArrow;

    public Vector3[] targetPositions;
    public GameObject defaultGroup;
    public GameObject undefaultGroup;
    public GameObject btnGotoRefill;
	
    public UILabel lblMoney;
    public UILabel lblCash;



	void Awake()
    {
        Instance = this;

    }

    public static void Load(StateType stateType = StateType.InHall, SubPanelName initSubPanel = SubPanelName.Purchase)
    {
        // Refuses to open straight to the refill page while payments are blocked. Reset also
        // redirects such a request to purchase for callers that reach it directly.
        if (initSubPanel == SubPanelName.Refill && UIManager.Instance.blockAllPayment)
        {
            Debug.LogError("应该屏蔽所有充值入口");
            return;
        }

        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.storePanelPrefab);
        }

        // Instance is used here without a check, so it must be set by the time ShowPanel returns.
        Instance.Reset(stateType, initSubPanel);
    }

    public void Reset(StateType stateType = StateType.InHall, SubPanelName initSubPanel = SubPanelName.Purchase)
    {
        if (UIManager.Instance.blockAllPayment)
        {
            if (initSubPanel == SubPanelName.Refill)
            {
                Debug.LogError("应该屏蔽所有充值入口");
                initSubPanel = SubPanelName.Purchase;
            }
            // Destroying the refill button removes this panel's button entry into the refill page.
            Destroy(btnGotoRefill);
        }
        UIManager.SetEscDelegate(OnCloseBtnClick);
        // The entry state decides which button group survives: opening from the hall destroys
        // undefaultGroup, and opening from a game destroys defaultGroup.
        if (stateType == StateType.InHall)
        {
            Destroy(undefaultGroup);
        }
        else
        {
            Destroy(defaultGroup);
        }
        switch (initSubPanel)
        {
            case SubPanelName.Purchase:
                GotoPurchaseSubPanel();
                break;
            case SubPanelName.Exchange:
                GotoExchangeSubPanel();
                break;
            case SubPanelName.Bag:
                GotoBagSubPanel();
                break;
            case SubPanelName.Refill:
                GotoRefillSubPanel();
                break;
            default:
                GotoPurchaseSubPanel();
                break;
        }
    }

    public void GotoPurchaseSubPanel()
    {        
        // Page 1 is opened on every call, even when the early return below skips the slide.
        PurchaseSubPanel.Instance.GotoNavigationPage(1);
        if (subPanelParent.localPosition.x == xOffset)
        {
            return;
        }
        subPanelParent.localPosition = subPanelParent.localPosition.SetV3X(xOffset);

        // Arrow targets are indexed 0 purchase, 1 bag, 2 refill, 3 exchange.
        springPositionArrow.target = targetPositions[0];
        springPositionArrow.enabled = true;


    }

    public void GotoExchangeSubPanel()
    {
        ExchangeSubPanel.Instance.GotoNavigationPage(0);
        if (subPanelParent.localPosition.x == -29887)
        {
            return;
        }
        subPanelParent.localPosition = subPanelParent.localPosition.SetV3X(-29887);

        springPositionArrow.target = targetPositions[3];
        springPositionArrow.enabled = true;

    }

    public void GotoBagSubPanel()
    {
        // The bag contents are requested and any open buy panel is closed on every call, before
        // the position check.
        HallEventManager.Instance.RequestMyBag(new UMyBag());

        BuyPanel.UnloadInterface();

        if (subPanelParent.localPosition.x == -9887)
        {
            return;
        }
        subPanelParent.localPosition = subPanelParent.localPosition.SetV3X(-9887);

        springPositionArrow.target = targetPositions[1];
        springPositionArrow.enabled = true;

    }

    void Start()
    {
        MobclickAgent.Event("enter_store");
        
    }

    void OnRefillBtnClick()
    {
        GotoRefillSubPanel();
        MobclickAgent.Event("store_click_chongzhi");

    }

    public void GotoRefillSubPanel()
    {
        BuyPanel.UnloadInterface();

        
        //如果是iOS平台，请求刷新商品的真实价格
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The request covers every product in totalList. It is sent before the position check,
            // so it also runs when the refill page is already showing.
            StoreKitBinding.requestProductData(RefillProduct.AlliOSProductIDString);
        }

        if (subPanelParent.localPosition.x == -19887)
        {
            return;
        }
        subPanelParent.localPosition = subPanelParent.localPosition.SetV3X(-19887);

        springPositionArrow.target = targetPositions[2];
		
		
			
        springPositionArrow.enabled = true;
        // The refill page is refreshed and the event logged only when the panel actually slides to
        // it. An early return leaves the page as it was.
        RefillSubPanel.Instance.Refresh();
		MobclickAgent.Event("enter_refill_panel");
    }

    /*随时刷新*/
    void Update()
    {
        if (lblMoney)
        {
            // Each label is checked first since either may be absent. Values are rewritten from
            // MyInfo every frame, so no change notification is needed.
            lblMoney.text = string.Format("{0} {1}",MyInfo.Instance.money, "[FFFFFF]▓[-]");
        }
        if (lblCash)
        {
            lblCash.text = string.Format("{0} {1}", MyInfo.Instance.cash, "[FFFFFF]㈠[-]");
        }
    }

    public override void Unload()
    {
        // The Esc delegate set in Reset is cleared before base.Unload tears the panel down.
        UIManager.SetEscDelegate(null);
        PersonInfoPanel.CancelPreviewFigureInterface();
        base.Unload();
    }

    public static void UnloadInterface()
    {
        if (Instance)
        {
            Instance.Unload();
        }
    }
}
