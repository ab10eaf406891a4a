/*
 * Runs the character picker for the rental screen as a state machine that its owner drives through
 * update. The left panel shows the highlighted character, and the right panel holds the scroll
 * list and OK button. The skill panel and sort dialog overlay them in their own modes. m_id is the
 * list index, kept in step with the right panel's selection. Once the mode reaches RELEASE, is_end
 * is true and the owner reads m_CastCharaId before calling release.
 */
using System.Collections.Generic;
using UnityEngine;

// ガレージレンタル登録
public class CUiGarageRentalEntryChara
{
    // モード
    private enum eMODE
    {
        NORMAL              = 0,            // 通常
        SKILL_DETAIL,                       // キャラスキル詳細
        SORT,                               // ソート

        DIALOG_01,                          // [ キャラクター非所持 ]

        RELEASE,                            // 解放
    }

    // プレファブ
    private CUiGarageCharaTopL              m_lefthand;         // キャラ（左）
    private CUiGarageRentalEntryCharaR      m_righthand;        // キャラ（右）
    private CUiGarageCharaTopSkill          m_skill;            // スキル
    private CUiGarageSort                   m_sort;             // ソート

    private CUiMessageWindow                m_dialog;           // ダイアログ

    /// <summary>
    /// An index into the displayed list. It starts at 0 by field default and is reset to -1 after a
    /// sort.
    /// </summary>
    private int                             m_id;               // 選択中のリストID
    /// <summary>
    /// Set when a touch closes the skill panel, so the mode switches back only once that touch
    /// ends.
    /// </summary>
    private bool                            m_press;            // 長押し
    /// <summary>
    /// Mode to resume after the skill panel. It is only set from NORMAL, so it always holds NORMAL.
    /// </summary>
    private eMODE                           m_back;             // 戻る
    private eMODE                           m_mode;             // モード
    private int                             m_skill_id;         // スキル表示中のキャラ

    // リストから選択されたキャラのitem_mstId
    public int m_CastCharaId
    {
        get
        {
            // Reads the shared TAB_CHARA list on each call, so it follows the current sort order;
            // m_id must be a valid index into it.
            return CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA )[m_id];
        }
    }

    // 初期化
    public void initialize()
    {
        m_lefthand      = new CUiGarageCharaTopL();
        m_lefthand.initialize( -1, false );

        m_righthand     = new CUiGarageRentalEntryCharaR();
        m_righthand.initialize();

        m_skill         = new CUiGarageCharaTopSkill();
        m_skill.initialize();
        // Built now but hidden until a skill button is pressed.
        m_skill.set_visible( false );
        m_skill_id      = -1;
        m_mode          = eMODE.NORMAL;
    }

    // 解放
    public void release()
    {
        // Each part is null-checked because sort and dialog exist only in their modes.
        if( null != m_lefthand )
        {
            m_lefthand.release();
            m_lefthand          = null;
        }

        if( null != m_righthand )
        {
            m_righthand.release();
            m_righthand             = null;
        }

        if( null != m_skill )
        {
            m_skill.release();
            m_skill         = null;
        }

        if( null != m_sort )
        {
            m_sort.release();
            m_sort          = null;
        }

        if( null != m_dialog )
        {
            m_dialog.release();
            m_dialog        = null;
        }
    }

    public void update()
    {
        // RELEASE has no case here; the owner stops calling update once is_end is true.
        switch( m_mode )
        {
            case eMODE.NORMAL:          _mode_normal();         break;
            case eMODE.SKILL_DETAIL:    _mode_skill_detail();   break;
            case eMODE.SORT:            _mode_sort();           break;
            case eMODE.DIALOG_01:       _mode_dialog_01();      break;
        }
    }

    // モード：通常
    private void _mode_normal()
    {
        // Input is ignored until both panels report they are created.
        if( m_lefthand.is_create() == false || m_righthand.is_create() == false )
        {
            return;
        }

        // 選択からの設定＝==>左更新
        if( m_righthand.get_select_scroll_id() >= 0 && m_id != m_righthand.get_select_scroll_id() )
        {
            // When the right panel's selection moves, m_id follows and the left panel shows that
            // character. OK is enabled only for a serial above 0.
            m_id            = m_righthand.get_select_scroll_id();

            // キャラ情報切り替え
            int c_id        = m_righthand.get_select_serial_id( m_id );
            m_lefthand.set_chara_status( c_id,false);

            if( c_id > 0 )
            {
                m_righthand.set_enable_btn_ok( true );
            }
            else
            {
                // 選択可能なキャラが存在しない
                m_righthand.set_enable_btn_ok( false );
            }
        }

        // スクロールリストから決定
        if( 1000 <= m_righthand.get_scroll_press_button() )
        {
            // Values from 1000 up encode a pressed row as 1000 plus its index; for example, 1003
            // is row 3.
            var press_scroll_id             = m_righthand.get_scroll_press_button() - 1000;
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            // get_select_serial_id returns -1 for an index past the list, so such a row is refused
            // with a dialog.
            if( m_righthand.get_select_serial_id( press_scroll_id ) < 0 )
            {
                m_dialog            = new CUiMessageWindow();
                m_dialog.initialize( 2, 1, LAYER.DIALOG );
                m_dialog.set_text( "この項目は選択できません。" );
                m_mode      = eMODE.DIALOG_01;
            }
            else
            {
                // A direct pick ends the picker with that row.
                m_id            = press_scroll_id;
                m_mode          = eMODE.RELEASE;
            }
        }

        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                     break;

            // ボタン(決定)
            case 0x0044:
                if( InputManager.IsRelease( true ) )
                {
                    // Ends with the current m_id.
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_mode          = eMODE.RELEASE;
                }
                break;

            // キャラスキルのインフォ表示
            case 128:
            case 129:
            case 130:
                // Skill info needs a selected row, so an m_id below 0 is ignored.
                if( InputManager.IsRelease( true ) && m_id >= 0 )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                    // キャラのみのリストを取得
                    List<int> chara_list                        = CUiScroll.get_chara_list( eTAB_ID.TAB_CHARA );

                    // m_id indexes the displayed character list, in its current sort order.
                    m_skill_id                  = chara_list[ m_id ];

                    // スキル画面へ
                    m_skill.set_visible( true );
                    m_skill.set_chara_skill( m_skill_id, false );
                    m_skill.set_visible_text( true );
                    m_lefthand.set_visible( false );
                    // The left panel is hidden and made untouchable while the skill panel covers
                    // it.
                    m_lefthand.set_enable_touch( false );

                    m_back                      = m_mode;
                    m_mode                      = eMODE.SKILL_DETAIL;
                }
                break;

            // ボタンソート
            case 0x0034:
                if( InputManager.IsRelease( true ) )
                {
                    // Right panel touch stays off until the sort dialog closes.
                    m_righthand.set_enable_touch( false );

                    // ソート
                    m_sort                              = new CUiGarageSort();
                    m_sort.initialize( 5, LAYER.USER_2 );
                    m_mode                              = eMODE.SORT;
                }
                break;
        }
    }

    // モード：キャラスキル詳細
    private void _mode_skill_detail()
    {
        // SKILL画面解放
        if( InputManager.IsTouch() )
        {
            // Any touch closes the skill panel, but left panel touch stays off and the mode stays
            // here until that touch ends.
            m_skill.set_visible( false );
            m_lefthand.set_visible( true );
            m_lefthand.set_chara_skill( m_skill_id );
            m_lefthand.set_enable_touch( false );
            m_press                             = true;
        }

        // SKILL画面を開いている間にリリース、ドラッグした検知
        if( !InputManager.IsKeep() && m_press == true )
        {
            m_lefthand.set_enable_touch( true );
            m_lefthand.set_chara_skill( m_skill_id );
            m_mode                              = m_back;
            m_press                             = false;
        }
    }

    // モード：ソート
    private void _mode_sort()
    {
        m_sort.update();

        // 終了
        if( m_sort.is_end() )
        {
            // Only a decided sort is applied; a cancelled one leaves the order as it was.
            if( m_sort.is_decided == true )
            {
                m_righthand.sort_scroll_list( m_sort.get_sort_kind(), m_sort.get_sort_order() );
            }

            m_sort.release();
            m_sort      = null;
            m_righthand.set_enable_touch( true );
            // m_id is reset afterwards because row indices no longer match the same characters
            // after a sort.
            m_mode      = eMODE.NORMAL;

            // 未選択に戻す
            m_id        = -1;
        }
    }

    // キャラ非所持ダイアログ
    private void _mode_dialog_01()
    {
        if( m_dialog.is_end() )
        {
            m_dialog.release();
            m_dialog            = null;
            // Returns to the list with m_id unchanged.
            m_mode              = eMODE.NORMAL;
        }
    }

    public bool is_end()
    {
        if( m_mode == eMODE.RELEASE )
        {
            return true;
        }
        return false;
    }
}
