/*
 * Drives a modal message dialog built from a general window prefab, an optional front part and a
 * button prefab, both chosen by the set type through two parallel tables. A caller runs initialize
 * and any setters (text, scroll text, find text, icons, skill slots, rare metal count), then load
 * and create. After that, update steps m_mode through opening, input handling and closing until
 * is_end reports mode 4. A touched button is kept in m_select_btn for get_press_button, and
 * release deletes the objects and releases the loaded files. The static ShowDialog coroutines wrap
 * this cycle and copy the pressed button into last_press_button.
 */
using System.Collections;

public class CUiMessageWindow : CUiPrefab {
    /// <summary>
    /// Capacity of the icon list. The per-icon arrays below are sized 11 to match, so add_icon can
    /// take at most 11 icons.
    /// </summary>
    private int m_list_max = 11;
    private string m_mess = string.Empty;
    /// <summary>
    /// Three skill slots for the set type 11 dialog, filled by set_cunit_custom. A negative point
    /// value, such as the -1 default, hides that slot in m_DrawOprtionPoint.
    /// </summary>
    private int[] m_custom_skill = new int[3] { -1, -1, -1 };
    private int[] m_skill_type_num = new int[3] { -1, -1, -1 };
    private string[] m_skill_type_str = new string[3] { string.Empty, string.Empty, string.Empty };
    /// <summary>
    /// Per-icon data that add_icon fills at index m_list_num_cnt: the texture file, the UV column
    /// for the background and frame, and whether m_RemoveIcon releases the texture.
    /// </summary>
    private string[] m_file_name = new string[11] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    private int[] m_list_num = new int[11];
    private bool[] m_is_pos_correction = new bool[11] { true, true, true, true, true, true, true, true, true, true, true };
    /// <summary>
    /// One row per set type, indexed by m_btn_num. Column 0 is the front-part file, where empty
    /// means no front part, and column 1 is passed as the second argument of load_file. There are
    /// fifteen rows, so set types run from 0 to 14.
    /// </summary>
    private string[,] m_FRONT_PARTS_TBL = new string[,] {
        { string.Empty, null },
        { "general_textarea", "textmesh" },
        { string.Empty, null },
        { "rental_range_dialog", "textmesh" },
        { "rental_time_dialog", null },
        { "general_scrollarea", null },
        { "general_textarea", "textmesh" },
        { "general_textarea", "textmesh" },
        { "general_textarea", "textmesh" },
        { "general_textarea", "textmesh" },
        { "option_gaiyousyousai_otoiawase", "textmesh" },
        { "kuruma_dialog", "textmesh" },
        { "general_window_raremetal", null },
        { "general_privacy", null },
        { string.Empty, null }
    };
    /// <summary>
    /// Button file per set type, indexed the same way as m_FRONT_PARTS_TBL. Empty means no button
    /// prefab. general_close is built straight from the ui/FIX path instead of through CUiManager,
    /// so load does not load it.
    /// </summary>
    private string[] m_BUTTON_TBL = new string[] { "general_ok_can", "general_close", "general_close", string.Empty, "general_cancel", "general_close", "general_search", "general_ok_can", "general_toroku", "general_ok_notinput", "general_close", "general_cancel", "general_close", "general_ok_can", "general_retry" };
    /// <summary>
    /// Holds the MESSAGE_MODE values as ints: 0 after initialize, 1 while the open animation plays,
    /// 2 while taking input, 3 while the close animation plays, 4 when finished.
    /// </summary>
    private int m_mode;
    private GameObject2 m_btn_prefab;
    private GameObject2 m_front_parts;
    private GameObject2[] m_list_icon;
    private GameObject2 m_scroll_object;
    private Text m_text;
    private Text m_message;
    private string m_message_t;
    private string m_scroll_mess;
    private int m_start_line;
    private LAYER m_btn_layer;
    private int mWindowType;
    private int m_btn_num;
    private string m_file_name1;
    private string m_file_name2;
    private int m_num_rare_metal;
    private int m_select_btn;
    private int m_list_num_cnt;
    private bool m_bFade;
    /// <summary>
    /// Static, so it is shared by every window. Only the ShowDialog coroutines write it, through
    /// last_press_button, so it holds the result of the latest dialog they ran.
    /// </summary>
    private static BTN_ID m_return;

    private enum MESSAGE_MODE {
        INITIALIZE,
        START_IN,
        NORMAL,
        END_OUT,
        RELEASE
    }

    private enum eOBJECT_ID {
        TEXT,
        BUTTON_POS,
        MAX
    }

    internal static BTN_ID last_press_button {
        get {
            return m_return;
        }
        private set {
            m_return = value;
        }
    }

    /// <summary>
    /// Stores the set type and layout type, picks the front-part and button files from the tables,
    /// and registers with CUiManager. set_type must be 0 to 14 to index both tables. The message
    /// and scroll text keep placeholder strings until set_text or set_scroll_text replaces them.
    /// </summary>
    public void initialize(int set_type = 11, int m_obj_type = 1, LAYER layer = LAYER.DIALOG) {
        m_btn_layer = layer;
        mWindowType = m_obj_type;
        m_btn_num = set_type;
        m_message_t = "メッセージ";
        m_scroll_mess = "スクロールメッセージ";
        m_list_num_cnt = 0;
        m_num_rare_metal = 0;
        m_file_name1 = m_FRONT_PARTS_TBL[m_btn_num, 0];
        m_file_name2 = m_BUTTON_TBL[m_btn_num];
        CUiManager.add_prefab(this);
        m_mode = 0;
    }

    /// <summary>
    /// Loads the files that create needs. Call it after the setters and before create.
    /// </summary>
    public override void load() {
        // Outside tutorials, the two touch-disable calls on the front camera are set one way here
        // and the opposite way in release_after.
        if (!Menu.IsTutorial()) {
            UnityEngine.Camera component = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
            InputManager.SetTouchDisableEx(component, true);
            InputManager.SetTouchDisable(component, false);
        }
        // Set type 2 skips the icon and scroll-text files.
        if (m_btn_num != 2) {
            CUiManager.load_file("general_window_icon", null);
            CUiManager.load_file("general_scrolltext", null);
        }
        if (m_file_name1 != string.Empty) {
            CUiManager.load_file(m_file_name1, m_FRONT_PARTS_TBL[m_btn_num, 1]);
        }
        if (m_file_name2 != string.Empty && m_file_name2 != "general_close") {
            CUiManager.load_file(m_file_name2, null);
        }
    }

    /// <summary>
    /// Builds the window, front part, button prefab, icons and main message text, all hidden;
    /// m_UpdateStartInAfter shows them once the open animation ends. set_scroll_text and
    /// set_find_text values are read here, so those calls must come first.
    /// </summary>
    public override void create() {
        menu_prefab = new GameObject2("ui/FIX/general_window");
        set_layer(m_btn_layer);
        menu_object = new GameObject2[2];
        // Object 0 is the animated window body whose clip ends the update steps wait on. Object 1
        // is only a marker whose position places the button prefab.
        FindList.Set(menu_prefab, ref menu_object, new FindList[] { new FindList(0, "ui_window"), new FindList(1, "dummy_btn_ok_can01") });
        if (m_file_name1 != string.Empty) {
            m_front_parts = CUiManager.create_object(m_file_name1);
            m_front_parts.SetLayer(m_btn_layer);
            m_front_parts.SetVisible(false);
        }
        // These set types all use general_textarea. Its textarea_mess text receives the value that
        // set_find_text buffered before create, and the buffer is then cleared.
        if (m_btn_num == 1 || m_btn_num == 6 || m_btn_num == 7 || m_btn_num == 8 || m_btn_num == 9) {
            m_text = m_front_parts.FindText("textarea_mess");
            m_text.SetText(m_mess);
            m_mess = string.Empty;
        }
        // Set type 5 shows the scroll text in a scroll list that starts at the line given to
        // set_scroll_text.
        if (m_btn_num == 5) {
            scroll = new CUiScroll();
            scroll.initialize(1, SCROLL_TYPE.NORMAL, 1, m_start_line, m_front_parts, "general_scrolltext");
            scroll.set_scroll_rest(308, 185, 832, 434);
            scroll.get_camera().depth = 16f;
            GameObject2 obj = scroll.get_list_object(0);
            m_text = obj.FindText("scrolltext");
            m_text.SetText(m_scroll_mess);
        }
        float num = menu_object[1].GetPosX();
        float num2 = menu_object[1].GetPosY();
        if (m_file_name2 != string.Empty) {
            if (m_file_name2 == "general_close") {
                m_btn_prefab = new GameObject2("ui/FIX/" + m_file_name2);
            }
            else {
                m_btn_prefab = CUiManager.create_object(m_file_name2);
            }
            m_btn_prefab.SetPos(num, num2);
            m_btn_prefab.SetVisible(false);
            m_btn_prefab.SetLayer(m_btn_layer);
        }
        m_DataSetup();
        float num3 = 0f;
        float num4 = 0f;
        float num5 = 0f;
        float y_size = 325f;
        float num7 = 42f;
        // The style is built at size 62 and then set to 52. Layout type 0 keeps it upper-left at
        // the origin. Layout type 1 centres it and offsets it per button layout below.
        Text.Style mStyle = new Text.Style(0f, 0f, 0f, UnityEngine.Color.white, 62, 1f, null, Text.Style.Mode.UNITY, UnityEngine.TextAnchor.UpperLeft, UnityEngine.TextAlignment.Left);
        mStyle.m_font_size = 52;
        if (mWindowType == 0) {
            mStyle.m_anchor = UnityEngine.TextAnchor.UpperLeft;
            mStyle.m_align = UnityEngine.TextAlignment.Left;
        }
        if (mWindowType == 1) {
            num3 = 0f;
            num4 = 35f;
            num5 = -210f;
            mStyle.m_anchor = UnityEngine.TextAnchor.MiddleCenter;
            mStyle.m_align = UnityEngine.TextAlignment.Center;
            // Each case sets the vertical offset num4 and, for some, the text height y_size used
            // by the line-spacing check below.
            switch ((BTN)m_btn_num) {
                case BTN.OK_CANCEL: {
                        // When icons were added, the offset grows from 35 to 85.
                        if (m_list_num_cnt != 0) {
                            num4 += 50f;
                        }

                        break;
                    }
                case BTN.TIME: {
                        num4 = 155f;
                        y_size = 75f;
                        break;
                    }
                case BTN.LIST: {
                        num4 = 175f;
                        y_size = 48f;
                        break;
                    }
                case BTN.OK:
                case BTN.FRIEND_SEARCH:
                case BTN.INPUT:
                case BTN.ENTRY:
                case BTN.TITLE_CODE: {
                        num4 = 97f;
                        y_size = 90f;
                        break;
                    }
                case BTN.CUNIT_CUSTOM: {
                        num4 = 130f;
                        break;
                    }
                case BTN.RARE_METAL: {
                        num4 = -43f;
                        break;
                    }
                // Takes 64 from the text height, so 325 becomes 261, and the offset becomes 67.
                case BTN.PRIVACY: {
                        num4 += 32f;
                        y_size -= 32 * 2;
                        break;
                    }
            }
        }
        // Line-spacing fit at 42 per line: (y_size - 21) / (42 * (lines - 1)), applied only when
        // below 1. For example, 9 lines in 325 give 304 / 336 ≈ 0.90, while 3 lines in 325 give
        // about 3.6 and keep the style's spacing. A single line divides by zero, giving positive
        // infinity, so nothing changes.
        int num8 = m_message_t.Split(new char[] { '\n' }).Length;
        float num9 = (y_size - (0.5f * num7)) / (num7 * (num8 - 1));
        if ( num9 < 1.0f) {
            UnityEngine.Debug.Log(string.Format("行間自動調整 h:{0} lineCount:{1} text_h:{2}", num9, num8, y_size));
            mStyle.m_line_space = num9;
        }
        // Offsets the text by half of the line space minus 0.5, times the 42 line height. At a
        // line space of 1 this subtracts 42 * 0.5 / 2 = 10.5.
        num4 -= num7 * (mStyle.m_line_space - 0.5f) / 2f;
        m_message = Text.Create("テキスト", mStyle);
        m_message.SetPos2(num3, num4, num5);
        m_message.SetVisible(false);
        m_message.SetLayer(m_btn_layer);
        m_message.SetText(m_message_t);
        // For set type 1, sets the UV of btn_winclose_ui in the button prefab to (0, 1).
        if (m_btn_num == 1) {
            GameObject2 obj2 = new GameObject2(m_btn_prefab.FindObject("btn_winclose_ui"));
            obj2.SetUV(0f, 1f);
        }
        // Starts clip 001, whose end m_UpdateStartInAfter polls; mode 1 sends update there.
        set_anim_clip("001");
        m_mode = 1;
    }

    public override void release() {
        release_after();
    }

    /// <summary>
    /// Assumes create has run, because menu_prefab and m_message are deleted without null checks.
    /// It sets the touch flags back, releases the files, then deletes every created object, the
    /// icons and the scroll.
    /// </summary>
    public override void release_after() {
        if (!Menu.IsTutorial()) {
            UnityEngine.Camera component = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
            InputManager.SetTouchDisableEx(component, false);
            InputManager.SetTouchDisable(component, true);
        }
        CUiManager.remove_prefab(this);
        CUiManager.release_file("general_window");
        CUiManager.release_file("general_window_icon");
        CUiManager.release_file(m_file_name1);
        CUiManager.release_file(m_file_name2);
        CUiManager.release_file("general_scrolltext");
        menu_prefab.Delete();
        if (m_front_parts != null) {
            m_front_parts.Delete();
        }
        if (m_btn_prefab != null) {
            m_btn_prefab.Delete();
        }
        m_RemoveIcon();
        if (m_text != null) {
            m_text.Delete();
        }
        if (scroll != null) {
            scroll.release();
        }
        m_message.Delete();
    }

    /// <summary>
    /// Hides the parts again, starts the gray fade on the dialog layer, and records it in m_bFade.
    /// end_out ends the fade only when it was started here.
    /// </summary>
    public override void start_in_before() {
        if (m_front_parts != null) {
            m_front_parts.SetVisible(false);
        }
        if (m_btn_prefab != null) {
            m_btn_prefab.SetVisible(false);
        }
        m_message.SetVisible(false);
        UnityEngine.Debug.Log("ダイアログ側でフェード開始");
        FadeManager.PlayGray(1.0f, LAYER.DIALOG);
        m_bFade = true;
        m_mode = 1;
    }

    /// <summary>
    /// Icons are shown at this point, while the other parts wait for m_UpdateStartInAfter.
    /// </summary>
    public override void start_in_after() {
        for (int i = 0; i < m_list_num_cnt; i++) {
            m_list_icon[i].SetVisible(true);
        }
    }

    /// <summary>
    /// Modes 0 and 4 do nothing here.
    /// </summary>
    public override void update() {
        switch (m_mode) {
            case 1:
                m_UpdateStartInAfter();
                break;
            case 2:
                m_UpdateNormal();
                break;
            case 3:
                m_UpdateEndOutCheck();
                break;
        }
    }

    /// <summary>
    /// Once clip 001 ends on the window body, shows the parts and moves to mode 2. Set type 11
    /// fills the three skill slots. Set type 12 shows either the success or the failure part and
    /// message, depending on whether set_rare_metal_num gave at least one.
    /// </summary>
    private void m_UpdateStartInAfter() {
        if (menu_object[0].IsAnimEnd("001")) {
            if (m_front_parts != null) {
                m_front_parts.SetVisible(true);
            }
            if (m_btn_prefab != null) {
                m_btn_prefab.SetVisible(true);
            }
            m_message.SetVisible(true);
            if (m_btn_num == 11) {
                m_DrawOprtionPoint(0);
                m_DrawOprtionPoint(1);
                m_DrawOprtionPoint(2);
            }
            if (m_btn_num == 12) {
                GameObject2 obj = new GameObject2(m_front_parts.FindObject("raremetal_success"));
                GameObject2 obj2 = new GameObject2(m_front_parts.FindObject("raremetal_failure"));
                if (m_num_rare_metal == 0) {
                    obj.SetVisible(false);
                    obj2.SetVisible(true);
                    set_text($"レアメタルはひとつも抽出できませんでした！\r\nレアメタル所持数：{UserWork.GetItemNum(13)}");
                }
                if (m_num_rare_metal >= 1) {
                    obj.SetVisible(true);
                    obj2.SetVisible(false);
                    set_text($"レアメタルを{m_num_rare_metal}個、抽出しました！\r\nレアメタル所持数：{UserWork.GetItemNum(13)}");
                }
            }
            m_mode = 2;
        }
    }

    /// <summary>
    /// Runs each frame in mode 2. A tutorial close request forwards a touch on btn_close and is
    /// cleared, so it acts once.
    /// </summary>
    private void m_UpdateNormal() {
        if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.CLOSE) {
            Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
            InputManager.SetTouchObjChk(m_btn_prefab.FindObject("btn_close"));
        }
        if (m_btn_num == 5) {
            scroll.update();
        }
        // For these types, the confirm button of the type is grayed and made untouchable while the
        // input text is empty. This is checked every frame, so it follows edits.
        if (m_btn_num == 1 || m_btn_num == 7 || m_btn_num == 8 || m_btn_num == 6) {
            string name = "btn_close";
            if (m_btn_num == 7) {
                name = "btn_dialog_ok";
            }
            else if (m_btn_num == 6) {
                name = "btn_dialog_kensaku";
            }
            else if (m_btn_num == 8) {
                name = "btn_garage_dialog_touroku";
            }
            bool enabled = !string.IsNullOrEmpty(get_find_text());
            GameObject2 obj = new GameObject2(m_btn_prefab.FindObject(name));
            obj.SetColorRGB(enabled ? UnityEngine.Color.white : UnityEngine.Color.gray);
            obj.SetTouchEnabled(enabled);
        }
        // Cleared every frame. A value set below survives past this frame only when end_out moves
        // the mode to 3, after which this method no longer runs.
        m_select_btn = 0;
        switch ((BTN_ID)InputManager.GetTouchBtnId()) {
            case BTN_ID.NONE: {
                return;
            }
            // Both ids report GENE01. Each case acts only on release: it plays its sound, records
            // the id and starts closing.
            case BTN_ID.GENE01:
            case BTN_ID.CLOSE2: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CLOSE);
                    m_select_btn = (int)BTN_ID.GENE01;
                    end_out();
                }
                break;
            }
            case BTN_ID.GENE02: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                    m_select_btn = (int)BTN_ID.GENE02;
                    end_out();
                }
                break;
            }
            case BTN_ID.GENE03: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.GENE03;
                    end_out();
                }
                break;
            }
            case BTN_ID.SEARCH: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.SEARCH;
                    end_out();
                }
                break;
            }
            case BTN_ID.ADD_NPC_PARTY: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.ADD_NPC_PARTY;
                    end_out();
                }
                break;
            }
            case BTN_ID.RARE_METAL: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.RARE_METAL;
                    end_out();
                }
                break;
            }
            case BTN_ID.CUNIT_CUSTOM_CANCEL: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.CUNIT_CUSTOM_CANCEL;
                    end_out();
                }
                break;
            }
            case BTN_ID.CUNIT_CUSTOM_OK: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.CUNIT_CUSTOM_OK;
                    end_out();
                }
                break;
            }
            case BTN_ID.ENTRY_CANCEL: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.ENTRY_CANCEL;
                    end_out();
                }
                break;
            }
            case BTN_ID.ENTRY_OK: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.ENTRY_OK;
                    end_out();
                }
                break;
            }
            case BTN_ID.INPUT_OK: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.INPUT_OK;
                    end_out();
                }
                break;
            }
            // Records INPUT without closing, so the window stays in mode 2 and the value is
            // cleared on the next frame.
            case BTN_ID.INPUT: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.INPUT;
                }
                break;
            }
            case BTN_ID.INPUT_CLOSE: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.INPUT_CLOSE;
                    end_out();
                }
                break;
            }
            case BTN_ID.RETRY_RETRY: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.RETRY_RETRY;
                    end_out();
                }
                break;
            }
            case BTN_ID.FRIEND_SEARCH: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.FRIEND_SEARCH;
                    end_out();
                }
                break;
            }
            case BTN_ID.HOWTO: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_select_btn = (int)BTN_ID.HOWTO;
                    end_out();
                }
                break;
            }
            // The rental time (BTN.TIME): 1, 6 or 12 hours.
            case BTN_ID.RENTA018:
            case BTN_ID.RENTA019:
            case BTN_ID.RENTA020: {
                if (InputManager.IsRelease()) {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Stores the raw touched id, so the caller can tell the three choices apart.
                    m_select_btn = InputManager.GetTouchBtnId();
                    end_out();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Mode 3 becomes 4 once clip 003 ends on the window body; from then on is_end returns true.
    /// </summary>
    private void m_UpdateEndOutCheck() {
        if (menu_object[0].IsAnimEnd("003")) {
            m_mode = 4;
        }
    }

    /// <summary>
    /// Starts the last clip on both menu objects and hides the parts, icons, message and scroll. It
    /// ends the fade only if start_in_before began one, then sets mode 3. The clip name is 00 plus
    /// the clip count minus one, so four clips give 003, the clip m_UpdateEndOutCheck waits for.
    /// </summary>
    public void end_out() {
        for (int i = 0; i < menu_object.Length; i++) {
            int clipCount = menu_object[i].GetClipCount();
            string clipName = string.Format("00{0}", clipCount - 1);
            menu_object[i].SetAnimClip(clipName, false);
        }
        if (m_front_parts != null) {
            m_front_parts.SetVisible(false);
        }
        if (m_btn_prefab != null) {
            m_btn_prefab.SetVisible(false);
        }
        for (int j = 0; j < m_list_num_cnt; j++) {
            m_list_icon[j].SetVisible(false);
        }
        m_message.SetVisible(false);
        if (scroll != null) {
            scroll.set_visible(false);
        }
        if (m_bFade) {
            UnityEngine.Debug.Log("ダイアログ側でフェード終了");
            FadeManager.EndGray();
        }
        m_mode = 3;
    }

    public override bool is_end() {
        if (m_mode == 4) {
            return true;
        }
        return false;
    }

    public int get_press_button() {
        return m_select_btn;
    }

    /// <summary>
    /// Before create the text is only kept for create to use. After create it also updates the
    /// shown text.
    /// </summary>
    public void set_text(string str) {
        m_message_t = str;
        if (m_message != null) {
            m_message.SetText(m_message_t);
        }
    }

    /// <summary>
    /// Only stores the values. create reads both, so call this before create.
    /// </summary>
    public void set_scroll_text(string str, int cnt) {
        m_scroll_mess = str;
        m_start_line = cnt;
    }

    /// <summary>
    /// Before create the text is buffered in m_mess for create to apply. After create it goes
    /// straight to the textarea text.
    /// </summary>
    public void set_find_text(string str) {
        if (!is_create()) {
            m_mess = str;
        }
        else {
            m_text.SetText(str);
        }
    }

    public void set_find_text_size(int size) {
        if (m_text != null) {
            m_text.SetFontSize(size);
        }
    }

    /// <summary>
    /// m_text exists only after create, and only for set types 1, 5, 6, 7, 8 and 9.
    /// </summary>
    public string get_find_text() {
        return m_text.GetText();
    }


    /// <summary>
    /// True while the touched object is the one named T_textarea.
    /// </summary>
    public bool is_keyboard() {
        UnityEngine.GameObject touchObj = InputManager.GetTouchObj();
        if (touchObj != null && touchObj.name == "T_textarea") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// num selects slot 0 to 2; a negative skill_pt hides that slot.
    /// </summary>
    public void set_cunit_custom(int num, int skill_pt, int type, string str) {
        m_custom_skill[num] = skill_pt;
        m_skill_type_num[num] = type;
        m_skill_type_str[num] = str;
    }

    /// <summary>
    /// Slot num maps to object names ending in num + 1; slot 0 uses skill01,
    /// text_kuruma_dialog_skill01, kuruma_dialog_lv01 and text_skilllevel_right01. A filled slot
    /// shows its label and level number and paints the level parts red.
    /// </summary>
    private void m_DrawOprtionPoint(int num) {
        if (m_custom_skill[num] < 0) {
            string name = "skill0" + (num + 1);
            GameObject2 obj = new GameObject2(m_front_parts.FindObject(name));
            obj.SetVisible(false);
            return;
        }
        string name2 = "text_kuruma_dialog_skill0" + (num + 1);
        string name3 = "kuruma_dialog_lv0" + (num + 1);
        string name4 = "text_skilllevel_right0" + (num + 1);
        Text text = Text.Find(m_front_parts, name2);
        TextureNum texture_num = TextureNum.Find(m_front_parts, name3);
        GameObject2 obj2 = new GameObject2(m_front_parts.FindObject(name4));
        text.SetText(m_skill_type_str[num]);
        texture_num.SetNum(m_custom_skill[num]);
        texture_num.SetColor(new UnityEngine.Color(1f, 0f, 0f, 1f));
        obj2.SetColorRGB(new UnityEngine.Color(1f, 0f, 0f, 1f));
    }

    /// <summary>
    /// Creates a window on the error layer with layout type 1, then yields once per frame until it
    /// reaches mode 4. It does not call load, create or update itself. The chosen button is copied
    /// to last_press_button before release.
    /// </summary>
    internal static IEnumerator ShowDialog(string message, BTN btn = BTN.CLOSE) {
        last_press_button = BTN_ID.NONE;
        CUiMessageWindow dialog = new CUiMessageWindow();
        dialog.initialize((int)btn, 1, LAYER.ERROR);
        dialog.set_text(message);
        while (!dialog.is_end()) {
            yield return null;
        }
        last_press_button = (BTN_ID)dialog.m_select_btn;
        dialog.release();
    }

    /// <summary>
    /// Takes the window off the manager's list and drives it here instead. It waits until
    /// GL.m_server.IsErrorDialog() is true, then loads and creates the window once, and calls
    /// update on later frames until it ends.
    /// </summary>
    internal static IEnumerator ShowDialog2(string message, BTN btn = BTN.CLOSE) {
        bool bCreate = false;
        last_press_button = BTN_ID.NONE;
        CUiMessageWindow dialog = new CUiMessageWindow();
        dialog.initialize((int)btn, 1, LAYER.ERROR);
        CUiManager.remove_prefab(dialog);
        dialog.set_text(message);
        while (!dialog.is_end()) {
            if (!bCreate) {
                if (GL.m_server.IsErrorDialog()) {
                    bCreate = true;
                    dialog.load();
                    dialog.create();
                }
            } else {
                dialog.update();
            }
            yield return null;
        }
        last_press_button = (BTN_ID)dialog.m_select_btn;
        dialog.release();
    }

    /// <summary>
    /// Appends an icon at index m_list_num_cnt and loads its texture now. create builds the icon
    /// objects, so call this before create. bRelease decides whether m_RemoveIcon releases the
    /// texture.
    /// </summary>
    public void add_icon(string iconName, int kind, bool bRelease = true) {
        int index = m_list_num_cnt;
        m_file_name[index] = iconName;
        m_list_num[index] = kind;
        m_is_pos_correction[index] = bRelease;
        CUiManager.load_file_tex(m_file_name[index]);
        m_list_num_cnt++;
    }

    /// <summary>
    /// Creates one icon object per added icon and places it using the table below. The row is the
    /// icon count and the column is the icon index modulo 5.
    /// </summary>
    private void m_DataSetup() {
        float[,] array = new float[12, 5]
        {
            {
                0f,
                0f,
                0f,
                0f,
                0f
            },
            {
                0f,
                0f,
                0f,
                0f,
                0f
            },
            {
                -40f,
                40f,
                0f,
                0f,
                0f
            },
            {
                -80f,
                0f,
                80f,
                0f,
                0f
            },
            {
                -120f,
                -40f,
                40f,
                120f,
                0f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            },
            {
                -160f,
                -80f,
                0f,
                80f,
                160f
            }
        };
        m_list_icon = new GameObject2[m_list_max];
        for (int i = 0; i < m_list_num_cnt; i++) {
            m_list_icon[i] = CUiManager.create_object("general_window_icon");
            m_list_icon[i].SetLayer(m_btn_layer);
            m_list_icon[i].SetVisible(false);
            UT.SetTexture(m_list_icon[i].FindObject("partsL01"), CUiManager.create_texture(m_file_name[i]));
            GameObject2 obj = new GameObject2(m_list_icon[i].FindObject("chara_icon_BG"));
            GameObject2 obj2 = new GameObject2(m_list_icon[i].FindObject("chara_icon_waku"));
            // The kind passed to add_icon picks the UV column of both the background and the
            // frame.
            obj.SetUV(m_list_num[i], 0f);
            obj2.SetUV(m_list_num[i], 0f);
            // Three icons use row 3 and sit at x -80, 0 and 80, y -40. From six icons on, icons 0
            // to 4 sit at y 0 and icons 5 to 9 reuse the same x values at y -80. An eleventh icon
            // sits alone at x 240, y -40.
            float num = array[m_list_num_cnt, i % 5];
            float num2 = -40f;
            if (m_list_num_cnt >= 6) {
                if (i < 5) {
                    num2 = 0f;
                }
                if (i >= 5) {
                    num2 = -80f;
                }
                if (i == 10) {
                    num = 240f;
                    num2 = -40f;
                }
            }
            m_list_icon[i].SetPos(num, num2);
        }
    }

    /// <summary>
    /// Textures are released only for icons added with bRelease true, but every icon object is
    /// deleted.
    /// </summary>
    private void m_RemoveIcon() {
        for (int i = 0; i < m_list_num_cnt; i++) {
            if (m_is_pos_correction[i]) {
                CUiManager.release_file_tex(m_file_name[i]);
            }
        }
        for (int j = 0; j < m_list_num_cnt; j++) {
            m_list_icon[j].Delete();
        }
    }

    /// <summary>
    /// Read in m_UpdateStartInAfter for set type 12; zero shows the failure part.
    /// </summary>
    public void set_rare_metal_num(int num) {
        m_num_rare_metal = num;
    }
}
