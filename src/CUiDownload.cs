/*
 * Runs the download screen: a progress bar and percent set from outside through set_download_rate,
 * plus a carousel of tips. The player can drag, flick or page the tips with two buttons. m_mode
 * drives the screen: after one INITIALIZE frame it sits in WAIT, and paging starts a slide-out
 * that swaps the tip and re-enters from the far side. Tips also advance on their own after 10
 * seconds without a hold.
 */
using System;
using UnityEngine;

public class CUiDownload : CUiPrefab
{
	private enum DOWNLOAD_MODE
	{
		INITIALIZE,
		WAIT,
		SLIDE_OUT_L,
		SLIDE_OUT_R,
		FADE_OUT,
		RELEASE
	}

	private enum eOBJECT_ID
	{
		BAR,
		BTN_L,
		BTN_R,
		WIN,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_TIPS,
		TEXT_RATE,
		MAX
	}

	/// <summary>
	/// Values follow DOWNLOAD_MODE: 0 INITIALIZE, 1 WAIT, 2 SLIDE_OUT_L, 3 SLIDE_OUT_R, 4 FADE_OUT,
	/// 5 RELEASE.
	/// </summary>
	private int m_mode;

	private string[] m_tips;

	private int m_tips_index;

	/// <summary>
	/// Rest positions of the tip text and the window, captured in create; every slide is an x
	/// offset from these positions.
	/// </summary>
	private Vector3 m_text_pos;

	private Vector3 m_win_pos;

	private float m_slide_speed;

	private float m_wait_time;

	private Text[] m_texts = new Text[2];

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
	}

	public override void create()
	{
		// load stays empty because the prefab is built straight from a fixed path rather than from
		// a CUiManager file.
		this.menu_prefab = new GameObject2("ui/FIX/textmesh/datalaod");
		this.menu_object = new GameObject2[4];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "ber_in"),
			new FindList(1, "btn_option_help_mae"),
			new FindList(2, "btn_option_help_tugi"),
			new FindList(3, "win")
		});
		FindList.Text(this.menu_prefab, ref this.m_texts, new FindList[]
		{
			new FindList(0, "tips_text"),
			new FindList(1, "percent_num")
		});
		this.m_text_pos = this.menu_prefab.FindObject("tips_text").transform.position;
		this.m_win_pos = this.menu_object[3].GetPos();
		this.menu_object[1].SetPosZ(-50f);
		this.menu_object[2].SetPosZ(-50f);
		if (Menu.IsTutorial())
		{
			this.m_tips = DATA.GetOPNarration(99);
		}
		else
		{
			this.m_tips = DATA.GetRandomTips(5);
		}
		this.set_download_rate(0f);
		// Needs the tip list to hold at least one entry.
		this.m_texts[0].SetText(this.m_tips[0]);
		this.m_mode = 0;
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		this.menu_prefab.Delete();
	}

	public override void start_in_before()
	{
		this.menu_object[1].StopAnim(false);
		this.menu_object[2].StopAnim(false);
	}

	public override void update()
	{
		switch (this.m_mode)
		{
		case 0:
			this.update_initialize();
			break;
		case 1:
			this.update_wait();
			break;
		case 2:
		case 3:
		{
			// Speed grows 20 percent per frame, capped at 200 in either direction. From next_tips'
			// -40 it reaches -200 on the ninth frame, and the offset passes -1136 on the tenth.
			this.m_slide_speed *= 1.2f;
			if (this.m_slide_speed > 200f)
			{
				this.m_slide_speed = 200f;
			}
			if (this.m_slide_speed < -200f)
			{
				this.m_slide_speed = -200f;
			}
			float a = this.menu_object[3].GetPosX() - this.m_win_pos.x;
			a += this.m_slide_speed;
			if (Math.Abs(a) > 1136f)
			{
				// A slide out to the left jumps to the right edge, and a slide to the right jumps
				// to the left edge. The new tip then enters from the opposite side as WAIT eases
				// it back.
				if (this.m_mode == 2)
				{
					a = 1136f;
				}
				else
				{
					a = -1136f;
				}
				this.m_mode = 1;
				this.m_wait_time = 0f;
				this.m_texts[0].SetText(this.m_tips[this.m_tips_index]);
			}
			this.set_slide_offset(a);
			break;
		}
		case 4:
			this.update_fade_out();
			break;
		}
	}

	private void update_initialize()
	{
		this.m_mode = 1;
		this.m_wait_time = 0f;
	}

	private void update_wait()
	{
		// Holding resets the idle timer, so a tip stays while touched. Once more than 10 seconds
		// pass without a hold, the next tip starts and the rest of this frame is skipped.
		if (InputManager.IsKeep())
		{
			this.m_wait_time = 0f;
		}
		else
		{
			this.m_wait_time += Time.deltaTime;
			if (this.m_wait_time > 10f)
			{
				this.next_tips();
				return;
			}
		}
		if (InputManager.IsSlide())
		{
			Vector2 slideOffset = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD);
			this.set_slide_offset(slideOffset.x);
		}
		else
		{
			this.return_slide(0.2f);
		}
		switch (InputManager.GetTouchBtnId(false))
		{
		case 573:
			if (InputManager.IsRelease(true))
			{
				this.prev_tips();
			}
			break;
		case 574:
			if (InputManager.IsRelease(true))
			{
				this.next_tips();
			}
			break;
		}
		InputManager.FLICK_INPUT flick = InputManager.GetFlick();
		if (flick == InputManager.FLICK_INPUT.RIGHT)
		{
			this.prev_tips();
		}
		if (flick == InputManager.FLICK_INPUT.LEFT)
		{
			this.next_tips();
		}
	}

	private void update_fade_out()
	{
		if (!FadeManager.IsPlay())
		{
			this.m_mode = 5;
		}
	}

	private void set_slide_offset(float a)
	{
		Vector3 pos = this.m_win_pos;
		pos.x += a;
		this.menu_object[3].SetPos(pos);
		pos = this.m_text_pos;
		pos.x += a;
		this.m_texts[0].SetPos2(pos);
	}

	private void return_slide(float rate)
	{
		Vector3 pos = this.m_texts[0].GetPos();
		float num = pos.x - this.m_text_pos.x;
		if (num == 0f)
		{
			return;
		}
		// Each call removes 20 percent of the offset, so 100 becomes 80 and then 64. Anything
		// below 0.05 snaps to 0, so the text settles exactly at rest.
		num *= 1f - rate;
		if (Math.Abs(num) < 0.05f)
		{
			num = 0f;
		}
		this.set_slide_offset(num);
	}

	private bool is_enable()
	{
		return true;
	}

	public void set_download_rate(float rate)
	{
		// Both guards allow calls before create. The bar is scaled by rate directly, while the
		// percent is truncated, so 0.456 shows 45.
		if (this.menu_object != null && this.menu_object[0] != null)
		{
			this.menu_object[0].SetSclX(rate);
		}
		if (this.m_texts[1] != null)
		{
			string text = ((int)(rate * 100f)).ToString();
			this.m_texts[1].SetText(text);
		}
	}

	private void next_tips()
	{
		int num = this.m_tips.Length;
		this.m_tips_index++;
		// The index wraps: with 5 tips, next from 4 goes to 0 and prev from 0 goes to 4. The new
		// tip's text is set only when the slide leaves the screen.
		if (num <= this.m_tips_index)
		{
			this.m_tips_index = 0;
		}
		this.m_slide_speed = -40f;
		this.m_mode = 2;
	}

	private void prev_tips()
	{
		int num = this.m_tips.Length;
		this.m_tips_index--;
		if (this.m_tips_index < 0)
		{
			this.m_tips_index = num - 1;
		}
		this.m_slide_speed = 40f;
		this.m_mode = 3;
	}
}
