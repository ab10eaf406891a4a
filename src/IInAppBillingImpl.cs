/// <summary>
/// Contract for a billing backend: setup and purchases run as enumerable sequences, and outcomes
/// are read afterwards.
/// </summary>
internal interface IInAppBillingImpl
{
	System.Collections.IEnumerable StartInitialize();

	void Terminate();

	bool IsInitialized { get; }

	System.Collections.IEnumerable StartBuy(int itemId);

	InAppBilling.BuyResult GetBuyResult();

	InAppBilling.ItemInfo[] GetItemInfo();

	IABError LastError { get; }
}
