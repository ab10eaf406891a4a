/// <summary>
/// Reply of GetInformation: the notices.
/// </summary>
public class AGInformation
{
    public AGInformationDetail[] event_list;
    public AGInformationDetail[] info_list;
}
