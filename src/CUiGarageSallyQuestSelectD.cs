/*
 * Shows the details of one quest in a scrolling panel: area number and name, planned fuel, gold,
 * fame and up to two special rewards with icons. set_map stores the quest id and frees the reward
 * textures of the previous quest. Only after start_in_after has enabled the panel does it start
 * the disp_quest coroutine. That coroutine requests the reward icon textures through
 * load_item_path, waits until CUiManager reports that every load has finished, and then fills the
 * texts and icons. release_after frees the prefab files, the scroll and any reward textures still
 * held.
 */
using UnityEngine;

public class CUiGarageSallyQuestSelectD : CUiPrefab
{
	//---------------------------------------------
	// メンバ変数
	//---------------------------------------------
	bool m_bDecideEnable;
	int m_iMapID;
	/// <summary>
	/// Indexed by eTEXT_ID; create fills it in two passes, first from the prefab and then from the
	/// scroll's first list object.
	/// </summary>
	Text[] m_Text = new Text[(int)eTEXT_ID.MAX];
	/// <summary>
	/// Path of the icon texture for special reward 1, and below it for reward 2. A non-empty value
	/// means load_item_path requested that texture and it has not been released yet.
	/// </summary>
	string m_stMapPath = string.Empty;
	string m_stItemPath = string.Empty;

	/**
	 * constructor
	 */
	public CUiGarageSallyQuestSelectD()
	{
	}

	/// <summary>
	/// Reads m_bDecideEnable, which start_in_after turns on. Until then set_map only records the
	/// id.
	/// </summary>
	public bool Decide
	{
		get { return m_bDecideEnable;}
	}


	//---------------------------------------------
	// CUiPrefab継承関数
	//---------------------------------------------
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		// スクロールボタンを消す
		set_enable_scroll_button(false);

		m_iMapID = 0;
	}

	/**
	 * ファイル読み込み
	 */
	public override void load()
	{
		// questselect_statustext is the list template that the scroll built in create draws its
		// entry from.
		CUiManager.load_file("questselect_shita");
		CUiManager.load_file("questselect_statustext");
	}

	/**
	 * prefab作成
	 */
	public override void create()
	{
		// prefab
		menu_prefab = CUiManager.create_object("questselect_shita");

		// オブジェクト
		menu_object = new GameObject2[5];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("list_listarea") );

		// テキスト
		FindList.Text( menu_prefab, ref m_Text, new FindList[]
		{
			new FindList( (int)eTEXT_ID.TEXT_ERIA_NUM, "queslct_erianum"),
			new FindList( (int)eTEXT_ID.TEXT_ERIA_NAME, "queslct_erianame"),
		});

		// テキストを表示させる
		scroll = new CUiScroll();
		// The scroll's list entry comes from questselect_statustext. The fuel, gold, fame and
		// reward objects are looked up inside its first list object, not in the prefab.
		scroll.initialize(2, SCROLL_TYPE.NORMAL, 1, 300, menu_prefab, "questselect_statustext");
		scroll.set_list_touch_enable(false);
		// The scroll's list touch is switched off because this panel only displays values.
		scroll.set_scroll_rest(13,404,564,630);

		// テキストをためる？
		GameObject2 con = scroll.get_list_object(0);

		menu_object[(int)eOBJECT_ID.REWORD_01]		= new GameObject2( con.FindObject("queststart_btn00") );
		menu_object[(int)eOBJECT_ID.REWORD_02]		= new GameObject2( con.FindObject("queststart_btn01") );
		menu_object[(int)eOBJECT_ID.REWORD_ICON_01]	= new GameObject2( menu_object[(int)eOBJECT_ID.REWORD_01].FindObject("icon_list03_parts00" ) );
		// Each reward icon is looked up under its own reward button, so hiding a button also hides
		// its icon.
		menu_object[(int)eOBJECT_ID.REWORD_ICON_02] = new GameObject2( menu_object[(int)eOBJECT_ID.REWORD_02].FindObject("icon_list03_parts00" ) );;

		// テキストを検索
		FindList.Text( con, ref m_Text,
						new FindList[]{
							new FindList( (int)eTEXT_ID.TEXT_CON_FUEL,		"nenryo_num"),
							new FindList( (int)eTEXT_ID.TEXT_GOLD,			"gold_num"),
							new FindList( (int)eTEXT_ID.TEXT_FAME,			"meisei_num"),
							new FindList( (int)eTEXT_ID.TEXT_REWORD_01,		"storyquestname"),
							new FindList( (int)eTEXT_ID.TEXT_REWORD_02,		"storyquestname01")
						});

		// テキストクリア
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NUM].SetText( string.Empty );
		// All seven texts start blank so nothing stale shows before disp_quest runs.
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( string.Empty );
		m_Text[(int)eTEXT_ID.TEXT_CON_FUEL].SetText( string.Empty );
		m_Text[(int)eTEXT_ID.TEXT_GOLD].SetText( string.Empty );
		m_Text[(int)eTEXT_ID.TEXT_FAME].SetText( string.Empty );
		m_Text[(int)eTEXT_ID.TEXT_REWORD_01].SetText( string.Empty );
		m_Text[(int)eTEXT_ID.TEXT_REWORD_02].SetText( string.Empty );
	}
	
	/**
	 * "多-開放"後処理
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("questselect_shita");
		CUiManager.release_file("questselect_statustext");

		// prefab
		menu_prefab.Delete();

		// scroll
		scroll.release();

		// Texture paths are only non-empty after load_item_path succeeded, so each held texture is
		// released exactly once here.
		if( m_iMapID >= 0 )
		{
			if( m_stMapPath.Length > 0 )
			{
				CUiManager.release_file_tex(m_stMapPath);
				m_stMapPath = string.Empty;
			}

			if( m_stItemPath.Length > 0 )
			{
				CUiManager.release_file_tex(m_stItemPath);
				m_stItemPath = string.Empty;
			}
		}
	}

	/**
	 * IN後処理
	 */
	public override void start_in_after()
	{
		menu_object[(int)eOBJECT_ID.REWORD_01].SetVisible(false);
		menu_object[(int)eOBJECT_ID.REWORD_02].SetVisible(false);
		m_bDecideEnable = true;

		// Replays the id stored by earlier set_map calls now that m_bDecideEnable is true, so the
		// display is built once the panel has come in.
		set_map( m_iMapID );
	}


	//---------------------------------------------
	// 引数
	//---------------------------------------------
	/**
	 * マップ情報
	 */
	public void set_map(int id)
	{
		// Frees the previous quest's icon textures and clears the paths before a new quest can
		// request its own.
		if( m_iMapID >= 0 )
		{
			if( m_stMapPath.Length > 0 )
			{
				CUiManager.release_file_tex(m_stMapPath);
				m_stMapPath = string.Empty;
			}

			if( m_stItemPath.Length > 0 )
			{
				CUiManager.release_file_tex(m_stItemPath);
				m_stItemPath = string.Empty;
			}
		}

		m_iMapID = id;
		// Before start_in_after the id is only stored; start_in_after calls set_map again with it.
		if( m_bDecideEnable == false ) { return; }
		
		// A null entry in the quest table leaves the texts as they were and starts no coroutine.
		QUEST_DATA qd = DATA.QUEST_DATA[id];
		if ( qd == null )
		{
			return;
		}
		
		// Runs as a coroutine because the icon textures must finish loading before create_texture
		// can return them.
		GL.StartCoroutine(disp_quest(qd,id));
	}
	
	private System.Collections.IEnumerator disp_quest(QUEST_DATA qd, int quest_id)
	{
		// マップ・アイテム
		if ( qd.special_reward_1_item_id > 0 )
		{
			// Reward 1's icon path goes into m_stMapPath and reward 2's into m_stItemPath; an id
			// of 0 or less requests no texture.
			m_stMapPath = load_item_path(qd.special_reward_1_item_id);
		}
		if ( qd.special_reward_2_item_id > 0 )
		{
			m_stItemPath = load_item_path(qd.special_reward_2_item_id);
		}


		// Yields one frame at a time until no file load is pending.
		while (!CUiManager.is_file_load_end())
			yield return 0;
		
		// エリア番号
		m_Text[(int)eTEXT_ID.TEXT_ERIA_NUM].SetText( DATA.GetAreaNum( qd.area_id ) );
		
		// エリア名
		if ( DATA.GetAreaData(qd.area_id) != null )
		{
			m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( DATA.GetAreaData(qd.area_id).area_name );
		}
		else
		{
			m_Text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( string.Empty );
		}
		
		// 予定燃料
		int fuel = UserWork.GetFuelQuestUse(quest_id);
		// Example: the quest needs 10 fuel and the user holds 8, so the text becomes the number 10
		// wrapped in a red color tag; with 10 or more held it shows plain 10.
		if ( UserWork.GetFuel() < fuel )
		{
			m_Text[(int)eTEXT_ID.TEXT_CON_FUEL].SetText( "<color=\"red\">" + fuel + "</color>" );
		}
		else
		{
			m_Text[(int)eTEXT_ID.TEXT_CON_FUEL].SetText( fuel );
		}

		
		// 手に入る報奨金
		m_Text[(int)eTEXT_ID.TEXT_GOLD].SetText( qd.get_gold );
		
		// 手に入る名声
		m_Text[(int)eTEXT_ID.TEXT_FAME].SetText( qd.get_exp );
		
		
		// 特殊報酬
		menu_object[(int)eOBJECT_ID.REWORD_01].SetVisible(true);
		// A reward id above 0 shows the item text with its count; otherwise a fixed text is shown
		// and the icon is hidden.
		if ( qd.special_reward_1_item_id > 0 )
		{
			uint sp_item_num = (uint)qd.special_reward_1_count;
			ushort sp_item_id = (ushort)qd.special_reward_1_item_id;
			
			m_Text[(int)eTEXT_ID.TEXT_REWORD_01].SetText( DATA.GetItemText(sp_item_id, sp_item_num) );
			
			// 画像
			if( m_stMapPath.Length > 0 )
			{
				// The icon is shown, but its texture is only replaced when create_texture returns
				// one.
				menu_object[(int)eOBJECT_ID.REWORD_ICON_01].SetVisible(true);

				Texture2D tex = CUiManager.create_texture(m_stMapPath);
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
			// Unlike reward 1, the whole reward 2 button is hidden when there is no second reward.
			menu_object[(int)eOBJECT_ID.REWORD_02].SetVisible(true);
			
			// 特殊報酬
			uint sp_item_num = (uint)qd.special_reward_2_count;
			ushort sp_item_id = (ushort)qd.special_reward_2_item_id;
			
			m_Text[(int)eTEXT_ID.TEXT_REWORD_02].SetText( DATA.GetItemText(sp_item_id, sp_item_num) );
		
			// 画像
			if( m_stItemPath.Length > 0 )
			{
				menu_object[(int)eOBJECT_ID.REWORD_ICON_02].SetVisible(true);

				Texture2D tex = CUiManager.create_texture(m_stItemPath);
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
		}

		// 下へスクロールバーを戻す
		scroll.set_cursor(0);
	}
	
	/**
	 * ユニットパスを取得
	 */
	private string load_item_path(int item_id)
	{	
		// The item kinds are checked in a fixed order and the first match picks the path helper.
		// An item of none of these kinds yields an empty path and no load.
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
		
		if( ret.Length > 0 )
		{
			// Only starts the load; disp_quest waits for it, and set_map or release_after frees
			// it.
			CUiManager.load_file_tex(ret);
		}

		return ret;
	}
	
	
	//--------------------------------------------
	// 列挙型
    //--------------------------------------------
    private enum eOBJECT_ID
    {
		/// <summary>
		/// Indexes into menu_object; MAX is 5, the size create allocates.
		/// </summary>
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
}
