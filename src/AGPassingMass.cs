using System;

/// <summary>
/// Log: a square passed, and when it was searched.
/// </summary>
public class AGPassingMass
{
    public int quest_map_mass_id;
    public DateTime exec_date;
    public DateTime? is_find;
}
