/*
 * Shows one dropped item as a box icon whose box and frame artwork are picked from the item's
 * rarity, and opens it with or without effects. The constructor flag decides whether an item
 * picture is handled: load() resolves and loads its texture path before loading the prefab file,
 * create() applies that texture, and release_after() frees the same path, so create must follow
 * load and the path must stay unchanged until release. initialize() registers the box with
 * CUiManager, which then drives load, create and release. m_isOpen is cleared by create and set by
 * either open method.
 */
using UnityEngine;

public class CUiMapDropItemBox : CUiPrefab {
	/// <summary>
	/// Each value indexes menu_object as it is filled by FindList.Set in create.
	/// </summary>
	private enum eOBJECT_ID
	{
		BOX,
		CHARA,
		FRAME,
		EFF_01,
		EFF_02,
		EFF_03,
		MAX
	}

	// アイテムID
	private int m_itemId = 0;

	// 画像パス
	private string m_image_path = null;

	// 開いたかどうか
	private bool m_isOpen = false;

	// 引数
	private bool m_image_load = false;

	// ----------------------------------------------------------------
	// コンストラクタ
	// ----------------------------------------------------------------
	public CUiMapDropItemBox( bool  image_load )
	{
		// When true, load, create and release_after also handle the item picture; when false every
		// picture step is skipped.
		m_image_load = image_load;
	}

	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	public void initialize(int item_id)
	{
		CUiManager.add_prefab( this );
		m_itemId = item_id;
		// Clearing the path here means a picture is only released if a later load found one for
		// this item.
		m_image_path = null;
	}

	// ----------------------------------------------------------------
	// ロード
	// ----------------------------------------------------------------
	override public void load( )
	{
		if ( m_image_load == true )
		{
			// Must run before create, which reads the m_image_path this fills.
			setup_item_image();
		}
		CUiManager.load_file("map_senrihin_iconf");
	}

	// ----------------------------------------------------------------
	// クリエイト
	// ----------------------------------------------------------------
	override public void create( )
	{
		menu_prefab = CUiManager.create_object("map_senrihin_iconf");
		menu_object = new GameObject2[6];
		FindList.Set(menu_prefab, ref menu_object, new FindList[] {
		    new FindList((int)eOBJECT_ID.BOX, "icon_dropbox"),
		    new FindList((int)eOBJECT_ID.CHARA, "icon_selectchara"),
		    new FindList((int)eOBJECT_ID.FRAME, "chara_select_icon_flame"),
		    new FindList((int)eOBJECT_ID.EFF_01, "ef_tansaku_senrihin_rank01"),
		    new FindList((int)eOBJECT_ID.EFF_02, "ef_tansaku_senrihin_rank02"),
		    new FindList((int)eOBJECT_ID.EFF_03, "ef_tansaku_senrihin_rank03"),
		});

		if ( m_image_load == true )
		{
			GameObject chara_select_icon = menu_object[(int)eOBJECT_ID.CHARA].FindObject("icon_selectchara_obj");
			// m_image_path comes from setup_item_image, run during load.
			UT.SetTexture( chara_select_icon, CUiManager.create_texture( m_image_path ) );
		}
		
		GDCItemData item_data = new GDCItemData( m_itemId );
		// Box column by rarity: level 1 and any unlisted level use column 1, level 2 uses column
		// 2, and levels 3 and 4 share column 3; e.g. RareLevel 4 gives box column 3 while the
		// frame below uses column 4.
		switch ( item_data.RareLevel )
		{
		case 1:
		default:
			menu_object[(int)eOBJECT_ID.BOX].SetUV( 1, 0 );
			break;
		case 2:
			menu_object[(int)eOBJECT_ID.BOX].SetUV( 2, 0 );
			break;
		case 3:
		case 4:
			menu_object[(int)eOBJECT_ID.BOX].SetUV( 3, 0 );
			break;
		}

		// レア度をセットすることで分岐する
		menu_object[(int)eOBJECT_ID.FRAME].GetComponent<ControlButton>().m_sub_id = m_itemId;
		// The frame's column follows the rarity directly, unlike the grouped box columns above.
		menu_object[(int)eOBJECT_ID.FRAME].SetUV( item_data.RareLevel, 0 );

		// Everything but the box starts hidden; set_open or set_open_skip reveals the character
		// and frame.
		menu_object[(int)eOBJECT_ID.CHARA].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.FRAME].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.EFF_01].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.EFF_02].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.EFF_03].SetVisible( false, false );
		
		// Re-creating a box resets it to closed.
		m_isOpen = false;
	}
	// ----------------------------------------------------------------
	// リリース
	// ----------------------------------------------------------------
	override public void release( )
	{
		release_after();
	}
	// ----------------------------------------------------------------
	// リリース
	// ----------------------------------------------------------------
	override public void release_after( )
	{
		// Unregisters and releases the prefab file in reverse of initialize and load; the picture
		// is released only when the flag that loaded it is set.
		CUiManager.remove_prefab( this );
		CUiManager.release_file("map_senrihin_iconf");
		if ( m_image_load == true )
		{
			release_image();
		}
		menu_prefab.Delete();
	}

	// ----------------------------------------------------------------
	// 更新
	// ----------------------------------------------------------------
	override public void update()
	{
	}

	// ----------------------------------------------------------------
	// ボックスを開く演出開始
	// ----------------------------------------------------------------
	public void set_open()
	{
		// キャラを表示
		menu_object[(int)eOBJECT_ID.CHARA].SetVisible( true, false );

		// 演出を再生
		menu_object[(int)eOBJECT_ID.CHARA].SetAnimClip( "001", false );

		menu_object[(int)eOBJECT_ID.FRAME].SetVisible( true, false );
		menu_object[(int)eOBJECT_ID.FRAME].SetAnimClip( "001", false );

		menu_object[(int)eOBJECT_ID.EFF_01].SetVisible( true, false );
		// Only the first effect is shown and played; the second and third stay hidden as create
		// left them.
		menu_object[(int)eOBJECT_ID.EFF_01].SetAnimClip( "Take 001", false );

		m_isOpen = true;
	}

	// ----------------------------------------------------------------
	// ボックスをスキップして 1秒くらいで開く
	// ----------------------------------------------------------------
	public void set_open_skip()
	{
		// キャラを表示
		menu_object[(int)eOBJECT_ID.CHARA].SetVisible( true, false );

		// 演出を再生
		menu_object[(int)eOBJECT_ID.CHARA].SetAnimClip( "002", false );

		menu_object[(int)eOBJECT_ID.FRAME].SetVisible( true, false );
		menu_object[(int)eOBJECT_ID.FRAME].SetAnimClip( "002", false );

		// エフェクトのアニメは非表示に
		menu_object[(int)eOBJECT_ID.EFF_01].SetVisible( false, false );
		// All three effects are hidden and stopped, so a skip that follows set_open cuts off the
		// running effect.
		menu_object[(int)eOBJECT_ID.EFF_02].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.EFF_03].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.EFF_01].StopAnim();
		menu_object[(int)eOBJECT_ID.EFF_02].StopAnim();
		menu_object[(int)eOBJECT_ID.EFF_03].StopAnim();

		m_isOpen = true;
	}

	// ----------------------------------------------------------------
	// ボックスは開かれているか
	// ----------------------------------------------------------------
	public bool is_open()
	{
		// True after either open call until the next create.
		return m_isOpen;
	}

	// ----------------------------------------------------------------
	// レイヤーセット.
	// ----------------------------------------------------------------
	public void set_item_layer( LAYER layer )
	{
	}

	// ----------------------------------------------------------------
	// 画像を読み込む
	// ----------------------------------------------------------------
	void setup_item_image()
	{
		GDCItemData item_data = new GDCItemData( m_itemId );
		// Only the first matching item kind sets a path; an item of none of these kinds leaves it
		// null, so nothing is loaded here or released later.
		if ( item_data.IsCHARA() ) m_image_path = UT.GetCharaBigPath2( item_data.GetCHARACTER().pic );
		else if ( item_data.IsST_SYASI() ) m_image_path = UT.GetSyasiPath2( item_data.GetST_SYASI().Model() );
		else if ( item_data.IsST_CUNIT() ) m_image_path = UT.GetCUnitPath2( item_data.GetST_CUNIT().model );
		else if ( item_data.IsST_ENGINE() ) m_image_path = UT.GetEnginePath2( item_data.GetST_ENGINE().model );
		else if ( item_data.IsST_HEIKI() ) m_image_path = UT.GetPartsPath2( item_data.GetST_HEIKI().model );

		if ( m_image_path != null )
		{
			CUiManager.load_file_tex( m_image_path );
		}
	}

	// ----------------------------------------------------------------
	// 画像を解放する
	// ----------------------------------------------------------------
	void release_image()
	{
		// Null when setup_item_image found no path, matching the skipped load.
		if ( m_image_path != null )
		{
			CUiManager.release_file_tex( m_image_path );
		}
	}
}
