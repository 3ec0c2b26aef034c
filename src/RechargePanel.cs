using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Proto.Model;

/// <summary>
/// 充值面板：显示一个充值产品和本平台能用的支付渠道，点支付后到渠道去付款。
/// 客户端自己从不加钱：到账只凭服务器的通知，所以面板上的支付总是停在“未支付”。
/// 苹果商店版直接走苹果的内购（StartAppleIap），结果由 StoreKit 的事件返回。
/// </summary>
public class RechargePanel : ForegroundTempPanel<RechargePanel>
{
    public const string UNPAID_TEXT = "未支付";

    public UILabel lblDispName;
    public UILabel lblPrice;
    public UILabel lblTargetCurrencyAmount;
    public UILabel lblChannel;
    public UILabel lblState;
    public UIButton btnPay;

    private RefillProduct curProduct;
    private PayChannel curChannel;

    /// <summary>
    /// An open panel is kept; otherwise a new one comes through ForegroundUI.
    /// </summary>
    public static void Load()
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.rechargePanelPrefab);
        }
    }

    /// <summary>
    /// Like RefillProduct.IsSupportedNow, the first of the product's channels that exists and is
    /// available on this platform is the one paid through.
    /// </summary>
    public void Refresh(RefillProduct product)
    {
        UIManager.SetEscDelegate(OnCloseBtnClick);
        curProduct = product;
        curChannel = null;
        if (product == null)
        {
            Debug.LogError("RechargePanel: no product");
            return;
        }
        lblDispName.text = product.DisplayName;
        StringBuilder sb = new StringBuilder();
        if (product.RealCurrencyCode == RefillProduct.CURRENCY_CODE_RMB)
        {
            sb.Append("RMB￥");
        }
        sb.AppendFormat("{0:N}", product.price);
        lblPrice.text = sb.ToString();
        lblTargetCurrencyAmount.text = new Currency(product.currency_type, product.currency_count).PriceLabel;
        foreach (int channelID in product.channels)
        {
            PayChannel channel = PayChannel.GetPayChannelByID(channelID);
            if (channel != null && channel.IsAvailableForThisPlatform)
            {
                curChannel = channel;
                break;
            }
        }
        lblChannel.text = curChannel == null ? "没有可用的支付方式" : curChannel.channel_name;
        lblState.text = string.Empty;
        btnPay.isEnabled = curChannel != null;
    }

    /// <summary>
    /// The App Store channel goes to Apple; another channel's payment page is opened. Either way
    /// the payment stays unpaid here: only the server credits a payment.
    /// </summary>
    void OnPayBtnClick()
    {
        if (curProduct == null || curChannel == null)
        {
            Toast.CreateErrorToast("没有可用的支付方式");
            return;
        }
        MobclickAgent.Event("recharge_click_pay");
        if (curChannel.pay_channel_id == PayChannel.CHANNEL_IOS_IAP)
        {
            StartAppleIap(curProduct);
            return;
        }
        if (!string.IsNullOrEmpty(curChannel.channel_url))
        {
            Application.OpenURL(curChannel.channel_url);
        }
        lblState.text = UNPAID_TEXT;
        Toast.CreateErrorToast("支付未完成，到账以服务器通知为准");
    }

    /// <summary>
    /// Asks Apple for one of the product; the answer comes to OnApplePurchaseFailed.
    /// </summary>
    public static void StartAppleIap(RefillProduct product)
    {
        if (product == null)
        {
            Debug.LogError("StartAppleIap: no product");
            return;
        }
        Toast.CreateToast("正在连接App Store，请稍后……");
        StoreKitBinding.purchaseProduct(product.iOSProductID, 1);
    }

    /// <summary>
    /// StoreKit's product list: the products Apple knows are valid, and the refill tab shows them.
    /// </summary>
    public static void OnAppleProductListReceived(List<string> validiOSProductIDs)
    {
        RefillProduct.SetiOSGoodsValidation(validiOSProductIDs);
        RefillSubPanel.RefreshInterface();
    }

    public static void OnApplePurchaseFailed(string error)
    {
        if (Instance)
        {
            Instance.lblState.text = UNPAID_TEXT;
        }
        Toast.CreateErrorToast("购买未完成：" + error);
    }
}
