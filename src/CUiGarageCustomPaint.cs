/*
 * Runs the paint shop. The player flicks through tanks that have a chassis, opens the color
 * panels, picks a part and a color, sees the change on a live 3D preview, and pays to commit it.
 * update first keeps cost_rate in step with any PAINT_COST bonus, then steps the eMODE machine, in
 * which the IN and OUT modes wait for slide animations. colors and colors_org hold one color index
 * per part: 0 is the body, 1 to 6 are the weapons in soubi 5 to 10, and -1 marks an empty slot.
 * Their difference drives both the price and the request built in paint_shop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using UnityEngine;

public class CUiGarageCustomPaint
{
	enum eMODE
	{
		INIT = 0,
		KURUMA_IN = 1,
		KURUMA_OUT = 2,
		KURUMA = 3,

		COLOR_IN = 4,
		COLOR_OUT = 5,
		COLOR = 6,

		DIALOG_01 = 7,
		WAIT_API = 8,
		DIALOG_03 = 9,

		RELEASE = 10,	// 解放
	}

	/// <summary>
	/// Serves as the preview camera viewport and as the area where a flick or drag must start to
	/// count.
	/// </summary>
	private static readonly Rect PREVIEW_RECT = new Rect(185f, 174f, 765f, 298f);
	/// <summary>
	/// Static, so the selected position in tank_list carries over to the next time this screen is
	/// built.
	/// </summary>
	private static int tank_index = 0;
	/// <summary>
	/// Weapon colors are stored as entries of this table, while colors holds positions in it;
	/// to_item_color and to_color_index convert between the two. Body colors bypass the table.
	/// </summary>
	private static readonly byte[] COLOR_TABLE = new byte[] { 1, 2, 3, 4, 5, 0 };

	private CUiGarageCustomPaintSelect paint_select;
	private CUiGarageCustomPaintL paint_l;
	private CUiGarageCustomPaintR paint_r;
	private CUiMessageWindow message_window;
	private CUiTank ui_tank;
	/// <summary>
	/// slide_dir (1 or 2) and next_tank (a tank_list position, or -1 for none) describe a pending
	/// swap. change_kuruma sets them when the old model starts sliding out, and update_kuruma
	/// consumes them.
	/// </summary>
	private int slide_dir;
	private Tank tank;
	private PreviewTank preview;
	private int[] colors;
	private int[] colors_org;
	private int[] tank_list;
	private int target;
	private eMODE mode;
	/// <summary>
	/// The icon id of the bonus last seen; the cost is reapplied only when this changes.
	/// </summary>
	private string guerrilla_id;
	private int next_tank = -1;
	/// <summary>
	/// Percentage applied to the paint price; 100 leaves it unchanged.
	/// </summary>
	private int cost_rate = 100;

	public void initialize()
	{
		paint_select = new CUiGarageCustomPaintSelect();
		paint_select.initialize();
		paint_l = new CUiGarageCustomPaintL();
		paint_l.initialize();
		paint_l.SetVisible(false);
		paint_r = new CUiGarageCustomPaintR();
		paint_r.initialize();
		paint_r.SetVisible(false);
		tank_list = UserWork.GetTankList().ToArray();
		mode = eMODE.INIT;
	}

	public void release()
	{
		// RELEASE is set first so is_end reports true.
		mode = eMODE.RELEASE;
		if (ui_tank != null)
		{
			ui_tank.release();
			ui_tank = null;
			tank = null;
			preview = null;
		}
		if (paint_select != null)
		{
			paint_select.release();
			paint_select = null;
		}
		if (paint_l != null)
		{
			paint_l.release();
			paint_l = null;
		}
		if (paint_r != null)
		{
			paint_r.release();
			paint_r = null;
		}
		if (message_window != null)
		{
			message_window.release();
			message_window = null;
		}
	}

	public void update()
	{
		if (paint_select != null && paint_select.is_normal())
		{
			// Only the first active PAINT_COST bonus counts, and its data1 becomes the percentage.
			// The cost is recomputed only from COLOR_IN onward, once colors exists.
			GUERRILLA_BONUS[] bonus = UserWork.GuerrillaBonusCheck(-1, new GUERRILLA_TYPE[] { GUERRILLA_TYPE.PAINT_COST });
			string id = null;
			int rate = 100;
			if (bonus.Length != 0)
			{
				id = bonus[0].icon_string;
				rate = bonus[0].data1;
			}
			if (id != guerrilla_id)
			{
				guerrilla_id = id;
				cost_rate = rate;
				if (mode >= eMODE.COLOR_IN)
				{
					update_cost();
				}
			}
			paint_select.set_guerrilla_icon2();
		}
		switch (mode)
		{
		case eMODE.INIT:
			if (paint_select.is_create() && paint_l.is_create() && paint_r.is_create())
			{
				paint_select.mode_kuruma_select(true);
				// If the remembered tank has no chassis, prev_kuruma searches backward for one
				// that does.
				if (UserWork.GetTank(tank_list[tank_index]).soubi[0] == 0)
				{
					prev_kuruma();
				}
				paint_select.set_kuruma(tank_index, UserWork.GetTank(tank_list[tank_index]).name);
				mode = eMODE.KURUMA_IN;
			}
			break;
		case eMODE.KURUMA_IN:
			if (paint_select.is_anim_end())
			{
				// change_kuruma(0) builds the preview in place, without a slide.
				change_kuruma(0);
				mode = eMODE.KURUMA;
			}
			break;
		case eMODE.KURUMA_OUT:
			if (paint_select.is_anim_end())
			{
				mode = eMODE.RELEASE;
			}
			break;
		case eMODE.KURUMA:
			update_kuruma();
			break;
		case eMODE.COLOR_IN:
			if (paint_l.is_anim_end() && paint_r.is_anim_end())
			{
				CUiGarage.set_system_message("初めにペイントを行うクルマを選択します。その後、左側でカラー選択、右側で場所の選択が行えます。");
				// Color mode starts on the body target, with the camera aimed at it.
				select_target(0);
				ui_tank.set_target_camera();
				mode = eMODE.COLOR;
			}
			break;
		case eMODE.COLOR_OUT:
			if (paint_l.is_anim_end() && paint_r.is_anim_end())
			{
				CUiGarage.reset_system_message();
				mode = eMODE.KURUMA;
			}
			break;
		case eMODE.COLOR:
			update_color();
			break;
		case eMODE.DIALOG_01:
			update_dialog_01();
			break;
		case eMODE.DIALOG_03:
			update_dialog_03();
			break;
		}
		if (ui_tank != null)
		{
			ui_tank.update();
		}
	}

	private void update_kuruma()
	{
		// A queued swap waits until the old model has finished sliding out. It then builds the new
		// model on the opposite side (1600 after a left flick, -1600 after a right one) and slides
		// it to the center. The return skips input for that frame.
		if (next_tank != -1)
		{
			if (ui_tank == null || ui_tank.is_end_auto_pos())
			{
				if (ui_tank != null)
				{
					ui_tank.release();
				}
				ui_tank = new CUiTank();
				ui_tank.initialize(LAYER.USER_3, true, true, 0f);
				ui_tank.set_camera_rect(PREVIEW_RECT);
				tank = ui_tank.add_tank(tank_list[next_tank], 0f, -200f, 0f, 2.2f);
				preview = PreviewTank.FromSTANK(UserWork.GetTank(tank_list[next_tank]));
				ui_tank.set_pos(0, slide_dir == 1 ? 1600f : -1600f, -200f, 0f);
				ui_tank.set_auto_pos(0, 0f, -200f, 5f, 0f);
				next_tank = -1;
				slide_dir = 0;
				return;
			}
		}
		InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;
		switch (InputManager.GetTouchBtnId(false))
		{
		case 410:
			if (InputManager.IsRelease(true) && next_tank == -1)
			{
				// Entering color mode is refused with the NG sound when the tank has no chassis.
				valnetor.GDTank gd_tank = new valnetor.GDTank(tank_list[tank_index]);
				if (gd_tank.soubi_parts[0].no == 0)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
					return;
				}
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				paint_select.mode_color_select();
				paint_l.SetTexture(gd_tank.Model());
				paint_l.SlideIn();
				paint_r.SlideIn();
				// Empty weapon slots become -1 with a disabled button. Weapons whose data has
				// paint_ok 0 stay enabled with 0.75 instead of 1 but are not counted as paintable,
				// since select_target answers them with a notice.
				colors = new int[7];
				colors[0] = gd_tank.soubi_parts[0].BodyColor;
				int paintable = 0;
				paint_r.SetButtonEnabled(0, 1f, true);
				paint_r.SetButtonColor(0, gd_tank.Model(), colors[0]);
				for (int i = 0; i < 6; i++)
				{
					_ST_ITEM item = gd_tank.soubi_parts[5 + i];
					if (item.no == 0)
					{
						colors[i + 1] = -1;
						paint_r.SetButtonEnabled(i + 1, 0.5f, false);
						paint_r.SetButtonColor(i + 1, 0, 0);
					}
					else
					{
						colors[i + 1] = to_color_index(item.HeikiColor, item.no);
						GDCItemData data = new GDCItemData((int)item.no);
						if (data.IsST_HEIKI() && data.GetST_HEIKI().paint_ok == 0)
						{
							paint_r.SetButtonEnabled(i + 1, 0.75f, true);
						}
						else
						{
							paint_r.SetButtonEnabled(i + 1, 1f, true);
							paintable++;
						}
						paint_r.SetButtonColor(i + 1, 0, colors[i + 1]);
					}
				}
				// The snapshot of the stored colors that update_cost and paint_shop compare
				// against.
				colors_org = (int[])colors.Clone();
				// The all-weapons button 7 is enabled only when at least two weapons are
				// paintable.
				if (paintable >= 2)
				{
					paint_r.SetButtonEnabled(7, 1f, true);
				}
				else
				{
					paint_r.SetButtonEnabled(7, 0.5f, false);
				}
				paint_r.SetButtonColor(7, 0, get_all_weapon_color());
				update_cost();
				target = 0;
				mode = eMODE.COLOR_IN;
			}
			break;
		case 408:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.LEFT;
			}
			break;
		case 407:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
				flick = InputManager.FLICK_INPUT.RIGHT;
			}
			break;
		}
		if (flick == InputManager.FLICK_INPUT.NONE)
		{
			// A right flick goes to the previous tank and a left flick to the next one.
			if (PREVIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
			{
				flick = InputManager.GetFlick();
				if (flick == InputManager.FLICK_INPUT.LEFT || flick == InputManager.FLICK_INPUT.RIGHT)
				{
					SoundManager.RawPlaySE((SPKG_L)224);
				}
			}
		}
		if (flick == InputManager.FLICK_INPUT.RIGHT)
		{
			prev_kuruma();
			change_kuruma(2);
		}
		else if (flick == InputManager.FLICK_INPUT.LEFT)
		{
			next_kuruma();
			change_kuruma(1);
		}
		if (InputManager.IsSlide() && PREVIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
		{
			// Dragging inside the preview pans the camera. The offset is scaled by 1136 over the
			// 765 rect width, so a 100 pixel drag gives about 148.5, applied negated. Without a
			// drag, the camera eases back to zero.
			float offset = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x;
			offset = offset * 1136f / PREVIEW_RECT.width;
			ui_tank.set_camera_pos(-offset, 0f, 0f, 1f);
		}
		else
		{
			ui_tank.set_camera_pos(0f, 0f, 0f, 0.2f);
		}
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// The model is removed before the out animation plays; KURUMA_OUT then ends in
			// RELEASE.
			if (ui_tank != null)
			{
				ui_tank.release();
				ui_tank = null;
			}
			paint_select.play_out_anime();
			mode = eMODE.KURUMA_OUT;
		}
	}

	/// <summary>
	/// Returns the color shared by every non-empty weapon slot when there are at least two, and 0
	/// otherwise. Weapon slots {3,3,-1,3,-1,-1} give 3, {2,4,-1,...} give 0, and a single weapon
	/// gives 0.
	/// </summary>
	private int get_all_weapon_color()
	{
		int color = -1;
		int count = 0;
		for (int i = 0; i < 6; i++)
		{
			if (colors[i + 1] == -1)
			{
				continue;
			}
			count++;
			if (color == -1)
			{
				color = colors[i + 1];
			}
			else if (color != colors[i + 1])
			{
				return 0;
			}
		}
		if (count < 2)
		{
			color = 0;
		}
		return color;
	}

	private void update_color()
	{
		update_color_button();
		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Cancelling rebuilds the preview from stored data with change_kuruma(0), which drops
			// unsaved color edits.
			change_kuruma(0);
			paint_select.mode_kuruma_select(false);
			paint_l.SlideOut();
			paint_r.SlideOut();
			mode = eMODE.COLOR_OUT;
		}
	}

	private void update_color_button()
	{
		// Color panel buttons act only on the release frame.
		if (!InputManager.IsRelease(true))
		{
			return;
		}
		// Buttons 411 to 415 and 584 pick color positions 0 to 5. Buttons 416 to 421 pick targets
		// 0 to 5, and 422 picks the all-weapons target 7.
		switch (InputManager.GetTouchBtnId(false))
		{
		case 405:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			open_confirm_dialog();
			break;
		case 406:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			// Reset restores colors_org, rewrites each preview part and swatch, reloads the model
			// and recomputes the cost, which falls to 0.
			colors = (int[])colors_org.Clone();
			preview.soubi[0].BodyColor = to_item_color(colors[0], preview.soubi[0].no);
			paint_r.SetButtonColor(0, preview.Model(), colors[0]);
			for (int i = 5; i <= 10; i++)
			{
				int button = i - 5 + 1;
				if (preview.soubi[i].no != 0)
				{
					preview.soubi[i].HeikiColor = to_item_color(colors[button], preview.soubi[i].no);
				}
				paint_r.SetButtonColor(button, 0, colors[button]);
			}
			paint_r.SetButtonColor(7, 0, get_all_weapon_color());
			TankLoader.FromPreviewTank(tank.Control, preview, preview.Model(), false);
			if (target == 7)
			{
				paint_l.SetCursor(-1);
			}
			else
			{
				paint_l.SetCursor(colors[target]);
			}
			update_cost();
			break;
		case 409:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			if (ui_tank != null)
			{
				ui_tank.set_target_camera();
			}
			break;
		case 411:
			select_color(0);
			break;
		case 412:
			select_color(1);
			break;
		case 413:
			select_color(2);
			break;
		case 414:
			select_color(3);
			break;
		case 415:
			select_color(4);
			break;
		case 584:
			select_color(5);
			break;
		case 416:
			select_target(0);
			break;
		case 417:
			select_target(1);
			break;
		case 418:
			select_target(2);
			break;
		case 419:
			select_target(3);
			break;
		case 420:
			select_target(4);
			break;
		case 421:
			select_target(5);
			break;
		case 422:
			select_target(7);
			break;
		}
	}

	/// <summary>
	/// Body parts keep the position as the stored color. For a weapon, position 0 keeps the
	/// weapon's own default color when that default is 6 or 7; otherwise the position is looked up
	/// in COLOR_TABLE.
	/// </summary>
	private static byte to_item_color(int color, int item_no)
	{
		GDCItemData data = new GDCItemData(item_no);
		if (data.IsST_SYASI())
		{
			return (byte)color;
		}
		if (color == 0)
		{
			byte heiki_color = data.GetST_HEIKI().color;
			if (heiki_color == 6 || heiki_color == 7)
			{
				return heiki_color;
			}
		}
		return COLOR_TABLE[color];
	}

	/// <summary>
	/// The search starts at position 1, so a stored weapon color not found at positions 1 to 5
	/// comes back as 0. This covers the position-0 entry and the 6 or 7 defaults, and to_item_color
	/// turns 0 back into one of those.
	/// </summary>
	private static int to_color_index(byte color, int item_no)
	{
		GDCItemData data = new GDCItemData(item_no);
		if (data.IsST_SYASI())
		{
			return color;
		}
		for (int i = 1; i < COLOR_TABLE.Length; i++)
		{
			if (COLOR_TABLE[i] == color)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// A body change also passes the model to its swatch. Target 7 paints every non-empty weapon
	/// slot except those with paint_ok 0. Any other target k writes soubi[5 + k - 1]. Each branch
	/// reloads the preview model before the cost is recomputed.
	/// </summary>
	private void select_color(int color)
	{
		SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
		paint_l.SetCursor(color);
		if (target == 0)
		{
			colors[target] = color;
			preview.soubi[0].BodyColor = to_item_color(color, preview.soubi[0].no);
			TankLoader.FromPreviewTank(tank.Control, preview, preview.Model(), false);
			paint_r.SetButtonColor(target, preview.Model(), color);
		}
		else if (target == 7)
		{
			for (int i = 0; i < 6; i++)
			{
				if (colors[i + 1] == -1)
				{
					continue;
				}
				GDCItemData data = new GDCItemData((int)preview.soubi[5 + i].no);
				if (data.IsST_HEIKI() && data.GetST_HEIKI().paint_ok == 0)
				{
					continue;
				}
				colors[i + 1] = color;
				preview.soubi[5 + i].HeikiColor = to_item_color(color, preview.soubi[5 + i].no);
				paint_r.SetButtonColor(i + 1, 0, color);
			}
			TankLoader.FromPreviewTank(tank.Control, preview, preview.Model(), false);
			paint_r.SetButtonColor(7, 0, get_all_weapon_color());
		}
		else
		{
			colors[target] = color;
			int slot = target - 1;
			preview.soubi[5 + slot].HeikiColor = to_item_color(color, preview.GetSoubi(5 + slot).no);
			TankLoader.FromPreviewTank(tank.Control, preview, preview.Model(), false);
			paint_r.SetButtonColor(target, 0, color);
			paint_r.SetButtonColor(7, 0, get_all_weapon_color());
		}
		update_cost();
	}

	/// <summary>
	/// Only slots whose color differs from colors_org count: the body costs 50 and each weapon 20,
	/// and cost_rate then scales the total with integer division. A body plus two weapons at rate
	/// 75 gives 90 * 75 / 100 = 67. The OK button's enable flag also requires UserWork.Gold to
	/// cover the cost.
	/// </summary>
	private int update_cost()
	{
		bool enable = false;
		bool changed = false;
		int cost = 0;
		for (int i = 0; i < colors.Length; i++)
		{
			if (colors[i] == -1)
			{
				continue;
			}
			if (colors[i] == colors_org[i])
			{
				continue;
			}
			enable = true;
			changed = true;
			if (i == 0)
			{
				cost += 50;
			}
			else
			{
				cost += 20;
			}
		}
		cost = cost * cost_rate / 100;
		paint_select.set_cost(cost);
		if (UserWork.Gold < cost)
		{
			enable = false;
		}
		paint_select.SetEnableOKButton(changed, enable);
		return cost;
	}

	/// <summary>
	/// A weapon target that cannot be painted plays NG and opens a notice in DIALOG_03; the current
	/// target stays as it was.
	/// </summary>
	private void select_target(int target_no)
	{
		if (1 <= target_no && target_no <= 5)
		{
			GDCItemData data = new GDCItemData((int)preview.soubi[5 + target_no - 1].no);
			if (data.IsST_HEIKI() && data.GetST_HEIKI().paint_ok == 0)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
				message_window = new CUiMessageWindow();
				message_window.initialize(2, 1, LAYER.DIALOG);
				message_window.set_text("この装備はペイントできません。");
				mode = eMODE.DIALOG_03;
				return;
			}
		}
		SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
		paint_r.SetCursor(target_no);
		target = target_no;
		if (target_no == 0)
		{
			// The body offers five colors; weapons get a sixth when UserWork.IsUnlockPaintBlack()
			// is true.
			paint_l.SetButtonNum(5);
			paint_l.SetTexture(preview.Model());
		}
		else
		{
			paint_l.SetButtonNum(UserWork.IsUnlockPaintBlack() ? 6 : 5);
			paint_l.SetTexture(0);
		}
		if (target_no == 7)
		{
			// Target 7 has no single color, so the cursor is cleared with -1.
			paint_l.SetCursor(-1);
		}
		else
		{
			paint_l.SetCursor(colors[target_no]);
		}
		paint_select.SetPaintTarget(target_no);
	}

	private void update_dialog_01()
	{
		if (message_window.is_end())
		{
			if (message_window.get_press_button() == 63)
			{
				message_window.release();
				message_window = null;
				GL.StartCoroutine(paint_shop());
				// WAIT_API has no case in update, so the screen stays still until paint_shop sets
				// the next mode.
				mode = eMODE.WAIT_API;
				return;
			}
			if (message_window.get_press_button() == 62)
			{
				message_window.release();
				message_window = null;
				mode = eMODE.COLOR;
				return;
			}
		}
	}

	/// <summary>
	/// Sends one entry per changed part, using the part's serial from the stored tank and its color
	/// converted by the part's item number. Empty slots hold -1 in both arrays, so they are never
	/// sent.
	/// </summary>
	private IEnumerator paint_shop()
	{
		List<AGPaintShopParam> param = new List<AGPaintShopParam>();
		_STANK dat = UserWork.GetTank(tank_list[tank_index]);
		for (int i = 0; i < colors.Length; i++)
		{
			if (colors[i] == colors_org[i])
			{
				continue;
			}
			AGPaintShopParam p = new AGPaintShopParam();
			if (i == 0)
			{
				p.item_serial = dat.soubi[0];
			}
			else
			{
				p.item_serial = dat.soubi[5 + i - 1];
			}
			p.color = to_item_color(colors[i], UserWork.GetParts(p.item_serial).no);
			param.Add(p);
		}
		AGAPI.Context<AGPaintShopResult> ctx = AGAPI.Custom.PaintShop(param.ToArray());
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		// Success and failure leave color mode the same way; change_kuruma(0) rebuilds the preview
		// from the stored tank.
		if (ctx.result == 0)
		{
			change_kuruma(0);
			paint_select.mode_kuruma_select(false);
			paint_l.SlideOut();
			paint_r.SlideOut();
			mode = eMODE.COLOR_OUT;
		}
		else
		{
			change_kuruma(0);
			paint_select.mode_kuruma_select(false);
			paint_l.SlideOut();
			paint_r.SlideOut();
			mode = eMODE.COLOR_OUT;
		}
	}

	private void update_dialog_03()
	{
		if (message_window.is_end())
		{
			message_window.release();
			message_window = null;
			// Closing the notice returns to color selection.
			mode = eMODE.COLOR;
		}
	}

	private void open_confirm_dialog()
	{
		message_window = new CUiMessageWindow();
		message_window.initialize(0, 1, LAYER.DIALOG);
		// update_cost recomputes the price shown in the text, so the dialog matches the current
		// swatches.
		message_window.set_text(string.Format("カラー変更の費用は\r\n合計{0}Ｇです。\r\nペイントを実行しますか？", update_cost()));
		mode = eMODE.DIALOG_01;
	}

	/// <summary>
	/// Steps forward with wraparound until it finds a tank with a chassis, and stops back at the
	/// start position if no other tank has one. With three tanks and index 2, the first step goes
	/// to 0.
	/// </summary>
	private void next_kuruma()
	{
		int start = tank_index;
		while (true)
		{
			tank_index++;
			if (tank_index == tank_list.Length)
			{
				tank_index = 0;
			}
			if (tank_index == start)
			{
				break;
			}
			if (UserWork.GetTank(tank_list[tank_index]).soubi[0] != 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Mirror of next_kuruma, stepping backward and wrapping from -1 to the last position.
	/// </summary>
	private void prev_kuruma()
	{
		int start = tank_index;
		while (true)
		{
			tank_index--;
			if (tank_index == -1)
			{
				tank_index = tank_list.Length - 1;
			}
			if (tank_index == start)
			{
				break;
			}
			if (UserWork.GetTank(tank_list[tank_index]).soubi[0] != 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// A dir of 0, or no model on screen, rebuilds the preview in place and clears any pending
	/// swap; a tank without a chassis gets a preview but no model. Otherwise the current model
	/// slides out (dir 1 to -1600, dir 2 to 1600), and update_kuruma builds the new one once it has
	/// left.
	/// </summary>
	private void change_kuruma(int dir)
	{
		_STANK dat = UserWork.GetTank(tank_list[tank_index]);
		if (dir == 0)
		{
			if (ui_tank != null)
			{
				ui_tank.release();
				ui_tank = null;
				tank = null;
				preview = null;
			}
			preview = PreviewTank.FromSTANK(dat);
			if (dat.soubi[0] != 0)
			{
				ui_tank = new CUiTank();
				ui_tank.initialize(LAYER.USER_3, true, true, 0f);
				ui_tank.set_camera_rect(PREVIEW_RECT);
				tank = ui_tank.add_tank(tank_list[tank_index], 0f, -200f, 0f, 2.2f);
			}
			slide_dir = 0;
			next_tank = -1;
		}
		else if (ui_tank == null)
		{
			preview = PreviewTank.FromSTANK(dat);
			if (dat.soubi[0] != 0)
			{
				ui_tank = new CUiTank();
				ui_tank.initialize(LAYER.USER_3, true, true, 0f);
				ui_tank.set_camera_rect(PREVIEW_RECT);
				tank = ui_tank.add_tank(tank_list[tank_index], 0f, -200f, 0f, 2.2f);
			}
			slide_dir = 0;
			next_tank = -1;
		}
		else
		{
			ui_tank.set_auto_pos(0, dir == 1 ? -1600f : 1600f, -200f, 5f, 0f);
			slide_dir = dir;
			next_tank = tank_index;
		}
		// The name label updates at once, before any slide finishes.
		paint_select.set_kuruma(tank_index, dat.name);
	}

	public bool is_end()
	{
		return mode == eMODE.RELEASE;
	}
}
