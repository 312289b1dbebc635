/*
 * Drives Google in-app billing through the GoogleIAB plugin and reduces each flow to one bool
 * callback. Initialize subscribes to the manager's events and starts billing; once billing is
 * supported it queries the inventory for the known SKUs and consumes any owned products before
 * reporting success. Purchase buys a product and then consumes it, reporting true only after
 * consumption succeeds. Every failure event reports false.
 */
using UnityEngine;
using System.Collections.Generic;

public class GooglePaymentGateway : IPaymentGateway {
	
	private string key;
	private string[] skus;
	
	/// <summary>
	/// All flows share one callback. Purchase overwrites the one from Initialize, so any later
	/// billing event reports to whichever caller set it last.
	/// </summary>
	private System.Action<bool> callback;
	
	public GooglePaymentGateway (string key, string[] skus)
	{
		this.key = key;
		this.skus = skus;
	}
	
	public void Initialize (System.Action<bool> callback)
	{
		this.callback = callback;
		
		// Handlers are subscribed before init, so the billing-supported event cannot arrive with
		// no handler attached.
		OnEnable();
		GoogleIAB.init(key);
	}

	public void Purchase (string productId, System.Action<bool> callback)
	{
		this.callback = callback;
		GoogleIAB.purchaseProduct(productId);
	}
	
	public void VerifyPurchase (string item, System.Action<bool> callback)
	{
	}
	
	/// <summary>
	/// Undoes Initialize's subscriptions and unbinds the billing service.
	/// </summary>
	public void Destroy()
	{
		OnDisable();
		GoogleIAB.unbindService();
	}
	
	private void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent 			+= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 		+= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent 	+= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		+= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent 		+= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent 			+= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent 	+= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 	+= consumePurchaseFailedEvent;
	}
	
	private void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent 			-= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 		-= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent 	-= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 		-= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent 		-= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent 			-= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent 	-= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 	-= consumePurchaseFailedEvent;
	}
	
	private void billingSupportedEvent()
	{
		GoogleIAB.queryInventory(skus);
	}
	
	private void billingNotSupportedEvent( string error )
	{
		callback(false);
	}
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// Owned products are consumed first, and success then arrives through
		// consumePurchaseSucceededEvent. With nothing owned, initialization reports true at once.
		if ( purchases.Count > 0 ) {
			string[] ids = new string[purchases.Count];
			for (int i = 0; i < purchases.Count; i++) {
				ids[i] = purchases[i].productId;
			}
			GoogleIAB.consumeProducts(ids);
		} else {
			callback(true);
		}
	}
	
	private void queryInventoryFailedEvent( string error )
	{
		callback(false);
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	private void purchaseFailedEvent( string error )
	{
		callback(false);
	}
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		callback(true);
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		callback(false);
	}
}
