/*
 * Runs the rental screen as a per-frame state machine. update() switches on m_mode, whose values
 * follow eMODE, and each handler reacts to released button ids by creating or releasing sub-panels
 * and moving to the next mode. The user sets search filters, the search API call queues textures
 * for every result, then the user browses offers in a vehicle or character view, picks a rental
 * time and confirms. An existing rental is returned through the release API before the decide API
 * books the new one. API calls run as coroutines while m_mode is 14, which update() ignores, and
 * each coroutine sets the next mode itself.
 */
using System.Collections;
using System.Collections.Generic;

public class CUiGarageRentalRental
{
	/// <summary>
	/// m_mode and m_back_mode hold these values by position: SEARCH is 1, KURUMA 5, CHARA 6, TIME
	/// 7, WAIT_API 14 and RELEASE 15.
	/// </summary>
	private enum eMODE
	{
		ALEADY_RENTAL_DIAG,
		SEARCH,
		SEARCH_TYPE,
		SEARCH_MIN_MONEY,
		SEARCH_MAX_MONEY,
		KURUMA,
		CHARA,
		TIME,
		RENTAL_CHECK,
		RETURN_CHECK,
		FRIEND_CHECK,
		DIALOG01,
		DIALOG02,
		TEXTURE_LOAD,
		WAIT_API,
		RELEASE
	}

	private CUiGarageRentalRentalSearch m_search;

	private CUiGarageRentalMoney m_money;

	private CUiGarageRentalTab m_tab;

	private CUiGarageRentalRentalKuruma m_kuruma;

	private CUiGarageRentalRentalChara m_chara;

	private CUiGarageRentalEntryCheck m_entry_check;

	private CUiGarageRentalReturnCheck m_return_check;

	private CUiGarageRentalFriend m_friend_check;

	private CUiMessageWindow m_window;

	private CUiLoader m_loader;

	/// <summary>
	/// Index into UserWork.RentalSearchFriends of the offer being viewed or rented; change_chara
	/// wraps it into range.
	/// </summary>
	private int m_rental_car_id;

	/// <summary>
	/// Time code 1, 2 or 3 from the time dialog, sent to the decide API; 0 means none chosen.
	/// </summary>
	private int m_rental_time;

	/// <summary>
	/// Owner of the rental being returned, kept so update_dialog02 can choose whether to show the
	/// friend dialog after the return.
	/// </summary>
	private AGFriend m_csUser;

	/// <summary>
	/// Mode restored by back_mode when a time, confirm or return step is cancelled or an API call
	/// fails; set to 5 or 6 when the time dialog opens.
	/// </summary>
	private int m_back_mode;

	private int m_mode;

	/// <summary>
	/// The search filters are static, so values set by one instance survive release and seed the
	/// search panel of the next one.
	/// </summary>
	private static int m_min_money = 101;

	private static int m_max_money = 10000;

	/// <summary>
	/// 2 when the type dialog's "all" choice (517) was taken, 1 for the other choice (518).
	/// </summary>
	private static int m_type = 2;

	public void initialize()
	{
		m_rental_time = 0;
		m_search = new CUiGarageRentalRentalSearch();
		m_search.initialize(m_min_money, m_max_money, m_type);
		m_loader = new CUiLoader();
		m_loader.initialize();
		m_rental_car_id = 0;
		m_back_mode = 1;
		// With a rental already active, a notice dialog is shown first as mode 0, and update()
		// moves to the search panel once it closes.
		if (UserWork.RentalInfo != null)
		{
			m_window = new CUiMessageWindow();
			m_window.initialize(2, 1, LAYER.DIALOG);
			m_window.set_text("新たなクルマをレンタルする場合、\r\n現在レンタル中のレンタルタンクは返却されます。");
			m_mode = 0;
		}
		else
		{
			m_mode = 1;
		}
	}

	public void release()
	{
		// Textures go first, while UserWork.RentalSearchFriends still describes what was loaded for the search
		// results.
		release_textures();
		if (m_search != null)
		{
			m_search.release();
			m_search = null;
		}
		if (m_money != null)
		{
			m_money.release();
			m_money = null;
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
		if (m_entry_check != null)
		{
			m_entry_check.release();
			m_entry_check = null;
		}
		if (m_return_check != null)
		{
			m_return_check.release();
			m_return_check = null;
		}
		if (m_friend_check != null)
		{
			m_friend_check.release();
			m_friend_check = null;
		}
		if (m_window != null)
		{
			m_window.release();
			m_window = null;
		}
	}

	public void update()
	{
		// Modes 14 and 15 have no case: in 14 a coroutine sets the next mode, and 15 is final.
		switch (m_mode)
		{
		case 0:
			if (m_window.is_end())
			{
				m_window.release();
				m_window = null;
				m_mode = 1;
			}
			break;
		case 1:
			update_search();
			break;
		case 2:
			update_search_type();
			break;
		case 3:
		// Minimum and maximum share one handler, which tells them apart by m_mode.
		case 4:
			update_search_money();
			break;
		case 5:
			update_kuruma();
			break;
		case 6:
			update_chara();
			break;
		case 7:
			update_time();
			break;
		case 8:
			update_rental_check();
			break;
		case 9:
			update_return_check();
			break;
		case 10:
			update_friend_check();
			break;
		case 11:
			update_dialog01();
			break;
		case 12:
			update_dialog02();
			break;
		case 13:
			update_texture_load();
			break;
		}
	}

	private void update_search()
	{
		m_search.update();
		// Buttons are read every frame, but each action fires only on release, so holding a button
		// does nothing until it is lifted.
		int touchBtnId = InputManager.GetTouchBtnId(false);
		switch (touchBtnId)
		{
		case 0:
			break;
		// Both ids open the type dialog; update_search_type then reads which choice was made.
		case 517:
		case 518:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_search.open_search_dialog();
				m_mode = 2;
			}
			break;
		// The money dialog opens over the search panel, which stays untouchable until the dialog
		// closes. The minimum dialog gets 1 and the current maximum, the maximum dialog the
		// current minimum and 99999, each after the value being edited.
		case 515:
		case 516:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_search.set_enable_touch(false);
				m_money = new CUiGarageRentalMoney();
				if (touchBtnId == 515)
				{
					m_mode = 3;
					m_money.initialize(m_min_money, 1, m_max_money);
					m_money.set_message("レンタル料金の『最低値』を設定してください。");
				}
				if (touchBtnId == 516)
				{
					m_mode = 4;
					m_money.initialize(m_max_money, m_min_money, 99999);
					m_money.set_message("レンタル料金の『最高値』を設定してください。");
				}
			}
			break;
		// Starting the search drops the search panel; search_coroutine rebuilds it on failure or
		// moves to texture loading on success.
		case 484:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_search.release();
				m_search = null;
				m_rental_car_id = 0;
				GL.StartCoroutine(search_coroutine());
				m_mode = 14;
			}
			break;
		case 483:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_mode = 15;
			}
			break;
		}
		// The return key is checked after the switch, so it ends the screen from the search panel
		// whatever was touched in the same frame.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = 15;
		}
	}

	private void update_search_type()
	{
		// Either choice closes the dialog and returns to the search panel; any other id leaves the
		// dialog open.
		if (!InputManager.IsRelease(true))
		{
			return;
		}
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		case 517:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_search.set_search_type_is_all(true);
			m_type = 2;
			m_search.close_seroch_dialog();
			m_mode = 1;
			break;
		case 518:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_search.set_search_type_is_all(false);
			m_type = 1;
			m_search.close_seroch_dialog();
			m_mode = 1;
			break;
		}
	}

	private void update_search_money()
	{
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		case 484:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// Confirm stores the edited value in the static filter and on the panel; cancel
				// (483) discards it. Both paths re-enable the search panel.
				if (m_mode == 3)
				{
					m_min_money = m_money.money_num;
					m_search.set_min_money(m_min_money);
				}
				if (m_mode == 4)
				{
					m_max_money = m_money.money_num;
					m_search.set_max_money(m_max_money);
				}
				m_money.release();
				m_money = null;
				m_search.set_enable_touch(true);
				m_mode = 1;
			}
			break;
		case 483:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_money.release();
				m_money = null;
				m_search.set_enable_touch(true);
				m_mode = 1;
			}
			break;
		}
	}

	private void update_kuruma()
	{
		// In this view m_rental_car_id does not follow flicks; it is read from select_rental_tank
		// only when 496 or 127 is pressed.
		m_kuruma.update();
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		// 496 switches to the character view of the same offer.
		case 496:
			if (InputManager.IsRelease(true))
			{
				m_rental_car_id = m_kuruma.select_rental_tank;
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kuruma.release();
				m_kuruma = null;
				m_chara = new CUiGarageRentalRentalChara();
				m_chara.initialize(m_rental_car_id, true);
				m_mode = 6;
			}
			break;
		// 127 picks the shown offer: its preview is set, the vehicle view is frozen, and the time
		// dialog opens with mode 5 as the way back.
		case 127:
			if (InputManager.IsRelease(true))
			{
				m_rental_car_id = m_kuruma.select_rental_tank;
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				UserWork.SetPreview(UserWork.RentalSearchFriends[m_rental_car_id].another_rental);
				m_kuruma.set_enable_touch(false);
				m_window = new CUiMessageWindow();
				m_window.initialize(4, 1, LAYER.DIALOG);
				m_window.set_text("レンタルタンクを借りる時間を選択してください。\r\n※規定の時間が過ぎると自動で返却します\r\n（クエスト実行時を除く）");
				m_back_mode = 5;
				m_mode = 7;
			}
			break;
		// 117 and the return key both go back to a fresh search panel with the saved filters,
		// releasing textures while RentalSearchFriends still lists the loaded offers.
		case 117:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_rental_car_id = 0;
				m_tab.release();
				m_tab = null;
				m_kuruma.release();
				m_kuruma = null;
				release_textures();
				m_search = new CUiGarageRentalRentalSearch();
				m_search.initialize(m_min_money, m_max_money, m_type);
				m_mode = 1;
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
			release_textures();
			m_search = new CUiGarageRentalRentalSearch();
			m_search.initialize(m_min_money, m_max_money, m_type);
			m_mode = 1;
		}
	}

	private void update_chara()
	{
		m_chara.update();
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		// 485 and 486 step to the next or previous offer; change_chara wraps the index.
		case 485:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_rental_car_id++;
				change_chara();
			}
			break;
		case 486:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				m_rental_car_id--;
				change_chara();
			}
			break;
		// 487 returns to the vehicle view at the same offer index.
		case 487:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_chara.release();
				m_chara = null;
				m_kuruma = new CUiGarageRentalRentalKuruma();
				m_kuruma.initialize(m_rental_car_id);
				m_mode = 5;
			}
			break;
		case 491:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_rental_car_id = 0;
				m_tab.release();
				m_tab = null;
				m_chara.release();
				m_chara = null;
				release_textures();
				m_search = new CUiGarageRentalRentalSearch();
				m_search.initialize(m_min_money, m_max_money, m_type);
				m_mode = 1;
			}
			break;
		// 492 picks the shown offer; the character view was not made untouchable, so back_mode has
		// nothing to re-enable for mode 6.
		case 492:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				UserWork.SetPreview(UserWork.RentalSearchFriends[m_rental_car_id].another_rental);
				m_window = new CUiMessageWindow();
				m_window.initialize(4, 1, LAYER.DIALOG);
				m_window.set_text("レンタルタンクを借りる時間を選択してください。\r\n※規定の時間が過ぎると自動で返却します\r\n（クエスト実行時を除く）");
				m_back_mode = 6;
				m_mode = 7;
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
			release_textures();
			m_search = new CUiGarageRentalRentalSearch();
			m_search.initialize(m_min_money, m_max_money, m_type);
			m_mode = 1;
		}
	}

	/// <summary>
	/// Waits for the time dialog to close, then maps its button to a time code and the number shown
	/// on the confirm panel: 498 gives 1 and 1, 499 gives 2 and 6, 500 gives 3 and 12. Button 62
	/// cancels back to m_back_mode.
	/// </summary>
	private void update_time()
	{
		int num = 0;
		if (m_window.is_end())
		{
			if (m_window.get_press_button() == 498)
			{
				m_rental_time = 1;
				num = 1;
			}
			if (m_window.get_press_button() == 499)
			{
				m_rental_time = 2;
				num = 6;
			}
			if (m_window.get_press_button() == 500)
			{
				m_rental_time = 3;
				num = 12;
			}
			if (m_window.get_press_button() == 62)
			{
				m_window.release();
				m_window = null;
				back_mode();
				return;
			}
		}
		// The confirm panel opens only once the dialog has closed and a time code is set.
		if (m_window.is_end() && m_rental_time > 0)
		{
			m_window.release();
			m_window = null;
			m_entry_check = new CUiGarageRentalEntryCheck();
			m_entry_check.initialize();
			m_entry_check.set_rental_check(m_rental_car_id, num);
			m_mode = 8;
		}
	}

	private void update_rental_check()
	{
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		// With no current rental the booking starts at once; otherwise the existing rental must
		// first be returned through the return check.
		case 495:
			if (!InputManager.IsRelease(true))
			{
				break;
			}
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_entry_check.release();
			m_entry_check = null;
			if (UserWork.RentalInfo == null)
			{
				GL.StartCoroutine(decide_coroutine());
				m_mode = 14;
			}
			else
			{
				m_return_check = new CUiGarageRentalReturnCheck();
				m_return_check.initialize(LAYER.USER_3);
				m_mode = 9;
			}
			break;
		case 494:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				// Cancelling clears the time code, so the next time dialog starts from none.
				m_rental_time = 0;
				m_entry_check.release();
				m_entry_check = null;
				back_mode();
			}
			break;
		}
	}

	private void update_return_check()
	{
		m_return_check.update();
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		case 495:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_return_check.release();
				m_return_check = null;
				// The current rental's owner is saved before the return, because update_dialog02
				// needs it after the release API call.
				m_csUser = UserWork.RentalInfo.friend;
				GL.StartCoroutine(release_coroutine());
				m_mode = 14;
			}
			break;
		case 494:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_return_check.release();
				m_return_check = null;
				back_mode();
			}
			break;
		}
	}

	/// <summary>
	/// Runs after search_coroutine has queued its loads; once all files are loaded, the vehicle
	/// view opens on the first offer along with the tab panel.
	/// </summary>
	private void update_texture_load()
	{
		if (CUiManager.is_file_load_end())
		{
			UserWork.SetPreview(UserWork.RentalSearchFriends[0].another_rental);
			m_tab = new CUiGarageRentalTab();
			m_tab.initialize();
			m_kuruma = new CUiGarageRentalRentalKuruma();
			m_kuruma.initialize(0);
			m_mode = 5;
		}
	}

	/// <summary>
	/// Shown after a return when the former owner's status is not 1; when it closes, the new rental
	/// is booked.
	/// </summary>
	private void update_friend_check()
	{
		m_friend_check.update();
		if (m_friend_check.is_end())
		{
			m_friend_check.release();
			m_friend_check = null;
			GL.StartCoroutine(decide_coroutine());
			m_mode = 14;
		}
	}

	/// <summary>
	/// Restores the mode saved when the time dialog opened; the vehicle view had its touch disabled
	/// then, so mode 5 re-enables it.
	/// </summary>
	private void back_mode()
	{
		m_mode = m_back_mode;
		if (m_mode == 5)
		{
			m_kuruma.set_enable_touch(true);
		}
	}

	/// <summary>
	/// Closing the completion notice ends the screen.
	/// </summary>
	private void update_dialog01()
	{
		if (m_window.is_end())
		{
			m_window.release();
			m_window = null;
			m_mode = 15;
		}
	}

	/// <summary>
	/// Closing the return notice moves on to booking, with the friend dialog in between when the
	/// saved owner's status is not 1.
	/// </summary>
	private void update_dialog02()
	{
		if (m_window.is_end())
		{
			m_window.release();
			m_window = null;
			if (m_csUser != null && m_csUser.status != 1)
			{
				m_friend_check = new CUiGarageRentalFriend();
				m_friend_check.initialize(m_csUser);
				m_mode = 10;
			}
			else
			{
				GL.StartCoroutine(decide_coroutine());
				m_mode = 14;
			}
		}
	}

	private void set_rental_kuruma()
	{
		int num = UserWork.RentalSearchFriends.Length;
		if (m_rental_car_id < 0)
		{
			m_rental_car_id = num - 1;
		}
		if (m_rental_car_id >= num)
		{
			m_rental_car_id = 0;
		}
		UserWork.SetPreview(UserWork.RentalSearchFriends[m_rental_car_id].another_rental);
		m_kuruma.set_rental(m_rental_car_id);
	}

	/// <summary>
	/// Wraps m_rental_car_id around the results: with 3 offers, 3 becomes 0 and -1 becomes 2. Then
	/// updates the preview and the character panel.
	/// </summary>
	private void change_chara()
	{
		int num = UserWork.RentalSearchFriends.Length;
		if (m_rental_car_id < 0)
		{
			m_rental_car_id = num - 1;
		}
		if (m_rental_car_id >= num)
		{
			m_rental_car_id = 0;
		}
		UserWork.SetPreview(UserWork.RentalSearchFriends[m_rental_car_id].another_rental);
		m_chara.set_chara_status(m_rental_car_id);
	}

	/// <summary>
	/// On failure the search panel is rebuilt so the user can search again; on success, textures
	/// for UserWork.RentalSearchFriends are queued for update_texture_load to wait on.
	/// </summary>
	private IEnumerator search_coroutine()
	{
		AGAPI.Context_ArrayT<AGFriend> ctx = AGAPI.Rental.Search(m_type, m_min_money, m_max_money);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (ctx.result != AGAPI.APIResult.Success)
		{
			m_search = new CUiGarageRentalRentalSearch();
			m_search.initialize(m_min_money, m_max_money, m_type);
			m_mode = 1;
			yield break;
		}
		// For each offer, queues the big character image (only when a character serial is set),
		// the icon from the user's icon item, and the chassis model from slot 0 of GDTank(110) as
		// read right after SetPreview for that offer.
		int i = 0;
		int num = UserWork.RentalSearchFriends.Length;
		while (i < num)
		{
			AGFriend rental = UserWork.RentalSearchFriends[i];
			UserWork.SetPreview(rental.another_rental);
			if (rental.another_rental.set_chara_serial > 0)
			{
				CUiManager.load_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
			}
			int pic = new GDCItemData(rental.glory_history.user_icon).GetCHARACTER().pic;
			// The icon number is padded to three digits, so pic 7 gives icon_charabig007.
			string arg = $"{pic:D3}";
			CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg);
			valnetor.GDTank tank_data = new valnetor.GDTank(110);
			GDCItemData item_data = new GDCItemData(tank_data.GetSoubi(0).no);
			GDCTSyasiData syasi = item_data.GetST_SYASI();
			if (syasi != null)
			{
				int mdl_id = syasi.Model();
				CUiManager.load_file_tank_direct(mdl_id);
			}
			i++;
		}
		// The current rental's owner is loaded as well, matching what release_textures frees.
		if (UserWork.RentalInfo != null)
		{
			AGFriend friend = UserWork.RentalInfo.friend;
			UserWork.SetPreview(friend.another_rental);
			CUiManager.load_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
			int pic2 = new GDCItemData(friend.glory_history.user_icon).GetCHARACTER().pic;
			string arg2 = $"{pic2:D3}";
			CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg2);
			valnetor.GDTank tank_data2 = new valnetor.GDTank(110);
			GDCItemData item_data2 = new GDCItemData(tank_data2.GetSoubi(0).no);
			GDCTSyasiData syasi2 = item_data2.GetST_SYASI();
			if (syasi2 != null)
			{
				int mdl_id2 = syasi2.Model();
				CUiManager.load_file_tank_direct(mdl_id2);
			}
		}
		m_mode = 13;
	}

	/// <summary>
	/// Books the offer at m_rental_car_id with the chosen time code; on failure back_mode returns
	/// to the view the time dialog came from.
	/// </summary>
	private IEnumerator decide_coroutine()
	{
		int user_gamee_id = UserWork.RentalSearchFriends[m_rental_car_id].user_id;
		AGAPI.Context<AGRentalDecideResult> ctx = AGAPI.Rental.Decide(user_gamee_id, m_rental_time);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (ctx.result != AGAPI.APIResult.Success)
		{
			back_mode();
			yield break;
		}
		m_window = new CUiMessageWindow();
		m_window.initialize(2, 1, LAYER.DIALOG);
		m_window.set_text("レンタルタンクのレンタルが完了しました。");
		UserWork.rental_map_clear_request = false;
		m_mode = 11;
	}

	/// <summary>
	/// Returns the current rental. On failure back_mode returns to the view; on success a notice
	/// leads to update_dialog02, which goes on to book the new offer.
	/// </summary>
	private IEnumerator release_coroutine()
	{
		AGAPI.Context<object> ctx = AGAPI.Rental.Release();
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (ctx.result != AGAPI.APIResult.Success)
		{
			back_mode();
			yield break;
		}
		m_window = new CUiMessageWindow();
		m_window.initialize(2, 1, LAYER.DIALOG);
		m_window.set_text("レンタルタンクを返却しました。");
		m_mode = 12;
	}

	/// <summary>
	/// Frees what search_coroutine loaded by walking the same offers in the same way, so it has to
	/// run before RentalSearchFriends or RentalInfo change.
	/// </summary>
	private void release_textures()
	{
		// A rarity-sorted list of the user's chassis parts, used below to check the current
		// rental's chassis model.
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		sortConfig.SortFunc[0] = UserWork.PartsSorter.Rarity;
		ITEM_CATEGO[] m_item_categos = new ITEM_CATEGO[1] { ITEM_CATEGO.CATEGO_T_SYASI };
		List<int> partsList = UserWork.GetPartsList(sortConfig, m_item_categos);
		if (UserWork.RentalSearchFriends != null)
		{
			int i = 0;
			int num = UserWork.RentalSearchFriends.Length;
			for (; i < num; i++)
			{
				AGFriend rental = UserWork.RentalSearchFriends[i];
				UserWork.SetPreview(rental.another_rental);
				if (rental.another_rental.set_chara_serial > 0)
				{
					CUiManager.release_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
				}
				int pic = new GDCItemData(rental.glory_history.user_icon).GetCHARACTER().pic;
				string arg = $"{pic:D3}";
				CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg);
				valnetor.GDTank tank_data = new valnetor.GDTank(110);
				GDCItemData item_data = new GDCItemData(tank_data.GetSoubi(0).no);
				GDCTSyasiData syasi = item_data.GetST_SYASI();
				if (syasi != null)
				{
					int mdl_id = syasi.Model();
					CUiManager.release_file_tank_direct(mdl_id);
				}
			}
			// The current rental's textures are freed only inside the null check on
			// RentalSearchFriends, so nothing is freed without search results.
			if (UserWork.RentalInfo != null)
			{
				AGFriend friend = UserWork.RentalInfo.friend;
				UserWork.SetPreview(friend.another_rental);
				CUiManager.release_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
				int pic2 = new GDCItemData(friend.glory_history.user_icon).GetCHARACTER().pic;
				string arg2 = $"{pic2:D3}";
				CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + arg2);
				valnetor.GDTank tank_data2 = new valnetor.GDTank(110);
				GDCItemData item_data2 = new GDCItemData(tank_data2.GetSoubi(0).no);
				GDCTSyasiData syasi2 = item_data2.GetST_SYASI();
				if (syasi2 != null)
				{
					int mdl_id2 = syasi2.Model();
					// The current rental's chassis model stays loaded if any owned chassis part
					// uses the same model; the search results' models are freed without this
					// check.
					bool flag = true;
					int j = 0;
					int count = partsList.Count;
					for (; j < count; j++)
					{
						_ST_ITEM parts = UserWork.GetParts(partsList[j]);
						GDCItemData item_data3 = new GDCItemData(parts.no);
						GDCTSyasiData syasi3 = item_data3.GetST_SYASI();
						if (mdl_id2 == syasi3.Model())
						{
							flag = false;
							break;
						}
					}
					if (flag)
					{
						CUiManager.release_file_tank_direct(mdl_id2);
					}
				}
			}
		}
	}

	public bool is_end()
	{
		if (m_mode == 15)
		{
			return true;
		}
		return false;
	}
}
