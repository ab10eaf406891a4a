/*
 * Wraps the character warehouse list header prefab, which holds one button, the one that switches
 * to sell mode. initialize registers it with CUiManager, and then load, create and release_after
 * handle the prefab through one asset name.
 */
using UnityEngine;

public class CUiGarageWareHouseCharaListTab : CUiPrefab
{
    /// <summary>
    /// オブジェクトID
    /// </summary>
    private enum eOBJECT_ID
    {
        BTN_SELL,
        
        MAX
    }

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		//自分をプレハブ管理に追加する
		CUiManager.add_prefab(this);
	}

	/// <summary>
	/// 読み込み
	/// </summary>
	public override void load()
	{
        CUiManager.load_file("soko_tab_baikyakumodechenge", null);
    }

	/// <summary>
	/// 作成
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object("soko_tab_baikyakumodechenge");
		//現在のメニュー要素をGameObject2型にしておく
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.BTN_SELL] = new GameObject2(menu_prefab.FindObject("btn_souko_baikyakumodechenge"));
	}

	/// <summary>
	/// 解放後　
	/// </summary>
	public override void release_after()
	{
		// Unregisters the prefab and frees its asset file before deleting the created object.
		CUiManager.remove_prefab(this);
        CUiManager.release_file("soko_tab_baikyakumodechenge");
        //ゲームオブジェクトの破棄
		menu_prefab.Delete();
	}
}
