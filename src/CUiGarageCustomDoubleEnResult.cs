/*
 * Builds a dialog that reports a finished chassis modification and lays out one owned part's
 * stats: name, rarity, level, star rating, SP, defence, skill, hole count, weight and three
 * progress gauges. The part is chosen by serial through set_parts_serial. create and
 * start_in_after each call set_status only when that serial is zero or more, so the panel fills in
 * whichever of the two runs after the serial is set. create also grays the screen on the dialog
 * layer and switches the camera's touch flags, and release_after undoes both after deleting the
 * prefab.
 */
using UnityEngine;

public class CUiGarageCustomDoubleEnResult : CUiPrefab
{
	// タッチID
	public enum eBTN
	{
		BTN_OK = 449,	// OK
	}

	/// <summary>
	/// initialize sets this to -1, which create and start_in_after treat as no part chosen yet.
	/// </summary>
	int		m_parts_serial;	//	パーツのシリアル番号
	//	改造後のステータス
	private Text[]	ms_text = new Text[(int)eTEXT_ID.MAX];
	private TextureNum[]	mp_num = new TextureNum[(int)eNUM_ID.MAX];		//	数値系管理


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
		WINDOW = 0,	// オブジェクト系管理
		FL_01,//パーツ情報を表示
		FL_02,//パーツ情報を表示
		GAUGE1,//ゲージ
		GAUGE2,//ゲージ
		GAUGE3,//ゲージ
		SHASI,//武器タイプ
		WEAPON,//武器タイプ
		ENGINE,//武器タイプ
		CUNIT,//武器タイプ
		BTN_TOKUSEI,//特性のボタン
		TOKUSEI_LV,//武器特性レベルの文字
		BTN_TOKUSY,//生産時特性
		MAX,
	}
	private enum eTEXT_ID
	{
		TEXT_TOP = 0,			// パーツ情報を表示
		TEXT_NAME,				// パーツ名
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
		TEXT_KAISETU,			// パーツ情報を表示
		MAX,
	}

	public CUiGarageCustomDoubleEnResult()
	{
	}

	public override void initialize()
	{
		//	この時点では設定されていません…
		m_parts_serial = -1;

		//	管理に追加
		CUiManager.add_prefab( this );

		// Matches the layer given to FadeManager.PlayGray in create.
		set_layer( LAYER.DIALOG );
	}

	public override void load()
	{
		//	読み込み予約
		CUiManager.load_file( "kuruma_kaizou_genkai_window", "textmesh" );
		return ;
	}
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_genkai_window" );

		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		// The first pass finds the frame, the two info panels and the four type panels directly
		// under menu_prefab. The gauges and skill objects are found in a second pass under the
		// chassis panel, so that pass must come after this one.
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[]{
		new FindList( (int)eOBJECT_ID.WINDOW,	"win_engine_dialog" ),
		new FindList( (int)eOBJECT_ID.FL_01,	"win_engine_dialog01" ),
		new FindList( (int)eOBJECT_ID.FL_02,	"win_engine_dialog02" ),
		new FindList( (int)eOBJECT_ID.SHASI,	"chassis" ),
		new FindList( (int)eOBJECT_ID.WEAPON,	"tweapon" ),
		new FindList( (int)eOBJECT_ID.ENGINE,	"engine" ),
		new FindList( (int)eOBJECT_ID.CUNIT,	"unit" ),
		});
		
		GameObject2 temp1 = menu_object[(int)eOBJECT_ID.SHASI];
		
		// Searches under the chassis object found by the first pass, so it depends on SHASI
		// already being filled.
		FindList.Set( temp1, ref menu_object,
		new FindList[]{
		new FindList( (int)eOBJECT_ID.GAUGE1, "kaizouber_engine_dialog01" ),
		new FindList( (int)eOBJECT_ID.GAUGE2, "kaizouber_engine_dialog02" ) ,
		new FindList( (int)eOBJECT_ID.GAUGE3, "kaizouber_engine_dialog03" ),
		new FindList( (int)eOBJECT_ID.BTN_TOKUSEI,	"btn_engine1_dialog") ,
		new FindList( (int)eOBJECT_ID.TOKUSEI_LV,	"text_skilllevel_right01") ,
		new FindList( (int)eOBJECT_ID.BTN_TOKUSY,	"btn_engine2_dialog")
		});
		//	パーツ情報
		visible_object = new GameObject2[2];
		// set_status later scales visible_object[1] to 0 or 1 according to the
		// special-modification flags; its UV is set only here.
		visible_object[0] = menu_object[(int)eOBJECT_ID.TOKUSEI_LV];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus02"));
		visible_object[1].SetUV( 0.0f, 1.0f );
		mp_num[0] = TextureNum.Find( menu_prefab, "kuruma_skillLv01" );
		ms_text[ (int)eTEXT_ID.TEXT_TOP ] = Text.Find( menu_prefab, "text_win_top" );			// パーツ情報を表示
		
		FindList.Text( temp1, ref ms_text,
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
		ms_text[ (int)eTEXT_ID.TEXT_KAISETU ] = Text.Find( menu_prefab, "text_kaisetsu" );	// パーツ情報を表示
		
		// Only the chassis panel stays visible. The weapon, engine and unit panels and both info
		// frames are hidden, and those three panels are made untouchable.
		menu_object[ (int)eOBJECT_ID.ENGINE	].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.CUNIT	].SetVisible( false,false ); 
		menu_object[ (int)eOBJECT_ID.WEAPON	].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.ENGINE ].SetTouchEnabled( false );			//このボタン類たちは反応していても良いがとりあえず
		menu_object[ (int)eOBJECT_ID.CUNIT ].SetTouchEnabled( false );			//処理をいれてないので、とりあえず止めてある
		menu_object[ (int)eOBJECT_ID.WEAPON ].SetTouchEnabled( false );
		menu_object[ (int)eOBJECT_ID.FL_01 ].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.FL_02 ].SetVisible( false,false );
		//	下部文字列
		ms_text[ (int)eTEXT_ID.TEXT_TOP ].SetText("シャシーのダブルエンジン化が完了しました。");

		//	表示します
		Camera a_camera = GL.m_camera_f.GetComponent<Camera>();
		// Both camera flags are set here as a pair and set back the other way in release_after;
		// changing one side means changing the other.
		InputManager.SetTouchDisableEx( a_camera, true );			// ←これを入れないとタッチできない
		InputManager.SetTouchDisable( a_camera, false );			// ←これを入れないとスクロールできない

		//	初めは中央からウィンドウを表示していく
		FadeManager.PlayGray( 1.0f, LAYER.DIALOG, 0.0f );
		//	この時点ではまだパーツのデータは設定が完了していないので諦めておいてもらうことに…
		if( m_parts_serial >= 0) {
			// Takes effect only if set_parts_serial ran before create. With the initial -1 the
			// fields keep their asset content until start_in_after or a direct set_status call.
			set_status( m_parts_serial );
		}
		
		//	終了
		return ;
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_genkai_window" );
		//ここでリストの解放
		menu_prefab.Delete();

		//	ウィンドウを閉じます
		FadeManager.EndGray();
		//	表示×
		Camera a_camera = GL.m_camera_f.GetComponent<Camera>();
		// Reverses the flag pair set in create, after the gray fade has been ended.
		InputManager.SetTouchDisableEx( a_camera, false );
		InputManager.SetTouchDisable( a_camera, true );

		return ;
	}

	public override void start_in_before()
	{
		// Stops the skill-level object's animation before the window starts to show.
		menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].StopAnim( false );
	}
	/// <summary>
	/// Repeats the hiding done in create and also disables touch on the chassis panel, which create
	/// does not change.
	/// </summary>
	public override void start_in_after()	{
		//	ウェポンは見えなくしとくをです
		menu_object[ (int)eOBJECT_ID.WEAPON ].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.ENGINE	].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.CUNIT	].SetVisible( false,false );
		menu_object[ (int)eOBJECT_ID.SHASI ].SetTouchEnabled( false );
		menu_object[ (int)eOBJECT_ID.WEAPON ].SetTouchEnabled( false );
		menu_object[ (int)eOBJECT_ID.ENGINE ].SetTouchEnabled( false );
		menu_object[ (int)eOBJECT_ID.CUNIT ].SetTouchEnabled( false );

		//	この時点ではまだパーツのデータは設定が完了していないので諦めておいてもらうことに…
		if( m_parts_serial >= 0) {
			set_status( m_parts_serial );
		}
	}

	public override void update()
	{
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
		// a_item holds the owned part's state. a_data is looked up by that part's item number and
		// supplies name, rarity, weight and skill data.
		GDCItemData a_data = new GDCItemData( a_item.no );					// パーツデータ
		
		// ここから各ステータスの値を付与する
		ms_text[ (int)eTEXT_ID.TEXT_NAME ].SetText( a_data.Name() );				// パーツ名
		ms_text[ (int)eTEXT_ID.TEXT_RARITY ].SetText( a_data.RareName() );			// レア
		// Current level is the sum of the three para1 entries: 3, 2 and 1 give 6. The same entries
		// select the gauge table rows below.
		ms_text[ (int)eTEXT_ID.TEXT_CURRENT_LV ].SetText( a_item.para1[ 0 ] + a_item.para1[ 1 ] + a_item.para1[ 2 ] );		// 現在レベル
		ms_text[ (int)eTEXT_ID.TEXT_MAX_LV ].SetText( a_item.CalcKaizoMax() );		// 最大レベル
		if( a_item.super != 0 ) {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( "★" );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( (int)a_item.super );			// スーパーレアリティ
		}else {
			ms_text[ (int)eTEXT_ID.TEXT_STAR_KIGOU ].SetText( string.Empty );
			ms_text[ (int)eTEXT_ID.TEXT_STAR ].SetText( string.Empty );					// スーパーレアなし
		}
		ms_text[ (int)eTEXT_ID.TEXT_SP_KIHON ].SetText(   (int)a_item.CalcMaxSP() );	// 改造後の基本SP				// 基本SP
		ms_text[ (int)eTEXT_ID.TEXT_DEFENCE ].SetText( (int)a_item.Syubi);			// 守備力
		ms_text[ (int)eTEXT_ID.TEXT_LV_TOKUSEI ].SetText( a_item.TokuiLv);					// 特性
		ms_text[ (int)eTEXT_ID.TEXT_ANA_NO_KAZU ].SetText(  (int)a_item.para3[0] );		// 穴の数
		// Weight is divided by 100, printed with the "f" format and followed by t: 1250 becomes
		// 12.50t under a culture with two decimal digits.
		ms_text[ (int)eTEXT_ID.TEXT_WEIGHT ].SetText(   ( a_data.GetWeight() / 100.0f ).ToString( "f" ) + "t" );				// 重さ
		// Each percent is para2[i] divided by the exp of the CUSTOMIZE_GAUGE row that para1[i]
		// selects, times 100, truncated: 30 over 120 gives 25.
		int gauge_per1 =  (int)( (float)a_item.para2[0] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[0] ].exp * 100 );
		int gauge_per2 =  (int)( (float)a_item.para2[1] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[1] ].exp * 100 );
		int gauge_per3 =  (int)( (float)a_item.para2[2] / DATA.CUSTOMIZE_GAUGE[ a_item.para1[2] ].exp * 100 );
		
		// The same percents drive the gauge widths below at one hundredth each, so 25 scales a bar
		// to 0.25.
		ms_text[ (int)eTEXT_ID.TEXT_SP_KAIZOU ].SetText( gauge_per1 );				// SP改造値
		ms_text[ (int)eTEXT_ID.TEXT_DEF_KAIZOU ].SetText( gauge_per2 );				// 守備力改造値
		ms_text[ (int)eTEXT_ID.TEXT_TOKU_KAIZOU ].SetText( gauge_per3 );			// 特性改造値
		
		//ゲージの数値を変更する
		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX( gauge_per1* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX( gauge_per2* 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX( gauge_per3* 0.01f );
		
		ms_text[ (int)eTEXT_ID.TEXT_SKILL ].SetText( a_data.GetST_SYASI().TokuiInfo.name );			// スキル名
		// Starts with the special-modification button and label at full width. The final else
		// branch below shrinks both to 0 when neither flag is set.
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetUV(0.0f, 3.0f );
		menu_object[ (int)eOBJECT_ID.BTN_TOKUSY ].SetSclX(1.0f);
		visible_object[1].SetSclX(1.0f);
		
		// EngineFlag is tested first, so a part with both flags set shows only the engine label.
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
			// This branch and the else branch both replace the skill name written from TokuiInfo
			// above, either with the name for TokuiID or with an empty string.
			menu_object[ (int)eOBJECT_ID.BTN_TOKUSEI ].SetUV( 0.0f, 0.0f );
			ms_text[ (int)eTEXT_ID.TEXT_SKILL	].SetText( DATA.GetTokuiName( a_data.GetST_SYASI().TokuiID ) );
			menu_object[ (int)eOBJECT_ID.TOKUSEI_LV ].SetVisible( true,false );			// 改造x

			// Level 0 or 10 hides the numeric level and gives TOKUSEI_LV the UV (0, 1); any other
			// level is shown through SetNum with UV (0, 0).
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

		ms_text[ (int)eTEXT_ID.TEXT_KAISETU ].SetText( a_item.Commentary );		// パーツ情報を表示

		return ;
	}
}
