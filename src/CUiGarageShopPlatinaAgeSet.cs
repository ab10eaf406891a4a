/*
 * Shows the birthday entry window for coin purchases and keeps the year and month as raw strings
 * for CUiGarageShopPlatina to read and validate. Keyboard results arrive through set_year and
 * set_month. Each stores the text but updates the on-screen field only when is_normal() is true,
 * and start_in_after writes the stored strings out again so the display catches up.
 */
using UnityEngine;

public class CUiGarageShopPlatinaAgeSet : CUiPrefab
{
	/// <summary>
	/// Raw text as typed; nothing here parses or range-checks it.
	/// </summary>
	string m_year = string.Empty;
	string m_month = string.Empty;

	//-------------------------------------------------------
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_OK,
		BTN_CANCEL,
		MAX,
	}
	//-------------------------------------------------------

	// -------------------------------------------------------
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	// -------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file("shop_nenrei", "textmesh");
	}
	// -------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_nenrei");
		Text.Find(menu_prefab, "text_win_nenrei01").SetText("あなたの年齢で一ヶ月に購入できる金額がきまっています。\r\n必ず正しい生年月日を入力してください。\r\n※年は西暦で入力してください。\r\n16歳未満\u3000\u3000\u3000\u3000\u3000一ヶ月\u30005,000円まで\r\n16歳以上19歳以下\u3000一ヶ月\u300020,000円まで\r\n20歳以上\u3000\u3000\u3000\u3000\u3000金額制限はありません");
		// The second message and both input fields start empty.
		Text.Find(menu_prefab, "text_win_nenrei02").SetText(string.Empty);

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("win_nenrei"));
		menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(menu_prefab.FindObject("btn_dialog_ok"));
		menu_object[(int)eOBJECT_ID.BTN_CANCEL] = new GameObject2(menu_prefab.FindObject("btn_dialog_cancel"));

		Text.Find(menu_prefab, "textarea_mess_year").SetText(string.Empty);
		Text.Find(menu_prefab, "textarea_mess_month").SetText(string.Empty);

		// Only the OK and cancel buttons are listed in visible_object; the window is not.
		visible_object = new GameObject2[2];
		visible_object[0] = menu_object[(int)eOBJECT_ID.BTN_OK];
		visible_object[1] = menu_object[(int)eOBJECT_ID.BTN_CANCEL];
	}
	// -------------------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("shop_nenrei");
		menu_prefab.Delete();
	}
	//-------------------------------------------------------
	public override void start_in_before()
	{
		menu_object[(int)eOBJECT_ID.BTN_OK].StopAnim(false);
		menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim(false);
	}
	//-------------------------------------------------------
	public override void start_in_after()
	{
		// Reapplies values stored while is_normal() was false, so they reach the display.
		set_year(m_year);
		set_month(m_month);
	}
	// -------------------------------------------------------
	public override void update()
	{
	}

	// -------------------------------------------------------
	internal void set_year(string text)
	{
		m_year = text;
		// When is_normal() is false, only the stored value changes; start_in_after shows it later.
		if (!is_normal())
		{
			return;
		}
		Text.Find(menu_prefab, "textarea_mess_year").SetText(text);

	}
	// -------------------------------------------------------
	internal string get_year()
	{
		return m_year;
	}
	// -------------------------------------------------------
	internal void set_month(string text)
	{
		m_month = text;
		if (!is_normal())
		{
			return;
		}
		Text.Find(menu_prefab, "textarea_mess_month").SetText(text);
	}
	
	// -------------------------------------------------------
	internal string get_month()
	{
		return m_month;
	}
}
