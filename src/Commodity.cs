/*
 * Wraps a server CCommodity with the values the store UI reads: a display name with a fallback, a
 * description, an icon from the item atlas, the unit text and the minimum amount. The constructor
 * copies every field. totalDict, keyed by cname, lets panels such as ExchangePanel and GoodsButton
 * turn a name back into its Commodity.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto.Model;

/// <summary>
/// 商城里的一件商品（道具）：服务器的 CCommodity，加上商城面板显示它要用的东西。
/// 全部商品在 totalDict 里，按名字（cname）查；游戏服务器的道具列表（SCommodityList）填它。
/// </summary>
public class Commodity : CCommodity, IProduct
{
	/// <summary>
	/// buy_mode 的值：SINGLE 一件一件按单位买（可装备的道具），MULTIPLE 按数量买（用一个少一个）。
	/// </summary>
	public class BuyMode
	{
		public const int SINGLE = 0;
		public const int MULTIPLE = 1;
	}

	public const string DEFAULT_SPRITE_NAME = "goodsicon-default";

	public static Dictionary<string, Commodity> totalDict = new Dictionary<string, Commodity>();

	/// <summary>
	/// 没有这个名字的商品时返回 null。
	/// </summary>
	public static Commodity GetCommodityByName(string name)
	{
		Commodity com;
		// The null check is needed because a Dictionary lookup throws on a null key. An unknown
		// name also gives null.
		if (name != null && totalDict.TryGetValue(name, out com))
		{
			return com;
		}
		return null;
	}

	public Commodity(CCommodity c)
	{
		cname = c.cname;
		type = c.type;
		has_display_name = c.has_display_name;
		display_name = c.display_name;
		price = c.price;
		buy_mode = c.buy_mode;
		has_description = c.has_description;
		description = c.description;
		hasMinAmount = c.hasMinAmount;
		minAmount = c.minAmount;
		hasTagID = c.hasTagID;
		tagID = c.tagID;
		has_currency_type = c.has_currency_type;
		currency_type = c.currency_type;
	}

	public string ProductName
	{
		get { return cname; }
	}

	/// <summary>
	/// 没有显示名时用商品名。
	/// </summary>
	public string DisplayName
	{
		// The fallback applies both when has_display_name is false and when display_name is empty.
		get { return has_display_name && !string.IsNullOrEmpty(display_name) ? display_name : cname; }
	}

	public string Description
	{
		get { return has_description ? description : string.Empty; }
	}

	public UIAtlas Atlas
	{
		get { return AtlasManager.itemAtlas; }
	}

	/// <summary>
	/// 物品图集里以商品名命名的图；图集里没有时用默认图标。
	/// </summary>
	public string SpriteName
	{
		get
		{
			UIAtlas atlas = Atlas;
			// This check keeps an icon showing for commodities without their own art. A missing
			// atlas also gives the default name.
			if (atlas == null || atlas.GetSprite(cname) == null)
			{
				return DEFAULT_SPRITE_NAME;
			}
			return cname;
		}
	}

	/// <summary>
	/// 卡片类道具（踢人卡、经验卡……），名字以 Card 结尾；卡片的图不缩小。
	/// </summary>
	public bool IsCard
	{
		get { return cname != null && cname.EndsWith("Card"); }
	}

	/// <summary>
	/// 在商城（背包）里就能用的：按数量买的卡片，用了改变的是自己的账户，所以用完要重新取用户信息。
	/// </summary>
	public bool CanUseInStore
	{
		// Both conditions must hold: the buy_mode is MULTIPLE and the name ends in Card. A card
		// bought in SINGLE mode is not usable here.
		get { return buy_mode == BuyMode.MULTIPLE && IsCard; }
	}

	/// <summary>
	/// 每次加减的数量（一个单位）。
	/// </summary>
	public int UnitCount
	{
		get { return 1; }
	}

	/// <summary>
	/// 一个单位有几件，发给服务器的数量是单位数乘它。
	/// </summary>
	public int BaseUnitSize
	{
		get { return 1; }
	}

	public string BasicUnitString
	{
		// With BaseUnitSize fixed at 1, this gives "1张" for cards and "1个" for everything else.
		get { return BaseUnitSize + (IsCard ? "张" : "个"); }
	}

	/// <summary>
	/// 最小兑换金额，服务器没给时是 1。
	/// </summary>
	public int MinAmount
	{
		// A server value of 0 is kept when hasMinAmount is set. The default of 1 applies only when
		// the flag is false.
		get { return hasMinAmount ? minAmount : 1; }
	}
}
