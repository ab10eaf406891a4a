
/// <summary>
/// ガレージUI(街).
/// </summary>
public class CUiGarageTown
{
	/// <summary>
	/// Names the sub-screen now running. RELEASE is the end state read by is_end and has no update
	/// of its own.
	/// </summary>
	private enum eMODE
	{
		MENU,
		SHOP,
		CUSTOM,
		RENTAL,
		CHALLENGE,
		EXTEND,
        RELEASE,
	};

	/// <summary>
	/// The town menu and the sub-screens are swapped, not stacked. Each transition releases one
	/// before creating the next, so normally only one of these fields is non-null.
	/// </summary>
	private CUiGarageTownMenu m_garage_menu;
    private CUiGarageShop m_garage_shop;
    private CUiGarageCustom m_garage_custom;
    private CUiGarageRental m_garage_rental;
    private CUiGarageChallenge m_garage_challenge;
    private CUiGarageExtend m_garage_extend;
	private int m_mode;

	//! 初期化.
	public void initialize()
	{
		m_garage_menu = new CUiGarageTownMenu();
		m_garage_menu.initialize();
		CUiGarage.reset_system_message();
		m_mode = (int)eMODE.MENU;
	}

	//! 開放.
	public void release()
	{
		// Frees whatever is still alive. Leaving with the return button keeps m_garage_menu, so it
		// is freed here.
		if( m_garage_menu != null )
		{
			m_garage_menu.release();
			m_garage_menu = null;
		}
		if( m_garage_shop != null )
		{
			m_garage_shop.release();
			m_garage_shop = null;
		}
		if( m_garage_custom != null )
		{
			m_garage_custom.release();
			m_garage_custom = null;
		}
		if( m_garage_rental != null )
		{
			m_garage_rental.release();
			m_garage_rental = null;
		}
		if( m_garage_challenge != null )
		{
			m_garage_challenge.release();
			m_garage_challenge = null;
		}
		if( m_garage_extend != null )
		{
			m_garage_extend.release();
			m_garage_extend = null;
		}
	}

	//! 更新.
	public void update()
	{
		switch( m_mode )
		{
		case (int)eMODE.MENU:		update_menu();		break;
		case (int)eMODE.SHOP:		update_shop();		break;
		case (int)eMODE.CUSTOM:		update_custom();	break;
		case (int)eMODE.RENTAL:		update_rental();	break;
		case (int)eMODE.CHALLENGE:	update_challenge();	break;
		case (int)eMODE.EXTEND:		update_extend();	break;
		}
	}

	// ステップ.
	private void update_menu()
	{
		// Only is_end and get_cursor are read; the menu's own update is not called here, unlike
		// the sub-screens, and the menu registers itself with CUiManager in its initialize.
		if( m_garage_menu.is_end() )
		{
			// get_cursor yields an eFILE_NAME value; picking the hunt button gives HUNT, which
			// leads to CUiGarageChallenge.
			int cursor = m_garage_menu.get_cursor();
			if( cursor == (int)CUiGarageTownMenu.eFILE_NAME.SHOP )
			{
				m_garage_menu.release();
				m_garage_menu = null;
				m_garage_shop = new CUiGarageShop();
				m_garage_shop.initialize();
				m_mode = (int)eMODE.SHOP;
				// Shop, custom and facility set Menu.m_tutorial_break, while the hunt branch
				// leaves it unchanged.
				Menu.m_tutorial_break = true;
				return;
			}
			if( cursor == (int)CUiGarageTownMenu.eFILE_NAME.KAIZO )
			{
				m_garage_menu.release();
				m_garage_menu = null;
				m_garage_custom = new CUiGarageCustom();
				m_garage_custom.initialize();
				m_mode = (int)eMODE.CUSTOM;
				Menu.m_tutorial_break = true;
				return;
			}
			if( cursor == (int)CUiGarageTownMenu.eFILE_NAME.HUNT )
			{
				m_garage_menu.release();
				m_garage_menu = null;
				m_garage_challenge = new CUiGarageChallenge();
				m_garage_challenge.initialize();
				m_mode = (int)eMODE.CHALLENGE;
				return;
			}
			if( cursor == (int)CUiGarageTownMenu.eFILE_NAME.FACILITY )
			{
				m_garage_menu.release();
				m_garage_menu = null;
				m_garage_extend = new CUiGarageExtend();
				m_garage_extend.initialize();
				m_mode = (int)eMODE.EXTEND;
				Menu.m_tutorial_break = true;
				return;
			}
		}

		// サムネで戻る.
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_mode = (int)eMODE.RELEASE;
		}
	}
	private void update_shop()
	{
		// Each sub-screen branch has this shape: step it, and when it ends, release it and build a
		// fresh town menu. Button states and the hunt mark are then recomputed on return.
		m_garage_shop.update();
		if( m_garage_shop.is_end() )
		{
			m_garage_shop.release();
			m_garage_shop = null;
			m_garage_menu = new CUiGarageTownMenu();
			m_garage_menu.initialize();
			m_mode = (int)eMODE.MENU;
		}
	}
	private void update_custom()
	{
		m_garage_custom.update();
		if( m_garage_custom.is_end() )
		{
			m_garage_custom.release();
			m_garage_custom = null;
			m_garage_menu = new CUiGarageTownMenu();
			m_garage_menu.initialize();
			m_mode = (int)eMODE.MENU;
		}
	}
	private void update_rental()
	{
		m_garage_rental.update();
		if( m_garage_rental.is_end() )
		{
			m_garage_rental.release();
			m_garage_rental = null;
			m_garage_menu = new CUiGarageTownMenu();
			m_garage_menu.initialize();
			m_mode = (int)eMODE.MENU;
		}
	}
	private void update_challenge()
	{
		m_garage_challenge.update();
		if( m_garage_challenge.is_end() )
		{
			m_garage_challenge.release();
			m_garage_challenge = null;
			m_garage_menu = new CUiGarageTownMenu();
			m_garage_menu.initialize();
			m_mode = (int)eMODE.MENU;
		}
	}
	private void update_extend()
	{
		m_garage_extend.update();
		if( m_garage_extend.is_end() )
		{
			m_garage_extend.release();
			m_garage_extend = null;
			m_garage_menu = new CUiGarageTownMenu();
			m_garage_menu.initialize();
			m_mode = (int)eMODE.MENU;
		}
	}

	/// <summary>
	/// 終了してるかどうか.
	/// </summary>
	public bool is_end()
	{
		if( m_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		return( false );
	}
}
