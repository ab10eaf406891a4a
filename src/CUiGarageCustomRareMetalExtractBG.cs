/*
 * Registers itself with CUiManager on initialize, loads and instantiates the extraction background
 * prefab, and keeps its window object. release_after unregisters it, frees the file and deletes
 * the instance.
 */
using UnityEngine;

public class CUiGarageCustomRareMetalExtractBG : CUiPrefab
{
	public CUiGarageCustomRareMetalExtractBG()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
        CUiManager.load_file("raremetal_ef_back");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("raremetal_ef_back");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("raremetal_back"));
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("raremetal_ef_back");
		menu_prefab.Delete();
	}

	private enum eOBJECT_ID
	{
        WINDOW,
        MAX
	};
}
