/*
 * Steps through the login bonus entries at the head of UserWork.LoginBonusQueue one at a time,
 * showing them with a navigator character and a reward list panel. update dispatches on mode. LOAD
 * waits until both prefabs are created. IN_ANIME waits for their intro animations, then fills the
 * list for entry seq. TOP waits for the icon animations and for the close button. OUT_ANIME plays
 * the outro and then returns to IN_ANIME for the next entry. After the last entry, mode becomes
 * RELEASE, which is_end reports; the caller then calls release, which also ends the gray fade
 * started in initialize. The queue is only peeked here, never dequeued.
 */
using System.Linq;
using UnityEngine;

public class CUiGarageLoginBonus
{
	private CUiGarageLoingBonusTop ui_prefab_top;

	private CUiGarageNavi ui_prefab_navi;

	/// <summary>
	/// RELEASE has no case in update, so once it is reached the object sits idle until released.
	/// </summary>
	private eMODE mode;

	/// <summary>
	/// Index of the entry being shown within the peeked queue element.
	/// </summary>
	private int seq;

	private enum eMODE
	{
		LOAD,
		IN_ANIME,
		TOP,
		OUT_ANIME,
		RELEASE
	}

	public void initialize()
	{
		ui_prefab_top = new CUiGarageLoingBonusTop();
		ui_prefab_top.initialize();
		ui_prefab_top.set_layer(LAYER.USER_9);
		ui_prefab_top.set_pos_z(-100f);
		ui_prefab_navi = new CUiGarageNavi();
		ui_prefab_navi.initialize();
		ui_prefab_navi.set_layer(LAYER.USER_9);
		ui_prefab_navi.set_pos_z(-150f);
		FadeManager.PlayGray(1f, LAYER.USER_3, -100f);
		mode = eMODE.LOAD;
		seq = 0;
	}

	public void release()
	{
		if (ui_prefab_top != null)
		{
			ui_prefab_top.release();
			ui_prefab_top = null;
		}
		if (ui_prefab_navi != null)
		{
			ui_prefab_navi.release();
			ui_prefab_navi = null;
		}
		FadeManager.EndGray();
	}

	public void update()
	{
		switch (mode)
		{
		case eMODE.LOAD:
			local_load();
			break;
		case eMODE.IN_ANIME:
			local_in_anime();
			break;
		case eMODE.TOP:
			local_top();
			break;
		case eMODE.OUT_ANIME:
			local_out_anime();
			break;
		}
	}

	private void local_load()
	{
		if (ui_prefab_navi.is_create() && ui_prefab_top.is_create())
		{
			ui_prefab_top.set_title(string.Empty);
			ui_prefab_top.set_message(string.Empty);
			ui_prefab_navi.set_anim_clip("001");
			ui_prefab_top.set_anim_clip("001");
			mode = eMODE.IN_ANIME;
		}
	}

	private void local_in_anime()
	{
		if (ui_prefab_navi.is_normal() && ui_prefab_top.is_normal() && ui_prefab_top.is_anim_end())
		{
			ui_prefab_top.set_visible_text_all(true);
			ui_prefab_top.set_enable_touch(true);
			// The list is built only after both intro animations end, so the rows appear on a
			// settled panel.
			AGLoginBonus aGLoginBonus = UserWork.LoginBonusQueue.Peek()[seq];
			int num = 0;
			// Groups this bonus's reward rows by day. A new group starts whenever the day differs
			// from the group's first row, so only adjacent rows of the same day are merged. num
			// counts every matching row.
			System.Collections.Generic.List<System.Collections.Generic.List<LOGIN_BONUS_REWARD>> list = new System.Collections.Generic.List<System.Collections.Generic.List<LOGIN_BONUS_REWARD>>();
			System.Collections.Generic.List<LOGIN_BONUS_REWARD> list2 = null;
			foreach (LOGIN_BONUS_REWARD item in DATA.LOGIN_BONUS_REWARD)
			{
				if (item.login_bonus_id == aGLoginBonus.login_bonus_id)
				{
					if (list2 == null || list2[0].day != item.day)
					{
						list2 = new System.Collections.Generic.List<LOGIN_BONUS_REWARD>();
						list.Add(list2);
					}
					list2.Add(item);
					num++;
				}
			}
			ui_prefab_top.set_list_visible(true, num);
			int num2 = 0;
			for (int i = 0; i < list.Count; i++)
			{
				for (int j = 0; j < list[i].Count; j++)
				{
					// Icons show for every row up to and including the current day; rows of the
					// current day also get the delayed pop animation.
					ui_prefab_top.set_icon(num2, list[i][0].day <= aGLoginBonus.day);
					if (list[i][0].day == aGLoginBonus.day)
					{
						ui_prefab_top.play_icon_anim(num2);
					}
					LOGIN_BONUS_REWARD lOGIN_BONUS_REWARD = list[i][j];
					// Rows after the first in a group pass -3. The first row passes -1 when there
					// is only one group, otherwise its day number. set_num shows positive values
					// as a number and turns negative ones into a UV offset. For example, on a
					// seven-day bonus the day 3 group passes 3, -3, -3.
					int num3 = -3;
					if (j == 0)
					{
						if (list[i][0].day == aGLoginBonus.day)
						{
							// Scrolls so the first row of the current day is in view.
							ui_prefab_top.set_list_scroll(num2);
						}
						if (list.Count == 1)
						{
							num3 = -1;
						}
						else
						{
							num3 = lOGIN_BONUS_REWARD.day;
						}
					}
					ui_prefab_top.set_num(num2, num3);
					ui_prefab_top.set_text(num2, DATA.GetItemText(lOGIN_BONUS_REWARD.item_id, (uint)lOGIN_BONUS_REWARD.item_count));
					num2++;
				}
			}
			LOGIN_BONUS lOGIN_BONUS = DATA.LOGIN_BONUS.FirstOrDefault((LOGIN_BONUS a) => a.id == aGLoginBonus.login_bonus_id);
			if (lOGIN_BONUS != null)
			{
				ui_prefab_top.set_title(lOGIN_BONUS.title);
			}
			ui_prefab_top.set_message(aGLoginBonus.message);
			mode = eMODE.TOP;
		}
	}

	private void local_top()
	{
		ui_prefab_top.update();
		// Input is ignored until every icon animation has finished.
		if (!ui_prefab_top.is_end_icon_anim())
		{
			return;
		}
		switch (InputManager.GetTouchBtnId(false))
		{
		case 0:
			break;
		case 476:
			if (InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CLOSE);
				seq++;
				// After the last entry the mode goes straight to RELEASE, with no outro animation.
				if (seq >= UserWork.LoginBonusQueue.Peek().Length)
				{
					mode = eMODE.RELEASE;
					break;
				}
				ui_prefab_navi.set_anim_clip("003");
				ui_prefab_top.set_end_anim();
				ui_prefab_top.set_visible_text_all(false);
				ui_prefab_top.set_enable_touch(false);
				ui_prefab_top.set_list_visible(false, 0);
				mode = eMODE.OUT_ANIME;
			}
			break;
		}
	}

	private void local_out_anime()
	{
		if (ui_prefab_top.is_anim_end())
		{
			ui_prefab_navi.set_anim_clip("001");
			ui_prefab_top.set_anim_clip("001");
			mode = eMODE.IN_ANIME;
		}
	}

	public bool is_end()
	{
		if (mode == eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}
}
