/// <summary>
/// Log: the fill-up service used.
/// </summary>
public class AGSpMax
{
    public int quest_map_mass_id;
}
