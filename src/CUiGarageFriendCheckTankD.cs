/*
 * Declares an empty CUiPrefab subclass with only a constructor.
 */
using UnityEngine;

public class CUiGarageFriendCheckTankD : CUiPrefab
{
    //コンストラクタ.
    public CUiGarageFriendCheckTankD()
    {
    }

}//class CUiGarageFriendCheckTankD.
