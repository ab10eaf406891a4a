/*
 * Shows the battle text backing strip, which stays hidden after create until an owner shows part
 * of it. Each battle-text prefab here that uses a strip creates it in its own initialize and
 * releases it in its own release_after, so the strip's lifetime follows its owner.
 */
using UnityEngine;

// バトルの帯（下地）
public class CUiBattleTextBack : CUiPrefab
{
	private enum eOBJECT_ID
	{
		EFFECT,
		PARTICLE,
		BACK_WIN,
		BACK_LOSE,
		BACK_FIRST,
		BACK_TURN,
		MAX
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("text_modification");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("text_modification");
		this.menu_prefab.SetVisible(false, false);
		// The slots follow the FindList indices 0 to 5 below, and set_first_attack and set_lose
		// index into this array by those numbers.
		this.menu_object = new GameObject2[6];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "effect_gamen"),
			new FindList(1, "effect_particle_text_anni"),
			new FindList(2, "text_back_gamen_anni"),
			new FindList(3, "text_back_gamen_battlein"),
			new FindList(4, "text_back_gamen_exte"),
			new FindList(5, "text_back_turn")
		});
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("text_modification");
		this.menu_prefab.Delete();
	}

	public override void update()
	{
	}

	public void set_first_attack()
	{
		this.menu_object[0].SetVisible(true, false);
		this.menu_object[4].SetVisible(true, false);
	}

	public void set_lose()
	{
		this.menu_object[3].SetVisible(true, false);
	}
}
