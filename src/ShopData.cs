/// <summary>
/// Pairs two private 16-bit unsigned values, with no methods to read them.
/// </summary>
internal class ShopData
{
	private ushort itemId;
	private ushort price;
}
