/*
 * Runs a card choice made by touch. CUiBattleKirihuda is the driver: it owns a
 * CUiBattleKirihudaSelect, which lays out one CUiBattleKirihudaCard per entry and a
 * CUiBattleKirihudaSelectWindow that shows the chosen entry's picture, level, name and commentary,
 * plus a back button, all on one layer under a gray fade. Releasing a touch on a card (button id
 * 144) records its index and moves the cursor. An upward flick on that same card plays card_out,
 * and ten updates later the mode becomes RELEASE. The back button sets RETURN. Callers poll is_end
 * or is_return, read get_select_idx, and then call release.
 */
using UnityEngine;

/**
// 切札選択UI
*/

/////////////////////////////////////////////////////////////////////////////////////////
// 切り札選択UI
public class CUiBattleKirihuda
{
	//----------------------------------------------------
	enum eMODE
    {
		SELECT = 0,
		RELEASE,
		RETURN
	}

	CUiBattleKirihudaSelect m_select;
	CUiBack m_back;
	int m_mode;
	/// <summary>
	/// Holds -1 until a card is tapped, then the touched button's sub id, which is the card index.
	/// </summary>
	int m_index;
	/// <summary>
	/// Frames left in the countdown after card_out; 0 means no countdown is running.
	/// </summary>
	int m_fade;

	//----------------------------------------------------
	public CUiBattleKirihuda()
    {
	}

	public void initialize(LAYER layer = LAYER.USER_2)
    {
		m_select = new CUiBattleKirihudaSelect();
		m_select.initialize(layer);
		m_back = new CUiBack();
		m_back.initialize();
		m_back.set_layer(layer);
		m_index = -1;
		m_fade = 0;
		FadeManager.PlayGray(1.0f, layer);

		m_mode = (int)eMODE.SELECT;
	}

	public void release()
    {
		// Each child reference is set to null after release, so a second call releases nothing
		// twice, but it still calls EndGray.
		if (m_select != null)
        {
			m_select.release();
			m_select = null;
        }
		if(m_back != null)
        {
			m_back.release();
			m_back = null;
        }

		FadeManager.EndGray();
	}

	public void update()
	{
		// Only SELECT does any work, so after RELEASE or RETURN the mode stays fixed until the
		// caller acts on it.
		switch (m_mode)
		{
		case (int)eMODE.SELECT:
			this.update_mode_default();
			break;
		}
	}

	void update_mode_default()
	{
		m_select.update();

		switch (InputManager.GetTouchBtnId())
		{
		case 0:
			break;

		case 144: //カードボタン
			// Taps are ignored while the countdown runs, and a card is taken only on touch
			// release.
			if(m_fade == 0 && InputManager.IsRelease(true) == true)
            {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_index = InputManager.GetTouchBtnSubId(true);
				m_select.set_cursor(m_index);
            }
			break;
		}

		// The flick must start on the same sub id as the selected card; flicking up on another
		// card does nothing.
		if (m_index != -1 && InputManager.GetFlick() == InputManager.FLICK_INPUT.UP && InputManager.GetFlickBtnSubId() == m_index)
        {
			m_select.card_out(m_index);
			m_fade = 10;
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
		}
		if(m_fade > 0)
        {
			// The countdown starts at 10 and the same call already takes it to 9, so RELEASE is
			// set on the tenth update counting the flick frame.
			if (--m_fade <= 0)
            {
				m_mode = (int)eMODE.RELEASE;
			}
		}
		// This check comes last, so if the back button fires in the same frame that the countdown
		// ends, RETURN wins over RELEASE.
		if (m_back.is_press_return())
        {
			m_mode = (int)eMODE.RETURN;
		}
	}

	public CUiBattleKirihudaSelect get_select() { return m_select; }
	public bool is_end()
    {
		if (m_mode == (int)eMODE.RELEASE)
			return true;
		return false;
	}
	public bool is_return()
    {
		if (m_mode == (int)eMODE.RETURN)
			return true;
		return false;
	}
	public int get_select_idx()
	{
		return m_index;
	}
}
/////////////////////////////////////////////////////////////////////////////////////////
//--------------------------------------------------------
// ウインドウI
public class CUiBattleKirihudaSelectWindow : CUiPrefab
{
	enum eOBJECT_ID
	{
		WINDOW = 0,
		CARD,
		ITEM_WIN,
		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_NAME = 0,
		TEXT_MSG,
		MAX,
	}

	enum eNUM_ID
	{
		NUM_CARD = 0,
		MAX,
	}

	//--------------------------------------------------------
	UnityEngine.Camera m_camera;

	//--------------------------------------------------------
	TextureNum[] _num01 = new TextureNum[(int)eNUM_ID.MAX];
	Text[] _text = new Text[(int)eTEXT_ID.MAX];
	//--------------------------------------------------------
	public CUiBattleKirihudaSelectWindow()
    {
	}

	override public void initialize()
    {
		CUiManager.add_prefab(this);
	}


	override public void load()
    {
		CUiManager.load_file("map_cardx5");
	}

	override public void create()
    {
		// The camera uses m_layer as it stands at create time, so the layer must be set through
		// set_layer before this runs.
		m_camera = GL.AddCameraUiEx(" for KirihudaSelect", m_layer);

		menu_prefab = CUiManager.create_object("map_cardx5");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref this.menu_object,
			new FindList((int)eOBJECT_ID.WINDOW, "window_5kirihuda"),
			new FindList((int)eOBJECT_ID.CARD, "5kirihuda05_small"),
			new FindList((int)eOBJECT_ID.ITEM_WIN, "item_only")
			);

		_num01[(int)eNUM_ID.NUM_CARD] = this.menu_prefab.FindTextureNum("kirihuda_small_level");
		_num01[(int)eNUM_ID.NUM_CARD].SetVisible(false);
		_text[(int)eTEXT_ID.TEXT_NAME] = this.menu_prefab.FindText("5kirihuda_text_ue01");
		_text[(int)eTEXT_ID.TEXT_MSG] = this.menu_prefab.FindText("5kirihuda_text_ue02");

		// The card, the item-only window and both texts start hidden, and start_in_after hides
		// them again; only set_cursor shows them.
		this.menu_object[(int)eOBJECT_ID.ITEM_WIN].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.CARD].SetVisible(false, false);
		_text[(int)eTEXT_ID.TEXT_NAME].SetVisible(false);
		_text[(int)eTEXT_ID.TEXT_MSG].SetVisible(false);
	}

	override public void release_after()
    {
		GL.DeleteCameraEx(m_camera);

		CUiManager.remove_prefab(this);
		CUiManager.release_file("map_cardx5");
		menu_prefab.Delete();
	}

	public override void start_in_before()
    {
	}

	public override void start_in_after()
    {
		this.menu_object[(int)eOBJECT_ID.CARD].SetVisible(false, false);
		this.menu_object[(int)eOBJECT_ID.ITEM_WIN].SetVisible(false, false);
		_text[(int)eTEXT_ID.TEXT_NAME].SetVisible(false);
		_text[(int)eTEXT_ID.TEXT_MSG].SetVisible(false);
	}

	public override void update()
    {
	}

	//--------------------------------------------------------
	public void set_cursor(int idx)
    {
		KIRIFUDA_T a_card = UserWork.GetKirifuda(idx);

		string path = UT.GetCardBigPath4(a_card.itemId);

		this.menu_object[(int)eOBJECT_ID.CARD].SetVisible(true, false);
		this.menu_object[(int)eOBJECT_ID.CARD].SetTexture(CUiManager.create_texture_pack(path, "ui_tex/tex_card"));

		_num01[(int)eNUM_ID.NUM_CARD].SetVisible(true);
		_num01[(int)eNUM_ID.NUM_CARD].SetNum(a_card.lv);

		_text[(int)eTEXT_ID.TEXT_NAME].SetVisible(true);
		_text[(int)eTEXT_ID.TEXT_NAME].SetText(a_card.Name);

		_text[(int)eTEXT_ID.TEXT_MSG].SetVisible(true);
		_text[(int)eTEXT_ID.TEXT_MSG].SetText("\n" + a_card.Commentary);
	}

}
/////////////////////////////////////////////////////////////////////////////////////////
//--------------------------------------------------------
// ウインドウI
public class CUiBattleKirihudaSelect
{
	enum eMODE
    {
		NORMAL,
		RELEASE,
	};

	int m_count;
	CUiBattleKirihudaSelectWindow m_select_window;
	CUiBattleKirihudaCard[] m_card_obj;

	/// <summary>
	/// Holds an eMODE value; update does anything only while it is NORMAL.
	/// </summary>
	int m_anim;

	/// <summary>
	/// The row is the card count and the column is the card index, giving the x position. For
	/// example, 3 cards sit at -280, 0 and 280, and 4 cards at -360, -120, 120 and 360. Rows 0 and
	/// 1 are all zero, and the table has columns for up to six cards.
	/// </summary>
	float[,] m_card_pos = new float[,]{
		//  Max 0    1    2    3     4     5
		{   0.0f, 0.0f, 0.0f, 0.0f,  0.0f, 0.0f },	//  none
		{   0.0f, 0.0f, 0.0f, 0.0f,  0.0f, 0.0f },	//  none
		{  -200f, 200f, 0.0f, 0.0f,  0.0f, 0.0f },
		{  -280f, 0.0f, 280f, 0.0f,  0.0f, 0.0f },
		{  -360f, -120, 120f, 360f,  0.0f, 0.0f },
		{  -380f, -190, 0.0f, 190f,  380f, 0.0f },
		{  -440f, -264, -88f, 88f,   264f, 440f },
	};

	//--------------------------------------------------------
	public CUiBattleKirihudaSelect()
    {
	}

	public void initialize(LAYER layer = LAYER.UI)
    {
		m_count = UserWork.GetKirifudaNum();

		m_select_window = new CUiBattleKirihudaSelectWindow();
		m_select_window.initialize();
		m_select_window.set_layer(layer);
		m_card_obj = new CUiBattleKirihudaCard[m_count];
		for(int i = 0; i < m_count; ++i)
        {
			// Every card uses the row for the total count, so the set of positions is centered for
			// that count.
			float pos_x = m_card_pos[m_count, i];

			int a_card = UserWork.GetKirifuda(i).itemId;
			int a_lv = UserWork.GetKirifuda(i).lv;

			m_card_obj[i] = new CUiBattleKirihudaCard();
			m_card_obj[i].initialize(i, a_card, a_lv, false);
			m_card_obj[i].set_pos(pos_x, 0.0f);
			m_card_obj[i].set_layer(layer);
        }
		m_anim = 0;
	}

	public void release()
    {
		m_select_window.release();

		for(int i = 0; i < m_count; ++i)
			m_card_obj[i].release();
	}

	public void update()
	{
		switch (m_anim)
		{
		case (int)eMODE.NORMAL:
			this.update_mode_default();
			break;
		}
	}

	void update_mode_default()
	{

	}

	//--------------------------------------------------------
	public void set_layer(LAYER ly)
    {
		m_select_window.set_layer(ly);
		for (int i = 0; i < m_count; ++i)
			m_card_obj[i].set_layer(ly);
	}

	//--------------------------------------------------------
	public void set_visible(bool sw)
    {
		m_select_window.set_visible(sw);
		for (int i = 0; i < m_count; ++i)
			m_card_obj[i].set_visible(sw);
	}

	public void set_enable_touch(bool sw)
	{
		m_select_window.set_enable_touch(sw);
		for (int i = 0; i < m_count; ++i)
			m_card_obj[i].set_enable_touch(sw);
	}

	//--------------------------------------------------------
	public void set_cursor(int index)
    {
		// All arrows are cleared first so that only the chosen card shows one. index must be from
		// 0 to m_count-1, because it indexes m_card_obj directly.
		for (int i = 0; i < m_count; ++i)
			m_card_obj[i].set_visible_arrow(false);
		m_select_window.set_cursor(index);
		m_card_obj[index].set_visible_arrow(true);
	}

	public void card_out(int idx)
    {
		m_card_obj[idx].card_out();
	}

	public bool is_end() {
		if (m_anim == (int)eMODE.RELEASE) return true;
		return false;
	}
}
