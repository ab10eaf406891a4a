/*
 * Right panel of the skill add screen: it shows the three skill slots of one character, the
 * character the skill is taken from, and five support slots. initialize stores the current
 * choices, using -1 for "not chosen". load loads textures only for the characters that were
 * chosen, and keeps their paths so release_after can free exactly those. create fills in the skill
 * slots and the support slots. start_in_after then applies the unlock chain: a chosen skill
 * enables the character button, and a chosen character enables the supports. The screen that owns
 * this panel calls the public setters as the player makes or removes choices.
 */
using valnetor;
using UnityEngine;

/// <summary>
/// Right panel of the skill add: the three skill slots, the character to take the skill from and
/// the five support slots. BF and AF are the before-selection and after-selection button variants.
/// </summary>
public class CUiGarageCharaSkillAddR1 : CUiPrefab
{
	/// <summary>
	/// Slot order matters: the support icon, remove button and "partsR0N" object for slot i are
	/// reached as the _01 entry plus i.
	/// </summary>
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
		ICON_NUMBER_01,
		ICON_NUMBER_02,
		ICON_NUMBER_03,
		ICON_NUMBER_04,
		ICON_NUMBER_05,
		BTN_MINI_01,
		BTN_MINI_02,
		BTN_MINI_03,
		BTN_MINI_04,
		BTN_MINI_05,
		BTN_SPT,
		BTN_ALL_OFF,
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
	/// Number of support slots; m_texture_paths has one extra entry, at index SPT_MAX, for the take
	/// character.
	/// </summary>
	private const int SPT_MAX = 5;

	/// <summary>
	/// load and create test m_chara_serial_id and m_take_chara_sid with &gt; 0, but test support
	/// sids with != -1.
	/// </summary>
	private int			   m_chara_serial_id   = -1;
	private int            m_select_skill_no   = -1;
	private int            m_take_chara_sid    = -1;
	private int[]		   m_spt_chara_sid	   = new int[SPT_MAX];
	/// <summary>
	/// Paths of the textures loaded in load; entries left null were never loaded and are skipped in
	/// release_after.
	/// </summary>
	private string[]	   m_texture_paths	   = new string[SPT_MAX + 1];
	private TextureNum[]   m_num_obj		   = new TextureNum[(int)eNUM_ID.MAX];
	private Text[]		   m_text_obj		   = new Text[(int)eTEXT_ID.MAX];

	public CUiGarageCharaSkillAddR1()
	{
	}

	/// <summary>
	/// -1 (or null for the supports) means "not chosen".
	/// </summary>
	public void initialize(int chara_serial_id, int skill_select, int take_chara, int[] spt_chara)
	{
		CUiManager.add_prefab(this);
		m_chara_serial_id	= chara_serial_id;
		m_select_skill_no	= skill_select;
		m_take_chara_sid	= take_chara;
		// When spt_chara is not null it needs at least SPT_MAX entries, because all five are read.
		for(int i = 0; i < SPT_MAX; i++){
			m_spt_chara_sid[i]	= (spt_chara != null) ? spt_chara[i] : -1;
		}
	}

	public override void load()
	{
		CUiManager.load_file("chara_skillhuka_right", "textmesh");
		// The textures are loaded only for the chosen characters, and released again in release_after.
		if (m_take_chara_sid > 0){
			// The take character uses the list-size picture and the supports use the big picture,
			// matching what set_chara and set_spt_character draw.
			m_texture_paths[SPT_MAX] = UT.GetCharaListPath(m_take_chara_sid);
			CUiManager.load_file_tex(m_texture_paths[SPT_MAX]);
		}
		for(int i = 0; i < SPT_MAX; i++){
			if(m_spt_chara_sid[i] != -1){
				m_texture_paths[i] = UT.GetCharaBigPath(m_spt_chara_sid[i]);
				CUiManager.load_file_tex(m_texture_paths[i]);
			}
		}
	}

	public override void create()
	{
		menu_prefab				   = CUiManager.create_object("chara_skillhuka_right");
		menu_object				   = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set (menu_prefab, ref menu_object, new FindList[]{
			new FindList ((int)eOBJECT_ID.WINDOW, "bg_tokugihuka_right"),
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
			new FindList ((int)eOBJECT_ID.ICON_NUMBER_01, "icon_sozaislctR_parts01"),
			new FindList ((int)eOBJECT_ID.ICON_NUMBER_02, "icon_sozaislctR_parts02"),
			new FindList ((int)eOBJECT_ID.ICON_NUMBER_03, "icon_sozaislctR_parts03"),
			new FindList ((int)eOBJECT_ID.ICON_NUMBER_04, "icon_sozaislctR_parts04"),
			new FindList ((int)eOBJECT_ID.ICON_NUMBER_05, "icon_sozaislctR_parts05"),
			new FindList ((int)eOBJECT_ID.BTN_MINI_01, "btn_sozai_tsuihazu01"),
			new FindList ((int)eOBJECT_ID.BTN_MINI_02, "btn_sozai_tsuihazu02"),
			new FindList ((int)eOBJECT_ID.BTN_MINI_03, "btn_sozai_tsuihazu03"),
			new FindList ((int)eOBJECT_ID.BTN_MINI_04, "btn_sozai_tsuihazu04"),
			new FindList ((int)eOBJECT_ID.BTN_MINI_05, "btn_sozai_tsuihazu05"),
			new FindList ((int)eOBJECT_ID.BTN_SPT, "btn_tokugihuka_support"),
			new FindList ((int)eOBJECT_ID.BTN_ALL_OFF, "btn_charakyouka_subetehazusu")});
		// Skill names and levels are kept apart from menu_object and are indexed by eTEXT_ID and
		// eNUM_ID.
		m_num_obj[(int)eNUM_ID.NUM_SKILL_01]				= TextureNum.Find(menu_prefab, "charapage_skillLv01");
		m_num_obj[(int)eNUM_ID.NUM_SKILL_02]				= TextureNum.Find(menu_prefab, "charapage_skillLv02");
		m_num_obj[(int)eNUM_ID.NUM_SKILL_03]				= TextureNum.Find(menu_prefab, "charapage_skillLv03");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_01]				= Text.Find(menu_prefab, "charapage_skillname01");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_02]				= Text.Find(menu_prefab, "charapage_skillname02");
		m_text_obj[(int)eTEXT_ID.TEXT_SKILL_03]				= Text.Find(menu_prefab, "charapage_skillname03");
		// With no character (a sid of 0 or less), the three skill slots keep the prefab's
		// defaults.
		if(m_chara_serial_id > 0){
			set_chara_skill(m_chara_serial_id);
		}
		// Cell layout for slot i: column i % 4, row 2 + i / 4.
		set_enable_all_off(false);
		for(int i = 0; i < SPT_MAX; i++){
			// For example, slot 0 gets UV (0, 2), slot 3 gets (3, 2), and slot 4 wraps to (0, 3).
			menu_object[(int)eOBJECT_ID.ICON_NUMBER_01 + i].SetUV(i % 4, 2 + (i / 4));
			if(m_spt_chara_sid[i] != -1){
				set_spt_character(i, m_spt_chara_sid[i]);
				set_enable_all_off(true);
			} else {
				// An empty slot hides its partsR0N mesh, where N is the slot plus 1, so slot 0 is
				// partsR01.
				GameObject obj = menu_prefab.FindObject("partsR0" + (i + 1));
				((MeshRenderer)obj.GetComponent<MeshRenderer>()).enabled = false;
			}
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("chara_skillhuka_right");
		// Only the non-null entries were loaded, so only those are released.
		foreach(string tex in m_texture_paths){
			if(tex != null){
				CUiManager.release_file_tex(tex);
			}
		}
		// The null check and the reset to null let a second call skip the delete.
		if(menu_prefab != null){
			menu_prefab.Delete();
			menu_prefab = null;
		}
	}

	public override void start_in_after()
	{
		// The choices are applied in order: a chosen skill unlocks the character button, and a
		// chosen take character unlocks the supports.
		set_draw_select_skill(m_select_skill_no >= 0);
		if (m_select_skill_no >= 0){
			select_chara_skill(m_select_skill_no);
		}
		set_enable_character(m_select_skill_no >= 0);
		// set_chara runs only when a take character exists, and only after the AF button has been
		// made visible.
		set_draw_character(m_take_chara_sid > 0);
		if(m_take_chara_sid > 0){
			set_chara(m_take_chara_sid);
		}
		set_enable_spt_character(m_take_chara_sid > 0);
	}

	public void set_draw_select_skill(bool flag)
	{
		// BF and AF are visible and touchable in opposite states, so exactly one button of the
		// pair is live at a time.
		menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetVisible(!flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_BF].SetTouchEnabled(!flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetVisible(flag);
		menu_object[(int)eOBJECT_ID.BTN_SKILL_AF].SetTouchEnabled(flag);
	}

	public void set_enable_character(bool enable)
	{
		// Only the BF button is gated here; touch on the AF variant follows set_draw_character.
		set_enable_button(menu_object[(int)eOBJECT_ID.BTN_CHARA_BF], enable);
	}

	public void set_draw_character(bool flag)
	{
		menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetVisible(!flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_BF].SetTouchEnabled(!flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetVisible(flag);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled(flag);
	}

	/// <summary>
	/// The supports can be added only once a character to take the skill from is chosen.
	/// </summary>
	public void set_enable_spt_character(bool enable)
	{
		// The five remove buttons follow the same enable flag as the support button.
		set_enable_button(menu_object[(int)eOBJECT_ID.BTN_SPT], enable);
		for(int i = 0; i < SPT_MAX; i++){
			menu_object[(int)eOBJECT_ID.BTN_MINI_01 + i].SetTouchEnabled(enable);
		}
	}

	/// <summary>
	/// Disables every slot and greys out all except the selected one.
	/// </summary>
	public void select_chara_skill(int select)
	{
		// All three slots lose touch, the selected one included; only the others get gray UV row
		// 4. For example, select 1 greys slots 0 and 2.
		int[] touch_id		= new int[]{(int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03};
		for(int i=0; i<touch_id.Length; i++){
			menu_object[touch_id[i]].SetTouchEnabled(false);
			if(i != select){
				menu_object[touch_id[i]].SetUV(0, (uint)eCOLOR_BTN.COLOR_BTN_GRAY);
			}
		}
	}

	/// <summary>
	/// Every slot but the first can take the skill, whether empty or set (the skill is overwritten).
	/// </summary>
	public void set_chara_skill(int sid)
	{
		// skills is indexed against arrays of three entries, so the character must have at most
		// three skills.
		GDChara chara = new GDChara(sid);
		_CHARACTER_T.Skill[] skills = chara.Skills;

		int[] text_id		= new int[]{(int)eTEXT_ID.TEXT_SKILL_01, (int)eTEXT_ID.TEXT_SKILL_02, (int)eTEXT_ID.TEXT_SKILL_03};
		int[] num_id		= new int[]{(int)eNUM_ID.NUM_SKILL_01, (int)eNUM_ID.NUM_SKILL_02, (int)eNUM_ID.NUM_SKILL_03};
		int[] touch_btn_id	= new int[]{(int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03};
		int[] lv10			= new int[]{(int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03};
		for(int i=0, max = skills.Length; i<max; i++){
			// A skill id of 0 marks an empty slot.
			if(skills[i].id != 0){
				m_text_obj[text_id[i]].SetText(DATA.SKIL_DATA[(int)skills[i].id].name);
				menu_object[touch_btn_id[i]].SetUV(0, skills[i].GetSkillType());
				m_num_obj[num_id[i]].SetNum(skills[i].lv);
				m_num_obj[num_id[i]].m_obj.SetVisible(true);
				menu_object[lv10[i]].SetVisible(true);
				// UV row 1 marks a level 10 skill and row 0 any other level; for example, lv 7
				// uses row 0.
				menu_object[lv10[i]].SetUV(0, skills[i].lv == 10 ? 1 : 0);
			} else {
				// Empty slots show スロット followed by the slot number counted from 1, so i = 1 reads
				// スロット2.
				m_text_obj[text_id[i]].SetText("スロット" + (i + 1));
				m_num_obj[num_id[i]].SetVisible(false);
				menu_object[touch_btn_id[i]].SetUV(0, (uint)eCOLOR_BTN.COLOR_BTN_GRAY);
				menu_object[lv10[i]].SetVisible(false);
			}
			menu_object[touch_btn_id[i]].SetTouchEnabled(i != 0);
		}
	}

	public void set_chara(int sid)
	{
		GDChara chara		= new GDChara(sid);
		GameObject chara_obj = menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindObject("icon_list03_chara00");
		// Uses the same list path that load loaded for m_take_chara_sid.
		UT.SetTexture(chara_obj, CUiManager.create_texture(UT.GetCharaListPath(sid)));
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charaname").SetText(chara.Name);
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charajob").SetText(chara.JobName());
		menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindText("list03_charalevel_num").SetText(chara.Level.ToString());
		GameObject2 rare = new GameObject2(menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].FindObject("btn_list_main"));
		// The character's rarity selects the UV row of the list frame.
		rare.SetUV(0, chara.Rarity);
	}

	private void set_spt_character(int slot, int sid)
	{
		GDChara chara	= new GDChara(sid);
		// slot counts from 0, while the objects are named 01 to 05.
		string root		= "partsR0" + (slot + 1);
		GameObject obj	= menu_prefab.FindObject(root);
		((MeshRenderer)obj.GetComponent<MeshRenderer>()).enabled = true;
		// UV 1 on the mini button marks a filled slot, and off_character sets it back to 0.
		menu_object[(int)eOBJECT_ID.BTN_MINI_01 + slot].SetUV(0, 1);
		// The _bg and _waku frames below take the rarity as their UV column, while off_character
		// uses column 5 for an empty slot.
		UT.SetTexture(obj, CUiManager.create_texture(UT.GetCharaBigPath(sid)));
		(new GameObject2(menu_prefab.FindObject(root + "_bg"))).SetUV(chara.Rarity, 0.0f);
		(new GameObject2(menu_prefab.FindObject(root + "_waku"))).SetUV(chara.Rarity, 0.0f);
	}

	/// <summary>
	/// Empties support slot 0 to 4.
	/// </summary>
	public void off_character(int slot)
	{
		string root		= "partsR0" + (slot + 1);
		GameObject obj	= menu_prefab.FindObject(root);
		((MeshRenderer)obj.GetComponent<MeshRenderer>()).enabled = false;
		menu_object[(int)eOBJECT_ID.BTN_MINI_01 + slot].SetUV(0, 0);
		(new GameObject2(menu_prefab.FindObject(root + "_bg"))).SetUV(5.0f, 0.0f);
		(new GameObject2(menu_prefab.FindObject(root + "_waku"))).SetUV(5.0f, 0.0f);
		// This is the only place after initialize that writes m_spt_chara_sid; set_spt_character
		// leaves it as it is.
		m_spt_chara_sid[slot] = -1;
	}

	public void all_off_character()
	{
		for(int i = 0; i < SPT_MAX; ++i){
			off_character(i);
		}
		// Once all five slots are cleared there is nothing left to remove, so all-off is disabled.
		set_enable_all_off(false);
	}

	public void set_enable_all_off(bool flg)
	{
		// create calls this with false before its slot loop, which may enable it again.
		set_enable_button(menu_object[(int)eOBJECT_ID.BTN_ALL_OFF], flg);
	}
}
