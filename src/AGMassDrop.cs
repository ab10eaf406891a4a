/// <summary>
/// What a square (trader, box) gives.
/// </summary>
public class AGMassDrop
{
    public int quest_map_mass_id;
    public int item_id;
    public int item_count;
    public int limit_break;
}
