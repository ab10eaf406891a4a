/*
 * Works out where battle shot effects start and land, and decides when a shot may fire.
 * shot_start_cam_wait is polled until it returns true. Its first ready pass turns the attacker,
 * places eff.st and eff.pos, and calls shot_start_pose_set for animation, voice and weapon
 * mounting. Later passes ask weapon_trig_check whether the attack point has fired, then fill
 * eff.st and eff.ed. bt_eff_default fires repeated shots from the same effect state, while the
 * remaining helpers derive hit, counter and start positions. State is shared through BT_EFF flag
 * bits, bt_work.act entries and the user's SB_PARA flags.
 */
using System;
using UnityEngine;

public partial class mm4
{
	/// <summary>
	/// Decides whether a shot may start this frame; returns false to make the caller retry next
	/// frame. The first ready pass turns the attacker, sets the start position and calls shot_start_pose_set, which
	/// sets 67108864u, so that block runs at most once per effect.
	/// </summary>
	public static bool shot_start_cam_wait(BT_EFF eff)
	{
		bool ready = true;
		SB_PARA user = bt_find_para(eff.user_id);
		// Attack flag 8 skips every wait and returns before flag 524288u is set at the end.
		if (eff.atk != null && btst(eff.atk.flag, 8))
		{
			return true;
		}
		if (!btst(eff.flag, 67108864u))
		{
			// User flag 2097152u means no waiting, so ready stays true; user flag 256u blocks the
			// shot.
			if (btst(user.flag, 2097152u))
			{
			}
			else if (btst(user.flag, 256u))
			{
				ready = false;
			}
			else if (bt_work.cam_tbl.opt.CamWait)
			{
				// With CamWait on, an active camera must have run at least 60 frames and then pass
				// the centre check; with no active camera the shot is not held back.
				BT_CAM cam = bt_cam_active();
				if (cam != null)
				{
					if (cam.frame < 60)
					{
						ready = false;
					}
					else
					{
						ready = bt_cam_center_check();
					}
				}
			}
			if (ready)
			{
				if (btst(user.flag, 2097152u))
				{
					shot_start_pose_set(eff);
				}
				else if (eff.atk != null && btst(eff.atk.flag, 16))
				{
					// Attack flag 16 places the start point without turning the attacker.
					atk_attck_pos(user, 1, out eff.st, eff.atk);
					eff.pos = eff.st;
				}
				else if (eff.atk != null && !btst(eff.atk.flag, 8))
				{
					SB_PARA target = bt_find_para(eff.atk.trg);
					BattleChara userChara = bt_BattleChara(user);
					BattleChara targetChara = bt_BattleChara(target);
					bool rotate = false;
					float rot = 0f;
					// With effect flag 32768u the attacker always faces the target, skipping the
					// self and own-vehicle checks below.
					if (btst(eff.flag, 32768u))
					{
						Vector3 dir = targetChara.GetModel().GetPos() - userChara.GetModel().GetPos();
						rot = math.Atan2Rad(dir.x, dir.z);
						rotate = true;
					}
					else if (user.tank_i != target.id - 1 && (object)user != (object)target && userChara != null && targetChara != null && (object)userChara != (object)targetChara)
					{
						// Turns only when the target is neither the user, the user's own
						// character, nor the entry at the user's tank_i.
						Vector3 dir = targetChara.GetModel().GetPos() - userChara.GetModel().GetPos();
						rot = math.Atan2Rad(dir.x, dir.z);
						if (eff.atk != null && eff.atk.sub_act2 == 485)
						{
							rot += ANG_ROT(180f);
						}
						rotate = true;
						// A vehicle already turned during this update frame is not turned again.
						if (bt_work.act[user.id - 1].tank_rot_frame == bt_work.update_frame)
						{
							rotate = false;
						}
						else if (userChara.type == BattleChara.TYPE.TYPE_TANK || userChara.type == BattleChara.TYPE.TYPE_BIKE)
						{
							// For vehicle weapon attacks with sub_act1 of 5 or more, sub_act1 - 5
							// is the mount index given to GetShotMatrix; WeaponPos uses the same
							// offset.
							if ((eff.atk.act_zokusei == 1 || eff.atk.act_zokusei == 16) && eff.atk.sub_act1 >= 5)
							{
								if (eff.atk.hani == EMC_HANI.RNG_MMS_LVUP_SE)
								{
									// For this range, the first effect sets flag2 bit 0x10000
									// (65536u) and turns; any later effect that finds the bit set
									// does not turn.
									if ((user.flag2 & 0x10000) != 0)
									{
										rotate = false;
									}
									bset(ref user.flag2, 65536u);
								}
								if (rotate)
								{
									Vector3 shotDir = new Vector3(5f, 0f, 0f);
									BattleTank tank = (BattleTank)userChara;
									Matrix4x4 shotMtx = Matrix4x4.identity;
									int ana = eff.atk.sub_act1;
									// shot_rot keeps the raw yaw toward the target, and shot_mv
									// keeps the unit direction to it.
									bt_work.act[user.id - 1].shot_rot = rot;
									// The body is set to a fixed 270° yaw before the mount matrix
									// is read, so the mount's world direction is measured from a
									// known heading. rot is then shifted by that offset plus 90°
									// so the mount, not the body, faces the target.
									tank.GetModel().SetRotY(ANG_ROT(270f));
									tank.tankControl.GetShotMatrix(ref shotMtx, ana - 5);
									Vector3 worldDir = shotMtx.MultiplyVector(shotDir);
									rot = rot - math.Atan2Rad(worldDir.x, worldDir.z) + ANG_ROT(90f);
									bt_work.act[user.id - 1].shot_mv = dir;
									bt_work.act[user.id - 1].shot_mv.Normalize();
								}
							}
						}
					}
					if (rotate)
					{
						bt_chara_rot(user, rot);
					}
					// Runs after bt_chara_rot, so the start point is taken after any turn.
					atk_attck_pos(user, 1, out eff.st, eff.atk);
					eff.pos = eff.st;
				}
				// Guards against a second call when the block at the top already called
				// shot_start_pose_set.
				if (!btst(eff.flag, 67108864u))
				{
					shot_start_pose_set(eff);
				}
			}
		}
		if (btst(user.flag, 2097152u))
		{
		}
		else if (ready && btst(eff.flag, 67108864u))
		{
			// Because shot_start_pose_set has just set 67108864u, this trigger phase can also run
			// on the same frame the pose was set.
			if (!weapon_trig_check(eff))
			{
				ready = false;
			}
			if (ready && eff.atk != null)
			{
				SB_PARA tgt;
				// A trg of 0 asks atk_seizon_tgt for a target, and the chosen id is written back
				// into trg below.
				if (eff.atk.trg == 0)
				{
					tgt = atk_seizon_tgt(eff.atk);
				}
				else
				{
					tgt = bt_find_para(eff.atk.trg);
				}
				// With ts_ctrl 13, eff.st keeps the start point set earlier instead of taking the
				// weapon position.
				if (eff.ts_ctrl != 13)
				{
					WeaponPos(eff);
				}
				if (btst(eff.flag, 32768u))
				{
					geigeki_pos_calc(ref eff.ed, eff.gaigeki, 1);
				}
				else if (tgt != null)
				{
					eff.atk.trg = tgt.id;
					atk_hit_pos(eff.atk.trg, out eff.ed, eff.atk.sub_act2, eff.atk.hani);
				}
				// Flag 268435456u is set even when no target was found and eff.ed was left
				// unchanged.
				bset(ref eff.flag, 268435456u);
				// act_sub is advanced once per fired shot, except for attacks with flag 8.
				if (!btst(eff.atk.flag, 8))
				{
					user.act_sub++;
				}
			}
			// Shot graphic 57 always ends at y = 0.
			if (eff.shot.efg == 57)
			{
				eff.ed.y = 0f;
			}
		}
		// Set on every pass past the early return, whether ready or not.
		bset(ref eff.flag, 524288u);
		return ready;
	}

	/// <summary>
	/// Rejects points with negative w, and allows a margin of 0.25 beyond each side horizontally
	/// and 0.416 vertically. For example, x = 1.2 passes and x = 1.3 fails.
	/// </summary>
	public static bool CheckScreenPos(Vector4 v)
	{
		if (v.w < 0f)
		{
			return false;
		}
		if (v.x < -0.25f || v.x > 1.25f || v.y < -0.416f || v.y > 1.416f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Counter effects (flag 32768u) use the tip of mv3 scaled by scale.x when flag 32u is set;
	/// otherwise they use the midpoint of pos and gaigeki.pos, so (0,0,0) and (4,2,0) give (2,1,0).
	/// Other effects start from pos or hit, then efh_pos_type may override that: 1 uses ed, 7
	/// recomputes the hit point, 2 takes only the target model's y, 3 and 5 take its whole
	/// position, and 4 zeroes y.
	/// </summary>
	public static void hit_eff_pos(out Vector3 tgt, BT_EFF efc)
	{
		int efh_pos_type = efh_fill(efc.shot.efh).efh_pos_type;
		SB_ATK atk = efc.atk;
		Vector3 pos;
		SB_PARA target = null;
		bool useEffPos = true;
		if (btst(efc.flag, 32768u))
		{
			if (btst(efc.flag, 32u))
			{
				tgt = efc.pos + efc.mv3 * efc.scale.x;
			}
			else
			{
				tgt = (efc.pos + efc.gaigeki.pos) * 0.5f;
			}
			return;
		}
		if (efc.atk != null && btst(efc.atk.flag, 2))
		{
			tgt = efc.pos;
			return;
		}
		if (efc.atk != null)
		{
			target = bt_find_para(efc.atk.trg);
			// A target with nonzero noriori is replaced by the entry at its tank_i.
			if (target.noriori != 0)
			{
				target = btl_para[target.tank_i];
			}
		}
		if (atk != null && bt_hani_type(atk.hani) != 1)
		{
			useEffPos = false;
		}
		if (btst(efc.flag, 1u) && useEffPos)
		{
			tgt = efc.pos;
		}
		else
		{
			tgt = efc.hit;
		}
		switch (efh_pos_type)
		{
		case 1:
			tgt = efc.ed;
			break;
		case 7:
			atk_hit_pos(efc.atk.trg, out tgt, efc.atk.sub_act2, efc.atk.hani);
			break;
		case 2:
		case 3:
		case 5:
			if (target != null)
			{
				BattleChara chara = bt_BattleChara(target);
				if (chara != null)
				{
					pos = chara.GetModel().GetPos();
					if (efh_pos_type == 3 || efh_pos_type == 5)
					{
						tgt = pos;
					}
					else
					{
						tgt.y = pos.y;
					}
				}
			}
			break;
		case 4:
			tgt.y = 0f;
			break;
		}
	}

	/// <summary>
	/// Pulls end back toward start by half the character's Hit1Radius, or by 1 with no character.
	/// For example, start (0,0,0), end (10,0,0) and Hit1Radius 4 give (8,0,0). Type 1 instead lifts
	/// end by the radius. If start equals end, Unity's normalized returns zero, so hitPos is end.
	/// An unknown id gives zero.
	/// </summary>
	public static void bt_eff_hit_shift(int id, out Vector3 hitPos, Vector3 start, Vector3 end, int type)
	{
		float radius = 1f;
		SB_PARA para = bt_find_para(id);
		if (para != null)
		{
			BattleChara chara = bt_BattleChara(para);
			if (chara != null)
			{
				radius = chara.Hit1Radius * 0.5f;
			}
		}
		if (para != null)
		{
			switch (type)
			{
			default:
			{
				Vector3 diff = end - start;
				Vector3 shift = diff.normalized;
				shift *= radius;
				hitPos = end - shift;
				break;
			}
			case 1:
			{
				Vector3 down = default(Vector3);
				down.x = 0f;
				down.y = -1f;
				down.z = 0f;
				hitPos = end - down * radius;
				break;
			}
			}
		}
		else
		{
			hitPos = Vector3.zero;
		}
	}

	private static void shot_start_pose_set(BT_EFF eff)
	{
		// Set first, so the early returns below still count as having run.
		bset(ref eff.flag, 67108864u);
		if (btst(eff.flag, 536870912u))
		{
			return;
		}
		if (eff.atk == null)
		{
			return;
		}
		SB_PARA user = bt_find_para(eff.user_id);
		BattleChara chara = bt_BattleChara(user);
		switch (chara.type)
		{
		case BattleChara.TYPE.TYPE_PC:
		case BattleChara.TYPE.TYPE_BIKE:
			// A bike whose act_zokusei isn't 1 leaves the switch here with no pose or voice.
			if (eff.atk.act_zokusei != 1)
			{
				if (chara.type == BattleChara.TYPE.TYPE_PC)
				{
					bool skipWeapon = false;
					// sub_act2 533 keeps the current weapon mounts.
					if (eff.atk.sub_act2 == 533)
					{
						skipWeapon = true;
					}
					if (!skipWeapon)
					{
						// Mounts each of the four slots that has a nonzero model id and copies
						// HitShiftVal into its Attack1Shift, logging any slot that has no attack
						// bone or no linked weapon.
						for (int i = 0; i < 4; i++)
						{
							if (eff.attack.model_id[i] != 0)
							{
								((BattlePc)chara).WeaponMountSet(i, eff.attack.model_id[i]);
								BattleChara weapon = chara.LinkGraChara(i);
								if (weapon != null && weapon.Attack1BoneIdx == null)
								{
									Debug.LogError("PC-WEAPON ATTACK01 未設定! モデルID：" + eff.attack.model_id[i] + "(グラフィックへ連絡を！)");
								}
								if (weapon != null)
								{
									weapon.Attack1Shift = HitShiftVal(eff);
								}
								else
								{
									Debug.LogWarning("WeaponSet ない武器を指定" + eff.attack.model_id[i]);
								}
							}
						}
					}
					// User flag 16777216u or an anim_id of 0 puts the party member in its stay
					// pose instead of playing an attack animation.
					if (btst(user.flag, 16777216u))
					{
						bt_paty_stay_set(user, true, true);
					}
					else if (eff.attack.anim_id == 0)
					{
						bt_paty_stay_set(user, true, true);
					}
					else
					{
						chara.SetAnim(eff.attack.anim_id, AnimMode.ANIM_MODE_ONETIME);
					}
					PC_VOICE_CALL(eff.atk.pid, eff.atk.voice);
				}
				break;
			}
			PC_VOICE_CALL(eff.atk.pid, eff.atk.voice);
			break;
		case BattleChara.TYPE.TYPE_TANK:
			PC_VOICE_CALL(eff.atk.pid, eff.atk.voice);
			break;
		case BattleChara.TYPE.TYPE_ENEMY:
		{
			int motNo = MONS_MOT(eff.attack.anim_id);
			// The stay_no fallback only reaches MONS_ANIME_SE_CALL, because SetAnimNo runs only
			// when anim_id is nonzero.
			if (motNo == 0)
			{
				motNo = user.stay_no;
			}
			if (eff.attack.anim_id != 0)
			{
				chara.SetAnimNo(motNo, AnimMode.ANIM_MODE_ONETIME);
			}
			chara.Attack1Shift = HitShiftVal(eff);
			if (eff.atk.act_zokusei == 8)
			{
				// For act_zokusei 8, the voice is skipped only when flag2 bit 16384u is set and
				// kodo is 6; playing the voice clears that bit.
				if (!btst(user.flag2, 16384u) || eff.atk.kodo != 6)
				{
					MONS_VOICE_CALL((ushort)user.no, eff.atk.kodo);
					bclr(ref user.flag2, 16384u);
				}
			}
			else
			{
				MONS_VOICE_CALL((ushort)user.no, eff.atk.kodo);
			}
			MONS_ANIME_SE_CALL((ushort)user.no, motNo);
			if (eff.attack.anim_id != 0)
			{
				BattleScene.ChildSetAnimNo(user, MONS_MOT(eff.attack.anim_id), AnimMode.ANIM_MODE_ONETIME);
			}
			int idleNo = MONS_NEXT_IDEL(eff.attack.anim_id);
			if (idleNo != 0)
			{
				// A next idle of 0 means keep the current one, so 10 stands in for idle 0.
				if (idleNo == 10)
				{
					idleNo = 0;
				}
				user.stay_no = (byte)idleNo;
				chara.SetIdleAnimNo((byte)idleNo);
			}
			break;
		}
		}
		if (!btst(eff.atk.flag, 8))
		{
			atk_attck_pos(user, 1, out eff.st, eff.atk);
			eff.pos = eff.st;
		}
		switch (btlanm[eff.atk.sub_act2].proc)
		{
		case 4:
		{
			// Move proc 4 zeroes both move waits. kodo_no 757 sets act_run_c 2 and user flag
			// 268435456u, and a failed bt_random_move clears both.
			BT_ACT act = bt_work.act[eff.atk.id - 1];
			act.para.move_start_wait = 0;
			act.para.move_end_wait = 0;
			if (user.kodo[eff.atk.kodo].kodo_no == 757)
			{
				user.act_run_c = 2;
				bset(ref user.flag, 268435456u);
			}
			if (!bt_random_move(user))
			{
				user.act_run_c = 0;
				bclr(ref user.flag, 268435456u);
			}
			break;
		}
		}
	}

	/// <summary>
	/// bt_eff_default clears flag 134217728u before its own check and sets it afterwards, so later
	/// checks for that effect return true at once. Flag 512u forces false. A true result advances
	/// attack01_cnt2.
	/// </summary>
	private static bool weapon_trig_check(BT_EFF eff)
	{
		bool result = false;
		if (btst(eff.flag, 134217728u))
		{
			return true;
		}
		if (btst(eff.flag, 512u))
		{
			return false;
		}
		if (eff.atk != null)
		{
			SB_PARA user = bt_find_para(eff.user_id);
			BattleChara chara = bt_BattleChara(user);
			if (chara != null)
			{
				switch (chara.type)
				{
				case BattleChara.TYPE.TYPE_PC:
				case BattleChara.TYPE.TYPE_BIKE:
					switch (eff.atk.act_zokusei)
					{
					default:
					{
						if (chara.type == BattleChara.TYPE.TYPE_BIKE)
						{
							return true;
						}
						bool bodyChecked = false;
						bool noWeapon = true;
						for (int i = 0; i < 4; i++)
						{
							// Slots with no model or switched off are skipped. Slot 3 is checked
							// as the body, and the first slot that fires wins.
							if (eff.attack.model_id[i] == 0 || eff.attack.off[i])
							{
								continue;
							}
							BattleEffect weapon = chara.LinkGraChara(i);
							if (weapon != null)
							{
								noWeapon = false;
							}
							bool isBody = i == 3;
							if (isBody)
							{
								bodyChecked = true;
							}
							if (BT_EFF.Attack1_WeaponWait(eff, weapon, isBody))
							{
								result = true;
								break;
							}
						}
						// When slot 3 was not examined, link slot 0 is still checked as the body.
						if (!bodyChecked && BT_EFF.Attack1_WeaponWait(eff, chara.LinkGraChara(0), player_body: true))
						{
							result = true;
						}
						// With no linked weapon, including when every slot was skipped, it warns
						// once and returns true regardless.
						if (noWeapon)
						{
							if (!LogPcBukinasi)
							{
								LogPcBukinasi = true;
								Debug.LogWarning("PCに武器がない状態。作成中でなっているはず");
							}
							result = true;
						}
						break;
					}
					case 15:
						return true;
					case 1:
						result = BT_EFF.kuruma_WeaponWait(eff);
						break;
					}
					break;
				case BattleChara.TYPE.TYPE_TANK:
					result = BT_EFF.kuruma_WeaponWait(eff);
					break;
				case BattleChara.TYPE.TYPE_ENEMY:
					result = BT_EFF.Attack1_WeaponWait(eff, chara, player_body: true);
					break;
				}
			}
		}
		if (result)
		{
			eff.attack01_cnt2++;
		}
		return result;
	}

	public static void WeaponPos(BT_EFF eff)
	{
		if (eff.atk != null)
		{
			SB_PARA user = bt_find_para(eff.user_id);
			BattleChara chara = bt_BattleChara(user);
			if (chara != null)
			{
				BattleChara.TYPE type = chara.type;
				// A bike counts as a tank for mount indices 5 and up, and as a PC otherwise.
				if (type == BattleChara.TYPE.TYPE_BIKE)
				{
					if (eff.atk.sub_act1 >= 5)
					{
						type = BattleChara.TYPE.TYPE_TANK;
					}
					else
					{
						type = BattleChara.TYPE.TYPE_PC;
					}
				}
				switch (type)
				{
				case BattleChara.TYPE.TYPE_PC:
					if (eff.atk.act_zokusei != 1)
					{
						// User 9 starts at a fixed height of 2.5, while others start 1.5 above the
						// model.
						if (eff.user_id == 9)
						{
							eff.st = chara.GetModel().GetPos();
							eff.st.y = 2.5f;
						}
						else
						{
							eff.st = chara.GetModel().GetPos();
							eff.st.y += 1.5f;
						}
						for (int i = 0; i < 4; i++)
						{
							if (!eff.attack.off[i] && eff.attack.model_id[i] != 0)
							{
								BattleChara weapon = chara.LinkGraChara(i);
								// The first active weapon whose Attack1Trig is set supplies the
								// translation of its Attack1Mtx. When noriori is 1, that value is
								// divided per axis by the character's scale.
								if (weapon != null && weapon.Attack1Trig)
								{
									Vector3 column = weapon.Attack1Mtx.GetColumn(3);
									if (user.noriori == 1)
									{
										eff.st.x = column.x / chara.Scale.x;
										eff.st.y = column.y / chara.Scale.y;
										eff.st.z = column.z / chara.Scale.z;
									}
									else
									{
										eff.st = column;
									}
									break;
								}
							}
						}
					}
					break;
				case BattleChara.TYPE.TYPE_TANK:
					if (eff.atk.act_zokusei == 1 || eff.atk.act_zokusei == 16)
					{
						BattleTank battleTank = (BattleTank)chara;
						int ana = eff.atk.sub_act1;
						TransformInfo transformInfo;
						// Indices below 5 are passed to GetShotMatrix unchanged, with a warning.
						if (ana < 5)
						{
							Debug.LogWarning("#クルマの武器位置が「TANK_ANA_I+N」で無くなった？  sub_act1 : " + ana);
							transformInfo = battleTank.tankControl.GetShotMatrix(ana);
						}
						else
						{
							transformInfo = battleTank.tankControl.GetShotMatrix(ana - 5);
						}
						// Without a mount transform, the start point falls back to 10 above the
						// tank.
						if (transformInfo == null)
						{
							Debug.LogWarning(battleTank.GetName() + "#GetShotMatrix()がNULL  ana:" + ana);
							eff.st = battleTank.GetModel().GetPos();
							eff.st.y += 10f;
						}
						else
						{
							eff.st = transformInfo.position;
						}
					}
					else
					{
						eff.st = chara.GetModel().GetPos();
						eff.st.y += 1.5f;
					}
					break;
				case BattleChara.TYPE.TYPE_ENEMY:
					eff.st = chara.Attack1Mtx.GetColumn(3);
					break;
				}
			}
		}
		// Runs even with no attack, copying whatever eff.st holds.
		eff.pos = eff.st;
	}

	public static void geigeki_pos_calc(ref Vector3 pos, BT_EFF eff, int scale)
	{
		// prog 1 and 6 offset from hansya, 2 offsets from pos, 4 uses mv2 times scale.x and
		// ignores scale, 0 leaves pos unchanged, and any other value takes hansya.
		switch (eff.shot.prog)
		{
		case 1:
			pos = eff.hansya + eff.mv * scale;
			break;
		case 2:
			pos = eff.pos + eff.mv * scale;
			break;
		case 6:
			pos = eff.hansya + eff.mv * scale;
			break;
		case 0:
			break;
		default:
			pos = eff.hansya;
			break;
		case 4:
			pos = eff.pos + eff.mv2 * eff.scale.x;
			break;
		}
	}

	public static void watch_effect_set(BT_EFF eff, BT_EFF watch)
	{
		// Only the first watched effect is kept; bt_eff_default clears it once that effect sets
		// flag 8192u.
		if (eff.watch == null)
		{
			eff.watch = watch;
			eff.watch_nnn = true;
		}
	}

	/// <summary>
	/// Called each frame, it returns true after TS_DEL_DELAYOPT once the effect is done. While
	/// attack01_cnt is positive, each trigger, or frame 0 without waiting, fires one shot, and only
	/// the frame-0 shot is watched.
	/// </summary>
	public static bool bt_eff_default(BT_EFF eff)
	{
		int user_id = eff.user_id;
		SB_PARA user = bt_find_para(user_id);
		BattleChara chara = bt_BattleChara(user);
		bclr(ref eff.flag, 134217728u);
		if (eff.attack01_cnt > 0 && (eff.frame == 0 || weapon_trig_check(eff)))
		{
			WeaponPos(eff);
			// For sub_act2 257, the start point is stored when the count is 3 and reused for later
			// shots, so counts 2 and 1 fire from the same place.
			if (eff.atk.sub_act2 == 257)
			{
				if (eff.attack01_cnt == 3)
				{
					eff.tgt_pos_tmp = eff.st;
				}
				else
				{
					eff.st = eff.tgt_pos_tmp;
				}
			}
			if (eff.frame == 0)
			{
				watch_effect_set(eff, atk_start_one(user, eff.atk, eff.shot, 0, eff.st, NULL_Vector3, true));
			}
			else
			{
				atk_start_one(user, eff.atk, eff.shot, 0, eff.st, NULL_Vector3, true);
			}
			eff.mot_wait = 0;
			eff.attack01_cnt--;
		}
		chara = bt_BattleChara(user);
		bset(ref eff.flag, 134217728u);
		bool finished = false;
		if (isKuruma(user))
		{
			// Vehicles finish in stages: after flag 512u or the last shot, the sixth such frame
			// sets 2097152u and user flag2 bit 1, then the watched effect must end, and only then
			// does the following frame finish.
			if (btst(eff.flag, 512u) || eff.attack01_cnt <= 0)
			{
				if (!btst(eff.flag, 2097152u))
				{
					if (++eff.tank_min_wait > 5)
					{
						bset(ref eff.flag, 2097152u);
						bset(ref user.flag2, 1u);
					}
				}
				else if (eff.watch != null)
				{
					if (btst(eff.watch.flag, 8192u))
					{
						eff.watch = null;
					}
				}
				else
				{
					finished = true;
				}
			}
		}
		else
		{
			if (eff.watch != null)
			{
				if (btst(eff.watch.flag, 8192u))
				{
					eff.watch = null;
				}
			}
			else if (chara.GetModel().IsEndAnim() || btst(eff.flag, 512u))
			{
				finished = true;
			}
			else if ((eff.frame != 0 && chara.GetModel().GetEndFrame() == 0) || chara.GetModel().GetEndFrame() < eff.mot_end_wait)
			{
				finished = true;
			}
			eff.mot_end_wait++;
		}
		if (finished)
		{
			TS_DEL_DELAYOPT(eff);
			return true;
		}
		return false;
	}

	public static void shot_axis_move(BT_EFF eff, int type = 0, float angle = 0f)
	{
		// Rotates only when the graphics are valid and mv is nonzero, applying the same axis to
		// p_efg3 when it exists.
		if (EFG_SAFE(eff) && eff.mv.sqrMagnitude != 0f)
		{
			eff.p_efg.SetRotAxis(eff.mv, type, angle);
			if (eff.p_efg3 != null)
			{
				eff.p_efg3.SetRotAxis(eff.mv, type, angle);
			}
		}
	}
}
