/// <summary>
/// Bits of a special battle effect's flag that steer the camera.
/// </summary>
public static class SP_BATTLE_EFF_WORK_FLAG
{
	public const uint SP_CUT_ATK = 1u;
	public const uint SP_CUT_TW_OUT = 2u;
	public const uint NO_CLOSEUP = 4u;
}
