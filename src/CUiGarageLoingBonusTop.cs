/*
 * Provides the login bonus panel: it loads three files, creates its own camera and the
 * "loginbonus" object, and manages a CUiScroll list of reward rows. set_list_visible rebuilds the
 * scroll with a given row count, or just removes it. The row methods then address rows by index,
 * so they need a live scroll and must follow set_list_visible(true, n). Icons for the current day
 * animate through coroutines staggered five frames apart, and is_end_icon_anim tells the caller
 * when all of them have finished.
 */
using System.Collections;
using UnityEngine;

public class CUiGarageLoingBonusTop : CUiPrefab
{
	private Camera m_camera_ui;

	/// <summary>
	/// Counts play_icon_anim calls since the last rebuild, to stagger their start delays.
	/// </summary>
	private int m_icon_no;

	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("loginbonus", "textmesh");
		CUiManager.load_file("dummy");
		CUiManager.load_file("loginbonus_list");
	}

	public override void create()
	{
		m_camera_ui = GL.AddCameraUiEx(" for LoginBonus", m_layer);
		InputManager.SetTouchDisableEx(m_camera_ui, true);
		base.menu_prefab = CUiManager.create_object("loginbonus");
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		visible_object = new GameObject2[1];
		visible_object[0] = new GameObject2(menu_prefab.FindObject("btn_loginbonus_toziru"));
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"), false);
		UT.SetVisible(menu_prefab.FindObject("list_bar_naka"), false);
	}

	public override void release_after()
	{
		InputManager.SetTouchDisableEx(m_camera_ui, false);
		GL.DeleteCameraEx(m_camera_ui);
		CUiManager.remove_prefab(this);
		CUiManager.release_file("loginbonus");
		CUiManager.release_file("dummy");
		CUiManager.release_file("loginbonus_list");
		base.menu_prefab.Delete();
		if (base.scroll != null)
		{
			base.scroll.release();
			base.scroll = null;
		}
	}

	public override void start_in_after()
	{
		set_list_visible(false, 0);
	}

	/// <summary>
	/// Any existing scroll is released first, so a call with false only clears the list and a call
	/// with true always starts from a new one.
	/// </summary>
	public void set_list_visible(bool is_visible, int list_num)
	{
		if (base.scroll != null)
		{
			UT.SetVisible(menu_prefab.FindObject("list_scrollbar"), false);
			UT.SetVisible(menu_prefab.FindObject("list_bar_naka"), false);
			base.scroll.release();
			base.scroll = null;
		}
		if (!is_visible)
		{
			return;
		}
		base.scroll = new CUiScroll();
		base.scroll.initialize(0, SCROLL_TYPE.NORMAL, list_num, 80, base.menu_prefab, "loginbonus_list");
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"), true);
		UT.SetVisible(menu_prefab.FindObject("list_bar_naka"), true);
		base.scroll.set_scroll_rest(320, 217, 1119, 562);
		for (int i = 0; i < base.scroll.get_max_list(); i++)
		{
			base.scroll.get_list_object(i).SetVisible(is_visible, false);
		}
		// Restarts the stagger, so the next animated icon again waits 5 frames.
		m_icon_no = 0;
	}

	public void set_list_scroll(int area_num)
	{
		// Scrolls in proportion to the row index, so row 10 of 20 goes to half the maximum
		// position.
		float value = base.scroll.get_scroll_pos_max() * area_num / base.scroll.get_max_list();
		base.scroll.set_scroll_pos(value);
	}

	public void set_num(int list_no, int num)
	{
		GameObject2 gameObject = base.scroll.get_list_object(list_no);
		TextureNum textureNum = gameObject.FindTextureNum("text_loginbonus_num");
		// Positive values show the number. Negative values pick the day bar's UV offset -num, and
		// zero or positive values use offset 0.
		textureNum.SetVisible(num > 0);
		if (num > 0)
		{
			textureNum.SetNum(num);
		}
		int num2 = 0;
		if (num < 0)
		{
			num2 = -num;
		}
		new GameObject2(gameObject.FindObject("list_loginbonus_bar_day")).SetUV(0f, num2);
	}

	public void set_text(int list_no, string text)
	{
		GameObject2 gameObject = base.scroll.get_list_object(list_no);
		gameObject.FindText("text_mozi_itemname").SetText(text);
	}

	public void set_icon(int list_no, bool is_visivle)
	{
		GameObject2 gameObject = base.scroll.get_list_object(list_no);
		GameObject2 gameObject2 = new GameObject2(gameObject.FindObject("list_loginbonus_bar_icon"));
		gameObject2.SetVisible(is_visivle);
		if (is_visivle)
		{
			// Jumps to the last frame, so earlier days show a finished icon without playing it.
			gameObject2.SetAnimClip("Take 001");
			gameObject2.SetAnimTime(gameObject2.GetAnimLastTime());
		}
	}

	public void play_icon_anim(int list_no)
	{
		// The first, second and third calls wait 5, 10 and 15 frames.
		GL.StartCoroutine(play_add_keep(list_no, ++m_icon_no * 5));
	}

	private IEnumerator play_add_keep(int i, int delay)
	{
		GameObject2 list = base.scroll.get_list_object(i);
		GameObject2 icon = new GameObject2(list.FindObject("list_loginbonus_bar_icon"));
		// Hidden during the wait; if the panel is no longer in its normal state afterwards, the
		// icon stays hidden.
		icon.SetVisible(false);
		while (delay-- > 0)
		{
			yield return null;
		}
		if (!is_normal())
		{
			yield break;
		}
		icon.SetVisible(true);
		icon.SetAnimClip("Take 001");
		icon.SetAnimTime(0f);
	}

	/// <summary>
	/// Checks every row of the scroll, and returns false as soon as any icon's clip is still
	/// playing.
	/// </summary>
	public bool is_end_icon_anim()
	{
		for (int i = 0; i < base.scroll.get_max_list(); i++)
		{
			GameObject2 gameObject = base.scroll.get_list_object(i);
			GameObject2 gameObject2 = new GameObject2(gameObject.FindObject("list_loginbonus_bar_icon"));
			if (!gameObject2.IsAnimEnd())
			{
				return false;
			}
		}
		return true;
	}

	public void set_title(string title)
	{
		Text.Find(base.menu_prefab, "text_title").SetText(title);
	}

	public void set_message(string message)
	{
		Text.Find(base.menu_prefab, "text_mozi_hukidashi01").SetText(message);
	}
}
