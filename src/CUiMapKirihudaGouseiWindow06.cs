/*
 * Shows the help panel of the CUiMapKirihudaGousei06 screen with a combine and a discard button,
 * each gray and untouchable until enabled, plus the picture, level and description of whichever
 * card is selected. The camera, the tutorial-dependent touch disabling and the prefab handling
 * follow the same create and release_after pairing as CUiMapKirihudaGouseiWindow05. The owning
 * screen enables the buttons from the number of checked cards and calls set_card_info with an item
 * id and level rather than a card index.
 */
using UnityEngine;

//==================================================
//　説　明 : 切り札合成のウィンドウ
//==================================================
public class CUiMapKirihudaGouseiWindow06 : CUiPrefab
{
	/// <summary>
	/// Indexes menu_object as filled by FindList.Set in create.
	/// </summary>
	enum eOBJECT_ID {
		KIRIHUDA,
		SMALL_CARD,
		BTN_GOUSEI,
		BTN_HAKI,
		MAX,
	}

	enum eTEXT_ID {
		TEXT_MSG,
		TEXT_MSG2,
		MAX
	}

	enum eNUM_ID {
		NUM_CARD_LV,
		MAX,
	}

	Camera m_camera;

	Text[]            m_text = new Text[(int)eTEXT_ID.MAX];
	TextureNum[]      m_num  = new TextureNum[(int)eNUM_ID.MAX];

	//--------------------------------------------------------
	// コンストラクタ
	//--------------------------------------------------------
	public CUiMapKirihudaGouseiWindow06()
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
		CUiManager.load_file("map_kirihuda");
	}

	//--------------------------------------------------------
	// クリエイト
	//--------------------------------------------------------
	override public void create() 
	{
		// Uses m_layer, so the owner's set_layer must have run before create.
		m_camera = GL.AddCameraUiEx(" for KirihudaCustom06",  m_layer);
		// チュートリアル時はタッチを無効にしない
		if(!Menu.IsTutorial())
		{
			InputManager.SetTouchDisableEx( m_camera, true );
		}
		menu_prefab = CUiManager.create_object("map_kirihuda");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set( menu_prefab
					, ref menu_object
					, new FindList ((int)eOBJECT_ID.KIRIHUDA,      "kirihuda_only")
					, new FindList ((int)eOBJECT_ID.SMALL_CARD,    "5kirihuda05_small")
					, new FindList ((int)eOBJECT_ID.BTN_GOUSEI,    "btn_gousei_under")
					, new FindList ((int)eOBJECT_ID.BTN_HAKI,      "btn_haki01")
					);
	
		// The card picture, its description and its level wait for set_card_info.
		menu_object[(int)eOBJECT_ID.SMALL_CARD].SetVisible( false );
		
		m_text[(int)eTEXT_ID.TEXT_MSG] = menu_prefab.FindText( "kirihuda_tray_text02" );
		m_text[(int)eTEXT_ID.TEXT_MSG2] = menu_prefab.FindText( "window_kirihuda_text" );
		
		m_text[(int)eTEXT_ID.TEXT_MSG2].SetText( "同じ切り札は、合成して強化することができます。\r\n合成する切り札をタップして選択して、\r\n「合成」コマンドをタップして合成します。" );
		
		m_num[(int)eNUM_ID.NUM_CARD_LV]  = menu_prefab.FindTextureNum( "kirihuda_small_level" );
	}
	
	
	//--------------------------------------------------------
	// リリース
	//--------------------------------------------------------
	override public void release_after() 
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "map_kirihuda" );
		menu_prefab.Delete();

		// 設定していない場合は無効にしない
		if(!Menu.IsTutorial())
		{
			// Mirrors the tutorial check in create so this enable matches the earlier disable.
			InputManager.SetTouchDisableEx( m_camera, false );
		}
		GL.DeleteCameraEx( m_camera );
	}

	//--------------------------------------------------------
	// 表示開始時
	//--------------------------------------------------------
	override public void start_in_before() 
	{
		set_enable_btn_gousei( false );
		// Both buttons start disabled, and start_in_after disables them again once the window is
		// shown.
		set_enable_btn_haki( false );
	}

	//--------------------------------------------------------
	// 表示された
	//--------------------------------------------------------
	override public void start_in_after() 
	{
		menu_object[(int)eOBJECT_ID.SMALL_CARD].SetVisible( false );
		// The description text is hidden until set_card_info shows it.
		m_text[(int)eTEXT_ID.TEXT_MSG].SetVisible( false );
		set_enable_btn_gousei( false );
		set_enable_btn_haki( false );
	}
	//--------------------------------------------------------
	// 更新
	//--------------------------------------------------------
	override public void update()
	{
	}

	//---------------------------------------------
	// カードの情報を表示
	//---------------------------------------------
	public void set_card_info( int itemId, int itemLv )
	{
		// A KIRIFUDA_T is built from only the id and level, so any card, including the extra one
		// the owning screen adds, can be shown without a UserWork index.
		KIRIFUDA_T card = new KIRIFUDA_T();
		card.itemId = itemId;
		card.lv =  itemLv;
		
		//---------------------------------------------
		// カードの表示
		//---------------------------------------------
		menu_object[(int)eOBJECT_ID.SMALL_CARD].SetVisible( true );
		string path = UT.GetCardBigPath4( card.itemId );
		menu_object[(int)eOBJECT_ID.SMALL_CARD].SetTexture( CUiManager.create_texture_pack( path, "ui_tex/tex_card" ) );

		//---------------------------------------------
		// カードレベルの表示
		//---------------------------------------------
		m_num[(int)eNUM_ID.NUM_CARD_LV].SetVisible( true );
		m_num[(int)eNUM_ID.NUM_CARD_LV].SetNum( card.lv, null );

		//---------------------------------------------
		// 説明文の表示
		//---------------------------------------------
		m_text[(int)eTEXT_ID.TEXT_MSG].SetVisible( true );
		// The description is read from the built card, with a leading newline as in
		// CUiMapKirihudaGouseiWindow05.
		m_text[(int)eTEXT_ID.TEXT_MSG].SetText( "\n" + card.Commentary );
	}
	//---------------------------------------------------------
	// ボタンの有効・無効によって色を変える
	//---------------------------------------------------------
	public void set_enable_btn_gousei(bool enable)
	{
		if ( enable ) 
		{
			// Full color and touchable when enabled, half-bright and untouchable otherwise;
			// set_enable_btn_haki does the same for the discard button.
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI ].SetColorRGB(new Color(1f, 1f, 1f, 1f));
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI ].SetTouchEnabled(true);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI ].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI ].SetTouchEnabled(false);
		}

	}
	//---------------------------------------------------------
	// 追加したカードを押したら
	//---------------------------------------------------------
	public void set_enable_btn_haki(bool enable)
	{
		if ( enable ) 
		{
			menu_object[(int)eOBJECT_ID.BTN_HAKI  ].SetColorRGB(new Color(1f, 1f, 1f, 1f));
			menu_object[(int)eOBJECT_ID.BTN_HAKI  ].SetTouchEnabled(true);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_HAKI  ].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
			menu_object[(int)eOBJECT_ID.BTN_HAKI  ].SetTouchEnabled(false);
		}

	}
}
