/// <summary>
/// Log: an enemy's drop.
/// </summary>
public class AGEnemyDropResult
{
    public int quest_map_mass_id;
    public int item_id;
    public int item_count;
    public int limit_break;
}
