/*
 * Runs the garage present screen as a state machine over UserWork.Presents, ten presents per page.
 * LOAD waits for the CUiGaragePresentTop prefab, copies the current page and marks every item
 * checked. IN_ANIME waits for the prefab to settle, builds the scroll rows, and then either shows
 * an empty-list dialog or enters NORMAL. In NORMAL the user toggles checks, turns pages or starts
 * the receive coroutine; PRE_ALL waits on its result dialog, then clamps the page and returns to
 * LOAD to rebuild it. The return button or the empty dialog leads to RELEASE.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ■ ガレージの「プレゼント」
/// </summary>
public class CUiGaragePresent
{
	//---- const定義 ----
	private enum eMODE : int
	{
		LOAD = 0,
		IN_ANIME,
		NORMAL,			//通常
		PRE_ALL,		//受取りボタンを押した
		WAIT_API,		//全受取の待ち
		EMPTY_DIALOG,	//プレゼントがない時に表示されるメッセージ
		RELEASE,		//おしまい
	}

	//--------------------------------.
	private CUiGaragePresentTop m_top = null;
	private CUiMessageWindow	m_dialog = null;	
	
	private CUiGaragePresent.eMODE m_mode;
	private int m_page;

	//
	private bool[] m_is_receive;					//各項目でチェKがONか
	private AGPresent[] m_present_list = null;


	/// ■ 初期化
	public void initialize(LAYER layer = LAYER.UI)
	{
		m_top = new CUiGaragePresentTop();
		m_top.initialize();

		CUiGarage.set_system_message ("配信日から９０日過ぎたプレゼントは自動的に削除されます。");

		m_page = 0;
		m_mode = eMODE.LOAD;
    }
    
	/// ■ 解放
	public void release()
	{
		if( m_top != null )
		{
			m_top.release();
			m_top = null;
		}

	}
	
	/// ■ 更新
	public void update()
	{
		//スクロールの最大値を変更したいのでC#側で作成している
		switch(m_mode)
		{
		case eMODE.LOAD:
			if( m_top != null )
			{
				if( m_top.is_create() )
				{
					//現在になる
					List<AGPresent> list;
					if( UserWork.Presents == null )
					{
						list = new List<AGPresent>();
					}
					else
					{
						list = new List<AGPresent>(UserWork.Presents);
					}
					// Ten presents per page. With 23 presents, page index 2 gets 23 - 20 = 3 items
					// and max_page is (23 + 9) / 10 = 3, shown as 3/3. With none, the page has 0
					// items and max_page becomes 1.
					int max_list = list.Count - m_page * 10;
					if( max_list < 0 )
					{
						max_list = 0;
					}
					if( max_list > 10 )
					{
						max_list = 10;
					}
					int max_page = ( list.Count + 9 ) / 10;
					if( max_page < 1 )
					{
						max_page = 1;
					}
					// m_page is zero-based, while the counter shown is one-based.
					m_top.set_page(m_page+1,max_page);
					m_is_receive = new bool[max_list];
					m_present_list = new AGPresent[max_list];
					for(int i = 0 ; i < max_list ; i++ )
					{
						m_present_list[i] = list[ m_page * 10 + i ];
						m_is_receive[i] = true;//プレゼント受け取りは初期状態でON
					}
					m_top.set_receive_enable( max_list > 0 );
					m_mode = eMODE.IN_ANIME;
				}
			}
			break;
		case eMODE.IN_ANIME:
			if( m_top != null )
			{
				if( m_top.is_normal() )
				{
					//250件とかになるとスクロールバー移動でCPU負荷が凄いので改修。ダミーと表示用しか並んでいない。
					m_top.create_scroll(m_present_list.Length);
					for(int i = 0 ; i < m_present_list.Length ; i++ )
					{
						m_top.set_item(i,m_present_list[i]);
						m_top.set_check(i,m_is_receive[i]);
					}
					m_top.set_receive_enable(m_present_list.Length>0);
					
					// The empty dialog is skipped during the tutorial, so the tutorial reaches
					// NORMAL even with no presents.
					if( Menu.IsTutorial() == false && ( UserWork.Presents == null || UserWork.Presents.Length == 0 ) )
					{
						m_dialog = new CUiMessageWindow();
						m_dialog.initialize(2,1,LAYER.DIALOG);
						m_dialog.set_text("現在、受け取れるプレゼントはありません。");
						m_mode = eMODE.EMPTY_DIALOG;
					}
					else
					{
						m_mode = eMODE.NORMAL;
					}
				}
			}
			break;
		case eMODE.NORMAL:
			updateNormal();
			break;
		case eMODE.PRE_ALL:
			updatePreAll();
			break;
		case eMODE.EMPTY_DIALOG:
			if( m_dialog.is_end() )
			{
				m_dialog.release();
				m_dialog = null;
				m_mode = eMODE.RELEASE;
			}
			break;
		default:
			break;
		}
	}
	
	//--------------------------------
	/// ■ 通常モード中の更新
	private void updateNormal()
	{
		// Scroll row buttons report 1000 plus the row index, and the bound check ignores ids
		// beyond the current page.
		if( m_top.get_scroll_press_button() >= 1000 )
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			int index = m_top.get_scroll_press_button() - 1000;
			if( index < m_is_receive.Length )
			{
				m_is_receive[index] = !m_is_receive[index];
				m_top.set_check(index,m_is_receive[index]);
			}
			
			bool flag = false;
			foreach(bool b in m_is_receive)
			{
				if(b)
				{
					flag = true;
					break;
				}
			}
			// The receive button stays usable only while at least one row is checked.
			m_top.set_receive_enable(flag);
		}
		if( InputManager.IsRelease() )
		{
			switch((BTN_ID)InputManager.GetTouchBtnId())
			{
			case BTN_ID.LIST104:			//一括で受け取りボタンを押す
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// No case in update() handles WAIT_API, so input is ignored until the coroutine
				// sets PRE_ALL or NORMAL.
				m_mode = eMODE.WAIT_API;
				GL.StartCoroutine(ContextPreAll());
				break;
			case BTN_ID.LIST105:			//←ボタンを押した
			case BTN_ID.LIST106:			//→ボタンを押した
				if( UserWork.Presents != null )
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					int old_page = m_page;
					if( (BTN_ID)InputManager.GetTouchBtnId() == BTN_ID.LIST105 )
					{
						m_page--;
					}
					else
					{
						m_page++;
					}
					
					int max_page = ( UserWork.Presents.Length + 9 ) / 10;
					if( max_page < 1 )
					{
						max_page = 1;
					}
					// Paging wraps: right on the last page goes to 0, and left on page 0 goes to
					// the last page. With a single page both land on 0, so nothing reloads.
					if( m_page >= max_page )
					{
						m_page = 0;
					}
					if( m_page < 0 )
					{
						m_page = max_page - 1;
					}
					
					if( old_page != m_page )
					{
						m_mode = eMODE.LOAD;
					}
				}
				break;
			default:
				break;
			}
		}
		
		//閉じるボタン押したら終了
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = eMODE.RELEASE;
		}

		//データ更新した時だけ
		if( m_mode == eMODE.NORMAL )
		{
			for(int i = 0 ; i < m_present_list.Length ; i++ )
			{
				m_top.set_item(i,m_present_list[i]);
			}
		}
	}

	/// ●全部受け取る
	private IEnumerator ContextPreAll()
	{
		StringBuilder sb = new StringBuilder();
		List<int> present_id = new List<int>();
		sb.Append("\r\n");
		for(int i = 0 ; i < m_is_receive.Length ; i++ )
		{
			if( m_is_receive[i] )
			{
				//受け取る
				present_id.Add(m_present_list[i].id);
				sb.AppendLine(DATA.GetItemText(m_present_list[i].item_id,m_present_list[i].item_num));
			}
		}
		// The text already starts with one line break; when at most one present is checked, a
		// second one is put in front of it.
		if(present_id.Count <= 1) {
			sb.Insert(0, "\r\n");
		}
		
		if( Menu.IsTutorial() == false )
		{
			AGAPI.Context<AGReceivePresent> ctx = AGAPI.ReceivePresent(present_id.ToArray());
			yield return GL.StartCoroutine(ctx.WaitForAPI());
			
			if (ctx.result == AGAPI.APIResult.Success)
			{
				m_dialog = new CUiMessageWindow();
				m_dialog.initialize(5,1,LAYER.DIALOG);
				m_dialog.set_text("以下のプレゼントを受け取りました。");
				// The second argument grows by 51 per checked present on top of a base of four, so
				// three presents give (3 + 4) * 51 = 357.
				m_dialog.set_scroll_text(sb.ToString(),(present_id.Count + 4) * 51);
				m_mode = eMODE.PRE_ALL;
			}
			else
			{
				m_mode = eMODE.NORMAL;
			}
		}
		else
		{
			// In the tutorial no request is sent. The dialog opens directly, and Gold is raised by
			// the item_num of every present in UserWork.Presents whose item_id is 1, checked or
			// not.
			m_dialog = new CUiMessageWindow();
			m_dialog.initialize(5,1,LAYER.DIALOG);
			m_dialog.set_text("以下のプレゼントを受け取りました。");
			m_dialog.set_scroll_text(sb.ToString(),(present_id.Count + 4) * 51);
			m_mode = eMODE.PRE_ALL;
			Menu.m_tutorial_break = true;
			foreach(AGPresent ap in UserWork.Presents)
			{
				if(ap.item_id == 1)
				{
					UserWork.Gold += (int)ap.item_num;
				}
			}
			UserWork.OnPresent(null);
		}
	}
	
	/// ■ 受領ダイアログ待ち
	private void updatePreAll()
	{
		if( m_dialog.is_end() )
		{
			m_dialog.release();
			m_dialog = null;
			{
				//UserWork.m_presentが最終更新値になっている
				if( UserWork.Presents == null )
				{
					m_page = 0;
				}
				else
				{
					// UserWork.Presents already holds the list left after receiving, so the page
					// is clamped to the new count. On page index 2 with 15 presents left, max_page
					// is 2 and the page drops to 1.
					int max_page = ( UserWork.Presents.Length + 9 ) / 10;
					if( max_page < 1 )
					{
						max_page = 1;
					}
					if( m_page >= max_page )
					{
						m_page = max_page - 1;
					}
				}
				m_mode = eMODE.LOAD;
			}
			
			//ここ通ったらチュートリアルが進む
			Menu.m_tutorial_break = true;
		}
	}

	/// ■ メニュー画面は終了したか
	public bool is_end()
	{
		if (m_mode == eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}

	
}
