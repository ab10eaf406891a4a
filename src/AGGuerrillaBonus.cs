using System;

/// <summary>
/// A bonus in force between start_time and finish_time.
/// </summary>
public class AGGuerrillaBonus
{
    public int id;
    public DateTime start_time;
    public DateTime finish_time;
}
