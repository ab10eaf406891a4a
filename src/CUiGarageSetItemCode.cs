/*
 * Lets the player enter a present code, sends it to the server, and lists the items received. In
 * CODE_INPUT an input dialog is open. If the dialog asks for the keyboard, KEYBOARD mode polls the
 * on-screen keyboard and writes the result back. On confirm, the input dialog is released and a
 * coroutine sends the code while the mode is WAIT_API. On success it opens a close-only dialog
 * listing the items (ITEM_GET). Cancel, a failed send, or closing that dialog all end in RELEASE.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/*---------------------------------------------------------------------------*/
// プレゼントコード入力
/*---------------------------------------------------------------------------*/
public class CUiGarageSetItemCode
{
	// メンバ定義
	private CUiGarageSetItemCodeList	m_list;				// リストデータ
	/// <summary>
	/// Holds the input dialog and later the result dialog. It is null while the request is pending.
	/// </summary>
	private CUiMessageWindow			m_dialog;			// ダイアログ
	private eMODE						m_mode;

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetItemCode()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize()
	{
		m_dialog = new CUiMessageWindow();
		m_dialog.initialize((int)BTN.INPUT, 1, LAYER.DIALOG);
		m_dialog.set_text("プレゼントコードを入力してください");
		m_mode = eMODE.CODE_INPUT;
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    解放
	/*------------------------------------------------------------------------*/
	public void release()
	{
		if (m_dialog != null) {
			m_dialog.release();
			m_dialog = null;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public void update()
	{
		switch (m_mode) {
		case eMODE.CODE_INPUT: 
			update_code_input();
			break;
		case eMODE.KEYBOARD:
		{
			// Returns null until keyboard input has finished, so this mode keeps polling until
			// then.
			var imetext = InputManager.UpdateKeyboard(16);
			if (imetext != null)
			{
				// The text is written into the dialog and the keyboard is closed. The mode then
				// returns to input, so the player can confirm.
				m_dialog.set_find_text(imetext);
				m_dialog.set_find_text_size(52);
				InputManager.EndKeyboard();
				m_mode = eMODE.CODE_INPUT;
			}
		}
			break;
		case eMODE.ITEM_GET:
			update_item_get();
			break;
		}
	}
	
	private void update_code_input()
	{
		// Checked first. On a frame when the keyboard opens, no button result is read.
		if (m_dialog.is_keyboard()) {
			m_mode = eMODE.KEYBOARD;
			// The keyboard starts with the dialog's current text, so editing continues from it.
			InputManager.StartKeyboard (m_dialog.get_find_text(), TouchScreenKeyboardType.ASCIICapable);
			return;
		}
		
		if (m_dialog.is_end() == true) {
			if (m_dialog.get_press_button() == (int)BTN_ID.GENE03) {
				// The code is read before the dialog is released.
				string code = m_dialog.get_find_text();
				m_dialog.release();
				m_dialog = null;
				// update has no case for WAIT_API, so nothing runs until the coroutine sets
				// ITEM_GET or RELEASE.
				GL.StartCoroutine(sendItemInputCode(code));
				m_mode = eMODE.WAIT_API;
				return;
			} else if (m_dialog.get_press_button() == (int)BTN_ID.GENE02) {
				m_dialog.release();
				m_dialog = null;
				m_mode = eMODE.RELEASE;
				return;
			}
		}
	}

	// プレゼントコード送信
	private IEnumerator sendItemInputCode(string code)
	{
		var ctx = AGAPI.Support.PresentCodeInput (code);
		yield return GL.StartCoroutine (ctx.WaitForAPI ());
		
		if (ctx.result == AGAPI.APIResult.Success) {
			string str = "以下のアイテムがプレゼントボックスへ送られました。";
			// Adds one line per item, built from its list id and count. Two items give the header
			// plus two lines.
			var list = ctx.value.get_item_list;
			for (int i = 0; i < list.Length; i++)
			{
				var item = list[i];
				str += Environment.NewLine;
				str += "『" + DATA.GetItemText((ushort)item.get_item_list_id, (uint)item.get_item_num) + "』";
			}
			m_dialog = new CUiMessageWindow();
			m_dialog.initialize((int)BTN.CLOSE, 1, LAYER.DIALOG);
			m_dialog.set_text(str);
			m_mode = eMODE.ITEM_GET;
		} else {
			// 送信失敗
			m_mode = eMODE.RELEASE;
		}
	}
	
	private void update_item_get()
	{
		// Any button that finishes this dialog ends the screen.
		if (m_dialog.is_end() == true) {
			m_dialog.release();
			m_dialog = null;
			m_mode = eMODE.RELEASE;
			return;
		}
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
		CODE_INPUT = 0,
		KEYBOARD,				// 入力ボックス
		WAIT_API,
		ITEM_GET,				// アイテム取得
		RELEASE,				// 開放
	}
}
