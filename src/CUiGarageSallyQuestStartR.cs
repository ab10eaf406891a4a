/*
 * Right panel of the quest start screen showing area, fuel, gold, fame and up to two special
 * rewards. set_quest_id looks up the reward icon paths and, for each one, either finds its texture
 * already available or requests a load and marks that. set_param fills the texts and icons and
 * runs before and after the panel comes in, and again whenever it is made visible, so textures
 * that finish loading in between still get applied. release_after releases only the textures this
 * panel requested.
 */
using UnityEngine;

public class CUiGarageSallyQuestStartR : CUiPrefab
{
    //---------------------------------------------
	// 列挙型
    //---------------------------------------------
    private enum eOBJECT_ID
	{
		WINDOW					=  0,	// ウィンドウ

    	REWORD_01				,		// 特殊報酬ボタン
    	REWORD_02				,		// 特殊報酬ボタン

    	REWORD_ICON_01			,		// 多対応　メダル
    	REWORD_ICON_02			,		// 多対応　ボーナス

		MAX						,
	}
    
    private enum eTEXT_ID
    {
		TEXT_ERIA_NUM			=  0,	// ステージ番号
		TEXT_ERIA_NAME			,		// ステージ名
		
		TEXT_CON_FUEL			,		// 予定燃料

		TEXT_GOLD				,		// 手に入る報酬
		TEXT_FAME				,		// 手に入る名声

		TEXT_REWORD_01			,		// 特殊報酬1
		TEXT_REWORD_02			,		// 特殊報酬2

		MAX						,
	}

	
	//---------------------------------------------
	// メンバ変数
    //---------------------------------------------
	int m_iQuestID;
	/// <summary>
	/// True when the texture was already available in set_quest_id, false when this panel requested
	/// the load and must release it.
	/// </summary>
	bool m_bTex1 = false;		// 画像作成フラグ
	bool m_bTex2 = false;		// 画像作成フラグ
	Text[] m_Text = new Text[(int)eTEXT_ID.MAX];
	/// <summary>
	/// Icon texture paths for rewards 1 and 2; empty when there is no reward or no path was found.
	/// </summary>
	string m_stTex1 = string.Empty;	// テクスチャパス
	string m_stTex2 = string.Empty;	// テクスチャパス

	//---------------------------------------------
	// メソッド
	//---------------------------------------------
	/**
	 * constructor
	 */
	public CUiGarageSallyQuestStartR()
	{
	}
	
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		// -1 makes set_param do nothing until set_quest_id runs.
		m_iQuestID = -1;
	}

	/**
	 * ファイル読み込み
	 */
	public override void load()
	{
		CUiManager.load_file("queststart_R");
	}

	/**
	 * prefab作成
	 */
	public override void create()
	{
		// prefab
		menu_prefab = CUiManager.create_object("queststart_R");

		// オブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("list_listarea") );

		// テキスト
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NUM]  = Text.Find(menu_prefab, "questart_erianum");	// ステージ番号
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME] = Text.Find(menu_prefab, "questart_erianame");	// ステージ名
		
		// Fixed initial texts that set_param replaces once a quest id is set.
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NUM].SetText( "エリア0" );
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( "えりあ命" );
		
		scroll = new CUiScroll();
		// Only the area texts live on the prefab; the fuel, gold, fame and reward objects are
		// looked up in the scroll's first list object.
		scroll.initialize(4, SCROLL_TYPE.NORMAL, 1, 300, menu_prefab, "questselect_statustext");
		scroll.set_list_touch_enable(false);
		scroll.set_scroll_rest(575,229,1115,455);

		GameObject2 con = scroll.get_list_object(0);

		menu_object[(int)eOBJECT_ID.REWORD_01]		= new GameObject2( con.FindObject("queststart_btn00") );
		menu_object[(int)eOBJECT_ID.REWORD_02]		= new GameObject2( con.FindObject("queststart_btn01") );
		menu_object[(int)eOBJECT_ID.REWORD_ICON_01]	= new GameObject2( menu_object[(int)eOBJECT_ID.REWORD_01].FindObject("icon_list03_parts00" ) );
		menu_object[(int)eOBJECT_ID.REWORD_ICON_02] = new GameObject2( menu_object[(int)eOBJECT_ID.REWORD_02].FindObject("icon_list03_parts00" ) );;
	
		// ステージ
		m_Text[(int)eTEXT_ID.TEXT_CON_FUEL]		= Text.Find(con, "nenryo_num");		// 予定燃料
		m_Text[(int)eTEXT_ID.TEXT_GOLD]			= Text.Find(con, "gold_num");		// 手に入る報酬
		m_Text[(int)eTEXT_ID.TEXT_FAME]			= Text.Find(con, "meisei_num");		// 手に入る名声
				
		m_Text[(int)eTEXT_ID.TEXT_REWORD_01]	= Text.Find(con, "storyquestname");		// 特殊報酬
		m_Text[(int)eTEXT_ID.TEXT_REWORD_02]	= Text.Find(con, "storyquestname01");	// 特殊報酬
	}
	
	/**
	 * IN直前処理
	 */
	public override void start_in_before()
	{
		// Fills values before the in-transition so the panel does not enter showing the initial
		// texts.
		set_param();
	}

	/**
	 * IN直後処理
	 */
	public override void start_in_after()
	{
		// Runs again after the transition so any icon texture that has finished loading by now is
		// applied.
		set_param();
	}
	
	/**
	 * 更新
	 */
	public override void update()
	{
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_GO_RIGHT )
		{
			Menu.SetTutorialObj( menu_prefab.m_obj );
			Menu.SetTutorialObjScroll( scroll.get_camera() );
		}
		else
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_GO_RIGHT_SCROLL )
		{
			Menu.SetTutorialObj( menu_prefab.m_obj );
			Menu.SetTutorialScroll( scroll.get_list_area(), scroll.get_camera() );
		}
	}

	/**
	 * "多-開放"後処理
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("queststart_R");

		// prefab
		menu_prefab.Delete();

		// scroll
		scroll.release();

		// Only textures this panel asked to load are released; ones found already available are
		// left alone.
		if( m_stTex1.Length > 0 && m_bTex1 != true )
			CUiManager.release_file_tex(m_stTex1);
		if( m_stTex2.Length > 0 && m_bTex2 != true )
			CUiManager.release_file_tex(m_stTex2);
	}
	
	/**
	 * クエスト情報
	 */
	public void set_quest_id(int id)
	{
		m_iQuestID = id;
		
		// Must be called before start_in_before, because set_param relies on m_iQuestID and the
		// stored paths.
		QUEST_DATA qd = DATA.QUEST_DATA[m_iQuestID];
		
		// マップ・アイテム
		if ( qd.special_reward_1_item_id > 0 )
		{
			m_stTex1 = get_item_path(qd.special_reward_1_item_id);
			if( m_stTex1.Length > 0 )
			{
				// A null result means the texture is not available yet, so a load is requested and
				// the flag records that this panel owns it.
				if( CUiManager.create_texture(m_stTex1) == null )
				{
					m_bTex1 = false;
					CUiManager.load_file_tex(m_stTex1);
				}
				else
				{
					m_bTex1 = true;
				}
			}
		}
		if ( qd.special_reward_2_item_id > 0 )
		{
			m_stTex2 = get_item_path(qd.special_reward_2_item_id);
			if( m_stTex2.Length > 0 )
			{
				if( CUiManager.create_texture(m_stTex2) == null )
				{
					m_bTex2 = false;
					CUiManager.load_file_tex(m_stTex2);
				}
				else
				{
					m_bTex2 = true;
				}
			}
		}
	}
	
	private void set_param()
	{
		// Nothing is updated while no quest id is set.
		if ( m_iQuestID >= 0 )
		{
			QUEST_DATA qd = DATA.QUEST_DATA[m_iQuestID];
			
			// テキスト
			if ( qd != null )
			{
				// ステージ番号
				m_Text[(int)eTEXT_ID.TEXT_ERIA_NUM].SetText( DATA.GetAreaNum( qd.area_id ) );
				
				// ステージ名
				m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( DATA.GetAreaData(qd.area_id).area_name );
				
				// 予定燃料
				int fuel = UserWork.GetFuelQuestUse( m_iQuestID );
				// Example: the quest needs 10 fuel and the user holds 8, so the fuel text is
				// wrapped in a red color tag; with enough fuel it shows plain 10.
				if ( UserWork.GetFuel() < fuel )
				{
					m_Text[(int)eTEXT_ID.TEXT_CON_FUEL].SetText( "<color=\"red\">" + fuel + "</color>" );
				}
				else
				{
					m_Text[(int)eTEXT_ID.TEXT_CON_FUEL].SetText( fuel );
				}
				
				// 手に入る報酬
				m_Text[(int)eTEXT_ID.TEXT_GOLD].SetText( qd.get_gold );
				
				// 手に入る名声
				m_Text[(int)eTEXT_ID.TEXT_FAME].SetText( qd.get_exp );
			}
			
			// 特殊報酬
			if ( qd.special_reward_1_item_id > 0 )
			{
				// Count and id are narrowed to the types DATA.GetItemText takes.
				uint sp_item_num = (uint)qd.special_reward_1_count;
				ushort sp_item_id = (ushort)qd.special_reward_1_item_id;
				
				m_Text[(int)eTEXT_ID.TEXT_REWORD_01].SetText( DATA.GetItemText(sp_item_id, sp_item_num) );
				
				// 画像
				if( m_stTex1.Length > 0 )
				{
					menu_object[(int)eOBJECT_ID.REWORD_ICON_01].SetVisible(true);

					// create_texture may still return null while the load is pending, so the icon
					// is shown but keeps its old texture until a later set_param.
					Texture2D tex = CUiManager.create_texture(m_stTex1);
					if( tex != null ) { menu_object[(int)eOBJECT_ID.REWORD_ICON_01].SetTexture(tex); }
				}
				else
				{
					menu_object[(int)eOBJECT_ID.REWORD_ICON_01].SetVisible(false);
				}
			}
			else
			{
				m_Text[(int)eTEXT_ID.TEXT_REWORD_01].SetText("なし");
				menu_object[(int)eOBJECT_ID.REWORD_ICON_01].SetVisible(false);
			}
			
			// ボーナス報酬
			if ( qd.special_reward_2_item_id > 0 )
			{
				// The reward 2 button is shown and touchable only when a second reward exists, and
				// hidden and untouchable otherwise.
				menu_object[(int)eOBJECT_ID.REWORD_02].SetVisible(true);
				menu_object[(int)eOBJECT_ID.REWORD_02].SetTouchEnabled(true);
				
				uint sp_item_num = (uint)qd.special_reward_2_count;
				ushort sp_item_id = (ushort)qd.special_reward_2_item_id;
				
				m_Text[(int)eTEXT_ID.TEXT_REWORD_02].SetText( DATA.GetItemText(sp_item_id, sp_item_num) );
				
				// 画像
				if( m_stTex2.Length > 0 )
				{
					menu_object[(int)eOBJECT_ID.REWORD_ICON_02].SetVisible(true);

					Texture2D tex = CUiManager.create_texture(m_stTex2);
					if( tex != null ) { menu_object[(int)eOBJECT_ID.REWORD_ICON_02].SetTexture(tex); }
				}
				else
				{
					menu_object[(int)eOBJECT_ID.REWORD_ICON_02].SetVisible(false);
				}
			}
			else
			{
				menu_object[(int)eOBJECT_ID.REWORD_02].SetVisible(false);
				menu_object[(int)eOBJECT_ID.REWORD_02].SetTouchEnabled(false);
			}
		}
	}

	/**
	 * 表示
	 */
	public override void set_visible(bool flg)
	{
		// Making the panel visible refreshes it, so texts and icons reflect the current quest and
		// any loads that have finished.
		base.set_visible(flg);
		
		if( flg == true )
		{
			set_param();
		}
	}
	
	
	
	private string get_item_path(int item_id)
	{	
		// The item kinds are checked in a fixed order and the first match picks the path helper;
		// no match returns an empty path. Unlike the quest select panel's version, it requests no
		// load itself.
		GDCItemData item = new GDCItemData(item_id);
		string ret = string.Empty;
		if ( item.IsCHARA() )
		{
			ret = UT.GetCharaListPath2(item.GetCHARACTER().pic);
		}else
		if ( item.IsST_SYASI() )
		{
			ret = UT.GetSyasiPath( item_id );
		}else
		if ( item.IsST_CUNIT() )
		{
			ret = UT.GetCUnitPath( item_id );
		}else
		if ( item.IsST_ENGINE() )
		{
			ret = UT.GetEnginePath( item_id );
		}else
		if ( item.IsST_HEIKI() )
		{
			ret = UT.GetPartsPath( item_id );
		}
		
		return ret;
	}
	
}
