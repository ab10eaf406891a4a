/*
 * Runs the rental registration screen as a state machine: update dispatches on m_mode each frame,
 * and each mode handler polls touch buttons, creates or frees sub-screens and sets the next mode.
 * The chosen tank, character and price live in m_tank_id, m_chara_id and m_money_id. These seed
 * the top panels whenever _on_create_left rebuilds them and are finally sent by the _e_rental
 * coroutine. Before the confirmation panel opens, the selection is checked against
 * UserWork.RegisterInfo, and a mismatch is routed through DIALOG_03. The owner calls initialize,
 * then update every frame until is_end is true, then release.
 */
using System.Collections;
using valnetor;

// ガレージレンタル登録
public class CUiGarageRentalEntry
{
    // モード
    private enum eMODE
    {
        TOP = 0,            // 共通
        KURUMA,             // タンク
        CHARA,              // キャラクター
        MONEY,              // 金額
        ENTRY_CHECK,        // 登録確認
        DIALOG,             // ダイアログ
        LOAD_TEXTURE,       // テクスチャロード

        /// <summary>
        /// DIALOG_01 to DIALOG_04 each hold m_dialog while active, and each of their handlers
        /// releases it and clears the field before changing mode.
        /// </summary>
        DIALOG_01,          // 自走不能
        DIALOG_02,          // 登録中止確認
        DIALOG_03,          // 最新情報に更新
        DIALOG_04,          // 再選択

        /// <summary>
        /// Neither WAIT_API nor RELEASE has a case in update: WAIT_API idles until a coroutine sets
        /// the next mode, and RELEASE is only read by is_end.
        /// </summary>
        WAIT_API,           // 通信待機中
        RELEASE,            // 解放
    }

    // プレファブ
    private CUiGarageRentalEntryTopL        m_lefthand;         // 共通（左）
    private CUiGarageRentalEntryTopR        m_righthand;        // 共通（右）
    private CUiGarageRentalEntryTopD        m_bottom;           // 共通（下）
    /// <summary>
    /// Created only when m_tank_id is 0 or more, and freed whenever the top screen is swapped for
    /// the tank or character list, so it is null at those times.
    /// </summary>
    private CUiGarageKurumaEquipD           m_garage_d;         // ギャラリー
    private CUiGarageCustomKurumaSelect     m_kuruma;           // タンク選択
    private CUiGarageRentalEntryChara       m_chara;            // キャラクター選択
    private CUiGarageRentalMoney            m_money;            // 金額
    private CUiGarageRentalEntryCheck       m_check;            // 確認
    private CUiMessageWindow                m_dialog;           // ダイアログ


    /// <summary>
    /// -1 means no tank is chosen. The starting value 110 is the one _check_parts_status and
    /// _exit_screen treat as unchanged from the registered setup.
    /// </summary>
    private int                             m_tank_id;          // 選択中のタンクID
    /// <summary>
    /// Starts as the preview character serial and becomes -1 when DIALOG_03 finds the character
    /// missing. Character textures are loaded and freed only while it is above 0.
    /// </summary>
    private int                             m_chara_id;         // 選択中のキャラID
    /// <summary>
    /// Holds the price amount itself. It starts at RegisterInfo.gold and changes only when the
    /// money panel's OK button is pressed.
    /// </summary>
    private int                             m_money_id;         // 選択済みの金額
    /// <summary>
    /// Filled by _e_load_glory. Its gold is passed to the confirmation panel, which is safe because
    /// TOP is only reached after that load succeeded.
    /// </summary>
    private AGGloryHistory                  m_glory;            // 栄光の軌跡
    private int                             m_cowork;           

    // モード゙
    private eMODE                           m_mode;

    // 初期化
    public void initialize()
    {
        // ユーザーワークをプレビュー用設定
        UserWork.SetPreview(UserWork.RegisterInfo);

        // These three starting values are the baselines _exit_screen compares against when
        // deciding whether to warn about unsaved changes.
        m_tank_id       = 110;
        m_chara_id      = UserWork.CurrentPreviewrCharaSerial;
        m_money_id      = UserWork.RegisterInfo.gold;

        _on_create_left();
        // Loads the talk and character textures for the starting m_chara_id. _off_talk_load in
        // release frees them by the same rule, using whatever m_chara_id holds by then.
        _on_talk_load();
        GL.StartCoroutine( _e_load_glory() );
        // The panels already exist, but no mode handler runs until _e_load_glory sets TOP on
        // success or RELEASE on failure.
        m_mode          = eMODE.WAIT_API;
    }

    // 栄光の軌跡取得：非同期
    private IEnumerator _e_load_glory()
    {
        AGAPI.Context<AGGloryHistory> ctx = AGAPI.GetGloryHistory();
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        // A non-zero result is a failure. RELEASE makes is_end report true, so the owner tears the
        // screen down without showing a message.
        if(ctx.result != 0)
        {
            m_mode = eMODE.RELEASE;
            yield break;
        }
        m_glory = ctx.value;

        // 取得成功
        m_mode      = eMODE.TOP;
    }

    // 解放
    public void release()
    {
        // Each part is null-checked because sub-screens and dialogs exist only in some modes, and
        // release can come from any of them.
        _off_talk_load();

        if( null != m_lefthand )
        {
            m_lefthand.release();
            m_lefthand          = null;
        }

        if( null != m_righthand )
        {
            m_righthand.release();
            m_righthand         = null;
        }

        if( null != m_bottom )
        {
            m_bottom.release();
            m_bottom            = null;
        }

        if( null != m_garage_d )
        {
            m_garage_d.release();
            m_garage_d          = null;
        }

        if( null != m_kuruma )
        {
            m_kuruma.release();
            m_kuruma            = null;
        }

        if( null != m_chara )
        {
            m_chara.release();
            m_chara             = null;
        }

        if( null != m_money )
        {
            m_money.release();
            m_money             = null;
        }

        if( null != m_check )
        {
            m_check.release();
            m_check             = null;
        }

        if( null != m_dialog )
        {
            m_dialog.release();
            m_dialog            = null;
        }
    }

    /// <summary>
    /// Called once per frame by the owner. Modes without a case here do nothing.
    /// </summary>
    public void update()
    {
        switch( m_mode )
        {
            case eMODE.TOP:                 _mode_top();                break;
            case eMODE.KURUMA:              _mode_kuruma();             break;
            case eMODE.CHARA:               _mode_chara();              break;
            case eMODE.MONEY:               _mode_money();              break;
            case eMODE.ENTRY_CHECK:         _mode_entry_check();        break;
            case eMODE.DIALOG:              _mode_dialog();             break;
            case eMODE.LOAD_TEXTURE:        _mode_load_texture();       break;
            case eMODE.DIALOG_01:           _mode_dialog_01();          break;
            case eMODE.DIALOG_02:           _mode_dialog_02();          break;
            case eMODE.DIALOG_03:           _mode_dialog_03();          break;
            case eMODE.DIALOG_04:           _mode_dialog_04();          break;
       }
    }

    // モード：共通
    private void _mode_top()
    {
        // Each case acts only when IsRelease(true) also holds; an id of 0 falls through to the
        // return-button check.
        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                     break;

            // タンク情報
            case 510:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The tank list replaces the whole top screen, so all four panels are freed.
                    // Left and right are not null-checked because TOP is only entered with them
                    // built; _on_create_left rebuilds them on return.
                    m_lefthand.release();
                    m_lefthand          = null;

                    m_righthand.release();
                    m_righthand         = null;

                    if( null != m_bottom )
                    {
                        m_bottom.release();
                        m_bottom            = null;
                    }

                    if( null != m_garage_d )
                    {
                        m_garage_d.release();
                        m_garage_d          = null;
                    }

                    m_kuruma            = new CUiGarageCustomKurumaSelect();
                    m_kuruma.initialize( true );
                    m_mode              = eMODE.KURUMA;
                }
                break;

            // キャラ情報
            case 511:
            case 91:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Same teardown as for the tank list, so the character picker gets the screen
                    // to itself and LOAD_TEXTURE or the return button rebuilds the top panels
                    // afterwards.
                    m_lefthand.release();
                    m_lefthand          = null;

                    m_righthand.release();
                    m_righthand         = null;

                    if( null != m_bottom )
                    {
                        m_bottom.release();
                        m_bottom            = null;
                    }

                    if( null != m_garage_d )
                    {
                        m_garage_d.release();
                        m_garage_d          = null;
                    }

                    m_chara             = new CUiGarageRentalEntryChara();
                    m_chara.initialize();
                    m_mode              = eMODE.CHARA;
                }
                break;

            // 金銭
            case 512:
            case 514:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    // The money panel is modal over the top screen. The panels stay alive with
                    // touch turned off, and they are not rebuilt when the panel closes.
                    m_lefthand.set_enable_touch( false );
                    m_righthand.set_enable_touch( false );

                    m_money                     = new CUiGarageRentalMoney();
                    m_money.initialize( m_money_id, 1, 99999 );
                    m_money.set_message( "金額を設定してください。" );
                    m_mode                      = eMODE.MONEY;
                }
                break;

            // 戻る
            case 0x01EE:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
                    // May open the unsaved-changes dialog instead of leaving at once.
                    _exit_screen();
                }
                break;

            // レンタル登録
            case 0x01EF:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    // Runs the status checks first. The confirmation panel opens only when both
                    // checks return 0; otherwise DIALOG_03 takes over.
                    _check_user_status();
                }
                break;
        }


        // リターンボタン
        if( CUiGarage.is_press_return() )
        {
            // Checked every frame after the buttons, so the hardware return key leaves by the same
            // path as the on-screen back button.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            _exit_screen();
        }
    }

    // モード：タンク
    private void _mode_kuruma()
    {
        m_kuruma.update();

        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                     break;

            // OKボタン
            case 0x44:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The pick is judged locally by _check_kuruma_status. A tank that cannot run
                    // is rejected: m_tank_id becomes -1 and the list stays open behind DIALOG_01,
                    // whose handler returns to KURUMA.
                    m_tank_id           = m_kuruma.get_select_tank_number();
                    if( false == _check_kuruma_status( m_tank_id ) )
                    {
                        m_tank_id           = -1;

                        m_dialog            = new CUiMessageWindow();
                        m_dialog.initialize( 2, 1, LAYER.DIALOG );
                        m_dialog.set_text("このクルマは自走不能です。\r\nレンタルタンクに登録することはできません。");
                        m_mode              = eMODE.DIALOG_01;
                        // This break only leaves the switch, so the return-button check below
                        // still runs this frame.
                        break;
                    }
                    m_kuruma.release();
                    m_kuruma            = null;

                    // The top panels are rebuilt so they show the new m_tank_id, including a new
                    // gallery panel when the id is 0 or more.
                    _on_create_left();
                    m_mode              = eMODE.TOP;
                }
                break;
        }

        // リターンボタン
        if( CUiGarage.is_press_return() )
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

            m_kuruma.release();
            m_kuruma            = null;

            // Return keeps m_tank_id as it was, which may be -1 after a rejected pick; the rebuilt
            // top then has no gallery panel.
            _on_create_left();
            m_mode              = eMODE.TOP;
        }
    }

    // モード：キャラクター
    private void _mode_chara()
    {
        m_chara.update();

        // 変更
        if( m_chara.is_end() )
        {
            // 変更前のキャラテクスチャを解放
            if( 0 < m_chara_id )
            {
                // The old character's textures must be freed before m_chara_id is overwritten,
                // because their paths are derived from the id.
                CUiManager.release_file_tex( UT.GetCharaListPath( m_chara_id ) );
                CUiManager.release_file_tex( UT.GetCharaBigPath( m_chara_id ) );
            }

            // 会話用テクスチャの解放
            int cid = new GDCItemData(UserWork.UserIcon).GetCHARACTER().pic;
            // The talk icon comes from the user's icon item rather than the chosen character, so
            // the same cid is released here and loaded again below.
            CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", cid));

            // Read before release, because m_CastCharaId indexes the shared list with the picker's
            // own m_id.
            m_chara_id          = m_chara.m_CastCharaId;
            m_chara.release();
            m_chara             = null;

            // 変更後のキャラテクスチャを読み込み
            if( 0 < m_chara_id )
            {
                CUiManager.load_file_tex( UT.GetCharaListPath( m_chara_id ) );
                CUiManager.load_file_tex( UT.GetCharaBigPath( m_chara_id ) );
            }

            CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", cid));

            // LOAD_TEXTURE waits for is_file_load_end before rebuilding the top panels with the
            // new character.
            m_mode                  = eMODE.LOAD_TEXTURE;
        }

        // リターンボタン
        if( CUiGarage.is_press_return() )
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

            // Return discards the pick, so m_chara_id and its textures stay as they were.
            m_chara.release();
            m_chara             = null;

            _on_create_left();
            m_mode              = eMODE.TOP;
        }
    }

    // モード：金額
    private void _mode_money()
    {
        // Only the modal OK and cancel buttons are handled here, and the amount is read from
        // money_num only on OK.
        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                     break;

            // モーダルウインドウ（OK）
            case 484:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.MONEY );
                    // The right panel is given the amount directly because the top panels are not
                    // rebuilt after this modal.
                    m_money_id          = m_money.money_num;

                    m_righthand.set_money( m_money_id );
                    m_money.release();
                    m_money             = null;

                    m_lefthand.set_enable_touch( true );
                    m_righthand.set_enable_touch( true );
                    m_mode              = eMODE.TOP;
                }
                break;

            // モーダルウインドウ（キャンセル）
            case 483:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
                    // Cancel leaves m_money_id unchanged.
                    m_money.release();
                    m_money             = null;

                    m_lefthand.set_enable_touch( true );
                    m_righthand.set_enable_touch( true );
                    m_mode              = eMODE.TOP;
                }
                break;
        }
    }

    // モード：登録確認
    private void _mode_entry_check()
    {
        m_check.update();

        switch( InputManager.GetTouchBtnId( false ) )
        {
            case 0:                                     break;

            // OKボタン
            case 0x01EF:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.REGISTER );
                    // The check panel is freed before the request starts. Top panel touch stays
                    // off until _e_rental fails or the screen ends.
                    m_check.release();
                    m_check             = null;

                    GL.StartCoroutine(_e_rental());
                    m_mode              = eMODE.WAIT_API;
                }
                break;

            // キャンセルボタン
            case 0x01EE:
                if( InputManager.IsRelease( true ) )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
                    m_check.release();
                    m_check             = null;

                    m_lefthand.set_enable_touch( true );
                    m_righthand.set_enable_touch( true );
                    m_mode              = eMODE.TOP;
                }
                break;
        }
    }

    // モード：ダイアログ
    private void _mode_dialog()
    {
        // Reached only from a successful _e_rental, so closing this message ends the screen.
        if( m_dialog.is_end() )
        {
            m_dialog.release();
            m_dialog            = null;
            m_mode              = eMODE.RELEASE;
        }
    }

    // モード：テクスチャロード
    private void _mode_load_texture()
    {
        // Waits for the loads started in _mode_chara, so the rebuilt panels can show the new
        // character's textures.
        if( CUiManager.is_file_load_end() )
        {
            _on_create_left();
            m_mode              = eMODE.TOP;
        }
    }

    // モード：ダイアログ_01
    private void _mode_dialog_01()
    {
        if(m_dialog.is_end())
        {
            m_dialog.release();
            m_dialog            = null;
            // Returns to the tank list, which was never freed, so the user can pick again.
            m_mode              = eMODE.KURUMA;
        }
    }

    // モード：ダイアログ_02
    private void _mode_dialog_02()
    {
        if(m_dialog.is_end())
        {
            // 登録を中止して画面を抜ける
            if( 63 == m_dialog.get_press_button() )
            {
                m_dialog.release();
                m_dialog            = null;
                m_mode              = eMODE.RELEASE;
                return;
            }
            // 編集を続ける
            else if( 62 == m_dialog.get_press_button() )
            {
                m_dialog.release();
                m_dialog            = null;
                m_mode              = eMODE.TOP;
                return;
            }
        }
    }

    // タンクのステータスチェック
    private int _check_parts_status()
    {
        // Returns 0 when the tank can be used as is, 1 when the registered set tank was adopted
        // though its parts differ, 2 when that tank cannot run, and 3 when RegisterInfo or the
        // tank's slot 0 part is missing. Outcomes 0 (on a parts match) and 1 rewrite m_tank_id.
        if( null == UserWork.RegisterInfo )
        {
            return 3;
        }

        // Only the starting value 110 is compared with the registered frame. Any other id was
        // picked in this screen and passes as 0 unchecked.
        if( m_tank_id != 110 )
        {
            return 0;
        }

        // セット中のタンクとパーツが一致しているかどうか
        AGSetFrame  set_frame   = UserWork.RegisterInfo.set_frame;
        // The eleven soubi slots are compared in order with the frame's matching ids, and && stops
        // at the first mismatch.
        int         user_tank_id        = set_frame.user_set_id;
        _STANK      user_tank_data      = UserWork.GetTank( user_tank_id );
        if(
            (_check_parts_status( user_tank_data.soubi[ 0], set_frame.set_user_chassis)     == true ) &&
            (_check_parts_status( user_tank_data.soubi[ 1], set_frame.set_user_c_unit)      == true ) &&
            (_check_parts_status( user_tank_data.soubi[ 2], set_frame.set_user_c_unit_w)    == true ) &&
            (_check_parts_status( user_tank_data.soubi[ 3], set_frame.set_user_engine)      == true ) &&
            (_check_parts_status( user_tank_data.soubi[ 4], set_frame.set_user_engine_w)    == true ) &&
            (_check_parts_status( user_tank_data.soubi[ 5], set_frame.set_chassis_hole_id_1)== true ) &&
            (_check_parts_status( user_tank_data.soubi[ 6], set_frame.set_chassis_hole_id_2)== true ) &&
            (_check_parts_status( user_tank_data.soubi[ 7], set_frame.set_chassis_hole_id_3)== true ) &&
            (_check_parts_status( user_tank_data.soubi[ 8], set_frame.set_chassis_hole_id_4)== true ) &&
            (_check_parts_status( user_tank_data.soubi[ 9], set_frame.set_chassis_hole_id_5)== true ) &&
            (_check_parts_status( user_tank_data.soubi[10], set_frame.set_chassis_hole_id_6)== true )
        )
        {
            // After this the id is no longer 110 unless the user tank id equals it, so
            // _exit_screen counts the tank as changed and a second check returns 0 early.
            m_tank_id   = user_tank_id;
            return 0;
        }
        else if( 0 < user_tank_data.soubi[0] )
        {
            // A slot 0 part is present, so the user tank is judged by the same local rule as a
            // manual pick.
            if(true == _check_kuruma_status( user_tank_id ))
            {
                m_tank_id   = user_tank_id;
                return 1;
            }
            return 2;
        }
        return 3;
    }

    // パーツの一致情報取得
    private bool _check_parts_status( int my_tank_set_id, int set_frame_tank_set_id )
    {
        // The two ids must match first. Two zeros mean both slots are empty and match without a
        // lookup.
        int lhs = set_frame_tank_set_id;
        int rhs = my_tank_set_id;
        if( lhs != rhs )
        {
            return false;
        }
        if( (lhs == 0) && (rhs == 0) )
        {
            return true;
        }

        // The inventory part is compared with the same serial found in RegisterInfo.parts_list
        // after UserWork.conv; Array.Find yields the default value when the serial is not listed.
        _ST_ITEM l_parts        = UserWork.GetParts( lhs );
        _ST_ITEM r_parts        = UserWork.conv( System.Array.Find(UserWork.RegisterInfo.parts_list, (AGParts o) => { return o.user_item_serial == rhs; }));
        return  l_parts == r_parts;
    }

    // キャラクターのステータスチェック
    private int _check_chara_status()
    {
        // Returns 0 when the character can be used, 1 when the registered character was adopted
        // though it differs from the preview one, and 2 when RegisterInfo or the registered
        // character is missing.
        if( null == UserWork.RegisterInfo )
        {
            return 2;
        }

        // プレビューユーザーデータのキャラクターを選択中
        if( UserWork.CurrentPreviewrCharaSerial != m_chara_id )
        {
            // A character picked in this screen differs from the preview serial and is accepted
            // without further checks.
            return 0;
        }

        // 出撃キャラクターが設定されている状態
        // 有効なパーツIDになっている
        int go_game_chara_id    = UserWork.RegisterInfo.set_chara_serial;
        _ST_ITEM item           = UserWork.GetParts(go_game_chara_id);
        // An item.no of 0 is treated as no character, which DIALOG_03 reports as missing.
        if( 0 == item.no )
        {
            return 2;
        }

        // ユーザーが選択しているキャラクターと一致しているかどうか
        _ST_ITEM cur_selected   = UserWork.GetParts( UserWork.CurrentPreviewrCharaSerial );
        // m_chara_id becomes the registered serial in both outcomes; only the return value tells
        // whether it differed.
        if( cur_selected == item )
        {
            m_chara_id  = go_game_chara_id;
            return 0;
        }
        m_chara_id  = go_game_chara_id;
        return 1;
    }

    // モード：ダイアログ_03
    private void _mode_dialog_03()
    {
        if( m_dialog.is_end() )
        {
            m_dialog.release();
            m_dialog        = null;

            // 各ステータスを並列と思ってチェックする
            int result_tank = _check_parts_status();
            int result_chara = _check_chara_status();

            string err_msg = string.Empty;
            // Result 1 produces no message: the adopted value is kept and shown.
            if( 2 == result_tank )
            {
                err_msg += "現在のタンクは走ることが出来ません。選択しなおしてください。";
                m_tank_id   = -1;
            }
            else if( 3 == result_tank )
            {
                err_msg += "タンクが存在しません。選択しなおしてください。";
                m_tank_id   = -1;
            }

            if( 2 == result_chara )
            {
                // When both tank and character fail, a blank line separates the two messages.
                if(err_msg != string.Empty )
                {
                    err_msg += "\r\n" + "\r\n";
                }
                err_msg += "キャラクターが存在しません。選択しなおしてください。";

                // キャラテクスチャを解放
                if( 0 < m_chara_id )
                {
                    // Freed here because m_chara_id becomes -1, after which _off_talk_load would
                    // skip these textures.
                    CUiManager.release_file_tex( UT.GetCharaListPath( m_chara_id ) );
                    CUiManager.release_file_tex( UT.GetCharaBigPath( m_chara_id ) );
                }
                m_chara_id  = -1;
            }

            // 選択されているものが無い場合はプレビューユーザーデータの状態になる
            if( -1 == m_tank_id )
            {
                // With no tank, both panels are reset and the gallery is hidden instead of being
                // given an id.
                m_lefthand.init_kuruma();
                m_righthand.init_kuruma();
                m_garage_d.set_visible(false);
            }
            else
            {
                m_lefthand.set_tank_number( m_tank_id );
                m_righthand.set_kuruma( m_tank_id );
                m_garage_d.set_kuruma_status( m_tank_id );
            }
            m_righthand.set_chara( m_chara_id );

            // より合わせ
            if( err_msg != string.Empty )
            {
                // Any error leads to DIALOG_04, which returns to TOP with OK disabled, so a new
                // selection has to be made.
                m_dialog            = new CUiMessageWindow();
                m_dialog.initialize( 2, 1, LAYER.DIALOG );
                m_dialog.set_text( err_msg );
                m_mode              = eMODE.DIALOG_04;
                return;
            }

            // With no errors, this goes straight to the confirmation panel, just as
            // _check_user_status does.
            m_lefthand.set_enable_touch( false );
            m_righthand.set_enable_touch( false );
            m_check                 = new CUiGarageRentalEntryCheck();
            m_check.initialize();
            m_check.set_register_check( m_chara_id, m_tank_id, m_money_id, m_glory.gold );
            m_mode                  = eMODE.ENTRY_CHECK;
        }
    }

    // モード：ダイアログ_04
    private void _mode_dialog_04()
    {
        if(m_dialog.is_end())
        {
            m_dialog.release();
            m_dialog            = null;
            // OK stays disabled on the right panel after returning to TOP.
            m_righthand.set_enable_btn_ok( false );
            m_mode              = eMODE.TOP;
        }
    }

    // 実体側へのレンタル登録
    private IEnumerator _e_rental()
    {
        // Sends the three current values. A non-zero result returns to TOP and re-enables touch
        // without showing any message.
        AGAPI.Context<AGAnotherRental> ctx = AGAPI.Rental.Register(m_tank_id, m_chara_id, m_money_id);
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        if(ctx.result != 0)
        {
            m_lefthand.set_enable_touch( true );
            m_righthand.set_enable_touch( true );
            m_mode              = eMODE.TOP;
            yield break;
        }

        // ダイアログ表示
        m_dialog            = new CUiMessageWindow();
        m_dialog.initialize( 2, 1, LAYER.DIALOG );
        m_dialog.set_text("登録が完了しました。");
        m_mode              = eMODE.DIALOG;
    }

    // プレファブ：生成
    private void _on_create_left()
    {
        // Builds the top panels from the current values. It runs at start and each time a
        // sub-screen hands back after the old panels were freed.
        m_lefthand                  = new CUiGarageRentalEntryTopL();
        m_lefthand.initialize();
        m_lefthand.set_tank_number( m_tank_id );

        m_righthand                 = new CUiGarageRentalEntryTopR();
        m_righthand.initialize( m_tank_id, m_chara_id, m_money_id );

        m_bottom                    = new CUiGarageRentalEntryTopD();
        m_bottom.initialize();

        // With an id of -1, m_garage_d stays null because it was freed before the sub-screen
        // opened.
        if( 0 <= m_tank_id )
        {
            m_garage_d              = new CUiGarageKurumaEquipD();
            m_garage_d.initialize();
            m_garage_d.set_pos_z( -100 );
            m_garage_d.set_kuruma_status( m_tank_id );
        }
    }

    // レンタルタンク可能判定：ローカルデータで判定
    private bool _check_kuruma_status( int tank_id )
    {
        // Judged from local data only. A tank fails with no slot 0 part, with slots 1 and 2 both
        // empty, or with slots 3 and 4 both empty. The weight check runs only when one of slots 3
        // and 4 is filled.
        bool result = true;
        int bomb_count = 0;

        GDTank usr_data                     = new GDTank( tank_id );
        // 足回り
        if( usr_data.soubi_parts[ 0 ].no > 0 )
        {
            // 右タイヤ
            if( ( usr_data.soubi_parts[ 1 ].no == 0 ) && (usr_data.soubi_parts[ 2 ].no == 0) )
            {
                result = false;
                bomb_count++;
            }

            // エンジン
            if( ( usr_data.soubi_parts[ 3 ].no == 0 ) && ( usr_data.soubi_parts[ 4 ].no == 0 ) )
            {
                result = false;
                bomb_count++;
            }
            // 重量
            else if(usr_data.IsWeightOver())
            {
                result = false;
                bomb_count++;
            }
        }
        // 足回り無し
        else
        {
            result = false;
            bomb_count++;
        }
        return result;
    }

    // 確認画面へ
    private void _check_user_status()
    {
        // タンクのステータスチェック
        int result_tank = _check_parts_status();
        int result_chara = _check_chara_status();

        string err_msg      = string.Empty;
        if( result_tank != 0 )
        {
            err_msg     += "タンクの情報が古いです。\r\n最新の情報に更新します。";
        }

        // キャラクターのステータスチェック
        if( result_chara != 0 )
        {
            if( err_msg != string.Empty )
            {
                err_msg += "\r\n" + "\r\n";
            }
            err_msg     += "キャラクターの情報が古いです。\r\n最新の情報に更新します。";
        }

        // より合わせ
        if( err_msg.Length > 0 )
        {
            m_dialog            = new CUiMessageWindow();
            m_dialog.initialize( 2, 1, LAYER.DIALOG );
            m_dialog.set_text( err_msg );
            m_mode              = eMODE.DIALOG_03;
            return;
        }

        // Top panel touch is off while the modal check panel is up; cancel or a failed request
        // turns it back on.
        m_lefthand.set_enable_touch(false);
        m_righthand.set_enable_touch(false);
        m_check             = new CUiGarageRentalEntryCheck();
        m_check.initialize();
        m_check.set_register_check( m_chara_id, m_tank_id, m_money_id, m_glory.gold );
        m_mode              = eMODE.ENTRY_CHECK;
    }

    // 画面を抜ける
    private void _exit_screen()
    {
        // 変更がある場合は確認ダイアログへ
        if( m_tank_id != 110 || UserWork.CurrentPreviewrCharaSerial != m_chara_id || UserWork.RegisterInfo.gold != m_money_id )
        {
            // Any value differing from its start counts as a change, including values adopted by
            // the status checks or a tank id of -1 after a rejected pick.
            m_dialog            = new CUiMessageWindow();
            m_dialog.initialize( 0, 1, LAYER.DIALOG );
            m_dialog.set_text( "レンタルタンクの登録は完了していません。\r\nこのまま登録を中止し別画面へ移動すると、\r\n変更が反映されませんがよろしいですか？\r\n編集を続ける場合は「キャンセル」を選択してください。" );
            m_mode              = eMODE.DIALOG_02;
            return;
        }


        m_mode          = eMODE.RELEASE;
    }

    // 画面を抜ける
    public bool is_end()
    {
        // Polled by the owner; true means it should call release.
        if( m_mode == eMODE.RELEASE )
        {
            return true;
        }
        return false;
    }

    // 会話用テクスチャの初期読み込み
    private void _on_talk_load()
    {
        // The talk icon name comes from the user's icon item, padded to three digits; for example,
        // pic 7 gives icon_charabig007. List and big textures follow only for an id above 0.
        int cid = new GDCItemData(UserWork.UserIcon).GetCHARACTER().pic;
        CUiManager.load_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", cid));

        if( 0 < m_chara_id )
        {
            CUiManager.load_file_tex( UT.GetCharaListPath( m_chara_id ) );
            CUiManager.load_file_tex( UT.GetCharaBigPath( m_chara_id ) );
        }
    }

    // 会話用テクスチャの解放
    private void _off_talk_load()
    {
        // Mirrors _on_talk_load, so it needs the m_chara_id whose textures are currently loaded;
        // character changes keep that in step by releasing and reloading themselves.
        int cid = new GDCItemData(UserWork.UserIcon).GetCHARACTER().pic;
        CUiManager.release_file_tex("ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", cid));

        if( 0 < m_chara_id )
        {
            CUiManager.release_file_tex( UT.GetCharaListPath( m_chara_id ) );
            CUiManager.release_file_tex( UT.GetCharaBigPath( m_chara_id ) );
        }
    }
}
