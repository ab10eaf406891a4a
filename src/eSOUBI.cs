/// <summary>
/// 戦車の装備位置 (_STANK.soubi)
/// </summary>
public enum eSOUBI
{
	SYASI = DATA.TANK_SYASI_I,
	CUNIT = DATA.TANK_CUNIT_I,
	ENGINE = DATA.TANK_ENGINE_I,
}
