/*
 * Declares a CUiPrefab subclass that adds nothing beyond an empty constructor.
 */
using UnityEngine;

public class CUiGarageShopItemSetNum : CUiPrefab
{
	public CUiGarageShopItemSetNum()
	{
	}
}
