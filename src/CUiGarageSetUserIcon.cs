/*
 * Drives the user icon change flow as a state machine stepped by update(), holding the top screen,
 * the character select, the confirm screen and a message window as it moves between them. From the
 * top screen the player either resets to the default icon through a confirm dialog, or picks a
 * character and confirms it. Both paths call the SetIcon API in a coroutine, which shows a result
 * dialog and sets the next mode when the call succeeds. Closing a result dialog rebuilds the top
 * screen, and the return button there ends the flow, after which is_end() is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUiGarageSetUserIcon
{
	private enum eMODE
	{
		TOP = 0,
		SELECT,
		CHECK,
		DIALOG_01,
		DIALOG_02,
		DIALOG_03,
		WAIT_API,
		RELEASE,
	}
	
	private CUiGarageSetUserIconTop gg_set_top = null;
	private CUiGarageChallengeDataChara gg_set_slct = null;
	private CUiGarageSetUserIconCheck gg_set_chck = null;

	private CUiMessageWindow gg_dialog = null;


	/// <summary>
	/// Character id sent to SetIcon; -1 for the default choice.
	/// </summary>
	private int gg_select;
	/// <summary>
	/// Tells wait_login_api which result dialog to show; reset after use.
	/// </summary>
	private bool gg_is_default_set;
	private int gg_mode;

	public void initialize()
	{
		gg_set_top = new CUiGarageSetUserIconTop();
		gg_set_top.initialize();
		gg_is_default_set = false;
		gg_mode = (int)eMODE.TOP;
	}
	
	public void release()
	{
		// Releases whichever screens and dialog are still held, so it works from any mode.
		if ( gg_set_top != null )
		{
			gg_set_top.release();
			gg_set_top = null;
		}
		if ( gg_set_slct != null )
		{
			gg_set_slct.release();
			gg_set_slct = null;
		}
		if ( gg_set_chck != null )
		{
			gg_set_chck.release();
			gg_set_chck = null;
		}
		if ( gg_dialog != null )
		{
			gg_dialog.release();
			gg_dialog = null;
		}
	}
	
	public void update()
	{
		// WAIT_API has no case: only wait_login_api can change the mode out of it.
		switch ( gg_mode )
		{
		case (int)eMODE.TOP:
			update_top();
			break;

		case (int)eMODE.SELECT:
			update_select();
			break;

		case (int)eMODE.CHECK:
			update_check();
			break;
			
		case (int)eMODE.DIALOG_01:
			update_dialog_01();
			break;
			
		case (int)eMODE.DIALOG_02:
			update_dialog_02();
			break;

		case (int)eMODE.DIALOG_03:
			update_dialog_03();
			break;
		}
	}

	// TOP画面更新.
	private void update_top()
	{
		switch ( (BTN_ID)InputManager.GetTouchBtnId() )
		{
		case BTN_ID.NONE:
			break;
			
		case BTN_ID.USER_ICON_DEF:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				// The gray fade behind the dialog is ended again when the dialog is cancelled or
				// the result dialog closes.
				FadeManager.PlayGray( 1.0f, LAYER.DIALOG, 0.0f );
				gg_dialog = new CUiMessageWindow();
				gg_dialog.initialize( 0, 1, LAYER.DIALOG );
				gg_dialog.set_text( "設定をデフォルトに変更すると\r\n自動的にリーダーキャラクターが\r\nユーザーアイコンとして表示されます。\r\n変更しますか？" );
				gg_mode = (int)eMODE.DIALOG_02;
			}
			break;
			
		case BTN_ID.USER_ICON_CGE:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				// The top screen is released before the select screen is created, so only one of
				// them exists at a time.
				gg_set_top.release();
				gg_set_top = null;
				gg_set_slct = new CUiGarageChallengeDataChara();
				gg_set_slct.initialize( true );
				gg_mode = (int)eMODE.SELECT;
			}
			break;
		}
		
		if ( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			gg_mode = (int)eMODE.RELEASE;
		}
	}
	
	// キャラクターセレクト画面更新.
	private void update_select()
	{
		gg_set_slct.update();
		if ( gg_set_slct.get_press_button() > 0 )
		{
			// 押されたボタンId=1000+chara_zukan_id.
			int chara_zukan_id = gg_set_slct.get_zukan_chara_id( gg_set_slct.get_press_button()-1000 );
			// Example: button 1003 gives list index 3; a negative id from get_zukan_chara_id is
			// refused with the NG sound.
			if ( chara_zukan_id >= 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				gg_select = chara_zukan_id;
				// The select screen stays alive with touch off under the confirm screen, so
				// cancelling can return to it directly.
				gg_set_slct.set_enable_touch( false );
				gg_set_chck = new CUiGarageSetUserIconCheck();
				gg_set_chck.initialize( gg_select );
				gg_mode = (int)eMODE.CHECK;
			}
			else
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
			}
		}

		if ( CUiGarage.is_press_return() )
		{
			gg_set_slct.release();
			gg_set_slct = null;
			gg_set_top = new CUiGarageSetUserIconTop();
			gg_set_top.initialize();
			gg_mode = (int)eMODE.TOP;
		}
	}
	
	// 確認画面更新.
	private void update_check()
	{
		gg_set_chck.update();
		switch ( (BTN_ID)InputManager.GetTouchBtnId() )
		{
		case BTN_ID.NONE:
			break;

		case BTN_ID.GENE03:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				gg_set_chck.release();
				gg_set_chck = null;
				// The select screen is kept until the success dialog closes in update_dialog_01.
				GL.StartCoroutine( wait_login_api() );
				gg_mode = (int)eMODE.WAIT_API;
			}
			break;
			
		case BTN_ID.GENE02:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				gg_set_chck.release();
				gg_set_chck = null;
				gg_set_slct.set_enable_touch( true );
				gg_mode = (int)eMODE.SELECT;
			}
			break;
		}
	}
	
	// 設定完了画面（ユーザーアイコン変更）表示処理.
	private void update_dialog_01()
	{
		// Closing the success dialog tears down the select screen and returns to a freshly built
		// top screen.
		if ( gg_dialog.is_end() )
		{
			gg_dialog.release();
			gg_dialog = null;
			gg_set_slct.release();
			gg_set_slct = null;
			gg_set_top = new CUiGarageSetUserIconTop();
			gg_set_top.initialize();
			FadeManager.EndGray();
			gg_mode = (int)eMODE.TOP;
			return;
		}
	}

	// 確認画面（設定をデフォルトに変更する）表示処理.
	private void update_dialog_02()
	{
		if ( gg_dialog.is_end() )
		{
			// Only the GENE03 and GENE02 buttons are handled; GENE03 confirms the reset, and
			// GENE02 returns to the top screen with nothing sent.
			if ( gg_dialog.get_press_button() == (int)BTN_ID.GENE03 )
			{
				gg_dialog.release();
				gg_dialog = null;
				gg_is_default_set = true;
				gg_select = -1;
				GL.StartCoroutine( wait_login_api() );
				gg_mode = (int)eMODE.WAIT_API;
			}
			else if ( gg_dialog.get_press_button() == (int)BTN_ID.GENE02 )
			{
				gg_dialog.release();
				gg_dialog = null;
				FadeManager.EndGray();
				gg_mode = (int)eMODE.TOP;
			}
		}
	}

	// 設定完了画面（設定をデフォルトに変更する）表示処理.
	private void update_dialog_03()
	{
		if ( gg_dialog.is_end() )
		{
			gg_dialog.release();
			gg_dialog = null;
			// The top screen is rebuilt because it reads UserWork.UserIcon only when it loads.
			gg_set_top.release();
			gg_set_top = new CUiGarageSetUserIconTop();
			gg_set_top.initialize();
			FadeManager.EndGray();
			gg_mode = (int)eMODE.TOP;
			return;
		}
	}
	
	// APIの終了を待つ処理.
	private IEnumerator wait_login_api()
	{
		// Success opens a result dialog and sets the matching dialog mode; any other result ends
		// the coroutine with no further step.
		AGAPI.Context<AGLogin> ctx = AGAPI.Support.SetIcon( gg_select );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );
		if ( ctx.result != AGAPI.APIResult.Success )
		{
			yield break;
		}
		else
		{
			if ( gg_is_default_set == true )
			{
				gg_dialog = new CUiMessageWindow();
				gg_dialog.initialize( 2, 1, LAYER.DIALOG );
				gg_dialog.set_text( "デフォルトの設定に変更しました。" );
				gg_is_default_set = false;
				gg_mode = (int)eMODE.DIALOG_03;
				yield break;
			}
			
			// ダイアログ操作.
			gg_dialog = new CUiMessageWindow();
			gg_dialog.initialize( 2, 1, LAYER.DIALOG );
			gg_dialog.set_text( "ユーザーアイコンを変更しました。" );
			gg_mode = (int)eMODE.DIALOG_01;
			yield break;
		}
	}

	public bool is_end()
	{
		if ( gg_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		
		return false;
	}

}
