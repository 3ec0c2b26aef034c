using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Purchase tab: its pages follow the commodities' store tags (0 item modules, 1 hot picks,
/// 2 best sellers), one goods button per commodity of the page, in the order the hall sent them.
/// </summary>
public class PurchaseSubPanel : InStoreSubPanel
{
    private static PurchaseSubPanel instance;
    public static PurchaseSubPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 PurchaseSubPanel instance now!");
            }
            instance = value;
        }
    }

    public GameObject goodsFramePrefab;

    protected override void Awake()
    {
        curNavIndex = 80000;
        Instance = this;
        base.Awake();
    }

    /// <summary>
    /// The hot picks come first, as the store opens them.
    /// </summary>
    public override void Reset()
    {
        GotoNavigationPage(1);
    }

    public override void GotoNavigationPage(int index)
    {
        base.GotoNavigationPage(index);
        int i = 0;
        foreach (Commodity commodity in Commodity.totalDict.Values)
        {
            if (commodity.tagID == index)
            {
                GameObject newGoodsFrame = Instantiate(goodsFramePrefab) as GameObject;
                newGoodsFrame.name = "Goods:" + commodity.ProductName;
                myPageSys.PutElement(i, newGoodsFrame);
                newGoodsFrame.GetComponent<GoodsButton>().Refresh(commodity);
                ++i;
            }
        }
        myPageSys.ClearTail(i);
    }
}
