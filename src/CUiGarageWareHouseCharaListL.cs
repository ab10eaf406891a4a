/*
 * Declares an empty CUiPrefab subclass that adds no members or overrides.
 */
using UnityEngine;

public class CUiGarageWareHouseCharaListL : CUiPrefab
{}
