/*
 * Wider, icon-less variant of the system message window, built from system_message_long, with the
 * same scrolling, timed hide and positioning logic. Unlike the short window, it creates its UI
 * camera in create rather than initialize. So create must run before set_window_pos or anything
 * else that reaches setCamera.
 */
using UnityEngine;

public class CUiSystemMessageWindowLong : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_MESSAGE,
		MAX
	}

	private Text[] m_text_box = new Text[1];

	private Camera m_render;

	private string str;

	private bool m_icon_flag;

	private bool m_default_visible;

	private bool m_timer_flag;

	/// <summary>
	/// Frames left before auto-hide, counted down in update only while m_timer_flag is set.
	/// </summary>
	private float m_timer;

	private float m_text_lx;

	private float m_text_pos;

	private float m_text_pos_y;

	/// <summary>
	/// Frames to wait before scrolling starts; initialize and set_in set it to 30.
	/// </summary>
	private float m_time;

	private float m_move;

	public CUiSystemMessageWindowLong()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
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
		CUiManager.load_file("system_message_long");
	}

	public override void create()
	{
		m_render = GL.AddCameraUiEx(" for SystemMessageLong", LAYER.USER_1);
		setCamera(0f, 0f);
		menu_prefab = CUiManager.create_object("system_message_long");
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("sistemmess_l"));
		m_text_box[0] = menu_prefab.FindText("system_long");
		m_text_box[0].SetLayer(LAYER.USER_1);
		set_text(str);
		set_icon(false);
		m_text_pos = m_text_box[0].GetPos2X();
		// Home y is 200 units off the prefab position; set_in returns the text there.
		m_text_pos_y = m_text_box[0].GetPos2Y() + 200f;
		m_text_box[0].SetPos2(m_text_pos, m_text_pos_y);
		set_window_pos(0f, 0f);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("system_message_long");
		menu_prefab.Delete();
		GL.DeleteCameraEx(m_render);
	}

	public override void create_after()
	{
		if (!m_default_visible)
		{
			mode = 6;
		}
	}

	public override void start_in_after()
	{
		m_text_box[0].SetLayer(LAYER.USER_1);
	}

	public override void update()
	{
		if (m_timer_flag)
		{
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
				// Wraps to x 570 once the right edge passes 20 left of home. For example, text
				// 1000 wide exceeds the m_text_lx of 939.9 and so scrolls.
				if (pos2X + num < m_text_pos - 20f)
				{
					m_text_box[0].SetPos2(570f, pos2Y);
				}
			}
		}
	}

	private float messageLength()
	{
		float size = m_text_box[0].GetSize();
		int length = m_text_box[0].GetLength();
		return size * (float)length;
	}

	/// <summary>
	/// Hides the text and resets it to home, shifted 32 units right if m_icon_flag is set even
	/// though this window has no icon object. It also restarts the 30-frame scroll delay.
	/// </summary>
	public void set_in()
	{
		m_text_box[0].SetVisible(false);
		float num = m_text_pos;
		float num2 = m_text_pos_y;
		if (m_icon_flag)
		{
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
	/// Positive time starts a countdown in update calls, negative time cancels it, and zero leaves
	/// it unchanged.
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
		set_pos(x, 0f - y);
		setCamera(x, y);
	}

	public void set_text_pos(float x, float y)
	{
		m_text_box[0].SetPos2(x, y);
	}

	private void setCamera(float x, float y)
	{
		int num = (int)x + 86;
		// The band spans x 86..1050 and rows 88..122 plus the offset. Offset 0 gives a width of
		// 964, so m_text_lx is 939.9; the camera x is fixed at 0 here.
		int num2 = (int)x + 1050;
		int num3 = (int)y + 88;
		int num4 = (int)y + 122;
		Rect normal_rect = CUiManager.get_normal_rect(num, num3, num2, num4);
		Rect rect = CUiManager.get_aspect_rect(normal_rect);
		m_render.rect = rect;
		m_render.orthographicSize = CUiManager.get_ortho_size(num, num3, num2, num4);
		m_render.transform.position = new Vector3(0f, 416f, -2000f);
		m_text_lx = (float)(num2 - num) * 0.975f;
	}
}
