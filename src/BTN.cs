/// <summary>
/// The kinds of CUiMessageWindow (its set_type): each picks a row of m_FRONT_PARTS_TBL and
/// m_BUTTON_TBL.
/// </summary>
public enum BTN
{
	OK_CANCEL		= 0,
	OK				= 1,
	CLOSE			= 2,
	LIST			= 3,
	TIME			= 4,
	SCROLL			= 5,
	FRIEND_SEARCH	= 6,
	INPUT			= 7,
	ENTRY			= 8,
	TITLE_CODE		= 9,
	CUNIT_CUSTOM	= 11,
	RARE_METAL		= 12,
	PRIVACY			= 13,
}
