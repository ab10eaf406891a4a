/*
 * Prefab for the character window with left and right arrow buttons. set_visible_arrow may be
 * called before create, and the stored flag is applied once the objects exist.
 */
using UnityEngine;

public class CUiGarageRentalReturnCharaW : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		LEFT_ARROW,
		RIGHT_ARROW,
		MAX
	}

	private bool m_is_disp_arrow;

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_is_disp_arrow = true;
	}

	public override void load()
	{
		CUiManager.load_file("rental_chara02");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("rental_chara02");
		menu_object = new GameObject2[3];
		FindList.Set(menu_prefab, ref menu_object, new FindList[3]
		{
			new FindList(0, "win_rental_char_tab01"),
			new FindList(1, "btn_rental_char_y_L"),
			new FindList(2, "btn_rental_char_y_R")
		});
		set_visible_arrow(m_is_disp_arrow);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("rental_chara02");
		menu_prefab.Delete();
	}

	public override void update()
	{
	}

	public void set_visible_arrow(bool a)
	{
		m_is_disp_arrow = a;
		// Before create menu_prefab is null, so only the flag is kept; create calls this again to
		// apply it to slots 1 and 2.
		if (menu_prefab != null)
		{
			menu_object[1].SetVisible(m_is_disp_arrow);
			menu_object[2].SetVisible(m_is_disp_arrow);
		}
	}
}
