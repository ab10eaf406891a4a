/// <summary>
/// Twenty values are stored as ushort, so each takes two bytes; CLASS_UP is 0 and GYM_UP is 19.
/// </summary>
public enum HUNT_TYPE : ushort
{
	CLASS_UP,
	MAP_CLEAR,
	UPGRADE,
	LIMIT_BREAK,
	SKILL_UP,
	SKILL_LEARN,
	WANTED,
	MONSTER_ANY,
	MONSTER_SPECIFYED,
	ARCHIVE,
	SKILL_USE,
	CARD_USE,
	CARD_COMPUND,
	PAINT,
	FACILITY_FUEL,
	FACILITY_BOX,
	FACILITY_PARKING,
	FACILITY_REPAIR,
	LOVE_UP,
	GYM_UP
}
