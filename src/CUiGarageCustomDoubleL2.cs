/// <summary>
/// Holds three panels for the double-modification run screen. CUiGarageCustomDoubleL2 shows a
/// tank's name and its number counted from one. CUiGarageCustomDoubleLCU and
/// CUiGarageCustomDoubleLEn each lay out one owned chassis part from the same asset, with the same
/// fields and rules. Each panel stores its input through a setter (tank number or part serial) and
/// applies it in create; the part panels apply theirs again in start_in_after, so setting the input
/// before either call is enough. In the part panels a zero skill level shows as a dash, and the
/// special-modification flags and the skill ID decide which extra labels stay visible.
/// </summary>
public class CUiGarageCustomDoubleL2 : CUiPrefab
{
	//	現在のタンク
	int			m_tank_number;
	//	改造後のステータス
	private Text[]	ms_text = new Text[(int)eTEXT_ID.MAX];
	private TextureNum[]	mp_num = new TextureNum[(int)eNUM_ID.MAX];		//	数値系管理


	/****************************************************************
	 *	各パーツＩＤ設定
	 ****************************************************************/
	private enum eNUM_ID
	{
		NUM_KURUMA = 0,	// ベース車両名
		MAX,
	}
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	}
	private enum eTEXT_ID
	{
		TEXT_KURUMA = 0,// ベース車両名
		MAX,
	}

	public CUiGarageCustomDoubleL2()
	{
	}

	/// <summary>
	/// m_tank_number becomes -1 here, which create treats as no tank chosen.
	/// </summary>
	public override void initialize()
	{
		//	この時点では未設定…
		m_tank_number = -1;

		//	管理に追加
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		//	読み込み予約
		CUiManager.load_file( "kuruma_kaizou_double_run_L", "textmesh" );
		return ;
	}
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_double_run_L" );

		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "win_engine_L" ) );

		//	ベース状況
		mp_num[0] = TextureNum.Find( menu_prefab, "kurumaname_num" );
		// Shows 4 until a tank is set; replaced below when m_tank_number is 0 or more.
		mp_num[0].SetNum( 4 );
		ms_text[(int)eTEXT_ID.TEXT_KURUMA] = Text.Find( menu_prefab, "kuruma_kurumaname" );

		//	タンクの情報を更新
		if( m_tank_number >= 0 ) {
			// The tank is built from the stored number each time create runs, so the name follows
			// the last set_tank_number call made before it.
			valnetor.GDTank a_tank = new valnetor.GDTank( m_tank_number );
			ms_text[ (int)eTEXT_ID.TEXT_KURUMA ].SetText( a_tank.Name );// タンク名を表示
			// The displayed number counts from one: tank 0 shows 1, and tank 3 shows 4.
			mp_num[0].SetNum( m_tank_number+1);
		}
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_double_run_L" );
		menu_prefab.Delete();

		return ;
	}

	public override void update()
	{
		//	気にせず描画は
		return ;
	}

	// タンク番号の設定
	public void set_tank_number( int a_number )
	{
		// Only stored. create reads it, so a change made after create shows only when the panel is
		// created again.
		m_tank_number = a_number;
	}

}


/********************************************************************
 *	選択したパーツの詳細を表示するUIです
 *******************************************************************/

public class CUiGarageCustomDoubleLCU : CUiPrefab
{
	/****************************************************************
	 *	各パーツＩＤ設定
	 ****************************************************************/
	private enum eNUM_ID
	{
		NUM_SKILL_LV = 0,	// スキルレベル
		MAX,
	}
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		GAUGE1,//ゲージ
		GAUGE2,//ゲージ
		GAUGE3,//ゲージ
		BTN_TOKUSEI,//特性のボタン
		TOKUSEI_LV,//武器特性レベルの文字
		BTN_TOKUSY,//生産時特性
		MAX,
	}
	private enum eTEXT_ID
	{
		TEXT_NAME = 0,			// パーツ名
		TEXT_RARITY,			// レア
		TEXT_CURRENT_LV,		// 現在レベル
		TEXT_MAX_LV,			// 最大レベル
		TEXT_STAR_KIGOU,		// スターの記号
		TEXT_STAR,				// スターの数値
		TEXT_SP_KIHON,			// 基本SP
		TEXT_DEFENCE,			// 守備力
		TEXT_LV_TOKUSEI,		// 特性
		TEXT_ANA_NO_KAZU,		// 穴の数
		TEXT_WEIGHT,			// 重さ
		TEXT_SP_KAIZOU,			// SP改造値
		TEXT_DEF_KAIZOU,		// 守備力改造値
		TEXT_TOKU_KAIZOU,		// 特性改造値
		TEXT_SKILL,				// スキル名
		TEXT_TOKUSYU,			// 特殊の場合の名前
		MAX,
	}

	/// <summary>
	/// initialize does not set this, so it holds the C# default of 0 until set_parts_serial runs,
	/// and the &gt;= 0 checks in create and start_in_after pass with that value.
	/// </summary>
	int		m_parts_serial;	//	パーツのシリアル番号
	//	改造後のステータス
	private Text[] ms_text = new Text[(int)eTEXT_ID.MAX];
	private TextureNum[]	mp_num = new TextureNum[(int)eNUM_ID.MAX];		//	数値系管理

	public CUiGarageCustomDoubleLCU()
	{
	}

	/// <summary>
	/// Unlike L2 and the result dialog, this leaves m_parts_serial untouched, so a serial set
	/// earlier is kept.
	/// </summary>
	public override void initialize()
	{
		//	管理に追加
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		//	読み込み予約
		CUiManager.load_file( "kuruma_kaizou_genkai_run_L_chassis", "textmesh" );
		return ;
	}
	public override void create()
	{
		// Uses the same asset name as CUiGarageCustomDoubleLEn; load and release_after each work
		// with that one name.
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_genkai_run_L_chassis" );
		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		// All lookups here run directly under menu_prefab, with the chassis object as the frame.
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[]{
			new FindList( (int)eOBJECT_ID.WINDOW,	"chassis" ),
			new FindList( (int)eOBJECT_ID.GAUGE1,	"kaizouber_engine_dialog01" ),
			new FindList( (int)eOBJECT_ID.GAUGE2,	"kaizouber_engine_dialog02" ),
			new FindList( (int)eOBJECT_ID.GAUGE3,	"kaizouber_engine_dialog03" ),
			new FindList( (int)eOBJECT_ID.BTN_TOKUSEI,	"btn_kuruma_kaizou_c-unitkaizou_skill01" ),
			new FindList( (int)eOBJECT_ID.TOKUSEI_LV,	"text_skilllevel_right01" ),
			new FindList( (int)eOBJECT_ID.BTN_TOKUSY,	"btn_kuruma_kaizou_c-unitkaizou_skill02" )
		});
		//	パーツ情報
		 
		visible_object = new GameObject2[2];
		// set_status scales visible_object[1] to 0 or 1 according to the special-modification
		// flags; its UV is set only here.
		visible_object[0] = menu_object[(int)eOBJECT_ID.TOKUSEI_LV];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus02"));
		visible_object[1].SetUV( 0.0f, 1.0f );
		mp_num[0] = TextureNum.Find( menu_prefab, "kuruma_skillLv01" );
		FindList.Text( menu_prefab, ref ms_text, 
		new FindList[]{
			new FindList( (int)eTEXT_ID.TEXT_NAME,			"kuruma_partsname" ),
			new FindList( (int)eTEXT_ID.TEXT_RARITY,		"kuruma_rarity" ),
			new FindList( (int)eTEXT_ID.TEXT_CURRENT_LV,	"kuruma_kaizoulv_bunshi" ),
			new FindList( (int)eTEXT_ID.TEXT_MAX_LV,		"kuruma_kaizoulv_bunbo" ) ,
			new FindList( (int)eTEXT_ID.TEXT_STAR,			"kuruma_star_num" ) ,
			new FindList( (int)eTEXT_ID.TEXT_STAR_KIGOU,	"kuruma_star" ),
			new FindList( (int)eTEXT_ID.TEXT_SP_KIHON,		"kuruma_kihonSP_num"),			// 基本SP
			new FindList( (int)eTEXT_ID.TEXT_DEFENCE,		"kuruma_syubi_num"),			// 守備力
			new FindList( (int)eTEXT_ID.TEXT_LV_TOKUSEI,	"kuruma_tokuseilv_num"),		// 特性
			new FindList( (int)eTEXT_ID.TEXT_ANA_NO_KAZU,	"kuruma_ana_num"),				// 穴の数
			new FindList( (int)eTEXT_ID.TEXT_WEIGHT,		"kuruma_omosa_num"),			// 重さ
			new FindList( (int)eTEXT_ID.TEXT_SP_KAIZOU,		"kuruma_kaizou01_num"),			// SP改造値
			new FindList( (int)eTEXT_ID.TEXT_DEF_KAIZOU,	"kuruma_kaizou02_num"),			// 守備力改造値
			new FindList( (int)eTEXT_ID.TEXT_TOKU_KAIZOU,	"kuruma_kaizou03_num"),			// 特性改造値
			new FindList( (int)eTEXT_ID.TEXT_SKILL,			"kuruma_skillname01") ,			// スキル名
			new FindList( (int)eTEXT_ID.TEXT_TOKUSYU,		"kuruma_rev_skillname02") 		// 特殊の場合の名前
		});
		
		// Each skill button's inner label is shrunk to zero width once at creation; set_status
		// never restores it.
		new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].FindObject( "T_btn_kaizou_c-unit_skill_01" ) ).SetSclX( 0.0f );
		new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].FindObject( "T_btn_kaizou_c-unit_skill_02" ) ).SetSclX( 0.0f );
		// Runs whenever the stored serial is 0 or more, so the panel shows a part at creation and
		// again at each start_in_after.
		if( m_parts_serial >= 0) {		//最初に設定してあったけど、デストロイのタイミングで飛んでいた…
			set_status( m_parts_serial );
		}
	}

	public override void start_in_before()
	{
		// Stops the skill-level animation before the panel starts to show, before start_in_after
		// may change its UV.
		menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].StopAnim( false );
	}
	public override void start_in_after()	{
		if( m_parts_serial >= 0) {
			set_status( m_parts_serial );
		}
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_genkai_run_L_chassis" );
		//ここでリストの解放
		menu_prefab.Delete();
		return ;
	}

	public override void update()
	{
		//	気にせず描画は
		return ;
	}

	public void set_parts_serial( int a_serial )
	{
		// シリアルの設定
		m_parts_serial = a_serial;
	}


	// アイテムを表示する
	public void set_status( int a_serial )
	{
		// ステータス設定
		_ST_ITEM	a_item = UserWork.GetParts( a_serial );	// パーツ情報
		GDCItemData a_data = new GDCItemData( a_item.no );					// パーツデータ
		ms_text[ (int)eTEXT_ID.TEXT_NAME ].SetText( a_data.Name() );				// パーツ名
		ms_text[ (int)eTEXT_ID.TEXT_RARITY ].SetText( a_data.RareName() );			// レア
		// The level comes from kaizo_lv and the maximum from the chassis master data's Kaizo_max,
		// not from the para1 sum.
		ms_text[ (int)eTEXT_ID.TEXT_CURRENT_LV ].SetText( (int)a_item.kaizo_lv );		// 現在レベル
		ms_text[ (int)eTEXT_ID.TEXT_MAX_LV ].SetText( (int)a_data.GetST_SYASI().Kaizo_max );		// 最大レベル

		if( a_item.super != 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( "★" );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( (int)a_item.super );			// スーパーレアリティ
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( string.Empty );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( string.Empty );					// スーパーレアなし
		}
		ms_text[ (int)eTEXT_ID.TEXT_SP_KIHON ].SetText(   (int)a_item.CalcMaxSP() );	// 改造後の基本SP				// 基本SP
		ms_text[ (int)eTEXT_ID.TEXT_DEFENCE ].SetText( (int)a_item.Syubi);				// 守備力
		// A level of 0 prints a dash instead of the number; the skill gauge text below follows the
		// same rule.
		if( a_item.TokuiLv == 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_LV_TOKUSEI ].SetText( "-" );					// 特性レベルは0
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_LV_TOKUSEI ].SetText( a_item.TokuiLv );					// 特性
		}
		ms_text[ (int)eTEXT_ID.TEXT_ANA_NO_KAZU ].SetText(  (int)a_item.para3[0] );		// 穴の数
		ms_text[ (int)eTEXT_ID.TEXT_WEIGHT ].SetText( ( a_data.GetWeight() / 100.0f ).ToString( "f" ) + "t" );				// 重さ
		// para1[i] selects the CUSTOMIZE_GAUGE row, and para2[i] is divided by its exp, times 100,
		// truncated: 45 over 60 gives 75.
		int gauge_per1 =  (int)( (float)a_item.para2[0] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[0] ].exp * 100 );
		int gauge_per2 =  (int)( (float)a_item.para2[1] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[1] ].exp * 100 );
		int gauge_per3 =  (int)( (float)a_item.para2[2] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[2] ].exp * 100 );
		
		ms_text[ (int)eTEXT_ID.TEXT_SP_KAIZOU ].SetText( gauge_per1 );				// SP改造値
		ms_text[ (int)eTEXT_ID.TEXT_DEF_KAIZOU ].SetText( gauge_per2 );				// 守備力改造値
		// Only the text turns into a dash at level 0; GAUGE3 below is still scaled by gauge_per3.
		if( a_item.TokuiLv == 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_TOKU_KAIZOU ].SetText( "-" );					// 特性レベルは0
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_TOKU_KAIZOU ].SetText( gauge_per3 );			// 特性改造値
		}

		//ゲージの数値を変更する
		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX( gauge_per1* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX( gauge_per2* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX( gauge_per3* 0.01f );
		
		ms_text[ (int)eTEXT_ID.TEXT_SKILL ].SetText( a_data.GetST_SYASI().TokuiInfo.name );			// スキル名
		// Starts from the shown state; the else branch further down hides the button and label
		// when neither flag is set.
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetUV(0.0f, 3.0f );
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetSclX(1.0f);
		visible_object[1].SetSclX(1.0f);
		
		// EngineFlag wins when both flags are nonzero.
		if( a_item.EngineFlag != 0 ) ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText("ダブルエンジン");
		else if( a_item.CUnitFlag != 0 ) ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText("ダブルCユニット");
		else 
		{
			ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText( string.Empty );		// 特殊の場合の名前
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetSclX(0.0f);
			visible_object[1].SetSclX(0.0f);
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetUV(0.0f, 5.0f );
		}

		////	特性を持った車かどうか
		if( a_data.GetST_SYASI().TokuiID != 0 ) {
			// Replaces the skill name written from TokuiInfo above with the name for this TokuiID;
			// the else branch clears it.
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].SetUV( 0.0f, 0.0f );
			ms_text[ (int)eTEXT_ID.TEXT_SKILL	].SetText( DATA.GetTokuiName( a_data.GetST_SYASI().TokuiID ) );
			menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetVisible( true,false );			// 改造x

			// At level 0 or 10 the numeric level is hidden and TOKUSEI_LV gets UV (0, 1). Any
			// other level is shown with SetNum and UV (0, 0).
			if( ( a_item.TokuiLv == 0 ) || (a_item.TokuiLv == 10) ) {		// [調整中しない]
				mp_num[0].SetVisible( false );						//特性レベルはボタンで%表示なのでスキルレベル自体は消しておく
				menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetUV( 0.0f, 1.0f );
			}else {
				mp_num[0].m_obj.SetVisible( true,false );			// SKILL_LV
				menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetUV( 0.0f, 0.0f );
				mp_num[0].SetNum( a_item.TokuiLv );
			}
		}else {
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].SetUV( 0.0f, 4.0f );
			ms_text[ (int)eTEXT_ID.TEXT_SKILL ].SetText( string.Empty );			// 特性無し
			mp_num[0].SetVisible( false );		// SKILL_LV
			menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetVisible( false,false );
		}

		return ;
	}


}
/********************************************************************
 *	選択したパーツの詳細を表示するUIです
 *******************************************************************/

public class CUiGarageCustomDoubleLEn : CUiPrefab
{
	/****************************************************************
	 *	各パーツＩＤ設定
	 ****************************************************************/
	private enum eNUM_ID
	{
		NUM_SKILL_LV = 0,	// スキルレベル
		MAX,
	}
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		GAUGE1,//ゲージ
		GAUGE2,//ゲージ
		GAUGE3,//ゲージ
		BTN_TOKUSEI,//特性のボタン
		TOKUSEI_LV,//武器特性レベルの文字
		BTN_TOKUSY,//生産時特性
		MAX,
	}
	private enum eTEXT_ID
	{
		TEXT_NAME = 0,			// パーツ名
		TEXT_RARITY,			// レア
		TEXT_CURRENT_LV,		// 現在レベル
		TEXT_MAX_LV,			// 最大レベル
		TEXT_STAR_KIGOU,		// スターの記号
		TEXT_STAR,				// スターの数値
		TEXT_SP_KIHON,			// 基本SP
		TEXT_DEFENCE,			// 守備力
		TEXT_LV_TOKUSEI,		// 特性
		TEXT_ANA_NO_KAZU,		// 穴の数
		TEXT_WEIGHT,			// 重さ
		TEXT_SP_KAIZOU,			// SP改造値
		TEXT_DEF_KAIZOU,		// 守備力改造値
		TEXT_TOKU_KAIZOU,		// 特性改造値
		TEXT_SKILL,				// スキル名
		TEXT_TOKUSYU,			// 特殊の場合の名前
		MAX,
	}

	/// <summary>
	/// As in the part panel above, initialize does not set the serial, so it starts at the C#
	/// default of 0.
	/// </summary>
	int		m_parts_serial;	//	パーツのシリアル番号
	//	改造後のステータス
	private Text[] ms_text = new Text[(int)eTEXT_ID.MAX];
	private TextureNum[]	mp_num = new TextureNum[(int)eNUM_ID.MAX];		//	数値系管理


	public CUiGarageCustomDoubleLEn()
	{
	}

	public override void initialize()
	{
		//	管理に追加
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		//	読み込み予約
		CUiManager.load_file( "kuruma_kaizou_genkai_run_L_chassis", "textmesh" );
		return ;
	}
	/// <summary>
	/// Builds the same layout from the same asset as CUiGarageCustomDoubleLCU.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_genkai_run_L_chassis" );
		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[]{
			new FindList( (int)eOBJECT_ID.WINDOW,	"chassis" ),
			new FindList( (int)eOBJECT_ID.GAUGE1,	"kaizouber_engine_dialog01" ),
			new FindList( (int)eOBJECT_ID.GAUGE2,	"kaizouber_engine_dialog02" ),
			new FindList( (int)eOBJECT_ID.GAUGE3,	"kaizouber_engine_dialog03" ),
			new FindList( (int)eOBJECT_ID.BTN_TOKUSEI,	"btn_kuruma_kaizou_c-unitkaizou_skill01" ),
			new FindList( (int)eOBJECT_ID.TOKUSEI_LV,	"text_skilllevel_right01" ),
			new FindList( (int)eOBJECT_ID.BTN_TOKUSY,	"btn_kuruma_kaizou_c-unitkaizou_skill02" )
		});
		//	パーツ情報
		 
		visible_object = new GameObject2[2];
		visible_object[0] = menu_object[(int)eOBJECT_ID.TOKUSEI_LV];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus02"));
		visible_object[1].SetUV( 0.0f, 1.0f );
		mp_num[0] = TextureNum.Find( menu_prefab, "kuruma_skillLv01" );
		FindList.Text( menu_prefab, ref ms_text, 
		new FindList[]{
			new FindList( (int)eTEXT_ID.TEXT_NAME,			"kuruma_partsname" ),
			new FindList( (int)eTEXT_ID.TEXT_RARITY,		"kuruma_rarity" ),
			new FindList( (int)eTEXT_ID.TEXT_CURRENT_LV,	"kuruma_kaizoulv_bunshi" ),
			new FindList( (int)eTEXT_ID.TEXT_MAX_LV,		"kuruma_kaizoulv_bunbo" ) ,
			new FindList( (int)eTEXT_ID.TEXT_STAR,			"kuruma_star_num" ) ,
			new FindList( (int)eTEXT_ID.TEXT_STAR_KIGOU,	"kuruma_star" ),
			new FindList( (int)eTEXT_ID.TEXT_SP_KIHON,		"kuruma_kihonSP_num"),			// 基本SP
			new FindList( (int)eTEXT_ID.TEXT_DEFENCE,		"kuruma_syubi_num"),			// 守備力
			new FindList( (int)eTEXT_ID.TEXT_LV_TOKUSEI,	"kuruma_tokuseilv_num"),		// 特性
			new FindList( (int)eTEXT_ID.TEXT_ANA_NO_KAZU,	"kuruma_ana_num"),				// 穴の数
			new FindList( (int)eTEXT_ID.TEXT_WEIGHT,		"kuruma_omosa_num"),			// 重さ
			new FindList( (int)eTEXT_ID.TEXT_SP_KAIZOU,		"kuruma_kaizou01_num"),			// SP改造値
			new FindList( (int)eTEXT_ID.TEXT_DEF_KAIZOU,	"kuruma_kaizou02_num"),			// 守備力改造値
			new FindList( (int)eTEXT_ID.TEXT_TOKU_KAIZOU,	"kuruma_kaizou03_num"),			// 特性改造値
			new FindList( (int)eTEXT_ID.TEXT_SKILL,			"kuruma_skillname01") ,			// スキル名
			new FindList( (int)eTEXT_ID.TEXT_TOKUSYU,		"kuruma_rev_skillname02") 		// 特殊の場合の名前
		});
		
		// Each skill button's inner label is scaled to zero width here and left that way.
		new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].FindObject( "T_btn_kaizou_c-unit_skill_01" ) ).SetSclX( 0.0f );
		new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].FindObject( "T_btn_kaizou_c-unit_skill_02" ) ).SetSclX( 0.0f );
		// With the default serial of 0, this check passes even before set_parts_serial is called.
		if( m_parts_serial >= 0) {		//最初に設定してあったけど、デストロイのタイミングで飛んでいた…
			set_status( m_parts_serial );
		}
	}

	public override void start_in_before()
	{
		menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].StopAnim( false );
	}
	/// <summary>
	/// Refreshes from the stored serial each time the panel starts to show.
	/// </summary>
	public override void start_in_after()	{
		if( m_parts_serial >= 0) {
			set_status( m_parts_serial );
		}
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_genkai_run_L_chassis" );
		//ここでリストの解放
		menu_prefab.Delete();
		return ;
	}

	public override void update()
	{
		//	気にせず描画は
		return ;
	}

	public void set_parts_serial( int a_serial )
	{
		// シリアルの設定
		m_parts_serial = a_serial;
	}


	// アイテムを表示する
	public void set_status( int a_serial )
	{
		// ステータス設定
		_ST_ITEM	a_item = UserWork.GetParts( a_serial );	// パーツ情報
		GDCItemData a_data = new GDCItemData( a_item.no );					// パーツデータ

		
		// ここから各ステータスの値を付与する
		ms_text[ (int)eTEXT_ID.TEXT_NAME ].SetText( a_data.Name() );				// パーツ名
		ms_text[ (int)eTEXT_ID.TEXT_RARITY ].SetText( a_data.RareName() );			// レア
		// Level and maximum come from kaizo_lv and the chassis master data's Kaizo_max.
		ms_text[ (int)eTEXT_ID.TEXT_CURRENT_LV ].SetText( (int)a_item.kaizo_lv );		// 現在レベル
		ms_text[ (int)eTEXT_ID.TEXT_MAX_LV ].SetText( (int)a_data.GetST_SYASI().Kaizo_max );		// 最大レベル

		if( a_item.super != 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( "★" );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( (int)a_item.super );			// スーパーレアリティ
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( string.Empty );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( string.Empty );					// スーパーレアなし
		}
		ms_text[ (int)eTEXT_ID.TEXT_SP_KIHON ].SetText(   (int)a_item.CalcMaxSP() );	// 改造後の基本SP				// 基本SP
		ms_text[ (int)eTEXT_ID.TEXT_DEFENCE ].SetText( (int)a_item.Syubi);				// 守備力
		// Zero prints a dash; the skill gauge text below follows the same rule.
		if( a_item.TokuiLv == 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_LV_TOKUSEI ].SetText( "-" );					// 特性レベルは0
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_LV_TOKUSEI ].SetText( a_item.TokuiLv );					// 特性
		}
		ms_text[ (int)eTEXT_ID.TEXT_ANA_NO_KAZU ].SetText(  (int)a_item.para3[0] );		// 穴の数
		ms_text[ (int)eTEXT_ID.TEXT_WEIGHT ].SetText( ( a_data.GetWeight() / 100.0f ).ToString( "f" ) + "t" );				// 重さ
		int gauge_per1 =  (int)( (float)a_item.para2[0] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[0] ].exp * 100 );
		int gauge_per2 =  (int)( (float)a_item.para2[1] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[1] ].exp * 100 );
		// Worked case: para2[2] of 10 over an exp of 40 gives 25, shown as 25 and scaled to 0.25.
		int gauge_per3 =  (int)( (float)a_item.para2[2] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[2] ].exp * 100 );
		
		ms_text[ (int)eTEXT_ID.TEXT_SP_KAIZOU ].SetText( gauge_per1 );				// SP改造値
		ms_text[ (int)eTEXT_ID.TEXT_DEF_KAIZOU ].SetText( gauge_per2 );				// 守備力改造値
		if( a_item.TokuiLv == 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_TOKU_KAIZOU ].SetText( "-" );					// 特性レベルは0
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_TOKU_KAIZOU ].SetText( gauge_per3 );			// 特性改造値
		}

		//ゲージの数値を変更する
		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX( gauge_per1* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX( gauge_per2* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX( gauge_per3* 0.01f );
		
		ms_text[ (int)eTEXT_ID.TEXT_SKILL ].SetText( a_data.GetST_SYASI().TokuiInfo.name );			// スキル名
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetUV(0.0f, 3.0f );
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetSclX(1.0f);
		visible_object[1].SetSclX(1.0f);
		
		// When both flags are nonzero, only the engine label is shown.
		if( a_item.EngineFlag != 0 ) ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText("ダブルエンジン");
		else if( a_item.CUnitFlag != 0 ) ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText("ダブルCユニット");
		else 
		{
			ms_text[ (int)eTEXT_ID.TEXT_TOKUSYU ].SetText( string.Empty );		// 特殊の場合の名前
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetSclX(0.0f);
			visible_object[1].SetSclX(0.0f);
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetUV(0.0f, 5.0f );
		}

		////	特性を持った車かどうか
		if( a_data.GetST_SYASI().TokuiID != 0 ) {
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].SetUV( 0.0f, 0.0f );
			ms_text[ (int)eTEXT_ID.TEXT_SKILL	].SetText( DATA.GetTokuiName( a_data.GetST_SYASI().TokuiID ) );
			menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetVisible( true,false );			// 改造x

			// Levels 0 and 10 hide the numeric level; any other level is shown through SetNum.
			if( ( a_item.TokuiLv == 0 ) || (a_item.TokuiLv == 10) ) {		// [調整中しない]
				mp_num[0].SetVisible( false );						//特性レベルはボタンで%表示なのでスキルレベル自体は消しておく
				menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetUV( 0.0f, 1.0f );
			}else {
				mp_num[0].m_obj.SetVisible( true,false );			// SKILL_LV
				menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetUV( 0.0f, 0.0f );
				mp_num[0].SetNum( a_item.TokuiLv );
			}
		}else {
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].SetUV( 0.0f, 4.0f );
			ms_text[ (int)eTEXT_ID.TEXT_SKILL ].SetText( string.Empty );			// 特性無し
			mp_num[0].SetVisible( false );		// SKILL_LV
			menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetVisible( false,false );
		}
		return ;
	}
}
