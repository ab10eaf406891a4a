/*
 * Character encyclopedia page. A left panel (m_chara_l) shows a character's status, a right scroll
 * list (m_chara_r) picks the entry, and m_skill is a large skill list shown on demand. In NORMAL,
 * a new list selection redraws the left panel, and a released touch on a slot button opens the
 * large skill view. In SKILL_DETAIL, the next touch closes that view, and NORMAL resumes once the
 * touch ends. List selections index UserWork.ItemZukan converted to a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CUiGarageChallengeDataChara
{
	private enum eMODE
	{
		NORMAL=0,
		SKILL_DETAIL,
		RELEASE
	};
	
	private CUiGarageChallengeDataCharaL	m_chara_l		= null;
	private CUiGarageChallengeDataCharaR	m_chara_r		= null;
	private CUiGarageCharaTopSkill			m_skill			= null;
	
	/// <summary>
	/// Set by the touch that closes the skill view. The mode stays SKILL_DETAIL until IsKeep turns
	/// false, so that touch never reaches update_normal.
	/// </summary>
	private bool							m_force			= false;
	private int								m_mode			= 0;
	
	/// <summary>
	/// m_prev_id is the last list index drawn; -1 ensures the first real selection redraws.
	/// m_select_id is the ItemZukan entry shown in the skill view.
	/// </summary>
	private int								m_prev_id		= -1;
	private int								m_select_id		= -1;
	
	
	public CUiGarageChallengeDataChara()
	{
	    
	}
	
	public void initialize( bool is_touch = false )
	{
		UserWork.SortConfig	conf		= new UserWork.SortConfig();
		conf.SortFunc[0]				= UserWork.PartsSorter.Rarity;
		
		m_chara_l = new CUiGarageChallengeDataCharaL();
		m_chara_l.initialize();
        
        m_chara_r = new CUiGarageChallengeDataCharaR();
		m_chara_r.initialize();
		if( is_touch == false )
		{
			//選択不可能
			m_chara_r.set_enable_scroll_button( false );
		}

		m_skill = new CUiGarageCharaTopSkill();
		m_skill.initialize();
		m_skill.set_visible( false );
		
		m_mode = (int)eMODE.NORMAL;
	}

	public void release()
	{
		if( m_chara_l != null )
		{
			m_chara_l.release();
			m_chara_l = null;
		}
		if( m_chara_r != null )
		{
			m_chara_r.release();
			m_chara_r = null;
		}
		if( m_skill != null )
		{
			m_skill.release();
			m_skill = null;
		}
	}

	public void update()
	{
		switch( m_mode )
		{
			//リスト表示モード
			case (int)eMODE.NORMAL:
				update_normal();
				break;

			//スキル詳細モード
			case (int)eMODE.SKILL_DETAIL:
				update_detail();
				break;
		}
	}
	
	private void update_normal()
	{
		if( m_chara_l.is_create() )
		{
			//コンフィグが変更されたら詳細表示を更新する
			int sel_id = m_chara_r.get_select_id();
	
			// Redraws only on a change. -1 from the list is ignored, and -100 blanks the panel.
			// Any other value indexes ItemZukan; for example, 2 draws its third entry.
			if( sel_id != -1 && m_prev_id != sel_id )
			{
				m_prev_id = sel_id;
	
				if( sel_id == -100 )
				{
					//存在しないキャラクターだった
					m_chara_l.draw_chara_status( -1 );
				}
				else
				{
					List<int> zukan_list = UserWork.ItemZukan.ToList();
					m_chara_l.draw_chara_status( zukan_list[sel_id] );
				}
			}
		}
		
		if( InputManager.IsRelease( true ) )
		{
			switch( InputManager.GetTouchBtnId( false ) )
			{
			case 128:		//スロットをタッチした
			case 129:
			case 130:
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				//どのスロットを押したのか
				List<int> zukan_list = UserWork.ItemZukan.ToList();
	
				//キャラを表示
				m_select_id = zukan_list[m_prev_id];
				
				//大きいスキルリストを表示
				m_skill.set_visible( true );
				m_skill.set_chara_skill( _ST_ITEM.FromItemId( m_select_id ), false );
				m_skill.set_visible_text( true );

				m_chara_l.set_visible( false );
				m_chara_l.set_enable_touch( false );

				m_mode = (int)eMODE.SKILL_DETAIL;
				break;
			}
		}
		
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			
			m_mode = (int)eMODE.RELEASE;
		}
	}
	
	private void update_detail()
	{
		// Any touch hides the large list and shows the left panel again with the same character's
		// skills, still without touch.
		if( InputManager.IsTouch() )
		{
			m_skill.set_visible( false );
			m_chara_l.set_visible( true );
			m_chara_l.set_chara_skill( _ST_ITEM.FromItemId( m_select_id ) );
			m_chara_l.set_enable_touch( false );
			
			m_force = true;
		}
		
		// Touch on the panel returns only here, after the touch ends.
		if( InputManager.IsKeep() == false && m_force )
		{
			m_chara_l.set_enable_touch( true );
			m_chara_l.set_chara_skill( _ST_ITEM.FromItemId( m_select_id ) );
			
			m_mode = (int)eMODE.NORMAL;
			m_force = false;
		}
	}
	
	public int get_zukan_chara_id( int cid )
	{
		// Maps a scroll cell id to an ItemZukan entry. An active id that is negative or past the
		// end gives -1.
		int active_id			= m_chara_r.get_scroll().get_active_id( cid );
		List<int> zukan_list	= UserWork.ItemZukan.ToList();
		
		if( 0 <= active_id && active_id < zukan_list.Count )
		{
			return zukan_list[active_id];
		}
		return -1;
	}

	public void set_enable_touch( bool sw )
	{
		m_chara_l.set_enable_touch( sw );
		m_chara_r.set_enable_touch( sw );
	}
	
	public int get_press_button()
	{
		return m_chara_r.get_scroll_press_button();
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
