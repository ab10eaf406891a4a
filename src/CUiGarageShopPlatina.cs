/*
 * Runs the platinum coin purchase flow as a mode machine. update advances it each frame, and
 * coroutines handle the waits on network and billing. initialize fetches the payment limits. A
 * zero birthday_year leads through birthday entry (AGE_SET, then send_age); otherwise, or once the
 * birthday is stored, billing is started and the product list is shown in BUY. A purchase is
 * checked against the monthly limit and the coin cap before InAppBillingBuy runs.
 * initialize_coin_short starts instead with a yes/no prompt and calls initialize if it is
 * accepted. Each coroutine rechecks for END after every wait, because release may have run
 * meanwhile.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CUiGarageShopPlatina
{
	/// <summary>
	/// Modes with no case in update (INIT, AGE_SEND, BUY_INIT, RUN_IAB, RELEASE, END) only wait for
	/// a coroutine or for the caller.
	/// </summary>
	enum eMODE
	{
		INIT = 0,
		AGE_SET,
		AGE_SEND,
		BUY_INIT,
		BUY,
		RULE,
		RELEASE,
		RUN_IAB,
		COIN_SHORT,
		INVALID_AGE,
		CANT_BUY,
		END,
	} 

	CUiGarageShopPlatinaAgeSet m_age;
	CUiGarageShopPlatinaBuy m_buy;
	CUiGarageShopPlatinaUnderButton m_ubtn;
	CUiHtmlPage m_web;
	int m_mode;
	Camera m_camera_2d;
	/// <summary>
	/// A single slot shared by every one-off message window: the coin-short prompt, the
	/// invalid-birthday notice, the cannot-buy notice and the purchase-complete notice. Only one of
	/// them is held at a time.
	/// </summary>
	CUiMessageWindow	m_win_coin_short;
	LAYER m_layer;
	/// <summary>
	/// Set only by initialize_coin_short. It makes a successful purchase end the flow instead of
	/// returning to the product list.
	/// </summary>
	bool	m_coin_short;
	/// <summary>
	/// Payment limits from the billing API. payment_now is raised locally after each purchase so
	/// that later checks include it.
	/// </summary>
	AGIABLimitInfo m_limit;
	InAppBilling.ItemInfo[] m_item;
	/// <summary>
	/// Which age field the open keyboard's result is written to.
	/// </summary>
	Kbtn_id	m_kbtn;
	public void initialize( LAYER layer = LAYER.UI )
	{
		m_layer = layer;
		m_ubtn = new CUiGarageShopPlatinaUnderButton();
		m_ubtn.initialize();
		m_ubtn.set_layer( m_layer );
		m_camera_2d = GL.AddCameraUiEx(" for ShopPlatina", m_layer );
		m_mode = (int)eMODE.INIT;


		// Limits are fetched asynchronously; update idles in INIT until get_limit chooses the next
		// mode.
		GL.StartCoroutine( get_limit() );
	}

	/// <summary>
	/// Creates neither the under buttons nor the camera. They appear only if the prompt is accepted
	/// and initialize runs.
	/// </summary>
	internal void initialize_coin_short( LAYER layer = LAYER.UI )
	{
		m_layer = layer;
		m_win_coin_short = new CUiMessageWindow();
		m_win_coin_short.initialize( 0, 1, LAYER.DIALOG );
		m_win_coin_short.set_text( "<color=red>プラチナコインが不足しています。</Color>\r\nプラチナコインの購入を行いますか？" );
		m_coin_short = true;

		m_mode = (int)eMODE.COIN_SHORT;
	}

	public void release()
	{
		if( InAppBilling.IsInitializeComplete )
		{
			InAppBilling.Terminate();
		}
		if( m_age != null )
		{
			m_age.release();
			m_age = null;
		}
		if( m_buy != null )
		{
			m_buy.release();
			m_buy = null;
		}
		if( m_ubtn != null )
		{
			m_ubtn.release();
			m_ubtn = null;
		}
		if( m_web != null )
		{
			m_web.release();
			m_web = null;
		}
		if( m_win_coin_short != null )
		{
			m_win_coin_short.release();
			m_win_coin_short = null;
		}
		if( m_camera_2d != null )
		{
			GL.DeleteCameraEx( m_camera_2d );
		}
		// END is set last; pending coroutines see it after their next wait and stop before
		// touching the released objects.
		m_mode = (int)eMODE.END;
	}

	private IEnumerator get_limit()
	{
		var ctx = AGAPI.InAppBilling.GetLimitInfo();
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		if (m_mode == (int)eMODE.END)
		{
			yield break;
		}

		if (ctx.result != AGAPI.APIResult.Success)
		{
			m_mode = (int)eMODE.RELEASE;
			yield break;
		}

		m_limit = ctx.value;
		// A zero birth year sends the user to birthday entry first, and billing setup waits until
		// send_age succeeds.
		if (m_limit.birthday_year == 0)
		{
			m_age = new CUiGarageShopPlatinaAgeSet();
			m_age.initialize();
			m_age.set_layer(m_layer);
			m_mode = (int)eMODE.AGE_SET;
			yield break;
		}

		GL.StartCoroutine(InAppBillingInit());
		// BUY_INIT holds until InAppBillingInit switches to BUY or RELEASE.
		m_mode = (int)eMODE.BUY_INIT;
	}

	private IEnumerator InAppBillingInit()
	{
		yield return GL.StartCoroutine(InAppBilling.StartInitialize());
		if (m_mode == (int)eMODE.END)
		{
			yield break;
		}
		// When billing is not supported, a close-only dialog is shown and the flow ends in
		// RELEASE.
		if (!InAppBilling.IsBillingSupported)
		{
			yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog("課金処理が禁止されています。\r\n現在の端末の設定では課金処理が行えない可能性があります。", BTN.CLOSE));
			if (m_mode == (int)eMODE.END)
			{
				yield break;
			}
			m_mode = (int)eMODE.RELEASE;
			yield break;
		}

		m_buy = new CUiGarageShopPlatinaBuy();
		// Product info is read once into m_item; update_buy indexes it by the pressed button
		// number.
		m_item = InAppBilling.GetItemInfo();
		m_buy.initialize(m_item);
		m_buy.set_layer(m_layer);
		m_mode = (int)eMODE.BUY;
	}

	// Update is called once per frame
	public void update()
	{
		switch (m_mode)
		{
			case (int)eMODE.INIT:
				break;

			case (int)eMODE.AGE_SET:
				update_age_set();
				break;

			case (int)eMODE.AGE_SEND:
				break;
			case (int)eMODE.BUY:
				this.update_buy();
				break;
			case (int)eMODE.RULE:
				this.update_rule();
				break;
			case (int)eMODE.INVALID_AGE:
				// INVALID_AGE and CANT_BUY each wait for their dialog to close, free it and return
				// to the mode the user came from. CANT_BUY also restores the touch that update_buy
				// disabled.
				if (m_win_coin_short.is_end())
				{
					m_win_coin_short.release();
					m_win_coin_short = null;
					m_mode = (int)eMODE.AGE_SET;
				}
				break;
			case (int)eMODE.CANT_BUY:
				if (m_win_coin_short.is_end())
				{
					m_win_coin_short.release();
					m_win_coin_short = null;
					m_buy.set_enable_touch(true);
					m_ubtn.set_enable_touch(true);
					m_mode = (int)eMODE.BUY;
				}
				break;

			case (int)eMODE.COIN_SHORT:
				if (m_win_coin_short.is_end())
				{
					int button = m_win_coin_short.get_press_button();
					m_win_coin_short.release();
					m_win_coin_short = null;

					// This button reruns the full initialize with the stored layer; any other
					// button ends the flow.
					if (button == 63)
					{
						initialize( m_layer );
					}
					else
					{
						m_mode = (int)eMODE.RELEASE;
					}
				}
				break;
		}
	}

	void update_age_set()
	{
		// While the keyboard is open, only the keyboard is polled. A non-null string means input
		// has finished, and it goes to the field named by m_kbtn.
		if (m_keyboard)
		{
			string text = InputManager.UpdateKeyboard(14);
			if (text != null)
			{
				InputManager.EndKeyboard();
				switch (m_kbtn)
				{
					case Kbtn_id.Year:
						m_age.set_year(text);
						break;
					case Kbtn_id.Month:
						m_age.set_month(text);
						break;
				}
				m_keyboard = false;
			}
			return;
		}

		if (InputManager.IsRelease())
		{
			BTN_ID btn_id = (BTN_ID)InputManager.GetTouchBtnId(false);
			switch( btn_id )
			{
				// Touches that carry no button id are matched by object name to open the year or
				// the month keyboard.
				case BTN_ID.NONE:
					GameObject obj = InputManager.GetTouchObjDirect();
					if (obj != null)
					{
						switch (obj.name)
						{
							case "T_num_input01":
								InputManager.StartKeyboard(m_age.get_year(), TouchScreenKeyboardType.NumberPad);
								m_kbtn = Kbtn_id.Year;
								m_keyboard = true;
								break;

							case "T_num_input02":
								InputManager.StartKeyboard(m_age.get_month(), TouchScreenKeyboardType.NumberPad);
								m_kbtn = Kbtn_id.Month;
								m_keyboard = true;
								break;
						}
					}
					break;
				case BTN_ID.SHOP03:
					{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					int birthyear;
					int birthmonth;
					// Both fields must parse as integers, with the year from 1000 to 9999 and the
					// month from 1 to 12. For example, 1990/7 is sent, while 199/7 or 1990/13
					// opens the error dialog.
					if( int.TryParse( m_age.get_year(), out birthyear ) &&
						int.TryParse( m_age.get_month(), out birthmonth ) &&
						(1000 <= birthyear) && (birthyear <= 9999) && (1 <= birthmonth) && (birthmonth <= 12) )
					{
						// The age window is released before sending; send_age builds a fresh one
						// if the server returns a recoverable error.
						m_age.release();
						m_age = null;
						m_mode = (int)eMODE.AGE_SEND;
						GL.StartCoroutine( send_age( birthyear, birthmonth ) );
					}
					else
					{
						m_win_coin_short = new CUiMessageWindow();
						m_win_coin_short.initialize( 2, 1, LAYER.DIALOG );
						m_win_coin_short.set_text( "文字列や、文字数の合わない値を\r\n入力することはできません。" );
						m_mode = (int)eMODE.INVALID_AGE;
					}
					}
					break;
				case BTN_ID.SHOP04:
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
					m_mode = (int)eMODE.RELEASE;
					break;
			}
		}
		// The rule-page buttons and the return key stay active during age entry.
		update_ubtn();

		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_mode = (int)eMODE.RELEASE;
		}
	}

	private IEnumerator send_age(int year, int month)
	{
		var ctx = AGAPI.InAppBilling.SetBirthDay(year, month);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (m_mode == (int)eMODE.END)
		{
			yield break;
		}
		if(ctx.result != AGAPI.APIResult.Success)
		{
			// Back-level errors end the flow. Any other failure reopens age entry with a new
			// window whose fields start empty.
			if(ctx.errorLevel == AGAPI.APIErrorLevel.Back)
			{
				// ネットワーク的に、対処できないレベルのエラー
				m_mode = (int)eMODE.RELEASE;
				yield break;
			}
			
			// 戻れるエラー
			m_age = new CUiGarageShopPlatinaAgeSet();
			m_age.initialize();
			m_age.set_layer(m_layer);
			m_mode = (int)eMODE.AGE_SET;
			yield break;
		}
		m_limit = ctx.value;
		GL.StartCoroutine(InAppBillingInit());
		// RUN_IAB keeps update idle while InAppBillingInit runs; that coroutine then sets BUY or
		// RELEASE.
		m_mode = (int)eMODE.RUN_IAB;
	}

	void update_buy()
	{
		int button = InputManager.GetTouchBtnId( false );
		// Only release events act, and ids from 1000 upward are product buttons.
		if( button != 0 && InputManager.IsRelease() )
		{
			if( button >= 1000 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_buy.set_enable_touch( false );
				m_ubtn.set_enable_touch( false );
				// Example: button 1003 selects product 3 in m_item.
				int itemNo = button % 1000;

				// A payment_limit of 0 skips the monthly check. Example: limit 5000, payment_now
				// 4000 and price 1200 give 5200, which is over the limit, so the cannot-buy dialog
				// opens.
				if(m_limit.payment_limit != 0 && m_limit.payment_now + m_item[itemNo].Price > m_limit.payment_limit)
				{
					this.m_win_coin_short = new CUiMessageWindow();
					this.m_win_coin_short.initialize(2, 1, LAYER.DIALOG);
					this.m_win_coin_short.set_text("今月の購入限度額を超えてしまうため\r\n購入することができません。");
					this.m_mode = (int)eMODE.CANT_BUY;
					return;
				}
				else if( UserWork.PCoinTotal + m_item[itemNo].Value > 9999999 )
				{
					// Reached when the coin total after this purchase would exceed 9999999.
					this.m_win_coin_short = new CUiMessageWindow();
					this.m_win_coin_short.initialize(2, 1, LAYER.DIALOG);
					this.m_win_coin_short.set_text("プラチナコインの所持上限を超えてしまいます。\r\nプラチナコインを消費してから\r\n購入してください。");
					this.m_mode = (int)eMODE.CANT_BUY;
					return;
				}
				else
				{
					// Touch stays disabled during the purchase; InAppBillingBuy turns it back on
					// when it finishes.
					GL.StartCoroutine( InAppBillingBuy( itemNo ) );
					this.m_mode = (int)eMODE.RUN_IAB;
				}
			}
		}
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_mode = (int)eMODE.RELEASE;
		}

		update_ubtn();
	}

	private IEnumerator InAppBillingBuy(int itemNo)
	{
		yield return GL.StartCoroutine(InAppBilling.StartBuy(itemNo));
		if (m_mode == (int)eMODE.END)
		{
			yield break;
		}
		if( InAppBilling.GetBuyResult() == InAppBilling.BuyResult.Successed )
		{
			this.m_win_coin_short = new CUiMessageWindow();
			this.m_win_coin_short.initialize(2,1,LAYER.DIALOG);
			this.m_win_coin_short.set_text( "プラチナコインの購入が完了しました。\r\n現在の所持枚数　：" + UserWork.PCoinTotal );
			// The mode stays RUN_IAB here, so update leaves this window alone and this loop waits
			// for it to close instead.
			while( m_mode != (int)eMODE.END && !m_win_coin_short.is_end() )
 			{
				yield return null;
			}
			if (m_mode == (int)eMODE.END)
			{
				yield break;
			}
			this.m_win_coin_short.release();
			this.m_win_coin_short = null;
			// Adds the price locally so the next limit check counts this purchase without fetching
			// the limits again.
			this.m_limit.payment_now += this.m_item[itemNo].Price;
			// An extra tracking event depends on GL.m_partytrack_wanted together with the product
			// index; combinations not listed send nothing.
			switch (GL.m_partytrack_wanted)
			{
				case 1:
					switch (itemNo)
					{
						case 0:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_COIN_12);
							break;
					}
					break;
				case 2:
					switch (itemNo)
					{
						case 1:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_60);
							break;
						case 2:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_120);
							break;
						case 3:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_300);
							break;
						case 4:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_600);
							break;
						case 5:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_850);
							break;
						case 6:
							GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_AFTER_1800);
							break;
					}
					break;
			}

			// Each product index from 0 to 6 reports its own fixed amount; other indexes report
			// none.
			switch (itemNo)
			{
				case 0:
					GL.SendPartyTrackPayment(120);
					break;
				case 1:
					GL.SendPartyTrackPayment(480);
					break;
				case 2:
					GL.SendPartyTrackPayment(840);
					break;
				case 3:
					GL.SendPartyTrackPayment(2000);
					break;
				case 4:
					GL.SendPartyTrackPayment(3800);
					break;
				case 5:
					GL.SendPartyTrackPayment(5000);
					break;
				case 6:
					GL.SendPartyTrackPayment(9800);
					break;
			}

			// When the flow was opened from the coin-short prompt, one purchase ends it; otherwise
			// the product list returns.
			if (m_coin_short)
			{
				m_mode = (int)eMODE.RELEASE;
			}
			else
			{
				m_mode = (int)eMODE.BUY;
			}
		}
		else
		{
			// A cancel goes quietly back to the list. Any other failure shows the error dialog and
			// ends the flow.
			if(InAppBilling.GetBuyResult() == InAppBilling.BuyResult.Canceled)
			{
				m_mode = (int)eMODE.BUY;
			}
			else
			{
				yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog (string.Format("課金アイテム購入時にエラーが発生しました。\r\n【{0}】\r\n購入処理が正常に行われている場合がありますので、\r\nアプリを再起動し「プラチナコイン購入画面」にて\r\nご確認ください。", InAppBilling.LastError.Message), BTN.CLOSE));

				if (m_mode == (int)eMODE.END)
				{
					yield break;
				}

				m_mode = (int)eMODE.RELEASE;
			}
		}

		// Reached on every branch that did not stop at END, restoring the touch that update_buy
		// disabled.
		this.m_buy.set_enable_touch(true);
		this.m_ubtn.set_enable_touch(true);
	}

	void update_rule()
	{
		// Polls the HTML page each frame until it reports that it has finished.
		if( m_web.is_end() )
		{
			release_rule();
		}
	}

	void update_ubtn()
	{
		switch (InputManager.GetTouchBtnId(false) )
		{
			default:
				break;
			// Ids 151 and 152 open the two rule pages on release.
			case 151:
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					run_rule(0);
				}
				break;
			case 152:
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					run_rule(1);
				}
				break;
		}
	}

	void run_rule( int type ) 
	{
		// ボタンを触れないようにする
		if( m_age !=  null )
		{
			m_age.set_enable_touch(false);
		}
		if ( m_buy != null )
		{
			m_buy.set_enable_touch(false);
		}
		m_ubtn.set_enable_touch( false );
		
		// The type picks a relative page path; for any other type, set_url is never called.
		m_web = new CUiHtmlPage();
		m_web.initialize();
		switch( type )
		{
			case 0:
				m_web.set_url( "fund/sikinkessai" );
				break;
				
			case 1:
				m_web.set_url( "specified/tokuteishoutorihiki" );
				break;
		}
		m_mode = (int)eMODE.RULE;
	}
	
	void release_rule()
	{
		m_web.release();
		m_web = null;
		// The mode is restored according to which panel exists. If both exist, BUY wins because it
		// is checked last.
		if( m_age !=  null )
		{
			m_age.set_enable_touch(true);
			m_mode = (int)eMODE.AGE_SET;
		}
		if ( m_buy != null )
		{
			m_buy.set_enable_touch(true);
			m_mode = (int)eMODE.BUY;
		}
		m_ubtn.set_enable_touch( true );
	}

	/// <summary>
	/// True while the on-screen keyboard is open for age entry.
	/// </summary>
	private bool m_keyboard;

	public bool is_end()
	{
		// Only RELEASE counts as finished; END is set by release itself.
		if( m_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		return false;
	}

	enum Kbtn_id
	{
		Year,
		Month,
	}
}
