public class BattleCamera
{
	/// <summary>
	/// Priority of the special camera (cam_sys.sp_cam.prio).
	/// </summary>
	public enum Priority
	{
		Normal1 = 1,
		Player3 = 2
	}
}
