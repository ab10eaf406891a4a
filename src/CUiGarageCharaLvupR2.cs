/*
 * Shows a scrollable character list and marks its rows with frames for team members, the base
 * character, the skill-take character and numbered material positions. Callers set these
 * selections after initialize, which resets them to -1, and before create, which draws the first
 * frames from them. update blinks the base character's frame when it is in the team, handles four
 * tab buttons and a page button, and redraws all frames after a tab change. chara_list maps scroll
 * indices to character serials and is re-read after every sort, so lookups follow the new order.
 */
using UnityEngine;
using System.Collections.Generic;
using valnetor;

/**
 * キャラ強化選択ウィジェット
 */
public class CUiGarageCharaLvupR2 : CUiPrefab
{
	#region Enum定義
	enum eOBJECT_ID
	{
		WINDOW = 0,					//!< ウィンドウ

		TAB_TEXT,					//!< タブの文言

		MAX
	};
	#endregion


	/// <summary>
	/// Character serials in scroll order; get_select_serial_id indexes it with a scroll index.
	/// </summary>
	private List<int> chara_list;
	/// <summary>
	/// Tab page 0 to 2; each page holds four tab slots, so a tab's overall index is slot + page *
	/// 4.
	/// </summary>
	private int tab_page;
	private int base_chara_serial_id;		// 強化対象
	private bool is_base_in_team;	// 強化対象がチームメンバーか

	private int skill_take_chara_id;
	private int[] select_items;
	/// <summary>
	/// Counter for the base character's blink; runs 0 to 59 and wraps.
	/// </summary>
	private int blink_count;
	/// <summary>
	/// Overall index of the tab chosen last; set_tab_text uses it to reselect that tab when its
	/// page comes back.
	/// </summary>
	private int current_tab;

	private Text sort_text;

	/**
	 * コンストラクタ
	 */
	public CUiGarageCharaLvupR2()
	{
	}

	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab( this );
		chara_list = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA );
		tab_page = 0;
		// -1 means no character; create and refresh_select_item_icon frame only ids above 0.
		base_chara_serial_id = -1;
		is_base_in_team = false;
		skill_take_chara_id = -1;
		blink_count = 0;
		current_tab = 0;
	}
	
	/**
	 * データのロード.
	 */
	public override void load()
	{
		CUiManager.load_file( "list_charaslct02_area", null );
		CUiManager.load_file( "list_cursor02", null );
		CUiManager.load_file( "list_chara_list", null );
		load_icon_textures();
	}
	
	/**
	 * データのクリエイト.
	 */
	public override void create()
	{
		// プレハブからオブジェクトを生成
		menu_prefab = CUiManager.create_object( "list_charaslct02_area" );
		
		// オブジェクトの設定
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]    = new GameObject2( menu_prefab.FindObject( "list_listarea" ) );
		
		menu_object[(int)eOBJECT_ID.TAB_TEXT]  = new GameObject2( menu_prefab.FindObject( "list_4tabname01" ) );
		
		// The scroll owns the rows; the tabs registered below are the ones set_current_tab and
		// set_tab_page choose among.
		scroll = new CUiScroll();

			scroll.initialize(
			eSCROLL_ID.SCROLL_CHARA,
			menu_prefab,
			0,
			100,
			-1
		);

		scroll.add_tab( eTAB_ID.TAB_CHARA );
		scroll.add_tab( eTAB_ID.TAB_HUN );
		scroll.add_tab( eTAB_ID.TAB_MEC );
		scroll.add_tab( eTAB_ID.TAB_SOL );
		scroll.add_tab( eTAB_ID.TAB_CHARA );
		scroll.add_tab( eTAB_ID.TAB_NUR );
		scroll.add_tab( eTAB_ID.TAB_WRE );
		scroll.add_tab( eTAB_ID.TAB_ART );
		scroll.add_tab( eTAB_ID.TAB_ALL );

		scroll.add_tab( eTAB_ID.TAB_RID );
		scroll.add_tab( eTAB_ID.TAB_BUT );


		scroll.set_scroll_rest
		(
			579,
			187,
			1122,
			531
		);

		
		// Position i gets a numbered frame at column i % 4, row 2 + i / 4; for example position 5
		// gives (1, 3). Values of 0 or less mean an empty position.
		if( select_items != null )
		{
			for( int i = 0, z = select_items.Length; i < z; ++i )
			{
				if( select_items[i] > 0 )
				{
					GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( select_items[i] ).FindObject("list_select") );
					wk.SetVisible( true, false );
					wk.SetUV( i % 4, 2 + (i / 4) );
				}
			}
		}
		// A base character outside the team gets a steady frame at UV (2, 0); one in the team is
		// drawn by update's blink instead.
		if( is_base_in_team == false )
		{
			if( base_chara_serial_id > 0 )
			{
				GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( base_chara_serial_id ).FindObject("list_select") );
				wk.SetVisible( true, false );
				wk.SetUV( 2, 0 );
			}
		}
		// The skill-take character's frame uses UV (3, 0).
		if( skill_take_chara_id > 0 )
		{
			GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( skill_take_chara_id ).FindObject("list_select") );
			wk.SetVisible( true, false );
			wk.SetUV( 3, 0 );
		}

		sort_text = Text.Find( menu_prefab,	"text_list_soto" );
		sort_text.SetText( UserWork.SortConfig.get_current_sort_text( eTAB_ID.TAB_CHARA ) );
	}

	/**
	 * データの解放.
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file( "list_charaslct02_area" );
		CUiManager.release_file( "list_cursor02" );
		CUiManager.release_file( "list_chara_list" );
		release_icon_textures();

		menu_prefab.Delete();
		scroll.release();
	}
	
	/**
	 * 開始後の後処理.
	 */
	public override void start_in_after()
	{
    	// Each start opens on tab slot 0.
    	scroll.set_current_tab( 0 );
	}
	
	/**
	 * 更新.
	 */
	public override void update()
	{
		bool wk_flg = false;

		// The frame shows UV (0,0) at count 0 and (2,0) at count 30, wrapping at 60, so it
		// switches every 30 update calls.
		if( is_base_in_team == true )
		{
			if( blink_count == 0 )
			{
				GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( base_chara_serial_id ).FindObject("list_select") );
				wk.SetUV( 0, 0 );
			}
			else if( blink_count == 30 )
			{
				GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( base_chara_serial_id ).FindObject("list_select") );
				wk.SetUV( 2, 0 );
			}
			++blink_count;
			if( blink_count >= 60 )
			{
				blink_count = 0;
			}
		}
		
		// Ids 47 to 50 pick tab slots 0 to 3 on the current page, and 51 steps the page; each acts
		// only on release.
		int wk_rtn = InputManager.GetTouchBtnId( false );
		switch( wk_rtn )
		{
		case 0 : // なし
		  	{
		  		break;
		  	}
		case 47 :
		  	{
				if( InputManager.IsRelease( true ) )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			    	scroll.set_current_tab( 0 );
			    	scroll.push_tab_01( false );
			    	wk_flg = true;
					// Slot 0 records 0 on every page, so set_tab_text reselects it whichever page
					// is shown.
					current_tab = 0;
				}
		  		break;
		  	}
		case 48 :
		  	{
				if( InputManager.IsRelease( true ) )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			    	scroll.set_current_tab( 1 );
			    	scroll.push_tab_02( false );
			    	wk_flg = true;
					// For example, slot 1 on page 2 records 1 + 8 = 9.
					current_tab = 1 + (tab_page * 4);
				}
	  			break;
	  		}
		case 49 :
		  	{
				if( InputManager.IsRelease( true ) )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			    	scroll.set_current_tab( 2 );
			    	scroll.push_tab_03( false );
			    	wk_flg = true;
					current_tab = 2 + (tab_page * 4);
				}
				break;
			}
		case 50 :
		  	{
				if( InputManager.IsRelease( true ) )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			    	scroll.set_current_tab( 3 );
			    	scroll.push_tab_04( false );
			    	wk_flg = true;
					current_tab = 3 + (tab_page * 4);
				}
				break;
			}
		case 51 :
			{
				if( InputManager.IsRelease( true ) )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			    	tab_page++;
					// Three pages, 0 to 2; a fourth press wraps back to page 0.
					if( tab_page > 2 )
					{
						tab_page = 0;
					}
					set_tab_text( tab_page );
					scroll.set_tab_page( (short)tab_page );
				}
				
			}
			break;
		}
		
		// Frames are redrawn only after a tab change, because the rows on screen change with the
		// tab.
		if( wk_flg )
		{
			refresh_select_item_icon();
		}
	}

	/// <summary>
	/// Clears the tab selection and shows label row y, then restores the selection if current_tab
	/// is 0 or lies on this page. For example, current_tab 9 on page 2 passes 8 &lt;= 9 &lt; 12 and
	/// reselects slot 9 % 4 = 1; on page 0 no tab stays selected.
	/// </summary>
	public void set_tab_text( float y )
	{
		scroll.set_current_tab( -1 );

		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV(0, y);
		if( current_tab == 0 )
		{
			scroll.set_current_tab( 0 );
		}
		else if( ((tab_page*4) <= current_tab)&&( current_tab < ((tab_page+1)*4 )) )
		{
			scroll.set_current_tab( ( current_tab % 4 ) );
		}
	}

	/// <summary>
	/// The team check decides between the steady frame drawn in create and the blink in update.
	/// </summary>
	public void set_base_chara_serial_id( int id )
	{
		base_chara_serial_id = id;
		if( UserWork.IsCharaBelongToTeam( id ) )
		{
			is_base_in_team = true;
		}
		else
		{
			is_base_in_team = false;
		}
	}

	public void set_skill_take_chara_serial_id( int id )
	{
		skill_take_chara_id = id;
	}

	public void set_skill_take_chara_scroll_id( int id )
	{
		skill_take_chara_id = id;
	}

	/// <summary>
	/// Copies the caller's material positions; this must run before set_select_item_icon indexes
	/// the array and before create draws the initial frames.
	/// </summary>
	public void set_init_select_item( int[] id )
	{
		//配列
		select_items = new int[id.Length];
		for( int i = 0, z = id.Length; i < z; ++i )
		{
			select_items[i] = id[i];
		}
	}

	/// <summary>
	/// A serial_id below 1 clears position pos: it hides the frame of the serial stored there and
	/// stores -1. Otherwise it frames serial_id with its position number and stores it at pos. pos
	/// must index select_items, and a negative pos changes nothing.
	/// </summary>
	public void set_select_item_icon( int pos, int serial_id )
	{
		//アイコン出す
		if( serial_id < 1 )
		{
			if( ( pos >= 0 )&&( select_items[pos] > 0 ) )
			{
				GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( select_items[pos] ).FindObject("list_select") );
				wk.SetVisible( false, false );
				select_items[pos] = -1;
			}
		}
		else
		{
			GameObject2 wk = new GameObject2( scroll.get_scroll_item_serial( serial_id ).FindObject("list_select") );
			if( pos >= 0 )
			{
				wk.SetVisible( true, false );
				wk.SetUV( pos % 4, 2 + (pos / 4) );
				select_items[pos] = serial_id;
			}
		}
	}

	public int get_press_button()
	{
		return scroll.get_press_button();
	}

	/// <summary>
	/// chara_list is re-read after sorting so scroll indices map to the new order; the label shows
	/// the sort text of the current tab.
	/// </summary>
	public void sort_scroll_list( int[] id, bool[] num_flg )
	{
		scroll.sort_character( id, num_flg );
		chara_list = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA );
		sort_text.SetText( UserWork.SortConfig.get_current_sort_text( scroll.GetCurrentTab ) );
	}

	/// <summary>
	/// Returns -1 until create has run.
	/// </summary>
	public int get_select_scroll_id()
	{
		if( is_create() )
		{
			return scroll.get_select_id();
		}
		else
		{
			return -1;
		}
	}

	public int get_select_serial_id()
	{
		int scroll_id = scroll.get_select_id();
		return get_select_serial_id(scroll_id);
	}

	public int get_select_serial_id( int scroll_id )
	{
		// A scroll_id outside the list returns -1.
		if (scroll_id >= 0 && scroll_id < chara_list.Count)
		{
			return chara_list[scroll_id];
		}
		return -1;
	}

	/// <summary>
	/// Hides every row's frame, then re-shows frames in order: team members among active rows, the
	/// base character if outside the team, the skill-take character, and numbered material frames
	/// last so their UV is set over an earlier one. Apart from team rows, a frame is shown only
	/// when its row is visible. Returns early until set_init_select_item has run.
	/// </summary>
	void refresh_select_item_icon()
	{
		
		if( select_items == null )
		{
			return;
		}
		
		for( int i = 0, z = scroll.get_max_list(); i < z; ++i )
		{			
			GameObject2 wk = new GameObject2( scroll.get_list_object( i ).FindObject("list_select") );
			wk.SetVisible( false, false );
		}

		//表示クラスが持つオブジェクトidから考えたシリアルが、UserWorkが持っているシリアルと同じか否か

		for( int i = 0, z = scroll.get_max_list(); i < z; ++i )
		{
			// Negative ids are rows with no character.
			int wk_id = scroll.get_active_id( i );
			if( wk_id >= 0 )
			{
				int wk_chara = get_select_serial_id( wk_id );
				if( UserWork.IsCharaBelongToTeam( wk_chara ) )
				{
					GameObject2 cobj = new GameObject2( scroll.get_scroll_item_serial( wk_chara ).FindObject("list_select") );
					cobj.SetVisible( true, false );
				}
			}
		}
		
		if( is_base_in_team == false )
		{
			if( base_chara_serial_id > 0 )
			{
				GameObject2 wk = scroll.get_scroll_item_serial( base_chara_serial_id );
				if( wk.GetVisible() )
				{
					GameObject2 cobj = new GameObject2( wk.FindObject("list_select") );
					cobj.SetVisible( true, false );
				}
			}
		}
		if( skill_take_chara_id > 0 )
		{
			GameObject2 wk = scroll.get_scroll_item_serial( skill_take_chara_id );
			if( wk.GetVisible() )
			{
				GameObject2 cobj = new GameObject2( wk.FindObject("list_select") );
				cobj.SetVisible( true, false );
			}
		}
		for( int i = 0, z = select_items.Length; i < z; ++i )
		{
			if( select_items[i] > 0 )
			{
				GameObject2 wk = scroll.get_scroll_item_serial( select_items[i] );
				if( wk.GetVisible() )
				{
					GameObject2 cobj = new GameObject2( wk.FindObject("list_select") );
					cobj.SetVisible( true, false );
					cobj.SetUV( i % 4, 2 + (i / 4) );
				}
			}
		}
	}

	void load_icon_textures()
	{
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}
	void release_icon_textures()
	{
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}
}
