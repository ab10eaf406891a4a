/*
 * Controls two cursor prefabs. Cursor 0 marks the character row, and cursor 1 marks a skill column
 * at one of two heights, one for skill add and one for level-up. Positions come from fixed
 * three-entry tables, so now must be 0 to 2.
 */
using UnityEngine;

public class CUiGarageCharaCursor {
	// カーソル	
	private CUiGarageCharaSkillCursor [] uiGarageCharaSkillCursor;

	/// <summary>
	/// Two cursors are made: index 0 is used by set_visible_chara, and index 1 by both skill
	/// setters.
	/// </summary>
	private int max = 2;

	/** カーソル
	 */
	public CUiGarageCharaCursor () {
	}

	/** カーソル
	 */
	public void initialize() {
		uiGarageCharaSkillCursor = new CUiGarageCharaSkillCursor[max];
		for (int i = 0; i < max; i++) {
			uiGarageCharaSkillCursor [i] = new CUiGarageCharaSkillCursor ();
			uiGarageCharaSkillCursor [i].initialize ();
		}
	}

	/** 破棄処理
	 */
	public void release() {
		for(int i=0;i<max;i++){
			uiGarageCharaSkillCursor[i].release();
		}
	}

	/** パワー種類カーソル設定
	 * @param	now		現在位置
	 * @param	visi	表示フラグ
	 */
	public void set_visible_chara(int now, bool visi) {
		float [] sx = {-103.0f, -103.0f, -103.0f};
		float [] sy = {37.0f, -50.0f, -137.0f};

		/* カーソル */
		uiGarageCharaSkillCursor[0].set_pos(sx[now],sy[now]);
		uiGarageCharaSkillCursor[0].set_visible(visi);
	}

	/** スキル種類カーソル設定
	 * @param	now		現在位置
	 * @param	visi	表示フラグ
	 */
	public void set_visible_skill_add(int now, bool visi) {
		// Uses the same x columns as set_visible_skill_lvup; only y differs, 108 here against 64.
		float [] sx = {124.0f, 295.0f, 468.0f};
		float [] sy = {108.0f, 108.0f, 108.0f};

		/* カーソル */
		uiGarageCharaSkillCursor[1].set_pos(sx[now],sy[now]);
		uiGarageCharaSkillCursor[1].set_visible(visi);
	}

	/** スキル項目カーソル位置
	 */
	public void set_visible_skill_lvup(int now, bool visi) {
		float [] sx = {124.0f, 295.0f, 468.0f};
		float [] sy = {64.0f,  64.0f,  64.0f};

		/* カーソル */
		uiGarageCharaSkillCursor[1].set_pos(sx[now],sy[now]);
		uiGarageCharaSkillCursor[1].set_visible(visi);
	}
}
