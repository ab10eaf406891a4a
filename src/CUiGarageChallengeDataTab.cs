/// <summary>
/// Shows a single tab button object from the challengezukan_tab prefab. load loads the file, create
/// builds the prefab and finds the button, and release_after removes the prefab and releases the
/// file. update does nothing.
/// </summary>
public class CUiGarageChallengeDataTab : CUiPrefab
{
	enum eOBJECT_ID :int
	{
		WINDOW = 0,
		
		MAX
	}
	
	public CUiGarageChallengeDataTab()
	{
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	
	public override void load()
	{
		CUiManager.load_file("challengezukan_tab");
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("challengezukan_tab");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("btn_charengsenter_zukan_partstab"));
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("challengezukan_tab");
		
		menu_prefab.Delete();
	}
	
	public override void update()
	{
	}
}
