using System;

/// <summary>
/// Log: a continue.
/// </summary>
public class AGContinue
{
    public int quest_map_mass_id;
    public int type;
    public int pay_type;
    public int pay_value;
    public DateTime exec_date;
}
