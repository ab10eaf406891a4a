/*
 * Shows the right side of the card warehouse screen: a scroll list of owned cards plus the compose
 * and discard buttons. The enable state of each button is stored in a field as well, so it can be
 * set before the prefab exists and then applied in start_in_after. Both create and
 * re_create_scroll count the five card slots and disable compose when none of them holds a card.
 */
using UnityEngine;

/**
* @brief 倉庫画面（切り札右表示）
*/
public class CUiGarageWareHouseKirihudaR : CUiPrefab
{
	enum eOBJECT_ID : int
	{
		WINDOW = 0,
		BTN_GOUSEI,
		BTN_HAKI,

		MAX
	}

	/// <summary>
	/// These flags keep the last requested state of each button so that start_in_after can reapply
	/// it.
	/// </summary>
	private bool m_enable_btn_gousei;
	private bool m_enable_btn_haki;
	
	public CUiGarageWareHouseKirihudaR()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_enable_btn_gousei = true;
		m_enable_btn_haki = true;
	}

	public override void load()
	{
		CUiManager.load_file("list_sokokirihuda_area", null);
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_sokoitem_list", null);
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_sokokirihuda_area");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI] = new GameObject2(menu_prefab.FindObject("btn_2R_gouse"));
		menu_object[(int)eOBJECT_ID.BTN_HAKI] = new GameObject2(menu_prefab.FindObject("btn_2L_haki"));
		
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_SOKO_KIRIFUDA, menu_prefab, 0, 100);
		// 切り札の個数分のスクロールリストがいる
		scroll.set_scroll_rest(579, 174, 1122, 582);

		// 切り札を１枚も所持していなければ合成できない
		int count = 0;
		for(int i = 0, max = 5; i < max; ++i)
		{
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(i);
			if(kirifuda.itemId != 0) ++count;
		}

		// This check can only disable compose, never enable it; turning it on again depends on
		// set_enable_btn_gousei being called.
		if(count < 1) set_enable_btn_gousei(false);
	}

	public override void start_in_after()
	{
		set_enable_btn_gousei(m_enable_btn_gousei);
		set_enable_btn_haki(m_enable_btn_haki);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_sokokirihuda_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_sokoitem_list");
		menu_prefab.Delete();
		scroll.release();
	}

	/**
	* スクロールのアイテム数を取得します
	*/
	public int get_scroll_num()
	{
		// This returns -1 until the prefab exists.
		if(is_create() == false) return -1;
		return scroll.get_max_list();
	}

	/**
	* スクロールの選択中のアイテムIDを取得します
	*/
	public int get_select_id()
	{
		if(is_create() == false) return -1;
		// This returns -1 when the list is empty, so callers can treat any negative value as "no
		// selection".
		if(scroll.get_max_list() <= 0) return -1;

		return scroll.get_select_id();
	}

	public void re_create_scroll(int cursor = 0)
	{
		if(scroll != null)
		{
			scroll.release();
			scroll = null;
		}
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_SOKO_KIRIFUDA, menu_prefab, 0, 100);
		// The new scroll copies the current touch state, because the old scroll is released with
		// its settings.
		scroll.set_list_touch_enable(get_enable_scroll_button());
		scroll.set_scroll_rest(579, 174, 1122, 582);

		scroll.set_cursor(cursor);

		// 切り札を１枚も所持していなければ合成できない
		int count = 0;
		for(int i = 0, max = 5; i < max; ++i)
		{
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(i);
			if(kirifuda.itemId != 0) ++count;
		}

		if(count < 1) set_enable_btn_gousei(false);
	}

	public void set_enable_btn_gousei(bool flag)
	{
		m_enable_btn_gousei = flag;
		// Before create runs, only the flag is stored. A disabled button loses touch and is tinted
		// grey at half brightness.
		if(menu_prefab == null) return;
		
		if(flag == true)
		{
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}

	public void set_enable_btn_haki(bool flag)
	{
		m_enable_btn_haki = flag;
		if(menu_prefab == null) return;
		
		if(flag == true)
		{
			menu_object[(int)eOBJECT_ID.BTN_HAKI].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_HAKI].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_HAKI].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_HAKI].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}
}
