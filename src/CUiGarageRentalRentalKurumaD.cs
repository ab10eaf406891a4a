public class CUiGarageRentalRentalKurumaD : CUiPrefab
{
}
