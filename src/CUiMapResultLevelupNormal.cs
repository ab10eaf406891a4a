/// <summary>
/// Level-up panel that shows the old and new level, fuel and friend limits. initialize snapshots
/// the current level from UserWork together with the target level. create fills each text field by
/// querying UserWork limits at both levels.
/// </summary>
public class CUiMapResultLevelupNormal : CUiPrefab
{
	public void initialize(int next_level)
	{
		CUiManager.add_prefab(this);
		this.m_current_level = UserWork.Lv;
		this.m_next_level = next_level;
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_LvUP", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_LvUP");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("muyou_lvup"));
		this.menu_prefab.FindText("class_original_num").SetText(this.m_current_level);
		this.menu_prefab.FindText("class_new_num").SetText(this.m_next_level);
		// num is the fuel cap gain, and num2 adds the current fuel, the new cap and that gain. For
		// example, caps of 50 and 55 with fuel 30 give 5 and 90. When current fuel already exceeds
		// the old cap, for example 60 over 50, the new value shown is the current fuel, 60.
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
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_LvUP");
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
