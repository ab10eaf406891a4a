/*
 * Runs the garage screen that turns a chassis into a double C unit chassis, as a mode machine that
 * update() advances once per call. The flow goes from a start screen (SELECT_BF) to a vehicle
 * picker (KURUMA). If the chassis already has the double engine conversion, a confirm dialog comes
 * next. Then come a cost screen (SELECT_AF), server requests run in coroutines (WAIT_API), a
 * synthesis animation (GOUSEI) and a result window (RESULT), after which the start screen is
 * rebuilt. Each step frees the widgets of the step it leaves and builds its own, while
 * m_select_syasi and m_tank_number carry the choice between steps. The owner calls initialize,
 * then update until is_end is true, then release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CUiGarageCustomDoubleCu
{
    /// <summary>
    /// Widget fields are filled and cleared in groups. The start screen uses Left1, Right1 and
    /// DCUnit. The cost screen uses Left2, LeftCU, Right1 and DCUnit. The picker uses kurumaSel,
    /// and gousei, result and dialog live only during their own modes.
    /// </summary>
    private CUiGarageCustomDoubleL1       m_gui_Left1   = null;
    private CUiGarageCustomDoubleL2       m_gui_Left2   = null;
    private CUiGarageCustomDoubleLCU      m_gui_LeftCU  = null;
    private CUiGarageCustomDoubleR1       m_gui_Right1  = null;
    private CUiGarageCustomDoubleCuD      m_gui_DCUnit  = null;
    private CUiGarageCustomKurumaSelect   m_gui_kurumaSel = null;
    private CUiCharaGouseiTypeB           m_gui_gousei  = null;
    private CUiGarageCustomDoubleCuResult m_gui_result  = null;
    private CUiMessageWindow              m_gui_dialog  = null;

    /// <summary>
    /// Stays 0 until a vehicle is confirmed; Update_KURUMA reads any value above 0 as "a chassis
    /// was already chosen" and returns to the cost screen instead of the start screen. The
    /// cost-screen back paths, a "no" in the dialog and a finished conversion clear it.
    /// </summary>
    private int m_select_syasi = 0;   //Cユニットを搭載するシャシーのシリアル
    /// <summary>
    /// Tank number of the last confirmed vehicle. The picker is reopened on it, and the cost
    /// screen, the equipment check and both server requests use it.
    /// </summary>
    private int m_tank_number  = 0;
    /// <summary>
    /// Holds an eMODE value as an int; update() compares it against casts of the enum.
    /// </summary>
    private int m_mode = 0;

    /// <summary>
    /// Touch button ids compared with InputManager.GetTouchBtnId(): the run button on the cost
    /// screen and the OK button on the result window.
    /// </summary>
    private const int BTN_RUN       = 467;  //実行ボタン
    private const int BTN_RESULT_OK = 449;  //結果画面のOKボタン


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
        /// <summary>
        /// No case in update() handles WAIT_API, so the screen sits idle here until a coroutine
        /// moves it on; if a server call fails, the coroutine moves it back to SELECT_AF.
        /// </summary>
        WAIT_API,
        RELEASE,
    };


    /// <summary>
    /// InitMenu builds the start screen and sets the mode to SELECT_BF; the hint line is then
    /// filled with this screen's text.
    /// </summary>
    public void initialize()
    {
        InitMenu();

        CUiGarage.set_system_message("Cユニットを2つ搭載できるダブルCユニットの改造ができます。");
    }



    /// <summary>
    /// Each widget is released only if present, so release can be called from any mode. The fields
    /// are set to null, so a second call does nothing.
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

        if (m_gui_LeftCU != null)
        {
            m_gui_LeftCU.release();
            m_gui_LeftCU = null;
        }

        if (m_gui_Right1 != null)
        {
            m_gui_Right1.release();
            m_gui_Right1 = null;
        }

        if (m_gui_DCUnit != null)
        {
            m_gui_DCUnit.release();
            m_gui_DCUnit = null;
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
        // Dispatches on m_mode once per call. WAIT_API and RELEASE have no case and do nothing
        // here; the coroutines and the owner move on from them.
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
            // Waits for a running fade to end, then creates the result window and fades back in.
            // The window made here gets no parts serial, so set_status is never called for it.
            if (!FadeManager.IsPlay())
            {
                m_gui_result = new CUiGarageCustomDoubleCuResult();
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
            // Once the animation reports its end, the hint text cleared for it is put back, and
            // the result window is built for the converted chassis serial.
            if (m_gui_gousei.is_end())
            {
                CUiGarage.set_system_message("Cユニットを2つ搭載できるダブルCユニットの改造ができます。");
                m_gui_gousei.release();
                m_gui_gousei = null;

                m_gui_result = new CUiGarageCustomDoubleCuResult();
                m_gui_result.initialize();
                m_gui_result.set_parts_serial( m_select_syasi );
                m_mode = (int)eMODE.RESULT;
            }
            break;

        case (int)eMODE.RESULT:        //結果画面を閉じる
            Update_RESULT();
            break;

        case (int)eMODE.DIALOG:        //ダイアログ
            // Waits for the dialog to close. Button 63 keeps the chosen chassis and tank, drops
            // the picker and builds the cost screen. Button 62 sets the serial to -1 and returns
            // to the picker, which stayed alive behind the dialog. Any other id leaves the mode at
            // DIALOG.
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

        // Id 0 is treated as no button; the return check below still runs on every frame.
        switch (id)
        {
        case 0:
            break;


        //シャシーの選択
        case (int)CUiGarageCustomDoubleR1.eBTN_ID.TOUCH_CHOICE:
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                // The start widgets are freed before the picker is built. The picker opens on the
                // last tank number and is switched to its double-unit type after initialize.
                ReleaseMenu_SELECT_BF();

                m_gui_kurumaSel = new CUiGarageCustomKurumaSelect();
                m_gui_kurumaSel.set_kuruma( m_tank_number );
                m_gui_kurumaSel.initialize(false);
                m_gui_kurumaSel.set_type_double_unit();

                m_mode = (int)eMODE.KURUMA;
            }
            break;
        }

        // Return only sets RELEASE so is_end turns true; the start widgets stay alive until the
        // owner calls release.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
        }
    }



    //自車選択
    private void Update_KURUMA()
    {
        // The picker gets its update every frame in this mode, before this class looks for the
        // confirm button.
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

                // An EngineFlag of 1 means the chassis already has the double engine conversion,
                // so the player must agree to drop it through the dialog. Otherwise the picker is
                // freed and the cost screen is built at once.
                if (st_item.EngineFlag==1)   //ダブルエンジンに改造済みのとき
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                    m_gui_dialog = new CUiMessageWindow();
                    m_gui_dialog.initialize(0, 1, LAYER.DIALOG);
                    m_gui_dialog.set_text(
                        "このシャシーは、ダブルエンジンに改造済みです。\r\n" +
                        "ダブルエンジンの改造を解除して、\r\n" +
                        "ダブルCユニットの改造に変更しますか？\r\n" +
                        "<color=red>※ダブルエンジンの改造を解除した際の\r\n" +
                        "\u3000エンジン２は、装備解除されます。</color>");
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
            // After a confirmed vehicle (serial above 0), return goes to that vehicle's cost
            // screen. With 0 or -1 it goes back to the start screen.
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

        // Both ways back from the cost screen rebuild the picker on the same tank. BACK clears the
        // serial to 0 and return sets it to -1; either value makes a later return from the picker
        // go to the start screen.
        switch (id)
        {
        case 0:
            break;

        //一つ前に戻る
        case (int)CUiGarage.eFOOT_BTN.BACK:
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                ReleaseMenu_SELECT_AF();

                m_gui_kurumaSel = new CUiGarageCustomKurumaSelect();
                m_gui_kurumaSel.set_kuruma( m_tank_number );
                m_gui_kurumaSel.initialize(false);
                m_gui_kurumaSel.set_type_double_unit();

                m_select_syasi = 0;
                m_mode = (int)eMODE.KURUMA;
            }
            break;


        //実行
        case BTN_RUN:
            if (InputManager.IsRelease())
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                valnetor.GDTank tank = new valnetor.GDTank(m_tank_number);
                // Slot 4 of the tank's equipment decides the path. If it is empty, the conversion
                // request runs alone; if not, a SetTank request first unequips it. The cost-screen
                // widgets stay up through both requests.
                if (tank.soubi_parts[4].no == 0)              //装備していない場合
                {
                    GL.StartCoroutine(CustomizeDoubleCUnit());
                    // WAIT_API blocks all input until the coroutine moves the mode to GOUSEI, or
                    // back to SELECT_AF on failure.
                    m_mode = (int)eMODE.WAIT_API;
                }
                else                                    //装備中の場合 (確認画面をスキップするので、ここで装備解除をしておく)
                {
                    GL.StartCoroutine(ReleaseCUnitAndCustomize());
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
            m_gui_kurumaSel.set_type_double_unit();

            m_select_syasi = -1;
            m_mode = (int)eMODE.KURUMA;
        }
    }


    private void Update_RESULT()
    {
        // OK frees the result window and the cost-screen widgets, which have stayed alive since
        // the run. It then clears the chassis choice and rebuilds the start screen.
        int id = InputManager.GetTouchBtnId();

        switch (id)
        {
        case 0:
            break;

        case BTN_RESULT_OK:    //OKボタンを押すと、UIがリセットされます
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
        // The cost panel is built without init_run_enable, so its run button stays disabled here.
        // Right1 gets -1, meaning no chosen part.
        m_gui_Left1 = new CUiGarageCustomDoubleL1();
        m_gui_Left1.initialize();
        m_gui_Left1.set_double_cunit();

        m_gui_Right1 = new CUiGarageCustomDoubleR1();
        m_gui_Right1.initialize(1);
        m_gui_Right1.set_select_parts( -1 );

        m_gui_DCUnit = new CUiGarageCustomDoubleCuD();
        m_gui_DCUnit.initialize();

        m_mode = (int)eMODE.SELECT_BF;
    }

    /// <summary>
    /// Frees exactly the three widgets InitMenu builds, without null checks, so it may only run
    /// while they exist.
    /// </summary>
    private void ReleaseMenu_SELECT_BF()
    {
        m_gui_Left1.release();
        m_gui_Left1 = null;

        m_gui_Right1.release();
        m_gui_Right1 = null;

        m_gui_DCUnit.release();
        m_gui_DCUnit = null;
    }



    //メニュー生成
    private void SetMenu_SELECT_AF()
    {
        // Builds the cost screen for m_tank_number and m_select_syasi, so both must be set before
        // the call.
        m_gui_Left2 = new CUiGarageCustomDoubleL2();
        m_gui_Left2.initialize();
        m_gui_Left2.set_tank_number( m_tank_number );

        m_gui_LeftCU = new CUiGarageCustomDoubleLCU();
        m_gui_LeftCU.initialize();
        m_gui_LeftCU.set_parts_serial( m_select_syasi );

        m_gui_Right1 = new CUiGarageCustomDoubleR1();
        m_gui_Right1.initialize(1);
        m_gui_Right1.set_select_parts( m_select_syasi );

        m_gui_DCUnit = new CUiGarageCustomDoubleCuD();
        m_gui_DCUnit.initialize();
        // Run is enabled only with at least 50000 gold and at least 5 of item 14. For example,
        // 49999 gold with 5 items leaves it disabled. The flag is stored, and the panel applies it
        // in its create or start_in_after.
        if (UserWork.Gold>=50000 && UserWork.GetItemNum(14) >= 5)     //お金とアイテムが不足していない場合
        {
            m_gui_DCUnit.init_run_enable(true);
        }

        m_mode = (int)eMODE.SELECT_AF;
    }

    /// <summary>
    /// Frees the four widgets SetMenu_SELECT_AF builds, without null checks.
    /// </summary>
    private void ReleaseMenu_SELECT_AF()
    {
        m_gui_Left2.release();
        m_gui_Left2 = null;

        m_gui_LeftCU.release();
        m_gui_LeftCU = null;

        m_gui_Right1.release();
        m_gui_Right1 = null;

        m_gui_DCUnit.release();
        m_gui_DCUnit = null;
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
    private IEnumerator ReleaseCUnitAndCustomize()
    {
        // Clears slot 4 in the tank data taken from UserWork and sends the whole tank with
        // SetTank. The conversion request follows only if this one succeeds.
        _STANK Tank   = UserWork.GetTank(m_tank_number);
        Tank.soubi[4] = 0;

        AGAPI.Context_ArrayT<AGSetFrame> con = AGAPI.SetTank(m_tank_number, Tank);
        yield return GL.StartCoroutine(con.WaitForAPI());

        // On failure (WaitForAPI has shown the server's message) the cost screen takes input again.
        if( con.result != AGAPI.APIResult.Success )
        {
            m_mode = (int)eMODE.SELECT_AF;
        }
        else
        {
            // Chains the conversion request; the mode stays WAIT_API, so input remains blocked
            // until it ends.
            GL.StartCoroutine(CustomizeDoubleCUnit());
            m_mode = (int)eMODE.WAIT_API;
        }
    }

    //改造
    private IEnumerator CustomizeDoubleCUnit()
    {
        // Texture and rarity come from the chassis in slot 0 of the tank. They are read before the
        // request and feed the synthesis animation.
        int syasi_serial   = UserWork.GetTank(m_tank_number).soubi[0];
        string tex = UT.GetSyasiPath(UserWork.GetParts(syasi_serial).no);
        int    rare   = UserWork.GetParts(syasi_serial).Rare;

        AGAPI.Context<AGCustomizeResult> con = AGAPI.Custom.DoubleCUnit(m_select_syasi);
        yield return GL.StartCoroutine(con.WaitForAPI());

        // On failure the cost screen takes input again with the same chassis. On success the hint
        // line is cleared, the animation is built, and GOUSEI in update() waits for it to end.
        if (con.result != AGAPI.APIResult.Success)
        {
            m_mode = (int)eMODE.SELECT_AF;
        }
        else
        {
            CUiGarage.reset_system_message();
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.DOUBLE_C_ZIKKOU);
            m_gui_gousei = new CUiCharaGouseiTypeB();
            m_gui_gousei.initialize(1);
            m_gui_gousei.set_main_texture(tex, rare);
            m_gui_gousei.set_kekka_mozi("ダブルCユニットの改造が完了しました。");
            m_mode = (int)eMODE.GOUSEI;
        }
    }
}
