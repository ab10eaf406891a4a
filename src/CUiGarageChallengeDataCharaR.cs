/// <summary>
/// Right-hand list panel of the character encyclopedia: a CUiScroll with eight category tabs, shown
/// four at a time over two pages. Buttons 47 to 50 pick slot 0 to 3 on the current page and record
/// m_active_tab as slot + page × 4. Button 51 flips the page between 0 and 1, relabels the strip
/// and restores the highlight if the active tab is on that page. get_select_id and get_press_button
/// pass on the scroll's results.
/// </summary>
public class CUiGarageChallengeDataCharaR : CUiPrefab
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eOBJECT_ID
	{
		WINDOW=0,		//ウィンドウ
		TAB_TEXT,		//タブ切替えテキスト
		TAB_01,			//タブ01
		TAB_02,
		TAB_03,
		TAB_04,

		MAX
	};

	/// <summary>
	/// m_tab_page is 0 or 1, and m_active_tab counts across both pages from 0 to 7; for example,
	/// the third button on page 1 gives 2 + 1 × 4 = 6.
	/// </summary>
	private int m_tab_page;
	private int m_active_tab;


	public CUiGarageChallengeDataCharaR()
	{
		    
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab( this );
		m_tab_page = 0;
		m_active_tab = 0;
	}

	public override void load()
	{
		CUiManager.load_file( "list_zukanchara_area", null );
		CUiManager.load_file( "list_cursor02", null );
		CUiManager.load_file( "list_chara_list", null );
		load_tp();
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object( "list_zukanchara_area" );
		
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[] {
		new FindList( (int)eOBJECT_ID.WINDOW,		"list_listarea" ),
		new FindList( (int)eOBJECT_ID.TAB_TEXT,		"text_charengcenter_zuakn_charatab" ),
		new FindList( (int)eOBJECT_ID.TAB_01,		"btn_list_tab01" ),
		new FindList( (int)eOBJECT_ID.TAB_02,		"btn_list_tab02" ),
		new FindList( (int)eOBJECT_ID.TAB_03,		"btn_list_tab03" ),
		new FindList( (int)eOBJECT_ID.TAB_04,		"btn_list_tab04" ),
		} );
		
		scroll = new CUiScroll();
        // The eight tabs added next are, in this order, the tabs m_active_tab counts over.
        scroll.initialize( eSCROLL_ID.SCROLL_CHARA_MENU01, menu_prefab, 0, 80, -1 );
		scroll.add_tab( eTAB_ID.TAB_HUN );
		scroll.add_tab( eTAB_ID.TAB_MEC );
		scroll.add_tab( eTAB_ID.TAB_SOL );
		scroll.add_tab( eTAB_ID.TAB_NUR );
		scroll.add_tab( eTAB_ID.TAB_WRE );
		scroll.add_tab( eTAB_ID.TAB_ART );
		scroll.add_tab( eTAB_ID.TAB_RID );
		scroll.add_tab( eTAB_ID.TAB_BUT );

		// This rectangle is set again whenever a tab push returns true, so a change here must be
		// repeated in all four tab cases.
		scroll.set_scroll_rest( 578, 187, 1124, 627 );
	}

	public override void start_in_after()
	{
		// The highlight starts on tab 0, matching m_active_tab's initial value.
		scroll.set_current_tab( 0 );
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "list_zukanchara_area" );
		CUiManager.release_file( "list_cursor02" );
		CUiManager.release_file( "list_chara_list" );
		unload_tp();
		menu_prefab.Delete();
		scroll.release();
	}

	public override void update()
	{
		switch( InputManager.GetTouchBtnId(false) )
		{
		case 0:			break;

		case 47:		//タブ切替え・渾身
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				scroll.set_current_tab( 0 );
				// The rest area is reset only when push_tab_01 returns true. m_active_tab is
				// updated either way.
				if( scroll.push_tab_01(false) )
				{
					scroll.set_scroll_rest( 578, 187, 1124, 627 );
				}
				m_active_tab = 0 + ((int)m_tab_page * 4);
			}
			break;

		case 48:		//求道
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				scroll.set_current_tab( 1 );
				if( scroll.push_tab_02(false) )
				{
					scroll.set_scroll_rest( 578, 187, 1124, 627 );
				}
				m_active_tab = 1 + ((int)m_tab_page * 4);
			}
			break;

		case 49:		//剣神
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				scroll.set_current_tab( 2 );
				if( scroll.push_tab_03(false) )
				{
					scroll.set_scroll_rest( 578, 187, 1124, 627 );
				}
				m_active_tab = 2 + ((int)m_tab_page * 4);
			}
			break;

		case 50:		//転生
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				scroll.set_current_tab( 3 );
				if( scroll.push_tab_04(false) )
				{
					scroll.set_scroll_rest( 578, 187, 1124, 627 );
				}
				m_active_tab = 3 + ((int)m_tab_page * 4);
			}
			break;

		//タブ切替ボタン
		case 51:
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				// Cycles 0 → 1 → 0.
				m_tab_page++;
				if( 1 < m_tab_page )
				{
					m_tab_page = 0;
				}
				
				//表示するタブ
				set_tab_text( m_tab_page );
				// The cast to short is lossless because the page is only 0 or 1.
				scroll.set_tab_page( (short)m_tab_page );
			}
			break;
		}
	}

	/// <summary>
	/// Slots 3 and 4 are hidden and untouchable only on a page with no tabs behind them (of the 8
	/// added in create). The highlight returns only if the active
	/// tab lies on the shown page; for example, tab 5 on page 1 gives slot 1.
	/// </summary>
	public void set_tab_text( float page )
	{
		// The highlight is cleared first, so it stays off when the active tab belongs to the other
		// page.
		scroll.set_current_tab( -1 );
		// The page number selects the UV row of the tab label, so page 1 shows the second label
		// row.
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV( 0, page );
		
		if( (m_tab_page * 4) + 2 >= 8 )
		{
			menu_object[(int)eOBJECT_ID.TAB_04].SetVisible( false, false );
			menu_object[(int)eOBJECT_ID.TAB_04].SetTouchEnabled( false );
			
			menu_object[(int)eOBJECT_ID.TAB_03].SetVisible( false, false );
			menu_object[(int)eOBJECT_ID.TAB_03].SetTouchEnabled( false );
		}
		else
		{
			menu_object[(int)eOBJECT_ID.TAB_04].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.TAB_04].SetTouchEnabled( true );
			
			menu_object[(int)eOBJECT_ID.TAB_03].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.TAB_03].SetTouchEnabled( true );
		}
		
		if( ((int)m_tab_page * 4) <= m_active_tab && m_active_tab < ((int)(m_tab_page+1) * 4) )
		{
			// The slot is the active tab mod 4; for example, tab 6 on page 1 highlights slot 2.
			scroll.set_current_tab( m_active_tab % 4 );
		}
	}
	
	public int get_press_button()
	{
		return scroll.get_press_button();
	}
	
	public int get_select_id()
	{
		return scroll.get_select_id();
	}
	
	/// <summary>
	/// The alpha icon pack loads with the list files in load and is released in release_after.
	/// </summary>
	private void load_tp()
	{
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}

	private void unload_tp()
	{
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}
}
