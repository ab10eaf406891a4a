/*
 * Runs the right-hand scrolling character list with tabs grouped into pages, and turns list
 * positions into character serials. initialize sets the starting tab slot and page from a search
 * id. create builds the scroll and its tabs, and start_in_after applies the starting tab and marks
 * the base character. update blinks the highlight of a deployed base character and, while touch is
 * active, handles the four tab buttons and the page button. aScollIndex holds the serials in
 * display order and is refetched after every tab change or sort, so get_select_serial_id maps
 * positions against the list now shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//.R
// キャラガレージのtop画面 スクロールリスト表示
//
public class CUiGarageCharaTopR : CUiPrefab {
// + methods and variables.

	//
	//private: メンバー変数

	// 引数で取得
	private List<int> aScollIndex;      //!< ソートするときのシリアルのインデックス

	/// <summary>
	/// Tab page index. The page toggle cycles through 0, 1 and 2.
	/// </summary>
	private int    cur_page;            //!< 表示中のタブページ
	/// <summary>
	/// Cursor position to restore in create; negative values leave the cursor alone.
	/// </summary>
	private int    scroll_id;           //!< キャラクター表示前の情報
	private int    sereal_no;           //!< 最初に開くタブ
	private bool   is_active;           //!< タッチ操作を受け付けるかどうか
	/// <summary>
	/// Set only by set_base_chara_serial_id; -1 means no base character is marked.
	/// </summary>
	private int    sereal_id;           //!< ベースキャラのシリアルID
	private bool   belong;              //!< 出撃フラグ
	private int    fadecount;           //!< 出撃中キャラクターの点滅用カウンター
	/// <summary>
	/// Combined index slot + page × 4, used by set_tab_text to decide whether the current page
	/// shows the selected tab.
	/// </summary>
	private int    tab_id;              //!< 前に開いていたタブ

	private Text   m_textSort;

	//
	//.public CUiGarageCharaTopR() : constructor.
	//
	public CUiGarageCharaTopR() {
	}

	//
	//.public initialize() : #override
	//
	public void initialize(int in_index = -1, int search_id = -1, bool heldTouch = true ) {
		CUiManager.add_prefab(this);

		// Starts with the character tab's order; tab presses and sorts replace it.
		aScollIndex = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);

	  	cur_page     = 0;
	  	sereal_no    = -1;
	  	scroll_id    = in_index;
		is_active    = heldTouch;
		sereal_id    = -1;
		belong       = false;
		fadecount    = 0;
		tab_id       = 0;

		// A search id picks a tab slot (1 to 3) and a page (0 to 2). For example, 4 gives slot 2
		// on page 1, and 0 or any id above 7 gives slot 1 on page 0. Negative ids skip this,
		// leaving sereal_no at -1 so start_in_after selects tab 0.
		if(0 <= search_id) {
			switch(search_id) {
			case 1:	sereal_no	= 2;	cur_page	= 0;	break;
			case 2:	sereal_no	= 3;	cur_page	= 0;	break;
			case 3:	sereal_no	= 1;	cur_page	= 1;	break;
			case 4:	sereal_no	= 2;	cur_page	= 1;	break;
			case 5:	sereal_no	= 3;	cur_page	= 1;	break;
			case 6:	sereal_no	= 1;	cur_page	= 2;	break;
			case 7:	sereal_no	= 2;	cur_page	= 2;	break;
			default:sereal_no	= 1;	cur_page	= 0;	break;
			}
		}
	}

	//
	//.public load() : #override
	//
	public override void load() {
		CUiManager.load_file("list_charamain_area", null);
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_chara_list", null);

		LoadTexture( );
	}

	//
	//.public create() : #override
	//
	public override void create() {
		menu_prefab	= CUiManager.create_object("list_charamain_area");

		// Two objects indexed by eOBJECT_ID: WINDOW is 0 (the list area) and TAB_TEXT is 1 (the
		// tab label whose UV set_tab_text changes).
		menu_object	= new GameObject2[2];
		menu_object[0]	= new GameObject2( menu_prefab.FindObject( "list_listarea" ) );
		menu_object[1]	= new GameObject2( menu_prefab.FindObject( "list_4tabname01" ) );

		scroll 		= new CUiScroll();
		scroll.initialize( eSCROLL_ID.SCROLL_CHARA, menu_prefab, 0, 80, -1 );

		// Tabs are registered in this order, which fixes their positions for the slot and page
		// arithmetic used below.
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
		scroll.set_scroll_rest(578, 187, 1122, 584);

		// Restores the list cursor only for a non-negative scroll_id.
		if(scroll_id>=0) {
			scroll.set_cursor( scroll_id );
		}

		m_textSort	= Text.Find( menu_prefab, "text_list_soto" );
		m_textSort.SetText(UserWork.SortConfig.get_current_sort_text( eTAB_ID.TAB_CHARA ));
	}

	//
	//.public release_after() : #override
	//
	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_charamain_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_chara_list");
		ReleaseTexture();

		if(menu_prefab!=null) {
			menu_prefab.Delete();
		}
		if(scroll!=null) {
			scroll.release();
		}
	}

	//
	//.public start_in_after()
	//
	public override void start_in_after() {

		// Selects the starting slot, or slot 0 when no search id was given; set_tab_text below may
		// reselect it after first clearing the selection.
		if( sereal_no >= 0 ) {
			scroll.set_current_tab( sereal_no );
		} else {
			scroll.set_current_tab( 0 );
		}

		if( sereal_no >= 0 ) {
			// Example: slot 2 on page 1 gives tab_id 6, and set_tab_text(1) sees 4 ≤ 6 < 8 and
			// selects slot 6 % 4 = 2. The push call then presses the matching tab button without a
			// sound flag.
			tab_id = sereal_no + cur_page * 4;
			set_tab_text( cur_page );
			scroll.set_tab_page( (short)cur_page );
			if( sereal_no == 1 ) {
				scroll.push_tab_02( false );
			}
			if( sereal_no == 2 ) {
				scroll.push_tab_03( false );
			}
			if( sereal_no == 3 ) {
				scroll.push_tab_04( false );
			}
		}

		//
		//出撃していないベースキャラクターを選択表示にする
		if( belong == false && sereal_id >= 0 ) {
			// The marker shows only when set_base_chara_serial_id was called before the entry and
			// found the character outside the team; a deployed one blinks in update instead.
			GameObject2	in_object	= new GameObject2( scroll.get_scroll_item_serial(sereal_id).FindObject( "list_select" ) );
			in_object.SetVisible( true, false );
			in_object.SetUV( 2.0f, 0.0f );
		}
	}

	//
	//.public update() : #override
	//
	public override void update() {

		// The highlight switches to UV column 0 at count 0 and to column 2 at count 30, and the
		// counter wraps at 60, so each state holds for 30 update calls.
		if( belong == true ) {
			if( fadecount == 0 ) {
				GameObject2	in_object	= new GameObject2( scroll.get_scroll_item_serial(sereal_id).FindObject( "list_select" ) );
				in_object.SetUV( 0.0f, 0.0f );
			} else if( fadecount == 30 ) {
				GameObject2	in_object	= new GameObject2( scroll.get_scroll_item_serial(sereal_id).FindObject( "list_select" ) );
				in_object.SetUV( 2.0f, 0.0f );
			}

			fadecount++;
			if( fadecount >= 60 ) {
				fadecount	= 0;
			}
		}

		// The blink keeps running while input is off; only the tab and page buttons below are
		// skipped.
		if( is_active == false ) {
			return ;
		}

		// Button ids 47 to 50 select tab slots 0 to 3, and 51 moves to the next page. Each acts
		// only on release, plays the OK sound, and refetches the serial list for the new tab.
		switch( InputManager.GetTouchBtnId(false) ) {
		case 0:
			break;
		case 47:
			if( InputManager.IsRelease(true) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 0 );
				scroll.push_tab_01( false );
			
				tab_id = 0;
				aScollIndex = CUiScroll.get_chara_list(scroll.GetCurrentTab);
			}
			break;
		case 48:
			if( InputManager.IsRelease(true) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 1 );
				scroll.push_tab_02( false );

				// Slots 1 to 3 record their page in tab_id, but slot 0 always stores 0, so
				// set_tab_text reselects slot 0 on every page.
				tab_id = 1 + cur_page * 4;
				aScollIndex = CUiScroll.get_chara_list(scroll.GetCurrentTab);
			}
			break;
		case 49:
			if( InputManager.IsRelease(true) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 2 );
				scroll.push_tab_03( false );

				tab_id = 2 + cur_page * 4;
				aScollIndex = CUiScroll.get_chara_list(scroll.GetCurrentTab);
			}
			break;
		case 50:
			if( InputManager.IsRelease(true) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 3 );
				scroll.push_tab_04( false );

				tab_id = 3 + cur_page * 4;
				aScollIndex = CUiScroll.get_chara_list(scroll.GetCurrentTab);
			}
			break;
		case 51:
			if( InputManager.IsRelease(true) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				cur_page++;
				// Pages 0, 1 and 2 exist, so the page wraps 2 -> 0.
				if( 2 < cur_page ) {
					cur_page = 0;
				}
	  			// Changing the page does not change tab_id, so set_tab_text keeps the selected
	  			// slot only on the page where it was chosen; elsewhere the selection stays
	  			// cleared.
	  			set_tab_text( cur_page );
				scroll.set_tab_page( (short)cur_page );
			}
			break;
		};
	}

	/// <summary>
	/// Clears the current tab, moves the tab label to the page's UV row, then reselects slot tab_id
	/// % 4 only when tab_id falls in this page's range of four.
	/// </summary>
	public void set_tab_text( float inFloat ) {
		scroll.set_current_tab(-1);

		menu_object[ (int)eOBJECT_ID.TAB_TEXT ].SetUV( 0, inFloat );
		if(tab_id==0) {
			scroll.set_current_tab(0);
		} else {
			if( cur_page*4 <= tab_id && tab_id < (cur_page+1)*4 ) {
				scroll.set_current_tab( tab_id % 4 );
			}
		}
	}

	public void set_base_chara_serial_id( int in_serial_id ) {
		sereal_id	= in_serial_id;
		// belong decides between the static marker in start_in_after and the blink in update.
		belong		= UserWork.IsCharaBelongToTeam( in_serial_id );
	}

	public int get_press_button() {
		return scroll.get_press_button();
	}

	//
	//.public sort_scroll_list() :
	//
	public void sort_scroll_list( int[] aTypeFlag, bool[] bReverse ) {
		// After the scroll reorders, the serial list and the sort label are both refetched for the
		// current tab, so positions keep mapping to the right serials.
		scroll.sort_character( aTypeFlag, bReverse );
		aScollIndex  = CUiScroll.get_chara_list(scroll.GetCurrentTab);
		m_textSort.SetText(UserWork.SortConfig.get_current_sort_text( scroll.GetCurrentTab ));
	}

	public int get_select_scroll_id() {
		int in_select = -1;
		// Returns -1 before create has built the scroll; the no-argument get_select_serial_id has
		// no such check.
		if( is_create() ) {
			in_select	= scroll.get_select_id();
		}
		return in_select;
	}

	public int get_select_serial_id() {
		int in_select	= scroll.get_select_id();

		return get_select_serial_id( in_select );
	}

	public int get_select_serial_id( int id ) {
		// Out-of-range positions, including the -1 from an unbuilt or unselected scroll, map to
		// serial -1.
		if(0<=id && id<aScollIndex.Count) {
			return aScollIndex[id];
		}
		return -1;
	}

	private void LoadTexture() {
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}

	private void ReleaseTexture() {
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}

	private enum eOBJECT_ID {
		WINDOW,
		TAB_TEXT,

		MAX,
	};

};
