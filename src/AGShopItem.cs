/// <summary>
/// An item on sale in the shop.
/// </summary>
public class AGShopItem
{
    public int item_id;
    public int gold;
}
