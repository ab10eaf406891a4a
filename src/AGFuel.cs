using System;

/// <summary>
/// Fuel and the time it started to refill.
/// </summary>
public class AGFuel
{
    public int fuel;
    public DateTime fuel_start_time;
}
