/*
 * A CUiPrefab subclass that adds only an empty constructor.
 */
using UnityEngine;

/**
	探索マップ　選択待機
 2200 - 2299
 */
public class CUiGarageSallySearchSelectD : CUiPrefab
{
	public CUiGarageSallySearchSelectD()
	{
	}
}
