/*
 * Keeps the list of purchasable products and routes store results back to them by product id.
 * Start initialises IAP with the license key. When the Google billing event reports support,
 * inventory is queried for every listed id, and owned non-consumables are granted again from the
 * result. A purchase uses the consumable or non-consumable call according to the product's flag,
 * and every success, including restores, ends in that product's OnPurchaseSucceeded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0414

public class IAPManager : Manager<IAPManager> 
{
	public string licenseKey = "Replace Me";

	public List<IAPManagerProduct> products;

	void Start()
	{
		IAP.init(this.licenseKey);
	}

	/// <summary>
	/// Handlers are attached while the component is enabled and removed in OnDisable, so events
	/// raised while it is disabled are not handled.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += OnBillingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= OnBillingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
	}
	
	void OnBillingSupportedEvent()
	{
		this.RequestProductData();
	}

	void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if(Debug.isDebugBuild)
		{
			Debug.Log( string.Format( "IAPManager: QueryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
			Prime31.Utils.logObject( purchases );
			Prime31.Utils.logObject( skus );
		}

		foreach(GooglePurchase product in purchases)
		{
			// Only items in the Purchased state count. Consumables in the result are not granted
			// again, and neither are ids missing from the list.
			if(product.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				IAPManagerProduct targetProduct = this.GetProductById(product.productId);
				if(targetProduct != null && targetProduct.isNonConsumable)
				{
					targetProduct.OnPurchaseSucceeded();
				}
			}	
		}		
	}

	public List<string> ProductIds()
	{
		List<string> productIds = new List<string>();
		
		foreach(IAPManagerProduct product in this.products)
		{
			productIds.Add(product.productId);
		}	
		
		return productIds;
	}

	/// <summary>
	/// Linear search: with duplicate ids the first listed product wins, and an unknown id gives
	/// null.
	/// </summary>
	public IAPManagerProduct GetProductById(string id)
	{
		foreach(IAPManagerProduct product in this.products)
		{
			if(product.productId == id)
			{
				return product;
			}
		}		

		return null;
	}

	public void RequestProductData()
	{
		string[] productIdentifiers = this.ProductIds().ToArray();
		GoogleIAB.queryInventory(productIdentifiers);
	}

	public void RestoreCompletedTransactions()
	{
		IAP.restoreCompletedTransactions(
			delegate(string productId)
			{
				this.PurchaseSucceededEvent(productId);

				if(Debug.isDebugBuild)
				{
					Debug.Log("IAPManager: Restored purchased product: " + productId);
				}
			}
		);
	}	

	/// <summary>
	/// Unknown ids are ignored without any report.
	/// </summary>
	private void PurchaseSucceededEvent(string productId)
	{
		IAPManagerProduct product = this.GetProductById(productId);
		if(product != null)
		{
			product.OnPurchaseSucceeded();
		}
	}	

	public void PurchaseProduct(IAPManagerProduct product)
	{
		// The product's own flag alone decides which store call is used.
		if(product.isNonConsumable)
		{
			this.PurchaseNonConsumableProduct(product.productId);
		}		
		else
		{
			this.PurchaseConsumableProduct(product.productId);
		}
	}

	private void PurchaseConsumableProduct(string productId)
	{
		IAP.purchaseConsumableProduct(productId, 
			delegate(bool didSucceed, string error)
			{
				if(didSucceed)
				{
					this.PurchaseSucceededEvent(productId);
				}

				if(Debug.isDebugBuild)
				{
					Debug.Log("IAPManager: Purchasing product " + productId);
					Debug.Log("IAPManager: Result: " + didSucceed);
				}			
			}
		);		
	}	

	private void PurchaseNonConsumableProduct(string productId)
	{
		IAP.purchaseNonconsumableProduct(productId, 
			delegate(bool didSucceed, string error)
			{
				if(didSucceed)
				{
					this.PurchaseSucceededEvent(productId);
				}
				else
				{
					// A failed non-consumable purchase triggers an inventory query, whose handler
					// grants the item again if the store already lists it as purchased.
					this.RequestProductData();
				}

				if(Debug.isDebugBuild)
				{
					Debug.Log("IAPManager: Purchasing product " + productId);
					Debug.Log("IAPManager: Result: " + didSucceed);
				}			
			}
		);		
	}		
}
