/// <summary>
/// Battle camera presets: the number is the index into BattleScene's camera table and
/// cam_option. 10 to 14 are the reworked presets that btlcam_to_kai swaps 3, 8, 6, 5 and 1 for.
/// </summary>
public enum BCAM
{
	BCAM_DEFAULT_1 = 1,
	BCAM_DEFAULT_2,
	BCAM_DEFAULT_3,
	BCAM_DEFAULT_4,
	BCAM_DEFAULT_5,
	BCAM_DEFAULT_6,
	BCAM_DEFAULT_7,
	BCAM_DEFAULT_8,
	BCAM_DEFAULT_9,
	BCAM_DEFAULT_10,
	BCAM_DEFAULT_11,
	BCAM_DEFAULT_12,
	BCAM_DEFAULT_13,
	BCAM_DEFAULT_14
}
