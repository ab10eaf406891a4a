/// <summary>
/// Reply of Map.Result.
/// </summary>
public class AGMapResult
{
    public AGUserAdministration user_admin;
    public AGParts[] parts_list;
    public AGItem[] item_list;
    public AGCard[] user_card;
}
