/*
 * Plain data record of one player's name, icon, level, gold and last login time, plus running
 * counters of play actions; it holds no logic of its own.
 */
using System;

/// <summary>
/// A player's record.
/// </summary>
public class AGGloryHistory
{
    public string user_name;
    public int user_icon;
    public int user_level;
    public int gold;
    public DateTime last_login_time;
    public int destroy;
    public int quest_clear;
    public int wanted_clear;
    public int skill_invocation;
    public int custom_count;
    public int super_count;
    public int trump_card_use;
    public int trump_card_synthesis;
}
