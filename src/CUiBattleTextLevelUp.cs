/*
 * Shows the battle level-up text: create builds the prefab from its loaded file and makes its
 * single text object visible. update does nothing, and release undoes the registration, the file
 * and the prefab in turn.
 */
using UnityEngine;

public class CUiBattleTextLevelUp : CUiPrefab
{
	private enum eOBJECT_ID
	{
		TEXT,
		MAX
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("battle_text_lvup");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battle_text_lvup");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("text_lvup"));
		this.menu_object[0].SetVisible(true, false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("battle_text_lvup");
		this.menu_prefab.Delete();
	}

	public override void update()
	{
	}
}
