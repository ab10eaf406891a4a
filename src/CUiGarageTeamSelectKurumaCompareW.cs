/*
 * Shows the background window of the car compare view. It registers with CUiManager, loads and
 * instantiates one prefab, keeps its window object, and on release unregisters, frees the file and
 * deletes the prefab.
 */
using UnityEngine;

public class CUiGarageTeamSelectKurumaCompareW : CUiPrefab
{
	//ID設定
	enum eOBJECT_ID
	{
		WINDOW,
		MAX,
	}
	
	//プレハブ読み込み
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	
	//
	//==========================================
	//外部Prefab読み込みの記述
	public override void load()
	{
		//TABLE_ID 読み込み
		CUiManager.load_file("teamformation_kurumahikaku");
	}
	//外部Prefabの生成・破棄の記述
	public override void create()
	{
		menu_prefab = CUiManager.create_object("teamformation_kurumahikaku");		//生成

		//ゲームオブジェクトに動く命を
		menu_object = new GameObject2[1];
		// The only tracked object is the window, so it is this panel's sole touch and visibility
		// target.
		menu_object[0] = new GameObject2(menu_prefab.FindObject("win_garage_henko_car"));


	}

	//==========================================
	//
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		//prefab消すよ
		CUiManager.release_file("teamformation_kurumahikaku");

		menu_prefab.Delete();																	//破棄
	}
}
