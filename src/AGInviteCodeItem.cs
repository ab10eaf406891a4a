/// <summary>
/// An item given for an invite or present code.
/// </summary>
public class AGInviteCodeItem
{
    public int get_item_list_id;
    public int get_item_num;
}
