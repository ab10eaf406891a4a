/*
 * Shows the character list a player picks a team member from in the garage. initialize stores the
 * given serial IDs and fetches the character serial list. create builds the window and a tabbed
 * CUiScroll spread over three jump pages, then places the cursor. update turns tab and page
 * touches into scroll calls. m_SerialIDList follows the scroll order, so callers turn a chosen
 * scroll index into a serial ID through get_select_serial_id. The button enable flags live in
 * fields, so callers can set them before the prefab exists, and start_in_after applies them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガレージ編成画面
/// </summary>
public class CUiGarageTeamSelectCharaR : CUiPrefab
{
    //=========================================================================
	// 定数
	//=========================================================================
    /// <summary>
    /// OBJ配列のインデックス
    /// </summary>
    private enum eOBJECT_ID
    {
		/// <summary>
		/// Indices into menu_object, which create fills; MAX sizes the array.
		/// </summary>
		WINDOW = 0,                          // ウインドウ
		TAB_TEXT,                            // タブのテキスト
		BTN_OK,                              // OKボタン
		BTN_HIKAKU,                          // 比較ボタン
		BTN_OFF,                             // 外すボタン
		MAX,                                 // 最大
    }

    /// <summary>
    /// タッチID（スキル 128～130、ソート 52、決定 63）
    /// </summary>
    public enum ePREFABS
    {
		/// <summary>
		/// SKILL_02 and SKILL_03 take 129 and 130 by enum increment, and BTN_HIKAKU likewise
		/// becomes 701.
		/// </summary>
		SKILL_01 = 128,
		SKILL_02,
		SKILL_03,
		BTN_KIGENTS = (int)BTN_ID.LIST12,         // ソート
		BTN_SOUBI = (int)BTN_ID.GENE03,           // 決定
		BTN_DELETE = 700,                    // 外す
		BTN_HIKAKU,                          // 比較
    }

    //=========================================================================
	// 変数
	//=========================================================================
    /// <summary>
    /// シリアルIDのリスト
    /// </summary>
    private List<int> m_SerialIDList;

    /// <summary>
    /// 同期するシーン：スクロール用
    /// </summary>
    private int m_SyncScene;

    /// <summary>
    /// 選択しているシリアルID
    /// </summary>
    private int m_SelectSerialId;

    /// <summary>
    /// カーソルを合わせるシリアルID
    /// </summary>
    private int m_CursorSerialId;

    /// <summary>
    /// 選択ボタンが押せるか
    /// </summary>
    private bool m_OkButtonEnable;

    /// <summary>
    /// 比較ボタンが押せるか
    /// </summary>
    private bool m_HikakuButtonEnable;

    /// <summary>
    /// 外すボタンが押せるか
    /// </summary>
    private bool m_OffButtonEnable;

    /// <summary>
    /// 最後にスクロールしていたジャンプ量
    /// </summary>
    private int m_lastJump;

    /// <summary>
    /// テキスト：ソート
    /// </summary>
    private Text m_sortMoji;

    //=========================================================================
	// 場面管理
	//=========================================================================
    /// <summary>
    /// 初期化　画面遷移で一度
    /// </summary>
	/// <param name="SelectSerialId">指定しているシリアルID。押下状態を表記するため</param>
	/// <param name="CursorSerialId">カーソルを合わせるシリアルID</param>
    public void initialize( int SelectSerialId, int CursorSerialId )
    {
		CUiManager.add_prefab( this );

		// The list order is what get_select_serial_id relies on to map a scroll position to a
		// serial ID; sort_scroll_list fetches it again after sorting for the same reason.
		m_SerialIDList = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA );

		m_SelectSerialId = SelectSerialId;
		m_CursorSerialId = CursorSerialId;
		// Compare starts enabled here, but create overrides it from the selected and cursor IDs;
		// m_OffButtonEnable keeps its default false until create sets it.
		m_OkButtonEnable = true;
		m_HikakuButtonEnable = true;
		m_SyncScene = 0;
    }

    /// <summary>
    /// ロード
    /// </summary>
    public override void load()
    {
		CUiManager.load_file( "list_teamchara_area", null );
		CUiManager.load_file( "list_cursor02", null );
		CUiManager.load_file( "list_chara_list", null );
        
		load_effect();
    }

    /// <summary>
    /// 作成
    /// </summary>
    public override void create()
    {
		menu_prefab = CUiManager.create_object( "list_teamchara_area" );

        // オブジェクトの取得
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]      = new GameObject2( menu_prefab.FindObject( "list_listarea"     ) );
		menu_object[(int)eOBJECT_ID.TAB_TEXT]    = new GameObject2( menu_prefab.FindObject( "list_4tabname01"   ) );

		menu_object[(int)eOBJECT_ID.BTN_OK]      = new GameObject2( menu_prefab.FindObject( "btn_3R_ok"         ) );
		menu_object[(int)eOBJECT_ID.BTN_HIKAKU]  = new GameObject2( menu_prefab.FindObject( "btn_3C_charahikaku") );
		menu_object[(int)eOBJECT_ID.BTN_OFF]     = new GameObject2( menu_prefab.FindObject( "btn_3L_hazusu"     ) );
        
		scroll = new CUiScroll();
		scroll.initialize( eSCROLL_ID.SCROLL_CHARA, menu_prefab, 0, 100, -1 );
		// Tabs are added in three groups, each starting with TAB_CHARA. update counts a tab as its
		// index plus page times 4, so the groups correspond to jump pages 0, 1 and 2, and the last
		// group has three tabs.
		scroll.add_tab( eTAB_ID.TAB_CHARA );
		scroll.add_tab( eTAB_ID.TAB_HUN );
		scroll.add_tab( eTAB_ID.TAB_MEC );
		scroll.add_tab( eTAB_ID.TAB_SOL );

		scroll.add_tab( eTAB_ID.TAB_CHARA );
		scroll.add_tab( eTAB_ID.TAB_NUR );
		scroll.add_tab( eTAB_ID.TAB_WRE );
		scroll.add_tab( eTAB_ID.TAB_ART );

		scroll.add_tab( eTAB_ID.TAB_CHARA );
		scroll.add_tab( eTAB_ID.TAB_RID );
		scroll.add_tab( eTAB_ID.TAB_BUT );

        // スクロールリストの表示範囲大きさ
        scroll.set_scroll_rest( 578, 187, 1124, 530 );

		// 現在のアイテムの中で、指定しているものを選択する
		int SelectPos = 0;
		// A cursor ID of 0 or below leaves position 0. Otherwise the loop counts the entries
		// before the match, e.g. list {12, 40, 7} with cursor 7 gives 2. If the ID is absent, cnt
		// ends at the list count, one past the last index.
		if( 0 < m_CursorSerialId ){
			int cnt = 0;
			foreach( int SerialId in m_SerialIDList ){
				if( m_CursorSerialId == SerialId ){
					break;
				}
				cnt++;
			}
			SelectPos = cnt;
		}
		
		scroll.set_cursor( SelectPos );

		// 最初は押せないボタン
		if( 0 < m_SelectSerialId ){
			// キャラがいるなら
			if( m_SelectSerialId == m_CursorSerialId ){
				// 同じキャラなら
				set_enable_btn_off( true );
				// Cursor on the already selected character: remove is usable and compare is not. A
				// different character reverses this, and with no selected character both stay off.
				set_enable_btn_hikaku( false );
			} else {
				set_enable_btn_off( false );
				set_enable_btn_hikaku( true );
			}
		} else {
			set_enable_btn_off( false );
			set_enable_btn_hikaku( false );
		}
		
		// タグの文字
		m_sortMoji = Text.Find(menu_prefab, "text_list_soto");
		// The sort label starts from TAB_CHARA's sort setting, while sort_scroll_list later uses
		// the current tab.
		m_sortMoji.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHARA));
    }

    /// <summary>
    /// release()を呼んだ後に処理
    /// </summary>
    public override void release_after()
    {
        // Undoes initialize, load and create: unregisters, releases the three files and the icon
        // pack, then deletes the prefab and the scroll.
        CUiManager.remove_prefab( this );
        
		CUiManager.release_file( "list_teamchara_area" );
        CUiManager.release_file( "list_cursor02" );
        CUiManager.release_file( "list_chara_list" );
        
		unload_effect();

        menu_prefab.Delete();
		scroll.release();
    }

    /// <summary>
    /// 初期イン後
    /// </summary>
    public override void start_in_after()
    {
		// Tab 0 is highlighted on entry, and the stored flags, possibly set by callers before
		// create, are now applied to the buttons.
		scroll.set_current_tab( 0 );
		
		set_enable_btn_ok( m_OkButtonEnable );
		set_enable_btn_hikaku( m_HikakuButtonEnable );
		set_enable_btn_off( m_OffButtonEnable );
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void update()
    {
		int ID = InputManager.GetTouchBtnId();
		switch( ID )
        {
            // Touch IDs 47 to 50 are the four tabs and 51 is the page jump, each acting only on
            // release. m_SyncScene stores tab index plus page times 4, e.g. ID 49 on page 2 sets
            // tab 2 and gives 2 + 2 * 4 = 10.
            case 47:	// タブ１のタッチ
				if( InputManager.IsRelease() ){
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					scroll.set_current_tab( 0 );
					scroll.push_tab_01();
					// The first tab records 0 whatever page is shown, so set_tab_text then
					// highlights tab 0 on every page.
					m_SyncScene = 0;
				}
				break;
            case 48:	// タブ２のタッチ
				if( InputManager.IsRelease() ){
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					scroll.set_current_tab( 1 );
					scroll.push_tab_02();
					m_SyncScene = 1 + m_lastJump * 4;
				}
    	        break;
            case 49:	// タブ３のタッチ
				if( InputManager.IsRelease() ){
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					scroll.set_current_tab( 2 );
					scroll.push_tab_03();
					m_SyncScene = 2 + m_lastJump * 4;
				}
	            break;
            case 50:	// タブ４のタッチ
				if( InputManager.IsRelease() ){
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					scroll.set_current_tab( 3 );
					scroll.push_tab_04();
					m_SyncScene = 3 + m_lastJump * 4;
				}
    	        break;
            case 51:	// ジャンプのタッチ
				if( InputManager.IsRelease() ){
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					// The jump steps through pages 0, 1 and 2, so a press on page 2 wraps back
					// to 0.
					m_lastJump++;
					if( 2 < m_lastJump ){
						m_lastJump = 0;
					}
					// The page label is updated first, then the scroll is told which page to show.
					set_tab_text( m_lastJump );
					scroll.set_tab_page( (short)m_lastJump );
				}
	            break;
		}
	}

	/// <summary>
	/// タブの文字を入れて選択
	/// 編成だけここを上書き
	/// </summary>
	/// <param name="set">入れたい文字</param>
	public void set_tab_text( float set )
	{
		// Clears the highlight and passes the page as the V argument of the tab label's SetUV. It
		// then highlights again: tab 0 when m_SyncScene is 0, otherwise the stored tab only if it
		// lies on this page. With m_SyncScene 10 on page 2, 8 ≤ 10 < 12 selects tab 10 % 4 = 2; on
		// page 1 nothing is highlighted.
		scroll.set_current_tab( -1 );
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV( 0.0f, set );
		
		if( m_SyncScene == 0 ){
			scroll.set_current_tab( 0 );
		} else if( m_lastJump * 4 <= m_SyncScene && m_SyncScene < (m_lastJump+1) * 4 ){
			scroll.set_current_tab( m_SyncScene % 4 );
		}
	}
	
	/// <summary>
	/// てきとーなキャラの並び順
	/// </summary>
	/// <param name="order">並び順</param>
	/// <param name="updown">昇順、降順</param>
	public void sort_scroll_list( int[] order, bool[] updown )
	{
		// Sorting reorders the scroll, so the serial list is fetched again to keep indices
		// matching.
		scroll.sort_character( order, updown );
		m_SerialIDList = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA );
		m_sortMoji.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
	}

    /// <summary>
    /// 押されたボタンを取得。外部クラスから使う
    /// </summary>
    /// <returns>押したボタンのインデックス</returns>
    public int get_press_button()
    {
		return scroll.get_press_button();
	}
	
    /// <summary>
    /// 選択されているスクロールのIDを取得。外部クラスから使う
    /// </summary>
    /// <returns>
	///   選択されているスクロールのID
	///   作っていないなら-1
	/// </returns>
    public int get_select_scroll_id()
    {
        // Returns -1 while the prefab has not been created.
        if( is_create() == true ) {
            return scroll.get_select_id();
		}
		return -1;
	}


    /// <summary>
    /// 選択されているシリアルIDを取得。外部クラスから使う
    /// </summary>
    /// <returns>
	///   選択されているシリアルID
	///   範囲外なら-1
	/// </returns>
    public int get_select_serial_id()
    {
		// Maps the scroll's current selection through m_SerialIDList.
		int SelectScrollId = scroll.get_select_id();
        return get_select_serial_id( SelectScrollId );
	}
	

    /// <summary>
    /// 選んだIDのシリアルIDを返す
    /// </summary>
	/// <param name="SelectScrollId">選んだID</param>
    /// <returns>
	///   シリアルID
	///   範囲外なら-1
	/// </returns>
    public int get_select_serial_id( int SelectScrollId )
    {
 		// 配列の範囲なら表示できる
		if( 0 <= SelectScrollId && SelectScrollId < m_SerialIDList.Count ){
			// With three serials, index 2 returns the third one, while 3 or -1 return -1.
			return m_SerialIDList[SelectScrollId];
		}
		return -1;
	}
	

	/// <summary>
	/// ロード
	/// </summary>
	private void load_effect()
	{
		// Loaded alongside the files in load and released by unload_effect from release_after.
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}
	
	/// <summary>
	/// アンロード
	/// </summary>
	private void unload_effect()
	{
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
	}
	
	//ボタン
	public void set_enable_btn_ok( bool b )
	{
		// Enabled buttons get a full white tint and accept touch, disabled ones are dimmed to half
		// grey and ignore touch; the flag is kept for start_in_after.
		if( b == true ){
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new Color(1,1,1,1) );
		} else {
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new Color(0.5f,0.5f,0.5f,1) );
		}
		m_OkButtonEnable = b;
	}
	public void set_enable_btn_hikaku( bool set )
	{
		// The flag is stored before the prefab check, so a call before create only records the
		// state and start_in_after applies it later.
		m_HikakuButtonEnable = set;
		
		if( menu_prefab == null ){ return; }
		if( m_HikakuButtonEnable == true ){
			menu_object[(int)eOBJECT_ID.BTN_HIKAKU].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.BTN_HIKAKU].SetColorRGB( new Color(1,1,1,1) );
		} else {
			menu_object[(int)eOBJECT_ID.BTN_HIKAKU].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.BTN_HIKAKU].SetColorRGB( new Color(0.5f,0.5f,0.5f,1) );
		}
	}
	public void set_enable_btn_off( bool b )
	{
		// Same pattern as compare: the flag is recorded first and the visuals wait until the
		// prefab exists.
		m_OffButtonEnable = b;
		
		if( menu_prefab == null ){ return; }
		if( m_OffButtonEnable == true ){
			menu_object[(int)eOBJECT_ID.BTN_OFF].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.BTN_OFF].SetColorRGB( new Color(1,1,1,1) );
		} else {
			menu_object[(int)eOBJECT_ID.BTN_OFF].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.BTN_OFF].SetColorRGB( new Color(0.5f,0.5f,0.5f,1) );
		}
	}
	
}
