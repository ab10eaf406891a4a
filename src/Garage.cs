/*
 * Builds part of the garage menu: a scrolling tank list panel, a friend search and request flow, a
 * gacha purchase flow, an in-game HTML help page and the gacha banner frame. CUiGarageFriendSearch
 * and CUiGarageGacha are per-frame state machines. Their owner calls initialize, then update each
 * frame until is_end reports true, then release. Server calls run as coroutines on GL, and each
 * coroutine moves the mode on when its request finishes, while update idles in the waiting modes.
 * The prefab classes register with CUiManager in initialize and unregister in release_after, and
 * they load and release their files by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 〇ガレージ：他人ガレージ
/// </summary>
public class CUiGarageFriendRequestTankR : CUiPrefab
{
	/// <summary>
	/// Indexes into menu_object; MAX sizes that array in create, so new ids must go before MAX.
	/// </summary>
	enum eOBJECT_ID
	{
		WINDOW,
		
		MAX,
	};
	
	public CUiGarageFriendRequestTankR()
	{
	}
	
    /// <summary>
    /// prefab作成時のみに呼ばれます。
    /// 全プレハブの初期化処理の後に呼ばれます。
    /// </summary>
    public override void initialize()
	{
		// Paired with remove_prefab in release_after; the two calls must stay matched.
		CUiManager.add_prefab(this);
	}
	
    /// <summary>
    /// 最初に１度だけ呼ばれます。
    /// コルーチンで呼ばれるのでファイルのロード待ちなどできます。
    /// load_end_in（ロード+構築セット完了）が呼ばれるまでstart_in_befor（）の前にもう１度呼ばれます。
    /// </summary>
    public override void load()
	{
		// These three names are released by the same strings in release_after, so a rename must
		// change both places.
		CUiManager.load_file("list_shinseitank_area", null);
		CUiManager.load_file("list_cursor01", null);
		CUiManager.load_file("list_kuruma01_list", null);
	}
	
    /// <summary>
    /// プレハブのロードが完了次第、prefab作成後の最初に呼ばれます。
    /// 
    /// 持ってるUI構築データを使ってUIを構築する。
    /// create()の中で個々のべつのプレハブのcreateを呼んでいいよ
    /// </summary>
    public override void create()
	{
		// Only list_shinseitank_area is instantiated here; the scroll below is attached to this
		// prefab, so it must exist first.
		menu_prefab = CUiManager.create_object("list_shinseitank_area");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		scroll = new CUiScroll();
        // re_create_scroll repeats this scroll id and these numeric arguments; change both places
        // together.
        scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
        scroll.set_scroll_rest(578, 174, 1124, 582);
	}
	
    /// <summary>
    /// prefab破棄時に呼ばれます。
    /// </summary>
    public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("list_shinseitank_area");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");
		
		// Only release_after and re_create_scroll free the scroll; get_select_parts relies on it
		// still being alive.
		menu_prefab.Delete();
		
		scroll.release();
	}
	
    public override void update()
	{
	}
	
	
    /// <summary>
    /// リストで選択したＩＤを返す
	/// リスト選択後であればIDが返る。選択前であれば-1を返す
    /// </summary>
    public int get_select_id()
	{
		// The scroll only exists after create, so -1 also comes back when the panel has not been
		// built yet.
		if (is_create())
		{
			return scroll.get_select_id();
		}
		return -1;
	}
	
	/// <summary>
	/// Reads the m_sub_id stored on the ControlButton under the row's btn_list_main object. Unlike
	/// get_select_id there is no is_create check, so it needs create to have run and idx to name an
	/// existing row.
	/// </summary>
	public int get_select_parts(int idx)
    {
		GameObject2 list = get_scroll().get_list_object(idx);
		int sub_id = list.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
		
		return sub_id;
	}
	
	public void re_create_scroll()
	{
		// The old scroll is released before the new one is built with the same settings, so its
		// row objects do not stay next to the new list.
		scroll.release();
		scroll = new CUiScroll();
        scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
        scroll.set_scroll_rest(578, 174, 1124, 582);
	}
}

public class CUiGarageFriendSearch
{
	/// <summary>
	/// update dispatches only SEARCH through LOAD_TEXTURE. WAIT_API idles while a coroutine runs
	/// and sets the next mode. RELEASE is terminal and is read by is_end.
	/// </summary>
	enum eMODE
	{
		SEARCH,
		REQUEST,
		DIALOG,
		DIALOG2,
		LOAD_TEXTURE,
		WAIT_API,
		RELEASE,
	};
	
	CUiGarageFriendDialog		m_cui_dialog;
	int							m_mode;
	CUiMessageWindow			m_messagewindow;
	// キーボード表示フラグ
	bool						m_keyboard = false;
	string						m_keyboard_text = string.Empty;
	/// <summary>
	/// Copied from the search result's user_id in do_search_after and passed to send_request when
	/// the dialog is confirmed.
	/// </summary>
	int							m_friend_id;

	// リクエストを送った相手
	AGFriend					m_result;

	public void initialize()
	{
		initialize_search();
	}
	
	private void initialize_search()
	{
		// 空のメッセージウインドウ
        m_messagewindow = new CUiMessageWindow();
        // Passing m_keyboard_text means text typed before a failed search appears again when this
        // window is rebuilt.
        m_messagewindow.initialize(6, 1, LAYER.DIALOG);
        m_messagewindow.set_text(string.Format("あなたのＩＤ：{0}\r\nお友達のＩＤを入力してフレンド申請しましょう！", UserWork.UserIdText));
		m_messagewindow.set_find_text(m_keyboard_text);
		
		m_mode = (int)eMODE.SEARCH;
	}
	
	public void release()
	{
		// m_result is only set by a successful friend_search, which loaded these same textures and
		// tank 110. The paths here are built exactly as they are there, so the two must stay in
		// sync.
		if (m_result != null)
		{
			if (UserWork.CurrentPreviewrCharaSerial > 0)
			{
				CUiManager.release_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
			}
			GDCItemData ic = new GDCItemData(m_result.glory_history.user_icon);
			var d_color = ic.GetCHARACTER();
			int num = d_color.pic;
			// D3 pads the pic number to three digits, for example pic 7 gives
			// ui_tex/tex_icon_chara/icon_charabig007.
			CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", num));
			CUiManager.release_file_tank(110);
		}

		if (m_cui_dialog != null)
		{
			m_cui_dialog.release();
			m_cui_dialog = null;
		}
		if (m_messagewindow != null)
		{
			m_messagewindow.release();
			m_messagewindow = null;
		}
	}

	public void update()
	{
		// There are no cases for WAIT_API and RELEASE, so update does nothing while a request runs
		// or after the sequence has ended.
		switch (m_mode)
		{
		case (int)eMODE.SEARCH:
			update_search();
			break;
		case (int)eMODE.REQUEST:
			update_request();
			break;
		case (int)eMODE.DIALOG:
			update_dialog();
			break;
		case (int)eMODE.DIALOG2:
			update_dialog2();
			break;
		case (int)eMODE.LOAD_TEXTURE:
			update_load_texture();
			break;
		}
	}

	private void update_search()
	{
		
		if (m_messagewindow.is_end())
		{
			int pressId = m_messagewindow.get_press_button();
			
			// The entered text is read before the window is released, because get_find_text needs
			// the live window.
			if (pressId == 61)  // はい
			{
				// テキストデータを取得して破棄
				string text = m_messagewindow.get_find_text();
				m_messagewindow.release();
				m_messagewindow = null;
				
				// テキストが空だったらエラー
				if (text == string.Empty)
				{
					// An empty entry ends the whole sequence without any server call.
					m_mode = (int)eMODE.RELEASE;
					return;
				}
				
				// 文字列を変換、失敗したらリストに帰る	
				int num;
				// On a successful parse the window is already gone. The mode stays WAIT_API until
				// friend_search sets LOAD_TEXTURE or rebuilds the search window.
				if (UserWork.ParseUserId(text, out num))
				{
					GL.StartCoroutine(friend_search(num));
					
					// 終了待ち	
					m_mode = (int)eMODE.WAIT_API;
				}
				else
				{
					// A parse failure shows a message, and DIALOG2 waits for it to close before it
					// calls initialize_search again.
					m_messagewindow = new CUiMessageWindow();
					m_messagewindow.initialize(2, 1, LAYER.DIALOG);
					m_messagewindow.set_text("９桁の数字を入力してください");
					m_mode = (int)eMODE.DIALOG2;
				}
				
				return;
			}
			// いいえ
			if (pressId == 62)
			{
				m_mode = (int)eMODE.RELEASE;
				return;
			}
		}
		
		// m_keyboard records that the on-screen keyboard was started, so StartKeyboard runs once
		// per edit and not every frame the window asks for it.
		if (!m_keyboard)
		{
			if (m_messagewindow.is_keyboard())
			{
				m_keyboard = true;
				InputManager.StartKeyboard(m_keyboard_text,  TouchScreenKeyboardType.NumberPad);
			}
		}
		else
		{
			// A null return means editing is still going on; non-null text is copied into the
			// window and the keyboard is closed.
			m_keyboard_text = InputManager.UpdateKeyboard(14);
		
			if (m_keyboard_text != null)
			{
				m_messagewindow.set_find_text(m_keyboard_text);
				
				InputManager.EndKeyboard();
				m_keyboard = false;
			}
		}
		
		return;
		
	}
	
	/// <summary>
	/// 検索相手のガレージのデータをロード
	/// </summary>
	IEnumerator friend_search(int id)
	{
		var ctx = AGAPI.Friend.Search(id);
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		// On failure the previous window was already released in update_search, so
		// initialize_search builds a fresh one and returns to SEARCH.
		if (ctx.result != AGAPI.APIResult.Success)
		{
			initialize_search();
		}
		else
		{
			m_result = ctx.value;
			// After a success the preview data and textures are queued, and LOAD_TEXTURE waits for
			// them before the dialog is built.
			UserWork.SetPreview(m_result.another_rental);
			if (UserWork.CurrentPreviewrCharaSerial > 0)
			{
				CUiManager.load_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial));
			}
			
			GDCItemData ic = new GDCItemData(m_result.glory_history.user_icon);
			var d_color = ic.GetCHARACTER();
			int num = d_color.pic;
			CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", num));
			// The tank load and both texture loads here are undone in release() whenever m_result
			// is set.
			CUiManager.load_file_tank(110);

			m_mode = (int)eMODE.LOAD_TEXTURE;
		}
	}

	private void update_dialog()
	{
		m_cui_dialog.update();

		// Only a release on button 495 or 494 acts. 495 starts send_request and waits, while 494
		// closes the dialog and reopens the search window.
		int pressID = InputManager.GetTouchBtnId();
		switch (pressID)
		{
		    case 495:
		        if (InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
					GL.StartCoroutine(send_request(m_friend_id));

					// 終了待ち
					m_mode = (int)eMODE.WAIT_API;
		    	}
		        break;
		    case 494:
		        if (InputManager.IsRelease())
		        {
					SoundManager.PlayMenuSE (SoundManager.MENU_SE.NO);
					m_cui_dialog.release();
					m_cui_dialog = null;
					initialize_search();
		        }
		        break;
		    default:
		        break;
		}
	}

	/// <summary>
	/// 申請を送信
	/// </summary>
	IEnumerator send_request(int id)
	{
		// Web申請、失敗したら操作を受け付ける
		var ctx = AGAPI.Friend.Request(id);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		// A failed request ends the sequence; the dialog is left in place and is freed by
		// release().
		if (ctx.result != AGAPI.APIResult.Success)
		{
			m_mode = (int)eMODE.RELEASE;
		}
		else
		{
			// On success the confirmation window is shown in REQUEST mode, which ends the sequence
			// once it closes.
			do_request_after(id);
		}
	}

	private void update_dialog2()
	{
		// Closing the parse error message brings back the search window with the text kept in
		// m_keyboard_text.
		if (m_messagewindow.is_end())
		{
			m_messagewindow.release();
			m_messagewindow = null;
			initialize_search();
		}
	}

	private void update_request()
	{
		// After the sent confirmation closes, the flow ends with RELEASE.
		if (m_messagewindow.is_end())
		{
			m_messagewindow.release();
			m_messagewindow = null;
			
			m_mode = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// ロードが完了しているか確認
	/// </summary>
	private void update_load_texture()
    {
        // is_file_load_end is polled every frame, and the dialog is built only once it reports
        // true, after the loads queued in friend_search.
        if(CUiManager.is_file_load_end())
        {
			do_search_after();
        }
    }

	private void do_search_after()
	{
		// The target id is taken from the result here so the confirm button does not need the
		// result object again.
		m_friend_id			= m_result.user_id;
    	m_cui_dialog		= new CUiGarageFriendDialog();	//フレンドダイアログUI
		m_cui_dialog.initialize(m_result, LAYER.USER_2);	//ダイアログにするためEXに
		m_cui_dialog.set_mode_friend_request();		// リクエストモードに変更
		m_mode = (int)eMODE.DIALOG;
	}

	/// <summary>
	/// 申請したらしたらダイアログ
	/// </summary>
	private void do_request_after(int id)
	{
		m_messagewindow = new CUiMessageWindow();
		m_messagewindow.initialize(2, 1, LAYER.DIALOG);
		// The message uses the name CUiGarageFriend.get_friend_name returns for the id the request
		// was sent to.
		m_messagewindow.set_text(string.Format("{0}さんへフレンド申請を送りました。", CUiGarageFriend.get_friend_name(id)));
        m_mode = (int)eMODE.REQUEST;
	}


	/// <summary>
	/// シーケンスが終了したか
	/// </summary>
	/// <returns></returns>
	public bool is_end()
	{
		// True only in RELEASE; the owner is expected to call release afterwards to free windows
		// and loaded files.
		if (m_mode == (int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
}

// ガチャ
public class CUiGarageGacha
{
	/// <summary>
	/// Cast to int for the select screens and cast back from get_select_gacha, so the order
	/// matters: HIGH_CLASS 0, PLATINUM 1, GOLD 2. HIGH_CLASS and PLATINUM share the P screens and
	/// GOLD uses the G screens.
	/// </summary>
	public enum eTYPE
	{
		HIGH_CLASS,
		PLATINUM,
		GOLD,
	};

	/// <summary>
	/// The usual path is API_GET_LIST, then SELECT_GACHA, then SELECT_TYPE, then SELECT_COUNT, then
	/// RESULT_WAIT, RESULT_READY and RESULT (optionally SELL), and back to SELECT_TYPE.
	/// API_GET_LIST and COIN_SHORT have no case in update, because coroutines advance them.
	/// </summary>
	enum eMODE
	{
		API_GET_LIST,	// API - ガチャ一覧取得
		SELECT_GACHA,	// UI - ガチャの種類を選択
		SELECT_TYPE_P,	// UI - ガチャのタイプを選択
		SELECT_TYPE_G,	// UI - ガチャのタイプを選択
		SELECT_COUNT_P,	// UI - ガチャの回数を選択
		SELECT_COUNT_G,	// UI - ガチャの回数を選択
		RESULT_WAIT,	// UI - ガチャの実施中
		RESULT_READY,	// UI - ガチャの結果表示準備
		RESULT,			// UI - ガチャの結果
		SELL,			// UI - 売却
		COIN_SHORT,		// UI - コインショート
		HTML,			// UI - HTML
		RELEASE,		// UI - リリース
	};

	CUiGarageGachaSelect							m_gacha_select;
	CUiGarageGachaSelectTypePlatina					m_gacha_select_type_p;
	CUiGarageGachaSelectTypeGold					m_gacha_select_type_g;
	CUiGarageGachaSelectCount						m_gacha_select_count;
	CUiHtmlPage										m_page;
	int												m_mode;					// モード
	eTYPE											m_type;					// ガチャタイプ
	CUiGarageShopPlatina							m_coin_short;			// ゴールドショート用
	CUiGarageGachaResult							m_gacha_result;			// 結果ダイアログ用
	CUiGarageGachaSell								m_gacha_sell;			// 売却ダイアログ
	int												m_count;				// 回数
	/// <summary>
	/// Kept after the request so RESULT_WAIT can read errorLevel when the call fails.
	/// </summary>
	AGAPI.Context<AGGachaResult>					m_result_context;
	/// <summary>
	/// Passed unchanged to the coin and ticket gacha calls.
	/// </summary>
	int												m_select_type;
	/// <summary>
	/// None means the request is still pending; wait_api overwrites it with the final result.
	/// </summary>
	AGAPI.APIResult 								m_error;	// エラー番号
	AGGachaList										m_gacha_list;			// ＡＰＩで取得したやつ

	string gacha_info_url()
	{
		// Callers append the gacha type number: "1" for gold, "2" for platinum and "3" for high
		// class.
		return GL.URL_API() + "gacha_info/index.php?gacha_type=";
	}

	public void initialize()
	{
		// TOP絵はテクスチャを専用パックにしない方がいい
		CUiManager.load_file("gacha_top", null);
		// The three files loaded here are released by the same names in release().
		CUiManager.load_file_tex_pack("ui_tex/gacha_menu");
		CUiManager.load_file("gachatop_LRarrow", null);
		m_mode			= (int)eMODE.API_GET_LIST;
		// The mode stays API_GET_LIST, which update ignores, until the coroutine sets SELECT_GACHA
		// or RELEASE.
		GL.StartCoroutine(wait_api_startup());// APIが終了したらモードが進む
	}

    IEnumerator wait_api_startup()
    {
        var context = AGAPI.Gacha.GetList();
        yield return GL.StartCoroutine(context.WaitForAPI());
        if (context.result != AGAPI.APIResult.Success)
        {
            m_mode = (int)eMODE.RELEASE;
        }
        else
        {
	        // The select screen uses the files requested in initialize, so it is only built after
	        // every pending load has finished.
	        while (CUiManager.is_file_load_end() == false)
	        {
	            yield return null;
	        }

            m_gacha_list = context.value;
            // If release() ran during the wait the mode is already RELEASE, and stopping here
            // keeps UI from being created after release.
            if (this.is_end()) yield break;
            m_type			= eTYPE.PLATINUM;
            m_gacha_select				= new CUiGarageGachaSelect(m_gacha_list);
            m_gacha_select.initialize((int)m_type);
            CUiGarage.reset_system_message();
            // wait_api_startup is also restarted from RESULT_WAIT on a Back-level error, so this
            // path must work both at startup and after a gacha.
            m_mode			= (int)eMODE.SELECT_GACHA;
        }
    }

	public void release()
	{
		if (m_gacha_select != null)
		{
			m_gacha_select.release();
			m_gacha_select = null;
		}
		if (m_gacha_select_type_p != null)
		{
			m_gacha_select_type_p.release();
			m_gacha_select_type_p = null;
		}
		if (m_gacha_select_type_g != null)
		{
			m_gacha_select_type_g.release();
			m_gacha_select_type_g = null;
		}
		if (m_gacha_select_count != null)
		{
			m_gacha_select_count.release();
			m_gacha_select_count = null;
		}
		if (m_gacha_result != null)
		{
			m_gacha_result.release();
			m_gacha_result = null;
		}
		if (m_gacha_sell != null)
		{
			m_gacha_sell.release();
			m_gacha_sell = null;
		}
		if (m_coin_short != null)
		{
			m_coin_short.release();
			m_coin_short = null;
		}
		CUiManager.release_file("gacha_top");
		CUiManager.release_file_tex_pack("ui_tex/gacha_menu");
		CUiManager.release_file("gachatop_LRarrow");

		// Setting RELEASE lets is_end report true and makes a pending wait_api_startup stop.
		m_mode = (int)eMODE.RELEASE;
	}

	public void update()
	{
		switch(m_mode)
		{
		case (int)eMODE.SELECT_GACHA:
			update_select_gacha();
			break;
		case (int)eMODE.SELECT_TYPE_P:
			update_select_type_p();
			break;
		case (int)eMODE.SELECT_TYPE_G:
			update_select_type_g();
			break;
		case (int)eMODE.SELECT_COUNT_P:
			update_select_count_p();
			break;
		case (int)eMODE.SELECT_COUNT_G:
			update_select_count_g();
			break;
		case (int)eMODE.RESULT_WAIT:
			// Polled every frame: None means still waiting, Success shows the result, and any
			// other value is an error.
			if (m_error == AGAPI.APIResult.Success)	// 成功していたらRESULT_READYへ
			{
				m_mode = (int)eMODE.RESULT_READY;
			}
			else if(m_error != AGAPI.APIResult.None)		// ＡＰＩがエラー返してきた場合の処理
			{
				// A Back-level error fetches the gacha list again from the start; other errors
				// return to the type screen for the current m_type.
				if (m_result_context.errorLevel == AGAPI.APIErrorLevel.Back)
				{
					m_mode = (int)eMODE.API_GET_LIST;
					GL.StartCoroutine(wait_api_startup());
				}
				else
				{
					set_after_select_gacha();
				}
			}
			break;
		case (int)eMODE.RESULT_READY:
			m_gacha_result = new CUiGarageGachaResult();
			// Outside the tutorial, the server result in UserWork.GachaGetParts is shown. Before
			// tutorial point 15, a fixed one-item result of 530 is shown instead and no API call
			// is made, matching the RESULT_READY shortcut in update_select_count_p.
			if (!Menu.IsTutorial() == true)
			{
				m_gacha_result.initialize(m_type, UserWork.GachaGetParts);
			}
			else
			{
				if (UserWork.TutorialPoint < 15)
				{
					m_gacha_result.initialize(m_type, new int[1]{530});
				}
				else
				{
					m_gacha_result.initialize(m_type, UserWork.GachaGetParts);
				}
			}
			m_mode			= (int)eMODE.RESULT;
			break;
		case (int)eMODE.RESULT:
			update_result();
			break;
		case (int)eMODE.SELL:
			update_sell();
			break;
		case (int)eMODE.HTML:
			// The type screen was only made untouchable when the page opened, so it is re-enabled
			// here and not rebuilt.
			m_page.update();
			if (m_page.is_end())
			{
				m_page.release();
				m_page = null;
				if (m_type == eTYPE.HIGH_CLASS || m_type == eTYPE.PLATINUM)
				{
					m_mode = (int)eMODE.SELECT_TYPE_P;
					m_gacha_select_type_p.set_enable_touch(true);
				}
				else
				{
					m_mode = (int)eMODE.SELECT_TYPE_G;
					m_gacha_select_type_g.set_enable_touch(true);
				}
			}
			break;
		}
	}

	private void update_select_gacha()
	{
		if (m_gacha_select.is_end())
		{
			// The returned int is cast straight to eTYPE, so the select screen must use the 0 to 2
			// order above.
			m_type = (eTYPE)m_gacha_select.get_select_gacha();
			m_gacha_select.release();
			m_gacha_select = null;
			set_after_select_gacha();
		}
		// This check comes after the selection, so a return press on the same frame overrides it
		// and ends the flow.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	private void update_select_type_p()
	{
		// A release on button 258 opens the help page. Touch on the type screen is turned off so
		// taps on the page do not reach it.
		if (InputManager.IsRelease() && InputManager.GetTouchBtnId() == 258)
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
			m_gacha_select_type_p.set_enable_touch(false);
			// ヘルプの再生
			m_page = new CUiHtmlPage();
			m_page.initialize();
			if (m_type == eTYPE.HIGH_CLASS)
			{
				m_page.set_url(gacha_info_url() + "3");
			}
			else
			{
				m_page.set_url(gacha_info_url() + "2");
			}
			m_mode = (int)eMODE.HTML;
			return;
		}
		// The type screen is kept, with only touch turned off, so that backing out of the count
		// screen can reset and reuse it.
		if (m_gacha_select_type_p.is_end())
		{
			m_gacha_select_type_p.set_enable_touch(false);
			if (m_gacha_select_type_p.is_ticket())
			{
				m_gacha_select_count = new CUiGarageGachaSelectCount();
				m_gacha_select_count.initialize((int)m_type);
				m_gacha_select_count.set_ticket();
				m_select_type = 1;			//0:コイン、1:ガチャチケ
			}
			if (m_gacha_select_type_p.is_coin())
			{
				m_gacha_select_count = new CUiGarageGachaSelectCount();
				m_gacha_select_count.initialize((int)m_type);
				m_gacha_select_count.set_coin();
				m_select_type = 0;			//0:コイン、1:ガチャチケ
			}
			m_mode = (int)eMODE.SELECT_COUNT_P;
		}
		// Going back rebuilds the gacha select screen with the current m_type from the list
		// fetched at startup.
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.NO);
			m_gacha_select_type_p.release();
			m_gacha_select_type_p = null;
			m_gacha_select = new CUiGarageGachaSelect(m_gacha_list);
			m_gacha_select.initialize((int)m_type);
			m_mode = (int)eMODE.SELECT_GACHA;
		}
	}

	private void update_select_type_g()
	{
		if (InputManager.IsRelease() && InputManager.GetTouchBtnId() == 258)
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
			m_gacha_select_type_g.set_enable_touch(false);
			// ヘルプの再生
			m_page = new CUiHtmlPage();
			m_page.initialize();
			m_page.set_url(gacha_info_url() + "1");
			m_mode = (int)eMODE.HTML;
			return;
		}
		if (m_gacha_select_type_g.is_end())
		{
			m_gacha_select_type_g.set_enable_touch(false);
			m_gacha_select_count = new CUiGarageGachaSelectCount();
			m_gacha_select_count.initialize((int)m_type);
			m_gacha_select_count.set_gold();
			m_mode = (int)eMODE.SELECT_COUNT_G;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.NO);
			m_gacha_select_type_g.release();
			m_gacha_select_type_g = null;
			m_gacha_select = new CUiGarageGachaSelect(m_gacha_list);
			m_gacha_select.initialize((int)m_type);
			m_mode = (int)eMODE.SELECT_GACHA;
		}
	}

	private IEnumerator wait_api()
	{
		yield return GL.StartCoroutine(m_result_context.WaitForAPI());
		// Written only after the request finishes; RESULT_WAIT treats the None set before the call
		// as pending.
		m_error = m_result_context.result;
	}

	private void update_select_count_p()
	{
		if (m_gacha_select_count.is_end())
		{
			// The coin check applies only when m_select_type is 0; the ticket path goes straight
			// to the request.
			int		g_count	= m_gacha_select_count.get_count();
			if (m_select_type == 0)
			{
				int		cost	= 0;
				// For example, with 50 coins a PLATINUM draw (cost 30) goes on, while HIGH_CLASS
				// (cost 80) opens the coin shortage shop. A count of 0 also opens the shop.
				if (m_type == eTYPE.PLATINUM)
				{
					cost	= 30;
				}
				else
				{
					cost	= 80;
				}
				if (g_count == 0 || UserWork.PCoinTotal < cost)
				{
					// COIN_SHORT has no case in update, so show_coin_short alone drives that state
					// and sets SELECT_COUNT_P when the shop closes.
					GL.StartCoroutine(show_coin_short());
					m_mode = (int)eMODE.COIN_SHORT;
					return;
				}
			}
			// Both screens are released before the request; after the result,
			// set_after_select_gacha builds a new type screen.
			m_gacha_select_type_p.release();
			m_gacha_select_type_p = null;
			m_gacha_select_count.release();
			m_gacha_select_count = null;
			m_count	= g_count;

			if (!Menu.IsTutorial())
			{
				if (m_type == eTYPE.PLATINUM)
				{
					// PLATINUM draws use the charge gacha id, and HIGH_CLASS draws use the sp id
					// from the startup list.
					m_result_context = AGAPI.Gacha.GachaCharge(m_count, m_select_type, m_gacha_list.gacha_id_charge);
				}
				else
				{
					m_result_context = AGAPI.Gacha.GachaSp(m_count, m_select_type, m_gacha_list.gacha_id_sp);
				}
				m_error = AGAPI.APIResult.None;
				GL.StartCoroutine(wait_api());
				m_mode = (int)eMODE.RESULT_WAIT;
			}
			else
			{
				if (UserWork.TutorialPoint <15)
				{
					// Before tutorial point 15 no request is made and RESULT_READY shows its fixed
					// result.
					m_mode = (int)eMODE.RESULT_READY;
				}
				else
				{
					m_result_context = AGAPI.Tutorial.Gacha();
					m_error = AGAPI.APIResult.None;
					GL.StartCoroutine(wait_api());
					m_mode = (int)eMODE.RESULT_WAIT;
				}
			}
			return;
		}
		// Backing out resets the kept type screen and restores touch instead of building a new
		// one.
		if (m_gacha_select_count.is_return())
		{
			m_gacha_select_count.release();
			m_gacha_select_count = null;
			m_gacha_select_type_p.reset();
			m_gacha_select_type_p.set_enable_touch(true);
			m_mode = (int)eMODE.SELECT_TYPE_P;
			return;
		}
	}

	/// <summary>
	/// コイン不足メッセージが出て、プラチナショップがモーダルで開く
	/// </summary>
	private IEnumerator show_coin_short()
	{
		// The type screen is only hidden, so it can be shown again when the shop closes.
		m_gacha_select_type_p.set_visible(false);
		m_gacha_select_count.release();
		m_gacha_select_count = null;
		m_coin_short = new CUiGarageShopPlatina();
		m_coin_short.initialize_coin_short(LAYER.UI);
		// release() can set m_coin_short to null while this loop is running; the check after the
		// loop then stops the coroutine without touching released screens.
		while (m_coin_short != null && !m_coin_short.is_end())
		{
			m_coin_short.update();
			yield return null;
		}
		if (m_coin_short == null)
		{
			yield break;
		}
		m_coin_short.release();
		m_coin_short = null;
        m_gacha_select_type_p.set_visible(true);
		// The shop is only reached from the coin path, so the count screen is rebuilt in coin
		// mode.
		m_gacha_select_count = new CUiGarageGachaSelectCount();
		m_gacha_select_count.initialize((int)m_type);
		m_gacha_select_count.set_coin();
		m_mode = (int)eMODE.SELECT_COUNT_P;
	}

	private void update_select_count_g()
	{
		if (m_gacha_select_count.is_end())
		{
			int		g_count	= m_gacha_select_count.get_count();
			m_gacha_select_type_g.release();
			m_gacha_select_type_g = null;
			m_gacha_select_count.release();
			m_gacha_select_count = null;
			m_count	= g_count;
			if (!Menu.IsTutorial())
			{
				// Gold draws always pass select type 0 with the free gacha id.
				m_result_context = AGAPI.Gacha.GachaFree(m_count, 0, m_gacha_list.gacha_id_free);
				m_error = AGAPI.APIResult.None;
				GL.StartCoroutine(wait_api());
				// 結果を見に行く
				m_mode = (int)eMODE.RESULT_WAIT;
			}
			else
			{
				// In the tutorial no request is made; 1000 gold is taken locally only when the
				// balance covers it, and the result is shown either way.
				if (UserWork.Gold >= 1000)
				{
					UserWork.Gold -= 1000;
				}
				m_mode = (int)eMODE.RESULT_READY;
			}
			return;
		}
		if (m_gacha_select_count.is_return())
		{
			m_gacha_select_count.release();
			m_gacha_select_count = null;
			m_gacha_select_type_g.reset();
			m_gacha_select_type_g.set_enable_touch(true);
			m_mode = (int)eMODE.SELECT_TYPE_G;
			return;
		}
	}

	private void update_result()
	{
		m_gacha_result.update();
		// The result dialog stays alive during SELL; update_sell releases both dialogs together.
		if (m_gacha_result.is_end_sell())
		{
			m_gacha_sell = new CUiGarageGachaSell();
			m_gacha_sell.initialize(UserWork.GachaGetParts);
			m_mode = (int)eMODE.SELL;
		}
		// Closing with get restores the garage menu button and return button hidden during the
		// result, then reopens the type screen.
		if (m_gacha_result.is_end_get())
		{
			m_gacha_result.release();
			m_gacha_result = null;
			// ステータスリセット
			CUiGarage.get_user_status().set_menu_btn(true);
			CUiGarage.get_return().set_visible(true);
			CUiGarage.get_return().set_enable_touch(true);
			set_after_select_gacha();
		}
	}

	private void update_sell()
	{
		m_gacha_sell.update();
		if (m_gacha_sell.is_end())
		{
			m_gacha_result.release();
			m_gacha_result = null;
			m_gacha_sell.release();
			m_gacha_sell = null;
			// ステータスリセット
			CUiGarage.get_user_status().set_menu_btn(true);
			CUiGarage.get_return().set_visible(true);
			CUiGarage.get_return().set_enable_touch(true);
			set_after_select_gacha();
		}
	}

	/// <summary>
	/// Used after a gacha is chosen, after a result or sale, and after a non-Back error. HIGH_CLASS
	/// uses banner_sp, PLATINUM uses banner_charge and GOLD uses banner_free.
	/// </summary>
	private void set_after_select_gacha()
	{
		if (m_type == eTYPE.HIGH_CLASS || m_type == eTYPE.PLATINUM)
		{
			int[] banner;
			if (m_type == eTYPE.HIGH_CLASS)
			{
				banner = m_gacha_list.banner_sp;
			}

			else
			{
				banner = m_gacha_list.banner_charge;
			}

			m_gacha_select_type_p	= new CUiGarageGachaSelectTypePlatina(banner);
			m_gacha_select_type_p.initialize((int)m_type);
			m_mode					= (int)eMODE.SELECT_TYPE_P;
		}
		else
		{
			m_gacha_select_type_g = new CUiGarageGachaSelectTypeGold(m_gacha_list.banner_free);
			m_gacha_select_type_g.initialize();
			m_mode					= (int)eMODE.SELECT_TYPE_G;
		}
	}

	public bool is_end()
	{
		if (m_mode == (int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
}

// ガチャ
internal class CUiHtmlPage : CUiPrefab
{
	private string	m_url;
	private Html	m_html;
	private Camera	m_camera;
	/// <summary>
	/// Stored so a z set before create is still applied when the prefab is built.
	/// </summary>
	private float	m_z = 0.0f;

	/// <summary>
	/// prefab作成時のみに呼ばれます。
	/// 全プレハブの初期化処理の後に呼ばれます。
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		// The gray fade and the extra camera are both undone in release_after, by EndGray and
		// DeleteCameraEx.
		set_layer(LAYER.USER_2);
		FadeManager.PlayGray(1f, LAYER.USER_2, 0f);
		m_camera = GL.AddCameraUiEx("htmlpage", LAYER.USER_2);
		m_camera.depth = 12.0f;
	}

	public void set_url(string url)
	{
		m_url = url;
	}

	/// <summary>
	/// Hides the named object and disables every BoxCollider under it, so hidden buttons cannot be
	/// touched; a name that is not found is ignored.
	/// </summary>
	private void visible(string name, bool visible)
	{
		GameObject obj = menu_prefab.FindObject(name);
		if (obj == null)
		{
			return;
		}
		GameObject2 g = new GameObject2(obj);
		g.SetVisible(visible, false);
		BoxCollider[] boxs = obj.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider b in boxs)
		{
			b.enabled = visible;
		}
	}

	/// <summary>
	/// 最初に１度だけ呼ばれます。
	/// コルーチンで呼ばれるのでファイルのロード待ちなどできます。
	/// load_end_in（ロード+構築セット完了）が呼ばれるまでstart_in_befor（）の前にもう１度呼ばれます。
	/// </summary>
	public override void load()
	{
		CUiManager.load_file("htmlpage", null);
	}

	/// <summary>
	/// プレハブのロードが完了次第、prefab作成後の最初に呼ばれます。
	/// 
	/// 持ってるUI構築データを使ってUIを構築する。
	/// create()の中で個々のべつのプレハブのcreateを呼んでいいよ
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object("htmlpage");
		menu_prefab.SetPosZ(m_z);
		// All three parts start hidden; the close button is shown only in start_in_after, when the
		// page view exists.
		visible("news_event_only", false);
		visible("btn_tojiru", false);
		visible("list_scrollbar", false);
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		// The close button registered here is cleared by ResetTouchObjChk in release_after.
		InputManager.SetTouchObjChk(menu_prefab.FindObject("btn_tojiru"));
	}

	/// <summary>
	/// prefab破棄時に呼ばれます。
	/// </summary>
	public override void release_after()
	{
		CUiManager.release_file("htmlpage");
		InputManager.ResetTouchObjChk();
		FadeManager.EndGray();
		if (m_camera != null)
		{
			GL.DeleteCameraEx(m_camera);
			m_camera = null;
		}
		if (menu_prefab != null)
		{
			menu_prefab.Delete();
			menu_prefab = null;
		}
		if (m_html != null)
		{
			m_html.Delete();
			m_html = null;
		}
		CUiManager.remove_prefab(this);
	}

	/// <summary>
	/// start_in()→ページングが始まってからapiが帰って来た時に使用
	/// </summary>
	public override void start_in_after()
	{
		// set_url has to be called before this stage; without a URL the page cannot be built, so
		// it throws.
		if (m_url == null)
		{
			throw new System.InvalidOperationException("set_url()呼んでない");
		}
		visible("news_event_only", false);
		visible("btn_tojiru", true);
		visible("list_scrollbar", false);
		m_html = new Html(m_url, 5, 80, 5, 11);
	}

	/// <summary>
	/// 毎フレーム呼ばれます。
	/// UIを操作する場合はover_lap_update（重なっているUIも毎フレーム呼ぶ）を使いましょう。
	/// </summary>
	public override void update()
	{
		if (m_html != null)
		{
			m_html.Update();
		}
		// A release on button 600 closes the page. The page view is deleted here, before
		// release_after, and that method skips the delete because m_html is then null.
		if (InputManager.IsRelease() && InputManager.GetTouchBtnId(true) == 600)
		{
			if (m_html != null)
			{
				m_html.Delete();
				m_html = null;
			}
			SoundManager.PlayMenuSE (SoundManager.MENU_SE.CLOSE);
			visible("btn_tojiru", false);
			mode = 7;
		}
	}

	/// <summary>
	/// Before create only m_z is stored; create applies it to the new prefab.
	/// </summary>
	internal void set_z(float z)
	{
		m_z = z;
		if (menu_prefab != null)
		{
			menu_prefab.SetPosZ(z);
		}
	}
}

/// <summary>
/// ガチャ画像部分
/// ・画像は連番style.extでCacheManager管理
/// </summary>

public class CUiGarageGachaFrame : CUiPrefab
{
	/// <summary>
	/// Indexes into menu_object; MAX sets the array size in create.
	/// </summary>
	enum eOBJECT_ID
	{
		WINDOW,
		BAR,

		MAX,
	};

	#region メンバ

	// 画像persfabファイル名
	string						prefab_name;
	// ボタン有効
	bool						effective_button;
	// 切り替え用画像連番
	int[]						bannar;
	// 切り替え用画像連番のビューフラグ
	int							bannar_visible = -1;
	// カウンタ
	int							visible_count = 0;
	// 画像タイプ
	private int					gacha_type		= -1;
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="image">見えるフレームの連番</param>
	internal CUiGarageGachaFrame(int[] image)
	{
		// 初期化
		bannar_visible = -1;
		// 見えるフレーム
		bannar			= image;
		// タイプ
		gacha_type		= -1;
	}

	/// <summary>
	/// prefab作成時のみに呼ばれます。
	/// 全プレハブの初期化処理の後に呼ばれます。
	/// </summary>
	public override void initialize()
	{
		// Used as the pack name when GetTexture looks up the frame textures.
		prefab_name = "ui_tex/gacha_menu";

		CUiManager.add_prefab(this);
		effective_button = true;
	}

	/// <summary>
	/// 最初に１度だけ呼ばれます。
	/// コルーチンで呼ばれるのでファイルのロード待ちなどできます。
	/// load_end_in（ロード+構築セット完了）が呼ばれるまでstart_in_befor（）の前にもう１度呼ばれます。
	/// </summary>
	public override void load()
	{
	}

	/// <summary>
	/// プレハブのロードが完了次第、prefab作成後の最初に呼ばれます。
	/// 
	/// 持ってるUI構築データを使ってUIを構築する。
	/// create()の中で個々のべつのプレハブのcreateを呼んでいいよ
	/// </summary>
	public override void create()
	{
		// load() is empty, so gacha_top must already be loaded elsewhere, as
		// CUiGarageGacha.initialize does.
		menu_prefab = CUiManager.create_object("gacha_top");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[(int)eOBJECT_ID.WINDOW]	= new GameObject2(menu_prefab.FindObject("gacha_top01"));
		menu_object[(int)eOBJECT_ID.BAR]		= new GameObject2(menu_prefab.FindObject("gacha_top01_bar"));
		// Forcing -1 here means the next set_banner call always loads a texture, even for the
		// index that was shown before the prefab was rebuilt. The stored type is set again the
		// same way, so its frame texture is applied to the new prefab.
		bannar_visible = -1;
		int t = gacha_type;
		gacha_type = -1;
		set_type(t);
	}

	/// <summary>
	/// 境界切り替え用画像
	/// </summary>
	public void set_banner(int banner_type)
	{
		// A repeat of the shown index does nothing and does not reset the rotation counter.
		if (bannar_visible == banner_type)
		{
			return;
		}
		bannar_visible = banner_type;
		visible_count = 0;

        // The index picks the image number from bannar, padded to two digits; for example
        // bannar[1] = 5 gives ui_tex/gacha_menu/bannar05.
        string tex_name = string.Format("ui_tex/gacha_menu/bannar{0:D2}", bannar[banner_type]);
		// The texture arrives later through the Texture2D overload of set_banner, which may run
		// after the prefab is gone.
		GL.m_server.LoadCacheTexQueue(tex_name, null, new System.Action<Texture2D>(set_banner));
	}

	/// <summary>
	/// prefab破棄時に呼ばれます。
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		if (menu_prefab != null)
		{
			menu_prefab.Delete();
			menu_prefab = null;
		}
	}

    /// <summary>
    /// work_set_befor（）→全UIプレハブのセットが終わったら（描画の最後段階）1回呼ばれる
    /// </summary>
    public override void start_in_before()
	{
	}

    /// <summary>
    /// start_in()→ページングが始まってからapiが帰って来た時に使用
    /// </summary>
	public override void start_in_after()
	{
		// Reapplies the touch state kept by set_touch and starts from banner 0.
		set_enable_touch(effective_button);
		set_banner(0);
	}

	/// <summary>
	/// 毎フレーム呼ばれます。
	/// UIを操作する場合はover_lap_update（重なっているUIも毎フレーム呼ぶ）を使いましょう。
	/// </summary>
	public override void update()
	{
		// 確率表記チュートリアル
		if (this.gacha_type == 0 && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_SP)
		{
			// Tutorial button: type 0 pairs with GACHA_SP, type 1 with GACHA_PL and type 2 with
			// GACHA_GOLD.
			Menu.SetTutorialButton(menu_prefab.FindObject("gacha_top01"), menu_prefab);
		}
		else if (this.gacha_type == 1 && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_PL)
		{
			Menu.SetTutorialButton(menu_prefab.FindObject("gacha_top01"), menu_prefab);
		}
		else if (this.gacha_type == 2 && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_GOLD)
		{
			Menu.SetTutorialButton(menu_prefab.FindObject("gacha_top01"), menu_prefab);
		}

		// 早押し可
		if (effective_button && InputManager.IsRelease())
		{
			BTN_ID btnid = (BTN_ID)InputManager.GetTouchBtnId();
			switch (btnid)
			{
			// GACHA13, GACHA14 and GACHA15 select banners 0, 1 and 2.
			case BTN_ID.GACHA13:	// 各画像タッチ
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_banner(0);
				break;
			case BTN_ID.GACHA14:
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_banner(1);
				break;
			case BTN_ID.GACHA15:
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_banner(2);
				break;
			default:
				break;
			}
		}
		if (!Menu.IsTutorial() == true && effective_button)
		{
			// Outside the tutorial, once the counter has passed 240 the frame moves to the next
			// banner, and set_banner sets the counter back to 0. For example, 2 goes to (2 + 1) %
			// 3 = 0, so bannar needs at least three entries.
			if (this.visible_count++ > 240)
			{
				set_banner((bannar_visible + 1) % 3);
			}
		}
	}

	// タッチ設定
	public void set_touch(bool flag)
	{
		// Also pauses automatic rotation, because update checks effective_button before counting.
		effective_button = flag;
		set_enable_touch(effective_button);
	}

	// テクスチャを専用パックにすることに耐える
	private Texture2D GetTexture(string filename)
	{
		return CUiManager.create_texture_pack(filename, prefab_name);
	}

	/// <summary>
	/// ガチャタイプ
	/// </summary>
	public void set_type(int t)
	{
		// Values above 2 fall back to 0; a repeat of the current type returns early.
		if (2 < t)
		{
			t = 0;
		}
		if (gacha_type == t)
		{
			return;
		}
		gacha_type	= t;
		// Before create() there is no prefab, so only the type is stored; create() clears
		// gacha_type and sets the stored value again, and the texture is applied then.
		if (menu_prefab == null)
		{
			return;
		}
		// The type maps to a texture name with a one-based digit; for example, type 1 gives
		// gacha02.
		string tex_name = "gacha0" + (t + 1);

		Texture2D tex = GetTexture( tex_name );	//専用パックに対応
		// The same texture goes to the frame, the icon and the bar, so all three switch together.
		FindList.SetTexture(menu_prefab, tex,
			new FindList[]{new FindList("gacha_top_frame01"), new FindList("gacha_top_icon01"), new FindList("gacha_top01_bar")}
		);


	}

	private void set_banner(UnityEngine.Texture2D tex)
	{
		// プレハブないで設定し直し（ 他のゲームオブジェクトと被っていると、テクスチャがなくなることがある）
		if(menu_prefab == null) return;
		// Applied to bannar_top inside the current prefab; the null check covers callbacks that
		// arrive after release_after or before create.
		UT.SetTexture(menu_prefab.FindObject("bannar_top"), tex);
	}
}
