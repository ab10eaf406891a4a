/*
 * Drives a tabbed parts-sell list. It builds a CUiScroll with eight tabs, keeps m_list_parts in
 * step with the current tab, and marks rows with equipped, new and numbered selection icons.
 * update turns touch IDs 47–50 into tab switches and 51 into a page flip, and each tab switch
 * reloads the list and redraws the icons. Callers poll get_select_id for newly chosen rows and map
 * rows to serials with get_select_serial_id. set_init_select_item and set_select_item_icon fill
 * the selection slots, and re_create_scroll rebuilds the scroll from m_tab_page and m_page.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageWareHousePartsSellR : CUiPrefab
{
	/// <summary>
	/// Serial IDs for the current tab, indexed by list row; get_select_serial_id reads it, so it
	/// must be reloaded whenever the tab or sort order changes.
	/// </summary>
	List<int> m_list_parts;
	/// <summary>
	/// Tab page on view, toggled between 0 and 1 by touch 51.
	/// </summary>
	int m_page;
	/// <summary>
	/// Last row index returned by get_select_id, or -1; resetting it lets the same row be reported
	/// again after the list changes.
	/// </summary>
	int m_prev_item_id;
	/// <summary>
	/// One serial per selection slot, where values of 0 or below mean empty and a cleared slot
	/// holds -1; the slot index picks the marker's UV cell.
	/// </summary>
	int[] m_select_serial_init;
	/// <summary>
	/// Remembered tab as page * 4 + position on the page, e.g. button 49 on page 1 stores 2 + 4 =
	/// 6; set_tab_text and re_create_scroll decode it.
	/// </summary>
	int m_tab_page;
	Text m_text_tab_area;

	//--------------------------------------------------------------------

	public CUiGarageWareHousePartsSellR() {}

	//--------------------------------------------------------------------

	public override void initialize() {
		CUiManager.add_prefab(this);

		m_prev_item_id = -1;
		// Starts on the TAB_PARTS list, the same tab the sort label in create and tab 0 in
		// start_in_after use.
		m_list_parts = CUiScroll.get_parts_list(eTAB_ID.TAB_PARTS);

		m_tab_page = 0;
	}

	//--------------------------------------------------------------------

	public override void load() {
		// Each file loaded here is released in release_after, so names added here must be added
		// there too.
		CUiManager.load_file("list_partsbaikyaku02_area", "textmesh");
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_kuruma02_list", null);
		load_file_icon();
	}

	public override void create() {
		menu_prefab = CUiManager.create_object("list_partsbaikyaku02_area");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		// Slots are indexed by eOBJECT_ID; set_enable_sell and set_enable_all_off reach the
		// buttons through these entries.
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)eOBJECT_ID.TAB_TEXT] = new GameObject2(menu_prefab.FindObject("list_4tabname02"));
		menu_object[(int)eOBJECT_ID.BTN_SELL] = new GameObject2(menu_prefab.FindObject("btn_2R_baikyaku"));
		menu_object[(int)eOBJECT_ID.BTN_ALL_OFF] = new GameObject2(menu_prefab.FindObject("btn_2L_hazusu"));

		scroll = new CUiScroll();
		// Tab add order defines the tab indices; re_create_scroll repeats this exact sequence so
		// m_tab_page still maps to the same tabs after a rebuild.
		scroll.initialize(eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100, -1);
		scroll.add_tab(eTAB_ID.TAB_PARTS);
		scroll.add_tab(eTAB_ID.TAB_CHASSIS);
		scroll.add_tab(eTAB_ID.TAB_ENGINE);
		scroll.add_tab(eTAB_ID.TAB_CUNIT);
		scroll.add_tab(eTAB_ID.TAB_PARTS);
		scroll.add_tab(eTAB_ID.TAB_TAIHOU);
		scroll.add_tab(eTAB_ID.TAB_KIJUU);
		scroll.add_tab(eTAB_ID.TAB_SE);
		scroll.set_scroll_rest(578, 187, 1124, 531);

		m_text_tab_area = Text.Find(menu_prefab, "text_list_soto");
		m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_PARTS));
	}

	//--------------------------------------------------------------------

	public override void release_after() {
		// Releases the same files load brought in, then deletes the prefab and the scroll.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_partsbaikyaku02_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_kuruma02_list");
		release_file_icon();
		menu_prefab.Delete();
		scroll.release();
	}

	//--------------------------------------------------------------------

	public override void start_in_before() {
		// Both buttons begin greyed and untouchable until a caller enables them.
		set_enable_all_off(false);
		set_enable_sell(false);
	}

	public override void start_in_after() {
		scroll.set_current_tab(0);
		set_enable_all_off(false);
		set_enable_sell(false);
	}

	//--------------------------------------------------------------------

	public override void update() {
		// Set by a tab switch so row icons are redrawn once after the switch is handled.
		bool bScrollUpdate = false;

		// Each case acts only on release; 47–50 choose a tab position on the current page and 51
		// flips the page.
		switch (InputManager.GetTouchBtnId()) {
			case 0:
				// 何も無し
				break;
			case 47:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab(0);
					scroll.push_tab_01();
					bScrollUpdate = true;
					m_tab_page = 0;
					// Reset before reloading so a row picked on the old tab is not taken as
					// already reported.
					m_prev_item_id = -1;
					m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
					m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
				}
				break;
			case 48:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab( 1 );
					scroll.push_tab_02();
					bScrollUpdate = true;
					// Encodes page and position; on page 1 this gives 1 + 4 = 5.
					m_tab_page = 1 + (4 * m_page);
					m_prev_item_id = -1;
					m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
					m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
				}
				break;
			case 49:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab( 2 );
					scroll.push_tab_03();
					bScrollUpdate = true;
					m_tab_page = 2 + (4 * m_page);
					m_prev_item_id = -1;
					m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
					m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
				}
				break;
			case 50:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab( 3 );
					scroll.push_tab_04();
					bScrollUpdate = true;
					m_tab_page = 3 + (4 * m_page);
					m_prev_item_id = -1;
					m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
					m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
				}
				break;
			case 51:
				if (InputManager.IsRelease(true)) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Wraps 1 back to 0, so the page alternates 0, 1, 0.
					m_page++;
					if (1 < m_page) {
						m_page = 0;
					}
					// Re-highlights a tab only if m_tab_page lies on the page now shown.
					set_tab_text(m_page);
					scroll.set_tab_page((short)m_page);
				}
				break;
		}

		if(bScrollUpdate == true) {
			re_set_select_item_icon();
		}
	}

	//--------------------------------------------------------------------

	public void set_enable_sell(bool bAble)
	{
		// false greys the button to half brightness and blocks touch, and true restores white and
		// touch; the two tests cover both values.
		if (bAble == false) {
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(false);
		}
		if (bAble == true) {
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(true);
		}
	}

	public void set_enable_all_off(bool bAble)
	{
		if (bAble == false) {
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled(false);
		}
		if (bAble == true) {
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled(true);
		}
	}

	//--------------------------------------------------------------------

	public void set_tab_text(float tab_no) {
		// Clears the highlight first, so no tab stays marked unless the stored m_tab_page falls on
		// this page. With m_tab_page 6 and m_page 1, 4 <= 6 < 8 selects tab 2; with m_page 0
		// nothing is selected. m_tab_page 0 selects tab 0 on either page.
		scroll.set_current_tab(-1);
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV(0, tab_no);

		if (m_tab_page == 0) {
			scroll.set_current_tab(0);
		}
		else if (m_page * 4 <= m_tab_page && m_tab_page < (m_page + 1) * 4) {
			scroll.set_current_tab(m_tab_page % 4);
		}
	}
	public void sort_scroll_list(int[] sortIds, bool[] sortDirects) {
		// Sorting changes which serial sits at each row, so the list, the reported row and the
		// sort label are all refreshed afterwards.
		scroll.sort_parts(sortIds, sortDirects);
		m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
		m_prev_item_id = -1;
		m_text_tab_area.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
	}

	public void set_init_select_item(int[] serial_array) {
		// Copies element by element, so later edits to the caller's array do not touch the slots;
		// the length fixes how many slots exist.
		m_select_serial_init = new int[serial_array.Length];
		for(int i = 0; i < serial_array.Length; i++) {
			m_select_serial_init[i] = serial_array[i];
		}
	}

	/// <summary>
	/// A serial_id below 1 clears slot select_no: it hides the marker on the row holding that
	/// slot's serial and stores -1. Otherwise it shows the marker on serial_id's row in UV cell
	/// (select_no % 4, 2 + select_no / 4), so slot 5 gets (1, 3). A negative select_no changes
	/// nothing.
	/// </summary>
	public void set_select_item_icon(int select_no, int serial_id) {
		//解除時 
		if(serial_id < 1) {
			if(select_no >= 0) { 
				if(m_select_serial_init[select_no] > 0) {
					GameObject2 obj_soko = scroll.get_scroll_item_serial(m_select_serial_init[select_no]);

					GameObject2 select = new GameObject2(obj_soko.FindObject("list_select"));
					select.SetVisible(false, false);

					// 更新
					m_select_serial_init[select_no] = -1;
				}
			}
			return;
		}

		GameObject2 obj = scroll.get_scroll_item_serial(serial_id);
		// 初期値に読み込んで 0以下を返す時以外は設定する
		if(select_no >= 0) { 
			GameObject2 select = new GameObject2(obj.FindObject("list_select"));
			select.SetVisible(true, false);
			select.SetUV(select_no % 4, 2 + (select_no / 4));

			// 更新
			m_select_serial_init[select_no] = serial_id;
		}
	}

	//--------------------------------------------------------------------

	public eTAB_ID getTab() {
		return scroll.GetCurrentTab;
	}

	//====================================================================

	// 選択されたスクロールリスト要素のシリアルID
	// 誰かが get すれば次からは同じものを返さない
	// 返す物がない場合は -1
	public int get_select_id() {
		// Nothing is reported before the prefab exists.
		if (is_create() == false) {
			return -1;
		}

		int id = scroll.get_select_id();
		// Reports a row only when it differs from the last one reported; if the scroll says 3
		// twice, callers get 3 and then -1.
		if (id >= 0 && id != m_prev_item_id) {
			m_prev_item_id = id;
			return id;
		}
		return -1;
	}

	/// <summary>
	/// Still returns the last row after get_select_id has started answering -1.
	/// </summary>
	public int get_prev_select_id() {
		return m_prev_item_id;
	}

	public void re_create_scroll() {
		scroll.release();
		scroll = null;
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100, -1);
		scroll.add_tab(eTAB_ID.TAB_PARTS);
		scroll.add_tab(eTAB_ID.TAB_CHASSIS);
		scroll.add_tab(eTAB_ID.TAB_ENGINE);
		scroll.add_tab(eTAB_ID.TAB_CUNIT);
		scroll.add_tab(eTAB_ID.TAB_PARTS);
		scroll.add_tab(eTAB_ID.TAB_TAIHOU);
		scroll.add_tab(eTAB_ID.TAB_KIJUU);
		scroll.add_tab(eTAB_ID.TAB_SE);
		scroll.set_scroll_rest(578, 187, 1124, 531);

		// Moves to the stored tab's page so the push and highlight below hit that page; position 0
		// needs no push.
		scroll.set_tab_page((short)(m_tab_page / 4));
		switch (m_tab_page % 4) {
			case 1:
				scroll.push_tab_02();
				scroll.set_current_tab( 1 );
				break;
			case 2:
				scroll.push_tab_03();
				scroll.set_current_tab( 2 );
				break;
			case 3:
				scroll.push_tab_04();
				scroll.set_current_tab( 3 );
				break;
		}
		// Then returns to the page on view, which can differ from the stored tab's page. For
		// example, m_tab_page 5 with m_page 0 pushes tab 1 on page 1, then shows page 0 with no
		// tab marked.
		set_tab_text(m_page);
		scroll.set_tab_page((short)m_page);

		m_prev_item_id = -1;
		// The list is reloaded for whatever tab the rebuilt scroll now reports.
		re_get_parts_list();

		re_set_select_item_icon();
	}

	public void re_set_select_item_icon() {
		// First pass hides both icons on every list object, so nothing shown for a previous tab
		// survives.
		for (int i = 0; i < scroll.get_max_list(); i++) {
			UT.SetVisible(scroll.get_list_object(i).FindObject("list_select"), false);
			UT.SetVisible(scroll.get_list_object(i).FindObject("icon_challecenter_new"), false);
		}

		for (int i = 0; i < scroll.get_max_list(); i++) {
			// get_active_id gives the row index into m_list_parts, or a negative value when the
			// object holds no row.
			int no = scroll.get_active_id(i);
			if (no >= 0) {
				int serial_id = get_select_serial_id(no);
				if (UserWork.QueryPartsEqip(serial_id)) {
					UT.SetVisible(scroll.get_scroll_item_serial(serial_id).FindObject("list_select"), true);
				}
				if(UserWork.GetParts(serial_id).IsNew()) {
					UT.SetVisible(scroll.get_scroll_item_serial(serial_id).FindObject("icon_challecenter_new"), true);
				}
			}
		}

		// Slot markers come last, so a slot's numbered UV overrides the plain equipped marker on
		// the same row.
		if(m_select_serial_init == null) {
			return;
		}
		for(int i = 0; i < m_select_serial_init.Length; i++) {
			if(m_select_serial_init[i] > 0) {
				GameObject2 obj = scroll.get_scroll_item_serial(m_select_serial_init[i]);
				// Only rows whose object is currently visible get a slot marker.
				if (obj.GetVisible()) {
					GameObject2 select = new GameObject2(obj.FindObject("list_select"));
					select.SetVisible(true, false);
					select.SetUV(i % 4, 2 + (i / 4));
				}
			}
		}
	}

	public void re_get_parts_list() {
		m_list_parts = CUiScroll.get_parts_list(scroll.GetCurrentTab);
	}

	public int get_select_serial_id() {
		// Serial of the last reported row, or -1 if none is reported or the index is out of range.
		return get_select_serial_id(m_prev_item_id);
	}

	public int get_select_serial_id(int select_no) {
		// Guards both ends; -1 or an index at or past Count returns -1.
		if (select_no >= 0 && select_no < m_list_parts.Count) {
			return m_list_parts[select_no];
		}
		return -1;
	}

	//--------------------------------------------------------------------

	void load_file_icon() {
		// Paired one for one with release_file_icon; both lists must match.
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_parts");
	}

	void release_file_icon() {
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_parts");
	}

	enum eOBJECT_ID { WINDOW, TAB_TEXT, BTN_SELL, BTN_ALL_OFF, MAX }
}
