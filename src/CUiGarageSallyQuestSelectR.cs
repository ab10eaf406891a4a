/*
 * Shows a scrolling list of story quests with four area tabs per page. Pages 0 to 3 cover areas 1
 * to 16, and tab numbers above 15 are hidden. create builds the list and puts its cursor after the
 * leading run of cleared quests of the current category. start_in_after and set_tab_quest_id
 * derive the tab page and tab slot from the selected quest's area. update drives tutorial
 * highlights and handles touches on the four tabs and on the page-turn button. set_tab_text
 * redraws the tab numbers and grays out tabs for areas beyond the last open one.
 */
using UnityEngine;

public class CUiGarageSallyQuestSelectR : CUiPrefab
{
    //---------------------------------------------
	// 列挙型
    //---------------------------------------------
	private enum eOBJECT_ID
	{
		WINDOW			=  0,	// ウィンドウ

		BTN_TAB_01		,		// 1エリアボタン
		BTN_TAB_02		,		// 2エリアボタン
		BTN_TAB_03		,		// 3エリアボタン
		BTN_TAB_04		,		// 4エリアボタン

		MAX				,
	}

	private enum eNUM_ID
	{
		TAB_NUM_01		=  0,	// 1エリアナンバー
		TAB_NUM_02		,		// 2エリアナンバー
		TAB_NUM_03		,		// 3エリアナンバー
		TAB_NUM_04		,		// 4エリアナンバー

		MAX				,
	}
	
	//---------------------------------------------
	// メンバ変数
    //---------------------------------------------
	int m_TableTopID;
	/// <summary>
	/// m_TabEria is the area number of the selected tab; m_TabPageTable is the tab page from 0 to
	/// 3, each page covering four consecutive areas.
	/// </summary>
	int m_TabEria;
	int m_TabPageTable;
	/// <summary>
	/// One number display per tab slot, set by set_tab_text.
	/// </summary>
	TextureNum[] m_NumList = new TextureNum[(int)eNUM_ID.MAX];

	//---------------------------------------------
	// メソッド
	//---------------------------------------------
	/**
	 * constructor
	 */
	public CUiGarageSallyQuestSelectR()
	{
	}
	
	/**
	 * 初期化
	 */
	public void initialize( int in_quest_page_num )
	{
		CUiManager.add_prefab(this);
		// An overload rather than an override, so it must be called with the page value that
		// create later hands to scroll.initialize_qest.
		m_TableTopID = in_quest_page_num;
		m_TabEria = 1;
	}

	/**
	 * ファイル読み込み
	 */
	public override void load()
	{
		// プレファブ
		CUiManager.load_file("list_quest_area");

		// ロストカーソル
		CUiManager.load_file("list_cursor02");
		CUiManager.load_file("dummy");
		
		// ステージ
		CUiManager.load_file("list_quest_list");
	}

	/**
	 * prefab作成
	 */
	public override void create()
	{
		// prefab
		menu_prefab = CUiManager.create_object("list_quest_area");

		// オブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set( menu_prefab, ref menu_object, new FindList[]
		{
			new FindList((int)eOBJECT_ID.WINDOW,		"list_listarea"		),
			new FindList((int)eOBJECT_ID.BTN_TAB_01,	"btn_list_tab01"	),
			new FindList((int)eOBJECT_ID.BTN_TAB_02,	"btn_list_tab02"	),
			new FindList((int)eOBJECT_ID.BTN_TAB_03,	"btn_list_tab03"	),
			new FindList((int)eOBJECT_ID.BTN_TAB_04,	"btn_list_tab04"	),
		});

		FindList.TextureNum( menu_prefab, ref m_NumList,
		new FindList[]
		{
			new FindList( (int)eNUM_ID.TAB_NUM_01,	"num_list01_tab01"	),
			new FindList( (int)eNUM_ID.TAB_NUM_02,	"num_list01_tab02"	),
			new FindList( (int)eNUM_ID.TAB_NUM_03,	"num_list01_tab03"	),
			new FindList( (int)eNUM_ID.TAB_NUM_04,	"num_list01_tab04"	),
		});

		// スクロール
		scroll = new CUiScroll();
		// m_TableTopID from initialize is passed to the scroll here, so initialize must run before
		// create.
		scroll.initialize_qest(eSCROLL_ID.SCROLL_QUEST_STORY, menu_prefab, 0, 100, m_TableTopID );
		scroll.set_scroll_rest(580,149,1123,628);
		
		// カーソル位置を現在のエリアの移動にする
		int cursor = 0;
		QUEST_CATEGO use_category;
		if ( Menu.IsTutorial() != true )
		{
			use_category	= QUEST_CATEGO.QUEST;
		}
		else
		{
			use_category	= QUEST_CATEGO.TUTORIAL;
		}
		
		// Counts the leading entries of the chosen category whose progress is 1 and stops at the
		// first one that is not. Entries of other categories are skipped without stopping.
		// Example: progress values 1, 1, 0, 1 give a cursor of 2.
		for (int i = 0,max = UserWork.MapQuests.Length; i < max; i++ )
		{
			QUEST_DATA qd = DATA.QUEST_DATA[ UserWork.MapQuests[i].id ];
			
			if ( qd.category == (int)use_category )
			{
				if ( UserWork.MapQuests[i].progress == 1 )
				{
					cursor += 1;
				}
				else
				{
					break;
				}
			}
		}
		scroll.set_cursor( cursor );
	}

	/**
	 * "多-開放"後処理
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("list_quest_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("dummy");
		CUiManager.release_file("list_quest_list");

		// prefab
		menu_prefab.Delete();

		// scroll
		scroll.release();
	}
	
	/**
	 * IN直前処理
	 */
	public override void start_in_before()
	{
	}
	
	/**
	 * IN後処理
	 */
	public override void start_in_after()
	{
		// エリア番号を取得する
		int quest_id = scroll.get_select_quest_id();
		QUEST_DATA qd = DATA.QUEST_DATA[ quest_id ] as QUEST_DATA;
		// Tab slot within the page. Example: area 6 gives (6-1)%4 = 1, the second tab.
		scroll.set_current_tab( ( qd.area_id - 1 ) % 4 );

		// ページ番号を計算する
		set_tab_quest_id( quest_id );
	}
	
	/**
	 * 更新
	 * param[in] sec 秒
	 */
	public override void update()
	{
		// Area numbers on the current page. Example: page 2 gives 9, 10, 11, 12.
		int[] num = { (m_TabPageTable*4)+1, (m_TabPageTable*4)+2, (m_TabPageTable*4)+3, (m_TabPageTable*4)+4 };
		
		// During the tutorial, points the highlight at the whole list area or at the main button
		// of list entry 0, 1 or 2, depending on the step.
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL )
		{
			Menu.SetTutorialScroll( scroll.get_list_area(), scroll.get_camera() );
		}
		else
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.LIST_0_1 )
		{
			Menu.SetTutorialScroll( scroll.get_list_object(0).FindObject("btn_list_main"), scroll.get_camera() );
		}
		else
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.LIST_0_2 )
		{
			Menu.SetTutorialScroll( scroll.get_list_object(1).FindObject("btn_list_main"), scroll.get_camera() );
		}
		else
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.LIST_0_3 )
		{
			Menu.SetTutorialScroll( scroll.get_list_object(2).FindObject("btn_list_main"), scroll.get_camera() );
		}

		int id = InputManager.GetTouchBtnId(IS_WITHIN_SCROLL: false);
		
		switch(id)
		{
			default:
				break;
			
			// Ids 47 to 50 select tab slots 0 to 3. The cursor moves at once, but m_TabEria only
			// changes when push_tab_quest returns true; the sound plays either way.
			case 47:
				if (InputManager.IsRelease(true))
				{
					scroll.set_current_tab(0);
					if( scroll.push_tab_quest(num[0]) ) m_TabEria = num[0];
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}
				break;

			case 48:
				if (InputManager.IsRelease(true))
				{
					scroll.set_current_tab(1);
					if( scroll.push_tab_quest(num[1]) ) m_TabEria = num[1];
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}
				break;
				
			case 49:
				if (InputManager.IsRelease(true))
				{
					scroll.set_current_tab(2);
					if( scroll.push_tab_quest(num[2]) ) m_TabEria = num[2];
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}
				break;
				
			case 50:
				if (InputManager.IsRelease(true))
				{
					scroll.set_current_tab(3);
					if( scroll.push_tab_quest(num[3]) ) m_TabEria = num[3];
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}
				break;
				
			case 51:	// ページめくり
				if (InputManager.IsRelease(true))
				{
					// The page wraps from 3 back to 0, so areas 1 to 16 cycle through four pages.
					m_TabPageTable++;
					if( m_TabPageTable > 3 )
					{
						m_TabPageTable = 0;
					}
					set_tab_text( m_TabPageTable );
					scroll.set_tab_page( (short)m_TabPageTable );
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}
				break;
		}
	}
	
	public void set_tab_text( int i_TabPageNum )
	{
		int[] num = { (i_TabPageNum*4)+1, (i_TabPageNum*4)+2, (i_TabPageNum*4)+3, (i_TabPageNum*4)+4 };
		
		// 開放されているエリアを取得
		int open_area = get_open_area();
		
		// カレントを解除
		scroll.set_current_tab( -1 );
		for ( int i_cnt = 0, i_max = num.Length; i_cnt < i_max; i_cnt++ )
		{
			// Numbers above 15 are hidden and made untouchable. Example: page 3 gives 13, 14, 15,
			// 16, so only the last slot is hidden.
			if ( num[i_cnt] > 15 )
			{
				// Index i_cnt+1 maps slot 0 to 3 onto BTN_TAB_01 to BTN_TAB_04 in eOBJECT_ID.
				menu_object[(int)(i_cnt+1)].SetVisible(false);
				menu_object[(int)(i_cnt+1)].SetTouchEnabled(false);
			}
			else
			{
				menu_object[(int)(i_cnt+1)].SetVisible(true);
				m_NumList[(int)eNUM_ID.TAB_NUM_01+i_cnt].SetVisible(true);
				m_NumList[(int)eNUM_ID.TAB_NUM_01+i_cnt].SetNum( num[i_cnt] );
				
				// 未開放なら、ボタンを灰色にする
				if( open_area < num[i_cnt] )
				{
					menu_object[(int)(i_cnt+1)].SetColorRGB( new Color(0.5f, 0.5f, 0.5f, 1.0f) );
					menu_object[(int)(i_cnt+1)].SetTouchEnabled( false );
				}
				else
				{
					menu_object[(int)(i_cnt+1)].SetTouchEnabled( true );
					menu_object[(int)(i_cnt+1)].SetColorRGB( new Color(1.0f, 1.0f, 1.0f, 1.0f) );
				}
				
				// 選択されているならカーソルON
				if( m_TabEria == num[i_cnt] ) scroll.set_current_tab( i_cnt );
			}
		}
	}
	
	/**
	 * エリア番号
	 */
	public void set_area_num(int index, int num)
	{
		// Sets the number display named area_number inside the list entry at index.
		GameObject2 obj = scroll.get_list_object(index);
		obj.FindTextureNum("area_number").SetNum( num );
	}
	
	/**
	 * クエスト番号
	 */
	public void set_quest_num(int index, int num)
	{
		GameObject2 obj = scroll.get_list_object(index);
		obj.FindTextureNum("areain_number").SetNum( num );
	}
	
	/**
	 * クエスト名
	 */
	public void set_quest_name(int index, string path)
	{
		GameObject2 obj = scroll.get_list_object(index);
		obj.FindText("storyquestname").SetText( path );
	}
	
	
	/**
	 * タブ位置にあるクエストIDを設定する
	 */
	public void set_tab_quest_id( int quest_id )
	{
		QUEST_DATA qd = DATA.QUEST_DATA[ quest_id ] as QUEST_DATA;
		m_TabEria = qd.area_id;
		// Example: area 6 gives page (6-1)/4 = 1, which shows areas 5 to 8.
		m_TabPageTable = ( m_TabEria - 1 ) / 4;
		// The tabs are only redrawn once the animation has ended.
		if( is_anim_end() )
		{
			set_tab_text( m_TabPageTable );
		}
	}


	/**
	 * 選択エリアを取得
	 */
	public int get_select_id()
	{
		// Returns -1 until the prefab has been created.
		if( is_create() )
		{
			return scroll.get_select_id();
		}
		else
		{
			return -1;
		}
	}
	

	
	// メソッド
	private int get_open_area()
	{
		// クエスト情報
		QUEST_DATA qd = null;
		
		// チュートリアルチェック
		bool is_tutorial = Menu.IsTutorial();
		
		// クエスト情報を洗い出し
		for (int i = 0,max = UserWork.MapQuests.Length; i < max; i++ )
		{
			// Scans every map quest, and the last entry of the matching category wins, so the
			// result is the area of the last such quest in UserWork.MapQuests.
			QUEST_DATA q_data = DATA.QUEST_DATA[ UserWork.MapQuests[i].id ] as QUEST_DATA;
			
			if( is_tutorial == false )
			{
				if ( q_data.category == 1 )	// 通常クエスト
				{
					qd = q_data;
				}
			}
			else
			{
				if ( q_data.category == 0 )	// チュートリアルクエスト
				{
					qd = q_data;
				}
			}
		}
		
		// エリアIDを返す
		return qd.area_id;
	}

	// virtual
	/**
	 * タッチ可能かどうかの設定
	 */
	public override void set_enable_touch(bool bTouchEnable)
	{
		if(menu_prefab != null)
		{
			menu_prefab.SetTouchEnabled(bTouchEnable);
		}
		if(scroll != null)
		{
			scroll.set_enable_touch_all(bTouchEnable);
			scroll.set_touch(bTouchEnable);
		}
		
		// Reapplies per-tab touch and color from set_tab_text after the prefab and scroll touch
		// flags change, so locked tabs stay untouchable.
		if( is_anim_end() )
		{
			set_tab_text( m_TabPageTable );
		}
	}
}
