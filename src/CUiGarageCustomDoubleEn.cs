/*
 * Runs the garage screen that turns a chassis into a double engine chassis, with the same mode
 * machine as the double C unit screen. The flow goes start screen, vehicle picker, an optional
 * confirm dialog when the chassis already has the double C unit conversion, then cost screen.
 * After that come server requests in coroutines, a synthesis animation and a result window, and
 * then the start screen is rebuilt. Each mode frees the widgets of the one it leaves and builds
 * its own, and the chosen chassis serial and tank number carry over between modes. The owner calls
 * initialize, then update until is_end is true, then release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CUiGarageCustomDoubleEn
{
    /// <summary>
    /// Widget groups: Left1, Right1 and DEngine on the start screen; Left2, LeftEN, Right1 and
    /// DEngine on the cost screen; kurumaSel on the picker; gousei, result and dialog only during
    /// their modes.
    /// </summary>
    private CUiGarageCustomDoubleL1       m_gui_Left1   = null;
    private CUiGarageCustomDoubleL2       m_gui_Left2   = null;
    private CUiGarageCustomDoubleLEn      m_gui_LeftEN  = null;
    private CUiGarageCustomDoubleR1       m_gui_Right1  = null;
    private CUiGarageCustomDoubleEnD      m_gui_DEngine = null;
    private CUiGarageCustomKurumaSelect   m_gui_kurumaSel = null;
    private CUiCharaGouseiTypeB           m_gui_gousei  = null;
    private CUiGarageCustomDoubleEnResult m_gui_result  = null;
    private CUiMessageWindow              m_gui_dialog  = null;

    /// <summary>
    /// Above 0 means a vehicle was confirmed, which sends return from the picker to the cost
    /// screen. -1, set in initialize and on every way back, sends it to the start screen instead.
    /// </summary>
    private int m_select_syasi = 0;   //エンジンを搭載するシャシーのシリアル
    /// <summary>
    /// Tank number of the last confirmed vehicle. It is used for reopening the picker, for the cost
    /// screen, the slot 2 check and both requests.
    /// </summary>
    private int m_tank_number  = 0;
    /// <summary>
    /// Holds an eMODE value as an int, compared against casts in update().
    /// </summary>
    private int m_mode = 0;


    //enum-----------------------
    enum eMODE
    {
        SELECT_BF,
        KURUMA,
        SELECT_AF,
        FADE_OUT,
        FADE_IN,
        GOUSEI,
        RESULT,
        DIALOG,
        WAIT_API,
        RELEASE,
    };


    public void initialize()
    {
        // The serial is cleared before the start screen is built, so a first return from the
        // picker goes back to the start screen.
        m_select_syasi = -1;

        CUiGarage.set_system_message("エンジンを2つ搭載できるダブルエンジンの改造ができます。");
        InitMenu();
    }



    /// <summary>
    /// Null checks let this run from any mode, and nulling the fields makes a second call do
    /// nothing.
    /// </summary>
    public void release()
    {
        //処理で分ける事になったら、メモリ使用が増えて多少の不具合が出た時に分かりやすくなるので分けてみた
        if (m_gui_Left1 != null)
        {
            m_gui_Left1.release();
            m_gui_Left1 = null;
        }

        if (m_gui_Left2 != null)
        {
            m_gui_Left2.release();
            m_gui_Left2 = null;
        }

        if (m_gui_LeftEN != null)
        {
            m_gui_LeftEN.release();
            m_gui_LeftEN = null;
        }

        if (m_gui_DEngine != null)
        {
            m_gui_DEngine.release();
            m_gui_DEngine = null;
        }

        if (m_gui_Right1 != null)
        {
            m_gui_Right1.release();
            m_gui_Right1 = null;
        }

        if (m_gui_result != null)
        {
            m_gui_result.release();
            m_gui_result = null;
        }

        if (m_gui_dialog != null)
        {
            m_gui_dialog.release();
            m_gui_dialog = null;
        }

        if (m_gui_kurumaSel != null)
        {
            m_gui_kurumaSel.release();
            m_gui_kurumaSel = null;
        }
    }



    public void update()
    {
        // Dispatches on m_mode once per call. WAIT_API and RELEASE have no case; coroutines and
        // the owner move on from them.
        switch (m_mode)
        {
        case (int)eMODE.SELECT_BF:      //初期選択
            Update_SELECT_BF();
            break;

        case (int)eMODE.KURUMA:         //自車選択
            Update_KURUMA();
            break;

        case (int)eMODE.SELECT_AF:      //選択後
            Update_SELECT_AF();
            break;

        case (int)eMODE.FADE_OUT:       //フェードアウト
            // Waits for a running fade, then creates the result window and fades in. No parts
            // serial is passed to this window, so it shows no stats.
            if (!FadeManager.IsPlay())
            {
                m_gui_result = new CUiGarageCustomDoubleEnResult();
                m_gui_result.initialize();
                FadeManager.FadeIn();
                m_mode = (int)eMODE.FADE_IN;
            }
            break;

        case (int)eMODE.FADE_IN:        //フェードイン
            if (!FadeManager.IsPlay())
            {
                m_mode = (int)eMODE.RESULT;
            }
            break;

        case (int)eMODE.GOUSEI:         //合成演出
            // When the animation ends, the hint text cleared for it returns, and the result window
            // is built on the converted chassis.
            if (m_gui_gousei.is_end())
            {
                CUiGarage.set_system_message("エンジンを2つ搭載できるダブルエンジンの改造ができます。");
                m_gui_gousei.release();
                m_gui_gousei = null;

                m_gui_result = new CUiGarageCustomDoubleEnResult();
                m_gui_result.initialize();
                m_gui_result.set_parts_serial( m_select_syasi );
                m_mode = (int)eMODE.RESULT;
            }
            break;

        case (int)eMODE.RESULT:        //結果画面を閉じる
            Update_RESULT();
            break;

        case (int)eMODE.DIALOG:        //ダイアログ
            // After the dialog closes, button 63 keeps the choice and opens the cost screen
            // without the picker. Button 62 sets the serial to -1 and resumes the picker left
            // alive behind the dialog. Other ids keep the mode at DIALOG.
            if (m_gui_dialog.is_end())
            {
                if (m_gui_dialog.get_press_button() == 63)  //はい。の時
                {
                    m_gui_dialog.release();
                    m_gui_dialog = null;

                    m_gui_kurumaSel.release();
                    m_gui_kurumaSel = null;
                    SetMenu_SELECT_AF();
                }
                else if (m_gui_dialog.get_press_button() == 62) //いいえ。の時
                {
                    m_gui_dialog.release();
                    m_gui_dialog = null;
                    m_select_syasi = -1;
                    m_mode = (int)eMODE.KURUMA;
                }
            }
            break;
        }
    }


    //メニュー生成遷移のみ
    //初期選択画面
    private void Update_SELECT_BF()
    {
        int id = InputManager.GetTouchBtnId();

        // Id 0 means no button; the return check below runs every frame anyway.
        switch (id)
        {
        case 0:
            break;


        //シャシーの選択
        case (int)CUiGarageCustomDoubleR1.eBTN_ID.TOUCH_CHOICE:
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                // Start widgets are freed first, then the picker opens on the last tank in its
                // double-engine type.
                ReleaseMenu_SELECT_BF();
                
                m_gui_kurumaSel = new CUiGarageCustomKurumaSelect();
                m_gui_kurumaSel.set_kuruma( m_tank_number );
                m_gui_kurumaSel.initialize(false);
                m_gui_kurumaSel.set_type_double_engine();
                
                m_mode = (int)eMODE.KURUMA;
            }
            break;
        }

        // Return sets RELEASE with the OK sound; the start widgets stay alive until the owner
        // calls release.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
            m_mode = (int)eMODE.RELEASE;
        }
    }



    //自車選択
    private void Update_KURUMA()
    {
        // The picker is updated every frame in this mode, before the confirm button is checked.
        m_gui_kurumaSel.update();

        int id = InputManager.GetTouchBtnId();

        switch (id)
        {
        case 0:
            break;

        //決定
        case (int)CUiGarageCustomKurumaSelect.eKURUMA_BTN.SET_KURUMA:
            if (InputManager.IsRelease())
            {
                m_select_syasi = m_gui_kurumaSel.get_select_syasi_serial();
                m_tank_number  = m_gui_kurumaSel.get_select_tank_number();

                _ST_ITEM st_item = UserWork.GetParts( m_select_syasi );

                // A CUnitFlag of 1 means the double C unit conversion is already present, so the
                // dialog asks to drop it. Otherwise the picker is freed and the cost screen is
                // built at once.
                if (st_item.CUnitFlag == 1)     //ダブルCユニットに改造済みのとき
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                    m_gui_dialog = new CUiMessageWindow();
                    m_gui_dialog.initialize(0, 1, LAYER.DIALOG);
                    m_gui_dialog.set_text(
                        "このシャシーは、ダブルCユニットに改造済みです。\r\n" +
                        "ダブルCユニットの改造を解除して、\r\n" +
                        "ダブルエンジンの改造に変更しますか？\r\n" +
                        "<color=red>※ダブルCユニットの改造を解除した際の\r\n" +
                        "\u3000Cユニット２は、装備解除されます。</color>");
                    m_mode = (int)eMODE.DIALOG;
                }
                else
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_gui_kurumaSel.release();
                    m_gui_kurumaSel = null;

                    SetMenu_SELECT_AF();
                }
            }
            break;
        }

        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_gui_kurumaSel.release();
            m_gui_kurumaSel = null;
            // With a confirmed serial above 0, return reopens the cost screen; otherwise it
            // rebuilds the start screen.
            if(m_select_syasi>0)
            {
                SetMenu_SELECT_AF();
            }
            else
            {
                InitMenu();
            }
        }
    }



    //選択後
    private void Update_SELECT_AF()
    {
        int id = InputManager.GetTouchBtnId();

        switch (id)
        {
        case 0:
            break;

        //一つ前に戻る
        case (int)CUiGarage.eFOOT_BTN.BACK:
            // BACK and return both rebuild the picker on the same tank and set the serial to -1,
            // so a further return from the picker reaches the start screen.
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                ReleaseMenu_SELECT_AF();

                m_gui_kurumaSel = new CUiGarageCustomKurumaSelect();
                m_gui_kurumaSel.set_kuruma( m_tank_number );
                m_gui_kurumaSel.initialize(false);
                m_gui_kurumaSel.set_type_double_engine();

                m_select_syasi = -1;
                m_mode = (int)eMODE.KURUMA;
            }
            break;
            

        //実行
        case (int)CUiGarageCustomDoubleEnD.eBTN_ID.BTN_RUN:
            // The run id comes from the cost panel's own enum. Slot 2 of the tank decides whether
            // a SetTank request must unequip it before the conversion request. WAIT_API ignores
            // input until a coroutine changes the mode.
            if(InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                valnetor.GDTank tank = new valnetor.GDTank(m_tank_number);
                if (tank.soubi_parts[2].no == 0)                  //装備していない場合
                {
                    GL.StartCoroutine(CustomizeDoubleEngine());
                    m_mode = (int)eMODE.WAIT_API;
                }
                else                                        //装備中の場合 (確認画面をスキップするので、ここで装備解除をしておく)
                {
                    GL.StartCoroutine(ReleaseEngineAndCustomize());
                    m_mode = (int)eMODE.WAIT_API;
                }
            }
            break;
        }

        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

            //自車選択に戻る
            ReleaseMenu_SELECT_AF();
            m_gui_kurumaSel = new CUiGarageCustomKurumaSelect();
            m_gui_kurumaSel.set_kuruma( m_tank_number );
            m_gui_kurumaSel.initialize(false);
            m_gui_kurumaSel.set_type_double_engine();

            m_select_syasi = -1;
            m_mode = (int)eMODE.KURUMA;
        }
    }


    private void Update_RESULT()
    {
        int id = InputManager.GetTouchBtnId();

        switch (id)
        {
        case 0:
            break;

        // OK frees the result and the cost-screen widgets kept since the run, clears the serial,
        // and rebuilds the start screen.
        case (int)CUiGarageCustomDoubleEnResult.eBTN.BTN_OK:    //OKボタンを押すと、UIがリセットされます
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.CLOSE);
                m_gui_result.release();
                m_gui_result = null;
                ReleaseMenu_SELECT_AF();
                m_select_syasi = -1;
                InitMenu();
            }
            break;
        }
    }


    //初期化
    private void InitMenu()
    {
        // The cost panel gets no init_run_enable here, so its run button stays disabled; Right1 is
        // given -1 for no chosen part.
        m_gui_Left1 = new CUiGarageCustomDoubleL1();
        m_gui_Left1.initialize();
        m_gui_Left1.set_double_engine();

        m_gui_Right1 = new CUiGarageCustomDoubleR1();
        m_gui_Right1.initialize(0);
        m_gui_Right1.set_select_parts( -1 );

        m_gui_DEngine = new CUiGarageCustomDoubleEnD();
        m_gui_DEngine.initialize();

        m_mode = (int)eMODE.SELECT_BF;
    }

    /// <summary>
    /// Frees the three widgets InitMenu builds, without null checks.
    /// </summary>
    private void ReleaseMenu_SELECT_BF()
    {
        m_gui_Left1.release();
        m_gui_Left1 = null;

        m_gui_Right1.release();
        m_gui_Right1 = null;

        m_gui_DEngine.release();
        m_gui_DEngine = null;
    }



    //メニュー生成
    private void SetMenu_SELECT_AF()
    {
        // Needs m_tank_number and m_select_syasi already set, since the panels are filled from
        // them.
        m_gui_Left2 = new CUiGarageCustomDoubleL2();
        m_gui_Left2.initialize();
        m_gui_Left2.set_tank_number( m_tank_number );

        m_gui_LeftEN = new CUiGarageCustomDoubleLEn();
        m_gui_LeftEN.initialize();
        m_gui_LeftEN.set_parts_serial( m_select_syasi );

        m_gui_Right1 = new CUiGarageCustomDoubleR1();
        m_gui_Right1.initialize(0);
        m_gui_Right1.set_select_parts( m_select_syasi );

        m_gui_DEngine = new CUiGarageCustomDoubleEnD();
        m_gui_DEngine.initialize();
        // Run needs at least 50000 gold and at least 5 of item 14. For example, 60000 gold with 4
        // items leaves it disabled. The panel applies the stored flag when it creates or starts.
        if (UserWork.Gold>=50000 && UserWork.GetItemNum(14) >= 5)     //お金とアイテムが不足していない場合
        {
            m_gui_DEngine.init_run_enable(true);
        }

        m_mode = (int)eMODE.SELECT_AF;
    }

    /// <summary>
    /// Frees the four cost-screen widgets, without null checks.
    /// </summary>
    private void ReleaseMenu_SELECT_AF()
    {
        m_gui_Left2.release();
        m_gui_Left2 = null;

        m_gui_LeftEN.release();
        m_gui_LeftEN = null;

        m_gui_Right1.release();
        m_gui_Right1 = null;

        m_gui_DEngine.release();
        m_gui_DEngine = null;
    }


    public bool is_end()
    {
        // True only after return on the start screen has set RELEASE.
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }




    //API
    //装備を解除して改造
    private IEnumerator ReleaseEngineAndCustomize()
    {
        // Clears slot 2 in the tank data from UserWork and sends the whole tank with SetTank. The
        // conversion is requested only after this succeeds.
        _STANK Tank   = UserWork.GetTank(m_tank_number);
        Tank.soubi[2] = 0;

        AGAPI.Context_ArrayT<AGSetFrame> con = AGAPI.SetTank(m_tank_number, Tank);
        yield return GL.StartCoroutine(con.WaitForAPI());

        // On failure (WaitForAPI has shown the server's message) the cost screen takes input again.
        if( con.result != AGAPI.APIResult.Success )
        {
            m_mode = (int)eMODE.SELECT_AF;
        }
        else
        {
            // Chains the conversion request while the mode stays WAIT_API.
            GL.StartCoroutine(CustomizeDoubleEngine());
            m_mode = (int)eMODE.WAIT_API;
        }
    }

    //改造
    private IEnumerator CustomizeDoubleEngine()
    {
        // The animation's texture and rarity come from the chassis in slot 0 of the tank and are
        // read before the request.
        int syasi_serial   = UserWork.GetTank(m_tank_number).soubi[0];
        string tex = UT.GetSyasiPath(UserWork.GetParts(syasi_serial).no);
        int    rare   = UserWork.GetParts(syasi_serial).Rare;


        AGAPI.Context<AGCustomizeResult> con = AGAPI.Custom.DoubleEngine(m_select_syasi);
        yield return GL.StartCoroutine(con.WaitForAPI());

        // On failure input returns to the cost screen. On success the hint line is cleared and
        // GOUSEI waits for the animation, which, unlike the C unit screen, starts without a sound
        // effect here.
        if (con.result != AGAPI.APIResult.Success)
        {
            m_mode = (int)eMODE.SELECT_AF;
        }
        else
        {
            CUiGarage.reset_system_message();
            m_gui_gousei = new CUiCharaGouseiTypeB();
            m_gui_gousei.initialize(1);
            m_gui_gousei.set_main_texture(tex, rare);
            m_gui_gousei.set_kekka_mozi( "ダブルエンジンの改造が完了しました。" );
            m_mode = (int)eMODE.GOUSEI;
        }
    }
}
