/// <summary>
/// Log: enemies destroyed.
/// </summary>
public class AGEnemyDestroy
{
    public int quest_map_mass_id;
    public int monster_id;
    public int kira;
    public int battle_count;
    public int destroy_count;
}
