/// <summary>
/// Reply of Custom.Metallurgy.
/// </summary>
public class AGMetallurgyResult
{
    public AGUserAdministration user_admin;
    public AGItem[] item_list;
    public AGParts[] parts_list;
    public int[] result_list;
}
