/*
 * Builds the main map-result panel. create instantiates the layout, binds five number displays and
 * fills them from the current quest's data and the player's UserWork values, then scales the gauge
 * from CalcExpGauge. The gauge is scaled again in start_in_after so it reflects the values at that
 * point. update registers tutorial targets while the tutorial step is MAP_CLEAR_LEFT.
 */
using UnityEngine;

public class CUiMapResultData : CUiPrefab
{
	public void initialize(int id = 1)
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("mapresult", "textmesh");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("mapresult");
		// Slot order follows eOBJECT_ID, with the window at 0 and the gauge at 1; the gauge is
		// also the only entry in visible_object.
		this.menu_object = new GameObject2[2];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("mapresult"));
		this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("gauge_maprs_meisei_ue"));
		this.visible_object = new GameObject2[1];
		this.visible_object[0] = this.menu_object[1];
		// m_num slots follow eNUM_ID. The quest looked up by m_quest_id supplies the earned value
		// and GetWantedLvGold the gold earned; the rest come from the player's current level,
		// experience (cast to int) and gold.
		this.m_num[0] = TextureNum.Find(this.menu_prefab, "num_maprs_pt");
		this.m_num[1] = TextureNum.Find(this.menu_prefab, "num_maprs_G");
		this.m_num[2] = TextureNum.Find(this.menu_prefab, "num_maprs_class");
		this.m_num[3] = TextureNum.Find(this.menu_prefab, "num_maprs_meisei_s");
		this.m_num[4] = TextureNum.Find(this.menu_prefab, "num_maprs_gold_syo");
		QUEST_DATA quest_DATA = DATA.QUEST_DATA[GL.m_map.m_quest_id];
		this.m_num[0].SetNum(quest_DATA.get_exp, null);
		this.m_num[1].SetNum(DATA.GetWantedLvGold(GL.m_map.m_quest), null);
		this.m_num[2].SetNum(UserWork.Lv, null);
		this.m_num[3].SetNum((int)UserWork.Exp, null);
		this.m_num[4].SetNum(UserWork.Gold, null);
		this.menu_object[1].SetSclX(CUiGarageTopMain.CalcExpGauge());
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("mapresult");
		this.menu_prefab.Delete();
	}

	public override void start_in_after()
	{
		this.menu_object[1].SetSclX(CUiGarageTopMain.CalcExpGauge());
	}

	public override void update()
	{
		// The tutorial step is not reset here, so the same four objects are registered on every
		// update while the step stays MAP_CLEAR_LEFT.
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_CLEAR_LEFT)
		{
			Menu.SetTutorialObj(this.menu_prefab.FindObject("win_maprs_ontitle01"));
			Menu.SetTutorialObj(this.menu_prefab.FindObject("maprs_meisei"));
			Menu.SetTutorialObj(this.menu_prefab.FindObject("text_map_pt"));
			Menu.SetTutorialObj(this.m_num[0].m_obj.m_obj);
		}
	}

	private TextureNum[] m_num = new TextureNum[5];

	private enum eNUM_ID
	{
		NUM_GET_EXP,
		NUM_GET_GOLD,
		NUM_CLASS,
		NUM_EXP,
		NUM_GOLD,
		MAX
	}

	private enum eOBJECT_ID
	{
		WINDOW,
		GAUGE,
		MAX
	}
}
