/// <summary>
/// Plain data holder pairing an int user_level with a string request_data, with no logic.
/// </summary>
public class QuestCheckExtra {
    public int user_level;
    public string request_data;
}
