/*
 * Keeps the sale channel of this build in one MonoBehaviour reached through Instance; Awake
 * registers it and OnDestroy unregisters it.
 */
using UnityEngine;

/// <summary>
/// 统计用：记着这个安装包的发行渠道（在场景里设置）。支付渠道、商店评星等按渠道开关。
/// </summary>
public class AnalysisManager : MonoBehaviour
{
	/// <summary>
	/// 发行渠道
	/// </summary>
	public enum SaleChannelName
	{
		AppStore,	// 苹果商店
		Baoruan,	// 宝软
		Dianxin,	// 电信
		Liantong,	// 联通
		Suqian,		// 宿迁
		Wiyun,		// 微云
	}

	public SaleChannelName saleChannel;

	private static AnalysisManager instance;
	public static AnalysisManager Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			// A second instance is logged but still replaces the first.
			if (instance != null)
			{
				Debug.LogError("more than 1 AnalysisManager instance now!");
			}
			instance = value;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		// Only the current instance clears the field, so destroying an older one leaves the newer
		// one registered.
		if (instance == this)
		{
			instance = null;
		}
	}
}
