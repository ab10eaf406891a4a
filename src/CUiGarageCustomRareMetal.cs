/*
 * Runs the garage screen where the player picks up to ten parts and extracts rare metal from them.
 * It works as a per-frame state machine on `mode`. TOP shows the ten slots and the cost, SELECT_S
 * fills one tapped slot from a parts list, and SELECT_M fills empty slots in turn, with SORT and
 * message dialogs layered over them. select_serials and select_value hold the working selection
 * and its cost base, while saved_serials and saved_value hold the committed copy that return
 * restores. initialize must run before update. The caller polls is_end, then calls release.
 * execute builds the extract list and asks for confirmations, and a coroutine calls the Metallurgy
 * API and hands its results to the extract view.
 */
using System.Collections;
using UnityEngine;

public class CUiGarageCustomRareMetal
{
    public CUiGarageCustomRareMetal()
    {

    }
	/// <summary>
	/// Must run before update, since both slot arrays are allocated here and every slot starts at
	/// -1, which means empty in both the working and saved copies.
	/// </summary>
	public void initialize()
	{
		select_serials = new int[READ_NUM];
		saved_serials = new int[READ_NUM];

		for (int i = 0; i < READ_NUM; i++)
		{
			select_serials[i] = -1;
			saved_serials[i] = -1;
		}

		// Comes after the arrays are built because the top panel is initialised from
		// select_serials; create_top also sets mode to TOP.
		create_top();

		is_list_set = false;
		select_pos = 0;
		list_offset = 0;
		get_metal_num = 0;
		select_value = 0;
		saved_value = 0;

		CUiGarage.set_system_message("レアリティの高いパーツほど、レアメタルが抽出されやすくなります。");
	}
    /// <summary>
    /// Only the panels of the current mode exist at any time, so each field is null-checked and
    /// cleared, letting this run from any mode.
    /// </summary>
    public void release()
    {
        if (top_ui != null)
        {
            top_ui.release();
            top_ui = null;
        }
        if (top_d_ui != null)
        {
            top_d_ui.release();
            top_d_ui = null;
        }
        if (select_s_left != null)
        {
            select_s_left.release();
            select_s_left = null;
        }
        if (select_s_right != null)
        {
            select_s_right.release();
            select_s_right = null;
        }
        if (select_s_down != null)
        {
            select_s_down.release();
            select_s_down = null;
        }
        if (select_m_left != null)
        {
            select_m_left.release();
            select_m_left = null;
        }
        if (select_m_right != null)
        {
            select_m_right.release();
            select_m_right = null;
        }
        if (select_m_down != null)
        {
            select_m_down.release();
            select_m_down = null;
        }
        if (equip_info != null)
        {
            equip_info.release();
            equip_info = null;
        }

        if (parts_list != null)
        {
            parts_list.release();
            parts_list = null;
        }

        if (extract != null)
        {
            extract.release();
            extract = null;
        }

        if (message_window != null)
        {
            message_window.release();
            message_window = null;
        }
        if (sort != null)
        {
            sort.release();
            sort = null;
        }
    }

    /// <summary>
    /// Called once per frame. WAIT_API and RELEASE have no case, so nothing runs while the API
    /// coroutine is pending or after the screen has ended.
    /// </summary>
    public void update()
    {
        // An active RAREMETAL_COST bonus replaces the percent rate with the first bonus's data1;
        // with no bonus the rate stays 100, meaning full price. It is refreshed before dispatch so
        // every mode shows the current cost.
        GUERRILLA_BONUS[] bonus_data = UserWork.GuerrillaBonusCheck(-1, new GUERRILLA_TYPE[] { GUERRILLA_TYPE.RAREMETAL_COST });
        int num = 100;
        if (bonus_data.Length != 0)
        {
            num = bonus_data[0].data1;
        }
        cost_rate = num;

        switch(mode)
        {
            case (int)eMODE.TOP:            update_top(); break;
            case (int)eMODE.SELECT_S:       update_select_s();break;
            case (int)eMODE.SELECT_M:       update_select_m();break;
            case (int)eMODE.SORT:           update_sort(); break;
            case (int)eMODE.EXTRACT:        update_extract(); break;
            case (int)eMODE.DIALOG_01:      update_dialog_01(); break;
            case (int)eMODE.DIALOG_02:      update_dialog_02();break;
            case (int)eMODE.DIALOG_03:      update_dialog_03(); break;
            case (int)eMODE.DIALOG_04:      update_dialog_04(); break;
        }
    }
    private void update_top()
    {
        int btn = InputManager.GetTouchBtnId();
        // Cost is the base scaled by the percent rate with integer division, e.g. three filled
        // slots give select_value 3000 and a rate of 80 gives 2400.
        int cost = select_value * cost_rate / 100;
        top_d_ui.set_hiyou_num(cost);

        // The run button is off when the gold can't cover the cost or the cost is 0, which is the
        // case when no slot is filled.
        if (cost > UserWork.Gold || cost == 0)
        {
            top_d_ui.set_enable_btn_zikkou(false);
        }
        else
        {
            top_d_ui.set_enable_btn_zikkou(true);
        }
        switch (btn)
        {
            case 0: break;
			case (int)eButton.ITEM_COVER_1:
            case (int)eButton.ITEM_COVER_2:
            case (int)eButton.ITEM_COVER_3:
            case (int)eButton.ITEM_COVER_4:
            case (int)eButton.ITEM_COVER_5:
            case (int)eButton.ITEM_COVER_6:
            case (int)eButton.ITEM_COVER_7:
            case (int)eButton.ITEM_COVER_8:
            case (int)eButton.ITEM_COVER_9:
            case (int)eButton.ITEM_COVER_10:
            case (int)eButton.ITEM_COVER_1_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_2_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_3_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_4_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_5_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_6_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_7_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_8_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_9_HIGHLIGHT:
            case (int)eButton.ITEM_COVER_10_HIGHLIGHT:
                // Each slot has a plain and a highlighted button id, and both map to the same slot
                // index 0-9 below.
                if (InputManager.IsRelease())
                {
                    select_pos = 0;
                    if (btn == (int)eButton.ITEM_COVER_2 || btn == (int)eButton.ITEM_COVER_2_HIGHLIGHT) select_pos = 1;
                    if (btn == (int)eButton.ITEM_COVER_3 || btn == (int)eButton.ITEM_COVER_3_HIGHLIGHT) select_pos = 2;
                    if (btn == (int)eButton.ITEM_COVER_4 || btn == (int)eButton.ITEM_COVER_4_HIGHLIGHT) select_pos = 3;
                    if (btn == (int)eButton.ITEM_COVER_5 || btn == (int)eButton.ITEM_COVER_5_HIGHLIGHT) select_pos = 4;
                    if (btn == (int)eButton.ITEM_COVER_6 || btn == (int)eButton.ITEM_COVER_6_HIGHLIGHT) select_pos = 5;
                    if (btn == (int)eButton.ITEM_COVER_7 || btn == (int)eButton.ITEM_COVER_7_HIGHLIGHT) select_pos = 6;
                    if (btn == (int)eButton.ITEM_COVER_8 || btn == (int)eButton.ITEM_COVER_8_HIGHLIGHT) select_pos = 7;
                    if (btn == (int)eButton.ITEM_COVER_9 || btn == (int)eButton.ITEM_COVER_9_HIGHLIGHT) select_pos = 8;
                    if (btn == (int)eButton.ITEM_COVER_10 || btn == (int)eButton.ITEM_COVER_10_HIGHLIGHT) select_pos = 9;

                    // An empty slot opens the single-pick list for that slot. A filled slot is
                    // cleared instead, and one UNIT_VALUE is taken off both the working and saved
                    // totals so the two stay equal.
                    if (select_serials[select_pos] < 0)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                        release_top();
                        create_select_s();
                    }
                    else
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                        select_value -= UNIT_VALUE;
                        saved_value -= UNIT_VALUE;
                        top_ui.off_character(select_pos);
                        select_serials[select_pos] = -1;
                        saved_serials[select_pos] = -1;

                        // When no slot is left holding a serial above 0, the clear-all and run
                        // buttons are turned off.
                        bool is_check_button = false;
                        for (int i = 0, count = select_serials.Length; i < count; i++)
                        {
                            if (select_serials[i] > 0)
                            {
                                is_check_button = true;
                                break;
                            }
                        }
                        if (!is_check_button)
                        {
                            top_ui.set_enable_all_off(false);
                            top_d_ui.set_enable_btn_zikkou(false);
                        }
                    }
                }
                break;
            // Opens the multi-pick list, which starts on the first empty slot.
            case (int)eButton.ALL_HIGHLIGHT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    release_top();
                    create_select_m();
                }
                break;
            // Clears every slot and both totals in the working and the saved copy, so a later
            // return from a list can't bring the old selection back.
            case (int)eButton.RAREMETAL_ALL_OFF:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

                    select_value = 0;
                    saved_value = 0;

                    top_ui.all_off_character();
                    top_ui.set_enable_all_off(false);
                    top_d_ui.set_enable_btn_zikkou(false);

                    for (int i = 0, count = select_serials.Length; i < count; i++)
                    {
                        select_serials[i] = -1;
                        saved_serials[i] = -1;
                    }
                }
                break;
            case (int)eButton.EXECUTABLE:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    execute();
                }
                break;
        }

		// Checked after the buttons. Setting RELEASE makes is_end report true; the top panels stay
		// alive until release() is called.
		if (CUiGarage.is_press_return ())
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.NO);
			mode = (int)eMODE.RELEASE;
		}
    }
    /// <summary>
    /// A tapped list entry toggles in or out of the slot at select_pos. SETUBI commits the working
    /// copy to the saved copy, and return restores the saved copy.
    /// </summary>
    private void update_select_s()
    {
        int cost = select_value * cost_rate / 100;
        select_s_down.set_hiyou_num(cost);

        // Redraws the five visible slot cells only when is_list_set has been cleared.
        set_parts_list();

        // Previews the highlighted list entry in the left panel and the detail panel.
        int select_no = select_s_right.get_select_id();
        if (select_no >= 0)
        {
            int id = select_s_right.get_select_serial_id();
            select_s_left.set_parts(id);
            equip_info.set_parts_info_serial(id);
        }

        // Scroll presses come back as UNIT_VALUE plus the list index, so a value below UNIT_VALUE
        // means no entry was pressed this frame; e.g. 1003 is list index 3.
        if (UNIT_VALUE <= select_s_right.get_scroll_press_button())
        {
            int list_no = select_s_right.get_scroll_press_button() - UNIT_VALUE;
            int id = select_s_right.get_select_serial_id(list_no);

            // A negative serial marks an entry that can't be picked. DIALOG_03 shows a close-only
            // message and then returns to the mode saved in return_mode.
            if (id < 0)
            {
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.NG);

				message_window = new CUiMessageWindow ();
				message_window.initialize ((int)BTN.CLOSE, 1, LAYER.DIALOG);
				message_window.set_text ("この項目は選択できません。");

				return_mode = mode;
				mode = (int)eMODE.DIALOG_03;

				return;
            }

            // A serial already present in any slot is deselected instead, dropping one unit from
            // the total; remove_select leaves select_value to the caller.
            if (remove_select(id))
            {
                select_value -= UNIT_VALUE;
                return;
            }

			if (is_selectable (id)) 
			{
				if (select_pos >= 0) 
				{
					SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);

					// When a filled slot is overwritten, its unit is removed first so the total
					// counts each filled slot once.
					if (select_serials [select_pos] > 0) 
					{
						select_value -= UNIT_VALUE;
					}

					select_serials [select_pos] = id;

					select_s_right.set_select_item_icon (select_pos, -1);
					select_s_right.set_select_item_icon (select_pos, id);

					// Marks the slot cells stale so set_parts_list redraws them next frame.
					is_list_set = false;

					select_value += UNIT_VALUE;
				}
				else 
				{
					SoundManager.PlayMenuSE (SoundManager.MENU_SE.NG);
				}
			}
			else
			{
				SoundManager.PlayMenuSE (SoundManager.MENU_SE.NG);
			}
		}

        int btn = InputManager.GetTouchBtnId();
        switch (btn)
        {
            case 0: break;
            case (int)eButton.SETUMEI:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    equip_info.info_visible(true);
                    select_s_left.set_enable_btn_on(false);
                }
                break;
            case (int)eButton.STATUS_ON:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    equip_info.info_visible(false);
                    select_s_left.set_enable_btn_on(true);
                }
                break;
            case (int)eButton.ON_KAISETU:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					equip_info.kaisetu_viible_switch ();
                }
                break;
            // Commits the working selection and total to the saved copy before going back to the
            // top screen.
            case (int)eButton.SETUBI:
                if (InputManager.IsRelease())
                {
                    for (int i = 0; i < READ_NUM; i++)
                        saved_serials[i] = select_serials[i];

                    saved_value = select_value;
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    release_select_s();
                    create_top();
                }
                break;
            case (int)eButton.SORT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The list ignores touches while the sort panel is open; update_sort turns
                    // touch back on.
                    select_s_right.set_enable_touch(false);
                    sort = new CUiGarageSort();
                    sort.initialize(get_sort_mode(select_s_right.getTab()), LAYER.USER_6);
                    mode = (int)eMODE.SORT;
                }
                break;
            case (int)eButton.ICON_LEFT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
                    // update_list_scroll then pulls the cursor back inside the new visible window
                    // and redraws the cells.
                    list_offset--;
                    update_list_scroll();
                }
                break;
            case (int)eButton.ICON_RIGHT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
                    list_offset++;
                    update_list_scroll();
                }
                break;
            // The five cells show slots list_offset to list_offset+4, so select_pos becomes the
            // absolute slot, e.g. PARTS_COVER_3 with offset 2 targets slot 4.
            case (int)eButton.PARTS_COVER_1:
            case (int)eButton.PARTS_COVER_2:
            case (int)eButton.PARTS_COVER_3:
            case (int)eButton.PARTS_COVER_4:
            case (int)eButton.PARTS_COVER_5:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    parts_list.set_visible_cursor(true);
                    int pos = 0;
                    if (btn == (int)eButton.PARTS_COVER_2) pos = 1;
                    if (btn == (int)eButton.PARTS_COVER_3) pos = 2;
                    if (btn == (int)eButton.PARTS_COVER_4) pos = 3;
                    if (btn == (int)eButton.PARTS_COVER_5) pos = 4;

                    parts_list.set_pos_cursor(pos);
                    select_pos = pos + list_offset;
                }
                break;
        }

        // Return discards this visit's changes by copying the saved serials and total back into
        // the working copy.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            for (int i = 0; i < READ_NUM; i++)
            {
                select_serials[i] = saved_serials[i];
            }
            select_value = saved_value;
            release_select_s();
            create_top();
        }
    }
    /// <summary>
    /// Works like the single-pick list, except that after each pick or unpick the cursor moves to
    /// the first empty slot, so repeated taps fill the slots in order.
    /// </summary>
    private void update_select_m()
    {
        set_parts_list();

        int cost = select_value * cost_rate / 100;
        select_m_down.set_hiyou_num(cost);

        int select_no = select_m_right.get_select_id();
        if (select_no >= 0)
        {
            int id = select_m_right.get_select_serial_id();
            select_m_left.set_parts(id);
            equip_info.set_parts_info_serial(id);
        }

        if (UNIT_VALUE <= select_m_right.get_scroll_press_button())
        {
            int list_no = select_m_right.get_scroll_press_button() - UNIT_VALUE;
            int id = select_m_right.get_select_serial_id(list_no);

            //ここではじく
            if (id < 0)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);

                message_window = new CUiMessageWindow();
                message_window.initialize((int)BTN.CLOSE, 1, LAYER.DIALOG);
                message_window.set_text("この項目は選択できません。");

                return_mode = mode;
                mode = (int)eMODE.DIALOG_03;

                return;
            }

            if (remove_select(id))
            {
                select_value -= UNIT_VALUE;

				// After an unpick, the clear-all button stays on only while some slot still holds
				// a serial of 0 or more.
				bool is_check_button = false;
				for (int i = 0, count = select_serials.Length; i < count; i++)
				{
					if (select_serials [i] >= 0) 
					{
						is_check_button = true;
						break;
					}
				}

				select_m_right.set_enable_all_off (is_check_button);
            }
            else if (is_selectable(id))
            {
                if (select_pos >= 0)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    if (select_serials[select_pos] > 0)
                    {
                        select_value -= UNIT_VALUE;
                    }

                    select_serials[select_pos] = id;

                    select_m_right.set_select_item_icon(select_pos, -1);
                    select_m_right.set_select_item_icon(select_pos, id);

					select_m_right.set_enable_all_off (true);

                    is_list_set = false;

                    select_value += UNIT_VALUE;
                }
                else
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                }
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }

            // get_empty_pos may also shift list_offset to keep the found slot visible. It returns
            // -1 when all ten slots are filled; the cursor is then hidden and further picks play
            // NG because select_pos is below 0.
            select_pos = get_empty_pos();

            update_arrow();

            if (select_pos != -1)
            {
                parts_list.set_visible_cursor(true);
                parts_list.set_pos_cursor(select_pos - list_offset);
            }
            else
            {
                parts_list.set_visible_cursor(false);
            }
        }


        int btn = InputManager.GetTouchBtnId();
        switch (btn)
        {
            case 0: break;
            case (int)eButton.SETUMEI:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    equip_info.info_visible(true);
                    select_m_left.set_enable_btn_on(false);
                }
                break;
            case (int)eButton.STATUS_ON:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    equip_info.info_visible(false);
                    select_m_left.set_enable_btn_on(true);
                }
                break;
            case (int)eButton.ON_KAISETU:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					equip_info.kaisetu_viible_switch ();
                }
                break;
            case (int)eButton.SETUBI:
                if (InputManager.IsRelease())
                {
                    for (int i = 0; i < READ_NUM; i++)
                        saved_serials[i] = select_serials[i];
                    saved_value = select_value;
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    release_select_m();
                    create_top();
                }
                break;
            // Clears only the working selection; the saved copy is kept, so return still restores
            // it. The offset and cursor go back to slot 0.
            case (int)eButton.ALL_OFF:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

                    select_value = 0;
                    for (int i = 0, count = select_serials.Length; i < count; i++)
                    {
                        select_serials[i] = -1;
                        select_m_right.set_select_item_icon(i, -1);
                    }

                    list_offset = 0;
                    select_pos = 0;

                    parts_list.set_visible_cursor(true);
                    parts_list.set_pos_cursor(0);
                    select_m_right.set_enable_all_off(false);
                    is_list_set = false;

                    update_arrow();
                }
                break;
            case (int)eButton.SORT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    select_m_right.set_enable_touch(false);
                    sort = new CUiGarageSort();
                    sort.initialize(get_sort_mode(select_m_right.getTab()), LAYER.USER_6);
                    mode = (int)eMODE.SORT;
                }
                break;
            case (int)eButton.ICON_LEFT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
                    list_offset--;
                    update_list_scroll();
                }
                break;
            case (int)eButton.ICON_RIGHT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
                    list_offset++;
                    update_list_scroll();
                }
                break;
            case (int)eButton.PARTS_COVER_1:
            case (int)eButton.PARTS_COVER_2:
            case (int)eButton.PARTS_COVER_3:
            case (int)eButton.PARTS_COVER_4:
            case (int)eButton.PARTS_COVER_5:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    parts_list.set_visible_cursor(true);
                    int pos = 0;
                    if (btn == (int)eButton.PARTS_COVER_2) pos = 1;
                    if (btn == (int)eButton.PARTS_COVER_3) pos = 2;
                    if (btn == (int)eButton.PARTS_COVER_4) pos = 3;
                    if (btn == (int)eButton.PARTS_COVER_5) pos = 4;

                    parts_list.set_pos_cursor(pos);
                    select_pos = pos + list_offset;
                }
                break;
        }

        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            for (int i = 0, count = READ_NUM; i < count; i++)
            {
                select_serials[i] = saved_serials[i];
            }

            select_value = saved_value;
            release_select_m();
            create_top();
        }
    }

    /// <summary>
    /// Which list opened the sort panel is told by select_m_right being non-null, since only one
    /// list's panels exist at a time. A sort is applied only when the panel reports is_decided.
    /// </summary>
    private void update_sort()
    {
        sort.update();

        if (sort.is_end())
        {
            if (select_m_right != null)
            {
                if (sort.is_decided)
                {
                    select_m_right.sort_scroll_list(sort.get_sort_kind(), sort.get_sort_order());
                }
                sort.release();
                sort = null;
                select_m_right.set_enable_touch(true);
                mode = (int)eMODE.SELECT_M;
            }
            else
            {
                if (sort.is_decided)
                {
                    select_s_right.sort_scroll_list(sort.get_sort_kind(), sort.get_sort_order());
                }
                sort.release();
                sort = null;
                select_s_right.set_enable_touch(true);
                mode = (int)eMODE.SELECT_S;
            }
        }
    }
    /// <summary>
    /// When every result effect has ended, both selection copies and both totals are cleared, the
    /// top screen is rebuilt, and a dialog reports the rare metal gained.
    /// </summary>
    private void update_extract() 
    {
        extract.update();

        if (extract.is_end())
        {
            for (int i = 0, count = select_serials.Length; i < count; i++)
            {
                select_serials[i] = -1;
                saved_serials[i] = -1;
            }
            select_value = 0;
            saved_value = 0;

            extract.release();
            extract = null;
            create_top();

            // get_metal_num is the change in held rare metal measured around the API call in
            // extract_coroutine.
            if (get_metal_num == 0)
            {
                message_window = new CUiMessageWindow();
                message_window.initialize((int)BTN.RARE_METAL, 1, LAYER.DIALOG);
                message_window.set_rare_metal_num(0);
            }
            if (1 <= get_metal_num)
            {
                message_window = new CUiMessageWindow();
                message_window.initialize((int)BTN.RARE_METAL, 1, LAYER.DIALOG);
                message_window.set_rare_metal_num(get_metal_num);
            }

            // Set after create_top, which had set TOP, so the result dialog is handled before the
            // top screen takes input.
            mode = (int)eMODE.DIALOG_02;
        }
    }

    /// <summary>
    /// Rare-part confirmation. GENE03 goes on and GENE02 returns to TOP; the window is released
    /// either way.
    /// </summary>
    private void update_dialog_01()
    {
        if (message_window.is_end())
        {
            if (message_window.get_press_button() == (int)BTN_ID.GENE03)
            {
                message_window.release();
                message_window = null;
                // If an equipped chassis is also selected, a second confirmation follows before
                // the API call. The flag is cleared so it is asked only once.
                if (is_equip_chassis)
                {
                    is_equip_chassis = false;
                    message_window = new CUiMessageWindow();
                    message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
                    message_window.set_text("複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>");
                    mode = (int)eMODE.DIALOG_04;
                    return;
                }
                // WAIT_API is set before the coroutine starts, so update does nothing until the
                // coroutine sets EXTRACT or TOP.
                mode = (int)eMODE.WAIT_API;
                GL.StartCoroutine(extract_coroutine());
            }
            else if (message_window.get_press_button() == (int)BTN_ID.GENE02)
            {
                message_window.release();
                message_window = null;
                mode = (int)eMODE.TOP;
            }
        }
    }

    private void update_dialog_02()
    {
        if(message_window.is_end())
        {
            message_window.release();
            message_window = null;
            mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// Closes the "can't select" message and resumes whichever list screen raised it.
    /// </summary>
    private void update_dialog_03()
    {
        if (message_window.is_end())
        {
            message_window.release();
            message_window = null;
            mode = return_mode;
        }
    }

    /// <summary>
    /// Chassis confirmation, reached from execute or from the rare-part dialog.
    /// </summary>
    private void update_dialog_04()
    {
        if (message_window.is_end())
        {
            if (message_window.get_press_button() == (int)BTN_ID.GENE03)
            {
                message_window.release();
                message_window = null;
                mode = (int)eMODE.WAIT_API;
                GL.StartCoroutine(extract_coroutine());
            }
            else if (message_window.get_press_button() == (int)BTN_ID.GENE02)
            {
                message_window.release();
                message_window = null;
                mode = (int)eMODE.TOP;
            }
        }
    }
    //----------------------------------------------------------------

    private IEnumerator extract_coroutine()
    {
        // The rare metal held before the call; subtracting it from the count after a successful
        // call gives get_metal_num.
        int current_kosuu = UserWork.GetItemNum(GDEItemKind.METAL_RARE);
		string[] tex_list = new string[extract_serials.Length];
		int[] rare_list = new int[extract_serials.Length];

		int count = 0;
		
		// Icon path and rarity are gathered in extract_serials order, and the result effects are
		// laid out in that same order. The path helper is chosen by part type, and any part that
		// is not a chassis, CUnit or engine is treated as a weapon part.
		int n = extract_serials.Length;
        while(count < n)
		{
			_ST_ITEM parts = UserWork.GetParts(extract_serials[count]);
			GDCItemData item_data = new GDCItemData((int)parts.no);
			string tex_path;
			if (item_data.IsST_SYASI())
			{
				tex_path = UT.GetSyasiPath2(item_data.GetST_SYASI().Model());
			}
			else if (item_data.IsST_CUNIT())
			{
				tex_path = UT.GetCUnitPath2(item_data.GetST_CUNIT().model);
			}
			else if(item_data.IsST_ENGINE())
			{
				tex_path = UT.GetEnginePath2(item_data.GetST_ENGINE().model);
			}
			else
			{
				tex_path = UT.GetPartsPath2(item_data.GetST_HEIKI().model);
			}

			tex_list[count] = tex_path;
			rare_list[count] = item_data.RareLevel;
			count++;
		}

        var api = AGAPI.Custom.Metallurgy(extract_serials);
        yield return GL.StartCoroutine(api.WaitForAPI());
        // On a non-zero result the screen returns to TOP. The top panels were never released and
        // the selection is kept, so the player can try again.
        if((int)api.result != 0)
        {
            mode = (int)eMODE.TOP;
            yield break;
        }

        SoundManager.PlayMenuSE(SoundManager.MENU_SE.REAM_TYUUSYUTU);
        // The top panels are released only after a successful call, just before the extract view
        // replaces them.
        release_top();
        extract = new CUiGarageCustomRareMetalExtract();
        // result_list is matched by index to tex_list and rare_list.
        extract.initialize(tex_list, rare_list, api.value.result_list);
		get_metal_num = UserWork.GetItemNum(GDEItemKind.METAL_RARE) - current_kosuu;
        mode = (int)eMODE.EXTRACT;
    }

    /// <summary>
    /// Builds both top panels from the current selection and enters TOP. Callers release the panels
    /// of the mode they leave first, since these fields are overwritten.
    /// </summary>
    private void create_top()
    {
        top_ui = new CUiGarageCustomRareMetalTop();
        top_ui.initialize(select_serials);

        top_d_ui = new CUiGarageCustomRareMetalTopD();
        top_d_ui.initialize();
        mode = (int)eMODE.TOP;
    }

    private void release_top()
    {
        top_ui.release();
        top_ui = null;

        top_d_ui.release();
        top_d_ui = null;
    }

    /// <summary>
    /// Opens the single-pick list for select_pos, the slot tapped on the top screen.
    /// </summary>
    private void create_select_s()
    {
        select_s_left = new CUiGarageCustomRareMetalSelectML();
        select_s_left.initialize();

        select_s_right = new CUiGarageCustomRareMetalSelectSR();
        select_s_right.initialize();
        select_s_right.set_init_select_item(select_serials);

        select_s_down = new CUiGarageCustomRareMetalSelectMD();
        select_s_down.initialize();

        parts_list = new CUiGarageSelectPartsList();
        parts_list.initialize(true, false);

        equip_info = new CUiGarageKurumaEquipInfo();
        equip_info.initialize_raremetal(LAYER.USER_2);

        is_list_set = false;

        // The offset starts at the tapped slot but stops at 5, the last window of five cells over
        // ten slots; e.g. slot 8 gives offset 5 and cursor cell 3.
        list_offset = select_pos;
        if (list_offset > 5)
        {
            list_offset = 5;
        }
        parts_list.set_pos_cursor(select_pos - list_offset);

        update_arrow();

        mode = (int)eMODE.SELECT_S;
    }

    /// <summary>
    /// Only valid while the single-pick panels exist, because nothing here is null-checked.
    /// </summary>
    private void release_select_s()
    {
        select_s_left.release();
        select_s_left = null;
        select_s_right.release();
        select_s_right = null;
        select_s_down.release();
        select_s_down = null;
        parts_list.release();
        parts_list = null;
        equip_info.release();
        equip_info = null;
    }

    /// <summary>
    /// Opens the multi-pick list with its cursor on the first empty slot.
    /// </summary>
    private void create_select_m()
    {
        select_m_left = new CUiGarageCustomRareMetalSelectML();
        select_m_left.initialize();

        select_m_right = new CUiGarageCustomRareMetalSelectMR();
        select_m_right.initialize();
        select_m_right.set_init_select_item(select_serials);

        select_m_down = new CUiGarageCustomRareMetalSelectMD();
        select_m_down.initialize();

        parts_list = new CUiGarageSelectPartsList();
        parts_list.initialize(true, false);

        equip_info = new CUiGarageKurumaEquipInfo();
        equip_info.initialize_raremetal(LAYER.USER_2);

        // The offset is reset before get_empty_pos so that call moves the window onto the first
        // empty slot; if every slot is filled the cursor is hidden.
        list_offset = 0;
        select_pos = get_empty_pos();
        if (select_pos < 0)
        {
            parts_list.set_visible_cursor(false);
        }
        else
        {
            parts_list.set_pos_cursor(select_pos - list_offset);
        }

        update_arrow();

        is_list_set = false;

		// The clear-all button starts on if any slot holds a serial of 0 or more.
		bool is_check_button = false;
		for (int i = 0, count = select_serials.Length; i < count; i++)
		{
			if (select_serials [i] >= 0) 
			{
				is_check_button = true;
				break;
			}
		}
		select_m_right.set_enable_all_off (is_check_button);

        mode = (int)eMODE.SELECT_M;
    }

    /// <summary>
    /// Only valid while the multi-pick panels exist, because nothing here is null-checked.
    /// </summary>
    private void release_select_m()
    {
        select_m_left.release();
        select_m_left = null;
        select_m_right.release();
        select_m_right = null;
        select_m_down.release();
        select_m_down = null;
        parts_list.release();
        parts_list = null;
        equip_info.release();
        equip_info = null;
    }

    public bool is_end()
    {
        if (mode == (int)eMODE.RELEASE) return true;
        return false;
    }

    /// <summary>
    /// Fills the five visible cells from slots list_offset to list_offset+4, with -1 for empty.
    /// is_list_set stays false until the list object reports is_create, so this retries every
    /// frame. list_offset must stay within 0-5 for the index to stay under READ_NUM.
    /// </summary>
    private void set_parts_list()
    {
        if (!is_list_set)
        {
            if (parts_list != null)
            {
                if (parts_list.is_create())
                {
                    for (int i = list_offset; i < list_offset + 5; i++)
                    {
                        if (select_serials[i] >= 0)
                        {
                            parts_list.set_material_parts(i - list_offset, select_serials[i]);
                        }
                        else
                        {
                            parts_list.set_material_parts(i - list_offset, -1);
                        }
                    }
                    is_list_set = true;
                }
            }
        }
    }

    /// <summary>
    /// After the offset moves, the cursor is pulled back into the visible window; e.g. offset 3
    /// with select_pos 1 moves it to 3, and offset 0 with select_pos 7 moves it to 4. A select_pos
    /// of -1 is left alone.
    /// </summary>
    private void update_list_scroll()
    {
        if (select_pos != -1)
        {
            if (select_pos < list_offset)
            {
                select_pos = list_offset;
            }
            else if (select_pos - list_offset >= 5)
            {
                select_pos = list_offset + 4;
            }
            parts_list.set_pos_cursor(select_pos - list_offset);
        }
        update_arrow();
        is_list_set = false;
    }

    /// <summary>
    /// Offsets 0 and 5 are the two ends of the window range over ten slots, so the arrow pointing
    /// past an end is hidden.
    /// </summary>
    private void update_arrow()
    {
        if (list_offset == 0)
        {
            parts_list.set_visible_left_arrow(false);
        }
        else
        {
            parts_list.set_visible_left_arrow(true);
        }
        if (list_offset == 5)
        {
            parts_list.set_visible_right_arrow(false);
        }
        else
        {
            parts_list.set_visible_right_arrow(true);
        }
    }
    /// <summary>
    /// Clears the first slot holding the serial and its icon in whichever list is open, marks the
    /// cells stale and returns true. It returns false when the serial is not selected, and leaves
    /// select_value to the caller.
    /// </summary>
    private bool remove_select(int serial)
    {
        for (int i = 0, count = select_serials.Length; i < count; i++)
        {
            if (select_serials[i] == serial)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                // A non-null select_m_right means the multi-pick list is open; otherwise the
                // single-pick list must be.
                if (select_m_right != null)
                {
                    select_m_right.set_select_item_icon(i, -1);
                }
                else
                {
                    select_s_right.set_select_item_icon(i, -1);
                }
                select_serials[i] = -1;

                is_list_set = false;

                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// A part is refused when the first entry from GetPartsWithChild has HasPossessFlag2 set, or
	/// when QueryPartsEqip returns true for it with -1.
	/// </summary>
	private bool is_selectable(int id)
	{
		bool flag = true;
		_ST_ITEM[] parts = UserWork.GetPartsWithChild(id);
		if (parts[0].HasPossessFlag2)
		{
			flag = false;
		}
		else
		{
			if (UserWork.QueryPartsEqip(id, -1))
			{
				flag = false;
			}
		}
		return flag;
	}


    /// <summary>
    /// Returns the first slot holding -1, or -1 when all ten are filled. As a side effect it shifts
    /// list_offset so that slot falls among the five visible cells; e.g. slot 7 with offset 0 sets
    /// the offset to 3.
    /// </summary>
    private int get_empty_pos()
    {
        for (int i = 0; i < READ_NUM; i++)
        {
            if (select_serials[i] == -1)
            {
                if (i - list_offset >= 5)
                {
                    list_offset = i - 4;
                }
                else if (i - list_offset < 0)
                {
                    list_offset = i;
                }

                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Counts the slots holding a serial above 0.
    /// </summary>
    private int get_select_count()
    {
        int num = 0;
        for (int i = 0, count = select_serials.Length; i < count; i++)
        {
            if (select_serials[i] > 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Collects the selected serials in slot order and picks the confirmation. Any part with
    /// RareLevel 1 or more gives the rare dialog with those icons; failing that, an equipped
    /// chassis gives the chassis dialog; otherwise the API call starts at once.
    /// </summary>
    private void execute()
    {
        bool is_rare = false;
        is_equip_chassis = false;
        int[] is_rare_list = new int[ READ_NUM ];
        for (int i = 0, count = is_rare_list.Length; i < count; i++) is_rare_list[i] = -1;

        // p counts the selected parts, and a rare serial is stored at its place among them, so
        // entries for non-rare parts stay -1 and are skipped when icons are added.
        int p = 0;
        foreach (int list in select_serials)
        {
            if (list > 0)
            { 
                var item = UserWork.GetParts(list);
                GDCItemData item_data = new GDCItemData((int)item.no);
                if (item_data.RareLevel >= 1)
                {
                    is_rare_list[p] = list;
                    is_rare = true;
                }
                // Any selected part that reports IsEquipSyasi sets the flag for the chassis
                // confirmation.
                if (item.IsEquipSyasi()) is_equip_chassis = true;
                p++;
            }
        }

        // A second pass sizes extract_serials to exactly the filled slots, e.g. slots 0, 3 and 4
        // filled give a three-entry array in that order.
        extract_serials = new int[p];

        p = 0;
        for (int i = 0, count = select_serials.Length; i < count; i++)
        {
            if (select_serials[i] > 0)
            {
                extract_serials[p] = select_serials[i];
                p++;
            }
        }

        if (is_rare)
        {
            message_window = new CUiMessageWindow();
            message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
            message_window.set_text("ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？");

            // Each rare part's icon goes into the dialog with its rarity, using the same path
            // choice as extract_coroutine.
            foreach (int list in is_rare_list)
            {
                if (list > 0)
                {
                    var item = UserWork.GetParts(list);
                    GDCItemData item_data = new GDCItemData((int)item.no);

                    string tex_path;
                    if (item_data.IsST_SYASI())
                    {
                        tex_path = UT.GetSyasiPath2(item_data.GetST_SYASI().Model());
                    }
                    else if (item_data.IsST_CUNIT())
                    {
                        tex_path = UT.GetCUnitPath2(item_data.GetST_CUNIT().model);
                    }
                    else if (item_data.IsST_ENGINE())
                    {
                        tex_path = UT.GetEnginePath2(item_data.GetST_ENGINE().model);
                    }
                    else
                    {
                        tex_path = UT.GetPartsPath2(item_data.GetST_HEIKI().model);
                    }

					message_window.add_icon (tex_path, item_data.RareLevel);
                }
            }

            mode = (int)eMODE.DIALOG_01;
        }
        else
        {
            if (is_equip_chassis)
            {
                is_equip_chassis = false;
                message_window = new CUiMessageWindow();
                message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
                message_window.set_text("複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>");
                mode = (int)eMODE.DIALOG_04;
                return;
            }
            mode = (int)eMODE.WAIT_API;
            GL.StartCoroutine(extract_coroutine());
        }
    }

    /// <summary>
    /// Maps the list's current tab to a sort mode. TAB_TAIHOU, TAB_KIJUU and TAB_SE all give 4, and
    /// any unlisted tab gives 0.
    /// </summary>
    private int get_sort_mode(eTAB_ID tab)
    {
        if (tab == eTAB_ID.TAB_CHASSIS)
        {
            return 1;
        }
        else if (tab == eTAB_ID.TAB_CUNIT)
        {
            return 2;
        }
        else if (tab == eTAB_ID.TAB_ENGINE)
        {
            return 3;
        }
        else if (tab == eTAB_ID.TAB_TAIHOU || tab == eTAB_ID.TAB_KIJUU || tab == eTAB_ID.TAB_SE)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Number of slots. The single-pick offset clamp at 5 and the arrow logic assume ten slots
    /// shown five at a time.
    /// </summary>
    private const int READ_NUM = 10;
    /// <summary>
    /// Cost base added per filled slot before the percent rate is applied; it is also the offset
    /// added to scroll press ids.
    /// </summary>
    private const int UNIT_VALUE = 1000;

    CUiGarageCustomRareMetalTop top_ui;
    CUiGarageCustomRareMetalTopD top_d_ui;

    CUiGarageCustomRareMetalSelectML select_s_left;
    CUiGarageCustomRareMetalSelectSR select_s_right;
    CUiGarageCustomRareMetalSelectMD select_s_down;
    CUiGarageCustomRareMetalSelectML select_m_left;
    CUiGarageCustomRareMetalSelectMR select_m_right;
    CUiGarageCustomRareMetalSelectMD select_m_down;

    CUiGarageSelectPartsList parts_list;

    CUiGarageCustomRareMetalExtract extract;
    CUiMessageWindow message_window;

    CUiGarageSort sort;
    CUiGarageKurumaEquipInfo equip_info;

    /// <summary>
    /// The serial in each slot, with -1 for empty.
    /// </summary>
    int[] select_serials;
    /// <summary>
    /// The committed copy that return restores; it is updated by SETUBI and by clearing on the top
    /// screen.
    /// </summary>
    int[] saved_serials;
    /// <summary>
    /// The filled slots compacted by execute; they drive the icons in extract_coroutine and the API
    /// request.
    /// </summary>
    int[] extract_serials;

    /// <summary>
    /// The first slot shown in the five-cell window, from 0 to 5.
    /// </summary>
    int list_offset;
    /// <summary>
    /// Whether the five cells currently match select_serials.
    /// </summary>
    bool is_list_set;
    /// <summary>
    /// The absolute slot the list is filling, or -1 when the multi-pick list has no empty slot.
    /// </summary>
    int select_pos;
    bool is_equip_chassis;
    int get_metal_num;
    /// <summary>
    /// UNIT_VALUE for each filled slot, before the cost rate.
    /// </summary>
    int select_value;
    int saved_value;
    /// <summary>
    /// The cost percentage, refreshed at the start of every update.
    /// </summary>
    int cost_rate;
    /// <summary>
    /// The mode that DIALOG_03 returns to when it closes.
    /// </summary>
    int return_mode;
    int mode;

    /// <summary>
    /// WAIT_API and RELEASE have no handler in update; RELEASE is the state is_end looks for.
    /// </summary>
    private enum eMODE
    {
        TOP,
        SELECT_S,
        SELECT_M,
        SORT,
        EXTRACT,
        DIALOG_01,
        DIALOG_02,
        DIALOG_03,
        DIALOG_04,
        WAIT_API,
        RELEASE,
    };

    /// <summary>
    /// Touch ids of the screen's buttons; the ones shared with the other garage screens keep their
    /// BTN_ID numbers.
    /// </summary>
    private enum eButton
    {
        SORT        = (int)BTN_ID.LIST12,
        SETUMEI     = (int)BTN_ID.KURUMA03,     // 詳細開く
        ON_KAISETU  = (int)BTN_ID.KURUMA28,     // 解説切り替え
        STATUS_ON   = (int)BTN_ID.KURUMA29,     // 詳細閉じる
        ICON_LEFT   = (int)BTN_ID.KURUMA01,
        ICON_RIGHT  = (int)BTN_ID.KURUMA02,
        /// <summary>
        /// This screen's own ids start at 700 and the following members count up from there, so
        /// reordering them changes their ids.
        /// </summary>
        SETUBI      = 700,
        ALL_HIGHLIGHT,
        ALL_OFF,
        RAREMETAL_ALL_OFF,
        EXECUTABLE,
        ITEM_COVER_1,
        ITEM_COVER_2,
        ITEM_COVER_3,
        ITEM_COVER_4,
        ITEM_COVER_5,
        ITEM_COVER_6,
        ITEM_COVER_7,
        ITEM_COVER_8,
        ITEM_COVER_9,
        ITEM_COVER_10,
        ITEM_COVER_1_HIGHLIGHT,
        ITEM_COVER_2_HIGHLIGHT,
        ITEM_COVER_3_HIGHLIGHT,
        ITEM_COVER_4_HIGHLIGHT,
        ITEM_COVER_5_HIGHLIGHT,
        ITEM_COVER_6_HIGHLIGHT,
        ITEM_COVER_7_HIGHLIGHT,
        ITEM_COVER_8_HIGHLIGHT,
        ITEM_COVER_9_HIGHLIGHT,
        ITEM_COVER_10_HIGHLIGHT,
        PARTS_COVER_1,
        PARTS_COVER_2,
        PARTS_COVER_3,
        PARTS_COVER_4,
        PARTS_COVER_5,
    }
}
