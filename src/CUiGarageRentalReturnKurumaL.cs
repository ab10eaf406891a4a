/*
 * Empty prefab subclass with only a default constructor.
 */
using UnityEngine;

public class CUiGarageRentalReturnKurumaL : CUiPrefab
{
	public CUiGarageRentalReturnKurumaL()
	{
	}
}
