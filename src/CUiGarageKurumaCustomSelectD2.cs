/*
 * Shows the status of a vehicle in the second purchase window: load capacity, SP, combat power,
 * remaining capacity and SP bonus. set_kuruma_status stores the vehicle id and fills the texts
 * when the prefab exists. start_in_after applies the stored id again, so an id set before create
 * still appears after the transition. Combat power is the sum of the weapon power of the parts
 * equipped in five equipment slots.
 */
using UnityEngine;

//===================================================================
//パーツ編集 購入ウィンドウ2
//===================================================================
internal class CUiGarageKurumaCustomSelectD2 : CUiPrefab  {
	//=============================================
	//定数
	//=============================================
	//オブジェクトの種類
	private enum eOBJECT_ID
	{
		WINDOW,		//ウィンドウ

		MAX,
	};

	private enum eTEXT_ID
	{
		TEXT_SEKISAI_NUM,	// 積載量
		TEXT_SP_NUM,		// SP

		TEXT_SENNTOU_NUM,	// 戦闘力
		TEXT_NOKORI_NUM,	// 残り積載量

		TEXT_PLAS,	// プラス
		TEXT_SPBONUS_NUM,		// SPボーナス

		MAX,
	};

	//=============================================
	// 変数
	//=============================================
	private int m_tank_id;

	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];	// テキスト

	//=============================================
	//メソッド
	//=============================================

	//---------------------------------------------
	//初期化
	//---------------------------------------------
	public override void initialize() 		{
		CUiManager.add_prefab( this );
	}

	//---------------------------------------------
	//prefab読み込み
	//---------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "left_under05_partsr", null );
	}

	//---------------------------------------------
	// オブジェクト作成
	//---------------------------------------------
	public override void create()
	{
		//prefab作成
		menu_prefab = CUiManager.create_object( "left_under05_partsr" );

		//オブジェクト作成
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_left_top_under05" ) );
		FindList.Text( menu_prefab, ref m_text, new FindList[ (int)eTEXT_ID.MAX ] {
		new FindList( ( int )eTEXT_ID.TEXT_SEKISAI_NUM,		"kuruma_sekisai_num" ),
		new FindList( ( int )eTEXT_ID.TEXT_SP_NUM,			"kuruma_SP_num" ),
		new FindList( ( int )eTEXT_ID.TEXT_SENNTOU_NUM,		"kuruma_senntou_num" ),
		new FindList( ( int )eTEXT_ID.TEXT_NOKORI_NUM,		"kuruma_nokori_num" ),
		new FindList( ( int )eTEXT_ID.TEXT_PLAS,			"kuruma_SPBonus_plus" ),
		new FindList( ( int )eTEXT_ID.TEXT_SPBONUS_NUM,		"kuruma_SPBonus_num" )
	} );

		// The "plus" label is cleared when the window is built and is not written anywhere else
		// here.
		m_text[ (int )eTEXT_ID.TEXT_PLAS ].SetText( string.Empty );
	}

	//---------------------------------------------
	// toransition開始後処理
	//---------------------------------------------
	public override void start_in_after() {
		set_kuruma_status( m_tank_id );
	}

	//---------------------------------------------
	// release後処理
	//---------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "left_under05_partsr" );
		if(menu_prefab != null) {
			menu_prefab.Delete();
		}
	}

	//--------------------------------------
	// 車両のステータスを設定
	//--------------------------------------
	public void set_kuruma_status(int tank_id) {
		m_tank_id = tank_id;
		if( menu_prefab != null ) {
			valnetor.GDTank tank = new valnetor.GDTank(tank_id);

			// Capacity is kept in hundredths and shown in fixed-point format, so 12345 displays as
			// 123.45.
			m_text[ (int)eTEXT_ID.TEXT_SEKISAI_NUM ].SetText((tank.CalcSekisai()*0.01f).ToString("f"));
			m_text[ (int)eTEXT_ID.TEXT_SP_NUM ].SetText( tank.SpMax() );
			m_text[ (int)eTEXT_ID.TEXT_SENNTOU_NUM ].SetText( SumSoubiBukiPower( tank_id ) );

			// The remaining capacity is capacity minus weight, scaled the same way. For example,
			// 12345 − 10000 shows 23.45.
			m_text[ (int)eTEXT_ID.TEXT_NOKORI_NUM ].SetText((( tank.CalcSekisai() - tank.CalcWeight()) * 0.01f).ToString("f"));
			// The bonus shows the same difference without the 0.01 scaling, so the example above
			// displays 2345.
			m_text[ (int)eTEXT_ID.TEXT_SPBONUS_NUM ].SetText( tank.CalcSekisai() - tank.CalcWeight() );
		}
	}

	//--------------------------------------
	// 車両に装着した武器の戦闘力を足す
	//--------------------------------------
	private int SumSoubiBukiPower( int tank_id ) {
		int power = 0;

		// 装備武器の武器戦闘力を足す
		valnetor.GDTank tank = new valnetor.GDTank( tank_id );
		for( int i = 0; i < 5; i ++ ) {
			// Only equipment slots 5 to 9 are counted. An id of 0 or below counts as an empty slot
			// and adds nothing.
			int parts_id = tank.gd_tank.soubi[ 5 + i ];
			if( parts_id > 0 ) {
				_ST_ITEM item_data = UserWork.GetParts( parts_id );
				power += item_data.CalcWeaponTotalPower();
			}
		}

		// The result is the plain sum. For example, weapons with power 120 and 80 in two of the
		// slots give 200.
		return power;
	}
}
