/*
 * Plays a full-screen transition effect textured with a capture of the current frame. The static
 * start call is ignored while is_play is true; otherwise it creates a dedicated orthographic
 * camera, records the type and options, sets bStart and calls FadeManager.FadeIn. The Start
 * coroutine on the singleton loops every frame. When bStart is set, it captures the screen, builds
 * the effect chosen by the type and clears the flag. When the effect's animation ends, it calls
 * FadeManager.WhiteOut once and then deletes the effect and the camera, also deleting the fade
 * when start asked it to.
 */
using System;
using System.Collections;
using UnityEngine;

public class CScreenEffect : Singleton<CScreenEffect>
{
	// start() の演出の種類
	public class TYPE
	{
		public const int FIRST = 0;		// 通常
		public const int F_ENEMY = 1;	// 回転
		public const int WANTED = 2;	// 拡大
		public const int BOSS = 3;		// 割れ
	}

	/// <summary>
	/// Start compares this with 0 to 4; 4 selects create_danger, which has no TYPE constant.
	/// </summary>
	private static int m_effect_type;

	/// <summary>
	/// Non-null from effect creation until teardown in Start; is_play treats it as the running
	/// flag.
	/// </summary>
	private static Effect m_effect;

	/// <summary>
	/// Holds the frame captured in Start, applied by texture_change and create_break to the
	/// effect's parts.
	/// </summary>
	private Texture2D m_capture_texture;

	private static Camera m_camera;

	private static GameObject m_camera_obj;

	/// <summary>
	/// Request flag that links the static start call to the coroutine: start sets it and Start
	/// clears it after building the effect.
	/// </summary>
	private static bool bStart;

	private static bool m_wait_destroy_fade;

	/// <summary>
	/// Keeps WhiteOut to one call per effect; start resets it for each new run.
	/// </summary>
	private static bool m_white_start;

	private static void set_camera()
	{
		m_camera_obj = new GameObject();
		m_camera_obj.name = "ScreenEffectCamera";
		m_camera = m_camera_obj.AddComponent<Camera>();
		m_camera.transform.position = new Vector3(0f, 0f, -2000f);
		m_camera.orthographic = true;
		m_camera.orthographicSize = 320f;
		m_camera.nearClipPlane = 0.3f;
		m_camera.farClipPlane = 10000f;
		m_camera.fieldOfView = 30f;
		// Clearing the mask and then setting bit 12 (4096) makes this camera render only that
		// layer. Depth 8 with a depth-only clear draws it over cameras of lower depth without
		// erasing their image.
		m_camera.cullingMask = 0;
		m_camera.cullingMask |= 4096;
		m_camera.depth = 8f;
		m_camera.clearFlags = CameraClearFlags.Depth;
		UT.SetCameraAspect(m_camera);
	}

	private static void delete_camera()
	{
		UnityEngine.Object.Destroy(m_camera.gameObject);
	}

	public static void start(int type, bool _wait_destroy_fade = false)
	{
		if (!is_play())
		{
			set_camera();
			m_effect_type = type;
			bStart = true;
			m_wait_destroy_fade = _wait_destroy_fade;
			m_white_start = false;
			FadeManager.FadeIn();
		}
	}

	public IEnumerator Start()
	{
		while (true)
		{
			if (bStart)
			{
				// Waiting for end of frame lets the capture contain the fully rendered frame.
				yield return new WaitForEndOfFrame();
				m_capture_texture = UT.Capture();
				if (m_effect_type == 0)
				{
					create_normal();
				}
				if (m_effect_type == 1)
				{
					create_renzoku();
				}
				if (m_effect_type == 2)
				{
					create_kakudai();
				}
				if (m_effect_type == 3)
				{
					create_break();
				}
				if (m_effect_type == 4)
				{
					create_danger();
				}
				bStart = false;
			}
			if (m_effect != null)
			{
				if (m_effect.IsAnimEnd() && !m_white_start)
				{
					FadeManager.WhiteOut();
					m_white_start = true;
				}
				// While a fade is playing, the loop yields one extra frame here before the end
				// check below.
				if (FadeManager.IsPlay())
				{
					yield return null;
				}
				if (m_effect.IsAnimEnd())
				{
					if (m_wait_destroy_fade)
					{
						FadeManager.Delete();
					}
					m_effect.Delete();
					m_effect = null;
					delete_camera();
				}
			}
			yield return null;
		}
	}

	public static bool is_play()
	{
		if (bStart)
		{
			return true;
		}
		if (m_effect != null)
		{
			return true;
		}
		return false;
	}

	private void texture_change(string obj_name)
	{
		if (m_effect != null)
		{
			UT.SetTexture(m_effect.FindObject(obj_name), m_capture_texture);
		}
	}

	private void create_normal()
	{
		m_effect = new Effect(GL.m_server.LoadCacheMemoryObj("ui_encount_ef", "eff_map"), instant_f: false);
		m_effect.SetLayer(LAYER.USER_5);
		texture_change("enc_01");
		texture_change("enc_02");
		texture_change("enc_03");
		texture_change("enc_04");
		texture_change("enc_05");
	}

	private void create_renzoku()
	{
		m_effect = new Effect(GL.m_server.LoadCacheMemoryObj("ui_encount_kaiten", "eff_map"), instant_f: false);
		m_effect.SetLayer(LAYER.USER_5);
		texture_change("enc_01");
		texture_change("enc_02");
		texture_change("enc_03");
		texture_change("enc_04");
		texture_change("enc_05");
		texture_change("enc_10");
		texture_change("enc_11");
		texture_change("enc_12");
	}

	private void create_kakudai()
	{
		m_effect = new Effect(GL.m_server.LoadCacheMemoryObj("ui_encount_kakudai", "eff_map"), instant_f: false);
		m_effect.SetLayer(LAYER.USER_5);
		texture_change("exp_01");
		texture_change("exp_02");
		texture_change("exp_03");
		texture_change("exp_05");
		texture_change("exp_06");
	}

	private void create_break()
	{
		m_effect = new Effect(GL.m_server.LoadCacheMemoryObj("ui_encount_break", "eff_map"), instant_f: false);
		m_effect.SetLayer(LAYER.USER_5);
		string name = "bre_root";
		// GetComponentsInChildren includes bre_root itself, so the name check skips the root and
		// textures only its descendants. If the root is missing, the effect still runs but
		// untextured.
		GameObject gameObject = m_effect.FindObject(name);
		if (!(gameObject != null))
		{
			return;
		}
		Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (name != ((Component)transform).gameObject.name)
			{
				UT.SetTexture(((Component)transform).gameObject, m_capture_texture);
			}
		}
	}

	private void create_danger()
	{
		m_effect = new Effect(GL.m_server.LoadCacheMemoryObj("ui_encount_danger", "eff_map"), instant_f: false);
		m_effect.SetLayer(LAYER.USER_5);
		texture_change("dan_00");
		texture_change("dan_01");
		texture_change("dan_02");
		texture_change("dan_03");
		texture_change("dan_04");
		texture_change("dan_06");
		texture_change("dan_07");
		texture_change("dan_09");
		texture_change("dan_10");
	}
}
