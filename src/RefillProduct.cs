/*
 * Wraps a server Prepayment record as a purchasable refill item and keeps every loaded item in the
 * shared static totalList. The constructor copies the record's fields. The properties then build
 * store-specific IDs from the name and description, choose an icon, and decide whether the item
 * can be bought on the current platform. The iOS side works in two steps: AlliOSProductIDString
 * joins the iOS IDs for a product-data request, and SetiOSGoodsValidation then flags the products
 * the store confirmed, which IsSupportedNow reads. The IProduct members describe each item as one
 * fixed unit.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto.Model;
using Calvalin.IAP.Android;
using Calvalin.IAP.iOS;

public class RefillProduct : Prepayment, IProduct
{
	public const string CURRENCY_CODE_RMB = "RMB";
	
 /// <summary>
 /// Starts false and only SetiOSGoodsValidation sets it. That method only ever sets it to true, so
 /// a later validation round can add products but never remove one.
 /// </summary>
 private bool isValidInAppStore=false;
    /// <summary>
    /// Only the fields listed here are taken from the record.
    /// </summary>
    public RefillProduct(Prepayment prepayment)
    {
        name = prepayment.name;
        displayName = prepayment.displayName;
        description = prepayment.description;
        price = prepayment.price;
        currency_type = prepayment.currency_type;
        currency_count = prepayment.currency_count;
        channels = prepayment.channels;
        pic = prepayment.pic;
    }

    /// <summary>
    /// Shared registry read by the refill page, the name lookup and the iOS helpers. It starts
    /// empty, and the static helpers here only read it or set flags on its items.
    /// </summary>
    public static List<RefillProduct> totalList = new List<RefillProduct>();

    public string RealCurrencyCode
    {
        get
        {
            // A limit of 2 cuts at the first underscore only, so "ABC_x_y" yields "ABC". A name
            // without an underscore comes back whole.
            string[] subStrings = name.Split(new char[]{'_'},2);
            if( subStrings.Length>0)
            {
                return subStrings[0];
            }
            else
            {
                Debug.LogError("解析不出真实货币代号");
                return CURRENCY_CODE_RMB;
            }
        }
    }

    UIAtlas OriAtlas
    {
        get
        {
            return AtlasManager.itemAtlas;
        }
    }

    string OriSpriteName
    {
        get
        {
            return pic;
        }
    }

    public UIAtlas Atlas
    {
        get
        {
            if(OriAtlas==null || OriAtlas.GetSprite(OriSpriteName)==null)
            {
                return AtlasManager.itemAtlas;
            }
            else
            {
                return OriAtlas;
            }
        }
    }

    public string SpriteName
    {
        get
        {
            // Falls back to the default icon when the item atlas is missing or has no sprite named
            // by pic.
            if (OriAtlas == null || OriAtlas.GetSprite(OriSpriteName) == null)
            {
                return "goodsicon-default";
            }
            else
            {
                return OriSpriteName;
            }
        }
    }

    public string iOSProductID
    {
        get
        {
            // The iOS product ID is the product name under a fixed prefix.
            return string.Format("com.calvalin.guandan.{0}", name);
        }
    }

    public string WiyunProductID
    {
        get
        {
            // Both IDs come from markers in the description, not from the name; see the lookup
            // methods below.
            return GetWiyunProductIDByDescription(description);
        }
    }
    
	public string LiantongProductID
    {
        get
        {
            return GetLiantongProductIDByDescription(description);
        }
    }

    public static string AlliOSProductIDString
    {
        get
        {
            // Joins the iOS IDs of the products in list order with commas, so two products give
            // "prefix.a,prefix.b". An empty totalList gives an empty string.
            List<string> slist = new List<string>();
            foreach(RefillProduct p in totalList)
            {
                if(!string.IsNullOrEmpty(p.iOSProductID))
                {
                    slist.Add(p.iOSProductID);
                }
            }
            return string.Join(",",slist.ToArray());
        }
    }
    /// <summary>
    /// Flags each product whose iOS ID appears in validiOSProductIDs, and the inner loop stops at
    /// the first match. Products not in the list keep their current flag.
    /// </summary>
    public static void SetiOSGoodsValidation(List<string> validiOSProductIDs)
    {
        foreach (RefillProduct p in totalList)
        {
            if (!string.IsNullOrEmpty(p.iOSProductID))
            {
                foreach (string validiOSProductID in validiOSProductIDs)
                {
                    if (validiOSProductID == p.iOSProductID)
                    {
                        p.isValidInAppStore=true;
                        break;
                    }
                }
            }
        }
    }

    public bool IsCard
    {
        get
        {
            return true;
        }
    }

    public bool IsSupportedNow
    {
        get
        {
            // Decides on the first channel that resolves to a PayChannel available on this
            // platform, and later channels are not checked. If that channel's ID is 3, the result
            // is isValidInAppStore; otherwise it is true. With no such channel, the product is
            // unsupported.
            foreach (int channelID in channels)
            {
                PayChannel channel = PayChannel.GetPayChannelByID(channelID);
                if (channel != null && channel.IsAvailableForThisPlatform)
                {
                    if(channelID == 3)
                    {
                        return isValidInAppStore;
                    }
                    
                    return true;
                }
            }
            return false;
        }
    }

    public string ProductName
    {
        get
        {
            return name;
        }
    }

    public string DisplayName
    {
        get
        {
            return displayName==null?string.Empty:displayName;
        }
    }

    public string Description
    {
        get
        {
            return description==null?string.Empty:description;
        }
    }

    /// <summary>
    /// These IProduct values describe each refill item as a single, indivisible unit, and both unit
    /// labels are the same text.
    /// </summary>
    public int MinAmount
    {
        get 
        { 
            return 1;
        }
    }

    public int UnitCount
    {
        get
        {
            return 1;
        }
    }

    public int BaseUnitSize
    {
        get
        {
            return 1;
        }
    }

    public string BasicUnitString
    {
        get
        {
            return "件";
        }
    }

    public string UnitString
    {
        get
        {
            return "件";
        }
    }

    /// <summary>
    /// Returns the ID for the first "(n)" marker found, checked in the order 1, 3, 6, 10. Any other
    /// description gives null.
    /// </summary>
    public static string GetYidongProductIDByDescription(string description)
    {
        if (description.Contains("(1)"))
        {
            return "000066825001";
        }
        if (description.Contains("(3)"))
        {
            return "000066825003";
        }
        if (description.Contains("(6)"))
        {
            return "000066825006";
        }
        if (description.Contains("(10)"))
        {
            return "000066825010";
        } 
        return null;
    }
    
    /// <summary>
    /// Maps a "[n]" marker for n from 1 to 12 to a three-digit ID, so "Gold [7]" gives "007". The
    /// closing bracket keeps "[1]" from matching inside "[10]". If several markers appear, the
    /// lowest number wins because it is checked first. No marker gives null.
    /// </summary>
    public static string GetWiyunProductIDByDescription(string description)
    {
        if (description.Contains("[1]"))
        {
            return "001";
        }
        if (description.Contains("[2]"))
        {
            return "002";
        }
        if (description.Contains("[3]"))
        {
            return "003";
        }
        if (description.Contains("[4]"))
        {
            return "004";
        }
        if (description.Contains("[5]"))
        {
            return "005";
        }
        if (description.Contains("[6]"))
        {
            return "006";
        }
        if (description.Contains("[7]"))
        {
            return "007";
        }
        if (description.Contains("[8]"))
        {
            return "008";
        }
        if (description.Contains("[9]"))
        {
            return "009";
        }
        if (description.Contains("[10]"))
        {
            return "010";
        }
		if (description.Contains("[11]"))
        {
            return "011";
        }
		if (description.Contains("[12]"))
        {
            return "012";
        }
        return null;
    }

    /// <summary>
    /// Same scheme as the Wiyun lookup but with braces: "{12}" gives "012", and no marker gives
    /// null.
    /// </summary>
    public static string GetLiantongProductIDByDescription(string description)
    {
        if (description.Contains("{1}"))
        {
            return "001";
        }
        if (description.Contains("{2}"))
        {
            return "002";
        }
        if (description.Contains("{3}"))
        {
            return "003";
        }
        if (description.Contains("{4}"))
        {
            return "004";
        }
        if (description.Contains("{5}"))
        {
            return "005";
        }
        if (description.Contains("{6}"))
        {
            return "006";
        }
        if (description.Contains("{7}"))
        {
            return "007";
        }
        if (description.Contains("{8}"))
        {
            return "008";
        }
        if (description.Contains("{9}"))
        {
            return "009";
        }
        if (description.Contains("{10}"))
        {
            return "010";
        }
		if (description.Contains("{11}"))
        {
            return "011";
        }
		if (description.Contains("{12}"))
        {
            return "012";
        }
        return null;
    }
	
    /// <summary>
    /// Linear search by exact name that returns the first match in totalList, or null.
    /// </summary>
    public static RefillProduct GetProductByName(string ProdName)
    {
        foreach (RefillProduct product in totalList)
        {
            if (product.name == ProdName)
            {
                return product;
            }
        }
        return null;
    }
}
