/// <summary>
/// A login bonus given today.
/// </summary>
public class AGLoginBonus
{
    public int login_bonus_id;
    public int day;
    public string message;
}
