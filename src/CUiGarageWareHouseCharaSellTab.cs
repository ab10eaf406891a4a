//==============================================================================
/**
@brief	キャラクター売却モード時に、選択しているタブのボタン
**/
//==============================================================================
public class CUiGarageWareHouseCharaSellTab : CUiPrefab
{
	//==========================================================================
	//==========================================================================
	private enum eOBJECT_ID
	{
		BTN_SELL = 0,

		MAX
	}
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void initialize()
	{
		// Registers with the UI manager; release_after removes the registration again.
		CUiManager.add_prefab(this);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void load()
	{
		// Loads the file that create instantiates; release_after frees it under the same name.
		CUiManager.load_file("soko_tab_baikyaku", null);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object("soko_tab_baikyaku");
	
		// MAX is 1, so menu_object holds only the sell button.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.BTN_SELL] = new GameObject2(menu_prefab.FindObject("btn_souko_baikyaku"));
	}
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("soko_tab_baikyaku");

		// The prefab is deleted after its file has been released.
		menu_prefab.Delete();
	}
}
