/*
 * Runs the garage flow for adding holes to a chosen tank's chassis as a per-frame state machine.
 * update dispatches on mode, which moves from picking a tank (KURUMA) to choosing how many holes
 * to add (HOLE), then to a confirmation dialog (DIALOG_01), and then to a coroutine that calls the
 * AddHole API. Entering HOLE releases the tank selector and creates the hole screen and cost
 * panel, and leaving HOLE does the reverse. The static select_tank_number carries the chosen tank
 * between screens and instances. CUiGarageCustomWeaponD shows the gold and item cost and enables
 * its button only when both can be paid.
 */
using System.Collections.Generic;
using System.Collections;
using static AGAPI;

using UnityEngine;

/// <summary>
/// ウェポンカスタマイズ画面
/// 内容は、穴の生成処理、全部外すボタンの押下、素材を増やす、減らす、など
/// </summary>
public class CUiGarageCustomWeapon {
    /// <summary>
    /// RELEASE is the final state that is_end reports. HOLE_CUSTOMIZE_API has no case in update, so
    /// nothing runs per frame while the coroutine waits.
    /// </summary>
    private enum eMODE {
        KURUMA,
        HOLE,
        DIALOG_01,
        RELEASE,
        HOLE_CUSTOMIZE_API,     //!< ウェポン追加APIの呼び出し
        HOLE_IS_FULL_DIALOG,    //!< 穴がいっぱいでこれ以上追加できない場合のダイアログ表示
    };

    CUiGarageCustomKurumaSelect kuruma;
    CUiGarageCustomWeaponHole hole;
    CUiGarageCustomWeaponD garage_weapon_d;
    /// <summary>
    /// The dialog in use, or null when none is open. The full-holes dialog and the confirmation
    /// dialog both use it.
    /// </summary>
    CUiMessageWindow wait;
    /// <summary>
    /// Current state. update dispatches on it, and the API coroutine also reads and writes it.
    /// </summary>
    eMODE mode;

    /// <summary>
    /// 静的なデータとしてマシンの番号を保持しておく
    /// </summary>
    static int select_tank_number;

    /// <summary>
    /// 静的コンストラクタ
    /// </summary>
    static CUiGarageCustomWeapon() {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize() {
        // Seeds the choice from the static value left by an earlier screen, passed through
        // get_next_tank_number.
        select_tank_number = CUiGarageCustomKurumaSelect.get_next_tank_number( select_tank_number );
        kuruma = new CUiGarageCustomKurumaSelect();
        kuruma.set_kuruma( select_tank_number );
        kuruma.initialize( false );
        CUiGarage.set_system_message( "選択したシャシーに穴を追加することができます。" );
        mode = eMODE.KURUMA;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release() {
        // Frees the last selected tank's files. Each sub-screen is released only if it still
        // exists, since which ones are alive depends on the mode at exit.
        CUiManager.release_file_tank( select_tank_number );

        if (kuruma != null) {
             kuruma.release();
             kuruma = null;
        }
        if (hole != null) {
            hole.release();
            hole = null;
        }
        if (garage_weapon_d != null) {
            garage_weapon_d.release();
            garage_weapon_d = null;
        }
        if (wait != null) {
            wait.release();
            wait = null;
        }
    }

    /// <summary>
    /// アップデート処理
    /// </summary>
    public void update() {
        switch (mode) {
            // ガレージの車を選択する処理
        case eMODE.KURUMA:
            select_kuruma();
            break;
            // 何個穴を開けるか選択する処理
        case eMODE.HOLE:
            select_hole_num();
            break;
            // 本当に改造していいか確認するダイアログメッセージ
        case eMODE.DIALOG_01:
            update_dialog_01();
            break;
            // 穴がいっぱいでこれ以上開けられない場合のダイアログメッセージ
        case eMODE.HOLE_IS_FULL_DIALOG:
            // Once the dialog closes, returns to tank selection; the selector was never released
            // in this path.
            if (wait.is_end()) {
                wait.release();
                wait = null;
                mode = eMODE.KURUMA;
            }
            break;
        }
    }

    /// <summary>
    /// 車を選択する
    /// </summary>
    void select_kuruma() {
        kuruma.update();

        switch (InputManager.GetTouchBtnId( false )) {
            // 何もない場所を抑したら何もしない
        case InputManager.TOUCH_BTN_NONE:
            break;

            // 一番下の選択ボタンを抑したら、選択した車を保存して、次のフェイズにする
        case 68:
            // Acts when the touch is released, not when it is pressed.
            if (InputManager.IsRelease()) {
                select_tank_number = kuruma.get_select_tank_number();
                _ST_ITEM item = new valnetor.GDTank( select_tank_number ).soubi_parts[0];
                // Compares the first equipped part's para3[0] with its GetMaxAnaKazu; when they
                // are equal, the NG dialog opens instead of the hole screen.
                if (item.GetMaxAnaKazu() == item.para3[0]) {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );

					wait = new CUiMessageWindow();
					wait.initialize( 2, 1, LAYER.DIALOG );
					wait.set_text( "このシャシーは、\r\nこれ以上穴を開けることはできません。" );
                    mode = eMODE.HOLE_IS_FULL_DIALOG;

                } else {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    // Called before the selector is released; the hole screen and cost panel then
                    // take its place for the same tank.
                    kuruma.set_tank_not_rerease_model( select_tank_number );
                    kuruma.release();
                    kuruma = null;

                    hole = new CUiGarageCustomWeaponHole();
                    hole.initialize();
                    hole.set_tank( select_tank_number );

                    garage_weapon_d = new CUiGarageCustomWeaponD();
                    garage_weapon_d.initialize();
                    mode = eMODE.HOLE;
                }
            }
            break;
        }

        // Checked after the button switch, so a return press in the same frame overrides a move to
        // HOLE with RELEASE. release then frees whichever screens exist.
        if (CUiGarage.is_press_return()) {
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
            mode = eMODE.RELEASE;
        }
    }

    /// <summary>
    /// 穴の数を設定する
    /// </summary>
    void select_hole_num() {
        // All hole buttons act on touch release. Ids 442 to 446 map to cursor positions 0 to 4.
        if( InputManager.IsRelease() ) {
            switch( InputManager.GetTouchBtnId( false ) ) {
                // 何もない場所を抑したら何もしない
                case InputManager.TOUCH_BTN_NONE:
                    break;
                // 1個目の穴を選択する
                case 442:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.set_cursor_pos( 0 );
                    break;
                    // 2個目の穴を選択する
                case 443:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.set_cursor_pos( 1 );
                    break;
                    // 3個目の穴を選択する
                case 444:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.set_cursor_pos( 2 );
                    break;
                    // 4個目の穴を選択する
                case 445:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.set_cursor_pos( 3 );
                    break;
                    // 5個目の穴を選択する
                case 446:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.set_cursor_pos( 4 );
                    break;
                    // 穴を一個プラスする
                case 205:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.click_add_ana();
                    break;
                    // 穴を一個マイナスする
                case 204:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    hole.click_remove_ana();
                    break;
                    // 穴の量を元に戻す
                case 197:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
                    hole.reset_weapon();
                    break;
                    // 改造する
                case 441:
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.ANA_KAIZOU );
                    int metamaite_lose = calc_metamaite();

                    // The gold price per item starts at 10000. A campaign bonus scales it by data1
                    // percent with integer division, so data1 80 gives 8000.
                    int gold_lose = 10000;
                    // ゲリラキャンペーン処理
                    GUERRILLA_BONUS[] guerrilla_bonus = UserWork.GuerrillaBonusCheck( -1, new GUERRILLA_TYPE[] {
                        GUERRILLA_TYPE.ANA_CUSTOMIZE_COST
                    } );
                    if (guerrilla_bonus.Length != 0) {
                        gold_lose = gold_lose * guerrilla_bonus[0].data1 / 100;
                    }

					wait = new CUiMessageWindow();
					wait.initialize( 0, 1, LAYER.DIALOG );
					// The gold shown is items times the per-item price, so 7 items at 10000 shows
					// 70000.
					wait.set_text( string.Format( "穴改造には以下の物が必要です。\r\nゴールド　：　　　{0}Ｇ\r\nメタマイト：{1}個\r\n改造を行いますか？", UT.itos_zen( metamaite_lose * gold_lose, 9 ), UT.itos_zen( metamaite_lose, 3 ) ) );
                    mode = eMODE.DIALOG_01;
                    break;
            }
        }

        // Rebuilds the selector for the same tank after releasing and nulling the hole screen and
        // cost panel.
        if (CUiGarage.is_press_return()) {
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
            hole.release();
            hole = null;

            garage_weapon_d.release();
            garage_weapon_d = null;

            kuruma = new CUiGarageCustomKurumaSelect();
            kuruma.set_kuruma( select_tank_number );
            kuruma.initialize( false );

            mode = eMODE.KURUMA;
        }

        // The cost panel is refreshed only while still in HOLE. A return press above nulls hole
        // and garage_weapon_d, and button 441 moves to the dialog.
        if (mode == eMODE.HOLE) {
            update_garage_d();
        }
    }

    /// <summary>
    /// 必要なメタマイトの量を計算する
    /// </summary>
    int calc_metamaite() {
        int metamaite_lose = 0;
        int beforeana = hole.GetBeforeAna();
        // Each new hole index i costs i + 1 items. Going from 2 holes to 4 costs 3 + 4 = 7. When
        // after is not above before, the sum is 0.
        for (int i = beforeana, end = hole.GetAfterAna(); i < end; ++i) {
            metamaite_lose += (i + 1);
        }
        return metamaite_lose;
    }

    /// <summary>
    /// 追加する穴の量を設定する
    /// </summary>
    void update_garage_d() {
        // Uses the same price rule as the confirmation dialog, so the panel and the dialog show
        // the same total.
        int cost = 10000;
        // ゲリラキャンペーン処理
        GUERRILLA_BONUS[] guerrilla_bonus = UserWork.GuerrillaBonusCheck( -1, new GUERRILLA_TYPE[] {
            GUERRILLA_TYPE.ANA_CUSTOMIZE_COST
        } );
        if (guerrilla_bonus.Length != 0) {
            cost = cost * guerrilla_bonus[0].data1 / 100;
        }

        hole.set_guerrilla_icon2();

        int metamaite_lose = calc_metamaite();

        // Passes gold first, then the item count, in the order set_cost expects.
        garage_weapon_d.set_cost( metamaite_lose * cost, metamaite_lose );
    }

    /// <summary>
    /// ダイアログメッセージの更新処理
    /// </summary>
    void update_dialog_01() {
        if (wait.is_end()) {
            // Button 63 releases the dialog and starts the API coroutine, and 62 returns to HOLE
            // with the screens intact. Any other press leaves the dialog open to be checked again
            // next frame.
            if (wait.get_press_button() == 63) {
                wait.release();
                wait = null;
                GL.StartCoroutine( update_dialog_01_sub() );
                mode = eMODE.HOLE_CUSTOMIZE_API;
            } else if(wait.get_press_button() == 62) {
                wait.release();
                wait = null;
                mode = eMODE.HOLE;
            }
        }
    }

    /// <summary>
    /// ダイアログメッセージのサブ処理
    /// </summary>
    /// <returns></returns>
    IEnumerator update_dialog_01_sub() {
        //
        //  穴にウェポンを追加する
        //
        int         serial = UserWork.GetTank( select_tank_number ).soubi[0];
        // The number of holes requested is after minus before. serial is the tank's first equipped
        // entry.
        int         count  = hole.GetAfterAna() - hole.GetBeforeAna();
        Context<AGCustomizeResult> ctx = AGAPI.Custom.AddHole(serial, count);
        // Waits for the request to finish before ctx.result is read.
        yield return( GL.StartCoroutine( ctx.WaitForAPI() ) );
        // If mode became RELEASE during the wait, stops without touching the screens.
        if (mode == eMODE.RELEASE) {
            //
            //  [戻る]を押してた
            //
            yield break;
        }
        // Any result other than Success ends the flow with RELEASE and leaves the screens for
        // release to free.
        if (ctx.result != AGAPI.APIResult.Success) {
            //
            //  [実行]を押したがエラーになった
            //
            mode = eMODE.RELEASE;
            yield break;
        }
        //
        //  正常に終了した
        //
        hole.release();
        hole = null;
        garage_weapon_d.release();
        garage_weapon_d = null;
        // On success the screens go back to the selector for the same tank, the same way a return
        // press in HOLE does.
        kuruma = new CUiGarageCustomKurumaSelect();
        kuruma.set_kuruma( select_tank_number );
        kuruma.initialize( false );
        mode = eMODE.KURUMA;
    }

    /// <summary>
    /// 選択処理
    /// </summary>
    void update_ok_ng() {
        if (wait.is_end()) {
            wait.release();
            wait = null;
            hole.release();
            hole = null;
            garage_weapon_d.release();
            garage_weapon_d = null;
            kuruma = new CUiGarageCustomKurumaSelect();
            kuruma.set_kuruma( select_tank_number );
            kuruma.initialize( false );
            mode = eMODE.KURUMA;
            return;
        }
    }

    /// <summary>
    /// 終了したかどうか
    /// </summary>
    /// <returns></returns>
    public bool is_end() {
        // True only in RELEASE.
        if (mode == eMODE.RELEASE) {
            return true;
        }
        return false;
    }
};


/// <summary>
/// ウェポンの作成ボタンと穴を開けて合計いくらかかるか、
/// 合計で何ｍａ必要になるかを表示する画面/クラス
/// </summary>
public class CUiGarageCustomWeaponD : CUiPrefab {
    /// <summary>
    /// Indices into menu_object for the cost panel.
    /// </summary>
    enum eOBJECT_ID {
        WINDOW,
        BTN,
        MAX,
    };

    enum eTEXT_ID {
        TEXT_METAM_NUM,
        TEXT_HIYOU_NUM,
        MAX,
    };

    Text[] text = new Text[(int)eTEXT_ID.MAX];

    /// <summary>
    /// 初期化
    /// </summary>
    public override void initialize() {
        CUiManager.add_prefab( this );
    }

    /// <summary>
    /// プレハブのロード
    /// </summary>
    public override void load() {
        CUiManager.load_file( "left_under02_seisan", "textmesh" );
    }

    /// <summary>
    /// プレハブのデータを作る
    /// </summary>
    public override void create() {
        menu_prefab = CUiManager.create_object( "left_under02_seisan" );
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        // Looks up the window and button by name directly, without FindList.
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject( "bg_left_top_under02" ) );
        menu_object[(int)eOBJECT_ID.BTN] = new GameObject2( menu_prefab.FindObject( "btn_hole_seisan" ) );
        // The button starts gray, and set_cost decides its state afterwards.
        menu_object[(int)eOBJECT_ID.BTN].SetColorRGB( Color.gray );

        text[(int)eTEXT_ID.TEXT_METAM_NUM] = Text.Find( menu_prefab, "kuruma_metam_num" );
        text[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find( menu_prefab, "kuruma_hiyou_num" );
        text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText( 0 );
        text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( 0 );
        // Ends by applying a zero cost, which under set_cost's rule leaves the button disabled if
        // it gets past the mode check.
        set_cost( 0, 0 );
    }

    /// <summary>
    /// プレハブの解放
    /// </summary>
    public override void release_after() {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "left_under02_seisan" );
        menu_prefab.Delete();
    }

    /// <summary>
    /// アップデート処理
    /// </summary>
    public override void update() {
    }

    /// <summary>
    /// 必要な量を設定する
    /// </summary>
    /// <param name="hiyou"></param>
    /// <param name="metaram"></param>

    internal void set_cost( int hiyou, int metaram ) {
        // Returns without changing anything unless the inherited mode equals 6.
        if (mode != 6) {
            return;
        }
        text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( hiyou );
        text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText( metaram );

        // Red marks each amount the user can't cover: gold against hiyou, and the count of item 14
        // against metaram.
        bool not_gold = UserWork.Gold < hiyou;
        bool not_metama = UserWork.GetItemNum( 14 ) < metaram;
        text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetColor( not_gold ? Color.red : Color.white );
        text[(int)eTEXT_ID.TEXT_METAM_NUM].SetColor( not_metama ? Color.red : Color.white );

        // Enabled only when both can be paid and hiyou is positive. A hiyou of 0 keeps the button
        // gray even when stock is ample.
        bool flag = !not_gold && !not_metama && 0 < hiyou;
        menu_object[(int)eOBJECT_ID.BTN].SetTouchEnabled( flag );
        menu_object[(int)eOBJECT_ID.BTN].SetColorRGB( flag ? Color.white : Color.gray );
    }
};
