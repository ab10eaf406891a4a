/*
 * Builds the detail panel for one wanted quest, with two tab pages drawn into a shared CUiScroll.
 * One page is a single summary row of levels, fuel, rewards, drop stars and progress; the other is
 * a cursor list of drop items. The quest is read from UserWork.MapQuests at the index given by
 * set_quest_number, which has to be set before start_in_after builds the first page. update
 * refreshes the summary's fuel figure while that page is shown and switches pages when a tab is
 * released, and each switch releases and reinitializes the same scroll object. The owning screen
 * polls get_select_id, get_select_item_id and is_open_drop_list to follow the cursor in the drop
 * list.
 */
using UnityEngine;

//*****************************************************************************
//制作中リスト.
//*****************************************************************************
public class CUiGarageWantedInfoList : CUiPrefab
{
	//! オブジェクトＩＤ.
	enum eOBJECT_ID
	{
		/// <summary>
		/// Slots in menu_object, filled by create from named children; MAX sizes the array.
		/// </summary>
		LIST = 0,
		BAR,
		TAB_01,
		TAB_02,
		TAB_TXT_01,
		TAB_TXT_02,
		BTN,
		MAX,
	}

	/// <summary>
	/// Index into UserWork.MapQuests, not a quest id; set_quest_number must be called before the list is
	/// created.
	/// </summary>
	int m_quest_idx;

	//! ドロップリスト表示かどうか.
	bool m_is_drop_list;

	//! ドロップリスト用ＩＤ保管用.
	int[] m_drop_list_id;

	//*************************************************************************
	//初期化関連.
	//*************************************************************************
	public CUiGarageWantedInfoList()
	{
	}

	//! 初期化.
	public override void initialize()
	{
		// Starting with m_is_drop_list false makes the summary the first page built, and null drop
		// ids make get_select_item_id return -1 until a drop list exists.
		CUiManager.add_prefab(this);

		m_is_drop_list = false;
		m_drop_list_id = null;
	}

	public override void load()
	{
		// release_after releases the same five files, so both lists have to be edited together.
		CUiManager.load_file("list_wantedsyousai_area");
		CUiManager.load_file("list_cursor02");
		CUiManager.load_file("dummy");
		CUiManager.load_file("list_wantedsypusai_list");
		CUiManager.load_file("list_wantedsyousai_nakami");
	}

	public override void create()
	{
		// The scroll is not created here: the first set_wanted_info_mode call, from
		// start_in_after, creates it, and release_after relies on that having happened.
		this.menu_prefab = CUiManager.create_object("list_wantedsyousai_area");
		this.menu_object = new GameObject2[(int)(eOBJECT_ID.MAX)];

		this.menu_object[(int)(eOBJECT_ID.LIST)]	= new GameObject2(this.menu_prefab.FindObject("list_listarea"));
		this.menu_object[(int)(eOBJECT_ID.BAR)]		= new GameObject2(this.menu_prefab.FindObject("list_scrollbar"));
		this.menu_object[(int)(eOBJECT_ID.TAB_01)]	= new GameObject2(this.menu_prefab.FindObject("btn_list_tab01"));
		this.menu_object[(int)(eOBJECT_ID.TAB_02)]	= new GameObject2(this.menu_prefab.FindObject("btn_list_tab02"));
		this.menu_object[(int)(eOBJECT_ID.TAB_TXT_01)] = new GameObject2(this.menu_prefab.FindObject("list_tabname01_dropitem"));
		this.menu_object[(int)(eOBJECT_ID.TAB_TXT_02)] = new GameObject2(this.menu_prefab.FindObject("list_tabname01_wantedsyousai"));
		this.menu_object[(int)(eOBJECT_ID.BTN)]		= new GameObject2(this.menu_prefab.FindObject("btn_1C_toubatu"));

		//ドロップリストはデフォルト非表示.
		this.menu_object[(int)(eOBJECT_ID.BAR)].SetVisible(false);

	}

	public override void start_in_before()
	{
	}

	public override void start_in_after()
	{
		// Builds the summary page, which also creates the scroll on first entry.
		this.set_wanted_info_mode();
	}

	public override void end_out_before()
	{
		// The scroll bar is hidden before the exit so it does not linger over the outgoing panel.
		this.menu_object[(int)(eOBJECT_ID.BAR)].SetVisible(false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_wantedsyousai_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("dummy");
		CUiManager.release_file("list_wantedsypusai_list");
		CUiManager.release_file("list_wantedsyousai_nakami");
		this.menu_prefab.Delete();

		this.scroll.release();
	}

	public override void update()
	{
		//ワンタイム.
		if(!this.m_is_drop_list)
		{
			// Runs every frame while the summary page is shown, rewriting the fuel figure in row 0
			// from DATA.GetWantedLvFuel; set_wanted_info_mode has already built that row.
			AGMapQuest qq = UserWork.MapQuests[ this.m_quest_idx ];

			GameObject2 obj = this.scroll.get_list_object(0);

			Text txt = Text.Find(obj, "nenyo_num");
			txt.SetText(DATA.GetWantedLvFuel(qq.id));
		}

		// RETURN and SLIDE_BTN change nothing here, and the owning screen reacts to the slide
		// button itself. The mode checks on the tab cases mean pressing the tab of the page
		// already shown does not rebuild it.
		switch(InputManager.GetTouchBtnId(false))
		{
		case (int)eRIST_BUTTON.RETURN:
			break;

		case (int)eRIST_BUTTON.TAB_RIGHT:
			if(InputManager.IsRelease() && m_is_drop_list)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.set_wanted_info_mode();
			}
			break;

		case (int)eRIST_BUTTON.TAB_LEFT:
			if(InputManager.IsRelease() && !m_is_drop_list)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.set_drop_item_mode();
			}
			break;

		case (int)eRIST_BUTTON.SLIDE_BTN:
			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// 挑戦情報を切り替える
	/// </summary>
	public void set_wanted_info_mode()
	{
		// Clearing the ids makes get_select_item_id return -1 while the summary is shown.
		this.m_drop_list_id = null;

		AGMapQuest qq = UserWork.MapQuests[ this.m_quest_idx ];
		QUEST_DATA data = DATA.QUEST_DATA[qq.id];

		//tab.
		this.menu_object[(int)eOBJECT_ID.TAB_01].SetAnimClip("003");
		// set_drop_item_mode swaps the clips "003" and "002" between the two tabs, marking which
		// one is active.
		this.menu_object[(int)eOBJECT_ID.TAB_02].SetAnimClip("002");

		//スクロール生成.
		if(this.scroll != null)
		{
			// An existing scroll only has its rows released and is reused, so initialize below
			// rebuilds rows on the same object.
			this.scroll.release();
		}
		else
		{
			this.scroll = new CUiScroll();
		}

		// One NORMAL row from the summary template; the rest of this method fills that row's named
		// children.
		this.scroll.initialize(0, SCROLL_TYPE.NORMAL, 1, 100, menu_prefab, "list_wantedsyousai_nakami");

		//リストエリア内の相対座標で指定.
		this.scroll.set_scroll_rest(577, 145, 1125, 565);

		GameObject2 obj = this.scroll.get_list_object(0);

		//表示位置.
		obj.SetPos(1200.0f, 35.0f);

		Text txt;

		//エンカウントレベル.
		txt = Text.Find(obj, "ezlevel_num");
		// Shown level is the base boss level plus the quest's wanted level, e.g. boss_lv 30 and
		// wanted_lv 4 show 34.
		txt.SetText(data.boss_lv + qq.wanted_lv);

		//ドロップレートはゲージでＵＶ＋減算.
		if(qq.wanted_drop != null)
		{
			// Star score is the drop value plus half the wanted level, rounded down by integer
			// division. Star n (1 to 5) switches to UV cell (0,1) when the score is below n*16.
			// Example: drop 20 and wanted_lv 5 give 22, which passes only the first threshold of
			// 16, so stars 2 to 5 get the other cell.
			int star = qq.wanted_drop.drop + qq.wanted_lv / 2;

			for(int i = 0; i < 5; ++i)
			{	
				if(star < ((i + 1) * 16))
				{
					GameObject2 star_obj = new GameObject2(obj.FindObject("drop_star0" + (i + 1)));
					star_obj.SetUV(0.0f, 1.0f);
				}
			}
		}
		//指名手配のデータがおかしい場合はすっからかんになってしまう仕様なので、エラーよけで全部出しておく.
		else
		{
			for(int i = 0; i < 5; ++i)
			{
				GameObject2 star_obj = new GameObject2(obj.FindObject("drop_star0" + (i + 1)));
				star_obj.SetUV(0.0f, 1.0f);
			}
		}

		//エンカうしょうレベル.
		txt = Text.Find(obj, "ezlevel_num_plus");
		txt.SetText(qq.wanted_lv);

		//燃料.
		txt = Text.Find(obj, "nenyo_num");
		txt.SetText(DATA.GetWantedLvFuel(qq.id));

		//義援金.
		txt = Text.Find(obj, "gold_num");
		txt.SetText(DATA.GetWantedLvGold(qq.id));

		//賞金.
		txt = Text.Find(obj, "meisei_num");
		txt.SetText(data.get_exp);

		// Only weekly and monthly quests show the progress fraction and the six progress stars;
		// every other category blanks them in the else branch.
		if(data.category == (int)QUEST_CATEGO.WEEKLY ||
			data.category == (int)QUEST_CATEGO.MONTHLY)
		{
			int max_skill = 0;
			byte[] skill = UserWork.GetQuestSkillTbl(qq.id);

			Debug.Log(qq.id);

			//最初の０でスキル途切れが目印.
			if(skill !=null){
				// The table is read up to its first 0 or 101, and max_skill keeps the last value
				// before that, e.g. {10, 20, 30, 0, 40} gives 30. A null table leaves the
				// denominator at 0. Because skill is a byte array, the <= 0 test only matches 0.
				for(int i = 0, m=skill.Length; i<m; ++i)
				{
					Debug.Log(skill[i]);

					if(skill[i] <= 0 || skill[i] == 101)
					{
						break;
					}
					else
					{
						max_skill = skill[i];
					}
				}
			}

			//分母.
			txt = Text.Find(obj, "maplevel_num_bunbo");
			txt.SetText(max_skill);

			// Numerator is the progress capped at the denominator, so progress 35 against a max of
			// 30 shows 30/30.
			int val = qq.progress;

			if( val>max_skill){
				val=max_skill;
			}

			//分子.
			txt = Text.Find(obj, "maplevel_num_bunshi");
			txt.SetText(val);

			//懐きレベル.
			for(int i = 0; i < 6; ++i)
			{
				// Stars below progress_lv_max stay visible, and those from progress_lv upward get
				// UV cell (0,1); stars at or above progress_lv_max are hidden. Example:
				// progress_lv 2 and progress_lv_max 4 leave stars 1 and 2 unchanged, switch 3 and
				// 4, and hide 5 and 6.
				if(i < qq.progress_lv_max)
				{
					if(i >= qq.progress_lv)
					{
						GameObject2 star_obj = new GameObject2(obj.FindObject("list_tassei_star0" + (i + 1)));
						star_obj.SetUV(0.0f, 1.0f);
					}
				}
				else
				{
					GameObject2 star_obj = new GameObject2(obj.FindObject("list_tassei_star0" + (i + 1)));
					star_obj.SetVisible(false);
				}
			}
		}
		else
		{
			// Clears the numerator and denominator along with the maplevel, slash and colon texts,
			// so the progress line shows nothing.
			txt = Text.Find(obj, "maplevel_num_bunshi");
			txt.SetText(string.Empty);

			txt = Text.Find(obj, "maplevel_slash");
			txt.SetText(string.Empty);

			txt = Text.Find(obj, "maplevel_num_bunbo");
			txt.SetText(string.Empty);

			txt = Text.Find(obj, "maplevel");
			txt.SetText(string.Empty);

			txt = Text.Find(obj, "maplevel_colon");
			txt.SetText(string.Empty);

			//懐きレベル.
			for(int i = 0; i < 6; ++i)
			{
				GameObject2 star_obj = new GameObject2(obj.FindObject("list_tassei_star0" + (i + 1)));
				star_obj.SetVisible(false);
			}
		}

		// The scroll bar is only shown on the drop list page.
		this.menu_object[(int)(eOBJECT_ID.BAR)].SetVisible(false);

		this.m_is_drop_list = false;
	}

	/// <summary>
	/// ドロップ情報を切り替える.
	/// </summary>
	public void set_drop_item_mode()
	{
		//tab.
		this.menu_object[(int)eOBJECT_ID.TAB_01].SetAnimClip("002");
		this.menu_object[(int)eOBJECT_ID.TAB_02].SetAnimClip("003");

		AGMapQuest qq = UserWork.MapQuests[ this.m_quest_idx ];

		// Copies each drop's item_id in list order, so scroll row i and m_drop_list_id[i] describe
		// the same item.
		if(qq.wanted_drop != null && qq.wanted_drop.item_list != null)
		{
			this.m_drop_list_id = new int[qq.wanted_drop.item_list.Length];

			for(int i = 0, m = this.m_drop_list_id.Length ; i < m ;++i)
			{
				this.m_drop_list_id[i] = qq.wanted_drop.item_list[i].item_id;
			}
		}

		//スクロール生成.
		if(this.scroll != null)
		{
			this.scroll.release();
		}
		else
		{
			this.scroll = new CUiScroll();
		}

		// Without a drop list the ids stay null, as set_wanted_info_mode left them when switching
		// from the summary, and a single row with placeholder text is built instead.
		if(this.m_drop_list_id == null)
		{
			this.scroll.initialize(0, SCROLL_TYPE.CURSOR, 1, 100, menu_prefab, "list_wantedsypusai_list");
		
			GameObject2 obj = this.scroll.get_list_object(0);

			Text txt = Text.Find(obj, "monster_dropitem");
			txt.SetText("なし");
		}
		else
		{
			// One CURSOR row per id; the loop takes its bound from get_max_list and indexes
			// m_drop_list_id with the same i.
			this.scroll.initialize(0, SCROLL_TYPE.CURSOR, this.m_drop_list_id.Length, 100, menu_prefab, "list_wantedsypusai_list");

			int max = this.scroll.get_max_list();
			
			for(int i = 0 ; i < max ; ++i)
			{
				GameObject2 obj = this.scroll.get_list_object(i);

				GDCItemData data = new GDCItemData(this.m_drop_list_id[i]);

				Text txt = Text.Find(obj, "monster_dropitem");
				txt.SetText(data.Name());

				// Items that are not SM_DOUGU get their btn_list_main cell picked by RareLevel as
				// the V coordinate.
				if(!data.IsSM_DOUGU())
				{
					GameObject2 icon = new GameObject2(obj.FindObject("btn_list_main"));
					icon.SetUV(0.0f, data.RareLevel);
				}
			}
		}

		//リストエリア内の相対座標で指定.
		this.scroll.set_scroll_rest( 577, 145, 1125, 565 );
		// Row touch is turned off in both branches, after the rows are built.
		this.scroll.set_list_touch_enable(false);

		this.menu_object[(int)(eOBJECT_ID.BAR)].SetVisible(true);

		this.m_is_drop_list = true;
	}

	/// <summary>
	/// Set qid.
	/// </summary>
	public void set_quest_number(int id)
	{
		// The value is an index into UserWork.MapQuests, not a quest id; the select screen passes
		// an entry of its m_qids.
		this.m_quest_idx = id;
	}

	public int get_scroll_press_button()
	{
		// Returns 0 while no scroll exists or while the summary page is shown.
		if(this.scroll == null || !this.m_is_drop_list)
		{
			return 0;
		}

		return this.scroll.get_press_button();
	}

	public int get_select_item_id(int index)
	{
		if(this.m_drop_list_id != null)
		{
			// The index is not range-checked, so it has to come from get_select_id on the current
			// list; -1 is returned when no ids were copied.
			return this.m_drop_list_id[index];
		}

		return -1;
	}

	public int get_select_id()
	{
		// Returns -1 before create and on the summary page, so callers treat any negative value as
		// no selection.
		if(this.is_create() && this.m_is_drop_list)
		{
			return this.scroll.get_select_id();
		}

		return -1;
	}

	public bool is_open_drop_list()
	{
		return this.m_is_drop_list;
	}
}
