/*
 * Fills a garage panel with figures for one vehicle: its CalcSekisai value, its SpMax, the summed
 * weapon power of the parts in soubi slots 5 to 9, and CalcSekisai minus CalcWeight. initialize
 * registers the panel with CUiManager. load and create load and instantiate the prefab, bind its
 * six text fields and fill them with fixed strings. release_after undoes the registration, the
 * file load and the instance. set_kuruma_status stores the serial and writes real values only once
 * the prefab exists. start_in_after replays the stored serial, so a serial set before creation
 * still reaches the display.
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
//	車庫画面　車両装備内容表示
//-----------------------------------
public class CUiGarageKurumaEquipD : CUiPrefab
{
	enum eTEXT_ID
	{
		TEXT_SEKISAI_NUM = 0,
		TEXT_SP_NUM,	
		TEXT_SENNTOU_NUM,
		TEXT_NOKORI_NUM,
		TEXT_PLAS,
		TEXT_SPBONUS_NUM,
		MAX
	};
	enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	};

	/// <summary>
	/// Last serial passed to set_kuruma_status, starting at 0; start_in_after reuses it to refresh
	/// the texts.
	/// </summary>
	int				m_serial;
	
	Text[]			m_text = new Text[(int)eTEXT_ID.MAX];
	
	//
	//	初期化
	//	はじめに１回実行
	//
	public override void initialize(){
		CUiManager.add_prefab( this );
		m_serial = 0;
	}
	//
	//	データの外部ロード
	//	戦車を呼び出すたびに実行
	//
	public override void load(){
		CUiManager.load_file( "left_under04_partsg", "textmesh" );
	}
	
	//
	//	生成処理
	//	戦車を呼び出すたびの実行
	//	rendermanagerの処理の後に実行
	//
	public override void create(){

		//	読み込んだprefabを生成
		menu_prefab = CUiManager.create_object( "left_under04_partsg" );
		
		//	内部にあるオブジェクトを取得
		menu_object  = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("bg_left_top_under04") );
		//	内部にあるテキストを取得
		FindList.Text( menu_prefab , ref m_text , 
								  new FindList ( (int)eTEXT_ID.TEXT_SEKISAI_NUM		, "kuruma_sekisai_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SP_NUM			, "kuruma_SP_num"		        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SENNTOU_NUM		, "kuruma_senntou_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_NOKORI_NUM      , "kuruma_nokori_num"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_PLAS			, "kuruma_SPBonus_plus"	        ),
								  new FindList ( (int)eTEXT_ID.TEXT_SPBONUS_NUM     , "kuruma_SPBonus_num"	        )
								);
		//	テキストを設定したい場合
		m_text[(int)eTEXT_ID.TEXT_SEKISAI_NUM].SetText( "0874" );
		m_text[(int)eTEXT_ID.TEXT_SP_NUM].SetText( "0874" );
		m_text[(int)eTEXT_ID.TEXT_SENNTOU_NUM].SetText( "0874" );
		m_text[(int)eTEXT_ID.TEXT_NOKORI_NUM].SetText( "0874" );
		m_text[(int)eTEXT_ID.TEXT_SPBONUS_NUM].SetText( "0874" );
		m_text[(int)eTEXT_ID.TEXT_PLAS].SetText( "" );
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
		CUiManager.release_file( "left_under04_partsg" );
		//	生成物を解放
		if( menu_prefab != null ){
			menu_prefab.Delete();
		}
	}
	
	//
	//	出現処理が終わったらやる処理
	//
	public override void start_in_after(){
		set_kuruma_status( m_serial );
	}

	//	車両のステータスをセットする
	public void set_kuruma_status( s32 serial)
	{
		m_serial = serial;
		// Before create the texts are not bound, so only the serial is kept here and shown later
		// from start_in_after.
		if( menu_prefab != null )
		{
			valnetor.GDTank kurumaData = new valnetor.GDTank(serial);

		    // The value is kept in hundredths: a CalcSekisai of 12345 becomes 123.45, and "f"
		    // formats it with two decimals under the invariant culture.
		    m_text[(int)eTEXT_ID.TEXT_SEKISAI_NUM].SetText( ( kurumaData.CalcSekisai() * 0.01f ).ToString( "f" ).ToString() );
			m_text[(int)eTEXT_ID.TEXT_SP_NUM].SetText( kurumaData.SpMax() );
            m_text[(int)eTEXT_ID.TEXT_SENNTOU_NUM].SetText( Gousan( serial ) );
			// Same scaling applied to the remainder: CalcSekisai 12345 and CalcWeight 10000 give
			// 23.45.
			m_text[(int)eTEXT_ID.TEXT_NOKORI_NUM].SetText( ( ( kurumaData.CalcSekisai() - kurumaData.CalcWeight() ) * 0.01f ).ToString("f").ToString() );
			// This field receives the same difference without the 0.01 scaling, so the example
			// above shows 2345.
			m_text[(int)eTEXT_ID.TEXT_SPBONUS_NUM].SetText( kurumaData.CalcSekisai() - kurumaData.CalcWeight() );
		}
	}
	private int Gousan( int serial )
	{
		int weaponTotalPower = 0;
		valnetor.GDTank kurumaData = new valnetor.GDTank(serial);
		// Sums soubi[5] to soubi[9] and skips entries of 0 or below: slots holding 12, 0, 7, -1, 0
		// add only the parts with serials 12 and 7, and with no such parts the result is 0.
		for( int i = 0 ; i < 5 ; i++ )
		{

			int weaponSerial = kurumaData.gd_tank.soubi[ 5 + i ];
			if( weaponSerial <= 0 ) continue;

			//	武器一個一個の攻撃力可変項目　武器修正、弾修正
			_ST_ITEM st_item = UserWork.GetParts( weaponSerial );
			weaponTotalPower += st_item.CalcWeaponTotalPower();
		}
		
		return weaponTotalPower;
	}
};
