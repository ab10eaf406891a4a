/*
 * Shows the current quest's map skill points, raised by GL.m_map.GetJukuren(1), against a maximum
 * read from the quest skill table. The shown value is capped at that maximum.
 */
using UnityEngine;

public class CUiMapResultMapExtendData : CUiPrefab
{
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_kakutyo", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_kakutyo");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("mapresult"));
		int mapSkillPoint = UserWork.GetMapSkillPoint(GL.m_map.m_quest_id);
		int num = 0;
		byte[] questSkillTbl = UserWork.GetQuestSkillTbl(GL.m_map.m_quest_id);
		if (questSkillTbl != null)
		{
			int i = 0;
			int num2 = questSkillTbl.Length;
			// The maximum is the last entry before the first one that is 0 or 101, so {10, 20, 30,
			// 101} gives 30. A null table, or a terminator as the first entry, gives 0, which then
			// caps the shown value at 0.
			while (i < num2)
			{
				if (questSkillTbl[i] <= 0 || questSkillTbl[i] == 101)
				{
					break;
				}
				num = (int)questSkillTbl[i];
				i++;
			}
		}
		mapSkillPoint += GL.m_map.GetJukuren(1);
		if (mapSkillPoint > num)
		{
			mapSkillPoint = num;
		}
		this.menu_prefab.FindText("jyukurennum_bunshi").SetText(mapSkillPoint);
		this.menu_prefab.FindText("jyukurennum_bunbo").SetText(num);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_kakutyo");
		this.menu_prefab.Delete();
	}

	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}
}
