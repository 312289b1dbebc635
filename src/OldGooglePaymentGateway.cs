/*
 * Wraps the GoogleIAB plugin as a plain object in which each request takes its own success and
 * failure callbacks. Each request kind (initialization, inventory query, purchase, consumption)
 * keeps one pair of callback fields. A request stores its pair before calling the plugin, and the
 * matching manager event handler later invokes it if it is set. Initialize must run first because
 * it subscribes the handlers; Destory removes them and unbinds the service.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldGooglePaymentGateway 
{
	
	/// <summary>
	/// Each pair is overwritten by the next request of the same kind, so if two requests are in
	/// flight, both results reach the later caller's callbacks.
	/// </summary>
	private System.Action billingSupportedCallback;
	private System.Action<string> billingNotSupportedCallback;
	
	private System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededCallback;
	private System.Action<string> queryInventoryFailedCallback;
	
	private System.Action<GooglePurchase> purchaseSucceededCallback;
	private System.Action<string> purchaseFailedCallback;
	
	private System.Action<GooglePurchase> consumePurchaseSucceededCallback;
	private System.Action<string> consumePurchaseFailedCallback;
	
	/// <summary>
	/// The class is not a MonoBehaviour, so Unity never calls this method or OnDisable; they run
	/// only through Initialize and Destory.
	/// </summary>
	void OnEnable()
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
 
 
    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent 			-= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent 		-= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent 	-= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent 		-= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent 		-= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent 			-= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent 	-= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent 	-= consumePurchaseFailedEvent;
    }
	
	public void Initialize( string key, System.Action succeededAction, System.Action<string> failedAction )
	{
		// Handlers are attached before init so the billing result is not missed. Each call adds
		// another subscription, so a second Initialize without Destory makes every event reach the
		// callbacks twice.
		OnEnable();
		
		this.billingSupportedCallback = succeededAction;
		this.billingNotSupportedCallback = failedAction;
		GoogleIAB.init(key);
	}
	
	public void QueryInventory( string[] skus, System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeededAction, System.Action<string> failedAction )
	{
		this.queryInventorySucceededCallback = succeededAction;
		this.queryInventoryFailedCallback = failedAction;
		GoogleIAB.queryInventory(skus);
	}
	
	/// <summary>
	/// These callbacks report only the purchase. Consuming the bought product is a separate
	/// ConsumePurchase call.
	/// </summary>
	public void Purchase( string productId, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.purchaseSucceededCallback = succeededAction;
		this.purchaseFailedCallback = failedAction;
		GoogleIAB.purchaseProduct(productId);
	}
	
	/// <summary>
	/// Same as the plain overload, but it also passes a developer payload string to the plugin.
	/// </summary>
	public void Purchase( string productId, string developerPayload, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.purchaseSucceededCallback = succeededAction;
		this.purchaseFailedCallback = failedAction;
		GoogleIAB.purchaseProduct(productId, developerPayload);
	}
	
	public void ConsumePurchase( string productId, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.consumePurchaseSucceededCallback = succeededAction;
		this.consumePurchaseFailedCallback = failedAction;
		GoogleIAB.consumeProduct(productId);
	}
	
	/// <summary>
	/// Only the purchase's productId is sent, so this ends in the same plugin call as the string
	/// overload.
	/// </summary>
	public void ConsumePurchase( GooglePurchase purchase, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.consumePurchaseSucceededCallback = succeededAction;
		this.consumePurchaseFailedCallback = failedAction;
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	/// <summary>
	/// One callback pair covers the whole batch.
	/// </summary>
	public void ConsumePurchases( string[] productIds, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.consumePurchaseSucceededCallback = succeededAction;
		this.consumePurchaseFailedCallback = failedAction;
		GoogleIAB.consumeProducts(productIds);
	}
	
	/// <summary>
	/// Extracts the product ids in order; for example, purchases for a and b give {a, b}. An empty
	/// list sends an empty array.
	/// </summary>
	public void ConsumePurchases( List<GooglePurchase> purchases, System.Action<GooglePurchase> succeededAction, System.Action<string> failedAction )
	{
		this.consumePurchaseSucceededCallback = succeededAction;
		this.consumePurchaseFailedCallback = failedAction;
		string[] ids = new string[purchases.Count];
		for (int i = 0; i < purchases.Count; i++) {
			ids[i] = purchases[i].productId;
		}
		GoogleIAB.consumeProducts(ids);
	} 
	
	/// <summary>
	/// Relies on Initialize's subscriptions; it removes them and releases the billing service.
	/// </summary>
	public void Destory()
	{
		OnDisable();
		GoogleIAB.unbindService();
	}
	
	private void billingSupportedEvent()
	{
		// The null checks let callers pass null for outcomes they ignore, and keep events that
		// arrive before any request from throwing.
		if ( billingSupportedCallback != null ) billingSupportedCallback();
	}
	
	private void billingNotSupportedEvent( string error )
	{
		if ( billingNotSupportedCallback != null ) billingNotSupportedCallback(error);
	}
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		if ( queryInventorySucceededCallback != null ) queryInventorySucceededCallback(purchases, skus);
	}
	
	private void queryInventoryFailedEvent( string error )
	{
		if ( queryInventoryFailedCallback != null ) queryInventoryFailedCallback(error);
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if ( purchaseSucceededCallback != null ) purchaseSucceededCallback(purchase);
	}
	
	private void purchaseFailedEvent( string error )
	{
		if ( purchaseFailedCallback != null ) purchaseFailedCallback(error);
	}
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		if ( consumePurchaseSucceededCallback != null ) consumePurchaseSucceededCallback(purchase);
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		if ( consumePurchaseFailedCallback != null ) consumePurchaseFailedCallback(error);
	}
}
