/// <summary>
/// 町で使う道具のアイテム番号
/// </summary>
public enum eTOWN_SERIAL
{
	ITEM_METAL = 7,	//金属探知機
}
