/*
 * Holders for battle camera parameters. Each set method copies field values into an existing
 * instance, and every copied field is a value type, so the two objects share no data afterwards.
 * BT_CAM_TBL pairs one CameraSettingData with one CamOptionParam, both created by field
 * initializers.
 */
using System;
using UnityEngine;

public class CameraSettingData
{
	public CameraSettingData()
	{
	}

	/// <summary>
	/// NEAR_CLIP and FAR_CLIP default to 0 when they are left out.
	/// </summary>
	public CameraSettingData(Vector3 TargetPos_set, Vector3 Rotate_set, float FovY_set, float DepthLevel_set, float TargetDistance_set, float NEAR_CLIP_set = 0f, float FAR_CLIP_set = 0f)
	{
		this.TargetPos = TargetPos_set;
		this.Rotate = Rotate_set;
		this.FovY = FovY_set;
		this.DepthLevel = DepthLevel_set;
		this.TargetDistance = TargetDistance_set;
		this.NEAR_CLIP = NEAR_CLIP_set;
		this.FAR_CLIP = FAR_CLIP_set;
	}

	public void set(CameraSettingData set)
	{
		this.TargetPos = set.TargetPos;
		this.Rotate = set.Rotate;
		this.FovY = set.FovY;
		this.DepthLevel = set.DepthLevel;
		this.TargetDistance = set.TargetDistance;
		this.NEAR_CLIP = set.NEAR_CLIP;
		this.FAR_CLIP = set.FAR_CLIP;
	}

	public Vector3 TargetPos;

	public Vector3 Rotate;

	public float FovY;

	public float DepthLevel;

	public float TargetDistance;

	public float NEAR_CLIP;

	public float FAR_CLIP;
}

public class CamOptionParam
{
	public CamOptionParam()
	{
	}

	public CamOptionParam(BT_CAM_TYPE set_Type, float set_Area, float set_AreaStartScl, float set_Height, float set_TagertUp, float set_Speed, bool set_CamWait, bool set_FovMV, bool set_Center, bool set_VsForce, int set_mons_only)
	{
		this.Type = set_Type;
		this.Area = set_Area;
		this.AreaStartScl = set_AreaStartScl;
		this.Height = set_Height;
		this.TagertUp = set_TagertUp;
		this.Speed = set_Speed;
		this.CamWait = set_CamWait;
		this.FovMV = set_FovMV;
		this.Center = set_Center;
		this.VsForce = set_VsForce;
		this.mons_only = set_mons_only;
	}

	public void set(CamOptionParam set)
	{
		this.Type = set.Type;
		this.Area = set.Area;
		this.AreaStartScl = set.AreaStartScl;
		this.Height = set.Height;
		this.TagertUp = set.TagertUp;
		this.Speed = set.Speed;
		this.CamWait = set.CamWait;
		this.FovMV = set.FovMV;
		this.Center = set.Center;
		this.VsForce = set.VsForce;
		this.mons_only = set.mons_only;
	}

	public BT_CAM_TYPE Type;

	public float Area;

	public float AreaStartScl;

	public float Height;

	public float TagertUp;

	public float Speed;

	public bool CamWait;

	public bool FovMV;

	public bool Center;

	public bool VsForce;

	public int mons_only;
}

public class BT_CAM_SETTING
{
	/// <summary>
	/// The cam array has a single slot, filled here so that set can copy into it without null
	/// checks.
	/// </summary>
	public BT_CAM_SETTING()
	{
		for (int i = 0; i < this.cam.Length; i++)
		{
			this.cam[i] = new CameraSettingData();
		}
	}

	/// <summary>
	/// Copies into this object's existing CameraSettingData elements instead of taking over those
	/// of set, so later edits to one object do not reach the other; set.cam must be at least as
	/// long as this.cam.
	/// </summary>
	public void set(BT_CAM_SETTING set)
	{
		this.type = set.type;
		this.prio = set.prio;
		this.flag = set.flag;
		this.user_id = set.user_id;
		for (int i = 0; i < this.cam.Length; i++)
		{
			this.cam[i].set(set.cam[i]);
		}
	}

	public BT_CAM_PROG type;

	public int prio;

	public uint flag;

	public int user_id;

	public CameraSettingData[] cam = new CameraSettingData[1];
}

public class BT_CAM_TBL
{
	public BT_CAM_TBL()
	{
	}

	public CameraSettingData cam = new CameraSettingData();

	public CamOptionParam opt = new CamOptionParam();
}
