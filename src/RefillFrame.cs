/*
 * Shows one refill product in a shop list and starts its purchase. Refresh fills the name, a price
 * that gets a prefix only for RMB, the amount of currency granted, and the picture. Clicking buy
 * sends App Store builds on iPhone to Apple in-app purchase and everything else to the recharge
 * panel.
 */
using Proto;
using Proto.Model;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using S;

public class RefillFrame : BaseProductFrame
{
    public UILabel lblTargetCurrencyAmount;
    /// <summary>
    /// 得到充值产品的具体数据
    /// </summary>
    private RefillProduct _RefillProduct
    {
        get
        {
            // The cast yields null when product is not a RefillProduct, so Refresh then leaves the
            // price and amount labels unchanged.
            return product as RefillProduct;
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {

        lblDispName.text = product.DisplayName;

        if (_RefillProduct != null)
        {
            

            StringBuilder sb = new StringBuilder();
            switch (_RefillProduct.RealCurrencyCode)
            {
                case "RMB":
                    sb.Append("RMB￥");
                   break;
                default:
                    break;
            }
            // The N format uses the current culture; for example, 1234.5 shows as 1,234.50 in
            // en-US.
            sb.AppendFormat("{0:N}", _RefillProduct.price); 
            lblPrice.text = sb.ToString();
            lblTargetCurrencyAmount.text = new Currency(_RefillProduct.currency_type, _RefillProduct.currency_count).PriceLabel;
        }
        sprPic.atlas = product.Atlas;
        sprPic.spriteName = product.SpriteName;
        sprPic.MakePixelPerfect();
        sprPic.transform.localPosition = new Vector3(-64, -13, -1);
    }
    protected override void OnBuyBtnClick()
    {
        MobclickAgent.Event("refill_panel_click_goumai");
        if (Application.platform == RuntimePlatform.IPhonePlayer && AnalysisManager.Instance.saleChannel == AnalysisManager.SaleChannelName.AppStore)
        {
            RechargePanel.StartAppleIap(_RefillProduct);
        }
        else
        {
            // Load is called before RechargePanel.Instance is used.
            RechargePanel.Load();
            RechargePanel.Instance.Refresh(_RefillProduct);
        }
    }
    private static Dictionary<string, int> eo;
}
