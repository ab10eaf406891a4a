/// <summary>
/// What the detector finds on a square.
/// </summary>
public class AGFinderMass
{
    public int quest_map_mass_id;
    public int item_id;
    public int item_count;
    public int limit_break;
}
