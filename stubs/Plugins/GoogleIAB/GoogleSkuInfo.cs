// Stand-in for Prime31's GoogleSkuInfo: a product as the store lists it.
public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public long priceAmountMicros;
}
