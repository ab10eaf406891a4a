/// <summary>
/// Log: a drop draw.
/// </summary>
public class AGEnemyDropRoll
{
    public int quest_map_mass_id;
    public int drop_type;
    public int se_idx;
}
