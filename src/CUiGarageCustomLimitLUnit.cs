/*
 * Shows one part's levels, two computed values, a total tokusei level, its weight and three
 * gauges, plus three tokui slots with their levels, all read from UserWork.GetParts and
 * GDCItemData. initialize sets cu_idx to -1. create builds the prefab from the file that load
 * requests, binds ten objects, three TextureNum counters and seventeen Text slots, and draws any
 * part stored earlier by set_parts. set_parts_sub writes every value but rewrites the three slots
 * only while the prefab is visible, so start_in_after calls it again once the panel is shown.
 * release_after unregisters the panel, releases its file and deletes the prefab.
 */
using UnityEngine;

public class CUiGarageCustomLimitLUnit : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		GAUGE1,
		GAUGE2,
		GAUGE3,
		BTN_TOKUSEI_01,
		BTN_TOKUSEI_02,
		BTN_TOKUSEI_03,
		TOKUSEI_LV_01,
		TOKUSEI_LV_02,
		TOKUSEI_LV_03,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_NAME,
		TEXT_TYPE,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_ATK_BONUS,
		TEXT_DEF_BONUS,
		TEXT_LV_TOKUSEI,
		TEXT_WEIGHT,
		TEXT_ATK_BO_KAIZOU,
		TEXT_DEF_BO_KAIZOU,
		TEXT_TOKU_KAIZOU,
		TEXT_SKILL_01,
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		MAX
	}

	private enum eNUM_ID
	{
		NUM_SKILL_LV_01,
		NUM_SKILL_LV_02,
		NUM_SKILL_LV_03,
		MAX
	}

	/// <summary>
	/// Index passed to UserWork.GetParts; it stays -1 until set_parts is called, and while it is -1
	/// neither create nor start_in_after draws anything.
	/// </summary>
	private int cu_idx;

	private TextureNum[] nums;

	private Text[] texts;

	public CUiGarageCustomLimitLUnit()
	{
		nums = new TextureNum[3];
		texts = new Text[17];
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		cu_idx = -1;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_genkai_run_L_unit", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_L_unit");
		menu_object = new GameObject2[10];
		FindList.Set(menu_prefab, ref menu_object, new FindList(0, "unit"), new FindList(1, "kaizouber_engine_dialog01"), new FindList(2, "kaizouber_engine_dialog02"), new FindList(3, "kaizouber_engine_dialog03"), new FindList(4, "btn_kuruma_kaizou_c-unitkaizou_skill01"), new FindList(5, "btn_kuruma_kaizou_c-unitkaizou_skill02"), new FindList(6, "btn_kuruma_kaizou_c-unitkaizou_skill03"), new FindList(7, "text_skilllevel_right01"), new FindList(8, "text_skilllevel_right02"), new FindList(9, "text_skilllevel_right03"));
		visible_object = new GameObject2[3];
		visible_object[0] = menu_object[7];
		visible_object[1] = menu_object[8];
		visible_object[2] = menu_object[9];
		nums[0] = TextureNum.Find(menu_prefab, "kuruma_skillLv01");
		nums[1] = TextureNum.Find(menu_prefab, "kuruma_skillLv02");
		nums[2] = TextureNum.Find(menu_prefab, "kuruma_skillLv03");
		FindList.Text(menu_prefab, ref texts, new FindList(0, "kuruma_partsname"), new FindList(1, "kuruma_type"), new FindList(2, "kuruma_rarity"), new FindList(3, "kuruma_kaizoulv_bunshi"), new FindList(4, "kuruma_kaizoulv_bunbo"), new FindList(5, "kuruma_star"), new FindList(6, "kuruma_star_num"), new FindList(7, "kuruma_kougeki_num"), new FindList(8, "kuruma_syubi_num"), new FindList(9, "kuruma_tokuseilv_num"), new FindList(10, "kuruma_omosa_num"), new FindList(11, "kuruma_kaizou01_num"), new FindList(12, "kuruma_kaizou02_num"), new FindList(13, "kuruma_kaizou03_num"), new FindList(14, "kuruma_skillname01"), new FindList(15, "kuruma_skillname02"), new FindList(16, "kuruma_skillname03"));
		// The second Text slot gets a fixed label here that set_parts_sub never rewrites.
		texts[1].SetText("Cユニット");
		// Each of the three skill buttons has a child whose x-scale is set to 0, which collapses
		// it horizontally.
		GameObject2 gameObject = new GameObject2(menu_object[4].FindObject("T_btn_kaizou_c-unit_skill_01"));
		gameObject.SetSclX(0f);
		gameObject = new GameObject2(menu_object[5].FindObject("T_btn_kaizou_c-unit_skill_02"));
		gameObject.SetSclX(0f);
		gameObject = new GameObject2(menu_object[6].FindObject("T_btn_kaizou_c-unit_skill_03"));
		gameObject.SetSclX(0f);
		if (cu_idx >= 0)
		{
			set_parts_sub(cu_idx);
		}
	}

	private void set_parts_sub(int idx)
	{
		_ST_ITEM parts = UserWork.GetParts(idx);
		GDCItemData gDCItemData = new GDCItemData(parts.no);
		texts[0].SetText(gDCItemData.Name());
		texts[2].SetText(gDCItemData.RareName());
		// The current level is the sum of the three para1 entries, shown next to CalcKaizoMax.
		texts[3].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		texts[4].SetText(parts.CalcKaizoMax());
		// The ★ mark and the super value appear only when super is nonzero; otherwise both slots
		// are cleared.
		if (parts.super != 0)
		{
			texts[5].SetText("★");
			texts[6].SetText(parts.super);
		}
		else
		{
			texts[5].SetText(string.Empty);
			texts[6].SetText(string.Empty);
		}
		texts[7].SetText(parts.CalcCUnitMeicyu());
		texts[8].SetText(parts.CalcCUnitKaihi());
		// A total tokusei level of 0 shows a dash here and in the third gauge's text, although
		// that gauge's bar is still scaled by num3.
		if (parts.CUnitTokuseiSougouLv() == 0)
		{
			texts[9].SetText("-");
		}
		else
		{
			texts[9].SetText(parts.CUnitTokuseiSougouLv());
		}
		// The weight is divided by 100 before fixed-point formatting with a t suffix, so 1250
		// becomes 12.5.
		texts[10].SetText(((float)gDCItemData.GetWeight() / 100f).ToString("f") + "t");
		// Each gauge is para2[i] divided by the exp of the CUSTOMIZE_GAUGE entry that para1[i]
		// picks, times 100 and truncated to int: 45 of 90 gives 50.
		int num = (int)((float)(int)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[parts.para1[0]].exp * 100f);
		int num2 = (int)((float)(int)parts.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[parts.para1[1]].exp * 100f);
		int num3 = (int)((float)(int)parts.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[parts.para1[2]].exp * 100f);
		texts[11].SetText(num);
		texts[12].SetText(num2);
		if (parts.CUnitTokuseiSougouLv() == 0)
		{
			texts[13].SetText("-");
		}
		else
		{
			texts[13].SetText(num3);
		}
		// The bars use the same percentages as x-scales, so 50 becomes 0.5.
		menu_object[1].SetSclX((float)num * 0.01f);
		menu_object[2].SetSclX((float)num2 * 0.01f);
		menu_object[3].SetSclX((float)num3 * 0.01f);
		// These names are provisional: inside the visibility check below, each slot is replaced by
		// GetTokuiName or cleared.
		texts[14].SetText(DATA.SKIL_DATA[gDCItemData.GetST_CUNIT().tokui[0]].name);
		texts[15].SetText(DATA.SKIL_DATA[gDCItemData.GetST_CUNIT().tokui[1]].name);
		texts[16].SetText(DATA.SKIL_DATA[gDCItemData.GetST_CUNIT().tokui[2]].name);
		// The counters are filled whether or not the prefab is visible; the loop below may hide
		// them again.
		nums[0].SetNum(parts.Para3[0]);
		nums[1].SetNum(parts.Para3[1]);
		nums[2].SetNum(parts.Para3[2]);
		// Slot states change only while the prefab is visible, so a call made while it is hidden
		// leaves the old slot state until start_in_after redraws.
		if (menu_prefab.GetVisible())
		{
			for (int i = 0; i < 3; i++)
			{
				// A tokui of 0 marks an empty slot: its button takes UV row 4, its name is
				// cleared, and its counter and level marker are hidden.
				if (gDCItemData.GetST_CUNIT().tokui[i] != 0)
				{
					Debug.Log((object)("特性番号" + i + ":" + gDCItemData.GetST_CUNIT().tokui[i]));
					menu_object[4 + i].SetUV(0f, 0f);
					texts[14 + i].SetText(DATA.GetTokuiName(gDCItemData.GetST_CUNIT().tokui[i]));
					menu_object[7 + i].SetVisible(true);
					// Levels 0 and 10 hide the counter and switch the marker to UV row 1; any
					// other level, such as 3, shows the counter with that number at UV row 0.
					if (parts.Para3[i] == 0 || parts.Para3[i] == 10)
					{
						nums[0 + i].SetVisible(false);
						menu_object[7 + i].SetUV(0f, 1f);
					}
					else
					{
						// This shows the counter through m_obj, while hiding it goes through the
						// counter's own SetVisible.
						nums[0 + i].m_obj.SetVisible(true);
						menu_object[7 + i].SetUV(0f, 0f);
						nums[0 + i].SetNum(parts.Para3[i]);
					}
				}
				else
				{
					menu_object[4 + i].SetUV(0f, 4f);
					texts[14 + i].SetText(string.Empty);
					nums[0 + i].SetVisible(false);
					menu_object[7 + i].SetVisible(false);
				}
			}
		}
	}

	/// <summary>
	/// Stops the three level markers' animations before the panel comes in.
	/// </summary>
	public override void start_in_before()
	{
		menu_object[7].StopAnim();
		menu_object[8].StopAnim();
		menu_object[9].StopAnim();
	}

	/// <summary>
	/// Redraws once the panel is shown, because set_parts_sub updates the tokui slots only while
	/// the prefab is visible.
	/// </summary>
	public override void start_in_after()
	{
		if (cu_idx >= 0)
		{
			set_parts_sub(cu_idx);
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_L_unit");
		menu_prefab.Delete();
	}

	public override void update()
	{
	}

	/// <summary>
	/// Stores the index and draws at once only when the prefab exists; otherwise create draws it
	/// later.
	/// </summary>
	public void set_parts(int idx)
	{
		cu_idx = idx;
		if (menu_prefab != null)
		{
			set_parts_sub(cu_idx);
		}
	}
}
