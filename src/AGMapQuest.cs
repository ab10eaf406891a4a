/// <summary>
/// A quest and the player's progress in it.
/// </summary>
public class AGMapQuest
{
    public int id;
    public int progress;
    public int progress_lv;
    public int progress_lv_max;
    public int wanted_lv;
    public AGEnemyDrop wanted_drop;
    public AGMapGuerrilla[] guerrilla_data;
}
