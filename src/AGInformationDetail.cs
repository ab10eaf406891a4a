using System;

/// <summary>
/// One notice.
/// </summary>
public class AGInformationDetail
{
    public int id;
    public string title;
    public int image_id;
    public DateTime start_datetime;
}
