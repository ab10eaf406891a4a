/*
 * Shows a rental-character window whose asset is chosen by one flag: m_kimito true uses
 * "rental_chara", and false uses "rental_chara02". initialize stores the flag and registers the
 * prefab. load, create and release_after each branch on the flag, so the same asset is loaded,
 * instantiated and released. create binds the window and one button and sets the button to UV (0,
 * 3).
 */
using UnityEngine;

public class CUiGarageFriendCheckCharaW : CUiPrefab
{
	// メニューオブジェクトのID
	enum eOBJECT_ID
	{
		WINDOW,		// ウィンドウ
		BTN_FRIEND_END,		// フレンド・メニュー切り替えボタン
		MAX,
	}

	private bool m_kimito;

	// イニシャライズ
	public void initialize( bool kimito = false )
	{
		CUiManager.add_prefab( this );

		// Set only here; it must stay unchanged from load through release_after so that the asset
		// released is the one loaded.
		m_kimito = kimito;
	}
	
	public override void load()
	{
		if( m_kimito == true ){
			CUiManager.load_file( "rental_chara",null );
		}else{
			CUiManager.load_file( "rental_chara02",null );
		}
	}
	
	//--------------------------------------------------------------------
	public override void create()
	{
		if( m_kimito == true ){
			menu_prefab = CUiManager.create_object( "rental_chara" );
		}else{
			menu_prefab = CUiManager.create_object( "rental_chara02" );
		}

		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];

		// ウィンドウ
		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "win_rental_char_tab01" ) );
		// ボタン
		menu_object[ (int)eOBJECT_ID.BTN_FRIEND_END ] = new GameObject2( menu_prefab.FindObject( "btn_rental_char_hen" ) );
		menu_object[ (int)eOBJECT_ID.BTN_FRIEND_END ].SetUV( 0,3 );	// フレンドメニューの方を表示
	}

	//--------------------------------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		if( m_kimito == true ){
			CUiManager.release_file( "rental_chara" );
		}else{
			CUiManager.release_file( "rental_chara02" );
		}
		
		menu_prefab.Delete();
	}
	
	//--------------------------------------------------------------------
	public override void update()
	{
	}
	//--------------------------------------------------------------------
}
