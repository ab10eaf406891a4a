/*
 * Holds one camera framing: target point, rotation, vertical field of view, depth level, distance
 * and clip planes. It can be copied or built from a preset, and CalcCameraPos turns it into a
 * camera position through mm4.cam_calc_position.
 */
using UnityEngine;

public class CameraSetting : mm4
{
	public Vector3 TargetPos;

	public Vector3 Rotate;

	public float FovY;

	public float DepthLevel;

	public float TargetDistance;

	public float NEAR_CLIP;

	public float FAR_CLIP;

	public CameraSetting(Vector3 pos, Vector3 rot, float fov_y, float depth_level, float target_dist, float near_clip = 0f, float far_clip = 0f)
	{
		TargetPos = pos;
		Rotate = rot;
		FovY = fov_y;
		DepthLevel = depth_level;
		TargetDistance = target_dist;
		NEAR_CLIP = near_clip;
		FAR_CLIP = far_clip;
	}

	public CameraSetting()
	{
	}

	public CameraSetting(CameraSetting cs)
	{
		set(cs);
	}

	public void set(CameraSetting cs)
	{
		TargetPos = cs.TargetPos;
		Rotate = cs.Rotate;
		FovY = cs.FovY;
		DepthLevel = cs.DepthLevel;
		TargetDistance = cs.TargetDistance;
		NEAR_CLIP = cs.NEAR_CLIP;
		FAR_CLIP = cs.FAR_CLIP;
	}

	/// <summary>
	/// Returns a new preset object and leaves this one unchanged. FovY is 10 degrees converted with
	/// UT.DEG_RAD, and both clip planes are 0.
	/// </summary>
	public CameraSetting Default()
	{
		CameraSetting cameraSetting = new CameraSetting();
		cameraSetting.TargetPos = Vector3.zero;
		cameraSetting.Rotate = new Vector3(0f, 0f, 1f);
		cameraSetting.FovY = UT.DEG_RAD(10f);
		cameraSetting.DepthLevel = 0.5f;
		cameraSetting.TargetDistance = 10f;
		cameraSetting.NEAR_CLIP = 0f;
		cameraSetting.FAR_CLIP = 0f;
		return cameraSetting;
	}

	public Vector3 CalcCameraPos()
	{
		// When TargetDistance is exactly 12345, Rotate is returned directly as the camera position
		// and no calculation is done.
		if (TargetDistance == 12345f)
		{
			return Rotate;
		}
		return mm4.cam_calc_position(TargetPos, Rotate, TargetDistance);
	}
}
