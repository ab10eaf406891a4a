/*
 * Switches the garage rental screen between a menu and three sub-screens, keeping only one of them
 * alive at a time. When the menu finishes, its cursor picks the sub-screen: 0 opens rental, 1
 * opens return and 2 opens slot entry. When a sub-screen ends, it is released and a fresh menu is
 * built. The return button in the menu moves to RELEASE, which is_end() reports.
 */
using UnityEngine;

/// <summary>
/// ■ ガレージの「レンタル」
/// </summary>
public class CUiGarageRental
{
	//---- const定義 ----
	private enum eMODE : int
	{
		MENU = 0,	//メニュー画面
		RENTAL,	//レンタル
		RETURN,	//返却
		ENTRY,	//スロット賃貸
		RELEASE,		//おしまい
	}

	//--------------------------------.
	private CUiGarageRentalMenu m_menu = null;
	private CUiGarageRentalRental m_rental = null;
	private CUiGarageRentalReturn m_return = null;
	private CUiGarageRentalEntry m_entry = null;
	/// <summary>
	/// Only the field for the current mode is non-null, and release() checks all four, so it works
	/// in any mode.
	/// </summary>
	private eMODE m_mode;


	/// ■ コンストラクタ
	public CUiGarageRental()
	{

	}
	
	/// ■ 初期化
	public void initialize()
	{
		m_menu = new CUiGarageRentalMenu();
		m_menu.initialize();
		
		m_mode = eMODE.MENU;
	}
	
	/// ■ 解放
	public void release()
	{
		if( m_menu != null )
		{
			m_menu.release();
			m_menu = null;
		}
		if( m_rental != null )
		{
			m_rental.release();
			m_rental = null;
		}
		if( m_return != null )
		{
			m_return.release();
			m_return = null;
		}
		if( m_entry != null )
		{
			m_entry.release();
			m_entry = null;
		}
	}
	
	/// ■ 更新
	public void update()
	{
		switch(m_mode)
		{
		case eMODE.MENU:
			updateMenu();
			break;
		case eMODE.RENTAL:
			updateRental();
			break;
		case eMODE.RETURN:
			updateReturn();
			break;
		case eMODE.ENTRY:
			updateEntry();
			break;
		default:
			break;
		}
	}
	
	/// ●メニュー画面の更新
	private void updateMenu()
	{
		m_menu.update();
		// A finished menu whose cursor is outside 0 to 2 falls through to the return-button check.
		if(m_menu.is_end())
		{
			int index = m_menu.get_cursor();
			if(index == 0)
			{
				m_menu.release();
				m_menu = null;
				m_rental = new CUiGarageRentalRental();
				m_rental.initialize();
				m_mode = eMODE.RENTAL;
				return;
			}
			else if(index == 1)
			{
				m_menu.release();
				m_menu = null;
				m_return = new CUiGarageRentalReturn();
				m_return.initialize(0, LAYER.UI);
				m_mode = eMODE.RETURN;
				return;
			}
			else if(index == 2)
			{
				m_menu.release();
				m_menu = null;
				m_entry = new CUiGarageRentalEntry();
				m_entry.initialize();
				m_mode = eMODE.ENTRY;
				return;
			}
		}
		
		//閉じるボタン押したら終了
		if (CUiGarage.is_press_return())
		{
			// The menu stays alive in RELEASE. update() does nothing in that mode, and release()
			// frees the menu.
			m_mode = eMODE.RELEASE;
		}
	}
	
	/// ●レンタルの更新
	private void updateRental()
	{
		m_rental.update();
		if(m_rental.is_end())
		{
			m_rental.release();
			m_rental=null;
			m_menu = new CUiGarageRentalMenu();
			m_menu.initialize();
			m_mode = eMODE.MENU;
		}
	}
	
	/// ■ リターンの更新
	private void updateReturn()
	{
		m_return.update();
		// Either is_return or is_end sends the user back to a fresh menu; is_return is checked
		// first.
		if(m_return.is_return())
		{
			m_return.release();
			m_return=null;
			m_menu = new CUiGarageRentalMenu();
			m_menu.initialize();
			m_mode = eMODE.MENU;
			return;
		}
		
		if(m_return.is_end())
		{
			m_return.release();
			m_return=null;
			m_menu = new CUiGarageRentalMenu();
			m_menu.initialize();
			m_mode = eMODE.MENU;
		}
	}

	/// ■ 貸し出しスロットの更新
	private void updateEntry()
	{
		m_entry.update();
		if(m_entry.is_end())
		{
			m_entry.release();
			m_entry=null;
			m_menu = new CUiGarageRentalMenu();
			m_menu.initialize();
			m_mode = eMODE.MENU;
		}
	}

	/// ■ メニュー画面は終了したか
	public bool is_end()
	{
		if (m_mode==eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
	
}
