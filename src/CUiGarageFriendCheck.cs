/*
 * Runs the garage friend-check screen as a state machine that update advances one frame at a time.
 * initialize counts friends whose status is 1, queues their textures through file_load and starts
 * in LOAD_TEXTURE; once loading ends the list is built. From there, input moves m_mode between the
 * list, sort, battle record, rental-car and friend-removal views. Only one of m_list, m_record and
 * m_tank is alive at a time, while m_dialog, m_sort and m_message_window sit on top of one of
 * them. The server calls run in coroutines that write m_mode when they finish, and is_end reports
 * RELEASE; release then frees whatever is still alive and unloads the textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CUiGarageFriendCheck
{
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	private enum eMODE {
		LIST,			// フレンドリスト
		SORT,			// リスト並び替え
		RECORD,			// 対戦成績
		RENTAL_TANK,	// レンタルカー
		FRIEND_RELEASE,	// フレンド解除
		DIALOG,			// ダイアログ表示
		DIALOG_02,		// ダイアログ表示
		LOAD_TEXTURE,	// テクスチャ読み込み
		/// <summary>
		/// update has no case for WAIT_API or RELEASE, so in those modes it does nothing; WAIT_API
		/// lasts until denial or get_amazon writes m_mode.
		/// </summary>
		WAIT_API,		// API待ち
		RELEASE,		// 終わり
	}

	CUiGarageFriendCheckList m_list;		// フレンドリスト
	CUiGarageChallengeRecord m_record;		// 対戦成績
	CUiGarageFriendCheckTank m_tank;		// レンタルカー
	CUiGarageFriendDialog	m_dialog;		// ダイアログ
	CUiGarageSort m_sort;					// リスト並び替え
	CUiMessageWindow	m_message_window;	// メッセージウィンドウ

	/// <summary>
	/// Row index that denial later uses to pick the user_id to remove from
	/// CUiScroll.get_friend_list(); in the rental-car view it is taken from
	/// m_tank.now_kuruma_index.
	/// </summary>
	int m_press_friend_id;					// プレスされたボタンに対応したフレンドID
	/// <summary>
	/// Passed to m_tank.initialize, and recounted in get_amazon to decide whether the screen can
	/// continue.
	/// </summary>
	int m_friend_count;						// フレンド数
	/// <summary>
	/// Set when the removal dialog opens, so that cancel, m_update_dialog and get_amazon know
	/// whether to restore the list or the rental-car view.
	/// </summary>
	int m_prev_mode;						// 元画面のモード
	int m_mode;

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void initialize()
	{
		// フレンド数を数える
		m_friend_count = 0;
		// Counts only entries with status 1; for example, statuses {1, 3, 1} give 2. get_amazon
		// repeats the same count after reloading.
		for(int i=0;i<UserWork.Friends.Length;i++){
			if( UserWork.Friends[i].status == 1 ){
				m_friend_count++;
			}
		}

		// file_load queues the textures here, and LOAD_TEXTURE waits for
		// CUiManager.is_file_load_end before the list is built.
		file_load();

		CUiGarage.set_system_message("現在のフレンド一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。");
		m_mode = (int)eMODE.LOAD_TEXTURE;
	}

	public void release()
	{
		// Textures are released first. Each component below is null-checked because only the ones
		// belonging to the current view exist.
		file_unload();
		
		// フレンドリスト
		if( m_list != null ){
			m_list.release();
			m_list = null;
		}

		// 対戦成績
		if( m_record != null ){
			m_record.release();
			m_record = null;
		}

		// レンタルカー
		if( m_tank != null ){
			m_tank.release();
			m_tank = null;
		}

		// ダイアログ
		if( m_dialog != null ){
			m_dialog.release();
			m_dialog = null;
		}

		// 並び替え
		if( m_sort != null ){
			m_sort.release();
			m_sort = null;
		}

		// メッセージウィンドウ
		if( m_message_window != null ){
			m_message_window.release();
			m_message_window = null;
		}

		CUiGarage.reset_system_message();
	}

	public void update()
	{
		switch( m_mode ){
		case (int)eMODE.LIST:		m_update_list();		break;
		case (int)eMODE.SORT:		m_update_sort();		break;
		case (int)eMODE.RECORD:		m_update_record();		break;
		case (int)eMODE.RENTAL_TANK:m_update_rental_tank();	break;
		case (int)eMODE.FRIEND_RELEASE:	m_update_friend_release();	break;
		case (int)eMODE.DIALOG:		m_update_dialog();		break;
		case (int)eMODE.DIALOG_02:	m_update_dialog_02();	break;
		case (int)eMODE.LOAD_TEXTURE:m_update_load_texture();break;
		}
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	// フレンドリスト
	private void m_update_list()
	{
		// スクロール上のボタン
		int press_id = m_list.get_scroll_press_button();

		// 戦績ボタン
		if( 4000 <= press_id && press_id < 5000 ){
			// Scroll button IDs are split into ranges by thousands: 4000–4999 opens the record,
			// 2000–2999 the rental car and 1000–1999 the removal dialog, and the offset is the
			// row. Press 4002 gives list[2] from GetFriendList, while the other two ranges index
			// CUiScroll.get_friend_list().
			UserWork.SortConfig sort = new UserWork.SortConfig( eTAB_ID.TAB_FRIEND );

			List<int> list = UserWork.GetFriendList( sort );

			// SE
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			
			// タッチされたボタンのナンバーから戦績のオフセットを引いたものが対戦成績にしたいフレンドの位置となる
			m_list.release();
			// The list is released before the record is built, so returning from RECORD has to
			// create a fresh list.
			m_list = null;

			m_record = new CUiGarageChallengeRecord();
			m_record.initialize( list[press_id-4000] );
			
			CUiGarage.reset_system_message();

			m_mode = (int)eMODE.RECORD;
			return;
		}

		// レンタルカーボタン
		if( 2000 <= press_id && press_id < 3000 ){
			// SE
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

			// Press 2003 gives row 3; that row is passed to m_tank together with m_friend_count.
			m_press_friend_id = press_id - 2000;
			UserWork.SetPreview( CUiScroll.get_friend_list()[m_press_friend_id].another_rental );

			// レンタルカー表示
			m_list.release();
			m_list = null;

			m_tank = new CUiGarageFriendCheckTank();
			m_tank.initialize(m_press_friend_id,m_friend_count);

			m_mode = (int)eMODE.RENTAL_TANK;
			return;
		}

		// キャラアイコンボタン
		if( 1000 <= press_id && press_id < 2000 ){
			// SE
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

			// リストへのタッチを停止
			m_list.set_enable_touch(false);

			// Unlike the other two ranges, the list is kept and only its touch is disabled, so
			// cancelling the dialog can re-enable it.
			m_press_friend_id = press_id - 1000;
			
			// キャラクターステータス
			AGFriend friend = CUiScroll.get_friend_list()[m_press_friend_id];
			UserWork.SetPreview( friend.another_rental );
			
			// フレンド解除ダイアログ表示
			m_dialog = new CUiGarageFriendDialog();
			m_dialog.initialize( friend,LAYER.USER_2 );
			m_dialog.set_mode_friend_release();
			
			m_prev_mode = (int)eMODE.LIST;
			m_mode = (int)eMODE.FRIEND_RELEASE;
			return;
		}

		// Reached only when no scroll button was pressed this frame, since each range above
		// returns.
		switch( InputManager.GetTouchBtnId( false ) ){
		case 52:
			if( InputManager.IsRelease() ){
				// SE
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				// リストのスクロールを止める
				m_list.set_enable_touch(false);
				
				m_sort = new CUiGarageSort();
				m_sort.initialize( 6,LAYER.USER_2 );
			
				m_mode = (int)eMODE.SORT;
			}
			break;
		}

		// Return ends the screen: RELEASE has no update case, and is_end reports true.
		if( CUiGarage.is_press_return() ) {
			// SE
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_mode = (int)eMODE.RELEASE;
		}
	}

	// リスト並び替え
	private void m_update_sort()
	{
		m_sort.update();
		
		if( m_sort.is_end() ){
			
			// The chosen kind and order are applied only when the sort view reports a decision;
			// otherwise the list keeps its order.
			if( m_sort.is_decided ){
				m_list.sort_scroll_list(m_sort.get_sort_kind(),m_sort.get_sort_order());
			}

			m_sort.release();
			m_sort = null;
			
			// リストのスクロールを再開
			m_list.set_enable_touch(true);

			m_mode = (int)eMODE.LIST;
		}
	}

	// 対戦成績
	private void m_update_record()
	{
		m_record.update();

		if( m_record.is_end() ){
			m_record.release();
			m_record = null;

			// The list was released when the record opened, so a new one is built and initialized
			// here.
			m_list = new CUiGarageFriendCheckList();
			m_list.initialize();

			// システムメッセージ
			CUiGarage.set_system_message("現在のフレンド一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。");

			m_mode = (int)eMODE.LIST;
		}
	}

	// レンタルカー
	private void m_update_rental_tank()
	{
		// ドラッグで表示
		m_tank.update();

		// Buttons 156 and 193 both open the removal dialog for the friend that m_tank currently
		// shows.
		switch( InputManager.GetTouchBtnId( false ) ){
		case 156:
		case 193:
			if( InputManager.IsRelease() ){
				// SE
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				// now_kuruma_index becomes the row that denial's caller reads from
				// CUiScroll.get_friend_list().
				m_press_friend_id = m_tank.now_kuruma_index;

				// リストのスクロールを止める
				m_tank.set_enable_touch(false);

				m_dialog = new CUiGarageFriendDialog();
				m_dialog.initialize( m_tank.get_select_friend(),LAYER.USER_2 );
				m_dialog.set_mode_friend_release();

				m_prev_mode = (int)eMODE.RENTAL_TANK;
				m_mode = (int)eMODE.FRIEND_RELEASE;
			}
			break;
		}
		
		if(CUiGarage.is_press_return())
		{
			// SE
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			
			// 戻る

			if( m_tank != null ){
				m_tank.release();
				m_tank = null;
			}

			// システムメッセージ
			CUiGarage.set_system_message("現在のフレンド一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。");

			m_list = new CUiGarageFriendCheckList();
			m_list.initialize();

			m_mode = (int)eMODE.LIST;
		}
	}

	// フレンド解除
	private void m_update_friend_release()
	{
		// Button 495 confirms and 494 cancels; any other touch leaves the dialog up.
		switch( InputManager.GetTouchBtnId( false ) ){
		case 495:
			if( InputManager.IsRelease() ){
				// SE
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				m_dialog.release();
				m_dialog = null;

				// The user ID is read from the row stored when the dialog was opened, before the
				// removal request starts.
				int friend_id = CUiScroll.get_friend_list()[m_press_friend_id].user_id;
				GL.StartCoroutine( denial(friend_id) );

				// API待ちモードに移行
				m_mode = (int)eMODE.WAIT_API;
			}
			break;
		case 494:
			if( InputManager.IsRelease() ){
				// SE
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );

				// リストへのタッチを開始
				m_dialog.release();
				m_dialog = null;
				
				// Cancel hands touch back to whichever view opened the dialog and returns m_mode
				// to it.
				if(m_prev_mode == (int)eMODE.LIST){	// 元画面がリスト
					m_list.set_enable_touch(true);
				}
				if(m_prev_mode == (int)eMODE.RENTAL_TANK){	// 元画面がレンタルカー
					m_tank.set_enable_touch(true);
				}
				m_mode = m_prev_mode;
			}
			break;
		}
	}

	// ダイアログ表示
	private void m_update_dialog()
	{
		// Proceeds once the message window has ended, or at once when denial got no success and
		// created no window.
		if( m_message_window == null || m_message_window.is_end() ){
			if( m_message_window != null ){
				m_message_window.release();
				m_message_window = null;
			}

			if(m_prev_mode == (int)eMODE.LIST){	// 元画面がリスト
				m_list.set_enable_touch(true);
			}
			// The rental-car view is replaced by a freshly built list.
			if(m_prev_mode == (int)eMODE.RENTAL_TANK){	// 元画面がレンタルカー
				m_tank.release();
				m_tank = null;
				
				// システムメッセージ
				CUiGarage.set_system_message("現在のフレンド一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。");
				
				m_list = new CUiGarageFriendCheckList();
				m_list.initialize();
			}
			// WAIT_API ignores all input until get_amazon sets the next mode.
			GL.StartCoroutine(get_amazon());

			// API待ちモードに移行
			m_mode = (int)eMODE.WAIT_API;
		}

		return;
	}
	
	// ダイアログ表示
	private void m_update_dialog_02()
	{
		if( m_message_window == null || m_message_window.is_end() ){
			if( m_message_window != null ){
				m_message_window.release();
				m_message_window = null;
			}
			
			m_mode = (int)eMODE.RELEASE;
		}
	}

	// テクスチャ読み込み
	private void m_update_load_texture()
	{
		// Polled every frame; the list is built only after CUiManager.is_file_load_end reports
		// true.
		if( CUiManager.is_file_load_end() == true ){
			// モードをリストに移行
			m_list = new CUiGarageFriendCheckList();
			m_list.initialize();

			// 処理終了
			m_mode = (int)eMODE.LIST;
		}
	}

	// フレンド解除
	private IEnumerator denial( int friend_id )
	{
		// フレンド名
		String name = CUiGarageFriend.get_friend_name( friend_id );
		
		// On success, a message window naming the friend is created. On any other result none is,
		// and DIALOG moves straight on to reloading the list.
		AGAPI.Context_ArrayT<AGFriend> ctx_friend = AGAPI.Friend.Denial( friend_id );
		yield return GL.StartCoroutine( ctx_friend.WaitForAPI() );
		if( ctx_friend.result == AGAPI.APIResult.Success ) {
			// ダイアログ表示
			m_message_window = new CUiMessageWindow();
			m_message_window.initialize( 2, 1, LAYER.DIALOG );
			m_message_window.set_text(String.Format("{0}さんのフレンド登録を\r\n解除しました。", name));
		}

		// モードをダイアログ表示に移行
		m_mode = (int)eMODE.DIALOG;
	}

	// フレンドリスト再取得
	IEnumerator get_amazon()
	{
		// Fetches the friend list again; the friend count below is then taken from
		// UserWork.Friends.
		AGAPI.Context_ArrayT<AGFriend> ctx_friend = AGAPI.Friend.GetList();
		yield return GL.StartCoroutine( ctx_friend.WaitForAPI() );

		// フレンドリストの再作成
		if(m_prev_mode == (int)eMODE.LIST){	// 元画面がリスト
			// Only a list that stayed alive is rebuilt; a list that m_update_dialog created after
			// the rental-car view was built fresh already.
			m_list.re_create_scroll();
		}
		
		// フレンド数を再取得
		m_friend_count = 0;
		for(int i=0;i<UserWork.Friends.Length;i++){
			if( UserWork.Friends[i].status == 1 ){
				m_friend_count++;
			}
		}
		
		// フレンドが一人もいなかったら
		if(m_friend_count == 0)
		{
			// システムメッセージ
			m_message_window = new CUiMessageWindow();
			// A zero count shows this message and moves to DIALOG_02, which ends the screen once
			// the message closes.
			m_message_window.initialize( 2, 1, LAYER.DIALOG );
			m_message_window.set_text("現在、フレンドはいません。");
			
			// モードを強制終了に移行
			m_mode = (int)eMODE.DIALOG_02;
		}
		else	// リスト表示に戻る
		{
			m_mode = (int)eMODE.LIST;
		}
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public bool is_end()
	{
		// True only in RELEASE, which is reached by return from the list or by closing the
		// no-friends message.
		if( m_mode == (int)eMODE.RELEASE ){
			return( true );
		}

		return( false );
	}

	private void file_load()
	{		
		// For each status-1 friend, SetPreview is called first, and only then are
		// CurrentPreviewrCharaSerial and GetTank(110) read.
		foreach( AGFriend fre in UserWork.Friends ){
			if( fre.status == 1 ){
				UserWork.SetPreview( fre.another_rental );
				
				if( UserWork.CurrentPreviewrCharaSerial > 0 ){
					String path = UT.GetCharaBigPath( UserWork.CurrentPreviewrCharaSerial );
					CUiManager.load_file_tex(path);
				}
				{
					int no = new GDCItemData( fre.glory_history.user_icon ).GetCHARACTER().pic;
					// The icon path pads pic to three digits: pic 7 loads
					// "ui_tex/tex_icon_chara/icon_charabig007".
					CUiManager.load_file_tex( ("ui_tex/tex_icon_chara/icon_charabig" + String.Format("{0:D3}",no)) );
				}

				{
					// A chassis model is loaded only when the first equipment slot holds an
					// ST_SYASI item.
					GDCItemData item_data = new GDCItemData( (int)UserWork.GetParts( UserWork.GetTank( 110 ).soubi[ 0 ] ).no );
					if( item_data.IsST_SYASI() ){
						CUiManager.load_file_tank_direct( item_data.GetST_SYASI().Model() );
					}
				}

			}
		}
	}
	
	private void file_unload()
	{
		// Releases the same kinds of textures that file_load requested, walking the status-1
		// friends again; the chassis item is taken from another_rental.parts_list[0].
		foreach( AGFriend fre in UserWork.Friends ){
			if( fre.status == 1 ){
				UserWork.SetPreview( fre.another_rental );
				
				if( UserWork.CurrentPreviewrCharaSerial > 0 ){
					String path = UT.GetCharaBigPath( UserWork.CurrentPreviewrCharaSerial );
					CUiManager.release_file_tex(path);
				}
				{
					int pic = new GDCItemData( fre.glory_history.user_icon ).GetCHARACTER().pic;
					CUiManager.release_file_tex( ("ui_tex/tex_icon_chara/icon_charabig" + String.Format("{0:D3}",pic)) );
				}
				
				{
					GDCItemData item_data = new GDCItemData( (int)fre.another_rental.parts_list[0].item_no );
					if( item_data.IsST_SYASI() ){
						CUiManager.release_file_tank_direct( item_data.GetST_SYASI().Model() );
					}
				}
			}
		}
	}
}
