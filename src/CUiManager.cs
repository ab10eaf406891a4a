/*
 * Runs one shared queue of UI screens, each stepping through load, create, intro animation, normal
 * updates and exit animation, and wraps a file loader and a server-side cache through static load,
 * create and release helpers. The list and loader are static and shared by every caller. A Unity
 * coroutine calls update once per frame, and update switches on each prefab's mode to call that
 * prefab's hooks in a fixed order. The file also has helpers that map a rectangle laid out on a
 * 1136 by 640 design screen to viewport fractions and to an orthographic size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valnetor;

/// <summary>
/// 親から順次、子のModeを切り変えていく
/// </summary>
public class CUiManager :Singleton<CUiManager>
{
	public const string root = "ui/FIX/";
	//
	// These fields are controlled by the CUiManager.
	//
	private static List<CUiPrefab> m_prefab_list = new List<CUiPrefab> ();
	/// <summary>
	/// Static, so it outlives the component; initialize only creates it when it is still null.
	/// </summary>
	private static CUiLoader m_loader;
	/// <summary>
	/// Set by every load_file call and cleared by the next update.
	/// </summary>
	private static bool m_is_file_add = false;

	public override void _Awake ()
	{
		initialize ();
	}

	public IEnumerator Start()
	{
		// Yielding 0 resumes the loop on the next frame, so update runs once per frame for as long
		// as the component lives.
		while (true) {update(); yield return 0;}
	}

	public void initialize ()
	{
		// Clears queued prefabs but keeps any loader that already exists, along with its files.
		m_prefab_list.Clear ();
		if (m_loader == null)
		{
			m_loader = new CUiLoader ();
			m_loader.initialize ();
		}
		m_is_file_add = false;
	}

	public void release ()
	{
		m_loader.release ();
	}

	public void update ()
	{ if (GL.m_server!=null   && GL.m_server.IsErrorDialog()) return;     //エラーダイアログ表示中は更新しない
		m_loader.update ();
		if (m_is_file_add)
		{
			m_is_file_add = false;
		}

		// Count is read on every pass, so when a prefab removes itself in OUT2, the next prefab
		// moves into the freed index and waits until the next frame.
		for (int i = 0; i < m_prefab_list.Count; ++i)
		{
			CUiPrefab prefab = m_prefab_list [i];

			switch (prefab.get_mode ())
			{
			case (int)CUiPrefab.MODE.INIT:
				// A new prefab does not start loading while any prefab is still playing its exit
				// animation.
				if (!is_end_out (null))
				{
					prefab.load ();
					prefab.set_mode ((int)CUiPrefab.MODE.LOAD);
				}
				break;
			case (int)CUiPrefab.MODE.LOAD:
				// Waits for the loader to finish everything it has queued, not only this prefab's
				// files.
				if (m_loader.is_load_end ())
				{
					prefab.set_mode ((int)CUiPrefab.MODE.CREATE);
				}
				break;
			case (int)CUiPrefab.MODE.CREATE:
				// The stored position and layer are applied just after create, so values set
				// before the object existed still take effect. Text and touch stay off during the
				// intro.
				prefab.create ();
				prefab.update_layer ();
				prefab.update_pos ();
				prefab.set_visible_text_all (false);
				prefab.set_enable_touch (false);
				// The mode is set before create_after, so a mode the subclass sets in create_after
				// takes priority over IN1.
				prefab.set_mode ((int)CUiPrefab.MODE.IN1);
				prefab.create_after ();
				break;
			case (int)CUiPrefab.MODE.WAIT:
				prefab.set_anim_clip ("Take 001");
				if (m_loader.is_load_end ())
				{
					prefab.set_mode ((int)CUiPrefab.MODE.IN1);
				}
				break;
			case (int)CUiPrefab.MODE.IN1:
				prefab.set_anim_clip ("001");　//通常オープンアニメ
				prefab.set_mode ((int)CUiPrefab.MODE.IN2);
				prefab.start_in_before ();
				break;
			case (int)CUiPrefab.MODE.IN2:
				// Text, touch and the saved scroll-button setting come back only once the intro
				// clip has finished. After that the looping clip starts.
				if (prefab.is_anim_end ())
				{
					prefab.set_visible_text_all (true);
					prefab.set_enable_touch (true);
					prefab.set_enable_scroll_button (prefab.get_enable_scroll_button ());
					prefab.set_anim_clip ("002");　//ループアニメ
					prefab.set_mode ((int)CUiPrefab.MODE.NORMAL);
					prefab.start_in_after ();
				}
				break;
			case (int)CUiPrefab.MODE.NORMAL:
				prefab.update ();
				prefab.update_scroll ();
				break;
			case (int)CUiPrefab.MODE.OUT1:
				// Touch and text are turned off when the exit starts, so nothing can be pressed
				// while the prefab is closing.
				prefab.set_end_anim ();
				prefab.set_visible_text_all (false);
				prefab.set_enable_touch (false);
				prefab.set_mode ((int)CUiPrefab.MODE.OUT2);
				prefab.end_out_before ();
				break;
			case (int)CUiPrefab.MODE.OUT2:
				if (prefab.is_anim_end ())
				{
					prefab.set_mode ((int)CUiPrefab.MODE.END);
					prefab.end_out_after ();
					prefab.release_after ();
					// After removal, nothing in this class holds the prefab any longer. The END
					// mode stays readable on the caller's reference.
					remove_prefab (prefab);
				}
				break;
			}
		}
	}

	public static void add_prefab (CUiPrefab prefab)
	{
		//２回追加処理を防止
		int index = m_prefab_list.IndexOf (prefab);
		// A second add of the same instance logs a warning and returns, so a prefab can't be
		// updated twice in one frame.
		if (0 <= index)
		{
			Debug.LogWarning ("add_prefab 重複登録");
			return;
		}

		m_prefab_list.Add (prefab);
	}

	public static void remove_prefab (CUiPrefab prefab)
	{
		m_prefab_list.Remove (prefab);
	}

	//
	// staticで呼ばれるファイル読み込み
	//
	public static bool load_file (string name, string query = null)
	{
		bool fl = false;

		string filename = name;
		if (GL.m_textmesh_list != null)
		{
			int length = GL.m_textmesh_list.Length;
			for (int i = 0; i < length; ++i)
			{
				// Names listed in GL.m_textmesh_list replace any query the caller passed with
				// "textmesh".
				if (GL.m_textmesh_list [i] == name)
				{
					query = "textmesh";
					break;
				}
			}
		}

		fl = m_loader.add_file (filename, query);

		m_is_file_add = true;
		return (fl);
	}

	public static void load_file_pack (string name)
	{
		m_loader.add_file (name,name);
		m_is_file_add = true;
	}

	public static void load_file_tank (int tank_no)
	{
		GDTank tank = new GDTank (UserWork.GetTank (tank_no));
		GDCItemData item_data = new GDCItemData (tank.GetSoubi (GDC.EQUIPS._HEAD).no);
		// The tank's _HEAD equipment decides the model. If that item is not an ST_SYASI item,
		// nothing is queued. release_file_tank makes the same check.
		if (!item_data.IsST_SYASI ())
		{
			return;
		}
		GDCTSyasiData syasi_data = item_data.GetST_SYASI ();

		string filename = Tank.GetFileName(syasi_data.Model());

		m_loader.add_file (filename,filename);
		m_is_file_add = true;
	}

	public static void load_file_tank_direct (int model_no)
	{
		string filename = Tank.GetFileName (model_no);

		m_loader.add_file (filename,filename);
		m_is_file_add = true;
	}

	public static void load_file_tex (string name)
	{
		string filename = name;

		m_loader.add_file_tex (filename, null);
		m_is_file_add = true;
	}

	public static void load_file_tex_pack (string name)
	{
		m_loader.add_file_tex (null,name);
		m_is_file_add = true;
	}

	public static void load_file_monster (int monster_no)
	{
		string filename = Enemy.GetFileName (monster_no);

		m_loader.add_file_notui (filename, null);
		m_is_file_add = true;
	}

	public static GameObject2 create_object (string name)
	{
		return m_loader.create_object (name);
	}

	public static GameObject2 create_object_pack (string prefab, string name)
	{
		return new GameObject2 (GL.m_server.LoadCacheMemoryObj (prefab, name));
	}

	public static GameObject	 create_object_pack2 (string prefab, string name)
	{
		return (GL.m_server.LoadCacheMemoryObj (prefab, name));
	}

	public static Texture2D create_texture (string name)
	{
		return m_loader.create_texture (name);
	}
	public static Texture2D create_texture_pack (string prefab, string texture)
	{
		return (GL.m_server.LoadCacheMemoryTexWebp (prefab, texture));
	}

	public static void release_file (string name)
	{
		m_loader.remove_file (name);
	}

	public static void change_scene_delete ()
	{
		// Prefabs are dropped without exit animations or release_after calls, and every loader
		// file is removed.
		m_prefab_list.Clear ();
		m_loader.remove_file_all ();
		GL.Loading (false); 
	}
	public static void release_file_pack (string name)
	{

		GL.m_server.UnloadCacheMemory (name,false);
		m_loader.remove_file (name);
	}
	public static void release_file_tank (int tank_no)
	{
		var tank = new GDTank (UserWork.GetTank (tank_no));
		GDCItemData item_data = new GDCItemData (tank.GetSoubi (GDC.EQUIPS._HEAD).no);
		if (!item_data.IsST_SYASI ())
		{
			return;
		}
		GDCTSyasiData syasi_data = item_data.GetST_SYASI ();
		int model_no = syasi_data.Model ();
		string filename = Tank.GetFileName (model_no);

		GL.m_server.UnloadCacheMemory (filename,false);
		m_loader.remove_file (filename);
	}

	public static void release_file_tank_direct (int model_no)
	{
		string filename = Tank.GetFileName (model_no);

		GL.m_server.UnloadCacheMemory (filename,false);
		m_loader.remove_file (filename);
	}
	public static void release_file_tex (string name)
	{
		m_loader.remove_file (name);
	}
	public static void release_file_tex_pack (string name)
	{
		GL.m_server.UnloadCacheMemoryWebp (name);
		m_loader.remove_file (name);
	}
	public static void release_file_monster (int monster_no)
	{
		string filename = Enemy.GetFileName (monster_no);

		m_loader.remove_file (filename);
	}

	public static bool is_file_load_end ()
	{
		return (m_loader.is_load_end ());
	}

	public static bool is_create_end ()
	{
		for (int i = 0; i < m_prefab_list.Count; ++i)
		{
			CUiPrefab prefab = m_prefab_list [i];
			// Any prefab in INIT, LOAD or CREATE makes this false. An empty list gives true, and
			// WAIT counts as created.
			if (prefab.get_mode () <= (int)CUiPrefab.MODE.CREATE)
			{
				return (false);
			}
		}

		return (true);
	}

	public static bool is_start_in (GameObject obj)
	{
		for (int i = 0; i < m_prefab_list.Count; ++i)
		{
			int mode = m_prefab_list [i].get_mode ();
			if ((int)CUiPrefab.MODE.IN1 <= mode && mode <= (int)CUiPrefab.MODE.IN2)
			{
				return (true);
			}
		}

		return (false);
	}

	public static bool is_end_out (GameObject obj)
	{
		for (int i = 0; i < m_prefab_list.Count; ++i)
		{
			int mode = m_prefab_list [i].get_mode ();
			if ((int)CUiPrefab.MODE.OUT1 <= mode && mode <= (int)CUiPrefab.MODE.OUT2)
			{
				return (true);
			}
		}

		return (false);
	}

	public static Rect get_normal_rect (int left, int top, int right, int bottom)
	{
		// Divides by the 1136 by 640 design size and flips y to a bottom-left origin. Example:
		// left 100, top 40, right 300, bottom 140 gives w 200, h 100, x 100/1136 ≈ 0.088 and y
		// (640 − 100 − 40)/640 = 0.78125.
		float width = 1136f;
		float height = 640f;

		float w = right - left;
		float h = bottom - top;

		float ofsx = (float)left / width;
		float ofsy = (height - h - top) / height;

		float sx = w / width;
		float sy = h / height;

		return (new Rect (ofsx, ofsy, sx, sy));
	}

	public static Rect get_aspect_rect (Rect rect)
	{
		float aspect_width = 0f;
		float aspect_height = 0f;

		aspect_width = 640f / 1136f;
		aspect_height = (float)Screen.height / (float)Screen.width;

		float y_aspect = (float)Screen.height / 640f;
		float x_aspect = (float)Screen.width / 1136f;

	 	float aspect = 1f;
		// aspect is the smaller of the two height-to-width ratios divided by the larger, so it is
		// at most 1.
		if (aspect_width > aspect_height)
		{
			aspect = aspect_height / aspect_width;
		}
		else
		{
			aspect = aspect_width / aspect_height;
		}

		// On a screen relatively taller than the design, one axis keeps scale 1, the other shrinks
		// by aspect, and the result is centred. Example: a 1136 by 852 screen gives aspect ≈
		// 0.751, and (0, 0, 1, 1) becomes about (0, 0.124, 1, 0.751).
		if (x_aspect < y_aspect)
		{
			y_aspect = 1f;
			x_aspect = aspect;
		}
		else
		{
			y_aspect = aspect;
			x_aspect = 1f;
		}

		float x = rect.x * y_aspect;
		float y = rect.y * x_aspect;
		float width = rect.width * y_aspect;
		float height = rect.height * x_aspect;

		x += (1f - y_aspect) * 0.5f;
		y += (1f - x_aspect) * 0.5f;

		return (new Rect (x, y, width, height));
	}

	public static float get_ortho_size (int left, int top, int right, int bottom)
	{
		float h = 640f;

		float size_y = bottom - top;
		float ratio_y = size_y / h;

		// Works out to (bottom − top) × 0.5. For example, top 0 and bottom 640 gives 320.
		return (h * ratio_y * 0.5f);
	}
}
