/// <summary>
/// Runs the parts list: a CUiScroll with six tab ids over two pages, four tab buttons and a page
/// button. update maps touch releases to tab changes, recording the chosen tab in battleLog as tab
/// + ZukanMode * 4. The page button toggles ZukanMode between 0 and 1. set_tab_text sets the page
/// label, hides and disables the third and fourth tab buttons on page 1, and restores the tab
/// highlight only when battleLog belongs to the shown page. get_select_id returns -1 until the
/// prefab is created, which CUiGarageChallengeDataParts treats as no new selection.
/// </summary>
public class CUiGarageChallengeDataPartsR : CUiPrefab
{
	enum eOBJECT_ID :int
	{
		WINDOW = 0,
		TAB_TEXT,
		
		TAB_01,
		TAB_02,
		TAB_03,
		TAB_04,
		
		MAX
	}

	/// <summary>
	/// Current tab page, 0 or 1.
	/// </summary>
	private int ZukanMode;
	
	//TAB Image
	string[] tab_bg_tex;
	
	/// <summary>
	/// Last tab chosen, as tab + page * 4; e.g. the second tab on page 1 is 1 + 4 = 5.
	/// </summary>
	private int battleLog;
	
	public CUiGarageChallengeDataPartsR()
	{
	}
	
	public override void initialize()
	{
		ZukanMode = 0;
		battleLog = 0;

		CUiManager.add_prefab(this);
	}
	
	public override void load()
	{
		// The four texture paths are kept so release_after can release exactly the packs loaded
		// here.
		tab_bg_tex = new string[4];
		
		tab_bg_tex[0] = "ui_tex/tex_icon_chassis";
		tab_bg_tex[1] =	"ui_tex/tex_icon_cunit";
		tab_bg_tex[2] = "ui_tex/tex_icon_engine";
		tab_bg_tex[3] =	"ui_tex/tex_icon_parts";
		
		CUiManager.load_file("list_zukanparts_area");
		CUiManager.load_file("list_cursor02");

		CUiManager.load_file("list_kuruma02_list");
		
		for(int i = 0, max = tab_bg_tex.Length; max > i; i++)
		{
			CUiManager.load_file_tex_pack(tab_bg_tex[i]);
		}
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_zukanparts_area");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set(menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW,		"list_listarea")
			,new FindList((int)eOBJECT_ID.TAB_TEXT,		"text_charengcenter_zukan_partstab")
			,new FindList((int)eOBJECT_ID.TAB_01,		"btn_list_tab01")
			,new FindList((int)eOBJECT_ID.TAB_02,		"btn_list_tab02")
			,new FindList((int)eOBJECT_ID.TAB_03,		"btn_list_tab03")
			,new FindList((int)eOBJECT_ID.TAB_04,		"btn_list_tab04")
		});
		
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_PARTS_MENU01, menu_prefab, 0, 100 );
		
		scroll.add_tab(eTAB_ID.TAB_CHASSIS);
		scroll.add_tab(eTAB_ID.TAB_ENGINE);
		scroll.add_tab(eTAB_ID.TAB_CUNIT);
		scroll.add_tab(eTAB_ID.TAB_TAIHOU);
		scroll.add_tab(eTAB_ID.TAB_KIJUU);
		scroll.add_tab(eTAB_ID.TAB_SE);
		
		scroll.set_scroll_rest(578, 187, 1124, 627);
	}
	
	public override void start_in_after()
	{
		// Opens on the first tab whenever the pane finishes entering, whatever battleLog holds.
		scroll.set_current_tab(0);
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("list_zukanparts_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_kuruma02_list");
		
		for(int i = 0, max = tab_bg_tex.Length; max > i; i++)
		{
			CUiManager.release_file_tex_pack(tab_bg_tex[i]);
		}
		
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
					battleLog = 0 + this.ZukanMode * 4;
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
					battleLog = 1 + this.ZukanMode * 4;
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
					battleLog = 2 + this.ZukanMode * 4;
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
					battleLog = 3 + this.ZukanMode * 4;
					
				}
				break;
			}

			case (int)CUiScroll.eBTN_ID.BTN_UD01:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

					// Wraps after 1, so the page alternates 0, 1, 0.
					ZukanMode++;
					if(this.ZukanMode > 1)
					{
						ZukanMode = 0;
					}
					
					set_tab_text(this.ZukanMode);
					
					scroll.set_tab_page((short)this.ZukanMode);
				}
				break;
			}
		}
	}
	
	public void set_tab_text(float ZukanModeID)
	{
		scroll.set_current_tab(-1);
		
		menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV(0, ZukanModeID);
		
		// On page 1 the third and fourth tab buttons lose both visibility and touch, so hidden
		// buttons cannot be pressed.
		if(this.ZukanMode == 1)
		{
			menu_object[(int)eOBJECT_ID.TAB_03].SetVisible(false);
			menu_object[(int)eOBJECT_ID.TAB_03].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.TAB_04].SetVisible(false);
			menu_object[(int)eOBJECT_ID.TAB_04].SetTouchEnabled(false);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.TAB_03].SetVisible(true);
			menu_object[(int)eOBJECT_ID.TAB_03].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.TAB_04].SetVisible(true);
			menu_object[(int)eOBJECT_ID.TAB_04].SetTouchEnabled(true);
		}
		
		// E.g. battleLog 5 on page 1: 4 <= 5 < 8, so tab 1 is highlighted again. On page 0 the
		// highlight stays cleared.
		if(this.ZukanMode * 4 <= battleLog && battleLog < (this.ZukanMode + 1) * 4)
		{
			scroll.set_current_tab(battleLog%4);
		}
		
	}
	
	public eTAB_ID getTab()
	{
		return scroll.GetCurrentTab;
	}
	
	public int get_select_id()
	{
		// scroll is assigned in create; before that -1 is returned, which the caller treats as no
		// selection.
		if(is_create() == true)
		{
			return scroll.get_select_id();
		}
		else
		{
			return -1;
		}
	}
}
