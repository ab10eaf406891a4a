/// <summary>
/// Shows one shop button for each customize menu entry the player has unlocked and records which
/// one is chosen. initialize fills menu_list with menu ids in display order, creates the buttons
/// and notes which position holds id 2 for the tutorial. update runs one mode per frame: MENU
/// records the pressed position in cursor, CHECK sets the inherited mode to 9 or opens a notice
/// when get_next_tank_number(0) is negative, and DIALOG waits for that notice before returning to
/// MENU. get_cursor turns the chosen position back into a menu id.
/// </summary>
public class CUiGarageCustomMenu : CUiPrefab
{
	private enum eMENU_MODE
	{
		MENU = 0,
		CHECK = 1,
		DIALOG = 2,
		MAX = 3,
	}

	private enum eOBJECT_ID
	{
		SHOP = 0,
		MAX = 1,
	}

	private CUiGarageShopButton[] shop_buttons;
	private CUiGarageNavi navi;
	private CUiMessageWindow message_window;
	/// <summary>
	/// A position in menu_list, not a menu id; button 1000 + n sets it to n.
	/// </summary>
	private int cursor;
	private int menu_num;
	/// <summary>
	/// Menu ids in display order; slots past menu_num stay -1. initialize calls add_menu at most
	/// eight times, matching menu_max.
	/// </summary>
	private int[] menu_list;
	private eMENU_MODE menu_mode;
	/// <summary>
	/// Position of the button whose menu id is 2, or -1 when that entry is not unlocked; update
	/// uses it for the tutorial step.
	/// </summary>
	private int tutorial_button;
	private int menu_max = 8;
	/// <summary>
	/// Indexed by menu id, not by button position.
	/// </summary>
	private string[] button_names = new string[] { "btn_withicon06", "btn_withicon07", "btn_withicon09", "btn_withicon23", "btn_withicon20", "btn_withicon21", "btn_withicon22", "btn_withicon08" };
	private string tex_pack = "ui_tex/tex_btn_withicon";

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		cursor = 0;
		menu_num = 0;
		menu_list = new int[menu_max];
		for (int i = 0; i < menu_max; i++)
		{
			menu_list[i] = -1;
		}
		// If only is_unlock_ana() passes, menu_list becomes {0,1,2,3,-1,-1,-1,-1}, menu_num is 4
		// and the loop below sets tutorial_button to 2.
		add_menu(0);
		add_menu(1);
		if (is_unlock_ana())
		{
			add_menu(2);
			add_menu(3);
		}
		if (is_unlock_w_engine())
		{
			add_menu(4);
		}
		if (is_unlock_wc_unit())
		{
			add_menu(5);
		}
		if (is_unlock_genkai_toppa())
		{
			add_menu(6);
			add_menu(7);
		}
		// Sized to menu_num, so buttons exist only for added entries; release_after loops over the
		// same count.
		shop_buttons = new CUiGarageShopButton[menu_num];
		tutorial_button = -1;
		for (int i = 0; i < menu_num; i++)
		{
			int id = menu_list[i];
			shop_buttons[i] = new CUiGarageShopButton();
			shop_buttons[i].initialize();
			shop_buttons[i].set_type(menu_num, i, button_names[id], tex_pack);
			if (id == 2)
			{
				tutorial_button = i;
			}
		}
		navi = new CUiGarageNavi();
		navi.initialize(700);
		CUiGarage.reset_system_message();
		menu_mode = eMENU_MODE.MENU;
	}

	public override void load()
	{
		CUiManager.load_file("shop_top", null);
		CUiManager.load_file_tex_pack(tex_pack);
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_top");
		menu_prefab.FindText("text_shoptop01").SetText("ここでは、クルマに関する改造が行えます。");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2(menu_prefab.FindObject("navi_fukidashi"));
	}

	public override void release_after()
	{
		// The loaded files, the prefab, every button, the navi and any open notice are all
		// released here.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("shop_top");
		CUiManager.release_file_tex_pack(tex_pack);
		menu_prefab.Delete();
		for (int i = 0; i < menu_num; i++)
		{
			shop_buttons[i].release_after();
		}
		navi.release();
		if (message_window != null)
		{
			message_window.release();
			message_window = null;
		}
	}

	public override void update()
	{
		// Advances the tutorial only while its step is KAIZO_ANA and the id-2 button exists. Once
		// that button reports its tutorial tap, the pointer moves down by 90 and the step clears,
		// so this block runs once.
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.KAIZO_ANA && tutorial_button != -1 && shop_buttons != null && shop_buttons[tutorial_button] != null && shop_buttons[tutorial_button].update_tutorial())
		{
			Menu.m_tutorial_pos.y += 90f;
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
		}
		switch (menu_mode)
		{
		case eMENU_MODE.MENU:
			update_menu();
			break;
		case eMENU_MODE.CHECK:
			update_check();
			break;
		case eMENU_MODE.DIALOG:
			update_dialog();
			break;
		}
	}

	public void update_menu()
	{
		// A press counts only on the release frame. Positions 0 to 6 go through CHECK, while
		// position 7 sets the inherited mode to 9 directly.
		switch (InputManager.GetTouchBtnId(false))
		{
		case 1000:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 0;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1001:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 1;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1002:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 2;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1003:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 3;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1004:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 4;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1005:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 5;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1006:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 6;
				menu_mode = eMENU_MODE.CHECK;
			}
			break;
		case 1007:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				cursor = 7;
				mode = 9;
			}
			break;
		}
	}

	public void update_check()
	{
		// Runs for a single frame: a non-negative tank number sets the inherited mode to 9, and a
		// negative one opens a notice that DIALOG then waits on.
		if (CUiGarageCustomKurumaSelect.get_next_tank_number(0) >= 0)
		{
			mode = 9;
		}
		else
		{
			message_window = new CUiMessageWindow();
			message_window.initialize(2, 1, LAYER.DIALOG);
			message_window.set_text("現在、すべてのクルマが未登録であるため、\r\n改造が行えません。\r\nクルマ画面にて、１台以上のクルマを登録してから\r\n項目を選択してください。");
			menu_mode = eMENU_MODE.DIALOG;
		}
	}

	public void update_dialog()
	{
		// Releasing the window and going back to MENU lets the player press again.
		if (message_window.is_end())
		{
			message_window.release();
			message_window = null;
			menu_mode = eMENU_MODE.MENU;
		}
	}

	private void add_menu(int id)
	{
		// There is no bounds check; the eight-call limit in initialize keeps menu_num within
		// menu_max.
		menu_list[menu_num] = id;
		menu_num++;
	}

	private bool is_unlock_ana()
	{
		return UserWork.IsUnlockAnaKaizou();
	}

	private bool is_unlock_w_engine()
	{
		return UserWork.IsUnlockWEngine();
	}

	private bool is_unlock_wc_unit()
	{
		return UserWork.IsUnlockWCUnit();
	}

	private bool is_unlock_genkai_toppa()
	{
		return UserWork.IsUnlockGenkaiToppa();
	}

	public int get_cursor()
	{
		// With menu_list {0,1,4,-1,...}, a cursor of 2 yields 4. A cursor at or past menu_num
		// reads -1.
		return menu_list[cursor];
	}
}
