/*
 * Drives the skill level-up screen as a state machine polled once per frame. update() dispatches
 * on seq, and each handler reads touch ids and the return key, swaps or rebuilds panels, and moves
 * seq on. The flow is: choose one of the base character's skills, pick a material character from
 * the R2 scroll list, then confirm. gousei() may show a rarity dialog before ag_api() issues the
 * request and shows the result. Panels are created and released as the mode changes, so several
 * fields are null between steps; the owner polls is_end() and then calls release().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using valnetor;
using static UCSS;

public class CUiGarageCharaSkillLvup
{
	/// <summary>
	/// Values of seq. NORMAL, SELECT_SKILL_AF and SELECT_SPT_AF share the seq_normal handler and
	/// differ only in how far a return press steps back. WAIT_API and RELEASE have no handler, so
	/// update() does nothing while in them.
	/// </summary>
	enum eMODE : int
	{
		NORMAL = 0,
		SKILL_DETAIL,
		SELECT_SKILL,
		SELECT_SKILL_AF,
		SELECT_SPT,
		SORT,
		SELECT_SPT_AF,
		DIALOG_01,
		DIALOG_03,
		GOUSEI,
		WAIT_API,
		RELEASE,
	};

	private CUiGarageCharaTopL			cui_gc_top_L          = null;
	private CUiGarageCharaSkillLvupR1	cui_gc_skill_lvup_R1  = null;
	private CUiGarageCharaSkillLvupD1	cui_gc_skill_lvup_D1  = null;
	private CUiGarageCharaTopSkill		cui_gc_top_skill      = null;
	private CUiGarageCharaSkillLvupR2   cui_gc_skill_lvup_R2  = null;
	private CUiGarageSort				cui_sort              = null;					// sort
	private CUiCharaGouseiTypeB			cui_gc_gousei         = null;					// 合成結果
	private CUiGarageCharaCursor		cui_gc_cursor         = null;
	private CUiMessageWindow			cui_message           = null;
	private int 						seq                   = (int)eMODE.NORMAL;
	/// <summary>
	/// Mode to go back to when SKILL_DETAIL closes; it is set just before entering that mode.
	/// </summary>
	private int 						seq_org               = (int)eMODE.NORMAL;
	/// <summary>
	/// Base character whose skill is raised; only initialize assigns it.
	/// </summary>
	private int 						chara_serial_id       = 0;
	/// <summary>
	/// Character serial ids in the order of the R2 scroll list. R2 reports positions that index
	/// this list, so it is fetched again after a decided sort and after a successful request.
	/// </summary>
	private List<int>					chara_serial_id_list  = null;
	/// <summary>
	/// Set when a touch closes the detail view; the saved mode is restored once that touch is
	/// lifted.
	/// </summary>
	private bool						is_button_press_return= false;
	/// <summary>
	/// Indexed by the chosen skill's current level (0 to 9) in get_seikou_pred. Level 10 slots are
	/// locked by R1, so no entry is needed for that level.
	/// </summary>
	private int[]						needsp_table          = new int[] {0, 500, 375, 250, 125, 75, 50, 25, 15, 5};
	/// <summary>
	/// Indexed by the material character's Rarity in get_seikou_pred, so Rarity must be 0 to 4.
	/// </summary>
	private int[]						charalevel_table      = new int[] {1, 1, 2, 5, 10};
	/// <summary>
	/// Last R2 list position previewed; -1 forces the next selection to refresh the preview.
	/// </summary>
	private int 						old_cursor_no         = -1;
	/// <summary>
	/// Chosen skill slot from 0 to 2, or -1 when none is chosen.
	/// </summary>
	private int 						select_skill_no       = -1;
	/// <summary>
	/// Serial id of the chosen material character, or -1 when none is chosen.
	/// </summary>
	private int 						select_spt_serial_id  = -1;
	/// <summary>
	/// Character whose skills the detail view shows: the base character from seq_normal, or the
	/// previewed list entry from seq_sel_spt.
	/// </summary>
	private int							select_chara_serial_id= -1;

	/// <summary>
	/// chara_sid is the base character whose skill is raised. create_prefab() may switch seq to
	/// DIALOG_03, so seq is set to NORMAL before it runs.
	/// </summary>
	public void initialize(int chara_sid)
	{
		// chara_sidはつないでいる体のsidを指定
		chara_serial_id_list	= CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
		chara_serial_id 		= chara_sid;
		seq 				= (int)eMODE.NORMAL;
		create_prefab();
		cui_gc_cursor = new CUiGarageCharaCursor();
		cui_gc_cursor.initialize();
		CUiGarage.set_system_message("『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。");
	}

	/// <summary>
	/// Each field is null-checked because skill_lvup_release, skill_lvup_R1_release and
	/// cur_R2_release null their fields mid-flow. cui_sort, cui_gc_gousei and cui_message also
	/// exist only while their modes run.
	/// </summary>
	public void release()
	{
		if(cui_gc_top_L != null){
			cui_gc_top_L.release();
			cui_gc_top_L = null;
		}
		
		if(cui_gc_skill_lvup_R1 != null){
			cui_gc_skill_lvup_R1.release();
			cui_gc_skill_lvup_R1 = null;
		}
		
		if(cui_gc_skill_lvup_D1 != null){
			cui_gc_skill_lvup_D1.release();
			cui_gc_skill_lvup_D1 = null;
		}
		
		if(cui_gc_top_skill != null){
			cui_gc_top_skill.release();
			cui_gc_top_skill = null;
		}
		
		if (cui_gc_skill_lvup_R2 != null){
			cui_gc_skill_lvup_R2.release();
			cui_gc_skill_lvup_R2 = null;
		}
		
		if(cui_sort != null){
			cui_sort.release();
			cui_sort = null;
		}
		
		if(cui_gc_gousei != null){
			cui_gc_gousei.release();
			cui_gc_gousei = null;
		}
		
		if(cui_gc_cursor != null){
			cui_gc_cursor.release();
			cui_gc_cursor = null;
		}
		
		if(cui_message != null){
			cui_message.release();
			cui_message = null;
		}
	}

	/// <summary>
	/// Called once per frame by the owner; seq decides which handler reads input this frame.
	/// </summary>
	public void update()
	{
		switch(seq){
			case (int)eMODE.NORMAL:
			case (int)eMODE.SELECT_SKILL_AF:
			case (int)eMODE.SELECT_SPT_AF:
				seq_normal();
				break;
			case (int)eMODE.SKILL_DETAIL:
				seq_detail();
				break;
			case (int)eMODE.SELECT_SKILL:
				seq_sel_skill();
				break;
			case (int)eMODE.SELECT_SPT:
				seq_sel_spt();
				break;
			case (int)eMODE.SORT:
				seq_sort();
				break;
			case (int)eMODE.DIALOG_01:
				seq_dialog_01();
				break;
			case (int)eMODE.DIALOG_03:
				seq_dialog_03();
				break;
			case (int)eMODE.GOUSEI:
				seq_gousei();
				break;
		}
	}

	/// <summary>
	/// Handles the three resting modes. Touch ids lead to the detail view, skill choice, material
	/// choice or the request. A return press steps back one stage: SELECT_SPT_AF drops the
	/// material, SELECT_SKILL_AF drops the skill, and NORMAL ends the screen.
	/// </summary>
	private void seq_normal()
	{
		// Once a skill is chosen and R1 has finished its intro animation, the cursors for the
		// chosen slot are shown; this repeats every frame while both conditions hold.
		if(select_skill_no >= 0){
			if(cui_gc_skill_lvup_R1.is_create()){
				if(cui_gc_skill_lvup_R1.is_anim_end()){
					cui_gc_cursor.set_visible_skill_lvup(select_skill_no, true);
					cui_gc_cursor.set_visible_chara(select_skill_no, true);
				}
			}
		}
		int id = InputManager.GetTouchBtnId();
		switch(id){
			// Ids 128 to 130 open the detail view for the base character and save the current mode
			// in seq_org.
			case 128:
			case 129:
			case 130:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					select_chara_serial_id = chara_serial_id;
					cui_gc_top_skill.set_visible(true);
					cui_gc_top_skill.set_chara_skill(select_chara_serial_id, false);
					cui_gc_top_skill.set_visible_text(true);
					cui_gc_top_L.set_visible(false);
					cui_gc_top_L.set_enable_touch(false);
					cui_gc_cursor.set_visible_chara(0, false);
					seq_org	= seq;
					seq		= (int)eMODE.SKILL_DETAIL;
				}
				break;
			// Id 198 enters skill choice. The return skips the return-press check below for this
			// frame.
			case 198:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					cui_gc_skill_lvup_R1.set_draw_select_skill(true);
					cui_gc_skill_lvup_R1.set_chara_skill(chara_serial_id);
					cui_gc_top_skill.set_visible(true);
					cui_gc_top_skill.set_chara_skill(chara_serial_id, false);
					cui_gc_top_skill.set_visible_text(true);
					cui_gc_top_L.set_visible(false);
					seq	= (int)eMODE.SELECT_SKILL;
					CUiGarage.set_system_message("レベルを上昇させたい特技を選択してください。特技が設定されていない枠は選択することができません。");
					return;
				}
				break;
			// Ids 199 and 113 swap R1 for the R2 material list. cur_R2_create sets seq to
			// SELECT_SPT, and the return keeps the return-press check below from acting in the
			// same frame.
			case 199:
			case 113:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					skill_lvup_R1_release();
					cur_R2_create();
					cui_gc_cursor.set_visible_skill_lvup(0, false);
					cui_gc_cursor.set_visible_chara(0, false);
					// The request button stays disabled until a material is picked in seq_sel_spt.
					cui_gc_skill_lvup_D1.set_enable_gousei_btn(false);
					CUiGarage.set_system_message("『特技ＬｖＵＰ』の素材として使用するキャラクターを選択します。選択したキャラクターによって成功確率が変化します。合成後、選択したキャラクターはいなくなります。");
					return;
				}
				break;
			// Id 200 starts the request, possibly through the rarity dialog in gousei().
			case 200:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.TOKUGI_LV_UP);
					gousei();
				}
				break;
		}
		if(CUiGarage.is_press_return()){
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			switch(seq){
				case (int)eMODE.SELECT_SPT_AF:
					// Dropping the material sets the displayed rate to 0 and hides the material
					// slot.
					select_spt_serial_id = -1;
					cui_gc_skill_lvup_D1.set_enable_gousei_btn(false);
					cui_gc_skill_lvup_D1.set_seikou_num(0);
					cui_gc_skill_lvup_R1.set_draw_character(false);
					seq = (int)eMODE.SELECT_SKILL_AF;
					break;
				case (int)eMODE.SELECT_SKILL_AF:
					select_skill_no = -1;
					cui_gc_skill_lvup_R1.set_enable_character(false);
					cui_gc_skill_lvup_R1.set_chara_skill(chara_serial_id);
					seq = (int)eMODE.SELECT_SKILL;
					cui_gc_cursor.set_visible_skill_lvup(0, false);
					cui_gc_cursor.set_visible_chara(0, false);
					cui_gc_top_skill.set_visible(true);
					cui_gc_top_skill.set_chara_skill(chara_serial_id, false);
					cui_gc_top_skill.set_visible_text(true);
					cui_gc_top_L.set_visible(false);
					CUiGarage.set_system_message("レベルを上昇させたい特技を選択してください。特技が設定されていない枠は選択することができません。");
					break;
				default:
					seq = (int)eMODE.RELEASE;
					break;
			}
		}
	}

	/// <summary>
	/// Works in two steps. A touch hides the skill view and shows top_L again with its touch still
	/// disabled. Once the touch is lifted, top_L touch is re-enabled and seq returns to seq_org.
	/// </summary>
	private void seq_detail()
	{
		if(InputManager.IsTouch()){
			cui_gc_top_skill.set_visible(false);
			cui_gc_top_L.set_visible(true);
			cui_gc_top_L.set_chara_skill(select_chara_serial_id);
			cui_gc_top_L.set_enable_touch(false);
			is_button_press_return = true;
		}
		if(InputManager.IsKeep()==false && is_button_press_return){
			cui_gc_top_L.set_enable_touch(true);
			cui_gc_top_L.set_chara_skill(select_chara_serial_id);
			is_button_press_return = false;
			seq			= seq_org;
		}
	}

	private void seq_sel_skill()
	{
		int touch_id = InputManager.GetTouchBtnId();
		switch(touch_id){
			case 201:
			case 202:
			case 203:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The three buttons map to slots out of order: 201 gives slot 2, 202 gives
					// slot 0 and 203 gives slot 1.
					if(touch_id==201){
						select_skill_no = 2;
					}
					if(touch_id==202){
						select_skill_no = 0;
					}
					if(touch_id==203){
						select_skill_no = 1;
					}
					// Grays the other slots and enables the material slot button for the next
					// step.
					cui_gc_skill_lvup_R1.select_chara_skill(select_skill_no);
					cui_gc_skill_lvup_R1.set_enable_character(true);
					cui_gc_top_skill.set_visible(false);
					cui_gc_top_L.set_visible(true);
					cui_gc_top_L.set_chara_skill(chara_serial_id);
					seq = (int)eMODE.SELECT_SKILL_AF;
					CUiGarage.set_system_message("『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。");
				}
				break;
		}
		// Return cancels skill choice and goes back to NORMAL; select_skill_no is not changed
		// here.
		if(CUiGarage.is_press_return()){
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			cui_gc_skill_lvup_R1.set_draw_select_skill(false);
			cui_gc_top_skill.set_visible(false);
			cui_gc_top_L.set_visible(true);
			cui_gc_top_L.set_chara_skill(chara_serial_id);
			seq			= (int)eMODE.NORMAL;
			CUiGarage.set_system_message("『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。");
		}
	}

	/// <summary>
	/// Runs while the R2 list is open. Cursor moves refresh the preview, a pressed entry picks the
	/// material if enable_select allows it, and return closes the list.
	/// </summary>
	private void seq_sel_spt()
	{
		// get_select_id is a list position. The preview and the predicted rate are recomputed only
		// when it differs from old_cursor_no.
		if(cui_gc_skill_lvup_R2.get_select_id() >= 0){
			if(old_cursor_no != cui_gc_skill_lvup_R2.get_select_id()){
				old_cursor_no = cui_gc_skill_lvup_R2.get_select_id();
				int sid = old_cursor_no;
				cui_gc_top_L.set_chara_status(chara_serial_id_list[sid], false);
				cui_gc_skill_lvup_D1.set_seikou_num(get_seikou_pred(chara_serial_id_list[sid]));
			}
		}
		// Pressed entries are reported as 1000 plus the list position; for example, 1003 picks
		// chara_serial_id_list[3].
		if(1000 <= cui_gc_skill_lvup_R2.get_scroll_press_button()){
			int charalist_no = chara_serial_id_list[cui_gc_skill_lvup_R2.get_scroll_press_button() - 1000];
			if(enable_select(charalist_no)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				select_spt_serial_id = charalist_no;
				// The list is released before R1 is rebuilt. skill_R1create sets seq to NORMAL, so
				// SELECT_SPT_AF has to be assigned after it.
				cur_R2_release();
				cui_gc_top_L.set_chara_status(chara_serial_id, false);
				cui_gc_skill_lvup_D1.set_enable_gousei_btn(true);
				cui_gc_skill_lvup_D1.set_seikou_num(get_seikou_pred(charalist_no));
				skill_R1create();
				seq = (int)eMODE.SELECT_SPT_AF;
				CUiGarage.set_system_message("『特技ＬｖＵＰ』の素材として使用するキャラクターを選択します。選択したキャラクターによって成功確率が変化します。合成後、選択したキャラクターはいなくなります。");
				old_cursor_no = -1;
			}else{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
		}
		int id = InputManager.GetTouchBtnId();
		switch(id){
			case 128:
			case 129:
			case 130:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Uses the last previewed list position as the character for the detail view.
					select_chara_serial_id = chara_serial_id_list[old_cursor_no];
					cui_gc_top_skill.set_visible(true);
					cui_gc_top_skill.set_chara_skill(select_chara_serial_id, false);
					cui_gc_top_skill.set_visible_text(true);
					cui_gc_top_L.set_visible(false);
					cui_gc_top_L.set_enable_touch(false);
					cui_gc_cursor.set_visible_chara(0, false);
					seq_org	= seq;
					seq		= (int)eMODE.SKILL_DETAIL;
				}
				break;
			// Id 52 opens the sort dialog over the list; the list takes no touches until seq_sort
			// ends.
			case 52:
				if(InputManager.IsRelease()){
					cui_gc_skill_lvup_R2.set_enable_touch(false);
					cui_sort = new CUiGarageSort();
					cui_sort.initialize(5, LAYER.USER_2);
					seq = (int)eMODE.SORT;
				}
				break;
		}
		if(CUiGarage.is_press_return()){
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			cur_R2_release();
			cui_gc_top_L.set_chara_status(chara_serial_id, false);
			skill_R1create();
			// Return keeps an earlier material choice. With one, the rate and the request button
			// are restored; without one, the rate shows 0.
			if(select_spt_serial_id > 0){
				seq = (int)eMODE.SELECT_SPT_AF;
				cui_gc_skill_lvup_D1.set_seikou_num(get_seikou_pred(select_spt_serial_id));
				cui_gc_skill_lvup_D1.set_enable_gousei_btn(true);
			}else{
				seq = (int)eMODE.SELECT_SKILL_AF;
				cui_gc_skill_lvup_D1.set_seikou_num(0);
			}
			CUiGarage.set_system_message("『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。");
			old_cursor_no = -1;
		}
	}

	/// <summary>
	/// Updates the sort dialog each frame. When it ends, a decided sort reorders the R2 list and
	/// chara_serial_id_list is fetched again so that R2 positions index the same order. Whether the
	/// sort was decided or cancelled, the list is re-enabled and seq returns to SELECT_SPT.
	/// </summary>
	private void seq_sort()
	{
		cui_sort.update();
		if(cui_sort.is_end()){
			if(cui_sort.is_decided){
				cui_gc_skill_lvup_R2.sort_scroll_list(cui_sort.get_sort_kind(), cui_sort.get_sort_order());
				chara_serial_id_list = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
			}
			cui_sort.release();
			cui_sort = null;
			cui_gc_skill_lvup_R2.set_enable_touch(true);
			seq = (int)eMODE.SELECT_SPT;
		}
	}

	/// <summary>
	/// Waits on the rarity dialog. Button 63 continues exactly as gousei() does without the dialog,
	/// 62 closes it and returns to NORMAL, and any other id keeps polling.
	/// </summary>
	private void seq_dialog_01()
	{
		if(cui_message.is_end()){
			if(cui_message.get_press_button() == 63){
				cui_message.release();
				cui_message = null;
				skill_lvup_release();
				CUiGarage.get_user_status().set_visible(false);
				cui_gc_cursor.set_visible_skill_lvup(0, false);
				cui_gc_cursor.set_visible_chara(0, false);
				GL.StartCoroutine(ag_api());
				seq = (int)eMODE.WAIT_API;
			} else if(cui_message.get_press_button() == 62){
				cui_message.release();
				cui_message = null;
				seq = (int)eMODE.NORMAL;
			}
		}
	}

	/// <summary>
	/// Shown by create_prefab when no skill can be raised; closing it ends the screen.
	/// </summary>
	private void seq_dialog_03()
	{
		if(cui_message.is_end()){
			cui_message.release();
			cui_message = null;
			seq = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// After the result animation ends, both selections are cleared and the panels are rebuilt.
	/// create_prefab then sets seq to NORMAL, or to DIALOG_03 if no skill is left below level 10.
	/// </summary>
	private void seq_gousei()
	{
		if(cui_gc_gousei.is_end()){
			CUiGarage.set_system_message("『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。");
			select_skill_no = -1;
			select_spt_serial_id = -1;
			cui_gc_gousei.release();
			cui_gc_gousei = null;
			create_prefab();
			CUiGarage.get_user_status().set_visible(true);
			CUiGarage.get_user_status().set_visible_text_all(true);
		}
	}

	/// <summary>
	/// Reads the names, textures and rarities before waiting on the API, since the material
	/// character is consumed by the request. On failure logs are written, the selections are
	/// cleared and the panels are rebuilt.
	/// </summary>
	IEnumerator ag_api()
	{
		// 成功・ぷちレア枠データ受け渡し
		AGAPI.Context<AGSynthesisResult> result = AGAPI.Custom.CharaSkillUp(chara_serial_id, select_spt_serial_id, select_skill_no);
		GDChara chara_m				= new GDChara(chara_serial_id);
		GDChara chara_s				= new GDChara(select_spt_serial_id);
		string m_texname			= UT.GetCharaBigPath2(chara_m.Picture);
		int    m_rare				= chara_m.Rarity;
		string s_texname			= UT.GetCharaBigPath2(chara_s.Picture);
		int    s_rare				= chara_s.Rarity;
		string skill_name			= DATA.SKIL_DATA[(int)chara_m.Skills[select_skill_no].id].name;
		string kekka_mozi			= string.Format("特技「{0}」のレベルが上昇した！", skill_name);
		yield return GL.StartCoroutine(result.WaitForAPI());
		// On failure the panels released by gousei() are rebuilt, and create_prefab picks NORMAL
		// or DIALOG_03.
		if(result.result != AGAPI.APIResult.Success){
			Debug.Log("era-");
			Debug.Log(chara_serial_id);
			Debug.Log(select_spt_serial_id);
			Debug.Log(select_skill_no);
			select_skill_no = -1;
			select_spt_serial_id = -1;
			create_prefab();
			CUiGarage.get_user_status().set_visible(true);
			CUiGarage.get_user_status().set_visible_text_all(true);
		} else {
			CUiGarage.reset_system_message();
			chara_serial_id_list = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
			int type				= (int)CUiCharaGouseiTypeB.eTYPE.NORMAL;
			// effect_type 1 selects the PUCHI result animation; any other value uses NORMAL.
			if(result.value.effect_type == 1){
				type				= (int)CUiCharaGouseiTypeB.eTYPE.PUCHI;
			}
			cui_gc_gousei = new CUiCharaGouseiTypeB();
			cui_gc_gousei.initialize(type);
			cui_gc_gousei.set_main_texture(m_texname, m_rare);
			cui_gc_gousei.set_sub_texture(s_texname, s_rare);
			cui_gc_gousei.set_kekka_mozi(kekka_mozi);
			seq = (int)eMODE.GOUSEI;
		}
	}

	/// <summary>
	/// A material whose part data has RareLevel 1 or more first goes through DIALOG_01. Otherwise
	/// the panels are released and the request starts at once. seq stays at WAIT_API until ag_api
	/// sets GOUSEI or create_prefab resets it.
	/// </summary>
	private void gousei()
	{
		_ST_ITEM data = UserWork.GetParts(select_spt_serial_id);
		GDCItemData item_data_main	= new GDCItemData((int)data.no);
		if(item_data_main.RareLevel >= 1){
			cui_message = new CUiMessageWindow();
			cui_message.initialize(0, 1, LAYER.DIALOG);
			cui_message.set_text("ぷちレア以上のキャラクターが含まれています。\r\n本当によろしいですか？");
			cui_message.add_icon(UT.GetCharaBigPath(select_spt_serial_id), item_data_main.RareLevel, true);
			seq = (int)eMODE.DIALOG_01;
			return;
		}
		skill_lvup_release();
		CUiGarage.get_user_status().set_visible(false);
		cui_gc_cursor.set_visible_skill_lvup(0, false);
		cui_gc_cursor.set_visible_chara(0, false);
		GL.StartCoroutine(ag_api());
		seq = (int)eMODE.WAIT_API;
		return;
	}

	// 特技LVで選択できているか
	private bool enable_select(int sid)
	{
		// A material is refused when HasPossessFlag2 is set, when it is the base character itself,
		// or when it belongs to a team. The checks run in that order and the first match decides.
		bool result = true;
		_ST_ITEM data = UserWork.GetParts(sid);
		if (data.HasPossessFlag2 == true) {
			result = false;
		} else if (sid == chara_serial_id) {
			result = false;
		} else if (UserWork.IsCharaBelongToTeam (sid)) {
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Predicted success rate in percent: (needsp * rarity factor * same-part factor + combined
	/// level) / 10 in integer math, clamped to 0..100. Example: skill level 7 gives 25, rarity 1
	/// gives 1, different parts give 1, and levels 20 and 10 give 30, so (25 + 30) / 10 = 5.
	/// select_skill_no must already be set.
	/// </summary>
	private int get_seikou_pred(int charalist_no)
	{
		// 親密度ボーナスは今回実装しない
		GDChara charadata1					= new GDChara(chara_serial_id);
		GDChara charadata2					= new GDChara(charalist_no);
		_ST_ITEM partsdata1					= UserWork.GetParts(chara_serial_id);
		_ST_ITEM partsdata2					= UserWork.GetParts(charalist_no);
		int needsp							= needsp_table[charadata1.Skills[select_skill_no].lv];
		int charalevel						= charalevel_table[charadata2.Rarity];
		int charaskill;
		// A matching part number doubles the needsp term; for example, level 3 (250) with rarity 2
		// gives 250*2*2 = 1000, which already reaches the 100 cap.
		if(partsdata1.no == partsdata2.no){
			charaskill = 2;
		} else {
			charaskill = 1;
		}
		// The combined level is capped at 250, so it adds at most 25 to the rate.
		int charafriendly					= Mathf.Clamp(charadata1.Level + charadata2.Level, 0, 250);
		return Mathf.Clamp((needsp * charalevel * charaskill + charafriendly) / 10, 0, 100);
	}

	/// <summary>
	/// Builds the four base panels for the base character and picks the starting mode. seq becomes
	/// NORMAL when at least one skill can still be raised; otherwise the max-level dialog is shown
	/// in DIALOG_03. R1 starts with no skill or material selected.
	/// </summary>
	private void create_prefab()
	{
		cui_gc_top_L = new CUiGarageCharaTopL();
		cui_gc_top_L.initialize(chara_serial_id, false);
		cui_gc_skill_lvup_R1 = new CUiGarageCharaSkillLvupR1();
		cui_gc_skill_lvup_R1.initialize();
		cui_gc_skill_lvup_D1 = new CUiGarageCharaSkillLvupD1();
		cui_gc_skill_lvup_D1.initialize();
		cui_gc_top_skill = new CUiGarageCharaTopSkill();
		cui_gc_top_skill.initialize();
		cui_gc_top_skill.init_set_chara_skill(chara_serial_id, false);
		cui_gc_top_skill.set_visible(false);
		if(IsChangeableSkill(chara_serial_id) == true){
			seq = (int)eMODE.NORMAL;
		} else {
			cui_message = new CUiMessageWindow();
			cui_message.initialize(2, 1, LAYER.DIALOG);
			cui_message.set_text("このキャラクターの全ての特技は、\r\nレベルが最大に達しました。\r\nキャラクター選択画面へ戻ります。");
			seq = (int)eMODE.DIALOG_03;
		}
	}

	/// <summary>
	/// Releases the four base panels together before the request; the fields are nulled so
	/// release() skips them.
	/// </summary>
	private void skill_lvup_release()
	{
		cui_gc_top_L.release();
		cui_gc_top_L = null;
		cui_gc_skill_lvup_R1.release();
		cui_gc_skill_lvup_R1 = null;
		cui_gc_skill_lvup_D1.release();
		cui_gc_skill_lvup_D1 = null;
		cui_gc_top_skill.release();
		cui_gc_top_skill = null;
	}

	/// <summary>
	/// Rebuilds R1 to show the current selection: skill and material, skill only, or nothing. It
	/// always sets seq to NORMAL, so callers assign their own mode afterwards.
	/// </summary>
	private void skill_R1create()
	{
		cui_gc_skill_lvup_R1 = new CUiGarageCharaSkillLvupR1();
		if(select_spt_serial_id >= 0){
			cui_gc_skill_lvup_R1.initialize(chara_serial_id, select_skill_no, select_spt_serial_id);
		} else if (select_skill_no >= 0){
			cui_gc_skill_lvup_R1.initialize(chara_serial_id, select_skill_no, -1);
		} else {
			cui_gc_skill_lvup_R1.initialize();
		}
		seq = (int)eMODE.NORMAL;
	}
	
	private void skill_lvup_R1_release()
	{
		cui_gc_skill_lvup_R1.release();
		cui_gc_skill_lvup_R1 = null;
	}

	/// <summary>
	/// Creates the material list for the base character and enters SELECT_SPT.
	/// </summary>
	private void cur_R2_create()
	{
		cui_gc_skill_lvup_R2 = new CUiGarageCharaSkillLvupR2();
		cui_gc_skill_lvup_R2.initialize();
		cui_gc_skill_lvup_R2.set_base_chara_serial_id(chara_serial_id);
		seq = (int)eMODE.SELECT_SPT;
	}

	private void cur_R2_release()
	{
		cui_gc_skill_lvup_R2.release();
		cui_gc_skill_lvup_R2 = null;
	}

	/// <summary>
	/// True when any slot has a skill (id not 0) below level 10; an empty Skills array gives false.
	/// </summary>
	private bool IsChangeableSkill(int sid)
	{
		GDChara chara = new GDChara(sid);
		_CHARACTER_T.Skill[] skills = chara.Skills;
		bool result = false;
		foreach(_CHARACTER_T.Skill skill in skills){
			if(skill.id != 0 && skill.lv < 10){
				result = true;
				break;
			}
		}
		return result;
	}


	/// <summary>
	/// True once seq reaches RELEASE, which a return press in NORMAL or closing DIALOG_03 sets.
	/// </summary>
	public bool is_end()
	{
		if(seq == (int)eMODE.RELEASE){
			return true;
		} else {
			return false;
		}
	}
}
