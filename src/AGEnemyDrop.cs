/// <summary>
/// The drop table of enemies.
/// </summary>
public class AGEnemyDrop
{
    public int drop;
    public int proc_id;
    public int check_min;
    public int all_item_expected_val;
    public int all_parts_expected_val;
    public AGItemData[] item_list;
    public AGPartsData[] parts_list;
}
