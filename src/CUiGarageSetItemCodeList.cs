/*
 * Scrolling list prefab whose number of rows is fixed when it is created. initialize registers it
 * with CUiManager and stores the row count. load reads three layout files, and create builds the
 * list area and a CUiScroll with that many rows. update forwards each frame to the scroll.
 * release_after undoes the registration, the files, the object and the scroll.
 */
using UnityEngine;

/*---------------------------------------------------------------------------*/
// プレゼントコードリスト
/*---------------------------------------------------------------------------*/
public class CUiGarageSetItemCodeList : CUiPrefab
{
	// メンバ定義
	private int					m_scroll_num;			// スクロール数

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetItemCodeList()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize(int scroll_num = 1)
	{
		CUiManager.add_prefab(this);
		// Stored before create runs, because create uses it to size the scroll. The default is one
		// row.
		m_scroll_num = scroll_num;
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    ファイル読み込み
	/*------------------------------------------------------------------------*/
	public override void load()
	{
		CUiManager.load_file("option_scroll_top", null);
		CUiManager.load_file("dummy", null);
		CUiManager.load_file("option_itemcode_list", null);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    オブジェクト生成
	/*------------------------------------------------------------------------*/
	public override void create()
	{
		menu_prefab = CUiManager.create_object("option_scroll_top");

		menu_object = new GameObject2[1];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		
		scroll = new CUiScroll();
		// The scroll is created only here and never rebuilt, so the row count is fixed after
		// create.
		scroll.initialize(0, SCROLL_TYPE.NORMAL, m_scroll_num, 100, menu_prefab, "option_itemcode_list");
		scroll.set_scroll_rest(11, 134, 1125, 629);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    開放（後）
	/*------------------------------------------------------------------------*/
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("option_scroll_top");
		CUiManager.release_file("dummy");
		CUiManager.release_file("option_itemcode_list");

		menu_prefab.Delete();
		scroll.release();
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public override void update()
	{
		// The scroll is only created in create.
		scroll.update();
	}

	// オブジェクトID
	private enum eOBJECT_ID
	{
		WINDOW = 0,			// エリア
		MAX,
	}
}
