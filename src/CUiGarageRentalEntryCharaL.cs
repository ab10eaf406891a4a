using valnetor;
using UnityEngine;

// レンタル登録：キャラクター選択 左側
public class CUiGarageRentalEntryCharaL : CUiPrefab
{
}
