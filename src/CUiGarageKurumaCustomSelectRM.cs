/*
 * A scrollable garage list for choosing parts of one kind, picked by m_type 0 to 3, with numbered
 * slot markers drawn over the rows. Callers are expected to call set_type after initialize and
 * before create, along with set_init_select_item and set_base_parts_serial_id; create builds the
 * list and its tabs from m_type, and the start_in hooks set the tab buttons, header and markers.
 * Each update blinks the equipped base part's marker and switches tabs on touch. Callers poll
 * get_select_id and turn the index into a part serial through m_my_serial, which is reloaded, and
 * m_prev_select_id cleared, whenever the tab or sort order changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageKurumaCustomSelectRM : CUiPrefab {
	/// <summary>
	/// Values line up with the integer m_type cases in create and the start_in hooks; m_type is
	/// held as an int.
	/// </summary>
	public enum TYPE {
		WEAPON,
		SHASI,
		ENGINE,
		CUNIT
	}

	/// <summary>
	/// Order matches the FindList indices in create, so MAX, 7, is the length of menu_object.
	/// </summary>
	private enum eOBJECT_ID {
		WINDOW,
		TAB_TXT,
		TAB_01,
		TAB_02,
		TAB_03,
		TAB_04,
		BTN_ALL_OFF,
		MAX
	}

	/// <summary>
	/// Part serials of the current tab, indexed by the list index that get_select_id returns.
	/// </summary>
	private List<int> m_my_serial = null;

	private int m_type;

	/// <summary>
	/// Last index handed out by get_select_id; -1 means none, so the next valid selection is
	/// reported again.
	/// </summary>
	private int m_prev_select_id;

	/// <summary>
	/// Serial of the base part; values of zero or less are treated as no base by create and
	/// re_set_select_item_icon.
	/// </summary>
	private int m_select_serial_base;

	/// <summary>
	/// True when the base part is equipped: update then blinks its marker, while otherwise create
	/// and re_set_select_item_icon show it without blinking.
	/// </summary>
	private bool m_select_base_flag;

	/// <summary>
	/// One serial per slot; slot k draws its marker at UV (k % 4, 2 + k / 4), and values of zero or
	/// less mean an empty slot.
	/// </summary>
	private int[] m_select_id = null;

	/// <summary>
	/// Drives menu_object[6] through set_enable_all_off.
	/// </summary>
	private bool m_enable_all_off;

	/// <summary>
	/// Counts 0 to 59 for the base marker blink in update.
	/// </summary>
	private int m_blink_cnt;

	private Text m_tab_txt;

	public CUiGarageKurumaCustomSelectRM() {
	}

	/// <summary>
	/// m_type is reset to 0 here, so set_type has to be called afterwards to take effect in create.
	/// </summary>
	public override void initialize() {
		CUiManager.add_prefab(this);
		m_my_serial = null;
		m_prev_select_id = -1;
		m_enable_all_off = false;
		m_type = 0;
		m_blink_cnt = 0;
	}

	/// <summary>
	/// Each file loaded here is released by the same name in release_after, so the two lists must
	/// stay in step.
	/// </summary>
	public override void load() {
		CUiManager.load_file("list_partsgousei_area");
		CUiManager.load_file("list_cursor02");
		CUiManager.load_file("list_kuruma02_list");
		load_tex_pack();
	}

	public override void create() {
		menu_prefab = CUiManager.create_object("list_partsgousei_area");
		// Index 1 is the header image, 2 to 5 are the tab buttons and 6 is the all-off button.
		menu_object = new GameObject2[7];
		FindList.Set(menu_prefab, ref menu_object, new FindList[7] {
			new FindList(0, "list_listarea"),
			new FindList(1, "text_partsname_ui"),
			new FindList(2, "btn_list_tab01"),
			new FindList(3, "btn_list_tab02"),
			new FindList(4, "btn_list_tab03"),
			new FindList(5, "btn_list_tab04"),
			new FindList(6, "btn_2L_hazusu")
		});
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100);
		// Type 0 gets four tabs and the other types one each; m_my_serial starts from the first
		// tab.
		switch (m_type) {
		case 0:
			m_my_serial = CUiScroll.get_parts_list(eTAB_ID.TAB_HEIKI);
			scroll.add_tab(eTAB_ID.TAB_HEIKI);
			scroll.add_tab(eTAB_ID.TAB_TAIHOU);
			scroll.add_tab(eTAB_ID.TAB_KIJUU);
			scroll.add_tab(eTAB_ID.TAB_SE);
			break;
		case 1:
			m_my_serial = CUiScroll.get_parts_list(eTAB_ID.TAB_CHASSIS);
			scroll.add_tab(eTAB_ID.TAB_CHASSIS);
			break;
		case 2:
			m_my_serial = CUiScroll.get_parts_list(eTAB_ID.TAB_ENGINE);
			scroll.add_tab(eTAB_ID.TAB_ENGINE);
			break;
		case 3:
			m_my_serial = CUiScroll.get_parts_list(eTAB_ID.TAB_CUNIT);
			scroll.add_tab(eTAB_ID.TAB_CUNIT);
			break;
		}
		scroll.set_scroll_rest(578, 187, 1124, 530);
		// An unequipped base part gets a fixed marker at UV frame 2; an equipped base part missing
		// from the list is dropped, with the flag cleared and the serial set to -1, so update
		// stops blinking it.
		if (!m_select_base_flag) {
			if (m_select_serial_base >= 0) {
				GameObject2 scroll_item_serial = scroll.get_scroll_item_serial(m_select_serial_base);

				if (scroll_item_serial != null) {
					GameObject2 gameObject = new GameObject2(scroll_item_serial.FindObject("list_select"));
					gameObject.SetVisible(true, false);
					gameObject.SetUV(2f, 0f);
				}
			}
		} else if (m_select_serial_base >= 0
		           && scroll.get_scroll_item_serial(m_select_serial_base) == null) {
			m_select_base_flag = false;
			m_select_serial_base = -1;
		}

		// set_tab_* and sort_scroll_list write to this text, so they need create to have run
		// first.
		m_tab_txt = Text.Find(menu_prefab, "text_list_soto");
	}

	/// <summary>
	/// Frees the same files and texture packs that load took, then the prefab and the scroll.
	/// </summary>
	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_partsgousei_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_kuruma02_list");
		release_tex_pack();
		menu_prefab.Delete();
		scroll.release();
	}

	public override void start_in_before() {
		switch (m_type) {
		case 0:
			set_tab_weapon();
			break;
		case 1:
			set_tab_syasi();
			break;
		case 2:
			set_tab_engine();
			break;
		case 3:
			set_tab_cunit();
			break;
		}
		set_enable_all_off(m_enable_all_off);
	}

	/// <summary>
	/// Repeats the tab layout of start_in_before, then goes back to the first tab and redraws every
	/// marker.
	/// </summary>
	public override void start_in_after() {
		switch (m_type) {
		case 0:
			set_tab_weapon();
			break;
		case 1:
			set_tab_syasi();
			break;
		case 2:
			set_tab_engine();
			break;
		case 3:
			set_tab_cunit();
			break;
		}
		scroll.set_current_tab(0);
		re_set_select_item_icon();
		set_enable_all_off(m_enable_all_off);
	}

	public override void update() {
		bool flag = false;
		if (m_select_base_flag) {
			// While the base part is equipped its marker alternates UV frame 1 and 2 every 30
			// updates, a 60-update cycle. The marker is left alone while the base item is not in
			// the current list.
			if (m_blink_cnt == 0 && scroll.get_scroll_item_serial(m_select_serial_base) != null) {
				GameObject2 gameObject = new GameObject2(scroll
					.get_scroll_item_serial(m_select_serial_base).FindObject("list_select"));

				gameObject.SetUV(1f, 0f);
			} else if (m_blink_cnt == 30 && scroll.get_scroll_item_serial(m_select_serial_base) != null) {
				GameObject2 gameObject2 = new GameObject2(scroll
					.get_scroll_item_serial(m_select_serial_base).FindObject("list_select"));

				gameObject2.SetUV(2f, 0f);
			}

			m_blink_cnt++;
			if (m_blink_cnt >= 60) {
				m_blink_cnt = 0;
			}
		}

		// Touch ids 47 to 50 are tabs 1 to 4, handled only on release; each clears
		// m_prev_select_id and reloads m_my_serial, since list indices now refer to other parts.
		switch (InputManager.GetTouchBtnId()) {
		case 0:
			break;
		case 47:
			if (InputManager.IsRelease(true)) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				scroll.set_current_tab(0);
				if (scroll.push_tab_01(false)) {
					flag = true;
				}

				m_prev_select_id = -1;
				m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
			}

			break;
		case 48:
			if (InputManager.IsRelease(true)) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				scroll.set_current_tab(1);
				if (scroll.push_tab_02(false)) {
					flag = true;
				}

				m_prev_select_id = -1;
				m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
			}

			break;
		case 49:
			if (InputManager.IsRelease(true)) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				scroll.set_current_tab(2);
				if (scroll.push_tab_03(false)) {
					flag = true;
				}

				m_prev_select_id = -1;
				m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
			}

			break;
		case 50:
			if (InputManager.IsRelease(true)) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				scroll.set_current_tab(3);
				if (scroll.push_tab_04(false)) {
					flag = true;
				}

				m_prev_select_id = -1;
				m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
			}

			break;
		}

		// Markers are redrawn only when the tab push reports true.
		if (flag) {
			re_set_select_item_icon();
		}
	}

	public void set_type(int a_type) {
		m_type = a_type;
	}

	/// <summary>
	/// Weapons enable all four tab buttons and use header UV row 0; set_tab_syasi, set_tab_engine
	/// and set_tab_cunit enable only the first button and use rows 1, 2 and 3.
	/// </summary>
	public void set_tab_weapon() {
		scroll.push_tab_01(true);
		menu_object[1].SetUV(0f, 0f);
		set_enable_button(menu_object[2], true);
		set_enable_button(menu_object[3], true);
		set_enable_button(menu_object[4], true);
		set_enable_button(menu_object[5], true);
		m_tab_txt.SetText(
			UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_HEIKI));
	}

	public void set_tab_syasi() {
		scroll.push_tab_01(true);
		menu_object[1].SetUV(0f, 1f);
		set_enable_button(menu_object[2], true);
		set_enable_button(menu_object[3], false);
		set_enable_button(menu_object[4], false);
		set_enable_button(menu_object[5], false);
		m_tab_txt.SetText(
			UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHASSIS));
	}

	public void set_tab_engine() {
		scroll.push_tab_01(true);
		menu_object[1].SetUV(0f, 2f);
		set_enable_button(menu_object[2], true);
		set_enable_button(menu_object[3], false);
		set_enable_button(menu_object[4], false);
		set_enable_button(menu_object[5], false);
		m_tab_txt.SetText(
			UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_ENGINE));
	}

	public void set_tab_cunit() {
		scroll.push_tab_01(true);
		menu_object[1].SetUV(0f, 3f);
		set_enable_button(menu_object[2], true);
		set_enable_button(menu_object[3], false);
		set_enable_button(menu_object[4], false);
		set_enable_button(menu_object[5], false);
		m_tab_txt.SetText(
			UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CUNIT));
	}

	/// <summary>
	/// Sorting reorders the list, so the serial list is reloaded and the previous selection
	/// cleared, or an old index would map to a different part.
	/// </summary>
	public void sort_scroll_list(int[] a_type, bool[] a_order) {
		scroll.sort_parts(a_type, a_order);
		m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
		m_prev_select_id = -1;
		m_tab_txt.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
	}

	/// <summary>
	/// false shows the button in grey and turns off touch; true shows it in full colour and turns
	/// touch on.
	/// </summary>
	public void set_enable_all_off(bool a_set) {
		if (!a_set) {
			menu_object[6].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
			menu_object[6].SetTouchEnabled(false);
		}

		if (a_set) {
			menu_object[6].SetColorRGB(new UnityEngine.Color(1f, 1f, 1f, 1f));
			menu_object[6].SetTouchEnabled(true);
		}
	}

	/// <summary>
	/// The array is copied; any slot above zero turns all-off on, for example {0, 12, -1} gives
	/// true, and nothing here turns it back off.
	/// </summary>
	public void set_init_select_item(int[] a_select_id) {
		m_select_id = new int[a_select_id.Length];
		for (int i = 0; i < a_select_id.Length; i++) {
			m_select_id[i] = a_select_id[i];
			if (m_select_id[i] > 0) {
				m_enable_all_off = true;
			}
		}
	}

	/// <summary>
	/// The serial is stored either way; only the flag depends on whether the part is equipped.
	/// </summary>
	public void set_base_parts_serial_id(int a_serial) {
		m_select_serial_base = a_serial;
		if (UserWork.QueryPartsEqip(a_serial)) {
			m_select_base_flag = true;
		} else {
			m_select_base_flag = false;
		}
	}

	/// <summary>
	/// A serial below 1 empties slot a_order, hiding its marker and storing -1; otherwise the
	/// serial takes the slot with UV (a_order % 4, 2 + a_order / 4), so slot 5 gets (1, 3).
	/// </summary>
	public void set_select_item_icon(int a_order, int a_serial) {
		if (a_serial < 1) {
			if (a_order >= 0 && m_select_id[a_order] > 0) {
				GameObject2 gameObject = new GameObject2(scroll
					.get_scroll_item_serial(m_select_id[a_order]).FindObject("list_select"));

				gameObject.SetVisible(false, false);
				m_select_id[a_order] = -1;
			}
		} else {
			GameObject2 gameObject2 = new GameObject2(
				scroll.get_scroll_item_serial(a_serial).FindObject("list_select"));

			if (a_order >= 0) {
				gameObject2.SetVisible(true, false);
				gameObject2.SetUV(a_order % 4, 2 + a_order / 4);
				m_select_id[a_order] = a_serial;
			}
		}
	}

	/// <summary>
	/// Works in four passes: hide every row marker, show markers of equipped parts, show the
	/// unequipped base, then draw slot markers with their frames, which win because they come last.
	/// </summary>
	public void re_set_select_item_icon() {
		if (m_select_id == null) {
			return;
		}

		for (int i = 0; i < scroll.get_max_list(); i++) {
			GameObject2 gameObject = new GameObject2(scroll.get_list_object(i)
				.FindObject("list_select"));

			gameObject.SetVisible(false, false);
		}

		for (int j = 0; j < scroll.get_max_list(); j++) {
			int active_id = scroll.get_active_id(j);
			if (active_id >= 0) {
				int select_serial_id = get_select_serial_id(active_id);
				// Only visibility is set here, so the marker keeps whatever UV frame it last had.
				if (UserWork.QueryPartsEqip(select_serial_id)) {
					GameObject2 gameObject2 = new GameObject2(scroll
						.get_scroll_item_serial(select_serial_id)
						.FindObject("list_select"));

					gameObject2.SetVisible(true, false);
				}
			}
		}

		if (!m_select_base_flag && m_select_serial_base > 0) {
			GameObject2 scroll_item_serial = scroll.get_scroll_item_serial(m_select_serial_base);
			if (scroll_item_serial != null && scroll_item_serial.GetVisible()) {
				GameObject2 gameObject3 = new GameObject2(
					scroll_item_serial.FindObject("list_select"));

				gameObject3.SetVisible(true, false);
			}
		}

		for (int k = 0; k < m_select_id.Length; k++) {
			if (m_select_id[k] <= 0) {
				continue;
			}

			GameObject2 scroll_item_serial2 =
				scroll.get_scroll_item_serial(m_select_id[k]);

			if (scroll_item_serial2 != null && scroll_item_serial2.GetVisible()) {
				GameObject2 gameObject4 = new GameObject2(
					scroll_item_serial2.FindObject("list_select"));

				gameObject4.SetVisible(true, false);
				gameObject4.SetUV(k % 4, 2 + k / 4);
			}
		}
	}

	/// <summary>
	/// Reports each new selection once: polling again with the same selection gives -1, as does
	/// calling before create.
	/// </summary>
	public int get_select_id() {
		if (is_create()) {
			int select_id = scroll.get_select_id();
			if (select_id > -1 && select_id != m_prev_select_id) {
				m_prev_select_id = select_id;
				return select_id;
			}
		}

		return -1;
	}

	public int get_prev_select_id() {
		return m_prev_select_id;
	}

	public void re_get_parts_list() {
		m_my_serial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
	}

	public int get_select_serial_id() {
		return get_select_serial_id(m_prev_select_id);
	}

	/// <summary>
	/// Indices at or past the end of the list give -1.
	/// </summary>
	public int get_select_serial_id(int a_select_id) {
		if (a_select_id < m_my_serial.Count) {
			return m_my_serial[a_select_id];
		}

		return -1;
	}

	/// <summary>
	/// The four icon packs freed by release_tex_pack.
	/// </summary>
	private void load_tex_pack() {
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_parts");
	}

	private void release_tex_pack() {
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_chassis");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_cunit");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_engine");
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_parts");
	}
}
