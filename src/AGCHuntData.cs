/// <summary>
/// A challenge hunt and how far the player got.
/// </summary>
public class AGCHuntData
{
    public int hunt_id;
    public int progress;
    public int complete_flag;
    public int is_new;
}
