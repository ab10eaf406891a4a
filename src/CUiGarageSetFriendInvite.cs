/*
 * Shows the player's invite code and invite count from the server, and copies the code to the
 * clipboard on request. initialize creates the window and starts a coroutine that fetches the
 * data, waits until the window is ready, and then fills it and enters LOOP. If the fetch fails,
 * the coroutine releases the window and goes to END. From LOOP, update handles copy and return
 * input, and OUT waits for the window's out sequence before releasing it. The owner polls is_end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*---------------------------------------------------------------------------*/
// 招待コードセット
/*---------------------------------------------------------------------------*/
public class CUiGarageSetFriendInvite
{
	// メンバ定義
	private eMODE							m_mode;

	/// <summary>
	/// Shared by update and the loadInviteCode coroutine. Either one may release it and null it,
	/// and both then leave the mode at END.
	/// </summary>
	private CUiGarageSetFriendInviteWindow	m_window;

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetFriendInvite()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize()
	{
		m_window = new CUiGarageSetFriendInviteWindow();
		m_window.initialize();
		
		// The window must exist before the coroutine starts, because the coroutine polls it. Until
		// the coroutine finishes, m_mode keeps its default INIT, and update does nothing in that
		// state.
		GL.StartCoroutine(loadInviteCode());
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    解放
	/*------------------------------------------------------------------------*/
	public void release()
	{
		if (m_window != null) {
			m_window.release();
			m_window = null;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public void update()
	{
		switch (m_mode) {
		// 初期化
		case eMODE.INIT:
			break;

		// インイベント
		case eMODE.IN:
			break;

		// 待ち受け
		case eMODE.LOOP:
			update_normal();
			break;

		// アウトイベント
		case eMODE.OUT:
			// Release waits until the window reports its out sequence has ended. END then lets the
			// owner see is_end.
			if (m_window.is_end()) {
				m_window.release();
				m_window = null;
				m_mode = eMODE.END;
			}
			break;

		// 終了
		case eMODE.END:
			break;
		}
	}

	private IEnumerator loadInviteCode()
	{
		var ctx = AGAPI.Support.GetInvite ();
		// The server request and the window's loading run at the same time. The window is only
		// checked after the request completes.
		yield return GL.StartCoroutine (ctx.WaitForAPI ());
		
		// set writes into the window's prefab texts, so the result is applied only once the window
		// reports normal.
		while (!m_window.is_normal ()) {
			yield return null;
		}
		
		if (ctx.result == AGAPI.APIResult.Success) {
			// The count is cast to int. The window shows an empty count for negative values.
			m_window.set (ctx.value.invite_code, (int)ctx.value.invite_count);
			m_mode = eMODE.LOOP;
		} else {
			// 招待コード取得失敗
			m_window.release ();
			m_window = null;
			m_mode = eMODE.END;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    待ち受け
	/*------------------------------------------------------------------------*/
	private void update_normal()
	{
		// OKボタン押下時、クリップボードにコピー
		if (InputManager.IsRelease(true)) {
			// The button id is read on a touch release, so only a completed tap on OPTION01
			// copies. The value copied comes from UserWork.InviteCode.
			BTN_ID id = (BTN_ID)InputManager.GetTouchBtnId(false);
			if (id == BTN_ID.OPTION01) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.REGISTER);
				ClipBoard.ExportString(UserWork.InviteCode);
			}
		}

		// Return starts the window's out sequence. The window itself is released later, in OUT,
		// once it ends.
		if (CUiGarage.is_press_return() == true) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_window.begin_out();
			m_mode = eMODE.OUT;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    終了確認
	/*------------------------------------------------------------------------*/
	public bool is_end()
	{
		return m_mode == eMODE.END;
	}

	/// モード
	private enum eMODE
	{
		INIT = 0,			// 初期化
		IN,					// インイベント
		LOOP,				// 待ち受け
		OUT,				// アウトイベント

		END,
	}
}
