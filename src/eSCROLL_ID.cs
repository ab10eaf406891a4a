/// <summary>
/// The kinds of list CUiScroll builds (CUiScroll.initialize / initialize_qest pick the builder by it).
/// </summary>
public enum eSCROLL_ID
{
	SCROLL_PARTS,
	SCROLL_PARTS_MENU01,		// パーツ図鑑
	SCROLL_CHARA,
	SCROLL_CHARA_MENU01,		// キャラ図鑑
	SCROLL_MON_ZUKAN,
	SCROLL_SOKO_ITEM,
	SCROLL_SOKO_KIRIFUDA,
	SCROLL_TANK_INFO,
	SCROLL_TANK_INFO_MENU02,	// 改造
	SCROLL_FRIEND_KE,
	SCROLL_FRIEND_SHINSEI,
	SCROLL_QUEST_STORY,
	SCROLL_QUEST_MSTRY,			// 探索
	SCROLL_QUEST_GEO,			// ゲリラ
	SCROLL_QUEST_KIKEN,			// 危険
}
