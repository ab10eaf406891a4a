/*
 * Shows the soko_tab_modechenge button and, while the tutorial step is PARTS_BUY_GOU, passes that
 * button to Menu.SetTutorialButton on every update.
 */
using UnityEngine;

public class CUiGarageWareHousePartsTab1 : CUiPrefab
{
	
	//--------------------------------------------------------------------

	public CUiGarageWareHousePartsTab1() {}

	//--------------------------------------------------------------------

	public override void initialize(){
		CUiManager.add_prefab(this);
	}
	
	//--------------------------------------------------------------------

	public override void load() {
		// The asset name here must match the ones in create and release_after.
		CUiManager.load_file("soko_tab_modechenge", null);
	}

	public override void create() {

		menu_prefab = CUiManager.create_object("soko_tab_modechenge");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("btn_souko_modechenge"));
	}

	public override void update(){
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.PARTS_BUY_GOU){
			Menu.SetTutorialButton(this.menu_object[(int)eOBJECT_ID.WINDOW].m_obj,null);
		}

	}

	//--------------------------------------------------------------------

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("soko_tab_modechenge");
		menu_prefab.Delete();
	}

	enum eOBJECT_ID { WINDOW, MAX }
}
