/// <summary>
/// 道具の使用条件 (_SM_DOUGU.jyoken)
/// </summary>
public enum _ITEM_JYOKEN
{
	NONE = 0,		//使用不可
	MAP = 1,		//マップ
	BATTLE = 2,		//戦闘
	MAP_BATTLE = 3,	//マップ・戦闘
	GARAGE_MAP = 4,	//ガレージ・マップ
	ALL = 5,		//どこでも
}
