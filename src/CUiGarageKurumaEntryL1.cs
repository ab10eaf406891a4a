/// <summary>
/// Shows the "kuruma_shinki" panel with a number readout for one vehicle, using the same register,
/// load, create and release order as the other entry panels. set_kuruma may run before create: it
/// stores the value, and create applies it again once the readout exists.
/// </summary>
public class CUiGarageKurumaEntryL1 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	private enum eNUM_ID
	{
		NUM_NUMBER,
		MAX
	}

	private int m_kuruma;

	private TextureNum[] dds = new TextureNum[1];

	public CUiGarageKurumaEntryL1()
	{
	}

	public void initialize(int no = 0)
	{
		CUiManager.add_prefab(this);
		// -1 means no vehicle has been given yet, so create leaves the readout at its default of
		// 1.
		this.m_kuruma = -1;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_shinki", "textmesh");
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("kuruma_shinki");
		base.menu_object = new GameObject2[1];
		base.menu_object[0] = new GameObject2(base.menu_prefab.FindObject("bg_kuruma_sinkisakusei_top"));
		this.dds[0] = TextureNum.Find(base.menu_prefab, "kurumaname_num");
		this.dds[0].SetNum(1, null);
		this.set_kuruma(this.m_kuruma);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_shinki");
		base.menu_prefab.Delete();
	}

	public void set_kuruma(int kuruma)
	{
		// Negative indices are ignored and the previous value is kept.
		if (kuruma < 0)
		{
			return;
		}
		this.m_kuruma = kuruma;
		if (base.menu_prefab == null)
		{
			return;
		}
		// Shows the index modulo 100, plus one; for example, vehicle 203 shows 4 and vehicle 0
		// shows 1.
		this.dds[0].SetNum(this.m_kuruma % 100 + 1, null);
	}
}
