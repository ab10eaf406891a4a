/*
 * Drives the item storage screen as a mode machine over a left detail panel, a right scroll list,
 * an optional quantity dialog and an optional message window. Each frame, update runs one handler
 * for NORMAL, SET_NUM, DIALOG_02 or DIALOG_03; WAIT_API and RELEASE have no handler, so nothing
 * happens while a server coroutine runs or after leaving. Selling goes from NORMAL to SET_NUM,
 * then to the sell coroutine; using goes from NORMAL to DIALOG_02, then the use coroutine, then
 * DIALOG_03. A successful sale or use ends by rebuilding the list. m_current_select is the scroll
 * position that indexes UserWork.GetItemList(), and setting it to -1 forces NORMAL to refresh the
 * panel and buttons.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// アイテムダイアルを管理する class
/// </summary>
public class CUiGarageWareHouseItem
{
	//==========================================================================
	//==========================================================================
	enum eMODE
	{
		NORMAL = 0,			//!< デフォルト状態
		SET_NUM,			//!< アイテム数設定状態
		DIALOG_02,			//!< 使用確認のダイアログ状態
		DIALOG_03,			//!< 使用完了のダイアログ状態
		WAIT_API,			//!< api待ち
		RELEASE,			//!< 終了待ち
	}

	// 使用確認ダイアログのボタン
	enum eCUI_MENU_SMALL_BTN_ID
	{
		/// <summary>
		/// update_mode_dialog_02 compares these ids with get_press_button: RIGHT starts the use
		/// call and LEFT cancels.
		/// </summary>
		LEFT_BUTTON		= (int)BTN_ID.GENE02,	//!< いいえ
		RIGHT_BUTTON	= (int)BTN_ID.GENE03,	//!< はい
	}

	private CUiGarageWareHouseItemL		m_l;
	private CUiGarageWareHouseItemR		m_r;
	private CUiGarageWareHouseItemSetNum m_set_num;
	private	CUiMessageWindow				m_message;

	/// <summary>
	/// Stored as an int and compared with casts of eMODE.
	/// </summary>
	private	int			m_item_mode	= (int)eMODE.NORMAL;
	/// <summary>
	/// -1 differs from any valid scroll position, so the next NORMAL frame treats the selection as
	/// new.
	/// </summary>
	private int			m_current_select	= -1;


	//--------------------------------------------------------------------------
	//! @brief	初期化
	//--------------------------------------------------------------------------
	public void initialize()
	{
		//=== 作成 ===
		m_l = new CUiGarageWareHouseItemL();
		m_l.initialize();
		m_r = new CUiGarageWareHouseItemR();
		m_r.initialize();

		m_r.set_enable_scroll_button( false );
		
		CUiGarage.set_system_message( "所持アイテムの一覧では、アイテム効果の確認が行えるほか、「売却する」ボタンをタップすることでアイテムを売却することができます。" );
		m_item_mode = (int)eMODE.NORMAL;
	}

	//--------------------------------------------------------------------------
	//! @brief	開放
	//--------------------------------------------------------------------------
	public void release()
	{
		// The child panels are always released; the dialog and message exist only in some modes,
		// hence the null checks.
		m_l.release();
		m_r.release();

		if( m_set_num != null )
		{
			m_set_num.release();
			m_set_num = null;
		}
		if( m_message != null )
		{
			m_message.release();
			m_message = null;
		}
	}

	//--------------------------------------------------------------------------
	//! @brief	制御
	//--------------------------------------------------------------------------
	public void update()
	{
		switch( m_item_mode )
		{
			case (int)eMODE.NORMAL:
				update_mode_normal();
				break;

			case (int)eMODE.SET_NUM:
				update_mode_set_num();
				break;

			case (int)eMODE.DIALOG_02:
				update_mode_dialog_02();
				break;

			case (int)eMODE.DIALOG_03:
				update_mode_dialog_03();
				break;
		}
	}


	//--------------------------------------------------------------------------
	//! @brief	モード制御 アイテムの使用・売却をするかの判定
	//--------------------------------------------------------------------------
	private void update_mode_normal()
	{
		//--- scrollの切り替えを監視 ---
		if( (m_r.get_select_id() >= 0) && (m_current_select != m_r.get_select_id()) )
		{
			// Runs only when the selection is valid and differs from the last one handled, so the
			// panel and buttons are refreshed once per change.
			var data = UserWork.GetItemList().ToArray();
			m_current_select = m_r.get_select_id();
			// With no items, the panel shows its empty state and both buttons are disabled.
			if (data.Length == 0)
			{
				// なにも所持してないなら
				m_l.set_item(-1);
				m_r.set_enable_btn_sell( false );
				m_r.set_enable_btn_use( false );
			}
			else
			{
				// The scroll position indexes the current item list directly, so the list and the
				// scroll order must match.
				int item_id = data[m_current_select];

				// データ入力
				m_l.set_item(item_id);

				// ボタンの有効化を判定
				bool su = false;		// 使用ON
			
				// かいふく。慣性少ない。スカウト券。
				GDCItemData item_data = new GDCItemData(item_id);
				// Use is enabled only for ticket items with a positive effect value; selling needs
				// a positive sale value from GetUrine.
				if (item_data.ItemType == ITEM_CATEGO.CATEGO_TICKET && item_data.GetSM_DOUGU().kouka > 0)
				{
					su = true;
				}

				// 売却判定
				m_r.set_enable_btn_use( su );
	
				if (item_data.GetUrine() > 0)
				{
					m_r.set_enable_btn_sell( true );
				}
				else
				{
					m_r.set_enable_btn_sell( false );
				}
			}
		}

		//--- ボタン出来事を監視 ---
		int touch_id = InputManager.GetTouchBtnId();
		switch( touch_id )
		{
			case 0:
				break;
				
			case (int)eCUI_BTN_ID.ITEM_SELL:
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

					var data = UserWork.GetItemList().ToArray();
					int item = data[m_current_select];

					m_set_num = new CUiGarageWareHouseItemSetNum();
					// The quantity dialog receives the item, its sale value, 1, the owned count
					// and true. Both panels stop taking touches until the dialog ends.
					m_set_num.initialize( item, new GDCItemData(item).GetUrine(), 1, UserWork.GetItemNum(item), true );
					m_set_num.set_load_pack();
					m_l.set_enable_touch(false);
					m_r.set_enable_touch(false);
	
					m_item_mode = (int)eMODE.SET_NUM;
				}
				break;

			case (int)eCUI_BTN_ID.ITEM_USE:
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

					var data = UserWork.GetItemList().ToArray();
					GDCItemData item_data = new GDCItemData( data[m_current_select] );
					m_message = new CUiMessageWindow();
					m_message.initialize(0, 1);

					//--- メッセージ ---
					if (item_data.ItemType == ITEM_CATEGO.CATEGO_TICKET && item_data.GetSM_DOUGU().kouka != 0)
					{
						// The text is left empty here because update_mode_dialog_02 rewrites it
						// every frame with a countdown for tickets with a nonzero effect value.
						m_message.set_text( string.Empty );
					}
					else
					{
						m_message.set_text( item_data.Name() + "を使用します");
					}
					m_item_mode = (int)eMODE.DIALOG_02;
				}
				break;
		}

		//--- 戻るボタン対戦 ---
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			// RELEASE stops all handling and makes is_end return true.
			m_item_mode = (int)eMODE.RELEASE;
		}
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	private string get_item_expire_text( int item_id )
	{
		GDCItemData item_data = new GDCItemData( item_id );
		return get_item_expire_text( item_data );
	}
	private string get_item_expire_text( GDCItemData item )
	{
		// Starts at zero, so an item that is not SM_DOUGU, or that has no matching live ticket,
		// shows 00:00:00.
		System.TimeSpan max = System.TimeSpan.FromSeconds(0);
		if (item.IsSM_DOUGU())
		{
			foreach (AGTicket ticket in UserWork.Tickets)
			{
				// Expired tickets, non-SM_DOUGU tickets and tickets with a different effect value
				// are skipped; the longest remaining time among the rest wins.
				if (ticket.expire <= UserWork.GetGameTime())
				{
					// 使用有効時間切れ
					continue;
				}

				GDCItemData tsm_doug = new GDCItemData(ticket.item_id);
				if (!tsm_doug.IsSM_DOUGU())
				{
					// 道具以外は無視
					continue;
				}
				if (tsm_doug.GetSM_DOUGU().kouka != item.GetSM_DOUGU().kouka)
				{
					// 効果違いは無視
					continue;
				}

				//--- 残り時間更新
				var remain = ticket.expire - UserWork.GetGameTime();
				if (remain > max)
				{
					max = remain;
				}
			}
		}

		// １００時間を超えないように
		System.TimeSpan H99 = new System.TimeSpan(99, 59, 59);
		// Clamped to 99:59:59 so the hour field stays two digits, since D2 would print 100 or more
		// with three. Example: 26h 3m 4s left gives TotalHours 26.05, which is cast to 26 and
		// formatted as 26:03:04.
		if (max > H99)
		{
			max = H99;
		}

		//--- データ反映 ---
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)max.TotalHours, max.Minutes, max.Seconds);
	}

	//--------------------------------------------------------------------------
	//! @brief	モード制御 個数設定ダイアログ
	//--------------------------------------------------------------------------
	private void update_mode_set_num()
	{
		int touch_id = InputManager.GetTouchBtnId();
		switch( touch_id )
		{
			case 0:
				break;

			case (int)eCUI_BTN_ID.ITEM_OK:
				if( InputManager.IsRelease() )
				{
					// The item is read again from the list at m_current_select; no sound plays
					// here, because the sale sound comes only after the server call succeeds.
					var data = UserWork.GetItemList().ToArray();
					int item = data[m_current_select];
					int buy_num = m_set_num.get_buy_num();

					m_set_num.release();
					m_set_num = null;

					// While in WAIT_API, update idles and the coroutine owns the flow; touches
					// stay disabled until it finishes.
					GL.StartCoroutine(send_api_sel_item(item, buy_num));
					m_item_mode = (int)eMODE.WAIT_API;
				}
				break;

			case (int)eCUI_BTN_ID.ITEM_NO:
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
					m_set_num.release();
					m_set_num = null;
					m_l.set_enable_touch(true);
					m_r.set_enable_touch(true);
					// Cancelling resets the selection, which forces a refresh of the panel and
					// buttons next frame.
					m_current_select = -1;
					m_item_mode = (int)eMODE.NORMAL;
				}
				break;
		}
	}

	//--------------------------------------------------------------------------
	//! @brief	アイテム売却処理
	//--------------------------------------------------------------------------
	private IEnumerator send_api_sel_item(int item_id, int item_num )
	{
		//---
		var api = AGAPI.Shop.SellItem(item_id, item_num);
		// On failure the name and count are logged, touches come back on and the mode returns to
		// NORMAL, with the selection kept.
		yield return GL.StartCoroutine(api.WaitForAPI());
		if (api.result != AGAPI.APIResult.Success)
		{
			Debug.Log(new GDCItemData(item_id).Name() + " " + item_num);

			m_l.set_enable_touch(true);
			m_r.set_enable_touch(true);
			m_item_mode = (int)eMODE.NORMAL;
			yield break;
		}

		SoundManager.RawPlaySE( SPKG_L.SE0094 );							// 売却音

		//--- 動作制御 ---
		m_l.set_enable_touch(true);
		m_r.set_enable_touch(true);

		//--- 売却後の処理数 ---
		var sel_pos = m_r.get_scroll().get_select_item();
		// The list is rebuilt at the old cursor position to show the inventory after the sale.
		m_r.re_create_scroll( sel_pos );
		m_current_select = -1;
		m_item_mode = (int)eMODE.NORMAL;
	}

	//--------------------------------------------------------------------------
	//! @brief	モード制御 使用確認 メッセージが出てるだけ
	//--------------------------------------------------------------------------
	private void update_mode_dialog_02()
	{
		//--- 常に残り時間を更新する ---
		var item_array = UserWork.GetItemList().ToArray();
		// m_message must exist in this mode; the text is refreshed each frame so the remaining
		// effect time counts down.
		GDCItemData item_data = new GDCItemData(item_array[m_current_select]);
		if (item_data.ItemType == ITEM_CATEGO.CATEGO_TICKET && item_data.GetSM_DOUGU().kouka != 0)
		{
			this.m_message.set_text(string.Format("『{0}』\r\n\r\n{1}\r\n\r\n効果時間\r\n残り　{2}", item_data.Name(), item_data.Commentary, get_item_expire_text(item_data)));
		}

		if( m_message.is_end() )
		{
			// Either button releases the window, and only the right button starts the use call.
			// Any other result leaves the mode unchanged, and the window is checked again next
			// frame.
			if( m_message.get_press_button() == (int)eCUI_MENU_SMALL_BTN_ID.RIGHT_BUTTON )
			{
				m_message.release();
				m_message = null;

				//--- アイテム使用 ---
				var item_array2 = UserWork.GetItemList().ToArray();
				GL.StartCoroutine(send_api_use_item(item_array2[m_current_select]));
				m_item_mode = (int)eMODE.WAIT_API;
				return;
			}
			if( m_message.get_press_button() == (int)eCUI_MENU_SMALL_BTN_ID.LEFT_BUTTON )
			{
				m_message.release();
				m_message = null;

				m_current_select = -1;
				m_item_mode = (int)eMODE.NORMAL;
				return;
			}
		}
	}

	//--------------------------------------------------------------------------
	//! @brief	モード制御  使用完了 メッセージ出てるだけ
	//--------------------------------------------------------------------------
	private void update_mode_dialog_03()
	{
		if( m_message.is_end() )
		{
			m_message.release();
			m_message = null;

			// After the completion message closes, the list is rebuilt at the current cursor and
			// the selection is reset.
			var num = m_r.get_scroll().get_select_item();
			m_r.re_create_scroll(num);
			m_current_select = -1;
			m_item_mode = (int)eMODE.NORMAL;
		}
	}

	//--------------------------------------------------------------------------
	//! @brief	アイテム使用処理
	//--------------------------------------------------------------------------
	private IEnumerator send_api_use_item(int item_id)
	{

		//-----
		var api = AGAPI.UserTicket(item_id, false);
		// On failure the mode returns to NORMAL with no message and with m_current_select
		// unchanged.
		yield return GL.StartCoroutine(api.WaitForAPI());
		if (api.result != AGAPI.APIResult.Success)
		{
			m_item_mode = (int)eMODE.NORMAL;
			yield break;
		}

		//--- 動作制御 ---
		m_message = new CUiMessageWindow();
		// The completion window uses initialize(2, 1) instead of the (0, 1) used by the confirm
		// window; DIALOG_03 waits for it to end.
		m_message.initialize(2, 1);
		m_message.set_text(string.Format("『{0}』を使用しました。", new GDCItemData(item_id).Name()));
		m_item_mode = (int)eMODE.DIALOG_03;
	}

	//--------------------------------------------------------------------------
	//! @brief	終了待ち
	//--------------------------------------------------------------------------
	public bool is_end()
	{
		// True only in RELEASE, which is reached through the return button.
		if( m_item_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		return false;
	}
}
