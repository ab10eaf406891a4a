/// <summary>
/// A stack of items the player holds.
/// </summary>
public class AGItem
{
    public int item_id;
    public int count;
}
