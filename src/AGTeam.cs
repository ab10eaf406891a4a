/// <summary>
/// A team: three characters and their three tanks.
/// </summary>
public class AGTeam
{
    public int user_team_id;
    public int set_character_1;
    public int set_character_2;
    public int set_character_3;
    public int set_team_1;
    public int set_team_2;
    public int set_team_3;
    public string team_name;
}
