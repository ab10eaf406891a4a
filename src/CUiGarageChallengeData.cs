/// <summary>
/// Switches between three encyclopedia pages (parts, characters and monsters) under one tab strip.
/// initialize builds the tab strip and the parts page. Each frame, update runs the current page and
/// then reads the touched button id. A released touch on another page's tab releases the current
/// page and builds the chosen one, so only one page object exists at a time, while m_tab lives
/// until release. Return on any page sets RELEASE for is_end.
/// </summary>
public class CUiGarageChallengeData
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eMODE
	{
		PARTS=0,
		CHARA,
		MONSTER,
		RELEASE
	};

	private CUiGarageChallengeDataTab		m_tab			= null;
	private CUiGarageChallengeDataParts		m_parts			= null;
	private CUiGarageChallengeDataChara		m_chara			= null;
	private CUiGarageChallengeDataMonster	m_monster		= null;

	private int								m_mode			= (int)eMODE.PARTS;
	
	
	public CUiGarageChallengeData()
	{
	    
	}
	
	public void initialize()
	{
		m_tab = new CUiGarageChallengeDataTab();
		m_tab.initialize();
        
        m_parts = new CUiGarageChallengeDataParts();
		m_parts.initialize();

		m_mode = (int)eMODE.PARTS;
	}

	public void release()
	{
		if( m_tab != null )
		{
			m_tab.release();
			m_tab = null;
		}
		if( m_parts != null )
		{
			m_parts.release();
			m_parts = null;
		}
		if( m_chara != null )
		{
			m_chara.release();
			m_chara = null;
		}
		if( m_monster != null )
		{
			m_monster.release();
			m_monster = null;
		}
	}
	
	public void update()
	{
		switch( m_mode )
		{
			case (int)eMODE.PARTS:
				update_parts();
				break;

			case (int)eMODE.CHARA:
				update_chara();
				break;

			case (int)eMODE.MONSTER:
				update_monster();
				break;
		}
	}

	private void update_parts()
	{
		m_parts.update();
		
		// Button id 0 is ignored. A page switch needs IsRelease(true) on the same frame, so a tab
		// that is still held does nothing until the touch ends.
		switch( InputManager.GetTouchBtnId(false) )
		{
		case 0:			break;
			
		case 454:		//タブ：キャラリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				// The current page is released and nulled before the next is created, so two pages
				// never exist together.
				m_parts.release(); m_parts = null;
				m_chara = new CUiGarageChallengeDataChara();
				m_chara.initialize();
				
				m_mode = (int)eMODE.CHARA;
			}
			break;
			
		case 455:		//タブ：モンスターリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				m_parts.release(); m_parts = null;
				m_monster = new CUiGarageChallengeDataMonster();
				m_monster.initialize();
				
				m_mode = (int)eMODE.MONSTER;
			}
			break;
		}

		// This check runs after the tab check. If both fire on one frame, the mode ends as RELEASE
		// while m_chara or m_monster already holds the new page, and release frees it.
		if( CUiGarage.is_press_return() )
		{
			m_mode = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// Mirrors update_parts: tab 456 leads back to parts and tab 455 leads to monsters, each with
	/// the same release-then-create order.
	/// </summary>
	private void update_chara()
	{
		m_chara.update();
		
		switch( InputManager.GetTouchBtnId(false) )
		{
		case 0:			break;
			
		case 456:		//タブ：パーツリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				m_chara.release(); m_chara = null;
				m_parts = new CUiGarageChallengeDataParts();
				m_parts.initialize();
				
				m_mode = (int)eMODE.PARTS;
			}
			break;
			
		case 455:		//タブ：モンスターリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				m_chara.release();
				m_chara = null;
				m_monster = new CUiGarageChallengeDataMonster();
				m_monster.initialize();
				
				m_mode = (int)eMODE.MONSTER;
			}
			break;
		}
		
		if( CUiGarage.is_press_return() )
		{
			m_mode = (int)eMODE.RELEASE;
		}
	}

	private void update_monster()
	{
		m_monster.update();
		
		switch( InputManager.GetTouchBtnId(false) )
		{
		case 0:			break;
			
		case 456:		//タブ：パーツリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				m_monster.release(); m_monster = null;
				m_parts = new CUiGarageChallengeDataParts();
				m_parts.initialize();
				
				m_mode = (int)eMODE.PARTS;
			}
			break;
			
		case 454:		//タブ：キャラリスト
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				m_monster.release(); m_monster = null;
				m_chara = new CUiGarageChallengeDataChara();
				m_chara.initialize();
				
				m_mode = (int)eMODE.CHARA;
			}
			break;
		}
		
		if( CUiGarage.is_press_return() )
		{
			m_mode = (int)eMODE.RELEASE;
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
