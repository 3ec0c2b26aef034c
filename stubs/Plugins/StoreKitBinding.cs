// Stands in for the iOS billing plugin (StoreKitBinding: Apple's StoreKit in-app purchases).
// Nothing reaches Apple. A product data request answers, through productListReceivedEvent, with the
// requested ids that are valid; no id is valid until a test's own MarkProductValid call makes it so.
// Every purchase answers unpaid, through purchaseFailedEvent: no key, setting or call makes a
// purchase succeed.
using System;
using System.Collections.Generic;

public static class StoreKitBinding
{
	public const string UNPAID = "unpaid";

	/// <summary>The id list of each product data request, in order.</summary>
	public static readonly List<string> RequestedProductData = new List<string>();
	/// <summary>The product id of each purchase asked for, in order.</summary>
	public static readonly List<string> RequestedPurchases = new List<string>();

	static readonly List<string> validProductIds = new List<string>();

	/// <summary>Raised with the valid ids among those requested.</summary>
	public static event Action<List<string>> productListReceivedEvent;
	/// <summary>Raised with the reason a purchase did not go through (always UNPAID).</summary>
	public static event Action<string> purchaseFailedEvent;

	/// <summary>For a test only: Apple now knows this product.</summary>
	public static void MarkProductValid(string productIdentifier)
	{
		lock (validProductIds) validProductIds.Add(productIdentifier);
	}

	/// <summary>For a test only: forgets the valid products and the recorded requests.</summary>
	public static void Reset()
	{
		lock (validProductIds) validProductIds.Clear();
		RequestedProductData.Clear();
		RequestedPurchases.Clear();
	}

	/// <summary>productIdentifiers: comma-separated ids.</summary>
	public static void requestProductData(string productIdentifiers)
	{
		RequestedProductData.Add(productIdentifiers);
		List<string> valid = new List<string>();
		foreach (string id in productIdentifiers.Split(','))
		{
			lock (validProductIds)
			{
				if (id.Length > 0 && validProductIds.Contains(id)) valid.Add(id);
			}
		}
		if (productListReceivedEvent != null) productListReceivedEvent(valid);
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		RequestedPurchases.Add(productIdentifier);
		if (purchaseFailedEvent != null) purchaseFailedEvent(UNPAID);
	}
}
