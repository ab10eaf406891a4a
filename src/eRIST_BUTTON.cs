/// <summary>
/// Touch ids of the wanted list screens.
/// </summary>
public enum eRIST_BUTTON
{
	RETURN		= (int)BTN_ID.ALL01,			// 戻る
	INFO		= (int)BTN_ID.KURUMA28,		// 解説切り替え
	SLIDE_BTN	= (int)BTN_ID.WANTED03,
	TAB_LEFT	= (int)BTN_ID.WANTED04,
	TAB_RIGHT	= (int)BTN_ID.WANTED05,
}
