/*
 * Combines three sub-screens for quest selection: an upper text panel, a lower map and a
 * right-hand list. initialize saves the current garage background and release restores it. Each
 * update, once file loading has finished, it watches the list's selection. When the selection
 * changes, it pushes the quest text, map and tab to the sub-screens and starts a coroutine that
 * swaps the background if the quest's map background differs from the current one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ************************************************************
// ガレージ 出撃ボタン ストーリーUI

public class CUiGarageSallyQuestSelect {
	// Tex Up
	// Tex Down
	// Tex List

	private enum eMODE {
		NORMAL,
		RELEASE,
	};

	private CUiGarageSallyQuestSelectU m_ui_u;
	private CUiGarageSallyQuestSelectD m_ui_d;
	private CUiGarageSallyQuestSelectR m_ui_r;

	/// <summary>
	/// The bound for list_id in set_area_num, set_quest_num and set_quest_name.
	/// </summary>
	private int			m_num;			// クエストの数

	private bool		m_touch_end;
	private Texture2D	m_tex;

	/// <summary>
	/// Starts at -1 so the first selected quest always loads its background.
	/// </summary>
	private int			m_bg_id;

	// ==================================================
	// テンポラリ

	private int			m_prev_select_map = -1;

	// --------------------------------------------------
	public void initialize(int quest_num) {

		m_num = quest_num;

		// 上空画面
		m_ui_u = new CUiGarageSallyQuestSelectU();
		m_ui_u.initialize();

		// 下地図画面
		m_ui_d = new CUiGarageSallyQuestSelectD();
		m_ui_d.initialize();

		// RANKINGリスト画面
		m_ui_r = new CUiGarageSallyQuestSelectR();
		m_ui_r.initialize(m_num);

		m_touch_end	= false;

		// 背景退避
		m_tex = CUiGarage.get_garage_bg().get_garage_bg().get_bg();

		m_bg_id = -1;
	}

	// --------------------------------------------------
	public void release() {

		m_ui_u.release();
		m_ui_u = null;

		m_ui_d.release();
		m_ui_d = null;

		m_ui_r.release();
		m_ui_r = null;

		// 背景戻す
		CUiGarage.get_garage_bg().get_garage_bg().set_bg(m_tex);
	}

	// --------------------------------------------------
	public void update() {

		// ロード終了していないか 演出中
		if (m_touch_end || !CUiManager.is_file_load_end()) {
			return;
		}

		// クエスト説明文を更新
		if (m_ui_r.get_select_id() >= 0) {
			// Work happens only when the list's selection id differs from the last one handled,
			// not every frame.
			if (m_prev_select_map != m_ui_r.get_select_id()) {
				// マップマーク位置を更新

				m_prev_select_map = m_ui_r.get_select_id();

				// 説明文を更新

				int quest_id = m_ui_r.get_scroll().get_select_quest_id();

				// The quest id comes from the scroll and indexes DATA.QUEST_DATA directly.
				QUEST_DATA data = DATA.QUEST_DATA[quest_id];

				string text = data.text;
				// Each backslash-n pair in the quest text becomes a line break, then any remaining
				// backslash also becomes a line break.
				text = text.Replace("\\n", "\n");
				text = text.Replace('\\', '\n');	// 「\」で改行できるように

				m_ui_u.set_text(text);
				m_ui_d.set_map(quest_id);
				m_ui_r.set_tab_quest_id(quest_id);

				GL.StartCoroutine(
					CoOperate(data)
				);
			}
		}
	}

	// --------------------------------------------------
	private IEnumerator CoOperate(QUEST_DATA data) {

		// 背景入れ替え

		if (m_bg_id != data.map_background_id) {
			
			m_bg_id = data.map_background_id;
			// Waits for the texture to load through the server cache, then takes it from
			// GL.m_server.GetTex() as the new background.
			yield return GL.StartCoroutine(
				GL.m_server.LoadCacheTexWebp(
					UT.GetMapBgPath(m_bg_id)));
			CUiGarage.get_garage_bg().get_garage_bg().set_bg(GL.m_server.GetTex());

			m_touch_end = false;

			// モーダで操作がなされないように
			Menu.m_tutorial_break = true;
		}
	}

	// --------------------------------------------------
	public int get_press_button() {
		return m_ui_r.get_scroll().get_press_button();
	}

	// --------------------------------------------------
	public int get_select_quest_id(int no) {
		// Returns the m_sub_id of the ControlButton on the "btn_list_main" child of list item no.
		GameObject2 hand_over_obj = m_ui_r.get_scroll().get_list_object(no);

		// Controlbuttonが持っているsubIdを返す。
		ControlButton Buutton = hand_over_obj.FindObject("btn_list_main").GetComponent<ControlButton>();
		int chara_serial = Buutton.m_sub_id;

		return chara_serial;
	}

	// --------------------------------------------------
	public int get_quest_id() {
		return m_ui_r.get_scroll().get_select_quest_id();
	}

	// --------------------------------------------------
	public void set_visible(bool flag) {
		m_ui_u.set_visible(flag);
		m_ui_d.set_visible(flag);
		m_ui_r.set_visible(flag);
		
		if (flag) {
			// Showing also re-applies the map for the quest currently selected in the list.
			m_ui_d.set_map(m_ui_r.get_scroll().get_select_quest_id());
		}
	}

	// --------------------------------------------------
	public void set_enable_touch(bool flag) {
		m_ui_u.set_enable_touch(flag);
		m_ui_d.set_enable_touch(flag);
		m_ui_r.set_enable_touch(flag);
	}

	// --------------------------------------------------
	public bool is_create() {
		// 上制御が終わっているか
		if (!m_ui_u.is_create()) {
			return false;
		}
		// 下UI制御が終わっているか
		if (!m_ui_d.is_create()) {
			return false;
		}
		// Rankingリスト制御が終わっているか
		if (!m_ui_r.is_create()) {
			return false;
		}
		return true;
	}

	// --------------------------------------------------
	public void set_area_num(int list_id, int area) {

		// A list_id at or above m_num is ignored. With 3 quests, ids 0–2 are forwarded and 3 is
		// dropped; negative ids are not filtered here.
		if (m_num <= list_id) {
			return;
		}

		m_ui_r.set_area_num(list_id, area);
	}

	// --------------------------------------------------
	public void set_quest_num(int list_id, int quest) {

		if (m_num <= list_id) {
			return;
		}

		m_ui_r.set_quest_num(list_id, quest);
	}

	// --------------------------------------------------
	public void set_quest_name(int list_id, string name) {

		if (m_num <= list_id) {
			return;
		}

		m_ui_r.set_quest_name(list_id, name);
	}
}
