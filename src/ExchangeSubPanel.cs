using UnityEngine;
using System.Collections.Generic;
using Proto.Model;

/// <summary>
/// Exchange tab (商店-银票): the hall's exchange offers (one currency for another, or for VIP), one
/// frame each. A frame's exchange button (OnExchangeBtnClick here) opens the exchange panel.
/// </summary>
public class ExchangeSubPanel : InStoreSubPanel
{
    private static ExchangeSubPanel instance;
    public static ExchangeSubPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 ExchangeSubPanel instance now!");
            }
            instance = value;
        }
    }

    /// <summary>
    /// The hall's exchange offers, set at login.
    /// </summary>
    public static List<Exchange> totalList = new List<Exchange>();

    /// <summary>
    /// A frame: "Label-Name", "Label-Price" (what it costs), "Sprite-Pic", and a button sending
    /// OnExchangeBtnClick to this panel.
    /// </summary>
    public GameObject exchangeFramePrefab;

    private readonly Dictionary<GameObject, Exchange> frameExchanges = new Dictionary<GameObject, Exchange>();

    protected override void Awake()
    {
        curNavIndex = 80000;
        Instance = this;
        base.Awake();
    }

    public override void Reset()
    {
        GotoNavigationPage(0);
    }

    public override void GotoNavigationPage(int index)
    {
        base.GotoNavigationPage(index);
        frameExchanges.Clear();
        int i = 0;
        foreach (Exchange exchange in totalList)
        {
            GameObject newFrame = Instantiate(exchangeFramePrefab) as GameObject;
            newFrame.name = "Exchange:" + exchange.name;
            myPageSys.PutElement(i, newFrame);
            newFrame.transform.Find("Label-Name").GetComponent<UILabel>().text = exchange.displayName;
            newFrame.transform.Find("Label-Price").GetComponent<UILabel>().text = new Currency(exchange.sourceType, exchange.sourceAmount).PriceLabel;
            UISprite pic = newFrame.transform.Find("Sprite-Pic").GetComponent<UISprite>();
            pic.atlas = AtlasManager.itemAtlas;
            pic.spriteName = exchange.pic;
            foreach (UIButtonMessage msg in newFrame.GetComponentsInChildren<UIButtonMessage>())
            {
                msg.target = gameObject;
                frameExchanges[msg.gameObject] = exchange;
            }
            ++i;
        }
        myPageSys.ClearTail(i);
    }

    void OnExchangeBtnClick(GameObject btn)
    {
        Exchange exchange;
        if (frameExchanges.TryGetValue(btn, out exchange))
        {
            ExchangePanel.Load(exchange.name);
        }
    }
}
