/// <summary>
/// Reply of the Custom entry points that change a tank.
/// </summary>
public class AGCustomizeResult
{
    public AGUserAdministration user_admin;
    public AGItem[] item_list;
    public AGParts[] parts_list;
}
