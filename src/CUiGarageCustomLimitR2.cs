/// <summary>
/// An empty CUiPrefab subclass whose constructor does nothing.
/// </summary>
public class CUiGarageCustomLimitR2 : CUiPrefab
{
	public CUiGarageCustomLimitR2()
	{
	}
}
