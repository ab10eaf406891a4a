/*
 * Runs the garage team section as a state machine that holds one sub-screen at a time. It opens on
 * the team menu. When the menu ends, the chosen entry releases the menu and creates either the
 * user-team selector or one of three rental screens. When that screen finishes, a new menu is
 * built and the step goes back to MENU. The owner calls initialize before update, calls update
 * every frame, polls is_end and is_return, and calls release to free whatever screen is still
 * held.
 */
using UnityEngine;

// ガレージのチーム
public class CUiGarageTeam
{
	// Private
	private CUiGarageTeamMenu m_team_menu;
	private CUiGarageTeamSelect m_team_select;
	private CUiGarageRentalEntry m_rental_entry;
	private CUiGarageRentalRental m_rental_rental;
	private CUiGarageRentalReturn m_rental_return;

	/// <summary>
	/// Holds an eMODE value as an int, and update dispatches on it. RELEASE and RETURN have no case
	/// in update, so once either is reached nothing more happens until the owner acts on is_end or
	/// is_return.
	/// </summary>
	private int m_step;

	private enum eMODE
	{
		MENU,
		TEAM,

		RT_ENTRY,
		RT_RENTAL,
		RT_RETURN,

		RELEASE,
		RETURN
	};

	public CUiGarageTeam ()
	{
	}

	public void initialize()
	{
		m_team_menu = new CUiGarageTeamMenu();
		m_team_menu.initialize();

		m_step = (int)eMODE.MENU;
	}

	public void release()
	{
		// Each sub-screen is null-checked because only the one for the current step exists; the
		// others were released and nulled when the step left them.
		if (m_team_menu != null)
		{
			m_team_menu.release();
			m_team_menu = null;
		}
		if (m_team_select != null)
		{
			m_team_select.release();
			m_team_select = null;
		}
		if (m_rental_entry != null)
		{
			// レンタル会社エントリーメニュー
			m_rental_entry.release();
			m_rental_entry = null;
		}
		if (m_rental_rental != null)
		{
			// レンタル情報画面
			m_rental_rental.release();
			m_rental_rental = null;
		}
		if (m_rental_return != null)
		{
			// レンタル会社の解約
			m_rental_return.release();
			m_rental_return = null;
		}
	}

	public void update()
	{
		switch(m_step)
		{
			case (int)eMODE.MENU:		UpdateMenu();			break;
			case (int)eMODE.TEAM:		UpdateTeam();			break;

			case (int)eMODE.RT_ENTRY:	UpdateRentalEntry();	break;
			case (int)eMODE.RT_RENTAL:	UpdateRentalRental();	break;
			case (int)eMODE.RT_RETURN:	UpdateRentalReturn();	break;
		}
	}

	private void UpdateMenu()
	{
		m_team_menu.update();
		if(m_team_menu.is_end())
		{
			// The menu maps its pressed slot through its visible list, so 0 to 3 here are function
			// indices; with its current order, slot 2 yields 2.
			int sn = m_team_menu.get_cursor();
			if(sn == 0)
			{
				m_team_menu.release();
				m_team_menu = null;
				// [ユーザーチーム]
				m_team_select = new CUiGarageTeamSelect();
				m_team_select.initialize(false);

				m_step = (int)eMODE.TEAM;
				return;
			}
			else if(sn == 1)
			{
				m_team_menu.release();
				m_team_menu = null;
				// [レンタルチーム]
				m_rental_entry = new CUiGarageRentalEntry();
				m_rental_entry.initialize();

				m_step = (int)eMODE.RT_ENTRY;
				return;
			}
			else if(sn == 2)
			{
				m_team_menu.release();
				m_team_menu = null;
				// [レンタル状態確認]
				m_rental_rental = new CUiGarageRentalRental();
				m_rental_rental.initialize();

				m_step = (int)eMODE.RT_RENTAL;
				return;
			}
			else if(sn == 3)
			{
				m_team_menu.release();
				m_team_menu = null;
				// [レンタル解約]
				m_rental_return = new CUiGarageRentalReturn();
				m_rental_return.initialize(0, LAYER.UI);

				m_step = (int)eMODE.RT_RETURN;
				return;
			}
		}
		// This is checked even in frames where the menu has not ended. A return press sets RETURN
		// and leaves the menu alive for the owner's release.
		if(CUiGarage.is_press_return() == true)
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

			m_step = (int)eMODE.RETURN;
		}
	}

	private void UpdateTeam()
	{
		m_team_select.update();
		// Only is_return is watched, and it leads back to a newly built menu rather than out of
		// the section.
		if(m_team_select.is_return() == true)
		{
			m_team_select.release();
			m_team_select = null;
			m_team_menu = new CUiGarageTeamMenu();
			m_team_menu.initialize();

			m_step = (int)eMODE.MENU;
		}
	}

	private void UpdateRentalEntry()
	{
		m_rental_entry.update();
		if(m_rental_entry.is_end() == true)
		{
			m_rental_entry.release();
			m_rental_entry = null;
			m_team_menu = new CUiGarageTeamMenu();
			m_team_menu.initialize();

			m_step = (int)eMODE.MENU;
		}
	}

	private void UpdateRentalRental()
	{
		m_rental_rental.update();
		if(m_rental_rental.is_end() == true)
		{
			m_rental_rental.release();
			m_rental_rental = null;
			m_team_menu = new CUiGarageTeamMenu();
			m_team_menu.initialize();

			m_step = (int)eMODE.MENU;
		}
	}

	private void UpdateRentalReturn()
	{
		m_rental_return.update();
		// Either of the two signals ends this screen, and both lead back to a new menu.
		if( (m_rental_return.is_end() == true)
		 || (m_rental_return.is_return() == true)
		)
		{
			m_rental_return.release();
			m_rental_return = null;
			m_team_menu = new CUiGarageTeamMenu();
			m_team_menu.initialize();

			m_step = (int)eMODE.MENU;
			return;
		}
	}

	public bool is_end()
	{
		if(m_step == (int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}

	public bool is_return()
	{
		if(m_step == (int)eMODE.RETURN)
		{
			return true;
		}
		return false;
	}
}
