/// <summary>
/// The event drawn for a square.
/// </summary>
public class AGDropEvent
{
    public int quest_map_mass_id;
    public int expectation_id;
}
