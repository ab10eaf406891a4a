using System;

/// <summary>
/// Log: a trump card got.
/// </summary>
public class AGTrumpCardGet
{
    public int quest_map_mass_id;
    public int card_id;
    public int card_row;
    public DateTime exec_date;
}
