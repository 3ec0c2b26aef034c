using UnityEngine;

/// <summary>
/// One product's frame in a store tab: its name, price and picture, and a buy button whose click
/// each kind of product handles its own way.
/// </summary>
public abstract class BaseProductFrame : MonoBehaviour
{
    public IProduct product;
    public UILabel lblDispName;
    public UILabel lblPrice;
    public UISprite sprPic;

    /// <summary>
    /// Shows product.
    /// </summary>
    public abstract void Refresh();

    protected abstract void OnBuyBtnClick();
}
