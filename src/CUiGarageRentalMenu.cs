/*
 * Drives the rental garage top menu: three icon buttons and a guide board. A released tap on
 * button 1000, 1001 or 1002 plays the OK sound, stores 0, 1 or 2 as the cursor and sets mode to 9.
 * initialize builds the buttons and the guide and must run before release_after, which releases
 * them. load pulls in the shop_top prefab and the button texture pack. Callers read the choice
 * through get_cursor.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////
//					  				    								 //
//	レンタル車庫トップメニュー用制御クラス	    				 		 //
//					  				    								 //
///////////////////////////////////////////////////////////////////////
public class CUiGarageRentalMenu : CUiPrefab 
{
	#region メンバー変数
	private enum eOBJECT_ID : int
	{
		SHOP			= 0,
		MAX
	}

			CUiGarageShopButton[]	cButton_		= null ;				//	ボタン
			CUiGarageNavi			cNavi_			= null ;				//	案内板
			int                     cursor_         = 0;
	/// <summary>
	/// Must not exceed the length of szTexName_, since each button i takes texture szTexName_[i].
	/// </summary>
	private	int						BUTTON_MAX_		= 3;
	private	string[]				szTexName_		= new string[]{"btn_withicon13", "btn_withicon14", "btn_withicon15"};
	private	string					szTexListPath_	= "ui_tex/tex_btn_withicon" ;
	#endregion
	
	#region パブリックメソッド
	#region Destructor
	//---------------
	//				|
	//	デストラクタ|
	//				|
	//---------------
	#endregion
	
	#region initialize
	//-----------
	//			 |
	//	初期化	 |
	//			 |
	//-----------
	public override void initialize() {
		CUiManager.add_prefab( this );
		
		cButton_ = new CUiGarageShopButton[BUTTON_MAX_];
		for (int i = 0; i < BUTTON_MAX_; ++i) {
			cButton_[i] = new CUiGarageShopButton();
			cButton_[i].initialize();
			// Each button is given the total count, its own index and its texture name, with the
			// shared pack path.
			cButton_[i].set_type(BUTTON_MAX_, i, szTexName_[i], szTexListPath_);
		}
		cNavi_	= new CUiGarageNavi();
		cNavi_.initialize( 700 );
		cursor_ = 0;
	}
	#endregion
	
	#region Load
	//-------------------
	//					|
	//	データのロード	|
	//					|
	//-------------------
	public override void load()
	{
		CUiManager.load_file("shop_top", null );
		CUiManager.load_file_tex_pack( szTexListPath_ );
	}
	#endregion
	
	#region Create
	//-----------------
	//				   |
	//  オブジェクト生成|
	//				   |
	//-----------------
	public override void create()
	{
		// プレハブを生成
		menu_prefab = CUiManager.create_object("shop_top");
		
		//各パーツを、プレハブから取得
		//==============================================
		//表示物
		menu_object = new GameObject2[1];
		// menu_object has a single slot, the SHOP index, holding the speech balloon part.
		menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2( menu_prefab.FindObject( "navi_fukidashi" ) );
	}
	#endregion

	#region Release_After
	//--------------------
	//					 |
	//	解放 ( 後			 )|
	//					 |
	//--------------------
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file("shop_top");
		menu_prefab.Delete();

		// The buttons were made in initialize, so this assumes initialize ran. The texture pack is
		// released only after the buttons.
		for (int i = 0; i < BUTTON_MAX_; ++i) {
			cButton_[i].release_after();
		}
		CUiManager.release_file_tex_pack( szTexListPath_ );
		cNavi_.release();
	}
	#endregion
	
	#region Update
	//----------------
	//				 |
	//　更新		 |
	//				 |
	//----------------
	public override void update()
	{
		// ID 0 means nothing is touched, and IDs other than 1000 to 1002 are ignored. A choice
		// fires only on the frame IsRelease reports, so holding a button does nothing until it is
		// let go.
		int cur	= InputManager.GetTouchBtnId();

		switch ( cur ){
			case 0:			//リリース
				break;
			case 1000:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					cursor_ = 0;
					// Mode 9 marks a button choice. cursor_ is set in the same step, so get_cursor
					// already holds the choice whenever mode reads 9.
					mode = 9;					//ボタン用
				}
				break;
			case 1001:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					cursor_ = 1;
					mode = 9;					//ボタン用
				}
				break;
			case 1002:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					cursor_ = 2;
					mode = 9;					//ボタン用
				}
				break;
		}
	}
	#endregion

	#region get_cursor
	//------------------------
	//						|
	//	カーソル番号を返す	|
	//						|
	//------------------------
	public int get_cursor()
	{
		return cursor_;
	}
	#endregion
	#endregion
}
