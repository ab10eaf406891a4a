/// <summary>
/// Vehicle view for rental offers. It shows the tank, a parts list and a parts info panel. Flicks
/// or arrows step through UserWork.RentalSearchFriends, and select_rental_tank returns the offer currently shown.
/// </summary>
public class CUiGarageRentalRentalKuruma
{
	private enum eMODE
	{
		NORMAL,
		RELEASE
	}

	/// <summary>
	/// m_tankR is the parts list whose selected row drives m_tankInfo, and m_tankL shows the tank
	/// and takes flicks and arrows.
	/// </summary>
	private CUiGarageFriendCheckTankL m_tankL;

	private CUiGarageRentalRentalKurumaR m_tankR;

	private CUiGarageKurumaEquipD m_tankD;

	private CUiGarageKurumaEquipInfo m_tankInfo;

	/// <summary>
	/// Last parts row handled, or -1 for none; it is reset on every offer change so the next row
	/// selection is read again.
	/// </summary>
	private int m_tank_select_parts;

	/// <summary>
	/// True while the parts info panel is open, from button 240 until 321.
	/// </summary>
	private bool m_parts_select;

	/// <summary>
	/// Gates flick scrolling; it is false while the info panel shows a part that is not empty.
	/// </summary>
	private bool m_is_touch_enable;

	/// <summary>
	/// Index into UserWork.RentalSearchFriends; flicks change it and re_create_scroll wraps it.
	/// </summary>
	private int m_select_tank;

	private int m_mode;

	public int select_rental_tank
	{
		get
		{
			return m_select_tank;
		}
	}

	/// <summary>
	/// Callers in this document set the preview for entry _CardOrder before calling this, and the
	/// panels are built for that index.
	/// </summary>
	public void initialize(int _CardOrder)
	{
		m_tankL = new CUiGarageFriendCheckTankL();
		m_tankL.initialize();
		m_tankL.set_kuruma(_CardOrder, 0);
		m_tankL.set_tank_type_rental();
		m_tankR = new CUiGarageRentalRentalKurumaR();
		m_tankR.initialize();
		m_tankR.set_enable_scroll_button(false);
		m_tankD = new CUiGarageKurumaEquipD();
		m_tankD.initialize();
		m_tankD.set_kuruma_status(110);
		m_tankInfo = new CUiGarageKurumaEquipInfo();
		m_tankInfo.initialize(LAYER.USER_2);
		m_select_tank = _CardOrder;
		m_tank_select_parts = -1;
		m_parts_select = false;
		m_is_touch_enable = true;
		m_mode = 0;
	}

	public void release()
	{
		if (m_tankL != null)
		{
			m_tankL.release();
			m_tankL = null;
		}
		if (m_tankR != null)
		{
			m_tankR.release();
			m_tankR = null;
		}
		if (m_tankD != null)
		{
			m_tankD.release();
			m_tankD = null;
		}
		if (m_tankInfo != null)
		{
			m_tankInfo.release();
			m_tankInfo = null;
		}
	}

	public void update()
	{
		int mode = m_mode;
		if (mode != 0)
		{
		}
		else
		{
			update_normal();
		}
	}

	private void update_normal()
	{
		// Acts only when the scroll has a selection that differs from the last one handled, so the
		// info panel is not refreshed every frame.
		if (m_tankR.get_select_id() >= 0 && m_tank_select_parts != m_tankR.get_select_id())
		{
			m_tank_select_parts = m_tankR.get_select_id();
			// The row's sub id is an equipment slot, and the serial in that slot of GDTank(110)
			// feeds the info and status panels; serial 0 is an empty slot.
			int num = m_tankR.get_select_parts(m_tank_select_parts);
			valnetor.GDTank tank_data = new valnetor.GDTank(110);
			int num2 = tank_data.gd_tank.soubi[num];
			m_tankInfo.set_parts_info_serial(num2);
			// While the info panel is open, scrolling to another offer is allowed only on an empty
			// slot.
			if (m_parts_select)
			{
				if (num2 == 0)
				{
					m_is_touch_enable = true;
					m_tankL.set_is_touch(true);
					m_tankL.set_arrow_touch_enabled(true);
				}
				else
				{
					m_is_touch_enable = false;
					m_tankL.set_is_touch(false);
					m_tankL.set_arrow_touch_enabled(false);
				}
			}
			m_tankL.set_status_under(num2);
			m_tankL.set_status_type_equip(num, tank_data.gd_tank.soubi[0]);
		}
		// Arrow buttons 238 and 239 act as left and right flicks. A real flick counts only when no
		// arrow was pressed, touch is enabled, the full tank view is closed, and the slide started
		// inside TANK_VIEW_RECT.
		InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;
		switch (InputManager.GetTouchBtnId(false))
		{
		case 240:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_tankInfo.info_visible(true);
				m_tankL.set_enable_btn_on(false);
				if (m_tank_select_parts >= 0)
				{
					int num3 = m_tankR.get_select_parts(m_tank_select_parts);
					int num4 = new valnetor.GDTank(110).gd_tank.soubi[num3];
					m_tankInfo.set_parts_info_serial(num4);
					if (num4 != 0)
					{
						m_is_touch_enable = false;
						m_tankL.set_is_touch(false);
						m_tankL.set_arrow_touch_enabled(false);
					}
				}
				m_parts_select = true;
			}
			break;
		case 321:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_tankInfo.info_visible(false);
				m_tankL.set_enable_btn_on(true);
				m_is_touch_enable = true;
				m_tankL.set_is_touch(true);
				m_tankL.set_arrow_touch_enabled(true);
				m_parts_select = false;
			}
			break;
		case 320:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_tankInfo.kaisetu_viible_switch();
			}
			break;
		case 238:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.LEFT;
			}
			break;
		case 239:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.RIGHT;
			}
			break;
		}
		if (m_is_touch_enable && flick == InputManager.FLICK_INPUT.NONE && !m_tankL.is_open_full_tank() && CUiGarageKurumaEquipL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
		{
			flick = InputManager.GetFlick();
			if (flick == InputManager.FLICK_INPUT.LEFT || flick == InputManager.FLICK_INPUT.RIGHT)
			{
				SoundManager.RawPlaySE((SPKG_L)224);
			}
		}
		if (flick == InputManager.FLICK_INPUT.LEFT || flick == InputManager.FLICK_INPUT.RIGHT)
		{
			// A right flick moves to the previous offer and a left flick to the next; with 3
			// offers at index 0, a right flick gives -1, which re_create_scroll wraps to 2.
			if (flick == InputManager.FLICK_INPUT.RIGHT)
			{
				m_select_tank--;
			}
			else
			{
				m_select_tank++;
			}
			m_tank_select_parts = -1;
			int arrow = ((flick == InputManager.FLICK_INPUT.RIGHT) ? 2 : 1);
			re_create_scroll(arrow);
		}
	}

	public void set_visible(bool _view)
	{
		m_tankL.set_visible(_view);
		m_tankR.set_visible(_view);
		m_tankD.set_visible(_view);
	}

	public void set_enable_touch(bool _touch)
	{
		m_tankL.set_enable_touch(_touch);
		m_tankR.set_enable_touch(_touch);
		m_tankD.set_enable_touch(_touch);
	}

	/// <summary>
	/// Wraps m_select_tank within UserWork.RentalSearchFriends, then rebuilds all three panels for that entry.
	/// _arrow is 2 for a right flick and 1 for a left flick.
	/// </summary>
	private void re_create_scroll(int _arrow)
	{
		// Wraps the index: -1 becomes the last entry and Length becomes 0, then the preview is set
		// before the panels read it.
		int num = UserWork.RentalSearchFriends.Length;
		if (m_select_tank < 0)
		{
			m_select_tank = num - 1;
		}
		if (m_select_tank >= num)
		{
			m_select_tank = 0;
		}
		UserWork.SetPreview(UserWork.RentalSearchFriends[m_select_tank].another_rental);
		m_tankL.set_kuruma(m_select_tank, _arrow);
		m_tankR.re_create_scroll();
		m_tankD.set_kuruma_status(110);
	}

	/// <summary>
	/// Sets m_select_tank to _CardOrder, so select_rental_tank returns the offer shown.
	/// </summary>
	public void set_rental(int _CardOrder)
	{
		m_select_tank = _CardOrder;
		m_tankL.set_kuruma(_CardOrder, 0);
		m_tankR.re_create_scroll();
		m_tankD.set_kuruma_status(110);
		m_tank_select_parts = -1;
	}

	public bool is_end()
	{
		if (m_mode == 1)
		{
			return true;
		}
		return false;
	}
}
