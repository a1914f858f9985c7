/*
 * Buys the assigned product through the shared IAPManager instance when clicked.
 */
using UnityEngine;

public class UIButtonPurchase : MonoBehaviour 
{
	public IAPManagerProduct product;

	void OnClick()
	{
		IAPManager.instance.PurchaseProduct(this.product);
	}
}
