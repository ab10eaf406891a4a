/// <summary>
/// Touch ids of the shop screens (item shop, fuel, the shop menu buttons); the item rows keep their
/// BTN_ID numbers and the menu buttons are list rows 1000 + slot.
/// </summary>
public enum EBTN
{
	GW_SI_ITEM_1	= (int)BTN_ID.SHOP01,
	GW_SI_ITEM_2	= (int)BTN_ID.SHOP02,
	GW_SI_ITEM_3	= (int)BTN_ID.SHOP03,
	GW_SI_ITEM_4	= (int)BTN_ID.SHOP04,
	GW_SI_ITEM_5	= (int)BTN_ID.SHOP05,
	GW_SI_PLUS		= (int)BTN_ID.SHOP06,
	SHOP_FUEL_YES	= (int)BTN_ID.SHOP07,
	SW_I_OK			= (int)BTN_ID.SHOP19,
	SW_I_CANCEL		= (int)BTN_ID.SHOP20,
	MW_0_0			= (int)BTN_ID.GENE03,		// ダイアログ はい
	SHOP_MENU_1		= 1000,
}
