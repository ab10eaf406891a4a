/// <summary>
/// Bits of the special camera's flag (cam_sys.sp_cam.flag); USER is bit 1, the bit tested
/// together with a priority of 2 or more.
/// </summary>
public static class SP_CAM_WORK_FLAG
{
	public const uint USER = 1u;
}
