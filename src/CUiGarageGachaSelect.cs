/*
 * Runs the horizontally sliding gacha carousel of up to three frames spaced 750 units apart.
 * m_add_num is the centered frame, and m_pos_x eases toward m_add_num * -750. Arrow buttons and
 * flicks change m_add_num, while update_enable_button clamps it and sets which arrows and frames
 * respond. Dragging moves the frames directly until release. Tapping the centered frame once it
 * has nearly stopped stores its index for get_select_gacha and sets mode 9.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャセレクト（スロットマシンみたいなところ）
/// </summary>
public class CUiGarageGachaSelect : CUiPrefab {

	private enum eOBJECT_ID {
		BTN_LEFT,		// 左ボタン
		BTN_RIGHT,		// 右ボタン

		MAX
	}

	private int	m_gacha_num = 3;

	private CUiGarageGachaFrame[]	m_gacha_frame;	// ガチャ

	private int	m_add_num;

	private float m_pos_x;
	private float m_long_offset;
	/// <summary>
	/// Stays -1 until a frame is chosen; create resets it.
	/// </summary>
	private int m_decide_gacha = -1;

	private AGGachaList m_serverCacheGacha;

	internal CUiGarageGachaSelect(AGGachaList a_cache) {
		m_serverCacheGacha = a_cache;
	}
	public void initialize(int start_num) {
		m_add_num = start_num;
		m_pos_x = (float)m_add_num * -750f;

		m_gacha_frame = new CUiGarageGachaFrame[m_gacha_num];

		// Frame 0 exists only when sp_flag is nonzero, which is why every loop over m_gacha_frame
		// skips nulls and update_enable_button otherwise starts at 1.
		if (m_serverCacheGacha.sp_flag != 0) {
			m_gacha_frame[0] = new CUiGarageGachaFrame(m_serverCacheGacha.banner_sp);
			m_gacha_frame[0].initialize();
		}
		m_gacha_frame[1] = new CUiGarageGachaFrame(m_serverCacheGacha.banner_charge);
		m_gacha_frame[1].initialize();
		m_gacha_frame[2] = new CUiGarageGachaFrame(m_serverCacheGacha.banner_free);
		m_gacha_frame[2].initialize();

		CUiManager.add_prefab(this);
	}
	public override void load() {
	}
	public override void create() {

		// 左右ボタンの位置決め
		this.menu_prefab = CUiManager.create_object("gachatop_LRarrow");
		// Indexes 0 and 1 match BTN_LEFT and BTN_RIGHT.
		menu_object = new GameObject2[2];
		menu_object[1] = new GameObject2(this.menu_prefab.FindObject("btn_gacha_top_right"));
		menu_object[0] = new GameObject2(this.menu_prefab.FindObject("btn_gacha_top_left"));

		for(int i = 0;i<m_gacha_num;++i) {
			if (m_gacha_frame[i] == null) {
				continue;
			}
			m_gacha_frame[i].set_type(i);
			m_gacha_frame[i].update();
		}

		// 表示更新しておく
		_update_pos(m_pos_x + InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x);

		m_decide_gacha = -1;

		// 左右ボタンの表示非表示
		update_enable_button();
	}

	public override void release() {
		int i;
		for(i = 0;i<m_gacha_num;++i){
			if (m_gacha_frame[i] == null) {
				continue;
			}
			m_gacha_frame[i].release();
		}
		mode = 7;
	}
	public override void release_after() {
		CUiManager.remove_prefab(this);
		// 左右ボタンの削除
		if(this.menu_prefab != null) {
			this.menu_prefab.Delete();
			this.menu_prefab = null;
		}

	}

	public override void update() {
		InputManager.SetTouchMoveOk();

		// チュートリアル中
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_RIGHT) {
			Menu.SetTutorialButton(menu_object[(int)eOBJECT_ID.BTN_RIGHT].m_obj, null);
		}

		if(InputManager.IsSlide()) {
			// ムービング
			_update_pos(m_pos_x + InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x);

			// 離して決定
			if (InputManager.IsRelease(false)) {
				// The drag offset is committed into m_pos_x on release; the else branch then eases
				// it toward the target slot.
				m_pos_x += InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x;
			}
		} else {
			float long_offset = ((float)m_add_num * -750f);
			if (m_pos_x != long_offset) {
				float length = long_offset - m_pos_x;
				// Moves 20% of the remaining distance each update: going from -750 toward -1500,
				// the first step lands at -900. It snaps to the target once the gap measured
				// before the step is below 0.1.
				m_pos_x += length * 0.2f;

				if(Math.Abs(length)< 0.1f) {
					m_pos_x = long_offset;
				}
				_update_pos(m_pos_x);

			}

			// 止まった時にボタンを押した時の処理
			if(Math.Abs(m_pos_x - long_offset) < 20f) {
				// Only a frame within 20 units of its slot can be picked, so taps during the glide
				// are ignored.
				if(_is_select_gacha() == true) {
					// 決定音
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_decide_gacha = this.m_add_num;
					mode = 9;
					Menu.m_tutorial_break = true;
					return;
				}
			}
		}

		int btn_id = InputManager.GetTouchBtnId();

		switch (btn_id) {
		case ButtonObject.NONE:
			break;

		case ButtonObject.LR_ARROW_L:
			if(InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_add_num--;
				update_enable_button();
			}
			break;

		case ButtonObject.LR_ARROW_R:
			if (InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_add_num++;
				update_enable_button();
				Menu.m_tutorial_break = true;
			}
			break;

		}

		InputManager.FLICK_INPUT flick = InputManager.GetFlick();
		// A rightward flick brings the frame on the left into view, so it decrements like the left
		// arrow.
		if (flick == InputManager.FLICK_INPUT.RIGHT) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
			m_add_num--;
			update_enable_button();
		}
		if (flick == InputManager.FLICK_INPUT.LEFT) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
			m_add_num++;
			update_enable_button();
		}

	}

	// 左右ボタンの表示非表示を変更
	public void update_enable_button() {
		// 見える見えない
		int start_num = 0;
		int end_num = m_gacha_num - 1;

		
		if (m_serverCacheGacha.sp_flag == 0) {
			//一個目はなし扱い
			start_num = 1;
		}


		// Clamps m_add_num first, so arrow or flick changes past either end are undone here before
		// the buttons update.
		if(m_add_num < start_num) {
			m_add_num = start_num;
		}
		if (end_num < m_add_num) {
			m_add_num = end_num;
		}

		// Each arrow is hidden and untouchable at its end; for example, at index 2 the right arrow
		// goes away.
		menu_object[0].SetVisible(!(m_add_num == start_num), false);
		menu_object[0].SetTouchEnabled(!(m_add_num == start_num));

		menu_object[1].SetVisible(!(m_add_num == end_num), false);
		menu_object[1].SetTouchEnabled(!(m_add_num == end_num));

		for (int i = 0; i < m_gacha_num; ++i) {
			if (m_gacha_frame[i] == null) {
				continue;
			}
			// Only the centered frame accepts touch.
			if (i == m_add_num) {
				m_gacha_frame[i].set_touch(true);
			} else {
				m_gacha_frame[i].set_touch(false);
			}
		}
	}


	/// <summary>
	/// ガチャを押した
	/// </summary>
	/// <returns></returns>
	bool _is_select_gacha() {
		List<GameObject> obj_list = InputManager.GetTouchObjList();

		for (int i = 0; i < obj_list.Count; i++) {
			if (obj_list[i].name == "gacha_top01") {
				if (InputManager.IsRelease()) {
					return true;
				}

			}
		}
		return false;
	}

	public int get_select_gacha() {
		return m_decide_gacha;
	}

	private void _update_pos(float offset) {
		if (menu_prefab == null || m_gacha_frame == null) {
			return;
		}
		for(int i = 0;i<m_gacha_frame.Length;++i) {
			if (m_gacha_frame[i] == null) {
				continue;
			}
			// Frame i sits at offset + i * 750, so with an offset of -750, frame 1 is at 0 and
			// frame 2 at 750.
			m_gacha_frame[i].set_pos(offset + (float)i * 750f , 0f);
		}
	}
}
