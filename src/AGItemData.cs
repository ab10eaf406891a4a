/// <summary>
/// An item in a drop table.
/// </summary>
public class AGItemData
{
    public int item_id;
    public int num;
    public int expected_val;
    public int proc_id;
}
