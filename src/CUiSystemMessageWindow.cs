/*
 * Shows a single-line system message window with an optional icon, a left-scrolling ticker for
 * long text and an optional timed hide, driven through the CUiPrefab lifecycle. initialize
 * registers the prefab and creates a UI camera on LAYER.USER_1. create builds the objects from
 * system_message_short and records the text's home position. setCamera clips that camera to a
 * screen band and derives m_text_lx, the width that update compares the text against to decide
 * whether to scroll.
 */
using UnityEngine;

public class CUiSystemMessageWindow : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		ICON = 1,
		MAX = 2
	}

	private enum eTEXT_ID
	{
		TEXT_MESSAGE = 0,
		MAX = 1
	}

	private Text[] m_text_box = new Text[1];

	private Camera m_render;

	private string str;

	private bool m_icon_flag;

	private bool m_default_visible;

	private bool m_timer_flag;

	/// <summary>
	/// Frames left before auto-hide; update counts it down only while m_timer_flag is set.
	/// </summary>
	private float m_timer;

	/// <summary>
	/// Visible text width, 97.5% of the camera band width; set by setCamera.
	/// </summary>
	private float m_text_lx;

	private float m_text_pos;

	private float m_text_pos_y;

	/// <summary>
	/// Frames to wait before scrolling begins; initialize and set_in set it to 30.
	/// </summary>
	private float m_time;

	private float m_move;

	public CUiSystemMessageWindow()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_render = GL.AddCameraUiEx(" for SystemMessage", LAYER.USER_1);
		str = "システムメッセージ";
		m_icon_flag = false;
		m_default_visible = true;
		m_timer_flag = false;
		m_timer = 0f;
		m_time = 30f;
		m_text_pos = 0f;
		m_text_pos_y = 0f;
		m_move = 2f;
	}

	public override void load()
	{
		CUiManager.load_file("system_message_short");
	}

	public override void create()
	{
		setCamera(0f, 0f);
		menu_prefab = CUiManager.create_object("system_message_short");
		menu_object = new GameObject2[2];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("sistemmess_s"));
		menu_object[1] = new GameObject2(menu_prefab.FindObject("icon_tanchiki_kinshi"));
		m_text_box[0] = menu_prefab.FindText("system_short");
		m_text_box[0].SetLayer(LAYER.USER_1);
		set_text(str);
		set_icon(false);
		m_text_pos = m_text_box[0].GetPos2X();
		// The text's home y is 200 units off its prefab position; set_in moves the text back to
		// this home.
		m_text_pos_y = m_text_box[0].GetPos2Y() + 200f;
		m_text_box[0].SetPos2(m_text_pos, m_text_pos_y);
		set_window_pos(0f, 0f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("system_message_short");
		menu_prefab.Delete();
		GL.DeleteCameraEx(m_render);
	}

	public override void create_after()
	{
		menu_object[1].SetVisible(false);
		if (!m_default_visible)
		{
			mode = 6;
		}
	}

	public override void start_in_after()
	{
		menu_object[1].SetVisible(m_icon_flag);
		m_text_box[0].SetLayer(LAYER.USER_1);
	}

	public override void update()
	{
		if (m_timer_flag)
		{
			// The timer drops by one per update call, so set_delete times are counted in frames.
			m_timer -= 1f;
			if (m_timer <= 0f)
			{
				m_timer_flag = false;
				m_timer = 0f;
				set_visible(false);
			}
		}
		float num = messageLength();
		if (m_text_lx < num)
		{
			m_time -= 1f;
			if (m_time < 0f)
			{
				float pos2X = m_text_box[0].GetPos2X();
				float pos2Y = m_text_box[0].GetPos2Y();
				pos2X -= m_move;
				m_text_box[0].SetPos2(pos2X, pos2Y);
				// Wraps once the text's right edge passes 20 left of home. Example: size 20 with
				// 40 characters gives a width of 800, above the m_text_lx of 513.825. The text
				// then moves 2 per frame and jumps back to x 570 after passing that point.
				if (pos2X + num < m_text_pos - 20f)
				{
					m_text_box[0].SetPos2(570f, pos2Y);
				}
			}
		}
	}

	/// <summary>
	/// Estimates width as font size times character count, which assumes every glyph has the same
	/// width.
	/// </summary>
	private float messageLength()
	{
		float size = m_text_box[0].GetSize();
		int length = m_text_box[0].GetLength();
		return size * (float)length;
	}

	public void set_in()
	{
		m_text_box[0].SetVisible(false);
		menu_object[1].SetVisible(false);
		float num = m_text_pos;
		float num2 = m_text_pos_y;
		if (m_icon_flag)
		{
			// With the icon shown, the text starts 32 units further right.
			num += 32f;
		}
		m_text_box[0].SetPos2(num, num2);
		m_time = 30f;
		mode = 3;
	}

	public void set_text(string _str)
	{
		str = _str;
		if (menu_prefab != null)
		{
			m_text_box[0].SetText(str);
		}
	}

	public void set_icon(bool _flag)
	{
		m_icon_flag = _flag;
	}

	public void set_default_visible(bool _flag)
	{
		m_default_visible = _flag;
	}

	/// <summary>
	/// A positive value starts a countdown in update calls, a negative one cancels it, and zero
	/// changes nothing.
	/// </summary>
	public void set_delete(float _time)
	{
		if (0f < _time)
		{
			m_timer_flag = true;
			m_timer = _time;
		}
		if (_time < 0f)
		{
			m_timer_flag = false;
			m_timer = 0f;
		}
	}

	public void set_window_pos(float x, float y)
	{
		// y is negated for set_pos, while setCamera adds y to the band's pixel rows.
		set_pos(x, 0f - y);
		setCamera(x, y);
	}

	public void set_text_pos(float x, float y)
	{
		m_text_box[0].SetPos2(x, y);
	}

	private void setCamera(float x, float y)
	{
		int num = 590 + (int)x;
		// The band spans x 590..1117 and rows 87..121, shifted by the offset; the camera position
		// itself stays fixed. Example: offset 0 gives a width of 527 and an m_text_lx of 513.825.
		int num2 = 1117 + (int)x;
		int num3 = 87 + (int)y;
		int num4 = 121 + (int)y;
		Rect normal_rect = CUiManager.get_normal_rect(num, num3, num2, num4);
		Rect rect = CUiManager.get_aspect_rect(normal_rect);
		m_render.rect = rect;
		m_render.orthographicSize = CUiManager.get_ortho_size(num, num3, num2, num4);
		m_render.transform.position = new Vector3(284f, 416f, -2000f);
		m_text_lx = (float)(num2 - num) * 0.975f;
	}
}
