/*
 * Shows a purchase panel for up to five shop items. Each row gets an item name and its gold price.
 * The selected row fills a detail area with the display name, the held count, a further text and
 * the large card icon, and it decides whether OK may be pressed. initialize must run before load,
 * because load and release_after walk m_item to load and free each item's card texture under the
 * same key. create finds the scene objects and text fields by name, fills the list and selects row
 * 0, and start_in_after selects row 0 again each time the panel comes in.
 */
using UnityEngine;

public class CUiGarageShopItemL : CUiPrefab
{
	//-------------------------------------------------------
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_OK,
		ITEM_ICON,
		BTN_ITEM01,
		BTN_ITEM02,
		BTN_ITEM03,
		BTN_ITEM04,
		BTN_ITEM05,
		CURSOR,
		IS_BUY,
		MAX,
	}
	//-------------------------------------------------------
	private enum eTEXT_ID
	{
		TEXT_BUY_NAME = 0,
		TEXT_BUY_HELD,
		TEXT_ITEM_BUY02,
		TEXT_ITEM_NAME01,
		TEXT_ITEM_NAME02,
		TEXT_ITEM_NAME03,
		TEXT_ITEM_NAME04,
		TEXT_ITEM_NAME05,
		TEXT_ITEM_GOLD01,
		TEXT_ITEM_GOLD02,
		TEXT_ITEM_GOLD03,
		TEXT_ITEM_GOLD04,
		TEXT_ITEM_GOLD05,
		MAX,
	}

	/// <summary>
	/// Row i+1 shows item i. set_item_list and set_select_item index five-slot tables by position,
	/// so only five entries can appear.
	/// </summary>
	AGShopItem[] m_item = null;
	Text[] m_text = new Text[(int)eTEXT_ID.MAX];
	/// <summary>
	/// Held-count ceiling, replaced by initialize. A held count at or above it shows the IS_BUY
	/// marker and disables OK.
	/// </summary>
	int m_max = 999;
	// -------------------------------------------------------
	public CUiGarageShopItemL()
	{
	}
	// -------------------------------------------------------
	public void initialize( AGShopItem[] item, int max )
	{
		// Registers with CUiManager; release_after removes it again, so the two calls pair up.
		CUiManager.add_prefab( this );
		m_item = item;
		m_max = max;
	}
	// -------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "shop_item_buy02", "textmesh" );
		// load_resource walks m_item, so initialize has to have supplied the items before load
		// runs.
		load_resource();
	}
	// -------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "shop_item_buy02" );
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set( menu_prefab, ref menu_object, new FindList[]
		{
			new FindList( (int)eOBJECT_ID.WINDOW, "bg_souko_item" ),
			new FindList( (int)eOBJECT_ID.BTN_OK, "btn_1C_ok" ),
			new FindList( (int)eOBJECT_ID.ITEM_ICON, "bg_souko_itemdummy" ), // アイコンはshopitemから取る。
			new FindList( (int)eOBJECT_ID.BTN_ITEM01, "btn_shop_item_select01" ),
			new FindList( (int)eOBJECT_ID.BTN_ITEM02, "btn_shop_item_select02" ),
			new FindList( (int)eOBJECT_ID.BTN_ITEM03, "btn_shop_item_select03" ),
			new FindList( (int)eOBJECT_ID.BTN_ITEM04, "btn_shop_item_select04" ),
			new FindList( (int)eOBJECT_ID.BTN_ITEM05, "btn_shop_item_select05" ),
			new FindList( (int)eOBJECT_ID.CURSOR, "list_selectnow" ),
			new FindList( (int)eOBJECT_ID.IS_BUY, "text_shop_item_buy01" )
		} );

		// Seven entries: the icon, the five row buttons and the cursor. WINDOW, BTN_OK and IS_BUY
		// are left out.
		visible_object = new GameObject2[7];
		visible_object[0] = menu_object[(int)eOBJECT_ID.ITEM_ICON];
		visible_object[1] = menu_object[(int)eOBJECT_ID.BTN_ITEM01];
		visible_object[2] = menu_object[(int)eOBJECT_ID.BTN_ITEM02];
		visible_object[3] = menu_object[(int)eOBJECT_ID.BTN_ITEM03];
		visible_object[4] = menu_object[(int)eOBJECT_ID.BTN_ITEM04];
		visible_object[5] = menu_object[(int)eOBJECT_ID.BTN_ITEM05];
		visible_object[6] = menu_object[(int)eOBJECT_ID.CURSOR];


		// The IS_BUY marker starts hidden; set_select_item shows it again once the held count
		// reaches m_max.
		menu_object[(int)eOBJECT_ID.IS_BUY].SetVisible( false, false );
		FindList.Text( menu_prefab, ref m_text, new FindList[]
		{
			new FindList( (int)eTEXT_ID.TEXT_BUY_NAME, "text_shop_item_buy_name" ),
			new FindList( (int)eTEXT_ID.TEXT_BUY_HELD, "num_shop_item_buy_held" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_BUY02, "text_shop_item_buy02" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_NAME01, "text_shop_item_title01" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_NAME02, "text_shop_item_title02" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_NAME03, "text_shop_item_title03" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_NAME04, "text_shop_item_title04" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_NAME05, "text_shop_item_title05" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_GOLD01, "num_shop_item_title01" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_GOLD02, "num_shop_item_title02" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_GOLD03, "num_shop_item_title03" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_GOLD04, "num_shop_item_title04" ),
			new FindList( (int)eTEXT_ID.TEXT_ITEM_GOLD05, "num_shop_item_title05" ),
		} );

		// Must follow FindList.Text so m_text is resolved; set_select_item(0) also needs
		// menu_object and m_item in place.
		set_item_list( m_item );
		set_select_item( 0 );
	}
	// -------------------------------------------------------
	public override void release_after()
	{
		// Unregisters and frees the prefab file, then the per-item textures that load requested,
		// and finally deletes the prefab object.
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "shop_item_buy02" );
		release_resource();
		menu_prefab.Delete();
	}
	//-------------------------------------------------------
	public override void start_in_before()
	{
		// Halts the animations of the row buttons and the cursor before the panel comes in; the
		// icon, OK button and window are not touched.
		menu_object[(int)eOBJECT_ID.BTN_ITEM01].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_ITEM02].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_ITEM03].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_ITEM04].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_ITEM05].StopAnim( false );
		menu_object[(int)eOBJECT_ID.CURSOR].StopAnim( false );
	}
	//-------------------------------------------------------
	public override void start_in_after()
	{
		// Resets the selection to the first row on every entry, so the cursor and detail area
		// match row 0.
		set_select_item( 0 );
	}
	// -------------------------------------------------------
	public override void update()
	{

		// During the buy-OK tutorial step, the OK button is handed to Menu.SetTutorialButton on
		// every frame.
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.ITEM_BUY_OK )
		{
			Menu.SetTutorialButton( menu_object[(int)eOBJECT_ID.BTN_OK].m_obj, null );
		}
	}
	// -------------------------------------------------------
	public void set_item_list( AGShopItem[] item_array )
	{
		// Position i maps to the name and gold text fields of row i+1.
		int[] eobj_item_name = new int[] { (int)eTEXT_ID.TEXT_ITEM_NAME01, (int)eTEXT_ID.TEXT_ITEM_NAME02, (int)eTEXT_ID.TEXT_ITEM_NAME03, (int)eTEXT_ID.TEXT_ITEM_NAME04, (int)eTEXT_ID.TEXT_ITEM_NAME05 };
		int[] eobj_item_gold = new int[] { (int)eTEXT_ID.TEXT_ITEM_GOLD01, (int)eTEXT_ID.TEXT_ITEM_GOLD02, (int)eTEXT_ID.TEXT_ITEM_GOLD03, (int)eTEXT_ID.TEXT_ITEM_GOLD04, (int)eTEXT_ID.TEXT_ITEM_GOLD05 };

		for( int i = 0, max = item_array.Length; i < max; i++ )
		{
			GDCItemData data = new GDCItemData( item_array[i].item_id );

			m_text[eobj_item_name[i]].SetText( data.Name() );
			// Example: an item with gold 300 shows "300 G". The name comes from GDCItemData for
			// that item_id.
			m_text[eobj_item_gold[i]].SetText( item_array[i].gold.ToString()+" G" );
		}
	}
	// -------------------------------------------------------
	public void set_select_item( int id )
	{
		// These are the inner "_ui" children of each row button; the chosen one supplies the
		// cursor's Y position. id must be 0 to 4 and also a valid index into m_item.
		GameObject[] eobj_item = new GameObject[]
		{
			menu_object[ (int)eOBJECT_ID.BTN_ITEM01 ].FindObject( "btn_shop_item_select01_ui" ),
			menu_object[ (int)eOBJECT_ID.BTN_ITEM02 ].FindObject( "btn_shop_item_select02_ui" ),
			menu_object[ (int)eOBJECT_ID.BTN_ITEM03 ].FindObject( "btn_shop_item_select03_ui" ),
			menu_object[ (int)eOBJECT_ID.BTN_ITEM04 ].FindObject( "btn_shop_item_select04_ui" ),
			menu_object[ (int)eOBJECT_ID.BTN_ITEM05 ].FindObject( "btn_shop_item_select05_ui" )
		};

		// Only Y is copied, so the cursor keeps its own X and slides vertically to the chosen row.
		float posy = new GameObject2( eobj_item[id] ).GetPosY();
		new GameObject2( menu_object[(int)eOBJECT_ID.CURSOR].FindObject( "list_selectnow_ui" ) ).SetPosY( posy );

		GDCItemData data = new GDCItemData( m_item[id].item_id );

		// The held count comes from UserWork normally, but from Menu.m_tutorial_item_num while the
		// tutorial runs.
		int item_num = 0;
		if( Menu.IsTutorial() == false )
		{
			item_num = UserWork.GetItemNum( m_item[id].item_id );
		}
		else
		{
			item_num = Menu.m_tutorial_item_num;
		}
		
		m_text[(int)eTEXT_ID.TEXT_BUY_NAME].SetText( data.CardDispName() );
		m_text[(int)eTEXT_ID.TEXT_BUY_HELD].SetText( item_num.ToString() );
		m_text[(int)eTEXT_ID.TEXT_ITEM_BUY02].SetText( data.GetUrine() );

		// Example with m_max 99: holding 99 shows the marker, and holding 98 hides it.
		if( item_num >= m_max )
		{
			menu_object[(int)eOBJECT_ID.IS_BUY].SetVisible( true, false );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.IS_BUY].SetVisible( false, false );
		}

		// Outside the tutorial, OK is enabled only when gold covers the price and the held count
		// is below m_max. For example, a price of 500 with 300 gold disables it. The tutorial
		// always enables OK.
		int gold = UserWork.Gold;
		if( Menu.IsTutorial() == false )
		{
			set_ebable_btn_ok( (gold >= m_item[id].gold) && (item_num < m_max) );
		}
		else
		{
			set_ebable_btn_ok( true );
		}

		// Swaps in the selected item's large card texture, which load_resource requested
		// beforehand.
		menu_object[(int)eOBJECT_ID.ITEM_ICON].SetTexture( CUiManager.create_texture( UT.GetCardBigPath( m_item[id].item_id ) ) );
	}
	// -------------------------------------------------------
	public void set_ebable_btn_ok( bool is_enable )
	{
		// Enabled draws the button in full white; disabled tints it to half brightness and also
		// blocks touches, so the look and the input state change together.
		if( is_enable )
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new Color( 1f, 1f, 1f, 1f ) );
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( true );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1f ) );
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( false );
		}
	}
	// -------------------------------------------------------
	void load_resource()
	{
		// Requests each item's large card texture. release_resource frees the same keys, so both
		// methods must see the same m_item.
		foreach( AGShopItem item in m_item )
		{
			CUiManager.load_file_tex( UT.GetCardBigPath( item.item_id ) );
		}
	}
	// -------------------------------------------------------
	void release_resource()
	{
		// Mirrors load_resource, freeing each texture it requested.
		foreach( AGShopItem item in m_item )
		{
			CUiManager.release_file_tex( UT.GetCardBigPath( item.item_id ) );
		}
	}
	// -------------------------------------------------------
}
