//==============================================================================
/**
@brief	倉庫アイテム　右ウィンドウ
@brief	主にスクロールウィンドウ
**/
//==============================================================================
public class CUiGarageWareHouseItemR : CUiPrefab 
{
	//==========================================================================
	/**
	@brief	パーツのID
	**/
	//==========================================================================
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_USE,
		BTN_SELL,

		MAX
	}

	/// <summary>
	/// Requested button states, kept so that calls made before create take effect in create and
	/// again in start_in_after.
	/// </summary>
	private bool m_btn_sell;
	private bool m_btn_use;

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		// Both buttons start enabled until the controller says otherwise.
		m_btn_use = true;
		m_btn_sell = true;

	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file("list_item_area", null);
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_sokoitem_list", null);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_item_area");
	
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]				= new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)eOBJECT_ID.BTN_USE]			= new GameObject2(menu_prefab.FindObject("btn_2R_shiyou"));
		menu_object[(int)eOBJECT_ID.BTN_SELL]			= new GameObject2(menu_prefab.FindObject("btn_2L_baikyaku"));

		//--- スクロール初期化 ---
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_SOKO_ITEM, menu_prefab, 0, 100 );
		scroll.set_scroll_rest(578, 174, 1124, 582);					// テンキーが出る前の大きさ

		// Applies any state requested before the prefab existed.
		set_enable_btn_use( m_btn_use );
		set_enable_btn_sell( m_btn_sell );
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void start_in_after()
	{
		// Reapplies the stored states after the intro.
		set_enable_btn_use( m_btn_use );
		set_enable_btn_sell( m_btn_sell );
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void release_after()
	{
		// Frees the three files loaded in load, deletes the prefab, then releases the scroll.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_item_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_sokoitem_list");

		menu_prefab.Delete();
		scroll.release();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int get_select_id()
	{
		// Returns -1 before create, so the controller's NORMAL mode ignores the selection until
		// the list exists.
		if( is_create() == false )
		{
			return -1;
		}
		
		return scroll.get_select_id();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void re_create_scroll( int sel = 0 )
	{
		// Rebuilds the scroll with the same id, prefab and size as create, carries over the
		// current scroll touch setting and places the cursor at sel, which defaults to 0.
		scroll.release();
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_SOKO_ITEM, menu_prefab, 0, 100 );
		scroll.set_list_touch_enable( get_enable_scroll_button() );
		scroll.set_scroll_rest(578, 174, 1124, 582);					// テンキーが出る前の大きさ

		scroll.set_cursor( sel );
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_enable_btn_use( bool ean )
	{
		// The state is stored first; until create assigns menu_prefab, only the stored value
		// changes.
		m_btn_use = ean;
		if( menu_prefab == null )
		{
			return;
		}
	
		// Enabled means touch on with full white; disabled means touch off with a half-grey tint.
		if( ean == true )
		{
			menu_object[(int)eOBJECT_ID.BTN_USE].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.BTN_USE].SetColorRGB( new UnityEngine.Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_USE].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.BTN_USE].SetColorRGB( new UnityEngine.Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_enable_btn_sell( bool bus )
	{
		// Same store-then-apply pattern as set_enable_btn_use, for the sell button.
		m_btn_sell = bus;
		
		if( menu_prefab == null )
		{
			return;
		}
		
		if( bus == true )
		{
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB( new UnityEngine.Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB( new UnityEngine.Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		}
	}
}
