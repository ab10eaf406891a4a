/// <summary>
/// Effect numbers (SBTLANIME.tm) of the battle animations that play their own sound.
/// </summary>
public static class BanimMmSE
{
	/// <summary>
	/// The ids run in one unbroken sequence from 1000 to 1016, and a new entry takes the next free
	/// number so that no two share a value.
	/// </summary>
	public const ushort CUTIN_BIKE_HORN = 1000;
	public const ushort CUTIN_CAR_WIPER_L = 1001;
	public const ushort CUTIN_CAR_WIPER_R = 1002;
	public const ushort CUTIN_CAR_HAND_WIPER = 1003;
	public const ushort CUTIN_BIKE_HORN_MONS = 1004;
	public const ushort NOISE_B_024 = 1005;
	public const ushort NOISE_B_025 = 1006;
	public const ushort NOISE_B_026 = 1007;
	public const ushort NOISE_B_027 = 1008;
	/// <summary>
	/// BANIM_BMH_06 comes right after BANIM_BMH_02 at 1011, so the values follow list order and not
	/// the digits in the names.
	/// </summary>
	public const ushort BANIM_BMH_01 = 1009;
	public const ushort BANIM_BMH_02 = 1010;
	public const ushort BANIM_BMH_06 = 1011;
	public const ushort BANIM_BASI_7 = 1012;
	public const ushort BANIM_BCUT_AKA = 1013;
	public const ushort NOISE_AMI_G = 1014;
	public const ushort NOISE_AMI_R = 1015;
	public const ushort NOISE_AMI_M = 1016;
}
