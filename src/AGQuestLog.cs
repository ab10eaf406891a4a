/// <summary>
/// The log of a quest.
/// </summary>
public class AGQuestLog
{
    public AGPassingMass[] passing_mass;
    public AGBattleResult[] battle_result;
    public AGEnemyDestroy[] enemy_destroy;
    public AGEnemyDropResult[] enemy_drop;
    public AGTrumpCardGet[] trump_card_get;
    public AGTrumpCardMix[] trump_card_mix;
    public AGTrumpCardUse[] trump_card_use;
    public AGItemUse[] item_use;
    public AGSpMax[] sp_max;
    /// <summary>
    /// Named continue_log because continue is a C# keyword and cannot be used as a field name.
    /// </summary>
    public AGContinue[] continue_log;
    public AGStoryDrop[] story_drop;
    /// <summary>
    /// skill_count is the only plain number here; every other member is an array of per-event
    /// records.
    /// </summary>
    public int skill_count;
    public AGEnemyDropRoll[] enemy_drop_roll;
}
