/*
 * Base class for purchasable items: subclasses override the purchase hooks, and in the editor the
 * non-consumable flag follows the id.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IAPManagerProduct : MonoBehaviour 
{
	public bool isNonConsumable;
	public string productId = string.Empty;

	public virtual void OnPurchaseSucceeded()
	{
	}

	public virtual void OnPurchaseFailed()
	{
	}

	void Update()
	{
		// In the editor, edit mode included, any id containing "nonconsumable" forces the flag on;
		// nothing here turns it off again.
		if(Application.isEditor)
		{
			if(this.productId.Contains("nonconsumable"))
			{
				this.isNonConsumable = true;
			}
		}
	}
}
