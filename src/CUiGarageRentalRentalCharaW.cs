/// <summary>
/// An empty CUiPrefab subclass; it declares no fields or methods.
/// </summary>
public class CUiGarageRentalRentalCharaW : CUiPrefab
{
}
