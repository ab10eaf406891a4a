/*
 * Runs the story-quest sortie as a mode machine that update steps each frame. LOAD waits for the
 * quest list, and SELECT turns a list press into GL.m_map.m_quest_id and opens the start
 * confirmation window. START watches that window's OK and cancel buttons, and OK launches
 * apiQuestStart as a coroutine kept in coro. On success the coroutine sets RELEASE, which is_end
 * reports; a return press sets RETURN. release tears down whatever is open and stops the coroutine
 * only while the fuel shop is up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class CUiGarageSallyStory
{
	//各モード
	enum eMODE
	{
		LOAD,
		SELECT,
		START,
		WAIT_API,

		RELEASE,
		RETURN,
	};

	CUiGarageSallyQuestSelect	m_select;
	CUiGarageSallyQuestStart	m_start;
	/// <summary>
	/// Non-null only while the coroutine is inside the fuel shop, which is how release knows coro
	/// must be stopped.
	/// </summary>
	CUiGarageShopFuel           m_load_fuel;
	/// <summary>
	/// Kept so release can pass the same coroutine to StopCoroutine.
	/// </summary>
	System.Collections.IEnumerator  coro;
	CUiMessageWindow		m_dialog;

	int				m_mode;


	public void initialize()
	{

		m_select = new CUiGarageSallyQuestSelect();
		int now_quest_num;

		// The quest count comes from the player's progress, read from the tutorial category while
		// the tutorial runs.
		if (UserWork.MapQuests != null)
		{
			if (!Menu.IsTutorial())
			{
				now_quest_num = UserWork.GetMapQuestNum(QUEST_CATEGO.QUEST);
			}
			else
			{
				now_quest_num = UserWork.GetMapQuestNum(QUEST_CATEGO.TUTORIAL);
			}
		}
		else
		{
			// 75 is used as the quest count when there is no quest progress in UserWork.MapQuests.
			now_quest_num = 75;
		}

		// The count decides how much of the story list the selection screen offers.
		m_select.initialize( now_quest_num );

		m_mode = (int)eMODE.LOAD;
		return;
	}


	public void release()
	{
		if( m_select != null )
		{
			m_select.release();
			m_select = null;
		}

		if( m_start != null )
		{
			m_start.release();
			m_start = null;
		}

		if (m_load_fuel != null)
		{
			GL.StopCoroutine(coro);
			m_load_fuel.release();
			m_load_fuel = null;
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
			updateLoad();
			break;

		case (int)eMODE.SELECT:
			updateSelect();
			break;

		case (int)eMODE.START:
			updateStart();
			break;
		}
	}

	void updateLoad()
	{
		if( m_select.is_create() )
		{
			m_mode = (int)eMODE.SELECT;

			//▼ランダムモードに切り替わった時に
			m_select.update();
			//▲
		}

		return;
	}
	//--------------------------------------------------------------
	void updateSelect()
	{
		m_select.update();

		int select_id = m_select.get_press_button();
		if( 1000 <= select_id )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			// Press id minus 1000 is the list row; id 1002 selects row 2.
			GL.m_map.m_quest_id = m_select.get_select_quest_id( select_id - 1000 );
			// The list stops taking touches while the start window is open, and cancel turns touch
			// back on.
			m_select.set_enable_touch( false );
			m_start = new CUiGarageSallyQuestStart();
			m_start.initialize();
			m_start.set_quest_id( GL.m_map.m_quest_id );
			m_mode = (int)eMODE.START;
			Menu.m_tutorial_break = true;
		}

		// Not an else branch, so a return press in the same frame as a list press still switches
		// to RETURN.
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_mode = (int)eMODE.RETURN;
		}

		return;
	}
	//--------------------------------------------------------------
	void updateStart()
	{
		// The list keeps updating under the start window.
		m_select.update();
		m_start.update();

		// Touch id 31 is OK and 32 is cancel; both act on release.
		switch( InputManager.GetTouchBtnId(false) )//ボタンの登録
		{
		case 0:
			//何も押されていない
			break;
			
		case 31:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.QUEST_DEPARTURES );
				// WAIT_API has no case in update, so no buttons are handled until the coroutine
				// changes the mode.
				m_mode = (int)eMODE.WAIT_API;
				coro =  apiQuestStart();
				GL.StartCoroutine(coro);
			}
			break;
		case 32:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				// Cancel drops the start window and hands control back to the list.
				m_start.release();
				m_start = null;
				m_select.set_enable_touch( true );
				m_mode = (int)eMODE.SELECT;
			}
			break;
		}

		return;
	}

	public bool is_end()
	{
		if( m_mode == (int)eMODE.RELEASE )
			return true;
		return false;
	}
	
	public bool is_return()
	{
		if( m_mode == (int)eMODE.RETURN )
			return true;
		return false;
	}

	// =====================================================

	/**
	マップへ行くAPI 
	*/
	System.Collections.IEnumerator apiQuestStart()
	{
		while(true)
		{
			AGAPI.Context<AGMapStart> context;
			// The tutorial uses its own map-start API with the same arguments.
			if (!Menu.IsTutorial())
			{
				context = AGAPI.Map.Start(GL.m_map.m_quest_id, UserWork.CurrentTeamId);
			}
			else
			{
				context = AGAPI.Tutorial.MapStart(GL.m_map.m_quest_id, UserWork.CurrentTeamId);
			}

			yield return GL.StartCoroutine( context.WaitForAPI() );
			
			// A release during the API wait ends the coroutine before it touches freed UI.
			if( this.is_end() ) 
			{
				yield break;
			}
			
			// Only code 6017 gets special handling; any other failure logs, changes scene to
			// "Menu" and yields forever.
			if( (int)context.result != 0 )
			{
				//燃料不足,
				if(context.code == 6017)
				{
					//燃料ショップへの 移動確認ダイアログを表示する
					yield return GL.StartCoroutine(
						CUiMessageWindow.ShowDialog( context.GetErrorMessage(), BTN.OK_CANCEL ) );

					//「OK」が押された場合は ガレージのトップメニューへ戻る
					if(CUiMessageWindow.last_press_button == BTN_ID.GENE03)
					{
						//ショップへ移行する
						m_select.set_visible(false);
						// Both the list and the start window are hidden while the shop is shown.
						m_start.set_visible(false);
						
						m_load_fuel = new CUiGarageShopFuel();
						m_load_fuel.initialize_short(LAYER.UI);
						
						//燃料ショップへ移行
						while( is_end() == false && m_load_fuel.is_end() == false)
						{
							// Yields before each shop update, and stops early if this flow is
							// released.
							yield return null;
							m_load_fuel.update();
						}
						
						// Read before release, since the shop object is dropped right after.
						bool refueled = m_load_fuel.is_refueled();
						m_load_fuel.release();
						m_load_fuel = null;
						
						if( this.is_end() ) 
						{
							yield break;
						}

						m_select.set_visible(true);
						m_start.set_visible(true);
						// One frame passes before the API call is retried or the mode is reset.
						yield return null;

						if( refueled )
							continue;//もう一度リトライに戻る
						else
							m_mode = (int)eMODE.START;

					}
					else
						m_mode = (int)eMODE.START;
					
					// A declined dialog or a shop closed without refuelling returns to START, so
					// OK and cancel work again.
					yield break;
				}
				
				

				Debug.LogError("マップ探索開始エラー");
				UT.ChangeScene("Menu", false);
				// Never exits; the coroutine waits out the scene change.
				while(true)
				{
					yield return 0;
				}
			}
			break;
		}
		
		// Reached only after a successful start, and it makes is_end true.
		m_mode = (int)eMODE.RELEASE;
	}
}
