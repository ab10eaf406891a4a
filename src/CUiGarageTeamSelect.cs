/*
 * Lets the player edit the current user team through a top screen, a formation view with a cursor
 * over team slots, per-slot character, vehicle and rental screens, and a name dialog backed by an
 * API call. update dispatches on m_step. Each transition releases the screen it leaves and builds
 * the next, so at most one of the top, formation, character, vehicle and rental screens exists at
 * a time. Message dialogs sit over the formation view. UserWork.TeamSearchId holds the current
 * team id while editing and is reset to -1 on release.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CUiGarageTeamSelect
{
	// Private
	private CUiGarageTeamSelectTop m_top;
	private CUiGarageTeamSelectFormation m_formation;
	private CUiGarageTeamSelectChara m_chara;
	private CUiGarageTeamSelectKuruma m_kuruma;
	private CUiGarageRentalReturn m_rental_return;
	private CUiMessageWindow m_dialog;

	/// <summary>
	/// True while the on-screen keyboard opened from the name dialog is active. UpdateName01
	/// switches between reading the keyboard and watching the dialog based on this flag.
	/// </summary>
	private bool m_dialog_keyboard;
	/// <summary>
	/// Passed to every newly built top screen, so it behaves the same after each return from the
	/// formation view. It defaults to true, and CUiGarageTeam passes false.
	/// </summary>
	private bool m_form_chk;

	private int m_step;
	/// <summary>
	/// The formation slot whose character or vehicle is being edited, kept so that the formation
	/// view can reopen on that slot.
	/// </summary>
	private int m_team_index;
	
	// 重ねる画面のカメラ深度
	public enum ePREFABS
	{
		TOP_D = 7,
	}

	private enum eMODE
	{
		TOP,
		FORMATION,
		CHARA,
		KURUMA,
		RENTAL,
		NAME_01,

		DIALOG_03,
		WAIT_API,
		
		RELEASE,
		RETURN
	};
	
	public CUiGarageTeamSelect ()
	{
	}

	public void initialize(bool form_chk = true)
	{
		m_dialog_keyboard = false;

		m_form_chk = form_chk;

		m_top = new CUiGarageTeamSelectTop();
		m_top.initialize(m_form_chk);

		m_step = (int)eMODE.TOP;
	}
	
	public void release()
	{
		// Frees whichever screens and dialog the current step still holds, then clears the team
		// search id that entering the formation view had set.
		if(m_top != null)
		{
			m_top.release();
			m_top = null;
		}
		if(m_formation != null)
		{
			m_formation.release();
			m_formation = null;
		}
		if(m_chara != null)
		{
			m_chara.release();
			m_chara = null;
		}
		if(m_kuruma != null)
		{
			m_kuruma.release();
			m_kuruma = null;
		}
		if(m_rental_return != null)
		{
			m_rental_return.release();
			m_rental_return = null;
		}
		
		if(m_dialog != null)
		{
			m_dialog.release();
			m_dialog = null;
		}

		UserWork.TeamSearchId=-1;	// @@ チーム情報検索ID初期化追加 2013.03.20

	}
	
	public void update()
	{
		switch(m_step)
		{
			case (int)eMODE.TOP:		UpdateTop();		break;
			case (int)eMODE.FORMATION:	UpdateFormation();	break;
			case (int)eMODE.CHARA:		UpdateChara();		break;
			case (int)eMODE.KURUMA:		UpdateKuruma();		break;
			case (int)eMODE.RENTAL:		UpdateRental();		break;
			case (int)eMODE.NAME_01:	UpdateName01();		break;
			
			case (int)eMODE.DIALOG_03:	UpdateDialog03();	break;
		}
	}


	private void UpdateTop()
	{
		int btnobj = InputManager.GetTouchBtnId(false);

		// Button 592 opens the formation view at slot 0, and button 25 ends the selector with
		// RELEASE.
		switch(btnobj)
		{
		// (未入力)
		case 0:
			break;
		case 592:		// 編集
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				m_top.release();
				m_top = null;

				m_formation = new CUiGarageTeamSelectFormation();
				m_formation.initialize(0);

				UserWork.TeamSearchId = UserWork.CurrentTeamId;	// @@ チーム情報検索ID初期化追加 2013.03.20

				m_step = (int)eMODE.FORMATION;
			}
			break;
		case 25:		// 終了
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_step = (int)eMODE.RELEASE;
			}
			break;
		}
		
		// Checked after the switch, so a return press in the same frame as the end button leaves
		// the step at RETURN.
		if(CUiGarage.is_press_return() == true)
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_step = (int)eMODE.RETURN;
		}
	}
	
	private void UpdateFormation()
	{
		int btnobj = InputManager.GetTouchBtnId(false);
		
		switch(btnobj)
		{
		// (未入力)
		case 0:
			break;
		case 392:		// 左移動
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_formation.move_cursor_left();
			}
			break;
		case 391:		// 右移動
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_formation.move_cursor_right();
			}
			break;
		case 33:		// キーボード
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				string sdef = UserWork.CurrentTeam.name;
				// An unnamed team starts from a default built from the one-based team number; for
				// example, team id 0 gives "チーム1".
				if(sdef == null)
				{
					sdef = "チーム" + (UserWork.CurrentTeamId + 1);
				}
				m_dialog = new CUiMessageWindow();
				m_dialog.initialize(
					7,
					1,
					LAYER.DIALOG
				);
				m_dialog.set_text("チーム名変更\r\n新たなチーム名を入力してください。");
				m_dialog.set_find_text(sdef);

				m_step = (int)eMODE.NAME_01;
			}
			break;
		case 63:		// 決定
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				// Both the decide button and a return press leave through Region, which may stop
				// on a confirmation dialog instead of leaving.
				Region();
				return;
			}
			break;
		}
		
		if(CUiGarage.is_press_return() == true)
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			
			Region();
			return;
		}
		
		// Flick directions are mirrored against the buttons: a right flick moves the cursor left,
		// and a left flick moves it right.
		InputManager.FLICK_INPUT flick = InputManager.GetFlick();
		
		if(flick == InputManager.FLICK_INPUT.RIGHT)
		{
			SoundManager.RawPlaySE(SPKG_L.SE_CURSOR_ADVICE);
			
			m_formation.move_cursor_left();
		}
		if(flick == InputManager.FLICK_INPUT.LEFT)
		{
			SoundManager.RawPlaySE(SPKG_L.SE_CURSOR_ADVICE);
			
			m_formation.move_cursor_right();
		}

		//-------------------------------------


		List<UnityEngine.GameObject> btnobj_array = InputManager.GetTouchObjList();
		UnityEngine.GameObject btnobj2 = null;
			
		// Only the first touched object named cursor_ue or cursor_shita is used. On a non-rental
		// slot, its ControlButton id 14 opens the character editor and id 15 opens the vehicle
		// editor for the slot under the cursor.
		if(btnobj_array!=null)
		{
			// レンジから1つを取ります
			foreach(UnityEngine.GameObject btnobj3 in btnobj_array )
			{
				if(btnobj3.name=="cursor_ue" || btnobj3.name=="cursor_shita")
				{
					btnobj2=btnobj3;
					break;
				}
			}
			if(btnobj2!=null)
			{
				ControlButton button = btnobj2.GetComponent<ControlButton>();
				
				if((button != null) && (InputManager.IsRelease(true)==true))
				{
					switch(button.m_id)
					{
					case 14:
						if(m_formation.is_rental()==false)
						{
							{
								SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
								
								m_team_index = m_formation.get_cursor();
								
								// The team is read before the formation view is released. The
								// member or tank entry for the slot is passed in together with the
								// slot index.
								S_TEAM select_team = UserWork.CurrentTeam;
								
								m_formation.release();
								m_formation = null;
								
								m_chara = new CUiGarageTeamSelectChara();
								m_chara.initialize(select_team.member[m_team_index], m_team_index);
								
								m_step = (int)eMODE.CHARA;
							}							
							return;
						}							
						break;
						
					case 15:
						if(m_formation.is_rental()==false)
						{	
							{
								SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

								m_team_index = m_formation.get_cursor();

								S_TEAM select_team = UserWork.CurrentTeam;
								
								m_formation.release();
								m_formation = null;
								
								m_kuruma = new CUiGarageTeamSelectKuruma();
								m_kuruma.initialize(select_team.tank[m_team_index], m_team_index);
								
								m_step = (int)eMODE.KURUMA;
							}
							return;
						}							
						break;
					}
					// Reached for ids 14 or 15 only when the slot is a rental, because the
					// non-rental branches already returned. Either button then opens the rental
					// return screen instead of an editor.
					if(button.m_id == 14 || button.m_id == 15)
					{ 
						if(m_formation.is_rental() == true)
						{
							SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
							m_formation.release();
							m_formation = null;

							m_rental_return = new CUiGarageRentalReturn();
							m_rental_return.initialize(1, LAYER.UI);
							m_step = (int)eMODE.RENTAL;
							return;
						}
					}
				}
			}
		
		}			
	}
	
	private void UpdateChara()
	{
		m_chara.update();
		if(m_chara.is_end() == true)
		{
			m_chara.release();
			m_chara = null;
			
			m_formation = new CUiGarageTeamSelectFormation();
			// Reopening at m_team_index puts the cursor back on the slot that was just edited.
			m_formation.initialize(m_team_index);
			
			m_step = (int)eMODE.FORMATION;
		}
	}

	private void UpdateKuruma()
	{
		m_kuruma.update();
		if(m_kuruma.is_end() == true)
		{
			m_kuruma.release();
			m_kuruma = null;
			
			m_formation = new CUiGarageTeamSelectFormation();
			m_formation.initialize(m_team_index);
			
			m_step = (int)eMODE.FORMATION;
		}
	}

	private void UpdateRental()
	{
		m_rental_return.update();
		if(m_rental_return.is_end() == true)
		{
			m_rental_return.release();
			m_rental_return = null;
			
			m_formation = new CUiGarageTeamSelectFormation();
			// After the rental screen, the view reopens at slot 0 rather than at the edited slot.
			m_formation.initialize(0);

			m_step = (int)eMODE.FORMATION;
		}
	}
	
	private void UpdateName01()
	{
		if(m_dialog_keyboard == true)
		{
			// UpdateKeyboard returns null until input finishes. The result is cut to 15 characters
			// and written back into the dialog; for example, a 20-character entry keeps its first
			// 15.
			string sdef = InputManager.UpdateKeyboard(14);

			if(sdef != null)
			{
				if(15 < sdef.Length)
				{
					sdef = sdef.Substring(0, 15);
				}
				
				m_dialog.set_find_text(sdef);
				m_dialog_keyboard = false;
			}
		}
		else
		{
			if(m_dialog.is_keyboard() == true)
			{
				// The keyboard is seeded with the dialog's current text, so a second edit starts
				// from the last entry.
				InputManager.StartKeyboard(m_dialog.get_find_text(), TouchScreenKeyboardType.Default);
				
				m_dialog_keyboard = true;
			}
			else
			{
				if(m_dialog.is_end() == true)
				{
					if(m_dialog.get_press_button() == 63)		// はい
					{
						string s = m_dialog.get_find_text();

						m_dialog.release();
						m_dialog = null;

						// The text is copied before the dialog is freed. WAIT_API has no case in
						// update, so nothing runs here until the coroutine sets the step back to
						// FORMATION.
						GL.StartCoroutine(update__name(s));
						
						m_step = (int)eMODE.WAIT_API;
						return;
					}
					if(m_dialog.get_press_button() == 62)		// いいえ
					{
						m_dialog.release();
						m_dialog = null;

						m_step = (int)eMODE.FORMATION;
						return;
					}
				}
			}
		}
	}

	private IEnumerator update__name(string name)
	{
		int team_id = UserWork.CurrentTeamId;
		S_TEAM team = UserWork.CurrentTeam;
		
		team.name = name;
		
		AGAPI.Context_ArrayT<AGTeam> context = AGAPI.SetTeam(team_id, team);
		yield return GL.StartCoroutine(context.WaitForAPI());
		
		// Both outcomes return to FORMATION, and only success refreshes the shown name.
		// m_formation stays alive through NAME_01 and WAIT_API, which is why it can be refreshed
		// here.
		if(context.result != AGAPI.APIResult.Success)
		{
			m_step = (int)eMODE.FORMATION;
		}else{
			m_formation.re_set_team_name();
			m_step = (int)eMODE.FORMATION;
		}
	}

	private void UpdateDialog03()
	{
		if(m_dialog.is_end() == true)
		{
			// Answering yes accepts the formation as it is and rebuilds the top screen. Answering
			// no keeps the formation view, which was never released, for further editing.
			if(m_dialog.get_press_button() == 63)		// はい
			{
				m_dialog.release();
				m_dialog = null;

				m_formation.release();
				m_formation = null;

				m_top = new CUiGarageTeamSelectTop();
				m_top.initialize(m_form_chk);

				m_step = (int)eMODE.TOP;
				return;
			}
			if(m_dialog.get_press_button() == 62)		// いいえ
			{
				m_dialog.release();
				m_dialog = null;

				m_step = (int)eMODE.FORMATION;
				return;
			}
		}
	}


	private void Region()
	{
		// When check_run is false, the formation view stays alive under the confirmation dialog so
		// that a "no" answer can return to it unchanged.
		if( ( m_formation.check_run() == true ))
		{
			m_formation.release();
			m_formation = null;
			
			m_top = new CUiGarageTeamSelectTop();
			m_top.initialize(m_form_chk);

			m_step = (int)eMODE.TOP;
		}
		else
		{
			m_dialog = new CUiMessageWindow();
			m_dialog.initialize(
				0,
				1,
				LAYER.DIALOG
			);
			m_dialog.set_text("このチームには「自走不能」のクルマが含まれています。\r\nこのままでは出撃できませんがよろしいですか？\r\n編成しなおす場合は「キャンセル」を選択してください。");
			m_step = (int)eMODE.DIALOG_03;
		}
		
		return;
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
