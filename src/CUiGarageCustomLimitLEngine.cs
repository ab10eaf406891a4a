/// <summary>
/// Fills a panel with one part's figures, taken from UserWork.GetParts and GDCItemData. initialize
/// registers the panel with CUiManager and sets eng_idx to -1, and create builds the prefab from
/// the file that load requests, binds four objects and ten Text slots by name, and draws any part
/// stored earlier. set_parts records the index and draws at once only when the prefab exists, so it
/// can be called before or after create. The gauge value is para2[0] divided by the exp of the
/// CUSTOMIZE_GAUGE entry that para1[0] picks, times 100 and truncated: 30 of 120 gives 25, which is
/// shown as text and used as x-scale 0.25.
/// </summary>
public class CUiGarageCustomLimitLEngine : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		GAUGE,
		BTN_BONUS,
		BONUS,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_NAME,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_SEKISAI,
		TEXT_WEIGHT,
		TEXT_SEKI_KAIZOU,
		TEXT_BONUS,
		MAX
	}

	private int eng_idx;

	private Text[] texts;

	public CUiGarageCustomLimitLEngine()
	{
		texts = new Text[10];
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		eng_idx = -1;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_genkai_run_L_engine", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_L_engine");
		menu_object = new GameObject2[4];
		FindList.Set(menu_prefab, ref menu_object, new FindList(1, "kaizouber_engine_dialog01"), new FindList(0, "engine"), new FindList(2, "btn_kuruma_kaizou_c-unitkaizou_skill01"), new FindList(3, "text_kuruma_skillbonus01"));
		visible_object = new GameObject2[1];
		visible_object[0] = menu_object[3];
		FindList.Text(menu_prefab, ref texts, new FindList(0, "kuruma_partsname"), new FindList(1, "kuruma_rarity"), new FindList(2, "kuruma_kaizoulv_bunshi"), new FindList(3, "kuruma_kaizoulv_bunbo"), new FindList(4, "kuruma_star"), new FindList(5, "kuruma_star_num"), new FindList(6, "kuruma_sekisai_num"), new FindList(7, "kuruma_omosa_num"), new FindList(8, "kuruma_kougeki_kaizou_num"), new FindList(9, "kuruma_rev_skillname01"));
		GameObject2 gameObject = new GameObject2(menu_object[2].FindObject("T_btn_kaizou_c-unit_skill_01"));
		gameObject.SetSclX(0f);
		if (eng_idx >= 0)
		{
			set_parts_sub(eng_idx);
		}
	}

	private void set_parts_sub(int idx)
	{
		_ST_ITEM parts = UserWork.GetParts(idx);
		GDCItemData gDCItemData = new GDCItemData(parts.no);
		texts[0].SetText(gDCItemData.Name());
		texts[1].SetText(gDCItemData.RareName());
		texts[2].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		texts[3].SetText(parts.CalcKaizoMax());
		if (parts.super > 0)
		{
			texts[4].SetText("★");
			texts[5].SetText(parts.super);
		}
		else
		{
			texts[4].SetText(string.Empty);
			texts[5].SetText(string.Empty);
		}
		texts[6].SetText((parts.CalcEnginePower() * 0.01f).ToString("f") + "t");
		texts[7].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		int num = (int)((float)(int)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[0]].exp * 100f);
		texts[8].SetText(num);
		menu_object[1].SetSclX((float)num * 0.01f);
		texts[9].SetText(gDCItemData.GetST_ENGINE().GetBonusName());
		if (gDCItemData.GetST_ENGINE().etype != 0)
		{
			menu_object[2].SetUV(0f, 3f);
		}
		else
		{
			menu_object[2].SetUV(0f, 5f);
		}
	}

	public override void start_in_before()
	{
	}

	public override void start_in_after()
	{
		menu_object[3].SetVisible(true);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_L_engine");
		menu_prefab.Delete();
	}

	public override void update()
	{
	}

	public void set_parts(int idx)
	{
		eng_idx = idx;
		if (menu_prefab != null)
		{
			set_parts_sub(eng_idx);
		}
	}
}
