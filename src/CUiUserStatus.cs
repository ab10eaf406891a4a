/*
 * Drives the header bar that shows level, experience gauge, fuel, the fuel refill countdown,
 * platinum coins and gold. After load and create, update dispatches on menu_status. menu_in starts
 * clip "001", and MENU_IN waits for the window animation before showing the numbers and moving to
 * NORMAL, which refreshes every value from UserWork each frame. menu_out starts the end animation,
 * and MENU_OUT waits for it and then parks in WAIT. menu_in_flag makes repeated menu_in or
 * menu_out calls do nothing, and init_flag gates update_normal.
 */
using UnityEngine;

/////////////////////////////////
//ステータス
/////////////////////////////////
public class CUiUserStatus : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_MENU,
		TEXT,
		GAUGE_EXP,
		GAUGE_FUEL_01,
		GAUGE_FUEL_02,
		MAX,
	};

	private enum eNUM_ID
	{
		CLASS_LV = 0,
		NENRYO_BUNSHI,
		NENRYO_BUNBO,
		PLATINA_COIN,
		GOLD,
		FUEL_MIN,
		FUEL_SEC,
		MAX,
	};

	private enum eSTATUS_MODE
	{
		INITIALIZE = 0,
		WAIT,
		MENU_IN,
		NORMAL,
		MENU_OUT,
	};

	public const float SALLY = 0;
	public const float GARAGE = 1;
	public const float EXTEND = 2;
	public const float TEAM_CREATE = 3;
	public const float SEARCH_MENU = 4;
	public const float KURUMA = 5;
	public const float CHARACTER = 6;
	public const float WARE_HOUSE = 7;
	public const float SHOP = 8;
	public const float CUSTOM = 9;
	public const float CHALLENGE = 10;
	public const float TOWN = 11;
	public const float RENTAL = 12;
	public const float FRIEND = 13;
	public const float NEWS = 14;
	public const float SETTING = 15;
	public const float PRESENT = 16;
	public const float EVENT = 17;
	public const float TEAM_CHECK = 18;

	/// <summary>
	/// Set by create and set_update and cleared by release_after; while false, update_normal
	/// returns at once, since the object arrays are only filled in create.
	/// </summary>
	bool init_flag = false;
	bool menu_in_flag = false;
	bool map_mode = false;

	/// <summary>
	/// Starts at INITIALIZE, which update ignores, so nothing refreshes or animates until menu_in
	/// is called.
	/// </summary>
	int menu_status = (int)eSTATUS_MODE.INITIALIZE;

	/// <summary>
	/// One slot per eNUM_ID, filled by name lookup in create.
	/// </summary>
	TextureNum[] number_object = new TextureNum[(int)eNUM_ID.MAX];

	//コンストラクタ
	public CUiUserStatus()
	{
	}

	//初期化処理
	public override void initialize()
	{
		init_flag = false;
		menu_in_flag = false;
		map_mode = false;
		menu_status = (int)eSTATUS_MODE.INITIALIZE;
	}

	//ロード処理
	public override void load()
	{
		CUiCacheLoader.add_file("userstatus");
	}

	//ロードが終了しているかどうか
	public bool is_load_end()
	{
		return CUiCacheLoader.is_load_end();
	}

	//生成
	public override void create()
	{
		//メニューマネージャーに登録
		CUiManager.add_prefab(this);
		//プレハブの生成
		menu_prefab = CUiCacheLoader.create_object("userstatus", null);
		//オブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object,
			new FindList((int)eOBJECT_ID.WINDOW,			"main_statusbn" ),
			new FindList((int)eOBJECT_ID.BTN_MENU,			"btn_menu" ),
			new FindList((int)eOBJECT_ID.TEXT,				"pagetitle_textext" ),
			new FindList((int)eOBJECT_ID.GAUGE_EXP,			"bar_mainmeisei" ),
			new FindList((int)eOBJECT_ID.GAUGE_FUEL_01,		"bar_mainnenryo" ),
			new FindList((int)eOBJECT_ID.GAUGE_FUEL_02,		"bar_mainnenryo01" )
		);
		//テキスト
		FindList.TextureNum(menu_prefab, ref number_object,
			new FindList((int)eNUM_ID.CLASS_LV,				"mainst_classlevel" ),
			new FindList((int)eNUM_ID.NENRYO_BUNSHI,		"mainst_nenryo_bunshi" ),
			new FindList((int)eNUM_ID.NENRYO_BUNBO,			"mainst_nenryo_bunbo" ),
			new FindList((int)eNUM_ID.PLATINA_COIN,			"mainst_coin_p" ),
			new FindList((int)eNUM_ID.GOLD,					"mainst_coin_g" ),
			new FindList((int)eNUM_ID.FUEL_MIN,				"mainst_ato_m" ),
			new FindList((int)eNUM_ID.FUEL_SEC,				"mainst_ato_s" )
		);
		// init_flag must be true before update_normal so the values are written once at creation;
		// the texts then stay hidden until the menu-in animation ends.
		init_flag = true;
		update_normal();

		// Touch stays off until menu_in turns it on.
		set_enable_touch(false);
		set_visible_text_all(false);
		mode = (int)MODE.END;
	}

	//後始末
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiCacheLoader.remove_file("userstatus");
		menu_prefab.Delete();
		init_flag = false;
	}

	//更新メイン
	public override void update()
	{
		switch(menu_status) {
		case (int)eSTATUS_MODE.MENU_IN:		update_menu_in();	break;
		case (int)eSTATUS_MODE.NORMAL:		update_normal();	break;
		case (int)eSTATUS_MODE.MENU_OUT:	update_menu_out();	break;
		}
	}

	//メニュー表示中
	public void update_menu_in()
	{
		if(menu_object[(int)eOBJECT_ID.WINDOW].IsAnimEnd( true )) {	//INANIMEのアニメーションが終えれば
			set_visible_text_all( true );
			menu_status = (int)eSTATUS_MODE.NORMAL;
		}
	}

	//通常時
	public void update_normal()
	{
		if( !init_flag ) return;
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MENU ) {
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_menu"), null );
		}
		number_object[(int)eNUM_ID.CLASS_LV].SetNum( UserWork.Lv );
		menu_object[(int)eOBJECT_ID.GAUGE_EXP].SetSclX( CUiGarageTopMain.CalcExpGauge() );
		int now_fuel = UserWork.GetFuel();
		int max_fuel = UserWork.GetFuelMax();
		// In map mode the numerator comes from GetFuelD instead of GetFuel, and the countdown
		// below is forced to zero.
		if( !map_mode ) { now_fuel = UserWork.GetFuel(); }
		if(  map_mode ) { now_fuel = UserWork.GetFuelD(); }
		// Skips the gauge when the maximum is zero or less, so there is no division by zero; the
		// bars then keep their previous scale.
		if( 0 < max_fuel ) {
			SetGaugeNenryo( (float)now_fuel / (float)max_fuel );
		}
		// The cap is applied after the ratio is taken, so the gauge uses the true value while the
		// text stops at 999; e.g. 1200 of 800 shows 999/800 with a ratio of 1.5.
		if(999 < now_fuel) now_fuel = 999;
		number_object[(int)eNUM_ID.NENRYO_BUNSHI].SetNum( now_fuel );
		number_object[(int)eNUM_ID.NENRYO_BUNBO].SetNum( max_fuel );
		int rest_count = UserWork.GetFuelNextSecnods();
        if (map_mode)
        {
            rest_count = 0;
        }
		// Seconds are split for display, e.g. 125 gives 2 minutes and 5 seconds.
		number_object[(int)eNUM_ID.FUEL_MIN].SetNum( rest_count / 60 );
		number_object[(int)eNUM_ID.FUEL_SEC].SetNum( rest_count % 60 );
		int platina = UserWork.PCoinTotal;
		// Only the displayed platinum total is capped, at seven digits; gold is shown as is.
		if(9999999 < platina) platina = 9999999;
        number_object[(int)eNUM_ID.PLATINA_COIN].SetNum(platina);
		number_object[(int)eNUM_ID.GOLD].SetNum( UserWork.Gold );
	}

	//メニュー消えるとき
	public void update_menu_out()
	{
		if(menu_object[(int)eOBJECT_ID.WINDOW].IsAnimEnd( true ))
			menu_status = (int)eSTATUS_MODE.WAIT;
	}

	//メニューを表示する
	public void menu_in()
	{
		// Already shown: a second call would restart the in-animation and hide the texts again.
		if( menu_in_flag ) return;
		
		menu_prefab.SetVisible( true, false );
		menu_prefab.SetAnimClip("001", true);
		set_enable_touch( true );
		set_visible_text_all( false );
		menu_in_flag = true;
		menu_status = (int)eSTATUS_MODE.MENU_IN;
	}

	//メニューを消す
	public void menu_out()
	{
		// Already hidden: repeated calls do nothing.
		if( !menu_in_flag ) return;

		set_end_anim();
		set_enable_touch( false );
		set_visible_text_all( false );
		menu_in_flag = false;
		menu_status = (int)eSTATUS_MODE.MENU_OUT;
	}

	//メニューボタンの表示
	public void set_menu_btn( bool flag )
	{
		menu_object[ (int)eOBJECT_ID.BTN_MENU ].SetVisible( flag, false );
		menu_object[ (int)eOBJECT_ID.BTN_MENU ].SetTouchEnabled( flag );
	}

	//タイトルの設定
	public void set_title( float pos_x )
	{
		menu_object[ (int)eOBJECT_ID.TEXT ].SetUV( 0.0f, pos_x );
	}

	public void set_update( bool on )
	{
		init_flag = on;
	}

	/// <summary>
	/// Splits the fuel ratio across two bars: the first fills up to 1.0, and the second shows the
	/// part above full. The numerator is tinted cyan when over full and white otherwise. E.g. 1.3
	/// gives 1.0 and 0.3; 0.6 gives 0.6 and 0.
	/// </summary>
	private void SetGaugeNenryo(float rate)
	{
		float u_rate1 = rate;
		float u_rate2 = 0.0f;
		if(1.0f < u_rate1) {
			u_rate1 = 1.0f;
			u_rate2 = rate - 1.0f;
			number_object[(int)eNUM_ID.NENRYO_BUNSHI].SetColor(new Color(0.0f, 1.0f, 1.0f, 1.0f));
		} else {
			number_object[(int)eNUM_ID.NENRYO_BUNSHI].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		menu_object[(int)eOBJECT_ID.GAUGE_FUEL_01].SetSclX( u_rate1 );
		menu_object[(int)eOBJECT_ID.GAUGE_FUEL_02].SetSclX( u_rate2 );
	}

	/// <summary>
	/// Takes effect on the next update_normal.
	/// </summary>
	public void set_map_mode (bool mode)
	{
		map_mode = mode;
	}
}
