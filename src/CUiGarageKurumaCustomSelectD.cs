/*
 * Shows the cost of the customisation in the purchase window. create binds the "kuruma_hiyou_num"
 * text and applies any cost set earlier. set_hiyou stores the cost and prints it in red when the
 * player's gold cannot cover it.
 */
using UnityEngine;

//===================================================================
//パーツ編集 購入ウィンドウ
//===================================================================
public class CUiGarageKurumaCustomSelectD : CUiPrefab {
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
		TEXT_HIYOU,	// 費用

		MAX,
	};

	//=============================================
	// 変数
	//=============================================
	private int m_hiyou;	//費用

	//テキスト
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
		CUiManager.load_file( "left_under06", "textmesh" );
	}

	//---------------------------------------------
	// オブジェクト作成
	//---------------------------------------------
	public override void create()
	{
		//prefab作成
		menu_prefab = CUiManager.create_object( "left_under06" );

		//オブジェクト作成
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_left_top_under06" ) );

		//テキストオブジェクトの取得
		m_text[ (int)eTEXT_ID.TEXT_HIYOU ] = Text.Find( menu_prefab, "kuruma_hiyou_num" );

		// Applies the cost cached by any earlier set_hiyou call; without one it is 0.
		set_hiyou( m_hiyou );
	}

	//---------------------------------------------
	// release後処理
	//---------------------------------------------
	public override void release_after() {
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "left_under06" );

		menu_prefab.Delete();
	}

	//---------------------------------------------
	//毎フレーム実行
	//---------------------------------------------
	public override void update() {
	}

	//--------------------------------------
	// 合成に必要な所持金を設定
	//--------------------------------------
	public void set_hiyou( int hiyou ) {
		m_hiyou = hiyou;

		//出来上がってなければできない
		if( menu_prefab == null ) {
			return;
		}

		// Only a cost above the player's gold turns red. For example, 500 against 400 gold prints
		// <color="red">500</color>, while 500 against 500 prints plain 500.
		if( hiyou > UserWork.Gold ) {
			m_text[ (int)eTEXT_ID.TEXT_HIYOU ].SetText( "<color=\"red\">" + m_hiyou + "</color>" );
		} else {
			m_text[ (int)eTEXT_ID.TEXT_HIYOU ].SetText( m_hiyou );
		}
	}
}
