// Stand-in for the Google Play billing plug-in: billing is supported, nothing is paid for (purchases
// fail as "unpaid") and nothing is owned unless the host marks it; events fire synchronously and each
// call prints one "[Billing]" line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void OnBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void OnInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
}

public static class GoogleIAB
{
	internal static List<string> owned = new List<string>();

	// Host surface (tests only): marks a product as owned by the player.
	public static void SetOwned(string productId)
	{
		if (!owned.Contains(productId)) owned.Add(productId);
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string id in owned)
			purchases.Add(new GooglePurchase { productId = id, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string id in skus)
			infos.Add(new GoogleSkuInfo { productId = id, title = id, price = "$0.99" });
		Debug.Log("[Billing] inventory: " + infos.Count + " product(s), " + purchases.Count + " owned");
		GoogleIABManager.OnInventory(purchases, infos);
	}
}

public static class IAP
{
	public static void init(string androidPublicKey)
	{
		Debug.Log("[Billing] billing started");
		GoogleIABManager.OnBillingSupported();
	}

	static void Purchase(string productId, Action<bool, string> completionHandler)
	{
		Debug.Log("[Billing] purchase of " + productId + " not completed: unpaid");
		if (completionHandler != null) completionHandler(false, "unpaid");
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Purchase(productId, completionHandler);
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Purchase(productId, completionHandler);
	}

	// Calls back once per owned product.
	public static void restoreCompletedTransactions(Action<string> completionHandler)
	{
		Debug.Log("[Billing] restored " + GoogleIAB.owned.Count + " product(s)");
		foreach (string id in GoogleIAB.owned.ToArray())
			if (completionHandler != null) completionHandler(id);
	}
}
