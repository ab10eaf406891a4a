/// <summary>
/// Holds a private string, null by default, and four 16-bit values.
/// </summary>
internal class ShopDataIdx
{
	private string shopName;

	private ushort shopId;

	private ushort startIndex;

	private ushort itemCount;

	private ushort flags;

}
