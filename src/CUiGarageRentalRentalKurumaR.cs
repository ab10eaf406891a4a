/// <summary>
/// Prefab for the scrolling parts list in the rental vehicle view: load and release_after pair up
/// the same three files, create builds the scroll, and the parent rebuilds it when the shown offer
/// changes.
/// </summary>
public class CUiGarageRentalRentalKurumaR : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("list_rentalcar_area");
		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_rentalcar_area");
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
		scroll.set_scroll_rest(580, 174, 1123, 581);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_rentalcar_area");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");
		menu_prefab.Delete();
		scroll.release();
	}

	public override void update()
	{
	}

	/// <summary>
	/// The rebuilt scroll keeps the list-touch setting from get_enable_scroll_button.
	/// </summary>
	public void re_create_scroll()
	{
		scroll.release();
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
		scroll.set_list_touch_enable(get_enable_scroll_button());
		scroll.set_scroll_rest(580, 174, 1123, 581);
	}

	/// <summary>
	/// Returns the m_sub_id of the row's main button, which the vehicle view uses as an equipment
	/// slot index.
	/// </summary>
	public int get_select_parts(int _CardOrder)
	{
		int sub_id = get_scroll().get_list_object(_CardOrder).FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
		return sub_id;
	}

	/// <summary>
	/// Returns -1 before create has run, which update_normal treats as no selection.
	/// </summary>
	public int get_select_id()
	{
		if (is_create())
		{
			return scroll.get_select_id();
		}
		return -1;
	}
}
