/*
 * Runs the garage's main menu bar. create builds the cached "mainmenu" object, looks up nine of
 * its parts, and adds a dedicated camera. Each update reads the touched button. One button toggles
 * the menu open or closed through local_menu_open and local_menu_close, tracked by
 * m_add_keep_state. The other buttons disable touch and record their id in m_press_button, which
 * the caller must read through get_press_button after that update, since each update first clears
 * it to 0. set_active_* marks one button as the current screen by renaming its wait and keep
 * clips, and m_button_checker remembers that button so its clips follow open and close. During the
 * tutorial the menu highlights a button and refuses to close.
 */
using UnityEngine;

public class CUiGarageMenu : CUiPrefab
{
	private Camera m_camera_ui;

	private GameObject2 m_button_checker;

	/// <summary>
	/// Button id released in the latest update, or 0; it lasts for one frame only.
	/// </summary>
	private int m_press_button;

	private bool m_is_enable_menu;

	/// <summary>
	/// True while the menu is open; it decides whether the toggle button opens or closes.
	/// </summary>
	private bool m_add_keep_state;

	private enum eOBJECT_ID
	{
		GARAGE,
		TEAM,
		KURUMA,
		CHARA,
		SOKO,
		GACHA,
		TOWN,
		BLACK,
		MARK,
		MAX
	}

	public override void initialize()
	{
		m_button_checker = null;
		m_add_keep_state = false;
		m_is_enable_menu = true;
	}

	public override void load()
	{
		CUiCacheLoader.add_file("mainmenu");
	}

	public override void create()
	{
		CUiManager.add_prefab(this);
		base.menu_prefab = CUiCacheLoader.create_object("mainmenu", null);
		menu_prefab.SetLayer(LAYER.USER_5);
		menu_object = new GameObject2[9];
		FindList.Set(menu_prefab, ref menu_object, new FindList(0, "btn_menu_garage"), new FindList(1, "btn_gmenu_team"), new FindList(2, "btn_menu_kuruma"), new FindList(3, "btn_menu_chara"), new FindList(4, "btn_menu_soko"), new FindList(5, "btn_menu_gacha"), new FindList(6, "btn_menu_map"), new FindList(7, "menu_bk"), new FindList(8, "icon_newmark_garage_ui"));
		visible_object = new GameObject2[1];
		// The new mark is both a looked-up part and the object in visible_object.
		visible_object[0] = menu_object[8];
		m_camera_ui = GL.AddCameraUiEx(" for GarageMenu", LAYER.USER_5);
		m_camera_ui.depth = 13f;
		mode = 6;
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiCacheLoader.remove_file("mainmenu");
		base.menu_prefab.Delete();
		GL.DeleteCameraEx(m_camera_ui);
	}

	public override void create_after()
	{
		menu_object[8].SetVisible(false);
		mode = 6;
	}

	public override void start_in_after()
	{
		menu_object[8].SetVisible(CUiGarageTopMenu.ChallengeHuntNewIconCheck());
		if (m_button_checker != null)
		{
			m_button_checker.SetAnimClip("006");
		}
	}

	public override void update()
	{
		// Points the tutorial at the menu button that matches the current tutorial step.
		switch (Menu.m_tutorial_btn)
		{
		case Menu.TUTORIAL_BTN.MENU_SOUKO:
			Menu.SetTutorialButton(menu_object[4].m_obj);
			break;
		case Menu.TUTORIAL_BTN.MENU_KURUMA:
			Menu.SetTutorialButton(menu_object[2].m_obj);
			break;
		case Menu.TUTORIAL_BTN.MENU_TOWN:
			Menu.SetTutorialButton(menu_object[6].m_obj);
			break;
		case Menu.TUTORIAL_BTN.MENU_GARAGE:
			Menu.SetTutorialButton(menu_object[0].m_obj);
			break;
		}
		m_press_button = 0;
		// Releasing on no button, or on an id not listed, closes the menu.
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			if (InputManager.IsRelease())
			{
				local_menu_close();
			}
			break;
		case 2:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// Button 2 toggles: it opens when closed and closes when open.
				if (!m_add_keep_state)
				{
					local_menu_open();
					Menu.m_tutorial_break = true;
				}
				else
				{
					local_menu_close();
				}
			}
			break;
		case 3:
			if (InputManager.IsRelease())
			{
				// Touch is turned off so the choice cannot be changed before the caller acts on
				// it.
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 3;
			}
			break;
		case 604:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 604;
			}
			break;
		case 4:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 4;
				Menu.m_tutorial_break = true;
			}
			break;
		case 5:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 5;
			}
			break;
		case 6:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 6;
				Menu.m_tutorial_break = true;
			}
			break;
		case 7:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 7;
			}
			break;
		case 8:
			if (InputManager.IsRelease())
			{
				menu_prefab.SetTouchEnabled(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_press_button = 8;
			}
			break;
		default:
			if (InputManager.IsRelease())
			{
				local_menu_close();
			}
			break;
		}
	}

	public int get_press_button()
	{
		return m_press_button;
	}

	private void local_menu_open()
	{
		// Opening is refused while already open or after set_enable_menu(false).
		if (!m_add_keep_state && m_is_enable_menu)
		{
			base.menu_prefab.SetAnimClip("001", true);
			if (m_button_checker != null)
			{
				m_button_checker.SetAnimClip("005");
			}
			menu_object[8].SetVisible(false);
			// During the tutorial the camera's touch setting is left unchanged.
			if (!Menu.IsTutorial())
			{
				InputManager.SetTouchDisableEx(m_camera_ui, true);
			}
			menu_prefab.SetTouchEnabled(true);
			m_add_keep_state = true;
			mode = 5;
		}
	}

	private void local_menu_close()
	{
		// During the tutorial, or when already closed, nothing changes.
		if (Menu.IsTutorial() || !m_add_keep_state)
		{
			return;
		}
		// The seven buttons play "004" and the backdrop plays "003" to fold the menu away.
		menu_object[0].SetAnimClip("004");
		menu_object[1].SetAnimClip("004");
		menu_object[2].SetAnimClip("004");
		menu_object[3].SetAnimClip("004");
		menu_object[4].SetAnimClip("004");
		menu_object[5].SetAnimClip("004");
		menu_object[6].SetAnimClip("004");
		menu_object[7].SetAnimClip("003");
		if (m_button_checker != null)
		{
			m_button_checker.SetAnimClip("008");
		}
		menu_object[8].SetVisible(false);
		InputManager.SetTouchDisableEx(m_camera_ui, false);
		menu_prefab.SetTouchEnabled(false);
		SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
		m_add_keep_state = false;
	}

	/// <summary>
	/// Clears the current-screen mark and sets every part's default clip without animating a close;
	/// unlike local_menu_close, it plays no sound.
	/// </summary>
	public void reset_menu()
	{
		set_active_none();
		menu_object[0].SetAnimClip();
		menu_object[1].SetAnimClip();
		menu_object[2].SetAnimClip();
		menu_object[3].SetAnimClip();
		menu_object[4].SetAnimClip();
		menu_object[5].SetAnimClip();
		menu_object[6].SetAnimClip();
		menu_object[7].SetAnimClip();
		menu_object[8].SetVisible(false);
		if (!Menu.IsTutorial())
		{
			InputManager.SetTouchDisableEx(m_camera_ui, false);
		}
		menu_prefab.SetTouchEnabled(false);
		m_add_keep_state = false;
	}

	public void set_active_team()
	{
		set_active_index(1);
	}

	public void set_active_kuruma()
	{
		set_active_index(2);
	}

	public void set_active_chara()
	{
		set_active_index(3);
	}

	public void set_active_soko()
	{
		set_active_index(4);
	}

	public void set_active_gacha()
	{
		set_active_index(5);
	}

	public void set_active_town()
	{
		set_active_index(6);
	}

	private void set_active_none()
	{
		m_button_checker = null;
		// Covers all nine parts; those without a ControlButton, such as the backdrop, are skipped,
		// and the rest get the normal wait and keep clips "002" and "003".
		for (int i = 0; i < 9; i++)
		{
			ControlButton component = menu_object[i].GetComponent<ControlButton>();
			if (component != null)
			{
				component.m_wait.name = "002";
				component.m_keep.name = "003";
			}
		}
	}

	/// <summary>
	/// Resets every button first, so at most one button carries the active clips "006" and "007".
	/// </summary>
	private void set_active_index(int index)
	{
		set_active_none();
		m_button_checker = menu_object[index];
		ControlButton component = m_button_checker.GetComponent<ControlButton>();
		component.m_wait.name = "006";
		component.m_keep.name = "007";
	}

	/// <summary>
	/// Blocks only opening; an open menu can still close.
	/// </summary>
	public void set_enable_menu(bool is_enable)
	{
		m_is_enable_menu = is_enable;
	}
}
