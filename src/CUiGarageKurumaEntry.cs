/*
 * Runs the new-vehicle registration screen as a per-frame state machine: update dispatches on
 * old_update_no to a handler for the top screen, each parts-selection step, the equipment review,
 * the auto-equip result, the dialogs, the sorter and loading. Chosen part serials build up in
 * m_st_tank.soubi (0 chassis, 1–2 C units, 3–4 engines, 5–9 weapons), and
 * UserWork.CreatePreviewTank is called with it and m_garage_no so the widgets, the review and
 * SendTank can read the tank back by slot number. Screen changes go through SelectModeChange,
 * which releases the outgoing mode's widgets and builds the incoming ones, while dialogs and the
 * sorter only swap old_update_no and keep modeNo to return to. initialize must run first; once
 * SendTank succeeds or the user backs out of the top screen, is_end turns true and release frees
 * the remaining widgets and unused chassis models.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//***********************************************************************//
//*CLASS CUiGarageKurumaEntry
//*目的 クルマを新規に登録する処理
//***********************************************************************//
public class CUiGarageKurumaEntry
{
	// 下部情報部分
    CUiGarageKurumaEntryL1 m_cKurumaL1;   // クルマ情報(シャシー、Cユニット、エンジン)部
    CUiGarageKurumaEntryR1 m_cKurumaR1;   // ボタン(登録、おまかせ、装備確認)部
    CUiGarageKurumaEntryD1 m_cKurumaD1;   // ボタン(<<)部分
    CUiGarageKurumaEquipL m_cKurumaEquipL;  //車のステータスの情報を表示
    CUiGarageKurumaEquipR2 m_cKurumaEquipR2;//兵装をプレビュー表示
    CUiGarageKurumaEquipD m_cKurumaEquipD;  //「倉庫」ボタン
    CUiGarageKurumaEquipR1 m_cKurumaEquipR1; //組み込まれてる兵装を表示
    CUiGarageKurumaEntryR2 m_cKurumaEntryR2; //兵装をリスト表示
    CUiGarageKurumaEquipInfo m_cKurumaEquipInfo; //パーツの情報ボタン

    /// <summary>
    /// The one dialog in use. Handlers create it when they switch into a DIALOG mode or show the
    /// AUTO_EQUIP weight warning, and release and null it once the user answers.
    /// </summary>
    CUiMessageWindow m_cMessage;
    /// <summary>
    /// Set by SelectModeChange before release and init run. In the selection and review modes, true
    /// rebuilds the shared left, bottom and info widgets; false keeps them and swaps only the
    /// right-hand list.
    /// </summary>
    bool bViewerMode; //画面部品を作り直すか否か
    /// <summary>
    /// Set true by EquipCheck and back to false by ResetMechaData and by re-picking the chassis
    /// from the review. While it is true, the return button on any selection screen goes back to
    /// the review instead of the previous slot.
    /// </summary>
    bool bP2EquipMode; //組み込まれてる兵装から選択して装着
    /// <summary>
    /// True from StartKeyboard until UpdateKeyboard hands back text, so update_dialog_01_01 polls
    /// the keyboard instead of the dialog in the meantime.
    /// </summary>
    bool m_IME;     //テキスト入力中か否か

    int m_garage_no;    //車庫番号
    /// <summary>
    /// Working copy of the picks. A 0 in a slot means empty to the is_not_register_* checks; -1 is
    /// written to soubi[0] when a pre-equipped chassis is declined.
    /// </summary>
    _STANK m_st_tank;   //クルマの装備データ一式
    /// <summary>
    /// Created together with the switch to SORT and released by update_sort when the sorter reports
    /// its end.
    /// </summary>
    CUiGarageSort m_cSort;
    /// <summary>
    /// Mode to resume after a dialog, the sorter or a failed SendTank. Those modes change
    /// old_update_no directly instead of calling SelectModeChange, so the widgets of the mode
    /// stored here are still alive when it resumes.
    /// </summary>
    int modeNo;
    /// <summary>
    /// Current eMODE as an int. update reads it every frame, and select_mode_release reads it to
    /// know which widgets to free.
    /// </summary>
    int old_update_no;

    /// <summary>
    /// Last list row whose details were shown, or -1 for none. The review and auto-equip screens
    /// compare against it so the info panel is refreshed only when the row changes. It is reset on
    /// every SelectModeChange and after each pick.
    /// </summary>
    int m_touched_select_no = -1;

    //モード
    enum eMODE
    {
        /// <summary>
        /// Stored as int in old_update_no and modeNo. SELECT_SHASI through SELECT_WEAPON_05 are
        /// declared in slot order, so each selection mode's value is its soubi index plus one; the
        /// +2 and previous-slot arithmetic in the handlers depends on this order.
        /// </summary>
        TOP, //トップ画面
        SELECT_SHASI, //シャシーを選択
        SELECT_CUNIT_01,//Cユニット１
        SELECT_CUNIT_02,//Cユニット２
        SELECT_ENGINE_01,//エンジン１
        SELECT_ENGINE_02,//エンジン２
        SELECT_WEAPON_01,//兵装１
        SELECT_WEAPON_02,//兵装２
        SELECT_WEAPON_03,//兵装３
        SELECT_WEAPON_04,//兵装４
        SELECT_WEAPON_05,//兵装５
        EQUIP_CHECK, //装備確認
        DIALOG_01, //名前入力ダイアログ
        DIALOG_02, //装備できるパーツがないダイアログ
        DIALOG_03, //登録中止確認ダイアログ
        DIALOG_04, //選択できない項目ダイアログ
        DIALOG_05, //装備済みシャシー確認ダイアログ
        AUTO_EQUIP, //おまかせ装備トップ
        AUTO_EQUIP2, //おまかせ装備確認
        OMAKASE_API,
        SORT, //編成ソート画面
        WAIT_LOAD,
        WAIT_API,
        RELEASE //脱出
    }

    //初期化
    public void initialize(int nouse = 0)
    {
        // Example: initialize(3) gives slot 203, SendTank sends 3 to the API, and the name dialog
        // titles the vehicle as number 4.
        m_garage_no = 200 + nouse; //200スタートに修正済み
        m_st_tank = new _STANK();
        bViewerMode = true;
        bP2EquipMode = false;
        m_IME = false;
        // Loads the model of every owned chassis up front. ReleaseSyasiModel in release undoes
        // this for models no registered tank uses.
        LoadSyasiModel();
        // 21 is the position of WAIT_LOAD in eMODE. ResetMechaData on the next line sets TOP over
        // it and builds the top-screen widgets.
        old_update_no = 21;
        ResetMechaData();
        CUiGarage.set_system_message("クルマを新規に登録する場合は、『シャシー選択』と『おまかせ装備』の２種類の方法から登録することができます。");
    }

    //終了処理
    public void release()
    {
        // Chassis models still used by a registered tank stay loaded; see is_unused_model.
        ReleaseSyasiModel();
        // Each widget is released only if non-null, because mode changes null the widgets they
        // free and only the current mode's set is still held.
        if (m_cKurumaL1 != null)
        {
            m_cKurumaL1.release();
            m_cKurumaL1 = null;
        }
        if (m_cKurumaR1 != null)
        {
            m_cKurumaR1.release();
            m_cKurumaR1 = null;
        }
        if (m_cKurumaD1 != null)
        {
            m_cKurumaD1.release();
            m_cKurumaD1 = null;
        }
        if (m_cKurumaEquipL != null)
        {
            m_cKurumaEquipL.release();
            m_cKurumaEquipL = null;
        }
        if (m_cKurumaEquipR2 != null)
        {
            m_cKurumaEquipR2.release();
            m_cKurumaEquipR2 = null;
        }
        if (m_cKurumaEquipD != null)
        {
            m_cKurumaEquipD.release();
            m_cKurumaEquipD = null;
        }
        if (m_cKurumaEquipR1 != null)
        {
            m_cKurumaEquipR1.release();
            m_cKurumaEquipR1 = null;
        }
        if (m_cKurumaEntryR2 != null)
        {
            m_cKurumaEntryR2.release();
            m_cKurumaEntryR2 = null;
        }
        if (m_cKurumaEquipInfo != null)
        {
            m_cKurumaEquipInfo.release();
            m_cKurumaEquipInfo = null;
        }
        if (m_cSort != null)
        {
            m_cSort.release();
            m_cSort = null;
        }
    }

    //更新処理
    public void update()
    {
        // Modes with no branch here (OMAKASE_API, WAIT_API, RELEASE) do nothing per frame. During
        // WAIT_API the SendTank coroutine sets the next mode itself.
        switch (old_update_no)
        {
            case (int)eMODE.TOP: update_00_top(); break;
            case (int)eMODE.SELECT_SHASI: update_select_shasi_and_endevor(); break;
            // The argument is the soubi index that the screen fills, which is the mode value minus
            // one; for example, SELECT_CUNIT_02 (3) passes 2.
            case (int)eMODE.SELECT_CUNIT_01: update_select_1or2_ca_endeavor(1); break;
            case (int)eMODE.SELECT_CUNIT_02: update_select_1or2_ca_endeavor(2); break;
            case (int)eMODE.SELECT_ENGINE_01: update_select_3or4_wn(3); break;
            case (int)eMODE.SELECT_ENGINE_02: update_select_3or4_wn(4); break;
            case (int)eMODE.SELECT_WEAPON_01: update_select_5or6_wn(5); break;
            case (int)eMODE.SELECT_WEAPON_02: update_select_5or6_wn(6); break;
            case (int)eMODE.SELECT_WEAPON_03: update_select_5or6_wn(7); break;
            case (int)eMODE.SELECT_WEAPON_04: update_select_5or6_wn(8); break;
            // The fifth weapon has its own handler because a pick there goes straight to the
            // review instead of to a following slot.
            case (int)eMODE.SELECT_WEAPON_05: update_select_10_wn(); break;
            case (int)eMODE.EQUIP_CHECK: update_equip_check(); break;
            case (int)eMODE.DIALOG_01: update_dialog_01_01(); break;
            case (int)eMODE.DIALOG_02: update_dialog_02(); break;
            case (int)eMODE.DIALOG_03: update_dialog_03(); break;
            case (int)eMODE.DIALOG_04: update_dialog_04(); break;
            case (int)eMODE.DIALOG_05: update_dialog_05(); break;
            case (int)eMODE.AUTO_EQUIP:
                {
                    // The auto-equip result is checked for overload on every frame spent in
                    // AUTO_EQUIP. When it is not overweight, the mode moves to AUTO_EQUIP2 in the
                    // same frame and keeps its widgets, because both modes share one release
                    // branch.
                    if (new valnetor.GDTank(m_garage_no).IsWeightOver())
                    {
                        // The warning is created on the first overweight frame and polled on later
                        // frames until it is answered.
                        if (m_cMessage == null)
                        {
                            m_cMessage = new CUiMessageWindow();
                            m_cMessage.initialize(0, 1, LAYER.DIALOG);
                            m_cMessage.set_text("この装備では自走不能になります。\r\nこのクルマは出撃不可能になりますが\r\nよろしいですか？");
                        }
                        else if (m_cMessage.is_end())
                        {
                            int press_no = m_cMessage.get_press_button();
                            m_cMessage.release();
                            m_cMessage = null;
                            // Accepting keeps the heavy loadout and continues in AUTO_EQUIP2. Any
                            // other answer returns to TOP, which frees the auto-equip widgets and
                            // resets the tank through ResetMechaData.
                            if (press_no == (int)BTN_ID.GENE03)
                            {
                                old_update_no = (int)eMODE.AUTO_EQUIP2;
                                update_auto_equip_01_01();
                            }
                            else
                            {
                                SelectModeChange((int)eMODE.TOP, true);
                            }
                        }
                    }
                    else
                    {
                        old_update_no = (int)eMODE.AUTO_EQUIP2;
                        update_auto_equip_01_01();
                    }
                }
                break;
            case (int)eMODE.AUTO_EQUIP2: update_auto_equip_01_01(); break;
            case (int)eMODE.SORT: update_sort(); break;
            case (int)eMODE.WAIT_LOAD: update_wait_load(); break;
        }
    }

    //登録処理が終わったか
    public bool is_end()
    {
        // True after a successful SendTank or after the return button on the top screen.
        return old_update_no == (int)eMODE.RELEASE;
    }

    //トップ画面
    void update_00_top()
    {
        // The button under the touch is read every frame, but each case acts only on the release.
        int touchNo = InputManager.GetTouchBtnId(false);
        switch (touchNo)
        {
            case (int)CIT_ID.CIT_FUKURO256: //シャシー選択へ
                if (InputManager.IsRelease(true) == true)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    SelectModeChange((int)eMODE.SELECT_SHASI, true);
                }
                break;
            case (int)CIT_ID.CIT_OIDE256: //自動装備開始
                if (InputManager.IsRelease(true) == true)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The checks below test chassis, then engine, then C unit, so only the first
                    // missing category is reported, even if several are missing.
                    _STANK kurumaData = UserWork.OmakaseTank(-1);
                    string message = null;
                    if (kurumaData.soubi[0] == 0) {
                        message = "装備できるシャシーがありませんでした";
                    } else if (kurumaData.soubi[3] == 0) {
                        message = "装備できるエンジンがありませんでした";
                    } else if (kurumaData.soubi[1] == 0) {
                        message = "装備できるCユニットがありませんでした";
                    }
                    if (message != null) {
                        m_cMessage = new CUiMessageWindow();
                        m_cMessage.initialize(2, 1, LAYER.DIALOG);
                        m_cMessage.set_text(message);
                        // modeNo is TOP here, so closing the notice in update_dialog_02 drops back
                        // to the top screen with its widgets still in place.
                        modeNo = old_update_no;
                        old_update_no = (int)eMODE.DIALOG_02;
                    } else {
                        _ST_ITEM syasiItem = UserWork.GetParts(kurumaData.soubi[0]);
                        // The default name is the chassis item's name cut to its first 8
                        // characters; for example, a 10-character name keeps characters 0–7.
                        kurumaData.name = (new GDCItemData((int)syasiItem.no)).Name();
                        if (8 < kurumaData.name.Length) {
                            kurumaData.name = kurumaData.name.Substring(0, 8);
                        }
                        // The generated loadout goes to slot m_garage_no, which AUTO_EQUIP reads
                        // for the weight check.
                        UserWork.CreatePreviewTank(kurumaData, m_garage_no);
                        SelectModeChange((int)eMODE.AUTO_EQUIP, true);
                    }
                }
                break;
        }
        // Backing out ends the flow with the top widgets still allocated; release frees them.
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            old_update_no = (int)eMODE.RELEASE;
        }
    }

    //シャシーを選択
    void update_select_shasi_and_endevor()
    {
        // ２重登録防止
        // 画面遷移が終わるまで処理しない
        if (m_cKurumaEquipR2.is_anim_end()) {
            // Once the list animation has ended, the status and info panels follow the highlighted
            // row on every frame.
            int m_list_no = m_cKurumaEquipR2.get_select_id();
            if (m_list_no >= 0)
            {
                int serial = m_cKurumaEquipR2.get_select_serial_id();
                m_cKurumaEquipL.set_parts(serial);
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
            }
        }

        // 装備ボタンを押したかどうか
        if (m_cKurumaEquipR2.get_scroll_press_button() >= 1000)
        {
            // Scroll buttons report 1000 plus the row index, so a press value of 1004 selects the
            // serial of row 4.
            int serial = m_cKurumaEquipR2.get_select_serial_id(m_cKurumaEquipR2.get_scroll_press_button() - 1000);
            // A rejected serial (negative, or reported by QueryPartsEqip) only plays the NG sound
            // and leaves the tank unchanged.
            if (is_not_register_equip(serial))
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                //装備データを適切に格納
                m_st_tank.soubi[0] = serial;
                _ST_ITEM item = UserWork.GetParts(serial);
                GDCItemData data = new GDCItemData((int)item.no);
                // Same 8-character cut as the auto-equip default name.
                m_st_tank.name = data.Name();
                if (8 < m_st_tank.name.Length) {
                    m_st_tank.name = m_st_tank.name.Substring(0, 8);
                }
                m_cKurumaEquipL.set_kuruma_name(m_st_tank.name);

                // リストの前回選択状態をクリア.
                m_touched_select_no = -1;

                // 他に装備品がくっついていたらダイアログを出す
                if (item.IsEquipSyasi())
                {
                    // A chassis that already carries parts skips the step-by-step flow. DIALOG_05
                    // offers to register it as it is, and the return leaves before the fixed
                    // weapons below are copied and before select_next_mode refreshes the preview.
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                    m_cMessage = new CUiMessageWindow();
                    m_cMessage.initialize(0, 1, LAYER.DIALOG);
                    m_cMessage.set_text("選択されたシャシーには、\r\nすでに複数のパーツが装備されています。\r\nこのままクルマを登録する場合は、「これでＯＫ」を、\r\n別のシャシーを選択する場合は「キャンセル」を選択してください。");
                    old_update_no = (int)eMODE.DIALOG_05;
                    return;
                }

                // 兵装をシャシーの装備情報を参考に装備
                int child_count = 1;
                // child_count starts at 1, so the first entry of the child list is skipped. It is
                // shared across holes, so each search resumes after the last match and no child
                // serial is taken twice.
                int[] child_parts = UserWork.GetPartsWithChildSerial(serial);
                GDCTSyasiData fData = new GDCItemData((int)(UserWork.GetParts(serial)).no).GetST_SYASI();
                // A hole with nonzero Kotei names an item number, and the next child with that
                // item number goes into weapon slot 5 + i. Example: Kotei 0, X, X and children
                // [c0, cA, cB], both of item X: hole 0 is skipped, hole 1 takes cA into soubi[6]
                // and leaves child_count at 2, and hole 2 takes cB into soubi[7].
                for (int i = 0; i < fData.Ana.Length; i++)
                {
                    GDCTSyasiAnaData aData = new GDCTSyasiAnaData(fData.Ana[i]);
                    if (aData.Kotei == 0)
                    {
                        continue;
                    }
                    for (; child_count < child_parts.Length; child_count++)
                    {
                        if((UserWork.GetParts(child_parts[child_count])).no == aData.Kotei)
                        {
                            m_st_tank.soubi[(5 + i)] = child_parts[child_count];
                            // The increment inside the body is needed because break skips the
                            // loop's own increment.
                            ++child_count;
                            break;
                        }
                    }
                }

                //次の未装備箇所へ
                select_next_mode((int)eMODE.SELECT_CUNIT_01);
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
        }

        // 決定ボタンを押したかどうか
        if( is_press_decide())
        {
            // Decide jumps to the review with whatever slots are filled so far, keeping the shared
            // widgets.
            SelectModeChange((int)eMODE.EQUIP_CHECK, false);
        }

        // ステータスをソートするボタンを押したかどうか
        if (is_press_sort())
        {
            // SORT changes old_update_no directly, so the list stays alive under the sorter, with
            // touch disabled until update_sort turns it back on. The first argument to the
            // sorter's initialize is 1 here, 2 for C units, 3 for engines and 4 for weapons.
            modeNo = old_update_no;
            old_update_no = (int)eMODE.SORT;
            m_cKurumaEquipR2.set_enable_touch(false);
            m_cSort = new CUiGarageSort();
            m_cSort.initialize(1, LAYER.USER_6);
        }

        if( is_press_info())
        {
            // Opening the info panel disables the left panel's buttons, and the close button
            // handled below re-enables them.
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
        }
        if(is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            // Before the review has been reached, return steps back to the previous screen, which
            // from the chassis list is the top screen.
            if (bP2EquipMode == false)
            {
                SelectModeChange((int)eMODE.TOP, true);
                m_touched_select_no = -1;
            }
            if (bP2EquipMode == true)
            {
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
        }
    }

    //Cユニットを選択
    void update_select_1or2_ca_endeavor(int type)
    {
        if (m_cKurumaEquipR2.is_anim_end()) {
            int m_list_no = m_cKurumaEquipR2.get_select_id();
            if (m_list_no >= 0)
            {
                int serial = m_cKurumaEquipR2.get_select_serial_id();
                m_cKurumaEquipL.set_parts(serial);
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
            }
        }
        if (m_cKurumaEquipR2.get_scroll_press_button() >= 1000)
        {
            int serial = m_cKurumaEquipR2.get_select_serial_id(m_cKurumaEquipR2.get_scroll_press_button() - 1000);
            if (is_not_register_equip(serial))
            {
                // type is the soubi index, so type + 2 is the mode of the following slot. Picking
                // C unit 1 (type 1) starts select_next_mode at 3, SELECT_CUNIT_02, which is
                // skipped if the chassis has no second C unit or it is already filled.
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                //装備データを適切に格納
                m_st_tank.soubi[type] = serial;

                // リストの前回選択状態をクリア.
                m_touched_select_no = -1;

                //次の未装備箇所へ
                select_next_mode(type + 2);
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
        }
        if (is_press_decide())
        {
            SelectModeChange((int)eMODE.EQUIP_CHECK, false);
        }
        if (is_press_sort())
        {
            modeNo = old_update_no;
            old_update_no = (int)eMODE.SORT;
            m_cKurumaEquipR2.set_enable_touch(false);
            m_cSort = new CUiGarageSort();
            m_cSort.initialize(2, LAYER.USER_6);
        }
        if( is_press_info())
        {
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
        }
        if(is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            if (bP2EquipMode == false)
            {
                // select_prev_mode gets this slot's soubi index, which as a mode value is the
                // previous slot. For example, type 2 reopens SELECT_CUNIT_01 (2) after clearing
                // soubi[1], and type 1 lands on the chassis list with a fresh tank.
                select_prev_mode(type);
                m_touched_select_no = -1;
            }
            if (bP2EquipMode == true)
            {
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
        }
    }

    //エンジンを選択
    void update_select_3or4_wn(int type)
    {
        if (m_cKurumaEquipR2.is_anim_end()) {
            int m_list_no = m_cKurumaEquipR2.get_select_id();
            if (m_list_no >= 0)
            {
                m_touched_select_no = m_cKurumaEquipR2.get_select_id();
                int serial = m_cKurumaEquipR2.get_select_serial_id();
                m_cKurumaEquipL.set_parts(serial);
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
            }
        }
        if (m_cKurumaEquipR2.get_scroll_press_button() >= 1000)
        {
            int serial = m_cKurumaEquipR2.get_select_serial_id(m_cKurumaEquipR2.get_scroll_press_button() - 1000);
            if (is_not_register_equip(serial))
            {
                // Picking engine 2 (type 4) continues at mode 6, SELECT_WEAPON_01. Picking engine
                // 1 (type 3) tries engine 2 first, which needs check_wn_A.
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                //装備データを適切に格納
                m_st_tank.soubi[type] = serial;

                // リストの前回選択状態をクリア.
                m_touched_select_no = -1;

                //次の未装備箇所へ
                select_next_mode(type + 2);
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
        }
        if (is_press_decide())
        {
            SelectModeChange((int)eMODE.EQUIP_CHECK, false);
        }
        if (is_press_sort())
        {
            modeNo = old_update_no;
            old_update_no = (int)eMODE.SORT;
            m_cKurumaEquipR2.set_enable_touch(false);
            m_cSort = new CUiGarageSort();
            m_cSort.initialize(3, LAYER.USER_6);
        }
        if( is_press_info())
        {
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
        }
        if(is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            if (bP2EquipMode == false)
            {
                // From engine 1 (type 3), this reopens SELECT_CUNIT_02 only if check_ca_A allows a
                // second C unit; otherwise it reopens SELECT_CUNIT_01.
                select_prev_mode(type);
                m_touched_select_no = -1;
            }
            if (bP2EquipMode == true)
            {
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
        }
    }

    //兵装１～４を選択
    void update_select_5or6_wn(int type)
    {
        if (m_cKurumaEquipR2.is_anim_end()) {
            int m_list_no = m_cKurumaEquipR2.get_select_id();
            if (m_list_no >= 0)
            {
                m_touched_select_no = m_cKurumaEquipR2.get_select_id();
                int serial = m_cKurumaEquipR2.get_select_serial_id();
                m_cKurumaEquipL.set_parts(serial);
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
            }
        }
        if (m_cKurumaEquipR2.get_scroll_press_button() >= 1000)
        {
            int serial = m_cKurumaEquipR2.get_select_serial_id(m_cKurumaEquipR2.get_scroll_press_button() - 1000);
            // A negative serial in the weapon list raises DIALOG_04, and closing it returns to
            // this screen through modeNo.
            if (serial < 0)
            {
                m_cMessage = new CUiMessageWindow();
                m_cMessage.initialize(2, 1, LAYER.DIALOG);
                m_cMessage.set_text("この項目は選択できません。");
                modeNo = old_update_no;
                old_update_no = (int)eMODE.DIALOG_04;
                return;
            }
            if (is_not_register_equip(serial))
            {
                // Picking weapon 4 (type 8) continues at mode 10, SELECT_WEAPON_05.
                // select_next_mode auto-fills or skips any later hole that is not a user choice.
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                //装備データを適切に格納
                m_st_tank.soubi[type] = serial;

                // リストの前回選択状態をクリア.
                m_touched_select_no = -1;

                //次の未装備箇所へ
                select_next_mode(type + 2);
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
        }
        if (is_press_decide())
        {
            SelectModeChange((int)eMODE.EQUIP_CHECK, false);
        }
        if (is_press_sort())
        {
            modeNo = old_update_no;
            old_update_no = (int)eMODE.SORT;
            m_cKurumaEquipR2.set_enable_touch(false);
            m_cSort = new CUiGarageSort();
            m_cSort.initialize(4, LAYER.USER_6);
        }
        if( is_press_info())
        {
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
        }
        if(is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            if (bP2EquipMode == false)
            {
                // From weapon 1 (type 5), this goes to engine 2 if the chassis allows one and
                // otherwise to engine 1. From later weapons, it goes to the nearest earlier hole
                // whose is_check_modify is 1.
                select_prev_mode(type);
                m_touched_select_no = -1;
            }
            if (bP2EquipMode == true)
            {
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
        }
    }

    //兵装５を選択
    void update_select_10_wn()
    {
        if (m_cKurumaEquipR2.is_anim_end()) {
            int m_list_no = m_cKurumaEquipR2.get_select_id();
            if (m_list_no >= 0)
            {
                m_touched_select_no = m_cKurumaEquipR2.get_select_id();
                int serial = m_cKurumaEquipR2.get_select_serial_id();
                m_cKurumaEquipL.set_parts(serial);
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
            }
        }
        if (m_cKurumaEquipR2.get_scroll_press_button() >= 1000)
        {
            int serial = m_cKurumaEquipR2.get_select_serial_id(m_cKurumaEquipR2.get_scroll_press_button() - 1000);
            if (serial < 0)
            {
                m_cMessage = new CUiMessageWindow();
                m_cMessage.initialize(2, 1, LAYER.DIALOG);
                m_cMessage.set_text("この項目は選択できません。");
                modeNo = old_update_no;
                old_update_no = (int)eMODE.DIALOG_04;
                return;
            }
            if (is_not_register_equip(serial))
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                //装備データを適切に格納
                m_st_tank.soubi[9] = serial;

                // リストの前回選択状態をクリア.
                m_touched_select_no = -1;

                // The last weapon slot has no successor, so the pick goes straight to the review
                // and rebuilds the shared widgets.
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
        }
        if (is_press_decide())
        {
            SelectModeChange((int)eMODE.EQUIP_CHECK, false);
        }
        if (is_press_sort())
        {
            modeNo = old_update_no;
            old_update_no = (int)eMODE.SORT;
            m_cKurumaEquipR2.set_enable_touch(false);
            m_cSort = new CUiGarageSort();
            // Weapon 5 uses the same sort argument, 4, as weapons 1–4.
            m_cSort.initialize(4, LAYER.USER_6);
        }
        if( is_press_info())
        {
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
        }
        if(is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            if (bP2EquipMode == false)
            {
                // The previous selectable slot is reopened through select_prev_mode, which clears
                // it first.
                select_prev_mode(9);
                m_touched_select_no = -1;
            }
            if (bP2EquipMode == true)
            {
                SelectModeChange((int)eMODE.EQUIP_CHECK, true);
            }
        }
    }

    //装備確認
    void update_equip_check()
    {
        if (m_cKurumaEquipR1.is_anim_end() == true)
        {
            if (m_cKurumaEquipR1.get_select_id() >= 0)
            {
                // The info panel is refreshed only when the highlighted row changes. Its serial
                // comes from GDTank(m_garage_no) rather than m_st_tank; get_select_parts turns the
                // row into a soubi index.
                if(m_touched_select_no != m_cKurumaEquipR1.get_select_id())
                { 
                    m_touched_select_no = m_cKurumaEquipR1.get_select_id();
                    int m_list_no = m_touched_select_no;
                    int type = m_cKurumaEquipR1.get_select_parts(m_list_no);
                    valnetor.GDTank tank = new valnetor.GDTank(m_garage_no);
                    int serial = tank.gd_tank.soubi[type];
                    m_cKurumaEquipInfo.set_parts_info_serial(serial);
                    m_cKurumaEquipL.set_status_under(serial);
                    m_cKurumaEquipL.set_status_type_equip(type, tank.gd_tank.soubi[0]);
                }

            }
        }

        if (m_cKurumaEquipR1.get_scroll_press_button() >= 1000)
        {

            // The pressed row's soubi index chooses what to redo. 0 restarts from an empty tank,
            // 1–4 clear that slot and reopen its screen, and 5–9 do so only when
            // is_check_modify(index − 5) is 1. Other rows leave the tank unchanged.
            int type = m_cKurumaEquipR1.get_select_parts();
            if (type == 0)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank = new _STANK();
                m_st_tank.name = "未登録";
                UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
                m_cKurumaEquipL.set_kuruma_name(m_st_tank.name);
                // With bP2EquipMode cleared, the new chassis goes through every slot again, and
                // return steps backwards instead of to the review.
                bP2EquipMode = false;
                SelectModeChange((int)eMODE.SELECT_SHASI, false);
            }
            if (type == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[1] = 0; //装備を無にする
                // false keeps the shared widgets. After the new pick, select_next_mode moves to
                // the next still-empty slot or back to the review.
                SelectModeChange((int)eMODE.SELECT_CUNIT_01, false);
            }
            if (type == 2)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[2] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_CUNIT_02, false);
            }
            if (type == 3)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[3] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_ENGINE_01, false);
            }
            if (type == 4)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[4] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_ENGINE_02, false);
            }
            if (type == 5 && is_check_modify(0) == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[5] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_WEAPON_01, false);
            }
            if (type == 6 && is_check_modify(1) == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[6] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_WEAPON_02, false);
            }
            if (type == 7 && is_check_modify(2) == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[7] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_WEAPON_03, false);
            }
            if (type == 8 && is_check_modify(3) == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[8] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_WEAPON_04, false);
            }
            if (type == 9 && is_check_modify(4) == 1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                m_st_tank.soubi[9] = 0; //装備を無にする
                SelectModeChange((int)eMODE.SELECT_WEAPON_05, false);
            }
            // Runs for every press value at or above 1000, whether or not a slot was cleared.
            UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
        }
        if (InputManager.GetTouchBtnId(false) == (int)CIT_ID.CIT_KOUSEI69)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                //クルマの名前を入力
                m_cMessage = new CUiMessageWindow();
                m_cMessage.initialize(8, 1, LAYER.DIALOG);
                // The title numbers the vehicle from 1: slot 200 shows クルマ1 and slot 203 shows
                // クルマ4.
                m_cMessage.set_text(string.Format("クルマ{0}\r\n名前を登録してください。\r\n<color=red>（１～８文字入力できます。）</color>", (m_garage_no % 200) + 1));
                m_cMessage.set_find_text(m_st_tank.name);
                // modeNo = EQUIP_CHECK makes a cancelled name entry or a failed SendTank resume
                // this review with its widgets intact.
                modeNo = (int)eMODE.EQUIP_CHECK;
                old_update_no = (int)eMODE.DIALOG_01;
            }
        }
        if (is_press_info())
        {
            m_cKurumaEquipInfo.info_visible(true);
            m_cKurumaEquipL.set_enable_btn_on(false);
            int m_list_no = m_touched_select_no;
            // The row shown is the last one recorded in m_touched_select_no, read back from
            // GDTank(m_garage_no).
            int type = m_cKurumaEquipR1.get_select_parts(m_list_no);
            valnetor.GDTank tank = new valnetor.GDTank(m_garage_no);
            int serial = tank.gd_tank.soubi[type];
            m_cKurumaEquipInfo.set_parts_info_serial(serial);
        }
        if (is_check_info())
        {
            m_cKurumaEquipInfo.info_visible(false);
            m_cKurumaEquipL.set_enable_btn_on(true);
        }
        if (is_press_kaisetu())
        {
            // 戦車施設情報表示切り替え
            m_cKurumaEquipInfo.kaisetu_viible_switch();
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            // Leaving the review first asks for confirmation through DIALOG_03 instead of
            // discarding the picks at once.
            m_cMessage = new CUiMessageWindow();
            m_cMessage.initialize(0, 1, LAYER.DIALOG);
            m_cMessage.set_text("クルマの登録が完了していません。\r\nこのまま登録を中止し別画面へ移動すると、\r\n選択したパーツなどの情報は全て破棄されます。\r\n登録を続ける場合は「キャンセル」を選択してください。");
            old_update_no = (int)eMODE.DIALOG_03;
        }
    }

    //名前入力
    void update_dialog_01_01()
    {
        // Three phases, one per frame: while the keyboard is open, poll it; when the dialog asks
        // for the keyboard, open it with the dialog's current text; otherwise wait for a button.
        if (m_IME)
        {
            // A non-null result is taken as the finished text. It is written into the dialog and
            // the keyboard is closed.
            string text = InputManager.UpdateKeyboard(14);
            if (text != null)
            {
                m_cMessage.set_find_text(text);
                m_IME = false;
                InputManager.EndKeyboard();
            }
        }
        else
        {
            if (m_cMessage.is_keyboard())
            {
                InputManager.StartKeyboard(m_cMessage.get_find_text(), UnityEngine.TouchScreenKeyboardType.Default);
                m_IME = true;
            }
            else
            {
                if (m_cMessage.is_end())
                {
                    if (m_cMessage.get_press_button() == (int)BTN_ID.ENTRY_OK)
                    {
                        string str = m_cMessage.get_find_text();
                        m_cMessage.release();
                        m_cMessage = null;
                        // SendTank runs as a coroutine and sets the next mode itself. WAIT_API has
                        // no update branch, so nothing else runs while it waits.
                        GL.StartCoroutine(SendTank(str));
                        old_update_no = (int)eMODE.WAIT_API;
                    }
                    else
                    {
                        // Any other button leaves the ended dialog in place, and it is checked
                        // again on the next frame.
                        if (m_cMessage.get_press_button() == (int)BTN_ID.GENE02)
                        {
                            m_cMessage.release();
                            m_cMessage = null;
                            // Cancelling on the pre-equipped-chassis path (modeNo SELECT_SHASI)
                            // drops the chassis with -1, as the DIALOG_05 refusal does, before the
                            // still-open chassis list resumes.
                            if (modeNo == (int)eMODE.SELECT_SHASI)
                            {
                                m_st_tank.soubi[0] = -1;
                            }
                            old_update_no = modeNo;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Any button closes the notice and resumes modeNo, which is TOP for the auto-equip failures.
    /// </summary>
    void update_dialog_02()
    {
        if (m_cMessage.is_end())
        {
            m_cMessage.release();
            m_cMessage = null;
            old_update_no = modeNo;
        }
    }
    void update_dialog_03()
    {
        if (m_cMessage.is_end())
        {
            if (m_cMessage.get_press_button() == (int)BTN_ID.GENE03)
            {
                m_cMessage.release();
                m_cMessage = null;
                // old_update_no is set to EQUIP_CHECK first so that SelectModeChange frees the
                // review's widgets; DIALOG_03 has no branch in select_mode_release.
                old_update_no = (int)eMODE.EQUIP_CHECK;
                SelectModeChange((int)eMODE.TOP, true);
            }
            else
            {
                if (m_cMessage.get_press_button() == (int)BTN_ID.GENE02)
                {
                    m_cMessage.release();
                    m_cMessage = null;
                    old_update_no = (int)eMODE.EQUIP_CHECK;
                }
            }
        }
    }

    /// <summary>
    /// Closes the "cannot select" notice and resumes the weapon screen stored in modeNo.
    /// </summary>
    void update_dialog_04()
    {
        if (m_cMessage.is_end())
        {
            m_cMessage.release();
            m_cMessage = null;
            old_update_no = modeNo;
        }
    }

    void update_dialog_05()
    {
        if (m_cMessage.is_end())
        {
            if (m_cMessage.get_press_button() == (int)BTN_ID.GENE03) //はい
            {
                m_cMessage.release();
                m_cMessage = null;
                // Writes the tank, which holds only the chassis at this point, to the preview slot
                // and opens the name dialog. modeNo SELECT_SHASI sends a cancel back to the
                // chassis list.
                UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
                m_cMessage = new CUiMessageWindow();
                m_cMessage.initialize(8, 1, LAYER.DIALOG);
                m_cMessage.set_text(string.Format("クルマ{0}\r\n名前を登録してください。\r\n<color=red>（１～８文字入力できます。）</color>", (m_garage_no % 200) + 1));
                m_cMessage.set_find_text(m_st_tank.name);
                modeNo = (int)eMODE.SELECT_SHASI;
                old_update_no = (int)eMODE.DIALOG_01;
            }
            else
            {
                if (m_cMessage.get_press_button() == (int)BTN_ID.GENE02) //いいえ
                {
                    m_cMessage.release();
                    m_cMessage = null;
                    // Declining drops the chosen chassis (-1) and resumes the chassis list, whose
                    // widgets were never released.
                    m_st_tank.soubi[0] = -1;
                    old_update_no = (int)eMODE.SELECT_SHASI;
                }
            }
        }
    }

    //おまかせ装備
    void update_auto_equip_01_01()
    {
        // Buttons act on release: name registration, info open, info close and the description
        // toggle. They use the same button ids as the is_press_* helpers, matched here in one
        // switch.
        if (InputManager.IsRelease(true) == true)
        {
            switch (InputManager.GetTouchBtnId(false))
            {
                case (int)CIT_ID.CIT_KOUSEI69:
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_cMessage = new CUiMessageWindow();
                    m_cMessage.initialize(8, 1, LAYER.DIALOG);
                    m_cMessage.set_text(string.Format("クルマ{0}\r\n名前を登録してください。\r\n<color=red>（１～８文字入力できます。）</color>", (m_garage_no % 200) + 1));
                    // The name field starts with the name stored for m_garage_no, which is the
                    // truncated chassis name set on the top screen.
                    m_cMessage.set_find_text((new valnetor.GDTank(m_garage_no)).Name);
                    // modeNo is AUTO_EQUIP, not AUTO_EQUIP2, so cancelling the name dialog runs
                    // the weight check again.
                    modeNo = (int)eMODE.AUTO_EQUIP;
                    old_update_no = (int)eMODE.DIALOG_01;
                    break;
                case (int)CIT_ID.CIT_MERU240:
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_cKurumaEquipInfo.info_visible(true);
                    m_cKurumaEquipL.set_enable_btn_on(false);
                    break;
                case (int)CIT_ID.CIT_MERU321:
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_cKurumaEquipInfo.info_visible(false);
                    m_cKurumaEquipL.set_enable_btn_on(true);
                    break;
                case (int)CIT_ID.CIT_OIDE320:
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_cKurumaEquipInfo.kaisetu_viible_switch();
                    break;
            }
        }

        // List rows map to soubi indices, and details are refreshed only when the row changes,
        // reading the tank stored for m_garage_no.
        int m_list_no = m_cKurumaEntryR2.get_select_id();
        if (m_list_no >= 0)
        {
            if (m_touched_select_no != m_list_no)
            {
                m_touched_select_no = m_list_no;
                int type = m_cKurumaEntryR2.get_select_parts(m_list_no);
                valnetor.GDTank tank = new valnetor.GDTank(m_garage_no);
                int serial = tank.gd_tank.soubi[type];
                m_cKurumaEquipInfo.set_parts_info_serial(serial);
                m_cKurumaEquipL.set_status_under(serial);
                m_cKurumaEquipL.set_status_type_equip(type, tank.gd_tank.soubi[0]);
            }
        }
        if (CUiGarage.is_press_return() == true)
        {
            // サウンド.
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            // Returning to TOP frees the auto-equip widgets and starts a fresh empty tank.
            SelectModeChange((int)eMODE.TOP, true);
        }
    }
    void update_sort()
    {
        // The sorter is updated every frame until it ends. The list is re-sorted only if the user
        // confirmed; in either case touch is restored and the selection mode in modeNo resumes.
        m_cSort.update();
        if (m_cSort.is_end())
        {
            if (m_cSort.is_decided)
            {
                m_cKurumaEquipR2.sort_scroll_list(m_cSort.get_sort_kind(), m_cSort.get_sort_order());
            }
            m_cSort.release();
            m_cSort = null;

            m_cKurumaEquipR2.set_enable_touch(true);
            old_update_no = modeNo;
        }
    }
    void update_wait_load()
    {
        // When CUiManager reports that file loading is finished, ResetMechaData builds the top
        // screen and sets TOP.
        if (CUiManager.is_file_load_end())
        {
            ResetMechaData();
        }
    }

    //装備後、次に装備する箇所を選択
    void select_next_mode(int no)
    {
        // The preview is refreshed before any next screen is built from m_garage_no.
        UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
        // Steps are tried in order starting from no, and each step that does not apply falls
        // through by incrementing no. The second C unit and second engine are offered only when
        // check_ca_A or check_wn_A allows them, and a filled slot is skipped.
        if (no == (int)eMODE.SELECT_CUNIT_01)
        {
            if (is_not_register_cunit1())
            {
                SelectModeChange(no, false);
                return;
            }
            no++;
        }
        if (no == (int)eMODE.SELECT_CUNIT_02)
        {
            if (check_ca_A() && is_not_register_cunit2())
            {
                SelectModeChange(no, false);
                return;
            }
            no++;
        }
        if (no == (int)eMODE.SELECT_ENGINE_01)
        {
            if (is_not_register_engine1())
            {
                SelectModeChange(no, false);
                return;
            }
            no++;
        }
        if (no == (int)eMODE.SELECT_ENGINE_02)
        {
            if (check_wn_A() && is_not_register_engine2())
            {
                SelectModeChange(no, false);
                return;
            }
            no++;
        }
        // Weapon modes map to holes 0–4. For an empty hole the chassis provides, result 1 opens
        // its screen, 2 fills it with get_equip and shows no screen, and 0 skips it. Example with
        // 3 holes whose Ana values are 1, 0, 1: starting at SELECT_WEAPON_02, hole 1 is
        // auto-filled and SELECT_WEAPON_03 opens for hole 2.
        for (; no <= (int)eMODE.SELECT_WEAPON_05; no++)
        {
            int slot = no - (int)eMODE.SELECT_WEAPON_01;
            if (check_wn_not_equip(slot))
            {
                int result = is_check_modify(slot);
                if (result == 1)
                {
                    SelectModeChange(no, false);
                    return;
                }
                if (result == 2)
                {
                    // get_equip returns -1 when every child serial is already held in a weapon
                    // slot.
                    m_st_tank.soubi[5 + slot] = get_equip(slot);
                }
            }
        }
        // No step is left, so the flow goes to the review and rebuilds the shared widgets.
        SelectModeChange((int)eMODE.EQUIP_CHECK, true);
    }

    //戻る時、前に装備する箇所を選択
    void select_prev_mode(int no)
    {
        // no arrives as the current slot's soubi index, which as a mode value is the previous
        // slot. Weapons are searched backwards for a hole with is_check_modify 1, so auto-filled
        // holes are passed over and keep their parts.
        for (; no >= (int)eMODE.SELECT_WEAPON_01; no--)
        {
            int slot = no - (int)eMODE.SELECT_WEAPON_01;
            if (is_check_modify(slot) == 1)
            {
                m_st_tank.soubi[5 + slot] = 0;
                UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
                SelectModeChange(no, false);
                return;
            }
        }
        // Below the weapons, the optional second engine and second C unit are reopened only when
        // the chassis allows them. The first engine and first C unit are reopened whenever they
        // are reached. Each reopened slot is cleared and the preview refreshed first.
        if (no == (int)eMODE.SELECT_ENGINE_02)
        {
            if (check_wn_A())
            {
                m_st_tank.soubi[4] = 0;
                UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
                SelectModeChange(no, false);
                return;
            }
            no--;
        }
        if (no == (int)eMODE.SELECT_ENGINE_01)
        {
            m_st_tank.soubi[3] = 0;
            UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
            SelectModeChange(no, false);
            return;
        }
        if (no == (int)eMODE.SELECT_CUNIT_02)
        {
            if (check_ca_A())
            {
                m_st_tank.soubi[2] = 0;
                UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
                SelectModeChange(no, false);
                return;
            }
            no--;
        }
        if (no == (int)eMODE.SELECT_CUNIT_01)
        {
            m_st_tank.soubi[1] = 0;
            UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
            SelectModeChange(no, false);
            return;
        }
        // Reaching the chassis discards the whole tank and starts again with the default name.
        if (no == (int)eMODE.SELECT_SHASI)
        {
            m_st_tank = new _STANK();
            m_st_tank.name = "未登録";
            UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
            m_cKurumaEquipL.set_kuruma_name(m_st_tank.name);
            SelectModeChange(no, false);
            return;
        }
    }

    /// <summary>
    /// Order matters. bViewerMode is set first because both the release of the outgoing mode (still
    /// in old_update_no) and the init of the incoming one read it. With false, the outgoing mode
    /// must be a selection or review mode, so the shared widgets that SelectEquipParts or
    /// EquipCheck reuse still exist.
    /// </summary>
    void SelectModeChange(int new_no, bool release_flag)
    {
        bViewerMode = release_flag;
        // Clears the help text; select_mode_init sets the new mode's text.
        CUiGarage.reset_system_message();
        select_mode_release(old_update_no);
        m_touched_select_no = -1;
        select_mode_init(new_no);
        old_update_no = new_no;
    }

    // Cユニット２が装備できるか
    bool check_ca_A()
    {
        // With no chassis (0), neither extra slot is offered. A nonzero para3[2] on the chassis
        // item allows a second C unit, check_wn_A reads para3[1] for a second engine, and
        // is_check_modify bounds the weapon hole index by para3[0].
        if (m_st_tank.soubi[0] == 0)
        {
            return false;
        }
        _ST_ITEM item = UserWork.GetParts(m_st_tank.soubi[0]);
        return item.para3[2] != 0;
    }
    // エンジン２が装備できるか
    bool check_wn_A()
    {
        if (m_st_tank.soubi[0] == 0)
        {
            return false;
        }
        _ST_ITEM item = UserWork.GetParts(m_st_tank.soubi[0]);
        return item.para3[1] != 0;
    }
    /// <summary>
    /// The argument is a weapon hole index 0–4. Returns 0 when there is no chassis or the index is
    /// at or past para3[0], 1 when the chassis's Ana entry for that hole is 1, and 2 otherwise.
    /// Callers treat 1 as a hole the user picks and 2 as one filled automatically.
    /// </summary>
    int is_check_modify(int serial)
    {
        if (m_st_tank.soubi[0] == 0)
        {
            return 0;
        }
        _ST_ITEM item = UserWork.GetParts(m_st_tank.soubi[0]);
        if (serial < item.para3[0])
        {
            GDCItemData data = new GDCItemData((int)item.no);
            if (data.GetST_SYASI().Ana[serial] == 1)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        return 0;
    }
    //兵装付けてない
    bool check_wn_not_equip(int serial)
    {
        // arm_list holds soubi[5] to soubi[10], so the hole index selects its slot directly.
        // Returns true only for an empty hole below para3[0] of the first GetPartsWithChild entry.
        int[] arm_list = { m_st_tank.soubi[5], m_st_tank.soubi[6], m_st_tank.soubi[7], m_st_tank.soubi[8], m_st_tank.soubi[9], m_st_tank.soubi[10] };
        if (m_st_tank.soubi[0] == 0)
        {
            return false;
        }
        _ST_ITEM[] item = UserWork.GetPartsWithChild(m_st_tank.soubi[0]);
        if (serial < item[0].para3[0])
        {
            return (arm_list[serial] == 0);
        }
        return false;
    }
    int get_equip(int serial)
    {
        int[] arm_list = { m_st_tank.soubi[5], m_st_tank.soubi[6], m_st_tank.soubi[7], m_st_tank.soubi[8], m_st_tank.soubi[9], m_st_tank.soubi[10] };
        // Scans the chassis's child serials from the second entry and returns the first one not
        // already in soubi[5]–soubi[10], or -1. For example, children [c0, c1, c2] with c1 already
        // in soubi[5] give c2.
        int[] tank = UserWork.GetPartsWithChildSerial(m_st_tank.soubi[0]);
        int re_serial = -1;
        for (int i = 1; i < tank.Length; i++)
        {
            bool getFlag = true;
            int ser = tank[i];
            foreach (int val in arm_list)
            {
                if (val == ser)
                {
                    getFlag = false;
                }
            }
            if (getFlag)
            {
                re_serial = ser;
                break;
            }
        }
        return re_serial;
    }
    // Cユニット１未登録？
    bool is_not_register_cunit1()
    {
        // 0 means empty. select_next_mode uses these checks to skip slots that are already filled,
        // for example when it resumes after one slot was changed from the review.
        return (m_st_tank.soubi[1] == 0);
    }
    // Cユニット２未登録？
    bool is_not_register_cunit2()
    {
        return (m_st_tank.soubi[2] == 0);
    }
    // エンジン１未登録？
    bool is_not_register_engine1()
    {
        return (m_st_tank.soubi[3] == 0);
    }
    // エンジン２未登録？
    bool is_not_register_engine2()
    {
        return (m_st_tank.soubi[4] == 0);
    }

    // パーツが装備できるかチェック
    bool is_not_register_equip(int serial)
    {
        // true means the part may be picked: the serial is non-negative and QueryPartsEqip returns
        // false for it and this slot.
        bool result = true;
        if (serial < 0)
        {
            result = false;
        }
        else if (UserWork.QueryPartsEqip(serial, m_garage_no))
        {
            result = false;
        }
        return result;
    }

    /**
	 * 装備決定押下の処理
	 */
    bool is_press_decide()
    {
        // Unlike the other helpers, this one matches a BTN_ID value rather than a CIT_ID. Each
        // helper returns true only on a release over its button and plays the OK sound itself, so
        // callers add no sound of their own.
        if (InputManager.GetTouchBtnId(false) == (int)BTN_ID.GENE03)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                return true;
            }
        }
        return false;
    }

    /**
	 * 部品欄の編成ボタン押下の処理
	 */
    bool is_press_sort()
    {
        // CIT_MERU52 is the sort button checked by every selection screen.
        if (InputManager.GetTouchBtnId(false) == (int)CIT_ID.CIT_MERU52)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                return true;
            }
        }
        return false;
    }

    bool is_press_info()
    {
        // CIT_MERU240 opens the info panel here and in update_auto_equip_01_01.
        if (InputManager.GetTouchBtnId(false) == (int)CIT_ID.CIT_MERU240)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                return true;
            }
        }
        return false;
    }
    bool is_check_info()
    {
        // CIT_MERU321 closes the info panel that CIT_MERU240 opened.
        if (InputManager.GetTouchBtnId(false) == (int)CIT_ID.CIT_MERU321)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                return true;
            }
        }
        return false;
    }
    bool is_press_kaisetu()
    {
        // CIT_OIDE320 toggles the description view through kaisetu_viible_switch.
        if (InputManager.GetTouchBtnId(false) == (int)CIT_ID.CIT_OIDE320)
        {
            if (InputManager.IsRelease(true) == true)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                return true;
            }
        }
        return false;
    }

    IEnumerator SendTank(string name)
    {
        // The API takes the slot minus 200, so slot 203 is sent as 3. The tank sent is
        // UserWork.GetTank(m_garage_no), not m_st_tank, with only its name replaced.
        int tno = m_garage_no - 200;
        _STANK tank = UserWork.GetTank(m_garage_no);
        tank.name = name;
        
        AGAPI.Context_ArrayT<AGSetFrame> _success = AGAPI.SetTank(tno, tank);
        yield return GL.StartCoroutine(_success.WaitForAPI());
        // On failure the flow resumes modeNo, the screen that opened the name dialog, whose
        // widgets were kept. On success RELEASE makes is_end true.
        if (_success.result != AGAPI.APIResult.Success)
        {
            old_update_no = modeNo;
        }
        else
        {
            old_update_no = (int)eMODE.RELEASE;
        }
    }

    //選択したモードの最初に行う処理
    void select_mode_init(int no)
    {
        // Builds the incoming mode's widgets and sets its help text. TOP also resets the tank and
        // sets bP2EquipMode false through ResetMechaData.
        switch (no)
        {
            case (int)eMODE.TOP:
                ResetMechaData();
                CUiGarage.set_system_message("クルマを新規に登録する場合は、『シャシー選択』と『おまかせ装備』の２種類の方法から登録することができます。");
                break;
            case (int)eMODE.SELECT_SHASI:
                SelectEquipParts(0);
                CUiGarage.set_system_message("登録したいシャシーをタップしてください。『装備確認』ボタンをタップすると、現在表示中のシャシーが登録され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.SELECT_CUNIT_01:
                SelectEquipParts(1);
                CUiGarage.set_system_message("装備したいCユニットをタップしてください。『装備確認』ボタンをタップすると、現在選択中のCユニットが装備され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.SELECT_CUNIT_02:
                SelectEquipParts(2);
                CUiGarage.set_system_message("装備したいCユニットをタップしてください。『装備確認』ボタンをタップすると、現在選択中のCユニットが装備され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.SELECT_ENGINE_01:
                SelectEquipParts(3);
                CUiGarage.set_system_message("装備したいエンジンをタップしてください。『装備確認』ボタンをタップすると、現在選択中のエンジンが装備され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.SELECT_ENGINE_02:
                SelectEquipParts(4);
                CUiGarage.set_system_message("装備したいエンジンをタップしてください。『装備確認』ボタンをタップすると、現在選択中のエンジンが装備され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.SELECT_WEAPON_01:
            case (int)eMODE.SELECT_WEAPON_02:
            case (int)eMODE.SELECT_WEAPON_03:
            case (int)eMODE.SELECT_WEAPON_04:
            case (int)eMODE.SELECT_WEAPON_05:
                // Weapon modes map to soubi 5–9; for example, SELECT_WEAPON_03 (8) gives 5 + 8 − 6
                // = 7.
                SelectEquipParts(5 + no - (int)eMODE.SELECT_WEAPON_01);
                CUiGarage.set_system_message("装備したい兵器パーツをタップしてください。『装備確認』ボタンをタップすると、現在選択中の兵器パーツが装備され、装備確認画面に切り替わります。");
                break;
            case (int)eMODE.EQUIP_CHECK:
                EquipCheck();
                CUiGarage.set_system_message("装備の一覧です。装備箇所をタップすると装備品を変更することができます。装備内容を確定する場合は、『名前登録』ボタンをタップしてください。");
                break;
            case (int)eMODE.AUTO_EQUIP:
            case (int)eMODE.AUTO_EQUIP2:
                AutoEquipSelect();
                CUiGarage.set_system_message("おまかせ装備によって設定された装備品です。『名前登録』ボタンをタップすると、装備変更が実行され、名前登録画面に切り替わります。");
                break;
        }
    }

    //選択したモードの最後に行う処理
    void select_mode_release(int no)
    {
        // Chosen by the outgoing mode. Dialog, sort and wait modes have no branch because entering
        // them never goes through SelectModeChange, which is why update_dialog_03 sets EQUIP_CHECK
        // before switching to TOP.
        switch (no)
        {
            case (int)eMODE.TOP:
                ReleaseToPmeMech();
                break;
            case (int)eMODE.SELECT_SHASI:
            case (int)eMODE.SELECT_CUNIT_01:
            case (int)eMODE.SELECT_CUNIT_02:
            case (int)eMODE.SELECT_ENGINE_01:
            case (int)eMODE.SELECT_ENGINE_02:
            case (int)eMODE.SELECT_WEAPON_01:
            case (int)eMODE.SELECT_WEAPON_02:
            case (int)eMODE.SELECT_WEAPON_03:
            case (int)eMODE.SELECT_WEAPON_04:
            case (int)eMODE.SELECT_WEAPON_05:
                release_equip_ca();
                break;
            case (int)eMODE.EQUIP_CHECK:
                release_equip_check();
                break;
            case (int)eMODE.AUTO_EQUIP:
            case (int)eMODE.AUTO_EQUIP2:
                release_auto_equip();
                break;
            case (int)eMODE.RELEASE:
                break;
        }
    }
    /**
     *トップ画面
     * @param none
     * @return void
     */
    void ReleaseToPmeMech()
    {
        // No null checks: whenever TOP is current, ResetMechaData has built these three widgets,
        // through initialize, update_wait_load or select_mode_init.
        m_cKurumaL1.release();
        m_cKurumaL1 = null;
        m_cKurumaR1.release();
        m_cKurumaR1 = null;
        m_cKurumaD1.release();
        m_cKurumaD1 = null;
    }
    void ResetMechaData()
    {
        // Starts a fresh empty tank named 未登録 in the preview and clears bP2EquipMode. It then
        // builds the three top-screen widgets, with m_cKurumaL1 pointed at m_garage_no, and sets
        // TOP directly without SelectModeChange.
        m_st_tank = new _STANK();
        m_st_tank.name = "未登録";
        UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
        bP2EquipMode = false;
        m_cKurumaL1 = new CUiGarageKurumaEntryL1();
        m_cKurumaL1.initialize(0);
        m_cKurumaL1.set_kuruma(m_garage_no);
        m_cKurumaR1 = new CUiGarageKurumaEntryR1();
        m_cKurumaR1.initialize(0);
        m_cKurumaD1 = new CUiGarageKurumaEntryD1();
        m_cKurumaD1.initialize(0);
        old_update_no = (int)eMODE.TOP;
    }

    /**
	 * パーツを選択
	 *
	 * @param type 0:シャシー 1,2:Cユニット 3,4:エンジン 5～9:兵装
	 */
    void SelectEquipParts(int type = 0)
    {
        // With bViewerMode, the left, bottom and info widgets are created fresh. Otherwise the
        // existing ones are cleared and pointed at the new slot type, using the chassis of the
        // tank stored for m_garage_no.
        if (bViewerMode)
        {
            m_cKurumaEquipL = new CUiGarageKurumaEquipL();
            m_cKurumaEquipL.initialize(m_garage_no, false);
            m_cKurumaEquipL.set_visible_tank(false);
            m_cKurumaEquipD = new CUiGarageKurumaEquipD();
            m_cKurumaEquipD.initialize();
            m_cKurumaEquipD.set_kuruma_status(m_garage_no);
            m_cKurumaEquipInfo = new CUiGarageKurumaEquipInfo();
            m_cKurumaEquipInfo.initialize(LAYER.USER_2);
        }
        else
        {
            m_cKurumaEquipL.releaseParts();
            m_cKurumaEquipL.releaseKuruma();
            m_cKurumaEquipL.set_visible_tank(false);
            m_cKurumaEquipL.set_status_type_equip(type, UserWork.GetTank(m_garage_no).soubi[0]);
            m_cKurumaEquipD.set_kuruma_status(m_garage_no);
        }
        // List category passed to set_type: type 0 gives 1, types 1–2 give 3, types 3–4 give 2,
        // and weapons 5–9 keep 0.
        int m_select_mode = 0;
        if (type == 0)
        {
            m_select_mode = 1; //シャシー
        }
        else if (type == 1 || type == 2)
        {
            m_select_mode = 3; //Cユニット
        }
        else if (type == 3 || type == 4)
        {
            m_select_mode = 2; //エンジン
        }
        // The right-hand list is rebuilt on every call. Its scroll buttons are disabled only for
        // the chassis list.
        m_cKurumaEquipR2 = new CUiGarageKurumaEquipR2();
        m_cKurumaEquipR2.initialize(false);
        m_cKurumaEquipR2.set_type(m_select_mode);
        m_cKurumaEquipR2.set_btn_type(2);
        m_cKurumaEquipR2.set_tank_equip_ana(m_garage_no, type);
        if (type == 0)
        {
            m_cKurumaEquipR2.set_button_enable(false);
        }
        else
        {
            m_cKurumaEquipR2.set_button_enable(true);
        }
    }
    void release_equip_ca()
    {
        // Mirrors SelectEquipParts. The shared widgets are freed only when bViewerMode, already
        // set for the incoming mode, is true; the list is freed in every case.
        if (bViewerMode)
        {
            m_cKurumaEquipL.release();
            m_cKurumaEquipL = null;
            m_cKurumaEquipD.release();
            m_cKurumaEquipD = null;
            m_cKurumaEquipInfo.release();
            m_cKurumaEquipInfo = null;
        }
        m_cKurumaEquipR2.release();
        m_cKurumaEquipR2 = null;
    }
    void EquipCheck()
    {
        // CreatePreviewTank runs before the widgets below are built from m_garage_no. From here
        // on, bP2EquipMode sends return on every selection screen back to this review.
        UserWork.CreatePreviewTank(m_st_tank, m_garage_no);
        bP2EquipMode = true;
        if (bViewerMode)
        {
            m_cKurumaEquipL = new CUiGarageKurumaEquipL();
            m_cKurumaEquipL.initialize(m_garage_no, false);
            m_cKurumaEquipD = new CUiGarageKurumaEquipD();
            m_cKurumaEquipD.initialize();
            m_cKurumaEquipD.set_kuruma_status(m_garage_no);
            m_cKurumaEquipInfo = new CUiGarageKurumaEquipInfo();
            m_cKurumaEquipInfo.initialize(LAYER.USER_2);
        }
        else
        {
            m_cKurumaEquipL.releaseKuruma();
            m_cKurumaEquipL.releaseParts();
            m_cKurumaEquipL.set_visible_tank(true);
            m_cKurumaEquipL.SetKuruma(m_garage_no, 0);
            m_cKurumaEquipD.set_kuruma_status(m_garage_no);
        }
        m_cKurumaEquipR1 = new CUiGarageKurumaEquipR1();
        // The review list is built from slot m_garage_no.
        m_cKurumaEquipR1.initialize(m_garage_no, -1);
        m_cKurumaEquipR1.set_button_name();
    }
    void release_equip_check()
    {
        // Same rule as release_equip_ca: the shared widgets go only when the incoming mode
        // rebuilds them, and the review list goes every time.
        if (bViewerMode)
        {
            m_cKurumaEquipL.release();
            m_cKurumaEquipL = null;
            m_cKurumaEquipD.release();
            m_cKurumaEquipD = null;
            m_cKurumaEquipInfo.release();
            m_cKurumaEquipInfo = null;
        }
        m_cKurumaEquipR1.release();
        m_cKurumaEquipR1 = null;
    }
    void AutoEquipSelect()
    {
        // Builds its own full widget set without reading bViewerMode. AUTO_EQUIP and AUTO_EQUIP2
        // share it, and release_auto_equip frees all four widgets.
        m_cKurumaEquipL = new CUiGarageKurumaEquipL();
        m_cKurumaEquipL.initialize(m_garage_no, false);
        m_cKurumaEntryR2 = new CUiGarageKurumaEntryR2(m_garage_no);
        m_cKurumaEntryR2.initialize();
        m_cKurumaEntryR2.set_enable_scroll_button(false);
        m_cKurumaEquipD = new CUiGarageKurumaEquipD();
        m_cKurumaEquipD.initialize();
        m_cKurumaEquipD.set_kuruma_status(m_garage_no);
        m_cKurumaEquipInfo = new CUiGarageKurumaEquipInfo();
        m_cKurumaEquipInfo.initialize(LAYER.USER_2);
    }
    void release_auto_equip()
    {
        m_cKurumaEquipL.release();
        m_cKurumaEquipL = null;
        m_cKurumaEntryR2.release();
        m_cKurumaEntryR2 = null;
        m_cKurumaEquipD.release();
        m_cKurumaEquipD = null;
        m_cKurumaEquipInfo.release();
        m_cKurumaEquipInfo = null;
    }

    //所持シャシーのモデルを読み込む
    void LoadSyasiModel()
    {
        // Every owned chassis part, in rarity order, has its tank model loaded through CUiManager;
        // parts whose item data is not ST_SYASI are skipped.
        UserWork.SortConfig config = new UserWork.SortConfig();
        ITEM_CATEGO[] categories = { ITEM_CATEGO.CATEGO_T_SYASI };
        config.SortFunc[0] = UserWork.PartsSorter.Rarity;
        List<int> serials = UserWork.GetPartsList(config, categories);
        foreach (int serial in serials)
        {
            GDCItemData data = new GDCItemData((int)UserWork.GetParts(serial).no);
            if (data.IsST_SYASI())
            {
                CUiManager.load_file_tank_direct(data.GetST_SYASI().Model());
            }
        }
    }

    //クルマに使われていないシャシーのモデルを解放する
    void ReleaseSyasiModel()
    {
        // Walks the same list as LoadSyasiModel but releases a model only when is_unused_model
        // finds no registered tank whose chassis uses it.
        UserWork.SortConfig config = new UserWork.SortConfig();
        ITEM_CATEGO[] categories = { ITEM_CATEGO.CATEGO_T_SYASI };
        config.SortFunc[0] = UserWork.PartsSorter.Rarity;
        List<int> serials = UserWork.GetPartsList(config, categories);
        foreach (int serial in serials)
        {
            GDCItemData data = new GDCItemData((int)UserWork.GetParts(serial).no);
            if (data.IsST_SYASI() && is_unused_model(data.GetST_SYASI().Model()))
            {
                CUiManager.release_file_tank_direct(data.GetST_SYASI().Model());
            }
        }
    }

    //どのクルマにも使われていないモデルか
    bool is_unused_model(int model)
    {
        // Compares the model with the chassis (soubi[0]) of each tank in GetTankList, and the
        // first match returns false.
        IEnumerable<int> tanks = UserWork.GetTankList();
        foreach (int tank_no in tanks)
        {
            GDCItemData data = new GDCItemData((int)UserWork.GetParts(UserWork.GetTank(tank_no).soubi[0]).no);
            if (data.IsST_SYASI() && data.GetST_SYASI().Model() == model)
            {
                return false;
            }
        }
        return true;
    }
}
