/*
 * Right-hand list panel for choosing characters to sell. It builds a tabbed, sortable character
 * scroll, tracks which tab and tab page are shown, and draws per-row markers for team membership,
 * new, favourite and the chosen sale slots. initialize must run before create, because create
 * reads the cursor position and starting tab that initialize stores; load and release_after load
 * and free the same files. update turns tab taps into a highlighted tab, a combined tab index and
 * a page, then redraws the markers. m_list_chara maps scroll positions to character serials and is
 * re-read after sorting; m_select_item holds, per sale slot, the row id placed there or -1.
 */
using System.Collections.Generic;
using UnityEngine;

//==============================================================================
/**
@brief	キャラクター売却の右スクロール
**/
//==============================================================================
public class CUiGarageWareHouseCharaSellR : CUiPrefab 
{
	//==========================================================================
	//==========================================================================
	enum eOBJECT_ID
	{
		/// <summary>
		/// Indexes into menu_object; MAX sizes that array, so a new entry must go before MAX and be
		/// assigned in create.
		/// </summary>
		WINDOW = 0,
		TAB_TEXT,
		BTN_SELL,
		BTN_ALL_OFF,

		MAX
	}

	//=== チャラリスト ===
	private List<int>	m_list_chara;

	//=== タブ選択 ===
	private	int m_tab_Id;

	//=== 選択情報 ===
	private int[]			m_select_item;
	/// <summary>
	/// Used as the tab page number, 0 or 1, not as a count of chosen items: update toggles it with
	/// the fifth tab button, and it feeds set_tab_page and the V offset of the tab-name strip.
	/// </summary>
	private int				m_select_item_num;
	/// <summary>
	/// Cursor position passed to initialize; a negative value (the default -1) makes create skip
	/// restoring the starting tab and cursor.
	/// </summary>
	private	int				m_item_num_max;
	/// <summary>
	/// Starting sort tab from initialize; only TAB_HUN, TAB_MEC, TAB_SOL, TAB_NUR, TAB_WRE and
	/// TAB_ART move the tab in create, and any other value leaves tab 0.
	/// </summary>
	private	eTAB_ID			m_einit_tab;
	/// <summary>
	/// Label showing the current sort description; sort_scroll_list refreshes it.
	/// </summary>
	private Text			m_tab_str;

	//==========================================================================
	/**
	@brief		アイテム売却リスト初期化
	@param		なし
	@return		なし
	**/
	//==========================================================================
	public void initialize(int init_item_num_max = -1, eTAB_ID init_tab = eTAB_ID.TAB_DUMMY )
	{
		// Read from CUiScroll's static TAB_CHARA list whatever tab is shown; get_select_serial_id
		// indexes it by scroll position.
		m_list_chara = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);

		CUiManager.add_prefab(this);
		// Tab 0 on page 0 is the starting state; create may move both when m_item_num_max is not
		// negative.
		m_tab_Id = 0;
		m_select_item_num = 0;
		m_item_num_max = init_item_num_max;
		m_einit_tab = init_tab;
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void load()
	{
		// Each file loaded here is released by name in release_after, so the two lists must stay
		// in step.
		CUiManager.load_file("list_charaslct03_area", null);
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_chara_list", null);
		list_tab_texture_load();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void create()
	{
		// Instantiated from the file loaded in load, so load must have run first.
		menu_prefab = CUiManager.create_object("list_charaslct03_area");
	
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]				= new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)eOBJECT_ID.TAB_TEXT]			= new GameObject2(menu_prefab.FindObject("list_4tabname01"));
		menu_object[(int)eOBJECT_ID.BTN_SELL]			= new GameObject2(menu_prefab.FindObject("btn_1C_baikyaku"));
		menu_object[(int)eOBJECT_ID.BTN_ALL_OFF]		= new GameObject2(menu_prefab.FindObject("btn_2L_hazusu"));


		//--- スクロール初期化 ---
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_CHARA, menu_prefab, 0, 80);
		// Eleven tabs are added, four per page: indices 0-3 form page 0, 4-7 page 1 and 8-10 page
		// 2. A tab's index equals its button slot plus page times 4, which is how update builds
		// m_tab_Id; re_create_scroll repeats this list and must keep the same order.
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_HUN );							// 闘魂値[優先：RANK,機甲師,機甲兵]
		scroll.add_tab( eTAB_ID.TAB_MEC );							// 機甲師[優先：RANK,闘魂値,機甲兵]
		scroll.add_tab( eTAB_ID.TAB_SOL );							// 機甲兵[優先：RANK,闘魂値,機甲師]
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_NUR );							// 看護師[優先：RANK,整備士,砲雷撃手]
		scroll.add_tab( eTAB_ID.TAB_WRE );							// 整備士[優先：RANK,看護師,砲雷撃手]
		scroll.add_tab( eTAB_ID.TAB_ART );							// 砲雷撃手[優先：RANK,看護師,整備士]
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_RID );							// 乗機族[TRIBE]
		scroll.add_tab( eTAB_ID.TAB_BUT );							// Button
		scroll.set_scroll_rest(579, 187, 1124, 530);					// テンキーが出る前の大きさ
		
		//-- セット ---
		m_tab_str = Text.Find(menu_prefab, "text_list_soto");
		// The label starts with the TAB_CHARA sort text; sort_scroll_list later switches it to the
		// current tab's text.
		m_tab_str.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHARA));


		// Example: init_tab TAB_WRE sets m_tab_Id to 6, bumps the page from 0 to 1 and presses the
		// third button, which matches index 6 in the tab list above.
		if( m_item_num_max >= 0 )
		{
			switch( m_einit_tab )
			{
				case eTAB_ID.TAB_HUN:
					m_tab_Id = 1;
					scroll.push_tab_02(false);
					break;

				case eTAB_ID.TAB_MEC:
					m_tab_Id = 2;
					scroll.push_tab_03(false);
					break;

				case eTAB_ID.TAB_SOL:
					m_tab_Id = 3;
					scroll.push_tab_04(false);
					break;

				case eTAB_ID.TAB_NUR:
					m_tab_Id = 5;
					// The page becomes 1 because initialize reset it to 0 just before.
					m_select_item_num++;
					scroll.set_tab_page( (short)m_select_item_num );
					scroll.push_tab_02(false);
					break;

				case eTAB_ID.TAB_WRE:
					m_tab_Id = 6;
					m_select_item_num++;
					scroll.set_tab_page( (short)m_select_item_num );
					scroll.push_tab_03(false);
					break;

				case eTAB_ID.TAB_ART:
					m_tab_Id = 7;
					m_select_item_num++;
					scroll.set_tab_page( (short)m_select_item_num );
					scroll.push_tab_04(false);
					break;
			}

			// set_cursor receives the stored m_item_num_max even when no case above matched.
			scroll.set_cursor(m_item_num_max);
			// Redraws the tab-name strip for the page and highlights the button that belongs to
			// m_tab_Id.
			set_tab_text( m_select_item_num );
			menu_prefab.SetAnimClip("Take 001", true);
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void release_after()
	{
		// Unregisters first, then frees every file that load loaded, deletes the prefab and
		// releases the scroll.
		CUiManager.remove_prefab(this);

		CUiManager.release_file("list_charaslct03_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_chara_list");
		list_tab_texture_release();

		menu_prefab.Delete();

		scroll.release();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void start_in_before()
	{
		// Both action buttons start greyed out and untouchable; they stay that way until
		// set_enable_sell or set_enable_all_off turns them on.
		set_enable_all_off(false);
		set_enable_sell(false);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void start_in_after()
	{
		// After the intro the tab highlight is reapplied and both buttons are disabled again, so
		// any enabling done before this point is undone.
		set_tab_text( m_select_item_num );
		set_enable_all_off(false);
		set_enable_sell(false);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void update()
	{
		// Set by any of the four tab buttons; the marker redraw waits until after the switch so it
		// runs once per frame.
		bool reset_select_item = false;

		// Each case acts only on release, so a press that is still held does nothing.
		int touch_id = InputManager.GetTouchBtnId();
		switch (touch_id)
		{
			case 0:
				break;
				
			//=== タブ(A to Z) ===
			case (int)eCUI_BTN_ID.SCROLL_TAP1:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						
					// The first button always maps to m_tab_Id 0 whatever the page, and
					// set_tab_text highlights button 0 on every page for that value.
					scroll.set_current_tab( 0 );
					scroll.push_tab_01( false );
					reset_select_item = true;
					m_tab_Id = 0;
				}
				break;

			case (int)eCUI_BTN_ID.SCROLL_TAP2:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						
					scroll.set_current_tab( 1 );
					scroll.push_tab_02( false );
					reset_select_item = true;
					// The combined index is button plus page times 4: on page 1 this gives 5, the
					// TAB_NUR entry.
					m_tab_Id = 1 + (m_select_item_num * 4);
				}
				break;

			case (int)eCUI_BTN_ID.SCROLL_TAP3:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						
					scroll.set_current_tab( 2 );
					scroll.push_tab_03( false );
					reset_select_item = true;
					m_tab_Id = 2 + (m_select_item_num * 4);
				}
				break;

			case (int)eCUI_BTN_ID.SCROLL_TAP4:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						
					scroll.set_current_tab( 3 );
					scroll.push_tab_04( false );
					reset_select_item = true;
					m_tab_Id = 3 + (m_select_item_num * 4);
				}
				break;

			case (int)eCUI_BTN_ID.SCROLL_TAP5:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					
					// The page alternates between 0 and 1, because any value above 1 wraps back to
					// 0.
					m_select_item_num++;
					if( 1 < m_select_item_num )
					{
						m_select_item_num = 0;
					}

					// Only the label and page change; m_tab_Id keeps the old tab, so its highlight
					// shows only if that tab lies on the new page.
					set_tab_text( m_select_item_num );
					scroll.set_tab_page( (short)m_select_item_num );
				}
				break;
		}

		if( reset_select_item )
		{
			// Rebuilds every row's markers from current data after a tab change.
			re_set_select_item_icon();
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_enable_sell( bool ison )
	{
		// A half-brightness grey tint with touch off marks the button as disabled; full white with
		// touch on re-enables it.
		if( ison == false )
		{
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled( false );
		}

		if( ison == true )
		{
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled( true );
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_enable_all_off( bool on )
	{
		// Same grey and white scheme as set_enable_sell, applied to the all-off button.
		if( on == false )
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( false );
		}

		if( on == true )
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( true );
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_tab_text( float y )
	{
		// Clears the highlight first, so no button stays lit when m_tab_Id lies on another page.
		// The parameter is the page, used as the V offset of the tab-name strip.
		scroll.set_current_tab( -1 );
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV( 0.0f, y );

		if( m_tab_Id == 0 )
		{
			scroll.set_current_tab( 0 );
		}
		// Example: on page 1 with m_tab_Id 6, the test 4 <= 6 < 8 holds, so button 6 % 4 = 2 is
		// highlighted; on page 0 the test fails and nothing is lit.
		if( ((m_select_item_num * 4) <= m_tab_Id) && (m_tab_Id < ((m_select_item_num + 1) * 4)) )
		{
			scroll.set_current_tab( (m_tab_Id % 4) );
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void sort_scroll_list( int[] sort_num, bool[] sort_tag )
	{
		// After sorting, the cached serial list is re-read so that scroll positions map to the new
		// order.
		scroll.sort_character( sort_num, sort_tag );
		m_list_chara = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);

		// The label then shows the sort text of whichever tab the scroll reports as current.
		m_tab_str.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_init_select_item( int[] init_sale_item )
	{
		// Copied into a fresh array, so later changes to the caller's array do not affect the
		// slots.
		m_select_item = new int[init_sale_item.Length];
		for( int loop=0 ; loop<init_sale_item.Length ; loop++ )
		{
			m_select_item[loop] = init_sale_item[loop];
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void set_select_item_icon( int del_number, int set_scroll_id )
	{
		// 外します
		if( set_scroll_id < 1 )
		{
			// A set_scroll_id below 1 means remove. A negative slot index or a slot already at -1
			// is ignored; otherwise the row's marker is hidden and the slot cleared. m_select_item
			// must already exist, from set_init_select_item or re_create_scroll, and del_number
			// must be below its length.
			if( (0 <= del_number) && (m_select_item[del_number] != -1) )
			{
				GameObject2 _temp_object;
				_temp_object= new GameObject2( scroll.get_scroll_item_serial(m_select_item[del_number]).FindObject("list_select") );
				_temp_object.SetVisible(false, false);
				m_select_item[del_number] = -1;
			}
		}
		// はめます
		else
		{
			GameObject2 _temp_object;
			// The row is looked up before the slot check, so a negative del_number still does the
			// lookup but changes nothing.
			_temp_object= new GameObject2( scroll.get_scroll_item_serial(set_scroll_id).FindObject("list_select") );
		
			if( 0 <= del_number )
			{
				_temp_object.SetVisible(true, false);
				// The marker's UV comes from the slot index: column del_number % 4 and row 2 +
				// del_number / 4, so slot 5 gives column 1, row 3.
				_temp_object.SetUV( del_number % 4, 2 + (int)del_number/4 );
				m_select_item[del_number] = set_scroll_id;
			}
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int get_select_scroll_id()
	{
		// Returns -1 before create, when the scroll does not exist yet.
		if( is_create() == false )
		{
			return -1;
		}

		return scroll.get_select_id();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public int get_select_serial_id()
	{
		// Unlike get_select_scroll_id, this overload has no creation check, so the scroll must
		// already exist.
		int select_scroll_id = scroll.get_select_id();
		return get_select_serial_id( select_scroll_id );
	}
	public int get_select_serial_id( int scroll_id )
	{
		// A scroll id outside the list returns -1 instead of throwing.
		if( 0 <= scroll_id && scroll_id < m_list_chara.Count )
		{
			return m_list_chara[scroll_id];
		}
		return -1;
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void update_chara_list()
	{
		// Re-reads the static TAB_CHARA list; call it after the character set changes so scroll
		// positions stay mapped to the right serials.
		m_list_chara = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void re_create_scroll()
	{
		// The old scroll is released, then a new one is built on the same prefab with the same
		// parameters and tab list as create.
		scroll.release();
		scroll = null;
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_CHARA, menu_prefab, 0, 80);
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_HUN );							// 闘魂値[優先：RANK,機甲師,機甲兵]
		scroll.add_tab( eTAB_ID.TAB_MEC );							// 機甲師[優先：RANK,闘魂値,機甲兵]
		scroll.add_tab( eTAB_ID.TAB_SOL );							// 機甲兵[優先：RANK,闘魂値,機甲師]
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_NUR );							// 看護師[優先：RANK,整備士,砲雷撃手]
		scroll.add_tab( eTAB_ID.TAB_WRE );							// 整備士[優先：RANK,看護師,砲雷撃手]
		scroll.add_tab( eTAB_ID.TAB_ART );							// 砲雷撃手[優先：RANK,看護師,整備士]
		scroll.add_tab( eTAB_ID.TAB_CHARA );						// 取得順
		scroll.add_tab( eTAB_ID.TAB_RID );							// 乗機族[TRIBE]
		scroll.add_tab( eTAB_ID.TAB_BUT );							// Button
		scroll.set_scroll_rest(579, 187, 1124, 530);					// テンキーが出る前の大きさ

		// タブをもとに戻す
		scroll.set_tab_page( (short)(m_tab_Id / 4) );
		// m_tab_Id is split into a page (m_tab_Id / 4) and a button (m_tab_Id % 4), and button 0
		// needs no press. Example: m_tab_Id 6 selects page 1 and presses the third button.
		switch( m_tab_Id % 4 )
		{
			case 1:
				scroll.push_tab_02(false);
				scroll.set_current_tab( 1 );
				break;

			case 2:
				scroll.push_tab_03(false);
				scroll.set_current_tab( 2 );
				break;

			case 3:
				scroll.push_tab_04(false);
				scroll.set_current_tab( 3 );
				break;
		}
		// The page is then set back to the one the user was viewing. With m_tab_Id 6 and page 0,
		// set_tab_text(0) finds 6 outside 0-3 and leaves no button lit.
		scroll.set_tab_page( (short)m_select_item_num );
		set_tab_text( m_select_item_num );

		// The rebuild discards sale selections and leaves five empty slots, which cover marker UV
		// rows 2 and 3.
		m_select_item = new int[5]{ -1,-1,-1,-1,-1 };
		re_set_select_item_icon();
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void re_set_select_item_icon()
	{
		//-- OFFにしてしまう ---
		for( int i = 0; i < scroll.get_max_list(); i++ )
		{
			// Every row first loses its three overlays, so nothing from an earlier draw remains.
			UT.SetVisible( scroll.get_list_object(i).FindObject("list_select"), false );
			UT.SetVisible( scroll.get_list_object(i).FindObject("icon_challecenter_new"), false );
			UT.SetVisible( scroll.get_list_object(i).FindObject("list_favkey"), false );
		}

		//--- 表示物セット ----
		for( int i = 0; i < scroll.get_max_list(); i++ )
		{
			// Rows whose active id is negative are skipped.
			var scroll_id = scroll.get_active_id(i);
			if (scroll_id >= 0)
			{
				// The scroll position is mapped to a serial through m_list_chara; the team marker,
				// new icon and favourite key are then looked up by that serial.
				int id        = get_select_serial_id(scroll_id);
				_ST_ITEM data = UserWork.GetParts(id);
				if (UserWork.IsCharaBelongToTeam(id))
				{
					UT.SetVisible( scroll.get_scroll_item_serial(id).FindObject("list_select"), true );
				}

				//-- New判定 ---
				if (data.IsNew())
				{
					UT.SetVisible( scroll.get_scroll_item_serial(id).FindObject("icon_challecenter_new"), true );
				}
				
				//--- お気に入り判定 ---
				if (data.HasPossessFlag2)
				{
					UT.SetVisible( scroll.get_scroll_item_serial(id).FindObject("list_favkey"), true );
				}
			}
		}

		//-- 選択したものを表示 ---
		if( m_select_item == null )
		{
			// Without a selection array, only the team, new and favourite overlays are drawn.
			return;
		}
		for( int loop=0 ; loop<m_select_item.Length ; loop++ )
		{
			// Only positive slot values are drawn, so both -1 and 0 are skipped. Rows that are not
			// currently visible are left alone, and the UV follows the same slot-to-cell rule as
			// set_select_item_icon.
			if( 0 < m_select_item[loop] )
			{
				GameObject2 list_object = scroll.get_scroll_item_serial(m_select_item[loop]);
				if( list_object.GetVisible() == true )
				{
					GameObject2 select_icon= new GameObject2( list_object.FindObject("list_select") );
					select_icon.SetVisible( true, false );
					select_icon.SetUV( loop % 4, 2 + (int)loop/4 );
				}
			}
		}
	}

	//==========================================================================
	/**
	@brief		タブテキスト読込開始
	@param		なし
	@return		なし
	**/
	//==========================================================================
	private void list_tab_texture_load()
	{
		// Called from load and undone by list_tab_texture_release in release_after; both use the
		// same path.
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_chara_alpha_s");
	}

	//==========================================================================
	/**
	@brief		タブテキスト読込開放
	@param		なし
	@return		なし
	**/
	//==========================================================================
	private void list_tab_texture_release()
	{
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_chara_alpha_s");
	}
}
