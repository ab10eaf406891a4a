/*
 * Drives the friend tank check screen as a two-mode state machine. In KURUMA mode it owns a left
 * tank view, a right equipment list, an equip detail panel and an info panel. In CHARA mode those
 * are released and a character weapon view and a character detail view take their place; switching
 * back rebuilds the tank side from scratch. Each update runs the handler for the current mode,
 * which reads touched button ids and swipes, moves m_now_kuruma_index through CUiScroll's friend
 * list and sets the preview data for the friend now shown. Pressing return sets RELEASE, after
 * which is_end reports true and update drives nothing. The rental tab is kept in both modes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using valnetor;

public class CUiGarageFriendCheckTank
{
    //メニューオブジェクト ページ.
    private enum eMODE
    {
        KURUMA,               //車迷彩画面.
        CHARA,                   //キャラクター画面.
        /// <summary>
        /// RELEASE is only a finish marker; update has no handler for it.
        /// </summary>
        RELEASE                     //リリース.
    };

    //================================================================================
    // 保持クラス.
    //================================================================================
    private CUiGarageRentalTab m_garage_rental_tab;
    private CUiGarageFriendCheckTankL m_ui_tank_check_l;         //車迷彩メニュー.
    private CUiGarageFriendCheckTankR m_ui_tank_check_r;
    private CUiGarageKurumaEquipD m_kuruma_equip_d;
    private CUiGarageKurumaEquipInfo m_kuruma_info;
    private CUiGarageFriendCheckCharaW m_chara_weapon_check;    //キャラクター装備見る画面.
    private CUiGarageFriendCheckCharaD m_chara_download;           //キャラクター詳細DL版.
    /// <summary>
    /// Holds an eMODE value as int; set_visible and set_enable_touch choose which views to address
    /// from it.
    /// </summary>
    private int m_mode;       //モード.
    /// <summary>
    /// Index into CUiScroll.get_friend_list(), shared by the tank view, the character view and
    /// get_select_friend.
    /// </summary>
    private int m_now_kuruma_index;
    private int m_select_max;
    /// <summary>
    /// Last equipment row acted on; -1 makes the next selected row count as a change, so its slot
    /// is read again.
    /// </summary>
    private int m_now_select_soubi_id;
    /// <summary>
    /// True while the info panel opened by button 240 is showing; while true, selecting a slot
    /// decides whether tank touch and the arrows stay enabled.
    /// </summary>
    private bool m_open_full_tank;
    /// <summary>
    /// Gate for swipe-based tank switching in update_kuruma; arrow buttons are not gated by it.
    /// </summary>
    private bool m_kuruma_touch_enable;



    public CUiGarageFriendCheckTank()
    {
    }

    /// <summary>
    /// 現在の車のインデックス番号。
    /// </summary>
    public int now_kuruma_index{
        get { return m_now_kuruma_index; }
    }

    /// <summary>
    /// 初期化.
    /// 事前に車装備データをサーバから取得しておくこと.
    /// </summary>
    public void initialize(int now_kuruma_index, int select_max)
    {
        // The left view receives the index first, then the max and the friend type. Its own
        // initialize already defaults the type to friend, so set_kuruma works either way. Starting
        // in KURUMA leaves both character views null until button 496 is released.
        m_now_kuruma_index = now_kuruma_index;
        m_select_max = select_max;

        m_now_select_soubi_id = -1;

        m_open_full_tank = false;
        m_kuruma_touch_enable = true;

        CUiGarage.reset_system_message();


        m_garage_rental_tab = new CUiGarageRentalTab();
        m_garage_rental_tab.initialize();

        m_ui_tank_check_l = new CUiGarageFriendCheckTankL();
        m_ui_tank_check_l.initialize();
        m_ui_tank_check_l.set_kuruma( now_kuruma_index, 0 );
        m_ui_tank_check_l.set_select_max(select_max);
        m_ui_tank_check_l.set_tank_type_friend();

        m_ui_tank_check_r = new CUiGarageFriendCheckTankR();
        m_ui_tank_check_r.initialize();

        m_kuruma_equip_d = new CUiGarageKurumaEquipD();
        m_kuruma_equip_d.initialize();
        m_kuruma_equip_d.set_kuruma_status(110);

        m_kuruma_info = new CUiGarageKurumaEquipInfo();
        m_kuruma_info.initialize(LAYER.USER_7);

        m_mode = (int)eMODE.KURUMA;
    }

    /// <summary>
    /// リリース.
    /// </summary>
    public void release()
    {
        // Each member is null-checked because which views exist depends on the mode at release
        // time. Nulling them makes a repeated release call do nothing.
        if (m_garage_rental_tab != null) {
            m_garage_rental_tab.release();
            m_garage_rental_tab = null;
        }
        if (m_ui_tank_check_l != null) {
            m_ui_tank_check_l.release();
            m_ui_tank_check_l = null;
        }
        if (m_ui_tank_check_r != null) {
            m_ui_tank_check_r.release();
            m_ui_tank_check_r = null;
        }
        if(m_kuruma_equip_d != null){
            m_kuruma_equip_d.release();
            m_kuruma_equip_d = null;
        }
        if (m_kuruma_info != null)
        {
            m_kuruma_info.release();
            m_kuruma_info = null;
        }
        if(m_chara_weapon_check != null){
            m_chara_weapon_check.release();
            m_chara_weapon_check = null;
        }
        if(m_chara_download != null){
            m_chara_download.release();
            m_chara_download = null;
        }

    }

    /// <summary>
    /// ユーザー(仕様書)のメニュー更新.
    /// </summary>
    public void update()
    {
        // RELEASE has no case, so after return is pressed update no longer drives any sub-view.
        switch (m_mode)
        {
            case (int)eMODE.KURUMA:     update_kuruma();    break;
            case (int)eMODE.CHARA:      update_chara();     break;
        }
    }

    //あのひとの車.
    private void update_kuruma()
    {
        m_garage_rental_tab.update();

        int select_id = m_ui_tank_check_r.get_select_id();

        // Slot data is read only when the list selection changes, not every frame.
        if ((select_id >= 0) && (m_now_select_soubi_id != select_id))
        {
            //現在選択している装備切替の時だけやる.
            m_now_select_soubi_id = select_id;
            int soubi_type = m_ui_tank_check_r.get_select_parts(select_id);

            GDTank tank = new GDTank(110);
            // The slot number taken from the list row indexes the tank's soubi array to get the
            // serial of the equipped item.
            int select_soubi_serial = tank.gd_tank.soubi[soubi_type];
            m_kuruma_info.set_parts_info_serial(select_soubi_serial);

            // With the info panel open, tank touch and the arrows stay enabled only while the
            // selected slot's serial is 0, and are locked for any other serial.
            if(m_open_full_tank == true)
            {
                if(select_soubi_serial == 0){
                    m_kuruma_touch_enable = true;
                    m_ui_tank_check_l.set_is_touch(true);
                    m_ui_tank_check_l.set_arrow_touch_enabled(true);
                } else {
                    m_kuruma_touch_enable = false;
                    m_ui_tank_check_l.set_is_touch(false);
                    m_ui_tank_check_l.set_arrow_touch_enabled(false);
                }
            }

            m_ui_tank_check_l.set_status_under(select_soubi_serial);
            m_ui_tank_check_l.set_status_type_equip(soubi_type, tank.gd_tank.soubi[0] );
        }

        // Filled by an arrow button or a qualifying swipe; the index change further down reads
        // only this value.
        InputManager.FLICK_INPUT kuruma_flick = InputManager.FLICK_INPUT.NONE;

        switch (InputManager.GetTouchBtnId())
        {
            case 0: break;

            //INFOボタン.
            case 240:
                {
                    // Every button action here fires on release, not on press.
                    if (InputManager.IsRelease() == true)
                    {
                        m_kuruma_info.info_visible(true);

                        m_ui_tank_check_l.set_enable_btn_on(false);

                        // Repeats the serial check from the selection path, so opening the panel
                        // while a slot with a nonzero serial is already selected locks touch at
                        // once.
                        if (m_now_select_soubi_id >= 0)
                        {
                            int soubi_type = m_ui_tank_check_r.get_select_parts(m_now_select_soubi_id);
                            GDTank tank = new GDTank(110);
                            int serial = tank.gd_tank.soubi[soubi_type];
                            if (serial != 0)
                            {
                                m_kuruma_touch_enable = false;
                                m_ui_tank_check_l.set_is_touch(false);
                                m_ui_tank_check_l.set_arrow_touch_enabled(false);
                            }
                        }

                        m_open_full_tank = true;
                    }
                }
                break;


            case 321:
                {
                    if (InputManager.IsRelease() == true)
                    {
                        // Undoes button 240: hides the info panel, re-enables the info button,
                        // tank touch and arrows, and clears the open flag.
                        m_kuruma_info.info_visible(false);

                        m_ui_tank_check_l.set_enable_btn_on(true);
                        
                        m_kuruma_touch_enable = true;
                        m_ui_tank_check_l.set_is_touch(true);
                        m_ui_tank_check_l.set_arrow_touch_enabled(true);
                        
                        m_open_full_tank = false;
                    }
                }
                break;

            //解説.
            case 320:
                {
                    if (InputManager.IsRelease() == true)
                    {
                        m_kuruma_info.kaisetu_viible_switch();
                    }
                }
                break;


            //左.
            case 238:
                {
                    if (InputManager.IsRelease() == true)
                    {
                        // Arrow buttons reuse the flick values, so buttons and swipes share the
                        // switching code below.
                        kuruma_flick = InputManager.FLICK_INPUT.LEFT;
                    }
                }
                break;

            //右.
            case 239:
                {
                    if (InputManager.IsRelease() == true)
                    {
                        kuruma_flick = InputManager.FLICK_INPUT.RIGHT;
                    }
                }
                break;

            //キャラクター詳細ボタン.
            case 496:
                {
                    if(InputManager.IsRelease() == true)
                    {
                        SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                        // The tank-side views are released and nulled before the character views
                        // are built. The return below keeps the rest of update_kuruma from calling
                        // into them.
                        m_ui_tank_check_l.release();        m_ui_tank_check_l = null;
                        m_ui_tank_check_r.release();        m_ui_tank_check_r = null;
                        m_kuruma_equip_d.release();         m_kuruma_equip_d = null;
                        m_kuruma_info.release();            m_kuruma_info = null;

                        //キャラクター詳細画面.
                        m_chara_weapon_check = new CUiGarageFriendCheckCharaW();
                        m_chara_weapon_check.initialize(false);

                        m_chara_download = new CUiGarageFriendCheckCharaD();
                        m_chara_download.initialize();
                        m_chara_download.set_chara_type_friend();
                        // The character view starts on the same friend index the tank view was
                        // showing.
                        m_chara_download.set_chara_status(m_now_kuruma_index);

                        m_chara_download.set_select_max(m_select_max);

                        // Cleared so that coming back to KURUMA mode reads the equipment selection
                        // again.
                        m_now_select_soubi_id = -1;

                        m_open_full_tank = false;

                        m_mode = (int)eMODE.CHARA;
                        return;
                    }
                }
                break;
        }


        // A swipe counts only when no arrow fired this frame, tank touch is enabled and the full
        // tank view is not open.
        if( (m_kuruma_touch_enable == true) && (kuruma_flick == InputManager.FLICK_INPUT.NONE) )
        {
            if( (m_ui_tank_check_l.is_open_full_tank() == false) )
            {
                //フレンドは上画面車.
                InputManager.FLICK_INPUT flick = InputManager.GetFlick();
                if( (flick == InputManager.FLICK_INPUT.LEFT) || (flick == InputManager.FLICK_INPUT.RIGHT) ){
                    // The slide must start inside the tank view rectangle; swipes that begin
                    // elsewhere are ignored.
                    if (CUiGarageFriendCheckTankL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos()) == true) {
                        SoundManager.RawPlaySE(SPKG_L.SE0226);

                        kuruma_flick = flick;
                    }
                }
            }
        }

        //左右ボタンを押したか.
        if (kuruma_flick == InputManager.FLICK_INPUT.LEFT || kuruma_flick == InputManager.FLICK_INPUT.RIGHT)
        {
            // LEFT adds 1 and RIGHT subtracts 1. From index 3, LEFT passes 4 and RIGHT passes 2 to
            // UT.Repeat, with bounds 0 and the friend count.
            int add = 1;

            if (kuruma_flick == InputManager.FLICK_INPUT.RIGHT) {
                //進む.
                add = -1;
            }

            List<AGFriend> friend_list = CUiScroll.get_friend_list();
            // The result indexes the friend list directly on the next line, so it has to land in 0
            // to Count-1.
            m_now_kuruma_index = UT.Repeat((m_now_kuruma_index + add), 0, friend_list.Count);

            // プレビュー用データをセット
            UserWork.SetPreview( CUiScroll.get_friend_list()[m_now_kuruma_index].another_rental );

            // Step 1 for LEFT and 2 for RIGHT tells the left view which way to slide the old tank
            // out and the new one in.
            int step = 2;
            if (kuruma_flick == InputManager.FLICK_INPUT.LEFT) {
                //戻る.
                step = 1;
            }

            m_ui_tank_check_l.set_kuruma(m_now_kuruma_index, step);
            // The equipment list is rebuilt, and the cleared selection below makes the next
            // selected row count as a change again.
            m_ui_tank_check_r.re_create_scroll();

            m_kuruma_equip_d.set_kuruma_status(110);
            
            //装備回りをリフレッシュしておく.
            m_now_select_soubi_id = -1;
        }


        //戻る.
        if (CUiGarage.is_press_return() == true) {
            m_mode = (int)eMODE.RELEASE;
        }

    }

    //あのひとのキャラクター.
    private void update_chara(){
        // The character screen has no info panel or touch gate; only arrows, back and swipes are
        // handled.
        m_garage_rental_tab.update();

        InputManager.FLICK_INPUT chara_flick = InputManager.FLICK_INPUT.NONE;

        switch(InputManager.GetTouchBtnId())
        {
            case 0: break;

            //左.
            case 485:
            {
                if(InputManager.IsRelease() == true)
                {
                    chara_flick = InputManager.FLICK_INPUT.LEFT;
                }
            }
            break;

            //右.
            case 486:
            {
                if(InputManager.IsRelease() == true)
                {
                    chara_flick = InputManager.FLICK_INPUT.RIGHT;
                }
            }
            break;

            //戻るボタン.
            case 487:
            {
                if(InputManager.IsRelease() == true)
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                    // Releases the character views and rebuilds the tank side with the same calls
                    // as initialize. It passes the current index, so the tank view opens on the
                    // friend shown last.
                    m_chara_weapon_check.release();     m_chara_weapon_check = null;
                    m_chara_download.release();         m_chara_download = null;

                    m_ui_tank_check_l = new CUiGarageFriendCheckTankL();
                    m_ui_tank_check_l.initialize();
                    m_ui_tank_check_l.set_kuruma( now_kuruma_index, 0 );
                    m_ui_tank_check_l.set_select_max(m_select_max);
                    m_ui_tank_check_l.set_tank_type_friend();

                    m_ui_tank_check_r = new CUiGarageFriendCheckTankR();
                    m_ui_tank_check_r.initialize();

                    m_kuruma_equip_d = new CUiGarageKurumaEquipD();
                    m_kuruma_equip_d.initialize();
                    m_kuruma_equip_d.set_kuruma_status(110);

                    m_kuruma_info = new CUiGarageKurumaEquipInfo();
                    m_kuruma_info.initialize(LAYER.USER_7);

                    m_mode = (int)eMODE.KURUMA;
                    // Returning here keeps the swipe code below from touching m_chara_download,
                    // which is now null.
                    return;
                }
            }
            break;
        }

        if( chara_flick == InputManager.FLICK_INPUT.NONE )
        {
            InputManager.FLICK_INPUT flick = InputManager.GetFlick();
            if( (flick == InputManager.FLICK_INPUT.LEFT) || (flick == InputManager.FLICK_INPUT.RIGHT) ){
                // The character screen checks its own fixed swipe area instead of the tank view
                // rectangle.
                if (new Rect(0, 128, 1136, 384).Contains(InputManager.GetSlideStartPos()) == true) {
                    SoundManager.RawPlaySE(SPKG_L.SE0226);

                    chara_flick = flick;
                }
            }
        }

        //左右ボタンを押したか.
        if(chara_flick == InputManager.FLICK_INPUT.LEFT || chara_flick == InputManager.FLICK_INPUT.RIGHT)
        {
            // Same direction rule as update_kuruma: LEFT adds 1, RIGHT subtracts 1.
            int add = 1;

            if(chara_flick == InputManager.FLICK_INPUT.RIGHT){
                //進む.
                add = -1;
            }

            List<AGFriend> friend_list = CUiScroll.get_friend_list();
            m_now_kuruma_index = UT.Repeat( (m_now_kuruma_index + add), 0, friend_list.Count ); 

            // プレビュー用データをセット
            UserWork.SetPreview( CUiScroll.get_friend_list()[m_now_kuruma_index].another_rental );

            // Only the character detail view is refreshed for the new index; the weapon view is
            // left unchanged.
            m_chara_download.set_chara_status( m_now_kuruma_index );
        }

        //戻る.
        if( CUiGarage.is_press_return() == true )
        {
            m_mode = (int)eMODE.RELEASE;
        }
    }

    /// <summary>
    /// 現在選択している仕様書を取得.
    /// </summary>
    public AGFriend get_select_friend() {
        // Reads the static friend list at the current index, whichever mode is active.
        return CUiScroll.get_friend_list()[m_now_kuruma_index];
    }

    /// <summary>
    /// 表示非表示切替用.
    /// </summary>
    public void set_visible( bool visible )
    {
        // Every mode other than KURUMA is routed to the character views.
        if( m_mode == (int)eMODE.KURUMA )
        {
            m_ui_tank_check_l.set_visible( visible );
            m_ui_tank_check_r.set_visible( visible );
            m_kuruma_equip_d.set_visible( visible );
        }
        else
        {
            m_chara_weapon_check.set_visible( visible );
            m_chara_download.set_visible( visible );
        }
    }

    /// <summary>
    /// さわるかさわらないかせっとする.
    /// </summary>
    public void set_enable_touch( bool toutch_enable )
    {
        if( m_mode == (int)eMODE.KURUMA )
        {
            m_ui_tank_check_l.set_enable_touch(toutch_enable);
            m_ui_tank_check_r.set_enable_touch(toutch_enable);
            m_kuruma_equip_d.set_enable_touch(toutch_enable);
        }
        else
        {
            m_chara_weapon_check.set_enable_touch( toutch_enable );
            m_chara_download.set_enable_touch( toutch_enable );
        }
    }

    /// <summary>
    /// ここで終了かどうかを返す.
    /// </summary>
    public bool is_end()
    {
        if( m_mode == (int)eMODE.RELEASE ) {
            return true;
        }
        return false;
    }

}//class CUiGarageFriendCheckTank.
