/*
 * Defines the level-up effect window for vehicle customisation. initialize registers the window
 * with CUiManager, load loads the "soko_parts_gousei_lvup" prefab file, create instantiates it and
 * wraps its "text_lvup" child, and release_after unregisters the window, releases the file and
 * deletes the instance. All four steps use the same file name, so a change to it must be made in
 * each of them.
 */
using UnityEngine;

//===================================================================
//車両改造 レベルアップ演出
//===================================================================
public class CUiGarageKurumaCustomLevelup : CUiPrefab {
	//=============================================
	//定数
	//=============================================
	private enum eOBJECT_ID {
		/// <summary>
		/// Only one slot is reserved, and create fills it with the "text_lvup" object rather than a
		/// window background.
		/// </summary>
		WINDOW,	//ブランクのオブジェクト
		MAX,
	};

	//=============================================
	//メソッド
	//=============================================
	//---------------------------------------------
	// 初期化
	//---------------------------------------------
	public override void initialize() {
		CUiManager.add_prefab(this);
	}

	//---------------------------------------------
	// prefab読み込み
	//---------------------------------------------
	public override void load() {
		CUiManager.load_file("soko_parts_gousei_lvup", null);
	}

	//---------------------------------------------
	// オブジェクト作成
	//---------------------------------------------
	public override void create() {
		//prefab作成
		menu_prefab = CUiManager.create_object("soko_parts_gousei_lvup");

		//各オブジェクト作成
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		// Index 0 is the only slot, because eOBJECT_ID.MAX is 1.
		menu_object[0] = new GameObject2(menu_prefab.FindObject("text_lvup"));
	}

	//---------------------------------------------
	// release後処理
	//---------------------------------------------
	public override void release_after() {
		// The window is unregistered before its file is released and its instance deleted, which
		// reverses the order used by initialize, load and create.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("soko_parts_gousei_lvup");

		menu_prefab.Delete();
	}
}
