/*
 * Two prefab UIs for kirihuda in battle: a card that can be picked, checked and shown with its
 * level, and a staging effect that plays one of six setups chosen by a type number. Both follow
 * the same lifecycle. initialize registers the prefab with CUiManager and stores its parameters,
 * load loads the files, create builds the prefab and finds its parts, and release_after undoes all
 * of it. initialize must run first, because load and create read what it stores. After create, the
 * card is driven by its setters (check, select, enable, tutorial). The effect sets itself up in
 * create_after, counts its update calls to time sounds, and switches to END once its animation is
 * over.
 */
using UnityEngine;

/**
// 切り札のカード
*/

public class CUiBattleKirihudaCard : CUiPrefab
{
	/// <summary>
	/// Indexes into menu_object, whose size comes from MAX in create, so a new id goes before MAX
	/// and needs a matching FindList entry.
	/// </summary>
	enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN,
		ARROW_N,
		ARROW_T,
		/**　チェック　*/
		CHECK,
		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_NAME = 0,
		MAX,
	}

	enum eNUM_ID
	{
		NUM_COUNT = 0,
		MAX,
	}

	/// <summary>
	/// Position of this card, written into the m_sub_id of both touch buttons in create.
	/// </summary>
	int m_index;
	int m_card;
	int m_lv;
	/// <summary>
	/// initialize sets this to the empty string, and create passes it to set_kirihuda_name.
	/// </summary>
	string m_name;
	bool m_arrow;
	/// <summary>
	/// Toggled by set_check and read by is_check; create hides the CHECK object to match its false
	/// start.
	/// </summary>
	bool m_check;
	/// <summary>
	/// Selection state that set_select stores and uses to pick the window's animation clip.
	/// </summary>
	bool m_sw;


	/// <summary>
	/// One slot for each eNUM_ID or eTEXT_ID entry; they are filled in create, so anything that
	/// uses them has to run after create.
	/// </summary>
	TextureNum[] _number = new TextureNum[(int)eNUM_ID.MAX];
	Text[] _text = new Text[(int)eTEXT_ID.MAX];
	//--------------------------------------------------------
	public CUiBattleKirihudaCard()
    {
	}

	/// <summary>
	/// Stores what load and create read, so it must be called before them; check and selection
	/// always start out false.
	/// </summary>
	public void initialize(int index, int card, int lv, bool kakudai)
    {
		CUiManager.add_prefab(this);

		m_index = index;
		m_card = card;
		m_lv = lv;
		m_name = string.Empty;
		// The fourth argument controls the arrow flag; when false the extra button is hidden in
		// create.
		m_arrow = kakudai;
		m_check = false;
		m_sw = false;
	}

	override public void load()
    {
		// The same file name is released in release_after, so the two calls form a pair.
		CUiManager.load_file("card_bigx5");
	}

	override public void create()
    {
		menu_prefab = CUiManager.create_object("card_bigx5");

		// FindList.Set fills each index with the prefab child that has the given name.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref this.menu_object,
			new FindList((int)eOBJECT_ID.WINDOW, "kirihuda"),
			new FindList((int)eOBJECT_ID.BTN, "btn_kirihuda_gousei"),
			new FindList((int)eOBJECT_ID.ARROW_N, "arrow_center"),
			new FindList((int)eOBJECT_ID.ARROW_T, "arrow_cardtutorial"),
			new FindList((int)eOBJECT_ID.CHECK, "5kirihuda_gousei03_check01")
			);

		// Both arrows start hidden; set_visible_arrow is the only method that can show ARROW_N
		// later.
		this.menu_object[(int)eOBJECT_ID.ARROW_N].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.ARROW_T].SetVisible(false, false);

		_number[(int)eNUM_ID.NUM_COUNT] = this.menu_prefab.FindTextureNum("kirihuda03_level");
		_text[(int)eTEXT_ID.TEXT_NAME] = Text.Find(menu_prefab, "itemname");

		// One texture is put on both the plain and the _g card objects, so both show the same card
		// art for m_card.
		string path = UT.GetCardBigPath4(m_card);
		UnityEngine.Texture2D texture = CUiManager.create_texture_pack(path, "ui_tex/tex_card");
		UT.SetTexture(this.menu_prefab.FindObject("kirihuda_obj"), texture);
		UT.SetTexture(this.menu_prefab.FindObject("kirihuda_obj_g"), texture);


		// Both WINDOW and BTN are expected to carry a ControlButton, because GetComponent is used
		// on each without a check.
		ControlButton pcButton1 = this.menu_object[(int)eOBJECT_ID.WINDOW].GetComponent<ControlButton>();
		ControlButton pcButton2 = this.menu_object[(int)eOBJECT_ID.BTN].GetComponent<ControlButton>();
		// Both touch targets carry the card's index as sub id, which the selector reads back as
		// the chosen card.
		pcButton1.m_sub_id = m_index;
		pcButton2.m_sub_id = m_index;

		if (m_arrow == false)
		{
			this.menu_object[(int)eOBJECT_ID.BTN].SetVisible(false, false);
			// Without the extra button the card window is moved up by 3 units.
			this.menu_object[(int)eOBJECT_ID.WINDOW].SetPosY(3.0f);
		}

		// Text
		_number[(int)eNUM_ID.NUM_COUNT].SetNum(m_lv);
		// m_name is still the empty string from initialize at this point.
		this.set_kirihuda_name(m_name);

		// CHECK starts hidden to match m_check being false; set_check is the only place that shows
		// it.
		menu_object[(int)eOBJECT_ID.CHECK].SetVisible(false, false);
	}

	override public void release_after()
    {
		// Undoes initialize and load in turn, then deletes the prefab that create built.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("card_bigx5");

		this.menu_prefab.Delete();
	}

	public override void start_in_before()
    {
		// Arrows are hidden both here and in end_out_before, so any arrow shown through
		// set_visible_arrow is cleared at these two points.
		this.menu_object[(int)eOBJECT_ID.ARROW_N].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.ARROW_T].SetVisible(false, false);
	}

	public override void start_in_after()
    {
		// Hides the item name text once start-in is over; nothing in this class shows it again.
		_text[(int)eTEXT_ID.TEXT_NAME].SetVisible(false);
	}

	
	public override void end_out_before()
    {
		this.menu_object[(int)eOBJECT_ID.ARROW_N].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.ARROW_T].SetVisible(false, false);
	}

	/// <summary>
	/// Each call toggles the check; only turning it on sets the tutorial break flag.
	/// </summary>
	public void set_check()
    {
		if(m_check == false)
        {
			this.menu_object[(int)eOBJECT_ID.CHECK].SetVisible(true,false);
			m_check = true;
			// The tutorial break flag is set on every switch to checked and is never cleared by
			// this class.
			Menu.m_tutorial_break = true;
        }
		else if (m_check == true)
        {
			this.menu_object[(int)eOBJECT_ID.CHECK].SetVisible(false, false);
			m_check = false;
        }
    }

	public bool is_check() { return m_check; }

	public void set_select(bool sw)
	{
		m_sw = sw;
		// Clip "003" plays when the card is selected and "002" when it is not; m_sw is stored
		// first so that is_select agrees with the clip.
		if (m_sw == true)
			this.menu_object[(int)eOBJECT_ID.WINDOW].SetAnimClip("003");
		if (m_sw == false)
			this.menu_object[(int)eOBJECT_ID.WINDOW].SetAnimClip("002");
	}

	public bool is_select()
	{
		return m_sw;
	}

	public void set_visible_arrow(bool sw)
	{
		this.menu_object[(int)eOBJECT_ID.ARROW_N].SetVisible(sw, false);
		// The tutorial arrow is always hidden here, whatever the value of sw.
		this.menu_object[(int)eOBJECT_ID.ARROW_T].SetVisible(false, false);
	}

	public void card_out()
    {
		// Plays the flick-out clip "004" on the whole prefab.
		menu_prefab.SetAnimClip("004", true);
	}

	public void set_enable_card(bool sw)
	{
		if (sw == true)
        {
			this.menu_object[(int)eOBJECT_ID.WINDOW].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			this.menu_object[(int)eOBJECT_ID.BTN].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		else
        {
			// Disabled cards are drawn at half brightness and cannot be touched.
			this.menu_object[(int)eOBJECT_ID.WINDOW].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			this.menu_object[(int)eOBJECT_ID.BTN].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
		}
		// Touch is switched on both objects with the same sw as the colour, so how the card looks
		// and whether it takes touches always agree.
		this.menu_object[(int)eOBJECT_ID.WINDOW].SetTouchEnabled(sw);
		this.menu_object[(int)eOBJECT_ID.BTN].SetTouchEnabled(sw);
	}

	//--------------------------------------------------------
	public void set_kirihuda_name(string name)
    {
	}

	//--------------------------------------------------------
	public int get_id() { return m_card; }
	/// <summary>
	/// Returns the level given to initialize; nothing else in this class changes it.
	/// </summary>
	public int get_lv() { return m_lv; }

	/// <summary>
	/// Only BTN moves, and WINDOW keeps its Z; calling with false puts Z back to 0 but makes no
	/// call to undo SetTouchObjChk.
	/// </summary>
	public void update_tutorial(bool tutorial)
    {
		//tutorial
		GameObject2 pcObj = menu_object[(int)eOBJECT_ID.BTN];
		if(tutorial == true)
        {
			// In the tutorial only this button accepts touches, and it is pulled forward to Z -300
			// so it draws above the overlay; otherwise it goes back to Z 0.
			InputManager.SetTouchObjChk(pcObj.m_obj);
			pcObj.SetPosZ(-300.0f);
		}
		else
        {
			pcObj.SetPosZ(0.0f);
		}
	}
}
/////////////////////////////////////////////////////////////////////////////////////////
public class CUiBattleKirihudaEffect : CUiPrefab
{
	/// <summary>
	/// create hides all of these, and create_after shows only the ones that belong to m_type.
	/// </summary>
	enum eOBJECT_ID
	{
		CARD = 0,
		EFFECT_01,
		EFFECT_02,
		TXT_EFF_01,
		TXT_EFF_02,
		TXT_EFF_03,
		TXT_EFF_04,
		MAX,
	}

	enum eNUM_ID
	{
		NUM_LEVEL = 0,
		MAX,
	}

	/// <summary>
	/// Chooses the setup in load, create_after and update: 0 is the card, 1 is the screen effect
	/// with particles, and 2 to 5 each show one TXT_EFF object.
	/// </summary>
	int m_type;
	int m_card;
	int m_lv;
	/// <summary>
	/// Card texture path; it is set only for type 0 and is null for every other type.
	/// </summary>
	string m_path;
	/// <summary>
	/// Number of update calls since initialize; the type 0 sounds fire at fixed values of this
	/// count.
	/// </summary>
	int m_count;

	TextureNum[] _number = new TextureNum[(int)eNUM_ID.MAX];
	//--------------------------------------------------------
	public CUiBattleKirihudaEffect()
    {
	}

	/// <summary>
	/// card and lv default to 0 and are used only by type 0.
	/// </summary>
	public void initialize(int type, int card = 0, int lv = 0)
    {
		CUiManager.add_prefab(this);

		m_type = type;
		m_card = card;
		m_lv = lv;

		m_count = 0;
	}

	override public void load()
    {
		// Loaded for every type, matching release_after, which always releases it.
		CUiManager.load_file("kirihuda_ensyutu");

		if (m_type == 0)
		{
			// Only type 0 loads a card texture; the other types leave m_path null, and
			// release_after passes it on unchanged.
			m_path = UT.GetCardBigPath2(m_card);
			CUiManager.load_file_tex(m_path);
		}
		else
        {
			m_path = null;
        }
	}

	override public void create()
    {
		menu_prefab = CUiManager.create_object("kirihuda_ensyutu");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref this.menu_object,
			new FindList((int)eOBJECT_ID.CARD, "kirihuda_ensyutu_card"),
			new FindList((int)eOBJECT_ID.EFFECT_01, "kirihuda_ensyutu_gamen"),
			new FindList((int)eOBJECT_ID.EFFECT_02, "effect_particle_kirihuda"),
			new FindList((int)eOBJECT_ID.TXT_EFF_01, "kirihuda_ensyutu_kakimozi_01"),
			new FindList((int)eOBJECT_ID.TXT_EFF_02, "kirihuda_ensyutu_kakimozi_02"),
			new FindList((int)eOBJECT_ID.TXT_EFF_03, "kirihuda_ensyutu_kakimozi_03"),
			new FindList((int)eOBJECT_ID.TXT_EFF_04, "kirihuda_ensyutu_kakimozi_04")
			);

		// Everything starts hidden, so only the objects that create_after turns on will appear.
		this.menu_object[(int)eOBJECT_ID.CARD].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.EFFECT_01].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.EFFECT_02].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_01].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_02].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_03].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_04].SetVisible(false, false);

		_number[(int)eNUM_ID.NUM_LEVEL] = this.menu_prefab.FindTextureNum("kirihuda_ensyutu_card_lv");
		// The level starts at 1 and hidden; type0 later sets it to m_lv.
		_number[(int)eNUM_ID.NUM_LEVEL].SetNum(1);
		_number[(int)eNUM_ID.NUM_LEVEL].SetVisible(false);
	}

	override public void release_after()
    {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kirihuda_ensyutu");
		CUiManager.release_file_tex(this.m_path);
		this.menu_prefab.Delete();
	}

	override public void update()
    {
		// Types 1 to 5 do nothing each frame; types 2 to 5 play their one sound in create_after
		// instead.
		switch(m_type)
        {
		case 0:
			// The type 0 sounds are keyed to update counts: OK at 5 and 20, and the popup sound at
			// 40.
			if (m_count == 5 || m_count == 20)
				SoundManager.RawPlaySE((SPKG_L)SPC_LST_1.SE_MENU_OK02);
			if(m_count == 40)
				SoundManager.RawPlaySE((SPKG_L)SPC_1.SE_MENU_POPUPOPEN);
			break;

		case 1:
			break;

		case 2:
			break;

		case 3:
			break;

		case 4:
			break;

		case 5:
			break;
		}

		// The count goes up after the checks, so the first update sees 0 and the sound at count 5
		// plays on the sixth call.
		++m_count;

		// When the animation ends the mode is END: CUiBattle polls is_end and releases the effect.
		if (this.is_anim_end() == true)
			mode = (int)MODE.END;
	}

	/********************************************************
		生成後セットアップ
	********************************************************/
    public override void create_after()
    {
		//全消去
		set_visible_text_all(false);

		// An m_type outside 0 to 5 matches no case, so nothing is shown for it.
		switch (m_type)
		{
		case 0:
			this.type0();
			break;

		case 1:
			this.type1();
			break;

		case 2:
			this.type2();
			break;

		case 3:
			this.type3();
			break;

		case 4:
			this.type4();
			break;

		case 5:
			this.type5();
			break;
		}

		// After setup the mode is BUSY, so update drives the counter and the sounds.
		mode = (int)MODE.NORMAL;
	}

	void type0()
    {
		set_visible_text_all(true);

		// Uses the m_path that load set, so type 0 depends on load having run before create_after.
		GameObject2 pcButton = new GameObject2(menu_prefab.FindObject("kirihuda_ensyutu_card_icon"));
		pcButton.SetTexture(CUiManager.create_texture(m_path));

		this.menu_object[(int)eOBJECT_ID.CARD].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.CARD].SetAnimClip("Take 001");
		// The card animation plays at double speed.
		this.menu_object[(int)eOBJECT_ID.CARD].SetAnimSpeed(2.0f);
		_number[(int)eNUM_ID.NUM_LEVEL].SetNum(m_lv);
	}

	void type1()
    {
		// type1 is the only setup that plays particles, and it plays no sound.
		this.menu_object[(int)eOBJECT_ID.EFFECT_01].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.EFFECT_01].SetAnimClip("Take 001");

		this.menu_object[(int)eOBJECT_ID.EFFECT_02].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.EFFECT_02].PlayParticle();
	}

	void type2()
    {
		// Types 2 to 5 differ only in which TXT_EFF object they show; each plays SE_MENU_STARMAKE
		// once, here.
		SoundManager.RawPlaySE((SPKG_L)SPC_1.SE_MENU_STARMAKE);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_01].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_01].SetAnimClip("Take 001");
	}

	void type3()
    {
		SoundManager.RawPlaySE((SPKG_L)SPC_1.SE_MENU_STARMAKE);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_02].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_02].SetAnimClip("Take 001");
	}

	void type4()
    {
		SoundManager.RawPlaySE((SPKG_L)SPC_1.SE_MENU_STARMAKE);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_03].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_03].SetAnimClip("Take 001");
	}

	void type5()
    {
		SoundManager.RawPlaySE((SPKG_L)SPC_1.SE_MENU_STARMAKE);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_04].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.TXT_EFF_04].SetAnimClip("Take 001");
	}
}
