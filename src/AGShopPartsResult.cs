/// <summary>
/// Reply of Shop.SellParts.
/// </summary>
public class AGShopPartsResult
{
    public AGParts[] parts_list;
    public AGUserAdministration user_admin;
}
