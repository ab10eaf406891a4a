/// <summary>
/// Drives a character list panel with eight job tabs, shown four to a page, and marks a base
/// character's row in that list. initialize resets the state, and set_base_chara_serial_id or
/// set_visible_job then picks the job. create and create_after turn that job into a tab page and a
/// pressed tab, so the setters only take effect between initialize and create. Once the list is
/// shown, start_in_after marks the base row steadily when that character is outside every team, and
/// update blinks the mark when it is in one. sort_scroll_list re-sorts the scroll and refreshes the
/// sort label.
/// </summary>
public class CUiGarageCharaSkillLvupR2 : CUiPrefab
{
	private int tabPage;

	private int visibleJob;

	private int baseCharaSerialId;

	private bool isBaseCharaInTeam;

	private int blinkCounter;

	private Text sortText;

	public CUiGarageCharaSkillLvupR2()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		this.visibleJob = 0;
		// -1 means there is no base character, and start_in_after skips marking while the id stays
		// negative.
		this.baseCharaSerialId = -1;
		this.isBaseCharaInTeam = false;
		this.blinkCounter = 0;
	}

	public override void load()
	{
		CUiManager.load_file("list_charajoblimit_area", null);
		CUiManager.load_file("list_cursor02", null);
		CUiManager.load_file("list_chara_list", null);
		this.load_icon_tex();
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("list_charajoblimit_area");
		this.menu_object = new GameObject2[2];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("list_listarea"));
		this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("list_tabname01_jobtext"));
		this.scroll = new CUiScroll();
		this.scroll.initialize(eSCROLL_ID.SCROLL_CHARA, this.menu_prefab, 0, 100, -1);
		this.scroll.add_tab(eTAB_ID.TAB_HUN);
		this.scroll.add_tab(eTAB_ID.TAB_MEC);
		this.scroll.add_tab(eTAB_ID.TAB_SOL);
		this.scroll.add_tab(eTAB_ID.TAB_NUR);
		this.scroll.add_tab(eTAB_ID.TAB_WRE);
		this.scroll.add_tab(eTAB_ID.TAB_ART);
		this.scroll.add_tab(eTAB_ID.TAB_RID);
		this.scroll.add_tab(eTAB_ID.TAB_BUT);
		this.scroll.set_scroll_rest(0x243, 0xAD, 0x462, 0x245);
		// The job text row is picked by shifting the texture's v offset by the job number.
		this.menu_object[1].SetUV(0f, (float)this.visibleJob);
		// Tabs are grouped four to a page, so job 5 lands on page 1, which is the second page.
		this.tabPage = this.visibleJob / 4;
		this.sortText = Text.Find(this.menu_prefab, "text_list_soto");
		this.sortText.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHARA));
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("list_charajoblimit_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_chara_list");
		this.release_icon_tex();
		this.menu_prefab.Delete();
		this.scroll.release();
	}

	public override void create_after()
	{
		this.scroll.set_tab_page((short)this.tabPage);
		// Job modulo 4 picks the tab within the page: job 5 gives 1, which presses the second tab.
		if (this.visibleJob % 4 == 0)
		{
			this.scroll.push_tab_01(true);
		}
		if (this.visibleJob % 4 == 1)
		{
			this.scroll.push_tab_02(true);
		}
		if (this.visibleJob % 4 == 2)
		{
			this.scroll.push_tab_03(true);
		}
		if (this.visibleJob % 4 == 3)
		{
			this.scroll.push_tab_04(true);
		}
	}

	public override void start_in_after()
	{
		if (!this.isBaseCharaInTeam)
		{
			if (this.baseCharaSerialId >= 0)
			{
				GameObject2 gameObject = new GameObject2(this.scroll.get_scroll_item_serial(this.baseCharaSerialId).FindObject("list_select"));
				gameObject.SetVisible(true, false);
				gameObject.SetUV(2f, 0f);
			}
		}
	}

	public override void update()
	{
		if (this.isBaseCharaInTeam)
		{
			// A 60-frame cycle: frame 0 sets UV (0,0), frame 30 sets UV (2,0), and the counter
			// wraps at 60, so the mark toggles every 30 frames.
			if (this.blinkCounter == 0)
			{
				GameObject2 gameObject = new GameObject2(this.scroll.get_scroll_item_serial(this.baseCharaSerialId).FindObject("list_select"));
				gameObject.SetUV(0f, 0f);
			}
			else if (this.blinkCounter == 30)
			{
				GameObject2 gameObject2 = new GameObject2(this.scroll.get_scroll_item_serial(this.baseCharaSerialId).FindObject("list_select"));
				gameObject2.SetUV(2f, 0f);
			}
			this.blinkCounter++;
			if (this.blinkCounter >= 60)
			{
				this.blinkCounter = 0;
			}
		}
	}

	public int get_select_id()
	{
		if (this.is_create())
		{
			return this.scroll.get_select_id();
		}
		// -1 signals that the panel has not been created yet.
		return -1;
	}

	public void set_base_chara_serial_id(int serial_id)
	{
		this.baseCharaSerialId = serial_id;
		// Team membership decides between the steady mark in start_in_after and the blink in
		// update.
		this.isBaseCharaInTeam = UserWork.IsCharaBelongToTeam(serial_id);
		this.visibleJob = new valnetor.GDChara(serial_id).Job;
	}

	public void sort_scroll_list(int[] sort_types, bool[] sort_orders)
	{
		this.scroll.sort_character(sort_types, sort_orders);
		// The label follows the scroll's current tab, whereas create shows the label for the
		// character tab.
		this.sortText.SetText(UserWork.SortConfig.get_current_sort_text(this.scroll.GetCurrentTab));
	}

	public void set_visible_job(int job)
	{
		this.visibleJob = job;
	}

	private void load_icon_tex()
	{
		CUiManager.load_file_tex_pack("ui_tex/tex_icon_chara_alpha_s");
	}

	private void release_icon_tex()
	{
		CUiManager.release_file_tex_pack("ui_tex/tex_icon_chara_alpha_s");
	}

	private enum eOBJECT_ID
	{
		WINDOW,
		TEXT,
		MAX
	}
}
