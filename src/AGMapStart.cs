/// <summary>
/// Reply of Map.Start and Map.CheckData: the quest under way.
/// </summary>
public class AGMapStart
{
    public int quest_id;
    public AGFuel fuel;
    public AGMapDetail map_detail;
    public AGMapQuest map_quest;
}
