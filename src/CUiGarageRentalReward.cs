/*
 * Plays the rental-reward popup by reusing the login-bonus window and a navigation UI on
 * LAYER.USER_4, over a grey fade. update steps a mode machine from LOAD through IN_ANIME, TOP and
 * OUT_ANIME to RELEASE. The caller polls is_end and then calls release, which frees both UIs and
 * ends the grey fade.
 */
using UnityEngine;

// ************************************************************
// レンタル報酬演出
public class CUiGarageRentalReward {
	/// <summary>
	/// Modes advance in declaration order. RELEASE has no case in update, so once it is reached
	/// update does nothing further.
	/// </summary>
	enum eMODE {
		LOAD,
		IN_ANIME,
		TOP,
		OUT_ANIME,
		RELEASE,		// 廃棄
	};

	// ==================================================

	private CUiGarageLoingBonusTop	m_ui_login_bonus_top;
	private CUiGarageNavi m_ui_navi;

	private eMODE	m_mode;

	// ==================================================

	public CUiGarageRentalReward() {}

	// --------------------------------------------------
	public void initialize() {

		// ログインボーナスUI
		m_ui_login_bonus_top = new CUiGarageLoingBonusTop();
		m_ui_login_bonus_top.initialize();
		m_ui_login_bonus_top.set_layer(LAYER.USER_4);

		m_ui_navi = new CUiGarageNavi();
		m_ui_navi.initialize(700);
		m_ui_navi.set_layer(LAYER.USER_4);

		// The grey overlay started here is ended only in release.
		FadeManager.PlayGray(1.0f, LAYER.USER_4, 100.0f);

		m_mode = eMODE.LOAD;
	}

	// --------------------------------------------------
	public void release() {

		if (m_ui_login_bonus_top != null) {
			m_ui_login_bonus_top.release();
			m_ui_login_bonus_top = null;
		}

		if (m_ui_navi != null) {
			m_ui_navi.release();
			m_ui_navi = null;
		}

		FadeManager.EndGray();
	}

	// --------------------------------------------------
	public void update() {

		switch (m_mode) {
			case eMODE.LOAD:		proc_load();		break;
			case eMODE.IN_ANIME:	proc_in_anime();	break;
			case eMODE.TOP:			proc_top();			break;
			case eMODE.OUT_ANIME:	proc_out_anime();	break;
		};
	}

	// --------------------------------------------------
	private void proc_load() {

		// UIのロード終了したか

		if (m_ui_navi.is_create() && m_ui_login_bonus_top.is_create()) {

			// The title and message stay blank during the in animation and are filled only after
			// it ends.
			m_ui_login_bonus_top.set_title(string.Empty);
			m_ui_login_bonus_top.set_message(string.Empty);
			// -----
			m_ui_navi.set_anim_clip("001");
			m_ui_login_bonus_top.set_anim_clip("001");
			m_mode = eMODE.IN_ANIME;
		}
	}

	// --------------------------------------------------
	private void proc_in_anime() {

		// アニメ終了したか

		if (m_ui_login_bonus_top.is_normal() &&
			m_ui_login_bonus_top.is_anim_end()) {

			// UserWork.RentalReward is read only once the animation has finished and is assumed non-null
			// here.
			AGRentalReward d = UserWork.RentalReward;

			// テキスト、リスト表示
			m_ui_login_bonus_top.set_list_visible(true,1);

			// レンタル報酬
			
			//報酬
			//ゴールド0、カンスト非表示
			m_ui_login_bonus_top.set_num(0, -2);
			// Only list slot 0 is used: the gold amount with a "G" suffix, so 500 shows as "500G".
			m_ui_login_bonus_top.set_text(0, d.gold.ToString() + "G");
			m_ui_login_bonus_top.set_icon(0, true);
			m_ui_login_bonus_top.play_icon_anim(0);

			m_ui_login_bonus_top.set_title("レンタル報酬");
			m_ui_login_bonus_top.set_message("レンタル報酬です。");

			m_mode = eMODE.TOP;
		}
	}

	// --------------------------------------------------
	private void proc_top() {

		// UI更新
		m_ui_login_bonus_top.update();

		// ボタン入力

		switch (InputManager.GetTouchBtnId()) {
			// Only button id 476 reacts, and only on touch release; any other id is ignored.
			case 0:
				break;

			case 476:	// とじる
				if (InputManager.IsRelease()) {
					// The navi plays clip "003" while the bonus window runs its end animation with
					// its list, text and touch turned off.
					m_ui_navi.set_anim_clip("003");
					// テキスト非表示、リスト非表示
					m_ui_login_bonus_top.set_list_visible(false,0);
					m_ui_login_bonus_top.set_end_anim();
					m_ui_login_bonus_top.set_visible_text_all(false);
					m_ui_login_bonus_top.set_enable_touch(false);

					m_mode = eMODE.OUT_ANIME;
				}
				break;
		}
	}

	// --------------------------------------------------
	private void proc_out_anime() {

		// The move to RELEASE waits only on the bonus window's animation, not on the navi's.
		if (m_ui_login_bonus_top.is_anim_end()) {
			m_mode = eMODE.RELEASE;
		}
	}


	// --------------------------------------------------
	public bool is_end() {

		if (m_mode == eMODE.RELEASE) {
			return true;
		}
		else {
			return false;
		}
	}
}
