/// <summary>
/// Reply of Shop.PurchaseItem and Shop.SellItem.
/// </summary>
public class AGShopItemResult
{
    public AGItem[] item_list;
    public AGUserAdministration user_admin;
}
