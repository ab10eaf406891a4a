/// <summary>
/// ゲームデータの定数
/// </summary>
public class GDC
{
	/// <summary>
	/// 戦車の装備位置 (_STANK.soubi)
	/// </summary>
	public static class EQUIPS
	{
		public const int _HEAD = DATA.TANK_SYASI_I;	//車体
	}
}
