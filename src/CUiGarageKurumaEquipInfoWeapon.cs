/// <summary>
/// Shows the details of one weapon part in a prefab window. This covers type, rarity, modification
/// levels, range, power, attack, fire rate, critical rate, weight, three modification gauges, the
/// attack trait and its icon. The call order is initialize, load, create, then start_in_before.
/// create fills texts and menu_object, which set_status writes into, so a part can only be shown
/// after create. Unlike the C-unit window, it keeps no serial or item id. Each set_status_* call
/// draws once, and nothing redraws it when the window is shown again.
/// </summary>
internal class CUiGarageKurumaEquipInfoWeapon : CUiPrefab
{
	/// <summary>
	/// Remembers the off-button state so that create can apply it if set_visible_off_btn was called
	/// before the prefab existed.
	/// </summary>
	private bool offButtonVisible;

	private Text[] texts = new Text[18];

	public void initialize(LAYER layer)
	{
		CUiManager.add_prefab(this);
		offButtonVisible = true;
		base.set_layer(layer);
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_syosaiwin_tweapon", "textmesh");
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("kuruma_syosaiwin_tweapon");
		base.menu_object = new GameObject2[9];
		// Slot numbers follow eOBJECT_ID; slot 8 is the attribute icon drawn by set_status.
		FindList.Set(base.menu_prefab, ref base.menu_object, new FindList(0, "window_partssyosai_big"), new FindList(1, "window_partskaisetsu_big"), new FindList(2, "kaizouber_engine_dialog01"), new FindList(3, "kaizouber_engine_dialog02"), new FindList(4, "kaizouber_engine_dialog03"), new FindList(5, "btn_kuruma_soubihenkou_partssyousaioff"), new FindList(6, "btn_kuruma_soubihenkou_kaisetu"), new FindList(7, "btn_kuruma_kaizou_c-unitkaizou_skill01"), new FindList(8, "parts_status_icon_pro"));
		FindList.Text(base.menu_prefab, ref texts, new FindList(0, "kuruma_partsname"), new FindList(1, "kuruma_type"), new FindList(2, "kuruma_rarity"), new FindList(3, "kuruma_kaizoulv_bunshi"), new FindList(4, "kuruma_kaizoulv_bunbo"), new FindList(5, "kuruma_star"), new FindList(6, "kuruma_star_num"), new FindList(7, "kuruma_hanni_type"), new FindList(8, "kuruma_sougou_num"), new FindList(9, "kuruma_kougeki_num"), new FindList(10, "kuruma_rennsha_num"), new FindList(11, "kuruma_kaishinn_num"), new FindList(12, "kuruma_omosa_num"), new FindList(13, "kuruma_kougeki_kaizou_num"), new FindList(14, "kuruma_rennsha_kaizou_num"), new FindList(15, "kuruma_kaishinn_kaizou_num"), new FindList(16, "kuruma_rev_skillname01"), new FindList(17, "text_kaisetsu"));
		set_visible_off_btn(offButtonVisible);
		// The skill bonus label is set to UV row 2, and the label inside the trait button is
		// collapsed to zero width.
		GameObject2 skillBonusText = new GameObject2(base.menu_prefab.FindObject("text_kuruma_skillbonus01"));
		skillBonusText.SetUV(0f, 2f);
		GameObject2 skillButtonText = new GameObject2(base.menu_object[7].FindObject("T_btn_kaizou_c-unit_skill"));
		skillButtonText.SetSclX(0f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_syosaiwin_tweapon");
		if (base.menu_prefab != null)
		{
			base.menu_prefab.Delete();
			base.menu_prefab = null;
		}
	}

	public override void create_after()
	{
		base.menu_prefab.SetVisible(false);
	}

	public override void start_in_before()
	{
		base.menu_object[7].SetAnimClip("Take 001");
		base.menu_object[5].SetAnimClip("Take 001");
		base.menu_object[6].SetAnimClip("Take 001");
		base.menu_prefab.SetVisible(true);
		set_visible_text_all(true);
		base.menu_prefab.SetVisible(false);
		base.menu_prefab.SetTouchEnabled(false);
		// No part is drawn here; the caller must call a set_status_* method afterwards.
		base.mode = 6;
	}

	public void set_status_serial(int serial)
	{
		// Draws immediately with no state check and nothing stored, so create must have run first.
		set_status(UserWork.GetParts(serial));
	}

	public void set_status_item_id(int id)
	{
		set_status(_ST_ITEM.FromItemId(id));
	}

	private void set_status(_ST_ITEM item)
	{
		GDCItemData itemData = new GDCItemData((int)item.no);
		texts[0].SetText(itemData.Name());
		// Each pair of categories shares a label. A category not listed leaves the type text as it
		// was.
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
		{
			texts[1].SetText("大砲");
		}
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU)
		{
			texts[1].SetText("機銃");
		}
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_SE)
		{
			texts[1].SetText("S-E");
		}
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_TAIHOU)
		{
			texts[1].SetText("大砲");
		}
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_KIJUU)
		{
			texts[1].SetText("機銃");
		}
		if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_SE)
		{
			texts[1].SetText("S-E");
		}
		texts[2].SetText(itemData.RareName());
		if (item.CalcKaizoMax() == 0)
		{
			texts[3].SetText("-");
			texts[4].SetText("-");
		}
		else
		{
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
		texts[7].SetText(itemData.GetST_HEIKI().GetHaniName());
		texts[8].SetText(item.CalcWeaponTotalPower());
		texts[9].SetText(item.CalcWeaponAttack());
		// Fire rate is stored in hundredths. For example, 150 is shown as "1.50".
		texts[10].SetText(((float)item.CalcRensya() * 0.01f).ToString("f"));
		texts[11].SetText(item.CalcKaisin().ToString());
		texts[12].SetText(((float)itemData.GetWeight() * 0.01f).ToString("f") + "t");
		// Each gauge is the percentage of the experience needed at that gauge's level, truncated
		// toward zero. For example, 30 of 120 gives 25, and bar width 0.25 below.
		int gauge1 = (int)(1f * (float)item.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[0]].exp * 100f);
		int gauge2 = (int)(1f * (float)item.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[1]].exp * 100f);
		int gauge3 = (int)(1f * (float)item.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[(int)item.para1[2]].exp * 100f);
		texts[13].SetText(gauge1);
		texts[14].SetText(gauge2);
		texts[15].SetText(gauge3);
		base.menu_object[2].SetSclX((float)gauge1 * 0.01f);
		base.menu_object[3].SetSclX((float)gauge2 * 0.01f);
		base.menu_object[4].SetSclX((float)gauge3 * 0.01f);
		// The trait name is looked up in BTL_ATK_DATA by the weapon definition's tokusei value.
		texts[16].SetText(DATA.BTL_ATK_DATA[(int)itemData.GetST_HEIKI().tokusei].name);
		base.menu_object[7].SetUV(0f, 3f);
		texts[17].SetText(item.Commentary);
		// The value from GetIconPath is passed as the U offset, which picks the icon shown in slot
		// 8.
		base.menu_object[8].SetUV(itemData.GetST_HEIKI().GetIconPath(), 0f);
	}

	public void draw__enable_off_btn()
	{
		base.menu_object[5].SetVisible(true);
		base.menu_object[5].SetAnimClip("Take 001");
		base.menu_object[5].SetTouchEnabled(true);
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

	public void set_kaisetu_visible(bool visible)
	{
		base.menu_object[1].SetVisible(visible);
		texts[17].m_obj.SetVisible(visible);
	}

	/// <summary>
	/// Names for the array slots used above. The shown code indexes with literal numbers rather
	/// than these enums.
	/// </summary>
	private enum eOBJECT_ID
	{
		WINDOW1 = 0,
		WINDOW2 = 1,
		GAUGE1 = 2,
		GAUGE2 = 3,
		GAUGE3 = 4,
		BTN_OFF = 5,
		BTN_TEXT = 6,
		BTN_ATK_TOKU = 7,
		ZOKUSEI_ICON = 8,
		MAX = 9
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
		TEXT_ATTACK_RANGE = 7,
		TEXT_SOUGOU = 8,
		TEXT_ATTACK = 9,
		TEXT_RENSYA = 10,
		TEXT_KAISIN = 11,
		TEXT_WEIGHT = 12,
		TEXT_ATK_KAIZOU = 13,
		TEXT_REN_KAIZOU = 14,
		TEXT_KAI_KAIZOU = 15,
		TEXT_ATK_TOKUSEI = 16,
		TEXT_KAISETU = 17,
		MAX = 18
	}
}
