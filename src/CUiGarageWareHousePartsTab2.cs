/*
 * Shows two tab buttons, sell and gousei, and keeps exactly one touchable. set_sell_mode greys and
 * locks the sell button while enabling gousei, and set_gousei_mode does the reverse. Both start_in
 * hooks reset to gousei mode, which leaves the sell button live. During tutorial step PARTS_GOU,
 * update points the tutorial at the gousei button.
 */
using UnityEngine;

public class CUiGarageWareHousePartsTab2 : CUiPrefab
{
	//--------------------------------------------------------------------

	enum eOBJECT_ID { BTN_SELL, BTN_GOUSEI, MAX }

	//--------------------------------------------------------------------

	public CUiGarageWareHousePartsTab2() {}

	//--------------------------------------------------------------------

	public override void initialize() {
		CUiManager.add_prefab(this);
	}

	//--------------------------------------------------------------------

	public override void load() {
		CUiManager.load_file("soko_tab", null);
	}

	public override void create() {
		menu_prefab = CUiManager.create_object("soko_tab");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.BTN_SELL] = new GameObject2(menu_prefab.FindObject("btn_souko_baikyaku"));
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI] = new GameObject2(menu_prefab.FindObject("btn_kuruma_gouseitab"));
	}
	
	//--------------------------------------------------------------------

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("soko_tab");
		menu_prefab.Delete();
	}
	
	//--------------------------------------------------------------------

	public override void start_in_before() {
		// Runs before and after the in step so the buttons show gousei mode whatever state they
		// were left in.
		set_gousei_mode();
	}
	
	public override void start_in_after() {
		set_gousei_mode();
	}
	
	//--------------------------------------------------------------------

	public override void update() {
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.PARTS_GOU){
			// Looks up the same named object that BTN_GOUSEI wraps, on every update while the step
			// lasts.
			Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_kuruma_gouseitab"));
		}	
	
	}
	
	//--------------------------------------------------------------------

	public void set_sell_mode() {
		// Half-grey colour and disabled touch together mark the inactive button; full white with
		// touch marks the live one.
		menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
		menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(false);
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled(true);
	}

	public void set_gousei_mode() {
		menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
		menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(true);
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled(false);
	}
}
