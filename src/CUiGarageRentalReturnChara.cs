/*
 * Pairs the character window and the character detail panel for the return flow's character
 * screen, setting both up on one layer and forwarding visibility and touch changes to both.
 */
using UnityEngine;

public class CUiGarageRentalReturnChara
{
	private enum eMODE
	{
		NORMAL,
		RELEASE
	}

	private CUiGarageRentalReturnCharaW m_chara_w;

	private CUiGarageFriendCheckCharaD m_chara_d;

	private int m_seq = 0;

	public void initialize(LAYER a_layer = LAYER.UI)
	{
		m_chara_w = new CUiGarageRentalReturnCharaW();
		m_chara_w.initialize();
		m_chara_w.set_layer(a_layer);
		// The window keeps this arrow flag and applies it once its objects are created.
		m_chara_w.set_visible_arrow(false);
		m_chara_d = new CUiGarageFriendCheckCharaD();
		m_chara_d.initialize();
		m_chara_d.set_chara_type_henkyaku();
		m_chara_d.set_layer(a_layer);
		m_seq = 0;
	}

	public void release()
	{
		if (m_chara_w != null)
		{
			m_chara_w.release();
			m_chara_w = null;
		}
		if (m_chara_d != null)
		{
			m_chara_d.release();
			m_chara_d = null;
		}
	}

	public void update()
	{
		// m_seq is only ever set to 0 here, so is_end stays false and each update calls the empty
		// update_normal.
		switch (m_seq)
		{
		case 0:
			update_normal();
			break;
		}
	}

	private void update_normal()
	{
	}

	public void set_visible(bool a)
	{
		m_chara_w.set_visible(a);
		m_chara_d.set_visible(a);
	}

	public void set_enable_touch(bool a)
	{
		m_chara_w.set_enable_touch(a);
		m_chara_d.set_enable_touch(a);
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
