using UnityEngine;

/// <summary>
/// ガレージガチャ売却画面・ポップアップ
/// </summary>
public class CUiGarageGachaSellD : CUiPrefab
{
}
