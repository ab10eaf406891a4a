/// <summary>
/// The battle a continue is bought for.
/// </summary>
public class AGContinueInfo
{
    public int quest_id;
    public int quest_map_mass_id;
    public int encount_id;
    public int sp_party;
}
