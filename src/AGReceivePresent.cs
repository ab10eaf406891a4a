/// <summary>
/// Reply of ReceivePresent.
/// </summary>
public class AGReceivePresent
{
    public AGItem[] item_list;
    public AGParts[] parts_list;
    public AGPresent[] present;
    public AGUserAdministration user_admin;
    public AGCard[] user_card;
}
