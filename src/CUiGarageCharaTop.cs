/*
 * Runs a character screen built from a status pane, a scrolling character list, a row of action
 * buttons, a skill pane, an optional sort window and a cursor, and switches between them with an
 * integer mode. update dispatches on the mode. It first waits for the list to be created, then in
 * select mode feeds the list's selection into the status pane and the button row and reacts to
 * touched buttons. Skill buttons swap the status pane for the skill pane until the next touch is
 * released. The sort button hands control to a sort window, and the lock button starts a coroutine
 * that calls the lock API and returns to select mode when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageCharaTop
{
	private CUiGarageCharaTopL leftWindow;

	private CUiGarageCharaTopR rightWindow;

	private CUiGarageCharaTopD underWindow;

	private CUiGarageCharaTopSkill skillWindow;

	private CUiGarageSort sortWindow;

	private CUiGarageCharaCursor cursor;

	/// <summary>
	/// Set by the first touch in skill detail mode; the mode is left only after such a touch has
	/// been seen and then released.
	/// </summary>
	private bool isSkillTouched;

	/// <summary>
	/// Mode to return to when the skill detail closes.
	/// </summary>
	private int prevMode;

	/// <summary>
	/// Values follow eMODE: 0 load, 1 skill detail, 2 sort, 3 select, 4 waiting for the lock API.
	/// update has no case for 4, so nothing runs until lock_chara sets 3.
	/// </summary>
	private int mode;

	/// <summary>
	/// Scroll index last pushed into the status pane; -1 forces the next selection to be applied.
	/// </summary>
	private int selectScrollId = -1;

	private int skillCharaSerialId = -1;

	public CUiGarageCharaTop()
	{
	}

	public void initialize(int serial_id = -1)
	{
		List<int> list = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
		this.leftWindow = new CUiGarageCharaTopL();
		// If serial_id is not in the list, the scroll starts at index 0 while the status pane
		// still shows serial_id.
		int list_id = 0;
		if (serial_id != -1)
		{
			this.leftWindow.initialize(serial_id, false);
			int i = 0;
			int count = list.Count;
			while (i < count)
			{
				if (list[i] == serial_id)
				{
					list_id = i;
					break;
				}
				i++;
			}
		}
		else
		{
			// With no serial given, the first list entry is shown, so the list must not be empty.
			this.leftWindow.initialize(list[0], false);
		}
		this.rightWindow = new CUiGarageCharaTopR();
		this.rightWindow.initialize(list_id, -1, true);
		this.rightWindow.set_enable_scroll_button(false);
		this.underWindow = new CUiGarageCharaTopD();
		this.underWindow.initialize();
		this.skillWindow = new CUiGarageCharaTopSkill();
		this.skillWindow.initialize();
		this.skillWindow.set_visible(false);
		this.cursor = new CUiGarageCharaCursor();
		this.cursor.initialize();
		this.cursor.set_visible_chara(1, true);
		this.isSkillTouched = false;
		CUiGarage.set_system_message("キャラクター画面では、キャラクターの『特技付加』『特技ＬｖＵＰ』『強化合成』の３種類の合成が行えます。");
		this.mode = 0;
	}

	public void release()
	{
		this.leftWindow.release();
		this.rightWindow.release();
		this.underWindow.release();
		this.skillWindow.release();
		if (this.sortWindow != null)
		{
			this.sortWindow.release();
			this.sortWindow = null;
		}
		this.cursor.release();
	}

	public void update()
	{
		switch (this.mode)
		{
		case 0:
			this.update_load();
			break;
		case 1:
			this.update_skill_detail();
			break;
		case 2:
			this.update_sort();
			break;
		case 3:
			this.update_select();
			break;
		}
	}

	private void update_load()
	{
		if (this.rightWindow.is_create())
		{
			this.mode = 3;
		}
	}

	private void update_skill_detail()
	{
		if (InputManager.IsTouch())
		{
			this.skillWindow.set_visible(false);
			this.leftWindow.set_visible(true);
			this.leftWindow.set_chara_skill(this.skillCharaSerialId);
			this.leftWindow.set_enable_touch(false);
			this.isSkillTouched = true;
		}
		if (!InputManager.IsKeep() && this.isSkillTouched)
		{
			this.leftWindow.set_enable_touch(true);
			this.leftWindow.set_chara_skill(this.skillCharaSerialId);
			this.mode = this.prevMode;
		}
	}

	private void update_select()
	{
		// Panes are refreshed only after the status pane's animation ends and only when the
		// selected index changes, so a steady selection does no work each frame.
		if (this.leftWindow.is_anim_end() && this.rightWindow.get_select_scroll_id() >= 0 && this.selectScrollId != this.rightWindow.get_select_scroll_id())
		{
			this.selectScrollId = this.rightWindow.get_select_scroll_id();
			int select_serial_id = this.rightWindow.get_select_serial_id();
			this.leftWindow.set_chara_status(select_serial_id, false);
			this.underWindow.set_chara_serial(select_serial_id);
		}
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		// Button ids 128, 129 and 130 all open the skill detail for the selected character on
		// release.
		case 128:
		case 129:
		case 130:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.skillCharaSerialId = this.rightWindow.get_select_serial_id(this.selectScrollId);
				this.skillWindow.set_visible(true);
				this.skillWindow.set_chara_skill(this.skillCharaSerialId, false);
				this.skillWindow.set_visible_text(true);
				this.leftWindow.set_visible(false);
				this.leftWindow.set_enable_touch(false);
				this.isSkillTouched = false;
				this.prevMode = this.mode;
				this.mode = 1;
			}
			break;
		case 52:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.rightWindow.set_enable_touch(false);
				this.sortWindow = new CUiGarageSort();
				this.sortWindow.initialize(5, LAYER.USER_2);
				this.mode = 2;
			}
			break;
		case 135:
			if (InputManager.IsRelease(true))
			{
				int num = this.rightWindow.get_select_serial_id(this.selectScrollId);
				// Only positive serial ids are sent; mode 4 stops all input handling while the API
				// call runs.
				if (num > 0)
				{
					GL.StartCoroutine(this.lock_chara(num));
					this.mode = 4;
				}
			}
			break;
		}
	}

	private void update_sort()
	{
		this.sortWindow.update();
		if (this.sortWindow.is_end())
		{
			if (this.sortWindow.is_decided)
			{
				this.rightWindow.sort_scroll_list(this.sortWindow.get_sort_kind(), this.sortWindow.get_sort_order());
			}
			this.sortWindow.release();
			this.sortWindow = null;
			this.rightWindow.set_enable_touch(true);
			this.mode = 3;
			// Resetting to -1 makes update_select apply the selection again, since sorting can put
			// a different character at the same index.
			this.selectScrollId = -1;
		}
	}

	public void set_chara_window()
	{
		this.leftWindow.set_visible(true);
		this.skillWindow.set_visible(false);
	}

	public void set_skill_window()
	{
		this.skillWindow.set_visible(true);
		this.leftWindow.set_visible(false);
	}

	public int getSelectChara()
	{
		return this.rightWindow.get_select_serial_id(this.selectScrollId);
	}

	private IEnumerator lock_chara(int select_id)
	{
		_ST_ITEM item = UserWork.GetParts(select_id);
		// The request flips the current flag: a character without the flag is locked, and one with
		// it is unlocked.
		bool isLock = !item.HasPossessFlag2;
		AGAPI.Context_ArrayT<AGParts> context = AGAPI.SetPartsLock(select_id, isLock);
		yield return GL.StartCoroutine(context.WaitForAPI());
		// On result 0 the list's lock icon and the status pane are updated; on any other result
		// nothing changes, but the mode still returns to select.
		if (context.result == 0)
		{
			SoundManager.RawPlaySE(SPKG_L.SE_LOCK);
			GameObject favKey = this.rightWindow.get_scroll().get_scroll_item(this.selectScrollId).FindObject("list_favkey");
			new GameObject2(favKey).SetVisible(isLock, false);
			this.leftWindow.set_chara_status(select_id, false);
		}
		this.mode = 3;
	}

	private enum eMODE
	{
		LOAD,
		SKILL_DETAIL,
		SORT,
		SELECT,
		WAIT_API
	}
}
