/// <summary>
/// Builds a scrolling vehicle list panel and one button from three asset files, with a CUiScroll
/// that starts at the row passed to the constructor. Callers read the highlighted row through
/// get_select_id and a row's slot value through get_select_parts; both need create to have run.
/// </summary>
public class CUiGarageKurumaEntryR2 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		BTN_NAMAETOUROKU,
		MAX
	}

	private int m_select;

	public CUiGarageKurumaEntryR2(int select)
	{
		this.m_select = select;
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("list_kurumamain01_area", null);
		CUiManager.load_file("list_cursor01", null);
		CUiManager.load_file("list_kuruma01_list", null);
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("list_kurumamain01_area");
		// Index 0 holds the list area and index 1 the button, matching the FindList entries below.
		base.menu_object = new GameObject2[2];
		FindList.Set(base.menu_prefab, ref base.menu_object, new FindList[]
		{
			new FindList(0, "list_listarea"),
			new FindList(1, "btn_1C_omakase")
		});
		this.scroll = new CUiScroll();
		this.scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, base.menu_prefab, 0, 100, this.m_select);
		this.scroll.set_scroll_rest(578, 174, 1124, 574);
		base.menu_object[1].SetUV(0f, 3f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_kurumamain01_area");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");
		base.menu_prefab.Delete();
		this.scroll.release();
	}

	public int get_select_parts(int index)
	{
		GameObject2 list_object = this.get_scroll().get_list_object(index);
		// Each row's list button carries the row's value in its ControlButton.m_sub_id.
		return list_object.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
	}

	public int get_select_id()
	{
		if (this.is_create())
		{
			return this.scroll.get_select_id();
		}
		// Returns -1 until create has built the scroll.
		return -1;
	}
}
