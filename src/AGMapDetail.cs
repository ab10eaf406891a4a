/// <summary>
/// The server's draw for a map: seeds, drops and events per square.
/// </summary>
public class AGMapDetail
{
    public int se;
    public int fever;
    public int[] boss_change_mass;
    public int[] lucky_mass;
    public AGFinderMass[] find_mass;
    public AGMassDrop[] mass_drop_list;
    public AGMassInfo[] mass_info;
    public AGDropEvent[] drop_event;
    public AGEnemyDrop enemy_drop;
    public AGEnemyDrop enemy_abiotic_drop;
    public AGEnemyDrop boss_drop;
    public AGEnemyMassDrop[] enemy_mass_drop;
}
