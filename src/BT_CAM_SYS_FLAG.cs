/// <summary>
/// Bits of BT_CAM_SYS.flag, rebuilt on every camera update from where the actors are on screen.
/// </summary>
public static class BT_CAM_SYS_FLAG
{
	public const uint SCREEN_IN = 1u;
	public const uint LEFT_CLIP0 = 2u;
	public const uint TOP_CLIP0 = 4u;
	public const uint RIGHT_CLIP0 = 8u;
	public const uint BOTTOM_CLIP0 = 16u;
	public const uint LEFT_CLIP = 32u;
	public const uint TOP_CLIP = 64u;
	public const uint RIGHT_CLIP = 128u;
	public const uint BOTTOM_CLIP = 256u;
}
