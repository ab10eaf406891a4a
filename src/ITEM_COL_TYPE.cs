/// <summary>
/// Twelve internal values run from ICT_BLACK at 0 to ICT_RANDOM4 at 11, so a default value is
/// ICT_BLACK.
/// </summary>
internal enum ITEM_COL_TYPE
{
	ICT_BLACK,
	ICT_DEFA,
	ICT_RED,
	ICT_BLUE,
	ICT_DESERT,
	ICT_PINK,
	ICT_PLATINUM,
	ICT_GOLD,
	ICT_RANDOM1,
	ICT_RANDOM2,
	ICT_RANDOM3,
	ICT_RANDOM4
}
