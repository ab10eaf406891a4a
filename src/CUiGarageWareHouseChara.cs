/*
 * Runs the character warehouse screen. In list mode the player browses owned characters, views
 * skills, sorts and toggles a favorite lock. In sell mode up to five characters are picked into
 * slots and sold through a server call. update dispatches on m_mode each frame; sorting, skill
 * detail and warnings save the calling mode in m_back_menu_mode and return to it. Entering sell
 * mode releases the list title and right scroll and builds the sell panels instead, so code shared
 * by both modes checks whether m_chara_top_r is null to tell them apart. WAIT_API has no update
 * branch, and a coroutine sets the next mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 車庫キャラそうこ
/// </summary>
public class CUiGarageWareHouseChara
{
    /// <summary>
    /// メニューモード
    /// </summary>
    private enum eMODE
    {
        LOAD,               // リスト読み込み
        LIST,               // リスト選択
        SKILL_DETAIL,       // スキル詳細
        SORT,               // ソート
        SELL,               // 売却
        DIALOG_01,          // レアチェック売却
        DIALOG_02,          // 売却確認
        DIALOG_04,          // ダイアログ警告(選択不可)
        DIALOG_05,          // ダイアログ警告(最後の一体)
        WAIT_API,           // API通信待ち
        RELEASE,            // 終了
    }

    /// <summary>
    /// Touch button IDs compared against InputManager.GetTouchBtnId; the five material IDs map in
    /// order to sell slots 0 to 4.
    /// </summary>
    private const int BTN_SORT = 52;                // ソート
    private const int BTN_PART_SELL = 65;           // 売却実行
    private const int BTN_PART_ALL_OFF = 117;       // リセット
    private const int BTN_CHARA_1_STATUS = 128;     // チーム1のステータス
    private const int BTN_CHARA_2_STATUS = 129;     // チーム2のステータス
    private const int BTN_CHARA_3_STATUS = 130;     // チーム3のステータス
    private const int BTN_FAVORITE = 135;           // お気に入り
    private const int BTN_MATERIAL_1 = 172;         // 素材1
    private const int BTN_MATERIAL_2 = 173;         // 素材2
    private const int BTN_MATERIAL_3 = 174;         // 素材3
    private const int BTN_MATERIAL_4 = 175;         // 素材4
    private const int BTN_MATERIAL_5 = 176;         // 素材5
    private const int BTN_SELL = 583;               // 売却モード

    private CUiGarageWareHouseCharaListTab m_list_title;    // 通常スロット上
    private CUiGarageCharaTopL m_chara_top_l;               // チームL
    private CUiGarageCharaTopR m_chara_top_r;               // チームR
    private CUiGarageWareHouseCharaSellTab m_sell_tab;      // 売却スロット上
    private CUiGarageWareHouseCharaSellR m_sell_r;          // 売却スロットR
    private CUiGarageWareHousePartsSellD m_sell_d;          // 売却スロット下
    private CUiGarageCharaTopSkill m_detail;                // ！スキルパネル
    private CUiGarageSelectPartsList m_select_list;         // ！しざいりすと
    private CUiMessageWindow m_message_window;              // ！メッセージウィンドウ
    private CUiGarageSort m_sort;                           // ソート
    /// <summary>
    /// Compacted copy of the filled sell slots, built by create_result and sent by API_chara_sell.
    /// </summary>
    private int[] m_sell_serial_id = null;                  // 売却ID（API用）
    private int m_sell_total;                               // 売却総数

    /// <summary>
    /// Set from get_select_serial_id and passed to the skill panels when skill detail opens and
    /// closes.
    /// </summary>
    private int m_back_scroll_id = -1;                      // ディテールから戻ったときに選択していたスクロールID
    /// <summary>
    /// Index of the sell slot the next picked character goes into, 0 to 4, or -1 when every slot is
    /// filled.
    /// </summary>
    private int m_back_item_set = 0;                        // 素材リストから戻ったときに選択していた素材選択ID
    private int m_back_menu_mode;                           // バックアップ用メニューモード
    private bool m_back_visible = false;                    // バックアップ用可視化
    /// <summary>
    /// Tab and selected row of the list, captured just before it is released so the sell list opens
    /// at the same place.
    /// </summary>
    private eTAB_ID m_sell_tab_id;                          // 売却用に初期表示タブ
    private int m_sell_list_id;                             // 売却用に初期選択リスト

    /// <summary>
    /// Five sell slots; -1 marks an empty slot, and any other value is a character serial id.
    /// </summary>
    private int[] m_sell_list_array = new int[5];           // 売却リスト

    /// <summary>
    /// Last scroll row the left panel was refreshed for; setting it to -1 makes the next valid
    /// selection refresh the left panel.
    /// </summary>
    private int m_update_chara_scroll_id;                   // 更新対象のスクロールID

    private int m_mode;                                     // モード

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize()
    {
        // 上
        m_list_title = new CUiGarageWareHouseCharaListTab();
        m_list_title.initialize();

        // 左のキャラを作る
        m_chara_top_l = new CUiGarageCharaTopL();
        // The left panel starts on the first entry of the character tab's list.
        m_chara_top_l.initialize(CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA)[0], false);
        
        // 右のキャラのスクロールを作る
        m_chara_top_r = new CUiGarageCharaTopR();
        m_chara_top_r.initialize(-1, -1, true);
        m_chara_top_r.set_enable_scroll_button(false);

        // 下のフキダシ
        m_detail = new CUiGarageCharaTopSkill();
        m_detail.initialize();
        m_detail.set_visible(false);


        m_back_item_set = 0;

        CUiGarageWareHouse.warehouse_system_message();

        // Starts in LOAD so that no input is read until the right scroll reports it has been
        // created.
        m_mode = (int)eMODE.LOAD;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release()
    {
        // Every panel is null-checked because which ones exist depends on the mode reached: list
        // mode owns the title and right scroll, and sell mode owns the sell panels and select
        // list.
        if (m_list_title != null)
        {
            m_list_title.release();
            m_list_title = null;
        }
        if (m_chara_top_l != null)
        {
            m_chara_top_l.release();
            m_chara_top_l = null;
        }
        if (m_chara_top_r != null)
        {
            m_chara_top_r.release();
            m_chara_top_r = null;
        }
        if (m_detail != null)
        {
            m_detail.release();
            m_detail = null;
        }
        if (m_sell_tab != null)
        {
            m_sell_tab.release();
            m_sell_tab = null;
        }
        if (m_sell_r != null)
        {
            m_sell_r.release();
            m_sell_r = null;
        }
        if (m_sell_d != null)
        {
            m_sell_d.release();
            m_sell_d = null;
        }
        if (m_select_list != null)
        {
            m_select_list.release();
            m_select_list = null;
        }
        if (m_message_window != null)
        {
            m_message_window.release();
            m_message_window = null;
        }
        if (m_sort != null)
        {
            m_sort.release();
            m_sort = null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        switch (m_mode)
        {
            case (int)eMODE.LOAD:
                update_load();
                break;
            case (int)eMODE.LIST:
                update_list();
                break;
            case (int)eMODE.SKILL_DETAIL:
                update_skill_detail();
                break;
            case (int)eMODE.SORT:
                update_sort();
                break;
            case (int)eMODE.SELL:
                update_sell();
                break;
            case (int)eMODE.DIALOG_01:
                update_rare_check();
                break;
            case (int)eMODE.DIALOG_02:
                update_sell_check();
                break;
            case (int)eMODE.DIALOG_04:
                update_dialog_team();
                break;
            case (int)eMODE.DIALOG_05:
                // Last-character warning: closing it always returns to SELL, since create_result
                // opens it only from sell mode.
                if (m_message_window.is_end())
                {
                    m_message_window.release();
                    m_message_window = null;
                    m_mode = (int)eMODE.SELL;
                }
                break;
        }
    }

    /// <summary>
    /// 読みこみ終わったかどうか
    /// </summary>
    private void update_load()
    {
        if (m_chara_top_r.is_create() == true)
        {
            m_mode = (int)eMODE.LIST;
        }
    }


    /// <summary>
    /// リスト選択
    /// </summary>
    private void update_list()
    {
        // Refreshes the left status only when the selected row changes, so it is not rebuilt every
        // frame.
        if (m_chara_top_r.get_select_scroll_id() >= 0 && m_update_chara_scroll_id != m_chara_top_r.get_select_scroll_id())
        {
            m_update_chara_scroll_id = m_chara_top_r.get_select_scroll_id();
            int serial_id = m_chara_top_r.get_select_serial_id();
            m_chara_top_l.set_chara_status(serial_id, false);
        }

        //入力を取る
        int ret = InputManager.GetTouchBtnId(false);
        switch (ret)
        {
            case 0:     // なにもなし 
                break;
            case BTN_CHARA_1_STATUS:    //チーム1のステータス
            case BTN_CHARA_2_STATUS:    //チーム2のステータス
            case BTN_CHARA_3_STATUS:    //チーム3のステータス
                // The three team status buttons share one path that opens skill detail for the row
                // last synced to the left panel.
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_back_scroll_id = m_chara_top_r.get_select_serial_id(m_update_chara_scroll_id);
                    m_detail.set_visible(true);
                    m_detail.set_chara_skill(m_back_scroll_id, false);
                    m_detail.set_visible_text(true);
                    m_chara_top_l.set_visible(false);
                    m_chara_top_l.set_enable_touch(false);
                    // Saved so update_skill_detail can return to LIST, or to SELL when opened from
                    // the sell path.
                    m_back_menu_mode = m_mode;
                    m_mode = (int)eMODE.SKILL_DETAIL;
                }
                break;
            case BTN_SORT:  // ソート
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_chara_top_r.set_enable_touch(false);
                    m_sort = new CUiGarageSort();
                    m_sort.initialize(5, LAYER.USER_2);
                    m_back_menu_mode = m_mode;
                    m_mode = (int)eMODE.SORT;
                }
                break;
            case BTN_FAVORITE:  // お気に入り
                if (InputManager.IsRelease(true))
                {
                    int select_serial_id = m_chara_top_r.get_select_serial_id(m_update_chara_scroll_id);
                    // A serial id of 0 or below means there is no usable row, so no request is
                    // sent.
                    if (select_serial_id > 0)
                    {
                        GL.StartCoroutine(update_favorite(select_serial_id));
                        // Input is blocked until update_favorite sets LIST again, on success or
                        // failure.
                        m_mode = (int)eMODE.WAIT_API;
                    }
                }
                break;
            case BTN_SELL:  // 売却
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // All five slots are cleared before the sell list is built, so it starts with
                    // nothing preselected.
                    for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
                    {
                        m_sell_list_array[i] = -1;
                    }
                    // Tab and row must be read before m_chara_top_r is released.
                    m_sell_tab_id = m_chara_top_r.get_scroll().GetCurrentTab;
                    m_sell_list_id = m_chara_top_r.get_scroll().get_select_item();
                    m_list_title.release();
                    m_list_title = null; 
                    m_chara_top_r.release();
                    m_chara_top_r = null;
                    m_sell_tab = new CUiGarageWareHouseCharaSellTab();
                    m_sell_tab.initialize();
                    m_sell_r = new CUiGarageWareHouseCharaSellR();
                    m_sell_r.initialize(m_sell_list_id, m_sell_tab_id);
                    m_sell_r.set_init_select_item(m_sell_list_array);
                    m_sell_d = new CUiGarageWareHousePartsSellD();
                    m_sell_d.initialize();
                    m_select_list = new CUiGarageSelectPartsList();
                    m_select_list.initialize(false, false);
                    m_select_list.set_pos_cursor(0);
                    m_back_item_set = 0;
                    // Makes update_sell push the sell list's first valid selection to the left and
                    // bottom panels.
                    m_update_chara_scroll_id = -1;
                    m_mode = (int)eMODE.SELL;
                }
                break;
        }
        // Checked after the button switch with no early return, so a back press ends the panel
        // even on a frame in which a button was handled.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
        }
    }

    /// <summary>
    /// スキル詳細
    /// </summary>
    private void update_skill_detail()
    {
        // The first touch swaps the skill bubble back for the left panel, with its touch still
        // disabled; the mode is restored and touch re-enabled only once the finger is lifted
        // (IsKeep false).
        if (InputManager.IsTouch())
        {
            m_detail.set_visible(false);
            m_chara_top_l.set_visible(true);
            m_chara_top_l.set_chara_skill(m_back_scroll_id);
            m_chara_top_l.set_enable_touch(false);
            m_back_visible = true;
        }

        if (InputManager.IsKeep() == false && m_back_visible == true)
        {
            m_chara_top_l.set_enable_touch(true);
            m_chara_top_l.set_chara_skill(m_back_scroll_id);
            // 元の位置に戻る
            m_mode = m_back_menu_mode;
            m_back_visible = false;
        }
    }

    /// <summary>
    /// ソート
    /// </summary>
    private void update_sort()
    {
        // Sort is shared by both modes: a null m_chara_top_r means sell mode, so the sell list is
        // sorted and re-enabled instead.
        m_sort.update();
        if (m_sort.is_end() == true)
        {
            if (m_sort.is_decided == true)
            {
                if (m_chara_top_r != null)
                {
                    m_chara_top_r.sort_scroll_list(m_sort.get_sort_kind(), m_sort.get_sort_order());
                }
                else
                {
                    m_sell_r.sort_scroll_list(m_sort.get_sort_kind(), m_sort.get_sort_order());
                }
            }
            m_sort.release();
            m_sort = null;
            if (m_chara_top_r != null)
            {
                m_chara_top_r.set_enable_touch(true);
            }
            else
            {
                m_sell_r.set_enable_touch(true);
            }
            // 元の位置に戻る
            m_mode = m_back_menu_mode;
            // Reset so the left panel resyncs with whatever row is selected after the reorder.
            m_update_chara_scroll_id = -1;
        }
    }

    /// <summary>
    /// 売却
    /// </summary>
    private void update_sell()
    {
        // is_create keeps selection from being read before the sell scroll exists; on a change
        // both the left status and the bottom panel (set_urine) are refreshed.
        if (m_sell_r.is_create() && m_sell_r.get_select_scroll_id() >= 0 && m_update_chara_scroll_id != m_sell_r.get_select_scroll_id())
        {
            m_update_chara_scroll_id = m_sell_r.get_select_scroll_id();
            int serial_id = m_sell_r.get_select_serial_id();
            m_chara_top_l.set_chara_status(serial_id, false);
            m_sell_d.set_urine(serial_id);
        }

        // 選択決定したか
        if (1000 <= m_sell_r.get_scroll_press_button())
        {
            int result = m_sell_r.get_scroll_press_button() - 1000;
            int item_id = m_sell_r.get_select_serial_id(result);
            // A row with no serial id opens a close-only warning and comes back to this mode
            // through DIALOG_04.
            if (item_id == -1)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                m_message_window = new CUiMessageWindow();
                m_message_window.initialize((int)BTN.CLOSE, 1, LAYER.DIALOG);
                m_message_window.set_text("この項目は選択できません。");
                m_back_menu_mode = m_mode;
                m_mode = (int)eMODE.DIALOG_04;
                return;
            }
            else if (is_chara_select(item_id) == true)
            {
                bool select_off = false;
                for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
                {
                    if (m_sell_list_array[i] >= 0)
                    {
                        select_off = true;
                        break;
                    }
                }
                m_sell_r.set_enable_all_off(select_off);
                m_sell_r.set_enable_sell(select_off);
            }
            else if (is_enable_select(item_id) == true)
            {
                // 選択場所があるか
                if (m_back_item_set >= 0)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_sell_list_array[m_back_item_set] = item_id;
                    // The slot icon is cleared to -1 before being set to the new id.
                    m_sell_r.set_select_item_icon(m_back_item_set, -1);
                    m_sell_r.set_select_item_icon(m_back_item_set, item_id);
                    m_select_list.set_material_chara(m_back_item_set, item_id);
                    m_sell_r.set_enable_all_off(true);
                    m_sell_r.set_enable_sell(true);
                }
                else
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                }
            }
            else
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
            }
            // After any row press the target moves to the first empty slot. Example: slots [12,
            // -1, 30, -1, -1] give 1; five filled slots give -1, which hides the cursor, and later
            // picks play NG until a slot is freed.
            m_back_item_set = get_material_id();
            if (m_back_item_set != -1)
            {
                m_select_list.set_visible_cursor(true);
                m_select_list.set_pos_cursor(m_back_item_set);
            }
            else
            {
                m_select_list.set_visible_cursor(false);
            }
        }

        //入力を取る
        int ret = InputManager.GetTouchBtnId(false);
        switch (ret)
        {
            case 0: // なにもなし 
                break;
            case BTN_CHARA_1_STATUS: //チーム1のステータス
            case BTN_CHARA_2_STATUS: //チーム2のステータス
            case BTN_CHARA_3_STATUS: //チーム3のステータス
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_back_scroll_id = m_sell_r.get_select_serial_id(m_update_chara_scroll_id);
                    m_detail.set_visible(true);
                    m_detail.set_chara_skill(m_back_scroll_id, false);
                    m_detail.set_visible_text(true);
                    m_chara_top_l.set_visible(false);
                    m_back_menu_mode = m_mode;
                    m_mode = (int)eMODE.SKILL_DETAIL;
                }
                break;
            case BTN_PART_SELL: // 売却
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Touch is disabled on both panels while the confirm dialogs run; each way out
                    // of the dialogs and the sale call turns it back on.
                    m_chara_top_l.set_enable_touch(false);
                    m_sell_r.set_enable_touch(false);
                    create_result();
                }
                break;
            case BTN_PART_ALL_OFF: // リセット
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                    // Clears all five slots and their icons, then points the cursor back at slot
                    // 0.
                    for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
                    {
                        m_sell_list_array[i] = -1;
                        m_select_list.set_material_parts(i, -1);
                        m_sell_r.set_select_item_icon(i, -1);
                    }
                    m_sell_r.set_init_select_item(m_sell_list_array);
                    m_sell_r.set_enable_all_off(false);
                    m_sell_r.set_enable_sell(false);
                    m_back_item_set = 0;
                    m_select_list.set_visible_cursor(true);
                    m_select_list.set_pos_cursor(m_back_item_set);
                }
                break;
            case BTN_SORT:  // ソート
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_sell_r.set_enable_touch(false);
                    m_sort = new CUiGarageSort();
                    m_sort.initialize(5, LAYER.USER_2);
                    m_back_menu_mode = m_mode;
                    m_mode = (int)eMODE.SORT;
                }
                break;
            case BTN_MATERIAL_1:  // 素材1
            case BTN_MATERIAL_2:  // 素材2
            case BTN_MATERIAL_3:  // 素材3
            case BTN_MATERIAL_4:  // 素材4
            case BTN_MATERIAL_5:  // 素材5
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Material buttons 172 to 176 select slots 0 to 4, so the player can aim the
                    // next pick at a chosen slot even if it is already filled.
                    if (ret == BTN_MATERIAL_1) { m_back_item_set = 0; }
                    if (ret == BTN_MATERIAL_2) { m_back_item_set = 1; }
                    if (ret == BTN_MATERIAL_3) { m_back_item_set = 2; }
                    if (ret == BTN_MATERIAL_4) { m_back_item_set = 3; }
                    if (ret == BTN_MATERIAL_5) { m_back_item_set = 4; }
                    m_select_list.set_visible_cursor(true);
                    m_select_list.set_pos_cursor(m_back_item_set);
                }
                break;
        }
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
        }
    }

    /// <summary>
    /// レアチェック
    /// </summary>
    public void update_rare_check()
    {
        if (m_message_window.is_end() == true)
        {
            // GENE03 moves on to the final confirm showing m_sell_total; GENE02 cancels back to
            // SELL with touch restored and the selection kept.
            if (m_message_window.get_press_button() == (int)BTN_ID.GENE03)
            {
                m_message_window.release();
                m_message_window = null;
                m_message_window = new CUiMessageWindow();
                m_message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
                m_message_window.set_text(string.Format("選択したキャラクターを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？", m_sell_total));
                m_mode = (int)eMODE.DIALOG_02;
            }
            if (m_message_window.get_press_button() == (int)BTN_ID.GENE02)
            {
                m_message_window.release();
                m_message_window = null;
                m_chara_top_l.set_enable_touch(true);
                m_chara_top_l.update_enable_skill();
                m_sell_r.set_enable_touch(true);
                m_mode = (int)eMODE.SELL;
            }
        }
    }
    /// <summary>
    /// 売却確認
    /// </summary>
    public void update_sell_check()
    {
        if (m_message_window.is_end() == true)
        {
            if (m_message_window.get_press_button() == (int)BTN_ID.GENE03)
            {
                m_message_window.release();
                m_message_window = null;
                // Only GENE03 here starts the sale; the mode waits in WAIT_API until
                // API_chara_sell sets SELL.
                GL.StartCoroutine(API_chara_sell());
                m_mode = (int)eMODE.WAIT_API;
                return;
            }
            if (m_message_window.get_press_button() == (int)BTN_ID.GENE02)
            {
                m_message_window.release();
                m_message_window = null;
                m_chara_top_l.set_enable_touch(true);
                m_chara_top_l.update_enable_skill();
                m_sell_r.set_enable_touch(true);
                m_mode = (int)eMODE.SELL;
                return;
            }
        }
    }

    /// <summary>
    /// ダイアログ警告
    /// </summary>
    private void update_dialog_team()
    {
        if (m_message_window.is_end())
        {
            m_message_window.release();
            m_message_window = null;
            // Returns to the mode saved before the warning opened.
            m_mode = m_back_menu_mode;
        }
    }

    
    /// <summary>
    /// 空いているリストを取る
    /// </summary>
    /// <returns></returns>
    private int get_material_id()
    {
        // Returns the index of the first empty slot, scanning from 0, or -1 when all five hold a
        // serial id.
        for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
        {
            if (m_sell_list_array[i] == -1)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 素材売却APIを飛ばす
    /// </summary>
    /// <returns></returns>
    private IEnumerator API_chara_sell()
    {
        AGAPI.Context<AGShopPartsResult> ctx = AGAPI.Shop.SellParts(m_sell_serial_id);
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        // On failure the slots are kept and the player goes back to SELL with touch enabled.
        if (ctx.code != AGError.SUCCESS)
        {
            m_chara_top_l.set_enable_touch(true);
            m_sell_r.set_enable_touch(true);
            m_mode = (int)eMODE.SELL;
        }
        else
        {
            SoundManager.RawPlaySE(SPKG_L.jgl_sell);
            CUiGarageWareHouse.warehouse_system_message();
            // On success the character list is refreshed and the scroll rebuilt. Then every slot
            // is cleared, the cursor returns to slot 0 and the left panel is made to resync.
            m_sell_r.update_chara_list();
            m_chara_top_l.set_enable_touch(true);
            m_sell_r.set_enable_touch(true);
            m_sell_r.re_create_scroll();
            for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
            {
                m_sell_list_array[i] = -1;
                m_sell_r.set_select_item_icon(i, -1);
                m_select_list.set_material_chara(i, -1);
            }
            m_sell_r.set_init_select_item(m_sell_list_array);
            m_sell_r.set_enable_all_off(false);
            m_sell_r.set_enable_sell(false);
            m_back_item_set = 0;
            m_update_chara_scroll_id = -1;
            m_select_list.set_pos_cursor(m_back_item_set);
            m_mode = (int)eMODE.SELL;
        }
    }

    /// <summary>
    /// お気に入り設定
    /// </summary>
    private IEnumerator update_favorite(int select_id)
    {
        _ST_ITEM parts = UserWork.GetParts(select_id);
        // The request asks for the opposite of the current HasPossessFlag2 state, so each
        // successful press toggles the lock.
        bool favorite = !parts.HasPossessFlag2;

        AGAPI.Context_ArrayT<AGParts> ctx = AGAPI.SetPartsLock(select_id, favorite);
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        if (ctx.code == AGError.SUCCESS)
        {
            SoundManager.RawPlaySE(SPKG_L.jgl_favorite);
            //カーソル位置のスクロールのお気に入りアイコンの表示を切り替え
            GameObject scroll_object = m_chara_top_r.get_scroll().get_scroll_item(m_update_chara_scroll_id).FindObject("list_favkey");

            var tog = new GameObject2(scroll_object);
            tog.SetVisible(favorite, false);

            m_chara_top_l.set_chara_status(select_id, false);
            m_mode = (int)eMODE.LIST;
        }
        else
        {
            m_mode = (int)eMODE.LIST;
        }
    }

    /// <summary>
    /// 選択可能かどうか
    /// </summary>
    /// <returns></returns>
    private bool is_enable_select(int item_id)
    {
        // Starts as selectable and becomes false for a locked character (HasPossessFlag2 on its
        // first entry) or one placed in a team.
        bool ban = true;
        _ST_ITEM[] chara_info = UserWork.GetPartsWithChild(item_id);
        if (chara_info[0].HasPossessFlag2 == true)
        {   // 鍵付き
            ban = false;
        }
        else if (UserWork.IsCharaBelongToTeam(item_id))
        {   // 編成済み
            ban = false;
        }
        return ban;
    }

    /// <summary>
    /// 選択済みなら解除する
    /// </summary>
    private bool is_chara_select(int item)
    {
        // When the id is found it plays the NO sound, clears the slot, its icon and its material
        // entry, and returns true; false leaves everything unchanged.
        for (int i = 0, max = m_sell_list_array.Length; i < max; i++)
        {
            if (m_sell_list_array[i] == item)
            {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                if (m_sell_r != null) { m_sell_r.set_select_item_icon(i, -1); }
                m_sell_list_array[i] = -1;
                m_select_list.set_material_chara(i, -1);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 終了したかどうか
    /// </summary>
    public bool is_end()
    {
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 売却確認の作成
    /// </summary>
    private void create_result()
    {
        // Sums each filled slot's GetUrine value into m_sell_total, and records serial ids with
        // RareLevel 1 or higher at their position among the filled slots.
        m_sell_total = 0;
        bool tumi_rare = false;
        int[] name_id = new int[m_sell_list_array.Length];
        for (int i = 0, max = name_id.Length; i < max; i++)
        {
            name_id[i] = -1;
        }

        int sell_count = 0;
        foreach (int item in m_sell_list_array)
        {
            if (item != -1)
            {
                _ST_ITEM parts = UserWork.GetParts(item);
                GDCItemData gdci = new GDCItemData((int)parts.no);
                m_sell_total += gdci.GetUrine();
                if (gdci.RareLevel >= 1)
                {
                    name_id[sell_count] = item;
                    tumi_rare = true;
                }
                sell_count++;
            }
        }
        // 売却対象チェック
        List<int> chara_list = UserWork.GetPartsList(
            new UserWork.SortConfig(),
            new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_CHARA });
        foreach (var result in m_sell_list_array)
        {
            if (chara_list.Contains(result))
            {
                chara_list.Remove(result);
            }
        }
        if (chara_list.Count == 0)
        {   // 売却後にキャラが０体になるとき
            m_chara_top_l.set_enable_touch(true);
            m_chara_top_l.update_enable_skill();
            m_sell_r.set_enable_touch(true);
            m_message_window = new CUiMessageWindow();
            m_message_window.initialize((int)BTN.CLOSE, 1, LAYER.DIALOG);
            m_message_window.set_text("キャラクターの最後の一体は\r\n売却することはできません。");
            m_mode = (int)eMODE.DIALOG_05;
            return;
        }
        // Compacts the filled slots in slot order. Example: [5, -1, 9, -1, -1] gives
        // m_sell_serial_id [5, 9].
        m_sell_serial_id = new int[sell_count];
        sell_count = 0;
        foreach (int sell in m_sell_list_array)
        {
            if (sell != -1)
            {
                m_sell_serial_id[sell_count] = sell;
                sell_count++;
            }
        }
        // With any rare pick, the rare warning (DIALOG_01, with one icon per rare character) comes
        // first; otherwise the price confirm (DIALOG_02) opens directly.
        if (tumi_rare == true)
        {
            m_message_window = new CUiMessageWindow();
            m_message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
            m_message_window.set_text("ぷちレア以上のキャラクターが含まれています。\r\n本当によろしいですか？");
            foreach (var name in name_id)
            {
                // Unused name_id entries stay at -1, so only recorded serial ids get an icon.
                if (name > 0)
                {
                    _ST_ITEM parts = UserWork.GetParts(name);
                    GDCItemData gdci = new GDCItemData((int)parts.no);
                    m_message_window.add_icon(UT.GetCharaBigPath(name), gdci.RareLevel, true);
                }
            }
            m_mode = (int)eMODE.DIALOG_01;
        }
        else
        {
            m_message_window = new CUiMessageWindow();
            m_message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
            m_message_window.set_text(string.Format("選択したキャラクターを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？", m_sell_total));
            m_mode = (int)eMODE.DIALOG_02;
        }
    }
}
