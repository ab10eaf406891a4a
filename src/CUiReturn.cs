/*
 * Builds a single back-button control from the cached "1pageback" prefab. load queues the file in
 * CUiCacheLoader, and create, once is_load_end is true, registers with CUiManager, spawns the
 * prefab, plays clip "002" and sets the mode to END. release_after undoes all three.
 */
using UnityEngine;

public class CUiReturn : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	};

	public CUiReturn()
	{
	}

	public override void initialize()
	{
	}

	public override void load()
	{
		CUiCacheLoader.add_file("1pageback");
	}

	public bool is_load_end()
	{
		return CUiCacheLoader.is_load_end();
	}

	public override void create()
	{
		CUiManager.add_prefab(this);
		menu_prefab = CUiCacheLoader.create_object("1pageback", null);
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("btn_1pageback"));
		menu_prefab.SetAnimClip("002", true);
		mode = (int)MODE.END;
	}

	public void update_tutorial()
	{
		// Only the three back-button tutorial steps attach the tutorial marker to this button; any
		// other step leaves it alone.
		switch( Menu.m_tutorial_btn ) {
		case Menu.TUTORIAL_BTN.KURUMA_BACK:
		case Menu.TUTORIAL_BTN.PARTS_BACK:
		case Menu.TUTORIAL_BTN.SOUKO_BACK:
			Menu.SetTutorialButton( menu_object[(int)eOBJECT_ID.WINDOW].m_obj, null);
			break;
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiCacheLoader.remove_file("1pageback");
		menu_prefab.Delete();
	}
}
