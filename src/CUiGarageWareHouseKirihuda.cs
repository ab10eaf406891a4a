/*
 * Runs the warehouse card screen as a mode machine, called once per frame through update. The
 * screen pairs a left detail panel with a right list. LOAD waits until the list prefab is created.
 * NORMAL mirrors the list selection into the left panel and listens for the compose, discard and
 * return buttons. Compose hands control to a composition layer, and discard opens a confirm
 * dialog. While either is active, touch on both panels is switched off. A confirmed discard starts
 * a coroutine that removes the card through the server API. When compose finishes or the discard
 * succeeds, the list is rebuilt at the same cursor and touch is restored. RELEASE makes is_end
 * true so the owner can call release.
 */
using UnityEngine;
using System.Collections;
using static AGAPI;

/**
* @brief 倉庫画面（切り札）
*/
public class CUiGarageWareHouseKirihuda
{
	private enum eMODE
	{
		LOAD = 0,
		NORMAL,
		CUSTOM,
		CUSTOM_END,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,
		RELEASE,
	}

	// 左側
	private CUiGarageWareHouseKirihudaL m_left_prefab;
	// 右側
	private CUiGarageWareHouseKirihudaR m_right_prefab;
	// 切り札合成
	private CUiMapKirihudaGousei05 m_gousei_layer;
	// ダイアログ
	private CUiMessageWindow m_dialog;
	// モード
	private int m_mode;
	// 現在選択中
	private int m_select_kirihuda = -1;

	// 初期化
	public void initialize()
	{
		m_left_prefab = new CUiGarageWareHouseKirihudaL();
		m_left_prefab.initialize();

		m_right_prefab = new CUiGarageWareHouseKirihudaR();
		m_right_prefab.initialize();
		// The right panel's list starts with scroll buttons disabled.
		m_right_prefab.set_enable_scroll_button(false);

		CUiGarage.set_system_message("所持切り札の一覧では、切り札効果の確認が行えるほか、「合成」ボタンで切り札の合成が、「廃棄」ボタンで切り札を廃棄することができます。");

		m_mode = (int)eMODE.LOAD;
	}

	public void release()
	{
		m_left_prefab.release();
		m_right_prefab.release();

		if(m_gousei_layer != null)
		{
			m_gousei_layer.release();
			m_gousei_layer = null;	
		}

		if(m_dialog != null)
		{
			m_dialog.release();
			m_dialog = null;
		}
	}

	public void update()
	{
		// No branch exists for WAIT_API or RELEASE, so update does nothing in those modes. In
		// WAIT_API the coroutine alone sets the next mode.
		switch(m_mode)
		{
		case (int)eMODE.LOAD:
			eup_load();
			break;
		case (int)eMODE.NORMAL:
			eup_normal();
			break;
		case (int)eMODE.CUSTOM:
			eup_custom();
			break;
		case (int)eMODE.CUSTOM_END:
			eup_custom_end();
			break;
		case (int)eMODE.DIALOG_01:
			eup_dialog_01();
			break;
		case (int)eMODE.DIALOG_02:
			eup_dialog_02();
			break;
		}
	}

	void eup_load()
	{
		if(m_right_prefab.is_create() == false) return;

		m_mode = (int)eMODE.NORMAL;
	}

	void eup_normal()
	{
		// 新しい切り札を選択していたら切り札表示変更
		if(m_right_prefab.get_select_id() >= 0 && m_select_kirihuda != m_right_prefab.get_select_id())
		{
			m_select_kirihuda = m_right_prefab.get_select_id();
			int select = m_select_kirihuda;
			m_left_prefab.set_kirihuda(select);

			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(select);
			m_right_prefab.set_enable_btn_haki((kirifuda.itemId != 0));
		}

		switch(InputManager.GetTouchBtnId(false))
		{
		//	入力待ち
		case 0:
			break;

		// 合成ボタン
		case 119:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_gousei_layer = new CUiMapKirihudaGousei05();
				m_gousei_layer.initialize();
				// Touch on both panels stays off until eup_custom_end turns it back on.
				m_left_prefab.set_enable_touch(false);
				m_right_prefab.set_enable_touch(false);
				m_mode = (int)eMODE.CUSTOM;
			}
			break;

		// 破棄ボタン
		case 116:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_dialog = new CUiMessageWindow();
				// The dialog is created on the DIALOG layer with OK and cancel buttons, and it
				// stays in m_dialog until it is confirmed or closed.
				m_dialog.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
				m_dialog.set_text("選択した切り札を破棄します。\r\n本当によろしいですか？");
				m_left_prefab.set_enable_touch(false);
				m_right_prefab.set_enable_touch(false);
				m_mode = (int)eMODE.DIALOG_02;
			}
			break;
		}

		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	void eup_custom()
	{
		m_gousei_layer.update();

		if(m_gousei_layer.is_end() || m_gousei_layer.is_return())
		{
			m_gousei_layer.release();
			m_gousei_layer =null;
			m_mode = (int)eMODE.CUSTOM_END;
		}
	}

	void eup_custom_end()
	{
		// This waits until CUiManager reports that the composition layer's exit has finished,
		// before touch and the list come back.
		if(CUiManager.is_end_out(null) == true) return;

		m_left_prefab.set_enable_touch(true);
		m_right_prefab.set_enable_touch(true);

		// リストを再読み込みしよう
		int cursor = m_right_prefab.get_scroll().get_select_item();
		// The list is rebuilt so that it reflects cards changed by composition, and the cursor is
		// kept on the same row.
		m_right_prefab.re_create_scroll(cursor);
		m_select_kirihuda = -1;

		m_mode = (int)eMODE.NORMAL;
	}

	void eup_dialog_01()
	{
		if(m_dialog.is_end() == true)
		{
			m_dialog.release();
			m_dialog = null;
			m_left_prefab.set_enable_touch(true);
			m_right_prefab.set_enable_touch(true);

			// リストを再読み込みしよう
			int cursor = m_right_prefab.get_scroll().get_select_item();
			m_right_prefab.re_create_scroll(cursor);
			m_select_kirihuda = -1;

			m_mode = (int)eMODE.NORMAL;
		}
	}

	void eup_dialog_02()
	{
		if(m_dialog.is_end() == true)
		{
			// GENE03 starts the removal and keeps the dialog alive during the API wait. GENE02
			// closes the dialog without removing anything.
			if(m_dialog.get_press_button() == (int)BTN_ID.GENE03)
			{
				// 切り札は破棄しよう
				GL.StartCoroutine(ch_kirihuda_delete(m_select_kirihuda));
				m_mode = (int)eMODE.WAIT_API;
			}
			if(m_dialog.get_press_button() == (int)BTN_ID.GENE02)
			{
				// 閉じてNORMALに戻ろう
				m_dialog.release();
				m_dialog = null;
				m_left_prefab.set_enable_touch(true);
				m_right_prefab.set_enable_touch(true);

				m_mode = (int)eMODE.NORMAL;
			}
		}
	}

	// 切り札の削除処理
	private IEnumerator ch_kirihuda_delete(int select_id)
	{
		// The server is asked to remove the card at the selected slot. The coroutine then waits
		// for the response, and a non-zero code is treated as failure.
		Context_ArrayT<AGCard> Context = AGAPI.TrumpCard.Remove(select_id);
		yield return GL.StartCoroutine(Context.WaitForAPI());

		int ret = Context.code;
		
		
		if(ret != 0)
		{
			// 失敗しました。NORMALに戻りましょう
			m_left_prefab.set_enable_touch(true);
			m_right_prefab.set_enable_touch(true);

			m_mode = (int)eMODE.NORMAL;
			yield break;
		}
		else
		{
			// APICall成功
			m_dialog.release();
			m_dialog = null;
			m_left_prefab.set_enable_touch(true);
			m_right_prefab.set_enable_touch(true);

			// リストを再読み込みしよう
			int cursor = m_right_prefab.get_scroll().get_select_item();
			m_right_prefab.re_create_scroll(cursor);
			m_select_kirihuda = -1;

			m_mode = (int)eMODE.NORMAL;
		}
	}

	public bool is_end()
	{
		if(m_mode == (int)eMODE.RELEASE) return true;

		return false;
	}
}
