/// <summary>
/// Shows the details of one C-unit part in a prefab window: its name, rarity, modification levels,
/// bonuses, weight, three modification gauges and up to three skills. initialize registers the
/// window and sets its layer; load and create then build the prefab and look up its objects, texts
/// and level numbers. The part comes from a serial number or an item id. Each setter clears the
/// other to -1, so start_in_before and set_visible re-apply only the latest one. A setter draws at
/// once only when the window is in its normal state. Otherwise the stored value is drawn later.
/// </summary>
public class CUiGarageKurumaEquipInfoUnit : CUiPrefab
{
	/// <summary>
	/// Serial number of the shown part, or -1 when an item id is used instead. Only values above 0
	/// trigger a refresh, so a serial of 0 is stored but never drawn.
	/// </summary>
	private int serialNo;

	/// <summary>
	/// Item id of the shown part, or -1 when a serial is used. Unlike serialNo, 0 counts as a valid
	/// id.
	/// </summary>
	private int itemId;

	/// <summary>
	/// Remembers the off-button state so that create can apply it if set_visible_off_btn was called
	/// before the prefab existed.
	/// </summary>
	private bool offButtonVisible;

	/// <summary>
	/// Level digit displays for the three skill slots, indexed as eNUM_ID.
	/// </summary>
	private TextureNum[] skillLevelNums = new TextureNum[3];

	/// <summary>
	/// Text fields, indexed as eTEXT_ID and filled by create.
	/// </summary>
	private Text[] texts = new Text[18];

	public void initialize(LAYER layer)
	{
		CUiManager.add_prefab(this);
		serialNo = -1;
		itemId = -1;
		offButtonVisible = true;
		base.set_layer(layer);
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_syosaiwin_unit", "textmesh");
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("kuruma_syosaiwin_unit");
		base.menu_object = new GameObject2[13];
		// Slot numbers follow eOBJECT_ID. Gauges are 2 to 4, the off and commentary buttons are 5
		// and 6, skill buttons are 7 to 9 and skill level labels are 10 to 12.
		FindList.Set(base.menu_prefab, ref base.menu_object, new FindList(0, "window_partssyosai_big"), new FindList(1, "window_partskaisetsu_big"), new FindList(2, "kaizouber_engine_dialog01"), new FindList(3, "kaizouber_engine_dialog02"), new FindList(4, "kaizouber_engine_dialog03"), new FindList(5, "btn_kuruma_soubihenkou_partssyousaioff"), new FindList(6, "btn_kuruma_soubihenkou_kaisetu"), new FindList(7, "btn_kuruma_kaizou_c-unitkaizou_skill01"), new FindList(8, "btn_kuruma_kaizou_c-unitkaizou_skill02"), new FindList(9, "btn_kuruma_kaizou_c-unitkaizou_skill03"), new FindList(10, "text_skilllevel_right01"), new FindList(11, "text_skilllevel_right02"), new FindList(12, "text_skilllevel_right03"));
		FindList.TextureNum(base.menu_prefab, ref skillLevelNums, new FindList(0, "kuruma_skillLv01"), new FindList(1, "kuruma_skillLv02"), new FindList(2, "kuruma_skillLv03"));
		FindList.Text(base.menu_prefab, ref texts, new FindList(0, "kuruma_partsname"), new FindList(1, "kuruma_type"), new FindList(2, "kuruma_rarity"), new FindList(3, "kuruma_kaizoulv_bunshi"), new FindList(4, "kuruma_kaizoulv_bunbo"), new FindList(5, "kuruma_star"), new FindList(6, "kuruma_star_num"), new FindList(7, "kuruma_kougeki_num"), new FindList(8, "kuruma_syubi_num"), new FindList(9, "kuruma_tokuseilv_num"), new FindList(10, "kuruma_omosa_num"), new FindList(11, "kuruma_kaizou01_num"), new FindList(12, "kuruma_kaizou02_num"), new FindList(13, "kuruma_kaizou03_num"), new FindList(14, "kuruma_skillname01"), new FindList(15, "kuruma_skillname02"), new FindList(16, "kuruma_skillname03"), new FindList(17, "text_kaisetsu"));
		set_visible_off_btn(offButtonVisible);
		// Scaling X to 0 collapses the label object inside each of the three skill buttons.
		UT.SetSclX(base.menu_object[7].FindObject("T_btn_kaizou_c-unit_skill"), 0f);
		UT.SetSclX(base.menu_object[8].FindObject("T_btn_kaizou_c-unit_skill"), 0f);
		UT.SetSclX(base.menu_object[9].FindObject("T_btn_kaizou_c-unit_skill"), 0f);
		// The type label is set once here; set_status never overwrites it.
		texts[1].SetText("Cユニット");
	}

	public override void create_after()
	{
		// The window stays hidden after creation until a caller shows it.
		base.menu_prefab.SetVisible(false);
	}

	public override void start_in_before()
	{
		base.menu_object[7].SetAnimClip("Take 001");
		base.menu_object[8].SetAnimClip("Take 001");
		base.menu_object[9].SetAnimClip("Take 001");
		base.menu_object[5].SetAnimClip("Take 001");
		base.menu_object[6].SetAnimClip("Take 001");
		// The prefab is visible only while set_visible_text_all runs, then hidden and made
		// untouchable again.
		base.menu_prefab.SetVisible(true);
		set_visible_text_all(true);
		base.menu_prefab.SetVisible(false);
		base.menu_prefab.SetTouchEnabled(false);
		base.mode = 6;
		// A positive serial wins over an item id. Since each setter clears the other field,
		// normally only one is set.
		if (serialNo > 0)
		{
			set_status(UserWork.GetParts(serialNo));
		}
		else if (itemId >= 0)
		{
			set_status(_ST_ITEM.FromItemId(itemId));
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_syosaiwin_unit");
		if (base.menu_prefab != null)
		{
			base.menu_prefab.Delete();
			base.menu_prefab = null;
		}
	}

	public void set_status_serial(int serial)
	{
		serialNo = serial;
		itemId = -1;
		// When the window is not in its normal state, the serial is only stored, and
		// start_in_before or set_visible draws it later.
		if (this.is_normal())
		{
			set_status(UserWork.GetParts(serial));
		}
	}

	public void set_status_item_id(int id)
	{
		itemId = id;
		serialNo = -1;
		if (this.is_normal())
		{
			set_status(_ST_ITEM.FromItemId(id));
		}
	}

	private void set_status(_ST_ITEM item)
	{
		// Setting the prefab visible while writing and restoring the hidden state at the end
		// leaves the caller's visibility unchanged.
		bool wasHidden = false;
		if (!base.menu_prefab.GetVisible())
		{
			base.menu_prefab.SetVisible(true);
			wasHidden = true;
		}
		GDCItemData itemData = new GDCItemData((int)item.no);
		texts[0].SetText(itemData.Name());
		texts[2].SetText(itemData.RareName());
		// A part with a maximum modification level of 0 shows dashes for both the current and the
		// maximum level.
		if (item.CalcKaizoMax() == 0)
		{
			texts[3].SetText("-");
			texts[4].SetText("-");
		}
		else
		{
			// The current level is the sum of the three gauge levels. For example, levels 2, 1 and
			// 0 show 3.
			texts[3].SetText(item.para1[0] + item.para1[1] + item.para1[2]);
			texts[4].SetText(item.CalcKaizoMax());
		}
		if (item.super != 0)
		{
			texts[5].SetText("★");
			texts[6].SetText((int)item.super);
		}
		else
		{
			texts[5].SetText(string.Empty);
			texts[6].SetText(string.Empty);
		}
		texts[7].SetText(item.CalcCUnitMeicyu());
		texts[8].SetText(item.CalcCUnitKaihi());
		if (item.CUnitTokuseiSougouLv() == 0)
		{
			texts[9].SetText("-");
		}
		else
		{
			texts[9].SetText(item.CUnitTokuseiSougouLv());
		}
		// Weight is stored in hundredths. For example, 1250 is shown as "12.50t" with the default
		// two decimals.
		texts[10].SetText((itemData.GetWeight() / 100f).ToString("f") + "t");
		// Each gauge is the percentage of the experience needed at that gauge's level, truncated
		// toward zero. For example, 30 of 120 gives 25.
		int gauge1 = (int)(1f * (float)item.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[0]].exp * 100f);
		int gauge2 = (int)(1f * (float)item.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[1]].exp * 100f);
		int gauge3 = (int)(1f * (float)item.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[2]].exp * 100f);
		texts[11].SetText(gauge1);
		texts[12].SetText(gauge2);
		// The third gauge's number is replaced by a dash when the total tokusei level is 0, but
		// its bar below is still scaled by gauge3.
		if (item.CUnitTokuseiSougouLv() == 0)
		{
			texts[13].SetText("-");
		}
		else
		{
			texts[13].SetText(gauge3);
		}
		// A percentage becomes a bar width from 0 to 1. For example, 25 gives 0.25.
		base.menu_object[2].SetSclX((float)gauge1 * 0.01f);
		base.menu_object[3].SetSclX((float)gauge2 * 0.01f);
		base.menu_object[4].SetSclX((float)gauge3 * 0.01f);
		texts[17].SetText(item.Commentary);
		_ST_CUNIT cunit = itemData.GetST_CUNIT();
		for (int i = 0; i < 3; i++)
		{
			// A tokui value of 0 in the C-unit definition marks an empty skill slot.
			if (cunit.tokui[i] != 0)
			{
				base.menu_object[7 + i].SetUV(0f, 0f);
				texts[14 + i].SetText(DATA.GetTokuiName(cunit.tokui[i]));
				base.menu_object[10 + i].SetVisible(true);
				int level = item.Para3[i];
				// Level 0 or 10 hides the digits and moves the level label to UV row 1. Other
				// levels show the digits over UV row 0.
				if (level == 0 || level == 10)
				{
					skillLevelNums[0 + i].SetVisible(false);
					base.menu_object[10 + i].SetUV(0f, 1f);
				}
				else
				{
					skillLevelNums[0 + i].m_obj.SetVisible(true);
					base.menu_object[10 + i].SetUV(0f, 0f);
					skillLevelNums[0 + i].SetNum(level);
				}
			}
			else
			{
				// An empty slot uses UV row 4 for its button and hides its name, digits and level
				// label.
				base.menu_object[7 + i].SetUV(0f, 4f);
				texts[14 + i].SetText(string.Empty);
				skillLevelNums[0 + i].SetVisible(false);
				base.menu_object[10 + i].SetVisible(false);
			}
		}
		if (wasHidden)
		{
			base.menu_prefab.SetVisible(false);
		}
	}

	public void draw__enable_off_btn()
	{
		base.menu_object[5].SetVisible(true);
		base.menu_object[5].SetAnimClip("Take 001");
		base.menu_object[5].SetTouchEnabled(true);
	}

	public void set_kaisetu_visible(bool visible)
	{
		base.menu_object[1].SetVisible(visible);
		texts[17].m_obj.SetVisible(visible);
	}

	public void set_visible_off_btn(bool visible)
	{
		// The state is stored first, so it still applies at create time if the prefab does not
		// exist yet.
		offButtonVisible = visible;
		if (!(base.menu_prefab == null))
		{
			base.menu_object[5].SetVisible(visible);
			base.menu_object[5].SetTouchEnabled(visible);
		}
	}

	public override void set_visible(bool b)
	{
		// After the base visibility change, the stored serial or item id is redrawn by the same
		// rule as start_in_before.
		base.set_visible(b);
		if (serialNo > 0)
		{
			set_status(UserWork.GetParts(serialNo));
		}
		else if (itemId >= 0)
		{
			set_status(_ST_ITEM.FromItemId(itemId));
		}
	}

	/// <summary>
	/// Names for the array slots used above. The shown code indexes the arrays with literal numbers
	/// rather than these enums.
	/// </summary>
	private enum eNUM_ID
	{
		NUM_SKILL_LV_01 = 0,
		NUM_SKILL_LV_02 = 1,
		NUM_SKILL_LV_03 = 2,
		MAX = 3
	}

	private enum eOBJECT_ID
	{
		WINDOW1 = 0,
		WINDOW2 = 1,
		GAUGE1 = 2,
		GAUGE2 = 3,
		GAUGE3 = 4,
		BTN_OFF = 5,
		BTN_TEXT = 6,
		BTN_TOKUSEI_01 = 7,
		BTN_TOKUSEI_02 = 8,
		BTN_TOKUSEI_03 = 9,
		TOKUSEI_LV_01 = 10,
		TOKUSEI_LV_02 = 11,
		TOKUSEI_LV_03 = 12,
		MAX = 13
	}

	private enum eTEXT_ID
	{
		TEXT_NAME = 0,
		TEXT_TYPE = 1,
		TEXT_RARITY = 2,
		TEXT_CURRENT_LV = 3,
		TEXT_MAX_LV = 4,
		TEXT_STAR_KIGOU = 5,
		TEXT_STAR = 6,
		TEXT_ATK_BONUS = 7,
		TEXT_DEF_BONUS = 8,
		TEXT_LV_TOKUSEI = 9,
		TEXT_WEIGHT = 10,
		TEXT_ATK_BO_KAIZOU = 11,
		TEXT_DEF_BO_KAIZOU = 12,
		TEXT_TOKU_KAIZOU = 13,
		TEXT_SKILL_01 = 14,
		TEXT_SKILL_02 = 15,
		TEXT_SKILL_03 = 16,
		TEXT_KAISETU = 17,
		MAX = 18
	}
}
