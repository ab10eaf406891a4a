/// <summary>
/// Internal values run from CS_NONE at 0 to CS_CHARA at 10, and CS_MAX comes next at 11.
/// </summary>
internal enum ITEM_CATEGO_STRUCT_TYPE
{
	CS_NONE,
	CS_SM_BUKI,
	CS_SM_BOUGU,
	CS_SM_DOUGU,
	CS_ST_HEIKI,
	CS_ST_ENGINE,
	CS_ST_CUNIT,
	CS_ST_SYASI,
	CS_ST_DOUGU,
	CS_INTERIOR,
	CS_CHARA,
	CS_MAX
}
