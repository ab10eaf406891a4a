/*
 * Runs one queued shot attack, one step per call. It first plays any pending cut-in. It then waits
 * until the character's attack task number matches its own and the actor is idle or the speed
 * count is reached. Each time it triggers, it fires one shot through mm4.atk_start_one. After
 * rensya shots it advances para.atk_tsk and removes itself from u_ts.
 */
using UnityEngine;

public class ATK_SHOT : mm4
{
	public int rensya;

	public int wait_max;

	public bool cam_set;

	public int atk_tsk;

	public SB_PARA para;

	public SHOT_SET shot = new SHOT_SET();

	public SB_ATK atk = new SB_ATK();

	public int min_wait;

	public int cut_in;

	public int cut_in_chara;

	public int cut_in_wait;

	public bool cut_in_end;

	/// <summary>
	/// Returns true only after removing itself from u_ts, which u_ts.update relies on to keep its
	/// loop index valid.
	/// </summary>
	public bool ctrl()
	{
		if (mm4.btl_flg != 0 && cut_in != 0)
		{
			Debug.LogError("### 戦闘終了 タスクスキップ");
			u_ts.ts_remove_shot(this);
			return true;
		}
		if (cut_in != 0)
		{
			if (mm4.bt_work.cut_in)
			{
				return false;
			}
			if (mm4.IsCutin(false))
			{
				return false;
			}
			// If the actor has the J_KODOFUNO_FLG state, the attack is dropped. para.atk_tsk still
			// advances, so the next queued shot is not blocked.
			if (mm4.btst(para.jyotai, J_KODOFUNO_FLG))
			{
				para.atk_tsk++;
				mm4.bclr(ref para.flag2, 5);
				u_ts.ts_remove_shot(this);
				return true;
			}
			// In cut-in mode 1, time is frozen and bt_work.cut_in is set, so the check above keeps
			// this task waiting until the flag is cleared.
			if (BattleMMS.m_cutin_mode == 1)
			{
				mm4.bt_work.cut_in = true;
			}
			mm4.PlayCutin(cut_in, cut_in_chara);
			if (BattleMMS.m_cutin_mode == 1)
			{
				Time.timeScale = 0f;
			}
			cut_in = 0;
			cut_in_end = true;
			// The next 10 calls only count down before any firing can happen.
			cut_in_wait = 10;
		}
		else
		{
			if (cut_in_wait > 0)
			{
				cut_in_wait--;
				return false;
			}
			if (para.atk_tsk != atk_tsk)
			{
				return false;
			}
			if (para.act_sub < atk.atk_group_sub)
			{
				return false;
			}
			bool flag;
			// atk_tsk_g is swapped to the current task only for the IsIdleBTLM check, then
			// restored.
			byte atk_tsk_g = para.atk_tsk_g;
			para.atk_tsk_g = para.atk_tsk;
			flag = mm4.IsIdleBTLM(para.id, false);
			para.atk_tsk_g = atk_tsk_g;
			// A nonzero speed forces firing after that many eligible calls even when not idle. For
			// example, speed 3 fires on the third call. min_wait is not reset, so later shots fire
			// on every call.
			if (atk.speed != 0)
			{
				min_wait++;
				if (min_wait >= atk.speed)
				{
					flag = true;
				}
			}
			if (flag)
			{
				mm4.bclr(ref para.flag2, 5);
				if (cut_in_end && mm4.btst(para.jyotai, J_KODOFUNO_FLG))
				{
					para.atk_tsk++;
					u_ts.ts_remove_shot(this);
					return true;
				}
				BT_EFF bT_EFF = mm4.atk_start_one(para, atk, shot, wait_max, mm4.NULL_Vector3, mm4.NULL_Vector3, false);
				if (cam_set)
				{
					cam_set = false;
					mm4.bt_cam_anim_start(atk.sub_act2, bT_EFF);
				}
				rensya--;
				if (rensya <= 0)
				{
					para.atk_tsk++;
					u_ts.ts_remove_shot(this);
					return true;
				}
			}
		}
		return false;
	}
}
