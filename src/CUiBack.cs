/*
 * Back-button UI prefab. initialize registers it with CUiManager, load requests the "1pageback"
 * file, create instantiates it and wraps its "btn_1pageback" child, and release_after unregisters
 * it, releases the file and deletes the instance.
 */
using UnityEngine;

public class CUiBack : CUiPrefab {

	/*==============================================
	 Initialize
	 ==============================================*/
	public	override	void	initialize(){
		CUiManager.add_prefab( this );
	}


	/*----------------------------------------------
	 load
	 ----------------------------------------------*/
	public	override	void	load(){
		CUiManager.load_file( "1pageback" , null );		// メニュー用プレハブ
	}


	/*----------------------------------------------
	 create
	 ----------------------------------------------*/
	public	override	void	create(){
		menu_prefab = CUiManager.create_object( "1pageback" );
		// The array is sized by eOBJECT_ID.MAX, so each enum entry before MAX indexes one slot.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[ (int)eOBJECT_ID.BTN_BACK ] = new GameObject2( menu_prefab.FindObject( "btn_1pageback" ) );
	}

	/*----------------------------------------------
	 release
	 ----------------------------------------------*/
	public	override	void	release_after(){
		CUiManager.remove_prefab( this );

		// リソース削除
		CUiManager.release_file( "1pageback" );			// メニュー用プレハブ

		// オブジェクトを破棄
		if( menu_prefab != null ) {
			menu_prefab.Delete();
			// Nulling the field makes a second release_after skip the Delete.
			menu_prefab = null;
		}
	}

	/*==============================================
	 メニュー操作
	 ==============================================*/
	public	bool	is_press_return(){

		int	obj_id = InputManager.GetTouchBtnId( false );
		// Returns true only when the touched button id equals 24 and InputManager reports a
		// release; otherwise false.
		if(obj_id==24) {
			if( InputManager.IsRelease( true ) ){
				return	true;
			}
		}

		return	false;
	}


	enum eOBJECT_ID {
		BTN_BACK,
		MAX,
	};

};
