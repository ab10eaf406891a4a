using System;

/// <summary>
/// A bonus on one quest until finish_time.
/// </summary>
public class AGMapGuerrilla
{
    public int bonus_id;
    public DateTime finish_time;
}
