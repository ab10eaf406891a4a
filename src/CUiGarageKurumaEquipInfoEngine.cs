/*
 * Drives the engine detail window: it loads and instantiates the engine prefab, binds its objects
 * and texts, and fills them from one part in set_status_id. A part can be given by serial or by
 * item id; both paths turn it into an _ST_ITEM and render it at once, with nothing cached.
 * create_after leaves the window hidden, and start_in_before keeps it hidden with touch disabled,
 * so the owning controller decides when it appears. An off-button flag set before creation is
 * stored and applied in create.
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
//	車庫画面、図鑑で使用するエンジン修正ボタンを管理する
//-----------------------------------
internal class CUiGarageKurumaEquipInfoEngine : CUiPrefab
{
	enum eTEXT_ID
	{
		TEXT_NAME = 0,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_SEKISAI,
		TEXT_WEIGHT,
		TEXT_SEKI_KAIZOU,
		TEXT_BONUS,
		TEXT_KAISETU,
		MAX
	};
	enum eOBJECT_ID
	{
		WINDOW1 = 0,
		WINDOW2,
		GAUGE,
		BTN_OFF,
		BTN_TEXT,
		BTN_BONUS,
		MAX,
	};
	
	/// <summary>
	/// Desired visibility of the gauge off button, true after initialize; create applies it, so
	/// set_visible_off_btn calls made before the prefab exists still take effect.
	/// </summary>
	BOOL		m_visibleBtnOff = false;

	Text[]			m_text = new Text[(int)eTEXT_ID.MAX];
	

	//
	//	初期化
	//	はじめに１回実行
	//
	public void initialize( LAYER layer )
	{
		CUiManager.add_prefab( this );
		m_visibleBtnOff = true;
		
		set_layer( layer );
	}
	//
	//	データの外部ロード
	//	戦車を呼び出すたびに実行
	//
	public override void load(){
		CUiManager.load_file( "kuruma_syosaiwin_engine", "textmesh" );
	}
	
	//
	//	生成処理
	//	戦車を呼び出すたびの実行
	//	rendermanagerの処理の後に実行
	//
	public override void create(){

		//	読み込んだprefabを生成
		menu_prefab = CUiManager.create_object( "kuruma_syosaiwin_engine" );
		
		//	内部にあるオブジェクトを取得
		menu_object  = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(
						menu_prefab, ref menu_object , 
							new FindList( (int)eOBJECT_ID.WINDOW1			, "window_partssyosai_small" ),
							new FindList( (int)eOBJECT_ID.WINDOW2			, "window_partskaisetsu_small" ),
							new FindList( (int)eOBJECT_ID.GAUGE				, "kaizouber_engine_dialog01" ),
							new FindList( (int)eOBJECT_ID.BTN_OFF			, "btn_kuruma_soubihenkou_partssyousaioff" ),
							new FindList( (int)eOBJECT_ID.BTN_TEXT			, "btn_kuruma_soubihenkou_kaisetu" ),
							new FindList( (int)eOBJECT_ID.BTN_BONUS			, "btn_kuruma_kaizou_c-unitkaizou_skill01" )
					);
		//	内部にあるテキストを取得
		FindList.Text( menu_prefab , ref m_text , 
								  new FindList ( (int)eTEXT_ID.TEXT_NAME			, "kuruma_partsname"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_RARITY			, "kuruma_rarity"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_CURRENT_LV		, "kuruma_kaizoulv_bunshi"	    ),
								  new FindList ( (int)eTEXT_ID.TEXT_MAX_LV          , "kuruma_kaizoulv_bunbo"	    ),
								  new FindList ( (int)eTEXT_ID.TEXT_STAR_KIGOU		, "kuruma_star"			        ),
								  new FindList ( (int)eTEXT_ID.TEXT_STAR			, "kuruma_star_num"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SEKISAI			, "kuruma_sekisai_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_WEIGHT			, "kuruma_omosa_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SEKI_KAIZOU		, "kuruma_kougeki_kaizou_num"   ),
								  new FindList ( (int)eTEXT_ID.TEXT_BONUS			, "kuruma_rev_skillname01"      ),
								  new FindList ( (int)eTEXT_ID.TEXT_KAISETU			, "text_kaisetsu"      )
								);
		//	最初のうちはONOFFボタンを出すか出さないかを決めておく
		set_visible_off_btn( m_visibleBtnOff );
		//	見えないゲージもおく
		GameObject2 bonusCol = new GameObject2(menu_object[(int)eOBJECT_ID.BTN_BONUS].FindObject("T_btn_kaizou_c-unit_skill"));
		// Collapses the gauge inside the bonus button to zero width.
		bonusCol.SetSclX( 0.0f );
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
		menu_object[(int)eOBJECT_ID.BTN_BONUS].SetAnimClip( "Take 001" , false );
		menu_object[(int)eOBJECT_ID.BTN_OFF].SetAnimClip( "Take 001" , false );
		menu_object[(int)eOBJECT_ID.BTN_TEXT].SetAnimClip( "Take 001" , false );
		// The prefab is shown around set_visible_text_all and hidden again, leaving the window
		// invisible and untouchable until the controller shows it.
		menu_prefab.SetVisible( true , false );
		set_visible_text_all( true );
		menu_prefab.SetVisible( false , false );
		menu_prefab.SetTouchEnabled( false );
		this.mode = 6;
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
		CUiManager.release_file( "kuruma_syosaiwin_engine" );
		//	生成物を解放
		if( menu_prefab != null ){
			menu_prefab.Delete();
			menu_prefab = null;
		}
	}
	
	//	形式名をセットする
	public void set_status_serial(int serial)
	{
		set_status_id(UserWork.GetParts(serial));
	}
	
	public void set_status_item_id(int itemId)
	{
		set_status_id(_ST_ITEM.FromItemId(itemId));
	}
	
	//	形式名をセットする
	private void set_status_id(_ST_ITEM item)
	{
		GDCItemData tmp = new GDCItemData( (int)item.no );
		m_text[(int)eTEXT_ID.TEXT_NAME].SetText( tmp.Name() );
		m_text[(int)eTEXT_ID.TEXT_RARITY].SetText( tmp.RareName() );
		
		// A CalcKaizoMax of 0 shows "-" for both levels; otherwise the current level is the sum of
		// the three para1 entries, so 2, 1 and 0 give 3.
		if( item.CalcKaizoMax() == 0 ){
			m_text[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_ID.TEXT_MAX_LV].SetText("-");
		}else{
			m_text[(int)eTEXT_ID.TEXT_CURRENT_LV].SetText( item.para1[0] + item.para1[1] + item.para1[2] );
			m_text[(int)eTEXT_ID.TEXT_MAX_LV].SetText( item.CalcKaizoMax() );
		}
		
		// The star mark and count appear only for a positive super value.
		if( item.super > 0 ){
			m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText( "★" );
			m_text[(int)eTEXT_ID.TEXT_STAR].SetText( (int)item.super );
		}else{
			m_text[(int)eTEXT_ID.TEXT_STAR_KIGOU].SetText( "" );
			m_text[(int)eTEXT_ID.TEXT_STAR].SetText( "" );
		}
		//	性能
		m_text[(int)eTEXT_ID.TEXT_SEKISAI].SetText( ( item.CalcEnginePower() * 0.01f ).ToString("f") + "t" );
		//	重さ
		m_text[(int)eTEXT_ID.TEXT_WEIGHT].SetText( ( tmp.GetWeight() * 0.01f ).ToString("f") + "t" );
		// Progress as a whole percentage: para2[0] divided by the exp of the CUSTOMIZE_GAUGE row
		// that para1[0] selects, times 100. The 1.0f factor forces float division and the cast
		// truncates, so 30 of 120 gives 25 and 59 of 60 gives 98.
		int waruData = (int)( 1.0f * item.para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)item.para1[0] ].exp * 100.0f  );
		//	海ゲージ
		m_text[(int)eTEXT_ID.TEXT_SEKI_KAIZOU].SetText( waruData );
		//	機能の説明
		m_text[(int)eTEXT_ID.TEXT_KAISETU].SetText( item.Commentary );
		
		// The bonus name and the icon choice below come from the engine record of the catalog item
		// data, not from the owned part.
		m_text[(int)eTEXT_ID.TEXT_BONUS].SetText( tmp.GetST_ENGINE().GetBonusName() );
		
		//右上アイコン　バステ属性種
		if( tmp.GetST_ENGINE().etype != 0 )
		{
			// A nonzero etype selects UV offset 3 for the bonus icon; zero selects offset 5.
			menu_object[(int)eOBJECT_ID.BTN_BONUS].SetUV( 0.0f, 3.0f ); 
		}else
		{
			menu_object[(int)eOBJECT_ID.BTN_BONUS].SetUV( 0.0f, 5.0f ); 
		}

		// The gauge width reuses the same percentage, so 25 becomes an X scale of 0.25.
		menu_object[(int)eOBJECT_ID.GAUGE].SetSclX( waruData * 0.01f );
	}

	//	ゲージ表示のON/OFFボタンの表示有無を切り替える
	public void draw__enable_off_btn()
	{
		// Shows the off button, restarts its animation and enables touch without consulting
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

	//	性能解説の表示のON/OFFボタンの表示有無を設定する
	public void set_kaisetu_visible( BOOL flag )
	{
		// The commentary background and its text are toggled together.
		menu_object[(int)eOBJECT_ID.WINDOW2].SetVisible( flag , false );
		m_text[(int)eTEXT_ID.TEXT_KAISETU].m_obj.SetVisible( flag , false );
	}
};
