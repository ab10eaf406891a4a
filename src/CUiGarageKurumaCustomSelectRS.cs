/*
 * A UI prefab type with only an empty constructor.
 */
using UnityEngine;

public class CUiGarageKurumaCustomSelectRS : CUiPrefab {
	public CUiGarageKurumaCustomSelectRS() {
	}
}
