/// <summary>
/// Reply of CreateAccount: the new account and its first login.
/// </summary>
public class AGCreateAccont
{
    public int user_game_id;
    public string user_password;
    public AGLogin login_data;
}
