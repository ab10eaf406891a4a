/*
 * Fills the weapon panel of the part data view from one owned part. It shows name, weapon type,
 * rarity, levels, stars, range, attack stats, weight, three upgrade gauges, and the attack
 * attribute with its icon. set_parts, create and start_in_after redraw the stored part in the same
 * way as the chassis panel. release_after deletes the found objects and texts after the prefab.
 */
using UnityEngine;


public class CUiGarageCustomLimitLWeapon : CUiPrefab
{
    // 初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);
		select_weap_id = -1;		//改造前は取れないときあるのでー１で初期化
    }
    public override void load()
    {
		CUiManager.load_file("kuruma_kaizou_genkai_run_L_tweapon", "textmesh");
	}  
	
	public override void create()
	{
        menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_L_tweapon");

		// Sized from eOBJECT_ID.MAX, so the seven lookups below fill every slot.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object, 
			new FindList[]{
				new FindList((int)eOBJECT_ID.WINDOW , "tweapon"),
				new FindList((int)eOBJECT_ID.GAUGE1 , "kaizouber_engine_dialog01"),
				new FindList((int)eOBJECT_ID.GAUGE2 , "kaizouber_engine_dialog02"),
				new FindList((int)eOBJECT_ID.GAUGE3 , "kaizouber_engine_dialog03"),
				new FindList((int)eOBJECT_ID.ATK_TOKUSEI , "text_kuruma_skillbonus01"),
				new FindList((int)eOBJECT_ID.BTN_ATK_TOKU , "btn_kuruma_kaizou_c-unitkaizou_skill01"),
				new FindList((int)eOBJECT_ID.ZOKUSEI_ICON , "parts_status_icon_pro")
		});
		visible_object = new GameObject2[2];
		visible_object[0] = menu_object[(int)eOBJECT_ID.ZOKUSEI_ICON];
		visible_object[1] = menu_object[(int)eOBJECT_ID.ATK_TOKUSEI];

		FindList.Text(menu_prefab, ref select_weap_Text_, 
			new FindList[]{
				new FindList((int)eTEXT_ID.TEXT_NAME , "kuruma_partsname"),
				new FindList((int)eTEXT_ID.TEXT_TYPE , "kuruma_type"),
				new FindList((int)eTEXT_ID.TEXT_RARITY , "kuruma_rarity"),
				new FindList((int)eTEXT_ID.TEXT_CURRENT_LV , "kuruma_kaizoulv_bunshi"),
				new FindList((int)eTEXT_ID.TEXT_KAIZOU_MAX , "kuruma_kaizoulv_bunbo"),
				new FindList((int)eTEXT_ID.TEXT_STAR_NUM , "kuruma_star"),
				new FindList((int)eTEXT_ID.TEXT_STAR , "kuruma_star_num"),
				new FindList((int)eTEXT_ID.TEXT_ATTACK_RANGE , "kuruma_hanni_type"),
				new FindList((int)eTEXT_ID.TEXT_SOUGOU , "kuruma_sougou_num"),
				new FindList((int)eTEXT_ID.TEXT_ATTACK , "kuruma_kougeki_num"),
				new FindList((int)eTEXT_ID.TEXT_RENSYA , "kuruma_rennsha_num"),
				new FindList((int)eTEXT_ID.TEXT_KAISIN , "kuruma_kaishinn_num"),
				new FindList((int)eTEXT_ID.TEXT_OMOSA , "kuruma_omosa_num"),
				new FindList((int)eTEXT_ID.TEXT_ATK_KAIZOU , "kuruma_kougeki_kaizou_num"),
				new FindList((int)eTEXT_ID.TEXT_REN_KAIZOU , "kuruma_rennsha_kaizou_num"),
				new FindList((int)eTEXT_ID.TEXT_KAI_KAIZOU , "kuruma_kaishinn_kaizou_num"),
				new FindList((int)eTEXT_ID.TEXT_ATK_TOKUSEI , "kuruma_rev_skillname01")
		});

		//車体データ決定されていたら、表示
		if(select_weap_id >= 0)
		{
			look_weapart(select_weap_id);
		}

		// After the first draw the button's child object is collapsed to zero width and the
		// attribute text object is set to UV row 2.
		new GameObject2(menu_object[(int)eOBJECT_ID.BTN_ATK_TOKU].FindObject("T_btn_kaizou_c-unit_skill_01")).SetSclX(0);
		menu_object[(int)eOBJECT_ID.ATK_TOKUSEI].SetUV(0.0f, 2);
	}

	public override void start_in_after()
	{
		if(select_weap_id >= 0)
		{
			look_weapart(select_weap_id);
		}
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_L_tweapon");
		menu_prefab.Delete();

		// Each found object and text is deleted and its array nulled, and a null array is skipped.
		if(menu_object != null)
		{
			for(int i = 0, l = menu_object.Length; i < l; i++)
			{
				menu_object[i].Delete();
			}
			menu_object = null;
		}

		if(select_weap_Text_ != null)
		{
			for(int i = 0, l = select_weap_Text_.Length; i < l; i++)
			{
				select_weap_Text_[i].Delete();
			}
			select_weap_Text_ = null;
		}
    }

	public override void update()
	{
	}


    //-------------------------------------------
    //内部用関数
    //-------------------------------------------
	//入手時にパーツ反映
	public void set_parts(int id)
	{
		select_weap_id = id;
		if(menu_prefab != null)
		{
			look_weapart(select_weap_id);
		}
	}

	//表示更新選択時に更新する
	private void look_weapart(int pos)  
	{
		_ST_ITEM item = UserWork.GetParts(pos);
		GDCItemData cdata = new GDCItemData((int)item.no);
		
		select_weap_Text_[(int)eTEXT_ID.TEXT_NAME].SetText(cdata.Name());
		// Each cannon, machine-gun and S-E category shares its label with its K_ variant. A
		// category not listed leaves the type text as it was.
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("大砲");
		}
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("機銃");
		}
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_SE)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("S-E");
		}
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_K_TAIHOU)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("大砲");
		}
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_K_KIJUU)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("機銃");
		}
		if(cdata.item.item_catego == ITEM_CATEGO.CATEGO_T_K_SE)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_TYPE].SetText("S-E");
		}

		select_weap_Text_[(int)eTEXT_ID.TEXT_RARITY].SetText(cdata.RareName());			//レア度

		// Summed here from the three para1 levels, the same total that CUiGarageCustomLimit
		// compares with 99.
		select_weap_Text_[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText(item.para1[0]+item.para1[1]+item.para1[2]);	//現在の改造度
		select_weap_Text_[(int)eTEXT_ID.TEXT_KAIZOU_MAX].SetText(item.CalcKaizoMax());	//最大の改造度

		if(item.super != 0)
		{
			select_weap_Text_[(int)eTEXT_ID.TEXT_STAR_NUM].SetText("★");
            select_weap_Text_[(int)eTEXT_ID.TEXT_STAR].SetText((int)item.super);
        }
		else         
		{         
			select_weap_Text_[(int)eTEXT_ID.TEXT_STAR_NUM].SetText("");
            select_weap_Text_[(int)eTEXT_ID.TEXT_STAR].SetText("");
        }
		

		select_weap_Text_[(int)eTEXT_ID.TEXT_ATTACK_RANGE].SetText(""+cdata.GetST_HEIKI().GetHaniName());						//攻撃範囲
   
		select_weap_Text_[(int)eTEXT_ID.TEXT_SOUGOU].SetText(item.CalcWeaponTotalPower());										//総合攻撃力
		select_weap_Text_[(int)eTEXT_ID.TEXT_ATTACK].SetText(item.CalcWeaponAttack());											//基礎攻撃力
		// CalcRensya is divided by 100 for display, e.g. 150 shows as 1.50.
		select_weap_Text_[(int)eTEXT_ID.TEXT_RENSYA].SetText((item.CalcRensya()*0.01f).ToString("f"));							//連射速度
		select_weap_Text_[(int)eTEXT_ID.TEXT_KAISIN].SetText(""+item.CalcKaisin());
		select_weap_Text_[(int)eTEXT_ID.TEXT_OMOSA].SetText((cdata.GetWeight()/100.0f).ToString("f")+"t");

		// Same gauge formula as the chassis panel: para2[i] over the exp of level para1[i] in
		// DATA.CUSTOMIZE_GAUGE, times 100, truncated.
		int atk_kai = (int)(((float)item.para2[0]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[0]].exp))*100);						//攻撃回数
		int ren_kai = (int)(((float)item.para2[1]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[1]].exp))*100);						//連射回数
		int kai_kai = (int)(((float)item.para2[2]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[2]].exp))*100);						//回心回数


		select_weap_Text_[(int)eTEXT_ID.TEXT_ATK_KAIZOU].SetText(atk_kai);
		select_weap_Text_[(int)eTEXT_ID.TEXT_REN_KAIZOU].SetText(ren_kai);
		select_weap_Text_[(int)eTEXT_ID.TEXT_KAI_KAIZOU].SetText(kai_kai);														//Text割合

		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX((float)((float)atk_kai * 0.01));						//ゲージ
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX((float)((float)ren_kai * 0.01));
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX((float)((float)kai_kai * 0.01));

		// The attribute name comes from DATA.BTL_ATK_DATA, indexed by the weapon's tokusei value.
		select_weap_Text_[(int)eTEXT_ID.TEXT_ATK_TOKUSEI].SetText(""+DATA.BTL_ATK_DATA[(int)cdata.GetST_HEIKI().tokusei].name);		//属性

		// The button is reset to UV row 3 and the attribute icon is set from the weapon's icon
		// path on every draw.
		menu_object[(int)eOBJECT_ID.BTN_ATK_TOKU].SetUV(0.0f, 3);																   //ボタン
		menu_object[(int)eOBJECT_ID.ZOKUSEI_ICON].SetUV(cdata.GetST_HEIKI().GetIconPath(), 0);   //属性アイコン
	}
	
	private int select_weap_id = -1;

	enum eTEXT_ID
	{
		TEXT_NAME,						//パーツ名				
		TEXT_TYPE,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_KAIZOU_MAX,
		TEXT_STAR_NUM,
		TEXT_STAR,
		TEXT_ATTACK_RANGE,
		TEXT_SOUGOU,
		TEXT_ATTACK,
		TEXT_RENSYA,
		TEXT_KAISIN,
		TEXT_OMOSA,
		TEXT_ATK_KAIZOU,
		TEXT_REN_KAIZOU,
		TEXT_KAI_KAIZOU,
		TEXT_ATK_TOKUSEI,
		
		MAX,
	};

	enum eOBJECT_ID
	{
		WINDOW,
		GAUGE1,
		GAUGE2,
		GAUGE3,
		ATK_TOKUSEI,
		BTN_ATK_TOKU,
		ZOKUSEI_ICON,
		MAX,
	};

	private Text[] select_weap_Text_ = new Text[(int)eTEXT_ID.MAX];
}
