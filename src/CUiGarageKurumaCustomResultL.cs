using UnityEngine;

//===================================================================
/// <summary>
/// 改造結果画面の左ウィンドウです
/// </summary>
//===================================================================
public class CUiGarageKurumaCustomResultL : CUiPrefab {
}
