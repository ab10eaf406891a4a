/// <summary>
/// Runs the tabbed monster list. create builds a CUiScroll with eight tab ids, and update turns
/// touch releases into tab changes. The four tab buttons select a tab on the current page and
/// record it in battleLog as tab + page * 4. The page button toggles garageBtn between 0 and 1 and
/// switches the scroll's tab page. set_tab_text then clears the tab highlight and restores it only
/// when battleLog belongs to the new page, so a tab chosen on one page is not highlighted on the
/// other. get_select_id passes the scroll's selection through unchanged.
/// </summary>
public class CUiGarageChallengeDataMonsterR : CUiPrefab
{
	enum eOBJECT_ID :int
	{
		WINDOW = 0,
		TAB_TEXT,
		
		MAX
	}

	/// <summary>
	/// Current tab page, 0 or 1; it starts at 0 as the field default.
	/// </summary>
	private int garageBtn;
	/// <summary>
	/// Last chosen tab as tab + page * 4; e.g. the third tab on page 1 gives 2 + 4 = 6.
	/// </summary>
	private int battleLog;

	public CUiGarageChallengeDataMonsterR()
	{
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		battleLog = 0;
	}
	
	public override void load()
	{
		CUiManager.load_file("list_zukanmonster_area");
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_zukanmonster_area");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		
		menu_object[(int)eOBJECT_ID.TAB_TEXT] = new GameObject2(menu_prefab.FindObject("text_charengcenter_zuakn_monstertab"));
		
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_MON_ZUKAN, menu_prefab, 0, 100 );
		//スクロールにタブを追加
		scroll.add_tab(eTAB_ID.TAB_BAIO);
		scroll.add_tab(eTAB_ID.TAB_SAIBANE);
		scroll.add_tab(eTAB_ID.TAB_MACHINE);
		scroll.add_tab(eTAB_ID.TAB_TANK);
		scroll.add_tab(eTAB_ID.TAB_BIKE);
		scroll.add_tab(eTAB_ID.TAB_INSECT);
		scroll.add_tab(eTAB_ID.TAB_PLANT);
		scroll.add_tab(eTAB_ID.TAB_UMA);
		
		scroll.set_scroll_rest(578, 187, 1124, 627);
	}
	
	public override void start_in_after()
	{
		// Highlights the first tab whenever the pane finishes entering, whatever battleLog holds.
		scroll.set_current_tab(0);
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("list_zukanmonster_area");
		
		menu_prefab.Delete();
		scroll.release();
	}
	
	public override void update()
	{
		switch(InputManager.GetTouchBtnId())
		{
			case (int)CUiScroll.eBTN_ID.TAB01:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab(0);
					if(scroll.push_tab_01())
					{
						scroll.set_scroll_rest(578, 187, 1124, 627);
					}
					battleLog = 0 + this.garageBtn * 4;
				}
				break;
			}
			
			case (int)CUiScroll.eBTN_ID.TAB02:
			{
				if(InputManager.IsRelease())
				{

					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab(1);
					if(scroll.push_tab_02())
					{
						scroll.set_scroll_rest(578, 187, 1124, 627);
					}
					battleLog = 1 + this.garageBtn * 4;
				}
				break;
			}
			
			case (int)CUiScroll.eBTN_ID.TAB03:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab(2);
					if(scroll.push_tab_03())
					{
						scroll.set_scroll_rest(578, 187, 1124, 627);
					}
					battleLog = 2 + this.garageBtn * 4;
				}
				break;
			}

			case (int)CUiScroll.eBTN_ID.TAB04:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					scroll.set_current_tab(3);
					if(scroll.push_tab_04())
					{
						scroll.set_scroll_rest(578, 187, 1124, 627);
					}
					battleLog = 3 + this.garageBtn * 4;
				}
				break;
			}

			case (int)CUiScroll.eBTN_ID.BTN_UD01:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

					// Wraps 1 back to 0, so only two pages are reachable.
					garageBtn++;
					if(this.garageBtn > 1)
					{
						garageBtn = 0;
					}
					
					set_tab_text(this.garageBtn);
					
					scroll.set_tab_page((short)this.garageBtn);
				}
				break;
			}
		}
	}

	/// <summary>
	/// id is the page, passed as the second SetUV argument of the tab label.
	/// </summary>
	public void set_tab_text(float id)
	{
		scroll.set_current_tab(-1);
		
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV(0, id);
		
		// E.g. battleLog 6 on page 1: 4 <= 6 < 8, so tab 6 % 4 = 2 is highlighted again. On page 0
		// the range is 0 to 3, so no tab stays highlighted.
		if(this.garageBtn * 4 <= battleLog && battleLog < (this.garageBtn + 1) * 4)
		{
			scroll.set_current_tab(battleLog%4);
		}
	}
	
	public int get_select_id()
	{
		return scroll.get_select_id();
	}
}
