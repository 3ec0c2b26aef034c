/*
 * Fills a store button from a Commodity and hides the button when given null. Clicking buy hands
 * the same commodity to BuyPanel.Load.
 */
using UnityEngine;
using Proto.Model;

/// <summary>
/// 一个商品的按钮：名称、单价和图片，点购买打开购买面板。没有商品（null）时隐藏。
/// </summary>
public class GoodsButton : MonoBehaviour
{
    public Commodity commodity;
    public UILabel lblDispName;
    public UILabel lblPrice;
    public UISprite sprPic;

    public void Refresh(Commodity cmdty)
    {
        commodity = cmdty;
        NGUITools.SetActive(gameObject, commodity != null);
        // Returning right after hiding keeps the code below from reading fields of a null
        // commodity.
        if (commodity == null)
        {
            return;
        }
        lblDispName.text = commodity.DisplayName;
        // The price of one base unit, as BuyPanel's total counts it.
        lblPrice.text = string.Format("{0}{1}/{2}", commodity.price * commodity.BaseUnitSize, CurrencyType.GetCurrencySymbol(commodity.currency_type), commodity.BasicUnitString);
        sprPic.atlas = commodity.Atlas;
        sprPic.spriteName = commodity.SpriteName;
        // Resizes the sprite to its atlas size after the atlas and sprite name have changed.
        sprPic.MakePixelPerfect();
    }

    void OnBuyBtnClick()
    {
        BuyPanel.Load(commodity);
    }
}
