/*
 * Right-hand panel of the skill level-up screen: three skill slot buttons, each with a name, level
 * number and level-10 marker, plus a material character slot. The three initialize arguments
 * choose what it shows. create() finds the objects, and start_in_before and start_in_after switch
 * the skill and material areas between their BF and AF objects from m_select_skill_no and
 * m_select_chara_sid. The main screen rebuilds the panel to change those values and calls the
 * set_draw, set_enable and select methods to move between steps in place.
 */
using valnetor;
using static UCSS;
using UnityEngine;

public class CUiGarageCharaSkillLvupR1 : CUiPrefab
{
    private enum eOBJECT_ID : int
	{
		WINDOW = 0,
		BTN_SKILL_BF,
		BTN_SKILL_AF,
		BTN_CHARA_BF,
		BTN_CHARA_AF,
		SKILL_01,
		SKILL_02,
		SKILL_03,
		SKILL_LV_01,
		SKILL_LV_02,
		SKILL_LV_03,
		GUERRILLA,
		MAX,
	};
	
	private enum eTEXT_ID : int
	{
		TEXT_SKILL_01 = 0,
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		MAX,
	};

	private enum eNUM_ID : int
	{
		NUM_SKILL_01 = 0,
		NUM_SKILL_02,
		NUM_SKILL_03,
		MAX,
	};

	// スキルボタンの UV 行（0～2 はスキル種別）
	private enum eCOLOR_BTN : int
	{
		COLOR_BTN_GRAY = 4,
	};

	/// <summary>
	/// -1 means no base character, skill or material. A material counts as set only when its id is
	/// above 0.
	/// </summary>
	private int			   m_chara_serial_id   = -1;
	private int            m_select_skill_no   = -1;
	private int            m_select_chara_sid  = -1;
	/// <summary>
	/// Texture path loaded for the material; it is null when none was loaded, and release_after
	/// relies on that.
	/// </summary>
	private string		   m_charalist_path	   = null;
	private TextureNum[]   m_num_obj		   = new TextureNum[(int)eNUM_ID.MAX];
	private Text[]		   m_text_obj		   = new Text[(int)eTEXT_ID.MAX];

	public CUiGarageCharaSkillLvupR1()
	{
	}

	/// <summary>
	/// With the defaults, this gives the empty panel used before a skill is chosen.
	/// </summary>
	public void initialize(int chara_serial_id = -1, int skill_select = -1, int chara_select = -1)
	{
		CUiManager.add_prefab(this);
		m_chara_serial_id				  = chara_serial_id;
		m_select_skill_no				  = skill_select;
		m_select_chara_sid				  = chara_select;
	}
	
	public override void load()
	{
		CUiManager.load_file("chara_skillLvUP_right", "textmesh");
		// The material's list texture is loaded here so that set_chara can create it from the same
		// path in start_in_after.
		if (m_select_chara_sid > 0){
			m_charalist_path = UT.GetCharaListPath(m_select_chara_sid);
			CUiManager.load_file_tex(m_charalist_path);
		}
	}
	
	public override void create()
	{
		menu_prefab				   = CUiManager.create_object("chara_skillLvUP_right");
		menu_object				   = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set (menu_prefab, ref menu_object, new FindList[]{
			new FindList ((int)eOBJECT_ID.WINDOW, "bg_tokugilvup_right"),
			new FindList ((int)eOBJECT_ID.BTN_SKILL_BF, "jyodan_slct_mae"),
			new FindList ((int)eOBJECT_ID.BTN_SKILL_AF, "jyodan_slct_ato"),
			new FindList ((int)eOBJECT_ID.BTN_CHARA_BF, "gedan_slct_mae"),
			new FindList ((int)eOBJECT_ID.BTN_CHARA_AF, "gedan_slct_ato"),
			new FindList ((int)eOBJECT_ID.SKILL_01, "btn_tokugilvup_tokugisentaku_skill01"),
			new FindList ((int)eOBJECT_ID.SKILL_02, "btn_tokugilvup_tokugisentaku_skill02"),
			new FindList ((int)eOBJECT_ID.SKILL_03, "btn_tokugilvup_tokugisentaku_skill03"),
			new FindList ((int)eOBJECT_ID.SKILL_LV_01, "text_tokugilvup_tokugisentaku_skillv01"),
			new FindList ((int)eOBJECT_ID.SKILL_LV_02, "text_tokugilvup_tokugisentaku_skilllv02"),
			new FindList ((int)eOBJECT_ID.SKILL_LV_03, "text_tokugilvup_tokugisentaku_skilllv03"),
			new FindList ((int)eOBJECT_ID.GUERRILLA, "guerrilla")});
		// The event icon starts hidden; set_guerrilla_icon applies its texture later.
		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible(false);
		m_num_obj[(int)eNUM_ID.NUM_SKILL_01]				= TextureNum.Find(menu_prefab, "charapage_skillLv01");
		m_num_obj[(int)eNUM_ID.NUM_SKILL_02]				= TextureNum.Find(menu_prefab, "charapage_skillLv02");
		m_num_obj[(int)eNUM_ID.NUM_SKILL_03]				= TextureNum.Find(menu_prefab, "charapage_skillLv03");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_01]				= Text.Find(menu_prefab, "charapage_skillname01");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_02]				= Text.Find(menu_prefab, "charapage_skillname02");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_03]				= Text.Find(menu_prefab, "charapage_skillname03");
		m_num_obj[(int)eNUM_ID.NUM_SKILL_01].SetNum(0);
		m_num_obj[(int)eNUM_ID.NUM_SKILL_02].SetNum(0);
		m_num_obj[(int)eNUM_ID.NUM_SKILL_03].SetNum(0);
		set_enable_button(menu_object[(int)eOBJECT_ID.BTN_SKILL_AF], false);
		set_enable_button(menu_object[(int)eOBJECT_ID.BTN_CHARA_AF], false);
		// With a skill already chosen, names and levels are filled now, but the level markers stay
		// hidden until start_in_after.
		if(m_select_skill_no >= 0){
			set_chara_skill(m_chara_serial_id);
			menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible(false);
		}
	}

	/// <summary>
	/// Hides the level markers and the material slot before the base release runs.
	/// </summary>
	public override void release()
	{
		menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible(false);
		menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible(false);
		menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible(false);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(false);
		base.release();
	}
	
	/// <summary>
	/// The material texture is released only when load() loaded one.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("chara_skillLvUP_right");
		if (m_charalist_path != null){
			CUiManager.release_file_tex(m_charalist_path);
			m_charalist_path = null;
		}
		if(menu_prefab != null){
			menu_prefab.Delete();
			menu_prefab = null;
		}
	}

	/// <summary>
	/// Before the intro, a chosen skill hides the slot texts, numbers and markers. A chosen
	/// material hides both material buttons and sets the AF clip to play.
	/// </summary>
	public override void start_in_before()
	{
		if (m_select_skill_no >= 0){
			menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(true);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(false);
			m_text_obj[(int)eTEXT_ID.TEXT_SKILL_01].SetVisible(false);
			m_text_obj[(int)eTEXT_ID.TEXT_SKILL_02].SetVisible(false);
			m_text_obj[(int)eTEXT_ID.TEXT_SKILL_03].SetVisible(false);
			m_num_obj[(int)eNUM_ID.NUM_SKILL_01].SetVisible(false);
			m_num_obj[(int)eNUM_ID.NUM_SKILL_02].SetVisible(false);
			m_num_obj[(int)eNUM_ID.NUM_SKILL_03].SetVisible(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible(false);
		} else {
			menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(true);
			set_enable_character(false);
		}
		if(m_select_chara_sid > 0){
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetAnimClip("Take 001", true);
		} else {
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(true);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(false);
		}
	}
	
	/// <summary>
	/// After the intro, a chosen skill refills the slots and grays all but the chosen one, and a
	/// chosen material is shown and filled by set_chara. Otherwise the BF buttons show and the
	/// material button is grayed.
	/// </summary>
	public override void start_in_after()
	{
		if (m_select_skill_no >= 0){
			menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(true);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible(true);
			menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible(true);
			menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible(true);
			set_chara_skill(m_chara_serial_id);
			select_chara_skill(m_select_skill_no);
		} else {
			menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(true);
			menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetTouchEnabled(false);
			set_enable_character(false);
		}
		if(m_select_chara_sid > 0){
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(true);
			set_chara(m_select_chara_sid);
		} else {
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(true);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(false);
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled(false);
		}
		set_guerrilla_icon();
	}

	/// <summary>
	/// Reapplies the event icon every frame.
	/// </summary>
	public override void update()
	{
		set_guerrilla_icon();
	}

	/// <summary>
	/// true shows the AF skill button and hides BF; false does the reverse. Touch follows
	/// visibility.
	/// </summary>
	public void set_draw_select_skill(bool flag)
	{
		menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(!flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetTouchEnabled(!flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetTouchEnabled(flag);
	}
	
	/// <summary>
	/// false grays and blocks the material BF button; true restores full colour and touch.
	/// </summary>
	public void set_enable_character(bool enable)
	{
		if(enable == false){
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetTouchEnabled(false);
		}
		if(enable == true){
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetTouchEnabled(true);
		}
	}

	/// <summary>
	/// Does the same visibility and touch swap as set_draw_select_skill, but for the material BF
	/// and AF buttons.
	/// </summary>
	public void set_draw_character(bool flag)
	{
		menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(!flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetTouchEnabled(!flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled(flag);
	}

	/// <summary>
	/// Changes touch only on the AF skill button.
	/// </summary>
	public void set_touch_skill_all(bool flag)
	{
		menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetTouchEnabled(flag);
	}

	/// <summary>
	/// Locks all three slot buttons and grays every slot except select; a select outside 0..2, such
	/// as -1, grays all three.
	/// </summary>
	public void select_chara_skill(int select)
	{
		int[] touch_id		= new int[]{(int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03};
		for(int i=0; i<touch_id.Length; i++){
			menu_object[touch_id[i]].SetTouchEnabled(false);
			if(i != select){
				menu_object[touch_id[i]].SetUV(0, (uint)eCOLOR_BTN.COLOR_BTN_GRAY);
			}
		}
	}

	/// <summary>
	/// Fills one row for each entry of Skills; the id arrays have three entries, so at most three
	/// skills fit. A slot with a skill shows its name and type row. At level 10 it hides the
	/// number, switches the marker to row 1, and is grayed and locked. An empty slot (id 0) is
	/// grayed, locked and labelled with its number, so the third slot gets 3.
	/// </summary>
	public void set_chara_skill(int sid)
	{
		GDChara chara = new GDChara(sid);
		_CHARACTER_T.Skill[] skills = chara.Skills;

		int[] text_id		= new int[]{(int)eTEXT_ID.TEXT_SKILL_01, (int)eTEXT_ID.TEXT_SKILL_02, (int)eTEXT_ID.TEXT_SKILL_03};
		int[] num_id		= new int[]{(int)eNUM_ID.NUM_SKILL_01, (int)eNUM_ID.NUM_SKILL_02, (int)eNUM_ID.NUM_SKILL_03};
		int[] touch_btn_id	= new int[]{(int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03};
		int[] lv10			= new int[]{(int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03};
		for(int i=0, max = skills.Length; i<max; i++){
			if(skills[i].id != 0){
				m_text_obj[text_id[i]].SetText(DATA.SKIL_DATA[(int)skills[i].id].name);
				menu_object[touch_btn_id[i]].SetUV(0, skills[i].GetSkillType());
				m_text_obj[text_id[i]].SetVisible(true);
				menu_object[touch_btn_id[i]].SetTouchEnabled(true);
				menu_object[lv10[i]].SetVisible(true);
				if(skills[i].lv == 10){
					m_num_obj[num_id[i]].SetVisible(false);
					menu_object[lv10[i]].SetUV(0, 1);
					menu_object[touch_btn_id[i]].SetUV(0, (uint)eCOLOR_BTN.COLOR_BTN_GRAY);
					menu_object[touch_btn_id[i]].SetTouchEnabled(false);
				} else {
					m_num_obj[num_id[i]].SetNum(skills[i].lv);
					m_num_obj[num_id[i]].m_obj.SetVisible(true);
					menu_object[lv10[i]].SetUV(0, 0);
				}
			} else {
				m_text_obj[text_id[i]].SetText("スロット" + (i + 1));
				m_num_obj[num_id[i]].SetVisible(false);
				menu_object[touch_btn_id[i]].SetUV(0, (uint)eCOLOR_BTN.COLOR_BTN_GRAY);
				menu_object[touch_btn_id[i]].SetTouchEnabled(false);
				menu_object[lv10[i]].SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Fills the children of the material AF button with the character's list texture, name, job,
	/// level and rarity row.
	/// </summary>
	public void set_chara(int sid)
	{
		GDChara chara		= new GDChara(sid);
		GameObject chara_obj = menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindObject("icon_list03_chara00");
		UT.SetTexture(chara_obj, CUiManager.create_texture(UT.GetCharaListPath(sid)));
		Text name = menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charaname");
		name.SetText(chara.Name);
		Text job = menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charajob");
		job.SetText(chara.JobName());
		Text level = menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charalevel_num");
		level.SetText(chara.Level.ToString());
		GameObject2 rare = new GameObject2(menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindObject("btn_list_main"));
		rare.SetUV(0, chara.Rarity);
	}

	/// <summary>
	/// Passes the event object and a single type to CUiGuerrillaManager with index 0; the array is
	/// built again on each call.
	/// </summary>
	public void set_guerrilla_icon()
	{
		GameObject2 obj = menu_object[(int)eOBJECT_ID.GUERRILLA];
		GUERRILLA_TYPE[] type = new GUERRILLA_TYPE[]
		{
			GUERRILLA_TYPE.CHARA_DAISEIKOU,
		};
		CUiGuerrillaManager.set_texture (0, obj, type);
	}
}
