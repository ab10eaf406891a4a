/// <summary>
/// Reply of InheritingAccount: the account taken over.
/// </summary>
public class AGInheritingAccount
{
    public string user_game_id;
    public string user_password;
}
