/*
 * Game settings screen. A window edits a config. On confirm, the config is applied locally and
 * sent to the server: it is saved if the server accepts it, and the previous config is restored if
 * not. Cancel calls set_cancel on the window and ends the screen. OPTION handles input, WAIT_API
 * covers the coroutine, and RELEASE is the final state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*---------------------------------------------------------------------------*/
// ゲーム設定
/*---------------------------------------------------------------------------*/
public class CUiGarageSetOption
{
	// メンバ定義
	private CUiGarageSetOptionWindow	m_window;				// ゲーム設定
	private eMODE						m_mode;					// モード

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetOption()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize(LAYER layer = LAYER.UI)
	{
		m_window = new CUiGarageSetOptionWindow();
		// layer defaults to LAYER.UI.
		m_window.initialize(layer);

		m_mode = eMODE.OPTION;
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
		switch(m_mode) {
		case eMODE.OPTION:
			update_option();
			break;
		}
	}

	private void update_option()
	{
		// Actions below fire only on a touch release over the button, so holding it does nothing.
		BTN_ID btnID = (BTN_ID)InputManager.GetTouchBtnId(false);
		
		switch (btnID) {
		// 何でもないエリア
		case BTN_ID.NONE:
			break;

		// 決定
		case BTN_ID.GENE03:
			if (InputManager.IsRelease(true) == true) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// update has no case for WAIT_API, so input stops while the save runs.
				GL.StartCoroutine(saveGameConfig());
				m_mode = eMODE.WAIT_API;
			}
			break;
			
		// キャンセル
		case BTN_ID.GENE02:
			if (InputManager.IsRelease(true) == true) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_window.set_cancel();
				m_mode = eMODE.RELEASE;
			}
			break;
		}
	}

	private IEnumerator saveGameConfig()
	{
		// The current global config is kept so it can be restored if the server call fails.
		var backup = mm4.g_config;
		mm4.g_config = m_window.config;
		// Applied before the server call. The coroutine then waits for PushNotification to be idle
		// before sending.
		mm4.g_config.Apply ();
		yield return GL.StartCoroutine (PushNotification.WaitForIdle ());

		var ctx = AGAPI.Support.SetOption (m_window.config);
		yield return GL.StartCoroutine (ctx.WaitForAPI ());

		if (ctx.result == AGAPI.APIResult.Success) {
			// Saved only after the server accepts the options.
			mm4.g_config.Save();
		} else {
			// The previous config is reapplied, followed by the same idle wait.
			mm4.g_config = backup;
			mm4.g_config.Apply ();
			yield return GL.StartCoroutine (PushNotification.WaitForIdle ());
		}

		// Both outcomes end the screen.
		m_mode = eMODE.RELEASE;
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    終了確認
	/*------------------------------------------------------------------------*/
	public bool is_end()
	{
		if (m_mode == eMODE.RELEASE) {
			return true;
		}
		return false;
	}

	/// モード
	private enum eMODE
	{
		OPTION = 0,			// オプション
		WAIT_API,			// サーバとの同期中
		RELEASE,			// 開放
	}
}
