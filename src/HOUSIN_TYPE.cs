/// <summary>
/// Nineteen internal values run from HT_NOP at 0 to HT_SE_S at 18, so a default value is HT_NOP.
/// </summary>
internal enum HOUSIN_TYPE
{
	HT_NOP,
	HT_TAIHO_A,
	HT_TAIHO_B,
	HT_TAIHO_C,
	HT_TAIHO_D,
	HT_TAIHO_E,
	HT_KIJYU_A,
	HT_KIJYU_B,
	HT_KIJYU_C,
	HT_KIJYU_D,
	HT_SE1,
	HT_SE2,
	HT_SE3,
	HT_SE4,
	HT_SE5,
	HT_SE6,
	HT_SE_A,
	HT_SE_B,
	HT_SE_S
}
