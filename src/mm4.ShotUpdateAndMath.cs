/*
 * Advances battle shot and beam effects by one frame each: shot_update moves a shot and, driven by
 * bits in its flag word, decides whether it was intercepted, hit, reflected or missed, and
 * shot_beam_update then grows or shrinks the beam model using the bits shot_update set. Hit
 * results come from bt_eff_hani_hit, which walks the battle slots and merges per-slot results from
 * bt_eff_hani_hit_one, and efg_remove releases the effect models once. The rest are shared
 * helpers: bit-mask operations, clamps and angle conversions, a camera orbit position, a '$'-code
 * text expander with its registry, table accessors and a JSON loader.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class mm4
{
	/// <summary>
	/// Returns true when the shot has finished this frame; on that path bit 8192 is also set and
	/// the effect model may be released.
	/// </summary>
	public static bool shot_update(BT_EFF p)
	{
		bool result = false;
		// For a user whose syori_no is 42, bit 8 is cleared first, so the end-distance check below
		// uses full 3D distance to p.ed rather than flattened distance.
		if (btl_para[p.user_id - 1].syori_no == 42)
		{
			bclr(ref p.flag, 8u);
		}
		// Position advances by mv every frame unless bit 16777216 holds it still; the model only
		// follows when EFG_SAFE passes.
		if (!btst(p.flag, 16777216u))
		{
			p.pos += p.mv;
			if (EFG_SAFE(p))
			{
				p.p_efg.SetPos(p.pos.x, p.pos.y, p.pos.z);
			}
		}
		// 136192 is 131072 | 4096 | 1024, the bits set below on interception, reflection and hit,
		// so a shot already resolved keeps returning true on every later call.
		if (btst(p.flag, 136192u))
		{
			return true;
		}
		Vector3 tip;
		// Beams test at their tip, pos + mv3 * length: pos (0,1,0), mv3 (0,0,1) and scale.x 5 give
		// tip (0,1,5).
		if (btst(p.flag, 32u))
		{
			tip = p.pos + p.mv3 * p.scale.x;
		}
		else
		{
			tip = p.pos;
		}
		// 98304 is 65536 | 32768, so the lost-interception state and the chase state are both
		// cleared; flag2 bit 8 lets shot_beam_update start shrinking once hit.y drops below zero.
		if (btst(p.flag, 65536u))
		{
			p.miss_wait = 60;
			bclr(ref p.flag, 98304u);
			bset(ref p.flag2, 8u);
		}
		else if (btst(p.flag, 32768u))
		{
			// Beams, and shots without bit 2, chase the linked effect's position; shots with bit 2
			// only end the chase when frame reaches time_arg.
			bool track_target = true;
			if (!btst(p.flag, 32u))
			{
				if (btst(p.flag, 2u))
				{
					track_target = false;
				}
			}
			Vector3 target_pos = p.gaigeki.pos;
			bool reached = false;
			if (track_target)
			{
				// A squared distance under 4 means the tip is within 2 units.
				if (math.DistanceSquare(tip, target_pos) < 4f || p.frame == p.shot.time_arg)
				{
					reached = true;
				}
				// A beam tip below ground breaks the link, and the next call takes the 60-frame
				// wait branch above.
				if (btst(p.flag, 32u) && tip.y < 0f)
				{
					bset(ref p.flag, 65536u);
					p.gaigeki.gaigeki = null;
				}
			}
			else if (p.frame == p.shot.time_arg)
			{
				reached = true;
			}
			if (reached)
			{
				efg_efh(p);
				// Bit 131072 makes later calls return at the early exit, and bit 2 on the other
				// attack ends that attack's shot through the next else-if branch.
				bset(ref p.flag, 131072u);
				bset(ref p.gaigeki.atk.flag, 2u);
				result = true;
				p.end_frame = p.frame;
			}
		}
		else if (p.atk != null && btst(p.atk.flag, 2))
		{
			efg_efh(p);
			result = true;
		}
		else if (p.miss_wait > 0)
		{
			// After a miss the shot lingers miss_wait calls: 15 ends on the 15th call, 1 on the
			// next one.
			if (--p.miss_wait <= 0)
			{
				result = true;
			}
		}
		else if (!btst(p.flag, 2048u))
		{
			// Only beams with an attack compute a range type; types 1 and 4 take the
			// swept-rectangle test, and all others use the endpoint test in the else branch.
			int hani_type = 0;
			if (p.atk != null && btst(p.flag, 32u))
			{
				hani_type = bt_hani_type(p.atk.hani);
			}
			if (hani_type == 4 || hani_type == 1)
			{
				BT_ACT user_act = bt_work.act[p.atk.id - 1];
				int hani_flag = 0;
				if (p.atk.hani != EMC_HANI.RNG_HEN_NA)
				{
					int rhani = bt_rhani_fill(p.atk.hani, p.atk.rhani);
					// Example: rhani 10 gives (0.1 + 0.1) * 0.5 = 0.1, and after the ×5 below each
					// side extends 0.5, a full width of 1.0.
					float half_width = (0.1f + 0.01f * (float)rhani) * 0.5f;
					Vector3 back = p.pos - tip;
					float length = p.scale.x;
					if (length > 0f)
					{
						// The rectangle reaches one growth step of pow past the current length.
						length += p.pow;
						// The horizontal direction comes from the back vector (tip to pos) through
						// atan2, using 6.28 and 1.57 as approximations of 2π and π/2.
						float angle = 6.28f - (math.Atan2Rad(back.x, back.z) + 1.57f);
						Vector3 dir;
						dir.x = math.CosRad(angle);
						dir.z = math.SinRad(angle);
						dir.y = 0f;
						Vector3 side;
						// side is dir turned a quarter turn in the XZ plane, so the four corners
						// form a rectangle around the beam.
						side.x = dir.z;
						side.z = -dir.x;
						side.y = 0f;
						side *= half_width * 5f;
						Vector3 corner_a = p.pos + side;
						Vector3 corner_c = p.pos + side + dir * length;
						Vector3 corner_b = p.pos - side + dir * length;
						Vector3 corner_d = p.pos - side;
						// Single-target type only tests when the beam's hit height lies inside the
						// target's vertical band.
						if (bt_hani_type(p.atk.hani) == 1)
						{
							BT_ACT trg_act = bt_work.act[p.atk.trg - 1];
							Vector3 trg_pos = trg_act.chara.Hit1Pos2;
							if (trg_act.chara.type != BattleChara.TYPE.TYPE_ENEMY)
							{
								// Non-enemy characters have their reference point lowered by half
								// their hit height.
								trg_pos.y -= trg_act.chara.Hit1Size.y * 0.5f;
							}
							// This writes to the character's own Hit1Size, so later reads of it
							// also see at least 1.
							if (trg_act.chara.Hit1Size.y < 1f)
							{
								trg_act.chara.Hit1Size.y = 1f;
							}
							float half_height = trg_act.chara.Hit1Size.y * 0.5f;
							// Example: height 2 and trg_pos.y 0 accept hit.y strictly between 0
							// and 2.
							if (Mathf.Abs(p.hit.y - (trg_pos.y + half_height)) < trg_act.chara.Hit1Size.y * 0.5f)
							{
								hani_flag = bt_hani_flag_4P(user_act.para, p.atk.hani, p.atk.kyori, corner_a, corner_c, corner_b, corner_d, p.atk.trg - 1);
								if (hani_flag != 0)
								{
									Vector3 pos_a = p.pos;
									Vector3 pos_b = trg_pos;
									// box[4] repeats box[0], so the four edges i→i+1 close the
									// target's XZ footprint.
									Vector3[] box = new Vector3[5];
									float half_x = trg_act.chara.Hit1Size.x * 0.5f;
									float half_z = trg_act.chara.Hit1Size.z * 0.5f;
									int nearest = -1;
									float nearest_len = -1f;
									pos_a.y = 0f;
									box[0] = new Vector3(trg_pos.x - half_x, 0f, trg_pos.z - half_z);
									box[1] = new Vector3(trg_pos.x + half_x, 0f, trg_pos.z - half_z);
									box[2] = new Vector3(trg_pos.x + half_x, 0f, trg_pos.z + half_z);
									box[3] = new Vector3(trg_pos.x - half_x, 0f, trg_pos.z + half_z);
									box[4] = new Vector3(trg_pos.x - half_x, 0f, trg_pos.z - half_z);
									Vector3 retval = tip;
									// The segment from the flattened beam origin to the target
									// centre is tested against each edge; nearest and nearest_len
									// track the shortest crossing distance.
									for (int i = 0; i < 4; i++)
									{
										if (math.line_hit_check(pos_a, pos_b, box[i], box[i + 1]))
										{
											math.line_intersectional(ref retval, pos_a, pos_b, box[i], box[i + 1]);
											float len = math.Length(retval, pos_a);
											if (nearest == -1 || len < nearest_len)
											{
												nearest = i;
												nearest_len = len;
											}
										}
									}
									// The beam length is cut to the crossing point at tip height,
									// then tip and hit are rebuilt from the shorter length.
									retval.y = tip.y;
									p.scale.x = math.Length(retval, p.pos);
									if (EFG_SAFE(p))
									{
										p.p_efg.SetScale(p.scale.x, p.p_efg.Scale.y, p.p_efg.Scale.z);
									}
									tip = p.pos + p.mv3 * p.scale.x;
									p.hit = tip;
								}
							}
						}
						else
						{
							hani_flag = bt_hani_flag_4P(user_act.para, p.atk.hani, p.atk.kyori, corner_a, corner_c, corner_b, corner_d, -1);
						}
					}
				}
				if (hani_flag != 0)
				{
					// Each of the 23 slots marked by the range test is hit at most once per shot,
					// because its bit in hit_charas stays set on later frames.
					for (int j = 0; j < 23; j++)
					{
						SB_PARA para = btl_para[j];
						if (btst(para.flag, 4u) && !btst(p.hit_charas, 1 << j))
						{
							bset(ref p.hit_charas, 1 << j);
							switch (bt_eff_hani_hit_one(p, p.atk, para, user_act.para, true, ATK_IMPACT.ATK_IMPACT_HIT))
							{
							case ATK_IMPACT.ATK_IMPACT_GAIGEKI:
								bset(ref p.flag, 1024u);
								result = true;
								break;
							case ATK_IMPACT.ATK_IMPACT_HANSYA:
								bset(ref p.flag, 4096u);
								result = true;
								break;
							}
						}
					}
				}
				// The beam stops at or below ground, after a single-target hit, or when its tip
				// leaves the enemy area.
				bool hit_end = false;
				if (tip.y <= 0f)
				{
					hit_end = true;
				}
				else if (hani_flag != 0 && bt_hani_type(p.atk.hani) == 1)
				{
					hit_end = true;
				}
				else
				{
					Vector3 pt = new Vector3(tip.x, 0f, tip.z);
					// Example: area pos_x 0 and 10 give x bounds 25 and -15; z uses pos_z ± area_z
					// with a margin of 5.
					Vector2 range_x = new Vector2(Mathf.Max(bt_area_param.ene_area[0].pos_x, bt_area_param.ene_area[1].pos_x) + 15f, Mathf.Min(bt_area_param.ene_area[0].pos_x, bt_area_param.ene_area[1].pos_x) - 15f);
					Vector2 range_z = new Vector2(Mathf.Max(bt_area_param.ene_area[0].pos_z + bt_area_param.ene_area[0].area_z, bt_area_param.ene_area[1].pos_z + bt_area_param.ene_area[1].area_z) + 5f, Mathf.Min(bt_area_param.ene_area[0].pos_z - bt_area_param.ene_area[0].area_z, bt_area_param.ene_area[1].pos_z - bt_area_param.ene_area[1].area_z) - 5f);
					hit_end = false;
					Vector3 pos_c = new Vector3(range_x.x, 0f, range_z.x);
					Vector3 pos_b2 = new Vector3(range_x.x, 0f, range_z.y);
					Vector3 pos_a2 = new Vector3(range_x.y, 0f, range_z.y);
					Vector3 pos_d = new Vector3(range_x.y, 0f, range_z.x);
					if (!math.SquareHitCheck(pt, 0.1f, pos_d, pos_a2, pos_b2, pos_c))
					{
						hit_end = true;
					}
				}
				if (hit_end)
				{
					bset(ref p.flag, 1024u);
					result = true;
				}
				// Range marks are reset after each swept test.
				bt_hani_flag_Reset();
			}
			else
			{
				// limit_time overrides; otherwise 120 for bit 1, 450 for beams with bit 2,
				// time_arg + 30 for other bit 2 shots, and 240 for the rest.
				int limit;
				if (p.limit_time != 0)
				{
					limit = p.limit_time;
				}
				else if (btst(p.flag, 1u))
				{
					limit = 120;
				}
				else if (btst(p.flag, 2u))
				{
					if (btst(p.flag, 32u))
					{
						limit = 450;
					}
					else
					{
						limit = p.shot.time_arg + 30;
					}
				}
				else
				{
					limit = 240;
				}
				float dist;
				// With bit 8, pb takes tip's height, so only horizontal distance counts.
				if (btst(p.flag, 8u))
				{
					Vector3 pb;
					pb.x = p.ed.x;
					pb.y = tip.y;
					pb.z = p.ed.z;
					dist = math.DistanceSquare(tip, pb);
				}
				else
				{
					dist = math.DistanceSquare(tip, p.ed);
				}
				// Being within half the target's XZ radius forces dist to 0.1, which passes the
				// bit 1 proximity test below.
				if (p.atk != null && btst(p.flag, 4u))
				{
					SB_PARA trg_para = bt_find_para(p.atk.trg);
					if (trg_para != null)
					{
						BattleChara trg_chara = bt_BattleChara(trg_para);
						if (trg_chara != null)
						{
							Vector3 trg_hit_pos = trg_chara.Hit1Pos3;
							if (math.Length(trg_hit_pos, tip) <= trg_chara.Hit1RadiusXZ * 0.5f)
							{
								dist = 0.1f;
							}
						}
					}
				}
				bool timeout = (p.frame > limit || tip.y < -0.01f) && true;
				// The shot ends on timeout; with bit 1 when close enough; on a nonzero
				// shot_hit_time; or with bit 2 when frame reaches time_arg.
				if (timeout || (btst(p.flag, 1u) && (dist <= 0.5f + p.size || dist <= p.mv.magnitude) || (p.frame != 0 && p.frame == p.shot_hit_time) || (btst(p.flag, 2u) && p.frame == p.shot.time_arg)))
				{
					// This only prints diagnostics.
					if (p.frame > limit || tip.y < 0f)
					{
						dprintf("NNNN (%d %d %d)(miss:%d efg:%d efh:%d)\n", new object[]
						{
							btst(p.flag, 1u) && p.frame > 120,
							p.frame > 240,
							tip.y < 0f,
							btst(p.flag, 2048u),
							p.shot.efg,
							p.shot.efh
						});
					}
					// With bit 262144 a timeout counts as a miss without any range check; bit
					// 1048576 plays the hit effect and waits 1 frame instead of 15.
					if (btst(p.flag, 262144u) && timeout)
					{
						bset(ref p.flag, 2048u);
						bset(ref p.atk.flag, 4u);
						if (btst(p.flag, 1048576u))
						{
							efg_efh(p);
							p.miss_wait = 1;
						}
						else
						{
							p.miss_wait = 15;
						}
					}
					else
					{
						// A hit or interception sets 1024, a reflection sets 4096, and a miss sets
						// 2048, marks the attack with bit 4 and starts the wait.
						switch (bt_eff_hani_hit(p))
						{
						case ATK_IMPACT.ATK_IMPACT_HIT:
						case ATK_IMPACT.ATK_IMPACT_GAIGEKI:
							bset(ref p.flag, 1024u);
							result = true;
							break;
						case ATK_IMPACT.ATK_IMPACT_HANSYA:
							bset(ref p.flag, 4096u);
							result = true;
							break;
						case ATK_IMPACT.ATK_IMPACT_MISS:
							bset(ref p.flag, 2048u);
							bset(ref p.atk.flag, 4u);
							if (btst(p.flag, 1048576u))
							{
								efg_efh(p);
								p.miss_wait = 1;
							}
							else
							{
								p.miss_wait = 15;
							}
							break;
						}
					}
					p.end_frame = p.frame;
					if (p.gaigeki != null)
					{
						// Bit 65536 on the linked effect sends it into its own 60-frame
						// lost-interception wait.
						bset(ref p.gaigeki.flag, 65536u);
					}
				}
			}
		}
		// Bit 8192 is what shot_beam_update treats as ending; shots with bit 2 play their
		// animation out once, other non-beams drop their model now, and beams keep theirs to
		// shrink.
		if (result)
		{
			bset(ref p.flag, 8192u);
			if (EFG_SAFE(p))
			{
				if (!btst(p.flag, 32u))
				{
					if (btst(p.flag, 2u))
					{
						p.p_efg.mot_mode = AnimMode.ANIM_MODE_ONETIME;
					}
					else
					{
						efg_remove(p);
					}
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Returns true only when the beam model is gone or has shrunk to zero thickness, and false on
	/// every other frame.
	/// </summary>
	public static bool shot_beam_update(BT_EFF p)
	{
		bool grow = true;
		bool ending = false;
		if (btst(p.flag, 8192u) || (btst(p.flag2, 8u) && p.hit.y < 0f))
		{
			ending = true;
		}
		if (ending)
		{
			// While ending, growth continues only for misses, or for hits whose range type is not
			// single-target; bit 262144 below forces growth anyway.
			if (!btst(p.flag, 2048u) && (!btst(p.flag, 1024u) || bt_hani_type(p.atk.hani) == 1))
			{
				grow = false;
			}
			if (EFG_SAFE(p))
			{
				// Thickness drops 0.2 per frame, so a thickness of 1.0 reaches 0 and ends on the
				// fifth ending frame.
				float thick = ZERO_CLAMP(p.p_efg.Scale.y - 0.2f);
				p.p_efg.SetScale(p.p_efg.Scale.x, thick, thick);
				if (p.p_efg2 != null)
				{
					float thick2 = ZERO_CLAMP(p.p_efg2.Scale.y - 0.2f);
					p.p_efg2.SetScale(p.p_efg2.Scale.x, thick2, thick2);
				}
				if (thick <= 0f)
				{
					return true;
				}
			}
			else
			{
				return true;
			}
			// p_efm shrinks only while its feedback value is false.
			if (p.p_efm != null && !p.p_efm_feedback.val)
			{
				float thick3 = ZERO_CLAMP(p.p_efm.Scale.y - 0.2f);
				p.p_efm.SetScale(thick3, thick3, thick3);
			}
		}
		if (btst(p.flag, 262144u))
		{
			grow = true;
		}
		if (grow && EFG_SAFE(p))
		{
			// Reflected beams (bit 4096) stop lengthening; otherwise the length grows by pow,
			// clamped to [0, beam_len].
			p.beam_c += p.pow;
			if (!btst(p.flag, 4096u))
			{
				p.scale.x = EZ_CLAMP(p.scale.x + p.pow, 0f, p.beam_len);
				p.p_efg.SetScale(p.scale.x, p.p_efg.Scale.y, p.p_efg.Scale.z);
			}
		}
		// The tip is recomputed from the current length; hit stores it for the height test in
		// shot_update and the below-ground check above.
		Vector3 pos = p.pos + p.mv3 * p.scale.x;
		if (p.p_efg2 != null)
		{
			p.p_efg2.SetPos(pos.x, pos.y, pos.z);
		}
		p.hit = pos;
		return false;
	}
	/// <summary>
	/// Affects one slot only if it has a nonzero id and its bit 4 mark, which is cleared here so
	/// later loops skip it. The results merge so that reflection beats everything, a hit beats a
	/// miss or an interception, and an interception only replaces a miss; for example, a prior HIT
	/// followed by GAIGEKI stays HIT.
	/// </summary>
	public static ATK_IMPACT bt_eff_hani_hit_one(BT_EFF eff, SB_ATK atk, SB_PARA atk_para, SB_PARA eff_para, bool impact_switch, ATK_IMPACT impact_ret)
	{
		if (atk_para.id != 0 && btst(atk_para.flag, 4u))
		{
			bclr(ref atk_para.flag, 4u);
			atk.trg = atk_para.id;
			if (bt_hani_type(atk.hani) != 1)
			{
				atk_hit_pos(atk.trg, out eff.hit, atk.sub_act2, atk.hani);
			}
			// Shots with prog 7 only record a hit in bit 8388608 and leave impact_ret unchanged.
			if (eff.shot.prog == 7)
			{
				if (atk_impact(eff.atk, eff, eff.hit, atk_para, 0) == ATK_IMPACT.ATK_IMPACT_HIT)
				{
					bset(ref eff.flag, 8388608u);
				}
			}
			else
			{
				switch (atk_impact(eff.atk, eff, eff.hit, atk_para, 0))
				{
				case ATK_IMPACT.ATK_IMPACT_HIT:
					if (impact_ret != ATK_IMPACT.ATK_IMPACT_HANSYA)
					{
						impact_ret = ATK_IMPACT.ATK_IMPACT_HIT;
					}
					if (impact_switch)
					{
						efg_efh(eff);
					}
					break;
				case ATK_IMPACT.ATK_IMPACT_GAIGEKI:
					if (impact_ret == ATK_IMPACT.ATK_IMPACT_MISS)
					{
						impact_ret = ATK_IMPACT.ATK_IMPACT_GAIGEKI;
					}
					if (impact_switch)
					{
						efg_efh(eff);
					}
					break;
				case ATK_IMPACT.ATK_IMPACT_HANSYA:
					impact_ret = ATK_IMPACT.ATK_IMPACT_HANSYA;
					break;
				}
			}
		}
		return impact_ret;
	}
	/// <summary>
	/// Returns MISS when there is no attack or the range is RNG_HEN_NA. Otherwise it marks the
	/// slots in range and applies the attack to them, then restores atk.trg, which
	/// bt_eff_hani_hit_one overwrites.
	/// </summary>
	public static ATK_IMPACT bt_eff_hani_hit(BT_EFF p)
	{
		SB_ATK atk = p.atk;
		ATK_IMPACT result = ATK_IMPACT.ATK_IMPACT_MISS;
		if (atk == null)
		{
			return result;
		}
		if (atk.hani == EMC_HANI.RNG_HEN_NA)
		{
			return result;
		}
		SB_PARA atk_para = bt_find_para(atk.id);
		SB_PARA trg_para = bt_find_para(atk.trg);
		int hani_flag = bt_hani_flag_SET(p.st, atk_para, trg_para, atk.hani, atk.rhani, atk.kyori, null);
		// Elements 8 and 7 always count as in range, and they mark the attacker's own slot.
		if (hani_flag == 0 && (p.atk.act_zokusei == 8 || p.atk.act_zokusei == 7))
		{
			hani_flag = 1;
			bset(ref atk_para.flag, 4u);
		}
		int trg_id = atk.trg;
		bool self_circle = atk.act_zokusei == 11 && atk.hani == EMC_HANI.RNG_CAR_SELF && true;
		// For sub_act2 466, seven random picks are made from the sorted targets and repeats are
		// allowed; the mark is re-set after each pick because bt_eff_hani_hit_one clears it.
		if (hani_flag != 0 && p.atk.sub_act2 == 466)
		{
			SB_PARA[] targets = new SB_PARA[23];
			int target_count = 0;
			target_count = atk_target_sort(targets, hani_flag, 7, null, false);
			if (target_count != 0)
			{
				for (int i = 0; i < 7; i++)
				{
					SB_PARA target = targets[randi(target_count)];
					result = bt_eff_hani_hit_one(p, atk, target, atk_para, false, result);
					bset(ref target.flag, 4u);
				}
			}
		}
		else if (hani_flag != 0 || self_circle)
		{
			bool show_hit = true;
			if (self_circle)
			{
				bset(ref trg_para.flag, 4u);
			}
			bool stop = false;
			SB_PARA first = trg_para;
			// The original target is tried first; j-- then restarts the scan at slot 0, and the
			// cleared mark keeps that target from being hit twice. The hit effect shows only once
			// unless multi_hit_eff is set, and interception or reflection stops the scan.
			for (int j = 0; j < 23; j++)
			{
				SB_PARA para = btl_para[j];
				if (first != null)
				{
					para = first;
				}
				result = bt_eff_hani_hit_one(p, atk, para, atk_para, show_hit, result);
				if (result != ATK_IMPACT.ATK_IMPACT_MISS && show_hit && !p.shot.multi_hit_eff)
				{
					show_hit = false;
				}
				switch (result)
				{
				case ATK_IMPACT.ATK_IMPACT_GAIGEKI:
				case ATK_IMPACT.ATK_IMPACT_HANSYA:
					stop = true;
					break;
				}
				if (stop)
				{
					break;
				}
				if (first != null)
				{
					first = null;
					j--;
				}
			}
		}
		atk.trg = (byte)trg_id;
		bt_hani_flag_Reset();
		return result;
	}
	/// <summary>
	/// Bit 4194304 makes this run at most once. Bit 1073741824 only drops the references without
	/// removing any model.
	/// </summary>
	private static void efg_remove(BT_EFF p)
	{
		if (btst(p.flag, 4194304u))
		{
			return;
		}
		if (p.gaigeki != null && p.gaigeki.atk.sub_act2 == 354)
		{
			Debug.LogWarning("efg_remove() 吸い込み特殊 未作成");
			return;
		}
		bset(ref p.flag, 4194304u);
		if (btst(p.flag, 1073741824u))
		{
			p.p_efg2 = null;
			p.p_efg3 = null;
			if (p.p_efg != null)
			{
				p.p_efg.end_feedback = null;
				p.p_efg = null;
			}
			return;
		}
		if (p.p_efg2 != null)
		{
			// With bit 16384, or with bit 16 and no miss, the model is freed after a 15-frame
			// delay instead of at once.
			if (btst(p.flag, 16384u) || (btst(p.flag, 16u) && !btst(p.flag, 2048u)))
			{
				p.p_efg2.DelayFree(15);
			}
			else
			{
				BattleScene.RemoveEffectModel(p.p_efg2, false);
			}
			p.p_efg2 = null;
		}
		if (p.p_efg3 != null)
		{
			p.p_efg3.LinkGraForce = null;
			BattleScene.RemoveEffectModel(p.p_efg3, false);
			p.p_efg3 = null;
		}
		if (p.p_efg != null)
		{
			if (btst(p.flag, 16u) && !btst(p.flag, 2048u))
			{
				p.p_efg.DelayFree(15);
			}
			else if (!p.p_efg_feedback.val)
			{
				// p_efg is removed immediately only while its feedback value is false;
				// end_feedback is cleared in every case.
				BattleScene.RemoveEffectModel(p.p_efg, true);
			}
			p.p_efg.end_feedback = null;
			p.p_efg = null;
		}
	}
	public static void mark()
	{
		Debug.LogWarning("mark()");
	}
	/// <summary>
	/// bset ORs bits in and bclr masks them out; btst asks for any bit, bchk for all of them, and
	/// btst2 returns the masked bits. For flag 6 and bits 3, btst is true, bchk is false and btst2
	/// returns 2.
	/// </summary>
	public static void bset(ref uint flag, int bits)
	{
		flag |= (uint)bits;
	}
	public static void bset(ref uint flag, uint bits)
	{
		flag |= bits;
	}
	public static void bset(ref ushort flag, uint bits)
	{
		flag |= (ushort)bits;
	}
	public static void bset(ref byte flag, uint bits)
	{
		flag |= (byte)bits;
	}
	public static bool btst(int flag, int bits)
	{
		return (flag & bits) != 0;
	}
	public static bool btst(uint flag, int bits)
	{
		return ((int)flag & bits) != 0;
	}
	public static bool btst(uint flag, uint bits)
	{
		return (flag & bits) != 0u;
	}
	public static bool btst(ushort flag, uint bits)
	{
		return (flag & bits) != 0u;
	}
	public static bool btst(byte flag, uint bits)
	{
		return (flag & bits) != 0u;
	}
	public static bool btst(ushort flag, ushort bits)
	{
		return (flag & bits) != 0;
	}
	public static bool btst(ushort flag, int bits)
	{
		return (flag & (ushort)bits) != 0;
	}
	public static uint btst2(uint flag, uint bits)
	{
		return flag & bits;
	}
	public static void bclr(ref uint flag, uint bits)
	{
		flag &= ~bits;
	}
	public static void bclr(ref ushort flag, uint bits)
	{
		flag &= (ushort)(~bits);
	}
	public static void bclr(ref byte flag, uint bits)
	{
		flag &= (byte)(~bits);
	}
	public static bool bchk(uint flag, uint bits)
	{
		return (flag & bits) == bits;
	}
	public static bool bchk(ushort flag, uint bits)
	{
		return (flag & bits) == bits;
	}
	public static bool bchk(byte flag, uint bits)
	{
		return (flag & bits) == bits;
	}
	/// <summary>
	/// Radians map to a 65536-step angle, truncated toward zero: π gives 32768.
	/// </summary>
	public static float RAD_ANG(float a)
	{
		return (int)(a * 65536f / 6.28318548f);
	}
	public static float ANG_RAD(float a)
	{
		return a * 6.28318548f / 65536f;
	}
	/// <summary>
	/// Converts degrees to radians: 90 gives about 1.5708.
	/// </summary>
	public static float ANG_ROT(float a)
	{
		return a * 6.28318548f / 360f;
	}
	/// <summary>
	/// x &lt; a is checked first, so when a &gt; b the result is a; EZ_CLAMP(5, 0, 3) returns 3.
	/// </summary>
	public static float EZ_CLAMP(float x, float a, float b)
	{
		float result;
		if (x < a)
		{
			result = a;
		}
		else if (x > b)
		{
			result = b;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static float ZERO_CLAMP(float x)
	{
		float result;
		if (x < 0f)
		{
			result = 0f;
		}
		else
		{
			result = x;
		}
		return result;
	}
	/// <summary>
	/// On a tie, MIN and MAX return x.
	/// </summary>
	public static float MIN(float x, float y)
	{
		float result;
		if (x > y)
		{
			result = y;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static float MAX(float x, float y)
	{
		float result;
		if (x < y)
		{
			result = y;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static int EZ_CLAMP(int x, int a, int b)
	{
		int result;
		if (x < a)
		{
			result = a;
		}
		else if (x > b)
		{
			result = b;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static int ZERO_CLAMP(int x)
	{
		int result;
		if (x < 0)
		{
			result = 0;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static int MIN(int x, int y)
	{
		int result;
		if (x > y)
		{
			result = y;
		}
		else
		{
			result = x;
		}
		return result;
	}
	public static int MAX(int x, int y)
	{
		int result;
		if (x < y)
		{
			result = y;
		}
		else
		{
			result = x;
		}
		return result;
	}
	/// <summary>
	/// Only exactly 0 becomes 0.01; tiny or negative values pass through unchanged.
	/// </summary>
	public static float ZERO_NG(float x)
	{
		float result;
		if (x == 0f)
		{
			result = 0.01f;
		}
		else
		{
			result = x;
		}
		return result;
	}
	/// <summary>
	/// A 256-step angle becomes radians (the ×360/360 cancels): 64 gives π/2.
	/// </summary>
	private static float CONV_ANG_RAD(float x)
	{
		return x / 256f * 360f / 360f * 6.28318548f;
	}
	public static Vector3 FIdx2RadVector(Vector3 x)
	{
		return new Vector3(CONV_ANG_RAD(x.x), CONV_ANG_RAD(x.y), CONV_ANG_RAD(x.z));
	}
	/// <summary>
	/// Orbits cam_trg at distance rad, with pitch in x and yaw in y: rotation (0,0) gives cam_trg +
	/// (0,0,rad), and pitch 64 places the camera rad directly below.
	/// </summary>
	public static Vector3 cam_calc_position(Vector3 cam_trg, Vector3 cam_rot, float rad)
	{
		float num = Mathf.Sin(CONV_ANG_RAD(cam_rot.x));
		float num2 = Mathf.Cos(CONV_ANG_RAD(cam_rot.x));
		float num3 = Mathf.Sin(CONV_ANG_RAD(cam_rot.y));
		float num4 = Mathf.Cos(CONV_ANG_RAD(cam_rot.y));
		return new Vector3(cam_trg.x - rad * num2 * num3, cam_trg.y - rad * num, cam_trg.z + rad * num2 * num4);
	}
	/// <summary>
	/// buf slots 0–9 are read by $_0 to $_9, and slots 10–13 by $_I, $_K, $_M and $_N.
	/// </summary>
	public static void SetTempValue(int a, string context)
	{
		buf[a] = context;
	}
	private static SFunc ExpandFind(char c)
	{
		char tar = c;
		return sfunc_list.Find(delegate(SFunc x)
		{
			return x.c == tar;
		});
	}
	/// <summary>
	/// When no function is registered for the code, or its function returns false, both cursors
	/// rewind and '$' is copied literally, so "$x" stays "$x". For example, "$$" gives "$" and
	/// "$_3" gives buf[3].
	/// </summary>
	public static string Expand(ExpandTag tag, string template, object obj)
	{
		ExpandContext ctx = new ExpandContext(tag, template, obj);
		while (!ctx.IsEnd)
		{
			if (ctx.Peek() == '$')
			{
				int saved_d = ctx.d;
				int saved_s = ctx.s;
				ctx.Dequeue();
				char c = ctx.Dequeue();
				SFunc entry = ExpandFind(c);
				if (entry != null && entry.func(ctx))
				{
					continue;
				}
				ctx.d = saved_d;
				ctx.s = saved_s;
			}
			ctx.Add(ctx.Dequeue());
		}
		return ctx.GetResult();
	}
	/// <summary>
	/// The first registration for a character wins, and later ones are ignored; removal happens
	/// only when the stored delegate matches func.
	/// </summary>
	public static void AddExpandFunc(ExpandFunc func, char c)
	{
		if (ExpandFind(c) != null)
		{
			return;
		}
		sfunc_list.Add(new SFunc(c, func));
	}
	public static void RemoveExpandFunc(ExpandFunc func, char c)
	{
		SFunc entry = ExpandFind(c);
		if (entry == null || entry.func != func)
		{
			return;
		}
		sfunc_list.Remove(entry);
	}
	private static bool ShowDirectChar(ExpandContext p)
	{
		// src[s-1] is the code character just read, so "$@" outputs "@".
		p.Add(p.src[p.s - 1]);
		return true;
	}
	private static bool ShowTempValue(ExpandContext p)
	{
		char c = p.Dequeue();
		string text = null;
		switch (c)
		{
		case '0':
			text = buf[0];
			break;
		case '1':
			text = buf[1];
			break;
		case '2':
			text = buf[2];
			break;
		case '3':
			text = buf[3];
			break;
		case '4':
			text = buf[4];
			break;
		case '5':
			text = buf[5];
			break;
		case '6':
			text = buf[6];
			break;
		case '7':
			text = buf[7];
			break;
		case '8':
			text = buf[8];
			break;
		case '9':
			text = buf[9];
			break;
		case 'I':
			text = buf[10];
			break;
		case 'K':
			text = buf[11];
			break;
		case 'M':
			text = buf[12];
			break;
		case 'N':
			text = buf[13];
			break;
		}
		// An unknown letter or a null slot makes Expand print "$_" literally, followed by the
		// letter.
		if (text == null)
		{
			return false;
		}
		foreach (char ch in text)
		{
			p.Add(ch);
		}
		return true;
	}
	/// <summary>
	/// Reads decimal digits starting at p and leaves p on the first non-digit: "12a" gives 12 with
	/// p at 'a', and no digits give 0.
	/// </summary>
	private static int ExtractNumber(string s, ref int p)
	{
		int value = 0;
		for (;;)
		{
			char c = s[p];
			if (c < '0' || c > '9')
			{
				break;
			}
			value = value * 10 + (int)(c - '0');
			p++;
		}
		return value;
	}
	private static int ExtractNumber(ExpandContext ctx)
	{
		// The source cursor ctx.s advances in place.
		return ExtractNumber(ctx.src, ref ctx.s);
	}
	private static void AddText(ExpandContext p, string text)
	{
		foreach (char c in text)
		{
			p.Add(c);
		}
	}
	/// <summary>
	/// "$n" is a line break.
	/// </summary>
	private static bool Expand_n(ExpandContext p)
	{
		p.Add('\n');
		return true;
	}
	/// <summary>
	/// Calling this again adds nothing, since AddExpandFunc ignores characters that are already
	/// registered.
	/// </summary>
	public static void RegisterStdFunc()
	{
		AddExpandFunc(ShowDirectChar, '@');
		AddExpandFunc(ShowDirectChar, '$');
		AddExpandFunc(ShowTempValue, '_');
		AddExpandFunc(Expand_n, 'n');
	}
	public static byte SYORI_CHK(int cMonNumber)
	{
		return new GDCMonData(cMonNumber).SyoriNo;
	}
	/// <summary>
	/// These properties expose the DATA tables, and each _vsize property is the matching array's
	/// Length.
	/// </summary>
	public static SBTLANIME[] btlanm
	{
		get
		{
			return DATA.btlanm;
		}
	}
	public static int btlanm_vsize
	{
		get
		{
			return DATA.btlanm.Length;
		}
	}
	public static _SM_ACT[] BTL_ACT_DATA
	{
		get
		{
			return DATA.BTL_ACT_DATA;
		}
	}
	public static int BTL_ACT_DATA_vsize
	{
		get
		{
			return DATA.BTL_ACT_DATA.Length;
		}
	}
	public static _SM_TOKUSEI[] BTL_ATK_DATA
	{
		get
		{
			return DATA.BTL_ATK_DATA;
		}
	}
	public static int BTL_ATK_DATA_vsize
	{
		get
		{
			return DATA.BTL_ATK_DATA.Length;
		}
	}
	/// <summary>
	/// Loads the TextAsset under "xls/data/", binds its JSON into a T[] and replaces v with the
	/// result.
	/// </summary>
	public static void AAA<T>(string a, ref T[] v) where T : new()
	{
		string text = UT.Load<TextAsset>("xls/data/" + a, null).text;
		JsonDataBindingImpl<T> binding = new JsonDataBindingImpl<T>(text);
		v = binding.Data;
	}
	internal static void LoadLocalJsonData()
	{
		mm4.AAA<SBTL_MSG_DATA>("btl_message", ref mm4.BTL_MSG_DATA);
		mm4.AAA<MonsAnimeSeData>("snd_bossse", ref mm4.MONS_ANIM_SE_DATA);
	}
	internal static void TestJsonData()
	{
	}

	public static void SetGameFlagForceU32(uint uVal, int iFlagIdx, int iTurnNo = 0)
	{
		// Stores uVal for the given flag index and turn, with turn 0 as the default.
		game_flag_data[iFlagIdx][iTurnNo] = uVal;
	}
}
