/*
 * Shows one of two legal notice windows over the shop, chosen by the select value passed to
 * initialize: 0 or 1 picks both the Html page and the title text. initialize also registers the
 * prefab and puts it on LAYER.USER_1. create builds a UI camera for that layer, and release_after
 * deletes it. The Html instance is updated every frame and deleted when the window is released.
 */
using UnityEngine;

//プラチナ購入の法定表示画面クラス
public class CUiGarageShopPlatinaTextRule : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,				//ウィンドウ
		BAR,				//スクロールバー
		BTN_CLOSE,			//閉じるボタン

		MAX,
	}

	private enum eTEXT_ID
	{
		TEXT_TITLE,			// タイトルメッセージ
		TEXT_RULE,			// ルールメッセージ

		MAX,
	}

	private Html	m_Html	    = null;		//表示用HTMLインスタンス
	private Text[]	m_MenuText	= new Text[(int)eTEXT_ID.MAX];//メニュー用テキスト配列
	/// <summary>
	/// Only 0 and 1 are handled. Any other value leaves m_Html null and leaves the title untouched.
	/// </summary>
	private int		m_select;				// 0:資金決済法に基づく表示 1:特定商取引に基づく表示
	private UnityEngine.Camera moveCamera;	//表示用カメラ

	public CUiGarageShopPlatinaTextRule()
	{
	}

	public void initialize(int select)
	{
		m_select = select;
		// The page is chosen here, before registration, so the Html object exists from the first
		// update.
		if (m_select == 0)
			m_Html = new Html("fund/sikinkessai", 209, 153, 211, 157);
		if (m_select == 1)
			m_Html = new Html("specified/tokuteishoutorihiki", 209, 153, 211, 157);

		CUiManager.add_prefab(this);
        // Must match the layer given to the camera made in create, or that camera would not render
        // this window.
        set_layer(LAYER.USER_1);
	}

	public override void load()
	{
		CUiManager.load_file("shop_tokutei", null);
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_tokutei");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX] {
			new GameObject2(menu_prefab.FindObject("win_tokutei")),
			new GameObject2(menu_prefab.FindObject("list_scrollbar")),
			new GameObject2(menu_prefab.FindObject("btn_close")),
		};
		// The scrollbar stays hidden, and only the close button is listed in visible_object.
		menu_object[(int)eOBJECT_ID.BAR].SetVisible(false, false);
		visible_object = new GameObject2[1] { menu_object[(int)eOBJECT_ID.BTN_CLOSE] };

		m_MenuText[(int)eTEXT_ID.TEXT_TITLE] = menu_prefab.FindText( "text_win_tokutei01" );
		m_MenuText[(int)eTEXT_ID.TEXT_RULE]  = menu_prefab.FindText( "text_win_tokutei02" );

		//カメラオブジェクトを追加
		moveCamera = GL.AddCameraUiEx(" for PlatinaRule", LAYER.USER_1);
	    // Depth 5 decides the draw order of this camera against other cameras.
	    moveCamera.depth = 5.0f;

		if (m_select == 0)
		{
		 	m_MenuText[(int)eTEXT_ID.TEXT_TITLE].SetText( "資金決済法に基づく表示"  );		// 資金決済法に基づく表示
			// The rule text is blanked because the notice body comes from the Html page, not from
			// this text mesh.
			m_MenuText[(int)eTEXT_ID.TEXT_RULE].SetText( "" );
		}
		if (m_select == 1)
		{
		 	m_MenuText[(int)eTEXT_ID.TEXT_TITLE].SetText( "特定商取引に基づく表示"  );		// 特定商取引に基づく表示
			m_MenuText[(int)eTEXT_ID.TEXT_RULE].SetText( "" );
		}
	}

	public override void release_after()
	{
		if (m_Html != null)
		{
			// Setting the field to null after Delete keeps update and a second release from using
			// the deleted page.
			m_Html.Delete();
			m_Html = null;
		}

		CUiManager.remove_prefab(this);
		CUiManager.release_file("shop_tokutei");
		menu_prefab.Delete();

		//カメラオブジェクトを削除
		GL.DeleteCameraEx(moveCamera);
	}

	public override void start_in_before()
	{
		// Stops the scrollbar and close button animations before the window animates in.
		menu_object[(int)eOBJECT_ID.BAR].StopAnim(false);
		menu_object[(int)eOBJECT_ID.BTN_CLOSE].StopAnim(false);
	}

	//HTML表示の更新
	public override void update()
	{
		// With a select other than 0 or 1 there is no page, so nothing is updated.
		if (m_Html != null)
		{
			m_Html.Update();
		}
	}
}
