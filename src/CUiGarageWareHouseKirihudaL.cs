/*
 * Shows the left detail panel of the card warehouse screen: the selected card's image, its level
 * and its description. It loads its prefab together with the tex_card texture pack and registers
 * with CUiManager. set_kirihuda does nothing until start_in_after has marked the panel loaded, and
 * start_in_after then shows slot 0.
 */
using UnityEngine;

/**
* @brief 倉庫画面（切り札左表示）
*/
public class CUiGarageWareHouseKirihudaL : CUiPrefab
{
	enum eOBJECT_ID : int
	{
		WINDOW = 0,
		MAX
	}

	enum eTEXT_ID : int
	{
		TEXT_ITEM_KAISETU = 0,
		MAX
	}

	enum eNUM_ID : int
	{
		LV,
		MAX
	}

	TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];
	Text[] m_text = new Text[(int)eTEXT_ID.MAX];

	private string m_load_path;
	/// <summary>
	/// This stays false until start_in_after runs, which keeps set_kirihuda away from objects that
	/// create has not built yet.
	/// </summary>
	private bool m_loaded;
	
	public CUiGarageWareHouseKirihudaL()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_load_path = "ui_tex/tex_card";
		m_loaded = false;
	}

	public override void load()
	{
		CUiManager.load_file("souko_kirihuda", null);
		CUiManager.load_file_tex_pack(m_load_path);
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("souko_kirihuda");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_souko_kirihuda"));

		// 数値初期化
		m_num[(int)eNUM_ID.LV] = TextureNum.Find(menu_prefab, "souko_kirihuda_Lv");
		
		// テキスト初期化
		m_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU] = Text.Find(menu_prefab, "text_item_kaisetu");
		m_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU].SetText("アイテムを解説する");

		// 見た目の管理
		visible_object = new GameObject2[2];
		// Index 0 is the card image and index 1 is the "none" text. set_kirihuda shows exactly one
		// of them.
		visible_object[0] = new GameObject2(menu_prefab.FindObject("bg_souko_itemdummy"));
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_item_none"));

	}

	public override void start_in_after()
	{
		m_loaded = true;
		set_kirihuda(0);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("souko_kirihuda");
		CUiManager.release_file_tex_pack(m_load_path);
		menu_prefab.Delete();
	}

	// アイテムを解説・表示
	public void set_kirihuda(int select_id)
	{
		if(m_loaded == false) return;

		KIRIFUDA_T kirifuda = UserWork.GetKirifuda(select_id);

		// If the slot is empty (itemId 0), the panel hides the image and level and shows the "no
		// card" message. Otherwise it shows the card texture from the pack, the level and the
		// card's commentary.
		if(kirifuda.itemId == 0)
		{
			// 切り札がない
			m_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU].SetText("切り札がありません\r\n切り札は最大５枚まで所持できます");
			visible_object[0].SetVisible(false, false);
			visible_object[1].SetVisible(true, false);
			m_num[(int)eNUM_ID.LV].SetVisible(false);
		}
		else
		{
			// 切り札がある
			visible_object[0].SetVisible(true, false);
			visible_object[1].SetVisible(false, false);
			m_num[(int)eNUM_ID.LV].SetVisible(true);
			m_num[(int)eNUM_ID.LV].SetNum(kirifuda.lv);

			GDCItemData item_data = new GDCItemData(kirifuda.itemId);
			int uv_num = item_data.GetItemId();
			visible_object[0].SetTexture(CUiManager.create_texture_pack(UT.GetCardBigPath4(kirifuda.itemId), m_load_path));
			m_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU].SetText(kirifuda.Commentary);
		}
	}
}
