/*
 * Declares a panel type that adds nothing to CUiPrefab.
 */
using UnityEngine;

public class CUiGarageCustomLimitL2 : CUiPrefab
{
};
