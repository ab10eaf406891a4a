/// <summary>
/// 道具の使用条件 (_SM_DOUGU.jyoken)
/// </summary>
public enum _ITEM_JYOKEN
{
	ALL = 0,		//どこでも
	BATTLE = 1,		//戦闘
	MAP = 2,		//マップ
	MAP_BATTLE = 3,	//マップ・戦闘
	GARAGE_MAP = 4,	//ガレージ・マップ
}
