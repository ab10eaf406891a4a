/// <summary>
/// 車体の種類 (_ST_KIHON_SYASI.type)
/// </summary>
public enum ST_SYASI_TYPE
{
	ST_CAR_TYPE = 0,	//クルマ
	ST_TANK_TYPE = 1,	//戦車
	ST_BIKE_TYPE = 2,	//バイク
}
