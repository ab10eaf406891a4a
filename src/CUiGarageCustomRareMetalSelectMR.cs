/*
 * Runs a tabbed, scrollable list of owned parts from which the player picks items, with a
 * completion button and a remove-all button that can each be dimmed. The serial list is fetched
 * again on every tab switch and every sort, so that indices from the scroll map to the right
 * serial. get_select_id reports each newly chosen index once, and get_select_serial_id turns the
 * remembered index into a serial. Preset choices from set_init_select_item are marked in create
 * when that call comes first, and set_select_item_icon and re_set_select_item_icon keep the slot
 * markers in step afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIの見た目などを扱います（左スティック押し下げ）.
/// </summary>
public class CUiGarageCustomRareMetalSelectMR : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,		// 素材選択画面SDウィンドウ
		TAB_TEXT,	// タブに描かれているテキスト
		BTN_OK,
		BTN_ALL_OFF,
		MAX,
	};
	
	/// <summary>
	/// Serials of the current tab's items in the scroll's display order; an index from the scroll
	/// is looked up here.
	/// </summary>
	private List<int> list_items;
	/// <summary>
	/// The tab page now shown, either 0 or 1, flipped by button 51.
	/// </summary>
	private int tab_list_page;
	/// <summary>
	/// The index last returned by get_select_id, or -1 when there is none; it is reset on every tab
	/// switch and sort.
	/// </summary>
	private int keep_select_id;
	/// <summary>
	/// The chosen tab, stored as page * 4 + button position; 0 stands for the first button on
	/// either page.
	/// </summary>
	private int tab_list_no;
	/// <summary>
	/// One serial per marker slot. A value above zero counts as set, and -1 marks a cleared slot.
	/// </summary>
	private int[] initial_select_item;
	/// <summary>
	/// The remove-all button state, remembered so it can be applied once the prefab exists.
	/// </summary>
	private bool enable_4p;
	private Text tab_text;
	
	public CUiGarageCustomRareMetalSelectMR () {}
	
	/// <summary>
	/// いわゆるinit.
	/// </summary>
	public override void initialize() {
		// ※リスト作成はTABが作られるタイミングに出来ない理由は。。。
		// TAB切り替えで呼ばれるScrollInitで、差分リスト作りのリストが
		// 更新されてしまうためィ
		list_items = CUiScroll.get_parts_list (eTAB_ID.TAB_PARTS);
		keep_select_id = -1;
		CUiManager.add_prefab (this);
		tab_list_no = 0;
		enable_4p = true;
	}

	/// <summary>
	/// いわゆるload.
	/// </summary>
	public override void load() {
		CUiManager.load_file ("list_kaizometalslct_area", null);
		CUiManager.load_file ("list_cursor02", null);
		CUiManager.load_file ("list_kuruma02_list", "textmesh");
		
		set_recycle_load();
	}

	/// <summary>
	/// いわゆるcreate.
	/// </summary>
	public override void create() {
		menu_prefab = CUiManager.create_object ("list_kaizometalslct_area");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set (menu_prefab,
					  ref menu_object,
					  new FindList((int)eOBJECT_ID.WINDOW, "list_listarea")
					, new FindList((int)eOBJECT_ID.TAB_TEXT, "text_jobname02_ui")
					, new FindList((int)eOBJECT_ID.BTN_OK, "btn_2R_kanryo")
					, new FindList((int)eOBJECT_ID.BTN_ALL_OFF, "btn_2L_hazusu")
		);
		
		// 画面タブ表示位置
		tab_list_page = 0;
		
		// スクロールリストを作成する.
		scroll = new CUiScroll();
		scroll.initialize (eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100, -1);
		// The eight tabs are added in this order, with TAB_PARTS added twice; update and
		// set_tab_text count them as two pages of four.
		scroll.add_tab (eTAB_ID.TAB_PARTS);
		scroll.add_tab (eTAB_ID.TAB_CHASSIS);
		scroll.add_tab (eTAB_ID.TAB_ENGINE);
		scroll.add_tab (eTAB_ID.TAB_CUNIT);
		scroll.add_tab (eTAB_ID.TAB_PARTS);
		scroll.add_tab (eTAB_ID.TAB_TAIHOU);
		scroll.add_tab (eTAB_ID.TAB_KIJUU);
		scroll.add_tab (eTAB_ID.TAB_SE);
		
		// ページの開始位置.
		scroll.set_scroll_rest (579, 187,  1122, 531);
		
		// 初期位置.
		if (this.initial_select_item != null) {
			for (int i = 0, num = this.initial_select_item.Length; i < num; i++) {
				if ( this.initial_select_item [i] >= 0 ) {
					// Finds each preset serial in the TAB_PARTS list fetched in initialize and
					// shows the marker for its slot. Slot i uses UV (i % 4, 2 + i / 4), so slot 5
					// gives (1, 3).
					int index = list_items.IndexOf(this.initial_select_item[i]);
					GameObject2 obj = new GameObject2 (scroll.get_scroll_item (index).FindObject ("list_select"));
					obj.SetVisible (true);
					obj.SetUV (	i % 4, 2 + (i / 4) );
				}
			}
		} //if
		
		tab_text = Text.Find (menu_prefab, "text_list_soto");
		tab_text.SetText (UserWork.SortConfig.get_current_sort_text (eTAB_ID.TAB_PARTS));
	}
	
	/// <summary>
	/// 開始前の処理.
	/// </summary>
	public override void start_in_before() {
		// Applies the remove-all state stored by set_enable_all_off, which may have been called
		// before the prefab existed; start_in_after applies it again.
		set_enable_all_off (enable_4p);
	}

	/// <summary>
	/// 起動処理、入り開始直後に通る.
	/// </summary>
	public override void start_in_after() {
		scroll.set_current_tab (0);
		set_enable_all_off (enable_4p);
	}
	
	/// <summary>
	/// have_to_updateの後に呼ばれる.
	/// </summary>
	public override void release_after() {
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("list_kaizometalslct_area");
		CUiManager.release_file ("list_cursor02");
		CUiManager.release_file ("list_kuruma02_list");
		
		release_recycle_load ();
		
		menu_prefab.Delete ();
		scroll.release ();
	}
	
	/// <summary>
	/// アップデート.
	/// </summary>
	public override void update() {
		// Buttons 47 to 50 pick a tab button on the current page, and 51 flips the page; each one
		// acts only when the touch is released.
		switch (InputManager.GetTouchBtnId ()) {
		case 47:
			if (InputManager.IsRelease (true)) {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
				// The first button stores tab_list_no 0 on either page, so set_tab_text highlights
				// it on both pages.
				scroll.set_current_tab (0);
				scroll.push_tab_01 (false);
				
				// リスト切り替え
				tab_list_no = 0;
				
				// 選択位置もリセット
				keep_select_id = -1;
				
				// データリストを取り直す
				list_items = CUiScroll.get_parts_list (scroll.GetCurrentTab);
				// タブのテキストを取り直す
				tab_text.SetText (UserWork.SortConfig.get_current_sort_text (scroll.GetCurrentTab));
			}
			break;
		case 48:
			if (InputManager.IsRelease (true)) {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
				// On page 1 this button stores tab_list_no 1 + 4 = 5, which set_tab_text uses to
				// keep the highlight on the right page.
				scroll.set_current_tab (1);
				scroll.push_tab_02 (false);
				
				// リスト切り替え
				tab_list_no = 1 + (this.tab_list_page * 4);
				
				// 選択位置もリセット
				keep_select_id = -1;
				
				// データリストを取り直す
				list_items = CUiScroll.get_parts_list (scroll.GetCurrentTab);
				// タブのテキストを取り直す
				tab_text.SetText (UserWork.SortConfig.get_current_sort_text (scroll.GetCurrentTab));
			}
			break;
		case 49:
			if (InputManager.IsRelease (true)) {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
				scroll.set_current_tab (2);
				scroll.push_tab_03 (false);
				
				// リスト切り替え
				tab_list_no = 2 + (this.tab_list_page * 4);
				
				// 選択位置もリセット
				keep_select_id = -1;
				
				// データリストを取り直す
				list_items = CUiScroll.get_parts_list (scroll.GetCurrentTab);
				// タブのテキストを取り直す
				tab_text.SetText (UserWork.SortConfig.get_current_sort_text (scroll.GetCurrentTab));
			}
			break;
		case 50:
			if (InputManager.IsRelease (true)) {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
				scroll.set_current_tab (3);
				scroll.push_tab_04 (false);
				
				// リスト切り替え
				tab_list_no = 3 + (this.tab_list_page * 4);
				
				// 選択位置もリセット
				keep_select_id = -1;
				
				// データリストを取り直す
				list_items = CUiScroll.get_parts_list (scroll.GetCurrentTab);
				// タブのテキストを取り直す
				tab_text.SetText (UserWork.SortConfig.get_current_sort_text (scroll.GetCurrentTab));
			}
			break;
		case 51:
			if (InputManager.IsRelease (true)) {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
				// Wraps after page 1, so the page alternates 0, 1, 0.
				this.tab_list_page ++;
				if (1 < this.tab_list_page) {
					this.tab_list_page = 0;
				}
				set_tab_text (this.tab_list_page);
				scroll.set_tab_page ((short)this.tab_list_page);
			}
			break;
		}
	}
	
	/// <summary>
	/// Clears the tab highlight and moves the tab label to row num. It then restores the highlight
	/// only if the remembered tab lies on the page now shown. For example, tab_list_no 6 on page 1
	/// passes 4 &lt;= 6 &lt; 8 and highlights position 2, while page 0 highlights nothing.
	/// tab_list_no 0 is highlighted on every page.
	/// </summary>
	public void set_tab_text(float num) {
		scroll.set_current_tab (-1);
		menu_object [(int)eOBJECT_ID.TAB_TEXT].SetUV (0, num);
		
		if (this.tab_list_no == 0) {
			scroll.set_current_tab (0);
		} else if ((this.tab_list_page * 4) <= this.tab_list_no && this.tab_list_no < ((this.tab_list_page + 1) * 4)) {
			scroll.set_current_tab (this.tab_list_no % 4);
		}
	}

	/// <summary>
	/// TABを取得する.
	/// </summary>
	public eTAB_ID getTab() {
		return scroll.GetCurrentTab;
	}

	/// <summary>
	/// ソート.
	/// </summary>
	public void sort_scroll_list(int[] sorter, bool[] is_desc) {
		// Sorting reorders the scroll, so the serial list and the sort label are fetched again and
		// the remembered index is dropped.
		scroll.sort_parts (sorter, is_desc);
		list_items = CUiScroll.get_parts_list (scroll.GetCurrentTab);
		
		// 選択状態を初期化.
		keep_select_id = -1;
		
		// ソートタブのテキストを取り直す
		tab_text.SetText (UserWork.SortConfig.get_current_sort_text (scroll.GetCurrentTab));
	}
	
	/// <summary>
	/// 選択中の番号取得.
	/// ※１度呼ぶと新たな値を返さない仕様です.
	/// </summary>
	public int get_select_id() {
		// Reports each new choice only once. If the scroll returns 3 while keep_select_id is -1,
		// this returns 3 and stores it, and later calls return -1 until the scroll reports a
		// different non-negative index. Before create it returns -1.
		if (is_create () == true) {
			int now_select = scroll.get_select_id ();
			if (now_select >= 0 && now_select != keep_select_id) {
				keep_select_id = now_select;
				return now_select;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// 直前の選択中の番号取得.
	/// </summary>
	public int get_prev_select_id() {
		return keep_select_id;
	}
	
	/// <summary>
	/// シリアル番号を取得する.
	/// </summary>
	public int get_select_serial_id() {
		return get_select_serial_id (keep_select_id);
	}
	
	/// <summary>
	/// シリアル番号を取得する.
	/// </summary>
	public int get_select_serial_id(int list_index) {
		// Returns -1 for the empty value -1 and for any index past the end of the current list.
		if (list_index >= 0 && list_index < list_items.Count) {
			return list_items[list_index];
		}
		return -1;
	}

	/// <summary>
	/// 最初から選択されているアイテム.
	/// </summary>
	public void set_init_select_item(int[] set_serial) {
		// Copies into a new array, so the caller's array can change later without affecting the
		// stored slots.
		this.initial_select_item = new int[set_serial.Length];
		for (int i = 0, num = set_serial.Length; i < num; i++) {
			// resetで使う
			this.initial_select_item[i] = set_serial[i];
		} //for
	}

	/// <summary>
	/// 選択アイテム.
	/// </summary>
	public void set_select_item_icon(int item_index, int serial_id) {
		// A serial below 1 clears slot item_index, but only if that slot held a serial above zero:
		// the marker on that item is hidden and the slot is set to -1. Otherwise the new serial's
		// item shows the slot's marker and the slot stores that serial. A negative item_index
		// changes no slot, and item_index must be below the length of the array set earlier.
		if (serial_id < 1) {
			if (item_index >= 0 && this.initial_select_item [item_index] > 0) {
				UnityEngine.GameObject obj = scroll.get_scroll_item_serial (this.initial_select_item [item_index]).FindObject("list_select");
				GameObject2 gobj = new GameObject2(obj);
				gobj.SetVisible(false);
				this.initial_select_item [item_index] = -1;
			}
		} else {
			UnityEngine.GameObject obj = scroll.get_scroll_item_serial (serial_id).FindObject("list_select");
			GameObject2 gobj = new GameObject2(obj);

			if (item_index >= 0) {
				gobj.SetVisible (true);
				gobj.SetUV (	item_index % 4, 2 + (item_index / 4) );

				this.initial_select_item [item_index] = serial_id;
			}
		}
	}

	/// <summary>
	/// リストの選択中状態を、セットされている情報から再表示する.
	/// </summary>
	public void re_set_select_item_icon() {
		// Redraws the markers in three passes. First it hides the marker on every list row. Next
		// it shows a plain marker on each active row whose serial QueryPartsEqip accepts with -1.
		// Last it gives each set slot's item its numbered UV, if that item is visible.
		if (initial_select_item == null) {
			return;
		}
		
		// とりあえず、すべてのオブジェクトを非表示にしておく
		for (int i = 0, num = scroll.get_max_list (); i < num; i++) {
			GameObject2 gobj = new GameObject2 (scroll.get_list_object (i).FindObject ("list_select"));
			gobj.SetVisible (false);
		}

		// セットされているものを再表示する
		for (int i = 0, num = scroll.get_max_list (); i < num; i++) {
			// Rows that report a negative index are skipped.
			int index = scroll.get_active_id (i);
			if (index >= 0) {
				int serial = list_items[index];
				if (UserWork.QueryPartsEqip(serial, -1)) {
					_ST_ITEM st_item = UserWork.GetParts(serial);
					Debug.Log(new GDCItemData((int)(st_item.no)).Name());
					
					GameObject2 gobj = scroll.get_scroll_item(index);
					if (gobj != null) {
						GameObject2 sobj = new GameObject2 (gobj.FindObject ("list_select"));
						if (sobj != null) {
							sobj.SetVisible (true);
						}
					}
					
				}
			}
		}
		
		// 差分しながら表示
		for (int i = 0, num = this.initial_select_item.Length; i < num; i++) {
			if (this.initial_select_item [i] > 0) {
				GameObject2 obj = scroll.get_scroll_item_serial (this.initial_select_item [i]);
				if (obj != null && obj.GetVisible () == true) {
					GameObject2 gobj = new GameObject2 (obj.FindObject ("list_select"));
					gobj.SetVisible (true);
					gobj.SetUV (i % 4, 2 + (i / 4) );
				}
			}
		}
	}
	
	/// <summary>
	/// 決定ボタンを無効にする.
	/// </summary>
	public void set_enable_ok(bool flag) {
		// This method has no null check, so it must run after create. false dims the button to
		// half gray and blocks touches, and true restores white and allows touches.
		if (false == flag) {
			menu_object [(int)eOBJECT_ID.BTN_OK].SetColorRGB (new UnityEngine.Color (0.5f, 0.5f, 0.5f, 1.0f));
			menu_object [(int)eOBJECT_ID.BTN_OK].SetTouchEnabled (false);
		}

		if (flag == true) {
			menu_object [(int)eOBJECT_ID.BTN_OK].SetColorRGB (new UnityEngine.Color (1.0f, 1.0f, 1.0f, 1.0f));
			menu_object [(int)eOBJECT_ID.BTN_OK].SetTouchEnabled (true);
		}
	}
	
	/// <summary>
	/// すべて外すボタンを有効にする.
	/// </summary>
	public void set_enable_all_off(bool flag) {
		// The flag is stored before the null check, so a call made before create still takes
		// effect in start_in_before and start_in_after.
		enable_4p = flag;

		if (menu_prefab == null) {
			return;
		}

		if (false == flag) {
			menu_object [(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB (new UnityEngine.Color (0.5f, 0.5f, 0.5f, 1.0f));
			menu_object [(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled (false);
		}

		if (flag == true) {
			menu_object [(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB (new UnityEngine.Color (1.0f, 1.0f, 1.0f, 1.0f));
			menu_object [(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled (true);
		}
	}
	
	/// <summary>
	/// 回収ロード.
	/// </summary>
	void set_recycle_load() {
		// release_recycle_load releases these same four packs from release_after, so the two lists
		// must be changed together.
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_parts");
	}

	/// <summary>
	/// 回収ロード.
	/// </summary>
	void release_recycle_load() {
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_parts");
	}
}
