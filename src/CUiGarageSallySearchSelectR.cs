/*
 * Builds the area list on the right for one quest category, chosen by m_detail: 2 builds the
 * normal list with four numbered area tabs, 8 the guerrilla list and 7 the emergency list, each on
 * its own CUiScroll. Only the normal list reacts to tab presses. It pages through areas 1 to 15
 * four at a time and greys out areas beyond the furthest one the player has started. m_tab_before
 * remembers which area's tab should stay highlighted when the page changes. Every update also
 * refreshes the guerrilla icon on every list row. initialize must set m_detail before load and
 * create, because that value picks the files and the builder.
 */
using UnityEngine;

/**
	探索マップ　選択
 2200 - 2299
 */
public class CUiGarageSallySearchSelectR : CUiPrefab
{
	enum eOBJECT_ID
	{
		WINDOW,
		BTN_TAB_01,
		BTN_TAB_02,
		BTN_TAB_03,
		BTN_TAB_04,


		MAX
	};

	enum eNUM_ID
	{
		TAB_NUM_01,
		TAB_NUM_02,
		TAB_NUM_03,
		TAB_NUM_04,

		MAX
	};


	/// <summary>
	/// Created only by create_search, so it stays null for details 7 and 8; set_tab_text returns
	/// before using it in those cases.
	/// </summary>
	TextureNum[] m_tab_num;
	/// <summary>
	/// Current tab page, 0 to 3; page p shows areas p*4+1 through p*4+4.
	/// </summary>
	int m_tab_page;


	/// <summary>
	/// Starts at area 1, so the first tab is highlighted by default.
	/// </summary>
	int m_tab_before;	//タブを選択した際の 現マップ
	/// <summary>
	/// Category value handed in by the owner: 2 normal, 7 emergency, 8 guerrilla.
	/// </summary>
	int m_detail;
	public CUiGarageSallySearchSelectR()
	{
	}
	
	/// <summary>
	/// Initialize
	/// </summary>
	public void initialize( int detail)
	{
		CUiManager.add_prefab( this );

		m_detail = detail;

		m_tab_page = 0;
		m_tab_before = 1;

		return;
	}
	
	/// <summary>
	/// Load
	/// </summary>
	public override void load()
	{
		
		// For detail 2, list_quest_area is requested here and again below; details 7 and 8 add
		// list_quest02_area, and any other value loads only the common files.
		switch(m_detail)
		{
		case 2:
			CUiManager.load_file( "list_quest_area", null);
			break;
		case 7:
		case 8:
			//クエストが選択できない状態
			CUiManager.load_file( "list_quest02_area", null );
			break;
		}
		CUiManager.load_file( "list_quest_area", null );
		CUiManager.load_file( "list_cursor02" ,null);
		CUiManager.load_file( "dummy" ,null);
		CUiManager.load_file( "list_quest_list", null );
		CUiManager.load_file( "list_tansaku_list", null );
	}
	
	/// <summary>
	/// Create
	/// </summary>
	/// <returns></returns>
	public override void create()
	{
		// A detail other than 2, 7 or 8 builds nothing, leaving menu_prefab and scroll unset for
		// the later calls.
		switch(m_detail)
		{
		case 2:
			create_search();//通常エリア
			break;
			
		case 8:
			create_guerrilla();//ゲリラエリア
			break;

		case 7:
			create_dangerous();//非常エリア
			break;
		}
	
	}

	public override void start_in_before()
	{
		//初期位置の設定
		set_tab_text(0);
	}

	public override void start_in_after()
	{
		scroll.set_current_tab(0);
	}

	
	/// <summary>
	/// リリース
	/// 
	/// リスト、　プレハブ の削除
	/// </summary>
	/// <returns></returns>
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		
		// Frees the category file chosen in load, then the common files.
		switch(m_detail)
		{
		case 2:
			CUiManager.release_file( "list_quest_area" );
			break;
		case 7:
		case 8:
			//クエストが選択できない状態
			CUiManager.release_file( "list_quest02_area" );
			break;
		}
		CUiManager.release_file( "list_cursor02" );
		CUiManager.release_file( "dummy" );
		CUiManager.release_file( "list_quest_list" );
		CUiManager.release_file( "list_tansaku_list" );
		
		
		menu_prefab.Delete();
		// The scroll is released after the prefab it was built on is deleted.
		scroll.release();
	}

	
	/// <summary>
	/// 押されたボタンの管理
	/// </summary>
	/// <returns></returns>
	public override void update()
	{
		set_guerrilla_icon();

		// Guerrilla icons are refreshed for every category, but tab input is handled only for the
		// normal list.
		if( m_detail != 2 )
			return;

		//ボタンの登録
		int[] AreaNum = { m_tab_page*4+1,m_tab_page*4+2,m_tab_page*4+3,m_tab_page*4+4 };

		//押されたボタンを調べて登録
		int press_id = InputManager.GetTouchBtnId(false);
		// Touch ids 47 to 50 are the four tab buttons and 51 advances the page; each acts on
		// release. On page 1, for example, the tabs map to areas 5, 6, 7 and 8.
		switch(press_id)
		{
		case 0:
			//何も押されていない
			break;
			
		case 47:
			if(InputManager.IsRelease(true))
			{
				scroll.set_current_tab(0);
				// m_tab_before moves only when the scroll accepts the area, so a rejected tab
				// press keeps the earlier highlight.
				if(scroll.push_tab_quest( AreaNum[ 0 ] ))
					m_tab_before = AreaNum[ 0 ];
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			}
			break;
		case 48:
			if(InputManager.IsRelease(true))
			{
				scroll.set_current_tab(1);
				if(scroll.push_tab_quest( AreaNum[ 1 ] ))
					m_tab_before = AreaNum[ 1 ];
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			}
			break;
		case 49:
			if(InputManager.IsRelease(true))
			{
				scroll.set_current_tab(2);
				if(scroll.push_tab_quest( AreaNum[ 2 ] ))
					m_tab_before = AreaNum[ 2 ];
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			}
			break;
		case 50:
			if(InputManager.IsRelease(true))
			{
				scroll.set_current_tab(3);
				if(scroll.push_tab_quest( AreaNum[ 3 ] ))
					m_tab_before = AreaNum[ 3 ];
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			}
			break;
				
		case 51:
			if(InputManager.IsRelease(true))
			{
				
				// Pages wrap from 3 back to 0; page 3 covers areas 13 to 16, and set_tab_text
				// hides the tab for area 16.
				m_tab_page++;
				if(m_tab_page > 3)
				{
					m_tab_page = 0;
				}
				set_tab_text(m_tab_page);
				scroll.set_tab_page((short)m_tab_page);
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			}
			break;
		}
		
	}

	//------------------------------------------------------
	
	//==============================================================
	// 表示ポジション変更
	//--------------------------------------------------------------
	

	public void set_tab_text(int a_page)
	{
		if( m_detail != 2 )
			return;

		//ボタンの登録
		int[] AreaNum = { a_page*4+1,a_page*4+2,a_page*4+3,a_page*4+4 };


		// Highest area started in this category, or -1 if none, in which case every tab is greyed.
		int Wide = get_open_wide();
		// Once the intro animation has ended the highlight is cleared, and the loop below sets it
		// again only if m_tab_before falls on this page.
		if(is_anim_end()){
			//もし、未開放のエリアに入ったら、、どうにかする
			scroll.set_current_tab(-1);
		}

		for(int i=0 ; i < AreaNum.Length ; i++)
		{
			// Tabs past area 15 are hidden and made untouchable; on page 3 this is the fourth tab,
			// area 16.
			if(AreaNum[i] > 15)
			{
				//ボタンを消してしまう
				menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetVisible(false,false);
				menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetTouchEnabled(false);
				continue;//先になにもないので、、、
			}
			else
			{
				//ボタンを出してしまう
				menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetVisible(true,false);


				//ナンバーの設定
				m_tab_num[0 + i].SetVisible(true);
				// Shows the tab's area number on its number texture.
				m_tab_num[0 + i].SetNum(AreaNum[i],null);//cell_number

				//まだ行けないエリアの場合
				if(Wide < AreaNum[i])
				{
					//色を灰色にする
					menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
					// A tab past the reached area is greyed and made untouchable; with Wide 6 on
					// page 1, areas 7 and 8 are greyed.
					menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetTouchEnabled(false);
				}
				else
				{
					//いけるので、色を戻す
					menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetTouchEnabled(true);
					menu_object[(int)eOBJECT_ID.BTN_TAB_01+i].SetColorRGB(new Color(1.0f,1.0f,1.0f,1.0f));
				}

				//今選バれているクエストに監準をます
				if(is_anim_end() && m_tab_before == AreaNum[i])
				{
					// i is the tab's position on the page, not the area number.
					scroll.set_current_tab(i);
				}
			}
		}
	}


	
	public void set_area_num( int scroll_id, int area_num )
	{
		// Rows are looked up by scroll index; these three setters write one widget each on that
		// row.
		GameObject2 scroll_list = scroll.get_list_object(scroll_id);
		scroll_list.FindTextureNum( "area_number" ).SetNum( area_num, null );
	}
	
	public void set_quest_num( int scroll_id, int quest_num )
	{
		GameObject2 scroll_list = scroll.get_list_object(scroll_id);
		scroll_list.FindTextureNum( "areain_number" ).SetNum( quest_num,null );//1-1数字
	}
	
	public void set_quest_name( int scroll_id, string quest_name )
	{
		GameObject2 scroll_list = scroll.get_list_object(scroll_id);
		scroll_list.FindText( "storyquestname" ).SetText( quest_name );
	}
	
	/// <summary>
	/// クエスト id から、強制的に現在のタブを設定する.
	/// </summary>
	/// <param name="quest_id">Quest identifier.</param>
	public void set_tab_quest_id( int quest_id )
	{
		// Only the normal list, and only when is_normal holds, follows a quest id; other cases
		// leave the tabs alone.
		if ( m_detail != 2 || ! is_normal() ) return;
		
		var dat = DATA.QUEST_DATA[ quest_id ];
		m_tab_before = dat.area_id;
		// Area 6 gives page (6-1)/4 = 1 and tab (6-1)%4 = 1, the second tab on the page showing
		// areas 5 to 8.
		m_tab_page   = (m_tab_before-1) / 4;
		set_tab_text(m_tab_page);
		scroll.set_current_tab((m_tab_before-1) % 4);
	}



	/// <summary>
	/// 選択 id を取得する.
	/// </summary>
	/// <returns>The select identifier.</returns>
	public int get_select_id()
	{
		// Returns -1 until the prefab is built, which the caller's 0 <= check relies on.
		if ( is_create() ) return scroll.get_select_id();
		return -1;
	}


	int get_open_wide()
	{
		// Stays -1 when MapQuests is null or holds no quest of this category.
		int wide = -1;
		if(UserWork.MapQuests != null){
			//クエストが進んでいない

			QUEST_DATA data = null;
			// The last matching entry in UserWork.MapQuests wins, not the one with the highest area.
			for(int i=0 ; i<UserWork.MapQuests.Length ; i++)
			{
				//開始している中でチャック
				QUEST_DATA temp = DATA.QUEST_DATA[UserWork.MapQuests[i].id];
				// Matches by category against m_detail, so the same method serves all three lists.
				if( temp.category == m_detail ){
					
					//クリアをしている
					data = temp;
				}
			}
			
			if(data != null)
				wide = data.area_id;
		}
		return wide;
	}

	public void set_guerrilla_icon()
	{
		//ここで、ゲリラになっているリストを判別する
		for(int list_id = 0; scroll.get_max_list() > list_id ; list_id++)
		{
			GameObject2 scroll_list = scroll.get_list_object(list_id);
			GameObject2 icon = new GameObject2(scroll_list.FindObject("list_statusevent_R"));
			
			
			//セットする
			GUERRILLA_TYPE[] types = new GUERRILLA_TYPE[]
			{ 
				GUERRILLA_TYPE.EXP,GUERRILLA_TYPE.GOLD,GUERRILLA_TYPE.ATK,GUERRILLA_TYPE.SKILL,
				GUERRILLA_TYPE.FEVER_ALL,GUERRILLA_TYPE.FEVER,  GUERRILLA_TYPE.JUKUREN,GUERRILLA_TYPE.FUEL
			};
			// While m_coin_buy is set, every row's icon is disabled instead of showing guerrilla
			// types.
			if(CUiGarageShopPlatinaBuy.m_coin_buy == false)
			{
				// The row's quest id lets the icon manager pick which of the listed types applies
				// to that row.
				CUiGuerrillaManager.set_texture( list_id ,icon, types,scroll.get_select_quest_id(list_id));
			}
			else
			{
				CUiGuerrillaManager.set_texture_disable(list_id , icon);
			}
		}
	}



	public void create_search()
	{
		menu_prefab = CUiManager.create_object( "list_quest_area" );
		
		
		//オブジェクトリストの取得
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab,
		              ref this.menu_object,
		              new FindList[] {
			
			new FindList( (int)eOBJECT_ID.WINDOW, "list_listarea" ),
			new FindList( (int)eOBJECT_ID.BTN_TAB_01, "btn_list_tab01" ),
			new FindList( (int)eOBJECT_ID.BTN_TAB_02, "btn_list_tab02" ),
			new FindList( (int)eOBJECT_ID.BTN_TAB_03, "btn_list_tab03" ),
			new FindList( (int)eOBJECT_ID.BTN_TAB_04, "btn_list_tab04" ),
			
		} );
		
		//テキストリストの取得
		m_tab_num = new TextureNum[ 4 ];
		FindList.TextureNum( menu_prefab,
		                    ref this.m_tab_num,
		                    new FindList[] {
			new FindList( (int)eNUM_ID.TAB_NUM_01 , "num_list01_tab01"  ),
			new FindList( (int)eNUM_ID.TAB_NUM_02, "num_list01_tab02"  ),
			new FindList( (int)eNUM_ID.TAB_NUM_03 , "num_list01_tab03"  ),
			new FindList( (int)eNUM_ID.TAB_NUM_04 , "num_list01_tab04" ),
			
		} );
		
		//スクロールの作成
		scroll = new CUiScroll();
		scroll.initialize_qest( eSCROLL_ID.SCROLL_QUEST_MSTRY, menu_prefab, 0, 100, 75 );
		scroll.set_scroll_rest( 580,149,1123,628 );
		return;
	}
	public void create_guerrilla()
	{
		menu_prefab = CUiManager.create_object( "list_quest02_area" );
		
		
		//オブジェクトリストの取得
		menu_object = new GameObject2[ 1 ];
		FindList.Set( menu_prefab,
		              ref this.menu_object,
		              new FindList[] {
			
			new FindList( 0, "list_listarea" ),
			
		} );
		

		//スクロールの作成
		scroll = new CUiScroll();
		scroll.initialize_qest( eSCROLL_ID.SCROLL_QUEST_GEO, menu_prefab, 0, 100, 75 );
		scroll.set_scroll_rest( 580,149,1123,628 );

		var bgobj = new GameObject2(menu_prefab.FindObject("text_tabtitle"));
		// Only the guerrilla variant changes the title's UV; the emergency variant keeps the
		// prefab's default.
		bgobj.SetUV( 0.0f, 1 );

		return;
	}

	public void create_dangerous()
	{
		// Uses the same prefab as the guerrilla list but its own scroll id.
		menu_prefab = CUiManager.create_object( "list_quest02_area" );
		
		
		//オブジェクトリストの取得
		menu_object = new GameObject2[ 1 ];
		FindList.Set( menu_prefab,
		              ref this.menu_object,
		              new FindList[] {
			
			new FindList( 0, "list_listarea" ),
			
		} );
		
		
		//スクロールの作成
		scroll = new CUiScroll();
		scroll.initialize_qest( eSCROLL_ID.SCROLL_QUEST_KIKEN, menu_prefab, 0, 100, 75 );
		scroll.set_scroll_rest( 580,149,1123,628 );
		return;
}


	

}
