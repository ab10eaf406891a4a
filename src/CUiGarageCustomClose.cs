/*
 * Restores a hole-expanded chassis to its initial hole count. The flow is: pick a tank (KURUMA),
 * view its holes with a cost panel (CLOSE), confirm in a dialog (DIALOG_02), then wait on the
 * server (WAIT_API). update dispatches by mode. WAIT_API and RELEASE have no handler, so the
 * coroutines started from update_dialog_02 set the next mode themselves. m_kuruma is static, so
 * the tank index carries over between instances. The gold cost is COST scaled by a guerrilla bonus
 * percentage when one is active.
 */
using System;
using System.Collections;
using UnityEngine;

public class CUiGarageCustomClose
{
	// ---------------------------------------------------------
	// 内部定数
	private enum eMODE
	{
		KURUMA = 0,
		CLOSE,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,

		RELEASE,
	}

	/// <summary>
	/// This is the base gold cost. For example, a bonus whose data1 is 80 gives 3000 * 80 / 100 =
	/// 2400.
	/// </summary>
	private const int COST = 3000;

	// ---------------------------------------------------------
	// メンバ変数
	private eMODE m_mode = eMODE.KURUMA;
	/// <summary>
	/// Being static, the last chosen tank index survives across instances and feeds
	/// get_next_tank_number on the next initialize.
	/// </summary>
	private static int m_kuruma;

	private CUiGarageCustomKurumaSelect m_menu_kuruma;
	private CUiGarageCustomCloseM		m_menu_close;
	private CUiGarageCustomCloseD		m_menu_close_dialog;

	private CUiMessageWindow m_window;

	// ---------------------------------------------------------
	// public メソッド
	public CUiGarageCustomClose()
	{
	}
	
	public void initialize()
	{
		// The index from the previous instance is passed through get_next_tank_number, and the
		// result becomes the tank the selector opens on.
		m_kuruma = CUiGarageCustomKurumaSelect.get_next_tank_number(m_kuruma);

		m_menu_kuruma = new CUiGarageCustomKurumaSelect();
		m_menu_kuruma.set_kuruma(m_kuruma);
		m_menu_kuruma.initialize(false);

		CUiGarage.set_system_message("穴改造を行ったシャシーをもとに戻すことができます。");

		m_mode = eMODE.KURUMA;
	}
	
	public void release()
	{
		// Releases the tank file for m_kuruma, whichever submenu is currently alive.
		CUiManager.release_file_tank(m_kuruma);

		if (m_menu_kuruma != null) {
			m_menu_kuruma.release();
			m_menu_kuruma = null;
		}

		if (m_menu_close != null) {
			m_menu_close.release();
			m_menu_close = null;
		}

		if (m_menu_close_dialog != null) {
			m_menu_close_dialog.release();
			m_menu_close_dialog = null;
		}

		if (m_window != null) {
			m_window.release();
			m_window = null;
		}
	}

	public void update()
	{
		// KURUMA, CLOSE, DIALOG_01 and DIALOG_02 are stepped here. WAIT_API waits on a coroutine,
		// and RELEASE waits for the owner to see is_end.
		switch (m_mode)
		{
		case eMODE.KURUMA: update_kuruma();		break;
		case eMODE.CLOSE: update_close();		break;
		case eMODE.DIALOG_01: update_dialog_01();	break;
		case eMODE.DIALOG_02: update_dialog_02();	break;
		}
	}

	// ---------------------------------------------------------
	// private メソッド
	private void update_kuruma()
	{
		m_menu_kuruma.update();

		switch (InputManager.GetTouchBtnId())
		{
			// ボタンを持っていたら固有の処置を行う
			case (int)CUiGarageCustomKurumaSelect.eKURUMA_BTN.SET_KURUMA:		// 決定
				if (InputManager.IsRelease()) {
					// If the chassis can be restored, the tank model is marked to stay loaded
					// before the selector is released. The hole view and cost panel are then built
					// for the same tank.
					m_kuruma = m_menu_kuruma.get_select_tank_number();

					if (is_hole_customize_l_chassis(m_kuruma))
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

						m_menu_kuruma.set_tank_not_rerease_model(m_kuruma);
						m_menu_kuruma.release();
						m_menu_kuruma = null;

						m_menu_close = new CUiGarageCustomCloseM();
						m_menu_close.initialize();
						m_menu_close.set_tank(m_kuruma);

						m_menu_close_dialog = new CUiGarageCustomCloseD();
						m_menu_close_dialog.initialize();
						// The panel starts at the raw COST. update_close overwrites it every frame
						// with the bonus-adjusted value.
						m_menu_close_dialog.set_cost(CUiGarageCustomClose.COST);

						m_mode = eMODE.CLOSE;
						return;
					}
					else
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);

						// The selector stays alive under this dialog, and update_dialog_01 returns
						// to KURUMA once the dialog closes.
						m_window = new CUiMessageWindow();
						m_window.initialize(2, 1, LAYER.DIALOG);
						m_window.set_text("このシャシーは、\r\nこれ以上もとに戻すことはできません。");

						m_mode = eMODE.DIALOG_01;
					}
				}
				break;
		}

		// Backing out of the selector ends the whole flow.
		if (CUiGarage.is_press_return()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

			m_mode = eMODE.RELEASE;
		}
	}

	private void update_close()
	{
		// GENE03 opens the confirm dialog. GENE04 to GENE08 move the hole cursor to rows 0 to 4.
		switch (InputManager.GetTouchBtnId())
		{
			// ボタンを持っていたら固有の処置を行う
			case (int)BTN_ID.GENE03:		// 決定
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

					// The first matching bonus's data1 scales the cost as a percentage. For
					// example, 3000 with 50 gives 1500.
					int cost = COST;

					{
						GUERRILLA_BONUS[] array = UserWork.GuerrillaBonusCheck(-1, new GUERRILLA_TYPE[]{GUERRILLA_TYPE.ANA_CUSTOMIZE_COST});
						if(array.Length > 0 ) {
							cost = (int)(cost * array[0].data1 / 100);
						}
					}
					
					m_window = new CUiMessageWindow();
					m_window.initialize(0, 1, LAYER.DIALOG);
					m_window.set_text(String.Format("穴をもとに戻すには以下の物が必要です。\r\nゴールド：{0}Ｇ\r\n改造を行いますか？\r\n<color=red>※塞いだ穴に装備していた兵器は、\r\n装備解除されます。</color>", cost));
					m_mode = eMODE.DIALOG_02;
				}
				break;

			case (int)BTN_ID.GENE04:		// 左上へ
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_menu_close.set_cursor_pos(0);
				}
				break;

			case (int)BTN_ID.GENE05:		// 右上へ
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_menu_close.set_cursor_pos(1);
				}
				break;

			case (int)BTN_ID.GENE06:		// 左下へ
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_menu_close.set_cursor_pos(2);
				}
				break;

			case (int)BTN_ID.GENE07:		// 右下へ
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_menu_close.set_cursor_pos(3);
				}
				break;

			case (int)BTN_ID.GENE08:		// ←→
				if (InputManager.IsRelease()) {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_menu_close.set_cursor_pos(4);
				}
				break;
		}

		// Backing out returns to the selector for the same tank, rebuilding it because it was
		// released on entry to CLOSE.
		if (CUiGarage.is_press_return()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

			m_menu_close.release();
			m_menu_close = null;

			m_menu_close_dialog.release();
			m_menu_close_dialog = null;

			m_menu_kuruma = new CUiGarageCustomKurumaSelect();
			m_menu_kuruma.set_kuruma(m_kuruma);
			m_menu_kuruma.initialize(false);

			m_mode = eMODE.KURUMA;
		}

		// Skipped once a button or return changed the mode this frame. Without a bonus, 100 keeps
		// the full COST.
		if (m_mode == eMODE.CLOSE) {
			// 表示だけの為、APIで取得する必要はない
			GUERRILLA_BONUS[] bonus_array = UserWork.GuerrillaBonusCheck(-1, new GUERRILLA_TYPE[]{GUERRILLA_TYPE.ANA_CUSTOMIZE_COST});
			int guerrilla_value = 100;
			if (bonus_array.Length != 0)
			{
				guerrilla_value = bonus_array[0].data1;
			}
			
			m_menu_close_dialog.set_cost(CUiGarageCustomClose.COST * guerrilla_value / 100);
		}
	}

	private void update_dialog_01()
	{
		if (m_window.is_end()) {
			m_window.release();
			m_window = null;

			m_mode = eMODE.KURUMA;
		}
	}

	private void update_dialog_02()
	{
		if (m_window.is_end()) {
			// GENE03 is the confirm button. Any other button returns to CLOSE with the hole view
			// intact.
			BTN_ID id = (BTN_ID)m_window.get_press_button();
			m_window.release();
			m_window = null;

			if (id == BTN_ID.GENE03) {
				// If any hole that will be removed still holds equipment, API_RunnerRelease
				// unequips first and then chains into API_Runner.
				if (is_release_target()) {
					GL.StartCoroutine(API_RunnerRelease());
				} else {
					GL.StartCoroutine(API_Runner());
				}
				m_mode = eMODE.WAIT_API;
			} else {
				m_mode = eMODE.CLOSE;
			}
		}
	}

	private IEnumerator API_Runner()
	{
		// Calls InitialHole with the chassis serial in soubi[0]. On failure, a Back error level
		// ends the flow and other errors return to CLOSE. On success, the hole view is replaced by
		// a rebuilt selector.
		AGAPI.Context<AGCustomizeResult> context = AGAPI.Custom.InitialHole(UserWork.GetTank(m_kuruma).soubi[0]);

		yield return GL.StartCoroutine(context.WaitForAPI());

		if (context.result != AGAPI.APIResult.Success) {
			if (context.errorLevel == AGAPI.APIErrorLevel.Back) {
				m_mode = eMODE.RELEASE;
			} else {
				m_mode = eMODE.CLOSE;
			}
			yield break;
		}

		m_menu_close.release();
		m_menu_close = null;

		m_menu_close_dialog.release();
		m_menu_close_dialog = null;

		m_menu_kuruma = new CUiGarageCustomKurumaSelect();
		m_menu_kuruma.set_kuruma(m_kuruma);
		m_menu_kuruma.initialize(false);

		m_mode = eMODE.KURUMA;
	}
	
	private IEnumerator API_RunnerRelease()
	{
		_STANK tank = UserWork.GetTank(m_kuruma);
		_ST_ITEM syasi = UserWork.GetParts(tank.soubi[0]);
		int after = syasi.GetInitAnaKazu();
		int before = syasi.para3[0];
		// Hole slots start at soubi index 5. For example, with 2 initial and 4 current holes,
		// indices 7 and 8 are zeroed before SetTank sends the tank.
		int i = 5 + after;
		int n = 5 + before;
		while (i < n) {
			tank.soubi[i] = 0;
			i++;
		}

		AGAPI.Context_ArrayT<AGSetFrame> context = AGAPI.SetTank(m_kuruma, tank);

		yield return GL.StartCoroutine(context.WaitForAPI());

		if (context.result != AGAPI.APIResult.Success) {
			if (context.errorLevel == AGAPI.APIErrorLevel.Back) {
				m_mode = eMODE.RELEASE;
			} else {
				m_mode = eMODE.CLOSE;
			}
			yield break;
		}

		GL.StartCoroutine(API_Runner());
	}
	
	/// <summary>
	/// Scans the same slot range as API_RunnerRelease. It returns true at the first slot holding a
	/// serial greater than 0.
	/// </summary>
	private bool is_release_target()
	{
		_STANK tank = UserWork.GetTank(m_kuruma);
		_ST_ITEM syasi = UserWork.GetParts(tank.soubi[0]);
		int after = syasi.GetInitAnaKazu();
		int before = syasi.para3[0];
		int i = 5 + after;
		int n = 5 + before;

		while (i < n) {
			if (0 < tank.soubi[i]) {
				return true;
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Returns true only when a chassis is fitted (no is not 0) and its current hole count para3[0]
	/// is greater than GetInitAnaKazu.
	/// </summary>
	private static bool is_hole_customize_l_chassis(int kuruma)
	{
		// 装備編さんとロジックを合わせるために直接保持パラメータを使用している

		_STANK	tank = UserWork.GetTank(kuruma);

		// 装備解除チェックと初期穴数取得
		_ST_ITEM syasi = UserWork.GetParts(tank.soubi[0]);
		Debug.Log(String.Format("現在の穴数:{0} 初期:{1}", syasi.para3[0], syasi.GetInitAnaKazu()));

		if (syasi.no == 0) {
			return false;
		}

		if (syasi.GetInitAnaKazu() >= syasi.para3[0]) {	// 増設されたシャシー
			return false;
		}
		return true;
	}

	// ---------------------------------------------------------
	// public メソッド
	public bool is_end()
	{
		if (m_mode == eMODE.RELEASE) {
			return true;
		}

		return false;
	}
}
