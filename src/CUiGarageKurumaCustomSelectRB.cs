/*
 * Shows the right-hand scrolling list of vehicle entries in a normal or red layout, chosen by the
 * flag passed to initialize. The flag must not change between load, create and release_after so
 * that the same layout file is loaded, built and released. create builds a CUiScroll starting at
 * the given serial, change_scroll rebuilds it for another serial, and get_select_id reports the
 * scroll's current selection.
 */
using UnityEngine;

using valnetor;

public class CUiGarageKurumaCustomSelectRB : CUiPrefab
{
	private bool is_red;
	private int m_serial = -1;

	public CUiGarageKurumaCustomSelectRB()
	{
	}

	public void initialize(int _serial = 0, bool _is_red = false)
	{
		CUiManager.add_prefab(this);

		m_serial = _serial;
		is_red = _is_red;
	}

	public override void load()
	{
		if (is_red)
		{
			CUiManager.load_file("list_kurumakaizo_area_red");
		}
		else
		{
			CUiManager.load_file("list_kurumakaizo_area");
		}

		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list");
	}

	public override void create()
	{
		if (is_red)
		{
			menu_prefab = CUiManager.create_object("list_kurumakaizo_area_red");
		}
		else
		{
			menu_prefab = CUiManager.create_object("list_kurumakaizo_area");
		}

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));

		scroll = new CUiScroll();
		eSCROLL_ID scrollid = eSCROLL_ID.SCROLL_TANK_INFO;
		int m_serial1 = m_serial;
		// Builds the scroll over the layout starting at the stored serial and sets its area to
		// 579, 174, 1122, 628; change_scroll repeats the same settings.
		scroll.initialize(scrollid, menu_prefab, 0, 100, m_serial1);
		scroll.set_scroll_rest(579, 174, 1122, 628);

	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		if (is_red)
		{
			CUiManager.release_file("list_kurumakaizo_area_red");
		}
		else
		{
			CUiManager.release_file("list_kurumakaizo_area");
		}

		menu_prefab.Delete();
		
		scroll.release();
	}
	
	// ----------------------------------------------------
	
	public void change_scroll(int serial)
	{
		// Releases the old scroll before building a new one, so this requires create to have run
		// already.
		scroll.release();
		scroll = new CUiScroll();
		eSCROLL_ID scrollid = eSCROLL_ID.SCROLL_TANK_INFO;
		scroll.initialize(scrollid, menu_prefab, 0, 100, serial);
		scroll.set_scroll_rest(579, 174, 1122, 628);
	}
	
	/**
	 * _indexの番号にあるパーツを返す（カテゴリー別の順序）
	 * レア順のindex以外不可
	 */
	public int get_select_parts(int _index)
	{
		GameObject2 obj = get_scroll().get_list_object(_index);
		// The value returned is the sub id stored on the row's main button.
		int sub_id = obj.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
		
		return sub_id;
	}
	
	/**
	 * スクロールで選択している メカパーツのシリアルを返す
	 */
	public int get_select_id()
	{
		// Returns −1 until the prefab has been created.
		if (!is_create())
		{
			return -1;
		}
		return scroll.get_select_id();
	}

	private enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	};
}
