/*
 * Runs the map screen's menus as a state machine that update drives once per frame, with each mode
 * value dispatching to one MainLoop method. initialize builds the parts that live for the whole
 * screen, and loading then passes through LOAD1 and LOAD2 to NORMAL. From NORMAL, touch releases
 * open the search menu or the card purchase menu, and the search menu opens further sub-menus.
 * Each sub-menu is created on entry, polled until it reports done, then released and nulled before
 * mode goes back to its parent. The owner follows progress through is_load_end, is_normal,
 * is_return, is_visible_menu and get_use_item.
 */
using UnityEngine;

// マップメニュー関連のプレハブやメニュー達を管理します。
public class CUiMap
{
	/// <summary>
	/// Declaration order matters: is_visible_menu treats SEARCH_MENU and every value declared after
	/// it as menu-open, so a new value must be placed on the correct side of SEARCH_MENU.
	/// </summary>
	enum eMODE
	{
		LOAD1,
		LOAD2,
		NORMAL,
        SEARCH_MENU,
        STATUS,
        ITEM,
        OPTION,
        DROP_ITEM,
        DIALOG_01,
        KIRIHUDA_05,
        KIRIHUDA_06,
        RELEASE,
        RETURN
	}

	// 拠点マップのトップ
	public CUiMapTop	ui_map;
	// 切り札アイコン
	private CUiKirifudaIcon	ui_kirifuda_icon;
    // 切り札購入メニュー
    CUiMapKirihudaGousei05 ui_kirifuda_mix_05;
    // 切り札融合中演出
    CUiMapKirihudaGousei06 ui_kirifuda_mix_06;
    // ユーザーステータス
    private CUiUserStatus ui_user_status;
    // メッセージウィンドウ
    private CUiSystemMessageWindow ui_message;
    // 検索メニュー
    private CUiMapSearchMenu ui_search_menu;
    // バトルステータス
    private CUiBattleStatus ui_status;
    // マップステータス
    private CUiMapStatus ui_map_status;
    // アイテムメニュー
    private CUiBattleItem ui_item;
    // オプションメニュー
    private CUiGarageSetOption ui_option;
    // ドロップアイテムメニュー
    private CUiMapDropItem ui_drop_item;
    // 撤退の確認ダイアログ
    private CUiMessageWindow ui_dialog;
    // UI2用カメラ
    private Camera layer2_camera;

    // 使用したアイテムID、使ってなかった場合は-1
    private int use_item;

    /// <summary>
    /// Set to LOAD1 by initialize, read by update and by every is_ query method.
    /// </summary>
    eMODE mode;

    public CUiMap()
	{
	}

	/// <summary>
	/// Must run before update or release, because release calls into ui_map, ui_kirifuda_icon,
	/// ui_user_status and ui_message without null checks. Only the user status load is started
	/// here; LOAD1 waits for it to finish before creating its objects.
	/// </summary>
	public void initialize()
	{
        // The returned camera is kept so that release can pass it to GL.DeleteCameraEx.
        layer2_camera = GL.AddCameraUiEx(" for MapUI", LAYER.USER_1);
        ui_map = new CUiMapTop();
        ui_map.initialize();
        ui_map.set_layer(LAYER.USER_1);
        ui_kirifuda_icon = new CUiKirifudaIcon();
        ui_kirifuda_icon.initialize();
        ui_kirifuda_icon.set_layer(LAYER.USER_1);
        ui_user_status = new CUiUserStatus();
        ui_user_status.initialize();
        ui_user_status.set_map_mode(true);
        ui_user_status.load();
        ui_message = new CUiSystemMessageWindow();
        ui_message.initialize();
        ui_message.set_layer(LAYER.USER_1);
        // The window starts hidden; set_message shows it and reset_message hides it again.
        ui_message.set_default_visible(false);

        // No item used yet. MainLoop_Item later sets 0 when the item menu ends normally and -1
        // when it is backed out of.
        use_item = -1;
        mode = eMODE.LOAD1;
	}

	public void release()
	{
		ui_map.release();
		ui_kirifuda_icon.release();
		ui_user_status.release();
		ui_message.release();

		// These menus are created only when their menu is opened, so each may be null here and is
		// checked before release.
		if( ui_search_menu != null )
		{
			ui_search_menu.release();
			ui_search_menu = null;
		}

		if( ui_status != null )
		{
			ui_status.release();
			ui_status = null;
		}

        if (ui_map_status != null)
        {
            ui_map_status.release();
            ui_map_status = null;
        }

        if (ui_item != null)
        {
            ui_item.release();
            ui_item = null;
        }

        if (ui_option != null)
        {
            ui_option.release();
            ui_option = null;
        }

        if (ui_drop_item != null)
        {
            ui_drop_item.release();
            ui_drop_item = null;
        }

        GL.DeleteCameraEx(layer2_camera);

        // Also ends the gray fade that opening the search menu starts outside the tutorial.
        FadeManager.EndGray();
	}

	public void update()
	{
		// RELEASE and RETURN have no case, so update does nothing in them; RETURN is the resting
		// state the owner detects with is_return.
		switch( mode )
		{
		case eMODE.LOAD1:
			MainLoop_Load1();
			break;
		case eMODE.LOAD2:
			MainLoop_Load2();
			break;
		case eMODE.NORMAL:
			MainLoop_Normal();
			break;
        case eMODE.SEARCH_MENU:
            MainLoop_SearchMenu();
            break;
        case eMODE.STATUS:
            MainLoop_Status();
            break;
        case eMODE.ITEM:
            MainLoop_Item();
            break;
        case eMODE.OPTION:
            MainLoop_Option();
            break;
        case eMODE.DROP_ITEM:
            MainLoop_DropItem();
            break;
        case eMODE.DIALOG_01:
            MainLoop_Dialog();
            break;
        case eMODE.KIRIHUDA_05:
            MainLoop_Kirifuda05();
            break;
        case eMODE.KIRIHUDA_06:
            MainLoop_Kirifuda06();
            break;
		}
	}

	private void MainLoop_Load1()
	{
        // Polled every frame until the user status has loaded. Only then can its objects be
        // created and placed on USER_2 with the menu button off.
        if (!ui_user_status.is_load_end())
            return;
        ui_user_status.create();
        ui_user_status.set_layer(LAYER.USER_2);
        ui_user_status.set_menu_btn(false);
        ui_user_status.set_title(4f);
        
        mode = eMODE.LOAD2;
	}

	private void MainLoop_Load2()
	{
        // Waits for the card icon to finish creating, then slides it in and enters NORMAL. From
        // then on is_load_end returns true.
        if (!ui_kirifuda_icon.is_create())
            return;

        ui_kirifuda_icon.set_in();

        mode = eMODE.NORMAL;
	}

	private void MainLoop_Normal()
	{
        // Each action runs only when the touched button id matches and IsRelease is true.
        switch (InputManager.GetTouchBtnId())
        {
            case (int)CUiMapTop.OBJECT_ID.CMD_SEARCH :
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					ui_user_status.menu_in();
					ui_user_status.set_menu_btn(false);
					// Opening the search menu also creates the battle status panel on USER_2; the
					// back button releases both together.
					ui_search_menu = new CUiMapSearchMenu();
					ui_search_menu.initialize();
					ui_status = new CUiBattleStatus();
					ui_status.initialize(LAYER.USER_2);
					ui_status.update_status_info();
					
					// The gray fade over USER_1 is skipped during the tutorial, and the back
					// button makes the same check when ending it.
					if( !Menu.IsTutorial() )
					{
						FadeManager.PlayGray(1.0f, LAYER.USER_1);
					}
					mode = eMODE.SEARCH_MENU;
					
					Menu.m_tutorial_break = true;
                }
                break;
            case (int)CUiMapTop.OBJECT_ID.CMD_KIRIFUDA :
                if( InputManager.IsRelease() )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    ui_kirifuda_mix_05 = new CUiMapKirihudaGousei05();
                    ui_kirifuda_mix_05.initialize();
                    ui_kirifuda_mix_05.set_api(false);
                    mode = eMODE.KIRIHUDA_05;
                }
                break;
        }
	}

	private void MainLoop_SearchMenu()
	{
		// Retried each frame while the status panel reports waiting, so it slides in once ready.
		if( ui_status.is_wait() )
		{
			ui_status.start_in();
		}
		
        switch (InputManager.GetTouchBtnId())
        {
            //バックボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.BACK:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Back undoes the opening steps: the user status menu goes out, the search
					// menu and status panel are released and nulled, the gray fade ends and mode
					// returns to NORMAL.
					ui_user_status.menu_out();
					ui_search_menu.release();
					ui_search_menu = null;

					ui_status.release();
					ui_status = null;

					if( !Menu.IsTutorial() )
					{
						FadeManager.EndGray();
					}
					mode = eMODE.NORMAL;

					Menu.m_tutorial_break = true;
                }
                break;
            // ステータスボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.CMD_STATUS:
                if( InputManager.IsRelease() )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Status hides both the search menu and the status panel; MainLoop_Status
                    // brings them back with set_in and start_in once the map status closes.
                    ui_search_menu.set_out();
                    ui_search_menu.set_enable_touch(false);
                    ui_status.end_out();
                    ui_map.set_enable_search_menu(false);

                    ui_map_status = new CUiMapStatus();
                    ui_map_status.initialize(LAYER.USER_3);
                    mode = eMODE.STATUS;
                }
                break;
            // バトルアイテムボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.CMD_ITEM:
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    // Unlike status, option and drop item, the item menu does not call end_out on
                    // the status panel, and MainLoop_Item calls update_status_info on it every
                    // frame while the menu is open.
                    ui_item = new CUiBattleItem();
                    ui_item.initialize(LAYER.USER_3, LAYER.USER_4, true, false);
                    ui_search_menu.set_enable_touch(false);
                    ui_map.set_enable_search_menu(false);
                    mode = eMODE.ITEM;

					Menu.m_tutorial_break = true;
                }
                break;
            // オプションボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.CMD_OPTION:
                if (InputManager.IsRelease())
                {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    ui_option = new CUiGarageSetOption();
                    ui_option.initialize(LAYER.USER_3);
                    ui_status.end_out();
                    ui_search_menu.set_enable_touch(false);
                    ui_map.set_enable_search_menu(false);
                    mode = eMODE.OPTION;
                }
                break;
            // ドロップアイテムボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.CMD_DROPITEM:
                if (InputManager.IsRelease())
                {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    ui_drop_item = new CUiMapDropItem();
                    ui_drop_item.initialize(LAYER.USER_3);
                    ui_status.end_out();
                    ui_search_menu.set_enable_touch(false);
                    ui_map.set_enable_search_menu(false);
                    mode = eMODE.DROP_ITEM;
                }
                break;
                //撤退ボタン
            case (int)CUiMapSearchMenu.OBJECT_ID.CMD_ESCAPE:
                if (InputManager.IsRelease())
                {
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                    // The retreat dialog sits on LAYER.DIALOG. Only the search menu's touch is
                    // turned off while it is open, and MainLoop_Dialog decides the outcome.
                    ui_dialog = new CUiMessageWindow();
                    ui_dialog.initialize(0, 1, LAYER.DIALOG);
                    ui_dialog.set_text("探索を途中であきらめた場合、\r\n使用した道具・切り札・燃料は戻りません。\r\nまた、バトルで得た金庫を持ち帰る事ができません。\r\n探索をあきらめますか？");
                    ui_search_menu.set_enable_touch(false);
                    mode = eMODE.DIALOG_01;
                }
                break;
        }
	    
	}

    private void MainLoop_Status()
    {
        ui_map_status.update();
        // When the map status ends, it is released. The search menu, its touch, the status panel
        // and the map's search-menu flag are all restored before mode goes back to SEARCH_MENU.
        if (ui_map_status.is_end())
        {
            ui_map_status.release();
            ui_map_status = null;


            ui_search_menu.set_in();
            ui_search_menu.set_enable_touch(true);
            ui_status.start_in();
            ui_map.set_enable_search_menu(true);
            mode = eMODE.SEARCH_MENU;
        }
    }

    private void MainLoop_Item()
    {
        ui_item.update();
        ui_status.update_status_info();
        // Backing out is checked before is_end and returns early, so a frame where both hold
        // counts as no item used (-1).
        if (ui_item.is_return())
        {
            ui_item.release();
            ui_item = null;

            use_item = -1;
            ui_search_menu.set_enable_touch(true);
            ui_map.set_enable_search_menu(true);
            mode = eMODE.SEARCH_MENU;
            return;
        }
        
        if (ui_item.is_end())
        {
            ui_item.release();
            ui_item = null;

            // 0 marks that the item menu ended normally; the owner reads it with get_use_item and
            // clears it with reset_use_item.
            use_item = 0;
            ui_search_menu.set_enable_touch(true);
            ui_map.set_enable_search_menu(true);
            mode = eMODE.SEARCH_MENU;
        }
    }

    private void MainLoop_Option()
    {
        ui_option.update();
        if (ui_option.is_end())
        {
            ui_option.release();
            ui_option = null;
            // start_in undoes the end_out call made on the status panel when the option menu was
            // opened.
            ui_status.start_in();
            ui_search_menu.set_enable_touch(true);
            ui_map.set_enable_search_menu(true);
            mode = eMODE.SEARCH_MENU;
        }
    }

    private void MainLoop_DropItem()
    {
        ui_drop_item.update();
        if (ui_drop_item.is_end())
        {
            ui_drop_item.release();
            ui_drop_item = null;
            // Same return path as MainLoop_Option: the panel hidden on entry is brought back and
            // search menu touch is restored.
            ui_status.start_in();
            ui_search_menu.set_enable_touch(true);
            ui_map.set_enable_search_menu(true);
            mode = eMODE.SEARCH_MENU;
        }
    }

    private void MainLoop_Dialog()
    {

        // Nothing happens until the dialog ends. A pressed button id of 63 slides the search menu
        // out with touch off and sets RETURN for the owner to detect. An id of 62 closes the
        // dialog and restores search menu touch. Any other id leaves the ended dialog in place to
        // be checked again next frame.
        if (ui_dialog.is_end())
        {
            if (ui_dialog.get_press_button() == 63)
            {
                ui_dialog.release();
                ui_dialog = null;

                ui_search_menu.set_out();
                ui_search_menu.set_enable_touch(false);
                mode = eMODE.RETURN;
            }
            else if (ui_dialog.get_press_button() == 62)
            {
                ui_dialog.release();
                ui_dialog = null;

                ui_search_menu.set_enable_touch(true);
                mode = eMODE.SEARCH_MENU;
            }
        }
    }

    private void MainLoop_Kirifuda05()
    {
        ui_kirifuda_mix_05.update();
        // When a purchase finishes, the menu is released and a fresh one is built with
        // set_api(false), the icon is refreshed, and mode stays KIRIHUDA_05. Only is_return leads
        // back to NORMAL.
        if(ui_kirifuda_mix_05.is_end())
        {
            ui_kirifuda_mix_05.release();
            ui_kirifuda_mix_05 = null;
            ui_kirifuda_mix_05 = new CUiMapKirihudaGousei05();
            ui_kirifuda_mix_05.initialize();
            ui_kirifuda_mix_05.set_api(false);
            ui_kirifuda_icon.update_kirihuda();
            mode = eMODE.KIRIHUDA_05;
            return;
        }
        else if (ui_kirifuda_mix_05.is_return())
        {
            ui_kirifuda_mix_05.release();
            ui_kirifuda_mix_05 = null;
            mode = eMODE.NORMAL;
        }
    }

    private void MainLoop_Kirifuda06()
    {
        // Entered only through start_kirihuda_06. When the effect ends, the icon is refreshed and
        // mode returns to NORMAL.
        ui_kirifuda_mix_06.update();
        if (ui_kirifuda_mix_06.is_end())
        {
            ui_kirifuda_mix_06.release();
            ui_kirifuda_mix_06 = null;
            ui_kirifuda_icon.update_kirihuda();
            mode = eMODE.NORMAL;
        }
    }

    //上画面を操作可能にするか
    public void set_touch_enabled( bool b )
	{
		// The null checks let this be called before initialize, or while the search menu is
		// closed.
		if( ui_map != null ) ui_map.set_enable_touch( b );
		if( ui_search_menu != null ) ui_search_menu.set_enable_touch( b );
		if (ui_kirifuda_icon != null) ui_kirifuda_icon.set_enable_touch(b);
	}

	public void out_menu()
	{
		// Slides the map menu and the card icon out together; in_menu slides both back in.
		ui_map.out_menu();
		ui_kirifuda_icon.set_out();
	}

	public void in_menu()
	{
		ui_map.in_menu();
		ui_kirifuda_icon.set_in();
	}

	public int get_use_item()
	{
		return use_item;
	}

	public void reset_use_item()
	{
		use_item = -1;
	}

	public bool is_visible_menu()
	{
		// Relies on enum order: LOAD1, LOAD2 and NORMAL give false; SEARCH_MENU through RETURN,
		// including KIRIHUDA_05 and KIRIHUDA_06, give true.
		if( (int)eMODE.SEARCH_MENU <= (int)mode )
		{
			return true;
		}
		return false;
	}

    //メッセージ表示
    public void set_message(string pStr, bool pIcon)
    {
        // Shows the window at offset (0, -70) and slides it in. The set_delete(-1.0f) call is a
        // default that the three-argument overload or set_delete_message replaces afterwards.
        ui_message.set_visible(true);
        ui_message.set_window_pos(0, -70);
        ui_message.set_text(pStr);
        ui_message.set_icon(pIcon);
        ui_message.set_in();
        ui_message.set_visible_text_all(false);
        ui_message.set_delete(-1.0f);
    }

    //メッセージ表示
    public void set_message(string pStr, bool pIcon, float pDelete)
    {
        // Order matters: the two-argument call sets -1.0f first, and pDelete then overwrites it.
        this.set_message(pStr, pIcon);
        ui_message.set_delete(pDelete);
    }

    //メッセージ消え始め時間
    public void set_delete_message(float sec)
    {
        ui_message.set_delete(sec);
    }

    public void reset_message()
    {
        // Hides the window and clears its text and icon; the window stays created for the next
        // set_message.
        ui_message.set_visible(false);
        ui_message.set_text(string.Empty);
        ui_message.set_icon(false);
    }

    //切り札融合中演出
    public void start_kirihuda_06(int pMenu, int pIndex)
    {
        // A new effect object is built on each call. Mode KIRIHUDA_06 blocks NORMAL input until
        // MainLoop_Kirifuda06 sees the effect end.
        ui_kirifuda_mix_06 = new CUiMapKirihudaGousei06();
        ui_kirifuda_mix_06.initialize(LAYER.USER_2, pMenu, pIndex);
        mode = eMODE.KIRIHUDA_06;
    }

    public bool is_normal()
    {
        if (mode == eMODE.NORMAL)
            return true;

        return false;
    }

    public bool is_return()
    {
        if (mode == eMODE.RETURN)
            return true;

        return false;
    }

    public bool is_load_end()
    {
        // True from NORMAL onward, including every menu mode, once both load stages have passed.
        if (mode == eMODE.LOAD1 || mode == eMODE.LOAD2)
            return false;

        return true;
    }

    // 切り札情報更新
    public void update_kirihuda_icon()
    {
        if (ui_kirifuda_icon != null)
        {
            // If the icon has been slid out, it is slid back in; otherwise its card data is
            // refreshed in place.
            if (ui_kirifuda_icon.is_menu_out())
                ui_kirifuda_icon.set_in();
            else
                ui_kirifuda_icon.update_kirihuda();
        }
    }
}
