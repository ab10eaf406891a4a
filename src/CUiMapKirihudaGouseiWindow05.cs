/*
 * Shows the help panel of the CUiMapKirihudaGousei05 screen: a fixed explanation, a combine button
 * that is gray and untouchable until enabled, and on request the picture, name, description and
 * level of one user card. create() adds a UI camera on the window's layer and, outside the
 * tutorial, passes it to InputManager.SetTouchDisableEx; release_after() makes the matching call
 * with false under the same condition and deletes the camera. The owning screen enables the button
 * and calls set_card on touches, while update() handles two tutorial requests.
 */
using UnityEngine;

//==================================================
//　説　明 : 切り札合成のウィンドウ
//==================================================
public class CUiMapKirihudaGouseiWindow05 : CUiPrefab
{
	/// <summary>
	/// Indexes menu_object as filled by FindList.Set in create.
	/// </summary>
	enum eOBJECT_ID {
		WINDOW,
		ARROW,
		BTN_GOUSEI,
		CARD,
		MAX,
	}

	enum eTEXT_ID {
		CARD_NAME,
		CARD_KAISETU,
		GOUSEI_KAISETU,
		MAX
	}

	enum eNUM_ID {
		CARD_LEVEL,
		MAX
	}

	Camera m_camera;


	Text[]            m_text = new Text[(int)eTEXT_ID.MAX];
	TextureNum[]      m_num  = new TextureNum[(int)eNUM_ID.MAX];

	//--------------------------------------------------------
	// コンストラクタ
	//--------------------------------------------------------
	public CUiMapKirihudaGouseiWindow05()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}
	//--------------------------------------------------------
	// ロード
	//--------------------------------------------------------
	override public void load() 
	{
		CUiManager.load_file("soko_cardx5");
	}

	//--------------------------------------------------------
	// クリエイト
	//--------------------------------------------------------
	override public void create() 
	{
		// Uses m_layer, so the layer must be set before create runs.
		m_camera = GL.AddCameraUiEx(" for KirihudaCustom05",  m_layer);
		// チュートリアル時はタッチを無効にしない
		if(!Menu.IsTutorial())
		{
			InputManager.SetTouchDisableEx( m_camera, true );
		}
		menu_prefab = CUiManager.create_object("soko_cardx5");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set( menu_prefab
					, ref menu_object
					, new FindList ((int)eOBJECT_ID.WINDOW,      "window_5kirihuda")
					, new FindList ((int)eOBJECT_ID.ARROW,       "arrow_center")
					, new FindList ((int)eOBJECT_ID.BTN_GOUSEI,  "btn_gousei_under")
					, new FindList ((int)eOBJECT_ID.CARD,        "5kirihuda05_small")
					);
		m_num[(int)eNUM_ID.CARD_LEVEL]  = menu_prefab.FindTextureNum( "kirihuda_small_level" );
		
		FindList.Text( menu_prefab
					, ref m_text
					, new FindList ( (int)eTEXT_ID.CARD_NAME,        "5kirihuda_text_ue01")
					, new FindList ( (int)eTEXT_ID.CARD_KAISETU,     "5kirihuda_text_ue02")
					, new FindList ( (int)eTEXT_ID.GOUSEI_KAISETU,   "window_kirihuda_text")
					);
		// Name and description start empty and the card picture hidden until set_card fills them.
		m_text[(int)eTEXT_ID.CARD_NAME].SetText( string.Empty );
		m_text[(int)eTEXT_ID.CARD_KAISETU].SetText( string.Empty );
		m_text[(int)eTEXT_ID.GOUSEI_KAISETU].SetText( "同じ切り札は、合成して強化することができます。\r\n合成する切り札をタップして選択して、\r\n「合成」コマンドをタップして合成します。" );

		menu_object[(int)eOBJECT_ID.ARROW].SetVisible( false );
		menu_object[(int)eOBJECT_ID.CARD].SetVisible( false );
	}
	
	
	//--------------------------------------------------------
	// リリース
	//--------------------------------------------------------
	override public void release_after() 
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "soko_cardx5" );
		menu_prefab.Delete();

		// 設定していない場合は無効にしない
		if(!Menu.IsTutorial())
		{
			// The same tutorial check as in create keeps this enable call paired with the earlier
			// disable.
			InputManager.SetTouchDisableEx( m_camera, false );
		}
		GL.DeleteCameraEx( m_camera );
	}

	//--------------------------------------------------------
	// 表示開始時
	//--------------------------------------------------------
	override public void start_in_before() 
	{
		// The button is disabled both before and after the window appears, so it stays untouchable
		// until the owning screen sees two checked cards.
		set_enable_btn_gousei( false );
	}

	//--------------------------------------------------------
	// 表示された
	//--------------------------------------------------------
	override public void start_in_after() 
	{
		set_enable_btn_gousei( false );

		// The level number stays hidden until set_card.
		m_num[(int)eNUM_ID.CARD_LEVEL].SetVisible( false );

	}
	//--------------------------------------------------------
	// 更新
	//--------------------------------------------------------
	override public void update()
	{
		//--------------------------------------
		// チュートリアル中のタッチ
		//--------------------------------------
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_KIRIFUDA_B )
		{
			// Each tutorial request is consumed once; the target button is registered with
			// InputManager.SetTouchObjChk and moved to z -300.
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject obj = menu_prefab.FindObject( "btn_cancel" );
			InputManager.SetTouchObjChk( obj );
			UT.SetPosZ(obj, -300f );
		}
		else if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_GOUSEI_OK )
		{
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject2 obj = menu_object[(int)eOBJECT_ID.BTN_GOUSEI ];
			InputManager.SetTouchObjChk( obj.m_obj );
			obj.SetPosZ(  -300f  );
		}
	}

	//---------------------------------------------------------
	// ボタンの有効・無効によって色を変える
	//---------------------------------------------------------
	public void set_enable_btn_gousei( bool enable )
	{
		if ( enable ) 
		{
			// Enabled shows full color; disabled tints the button to half brightness and blocks
			// touch.
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB( new Color( 1f, 1f, 1f, 1f ) );
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled( true );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1f ) );
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled( false );
		}
	}

	//---------------------------------------------------------
	// カードの情報を表示
	//---------------------------------------------------------
	public void set_card( int index )
	{
		// index is a UserWork card index, passed by the owning screen from the window card's sub
		// id.
		KIRIFUDA_T card = UserWork.GetKirifuda( index );

		m_text[(int)eTEXT_ID.CARD_NAME].SetText( card.Name );
		m_text[(int)eTEXT_ID.CARD_KAISETU].SetText( "\n" + card.Commentary );

		menu_object[(int)eOBJECT_ID.CARD].SetVisible( true );
		string path = UT.GetCardBigPath4( card.itemId );
		// The big-card path is looked up inside the ui_tex/tex_card texture pack.
		menu_object[(int)eOBJECT_ID.CARD].SetTexture( CUiManager.create_texture_pack( path, "ui_tex/tex_card" ) );

		// 画像の下にレベル表記を加算
		m_num[(int)eNUM_ID.CARD_LEVEL].SetVisible( true );
		m_num[(int)eNUM_ID.CARD_LEVEL].SetNum( card.lv, null );
	}
}
