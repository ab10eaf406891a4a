/// <summary>
/// Shows a result dialog for one owned part, filling one of four stat panels chosen by the part's
/// kind. initialize registers the prefab on the dialog layer with no part selected. load and create
/// bring in and instantiate the window and find its panels. When set_parts has already stored an
/// index above zero, setup_parts binds the chosen panel's widgets into the shared m_objects,
/// m_nums, m_texts and visible_object arrays, and the matching set_ method then writes the part's
/// values into them. start_in_before and start_in_after hide and then reveal that panel around the
/// intro, and release_after deletes every bound widget and undoes the gray fade and the touch
/// settings.
/// </summary>
public class CUiGarageCustomLimitResult : CUiPrefab
{
	/// <summary>
	/// Slot order of menu_object as create fills it: the window, two sub-dialogs that set_shasi
	/// hides, then the four per-kind panels.
	/// </summary>
	private enum eOBJECT_ID
	{
		WINDOW,
		FL_01,
		FL_02,
		SHASI,
		WEAPON,
		ENGINE,
		CUNIT,
		MAX
	}

	/// <summary>
	/// Slot order of m_texts as setup_shasi binds them; set_shasi writes to the same numbers.
	/// </summary>
	private enum eTEXT_SYASI_ID
	{
		TEXT_NAME,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_SP_KIHON,
		TEXT_DEFENCE,
		TEXT_LV_TOKUSEI,
		TEXT_ANA_NO_KAZU,
		TEXT_WEIGHT,
		TEXT_SP_KAIZOU,
		TEXT_DEF_KAIZOU,
		TEXT_TOKU_KAIZOU,
		TEXT_SKILL,
		TEXT_TOKUSYU,
		TEXT_KAISETU,
		MAX
	}

	/// <summary>
	/// Slot order of m_texts as setup_cunit binds them. Slot 1 is the type label, so every later
	/// slot sits one higher than in the SYASI layout.
	/// </summary>
	private enum eTEXT_UNIT_ID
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
		TEXT_KAISETU,
		MAX
	}

	/// <summary>
	/// Slot order of m_texts as setup_engine binds them.
	/// </summary>
	private enum eTEXT_ENGINE_ID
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
		TEXT_KAISETU,
		MAX
	}

	/// <summary>
	/// Slot order of m_texts as setup_heiki binds them.
	/// </summary>
	private enum eTEXT_HEIKI_ID
	{
		TEXT_NAME,
		TEXT_TYPE,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_ATTACK_RANGE,
		TEXT_SOUGOU,
		TEXT_ATTACK,
		TEXT_RENSYA,
		TEXT_KAISIN,
		TEXT_WEIGHT,
		TEXT_ATK_KAIZOU,
		TEXT_REN_KAIZOU,
		TEXT_KAI_KAIZOU,
		TEXT_ATK_TOKUSEI,
		TEXT_KAISETU,
		MAX
	}

	/// <summary>
	/// Slot order of m_objects in setup_shasi: three gauge bars, then the trait button, its level
	/// label and the second button.
	/// </summary>
	private enum eOBJECT_SYASI_ID
	{
		GAUGE1,
		GAUGE2,
		GAUGE3,
		TOKUSEI,
		TOKUSEI_LV,
		TOKUSYU,
		MAX
	}

	/// <summary>
	/// Slot order of m_objects in setup_cunit. Trait slot i uses button 3+i, level label 6+i and
	/// m_nums[i].
	/// </summary>
	private enum eOBJECT_UNIT_ID
	{
		GAUGE1,
		GAUGE2,
		GAUGE3,
		TOKUSEI_01,
		TOKUSEI_02,
		TOKUSEI_03,
		TOKUSEI_LV_01,
		TOKUSEI_LV_02,
		TOKUSEI_LV_03,
		MAX
	}

	/// <summary>
	/// m_nums layout for SYASI parts: a single level number.
	/// </summary>
	private enum eNUM_SYASI_ID
	{
		NUM_SKILL_LV,
		MAX
	}

	/// <summary>
	/// m_nums layout for CUNIT parts: one level number per trait slot.
	/// </summary>
	private enum eNUM_UNIT_ID
	{
		NUM_SKILL_LV_01,
		NUM_SKILL_LV_02,
		NUM_SKILL_LV_03,
		MAX
	}

	/// <summary>
	/// m_objects layout for engine parts: one gauge bar and the bonus button.
	/// </summary>
	private enum eOBJECT_ENGINE_ID
	{
		GAUGE,
		BONUS,
		MAX
	}

	/// <summary>
	/// m_objects layout for HEIKI parts; setup_heiki lists the icon at index 3 and the button at
	/// index 4 to match this order.
	/// </summary>
	private enum eOBJECT_HEIKI_ID
	{
		GAUGE1,
		GAUGE2,
		GAUGE3,
		ZOKUSEI_ICON,
		ATK_TOKUSEI,
		MAX
	}

	/// <summary>
	/// The four kinds that set_parts, setup_parts and set_parts_visible choose between through the
	/// IsST_ checks.
	/// </summary>
	private enum ePARTS_TYPE
	{
		NONE,
		SHASI,
		CUNIT,
		ENGINE,
		HEIKI,
		MAX
	}

	/// <summary>
	/// Index of the shown part, passed to UserWork. initialize sets it to -1 for none. set_parts
	/// accepts 0 and above, but setup_parts and set_parts_visible act only when it is above 0.
	/// </summary>
	private int m_parts_index;

	/// <summary>
	/// Widgets of the active panel. The setup_ method for the part's kind sizes and fills this
	/// array.
	/// </summary>
	private GameObject2[] m_objects;

	/// <summary>
	/// Level number widgets. Only setup_shasi (one) and setup_cunit (three) allocate this array, so
	/// it stays null when only engine or HEIKI setup has run.
	/// </summary>
	private TextureNum[] m_nums;

	/// <summary>
	/// Text widgets of the active panel plus the shared description text, which always sits in the
	/// last slot.
	/// </summary>
	private Text[] m_texts;

	public CUiGarageCustomLimitResult()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		set_layer(LAYER.DIALOG);
		// No part is selected until set_parts is called with a non-negative index.
		m_parts_index = -1;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_genkai_window", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_window");
		// Seven slots, matching the FindList indices below and eOBJECT_ID.
		menu_object = new GameObject2[7];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
			new FindList(0, "win_engine_dialog"),
			new FindList(1, "win_engine_dialog01"),
			new FindList(2, "win_engine_dialog02"),
			new FindList(3, "chassis"),
			new FindList(4, "tweapon"),
			new FindList(5, "engine"),
			new FindList(6, "unit")
		});
		// The touch settings on the front camera are changed here and set back the opposite way in
		// release_after.
		UnityEngine.Camera component = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
		InputManager.SetTouchDisableEx(component, true);
		InputManager.SetTouchDisable(component, false);
		// All four kind panels start hidden; set_parts_visible later reveals one of them.
		this.menu_object[3].SetVisible(false, false);
		this.menu_object[4].SetVisible(false, false);
		this.menu_object[5].SetVisible(false, false);
		this.menu_object[6].SetVisible(false, false);
		// setup_parts must run before set_parts, because set_ methods write into the arrays it
		// allocates. While m_parts_index is still -1, both calls return at once.
		this.setup_parts();
		this.set_parts(this.m_parts_index);
		FadeManager.PlayGray(1f, LAYER.DIALOG, 0f);
	}

	public override void start_in_before()
	{
		// The panel stays hidden while the intro plays.
		this.set_parts_visible(false);
	}

	public override void start_in_after()
	{
		// The panel is revealed and then refilled, so its values are current once the intro ends.
		this.set_parts_visible(true);
		this.set_parts(this.m_parts_index);
		// Touch is turned off on all four panels, including the one set_parts_visible just
		// enabled.
		this.menu_object[3].SetTouchEnabled(false);
		this.menu_object[4].SetTouchEnabled(false);
		this.menu_object[5].SetTouchEnabled(false);
		this.menu_object[6].SetTouchEnabled(false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_genkai_window");
		this.menu_prefab.Delete();
		// Each array is null-checked because engine and HEIKI setups never allocate m_nums, and
		// setup_parts returns early when no part is selected.
		if (this.menu_object != null)
		{
			for (int i = 0; i < this.menu_object.Length; i++)
			{
				this.menu_object[i].Delete();
			}
			this.menu_object = null;
		}
		if (this.m_objects != null)
		{
			for (int j = 0; j < this.m_objects.Length; j++)
			{
				this.m_objects[j].Delete();
			}
			this.m_objects = null;
		}
		if (this.m_nums != null)
		{
			for (int k = 0; k < this.m_nums.Length; k++)
			{
				this.m_nums[k].Delete();
			}
			this.m_nums = null;
		}
		if (this.m_texts != null)
		{
			for (int l = 0; l < this.m_texts.Length; l++)
			{
				this.m_texts[l].Delete();
			}
			this.m_texts = null;
		}
		// Reverses the gray fade started in create and the touch settings made there.
		FadeManager.EndGray();
		UnityEngine.Camera component = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
		InputManager.SetTouchDisableEx(component, false);
		InputManager.SetTouchDisable(component, true);
	}

	public override void update()
	{
	}

	public void set_parts(int a)
	{
		// A negative index is ignored and not stored.
		if (a < 0)
		{
			return;
		}
		this.m_parts_index = a;
		// Before create runs, the index is only stored. A caller can therefore pick the part
		// first, and create will then build the panel and fill it from that index.
		if (this.menu_prefab == null)
		{
			return;
		}
		// The kind is decided from the first entry of GetPartsWithChild, while the set_ methods
		// read the part itself through GetParts.
		_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(a);
		GDCItemData gDCItemData = new GDCItemData((int)partsWithChild[0].no);
		if (gDCItemData.IsST_SYASI())
		{
			this.set_shasi(a);
		}
		else if (gDCItemData.IsST_CUNIT())
		{
			this.set_cunit(a);
		}
		else if (gDCItemData.IsST_ENGINE())
		{
			this.set_engine(a);
		}
		else if (gDCItemData.IsST_HEIKI())
		{
			this.set_heiki(a);
		}
		this.m_parts_index = a;
	}

	public void set_shasi(int a)
	{
		_ST_ITEM parts = UserWork.GetParts(a);
		GDCItemData gDCItemData = new GDCItemData((int)parts.no);
		this.m_texts[0].SetText(gDCItemData.Name());
		this.m_texts[1].SetText(gDCItemData.RareName());
		// The current level is the sum of the three para1 values; for example, 3+2+1 shows 6.
		// CalcKaizoMax fills the total shown beside it.
		this.m_texts[2].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		this.m_texts[3].SetText(parts.CalcKaizoMax());
		// A nonzero super value shows the star mark and its count; zero blanks both texts.
		if (parts.super != 0)
		{
			this.m_texts[4].SetText("★");
			this.m_texts[5].SetText((int)parts.super);
		}
		else
		{
			this.m_texts[4].SetText(string.Empty);
			this.m_texts[5].SetText(string.Empty);
		}
		this.m_texts[6].SetText((int)parts.CalcMaxSP());
		this.m_texts[7].SetText((int)parts.Syubi);
		// A trait level of zero shows a dash instead of a number.
		if (parts.TokuiLv == 0)
		{
			this.m_texts[8].SetText("-");
		}
		else
		{
			this.m_texts[8].SetText(parts.TokuiLv);
		}
		this.m_texts[9].SetText((int)parts.para3[0]);
		this.m_texts[10].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		// Each gauge is para2 as a truncated percentage of the exp entry that CUSTOMIZE_GAUGE
		// holds for the matching para1 level. For example, 30 over 120 gives 25, and the bar below
		// is then scaled to 0.25.
		int num = (int)((float)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[0]].exp * 100f);
		int num2 = (int)((float)parts.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[1]].exp * 100f);
		int num3 = (int)((float)parts.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[2]].exp * 100f);
		this.m_texts[11].SetText(num);
		this.m_texts[12].SetText(num2);
		// The third gauge number becomes a dash at trait level zero, but its bar is still scaled
		// from num3.
		if (parts.TokuiLv == 0)
		{
			this.m_texts[13].SetText("-");
		}
		else
		{
			this.m_texts[13].SetText(num3);
		}
		this.m_objects[0].SetSclX((float)num * 0.01f);
		this.m_objects[1].SetSclX((float)num2 * 0.01f);
		this.m_objects[2].SetSclX((float)num3 * 0.01f);
		this.m_texts[14].SetText(DATA.GetTokuiName(gDCItemData.GetST_SYASI().TokuiID));
		// By default the special slot is shown at full width with UV row 3; the last branch below
		// collapses it.
		this.m_objects[5].SetUV(0f, 3f);
		this.m_objects[5].SetSclX(1f);
		this.visible_object[1].SetSclX(1f);
		// EngineFlag is checked first, so a part with both flags set shows the engine text.
		if (parts.EngineFlag != 0)
		{
			this.m_texts[15].SetText("ダブルエンジン");
		}
		else if (parts.CUnitFlag != 0)
		{
			this.m_texts[15].SetText("ダブルCユニット");
		}
		else
		{
			this.m_texts[15].SetText(string.Empty);
			this.m_objects[5].SetSclX(0f);
			this.visible_object[1].SetSclX(0f);
			this.m_objects[5].SetUV(0f, 5f);
		}
		// A TokuiID of zero switches the trait button to UV row 4, blanks its name and hides the
		// level label and number.
		if (gDCItemData.GetST_SYASI().TokuiID != 0)
		{
			this.m_objects[3].SetUV(0f, 0f);
			this.m_texts[14].SetText(DATA.GetTokuiName(gDCItemData.GetST_SYASI().TokuiID));
			this.m_objects[4].SetVisible(true, false);
			// Levels 0 and 10 hide the number and switch the label to UV row 1. Any other level
			// shows the number; for example, level 4 shows 4.
			if (parts.TokuiLv == 0 || parts.TokuiLv == 10)
			{
				this.m_nums[0].SetVisible(false);
				this.m_objects[4].SetUV(0f, 1f);
			}
			else
			{
				this.m_nums[0].SetVisible(true);
				this.m_objects[4].SetUV(0f, 0f);
				this.m_nums[0].SetNum((int)parts.TokuiLv, null);
			}
		}
		else
		{
			this.m_objects[3].SetUV(0f, 4f);
			this.m_texts[14].SetText(string.Empty);
			this.m_nums[0].SetVisible(false);
			this.m_objects[4].SetVisible(false, false);
		}
		// The two sub-dialogs of the window are hidden for this kind only.
		this.menu_object[1].SetVisible(false, false);
		this.menu_object[2].SetVisible(false, false);
		this.m_texts[16].SetText(parts.Commentary);
	}

	public void set_cunit(int a)
	{
		_ST_ITEM parts = UserWork.GetParts(a);
		GDCItemData gDCItemData = new GDCItemData((int)parts.no);
		this.m_texts[0].SetText(gDCItemData.Name());
		// Slot 1 holds the fixed type label set in setup_cunit, so rarity and the following values
		// shift one slot up compared with set_shasi.
		this.m_texts[2].SetText(gDCItemData.RareName());
		this.m_texts[3].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		this.m_texts[4].SetText(parts.CalcKaizoMax());
		if (parts.super != 0)
		{
			this.m_texts[5].SetText("★");
			this.m_texts[6].SetText((int)parts.super);
		}
		else
		{
			this.m_texts[5].SetText(string.Empty);
			this.m_texts[6].SetText(string.Empty);
		}
		this.m_texts[7].SetText(parts.CalcCUnitMeicyu());
		this.m_texts[8].SetText(parts.CalcCUnitKaihi());
		// The combined trait level decides the dash here and for the third gauge number below.
		if (parts.CUnitTokuseiSougouLv() == 0)
		{
			this.m_texts[9].SetText("-");
		}
		else
		{
			this.m_texts[9].SetText(parts.CUnitTokuseiSougouLv());
		}
		this.m_texts[10].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		int num = (int)((float)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[0]].exp * 100f);
		int num2 = (int)((float)parts.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[1]].exp * 100f);
		int num3 = (int)((float)parts.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[2]].exp * 100f);
		this.m_texts[11].SetText(num);
		this.m_texts[12].SetText(num2);
		if (parts.CUnitTokuseiSougouLv() == 0)
		{
			this.m_texts[13].SetText("-");
		}
		else
		{
			this.m_texts[13].SetText(num3);
		}
		this.m_objects[0].SetSclX((float)num * 0.01f);
		this.m_objects[1].SetSclX((float)num2 * 0.01f);
		this.m_objects[2].SetSclX((float)num3 * 0.01f);
		// The loop below overwrites slots 14 to 16: with GetTokuiName for nonzero trait IDs, or
		// with an empty string otherwise.
		this.m_texts[14].SetText(DATA.SKIL_DATA[(int)gDCItemData.GetST_CUNIT().tokui[0]].name);
		this.m_texts[15].SetText((int)gDCItemData.GetST_CUNIT().tokui[0]);
		this.m_texts[16].SetText(DATA.SKIL_DATA[(int)gDCItemData.GetST_CUNIT().tokui[2]].name);
		this.m_nums[0].SetNum(parts.Para3[0], null);
		this.m_nums[1].SetNum(parts.Para3[1], null);
		this.m_nums[2].SetNum(parts.Para3[2], null);
		// Trait slot i drives button 3+i, level label 6+i, name text 14+i and number i. For
		// example, a trait at slot 1 with level 10 shows its name and hides the number.
		for (int i = 0; i < 3; i++)
		{
			if (gDCItemData.GetST_CUNIT().tokui[i] != 0)
			{
				this.m_objects[3 + i].SetUV(0f, 0f);
				this.m_texts[14 + i].SetText(DATA.GetTokuiName(gDCItemData.GetST_CUNIT().tokui[i]));
				this.m_objects[6 + i].SetVisible(true, false);
				if (parts.Para3[i] == 0 || parts.Para3[i] == 10)
				{
					this.m_nums[0 + i].SetVisible(false);
					this.m_objects[6 + i].SetUV(0f, 1f);
				}
				else
				{
					// Visibility is set on the number's m_obj directly in this branch.
					this.m_nums[0 + i].m_obj.SetVisible(true, false);
					this.m_objects[6 + i].SetUV(0f, 0f);
					this.m_nums[0 + i].SetNum(parts.Para3[i], null);
				}
			}
			else
			{
				this.m_objects[3 + i].SetUV(0f, 4f);
				this.m_texts[14 + i].SetText(string.Empty);
				this.m_nums[0 + i].SetVisible(false);
				this.m_objects[6 + i].SetVisible(false, false);
			}
		}
		this.m_texts[17].SetText(parts.Commentary);
	}

	public void set_engine(int a)
	{
		_ST_ITEM parts = UserWork.GetParts(a);
		GDCItemData gDCItemData = new GDCItemData((int)parts.no);
		this.m_texts[0].SetText(gDCItemData.Name());
		this.m_texts[1].SetText(gDCItemData.RareName());
		this.m_texts[2].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		this.m_texts[3].SetText(parts.CalcKaizoMax());
		// Only a positive super value shows the star here.
		if (parts.super > 0)
		{
			this.m_texts[4].SetText("★");
			this.m_texts[5].SetText((int)parts.super);
		}
		else
		{
			this.m_texts[4].SetText(string.Empty);
			this.m_texts[5].SetText(string.Empty);
		}
		// CalcEnginePower is scaled by 0.01 and printed with the t suffix, the same format as the
		// weight.
		this.m_texts[6].SetText((parts.CalcEnginePower() * 0.01f).ToString("f") + "t");
		this.m_texts[7].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		// Engine parts use a single gauge, computed as in set_shasi from para2[0] and para1[0].
		int num = (int)((float)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[0]].exp * 100f);
		this.m_texts[8].SetText(num);
		this.m_objects[0].SetSclX((float)num * 0.01f);
		this.m_texts[9].SetText(gDCItemData.GetST_ENGINE().GetBonusName());
		// A nonzero etype shows the bonus button with UV row 3; zero uses row 5.
		if (gDCItemData.GetST_ENGINE().etype != 0)
		{
			this.m_objects[1].SetUV(0f, 3f);
		}
		else
		{
			this.m_objects[1].SetUV(0f, 5f);
		}
		this.m_texts[10].SetText(parts.Commentary);
	}

	public void set_heiki(int a)
	{
		_ST_ITEM parts = UserWork.GetParts(a);
		GDCItemData gDCItemData = new GDCItemData((int)parts.no);
		this.m_texts[0].SetText(gDCItemData.Name());
		// The category picks the type label. A category matching none of these six leaves whatever
		// text was there before.
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
		{
			this.m_texts[1].SetText("大砲");
		}
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU)
		{
			this.m_texts[1].SetText("機銃");
		}
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_SE)
		{
			this.m_texts[1].SetText("S-E");
		}
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_TAIHOU)
		{
			this.m_texts[1].SetText("大砲");
		}
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_KIJUU)
		{
			this.m_texts[1].SetText("機銃");
		}
		if (gDCItemData.item.item_catego == ITEM_CATEGO.CATEGO_T_K_SE)
		{
			this.m_texts[1].SetText("S-E");
		}
		this.m_texts[2].SetText(gDCItemData.RareName());
		this.m_texts[3].SetText(parts.para1[0] + parts.para1[1] + parts.para1[2]);
		this.m_texts[4].SetText(parts.CalcKaizoMax());
		if (parts.super != 0)
		{
			this.m_texts[5].SetText("★");
			this.m_texts[6].SetText((int)parts.super);
		}
		else
		{
			this.m_texts[5].SetText(string.Empty);
			this.m_texts[6].SetText(string.Empty);
		}
		this.m_texts[7].SetText(gDCItemData.GetST_HEIKI().GetHaniName());
		this.m_texts[8].SetText(parts.CalcWeaponTotalPower());
		this.m_texts[9].SetText(parts.CalcWeaponAttack());
		// CalcRensya is divided by 100 and printed with the default fixed-point format; for
		// example, 125 shows 1.25 in a two-digit culture.
		this.m_texts[10].SetText((parts.CalcRensya() * 0.01f).ToString("f"));
		this.m_texts[11].SetText(parts.CalcKaisin().ToString());
		this.m_texts[12].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		int num = (int)((float)parts.para2[0] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[0]].exp * 100f);
		int num2 = (int)((float)parts.para2[1] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[1]].exp * 100f);
		int num3 = (int)((float)parts.para2[2] / (float)DATA.CUSTOMIZE_GAUGE[(int)parts.para1[2]].exp * 100f);
		this.m_texts[13].SetText(num);
		this.m_texts[14].SetText(num2);
		this.m_texts[15].SetText(num3);
		this.m_objects[0].SetSclX((float)num * 0.01f);
		this.m_objects[1].SetSclX((float)num2 * 0.01f);
		this.m_objects[2].SetSclX((float)num3 * 0.01f);
		// The tokusei value of the HEIKI entry indexes BTL_ATK_DATA for the trait name.
		this.m_texts[16].SetText(DATA.BTL_ATK_DATA[(int)gDCItemData.GetST_HEIKI().tokusei].name);
		// In this layout slot 4 is the button and slot 3 is the icon, which is set from the path
		// returned by GetIconPath.
		this.m_objects[4].SetUV(0f, 3f);
		this.m_objects[3].SetUV(gDCItemData.GetST_HEIKI().GetIconPath(), 0f);
		this.m_texts[17].SetText(parts.Commentary);
	}

	private void setup_parts()
	{
		// Index 0 or the unset -1 binds no panel, so the arrays stay null.
		if (this.m_parts_index <= 0)
		{
			return;
		}
		_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(this.m_parts_index);
		GDCItemData gDCItemData = new GDCItemData((int)partsWithChild[0].no);
		// The header text is changed only when it exists in the window.
		Text text = Text.Find(this.menu_prefab, "text_win_top");
		if (text != null)
		{
			text.SetLineSpacing(0.72f);
			Text.Find(this.menu_prefab, "text_win_top").SetText("限界突破改造により、合成Ｌｖの最大値が上昇しました！");
		}
		if (gDCItemData.IsST_SYASI())
		{
			this.setup_shasi();
		}
		else if (gDCItemData.IsST_CUNIT())
		{
			this.setup_cunit();
		}
		else if (gDCItemData.IsST_ENGINE())
		{
			this.setup_engine();
		}
		else if (gDCItemData.IsST_HEIKI())
		{
			this.setup_heiki();
		}
	}

	private void setup_shasi()
	{
		// Arrays are created only when null, so the sizes from the first setup_ call that runs are
		// the ones kept.
		if (this.m_objects == null)
		{
			this.m_objects = new GameObject2[6];
		}
		if (this.m_nums == null)
		{
			this.m_nums = new TextureNum[1];
		}
		if (this.m_texts == null)
		{
			this.m_texts = new Text[17];
		}
		GameObject2 parent = this.menu_object[3];
		FindList.Set(parent, ref this.m_objects, new FindList[]
		{
			new FindList(0, "kaizouber_engine_dialog01"),
			new FindList(1, "kaizouber_engine_dialog02"),
			new FindList(2, "kaizouber_engine_dialog03"),
			new FindList(3, "btn_engine1_dialog"),
			new FindList(4, "text_skilllevel_right01"),
			new FindList(5, "btn_engine2_dialog")
		});
		this.m_nums[0] = TextureNum.Find(parent, "kuruma_skillLv01");
		this.m_texts[0] = Text.Find(parent, "kuruma_partsname");
		this.m_texts[1] = Text.Find(parent, "kuruma_rarity");
		this.m_texts[2] = Text.Find(parent, "kuruma_kaizoulv_bunshi");
		this.m_texts[3] = Text.Find(parent, "kuruma_kaizoulv_bunbo");
		this.m_texts[4] = Text.Find(parent, "kuruma_star");
		this.m_texts[5] = Text.Find(parent, "kuruma_star_num");
		this.m_texts[6] = Text.Find(parent, "kuruma_kihonSP_num");
		this.m_texts[7] = Text.Find(parent, "kuruma_syubi_num");
		this.m_texts[8] = Text.Find(parent, "kuruma_tokuseilv_num");
		this.m_texts[9] = Text.Find(parent, "kuruma_ana_num");
		this.m_texts[10] = Text.Find(parent, "kuruma_omosa_num");
		this.m_texts[11] = Text.Find(parent, "kuruma_kaizou01_num");
		this.m_texts[12] = Text.Find(parent, "kuruma_kaizou02_num");
		this.m_texts[13] = Text.Find(parent, "kuruma_kaizou03_num");
		this.m_texts[14] = Text.Find(parent, "kuruma_skillname01");
		this.m_texts[15] = Text.Find(parent, "kuruma_rev_skillname02");
		// The description text is looked up in the whole window rather than the panel.
		this.m_texts[16] = Text.Find(this.menu_prefab, "text_kaisetsu");
		// visible_object comes from the base class and is replaced for each kind. set_shasi scales
		// slot 1 to show or collapse it.
		this.visible_object = new GameObject2[2];
		this.visible_object[0] = this.m_objects[4];
		this.visible_object[1] = new GameObject2(this.menu_prefab.FindObject("text_kuruma_skillbonus02"));
		this.visible_object[1].SetUV(0f, 1f);
	}

	private void setup_cunit()
	{
		if (this.m_objects == null)
		{
			this.m_objects = new GameObject2[9];
		}
		if (this.m_nums == null)
		{
			this.m_nums = new TextureNum[3];
		}
		if (this.m_texts == null)
		{
			this.m_texts = new Text[18];
		}
		GameObject2 parent = this.menu_object[6];
		FindList.Set(parent, ref this.m_objects, new FindList[]
		{
			new FindList(0, "kaizouber_engine_dialog01"),
			new FindList(1, "kaizouber_engine_dialog02"),
			new FindList(2, "kaizouber_engine_dialog03"),
			new FindList(3, "btn_engine1_dialog"),
			new FindList(4, "btn_engine2_dialog"),
			new FindList(5, "btn_engine3_dialog"),
			new FindList(6, "text_skilllevel_right01"),
			new FindList(7, "text_skilllevel_right02"),
			new FindList(8, "text_skilllevel_right03")
		});
		this.m_nums[0] = TextureNum.Find(parent, "kuruma_skillLv01");
		this.m_nums[1] = TextureNum.Find(parent, "kuruma_skillLv02");
		this.m_nums[2] = TextureNum.Find(parent, "kuruma_skillLv03");
		this.m_texts[0] = Text.Find(parent, "kuruma_partsname");
		this.m_texts[1] = Text.Find(parent, "kuruma_type");
		this.m_texts[2] = Text.Find(parent, "kuruma_rarity");
		this.m_texts[3] = Text.Find(parent, "kuruma_kaizoulv_bunshi");
		this.m_texts[4] = Text.Find(parent, "kuruma_kaizoulv_bunbo");
		this.m_texts[5] = Text.Find(parent, "kuruma_star");
		this.m_texts[6] = Text.Find(parent, "kuruma_star_num");
		this.m_texts[7] = Text.Find(parent, "kuruma_kougeki_num");
		this.m_texts[8] = Text.Find(parent, "kuruma_syubi_num");
		this.m_texts[9] = Text.Find(parent, "kuruma_tokuseilv_num");
		this.m_texts[10] = Text.Find(parent, "kuruma_omosa_num");
		this.m_texts[11] = Text.Find(parent, "kuruma_kaizou01_num");
		this.m_texts[12] = Text.Find(parent, "kuruma_kaizou02_num");
		this.m_texts[13] = Text.Find(parent, "kuruma_kaizou03_num");
		this.m_texts[14] = Text.Find(parent, "kuruma_skillname01");
		this.m_texts[15] = Text.Find(parent, "kuruma_skillname02");
		this.m_texts[16] = Text.Find(parent, "kuruma_skillname03");
		this.m_texts[17] = Text.Find(this.menu_prefab, "text_kaisetsu");
		this.visible_object = new GameObject2[3];
		this.visible_object[0] = this.m_objects[6];
		this.visible_object[1] = this.m_objects[7];
		this.visible_object[2] = this.m_objects[8];
		// The type label is set once here; set_cunit never writes slot 1.
		this.m_texts[1].SetText("Cユニット");
	}

	private void setup_engine()
	{
		// No m_nums are allocated for engine parts.
		if (this.m_objects == null)
		{
			this.m_objects = new GameObject2[2];
		}
		if (this.m_texts == null)
		{
			this.m_texts = new Text[11];
		}
		GameObject2 parent = this.menu_object[5];
		FindList.Set(parent, ref this.m_objects, new FindList[]
		{
			new FindList(0, "kaizouber_engine_dialog01"),
			new FindList(1, "btn_engine1_dialog")
		});
		this.m_texts[0] = Text.Find(parent, "kuruma_partsname");
		this.m_texts[1] = Text.Find(parent, "kuruma_rarity");
		this.m_texts[2] = Text.Find(parent, "kuruma_kaizoulv_bunshi");
		this.m_texts[3] = Text.Find(parent, "kuruma_kaizoulv_bunbo");
		this.m_texts[4] = Text.Find(parent, "kuruma_star");
		this.m_texts[5] = Text.Find(parent, "kuruma_star_num");
		this.m_texts[6] = Text.Find(parent, "kuruma_sekisai_num");
		this.m_texts[7] = Text.Find(parent, "kuruma_omosa_num");
		this.m_texts[8] = Text.Find(parent, "kuruma_kougeki_kaizou_num");
		this.m_texts[9] = Text.Find(parent, "kuruma_rev_skillname01");
		this.m_texts[10] = Text.Find(this.menu_prefab, "text_kaisetsu");
		this.visible_object = new GameObject2[1];
		// The bonus label is wrapped from the panel's child object.
		this.visible_object[0] = new GameObject2(parent.FindObject("text_kuruma_skillbonus01"));
	}

	private void setup_heiki()
	{
		if (this.m_objects == null)
		{
			this.m_objects = new GameObject2[5];
		}
		if (this.m_texts == null)
		{
			this.m_texts = new Text[18];
		}
		GameObject2 parent = this.menu_object[4];
		// The icon is bound at index 3 and the button at index 4, following eOBJECT_HEIKI_ID
		// rather than listing order.
		FindList.Set(parent, ref this.m_objects, new FindList[]
		{
			new FindList(0, "kaizouber_engine_dialog01"),
			new FindList(1, "kaizouber_engine_dialog02"),
			new FindList(2, "kaizouber_engine_dialog03"),
			new FindList(4, "btn_engine1_dialog"),
			new FindList(3, "parts_status_icon_pro")
		});
		this.m_texts[0] = Text.Find(parent, "kuruma_partsname");
		this.m_texts[1] = Text.Find(parent, "kuruma_type");
		this.m_texts[2] = Text.Find(parent, "kuruma_rarity");
		this.m_texts[3] = Text.Find(parent, "kuruma_kaizoulv_bunshi");
		this.m_texts[4] = Text.Find(parent, "kuruma_kaizoulv_bunbo");
		this.m_texts[5] = Text.Find(parent, "kuruma_star");
		this.m_texts[6] = Text.Find(parent, "kuruma_star_num");
		this.m_texts[7] = Text.Find(parent, "kuruma_hanni_type");
		this.m_texts[8] = Text.Find(parent, "kuruma_sougou_num");
		this.m_texts[9] = Text.Find(parent, "kuruma_kougeki_num");
		this.m_texts[10] = Text.Find(parent, "kuruma_rennsha_num");
		this.m_texts[11] = Text.Find(parent, "kuruma_kaishinn_num");
		this.m_texts[12] = Text.Find(parent, "kuruma_omosa_num");
		this.m_texts[13] = Text.Find(parent, "kuruma_kougeki_kaizou_num");
		this.m_texts[14] = Text.Find(parent, "kuruma_rennsha_kaizou_num");
		this.m_texts[15] = Text.Find(parent, "kuruma_kaishinn_kaizou_num");
		this.m_texts[16] = Text.Find(parent, "kuruma_rev_skillname01");
		this.m_texts[17] = Text.Find(this.menu_prefab, "text_kaisetsu");
		this.visible_object = new GameObject2[2];
		this.visible_object[0] = new GameObject2(parent.FindObject("text_kuruma_skillbonus01"));
		this.visible_object[1] = this.m_objects[3];
		this.visible_object[0].SetUV(0f, 2f);
	}

	private void set_parts_visible(bool a = true)
	{
		// Hiding needs no selected part. For a SYASI part, the child win_chassis_dialog inside
		// panel 3 is also set visible, while panel 3 itself stays hidden.
		if (!a)
		{
			this.menu_object[3].SetVisible(false, false);
			this.menu_object[3].SetTouchEnabled(false);
			this.menu_object[6].SetVisible(false, false);
			this.menu_object[6].SetTouchEnabled(false);
			this.menu_object[5].SetVisible(false, false);
			this.menu_object[5].SetTouchEnabled(false);
			this.menu_object[4].SetVisible(false, false);
			this.menu_object[4].SetTouchEnabled(false);
			if (this.m_parts_index > 0)
			{
				GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(this.m_parts_index).no);
				if (gDCItemData.IsST_SYASI())
				{
					UnityEngine.GameObject gameObject = this.menu_object[3].FindObject("win_chassis_dialog");
					if (gameObject != null)
					{
						new GameObject2(gameObject).SetVisible(true, false);
					}
				}
			}
		}
		else
		{
			// Showing makes exactly one panel visible and touchable, according to the part's kind.
			// A part of none of the four kinds leaves the panels as they were.
			if (this.m_parts_index <= 0)
			{
				return;
			}
			_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(this.m_parts_index);
			GDCItemData gDCItemData = new GDCItemData((int)partsWithChild[0].no);
			if (gDCItemData.IsST_SYASI())
			{
				this.menu_object[3].SetVisible(true, false);
				this.menu_object[3].SetTouchEnabled(true);
				this.menu_object[6].SetVisible(false, false);
				this.menu_object[6].SetTouchEnabled(false);
				this.menu_object[5].SetVisible(false, false);
				this.menu_object[5].SetTouchEnabled(false);
				this.menu_object[4].SetVisible(false, false);
				this.menu_object[4].SetTouchEnabled(false);
			}
			else if (gDCItemData.IsST_CUNIT())
			{
				this.menu_object[6].SetVisible(true, false);
				this.menu_object[6].SetTouchEnabled(true);
				this.menu_object[3].SetVisible(false, false);
				this.menu_object[3].SetTouchEnabled(false);
				this.menu_object[5].SetVisible(false, false);
				this.menu_object[5].SetTouchEnabled(false);
				this.menu_object[4].SetVisible(false, false);
				this.menu_object[4].SetTouchEnabled(false);
			}
			else if (gDCItemData.IsST_ENGINE())
			{
				this.menu_object[5].SetVisible(true, false);
				this.menu_object[5].SetTouchEnabled(true);
				this.menu_object[3].SetVisible(false, false);
				this.menu_object[3].SetTouchEnabled(false);
				this.menu_object[6].SetVisible(false, false);
				this.menu_object[6].SetTouchEnabled(false);
				this.menu_object[4].SetVisible(false, false);
				this.menu_object[4].SetTouchEnabled(false);
			}
			else if (gDCItemData.IsST_HEIKI())
			{
				this.menu_object[4].SetVisible(true, false);
				this.menu_object[4].SetTouchEnabled(true);
				this.menu_object[3].SetVisible(false, false);
				this.menu_object[3].SetTouchEnabled(false);
				this.menu_object[6].SetVisible(false, false);
				this.menu_object[6].SetTouchEnabled(false);
				this.menu_object[5].SetVisible(false, false);
				this.menu_object[5].SetTouchEnabled(false);
			}
		}
	}
}
