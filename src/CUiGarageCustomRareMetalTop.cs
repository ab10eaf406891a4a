/*
 * Builds and drives two garage UI prefabs for the rare-metal screen. The upper panel shows up to
 * ten part slots with rarity frames, the user's rare-metal count and a count of added materials.
 * The lower panel shows a cost and an execute button. For the upper panel, initialize copies the
 * part numbers and preloads their textures, create binds the prefab's objects and fills each slot,
 * and release_after frees those textures using the same skip rule. The setters set_enable_all_off,
 * set_material_num, set_hiyou_num and set_enable_btn_zikkou store their value even before the
 * prefab exists, and that value is drawn once create or the start-in callbacks run.
 */
using UnityEngine;
using System;


/// <summary>
/// ガレージで使用しているレアメタル画面の上部の画面
/// </summary>
public class CUiGarageCustomRareMetalTop : CUiPrefab {

    /// <summary>
    /// Indices into menu_object. The ICON_NUMBER and BTN_MINI runs must stay contiguous, because
    /// create and off_character reach a slot by adding its offset to the run's first member.
    /// </summary>
    enum eOBJECT_ID {
	    WINDOW = 0,
	    ICON_NUMBER_01,
	    ICON_NUMBER_02,
	    ICON_NUMBER_03,
	    ICON_NUMBER_04,
	    ICON_NUMBER_05,
	    ICON_NUMBER_06,
	    ICON_NUMBER_07,
	    ICON_NUMBER_08,
	    ICON_NUMBER_09,
	    ICON_NUMBER_10,
	    BTN_MINI_01,
	    BTN_MINI_02,
	    BTN_MINI_03,
	    BTN_MINI_04,
	    BTN_MINI_05,
	    BTN_MINI_06,
	    BTN_MINI_07,
	    BTN_MINI_08,
	    BTN_MINI_09,
	    BTN_MINI_10,
	    BTN_ALL_OFF,
	    GUERRILLA,
	    MAX
	};

    /// <summary>
    /// Indices into text. MAX sizes the array declared below.
    /// </summary>
    enum eTEXT_ID {
	    TEXT_RAREM_NUM = 0,
	    TEXT_MATERIAL_NUM,
	    MAX
	};

    /// <summary>
    /// Private copy of the part numbers passed to initialize, one per slot. It stays null when none
    /// were given, and then no slot is filled and nothing is preloaded.
    /// </summary>
    int[] piece_number;

    /// <summary>
    /// Whether the remove-all button should be enabled. create clears it and sets it again only
    /// when a slot holds a positive part number.
    /// </summary>
    bool initialize_parts;

    /// <summary>
    /// Count shown in the material text. create raises it once per filled slot, and off_character
    /// lowers it.
    /// </summary>
    int material_num;
    Text[] text = new Text[(int)eTEXT_ID.MAX];

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CUiGarageCustomRareMetalTop() {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize( int[] parts_shopno = null ) {
        // Copies the caller's array, so later changes to it don't alter the slots drawn here.
        if( parts_shopno != null ) {
            piece_number = new int[parts_shopno.Length];
            parts_shopno.CopyTo( piece_number, 0 );
        }

        initialize_parts = true;
        // preload reads piece_number, so the copy above must happen first.
        preload();

        CUiManager.add_prefab( this );
        // Reset to zero; create adds one for each filled slot.
        material_num = 0;
    }

    /// <summary>
    /// ファイルのロード処理
    /// </summary>
    public override void load() {
        CUiManager.load_file( "raremetal_main" );
    }

    /// <summary>
    /// プレハブのデータを作成する処理
    /// </summary>
    public override void create() {
        menu_prefab = CUiManager.create_object( "raremetal_main" );

		// Each FindList pairs an eOBJECT_ID index with the name of a child object to look up in
		// the prefab.
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab, ref menu_object,	new FindList[( int )eOBJECT_ID.MAX] {
			new FindList( ( int )eOBJECT_ID.WINDOW,			  		"bg_tokugigousei_tokugisentaku" ),

			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_01 + 0, 	"icon_sozaislctR_parts01" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_02 + 0, 	"icon_sozaislctR_parts02" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_03 + 0, 	"icon_sozaislctR_parts03" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_04 + 0, 	"icon_sozaislctR_parts04" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_05 + 0, 	"icon_sozaislctR_parts05" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_06 + 0, 	"icon_sozaislctR_parts06" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_07 + 0, 	"icon_sozaislctR_parts07" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_08 + 0, 	"icon_sozaislctR_parts08" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_09 + 0, 	"icon_sozaislctR_parts09" ),
			new FindList( ( int )eOBJECT_ID.ICON_NUMBER_10 + 0, 	"icon_sozaislctR_parts10" ),

			new FindList( ( int )eOBJECT_ID.BTN_MINI_01 + 0,  		"btn_sozai_tsuihazu01" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_02 + 0,  		"btn_sozai_tsuihazu02" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_03 + 0,  		"btn_sozai_tsuihazu03" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_04 + 0,	 	"btn_sozai_tsuihazu04" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_05 + 0,   		"btn_sozai_tsuihazu05" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_06 + 0,   		"btn_sozai_tsuihazu06" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_07 + 0,   		"btn_sozai_tsuihazu07" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_08 + 0,   		"btn_sozai_tsuihazu08" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_09 + 0,   		"btn_sozai_tsuihazu09" ),
			new FindList( ( int )eOBJECT_ID.BTN_MINI_10 + 0,   		"btn_sozai_tsuihazu10" ),

			new FindList( ( int )eOBJECT_ID.BTN_ALL_OFF,			"btn_hazusu" ),
			new FindList( ( int )eOBJECT_ID.GUERRILLA,				"guerrilla" )
			} );
		// The campaign icon starts hidden, and set_guerrilla_icon sets its look later.
		menu_object[( int )eOBJECT_ID.GUERRILLA].SetVisible( false, false );

        // Runs ten times and lays the icons out on a UV grid four columns wide, starting at row 2.
        // Slot 0 gets (0,2), slot 5 gets (1,3) and slot 9 gets (1,4).
        for (int i = 0; i < (int)eOBJECT_ID.ICON_NUMBER_10 - (int)eOBJECT_ID.ICON_NUMBER_01 + 1; ++i) {
            menu_object[(int)eOBJECT_ID.ICON_NUMBER_01 + i].SetUV(i % 4, 2 + i / 4);
        }

		text[(int)eTEXT_ID.TEXT_RAREM_NUM] = Text.Find( menu_prefab, "text_metal_num" );
        text[(int)eTEXT_ID.TEXT_MATERIAL_NUM] = Text.Find( menu_prefab, "text_tab_bunshi" );
        // The rare-metal figure is the user's count of item 13. The material figure shows 0 until
        // the slots below are counted.
        text[(int)eTEXT_ID.TEXT_RAREM_NUM].SetText( UserWork.GetItemNum( 13 ) );
        text[(int)eTEXT_ID.TEXT_MATERIAL_NUM].SetText( 0 );

        // Cleared here so the remove-all button stays disabled unless some slot below holds a
        // part.
        initialize_parts = false;
        if( piece_number != null ) {
            for( int i = 0, end = piece_number.Length; i < end; ++i ) {
                // Child names are one-based with two digits. Slot 0 looks up partsR01, partsR01_bg
                // and partsR01_waku.
                string name = "partsR" + String.Format( "{0:D2}", i + 1 );
                GameObject2[] obj = new GameObject2[3];
                FindList.Set( menu_prefab, ref obj, new FindList[3] {
                    new FindList( 0, name ),
			        new FindList( 1, name + "_bg" ),
			        new FindList( 2, name + "_waku" )
			        } );

                // A positive number fills the slot. Zero or a negative number leaves the icon
                // hidden and sets both frames to UV column 5.
                if (piece_number[i] > 0) {
                    int no = piece_number[i];

                    // Mini button UV (0,1) marks a filled slot; off_character sets it back to
                    // (0,0).
                    menu_object[(int)eOBJECT_ID.BTN_MINI_01 + i].SetUV(0, 1);
                    _ST_ITEM st_item = UserWork.GetParts( no );
                    GDCItemData st_data = new GDCItemData( (int)st_item.no );
                    // The texture path comes from get_path, the same path preload loaded for this
                    // part.
                    obj[0].SetTexture( CUiManager.create_texture( get_path( st_data ) ) );
                    // Background and frame take their UV column from the part's rarity level.
                    obj[1].SetUV( st_data.RareLevel, 0 );
                    obj[2].SetUV( st_data.RareLevel, 0 );
                    initialize_parts = true;

                    ++material_num;
                } else {
                    obj[0].SetVisible( false, false );
                    obj[1].SetUV( 5, 0 );
                    obj[2].SetUV( 5, 0 );
                }
            }
        }

        // Writes the counted total to the text. For example, three positive entries show 3.
        set_material_num( material_num );
    }

    /// <summary>
    /// 後の解放
    /// </summary>
    public override void release_after() {
        // Frees the preloaded textures before the prefab itself. preload_unlaod walks the same
        // entries that preload did.
        preload_unlaod();

        CUiManager.remove_prefab( this );
        CUiManager.release_file( "raremetal_main" );
        menu_prefab.Delete();
    }

    /// <summary>
    /// プレハブをIN状態のスタートにする前のコールバック
    /// </summary>
    public override void start_in_before() {
        // Applies the stored flag now that menu_object exists; start_in_after applies it again.
        set_enable_all_off( initialize_parts );
    }

    /// <summary>
    /// プレハブをIN状態のスタートにした後のコールバック
    /// </summary>
    public override void start_in_after() {
        set_enable_all_off( initialize_parts );
        set_guerrilla_icon();
    }

    /// <summary>
    ///  アップデート処理
    /// </summary>
    public override void update() {
        set_guerrilla_icon();
    }

    /// <summary>
    /// フレームを使用しないようにする
    /// </summary>
    /// <param name="flame_num"></param>
    public void off_character( int flame_num ) {
        // flame_num is zero-based, so 2 targets partsR03. The three objects are looked up again
        // here rather than kept from create.
        string name = "partsR" + String.Format( "{0:D2}", flame_num + 1 );
        GameObject2[] obj = new GameObject2[3];
        FindList.Set( menu_prefab, ref obj, new FindList[3] {
                    new FindList( 0, name ),
			        new FindList( 1, name + "_bg" ),
			        new FindList( 2, name + "_waku" )
			        } );

		// Draws the slot exactly as create draws an empty one: button UV (0,0), icon hidden,
		// frames at column 5.
		menu_object[(int)eOBJECT_ID.BTN_MINI_01 + flame_num].SetUV( 0, 0 );
        obj[0].SetVisible( false, false );
        obj[1].SetUV( 5, 0 );
        obj[2].SetUV( 5, 0 );

        // Decrements on every call, whether or not the slot was filled, so a caller that clears
        // many slots must set the count afterwards.
        set_material_num( --material_num );
    }

    /// <summary>
    /// 全てのパーツを外す
    /// </summary>
    public void all_off_character() {
        // Clears all ten slots whatever the length of piece_number. Each call lowers material_num,
        // so the count is then forced to 0.
        for (int i = 0; i < 10; i++) {
            off_character( i );
        }
        set_material_num( 0 );
    }

    /// <summary>
    /// 全てのパーツを外すボタンのタッチを有効化しているかどうか設定する
    /// </summary>
    public void set_enable_all_off( bool flag ) {
        // Stored before the null check, so a call made before create is still applied by the
        // start-in callbacks.
        initialize_parts = flag;

        if (menu_prefab == null) {
            return;
        }

        // Disabled means a half-brightness gray tint with touch off; enabled restores white with
        // touch on.
        if (!flag) {
            menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
            menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( false );
        }
        if (flag) {
            menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 1f, 1f, 1f, 1f ) );
            menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( true );
        }
    }

    /// <summary>
    /// 追加した素材の量を設定する
    /// </summary>
    /// <param name="num"></param>
    public void set_material_num( int num ) {
        // Stored before the null check; create calls this last to draw a value set earlier.
        material_num = num;

        if (menu_prefab == null) {
            return;
        }
        
        text[(int)eTEXT_ID.TEXT_MATERIAL_NUM].SetText( material_num );
    }

    /// <summary>
    /// ゲリラキャンペーン相関のアイコンがある場合表示する
    /// </summary>
    public void set_guerrilla_icon() {
        GameObject2 guerrilla_icon = menu_object[(int)eOBJECT_ID.GUERRILLA];
        // Passes both rare-metal campaign types, slot 0 and the icon object to
        // CUiGuerrillaManager.set_texture.
        GUERRILLA_TYPE[] type = new GUERRILLA_TYPE[] {
            GUERRILLA_TYPE.RAREMETAL,
            GUERRILLA_TYPE.RAREMETAL_COST
        };
        CUiGuerrillaManager.set_texture( 0, guerrilla_icon, type );
    }

    /// <summary>
    /// パーツのパスを取得する
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    string get_path( GDCItemData data ) {
        // Checks the four model kinds in this order and returns the matching UT path for the
        // model; any other kind returns null.
        if (data.IsST_SYASI()) {
            return UT.GetSyasiPath2( data.GetST_SYASI().Model() );
        } else if (data.IsST_CUNIT()) {
            return UT.GetCUnitPath2( data.GetST_CUNIT().model );
        } else if (data.IsST_ENGINE()) {
            return UT.GetEnginePath2( data.GetST_ENGINE().model );
        } else if (data.IsST_HEIKI()) {
            return UT.GetPartsPath2( data.GetST_HEIKI().model );
        }
        return null;
    }

    /// <summary>
    /// 読みこむ場合が多いのでファイルを事前読み込み
    /// </summary>
    void preload() {
        // Skips negative entries only; every other entry's texture path is loaded.
        if (piece_number != null) {
            foreach (int no in piece_number) {
                if (no < 0) {
                    continue;
                }

                _ST_ITEM st_item = UserWork.GetParts( no );
                GDCItemData st_data = new GDCItemData( (int)st_item.no );

                CUiManager.load_file_tex( get_path( st_data ) );
            }
        }
    }

    /// <summary>
    /// 事前読み込みを解放
    /// </summary>
    void preload_unlaod() {
        // Uses the same skip rule as preload, so the releases mirror the loads entry for entry.
        if (piece_number != null) {
            foreach (int no in piece_number) {
                if (no < 0) {
                    continue;
                }

                _ST_ITEM st_item = UserWork.GetParts( no );
                GDCItemData st_data = new GDCItemData( (int)st_item.no );

                CUiManager.release_file_tex( get_path( st_data ) );
            }
        }
    }
};

/// <summary>
/// 抽出の下操作部分の画面
/// </summary>
public class CUiGarageCustomRareMetalTopD : CUiPrefab {

    /// <summary>
    /// Indices into menu_object for the lower panel.
    /// </summary>
    enum eOBJECT_ID {
        WINDOW = 0,
        BTN_ZIKKOU,
        MAX
    };

    enum eTEXT_ID {
        TEXT_HIYOU_NUM = 0,
        MAX
    };

    /// <summary>
    /// Stored execute-button state, applied by the start-in callbacks. initialize sets it to true.
    /// </summary>
    bool button_zikkou;
    /// <summary>
    /// Cost last passed to set_hiyou_num, kept so create can draw it.
    /// </summary>
    int hiyou_num;
    Text[] hiyou_text = new Text[(int)eTEXT_ID.MAX];

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CUiGarageCustomRareMetalTopD() {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void initialize() {
        CUiManager.add_prefab( this );
        button_zikkou = true;
        hiyou_num = 0;
    }

    /// <summary>
    /// ファイルのロード処理
    /// </summary>
    public override void load() {
        CUiManager.load_file( "left_under08_tyusyutu" );
    }

    /// <summary>
    /// プレハブのデータを作成する処理
    /// </summary>
    public override void create() {
        menu_prefab = CUiManager.create_object( "left_under08_tyusyutu" );
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        FindList.Set( menu_prefab, ref menu_object, new FindList[(int)eOBJECT_ID.MAX] {
			new FindList( (int)eOBJECT_ID.WINDOW, "bg_left_top_under08" ),
            new FindList( (int)eOBJECT_ID.BTN_ZIKKOU, "btn_tyubsyutsu" )
			} );

		hiyou_text[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find( menu_prefab, "text_cost_num" );
		hiyou_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( "87878787" );
        // Replaces the text just set with the stored cost, which is 0 after initialize.
        set_hiyou_num( hiyou_num );
    }
    /// <summary>
    /// プレハブをIN状態のスタートにする前のコールバック
    /// </summary>
    public override void start_in_before() {
        // Applies the stored state once menu_object exists; start_in_after repeats it.
        set_enable_btn_zikkou( button_zikkou );
    }

    /// <summary>
    /// プレハブをIN状態のスタートにした後のコールバック
    /// </summary>
    public override void start_in_after() {
        set_enable_btn_zikkou( button_zikkou );
    }


    /// <summary>
    /// 後の解放
    /// </summary>
    public override void release_after() {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "left_under08_tyusyutu" );
        menu_prefab.Delete();
    }

    /// <summary>
    /// アップデート処理
    /// </summary>
    public override void update() {
    }

    /// <summary>
    /// 費用の設定
    /// </summary>
    /// <param name="num"></param>
    public void set_hiyou_num( int num ) {
        // Stored before the null check, so a cost set before create is drawn by create.
        hiyou_num = num;

        if (menu_prefab == null) {
            return;
        }

        // A cost above the user's gold is wrapped in a red rich-text color tag; a cost equal to or
        // below it is shown plain. With gold 5000, a cost of 8000 shows red.
        if (hiyou_num > UserWork.Gold) {
            hiyou_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( "<color=\"red\">" + hiyou_num + "</color>" );
        } else {
            hiyou_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( hiyou_num );
        }
    }

    /// <summary>
    /// 実行ボタンのタッチを有効化しているかどうか設定する
    /// </summary>
    public void set_enable_btn_zikkou( bool flag ) {
        // Stored first so the start-in callbacks can apply it when the prefab exists.
        button_zikkou = flag;

        if (menu_prefab == null) {
            return;
        }

		if( !flag ) {
			menu_object[(int)eOBJECT_ID.BTN_ZIKKOU].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			menu_object[( int )eOBJECT_ID.BTN_ZIKKOU].SetTouchEnabled( false );
		}
		if( flag ) {
			menu_object[(int)eOBJECT_ID.BTN_ZIKKOU].SetColorRGB( new Color( 1f, 1f, 1f, 1f ) );
			menu_object[(int)eOBJECT_ID.BTN_ZIKKOU].SetTouchEnabled( true );
		}
    }
};
