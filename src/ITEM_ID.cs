/// <summary>
/// 所持数を見る道具のアイテム番号
/// </summary>
public enum ITEM_ID
{
	METAMITE = 14,	//メタマイト
}
