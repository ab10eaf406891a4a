/*
 * Runs the main paint screen built from the "paint" asset, with its textmesh. It switches between
 * two states kept in mode_: state 0 shows SLCT_MAE with the BTN_YA arrows, and state 1 shows
 * SLCT_ATO with the camera reset button. start_in_after reapplies whichever state was last set.
 * load also preloads a tank asset for each id in UserWork.GetTankList, and release releases them
 * the same way. Separate setters fill the number, name and cost texts, the title UV row, the
 * return/OK button states and the guerrilla icon.
 */
using UnityEngine;

public class CUiGarageCustomPaintSelect : CUiPrefab
{
    //============================================================
    // variable (private)
    int mode_;
    enum eOBJECT_ID { WINDOW = 0, SLCT_MAE = 1, SLCT_ATO = 2, BTN_CAMERA_RESET=3, ICN_GUERRILLA=4, BTN_YA_L=5,BTN_YA_R=6, MAX = 7 };
    enum eNUM_ID { NUM_NUMBER = 0, MAX = 1 };
    /// <summary>
    /// These arrays are sized by the MAX members, so the enum values index them directly.
    /// </summary>
    TextureNum[] num_ = new TextureNum[(int)eNUM_ID.MAX];
    enum eTEXT_ID { TEXT_KURUMA = 0, TEXT_HIYOU_NUM = 1, MAX = 2 };
    Text[] text_ = new Text[(int)eTEXT_ID.MAX];
    
    //============================================================
    // function (public)
    public CUiGarageCustomPaintSelect(){}
    public override void initialize()
    {
		CUiManager.add_prefab( this );
    }
    public override void load()
    {
		CUiManager.load_file( "paint", "textmesh" );

        load_owned_tanks();//UI_LOAD
    }
    public override void create()
    {
        menu_prefab = CUiManager.create_object( "paint" );
        
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        // Each eOBJECT_ID slot of menu_object is filled with the child of that name.
        FindList.Set( menu_prefab, ref menu_object, new FindList[]{
            new FindList( (int)eOBJECT_ID.WINDOW,       "win_paint_big" ),
            new FindList( (int)eOBJECT_ID.SLCT_MAE,     "tank_slct_mae" ),
            new FindList( (int)eOBJECT_ID.SLCT_ATO,     "tank_slct_ato" ),
            new FindList( (int)eOBJECT_ID.BTN_CAMERA_RESET,"btn_camera_reset" ),
            new FindList( (int)eOBJECT_ID.ICN_GUERRILLA,"guerrilla" ),
            new FindList( (int)eOBJECT_ID.BTN_YA_L,     "btn_paint_yaL" ),
            new FindList( (int)eOBJECT_ID.BTN_YA_R,     "btn_paint_yaR" )
        } );

        num_[(int)eNUM_ID.NUM_NUMBER] = TextureNum.Find(menu_prefab, "kurumaname_num");

        text_[(int)eTEXT_ID.TEXT_KURUMA] = Text.Find(menu_prefab, "paint_kurumaname");
        text_[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find(menu_prefab, "paint_hiyounum");

        // The guerrilla icon starts hidden until set_guerrilla_icon is called with a path.
        this.menu_object[(int)eOBJECT_ID.ICN_GUERRILLA].SetVisible(false);

        visible_object = new GameObject2[]{
            new GameObject2( menu_prefab.FindObject( "btn_paint_ok01" ) ),
        };
        
    }
    protected override void update_layer_after()
    {
        if( this.menu_prefab != null )
        {
            // win_paint_big alone goes onto LAYER.UI_BACKGROUND, apart from the rest of the panel.
            UT.SetLayer( this.menu_prefab.FindObject( "win_paint_big" ), LAYER.UI_BACKGROUND );
        }        
    }
    public override void release()
    {
        CUiManager.remove_prefab( this );
		CUiManager.release_file( "paint" );

        // Mirrors load_owned_tanks: both walk UserWork.GetTankList, so the ids released here match
        // the loaded ones as long as that list has not changed.
        release_owned_tanks();//UI_RELEASE
        
        this.menu_prefab.Delete();
    }
    public override void start_in_after()
    {
        // Restoring state 0 uses the no-animation path, so clip "002" plays and the TEXT_KURUMA
        // name is shown at once.
        if (mode_ == 0)
        {
            mode_kuruma_select(false);
        }
        else
        {
            mode_color_select();
        }
    }
    public override void update()
    {
    }
    /// <summary>
    /// Each state turns one group of objects visible and touchable and the other group hidden and
    /// untouchable, so switching needs no cleanup beforehand.
    /// </summary>
    public void mode_kuruma_select(bool bIsAnimEnable)
    {
        this.mode_ = 0;
		menu_object[(int)eOBJECT_ID.SLCT_MAE	].SetVisible( true,  true );
		menu_object[(int)eOBJECT_ID.SLCT_MAE	].SetTouchEnabled( true  );
        menu_object[(int)eOBJECT_ID.BTN_YA_L].SetVisible(true);
        menu_object[(int)eOBJECT_ID.BTN_YA_L].SetTouchEnabled(true);
        menu_object[(int)eOBJECT_ID.BTN_YA_R].SetVisible(true);
        menu_object[(int)eOBJECT_ID.BTN_YA_R].SetTouchEnabled(true);
        menu_object[(int)eOBJECT_ID.SLCT_ATO].SetVisible(false, true);
        menu_object[(int)eOBJECT_ID.SLCT_ATO].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.BTN_CAMERA_RESET].SetVisible(false);
        menu_object[(int)eOBJECT_ID.BTN_CAMERA_RESET].SetTouchEnabled(false);

        // With animation, clip "001" plays and the name text is hidden; without it, clip "002"
        // plays and the name text is shown.
        if (bIsAnimEnable)
        {
            set_anim_clip("001");
            text_[(int)eTEXT_ID.TEXT_KURUMA].SetVisible(false);
        }
        else
        {
            set_anim_clip("002");
            text_[(int)eTEXT_ID.TEXT_KURUMA].SetVisible(true);
        }

    }
    public void mode_color_select()
    {
        this.mode_ = 1;
		menu_object[(int)eOBJECT_ID.SLCT_ATO	].SetVisible( true, true  );
        menu_object[(int)eOBJECT_ID.SLCT_ATO].SetTouchEnabled(true);
        menu_object[(int)eOBJECT_ID.BTN_CAMERA_RESET].SetVisible(true);
        menu_object[(int)eOBJECT_ID.BTN_CAMERA_RESET].SetTouchEnabled(true);
        menu_object[(int)eOBJECT_ID.SLCT_MAE].SetVisible(false, true);
        menu_object[(int)eOBJECT_ID.SLCT_MAE].SetTouchEnabled(false);

        menu_object[(int)eOBJECT_ID.BTN_YA_L].SetVisible(false);
        menu_object[(int)eOBJECT_ID.BTN_YA_L].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.BTN_YA_R].SetVisible(false);
        menu_object[(int)eOBJECT_ID.BTN_YA_R].SetTouchEnabled(false);        
    }
    public void set_kuruma(int index,string kuruma_name_id)
    {
        // index 0 is displayed as 1.
        num_[(int)eNUM_ID.NUM_NUMBER].SetNum(index + 1);//0スタートなので
		text_[(int)eTEXT_ID.TEXT_KURUMA].SetText( kuruma_name_id );
    }
    public void set_cost(int cost)
    {
        // For example, a cost of 1500 is shown as "1500G".
        text_[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText(cost+"G");
    }
    internal void SetPaintTarget(int target)
    {
        //uiv_のテキスト切り替え2018/2/7
        int[] TextID = {0,9,10,11,12,13,14,15};
        // target indexes TextID, so it must be 0 to 7, otherwise an IndexOutOfRangeException is
        // thrown; target 2 selects V row 10.
        new GameObject2(menu_prefab.FindObject<ControlUV>("text_title_under_ui")).SetUV(0, TextID[target]);
    }
    internal void SetEnableOKButton(bool Enable_return, bool Enable_ok)
    {
        GameObject2 btnReturn = new GameObject2(menu_prefab.FindObject("btn_paint_return"));
        GameObject2 btnOk     = new GameObject2(menu_prefab.FindObject("btn_paint_ok02"));
        // An enabled button is drawn white and touchable; a disabled one is drawn at 0.5 grey with
        // touch off.
        if (Enable_return)
        {
            btnReturn.SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
        }
        else
        {
            btnReturn.SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
        }
        if (Enable_ok)
        {
            btnOk.SetColorRGB(new Color(1.0f, 1.0f, 1.0f));
        }
        else
        {
            btnOk.SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
        }
        btnReturn.SetTouchEnabled(Enable_return);
        btnOk.SetTouchEnabled(Enable_ok);
    }
    /// <summary>
    /// ゲリラ貢献度表示アイコン(路肩放置バナー用)
    /// </summary>
    internal void set_guerrilla_icon(string iconPath)
    {
        // A null path hides the icon. Any other path loads that texture onto each child renderer
        // named "text".
        if (iconPath == null) 
        {
            menu_object[(int)eOBJECT_ID.ICN_GUERRILLA].SetVisible(false);
        }
        else 
        {
            menu_object[(int)eOBJECT_ID.ICN_GUERRILLA].SetVisible(true);
            foreach (Renderer renderer in menu_object[(int)eOBJECT_ID.ICN_GUERRILLA].m_obj.GetComponentsInChildren<Renderer>())
            {
                if (renderer.gameObject.name == "text")
                {
                    renderer.material.mainTexture = UT.LoadTexture(iconPath);
                }
				// The flag is set for every renderer visited, not only those whose texture was
				// replaced.
				GL.m_tex_unload = true;
            }
        }
    }
    /// <summary>
    /// ゲリラ貢献度表示アイコン（砂漠3ペイント参加ボタン用）
    /// </summary>
    internal void set_guerrilla_icon2()
    {
        GameObject2 obj = this.menu_object[(int)eOBJECT_ID.ICN_GUERRILLA];
        GUERRILLA_TYPE[] gtp = { GUERRILLA_TYPE.PAINT_COST };        
        // Hands the icon object to CUiGuerrillaManager.set_texture, with PAINT_COST as the only
        // type.
        CUiGuerrillaManager.set_texture(0, obj, gtp, -1);
    }
    //UI_LOAD
    //所持戦車を先読み処理
    private void load_owned_tanks()
    {
        var tankIdsHave = UserWork.GetTankList();
        foreach (int tankId in tankIdsHave)
        {
            // One tank asset is loaded per owned id, before create runs.
            CUiManager.load_file_tank( tankId );
        }
    }
    private void release_owned_tanks()
    {
        var tankIdsHave = UserWork.GetTankList();
        foreach (int tankId in tankIdsHave)
        {
            CUiManager.release_file_tank( tankId );
        }
    }

    internal void play_out_anime()
    {
        // Only mode changes here; no clip is set directly, unlike SlideOut in the side panels.
        this.mode = 7;
    }
}
