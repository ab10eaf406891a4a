/// <summary>
/// A tank a player lends, with the parts on it.
/// </summary>
public class AGAnotherRental
{
    public AGSetFrame set_frame;
    public AGParts[] parts_list;
    public int set_chara_serial;
    public int gold;
}
