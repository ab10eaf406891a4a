/*
 * Runs the user name change as one input dialog whose text field starts with the current name.
 * Tapping the field opens the native keyboard, and its result is copied back into the field;
 * confirming sends the text to the SetName API in a coroutine. A failed call reopens the dialog,
 * and success or cancel sets the RELEASE mode so is_end() turns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザーの名前を入力する処理
/// 変更はダイアログ内でしか行わない
/// </summary>
public class CUiGarageUserName
{
	private enum eMODE
	{
		DIALOG_01 = 0,
		DIALOG_03,
		WAIT_API,
		RELEASE,
	}
	
	// コンストラクタ.
	public CUiGarageUserName()
	{
	}
	
//--------------------------------------------------------------------------------
//名前の入力
	CUiMessageWindow gg_dialog;
	/// <summary>
	/// True while the native keyboard is open; starts false.
	/// </summary>
	bool gg_flag;
	int gg_mode;
	/// <summary>
	/// Taken from UserWork.UserName when the object is built, then replaced by each keyboard
	/// result, so a reopened dialog shows the last text typed.
	/// </summary>
	string work_user_name = UserWork.UserName;
	// 初期化.
	public void initialize()
	{
		ug_input_username();
	}
	
	void ug_input_username()
	{
		gg_dialog = new CUiMessageWindow();
		gg_dialog.initialize( 7, 1, LAYER.DIALOG );
		gg_dialog.set_text( "名前を入力してください。\r\n<color=red>（１～８文字入力できます。）</color>" );
		gg_dialog.set_find_text( work_user_name );
		gg_mode = 0;
	}

//--------------------------------------------------------------------------------
//共通処理
	// リリース.
	public void release()
	{
		if ( gg_dialog != null )
		{
			gg_dialog.release();
			gg_dialog = null;
		}
	}
	
//--------------------------------------------------------------------------------
//制御系
	// 更新.
	public void update()
	{
		switch ( gg_mode )
		{
		case (int)eMODE.DIALOG_01:
			update_input_username();
			break;

		case (int)eMODE.DIALOG_03:
			update_dialog_03();
			break;
		}
	}
	
	/// <summary>
	/// ニックネーム入力処理
	/// </summary>
	private void update_input_username()
	{
		if ( gg_dialog.is_end() )
		{
			if ( gg_dialog.get_press_button() == (int)BTN_ID.GENE03 )
			{
				string str = gg_dialog.get_find_text();//入力テキストの取得
				gg_dialog.release();//ダイアログの解放
				gg_dialog = null;//処理フラグを折る
				GL.StartCoroutine( wait_login_api( str ) );
				gg_mode = (int)eMODE.WAIT_API;
				return;
			}
			if ( gg_dialog.get_press_button() == (int)BTN_ID.GENE02 )
			{
				gg_dialog.release();
				gg_dialog = null;
				gg_mode = (int)eMODE.RELEASE;
				return;
			}
		}

		if ( !gg_flag )
		{
			// UpdateKeyboard returns null while typing is still under way, so the field is updated
			// and the keyboard closed only once a result arrives.
			if ( gg_dialog.is_keyboard() )
			{
				gg_flag = true;
				InputManager.StartKeyboard( work_user_name );
			}
		}
		else
		{
			work_user_name = InputManager.UpdateKeyboard( 14 );//文字数ここで設定
			if ( work_user_name != null )
			{
				gg_dialog.set_find_text( work_user_name );
				InputManager.EndKeyboard();
				gg_flag = false;//フラグをおる
			}
		}
	}

	private void update_dialog_03()
	{
		if ( gg_dialog.is_end() )
		{
			gg_dialog.release();
			gg_dialog = null;
			ug_input_username();
		}
	}

	/// <summary>
	/// 変更APIを叩く処理
	/// </summary>
	private IEnumerator wait_login_api( string username )
	{
		AGAPI.Context<AGLogin> ctx = AGAPI.Support.SetName( username );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );
		
		//エラーであったら、もう一度ダイアログを表示
		//成功なら、解放
		if ( ctx.result != AGAPI.APIResult.Success )
		{
			// Reopens the input dialog filled with work_user_name.
			ug_input_username();
			yield break;
		}
		else
		{
			gg_mode = (int)eMODE.RELEASE;
			yield break;
		}
	}
	//--------------------------------------------------------------------------------
	
	public bool is_end()
	{
		if ( gg_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		
		return false;
	}
}
