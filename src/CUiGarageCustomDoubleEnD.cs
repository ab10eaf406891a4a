/*
 * Shows a fixed modification cost next to a run button: 5 of item number 14 and 50000 gold, each
 * amount drawn in red when the player holds less. The button's touch state and tint come only from
 * a flag stored by init_run_enable. Both create and start_in_after apply that flag through
 * set_btn_run_enable, so it must be set before either of them runs. load reserves the asset,
 * create builds the objects and texts, and release_after unregisters and deletes them.
 */
using UnityEngine;

public class CUiGarageCustomDoubleEnD : CUiPrefab
{
	// タッチID
	public enum eBTN_ID
	{
		BTN_RUN = 501,	// 実行
	}

	// 実行ボタンの押下許可
	private bool	m_btn_run_enable;
	//	改造後のステータス
	private Text[]	ms_text = new Text[2];

	/****************************************************************
	 *	各パーツＩＤ設定
	 ****************************************************************/
	private enum eOBJECT_ID
	{
		WINDOW = 0,			// 全体枠
		BTN_OK,				// OKボタン
		MAX,
	};
	private enum eTEXT_ID
	{
		TEXT_METAM_NUM = 0,// メタマイト数
		TEXT_HIYOU_NUM,// 費用数
		MAX,
	};

	public CUiGarageCustomDoubleEnD()
	{
	}

	public override void initialize()
	{
		m_btn_run_enable = false;
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		CUiManager.load_file( "left_under02_d_engine", "textmesh" );
		return ;
	}
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "left_under02_d_engine" );

		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_left_top_under02" ) );
		menu_object[ (int)eOBJECT_ID.BTN_OK ] = new GameObject2( menu_prefab.FindObject( "btn_engine_run" ) );

		//	パーツ情報
		ms_text[(int)eTEXT_ID.TEXT_METAM_NUM] = Text.Find( menu_prefab, "kuruma_metam_num" );	// メタマイト数
		ms_text[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find( menu_prefab, "kuruma_hiyou_num" );	// 費用

		//	改造チェック
		if ( UserWork.GetItemNum( 14 ) < 5)
		{
			// メタマイトの不足
			ms_text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText("<color=\"red\">" + 5 + "</color>");		// [調整中しない]
		}
		else
		{
			// OK！
			ms_text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText( "5" );		// [調整中しない]
		}
		// Neither check changes the run button; a shortfall only turns the displayed amount red.
		if ( UserWork.Gold < 50000 )
		{
			// 費用の不足
			ms_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText("<color=\"red\">" + 50000 + "</color>");		// [調整中しない]
		}
		else
		{
			// OK！
			ms_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText( "50000" );		// [調整中しない]
		}

		//	実行ボタンの押下許可の設定
		set_btn_run_enable( m_btn_run_enable );
		
		return ;
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "left_under02_d_engine" );
		menu_prefab.Delete();

		return ;
	}
	public override void start_in_after()	{
		set_btn_run_enable( m_btn_run_enable );
	}

	public override void update()
	{
		//	気にせず描画は
		// 更新では何もしない
		return ;
	}

	/// <summary>
	/// Returns early until create has built menu_prefab. The value passed here changes the button
	/// only and is not kept in m_btn_run_enable.
	/// </summary>
	public void set_btn_run_enable( bool a_enable )
	{
		// 実行ボタンの押下許可を設定
		if (menu_prefab == null) return;
		
		
		if( a_enable ) {
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled( true );
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
		}else {
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled( false );
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		}
	}
	/// <summary>
	/// Only stores the flag; nothing changes on screen until the next create or start_in_after.
	/// </summary>
	public void init_run_enable( bool a_flag )
	{
		//	初期化
		m_btn_run_enable = a_flag;
	}
}
