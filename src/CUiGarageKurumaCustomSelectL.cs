/*
 * Shows the left-hand preview panel for one owned part picked in the garage: a 3D model of the
 * part, three labelled stat rows, a category icon and a lock key. initialize fixes the render
 * layer and index, and load brings in the layout, the parts pack and the model of every owned
 * chassis, so any chassis preview can be built without more loading. create binds the layout
 * objects and text fields, and start_in_after renders whichever serial set_parts last stored.
 * set_parts may be called before the prefab exists, in which case it only records the serial.
 * release frees the preview models, and release_after unloads the same files that load brought in.
 */
using UnityEngine;
using System.Collections.Generic;
using valnetor;

public class CUiGarageKurumaCustomSelectL : CUiPrefab
{
	/// <summary>
	/// Holds the preview when the part is a chassis; m_cunit holds it for weapons, C units and
	/// engines. set_parts releases both before building, so at most one of the two is non-null.
	/// </summary>
	private CUiTank m_tank;
	/// <summary>
	/// m_layer and m_index are passed to CUiTank.initialize for chassis previews; the other part
	/// kinds pass the same values written as literals.
	/// </summary>
	private LAYER m_layer;
	/// <summary>
	/// Last serial given to set_parts. A negative value means nothing is selected.
	/// </summary>
	private int m_serial;
	private int m_index;
	private CUiParts m_cunit;
	/// <summary>
	/// Indexed by eTEXT_ID and sized by its MAX entry.
	/// </summary>
	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

	// Use this for initialization
	public CUiGarageKurumaCustomSelectL()
	{
		
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_layer = LAYER.USER_1;
		m_index = 2;
	}
	
	public override void load()
	{
		// release_after releases exactly these files, so the two lists must change together.
		CUiManager.load_file("soko_parts_gousei_select_L", "textmesh");
		CUiManager.load_file_pack("parts");
		// Preloads the model of each owned chassis, because set_parts can build a chassis preview
		// for any of them.
		load_tank();
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("soko_parts_gousei_select_L");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		// Fills each menu_object slot by its eOBJECT_ID index from the named layout object.
		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
			new FindList((int)eOBJECT_ID.WINDOW, "bg_souko02_gouseitab"),
			new FindList((int)eOBJECT_ID.PARTS_TYPE, "text_kuruma_kihon_top"),
			new FindList((int)eOBJECT_ID.BTN_INFO, "btn_souko_kihon_partssyousaion"),
			new FindList((int)eOBJECT_ID.LOCK_KEY, "keyL_big"),
			new FindList((int)eOBJECT_ID.BTN_LEFT, "btn_kuruma_yazirusi_left"),
			new FindList((int)eOBJECT_ID.BTN_RIGHT, "btn_kuruma_yazirusi_right")
		});
		
		FindList.Text(menu_prefab, ref m_text, new FindList[]
		{
			new FindList((int)eTEXT_ID.TEXT_ST_NAME_01, "kuruma_parts_st01"),
			new FindList((int)eTEXT_ID.TEXT_ST_NAME_02, "kurumapage_ananokazu"),
			new FindList((int)eTEXT_ID.TEXT_ST_NAME_03, "kurumapage_juuryou"),
			new FindList((int)eTEXT_ID.TEXT_STATUS_01, "kuruma_sekisai_num"),
			new FindList((int)eTEXT_ID.TEXT_STATUS_02, "kurumapage_ananokazunum"),
			new FindList((int)eTEXT_ID.TEXT_STATUS_03, "kurumapage_juuryounum"),
			new FindList((int)eTEXT_ID.TEXT_CORON_01, "kurumapage_coron01"),
			new FindList((int)eTEXT_ID.TEXT_CORON_02, "kurumapage_coron02"),
			new FindList((int)eTEXT_ID.TEXT_CORON_03, "kurumapage_coron03"),
			new FindList((int)eTEXT_ID.TEXT_GAITOU_NASI, "text_item_none")
		});
		
		// Placeholders shown until set_parts writes real labels and values.
		m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("---");
		m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("---");
		
		m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText("---");
		m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("---");
		m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText("---");
		
		// Stays hidden until set_parts or start_in_after finds that there is no model to draw.
		m_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(false);
	}

	public override void release()
	{
		// The preview models are released before base.release tears down the prefab.
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
		
		if (m_cunit != null)
		{
			m_cunit.release();
			m_cunit = null;
		}
		
		base.release();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("soko_parts_gousei_select_L");
		CUiManager.release_file_pack("parts");
		// Rebuilds the same chassis list that load_tank used, so each loaded model is released
		// once, provided owned parts do not change between the two calls.
		release_tank();

		menu_prefab.Delete();
	}
	
	public override void start_in_before()
	{
		// Hides the paging arrows on entry, and start_in_after also turns their touch off, because
		// this panel shows one part and does not page.
		menu_object[(int)eOBJECT_ID.BTN_LEFT].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.BTN_RIGHT].SetVisible(false, false);
	}
	
	public override void start_in_after()
	{
		menu_object[(int)eOBJECT_ID.BTN_LEFT].SetTouchEnabled(false);
		menu_object[(int)eOBJECT_ID.BTN_RIGHT].SetTouchEnabled(false);

		// Runs set_parts again now that the prefab exists, because an earlier call would have
		// returned after only storing the serial.
		set_parts(m_serial);
	
		// Becomes true when a model was built. If the serial matched no part branch, both models
		// stay null and the "none" text is shown.
		bool is_draw = false;
		if (m_tank != null)
		{
			m_tank.set_visible(true);
			is_draw = true;
		}
		if (m_cunit != null)
		{
			m_cunit.set_visible(true);
			is_draw = true;
		}
		
		if (!is_draw)
		{
			m_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(true);			
		}
	}
	
	/// <summary>
	/// Stores the serial before the prefab check, so a call made before create is applied later by
	/// start_in_after.
	/// </summary>
	public void set_parts(int serial)
	{
		m_serial = serial;
		
		if (menu_prefab == null)
		{
			return;
		}
		
		_ST_ITEM user_parts = UserWork.GetParts(m_serial);
		GDCItemData parts = new GDCItemData((int)user_parts.no);
		Debug.Log(parts.Name());
		
		// リリースして
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}

		if (m_cunit != null)
		{
			m_cunit.release();
			m_cunit = null;
		}
		
				
		// 内容を再設定
		m_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(false);

		// For a negative serial no model is built, and the "none" text appears only while the
		// panel is in its normal state.
		if (m_serial < 0)
		{
			if (is_normal())
			{
				m_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(true);			
			}
		}

		// --------------------------------------

		else if (parts.IsST_SYASI())
		{
			m_tank = new CUiTank();
			m_tank.initialize(m_layer, true, true, m_index);
			// The chassis sits at y −160 with scale 1.8 and is drawn into the screen rect x 12, y
			// 174, 550 wide and 263 high.
			m_tank.add_tank_serial(m_serial, 0f, -160f, 0, 1.8f);
			m_tank.set_camera_rect(12, 174, 550, 263);
		}

		// --------------------------------------

		else if (parts.IsST_HEIKI())
		{
			m_cunit = new CUiParts();
			m_cunit.initialize(LAYER.USER_1, true, true, 2);
			m_cunit.add_parts_souko(user_parts.no);
			// Weapons are tinted with the color stored on the owned item.
			m_cunit.set_color(user_parts.HeikiColor);
		}

		// --------------------------------------

		else if (parts.IsST_CUNIT())
		{
			m_cunit = new CUiParts();
			m_cunit.initialize(LAYER.USER_1, true, true, 2);
			
			// C units and engines use the same placement, offset −12 horizontally and 3
			// vertically, at scale 1.
			m_cunit.add_cunit(parts.GetST_CUNIT().model, -12.0f, 3.0f, 0f, 1f);
		}
		
		// --------------------------------------

		else if (parts.IsST_ENGINE())
		{
			m_cunit = new CUiParts();
			m_cunit.initialize(LAYER.USER_1, true, true, 2);
			
			m_cunit.add_engine(parts.GetST_ENGINE().model, -12.0f, 3.0f, 0f, 1f);
		}
		
		// --------------------------------------

		if (user_parts.HasPossessFlag2 == true)
		{
			// ロックの時
			menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV(0, 0);
		}
		else
		{
			// ロック解除の時
			menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV(0, 1);
		}

		// While the entry animation is still running, the new model stays hidden; start_in_after
		// makes it visible once entry ends.
		if (!is_anim_end())
		{
			if (m_tank != null)
			{			
				m_tank.set_visible(false);
			}
			if (m_cunit != null)
			{
				m_cunit.set_visible(false);
			}
		}

		// ----------
		
		set_status_under_serial(serial);
	}
	
	/// <summary>
	/// Fills the three stat rows for the given serial. Serials of zero or below show dashes, and
	/// other serials get labels, values and a category icon chosen by part kind.
	/// </summary>
	public void set_status_under_serial(int serial)
	{
		// Resets the third colon on every call, because the engine branch blanks it.
		m_text[(int)eTEXT_ID.TEXT_CORON_03].SetText("\n:");
		
		if (serial <= 0)
		{
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("----");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("----");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_03].SetText("----");

			m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText("--");
			m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("--");
			m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText("--");
			return;
		}
		
		_ST_ITEM user_parts = UserWork.GetParts(serial);
		GDCItemData parts = new GDCItemData((int)user_parts.no);

		// The third row always shows weight, which each branch below fills in.
		m_text[(int)eTEXT_ID.TEXT_ST_NAME_03].SetText("重量");

		// -------------------------------------

		if (parts.IsST_SYASI())
		{
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("基本SP");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("穴の数");
			
			m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText((int)user_parts.CalcMaxSP());
			m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText((int)user_parts.para3[0]);
			// Weight is stored in hundredths of a ton. For example, GetWeight 1250 gives 12.50
			// with the default two-decimal "f" format, shown as 12.50t.
			m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText(((float)parts.GetWeight() * 0.01f).ToString("f")+"t");
			
			// The icon cell differs per kind: 0 for chassis, 4 for C unit, 1 for engine and 15 for
			// weapon.
			menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0, 0);
		}

		// -------------------------------------

		else if (parts.IsST_CUNIT())
		{
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("攻撃ボーナス");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("守備ボーナス");
			
			m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText(user_parts.CalcCUnitMeicyu());
			m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText(user_parts.CalcCUnitKaihi());
			m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText(((float)parts.GetWeight() * 0.01f).ToString("f")+"t");
			
			menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0, 4);
		}

		// -------------------------------------

		else if (parts.IsST_ENGINE())
		{
			// Engines have a single stat, so the second row's label, value and the third colon are
			// blanked.
			m_text[(int)eTEXT_ID.TEXT_CORON_03].SetText("");
			
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("積載量");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("");
			
			// Engine power uses the same hundredths scale as weight. For example, 3000 shows as
			// 30.00t.
			m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText(((float)user_parts.CalcEnginePower() * 0.01f).ToString("f")+"t");
			m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("");
			m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText(((float)parts.GetWeight() * 0.01f).ToString("f")+"t");

			menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0, 1);
		}
		
		// -------------------------------------

		else if (parts.IsST_HEIKI())
		{
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("戦闘力");
			m_text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("攻撃力");
			
			m_text[(int)eTEXT_ID.TEXT_STATUS_01].SetText(user_parts.CalcWeaponTotalPower());
			m_text[(int)eTEXT_ID.TEXT_STATUS_02].SetText(user_parts.CalcWeaponAttack());
			m_text[(int)eTEXT_ID.TEXT_STATUS_03].SetText(((float)parts.GetWeight() * 0.01f).ToString("f")+"t");
			
			menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0, 15);
		}
	}

	/// <summary>
	/// When enabled, the info button is touchable at full color. When disabled, it is untouchable
	/// and tinted to half brightness.
	/// </summary>
	public void set_enable_btn_on(bool is_enable)
	{
		if(is_enable == true)
		{
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		else
		{	
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
		}
	}
	
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		PARTS_TYPE,
		BTN_INFO,
		LOCK_KEY,
		BTN_LEFT,
		BTN_RIGHT,
		MAX,
	};
	
	private enum eTEXT_ID
	{
		TEXT_ST_NAME_01 = 0,
		TEXT_ST_NAME_02,
		TEXT_ST_NAME_03,
		TEXT_STATUS_01,
		TEXT_STATUS_02,
		TEXT_STATUS_03,
		TEXT_CORON_01,
		TEXT_CORON_02,
		TEXT_CORON_03,
		TEXT_GAITOU_NASI,
		MAX,
	};
	
	// ----------------------------------------------------
	
	void load_tank()
	{		
		// Collects owned parts in the chassis category, sorted by rarity, the same query that
		// release_tank repeats.
		UserWork.SortConfig sort_config = new UserWork.SortConfig();
		ITEM_CATEGO[] catego = new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_SYASI,
		};
		sort_config.SortFunc[0] = UserWork.PartsSorter.Rarity;
		List<int> serial_list = UserWork.GetPartsList(sort_config, catego);
		
		foreach (var serial in serial_list)
		{
			_ST_ITEM target_parts = UserWork.GetParts(serial);
			GDCItemData parts_data = new GDCItemData((int)target_parts.no);

			// 車体の時はテクスチャをメモリに上げる
			if (!parts_data.IsST_SYASI())
			{
				continue;
			}
			
			CUiManager.load_file_tank_direct(parts_data.GetST_SYASI().Model());
		}
	}	
	
	/// <summary>
	/// Mirrors load_tank so that each chassis model loaded there is released here.
	/// </summary>
	void release_tank()
	{		
		UserWork.SortConfig sort_config = new UserWork.SortConfig();
		ITEM_CATEGO[] catego = new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_SYASI,
		};
		sort_config.SortFunc[0] = UserWork.PartsSorter.Rarity;
		List<int> serial_list = UserWork.GetPartsList(sort_config, catego);
		
		foreach (var serial in serial_list)
		{
			_ST_ITEM target_parts = UserWork.GetParts(serial);
			GDCItemData parts_data = new GDCItemData((int)target_parts.no);

			if (!parts_data.IsST_SYASI())
			{
				continue;
			}
			CUiManager.release_file_tank_direct(parts_data.GetST_SYASI().Model());
		}
	}	
}
