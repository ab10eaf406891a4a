/// <summary>
/// BT_EFF holds the per-attack state of one battle effect, such as a flying shot, a beam, an arcing
/// or lobbed shot, a melee lunge or a weapon-trigger spawner, and advances it by one step each time
/// ctrl() is called. ctrl dispatches on ts_ctrl to a step routine; most routines do their setup
/// when frame (or proc) is 0, then move pos and hansya each step, and hand the record to
/// mm4.TS_DEL_DELAYOPT when mm4.shot_update or their own end test says they are finished. Once
/// done_flag is true after a step, done() runs the cleanup chosen by ts_done and removes the task
/// through u_ts.ts_remove_eff. The main cleanup, bt_eff_done, releases the effect models through
/// efg_remove, restores the parent character's pose and position, and decrements the shared
/// counters in mm4.bt_work and the parent's act_smp. efg_efm creates the p_efm, p_efg, p_efg2 and
/// p_efg3 models and links them to the two END_FEEDBACK objects, whose val decides whether teardown
/// still removes a model.
/// </summary>
public class BT_EFF : mm4
{
    /// <summary>
    /// Read by ctrl after every step; when it is true, ctrl calls done() and returns true to its
    /// caller.
    /// </summary>
    public bool done_flag;
    /// <summary>
    /// Selects the step routine in ctrl, from 0 to 13. A value of 13 also makes bt_eff_done
    /// decrement bt_work.eff_root_cnt, and spawner routines overwrite this on the effects they
    /// create (0 or 1) to choose how those children move.
    /// </summary>
    public int ts_ctrl;
    public int ts_ctrl_wait;
   
    /// <summary>
    /// Chooses which cleanup done() runs; unknown values only log an error, but the task is still
    /// removed.
    /// </summary>
    public BT_EFF.BT_EFF_DONE ts_done;

    /// <summary>
    /// Start and end positions of the effect. Several routines rewrite them during setup: Beam
    /// re-aims ed at the target, Arc raises ed.y by 1, Shot_Command lifts st above ed, and
    /// Safe_kougeki_Command stops ed short of the target with width_pos.
    /// </summary>
    public UnityEngine.Vector3 st;
    public UnityEngine.Vector3 ed;

    /// <summary>
    /// Hit point used by Safe_kougeki_Command: a copy of ed raised by half the attacker's hit
    /// height unless the animation proc is 3.
    /// </summary>
    public UnityEngine.Vector3 hit;
    public int c;
    /// <summary>
    /// Phase counter for the multi-stage routines (Safe_kougeki, Arc and the Kuruma helpers).
    /// Frick_Command also uses it to count triggers, so the first trigger keeps the original
    /// target.
    /// </summary>
    public int proc;
    /// <summary>
    /// Step counter. Frame 0 is the setup step; when a start or camera wait returns early, frame
    /// stays 0, so the setup runs again on the next call. Kuruma_Yoba resets it to 0 partway
    /// through.
    /// </summary>
    public int frame;
    /// <summary>
    /// Counts calls spent waiting for a weapon or motion trigger in kuruma_WeaponWait and
    /// Attack1_WeaponWait; Attack1_WeaponWait sets it back to 0 whenever it reports the trigger.
    /// </summary>
    public int mot_wait;
    public int mot_end_wait;
    public int end_frame;
    public int miss_wait;
    /// <summary>
    /// 1-based id of the attacking character; it is used as the index user_id - 1 into
    /// mm4.bt_work.act and mm4.btl_para, so it must be at least 1.
    /// </summary>
    public int user_id;
    /// <summary>
    /// Delay counter for sub_act2 406 to 408 in Safe_kougeki_Command, which returns early until 26
    /// calls have passed.
    /// </summary>
    public int start_wait;
    /// <summary>
    /// Number of attacks still to come from this record. Bt_common_hit_loop sets it from the attack
    /// range and per-move overrides, and kuruma_WeaponWait, case 257 and Camera_Command read it.
    /// </summary>
    public int attack01_cnt;
    /// <summary>
    /// Attack1_WeaponWait only applies its fallback triggers while this is 0.
    /// </summary>
    public int attack01_cnt2;

    public UnityEngine.Vector3 scale;
    /// <summary>
    /// Effect models created by efg_efm. p_efg2 may be linked under p_efg, and p_efg3 exists only
    /// for the listed comet or missile efg values with a nonzero efg3.
    /// </summary>
    public BattleEffect p_efm;
    public BattleEffect p_efg;
    public BattleEffect p_efg2;
    public BattleEffect p_efg3;

    /// <summary>
    /// Child object found inside p_efg by the name "efgNNN_dummy"; Shot_KOUKA copies its world
    /// position into pos each step so the shot follows the model's own animation.
    /// </summary>
    public UnityEngine.GameObject kiseki;
    /// <summary>
    /// Current effect position and per-step velocity. mv is often zeroed after setup, with the real
    /// step kept in mv2.
    /// </summary>
    public UnityEngine.Vector3 pos;
    public UnityEngine.Vector3 mv;
    /// <summary>
    /// Tracking position that each routine either sets to pos or advances by mv2 every step,
    /// alongside pos.
    /// </summary>
    public UnityEngine.Vector3 hansya;

    /// <summary>
    /// mv2 holds the per-step velocity saved at setup, or a steering target as in Safe_kougeki. mv3
    /// is the unit beam direction in Beam and the per-step spin added to the target's rotation in
    /// searchKuruma_Homing.
    /// </summary>
    public UnityEngine.Vector3 mv2;
    public UnityEngine.Vector3 mv3;
    /// <summary>
    /// Rotation saved before a move so that it can be restored afterwards, as in
    /// Safe_kougeki_Command and searchKuruma_Homing.
    /// </summary>
    public UnityEngine.Vector3 rot_tmp;
    /// <summary>
    /// Shot_KOUKA stores the length of one step here (divided by 10 for sub_act2 582); Arc stores
    /// shot.hit_rand.
    /// </summary>
    public float size;
    /// <summary>
    /// Safe_kougeki and Arc store the st-to-ed distance; Beam stores the length of one step.
    /// </summary>
    public float pow;
    /// <summary>
    /// Beam sets beam_len to 4500 and beam_c to 0 at setup, before mm4.shot_beam_update runs.
    /// </summary>
    public float beam_len;
    public float beam_c;

    /// <summary>
    /// Beam multiplies its unit direction by 0.02 times this value to get the step length.
    /// </summary>
    public int time_arg_backup;
    /// <summary>
    /// Step limit written at setup: 180 or F_RESCUE_KIRARA_KIDNAP in Safe_kougeki, 240 or 120 in
    /// Arc, and steps + 30 in Shot_KOUKA.
    /// </summary>
    public int limit_time;
    public int shot_hit_time;
    /// <summary>
    /// Frame thresholds written by efto_move. Safe_kougeki_Command interpolates the move until
    /// move_mv, runs hit updates until move_hit, and ends at move_end.
    /// </summary>
    public int move_mv;
    public int move_hit;
    public int move_end;
    /// <summary>
    /// Riding state recorded for this effect; Safe_kougeki_Command cancels the move when the
    /// attacker's para.noriori no longer matches it.
    /// </summary>
    public int noriori;
    public int tank_min_wait;

    /// <summary>
    /// Another effect this one depends on. kuruma_WeaponWait waits on its progress, Beam skips
    /// re-aiming when it is set, and efg_remove leaves early for the F_CHINA_GIRL move.
    /// </summary>
    public BT_EFF gaigeki;

    /// <summary>
    /// Bit sets read and written through mm4.btst, bset and bclr. bt_eff_done sets the 8192u bit,
    /// which Camera_Command watches; the 4194304u bit makes efg_remove run only once.
    /// </summary>
    public uint flag;
    public uint flag2;

    /// <summary>
    /// Passed to mm4.bt_chara_hensin when an Enemy_Common shot ends with the 8388608u flag bit set.
    /// </summary>
    public SB_PARA hensin;

    /// <summary>
    /// Effect spawned by Camera_Command through mm4.watch_effect_set. It is dropped once
    /// bt_eff_done has set its 8192u bit, and the command ends on the next call.
    /// </summary>
    public BT_EFF watch;
    public bool watch_nnn;

    public uint hit_charas;
    /// <summary>
    /// Wait threshold for kuruma_WeaponWait, which fires once mot_wait exceeds it.
    /// Bt_common_hit_loop sets it on every step for vehicle users.
    /// </summary>
    public int kuruma_wait;

    /// <summary>
    /// Share of bt_work.eff_smp that this record holds. It is subtracted once, guarded by the 4u
    /// bit of flag2, either at the start of Bt_common_hit_loop or in bt_eff_done.
    /// </summary>
    public int _ef_smp;

    public BT_CAM bt_cam;

    public UnityEngine.Vector3 tgt_pos_tmp;
    public UnityEngine.Vector3 dbg;

    /// <summary>
    /// Attack data, shot data and resolved animation or model ids. atk and shot are passed on to
    /// bt_eff_start and atk_start_one when this record spawns further effects.
    /// </summary>
    public SB_ATK atk = new SB_ATK();
    public SHOT_SET shot = new SHOT_SET();
    public BT_ATTACK attack = new BT_ATTACK();

    /// <summary>
    /// Shared with the models through end_feedback. Teardown skips removing a model whose feedback
    /// val is already true.
    /// </summary>
    public END_FEEDBACK p_efm_feedback = new END_FEEDBACK(false);
    public END_FEEDBACK p_efg_feedback = new END_FEEDBACK(false);

    /// <summary>
    /// Yaw offsets passed to shot_axis_move for sub_act2 444, indexed by atk.atk_group_sub modulo
    /// the table length. For example, group 5 gives 5 % 4 = 1, which is ANG_ROT(-15f).
    /// </summary>
    private static readonly float[] _first_SpreadBullets = new float[]
    {
        mm4.ANG_ROT(-30f), mm4.ANG_ROT(-15f), mm4.ANG_ROT(15f), mm4.ANG_ROT(30f)
    };

    /// <summary>
    /// Yaw offsets for sub_act2 445, paired as mirrored left and right angles that narrow inward;
    /// group 9 gives 9 % 8 = 1, which is ANG_ROT(35f).
    /// </summary>
    private static readonly float[] _second_SpreadBullets = new float[]
    {
        mm4.ANG_ROT(-35f), mm4.ANG_ROT(35f), mm4.ANG_ROT(-25f), mm4.ANG_ROT(25f),
        mm4.ANG_ROT(-15f), mm4.ANG_ROT(15f), mm4.ANG_ROT(-5f), mm4.ANG_ROT(5f)
    };

    /// <summary>
    /// Yaw offsets for sub_act2 449, ten angles from -45 to 45 in steps of 10; group 12 gives 12 %
    /// 10 = 2, which is ANG_ROT(-25f).
    /// </summary>
    private static readonly float[] _third_SpreadBullets = new float[]
    {
        mm4.ANG_ROT(-45f), mm4.ANG_ROT(-35f), mm4.ANG_ROT(-25f), mm4.ANG_ROT(-15f), mm4.ANG_ROT(-5f),
        mm4.ANG_ROT(5f), mm4.ANG_ROT(15f), mm4.ANG_ROT(25f), mm4.ANG_ROT(35f), mm4.ANG_ROT(45f)
    };

    /// <summary>
    /// Runs one step of the routine chosen by ts_ctrl, then calls done() if done_flag is now set.
    /// It returns whether the effect finished on this call, so the caller can stop stepping it.
    /// </summary>
    public bool ctrl()
    {
        // Logs the step kind, frame and user only while bt_work.idelCheckCnt is past its
        // threshold; the step itself is unaffected.
        if (mm4.bt_work.idelCheckCnt > mm4.F_V02_AVVI_GF)
        {
            UnityEngine.Debug.LogWarning("#eff prog:" + ts_ctrl + "#tm:" + frame + "#usr:" + user_id);
        }

        switch (ts_ctrl)
        {
            case 0: //フリック 通常攻撃(飛ぶ弾の処理)
                Shot(this);
                break;

            case 1: //コマンド選択バトル 通常攻撃(飛ぶ弾の処理)
                Shot_Command(this);
                break;

            case 2: //バトル 効果付き飛ぶ弾の処理
                Shot_KOUKA(this);
                break;

            case 3:
                Shot_Simple(this);
                break;

            case 4: //レーザー
                Beam(this);
                break;

            case 5:
                Safe_kougeki(this);
                break;

            case 6:
                Arc(this);
                break;

            case 7:
                Enemy_Common(this);
                break;

            case 8:
                Camera(this);
                break;

            case 9:
                Frick(this);
                break;

            case 10:
                Frick_Command(this);
                break;

            case 11:
                Camera_Frick_Command(this);
                break;

            case 12:
                Safe_kougeki_Command(this);
                break;

            case 13:
                Bt_common_hit_loop();
                break;

        }
        // The result is read before done() so that the value returned is the one the step left.
        bool result = done_flag;
        if (done_flag)
        {
            done();
        }
        return result;
    }

    /// <summary>
    /// Full teardown for a finished effect. It restores the parent character after its last
    /// outstanding effect, releases the models, and keeps bt_work.eff_smp, eff_smp2 and the
    /// parent's act_smp in step, so the parent moves on (proc 2) once all of its effects are gone.
    /// </summary>
    public void bt_eff_done()
    {
        {
            BT_EFF ts = this;
            // With no parent record it asserts and returns at once, so no model, counter or flag
            // is touched for this effect.
            SB_PARA parent = mm4.bt_find_para(ts.user_id);
            if (parent == null)
            {
                mm4.NN_ASSERT(false);
                return;
            }
            BattleChara c = mm4.bt_BattleChara(parent);
            // act_sub counts finished effects unless the 268435456u flag bit or the 8 bit of the
            // attack flag is set.
            if (!mm4.btst(ts.flag, 268435456u) && !mm4.btst(ts.atk.flag, (ushort)8))
            {
                parent.act_sub++;
            }

            // Setting 8192u marks the record as finished to anything still holding it;
            // Camera_Command, for one, drops its watch on seeing this bit.
            mm4.bclr(ref ts.flag, 2097152u);
            mm4.bset(ref ts.flag, 8192u);
            if (ts.ts_ctrl == 13)
            {
                mm4.bt_work.eff_root_cnt--;
            }

            // The flag2 4u bit ensures _ef_smp is removed from the shared total only once,
            // whichever of this method or Bt_common_hit_loop gets there first.
            if (!mm4.btst(ts.flag2, 4u))
            {
                mm4.bset(ref ts.flag2, 4u);
                mm4.bt_work.eff_smp -= ts._ef_smp;
                ts._ef_smp = 0;
            }

            // An attack flag with the 8 or 16 bit set skips all pose and position restoration
            // below.
            if (ts.atk != null && mm4.btst(ts.atk.flag, 24))
            {
                //no operation
            }
            else if (parent.act_smp == 1)
            {
                // act_smp equal to 1 means this is the parent's last outstanding effect, so only
                // then is the weapon removed and the pose restored. Counter moves (RNG_GEIGEKI)
                // keep the mounted weapon.
                if (c != null && c.type == BattleChara.TYPE.TYPE_PC &&
                    ts.atk.hani != EMC_HANI.RNG_GEIGEKI)
                {
                    ((BattlePc)c).WeaponMountRemove();
                }

                // The 8388608u bit on the parent means a move back is pending. It is acted on only
                // when the parent's current attack task is the one being grouped, and it is
                // cleared afterwards, so this happens once.
                if (c != null && mm4.btst(parent.flag, 8388608u))
                {
                    if (parent.atk_tsk_g == parent.atk_tsk)
                    {
                        // The parent's action slot is found by its 1-based id; pact.para and
                        // parent are used side by side below.
                        BT_ACT pact = mm4.bt_work.act[parent.id - 1];

                        // Dead parents skip the return animation, but the 8388608u bit is still
                        // cleared.
                        if (!mm4.para_sibou(parent))
                        {
                            c.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);

                            GameObject2 mm2 = c.GetModel();
                            pact.para.move_frame = 0;
                            pact.para.move_frame_end = (byte)mm2.GetEndFrame();
                            // Shot prog 12 has its own return paths. With flag2 8 set, it moves
                            // that state to 16 and marks the action with 256u before choosing the
                            // route by sub_act2.
                            if (ts.shot.prog == 12)
                            {
                                if (mm4.btst(parent.flag2, 8))
                                {
                                    mm4.bclr(ref parent.flag2, 8);
                                    mm4.bset(ref parent.flag2, 16);

                                    mm4.bset(ref pact.para.flag, 256u);

                                    c.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);

                                    GameObject2 x = c.GetModel();
                                    parent.move_frame = 0;
                                    parent.move_frame_end = (byte)x.GetEndFrame();

                                    // Sub_act2 321 and 369 set up a move from the model's current
                                    // position back to the vehicle's keep_pos; other moves set
                                    // start and end slot indices and snap to the start slot's
                                    // position.
                                    switch (ts.atk.sub_act2)
                                    {
                                        case 321:
                                        case 369:
                                            {
                                                UnityEngine.Vector3 pos = pact.chara.GetModel().GetPos();
                                                mm4.bset(ref pact.para.flag, 1089792u);

                                                pact.move3_size = 1;
                                                pact.pos = mm4.bt_work.act[pact.para.tank_i].keep_pos;  //親を探し直す
                                                pact.pos2 = pos;
                                                pact.draw_pos = pos;
                                                pact.chara.SetPos(pos);
                                            }
                                            break;
                                        default:
                                            pact.start = parent.id - 1;
                                            pact.end = pact.para.tank_i;
                                            pact.draw_pos = mm4.bt_work.act[pact.start].pos;
                                            c.SetPos(pact.draw_pos);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Without flag2 8, both branches set the same move flags and
                                    // move back to the vehicle's keep_pos; the default branch also
                                    // sets move_frame to move_frame_end.
                                    switch (ts.atk.sub_act2)
                                    {
                                        case 321:
                                        case 369:
                                            {
                                                UnityEngine.Vector3 pos = pact.chara.GetModel().GetPos();
                                                mm4.bset(ref pact.para.flag, 1220864u);

                                                pact.move3_size = 1;
                                                pact.pos = mm4.bt_work.act[pact.para.tank_i].keep_pos;  //親を探し直す
                                                pact.pos2 = pos;
                                                pact.draw_pos = pos;
                                                pact.chara.SetPos(pos);
                                            }
                                            break;
                                        default:
                                            {
                                                UnityEngine.Vector3 pos = pact.chara.GetModel().GetPos();
                                                mm4.bset(ref pact.para.flag, 1220864u);
                                                parent.move_frame = parent.move_frame_end;

                                                pact.move3_size = 1;
                                                pact.pos = mm4.bt_work.act[pact.para.tank_i].keep_pos;  //親を探し直す
                                                pact.pos2 = pos;
                                                pact.draw_pos = pos;
                                                pact.chara.SetPos(pos);
                                            }
                                            break;
                                    }
                                }

                                // Bit 4096u is cleared after either prog-12 route.
                                mm4.bclr(ref pact.para.flag, 4096u);
                            }
                            else if (mm4.btst(parent.flag, 65536u))
                            {
                                // Riding parents (65536u) are placed at the vehicle's keep_pos,
                                // 1.3 units higher.
                                mm4.bset(ref parent.flag, 139520u);

                                pact.pos2 = pact.pos = mm4.bt_work.act[parent.tank_i].keep_pos;
                                pact.pos2.y += 1.3f;
                                pact.draw_pos = pact.pos2;
                                c.SetPos(pact.draw_pos);
                            }
                            else
                            {
                                // Other cases run a slot-to-slot move from the parent's own slot
                                // to its vehicle slot tank_i.
                                mm4.bset(ref pact.para.flag, 131328u);
                                mm4.bclr(ref pact.para.flag, 4096u);
                                pact.start = parent.id - 1;
                                pact.end = pact.para.tank_i;
                                pact.draw_pos = mm4.bt_work.act[pact.start].pos;
                                c.SetPos(pact.draw_pos);

                            }
                        }
                        mm4.bclr(ref parent.flag, 8388608u);
                    }
                }
            }

            // The models are released before p_efm is dropped, and efg_remove returns at once if
            // it has already run for this record.
            efg_remove(ts);

            // A p_efm whose feedback val is set is left in place. Otherwise the model is only
            // removed explicitly for prog 4, which efg_efm created with the looping default mode;
            // for other progs only the reference is cleared.
            if (ts.p_efm != null)
            {
                if (!ts.p_efm_feedback.val)
                {
                    if (ts.shot.prog == 4)
                    {
                        BattleScene.RemoveEffectModel(ts.p_efm, true);
                    }
                    ts.p_efm = null;
                }
            }
            // The parent is looked up again by user_id and is not null-checked here.
            if (ts.atk != null)
            {
                SB_PARA ts_parent = mm4.bt_find_para(ts.user_id);
                if (!mm4.btst(ts.atk.flag, (ushort)8))
                {
                    // act_smp drops by one unless the 8 bit of the attack flag is set. When it
                    // reaches 0, the parent's proc is set to 2; a negative value is also logged
                    // first.
                    ts_parent.act_smp--;
                    if (ts_parent.act_smp <= 0)
                    {
                        if (ts_parent.act_smp < 0)
                        {
                            UnityEngine.Debug.LogError("?????");
                        }
                        ts_parent.proc = 2;
                    }
                }
            }
            // The shared effect count is clamped at 0, so an extra decrement cannot make it
            // negative.
            mm4.bt_work.eff_smp -= 1;
            if (mm4.bt_work.eff_smp < 0)
            {
                mm4.bt_work.eff_smp = 0;
            }

            // Per-prog counter. When it reaches 0, the matching eff_dbg slot is cleared as well.
            mm4.bt_work.eff_smp2[ts.shot.prog] -= 1;
            if (mm4.bt_work.eff_smp2[ts.shot.prog] <= 0)
            {
                mm4.bt_work.eff_smp2[ts.shot.prog] = 0;
                mm4.bt_work.eff_dbg[ts.shot.prog] = null;
            }
        }
    }

    /// <summary>
    /// Dispatches to the cleanup named by ts_done, then always removes this record from the task
    /// list, even when the cleanup kind is not recognised.
    /// </summary>
    public void done()
    {
        // The camera variant only logs here and runs no cleanup.
        if (ts_done == BT_EFF.BT_EFF_DONE.bt_eff_done_cam)
        {
            UnityEngine.Debug.LogError("ここは経由しない気がする");
        }
        else if (ts_done == BT_EFF.BT_EFF_DONE.bt_eff_done)
        {
            bt_eff_done();
        }
        else if (ts_done == BT_EFF.BT_EFF_DONE.bt_eff_done_hook)
        {
            mm4.bt_eff_done_hook(this);
        }
        else if (ts_done == BT_EFF.BT_EFF_DONE.bt_eff_done_hookKihon)
        {
            mm4.bt_eff_done_hookKihon(this);
        }
        else
        {
            UnityEngine.Debug.LogError("Error");
        }
        u_ts.ts_remove_eff(this);
    }

    /// <summary>
    /// Returns the point that lies len units back from ed toward st. For example, st (0,0,0), ed
    /// (10,0,0) and len 2 give (8,0,0); a negative len would step past ed.
    /// </summary>
    public static void width_pos(out UnityEngine.Vector3 res,
		UnityEngine.Vector3 st,
		UnityEngine.Vector3 ed,
		float len)
	{
            UnityEngine.Vector3 v = (ed - st);
            // When st and ed coincide, the direction is replaced by one along the z axis, so the
            // result is still len away from ed instead of coming from normalising a zero vector.
            if (mm4.IsZero(v))
            {
			v.z = mm4.NEAR_CLIP_DEFAULT;
			res = ed - mm4.Normalize(v) * len;
		}
		else
		{
			res = ed - mm4.Normalize(v) * len;
		}
	}

    /// <summary>
    /// Decides whether a vehicle's attack should fire this step. Counter moves (32768u) wait on the
    /// linked gaigeki effect, and other moves wait for mot_wait to pass kuruma_wait. It returns
    /// true on the firing step.
    /// </summary>
    public static bool kuruma_WeaponWait(BT_EFF rec)
	{
		bool ret = false;

        // In the counter branch, the 32u bit, a missing gaigeki, or a gaigeki prog other than 2 or
        // 6 fires at once.
        if (mm4.btst(rec.flag, 32768u))
        {
            if (mm4.btst(rec.flag, 32u))
            {
                ret = true;
            }
            else if (rec.gaigeki != null)
            {
                switch (rec.gaigeki.shot.prog)
                {
                    case 2:
                    case 6:
                        {
                            // For progs 2 and 6, it fires once gaigeki has covered more than 30%
                            // of its path. For example, with st-to-ed length 10, it fires when pos
                            // is closer than 7 to ed.
                            float len = (rec.gaigeki.st - rec.gaigeki.ed).magnitude;
                            float pos;

                            pos = (rec.gaigeki.pos - rec.gaigeki.ed).magnitude;
                            if (pos < len * 0.7f)
                            {
                                ret = true;
                            }
                        }
                        break;
                    default:
                        ret = true;
                        break;
                }
            }
            else
            {
                ret = true;
            }
        }
        else
        {
            // With kuruma_wait 5, mot_wait reaches 6 on the sixth call, and that call returns
            // true; with kuruma_wait 0 the first call fires.
            ++rec.mot_wait;

            if (rec.mot_wait > rec.kuruma_wait)
            {
                ret = true;
            }
        }

        // The motion-keep bit is set only for single attacks, so a multi-attack keeps its usual
        // motion handling.
        if (ret && rec.attack01_cnt <= 1)
        {
            mm4.bset(ref rec.flag, 512u);	//攻撃モーションストップしない
        }
        return ret;
    }

    /// <summary>
    /// Waits for a weapon's attack trigger. It returns true when chara reports Attack1Trig. For
    /// player bodies with attack01_cnt2 0, it can also force a trigger after a timeout, copying
    /// Hit1Pos2 into the translation column of the user's Attack1Mtx so that readers of
    /// GetColumn(3) see a position.
    /// </summary>
    public static bool Attack1_WeaponWait(BT_EFF rec, 
                                          BattleChara chara,
                                          bool player_body)
	{
		bool	ret	= false;

        // The user's action slot is indexed by user_id - 1, so user_id must be at least 1.
        BattleChara user = mm4.bt_work.act[rec.user_id-1].chara;

        // A real trigger wins over every fallback; mot_wait is not counted on that path.
        if (chara != null && chara.Attack1Trig)
        {
            UnityEngine.Debug.LogWarning("Attack1Trig OK  mot:"+ chara.mot);
            ret	= true;
        }
        else if (player_body && rec.attack01_cnt2 == 0)
        {
            // Counter moves give up waiting after more than 10 counted calls.
            if (mm4.btst(rec.flag, 32768u) && rec.mot_wait > 10)
            {
                mm4.dprintf("geigeki Attack1Trig err?\n");
                mm4.bset(ref rec.flag, 512u);
                if (user != null)
                {
                    // Column 3 of the matrix is its translation, which is the value Frick_Command
                    // and others read as the firing point.
                    user.Attack1Mtx.SetColumn(3, user.Hit1Pos2);
                }
                ret = true;
            }
            else if (chara != null &&
                (chara.mot_mode == AnimMode.ANIM_MODE_ONETIME &&
                chara.GetModel().IsLastFrameAnim() || 
                chara.mot_mode != AnimMode.ANIM_MODE_ONETIME && rec.mot_wait > 90))
            {
                UnityEngine.Debug.LogWarning(
                    rec.user_id+ " &&&&& Attack1Trig Error &&&&&"+
                    chara.GetModel().GetEndFrame()+":"+
                    rec.mot_wait + ":mot:" +
                    chara.mot);
                mm4.bset(ref rec.flag, 512u);
                if (user != null)
                {
                    user.Attack1Mtx.SetColumn(3, user.Hit1Pos2);
                }
                ret = true;
            }
            else if (chara != null && rec.mot_wait > chara.GetModel().GetEndFrame()-1)
            {
                // This fallback fires once mot_wait passes the last frame index (end frame - 1),
                // which covers animations that never raise the trigger.
                mm4.bset(ref rec.flag, 512u);
                if (user != null)
                {
                    user.Attack1Mtx.SetColumn(3, user.Hit1Pos2);
                }
                UnityEngine.Debug.LogWarning(rec.user_id + " &&&&& Attack1Trig Error &&&&&" + chara.GetModel().GetEndFrame()+ ":" +
                    rec.mot_wait + ":mot:" + chara.mot);
                ret = true;
            }
            else
            {
                // Because && binds tighter than ||, anim_id 0 forces the trigger at once; a
                // non-enemy with all four model ids zero needs at least 10 counted calls first.
                if (rec.attack.anim_id == 0 || 
                    (user != null && user.type != BattleChara.TYPE.TYPE_ENEMY &&
                    rec.attack.model_id[0] +
                    rec.attack.model_id[1] +
                    rec.attack.model_id[2] +
                    rec.attack.model_id[3] == 0)
                    && rec.mot_wait >= 10)
                {
                    mm4.dprintf("### none data Trig (%d: %d: or..)\n", rec.user_id, rec.attack.anim_id);
                    user.Attack1Mtx.SetColumn(3, user.Hit1Pos2);
                    mm4.bset(ref rec.flag, 512u);
                    ret = true;
                }
            }
            // Only player-body waits are counted, and any success resets the count to 0 just
            // below.
            ++rec.mot_wait;
        }
        if (ret)
        {
            rec.mot_wait = 0;
        }
		return ret;
	}

    /// <summary>
    /// Fills atk.anim_id and atk.model_id[0..3] from the character type and attack data. The four
    /// model slots are always cleared first, so any path that returns early leaves them at zero,
    /// and anim_id is only written on the paths that set it.
    /// </summary>
    public static void bt_attack_data(ref BT_ATTACK atk,
                                       SB_PARA para,
                                       SB_ATK sb_atk,
                                       SHOT_SET shot )
	{
		int	i;
        // Resets the four weapon slots and their off flags before any early return.
        for (i = 0; i < 4; ++i)
        {
            atk.model_id[i] = 0;
            atk.off[i] = false;
        }

        // Para id 9 gets model id 99 in the first slot and returns without choosing an animation.
        if (para.id == 9)
        {
            UnityEngine.Debug.LogWarning(" 宇宙ドール???");
            atk.model_id[0] = 99;
            return;
        }

        BattleChara c = mm4.bt_BattleChara(para);

        // Tanks keep the cleared slots, enemies take sub_act1 as their animation, and PCs and
        // bikes branch on act_zokusei.
        switch (c.type)
        {
            case BattleChara.TYPE.TYPE_TANK:
                break;
            case BattleChara.TYPE.TYPE_PC:
            case BattleChara.TYPE.TYPE_BIKE:
                {
                    // Act kinds 1 and 16 change nothing; 0, 2, 5, 13 and 14 choose a weapon
                    // animation and models; 6 and 17 use an item motion; any other kind sets
                    // anim_id to 0.
                    switch (sb_atk.act_zokusei)
                    {
                        case 1:
                        case 16:
                            break;
                        case 0:
                        case 2:
                        case 5:
                        case 13:
                        case 14:
                        {
                            bool tokugi_flag = false; //特技フラグ;

                            // A skill motion (tokugi) is used when shot.pcm is nonzero, when prog
                            // is 12, or for kind 5 with sub_act1 of 3 or more.
                            if (shot.pcm != 0)
                            {
                                tokugi_flag = true;
                            }
                            if (shot.prog == 12)
                            {
                                tokugi_flag = true;
                            }

                            if (sb_atk.act_zokusei == 5 && sb_atk.sub_act1 >= 3)
                            {
                                tokugi_flag = true;
                            }
                            if (tokugi_flag)
                            {
                                // For example, shot.pcm 3 gives animation 103, and prog 12 with
                                // pcm 0 gives 100.
                                atk.anim_id = 100 + shot.pcm;
                            }
                            else
                            {
                                // Without a skill, the animation is derived from the equipped
                                // option weapon's icon, offset by F_WARP_PRO, and a matching mount
                                // model is asserted to exist.
                                GDCItemData item = new GDCItemData((int)sb_atk.item_id);//オプション武器取得
                                mm4.NN_ASSERT(item.IsSM_BUKI());
                                atk.anim_id = mm4.F_WARP_PRO + item.GetSM_BUKI().icon;
                                mm4.NN_ASSERT(DATA.GetMountModel(atk.anim_id) != null);
                            }

                            // Kinds 0 and 2 always take mount models from the weapon icon, even
                            // when anim_id came from a skill; kinds 5, 13 and 14 follow
                            // tokugi_flag.
                            switch (sb_atk.act_zokusei)
                            {
                                case 0:
                                case 2:
                                {
                                    GDCItemData item = new GDCItemData((int)sb_atk.item_id);//オプション武器取得
                                    _MOUNT_MODEL mount = DATA.GetMountModel((CA)(mm4.F_WARP_PRO + item.GetSM_BUKI().icon));
                                    UnityEngine.Debug.LogWarning("#MountA Start item:"+item.Name()+" id:" + sb_atk.item_id + " icon:" + item.GetSM_BUKI().icon);
                                    if (mount != null)
                                    {
                                        for (i = 0; i < 4; ++i)
                                        {
                                            atk.model_id[i] = mount.model[i];
                                            UnityEngine.Debug.LogWarning(i + " MountA : " + atk.model_id[i]);
                                        }
                                    }
                                    else
                                    {
                                        mm4.NN_WARNING(false, "武器モデルテーブルが足りない\n");
                                    }
                                    break;
                                }

                                case 5:
                                case 13:
                                case 14:
                                {
                                    if (tokugi_flag)   //オプション武器が特技時
                                    {
                                        _MOUNT_MODEL mount = DATA.GetMountModel(100 + shot.pcm);
                                        UnityEngine.Debug.LogWarning(" MountB pcm: " + shot.pcm);
                                        if (mount != null)
                                        {
                                            for (i = 0; i < 4; ++i)
                                            {
                                                // Skill mount ids are shifted by
                                                // F_REPAIR_DAM_POWER_2, except that zero entries
                                                // stay 0 so empty slots remain empty.
                                                atk.model_id[i] = mount.model[i] != 0 ? (mount.model[i] + mm4.F_REPAIR_DAM_POWER_2) : 0;//武器ID取得
                                                UnityEngine.Debug.LogWarning(i + " MountB : " + atk.model_id[i]);
                                            }
                                        }
                                        else
                                        {
                                            mm4.NN_WARNING(false, "特技モーションの武器モデルテーブルが足りない\n");
                                        }
                                    }
                                    else
                                    {
                                        GDCItemData item = new GDCItemData((int)sb_atk.item_id);//オプションの武器
                                        mm4.NN_ASSERT(item.IsSM_BUKI());
                                        _MOUNT_MODEL mount = DATA.GetMountModel((CA)(mm4.F_WARP_PRO + item.GetSM_BUKI().icon));
                                        UnityEngine.Debug.LogWarning("#MountC Start item:"+item.Name()+" id:" + sb_atk.item_id + " icon:" + item.GetSM_BUKI().icon);
                                        if (mount != null)
                                        {
                                            for (i = 0; i < 4; ++i)
                                            {
                                                atk.model_id[i] = mount.model[i];//武器ID取得
                                                UnityEngine.Debug.LogWarning(i + " MountC : " + atk.model_id[i]);
                                            }
                                        }
                                        else
                                        {
                                            mm4.NN_WARNING(false, "武器モデルテーブルが足りない\n");
                                        }
                                    }
                                }
                                break;
                            }
                        }
                        break;

                        case 6:
                        case 17:
                        {
                            // A missing item motion falls back to number 12, giving animation 112,
                            // and logs a warning.
                            int no = shot.pcm;
                            if (no == 0)
                            {
                                no = 12;
                                mm4.NN_WARNING(false, "アイテム使用のモーションがセットされていない\n");
                            }
                            atk.anim_id = 100 + no;
                        }
                        break;

                        default:
                        {
                            atk.anim_id = 0;
                        }
                        break;
                    }
                }
                break;

            case BattleChara.TYPE.TYPE_ENEMY:
                // Enemies use sub_act1 directly as the animation id and get no weapon models.
                atk.anim_id = sb_atk.sub_act1;
                break;
        }
    }

    /// <summary>
    /// Returns true only for shot progs 0, 3, 4, 7 and 12; every other prog returns false.
    /// </summary>
    public static bool isTimeAttack(BT_EFF rec)
    {
        switch (rec.shot.prog)
        {
            case 0:
            case 3:
            case 4:
            case 7:
            case 12:
                return true;
            default:
                return false;
        }
    }

    //ｅｆｇとｅｆｍのデータをセット
	public static void efg_efm(BT_EFF ts)
	{
        // Counter handling runs for ordinary attacks that are not themselves counters (no 32768u
        // bit).
        if (ts.atk != null && !mm4.btst(ts.atk.flag, (ushort)8) &&
            !mm4.btst(ts.flag, 32768u))
		{
			mm4.atk_geigeki(ts);
		}
		// Kind 16 runs its impact once per group, on the member with atk_group_sub 0.
		if (ts.atk != null && ts.atk.act_zokusei == 16 && ts.atk.atk_group_sub == 0)
		{
			mm4.atk_impact(ts.atk, ts, ts.pos, null, 3);
		}
		// An efm above 1000 is only logged. Ids of 100 and above spawn at the user's model with
		// its rotation; smaller ids spawn at st and face along st to ed.
		if (ts.shot.efm != 0)
		{
            if (ts.shot.efm > 1000)
            {
                mm4.dprintf("efm err %d\n", ts.shot.banm);
            }
            else if (ts.atk == null || !mm4.btst(ts.atk.flag, (ushort)8))
            {
                // The same efm id is created either way, but the spawn position and rotation
                // differ: here they come from the user's action slot.
                if (ts.shot.efm >= 100)
                {
                    UnityEngine.Vector3 pos = mm4.bt_work.act[ts.user_id - 1].chara.GetModel().GetPos();
                    UnityEngine.Vector3 rot = mm4.bt_work.act[ts.user_id - 1].chara.Rot;
                    ts.p_efm = BattleScene.CreateEffect(mm4.EFM(ts.shot.efm), pos,
                    AnimMode.ANIM_MODE_ONETIME, null, null);
                    ts.p_efm.SetRot(rot.x, rot.y, rot.z);
                }
                else
                {
                    // Prog 4 gets a looping default-mode model, which bt_eff_done removes
                    // explicitly; every other prog uses a one-time model.
                    UnityEngine.Vector3 diff = ts.ed - ts.st;
                    if (ts.shot.prog == 4)
                    {
                        ts.p_efm = BattleScene.CreateEffect(mm4.EFM(ts.shot.efm),
                        ts.st, AnimMode.ANIM_MODE_DEFAULT, null, null);
                    }
                    else
                    {
                        ts.p_efm = BattleScene.CreateEffect(mm4.EFM(ts.shot.efm),
                        ts.st, AnimMode.ANIM_MODE_ONETIME, null, null);
                    }

                    // Sub_act2 447, 448 and 222 face the model by yaw toward ed plus 1.57 rad;
                    // others rotate it to align with the st-to-ed vector.
                    switch (ts.atk.sub_act2)
                    {
                        case 447:
                        case 448:
                        case 222:
                            {
                                UnityEngine.Vector3 atk_vec = ts.ed - ts.st;
                                float rad = 1.57f;
                                ts.p_efm.SetRot(0f, math.Atan2Rad(atk_vec.x, atk_vec.z) + rad, 0f);
                            }
                            break;
                        default:
                            ts.p_efm.SetRotAxis(diff, 1, 0f);
                            break;
                    }
                }
                // The model reports back through the shared feedback object, which bt_eff_done and
                // Camera_Command check before touching p_efm.
                ts.p_efm.end_feedback = ts.p_efm_feedback;
            }
        }

        // Recoil runs at most once per shot, skipped when flag2 has the 1u bit, and only for kinds
        // 1 and 16.
        if (ts.atk != null && !mm4.btst(ts.flag2, 1u) &&
            (ts.atk.act_zokusei == 1 ||
            ts.atk.act_zokusei == 16))
        {
            bool skip = false;
            // These sub_act2 values never trigger recoil or vibration here.
            switch (ts.atk.sub_act2)
            {
            case 194:
            case 195:
            case 372:
            case 482:
            case 541:
                skip = true;
                break;
            }

            if (!skip)
            {
                SB_PARA sb = mm4.btl_para[ts.user_id - 1];
                // Camera_Command sets the 512u flag2 bit on the user while it spawns follow-up
                // shots, so those shots skip recoil here.
                if (!mm4.btst(sb.flag2, 512u))
                {
                    valnetor.GDTank g = new valnetor.GDTank(sb.no);
                    int no = g.soubi_parts[ts.atk.sub_act1].no;

                    GDCItemData item = new GDCItemData(no);
                    // Cannon parts fire the vehicle shot reaction; any other equipped part shakes
                    // the character with strength 5.
                    switch (item.ItemType)
                    {
                        case ITEM_CATEGO.CATEGO_T_TAIHOU:
                        case ITEM_CATEGO.CATEGO_T_K_TAIHOU:
                            mm4.bt_kuruma_shot(sb);
                            break;
                        default:
                            mm4.bt_chara_vib(sb, 5);
                            break;
                    }
                }
            }
        }

        // When efg is nonzero, the travel model is chosen by these cases: comet or missile ids,
        // TT_PROG_30 animations, prog 0, prog 3, and a looping default.
        if (ts.shot.efg != 0)
        {
            SBTLANIME sbt = mm4.btlanm[ts.shot.banm];
            TT_PROG tt = (TT_PROG)sbt.tt;
            bool is_comet_or_missile = false;
            // These efg ids use the comet or missile path, which needs efg3 for its models.
            switch (ts.shot.efg)
            {
                case 363:
                case 364:
                case 365:
                case 366:
                case 367:
                case 372:
                case 373:
                case 151:
                case 152:
                case 418:
                    is_comet_or_missile = true;
                    break;
            }

            if (is_comet_or_missile)
            {
                // When efg3 is 0, this path creates nothing and p_efg stays null, which the
                // feedback link below allows for.
                if (ts.shot.efg3 != 0)
                {
                    // D3 pads with zeros, so efg3 7 gives "efg007" and efg 151 gives the dummy
                    // name "efg151_dummy".
                    string name = string.Format("efg{0:D3}", ts.shot.efg3);
                    string link_model_name = string.Format("efg{0:D3}_dummy", ts.shot.efg);

                    // The main model is created from the negated EFG id, and p_efg3 is created by
                    // name only; kiseki is then looked up inside p_efg.
                    ts.p_efg = BattleScene.CreateEffect(-mm4.EFG(ts.shot.efg), ts.pos,
                    AnimMode.ANIM_MODE_ONETIME_STOP, null, null);
                    ts.p_efg3 = BattleScene.CreateEffect(0, ts.pos,
                        AnimMode.ANIM_MODE_ONETIME_STOP, null, name);
                    ts.kiseki = ts.p_efg.GetModel().FindObject(link_model_name);

                    // The sound number is offset from the efg3 effect id, computed as 492 +
                    // EFG(efg3) - 1000.
                    int se_no = 492 + mm4.EFG(ts.shot.efg3) - 1000;

                    SSND.PLAY_SE(se_no);
                }
            }
            else
            {
                // TT_PROG_30 effects start at the user's model. st and ed collapse to that point,
                // except for F_ESCORT_PAST_III, where ed lies 0.02 units along the original
                // direction.
                if (tt == TT_PROG.TT_PROG_30)
                {
                    UnityEngine.Vector3 st_pos;
                    st_pos = mm4.bt_work.act[ts.user_id - 1].chara.GetModel().GetPos();
                    ts.p_efg = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg), st_pos,
                        AnimMode.ANIM_MODE_ONETIME, null, null);
                    if (ts.atk.sub_act2 == mm4.F_ESCORT_PAST_III)
                    {
                        UnityEngine.Vector3 diff = ts.ed - ts.st;
                        float speed = 0.02f;
                        diff.Normalize();
                        diff = diff * speed;
                        ts.st = st_pos;
                        ts.ed = ts.st + diff;
                    }
                    else
                    {
                        // With st equal to ed, this effect has no travel path.
                        ts.st = ts.ed = st_pos;
                    }
                    // Bit 1073741824u makes efg_remove only drop the references, so this one-time
                    // model is not removed early.
                    mm4.bset(ref ts.flag, 1073741824u);
                }
                else if (ts.shot.prog == 0)
                {
                    // Prog 0 shots show their model at the end point straight away and use the
                    // same drop-only teardown bit.
                    ts.p_efg = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg), ts.ed,
                        AnimMode.ANIM_MODE_ONETIME, null, null);
                    mm4.bset(ref ts.flag, 1073741824u);
                }
                else if (ts.shot.prog == 3)
                {
                    // Prog 3 uses a one-time model that stops on its last frame; other progs loop.
                    ts.p_efg = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg), ts.pos,
                        AnimMode.ANIM_MODE_ONETIME_STOP, null, null);
                }
                else
                {
                    ts.p_efg = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg), ts.pos,
                        AnimMode.ANIM_MODE_LOOP, null, null);
                }

                mm4.NW_NULL_ASSERT(ts.p_efg != null);
            }

            // The secondary model is placed at pos for prog 2, at the origin for prog 4, and
            // otherwise attached under p_efg.
            if (ts.shot.efg2 != 0)
            {
                if (ts.shot.prog == 2)
                {
                    ts.p_efg2 = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg2), ts.pos,
                        AnimMode.ANIM_MODE_LOOP, null, null);
                }
                else if (ts.shot.prog == 4)
                {
                    ts.p_efg2 = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg2), UnityEngine.Vector3.zero,
                        AnimMode.ANIM_MODE_LOOP, null, null);
                }
                else
                {
                    ts.p_efg2 = BattleScene.CreateEffect(mm4.EFG(ts.shot.efg2), UnityEngine.Vector3.zero,
                        AnimMode.ANIM_MODE_LOOP, ts.p_efg, null);
                }

                // Efg2 147 starts at a random frame below 5, so copies do not play in step.
                if (ts.shot.efg2 == 147)
                {
                    ts.p_efg2.GetModel().SetFrame(mm4.randf(5f));
                }

                mm4.NW_NULL_ASSERT(ts.p_efg2 != null);
            }
            // A comet whose efg3 is 0 leaves p_efg null, so the feedback link is set only when
            // p_efg exists.
            if (ts.p_efg != null)
            {
                ts.p_efg.end_feedback = ts.p_efg_feedback;
            }
        }
    }

    /// <summary>
    /// Releases the travel models once per record; the 4194304u bit records that this has run.
    /// Shot_Command and Shot_KOUKA clear the bit and restore the saved references after an early
    /// shot_update finish, so the release can still happen later.
    /// </summary>
    public static void efg_remove(BT_EFF ts)
	{
	    // A second call returns here once the first one has set the bit.
	    if (mm4.btst(ts.flag, 4194304u))
		{
			return;
		}
        // The F_CHINA_GIRL counter returns before setting the bit, so its models are kept and a
        // later call can still release them.
        if (ts.gaigeki != null &&
            ts.gaigeki.atk.sub_act2 == mm4.F_CHINA_GIRL)
        {
            UnityEngine.Debug.LogWarning("bt_eff_suikomi() 吸い込み特殊 未作成");
            return;
        }

        // The bit is set before any removal, so even the reference-only path below counts as done.
        mm4.bset(ref ts.flag, 4194304u);

        // With 1073741824u set, the models are not removed here; the references are only cleared
        // and p_efg is unlinked from the feedback.
        if (mm4.btst(ts.flag, 1073741824u))
		{
			ts.p_efg2 = null;
            ts.p_efg3 = null;
			if (ts.p_efg != null)
			{
				ts.p_efg.end_feedback = null;
				ts.p_efg = null;
			}		
			return;
		}

		// p_efg2 and p_efg3 are freed after a 15-frame delay when 16384u is set, or 16u without
		// 2048u; otherwise they are removed immediately.
		if (ts.p_efg2 != null)
		{
            if (mm4.btst(ts.flag, 16384u) ||
                (mm4.btst(ts.flag, 16u) && !mm4.btst(ts.flag, 2048u)))
			{
				ts.p_efg2.DelayFree(15);
			}
			else
			{
				BattleScene.RemoveEffectModel(ts.p_efg2, false);
			}
            ts.p_efg2 = null;
		}

        if (ts.p_efg3 != null)
        {
            ts.p_efg3.LinkGraForce = null;
            if (mm4.btst(ts.flag, 16384u) ||
                (mm4.btst(ts.flag, 16u) && !mm4.btst(ts.flag, 2048u)))
            {
                ts.p_efg3.DelayFree(15);
            }
            else
            {
                BattleScene.RemoveEffectModel(ts.p_efg3, false);
            }
            ts.p_efg3 = null;
        }

        // p_efg is delayed only for 16u without 2048u. Otherwise it is removed unless its feedback
        // val is set, and in every case it is unlinked from the feedback object.
        if (ts.p_efg != null)
		{
            if (mm4.btst(ts.flag, 16u) && !mm4.btst(ts.flag, 2048u))
			{
				ts.p_efg.DelayFree(15);
			}
			else if(!ts.p_efg_feedback.val)
			{
				BattleScene.RemoveEffectModel(ts.p_efg, true);
			}
			ts.p_efg.end_feedback = null;
			ts.p_efg = null;
		}		
	}

	/// <summary>
	/// Instant-arrival shot: pos jumps to ed on the setup step, while hansya creeps by the saved
	/// velocity. It then runs shot_update until that returns true, and ends through TS_DEL_DELAYOPT
	/// without advancing frame on the final call.
	/// </summary>
	private static void Shot(BT_EFF ts)
	{
		// Setup runs while frame is 0; an early return from the start or camera wait leaves frame
		// at 0, so the setup repeats on the next call.
		if (ts.frame == 0)
		{
			mm4.bset(ref ts.flag, 2u);
            // When this returns true, the routine waits for another call.
            if (mm4.SHOT_START_AND_CAM(ts))
            {
                return;
            }

            mm4.SAFE_SHOT_MOVE(ts);
            // Effect 57 takes its end height from the target's model, so the hit lands level with
            // the target.
            if (ts.shot.efg == 57)
            {
                BT_ACT at = mm4.bt_work.act[ts.atk.trg - 1];
                UnityEngine.Vector3 work = new UnityEngine.Vector3();
                work = at.chara.GetModel().GetPos();
                ts.ed.y = work.y;
            }
            // The shot is placed at its destination at once, and mv is moved into mv2 so that only
            // hansya advances.
            ts.pos = ts.ed;
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
			ts.mv = UnityEngine.Vector3.zero;
            SB_PARA parent = mm4.btl_para[ts.user_id-1];
            // Sub_act2 1 flashes the user for 8 frames and sets the user's 536870912u bit.
            if (ts.atk.sub_act2 == 1)
            {
                parent.flash = 8;
                mm4.bset(ref parent.flag, 536870912u);
            }
            else if (ts.atk.sub_act2 == mm4.F_THIRD_DOG)
            {
                // F_THIRD_DOG moves the user to stand on top of the target, at its position raised
                // by the target's hit height.
                BT_ACT target = mm4.bt_work.act[ts.atk.trg - 1];
                UnityEngine.Vector3 work = new UnityEngine.Vector3();
                work = target.chara.GetModel().GetPos();
                work.y += target.chara.Hit1Size.y;
                BT_ACT chara = mm4.bt_work.act[parent.id-1];
                chara.chara.SetPos(work);
            }
		}
		// This also runs on the setup step, so hansya has already moved one step by the first
		// shot_update.
		ts.hansya += ts.mv2;
		if (mm4.shot_update(ts))
		{
			mm4.TS_DEL_DELAYOPT(ts);
		}
		else
		{
			ts.frame += 1;
		}
	}

    /// <summary>
    /// Travelling command-battle shot. Setup may lift st 20 to 30 units above ed for the listed
    /// moves, then sets a per-step velocity from time_arg. Later steps run shot_update, except that
    /// vibration-style (Onpa) attacks keep their models alive after the hit and drift on for 10
    /// more frames before ending.
    /// </summary>
    private static void Shot_Command(BT_EFF ts)
    {
        if (ts.frame == 0)
        {
            // The listed moves get the 1048581u set, and all others get 13u; counters add the 8u
            // bit on top.
            if (ts.atk.sub_act2 == mm4.F_MAKE_WINE_IS_CLEAR || 
                ts.atk.sub_act2 == mm4.F_D03_INNUD_GANG_02 ||
                ts.atk.sub_act2 == mm4.F_SEIRA_BATTLE_COUNT || 
                ts.atk.sub_act2 == mm4.F_SEIRA_INTERIOR_COUNT || ts.atk.sub_act2 == 492)
            {
                mm4.bset(ref ts.flag, 1048581u);
            }
            else
            {
                mm4.bset(ref ts.flag, 13u);
            }
            if (mm4.btst(ts.flag, 32768u))
            {
                mm4.bset(ref ts.flag, 8u);
            }

            // Nothing below runs until the start and camera wait has finished.
            if (mm4.SHOT_START_AND_CAM(ts))
            {
                return;
            }
            // For 413, 492 and 635, the shot starts on top of ed and moves the model there. Within
            // this case, 492 starts 20 higher, and the two named constants add 20 or 30 when they
            // equal the case value.
            switch (ts.atk.sub_act2)
            {
                case 413:
                case 492:
                case 635:
                    {
                        ts.st = ts.ed;
                        if (ts.atk.sub_act2 == 492)
                        {
                            ts.st.y += 20;
                        }
                        else if (ts.atk.sub_act2 == mm4.F_MAKE_WINE_IS_CLEAR)
                        {
                            ts.st.y += 20;
                        }
                        else if (ts.atk.sub_act2 == mm4.F_D03_INNUD_GANG_02)
                        {
                            ts.st.y += 30;
                        }

                        // EFG_SAFE gates every p_efg access in this method.
                        if (mm4.EFG_SAFE(ts))
                        {
                            ts.p_efg.SetPos(ts.st);
                        }
                        ts.pos = ts.st;
                    }
                    break;
                default:
                    break;
            }

            // mv comes from SAFE_SHOT_MOVE and is rescaled to 0.05 × time_arg per step; for
            // example, time_arg 20 moves 1 unit per step whatever the distance.
            mm4.SAFE_SHOT_MOVE(ts);
            ts.mv = mm4.Normalize(ts.mv) * 0.05f * ts.shot.time_arg;
            ts.mv2 = ts.mv;
            mm4.shot_axis_move(ts, 2, 0f);
            ts.hansya = ts.pos;
            mm4.bset(ref ts.flag, 524288u);
            // For vibration-style attacks, teardown only drops the model references; the bit is
            // cleared again before the final delete.
            if (mm4.OnpaCheckVib(ts.atk))
            {
                mm4.bset(ref ts.flag, 1073741824u);
            }

        }
        else
        {
            // For vibration-style attacks, reaching the hit does not end the effect; see the next
            // two branches.
            if (mm4.OnpaCheckVib(ts.atk))
            {
                // Once 8192u is set, the shot keeps drifting by mv with its model until frame is
                // more than 10 past end_frame.
                if (mm4.btst(ts.flag, 8192u))
                {
                    ts.pos += ts.mv;
                    if (mm4.EFG_SAFE(ts))
                    {
                        ts.p_efg.SetPos(ts.pos.x, ts.pos.y, ts.pos.z);
                    }
                    if (ts.frame - ts.end_frame > 10)
                    {
                        mm4.bclr(ref ts.flag, 1073741824u);

                        mm4.TS_DEL_DELAYOPT(ts);
                        return;
                    }
                }
                else
                {
                    // The model references are saved before shot_update. If it reports the hit,
                    // they are restored and the once-only removal bit is cleared, so the models
                    // stay visible and efg_remove can still release them later.
                    BattleEffect[] tmp = new BattleEffect[] { ts.p_efg, ts.p_efg2, ts.p_efg3 };
                    if (mm4.shot_update(ts))
                    {
                        mm4.bclr(ref ts.flag, 4194304u);
                        ts.p_efg = tmp[0];
                        ts.p_efg2 = tmp[1];
                        ts.p_efg3 = tmp[2];
                    }
                }
            }
            else
            {
                // Other attacks end on the step where shot_update returns true; frame is not
                // advanced on that call.
                if (mm4.shot_update(ts))
                {
                    mm4.TS_DEL_DELAYOPT(ts);
                    return;
                }
            }
            // hansya follows pos exactly here, unlike Shot, where it advances by mv2.
            ts.hansya = ts.pos;
        }
        ts.frame += 1;
    }

	/// <summary>
	/// Shot with an effect payload. Setup aims along optional spread angles, and when the model
	/// carries a kiseki child the shot's time is derived from the path length. Frame 1 only
	/// advances the counter. From frame 2, pos follows the kiseki object, and shot_update ends the
	/// shot, except for effect 152, which waits for its model's animation to end.
	/// </summary>
	private static void Shot_KOUKA(BT_EFF ts)
	{
		if (ts.frame == 0)
		{
			// Sets 16777216u and 5u; 16384u is added at the end of setup so efg_remove frees
			// p_efg2 and p_efg3 after a delay.
			mm4.bset(ref ts.flag, 16777216u);
			mm4.bset(ref ts.flag, 5u);
            if (mm4.SHOT_START_AND_CAM(ts))
            {
                return;
            }

            mm4.SAFE_SHOT_MOVE(ts);
            // The step velocity is 0.05 × time_arg in the shot direction; size keeps its length
            // for later use.
            ts.mv = mm4.Normalize(ts.mv) * 0.05f * ts.shot.time_arg;
            ts.size = ts.mv.magnitude;
            // Spread moves pick an angle from the tables by group index; 582 shrinks size to a
            // tenth and flies straight.
            switch (ts.atk.sub_act2)
            {
                case 444:
                    {
                        int cnt = ts.atk.atk_group_sub % _first_SpreadBullets.Length;
                        mm4.shot_axis_move(ts, 1, _first_SpreadBullets[cnt]);
                    }
                    break;
                case 445:
                    {
                        int cnt = ts.atk.atk_group_sub % _second_SpreadBullets.Length;
                        mm4.shot_axis_move(ts, 1, _second_SpreadBullets[cnt]);
                    }
                    break;
                case 449:
                    {
                        int cnt = ts.atk.atk_group_sub % _third_SpreadBullets.Length;
                        mm4.shot_axis_move(ts, 1, _third_SpreadBullets[cnt]);
                    }
                    break;
                case 582:
                    ts.size /= 10;
                    mm4.shot_axis_move(ts, 1, 0f);
                    break;
                default:
                    mm4.shot_axis_move(ts, 1, 0f);
                    break;
            }
            // The step moves into mv2, so shot_update itself sees a zero mv.
            ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
            ts.mv = UnityEngine.Vector3.zero;
			// Kiseki shots set their speed from their length. For example, len 30 and time_arg 100
			// give sp_arg 1 and sp 30 steps, an animation speed of 0.5, an x-scale of 3, a new
			// time_arg of 30 and a limit_time of 60.
			if (ts.kiseki != null)
			{
                UnityEngine.Vector3 diff = ts.st - ts.ed;
                float len = diff.magnitude;						//直線の長さ;
                float sp_arg = ts.shot.time_arg * 0.01f;
                float sp = len / sp_arg;
                float anime_sp = 15f / sp;
                float scale = 10f;
                ts.p_efg.GetModel().SetAnimSpeed(anime_sp);
                ts.p_efg.SetScale(len / scale, 1.0f, 1.0f);

                ts.shot.time_arg = (int)sp;
                ts.limit_time = (int)(sp + 30f);
            }

			mm4.bset(ref ts.flag, 524288u);
			// Effect 152 uses reference-only teardown, so its model keeps playing until the wait
			// below ends.
			if (ts.shot.efg == 152)
			{
				mm4.bset(ref ts.flag, 1073741824u);
			}
            mm4.bset(ref ts.flag, 16384u);
		}
		else if (ts.frame > 1)
		{
			// With kiseki, pos is taken from the model's animated child, and p_efg2 and p_efg3 are
			// moved to it; p_efg3 also takes the child's rotation.
			if (mm4.EFG_SAFE(ts) && ts.p_efg != null && ts.kiseki != null)
			{
				ts.pos = ts.kiseki.transform.position;
				if (ts.p_efg2 != null)
				{
					ts.p_efg2.SetPos(ts.pos);
				}
				if (ts.p_efg3 != null)
				{
                    ts.p_efg3.GetModel().SetRot(ts.kiseki.transform.rotation);
					ts.p_efg3.SetPos(ts.pos);
				}
			}

			// While the model exists, hansya tracks pos; without it, hansya advances by the saved
			// step.
			if (mm4.EFG_SAFE(ts))
			{
				ts.hansya = ts.pos;
			}
			else
			{
				ts.hansya += ts.mv2;
			}

			// Effect 152 keeps running after its hit until p_efg's animation has ended, then
			// clears the reference-only bit and ends.
			if (ts.shot.efg == 152)
			{
				if (mm4.btst(ts.flag, 8192u))
				{
					if (ts.p_efg.GetModel().IsEndAnim())
					{
                        mm4.bclr(ref ts.flag, 1073741824u);
						mm4.TS_DEL_DELAYOPT(ts);
						return;
					}
				}
				else
				{
                    // As in Shot_Command, the references are saved and restored around a hit, so
                    // the models survive it.
                    BattleEffect[] tmp = new BattleEffect[] { ts.p_efg, ts.p_efg2, ts.p_efg3 };
                    if (mm4.shot_update(ts))
                    {
                        mm4.bclr(ref ts.flag, 4194304u);
                        ts.p_efg = tmp[0];
                        ts.p_efg2 = tmp[1];
                        ts.p_efg3 = tmp[2];
                    }
                }
			}
			else if (mm4.shot_update(ts))
			{
				// Other effects end on the step where shot_update reports completion.
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
		}
		ts.frame += 1;
    }

	/// <summary>
	/// Plain travelling shot: setup rescales the direction to 0.05 × time_arg per step and keeps it
	/// in mv2. Each later step advances hansya, and when shot_update reports completion the models
	/// are released reference-only and the task ends.
	/// </summary>
	private static void Shot_Simple(BT_EFF ts)
	{
		if (ts.frame == 0)
		{
			mm4.bset(ref ts.flag, 2u);
            if (mm4.SHOT_START_AND_CAM(ts))
            {
                return;
            }

            mm4.SAFE_SHOT_MOVE(ts);
			ts.mv = mm4.Normalize(ts.mv) * 0.05f * ts.shot.time_arg;
			mm4.shot_axis_move(ts, 1, 0f);
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
			ts.mv = UnityEngine.Vector3.zero;
			mm4.bset(ref ts.flag, 524288u);
		}
		else
		{
			ts.hansya += ts.mv2;
			if (mm4.shot_update(ts))
			{
                // Reference-only teardown leaves the models to finish on their own.
                mm4.bset(ref ts.flag, 1073741824u);
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
		}
		ts.frame += 1;
	}

	/// <summary>
	/// Beam: setup aims ed at the target when possible and derives time_arg from the length. Until
	/// shot_update reports arrival, both updates run; after arrival (bit 128u) only the beam update
	/// decides when the models are released and the task ends.
	/// </summary>
	private static void Beam(BT_EFF ts)
	{
		if (ts.frame == 0)
		{
			// Sets 34u. As in the other routines, an early return leaves frame at 0, so the setup
			// is retried.
			mm4.bset(ref ts.flag, 34u);
			if (mm4.SHOT_START_AND_CAM(ts))
			{
				return;
			}

            // Re-aiming only happens for non-counter beams whose range is not one of the two
            // RNG_JIBUN_IGAI values.
            if (ts.atk != null && ts.gaigeki == null &&
                ts.atk.hani != EMC_HANI.RNG_JIBUN_IGAI_1 &&
                ts.atk.hani != EMC_HANI.RNG_JIBUN_IGAI)
            {
                if (ts.ed.y < 1 && ts.st.y < 1)
                {
                    ts.ed.y = ts.st.y;                          //誘導先の高さを強制的に合わせてちゃんと当たるようにする
                }
                UnityEngine.Vector3 old_end_pos = ts.ed;        //誘導できなかったら元の位置に戻す
                // bt_eff_hit_shift writes the adjusted end point straight into ts.ed, so the old
                // value is kept aside first.
                mm4.bt_eff_hit_shift(ts.atk.trg, out ts.ed, ts.st, ts.ed, 0); //狙った相手めがけてレーザー誘導する処理をしている
                // An adjusted end closer than 1 unit to the start (squared distance below 1) is
                // rejected.
                if (math.DistanceSquare(ts.st, ts.ed) < 1)
                {
                    ts.ed = old_end_pos;                        //元の位置に戻してあげる
                }
            }

            // mv is reduced to a direction and then scaled by 0.02 × time_arg_backup.
            mm4.SAFE_SHOT_MOVE(ts);
            ts.mv.Normalize();  //正規化してあげる
            if (mm4.btst(ts.flag, 32768u))
            {
                ts.mv *= 0.02f * ts.time_arg_backup;
            }
            else
            {
                ts.mv *= 0.02f * ts.time_arg_backup;
            }

            // For example, a beam length of 20 with time_arg_backup 50 gives steps of 1 unit and a
            // time_arg of 20 steps.
            ts.shot.time_arg = (int)((ts.ed - ts.st).magnitude / ts.mv.magnitude);

            mm4.shot_axis_move(ts, 0, 0f);
            if (ts.p_efg2 != null)
            {
                ts.p_efg2.SetRotAxis(ts.mv, 0, 0f);
                ts.p_efg2.SetPos(ts.pos.x, ts.pos.y, ts.pos.z);
            }
			// pow keeps the step length and mv3 the unit direction for the beam updates, while mv
			// is zeroed like the other shots.
			ts.pow = ts.mv.magnitude;
			ts.mv2 = ts.mv;
			ts.mv3 = ts.mv;
			ts.mv3.Normalize();
			ts.hansya = ts.pos;
			ts.mv = UnityEngine.Vector3.zero;
			ts.beam_c = 0;
			ts.beam_len = 4500f;

			// The beam starts with zero x-scale; the secondary model is scaled uniformly by
			// scale.z.
			ts.scale.x = 0;
            ts.p_efg.SetScale(ts.scale.x, ts.scale.y, ts.scale.z);

            if (ts.p_efg2 != null)
            {
                ts.p_efg2.SetScale(ts.scale.z, ts.scale.z, ts.scale.z);
            }

			mm4.bset(ref ts.flag, 524288u);
		}

        // Setup falls through to this block on the same call, so the first update happens on frame
        // 0.
        if (mm4.btst(ts.flag, 128u))
        {
            mm4.shot_update(ts);	//移動の計算だけおこなう
            if (mm4.shot_beam_update(ts))
            {
                efg_remove(ts);
                mm4.TS_DEL_DELAYOPT(ts);
                return;
            }
        }
        else
        {
            // The first true result from shot_update only sets 128u; the effect continues until
            // shot_beam_update reports the end.
            if (mm4.shot_update(ts))
            {
                mm4.bset(ref ts.flag, 128u);
            }
            mm4.shot_beam_update(ts);
        }

        ts.frame++;
    }

    /// <summary>
    /// Lobbed shot run as a phase machine that takes two steps per call: rise to height 5, glide
    /// toward ed, then drop onto it. shot_update is checked in phases 1 to 3 and ends the task when
    /// it returns true.
    /// </summary>
    private static void Safe_kougeki(BT_EFF ts)
    {
        // Two iterations per call double the speed and the frame count; a return inside the loop
        // ends both.
        for (int cnt = 0; cnt < 2; cnt++)
        {
            switch (ts.proc)
            {
                // Setup starts with a small forward mv, and limit_time depends on the field's
                // range (2 or 3 use F_RESCUE_KIRARA_KIDNAP, others 180).
                case 0:
                    mm4.bset(ref ts.flag, 1048577u);
                    // A pending start wait returns before proc changes, so the setup runs again on
                    // the next call.
                    if (mm4.SHOT_START_AND_CAM(ts))
                    {
                        return;
                    }
                    ts.proc = 1;
                    ts.mv.x = 0f;
                    ts.mv.z = 0.01f;
                    ts.mv.y = 0f;
                    ts.pow = (ts.ed - ts.st).magnitude;
                    if (DATA.btlfld[mm4.bt_bg].range == 3)
                    {
                        ts.limit_time = mm4.F_RESCUE_KIRARA_KIDNAP;
                    }
                    else if (DATA.btlfld[mm4.bt_bg].range == 2)
                    {
                        ts.limit_time = mm4.F_RESCUE_KIRARA_KIDNAP;
                    }
                    else
                    {
                        ts.limit_time = 180;
                    }
                    ts.hansya = ts.pos;
                    ts.mv2 = ts.mv;

                    mm4.bset(ref ts.flag, 524288u);
                    break;
                case 1:
                    // The rise speeds up by 0.02 per step, clamped between -0.5 and 0.5; the first
                    // shot_update therefore sees 0.02.
                    ts.mv.y = mm4.EZ_CLAMP(ts.mv.y + 0.02f, -0.5f, 0.5f);
                    if (mm4.shot_update(ts))
                    {
                        mm4.TS_DEL_DELAYOPT(ts);
                        return;
                    }
                    // Once height 5 is reached, mv2 becomes the horizontal glide target toward ed.
                    if (ts.pos.y >= 5f)
                    {
                        ts.proc = 2;
                        ts.mv2 = ts.ed - ts.st;
                        ts.mv2.y = 0f;
                        // A target within 3 units horizontally gets 30% of the speed. For example,
                        // time_arg 20 gives a glide speed of 1.0 when far away and 0.3 when near.
                        if (ts.mv2.magnitude > 3f)
                        {
                            ts.mv2 = mm4.Normalize(ts.mv2) * 0.05f * ts.shot.time_arg;
                        }
                        else
                        {
                            ts.mv2 = mm4.Normalize(ts.mv2) * 0.05f * ts.shot.time_arg * 0.3f;
                        }
                    }
                    ts.hansya = ts.pos;
                    break;
                case 2:
                    // Vertical speed decays by 0.01 per step, never below 0, while horizontal
                    // speed eases 20% per step toward mv2.
                    ts.mv.y = mm4.EZ_CLAMP(ts.mv.y - 0.01f, 0f, 0.5f);
                    ts.mv.x = ts.mv.x * 0.8f + ts.mv2.x * 0.2f;
                    ts.mv.z = ts.mv.z * 0.8f + ts.mv2.z * 0.2f;
                    if (mm4.shot_update(ts))
                    {
                        mm4.TS_DEL_DELAYOPT(ts);
                        return;
                    }
                    UnityEngine.Vector3 diff = ts.pos - ts.ed;
                    diff.y = 0f;
                    // The drop begins within 4 units of ed, measured horizontally.
                    if (diff.magnitude <= 4f)
                    {
                        ts.proc = 3;
                    }
                    ts.hansya = ts.pos;
                    break;
                case 3:
                    // During the drop, vertical speed falls by 0.01 per step and horizontal speed
                    // keeps 95% each step.
                    ts.mv.y = mm4.EZ_CLAMP(ts.mv.y - 0.01f, -0.5f, 0.5f);
                    ts.mv.x = ts.mv.x * 0.95f;
                    ts.mv.z = ts.mv.z * 0.95f;
                    // At or below ed's height the shot is snapped onto ed and stopped before
                    // shot_update checks for the hit.
                    if (ts.pos.y <= ts.ed.y)
                    {
                        ts.mv = UnityEngine.Vector3.zero;
                        ts.pos = ts.ed;
                    }
                    if (mm4.shot_update(ts))
                    {
                        mm4.TS_DEL_DELAYOPT(ts);
                        return;
                    }
                    ts.hansya = ts.pos;
                    break;
                default:
                    break;
            }
            // Orientation and frame are updated on every iteration, including the setup step.
            mm4.shot_axis_move(ts, 0, 0f);
            ts.frame += 1;
        }
    }

    /// <summary>
    /// Homing arc: setup launches upward with a random vertical speed. Phase 1 then steers toward
    /// ed (with the vertical error weighted 6 times) under damping until shot_update reports the
    /// hit.
    /// </summary>
    private static void Arc(BT_EFF ts)
	{
		switch (ts.proc)
		{
			// Setup sets 13u; an early return from the start wait keeps proc 0 for the next call.
			case 0:
				mm4.bset(ref ts.flag, 13u);
                if (mm4.SHOT_START_AND_CAM(ts))
                {
                    return;
                }
                ts.proc = 1;
				ts.mv.x = 0f;
				ts.mv.z = 0f;
				ts.mv.y = 0f;
				// The starting rise is NEAR_CLIP_DEFAULT plus a random amount up to 0.2.
				ts.mv.y = mm4.NEAR_CLIP_DEFAULT + mm4.randf(0.2f);
				// The aim point is 1 unit above the given end.
				ts.ed.y += 1f;
                ts.pow = (ts.ed - ts.st).magnitude;
				// Field range 3 gets a limit of 240 steps; other ranges get 120.
				if (DATA.btlfld[mm4.bt_bg].range == 3)
				{
					ts.limit_time = 240;
				}
				else
				{
					ts.limit_time = 120;
				}
				ts.hansya = ts.pos;
                // size carries the shot's hit spread for later use.
                ts.size = ts.shot.hit_rand;
				ts.mv2 = ts.mv;
				mm4.bset(ref ts.flag, 524288u);
				break;
			case 1:
				// Steering stops when the 2048u bit is set, leaving the arc to coast.
				if (!mm4.btst(ts.flag, 2048u))
				{
					// With time_arg 50, each step adds 0.05 toward the target after damping the
					// old speed to 98.5%. Weighting the height 6 times makes the arc level out
					// near the target's height.
					UnityEngine.Vector3 wk = ts.ed - ts.pos;
					wk.y *= 6f;
					wk = mm4.Normalize(wk) * (ts.shot.time_arg * 0.001f);
					ts.mv *= 0.985f;
					ts.mv += wk;
					// Speed is capped at 1 unit per step.
					if (ts.mv.magnitude > 1f)
					{
						ts.mv.Normalize();
					}
				}
                if (mm4.shot_update(ts))
                {
                    mm4.TS_DEL_DELAYOPT(ts);
                    return;
                }
                ts.hansya = ts.pos;
                break;
		}
        // Runs after either phase, including the setup step.
        mm4.shot_axis_move(ts, 0, 0f);
        ts.frame++;
	}

	/// <summary>
	/// Enemy shot that jumps to ed during setup and lets hansya move along the whole st-to-ed
	/// vector each step until shot_update ends it. A transformation is applied on the last step
	/// when the 8388608u bit is set.
	/// </summary>
	private static void Enemy_Common(BT_EFF ts)
	{
		if (ts.frame == 0)
		{
			mm4.bset(ref ts.flag, 2u);
            if (mm4.SHOT_START_AND_CAM(ts))
            {
                return;
            }

            // mv2 is the full st-to-ed vector, not a scaled step.
            ts.mv = ts.ed - ts.st;
			ts.pos = ts.ed;
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
			ts.mv = UnityEngine.Vector3.zero;
			mm4.bset(ref ts.flag, 524288u);
		}
		else
		{
			ts.hansya += ts.mv2;
			if (mm4.shot_update(ts))
			{
                // The transformation runs before the delete, using the hensin set on this record.
                if (mm4.btst(ts.flag, 8388608u))
                {
                    SB_PARA para = mm4.bt_find_para(ts.user_id);
                    mm4.bt_chara_hensin(para, ts.hensin);
                }

                mm4.TS_DEL_DELAYOPT(ts);
                return;
			}
		}
		ts.frame += 1;
	}

	private static void Camera(BT_EFF ts)
    {
        UnityEngine.Debug.LogError("mm4 未使用");
    }

	private static void Frick(BT_EFF ts)
    {
        UnityEngine.Debug.LogError("mm4 未使用");
    }

    /// <summary>
    /// Weapon-trigger spawner: after the usual start waits, it watches the user's weapons each step
    /// and starts a new shot from the trigger point toward ed whenever a trigger is up. It ends
    /// when the user's animation ends, or at once for a PC with no linked weapons.
    /// </summary>
    private static void Frick_Command(BT_EFF ts)
    {
        if (ts.frame == 0)
        {
            // Sets 134217730u before the waits; the start and camera waits return early while
            // frame stays 0.
            mm4.bset(ref ts.flag, 134217730u);
            // A pending start wait returns before mm4.shot_start runs, so that call is retried
            // with the rest of the setup.
            if (mm4.SHOT_START_WAIT(ts))
            {
                return;
            }
            mm4.shot_start(ts);
            // If the user can no longer act, the task ends here, during setup.
            if (!mm4.user_act_kanou(ts))
            {
                mm4.TS_DEL_DELAYOPT(ts);
                return;
            }
            if (!mm4.shot_start_cam_wait(ts))
            {
                return;
            }
            // The saved step is mv scaled by NEAR_CLIP_DEFAULT.
            mm4.SAFE_SHOT_MOVE(ts);
            ts.mv *= mm4.NEAR_CLIP_DEFAULT;
            ts.mv2 = ts.mv;
            ts.hansya = ts.pos;
            mm4.bset(ref ts.flag, 524288u);
        }
        else
        {
            SB_PARA parent = mm4.bt_find_para(ts.user_id);
            BattleChara chara = mm4.bt_BattleChara(parent);
            UnityEngine.Matrix4x4 mtx = UnityEngine.Matrix4x4.zero;
            bool trig = false;
            // The spawner ends when the user's animation has played out.
            if (chara.GetModel().IsEndAnim())
            {
                mm4.TS_DEL_DELAYOPT(ts);
                return;
            }
            // PCs fire from linked weapon models 0 to 3. When several trigger on the same step,
            // the highest-numbered one supplies the matrix, but only one shot is started.
            if (chara.type == BattleChara.TYPE.TYPE_PC)
            {
                BattleChara weapon0 = chara.LinkGraChara(0);
                BattleChara weapon1 = chara.LinkGraChara(1);
                BattleChara weapon2 = chara.LinkGraChara(2);
                BattleChara weapon3 = chara.LinkGraChara(3);
                if (weapon0 == null && weapon1 == null && weapon2 == null && weapon3 == null)
                {
                    mm4.TS_DEL_DELAYOPT(ts);
                    return;
                }
                if (weapon0 != null && weapon0.Attack1Trig)
                {
                    mtx = weapon0.Attack1Mtx;
                    trig = true;
                }
                if (weapon1 != null && weapon1.Attack1Trig)
                {
                    mtx = weapon1.Attack1Mtx;
                    trig = true;
                }
                if (weapon2 != null && weapon2.Attack1Trig)
                {
                    mtx = weapon2.Attack1Mtx;
                    trig = true;
                }
                if (weapon3 != null && weapon3.Attack1Trig)
                {
                    mtx = weapon3.Attack1Mtx;
                    trig = true;
                }
            }
            else if (chara.Attack1Trig)
            {
                mtx = chara.Attack1Mtx;
                trig = true;
            }

            // A shot is started on every step that finds a trigger up.
            if (trig)
            {
                // The firing point is the translation column of the trigger matrix.
                UnityEngine.Vector3 start = (UnityEngine.Vector3)mtx.GetColumn(3);
                // F_LORD_TO_RING_RAT_POP fires its first shot at the original target; later shots
                // look for a new target near the firing point and aim at its hit position.
                if (ts.atk.sub_act2 == mm4.F_LORD_TO_RING_RAT_POP)
                {
                    if (ts.proc != 0)
                    {
                        SB_PARA target = mm4.bt_find_para(ts.atk.trg);
                        if (target != null)
                        {
                            // bt_hani_flag_SET marks the enemies in range, and atk_target_sort
                            // fills list from those marks.
                            SB_PARA[] list = new SB_PARA[23];
                            // The 32768u bit on the user's flag2 is held only for the duration of
                            // the range search.
                            mm4.bset(ref parent.flag2, 32768u);
                            int hit_cnt = mm4.bt_hani_flag_SET(start, parent, target, EMC_HANI.RNG_ENEMY_ALL,
                                ts.atk.rhani, ts.atk.kyori, null);
                            mm4.bclr(ref parent.flag2, 32768u);
                            if (hit_cnt != 0)
                            {
                                // Only the best single target is kept, and the attack's trg is
                                // updated so that later shots use it.
                                int sort_max = 1;
                                int sorted = mm4.atk_target_sort(list, hit_cnt, sort_max, target, false);
                                if (sorted != 0)
                                {
                                    ts.atk.trg = list[0].id;
                                    mm4.atk_hit_pos(ts.atk.trg, out ts.ed, ts.atk.sub_act2, EMC_HANI.RNG_ENEMY_1);
                                }
                            }
                        }
                        // The range marks are reset after every retarget attempt, whether or not a
                        // target was found.
                        mm4.bt_hani_flag_Reset();
                    }
                    ts.proc++;
                }
                // Children get flag 671088640u. Prog 10 makes a child step as Shot_Command and
                // prog 11 as Shot; other progs keep the ts_ctrl that bt_eff_start gave them.
                BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, start, ts.ed, ts.shot, false);
                mm4.bset(ref ef.flag, 671088640u);
                switch (ef.shot.prog)
                {
                    case 10:
                        ef.ts_ctrl = 1;
                        break;
                    case 11:
                        ef.ts_ctrl = 0;
                        break;
                    default:
                        break;
                }
            }
        }
        ts.frame++;
    }

    /// <summary>
    /// Behaves exactly as Frick_Command.
    /// </summary>
    private static void Camera_Frick_Command(BT_EFF ts)
    {
        Frick_Command(ts);
    }

	/// <summary>
	/// Sets the three frame thresholds used by Safe_kougeki_Command and makes the hit frame the
	/// shot's time. For example, (8, 9, 35) moves until frame 8, checks hits until frame 9 and ends
	/// at frame 35.
	/// </summary>
	private static void efto_move(BT_EFF ef, int mv, int hit, int end)
	{
		ef.move_mv = mv;
		ef.move_hit = hit;
		ef.move_end = end;
		ef.shot.time_arg = hit;
	}

	/// <summary>
	/// Melee lunge: the attacker moves from its position to just short of the target over move_mv
	/// frames, hit updates run until move_hit, and at move_end it returns to st and restores its
	/// pose. Riding changes abort the move, and several sub_act2 values add waits, hiding,
	/// vibration or second effects.
	/// </summary>
	private static void Safe_kougeki_Command(BT_EFF ts)
	{
		// at is the attacker's slot, found from atk.id; gy is set only when the attacker is riding
		// (noriori 1) and is its vehicle slot.
		BT_ACT at = mm4.bt_work.act[ts.atk.id-1];
		BT_ACT gy = null;
        // A riding state of 1 keeps the lunge going even when it differs from the recorded
        // noriori.
        if (at.para.noriori == 1)
        {
            gy = mm4.bt_work.act[at.para._tank_i];
        }
        else
        {
            // If the riding state has changed, the attacker is put back at st (captured now on
            // frame 0) and the task ends; some moves also restore the saved yaw.
            if (ts.noriori != at.para.noriori)
            {
                if (ts.frame == 0)
                {
                    ts.st = at.chara.GetModel().GetPos();
                }
                switch (ts.atk.sub_act2)
                {
                    case 372:
                    case 482:
                    case 541:
                    case 1071:
                        at.chara.GetModel().SetRot(0, ts.rot_tmp.y, 0);
                        break;
                }

                at.chara.SetPos(ts.st);
                mm4.TS_DEL_DELAYOPT(ts);
                return;
            }
        }

        // For these moves, a riding attacker lunges with its vehicle slot instead of itself.
        switch (ts.atk.sub_act2)
        {
            case 372:
            case 482:
            case 541:
            case 1071:
                if (at.para.noriori != 0)
                {
                    at = mm4.bt_work.act[at.para.tank_i];
                }
                break;
            case 406:
            case 407:
            case 408:
                // Moves 406 to 408 return early for 26 calls before marking the attacker's
                // animation ready, so frame 0 setup is delayed by that much.
                if (ts.start_wait < 26)
                {
                    ts.start_wait++;
                    return;
                }
                at.para.anim_ready = 1;
                break;
        }

        // The animation entry for this move decides which movement pattern the setup uses.
        SBTLANIME anm = mm4.btlanm[ts.atk.sub_act2];
        // Setup sets 134217728u; an early return from any wait leaves frame at 0, so the setup is
        // retried.
        if (ts.frame == 0)
		{
			mm4.bset(ref ts.flag, 134217728u);
			if (mm4.SHOT_START_WAIT(ts))
			{
				return;
			}

            mm4.bset(ref ts.flag, 2u);
            mm4.shot_start(ts);
			if (!mm4.user_act_kanou(ts))    //味方が生きてるかどうか
			{
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
			// A counter that has already waited more than 10 motion calls ends without moving.
			if (mm4.btst(ts.flag, 32768u) && ts.mot_wait > 10)
            {
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
			if (!mm4.shot_start_cam_wait(ts))
			{
				return;
			}
			// Models are created only after all waits have passed, and st is then taken from the
			// attacker's current position.
			efg_efm(ts);
			BT_ACT tg = mm4.bt_work.act[ts.atk.trg-1];
			UnityEngine.Vector3 targetpos = tg.chara.GetModel().GetPos();
            ts.st = at.chara.GetModel().GetPos();
			// The pattern decides where ed lies: short of the target, on the target's head, beside
			// it, or short of it for the move-and-flee pattern.
			switch ((mm4.BPROC)anm.proc)
			{
				case mm4.BPROC.BPROC_TGT_MOVE:
					switch (ts.atk.sub_act2)
					{
						case 482:
							efto_move(ts, 8, 9, 35);
							break;
                        case 1071:
                            efto_move(ts, 8, 9, 35);
                            break;
                        case 123:
                            efto_move(ts, 8, 9, 35);
                            break;
                        case 244:
                            efto_move(ts, 8, 9, 35);
                            break;
                        case 332:
							efto_move(ts, 11, 21, 57);
							break;
                        case 341:
                            efto_move(ts, 8, 9, 35);
                            break;
                        case 359:
							efto_move(ts, 7, 8, 17);
							break;
                        case 372:
							efto_move(ts, 7, 8, 17);
							break;
						case 432:
							efto_move(ts, 14, 15, 15);
							break;
						case 113:
						case 114:
							efto_move(ts, 8, 9, 10);
							break;
						case 336:
						case 409:
							efto_move(ts, 9, 10, 17);
							break;
						case 319:
                            efto_move(ts, 6, 28, 34);
							break;
						case 322:
							efto_move(ts, 9, 10, 43);
							break;
                        case 339:
							efto_move(ts, 1, 29, 38);
							break;
						case 343:
							efto_move(ts, 6, 28, 34);
							break;
						case 540:
							// Move 540 also detaches a riding attacker from its vehicle and puts
							// it on the ground (y = 0).
							efto_move(ts, 9, 9, 31);
							if (gy != null)
							{
								gy.chara.BikeDetach(BattlePc.GetPcFileID(at.no), at.chara);
								UnityEngine.Vector3 gp = at.chara.GetModel().GetPos();
								gp.y = 0;
								at.chara.SetPos(gp);
							}
							break;
                        case 406:
                        case 407:
                        case 408:
                            efto_move(ts, 14, 14, 24);
                            break;
                        case 926:
                            efto_move(ts, 7, 8, 17);
                            break;
					}
					// ed stops short by half the two characters' hit widths. For example, widths 2
					// and 4 make the attacker stop 3 units before the target's centre.
					width_pos(out ts.ed, ts.st, targetpos, (tg.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.5f);
                    // The end height is raised by the air offset between attacker and target.
                    ts.ed.y += mm4.air_shift(at.para.id, tg.para.id);
					break;
				case mm4.BPROC.BPROC_TGT_HEAD_MOVE:
					// Head moves end on top of the target; move 384 instead chooses its end point
					// in the default branch below.
					if (ts.atk.sub_act2 != 384)
					{
						width_pos(out ts.ed, ts.st, targetpos, (tg.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.5f);
						ts.ed.y += tg.chara.Hit1Size.y;
					}
					switch (ts.atk.sub_act2)
					{
						case 115:
							efto_move(ts, 19, 20, 54);
							break;
						case 116:
							efto_move(ts, 19, 20, 54);
							break;
						case 117:
							efto_move(ts, 19, 20, 54);
							break;
						case 370:
							efto_move(ts, 25, 26, 54);
							break;
						case 550:
							efto_move(ts, 17, 36, 54);
							break;
						case 541:
							efto_move(ts, 12, 13, 30);
							break;
						case 406:
						case 407:
						case 408:
							efto_move(ts, 14, 14, 24);
							break;
						default:
                            // Unlisted head moves time themselves from the attacker's animation:
                            // an end frame of 40 gives thresholds of 36, 37 and 38.
                            int animEnd = (int)at.chara.GetModel().GetEndFrame();
							int mv_f = animEnd - 4;
							int hit_f = animEnd - 3;
							int mv_e = animEnd - 2;
							// Move 384 targets the _oyamochi slot at 0.2 of the summed widths with
							// fixed frames 20, 20 and 22.
							if (ts.atk.sub_act2 == 384)
							{
								BT_ACT am = mm4.bt_work.act[at.para._oyamochi];
								targetpos = am.chara.GetModel().GetPos();
								width_pos(out ts.ed, ts.st, targetpos, (am.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.2f);
								mv_f = 20;
								hit_f = 20;
								mv_e = 22;
							}
                            else
							{
								width_pos(out ts.ed, ts.st, targetpos, (tg.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.2f);
							}
							ts.ed.y += tg.chara.Hit1Size.y;
							efto_move(ts, mv_f, hit_f, mv_e);
							break;
					}
					break;
				case mm4.BPROC.BPROC_TGT_SIDE_MOVE:
					// Est moves 321 and 369 only turn to face the target and keep ed equal to st,
					// so the attacker does not travel.
					bool est_option = false;
					switch (ts.atk.sub_act2)
					{
						case 342:
							efto_move(ts, 1, 37, 40);
							break;
						case 345:
							efto_move(ts, 1, 30, 45);
							break;
						case 346:
							efto_move(ts, 1, 38, 42);
							break;
						case 321:
							est_option = true;
							efto_move(ts, 1, 38, 45);
							break;
						case 369:
							est_option = true;
							efto_move(ts, 1, 14, 45);
							break;
					}
					if (est_option)
					{
						UnityEngine.Vector3 dir = tg.chara.GetModel().GetPos()-at.chara.GetModel().GetPos();
						at.chara.SetRot(0f, math.Atan2Rad(dir.x, dir.z), 0);
						ts.ed = ts.st;
					}
					else
					{
						width_pos(out ts.ed, ts.st, targetpos, (tg.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.5f);
					}
					break;
				case mm4.BPROC.BPROC_TGT_MOVE_NIGE:
					// The move-and-flee pattern stops short of the target; moves 115 to 117 and
					// 370 also end on its head.
					width_pos(out ts.ed, ts.st, targetpos, (tg.chara.Hit1Size.x + at.chara.Hit1Size.x) * 0.5f);
					switch (ts.atk.sub_act2)
					{
						case 115:
						case 116:
						case 117:
						case 370:
										ts.ed.y += tg.chara.Hit1Size.y;
										efto_move(ts, 19, 20, 54);
										break;
						default:
										efto_move(ts, 7, 8, 27);
										break;
					}
					break;
			}
			// The attacker's rotation is saved so that later code can restore its yaw.
			ts.rot_tmp = at.chara.Rot;
			mm4.SAFE_SHOT_MOVE(ts);
			// The full move vector is divided into move_mv steps; for example, 12 units over 8
			// frames gives 1.5 units per step in mv2.
			ts.mv /= (float)ts.move_mv;
            ts.pos = ts.st;
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
			// The hit window ends at move_hit, overriding the time_arg that efto_move set.
			ts.shot.time_arg = ts.move_hit;
			mm4.bset(ref ts.flag, 16777216u);
            ts.mv = UnityEngine.Vector3.zero;
			// Pattern 3 keeps the hit point at ed's height; other patterns raise it by half the
			// attacker's hit height.
			ts.hit = ts.ed;
			if (anm.proc != 3)
			{
				ts.hit.y += at.chara.Hit1Size.y * 0.5f;
			}
            mm4.bset(ref ts.flag, 524288u);
		}
		else
		{
            // After the approach, animation proc 7 keeps drifting the attacker by mv2 each frame.
            if (anm.proc == 7 &&
                ts.frame > ts.move_mv)
            {
                ts.pos += ts.mv2;
                at.chara.SetPos(ts.pos);
            }
            // Until move_hit the shot is live; later frames only play the motion and wait for
            // move_end.
            if (ts.frame <= ts.move_hit)
			{
				if (ts.frame <= ts.move_mv)
				{
                    // For example, move_mv 8 at frame 4 gives a rate of 0.5, so pos is halfway
                    // along the eased path from st to ed.
                    float temp_rate = (float)ts.frame / (float)ts.move_mv;
                    math.SmoothVector(out ts.pos, ts.st, ts.ed, temp_rate);
                    switch (ts.atk.sub_act2)
					{
						case 541:
							float work = mm4.EZ_CLAMP(4f, 0f, 0.6f);
							at.chara.GetModel().SetRot(-work, ts.rot_tmp.y, 0f);
                            ts.pos.y += math.SinRad(3.14f) * 3f;
                            break;
                        case 384:
                        case 550:
                            ts.pos.y += math.SinRad(3.14f) * 3f;
							break;
                        case 406:
                        case 408:
                            ts.pos.y += math.SinRad(3.14f) * 3f;
                            break;
                    }
                    // Moves 321 and 369 compute pos but leave the attacker where it stands.
                    switch (ts.atk.sub_act2)
					{
						//MOVE演出キャンセル
						case 321:
						case 369:
							break;
						default:
							at.chara.SetPos(ts.pos);
							break;
					}
					ts.hansya = ts.pos;
					BT_ACT fg = mm4.bt_work.act[ts.atk.trg - 1];
                    // With an air offset between the two characters, vertical drift is removed for
                    // proc 7.
                    if (anm.proc == 7 && mm4.air_shift(at.para.id, fg.para.id) != 0)
                    {
                        ts.mv2.y = 0;
                    }
                }
				// On the hit step, moves 359 and 372 shake the target by 15 and the attacker by 10
				// unless 2048u is set.
				if (mm4.shot_update(ts))
				{
					switch (ts.atk.sub_act2)
					{
						case 359:    
						case 372:
							if (!mm4.btst(ts.flag, 2048u))
							{
								BT_ACT fg = mm4.bt_work.act[ts.atk.trg - 1];
								mm4.bt_chara_vib(fg.para, 15);
								mm4.bt_chara_vib(at.para, 10);
							}
							break;
					}
                    // The 2 bit of the attack flag ends the lunge right at the hit: moves 406 to
                    // 408 hide the attacker, and others return it to st.
                    if (mm4.btst(ts.atk.flag, (ushort)2))
                    {
                        switch (ts.atk.sub_act2)
                        {
                            case 406:
                            case 407:
                            case 408:
                                mm4.bt_chara_visible(at.para, false);
                                break;
                            default:
                                at.chara.SetPos(ts.st);
                                break;
                        }
                        mm4.TS_DEL_DELAYOPT(ts);
                        return;
					}
				}
			}
			else //モーション側のフレーム進行
			{
				// This runs only on frame 48, when the move's end frame lies beyond it; the extra
				// shot starts and ends at pos with time 0.
				if (ts.atk.sub_act2 == mm4.F_D16_BOMB_ANNIHILATION && ts.frame == 48)//2回目エフェクト
				{
					BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, ts.pos, ts.pos, ts.shot,false);
                    mm4.bset(ref ef.flag, 671088640u);
					ef.ts_ctrl = 0;
					ef.shot.time_arg = 0;
				}
				// The end waits for move_end and for the attacker to stop vibrating.
				if (ts.frame >= ts.move_end && at.para.vib_time == 0)
                {
                    switch (ts.atk.sub_act2)
                    {
                        case 541:
                            mm4.bt_chara_rot(at.para, ts.rot_tmp.y);
                            break;
                        case 406:
                            if (ts.atk.trg > 0)
                            {
                                BT_ACT bt_act = mm4.bt_work.act[ts.atk.trg - 1];
                                if (bt_act != null)
                                {
                                    if (bt_act.chara != null &&
                                        bt_act.chara.GetModel() != null)
                                    {
                                        BattleScene.CreateEffect(mm4.EFH(14), bt_act.chara.GetModel().GetPos(),
                                            AnimMode.ANIM_MODE_ONETIME, null, null);
                                    }
                                }
                            }
                            mm4.bt_chara_visible(at.para, false);
                            break;
                        case 407:
                        case 408:
                            mm4.bt_chara_visible(at.para, false);
                            break;
                    }
                    // The return move runs when the attacker can still act or is not an enemy. A
                    // defeated enemy is not moved back, though the yaw restore and the delete
                    // still run.
                    if (mm4.user_act_kanou(ts) || at.chara.type != BattleChara.TYPE.TYPE_ENEMY)
                    {
                        // Proc 7 moves 115 to 117 start a 20-frame move that falls from 10 units
                        // above st back to st. Other proc 7 moves either hide the attacker (when
                        // 131072u is set, and that bit is cleared) or snap it to st.
                        if (anm.proc == 7)
                        {
                            switch (ts.atk.sub_act2)
                            {
                                case 115:
                                case 116:
                                case 117:
                                    {
                                        UnityEngine.Vector3 pos = ts.st;
                                        mm4.bset(ref at.para.flag, 8448u);

                                        at.para.move_frame = 0;
                                        at.para.move_frame_end = 20;
                                        at.pos = pos;
                                        pos.y += 10;
                                        at.pos2 = pos;
                                        at.chara.SetPos(pos);
                                    }
                                    break;
                                default:
                                    if (mm4.btst(at.para.flag, 131072u))
                                    {
                                        mm4.bclr(ref at.para.flag, 131072u);
                                        mm4.bt_chara_visible(at.para, false);
                                    }
                                    else
                                    {
                                        at.chara.SetPos(ts.st);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            at.chara.SetPos(ts.st);
                        }

                        // F_H20_JYONY_TALK reattaches a riding attacker to its vehicle after the
                        // move.
                        if (ts.atk.sub_act2 == mm4.F_H20_JYONY_TALK && gy != null)
                        {
                            gy.chara.BikeAttach(BattlePc.GetPcFileID(at.no), at.chara);
                        }

                        if (at.chara.type == BattleChara.TYPE.TYPE_ENEMY)
                        {
                            at.chara.SetIdleAnim(AnimMode.ANIM_MODE_LOOP);
                        }
                    }
                    // Runs whether or not the return move ran above.
                    if (ts.atk.sub_act2 == mm4.F_H20_JYONY_RENTAL28)
                    {
                        at.chara.GetModel().SetRot(0, ts.rot_tmp.y, 0);
                    }

                    // Ending here skips the frame increment, as in the other exits.
                    mm4.TS_DEL_DELAYOPT(ts);
                    return;
				}
			}
		}
		ts.frame++;
	}


	/// <summary>
	/// Grab-and-hold for sub_act2 426, 515, 587 and 657. While the user holds the attack, the
	/// target is kept at the trigger point. A follow-up shot is started once the user's animation
	/// passes a move-specific frame, and on release the target is put back, walked back or hidden.
	/// It returns true only when it ended the task.
	/// </summary>
	private static bool Kuruma_Homing(BT_EFF ts)
	{
		SB_PARA pr = mm4.bt_find_para(ts.user_id);
		BattleChara pc = mm4.bt_BattleChara(pr);
		SB_PARA tr = mm4.bt_find_para(ts.atk.trg);
		BattleChara tc = mm4.bt_BattleChara(tr);
		// The target's position is remembered on the first step so it can be put back later.
		if (ts.frame == 0)
		{
			ts.proc = 0;
			mm4.WeaponPos(ts);
			ts.tgt_pos_tmp = tc.GetModel().GetPos();
		}
		// Ending at the user's last animation frame returns true so that the caller skips its own
		// step.
		if (pc.GetModel().IsLastFrameAnim())
		{
			mm4.TS_DEL_DELAYOPT(ts);
			return true;
		}

		// The trigger point is the translation column of the user's attack matrix.
		UnityEngine.Vector3 pos = (UnityEngine.Vector3)pc.Attack1Mtx.GetColumn(3);
        if (pc.IsAttackHold())
		{
			tc.SetPos(pos);
		}
		else if (ts.proc == 1)
		{
			// Release handling runs once, when the hold ends after a shot has been started (proc
			// 1), and moves on to proc 2.
			ts.proc = 2;
			switch (ts.atk.sub_act2)
			{
				// Moves 426 and 515 snap the target straight back to where it started.
				case 426:
				case 515:
					tc.SetPos(ts.tgt_pos_tmp); //元の位置に戻す
					break;
                case 587:
                case 657:
                    // For 587 and 657, a target with the 268435456u state bit is hidden; otherwise
                    // it plays animation 104 and walks from its current spot back to the saved
                    // position.
                    if (mm4.btst(tr.jyotai, 268435456u))
                    {
                        mm4.bt_chara_visible(tr, false);
                    }
                    else
                    {
                        BT_ACT act = mm4.bt_work.act[tr.id - 1];
                        pos = tc.GetModel().GetPos();
                        tc.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
                        mm4.bset(ref act.para.flag, 1057024u);
                        act.para.move_frame = 0;
                        act.para.move_frame_end = (byte)tc.GetModel().GetEndFrame();
                        act.pos2 = pos;
                        act.pos = ts.tgt_pos_tmp;
                    }
                    break;
                default:
                    break;
            }
		}

		// Each move starts its follow-up shot at its own animation frame: 426 at 80, 515 at 32,
		// 587 at 21 and 657 at 16, at the trigger point.
		if (ts.proc == 0)
		{
			switch (ts.atk.sub_act2)
			{
                case 426:
					if (pc.GetModel().GetFrame() >= 80)
					{
						BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, pos, pos, ts.shot,false);
                        mm4.bset(ref ef.flag, 671088640u);
                        ef.ts_ctrl = 0;
						ts.proc = 1;
					}
					break;
                case 515:
                    if (pc.GetModel().GetFrame() >= 32)
                    {
                        BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, pos, pos, ts.shot, false);
                        mm4.bset(ref ef.flag, 671088640u);
                        ef.ts_ctrl = 0;
                        ts.proc = 1;
                    }
                    break;
                case 587:
					if (pc.GetModel().GetFrame() >= 21)
					{
						BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, pos, pos, ts.shot,false);
                        mm4.bset(ref ef.flag, 671088640u);
                        ef.ts_ctrl = 0;
						ts.proc = 1;
					}
					break;
                case 657:
                    if (pc.GetModel().GetFrame() >= 16)
                    {
                        BT_EFF ef = mm4.bt_eff_start(ts.atk, 0, pos, pos, ts.shot, false);
                        mm4.bset(ref ef.flag, 671088640u);
                        ef.ts_ctrl = 0;
                        ts.proc = 1;
                    }
                    break;
            }
		}
		return false;
	}

	/// <summary>
	/// Catch-and-carry for sub_act2 659. It fires a shot at frame 11 of the user's animation. At
	/// frame 16, a catchable target (268435456u state bit) is spun and carried toward ed until
	/// frame 48 and then hidden, and any other target is only shaken. It returns true only when the
	/// user's animation ends.
	/// </summary>
	private static bool searchKuruma_Homing(BT_EFF ts)
	{
		SB_PARA pr = mm4.bt_find_para(ts.user_id);
		BattleChara pc = mm4.bt_BattleChara(pr);
		SB_PARA tr = mm4.bt_find_para(ts.atk.trg);
		BattleChara tc = mm4.bt_BattleChara(tr);
		if (ts.frame == 0)
		{
			ts.proc = 0;
			mm4.WeaponPos(ts);
			ts.tgt_pos_tmp = tc.GetModel().GetPos();
		}
		if (pc.GetModel().IsLastFrameAnim())
		{
			mm4.TS_DEL_DELAYOPT(ts);
			return true;
		}

		int ef = pc.GetModel().GetFrame();
		// While the attack is held, ed follows the trigger point, so the carried target heads for
		// the weapon.
		if (pc.IsAttackHold())
		{
			UnityEngine.Vector3 pos = (UnityEngine.Vector3)pc.Attack1Mtx.GetColumn(3);
			ts.ed = pos;
		}
		// The shot only fires for F_GIBU_SPOT_MOVED_TO_SEA; for other values proc stays 0.
		if (ts.proc == 0)
		{
			if (ts.atk.sub_act2 == mm4.F_GIBU_SPOT_MOVED_TO_SEA && ef >= 11)
			{
				BT_EFF go = mm4.bt_eff_start(ts.atk, 0, ts.ed, ts.ed, ts.shot,false);
                mm4.bset(ref go.flag, 671088640u);
                go.ts_ctrl = 0;
				ts.proc = 1;
			}
		}
		else if (ts.proc == 1)
		{
			if (ef >= 16)
			{
				// A target without the catch bit is shaken with strength 18 and parked in phase
				// 99, which does nothing more.
				if (!mm4.btst(tr.jyotai, 268435456u))//捕まえれるか
				{
					ts.proc = 99;
					mm4.bt_chara_vib(tr, 18);
				}
				else
				{
					ts.proc++;
                    ts.st = ts.pos = tc.GetModel().GetPos();
					
					// A random angle sets both the target's spin per step (mv3) and a horizontal
					// drift (mv2), so each catch tumbles differently.
					float a = mm4.randf() * 3.14f * 16f;
					ts.mv.y = ts.mv.x = ts.mv.z = 0;
					ts.rot_tmp = tc.Rot;
					ts.mv3.x = math.CosRad(a) * mm4.NEAR_CLIP_DEFAULT;
					ts.mv3.y = math.SinRad(a) * 0.5f;
					ts.mv3.z = 0;
					ts.mv2.x = math.CosRad(a) * mm4.NEAR_CLIP_DEFAULT;
					ts.mv2.y = 0;
					ts.mv2.z = math.SinRad(a) * mm4.NEAR_CLIP_DEFAULT;
				}
			}
		}
		else if (ts.proc == 2)
		{
			// The blend rate is 0 at frame 17 and 1 at frame 48; for example, frame 32 gives
			// 15/31, about 0.48.
			int kairi = ef - 17;
			float rate = kairi / 31f;
			UnityEngine.Vector3 work = ts.ed - ts.pos;
			// Each step pulls mv toward ed by NEAR_CLIP_DEFAULT, adds the drift, and caps the
			// speed at 1.
			ts.mv += (mm4.Normalize(work) * mm4.NEAR_CLIP_DEFAULT);
			ts.mv += ts.mv2;
			float move_force = mm4.EZ_CLAMP(ts.mv.magnitude, 0f, 1f);
			ts.mv = mm4.Normalize(ts.mv) * move_force;
			ts.pos += ts.mv;
			tc.Rot += ts.mv3;
			tc.SetRot(tc.Rot.x, tc.Rot.y, tc.Rot.z);
            // The shown position blends the drifting pos into ed as the rate grows, so the target
            // lands on ed at frame 48.
            UnityEngine.Vector3 setpos = ts.ed * rate + ts.pos * (1 - rate);
			tc.SetPos(setpos);
			// At frame 48 the target's rotation is restored and it is hidden.
			if (ef >= 48)
			{
				ts.proc++;
				tc.SetRot(ts.rot_tmp.x, ts.rot_tmp.y, ts.rot_tmp.z);
				mm4.bt_chara_visible(tr, false);
			}
		}
		return false;
	}

	/// <summary>
	/// Summon-style hit for sub_act2 310 and 655. Phase 0 spawns the hit effect; phase 1 waits
	/// until frame 30 and then resets frame to 0 with efh cleared. It returns true while the caller
	/// should skip the default step, and false from phase 2 onward.
	/// </summary>
	private static bool Kuruma_Yoba(BT_EFF ts)
	{
		bool ret = false;
		switch (ts.proc)
		{
			// Returns true on the spawn step, so the default step does not run yet.
			case 0:
				mm4.WeaponPos(ts);
				UnityEngine.Vector3 d;
				mm4.hit_eff_pos(out d, ts);
				ts.proc = 1;
				BattleScene.CreateEffect(mm4.EFH(ts.shot.efh), d, AnimMode.ANIM_MODE_ONETIME, null, null);
				ret = true;
				break;
			case 1:
				ret = true;
				// On frame 30 it returns false, so the caller runs its default step with frame
				// reset to 0 and no hit effect.
				if (ts.frame == 30)
				{
					ret = false;
					ts.frame = 0;
					ts.shot.efh = 0;
					ts.proc = 2;
				}
				break;
		}
		return ret;
	}

	/// <summary>
	/// Ground-travel shot for sub_act2 466. Setup turns the model along the horizontal direction to
	/// ed and splits the distance into 100 steps. Each call advances hansya by one step until
	/// shot_update reports the end, then releases reference-only and returns true.
	/// </summary>
	private static bool Kuruma_Tsuka(BT_EFF ts)
	{
		UnityEngine.Debug.LogWarning("タスク #2161 修正待ち");
		if (ts.frame == 0)
        {
            ts.proc = 0;
            mm4.WeaponPos(ts);
            mm4.bset(ref ts.flag, 16777218u);
            efg_efm(ts);
			// With time_arg 100, a horizontal distance of 50 gives 0.5 units per step.
			ts.shot.time_arg = 100;
			ts.mv = ts.ed - ts.st;
			ts.mv.y = 0;
			float rotY = math.Atan2Rad(ts.mv.x, ts.mv.z);
			ts.mv /= ts.shot.time_arg;
			ts.p_efg.SetRot(0, rotY, 0);
			ts.p_efg.LinkGraAdd(0, null, null, 0);
			// The shot's hit bone is the model's "efg283_02" child object.
			ts.p_efg.Hit1BoneIdx = ts.p_efg.GetModel().FindObject("efg283_02");
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
            mm4.bset(ref ts.flag, 524288u);
		}
		// It moves by mv here, not mv2; both hold the same step.
		ts.hansya += ts.mv;
		if (mm4.shot_update(ts))
		{
            mm4.bset(ref ts.flag, 1073741824u);
            mm4.TS_DEL_DELAYOPT(ts);
            return true;
		}
		ts.proc++;
		return false;
	}

    /// <summary>
    /// Stretched-beam shot for sub_act2 519 and 648. Setup scales the model's length to the
    /// distance and splits the travel into time_arg steps; the F_AMIDARAMA_ORPHANAGE2_STAY move
    /// also links four child models that are shown on frame 1 and burst into hit effects at the
    /// end.
    /// </summary>
    private static bool Kuruma_Nijiiro(BT_EFF ts)
    {
        UnityEngine.Debug.LogWarning("bt_eff_NIJIIRO() 未作成 ※使用する敵が居ない");
        if (ts.frame == 0)
        {
            ts.proc = 0;
            mm4.WeaponPos(ts);
            mm4.bset(ref ts.flag, 16777218u);
            efg_efm(ts);
            float scale;
            switch (ts.atk.sub_act2)
            {
                case 519:
                    // The yaw is computed from mv before mv is replaced below.
                    float rotY = math.Atan2Rad(ts.mv.x, ts.mv.z) - 1.57f;
                    ts.shot.time_arg = 30;
                    ts.p_efg.SetRot(0, rotY, 0);
                    ts.mv = ts.ed - ts.st;
                    ts.mv.y = 0;
                    // Move 519 uses the horizontal distance; 25 units give an x-scale of 2 and a
                    // time of 30 steps.
                    scale = ts.mv.magnitude / 12.5f;
                    ts.p_efg.SetScale(scale, 1.0f, 1.0f);
                    break;
                case 648:
                    ts.mv = ts.ed - ts.st;
                    // Move 648 uses the full distance; 30 units give an x-scale of 3, and 60 steps
                    // give 0.5 units per step.
                    scale = ts.mv.magnitude / 10.0f;
                    ts.p_efg.SetScale(scale, 1.0f, 1.0f);
                    ts.shot.time_arg = 60;
                    ts.mv = ts.ed - ts.st;
                    mm4.shot_axis_move(ts, 0, 0f);
                    break;
            }
            // The step is the full vector divided by the time chosen above.
            ts.mv /= ts.shot.time_arg;
            if (ts.atk.sub_act2 == mm4.F_AMIDARAMA_ORPHANAGE2_STAY)
            {
                int i;
                for (i = 0; i < 4; i++)
                {
                    ts.p_efg.LinkGraAdd(i, ts.p_efg.LinkGraChara(i + 1).GetModel().m_obj, "battle/efg388", 1);
                }
            }

            ts.mv2 = ts.mv;
            ts.hansya = ts.pos;
            mm4.bset(ref ts.flag, 524288u);
        }
        else if (ts.proc == 0)
        {
            if (ts.atk.sub_act2 == mm4.F_AMIDARAMA_ORPHANAGE2_STAY)
            {
                // The linked children are shown on frame 1, one step after they were attached.
                if (ts.frame == 1)
                {
                    int i;
                    for (i = 0; i < 4; i++)
                    {
                        ts.p_efg.LinkGraVisible(i, true);
                    }
                }
            }

            ts.hansya += ts.mv;
            if (mm4.shot_update(ts))
            {
                // At the end, each child that still has a transform spawns a hit effect at its
                // position, and every child is hidden.
                if (ts.atk.sub_act2 == mm4.F_AMIDARAMA_ORPHANAGE2_STAY)
                {
                    int i;
                    for (i = 0; i < 4; i++)
                    {
                        UnityEngine.Transform u_eff = ts.p_efg.LinkGraTra(i);
                        if (u_eff)
                        {
                            UnityEngine.Vector3 tempPos = u_eff.position;
                            BattleScene.CreateEffect(mm4.EFH(16), tempPos, AnimMode.ANIM_MODE_ONETIME, null, null);
                        }
                        ts.p_efg.LinkGraVisible(i, false);
                    }
                }

                mm4.bset(ref ts.flag, 1073741824u);
                mm4.TS_DEL_DELAYOPT(ts);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deferred barrage for sub_act2 222, 225, 227, 228, 447, 448 and 492. Setup creates only the
    /// muzzle model. At a move-specific frame, or when the muzzle animation ends, it spawns the
    /// real attack shots and watches one of them. The task ends one call after that watched shot
    /// finishes (its 8192u bit is set by bt_eff_done).
    /// </summary>
    private static bool Camera_Command(BT_EFF ts)
	{
		SB_PARA pr = mm4.bt_find_para(ts.user_id);
		SB_PARA tr = mm4.bt_find_para(ts.atk.trg);
		BattleChara tc = mm4.bt_BattleChara(tr);
		if (ts.frame == 0)
		{
			ts.proc = 0;
            mm4.WeaponPos(ts);
			mm4.bset(ref ts.flag, 16777218u);
			// efg is zeroed around efg_efm so that only the muzzle model is created; efm is
			// cleared afterwards so it is not created again.
			int shotEfg = ts.shot.efg;
			ts.shot.efg = 0;
			efg_efm(ts);
			ts.shot.efg = shotEfg;
			ts.shot.efm = 0;
			// The muzzle model gets a link slot only while its feedback val is still clear.
			if (ts.p_efm != null)
			{
				if (!ts.p_efm_feedback.val)
				{
					ts.p_efm.LinkGraAdd(0, null, null, 0);
				}
			}
		}
		else if (ts.proc == 0)
		{
			switch (ts.atk.sub_act2)
			{
				// At frame 90 the shot starts 8 units from the target along the attack direction,
				// 16 above it, and nine more scattered shots follow.
				case 228:
					if (ts.frame == 90)
					{
						SB_ATK atk = ts.atk;
						UnityEngine.Vector3 tpos = tc.GetModel().GetPos();
						UnityEngine.Vector3 work = ts.ed - ts.st;
						float tRot = math.Atan2Rad(work.x, work.z);
						mm4.rot_pos(out ts.st, tpos, tRot, 8f);
						ts.st.y = tpos.y + 16f;
						UnityEngine.Vector3 base_pos = ts.st;
                        // The user's 512u flag2 bit is held while shots are spawned, which stops
                        // efg_efm from running recoil for them.
                        mm4.bset(ref pr.flag2, 512u);
						mm4.watch_effect_set(ts, mm4.atk_start_one(pr, ts.atk, ts.shot,
																   0, ts.st, mm4.NULL_Vector3, true));
						mm4.bset(ref ts.watch.flag, 1048576u);
                        mm4.bset(ref ts.watch.flag2, 1u);
						atk.hani = EMC_HANI.RNG_HEN_NA;
						// Each extra shot starts within a radius of cone × 0.5 around base_pos and
						// ends within cone of ed, with cone below 12; each gets index i × 2.
						for (int i = 0; i < 9; ++i)
						{
							tRot = mm4.randf(12.56f);
							float cone = mm4.randf(12f);
							ts.st = new UnityEngine.Vector3(
								base_pos.x + math.CosRad(tRot) * cone * 0.5f,
								base_pos.y,
								base_pos.z + math.SinRad(tRot) * cone * 0.5f);
							UnityEngine.Vector3  end = new UnityEngine.Vector3(
								ts.ed.x + math.CosRad(tRot) * cone,	 
                                ts.ed.y,
								ts.ed.z + math.SinRad(tRot) * cone);
							BT_EFF p = mm4.bt_eff_start(atk, i * 2,
								ts.st, end,ts.shot,true);
                            mm4.bset(ref p.flag, 672399360u);
                            mm4.bset(ref p.flag2, 1u);
						} 
						mm4.bclr(ref pr.flag2, 512u);
						ts.attack01_cnt = 0;
						ts.proc = 1;
					}
                    break;
                // Move 227 starts at frame 60, 16 units out and 16 up; 225 uses 8 out and 8 up;
                // 492 fires from st at frame 30.
                case 227:
					{
                        if (ts.frame == 60)
						{
							UnityEngine.Vector3 tpos = tc.GetModel().GetPos();
							UnityEngine.Vector3 work = ts.ed - ts.st;
							float tRot = math.Atan2Rad(work.x, work.z);
							mm4.rot_pos(out ts.st, tpos, tRot, 16f);
							ts.st.y = tpos.y + 16f;
                            mm4.bset(ref pr.flag2, 512u);
							mm4.watch_effect_set(ts, mm4.atk_start_one(pr, ts.atk, ts.shot,
																	   0, ts.st, mm4.NULL_Vector3, true));
							mm4.bset(ref ts.watch.flag, 1048576u);
							mm4.bclr(ref pr.flag2, 512u);
							ts.attack01_cnt = 0;
							ts.proc = 1;
						}
					}
					break;
                case 225:
					{
                        if (ts.frame == 60)
						{
							UnityEngine.Vector3 tpos = tc.GetModel().GetPos();
							UnityEngine.Vector3 work = ts.ed - ts.st;
							float tRot = math.Atan2Rad(work.x, work.z);
							mm4.rot_pos(out ts.st, tpos, tRot, 8f);
							ts.st.y = tpos.y + 8f;
                            mm4.bset(ref pr.flag2, 512u);
							mm4.watch_effect_set(ts, mm4.atk_start_one(pr, ts.atk, ts.shot,
																	   0, ts.st, mm4.NULL_Vector3, true));
							mm4.bset(ref ts.watch.flag, 1048576u);
							mm4.bclr(ref pr.flag2, 512u);
							ts.attack01_cnt = 0;
							ts.proc = 1;
						}
					}
					break;
				case 492:
					{
						if (ts.frame == 30)
						{
                            mm4.bset(ref pr.flag2, 512u);
                            mm4.watch_effect_set(ts, mm4.atk_start_one(pr, ts.atk, ts.shot, 0, ts.st, mm4.NULL_Vector3, true));
                            mm4.bset(ref ts.watch.flag, 1048576u);
                            mm4.bclr(ref pr.flag2, 512u);
                            ts.attack01_cnt = 0;
							ts.proc = 1;
						}
					}
					break;
                case 222:
                case 447:
                case 448:
					{
                        // When the muzzle animation ends without raising a trigger, the trigger is
                        // set by hand so that the barrage still fires.
                        if (ts.p_efm != null && !ts.p_efm.Attack1Trig)
                        {
                           GameObject2 efm_gra = ts.p_efm.GetModel();
                            if (efm_gra != null && efm_gra.IsEndAnim())
                            {
                                ts.p_efm.Attack1Trig = true;
                            }
                        }
                        // One shot per remaining attack starts from the muzzle's trigger point;
                        // each is watched in turn, so the last one started is the one waited on.
                        if (ts.p_efm != null && !ts.p_efm_feedback.val)
                        {
                            if (ts.p_efm.Attack1Trig)
                            {
                                UnityEngine.Vector3 pos = (UnityEngine.Vector3)ts.p_efm.Attack1Mtx.GetColumn(3);
                                mm4.bset(ref pr.flag2, 512u);
                                for (int i = 0; i < ts.attack01_cnt; ++i)
                                {
                                    BT_EFF p = mm4.atk_start_one(pr, ts.atk, ts.shot, i,
                                                                 pos, mm4.NULL_Vector3, true);

                                    mm4.bset(ref p.flag2, 1u);
                                    mm4.watch_effect_set(ts, p);
                                }
                                mm4.bclr(ref pr.flag2, 512u);
                                ts.attack01_cnt = 0;
                                ts.proc = 1;
                            }
                        }
                    }
					break;
			}
		}
		// Ending takes two calls: the first clears watch once its target reports 8192u, and the
		// next sees null and ends the task.
		if (ts.proc == 1)
		{
			bool result = false;
			if (ts.watch != null)
			{
				if (mm4.btst(ts.watch.flag, 8192u))
				{
					ts.watch = null;
				}
			}
			else
			{
				result = true;
			}
			if (result)
            {
                mm4.TS_DEL_DELAYOPT(ts);
                return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Charge-and-return for sub_act2 589. The user slides from its position to ed on the ground
	/// during animation frames 15 to 33 and back during 48 to 59. A camera shake plays at frame 58
	/// and when the hit lands, and the task ends at the animation's last frame.
	/// </summary>
	private static bool Shock_Command(BT_EFF ts)
	{
        SB_PARA parent = mm4.bt_find_para(ts.user_id);
        BattleChara chara = mm4.bt_BattleChara(parent);
		if (ts.frame == 0)
		{
			// A fixed time of 31 steps is used for the hit window.
			ts.shot.time_arg = 31;
			ts.st = chara.GetModel().GetPos();
			// The charge stays on the ground, at y 0.
			ts.ed.y = 0f;
		}
		if (chara.GetModel().IsLastFrameAnim())
		{
			mm4.TS_DEL_DELAYOPT(ts);
			return true;
		}

		int f = chara.GetModel().GetFrame();
		// For example, frame 24 gives n = 0.5, halfway out.
		if (f >= 15 && f <= 33)
		{
			float n = (f - 15) / 18f;
			mm4.smooth_vector(out ts.pos, ts.st, ts.ed, n);
			chara.SetPos(ts.pos);
		}
		// For example, frame 53 gives n of about 0.45 on the way back.
		if (f >= 48 && f <= 59)
		{
			float n2 = (f - 48) / 11f;
			mm4.smooth_vector(out ts.pos, ts.ed, ts.st, n2);
			chara.SetPos(ts.pos);
			if (f == 58)
			{
                mm4.bt_cam_shock(1, 5);
			}
		}
		// Hit checks stop once 8192u is set, so the hit shake plays once.
		if (!mm4.btst(ts.flag, 8192u) && mm4.shot_update(ts))
		{
			mm4.bt_cam_shock(3, 5);
		}
		return false;
	}

	/// <summary>
	/// Weapon-swing move for sub_act2 533. Frame 0 starts a 20-frame jump onto the target's head.
	/// From frame 16 it plays animation 104, mounts the weapons and repeats while more attacks are
	/// outstanding. When the default step or the final swing ends, it starts a move back to
	/// keep_pos and returns true.
	/// </summary>
	private static bool Willwax(BT_EFF ts)
	{
        SB_PARA parent = mm4.bt_find_para(ts.user_id);
        BattleChara chara = mm4.bt_BattleChara(parent);
		bool work = false;
		// A finished default step counts as the end of the move.
		if (mm4.bt_eff_default(ts))
		{
			work = true;
		}
        else if (ts.frame >= 16)
        {
            bool first_attach = false;
            // Frame 16 starts the first swing, and a new swing starts each time the animation ends
            // while act_smp is above 1.
            if (ts.frame == 16)
            {
                first_attach = true;
                chara.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
            }

            if (first_attach || (parent.act_smp > 1 && chara.GetModel().IsLastFrameAnim()))
            {
                chara.GetModel().SetFrame(0f);
                for (int i = 0; i < 4; ++i)
                {
                    if (ts.attack.model_id[i] != 0)
                    {
                        ((BattlePc)chara).WeaponMountSet(i, ts.attack.model_id[i]);

                        //腕の武器にも当たり判定つけとく
                        BattleChara link_c = chara.LinkGraChara(i);
                        link_c.Attack1Shift = mm4.HitShiftVal(ts);
                    }
                }
            }
            else if (parent.act_smp == 1)
            {
                // With one attack left, the move ends when the animation reaches frame 8 or 18.
                switch (chara.GetModel().GetFrame())
                {
                    case 8:
                    case 18:
                        mm4.TS_DEL_DELAYOPT(ts);
                        work = true;
                        break;
                }
            }
        }
        // The opening jump ends on top of the target's hit height, 20 frames after the start.
        if (ts.frame == 0)
		{
            BT_ACT my_act = mm4.bt_work.act[parent.id - 1];
			BT_ACT ed_act = mm4.bt_work.act[ts.atk.trg-1];
			UnityEngine.Vector3 ed_pos = ed_act.chara.GetModel().GetPos();
            UnityEngine.Vector3 my_pos = my_act.chara.GetModel().GetPos();
            my_act.chara.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
			mm4.bset(ref my_act.para.flag, 1057024u);
			my_act.para.move_frame = 0;
			my_act.para.move_frame_end = 20;
			my_act.pos2 = my_pos;
			ed_pos.y += ed_act.chara.Hit1Size.y;
			my_act.pos = ed_pos;
		}
		// The move back lasts as long as the current animation.
		if (work)
		{
			BT_ACT my_act = mm4.bt_work.act[parent.id-1];
			UnityEngine.Vector3 my_pos = my_act.chara.GetModel().GetPos();
			my_act.chara.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
            mm4.bset(ref my_act.para.flag, 1057024u);
			my_act.para.move_frame = 0;
			my_act.para.move_frame_end = (byte)my_act.chara.GetModel().GetEndFrame();
			my_act.pos2 = my_pos;
			my_act.pos = my_act.keep_pos;
			return true;
		}
		return false;
	}

    /// <summary>
    /// Always returns true, so the caller returns without a default step.
    /// </summary>
    private static bool Kuruma_Miss(BT_EFF ts)
    {
        UnityEngine.Debug.LogWarning("mms 未使用");
        return true;
    }

    /// <summary>
    /// Common step for effects with ts_ctrl 13. It sets vehicle hit timing and runs the usual start
    /// waits; on frame 0 it counts the attacks, positions the hit and may spawn scatter shots. It
    /// then hands the step to a sub_act2-specific routine or to mm4.bt_eff_default, and advances
    /// frame only when nothing returned early.
    /// </summary>
    private void Bt_common_hit_loop()
	{
		BT_EFF ts = this;
		SB_PARA para = mm4.bt_find_para(ts.user_id);
        // Vehicle users get their kuruma_wait set on every step: the first step chooses by attack
        // count, and later steps by range and move.
        if (mm4.isKuruma(para))
        {
            //当たるタイミングを指定
            if (ts.frame == 0)
            {
                // A multi-hit attack waits 10 steps before its first hit; a single hit waits 1.
                if (ts.atk.cnt > 1)
                {
                    ts.kuruma_wait = 10;
                }
                else
                {
                    ts.kuruma_wait = 1;
                }
            }
            else
            {
                // Later hits use 2 for RNG_ENEMY_12 and 5 otherwise, and the listed moves override
                // that, down to 0 for 445 and 449.
                switch (ts.atk.hani)
                {
                    case EMC_HANI.RNG_ENEMY_12:
                        ts.kuruma_wait = 2;
                        break;
                    default:
                        ts.kuruma_wait = 5;
                        break;
                }
                switch (ts.atk.sub_act2)
                {
                    case 135:
                        ts.kuruma_wait = 2;
                        break;

                    case 209:
                        ts.kuruma_wait = 2;
                        break;

                    case 444:
                        ts.kuruma_wait = 1;
                        break;

                    case 212:
                        ts.kuruma_wait = 1;
                        break;

                    case 445:
                        ts.kuruma_wait = 0;
                        break;

                    case 449:
                        ts.kuruma_wait = 0;
                        break;
                }
            }
        }

        // F_D16_MAPIN plays two enlarged hit effects at the user when its animation reaches frame
        // 10 and the 67108864u bit is set.
        if (ts.atk.sub_act2 == mm4.F_D16_MAPIN &&
            mm4.btst(ts.flag, 67108864u) &&
            mm4.bt_work.act[para.id - 1].chara.GetModel().GetFrame() == 10)
        {
            UnityEngine.Vector3 pos = mm4.bt_work.act[para.id - 1].chara.GetModel().GetPos();
            BattleEffect efg = BattleScene.CreateEffect(mm4.EFH(69), pos, AnimMode.ANIM_MODE_ONETIME, null, null);
            efg.SetScale(5, 5, 5);
            efg = BattleScene.CreateEffect(mm4.EFH(96), pos, AnimMode.ANIM_MODE_ONETIME, null, null);
            efg.SetScale(5, 5, 5);
        }

        // Setup is retried on later calls while frame stays 0 and a wait returns early.
        if (ts.frame == 0)
		{
			if (mm4.SHOT_START_WAIT(ts))
			{
				return;
			}

            mm4.shot_start(ts);
			if (!mm4.user_act_kanou(ts))    //味方が生きてるかどうか
			{
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
			if (mm4.btst(ts.flag, 32768u) && ts.mot_wait > 10)
			{
				mm4.TS_DEL_DELAYOPT(ts);
				return;
			}
			// These moves get 134217728u before the camera wait.
			switch (ts.atk.sub_act2)
			{
                case 222:
                case 225:
                case 227:
                case 228:
                case 447:
                case 448:
                case 485:
                case 492:
                case 533:
                case 589:
                case 846:
                    mm4.bset(ref ts.flag, 134217728u);
					break;
			}
            if (!mm4.shot_start_cam_wait(ts))
            {
                return;
            }

            mm4.bclr(ref ts.flag, 512u);
            // The attack count comes from the range, with fixed counts for 257 (3), 132 (2) and
            // 1074 (2).
            ts.attack01_cnt = mm4.bt_hani_atk01_cnt(ts.atk.hani);
            switch (ts.atk.sub_act2)
            {
                case 257:
                    ts.attack01_cnt = 3;
                    break;
                case 132:
                    ts.attack01_cnt = 2;
                    break;
                case 1074:
                    ts.attack01_cnt = 2;
                    break;
                default:
                    break;
            }

            // Multi-attacks set the 4u bit on the user's flag2.
            if (ts.attack01_cnt > 1)
            {
                mm4.bset(ref para.flag2, 4u);
            }

            // Same once-only subtraction as in bt_eff_done, guarded by the same bit.
            if (!mm4.btst(ts.flag2, 4u))
            {
                mm4.bset(ref ts.flag2, 4u);
                mm4.bt_work.eff_smp -= ts._ef_smp;
                ts._ef_smp = 0;
            }


			// Shot-type attacks start at the user's Hit1Pos3; others start at the target's.
			if (mm4.isShotType(ts))
			{
				BattleChara tk = mm4.bt_work.act[ts.atk.id - 1].chara;
                ts.pos = tk.Hit1Pos3;
			}
			else
			{
				BattleChara tk = mm4.bt_work.act[ts.atk.trg - 1].chara;
                ts.pos = tk.Hit1Pos3;
			}
			// The step vector is the st-to-ed vector scaled by NEAR_CLIP_DEFAULT.
			ts.mv = ts.ed - ts.st;
			ts.mv *= mm4.NEAR_CLIP_DEFAULT;
			ts.mv2 = ts.mv;
			ts.hansya = ts.pos;
			// For 209 and 135, a copy of the attack with range RNG_HEN_NA drives nine extra shots,
			// so ts.atk keeps its own range.
			if (ts.atk.sub_act2 == 209 ||
				ts.atk.sub_act2 == 135)
			{
				SB_ATK bkAtk = new SB_ATK();
				bkAtk.set(ts.atk);
				mm4.WeaponPos(ts);
				bkAtk.hani = EMC_HANI.RNG_HEN_NA;
				for (int d = 0; d < 9; ++d)
				{
					float rot = mm4.randf(12.56f);
					// Each end point is a random point within 8 units of ed at ed's height; shots
					// get index d × 2.
					float cone = mm4.randf(8f);
					UnityEngine.Vector3 end = new UnityEngine.Vector3(
						ts.ed.x + math.CosRad(rot) * cone,	 
                        ts.ed.y,
						ts.ed.z + math.SinRad(rot) * cone);
                    BT_EFF p = mm4.bt_eff_start(bkAtk, d * 2,
						ts.st, end,ts.shot,true);
                    mm4.bset(ref p.flag, 672399360u);
				}
			}
			else if (ts.atk.sub_act2 == 212)
			{
				SB_ATK bkAtk = new SB_ATK();
				bkAtk.set(ts.atk);
				mm4.WeaponPos(ts);
				bkAtk.hani = EMC_HANI.RNG_HEN_NA;
				// Move 212 fires seven shots landing 2 to 4 units from ed. Their efh is set to 115
				// only while they are started, and the original value is restored afterwards.
				int shotEfg = ts.shot.efh;
				ts.shot.efh = 115;
				for (int d = 0; d < 7; ++d)
				{
					float rot = mm4.randf(12.56f);
					float cone = 2f + mm4.randf(2f);
					UnityEngine.Vector3 end = new UnityEngine.Vector3(
						ts.ed.x + math.CosRad(rot) * cone,	 
                        ts.ed.y,
						ts.ed.z + math.SinRad(rot) * cone);
                    BT_EFF p = mm4.bt_eff_start(bkAtk, 2 + d * 2,
						ts.st,end,ts.shot,true);
                    mm4.bset(ref p.flag, 672399360u);
				}
				ts.shot.efh = shotEfg;
			}
            else if (ts.atk.sub_act2 == mm4.F_BONFIRE_THROW || ts.atk.sub_act2 == mm4.F_SIMBOL_ENEMY_KYOJ2)
            {
                // The fire-throw moves fire 12 shots of kind 36 around st, each aimed 1 unit out
                // horizontally with a small random height. Each angle advances by about 1.047 plus
                // up to 0.5, and the shots use indices 0, 5, 10 and so on.
                float rot = mm4.randf(62.800003f);
                SB_ATK bkAtk = new SB_ATK();
                bkAtk.set(ts.atk);
                bkAtk.hani = EMC_HANI.RNG_HEN_NA;
                bkAtk.sub_act2 = 36;
                if (ts.atk.sub_act2 == mm4.F_SIMBOL_ENEMY_KYOJ2)
                {
                    ts.st = (UnityEngine.Vector3)mm4.bt_work.act[ts.atk.id - 1].chara.Attack1Mtx.GetColumn(3);
                }
                for (int d = 0; d < 12; ++d)
                {
                    UnityEngine.Vector3 end = new UnityEngine.Vector3();
                    end.x = ts.st.x + math.CosRad(rot);
                    end.z = ts.st.z + math.SinRad(rot);
                    end.y = ts.st.y + math.CosRad(mm4.randf(62.800003f)) * 0.3f;
                    BT_EFF p = mm4.bt_eff_start(bkAtk, d * 5, ts.st, end, ts.shot, true);
                    mm4.bset(ref p.flag, 671350784u);
                    rot += 1.0466667f + mm4.randf(0.5f);
                }
            }
        }
        //--------------------------------------------------
        bool ending = false;

        // Moves with their own routine set ending, so the default step is skipped, and they return
        // at once when the routine ended the task.
        switch (ts.atk.sub_act2)
        {
            case 657:
            case 587:
            case 426:
            case 515:
                ending = true;
                if (Kuruma_Homing(ts))
                {
                    return;
                }
                break;
            case 659:
                ending = true;
                if (searchKuruma_Homing(ts))
                {
                    return;
                }
                break;
            case 655:
            case 310:
                // Here ending is the routine's answer, so the default step runs again once the
                // summon wait is over.
                ending = Kuruma_Yoba(ts);
                break;
            case 466:
                ending = true;
                if (Kuruma_Tsuka(ts))
                {
                    return;
                }
                break;
            case 519:
            case 648:
                ending = true;
                if (Kuruma_Nijiiro(ts))
                {
                    return;
                }
                break;
            case 589:
                ending = true;
                if (Shock_Command(ts))
                {
                    return;
                }
                break;
            case 533:
                ending = true;
                if (Willwax(ts))
                {
                    return;
                }
                break;
            case 222:
            case 225:
            case 227:
            case 228:
            case 447:
            case 448:
            case 492:
                ending = true;
                if (Camera_Command(ts))
                {
                    return;
                }
                break;
            case 759:
                {
                    BattleChara chara = mm4.bt_BattleChara(para);
                    UnityEngine.Vector3 atk_pos = (UnityEngine.Vector3)chara.Attack1Mtx.GetColumn(3);
                    UnityEngine.Vector3 model_pos = chara.GetModel().GetPos();
                    // Move 759 picks its efg by whether the trigger point lies behind the model on
                    // the z axis.
                    if (atk_pos.z - model_pos.z < 0f)
                    {
                        ts.shot.efg = mm4.F_BEAUTY_BEAST_D11_B;
                    }
                    else
                    {
                        ts.shot.efg = 373;
                    }
                }
                break;
            case 257:
                {
                    ending = true;
                    // With 3 attacks left, cnt3 is 0, giving efm 63 and efg 186; with 1 left, it
                    // is 2, giving efm 65 and efg 188.
                    int cnt3 = 3 - ts.attack01_cnt;
                    ts.shot.efm = 63 + cnt3;
                    ts.shot.efg = 186 + cnt3;
                    ts.shot.efg2 = mm4.F_HUNTER_CHILD_ARE_REWARD + cnt3;
                    if (mm4.bt_eff_default(ts)) return;
                }
                break;

            case 132:
                // When only one attack is left, move 132 switches to animation entry 133 as a prog
                // 1 shot with time 14.
                if (ts.attack01_cnt == 1)
                {
                    SBTLANIME anm = mm4.btlanm[133];
                    ts.shot.banm = 133;
                    ts.shot.prog = 1;
                    ts.shot.efg = anm.tm;
                    ts.shot.efm = anm.mz;
                    ts.shot.efh = anm.ht;
                    ts.shot.time_arg = 14;
                }
                break;
            case 846:
                ending = true;
                if (Kuruma_Miss(ts))
                {
                    return;
                }
                break;
            case 485:
                {
                    // Move 485 spins the user an eighth of a turn per frame for its first 8
                    // frames, one full turn in total.
                    if (ts.frame < 8)
                    {
                        BattleChara chara = mm4.bt_BattleChara(para);
                        chara.Rot.y += mm4.ANG_ROT(360f) / 8;
                        chara.SetRot(0, chara.Rot.y, 0);
                    }
                }
                break;
            default:
                break;
		}
        // A true result from the default step returns before frame is advanced.
        if (!ending && mm4.bt_eff_default(ts)) return;

        ts.frame++;
	}
}
