using System;

/// <summary>
/// Log: a story drop.
/// </summary>
public class AGStoryDrop
{
    public int quest_map_mass_id;
    public int occurrence;
    public int item_id;
    public int item_count;
    public DateTime exec_date;
}
