/// <summary>
/// Seven public values run from IE_00 at 0 to IE_BACK at 6.
/// </summary>
public enum IE
{
	IE_00,
	IE_SYUTUGEN,
	IE_KAKUDAI,
	IE_HANERU,
	IE_RAKKA,
	IE_AHO_MID,
	IE_BACK
}
