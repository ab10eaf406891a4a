/*
 * Lets the player rename one tank through a tank picker, a name dialog with an on-screen keyboard
 * and a server call that stores the name. update drives eMODE: NORMAL runs the picker and waits
 * for the rename button, and DIALOG_01 runs the dialog and keyboard. WAIT_API has no case in
 * update, so nothing runs until the set_name coroutine puts the mode back to NORMAL. RELEASE, set
 * by the return button, makes is_end true.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CUiGarageCustomName
{
	private enum eMODE
	{
		NORMAL = 0,
		DIALOG_01 = 1,
		WAIT_API = 2,
		RELEASE = 3,
	}

	private CUiGarageCustomKurumaSelect kuruma_select;
	private CUiMessageWindow message_window;
	/// <summary>
	/// While true, update_dialog_01 polls only the keyboard and skips the dialog checks.
	/// </summary>
	private bool keyboard_open;
	private eMODE mode;

	public void initialize()
	{
		kuruma_select = new CUiGarageCustomKurumaSelect();
		kuruma_select.initialize(false);
		CUiGarage.set_system_message("名前は1文字以上8文字以内でつけてください。");
		mode = eMODE.NORMAL;
	}

	public void release()
	{
		if (kuruma_select != null)
		{
			kuruma_select.release();
			kuruma_select = null;
		}
		if (message_window != null)
		{
			message_window.release();
			message_window = null;
		}
	}

	public void update()
	{
		switch (mode)
		{
		case eMODE.NORMAL:
			update_normal();
			break;
		case eMODE.DIALOG_01:
			update_dialog_01();
			break;
		}
	}

	private void update_normal()
	{
		kuruma_select.update();
		switch (InputManager.GetTouchBtnId(false))
		{
		case 68:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				message_window = new CUiMessageWindow();
				message_window.initialize(7, 1, LAYER.DIALOG);
				// The label shows the tank number modulo 200 plus one, so tank number 203 appears
				// as 4.
				message_window.set_text(string.Format("クルマ{0}\r\n名前を登録してください。", kuruma_select.get_select_tank_number() % 200 + 1));
				message_window.set_find_text(UserWork.GetTank(kuruma_select.get_select_tank_number()).name);
				mode = eMODE.DIALOG_01;
			}
			break;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			mode = eMODE.RELEASE;
		}
	}

	private void update_dialog_01()
	{
		if (keyboard_open)
		{
			// A null result means editing is still in progress. A finished text is cut to its
			// first 15 characters, written into the dialog, and the keyboard is closed.
			string text = InputManager.UpdateKeyboard(14);
			if (text != null)
			{
				if (15 < text.Length)
				{
					text = text.Substring(0, 15);
				}
				message_window.set_find_text(text);
				InputManager.EndKeyboard();
				keyboard_open = false;
			}
			return;
		}
		// The keyboard opens with the name the dialog currently holds.
		if (message_window.is_keyboard())
		{
			InputManager.StartKeyboard(message_window.get_find_text(), TouchScreenKeyboardType.Default);
			keyboard_open = true;
			return;
		}
		if (message_window.is_end())
		{
			// Button 63 saves the name and button 62 cancels.
			if (message_window.get_press_button() == 63)
			{
				// The name is read before the window is released and discarded.
				string name = message_window.get_find_text();
				message_window.release();
				message_window = null;
				GL.StartCoroutine(set_name(kuruma_select.get_select_tank_number(), name));
				mode = eMODE.WAIT_API;
				return;
			}
			if (message_window.get_press_button() == 62)
			{
				message_window.release();
				message_window = null;
				mode = eMODE.NORMAL;
				return;
			}
		}
	}

	private IEnumerator set_name(int select, string name)
	{
		_STANK tank = UserWork.GetTank(select);
		tank.name = name;
		AGAPI.Context_ArrayT<AGSetFrame> ctx = AGAPI.SetTank(select, tank);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		// Both results return to NORMAL; only a zero result refreshes the picker with set_kuruma
		// so it shows the new name.
		if (ctx.result != 0)
		{
			mode = eMODE.NORMAL;
		}
		else
		{
			kuruma_select.set_kuruma(kuruma_select.get_select_tank_number());
			mode = eMODE.NORMAL;
		}
	}

	public bool is_end()
	{
		if (mode == eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
}
