/// <summary>
/// Reply of Gacha.GetList: the gachas on offer.
/// </summary>
public class AGGachaList
{
    public int sp_flag;
    public int[] banner_sp;
    public int[] banner_charge;
    public int[] banner_free;
    public int gacha_id_sp;
    public int gacha_id_charge;
    public int gacha_id_free;
}
