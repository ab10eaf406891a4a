/// <summary>
/// The session sent as the first argument of every request.
/// </summary>
public class AGSession
{
    public string session_id;
    public int user_game_id;
    public int app_version;
    public int data_version;
    public int sequence;
}
