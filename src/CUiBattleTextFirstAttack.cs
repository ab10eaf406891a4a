/*
 * Announces which side attacks first in a battle, over a CUiBattleTextBack strip that this prefab
 * owns. first_attack_player or first_attack_enemy must be called before create, because create
 * reads m_is_player_first only once to choose the texture row. update latches touches and is_end
 * consumes them, so a tap can cut the announcement short.
 */
using UnityEngine;

public class CUiBattleTextFirstAttack : CUiPrefab
{
	private enum eOBJECT_ID
	{
		ROOT,
		TEXT,
		EFFECT,
		GLOW,
		MAX
	}

	private CUiBattleTextBack m_back;

	private bool m_is_player_first;

	private bool m_is_touched;

	public override void initialize()
	{
		// The strip is registered with the manager before this prefab, and create later calls its
		// set_first_attack.
		this.m_back = new CUiBattleTextBack();
		this.m_back.initialize();
		CUiManager.add_prefab(this);
		this.m_is_player_first = true;
		this.m_is_touched = false;
	}

	public override void load()
	{
		CUiManager.load_file("battlein_sensei");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battlein_sensei");
		this.menu_object = new GameObject2[4];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "text_battlein"),
			new FindList(1, "fast_attack"),
			new FindList(2, "fast_attack_ef"),
			new FindList(3, "fast_attack_glow")
		});
		// When the player goes first, all three text objects get a V offset of 0; when the enemy
		// goes first they get a V offset of 1.
		if (this.m_is_player_first)
		{
			this.menu_object[1].SetUV(0f, 0f);
			this.menu_object[2].SetUV(0f, 0f);
			this.menu_object[3].SetUV(0f, 0f);
		}
		if (!this.m_is_player_first)
		{
			this.menu_object[1].SetUV(0f, 1f);
			this.menu_object[2].SetUV(0f, 1f);
			this.menu_object[3].SetUV(0f, 1f);
		}
		this.m_back.set_first_attack();
	}

	public override void release_after()
	{
		this.m_back.release();
		CUiManager.remove_prefab(this);
		CUiManager.release_file("battlein_sensei");
		this.menu_prefab.Delete();
	}

	public override void update()
	{
		if (InputManager.IsTouch())
		{
			this.m_is_touched = true;
		}
	}

	public void first_attack_player()
	{
		this.m_is_player_first = true;
	}

	public void first_attack_enemy()
	{
		this.m_is_player_first = false;
	}

	public override bool is_end()
	{
		if (this.menu_object == null || this.menu_object[0] == null)
		{
			return false;
		}
		// This ends when the root text animation finishes. Otherwise a latched touch hides this
		// prefab and the strip, clears the flag and ends early.
		if (this.menu_object[0].IsAnimEnd(false))
		{
			return true;
		}
		if (this.m_is_touched)
		{
			this.menu_prefab.SetVisible(false, false);
			this.m_back.set_visible(false);
			this.m_is_touched = false;
			return true;
		}
		return false;
	}
}
