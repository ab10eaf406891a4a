/*
 * Runs the garage screen where the player picks a car for one slot of the current team. initialize
 * records the slot's current car and builds the left equipment view, right list and info panel
 * through LocalInitialize, and update then dispatches on mode each frame. NORMAL handles taps and
 * flicks, COMPARE hands the screen to a compare view, DIALOG_01 waits for a message window to
 * close, and RELEASE makes is_end report true to the caller. Choosing or removing a car writes
 * team.tank[R_base] through AGAPI.SetTeam in SetTeamTanks, which sets RELEASE after the API wait.
 * The three panels are released with release_parts before leaving NORMAL and are rebuilt by
 * LocalInitialize when returning from compare.
 */
using UnityEngine;
using System;
using System.Collections;

public class CUiGarageTeamSelectKuruma
{
	CUiGarageKurumaEquipL		m_kurumaL;
	CUiGarageTeamSelectKurumaR	m_kurumaR;

	CUiGarageKurumaEquipInfo	m_kurumaInfo;

	CUiGarageTeamSelectKurumaCompare	m_compare;

	CUiMessageWindow			m_MsgWindow;


	/// <summary>
	/// Index of the car being browsed; it is shown on the left and scrolled to on the right, and is
	/// never -1 once initialize has run.
	/// </summary>
	int			select_no;
	/// <summary>
	/// Last right-list row the info panel was refreshed for; setting it to -1 forces a refresh on
	/// the next selection.
	/// </summary>
	int			old_no;
	/// <summary>
	/// True while the part info panel is open, which is when the left list can be locked by a
	/// filled equipment slot.
	/// </summary>
	bool		isDetailWindow;
	/// <summary>
	/// Gates flick handling: car switching is only read while this is true.
	/// </summary>
	bool		isListTouch;
	/// <summary>
	/// Car already in the slot as passed in, possibly -1; the right list and the compare view use
	/// it as the reference car.
	/// </summary>
	int			init_no;
	/// <summary>
	/// Index into team.tank that SetTeamTanks overwrites.
	/// </summary>
	int			R_base;
	/// <summary>
	/// Mode that opened the duplicate dialog, so keyUpdateDialog01 can restore touch on the right
	/// view.
	/// </summary>
	eMODE		back_mode;
	eMODE		mode;

	
	//------------------------------------------------------------------------------
	public void initialize(int no,int base_no)
	{
		select_no = no;
		init_no = no;
		// An empty slot (-1) starts browsing at car 0, while init_no keeps -1 so the right list
		// greys out its compare and remove buttons.
		if ( select_no == -1 )
		{
			select_no = 0;
		}

		old_no = -1;

		// Must come after select_no and init_no are set, because LocalInitialize passes both to
		// the panels it builds.
		LocalInitialize();

		R_base = base_no;
		isListTouch = true;

		CUiGarage.set_system_message("チームに編成するクルマを選択してください。「クルマ比較」ボタンをタップすることでクルマの装備や性能が比較できます。");

	}
	//------------------------------------------------------------------------------
	public void release()
	{
		// Each panel is null-checked because release_parts or the compare exit may already have
		// released and cleared it.
		if ( m_kurumaL != null )
		{
			m_kurumaL.release();
			m_kurumaL = null;
		}

		if ( m_kurumaR != null )
		{
			m_kurumaR.release();
			m_kurumaR = null;
		}

		if ( m_kurumaInfo != null )
		{
			m_kurumaInfo.release();
			m_kurumaInfo = null;
		}

		if ( m_compare != null )
		{
			m_compare.release();
			m_compare = null;
		}
	}
	//------------------------------------------------------------------------------
	public void update()
	{
		switch (mode) {
		case eMODE.NORMAL:
			keyUpdateNormal();
			break;
		case eMODE.COMPARE:
			keyUpdateCompare();
			break;
		case eMODE.DIALOG_01:
			keyUpdateDialog01();
			break;

		// Nothing runs while waiting; SetTeamTanks moves the mode on to RELEASE when its API wait
		// finishes.
		case eMODE.WAIT_API:
			break;
		case eMODE.RELEASE:	//終わっている状態
			break;
		}
	}

	//------------------------------------------------------------------------------
	void keyUpdateNormal()
	{
	int no;
	int parts;
	InputManager.FLICK_INPUT		flickCtrl	= InputManager.FLICK_INPUT.NONE;


		//Tank is Select?
		no = m_kurumaR.get_select_id();
		// get_select_id gives -1 until the right list exists and has a selection, and the info is
		// refreshed only when the selected row changes.
		if ( no >= 0 )
		{
			if ( old_no != no )
			{
	int scrollId;

				old_no		= no;

				scrollId	= old_no;
				// The row's button sub id is used as an index into the shown car's soubi array.
				parts		= m_kurumaR.get_select_parts(scrollId);

				{
	// A fresh GDTank is built for select_no, so the value read is the serial stored in that
	// equipment slot of the car currently shown.
	valnetor.GDTank		dGDTank = new valnetor.GDTank(select_no);
	int				parts_now		=	( dGDTank.gd_tank.soubi[parts] );
					m_kurumaInfo.set_parts_info_serial(parts_now);

					//次のターゲットのパーツ状況で左を操作するかしないか
					if ( isDetailWindow )
					{
						// A zero serial keeps the left list touchable while the detail window is
						// open; any other value locks the list and its arrows so the car cannot
						// change under the open info.
						if ( parts_now == 0 )
						{
							isListTouch = true;
							m_kurumaL.set_is_touch(true);
							m_kurumaL.set_arrow_touch_enabled(true);
						}
						else
						{
							isListTouch = false;
							m_kurumaL.set_is_touch(false);
							m_kurumaL.set_arrow_touch_enabled(false);
						}
					}
					m_kurumaL.set_status_under(parts_now);

					// Passes the slot index together with the value in soubi[0] of the same car.
					m_kurumaL.set_status_type_equip(parts,dGDTank.gd_tank.soubi[0]);
				}
			}
		}

		// Every button acts only on release, so a press that slides off a button does nothing.
		switch (InputManager.GetTouchBtnId(false)) {
		case 0:
			break;
			
		case Menu.TOUCH.KURUMA_VIEW:		//パーツ情報を開く
			if ( InputManager.IsRelease() == true )
			{
	int t;
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kurumaInfo.info_visible(true);
				m_kurumaL.set_enable_btn_on(false);
				// old_no is -1 until a row is picked, and then only the panel is shown, without
				// loading part info.
				if ( old_no >= 0 )
				{
					t = m_kurumaR.get_select_parts(old_no);
	int serial = new valnetor.GDTank(select_no).gd_tank.soubi[t];
					m_kurumaInfo.set_parts_info_serial(serial);
					if ( serial != 0 )
					{
						isListTouch = false;
						m_kurumaL.set_is_touch(false);
						m_kurumaL.set_arrow_touch_enabled(false);
					}
				}
				isDetailWindow = true;
			}
			break;

		case Menu.TOUCH.KURUMA_INFO_BACK:		//パーツ情報閉じるリリース
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kurumaInfo.info_visible(false);
				m_kurumaL.set_enable_btn_on(true);
				isListTouch = true;
				m_kurumaL.set_is_touch(true);
				m_kurumaL.set_arrow_touch_enabled(true);
				isDetailWindow = false;
			}
			break;

		case Menu.TOUCH.KURUMA_INFO_DETAIL:		//解説の表示切り替え
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_kurumaInfo.kaisetu_viible_switch();
			}
			break;

		case Menu.TOUCH.TEAM_FOMATION:		//クルマを外す
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				release_parts();
				// Writing -1 into the slot removes its car; the panels are released first because
				// the mode ends once the API wait is over.
				GL.StartCoroutine(SetTeamTanks(-1));
				mode = eMODE.WAIT_API;
				mode = eMODE.RELEASE;
				return;
			}
			break;

		case Menu.TOUCH.KURUMA_COMPARE:		//クルマ比較
			if ( InputManager.IsRelease() == true )
			{
				CUiGarage.reset_system_message();
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				release_parts();

				// Compare is built after the panels are freed: the slot's current car on the left
				// and the browsed car on the right.
				m_compare = new CUiGarageTeamSelectKurumaCompare();
				m_compare.initialize(init_no,select_no);
				// Reset so the info panel refreshes once NORMAL resumes with rebuilt panels.
				old_no = -1;
				mode = eMODE.COMPARE;
				return;
			}
			break;

		case Menu.TOUCH.KURUMA_DECIDE:		//クルマを決定
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// is_member_tank returns the team id when select_no already sits in any slot, this
				// slot included. Example: team.tank {2,5,-1} and select_no 5 opens the dialog and
				// locks both panels instead of saving.
				if ( is_member_tank(select_no) >= 0 )
				{
					m_kurumaL.set_enable_touch(false);
					m_kurumaR.set_enable_touch(false);
					m_MsgWindow = new CUiMessageWindow();
					m_MsgWindow.initialize(2,1,LAYER.DIALOG);
					m_MsgWindow.set_text("既にチームに登録されています。");
					back_mode = mode;
					mode = eMODE.DIALOG_01;
					return;
				}
				else
				{
					release_parts();
					GL.StartCoroutine(SetTeamTanks(select_no));
					mode = eMODE.WAIT_API;
					return;
				}
			}
			break;

		case InputManager.LEFT_ARROW:		//左矢印
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				// The left arrow maps to a RIGHT flick so it follows the same path as a swipe,
				// which steps back to the previous car.
				flickCtrl = InputManager.FLICK_INPUT.RIGHT;
			}
			break;
	
		case InputManager.RIGHT_ARROW:		//右矢印
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flickCtrl = InputManager.FLICK_INPUT.LEFT;
			}
			break;
		}

		if ( isListTouch )
		{
			if ( flickCtrl == InputManager.FLICK_INPUT.NONE )
			{
				if ( !m_kurumaL.is_full_tank_open() )
				{
					// A swipe counts only when it started inside TANK_VIEW_RECT and the full tank
					// view is closed, so scrolling elsewhere does not change car.
					if (CUiGarageKurumaEquipL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
					{
						flickCtrl	= InputManager.GetFlick();
						if (flickCtrl == InputManager.FLICK_INPUT.LEFT || flickCtrl == InputManager.FLICK_INPUT.RIGHT) {
							SoundManager.RawPlaySE(SPKG_L.SE_FLICK);
						}
					}
				}
			}
	
			if ( flickCtrl == InputManager.FLICK_INPUT.LEFT || flickCtrl == InputManager.FLICK_INPUT.RIGHT )		//クルマ変更フリック
			{
				if ( flickCtrl == InputManager.FLICK_INPUT.RIGHT )
				{
					// Right steps back and left steps forward; the raw value may run past either
					// end before SetKuruma corrects it.
					select_no--;
				}
				else
				{
					select_no++;
				}
				old_no = -1;
					// SetKuruma returns the index it actually shows (2 for backward, 1 for
					// forward), which replaces select_no, and the right list's scroll is rebuilt
					// for that car.
					select_no = m_kurumaL.SetKuruma( select_no, flickCtrl == InputManager.FLICK_INPUT.RIGHT ? 2 : 1 );
					m_kurumaR.change_scroll(select_no);
			}
		}

		// Return leaves without writing the team; the panels are released here because is_end
		// becomes true at once.
		if ( CUiGarage.is_press_return() == true )
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			release_parts();
			mode = eMODE.RELEASE;
		}


	}

	//------------------------------------------------------------------------------
	void keyUpdateCompare()
	{

		m_compare.update();

		switch (InputManager.GetTouchBtnId(false)) {
		case 0:
			break;
			
		// Decides the car shown on the compare's right side (select_no), with the same duplicate
		// check as in NORMAL.
		case Menu.TOUCH.TEAM_DECIDE:		//クルマを決定(左側)
			if ( InputManager.IsRelease() == true )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				if ( is_member_tank(select_no) >= 0 )
				{
					m_compare.set_enable_touch(false);
					m_MsgWindow = new CUiMessageWindow();
					m_MsgWindow.initialize(2,1,LAYER.DIALOG);
					m_MsgWindow.set_text("既にチームに登録されています。");
					back_mode = mode;
					mode = eMODE.DIALOG_01;
					return;
				}
				else
				{
					// The compare view is the only live view here, since the NORMAL panels were
					// freed before compare began.
					m_compare.release();
					m_compare = null;

					GL.StartCoroutine(SetTeamTanks(select_no));
					mode = eMODE.WAIT_API;

				}
			}
			break;
		case Menu.TOUCH.BACK:		//戻る
			if ( InputManager.IsRelease() == true )
			{
				// Restores the prompt cleared on entering compare; LocalInitialize then rebuilds
				// the panels and sets mode back to NORMAL.
				CUiGarage.set_system_message("チームに編成するクルマを選択してください。「クルマ比較」ボタンをタップすることでクルマの装備や性能が比較できます。");
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				m_compare.release();
				m_compare = null;
				LocalInitialize();
				return;
			}
			break;
		}
	}

	//------------------------------------------------------------------------------
	void keyUpdateDialog01()
	{
		// Polls each frame until the window reports it has ended, then re-enables touch on
		// whichever view back_mode names.
		if ( m_MsgWindow.is_end() == true )
		{
			m_MsgWindow.release();
			m_MsgWindow = null;
			if ( back_mode == eMODE.COMPARE )
			{
				m_compare.set_enable_touch(true);
				mode = eMODE.COMPARE;
			}
			else
			{
				m_kurumaL.set_enable_touch(true);
				m_kurumaR.set_enable_touch(true);
				mode = eMODE.NORMAL;
			}
		}
	}

	//------------------------------------------------------------------------------
	void LocalInitialize()
	{
		//プレハブ作成
		m_kurumaL = new CUiGarageKurumaEquipL();
		m_kurumaL.initialize(select_no,true);

		m_kurumaR = new CUiGarageTeamSelectKurumaR();
		// The right list gets both the slot's car and the shown car so it can enable the compare
		// and remove buttons.
		m_kurumaR.initialize(init_no,select_no);
		m_kurumaR.set_enable_scroll_button(false);

		//info
		m_kurumaInfo = new CUiGarageKurumaEquipInfo();
		m_kurumaInfo.initialize(LAYER.USER_2);

		// Every path that rebuilds the panels also returns to NORMAL.
		mode = eMODE.NORMAL;
	}

	//------------------------------------------------------------------------------
	void release_parts()
	{
		// No null checks: callers must hold live panels, as every caller in NORMAL does after
		// LocalInitialize.
		m_kurumaL.release();
		m_kurumaL		= null;

		m_kurumaR.release();
		m_kurumaR		= null;

		m_kurumaInfo.release();
		m_kurumaInfo	= null;
	}
	
	//------------------------------------------------------------------------------
	IEnumerator SetTeamTanks(int kuruma_no)
	{
	int _team = UserWork.CurrentTeamId;

		S_TEAM team = UserWork.CurrentTeam;
		// Only slot R_base changes; the car index is stored as sbyte, and -1 marks an empty slot.
		team.tank[R_base] = (sbyte)kuruma_no;
	var api = AGAPI.SetTeam(_team, team);
		yield return GL.StartCoroutine(api.WaitForAPI());

		// Set after the API wait whatever the call's outcome, so the caller sees is_end as true.
		mode = eMODE.RELEASE;
	}

	//------------------------------------------------------------------------------
	public int is_member_tank(int test_tank)
	{
		// Scans the current team only and returns its id, not the slot index, or -1 when no slot
		// holds test_tank.
		S_TEAM team = UserWork.CurrentTeam;
		for (int i = 0; i < team.tank.Length; i++) {
			if (team.tank[i] == test_tank) {
				return UserWork.CurrentTeamId;
			}
		}
		return -1;
	}

	//------------------------------------------------------------------------------
	public bool is_end()
	{
		if ( mode == eMODE.RELEASE )
		{
			return true;
		}
		return false;
	}
	//------------------------------------------------------------------------------
	enum eMODE
	{
		NORMAL,
		COMPARE,
		DIALOG_01,
		WAIT_API,
		RELEASE,
	};
}
