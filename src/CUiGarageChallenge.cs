/// <summary>
/// Runs the challenge screen as a state machine that holds at most one sub-screen at a time: the
/// menu, hunt, data or record view. The owner calls update each frame, and it dispatches on m_mode.
/// When the menu ends, its cursor picks the sub-screen that replaces it, and when a sub-screen
/// ends, a fresh menu is built in its place. Return on the menu moves to RELEASE, which is_end
/// reports.
/// </summary>
public class CUiGarageChallenge
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eMODE
	{
		MENU=0,
		HUNT,
		DATA,
		RECORD,
		RELEASE
	};
	
	private CUiGarageChallengeMenu	m_menu			= null;
	private CUiGarageChallengeHunt	m_hunt			= null;
	private CUiGarageChallengeData	m_data			= null;
	private CUiGarageChallengeRecord	m_record		= null;
	
	/// <summary>
	/// Starts at MENU, and initialize sets it again. In RELEASE no case of update matches, so
	/// nothing runs until the owner calls release.
	/// </summary>
	private int						m_mode			= (int)eMODE.MENU;
	
	
	public CUiGarageChallenge()
	{

	}

	public void initialize()
	{
		m_menu = new CUiGarageChallengeMenu();
		m_menu.initialize();
		
		m_mode = (int)eMODE.MENU;
	}

	public void release()
	{
		if( m_menu != null )
		{
			m_menu.release();
			m_menu = null;
		}
		if( m_hunt != null )
		{
			m_hunt.release();
			m_hunt = null;
		}
		if( m_data != null )
		{
			m_data.release();
			m_data = null;
		}
		if( m_record != null )
		{
			m_record.release();
			m_record = null;
		}
	}

	public void update()
	{
		switch( m_mode )
		{
			//メニュー選択中
			case (int)eMODE.MENU:
				update_menu();
				break;

			//ハントタイムズ
			case (int)eMODE.HUNT:
				update_hunt();
				break;

			//アイテム図鑑
			case (int)eMODE.DATA:
				update_data();
				break;

			//タワー記録
			case (int)eMODE.RECORD:
				update_record();
				break;
		}
	}

	private void update_menu()
	{
		m_menu.update();
		
		if( m_menu.is_end() )
		{
			// Cursor 0, 1 and 2 open hunt, data and record, and any other value leaves the menu
			// up. Each branch releases the menu before building its screen and returns, so the
			// return check below is skipped on a switching frame.
			int cursol = m_menu.get_cursor();
			
			if( cursol == 0 )
			{
				m_menu.release(); m_menu = null;
				
				m_hunt = new CUiGarageChallengeHunt();
				m_hunt.initialize();
				
				m_mode = (int)eMODE.HUNT;
				return;
			}
			else if( cursol == 1 )
			{
				m_menu.release(); m_menu = null;
				
				m_data = new CUiGarageChallengeData();
				m_data.initialize();
				
				m_mode = (int)eMODE.DATA;
				return;
			}
			else if( cursol == 2 )
			{
				m_menu.release(); m_menu = null;
				
				m_record = new CUiGarageChallengeRecord();
				m_record.initialize(-1);
				
				m_mode = (int)eMODE.RECORD;
				return;
			}
		}

		// This check is also reached when the menu has ended with an unmatched cursor. The menu
		// object then stays alive until release.
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			
			m_mode = (int)eMODE.RELEASE;
		}
	}

	private void update_hunt()
	{
		m_hunt.update();

		if( m_hunt.is_end() )
		{
			m_hunt.release(); m_hunt = null;

			m_menu = new CUiGarageChallengeMenu();
			m_menu.initialize();

			m_mode = (int)eMODE.MENU;
		}
	}

	private void update_data()
	{
		m_data.update();

		if( m_data.is_end() )
		{
			m_data.release(); m_data = null;

			m_menu = new CUiGarageChallengeMenu();
			m_menu.initialize();

			m_mode = (int)eMODE.MENU;
		}
	}

	private void update_record()
	{
		m_record.update();

		if( m_record.is_end() )
		{
			m_record.release(); m_record = null;

			m_menu = new CUiGarageChallengeMenu();
			m_menu.initialize();

			m_mode = (int)eMODE.MENU;
		}
	}
	
	public bool is_end()
	{
		if( m_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		return false;
	}
}
