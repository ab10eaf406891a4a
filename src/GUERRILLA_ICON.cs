/// <summary>
/// Twelve public values run from KARI at 0 to RAREMETAL_UP at 11, and MAX comes next at 12.
/// </summary>
public enum GUERRILLA_ICON
{
	KARI,
	EXP_UP,
	GOLD_UP,
	ATK_UP,
	SKILL_UP,
	FEVER_ALL,
	FEVER_UP,
	JUKUREN_UP,
	FUEL_DOWN,
	DAISEIKOU_UP,
	COST_HALF,
	RAREMETAL_UP,
	MAX
}
