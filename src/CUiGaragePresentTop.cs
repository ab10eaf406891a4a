/*
 * Wraps the present-list prefab for CUiGaragePresent. It loads the prefab's files and builds its
 * window, and it gives the owner setters for the page counter, each row's text and check mark, and
 * the receive button state. Rows live in a CUiScroll that create_scroll rebuilds for each page.
 * The row setters do nothing while no scroll or matching row exists.
 */
using UnityEngine;

/// <summary>
/// ■ プレゼント一覧の表示画面
/// </summary>
public class CUiGaragePresentTop:CUiPrefab
{
	private enum eOBJECT_ID : int
	{
		WINDOW = 0,
		MAX,
	}
	
	public CUiGaragePresentTop()
	{
		
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	
	/// ■ アセット読み込み
	public override void load()
	{
		CUiManager.load_file("present");
		CUiManager.load_file("dummy");
		CUiManager.load_file("present_list");
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("present");
		menu_object = new GameObject2[1];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		// The scrollbar parts start hidden, and the counter starts blank, until create_scroll and
		// set_page supply real values.
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),false);
		UT.SetVisible(menu_prefab.FindObject("list_bar_naka"),false);
		
		set_page(-1,-1);
	}
	
	public override void release_after()
	{
		CUiManager.release_file("present");
		CUiManager.release_file("dummy");
		CUiManager.release_file("present_list");
		CUiManager.remove_prefab(this);
		
		menu_prefab.Delete();
		if( scroll != null )
		{
			scroll.release();
		}
	}

	public override void update()
	{
		//--- 受け取りボタンをチュートリアルの対象にする ---
		if (Menu.m_tutorial_btn==Menu.TUTORIAL_BTN.PRESENT_GET)
		{
			// Each frame during the matching tutorial step, the receive button is registered as
			// the tutorial target.
			Menu.SetTutorialButton(menu_prefab.FindObject("btn_present_ikatu"));
		}
	}

	/// ■ 中身のスクロールの作成
	public void create_scroll(int max_scroll)
	{
		if(scroll != null)
		{
			scroll.release();
			scroll = null;
			UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),false);
			UT.SetVisible(menu_prefab.FindObject("list_bar_naka"),false);
		}
		
		// An empty page leaves no scroll and keeps the bar hidden, so set_item and set_check
		// return early.
		if( max_scroll == 0 )
		{
			return;
		}
		
		scroll = new CUiScroll();
		scroll.initialize(0,SCROLL_TYPE.NORMAL,max_scroll,100,menu_prefab,"present_list");
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),true);
		UT.SetVisible(menu_prefab.FindObject("list_bar_naka"),true);
		scroll.set_scroll_rest(11, 158, 1125, 520);
	}

	/// ■ ページ数の表示
	/// 1,1表示と-1,-1表示ができます。
	public void set_page(int page,int max_page)
	{
		Text text = null;
		// A negative page or max_page clears that number instead of printing it; create() relies
		// on this to start with a blank counter.
		text = Text.Find(menu_prefab,"text_num_bunshi");
		if(text != null)
		{
			text.SetText((page >= 0 ) ? page.ToString() : string.Empty );
		}
		
		text = Text.Find(menu_prefab,"text_num_bunbo");
		if(text != null)
		{
			text.SetText((max_page >= 0 ) ? max_page.ToString() : string.Empty );
		}
	}

	/// ■ 各アイテムのプレゼント表示
	public void set_item(int index,AGPresent obj)
	{
		if( scroll == null )
		{
			return;
		}
		// Indexes past the current scroll's rows are ignored rather than read.
		if( index >= scroll.get_max_list() )
		{
			return;
		}
		GameObject2 item_prefab = scroll.get_list_object(index);
		if( item_prefab == null )
		{
			return;
		}
		
		Text.Find(item_prefab,"text_present_naiyou").SetText(obj.title);
		Text.Find(item_prefab,"text_present_item").SetText(DATA.GetItemText(obj.item_id,obj.item_num));
		Text.Find(item_prefab,"text_num_jikan").SetText(UserWork.GetLastLoginTimeString(AGAPI.Obj2DateTime(obj.created_time)));
	}

	/// ■ チェックボックスのON・OFF表示
	public void set_check(int index,bool flag)
	{
		if( scroll == null )
		{
			return;
		}
		if( index >= scroll.get_max_list() )
		{
			return;
		}
		
		GameObject obj = scroll.get_list_object(index).FindObject("present_check");
		if( obj == null )
		{
			return;
		}
		UT.SetVisible(obj,flag);
	}
	
	/// ■ プレゼント受け取りボタンを有効化・無効化する
	public void set_receive_enable(bool flag)
	{
		GameObject2 btn = new GameObject2(menu_prefab.FindObject("btn_present_ikatu"));
		// Both the colour and touch input change, so a greyed button cannot start a receive.
		btn.SetColorRGB( flag ? Color.white : Color.gray );
		btn.SetTouchEnabled(flag);
	}
	
}
