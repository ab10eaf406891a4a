/// <summary>
/// Shared result window with garage and next buttons. The btn_id stored at initialize decides which
/// button create hides: 0 hides next, 1 hides garage, and any other value leaves both visible.
/// Other result screens create this window on their layer and release it along with their own
/// parts.
/// </summary>
public class CUiMapResultWindow : CUiPrefab
{
	public void initialize(int btn_id = 1)
	{
		CUiManager.add_prefab(this);
		this.m_btn_id = btn_id;
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_window", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_window");
		this.menu_object = new GameObject2[3];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("win_maprs"));
		this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("btn_maprs_garage"));
		this.menu_object[2] = new GameObject2(this.menu_prefab.FindObject("btn_maprs_next"));
		if (this.m_btn_id == 0)
		{
			this.menu_object[2].SetVisible(false, false);
		}
		if (this.m_btn_id == 1)
		{
			this.menu_object[1].SetVisible(false, false);
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_window");
		this.menu_prefab.Delete();
	}

	private int m_btn_id;

	private enum eOBJECT_ID
	{
		WINDOW,
		BTN_GARAGE,
		BTN_NEXT,
		MAX
	}
}
