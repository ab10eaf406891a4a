/*
 * Runs the search-map sortie as a mode machine that update steps once per frame. LOAD waits until
 * the selection screen is built, and SELECT polls it for a list press or a return press. A list
 * press opens a fuel-cost dialog (DIALOG_02), and confirming it starts the ApiMapStart coroutine,
 * which sets RELEASE on success. WAIT_API, RELEASE and RETURN have no case in update, so nothing
 * is polled there until the coroutine or the owner acts. Callers watch is_end and is_return to
 * know when to tear the flow down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CUiGarageSallySearch
{
	enum eMODE
	{
		LOAD,
		SELECT,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,
		
		RELEASE,
		RETURN,
	};

	CUiGarageSallySearchSelect	m_select;
	CUiMessageWindow		m_dialog;

	int				m_quest_id;
	int				m_mode;

	/// <summary>
	/// The category is passed on as a plain int and picks which list the selection screen builds.
	/// </summary>
	public void initialize( QUEST_CATEGO a_category)
	{
		m_select = new CUiGarageSallySearchSelect();
		m_select.initialize((int)a_category);
		m_mode = (int)eMODE.LOAD;
	}
	public void release()
	{
		m_select.release();
		m_select = null;

		if (m_dialog != null)
		{
			m_dialog.release();
			m_dialog = null;
		}
		
		// Setting RELEASE also makes a running ApiMapStart see is_end and stop after its current
		// wait.
		m_mode = (int)eMODE.RELEASE;
	}

	public void update()
	{
		switch(m_mode)
		{
		case (int)eMODE.LOAD:
			UpdateLoad();
			break;
			
		case (int)eMODE.SELECT:
			UpdateSelect();
			break;
			
		case (int)eMODE.DIALOG_01:
			UpdateDialog01();
			break;
		case (int)eMODE.DIALOG_02:
			UpdateDialog02();
			break;
		}
	}

	void UpdateLoad()
	{
		if( m_select.is_create() )
		{
			m_mode = (int)eMODE.SELECT;
		}
	}
	
	void UpdateSelect()
	{
		m_select.update();
		
		int select_id = m_select.get_press_button();
		// Press ids of 1000 and above stand for list rows: id 1003 maps to row 3 through the
		// subtraction below.
		if( 1000 <= select_id )
		{
			//選択クエストを登録して探索開始
			m_quest_id = m_select.get_select_quest_id(select_id - 1000);

			//フェブリノートの必要量算出
			int need_fuel = UserWork.GetFuelQuestUse(m_quest_id);

			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			m_dialog = new CUiMessageWindow();
			m_dialog.initialize(0, 1, LAYER.DIALOG);
			// The dialog shows the fuel this quest would use and asks whether to try the map; its
			// buttons are read in UpdateDialog02.
			m_dialog.set_text(string.Format("消費燃料は『{0}』です。\r\nこのマップに挑戦しますか？", need_fuel));
			m_mode = (int)eMODE.DIALOG_02;
		}
		else if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			
			m_mode = (int)eMODE.RETURN;
		}

	}

	/// <summary>
	/// Loops only to retry the start call after a refuel; every other path leaves through break or
	/// yield break.
	/// </summary>
	System.Collections.IEnumerator ApiMapStart()
	{
		while(true)
		{
			// Reads the quest id that UpdateDialog02 copies into GL.m_map just before starting
			// this coroutine.
			AGAPI.Context<AGMapStart> context = AGAPI.Map.Start(GL.m_map.m_quest_id, UserWork.CurrentTeamId);
			
			yield return GL.StartCoroutine( context.WaitForAPI() );
			// If release ran during the API wait, the coroutine quits without touching the
			// released UI.
			if( this.is_end() ) 
			{
				yield break;
			}
			
			// A nonzero result is a failure. Code 6017 offers the fuel shop and 4046 goes back to
			// selection; any other code logs, changes scene to "Menu" and then yields forever so
			// nothing after it runs.
			if( (int)context.result != 0 )
			{
				//燃料不足,
				if(context.code == 6017)
				{
					//燃料ショップへの 移動確認ダイアログを表示する
					yield return GL.StartCoroutine(
						CUiMessageWindow.ShowDialog( context.GetErrorMessage(), BTN.OK_CANCEL ) );
					
					//「はい」が押された場合は ガレージのトップメニューへ戻る
					if(CUiMessageWindow.last_press_button == BTN_ID.GENE03)
					{
						//ショップへ移行する
						m_select.set_visible(false);
						// The list is hidden and made untouchable while the fuel shop sits over
						// it.
						m_select.set_enable_touch(false);

						CUiGarageShopFuel ui_shop_fuel = new CUiGarageShopFuel();
						ui_shop_fuel.initialize_short(LAYER.UI);

						// Yields before each update, so the shop's first update happens one frame
						// after it opens; a release of this flow also ends the loop.
						while( is_end() == false && ui_shop_fuel.is_end() == false)
						{
							yield return null;
							ui_shop_fuel.update();
						}

						// The refuel result is read before release, because the shop object is
						// dropped right after.
						bool refueled = ui_shop_fuel.is_refueled();

						ui_shop_fuel.release();
						ui_shop_fuel = null;

						if( this.is_end() ) 
						{
							yield break;
						}

						m_select.set_enable_touch(true);
						m_select.set_visible(true);

						// Waits one frame after the list is restored, then either retries the API
						// call or goes back to SELECT.
						yield return null;
						
						if( refueled )
							continue;//もう一度リトライに戻る
						else
							m_mode = (int)eMODE.SELECT;
						
					}
					else
						m_mode = (int)eMODE.SELECT;

					yield break;
				}
				//一日の探索回数オーバー
				if(context.code == 4046)
				{
					m_mode = (int)eMODE.SELECT;
					yield break;
				}
				
				Debug.LogError("マップ探索開始エラー");
				UT.ChangeScene("Menu", false);
				// Never leaves this loop; the coroutine just waits out the scene change.
				while(true)
				{
					yield return 0;
				}
			}
			// A zero result breaks out of the retry loop.
			break;
		}
		
		// Only a successful start reaches here, and it makes is_end true for the owner.
		m_mode = (int)eMODE.RELEASE;
	}

	void UpdateDialog01()
	{
		if (m_dialog.is_end())
		{
			m_dialog.release();
			m_dialog = null;
			
			m_mode = (int)eMODE.RELEASE;
		}
	}

	void UpdateDialog02()
	{
		if (m_dialog.is_end())
		{
			// GENE03 confirms and starts the API call; GENE02 goes back to the list; any other
			// button leaves the dialog in place.
			if (m_dialog.get_press_button() == (int)BTN_ID.GENE03)
			{
				m_dialog.release();
				m_dialog = null;
				
				//マップ探索開始
				GL.m_map.m_quest_id = m_quest_id;

				GL.StartCoroutine(ApiMapStart());
				m_mode = (int)eMODE.WAIT_API;
			}
			else if (m_dialog.get_press_button() == (int)BTN_ID.GENE02)
			{
				m_dialog.release();
				m_dialog = null;
				
				m_mode = (int)eMODE.SELECT;
			}
		}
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

}
