/*
 * Fills the chassis panel of the part data view from one owned part: name, rarity, levels, stars,
 * stats, three upgrade gauges, and the trait and special-skill buttons. set_parts stores the part
 * and redraws when the prefab exists, and create and start_in_after redraw any stored part.
 * look_vehpart fills the trait section only while the prefab is visible, so the later call from
 * start_in_after completes it when create ran hidden.
 */
using UnityEngine;

public class CUiGarageCustomLimitLChassis : CUiPrefab
{
    // 初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);
		select_veh_id = -1;		//改造前は取れないときあるのでー１で初期化
    }
    public override void load()
    {
		CUiManager.load_file("kuruma_kaizou_genkai_run_L_chassis", "textmesh");
	}  
	
	public override void create()
	{
        menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_L_chassis");

		// Seven slots, one per eOBJECT_ID member before MAX; FindList.Set looks each child up by
		// name and stores it at its index.
		menu_object = new GameObject2[7];
		FindList.Set(menu_prefab, ref menu_object, 
			new FindList[]{
				new FindList((int)eOBJECT_ID.WINDOW , "chassis"),
				new FindList((int)eOBJECT_ID.GAUGE1 , "kaizouber_engine_dialog01"),
				new FindList((int)eOBJECT_ID.GAUGE2 , "kaizouber_engine_dialog02"),
				new FindList((int)eOBJECT_ID.GAUGE3 , "kaizouber_engine_dialog03"),
				new FindList((int)eOBJECT_ID.BTN_TOKUSEI , "btn_kuruma_kaizou_c-unitkaizou_skill01"),
				new FindList((int)eOBJECT_ID.TOKUSEI_LV , "text_skilllevel_right01"),
				new FindList((int)eOBJECT_ID.BTN_TOKUSYU , "btn_kuruma_kaizou_c-unitkaizou_skill02")
		});
		visible_object = new GameObject2[2];
		visible_object[0] = menu_object[(int)eOBJECT_ID.TOKUSEI_LV];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus02"));

		select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV] = TextureNum.Find(menu_prefab, "kuruma_skillLv01");
		// Shows 4 until look_vehpart sets the real level or hides the number.
		select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV].SetNum(4);

		FindList.Text(menu_prefab, ref select_veh_Text_, 
			new FindList[]{
				new FindList((int)eTEXT_ID.TEXT_NAME , "kuruma_partsname"),
				new FindList((int)eTEXT_ID.TEXT_RARITY , "kuruma_rarity"),
				new FindList((int)eTEXT_ID.TEXT_CURRENT_LV , "kuruma_kaizoulv_bunshi"),
				new FindList((int)eTEXT_ID.TEXT_KAIZOU_MAX , "kuruma_kaizoulv_bunbo"),
				new FindList((int)eTEXT_ID.TEXT_STAR_NUM , "kuruma_star"),
				new FindList((int)eTEXT_ID.TEXT_STAR , "kuruma_star_num"),
				new FindList((int)eTEXT_ID.TEXT_BASE_SP , "kuruma_kihonSP_num"),
				new FindList((int)eTEXT_ID.TEXT_DEFENCE , "kuruma_syubi_num"),
				new FindList((int)eTEXT_ID.TEXT_TOKUSEI_LV , "kuruma_tokuseilv_num"),
				new FindList((int)eTEXT_ID.TEXT_ANA , "kuruma_ana_num"),
				new FindList((int)eTEXT_ID.TEXT_OMOSA , "kuruma_omosa_num"),
				new FindList((int)eTEXT_ID.TEXT_KAZOU01 , "kuruma_kaizou01_num"),
				new FindList((int)eTEXT_ID.TEXT_KAZOU02 , "kuruma_kaizou02_num"),
				new FindList((int)eTEXT_ID.TEXT_KAZOU03 , "kuruma_kaizou03_num"),
				new FindList((int)eTEXT_ID.TEXT_SKILL , "kuruma_skillname01"),
				new FindList((int)eTEXT_ID.TEXT_TOKUSYU , "kuruma_rev_skillname02")
		});

		//車体データ決定されていたら、表示
		if(select_veh_id >= 0)
		{
			look_vehpart(select_veh_id);
		}

		// Scaling X to 0 collapses these child objects of both buttons so they do not show.
		new GameObject2(menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].FindObject("T_btn_kaizou_c-unit_skill_01")).SetSclX(0);
		new GameObject2(menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].FindObject("T_btn_kaizou_c-unit_skill_02")).SetSclX(0);

		visible_object[1].SetUV(0.0f, 1.0f);
	}

	public override void start_in_before()
	{
		// The trait level animation is stopped before the panel starts to come in.
		menu_object[(int)eOBJECT_ID.TOKUSEI_LV].StopAnim();
	}


	public override void start_in_after()
	{
		if(select_veh_id >= 0)
		{
			look_vehpart(select_veh_id);
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_L_chassis");
		menu_prefab.Delete();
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
		select_veh_id = id;
		if(menu_prefab != null)
		{
			look_vehpart(select_veh_id);
		}
	}
	
	//表示更新選択時に更新する
	private void look_vehpart(int pos)  
	{
		_ST_ITEM item = UserWork.GetParts(pos);

		GDCItemData cdata = new GDCItemData((int)item.no);
		
		select_veh_Text_[(int)eTEXT_ID.TEXT_NAME].SetText(cdata.Name());

		select_veh_Text_[(int)eTEXT_ID.TEXT_RARITY].SetText(cdata.RareName());			//レア度

		select_veh_Text_[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText(item.CalcKaizoNow());	//現在の改造度
		select_veh_Text_[(int)eTEXT_ID.TEXT_KAIZOU_MAX].SetText(item.CalcKaizoMax());	//最大の改造度

		// Stars show only for a nonzero super value. Otherwise both fields are emptied, so a
		// previous part's stars do not remain when the panel is redrawn.
		if(item.super != 0)
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_STAR_NUM].SetText("★");
            select_veh_Text_[(int)eTEXT_ID.TEXT_STAR].SetText((int)item.super);
        }
		else
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_STAR_NUM].SetText("");
            select_veh_Text_[(int)eTEXT_ID.TEXT_STAR].SetText("");
        }

		select_veh_Text_[(int)eTEXT_ID.TEXT_BASE_SP].SetText((int)item.CalcMaxSP());	//基本SP

		select_veh_Text_[(int)eTEXT_ID.TEXT_DEFENCE].SetText((int)item.Syubi);																//防御力

		// A trait level of 0 shows -, as the third gauge text does below.
		if(item.TokuiLv == 0)															//特性レベルが0なら
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_TOKUSEI_LV].SetText("-");							//特性レベル「-」
        }
		else
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_TOKUSEI_LV].SetText(item.TokuiLv);						//0でないなら表示
		}
		select_veh_Text_[(int)eTEXT_ID.TEXT_ANA].SetText((int)item.para3[0]);
		// Weight is divided by 100 and shown in fixed-point with a t suffix, e.g. 1250 becomes
		// 12.50t.
		select_veh_Text_[(int)eTEXT_ID.TEXT_OMOSA].SetText((cdata.GetWeight()/100.0f).ToString("f")+"t");	//供給量（重さ）
  
		// Each gauge is para2[i] divided by the exp of level para1[i] in DATA.CUSTOMIZE_GAUGE,
		// times 100 and truncated. Example: para2 30 against exp 120 gives 25, which the gauge
		// below draws at X scale 0.25.
		int hiritsu = (int)(((float)item.para2[0]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[0]].exp))*100);		//SP割合100%計算
		int bougo = (int)(((float)item.para2[1]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[1]].exp))*100);			//防御力割合100%計算
		int annsi = (int)(((float)item.para2[2]/((float)DATA.CUSTOMIZE_GAUGE[item.para1[2]].exp))*100);			//特性レベル割合100%計算

		select_veh_Text_[(int)eTEXT_ID.TEXT_KAZOU01].SetText(hiritsu);																//ゲージ設定
		select_veh_Text_[(int)eTEXT_ID.TEXT_KAZOU02].SetText(bougo);

		//特性レベルはレベル0の車のパーツでレベルアップ出来ない仕様になったので０の場合は「-」で表記
		if(item.TokuiLv == 0)
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_KAZOU03].SetText("-");
		}
		else
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_KAZOU03].SetText(annsi);
		}
  

		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX((float)((float)hiritsu * 0.01));
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX((float)((float)bougo * 0.01));
		// The third gauge is scaled from annsi even when its text shows -.
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX((float)((float)annsi * 0.01));

		//ボタンを元の状態に戻す
		menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetUV(0.0f, 3);
		menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetSclX(1);

		//テクスチャ不透明にする
		visible_object[1].SetSclX(1);

		//二倍目のスキル情報がついてる場合の表示
		if(item.EngineFlag != 0)
		{
			// EngineFlag is checked before CUnitFlag, so a part with both gets the double-engine
			// label. With neither flag, the button and bonus texture that were reset above are
			// hidden again, since the same panel is redrawn for each part.
			select_veh_Text_[(int)eTEXT_ID.TEXT_TOKUSYU].SetText("ダブルエンジン");
		}
		else if(item.CUnitFlag != 0)
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_TOKUSYU].SetText("ダブルCユニット");
		}
		else
		{
			select_veh_Text_[(int)eTEXT_ID.TEXT_TOKUSYU].SetText("");
			menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetSclX(0);
			visible_object[1].SetSclX(0);
			menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetUV(0.0f, 5);
		}

		//表示されてるときに情報処理
		if(menu_prefab.GetVisible() == true)
		{
			// Reached only while the prefab is visible; otherwise the trait button, skill name and
			// level keep their previous draw until the redraw from start_in_after. A TokuiID of 0
			// takes the else branch, which sets UV 4 on the button and hides the name, number and
			// level object.
			if(cdata.GetST_SYASI().TokuiID != 0)
			{
				menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV(0, 0);
				select_veh_Text_[(int)eTEXT_ID.TEXT_SKILL].SetText(DATA.GetTokuiName(cdata.GetST_SYASI().TokuiID));
				menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(true , false);
				// At trait level 0 or 10 the number is hidden and row 1 of the level object shows
				// instead. Other levels show row 0 with the number.
				if(item.TokuiLv == 0 || item.TokuiLv == 10)
				{
					select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV].SetVisible(false);
					menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV(0.0f, 1);
				}
				else
				{
					select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV].m_obj.SetVisible(true , false);
					menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV(0.0f, 0);
					select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV].SetNum(item.TokuiLv);
				}
			}
			else
			{
				menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV(0.0f, 4);
				select_veh_Text_[(int)eTEXT_ID.TEXT_SKILL].SetText("");
				select_veh_TexNum_[(int)eNUM_ID.NUM_SKILL_LV].SetVisible(false);
				menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(false , false);
			}
		}
	}
    
	private int select_veh_id = -1;

	enum eTEXT_ID
	{
		TEXT_NAME,			//パーツ名				
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_KAIZOU_MAX,
		TEXT_STAR_NUM,
		TEXT_STAR,
		TEXT_BASE_SP,
		TEXT_DEFENCE,
		TEXT_TOKUSEI_LV,
		TEXT_ANA,
		TEXT_OMOSA,
		TEXT_KAZOU01,
		TEXT_KAZOU02,
		TEXT_KAZOU03,
		TEXT_SKILL,
		TEXT_TOKUSYU,
		TEXT_KAISETU,
		
		MAX,
	};

	enum eOBJECT_ID
	{
		WINDOW,
		GAUGE1,		//ゲージ
		GAUGE2,		//ゲージ
		GAUGE3,		//ゲージ
		BTN_TOKUSEI,//スキル
		TOKUSEI_LV,	//特性レベル
		BTN_TOKUSYU,    //素材のスキル説明ボタン
		MAX,
	};
	enum eNUM_ID
	{
		NUM_SKILL_LV,

		MAX,
	};

	private TextureNum[] select_veh_TexNum_ = new TextureNum[(int)eNUM_ID.MAX];
	private Text[] select_veh_Text_ = new Text[(int)eTEXT_ID.MAX];
}
