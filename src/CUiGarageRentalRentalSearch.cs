/*
 * Shows a rental search panel with minimum and maximum money readouts and two mutually exclusive
 * search buttons, and drives a separate range dialog through a stepped sequence in update.
 * initialize registers the panel and stores the values. create builds the objects and must run
 * before set_min_money, set_max_money or set_search_type_is_all, because those index the arrays it
 * fills. open_search_dialog starts the sequence at step 0. The sequence loads and shows the
 * dialog, waits at step 3 until close_seroch_dialog moves it to 4, then hides and deletes the
 * dialog and clears the open flag.
 */
using UnityEngine;

public class CUiGarageRentalRentalSearch : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		BTN_ALL,
		BTN_FRIEND,
		MAX
	}

	private enum eNUM_ID
	{
		NUM_MIN_KINGAKU,
		NUM_MAX_KINGAKU,
		MAX
	}

	private int m_min_money;

	private int m_max_money;

	private bool m_is_open_search;

	/// <summary>
	/// Range dialog step: 0 load, 1 build once the file is loaded, 2 wait for the opening clip, 3
	/// idle until closed, 4 start the closing clip, 5 wait and tear down.
	/// </summary>
	private int m_search_seq;

	/// <summary>
	/// Mode given to initialize; only the value 2 selects the all-search button, and any other
	/// value selects the friend-search button.
	/// </summary>
	private int m_mode;

	private GameObject2 m_search_prefab;

	private GameObject2[] m_search_object;

	private TextureNum[] m_search_texture_num = new TextureNum[2];

	public void initialize(int a_min, int a_max, int a_mode)
	{
		CUiManager.add_prefab(this);
		m_min_money = a_min;
		m_max_money = a_max;
		m_mode = a_mode;
		m_is_open_search = false;
	}

	public override void load()
	{
		CUiManager.load_file("rental_search", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("rental_search");
		// Three slots in eOBJECT_ID order: window, all-search button, friend-search button.
		menu_object = new GameObject2[3];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("win_search"));
		menu_object[1] = new GameObject2(menu_prefab.FindObject("btn_all_search"));
		menu_object[2] = new GameObject2(menu_prefab.FindObject("btn_rtank_kensaku_frekarasagasu"));
		m_search_texture_num[0] = TextureNum.Find(menu_prefab, "rental_saitei_num");
		m_search_texture_num[1] = TextureNum.Find(menu_prefab, "rental_saikou_num");
		m_search_texture_num[0].SetNum(m_min_money);
		m_search_texture_num[1].SetNum(m_max_money);
		// The friend button starts hidden and untouchable; start_in_before and start_in_after then
		// set both buttons from m_mode.
		menu_object[2].SetVisible(false);
		menu_object[2].SetTouchEnabled(false);
	}

	public override void start_in_before()
	{
		if (m_mode == 2)
		{
			set_search_type_is_all(true);
		}
		else
		{
			set_search_type_is_all(false);
		}
	}

	public override void start_in_after()
	{
		if (m_mode == 2)
		{
			set_search_type_is_all(true);
		}
		else
		{
			set_search_type_is_all(false);
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("rental_search");
		menu_prefab.Delete();
	}

	public override void update()
	{
		if (!m_is_open_search)
		{
			return;
		}
		switch (m_search_seq)
		{
		case 0:
		{
			// Opening flips the two touch flags on the front camera, and step 5 sets both back to
			// the opposite values.
			Camera component = GL.m_camera_f.GetComponent<Camera>();
			InputManager.SetTouchDisableEx(component, a_is: true);
			InputManager.SetTouchDisable(component, a_is: false);
			CUiManager.load_file("rental_range_dialog");
			m_search_seq = 1;
			break;
		}
		case 1:
		{
			// The step stays at 1 across frames until CUiManager reports that loading has
			// finished.
			if (!CUiManager.is_file_load_end())
			{
				break;
			}
			m_search_prefab = CUiManager.create_object("rental_range_dialog");
			m_search_prefab.FindText("text_announce").SetText("検索範囲条件");
			m_search_prefab.SetLayer(LAYER.DIALOG);
			m_search_object = new GameObject2[4];
			FindList.Set(m_search_prefab, ref m_search_object, new FindList[4]
			{
				new FindList(0, "win_rental_slide"),
				new FindList(1, "btn_rtank_zentaikarasagasu"),
				new FindList(2, "btn_rtank_frekarasagasu"),
				new FindList(3, "text_announce")
			});
			// The buttons and announce text stay hidden while clip 001 plays; step 2 reveals them
			// once it ends.
			m_search_object[0].SetAnimClip("001", false);
			m_search_object[1].SetVisible(false);
			m_search_object[1].SetTouchEnabled(false);
			m_search_object[2].SetVisible(false);
			m_search_object[2].SetTouchEnabled(false);
			m_search_object[3].SetVisible(false);
			m_search_seq = 2;
			FadeManager.PlayGray(1f, LAYER.DIALOG);
			break;
		}
		case 2:
			if (m_search_object[0].IsAnimEnd("001"))
			{
				m_search_object[1].SetVisible(true);
				m_search_object[1].SetTouchEnabled(true);
				m_search_object[2].SetVisible(true);
				m_search_object[2].SetTouchEnabled(true);
				m_search_object[3].SetVisible(true);
				m_search_object[0].SetAnimClip("002", false);
				m_search_seq = 3;
			}
			break;
		case 3:
			break;
		// Reached only through close_seroch_dialog, which moves step 3 to 4; the gray fade started
		// in step 1 ends here.
		case 4:
			m_search_object[0].SetAnimClip("003", false);
			m_search_object[1].SetVisible(false);
			m_search_object[1].SetTouchEnabled(false);
			m_search_object[2].SetVisible(false);
			m_search_object[2].SetTouchEnabled(false);
			m_search_object[3].SetVisible(false);
			m_search_seq = 5;
			FadeManager.EndGray();
			break;
		case 5:
			if (m_search_object[0].IsAnimEnd("003"))
			{
				Camera component2 = GL.m_camera_f.GetComponent<Camera>();
				InputManager.SetTouchDisableEx(component2, a_is: false);
				InputManager.SetTouchDisable(component2, a_is: true);
				// Resetting the step to 0 and clearing the flag lets open_search_dialog run the
				// whole sequence again.
				CUiManager.release_file("rental_range_dialog");
				m_search_prefab.Delete();
				m_search_object = null;
				m_is_open_search = false;
				m_search_seq = 0;
			}
			break;
		}
	}

	public void set_min_money(int a_money)
	{
		m_search_texture_num[0].SetNum(a_money);
	}

	public void set_max_money(int a_money)
	{
		m_search_texture_num[1].SetNum(a_money);
	}

	/// <summary>
	/// Shows and enables exactly one of the two search buttons: true picks the all-search button,
	/// false the friend-search one.
	/// </summary>
	public void set_search_type_is_all(bool a)
	{
		menu_object[1].SetVisible(a);
		menu_object[1].SetTouchEnabled(a);
		menu_object[2].SetVisible(!a);
		menu_object[2].SetTouchEnabled(!a);
	}

	/// <summary>
	/// update ignores the dialog until this sets the flag; the sequence then begins by loading the
	/// dialog file.
	/// </summary>
	public void open_search_dialog()
	{
		m_is_open_search = true;
		m_search_seq = 0;
	}

	public void close_seroch_dialog()
	{
		// Closing is accepted only once the dialog is fully open at step 3; calls at any other
		// step are ignored.
		if (m_search_seq == 3)
		{
			m_search_seq = 4;
		}
	}
}
