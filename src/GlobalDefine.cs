/// <summary>
/// Ids shared by several screens.
/// </summary>
public class GlobalDefine
{
	/// <summary>
	/// Button ids (InputManager.GetTouchBtnId) of the friend request screens; the same buttons
	/// carry these ids in the friend check and rental screens.
	/// </summary>
	public class LABEL_ID
	{
		public const int TANK_CHG_L				= (int)BTN_ID.KURUMA01;	// 車 左
		public const int TANK_CHG_R				= (int)BTN_ID.KURUMA02;	// 車 右
		public const int ALLI_INFO				= 240;	// パーツ情報
		public const int INFO_KAISETU			= 320;	// 解説
		public const int INFO_CLOSE				= 321;	// パーツ情報閉じる
		public const int RENTAL_CHECK_CONSENT	= 156;
		public const int RENTAL_CHECK_CANCEL	= 193;
		public const int CHARA_CHG_L			= 485;	// キャラ 左
		public const int CHARA_CHG_R			= 486;	// キャラ 右
		public const int CHARA_CHG_C			= 487;	// キャラ 戻る
		public const int RELATION_NO			= 494;	// ダイアログ いいえ
		public const int RELATION_YES			= 495;	// ダイアログ はい
		public const int TANK_CHG_C				= 496;	// キャラ詳細
	}
}
