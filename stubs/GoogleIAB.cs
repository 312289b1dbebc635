// Stand-in for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Billing is supported and nothing is owned at first; every purchase is answered
// unpaid unless a test's own call to SetPaying(true) made the store pay; a paid product is owned
// until consumed. The answers come on a later frame, as the store's do.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB {
	private static bool paying;
	private static bool bound;
	private static readonly List<string> owned = new List<string>();

	// For tests only: whether the store answers purchases as paid.
	public static void SetPaying(bool pay) {
		paying = pay;
	}

	public static void init(string publicKey) {
		bound = true;
		Answer(() => GoogleIABManager.BillingSupported());
	}

	public static void queryInventory(string[] skus) {
		List<GooglePurchase> purchases = owned.Where(skus.Contains).Select(id => new GooglePurchase { productId = id }).ToList();
		List<GoogleSkuInfo> infos = skus.Select(id => new GoogleSkuInfo()).ToList();
		Answer(() => GoogleIABManager.QueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string productId) {
		purchaseProduct(productId, "");
	}

	public static void purchaseProduct(string productId, string developerPayload) {
		Answer(() => {
			if (paying) {
				owned.Add(productId);
				GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = productId });
			} else {
				GoogleIABManager.PurchaseFailed("unpaid: " + productId);
			}
		});
	}

	public static void consumeProduct(string productId) {
		Answer(() => {
			if (owned.Remove(productId)) {
				GoogleIABManager.ConsumePurchaseSucceeded(new GooglePurchase { productId = productId });
			} else {
				GoogleIABManager.ConsumePurchaseFailed("not owned: " + productId);
			}
		});
	}

	public static void consumeProducts(string[] productIds) {
		foreach (string id in productIds) {
			consumeProduct(id);
		}
	}

	public static void unbindService() {
		bound = false;
	}

	internal static void Reset() {
		paying = false;
		bound = false;
		owned.Clear();
		GoogleIABManager.Reset();
	}

	private static void Answer(System.Action answer) {
		Host.Post(() => { if (bound) answer(); });
	}
}

public class GoogleIABManager {
	public static event System.Action billingSupportedEvent;
	public static event System.Action<string> billingNotSupportedEvent;
	public static event System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event System.Action<string> queryInventoryFailedEvent;
	public static event System.Action<GooglePurchase> purchaseSucceededEvent;
	public static event System.Action<string> purchaseFailedEvent;
	public static event System.Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event System.Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

	internal static void Reset() {
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}

public class GooglePurchase {
	public string productId;
}

public class GoogleSkuInfo {
}
