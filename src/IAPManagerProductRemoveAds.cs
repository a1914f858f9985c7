using UnityEngine;

/// <summary>
/// The remove-ads product: once bought, restored or found owned in the inventory, ads are removed.
/// </summary>
public class IAPManagerProductRemoveAds : IAPManagerProduct
{
	public override void OnPurchaseSucceeded()
	{
		Manager<AdManager>.instance.SetAdsRemoved(true);
	}
}
