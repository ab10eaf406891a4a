/*
 * Runs the screen where the player picks a character for one team slot, as a per-frame state
 * machine over eMODE stored in m_mode. initialize builds a left detail panel, a right scroll list
 * and a hidden skill panel, and update dispatches to the handler for the current mode. Each
 * handler creates or releases sub-panels as it switches modes. A chosen character, picked directly
 * or from the comparison view, must first pass CheckDuplication; request_api then writes the team
 * and sets RELEASE, which is_end reports. m_full_up_old_mode holds the mode to return to after the
 * skill view or a dialog closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUiGarageTeamSelectChara{

	public CUiGarageTeamSelectChara()
	{
	
	}

	/// <summary>
	/// Stored as an int, so LOAD, the first member, is the 0 that initialize assigns. update has no
	/// case for WAIT_API or RELEASE, so nothing is polled while the API coroutine runs or after the
	/// screen has finished.
	/// </summary>
	enum eMODE
	{
		LOAD,
		SKILL_DETAIL,
		SORT,
		NORMAL,
		COMPARE,
		DIALOG_01, 		// ダイアログモード01

		WAIT_API,
		RELEASE,		// release
	}

	enum eCOMPARE_BTN
	{
		TOP_BTN_COMPARE	= 134,
		BTN_CHANGE		= 369,
		BTN_COMPARE		= 370,
		BTN_OK			= 377,
		BTN_BACK		= 378,
	}


	private CUiGarageCharaTopL		m_l;
	private CUiGarageTeamSelectCharaR		m_r;
	private CUiGarageCharaTopSkill		m_skill;

	private CUiGarageSort			m_sort;

	private CUiGarageCharaTopFullUp	m_full_up;

	private CUiGarageTeamSelectCharaCompare			m_compare;
	private CUiGarageTeamSelectCharaCompareL			m_compareL;
	private CUiGarageTeamSelectCharaCompareR			m_compareR;

	private CUiMessageWindow		m_dialog;

	private bool			m_skill_touch;

	/// <summary>
	/// The last scroll index handled in NORMAL mode. Setting it to -1 makes the next NORMAL update
	/// re-read the selection, because it then differs from any non-negative scroll index.
	/// </summary>
	private int				m_select_id;

	private int				m_entry_num;
	/// <summary>
	/// The slot's character when the screen opened, negative if the slot was empty. m_old_id is the
	/// latest valid pick, shown on the left and used as the candidate in COMPARE.
	/// </summary>
	private int				m_serial_id;
	private int				m_old_id;


	/// <summary>
	/// An extra UI camera on LAYER.USER_2 that exists only in COMPARE mode. Touch is disabled on it
	/// while it lives and re-enabled before it is deleted.
	/// </summary>
	private Camera			m_compare_camera;

	private int				m_mode;
	/// <summary>
	/// The mode to restore when the skill view or a dialog ends. It is saved just before switching
	/// to SKILL_DETAIL or DIALOG_01.
	/// </summary>
	private int				m_full_up_old_mode;

	private int				m_skill_id = -1;

	public void initialize(int sel_id , int entry_num)
	{
		m_entry_num = entry_num;
		m_serial_id = sel_id;

		
		m_old_id = m_serial_id;
		
		// For an empty slot, the left panel falls back to the first entry of the character tab
		// list, so it still has a character to show.
		if( m_old_id < 0)
		{
			m_old_id = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA)[ 0];
		}
		
		m_l = new CUiGarageCharaTopL();
		m_l.initialize(  m_old_id,false );

		
		m_r = new CUiGarageTeamSelectCharaR();
		m_r.initialize(m_serial_id ,m_old_id);
		
		m_skill = new CUiGarageCharaTopSkill();
		m_skill.initialize();
		m_skill.set_visible( false);

		m_mode = 0;

	
			
		CUiGarage.set_system_message("チームに編成するキャラクターを選択してください。「キャラ比較」ボタンをタップすることでキャラクターのパラメーターが比較できます。");
		m_select_id = 0;
	}

	/// <summary>
	/// Releases whichever sub-panels, dialog and camera are still alive. The null checks are needed
	/// because each mode leaves a different subset of them in place.
	/// </summary>
	public void release()
	{



		if(m_l != null)
		{
			m_l.release();
			m_l = null;
		}

		if(m_r != null)
		{
			m_r.release();
			m_r = null;
		}

		if(m_skill != null)
		{
			m_skill.release();
			m_skill = null;
		}

		if(m_compare != null)
		{
			m_compare.release();
			m_compare = null;
		}

		if(m_compareL != null)
		{
			m_compareL.release();
			m_compareL = null;
		}

		if(m_compareR != null)
		{
			m_compareR.release();
			m_compareR = null;
		}

		if(m_full_up != null)
		{
			m_full_up.release();
			m_full_up = null;
		}

		if( m_compare_camera != null )
		{
			InputManager.SetTouchDisableEx( m_compare_camera , false );
			GL.DeleteCameraEx( m_compare_camera );
			m_compare_camera = null;
		}

		if( m_dialog != null )
		{
			m_dialog.release();
			m_dialog = null;
		}
	}

	public void update()
	{
		switch( m_mode )
		{
		case (int)eMODE.LOAD:
			update_load_mode();
			break;
		case (int)eMODE.NORMAL:
			update_normal_mode();
			break;
		case (int)eMODE.SORT :
			update_sort_mode();
			break;
		case (int)eMODE.COMPARE:
			update_compare_mode();
			break;
		case (int)eMODE.DIALOG_01:
			update_dialog_01_mode();
			break;
		case (int)eMODE.SKILL_DETAIL:
			update_skill_detail_mode();
			break;
		}
	}

	private void update_load_mode()
	{
		if( m_r.is_create() == true )
		{
			m_mode = (int)eMODE.NORMAL;
		}
	}
	private void update_normal_mode()
	{


		// Acts only once the left panel's animation has ended and the scroll index differs from
		// the last one handled. A change made mid-animation is therefore picked up on a later
		// frame.
		if( m_r.get_select_scroll_id() >= 0 && m_l.is_anim_end()==true && m_select_id != m_r.get_select_scroll_id())
		{		
			m_select_id = m_r.get_select_scroll_id();

			// キャラテキスト、立ち絵を更新
			int serial_id = m_r.get_select_serial_id();

			m_l.set_chara_status( serial_id,false);

			// A serial id of 0 or below disables OK and compare. If the slot already holds a
			// character, compare is offered for a different pick and remove for the same one. E.g.
			// the slot holds 12: picking 12 enables remove, picking 34 enables compare.
			if( serial_id > 0 ) 
			{			
				m_old_id = serial_id;
				m_r.set_enable_btn_ok( true ); 

				if( m_serial_id >= 0 )
				{
					if( m_serial_id != serial_id ) 
					{
						m_r.set_enable_btn_hikaku(  true); 
						m_r.set_enable_btn_off( false ); 
					}else
					{
						m_r.set_enable_btn_hikaku(  false); 
						m_r.set_enable_btn_off( true );
					}

				}else
				{
					m_r.set_enable_btn_hikaku(  false); 
					m_r.set_enable_btn_off( false ); 
				}



			}else
			{
				m_r.set_enable_btn_ok( false );  
				m_r.set_enable_btn_hikaku(  false); 
			}
		}

		// Item presses arrive as 1000 plus the item index, e.g. 1003 gives prefab_id 3. That
		// item's serial id is checked and, if it passes, written to the slot.
		if( 1000 <= m_r.get_scroll_press_button())
		{
			int prefab_id = m_r.get_scroll_press_button()-1000;

			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

			if( CheckDuplication(m_r.get_select_serial_id(prefab_id)) == true )
			{
				GL.StartCoroutine( request_api(m_r.get_select_serial_id(prefab_id)) );
				m_mode = (int)eMODE.WAIT_API;

				m_l.release();
				m_l = null;
				m_r.release();
				m_r = null;
			}

		}


		switch( InputManager.GetTouchBtnId(false))
		{
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.SKILL_01:
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.SKILL_02:
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.SKILL_03:
			
			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

				// Takes the character at m_select_id, the last scroll index handled above.
				m_skill_id = m_r.get_select_serial_id(m_select_id );
				
				
				
				m_skill.set_visible( true );
				m_skill.set_chara_skill( m_skill_id,false);
				
				m_skill.set_visible_text( true );
				
				m_l.set_visible(false );
				m_l.set_enable_touch( false );
				
				m_full_up_old_mode = m_mode;
				m_mode = (int)eMODE.SKILL_DETAIL;
				
			}
			
			
			break;

		// Writes -1 into the slot directly, skipping CheckDuplication, which would reject -1 with
		// a dialog.
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.BTN_DELETE:

			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);
				m_l.release();
				m_l = null;
				m_r.release();
				m_r = null;

				GL.StartCoroutine( request_api(-1) );
				m_mode = (int)eMODE.WAIT_API;
			}

			break;

		// Swaps the normal panels for the comparison view: the slot's character on the left,
		// m_old_id on the right, and the full-up image on LAYER.USER_3.
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.BTN_HIKAKU:
			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

				m_l.release();
				m_l = null;
				m_r.release();
				m_r = null;

				m_compare = new CUiGarageTeamSelectCharaCompare();
				m_compare.initialize();
				m_compare.set_layer( LAYER.USER_2);

				
				m_compareL = new CUiGarageTeamSelectCharaCompareL();
				m_compareL.initialize( m_serial_id );
				m_compareL.set_layer( LAYER.USER_2);

				m_compareR = new CUiGarageTeamSelectCharaCompareR();
				m_compareR.initialize( m_old_id );
				m_compareR.set_layer( LAYER.USER_2);
				
				
				m_full_up = new CUiGarageCharaTopFullUp();
				m_full_up.initialize( LAYER.USER_3,(int)CUiGarageTeamSelect.ePREFABS.TOP_D);


				
				
				m_compare_camera = GL.AddCameraUiEx(  " for CharaCompare", LAYER.USER_2);

				InputManager.SetTouchDisableEx( m_compare_camera , true );
				m_select_id = -1;



				CUiGarage.reset_system_message();


				m_mode = (int)eMODE.COMPARE;
			}
			
			break;
		
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.BTN_KIGENTS:

			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

				m_r.set_enable_touch( false );

				m_sort = new CUiGarageSort();
				m_sort.initialize(5 ,LAYER.USER_2);
				m_mode = (int)eMODE.SORT;
			}
			break;
			
		case (int)CUiGarageTeamSelectCharaR.ePREFABS.BTN_SOUBI:

			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

				if( CheckDuplication(m_r.get_select_serial_id(m_select_id )) == true )
				{
					GL.StartCoroutine( request_api(m_r.get_select_serial_id(m_select_id)) );
					m_mode = (int)eMODE.WAIT_API;

					m_l.release();
					m_l = null;
					m_r.release();
					m_r = null;
				}
				
			}
			break;
		}

		if( CUiGarage.is_press_return() == true )
		{

			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO);

			m_l.release();
			m_l = null;
			m_r.release();
			m_r = null;
			m_mode = (int)eMODE.RELEASE;
		}



	}

	/// <summary>
	/// Polls the sort panel until it ends. The list is re-sorted only if a choice was confirmed;
	/// then touch is restored and m_select_id is reset so NORMAL re-reads the selection from the
	/// new order.
	/// </summary>
	private void update_sort_mode()
	{
		m_sort.update();

		if( m_sort.is_end() == true )
		{

			if( m_sort.is_decided == true )
			{
				m_r.sort_scroll_list( m_sort.get_sort_kind() , m_sort.get_sort_order());
			}
			m_sort.release();
			m_sort = null;

			
			m_r.set_enable_touch( true );
			m_mode = (int)eMODE.NORMAL;
			m_select_id = -1;
		}
	}

	/// <summary>
	/// A coroutine that stores id (a serial id, or -1 from remove) in slot m_entry_num of the
	/// current team and sends it with AGAPI.SetTeam. After WaitForAPI finishes, it sets RELEASE
	/// without looking at the context.
	/// </summary>
	IEnumerator request_api( int id)
	{
		int PresetIndex = UserWork.CurrentTeamId; 
		
		S_TEAM team = UserWork.CurrentTeam;
		team.member [m_entry_num] = id;
		AGAPI.Context_ArrayT<AGTeam> context = AGAPI.SetTeam (PresetIndex, team);
		yield return GL.StartCoroutine(context.WaitForAPI ());

		
		
		m_mode = (int)eMODE.RELEASE;
	}
	//////////////////////// コンペア専用 ////////////////////////////


	private void update_compare_mode()
	{

		// BTN_CHANGE and BTN_COMPARE switch the full-up image between the slot's character and the
		// candidate. OK confirms the candidate and BACK rebuilds the normal panels.
		switch( InputManager.GetTouchBtnId(false))
		{
		case (int)eCOMPARE_BTN.BTN_CHANGE:

			if( InputManager.IsRelease(true) == true )
			{
				InputManager.SetTouchBtnId( (int)eCOMPARE_BTN.TOP_BTN_COMPARE);

				
				m_full_up.set_texture_chara_serial( m_serial_id );

			}
			
			
			break;

		case (int)eCOMPARE_BTN.BTN_COMPARE:

			if( InputManager.IsRelease(true) == true )
			{
				m_full_up.set_texture_chara_serial( m_old_id );

				InputManager.SetTouchBtnId( (int)eCOMPARE_BTN.TOP_BTN_COMPARE);
			}
			
			
			break;

		case (int)eCOMPARE_BTN.BTN_OK :

			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK);

				// If the check fails, a dialog opens with COMPARE saved as the return mode, and
				// the comparison view stays alive underneath it.
				if( CheckDuplication(m_old_id) == true )
				{
					m_compare.release();
					m_compare = null;
					m_compareL.release();
					m_compareL = null;
					m_compareR.release();
					m_compareR = null;

					if( m_full_up != null )
					{
						m_full_up.release();
						m_full_up = null;
					}

					InputManager.SetTouchDisableEx( m_compare_camera , false );
					GL.DeleteCameraEx( m_compare_camera );
					m_compare_camera = null;

					GL.StartCoroutine( request_api(m_old_id) );
					m_mode = (int)eMODE.WAIT_API;
				}


			}
			break;
			
		case (int)eCOMPARE_BTN.BTN_BACK :
			
			if( InputManager.IsRelease(true) == true )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO);

				m_compare.release();
				m_compare = null;
				m_compareL.release();
				m_compareL = null;
				m_compareR.release();
				m_compareR = null;
					
				InputManager.SetTouchDisableEx( m_compare_camera , false );
				GL.DeleteCameraEx( m_compare_camera );
				m_compare_camera = null;

				if( m_full_up != null )
				{
					m_full_up.release();
					m_full_up = null;
				}


				// Rebuilt with the same calls as in initialize, but m_old_id now holds the last
				// candidate instead of the fallback.
				m_l = new CUiGarageCharaTopL();
				m_l.initialize( m_old_id ,false);

				m_r = new CUiGarageTeamSelectCharaR();
				m_r.initialize(m_serial_id ,m_old_id);

				CUiGarage.set_system_message("チームに編成するキャラクターを選択してください。「キャラ比較」ボタンをタップすることでキャラクターのパラメーターが比較できます。");

				m_mode = (int)eMODE.NORMAL;
			}
			break;
		}

	}

	/// <summary>
	/// Waits for the message window to close, then releases it and returns to the mode saved by
	/// CheckDuplication.
	/// </summary>
	private void update_dialog_01_mode()
	{

		if( m_dialog.is_end() == true )
		{
			m_dialog.release();
			m_dialog = null;
			
			m_mode = m_full_up_old_mode;
		}
	}

	///////////////////////////////////////////////////////////////////////
	///////////////////////////// スキル詳細 //////////////////////////////
	///////////////////////////////////////////////////////////////////////


	private void update_skill_detail_mode()
	{
		
		// A touch hides the skill panel and shows the left panel with this character's skills.
		// m_skill_touch records that the touch began in this mode.
		if(InputManager.IsTouch())
		{
			m_skill.set_visible( false);
		
			m_l.set_visible(true );
			m_l.set_chara_skill( m_skill_id);
			m_l.set_enable_touch( false );
			m_skill_touch = true;
		}
		
		// The saved mode is restored only when the finger lifts after a touch seen here; a release
		// without that earlier touch does nothing.
		if( InputManager.IsKeep() == false && m_skill_touch == true )
		{
			m_l.set_enable_touch( true );
			m_l.set_chara_skill( m_skill_id);
			m_mode = m_full_up_old_mode;
			m_skill_touch = false;
		}
		
		
	}
	///////////////////////////////////////////////////////////////////////
	////////////////////////////// 競合チェック ////////////////////////////
	///////////////////////////////////////////////////////////////////////
	private bool CheckDuplication( int deck_id)
	{
		
		// ダミーチェック
		if( deck_id == -1)
		{
			// ダイアログ表示
			m_dialog = new CUiMessageWindow();
			// Rejects -1 outright. Each rejection opens a message window, saves the current mode,
			// enters DIALOG_01 and returns false, so the caller sends no request.
			m_dialog.initialize(2, 1, LAYER.DIALOG);
			m_dialog.set_text("この項目は選択できません。");

			m_full_up_old_mode = m_mode;
			m_mode = (int)eMODE.DIALOG_01;
			return false;
		}
		
		if( UserWork.IsCharaBelongToTeam(deck_id, UserWork.CurrentTeamId))
		{
			// ダイアログ表示
			m_dialog = new CUiMessageWindow();
			m_dialog.initialize(2, 1, LAYER.DIALOG);
			m_dialog.set_text("既にチームに登録されています。");

			m_full_up_old_mode = m_mode;
			m_mode = (int)eMODE.DIALOG_01;
			return false;
		}
		
		//  名前重複チェック、重複してたらダメ。
		S_TEAM team = UserWork.GetTeam( UserWork.CurrentTeamId);
		valnetor.GDChara current_chara = new valnetor.GDChara(deck_id);
		// Rejects a name match with any other filled slot. E.g. members [12, 0, 34] with
		// m_entry_num 0: slot 0 is skipped as the slot being replaced, slot 1 as empty, and only
		// character 34's Name is compared.
		for (int i=0,max = team.member.Length;i < max ; ++i){
			if (i == m_entry_num) continue;				// 今入れ替えようとしている場所は見ても意味はない。
			if (team.member [i] <= 0) continue;			// 空のスロットはチェック不要。
			// 名前取り
			if( current_chara.Name == new valnetor.GDChara(team.member [i]).Name )
			{
				
				// ダイアログ表示
				m_dialog = new CUiMessageWindow();
				m_dialog.initialize(2, 1, LAYER.DIALOG);
				m_dialog.set_text("同じ名前のキャラクターは\r\n同じチームに組みこめません。\r\n他のキャラクターを選択してください。");
				
				m_full_up_old_mode = m_mode;
				m_mode = (int)eMODE.DIALOG_01;
				return false;
			}
		}

		return true;
	}



	/// <summary>
	/// True once m_mode reaches RELEASE, which request_api sets after the API wait and the return
	/// button sets directly.
	/// </summary>
	public  bool is_end()
	{
		if( m_mode == (int)eMODE.RELEASE )
		{
			return true;
		}

		return false;
	}
}
