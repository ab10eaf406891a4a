using valnetor;

/// <summary>
/// Runs the vehicle equipment screen as a state machine: update dispatches on m_mode every frame to
/// a handler that reads touch input, swaps the right-hand panels and picks the next mode. In normal
/// mode the player can flick between vehicles, open a slot's part list, register a vehicle that has
/// no chassis, or ask for an automatic loadout, which is previewed beside the current one and sent
/// to the server only on confirmation. Coroutines perform the AGAPI.SetTank writes and choose the
/// next mode when they finish. The selected vehicle index is static, so it outlives each instance
/// until init_select_tank resets it.
/// </summary>
public class CUiGarageKurumaEquip
{
	private enum eMODE
	{
		NORMAL,
		PARTS,
		SORT,
		AUTO,
		AUTO2,
		AUTO_CANT,
		DIALOG_01,
		DIALOG_02,
		DIALOG_03,
		ENTRY,
		OMAKASE_API,
		WAIT_LOAD,
		WAIT_API,
		RELEASE
	}

	private CUiGarageKurumaEquipL m_left;

	private CUiGarageKurumaEquipR1 m_right1;

	private CUiGarageKurumaEquipD m_down;

	private CUiGarageKurumaEquipInfo m_info;

	private CUiGarageKurumaEquipR2 m_right2;

	private CUiGarageKurumaEquipR3 m_right3;

	private CUiGarageKurumaEntry m_entry;

	private CUiMessageWindow m_message;

	/// <summary>
	/// Selected vehicle index, shared by all instances. Flicks change it, and left panel SetKuruma
	/// can replace the value.
	/// </summary>
	private static int s_select_tank;

	/// <summary>
	/// Slot index of the tapped row, taken from the row button's m_sub_id. Slot 0 is the chassis;
	/// slots from 5 up are looked up in GetAnaType as slot minus 5.
	/// </summary>
	private int m_select_ana;

	/// <summary>
	/// Part-list filter derived from m_select_ana: slot 0 gives 1, slots 1–2 give 3, slots 3–4 give
	/// 2, and any other slot gives 0.
	/// </summary>
	private int m_parts_type;

	/// <summary>
	/// True while the info panel is open. While it is open, flicking is allowed only if the
	/// highlighted slot is empty.
	/// </summary>
	private bool m_info_open;

	private bool m_flick_enabled;

	/// <summary>
	/// In the automatic preview, true while the panels show the proposed loadout and false while
	/// they show the current one.
	/// </summary>
	private bool m_show_after;

	/// <summary>
	/// True when the vehicle has no chassis. The auto button then starts registration instead of
	/// automatic equipping.
	/// </summary>
	private bool m_is_not_register;

	/// <summary>
	/// Row tapped to open the part list. The list is rebuilt at this row when the player comes
	/// back.
	/// </summary>
	private int m_select_list_index;

	private CUiGarageSort m_sort;

	/// <summary>
	/// Mode to enter once update_wait_load sees file loading finished; only 1 is handled.
	/// </summary>
	private int m_next_mode;

	/// <summary>
	/// Mode that update_dialog_03 returns to when its message closes.
	/// </summary>
	private int m_return_mode;

	/// <summary>
	/// Holds eMODE values as ints. Modes 10 and 12 have no case in update, so those frames do
	/// nothing while the running coroutine picks the next mode.
	/// </summary>
	private int m_mode;

	/// <summary>
	/// Last list row whose details were pushed to the info and left panels. Resetting it to -1
	/// makes the next highlighted row refresh them, even the same row.
	/// </summary>
	private int m_select_id = -1;

	public int select_tank
	{
		get
		{
			return CUiGarageKurumaEquip.s_select_tank;
		}
	}

	public CUiGarageKurumaEquip()
	{
	}

	public void initialize()
	{
		this.m_left = new CUiGarageKurumaEquipL();
		// The four base panels are all built for the static selection, so the screen reopens on
		// the last vehicle viewed.
		this.m_left.initialize(CUiGarageKurumaEquip.s_select_tank, true);
		this.m_right1 = new CUiGarageKurumaEquipR1();
		this.m_right1.initialize(CUiGarageKurumaEquip.s_select_tank, -1);
		this.m_down = new CUiGarageKurumaEquipD();
		this.m_down.initialize();
		this.m_down.set_kuruma_status(CUiGarageKurumaEquip.s_select_tank);
		this.m_info = new CUiGarageKurumaEquipInfo();
		this.m_info.initialize(LAYER.USER_2);
		this.m_parts_type = 0;
		// An empty chassis part marks the vehicle as unregistered, and the list button is switched
		// to the entry button.
		if (new GDTank(CUiGarageKurumaEquip.s_select_tank).soubi_parts[0].no == 0)
		{
			this.m_right1.set_button_entry();
			this.m_is_not_register = true;
		}
		else
		{
			this.m_is_not_register = false;
		}
		this.m_info_open = false;
		this.m_flick_enabled = true;
		CUiGarage.set_system_message("クルマ画面の『装備モード』では、クルマの装備を確認できます。装備一覧から項目をタップすることで、装備の変更が行えます。おまかせ装備ボタンをタップすると、自動的に装備が設定されます。");
		// Starts in mode 0 (NORMAL).
		this.m_mode = 0;
	}

	public void release()
	{
		// Each panel is null-checked because which panels exist depends on the mode the screen was
		// in.
		if (this.m_left != null)
		{
			this.m_left.release();
			this.m_left = null;
		}
		if (this.m_right1 != null)
		{
			this.m_right1.release();
			this.m_right1 = null;
		}
		if (this.m_down != null)
		{
			this.m_down.release();
			this.m_down = null;
		}
		if (this.m_info != null)
		{
			this.m_info.release();
			this.m_info = null;
		}
		if (this.m_right2 != null)
		{
			this.m_right2.release();
			this.m_right2 = null;
		}
		if (this.m_right3 != null)
		{
			this.m_right3.release();
			this.m_right3 = null;
		}
		if (this.m_entry != null)
		{
			this.m_entry.release();
			this.m_entry = null;
		}
		if (this.m_sort != null)
		{
			this.m_sort.release();
			this.m_sort = null;
		}
		// Frees chassis models loaded for the part list, except those used by some vehicle.
		this.release_syasi_models();
	}

	public void update()
	{
		switch (this.m_mode)
		{
		case 0:
			this.update_normal();
			break;
		case 1:
			this.update_parts();
			break;
		case 2:
			this.update_sort();
			break;
		case 3:
			// Before the preview opens, the proposed loadout is checked for overweight. If it is
			// overweight, a confirm dialog is built on the first frame and polled on later frames.
			if (new GDTank(200 + this.select_tank).IsWeightOver())
			{
				if (this.m_message == null)
				{
					this.m_message = new CUiMessageWindow();
					this.m_message.initialize(0, 1, LAYER.DIALOG);
					this.m_message.set_text("この装備では自走不能になります。\r\nこのクルマは出撃不可能になりますが\r\nよろしいですか？");
				}
				else if (this.m_message.is_end())
				{
					BTN_ID press_button = (BTN_ID)this.m_message.get_press_button();
					this.m_message.release();
					this.m_message = null;
					// GENE03 accepts and enters preview mode 4 in the same frame; any other button
					// drops the preview and returns to normal mode.
					if (press_button == BTN_ID.GENE03)
					{
						this.m_mode = 4;
						this.update_auto();
					}
					else
					{
						this.return_from_auto();
					}
				}
				break;
			}
			// Not overweight: goes straight to the preview.
			this.m_mode = 4;
			this.update_auto();
			break;
		case 4:
			this.update_auto();
			break;
		case 5:
			// Message-only state, used when automatic equipping has nothing to apply; closing it
			// returns to normal mode.
			if (this.m_message.is_end())
			{
				this.m_message.release();
				this.m_message = null;
				this.m_mode = 0;
			}
			break;
		case 6:
			this.update_dialog_01();
			break;
		case 7:
			this.update_dialog_02();
			break;
		case 8:
			this.update_dialog_03();
			break;
		case 9:
			this.update_entry();
			break;
		case 11:
			this.update_wait_load();
			break;
		}
	}

	private void update_normal()
	{
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.LIST_CHASSIS)
		{
			Menu.SetTutorialScroll(this.m_right1.get_scroll().get_list_object(0).FindObject("btn_list_main"), this.m_right1.get_scroll().get_camera());
		}
		// Panels refresh only when the highlighted row changes; a negative id means no row is
		// highlighted.
		if (this.m_right1.get_select_id() >= 0 && this.m_select_id != this.m_right1.get_select_id())
		{
			this.m_select_id = this.m_right1.get_select_id();
			int parts_serial = this.m_select_id;
			// The row's sub-id is the slot index into soubi, which holds part serials, with 0 for
			// an empty slot.
			int select_parts = this.m_right1.get_select_parts(parts_serial);
			GDTank gDTank = new GDTank(CUiGarageKurumaEquip.s_select_tank);
			int parts_serial2 = gDTank.gd_tank.soubi[select_parts];
			this.m_info.set_parts_info_serial(parts_serial2);
			// With the info panel open, flicking and left-panel touch stay on only for an empty
			// slot, so a shown part can't be swapped out by a stray flick.
			if (this.m_info_open)
			{
				if (parts_serial2 == 0)
				{
					this.m_flick_enabled = true;
					this.m_left.set_is_touch(true);
					this.m_left.set_arrow_touch_enabled(true);
				}
				else
				{
					this.m_flick_enabled = false;
					this.m_left.set_is_touch(false);
					this.m_left.set_arrow_touch_enabled(false);
				}
			}
			this.m_left.set_status_under(parts_serial2);
			this.m_left.set_status_type_equip(select_parts, gDTank.gd_tank.soubi[0]);
		}
		int scroll_press_button = this.m_right1.get_scroll_press_button();
		// Row presses come back as 1000 plus the row index; for example, 1003 means row 3.
		if (1000 <= scroll_press_button)
		{
			int i = scroll_press_button - 1000;
			GameObject2 list_object = this.m_right1.get_scroll().get_list_object(i);
			this.m_select_ana = list_object.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
			this.m_parts_type = 0;
			if (this.m_select_ana == 0)
			{
				this.m_parts_type = 1;
			}
			else if (this.m_select_ana == 1 || this.m_select_ana == 2)
			{
				this.m_parts_type = 3;
			}
			else if (this.m_select_ana == 3 || this.m_select_ana == 4)
			{
				this.m_parts_type = 2;
			}
			// For other slots, GetAnaType is checked with slot minus 5; for example, slot 7 checks
			// index 2. A fixed (ST_KOTEI) slot shows a message and goes to mode 7 instead of
			// opening the list.
			if (this.m_parts_type == 0)
			{
				GDTank gDTank2 = new GDTank(CUiGarageKurumaEquip.s_select_tank);
				int parts_index = this.m_select_ana - 5;
				if (gDTank2.GetAnaType(parts_index, ITEM_CATEGO.CATEGO_INVALID) == ST_ANA_TYPE.ST_KOTEI)
				{
					this.m_message = new CUiMessageWindow();
					this.m_message.initialize(2, 1, LAYER.DIALOG);
					this.m_message.set_text("固定武器は装備変更できません");
					this.m_mode = 7;
					return;
				}
			}
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			this.m_select_list_index = i;
			// The slot list is freed and the chassis models are queued. Mode 11 waits for the
			// loads before it creates the part list as mode 1.
			this.m_right1.release();
			this.m_right1 = null;
			this.load_syasi_models();
			this.m_mode = 11;
			this.m_next_mode = 1;
			return;
		}
		InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;
		InputManager.TOUCH_KEY_ID touchBtnId = (InputManager.TOUCH_KEY_ID)InputManager.GetTouchBtnId(false);
		switch (touchBtnId)
		{
		case InputManager.TOUCH_KEY_ID.STATUS_DECIDE:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.info_visible(true);
				this.m_left.set_enable_btn_on(false);
				if (this.m_select_id >= 0)
				{
					int select_parts2 = this.m_right1.get_select_parts(this.m_select_id);
					int num = new GDTank(CUiGarageKurumaEquip.s_select_tank).gd_tank.soubi[select_parts2];
					if (num != 0)
					{
						this.m_flick_enabled = false;
						this.m_left.set_is_touch(false);
						this.m_left.set_arrow_touch_enabled(false);
					}
				}
				this.m_info_open = true;
			}
			break;
		case InputManager.TOUCH_KEY_ID.STATUS_CANCEL:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.info_visible(false);
				this.m_left.set_enable_btn_on(true);
				this.m_left.set_is_touch(true);
				this.m_left.set_arrow_touch_enabled(true);
				this.m_flick_enabled = true;
				this.m_info_open = false;
			}
			break;
		case InputManager.TOUCH_KEY_ID.STATUS_EXECUTE:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.kaisetu_viible_switch();
			}
			break;
		case (InputManager.TOUCH_KEY_ID)CIT_ID.CIT_KOUSEI69:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// For an unregistered vehicle, all four base panels are torn down and
				// CUiGarageKurumaEntry takes over in mode 9; update_entry rebuilds them
				// afterwards.
				if (this.m_is_not_register)
				{
					this.m_left.release();
					this.m_left = null;
					this.m_right1.release();
					this.m_right1 = null;
					this.m_down.release();
					this.m_down = null;
					this.m_info.release();
					this.m_info = null;
					this.m_entry = new CUiGarageKurumaEntry();
					this.m_entry.initialize(CUiGarageKurumaEquip.s_select_tank);
					this.m_select_id = -1;
					this.m_mode = 9;
					return;
				}
				if (!this.m_is_not_register)
				{
					_STANK newTank = UserWork.OmakaseTank(this.select_tank);
					string text = null;
					// Checks chassis (slot 0), engine (slot 3) and C unit (slot 1) in that order,
					// and the first empty one picks the message.
					if (newTank.soubi[0] == 0)
					{
						text = "装備できるシャシーがありませんでした";
					}
					else if (newTank.soubi[3] == 0)
					{
						text = "装備できるエンジンがありませんでした";
					}
					else if (newTank.soubi[1] == 0)
					{
						text = "装備できるCユニットがありませんでした";
					}
					else
					{
						bool flag = false;
						_STANK tank = UserWork.GetTank(this.select_tank);
						// Compares slots 0 to 10 of the proposal with the current vehicle; if all
						// 11 match, there is nothing to change.
						for (int j = 0; j < 11; j++)
						{
							if (newTank.soubi[j] != tank.soubi[j])
							{
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							text = "変更できる装備がありません";
						}
					}
					// Any message goes to mode 5 and returns to normal mode when closed; otherwise
					// the preview opens.
					if (text != null)
					{
						this.m_message = new CUiMessageWindow();
						this.m_message.initialize(2, 1, LAYER.DIALOG);
						this.m_message.set_text(text);
						this.m_mode = 5;
					}
					else
					{
						this.m_right1.release();
						this.m_right1 = null;
						// The comparison panel replaces the slot list, and the screen first shows
						// the proposed loadout (m_show_after true).
						this.m_right3 = new CUiGarageKurumaEquipR3();
						this.m_right3.initialize();
						this.m_right3.set_enable_scroll_button(false);
						// The preview is stored under index 200 + select_tank, so the live vehicle stays
						// unchanged until it is confirmed.
						UserWork.CreatePreviewTank(newTank, 200 + this.select_tank);
						this.m_right3.set_tank_id(200 + this.select_tank, this.select_tank);
						this.m_left.SetKuruma(200 + this.select_tank, 0);
						this.m_left.set_arrow_button(false);
						this.m_down.set_kuruma_status(200 + this.select_tank);
						this.m_select_id = -1;
						this.m_show_after = true;
						// Mode 3 runs the overweight check before the preview becomes interactive.
						this.m_mode = 3;
						CUiGarage.set_system_message("赤く表示されている箇所は、おまかせ装備によって設定された装備品です。『変更前』『変更後』のタブを切り替えることで、装備品を比較できます。『装備を変更する』ボタンをタップすると、装備変更が実行されます。");
					}
					return;
				}
			}
			break;
		case InputManager.TOUCH_KEY_ID.TUTORIAL_EQUIP_RIGHT:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.RIGHT;
			}
			break;
		case InputManager.TOUCH_KEY_ID.TUTORIAL_EQUIP_LEFT:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.LEFT;
				Menu.m_tutorial_break = true;
			}
			break;
		}
		// A slide counts as a flick only if flicking is enabled, the list exists, no arrow button
		// already set a direction, the full view is closed, and the slide started inside
		// TANK_VIEW_RECT.
		if (this.m_flick_enabled && this.m_right1 != null && this.m_right1.is_create() && flick == InputManager.FLICK_INPUT.NONE && !this.m_left.is_full_tank_open() && CUiGarageKurumaEquipL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
		{
			flick = InputManager.GetFlick();
			if (flick == InputManager.FLICK_INPUT.LEFT || flick == InputManager.FLICK_INPUT.RIGHT)
			{
				SoundManager.RawPlaySE(SPKG_L.SPKG000_0224);
			}
		}
		if (flick == InputManager.FLICK_INPUT.LEFT || flick == InputManager.FLICK_INPUT.RIGHT)
		{
			// A right flick moves to the previous vehicle and a left flick to the next one.
			if (flick == InputManager.FLICK_INPUT.RIGHT)
			{
				CUiGarageKurumaEquip.s_select_tank--;
			}
			else
			{
				CUiGarageKurumaEquip.s_select_tank++;
			}
			this.m_select_id = -1;
			// SetKuruma's return value replaces the stepped index, so the static selection follows
			// the vehicle the left panel actually shows. The second argument is 1 for next and 2
			// for previous.
			CUiGarageKurumaEquip.s_select_tank = this.m_left.SetKuruma(CUiGarageKurumaEquip.s_select_tank, (flick != InputManager.FLICK_INPUT.RIGHT) ? 1 : 2);
			this.m_right1.change_scroll(CUiGarageKurumaEquip.s_select_tank);
			this.m_down.set_kuruma_status(CUiGarageKurumaEquip.s_select_tank);
			// The registered state is re-read for the new vehicle and swaps the button to match.
			if (this.m_left.is_not_register())
			{
				this.m_right1.set_button_entry();
				this.m_is_not_register = true;
			}
			else
			{
				this.m_right1.set_button_auto();
				this.m_is_not_register = false;
			}
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Mode 13 is what is_end reports as finished.
			this.m_mode = 13;
			Menu.m_tutorial_break = true;
		}
	}

	private void update_parts()
	{
		// After the list animation, the highlighted part is shown on the vehicle and in the info
		// panel, but the vehicle is not changed.
		if (this.m_right2.is_anim_end())
		{
			int select_id = this.m_right2.get_select_id();
			if (select_id >= 0)
			{
				int select_serial_id = this.m_right2.get_select_serial_id();
				this.m_left.set_parts(select_serial_id);
				this.m_info.set_parts_info_serial(select_serial_id);
				this.m_left.set_status_under(select_serial_id);
			}
		}
		int scroll_press_button = this.m_right2.get_scroll_press_button();
		if (1000 <= scroll_press_button)
		{
			int i = scroll_press_button - 1000;
			int select_serial_id2 = this.m_right2.get_select_serial_id(i);
			// A negative serial marks an unselectable row; mode 8 shows a message and then returns
			// to the part list through m_return_mode.
			if (select_serial_id2 < 0)
			{
				this.m_message = new CUiMessageWindow();
				this.m_message.initialize(2, 1, LAYER.DIALOG);
				this.m_message.set_text("この項目は選択できません。");
				this.m_return_mode = this.m_mode;
				this.m_mode = 8;
				return;
			}
			// If UserWork.QueryPartsEqip returns true for the serial, the press is rejected with
			// the NG sound and nothing changes.
			if (UserWork.QueryPartsEqip(select_serial_id2, -1))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				return;
			}
			this.m_right2.release();
			this.m_right2 = null;
			// Choosing for slot 0 makes set_tank_parts build a new vehicle record instead of
			// editing the current one.
			bool flag = false;
			if (this.m_select_ana == 0)
			{
				flag = true;
			}
			GL.StartCoroutine(this.set_tank_parts(select_serial_id2, flag));
			// Mode 12 has no update case; the coroutine sets mode 0 when the write completes.
			this.m_mode = 12;
			this.m_select_id = -1;
		}
		InputManager.TOUCH_KEY_ID touchBtnId = (InputManager.TOUCH_KEY_ID)InputManager.GetTouchBtnId(false);
		switch (touchBtnId)
		{
		case InputManager.TOUCH_KEY_ID.STATUS_DECIDE:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.info_visible(true);
				this.m_left.set_enable_btn_on(false);
			}
			break;
		case InputManager.TOUCH_KEY_ID.STATUS_CANCEL:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.info_visible(false);
				this.m_left.set_enable_btn_on(true);
			}
			break;
		case InputManager.TOUCH_KEY_ID.STATUS_EXECUTE:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_info.kaisetu_viible_switch();
			}
			break;
		// LIST18 empties the slot by writing serial 0 through the same path.
		case (InputManager.TOUCH_KEY_ID)BTN_ID.LIST18:
			if (InputManager.IsRelease(true))
			{
				bool flag2 = false;
				if (this.m_select_ana == 0)
				{
					flag2 = true;
				}
				this.m_right2.release();
				this.m_right2 = null;
				GL.StartCoroutine(this.set_tank_parts(0, flag2));
				this.m_mode = 12;
				this.m_select_id = -1;
			}
			break;
		// The sort overlay takes input in mode 2 while list touch is off; update_sort turns it
		// back on.
		case InputManager.TOUCH_KEY_ID.GENE00:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_right2.set_enable_touch(false);
				this.m_sort = new CUiGarageSort();
				this.m_sort.initialize(this.get_sort_type(), LAYER.USER_6);
				this.m_mode = 2;
			}
			break;
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.m_right2.release();
			this.m_right2 = null;
			this.m_right1 = new CUiGarageKurumaEquipR1();
			this.m_right1.initialize(CUiGarageKurumaEquip.s_select_tank, this.m_select_list_index);
			if (this.m_is_not_register)
			{
				this.m_right1.set_button_entry();
			}
			this.m_select_id = -1;
			this.m_left.releaseParts();
			this.m_left.set_arrow_button(true);
			this.m_left.SetKuruma(CUiGarageKurumaEquip.s_select_tank, 0);
			this.release_syasi_models();
			this.m_mode = 0;
		}
	}

	/// <summary>
	/// Writes serial into slot m_select_ana of the selected vehicle and sends the whole record with
	/// AGAPI.SetTank. After the call it rebuilds the normal-mode panels, and release_syasi_models
	/// frees the chassis models.
	/// </summary>
	private System.Collections.IEnumerator set_tank_parts(int serial, bool is_syasi = false)
	{
		int tank_no = CUiGarageKurumaEquip.s_select_tank;
		int ana = this.m_select_ana;
		bool not_register = false;
		_STANK tank = null;
		// A chassis change starts from a new _STANK, so no other slot is copied from the current
		// record. The name is kept if the vehicle already had a chassis; otherwise it is the
		// part's name cut to 8 characters, so a 10-character name keeps its first 8.
		if (is_syasi)
		{
			tank = new _STANK();
			if (serial > 0)
			{
				if (UserWork.GetTank(tank_no).soubi[0] == 0)
				{
					tank.name = new GDCItemData((int)UserWork.GetParts(serial).no).Name();
					if (tank.name.Length > 8)
					{
						tank.name = tank.name.Substring(0, 8);
					}
				}
				else
				{
					tank.name = UserWork.GetTank(tank_no).name;
				}
			}
			else
			{
				// Removing the chassis names the vehicle "未登録" and marks it unregistered after the
				// write.
				tank.name = "未登録";
				not_register = true;
			}
			// Cleared here and set again near the end only when the chassis was removed.
			this.m_is_not_register = false;
		}
		else
		{
			tank = UserWork.GetTank(tank_no);
		}
		// Sets the slot after the record is chosen; for a chassis change this writes slot 0 of the
		// new record.
		tank.soubi[ana] = serial;
		AGAPI.Context_ArrayT<AGSetFrame> ctx = AGAPI.SetTank(tank_no, tank);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		SoundManager.RawPlaySE(SPKG_L.SPKG000_0199);
		// Normal mode resumes only after the API call has finished.
		this.m_mode = 0;
		this.m_right1 = new CUiGarageKurumaEquipR1();
		this.m_right1.initialize(CUiGarageKurumaEquip.s_select_tank, this.m_select_list_index);
		this.m_left.releaseParts();
		this.m_left.set_arrow_button(true);
		this.m_left.SetKuruma(CUiGarageKurumaEquip.s_select_tank, 0);
		this.m_down.set_kuruma_status(CUiGarageKurumaEquip.s_select_tank);
		if (not_register)
		{
			this.m_right1.set_button_entry();
			this.m_is_not_register = true;
		}
		this.release_syasi_models();
		Menu.m_tutorial_break = true;
		yield break;
	}

	private void update_sort()
	{
		this.m_sort.update();
		// When the sort overlay closes, the list is reordered only if the player confirmed, then
		// touch is restored and the part list (mode 1) resumes.
		if (this.m_sort.is_end())
		{
			if (this.m_sort.is_decided)
			{
				this.m_right2.sort_scroll_list(this.m_sort.get_sort_kind(), this.m_sort.get_sort_order());
			}
			this.m_sort.release();
			this.m_sort = null;
			this.m_right2.set_enable_touch(true);
			this.m_mode = 1;
		}
	}

	/// <summary>
	/// Preview mode 4: tabs switch between the proposed loadout and the current one, and
	/// TUTORIAL_MAIN_TANK_INFO confirms and starts omakase_api in mode 10.
	/// </summary>
	private void update_auto()
	{
		if (InputManager.IsRelease(true))
		{
			InputManager.TOUCH_KEY_ID touchBtnId = (InputManager.TOUCH_KEY_ID)InputManager.GetTouchBtnId(false);
			switch (touchBtnId)
			{
			case InputManager.TOUCH_KEY_ID.TUTORIAL_MAIN_TANK_INFO:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				GL.StartCoroutine(this.omakase_api());
				this.m_select_id = -1;
				this.m_mode = 10;
				break;
			case InputManager.TOUCH_KEY_ID.GENE11:
				// GENE11 shows the proposal and acts only if the current loadout is being shown;
				// GENE12 below does the reverse.
				if (!this.m_show_after)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_right3.set_tab(0);
					this.m_right3.set_tank_id(200 + this.select_tank, this.select_tank);
					this.m_left.SetKuruma(200 + this.select_tank, 0);
					this.m_down.set_kuruma_status(200 + this.select_tank);
					this.m_select_id = -1;
					this.m_show_after = true;
				}
				break;
			case InputManager.TOUCH_KEY_ID.GENE12:
				if (this.m_show_after)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_right3.set_tab(1);
					this.m_right3.set_tank_id(this.select_tank, 200 + this.select_tank);
					this.m_left.SetKuruma(this.select_tank, 0);
					this.m_down.set_kuruma_status(this.select_tank);
					this.m_select_id = -1;
					this.m_show_after = false;
				}
				break;
			case InputManager.TOUCH_KEY_ID.STATUS_DECIDE:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_info.info_visible(true);
					this.m_left.set_enable_btn_on(false);
					this.m_info_open = true;
				}
				break;
			case InputManager.TOUCH_KEY_ID.STATUS_CANCEL:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_info.info_visible(false);
					this.m_left.set_enable_btn_on(true);
					this.m_info_open = false;
				}
				break;
			case InputManager.TOUCH_KEY_ID.STATUS_EXECUTE:
				if (InputManager.IsRelease(true))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.m_info.kaisetu_viible_switch();
				}
				break;
			}
		}
		// Row details are read from whichever vehicle the active tab shows.
		int select_id = this.m_right3.get_select_id();
		if (select_id >= 0 && this.m_select_id != select_id)
		{
			this.m_select_id = select_id;
			int select_parts = this.m_right3.get_select_parts(select_id);
			int tank_id = 0;
			if (this.m_show_after)
			{
				tank_id = 200 + this.select_tank;
			}
			else
			{
				tank_id = this.select_tank;
			}
			GDTank gDTank = new GDTank(tank_id);
			int parts_serial = gDTank.gd_tank.soubi[select_parts];
			this.m_info.set_parts_info_serial(parts_serial);
			this.m_left.set_status_under(parts_serial);
			this.m_left.set_status_type_equip(select_parts, gDTank.gd_tank.soubi[0]);
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			this.return_from_auto();
		}
	}

	/// <summary>
	/// Closes the preview without writing anything and shows the current vehicle in normal mode.
	/// </summary>
	private void return_from_auto()
	{
		this.m_right3.release();
		this.m_right3 = null;
		this.m_right1 = new CUiGarageKurumaEquipR1();
		this.m_right1.initialize(this.select_tank, -1);
		this.m_left.SetKuruma(this.select_tank, 0);
		this.m_left.set_arrow_button(true);
		this.m_down.set_kuruma_status(this.select_tank);
		this.m_select_id = -1;
		this.m_mode = 0;
		CUiGarage.set_system_message("クルマ画面の『装備モード』では、クルマの装備を確認できます。装備一覧から項目をタップすることで、装備の変更が行えます。おまかせ装備ボタンをタップすると、自動的に装備が設定されます。");
	}

	/// <summary>
	/// Sends the previewed record as vehicle select_tank's loadout. On success it refreshes the
	/// panels and goes to mode 6, whose dialog swaps in a fresh slot list; any other result goes to
	/// mode 13, which ends the screen.
	/// </summary>
	private System.Collections.IEnumerator omakase_api()
	{
		_STANK newTank = UserWork.GetTank(200 + this.select_tank);
		AGAPI.Context_ArrayT<AGSetFrame> ctx = AGAPI.SetTank(this.select_tank, newTank);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		if (ctx.result == AGAPI.APIResult.Success)
		{
			SoundManager.RawPlaySE(SPKG_L.SPKG000_0199);
			this.m_left.SetKuruma(this.select_tank, 0);
			this.m_down.set_kuruma_status(this.select_tank);
			this.m_message = new CUiMessageWindow();
			this.m_message.initialize(2, 1, LAYER.DIALOG);
			this.m_message.set_text("おまかせ装備機能にて装備を変更しました。");
			this.m_mode = 6;
		}
		else
		{
			this.m_mode = 13;
		}
		yield break;
	}

	/// <summary>
	/// Runs after a successful automatic equip and replaces the comparison panel with a new slot
	/// list once the message closes.
	/// </summary>
	private void update_dialog_01()
	{
		if (this.m_message.is_end())
		{
			this.m_message.release();
			this.m_message = null;
			this.m_right3.release();
			this.m_right3 = null;
			this.m_right1 = new CUiGarageKurumaEquipR1();
			this.m_right1.initialize(CUiGarageKurumaEquip.s_select_tank, -1);
			this.m_left.set_arrow_button(true);
			this.m_mode = 0;
			CUiGarage.set_system_message("クルマ画面の『装備モード』では、クルマの装備を確認できます。装備一覧から項目をタップすることで、装備の変更が行えます。おまかせ装備ボタンをタップすると、自動的に装備が設定されます。");
		}
	}

	private void update_dialog_02()
	{
		if (this.m_message.is_end())
		{
			this.m_message.release();
			this.m_message = null;
			this.m_mode = 0;
		}
	}

	private void update_dialog_03()
	{
		if (this.m_message.is_end())
		{
			this.m_message.release();
			this.m_message = null;
			this.m_mode = this.m_return_mode;
		}
	}

	/// <summary>
	/// Once registration ends, rebuilds the same four base panels and registered state as
	/// initialize.
	/// </summary>
	private void update_entry()
	{
		this.m_entry.update();
		if (this.m_entry.is_end())
		{
			this.m_entry.release();
			this.m_entry = null;
			this.m_left = new CUiGarageKurumaEquipL();
			this.m_left.initialize(CUiGarageKurumaEquip.s_select_tank, true);
			this.m_right1 = new CUiGarageKurumaEquipR1();
			this.m_right1.initialize(CUiGarageKurumaEquip.s_select_tank, -1);
			this.m_down = new CUiGarageKurumaEquipD();
			this.m_down.initialize();
			this.m_down.set_kuruma_status(CUiGarageKurumaEquip.s_select_tank);
			this.m_info = new CUiGarageKurumaEquipInfo();
			this.m_info.initialize(LAYER.USER_2);
			if (new GDTank(CUiGarageKurumaEquip.s_select_tank).soubi_parts[0].no == 0)
			{
				this.m_right1.set_button_entry();
				this.m_is_not_register = true;
			}
			else
			{
				this.m_is_not_register = false;
			}
			CUiGarage.set_system_message("クルマ画面の『装備モード』では、クルマの装備を確認できます。装備一覧から項目をタップすることで、装備の変更が行えます。おまかせ装備ボタンをタップすると、自動的に装備が設定されます。");
			this.m_mode = 0;
		}
	}

	private void update_wait_load()
	{
		// Waits for all queued CUiManager loads; only next mode 1 (the part list) is handled.
		if (CUiManager.is_file_load_end() && this.m_next_mode == 1)
		{
			this.m_right2 = new CUiGarageKurumaEquipR2();
			this.m_right2.initialize(false);
			// The part list is filtered by the type from the tapped slot and bound to that vehicle
			// and slot.
			this.m_right2.set_type(this.m_parts_type);
			this.m_right2.set_tank_equip_ana(CUiGarageKurumaEquip.s_select_tank, this.m_select_ana);
			this.m_left.set_arrow_button(false);
			// The vehicle model on the left is released while the part list is open.
			this.m_left.releaseKuruma();
			this.m_select_id = -1;
			this.m_mode = this.m_next_mode;
			Menu.m_tutorial_break = true;
		}
	}

	public bool is_end()
	{
		return this.m_mode == 13;
	}

	/// <summary>
	/// Sort preset for the slot: slot 0 gives 1, slots 1–2 give 2, slots 3–4 give 3, and others
	/// give 4. Slots 1–2 and 3–4 pair the other way round from m_parts_type.
	/// </summary>
	private int get_sort_type()
	{
		int result = 4;
		if (this.m_select_ana == 0)
		{
			result = 1;
		}
		else if (this.m_select_ana == 1 || this.m_select_ana == 2)
		{
			result = 2;
		}
		else if (this.m_select_ana == 3 || this.m_select_ana == 4)
		{
			result = 3;
		}
		return result;
	}

	/// <summary>
	/// Queues the model file of every owned chassis part so the part list can show them on the
	/// vehicle.
	/// </summary>
	private void load_syasi_models()
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		ITEM_CATEGO[] type = new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_SYASI
		};
		sortConfig.SortFunc[0] = new System.Comparison<int>(UserWork.PartsSorter.Rarity);
		System.Collections.Generic.List<int> partsList = UserWork.GetPartsList(sortConfig, type);
		using (System.Collections.Generic.List<int>.Enumerator enumerator = partsList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(current).no);
				if (gDCItemData.IsST_SYASI())
				{
					CUiManager.load_file_tank_direct(gDCItemData.GetST_SYASI().Model());
				}
			}
		}
	}

	/// <summary>
	/// Walks the same owned chassis parts and frees a model only when no vehicle's chassis uses it.
	/// </summary>
	private void release_syasi_models()
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		ITEM_CATEGO[] type = new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_SYASI
		};
		sortConfig.SortFunc[0] = new System.Comparison<int>(UserWork.PartsSorter.Rarity);
		System.Collections.Generic.List<int> partsList = UserWork.GetPartsList(sortConfig, type);
		using (System.Collections.Generic.List<int>.Enumerator enumerator = partsList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(current).no);
				if (gDCItemData.IsST_SYASI())
				{
					if (this.is_model_unused(gDCItemData.GetST_SYASI().Model()))
					{
						CUiManager.release_file_tank_direct(gDCItemData.GetST_SYASI().Model());
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks every vehicle's chassis slot and returns false at the first one using the model; it
	/// returns true when none does or there are no vehicles.
	/// </summary>
	private bool is_model_unused(int model)
	{
		System.Collections.Generic.IEnumerable<int> tankList = UserWork.GetTankList();
		using (System.Collections.Generic.IEnumerator<int> enumerator = tankList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(UserWork.GetTank(current).soubi[0]).no);
				if (gDCItemData.IsST_SYASI())
				{
					if (gDCItemData.GetST_SYASI().Model() == model)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	public static void init_select_tank()
	{
		// Resets the shared selection to vehicle index 0.
		CUiGarageKurumaEquip.s_select_tank = 0;
	}
}
