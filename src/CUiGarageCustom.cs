/*
 * Runs the garage customization screen as a mode machine. initialize creates the menu submenu and
 * enters MENU, and update, called once per frame, forwards to the handler for the current mode.
 * Picking a menu entry releases the menu and creates the matching submenu. When that submenu
 * reports is_end, it is released and a new menu is built, so each switch leaves one submenu object
 * alive. Pressing return on the menu sets RELEASE, which is_end reports to the owner; release then
 * disposes of whatever submenu is still held.
 */
using UnityEngine;

public class CUiGarageCustom
{
	// ---------------------------------------------------------
	// 内部定数
	private enum eMODE
	{
		/// <summary>
		/// m_mode holds these values cast to int. RELEASE has no handler in update, so once it is
		/// set, update does nothing more.
		/// </summary>
		MENU = 0,
		PAINT,
		NAME,
		WEAPON,
		CLOSE,
		DOUBLE_EN,
		DOUBLE_CU,
		LIMIT,
		RARE_METAL,

		RELEASE,
	}

	// ---------------------------------------------------------
	// メンバ変数
	private CUiGarageCustomMenu	m_custom_menu;
	/// <summary>
	/// Outside a transition frame, at most one of these submenu fields is non-null. The field for
	/// the current m_mode is the one that is set.
	/// </summary>
	private CUiGarageCustomPaint m_custom_paint;
	private CUiGarageCustomName m_custom_name;
	private CUiGarageCustomWeapon m_custom_weapon;
	private CUiGarageCustomClose m_custom_close;
	private CUiGarageCustomDoubleEn m_custom_double_en;
	private CUiGarageCustomDoubleCu m_custom_double_cu;
	private CUiGarageCustomLimit m_custom_limit;
	private CUiGarageCustomRareMetal m_custom_rare_metal;

	/// <summary>
	/// Holds an eMODE value as an int. It is compared against casted enum constants in update and
	/// is_end.
	/// </summary>
	private int m_mode;

	// ---------------------------------------------------------
	// public メソッド
	public CUiGarageCustom()
	{
	}

	/// <summary>
	/// This must run before the first update, because update_menu dereferences m_custom_menu
	/// without a null check.
	/// </summary>
	public void initialize()
	{
		m_custom_menu = new CUiGarageCustomMenu();
		m_custom_menu.initialize();

		m_mode = (int)eMODE.MENU;
	}

	/// <summary>
	/// Each non-null submenu is released and its field is nulled. A second call therefore does
	/// nothing.
	/// </summary>
	public void release()
	{
		if (m_custom_menu != null){
			m_custom_menu.release();
			m_custom_menu = null;
		}

		if (m_custom_paint != null){
			m_custom_paint.release();
			m_custom_paint = null;
		}

		if (m_custom_name != null){
			m_custom_name.release();
			m_custom_name = null;
		}

		if (m_custom_weapon != null){
			m_custom_weapon.release();
			m_custom_weapon = null;
		}

		if (m_custom_close != null){
			m_custom_close.release();
			m_custom_close = null;
		}

		if (m_custom_double_en != null){
			m_custom_double_en.release();
			m_custom_double_en = null;
		}

		if (m_custom_double_cu != null) {
			m_custom_double_cu.release();
			m_custom_double_cu = null;
		}

		if (m_custom_limit != null) {
			m_custom_limit.release();
			m_custom_limit = null;
		}

		if (m_custom_rare_metal != null) {
			m_custom_rare_metal.release();
			m_custom_rare_metal = null;
		}

	}

	public void update()
	{
		// Only the current mode's submenu is stepped each frame. RELEASE and any unknown value
		// fall through with no call.
		switch (m_mode)
		{
		case (int)eMODE.MENU:
			update_menu();
			break;

		case (int)eMODE.PAINT:
			update_paint();
			break;

		case (int)eMODE.NAME:
			update_name();
			break;

		case (int)eMODE.WEAPON:
			update_weapon();
			break;

		case (int)eMODE.CLOSE:
			update_close();
			break;

		case (int)eMODE.DOUBLE_EN:
			update_double_en();
			break;

		case (int)eMODE.DOUBLE_CU:
			update_double_cu();
			break;

		case (int)eMODE.LIMIT:
			update_limit();
			break;

		case (int)eMODE.RARE_METAL:
			update_rare_metal();
			break;
		}
	}

	// ---------------------------------------------------------
	// private メソッド
	private void update_menu()
	{
		// The menu cursor maps to submodes in enum order: 0 paint, 1 name, 2 weapon, 3 close, 4
		// double_en, 5 double_cu, 6 limit, 7 rare_metal. A finished menu with any other cursor
		// value stays alive and falls through to the return check.
		m_custom_menu.update();

		if (m_custom_menu.is_end()) {
			// Each branch releases the menu before creating the next submenu. Its return skips the
			// return-button check for that frame.
			int cursor = m_custom_menu.get_cursor();
			if (cursor == 0){
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_paint = new CUiGarageCustomPaint();
				m_custom_paint.initialize();

				m_mode = (int)eMODE.PAINT;
				return;
			}

			if (cursor == 1){
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_name = new CUiGarageCustomName();
				m_custom_name.initialize();

				m_mode = (int)eMODE.NAME;
				return;
			}

			if (cursor == 2){
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_weapon = new CUiGarageCustomWeapon();
				m_custom_weapon.initialize();

				m_mode = (int)eMODE.WEAPON;
				// Only the weapon entry sets this flag.
				Menu.m_tutorial_break = true;
				return;
			}

			if (cursor == 3){
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_close = new CUiGarageCustomClose();
				m_custom_close.initialize();

				m_mode = (int)eMODE.CLOSE;
				return;
			}

			if (cursor == 4){
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_double_en = new CUiGarageCustomDoubleEn();
				m_custom_double_en.initialize();

				m_mode = (int)eMODE.DOUBLE_EN;
				return;
			}

			if (cursor == 5)
			{
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_double_cu = new CUiGarageCustomDoubleCu();
				m_custom_double_cu.initialize();

				m_mode = (int)eMODE.DOUBLE_CU;
				return;
			}

			if (cursor == 6)
			{
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_limit = new CUiGarageCustomLimit();
				m_custom_limit.initialize();

				m_mode = (int)eMODE.LIMIT;
				return;
			}

			if (cursor == 7)
			{
				m_custom_menu.release();
				m_custom_menu = null;

				m_custom_rare_metal = new CUiGarageCustomRareMetal();
				m_custom_rare_metal.initialize();

				m_mode = (int)eMODE.RARE_METAL;
				return;
			}
		}

		// This is reached only when no submenu was started this frame. Only the mode changes here;
		// the menu object is left for release to dispose of.
		if (CUiGarage.is_press_return()) {
			// 終了
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	private void update_paint()
	{
		// Every submode handler follows this pattern: it steps the submenu, and when the submenu
		// ends, it releases the submenu and builds a fresh CUiGarageCustomMenu before going back
		// to MENU.
		m_custom_paint.update();

		if (m_custom_paint.is_end()) {
			m_custom_paint.release();
			m_custom_paint = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_name()
	{
		m_custom_name.update();

		if (m_custom_name.is_end()) {
			m_custom_name.release();
			m_custom_name = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_weapon()
	{
		m_custom_weapon.update();

		if (m_custom_weapon.is_end()) {
			m_custom_weapon.release();
			m_custom_weapon = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_close()
	{
		m_custom_close.update();

		if (m_custom_close.is_end()) {
			m_custom_close.release();
			m_custom_close = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_double_en()
	{
		m_custom_double_en.update();

		if (m_custom_double_en.is_end()) {
			m_custom_double_en.release();
			m_custom_double_en = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_double_cu()
	{
		m_custom_double_cu.update();

		if (m_custom_double_cu.is_end()) {
			m_custom_double_cu.release();
			m_custom_double_cu = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_limit()
	{
		m_custom_limit.update();

		if (m_custom_limit.is_end()) {
			m_custom_limit.release();
			m_custom_limit = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	private void update_rare_metal()
	{
		m_custom_rare_metal.update();

		if (m_custom_rare_metal.is_end()) {
			m_custom_rare_metal.release();
			m_custom_rare_metal = null;

			m_custom_menu = new CUiGarageCustomMenu();
			m_custom_menu.initialize();

			m_mode = (int)eMODE.MENU;
			return;
		}
	}

	// ---------------------------------------------------------
	// public メソッド
	public bool is_end()
	{
		// This becomes true only after return was pressed on the menu.
		if (m_mode == (int)eMODE.RELEASE) {
			return true;
		}

		return false;
	}
}
