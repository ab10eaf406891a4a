/// <summary>
/// What a quest left the player with, sent with Map.Result.
/// </summary>
public class AGMapHistory
{
    public int quest_id;
    public int exit_type;
    public AGParts[] parts_list;
    public AGItem[] item_list;
    public AGCard[] user_card;
    public AGQuestLog quest_log;
}
