/// <summary>
/// Touch ids of the gacha select screens (banners, draw buttons, count window).
/// </summary>
public static class ButtonObject
{
	/// <summary>
	/// The first three reuse BTN_ID values, so they match the shared touch ids; the gacha ids are
	/// fixed numbers starting at 700.
	/// </summary>
	public const int NONE					= (int)BTN_ID.NONE;
	public const int LR_ARROW_L				= (int)BTN_ID.KURUMA01;
	public const int LR_ARROW_R				= (int)BTN_ID.KURUMA02;
	/// <summary>
	/// The gacha ids form one block from 700 to 710: the two draw buttons, then the gold images,
	/// the plain images and the count window buttons, each left to right.
	/// </summary>
	public const int GACHA_COIN_DRAW		= 700;
	public const int GACHA_PLATINA_DRAW		= 701;
	public const int GACHA_GOLD_IMAGE_LEFT	= 702;
	public const int GACHA_GOLD_IMAGE_CENTER	= 703;
	public const int GACHA_GOLD_IMAGE_RIGHT	= 704;
	public const int GACHA_IMAGE_LEFT		= 705;
	public const int GACHA_IMAGE_CENTER		= 706;
	public const int GACHA_IMAGE_RIGHT		= 707;
	public const int GACHA_COUNT_LEFT		= 708;
	public const int GACHA_COUNT_RIGHT		= 709;
	public const int GACHA_COUNT_CLOSE		= 710;
}
