/// <summary>
/// 道具の効果 (_SM_ITEM_KOUKA.kouka)
/// </summary>
public enum _ITEM_KOUKA
{
	/// <summary>
	/// Each member has an explicit number, so a stored kouka value maps to the same member even if
	/// members are reordered.
	/// </summary>
	NOP = 0,			//効果無し
	SP_KAIHUKU = 1,		//SP回復
	BARRIER = 2,		//バリア
	BANNO = 3,			//万能
	TICKET = 4,			//チケット
	EXP_UP_TICKET = 5,	//経験値アップチケット
	ATK_UP_TICKET = 6,	//攻撃力アップチケット
	SKILL_UP_TICKET = 7,	//スキルアップチケット
	KAISIN_UP = 8,		//会心アップ
	KOUGEKI_UP = 9,		//攻撃アップ
	TOKUGI_UP = 10,		//特技アップ
	EXP_GOLD_UP = 11,	//経験値・ゴールドアップ
}
