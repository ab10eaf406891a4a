/*
 * Runs the character enhancement-fusion screen as a per-frame state machine: update() dispatches
 * on mode to one handler, which reads touch input, builds or releases panels and picks the next
 * mode. Up to five material serial ids live in select_chara_id, and select_chara_id_backup holds
 * the set last confirmed in the normal view, so leaving a picker with return restores it. The
 * normal view shows the slots and the running exp total. A slot tap opens a single-slot picker and
 * the fill-all button opens a multi-slot picker. Starting a fusion may first show a confirmation
 * dialog, then runs api_synthesis as a coroutine, plays the fusion and level-up animations, and
 * returns to NORMAL or ends in RELEASE, where is_end turns true and release() frees whichever
 * panels still exist.
 */
using System.Collections;
using static AGAPI;
using UnityEngine;

public class CUiGarageCharaLvup
{
	// TopL
	private CUiGarageCharaTopL top_l;
	// LvupR1
	private CUiGarageCharaLvupR1 lvup_r1;
	// LvupD1
	private CUiGarageCharaLvupD1 lvup_d1;
	// LvupR2
	private CUiGarageCharaLvupR2 lvup_r2;
	// LvupR3
	private CUiGarageCharaLvupR3 lvup_r3;
	// LvupD2
	private CUiGarageCharaLvupD2 lvup_d2;
	// TopSkill
	private CUiGarageCharaTopSkill top_skill;
	// sort
	private CUiGarageSort sort;
	// SelectPartsList
	private CUiGarageSelectPartsList select_parts_list;
	// CharaGouseiTypeA
	private CUiCharaGouseiTypeA gousei_a;
	// LevelUp
	private CUiLevelUp level_up;
	// message
	private CUiMessageWindow message;
	// 合成前のレベル
	private int player_level;
	/// <summary>
	/// Serial ids of the chosen materials, one per slot, material_max long; -1 marks an empty slot.
	/// </summary>
	private int[] select_chara_id;
	/// <summary>
	/// Selection as confirmed in the normal view: the pickers copy it back into select_chara_id
	/// when left with return, and copy select_chara_id into it when left with the confirm slot
	/// button.
	/// </summary>
	private int[] select_chara_id_backup;
	/// <summary>
	/// Filled slots packed in slot order by gousei just before the request; api_synthesis sends it
	/// and reads textures and rarities from it.
	/// </summary>
	private int[] material_chara_id;

	// flag
	private bool is_change_window_flag;
	// current touch idx, call in msg select.
	private int select_touch_idx;
	// skill detail touch flag
	private bool is_set_anim_skill;
	// 獲得経験値の合計
	private int player_exp;
	// child window prev mode 跳回用
	private int child_prev_mode;
	// Mode
	private int mode = (int)eMODE.LOAD;
	// character param
	private int current_chara_idx = -1;
	// cursor scroll id.
	private int scroll_cursor_id = -1;
	// 除去自身素材数
	private readonly int material_max = 5;
	// skill detail chara id.
	private int skill_chara_id = -1;

	// Mode
	private enum eMODE
	{
		/// <summary>
		/// Value before initialize runs; update() has no case for it, so nothing happens each
		/// frame.
		/// </summary>
		LOAD,
		NORMAL,
		SKILL_DETAIL,
		SELECT_SINGLE,
		SELECT_MULTI,
		SORT,
		DIALOG_01,
		DIALOG_03,
		DIALOG_04,
		GOUSEI,
		RESULT,
		/// <summary>
		/// Set while api_synthesis waits for the server; update() has no case here, so the
		/// coroutine alone moves on, to GOUSEI on success or to NORMAL through ItemSort on failure.
		/// </summary>
		WAIT_API,
		/// <summary>
		/// Final mode: is_end returns true and update() handles nothing further.
		/// </summary>
		RELEASE,
	}

	/// <summary>
	/// Initialize the specified card index.
	/// </summary>
	/// <param name="card_idx">Card index.</param>
	public void initialize(int card_idx)
	{
		// card_idx is the base character's serial id; is_material compares candidates against it
		// so the base can't be used as its own material.
		current_chara_idx = card_idx;
		select_chara_id = new int[material_max];
		select_chara_id_backup = new int[material_max];

		// Every slot starts empty, so ItemSort below adds nothing and player_exp stays 0.
		for(int i=0;i<material_max;i++)
		{
			select_chara_id[i] = -1;
			select_chara_id_backup[i] = -1;
		}
		
		player_exp = 0;
		is_set_anim_skill = false;
		
		// Builds the normal-view panels (top_l, lvup_r1, lvup_d1, top_skill) and sets mode NORMAL.
		ItemSort();

		CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");

		mode = (int)eMODE.NORMAL;
	}

	//============================================================
	/*!
	 *  @brief  描画物解放
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public void release()
	{
		// Which panels exist depends on the mode the screen ended in, so each is released only if
		// built and then nulled; a second call therefore does nothing.
		if (top_l != null)
		{
			top_l.release();
			top_l = null;
		}
		if ( lvup_r1 != null )
		{
			lvup_r1.release();
			lvup_r1 = null;
		}
		if ( lvup_d1 != null )
		{
			lvup_d1.release();
			lvup_d1 = null;
		}
		if ( top_skill != null )
		{
			top_skill.release();
			top_skill = null;
		}
		if ( lvup_r2 != null )
		{
			lvup_r2.release();
			lvup_r2 = null;
		}
		if ( lvup_r3 != null )
		{
			lvup_r3.release();
			lvup_r3 = null;
		}
		if (sort != null)
		{
			sort.release();
			sort = null;
		}
		if (lvup_d2 != null)
		{
			lvup_d2.release();
			lvup_d2 = null;
		}
		if ( select_parts_list != null )
		{
			select_parts_list.release();
			select_parts_list = null;
		}
		if ( gousei_a != null )
		{
			gousei_a.release();
			gousei_a = null;
		}
		if ( level_up != null )
		{
			level_up.release();
			level_up = null;
		}
		if ( message != null )
		{
			message.release();
			message = null;
		}
	}

	//============================================================
	/*!
	 *  @brief  更新
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public void update()
	{
		// LOAD, WAIT_API and RELEASE have no case and do nothing per frame.
		switch(mode)
		{
			case (int)eMODE.NORMAL:
				update_normal();
				break;
			case (int)eMODE.SKILL_DETAIL:
				update_skill_detail();
			break;
			case (int)eMODE.SELECT_SINGLE:
				update_select_single();
				break;
			case (int)eMODE.SELECT_MULTI:
				update_select_multi();
				break;
			case (int)eMODE.SORT:
				update_sort();
				break;
			case (int)eMODE.DIALOG_01:
				update_dialog_01();
				break;
			case (int)eMODE.DIALOG_03:
				update_dialog_03();
				break;
			case (int)eMODE.DIALOG_04:
				update_dialog_04();
				break;
			case (int)eMODE.GOUSEI:
				update_gousei();
				break;
			case (int)eMODE.RESULT:
				result();
				break;
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　待機
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_normal()
	{
		// GetTouchBtnId gives 0 when nothing is touched; each action below also waits for
		// IsRelease so a held press fires once.
		var button = InputManager.GetTouchBtnId();
		switch (button)
		{
			case 0:
				break;
			case (int)CUiGarageChara.eTEXT.SKILL_1:
			case (int)CUiGarageChara.eTEXT.SKILL_2:
			case (int)CUiGarageChara.eTEXT.SKILL_3:
				if(InputManager.IsRelease())
				{
					// スキル詳細
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// In the normal view the skill detail shows the base character;
					// child_prev_mode lets update_skill_detail come back to this mode.
					skill_chara_id = current_chara_idx;
					top_skill.set_visible(true);
					top_skill.set_chara_skill( skill_chara_id,false );
					top_skill.set_visible_text(true);
					
					top_l.set_visible( false );
					top_l.set_enable_touch( false );
					child_prev_mode = mode;
					mode = (int)eMODE.SKILL_DETAIL;
				}
				break;
			case (int)CUiGarageChara.eTEXT.MATPART_1:
			case (int)CUiGarageChara.eTEXT.MATPART_2:
			case (int)CUiGarageChara.eTEXT.MATPART_3:
			case (int)CUiGarageChara.eTEXT.MATPART_4:
			case (int)CUiGarageChara.eTEXT.MATPART_5:
			case (int)CUiGarageChara.eTEXT.MATERIAL_1:
			case (int)CUiGarageChara.eTEXT.MATERIAL_2:
			case (int)CUiGarageChara.eTEXT.MATERIAL_3:
			case (int)CUiGarageChara.eTEXT.MATERIAL_4:
			case (int)CUiGarageChara.eTEXT.MATERIAL_5:
				if(InputManager.IsRelease())
				{
					// A slot's part icon and its material frame both map to the same index, 0 for
					// slot 1 through 4 for slot 5.
					if(button == (int)CUiGarageChara.eTEXT.MATPART_1 ||button == (int)CUiGarageChara.eTEXT.MATERIAL_1) 
						select_touch_idx = 0;
					if(button == (int)CUiGarageChara.eTEXT.MATPART_2 ||button == (int)CUiGarageChara.eTEXT.MATERIAL_2) 
						select_touch_idx = 1;
					if(button == (int)CUiGarageChara.eTEXT.MATPART_3 ||button == (int)CUiGarageChara.eTEXT.MATERIAL_3) 
						select_touch_idx = 2;
					if(button == (int)CUiGarageChara.eTEXT.MATPART_4 ||button == (int)CUiGarageChara.eTEXT.MATERIAL_4)
						select_touch_idx = 3;
					if(button == (int)CUiGarageChara.eTEXT.MATPART_5 ||button == (int)CUiGarageChara.eTEXT.MATERIAL_5)
						select_touch_idx = 4;

					// 未選択か？
					if(select_chara_id[select_touch_idx] == -1)
					{
						// An empty slot opens the single-slot picker for that index; lvup_r1 and
						// lvup_d1 are released first because the picker shows its own lvup_r2 and
						// lvup_d2 while top_l and top_skill stay.
						SoundManager.PlayMenuSE ( SoundManager.MENU_SE.OK );
						release_lvup_material();
						change_single();
						CUiGarage.set_system_message("合成用素材として使用するキャラクターを選択します。選択したキャラクターによって得られる経験値が変化します。合成後、素材として選択したキャラクターはいなくなります。");
					}
					else
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
						lvup_r1.off_character(select_touch_idx);
						int serial_id = select_chara_id[select_touch_idx];
						// The backup is cleared too, so leaving a later picker with return can't
						// restore the removed material.
						select_chara_id[select_touch_idx] = -1;

						// table_id is vertual id.
						select_chara_id_backup[select_touch_idx] = -1;

						// amount to exp.
						player_exp -= DATA.GOUSEI_EXP[(int)new valnetor.GDChara(serial_id).Rarity].exp + (int)((float)new valnetor.GDChara(serial_id).CalcCumulativeExp() * 0.2f);
						// Fusion button and all-off start disabled and the loop re-enables both as
						// soon as any slot still holds a material.
						lvup_d1.set_enable_gouse_btn ( false );
						lvup_d1.set_exp(player_exp);

						lvup_r1.set_enable_all_off(false);

						for(int i=0;i<material_max;i++)
						{

							if(select_chara_id[i] != -1)
							{
								lvup_d1.set_enable_gouse_btn ( true );
								lvup_r1.set_enable_all_off(true);
								break;
							}
						}

					}
				}
				break;
			case (int)CUiGarageChara.eTEXT.ALL_UNSET_BTN:

				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The multi picker's cursor starts on the first empty slot, or -1 when all
					// five are filled, in which case change_multi hides the cursor.
					select_touch_idx = search_non_material();
					release_lvup_material();
					change_multi();
					CUiGarage.set_system_message("合成用素材として使用するキャラクターを選択します。選択したキャラクターによって得られる経験値が変化します。合成後、素材として選択したキャラクターはいなくなります。");
				}
				break;
			case (int)CUiGarageChara.eTEXT.BTN_KYOUKA:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.GOUSEI);
					// gousei either opens a confirmation dialog (DIALOG_01) or starts the request
					// at once (WAIT_API).
					gousei();
				}
				break;
			case (int)CUiGarageChara.eTEXT.BTN_ALL_DESELECT:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					// Clears every slot and its backup, zeroes the total and disables fusion
					// without leaving the normal view.
					for(int i=0;i<material_max;i++)
					{
						select_chara_id[i] = -1;
						select_chara_id_backup[i] = -1;
					}
					player_exp = 0;
					lvup_d1.set_enable_gouse_btn ( false );
					lvup_d1.set_exp(0);
					lvup_r1.all_off_character();
				}
				break;
		}
		
		// Return ends the screen: RELEASE makes is_end report true.
		if ( CUiGarage.is_press_return() == true ) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			mode = (int)eMODE.RELEASE;
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　スキル詳細
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_skill_detail()
	{
		// The first touch hides the skill panel and restores top_l with touch still off; the
		// previous mode resumes only once the finger lifts, so that touch can't also press a
		// button in the restored view.
		if(InputManager.IsTouch())
		{
			top_skill.set_visible(false);
			
			top_l.set_visible( true );
			top_l.set_chara_skill(skill_chara_id);
			top_l.set_enable_touch( false );
			
			is_set_anim_skill = true;
		}
		
		if(InputManager.IsKeep() == false && is_set_anim_skill == true)
		{
			top_l.set_enable_touch( true );
			top_l.set_chara_skill(skill_chara_id);
			
			is_set_anim_skill = false;
			// Goes back to whichever view opened the skill detail, as saved in child_prev_mode.
			mode = child_prev_mode;
		}
	}

	// 選択後の処理をリスト形式に変更
	//============================================================
	/*!
	 *  @brief  更新　単一選択
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_select_single()
	{
		// Redraws the slot strip only after a slot has changed; see update_material_chara_icon.
		update_material_chara_icon();

		// 変化があるか？
		if ( lvup_r2.is_create() && lvup_r2.get_select_scroll_id() >= 0 && scroll_cursor_id != lvup_r2.get_select_scroll_id() )
		{
			scroll_cursor_id = lvup_r2.get_select_scroll_id();
			
			int chara_id = lvup_r2.get_select_serial_id();
			
			top_l.set_chara_status(chara_id, false);

			// Serial ids of 0 or below show 0 exp. The preview uses GDChara.CalcCumulativeExp,
			// as removal in update_normal does.
			if(chara_id>0)
				lvup_d2.set_exp_num( DATA.GOUSEI_EXP[(int)new valnetor.GDChara(chara_id).Rarity].exp + (int)((float)new valnetor.GDChara(chara_id).CalcCumulativeExp() * 0.2f));
			else
				lvup_d2.set_exp_num(0);
		}
		
		// Scroll entry buttons are numbered from BTN_ITEM_ICON, so a press of BTN_ITEM_ICON + 3
		// selects list entry 3.
		if ( CUiGarageChara.BTN_ITEM_ICON <= lvup_r2.get_scroll_press_button() )
		{
			int touch_idx = lvup_r2.get_scroll_press_button() - CUiGarageChara.BTN_ITEM_ICON;
			int select_id = lvup_r2.get_select_serial_id( touch_idx );

			// [MTT_API]ダミーを押したら描画処理終わり
			if ( select_id == -1 )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				message = new CUiMessageWindow();
				message.initialize(2, 1, LAYER.DIALOG);
				message.set_text("この項目は選択できません。");

				// 子の処理が終了した後に飛ぶモードの保存
				child_prev_mode = (int)eMODE.SELECT_SINGLE;
				mode = (int)eMODE.DIALOG_03;
				return;
			}

			// 同じキャラをクリックしたらリリース処理
			if ( search_corresponding_material( select_id ) == true )
			{
				return;
			}
			
			// 編成データをタッチした時に、素材として選択できるか？
			if( is_material(select_id) == true )
			{
				// The pick goes into the slot being edited; the icon is cleared and then set so
				// the new choice is drawn, and the dropped flag makes the slot strip redraw next
				// frame.
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				lvup_r2.set_select_item_icon(select_touch_idx, -1 );
				lvup_r2.set_select_item_icon(select_touch_idx, select_id );
				
				select_chara_id[select_touch_idx] =  select_id;
				
				is_change_window_flag = false;
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
		}
		
		var button = InputManager.GetTouchBtnId();
		switch (button)
		{
			case 0:
				break;
			case (int)CUiGarageChara.eTEXT.SKILL_1:
			case (int)CUiGarageChara.eTEXT.SKILL_2:
			case (int)CUiGarageChara.eTEXT.SKILL_3:
				if(InputManager.IsRelease())
				{
					// スキル詳細
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Here the skill detail shows the character under the list cursor instead of
					// the base.
					skill_chara_id = lvup_r2.get_select_serial_id(scroll_cursor_id);
					top_skill.set_visible(true);
					top_skill.set_chara_skill( skill_chara_id, false );
					top_skill.set_visible_text(true);
					
					top_l.set_visible( false );
					top_l.set_enable_touch( false );
					child_prev_mode = mode;
					mode = (int)eMODE.SKILL_DETAIL;
				}
				break;
			case (int)CUiGarage.eSORT_BUTTON_ID:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The list ignores touch while the sort panel is open; update_sort re-enables
					// it and returns to child_prev_mode.
					lvup_r2.set_enable_touch( false );
					
					sort = new CUiGarageSort();
					sort.initialize(5, LAYER.USER_2);
					
					child_prev_mode = (int)eMODE.SELECT_SINGLE;
					mode = (int)eMODE.SORT;
				}
				break;
			case (int)CUiGarage.TOUCH_DEK_SLOT_5:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Confirm keeps the picks: the normal view is rebuilt from select_chara_id and
					// the picks are copied into the backup.
					release_lvup_single();
					
					top_l.set_chara_status(current_chara_idx,false);
					
					create_lvup_normal();
					for(int i=0;i<material_max;i++)
					{
						select_chara_id_backup[i] = select_chara_id[i];
					}
					
					CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");
				}
				break;
				
			case (int)CUiGarageChara.eTEXT.FRAME_1:
			case (int)CUiGarageChara.eTEXT.FRAME_2:
			case (int)CUiGarageChara.eTEXT.FRAME_3:
			case (int)CUiGarageChara.eTEXT.FRAME_4:
			case (int)CUiGarageChara.eTEXT.FRAME_5:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					if(button == (int)CUiGarageChara.eTEXT.FRAME_1)
					{
						// Frame taps only move the slot strip cursor; the next valid list pick
						// fills that slot.
						select_touch_idx = 0;
					}
					if(button == (int)CUiGarageChara.eTEXT.FRAME_2)
					{
						select_touch_idx = 1;
					}
					if(button == (int)CUiGarageChara.eTEXT.FRAME_3)
					{
						select_touch_idx = 2;
					}
					if(button == (int)CUiGarageChara.eTEXT.FRAME_4)
					{
						select_touch_idx = 3;
					}
					if(button == (int)CUiGarageChara.eTEXT.FRAME_5)
					{
						select_touch_idx = 4;
					}
					select_parts_list.set_pos_cursor(select_touch_idx);
				}
				break;
		}
		
		if ( CUiGarage.is_press_return() == true ) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Return discards picks made in this picker by restoring the backup before the normal
			// view is rebuilt.
			for(int i=0;i<material_max;i++)
			{
				select_chara_id[i] = select_chara_id_backup[i];
			}
			release_lvup_single();
			
			top_l.set_chara_status(current_chara_idx,false);
			
			create_lvup_normal();
			CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");
		}
	}

	// 選択後の処理をリスト形式に変更
	//============================================================
	/*!
	 *  @brief  更新　複数選択
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_select_multi()
	{
		// Same flow as the single picker, but every pick moves the cursor to the next empty slot
		// so several slots can be filled in a row.
		update_material_chara_icon();
		
		// 変化があるか？
		if ( lvup_r3.is_create() && lvup_r3.get_select_scroll_id() >= 0 && scroll_cursor_id != lvup_r3.get_select_scroll_id() )
		{
			scroll_cursor_id = lvup_r3.get_select_scroll_id();
			
			int chara_id = lvup_r3.get_select_serial_id();
			
			top_l.set_chara_status(chara_id, false);
			if(chara_id>0)
				lvup_d2.set_exp_num( DATA.GOUSEI_EXP[(int)new valnetor.GDChara(chara_id).Rarity].exp + (int)((float)new valnetor.GDChara(chara_id).CalcCumulativeExp() * 0.2f));
			else
				lvup_d2.set_exp_num(0);
		}
		
		// 押したらキャラ情報変更
		if ( CUiGarageChara.BTN_ITEM_ICON <= lvup_r3.get_scroll_press_button() )
		{
			int touch_idx = lvup_r3.get_scroll_press_button() - CUiGarageChara.BTN_ITEM_ICON;
			int select_id = lvup_r3.get_select_serial_id( touch_idx );

			// [MTT_API]ダミーを押したら描画処理終わり
			if ( select_id == -1 )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				message = new CUiMessageWindow();
				message.initialize(2, 1, LAYER.DIALOG);
				message.set_text("この項目は選択できません。");

				// 子の処理が終了した後に飛ぶモードの保存
				child_prev_mode = (int)eMODE.SELECT_MULTI;
				mode = (int)eMODE.DIALOG_03;
				return;
			}

			// 同じキャラをクリックしたらリリース処理
			if ( search_corresponding_material( select_id ) == true )
			{
				// After a deselect, all-off stays enabled only while some slot still holds a
				// material.
				bool state = false;

				for(int i=0;i<material_max;i++)
				{
					if(select_chara_id[i] >= 0)
					{
						state = true;
						break;
					}
				}
				lvup_r3.set_enable_all_off( state );
			}
			// 編成データをタッチした時に、素材として選択できるか？
			else if( is_material(select_id) == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// select_touch_idx is -1 once every slot is full, so a further valid pick changes
				// nothing.
				if ( select_touch_idx >= 0 )
				{
					select_chara_id[select_touch_idx] = select_id;	// PartsのserialIDが入ってる。ちなみにテーブルの方はテーブルID

					lvup_r3.set_select_item_icon(select_touch_idx, -1 );
					lvup_r3.set_select_item_icon(select_touch_idx , select_id );
					lvup_r3.set_enable_all_off(true);
					
					is_change_window_flag = false;
				}
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
			
			// 選択されたら位置を次のダミーに変更
			select_touch_idx = search_non_material();
			if (select_touch_idx != -1)
			{
				select_parts_list.set_visible_cursor(true);
				select_parts_list.set_pos_cursor(select_touch_idx);
			}
			else
			{
				select_parts_list.set_visible_cursor(false);
			}
		}
		
		// 初期画面のボタン
		var button = InputManager.GetTouchBtnId();
		
		switch (button)
		{
			case 0:
				break;
			case (int)CUiGarageChara.eTEXT.SKILL_1:
			case (int)CUiGarageChara.eTEXT.SKILL_2:
			case (int)CUiGarageChara.eTEXT.SKILL_3:
				if(InputManager.IsRelease())
				{
					// スキル詳細
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					skill_chara_id = lvup_r3.get_select_serial_id(scroll_cursor_id);
					top_skill.set_visible(true);
					top_skill.set_chara_skill( skill_chara_id, false );
					top_skill.set_visible_text(true);
					
					top_l.set_visible( false );
					top_l.set_enable_touch( false );
					child_prev_mode = mode;
					mode = (int)eMODE.SKILL_DETAIL;
				}
				break;
			case (int)CUiGarage.eSORT_BUTTON_ID:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					lvup_r3.set_enable_touch( false );
					
					sort = new CUiGarageSort();
					sort.initialize(5, LAYER.USER_2);
					
					child_prev_mode = (int)eMODE.SELECT_MULTI;
					mode = (int)eMODE.SORT;
				}
				break;
			case (int)CUiGarage.TOUCH_DEK_SLOT_5:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					release_lvup_multi();
					
					top_l.set_chara_status(current_chara_idx, false);

					create_lvup_normal();
					
					for(int i=0;i<material_max;i++)
					{
						select_chara_id_backup[i] = select_chara_id[i];
					}
					
					CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");
				}
				break;
			case (int)CUiGarageChara.eTEXT.BTN_SELECT_RESET:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					// Clears the picks inside the picker only; the backup is untouched, so return
					// still brings back the earlier set.
					for(int i=0;i<material_max;i++)
					{
						select_chara_id[i] = -1;
						
						lvup_r3.set_select_item_icon(i, -1);
					}
					lvup_r3.set_enable_all_off(false);
					is_change_window_flag = false;
					
					// タッチアイコンのリセット
					select_touch_idx = 0;	// 一番左側の素材からつける
					
					select_parts_list.set_visible_cursor(true);
					select_parts_list.set_pos_cursor(select_touch_idx);
				}
				break;
			case (int)CUiGarageChara.eTEXT.FRAME_1:
			case (int)CUiGarageChara.eTEXT.FRAME_2:
			case (int)CUiGarageChara.eTEXT.FRAME_3:
			case (int)CUiGarageChara.eTEXT.FRAME_4:
			case (int)CUiGarageChara.eTEXT.FRAME_5:
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					
					// clickを逆引きでindex出す
					if(button == (int)CUiGarageChara.eTEXT.FRAME_1)	
						select_touch_idx = 0;
					if(button == (int)CUiGarageChara.eTEXT.FRAME_2)
						select_touch_idx = 1;
					if(button == (int)CUiGarageChara.eTEXT.FRAME_3)
						select_touch_idx = 2;
					if(button == (int)CUiGarageChara.eTEXT.FRAME_4)
						select_touch_idx = 3;
					if(button == (int)CUiGarageChara.eTEXT.FRAME_5)
						select_touch_idx = 4;
					
					// タッチアイコンの変更
					select_parts_list.set_visible_cursor(true);
					select_parts_list.set_pos_cursor(select_touch_idx);
				}
				break;
		}
		
		if ( CUiGarage.is_press_return() == true ) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			
			// Return discards this picker's picks by restoring the backup, then rebuilds the
			// normal view.
			release_lvup_multi();
			
			top_l.set_chara_status(current_chara_idx,false);
			
			for(int i=0;i<material_max;i++)
			{
				select_chara_id[i] = select_chara_id_backup[i];
			}
			
			create_lvup_normal();
			CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　パーツソート
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_sort()
	{
		sort.update();
		
		if ( sort.is_end() == true )
		{
			// Only a confirmed choice re-sorts; either way the sort panel is closed below. lvup_r2
			// exists only while the single picker is open, so it tells which list to sort.
			if(sort.is_decided == true)
			{
				if(lvup_r2 !=null) 
					lvup_r2.sort_scroll_list(sort.get_sort_kind(), sort.get_sort_order());
				else
					lvup_r3.sort_scroll_list(sort.get_sort_kind(), sort.get_sort_order());
			}
			
			// 終了処理
			sort.release();
			sort = null;
			if(lvup_r2!=null)
				lvup_r2.set_enable_touch( true );
			else
				lvup_r3.set_enable_touch( true );

			mode = child_prev_mode;
			// Forces the preview to refresh against the re-sorted list.
			scroll_cursor_id = -1;
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　確認ダイアログ
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_dialog_01()
	{
		if(message.is_end() == true)
		{
			// GENE03 confirms and starts the request the same way gousei does when no rare
			// material is present; GENE02 cancels back to NORMAL. Any other button leaves the mode
			// and dialog as they are.
			if(message.get_press_button() == (int)BTN_ID.GENE03)
			{
				message.release();
				message = null;

				UserWork.SortConfig config = new UserWork.SortConfig();
				config.SortFunc[0] = UserWork.PartsSorter.Rarity;

				release_lvup_normal();
				CUiGarage.get_user_status().set_visible(false);

				// Level before the fusion, compared in update_gousei to decide whether the
				// level-up animation plays.
				player_level = new valnetor.GDChara(current_chara_idx).Level;

				GL.StartCoroutine(api_synthesis());

				mode = (int)eMODE.WAIT_API;
				
			}
			else if(message.get_press_button() == (int)BTN_ID.GENE02)
			{
				message.release();
				message = null;
				mode = (int)eMODE.NORMAL;
			}
		}
	}

	//============================================================
	/*!
	 *  @brief  更新　情報ダイアログ
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_dialog_03()
	{
		if(message.is_end() == true)
		{
			message.release();
			message = null;
			// Info dialogs return to the mode saved before they opened.
			mode = child_prev_mode;
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　パーツ装着終了
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_dialog_04()
	{
		if(message.is_end() == true)
		{
			message.release();
			message = null;
			// The max-level notice ends the screen.
			mode = (int)eMODE.RELEASE;
		}
	}
	
	//============================================================
	/*!
	 *  @brief  更新　強化合成
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_gousei()
	{
		// When the animation ends, all slots are cleared and the normal panels rebuilt through
		// ItemSort, which sets NORMAL; if the level changed the mode is then overridden to RESULT
		// with a CUiLevelUp going from player_level to the new level.
		if(gousei_a.is_end() == true)
		{
			CUiGarage.set_system_message("『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。");
			
			UserWork.SortConfig config = new UserWork.SortConfig();
			config.SortFunc[0] = UserWork.PartsSorter.Rarity;
			
			gousei_a.release();
			gousei_a = null;
			
			// 選択部は消す
			for(int i =0;i<material_max;i++)
			{
				select_chara_id[i] = -1;
				select_chara_id_backup[i] = -1;
			}

			ItemSort();

			CUiGarage.get_user_status().set_visible(true);
			CUiGarage.get_user_status().set_visible_text_all(true);

			// レベルアップしなかった時に分岐
			if ( UserWork.GetParts(current_chara_idx).lv == player_level )
			{
				mode = (int)eMODE.NORMAL;
			}
			else
			{
				level_up = new CUiLevelUp();
				level_up.initialize(current_chara_idx, player_level, new valnetor.GDChara(current_chara_idx).Level);
				level_up.set_se();
				mode = (int)eMODE.RESULT;
			}
		}
	}

	//============================================================
	/*!
	 *  @brief  更新　結果
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void result()
	{
		level_up.update();
		if(level_up.is_end())
		{
			level_up.release();
			level_up = null;

			// Levels index DATA.CHARACTER_EXP, so its last index is the cap: with a table of
			// length 100, reaching level 99 shows the notice and ends the screen via DIALOG_04.
			if (UserWork.GetParts(current_chara_idx).lv < DATA.CHARACTER_EXP.Length - 1)
			{
				mode = (int)eMODE.NORMAL;
			}
			else
			{
				message = new CUiMessageWindow();
				message.initialize(2, 1, LAYER.DIALOG);
				message.set_text("このキャラクターのレベルは、\r\n最大に達しました。\r\nキャラクター選択画面へ戻ります。");

				mode = (int)eMODE.DIALOG_04;
			}
		}
	}

	//============================================================
	/*!
	 *  @brief  合成APIの呼び出し
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private IEnumerator api_synthesis()
	{
		// Textures and rarities of the base and every material are captured before the request is
		// sent, then handed to gousei_a for the animation.
		string tex_main;
		int main_rare;
		string[] tex_material;
		int[] material_rare;

		// gousei_aへ渡す値の設定
		tex_main = UT.GetCharaBigPath(current_chara_idx);
		main_rare = (int)UserWork.GetParts(current_chara_idx).Rare;

		tex_material = new string[material_chara_id.Length];
		material_rare = new int[material_chara_id.Length];

		for(int i=0, c=material_chara_id.Length;i<c;i++)
		{
			tex_material[i] = UT.GetCharaBigPath(material_chara_id[i]);
			material_rare[i] = (int)UserWork.GetParts(material_chara_id[i]).Rare;
		}

		// On a non-zero error_code the materials are cleared and the screen is rebuilt, as after
		// a fusion.
		var ctx = Custom.CharaSynthesis(current_chara_idx, material_chara_id);
		{
			// Waits for the response; the screen stays in WAIT_API meanwhile, where update() does
			// nothing.
			yield return GL.StartCoroutine(ctx.WaitForAPI());

			// コネクションエラー
			if((int)ctx.result != 0)
			{
				for(int i =0;i<material_max;i++)
				{
					select_chara_id[i] = -1;
					select_chara_id_backup[i] = -1;
				}
				// ItemSort recreates the normal panels released by gousei and sets mode back to
				// NORMAL.
				ItemSort();
				CUiGarage.get_user_status().set_visible(true);
				CUiGarage.get_user_status().set_visible_text_all(true);
				yield break;
			}

			// 画面遷移
			CUiGarage.reset_system_message();
			gousei_a = new CUiCharaGouseiTypeA();
			// effect_type from the response is passed straight to gousei_a's initialize.
			gousei_a.initialize((int)ctx.value.effect_type);
			gousei_a.set_main_texture(tex_main, main_rare);
			gousei_a.set_material_texture(tex_material, material_rare);

			mode = (int)eMODE.GOUSEI;
		}
	}

	//############################################################
	//	内部
	//############################################################
	//============================================================
	/*!
	 *  @brief  編成素材の取得
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void update_material_chara_icon()
	{
		// Pushes slot contents to select_parts_list once per change: the flag is set after a push
		// and cleared wherever a slot changes, and nothing is pushed until the list reports
		// is_create.
		if(is_change_window_flag == false)
		{
			if(select_parts_list != null && select_parts_list.is_create() == true)
			{
				for(int i=0;i<material_max;i++)
				{
					if(select_chara_id[i] >= 0)
					{
						select_parts_list.set_material_chara(i, select_chara_id[i]);
					}
					else
					{
						select_parts_list.set_material_chara(i, -1);
					}
				}
				is_change_window_flag = true;
			}
		}
	}
	
	//============================================================
	/*!
	 *  @brief  強化合成の実行
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void gousei()
	{
		// The first pass counts filled slots and records each material with RareLevel 1 or more in
		// col_ids at its position among filled slots; the second pass packs filled ids in slot
		// order, e.g. slots {-1, 12, -1, 40, 7} give material_chara_id {12, 40, 7}.
		bool col_flag = false;
		int[] col_ids = new int[select_chara_id.Length];
		for(int i=0,c=col_ids.Length;i<c;i++)
		{
			col_ids[i] =-1;
		}
		
		int col_cnt = 0;
		foreach(int parts_id in select_chara_id)
		{
			if(parts_id != -1)
			{
				_ST_ITEM item = UserWork.GetParts(parts_id);
				GDCItemData master_data = new GDCItemData((int)item.no);
				// ぷちレア以上
				if(master_data.RareLevel >= 1)
				{
					col_ids[col_cnt] = parts_id;
					col_flag = true;
				}

				col_cnt++;
			}
		}

		material_chara_id = new int[col_cnt];

		col_cnt = 0;
		for(int i=0,c=select_chara_id.Length;i<c;i++)
		{
			if(select_chara_id[i] != -1)
			{
				material_chara_id[col_cnt] = select_chara_id[i];
				col_cnt++;
			}
		}
		
		// Rare materials need a confirmation dialog with their icons, after which update_dialog_01
		// starts the request; otherwise it starts here right away.
		if(col_flag == true)
		{
			// ぷちレア以上の素材が含まれています。
			// 本当によろしいですか？
			message = new CUiMessageWindow();
			
			message.initialize(0, 1, LAYER.DIALOG);
			message.set_text("ぷちレア以上のキャラクターが含まれています。\r\n本当によろしいですか？");
			foreach(int col_id in col_ids)
			{
				// col_ids entries left at -1 are skipped.
				if(col_id > 0)
				{
					_ST_ITEM item = UserWork.GetParts(col_id);
					GDCItemData master_data = new GDCItemData((int)item.no);
					
					message.add_icon(
						UT.GetCharaBigPath(col_id),
						master_data.RareLevel, 
						true);
				}
			}
			
			mode = (int)eMODE.DIALOG_01;

		}
		else
		{
			UserWork.SortConfig config = new UserWork.SortConfig();
			config.SortFunc[0] = UserWork.PartsSorter.Rarity;

			release_lvup_normal();
			CUiGarage.get_user_status().set_visible(false);
			
			// 合成前のレベル
			player_level = new valnetor.GDChara(current_chara_idx).Level;

			GL.StartCoroutine(api_synthesis());

			mode = (int)eMODE.WAIT_API;
		}
	}

	//============================================================
	/*!
	 *  素材として選択できるか？
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private bool is_material(int parts_id)
	{
		// A candidate is rejected if it has HasPossessFlag2 set, is the base character, belongs to
		// a team, or already fills a slot; otherwise it can be used.
		bool state = true;
		
		// Lockの存在判定
		_ST_ITEM st_item = UserWork.GetParts(parts_id);
		if(st_item.HasPossessFlag2)
		{
			state = false;
		}
		// 自分自身を合成素材に使おうとしているか？
		else if(parts_id == current_chara_idx)
		{
			state = false;
		}
		// 現在使用中のチームか？
		else if(UserWork.IsCharaBelongToTeam(parts_id))
		{
			state = false;
		}
		else
		{
			for(int i=0,c=select_chara_id.Length;i<c;i++)
			{
				if(select_chara_id[i] >= 0 && select_chara_id[i] == parts_id)
				{
					state = false;
					break;
				}
			}
		}
		return state;
	}
	
	//============================================================
	/*!
	 * 一致するパーツのリリース
	 */
	//============================================================
	private bool search_corresponding_material(int parts_id)
	{
		// Clears the first slot holding parts_id along with its backup and un-highlights it in
		// whichever picker is open, returning true; returns false when no slot matches.
		for(int i=0;i<material_max;i++)
		{
			if( select_chara_id[i] == parts_id )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				
				// NULLで上書きして、色を戻す
				if(lvup_r2!=null)
					lvup_r2.set_select_item_icon(i, -1 );
				else
					lvup_r3.set_select_item_icon(i, -1 );
				
				select_chara_id[i] = -1;
				
				// 選択データのバックアップ削除
				select_chara_id_backup[i] = -1;
				
				is_change_window_flag = false;
				
				return true;
			}
		}
		return false;
	}
	
	//============================================================
	/*!
	 * 素材の空を探して返す
	 */
	//============================================================
	private int search_non_material()
	{
		// Returns the first empty slot index, e.g. 2 when slots 0 and 1 are filled, or -1 when all
		// are filled.
		for(int i=0,c=select_chara_id.Length;i<c;i++)
		{
			if(select_chara_id[i]==-1)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	//============================================================
	/*!
	 *  @brief  all cacluration exp.
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void ItemSort()
	{
		// 経験値のシュミレート
		player_exp = 0;
		// Sums the formula only over ids above 0, then creates fresh normal-view panels; its
		// callers reach it before those panels exist or after gousei released them.
		for(int i=0,c=select_chara_id.Length;i<c;i++)
		{
			if(select_chara_id[i]>0)
			{
				valnetor.GDChara chara = new valnetor.GDChara(select_chara_id[i]);
				player_exp += DATA.GOUSEI_EXP[(int)chara.Rarity].exp + (int)((float)chara.CalcCumulativeExp() * 0.2f);
			}
		}

		// リスト更新(未選択を持つ)
		top_l = new CUiGarageCharaTopL();
		top_l.initialize(current_chara_idx, false);
		lvup_r1 = new CUiGarageCharaLvupR1();
		lvup_r1.initialize(null);
		lvup_d1 = new CUiGarageCharaLvupD1();
		lvup_d1.initialize(false);
		lvup_d1.set_exp(player_exp);
		top_skill = new CUiGarageCharaTopSkill();
		top_skill.initialize();
		top_skill.set_visible(false);

		mode = (int)eMODE.NORMAL;
	}
	//============================================================
	/*!
	 *  @brief  オブジェクトのリリース
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void release_lvup_normal()
	{
		// No null checks: called only while the normal panels are built.
		top_l.release();
		top_l = null;
		lvup_r1.release();
		lvup_r1 = null;
		lvup_d1.release();
		lvup_d1 = null;
		top_skill.release();
		top_skill = null;
	}
	//============================================================
	/*!
	 *  @brief  オブジェクトの再構築
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void create_lvup_normal()
	{

		// 経験値の再計算
		player_exp = 0;
		// Recomputes the total from the slots and rebuilds only lvup_r1 and lvup_d1, since top_l
		// and top_skill stay alive through the pickers; fusion is enabled when any slot holds an
		// id of 0 or more.
		for(int i=0,c=select_chara_id.Length;i<c;i++)
		{
			if(select_chara_id[i]>0)
			{
				valnetor.GDChara chara = new valnetor.GDChara(select_chara_id[i]);
				player_exp += DATA.GOUSEI_EXP[(int)chara.Rarity].exp + (int)((float)chara.CalcCumulativeExp() * 0.2f);
			}
		}
		
		// 選択部は消えた
		lvup_r1 = new CUiGarageCharaLvupR1();
		lvup_r1.initialize(select_chara_id);
		bool state = false;
		for(int i=0;i<material_max;i++)
		{
			if(select_chara_id[i]>=0)
				state = true;
		}
		lvup_d1 = new CUiGarageCharaLvupD1();
		lvup_d1.initialize( state );
		lvup_d1.set_exp(player_exp);
		mode = (int)eMODE.NORMAL;
	}
	//============================================================
	/*!
	 *  @brief  素材欄のリリース
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void release_lvup_material()
	{
		// Releases only the material panels, leaving top_l and top_skill for the picker.
		lvup_r1.release();
		lvup_r1 = null;
		lvup_d1.release();
		lvup_d1 = null;
	}
	//============================================================
	/*!
	 *  @brief  一件選択状態への修正
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void change_single()
	{
		// The cursor reset forces the first preview; the picker gets the current slots and the
		// base serial id, and the slot strip cursor starts on the tapped slot.
		scroll_cursor_id = -1;
		
		lvup_r2 = new CUiGarageCharaLvupR2();
		lvup_r2.initialize();
		lvup_r2.set_init_select_item(select_chara_id );
		lvup_r2.set_base_chara_serial_id(this.current_chara_idx);
		lvup_d2 = new CUiGarageCharaLvupD2();
		lvup_d2.initialize();
		
		select_parts_list = new CUiGarageSelectPartsList();
		select_parts_list.initialize(false, false);
		select_parts_list.set_pos_cursor(select_touch_idx);
		is_change_window_flag = false;
		
		mode = (int)eMODE.SELECT_SINGLE;
	}
	//============================================================
	/*!
	 *  @brief  一件選択状態の解除
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void release_lvup_single()
	{
		// No null checks: called only while the single picker is open.
		lvup_r2.release();
		lvup_r2 = null;
		lvup_d2.release();
		lvup_d2 = null;

		select_parts_list.release();
		select_parts_list = null;
	}
	//============================================================
	/*!
	 *  @brief  一括選択状態への修正
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void change_multi()
	{
		// All-off starts enabled only if some slot already holds a material.
		scroll_cursor_id = -1;
		
		bool state = false;
		// 素材が未選択じゃないか探す
		for(int i=0;i<material_max;i++)
		{
			if(select_chara_id[i] >= 0)
			{
				state = true;
				break;
			}
		}
		
		lvup_r3 = new CUiGarageCharaLvupR3();
		lvup_r3.initialize( state );
		lvup_r3.set_init_select_item(select_chara_id );
		lvup_r3.set_base_chara_serial_id(this.current_chara_idx);
		lvup_d2 = new CUiGarageCharaLvupD2();
		lvup_d2.initialize();
		
		select_parts_list = new CUiGarageSelectPartsList();
		select_parts_list.initialize(false, false);
		// -1 means every slot is full, so there is no slot for the cursor and it is hidden.
		if(select_touch_idx != -1)
		{
			select_parts_list.set_pos_cursor(select_touch_idx);
		}
		else
		{
			select_parts_list.set_visible_cursor(false);
		}
		is_change_window_flag = false;
		
		mode = (int)eMODE.SELECT_MULTI;
	}
	
	//============================================================
	/*!
	 *  @brief  一括選択状態の解除
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	private void release_lvup_multi()
	{
		// No null checks: called only while the multi picker is open.
		lvup_r3.release();
		lvup_r3 = null;
		lvup_d2.release();
		lvup_d2 = null;

		select_parts_list.release();
		select_parts_list = null;
	}
	
	//############################################################

	//========================================
	// 終了取得系
	//========================================
	public bool is_end()
	{
		// True only once mode reaches RELEASE, after return in the normal view or the max-level
		// notice.
		if(mode == (int)eMODE.RELEASE) return true;
		return false;
	}
}
