/// <summary>
/// The random seed of a square.
/// </summary>
public class AGMassInfo
{
    public int quest_map_mass_id;
    public int se;
}
