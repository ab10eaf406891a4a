using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's touch input. Once a frame it reads UnityEngine.Input, casts the touch through the
/// cameras onto the objects' colliders and keeps the frame's state: touch,
/// keep, release, slide, flick, pinch and the touched object. ControlButton publishes the id of the
/// touched button; the screens read it in their update.
/// Positions come in two modes on the 1136x640 layout: LU_TO_RD (origin top left, y down) and
/// C_TO_RU (origin centre, y up).
/// </summary>
public class InputManager : Singleton<InputManager>
{
	public enum FLICK_INPUT
	{
		NONE,
		LEFT,
		RIGHT,
		UP,
		DOWN,
	}

	public enum POS_MODE
	{
		LU_TO_RD,
		C_TO_RU,
	}

	/// <summary>
	/// Button ids of the vehicle equip screen (the same numbers the other screens compare).
	/// </summary>
	public enum TOUCH_KEY_ID
	{
		GENE00					= (int)BTN_ID.LIST12,		// ソート
		TUTORIAL_EQUIP_LEFT		= (int)BTN_ID.KURUMA01,		// 左フリック
		TUTORIAL_EQUIP_RIGHT	= (int)BTN_ID.KURUMA02,		// 右フリック
		STATUS_DECIDE			= (int)BTN_ID.KURUMA03,		// 詳細開く
		STATUS_EXECUTE			= (int)BTN_ID.KURUMA28,		// 解説切り替え
		STATUS_CANCEL			= (int)BTN_ID.KURUMA29,		// 詳細閉じる
		TUTORIAL_EQUIPED_LEFT_1	= 700,
		TUTORIAL_MAIN_TANK_INFO,
		GENE11,
		GENE12,
	}

	public const int TOUCH_BTN_NONE	= 0;
	// 矢印はフリックの逆向き
	public const int LEFT_ARROW		= (int)BTN_ID.KURUMA02;
	public const int RIGHT_ARROW	= (int)BTN_ID.KURUMA01;

	const float SLIDE_DIST		= 10.0f;		// これ以上動いたらスライド
	const float FLICK_DIST		= 40.0f;
	const float FLICK_TIME		= 0.5f;
	const float DOUBLE_TAP_TIME	= 0.3f;
	const float SCROLL_STOP		= 0.5f;

	static bool			m_keep;
	static bool			m_touch;
	static bool			m_release;
	static bool			m_slide;
	static bool			m_double_tap;
	static bool			m_lock;
	static bool			m_move_ok;
	static bool			m_ui_in_ok;

	static Vector2		m_pos;
	static Vector2		m_prev_pos;
	static Vector2		m_start_pos;
	static float		m_start_time;
	static float		m_tap_time = -1.0f;

	static bool			m_pinch;
	static float		m_pinch_dist;
	static float		m_pinch_diff;
	static Vector2		m_pinch_pos;

	static FLICK_INPUT	m_flick = FLICK_INPUT.NONE;
	static bool			m_flick_enable = true;
	static int			m_flick_btn_id;
	static int			m_flick_btn_sub_id;

	static GameObject		m_touch_obj;
	static GameObject		m_start_obj;
	static GameObject		m_direct_obj;
	static List<GameObject>	m_chk_obj	= new List<GameObject>();
	static List<GameObject>	m_touch_list	= new List<GameObject>();

	static GameObject	m_btn;
	static int			m_btn_id;
	static int			m_btn_sub_id;

	static bool			m_disable;
	static int			m_disable_layer;
	static int			m_disable_layer_ex;
	static List<Camera>	m_disable_camera	= new List<Camera>();
	static Camera		m_touch_camera;

	static Dictionary<int, Vector2>	m_scroll	= new Dictionary<int, Vector2>();

	static TouchScreenKeyboard	m_keyboard;
	static string				m_keyboard_text;

	static Camera		m_btl_camera;
	static float		m_btl_yaw_max;
	static float		m_btl_pitch_max;
	static float		m_btl_yaw;
	static float		m_btl_pitch;

	public override void _Awake()
	{
		Init();
	}

	/// <summary>
	/// Back to the start state (each scene): every touch setting is cleared.
	/// </summary>
	public void Init()
	{
		Clear();
		m_disable			= false;
		m_disable_layer		= 0;
		m_disable_layer_ex	= 0;
		m_disable_camera.Clear();
		m_touch_camera		= null;
		m_chk_obj.Clear();
		m_flick_enable		= true;
		m_scroll.Clear();
	}

	/// <summary>
	/// Drops the touch in progress; a finger still down is ignored until it is lifted.
	/// </summary>
	public static void Clear()
	{
		m_touch		= false;
		m_release	= false;
		m_slide		= false;
		m_double_tap	= false;
		m_pinch		= false;
		m_flick		= FLICK_INPUT.NONE;
		m_touch_obj	= null;
		m_start_obj	= null;
		m_direct_obj	= null;
		m_touch_list.Clear();
		_ResetBtn();
		m_lock		= m_keep;
		m_keep		= false;
	}

	static void _ResetBtn()
	{
		m_btn			= null;
		m_btn_id		= TOUCH_BTN_NONE;
		m_btn_sub_id	= 0;
	}

	void Update()
	{
		bool	down	= false;
		bool	up		= false;
		Vector2	pos		= m_pos;
		int		count	= Input.touchCount;
		if(count > 0)
		{
			Touch t	= Input.GetTouch(0);
			pos		= t.position;
			down	= t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			up		= !down;
		}
		else if(m_keep)
		{
			up		= true;
		}

		m_touch		= false;
		m_release	= false;
		m_flick		= FLICK_INPUT.NONE;
		m_double_tap	= false;

		// ロック中は指が離れるまで何も返さない
		if(m_lock || (m_disable && m_disable_layer_ex == 0))
		{
			m_lock	= m_lock && down;
			m_keep		= false;
			m_slide		= false;
			m_pinch		= false;
			m_touch_obj	= null;
			m_touch_list.Clear();
			m_direct_obj	= null;
			_ResetBtn();
			return;
		}

		m_prev_pos	= m_pos;
		m_pos		= pos;

		if(down && !m_keep)
		{
			m_touch			= true;
			m_start_pos		= pos;
			m_prev_pos		= pos;
			m_start_time	= Time.time;
			m_slide			= false;
			m_move_ok		= false;
			m_ui_in_ok		= false;
			m_flick_btn_id		= TOUCH_BTN_NONE;
			m_flick_btn_sub_id	= 0;
			m_double_tap	= 0.0f <= m_tap_time && Time.time - m_tap_time <= DOUBLE_TAP_TIME;
			m_tap_time		= m_double_tap ? -1.0f : Time.time;
			m_scroll.Clear();
		}
		m_release	= up && m_keep;
		m_keep		= down;

		if(!down && !m_release)
		{
			m_slide		= false;
			m_pinch		= false;
			m_touch_obj	= null;
			m_start_obj	= null;
			m_direct_obj	= null;
			m_touch_list.Clear();
			_ResetBtn();
			return;
		}

		if(!m_slide && SLIDE_DIST < _Dist(m_start_pos, pos))
		{
			m_slide	= true;
		}

		// ピンチ
		bool pinch	= down && count >= 2;
		if(pinch)
		{
			Vector2 p0		= ChangePosMode(Input.GetTouch(0).position, POS_MODE.C_TO_RU);
			Vector2 p1		= ChangePosMode(Input.GetTouch(1).position, POS_MODE.C_TO_RU);
			float	dist	= Vector2.Distance(p0, p1);
			m_pinch_diff	= m_pinch ? dist - m_pinch_dist : 0.0f;
			m_pinch_dist	= dist;
			m_pinch_pos		= (p0 + p1) * 0.5f;
		}
		m_pinch	= pinch;

		// フリック
		if(m_release && m_flick_enable && !m_pinch && Time.time - m_start_time <= FLICK_TIME)
		{
			Vector2 d	= ChangePosMode(pos, POS_MODE.C_TO_RU) - ChangePosMode(m_start_pos, POS_MODE.C_TO_RU);
			if(FLICK_DIST <= d.magnitude)
			{
				if(Mathf.Abs(d.y) < Mathf.Abs(d.x))
				{
					m_flick	= d.x < 0.0f ? FLICK_INPUT.LEFT : FLICK_INPUT.RIGHT;
				}
				else
				{
					m_flick	= d.y < 0.0f ? FLICK_INPUT.DOWN : FLICK_INPUT.UP;
				}
			}
		}

		// タッチオブジェクト
		GameObject old	= m_touch_obj;
		_Cast(pos);
		m_direct_obj	= m_touch_list.Count > 0 ? m_touch_list[0] : null;
		m_chk_obj.RemoveAll(chk => chk == null);
		if(m_chk_obj.Count > 0)
		{
			m_touch_list.RemoveAll(obj => !m_chk_obj.Exists(chk => _IsUnder(obj, chk)));
		}
		GameObject hit	= m_touch_list.Count > 0 ? m_touch_list[0] : null;
		if(m_touch)
		{
			m_start_obj	= hit;
		}
		m_touch_obj	= (m_ui_in_ok && m_start_obj != null) ? m_start_obj : hit;
		if(m_touch_obj != old)
		{
			_ResetBtn();
		}
	}

	static float _Dist(Vector2 a, Vector2 b)
	{
		return Vector2.Distance(ChangePosMode(a, POS_MODE.C_TO_RU), ChangePosMode(b, POS_MODE.C_TO_RU));
	}

	static bool _IsUnder(GameObject obj, GameObject parent)
	{
		for(Transform t = obj.transform; t != null; t = t.parent)
		{
			if(t == parent.transform)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Casts the screen point through the cameras (the UI's and the 3D ones, as the map's), front camera
	/// first, nearest collider first, skipping disabled cameras and layers; while touch is disabled, only the
	/// layers excepted from it.
	/// </summary>
	static void _Cast(Vector2 pos)
	{
		m_touch_list.Clear();
		Camera[] cams	= Camera.allCameras;
		for(int i = cams.Length - 1; i >= 0; i --)
		{
			Camera cam	= cams[i];
			if(m_disable_camera.Contains(cam) || !cam.pixelRect.Contains(pos))
			{
				continue;
			}
			int mask	= cam.cullingMask & ~m_disable_layer & (m_disable ? m_disable_layer_ex : ~0);
			RaycastHit[] hits	= Physics.RaycastAll(cam.ScreenPointToRay(pos), cam.farClipPlane, mask);
			System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
			foreach(RaycastHit h in hits)
			{
				GameObject obj	= h.collider.gameObject;
				// A T_ part without a button of its own is its parent button's touch area (UT.AddTouchCollider).
				Transform up	= obj.transform.parent;
				if(obj.name.StartsWith("T_") && obj.GetComponent<ControlButton>() == null && up != null && up.GetComponent<ControlButton>() != null)
				{
					obj	= up.gameObject;
				}
				if(!m_touch_list.Contains(obj))
				{
					m_touch_list.Add(obj);
				}
			}
		}
	}

	//========================================================================
	// 座標
	//========================================================================

	/// <summary>
	/// A screen point (pixels, origin bottom left) on the 1136x640 layout in the given mode; the layout
	/// sits in the camera rect UT.SetCameraAspect gives.
	/// </summary>
	public static Vector2 ChangePosMode(Vector2 pos, POS_MODE mode)
	{
		float	s_ratio	= GL.SCR_H / GL.SCR_W;
		float	d_ratio	= (float)Screen.height / (float)Screen.width;
		Rect	r		= s_ratio > d_ratio ? new Rect((1.0f - d_ratio / s_ratio) * 0.5f, 0.0f, d_ratio / s_ratio, 1.0f)
										: new Rect(0.0f, (1.0f - s_ratio / d_ratio) * 0.5f, 1.0f, s_ratio / d_ratio);
		float	x		= (pos.x / Screen.width - r.x) / r.width * GL.SCR_W;
		float	y		= (pos.y / Screen.height - r.y) / r.height * GL.SCR_H;
		if(mode == POS_MODE.C_TO_RU)
		{
			return new Vector2(x - GL.SCR_W * 0.5f, y - GL.SCR_H * 0.5f);
		}
		return new Vector2(x, GL.SCR_H - y);
	}

	public static void GetKeepPos(ref float x, ref float y, POS_MODE mode)
	{
		Vector2 pos	= ChangePosMode(m_pos, mode);
		x	= pos.x;
		y	= pos.y;
	}

	public static void GetTouchStartPos(ref float x, ref float y, POS_MODE mode)
	{
		Vector2 pos	= ChangePosMode(m_start_pos, mode);
		x	= pos.x;
		y	= pos.y;
	}

	//========================================================================
	// タッチ
	//========================================================================

	/// <summary>The frame the finger comes down.</summary>
	public static bool IsTouch()
	{
		return m_touch;
	}

	/// <summary>While the finger is down.</summary>
	public static bool IsKeep()
	{
		return m_keep;
	}

	/// <summary>The frame the finger is lifted; with _hit_only, only when it is lifted on an object.</summary>
	public static bool IsRelease(bool _hit_only = false)
	{
		return m_release && (!_hit_only || m_touch_obj != null);
	}

	public static bool IsDoubleTap()
	{
		return m_double_tap;
	}

	/// <summary>The finger has moved off the point where it came down (also on the frame it is lifted).</summary>
	public static bool IsSlide()
	{
		return m_slide && (m_keep || m_release);
	}

	public static Vector2 GetSlideStartPos(POS_MODE mode = POS_MODE.LU_TO_RD)
	{
		return ChangePosMode(m_start_pos, mode);
	}

	public static Vector2 GetSlideOffset(POS_MODE mode = POS_MODE.LU_TO_RD)
	{
		return ChangePosMode(m_pos, mode) - ChangePosMode(m_start_pos, mode);
	}

	public static void FlickEnable(bool flag)
	{
		m_flick_enable	= flag;
	}

	/// <summary>A quick slide, on the frame the finger is lifted.</summary>
	public static FLICK_INPUT GetFlick()
	{
		return m_flick;
	}

	/// <summary>The button the flicked finger was on before it moved.</summary>
	public static int GetFlickBtnId()
	{
		return m_flick != FLICK_INPUT.NONE ? m_flick_btn_id : TOUCH_BTN_NONE;
	}

	public static int GetFlickBtnSubId()
	{
		return m_flick != FLICK_INPUT.NONE ? m_flick_btn_sub_id : 0;
	}

	public static bool IsPinch()
	{
		return m_pinch;
	}

	public static float GetPinchDist()
	{
		return m_pinch_dist;
	}

	/// <summary>How much the finger distance changed since the last frame.</summary>
	public static float GetPinchDistDiff()
	{
		return m_pinch ? m_pinch_diff : 0.0f;
	}

	public static Vector2 GetPinchPos(POS_MODE mode)
	{
		Vector2 pos	= m_pinch_pos;
		if(mode == POS_MODE.LU_TO_RD)
		{
			pos	= new Vector2(pos.x + GL.SCR_W * 0.5f, GL.SCR_H * 0.5f - pos.y);
		}
		return pos;
	}

	//========================================================================
	// タッチオブジェクト・ボタン
	//========================================================================

	/// <summary>The collider object under the finger (the one allowed by SetTouchObjChk).</summary>
	public static GameObject GetTouchObj()
	{
		return m_touch_obj;
	}

	/// <summary>Every object under the finger, front first.</summary>
	public static List<GameObject> GetTouchObjList()
	{
		return m_touch_list;
	}

	/// <summary>The front object under the finger, whatever SetTouchObjChk allows.</summary>
	public static GameObject GetTouchObjDirect()
	{
		return m_direct_obj;
	}

	/// <summary>Only the objects so marked (or their children) can be touched until ResetTouchObjChk.</summary>
	public static void SetTouchObjChk(GameObject obj)
	{
		if(!m_chk_obj.Contains(obj))
		{
			m_chk_obj.Add(obj);
		}
	}

	public static void ResetTouchObjChk()
	{
		m_chk_obj.Clear();
	}

	public static void SetTouchBtn(GameObject obj)
	{
		m_btn	= obj;
	}

	public static void SetTouchBtnId(int id)
	{
		m_btn_id	= id;
		if(!m_slide)
		{
			m_flick_btn_id	= id;
		}
	}

	public static void SetTouchBtnSubId(int id)
	{
		m_btn_sub_id	= id;
		if(!m_slide)
		{
			m_flick_btn_sub_id	= id;
		}
	}

	// スライド中のボタンは IS_WITHIN_SCROLL か SetTouchMoveOk の時だけ
	static bool _IsBtn(bool IS_WITHIN_SCROLL)
	{
		return IS_WITHIN_SCROLL || m_move_ok || !m_slide;
	}

	public static GameObject GetTouchBtn(bool IS_WITHIN_SCROLL = false)
	{
		return _IsBtn(IS_WITHIN_SCROLL) ? m_btn : null;
	}

	public static int GetTouchBtnId(bool IS_WITHIN_SCROLL = false)
	{
		return _IsBtn(IS_WITHIN_SCROLL) ? m_btn_id : TOUCH_BTN_NONE;
	}

	public static int GetTouchBtnSubId(bool IS_WITHIN_SCROLL = false)
	{
		return _IsBtn(IS_WITHIN_SCROLL) ? m_btn_sub_id : 0;
	}

	/// <summary>This touch keeps its button while the finger slides.</summary>
	public static void SetTouchMoveOk()
	{
		m_move_ok	= true;
	}

	/// <summary>This touch stays on the object it came down on, wherever the finger goes.</summary>
	public static void SetTouchUiInOk()
	{
		m_ui_in_ok	= true;
	}

	/// <summary>Drops this frame's touch; nothing more is read until the finger is lifted.</summary>
	public static void SetTouchLock()
	{
		Clear();
		m_lock	= true;
	}

	//========================================================================
	// タッチ無効
	//========================================================================

	public static void SetTouchDisable(bool a_is)
	{
		m_disable	= a_is;
		if(a_is)
		{
			Clear();
		}
	}

	public static void SetTouchDisable(LAYER layer, bool a_is)
	{
		m_disable_layer	= _SetMask(m_disable_layer, 1 << (int)layer, a_is);
	}

	/// <summary>Nothing is touched through this camera.</summary>
	public static void SetTouchDisable(Camera camera, bool a_is)
	{
		m_disable_camera.Remove(camera);
		if(a_is)
		{
			m_disable_camera.Add(camera);
		}
	}

	/// <summary>These layers stay touchable while SetTouchDisable(true) holds (the tutorial's focus).</summary>
	public static void SetTouchDisableEx(LAYER[] layers, bool a_is)
	{
		foreach(LAYER layer in layers)
		{
			m_disable_layer_ex	= _SetMask(m_disable_layer_ex, 1 << (int)layer, a_is);
		}
	}

	/// <summary>The layers this camera shows stay touchable while SetTouchDisable(true) holds (a dialog's).</summary>
	public static void SetTouchDisableEx(Camera camera, bool a_is)
	{
		m_disable_layer_ex	= _SetMask(m_disable_layer_ex, camera.cullingMask, a_is);
	}

	static int _SetMask(int mask, int bits, bool a_is)
	{
		return a_is ? mask | bits : mask & ~bits;
	}

	/// <summary>A 3D camera whose objects can be touched too (the battle camera).</summary>
	public static void SetTouchCamera(Camera camera, bool a_is)
	{
		m_touch_camera	= camera;
		if(camera != null)
		{
			SetTouchDisable(camera, !a_is);
		}
	}

	//========================================================================
	// スクロール
	//========================================================================

	/// <summary>
	/// Moves pos with the finger (against its movement, as a camera over the content), then coasts:
	/// the speed falls by brake each frame. Kept within min..max when is_limit. Returns whether pos
	/// moved.
	/// </summary>
	public static bool UpdateScroll(int id, Camera camera, ref Vector3 pos, bool is_limit, Vector2 min, Vector2 max, float rate, float brake, float add)
	{
		Vector2 speed;
		m_scroll.TryGetValue(id, out speed);
		if(m_keep)
		{
			speed	= ChangePosMode(m_pos, POS_MODE.C_TO_RU) - ChangePosMode(m_prev_pos, POS_MODE.C_TO_RU);
		}
		else
		{
			speed	*= brake;
			if(speed.magnitude < SCROLL_STOP)
			{
				speed	= Vector2.zero;
			}
		}
		m_scroll[id]	= speed;
		if(speed == Vector2.zero)
		{
			return false;
		}
		float scale	= (camera != null && camera.orthographic) ? camera.orthographicSize * 2.0f / GL.SCR_H : 1.0f;
		Vector3 old	= pos;
		pos.x	-= speed.x * rate * add * scale;
		pos.y	-= speed.y * rate * add * scale;
		if(is_limit)
		{
			pos.x	= Mathf.Clamp(pos.x, min.x, max.x);
			pos.y	= Mathf.Clamp(pos.y, min.y, max.y);
		}
		return pos != old;
	}

	/// <summary>Stops the coasting of one scroll (-1: all).</summary>
	public static void ResetScroll(int id)
	{
		if(id < 0)
		{
			m_scroll.Clear();
		}
		else
		{
			m_scroll.Remove(id);
		}
	}

	//========================================================================
	// キーボード
	//========================================================================

	public static void StartKeyboard(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default)
	{
		m_keyboard_text	= text;
		m_keyboard		= TouchScreenKeyboard.Open(text, type);
	}

	/// <summary>null while typing; the text when done (the starting text when cancelled), cut to max.</summary>
	public static string UpdateKeyboard(int max = 0)
	{
		if(m_keyboard != null && !m_keyboard.done)
		{
			return null;
		}
		string text	= (m_keyboard == null || m_keyboard.wasCanceled) ? m_keyboard_text : m_keyboard.text;
		if(text == null)
		{
			text	= string.Empty;
		}
		if(0 < max && max < text.Length)
		{
			text	= text.Substring(0, max);
		}
		return text;
	}

	public static void EndKeyboard()
	{
		if(m_keyboard != null)
		{
			m_keyboard.active	= false;
			m_keyboard			= null;
		}
	}

	//========================================================================
	// 戦闘カメラ
	//========================================================================

	/// <summary>The player may turn the battle camera by sliding, up to yaw_max and pitch_max degrees.</summary>
	public static void InitBattleCamera(Camera camera, float yaw_max, float pitch_max)
	{
		m_btl_camera	= camera;
		m_btl_yaw_max	= yaw_max;
		m_btl_pitch_max	= pitch_max;
		ResetBattleCamera();
	}

	public static void ResetBattleCamera()
	{
		m_btl_yaw	= 0.0f;
		m_btl_pitch	= 0.0f;
	}

	/// <summary>Turns the camera about its parent's origin by the slide so far (not while a menu is open).</summary>
	public static void UpdateBattleCamera(Camera camera, bool menu_open)
	{
		if(camera != m_btl_camera)
		{
			return;
		}
		if(!menu_open && m_keep && m_touch_obj == null)
		{
			Vector2 d	= ChangePosMode(m_pos, POS_MODE.C_TO_RU) - ChangePosMode(m_prev_pos, POS_MODE.C_TO_RU);
			m_btl_yaw	= Mathf.Clamp(m_btl_yaw + d.x * 0.2f, -m_btl_yaw_max, m_btl_yaw_max);
			m_btl_pitch	= Mathf.Clamp(m_btl_pitch - d.y * 0.2f, -m_btl_pitch_max, m_btl_pitch_max);
		}
		Quaternion rot	= Quaternion.Euler(m_btl_pitch, m_btl_yaw, 0.0f);
		camera.transform.localPosition	= rot * camera.transform.localPosition;
		camera.transform.localRotation	= rot * camera.transform.localRotation;
	}
}
