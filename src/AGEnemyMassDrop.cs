/// <summary>
/// The drop table of the enemies of one square.
/// </summary>
public class AGEnemyMassDrop
{
    public int quest_map_mass_id;
    public AGEnemyDrop drop;
}
