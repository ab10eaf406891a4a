/*
 * Runs the settings screen as a state machine on mode. In TOP it updates the top menu and reads
 * touched button ids. Each other mode owns one sub-screen that is created on entry, updated each
 * frame and released once its is_end() is true, and the flow then returns to TOP. Some sub-screens
 * keep the top menu with its touch disabled until they close, while help, user icon and friend
 * invite release the top menu and build a new one when they finish. The inquiry path chains a
 * dialog, an optional HTML page and the mail app. The same file holds the data transfer flow:
 * window 1, a request coroutine, then window 2 with the result.
 */
using System.Collections;
using System.Collections.Generic;
using valnetor;

public class CUiGarageSet
{
    /// <summary>
    /// Stored as int in mode. USE_POLICY and COPY_RIGHT share one update case, and RELEASE has no
    /// case, so once it is reached update() does nothing further and is_end() reports true.
    /// </summary>
    private enum eMODE
    {
        TOP,
        OPTION,
        HELP,

        USER_ICON,
        OFFICIAL_SITE,
        USER_NAME,
        PLATINA_COIN,
        ITEM_CODE,
        FRIEND,
        USE_POLICY,
        COPY_RIGHT,
        DATA_CONVERT,
        INQUIRY,
        INQUIRY_HTML,
        INQUIRY_MAIL,

        RELEASE,
    }

    /// <summary>
    /// Touch button ids compared against InputManager.GetTouchBtnId() in updateTOP.
    /// </summary>
    private const int BTN_OPTION = 536;
    private const int BTN_USER_ICON = 537;
    private const int BTN_USER_NAME = 538;
    private const int BTN_ITEM_CODE = 539;
    private const int BTN_USE_POLICY = 540;
    private const int BTN_DATA_CONVERT = 541;
    private const int BTN_HELP = 542;
    private const int BTN_OFFICIAL_SITE = 543;
    private const int BTN_PLATINA_COIN = 544;
    private const int BTN_FRIEND = 545;
    private const int BTN_COPY_RIGHT = 546;
    private const int BTN_INQUIRY = 547;

    /// <summary>
    /// Only set_top exists after initialize. Each other screen field is non-null only while its
    /// mode is active, and set_top itself is null during HELP, USER_ICON and FRIEND.
    /// </summary>
    CUiGarageSetTop set_top;
    CUiGarageSetOption set_option;
    CUiGarageSetHelp set_help;
    CUiGarageSetUserIcon set_user_icon;
    CUiGarageOfficialSite set_official_site;
    CUiGarageUserName set_user_name;
    CUiGaragePlatinaCoin set_platina_coin;
    CUiGarageSetItemCode set_item_code;
    CUiGarageSetFriendInvite set_friend_invite;
    CUiHtmlPage set_html;
    CUiGarageDataConvert set_data_convert;
    CUiMessageWindow dialog_inquiry;
    int mode;

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize()
    {
        // Builds the top menu and starts in TOP. This must run before update(), which calls
        // set_top.update() in that mode.
        set_top = new CUiGarageSetTop();
        set_top.initialize();
        mode = (int)eMODE.TOP;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release()
    {
        // Releases whichever sub-screens are currently held and nulls each field, so a repeated
        // call skips those already released.
        if (set_top != null)
        {
            set_top.release();
            set_top = null;
        }

        if (set_option != null)
        {
            set_option.release();
            set_option = null;
        }

        if (set_help != null)
        {
            set_help.release();
            set_help = null;
        }

        if (set_user_icon != null)
        {
            set_user_icon.release();
            set_user_icon = null;
        }

        if (set_official_site != null)
        {
            set_official_site.release();
            set_official_site = null;
        }

        if (set_user_name != null)
        {
            set_user_name.release();
            set_user_name = null;
        }

        if (set_platina_coin != null)
        {
            set_platina_coin.release();
            set_platina_coin = null;
        }

        if (set_item_code != null)
        {
            set_item_code.release();
            set_item_code = null;
        }

        if (set_friend_invite != null)
        {
            set_friend_invite.release();
            set_friend_invite = null;
        }

        if (set_html != null)
        {
            set_html.release();
            set_html = null;
        }
        if (set_data_convert != null)
        {
            set_data_convert.release();
            set_data_convert = null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        // Exactly one handler runs per frame, chosen by mode; the top menu is not updated while
        // another mode is active.
        switch (mode)
        {
            case (int)eMODE.TOP:
                updateTOP();
                break;

            case (int)eMODE.OPTION:
                updateOPTION();
                break;

            case (int)eMODE.HELP:
                updateHELP();
                break;

            case (int)eMODE.USER_ICON:
                updateUSER_ICON();
                break;

            case (int)eMODE.OFFICIAL_SITE:
                updateOFFICIAL_SITE();
                break;

            case (int)eMODE.USER_NAME:
                updateUSER_NAME();
                break;

            case (int)eMODE.PLATINA_COIN:
                update_platina_coin();
                break;

            case (int)eMODE.ITEM_CODE:
                updateITEM_CODE();
                break;

            case (int)eMODE.FRIEND:
                update_friend();
                break;

            case (int)eMODE.USE_POLICY:
            case (int)eMODE.COPY_RIGHT:
                // The HTML page gets no update call here. Once it reports is_end(), it is released
                // and mode returns to 0, which is TOP.
                if (set_html.is_end())
                {
                    set_html.release();
                    set_html = null;
                    mode = 0;
                }
                break;

            case (int)eMODE.DATA_CONVERT:
                update_data_convert();
                break;

            case (int)eMODE.INQUIRY:
                update_inquiry();
                break;

            case (int)eMODE.INQUIRY_HTML:
                update_inquiry_html();
                break;

            case (int)eMODE.INQUIRY_MAIL:
                update_inquiry_mail();
                break;
        }
    }

    void updateTOP()
    {
        // The top menu updates first; then the touched button id is read, and a button acts only
        // when InputManager.IsRelease() is true.
        set_top.update();

        switch (InputManager.GetTouchBtnId())
        {
            //オプション
            case BTN_OPTION:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Option opens over the top menu: its touch is disabled, a gray fade plays on
                    // USER_1 and the option screen is initialized on that layer. updateOPTION
                    // undoes the touch change and the fade.
                    this.set_top.set_enable_touch(false);
                    FadeManager.PlayGray(1.0f, LAYER.USER_1, 100f);
                    set_option = new CUiGarageSetOption();
                    set_option.initialize(LAYER.USER_1);
                    mode = (int)eMODE.OPTION;
                }
                break;

            //ヘルプ
            case BTN_HELP:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Help replaces the top menu entirely; updateHELP creates a fresh
                    // CUiGarageSetTop when help ends.
                    set_top.release();
                    set_top = null;
                    set_help = new CUiGarageSetHelp();
                    set_help.initialize();
                    mode = (int)eMODE.HELP;
                }
                break;

            //ユーザーアイコン変更
            case BTN_USER_ICON:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Same replace pattern as help, undone in updateUSER_ICON.
                    this.set_top.release();
                    this.set_top = null;

                    set_user_icon = new CUiGarageSetUserIcon();
                    set_user_icon.initialize();
                    mode = (int)eMODE.USER_ICON;
                }
                break;

            //公式サイト
            case BTN_OFFICIAL_SITE:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The top menu stays, with touch disabled, until updateOFFICIAL_SITE enables
                    // it again.
                    this.set_top.set_enable_touch(false);

                    set_official_site = new CUiGarageOfficialSite();
                    set_official_site.initialize();
                    mode = (int)eMODE.OFFICIAL_SITE;
                }
                break;

            //ユーザー名 
            case BTN_USER_NAME:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Top touch stays disabled until updateUSER_NAME enables it again.
                    this.set_top.set_enable_touch(false);
                    set_user_name = new CUiGarageUserName();
                    set_user_name.initialize();
                    mode = (int)eMODE.USER_NAME;
                }
                break;

            //プラチナコイン
            case BTN_PLATINA_COIN:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Top touch stays disabled until update_platina_coin enables it again.
                    this.set_top.set_enable_touch(false);
                    set_platina_coin = new CUiGaragePlatinaCoin();
                    set_platina_coin.initialize();
                    mode = (int)eMODE.PLATINA_COIN;
                }
                break;

            //アイテムコード入力
            case BTN_ITEM_CODE:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Top touch stays disabled until updateITEM_CODE enables it again.
                    this.set_top.set_enable_touch(false);
                    set_item_code = new CUiGarageSetItemCode();
                    set_item_code.initialize();
                    mode = (int)eMODE.ITEM_CODE;
                }
                break;

            //友達からの招待
            case BTN_FRIEND:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Replace pattern; update_friend rebuilds the top menu.
                    this.set_top.release();
                    this.set_top = null;

                    set_friend_invite = new CUiGarageSetFriendInvite();
                    set_friend_invite.initialize();
                    mode = (int)eMODE.FRIEND;
                }
                break;

            //利用規約
            case BTN_USE_POLICY:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The URL is set before initialize(). Top touch is not disabled here, and the
                    // shared USE_POLICY/COPY_RIGHT case releases the page.
                    set_html = new CUiHtmlPage();
                    set_html.set_url("termsofuse/riyoukiyaku");
                    set_html.initialize();
                    mode = (int)eMODE.USE_POLICY;
                }
                break;

            //著作権表記
            case BTN_COPY_RIGHT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Same HTML page flow as the terms page, with a different URL.
                    set_html = new CUiHtmlPage();
                    set_html.set_url("copyright/copyrights");
                    set_html.initialize();
                    mode = (int)eMODE.COPY_RIGHT;
                }
                break;
            case BTN_DATA_CONVERT:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // CUiGarageDataConvert plays its own gray fade and ends it in its release().
                    this.set_top.set_enable_touch(false);

                    set_data_convert = new CUiGarageDataConvert();
                    set_data_convert.initialize();
                    mode = (int)eMODE.DATA_CONVERT;
                }
                break;
            case BTN_INQUIRY: // 問い合わせ
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    // The dialog opens on LAYER.DIALOG. update_inquiry reacts to its buttons, and
                    // update_inquiry_html rebuilds the same dialog with the same text.
                    dialog_inquiry = new CUiMessageWindow();
                    dialog_inquiry.initialize(13, 1, LAYER.DIALOG);
                    dialog_inquiry.set_text("メーラーを起動します。\r\n" +
                        "メール送信の際にはプライバシーポリシーを\r\n" +
                        "ご確認の上、ご送信ください。\r\n" +
                        "\r\n" +
                        "■問い合わせ対応について\r\n" +
                        "土日祝を除く月～金１０：００～１８：００\r\n" +
                        "※お問い合わせ内容によっては、返答に数日かかる場合もございます。\r\n" +
                        "あらかじめご了承ください。");
                    mode = (int)eMODE.INQUIRY;
                }
                break;
        }

        // Checked on every TOP frame after the button switch; setting RELEASE ends this screen
        // through is_end().
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            mode = (int)eMODE.RELEASE;
        }
    }

    void updateOPTION()
    {
        // EndGray pairs with the PlayGray in updateTOP, and enabling touch pairs with the
        // set_enable_touch(false) there.
        set_option.update();
        if (set_option.is_end())
        {
            set_option.release();
            set_option = null;

            FadeManager.EndGray();
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }

    void updateHELP()
    {
        // set_top is null during help, so a new top menu is created and initialized before
        // returning to TOP.
        set_help.update();
        if (set_help.is_end())
        {
            set_help.release();
            set_help = null;
            set_top = new CUiGarageSetTop();
            set_top.initialize();
            mode = (int)eMODE.TOP;
        }
    }

    void updateUSER_ICON()
    {
        // Same rebuild as updateHELP, because entering this mode released the top menu.
        set_user_icon.update();
        if (set_user_icon.is_end())
        {
            set_user_icon.release();
            set_user_icon = null;
            set_top = new CUiGarageSetTop();
            set_top.initialize();
            mode = (int)eMODE.TOP;
        }
    }

    void updateOFFICIAL_SITE()
    {
        // The top menu was kept during this mode, so only its touch is restored.
        set_official_site.update();
        if (set_official_site.is_end())
        {
            set_official_site.release();
            set_official_site = null;
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }

    void updateUSER_NAME()
    {
        // The top menu was kept, so only its touch is restored.
        set_user_name.update();
        if (set_user_name.is_end())
        {
            set_user_name.release();
            set_user_name = null;
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }

    void update_platina_coin()
    {
        // The top menu was kept, so only its touch is restored.
        set_platina_coin.update();
        if (set_platina_coin.is_end())
        {
            set_platina_coin.release();
            set_platina_coin = null;
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }
    void updateITEM_CODE()
    {
        // The top menu was kept, so only its touch is restored.
        set_item_code.update();
        if (set_item_code.is_end())
        {
            set_item_code.release();
            set_item_code = null;
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }

    void update_friend()
    {
        // Rebuilds the top menu that was released when the friend screen opened.
        set_friend_invite.update();
        if (set_friend_invite.is_end())
        {
            set_friend_invite.release();
            set_friend_invite = null;
            set_top = new CUiGarageSetTop();
            set_top.initialize();
            mode = (int)eMODE.TOP;
        }
    }

    void update_data_convert()
    {
        // CUiGarageDataConvert.release() also ends its gray fade; after that, top touch comes
        // back.
        set_data_convert.update();
        if (set_data_convert.is_end())
        {
            set_data_convert.release();
            set_data_convert = null;
            this.set_top.set_enable_touch(true);
            mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// Builds a mailto URI from an address, a subject and a multiline body template, each part
    /// appended after ? and &amp;. It hands the URI to Application.OpenURL, which opens it with the
    /// platform's handler for mailto links.
    /// </summary>
    public void OpenMailer()
    {
        string mailto = "support@inquiry.example";
        // Body lines end with a bare newline, unlike the CRLF used in the dialog text.
        string nl = "\n";
        string subject = "【問い合わせ】METAL MAX FIREWORKS";
        string model = UnityEngine.SystemInfo.deviceModel;

        System.Text.StringBuilder body = new System.Text.StringBuilder();

        body.Append("お問い合わせ内容をご記入ください。" + nl);
        body.Append("詳細な情報をご記入いただけますと幸いです。" + nl);
        body.Append(nl);
        body.Append("【お問い合わせ内容】" + nl);
        body.Append("どういう状況で、発生した現象など" + nl);
        body.Append(nl);
        body.Append("【発生日時】" + nl);
        body.Append("できるだけ近しい日時をご記入ください" + nl);
        body.Append(nl);
        body.Append("【発生頻度】" + nl);
        body.Append("何回発生したか" + nl);
        body.Append(nl);
        body.Append("【お客様の情報】" + nl);
        body.Append("以下は削除しないでください。" + nl);
        body.Append(nl);
        // Device model, OS string, user name and user id are read when the method runs and placed
        // at the end of the body.
        body.Append("システム情報：" + model + nl);
        body.Append("アプリバージョン：" + 3 + nl);
        body.Append("OS情報：" + UnityEngine.SystemInfo.operatingSystem + nl);
        body.Append("ユーザー名：" + UserWork.UserName + nl);
        body.Append("ユーザーID：" + UserWork.UserId + nl);
        body.Append(nl);
        body.Append("■問い合わせ対応について" + nl);
        body.Append("土日祝を除く月～金 10:00～18:00" + nl);
        body.Append("※お問い合わせ内容によっては、返答に数日かかる場合もございます。予めご了承ください。" + nl);

        // Uri.EscapeDataString percent-encodes line breaks, non-ASCII text and reserved
        // characters, so the subject and body stay intact as query values. Only these two parts
        // are escaped.
        string body_escape = System.Uri.EscapeDataString(body.ToString());
        subject = System.Uri.EscapeDataString(subject);
        UnityEngine.Application.OpenURL(
        "mailto:" + mailto + "?subject=" + subject + "&body=" + body_escape); // メーラーを起動
    }

    /// <summary>
    /// Waits for the dialog to end, then branches on the pressed button: GENE03 opens the mailer,
    /// GENE02 returns to TOP and HOWTO shows the HTML page. With any other button the dialog stays,
    /// and the check repeats on the next frame.
    /// </summary>
    void update_inquiry()
    {
        if (dialog_inquiry.is_end())
        {
            if (dialog_inquiry.get_press_button() == (int)BTN_ID.GENE03)
            {
                dialog_inquiry.release();
                dialog_inquiry = null;

                OpenMailer();
                // INQUIRY_MAIL lasts one update; update_inquiry_mail then returns to TOP.
                mode = (int)eMODE.INQUIRY_MAIL;
            }
            else if (dialog_inquiry.get_press_button() == (int)BTN_ID.GENE02)
            {
                dialog_inquiry.release();
                dialog_inquiry = null;
                this.set_top.set_enable_touch(true);
                mode = (int)eMODE.TOP;
            }
            else if (dialog_inquiry.get_press_button() == (int)BTN_ID.HOWTO)
            {
                dialog_inquiry.release();
                dialog_inquiry = null;
                // The dialog is released before the page opens, and update_inquiry_html recreates
                // it when the page ends, so the flow comes back to the same choice.
                set_html = new CUiHtmlPage();
                set_html.set_url(@"http://www.publisher.example/common/privacy.php");
                set_html.initialize();
                mode = (int)eMODE.INQUIRY_HTML;
            }
        }
    }

    void update_inquiry_html()
    {
        if (set_html.is_end())
        {
            set_html.release();
            set_html = null;

            dialog_inquiry = new CUiMessageWindow();
            dialog_inquiry.initialize(13, 1, LAYER.DIALOG);
            dialog_inquiry.set_text("メーラーを起動します。\r\n" +
                "メール送信の際にはプライバシーポリシーを\r\n" +
                "ご確認の上、ご送信ください。\r\n" +
                "\r\n" +
                "■問い合わせ対応について\r\n" +
                "土日祝を除く月～金１０：００～１８：００\r\n" +
                "※お問い合わせ内容によっては、返答に数日かかる場合もございます。\r\n" +
                "あらかじめご了承ください。");
            mode = (int)eMODE.INQUIRY;
        }
    }

    void update_inquiry_mail()
    {
        // Returns straight to TOP once the mailer has been opened.
        mode = (int)eMODE.TOP;
    }

    /// <summary>
    /// True once mode is RELEASE, which only the return press in updateTOP sets.
    /// </summary>
    public bool is_end()
    {
        return mode == (int)eMODE.RELEASE;
    }
}

/// <summary>
/// Dialog prefab for the first transfer step, with a single OK button. It registers itself with
/// CUiManager and uses LAYER.USER_1.
/// </summary>
public class CUiGarageDataConvertWindow01 : CUiPrefab
{
    private UnityEngine.Camera camera;

    public void initialize(int isYesNo = 1)
    {
        CUiManager.add_prefab(this);

        set_layer(LAYER.USER_1);

        // The camera stored here is passed to GL.DeleteCameraEx in release_after, so each
        // initialize needs a matching release.
        camera = GL.AddCameraUiEx(" for DataConvert1", LAYER.USER_1);
    }

    public override void load()
    {
        CUiManager.load_file("option_gaiyousyousai_hikitugi01", "textmesh");
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("option_gaiyousyousai_hikitugi01");
        // Sized by eOBJECT_ID.MAX, which gives two entries: WINDOW and BTN_OK.
        this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        this.menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(this.menu_prefab.FindObject("window_option_dialog"));
        this.menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(this.menu_prefab.FindObject("btn_dialog_ok"));

        // The OK button is wrapped again here as a separate GameObject2 in visible_object.
        this.visible_object = new GameObject2[1];
        this.visible_object[0] = new GameObject2(this.menu_prefab.FindObject("btn_dialog_ok"));
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("option_gaiyousyousai_hikitugi01");
        menu_prefab.Delete();
        GL.DeleteCameraEx(camera);
    }

    public override void start_in_before()
    {
        // The OK button's animation is stopped with StopAnim(false) in start_in_before.
        menu_object[(int)eOBJECT_ID.BTN_OK].StopAnim(false);
    }

    public override void update()
    {
    }

    /// <summary>
    /// Sets the base mode to OUT1. SendServerCoroutine then waits for is_end() before releasing
    /// this window.
    /// </summary>
    internal void begin_out()
    {
        mode = (int)MODE.OUT1;
    }

    private enum eOBJECT_ID
    {
        WINDOW,
        BTN_OK,
        MAX,
    }
}

/// <summary>
/// Shows the result of the transfer request: user id, transfer code and expiry year, month, day and
/// hour, with copy and close buttons. SetData must run before create(), because create reads the
/// inheriting fields.
/// </summary>
public class CUiGarageDataConvertWindow02 : CUiPrefab
{
    UnityEngine.Camera camera;
    private AGInheriting inheriting;

    public void initialize(int isYesNo = 1)
    {
        CUiManager.add_prefab(this);

        set_layer(LAYER.USER_1);

        camera = GL.AddCameraUiEx(" for DataConvert2", LAYER.USER_1);
    }

    internal void SetData(AGInheriting inheriting)
    {
        this.inheriting = inheriting;
    }

    public override void load()
    {
        CUiManager.load_file("option_gaiyousyousai_hikitugi02", "textmesh");
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("option_gaiyousyousai_hikitugi02");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(this.menu_prefab.FindObject("window_option_dialog"));
        menu_object[(int)eOBJECT_ID.BTN_COPY] = new GameObject2(this.menu_prefab.FindObject("btn_option_gaiyou_idcopy"));
        menu_object[(int)eOBJECT_ID.BTN_CLOSE] = new GameObject2(this.menu_prefab.FindObject("btn_option_gaiyou_toziru"));

        // UserId is converted to a string for its text. Each expiration part is written into its
        // own text object.
        string strId = System.Convert.ToString(UserWork.UserId);
        Text.Find(this.menu_prefab, "text_num_id").SetText(strId);
        Text.Find(this.menu_prefab, "text_num_code").SetText(inheriting.inheriting_code);

        Text.Find(this.menu_prefab, "text_num_toshi").SetText(inheriting.expiration_time.Year);
        Text.Find(this.menu_prefab, "text_num_tuki").SetText(inheriting.expiration_time.Month);
        Text.Find(this.menu_prefab, "text_num_hi").SetText(inheriting.expiration_time.Day);
        Text.Find(this.menu_prefab, "text_num_zikan").SetText(inheriting.expiration_time.Hour);

        this.visible_object = new GameObject2[2];
        this.visible_object[0] = new GameObject2(this.menu_prefab.FindObject("btn_option_gaiyou_idcopy"));
        this.visible_object[1] = new GameObject2(this.menu_prefab.FindObject("btn_option_gaiyou_toziru"));
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("option_gaiyousyousai_hikitugi02");
        menu_prefab.Delete();
        GL.DeleteCameraEx(camera);
    }

    public override void start_in_before()
    {
        menu_object[(int)eOBJECT_ID.BTN_COPY].StopAnim(false);
        menu_object[(int)eOBJECT_ID.BTN_CLOSE].StopAnim(false);
    }

    public override void update()
    {
    }

    internal void begin_out()
    {
        mode = (int)MODE.OUT1;
    }

    private enum eOBJECT_ID
    {
        WINDOW,
        BTN_COPY,
        BTN_CLOSE,
        MAX,
    }
}

/// <summary>
/// Flow: DATA_CONVERT_01 shows window 1 until OK. DATA_CONVERT_API lasts while SendServerCoroutine
/// runs, and DATA_CONVERT_02 shows window 2 on success. DATA_CONVERT_02_CLOSE lasts while window 2
/// goes out, and RELEASE comes when the flow is done or the request fails.
/// </summary>
public class CUiGarageDataConvert
{
    CUiGarageDataConvertWindow01 window1 = null;
    CUiGarageDataConvertWindow02 window2 = null;
    int mode = 0;
    /// <summary>
    /// Copy of the code from the API result, used for the clipboard text.
    /// </summary>
    string inheriting_code;

    /// <summary>
    /// Touch button ids compared against InputManager.GetTouchBtnId().
    /// </summary>
    private const int BTN_OK = 63;
    private const int BTN_COPY = 504;
    private const int BTN_CLOSE = 503;

    private enum eMODE
    {
        DATA_CONVERT_01,
        DATA_CONVERT_API,
        DATA_CONVERT_02,
        DATA_CONVERT_02_CLOSE,
        RELEASE,
    }

    public void initialize()
    {
        window1 = new CUiGarageDataConvertWindow01();
        window1.initialize();

        // The gray fade started here is ended in release().
        FadeManager.PlayGray(1.0f, LAYER.USER_1, 1.0f);

        mode = (int)eMODE.DATA_CONVERT_01;
    }

    /// <summary>
    /// Releases whichever window still exists and ends the gray fade in every case.
    /// </summary>
    public void release()
    {
        if (window1 != null)
        {
            window1.release();
            window1 = null;
        }

        if (window2 != null)
        {
            window2.release();
            window2 = null;
        }

        FadeManager.EndGray();
    }

    public void update()
    {
        // DATA_CONVERT_API and RELEASE have no case, so nothing is updated here while the
        // coroutine runs or after the flow ends.
        switch (mode)
        {
            case (int)eMODE.DATA_CONVERT_01:
                updateDataConvert01();
                break;

            case (int)eMODE.DATA_CONVERT_02:
                updateDataConvert02();
                break;

            case (int)eMODE.DATA_CONVERT_02_CLOSE:
                // Waits for window 2's out transition before releasing it and finishing.
                if (window2.is_end())
                {
                    window2.release();
                    window2 = null;
                    mode = (int)eMODE.RELEASE;
                }
                break;
        }
    }

    void updateDataConvert01()
    {
        window1.update();

        switch (InputManager.GetTouchBtnId())
        {
            case BTN_OK:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Plays both sounds, starts window 1's out transition and passes
                    // SendServerCoroutine to GL.StartCoroutine. The mode change stops this handler
                    // from running again, so a second OK press cannot start another request.
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.DATA_HIKITUGI);
                    window1.begin_out();
                    mode = (int)eMODE.DATA_CONVERT_API;

                    GL.StartCoroutine(SendServerCoroutine());
                }
                break;
        }
    }
    /// <summary>
    /// Requests the transfer data, waits first for the API and then for window 1's out transition,
    /// and releases window 1. It then either opens window 2 with the result or ends the flow.
    /// Because of this order, a fast reply still shows window 2 only after window 1 has gone.
    /// </summary>
    private IEnumerator SendServerCoroutine()
    {
        var ctx = AGAPI.Support.GetInheriting();

        yield return GL.StartCoroutine(ctx.WaitForAPI());

        // 待機時間(トランジション)
        while (!window1.is_end())
        {
            yield return null;
        }
        window1.release();
        window1 = null;

        if (ctx.result == AGAPI.APIResult.Success)
        {
            window2 = new CUiGarageDataConvertWindow02();
            // SetData runs before initialize, so the data is in place by the time create() reads
            // it.
            window2.SetData(ctx.value);
            window2.initialize();

            inheriting_code = ctx.value.inheriting_code;

            mode = (int)eMODE.DATA_CONVERT_02;
        }
        else
        {
            // Any result other than Success ends the flow with no second window shown.
            mode = (int)eMODE.RELEASE;
        }
    }

    void updateDataConvert02()
    {
        window2.update();

        switch (InputManager.GetTouchBtnId())
        {
            case BTN_COPY:
                if (InputManager.IsRelease())
                {
                    // Copies a labelled block with the user id and inheriting_code on
                    // CRLF-separated lines; the window stays open afterwards.
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.REGISTER);

                    ClipBoard.ExportString("あなたのＩＤ\r\n" + UserWork.UserId + "\r\n引継ぎコード\r\n" + this.inheriting_code);
                }
                break;

            case BTN_CLOSE:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CLOSE);
                    // Starts window 2's out transition; the DATA_CONVERT_02_CLOSE case releases
                    // the window once is_end() is true.
                    window2.begin_out();
                    mode = (int)eMODE.DATA_CONVERT_02_CLOSE;
                }
                break;
        }
    }

    /// <summary>
    /// True once the flow has finished; CUiGarageSet then calls release().
    /// </summary>
    public bool is_end()
    {
        return mode == (int)eMODE.RELEASE;
    }
}
