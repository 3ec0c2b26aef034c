using System.Collections.Generic;
using Proto.Model;
using UnityEngine;
using Xunit;

/// <summary>Issue 10: the store, the buy panel, refill and recharge, the lobby's tips and daily goods.</summary>
public class StoreTests : SceneTest
{
	static RefillProduct Product(string name, string description, params int[] channels)
	{
		Prepayment p = new Prepayment { name = name, displayName = name, description = description, price = 1000, currency_type = CurrencyType.C_CASH, currency_count = 10000 };
		p.channels.AddRange(channels);
		return new RefillProduct(p);
	}

	[Fact]
	public void ProductIdsComeFromTheNameAndTheDescriptionTags()
	{
		RefillProduct six = Product("RMB_6", "六元[3]{12}(6)"), ten = Product("USD_10_a", "[10]{10}(10)"), bare = Product("gold", "");
		Assert.Equal("com.calvalin.guandan.RMB_6", six.iOSProductID);
		Assert.Equal(new[] { "003", "012", "000066825006" }, new[] { six.WiyunProductID, six.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(six.description) });
		Assert.Equal(new[] { "010", "010", "000066825010" }, new[] { ten.WiyunProductID, ten.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(ten.description) });
		Assert.Equal(new string[] { null, null, null }, new[] { bare.WiyunProductID, bare.LiantongProductID, RefillProduct.GetYidongProductIDByDescription(bare.description) });
		Assert.Equal(new[] { "RMB", "USD", "gold" }, new[] { six.RealCurrencyCode, ten.RealCurrencyCode, bare.RealCurrencyCode });

		RefillProduct.totalList.Clear();
		Assert.Equal("", RefillProduct.AlliOSProductIDString);
		RefillProduct.totalList.AddRange(new[] { six, ten, bare });
		Assert.Equal("com.calvalin.guandan.RMB_6,com.calvalin.guandan.USD_10_a,com.calvalin.guandan.gold", RefillProduct.AlliOSProductIDString);
		Assert.Same(ten, RefillProduct.GetProductByName("USD_10_a"));
		Assert.Null(RefillProduct.GetProductByName("USD"));
	}

	[Fact]
	public void OnlyTheFirstUsableChannelDecidesAndAppleMustKnowTheProduct()
	{
		new GameObject("AnalysisManager").AddComponent<AnalysisManager>().saleChannel = AnalysisManager.SaleChannelName.AppStore;
		Application.platform = RuntimePlatform.IPhonePlayer;
		PayChannel.ResetPayChannels(new List<PayChannel> { new PayChannel { pay_channel_id = PayChannel.CHANNEL_WEB_ALIPAY }, new PayChannel { pay_channel_id = PayChannel.CHANNEL_IOS_IAP } });
		// Web Alipay is off on the App Store build, channel 9 is unknown: Apple's channel decides.
		RefillProduct apple = Product("RMB_6", "", 9, PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP), other = Product("RMB_30", "", PayChannel.CHANNEL_IOS_IAP);
		RefillProduct.totalList.Clear();
		RefillProduct.totalList.AddRange(new[] { apple, other });
		Assert.False(apple.IsSupportedNow);
		RefillProduct.SetiOSGoodsValidation(new List<string> { "com.calvalin.guandan.RMB_6" });
		Assert.True(apple.IsSupportedNow);
		Assert.False(other.IsSupportedNow);
		Assert.False(Product("none", "").IsSupportedNow);

		// Elsewhere web Alipay comes first and answers alone; the flag no longer counts.
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		Assert.True(Product("web", "", PayChannel.CHANNEL_WEB_ALIPAY, PayChannel.CHANNEL_IOS_IAP).IsSupportedNow);
	}
}
