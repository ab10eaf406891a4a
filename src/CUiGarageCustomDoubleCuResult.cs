/*
 * Shows a chassis's stats in a dialog-layer window after its conversion. The owner calls
 * initialize and optionally set_parts_serial. The window fills itself through set_status in create
 * and start_in_after once the serial is 0 or more. create finds the window parts, hides all
 * equipment panels but the chassis, greys the screen behind and switches touch handling between
 * cameras, and release_after undoes each of these. set_status reads the part from UserWork and its
 * fixed data, then writes name, levels, gauges, special function and skill.
 */
using UnityEngine;



public class CUiGarageCustomDoubleCuResult : CUiPrefab
{
    //ID入れ
    enum eOBJECT_ID
    {
        WINDOW,
        FL_01,
        FL_02,
        GAUGE1,
        GAUGE2,
        GAUGE3,

        SHASI,
        WEAPON,
        ENGINE,
        CUNIT,
        BTN_TOKUSEI,
        TOKUSEI_LV,
        BTN_TOKUSY,

        MAX
    }

    enum eNUM_ID
    {
        NUM_SKILL_LV,

        MAX
    }


    enum eTEXT_ID
    {
        TEXT_TOP,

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
    };



    /// <summary>
    /// -1 means no part; create and start_in_after skip set_status while the value is negative.
    /// </summary>
    private int  m_silial;     //パーツのシリアルを格納、最初は負の値を入れておく
    private TextureNum[] m_num         = new TextureNum[(int)eNUM_ID.MAX];


    private Text[] m_text       = new Text[(int)eTEXT_ID.MAX];	//ウィンドウ内における全てのテキスト



    //初期化
    public override void initialize()
    {
        m_silial = -1;

        CUiManager.add_prefab(this);
        // Placed on the dialog layer, the same layer as the grey overlay started in create.
        set_layer(LAYER.DIALOG);
    }



    //メモリ確保
    public override void load()
    {
        CUiManager.load_file("kuruma_kaizou_genkai_window", "textmesh");
    }



    public override void create()
    {
        menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_window");

        ////Object---------------------------------------
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        {
            // The first lookup searches the whole prefab. The second searches only under the
            // chassis object, so the gauge, button and level objects must be its children.
            FindList.Set(menu_prefab, ref menu_object, new FindList[]
            {
                new FindList((int)eOBJECT_ID.WINDOW, "win_engine_dialog"),
                new FindList((int)eOBJECT_ID.FL_01, "win_engine_dialog01"),
                new FindList((int)eOBJECT_ID.FL_02, "win_engine_dialog02"),
                new FindList((int)eOBJECT_ID.SHASI, "chassis"),
                new FindList((int)eOBJECT_ID.WEAPON, "tweapon"),
                new FindList((int)eOBJECT_ID.ENGINE, "engine"),
                new FindList((int)eOBJECT_ID.CUNIT, "unit"),
            });

            GameObject2 main = menu_object[(int)eOBJECT_ID.SHASI];
            FindList.Set(main, ref menu_object, new FindList[]
            {
                new FindList((int)eOBJECT_ID.GAUGE1, "kaizouber_engine_dialog01"),
                new FindList((int)eOBJECT_ID.GAUGE2, "kaizouber_engine_dialog02"),
                new FindList((int)eOBJECT_ID.GAUGE3, "kaizouber_engine_dialog03"),
                new FindList((int)eOBJECT_ID.BTN_TOKUSEI, "btn_engine1_dialog"),
                new FindList((int)eOBJECT_ID.TOKUSEI_LV, "text_skilllevel_right01"),
                new FindList((int)eOBJECT_ID.BTN_TOKUSY,  "btn_engine2_dialog"),
            });

            // Two entries: the skill level label, and a bonus label switched to UV row 1, which
            // its comment gives as the hidden-text frame.
            visible_object = new GameObject2[2];
            visible_object[0] = menu_object[(int)eOBJECT_ID.TOKUSEI_LV];            //表示するオブジェクト
            visible_object[1] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus02"));
            visible_object[1].SetUV(0.0f, 1.0f);                                    //非表示の文字に変更

            m_num[(int)eNUM_ID.NUM_SKILL_LV] = TextureNum.Find(menu_object[(int)eOBJECT_ID.SHASI], "kuruma_skillLv01");
        }


        ////テキスト----------------------------------------
        m_text[(int)eTEXT_ID.TEXT_TOP] = Text.Find(menu_prefab, "text_win_top");
        {
            GameObject2 main = menu_object[(int)eOBJECT_ID.SHASI];
            FindList.Text(main, ref m_text, new FindList[]
            {   
                new FindList((int)eTEXT_ID.TEXT_NAME,  "kuruma_partsname"),
                new FindList((int)eTEXT_ID.TEXT_RARITY, "kuruma_rarity"),

                new FindList((int)eTEXT_ID.TEXT_CURRENT_LV, "kuruma_kaizoulv_bunshi"),
                new FindList((int)eTEXT_ID.TEXT_MAX_LV, "kuruma_kaizoulv_bunbo"),

                new FindList((int)eTEXT_ID.TEXT_STAR, "kuruma_star_num"),
                new FindList((int)eTEXT_ID.TEXT_STAR_KIGOU, "kuruma_star"),

                new FindList((int)eTEXT_ID.TEXT_SP_KIHON, "kuruma_kihonSP_num"),
                new FindList((int)eTEXT_ID.TEXT_DEFENCE,  "kuruma_syubi_num"),
                
                new FindList((int)eTEXT_ID.TEXT_LV_TOKUSEI,  "kuruma_tokuseilv_num"),
                new FindList((int)eTEXT_ID.TEXT_ANA_NO_KAZU,  "kuruma_ana_num"),
                new FindList((int)eTEXT_ID.TEXT_WEIGHT,  "kuruma_omosa_num"),

                new FindList((int)eTEXT_ID.TEXT_SP_KAIZOU,  "kuruma_kaizou01_num"),
                new FindList((int)eTEXT_ID.TEXT_DEF_KAIZOU,  "kuruma_kaizou02_num"),
                new FindList((int)eTEXT_ID.TEXT_TOKU_KAIZOU,  "kuruma_kaizou03_num"),
                
                new FindList((int)eTEXT_ID.TEXT_SKILL,  "kuruma_skillname01"),
                new FindList((int)eTEXT_ID.TEXT_TOKUSYU,  "kuruma_rev_skillname02"),
            });
        }
        m_text[(int)eTEXT_ID.TEXT_KAISETU] = Text.Find(menu_prefab, "text_kaisetsu");


        //プレイヤー装備表示
        menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false, false);


        //説明等のボタンを反応しないように設定
        menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(false);


        menu_object[(int)eOBJECT_ID.FL_01].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.FL_02].SetVisible(false, false);


        //内容を記入
        m_text[(int)eTEXT_ID.TEXT_TOP].SetText("シャシーのダブルCユニット化が完了しました。");

        // Both touch flags on the front camera are set here, and release_after sets each to the
        // opposite value. The two places must stay paired.
        Camera cameraObj = GL.m_camera_f.GetComponent<Camera>();
        InputManager.SetTouchDisableEx(cameraObj, true);   //ガレージシーンのカメラ
        InputManager.SetTouchDisable(cameraObj, false);    //メニューシーンのカメラ

        // The grey overlay lasts until EndGray in release_after.
        FadeManager.PlayGray(1.0f, LAYER.DIALOG);

        // A serial set before create is shown at once; otherwise start_in_after fills the stats.
        if (m_silial >= 0)
        {
            set_status(m_silial);
        }
    }



    //破棄
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("kuruma_kaizou_genkai_window");

        menu_prefab.Delete();
        // Ends the grey overlay and restores both camera touch flags set in create.
        FadeManager.EndGray();

        Camera cameraObj = GL.m_camera_f.GetComponent<Camera>();
        InputManager.SetTouchDisableEx(cameraObj, false);
        InputManager.SetTouchDisable(cameraObj, true);
    }



    //前処理
    public override void start_in_before()
    {
        // Stops the skill level label's animation before the window's entry begins.
        menu_object[(int)eOBJECT_ID.TOKUSEI_LV].StopAnim(false);
    }



    //後処理
    public override void start_in_after()
    {
        //プレイヤー装備表示
        menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false, false);


        //説明等のボタンを反応しないように設定
        menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(false);

        if (m_silial >= 0)
        {
            set_status(m_silial);
        }
    }



    //更新
    public override void update()
    {
    }


    //------------------------
    public void set_parts_serial(int parts_serial)
    {
        // Only stores the serial; the stats appear at the next create or start_in_after.
        m_silial = parts_serial;
    }


    //画面に各パーツの現在の能力を反映
    public void set_status(int serial)
    {
        // Per-instance values come from UserWork by serial; fixed data come from GDCItemData by
        // part number.
        _ST_ITEM    st_item = UserWork.GetParts(serial);
        GDCItemData cItem   = new GDCItemData((int)st_item.no);

        //--------------------------装備名
        m_text[(int)eTEXT_ID.TEXT_NAME].SetText(cItem.Name());
        m_text[(int)eTEXT_ID.TEXT_RARITY].SetText(cItem.RareName());

        //--------------------------レベル
        m_text[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText(st_item.para1[0] + st_item.para1[1] + st_item.para1[2]);
        m_text[(int)eTEXT_ID.TEXT_MAX_LV].SetText(st_item.CalcKaizoMax());

        //--------------------------★
        if (st_item.super != 0)
        {
            m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText("★");
            m_text[(int)eTEXT_ID.TEXT_STAR].SetText( (int)st_item.super );
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
            m_text[(int)eTEXT_ID.TEXT_STAR].SetText(string.Empty);
        }


        //-------------------------基本SP
        m_text[(int)eTEXT_ID.TEXT_SP_KIHON].SetText((int)st_item.CalcMaxSP());
        m_text[(int)eTEXT_ID.TEXT_DEFENCE].SetText( (int)st_item.Syubi );
        m_text[(int)eTEXT_ID.TEXT_LV_TOKUSEI].SetText( st_item.TokuiLv );
        m_text[(int)eTEXT_ID.TEXT_ANA_NO_KAZU].SetText( (int)st_item.para3[0] );
        // Weight is divided by 100 and printed with two decimals; for example, 1250 gives
        // "12.50t".
        m_text[(int)eTEXT_ID.TEXT_WEIGHT].SetText( (cItem.GetWeight()/100.0f).ToString("f")+"t" );

        //----------------------改造パーセント
        int kaizou_per01 = (int)((1.0f * st_item.para2[0] / DATA.CUSTOMIZE_GAUGE[st_item.para1[0]].exp) * 100);
        int kaizou_per02 = (int)((1.0f * st_item.para2[1] / DATA.CUSTOMIZE_GAUGE[st_item.para1[1]].exp) * 100);
        int kaizou_per03 = (int)((1.0f * st_item.para2[2] / DATA.CUSTOMIZE_GAUGE[st_item.para1[2]].exp) * 100);
        m_text[(int)eTEXT_ID.TEXT_SP_KAIZOU].SetText(kaizou_per01);
        m_text[(int)eTEXT_ID.TEXT_DEF_KAIZOU].SetText(kaizou_per02);
        m_text[(int)eTEXT_ID.TEXT_TOKU_KAIZOU].SetText(kaizou_per03);
        menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX(kaizou_per01*0.01f);
        menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX(kaizou_per02*0.01f);
        menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX(kaizou_per03*0.01f);

        //-----------------------特殊技能
        m_text[(int)eTEXT_ID.TEXT_SKILL].SetText(cItem.GetST_SYASI().TokuiInfo.name);


        //-----------------------特殊機能
        menu_object[(int)eOBJECT_ID.BTN_TOKUSY].SetUV(0.0f, 3.0f);
        menu_object[(int)eOBJECT_ID.BTN_TOKUSY].SetSclX(1.0f);
        visible_object[1].SetSclX(1.0f);

        if (st_item.EngineFlag != 0)
        {
            m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText("ダブルエンジン");
        }
        else if(st_item.CUnitFlag != 0)
        {
            m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText("ダブルCユニット");
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText(string.Empty);

            visible_object[1].SetSclX(0.0f);
            menu_object[(int)eOBJECT_ID.BTN_TOKUSY].SetSclX(0.0f);
            menu_object[(int)eOBJECT_ID.BTN_TOKUSY].SetUV(0.0f, 5.0f);            
        }


        //-----------------------特殊性能
        if (cItem.GetST_SYASI().TokuiID != 0)
        {
            menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV(0.0f, 0.0f);
            m_text[(int)eTEXT_ID.TEXT_SKILL].SetText(DATA.GetTokuiName(cItem.GetST_SYASI().TokuiID));
            menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(true, false);
            
            if (st_item.TokuiLv == 0 || st_item.TokuiLv == 10)
            {
                m_num[(int)eNUM_ID.NUM_SKILL_LV].SetVisible(false);
                menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV(0.0f, 1.0f);
            }
            else
            {
                m_num[(int)eNUM_ID.NUM_SKILL_LV].m_obj.SetVisible(true, false);
                menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV(0.0f, 0.0f);
                m_num[(int)eNUM_ID.NUM_SKILL_LV].SetNum(st_item.TokuiLv);
            }
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV(0.0f, 4.0f);
            m_text[(int)eTEXT_ID.TEXT_SKILL].SetText(string.Empty);
            m_num[(int)eNUM_ID.NUM_SKILL_LV].SetVisible(false);
            menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(false, false);
        }


        //--------------------アイテム説明
        m_text[(int)eTEXT_ID.TEXT_KAISETU].SetText( st_item.Commentary );
    }
}
