/// <summary>
/// Reply of the synthesis entry points.
/// </summary>
public class AGSynthesisResult
{
    public AGUserAdministration user_admin;
    public AGParts[] parts_list;
    public int effect_type;
}
