/*
 * Names the anatype numbers 0 to 4, with 0 for no hole.
 */
namespace valnetor {
	/// <summary>
	/// 穴の種類 (ST_KAIZOU_DATA.anatype)
	/// </summary>
	public enum ST_ANA_TYPE {
		ST_ANA_NONE = 0,	//穴無し
		ST_ANA_TAIHO = 1,	//大砲穴
		ST_ANA_KIJYU = 2,	//機銃穴
		ST_ANA_SE = 3,		//SE穴
		ST_KOTEI = 4,		//固定武器
	}
}
