/*
 * In-map menu of six objects, bound in eOBJECT_ID order, drawn on layer USER_2 with a camera that
 * create makes and release_after deletes. create leaves mode at 6 and set_in switches it to 4.
 * set_out starts the end animation and hides the map name text. update handles a one-off tutorial
 * step for the item button.
 */
using UnityEngine;

public class CUiMapSearchMenu : CUiPrefab
{
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("map_menu", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("map_menu");
		base.set_layer(LAYER.USER_2);
		this.menu_object = new GameObject2[6];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "btn_maptop_tuyosa"),
			new FindList(1, "btn_maptop_item"),
			new FindList(2, "btn_maptop_option"),
			new FindList(3, "btn_maptop_senrihin"),
			new FindList(4, "btn_maptop_yameru"),
			new FindList(5, "maptop_mapname")
		});
		this.m_camera_2d = GL.AddCameraUiEx(" for SearchMenu", LAYER.USER_2);
		this.m_map_name = Text.Find(this.menu_prefab, "mapareaname");
		this.m_map_name.SetText(DATA.QUEST_DATA[GL.m_map.m_quest_id].quest_name);
		this.mode = 6;
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("map_menu");
		this.menu_prefab.Delete();
		GL.DeleteCameraEx(this.m_camera_2d);
	}

	public override void update()
	{
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_ITEM)
		{
			// Resetting the tutorial step to NONE makes this run once. The item button is then
			// registered for the touch check and moved to z -1100.
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject2 gameObject = this.menu_object[1];
			InputManager.SetTouchObjChk(gameObject.m_obj);
			gameObject.SetPosZ(-1100f);
		}
	}

	public void set_in()
	{
		this.mode = 4;
	}

	public void set_out()
	{
		this.set_end_anim();
		this.m_map_name.SetVisible(false);
	}

	private Camera m_camera_2d;

	private Text m_map_name;

	/// <summary>
	/// Touch ids of the menu buttons (the MAP ids of BTN_ID in button order).
	/// </summary>
	public enum OBJECT_ID
	{
		/// <summary>
		/// BACK maps to MAP02 while the commands use MAP04 to MAP08, so MAP03 has no entry here.
		/// </summary>
		BACK			= (int)BTN_ID.MAP02,
		CMD_STATUS		= (int)BTN_ID.MAP04,
		CMD_ITEM		= (int)BTN_ID.MAP05,
		CMD_OPTION		= (int)BTN_ID.MAP06,
		CMD_DROPITEM	= (int)BTN_ID.MAP07,
		CMD_ESCAPE		= (int)BTN_ID.MAP08,
	}

	private enum eOBJECT_ID
	{
		BTN_STATUS,
		BTN_ITEM,
		BTN_OPTION,
		BTN_GET_ITEM,
		BTN_RETURN,
		MAP_NAME,
		MAX
	}
}
