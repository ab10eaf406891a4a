/*
 * Scrolling list that lays out its entries two per row, under a title. The title and entry count
 * are stored, so they can be applied once the prefab exists. create reapplies the title, and
 * start_in_after rebuilds the scroll. Each entry's button gets the id 1000 plus the entry's index.
 */
using UnityEngine;

/*---------------------------------------------------------------------------*/
// ヘルプリスト
/*---------------------------------------------------------------------------*/
public class CUiGarageSetHelpList : CUiPrefab
{
	// メンバ定義
	private int					m_scroll_num;			// スクロール数
	private int					m_scroll_pos;			// スクロール位置
	/// <summary>
	/// Cached so that a title set before create is shown when create runs.
	/// </summary>
	private string				m_title;				// タイトル

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetHelpList()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_title = string.Empty;
	}

	public void reset_scroll(int scroll_num)
	{
		// Stored even before the prefab exists, because start_in_after calls this again with the
		// stored value.
		m_scroll_num = scroll_num;

		if (menu_prefab == null) {
			return;
		}
		// The old scroll is released, so a refill does not keep rows from the previous content.
		if (scroll != null) {
			scroll.release();
			scroll = null;
		}
		// With zero entries no scroll is created and scroll stays null. set_help_text must not be
		// called in that case.
		if (m_scroll_num > 0) {
			scroll = new CUiScroll();
			// Rows are entries divided by two, rounded up. For example, 5 entries give (5+1)/2 = 3
			// rows.
			scroll.initialize(0, SCROLL_TYPE.NORMAL, (m_scroll_num + 1) / 2, 90, menu_prefab, "option_help_list");
			scroll.set_scroll_rest(11, 134, 1125, 629);
			// 末尾の数を２の倍数にする
			for (int i = m_scroll_num; i < (m_scroll_num + 1)/2*2; i++) {
				// Fills the unused last slot with an empty title, which hides it. With 5 entries
				// the loop runs once, for i = 5 (below 6); with 4 entries it does not run.
				set_help_text(i, string.Empty);
			}
		}
	}
	/*!-----------------------------------------------------------------------*/
	/// @brief    ファイル読み込み
	/*------------------------------------------------------------------------*/
	public override void load()
	{
		// All three files are released again in release_after.
		CUiManager.load_file("option_scroll_top", "textmesh");
		CUiManager.load_file("dummy", null);
		CUiManager.load_file("option_help_list", null);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    オブジェクト生成
	/*------------------------------------------------------------------------*/
	public override void create()
	{
		menu_prefab = CUiManager.create_object("option_scroll_top");

		menu_object = new GameObject2[1];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));

		set_title_text(m_title);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    開放（後）
	/*------------------------------------------------------------------------*/
	public override void release_after()
	{
		if (scroll != null) {
			scroll.release();
		}

		menu_prefab.Delete();
		CUiManager.release_file("option_scroll_top");
		CUiManager.release_file("dummy");
		CUiManager.release_file("option_help_list");
		CUiManager.remove_prefab(this);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    インイベント後処理
	/*------------------------------------------------------------------------*/
	public override void start_in_after()
	{
		// Rebuilds the scroll with the stored count. reset_scroll calls made before create
		// returned early.
		reset_scroll(m_scroll_num);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public override void update()
	{
	}


	public void set_title_text(string title)
	{
		m_title = title;
		// Before create, only the cached value changes.
		if (menu_prefab != null) {
			Text text_title = Text.Find(menu_prefab, "text_title");
			text_title.SetText(title);
		}
	}

	public void set_help_text(int number, string title)
	{
		// Entry n sits in row n/2: even n on the left, odd n on the right. For example, entry 5 is
		// row 2, right side.
		GameObject2 list = scroll.get_list_object(number / 2);
		GameObject2 help;
		Text text;
		if (number % 2 == 0) {
			// 左側
			help = new GameObject2(list.FindObject("btn_helpL"));
			text = Text.Find(list, "help_listnameL");
		} else {
			// 右側
			help = new GameObject2(list.FindObject("btn_helpR"));
			text = Text.Find(list, "help_listnameR");
		}
		// The list reports the button's number when it is pressed: 1000 + entry.
		help.m_obj.GetComponent<ControlButton>().m_id = 1000 + number;
		// An empty title scales the button to zero, which hides it. Any other title restores scale
		// 1, so reused rows reappear.
		if (title == string.Empty) {
			help.SetScl(0, 0);
		} else {
			help.SetScl(1, 1);
		}
		text.SetText(title);
	}

	internal void start_out()
	{
		// Sets the base-class mode. The owning screen then waits for is_end.
		mode = 7;
	}

	// オブジェクトID
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	}
}
