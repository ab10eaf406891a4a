/*
 * Right-hand panel of the character picker. It loads and builds a prefab containing an eight-tab
 * character scroll list, an OK button and a sort label. Its lifecycle overrides are called through
 * the CUiPrefab base once initialize has registered it with CUiManager. m_dispKind_01 holds the
 * TAB_CHARA list fetched at initialize and after each sort, and maps a row index to a serial for
 * the picker. The tab buttons pick one of four tabs on one of two pages held in m_tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// レンタル登録：キャラクター選択 右側
public class CUiGarageRentalEntryCharaR : CUiPrefab
{
    // オブジェクトID
    private enum eOBJECT_ID
    {
        WINDOW      = 0,        // 背景
        TAB_TEXT,               // タブ
        BTN_OK,                 // ボタン(決定)

        MAX                     // MAX
    }

    /// <summary>
    /// Serials in display order; get_select_serial_id indexes this list.
    /// </summary>
    private List<int>                               m_dispKind_01;
    /// <summary>
    /// Tab page, 0 or 1; button 51 toggles it.
    /// </summary>
    private int                                     m_tab;
    /// <summary>
    /// Flat tab index across both pages, computed as tab + page * 4; for example, tab 2 on page 1
    /// is 6. The first tab is stored as 0 on either page.
    /// </summary>
    private int                                     m_cur_tab;
    private Text                                    m_menu_sort;

    // 初期化
    public override void initialize()
    {
        // Fetched before add_prefab, so serial lookups work as soon as the list is shown.
        m_dispKind_01               = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
        CUiManager.add_prefab( this );
    }

    // ロード
    public override void load()
    {
        // The files loaded here and the icon pack are freed by name in release_after.
        CUiManager.load_file( "list_charaslct04_area", "textmesh" );
        CUiManager.load_file( "list_cursor02", null );
        CUiManager.load_file( "list_chara_list", "textmesh" );

        // キャラクターアイコン一括取得
        _on_create_chara_icon();
    }

    // 生成
    public override void create()
    {
        menu_prefab                 = CUiManager.create_object("list_charaslct04_area");
        menu_object                 = new GameObject2[(int)eOBJECT_ID.MAX];
        // Finds the child objects by name and stores them in menu_object, indexed by eOBJECT_ID.
        FindList.Set( menu_prefab,
            ref menu_object,
            new FindList[]
            {
                new FindList( (int)eOBJECT_ID.WINDOW,       "list_listarea" ),
                new FindList( (int)eOBJECT_ID.TAB_TEXT,     "list_4tabname01" ),
                new FindList( (int)eOBJECT_ID.BTN_OK ,      "btn_1C_ok" ),
            }
        );


        // スクロールリスト初期化
        scroll                      = new CUiScroll();
        scroll.initialize( eSCROLL_ID.SCROLL_CHARA, menu_prefab, 0, 100, -1 );
        // Eight tabs, four per page, matching the page * 4 + tab arithmetic in update.
        scroll.add_tab( eTAB_ID.TAB_CHARA );
        scroll.add_tab( eTAB_ID.TAB_HUN );
        scroll.add_tab( eTAB_ID.TAB_MEC );
        scroll.add_tab( eTAB_ID.TAB_SOL );

        scroll.add_tab( eTAB_ID.TAB_CHARA );
        scroll.add_tab( eTAB_ID.TAB_NUR );
        scroll.add_tab(eTAB_ID.TAB_WRE);
        scroll.add_tab(eTAB_ID.TAB_ART);

        scroll.set_scroll_rest( 578, 187, 1122, 530 );

        // ソート種別を表示する
        m_menu_sort                 = Text.Find( menu_prefab, "text_list_soto" );
        // The label starts with the TAB_CHARA sort text; sort_scroll_list later updates it for the
        // current tab.
        m_menu_sort.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHARA));
    }

    // 解放
    public override void release_after()
    {
        // Unregisters the panel first, then frees the files and icons loaded in load, and finally
        // deletes the prefab and scroll list.
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "list_charaslct04_area" );
        CUiManager.release_file( "list_cursor02" );
        CUiManager.release_file( "list_chara_list" );

        // キャラクターアイコンの一括解放
        _release_chara_icon();

        menu_prefab.Delete();
        scroll.release();
    }

    // 展開開始
    public override void start_in_after()
    {
        // Each time the panel starts, it opens on the first tab.
        scroll.set_current_tab( 0 );
    }

    // 表示更新
    public override void update()
    {
        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                                 break;

            // ページ切り替え
            case 47:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The first tab stores m_cur_tab as 0, so set_tab_text keeps it selected on
                    // either page.
                    scroll.set_current_tab( 0 );
                    scroll.push_tab_01( false );

                    m_cur_tab       = 0;
                }
                break;
            case 48:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab( 1 );
                    scroll.push_tab_02( false );

                    m_cur_tab       = (1 + (m_tab * 4));
                }
                break;
            case 49:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab( 2 );
                    scroll.push_tab_03( false );

                    m_cur_tab       = (2 + (m_tab * 4));
                }
                break;
            case 50:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab( 3 );
                    scroll.push_tab_04( false );

                    m_cur_tab       = (3 + (m_tab * 4));
                }
                break;
            case 51:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Pages wrap: 0 to 1, then back to 0.
                    m_tab       = (m_tab + 1);
                    if( m_tab > 1 )
                    {
                        m_tab       = 0;
                    }
                    // The page number is passed as the tab label's second UV value, so the label
                    // texture shifts between pages.
                    set_tab_text( (float)m_tab );
                    scroll.set_tab_page((short)m_tab);
                }
                break;
        }
    }

    // ソートの切り替え
    public void set_tab_text( float in_uvx )
    {
        // All tabs are deselected first. A tab is reselected only when m_cur_tab is 0 or lies on
        // the page now shown; for example, m_cur_tab 6 on page 1 gives 4 <= 6 < 8 and selects tab
        // 6 % 4 = 2.
        scroll.set_current_tab(-1);
        menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV( 0.0f, in_uvx );

        if( 0 == m_cur_tab )
        {
            scroll.set_current_tab(0);
            return;
        }

        if( ( m_tab * 4 <= m_cur_tab ) && ( m_cur_tab < ( (m_tab + 1) * 4 ) ) )
        {
            scroll.set_current_tab( m_cur_tab % 4 );
        }
    }

    // 決定ボタンの状態を取得
    public int get_press_button()
    {
        // Passes the scroll list's pressed-button value through, which the picker reads as 1000
        // plus the row index.
        return scroll.get_press_button();
    }

    // ソート情報を登録して更新
    public void sort_scroll_list( int[] in_ids, bool[] in_states )
    {
        // ソートしたアイテムの更新
        scroll.sort_character( in_ids, in_states );
        // Fetched again after sorting so that index lookups follow the new order.
        m_dispKind_01               = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);

        // ソート種別を変更する
        m_menu_sort.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
    }

    // 選択中のスクロールリストのIDを取得
    public int get_select_scroll_id()
    {
        return scroll.get_select_id();
    }

    // 選択中のスクロールリストのSerialIDを取得
    public int get_select_serial_id()
    {
        int sel_id          = scroll.get_select_id();

        return get_select_serial_id( sel_id );
    }

    // 指定したリストからSerialIDを取得
    public int get_select_serial_id( int id )
    {
        // Indices at or past the end give -1, which the picker treats as not selectable.
        if( id < m_dispKind_01.Count )
        {
            return m_dispKind_01[ id ];
        }
        return -1;
    }

    // 決定ボタンの有効化
    public void set_enable_btn_ok( bool my_switch )
    {
        if( my_switch == true )
        {
            // A disabled button is shown by greying it to half brightness.
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( true );
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new UnityEngine.Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled( false );
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB( new UnityEngine.Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
        }
    }

    // キャラクターアイコンの一括初期読み込み
    private void _on_create_chara_icon()
    {
        // One pack holds all the character icons; it is loaded with the prefab and freed in
        // release_after.
        CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
    }

    // キャラクターアイコンの一括解放
    private void _release_chara_icon()
    {
        CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara_alpha_s" );
    }
}
