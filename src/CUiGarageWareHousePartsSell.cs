/*
 * Parts list of the warehouse screen in two modes: initialize_list is for browsing, and
 * initialize_sell is for choosing up to five parts to sell. It owns the child prefabs, and release
 * frees whichever ones exist. update dispatches on m_mode as a small state machine. In SELL, a
 * confirm opens DIALOG_01 when a rare part is picked, then DIALOG_02, then WAIT_API while a
 * coroutine calls the sell API, and finally returns to SELL. The sort window can open from either
 * mode, and m_back_mode records which mode to return to. m_sell_list_array is the single record of
 * the picks, and set_slot keeps it in step with the slot panel and the list icons.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 倉庫画面（パーツ）のリスト部分：一覧（左に選択中のパーツ）と売却（最大５つ選んで売る）.
/// </summary>
public class CUiGarageWareHousePartsSell
{
	enum eMODE
	{
		LIST,			// 一覧
		SELL,			// 売却選択
		SORT,			// ソート
		DIALOG_01,		// レアチェック
		DIALOG_02,		// 売却確認
		DIALOG_03,		// 警告(選択不可)
		WAIT_API,		// API通信待ち
	}

	/// <summary>
	/// Touch ids compared with InputManager.GetTouchBtnId; the material slots take five ids in a
	/// row, from 172 to 176.
	/// </summary>
	private const int BTN_SORT = (int)BTN_ID.LIST12;	// ソート
	private const int BTN_PART_SELL = 65;			// 売却実行
	private const int BTN_PART_ALL_OFF = 117;		// リセット
	private const int BTN_MATERIAL_1 = 172;			// 素材1～5

	private CUiGarageWareHousePartsListL m_parts_l;		// 左・パーツ情報
	private CUiGarageWareHousePartsListR m_list_r;		// 一覧リスト
	private CUiGarageWareHousePartsSellR m_sell_r;		// 売却リスト
	private CUiGarageWareHousePartsSellD m_sell_d;		// 売値
	private CUiGarageSelectPartsList m_select_list;		// 売却スロット
	private CUiMessageWindow m_message_window;
	private CUiGarageSort m_sort;

	/// <summary>
	/// Serial ids picked for sale, -1 for an empty slot.
	/// </summary>
	private int[] m_sell_list_array = new int[5];
	/// <summary>
	/// The filled entries of m_sell_list_array at confirm time, which are sent to the sell API.
	/// </summary>
	private int[] m_sell_serial_id;
	/// <summary>
	/// Sum of GetUrine over m_sell_serial_id, shown in the confirm text.
	/// </summary>
	private int m_sell_total;
	private int m_item_set;				// 次に入れるスロット（-1 は満杯）
	private int m_mode;
	/// <summary>
	/// The mode to return to when the sort window closes.
	/// </summary>
	private int m_back_mode;

	public void initialize_list()
	{
		m_parts_l = new CUiGarageWareHousePartsListL();
		m_parts_l.initialize();
		m_list_r = new CUiGarageWareHousePartsListR();
		m_list_r.initialize();
		// m_sell_r stays null in list mode, and get_list and update_sort rely on that to tell the
		// two modes apart.
		m_mode = (int)eMODE.LIST;
	}

	public void initialize_sell()
	{
		m_parts_l = new CUiGarageWareHousePartsListL();
		m_parts_l.initialize();
		// All five slots start empty (-1), with the cursor on slot 0.
		for (int i = 0; i < m_sell_list_array.Length; i++)
		{
			m_sell_list_array[i] = -1;
		}
		m_sell_r = new CUiGarageWareHousePartsSellR();
		m_sell_r.initialize();
		m_sell_r.set_init_select_item(m_sell_list_array);
		m_sell_d = new CUiGarageWareHousePartsSellD();
		m_sell_d.initialize();
		m_select_list = new CUiGarageSelectPartsList();
		m_select_list.initialize(false, false);
		m_select_list.set_pos_cursor(0);
		m_item_set = 0;
		m_mode = (int)eMODE.SELL;
	}

	public void release()
	{
		// Each child is released only if it was created, so release works after either initialize
		// and while a dialog is open.
		if (m_parts_l != null)
		{
			m_parts_l.release();
			m_parts_l = null;
		}
		if (m_list_r != null)
		{
			m_list_r.release();
			m_list_r = null;
		}
		if (m_sell_r != null)
		{
			m_sell_r.release();
			m_sell_r = null;
		}
		if (m_sell_d != null)
		{
			m_sell_d.release();
			m_sell_d = null;
		}
		if (m_select_list != null)
		{
			m_select_list.release();
			m_select_list = null;
		}
		if (m_message_window != null)
		{
			m_message_window.release();
			m_message_window = null;
		}
		if (m_sort != null)
		{
			m_sort.release();
			m_sort = null;
		}
	}

	public void update()
	{
		// WAIT_API has no case here, so update does nothing until the coroutine sets SELL.
		switch (m_mode)
		{
			case (int)eMODE.LIST:		update_list();		break;
			case (int)eMODE.SELL:		update_sell();		break;
			case (int)eMODE.SORT:		update_sort();		break;
			case (int)eMODE.DIALOG_01:	update_rare_check();	break;
			case (int)eMODE.DIALOG_02:	update_sell_check();	break;
			// The warning dialog only needs to be closed; the selection is left as it was.
			case (int)eMODE.DIALOG_03:
				if (m_message_window.is_end())
				{
					m_message_window.release();
					m_message_window = null;
					m_mode = (int)eMODE.SELL;
				}
				break;
		}
	}

	private void update_list()
	{
		// 選択が変わった時だけ左を更新
		if (m_list_r.get_select_id() >= 0)
		{
			m_parts_l.set_parts_data(m_list_r.get_select_serial_id());
		}
		if (InputManager.GetTouchBtnId(false) == BTN_SORT && InputManager.IsRelease(true))
		{
			start_sort();
		}
	}

	private void update_sell()
	{
		// Choosing a row also shows that part on the left along with its sale price.
		if (m_sell_r.get_select_id() >= 0)
		{
			int serial_id = m_sell_r.get_select_serial_id();
			m_parts_l.set_parts_data(serial_id);
			m_sell_d.set_urine(serial_id);
		}

		// 行の決定（1000 + 行）
		if (1000 <= m_sell_r.get_scroll_press_button())
		{
			// The row is the press value minus 1000; for example, 1003 is row 3.
			int item_id = m_sell_r.get_select_serial_id(m_sell_r.get_scroll_press_button() - 1000);
			// The return here skips the button checks below for this frame.
			if (item_id == -1 || !is_enable_select(item_id))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				m_message_window = new CUiMessageWindow();
				m_message_window.initialize((int)BTN.CLOSE, 1, LAYER.DIALOG);
				m_message_window.set_text("この項目は選択できません。");
				m_mode = (int)eMODE.DIALOG_03;
				return;
			}
			// Picking a part that is already in a slot removes it; otherwise it fills the current
			// slot, and when all five are full (m_item_set is -1) the pick is refused.
			int slot = System.Array.IndexOf(m_sell_list_array, item_id);
			if (slot >= 0)
			{
				// 選択済みなら解除
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				set_slot(slot, -1);
			}
			else if (m_item_set >= 0)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				set_slot(m_item_set, -1);
				set_slot(m_item_set, item_id);
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
			}
			// The next slot is always the first empty one; for example, [12, -1, 40, -1, -1] gives
			// 1, and a full list gives -1.
			m_item_set = System.Array.IndexOf(m_sell_list_array, -1);
			update_select_state();
		}

		int ret = InputManager.GetTouchBtnId(false);
		switch (ret)
		{
			case 0:
				break;
			case BTN_PART_SELL:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// List touch stays off until the dialogs or the API call finish.
					m_sell_r.set_enable_touch(false);
					create_result();
				}
				break;
			case BTN_PART_ALL_OFF:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					clear_slots();
				}
				break;
			case BTN_SORT:
				if (InputManager.IsRelease(true))
				{
					start_sort();
				}
				break;
			case BTN_MATERIAL_1:
			case BTN_MATERIAL_1 + 1:
			case BTN_MATERIAL_1 + 2:
			case BTN_MATERIAL_1 + 3:
			case BTN_MATERIAL_1 + 4:
				if (InputManager.IsRelease(true))
				{
					// A filled slot can be chosen; the next pick overwrites it.
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// Maps ids 172 to 176 onto slots 0 to 4; for example, 174 picks slot 2.
					m_item_set = ret - BTN_MATERIAL_1;
					update_select_state();
				}
				break;
		}
	}

	private void start_sort()
	{
		SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
		// Disables whichever list is active and remembers the current mode so update_sort can
		// return to it.
		get_list().set_enable_touch(false);
		m_sort = new CUiGarageSort();
		m_sort.initialize(0, LAYER.USER_2);
		m_back_mode = m_mode;
		m_mode = (int)eMODE.SORT;
	}

	private void update_sort()
	{
		m_sort.update();
		if (m_sort.is_end())
		{
			if (m_sort.is_decided)
			{
				// A non-null m_list_r means list mode; otherwise the sell list is sorted.
				if (m_list_r != null)
				{
					m_list_r.sort_scroll_list(m_sort.get_sort_kind(), m_sort.get_sort_order());
				}
				else
				{
					m_sell_r.sort_scroll_list(m_sort.get_sort_kind(), m_sort.get_sort_order());
				}
			}
			m_sort.release();
			m_sort = null;
			// Touch is restored whether or not a sort was chosen.
			get_list().set_enable_touch(true);
			m_mode = m_back_mode;
		}
	}

	private CUiPrefab get_list()
	{
		// The cast gives both branches the shared CUiPrefab type.
		return (m_list_r != null) ? (CUiPrefab)m_list_r : m_sell_r;
	}

	private void set_slot(int slot, int serial_id)
	{
		if (serial_id == -1)
		{
			m_sell_r.set_select_item_icon(slot, -1);
		}
		else
		{
			m_sell_r.set_select_item_icon(slot, serial_id);
		}
		// The array, the list icon and the slot panel are all written together so they stay in
		// step.
		m_sell_list_array[slot] = serial_id;
		m_select_list.set_material_parts(slot, serial_id);
	}

	private void clear_slots()
	{
		for (int i = 0; i < m_sell_list_array.Length; i++)
		{
			set_slot(i, -1);
		}
		// After clearing, the cursor goes back to slot 0.
		m_item_set = 0;
		update_select_state();
	}

	private void update_select_state()
	{
		// All-off and sell are enabled only while at least one slot holds a part, and the cursor
		// is hidden when every slot is full.
		bool any = System.Array.Exists(m_sell_list_array, id => id != -1);
		m_sell_r.set_enable_all_off(any);
		m_sell_r.set_enable_sell(any);
		m_select_list.set_visible_cursor(m_item_set >= 0);
		if (m_item_set >= 0)
		{
			m_select_list.set_pos_cursor(m_item_set);
		}
	}

	/// <summary>
	/// Locked and equipped parts cannot be sold.
	/// </summary>
	private bool is_enable_select(int serial_id)
	{
		return !UserWork.GetParts(serial_id).HasPossessFlag2 && !UserWork.QueryPartsEqip(serial_id);
	}

	/// <summary>
	/// Totals the price; a part of rarity 1 or more asks first.
	/// </summary>
	private void create_result()
	{
		m_sell_total = 0;
		bool rare = false;
		// FindAll drops the empty slots; for example, [12, -1, 40, -1, -1] sends {12, 40}.
		m_sell_serial_id = System.Array.FindAll(m_sell_list_array, id => id != -1);
		m_message_window = new CUiMessageWindow();
		m_message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
		foreach (int serial in m_sell_serial_id)
		{
			GDCItemData gdci = new GDCItemData((int)UserWork.GetParts(serial).no);
			// Prices are added up part by part, and a single part with RareLevel 1 or more sends
			// the flow through the rare dialog first.
			m_sell_total += gdci.GetUrine();
			if (gdci.RareLevel >= 1)
			{
				rare = true;
			}
		}
		if (rare)
		{
			m_message_window.set_text("ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？");
			m_mode = (int)eMODE.DIALOG_01;
		}
		else
		{
			set_sell_text();
			m_mode = (int)eMODE.DIALOG_02;
		}
	}

	private void set_sell_text()
	{
		m_message_window.set_text(string.Format("選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？", m_sell_total));
	}

	private void update_rare_check()
	{
		if (m_message_window.is_end())
		{
			// Only GENE03 counts as yes; any other button cancels back to SELL with touch
			// restored.
			bool ok = m_message_window.get_press_button() == (int)BTN_ID.GENE03;
			m_message_window.release();
			m_message_window = null;
			if (ok)
			{
				m_message_window = new CUiMessageWindow();
				m_message_window.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
				set_sell_text();
				m_mode = (int)eMODE.DIALOG_02;
			}
			else
			{
				m_sell_r.set_enable_touch(true);
				m_mode = (int)eMODE.SELL;
			}
		}
	}

	private void update_sell_check()
	{
		if (m_message_window.is_end())
		{
			bool ok = m_message_window.get_press_button() == (int)BTN_ID.GENE03;
			m_message_window.release();
			m_message_window = null;
			if (ok)
			{
				// The coroutine runs on GL, outside this object's update, and WAIT_API ignores
				// update calls until it ends.
				GL.StartCoroutine(API_parts_sell());
				m_mode = (int)eMODE.WAIT_API;
			}
			else
			{
				m_sell_r.set_enable_touch(true);
				m_mode = (int)eMODE.SELL;
			}
		}
	}

	/// <summary>
	/// On failure the picks are kept so the player can retry; after a sale the list is rebuilt.
	/// </summary>
	private IEnumerator API_parts_sell()
	{
		AGAPI.Context<AGShopPartsResult> ctx = AGAPI.Shop.SellParts(m_sell_serial_id);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		// Touch comes back whether the call succeeds or fails.
		m_sell_r.set_enable_touch(true);
		if (ctx.code == AGError.SUCCESS)
		{
			SoundManager.RawPlaySE(SPKG_L.jgl_sell);
			CUiGarageWareHouse.warehouse_system_message();
			for (int i = 0; i < m_sell_list_array.Length; i++)
			{
				// The slots are cleared directly here rather than through set_slot, and the list
				// is then reset from the cleared array.
				m_sell_list_array[i] = -1;
				m_select_list.set_material_parts(i, -1);
			}
			m_sell_r.set_init_select_item(m_sell_list_array);
			m_sell_r.re_create_scroll();
			m_sell_d.set_urine(-1);
			m_item_set = 0;
			update_select_state();
		}
		m_mode = (int)eMODE.SELL;
	}
}
