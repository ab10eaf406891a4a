/*
 * Shows a modal confirmation for sending a friend request to the user described by an AGFriend. It
 * fills in that user's name, level and gold, plus the rental character, tank and rental fee.
 * initialize must run first: it registers the prefab with CUiManager, sets layer USER_4, creates a
 * window camera and a separate tank camera, starts a gray fade and stores the friend that create
 * reads. create builds the texts and icons. Only when the tank's chassis model is already cached
 * does it also build a hidden 3D tank, which start_in_after shows. release frees the tank, and
 * release_after removes the prefab, the loaded file and both cameras.
 */
using UnityEngine;

using valnetor;

/////////////////////////////////////////////
//フレンド申請確認画面
/////////////////////////////////////////////
public class CUiGarageRentalFriendWindow : CUiPrefab
{
	#region メンバー変数
	/// <summary>
	/// Indices into menu_object, and MAX sizes that array. A new part goes before MAX and needs a
	/// FindList entry with the same index in create.
	/// </summary>
	private enum eOBJECT_ID : int
	{
		WINDOW			= 0,					//０：窓
		CHAEA_BG,								//１：キャラのBG
		JOB,									//２：JOB
		TANK_STATUS,							//３：タンクのステータス
		MAX,
	};
	
	private enum eNUM_ID : int
	{
		NUM_CHARA_LV	= 0,			//キャラのLV（テクスチャ）
		MAX				,
	}
	
	/// <summary>
	/// Indices into menu_text, and MAX sizes that array. Each entry is bound by a FindList line in
	/// create with the same index.
	/// </summary>
	private enum eTEXT_ID : int
	{
		TEXT_USER_NAME	= 0,		//ユーザーの名前
		TEXT_CLASS_LV,				// ユーザーCLASSLV
		TEXT_LAST_LOGIN_NUM,		// 最新ログイン
		TEXT_G_NUM,					// 獲得ゴールド
		TEXT_CHARA_NAME,			// キャラ名
		TEXT_KURUMA,				// 車
		TEXT_SOUGOURYOKU,			// 総合力
		TEXT_SP_NUM,				// 総攻撃力
		TEXT_RENTAL_G_NUM,			// レンタルゴールド
		TEXT_SYSTEM_MESSAGE,		// システムメッセジ
		MAX,					
	};
	/// <summary>
	/// Both cameras are created in initialize and deleted in release_after. The window camera draws
	/// layer USER_4 and the tank camera draws layer USER_9.
	/// </summary>
	Camera	cameraForWindow = null;
	Camera	cameraForTank	= null;

	TextureNum[]	menu_num	= new TextureNum[(int)eNUM_ID.MAX];
	Text[]			menu_text	= new Text[(int)eTEXT_ID.MAX];
	CUiTank			menu_tank	= null;				//	タンク描画
	bool			isYES		= false;			//	選択肢（Yes : No）
	/// <summary>
	/// Friend whose data create reads. It is set only by initialize, so create must not run before
	/// it.
	/// </summary>
	AGFriend		cAgFriend_	= null;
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
	public void initialize( AGFriend cAgFriend )
	{
		CUiManager.add_prefab( this );
		
		
		//!!! 必ず呼  ばないと動作しない。
		set_layer( LAYER.USER_4 );

		//カメラを用意
		cameraForWindow = GL.AddCameraUiEx( " for friend window" ,LAYER.USER_4 );
		// The second camera renders layer USER_9, which start_in_after assigns to the tank status
		// part, so that part is drawn through this camera.
		cameraForTank	= GL.AddCameraUiEx( " for Tank Status" , LAYER.USER_9 );
		// The camera sits 1200 units back with a far clip of 2000, so objects near z = 0 fall well
		// inside its range.
		cameraForTank.transform.position = new Vector3( 0.0f , 0.0f , -1200.0f );
		cameraForTank.farClipPlane = 2000.0f ;
		
		FadeManager.PlayGray(1.0f, LAYER.USER_4, 0.0f);
		cAgFriend_ = cAgFriend;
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
		CUiManager.load_file( "rental_freshi_dialog" ,null );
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
		//プレハブを生成
		menu_prefab = CUiManager.create_object( "rental_freshi_dialog" );
		
		set_pos_z( -100.0f );
		
		//各パーツを、プレハブから取得
		menu_object = new GameObject2[( int )eOBJECT_ID.MAX];
		FindList.Set( menu_prefab , ref menu_object , new FindList[]{					
					 new FindList( (int)eOBJECT_ID.WINDOW				, "bg_rtank_henkyaku_fresin" ),
					 new FindList( (int)eOBJECT_ID.CHAEA_BG				, "BG_henkyaku_charaicon" ),
					 new FindList( (int)eOBJECT_ID.JOB					, "text_job" ),
					 new FindList( (int)eOBJECT_ID.TANK_STATUS			,  "kuruma_status" ), 					
		} );
		//表示物として登録
		visible_object	= new GameObject2[3];			
		// visible_object holds the job part from menu_object plus two parts found directly by
		// name.
		visible_object[0] = menu_object[(int)eOBJECT_ID.JOB];
		visible_object[1] = new GameObject2( menu_prefab.FindObject( "text_leveljob" ) );
		visible_object[2] = new GameObject2( menu_prefab.FindObject( "text_rentalryoukin" ) );
		
		
		//数字を登録
		menu_num[(int)eNUM_ID.NUM_CHARA_LV] = TextureNum.Find( menu_prefab , "ren_fre_lv_num" );
		// Starting value, overwritten below with the character's level only when gdChara exists.
		menu_num[(int)eNUM_ID.NUM_CHARA_LV].SetNum( 234 );
		
		//テキスト
		FindList.Text( menu_prefab , ref menu_text , new FindList[]{
						new FindList( (int)eTEXT_ID.TEXT_USER_NAME			,"rental_username" ),
						new FindList( (int)eTEXT_ID.TEXT_CLASS_LV			,"rental_classlevel_num" ),
						new FindList( (int)eTEXT_ID.TEXT_LAST_LOGIN_NUM		,"rental_lastlogin_num" ),
						new FindList( (int)eTEXT_ID.TEXT_G_NUM				,"rental_allgetG_num" ),
						new FindList( (int)eTEXT_ID.TEXT_CHARA_NAME			,"rental_charaname" ),
						new FindList( (int)eTEXT_ID.TEXT_KURUMA				,"rental_kurumaname" ),
						new FindList( (int)eTEXT_ID.TEXT_SOUGOURYOKU		,"rental_sougouryoku_num"),
						new FindList( (int)eTEXT_ID.TEXT_SP_NUM				,"rental_sp_num" ),
						new FindList( (int)eTEXT_ID.TEXT_RENTAL_G_NUM		,"rental_rentalG_num" ),
						new FindList( (int)eTEXT_ID.TEXT_SYSTEM_MESSAGE		, "rental_window_title" )
		} );
		
		// Loads the friend's rental into UserWork's preview state. The character serial check
		// below reads that state, so this call must come first.
		UserWork.SetPreview( cAgFriend_.another_rental );

		
		//タンク
		GDTank	gdTank		= new GDTank( 110 );

		
		// When the preview serial is 0 no GDChara is built. The whole character block is then
		// skipped, leaving the name, icon and starting level as they were.
		GDChara gdChara		= null;
		if( UserWork.CurrentPreviewrCharaSerial != 0 ){
			gdChara		= new GDChara( UserWork.CurrentPreviewrCharaSerial );			//範囲外の時は作らない。
		}
		
		
		//情報更新------------------------
		menu_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( cAgFriend_.glory_history.user_name );
		menu_text[(int)eTEXT_ID.TEXT_CLASS_LV].SetText( cAgFriend_.glory_history.user_level );

		// そのユーザーの最終ログイン経過日(アプリ外(Web上)でのログインは含まない)
		menu_text[(int)eTEXT_ID.TEXT_LAST_LOGIN_NUM].SetText( "1" );
		
		menu_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( cAgFriend_.glory_history.gold );

		// キャラ情報取得
		if( gdChara != null ){
			menu_text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText( gdChara.Name );
			menu_num[(int)eNUM_ID.NUM_CHARA_LV].SetNum( gdChara.Level );
			GameObject gameObject = menu_prefab.FindObject("icon_rtank_henkyaku01_chara");
			//テクスチャを差し替え
			menu_object[2].SetUV(0.0f , gdChara.Job);
			menu_object[1].SetUV(gdChara.Rarity,0.0f);
			
			if ( gameObject != null ){
				// Picture is zero-padded to three digits, so 7 becomes "007" and gives
				// ui_tex/tex_icon_chara/icon_charabig007.
				string	szTileNo = string.Format( "{0:D3}" , (int)gdChara.Picture );			
				UT.SetTexture( gameObject , CUiManager.create_texture( "ui_tex/tex_icon_chara/icon_charabig" + szTileNo ) );
				
			}
		}

		menu_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( gdTank.Name );
		// Total power is summed by CalTankSouPower from the tank's equipped parts rather than read
		// from gdTank.
		menu_text[(int)eTEXT_ID.TEXT_SOUGOURYOKU].SetText( CalTankSouPower( 110 ) );
		
		menu_text[(int)eTEXT_ID.TEXT_SP_NUM].SetText( gdTank.SpMax() );
		
		//ゴールド
		menu_text[(int)eTEXT_ID.TEXT_RENTAL_G_NUM].SetText(cAgFriend_.another_rental.gold);
		


		//キャラ顔アイコン
		GDCItemData gdCarefull	= new GDCItemData( cAgFriend_.glory_history.user_icon );
		// The face icon comes from the friend's user_icon item, not the rental character, and uses
		// the same three-digit texture naming.
		GameObject 	character	= menu_prefab.FindObject("icon_rtank_henkyaku_charabig");
		if( character != null ){
			int value		= gdCarefull.GetCHARACTER().pic;
			string	szTileNo = string.Format( "{0:D3}" , (int)value );			
			UT.SetTexture( character , CUiManager.create_texture( "ui_tex/tex_icon_chara/icon_charabig" + szTileNo ) );
		}
		//↑のキャラのBG			
		GameObject teamLight	= menu_prefab.FindObject( "icon_henkyaku_chara_bg" );
		if( teamLight != null ){
			GameObject2	obj2	= new GameObject2( teamLight );
			// The background and the frame both take the icon item's RareLevel on the first UV
			// axis, so they change together.
			obj2.SetUV( gdCarefull.RareLevel , 0.0f );		
		}
		//↑の枠
		GameObject charaFrame	= menu_prefab.FindObject( "icon_henkyaku_chara_huti" );
		if( charaFrame != null ){
			GameObject2	obj2	= new GameObject2( charaFrame );
			obj2.SetUV( gdCarefull.RareLevel , 0.0f );		
		}
		//タンクを自分で見れるよう
		GDCItemData gdWeapon = new GDCItemData( gdTank.soubi_parts[0].no );						//武器
		if( gdWeapon != null ){
			if( gdWeapon.IsST_SYASI() ){										//車ボディを使用している時
				GDCTSyasiData gdcSyasiData = gdWeapon.GetST_SYASI();							//車ボディのデータ。
				if( gdcSyasiData != null ){
					if( GL.m_server.IsCacheMemory( Tank.GetFileName( gdcSyasiData.Model() ) ) ){
						menu_tank = new CUiTank();
						// The tank renders on layer USER_8 at a depth one below the tank camera,
						// so Unity draws it before that camera.
						menu_tank.initialize(LAYER.USER_8 , true , true , cameraForTank.depth -1.0f );							//初期化
						menu_tank.add_tank( 110 , 0.0f , -170.0f , 0.0f , 2.2f );			//タンク配置
						menu_tank.set_camera_rect( new Rect( 549.0f ,334.0f ,329.0f ,171.0f ) );//タンクの表示領域
						// The tank is kept hidden until start_in_after turns it on.
						menu_tank.set_visible( false );															//タンク非表示
					}
				}
			}
		}
		//メッセージ設定	
		menu_text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE].SetText(string.Format("<color=red>{0}</color>さんにフレンド申請を送りますか？", cAgFriend_.glory_history.user_name));
}
	#endregion

	#region Start in after
	//--------------------
	//					 |
	//	スタート関数( 後)|
	//					 |
	//--------------------
	public override void start_in_after()
	{
		//タンクを表示状態に
		if( menu_tank != null )
		{ menu_tank.set_visible( true ); }
	
		//表示用のカメラを使う様にさせる
		menu_object[(int)eOBJECT_ID.TANK_STATUS].SetLayer( LAYER.USER_9 );
		
	}
	#endregion
	
	#region Release
	//------------
	//			  |
	//	解放	  |
	//			  |
	//------------
	public override void release()
	{
		//タンク解放
		if( menu_tank != null ){
			// The tank is released before base.release and then nulled, so a second call skips it.
			menu_tank.release();
			menu_tank = null;
		}
		base.release();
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
		// Undoes initialize and create in turn: unregisters, unloads the file, deletes the prefab,
		// then deletes both cameras made in initialize.
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "rental_freshi_dialog" );
		menu_prefab.Delete();
		GL.DeleteCameraEx( cameraForWindow );
		GL.DeleteCameraEx( cameraForTank   );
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
	}
	#endregion
	
	//----------
	//			|
	//	解説用	|
	//			|
	//----------
	private int CalTankSouPower(int carNo) {
		// Sums CalcWeaponTotalPower over soubi slots 5 through 9 of the given tank. A part number
		// of 0 or less counts as an empty slot and adds nothing. For example, two parts with
		// powers 120 and 80 plus three empty slots give 200.
		int bb = 0;
		GDTank gdTank = new GDTank(carNo);
		for (int	i = 0;i < 5;i++) {
			int parts_no = gdTank.gd_tank.soubi[5 + i];
			if (parts_no > 0) {
				_ST_ITEM item = UserWork.GetParts(parts_no);
				bb += item.CalcWeaponTotalPower();							// 武器「総合力」
			}
		}
		return bb;
	}
	#endregion
}
