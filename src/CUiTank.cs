/*
 * Shows up to four tank models in a 3D preview with its own perspective camera, tweened slides,
 * touch picking and an orbit-and-pinch camera mode. Tanks come from a user tank, from a serial's
 * parts list or straight from an item id, and each fills the next slot counted by m_tank_num.
 * Removal clears all slots at once. update runs once per frame. It records which tank is touched
 * and advances each tank's delayed, eased move set by set_auto_pos. It then either orbits the
 * camera after set_target_camera or eases the camera offset toward camera_target.
 */
using UnityEngine;

public class CUiTank
{
	private enum TANK
	{
		TANK_01,
		TANK_02,
		TANK_03,
		TANK_04,
		MAX
	}

	/// <summary>
	/// Easing for tweened moves: 0 is linear, 1 cubic ease-in and 2 cubic ease-out. Any other value
	/// leaves the factor at 0, so the tank holds its start until the end snap.
	/// </summary>
	public int speed_type;

	private Camera m_render;

	/// <summary>
	/// Slots 0..3 are filled in order; m_tank_num counts the used slots, and every per-tank array
	/// shares this index.
	/// </summary>
	private Tank[] m_tank = new Tank[4];

	private float[] tank_before_x = new float[4];

	private float[] tank_before_y = new float[4];

	private float[] tank_after_x = new float[4];

	private float[] tank_after_y = new float[4];

	private bool[] auto_flag = new bool[4];

	/// <summary>
	/// Move duration in update calls; tank_move_time is progress from 0, and tank_move_delay_time
	/// is the number of calls to wait first.
	/// </summary>
	private float[] tank_move_all_time = new float[4];

	private float[] tank_move_time = new float[4];

	private float[] tank_move_delay_time = new float[4];

	/// <summary>
	/// Screen region in 1136x640 pixels with a top-left origin; a drag must start inside it to
	/// orbit the camera.
	/// </summary>
	private Rect m_rect = new Rect(0f, 0f, 1136f, 640f);

	private int m_tank_num;

	private LAYER render_layer;

	private int touch_tank_index;

	private float m_now_cam_x;

	private float m_now_cam_y;

	public float camera_target_x;

	public float camera_target_y;

	public float camera_target_z;

	private float camera_move_speed;

	private float camera_rot_x;

	private float camera_rot_y;

	private float camera_rot_z;

	/// <summary>
	/// Camera distance: the camera sits this far along -z before the Euler rotation is applied.
	/// </summary>
	private float camera_x_abs;

	private bool m_target_cam_flag;

	private bool m_start_slide;

	public CUiTank()
	{
	}

	public void initialize(LAYER _layer = LAYER.USER_1, bool _cam_set = true, bool _depth_set = true, float _depth = 0f)
	{
		for (int i = 0; i < 4; i++)
		{
			tank_before_x[i] = 0f;
			tank_before_y[i] = 0f;
			tank_after_x[i] = 0f;
			tank_after_x[i] = 0f;
			auto_flag[i] = false;
			tank_move_all_time[i] = 0f;
			tank_move_time[i] = 0f;
			tank_move_delay_time[i] = 0f;
		}
		render_layer = _layer;
		// -1 means no tank was touched this frame.
		touch_tank_index = -1;
		m_now_cam_x = 0f;
		m_now_cam_y = 0f;
		camera_target_x = 0f;
		camera_target_y = 0f;
		camera_target_z = 0f;
		camera_move_speed = 1f;
		camera_rot_x = 15f;
		camera_rot_y = 0f;
		camera_rot_z = 0f;
		camera_x_abs = 3600f;
		if (_cam_set)
		{
			make_camera(_depth_set, _depth);
		}
	}

	public void release()
	{
		if (m_render != null)
		{
			GL.DeleteCameraEx(m_render);
		}
		remove_tank_all();
	}

	public void update()
	{
		touch_tank_index = -1;
		GameObject touchObj = InputManager.GetTouchObj();
		for (int i = 0; i < m_tank_num; i++)
		{
			// Only each tank's m_obj is compared; if several match, the last index wins.
			if (touchObj == m_tank[i].m_obj)
			{
				touch_tank_index = i;
			}
		}
		for (int j = 0; j < 4; j++)
		{
			if (m_tank_num <= j)
			{
				continue;
			}
			// A pending delay is spent at one per call before the tween starts moving.
			if (0f < tank_move_delay_time[j])
			{
				tank_move_delay_time[j]--;
				continue;
			}
			if (auto_flag[j])
			{
				// Progress grows by 1/duration per call, so with time 5 each step adds 0.2.
				tank_move_time[j] += 1f / tank_move_all_time[j];
				float num = 0f;
				if (speed_type == 0)
				{
					num = tank_move_time[j];
				}
				if (speed_type == 1)
				{
					float num2 = tank_move_time[j];
					// At progress 0.5 this gives 0.125, while the ease-out below gives 0.875.
					num = num2 * num2 * num2;
				}
				if (speed_type == 2)
				{
					float num3 = 1f - tank_move_time[j];
					num = 1f - num3 * num3 * num3;
				}
				float num4 = (tank_after_x[j] - tank_before_x[j]) * num;
				float num5 = (tank_after_y[j] - tank_before_y[j]) * num;
				num4 += tank_before_x[j];
				num5 += tank_before_y[j];
				m_tank[j].SetPos(new Vector3(num4, num5, 0f));
				// Snaps exactly to the target on the first call where progress exceeds 1, then
				// ends the tween.
				if (1f < tank_move_time[j])
				{
					m_tank[j].SetPos(tank_after_x[j], tank_after_y[j], 0f);
					auto_flag[j] = false;
				}
			}
		}
		if (m_target_cam_flag)
		{
			float num6 = 180f;
			if (m_start_slide)
			{
				// Idle spin at 45 degrees per second, wrapped below 360, until a drag clears
				// m_start_slide.
				camera_rot_y += 45f * Time.deltaTime;
				if (camera_rot_y > 2f * num6)
				{
					camera_rot_y -= 2f * num6;
				}
				Vector3 vector = new Vector3(m_now_cam_x, m_now_cam_y, 0f - camera_x_abs);
				Vector3 vector2 = Quaternion.Euler(camera_rot_x, camera_rot_y, camera_rot_z) * vector;
				m_render.transform.position = vector2;
				m_render.transform.rotation = Quaternion.Euler(camera_rot_x, camera_rot_y, camera_rot_z);
			}
			if (InputManager.IsSlide() && m_rect.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
			{
				Vector2 slideOffset = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD);
				float num7 = camera_rot_x;
				float num8 = camera_rot_y;
				// A full 640-pixel vertical drag adds 90 degrees of pitch, clamped to 0..89.99. A
				// full 1136-pixel horizontal drag adds 180 degrees of yaw, passed through
				// UT.Repeat with bounds 0 and 360.
				num7 += slideOffset.y / 640f * (num6 / 2f);
				if (num7 < 0f)
				{
					num7 = 0f;
				}
				if (num7 >= num6 / 2f)
				{
					num7 = num6 / 2f - 0.01f;
				}
				num8 += slideOffset.x / 1136f * num6;
				num8 = UT.Repeat(num8, 0f, num6 * 2f);
				Vector3 vector3 = new Vector3(m_now_cam_x, m_now_cam_y, 0f - camera_x_abs);
				Vector3 vector4 = Quaternion.Euler(num7, num8, camera_rot_z) * vector3;
				m_render.transform.position = vector4;
				m_render.transform.rotation = Quaternion.Euler(num7, num8, camera_rot_z);
				m_start_slide = false;
				// The stored angles stay the base for each frame's slide offset and are committed
				// only on release, so the drag rotates from where it began.
				if (InputManager.IsRelease(_hit_only: true))
				{
					Debug.Log((object)("スライド終わり" + Time.time));
					camera_rot_x = num7;
					camera_rot_y = num8;
				}
			}
			if (InputManager.IsPinch())
			{
				float num9 = m_render.fieldOfView;
				// Each unit of pinch distance change lowers the field of view by 0.05, clamped to
				// 5..15. For example, +100 from 10 gives 5.
				num9 += InputManager.GetPinchDistDiff() * -0.05f;
				if (num9 < 5f)
				{
					num9 = 5f;
				}
				if (num9 > 15f)
				{
					num9 = 15f;
				}
				m_render.fieldOfView = num9;
			}
		}
		else
		{
			// Closes camera_move_speed of the remaining gap per call: 1 jumps at once and 0.1
			// covers 10% each frame. Only the position changes; the rotation stays as last set.
			float num10 = (camera_target_x - m_now_cam_x) * camera_move_speed;
			float num11 = (camera_target_y - m_now_cam_y) * camera_move_speed;
			m_now_cam_x += num10;
			m_now_cam_y += num11;
			Vector3 vector5 = new Vector3(m_now_cam_x, m_now_cam_y, 0f - camera_x_abs);
			Vector3 vector6 = Quaternion.Euler(camera_rot_x, camera_rot_y, camera_rot_z) * vector5;
			m_render.transform.position = vector6;
		}
	}

	private void make_camera(bool _depth_set, float _depth)
	{
		float num = 10f;
		Vector3 vector = new Vector3(0f, 0f, 0f - camera_x_abs);
		// The camera sits camera_x_abs units back along -z, rotated by the same Euler angles it
		// faces with, so it looks at the origin from a 15-degree pitch.
		Vector3 vector2 = Quaternion.Euler(camera_rot_x, camera_rot_y, camera_rot_z) * vector;
		m_render = GL.AddCameraEx();
		m_render.name += " for UiTank FOV 10";
		m_render.transform.position = vector2;
		m_render.transform.rotation = Quaternion.Euler(camera_rot_x, camera_rot_y, camera_rot_z);
		m_render.fieldOfView = num;
		m_render.nearClipPlane = 10f;
		m_render.farClipPlane = 8000f;
		// Renders only render_layer, the layer that the add methods assign to each tank.
		m_render.cullingMask = 1 << (int)render_layer;
		if (_depth_set)
		{
			m_render.depth = _depth;
		}
	}

	public void set_camera_pos(float x, float y, float z, float move_speed)
	{
		camera_target_x = x;
		camera_target_y = y;
		camera_target_z = z;
		camera_move_speed = move_speed;
	}

	public void set_camera_rect(Rect rect)
	{
		set_camera_rect(rect.x, rect.y, rect.width, rect.height);
	}

	public void set_camera_rect(float x, float y, float width, float height)
	{
		m_rect.Set(x, y, width, height);
		if (m_render != null)
		{
			// Converts a top-left pixel rect to Unity's bottom-left normalized viewport. For
			// example, x 0, y 40, width 568, height 300 becomes (0, 0.46875, 0.5, 0.46875) before
			// the aspect adjustment.
			m_render.rect = new Rect(x / 1136f, 1f - (y + height) / 640f, width / 1136f, height / 640f);
			m_render.rect = CUiManager.get_aspect_rect(m_render.rect);
		}
	}

	public Tank add_tank(int item_no)
	{
		return add_tank(item_no, -280f, -50f, 0f, 0.7f);
	}

	public Tank add_tank(int item_no, float pos_x, float pos_y, float pos_z, float scl)
	{
		// With all four slots used, this returns null without adding anything.
		if (m_tank_num == 4)
		{
			return null;
		}
		int num = m_tank_num;
		m_tank[num] = TankLoader.FromSTANK(UserWork.GetTank(item_no));
		m_tank[num].SetLayer(render_layer);
		m_tank[num].SetRotY(210f);
		((GameObject2)m_tank[num]).SetScl(m_tank[num].GetScl() * scl * 100f);
		m_tank[num].SetPosX(pos_x);
		m_tank[num].SetPosY(pos_y);
		m_tank[num].SetPosZ(pos_z);
		m_tank[num].StopAnim();
		m_tank_num++;
		// Only this method adds the BoxCollider that hit_off disables later.
		BoxCollider boxCollider = m_tank[num].AddComponent<BoxCollider>();
		boxCollider.center = new Vector3(0f, 2.5f, 0f);
		boxCollider.size = new Vector3(7f, 5f, 13f);
		return m_tank[num];
	}

	public Tank add_tank_serial(int ug_serial_id, float pos_x, float pos_y, float pos_z, float scl)
	{
		if (m_tank_num == 4)
		{
			return null;
		}
		_ST_ITEM[] partsWithChild = UserWork.GetPartsWithChild(ug_serial_id);
		GDCTSyasiData sYASI = new GDCItemData(partsWithChild[0].no).GetST_SYASI();
		if (sYASI == null)
		{
			return null;
		}
		int num = m_tank_num;
		int num2 = sYASI.Model();
		m_tank[num] = new Tank(num2, Tank.GetObj(num2));
		PreviewTank previewTank = new PreviewTank();
		previewTank.soubi[0] = partsWithChild[0];
		// Element 0 supplies the ST_SYASI data and soubi[0]. If the next parts are CATEGO_T_CUNIT
		// or CATEGO_T_ENGINE items, every part after that run goes to soubi[5] onward; e.g. [p0,
		// engine, gun] puts gun at soubi[5]. Otherwise, parts fill soubi[5 + k] in order, only for
		// holes among the first para3[0] whose Kotei is nonzero; e.g. Kotei 0,1,1 with [p0, a, b]
		// puts a at soubi[6] and b at soubi[7].
		if (partsWithChild.Length != 1)
		{
			int i = 1;
			for (; i < partsWithChild.Length; i++)
			{
				GDCItemData gDCItemData = new GDCItemData(partsWithChild[i].no);
				if (gDCItemData.ItemType != ITEM_CATEGO.CATEGO_T_CUNIT && gDCItemData.ItemType != ITEM_CATEGO.CATEGO_T_ENGINE)
				{
					break;
				}
			}
			if (i != 1)
			{
				for (int j = 0; j < partsWithChild.Length - i; j++)
				{
					previewTank.soubi[5 + j] = partsWithChild[i + j];
				}
			}
			else
			{
				for (int k = 0; k < previewTank.soubi[0].para3[0]; k++)
				{
					GDCTSyasiAnaData gDCTSyasiAnaData = new GDCTSyasiAnaData(sYASI.Ana[k]);
					if (gDCTSyasiAnaData.Kotei != 0)
					{
						previewTank.soubi[5 + k] = partsWithChild[i];
						i++;
						if (i == partsWithChild.Length)
						{
							break;
						}
					}
				}
			}
		}
		TankLoader.FromPreviewTank(m_tank[num].Control, previewTank, num2);
		CharaModelDefine charaModelDefine = CharaModelDefine.FromId(num2 + 2000);
		// BattleScale is divided by 100; for example, 80 with scl 0.7 gives 0.8 * 0.7 * 100 = 56.
		float num3 = (float)charaModelDefine.BattleScale / 100f;
		m_tank[num].SetLayer(render_layer);
		m_tank[num].SetRotY(210f);
		m_tank[num].SetScl(num3 * scl * 100f);
		m_tank[num].SetPos(pos_x, pos_y, pos_z);
		m_tank[num].StopAnim();
		m_tank_num++;
		return m_tank[num];
	}

	public Tank add_tank_direct(int item_id, float pos_x, float pos_y, float pos_z, float scl, int sp_equip = -1)
	{
		if (m_tank_num == 4)
		{
			return null;
		}
		GDCTSyasiData sYASI = new GDCItemData(item_id).GetST_SYASI();
		if (sYASI == null)
		{
			return null;
		}
		int num = m_tank_num;
		int num2 = sYASI.Model();
		m_tank[num] = new Tank(num2, Tank.GetObj(num2));
		PreviewTank previewTank = new PreviewTank();
		previewTank.soubi[0] = _ST_ITEM.FromItemId(item_id);
		// When sp_equip is not -1, it is stored in the first equipment entry's DummyByte before
		// loading.
		if (sp_equip != -1)
		{
			previewTank.soubi[0].DummyByte = (byte)sp_equip;
		}
		TankLoader.FromPreviewTank(m_tank[num].Control, previewTank, num2);
		CharaModelDefine charaModelDefine = CharaModelDefine.FromId(num2 + 2000);
		float num3 = (float)charaModelDefine.BattleScale / 100f;
		m_tank[num].SetLayer(render_layer);
		m_tank[num].SetRotY(210f);
		m_tank[num].SetScl(num3 * scl * 100f);
		m_tank[num].SetPosX(pos_x);
		m_tank[num].SetPosY(pos_y);
		m_tank[num].SetPosZ(pos_z);
		m_tank[num].StopAnim();
		m_tank_num++;
		return m_tank[num];
	}

	public void remove_tank_all()
	{
		// Deletes every used slot and resets the count, so later adds start again at slot 0.
		for (int i = 0; i < m_tank_num; i++)
		{
			if (m_tank[i] != null)
			{
				m_tank[i].Delete();
				m_tank[i] = null;
			}
		}
		m_tank_num = 0;
	}

	public void set_visible(bool _flag)
	{
		for (int i = 0; i < m_tank_num; i++)
		{
			m_tank[i].SetVisible(_flag);
		}
	}

	public int get_touch_tank_index()
	{
		return touch_tank_index;
	}

	public void set_pos(int tank_index, Vector3 pos)
	{
		// Indices at or past the tank count are ignored.
		if (!(m_tank_num <= tank_index))
		{
			m_tank[tank_index].SetPos(pos);
		}
	}

	public void set_pos(int tank_index, float pos_x, float pos_y, float pos_z)
	{
		if (!(m_tank_num <= tank_index))
		{
			m_tank[tank_index].SetPos(new Vector3(pos_x, pos_y, pos_z));
		}
	}

	/// <summary>
	/// The tween starts from the tank's current x and y; time and delay are counted in update
	/// calls. Only a null slot is checked, so the index must be 0..3.
	/// </summary>
	public void set_auto_pos(int tank_index, float x, float y, float time, float all_delay_time = 0f)
	{
		if (m_tank[tank_index] != null)
		{
			tank_before_x[tank_index] = m_tank[tank_index].GetPosX();
			tank_before_y[tank_index] = m_tank[tank_index].GetPosY();
			tank_after_x[tank_index] = x;
			tank_after_y[tank_index] = y;
			auto_flag[tank_index] = true;
			tank_move_all_time[tank_index] = time;
			tank_move_time[tank_index] = 0f;
			tank_move_delay_time[tank_index] = all_delay_time;
		}
	}

	/// <summary>
	/// True when no occupied slot still has a tween running.
	/// </summary>
	public bool is_end_auto_pos()
	{
		for (int i = 0; i < 4; i++)
		{
			if (!(m_tank_num <= i) && auto_flag[i])
			{
				return false;
			}
		}
		return true;
	}

	public void set_layer(LAYER layer)
	{
		for (int i = 0; i < m_tank_num; i++)
		{
			m_tank[i].SetLayer(layer);
		}
	}

	/// <summary>
	/// Resets the orbit to pitch 15, yaw 0 and distance 3600 with field of view 10, and restarts
	/// the idle spin; needs the camera made in initialize.
	/// </summary>
	public void set_target_camera()
	{
		m_target_cam_flag = true;
		m_start_slide = true;
		camera_rot_x = 15f;
		camera_rot_y = 0f;
		camera_rot_z = 0f;
		camera_x_abs = 3600f;
		m_render.fieldOfView = 10f;
	}

	public void remove_target_camera()
	{
		// The else branch in update then moves only the position, keeping the last orbit rotation.
		m_target_cam_flag = false;
	}

	public void set_color(int color_num)
	{
		for (int i = 0; i < m_tank_num; i++)
		{
			m_tank[i].SetColor(color_num);
		}
	}

	/// <summary>
	/// Each tank moves 1200 units left over 5 calls with ease-out. Delays of 0, 2 and 4 send slot 1
	/// first, then slot 0, then slot 2.
	/// </summary>
	public void move_right_to_center()
	{
		set_pos(0, 1200f, -100f, 0f);
		set_pos(1, 860f, -100f, 0f);
		set_pos(2, 1540f, -100f, 0f);
		set_auto_pos(0, 0f, -100f, 5f, 2f);
		set_auto_pos(1, -340f, -100f, 5f, 0f);
		set_auto_pos(2, 340f, -100f, 5f, 4f);
		speed_type = 2;
	}

	/// <summary>
	/// Each tank moves 1200 units right over 5 calls with ease-out; slot 2 leads, then slot 0, then
	/// slot 1.
	/// </summary>
	public void move_left_to_center()
	{
		set_pos(0, -1200f, -100f, 0f);
		set_pos(1, -1540f, -100f, 0f);
		set_pos(2, -860f, -100f, 0f);
		set_auto_pos(0, 0f, -100f, 5f, 2f);
		set_auto_pos(1, -340f, -100f, 5f, 4f);
		set_auto_pos(2, 340f, -100f, 5f, 0f);
		speed_type = 2;
	}

	/// <summary>
	/// Ease-in exit to the left; slot 1 leaves first, then slot 0, then slot 2.
	/// </summary>
	public void move_center_to_left()
	{
		set_pos(0, 0f, -100f, 0f);
		set_pos(1, -340f, -100f, 0f);
		set_pos(2, 340f, -100f, 0f);
		set_auto_pos(0, -1200f, -100f, 5f, 2f);
		set_auto_pos(1, -1540f, -100f, 5f, 0f);
		set_auto_pos(2, -860f, -100f, 5f, 4f);
		speed_type = 1;
	}

	/// <summary>
	/// Ease-in exit to the right; slot 2 leaves first, then slot 0, then slot 1.
	/// </summary>
	public void move_center_to_right()
	{
		set_pos(0, 0f, -100f, 0f);
		set_pos(1, -340f, -100f, 0f);
		set_pos(2, 340f, -100f, 0f);
		set_auto_pos(0, 1200f, -100f, 5f, 2f);
		set_auto_pos(1, 860f, -100f, 5f, 4f);
		set_auto_pos(2, 1540f, -100f, 5f, 0f);
		speed_type = 1;
	}

	public void hit_off(int tank_index)
	{
		// Disables the slot's BoxCollider if it has one; indices past the count are ignored.
		if (!(m_tank_num <= tank_index))
		{
			BoxCollider component = m_tank[tank_index].GetComponent<BoxCollider>();
			if (component != null)
			{
				((Collider)component).enabled = false;
			}
		}
	}
}
