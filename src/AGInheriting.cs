using System;

/// <summary>
/// Reply of GetInheriting: the take-over code and how long it holds.
/// </summary>
public class AGInheriting
{
    public string inheriting_code;
    public DateTime expiration_time;
}
