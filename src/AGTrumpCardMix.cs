using System;

/// <summary>
/// Log: trump cards merged.
/// </summary>
public class AGTrumpCardMix
{
    public int quest_map_mass_id;
    public int card_id1;
    public int[] card_id2;
    public DateTime exec_date;
}
