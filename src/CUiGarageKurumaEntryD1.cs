/// <summary>
/// Shows one window panel from the "left_under07" asset. initialize registers it with CUiManager,
/// load queues the file, and create instantiates it and wraps its single child. release_after
/// unregisters it, frees the file and deletes the instance.
/// </summary>
public class CUiGarageKurumaEntryD1 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	public CUiGarageKurumaEntryD1()
	{
	}

	public void initialize(int no = 0)
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("left_under07", "textmesh");
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("left_under07");
		base.menu_object = new GameObject2[1];
		base.menu_object[0] = new GameObject2(base.menu_prefab.FindObject("bg_left_top_under07"));
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("left_under07");
		base.menu_prefab.Delete();
	}
}
