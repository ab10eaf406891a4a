/*
 * Shows one requesting friend's rental tank and character in two modes with separate sets of
 * views. KURUMA shows the tank garage views with a parts list and a detail panel. CHARA shows the
 * character window. The decide button in each mode releases that mode's views and builds the other
 * mode's views. Left and right buttons or flicks step m_select_tank to the next friend with
 * REQUEST status and refresh the views. The owner reads the result back through m_sel_id and,
 * through set_enable_touch, turns touch off while its dialog is open.
 */
using UnityEngine;

public class CUiGarageFriendRequestTank
{
    /// <summary>
    /// update has cases only for KURUMA and CHARA. is_end reports RELEASE.
    /// </summary>
    private enum eMODE
    {
        KURUMA,             // ガレージ
        CHARA,              // キャラクター

        RELEASE,            // 解放
    }

    // テンプレートシーケンス
    private CUiGarageRentalTab              m_rental_tab;

    private CUiGarageFriendCheckTankL       m_garage_l;
    private CUiGarageFriendRequestTankR     m_garage_r;
    private CUiGarageKurumaEquipD           m_equip_d;
    private CUiGarageKurumaEquipInfo        m_info;

    private CUiGarageFriendRequestCharaW    m_chara_w;
    private CUiGarageFriendCheckCharaD      m_chara_d;

    /// <summary>
    /// Stored as int. It also decides which view set set_visible and set_enable_touch reach.
    /// </summary>
    private int             m_mode;
    /// <summary>
    /// Index into UserWork.Friends, changed by flicks and exposed as m_sel_id.
    /// </summary>
    private int             m_select_tank;
    private int             m_friend_cnt;

    /// <summary>
    /// Last parts-list row handled, or -1 for none. Resetting it to -1 makes the next valid
    /// selection refresh the detail panel.
    /// </summary>
    private int             m_scroll_parts_cursor_pos;

    /// <summary>
    /// False while the detail panel shows an equipped part, which blocks flicking to another
    /// friend.
    /// </summary>
    private bool            m_flick_enable;
    private bool            m_detail_open;

    public int  m_sel_id
    {
        get { return m_select_tank; }
    }

    /// <summary>
    /// sel_id is a UserWork.Friends index and friend_cnt is the number of pending requests, used as
    /// the garage's selection maximum. Starts in KURUMA mode with the tank views built.
    /// </summary>
    public void initialize( int sel_id, int friend_cnt )
    {
        m_select_tank = sel_id;
        m_friend_cnt = friend_cnt;

        m_scroll_parts_cursor_pos = -1;

        m_flick_enable = true;
        m_detail_open = false;

        CUiGarage.reset_system_message();

        // ローカルテンプレートシーケンスの生成
        m_rental_tab = new CUiGarageRentalTab();
        m_rental_tab.initialize();


        // 共通プレハブ生成
        m_garage_l = new CUiGarageFriendCheckTankL();       // Ｌ型ガレージ
        m_garage_l.initialize();
        // 0 is the second argument here; _set_info passes 1 or 2 after a flick.
        m_garage_l.set_kuruma( m_select_tank, 0 );
        m_garage_l.set_select_max( m_friend_cnt );
        m_garage_l.set_tank_type_sinsei();
        
        m_garage_r = new CUiGarageFriendRequestTankR();

        m_garage_r.initialize();

        m_equip_d = new CUiGarageKurumaEquipD();            // パーツリスト
        m_equip_d.initialize();
        m_equip_d.set_kuruma_status( 110 );

        m_info = new CUiGarageKurumaEquipInfo();            // パーツ詳細
        m_info.initialize( LAYER.USER_2 );

        m_mode = (int)eMODE.KURUMA;
    }

    /// <summary>
    /// Every field is checked for null because only the current mode's views exist at any time.
    /// </summary>
    public void release()
    {
        if( m_rental_tab != null ){
            m_rental_tab.release();
            m_rental_tab = null;
        }

        if( m_garage_l != null ){
            m_garage_l.release();
            m_garage_l = null;
        }

        if( m_garage_r != null ){
            m_garage_r.release();
            m_garage_r = null;
        }

        if( m_equip_d != null ){
            m_equip_d.release();
            m_equip_d = null;
        }

        if( m_info != null ){
            m_info.release();
            m_info = null;
        }

        if( m_chara_w != null ){
            m_chara_w.release();
            m_chara_w = null;
        }

        if( m_chara_d != null ){
            m_chara_d.release();
            m_chara_d = null;
        }
    }

    public void update()
    {
        switch( m_mode ){
        case (int)eMODE.KURUMA:
            _update_menu_tank();
            break;

        case (int)eMODE.CHARA:
            _update_menu_chara();
            break;

        default:
            break;
        }
    }

    private void _update_menu_tank()
    {
        // The panel and garage status are refreshed only when the selected row changes, not every
        // frame.
        int select_id = m_garage_r.get_select_id();
        if(select_id >= 0 && m_scroll_parts_cursor_pos != select_id)
        {
            m_scroll_parts_cursor_pos = select_id;

            int equip_parts = m_garage_r.get_select_parts( select_id );

            valnetor.GDTank tank = new valnetor.GDTank(110);
            // soubi maps the row's equip slot to a part serial. A serial of 0 is treated as an
            // empty slot.
            int serial = tank.gd_tank.soubi[equip_parts];

            m_info.set_parts_info_serial( serial );

            // While the detail panel is open, flicking and garage touch stay on only for an empty
            // slot.
            if(m_detail_open == true){
                if(serial == 0){
                    m_flick_enable = true;

                    m_garage_l.set_is_touch(true);
                    m_garage_l.set_arrow_touch_enabled(true);
                }
                else{
                    m_flick_enable = false;
                    
                    m_garage_l.set_is_touch(false);
                    m_garage_l.set_arrow_touch_enabled(false);
                }
            }

            m_garage_l.set_status_under( serial );
            m_garage_l.set_status_type_equip( equip_parts, tank.gd_tank.soubi[0] );
        }

        // Set by the L/R buttons. A button press takes priority over a swipe this frame.
        int flic = (int)InputManager.FLICK_INPUT.NONE;

        switch(InputManager.GetTouchBtnId( false ) ){
        case 0:
            break;

        case GlobalDefine.LABEL_ID.ALLI_INFO:
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                m_info.info_visible( true );
                m_garage_l.set_enable_btn_on( false );

                // When a part row is already selected and holds a part, flicking and garage touch
                // turn off as the panel opens.
                if( m_scroll_parts_cursor_pos >= 0 )
                {
                    int equip_parts = m_garage_r.get_select_parts( m_scroll_parts_cursor_pos );

                    valnetor.GDTank tank = new valnetor.GDTank(110);
                    int serial = tank.gd_tank.soubi[equip_parts];

                    if( serial != 0 ){
                        m_flick_enable = false;
                        m_garage_l.set_is_touch(false);
                        m_garage_l.set_arrow_touch_enabled(false);
                    }
                }


                m_detail_open = true;
            }
            break;

        case GlobalDefine.LABEL_ID.INFO_CLOSE:
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                m_info.info_visible( false );
                m_garage_l.set_enable_btn_on( true );
                m_flick_enable = true;
                m_garage_l.set_is_touch(true);
                m_garage_l.set_arrow_touch_enabled(true);

                m_detail_open = false;
            }
            break;

        case GlobalDefine.LABEL_ID.INFO_KAISETU:
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                m_info.kaisetu_viible_switch();
            }
            break;

        case GlobalDefine.LABEL_ID.TANK_CHG_L:      // Lフリック
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                flic = (int)InputManager.FLICK_INPUT.LEFT;
            }
            break;

        case GlobalDefine.LABEL_ID.TANK_CHG_R:      // Rフリック
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                flic = (int)InputManager.FLICK_INPUT.RIGHT;
            }
            break;

        case GlobalDefine.LABEL_ID.TANK_CHG_C:      // 決定
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                
                // The tank views are destroyed, not hidden. The CHARA decide button rebuilds them.
                m_garage_l.release();
                m_garage_l = null;
                m_garage_r.release();
                m_garage_r = null;
                m_equip_d.release();
                m_equip_d = null;
                m_info.release();
                m_info = null;

                // 機体表示管理スクロール
                m_chara_w = new CUiGarageFriendRequestCharaW();
                m_chara_w.initialize();

                m_chara_d = new CUiGarageFriendCheckCharaD();
                m_chara_d.initialize();
                m_chara_d.set_chara_type_sinsei();

                m_chara_d.set_chara_status( m_select_tank );
                m_chara_d.set_select_max( m_friend_cnt );

                // Resets the row memory and the detail state so the tank views start fresh when
                // rebuilt.
                m_scroll_parts_cursor_pos = -1;

                m_detail_open = false;

                m_mode = (int)eMODE.CHARA;

                return;
            }
            break;
        }

        // Swipes count only when flicking is allowed, no button flick fired and the full tank view
        // is closed. The swipe must also start inside TANK_VIEW_RECT.
        if( m_flick_enable && flic == (int)InputManager.FLICK_INPUT.NONE && !m_garage_l.is_open_full_tank() ){
            InputManager.FLICK_INPUT flick = InputManager.GetFlick();
            if( (flick == InputManager.FLICK_INPUT.LEFT)
            ||  (flick == InputManager.FLICK_INPUT.RIGHT) )
            {
                if( CUiGarageFriendCheckTankL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)) ){
                    SoundManager.RawPlaySE( SPKG_L.SE_OK2 );
                    flic = (int)flick;
                }
            }
        }

        if(flic == (int)InputManager.FLICK_INPUT.LEFT || flic == (int)InputManager.FLICK_INPUT.RIGHT ){
            // LEFT steps +1 and RIGHT steps -1 through UserWork.Friends.
            int add = 1;

            if( flic == (int)InputManager.FLICK_INPUT.RIGHT ){
                add = -1;
            }

            // 申請中のフレンドを探す
            for(int i = 0 ; i < UserWork.Friends.Length ; ++i){
                m_select_tank = UT.Repeat( (m_select_tank + add), 0, UserWork.Friends.Length );
                if(UserWork.Friends[m_select_tank].status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                    break;
                }
            }

            // 雛形に合わせる
            int dispdir;
            // The direction code handed to set_kuruma: 1 after LEFT, 2 after RIGHT. initialize
            // passes 0.
            if(flic == (int)InputManager.FLICK_INPUT.LEFT){
            dispdir = 1;
            }
            else{
            dispdir = 2;
            }

            _set_info(dispdir);
        }
    }

    /// <summary>
    /// Same friend stepping as the tank mode, but the swipe area is a fixed rectangle and
    /// m_flick_enable is not checked.
    /// </summary>
    private void _update_menu_chara()
    {
        m_chara_w.update();

        int flic = (int)InputManager.FLICK_INPUT.NONE;
        switch(InputManager.GetTouchBtnId( false ) ){
        case 0:
            break;

        case GlobalDefine.LABEL_ID.CHARA_CHG_L:     // Lフリック
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                flic = (int)InputManager.FLICK_INPUT.LEFT;
            }
            break;

        case GlobalDefine.LABEL_ID.CHARA_CHG_R:     // Rフリック
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                flic = (int)InputManager.FLICK_INPUT.RIGHT;
            }
            break;

        case GlobalDefine.LABEL_ID.CHARA_CHG_C:     // 決定
            if( InputManager.IsRelease(true) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.EQUIP );

                m_chara_w.release();
                m_chara_w = null;
                m_chara_d.release();
                m_chara_d = null;

                // L型ガレージ
                m_garage_l = new CUiGarageFriendCheckTankL();
                m_garage_l.initialize();
                m_garage_l.set_kuruma( m_select_tank, 0 );
                m_garage_l.set_select_max( m_friend_cnt );
                m_garage_l.set_tank_type_sinsei();

                m_garage_r = new CUiGarageFriendRequestTankR();
                m_garage_r.initialize();

                m_equip_d = new CUiGarageKurumaEquipD();            // パーツリスト
                m_equip_d.initialize();
                m_equip_d.set_kuruma_status(110);

                m_info = new CUiGarageKurumaEquipInfo();            // パーツ詳細
                m_info.initialize( LAYER.USER_2 );

                m_scroll_parts_cursor_pos = -1;
                m_mode = (int)eMODE.KURUMA;
                return;
            }
            break;
        }

        if( flic == (int)InputManager.FLICK_INPUT.NONE ){
            InputManager.FLICK_INPUT flick = InputManager.GetFlick();
            if( (flick == InputManager.FLICK_INPUT.LEFT)
            ||  (flick == InputManager.FLICK_INPUT.RIGHT) )
            {
                Rect touch_rect = new Rect( 0, 128, 1136, 384 );
                if( touch_rect.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)) ){
                    SoundManager.RawPlaySE( SPKG_L.SE_OK2 );
                    flic = (int)flick;
                }
            }
        }

        if(flic == (int)InputManager.FLICK_INPUT.LEFT || flic == (int)InputManager.FLICK_INPUT.RIGHT ){
            int add = 1;

            if( flic == (int)InputManager.FLICK_INPUT.RIGHT ){
                add = -1;
            }

            // 申請中のフレンドを探す
            for(int i = 0 ; i < UserWork.Friends.Length ; ++i){
                m_select_tank = UT.Repeat( (m_select_tank + add), 0, UserWork.Friends.Length );
                if(UserWork.Friends[m_select_tank].status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                    break;
                }
            }

            // The preview switches to the new friend's rental before the character display is
            // updated.
            UserWork.SetPreview( UserWork.Friends[m_select_tank].another_rental );

            m_chara_d.set_chara_status( m_select_tank );
        }
    }

    /// <summary>
    /// Switches the preview to the newly selected friend, then updates the garage, scroll and parts
    /// list. The row memory is cleared so the next selection refreshes the detail panel.
    /// </summary>
    private void _set_info( int add )
    {
        UserWork.SetPreview( UserWork.Friends[m_select_tank].another_rental );

        m_garage_l.set_kuruma( m_select_tank, add );

        // スクロールの作り直し
        m_garage_r.re_create_scroll();

        // パーツ表示
        m_equip_d.set_kuruma_status(110);

        // スクロールカーソル記憶をクリアー
        m_scroll_parts_cursor_pos = -1;
    }

    /// <summary>
    /// Reaches only the views of the current mode. The detail panel m_info is not included.
    /// </summary>
    public void set_visible(bool view)
    {
        if( m_mode == (int)eMODE.KURUMA ){
            m_garage_l.set_visible(view);
            m_garage_r.set_visible(view);
            m_equip_d.set_visible(view);
        }
        else{
            m_chara_w.set_visible(view);
            m_chara_d.set_visible(view);
        }
    }

    // モード
    public void set_enable_touch( bool enable )
    {
        // The owner calls this before opening its dialog and again when No is chosen. Only the
        // current mode's views are affected.
        if( m_mode == (int)eMODE.KURUMA ){
            m_garage_l.set_enable_touch(enable);
            m_garage_r.set_enable_touch(enable);
            m_equip_d.set_enable_touch(enable);
        }
        else{
            m_chara_w.set_enable_touch( enable );
            m_chara_d.set_enable_touch( enable );
        }
    }

    // 終了チェック
    public bool is_end()
    {
        if( m_mode == (int)eMODE.RELEASE ){
            return true;
        }

        return false;
    }
}
