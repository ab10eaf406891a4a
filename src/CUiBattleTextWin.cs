/*
 * Shows the battle-won text and reports when it is done. update only latches touches. is_end
 * returns true once the base mode is at least 6 and the animation has ended, or at once on a
 * latched touch.
 */
using UnityEngine;

public class CUiBattleTextWin : CUiPrefab
{
	private enum eOBJECT_ID
	{
		TEXT,
		MAX
	}

	private bool m_is_touched;

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("battle_text_anni");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battle_text_anni");
		this.menu_object = new GameObject2[1];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("text_anni"));
		this.m_is_touched = false;
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("battle_text_anni");
		this.menu_prefab.Delete();
	}

	public override void update()
	{
		if (InputManager.IsTouch())
		{
			this.m_is_touched = true;
		}
	}

	public override bool is_end()
	{
		if (6 <= this.mode && base.is_anim_end())
		{
			return true;
		}
		if (this.m_is_touched)
		{
			// Clearing the flag here makes each tap end only one is_end call.
			this.m_is_touched = false;
			return true;
		}
		return false;
	}
}
