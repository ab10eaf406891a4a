/// <summary>
/// Special level-up panel. It shows the same level, fuel and friend comparison as the normal panel,
/// plus the old and new class names, and it starts the level-up BGM as soon as the panel is
/// created. load also requests the "textmesh" file alongside the layout.
/// </summary>
public class CUiMapResultLevelupSpecial : CUiPrefab
{
	public void initialize(int next_level)
	{
		CUiManager.add_prefab(this);
		this.m_current_level = UserWork.Lv;
		this.m_next_level = next_level;
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_classLvUP", "textmesh");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_classLvUP");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("muyou_lvup"));
		this.menu_prefab.FindText("class_original_num").SetText(this.m_current_level);
		this.menu_prefab.FindText("class_new_num").SetText(this.m_next_level);
		// Same fuel rule as the normal panel: num2 is current fuel plus the new cap plus the cap
		// gain, so fuel 30 with caps going from 50 to 55 shows 90. If current fuel is above the
		// old cap, current fuel is shown unchanged.
		int num = UserWork.GetFuelMax(this.m_next_level) - UserWork.GetFuelMax(this.m_current_level);
		int num2 = UserWork.GetFuelD() + UserWork.GetFuelMax(this.m_next_level) + num;
		if (UserWork.GetFuelMax(this.m_current_level) < UserWork.GetFuelD())
		{
			num2 = UserWork.GetFuelD();
		}
		this.menu_prefab.FindText("nenryou_original_num_bunshi").SetText(UserWork.GetFuelD());
		this.menu_prefab.FindText("nenryou_original_num_bunbo").SetText(UserWork.GetFuelMax(this.m_current_level));
		this.menu_prefab.FindText("nenryou_new_num_bunshi").SetText(num2);
		this.menu_prefab.FindText("nenryou_new_num_bunbo").SetText(UserWork.GetFuelMax(this.m_next_level));
		this.menu_prefab.FindText("friend_original_num").SetText(UserWork.GetFriendMax(-1));
		this.menu_prefab.FindText("friend_new_num").SetText(UserWork.GetFriendMax(this.m_next_level));
		this.menu_prefab.FindText("text_stname_original").SetText(UserWork.GetClassName(-1));
		this.menu_prefab.FindText("text_stname_new").SetText(UserWork.GetClassName(this.m_next_level));
		// The BGM starts inside create, so it plays when the panel is instantiated, before any
		// animation or input.
		SoundManager.PlayBGM(SoundManager.BGM_LABEL.LEVEL_UP, false, 0f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_classLvUP");
		this.menu_prefab.Delete();
	}

	private int m_current_level;

	private int m_next_level;

	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}
}
