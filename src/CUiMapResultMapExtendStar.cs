/// <summary>
/// Builds a centred row of star icons, one per skill-table entry before the terminator, and picks
/// each icon's UV row by comparing its index with the count of thresholds the map skill points
/// reach. The first star reuses menu_prefab, and the rest are extra instances of the same layout on
/// this prefab's layer. All stars start hidden until ready_visible is called, after which the next
/// update shows them once. release_after deletes menu_prefab and each extra instance.
/// </summary>
public class CUiMapResultMapExtendStar : CUiPrefab
{
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("mapresult_kakutyo_star", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult_kakutyo_star");
		int mapSkillPoint = UserWork.GetMapSkillPoint(GL.m_map.m_quest_id);
		int num = 0;
		int num2 = 0;
		byte[] questSkillTbl = UserWork.GetQuestSkillTbl(GL.m_map.m_quest_id);
		if (questSkillTbl != null)
		{
			int i = 0;
			int num3 = questSkillTbl.Length;
			// num counts entries at or below the skill points. It is incremented before the
			// terminator check, so the terminating entry also counts when it qualifies. num2
			// counts only the entries before the terminator.
			while (i < num3)
			{
				if ((int)questSkillTbl[i] <= mapSkillPoint)
				{
					num++;
				}
				if (questSkillTbl[i] <= 0 || questSkillTbl[i] == 101)
				{
					break;
				}
				num2++;
				i++;
			}
		}
		this.m_star = new GameObject2[num2];
		float[] array = new float[num2];
		float num4 = 30f;
		// Stars are 30 units apart and centred on 0, so 4 stars sit at -45, -15, 15 and 45. For
		// any count other than 2 to 6, every position stays 0.
		switch (num2)
		{
		case 2:
			array[0] = -num4 * 0.5f;
			array[1] = num4 * 0.5f;
			break;
		case 3:
			array[0] = -num4;
			array[1] = 0f;
			array[2] = num4;
			break;
		case 4:
			array[0] = -num4 * 1.5f;
			array[1] = -num4 * 0.5f;
			array[2] = num4 * 0.5f;
			array[3] = num4 * 1.5f;
			break;
		case 5:
			array[0] = -num4 * 2f;
			array[1] = -num4;
			array[2] = 0f;
			array[3] = num4;
			array[4] = num4 * 2f;
			break;
		case 6:
			array[0] = -num4 * 2.5f;
			array[1] = -num4 * 1.5f;
			array[2] = -num4 * 0.5f;
			array[3] = num4 * 0.5f;
			array[4] = num4 * 1.5f;
			array[5] = num4 * 2.5f;
			break;
		}
		LAYER layer = base.get_layer();
		for (int j = 0; j < this.m_star.Length; j++)
		{
			if (j == 0)
			{
				this.m_star[j] = this.menu_prefab;
			}
			else
			{
				this.m_star[j] = CUiManager.create_object("mapresult_kakutyo_star");
				this.m_star[j].SetLayer(layer);
			}
			this.m_star[j].SetVisible(false, false);
			GameObject2 gameObject = new GameObject2(this.m_star[j].FindObject("icon_questar_result"));
			gameObject.SetPos(array[j], 17f, -100f);
			GameObject2 gameObject2 = gameObject;
			float num5 = 0f;
			int num6;
			// Stars with an index below num + 1 use UV row 0 and the rest use row 1. For example,
			// table {10, 20, 30, 101} with 15 points gives num 1, so stars 0 and 1 use row 0 and
			// star 2 uses row 1.
			if (j < num + 1)
			{
				num6 = 0;
			}
			else
			{
				num6 = 1;
			}
			gameObject2.SetUV(num5, num6);
		}
	}

	public void ready_visible()
	{
		this.m_visible = true;
	}

	public override void update()
	{
		if (this.m_visible)
		{
			this.m_visible = false;
			for (int i = 0; i < this.m_star.Length; i++)
			{
				this.m_star[i].SetVisible(true, false);
			}
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult_kakutyo_star");
		this.menu_prefab.Delete();
		for (int i = 0; i < this.m_star.Length; i++)
		{
			if (i != 0)
			{
				this.m_star[i].Delete();
			}
		}
	}

	private GameObject2[] m_star;

	private bool m_visible;
}
