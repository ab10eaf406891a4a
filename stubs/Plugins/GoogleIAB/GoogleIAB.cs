// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB): there is no store here, so it
// answers unpaid. The inventory it reports holds no purchases and lists only the SKUs asked for, and
// a purchase fails as a purchase the user cancelled would. Only a test's own call (payNextPurchase)
// can make the next purchase succeed.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo ("Game.Tests")]

public static class GoogleIAB
{
	const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;

	static GooglePurchase paidPurchase;
	static readonly List<GooglePurchase> owned = new List<GooglePurchase> ();

	/// <summary>For tests only: the next purchaseProduct succeeds with this purchase.</summary>
	internal static void payNextPurchase (GooglePurchase purchase)
	{
		paidPurchase = purchase;
	}

	/// <summary>The store's products as its console lists them: price in yen (the server's res/server/iab.json sells the same).</summary>
	static readonly Dictionary<string, long> prices = new Dictionary<string, long> { { "coin_10", 120 }, { "coin_60", 600 } };

	/// <summary>The billing service is there; the store knows the SKUs' ids and the prices it lists for its products.</summary>
	public static void queryInventory (string[] skus)
	{
		var skuList = new List<GoogleSkuInfo> ();
		foreach (string sku in skus) {
			long yen;
			prices.TryGetValue (sku, out yen);
			skuList.Add (new GoogleSkuInfo { productId = sku, title = sku, price = "¥" + yen, priceAmountMicros = yen * 1000000 });
		}
		if (GoogleIABManager.billingSupportedEvent != null) {
			GoogleIABManager.billingSupportedEvent ();
		}
		if (GoogleIABManager.queryInventorySucceededEvent != null) {
			GoogleIABManager.queryInventorySucceededEvent (new List<GooglePurchase> (), skuList);
		}
	}

	public static void purchaseProduct (string sku)
	{
		GooglePurchase purchase = paidPurchase;
		paidPurchase = null;
		if (purchase == null) {
			if (GoogleIABManager.purchaseFailedEvent != null) {
				GoogleIABManager.purchaseFailedEvent ("User canceled.", BILLING_RESPONSE_RESULT_USER_CANCELED);
			}
			return;
		}
		owned.Add (purchase);
		if (GoogleIABManager.purchaseSucceededEvent != null) {
			GoogleIABManager.purchaseSucceededEvent (purchase);
		}
	}

	public static void consumeProduct (string sku)
	{
		GooglePurchase purchase = owned.Find (p => p.productId == sku);
		if (purchase == null) {
			if (GoogleIABManager.consumePurchaseFailedEvent != null) {
				GoogleIABManager.consumePurchaseFailedEvent ("Item not owned");
			}
			return;
		}
		owned.Remove (purchase);
		if (GoogleIABManager.consumePurchaseSucceededEvent != null) {
			GoogleIABManager.consumePurchaseSucceededEvent (purchase);
		}
	}

	public static void unbindService ()
	{
	}
}
