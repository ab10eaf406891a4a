/// <summary>
/// Wanted-clear result panel for a quest. initialize builds the capture texture path from the
/// quest's data, and load requests that texture and the layout. create fills in the level, reward
/// gold and name, and picks the animation by success. A null quest falls back to QUEST_DATA[0] and
/// wanted level 0. release_after frees the layout and texture and clears menu_prefab.
/// </summary>
public class CUiMapResultWantedClearData : CUiPrefab
{
	public void initialize(AGMapQuest quest, bool success = true)
	{
		CUiManager.add_prefab(this);
		this.m_success = success;
		this.m_quest = quest;
		QUEST_DATA[] quest_DATA = DATA.QUEST_DATA;
		int num;
		if (this.m_quest != null)
		{
			num = this.m_quest.id;
		}
		else
		{
			num = 0;
		}
		QUEST_DATA quest_DATA2 = quest_DATA[num];
		// The texture number is zero-padded to three digits, so wanted_texture 7 gives a path
		// ending in capture_wanted007.
		this.m_texture_name = "ui_tex/tex_wanted_capture/capture_wanted" + string.Format("{0:D3}", quest_DATA2.wanted_texture);
	}

	public override void load()
	{
		CUiManager.load_file_tex(this.m_texture_name);
		CUiManager.load_file("wanted_clear", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("wanted_clear");
		this.menu_object = new GameObject2[4];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "wanted_result"),
			new FindList(1, "wanted_capture_re"),
			new FindList(2, "result_wanted_stamp"),
			new FindList(3, "btn_btlrs_next001_ui")
		});
		FindList.TextureNum(this.menu_prefab, ref this.m_num, new FindList[]
		{
			new FindList(0, "wanted_level_num"),
			new FindList(1, "wanted_G1")
		});
		FindList.Text(this.menu_prefab, ref this.m_text, new FindList[]
		{
			new FindList(0, "wanted_name")
		});
		QUEST_DATA[] quest_DATA = DATA.QUEST_DATA;
		int num;
		if (this.m_quest != null)
		{
			num = this.m_quest.id;
		}
		else
		{
			num = 0;
		}
		QUEST_DATA quest_DATA2 = quest_DATA[num];
		int num2;
		if (this.m_quest != null)
		{
			num2 = this.m_quest.wanted_lv;
		}
		else
		{
			num2 = 0;
		}
		int num3 = num2;
		this.menu_object[1].SetTexture(CUiManager.create_texture(this.m_texture_name));
		// The shown level is boss_lv plus the wanted level, and the gold is get_gold plus 200 per
		// wanted level, so get_gold 1000 at wanted level 3 shows 1600.
		this.m_num[0].SetNum(quest_DATA2.boss_lv + num3, null);
		this.m_num[1].SetNum(quest_DATA2.get_gold + num3 * this.m_gold_per_level, null);
		this.m_text[0].SetText(quest_DATA2.wanted_name);
		// On failure, the stamp and next button are hidden, the next button stops taking touches,
		// and clip "002" plays instead of "001".
		if (!this.m_success)
		{
			this.menu_object[2].SetVisible(false, false);
			this.menu_object[3].SetVisible(false, false);
			this.menu_object[3].SetTouchEnabled(false);
			this.menu_prefab.SetAnimClip("002", true);
		}
		else
		{
			this.menu_prefab.SetAnimClip("001", true);
		}
	}

	public override void create_after()
	{
		this.set_visible_text_all(true);
		this.set_enable_touch(true);
		// mode is set to 6 before the base create_after runs.
		this.mode = 6;
		base.create_after();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("wanted_clear");
		CUiManager.release_file_tex(this.m_texture_name);
		// Clearing menu_prefab makes this null check skip deletion if release_after runs again.
		if (this.menu_prefab != null)
		{
			this.menu_prefab.Delete();
			this.menu_prefab = null;
		}
	}

	private AGMapQuest m_quest;

	private string m_texture_name;

	private bool m_success;

	private int m_gold_per_level = 200;

	private TextureNum[] m_num = new TextureNum[2];

	private Text[] m_text = new Text[1];

	private enum eNUM_ID
	{
		NUM_LEVEL,
		NUM_MONEY,
		MAX
	}

	private enum eOBJECT_ID
	{
		WINDOW,
		CAPTURE,
		STAMP,
		BTN_NEXT,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_NAME,
		MAX
	}
}
