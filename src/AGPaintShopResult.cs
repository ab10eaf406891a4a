/// <summary>
/// Reply of Custom.PaintShop.
/// </summary>
public class AGPaintShopResult
{
    public AGParts[] parts_list;
    public AGUserAdministration user_admin;
}
