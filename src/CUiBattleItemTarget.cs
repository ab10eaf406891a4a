/*
 * Shows one item's card picture, its owned count and commentary, and beneath it up to four
 * buttons, one per team tank, each with the tank's icon, name and current and maximum SP.
 * initialize must run first: it reads the member count into m_tank_num and sizes m_icon_path. load
 * then fills m_icon_path, and create reads those paths when it builds the tank rows. create binds
 * the prefab objects and fills both the item info and the tank info. start_in_after shows only as
 * many button slots as there are members, and release_after hands back the files, the prefab and
 * the camera taken in the earlier steps.
 */
using UnityEngine;

public class CUiBattleItemTarget : CUiPrefab
{
    enum eOBJECT_ID
	{
		WINDOW = 0,
		CARD,
		BTN_01,
		BTN_02,
		BTN_03,
		BTN_04,
		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_MSG = 0,
		MAX,
	}

	enum eNUM_ID
	{
		NUM_CARD = 0,
		MAX,
	}

	UnityEngine.Camera m_camera;

	int m_Id;
	string m_Path;

	string[] m_icon_path;
	TextureNum[] _num01 = new TextureNum[(int)eNUM_ID.MAX];
	Text[] _text = new Text[(int)eTEXT_ID.MAX];

	/// <summary>
	/// The default of 4 is replaced in initialize by the team's member count, which then bounds
	/// every per-tank loop and the length of m_icon_path.
	/// </summary>
	int m_tank_num = 4;

	public CUiBattleItemTarget()
    {
	}

	public void initialize(LAYER layer, int nId)
    {
		CUiManager.add_prefab(this);
		m_tank_num = UserWork.GetMemberNum();
		m_Id = nId;
		this.set_layer(layer);
		m_Path = UT.GetCardBigPath(nId);

		// One icon path per member; load writes them and _updateInfo reads them by the same index.
		m_icon_path = new string[m_tank_num];

		m_camera = GL.AddCameraUiEx(" for ItemTarget", layer);
	}

	override public void load()
    {
		CUiManager.load_file("item_command", "textmesh");

		// カードテクスチャのロード
		CUiManager.load_file_tex(this.m_Path);

		for (int i = 0; i < m_tank_num; ++i)
		{
			valnetor.GDTank pcTank = new valnetor.GDTank((int)UserWork.CurrentTeam.tank[i]);
			// The tank model number is zero-padded to two digits, so model 7 gives
			// "ui_tex/tex_icon_tank/icon_tank07".
			m_icon_path[i] = "ui_tex/tex_icon_tank/icon_tank" + string.Format("{0:D2}", pcTank.Model());
		}
	}

	override public void create()
    {
		menu_prefab = CUiManager.create_object("item_command");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref this.menu_object,
			new FindList((int)eOBJECT_ID.WINDOW, "win_item_command"),
			new FindList((int)eOBJECT_ID.CARD, "card_item_small"),
			new FindList((int)eOBJECT_ID.BTN_01, "btn_item_command01"),
			new FindList((int)eOBJECT_ID.BTN_02, "btn_item_command02"),
			new FindList((int)eOBJECT_ID.BTN_03, "btn_item_command03"),
			new FindList((int)eOBJECT_ID.BTN_04, "btn_item_command04")
			);

		// The four button objects are gathered into the inherited visible_object array, in slot
		// order.
		visible_object = new GameObject2[4];
		visible_object[0] = menu_object[(int)eOBJECT_ID.BTN_01];
		visible_object[1] = menu_object[(int)eOBJECT_ID.BTN_02];
		visible_object[2] = menu_object[(int)eOBJECT_ID.BTN_03];
		visible_object[3] = menu_object[(int)eOBJECT_ID.BTN_04];

		// カードテクスチャ
		this.menu_object[(int)eOBJECT_ID.CARD].SetTexture(CUiManager.create_texture(m_Path));

		_num01[(int)eNUM_ID.NUM_CARD] = this.menu_prefab.FindTextureNum("kirihuda_small_level");
		_num01[(int)eNUM_ID.NUM_CARD].SetVisible(false);

		_text[(int)eTEXT_ID.TEXT_MSG] = this.menu_prefab.FindText("5kirihuda_text_ue02");
		_text[(int)eTEXT_ID.TEXT_MSG].SetVisible(false);


		// These two calls must come after the lookups above, because they write through _num01,
		// _text and menu_prefab.
		this.update_item_info();
		this.update_tank_info();
	}

	override public void release_after()
    {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("item_command");
		CUiManager.release_file_tex(this.m_Path);

		this.menu_prefab.Delete();

		GL.DeleteCameraEx(m_camera);
	}

	public override void start_in_before()
    {
		this.menu_object[(int)eOBJECT_ID.BTN_01].StopAnim();
		this.menu_object[(int)eOBJECT_ID.BTN_02].StopAnim();
		this.menu_object[(int)eOBJECT_ID.BTN_03].StopAnim();
		this.menu_object[(int)eOBJECT_ID.BTN_04].StopAnim();
	}

	public override void start_in_after()
    {
		// All four slots are hidden first so that slots past the member count stay hidden; with 3
		// members, slots 0 to 2 are shown again and slot 3 stays hidden.
		_setInfo(0, false);
		_setInfo(1, false);
		_setInfo(2, false);
		_setInfo(3, false);

		for (int i = 0; i < m_tank_num; ++i)
		{
			_setInfo(i, true);
		}
	}

	public override void update()
	{
		//tutorial
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_TANK)
		{
			GameObject2 pcBtn = menu_object[(int)eOBJECT_ID.BTN_01];
			InputManager.SetTouchObjChk(pcBtn.m_obj);
			pcBtn.SetPosZ(-1000.0f);

			UT.SetPosZ(menu_prefab.FindObject("text_btn01_name"), -1500.0f);
			UT.SetPosZ(menu_prefab.FindObject("text_btn01_sp"), -1500.0f);
			UT.SetPosZ(menu_prefab.FindObject("text_btn01_num01"), -1500.0f);
			UT.SetPosZ(menu_prefab.FindObject("text_btn01_num02"), -1500.0f);

			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_TANK_RECOV;
		}
	}

	/// <summary>
	/// Object names are built from the 1-based slot number; index 0 gives "btn_item_command01",
	/// "text_btn01_name", "text_btn01_sp", "text_btn01_num01" and "text_btn01_num02". Touch on the
	/// button follows its visibility.
	/// </summary>
	void _setInfo(int index, bool enable)
    {
		string btn = "btn_item_command" + string.Format("{0:D2}", index + 1);
		string info = "text_btn" + string.Format("{0:D2}", index + 1);
		string name = info + "_name";
		string sp = info + "_sp";
		string num01 = info + "_num01";
		string num02 = info + "_num02";

		UnityEngine.GameObject btn_obj = menu_prefab.FindObject(btn);

		UT.SetVisible(btn_obj, enable);
		UT.SetVisible(menu_prefab.FindObject(name), enable);
		UT.SetVisible(menu_prefab.FindObject(sp), enable);
		UT.SetVisible(menu_prefab.FindObject(num01), enable);
		UT.SetVisible(menu_prefab.FindObject(num02), enable);
		UT.SetTouchEnabled(btn_obj, enable);
	}

	public void update_item_info()
	{
		GDCItemData pcItem = new GDCItemData(m_Id);

		_num01[(int)eNUM_ID.NUM_CARD].SetVisible(true);
		// The number shown is the count of this item the user holds, looked up by m_Id.
		_num01[(int)eNUM_ID.NUM_CARD].SetNum(UserWork.GetItemNum(m_Id));

		_text[(int)eTEXT_ID.TEXT_MSG].SetVisible(true);
		_text[(int)eTEXT_ID.TEXT_MSG].SetText("\n" + pcItem.Commentary);
	}

	public void update_tank_info()
    {
		for (int i = 0; i < m_tank_num; ++i)
        {
			_updateInfo(i);
        }
	}

	/// <summary>
	/// Returns without changes if the prefab is not created yet, the icon object is missing, or the
	/// map has no tank SP array. The "_num01" text gets the current SP from the map and "_num02"
	/// gets the tank's SpMax().
	/// </summary>
	void _updateInfo(int index)
	{
		if (this.menu_prefab == null)
			return;

		valnetor.GDTank pcTank = new valnetor.GDTank((int)UserWork.CurrentTeam.tank[index]);
		if (null == pcTank)
			return;

		string icon = "icon_tank" + string.Format("{0:D2}", index + 1);

		UnityEngine.GameObject obj = this.menu_prefab.FindObject(icon);
		if (obj == null || GL.m_map.m_tank_sp == null)
			return;

		string path = "text_btn" + string.Format("{0:D2}", index + 1);
		string name = path + "_name";
		string sp = path + "_num01";
		string spmax = path + "_num02";

		string text_name = pcTank.Name;
		int text_sp = GL.m_map.m_tank_sp[index];
		int text_spmax = pcTank.SpMax();

		GameObject2 pcObj = new GameObject2(obj);
		pcObj.SetTexture(CUiManager.create_texture(m_icon_path[index]));
		// The tank's Color() value is passed as the second UV argument, with 0 as the first.
		pcObj.SetUV(0.0f, pcTank.Color());

		Text pcText = this.menu_prefab.FindText(name);
		if (pcText != null)
		{
			pcText.SetText(text_name);
		}
		pcText = this.menu_prefab.FindText(sp);
		if (pcText != null)
		{
			pcText.SetText(text_sp);
		}
		pcText = this.menu_prefab.FindText(spmax);
		if (pcText != null)
		{
			pcText.SetText(text_spmax);
		}
	}

	/// <summary>
	/// Returns the item id given to initialize.
	/// </summary>
	public int get_item_id() { return m_Id; }
}
