/// <summary>
/// Log: a battle.
/// </summary>
public class AGBattleResult
{
    public int quest_map_mass_id;
    public int result;
    public int turn;
    public int turn_continue;
    public int[] bonus;
    public int ticket_bonus;
}
