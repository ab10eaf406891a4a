/// <summary>
/// 道具の種類 (アイテム番号)
/// </summary>
public static class GDEItemKind
{
	public const int METAL_RARE = 13;	//レアメタル
}
