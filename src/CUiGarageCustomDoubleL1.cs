/// <summary>
/// Shows the opening panel for a chassis double modification, with the player's count of item
/// number 14 and two instruction lines. set_double_engine and set_double_cunit set one of two
/// mutually exclusive flags, and start_in_after reads them to choose the wording. With neither
/// setter called, the texts from the asset are left as they are. Either mode hides the unit panel
/// and writes into a text under the engine panel.
/// </summary>
public class CUiGarageCustomDoubleL1 : CUiPrefab
{
	//	改造後のステータス
	private Text[]	ms_text = new Text[(int)eTEXT_ID.MAX];
	private bool m_double_en;	//	ダブルエンジンか
	private bool m_double_cu;	//	ダブルＣＵか

	/****************************************************************
	 *	各パーツＩＤ設定
	 ****************************************************************/
	private enum eOBJECT_ID
	{
		WINDOW = 0,			// オブジェクトのTopパーツです
		EN_BASE,
		CU_BASE,
		MAX,
	};
	private enum eTEXT_ID
	{
		TEXT_METAM_NUM = 0,	// メタマイト数
		MAX,
	};

	public CUiGarageCustomDoubleL1()
	{
	}

	public override void initialize()
	{
		//	管理に追加
		CUiManager.add_prefab( this );
		m_double_en = false;
		m_double_cu = false;
	}

	public override void load()
	{
		//	読み込み予約
		CUiManager.load_file( "kuruma_kaizou_double_top", "textmesh" );
		return ;
	}
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "kuruma_kaizou_double_top" );

		//	気にせず描画は
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_tokugigousei_tokugisentaku" ) );
		menu_object[ (int)eOBJECT_ID.EN_BASE ] = new GameObject2( menu_prefab.FindObject( "engine" ) );
		menu_object[ (int)eOBJECT_ID.CU_BASE ] = new GameObject2( menu_prefab.FindObject( "unit" ) );

		//	パーツ情報
		ms_text[(int)eTEXT_ID.TEXT_METAM_NUM] = Text.Find( menu_prefab, "kuruma_metam_num" );	// メタマイト数

		// The count is read once in create and does not follow changes while the panel stays open,
		// since update does nothing.
		ms_text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText( UserWork.GetItemNum( 14 ) );	//	アイテムの所持数
	}
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_kaizou_double_top" );
		menu_prefab.Delete();

		return ;
	}

	/// <summary>
	/// Both branches hide CU_BASE and write under EN_BASE; only the wording differs. A setter
	/// called after this has no effect until the next start_in_after.
	/// </summary>
	public override void start_in_after() {
		if( m_double_en )
		{
			menu_object[ (int)eOBJECT_ID.CU_BASE ].SetVisible( false,false );
			Text.Find( menu_object[ (int)eOBJECT_ID.EN_BASE ], "text_bg_first01_engine" ).SetText(  "はじめに、ダブルエンジン化を行いたい、\r\n改造対象となるシャシーを選択してください。" );
			Text.Find( menu_prefab, "text_bg_first02" ).SetText( "ダブルエンジン化を行うには、\r\n『メタマイト』と言うアイテムが必要です。" );
		}
		if( m_double_cu )
		{
			menu_object[ (int)eOBJECT_ID.CU_BASE ].SetVisible( false,false );
			Text.Find( menu_object[ (int)eOBJECT_ID.EN_BASE ], "text_bg_first01_engine" ).SetText(  "はじめに、ダブルCユニット化を行いたい、\r\n改造対象となるシャシーを選択してください。" );
			Text.Find( menu_prefab, "text_bg_first02" ).SetText( "ダブルＣユニット化を行うには、\r\n『メタマイト』と言うアイテムが必要です。" );
		}
	}
	public override void update()
	{
		//	気にせず描画は
		// 更新では何もしない
		return ;
	}

	public void set_double_engine()
	{
		m_double_en = true;
		m_double_cu = false;
	}
	public void set_double_cunit()
	{
		m_double_en = false;
		m_double_cu = true;
	}
}
