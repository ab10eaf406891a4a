/*
 * Builds the right-hand window of the customisation result screen, which shows the vehicle part
 * with its icon, name and rarity. initialize registers the window and stores the part id, and load
 * loads the prefab file together with the part's icon texture. create binds the window and the
 * parts button and then fills in the part display; start_in_after fills it in again on every
 * transition. release_after undoes those steps and releases the texture.
 */
using UnityEngine;

//===================================================================
/// <summary>
/// 改造結果画面の右ウィンドウです
/// </summary>
//===================================================================
public class CUiGarageKurumaCustomResultR : CUiPrefab {
	//=============================================
	//定数
	//=============================================
	//オブジェクトの種類
	private enum eOBJECT_ID
	{
		WINDOW,		//ウィンドウ
		/// <summary>
		/// start_in_after and set_parts_obj reach this slot through the literal index 1.
		/// </summary>
		BTN_PARTS,	// パーツボタン
		MAX,
	};

	//=============================================
	//変数
	//=============================================
	int m_parts_tank_id; //車両のパーツID

	//=============================================
	//メソッド
	//=============================================
	//---------------------------------------------
	// 初期化
	//---------------------------------------------
	public void initialize(int parts_tank_id) {
		CUiManager.add_prefab( this );

		// The id is only stored here; load, create and release_after all read it later.
		m_parts_tank_id = parts_tank_id;
	}

	//---------------------------------------------
	// prefab読み込み
	//---------------------------------------------
	public override void load()
	{
		CUiManager.load_file("kuruma_kaizo_kanryo", "textmesh");
		set_file_tex();
	}

	//---------------------------------------------
	// オブジェクト作成
	//---------------------------------------------
	public override void create()
	{
		//prefab作成
		menu_prefab = CUiManager.create_object("kuruma_kaizo_kanryo");

		//各オブジェクト作成
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_kururma_kaizou_kaizoukekka_right" ) );
		menu_object[ (int)eOBJECT_ID.BTN_PARTS ] = new GameObject2( menu_prefab.FindObject( "btn_list_main" ) );

		// These two objects make up this window's visible_object list, which the CUiPrefab base
		// works with.
		visible_object = new GameObject2[ 2 ];
		visible_object[ 0 ] = new GameObject2( menu_prefab.FindObject( "jyodan_ato" ) );
		visible_object[ 1 ] = new GameObject2( menu_prefab.FindObject( "list_parts000" ) );

		set_parts_obj();
	}

	//---------------------------------------------
	// release後処理
	//---------------------------------------------
	public override void release_after() {
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizo_kanryo" );
		release_file_tex();

		menu_prefab.Delete();
	}

	//---------------------------------------------
	// トランジション開始時に呼ばれる
	//---------------------------------------------
	public override void start_in_after() {
		set_parts_obj();

		//PARTSボタンを戻しておく
		menu_object[ 1 ].SetAnimClip( null );
	}

	//---------------------------------------------
	// 車両のパーツオブジェクトをセットする
	//---------------------------------------------
	private void set_parts_obj() {
		// The display is filled in for ids of 0 and above, while the texture is loaded only for
		// ids above zero.
		if( 0 <= m_parts_tank_id ) {
			_ST_ITEM[] item_data = UserWork.GetPartsWithChild( m_parts_tank_id );

			GDCItemData gd_parts = new GDCItemData( ( int ) item_data[ 0 ].no );

			GameObject parts_image_obj = menu_prefab.FindObject( "icon_list03_parts00" );
			new GameObject2( parts_image_obj ).SetVisible( true );

			// The type checks run in the order engine, C unit, weapon, chassis. If no type
			// matches, the icon texture is left unset.
			if( gd_parts.IsST_ENGINE() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetEnginePath( item_data[ 0 ].no ) ) );
			} else if( gd_parts.IsST_CUNIT() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetCUnitPath( item_data[ 0 ].no ) ) );
			} else if( gd_parts.IsST_HEIKI() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetPartsPath( item_data[ 0 ].no ) ) );
			} else if( gd_parts.IsST_SYASI() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetSyasiPath( item_data[ 0 ].no ) ) );
			}

			Text parts_name = Text.Find( menu_prefab, "list03_soubihenkouparts" );
			parts_name.SetText( gd_parts.Name() );

			// The child named "btn_list_main" is searched for under the parts button, and rarity
			// sets its V coordinate, so RareLevel 4 gives UV (0, 4).
			GameObject parts_kind_obj = menu_object[ 1 ].FindObject( "btn_list_main" );
			GameObject2 parts_kind_obj2 = new GameObject2( parts_kind_obj );
			parts_kind_obj2.SetUV( 0.0f, gd_parts.RareLevel );
		}
	}

	//---------------------------------------------
	//テクスチャをファイします。
	//---------------------------------------------
	void set_file_tex() {
		//パーツIDがあるなら
		if( 0 < m_parts_tank_id ) {
			_ST_ITEM[] item_data = UserWork.GetPartsWithChild( m_parts_tank_id );
			GDCItemData gd_parts = new GDCItemData( ( int )item_data[0].no );

			// This branch order picks the path, and release_file_tex must follow the same order so
			// that it releases the texture loaded here.
			if( gd_parts.IsST_SYASI() ) {
				CUiManager.load_file_tex( UT.GetSyasiPath( item_data[ 0 ].no ) );
			} else if( gd_parts.IsST_CUNIT() ) {
				CUiManager.load_file_tex( UT.GetCUnitPath( item_data[ 0 ].no ) );
			} else if( gd_parts.IsST_ENGINE() ) {
				CUiManager.load_file_tex( UT.GetEnginePath( item_data[ 0 ].no ) );
			} else {
				CUiManager.load_file_tex( UT.GetPartsPath( item_data[ 0 ].no ) );
			}
		}
	}

	//---------------------------------------------
	//テクスチャをリリースします。
	//---------------------------------------------
	void release_file_tex() {
		//アタッチされているパーツがあるなら
		if( 0 < m_parts_tank_id ) {
			// The path is rebuilt from the stored id instead of being saved, so m_parts_tank_id
			// must not change between load and release.
			_ST_ITEM[] item_data = UserWork.GetPartsWithChild( m_parts_tank_id );
			GDCItemData gd_parts = new GDCItemData( ( int )item_data[0].no );

			if( gd_parts.IsST_SYASI() ) {
				CUiManager.release_file_tex( UT.GetSyasiPath( item_data[ 0 ].no ) );
			} else if( gd_parts.IsST_CUNIT() ) {
				CUiManager.release_file_tex( UT.GetCUnitPath( item_data[ 0 ].no ) );
			} else if( gd_parts.IsST_ENGINE() ) {
				CUiManager.release_file_tex( UT.GetEnginePath( item_data[ 0 ].no ) );
			} else {
				CUiManager.release_file_tex( UT.GetPartsPath( item_data[ 0 ].no ) );
			}
		}
	}
}
