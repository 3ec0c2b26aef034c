/*
 * Panel for converting one thing into another, named by a product string. Load opens it from the
 * ForegroundUI prefab when no instance exists and then refreshes it, so calling Load while the
 * panel is open only swaps the product.
 */
using UnityEngine;

/// <summary>
/// 兑换面板（临时单例 Panel）：把一种东西换成另一种，例如普通用户换成 VIP。
/// Load 打开它并告诉它换什么。
/// </summary>
public class ExchangePanel : BaseTempSingletonPanel
{
	/// <summary>
	/// 普通用户换 VIP（踢人被拒时的“购买VIP”）。
	/// </summary>
	public const string Common2VipExchangeProduct = "Common2Vip";

	private static ExchangePanel instance;
	public static ExchangePanel Instance
	{
		get { return instance; }
		private set
		{
			if (instance != null && value != null)
			{
				Debug.LogError("more than 1 ExchangePanel instance now!");
			}
			instance = value;
		}
	}

	public UILabel lblProductName;
	/// <summary>
	/// 要兑换的东西（Common2VipExchangeProduct 或一件商品的名字）。
	/// </summary>
	public string product;

	void Awake()
	{
		Instance = this;
	}

	protected override void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		base.OnDestroy();
	}

	/// <summary>
	/// 已经开着时只换成新的东西。
	/// </summary>
	public static void Load(string product)
	{
		if (!Instance)
		{
			// Instantiating the prefab runs Awake, which sets Instance before Refresh is called on
			// the next line.
			ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.exchangePanelPrefab);
		}
		Instance.Refresh(product);
	}

	public void Refresh(string product)
	{
		this.product = product;
		Commodity com = Commodity.GetCommodityByName(product);
		// Label priority: a known commodity's display name first, then "VIP" for the Common2Vip
		// product, otherwise the raw product string.
		lblProductName.text = com != null ? com.DisplayName : (product == Common2VipExchangeProduct ? "VIP" : product);
	}
}
