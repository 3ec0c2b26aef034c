/*
 * Builds and lays out a single pop-up menu of icon buttons. A caller gets the menu through Load,
 * builds entries with GetSlotList and passes them to Reset. Reset creates one ExtendMenuButton per
 * entry, stacks the buttons upward and sizes the collider and background to fit. Each entry holds
 * a sprite name, a label and a callback bound to the current instance. Destroying the menu tells
 * PersonInfoPanel to restore its extend button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 相框类的扩展菜单
/// </summary>
public class ExtendMenu : BaseTempSingletonPanel
{
    private static ExtendMenu instance;

    /// <summary>
    /// Pairs an icon sprite name and label text with the action to run on click; the values are set
    /// at construction and exposed read-only.
    /// </summary>
    public abstract class BaseSlot
    {
        // 根据这个更换图标
        protected string spriteName;

        // 显示的内容
        protected string description;

        protected DelMethod delMethod;

        public BaseSlot(string spriteName, string description, DelMethod delMethod)
        {
            this.spriteName = spriteName;
            this.description = description;
            this.delMethod = delMethod;
        }

        public delegate void DelMethod();

        #region 外部接口
        public string SpriteName
        {
            get { return spriteName; }
        }

        public string Description
        {
            get { return description; }
        }

        public DelMethod MyMethod
        {
            get { return delMethod; }
        }
        #endregion
    }

    public class ButtonSlot : BaseSlot
    {
        public ButtonSlot(string spriteName, string description, DelMethod delMethod) : base(spriteName, description, delMethod) { }
    }

    public Vector3 oriPnt;

    // 资源
    public GameObject extendMenuButtonPrefab;

    public Transform fgCldr;

    public UISlicedSprite uiSlcSpr;

    public static ExtendMenu Instance {
        get {
            return instance;
        }
        // A second instance replaces the first: the older one's GameObject is destroyed, so only
        // the newest menu stays registered.
        private set {
            if (instance != null)
            {
                Debug.LogError("more than 1 ExtendMenu instance now!");
                Destroy(instance.gameObject);
            }
            instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public static ExtendMenu Load()
    {
        // The prefab is shown only when no instance is registered, so repeated calls reuse the
        // open menu.
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.extendMenuPrefab);
        }
        return Instance;
    }

    public void Reset(List<BaseSlot> slotList)
    {
        // Running sum of button heights: each button sits at oriPnt raised by the heights of all
        // earlier ones, e.g. three 40-unit buttons land at oriPnt, +40 and +80, and totly ends at
        // 120.
        float totly = 0;

        for (int i = 0; i < slotList.Count; i++)
        {
            GameObject g = (GameObject)Instantiate(extendMenuButtonPrefab);
            g.transform.parent = this.transform;
            TransformHelper.ResetTransform(g.transform);
            g.transform.localPosition = oriPnt + Vector3.up * totly;
            ExtendMenuButton eb = g.GetComponent<ExtendMenuButton>();
            eb.Reset(slotList[i]);
            totly += eb.height;
        }
        // The collider spans the fixed 192 width and the full stack height. The background also
        // covers the gap from its own position to oriPnt, plus 6: with oriPnt.y 10, sprite y 0 and
        // totly 120, its height is 136.
        fgCldr.localScale = new Vector3(192, totly, 1);
        uiSlcSpr.transform.localScale = new Vector3(192, totly + oriPnt.y - uiSlcSpr.transform.localPosition.y + 6, 1);
    }

    /// <summary>
    /// Callbacks are bound to Instance, so the menu must already be loaded or this fails with a
    /// null reference.
    /// </summary>
    public static List<BaseSlot> GetSlotList()
    {
        List<BaseSlot> slotList = new List<BaseSlot>();
        slotList.Add(new ButtonSlot("button-vip中心", "VIP中心", Instance.OnVIPInfoBtnClick));
        slotList.Add(new ButtonSlot("button-修改个人信息", "个人信息", Instance.OnUserInfoBtnClick));
        slotList.Add(new ButtonSlot("button-社交绑定", "新浪微博", Instance.OnBindSNSBtnClick));
        slotList.Add(new ButtonSlot("button-修改真实信息", "真实信息", Instance.OnPrivacyBtnClick));
        slotList.Add(new ButtonSlot("button-设置(ExtendMenu)", "设置", Instance.OnSettingsBtnClick));
        // The store-rating entry is left out for the Suqian sale channel.
        if (AnalysisManager.Instance.saleChannel != AnalysisManager.SaleChannelName.Suqian)
        {
            slotList.Add(new ButtonSlot("button-评分", "商店评星", Instance.OnAppStoreRateBtnClick));
        }
        slotList.Add(new ButtonSlot("button-退出登录", "退出登录", Instance.OnLogoutBtnClick));
        // Reset stacks from index 0 upward, so after reversing, logout sits at oriPnt and VIP ends
        // up on top.
        slotList.Reverse();
        return slotList;
    }

    private void OnVIPInfoBtnClick()
    {
        VIPInfoPanel.Load();
    }

    private void OnSettingsBtnClick()
    {
        SettingsPanel.Load();
    }

    private void OnBindSNSBtnClick()
    {
        BindSNSPanel.Load();
    }

    private void OnLogoutBtnClick()
    {
        // Sends the leave-hall request before switching to the logged-out state.
        HallEventManager.Instance.RequestLeaveHall(new Proto.FenmeTo.ULeaveHall());
        HallEventManager.Instance.LogoutSuccessful();
    }

    private void OnAlbumBtnClick()
    {
        Debug.LogWarning("相册");
    }

    private void OnAppStoreRateBtnClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // On platforms other than iPhone, only an error toast is shown.
            Toast.CreateErrorToast("目前只有iOS版可以评级哦，快找朋友借吧！");
        }
    }

    private void OnUserInfoBtnClick()
    {
        UserInfoPanel.Load();
    }

    private void OnPrivacyBtnClick()
    {
        // Sends the privacy request before opening the panel.
        HallEventManager.Instance.RequestUserPricacy(new Proto.FenmeTo.UGetPrivacy());
        PrivacyPanel.Load();
    }

    private void OnCloseBtnClick()
    {
        Unload();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Runs on every destruction, whether the menu is closed by a button or replaced by a newer
        // instance.
        PersonInfoPanel.RecoverExtendBtn();
    }
}
