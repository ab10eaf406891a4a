/// <summary>
/// Item categories with fixed integer values 0 to 14; members 6 through 14 carry the Obsolete
/// attribute, so code referencing them gets warnings.
/// </summary>
internal enum ITEM_REA_TYPE
{
	IRT_COMON = 0,
	IRT_REA1 = 1,
	IRT_REA2 = 2,
	IRT_REA3 = 3,
	IRT_REA4 = 4,
	IRT_NOSAVE = 5,
	[System.Obsolete] IRT_REA6 = 6,
	[System.Obsolete] IRT_REA7 = 7,
	[System.Obsolete] IRT_RANDOM1 = 8,
	[System.Obsolete] IRT_RANDOM2 = 9,
	[System.Obsolete] IRT_RANDOM3 = 10,
	[System.Obsolete] IRT_RANDOM4 = 11,
	[System.Obsolete] IRT_RANDOM5 = 12,
	[System.Obsolete] IRT_EVENT = 13,
	[System.Obsolete] IRT_DOLL = 14,
}
