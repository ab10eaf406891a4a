/*
 * Shows the scrolling list of sort kinds for the sort dialog. CUiGarageSort adds kinds with
 * add_sort_list before create, and create makes one row per added kind, labelled through
 * m_ListKind. The list starts greyed with touch off, and set_enable switches it on and off as
 * levels are opened and chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CUiGarageSortList : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,				//ウィンドウ背景
		MAX
	}
	/// <summary>
	/// Indexed by sort kind value: index 27 is the label for the no-sort kind, and 28 is an empty
	/// string.
	/// </summary>
	private string[] m_ListKind = new string[]
	{
		"レアリティ",
		"入手順",
		"合成レベル",
		"重量",
		"戦闘力",
		"基本SP",
		"特性Lv",
		"穴の数",
		"攻撃力",
		"守備力",
		"連射速度",
		"会心率",
		"積載量",
		"攻撃ボーナス",
		"守備ボーナス",
		
		"Lv",
		"腕力",
		"走力",
		"男らしさ",
		"戦闘レベル",
		"運転レベル",
		"武器レベル",
		
		"ログイン",
		"登録日",
		"ランク",
		"総獲得賞金",
        
        "レンタルキャラLv",
		
		"未設定",
		string.Empty
	};
	/// <summary>
	/// Row order of the list. It must be filled before create, because create sizes the scroll from
	/// its count.
	/// </summary>
	private List<int> m_List = new List<int>();
	
	public CUiGarageSortList()
	{
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("list_sortdialog_area", null);
		
        CUiManager.load_file("list_cursor02", null);
        CUiManager.load_file("list_sokoitem_list", null);
	}
	
	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("list_sortdialog_area");
		
		this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX]
		{
			//ウィンドウ背景初期設定
			new GameObject2(menu_prefab.FindObject("list_listarea")),
		};

		this.scroll = new CUiScroll();
		this.scroll.initialize(0, SCROLL_TYPE.CURSOR, m_List.Count,
			80, menu_prefab, "list_sokoitem_list");
		
		for (int i = 0, ct = m_List.Count; i < ct; i++)
		{
            int id = m_List[i];
			GameObject2 ltObject = scroll.get_list_object(i);
            ltObject.FindText("list06_sokoitem_listitem").SetText(m_ListKind[id]);
			ltObject.FindText("list06_sokoitem_listitemnum02").SetText(string.Empty);
		}
		
		scroll.set_scroll_rest(564, 112,1113,540);
		//キー操作をoffにする
		set_enable(false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_sortdialog_area");

		this.menu_prefab.Delete();

		scroll.release();
	}

	/// <summary>
	/// 演出スタート画面立ち上げ後
	/// </summary>
	public override void start_in_after()
	{
		//キー操作をoffにする
		set_enable(false);
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public override void update()
	{
	}

    public void add_sort_list(int kind)
    {
		m_List.Add(kind);
    }
	/// <summary>
	/// On gives full colour and turns on scroll updates and touch. Off dims the window and rows to
	/// half brightness and turns all three off.
	/// </summary>
	public void set_enable(bool state)
	{
		if (state == true)
		{
			menu_object[(int)eOBJECT_ID.WINDOW].SetColorRGB(new UnityEngine.Color(1.0f,1.0f,1.0f,1.0f));
			scroll.set_color_RGB(new UnityEngine.Color(1.0f,1.0f,1.0f,1.0f));
			scroll.set_enable_update(true);
			scroll.set_enable_touch_all(true);
			scroll.set_touch(true);
		}
		
		if (state == false)
		{
			menu_object[(int)eOBJECT_ID.WINDOW].SetColorRGB(new UnityEngine.Color(0.5f,0.5f,0.5f,1.0f));
			scroll.set_color_RGB(new UnityEngine.Color(0.5f,0.5f,0.5f,1.0f));
			scroll.set_enable_update(false);
			scroll.set_enable_touch_all(false);
			scroll.set_touch(false);
		}
	}
	
	/// <summary>
	/// Reads the row from the scroll's current selection. The overload below takes the row index
	/// directly instead.
	/// </summary>
	public int get_press_button_sort_kind()
	{
		int select = scroll.get_select_item();
		
		return m_List[select];
	}
	
	public int get_press_button_sort_kind(int sel)
	{
		return m_List[sel];
	}
}
