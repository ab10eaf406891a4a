/// <summary>
/// Shows the selected part on the catalogue screen as a 3D preview, three labelled status rows and
/// a part-type icon. draw_parts releases any earlier preview and builds a new one by item kind. A
/// chassis becomes a full CUiTank with its hole equipment filled in, while a weapon, CUNIT or
/// engine becomes a single CUiParts model. set_status_under fills the text rows for an id. load and
/// release_after load and release the tank model of every chassis in UserWork.ItemZukan. Previews
/// made during the entry animation stay hidden until start_in_after.
/// </summary>
public class CUiGarageChallengeDataPartsL : CUiPrefab
{
	enum eOBJECT_ID :int
	{
		WINDOW = 0,
		PARTS_TYPE,
		BTN_INFO,
		LOCK_KEY,
		
		MAX
	}
	
	enum eTEXT_ID :int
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
		TEET_GAITOU_NASI,
		
		MAX
	}
	
	/// <summary>
	/// Indexed by eTEXT_ID; FindList.Text fills it in create.
	/// </summary>
	Text[] text = new Text[(int)eTEXT_ID.MAX];
	
	/// <summary>
	/// Preview for weapon, CUNIT and engine items. After draw_parts at most one of ui_item and
	/// ui_car exists, since both are released first.
	/// </summary>
	CUiParts ui_item;

	CUiTank ui_car;
	
	public CUiGarageChallengeDataPartsL()
	{
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	
	public override void load()
	{
		CUiManager.load_file("soko_parts_sell");
		CUiManager.load_file_pack("parts");
		
		load_item_model();
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("soko_parts_sell");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set(menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW,		"bg_left00_sou")
			,new FindList((int)eOBJECT_ID.PARTS_TYPE,	"text_kuruma_kihon_top")
			,new FindList((int)eOBJECT_ID.BTN_INFO,		"btn_souko_kihon_partssyousaion")
			,new FindList((int)eOBJECT_ID.LOCK_KEY,		"keyL_big")
		});
		
		FindList.Text(menu_prefab, ref text, new FindList[]{
			new FindList((int)eTEXT_ID.TEXT_ST_NAME_01,	"kurumapage_kihonSP")
			,new FindList((int)eTEXT_ID.TEXT_ST_NAME_02,"kurumapage_ananokazu")
			,new FindList((int)eTEXT_ID.TEXT_ST_NAME_03,"kurumapage_juuryou")
			,new FindList((int)eTEXT_ID.TEXT_STATUS_01,	"kurumapage_kihonSPnum")
			,new FindList((int)eTEXT_ID.TEXT_STATUS_02,	"kurumapage_ananokazunum")	
			,new FindList((int)eTEXT_ID.TEXT_STATUS_03,	"kurumapage_juuryounum")	
			,new FindList((int)eTEXT_ID.TEXT_CORON_01,	"kurumapage_coron01")
			,new FindList((int)eTEXT_ID.TEXT_CORON_02,	"kurumapage_coron02")
			,new FindList((int)eTEXT_ID.TEXT_CORON_03,	"kurumapage_coron03")
			,new FindList((int)eTEXT_ID.TEET_GAITOU_NASI,"text_item_none")
		});
		
		// The none text starts hidden; draw_parts shows it for a negative id.
		text[(int)eTEXT_ID.TEET_GAITOU_NASI].SetVisible(false);
		
		text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("---");
		text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("---");
		text[(int)eTEXT_ID.TEXT_ST_NAME_03].SetText("---");
		text[(int)eTEXT_ID.TEXT_STATUS_01].SetText("---");
		text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("---");
		text[(int)eTEXT_ID.TEXT_STATUS_03].SetText("---");
		
		// Zero X scale leaves the lock key with no width on this screen.
		menu_object[(int)eOBJECT_ID.LOCK_KEY].SetSclX(0);
	}
	
	/// <summary>
	/// Puts the background object on LAYER.UI_BACKGROUND whenever this hook runs after menu_prefab
	/// exists.
	/// </summary>
	protected override void update_layer_after()
	{
		if(menu_prefab != null)
		{
			UT.SetLayer(menu_prefab.FindObject("bg_left00_sou"), LAYER.UI_BACKGROUND);
		}
	}
	
	public override void release()
	{
		if(ui_item != null)
		{
			ui_item.release();
			
			ui_item = null;
		}
		
		if(ui_car != null)
		{
			ui_car.release();
			
			ui_car = null;
		}
		
		base.release();
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("soko_parts_sell");
		CUiManager.release_file_pack("parts");
		
		release_item_model();
		
		menu_prefab.Delete();
	}
	
	public override void start_in_after()
	{
		// The none text is hidden only when a preview exists; otherwise it keeps whatever
		// draw_parts last set.
		bool no_item = true;

		if(ui_car != null)
		{
			ui_car.set_visible(true);
			
			no_item = false;
		}

		if(ui_item != null)
		{
			ui_item.set_visible(true);
			
			no_item = false;
		}
	
		if(no_item == false)
		{
			text[(int)eTEXT_ID.TEET_GAITOU_NASI].SetVisible(false);

		}
	}
	
	public override void update()
	{
		
	}
	
	
	public void draw_parts(int id)
	{
		if(ui_car != null)
		{
			ui_car.release();
			
			ui_car = null;
		}
		
		if(ui_item != null)
		{
			ui_item.release();
			
			ui_item = null;
		}
		
		// Negative ids show the none text and leave both previews empty. Zero passes this check
		// and goes on to the item lookup.
		if(id < 0)
		{
			text[(int)eTEXT_ID.TEET_GAITOU_NASI].SetVisible(true);
			return;
		}
		else
		{
			text[(int)eTEXT_ID.TEET_GAITOU_NASI].SetVisible(false);
		}
		
		_ST_ITEM st_cunit = _ST_ITEM.FromItemId(id);
		
		GDCItemData data = new GDCItemData(id);
		
		// Chassis: soubi[0] holds the chassis item itself, and soubi[5 + i] holds the Kotei item
		// of hole i.
		if(data.IsST_SYASI())
		{
			GDCTSyasiData tank = data.GetST_SYASI();
			
			PreviewTank preview_tank = new PreviewTank();
			
			preview_tank.soubi[0] = st_cunit;
			for(int i=0; i<tank.Ana.Length; i++)
			{
				GDCTSyasiAnaData ana = new GDCTSyasiAnaData(tank.Ana[i]);
				// A hole with a Kotei item gets it. Otherwise only the first hole, when
				// tank.Ana[0] is 1, may get an item from entry 0 of the chassis's AnaKaizo data.
				if(ana.Kotei != 0)
				{
					preview_tank.soubi[5+i] = _ST_ITEM.FromItemId(ana.Kotei);
				}
				else if(i==0 && tank.Ana[i]==1)
				{
					_ST_ANA_KAIZO_ANA kaizo_ana = new GDCTSyasiKihonData(tank.KihonId).AnaKaizo.Get(0);
					// The first nonzero kaizo slot, checked in the order 0, 1, 2, picks item 383,
					// 528 or 606 respectively; if all three are zero, the slot stays empty.
					if(kaizo_ana.kaizo[0] != 0)
					{
						preview_tank.soubi[5] = _ST_ITEM.FromItemId(383);
					}
					else if(kaizo_ana.kaizo[1] != 0)
					{
						preview_tank.soubi[5] = _ST_ITEM.FromItemId(528);
					}
					else if(kaizo_ana.kaizo[2] != 0)
					{
						preview_tank.soubi[5] = _ST_ITEM.FromItemId(606);
					}
				}
			}
			
			ui_car = new CUiTank();
			ui_car.initialize(LAYER.USER_1, true, true, 0);
			
			Tank tank_m = ui_car.add_tank_direct(id, 0, -160, 0, 1.8f, -1);
			
			// Builds the tank from tank.Model(), the same model value load_item_model loads for
			// each chassis in UserWork.ItemZukan.
			TankLoader.FromPreviewTank(tank_m.Control, preview_tank, tank.Model(), false);
			
			ui_car.set_camera_rect(12, 174, 550, 263);
			
			ui_car.set_color(st_cunit.BodyColor);
			
			// Hidden while the entry animation runs; start_in_after shows it.
			if(is_anim_end() == false)
			{
				ui_car.set_visible(false);
			}
		}
		else if(data.IsST_HEIKI())
		{
			ui_item = new CUiParts();
			
			ui_item.initialize(LAYER.USER_1, true, true, 2);
			
			ui_item.add_parts_souko(st_cunit.no);
			ui_item.set_color(st_cunit.HeikiColor);
			
			if(is_anim_end() == false)
			{
				ui_item.set_visible(false);
			}
		}
		else if(data.IsST_CUNIT())
		{
			ui_item = new CUiParts();

			ui_item.initialize(LAYER.USER_1, true, true, 2);

			ui_item.add_cunit(data.GetST_CUNIT().model, (-12), 3, 0, 1.0f);
			
			if(is_anim_end() == false)
			{
				ui_item.set_visible(false);
			}
		}
		else if(data.IsST_ENGINE())
		{
			ui_item = new CUiParts();

			ui_item.initialize(LAYER.USER_1, true, true, 2);

			ui_item.add_engine(data.GetST_ENGINE().model, (-12), 3, 0, 1.0f);
			
			if(is_anim_end() == false)
		    {
				ui_item.set_visible(false);
			}
		}
	}
	
	/// <summary>
	/// Fills the three status rows for an item id. Ids of 0 or below show dashes and icon frame 15.
	/// A positive id sets the third row name and fills the other rows by item kind. Weights are
	/// shown as GetWeight() * 0.01 with two decimals and a t suffix; e.g. 1250 gives "12.50t".
	/// </summary>
	public void set_status_under(int id)
	{
		// Reset on every call, because the engine branch blanks it.
		text[(int)eTEXT_ID.TEXT_CORON_03].SetText("\n:");
		
		// Zero and negative ids both count as no item here.
		if(id <= 0)
		{
			text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("----");
			text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("----");
			text[(int)eTEXT_ID.TEXT_ST_NAME_03].SetText("----");
			
			text[(int)eTEXT_ID.TEXT_STATUS_01].SetText("--");
			text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("--");
			text[(int)eTEXT_ID.TEXT_STATUS_03].SetText("--");
			
			// Frame 15 is also the icon used for weapons.
			menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0,15);
			
			return;
		}
		else
		{
			text[(int)eTEXT_ID.TEXT_ST_NAME_03].SetText("重量");
			
			GDCItemData data = new GDCItemData(id);
			
			_ST_ITEM st_item = _ST_ITEM.FromItemId(id);
			
			if(data.IsST_SYASI())
			{
				text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("基本SP");
				text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("穴の数");
				
				text[(int)eTEXT_ID.TEXT_STATUS_01].SetText((int)st_item.CalcMaxSP());
				text[(int)eTEXT_ID.TEXT_STATUS_02].SetText((int)st_item.para3[0]);
				text[(int)eTEXT_ID.TEXT_STATUS_03].SetText((data.GetWeight() * 0.01f).ToString("f") + "t");
				
				menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0,0);
			}
			else if(data.IsST_CUNIT())
			{
				text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("攻撃ボーナス");
				text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("守備ボーナス");
				
				text[(int)eTEXT_ID.TEXT_STATUS_01].SetText(st_item.CalcCUnitMeicyu());
				text[(int)eTEXT_ID.TEXT_STATUS_02].SetText(st_item.CalcCUnitKaihi());
				text[(int)eTEXT_ID.TEXT_STATUS_03].SetText((data.GetWeight() * 0.01f).ToString("f") + "t");
				
				menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0,4);
			}
			else if(data.IsST_ENGINE())
			{	
				text[(int)eTEXT_ID.TEXT_CORON_03].SetText("");
				text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("積載量");
				text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("");
				
				// Engine power uses the same 0.01 scaling and t suffix as weight; e.g. 800 gives
				// "8.00t".
				text[(int)eTEXT_ID.TEXT_STATUS_01].SetText((st_item.CalcEnginePower() * 0.01f).ToString("f") + "t");
				text[(int)eTEXT_ID.TEXT_STATUS_02].SetText("");
				text[(int)eTEXT_ID.TEXT_STATUS_03].SetText((data.GetWeight() * 0.01f).ToString("f") + "t");
				
				menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0,1);
			}
			else if(data.IsST_HEIKI())
			{
				text[(int)eTEXT_ID.TEXT_ST_NAME_01].SetText("戦闘力");
				text[(int)eTEXT_ID.TEXT_ST_NAME_02].SetText("攻撃力");
				
				text[(int)eTEXT_ID.TEXT_STATUS_01].SetText(st_item.CalcWeaponTotalPower());
				text[(int)eTEXT_ID.TEXT_STATUS_02].SetText(st_item.CalcWeaponAttack());
				text[(int)eTEXT_ID.TEXT_STATUS_03].SetText((data.GetWeight() * 0.01f).ToString("f") + "t");
				
				menu_object[(int)eOBJECT_ID.PARTS_TYPE].SetUV(0,15);
			}
		}
	}

	/// <summary>
	/// While off, the info button ignores touches and is tinted half grey; while on, it is
	/// touchable and full white.
	/// </summary>
	public void set_enable_btn_on(bool flag)
	{
		if(flag)
		{
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new UnityEngine.Color(1, 1, 1, 1));
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1));
		}
	}
	
	/// <summary>
	/// Requests the tank model of every chassis in UserWork.ItemZukan during load, so draw_parts
	/// can build any chassis in the list; release_item_model walks the same list to release those
	/// models.
	/// </summary>
	void load_item_model()
	{
		ZukanData zukan = UserWork.ItemZukan;
		
		foreach(int item_id in zukan)
		{
			GDCItemData data = new GDCItemData(item_id);
			if(data.IsST_SYASI())
			{
				CUiManager.load_file_tank_direct(data.GetST_SYASI().Model());
			}
		}
	}
	
	void release_item_model()
	{
		ZukanData zukan = UserWork.ItemZukan;
		
		foreach(int item_id in zukan)
		{
			GDCItemData data = new GDCItemData(item_id);
			if(data.IsST_SYASI())
			{
				CUiManager.release_file_tank_direct(data.GetST_SYASI().Model());
			}
		}
	}
}
