/*
 * Runs the character garage as a state machine that keeps one sub-screen alive at a time: the top
 * menu or one of three upgrade screens. Touch ids 132, 133 and 131 on the top menu release it and
 * create skill add, skill level-up or character level-up. For the last two, a check may show a
 * close-only dialog instead and keep the top menu. When a sub-screen ends it is released and the
 * top menu is rebuilt on the saved character in now. The owner polls is_end and then calls
 * release, which frees whichever parts still exist.
 */
using UnityEngine;
using valnetor;

public class CUiGarageChara {
	/// <summary>
	/// Touch ids of the character fusion screens: skill status 128-130, the support slot pairs
	/// 177-181 / 425-429, the select list frames 172-176.
	/// </summary>
	public enum eTEXT {
		SKILL_1 = 128,
		SKILL_2,
		SKILL_3,
		ALL_UNSET_BTN = 162,		// まとめて追加
		BTN_ALL_DESELECT = 164,		// すべてはずす
		BTN_KYOUKA = 165,			// 強化
		BTN_SELECT_RESET = 117,		// リセット
		FRAME_1 = 172,
		FRAME_2,
		FRAME_3,
		FRAME_4,
		FRAME_5,
		MATPART_1 = 177,
		MATPART_2,
		MATPART_3,
		MATPART_4,
		MATPART_5,
		MATERIAL_1 = 425,
		MATERIAL_2,
		MATERIAL_3,
		MATERIAL_4,
		MATERIAL_5,
	}
	// リストの行（1000 + 行）
	public const int BTN_ITEM_ICON = 1000;

	/* モード */
	private enum eMODE {
		TOP,			// プルダウントップメニュー
		SKILL_ADD,		// スキル追加
		SKILL_LVUP,		// スキルレベルアップ
		CHARA_LVUP,		// キャラクターレベルアップ
		DIALOG_01,		// ダイアログ表示1
		RELEASE,		// リリース
	}

	// ガレージモード
	private CUiGarageCharaTop uiGarageCharaTop;

	// スキル追加
	private CUiGarageCharaSkillAdd uiGarageCharaSkillAdd;

	// スキルレベルアップ
	private CUiGarageCharaSkillLvup uiGarageCharaSkillLvup;

	// キャラクターレベルアップ
	private CUiGarageCharaLvup uiGarageCharaLvup;

	// ダイアログ
	private CUiMessageWindow uiMessageWindow;

	// シーケンス
	private int seq;
	// 現在表示キャラクター
	private int now;


	public CUiGarageChara () {
	}

	/** 初期化処理
	 */
	public void initialize() {
		/* ガレージモード */
		uiGarageCharaTop = new CUiGarageCharaTop ();
		// The first top menu gets -1; each rebuilt one gets now.
		uiGarageCharaTop.initialize (-1);

		/* シーケンスの初期化 */
		seq = (int)eMODE.TOP;
	}

	/** 終了処理
	 */
	public void release() {
		if (uiGarageCharaTop != null) {
			uiGarageCharaTop.release ();
			uiGarageCharaTop = null;
		}
		if (uiGarageCharaSkillAdd != null) {
			uiGarageCharaSkillAdd.release ();
			uiGarageCharaSkillAdd = null;
		}
		if (uiGarageCharaSkillLvup != null) {
			uiGarageCharaSkillLvup.release ();
			uiGarageCharaSkillLvup = null;
		}
		if (uiGarageCharaLvup != null) {
			uiGarageCharaLvup.release ();
			uiGarageCharaLvup = null;
		}
		if (uiMessageWindow != null) {
			uiMessageWindow.release ();
			uiMessageWindow = null;
		}
	}

	/** 更新処理
	 */
	public void update() {

		/* 状態毎処理 */
		switch(seq) {

		/* トップメニュー */
		case (int)eMODE.TOP:
			update_top ();
			break;

		case (int)eMODE.SKILL_ADD:
			update_skill_add ();
			break;

		case (int)eMODE.SKILL_LVUP:
			update_skill_lvup ();
			break;

		case (int)eMODE.CHARA_LVUP:
			update_chara_lvup ();
			break;

		case (int)eMODE.DIALOG_01:
			update_dialog_01 ();
			break;
		}
	}

	/** トップメニュー更新処理
	 */
	private void update_top() {
		uiGarageCharaTop.update ();
		// Touch is read after the top menu's own update in the same frame.
		int touchId = InputManager.GetTouchBtnId();
		switch (touchId) {
		case 0:
			break;

			// スキル追加
		case 132:
			if (InputManager.IsRelease ()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// 現在位置を保存
				now = uiGarageCharaTop.getSelectChara();
				// 破棄
				uiGarageCharaTop.release ();
				// The top menu is released before the sub-screen is created, so only one of them
				// holds the screen.
				uiGarageCharaTop = null;
				// スキル追加を作成
				uiGarageCharaSkillAdd = new CUiGarageCharaSkillAdd ();
				uiGarageCharaSkillAdd.initialize (now);
				// スキル追加モードへ
				seq = (int)eMODE.SKILL_ADD;
			}
			break;

			// スキルレベルアップ
		case 133:
			if (InputManager.IsRelease ()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// 現在位置を保存
				now = uiGarageCharaTop.getSelectChara();
				// Enters skill level-up only when some skill can still level. Otherwise a dialog
				// opens in DIALOG_01 and the top menu stays alive.
				if (is_skill_lvup_OK (now)) {
					// 破棄
					uiGarageCharaTop.release ();
					uiGarageCharaTop = null;
					uiGarageCharaSkillLvup = new CUiGarageCharaSkillLvup ();
					uiGarageCharaSkillLvup.initialize (now);
					// スキルレベルアップモードへ
					seq = (int)eMODE.SKILL_LVUP;
				} else {
					uiMessageWindow = new CUiMessageWindow ();
					uiMessageWindow.initialize ((int)BTN.CLOSE, 1, LAYER.DIALOG);
					uiMessageWindow.set_text ("このキャラクターの全ての特技は、\r\nレベルが最大に達しているため選択できません。");
					seq = (int)eMODE.DIALOG_01;
				}
			}
			break;

			// キャラクターレベルアップ
		case 131:
			if (InputManager.IsRelease ()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// 現在位置を保存
				now = uiGarageCharaTop.getSelectChara();
				// The highest level is the last index of CHARACTER_EXP: with a length of 51,
				// levels below 50 may proceed.
				if (UserWork.GetParts(now).lv < DATA.CHARACTER_EXP.Length - 1) {
					// 破棄
					uiGarageCharaTop.release ();
					uiGarageCharaTop = null;
					uiGarageCharaLvup = new CUiGarageCharaLvup ();
					uiGarageCharaLvup.initialize (now);
					// キャラクターレベルアップへ
					seq = (int)eMODE.CHARA_LVUP;
				} else {
					uiMessageWindow = new CUiMessageWindow ();
					uiMessageWindow.initialize ((int)BTN.CLOSE, 1, LAYER.DIALOG);
					uiMessageWindow.set_text ("このキャラクターのレベルは\r\n最大に達しているため選択できません。");
					seq = (int)eMODE.DIALOG_01;
				}
	}
			break;

		}

		//ハイドアウトに戻る
		if (CUiGarage.is_press_return ()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// update has no RELEASE case, so nothing more happens here until the owner sees is_end
			// and calls release.
			seq = (int)eMODE.RELEASE;
		}
	}

	/** スキル追加更新処理
	 */
	private void update_skill_add() {
		uiGarageCharaSkillAdd.update ();
		// When the sub-screen ends, the top menu is rebuilt on now and the sequence returns to
		// TOP; the two other level-up handlers follow the same pattern.
		if (uiGarageCharaSkillAdd.is_end ()) {
			uiGarageCharaSkillAdd.release ();
			uiGarageCharaSkillAdd = null;
			uiGarageCharaTop = new CUiGarageCharaTop ();
			uiGarageCharaTop.initialize (now);
			seq = (int)eMODE.TOP;
		}
	}

	/** スキルレベルアップ更新処理
	 */
	private void update_skill_lvup() {
		uiGarageCharaSkillLvup.update ();
		if (uiGarageCharaSkillLvup.is_end ()) {
			uiGarageCharaSkillLvup.release ();
			uiGarageCharaSkillLvup = null;
			uiGarageCharaTop = new CUiGarageCharaTop ();
			uiGarageCharaTop.initialize (now);
			seq = (int)eMODE.TOP;
		}
	}

	/** キャラクターレベルアップ更新処理
	 */
	private void update_chara_lvup() {
		uiGarageCharaLvup.update ();
		if (uiGarageCharaLvup.is_end ()) {
			uiGarageCharaLvup.release ();
			uiGarageCharaLvup = null;
			uiGarageCharaTop = new CUiGarageCharaTop ();
			uiGarageCharaTop.initialize (now);
			seq = (int)eMODE.TOP;
		}
	}

	/** ダイアログ更新処理
	 */
	private void update_dialog_01() {
		if (uiMessageWindow.is_end ()) {
			uiMessageWindow.release ();
			uiMessageWindow = null;
			// Returns to the same top menu instance, which the dialog path never released.
			seq = (int)eMODE.TOP;
		}
	}

	private bool is_skill_lvup_OK(int index) {
		GDChara cd=new GDChara(index);
		/* 各技の処理 */
		_CHARACTER_T.Skill [] skill = cd.Skills;
		bool add_OK = false;
		// A skill qualifies when its id is non-zero and its lv is below 10; skills at levels 10
		// and 10 plus an empty slot give false.
		for (int i = 0; i < skill.Length; i++) {
			/* 技が有る事と技がMAXレベルでない事を確認する */
			if (skill [i].id != 0 && skill [i].lv < 10) {
				/* 選択可能とする */
				add_OK = true;
				break;
			}
		}

		return add_OK;
	}

	/** リースフラグ
	 */
	public bool is_end () {
		if (seq == (int)eMODE.RELEASE) {
			return true;
		}
		return false;
	}
}
