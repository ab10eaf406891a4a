using System;

/// <summary>
/// A ticket in force until expire.
/// </summary>
public class AGTicket
{
    public int item_id;
    public DateTime expire;
}
