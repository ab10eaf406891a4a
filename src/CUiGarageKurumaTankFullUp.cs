/*
 * Shows one tank enlarged over a grayed backdrop as a modal view, driven by the step counter
 * m_seq, which update advances once per call. open() starts from step 0: the first time it goes
 * through loading (steps 1 and 2), and on later opens it jumps straight to setup (step 3), because
 * the loaded objects are kept. Step 3 builds the cameras, the tank model and the plates, step 4
 * waits for the name plate intro, and step 5 handles input. close() moves step 5 to step 6, which
 * tears down the per-open objects and returns to 0. set_tank_number must be called before open to
 * choose the tank.
 */
using UnityEngine;

internal class CUiGarageKurumaTankFullUp : CUiPrefab
{
	private CUiTank m_tank;

	private GameObject2 m_menu_save;

	private Camera m_camera_fade;

	private Camera m_camera_touch;

	private float m_depth;

	private int m_load_tank_no;

	private int m_seq;

	/// <summary>
	/// True until the first local_create finishes, so only the first open loads files and creates
	/// the menu objects.
	/// </summary>
	private bool m_local_load_start;

	/// <summary>
	/// Whether "1pageback" was already in the cache loader when loading began; it decides which
	/// loader creates that object and whether release_after must release the file itself.
	/// </summary>
	private bool m_menu_save_load;

	private TextureNum[] m_num_tank_no = new TextureNum[1];

	private Text[] m_text_tank_name = new Text[1];

	private enum eOBJECT_ID
	{
		BTN_CAMER_RESET,
		KURUMA_NAME_PLATE,
		RENTAL_PLATE,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_TANK_NAME,
		MAX
	}

	private enum eNUM_ID
	{
		NUM_TANK_NUMBER,
		MAX
	}

	/// <summary>
	/// Files are not loaded here; loading waits for the first open() call.
	/// </summary>
	public void initialize(LAYER in_layer = LAYER.USER_9, float in_depth = 7f)
	{
		m_load_tank_no = 0;
		m_layer = in_layer;
		m_depth = in_depth;
		m_seq = 0;
		m_local_load_start = true;
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
	}

	public override void create()
	{
	}

	/// <summary>
	/// Frees everything still held, whatever step the view is in; the "1pageback" file is released
	/// only if this class loaded it.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kakudai");
		if (menu_prefab != null)
		{
			menu_prefab.Delete();
		}
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
		if (m_camera_fade != null)
		{
			GL.DeleteCameraEx(m_camera_fade);
		}
		if (m_camera_touch != null)
		{
			GL.DeleteCameraEx(m_camera_touch);
		}
		if (m_menu_save != null)
		{
			m_menu_save.Delete();
		}
		if (!m_menu_save_load)
		{
			CUiManager.release_file("1pageback");
		}
	}

	public override void update()
	{
		switch (m_seq)
		{
		case 1:
			local_load_start();
			m_seq = 2;
			break;
		// Waits for every pending file load to finish before finding objects in the prefabs.
		case 2:
			if (CUiManager.is_file_load_end())
			{
				local_create();
				m_local_load_start = false;
				m_seq = 3;
			}
			break;
		case 3:
			// The cameras get rising depths, so the fade draws first, then the tank camera, then
			// the buttons; with the default depth 7 these are 7, 7.1 and 7.2.
			m_camera_fade = GL.AddCameraUiEx(" for TankFull Fade", (LAYER)(m_layer + 1));
			m_camera_fade.depth = m_depth;
			m_camera_touch = GL.AddCameraUiEx(" for TankFull HUD", m_layer);
			m_camera_touch.depth = m_depth + 0.2f;
			// The gray backdrop is drawn on layer+1, so only the fade camera sees it.
			FadeManager.PlayGray(1f, (LAYER)(m_layer + 1), 1f);
			m_tank = new CUiTank();
			m_tank.initialize((LAYER)(m_layer + 2), true, true, m_depth + 0.1f);
			m_tank.add_tank(m_load_tank_no, 0f, -250f, 0f, 2f);
			m_tank.set_target_camera();
			menu_prefab.SetVisible(true);
			menu_prefab.SetTouchEnabled(true);
			m_menu_save.SetVisible(true);
			m_menu_save.SetTouchEnabled(true);
			valnetor.GDTank tank = new valnetor.GDTank(m_load_tank_no);
			m_text_tank_name[0].SetText(tank.Name);
			// Tank numbers below 30, or 200 and above, show a numeric plate with value no % 200 +
			// 1, so 12 shows 13 and 205 shows 6; numbers 30 to 199 show the RENTAL_PLATE object
			// instead.
			if (m_load_tank_no < 30 || m_load_tank_no >= 200)
			{
				m_num_tank_no[0].SetVisible(true);
				m_num_tank_no[0].SetNum(m_load_tank_no % 200 + 1);
				menu_object[2].SetVisible(false);
			}
			else
			{
				m_num_tank_no[0].SetVisible(false);
				menu_object[2].SetVisible(true);
			}
			// The name stays hidden until the name plate's "001" clip ends in step 4.
			m_text_tank_name[0].SetVisible(false);
			menu_object[0].SetAnimClip("001");
			menu_object[0].AddAnimClip("002");
			menu_object[1].SetAnimClip("001");
			InputManager.SetTouchDisableEx(m_camera_touch, true);
			m_seq = 4;
			break;
		case 4:
			if (menu_object[1].IsAnimEnd("001"))
			{
				menu_object[1].SetAnimClip("002");
				m_text_tank_name[0].SetVisible(true);
				m_seq = 5;
			}
			break;
		case 5:
			m_tank.update();
			// Only two button ids react: 343 resets the camera and 342 closes the view. Id 342 is
			// the id that local_create gives the back button.
			switch (InputManager.GetTouchBtnId(true))
			{
			case 343:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					camera_reset();
				}
				break;
			case 342:
				if (InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					close();
				}
				break;
			}
			break;
		// Destroys only the tank and the cameras; the menu objects are just hidden so a reopen can
		// reuse them from step 3.
		case 6:
			FadeManager.EndGray();
			m_tank.release();
			m_tank = null;
			menu_prefab.SetVisible(false);
			menu_prefab.SetTouchEnabled(false);
			m_menu_save.SetVisible(false);
			m_menu_save.SetTouchEnabled(false);
			InputManager.SetTouchDisableEx(m_camera_touch, false);
			if (m_camera_touch != null)
			{
				GL.DeleteCameraEx(m_camera_touch);
				m_camera_touch = null;
			}
			if (m_camera_fade != null)
			{
				GL.DeleteCameraEx(m_camera_fade);
				m_camera_fade = null;
			}
			m_seq = 0;
			break;
		}
	}

	/// <summary>
	/// Does nothing while the view is already open or still loading.
	/// </summary>
	public void open()
	{
		if (m_seq == 0)
		{
			if (m_local_load_start)
			{
				m_seq = 1;
			}
			else
			{
				m_seq = 3;
			}
		}
	}

	/// <summary>
	/// Only takes effect in the input step, so closing during the intro is ignored.
	/// </summary>
	public void close()
	{
		if (m_seq == 5)
		{
			m_seq = 6;
		}
	}

	public bool is_open()
	{
		return m_seq != 0;
	}

	public void camera_reset()
	{
		if (m_tank != null)
		{
			m_tank.set_target_camera();
		}
	}

	public void set_tank_number(int id)
	{
		m_load_tank_no = id;
	}

	private void local_load_start()
	{
		CUiManager.load_file("kuruma_kakudai");
		// The result is also read by local_create and release_after.
		m_menu_save_load = CUiCacheLoader.is_add_file("1pageback");
		if (!m_menu_save_load)
		{
			CUiManager.load_file("1pageback");
		}
	}

	private void local_create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kakudai");
		menu_object = new GameObject2[3];
		FindList.Set(menu_prefab, ref menu_object, new FindList(0, "btn_camerareset"), new FindList(1, "garage_kurumanameber"), new FindList(2, "garage_kurumanameber_ren"));
		FindList.TextureNum(menu_prefab, ref m_num_tank_no, new FindList(0, "kuruma_kakudai_num"));
		FindList.Text(menu_prefab, ref m_text_tank_name, new FindList(0, "text_kurumaname"));
		m_text_tank_name[0].SetText("a");
		set_layer(m_layer);
		menu_prefab.SetLayer(m_layer);
		if (m_menu_save_load)
		{
			m_menu_save = CUiCacheLoader.create_object("1pageback");
		}
		else
		{
			m_menu_save = CUiManager.create_object("1pageback");
		}
		m_menu_save.SetAnimClip("002", true);
		m_menu_save.SetLayer(m_layer);
		m_menu_save.SetVisible(false);
		m_menu_save.SetTouchEnabled(false);
		// Gives the back button the id that step 5 treats as close.
		m_menu_save.FindObject("btn_1pageback").GetComponent<ControlButton>().m_id = 342;
		menu_prefab.SetVisible(false);
		menu_prefab.SetTouchEnabled(false);
	}
}
