/*
 * Runs the garage notice screen as a small state machine. initialize() starts a coroutine that
 * fetches the notice data; when the fetch succeeds, the coroutine builds a CUiGarageNewsList,
 * fills it with the news or event entries and switches to list mode. The owner calls update()
 * every frame. In list mode, tapping a row opens that notice's page in an Html view, and in either
 * mode the two tab buttons swap which array is shown. The close button or a failed fetch sets the
 * release mode, which is_end() reports, and release() then frees the Html view and the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ■ ガレージの「お知らせ」
/// </summary>
public class CUiGarageNews
{
	private enum eMODE : int
	{
		WAIT_API = 0,	//情報取得を待つ
		LIST,			//一覧表示
		INFO,			//内容表示
		RELEASE,		//おしまい
	}

	//-----------------------------------.
	private Html m_html = null;
	private CUiGarageNewsList m_list_prefab = null;
	/// <summary>
	/// Filled only by a successful fetch. All list, tab and badge steps read it, so they run only
	/// after ContextInfo has set it.
	/// </summary>
	private AGInformation m_api_data = null;
	/// <summary>
	/// Holds the array currently on screen, as an eType value. Tapped row indexes are looked up in
	/// that same array, so this must change together with set_list.
	/// </summary>
	private int m_info_type = 0;
	private int m_mode;

	private enum eType : int
	{
		NEWS	= 0,
		EVENT,
	}
	
	/// <summary>
	/// ■ コンストラクタ
	/// </summary>
	public CUiGarageNews()
	{
		
	}
	
	/// <summary>
	/// ■ 初期化
	/// </summary>
	public void initialize()
	{
		m_html = null;
		// This resets the tab to NEWS, so set_type_event() has to be called after initialize(). It
		// still takes effect, because ContextInfo reads this value only once the fetch has
		// finished.
		m_info_type = 0;
		GL.StartCoroutine(ContextInfo());
		
		m_mode = (int)eMODE.WAIT_API;
	}
	
	/// <summary>
	/// ■ 解放
	/// </summary>
	public void release()
	{
		releaseImage();
		if (m_html!=null)
		{
			m_html.Delete();
			m_html=null;
		}
		if(m_list_prefab != null)
		{
			m_list_prefab.release();
			m_list_prefab = null;
		}
		
	}

	/// <summary>
	/// ■ 更新
	/// </summary>
	public void update()
	{
		// The Html view is pumped every frame whatever the mode, so an opened page keeps running
		// until a tab press or release() deletes it.
		if (m_html!=null)
		{
			m_html.Update();
		}
		
		switch(m_mode)
		{
		case (int)eMODE.LIST:
			updateList();
			break;
		case (int)eMODE.INFO:
			updateShowInfo();
			break;
		}
	}

	/// ■ リストの更新
	private void updateList()
	{
		// Rows exist only once the list prefab has been created; until then, tap handling is
		// skipped.
		if( m_list_prefab.is_create() )
		{
			// Every row is reset to full size each frame, so only the row held this frame shows
			// the pressed 0.9 scale.
			for(int i = 0 , cnt = m_list_prefab.get_scroll().get_max_list() ; i < cnt ; i++ )
			{
				GameObject2 scrool_obj = m_list_prefab.get_scroll().get_list_object(i);
				scrool_obj.SetScl(Vector3.one);
			}
			if(InputManager.GetTouchBtnId()>=1000)
			{
				// Row buttons report 1000 plus their index, so an id of 1003 selects the fourth
				// entry of the array currently shown.
				int index = InputManager.GetTouchBtnId() - 1000;
				GameObject2 obj = m_list_prefab.get_scroll().get_list_object(index);
				obj.SetScl(new Vector3(0.90f,0.90f,1.00f));
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The rows are cleared before the page opens, and only a later tab press
					// rebuilds them through set_list.
					m_list_prefab.change_info();
					int id = 0;
					if(m_info_type == (int)eType.NEWS)
					{
						id = m_api_data.info_list[index].id;
					}
					else
					{
						id = m_api_data.event_list[index].id;
					}
					string url = GL.URL_API() + "information/index.php?info_id=";
					url += id.ToString();
					m_html = new Html(url,5,80,5,11);
					// Clearing the flag before setNewIcon makes a tab badge drop as soon as that
					// tab's last new entry is opened.
					UserWork.ClearInformationIsNewFlag(id);
					setNewIcon();
					
					
					m_mode = (int)eMODE.INFO;
				}
			}
		}
		
		
		switch(InputManager.GetTouchBtnId())
		{
		case (int)BTN_ID.HTML01:	//NEWSボタンを押した
			if( InputManager.IsRelease() )
			{
				// In list mode, pressing the tab that is already shown does nothing, so the rows
				// are not rebuilt.
				if(m_info_type == (int)eType.EVENT)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_list_prefab.set_list(m_api_data.info_list);
					m_info_type = (int)eType.NEWS;
				}
			}
			break;
		case (int)BTN_ID.HTML02:	//EVENTボタンを押した
			if( InputManager.IsRelease() )
			{
				if(m_info_type == (int)eType.NEWS)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_list_prefab.set_list(m_api_data.event_list);
					m_info_type = (int)eType.EVENT;
				}
			}
			break;
		}
		
		//閉じるボタン押したら終了
		if (InputManager.GetTouchBtnId() == 600 && InputManager.IsRelease())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// Turns each tab's badge on if at least one entry in that tab's array is still flagged as new.
	/// An empty array leaves the badge off.
	/// </summary>
	private void setNewIcon()
	{
		bool bIsNew = false;
		foreach(AGInformationDetail info in m_api_data.info_list)
		{
			if(UserWork.CheckInformationIsNew(info.id))
			{
				bIsNew = true;
				break;
			}
		}
		m_list_prefab.set_news_new(bIsNew);
	
		
		bIsNew = false;
		foreach(AGInformationDetail info in m_api_data.event_list)
		{
			if(UserWork.CheckInformationIsNew(info.id))
			{
				bIsNew = true;
				break;
			}
		}
		m_list_prefab.set_event_new(bIsNew);
	}

	/// ■ 内容表示の更新
	private void updateShowInfo()
	{
		//--- 汎用ボタン処理 ---
		switch(InputManager.GetTouchBtnId())
		{
		// Here a tab press always rebuilds the rows, even for the current tab, because change_info
		// cleared them when the page opened.
		case (int)BTN_ID.HTML01:	//NEWSボタンを押した
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_list_prefab.set_list(m_api_data.info_list);
				m_html.Delete();m_html=null;
				m_info_type = (int)eType.NEWS;
				m_mode = (int)eMODE.LIST;
			}
			break;
		case (int)BTN_ID.HTML02:	//EVENTボタンを押した
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_list_prefab.set_list(m_api_data.event_list);
				m_html.Delete();m_html=null;
				m_info_type = (int)eType.EVENT;
				m_mode = (int)eMODE.LIST;
			}
			break;
		}
		
		//閉じるボタン押したら終了
		if (InputManager.GetTouchBtnId() == 600 && InputManager.IsRelease())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}
	
	/// ■ APIから情報を取得
	private IEnumerator ContextInfo()
	{
		AGAPI.Context<AGInformation> ctx = AGAPI.Support.GetInformation();

		// While this waits, m_mode is WAIT_API. update() has no case for that mode, so only the
		// Html pump runs.
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		// On failure, the screen ends without building the list, so release() finds only null
		// fields.
		if(ctx.result == AGAPI.APIResult.Success)
		{
			m_api_data = ctx.value;
			m_list_prefab = new CUiGarageNewsList();
			m_list_prefab.initialize();
			// set_type_news or set_type_event may have changed m_info_type during the wait, so the
			// starting tab is chosen here.
			if(m_info_type == (int)eType.NEWS)
			{
				m_list_prefab.set_list(m_api_data.info_list);
			}
			else
			{
				m_list_prefab.set_list(m_api_data.event_list);
			}
			setNewIcon();
			getImage();
			
			m_mode = (int)eMODE.LIST;
		}
		else
		{
			m_mode = (int)eMODE.RELEASE;
		}
	}

	/// ニュースを直接表示するモードに設定
	public void set_type_news()
	{
		m_info_type = (int)eType.NEWS;
	}

	/// イベントを直接表示するモードに設定
	public void set_type_event()
	{
		m_info_type = (int)eType.EVENT;
	}

	void getImage()
	{
		AGInformationDetail[] news_list = m_api_data.info_list;
		AGInformationDetail[] event_list = m_api_data.event_list;
		foreach(AGInformationDetail ad in news_list)
		{
			int image_id = ad.image_id;
			if( image_id >= 10 )
			{

			}
		}
		
		foreach(AGInformationDetail ad in event_list)
		{
			int image_id = ad.image_id;
			if( image_id >= 10 )
			{

			}
		}
	}
	
	void releaseImage()
	{
		if (m_api_data == null)
		{
			return;
		}
		AGInformationDetail[] news_list = m_api_data.info_list;
		AGInformationDetail[] event_list = m_api_data.event_list;
		foreach(AGInformationDetail ad in news_list)
		{
			int image_id = ad.image_id;
			if( image_id >= 10 )
			{

			}
		}
		
		foreach(AGInformationDetail ad in event_list)
		{
			int image_id = ad.image_id;
			if( image_id >= 10 )
			{

			}
		}
	}

	/// ■ メニュー画面は終了したか
	public bool is_end()
	{
		if (m_mode==(int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
	
}
