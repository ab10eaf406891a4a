/// <summary>
/// Result window for the drop-item list, with a page counter and next and garage buttons. Page
/// numbers can be set before or after create: the setters store the value and write the text only
/// once the prefab exists, and create writes whatever was stored. The next and garage buttons start
/// hidden and untouchable, and callers reveal them through the set_visible methods. start_end turns
/// true once start_in_after has run.
/// </summary>
public class CUiMapResultDropItemWindow : CUiPrefab
{
	public bool start_end
	{
		get
		{
			return this.m_start_end;
		}
	}

	public void initialize(LAYER layer = LAYER.UI)
	{
		CUiManager.add_prefab(this);
		this.m_current_page = 0;
		this.m_max_page = 0;
		this.m_start_end = false;
		this.set_layer(layer);
	}

	public override void load()
	{
		CUiManager.load_file("map_senrihin_result", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("map_senrihin_result");
		this.menu_object = new GameObject2[5];
		// Indices match eOBJECT_ID: window, next button, garage button, left arrow, right arrow.
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "window_senrihin"),
			new FindList(1, "btn_senrihin_tugi"),
			new FindList(2, "btn_maprs_garage"),
			new FindList(3, "btn_tansaku_senrihin_yazirusi_L"),
			new FindList(4, "btn_tansaku_senrihin_yazirusi_R")
		});
		this.m_text[0] = Text.Find(this.menu_prefab, "systemfont_page_bunshi");
		this.m_text[1] = Text.Find(this.menu_prefab, "systemfont_page_bunbo");
		this.menu_object[1].SetVisible(false, false);
		this.menu_object[1].SetTouchEnabled(false);
		this.menu_object[2].SetVisible(false, false);
		this.menu_object[2].SetTouchEnabled(false);
		// Page values of 0 or below are shown as 1, so the zeros set by initialize display as 1
		// for both the current and maximum page.
		this.m_text[0].SetText((this.m_current_page <= 0) ? 1 : this.m_current_page);
		this.m_text[1].SetText((this.m_max_page <= 0) ? 1 : this.m_max_page);
		// The left and right arrow objects are scaled to zero width on the X axis.
		this.menu_object[3].SetSclX(0f);
		this.menu_object[4].SetSclX(0f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("map_senrihin_result");
		this.menu_prefab.Delete();
	}

	public override void create_after()
	{
	}

	public override void start_in_after()
	{
		this.set_visible_next_btn(false);
		this.set_visible_garage_btn(false);
		this.m_start_end = true;
	}

	public override void update()
	{
	}

	public void set_max_page(int page)
	{
		this.m_max_page = page;
		// Before create runs, menu_prefab is null and only the field is stored; create later
		// writes the stored value into the text.
		if (this.menu_prefab != null)
		{
			this.m_text[1].SetText((this.m_max_page <= 0) ? 1 : this.m_max_page);
		}
	}

	public void set_current_page(int page)
	{
		this.m_current_page = page;
		if (this.menu_prefab != null)
		{
			this.m_text[0].SetText((this.m_current_page <= 0) ? 1 : this.m_current_page);
		}
	}

	public void set_visible_next_btn(bool flag)
	{
		// The null checks let this be called before create has built menu_object, in which case
		// nothing changes.
		if (this.menu_object != null && this.menu_object[1] != null)
		{
			this.menu_object[1].SetVisible(flag, false);
			this.menu_object[1].SetTouchEnabled(flag);
		}
	}

	public void set_visible_garage_btn(bool visible)
	{
		if (this.menu_object != null && this.menu_object[2] != null)
		{
			this.menu_object[2].SetVisible(visible, false);
			this.menu_object[2].SetTouchEnabled(visible);
		}
	}

	private int m_current_page;

	private int m_max_page;

	private bool m_start_end;

	private Text[] m_text = new Text[2];

	private enum eOBJECT_ID
	{
		WINDOW,
		NEXT_BTN,
		GARAGE_BTN,
		BTN_LEFT,
		BTN_RIGHT,
		MAX
	}

	private enum eTEXT_ID
	{
		PAGE_NOW,
		PAGE_MAX,
		MAX
	}
}
