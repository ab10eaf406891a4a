/// <summary>
/// Reply of GetInvite: the player's invite code and how many used it.
/// </summary>
public class AGInvite
{
    public string invite_code;
    public int invite_count;
}
