/// <summary>
/// Prefab panel that shows a dropped item's name. initialize registers it and keeps the text, and
/// load requests the layout file. create instantiates the layout and writes the stored name into
/// its text field. release_after unregisters the panel, frees the file and deletes the instance.
/// </summary>
public class CUiMapResultClearRewardData : CUiPrefab
{
	public void initialize(string item_name)
	{
		CUiManager.add_prefab(this);
		this.m_text = item_name;
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_hosyu", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_hosyu");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("mapresult"));
		this.menu_prefab.FindText("text_dropitem").SetText(this.m_text);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_hosyu");
		this.menu_prefab.Delete();
	}

	private string m_text;

	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}
}
