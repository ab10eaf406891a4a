/*
 * Prefab for the scrolling parts list on the return vehicle screen. It loads three files, builds a
 * scroll over the list area, and reports the selected row and that row's button sub id.
 */
using UnityEngine;

public class CUiGarageRentalReturnKurumaR : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	public CUiGarageRentalReturnKurumaR()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("list_rentalhenkyaku_area");
		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_rentalhenkyaku_area");
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
		scroll.set_scroll_rest(580, 174, 1123, 581);
	}

	/// <summary>
	/// Releases the same three files that load requested, then the prefab and the scroll.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_rentalhenkyaku_area");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");
		menu_prefab.Delete();
		scroll.release();
	}

	public override void update()
	{
	}

	public int get_select_parts(int a)
	{
		// Returns the sub id stored on the row's main button, which CUiGarageRentalReturnKuruma
		// uses as an equipment slot index.
		GameObject2 list_object = get_scroll().get_list_object(a);
		return list_object.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
	}

	public int get_select_id()
	{
		// Returns -1 before the prefab exists, which CUiGarageRentalReturnKuruma treats as no
		// selection.
		if (is_create())
		{
			return scroll.get_select_id();
		}
		return -1;
	}
}
