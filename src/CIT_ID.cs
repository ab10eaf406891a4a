/// <summary>
/// クルマ登録画面のボタンID (InputManager.GetTouchBtnId)
/// </summary>
public enum CIT_ID
{
	CIT_FUKURO256 = 1,	//シャシー選択
	CIT_OIDE256,		//自動装備
	/// <summary>
	/// CIT_OIDE256 gets 2 implicitly; the entries from here on borrow BTN_ID values, so they follow
	/// that enum instead.
	/// </summary>
	CIT_KOUSEI69 = (int)BTN_ID.LIST17,
	CIT_MERU52 = (int)BTN_ID.LIST12,
	CIT_MERU240 = (int)BTN_ID.KURUMA03,
	CIT_MERU321 = (int)BTN_ID.KURUMA29,
	CIT_OIDE320 = (int)BTN_ID.KURUMA28,
}
