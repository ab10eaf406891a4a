/// <summary>
/// Runs the map status screen as a small state machine that update drives once per frame by
/// switching on m_mode. initialize counts the current team's filled member slots, then builds the
/// team overview (CUiMapStatusTop), a back button and a UI camera on the given layer, and starts in
/// NORMAL. In NORMAL, a touch on one of the overview's two window objects with button id 14 or 15
/// saves the overview's cursor, releases the overview, and opens a character or vehicle status
/// panel for the first filled slot at or after that cursor. In CHARA or KURUMA, the back button
/// releases that panel and rebuilds the overview at the saved cursor, so the same team stays
/// selected. The back button in NORMAL sets RELEASE, which is_end reports to the caller.
/// </summary>
public class CUiMapStatus
{
    private CUiMapStatusTop m_textureTop;
    private CUiBack m_textureBack;
    private CUiMapStatusChara m_status_chara;
    private CUiMapStatusKuruma m_status_kuruma;
    private CUiGarageRentalReturn m_garage_rental_return;

    private UnityEngine.Camera m_camera;

    private LAYER m_layer;

    /// <summary>
    /// Holds an eMODE value stored as int; update and is_end compare against it.
    /// </summary>
    private int m_mode = 0;

    /// <summary>
    /// Team index read from the overview just before the overview is released; it seeds the rebuilt
    /// overview and is the starting point of the slot search in Normal.
    /// </summary>
    private int m_save_cursor;

    /// <summary>
    /// Number of non-negative entries in the current team's member array, counted in initialize.
    /// </summary>
    private int m_team_num;

    public void initialize(LAYER lay = LAYER.USER_3)
    {
        m_layer = lay;

        m_save_cursor = 0;

        m_team_num = 0;
        // Negative ids mark empty slots and are skipped, so members {3, -1, 7} give a count of 2.
        foreach (int id in UserWork.CurrentTeam.member)
        {
            if (id < 0)
            {
                continue;
            }
            m_team_num++;
        }

        m_textureTop = new CUiMapStatusTop();
        m_textureTop.initialize(m_save_cursor, lay);
        m_textureTop.set_layer(lay);

        m_textureBack = new CUiBack();
        m_textureBack.initialize();
        m_textureBack.set_layer(lay);

        // The camera is placed at z = -1200 with a far clip of 2000, so it reaches objects out to
        // about z = 800.
        m_camera = GL.AddCameraUiEx(" for MapStatus", lay);
        m_camera.transform.position = new UnityEngine.Vector3(0, 0, -1200f);
        m_camera.farClipPlane = 2000;

        m_mode = (int)eMODE.NORMAL;
    }

    public void release()
    {
        m_textureTop.release();
        m_textureBack.release();

        GL.DeleteCameraEx(m_camera);
    }

    public void update()
    {
        // RELEASE has no case, so once it is set update does nothing more and only is_end reacts.
        switch (m_mode)
        {
            case (int)eMODE.NORMAL:
                Normal();
                break;

            case (int)eMODE.CHARA:
                Chara();
                break;

            case (int)eMODE.KURUMA:
                Kuruma();
                break;

            case (int)eMODE.RENTAL:
                MyRental();
                break;
        }
    }

    /// <summary>
    /// ノーマルモード
    /// </summary>
    private void Normal()
    {
        System.Collections.Generic.List<UnityEngine.GameObject> touchList = InputManager.GetTouchObjList();

        if (touchList != null)
        {
            UnityEngine.GameObject touchObject = null;

            // Only the overview's two window objects count as targets, and the first one found in
            // the touch list is used.
            foreach(UnityEngine.GameObject obj in touchList)
            {
                if(obj.name == "cursor_ue" || obj.name == "cursor_shita")
                {
                    touchObject = obj;
                    break;
                }
            }

            if (touchObject != null)
            {
                // Id 0 is ignored, 14 opens the character panel and 15 the vehicle panel; any
                // other id does nothing.
                ControlButton buttonInfo = touchObject.GetComponent<ControlButton>();

                switch (buttonInfo.m_id)
                {
                    case 0: break;

                    case 14://キャラ
                        // Acts only when the touch is released, not while it is held.
                        if (InputManager.IsRelease())
                        {
                            SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                            // The cursor must be read before release, because the overview is
                            // rebuilt later from this saved value.
                            m_save_cursor = m_textureTop.get_curosr();
                            m_textureTop.release();

                            //表示チームを最初のキャラにする
                            int i = 0;
                            S_TEAM team = UserWork.CurrentTeam;
                            // Takes the first non-negative member at or after the cursor; for
                            // example, cursor 1 with members {5, -1, 8} gives i = 2. If none is
                            // found, i stays 0.
                            for (int num = m_save_cursor; num < team.member.Length; num++)
                            {
                                if (team.member[num] < 0)
                                {
                                    continue;
                                }
                                i = num;
                                break;
                            }

                            m_status_chara = new CUiMapStatusChara();
                            m_status_chara.initialize(i);
                            m_status_chara.set_layer(m_layer);

                            m_mode = (int)eMODE.CHARA;
                        }
                        break;

                    case 15://車
                        if (InputManager.IsRelease())
                        {
                            SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                            m_save_cursor = m_textureTop.get_curosr();
                            m_textureTop.release();

                            //表示チームを最初のキャラの車にする
                            int id = 0;
                            S_TEAM team = UserWork.CurrentTeam;
                            // Same search over the tank array, but id takes the stored tank value
                            // rather than the index; for example, cursor 0 with tanks {-1, 12}
                            // gives id = 12, and the fallback is 0.
                            for (int num = m_save_cursor; num < team.tank.Length; num++)
                            {
                                if (team.tank[num] < 0)
                                {
                                    continue;
                                }
                                id = team.tank[num];
                                break;
                            }

                            m_status_kuruma = new CUiMapStatusKuruma();
                            m_status_kuruma.initialize(id, m_layer);

                            m_mode = (int)eMODE.KURUMA;
                        }
                        break;
                }
            }
        }
        // Checked outside the touch handling, so the back button ends the screen in NORMAL even
        // when there is no touch list.
        if (m_textureBack.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            // Makes is_end return true from now on.
            m_mode = (int)eMODE.RELEASE;
        }
    }

    /// <summary>
    /// 車status
    /// </summary>
    private void Kuruma()
    {
        // The panel is updated before the back check, so it still handles this frame's input even
        // when the same frame returns to the overview.
        m_status_kuruma.update();

        // Returning rebuilds the overview on the layer given to initialize. The saved cursor
        // keeps the same team selected.
        if (m_textureBack.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_status_kuruma.release();
            m_status_kuruma = null;

            m_textureTop = new CUiMapStatusTop();
            m_textureTop.initialize(m_save_cursor, m_layer);
            m_textureTop.set_layer(m_layer);

            m_mode = (int)eMODE.NORMAL;
            return;
        }
    }

    /// <summary>
    /// キャラステータス
    /// </summary>
    private void Chara()
    {
        // The panel updates first, then the shared back button decides whether to leave; the
        // rebuild below matches the one in Kuruma.
        m_status_chara.update();

        if (m_textureBack.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_status_chara.release();
            m_status_chara = null;

            m_textureTop = new CUiMapStatusTop();
            m_textureTop.initialize(m_save_cursor, m_layer);
            m_textureTop.set_layer(m_layer);

            m_mode = (int)eMODE.NORMAL;
            return;
        }
    }

    /// <summary>
    /// レンタル返すか
    /// </summary>
    private void MyRental()
    {
        // This mode ends when the rental panel reports is_end. No sound plays, and the overview is
        // rebuilt at the saved cursor as in the other modes.
        m_garage_rental_return.update();

        if (m_garage_rental_return.is_end())
        {
            m_garage_rental_return.release();
            m_garage_rental_return = null;

            m_textureTop = new CUiMapStatusTop();
            m_textureTop.initialize(m_save_cursor, m_layer);
            m_textureTop.set_layer(m_layer);

            m_mode = (int)eMODE.NORMAL;
            return;
        }
    }

    public bool is_end()
    {
        // True only after Normal saw the back button; the other modes go back to NORMAL instead.
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }

    /// <summary>モード</summary>
    enum eMODE
    {
        NORMAL = 0,
        CHARA,//キャラのステータス
        KURUMA,//車のステータス
        RENTAL,//レンタル返すか
        RELEASE,//解放
    }
}
