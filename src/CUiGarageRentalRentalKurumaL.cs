public class CUiGarageRentalRentalKurumaL : CUiPrefab
{
}
