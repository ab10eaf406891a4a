/*
 * Shows a character's level-up result window on LAYER.USER_2, with its own camera and a gray fade
 * behind it. initialize registers with CUiManager and stores the character and the levels before
 * and after. create finds the window parts and text fields, then set_status fills in the picture,
 * title and job, plus before and after values for the level and six stats derived from those two
 * levels. set_value pairs each value with an arrow whose UV shows a rise, a fall or no change.
 * update ends the window when button 64 is released, and release_after removes the camera, fade
 * and loaded files.
 */
using UnityEngine;
using valnetor;

public class CUiLevelUp : CUiPrefab
{
    private enum eOBJECT_ID
    {
        WINDOW,
        ARROW_00,
        ARROW_01,
        ARROW_02,
        ARROW_03,
        ARROW_04,
        ARROW_05,
        ARROW_06,
        CHARA,
        LEVEL_UP,
        BTN_CLOSE,

        MAX,
    }
    /// <summary>
    /// The parts hidden while the window opens (visible_object), in the order create finds them.
    /// </summary>
    private enum eVISIBLE
    {
        CHARA,
        LEVEL_UP,
        BTN_CLOSE,

        ARROW_00,
        ARROW_01,
        ARROW_02,
        ARROW_03,
        ARROW_04,
        ARROW_05,
        ARROW_06,

        MAX,
    }
    private enum eTEXT_ID
    {
        TEXT_KATAGAKI,
        TEXT_CHARA_NAME,
        TEXT_JOB,
        TEXT_RARITY,

        TEXT_LV_BF,
        TEXT_LV_AF,

        TEXT_SENN_BF,
        TEXT_SENN_AF,

        TEXT_UNN_BF,
        TEXT_UNN_AF,

        TEXT_BUKI_BF,
        TEXT_BUKI_AF,

        TEXT_WAN_BF,
        TEXT_WAN_AF,

        TEXT_SUBA_BF,
        TEXT_SUBA_AF,

        TEXT_OTOKO_BF,
        TEXT_OTOKO_AF,

        MAX,
    }

    private UnityEngine.Camera          m_camera ;
    /// <summary>
    /// Sized to eTEXT_ID.MAX; set_value finds entries by arithmetic, so each BF/AF pair must stay
    /// adjacent and the pairs must start at index 4.
    /// </summary>
    private Text[]	            m_text = new Text[(int)eTEXT_ID.MAX] ;

    /// <summary>
    /// -1 means no character; create calls set_status only after initialize has replaced this
    /// value.
    /// </summary>
    int    m_chara_id = -1 ;

    private int 				mBeforeLv;
    private int 				mAfterLv;
    private string				mPackName;
    private bool				mSE;

    public CUiLevelUp(){}
    
    public void initialize( int chara_id, int befLv, int aftLv )
    {
        CUiManager.add_prefab(this);

        // The pack name comes from the character's picture; load requests it as a texture and
        // set_status builds the texture from it.
        mPackName = UT.GetChara2DPath(new GDChara(chara_id).Picture);

        set_layer(LAYER.USER_2) ;

        m_camera = GL.AddCameraUiEx(" for Lvup result",LAYER.USER_2) ;

        // The gray fade stays on until release_after calls FadeManager.EndGray.
        FadeManager.PlayGray( 1.0f, LAYER.USER_2 );

        m_chara_id = chara_id ;
        mBeforeLv  = befLv;
        mAfterLv   = aftLv;
        mSE		   = false;
    }

    /// <summary>
    /// This must be called before start_in_after runs, because that is the only place mSE is read.
    /// </summary>
    public void	set_se ()
    {
        mSE = true;
    }

    public override void	load ()
    {		
        CUiManager.load_file( "chara_LvUPwindow", "textmesh" );
        CUiManager.load_file_tex( mPackName );
    }
    
    public override void	create ()
    {
        menu_prefab	= CUiManager.create_object( "chara_LvUPwindow" );

        // menu_object keeps eOBJECT_ID order, so ARROW_00 to ARROW_06 sit at indices 1 to 7, which
        // set_value relies on.
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        FindList.Set( menu_prefab, ref menu_object,
        new FindList[]{
            new FindList((int)eOBJECT_ID.WINDOW, "lvup_window"),
            new FindList((int)eOBJECT_ID.ARROW_00, "arrow_00level"),
            new FindList((int)eOBJECT_ID.ARROW_01, "arrow_01sentoLv"),
            new FindList((int)eOBJECT_ID.ARROW_02, "arrow_02untenLv"),
            new FindList((int)eOBJECT_ID.ARROW_03, "arrow_03bukiLv"),
            new FindList((int)eOBJECT_ID.ARROW_04, "arrow_04wanryoku"),
            new FindList((int)eOBJECT_ID.ARROW_05, "arrow_05subayasa"),
            new FindList((int)eOBJECT_ID.ARROW_06, "arrow_06otoko"),
            new FindList((int)eOBJECT_ID.CHARA,      "levelup_chara"),
            new FindList((int)eOBJECT_ID.LEVEL_UP,   "char_lvup"),
            new FindList((int)eOBJECT_ID.BTN_CLOSE,  "btn_LvUP_close"),
        } );

        FindList.Text( menu_prefab, ref m_text, 
        new FindList[]{
            new FindList((int)eTEXT_ID.TEXT_KATAGAKI, "chara_Lvup_katagaki"),
            new FindList((int)eTEXT_ID.TEXT_CHARA_NAME, "chara_Lvup_name"),
            new FindList((int)eTEXT_ID.TEXT_JOB, "chara_Lvup_job"),
            new FindList((int)eTEXT_ID.TEXT_RARITY, "chara_Lvup_rarity"),

            new FindList((int)eTEXT_ID.TEXT_LV_BF, "chara_Lvup_level_bf"),
            new FindList((int)eTEXT_ID.TEXT_LV_AF, "chara_Lvup_level_af"),

            new FindList((int)eTEXT_ID.TEXT_SENN_BF, "chara_Lvup_senLv_bf"),
            new FindList((int)eTEXT_ID.TEXT_SENN_AF, "chara_Lvup_senLv_af"),

            new FindList((int)eTEXT_ID.TEXT_UNN_BF, "chara_Lvup_unLv_bf"),
            new FindList((int)eTEXT_ID.TEXT_UNN_AF, "chara_Lvup_unLv_af"),

            new FindList((int)eTEXT_ID.TEXT_BUKI_BF, "chara_Lvup_bukiLv_bf"),
            new FindList((int)eTEXT_ID.TEXT_BUKI_AF, "chara_Lvup_bukiLv_af"),

            new FindList((int)eTEXT_ID.TEXT_WAN_BF, "chara_Lvup_wan_bf"),
            new FindList((int)eTEXT_ID.TEXT_WAN_AF, "chara_Lvup_wan_af"),

            new FindList((int)eTEXT_ID.TEXT_SUBA_BF, "chara_Lvup_suba_bf"),
            new FindList((int)eTEXT_ID.TEXT_SUBA_AF, "chara_Lvup_suba_af"),

            new FindList((int)eTEXT_ID.TEXT_OTOKO_BF, "chara_Lvup_otoko_bf"),
            new FindList((int)eTEXT_ID.TEXT_OTOKO_AF, "chara_Lvup_otoko_af"),
        } );

        visible_object = new GameObject2[(int)eVISIBLE.MAX];
        FindList.Set( menu_prefab, ref visible_object,
        new FindList[]{
            new FindList((int)eVISIBLE.CHARA, "levelup_chara"),
            new FindList((int)eVISIBLE.LEVEL_UP, "char_lvup"),
            new FindList((int)eVISIBLE.BTN_CLOSE, "btn_LvUP_close"),

            new FindList((int)eVISIBLE.ARROW_00, "arrow_00level"),
            new FindList((int)eVISIBLE.ARROW_01, "arrow_01sentoLv"),
            new FindList((int)eVISIBLE.ARROW_02, "arrow_02untenLv"),
            new FindList((int)eVISIBLE.ARROW_03, "arrow_03bukiLv"),
            new FindList((int)eVISIBLE.ARROW_04, "arrow_04wanryoku"),
            new FindList((int)eVISIBLE.ARROW_05, "arrow_05subayasa"),
            new FindList((int)eVISIBLE.ARROW_06, "arrow_06otoko"),
        } );

        // Stats are filled only after both searches, because set_status writes into m_text and the
        // CHARA and arrow objects.
        if(m_chara_id != -1) set_status() ;
    }

    public override void	release_after (){

        CUiManager.remove_prefab( this ) ;

        CUiManager.release_file( "chara_LvUPwindow" );
        CUiManager.release_file_tex( mPackName );
        menu_prefab.Delete() ;

        GL.DeleteCameraEx(m_camera) ;

        FadeManager.EndGray();

    }

    public override void	start_in_before ()
    {
        // The LEVEL_UP animation is stopped before the intro so that start_in_after can restart it
        // from clip "001", with "002" queued after it.
        menu_object[(int)eOBJECT_ID.LEVEL_UP].StopAnim(false);
    }
    public override void  start_in_after ()
    {
        menu_object[(int)eOBJECT_ID.LEVEL_UP].SetAnimClip("001", false );
        menu_object[(int)eOBJECT_ID.LEVEL_UP].AddAnimClip("002");
        menu_object[(int)eOBJECT_ID.BTN_CLOSE].SetAnimClip(null, false );

        // The sound plays only if set_se was called.
        if( mSE ) SoundManager.RawPlaySE( SPKG_L.NORMAL_HAIKYO_ORIGINAL );
    }
    public override void 	update ()
    {
        switch( InputManager.GetTouchBtnId() )
        {
            // 0 means no button was touched, and nothing happens.
            case 0:
            break ;

            // 64 is the close button's touch id; the window plays the OK sound and ends when the
            // touch is released, not when it is pressed.
            case 64:
                if( InputManager.IsRelease() ){
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK) ;
                    mode = (int)MODE.END ;
                }
            break ;

        }
    }
    public override void 	end_out_before (){}
    public override void 	end_out_after (){}


    public void set_status()
    {
        GDChara chara = new GDChara( m_chara_id ) ;
    
        Texture2D mTexture = CUiManager.create_texture( mPackName );
        // The width picks the slot: a texture up to 1024 wide goes to "levelup_chara_1024" and a
        // wider one, such as 2048, to "levelup_chara_2048"; the unused slot is hidden by scaling
        // its X to 0.
        if( mTexture.width <= 1024 )
        {
            UT.SetTexture( menu_object[(int)eOBJECT_ID.CHARA].FindObject("levelup_chara_1024"), mTexture );
            GameObject2 mObj = new GameObject2( menu_object[(int)eOBJECT_ID.CHARA].FindObject("levelup_chara_2048") );
            mObj.SetSclX( 0.0f );
        }
        else
        {
            GameObject2 mObj = new GameObject2( menu_object[(int)eOBJECT_ID.CHARA].FindObject("levelup_chara_1024") );
            mObj.SetSclX( 0.0f );
            UT.SetTexture( menu_object[(int)eOBJECT_ID.CHARA].FindObject("levelup_chara_2048"), mTexture );
        }

        // 肩書き
        m_text[(int)eTEXT_ID.TEXT_KATAGAKI].SetText( chara.Title + chara.Name );

        // キャラ名
        m_text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText( string.Empty );
        // The title line already holds the name after the title, so the separate name field is
        // blanked and hidden.
        m_text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetVisible(false);
        // 職業
        m_text[(int)eTEXT_ID.TEXT_JOB].SetText( chara.JobName()    );

        // レアリティ
        m_text[(int)eTEXT_ID.TEXT_RARITY].SetText( string.Empty ) ;


        // Each stat is computed by the character data for a given level, so before and after
        // differ only in the level passed in; both levels are narrowed to ushort.
        int before_battle = chara.CalcBattleLv((ushort)mBeforeLv);
        int before_drive  = chara.CalcDriveLv((ushort)mBeforeLv);
        int before_weapon = chara.CalcWeaponLv((ushort)mBeforeLv);
        int before_attack = chara.CalcAttack((ushort)mBeforeLv);
        int before_speed  = chara.CalcAgility((ushort)mBeforeLv);
        int before_ootoko = chara.CalcOotoko((ushort)mBeforeLv);

        int after_battle = chara.CalcBattleLv((ushort)mAfterLv);
        int after_drive  = chara.CalcDriveLv((ushort)mAfterLv);
        int after_weapon = chara.CalcWeaponLv((ushort)mAfterLv);
        int after_attack = chara.CalcAttack((ushort)mAfterLv);
        int after_speed  = chara.CalcAgility((ushort)mAfterLv);
        int after_ootoko = chara.CalcOotoko((ushort)mAfterLv);


        // Offsets 0 to 6 map to the text pairs 4–5 through 16–17 and to arrows ARROW_00 through
        // ARROW_06, so the order of these calls must follow eTEXT_ID and eOBJECT_ID.
        set_value( 0, mBeforeLv, mAfterLv );
        set_value( 1, before_battle, after_battle );
        set_value( 2, before_drive, after_drive );
        set_value( 3, before_weapon, after_weapon );
        set_value( 4, before_attack, after_attack );
        set_value( 5, before_speed, after_speed );
        set_value( 6, before_ootoko, after_ootoko );
    }

    public void set_value( int _offset, int _before, int _after )
    {
        // For offset 2 (drive level) this gives texts 8 and 9, TEXT_UNN_BF and TEXT_UNN_AF, and
        // arrow index 3, ARROW_02.
        int txtOffset = 4 + _offset * 2;

        m_text[txtOffset].SetText( _before );
        m_text[txtOffset+1].SetText( _after );
        // The arrow defaults to V 2.0 for an unchanged value; a rise such as 10 to 12 switches it
        // to V 0.0, and a fall switches it to V 1.0.
        menu_object[1+_offset].SetUV( 0.0f, 2.0f );

        if( _before < _after )
        {
            menu_object[1+_offset].SetUV( 0.0f, 0.0f );
        }
        if( _after < _before )
        {
            menu_object[1+_offset].SetUV( 0.0f, 1.0f );
        }
    }
    
}
