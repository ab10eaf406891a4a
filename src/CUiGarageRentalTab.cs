/*
 * Shows the garage rental tab. It registers itself with CUiManager, loads and instantiates the
 * "rental_tab" file and keeps the "btn_kuruma_soubitab" object as its single WINDOW entry.
 * release_after unregisters it, unloads the file and deletes the prefab, and update has no
 * per-frame work.
 */
using UnityEngine;
using valnetor;

// ************************************************************

// ガレージ レンタルタブ

public class CUiGarageRentalTab : CUiPrefab
{
    enum eOBJECT_ID
    {
        WINDOW,

		MAX
    };

    //==================================================

    public CUiGarageRentalTab() : base()
    {
    }

    // --------------------------------------------------
    public override void initialize()
    {
        // Aplicationで使用するPrefabとして登録
        CUiManager.add_prefab(this);
    }

    // --------------------------------------------------
    public override void load()
    {
        // Loaded with a null second argument, whereas the rental-return screen passes "textmesh".
        CUiManager.load_file("rental_tab", null);
    }

    // --------------------------------------------------
    public override void create()
    {
        menu_prefab = CUiManager.create_object("rental_tab");
        
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        // Only one child is looked up, matching MAX of 1.
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("btn_kuruma_soubitab"));
    }

	// --------------------------------------------------
	public override void release_after()
	{
		// Applicationで使用するPrefabから登録解除
		CUiManager.remove_prefab(this);

		// 読み込んだリソースの解放
		CUiManager.release_file("rental_tab");

		// 生成したオブジェクトの削除
		menu_prefab.Delete();
	}

    // --------------------------------------------------
    public override void update()
    {
	}
}
