/// <summary>
/// A part in a drop table.
/// </summary>
public class AGPartsData
{
    public int item_id;
    public int expected_val;
}
