/*
 * Empty prefab subclass with only a default constructor.
 */
using UnityEngine;

public class CUiGarageRentalReturnCharaD : CUiPrefab
{
	public CUiGarageRentalReturnCharaD()
	{
	}
}
