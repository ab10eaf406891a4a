/// <summary>
/// クルマ登録画面のボタンID (InputManager.GetTouchBtnId)
/// </summary>
public enum CIT_ID
{
	CIT_FUKURO256 = 1,	//シャシー選択
	CIT_OIDE256,		//自動装備
	CIT_KOUSEI69,
	CIT_MERU52,
	CIT_MERU240,
	CIT_MERU321,
	CIT_OIDE320,
}
