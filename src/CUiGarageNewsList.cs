/*
 * Builds and fills the scrolling notice list for the garage notice screen. create() loads the page
 * prefab and then reapplies any list and badge values stored before the prefab existed. set_list
 * rebuilds one row per entry, choosing a text layout by image_id and queuing a banner texture for
 * each row. change_info clears the rows while a notice page is open.
 */
using System;
using UnityEngine;

/// <summary>
/// ■ お知らせ一覧画面
/// </summary>
public class CUiGarageNewsList:CUiPrefab
{
	private enum eOBJECT_ID : int
	{
		WINDOW = 0,
		MAX,
	}
	
	//-----------------------------------.
	private AGInformationDetail[] m_hmlMessage;
	private bool m_news_new = false;
	private bool m_event_new = false;


	/// ■ コンストラクタ
	public CUiGarageNewsList()
	{

	}
	
	
	/// ■ プレハブからインスタンス作成
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}
	
	/// ■ アセット読み込み
	public override void load()
	{
		CUiManager.load_file("htmlpage");
		CUiManager.load_file("htmlpage_list");
		CUiManager.load_file("dummy");
	}
	
	/// ■ プレハブからインスタンス作成
	public override void create()
	{
		menu_prefab = CUiManager.create_object("htmlpage");
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		// Replays the values that set_list and the badge setters stored while menu_prefab was
		// still null.
		set_list(m_hmlMessage);
		set_news_new(m_news_new);
		set_event_new(m_event_new);
	}
	
	/// ■ プレハブを取り除く後の後始末
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("htmlpage");
		CUiManager.release_file("htmlpage_list");
		CUiManager.release_file("dummy");
		CUiManager.release_file("oshirase_ichiran_list");
		
		menu_prefab.Delete();

		if (scroll!=null)
		{
			scroll.release();
			scroll=null;
		}
	}
	
	/// ■ 入力情報取得
	public override void update()
	{

	}

	/// ■ リストをセット
	public void set_list(AGInformationDetail[] obj)
	{
		m_hmlMessage = obj;
		if( menu_prefab != null )
		{
			UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),true);
			// Releasing the previous scroll also makes any pending banner callbacks for the old
			// rows skip their work.
			if( scroll != null )
			{
				scroll.release();
				scroll = null;
			}
			scroll = new CUiScroll();
			scroll.initialize(0,SCROLL_TYPE.NORMAL,m_hmlMessage.Length,150,menu_prefab,"htmlpage_list");
			scroll.set_scroll_rest(12, 83, 1124, 628);
			var list_scroll = scroll;
			for(int i = 0 , cnt = m_hmlMessage.Length ; i < cnt ; i++ )
			{
				GameObject2 item_prefab = scroll.get_list_object(i);
				int image_id = m_hmlMessage[i].image_id;

    			// image_id picks the row layout. A value of 0 shows only a centred title. A value
    			// of 1 shows a black left title with the start date as year, two-digit month and
    			// day. Values of 10 and above clear all text. Any other value throws.
    			if (image_id == 0){
					Text.Find(item_prefab, "oshirase_title").SetText(string.Empty);
					Text.Find(item_prefab, "oshirase_dete").SetText(string.Empty);
					Text.Find(item_prefab, "oshirase_title_center").SetText(m_hmlMessage[i].title);
				}else if (image_id == 1){
					Text.Find(item_prefab, "oshirase_title_center").SetText(string.Empty);
					Text.Find(item_prefab, "oshirase_title").SetText(m_hmlMessage[i].title);
					Text.Find(item_prefab, "oshirase_title").SetColor(new Color(0f,0f,0f,1f));
					Text.Find(item_prefab, "oshirase_dete").SetColor(new Color(0f,0f,0f,1f));
					Text.Find(item_prefab, "oshirase_dete").SetText(
						string.Format("{0}年{1:D2}月{2:D2}日",
						              m_hmlMessage[i].start_datetime.Year,
						              m_hmlMessage[i].start_datetime.Month,
						              m_hmlMessage[i].start_datetime.Day
						              )
						);
				}else if (image_id >= 10){
					Text.Find(item_prefab, "oshirase_title_center").SetText(string.Empty);
					Text.Find(item_prefab, "oshirase_title").SetText(string.Empty);
					Text.Find(item_prefab, "oshirase_dete").SetText(string.Empty);
				}else{
					throw new Exception("未実装のimage_id:"+image_id);
				}

				//--- 画像読込み --- 
				string image_path = string.Format("{0}{1:D2}","ui_tex/news_bannar/news_bannar",image_id);
				GL.m_server.LoadCacheTexQueue(image_path,null,(Texture2D obj)=>
				         {
					if( menu_object == null)
					{
						return;
					}
					// The callback compares against the scroll captured when it was queued. A
					// texture arriving after the list was rebuilt or cleared is therefore dropped
					// instead of being written to a released row.
					if(scroll == null || scroll != list_scroll)
					{
						return ;//次の画面に移ってたらスルー
					}
					GameObject2 newsobj = new GameObject2(item_prefab.FindObject("btn_list_main_image"));
					
					newsobj.SetTexture(obj);
					newsobj.SetVisible(true,false);
					return;
				});
				//--- New 画像の表示/非表示切り替え ---
				UT.SetVisible(item_prefab.FindObject("icon_challecenter_new"),UserWork.CheckInformationIsNew(m_hmlMessage[i].id));
				
			}
		}
	}

	/// ■ リストを消す
	public void change_info()
	{
		if( scroll != null )
		{
			scroll.release();
			scroll = null;
		}
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),false);
	}

	internal void set_news_new(bool bNew)
	{
		m_news_new = bNew;
	    // The flag is stored even without a prefab, so create() can show it later.
	    if (menu_prefab == null)	return;
		UT.SetVisible(menu_prefab.FindObject("icon_news_new"), bNew);
    }

	internal void set_event_new(bool bNew)
	{
		m_event_new = bNew;
		if (menu_prefab == null) return;
		UT.SetVisible(menu_prefab.FindObject("icon_event_new"), bNew);
	}
}
