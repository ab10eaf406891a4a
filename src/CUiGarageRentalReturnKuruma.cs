/*
 * Combines the left tank status panel, the right parts list and a parts info popup for the return
 * flow's vehicle screen. Each update watches the list selection. When the selection changes, it
 * looks up the selected part's serial in the equipment of tank 100 and passes it to the popup and
 * the status panel. Three buttons open the popup, close it and toggle its explanation.
 */
using UnityEngine;

public class CUiGarageRentalReturnKuruma
{
	private enum eMODE
	{
		NORMAL,
		RELEASE
	}

	private CUiGarageFriendCheckTankL m_kuruma_l;

	private CUiGarageRentalReturnKurumaR m_kuruma_r;

	private CUiGarageKurumaEquipInfo m_kuruma_info;

	/// <summary>
	/// -1 until the list first reports a selection, so the first valid id always triggers a
	/// refresh.
	/// </summary>
	private int m_select;

	private int m_seq = 0;

	public void initialize(LAYER a = LAYER.UI)
	{
		m_kuruma_l = new CUiGarageFriendCheckTankL();
		m_kuruma_l.initialize();
		m_kuruma_l.set_tank_type_henkyaku();
		m_kuruma_l.set_layer(a);
		m_kuruma_r = new CUiGarageRentalReturnKurumaR();
		m_kuruma_r.initialize();
		m_kuruma_r.set_layer(a);
		m_kuruma_r.set_enable_scroll_button(false);
		m_kuruma_info = new CUiGarageKurumaEquipInfo();
		m_kuruma_info.initialize(LAYER.USER_2);
		m_select = -1;
		m_seq = 0;
	}

	public void release()
	{
		if (m_kuruma_l != null)
		{
			m_kuruma_l.release();
			m_kuruma_l = null;
		}
		if (m_kuruma_r != null)
		{
			m_kuruma_r.release();
			m_kuruma_r = null;
		}
		if (m_kuruma_info != null)
		{
			m_kuruma_info.release();
			m_kuruma_info = null;
		}
	}

	public void update()
	{
		switch (m_seq)
		{
		case 0:
			update_normal();
			break;
		}
	}

	private void update_normal()
	{
		// Refreshes only when the list has a selection that differs from the last one handled; for
		// example, ids -1, 3, 3, 5 refresh on 3 and on 5.
		if (m_kuruma_r.get_select_id() >= 0 && m_select != m_kuruma_r.get_select_id())
		{
			m_select = m_kuruma_r.get_select_id();
			int select = m_select;
			int parts_index = m_kuruma_r.get_select_parts(select);
			valnetor.GDTank tank = new valnetor.GDTank(100);
			// The row's sub id is used directly as the index into the tank's soubi array; soubi[0]
			// is also passed for the equip status.
			int serial = tank.gd_tank.soubi[parts_index];
			m_kuruma_info.set_parts_info_serial(serial);
			m_kuruma_l.set_status_under(serial);
			m_kuruma_l.set_status_type_equip(parts_index, tank.gd_tank.soubi[0]);
		}
		switch (InputManager.GetTouchBtnId())
		{
		case 240:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kuruma_info.info_visible(true);
				m_kuruma_l.set_enable_btn_on(false);
				// Without a selection the popup opens with no new part info set.
				if (m_select >= 0)
				{
					int select_parts = m_kuruma_r.get_select_parts(m_select);
					int select_serial = new valnetor.GDTank(100).gd_tank.soubi[select_parts];
					m_kuruma_info.set_parts_info_serial(select_serial);
					// The arrow buttons are disabled only when the selected slot holds a part.
					if (select_serial != 0)
					{
						m_kuruma_l.set_arrow_touch_enabled(false);
					}
				}
			}
			break;
		case 321:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kuruma_info.info_visible(false);
				m_kuruma_l.set_enable_btn_on(true);
			}
			break;
		case 320:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kuruma_info.kaisetu_viible_switch();
			}
			break;
		}
	}

	public void set_visible(bool a)
	{
		m_kuruma_l.set_visible(a);
		m_kuruma_r.set_visible(a);
	}

	public void set_enable_touch(bool a)
	{
		m_kuruma_l.set_enable_touch(a);
		m_kuruma_r.set_enable_touch(a);
	}

	public bool is_end()
	{
		if (m_seq == 1)
		{
			return true;
		}
		return false;
	}
}
