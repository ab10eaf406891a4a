/// <summary>
/// Reply of the gacha entry points.
/// </summary>
public class AGGachaResult
{
    public int[] get_parts;
    public AGUserAdministration user_admin;
    public AGParts[] parts_list;
    public AGItem[] item_list;
}
