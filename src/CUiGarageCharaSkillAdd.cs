using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each panel field is null while its screen is not shown. Handlers only touch the panels that
/// belong to the current m_mode, so the order of mode changes and create/release calls matters.
/// </summary>
public class CUiGarageCharaSkillAdd
{
	private CUiGarageCharaTopL m_charaStatus_L;
	private CUiGarageCharaSkillAddR1 m_charaSkillAddT;
	private CUiGarageCharaSkillAddD1 m_charaSkillAddD1;
	private CUiGarageCharaTopSkill m_charaStatus;
	private CUiGarageCharaTopR m_charaTopR;
	private CUiGarageCharaSkillAddD2 m_charaSkillAddD2;
	private CUiGarageCharaLvupR2 m_charaLvupR2;
	private CUiGarageCharaLvupR3 m_charaLvupR3;
	private CUiGarageCharaSkillAddD3 m_charaSkillAddD3;
	private CUiGarageSort m_garageSort;
	private CUiGarageSelectPartsList m_selectPartList;
	private CUiCharaGouseiTypeB m_gouseiAnim;
	private CUiGarageCharaCursor m_cursor;
	private CUiMessageWindow m_message;
	/// <summary>
	/// The support slot (0 to 4) that the next pick fills, or -1 in the multi-pick screen when
	/// every slot is full.
	/// </summary>
	private int m_select_index;
	/// <summary>
	/// A compact list of the non-empty support serial ids, in slot order, built by start_gousei and
	/// passed to chara_skill_learn.
	/// </summary>
	private int[] m_material_chara;
	/// <summary>
	/// Set to true once the parts list has received the current slots. Clearing it makes
	/// set_material_chara push the slots again on the next frame.
	/// </summary>
	private bool m_material_chara_base_bln;
	/// <summary>
	/// Set by a touch in the detail view so that the following release returns to m_old_mode
	/// instead of being treated as a new touch.
	/// </summary>
	private bool m_skill_flg;
	private int m_seikou_num;
	/// <summary>
	/// The running total of get_seikou_plus over the working support slots. m_seikou_plus_base
	/// holds the total from the last confirmed selection, so a cancelled picker can restore it.
	/// </summary>
	private int m_seikou_plas;
	private int m_seikou_plus_base;
	/// <summary>
	/// The base cost, taken from m_take_cost by the base character's rarity. The displayed cost is
	/// this value scaled by m_hiyou_bonus percent.
	/// </summary>
	private int m_hiyou;
	private int m_hiyou_bonus;
	/// <summary>
	/// The mode to return to when a detail, sort or message overlay closes.
	/// </summary>
	private int m_old_mode;
	private int m_mode;
	/// <summary>
	/// Copied into m_seikou_num when a character to consume is chosen. It is reset to 0 on backing
	/// out or after the animation.
	/// </summary>
	private int m_seikou_rate = 25;
	/// <summary>
	/// Indexed by GDChara.Rarity in get_seikou_plus, so rarity must stay within 0 to 4.
	/// </summary>
	private int[] m_seikou_plus = new int[] { 1, 5, 10, 20, 40 };
	/// <summary>
	/// Indexed by the base character's rarity in initialize. For example, rarity 2 gives 20000.
	/// </summary>
	private int[] m_take_cost = new int[] { 10000, 10000, 20000, 30000, 50000 };
	private int m_base_serial_id = -1;
	private int m_ub_scroll_id_detail = -1;
	/// <summary>
	/// The chosen skill slot of the base character, or -1 before one is picked. Buttons 167/168/169
	/// set it to 0/2/1.
	/// </summary>
	private int m_anim_t = -1;
	/// <summary>
	/// The serial id of the character consumed for its first skill, or -1 when none is chosen. The
	/// gousei button stays disabled while it is zero or less.
	/// </summary>
	private int m_take_chara = -1;
	/// <summary>
	/// The working support slots (a serial id or -1). m_ini_select_item is the copy taken at the
	/// last confirm, used to roll back a cancelled picker.
	/// </summary>
	private int[] m_select_item = new int[5];
	private int[] m_ini_select_item = new int[5];
	private int m_ub_serial_id_detail = -1;

	/// <summary>
	/// Must run before update. It resets the support slots and computes the base cost from the base
	/// character's rarity. create_main then builds the panels and sets mode 0.
	/// </summary>
	public void initialize(int a_serial_id = 0)
	{
		this.m_base_serial_id = a_serial_id;
		this.m_cursor = new CUiGarageCharaCursor();
		this.m_cursor.initialize();
		// Both arrays start empty, so get_empty_select_index returns 0 and get_seikou_plus adds
		// nothing for any slot.
		for (int i = 0; i < 5; i++)
		{
			this.m_select_item[i] = -1;
			this.m_ini_select_item[i] = -1;
		}
		this.m_seikou_num = 0;
		this.m_seikou_plas = 0;
		this.m_seikou_plus_base = 0;
		this.m_hiyou = this.m_take_cost[(int)new valnetor.GDChara(this.m_base_serial_id).Rarity];
		this.create_main();
		this.m_mode = 0;
	}

	/// <summary>
	/// Releases each panel that still exists and nulls the field. It can be called from any mode,
	/// because every panel is null-checked first.
	/// </summary>
	public void release()
	{
		if (this.m_charaStatus_L != null)
		{
			this.m_charaStatus_L.release();
			this.m_charaStatus_L = null;
		}
		if (this.m_charaSkillAddT != null)
		{
			this.m_charaSkillAddT.release();
			this.m_charaSkillAddT = null;
		}
		if (this.m_charaSkillAddD1 != null)
		{
			this.m_charaSkillAddD1.release();
			this.m_charaSkillAddD1 = null;
		}
		if (this.m_charaStatus != null)
		{
			this.m_charaStatus.release();
			this.m_charaStatus = null;
		}
		if (this.m_charaTopR != null)
		{
			this.m_charaTopR.release();
			this.m_charaTopR = null;
		}
		if (this.m_charaSkillAddD2 != null)
		{
			this.m_charaSkillAddD2.release();
			this.m_charaSkillAddD2 = null;
		}
		if (this.m_charaLvupR2 != null)
		{
			this.m_charaLvupR2.release();
			this.m_charaLvupR2 = null;
		}
		if (this.m_charaLvupR3 != null)
		{
			this.m_charaLvupR3.release();
			this.m_charaLvupR3 = null;
		}
		if (this.m_garageSort != null)
		{
			this.m_garageSort.release();
			this.m_garageSort = null;
		}
		if (this.m_charaSkillAddD3 != null)
		{
			this.m_charaSkillAddD3.release();
			this.m_charaSkillAddD3 = null;
		}
		if (this.m_selectPartList != null)
		{
			this.m_selectPartList.release();
			this.m_selectPartList = null;
		}
		if (this.m_gouseiAnim != null)
		{
			this.m_gouseiAnim.release();
			this.m_gouseiAnim = null;
		}
		if (this.m_cursor != null)
		{
			this.m_cursor.release();
			this.m_cursor = null;
		}
		if (this.m_message != null)
		{
			this.m_message.release();
			this.m_message = null;
		}
	}

	/// <summary>
	/// The cost bonus is re-read every frame, so a change in the bonus takes effect on the next
	/// update.
	/// </summary>
	public void update()
	{
		GUERRILLA_BONUS[] array = UserWork.GuerrillaBonusCheck(-1, new GUERRILLA_TYPE[]
		{
			GUERRILLA_TYPE.CHARA_SYNTHESIZE_COST
		});
		// 100 means no change. With data1 = 80 and m_hiyou = 20000, the handlers show 20000 * 80 /
		// 100 = 16000.
		int num = 100;
		if (array.Length > 0)
		{
			num = array[0].data1;
		}
		this.m_hiyou_bonus = num;
		int mode = this.m_mode;
		// Modes 0, 3 and 5 share one handler that branches on m_mode when the user presses return.
		// Mode 12 has no case, so nothing runs while chara_skill_learn waits for its reply. Mode
		// 13 is read only by is_end.
		switch (mode)
		{
			case 0:
			case 3:
			case 5:
				this.update_normal();
				break;
			case 1:
				this.update_skill_detail();
				break;
			case 2:
				this.update_select_skill();
				break;
			case 4:
				this.update_select_add();
				break;
			case 6:
				this.update_select_spt_s();
				break;
			case 7:
				this.update_select_spt_m();
				break;
			case 8:
				this.update_sort();
				break;
			case 9:
				this.update_dialog_01();
				break;
			case 10:
				this.update_dialog_03();
				break;
			case 11:
				this.update_gousei();
				break;
		}
	}

	/// <summary>
	/// Handles the main screen in its three stages: 0 (no skill slot chosen), 3 (skill slot chosen)
	/// and 5 (character to consume chosen). Each frame it refreshes the scaled cost and whether the
	/// gousei button is enabled, then routes button releases to the detail view, the skill-slot
	/// picker, the consume picker or the support pickers.
	/// </summary>
	private void update_normal()
	{
		// After a skill slot is chosen, the cursors at that slot appear only once the R1 panel
		// exists and its animation has finished.
		if (this.m_anim_t >= 0 && this.m_charaSkillAddT.is_create() && this.m_charaSkillAddT.is_anim_end())
		{
			this.m_cursor.set_visible_skill_add(this.m_anim_t, true);
			this.m_cursor.set_visible_chara(this.m_anim_t, true);
		}
		int touchBtnId = InputManager.GetTouchBtnId(false);
		// Integer division truncates. For example, 10000 * 75 / 100 = 7500, while an odd product
		// drops the remainder.
		int num = this.m_hiyou * this.m_hiyou_bonus / 100;
		this.m_charaSkillAddD1.set_hiyou(num);
		if (num > UserWork.Gold || this.m_take_chara <= 0)
		{
			this.m_charaSkillAddD1.set_enable_gousei_btn(false);
		}
		else
		{
			this.m_charaSkillAddD1.set_enable_gousei_btn(true);
		}
		switch (touchBtnId)
		{
			// Zero means no button is under the touch, so the press is ignored.
			case 0:
				break;
			// Opens the skill detail overlay (mode 1) for the base character and saves the current
			// mode so the overlay can return to it.
			case 128:
			case 129:
			case 130:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_cursor.set_visible_chara(0, false);
					this.m_ub_serial_id_detail = this.m_base_serial_id;
					this.m_charaStatus.set_visible(true);
					this.m_charaStatus.set_chara_skill(this.m_ub_serial_id_detail, false);
					this.m_charaStatus.set_visible_text(true);
					this.m_charaStatus_L.set_visible(false);
					this.m_charaStatus_L.set_enable_touch(false);
					this.m_old_mode = this.m_mode;
					this.m_mode = 1;
				}
				break;
			// Enters mode 2 so the user can pick which slot of the base character receives the
			// skill. The overlay is shown with the base character's skills.
			case 170:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_charaSkillAddT.set_draw_select_skill(true);
					this.m_charaSkillAddT.set_chara_skill(this.m_base_serial_id);
					this.m_charaStatus.set_visible(true);
					this.m_charaStatus.set_visible_over(true);
					this.m_charaStatus.set_chara_skill(this.m_base_serial_id, true);
					this.m_charaStatus.set_visible_text(true);
					this.m_charaStatus_L.set_visible(false);
					CUiGarage.set_system_message("特技を付加する枠を選択してください。ただし、一つ目の枠は選択できません。また、すでに特技が設定されている枠を選択する場合は、特技が上書きされます。");
					this.m_mode = 2;
				}
				break;
			// Replaces the main panels with the list of characters that can be consumed.
			// create_select_add switches to mode 4.
			case 166:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.release_skill_add();
					this.create_select_add();
					this.m_cursor.set_visible_skill_add(0, false);
					this.m_cursor.set_visible_chara(0, false);
					CUiGarage.set_system_message("特技付加に使用するキャラクターを選択してください。付加される特技は、一つ目の枠に設定された特技です。合成後、選択したキャラクターはいなくなります。");
				}
				break;
			// There are two id ranges for the same five support slots: 177–181 and 425–429 both
			// map to slot indices 0–4.
			case 177:
			case 178:
			case 179:
			case 180:
			case 181:
			case 425:
			case 426:
			case 427:
			case 428:
			case 429:
				if (InputManager.IsRelease(true))
				{
					if (touchBtnId == 177 || touchBtnId == 425)
					{
						this.m_select_index = 0;
					}
					if (touchBtnId == 178 || touchBtnId == 426)
					{
						this.m_select_index = 1;
					}
					if (touchBtnId == 179 || touchBtnId == 427)
					{
						this.m_select_index = 2;
					}
					if (touchBtnId == 180 || touchBtnId == 428)
					{
						this.m_select_index = 3;
					}
					if (touchBtnId == 181 || touchBtnId == 429)
					{
						this.m_select_index = 4;
					}
					// An empty slot opens the single-pick support list (mode 6) aimed at that
					// slot. A filled slot is cleared on the spot instead.
					if (this.m_select_item[this.m_select_index] == -1)
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
						this.m_cursor.set_visible_skill_add(0, false);
						this.m_cursor.set_visible_chara(0, false);
						this.release_skill_add();
						this.create_select_spt_s();
						CUiGarage.set_system_message("サポートを最大５体まで追加することで、特技付加の成功確率を上昇させることが可能です。合成後、サポートに選択したキャラクターはいなくなります。");
					}
					else
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
						// Removes the slot's contribution and commits the new total as the base,
						// so a later cancelled picker cannot restore the removed support.
						this.m_seikou_plas -= this.get_seikou_plus(this.m_select_item[this.m_select_index]);
						this.m_seikou_plus_base = this.m_seikou_plas;
						this.m_charaSkillAddD1.set_seikou_plas(this.m_seikou_plas);
						this.m_select_item[this.m_select_index] = -1;
						this.m_ini_select_item[this.m_select_index] = -1;
						this.m_charaSkillAddT.off_character(this.m_select_index);
						// The all-off button stays enabled only while at least one slot still
						// holds a support.
						this.m_charaSkillAddT.set_enable_all_off(false);
						for (int j = 0; j < 5; j++)
						{
							if (this.m_select_item[j] >= 0)
							{
								this.m_charaSkillAddT.set_enable_all_off(true);
								break;
							}
						}
					}
				}
				break;
			// Clears every support slot, both the working and the committed copy, and resets the
			// totals to zero.
			case 164:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					for (int i = 0; i < 5; i++)
					{
						this.m_select_item[i] = -1;
						this.m_ini_select_item[i] = -1;
					}
					this.m_charaSkillAddT.all_off_character();
					this.m_seikou_plas = 0;
					this.m_seikou_plus_base = 0;
					this.m_charaSkillAddD1.set_seikou_plas(this.m_seikou_plas);
				}
				break;
			// Opens the multi-pick support list (mode 7) starting at the first empty slot. If all
			// slots are full, the index is -1 and the cursor is hidden.
			case 162:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_select_index = this.get_empty_select_index();
					this.release_skill_add();
					this.create_select_spt_m();
					this.m_cursor.set_visible_skill_add(0, false);
					this.m_cursor.set_visible_chara(0, false);
					CUiGarage.set_system_message("サポートを最大５体まで追加することで、特技付加の成功確率を上昇させることが可能です。合成後、サポートに選択したキャラクターはいなくなります。");
				}
				break;
			// start_gousei either opens the confirmation dialog (mode 9) or sends the request at
			// once (mode 12).
			case 165:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.start_gousei();
				}
				break;
		}
		// Return steps back one stage. From 5 it drops the consumed character and all supports and
		// goes to 3. From 3 it reopens skill-slot selection (mode 2). From 0 it sets mode 13 so
		// is_end reports true.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			if (this.m_mode == 5)
			{
				this.m_take_chara = -1;
				for (int k = 0; k < 5; k++)
				{
					this.m_select_item[k] = -1;
					this.m_ini_select_item[k] = -1;
				}
				this.m_charaSkillAddD1.set_enable_gousei_btn(false);
				this.m_charaSkillAddT.all_off_character();
				this.m_charaSkillAddT.set_enable_spt_character(false);
				this.m_charaSkillAddT.set_draw_character(false);
				this.m_seikou_num = 0;
				this.m_seikou_plas = 0;
				this.m_seikou_plus_base = 0;
				this.m_charaSkillAddD1.set_seikou_num(this.m_seikou_num);
				this.m_charaSkillAddD1.set_seikou_plas(this.m_seikou_plas);
				this.m_mode = 3;
			}
			else if (this.m_mode == 3)
			{
				this.m_anim_t = -1;
				this.m_charaSkillAddT.set_enable_character(false);
				this.m_charaSkillAddT.set_chara_skill(this.m_base_serial_id);
				this.m_charaStatus.set_visible(true);
				this.m_charaStatus.set_visible_over(true);
				this.m_charaStatus.set_chara_skill(this.m_base_serial_id, true);
				this.m_charaStatus.set_visible_text(true);
				this.m_charaStatus_L.set_visible(false);
				this.m_cursor.set_visible_skill_add(0, false);
				this.m_cursor.set_visible_chara(0, false);
				CUiGarage.set_system_message("特技を付加する枠を選択してください。ただし、一つ目の枠は選択できません。また、すでに特技が設定されている枠を選択する場合は、特技が上書きされます。");
				this.m_mode = 2;
			}
			else
			{
				this.m_mode = 13;
			}
		}
	}

	/// <summary>
	/// The detail overlay stays up until the next touch. That touch swaps back to the left status
	/// panel, and the release after it returns to m_old_mode.
	/// </summary>
	private void update_skill_detail()
	{
		// This is reached from the picker modes 4, 6 and 7, where release_skill_add has already
		// nulled the D1 panel, so the cost refresh is guarded.
		if (this.m_charaSkillAddD1 != null)
		{
			int num = this.m_hiyou * this.m_hiyou_bonus / 100;
			this.m_charaSkillAddD1.set_hiyou(num);
			if (num > UserWork.Gold || this.m_take_chara <= 0)
			{
				this.m_charaSkillAddD1.set_enable_gousei_btn(false);
			}
			else
			{
				this.m_charaSkillAddD1.set_enable_gousei_btn(true);
			}
		}
		if (InputManager.IsTouch())
		{
			this.m_charaStatus.set_visible(false);
			this.m_charaStatus_L.set_visible(true);
			this.m_charaStatus_L.set_chara_skill(this.m_ub_serial_id_detail);
			this.m_charaStatus_L.set_enable_touch(false);
			this.m_skill_flg = true;
		}
		// Waiting for the release keeps the same touch from also pressing a button in the mode
		// being returned to.
		if (!InputManager.IsKeep() && this.m_skill_flg)
		{
			this.m_charaStatus_L.set_enable_touch(true);
			this.m_charaStatus_L.set_chara_skill(this.m_ub_serial_id_detail);
			this.m_mode = this.m_old_mode;
			this.m_skill_flg = false;
		}
	}

	/// <summary>
	/// Mode 2: the user picks which skill slot of the base character receives the new skill.
	/// Picking a slot goes to mode 3, and return goes back to mode 0 without a slot.
	/// </summary>
	private void update_select_skill()
	{
		int num = this.m_hiyou * this.m_hiyou_bonus / 100;
		this.m_charaSkillAddD1.set_hiyou(num);
		if (num > UserWork.Gold || this.m_take_chara <= 0)
		{
			this.m_charaSkillAddD1.set_enable_gousei_btn(false);
		}
		else
		{
			this.m_charaSkillAddD1.set_enable_gousei_btn(true);
		}
		int touchBtnId = InputManager.GetTouchBtnId(false);
		int num2 = touchBtnId;
		if (num2 != 0)
		{
			if (num2 == 167 || num2 == 168 || num2 == 169)
			{
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The button-to-slot mapping is not in order: 168 gives slot 2 and 169 gives
					// slot 1.
					if (touchBtnId == 167)
					{
						this.m_anim_t = 0;
					}
					if (touchBtnId == 168)
					{
						this.m_anim_t = 2;
					}
					if (touchBtnId == 169)
					{
						this.m_anim_t = 1;
					}
					this.m_charaSkillAddT.select_chara_skill(this.m_anim_t);
					this.m_charaSkillAddT.set_enable_character(true);
					this.m_charaStatus.set_visible_over(false);
					this.m_charaStatus.set_visible(false);
					this.m_charaStatus_L.set_visible(true);
					this.m_charaStatus_L.set_chara_skill(this.m_base_serial_id);
					this.m_mode = 3;
					CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
				}
			}
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.m_charaStatus.set_visible_over(false);
			this.m_charaStatus.set_visible(false);
			this.m_charaStatus_L.set_visible(true);
			this.m_charaStatus_L.set_chara_skill(this.m_base_serial_id);
			this.m_charaSkillAddT.set_draw_select_skill(false);
			CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
			this.m_mode = 0;
		}
	}

	/// <summary>
	/// Mode 4: the user picks the character whose first skill is added. When the highlighted row
	/// changes, the preview is refreshed; a press on a row is checked and either accepted or
	/// rejected with a message.
	/// </summary>
	private void update_select_add()
	{
		// m_ub_scroll_id_detail remembers the last previewed row, so the status panels are rebuilt
		// only when the highlighted row changes, not every frame.
		if (this.m_charaTopR.is_create() && this.m_charaTopR.get_select_scroll_id() >= 0 && this.m_ub_scroll_id_detail != this.m_charaTopR.get_select_scroll_id())
		{
			this.m_ub_scroll_id_detail = this.m_charaTopR.get_select_scroll_id();
			int select_serial_id = this.m_charaTopR.get_select_serial_id();
			this.m_charaStatus_L.set_chara_status(select_serial_id, false);
			this.m_charaSkillAddD2.set_chara(select_serial_id);
		}
		// get_scroll_press_button reports a pressed row as 1000 plus its index. For example, 1003
		// means row 3. Values below 1000 mean no row was pressed.
		if (1000 <= this.m_charaTopR.get_scroll_press_button())
		{
			int scroll_press_button = this.m_charaTopR.get_scroll_press_button() - 1000;
			int select_serial_id2 = this.m_charaTopR.get_select_serial_id(scroll_press_button);
			// A row with no character opens a one-button message (mode 10). That mode returns here
			// when the message closes.
			if (select_serial_id2 == -1)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				this.m_message = new CUiMessageWindow();
				this.m_message.initialize(2, 1, LAYER.DIALOG);
				this.m_message.set_text("この項目は選択できません。");
				this.m_old_mode = this.m_mode;
				this.m_mode = 10;
				return;
			}
			// Passing true checks only the possess flag, the base character and team membership.
			// It does not check the current consume choice or the support slots.
			if (this.is_selectable(select_serial_id2, true))
			{
				valnetor.GDChara gdchara = new valnetor.GDChara(this.m_base_serial_id);
				valnetor.GDChara gdchara2 = new valnetor.GDChara(select_serial_id2);
				_CHARACTER_T.Skill[] charaSkill = gdchara.Skills;
				// Only the first skill of the chosen character is compared. If the base already
				// has a skill with that id, the pick is refused with a message.
				_CHARACTER_T.Skill skill = gdchara2.Skills[0];
				foreach (_CHARACTER_T.Skill skill2 in charaSkill)
				{
					if (skill.id == skill2.id)
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						this.m_message = new CUiMessageWindow();
						this.m_message.initialize(2, 1, LAYER.DIALOG);
						this.m_message.set_text("すでに習得済みの特技と\r\n同じ特技を付与することはできません");
						this.m_old_mode = this.m_mode;
						this.m_mode = 10;
						return;
					}
				}
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_take_chara = select_serial_id2;
				this.release_select_add();
				// m_mode must be 5 before create_skill_add, because that method passes m_mode == 5
				// to the D1 panel's initialize.
				this.m_mode = 5;
				this.m_seikou_num = this.m_seikou_rate;
				this.create_skill_add();
				this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
				CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
		}
		switch (InputManager.GetTouchBtnId(false))
		{
			case 0:
				break;
			case 128:
			case 129:
			case 130:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_cursor.set_visible_chara(0, false);
					this.m_ub_serial_id_detail = this.m_charaTopR.get_select_serial_id(this.m_ub_scroll_id_detail);
					this.m_charaStatus.set_visible(true);
					this.m_charaStatus.set_chara_skill(this.m_ub_serial_id_detail, false);
					this.m_charaStatus.set_visible_text(true);
					this.m_charaStatus_L.set_visible(false);
					this.m_charaStatus_L.set_enable_touch(false);
					this.m_old_mode = this.m_mode;
					this.m_mode = 1;
				}
				break;
			case 52:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_charaTopR.set_enable_touch(false);
					this.m_garageSort = new CUiGarageSort();
					this.m_garageSort.initialize(5, LAYER.USER_2);
					this.m_old_mode = this.m_mode;
					this.m_mode = 8;
				}
				break;
		}
		// Return rebuilds the main panels. It goes to mode 5 if a character to consume was already
		// chosen, otherwise to mode 3, and sets the mode first for the same create_skill_add
		// reason.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.release_select_add();
			if (this.m_take_chara > 0)
			{
				this.m_mode = 5;
			}
			else
			{
				this.m_mode = 3;
			}
			this.create_skill_add();
			this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
			CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
		}
	}

	/// <summary>
	/// Mode 6: edits the one support slot at m_select_index. Pressing a character that is already
	/// in any slot removes it. Pressing a selectable character replaces the slot's current
	/// occupant. Button 120 confirms and return rolls back.
	/// </summary>
	private void update_select_spt_s()
	{
		// Called every frame but does work only after m_material_chara_base_bln has been cleared.
		this.set_material_chara();
		if (this.m_charaLvupR2.is_create() && this.m_charaLvupR2.get_select_scroll_id() >= 0 && this.m_ub_scroll_id_detail != this.m_charaLvupR2.get_select_scroll_id())
		{
			this.m_ub_scroll_id_detail = this.m_charaLvupR2.get_select_scroll_id();
			int select_serial_id = this.m_charaLvupR2.get_select_serial_id();
			this.m_charaStatus_L.set_chara_status(select_serial_id, false);
		}
		if (1000 <= this.m_charaLvupR2.get_scroll_press_button())
		{
			int scroll_press_button = this.m_charaLvupR2.get_scroll_press_button() - 1000;
			int select_serial_id2 = this.m_charaLvupR2.get_select_serial_id(scroll_press_button);
			if (select_serial_id2 == -1)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				this.m_message = new CUiMessageWindow();
				this.m_message.initialize(2, 1, LAYER.DIALOG);
				this.m_message.set_text("この項目は選択できません。");
				this.m_old_mode = this.m_mode;
				this.m_mode = 10;
				return;
			}
			// remove_select_item also lowers m_seikou_plus_base by the committed occupant's value,
			// so the base still matches the committed slots after removal.
			if (this.remove_select_item(select_serial_id2))
			{
				this.m_seikou_plas -= this.get_seikou_plus(select_serial_id2);
			}
			else if (this.is_selectable(select_serial_id2, false))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The difference is applied so that replacing an occupant does not count it twice.
				// For example, replacing a rarity-1 support (5) with a rarity-3 one (20) adds 15.
				// An empty slot gives get_seikou_plus(-1) = 0.
				int num = this.get_seikou_plus(this.m_select_item[this.m_select_index]);
				int num2 = this.get_seikou_plus(select_serial_id2);
				this.m_seikou_plas += num2 - num;
				// The icon is cleared before the new one is set on that slot.
				this.m_charaLvupR2.set_select_item_icon(this.m_select_index, -1);
				this.m_charaLvupR2.set_select_item_icon(this.m_select_index, select_serial_id2);
				this.m_select_item[this.m_select_index] = select_serial_id2;
				this.m_material_chara_base_bln = false;
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
			this.m_charaSkillAddD3.set_seikou_num(this.m_seikou_num, this.m_seikou_plas);
		}
		int touchBtnId = InputManager.GetTouchBtnId(false);
		switch (touchBtnId)
		{
			case 0:
				break;
			case 128:
			case 129:
			case 130:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_cursor.set_visible_chara(0, false);
					this.m_ub_serial_id_detail = this.m_charaLvupR2.get_select_serial_id(this.m_ub_scroll_id_detail);
					this.m_charaStatus.set_visible(true);
					this.m_charaStatus.set_chara_skill(this.m_ub_serial_id_detail, false);
					this.m_charaStatus.set_visible_text(true);
					this.m_charaStatus_L.set_visible(false);
					this.m_charaStatus_L.set_enable_touch(false);
					this.m_old_mode = this.m_mode;
					this.m_mode = 1;
				}
				break;
			// Confirm: the working total and slots become the committed base that a later cancel
			// restores to.
			case 120:
				if (InputManager.IsRelease(true))
				{
					this.m_seikou_plus_base = this.m_seikou_plas;
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.release_select_spt_s();
					this.m_mode = 5;
					this.create_skill_add();
					this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
					for (int l = 0, num4 = this.m_select_item.Length; l < num4; l++)
					{
						this.m_ini_select_item[l] = this.m_select_item[l];
					}
					CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
				}
				break;
			case 52:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_charaLvupR2.set_enable_touch(false);
					this.m_garageSort = new CUiGarageSort();
					this.m_garageSort.initialize(5, LAYER.USER_2);
					this.m_old_mode = this.m_mode;
					this.m_mode = 8;
				}
				break;
			// Moves the target slot to the pressed slot index (172–176 map to 0–4). The parts-list
			// cursor is moved to match.
			case 172:
			case 173:
			case 174:
			case 175:
			case 176:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					if (touchBtnId == 172)
					{
						this.m_select_index = 0;
					}
					if (touchBtnId == 173)
					{
						this.m_select_index = 1;
					}
					if (touchBtnId == 174)
					{
						this.m_select_index = 2;
					}
					if (touchBtnId == 175)
					{
						this.m_select_index = 3;
					}
					if (touchBtnId == 176)
					{
						this.m_select_index = 4;
					}
					this.m_selectPartList.set_pos_cursor(this.m_select_index);
				}
				break;
		}
		// Cancel: the total and the slots are restored from the committed copies, so any picks
		// made in this picker are discarded.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.m_seikou_plas = this.m_seikou_plus_base;
			this.release_select_spt_s();
			this.m_mode = 5;
			for (int k = 0, num5 = this.m_select_item.Length; k < num5; k++)
			{
				this.m_select_item[k] = this.m_ini_select_item[k];
			}
			this.create_skill_add();
			this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
			CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
		}
	}

	/// <summary>
	/// Mode 7: like mode 6, but after every press the target moves to the first empty slot, so
	/// several supports can be added in a row. Button 117 clears the working slots, while return
	/// can still restore the committed ones.
	/// </summary>
	private void update_select_spt_m()
	{
		this.set_material_chara();
		if (this.m_charaLvupR3.is_create() && this.m_charaLvupR3.get_select_scroll_id() >= 0 && this.m_ub_scroll_id_detail != this.m_charaLvupR3.get_select_scroll_id())
		{
			this.m_ub_scroll_id_detail = this.m_charaLvupR3.get_select_scroll_id();
			int select_serial_id = this.m_charaLvupR3.get_select_serial_id();
			this.m_charaStatus_L.set_chara_status(select_serial_id, false);
		}
		if (1000 <= this.m_charaLvupR3.get_scroll_press_button())
		{
			int scroll_press_button = this.m_charaLvupR3.get_scroll_press_button() - 1000;
			int select_serial_id2 = this.m_charaLvupR3.get_select_serial_id(scroll_press_button);
			if (select_serial_id2 == -1)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				this.m_message = new CUiMessageWindow();
				this.m_message.initialize(2, 1, LAYER.DIALOG);
				this.m_message.set_text("この項目は選択できません。");
				this.m_old_mode = this.m_mode;
				this.m_mode = 10;
				return;
			}
			if (this.remove_select_item(select_serial_id2))
			{
				this.m_seikou_plas -= this.get_seikou_plus(select_serial_id2);
				// After a removal, the all-off button stays enabled only if some slot is still
				// filled.
				bool enable_all_off = false;
				for (int i = 0, num = this.m_select_item.Length; i < num; i++)
				{
					if (this.m_select_item[i] >= 0)
					{
						enable_all_off = true;
						break;
					}
				}
				this.m_charaLvupR3.set_enable_all_off(enable_all_off);
			}
			else if (this.is_selectable(select_serial_id2, false))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// When every slot is full, m_select_index is -1, and the pick changes no slot or
				// total.
				if (this.m_select_index >= 0)
				{
					int num2 = this.get_seikou_plus(this.m_select_item[this.m_select_index]);
					int num3 = this.get_seikou_plus(select_serial_id2);
					this.m_seikou_plas = this.m_seikou_plas - num2 + num3;
					this.m_select_item[this.m_select_index] = select_serial_id2;
					this.m_charaLvupR3.set_select_item_icon(this.m_select_index, -1);
					this.m_charaLvupR3.set_select_item_icon(this.m_select_index, select_serial_id2);
					this.m_charaLvupR3.set_enable_all_off(true);
					this.m_material_chara_base_bln = false;
				}
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
			// The target is recomputed after each press. A removal reopens a slot, and a fill
			// moves on to the next empty slot or to -1.
			this.m_select_index = this.get_empty_select_index();
			if (this.m_select_index != -1)
			{
				this.m_selectPartList.set_visible_cursor(true);
				this.m_selectPartList.set_pos_cursor(this.m_select_index);
			}
			else
			{
				this.m_selectPartList.set_visible_cursor(false);
			}
			this.m_charaSkillAddD3.set_seikou_num(this.m_seikou_num, this.m_seikou_plas);
		}
		int touchBtnId = InputManager.GetTouchBtnId(false);
		switch (touchBtnId)
		{
			case 0:
				break;
			case 128:
			case 129:
			case 130:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_cursor.set_visible_chara(0, false);
					this.m_ub_serial_id_detail = this.m_charaLvupR3.get_select_serial_id(this.m_ub_scroll_id_detail);
					this.m_charaStatus.set_visible(true);
					this.m_charaStatus.set_chara_skill(this.m_ub_serial_id_detail, false);
					this.m_charaStatus.set_visible_text(true);
					this.m_charaStatus_L.set_visible(false);
					this.m_charaStatus_L.set_enable_touch(false);
					this.m_old_mode = this.m_mode;
					this.m_mode = 1;
				}
				break;
			case 120:
				if (InputManager.IsRelease(true))
				{
					this.m_seikou_plus_base = this.m_seikou_plas;
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.release_select_spt_m();
					this.m_mode = 5;
					this.create_skill_add();
					this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
					for (int m = 0, num5 = this.m_select_item.Length; m < num5; m++)
					{
						this.m_ini_select_item[m] = this.m_select_item[m];
					}
					CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
				}
				break;
			case 52:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_charaLvupR3.set_enable_touch(false);
					this.m_garageSort = new CUiGarageSort();
					this.m_garageSort.initialize(5, LAYER.USER_2);
					this.m_old_mode = this.m_mode;
					this.m_mode = 8;
				}
				break;
			// Clears only the working slots and the total. m_ini_select_item and
			// m_seikou_plus_base keep the committed values, so a later return can still bring them
			// back.
			case 117:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					for (int l = 0; l < 5; l++)
					{
						this.m_select_item[l] = -1;
						this.m_charaLvupR3.set_select_item_icon(l, -1);
					}
					this.m_charaLvupR3.set_enable_all_off(false);
					this.m_material_chara_base_bln = false;
					this.m_select_index = 0;
					this.m_selectPartList.set_visible_cursor(true);
					this.m_selectPartList.set_pos_cursor(this.m_select_index);
					this.m_seikou_plas = 0;
					this.m_charaSkillAddD3.set_seikou_num(this.m_seikou_num, this.m_seikou_plas);
				}
				break;
			case 172:
			case 173:
			case 174:
			case 175:
			case 176:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					if (touchBtnId == 172)
					{
						this.m_select_index = 0;
					}
					if (touchBtnId == 173)
					{
						this.m_select_index = 1;
					}
					if (touchBtnId == 174)
					{
						this.m_select_index = 2;
					}
					if (touchBtnId == 175)
					{
						this.m_select_index = 3;
					}
					if (touchBtnId == 176)
					{
						this.m_select_index = 4;
					}
					this.m_selectPartList.set_visible_cursor(true);
					this.m_selectPartList.set_pos_cursor(this.m_select_index);
				}
				break;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.m_seikou_plas = this.m_seikou_plus_base;
			this.release_select_spt_m();
			this.m_charaStatus_L.set_chara_status(this.m_base_serial_id, false);
			this.m_mode = 5;
			for (int j = 0, num6 = this.m_select_item.Length; j < num6; j++)
			{
				this.m_select_item[j] = this.m_ini_select_item[j];
			}
			this.create_skill_add();
			CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
		}
	}

	/// <summary>
	/// Mode 8: runs the sort dialog. When it ends, it sorts whichever list is open and re-enables
	/// touch on it. Only one of the three list panels exists at a time, because each picker is
	/// released when it is left, so the null checks pick the open one.
	/// </summary>
	private void update_sort()
	{
		this.m_garageSort.update();
		if (this.m_garageSort.is_end())
		{
			if (this.m_garageSort.is_decided)
			{
				if (this.m_charaTopR != null)
				{
					this.m_charaTopR.sort_scroll_list(this.m_garageSort.get_sort_kind(), this.m_garageSort.get_sort_order());
				}
				else if (this.m_charaLvupR2 != null)
				{
					this.m_charaLvupR2.sort_scroll_list(this.m_garageSort.get_sort_kind(), this.m_garageSort.get_sort_order());
				}
				else
				{
					this.m_charaLvupR3.sort_scroll_list(this.m_garageSort.get_sort_kind(), this.m_garageSort.get_sort_order());
				}
			}
			this.m_garageSort.release();
			this.m_garageSort = null;
			if (this.m_charaTopR != null)
			{
				this.m_charaTopR.set_enable_touch(true);
			}
			else if (this.m_charaLvupR2 != null)
			{
				this.m_charaLvupR2.set_enable_touch(true);
			}
			else
			{
				this.m_charaLvupR3.set_enable_touch(true);
			}
			this.m_mode = this.m_old_mode;
			// Resetting to -1 makes the open picker refresh its preview on the next frame, since
			// row positions may have moved.
			this.m_ub_scroll_id_detail = -1;
		}
	}

	/// <summary>
	/// Mode 9: waits for the rarity confirmation. Button 63 disables touch on the main panels and
	/// sends the request (mode 12). Button 62 closes the dialog and sets mode 0.
	/// </summary>
	private void update_dialog_01()
	{
		if (this.m_message.is_end())
		{
			if (this.m_message.get_press_button() == 63)
			{
				this.m_message.release();
				this.m_message = null;
				this.m_charaStatus_L.set_enable_touch(false);
				this.m_charaSkillAddT.set_enable_touch(false);
				this.m_charaSkillAddD1.set_enable_touch(false);
				GL.StartCoroutine(this.chara_skill_learn(this.m_material_chara));
				this.m_mode = 12;
				return;
			}
			if (this.m_message.get_press_button() == 62)
			{
				this.m_message.release();
				this.m_message = null;
				this.m_mode = 0;
			}
		}
	}

	/// <summary>
	/// Mode 10: a one-button message. Closing it returns to the mode that opened it.
	/// </summary>
	private void update_dialog_03()
	{
		if (this.m_message.is_end())
		{
			this.m_message.release();
			this.m_message = null;
			this.m_mode = this.m_old_mode;
		}
	}

	/// <summary>
	/// Mode 11: waits for the result animation. It then clears all selection state and rebuilds the
	/// main screen, and create_main sets mode 0 again.
	/// </summary>
	private void update_gousei()
	{
		if (this.m_gouseiAnim.is_end())
		{
			this.m_take_chara = -1;
			this.m_anim_t = -1;
			this.m_seikou_num = 0;
			this.m_seikou_plas = 0;
			this.m_seikou_plus_base = 0;
			for (int i = 0, num = this.m_select_item.Length; i < num; i++)
			{
				this.m_select_item[i] = -1;
				this.m_ini_select_item[i] = -1;
			}
			this.m_gouseiAnim.release();
			this.m_gouseiAnim = null;
			this.create_main();
			CUiGarage.get_user_status().set_visible(true);
			CUiGarage.get_user_status().set_visible_text_all(true);
		}
	}

	/// <summary>
	/// Coroutine that sends the skill-learn request for the base, the consumed character, the
	/// support list and the skill slot. It does not return until the request finishes, and during
	/// that time the mode stays at 12.
	/// </summary>
	private IEnumerator chara_skill_learn(int[] spt)
	{
		// The request is issued before the wait. The pictures, rarities and result text are read
		// from the characters while the request is pending, before the yield.
		AGAPI.Context<AGSynthesisResult> context = AGAPI.Custom.CharaSkillLearn(this.m_base_serial_id, this.m_take_chara, spt, this.m_anim_t, 0);
		valnetor.GDChara baseChara = new valnetor.GDChara(this.m_base_serial_id);
		string mainPath = UT.GetCharaBigPath2(baseChara.Picture);
		int mainRare = baseChara.Rarity;
		valnetor.GDChara takeChara = new valnetor.GDChara(this.m_take_chara);
		string subPath = UT.GetCharaBigPath2(takeChara.Picture);
		int subRare = takeChara.Rarity;
		string[] materialPaths = new string[spt.Length];
		int[] materialRares = new int[spt.Length];
		for (int i = 0, num = spt.Length; i < num; i++)
		{
			valnetor.GDChara materialChara = new valnetor.GDChara(spt[i]);
			materialPaths[i] = UT.GetCharaBigPath2(materialChara.Picture);
			materialRares[i] = materialChara.Rarity;
		}
		// The result text names the consumed character's first skill, which is the same skill
		// checked against the base's skills in update_select_add.
		string skillName = DATA.SKIL_DATA[(int)takeChara.Skills[0].id].name;
		string kekka = string.Format("特技「{0}」が付加された！", skillName);
		yield return GL.StartCoroutine(context.WaitForAPI());
		// A non-zero code re-enables touch on the panels and returns to mode 5 with every
		// selection kept, so the user can try again.
		if (context.code != 0)
		{
			this.m_charaStatus_L.set_enable_touch(true);
			this.m_charaSkillAddT.set_enable_touch(true);
			this.m_charaSkillAddD1.set_enable_touch(true);
			this.m_mode = 5;
		}
		else
		{
			CUiGarage.reset_system_message();
			CUiGarage.get_user_status().set_visible(false);
			this.m_cursor.set_visible_skill_add(0, false);
			this.m_cursor.set_visible_chara(0, false);
			this.release_main();
			int effectType = 0;
			// Only effect_type 1 changes the animation, to 2. Every other value uses 0.
			if (context.value.effect_type == 1)
			{
				effectType = 2;
			}
			this.m_gouseiAnim = new CUiCharaGouseiTypeB();
			this.m_gouseiAnim.initialize(effectType);
			this.m_gouseiAnim.set_main_texture(mainPath, mainRare);
			this.m_gouseiAnim.set_sub_texture(subPath, subRare);
			this.m_gouseiAnim.set_material_texture(materialPaths, materialRares);
			this.m_gouseiAnim.set_kekka_mozi(kekka);
			this.m_mode = 11;
		}
	}

	/// <summary>
	/// Pushes every support slot into the parts list once, using -1 for empty slots. It waits until
	/// the list exists and has finished creating; the flag stops it from repeating each frame.
	/// </summary>
	private void set_material_chara()
	{
		if (!this.m_material_chara_base_bln && this.m_selectPartList != null && this.m_selectPartList.is_create())
		{
			for (int i = 0; i < this.m_select_item.Length; i++)
			{
				if (this.m_select_item[i] >= 0)
				{
					this.m_selectPartList.set_material_chara(i, this.m_select_item[i]);
				}
				else
				{
					this.m_selectPartList.set_material_chara(i, -1);
				}
			}
			this.m_material_chara_base_bln = true;
		}
	}

	/// <summary>
	/// Builds m_material_chara from the filled support slots and decides whether a confirmation is
	/// needed. The dialog is shown if any support has RareLevel 1 or more, or if the consumed
	/// character has RareLevel 2 or more.
	/// </summary>
	private void start_gousei()
	{
		bool flag = false;
		int[] array = new int[this.m_select_item.Length];
		for (int i = 0, num = array.Length; i < num; i++)
		{
			array[i] = -1;
		}
		// num2 counts all filled slots, not only the rare ones, so array keeps positions that
		// match m_material_chara and leaves -1 where a support is below RareLevel 1.
		int num2 = 0;
		foreach (int num3 in this.m_select_item)
		{
			if (num3 != -1)
			{
				_ST_ITEM param = UserWork.GetParts(num3);
				GDCItemData gdcitemData = new GDCItemData((int)param.no);
				if (gdcitemData.RareLevel >= 1)
				{
					array[num2] = num3;
					flag = true;
				}
				num2++;
			}
		}
		_ST_ITEM param2 = UserWork.GetParts(this.m_take_chara);
		GDCItemData gdcitemData2 = new GDCItemData((int)param2.no);
		if (gdcitemData2.RareLevel >= 2)
		{
			flag = true;
		}
		// Empty slots are dropped but the order is kept. For example, slots {-1, 7, -1, 9, -1}
		// give m_material_chara {7, 9}. If there are no supports, it is an empty array.
		this.m_material_chara = new int[num2];
		num2 = 0;
		for (int j = 0, num4 = this.m_select_item.Length; j < num4; j++)
		{
			if (this.m_select_item[j] != -1)
			{
				this.m_material_chara[num2] = this.m_select_item[j];
				num2++;
			}
		}
		if (flag)
		{
			this.m_message = new CUiMessageWindow();
			this.m_message.initialize(0, 1, LAYER.DIALOG);
			this.m_message.set_text("ぷちレア以上のキャラクターが含まれています。\r\n本当によろしいですか？");
			_ST_ITEM param3 = UserWork.GetParts(this.m_take_chara);
			GDCItemData gdcitemData3 = new GDCItemData((int)param3.no);
			// The consumed character gets an icon at RareLevel 1 or more, even though it alone
			// triggers the dialog only at RareLevel 2 or more.
			if (gdcitemData3.RareLevel >= 1)
			{
				this.m_message.add_icon(UT.GetCharaBigPath(this.m_take_chara), gdcitemData3.RareLevel, true);
			}
			// Only supports recorded in array get icons. The -1 entries fail the num5 > 0 test.
			foreach (int num5 in array)
			{
				if (num5 > 0)
				{
					_ST_ITEM param4 = UserWork.GetParts(num5);
					GDCItemData gdcitemData4 = new GDCItemData((int)param4.no);
					this.m_message.add_icon(UT.GetCharaBigPath(num5), gdcitemData4.RareLevel, true);
				}
			}
			this.m_mode = 9;
		}
		else
		{
			this.m_charaStatus_L.set_enable_touch(false);
			this.m_charaSkillAddT.set_enable_touch(false);
			this.m_charaSkillAddD1.set_enable_touch(false);
			GL.StartCoroutine(this.chara_skill_learn(this.m_material_chara));
			this.m_mode = 12;
		}
	}

	/// <summary>
	/// Rejects characters with HasPossessFlag2, the base character itself, and team members. With
	/// a_check_skill_add true, those are the only checks. Otherwise it also rejects the current
	/// consumed character and any serial already in a support slot.
	/// </summary>
	private bool is_selectable(int a_serial_id, bool a_check_skill_add = false)
	{
		bool result = true;
		_ST_ITEM parts = UserWork.GetParts(a_serial_id);
		if (parts.HasPossessFlag2)
		{
			result = false;
		}
		else if (a_serial_id == this.m_base_serial_id)
		{
			result = false;
		}
		else if (UserWork.IsCharaBelongToTeam(a_serial_id))
		{
			result = false;
		}
		else
		{
			if (a_check_skill_add)
			{
				return result;
			}
			if (this.m_take_chara == a_serial_id)
			{
				result = false;
			}
			else
			{
				for (int i = 0, num = this.m_select_item.Length; i < num; i++)
				{
					if (this.m_select_item[i] >= 0 && this.m_select_item[i] == a_serial_id)
					{
						result = false;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Clears the first slot that holds a_serial_id, along with its icon on whichever support list
	/// is open. It subtracts the committed occupant's value from m_seikou_plus_base and marks the
	/// parts list for refresh. Returns false if no slot holds the serial.
	/// </summary>
	private bool remove_select_item(int a_serial_id)
	{
		for (int i = 0, num = this.m_select_item.Length; i < num; i++)
		{
			if (this.m_select_item[i] == a_serial_id)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				if (this.m_charaLvupR2 != null)
				{
					this.m_charaLvupR2.set_select_item_icon(i, -1);
				}
				else
				{
					this.m_charaLvupR3.set_select_item_icon(i, -1);
				}
				this.m_select_item[i] = -1;
				this.m_seikou_plus_base -= this.get_seikou_plus(this.m_ini_select_item[i]);
				this.m_ini_select_item[i] = -1;
				this.m_material_chara_base_bln = false;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the lowest slot index that is -1, or -1 when all five are filled.
	/// </summary>
	private int get_empty_select_index()
	{
		for (int i = 0, num = this.m_select_item.Length; i < num; i++)
		{
			if (this.m_select_item[i] == -1)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// A serial id of zero or less counts 0, so empty slots (-1) can be passed directly. Otherwise
	/// the value comes from m_seikou_plus by rarity and is doubled when the support's parts no
	/// equals the base's. For example, rarity 2 gives 10, or 20 when the no matches.
	/// </summary>
	private int get_seikou_plus(int a_serial_id)
	{
		if (a_serial_id <= 0)
		{
			return 0;
		}
		valnetor.GDChara gdchara = new valnetor.GDChara(a_serial_id);
		int num = this.m_seikou_plus[(int)gdchara.Rarity];
		if (UserWork.GetParts(a_serial_id).no == UserWork.GetParts(this.m_base_serial_id).no)
		{
			num *= 2;
		}
		return num;
	}

	/// <summary>
	/// Builds the four panels of the main screen with no skill slot, consume character or supports,
	/// and sets mode 0. It is used at start-up and again after the result animation.
	/// </summary>
	private void create_main()
	{
		this.m_charaStatus_L = new CUiGarageCharaTopL();
		this.m_charaStatus_L.initialize(this.m_base_serial_id, false);
		this.m_charaSkillAddT = new CUiGarageCharaSkillAddR1();
		// -1 values and a null slot array leave the R1 panel with no slot, consumed character or
		// supports shown.
		this.m_charaSkillAddT.initialize(-1, -1, -1, null);
		this.m_charaSkillAddD1 = new CUiGarageCharaSkillAddD1();
		this.m_charaSkillAddD1.initialize(false);
		this.m_charaSkillAddD1.set_seikou_num(this.m_seikou_num);
		this.m_charaSkillAddD1.set_seikou_plas(this.m_seikou_plas);
		this.m_charaSkillAddD1.set_hiyou(this.m_hiyou);
		this.m_charaStatus = new CUiGarageCharaTopSkill();
		this.m_charaStatus.initialize();
		this.m_charaStatus.set_visible(false);
		CUiGarage.set_system_message("『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。");
		this.m_mode = 0;
	}

	/// <summary>
	/// Releases the four main-screen panels without null checks, so they must exist.
	/// chara_skill_learn calls it only on success, before the animation panel is built.
	/// </summary>
	private void release_main()
	{
		this.m_charaStatus_L.release();
		this.m_charaStatus_L = null;
		this.m_charaSkillAddT.release();
		this.m_charaSkillAddT = null;
		this.m_charaSkillAddD1.release();
		this.m_charaSkillAddD1 = null;
		this.m_charaStatus.release();
		this.m_charaStatus = null;
	}

	/// <summary>
	/// Rebuilds the R1 and D1 panels from the current selection state. The caller must set m_mode
	/// first, because the D1 panel's initialize receives whether the mode is 5.
	/// </summary>
	private void create_skill_add()
	{
		this.m_charaSkillAddT = new CUiGarageCharaSkillAddR1();
		this.m_charaSkillAddT.initialize(this.m_base_serial_id, this.m_anim_t, this.m_take_chara, this.m_select_item);
		this.m_charaSkillAddD1 = new CUiGarageCharaSkillAddD1();
		this.m_charaSkillAddD1.initialize(this.m_mode == 5);
		this.m_charaSkillAddD1.set_seikou_num(this.m_seikou_num);
		this.m_charaSkillAddD1.set_seikou_plas(this.m_seikou_plas);
		this.m_charaSkillAddD1.set_hiyou(this.m_hiyou);
	}

	/// <summary>
	/// Releases only the R1 and D1 panels, leaving the left status panel and the skill overlay,
	/// which the pickers keep using.
	/// </summary>
	private void release_skill_add()
	{
		this.m_charaSkillAddT.release();
		this.m_charaSkillAddT = null;
		this.m_charaSkillAddD1.release();
		this.m_charaSkillAddD1 = null;
	}

	/// <summary>
	/// Opens the list of characters that can be consumed, with the base character set, and resets
	/// the preview row so the first highlighted row fills the preview. Sets mode 4.
	/// </summary>
	private void create_select_add()
	{
		this.m_charaTopR = new CUiGarageCharaTopR();
		this.m_charaTopR.initialize(-1, -1, true);
		this.m_charaTopR.set_base_chara_serial_id(this.m_base_serial_id);
		this.m_charaSkillAddD2 = new CUiGarageCharaSkillAddD2();
		this.m_charaSkillAddD2.initialize();
		this.m_ub_scroll_id_detail = -1;
		this.m_mode = 4;
	}

	private void release_select_add()
	{
		this.m_charaTopR.release();
		this.m_charaTopR = null;
		this.m_charaSkillAddD2.release();
		this.m_charaSkillAddD2 = null;
	}

	/// <summary>
	/// Opens the single-pick support list with the current slots, the base character and the
	/// consumed character. The cursor is placed at m_select_index and the parts list is marked for
	/// refresh. Sets mode 6.
	/// </summary>
	private void create_select_spt_s()
	{
		this.m_ub_scroll_id_detail = -1;
		this.m_charaLvupR2 = new CUiGarageCharaLvupR2();
		this.m_charaLvupR2.initialize();
		this.m_charaLvupR2.set_init_select_item(this.m_select_item);
		this.m_charaLvupR2.set_base_chara_serial_id(this.m_base_serial_id);
		this.m_charaLvupR2.set_skill_take_chara_scroll_id(this.m_take_chara);
		this.m_charaSkillAddD3 = new CUiGarageCharaSkillAddD3();
		this.m_charaSkillAddD3.initialize();
		this.m_charaSkillAddD3.set_seikou_num(this.m_seikou_num, this.m_seikou_plas);
		this.m_selectPartList = new CUiGarageSelectPartsList();
		this.m_selectPartList.initialize(false, false);
		this.m_selectPartList.set_pos_cursor(this.m_select_index);
		this.m_material_chara_base_bln = false;
		this.m_mode = 6;
	}

	private void release_select_spt_s()
	{
		this.m_charaLvupR2.release();
		this.m_charaLvupR2 = null;
		this.m_charaSkillAddD3.release();
		this.m_charaSkillAddD3 = null;
		this.m_selectPartList.release();
		this.m_selectPartList = null;
	}

	/// <summary>
	/// Opens the multi-pick support list. It tells initialize whether any slot is already filled,
	/// and hides the cursor when no slot is empty. Sets mode 7.
	/// </summary>
	private void create_select_spt_m()
	{
		this.m_ub_scroll_id_detail = -1;
		bool a_push_init = false;
		for (int i = 0, num = this.m_select_item.Length; i < num; i++)
		{
			if (this.m_select_item[i] >= 0)
			{
				a_push_init = true;
				break;
			}
		}
		this.m_charaLvupR3 = new CUiGarageCharaLvupR3();
		this.m_charaLvupR3.initialize(a_push_init);
		this.m_charaLvupR3.set_init_select_item(this.m_select_item);
		this.m_charaLvupR3.set_base_chara_serial_id(this.m_base_serial_id);
		this.m_charaLvupR3.set_skill_take_chara_scroll_id(this.m_take_chara);
		this.m_charaSkillAddD3 = new CUiGarageCharaSkillAddD3();
		this.m_charaSkillAddD3.initialize();
		this.m_charaSkillAddD3.set_seikou_num(this.m_seikou_num, this.m_seikou_plas);
		this.m_selectPartList = new CUiGarageSelectPartsList();
		this.m_selectPartList.initialize(false, false);
		if (this.m_select_index != -1)
		{
			this.m_selectPartList.set_pos_cursor(this.m_select_index);
		}
		else
		{
			this.m_selectPartList.set_visible_cursor(false);
		}
		this.m_material_chara_base_bln = false;
		this.m_mode = 7;
	}

	private void release_select_spt_m()
	{
		this.m_charaLvupR3.release();
		this.m_charaLvupR3 = null;
		this.m_charaSkillAddD3.release();
		this.m_charaSkillAddD3 = null;
		this.m_selectPartList.release();
		this.m_selectPartList = null;
	}

	/// <summary>
	/// Becomes true only when the user presses return on the main screen in mode 0.
	/// </summary>
	public bool is_end()
	{
		return this.m_mode == 13;
	}

	/// <summary>
	/// Names for the literal mode numbers used throughout the class. WAIT_API is the mode held
	/// while chara_skill_learn waits for the request.
	/// </summary>
	private enum eMODE
	{
		NORMAL = 0,
		SKILL_DETAIL = 1,
		SELECT_SKILL = 2,
		SELECT_SKILL_AF = 3,
		SELECT_ADD = 4,
		SELECT_ADD_AF = 5,
		SELECT_SPT_S = 6,
		SELECT_SPT_M = 7,
		SORT = 8,
		DIALOG_01 = 9,
		DIALOG_03 = 10,
		GOUSEI = 11,
		WAIT_API = 12,
		RELEASE = 13
	}
}
