/*
 * Base class for UI screens driven by CUiManager. It holds the root object, the objects whose
 * animations are awaited, extra objects hidden with text, and an optional scroll list. The manager
 * writes and reads the mode field through set_mode and get_mode, and calls the empty virtual hooks
 * at fixed points in the lifecycle, so subclasses override those hooks rather than driving
 * transitions themselves. Position and layer are stored on the instance and pushed to the object
 * whenever it exists, so they can be set before create.
 */
using UnityEngine;

/// <summary>
/// UI Prefabの基底クラス
/// </summary>
public class CUiPrefab
{
	//
	// These fields can be used by the child class.
	//
	protected GameObject2		menu_prefab;		// create menu prefab.
	/// <summary>
	/// is_anim_end waits only on these entries. A null array counts as animation finished.
	/// </summary>
	protected GameObject2[]		menu_object;		// I get an animation component from an object.
	/// <summary>
	/// set_visible_text_all toggles each entry without a null check, so every element must be set.
	/// </summary>
	protected GameObject2[]		visible_object;
	protected CUiScroll			scroll;

	/// <summary>
	/// Kept so that update_pos can reapply the position after create.
	/// </summary>
	protected float				m_posx;				// for update_pos
	protected float				m_posy;
	protected float				m_posz;

	protected int				mode;

	public CUiPrefab()
	{
		// Starting in INIT makes the manager call load on the first update after add_prefab.
		this.mode = (int)MODE.INIT;
	}

	public virtual void initialize ()
	{
		Debug.LogWarning("call base initialize");
	}

	public virtual void load ()
	{
	}

	public virtual void create ()
	{
	}

	public virtual void destroy ()
	{
	}

	public virtual void release ()
	{
		// Does not destroy anything: the manager then plays the exit clip, calls end_out_after and
		// release_after, and removes the prefab from its list.
		this.mode = (int)MODE.OUT1;
	}

	public virtual void release_after ()
	{
		// release_after is called after disappearing.
	}

	public virtual void create_after ()
	{
	}

	public virtual void start_in_before ()
	{
	}

	public virtual void start_in_after ()
	{
	}

	public virtual void update ()　//スクロールの前に呼ばれる
	{
	}

	public virtual void end_out_before ()
	{
	}

	public virtual void end_out_after ()
	{
	}

	public void update_scroll ()
	{
		if (scroll != null)
		{
			scroll.update ();
		}
	}

	public virtual void set_visible (bool value)
	{
		if (menu_prefab != null)
		{
			menu_prefab.SetVisible (value, false);
		}

		if (scroll != null)
		{
			scroll.set_visible (value);
		}
	}

	public virtual bool get_visible ()
	{
		if (menu_prefab == null)
		{
			return (false);
		}

		return (menu_prefab.GetVisible());
	}

	public void set_layer (LAYER layer)
	{
		this.m_layer = layer;
		update_layer ();
	}

	public LAYER get_layer ()
	{
		return (m_layer);
	}

	/// <summary>
	/// The scroll is placed one layer above the prefab: UI gives USER_1, and so on up to USER_6,
	/// which gives USER_7. Any other layer leaves the scroll's layer as it was.
	/// </summary>
	public void update_layer ()
	{
		if (menu_prefab != null)
		{
			menu_prefab.SetLayer (this.m_layer);
		}

		if (scroll != null)
		{
			if (this.m_layer == LAYER.UI)
			{
				scroll.set_layer (LAYER.USER_1);
			}
			if (this.m_layer == LAYER.USER_1)
			{
				scroll.set_layer (LAYER.USER_2);
			}
			if (this.m_layer == LAYER.USER_2)
			{
				scroll.set_layer (LAYER.USER_3);
			}
			if (this.m_layer == LAYER.USER_3)
			{
				scroll.set_layer (LAYER.USER_4);
			}
			if (this.m_layer == LAYER.USER_4)
			{
				scroll.set_layer (LAYER.USER_5);
			}
			if (this.m_layer == LAYER.USER_5)
			{
				scroll.set_layer (LAYER.USER_6);
			}
			if (this.m_layer == LAYER.USER_6)
			{
				scroll.set_layer (LAYER.USER_7);
			}
		}
		update_layer_after ();
	}

	protected virtual void update_layer_after ()
	{
	}

	public void set_pos (float x, float y)
	{
		m_posx = x;
		m_posy = y;

		update_pos ();
	}

	public void set_pos (float x, float y, float z)
	{
		m_posx = x;
		m_posy = y;
		m_posz = z;

		update_pos ();
	}

	public void set_pos_z (float z)
	{
		m_posz = z;

		update_pos ();
	}

	public void update_pos ()
	{
		if (menu_prefab != null)
		{
			menu_prefab.SetPos (m_posx, m_posy, m_posz);
		}
	}

	public float get_pos_x ()
	{
		return m_posx;
	}
	public float get_pos_y ()
	{
		return m_posy;
	}
	public float get_pos_z ()
	{
		return m_posz;
	}

	/// <summary>
	/// Stored so the manager can reapply it once the intro finishes, after touch has been turned
	/// off and back on.
	/// </summary>
	public void set_enable_scroll_button (bool is_scroll)
	{
		m_is_scroll_button = is_scroll;
		if (scroll != null)
		{
			scroll.set_list_touch_enable (m_is_scroll_button);
		}
	}

	public bool get_enable_scroll_button ()
	{
		return (m_is_scroll_button);
	}

	public void set_anim_clip (string name)
	{
		if (menu_prefab != null)
		{
			menu_prefab.SetAnimClip (name, true);
		}
	}

	/// <summary>
	/// Each object in the hierarchy with at least two clips plays its last clip, named from the
	/// clip count minus one. For example, 4 clips gives "003".
	/// </summary>
	public void set_end_anim ()
	{
		if (menu_prefab == null)
		{
			return;
		}
		if (menu_prefab.m_obj == null)
		{
			return;
		}

		Transform[] all_child = menu_prefab.m_obj.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < all_child.Length; ++i)
		{
			GameObject2 obj = new GameObject2 (all_child [i].gameObject);
			int clip_no = obj.GetClipCount ();
			if (2 <= clip_no)
			{
				string set_str = string.Format ("00{0}", (clip_no - 1));
				obj.SetAnimClip (set_str, false);
			}
		}
	}

	/// <summary>
	/// Entries that are null, hidden or have no animation are skipped. The result is false while
	/// any visible entry is still animating.
	/// </summary>
	public bool is_anim_end ()
	{
		if (menu_object == null)
		{
			return (true);
		}

		int length = menu_object.Length;
		for (int i = 0; i < length; ++i)
		{
			if (menu_object [i] == null)
			{
				continue;
			}
			if (!menu_object [i].GetVisible ())
			{
				continue;
			}
			if (!menu_object [i].IsAnim ())
			{
				continue;
			}
			if (!menu_object [i].IsAnimEnd (true))
			{
				return (false);
			}
		}

		return (true);
	}

	/// <summary>
	/// The scroll's per-item touch and its overall touch are both changed, so a later call must
	/// turn both back on.
	/// </summary>
	public virtual void set_enable_touch (bool value)
	{
		if (menu_prefab != null)
		{
			menu_prefab.SetTouchEnabled (value);
		}
		if (scroll != null)
		{
			scroll.set_enable_touch_all (value);
			scroll.set_touch (value);
		}
	}

	public void set_enable_button (GameObject2 obj, bool value)
	{
		obj.SetVisible (value, false);
		obj.SetTouchEnabled (value);
	}
		

	/// <summary>
	/// Hides or shows the scroll, visible_object, and every descendant of menu_prefab that has a
	/// TextureNum or Text component, and leaves other objects as they are. The manager calls it
	/// with false before the intro and exit animations, and with true after the intro.
	/// </summary>
	public void set_visible_text_all (bool value)
	{
		if (scroll != null)
		{
			scroll.set_visible (value);
		}

		if (visible_object != null)
		{
			int length = visible_object.Length;
			for (int i = 0; i < length; ++i)
			{
				visible_object [i].SetVisible (value, true);
			}
		}

		if (menu_prefab != null)
		{
			if (menu_prefab.m_obj != null)
			{
				Transform[] all_child = menu_prefab.m_obj.GetComponentsInChildren<Transform> ();
				for (int i = 0; i < all_child.Length; ++i)
				{
					Transform child_tra = all_child [i];

					TextureNum textureNum = child_tra.GetComponent<TextureNum> ();
					if (textureNum != null)
					{
						var child = child_tra.gameObject;
						UT.SetVisible (child, value);
					} else
					{
						Text text = child_tra.GetComponent<Text> ();
						if (text != null)
						{
							UT.SetVisible (child_tra.gameObject, value);
						}
					}
				}
			}
		}
	}

	public CUiScroll get_scroll ()
	{
		if (scroll == null)
		{
			return null;
		}
		return (scroll);
	}

	/// <summary>
	/// Returns 0 when there is no scroll.
	/// </summary>
	public int get_scroll_press_button ()
	{
		if (scroll == null)
		{
			return 0;
		}
		return scroll.get_press_button ();
	}

	public void set_mode (int value)
	{
		this.mode = value;
	}

	public int get_mode ()
	{
		return (this.mode);
	}

	public bool is_create ()
	{
		// True for every mode after CREATE, including WAIT, the exit modes, END, RETURN and
		// WAIT_API.
		if ((int)(MODE.CREATE) < (int)this.mode)
		{
			return (true);
		}

		return (false);
	}

	public bool is_normal ()
	{
		if (this.mode == (int)MODE.NORMAL)
		{
			return (true);
		}

		return (false);
	}

	public virtual bool is_end ()
	{
		if (this.mode == (int)MODE.END)
		{
			return (true);
		}

		return (false);
	}

	public bool is_return ()
	{
		if (this.mode == (int)MODE.RETURN)
		{
			return (true);
		}

		return (false);
	}

	protected LAYER m_layer = LAYER.UI;
	/// <summary>
	/// Defaults to true, so scroll buttons are enabled after the intro unless turned off.
	/// </summary>
	protected bool m_is_scroll_button = true;

	/// <summary>
	/// The order matters because the manager compares ranges: up to CREATE, IN1 to IN2, and OUT1 to
	/// OUT2. The manager's switch has no case for END, RETURN or WAIT_API, so a prefab in those
	/// modes is left untouched.
	/// </summary>
	public enum MODE
	{
		INIT = 0,
		LOAD,
		CREATE,
		WAIT,
		IN1,
		IN2,
		NORMAL,
		OUT1,
		OUT2,
		END,
		RETURN,
		WAIT_API,
	}
}
