/// <summary>
/// Shows the equipment of one tank serial as a read-only view built from garage panels. initialize
/// sets up the left status panel, the part list, the lower status panel, a part info popup on
/// USER_2 and a back button, with list scrolling and left-panel touch turned off. update runs
/// Noraml while the mode is NORMAL. Noraml refreshes the info and left panels whenever the list
/// selection changes, handles the open, close and explanation buttons, and sets RELEASE when the
/// back button is pressed. is_end reports RELEASE, and release frees every panel.
/// </summary>
public class CUiMapStatusKuruma
{
    enum eMODE
    {
        NORMAL = 0, //ノーマルモード
        RELEASE,    //解放
    }

    CUiGarageKurumaEquipL       m_left;
    CUiGarageKurumaCustomSelectRB m_RB;
    CUiGarageKurumaEquipD       m_down;
    CUiGarageKurumaEquipInfo    m_info;

    CUiBack m_back;

    private UnityEngine.Camera m_camera;

    /// <summary>
    /// 今のモード
    /// </summary>
    int m_mode = (int)eMODE.NORMAL;

    /// <summary>
    /// 今の車のシリアル番号
    /// </summary>
    int serial;

    /// <summary>
    /// 今のパーツ番号
    /// </summary>
    int parts_id;

    public CUiMapStatusKuruma()
    {
        
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize(int tankId,LAYER lay = LAYER.UI)
    {
        serial = tankId;

        //左情報
        m_left = new CUiGarageKurumaEquipL();
        m_left.initialize(serial, false);
        m_left.set_map_mode();
        m_left.set_layer(lay);
        m_left.set_is_touch(false);

        //RBメニュー
        m_RB = new CUiGarageKurumaCustomSelectRB();
        m_RB.initialize(serial, false);
        m_RB.set_layer(lay);
        m_RB.set_enable_scroll_button(false);

        //下階層
        m_down = new CUiGarageKurumaEquipD();
        m_down.initialize();
        m_down.set_layer(lay);
        m_down.set_kuruma_status(serial);

        //パーツ情報
        m_info = new CUiGarageKurumaEquipInfo();
        m_info.initialize(LAYER.USER_2);

        m_back = new CUiBack ();
        m_back.initialize();
        m_back.set_layer(lay);

        parts_id = -1;
        m_mode = (int)eMODE.NORMAL;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release()
    {
        m_left.release();
        m_RB.release();
        m_down.release();

        if (m_info != null)
        {
            m_info.release();
            m_info = null;
        }

        m_back.release();
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        switch(m_mode)
        {
            case (int)eMODE.NORMAL: Noraml();   break;
        }
    }

    private void Noraml()
    {
        int cursor = m_RB.get_select_id();
        //カーソルを動かしたらステータスを変更する
        if (cursor >= 0 && parts_id != cursor)
        {
            parts_id = cursor;

            //選択してるパーツ番号
            int parts = m_RB.get_select_parts(cursor);

            valnetor.GDTank td = new valnetor.GDTank(serial);
            int id = td.gd_tank.soubi[parts];
            m_info.set_parts_info_serial(id);

            m_left.set_status_under(id);
            m_left.set_status_type_equip(parts, td.gd_tank.soubi[0]);
        }

        int btn_id = InputManager.GetTouchBtnId();
        switch (btn_id)
        {
            case 0: break;

            //説明
            case 240:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    m_info.info_visible(true);
                    m_left.set_enable_btn_on(false);

                    // Only when a selection has been handled; a part id of 0 means the slot is
                    // empty, so the arrows stay touchable.
                    if (parts_id >= 0)
                    {
                        int parts_no = m_RB.get_select_parts(parts_id);
                        int parts = new valnetor.GDTank(serial).gd_tank.soubi[parts_no];

                        //パーツがついてるなら
                        if (parts != 0)
                        {
                            m_left.set_arrow_touch_enabled(false);//上下矢印をタッチできないように
                        }
                    }
                }
                break;

            //説明消す
            case 321:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    // Closing reverses both changes made on opening: the buttons are enabled again
                    // and the arrows made touchable again.
                    m_info.info_visible(false);
                    m_left.set_enable_btn_on(true);
                    m_left.set_arrow_touch_enabled(true);
                }
                break;

            //解説
            case 320:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    m_info.kaisetu_viible_switch();
                }
                break;
        }

        // Pressing back only changes the mode; no sound plays and the panels stay up until
        // release.
        if (m_back.is_press_return())
        {
            m_mode = (int)eMODE.RELEASE;
            return;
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
