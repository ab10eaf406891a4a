/*
 * Runs the screen where items just obtained from a gacha are picked for sale. A left panel
 * (CUiGarageGachaSellL) shows the focused item, a scroll list (CUiGarageGachaSellR) lists every
 * obtained item, and a row of at least five sale slots (m_watch_data) holds the picks. update() is
 * called each frame and dispatches on m_mode: NORMAL handles scroll taps and buttons, sell_ready()
 * prices the picks and opens the first confirmation dialog that applies, and a confirmed sale
 * starts the call_api coroutine. On success the sold items leave the list and the screen resets,
 * or it switches to RELEASE when nothing is left, which is_end() reports. initialize() must run
 * before update(), and release() frees the camera, the child panels and the loaded textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ガレージガチャ売却画面
/// </summary>
public class CUiGarageGachaSell
{
	// 状態
	private enum eMODE : int
	{
		NORMAL		= 0,	// 通常モード
		SKILL_DETAIL,		// スキル詳細モード
		DIALOG_01,			// ダイアログ表示01(ぷちレア以上を売る)
		DIALOG_02,			// ダイアログ表示02(売却確認)
		DIALOG_03,			// ダイアログ表示03
		DIALOG_04,			// ダイアログ表示04(複数パーツを含むシャシー)
		WAIT_API,			// API待ち
        /// <summary>
        /// Reached when the player finishes or every item has been sold; is_end() returns true only
        /// in this mode.
        /// </summary>
        RELEASE             //終了
    };
	
	// カメラへの参照-----
	private Camera			p_camera_ui	= null;			// UI用のカメラ
	
	// クラスへの参照------
	private CUiGarageGachaSellL		p_pur_l			= null;		// 売却するパーツ、キャラクター情報
	private CUiGarageGachaSellR		p_pur_r			= null;		// スクロールリスト
	private CUiGarageWareHousePartsSellD	p_detail_d		= null;		// パーツ情報
	private CUiGarageSelectPartsList	p_select_list	= null;		// 選択リスト

	// ポップアップメッセージクラス
	private CUiMessageWindow p_message_window = null;

	// 変数----
	private int				m_sell_money = 0;		// 売却金額
	/// <summary>
	/// Copied from the initialize argument. append_sell_list replaces it with the unsold remainder
	/// after each sale, and its indexes are the scroll cell indexes.
	/// </summary>
	private int[]			m_gacha_parts_id;						// 今回獲得したパーツ
	/// <summary>
	/// Sale slots holding item ids, where -1 means empty. Its length is the item count with a floor
	/// of 5, so the five visible slot cells always have backing entries.
	/// </summary>
	private int[]			m_watch_data;							// 監視用パーツデータ
	/// <summary>
	/// Compact array of the picked ids, built by sell_ready and sent by call_api; append_sell_list
	/// then removes these ids from the obtained list.
	/// </summary>
	private int[]			m_sell_materials_data;					// 売却用パーツデータ
	
	/// <summary>
	/// Character texture paths loaded by load_chara_textures and freed by release_chara_textures.
	/// </summary>
	private List<string>	m_tex_list;								// 読み込んだテクスチャ名
	
	// UI管理
	private int				m_ui_select_id 		= 0;					// スクロールリストで現在参照しているパーツ
	/// <summary>
	/// Index in m_watch_data of the first of the five visible slot cells; the paging arrows move it
	/// by one, and search_data moves it to reveal the next free slot.
	/// </summary>
	private int				m_list_top			= 0;					// 選択リストの先頭位置
	/// <summary>
	/// false means the slot cells are stale; update_sell_materials redraws them and sets it back to
	/// true once the list object exists.
	/// </summary>
	private bool			m_select_list_update_flag	= false;		// リストを更新するフラグ
	/// <summary>
	/// Slot the next picked item goes into, or -1 when every slot is full (as returned by
	/// search_data).
	/// </summary>
	private int				m_wait_x			= 0;					// 売却リストへの追加位置

	/// <summary>
	/// Set by sell_ready when a picked item is a chassis with equipment, so that a chassis warning
	/// can follow the rare-item warning.
	/// </summary>
	private bool			m_syassi_confirme_wait = false;

	// モード
	private int				m_mode				= 0;

	// 初期化----
	public void initialize(int[] gacha_parts_id)
	{
		// ガチャで手に入れたロストマテリアルのIDを控えておく。
		m_gacha_parts_id = new int[gacha_parts_id.Length];
		gacha_parts_id.CopyTo(m_gacha_parts_id,0);

		// The slot count has a floor of 5: 3 items give 5 slots, and 8 items give 8.
		int max = m_gacha_parts_id.Length;
		if( max < 5 ) max = 5;
		m_watch_data			= new int[max];
		for( int i = 0; i < m_watch_data.Length; i++ )
		{
			// search_data looks for exactly -1, so every slot starts empty.
			m_watch_data[i] 	= -1;
		}

		// スクロール用カメラ作成(レイヤーは今テスト)
		p_camera_ui = GL.AddCameraUiEx(" for GachaSell",LAYER.USER_2);

		// 売却情報左クラス作成
		p_pur_l		= new CUiGarageGachaSellL();
		// The left panel starts on the first obtained item, so gacha_parts_id must hold at least
		// one id.
		p_pur_l.initialize(gacha_parts_id[0]);
		p_pur_l.set_layer(LAYER.USER_2);
		
		// 売却情報右クラス作成
		p_pur_r		= new CUiGarageGachaSellR();
		p_pur_r.initialize(m_gacha_parts_id);
		p_pur_r.set_layer(LAYER.USER_2);
		// Sell starts disabled because no slot holds an item yet.
		p_pur_r.set_enable_btn_sell(false);
		
		// パーツ情報クラス作成
		p_detail_d	= new CUiGarageWareHousePartsSellD();
		p_detail_d.initialize();
		p_detail_d.set_layer(LAYER.USER_2);

		// 取り外しリストクラス作成
		p_select_list	= new CUiGarageSelectPartsList();
		// The first initialize flag is true only when there are more slots than the five visible
		// cells.
		if( 5 < m_watch_data.Length )
		{
			p_select_list.initialize(true, true);
		}
		else
		{
			p_select_list.initialize(false, true);
		}
		p_select_list.set_layer(LAYER.USER_2);

		// 読み込んだテクスチャ名登録テーブル
		m_tex_list = new List<string>();
		// m_tex_list must exist before this call, because every loaded path is added to it.
		load_chara_textures();

		// 変数初期化----
		m_sell_money			= 0;
		
		// -1 makes update_normal refresh the left panel on the first valid scroll selection.
		m_ui_select_id = -1;

		m_select_list_update_flag = false;

		m_wait_x = 0;
		m_list_top = 0;

		// With exactly 5 slots both arrows are hidden.
		set_select_list_cursor();
		m_mode = 0;
	}

	// 解放----
	public void release()
	{
		// Textures are released first, while the panels that use them still exist.
		release_chara_textures();
		
		GL.DeleteCameraEx( p_camera_ui );

		if( p_pur_l != null )
		{
			p_pur_l.release();
			p_pur_l = null;
		}

		if( p_pur_r != null )
		{
			p_pur_r.release();
			p_pur_r = null;
		}

		if( p_detail_d != null )
		{
			p_detail_d.release();
			p_detail_d = null;
		}

		if( p_select_list != null )
		{
			p_select_list.release();
			p_select_list = null;
		}

		if( p_message_window != null )
		{
			p_message_window.release();
			p_message_window = null;
		}

	}
	
	// 毎フレーム(入力もここで)----
	public void update()
	{
		// DIALOG_01 (rare warning) is handled by update_dialog_04, DIALOG_02 (price confirmation)
		// by update_dialog_01, and DIALOG_04 (chassis warning) by update_dialog_02. WAIT_API and
		// RELEASE have no case here, so no input is handled while the sale request runs.
		switch( m_mode )
		{
		case (int)eMODE.NORMAL:			update_normal();			break;
		case (int)eMODE.DIALOG_01:		update_dialog_04();			break;
		case (int)eMODE.DIALOG_02:		update_dialog_01();			break;
		case (int)eMODE.DIALOG_04:		update_dialog_02();			break;
		case (int)eMODE.SKILL_DETAIL:	update_dialog_03();			break;
		}
	}
	
	private void update_normal()
	{
		p_pur_l.update();

		// Redraws the slot cells only when the flag was cleared.
		update_sell_materials();

		int select_id = p_pur_r.get_select_scroll_id();

		// The left panel is refreshed only after the scroll animation ends and only when the
		// selection changes, so repeated frames on the same item do nothing.
		if( select_id >= 0 && p_pur_r.is_anim_end() )
		{
			if( select_id != m_ui_select_id )
			{
				m_ui_select_id = select_id;

				// 獲得したパーツの情報を、左のリストに表示
				p_pur_l.set_status(m_gacha_parts_id[select_id]);

				p_detail_d.set_urine(m_gacha_parts_id[select_id]);
			}
			
		}
		
		// A press on a scroll cell comes back as 1000 plus the cell index; for example, 1003 means
		// the obtained item at index 3.
		if( 1000 <= p_pur_r.get_scroll_press_button() )
		{
			int register_id = p_pur_r.get_scroll_press_button() - 1000;
			
			int push_data = m_gacha_parts_id[register_id];

			// 売却リストから削除チェック。true:リスト内に存在する
			if( check_and_remove_from_list(push_data) == true )
			{
				// Sell stays enabled only while at least one slot still holds an id.
				bool is_list_has_data = false;
				for( int i = 0, max = m_watch_data.Length; i < max; i++ )
				{
					if( m_watch_data[i] >= 0 )
					{
						is_list_has_data = true;
						break;
					}
				}
				p_pur_r.set_enable_btn_sell(is_list_has_data);
			}
			else
			{
				// 売却リストに追加
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				// Adding is skipped when every slot is full, because m_wait_x is then -1.
				if( m_wait_x >= 0 )
				{
					int old_item_id = -1;
					// A tapped slot cell can point m_wait_x at a filled slot; the marker of the
					// item being replaced is cleared before the new one is drawn.
					if( m_wait_x < m_watch_data.Length )
					{
						old_item_id = get_inventory_parts_id(m_watch_data[m_wait_x]);
					}

					// 選択リストから売却対象アイコンを削除
					p_pur_r.set_select_item_icon(-1,old_item_id);
						
					// 選択リストに売却対象アイコン位置を表示
					p_pur_r.set_select_item_icon(m_wait_x, register_id);

					p_pur_r.set_enable_btn_sell(true);
					
					// Storing the id and clearing the flag makes update_sell_materials redraw the
					// slots on the next frame.
					m_watch_data[m_wait_x] = push_data;

					// 売却リスト更新
					m_select_list_update_flag = false;
				}
			}

			// After every add or remove the next empty slot is searched again, which may also
			// scroll m_list_top so that slot is visible.
			m_wait_x = search_data();
			set_select_list_cursor();

			// ここで未選択位置探し
			if( m_wait_x != -1 )
			{
				p_pur_r.set_enable_btn_all_on(true);
				p_select_list.set_visible_cursor(true);
				// The cursor position is relative to the visible window, for example slot 6 with
				// m_list_top 3 gives cell 3.
				p_select_list.set_pos_cursor(m_wait_x - m_list_top);
			}
			else
			{
				p_pur_r.set_enable_btn_all_on(false);
				p_select_list.set_visible_cursor(false);
			}
		}

		// 0 means no button was touched.
		int button = InputManager.GetTouchBtnId(false);
		switch( button )
		{
		case 0:	/* 見つけなかった */
			break;

		case 128: /* 左 */
		case 129: /* 右1 */
		case 130: /* 右2 */
			// スキル詳細に遷移
			if( InputManager.IsRelease() && m_ui_select_id >= 0 )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				p_pur_l.set_skill_detail_chara(m_gacha_parts_id[m_ui_select_id]);
			}
			break;

		case 328: // [i]ボタン
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				p_pur_l.info_open();
			}
			break;

		case 321: // 閉じる
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				p_pur_l.info_close();
			}
			break;

		case 320: // 売却説明表示
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				p_pur_l.info_kaisetu_viible_switch();
			}
			break;
			
		case 346:	/* 選択リスト 前へ */
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				// The paging buttons shift the window by one slot; select_list_range then keeps
				// the insert slot inside it and marks the cells for redraw.
				m_list_top -= 1;
				select_list_range();
			}
			break;
			
		case 347:	/* 選択リスト 次へ */
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				m_list_top += 1;
				select_list_range();
			}
			break;
			
		case 172:	/* リスト(左) */
		case 173:	/* リスト(左) */
		case 174:	/* リスト(左) */
		case 175:	/* リスト(左) */
		case 176:	/* リスト(左) */
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				p_select_list.set_visible_cursor(true);
				int set_cursor = 0;
				// Cells 172 to 176 map to positions 0 to 4, and the target slot adds m_list_top;
				// for example, 174 with m_list_top 3 picks slot 5.
				if( button == 173 ) set_cursor = 1;
				if( button == 174 ) set_cursor = 2;
				if( button == 175 ) set_cursor = 3;
				if( button == 176 ) set_cursor = 4;
				
				p_select_list.set_pos_cursor(set_cursor);
				
				m_wait_x = set_cursor + m_list_top;
			}
			break;
			
		case 125:	/* 決定 */
			// ダイアログ無しの決定。ガチャ売却を終わる。
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.GATHA_FINISH );
				// Finishing without selling leaves the slots untouched; is_end() now returns true.
				m_mode = (int)eMODE.RELEASE;
			}
			break;
			
		case 126:	/* 売却する */
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				// Touch on both panels is turned off for the dialogs; each cancel path and a
				// failed sale turn it back on.
				p_pur_l.set_enable_touch(false);
				p_pur_r.set_enable_touch(false);

				sell_ready();
			}
			break;
			
		case 122:	/* まとめて追加 */
			if( InputManager.IsRelease() )
			{
				// ボタン押し切り
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				all_materials_append_control();
			}
			break;
		}
	}

	/// <summary>
	/// Handles the rare-item warning. Confirm chains to the chassis warning when sell_ready flagged
	/// one, otherwise to the price confirmation. Cancel returns to NORMAL with touch re-enabled.
	/// </summary>
	private void update_dialog_04()
	{
		if( p_message_window.is_end() )
		{
			// 決定(上)
			if( p_message_window.get_press_button() == 63 )
			{
				// The old window is released before the next is created, so only one window exists
				// at a time.
				p_message_window.release();
				p_message_window = null;
				
				if( m_syassi_confirme_wait == true )
				{
					m_syassi_confirme_wait = false;
					
					p_message_window = new CUiMessageWindow();
					p_message_window.initialize(0,1,LAYER.DIALOG);
					p_message_window.set_text("複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>");
					m_mode = (int)eMODE.DIALOG_04;
				}
				else
				{
					p_message_window = new CUiMessageWindow();
					p_message_window.initialize(0,1,LAYER.DIALOG);
					string str2 = string.Format("選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？",m_sell_money);
					p_message_window.set_text(str2);
					m_mode = (int)eMODE.DIALOG_02;
				}
				// Returning skips the cancel check on the window that was just created.
				return;
			}
			// キャンセル(下)
			if( p_message_window.get_press_button() == 62 )
			{
				p_message_window.release();
				p_message_window = null;

				p_pur_l.set_enable_touch(true);
				p_pur_r.set_enable_touch(true);

				m_mode = (int)eMODE.NORMAL;
			}
		}
	}

	// 売却確認
	private void update_dialog_01()
	{
		// Final price confirmation. Confirm sets WAIT_API before starting the request, so update()
		// stops dispatching until call_api sets a new mode.
		if( p_message_window.is_end() )
		{
			// 決定(上)
			if( p_message_window.get_press_button() == 63 )
			{
				p_message_window.release();
				p_message_window = null;
				
				// この状態で通信して売却をする（販売クエリー呼び出し）
				m_mode = (int)eMODE.WAIT_API;
				GL.StartCoroutine( call_api() );
				return;
			}
			// キャンセル(下)
			if( p_message_window.get_press_button() == 62 )
			{
				p_message_window.release();
				p_message_window = null;

				p_pur_l.set_enable_touch(true);
				p_pur_r.set_enable_touch(true);

				m_mode = (int)eMODE.NORMAL;
			}
		}
	}
	
	// シャシー売却確認
	private void update_dialog_02()
	{
		// Chassis warning. Confirm leads on to the price confirmation and cancel returns to
		// NORMAL.
		if( p_message_window.is_end() )
		{
			// 決定(上)
			if( p_message_window.get_press_button() == 63 )
			{
				p_message_window.release();
				p_message_window = null;

				p_message_window = new CUiMessageWindow();
				p_message_window.initialize(0,1,LAYER.DIALOG);
				string str2 = string.Format("選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？",m_sell_money);
				p_message_window.set_text(str2);
				m_mode = (int)eMODE.DIALOG_02;
				return;
			}
			// キャンセル(下)
			if( p_message_window.get_press_button() == 62 )
			{
				p_message_window.release();
				p_message_window = null;

				p_pur_l.set_enable_touch(true);
				p_pur_r.set_enable_touch(true);

				m_mode = (int)eMODE.NORMAL;
			}
		}
	}

	private void update_dialog_03()
	{
	}

	/// <summary>
	/// Sends m_sell_materials_data to the shop sell API and waits for the result. On failure it
	/// restores touch and NORMAL mode with the slots unchanged. On success it plays a sound and
	/// rebuilds the lists through append_sell_list.
	/// </summary>
	System.Collections.IEnumerator call_api()
	{
		AGAPI.Context<AGShopPartsResult> ctx = AGAPI.Shop.SellParts(m_sell_materials_data);
		yield return GL.StartCoroutine( ctx.WaitForAPI() );

		if( ctx.result != AGAPI.APIResult.Success )
		{
			p_pur_l.set_enable_touch(true);
			p_pur_r.set_enable_touch(true);
			m_mode = (int)eMODE.NORMAL;
		}
		else
		{
		    SoundManager.RawPlaySE(SPKG_L.SE_454_61);
			append_sell_list();
		}
	}
	
	public bool is_end()
	{
		if( m_mode == (int)eMODE.RELEASE ) return true;
		return false;
	}

	/// <summary>
	/// Redraws the visible cells from m_watch_data[m_list_top] to m_watch_data[m_list_top + 4].
	/// Slots past the array end or holding -1 are drawn empty, and characters use a different
	/// setter from parts. If the list object is not created yet, the flag stays false so the redraw
	/// is retried next frame.
	/// </summary>
	void update_sell_materials()
	{
		if( m_select_list_update_flag == false )
		{
			if( p_select_list != null && p_select_list.is_create() )
			{
				for( int i = m_list_top; i < m_list_top + 5; i++ )
				{
					if( m_watch_data.Length <= i )
					{
						p_select_list.set_material_parts(i - m_list_top,-1);
					}
					else
					{
						if( m_watch_data[i] >= 0 )
						{
							GDCItemData item_data = new GDCItemData(UserWork.GetParts(m_watch_data[i]).no);
							if( item_data.IsCHARA() )
							{
								p_select_list.set_material_chara(i - m_list_top,m_watch_data[i]);
							}
							else
							{
								p_select_list.set_material_parts(i - m_list_top,m_watch_data[i]);
							}
						}
						else
						{
							p_select_list.set_material_parts(i - m_list_top,-1);
						}
					}
				}
				
				m_select_list_update_flag = true;
			}
		}
	}

	/// <summary>
	/// Clamps the insert slot into the visible window after paging. For example, with m_list_top 3,
	/// m_wait_x 1 becomes 3 and m_wait_x 9 becomes 7. A full list (-1) is left as it is.
	/// </summary>
	void select_list_range()
	{
		if( m_wait_x != -1 )
		{
			// 選択位置が画面外ならいい感じに表示。
			if( m_wait_x < m_list_top )
			{
				m_wait_x = m_list_top;
			}
			else if( (m_wait_x - m_list_top) >= 5 )
			{
				m_wait_x = m_list_top + 4;
			}
			p_select_list.set_pos_cursor(m_wait_x - m_list_top);
		}
		
		set_select_list_cursor();
		m_select_list_update_flag = false;
	}

	/// <summary>
	/// Finds the first slot holding the id. It clears that slot to -1, hides the item's scroll
	/// marker, marks the cells stale and returns true. It returns false when no slot holds the id.
	/// </summary>
	private bool check_and_remove_from_list(int data)
	{
		
		for( int i = 0, max = m_watch_data.Length; i < max; i++ )
		{
			if( m_watch_data[i] == data )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				int old_item_id = get_inventory_parts_id(m_watch_data[i]);

				// 選択リストから売却対象アイコンを削除
				p_pur_r.set_select_item_icon(-1,old_item_id);
				
				m_watch_data[i] = -1;
				m_select_list_update_flag = false;
				
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With more than five slots, the left arrow shows unless m_list_top is 0, and the right arrow
	/// shows unless m_list_top is Length - 5; for example, 8 slots hide the right arrow at
	/// m_list_top 3.
	/// </summary>
	private void set_select_list_cursor()
	{
		// 移動後
		if(m_watch_data.Length > 5)
		{
			p_select_list.set_visible_left_arrow(false);
			p_select_list.set_visible_right_arrow(false);
			if( m_list_top != 0 )
			{
				p_select_list.set_visible_left_arrow(true);
			}
			if( m_list_top != (m_watch_data.Length - 5))
			{
				p_select_list.set_visible_right_arrow(true);
			}
		}
		else
		{
			p_select_list.set_visible_left_arrow(false);
			p_select_list.set_visible_right_arrow(false);
		}
	}

	/// <summary>
	/// Returns the first empty slot or -1, and scrolls m_list_top so that slot lies in the
	/// five-wide window; for example, empty slot 7 with m_list_top 0 sets m_list_top to 3.
	/// </summary>
	int search_data()
	{
		for( int i = 0, max = m_watch_data.Length; i < max; i++ )
		{
			if( m_watch_data[i] == -1 )
			{
				if( i - m_list_top >= 5 )
				{
					m_list_top = i - 4;
				}
				else if( i - m_list_top < 0 )
				{
					m_list_top = i;
				}

				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Maps an item id back to its index in m_gacha_parts_id, which is also its scroll cell index,
	/// or to -1 if the id is not found.
	/// </summary>
	private int get_inventory_parts_id(int item_id)
	{
		for( int i = 0, max = m_gacha_parts_id.Length; i < max; i++ )
		{
			if( m_gacha_parts_id[i] == item_id ) return i;
		}
		return -1;
	}

	/// <summary>
	/// Totals the sell price of every slot id above 0 into m_sell_money, collects items of rare
	/// level 1 or higher for the warning icons, flags equipped chassis, and copies the picks into
	/// m_sell_materials_data. It then opens the first dialog that applies: the rare warning, else
	/// the chassis warning, else the price confirmation.
	/// </summary>
	private void sell_ready()
	{
		bool store_confirme_wait = false;
		m_sell_money = 0;
		
		// Rare ids are placed at the index of their pick; other entries stay -1 and are skipped
		// when icons are added.
		int[] send_data = new int[m_watch_data.Length];
		
		for( int i = 0, max = send_data.Length; i < max; i++ )
		{
			send_data[i] = -1;
		}

		// 売却するパーツを全部リストに記憶しておく
		int count = 0;
		foreach( var data in m_watch_data )
		{
			if(data > 0)
			{
				_ST_ITEM item 		= UserWork.GetParts(data);
				GDCItemData item_data 	= new GDCItemData(item.no);

				if( item_data.RareLevel >= 1 )
				{
					send_data[count] = data;
					store_confirme_wait = true;
				}

				if( item.IsEquipSyasi() == true )
				{
					m_syassi_confirme_wait = true;
				}
				
				m_sell_money += item_data.GetUrine();
				count++;
			}
		}
		
		// The second pass sizes the array exactly; for example, slots {12, -1, 40, -1, -1} give
		// count 2 and {12, 40}.
		m_sell_materials_data = new int[count];
		count = 0;
		for( int i = 0, max = m_watch_data.Length; i < max; i++ )
		{
			if( m_watch_data[i] > 0 )
			{
				m_sell_materials_data[count] = m_watch_data[i];
				count++;
			}
		}
		
		// ぷちレア以上が入っていた時に表示
		if( store_confirme_wait )
		{
			// 確認ウインドウ表示(ぷちレア以上含みます確認)
			p_message_window = new CUiMessageWindow();
			p_message_window.initialize(0,1,LAYER.DIALOG);
			p_message_window.set_text("ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？");
			
			// ぷちレア以上が含まれているアイコンを表示する。
			foreach(var item in send_data)
			{
				if(item > 0)
				{
					_ST_ITEM item2 			= UserWork.GetParts(item);
					GDCItemData item_data 	= new GDCItemData(item2.no);
					_CHARACTER_T character_data	= item_data.GetCHARACTER();	// キャラ
					GDCTSyasiData	syassi      = item_data.GetST_SYASI();	// 車種
					_ST_CUNIT		c_unit		= item_data.GetST_CUNIT();	// 腕
					_ST_ENGINE      engine      = item_data.GetST_ENGINE();	// EN
					_ST_HEIKI       heiki       = item_data.GetST_HEIKI();	// 兵器
					
					string str = null;
					
					// The icon path comes from the first kind the item has, in this order:
					// character, chassis, arm unit, engine, otherwise weapon.
					if(character_data != null)		str = UT.GetCharaBigPath2(character_data.pic);
					else if(syassi != null)			str = UT.GetSyasiPath2(syassi.Model());
					else if(c_unit != null)			str = UT.GetCUnitPath2(c_unit.model);
					else if(engine != null)			str = UT.GetEnginePath2(engine.model);
					else							str = UT.GetPartsPath2(heiki.model);
					
					p_message_window.add_icon(str,item_data.RareLevel,false);
				}
			}
			m_mode = (int)eMODE.DIALOG_01;
		}
		else
		{
			if( m_syassi_confirme_wait == true )
			{
				// The chassis flag is consumed here in this branch; in the rare-warning branch
				// update_dialog_04 consumes it.
				m_syassi_confirme_wait = false;
				// 確認ウインドウ表示(売ろうとしたシャシーがパーツを含んでいるか確認)
				p_message_window = new CUiMessageWindow();
				p_message_window.initialize(0,1,LAYER.DIALOG);
				p_message_window.set_text("複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>");
				m_mode = (int)eMODE.DIALOG_04;
			}
			else
			{
				// 確認ウインドウ表示
				p_message_window = new CUiMessageWindow();
				p_message_window.initialize(0,1,LAYER.DIALOG);
				string str = string.Format("選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？",m_sell_money);
				p_message_window.set_text(str);
				m_mode = (int)eMODE.DIALOG_02;
			}
		}
	}

	/// <summary>
	/// Marks every obtained id that was sold as -1 in a copy of the list, then keeps the rest in
	/// order; for example, obtained {5, 8, 9} with {8} sold leaves {5, 9}. It then rebuilds the
	/// slots with a floor of 5, rebuilds the scroll cells and resets the cursor state. If nothing
	/// remains, it switches to RELEASE.
	/// </summary>
	private void append_sell_list()
	{
		int[] new_gacha_parts_id = new int[m_gacha_parts_id.Length];
		m_gacha_parts_id.CopyTo(new_gacha_parts_id,0);

		int count = 0;
		// 売却した材料を検索
		for( int i = 0, max = new_gacha_parts_id.Length; i < max; i++ )
		{
			for( int j = 0, max2 = m_sell_materials_data.Length; j < max2; j++ )
			{
				if( new_gacha_parts_id[i] == m_sell_materials_data[j] )
				{
					new_gacha_parts_id[i] = -1;
					break;
				}
			}
			// これは未売却
			if( new_gacha_parts_id[i] > 0 )
			{
				count++;
			}
		}
		if( count > 0 )
		{
			// 売却した材料以外(予備も含めて)を再度リストに追加する。
			m_gacha_parts_id = new int[count];
			int count2 = 0;

			for( int i = 0, max = new_gacha_parts_id.Length; i < max; i++ )
			{
				if( new_gacha_parts_id[i] > 0 )
				{
					m_gacha_parts_id[count2] = new_gacha_parts_id[i];
					count2++;
				}
			}

			int count3 = count;
			if( count3 < 5 )
			{
				count3 = 5;
			}

			// リストセット
			m_watch_data			= new int[count3];
			for( int i = 0; i < m_watch_data.Length; i++ )
			{
				m_watch_data[i] 	= -1;
			}
			
			p_pur_l.set_enable_touch(true);
			p_pur_r.set_enable_touch(true);
			// Rebuilds the scroll cells from the new list, so old cell indexes and markers are
			// gone.
			p_pur_r.set_scroll(m_gacha_parts_id);
			m_ui_select_id = -1;
			m_select_list_update_flag	= false;
			m_wait_x			= 0;
			m_list_top			= 0;
			set_select_list_cursor();
			p_select_list.set_pos_cursor(0);
			p_pur_r.set_enable_btn_sell(false);
			m_mode = (int)eMODE.NORMAL;

		}
		else
		{
			// リストが空
			m_mode = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// Fills empty slots with the obtained items in list order, skipping ids already in a slot,
	/// until no empty slot remains. search_data runs before each item, so m_wait_x is always the
	/// next free slot, and a skipped item leaves that slot for the next one.
	/// </summary>
	private void all_materials_append_control()
	{
		for( int i = 0, max = m_gacha_parts_id.Length; i < max; i++ )
		{
			m_wait_x			= search_data();
			if( m_wait_x < 0 ) break;

			// UI表示には材料番号を、他はマテリアルＩＤ入れろ
			int push_id = m_gacha_parts_id[i];

			// 売却リスト内に既にあるかチェック。
			for( int j = 0, max2 = m_watch_data.Length; j < max2; j++ )
			{
				if( push_id == m_watch_data[j] )
				{
					push_id = -1;
					break;
				}
			}


			if( push_id > 0 )
			{
				m_watch_data[m_wait_x] = push_id;

				// 選択リストに売却対象アイコン位置を表示
				p_pur_r.set_select_item_icon(m_wait_x,i);
			}
		}
		m_select_list_update_flag = false;
		
		p_pur_r.set_enable_btn_all_on(false);
		p_pur_r.set_enable_btn_sell(true);
		p_select_list.set_visible_cursor(false);
		set_select_list_cursor();
	}

	// 手に入れた材料系 テクスチャ読み込み
	void load_chara_textures()
	{
		// Only characters get a preloaded list texture; each path is recorded so release can free
		// it.
		for( int i = 0, max = m_gacha_parts_id.Length; i < max; i++ )
		{
			// ＩＤからパーツ情報を検索
			_ST_ITEM item 		= UserWork.GetParts( m_gacha_parts_id[i] );
			GDCItemData item_data 	= new GDCItemData(item.no);

			// キャラクターだったらUIに反映
			_CHARACTER_T character_data	= item_data.GetCHARACTER();
			if( character_data != null )
			{
				// キャラクター絵を読み込む
				string tex_path = UT.GetCharaListPath2(character_data.pic);
				CUiManager.load_file_tex(tex_path);
				m_tex_list.Add(tex_path);
			}
		}
	}
	// 手に入れた材料系 テクスチャ削除
	void release_chara_textures()
	{
		foreach(var tex_name in m_tex_list)
		{
			CUiManager.release_file_tex(tex_name);
		}
	}
}
