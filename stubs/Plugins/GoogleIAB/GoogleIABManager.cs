// Stand-in for Prime31's GoogleIABManager: the billing plug-in's events, raised by the GoogleIAB
// stand-in.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	/// <summary>
	/// Plain delegate fields, not Prime31's static events, so any code can assign or raise them.
	/// </summary>
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}
