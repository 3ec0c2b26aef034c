/*
 * Fills the store's refill page with one frame for each refill product that can currently be
 * bought. A single instance registers itself in Awake. RefreshInterface forwards to it when it
 * exists, and Reset returns to page 0. GotoNavigationPage rebuilds the page from
 * RefillProduct.totalList each time it runs.
 */
using UnityEngine;
using Proto.Model;
using Calvalin;

public class RefillSubPanel : InStoreSubPanel
{
    private static RefillSubPanel instance;
    public static RefillSubPanel Instance
    {
        get
        {
            return instance;
        }
        // A second instance replaces the first after logging an error, and the older one is not
        // destroyed.
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 RefillSubPanel instance now!");
            }
            instance = value;
        }
    }

    public GameObject goodsFramePrefab;

    protected override void Awake()
    {
        // curNavIndex is given its starting value before base.Awake runs.
        curNavIndex = 80000;
        Instance = this;
        base.Awake();

    }

    public override void Reset()
    {
        GotoNavigationPage(0);
    }

    public static void RefreshInterface()
    {
        if (Instance)
        {
            Instance.Refresh();
        }
    }
	
    public override void GotoNavigationPage(int index)
    {
        base.GotoNavigationPage(index);
        // The index is recorded but does not change which products are listed.
        curNavIndex = index;

        if (RefillProduct.totalList == null)
        {
            return;
        }
        
        // i counts only supported products, so slots are filled without gaps. With 5 products of
        // which 3 are supported, slots 0 to 2 are filled, and ClearTail(3) removes anything left
        // from a longer earlier list.
        int i = 0;
        foreach (RefillProduct product in RefillProduct.totalList)
        {
            if (product.IsSupportedNow)
            {
                GameObject newGoodsFrame = Instantiate(goodsFramePrefab) as GameObject;
                newGoodsFrame.name = "Refill:" + product.ProductName;
                RefillFrame rf = newGoodsFrame.GetComponent<RefillFrame>();
                // The product is assigned before the frame is placed and refreshed, so Refresh
                // draws this product.
                rf.product = product;
                myPageSys.PutElement(i, newGoodsFrame);
                rf.Refresh();
                ++i;
            }
        }

        myPageSys.ClearTail(i);
    }
}
