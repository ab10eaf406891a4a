/// <summary>
/// Runs the right garage list of vehicle entries: initialize stores the preselected row and part,
/// and create builds the list area and a CUiScroll of type SCROLL_TANK_INFO seeded with that row.
/// The selection getters read the m_sub_id of the chosen row's main button. The sort button's
/// texture row follows m_sort_pos, which the set_button_* methods change.
/// </summary>
public class CUiGarageKurumaEquipR1 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN = 1,
		MAX = 2
	}

	/// <summary>
	/// Texture row offset of the sort button: 0 for auto, -2 for entry, 3 for name.
	/// </summary>
	private float m_sort_pos;

	private int m_select_parts_type;

	private int m_select_id = -1;

	public void initialize(int id = 0, int buhin = -1)
	{
		CUiManager.add_prefab(this);
		m_sort_pos = 0f;
		m_select_id = id;
		m_select_parts_type = buhin;
	}

	public override void load()
	{
		CUiManager.load_file("list_kurumamain01_area");
		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_kurumamain01_area");
		menu_object = new GameObject2[2];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[1] = new GameObject2(menu_prefab.FindObject("btn_1C_omakase"));
		scroll = new CUiScroll();
		int id = m_select_id;
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, id);
		scroll.set_scroll_rest(578, 174, 1124, 574);
		set_button();
		// The part cursor is placed only when a part of 0 or more was given to initialize.
		if (m_select_parts_type >= 0)
		{
			scroll.set_cursor(m_select_parts_type);
		}
	}

	public override void update()
	{
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL)
		{
			Menu.SetTutorialScroll(scroll.get_list_area(), scroll.get_camera());
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_kurumamain01_area");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");
		menu_prefab.Delete();
		scroll.release();
	}

	public void set_button_auto()
	{
		m_sort_pos = 0f;
		set_button();
	}

	public void set_button_entry()
	{
		m_sort_pos = -2f;
		set_button();
	}

	public void set_button_name()
	{
		m_sort_pos = 3f;
		set_button();
	}

	private void set_button()
	{
		// Calls made before create only store m_sort_pos; create applies it later through
		// set_button.
		if (!(menu_prefab == null))
		{
			menu_object[1].SetUV(0f, m_sort_pos);
		}
	}

	/// <summary>
	/// Rebuilds the scroll around a new selected row; the part cursor from initialize is not
	/// applied again.
	/// </summary>
	public void change_scroll(int select_id)
	{
		scroll.release();
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, select_id);
		scroll.set_scroll_rest(578, 174, 1124, 574);
	}

	public int get_select_parts()
	{
		// Pressed list buttons report ids offset by 1000, so id 1003 reads row 3.
		int index = get_scroll_press_button() - 1000;
		GameObject2 list_object = get_scroll().get_list_object(index);
		int m_sub_id = list_object.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
		return m_sub_id;
	}

	public int get_select_parts(int index)
	{
		GameObject2 list_object = get_scroll().get_list_object(index);
		int m_sub_id = list_object.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
		return m_sub_id;
	}

	public int get_select_id()
	{
		// Returns -1 until create has run.
		if (!is_create())
		{
			return -1;
		}
		return scroll.get_select_id();
	}
}
