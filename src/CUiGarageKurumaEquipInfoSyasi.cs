/*
 * Drives the chassis detail window, which shows a chassis part's stats, three customize gauges,
 * its Tokui skill and any double-engine or double-C-unit text. The part is cached either as a
 * serial or as an item id, with -1 meaning unset. showInfo renders the cached part straight from
 * the setters when is_normal() holds, and again from start_in_before and from every set_visible
 * call. The prefab is created hidden, and an off-button flag chosen before creation is applied in
 * create.
 */
using u16 = System.UInt16;
using u32 = System.UInt32;
using u8 = System.Byte;
using s32 = System.Int32;
using f32 = System.Single;
using BOOL = System.Boolean;
using NullReferenceException = System.NullReferenceException;
using UnityEngine = UnityEngine;
using System;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Schema;
using System.Xml.Serialization;

//-----------------------------------
//	車庫画面、図鑑で使用する車体修正ボタンを管理する
//-----------------------------------
internal class CUiGarageKurumaEquipInfoSyasi : CUiPrefab
{
	/// <summary>
	/// Serial of the part to show, or -1; start_in_before and set_visible use it only when it is
	/// greater than 0, and then ahead of m_itemid.
	/// </summary>
	private int		m_partsSerial;
	/// <summary>
	/// Item id of the part to show, or -1; it is used when no serial is set, and 0 counts as a
	/// usable id.
	/// </summary>
	private int		m_itemid;

	enum eTEXT_ID
	{
		TEXT_NAME = 0,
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
		MAX
	};
	enum eOBJECT_ID
	{
		WINDOW1 = 0,
		GAUGE1,
		GAUGE2,
		GAUGE3,
		BTN_OFF,
		BTN_TOKUSEI,
		TOKUSEI_LV,
		BTN_TOKUSYU,
		BONUS,
		MAX,
	};
	enum eNUM_ID
	{
		NUM_SKILL_LV,
		MAX,
	}
	
	private BOOL		m_visibleBtnOff;

	/// <summary>
	/// Single texture number that shows the Tokui level; create binds it to kuruma_skillLv01.
	/// </summary>
	TextureNum[]			m_num = new TextureNum[(int)eNUM_ID.MAX];
	Text[]			m_text = new Text[(int)eTEXT_ID.MAX];

	//
	//	初期化
	//	はじめに１回実行
	//
	public void initialize( LAYER layer )
	{
		CUiManager.add_prefab( this );
		m_partsSerial = -1;
		m_itemid = -1;
		m_visibleBtnOff = true;
		
		set_layer( layer );
	}
	//
	//	データの外部ロード
	//	戦車を呼び出すたびに実行
	//
	public override void load(){
		CUiManager.load_file( "kuruma_syosaiwin_chassis", "textmesh" );
	}
	
	//
	//	生成処理
	//	戦車を呼び出すたびの実行
	//	rendermanagerの処理の後に実行
	//
	public override void create(){

		//	読み込んだprefabを生成
		menu_prefab = CUiManager.create_object( "kuruma_syosaiwin_chassis" );
		
		//	内部にあるオブジェクトを取得
		menu_object  = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(
						menu_prefab, ref menu_object , 
							new FindList( (int)eOBJECT_ID.WINDOW1			, "window_partssyosai_big" ),
							new FindList( (int)eOBJECT_ID.GAUGE1			, "kaizouber_engine_dialog01" ),
							new FindList( (int)eOBJECT_ID.GAUGE2			, "kaizouber_engine_dialog02" ),
							new FindList( (int)eOBJECT_ID.GAUGE3			, "kaizouber_engine_dialog03" ),
							new FindList( (int)eOBJECT_ID.BTN_OFF			, "btn_kuruma_soubihenkou_partssyousaioff" ),
							new FindList( (int)eOBJECT_ID.BTN_TOKUSEI		, "btn_kuruma_kaizou_c-unitkaizou_skill01" ),
							new FindList( (int)eOBJECT_ID.TOKUSEI_LV		, "text_skilllevel_right01" ),
							new FindList( (int)eOBJECT_ID.BTN_TOKUSYU		, "btn_kuruma_kaizou_c-unitkaizou_skill02" ),
							new FindList( (int)eOBJECT_ID.BONUS				, "text_kuruma_skillbonus02" )
					);
		//	内部にある数字を取得
		m_num[0] = TextureNum.Find( menu_prefab , "kuruma_skillLv01");
		//	内部にあるテキストを取得
		FindList.Text( menu_prefab , ref m_text , 
								  new FindList ( (int)eTEXT_ID.TEXT_NAME		, "kuruma_partsname"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_RARITY		, "kuruma_rarity"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_CURRENT_LV	, "kuruma_kaizoulv_bunshi"	    ),
								  new FindList ( (int)eTEXT_ID.TEXT_MAX_LV      , "kuruma_kaizoulv_bunbo"	    ),
								  new FindList ( (int)eTEXT_ID.TEXT_STAR_KIGOU	, "kuruma_star"			        ),
								  new FindList ( (int)eTEXT_ID.TEXT_STAR		, "kuruma_star_num"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SP_KIHON	, "kuruma_kihonSP_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_DEFENCE	    , "kuruma_syubi_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_LV_TOKUSEI	, "kuruma_tokuseilv_num"	    ),
								  new FindList ( (int)eTEXT_ID.TEXT_ANA_NO_KAZU	, "kuruma_ana_num"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_WEIGHT		, "kuruma_omosa_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SP_KAIZOU	, "kuruma_kaizou01_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_DEF_KAIZOU	, "kuruma_kaizou02_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_TOKU_KAIZOU	, "kuruma_kaizou03_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SKILL		, "kuruma_skillname01"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_TOKUSYU		, "kuruma_rev_skillname02"	        )
								);
		//	最初のうちはONOFFボタンを出すか出さないかを決めておく
		set_visible_off_btn( m_visibleBtnOff );
		//	見えないゲージもおく
		GameObject2 gaugeCol = new GameObject2(menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].FindObject("T_btn_kaizou_c-unit_skill"));
		// Both skill buttons get their inner gauge collapsed to zero width.
		gaugeCol.SetSclX( 0.0f );
		GameObject2 gaugeCol_2 = new GameObject2(menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].FindObject("T_btn_kaizou_c-unit_skill"));
		gaugeCol_2.SetSclX( 0.0f );
		
		menu_object[(int)eOBJECT_ID.BONUS].SetUV( 0.0f, 1.0f );
	}

	//
	//	出現処理が始まる前にやる処理
	//
	public override void create_after(){
		menu_prefab.SetVisible( false , false );
	}
	
	//
	//	出現処理が始まる前にやる処理
	//
	public override void start_in_before(){
		menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetAnimClip( "Take 001" , false );
		menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetAnimClip( "Take 001" , false );
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetAnimClip( "Take 001" , false );
		menu_prefab.SetVisible( true , false );
		set_visible_text_all( true );
		menu_prefab.SetVisible( false , false );
		menu_prefab.SetTouchEnabled( false );
		this.mode = 6;
		// Re-renders the cached part before the window appears; the serial would win if both were
		// set, though the setters keep only one.
		if(m_partsSerial > 0){
			showInfo(UserWork.GetParts(m_partsSerial));
		}else if(m_itemid >= 0){
			showInfo(_ST_ITEM.FromItemId(m_itemid));
		}
	}
	
	//
	//	解放処理
	//	戦車を外す時
	//	rendermanagerの処理の前に実行
	//
	public override void release_after(){
	
		//	管理を外す
		CUiManager.remove_prefab( this );
		//	読み込んだデータを解放
		CUiManager.release_file( "kuruma_syosaiwin_chassis" );
		//	生成物を解放
		if( menu_prefab != null ){
			menu_prefab.Delete();
			menu_prefab = null;
		}
	}
	
	//	形式名をセットする
	public void set_status_serial(int serial)
	{
		m_partsSerial = serial;
		// Setting a serial clears the item id, and set_status_item_id does the reverse, so only
		// one source is cached at a time.
		m_itemid = -1;
		// When is_normal() is false the value is only cached, and start_in_before or set_visible
		// shows it later.
		if(is_normal()){
			showInfo(UserWork.GetParts(serial));
		}
	}
	
	//	形式名をセットする
	public void set_status_item_id(int itemId)
	{
		m_itemid = itemId;
		m_partsSerial = -1;
		if(is_normal()){
			showInfo(_ST_ITEM.FromItemId(itemId));
		}
	}
	
	//	形式名をセットする
	private void showInfo(_ST_ITEM item)
	{
		BOOL isAnimStop = false;
		// Texts and objects are updated on a temporarily visible prefab, and isAnimStop restores
		// the hidden state at the end, so showInfo leaves the window's visibility as it found it.
		if(menu_prefab.GetVisible()==false){
			menu_prefab.SetVisible( true , false );
			isAnimStop = true;
		}
		GDCItemData tmp = new GDCItemData( (int)item.no );
		m_text[(int)eTEXT_ID.TEXT_NAME].SetText( tmp.Name() );
		m_text[(int)eTEXT_ID.TEXT_RARITY].SetText( tmp.RareName() );
		
		// A CalcKaizoMax of 0 shows "-" for both levels; otherwise the current level is the sum of
		// the three para1 entries, so 3, 2 and 1 give 6.
		if( item.CalcKaizoMax() == 0 ){
			m_text[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_ID.TEXT_MAX_LV].SetText("-");
		}else{
			m_text[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText( item.para1[0] + item.para1[1] + item.para1[2] );
			m_text[(int)eTEXT_ID.TEXT_MAX_LV].SetText( item.CalcKaizoMax() );
		}
		
		if( item.super != 0 ){
			m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText( "★" );
			m_text[(int)eTEXT_ID.TEXT_STAR].SetText( (int)item.super );
		}else{
			m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText( "" );
			m_text[(int)eTEXT_ID.TEXT_STAR].SetText( "" );
		}
		//	SP（海の部分）
		m_text[(int)eTEXT_ID.TEXT_SP_KIHON].SetText( (int)item.CalcMaxSP() );
		//	防御（陸の部分）
		m_text[(int)eTEXT_ID.TEXT_DEFENCE].SetText( (int)item.Syubi ); 
		//	特性の数字
		if( item.TokuiLv == 0 ){
			m_text[(int)eTEXT_ID.TEXT_LV_TOKUSEI].SetText( "-" );
		}else{
			m_text[(int)eTEXT_ID.TEXT_LV_TOKUSEI].SetText( item.TokuiLv );
		}
		//	穴の数
		m_text[(int)eTEXT_ID.TEXT_ANA_NO_KAZU].SetText( (int)item.para3[0] );
		//	重さ
		m_text[(int)eTEXT_ID.TEXT_WEIGHT].SetText( ( tmp.GetWeight() / 100.0f ).ToString("f") + "t" );
		// Each percentage divides para2[i] by the exp of the CUSTOMIZE_GAUGE row picked by
		// para1[i], times 100 and truncated; 45 of 60 gives 75.
		int waruData0 = (int)( 1.0f * item.para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)item.para1[0] ].exp * 100.0f  );
		int waruData1 = (int)( 1.0f * item.para2[1] / DATA.CUSTOMIZE_GAUGE[ (int)item.para1[1] ].exp * 100.0f  );
		int waruData2 = (int)( 1.0f * item.para2[2] / DATA.CUSTOMIZE_GAUGE[ (int)item.para1[2] ].exp * 100.0f  );
		//	海パーセント
		m_text[(int)eTEXT_ID.TEXT_SP_KAIZOU].SetText( waruData0 );
		//	陸パーセント
		m_text[(int)eTEXT_ID.TEXT_DEF_KAIZOU].SetText( waruData1 );
		//	特性パーセント
		if( item.TokuiLv == 0 ){
			m_text[(int)eTEXT_ID.TEXT_TOKU_KAIZOU].SetText( "-" );
		}else{
			m_text[(int)eTEXT_ID.TEXT_TOKU_KAIZOU].SetText( waruData2 );
		}
		//	ゲージに減る量を反映
		menu_object[(int)eOBJECT_ID.GAUGE1].SetSclX( waruData0 * 0.01f );
		menu_object[(int)eOBJECT_ID.GAUGE2].SetSclX( waruData1 * 0.01f );
		// A percentage of 75 gives an X scale of 0.75. The third gauge is scaled from waruData2
		// even when TokuiLv is 0 and its text shows "-".
		menu_object[(int)eOBJECT_ID.GAUGE3].SetSclX( waruData2 * 0.01f );
		//	アイコン左上の装甲特性部分を許可する
		menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetUV( 0.0f , 3.0f );
		// The button and its bonus label are reset to full width and UV offset 3 first, so an
		// earlier part without either flag does not leave them collapsed.
		menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetSclX(  1.0f );
		menu_object[(int)eOBJECT_ID.BONUS].SetSclX(  1.0f );
		
		// EngineFlag takes precedence when both flags are set. With neither set, the text is
		// emptied, the button and label are collapsed to zero width, and the button uses UV offset
		// 5.
		if( item.EngineFlag != 0 ){
			m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText( "ダブルエンジン" );
		}else if( item.CUnitFlag != 0 ){
			m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText( "ダブルCユニット" );
		}else{
			m_text[(int)eTEXT_ID.TEXT_TOKUSYU].SetText( "" );
			menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetSclX(  0.0f );
			menu_object[(int)eOBJECT_ID.BONUS].SetSclX(  0.0f );
			menu_object[(int)eOBJECT_ID.BTN_TOKUSYU].SetUV( 0.0f , 5.0f );
		}

		// The skill block depends on TokuiID from the chassis item data; with none, the skill text
		// is cleared and both the level label and the level number are hidden.
		if( tmp.GetST_SYASI().TokuiID != 0 )
		{
			menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV( 0.0f , 0.0f );
			m_text[(int)eTEXT_ID.TEXT_SKILL].SetText( DATA.GetTokuiName(tmp.GetST_SYASI().TokuiID) );
			menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(true,false);
			
			//	装甲特性の数字が0の場合は表示しない
			if( item.TokuiLv == 0 || item.TokuiLv == 10)
			{
				// Levels 0 and 10 hide the number and move the level label to UV offset 1; any
				// other level is written into the texture number, so 4 shows 4.
				m_num[0].SetVisible(false);
				menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV( 0.0f , 1.0f ); 
			}else
			{
				m_num[0].m_obj.SetVisible(true,false);
				menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetUV( 0.0f , 0.0f ); 
				m_num[0].SetNum( item.TokuiLv , null );
			}
		}else
		{
			menu_object[(int)eOBJECT_ID.BTN_TOKUSEI].SetUV( 0.0f , 4.0f );
			m_text[(int)eTEXT_ID.TEXT_SKILL].SetText( "" );
			m_num[0].SetVisible(false);
			menu_object[(int)eOBJECT_ID.TOKUSEI_LV].SetVisible(false,false);
		}
		if(isAnimStop == true){
			// Restores the hidden state captured at the start.
			menu_prefab.SetVisible( false , false );
		}
	}

	public override void start_in_after(){
	}
	
	//	ゲージ表示のON/OFFボタンの表示有無を切り替える
	public void draw__enable_off_btn()
	{
		// Shows the off button, restarts its animation and enables touch regardless of
		// m_visibleBtnOff.
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetVisible( true , false );
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetAnimClip( "Take 001" , false );
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetTouchEnabled( true );
	}
	
	//	ゲージ表示のON/OFFボタンの表示有無を設定する
	public void set_visible_off_btn( BOOL flag )
	{
		m_visibleBtnOff = flag;
		// Before create the flag is only stored; create applies it.
		if( menu_prefab == null )	return;
		
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetVisible( flag , false );
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetTouchEnabled( flag );
	}
	public override void set_visible( BOOL flag )
	{
		// Every visibility change, hiding included, re-renders the cached part after the base
		// class has applied the flag.
		base.set_visible( flag );
		if(m_partsSerial > 0){
			showInfo(UserWork.GetParts(m_partsSerial));
		}else if(m_itemid >= 0){
			showInfo(_ST_ITEM.FromItemId(m_itemid));
		}
	}
};
