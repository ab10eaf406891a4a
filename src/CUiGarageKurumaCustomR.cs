/*
 * Drives the right-hand material input panel of vehicle customisation. It shows the selected base
 * part and up to five material slots, along with per-slot remove buttons and an "add all" /
 * "remove all" button pair. initialize stores the part id and copies the material ids, load
 * preloads their textures, create binds the prefab objects by name, and start_in_after rebuilds
 * the panel each time it transitions in. The count of filled slots lives in m_parts_num;
 * set_parts_obj, off_parts and all_off_parts keep it in step with the on-screen text through
 * set_material_num. The remove-all button is enabled only while at least one slot is filled.
 */
using UnityEngine;

//===================================================================
//車両改造 素材入力画面(右画面)
//===================================================================
public class CUiGarageKurumaCustomR : CUiPrefab {
	//=============================================
	//定数
	//=============================================
	//オブジェクトの種類
	private enum eOBJECT_ID
	{
		WINDOW,		// ウィンドウ

		PARTS_BF,	// 名称表示(前)
		PARTS_AF,	// 名称表示(後)

		/// <summary>
		/// The five members of each slot group must stay consecutive, because the code reaches slot
		/// i of a group by adding i (0 to 4) to the group's first member.
		/// </summary>
		PARTS_NUMBER01,	// 素材A
		PARTS_NUMBER02,	// 素材B
		PARTS_NUMBER03,	// 素材C
		PARTS_NUMBER04,	// 素材D
		PARTS_NUMBER05,	// 素材E

		PARTS_ICON_01,	// アイコン01
		PARTS_ICON_02,	// アイコン02
		PARTS_ICON_03,	// アイコン03
		PARTS_ICON_04,	// アイコン04
		PARTS_ICON_05,	// アイコン05

		PARTS_BG_01,	// 背景01
		PARTS_BG_02,	// 背景02
		PARTS_BG_03,	// 背景03
		PARTS_BG_04,	// 背景04
		PARTS_BG_05,	// 背景05

		PARTS_FL_01,	// 枠01
		PARTS_FL_02,	// 枠02
		PARTS_FL_03,	// 枠03
		PARTS_FL_04,	// 枠04
		PARTS_FL_05,	// 枠05

		/// <summary>
		/// This is the base-part button; start_in_after clears its animation clip each time the
		/// panel comes in.
		/// </summary>
		BTN_PARTS,	// ボタン(空)

		BTN_PARTS_01,	// ボタン01
		BTN_PARTS_02,	// ボタン02
		BTN_PARTS_03,	// ボタン03
		BTN_PARTS_04,	// ボタン04
		BTN_PARTS_05,	// ボタン05

		BTN_OFF_01,	// ボタン01 (削除)
		BTN_OFF_02,	// ボタン02 (削除)
		BTN_OFF_03,	// ボタン03 (削除)
		BTN_OFF_04,	// ボタン04 (削除)
		BTN_OFF_05,	// ボタン05 (削除)

		BTN_ALL_ADD,	// ボタン まとめて追加
		BTN_ALL_OFF,	// ボタン すべて外す

		GUERRILLA,	//ゲリラ

		MAX,
	};

	private enum eTEXT_ID
	{
		TEXT_MATERIAL_NUM,	// 素材数

		MAX,
	};

	//=============================================
	//変数
	//=============================================
	private int m_parts_num;			// 素材数
	/// <summary>
	/// A negative value means no base part is selected. That hides the selected-part display and
	/// greys out every material control.
	/// </summary>
	private int m_parts_id;				// 素材を着けるパーツid
	/// <summary>
	/// Stays null when initialize gets no list, and in that case set_parts_obj leaves the slots
	/// untouched. An entry of -1 marks an empty slot.
	/// </summary>
	private int[] m_material_id = null;	// 素材id
	/// <summary>
	/// Holds the base-part texture path loaded in set_file_tex, so that release_file_tex releases
	/// exactly what was loaded; it is null when nothing was loaded.
	/// </summary>
	private string m_tex_parts_id_path;	//テクスチャのパス
	/// <summary>
	/// Holds one path per material entry, with null for entries whose texture was not loaded.
	/// </summary>
	private string[] m_tex_child_parts_id_path;	//テクスチャのパス

	//テキスト
	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];	// テキスト

	//=============================================
	//メソッド
	//=============================================

	//---------------------------------------------
	// 初期化
	//---------------------------------------------
	public void initialize( int parts_id = -1, int[] material_id = null ) {
		CUiManager.add_prefab( this );

		// Both defaults mean "nothing chosen": -1 for the part and null for the materials.
		m_parts_id = parts_id;

		if( material_id != null ) {
			// The ids are copied element by element into a new array, so later changes to the
			// caller's array do not reach this panel.
			m_material_id = new int[ material_id.Length ];

			for( int i = 0, j = material_id.Length; i < j; i ++ ) {
				if( material_id[ i ] == -1 ) {
					m_material_id[ i ] = -1;
				} else {
					m_material_id[ i ] = material_id[ i ];
				}
			}
		}
	}

	//---------------------------------------------
	// prefab読み込み
	//---------------------------------------------
	public override void load() {
		CUiManager.load_file( "kuruma_kaizou_right", "textmesh" );
		// Textures are loaded here, before create, so that set_parts_btn and set_parts_obj can
		// make textures from paths that are already loaded.
		set_file_tex();
	}

	//---------------------------------------------
	// オブジェクト作成
	//---------------------------------------------
	public override void create() {
		//prefab作成
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_right" );

		//オブジェクト作成
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];

		// Binds each eOBJECT_ID slot to the prefab child with the matching name; the array size
		// and the enum must stay the same length.
		FindList.Set( menu_prefab, ref menu_object, new FindList[ (int)eOBJECT_ID.MAX ] {
			new FindList( (int)eOBJECT_ID.WINDOW,			"bg_kururma_kaizou_right" ),

			new FindList( (int)eOBJECT_ID.PARTS_BF,			"jyodan_mae" ),
			new FindList( (int)eOBJECT_ID.PARTS_AF,			"jyodan_ato" ),

			new FindList( (int)eOBJECT_ID.PARTS_NUMBER01,	"icon_sozaislctR_parts01" ),
			new FindList( (int)eOBJECT_ID.PARTS_NUMBER02,	"icon_sozaislctR_parts02" ),
			new FindList( (int)eOBJECT_ID.PARTS_NUMBER03,	"icon_sozaislctR_parts03" ),
			new FindList( (int)eOBJECT_ID.PARTS_NUMBER04,	"icon_sozaislctR_parts04" ),
			new FindList( (int)eOBJECT_ID.PARTS_NUMBER05,	"icon_sozaislctR_parts05" ),

			new FindList( (int)eOBJECT_ID.PARTS_ICON_01,	"partsR01" ),
			new FindList( (int)eOBJECT_ID.PARTS_ICON_02,	"partsR02" ),
			new FindList( (int)eOBJECT_ID.PARTS_ICON_03,	"partsR03" ),
			new FindList( (int)eOBJECT_ID.PARTS_ICON_04,	"partsR04" ),
			new FindList( (int)eOBJECT_ID.PARTS_ICON_05,	"partsR05" ),

			new FindList( (int)eOBJECT_ID.PARTS_BG_01,		"partsR01_bg" ),
			new FindList( (int)eOBJECT_ID.PARTS_BG_02,		"partsR02_bg" ),
			new FindList( (int)eOBJECT_ID.PARTS_BG_03,		"partsR03_bg" ),
			new FindList( (int)eOBJECT_ID.PARTS_BG_04,		"partsR04_bg" ),
			new FindList( (int)eOBJECT_ID.PARTS_BG_05,		"partsR05_bg" ),

			new FindList( (int)eOBJECT_ID.PARTS_FL_01,		"partsR01_waku" ),
			new FindList( (int)eOBJECT_ID.PARTS_FL_02,		"partsR02_waku" ),
			new FindList( (int)eOBJECT_ID.PARTS_FL_03,		"partsR03_waku" ),
			new FindList( (int)eOBJECT_ID.PARTS_FL_04,		"partsR04_waku" ),
			new FindList( (int)eOBJECT_ID.PARTS_FL_05,		"partsR05_waku" ),

			new FindList( (int)eOBJECT_ID.BTN_PARTS,		"btn_list_main" ),
			new FindList( (int)eOBJECT_ID.BTN_PARTS_01,		"btn_sozaislctR_parts01" ),
			new FindList( (int)eOBJECT_ID.BTN_PARTS_02,		"btn_sozaislctR_parts02" ),
			new FindList( (int)eOBJECT_ID.BTN_PARTS_03,		"btn_sozaislctR_parts03" ),
			new FindList( (int)eOBJECT_ID.BTN_PARTS_04,		"btn_sozaislctR_parts04" ),
			new FindList( (int)eOBJECT_ID.BTN_PARTS_05,		"btn_sozaislctR_parts05" ),

			new FindList( (int)eOBJECT_ID.BTN_OFF_01,		"btn_sozai_tsuihazu01" ),
			new FindList( (int)eOBJECT_ID.BTN_OFF_02,		"btn_sozai_tsuihazu02" ),
			new FindList( (int)eOBJECT_ID.BTN_OFF_03,		"btn_sozai_tsuihazu03" ),
			new FindList( (int)eOBJECT_ID.BTN_OFF_04,		"btn_sozai_tsuihazu04" ),
			new FindList( (int)eOBJECT_ID.BTN_OFF_05,		"btn_sozai_tsuihazu05" ),
			new FindList( (int)eOBJECT_ID.BTN_ALL_ADD,		"btn_kuruma_kaizou_matometetuika" ),
			new FindList( (int)eOBJECT_ID.BTN_ALL_OFF,		"btn_kuruma_kaizou_subetehazusu" ),

			new FindList( (int)eOBJECT_ID.GUERRILLA,		"guerrilla" )
		} );

		//テキスト設定
		m_text[0] = Text.Find( menu_prefab, "kuruma_gousei_bunshi" );
		// The count starts at 0 and set_parts_obj later overwrites it with the real count.
		m_text[0].SetText( 0 );

		//ゲリラはfalseにしておく
		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible( false );

		//パーツアイコンを横２つ配置にする
		for( int i = 0; i < 5; i ++ ) {
			// Lays the five slot icons out over the UV atlas: i = 0 to 3 give cells (0,2) to
			// (3,2), and i = 4 wraps to (0,3).
			menu_object[(int)eOBJECT_ID.PARTS_NUMBER01 + i].SetUV( i % 4, 2 + i / 4 );
		}

		//パーツボタンをセットする
		set_parts_btn();

		//名称表示(後)を非表示にしておく
		menu_object[(int)eOBJECT_ID.PARTS_AF].SetVisible( false );

		//オンオフボタン操作を無効にしておく
		set_enable_all_off( false );

		//素材オブジェクトをセットする
		set_parts_obj();
	}

	//---------------------------------------------
	// release前処理
	//---------------------------------------------
	public override void release() {
		// The post-selection display is hidden before the base release runs.
		menu_object[(int)eOBJECT_ID.PARTS_AF].SetVisible( false );
		base.release();
	}

	//---------------------------------------------
	// release後処理
	//---------------------------------------------
	public override void release_after() {
		// Undoes initialize, load and create in turn: it unregisters the panel, releases the
		// prefab file and the preloaded textures, then deletes the instance.
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_right" );
		release_file_tex();

		menu_prefab.Delete();
	}

	//---------------------------------------------
	// トランジション開始時に呼ばれる
	//---------------------------------------------
	public override void start_in_before() {
		// パーツを未選択の状態のままだったら操作無効にしておく
		if( m_parts_id < 0 ) {
			// This path only ever disables the controls; nothing here re-enables them once a part
			// is chosen.
			set_enable_material( false );
		}
	}

	//---------------------------------------------
	// トランジション開始時に呼ばれる
	//---------------------------------------------
	public override void start_in_after() {
		//パーツボタンをセットする
		set_parts_btn();

		// パーツを未選択だったら素材の操作を無効にしておく
		if( m_parts_id < 0 ) {
			// The same check repeats after the transition because set_parts_btn has just refreshed
			// the base-part display.
			set_enable_material( false );
		}

		// The remove-all button is disabled first, and set_parts_obj turns it back on only if at
		// least one slot holds a material. Reversing the two calls would leave it disabled.
		set_enable_all_off( false );

		// 素材オブジェクトをセットする
		set_parts_obj();

		//PARTSボタンを戻しておく
		menu_object[(int)eOBJECT_ID.BTN_PARTS].SetAnimClip( null );

		//ゲリラアイコン更新
		set_guerrilla_icon();
	}

	//---------------------------------------------
	// 毎フレーム呼ばれる
	//---------------------------------------------
	public override void update() {
		//チュートリアルボタンのセット
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.PARTS_GOU_SEL )
		{
			//赤いマルを表示させる
			Menu.SetTutorialButton( menu_prefab.FindObject( "btn_kuruma_kaizou_gouseipartssentaku" ), null );
		}
		//ゲリラアイコン更新
		set_guerrilla_icon();
	}

	//---------------------------------------------
	// パーツボタンをセットする
	//---------------------------------------------
	private void set_parts_btn() {
		// パーツを選択していない時はボタンにテキストを表示させる
		if( m_parts_id < 0 ) {
			// With no part selected, the placeholder display is shown and touchable, and the
			// selected-part display is hidden and inert.
			menu_object[(int)eOBJECT_ID.PARTS_BF].SetVisible( true );
			menu_object[(int)eOBJECT_ID.PARTS_BF].SetTouchEnabled( true );
			menu_object[(int)eOBJECT_ID.PARTS_AF].SetVisible( false );
			menu_object[(int)eOBJECT_ID.PARTS_AF].SetTouchEnabled( false );
		}

		// パーツを選択した時はボタンのテキストを変更する
		if( m_parts_id >= 0 ) {
			// The part's item number decides the item data used below: its type, name and rarity.
			_ST_ITEM item_data = UserWork.GetParts( m_parts_id );

			GDCItemData gd_parts = new GDCItemData( ( int ) item_data.no );

			menu_object[(int)eOBJECT_ID.PARTS_BF].SetVisible( false );
			menu_object[(int)eOBJECT_ID.PARTS_BF].SetTouchEnabled( false );
			menu_object[(int)eOBJECT_ID.PARTS_AF].SetVisible( true );
			menu_object[(int)eOBJECT_ID.PARTS_AF].SetTouchEnabled( true );
			// The checks run in the order engine, C unit, weapon, chassis, and the first match
			// picks the texture path. If none matches, the icon keeps its existing texture.
			GameObject parts_image_obj = menu_object[(int)eOBJECT_ID.PARTS_AF].FindObject( "icon_list03_parts00" );
			if( gd_parts.IsST_ENGINE() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetEnginePath( item_data.no ) ) );
			} else if( gd_parts.IsST_CUNIT() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetCUnitPath( item_data.no ) ) );
			} else if( gd_parts.IsST_HEIKI() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetPartsPath( item_data.no ) ) );
			} else if( gd_parts.IsST_SYASI() ) {
				UT.SetTexture( parts_image_obj, CUiManager.create_texture( UT.GetSyasiPath( item_data.no ) ) );
			}

			// The part name is written to a text child of the selected-part display.
			Text parts_name = Text.Find( menu_object[(int)eOBJECT_ID.PARTS_AF], "list03_soubihenkouparts" );
			parts_name.SetText( gd_parts.Name() );

			GameObject parts_kind_obj = menu_object[(int)eOBJECT_ID.PARTS_AF].FindObject( "btn_list_main" );
			GameObject2 parts_kind_obj2 = new GameObject2( parts_kind_obj );
			// Rarity picks the V coordinate of the button background, so RareLevel 3 gives UV (0,
			// 3).
			parts_kind_obj2.SetUV( 0.0f, gd_parts.RareLevel );
		}
	}

	//---------------------------------------------
	// 素材オブジェクトをセットする
	//---------------------------------------------
	private void set_parts_obj() {
		// Without a material list the slots and the count are left as they are.
		if( m_material_id == null ) {
			return;
		}

		// 初期化
		m_parts_num = 0;

		// 素材オブジェクトに値をセット
		for( int i = 0, j = m_material_id.Length; i < j; i ++ ) {
			// Each call adds one to m_parts_num for every filled slot, so after the loop the field
			// holds the filled count. For example, ids {12, -1, 30} give 2. At most five entries
			// are supported, because index selects one of five slots.
			set_parts_obj_core( i, m_material_id[ i ] );
		}

		// 素材数をセット
		set_material_num( m_parts_num );
	}

	//---------------------------------------------
	// 素材オブジェクトをセットする (コア部分)
	//---------------------------------------------
	private void set_parts_obj_core( int index, int parts_id ) {
		// An empty slot hides the icon, sets the background and frame to UV cell (5, 0), and shows
		// the remove button in its (0, 0) state.
		if( parts_id < 0 ) {
			menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetVisible( false );
			menu_object[(int)eOBJECT_ID.PARTS_BG_01 + index].SetUV( 5, 0 );
			menu_object[(int)eOBJECT_ID.PARTS_FL_01 + index].SetUV( 5, 0 );
			menu_object[(int)eOBJECT_ID.BTN_OFF_01 + index].SetUV( 0, 0 );
		} else {
			// Only the first element, the part itself, is used here.
			_ST_ITEM[] item_data = UserWork.GetPartsWithChild( parts_id );

			GDCItemData gd_parts = new GDCItemData( ( int ) item_data[ 0 ].no );

			if( gd_parts.IsST_SYASI() ) {
				menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetTexture( CUiManager.create_texture( UT.GetSyasiPath( item_data[0].no ) ) );
			} else if( gd_parts.IsST_CUNIT() ) {
				menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetTexture( CUiManager.create_texture( UT.GetCUnitPath( item_data[0].no ) ) );
			} else if( gd_parts.IsST_ENGINE() ) {
				menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetTexture( CUiManager.create_texture( UT.GetEnginePath( item_data[0].no ) ) );
			} else {
				menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetTexture( CUiManager.create_texture( UT.GetPartsPath( item_data[0].no ) ) );
			}

			menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetVisible( true );
			// For a filled slot the rarity selects the column of the background and frame, so
			// RareLevel 2 gives (2, 0).
			menu_object[(int)eOBJECT_ID.PARTS_BG_01 + index].SetUV( gd_parts.RareLevel, 0 );
			menu_object[(int)eOBJECT_ID.PARTS_FL_01 + index].SetUV( gd_parts.RareLevel, 0 );
			// A filled slot shows the remove button in its (0, 1) state, while an empty slot uses
			// (0, 0).
			menu_object[(int)eOBJECT_ID.BTN_OFF_01 + index].SetUV( 0, 1 );

			// Any single filled slot is enough to make remove-all usable.
			set_enable_all_off( true );

			m_parts_num ++;
		}
	}

	//---------------------------------------------
	// 各素材を外した時の処理
	//---------------------------------------------
	public void off_parts( int index ) {
		// index must be 0 to 4. The slot is reset to the same empty appearance that
		// set_parts_obj_core uses for a negative id.
		menu_object[(int)eOBJECT_ID.PARTS_ICON_01 + index].SetVisible( false );
		menu_object[(int)eOBJECT_ID.PARTS_BG_01 + index].SetUV( 5, 0 );
		menu_object[(int)eOBJECT_ID.PARTS_FL_01 + index].SetUV( 5, 0 );
		menu_object[(int)eOBJECT_ID.BTN_OFF_01 + index].SetUV( 0, 0 );

		// The count is decremented on every call, whether or not the slot was filled.
		set_material_num( -- m_parts_num );
	}

	//---------------------------------------------
	// 全ての素材を外した時の処理
	//---------------------------------------------
	public void all_off_parts() {
		// Five calls to off_parts each decrement the count, so a count of 2 drops to -3. The
		// set_material_num(0) call after the loop brings it back to 0.
		for( int i = 0; i < 5; i ++ ) {
			off_parts( i );
		}

		// Once every slot is cleared, the remove-all button is disabled and the displayed count
		// reads 0.
		set_enable_all_off( false );
		set_material_num( 0 );
	}

	//---------------------------------------------
	// 選択した素材のオブジェクトの操作を有効化/無効化にする処理
	//---------------------------------------------
	public void set_enable_material( bool onoff ) {
		// Lists all 17 material-related controls: five slot icons, five slot buttons, five remove
		// buttons, add-all and remove-all.
		int[] material_obj_list = new int[]{
			(int)eOBJECT_ID.PARTS_NUMBER01,	// 素材A
			(int)eOBJECT_ID.PARTS_NUMBER02,	// 素材B
			(int)eOBJECT_ID.PARTS_NUMBER03,	// 素材C
			(int)eOBJECT_ID.PARTS_NUMBER04,	// 素材D
			(int)eOBJECT_ID.PARTS_NUMBER05,	// 素材E
			(int)eOBJECT_ID.BTN_PARTS_01,	// ボタン01
			(int)eOBJECT_ID.BTN_PARTS_02,	// ボタン02
			(int)eOBJECT_ID.BTN_PARTS_03,	// ボタン03
			(int)eOBJECT_ID.BTN_PARTS_04,	// ボタン04
			(int)eOBJECT_ID.BTN_PARTS_05,	// ボタン05
			(int)eOBJECT_ID.BTN_OFF_01,		// ボタン01(削除)
			(int)eOBJECT_ID.BTN_OFF_02,		// ボタン02(削除)
			(int)eOBJECT_ID.BTN_OFF_03,		// ボタン03(削除)
			(int)eOBJECT_ID.BTN_OFF_04,		// ボタン04(削除)
			(int)eOBJECT_ID.BTN_OFF_05,		// ボタン05(削除)
			(int)eOBJECT_ID.BTN_ALL_ADD,	// ボタン(まとめて追加)
			(int)eOBJECT_ID.BTN_ALL_OFF,	// ボタン(すべて外す)
		};

		// Disabling tints each control to half grey and blocks touch.
		if( onoff == false ) {
			for( int j = 0, k = material_obj_list.Length; j < k; j ++ ) {
				menu_object[ material_obj_list[ j ] ].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
				menu_object[ material_obj_list[ j ] ].SetTouchEnabled( false );
			}
		}

		// Enabling restores full white and touch, and that also includes remove-all whether or not
		// any slot is filled.
		if( onoff == true ) {
			for( int j = 0, k = material_obj_list.Length; j < k; j ++ ) {
				menu_object[ material_obj_list[ j ] ].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
				menu_object[ material_obj_list[ j ] ].SetTouchEnabled( true );
			}
		}
	}

	//---------------------------------------------
	// 素材外しボタンの操作を有効化/無効化にする処理
	//---------------------------------------------
	public void set_enable_all_off( bool flag ) {
		// Only the remove-all button is affected, and it uses the same grey and white tints as
		// set_enable_material.
		if( flag == false ) {
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( false );
		}

		if( flag == true ) {
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled( true );
		}
	}

	//---------------------------------------------
	//テクスチャをファイします。
	//---------------------------------------------
	void set_file_tex() {
		//パーツIDがあるなら
		if( 0 < m_parts_id ) {
			// The base-part texture is loaded only for ids above zero, so an id of 0 or below
			// leaves the path null.
			_ST_ITEM[] item_data = UserWork.GetPartsWithChild( m_parts_id );
			GDCItemData gd_parts = new GDCItemData( ( int ) item_data[ 0 ].no );

			if( gd_parts.IsST_SYASI() ) {
				m_tex_parts_id_path = UT.GetSyasiPath( item_data[ 0 ].no );
			} else if( gd_parts.IsST_CUNIT() ) {
				m_tex_parts_id_path = UT.GetCUnitPath( item_data[ 0 ].no );
			} else if( gd_parts.IsST_ENGINE() ) {
				m_tex_parts_id_path = UT.GetEnginePath( item_data[ 0 ].no );
			} else {
				m_tex_parts_id_path = UT.GetPartsPath( item_data[ 0 ].no );
			}

			// This loads the same path that set_parts_btn later passes to create_texture.
			CUiManager.load_file_tex( m_tex_parts_id_path );
		} else {
			// A null path tells release_file_tex to skip the base-part texture.
			m_tex_parts_id_path = null;
		}

		//子パーツがあるなら
		if( m_material_id != null ) {
			m_tex_child_parts_id_path = new string[ m_material_id.Length ];

			for( int i = 0, j = m_material_id.Length; i < j; i++ ) {
				// Entries of 0 or below, including the -1 empty marker, load nothing and keep a
				// null path.
				if( m_material_id[ i ] <= 0 ) {
					m_tex_child_parts_id_path[ i ] = null;
				} else {
					_ST_ITEM[] item_data = UserWork.GetPartsWithChild( m_material_id[ i ] );
					GDCItemData gd_parts = new GDCItemData( ( int ) item_data[ 0 ].no );

					if( gd_parts.IsST_SYASI() ) {
						m_tex_child_parts_id_path[ i ] = UT.GetSyasiPath( item_data[ 0 ].no );
					} else if( gd_parts.IsST_CUNIT() ) {
						m_tex_child_parts_id_path[ i ] = UT.GetCUnitPath( item_data[ 0 ].no );
					} else if( gd_parts.IsST_ENGINE() ) {
						m_tex_child_parts_id_path[ i ] = UT.GetEnginePath( item_data[ 0 ].no );
					} else {
						m_tex_child_parts_id_path[ i ] = UT.GetPartsPath( item_data[ 0 ].no );
					}

					// Each loaded path is kept at its slot index so release_file_tex can release
					// it.
					CUiManager.load_file_tex( m_tex_child_parts_id_path[ i ] );
				}
			}
		}
	}

	//---------------------------------------------
	//テクスチャをリリースします。
	//---------------------------------------------
	void release_file_tex() {
		//アタッチされているパーツがあるなら
		if( m_tex_parts_id_path != null ) {
			// Only paths that set_file_tex actually loaded are released.
			CUiManager.release_file_tex( m_tex_parts_id_path );
		}

		//アタッチされているパーツがあるなら
		if( m_tex_child_parts_id_path != null ) {
			foreach( string path in m_tex_child_parts_id_path ) {
				// Null entries belong to materials whose texture was never loaded.
				if( path == null ) {
					continue;
				}

				CUiManager.release_file_tex( path );
			}
		}
	}

	//---------------------------------------------
	// 素材数をセットする
	//---------------------------------------------
	public void set_material_num( int parts_num ) {
		// 素材数
		m_parts_num = parts_num;

		// The count is stored even before create, and the text is written only once the prefab
		// exists.
		if( menu_prefab == null ) {
			return;
		}

		// 素材数を表示
		m_text[ (int)eTEXT_ID.TEXT_MATERIAL_NUM ].SetText( m_parts_num );
	}
	// ゲリラのアイコンを表示
	public void set_guerrilla_icon() {
		// Before create, or after the prefab is gone, the call does nothing. update calls this
		// every frame, so the object is looked up by name each time.
		if( menu_prefab != null ) {
			//ゲリラオブジェクト
			GameObject2	guerrilla = new GameObject2( menu_prefab.FindObject( "guerrilla" ) );
			// The icon reflects these two event types only.
			GUERRILLA_TYPE[]	guerrilla_LIST	= {
				GUERRILLA_TYPE.TANK_DAISEIKOU, 
				GUERRILLA_TYPE.TANK_SYNTHESIZE_COST
			};
			CUiGuerrillaManager.set_texture( 
				0,
				guerrilla,
				guerrilla_LIST,
				-1
			);
		}
	}
}
