using System;

/// <summary>
/// Log: an item used.
/// </summary>
public class AGItemUse
{
    public int quest_map_mass_id;
    public int item_id;
    public DateTime exec_date;
}
