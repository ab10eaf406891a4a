/*
 * Runs the battle's per-frame character drawing and its battle camera helpers. bt_BeginDrawing
 * sets each actor's flash colour and runs its death blink. It also steps any timed move, and when
 * the move ends it snaps the final position and clears the move bits. It can then chain another
 * move through bt_random_move, which picks the spot and arms the move fields that the drawing loop
 * reads. ApplyCameraSetting places the Unity camera and caches that pose. ScreenInForce backs the
 * camera off step by step, using ScreenInCheck to project hit boxes, and bt_cam_cre hands out the
 * special or menu camera slot.
 */
using System;
using UnityEngine;

public partial class mm4
{
	/// <summary>
	/// Picks a nearby spot for para's character and arms a timed move from the model's current
	/// position to it. Returns false with nothing armed when there is no character, no model, or no
	/// spot that IsSpanMonsterAreaA accepts. Spots are tried in order: when flag bit 268435456 is
	/// set, a direct area query half of the time; then 32 ring samples; then a direct query with
	/// seizon restored; then one more with seizon zeroed.
	/// </summary>
	public static bool bt_random_move(SB_PARA para)
	{
		BattleChara battleChara = bt_BattleChara(para);
		if (battleChara == null)
		{
			return false;
		}
		GameObject2 model = battleChara.GetModel();
		if (model == null)
		{
			return false;
		}
		BT_ACT bT_ACT = bt_work.act[para.id - 1];
		bool flag = false;
		Vector3 spanPos = Vector3.zero;
		Vector3 pos = model.GetPos();
		// Area mode 3 when flag bit 64 is set, otherwise 0.
		int areaF = ((!btst(para.flag, 64u)) ? 0 : 3);
		spanPos.y = pos.y;
		// The start angle is random in 0 to 12.56, and 32 steps of 0.3925 also span 12.56, so the
		// ring search turns twice from a random start.
		float @float = randf(12.56f);
		int keep_seizon = para.seizon;
		// seizon is zeroed for the first attempts and put back at the restore below; keep_seizon
		// holds the byte so the later passes can toggle it again.
		para.seizon = 0;
		if (btst(para.flag, 268435456u) && randf() < 0.5f)
		{
			if ((para.act_run_c & 1) != 0)
			{
				flag = IsSpanMonsterAreaA(para.no, areaF, ref spanPos, NULL_Vector3, 5, NULL_Vector3, max_height_auto: false);
			}
			else
			{
				flag = IsSpanMonsterAreaA(para.no, areaF, ref spanPos, NULL_Vector3, 0, NULL_Vector3, max_height_auto: false);
			}
		}
		if (!flag)
		{
			for (int i = 0; i < 32; i++)
			{
				// Each sample lies 2 to 4 units from the current position and also passes its own
				// candidate as env_gra_nrm.
				float num = 2f + randf(2f);
				float num2 = @float + (float)i * 0.3925f;
				spanPos.x = pos.x + math.CosRad(num2) * num;
				spanPos.z = pos.z + math.SinRad(num2) * num;
				Vector3 env_gra_nrm = spanPos;
				flag = IsSpanMonsterAreaA(para.no, areaF, ref spanPos, env_gra_nrm, 0, NULL_Vector3, max_height_auto: false);
				if (flag)
				{
					break;
				}
			}
		}
		para.seizon = (byte)keep_seizon;
		if (!flag)
		{
			flag = IsSpanMonsterAreaA(para.no, areaF, ref spanPos, NULL_Vector3, 0, NULL_Vector3, max_height_auto: false);
		}
		if (!flag)
		{
			keep_seizon = para.seizon;
			para.seizon = 0;
			flag = IsSpanMonsterAreaA(para.no, areaF, ref spanPos, NULL_Vector3, 0, NULL_Vector3, max_height_auto: false);
			para.seizon = (byte)keep_seizon;
		}
		if (flag)
		{
			// Move length in frames is distance times 7, or times 2 with flag bit 268435456, with
			// a floor of 5. For example, distance 3 gives 21 frames, or 6 with the bit; distance 1
			// with the bit gives 2, raised to 5.
			float num3 = 7f;
			if (btst(para.flag, 268435456u))
			{
				num3 = 2f;
			}
			int num4 = (int)((pos - spanPos).magnitude * num3);
			int num5 = ((num4 >= 5) ? num4 : 5);
			num4 = num5;
			// Sets bits 256 and 8192. bt_BeginDrawing only steps moves with bit 256, and bit 8192
			// makes it interpolate from pos2 to pos.
			bset(ref para.flag, 8448u);
			bT_ACT.para.move_frame = 0;
			// The byte cast keeps the low 8 bits, so a count above 255 wraps.
			bT_ACT.para.move_frame_end = (byte)num4;
			bT_ACT.keep_pos = spanPos;
			bT_ACT.pos = spanPos;
			bT_ACT.pos2 = pos;
		}
		return flag;
	}

	/// <summary>
	/// Per frame, for every occupied actor slot with a character: sets the flash colour, advances
	/// the death countdown, then steps, finishes or chains a timed move. Does nothing outside
	/// battle.
	/// </summary>
	public static void bt_BeginDrawing()
	{
		if (!bt_work.battle)
		{
			return;
		}
		// update_frame & 0x1F gives 0 to 31, and times 0.10129032 that spans about 0 to 3.14. The
		// sine therefore rises and falls once every 32 frames, giving a flash level of 0 to 0.4.
		float blink = math.SinRad((bt_work.update_frame & 0x1F) * 0.10129032f) * 0.4f;
		for (int i = 0; i < bt_work.act.Length; i++)
		{
			BT_ACT bT_ACT = bt_work.act[i];
			SB_PARA para = bT_ACT.para;
			if (para.id == 0)
			{
				continue;
			}
			BattleChara battleChara = bt_BattleChara(para);
			if (battleChara == null)
			{
				continue;
			}
			// Flash priority: bits in 20 pulse with blink; else bit 536870912 fades by para.flash;
			// else no flash.
			if (btst(para.flag, 20u))
			{
				battleChara.GetModel().SetFlashColor(blink, blink, blink);
			}
			else if (btst(para.flag, 536870912u))
			{
				// The level is flash/5 clamped to 1: flash 10 gives 1, flash 3 gives 0.6. The
				// counter drops after use, and the bit clears on the frame it reaches 0.
				float num = EZ_CLAMP((float)(int)para.flash / 5f, 0f, 1f);
				battleChara.GetModel().SetFlashColor(num, num, num);
				if ((para.flash = (byte)(para.flash - 1)) <= 0)
				{
					bclr(ref para.flag, 536870912u);
				}
			}
			else
			{
				battleChara.GetModel().SetFlashColor(0f, 0f, 0f);
			}
			// flag says whether the death countdown may advance this frame. Without flag2 bit 1024
			// it always may. With that bit it needs an idle motion, flag2 bit 256 or 262144, or a
			// finished one-time animation.
			bool flag = false;
			if (btst(para.flag2, 1024u))
			{
				if (IsIdleBTLM(para.id, true))
				{
					flag = true;
				}
				if (btst(para.flag2, 256u))
				{
					flag = true;
				}
				if (btst(para.flag2, 8192u) && battleChara.mot_mode == AnimMode.ANIM_MODE_ONETIME && battleChara.GetModel().IsEndAnim())
				{
					flag = true;
				}
				if (btst(para.flag2, 262144u))
				{
					flag = true;
				}
			}
			else
			{
				flag = true;
			}
			// With flag2 bit 256 the character hides only at zero, and the animation is frozen on
			// its last frame. Otherwise it hides when die_frame & 3 is 0 and shows when it is 2,
			// so it blinks every two frames and ends hidden at zero.
			if (para.die_frame != 0 && flag)
			{
				para.die_frame--;
				if (btst(para.flag2, 256u))
				{
					if (para.die_frame == 0)
					{
						bt_chara_visible(para, false);
						bclr(ref para.flag2, 256u);
						battleChara.GetModel().SetFrame(battleChara.GetModel().GetEndFrame());
						battleChara.GetModel().SetAnimSpeed(1f);
					}
				}
				else if (para.die_frame == 0)
				{
					bt_chara_visible(para, false);
				}
				else if ((para.die_frame & 3) == 0)
				{
					bt_chara_visible(para, false);
				}
				else if ((para.die_frame & 3) == 2)
				{
					bt_chara_visible(para, true);
				}
				para.act_zokusei = 0;
			}
			// Only actors with flag bit 256 take part in moves. A start wait counts down first,
			// and flag bit 4194304 shows the character as the wait ends.
			if (!btst(para.flag, 256u))
			{
				continue;
			}
			if (para.move_start_wait > 0)
			{
				para.move_start_wait--;
				if (para.move_start_wait == 0 && btst(para.flag, 4194304u))
				{
					bt_chara_visible(para, true);
				}
				continue;
			}
			// Frames 0 through move_frame_end inclusive are drawn, so a move has move_frame_end+1
			// samples.
			if (para.move_frame < para.move_frame_end + 1)
			{
				float num2;
				// With bit 8192, t is move_frame/move_frame_end; bit 1048576 eases it through the
				// 30-entry scl_tbl at index t*29. For example, frame 5 of 10 reads entry 14.
				// Without bit 8192, the path runs between act[start] and act[end] keep_pos, and
				// the table is indexed by the raw frame, clamped to 29.
				if (btst(para.flag, 8192u))
				{
					if (btst(para.flag, 1048576u))
					{
						num2 = (float)(int)para.move_frame / (float)(int)para.move_frame_end;
						smooth_vector(out bT_ACT.draw_pos, bT_ACT.pos2, bT_ACT.pos, BT_WORK.scl_tbl[EZ_CLAMP((int)(num2 * 29f), 0, 29)]);
					}
					else
					{
						num2 = (float)(int)para.move_frame / (float)(int)para.move_frame_end;
						smooth_vector(out bT_ACT.draw_pos, bT_ACT.pos2, bT_ACT.pos, num2);
					}
				}
				else
				{
					num2 = BT_WORK.scl_tbl[EZ_CLAMP((int)para.move_frame, 0, 29)];
					smooth_vector(out bT_ACT.draw_pos, bt_work.act[bT_ACT.start].keep_pos, bt_work.act[bT_ACT.end].keep_pos, num2);
				}
				if (btst(para.flag, 16384u))
				{
					// Bit 16384 grows the scale with t up to para.size.
					float num3 = num2 * para.size;
					battleChara.SetScale(num3, num3, num3);
				}
				if (btst(para.flag, 32768u))
				{
					// Bit 32768 adds a vertical arc, sin(t·π)·move3_size, which peaks mid-move.
					float num4 = math.SinRad(num2 * 3.1415f) * bT_ACT.move3_size;
					bT_ACT.draw_pos.y += num4;
				}
				battleChara.SetPos(bT_ACT.draw_pos);
				if (btst(para.flag2, 2048u))
				{
					battleChara.Rot += bT_ACT.rot_mv;
					battleChara.SetRot(battleChara.Rot.x, battleChara.Rot.y, battleChara.Rot.z);
				}
				para.move_frame++;
			}
			// Finishing runs only on the frame after the last sample, once any move_end_wait has
			// counted down.
			if (para.move_frame != para.move_frame_end + 1)
			{
				continue;
			}
			if (para.move_end_wait > 0)
			{
				para.move_end_wait--;
				continue;
			}
			// Snap to the exact end point: pos2 with bit 524288, else pos. Without bit 8192 it
			// uses act[end].pos, not the keep_pos used while interpolating.
			if (btst(para.flag, 8192u))
			{
				if (btst(para.flag, 524288u))
				{
					bT_ACT.draw_pos = bT_ACT.pos2;
				}
				else
				{
					bT_ACT.draw_pos = bT_ACT.pos;
				}
			}
			else
			{
				bT_ACT.draw_pos = bt_work.act[bT_ACT.end].pos;
			}
			if (btst(para.flag, 16384u))
			{
				battleChara.SetScale(para.size, para.size, para.size);
			}
			battleChara.SetPos(bT_ACT.draw_pos);
			if (btst(para.flag, 131072u))
			{
				bt_chara_visible(para, false);
			}
			else if (!btst(para.flag, 8192u) && !btst(para.flag, 4096u) && para.noriori != 0)
			{
				bt_chara_visible(para, false);
			}
			// One-shot: attaches this character to the bike of act[_tank_i] and clears the bit.
			if (btst(para.flag2, 16u))
			{
				bclr(ref para.flag2, 16u);
				BT_ACT bT_ACT2 = bt_work.act[para._tank_i];
				bT_ACT2.chara.BikeAttach(BattlePc.GetPcFileID(para.no), battleChara);
			}
			if (btst(para.flag2, 32u))
			{
				bt_paty_stay_set(para, true, false);
			}
			// While jyotai bit 64 holds, the actor faces -def_rot and the bit stays set, so this
			// is checked again each frame. Once it clears, def_rot is restored and the bit
			// dropped.
			if (btst(para.flag2, 128u))
			{
				if (btst(para.jyotai, 64u))
				{
					bt_chara_rot(para, 0f - para.def_rot);
				}
				else
				{
					bt_chara_rot(para, para.def_rot);
					bclr(ref para.flag2, 128u);
				}
			}
			if (btst(para.flag2, 2048u))
			{
				battleChara.SetRot(0f, bT_ACT.shot_rot, 0f);
			}
			// The mask 274395392 holds bits 256, 4096, 8192, 16384, 32768, 131072, 524288,
			// 1048576, 4194304 and 268435456. Clearing it, with 2048|32 on flag2, ends the move,
			// so finishing runs once.
			bclr(ref para.flag, 274395392u);
			bclr(ref para.flag2, 2080u);
			// act_run_c chains random moves: each one armed uses a count, and a failed pick zeroes
			// the count and drops bit 268435456.
			if (para.act_run_c != 0)
			{
				bset(ref para.flag, 268435456u);
				if (bt_random_move(para))
				{
					para.act_run_c--;
				}
				else
				{
					para.act_run_c = 0;
					bclr(ref para.flag, 268435456u);
				}
			}
		}
	}

	public static DamageNum CreateDamageNum()
	{
		return new DamageNum();
	}

	public static void DestDamageNum(DamageNum damage_num)
	{
		damage_num.Dest();
	}

	public static void UpdateDamageNum(DamageNum damage_num)
	{
		damage_num.Update();
	}

	/// <summary>
	/// After showing the number, passes val to the enemy's SetDmg; sb_para.id is 1-based into
	/// bt_work.act, and ids of 0 or below skip this.
	/// </summary>
	public static void SetDamageNum(int font_ix, DamageNum damage_num, int val, Vector3 pos, int so, SB_PARA sb_para, bool kaigan)
	{
		SetDamageNum(font_ix, damage_num, val, pos, Vector2.zero, so, sb_para, kaigan, lock_turn: false);
		if (sb_para.id <= 0)
		{
			return;
		}
		BattleChara battleChara = bt_work.act[sb_para.id - 1].chara;
		if (battleChara != null && battleChara.type == BattleChara.TYPE.TYPE_ENEMY)
		{
			((BattleEnemy)battleChara).SetDmg(val);
		}
	}

	public static void SetDamageNum(int font_ix, DamageNum damage_num, int val, Vector3 pos, Vector2 vec, int so, SB_PARA sb_para, bool kaigan, bool lock_turn = false)
	{
		damage_num.Damage(font_ix, val, pos, vec, so, kaigan);
	}

	public static int bt_WS_Message(bool is_suru, int Msgid, bool msg_end)
	{
		return cmsg.bt_WS_Message(is_suru, Msgid, msg_end);
	}

	public static ParamState CreateParamState()
	{
		return new ParamState();
	}

	public static void DestParamState(ParamState param_state)
	{
		param_state.Dest();
	}

	public static void UpdateParamState(ParamState param_state)
	{
		param_state.Update();
	}

	public static void SetParamState(int font_ix, ParamState param_state, ParamState.TYPE type, Vector3 pos)
	{
		SetParamState(font_ix, param_state, type, pos, Vector2.zero);
	}

	public static void SetParamState(int font_ix, ParamState param_state, ParamState.TYPE type, Vector3 pos, Vector2 vec)
	{
		param_state.Param(font_ix, type, pos, vec);
	}

	public static int pc_seizon_first()
	{
		return pc.pc_seizon_first();
	}

	/// <summary>
	/// Offsets the index by 10000, so ix 3 gives 10003.
	/// </summary>
	public int ECAM_ID(int ix)
	{
		return 10000 + ix;
	}

	public static void CameraBindLockSet()
	{
		cam_bind_lock = true;
	}

	/// <summary>
	/// Screen position of pos through the battle camera: x and y from the top left, 0 to 1 on
	/// screen, z the distance in front of the camera.
	/// </summary>
	public static void CalcScreenPos(ref Vector4 screen, Vector3 pos)
	{
		Vector3 v = GL.m_camera.GetComponent<Camera>().WorldToViewportPoint(pos);
		// WorldToViewportPoint puts y=0 at the bottom, so 1-y flips it: 0.8 becomes 0.2. w is set
		// to 0.
		screen = new Vector4(v.x, 1f - v.y, v.z, 0f);
	}

	/// <summary>
	/// Places the camera from camSetting or from a cached pose. With store it also caches the
	/// result, and may then apply player camera input.
	/// </summary>
	public static void ApplyCameraSetting(CameraSetting camSetting, bool store = true)
	{
		Camera component = GL.m_camera.GetComponent<Camera>();
		if (component != null)
		{
			bool restored = false;
			// Restores instead of applying when storing, after an earlier store, with no keep wait
			// pending, and either before the battle starts or under bind lock. Before the start it
			// uses the keep pose; otherwise it uses the player pose.
			if (store && cam_keep_wait == 0 && (!BattleMMS.m_btl_go || cam_bind_lock) && cam_keep_flg)
			{
				if (!BattleMMS.m_btl_go)
				{
					component.transform.localPosition = cam_keep_pos;
					component.transform.localRotation = cam_keep_rot;
				}
				else
				{
					component.transform.localPosition = cam_user_pos;
					component.transform.localRotation = cam_user_rot;
				}
				restored = true;
			}
			if (!restored)
			{
				// TargetDistance of 12345 marks a setting whose Rotate holds a camera position
				// aimed at TargetPos. Otherwise TargetPos is the position and Rotate goes through
				// FIdx2RadVector into Euler angles.
				if (camSetting.TargetDistance == 12345f)
				{
					component.transform.localPosition = new Vector3(camSetting.Rotate.x, camSetting.Rotate.y, camSetting.Rotate.z);
					component.transform.LookAt(camSetting.TargetPos);
				}
				else
				{
					component.transform.localPosition = new Vector3(camSetting.TargetPos.x, camSetting.TargetPos.y, camSetting.TargetPos.z);
					component.transform.localRotation = Quaternion.Euler(FIdx2RadVector(camSetting.Rotate));
				}
			}
			// Each store uses up one cam_keep_wait, so that many stores apply settings before
			// restoring can resume.
			if (store)
			{
				cam_keep_flg = true;
				if (cam_keep_wait > 0)
				{
					cam_keep_wait--;
				}
				cam_keep_pos = component.transform.localPosition;
				cam_keep_rot = component.transform.localRotation;
			}
			// Player camera input is applied after caching cam_keep_pos/cam_keep_rot, so cam_user_pos/cam_user_rot hold the
			// player-adjusted view. cam_bind_lock then makes later stores reuse it.
			if (store && !BattleMMS.m_btl_go && !Menu.IsTutorial() && BattleMMS.m_camera_ok)
			{
				InputManager.UpdateBattleCamera(component, BattleMMS.m_menu_open);
				cam_user_pos = component.transform.localPosition;
				cam_user_rot = component.transform.localRotation;
				cam_bind_lock = true;
			}
		}
	}

	/// <summary>
	/// Switches to event camera evt_cam while keeping bt_work.cam_mode, and builds a priority-2
	/// camera for it. The current camera state is pushed only when nothing is pushed yet
	/// (cam_push_id is -1) and no special camera of priority 2 or more is active.
	/// </summary>
	private static BT_CAM bt_cam_entry_banm(int evt_cam, int banm_cam_ix, BT_EFF eff)
	{
		BT_CAM result = null;
		if (btst(cam_sys.sp_cam.flag, 1u) && cam_sys.sp_cam.prio >= 2)
		{
		}
		else if (bt_work.cam_push_id == -1)
		{
			CurrentCameraPush.set(CurrentCamera);
			bt_work.cam_push_id = bt_work.cam_print;
			cam_sys_push.set(cam_sys);
			cam_actor_push.set(cam_actor);
		}
		int cam_mode = bt_work.cam_mode;
		BattleScene.CameraChange(evt_cam);
		bt_work.cam_mode = cam_mode;
		bt_work.act_cam = true;
		BT_CAM_SETTING bT_CAM_SETTING = new BT_CAM_SETTING();
		bt_cam_menu(false, true);
		bT_CAM_SETTING.cam[0].set(bt_work.cam_tbl.cam);
		bT_CAM_SETTING.prio = 2;
		// Maps option Type onto the program: Type 12 gives 6, 13 gives 7.
		bT_CAM_SETTING.type = (BT_CAM_PROG)(6 + (bt_work.cam_tbl.opt.Type - 12));
		// With an effect, the camera takes the effect's user and is updated once at once. Without
		// one, the user is cam_sys.eve_trg. Either way it returns null when bt_cam_cre refuses the
		// setting.
		if (eff != null)
		{
			bT_CAM_SETTING.user_id = eff.user_id;
			BT_CAM bT_CAM2 = bt_cam_cre(bT_CAM_SETTING, eff);
			result = bT_CAM2;
			if (bT_CAM2 == null)
			{
				return null;
			}
			work_update(bT_CAM2, bT_CAM2.lw);
			result.banm_cam_idx = banm_cam_ix;
		}
		else
		{
			bT_CAM_SETTING.user_id = cam_sys.eve_trg;
			BT_CAM bT_CAM3 = bt_cam_cre(bT_CAM_SETTING);
			result = bT_CAM3;
			if (bT_CAM3 == null)
			{
				return null;
			}
			result.banm_cam_idx = banm_cam_ix;
		}
		return result;
	}

	/// <summary>
	/// True when an active rush special camera of priority 2 or more belongs to actor ix, or to the
	/// tank ix rides when noriori is nonzero.
	/// </summary>
	public static bool _IsRushCam(int ix)
	{
		if (btst(cam_sys.sp_cam.flag, 1u) && cam_sys.sp_cam.prio >= 2 && cam_sys.sp_cam.rush)
		{
			if (cam_sys.sp_cam.user_id == btl_para[ix].id)
			{
				return true;
			}
			if (btl_para[ix].noriori != 0 && cam_sys.sp_cam.user_id == btl_para[btl_para[ix].tank_i].id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool isBanmCamera(BT_CAM_TYPE type)
	{
		bool result = false;
		switch (type)
		{
		case BT_CAM_TYPE.BT_CAM_TYPE_16:
		case BT_CAM_TYPE.BT_CAM_TYPE_17:
		case BT_CAM_TYPE.BT_CAM_TYPE_18:
		case BT_CAM_TYPE.BT_CAM_TYPE_19:
		case BT_CAM_TYPE.BT_CAM_TYPE_20:
		case BT_CAM_TYPE.BT_CAM_TYPE_25:
		case BT_CAM_TYPE.BT_CAM_TYPE_26:
		case BT_CAM_TYPE.BT_CAM_TYPE_27:
		case BT_CAM_TYPE.BT_CAM_TYPE_28:
		case BT_CAM_TYPE.BT_CAM_TYPE_29:
		case BT_CAM_TYPE.BT_CAM_TYPE_30:
			result = true;
			break;
		}
		return result;
	}

	public static float side_rot(Vector3 atk_pos, Vector3 trg_pos)
	{
		if (atk_pos.x - trg_pos.x < 0f)
		{
			return ANG_ROT(90f);
		}
		return ANG_ROT(-90f);
	}

	public static bool isNormalCamera(BT_CAM_TYPE type)
	{
		if (!isBanmCamera(type) && (type == BT_CAM_TYPE.BT_CAM_TYPE_NORMAL || type == BT_CAM_TYPE.BT_CAM_TYPE_NORMAL_LOCK || type == BT_CAM_TYPE.BT_CAM_TYPE_ZOOM || type == BT_CAM_TYPE.BT_CAM_TYPE_ZOOM_BACK))
		{
			return true;
		}
		return false;
	}

	public static bool isKaiCamera(BT_CAM_TYPE type)
	{
		return type switch
		{
			BT_CAM_TYPE.BT_CAM_TYPE_ZOOM => true, 
			BT_CAM_TYPE.BT_CAM_TYPE_ZOOM_BACK => true, 
			_ => false, 
		};
	}

	/// <summary>
	/// Flag bit 1 marks a slot in use; bt_cam_cre sets it.
	/// </summary>
	private static BT_CAM get_free_cam(BT_CAM cam)
	{
		if (!btst(cam.flag, 1u))
		{
			return cam;
		}
		return null;
	}

	private static BT_CAM get_busy_cam(BT_CAM cam)
	{
		if (btst(cam.flag, 1u))
		{
			return cam;
		}
		return null;
	}

	/// <summary>
	/// Widens ans so it bounds the point's x and y: mins go in x,y and maxes in z,w. Starting from
	/// (1,1,0,0), the first point sets all four.
	/// </summary>
	private static void ScreenInCheckRect(Vector4 tbl, ref Vector4 ans)
	{
		if (tbl.x < ans.x)
		{
			ans.x = tbl.x;
		}
		if (tbl.y < ans.y)
		{
			ans.y = tbl.y;
		}
		if (tbl.x > ans.z)
		{
			ans.z = tbl.x;
		}
		if (tbl.y > ans.w)
		{
			ans.w = tbl.y;
		}
	}

	/// <summary>
	/// Projects eight points per live, unmounted, visible actor and scores the camera pose. The
	/// points are four corners at the hit box base and four at its top. It returns 0 when the
	/// wanted actors fit inside the 0.025–0.975 margin. It returns 1 when they spill past it, and 2
	/// when a wanted actor's corner has z of 0 or more. It returns 3 when the other actors' clamped
	/// boxes cover over 0.0426 of the screen and overlap the margin.
	/// </summary>
	public static int ScreenInCheck(ref Vector4 rect, uint target_id, BT_EFF eff)
	{
		Vector4 tbl = new Vector4(0.025f, 0.025f, 0.975f, 0.975f);
		Vector4 ans = new Vector4(0.025f, 0.025f, 0.975f, 0.975f);
		Vector4 ans2 = new Vector4(1f, 1f, 0f, 0f);
		Vector4 ans3 = new Vector4(1f, 1f, 0f, 0f);
		Vector4 screen_pos = Vector4.zero;
		int result = 0;
		float num = 0f;
		bool flag = false;
		// Uses CurrentCamera without storing, so the camera cache is not written.
		ApplyCameraSetting(CurrentCamera, false);
		Vector3 hit1Pos;
		for (int i = 0; i < 23; i++)
		{
			if (btl_para[i].id == 0 || btl_para[i].noriori != 0)
			{
				continue;
			}
			BattleChara battleChara = bt_work.act[i].chara;
			bool flag2 = true;
			if (battleChara == null || !battleChara.GetModel().GetVisible())
			{
				flag2 = false;
			}
			else if (!btst(target_id, 1u) && (!btst(target_id, 2u) || eff == null || btl_para[i].id != eff.user_id) && (!btst(target_id, 4u) || eff == null || btl_para[i].id != eff.atk.trg) && (!btst(target_id, 8u) || !btst(btl_para[i].flag, 4u)))
			{
				flag2 = false;
			}
			if (!flag2)
			{
				continue;
			}
			// Corners lie on a circle of half the XZ diagonal, starting at Rot.y+45 and stepping
			// 90. For example, a 2 by 2 box gives radius about 1.414, hitting corners at ±1. The
			// second pass lifts them by Hit1Size.y.
			float num2 = battleChara.Rot.y + ANG_ROT(45f);
			Vector2 vector = new Vector2(battleChara.Hit1Size.x, battleChara.Hit1Size.z);
			Vector3 hit1Pos2 = battleChara.Hit1Pos2;
			float num3 = vector.magnitude * 0.5f;
			bool flag3 = false;
			Vector4 vector2 = new Vector4(1f, 1f, 0f, 0f);
			if (!flag2 && !btst(target_id, 1u) && battleChara.Hit1Size.y > 3f)
			{
				flag = true;
			}
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < 4; k++)
				{
					num2 += ANG_ROT(90f);
					rot_pos(out hit1Pos, hit1Pos2, num2, num3);
					CalcScreenPos(ref screen_pos, hit1Pos);
					if (flag2)
					{
						if (screen_pos.z < 0f)
						{
							ScreenInCheckRect(screen_pos, ref ans2);
						}
						else
						{
							result = 2;
						}
					}
					else if (screen_pos.z < 0f)
					{
						ScreenInCheckRect(screen_pos, ref ans3);
						ScreenInCheckRect(screen_pos, ref vector2);
					}
					else
					{
						flag3 = true;
					}
				}
				hit1Pos2.y += battleChara.Hit1Size.y;
			}
			// With bit 1 only the wanted-actor box counts, so per-actor area is skipped.
			if (btst(target_id, 1u))
			{
				continue;
			}
			vector2.x = EZ_CLAMP(vector2.x, ans.x, ans.z);
			vector2.y = EZ_CLAMP(vector2.y, ans.y, ans.w);
			vector2.z = EZ_CLAMP(vector2.z, ans.x, ans.z);
			vector2.w = EZ_CLAMP(vector2.w, ans.y, ans.w);
			// The clamped box's extents are found as z-x and w-y; for example a box from 0.2 to
			// 0.5 gives 0.3 by 0.3, adding 0.09 of screen area to num.
			float num4 = vector2.z - vector2.x;
			float num5 = vector2.w - vector2.y;
			if (num4 > 0f && num5 > 0f)
			{
				if (flag3)
				{
					result = 2;
				}
				num += num4 * num5;
			}
		}
		if (btst(target_id, 1u))
		{
			if (result == 0 && (ans2.x < tbl.x || ans2.y < tbl.y || ans2.z > tbl.z || ans2.w > tbl.w))
			{
				result = 1;
			}
		}
		else if (num > 0.0426f && ans.x < ans3.z && ans.z > ans3.x && ans.y < ans3.w && ans.w > ans3.y)
		{
			result = 3;
		}
		else if (result == 0 && (ans2.x < tbl.x || ans2.y < tbl.y || ans2.z > tbl.z || ans2.w > tbl.w))
		{
			if (ans2.y > tbl.y * 0.5f && !flag)
			{
				result = 4;
			}
			else
			{
				result = 1;
			}
			result = 1;
		}
		// rect receives the wanted-actor box only when it isn't NULL_Vector4.
		if (rect != NULL_Vector4)
		{
			rect = ans2;
		}
		return result;
	}

	/// <summary>
	/// Sets how many steps ScreenInForce may take.
	/// </summary>
	private static void BCam_ScreenInForceSet(int nScreenInForceC)
	{
		ScreenInForceC = nScreenInForceC;
	}

	/// <summary>
	/// Adjusts CurrentCamera until ScreenInCheck reports 0 or ScreenInForceC steps pass. It first
	/// puts the camera in position form (TargetDistance 12345) and takes a unit vector from camera
	/// toward the target. Actor flags are snapshotted and restored, since bt_hani_flag_SET may
	/// change them.
	/// </summary>
	public static void ScreenInForce(int cam_id = -1, int push = 0, uint target_id = 1u, BT_EFF eff = null)
	{
		Vector4 ans = Vector4.zero;
		uint[] array = new uint[23];
		for (int i = 0; i < 23; i++)
		{
			array[i] = btl_para[i].flag;
		}
		if (push == 0)
		{
			int num = ((cam_id != -1) ? cam_id : bt_work.cam_print);
			CurrentCamera.set(BattleScene.CameraGet(num));
		}
		if (CurrentCamera.TargetDistance != 12345f)
		{
			CurrentCamera.Rotate = cam_calc_position(CurrentCamera.TargetPos, CurrentCamera.Rotate, CurrentCamera.TargetDistance);
			CurrentCamera.TargetDistance = 12345f;
		}
		Vector3 vector = CurrentCamera.TargetPos - CurrentCamera.Rotate;
		vector.Normalize();
		// Bit 8 with an effect marks the attack's range flags, so ScreenInCheck can select by flag
		// bit 4. Without an effect it falls back to the target bit 4.
		if (btst(target_id, 8u))
		{
			if (eff != null)
			{
				BT_ACT bT_ACT = bt_work.act[eff.user_id - 1];
				bt_hani_flag_SET(bT_ACT.keep_pos, bT_ACT.para, bt_work.act[eff.atk.trg - 1].para, eff.atk.hani, eff.atk.rhani, eff.atk.kyori, null);
			}
			else
			{
				bset(ref target_id, 4u);
			}
		}
		int num2 = 0;
		// Listed default cameras first move forward by 10, or 30 on a turn, or 20 for camera 12,
		// and then back off from there.
		float num3 = ((!bt_work.turn) ? 10 : 30);
		int num4 = ((cam_id != -1) ? cam_id : bt_work.cam_print);
		if (num4 == 12)
		{
			num3 = 20f;
		}
		switch ((BCAM)num4)
		{
		case BCAM.BCAM_DEFAULT_3:
		case BCAM.BCAM_DEFAULT_5:
		case BCAM.BCAM_DEFAULT_8:
		case BCAM.BCAM_DEFAULT_10:
		case BCAM.BCAM_DEFAULT_11:
		case BCAM.BCAM_DEFAULT_12:
		case BCAM.BCAM_DEFAULT_13:
			CurrentCamera.TargetPos += vector * num3;
			CurrentCamera.Rotate += vector * num3;
			break;
		}
		// The cached camera pose and wait count are put back after the loop unchanged.
		Vector3 keep_pos = cam_keep_pos;
		Quaternion keep_rot = cam_keep_rot;
		int keep_count = cam_keep_wait;
		// Code 3 raises the camera one unit, code 4 lowers it one unit and backs off, and any
		// other nonzero code backs off one unit along the view line.
		while (num2 < ScreenInForceC)
		{
			int check = ScreenInCheck(ref ans, target_id, eff);
			if (check == 0)
			{
				break;
			}
			if (check == 4)
			{
				CurrentCamera.Rotate.y -= 1f;
				CurrentCamera.Rotate -= vector;
			}
			else if (check == 3)
			{
				CurrentCamera.Rotate.y += 1f;
			}
			else
			{
				CurrentCamera.Rotate -= vector;
			}
			num2++;
		}
		cam_keep_pos = keep_pos;
		cam_keep_rot = keep_rot;
		cam_keep_wait = keep_count;
		for (int num6 = 0; num6 < 23; num6++)
		{
			btl_para[num6].flag = array[num6];
		}
	}

	public static bool zshift_pcAB(BT_CAM_TYPE type)
	{
		bool result = false;
		switch (type)
		{
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC:
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2:
			result = true;
			break;
		}
		return result;
	}

	public static bool zshift_eneAB(BT_CAM_TYPE type)
	{
		bool result = false;
		switch (type)
		{
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE:
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2:
			result = true;
			break;
		}
		return result;
	}

	public static bool zshift_B(BT_CAM_TYPE type)
	{
		bool result = false;
		switch (type)
		{
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2:
		case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Non-menu settings all share sp_cam. If it is busy (bit 32, or bit 1 without bit 2), the new
	/// setting needs strictly higher priority, otherwise null; then the old camera is finished. The
	/// menu type takes menu_cam only if it is free.
	/// </summary>
	public static BT_CAM bt_cam_cre(BT_CAM_SETTING setting, BT_EFF eff = null)
	{
		BT_CAM bT_CAM = null;
		switch (setting.type)
		{
		default:
			if (btst(cam_sys.sp_cam.flag, 32u) || (btst(cam_sys.sp_cam.flag, 1u) && !btst(cam_sys.sp_cam.flag, 2u)))
			{
				if (setting.prio <= cam_sys.sp_cam.prio)
				{
					return null;
				}
				bt_cam_done(cam_sys.sp_cam);
			}
			bT_CAM = cam_sys.sp_cam;
			break;
		case BT_CAM_PROG.BT_CAM_PROG_MENU:
			bT_CAM = get_free_cam(cam_sys.menu_cam);
			if (bT_CAM == null)
			{
				Debug.LogWarning("#cam menu 初期化周りの未対応箇所がある : ");
				return null;
			}
			break;
		}
		// Both slots drop their effect link before the chosen one is reset, marked busy and
		// filled.
		cam_sys.sp_cam.eff = null;
		cam_sys.menu_cam.eff = null;
		bT_CAM.clr();
		bset(ref bT_CAM.flag, 1u);
		bT_CAM.eff = eff;
		bT_CAM.setting.set(setting);
		bT_CAM.prio = setting.prio;
		if (setting.type == BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK_SP)
		{
			bset(ref bT_CAM.flag, 1024u);
		}
		// With an effect, the camera copies its span, user and target, and hooks the effect's done
		// callback. It also resets player camera input and releases bind lock, so
		// ApplyCameraSetting stops restoring the player pose.
		if (eff != null)
		{
			bT_CAM.eff_st = bT_CAM.eff.st;
			bT_CAM.eff_ed = bT_CAM.eff.ed;
			if (bT_CAM.eff.atk != null)
			{
				bT_CAM.user_id = bT_CAM.eff.user_id;
				bT_CAM.tgt_id = bT_CAM.eff.atk.trg;
			}
			eff.ts_done = BT_EFF_DONE.bt_eff_done_hook;
			eff.bt_cam = bT_CAM;
			InputManager.ResetBattleCamera();
			cam_bind_lock = false;
		}
		return bT_CAM;
	}
}
