/// <summary>
/// A present waiting in the present box.
/// </summary>
public class AGPresent
{
    public int id;
    public ushort item_id;
    public uint item_num;
    public string title;
    public string created_time;
}
