/// <summary>
/// Reply of PresentCodeInput.
/// </summary>
public class AGPresentCodeResult
{
    public AGInviteCodeItem[] get_item_list;
    public AGPresent[] present;
}
