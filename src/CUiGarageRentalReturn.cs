/*
 * Runs the rental return flow as a mode-driven state machine that creates and releases sub-screens
 * as the player moves between them. initialize adds a UI camera, loads the friend's character and
 * tank textures when rental info exists, and starts in the texture-loading mode. Once loading
 * ends, the top screen or the vehicle screen opens, depending on the init mode. Confirming in the
 * check dialog calls the release API from a coroutine and shows a message, then either a friend
 * screen or the end. The owner polls is_end and is_return for modes 8 and 9, and must call
 * release, which frees every live sub-screen and the camera.
 */
using System.Collections;
using System.Collections.Generic;
using static AGAPI;
using UnityEngine;

public class CUiGarageRentalReturn
{
	public enum eINIT_MODE
	{
		TOP,
		KURUMA
	}

	private enum eMODE
	{
		TOP,
		KURUMA,
		CHARA,
		RETURN_CHECK,
		DIALOG,
		FRIEND_CHECK,
		LOAD_TEXTURE,
		WAIT_API,
		RELEASE,
		RETURN
	}

	private CUiGarageRentalReturnTop m_top;

	private CUiGarageRentalTab m_tab;

	private CUiGarageRentalReturnKuruma m_kuruma;

	private CUiGarageRentalReturnChara m_chara;

	private CUiGarageRentalReturnCheck m_check;

	private CUiGarageRentalFriend m_friend;

	private CUiMessageWindow m_message;

	private Camera m_camera;

	private LAYER m_layer;

	/// <summary>
	/// 0 when the flow started on the top screen, 1 when it started on the vehicle screen. From the
	/// vehicle or character screen, back returns to the top screen for 0 and ends the flow in mode
	/// 8 for 1.
	/// </summary>
	private int m_return_kind;

	private AGFriend friend;

	/// <summary>
	/// Mode to go back to when the check dialog is cancelled: 0 top, 1 vehicle, 2 character. Every
	/// path into the check dialog sets this first.
	/// </summary>
	private int m_return_seq;

	/// <summary>
	/// Holds an eMODE value as an int; update has no case for 7, 8 or 9, so those modes only wait
	/// or are read by is_end and is_return.
	/// </summary>
	private int m_mode;

	private int m_init_mode;

	public void initialize(int a_init_mode = 0, LAYER a_layer = LAYER.UI)
	{
		m_layer = a_layer;
		m_camera = GL.AddCameraUiEx(" for RentalReturn", m_layer);
		m_camera.transform.position = new Vector3(0f, 0f, -1200f);
		m_camera.farClipPlane = 2000f;
		m_camera.depth = 2f;
		if (UserWork.RentalInfo != null)
		{
			friend = UserWork.RentalInfo.friend;
			UserWork.SetPreview(friend.another_rental);
			load_character_file();
		}
		// Values other than 0 and 1 leave m_init_mode at its default 0, so the top screen opens.
		if (a_init_mode == 0)
		{
			m_init_mode = 0;
		}
		if (a_init_mode == 1)
		{
			m_init_mode = 1;
		}
		// Starting in texture loading means no screen is built until the files requested above
		// finish loading.
		m_mode = 6;
	}

	public void release()
	{
		// A set friend is taken as the sign that the character files were loaded.
		if (friend != null)
		{
			unload_character_file();
		}
		if (m_top != null)
		{
			m_top.release();
			m_top = null;
		}
		if (m_tab != null)
		{
			m_tab.release();
			m_tab = null;
		}
		if (m_kuruma != null)
		{
			m_kuruma.release();
			m_kuruma = null;
		}
		if (m_chara != null)
		{
			m_chara.release();
			m_chara = null;
		}
		if (m_check != null)
		{
			m_check.release();
			m_check = null;
		}
		if (m_friend != null)
		{
			m_friend.release();
			m_friend = null;
		}
		if (m_message != null)
		{
			m_message.release();
			m_message = null;
		}
		GL.DeleteCameraEx(m_camera);
	}

	public void update()
	{
		switch (m_mode)
		{
		case 0:
			update_top();
			break;
		case 1:
			update_kuruma();
			break;
		case 2:
			update_chara();
			break;
		case 3:
			update_check();
			break;
		case 5:
			update_friend_check();
			break;
		case 4:
			update_dialog();
			break;
		case 6:
			update_load_texture();
			break;
		}
	}

	private void update_top()
	{
		m_top.update();
		switch (InputManager.GetTouchBtnId())
		{
		case 508:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_check = new CUiGarageRentalReturnCheck();
				m_check.initialize(LAYER.USER_6);
				// A cancel from this dialog returns to mode 0 through m_return_seq.
				m_return_seq = 0;
				m_mode = 3;
			}
			break;
		case 509:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The top screen is released, not hidden, and the tab and vehicle screens are
				// built on the same layer.
				m_top.release();
				m_top = null;
				m_tab = new CUiGarageRentalTab();
				m_tab.initialize();
				m_tab.set_layer(m_layer);
				m_kuruma = new CUiGarageRentalReturnKuruma();
				m_kuruma.initialize(m_layer);
				m_mode = 1;
			}
			break;
		}
		// Back is tested after the button handling on every frame and sends the flow to mode 9,
		// which is_return reports.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = 9;
		}
	}

	private void update_kuruma()
	{
		m_tab.update();
		m_kuruma.update();
		switch (InputManager.GetTouchBtnId())
		{
		// Button 496 swaps the vehicle screen for the character screen; the tab stays alive across
		// both.
		case 496:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kuruma.release();
				m_kuruma = null;
				m_chara = new CUiGarageRentalReturnChara();
				m_chara.initialize(m_layer);
				m_mode = 2;
			}
			break;
		case 193:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The vehicle screen stays built under the check dialog with touch off, and
				// update_check re-enables it on cancel.
				m_kuruma.set_enable_touch(false);
				m_check = new CUiGarageRentalReturnCheck();
				m_check.initialize(LAYER.USER_3);
				m_return_seq = 1;
				m_mode = 3;
			}
			break;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_tab.release();
			m_tab = null;
			m_kuruma.release();
			m_kuruma = null;
			// Where back leads depends on how the flow started; see m_return_kind.
			if (m_return_kind == 0)
			{
				m_top = new CUiGarageRentalReturnTop();
				m_top.initialize();
				m_top.set_layer(m_layer);
				m_mode = 0;
			}
			if (m_return_kind == 1)
			{
				m_mode = 8;
			}
		}
	}

	private void update_chara()
	{
		m_chara.update();
		switch (InputManager.GetTouchBtnId())
		{
		case 487:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_chara.release();
				m_chara = null;
				m_kuruma = new CUiGarageRentalReturnKuruma();
				m_kuruma.initialize(m_layer);
				m_mode = 1;
			}
			break;
		case 193:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_chara.set_enable_touch(false);
				m_check = new CUiGarageRentalReturnCheck();
				m_check.initialize(LAYER.USER_3);
				m_return_seq = 2;
				m_mode = 3;
			}
			break;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_tab.release();
			m_tab = null;
			m_chara.release();
			m_chara = null;
			if (m_return_kind == 0)
			{
				m_top = new CUiGarageRentalReturnTop();
				m_top.initialize();
				m_top.set_layer(m_layer);
				m_mode = 0;
			}
			if (m_return_kind == 1)
			{
				m_mode = 8;
			}
		}
	}

	private void update_check()
	{
		m_check.update();
		switch (InputManager.GetTouchBtnId())
		{
		// Button 495 confirms: the dialog is released, friend is re-read from rental info, and
		// mode 7 waits while press_return_button runs the API call.
		case 495:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.HENKYAKU);
				m_check.release();
				m_check = null;
				friend = UserWork.RentalInfo.friend;
				GL.StartCoroutine(press_return_button());
				m_mode = 7;
			}
			break;
		case 494:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_check.release();
				m_check = null;
				if (m_return_seq == 1)
				{
					m_kuruma.set_enable_touch(true);
				}
				if (m_return_seq == 2)
				{
					m_chara.set_enable_touch(true);
				}
				// m_return_seq equals the mode that opened the dialog, so cancel goes back to the
				// same screen.
				m_mode = m_return_seq;
			}
			break;
		}
	}

	private void update_friend_check()
	{
		m_friend.update();
		if (m_friend.is_end())
		{
			m_friend.release();
			m_friend = null;
			m_mode = 8;
		}
	}

	private void update_dialog()
	{
		if (m_message.is_end())
		{
			m_message.release();
			m_message = null;
			// A friend status of 1 ends the flow directly; any other status shows the friend
			// screen first, which then ends in mode 8.
			if (friend.status != 1)
			{
				m_friend = new CUiGarageRentalFriend();
				m_friend.initialize(friend);
				m_mode = 5;
			}
			else
			{
				m_mode = 8;
			}
		}
	}

	private void update_load_texture()
	{
		if (!CUiManager.is_file_load_end())
		{
			return;
		}
		if (m_init_mode == 0)
		{
			m_top = new CUiGarageRentalReturnTop();
			m_top.initialize();
			m_top.set_layer(m_layer);
			m_return_kind = 0;
			m_return_seq = 8;
			m_mode = 0;
		}
		if (m_init_mode == 1)
		{
			m_tab = new CUiGarageRentalTab();
			m_tab.initialize();
			m_tab.set_layer(m_layer);
			m_kuruma = new CUiGarageRentalReturnKuruma();
			m_kuruma.initialize(m_layer);
			m_return_kind = 1;
			m_return_seq = 8;
			m_mode = 1;
		}
	}

	private IEnumerator press_return_button()
	{
		// Rental.Release starts the API call, and the coroutine waits on its context before
		// reading the result.
		Context<object> ctx = Rental.Release();
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (ctx.result != AGAPI.APIResult.Success)
		{
			// On any result other than Success the coroutine stops and m_mode stays 7.
			yield break;
		}
		m_message = new CUiMessageWindow();
		m_message.initialize(2, 1, LAYER.DIALOG);
		m_message.set_text("レンタルタンクを返却しました。");
		// Mode 4 hands control to update_dialog, which waits for the message window to finish.
		m_mode = 4;
	}

	public bool is_end()
	{
		if (m_mode == 8)
		{
			return true;
		}
		return false;
	}

	public bool is_return()
	{
		if (m_mode == 9)
		{
			return true;
		}
		return false;
	}

	private void load_character_file()
	{
		CUiManager.load_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
		// The icon path comes from the picture number of the friend's user icon item, zero padded
		// to three digits; for example, pic 7 gives icon_charabig007.
		GDCItemData item_data = new GDCItemData(friend.glory_history.user_icon);
		int pic = item_data.GetCHARACTER().pic;
		string arg = string.Format("{0:D3}", pic);
		CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg);
		CUiManager.load_file_tank(110);
	}

	private void unload_character_file()
	{
		// Builds the same paths as load_character_file so each loaded texture is released, reading
		// the preview serial and friend again at release time.
		CUiManager.release_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
		GDCItemData item_data = new GDCItemData(friend.glory_history.user_icon);
		int pic = item_data.GetCHARACTER().pic;
		string arg = string.Format("{0:D3}", pic);
		CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg);
		CUiManager.release_file_tank(110);
	}
}
