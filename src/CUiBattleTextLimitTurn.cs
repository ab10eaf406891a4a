/*
 * Shows the turn-limit notice as a small state machine. A window band comes in, then the turn
 * number and message, then a short hold, then the same steps in reverse. initialize stores the
 * turn and text, create applies them while keeping the number and text hidden, and start_play
 * starts the sequence. update then steps m_limit_mode until is_end sees 6, and most steps wait for
 * the base class's animation end or for a touch, which skips the step.
 */
using UnityEngine;

public class CUiBattleTextLimitTurn : CUiPrefab
{
	private enum eNUM_ID
	{
		NUM_TURN,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_MESSAGE,
		MAX
	}

	private enum eOBJECT_ID
	{
		TURN_WINDOW,
		TEXT_WINDOW,
		TURN,
		MAX
	}

	private enum LIMIT_MODE
	{
		INITIALIZE,
		IN_WINDOW,
		IN_TURN,
		NORMAL,
		OUT_TURN,
		OUT_WINDOW,
		END
	}

	private bool m_is_touched;

	/// <summary>
	/// Holds LIMIT_MODE values as ints: 1 IN_WINDOW, 2 IN_TURN, 3 NORMAL, 4 OUT_TURN, 5 OUT_WINDOW,
	/// 6 END. At 0 the notice idles until start_play.
	/// </summary>
	private int m_limit_mode;

	/// <summary>
	/// Counts the update calls spent in NORMAL; update_in_turn resets it to 0 on entry.
	/// </summary>
	private int m_wait_count;

	private string m_text;

	private int m_turn;

	private TextureNum[] m_nums = new TextureNum[1];

	private Text[] m_texts = new Text[1];

	public void initialize(int turn, string text = "")
	{
		this.m_text = text;
		this.m_turn = turn;
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("battlein_sturn", "textmesh");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battlein_sturn");
		this.menu_object = new GameObject2[3];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "sturn_grayobi"),
			new FindList(1, "sturn_msg"),
			new FindList(2, "stuen")
		});
		this.m_nums[0] = this.menu_prefab.FindTextureNum("bt_sternnum");
		this.m_nums[0].SetVisible(false);
		this.m_texts[0] = this.menu_prefab.FindText("bt_sturnmsg");
		this.m_texts[0].SetVisible(false);
		this.m_is_touched = false;
		this.m_limit_mode = 0;
		this.m_wait_count = 0;
		// set_turn and set_text write into m_nums and m_texts, so these calls must stay after the
		// lookups above.
		this.set_turn(this.m_turn);
		this.set_text(this.m_text);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("battlein_sturn");
		this.menu_prefab.Delete();
	}

	public override void create_after()
	{
		this.menu_object[0].SetVisible(false, false);
		this.menu_object[1].SetVisible(false, false);
		this.menu_object[2].SetVisible(false, false);
	}

	public override void start_in_after()
	{
		this.m_nums[0].SetVisible(false);
		this.m_texts[0].SetVisible(false);
	}

	public void start_play()
	{
		this.menu_object[0].SetAnimClip("001", false);
		this.menu_object[0].SetVisible(true, false);
		this.menu_object[1].SetAnimClip("001", false);
		this.menu_object[1].SetVisible(true, false);
		// Only window objects 0 and 1 start here; object 2, the number and the text appear once
		// the window step ends.
		this.m_limit_mode = 1;
		this.mode = 6;
	}

	public override void update()
	{
		// A touch is latched even while m_limit_mode is 0, so a tap between create and start_play
		// makes the first step advance on its first update.
		if (InputManager.IsTouch())
		{
			this.m_is_touched = true;
		}
		switch (this.m_limit_mode)
		{
		case 1:
			this.update_in_window();
			break;
		case 2:
			this.update_in_turn();
			break;
		case 3:
			this.update_normal();
			break;
		case 4:
			this.update_out_turn();
			break;
		case 5:
			this.update_out_window();
			break;
		}
	}

	public override void end_out_before()
	{
		this.menu_object[0].StopAnim(false);
		this.menu_object[1].StopAnim(false);
		this.menu_object[2].StopAnim(false);
	}

	private void update_in_window()
	{
		if (this.m_is_touched || base.is_anim_end())
		{
			this.m_is_touched = false;
			this.menu_object[2].SetAnimClip("001", false);
			this.menu_object[2].SetVisible(true, false);
			this.m_nums[0].SetVisible(true);
			this.m_texts[0].SetVisible(true);
			this.m_limit_mode = 2;
		}
	}

	private void update_in_turn()
	{
		if (this.m_is_touched || base.is_anim_end())
		{
			this.m_is_touched = false;
			this.m_limit_mode = 3;
			this.m_wait_count = 0;
		}
	}

	private void update_normal()
	{
		this.m_wait_count++;
		// Holds for 20 update calls unless a touch ends the hold sooner.
		if (this.m_is_touched || this.m_wait_count >= 20)
		{
			this.m_is_touched = false;
			this.menu_object[2].SetAnimClip("003", false);
			this.m_limit_mode = 4;
		}
	}

	private void update_out_turn()
	{
		if (this.m_is_touched || base.is_anim_end())
		{
			this.m_is_touched = false;
			// The number and message are hidden in the same frame the window objects switch to
			// clip 003.
			this.menu_object[0].SetAnimClip("003", false);
			this.menu_object[1].SetAnimClip("003", false);
			this.m_nums[0].SetVisible(false);
			this.m_texts[0].SetVisible(false);
			this.m_limit_mode = 5;
		}
	}

	private void update_out_window()
	{
		if (this.m_is_touched || base.is_anim_end())
		{
			this.m_is_touched = false;
			this.m_limit_mode = 6;
		}
	}

	public override bool is_end()
	{
		return this.m_limit_mode == 6;
	}

	public void set_turn(int turn)
	{
		// A turn of 0 is passed to SetNum as -1 rather than 0.
		if (turn == 0)
		{
			this.m_nums[0].SetNum(-1, null);
		}
		else
		{
			this.m_nums[0].SetNum(turn, null);
		}
	}

	public void set_text(string text)
	{
		this.m_texts[0].SetText(text);
	}
}
