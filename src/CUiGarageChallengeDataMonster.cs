/*
 * Monster encyclopedia page: a left panel and a detail box show the monster chosen in the right
 * list. update_normal waits until CUiManager reports its files loaded. Then, when the list
 * selection changes, it maps the selection through the key list of UserWork.MonsterZukan to a
 * monster id and gives that id to both panels. Return sets RELEASE for is_end.
 */
using System.Collections.Generic;
using System.Linq;

public class CUiGarageChallengeDataMonster
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eMODE
	{
		NORMAL=0,
		RELEASE
	};
	
	private CUiGarageChallengeDataMonsterL	m_monster_l		= null;
	private CUiGarageChallengeDataMonsterR	m_monster_r		= null;
	private CUiGarageChallengeDataMonsterD	m_monster_d		= null;
	
	/// <summary>
	/// -1 ensures the first valid selection updates both panels. initialize resets it.
	/// </summary>
	private int							m_prev_id		= -1;
	private int							m_mode			= (int)eMODE.NORMAL;
	
	
	public CUiGarageChallengeDataMonster()
	{

	}

	public void initialize()
	{
		m_monster_l = new CUiGarageChallengeDataMonsterL();
		m_monster_l.initialize();
        
        m_monster_r = new CUiGarageChallengeDataMonsterR();
		m_monster_r.initialize();
		m_monster_r.set_enable_scroll_button( false );

		m_monster_d = new CUiGarageChallengeDataMonsterD();
		m_monster_d.initialize();
		
		load_tex_pack();
		
		m_prev_id			= -1;
		m_mode				= (int)eMODE.NORMAL;
	}

	public void release()
	{
		unload_tex_pack();
		
		if( m_monster_l != null )
		{
			m_monster_l.release();
			m_monster_l = null;
		}
		if( m_monster_r != null )
		{
			m_monster_r.release();
			m_monster_r = null;
		}
		if( m_monster_d != null )
		{
			m_monster_d.release();
			m_monster_d = null;
		}
	}
	
	public void update()
	{
		switch( m_mode )
		{
		//通常
		case (int)eMODE.NORMAL:
			update_normal();
			break;
		}
	}
	
	private void update_normal()
	{
		// This exits early while files load, so return is not checked until loading ends.
		if( CUiManager.is_file_load_end() == false )
		{
			return;
		}
		
		if( m_monster_r.is_create() )
		{
			//コンフィグが変更されたら詳細表示を更新する
			int sel_id = m_monster_r.get_select_id();
		
			if( sel_id != -1 && m_prev_id != sel_id )
			{
				m_prev_id = sel_id;

				// -100 blanks both panels by passing -1. Other values index the key list; for
				// example, 0 takes the first key.
				if( sel_id == -100 )
				{
					m_monster_l.set_monster( -1 );
					m_monster_d.set_monster( -1 );
				}
				else
				{
					List<int> zukan_list = UserWork.MonsterZukan.Keys.ToList();
					int zukan_id = zukan_list[sel_id];
					
					m_monster_l.set_monster( zukan_id );
					m_monster_d.set_monster( zukan_id );
				}
			}
		}
		
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			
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

	private void load_tex_pack()
	{
	}
	
	private void unload_tex_pack()
	{
	}
}
