/// <summary>
/// Runs the left garage panel, which shows one vehicle or one part as a 3D model with a name, a
/// number and a state icon, and lets the player page between vehicles. initialize sets the
/// defaults, load preloads the panel and tank files, create binds the panel objects, and
/// start_in_after shows the first vehicle through SetKuruma. SetKuruma either swaps the model at
/// once (type 0) or starts a slide-out and stores the target in m_animation_kuruma_num. update then
/// waits for the slide to end, builds the new model off-screen and slides it in. release frees the
/// models, and release_after frees the files and the prefab.
/// </summary>
public class CUiGarageKurumaEquipL : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_INFO = 1,
		BTN_LEFT = 2,
		BTN_RIGHT = 3,
		PARTS_TYPE = 4,
		MAX = 5
	}

	private enum eNUM_ID
	{
		NUM_NUMBER = 0,
		MAX = 1
	}

	private enum eTEXT_ID
	{
		TEXT_KURUMA = 0,
		TEXT_MITOROKU = 1,
		MAX = 2
	}

	/// <summary>
	/// Screen rectangle that serves both as the model camera viewport and as the area where a
	/// horizontal slide turns the model.
	/// </summary>
	public static readonly UnityEngine.Rect TANK_VIEW_RECT = new UnityEngine.Rect(12f, 174f, 550f, 263f);

	private const float TANK_POS_Y = -160f;

	private CUiGarageKurumaStateIcon m_kuruma_state_icon;

	private CUiGarageKurumaTankFullUp m_kuruma_full_up;

	private CUiTank m_tank;

	/// <summary>
	/// Direction of the pending slide. With 1 the old model leaves toward y -800 and the new one
	/// enters from 800; any other nonzero value is the mirror case; 0 when idle.
	/// </summary>
	private int m_auto_turn;

	private CUiParts m_parts;

	private int m_kuruma_num;

	private int m_parts_type;

	private bool m_is_not_register;

	private bool m_arrow_enable;

	private bool m_is_visible_tank;

	private bool m_is_map;

	private bool m_touch_enable;

	private System.Collections.Generic.List<int> m_temp_tank_list;

	private bool m_is_normal_battle;

	/// <summary>
	/// -1 means no swap is pending; otherwise it is the vehicle number that update loads once the
	/// outgoing slide ends.
	/// </summary>
	private int m_animation_kuruma_num = -1;

	private TextureNum[] m_num = new TextureNum[1];

	private Text[] m_text = new Text[2];

	public bool is_normal_battle
	{
		get
		{
			return m_is_normal_battle;
		}
		set
		{
			m_is_normal_battle = value;
		}
	}

	public CUiGarageKurumaEquipL()
	{
		is_normal_battle = true;
	}

	/// <summary>
	/// Must run before load and create, because create reads m_arrow_enable and m_parts_type;
	/// kurumaId is the vehicle shown first.
	/// </summary>
	public void initialize(int kurumaId = 0, bool arrow = true)
	{
		CUiManager.add_prefab(this);
		m_kuruma_state_icon = new CUiGarageKurumaStateIcon();
		m_kuruma_state_icon.initialize();
		m_kuruma_full_up = new CUiGarageKurumaTankFullUp();
		// The full-up viewer gets 7 as its second argument in the Menu scene and 15 in any other
		// scene.
		if (UnityEngine.Application.loadedLevelName == "Menu")
		{
			m_kuruma_full_up.initialize(LAYER.USER_9, 7f);
		}
		else
		{
			m_kuruma_full_up.initialize(LAYER.USER_9, 15f);
		}
		m_kuruma_num = kurumaId;
		m_arrow_enable = arrow;
		m_parts_type = -1;
		m_is_not_register = false;
		m_is_visible_tank = true;
		m_is_map = false;
		m_touch_enable = true;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_main");
		CUiManager.load_file_pack("parts");
		// In map mode only the chosen vehicle's files are preloaded, otherwise every entry of the
		// tank list, so set_map_mode must be called before load.
		load_tank();
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_main");
		menu_object = new GameObject2[5];
		// Slots follow eOBJECT_ID order; later code reaches the arrows as indexes 2 and 3 and the
		// info button as index 1.
		FindList.Set(menu_prefab, ref menu_object, new FindList[5]
		{
			new FindList(0, "bg_kuruma_kihon_top"),
			new FindList(1, "btn_kuruma_kihon_partssyousaion"),
			new FindList(2, "btn_kuruma_yazirusi_left"),
			new FindList(3, "btn_kuruma_yazirusi_right"),
			new FindList(4, "text_kuruma_kihon_top")
		});
		m_num[0] = TextureNum.Find(menu_prefab, "kurumaname_num");
		m_num[0].SetNum(1);
		m_text[0] = Text.Find(menu_prefab, "kuruma_kurumaname");
		m_text[1] = Text.Find(menu_prefab, "text_mitoroku");
		set_arrow_button(m_arrow_enable);
		if (m_parts_type >= 0)
		{
			set_parts(m_parts_type);
		}
	}

	protected override void update_layer_after()
	{
		// In the Menu scene the background is moved to the UI_BACKGROUND layer after each layer
		// update.
		if (menu_prefab != null && UnityEngine.Application.loadedLevelName == "Menu")
		{
			UT.SetLayer(menu_prefab.FindObject("bg_kuruma_kihon_top"), LAYER.UI_BACKGROUND);
		}
	}

	public override void create_after()
	{
	}

	public override void start_in_before()
	{
	}

	public override void release()
	{
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
		if (m_parts != null)
		{
			m_parts.release();
			m_parts = null;
		}
		if (m_kuruma_state_icon != null)
		{
			m_kuruma_state_icon.release();
			m_kuruma_state_icon = null;
		}
		base.release();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_main");
		CUiManager.release_file_pack("parts");
		// release_tank branches on the same m_is_map as load_tank, so the same set of tank files
		// is released.
		release_tank();
		menu_prefab.Delete();
		if (m_kuruma_full_up != null)
		{
			m_kuruma_full_up.release();
			m_kuruma_full_up = null;
		}
	}

	public override void start_in_after()
	{
		// A negative number skips the model, though the icon is still set.
		if (m_kuruma_num >= 0)
		{
			SetKuruma(m_kuruma_num);
		}
		m_kuruma_state_icon.set_icon(m_kuruma_num);
		// For vehicle 100 the number badge is hidden, since SetKuruma would otherwise show 100 %
		// 100 + 1 = 1.
		if (m_kuruma_num == 100)
		{
			m_num[0].SetVisible(false);
		}
	}

	public override void update()
	{
		if (m_tank != null)
		{
			m_tank.update();
		}
		if (m_animation_kuruma_num == -1)
		{
			if (m_tank != null && is_normal_battle && !is_full_tank_open() && m_touch_enable)
			{
				// Idle branch: a slide that starts inside the view rect turns the camera, and
				// without one the camera goes back to offset 0.
				if (m_arrow_enable && InputManager.IsSlide() && TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos()))
				{
					float offsetX = InputManager.GetSlideOffset().x;
					// Scales the drag from the 550-wide view to 1136 units, so a 275-pixel drag
					// becomes 568; it is passed negated.
					offsetX = offsetX * 1136f / TANK_VIEW_RECT.width;
					m_tank.set_camera_pos(0f - offsetX, 0f, 0f, 1f);
				}
				else
				{
					m_tank.set_camera_pos(0f, 0f, 0f, 0.2f);
				}
			}
		}
		else if (m_tank == null || m_tank.is_end_auto_pos())
		{
			// Swap branch, reached when the outgoing slide has finished or no model exists.
			if (m_tank != null)
			{
				m_tank.release();
				m_tank = null;
			}
			add_tank(m_animation_kuruma_num);
			if (m_tank != null)
			{
				CUiTank tank = m_tank;
				int x = 0;
				int startY;
				// With m_auto_turn 1 the new model starts at y 800 and moves to 0; otherwise it
				// starts at -800.
				if (m_auto_turn == 1)
				{
					startY = 800;
				}
				else
				{
					startY = -800;
				}
				tank.set_pos(x, startY, -160f, 0f);
				m_tank.set_auto_pos(0, 0f, -160f, 4f);
			}
			// Clearing both returns update to the idle branch, even when add_tank built no model.
			m_animation_kuruma_num = -1;
			m_auto_turn = 0;
		}
		// is_touch_tank is false without a model, so a tap opens the full viewer only once any
		// slide has finished.
		if (is_touch_tank() && m_tank.is_end_auto_pos())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_kuruma_full_up.open();
		}
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.KURUMA_SELECT)
		{
			Menu.SetTutorialButton(menu_prefab.FindObject("btn_kuruma_yazirusi_right"));
		}
	}

	/// <summary>
	/// Builds a model only while models are visible and the vehicle's first soubi entry is nonzero;
	/// otherwise it writes placeholder text into m_text[1]. The Menu scene uses layer USER_7, other
	/// scenes USER_5 with extra settings.
	/// </summary>
	private void add_tank(int setTankId)
	{
		if (m_is_visible_tank)
		{
			if (UserWork.GetTank(setTankId).soubi[0] != 0)
			{
				m_tank = new CUiTank();
				if (UnityEngine.Application.loadedLevelName == "Menu")
				{
					m_tank.initialize(LAYER.USER_7);
				}
				else
				{
					m_tank.initialize(LAYER.USER_5, true, true, 8f);
				}
				m_tank.set_camera_rect(TANK_VIEW_RECT);
				m_tank.add_tank(setTankId, 0f, -160f, 0f, 1.8f);
			}
			else
			{
				m_text[1].SetText("未登録");
			}
		}
	}

	/// <summary>
	/// Numbers below 100 wrap around the garage size: with GetGarageMax 5, any negative number
	/// becomes 4 and 5 or more becomes 0. Numbers of 100 and above pass unchanged. Returns the
	/// number it used, so callers can track the wrap.
	/// </summary>
	public int SetKuruma(int kuruma_no, int type = 0)
	{
		if (kuruma_no < 100)
		{
			int garageMax = UserWork.GetGarageMax();
			if (kuruma_no < 0)
			{
				kuruma_no = garageMax - 1;
			}
			if (kuruma_no >= garageMax)
			{
				kuruma_no = 0;
			}
		}
		m_kuruma_full_up.set_tank_number(kuruma_no);
		// Clears the placeholder first; add_tank may write it again.
		m_text[1].SetText(string.Empty);
		valnetor.GDTank tankData = new valnetor.GDTank(kuruma_no);
		// A vehicle counts as unregistered when its first equipped part number is 0.
		m_is_not_register = tankData.soubi_parts[0].no == 0;
		if (m_is_visible_tank)
		{
			// Type 0 replaces the model at once and cancels any pending slide.
			if (type == 0)
			{
				if (m_tank != null)
				{
					m_tank.release();
					m_tank = null;
				}
				add_tank(kuruma_no);
				m_auto_turn = 0;
				m_animation_kuruma_num = -1;
			}
			else
			{
				// The old model is snapped to 0 and slid to -800 (type 1) or 800; with no model
				// present, update performs the swap on the next frame.
				if (m_tank != null)
				{
					m_tank.set_pos(0, 0f, -160f, 0f);
					CUiTank tank = m_tank;
					int x = 0;
					int endY;
					if (type == 1)
					{
						endY = -800;
					}
					else
					{
						endY = 800;
					}
					tank.set_auto_pos(x, endY, -160f, 4f);
				}
				m_animation_kuruma_num = kuruma_no;
				m_auto_turn = type;
			}
		}
		// Name, number and icon change at once, before the slide finishes.
		m_text[0].SetText(tankData.Name);
		// Shows kuruma_no % 100 + 1, so 0 shows 1, 4 shows 5 and 100 shows 1.
		m_num[0].SetNum(kuruma_no % 100 + 1);
		m_kuruma_state_icon.set_icon(kuruma_no);
		return kuruma_no;
	}

	public void releaseKuruma()
	{
		m_kuruma_state_icon.set_visible(false);
		m_kuruma_state_icon.set_enable_touch(false);
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
	}

	public void set_kuruma_name(string text)
	{
		m_text[0].SetText(text);
	}

	/// <summary>
	/// Replaces any vehicle or part model with a preview of the item at index type. A chassis is
	/// shown as a tank model, while weapons, C units and engines use a parts model. A negative type
	/// shows text instead, and any other item kind shows nothing.
	/// </summary>
	public void set_parts(int type)
	{
		_ST_ITEM parts = UserWork.GetParts(type);
		GDCItemData itemData = new GDCItemData(parts.no);
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
		if (m_parts != null)
		{
			m_parts.release();
			m_parts = null;
		}
		m_text[1].SetText(string.Empty);
		if (type < 0)
		{
			m_text[1].SetText("該当項目なし");
		}
		else if (itemData.IsST_SYASI())
		{
			m_tank = new CUiTank();
			m_tank.initialize(LAYER.USER_1);
			// The chassis model is built from the item index type, not from parts.no.
			m_tank.add_tank_serial(type, 0f, -160f, 0f, 1.8f);
			m_tank.set_camera_rect(TANK_VIEW_RECT);
		}
		else if (itemData.IsST_HEIKI())
		{
			m_parts = new CUiParts();
			m_parts.initialize(LAYER.USER_1, true, true);
			m_parts.add_parts_souko(parts.no);
			m_parts.set_color(parts.HeikiColor);
		}
		else if (itemData.IsST_CUNIT())
		{
			m_parts = new CUiParts();
			m_parts.initialize(LAYER.USER_1, true, true);
			m_parts.add_cunit(itemData.GetST_CUNIT().model, -12f, 3f, 0f, 1f);
		}
		else if (itemData.IsST_ENGINE())
		{
			m_parts = new CUiParts();
			m_parts.initialize(LAYER.USER_1, true, true);
			m_parts.add_engine(itemData.GetST_ENGINE().model, -12f, 3f, 0f, 1f);
		}
	}

	public void releaseParts()
	{
		if (m_parts != null)
		{
			m_parts.release();
			m_parts = null;
		}
	}

	public void set_status_under(int type)
	{
		set_status_under(menu_prefab, type);
	}

	/// <summary>
	/// Fills three label/value rows and a colon column for the item at index type, with type 0 or
	/// below showing dashes. Weights are divided by 100 and formatted with "f" plus "t", so 1250
	/// becomes "12.50t".
	/// </summary>
	public static void set_status_under(GameObject2 prefab, int type)
	{
		Text[] texts = new Text[7];
		FindList.Text(prefab, ref texts, new FindList[7]
		{
			new FindList(0, "kuruma_parts_st01"),
			new FindList(1, "kuruma_parts_st02"),
			new FindList(2, "kuruma_parts_st03"),
			new FindList(3, "kuruma_parts_st01_num"),
			new FindList(4, "kuruma_parts_st02_num"),
			new FindList(5, "kuruma_parts_st03_num"),
			new FindList(6, "kuruma_coron01")
		});
		Text label1 = texts[0];
		Text label2 = texts[1];
		Text label3 = texts[2];
		Text value1 = texts[3];
		Text value2 = texts[4];
		Text value3 = texts[5];
		// The third row is always weight, so its label is set before the branch; the dash case
		// overwrites it.
		label3.SetText("重量");
		texts[6].SetText(":\n:");
		if (type <= 0)
		{
			label1.SetText("----");
			label2.SetText("----");
			label3.SetText("----");
			value1.SetText("--");
			value2.SetText("--");
			value3.SetText("--");
			return;
		}
		_ST_ITEM parts = UserWork.GetParts(type);
		GDCItemData itemData = new GDCItemData(parts.no);
		if (itemData.IsST_SYASI())
		{
			label1.SetText("基本SP");
			label2.SetText("穴の数");
			value1.SetText((int)parts.CalcMaxSP());
			value2.SetText((int)parts.para3[0]);
			value3.SetText((itemData.GetWeight() / 100f).ToString("f") + "t");
		}
		else if (itemData.IsST_CUNIT())
		{
			label1.SetText("攻撃ボーナス");
			label2.SetText("守備ボーナス");
			value1.SetText(parts.CalcCUnitMeicyu());
			value2.SetText(parts.CalcCUnitKaihi());
			value3.SetText((itemData.GetWeight() / 100f).ToString("f") + "t");
		}
		else if (itemData.IsST_ENGINE())
		{
			// An engine uses only two rows, so the colon column shrinks to one line and the second
			// row is blanked.
			texts[6].SetText(":");
			label1.SetText("積載量");
			label2.SetText(string.Empty);
			value1.SetText((parts.CalcEnginePower() * 0.01f).ToString("f") + "t");
			value2.SetText(string.Empty);
			value3.SetText((itemData.GetWeight() * 0.01f).ToString("f") + "t");
		}
		else if (itemData.IsST_HEIKI())
		{
			label1.SetText("戦闘力");
			label2.SetText("攻撃力");
			value1.SetText(parts.CalcWeaponTotalPower());
			value2.SetText(parts.CalcWeaponAttack());
			value3.SetText((itemData.GetWeight() / 100f).ToString("f") + "t");
		}
	}

	public void set_status_type_equip(int type, int kuruma_no)
	{
		set_status_type_equip(menu_prefab, type, kuruma_no);
	}

	/// <summary>
	/// Picks the header texture row through the second SetUV argument. Types 1 and 3 choose
	/// alternate rows from the EngineFlag or CUnitFlag of the item at index kuruma_no. Types 5 and
	/// up map to 9 + (type - 5), so 6 gives row 10.
	/// </summary>
	public static void set_status_type_equip(GameObject2 prefab, int type, int kuruma_no)
	{
		_ST_ITEM parts = UserWork.GetParts(kuruma_no);
		GameObject2 gameObject = new GameObject2(prefab.FindObject("text_kuruma_kihon_top"));
		if (type == 0)
		{
			gameObject.SetUV(0f, 0f);
		}
		else if (type == 1)
		{
			if (parts.EngineFlag == 1)
			{
				gameObject.SetUV(0f, 5f);
			}
			else
			{
				gameObject.SetUV(0f, 4f);
			}
		}
		else if (type == 2)
		{
			gameObject.SetUV(0f, 7f);
		}
		else if (type == 3)
		{
			if (parts.CUnitFlag == 1)
			{
				gameObject.SetUV(0f, 2f);
			}
			else
			{
				gameObject.SetUV(0f, 1f);
			}
		}
		else if (type == 4)
		{
			gameObject.SetUV(0f, 3f);
		}
		else
		{
			gameObject.SetUV(0f, 9 + (type - 5));
		}
	}

	/// <summary>
	/// Only models built afterwards are affected, and any current model stays; hiding also clears
	/// the placeholder text once the prefab exists.
	/// </summary>
	public void set_visible_tank(bool visible)
	{
		m_is_visible_tank = visible;
		if (!(menu_prefab == null) && !visible)
		{
			m_text[1].SetText(string.Empty);
		}
	}

	public bool is_not_register()
	{
		return m_is_not_register;
	}

	/// <summary>
	/// Needs create to have run, because it uses menu_object.
	/// </summary>
	public void set_arrow_button(bool enable)
	{
		m_arrow_enable = enable;
		menu_object[2].SetVisible(enable);
		menu_object[3].SetVisible(enable);
		set_arrow_touch_enabled(enable);
	}

	public void set_arrow_touch_enabled(bool enable)
	{
		menu_object[2].SetTouchEnabled(enable);
		menu_object[3].SetTouchEnabled(enable);
	}

	/// <summary>
	/// A disabled info button is drawn at half brightness.
	/// </summary>
	public void set_enable_btn_on(bool enable)
	{
		if (enable)
		{
			menu_object[1].SetTouchEnabled(true);
			menu_object[1].SetColorRGB(new UnityEngine.Color(1f, 1f, 1f, 1f));
		}
		else
		{
			menu_object[1].SetTouchEnabled(false);
			menu_object[1].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}

	private void load_tank()
	{
		if (m_is_map)
		{
			CUiManager.load_file_tank(m_kuruma_num);
			return;
		}
		System.Collections.Generic.IEnumerable<int> tankList = UserWork.GetTankList();
		foreach (int item in tankList)
		{
			CUiManager.load_file_tank(item);
		}
	}

	private void release_tank()
	{
		if (m_is_map)
		{
			if (m_is_map)
			{
				CUiManager.release_file_tank(m_kuruma_num);
			}
			return;
		}
		System.Collections.Generic.IEnumerable<int> tankList = UserWork.GetTankList();
		foreach (int item in tankList)
		{
			CUiManager.release_file_tank(item);
		}
	}

	/// <summary>
	/// True only when input is released while the model reports a touched index of 0 or more, and
	/// touch is enabled.
	/// </summary>
	public bool is_touch_tank()
	{
		if (!m_touch_enable)
		{
			return false;
		}
		if (m_tank == null)
		{
			return false;
		}
		if (m_tank.get_touch_tank_index() >= 0 && InputManager.IsRelease())
		{
			return true;
		}
		return false;
	}

	public bool is_full_tank_open()
	{
		if (m_kuruma_full_up != null)
		{
			return m_kuruma_full_up.is_open();
		}
		return false;
	}

	/// <summary>
	/// Must be set before load and kept through release_after, so loading and release cover the
	/// same tank files.
	/// </summary>
	public void set_map_mode()
	{
		m_is_map = true;
	}

	public void set_is_touch(bool enable)
	{
		m_touch_enable = enable;
	}
}
