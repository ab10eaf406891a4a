/// <summary>
/// Declares a prefab type that adds no members of its own.
/// </summary>
public class CUiGarageRentalEntryKurumaR : CUiPrefab
{
}
