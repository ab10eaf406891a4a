// Stand-in for Prime31's GooglePurchase: a purchase as the store reports it.
public class GooglePurchase
{
	public string productId;
	public string originalJson;
	public string signature;
}
