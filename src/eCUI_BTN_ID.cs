/// <summary>
/// Touch ids of the warehouse screens: the list tabs (47 to 50, 51 turns the tab page), the item
/// buttons and the number window's OK / NO.
/// </summary>
public enum eCUI_BTN_ID
{
	SCROLL_TAP1	= 47,
	SCROLL_TAP2,
	SCROLL_TAP3,
	SCROLL_TAP4,
	SCROLL_TAP5,
	ITEM_NO		= (int)BTN_ID.SHOP20,
	ITEM_OK		= (int)BTN_ID.SHOP19,
	ITEM_SELL	= 700,
	ITEM_USE,
}
