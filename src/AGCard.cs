/// <summary>
/// A trump card slot.
/// </summary>
public class AGCard
{
    public int card_id;
    public int card_row;
    public int card_lv;
}
