/*
 * Shows a selected part with a required count and the count that UserWork holds for item 13.
 * set_select_parts stores the index and loads the part's icon texture; create then builds the
 * prefab, writes both counts and, when a part is selected, fills menu_object[2] with the icon, the
 * name and a UV row taken from RareLevel. create hides both list objects in that case, and
 * start_in_after shows whichever one matches the selection. release_after frees the prefab file
 * and any loaded icon.
 */
using UnityEngine;

public class CUiGarageCustomLimitR1 : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		BTN_PARTS_BF,
		BTN_PARTS_AF,
		ROCK_KEY,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_HITUYOU_NUM,
		TEXT_SHOZI_NUM,
		MAX
	}

	/// <summary>
	/// -1 means no part is selected; 0 or above is an index for UserWork.GetPartsWithChild.
	/// </summary>
	private int selected_idx;

	/// <summary>
	/// Null until the first selection; after that, the icon file currently loaded, which is
	/// released on the next selection or in release_after.
	/// </summary>
	private string tex_path;

	private Text[] texts;

	public CUiGarageCustomLimitR1()
	{
		texts = new Text[2];
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		selected_idx = -1;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_genkai_run_R", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_R");
		int itemNum = UserWork.GetItemNum(13);
		menu_object = new GameObject2[4];
		FindList.Set(menu_prefab, ref menu_object, new FindList(0, "win_engine_R"), new FindList(1, "jyodan_slct_mae"), new FindList(2, "jyodan_slct_ato"), new FindList(3, "list_favkey"));
		texts[0] = Text.Find(menu_prefab, "kuruma_hituyou_num");
		texts[1] = Text.Find(menu_prefab, "kuruma_syozi_num");
		// The required count shows a dash placeholder until a part is selected.
		texts[0].SetText("---");
		texts[1].SetText(itemNum);
		if (selected_idx < 0)
		{
			menu_object[1].SetVisible(true);
			menu_object[1].SetTouchEnabled(true);
			menu_object[2].SetVisible(false);
			menu_object[2].SetTouchEnabled(false);
		}
		if (0 <= selected_idx)
		{
			menu_object[1].SetVisible(false);
			menu_object[1].SetTouchEnabled(false);
			menu_object[2].SetVisible(false);
			menu_object[2].SetTouchEnabled(false);
			_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(selected_idx);
			GDCItemData gDCItemData = new GDCItemData(partsWithChild[0].no);
			GameObject parent = menu_object[2].FindObject("icon_list03_parts00");
			UT.SetTexture(parent, CUiManager.create_texture(tex_path));
			Text text = Text.Find(menu_object[2], "list03_soubihenkouparts");
			text.SetText(gDCItemData.Name());
			GameObject self_obj = menu_object[2].FindObject("btn_list_main");
			new GameObject2(self_obj).SetUV(0f, gDCItemData.RareLevel);
			// The required count is CalcKaizoMax divided by 10 with integer division, so 45 gives
			// 4.
			int num = partsWithChild[0].CalcKaizoMax() / 10;
			texts[0].SetText(num);
		}
		// menu_object[3] is collapsed to x-scale 0 and its animation stopped, whatever the
		// selection.
		menu_object[3].SetSclX(0f);
		menu_object[3].StopAnim();
	}

	public override void release()
	{
		// menu_object[2] is hidden before the base release runs.
		menu_object[2].SetVisible(false);
		base.release();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_R");
		if (tex_path != null)
		{
			CUiManager.release_file_tex(tex_path);
		}
		menu_prefab.Delete();
	}

	public override void start_in_before()
	{
		// Stops the animation on the main button inside menu_object[2] before the panel comes in.
		GameObject self_obj = menu_object[2].FindObject("btn_list_main");
		new GameObject2(self_obj).StopAnim();
	}

	public override void start_in_after()
	{
		if (selected_idx < 0)
		{
			menu_object[1].SetVisible(true);
			menu_object[1].SetTouchEnabled(true);
			menu_object[2].SetVisible(false);
			menu_object[2].SetTouchEnabled(false);
		}
		if (0 <= selected_idx)
		{
			menu_object[1].SetVisible(false);
			menu_object[1].SetTouchEnabled(false);
			menu_object[2].SetVisible(true);
			menu_object[2].SetTouchEnabled(true);
		}
	}

	public override void update()
	{
	}

	public void set_select_parts(int p_idx)
	{
		// A negative index clears the selection but leaves tex_path and its texture loaded until
		// release_after.
		selected_idx = p_idx;
		// The icon texture is loaded for each selection. Selecting another part later releases
		// the previous texture, and the new tex_path is what create() then draws.
		if (selected_idx >= 0)
		{
			if (tex_path != null)
			{
				CUiManager.release_file_tex(tex_path);
			}
			// Only the first element of GetPartsWithChild is used, here and in create.
			_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(selected_idx);
			GDCItemData gDCItemData = new GDCItemData(partsWithChild[0].no);
			// Each type check picks its own icon path; anything that is not SYASI, CUNIT or ENGINE
			// uses the generic parts path.
			if (gDCItemData.IsST_SYASI())
			{
				tex_path = UT.GetSyasiPath(partsWithChild[0].no);
			}
			else if (gDCItemData.IsST_CUNIT())
			{
				tex_path = UT.GetCUnitPath(partsWithChild[0].no);
			}
			else if (gDCItemData.IsST_ENGINE())
			{
				tex_path = UT.GetEnginePath(partsWithChild[0].no);
			}
			else
			{
				tex_path = UT.GetPartsPath(partsWithChild[0].no);
			}
			CUiManager.load_file_tex(tex_path);
		}
	}
}
