/// <summary>
/// Shows the "list_kurumashinki_area" list panel and wraps its "list_listarea" child. initialize
/// registers it with CUiManager, load queues the file, create builds it, and release_after
/// unregisters it, frees the file and deletes it.
/// </summary>
public class CUiGarageKurumaEntryR1 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	public CUiGarageKurumaEntryR1()
	{
	}

	public void initialize(int no = 0)
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("list_kurumashinki_area", "textmesh");
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("list_kurumashinki_area");
		base.menu_object = new GameObject2[1];
		base.menu_object[0] = new GameObject2(base.menu_prefab.FindObject("list_listarea"));
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_kurumashinki_area");
		base.menu_prefab.Delete();
	}
}
