/// <summary>
/// 出撃に要るクルマのパーツ
/// </summary>
public class HardParts
{
	/// <summary>
	/// 装備位置 (_STANK.soubi)
	/// </summary>
	public enum HARD_PARTS_NO
	{
		UNIT = DATA.TANK_SYASI_I,		//車体
		SUPPORT1 = DATA.TANK_CUNIT_I,	//Cユニット
		SUPPORT2 = DATA.TANK_CUNIT2_I,	//Cユニット2
		MAIN_WEAPON = DATA.TANK_ANA_I,	//穴1
		SUB_WEAPON = DATA.TANK_ANA_I + 1,	//穴2
	}
}
