/*
 * Runs the battle camera each frame and provides helpers to pick and query battle camera modes.
 * bt_cam_lookat_update scans bt_work.act and sums character hit positions into several averages.
 * It chooses a focus point from those averages, the current effect work, the camera option type
 * and the menu state, and picks a new camera destination. It then eases cam_actor's target and
 * position with capped velocities and writes them to CurrentCamera. The other methods change actor
 * flags, draw camera types by weighted rate from DATA.btlcam, handle the saved-camera game flag,
 * report special-camera states and rotate points about a pivot.
 */
using System;
using UnityEngine;

public partial class mm4
{
    /// <summary>
    /// Gathers positions of characters that have a model, then builds focus_center (the look-at
    /// point) and cam_actor.move_pos (the position destination). It then steps cam_actor.tgt and
    /// cam_actor.pos toward them through tgt_mv and pos_mv and copies the result into
    /// CurrentCamera. The state it reads and writes lives in the statics cam_sys, cam_actor and
    /// bt_work. Velocities persist between calls and are damped at the end, so it is meant to be
    /// called once per frame. work may be null; most effect-driven branches check it before use.
    /// </summary>
    public static void bt_cam_lookat_update(BT_CAM work) //void
    {
        // cam_keep_flg is cleared on every update, so any keep request holds for at most the frame
        // that set it.
        cam_keep_flg = false;

        // Screen extent packed as (min x, min y, max x, max y), seeded inverted at (1,1,0,0) so
        // the first on-screen character replaces the seed.
        Vector4    out_w = new Vector4(1, 1, 0, 0);
        Vector3 out_v, avg_v, dir_v, s_v = Vector3.zero;

        SB_PARA pc_para = null;
        SB_PARA down_para = null;

        bool force_seeauto = false;

        Vector3 focus_avg = Vector3.zero;
        Vector3 focus_center = Vector3.zero;
        
        Vector3 f_avg = Vector3.zero;
        
        int ln=0;
        Vector3 act_avg = Vector3.zero;
        int sA_n=0;

        Vector3 act_avg2 = Vector3.zero;
        int act_n=0;
        
        Vector3 pcact_avg = Vector3.zero;

        int pc_n=0;

        Vector3  self_avg = Vector3.zero;
        int self_n=0;

        int focus_n=0;


        int mA_cnt = 0;

        // Farthest camera depth seen; it is raised only when a character's ScreenPos.z exceeds the
        // current value.
        float sc_d_range = 100000000f;
        // Cap on the length of pos_mv, the camera position velocity.
        float sc_x_min = 0.3f;
        // Acceleration added to pos_mv each frame while the camera is more than 2 units from
        // move_pos.
        float sc_p_spd = 0.02f;
        // Cap on the length of tgt_mv, the look-at velocity.
        float sc_v_spd = 0.5f;
        // Acceleration added to tgt_mv each frame while the look-at point is more than 1 unit from
        // focus_center.
        float sc_a_spd = 0.04f;
        // Orbit angle offset in radians, about a quarter turn, used when choosing an orbit
        // destination.
        float sc_v_dist= 1.57f;

        // A negative result means there is no lead character; mact then stays null and every
        // branch that needs the lead is skipped.
        int t_group = pc_seizon_first();
        SB_PARA mact;
        if(t_group < 0)
        {
            mact = null;
        }
        else
        {
            mact = bt_work.act[t_group].para;
        }

        SB_PARA tank = null;

        Vector3 tank_pos = Vector3.zero;

        int focus_turn=0;

        bool cam_group_change = false;

        // Both caps scale with the player's camera Speed option. For example, Speed 2 gives
        // sc_x_min 0.6 and sc_p_spd 0.04.
        sc_x_min*= cam_sys.cam_opt.Speed;
        sc_p_spd*= cam_sys.cam_opt.Speed;

        // Fields whose range is 3 multiply all four speeds by 1.5 more. With Speed 1, sc_p_spd
        // becomes 0.02 × 1.5 = 0.03.
        if(DATA.btlfld[bt_bg].range == 3)
        {
            sc_x_min*= 1.5f;
            sc_v_spd*= 1.5f;
            sc_p_spd*= 1.5f;
            sc_a_spd*= 1.5f;
        }

        // Current view direction from position to target. Normalizing is skipped when the
        // horizontal part is zero, which would otherwise produce NaN.
        dir_v = avg_v = cam_actor.tgt - cam_actor.pos;

        avg_v.y = 0;
        if(avg_v.sqrMagnitude != 0)
        {
            avg_v.Normalize();
            dir_v.Normalize();
        }

        //一番最初の人の場所を取っておく
        if(mact != null)
        {
            // When the lead is riding (tank_i set and noriori nonzero), the vehicle's entry in
            // btl_para stands in for the lead. tank_pos becomes that model's position.
            if(mact.tank_i >= 0  &&  mact.noriori != 0)
            {
                tank = btl_para[mact.tank_i];
            }
            SB_PARA t_mact = (tank != null) ? tank : mact;
            if(t_mact != null)
            {
                BattleChara bc = bt_BattleChara(t_mact);
                if(bc != null)
                {
                    tank_pos = bc.GetModel().GetPos();
                }
            }
        }

        //フラグ
        cam_sys.flag = 0;
        // Each entry with a nonzero id and a model contributes to the averages below. Entries with
        // no BattleChara or no model are skipped before any flag changes.
        for(int i = 0 ; i < bt_work.act.Length ; i++)
        {
            if(bt_work.act[i].para.id != 0)
            {
                SB_PARA para = bt_work.act[i].para;
                BattleChara bc = bt_BattleChara(para);
                if(bc == null || bc.GetModel() == null)
                {
                    continue;
                }

                // The static flag limits this warning to one log per session, although ACTOR is
                // forced on every frame.
                if(!Logbt_cam_lookat_update)
                {
                    Logbt_cam_lookat_update = true;
                    Debug.LogWarning("bt_cam_lookat_update() 強制SB_PARA_FLAG_ACTOR ");
                }


                //カメラ被写体
                if(i == 0)
                {
                    // Slot 0 is always marked as the camera target; every other entry with a model
                    // is marked only as an actor.
                    bset(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR | SB_PARA_FLAG_TARGET);
                }
                else
                {
                    bset(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR);
                }


                //みんなの座標を取得したい
                out_v = bc.Hit1Pos3;

                //反対は処理しない
                bool is_enemy = btst(para.flag, SB_PARA_FLAG.PCMONS);
                // TargetGroup 0 means the non-PCMONS side is watched; any other value means the
                // PCMONS side.
                bool act_enemy  = (cam_sys.TargetGroup == 0) ? false : true;

                // Characters on the unwatched side are skipped unless they carry the TARGET flag,
                // so slot 0 is always counted whichever side it is on.
                if(!btst(para.flag, SB_PARA_FLAG_TARGET))
                {
                    if(is_enemy != act_enemy)
                    {
                        continue;
                    }
                }

                // Ids below 10 go into focus_avg and ids from 14 up go into act_avg. Ids 10 to 13
                // fall into neither bucket but still feed the sums below.
                if(para.id < 10)
                {
                    if(focus_n == 0)
                    {
                        focus_avg = out_v;
                    }
                    else
                    {
                        focus_avg += out_v;
                    }
                    focus_n++;
                }
                else if(para.id >= 14)
                {
                    if(act_n == 0)
                    {
                        act_avg = out_v;
                    }
                    else
                    {
                        act_avg += out_v;
                    }
                    act_n++;
                }

                // PCACT entries are averaged separately; the result is used for menu blending and
                // the ZSHIFT_PC cases.
                if(btst(para.flag, SB_PARA_FLAG.PCACT))
                {
                    if(pc_n == 0)
                    {
                        pcact_avg = out_v;
                    }
                    else
                    {
                        pcact_avg += out_v;
                    }
                    pc_n++;
                }

                // ACTOR was set on this same object above, so this block runs for every entry that
                // reached this point.
                if(btst(para.flag, SB_PARA_FLAG_ACTOR))
                {
                    // If several characters are down, the last one in array order wins. s_v keeps
                    // its hit position.
                    if(btst(para.flag, SB_PARA_FLAG.DOWN))
                    {
                        down_para = para;
                        s_v = out_v;
                    }

                    //平均座標
                    if(para.id < 10)
                    {
                        // These sums (ln, sA_n) only record whether each id bucket had actors. The
                        // centering code below tests the counts, not the sums.
                        f_avg += out_v;
                        ln++;
                    }
                    else if(para.id >= 14)
                    {
                        act_avg2 += out_v;
                        sA_n++;
                    }


                    //キャラが画面内かどうか
                    if(bc.ScreenPos.z > 0)
                    {
                        bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.SCREEN_IN);
                    }


                    // Sum of every counted actor, divided by focus_turn later to give their
                    // centroid.
                    if(focus_turn == 0)
                    {
                        focus_center = out_v;
                    }
                    else
                    {
                        focus_center += out_v;
                    }
                    focus_turn++;



                    //自分カメラなら記録用
                    if (btst(para.flag, SB_PARA_FLAG_TARGET))
                    {
                        // pc_para ends as the last TARGET entry. self_avg sums all TARGET entries
                        // and later replaces the all-actor centroid.
                        pc_para = para;

                        if(self_n == 0)
                        {
                            self_avg = out_v;
                        }
                        else
                        {
                            self_avg += out_v;
                        }
                        self_n++;
                    }

                    // Clamped viewport coordinates feed the extent check. The raw values still
                    // drive the clip flags.
                    float x = EZ_CLAMP(bc.ScreenPos.x, 0, 1);
                    float y = EZ_CLAMP(bc.ScreenPos.y, 0, 1);
                    

                    //カメラから1番遠い距離
                    if(sc_d_range < bc.ScreenPos.z)
                    {
                        sc_d_range = bc.ScreenPos.z;
                    }
                    //クリップ制御用
                    if(bc.ScreenPos.x < NEAR_CLIP_DEFAULT) bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.LEFT_CLIP0);
                    if(bc.ScreenPos.y < NEAR_CLIP_DEFAULT) bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.TOP_CLIP0);
                    if(bc.ScreenPos.x > 0.9f)             bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.RIGHT_CLIP0);
                    if(bc.ScreenPos.y > 0.9f)             bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.BOTTOM_CLIP0);
                    if(bc.ScreenPos.x < 0)                bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.LEFT_CLIP);
                    if(bc.ScreenPos.y < 0)                bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.TOP_CLIP);
                    if(bc.ScreenPos.x > 1)                bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.RIGHT_CLIP);
                    if(bc.ScreenPos.y > 1)                bset(ref cam_sys.flag, BT_CAM_SYS_FLAG.BOTTOM_CLIP);

                    //画面の最大ないチェック
                    if(out_w.x > x)      out_w.x = x;
                    else if(out_w.y > y) out_w.y = y;

                    if(out_w.z < x)      out_w.z = x;
                    else if(out_w.w < y) out_w.w = y;
                }
            }
        }


        /* カメラ起点指定 */
        if(pc_para != null)
        {
            // A PCMONS target with id 13 or above selects group 1. Any change of group raises
            // cam_group_change, which later makes ZSHIFT cameras snap. With no target, the stored
            // group is kept.
            if(btst(pc_para.flag, SB_PARA_FLAG.PCMONS) && pc_para.id >= 13)
            {
                mA_cnt = 1;
            }

            if(mA_cnt != cam_sys.TargetGroup && pc_para.id >= 13)
            {
                cam_sys.TargetGroup = mA_cnt;
                cam_group_change  = true;
            }
        }
        else
        {
            mA_cnt = cam_sys.TargetGroup;
        }


        
        // The camera is forced to the automatic self view when the target is the lead or the
        // lead's vehicle. This also holds when pc_para and mact are both null. A self-targeted
        // effect whose target id is the lead or vehicle forces it too.
        if(pc_para == mact || (tank != null && pc_para == tank))
        {
            force_seeauto = true;
        }
        else if(work != null  &&  work.eff != null  &&  mact != null && work.eff != null  &&  work.user_id == work.tgt_id)
        {
            if(work.tgt_id == mact.id)
            {
                force_seeauto = true;
            }
            else if(tank != null  &&  work.tgt_id == tank.id)
            {
                force_seeauto = true;
            }
        }
        
        // When TARGET entries exist, their sum and count replace the all-actor centroid.
        if(self_n != 0)
        {
            focus_turn = self_n;
            focus_center = self_avg;
        }


        if(focus_turn != 0)
        {
            if(work != null)
            {
                // Special-cut attack: focus_center is replaced by a single effect point, and
                // focus_turn is set to 1 so later divisions leave it unchanged.
                if(btst(work.flag , SP_BATTLE_EFF_WORK_FLAG.SP_CUT_ATK))
                {
                    Vector3 fA = work.eff_pos;
                    Vector3 fB = work.eff_ed;

                    // Both candidates are flattened to the start point's height, so only
                    // horizontal distance decides which is nearer.
                    fA.y = work.eff_st.y;
                    fB.y = work.eff_st.y;

                    bool eye_hit = false;
                    if(mact != null && cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE && !force_seeauto)
                    {
                        // In eye mode, when the lead or its vehicle is the effect target, the
                        // camera looks at the effect's start point. The vehicle is matched by
                        // comparing tank_i+1 with tgt_id.
                        if(mact.id == work.tgt_id || (mact.tank_i >= 0 && mact.tank_i+1 == work.tgt_id))
                        {
                            focus_center = (work.eff_st);
                            eye_hit = true;
                        }
                    }

                    if(!eye_hit)
                    {
                        // If the lead is the user and hits someone else, it looks at the end
                        // point. Otherwise it looks at whichever of eff_pos and eff_ed is nearer
                        // to eff_st. Example: eff_st (0,5,0), eff_pos (3,0,0) gives distance² 9
                        // and eff_ed (0,0,4) gives 16, so eff_pos is chosen.
                        if(mact != null && cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE && !force_seeauto && mact.id == work.user_id && work.tgt_id != work.user_id)
                        {
                            focus_center = work.eff_ed;
                        }
                        /* 近い場所にしたい */
                        else if(math.DistanceSquare(work.eff_st, fA) < math.DistanceSquare(work.eff_st, fB))
                        {
                            focus_center = work.eff_pos;
                        }
                        else
                        {
                            focus_center = work.eff_ed;
                        }
                    }
                    focus_turn = 1;
                }
                else if(btst(work.flag , SP_BATTLE_EFF_WORK_FLAG.SP_CUT_TW_OUT))
                {
                    // Throw-out cut: outside eye mode, either end is picked with even odds. Eye
                    // mode uses the midpoint, e.g. (0,0,0) and (4,0,2) give (2,0,1).
                    if(cam_sys.cam_opt.Type != BT_CAM_TYPE.BT_CAM_TYPE_EYE)
                    {
                        if(randf() < 0.5f)
                        {
                            focus_center = work.eff_st;
                        }
                        else
                        {
                            focus_center = work.eff_ed;
                        }
                        focus_turn = 1;
                    }
                    else
                    {
                        focus_center = (work.eff_st + work.eff_ed) * 0.5f;
                        focus_turn = 1;
                    }
                }
            }
        }

        // Averages are finalized here and their counts set to 1. Later code then tests the counts
        // only for whether a group was present.
        if(focus_n != 0)
        {
            focus_avg /= focus_n;
            focus_n = 1;
        }

        // With no id-14-or-above character this frame, the average saved on an earlier frame is
        // reused, so the camera does not jump.
        if(act_n != 0)
        {
            act_avg /= act_n;
            cam_sys.mons_center_bak = act_avg;
            act_n = 1;
        }
        else
        {
            act_avg = cam_sys.mons_center_bak;
            act_n = 1;
        }

        if(pc_n != 0)
        {
            pcact_avg /= pc_n;
            pc_n = 1;
        }



        // NO_CLOSEUP skips the centering blend; focus_center is still divided by focus_turn at the
        // final step.
        if(work !=null && btst(work.flag,SP_BATTLE_EFF_WORK_FLAG.NO_CLOSEUP))
        {

        }
        else if(cam_sys.cam_opt.Center)
        {
            // Dividing here and setting focus_turn to 1 turns the sum into a centroid before
            // blending; the final division then has no effect.
            if(focus_turn != 0)
            {
                focus_center /= focus_turn;
                focus_turn = 1;
            }

            if(ln != 0  &&  sA_n != 0)
            {
                if(cam_sys.menu)
                {
                    if(bt_work.menu_cnt == 0)
                    {
                        // In the menu, when menu_cnt is 0, the result leans 70/30 toward act_avg.
                        // Example: act_avg (10,0,0) and focus_avg (0,0,0) give (7,0,0).
                        focus_center = (act_avg * 0.7f) + (focus_avg * 0.3f);
                    }
                    else
                    {
                        // Later menu steps mix 35% act_avg into the centroid, then pull 40% toward
                        // the PCACT average when one exists.
                        focus_center = (act_avg * 0.35f) + (focus_center * 0.65f);
                        if(pc_n != 0)
                        {
                            focus_center = (focus_center*0.6f) + (pcact_avg*0.4f);
                        }
                    }
                }
                else//戦闘
                {
                    // In battle, the two id-bucket averages take a quarter each and the
                    // counted-actor centroid takes half.
                    focus_center = (focus_avg * 0.25f) + (act_avg * 0.25f) + (focus_center * 0.5f);
                }
            }
            else if(sA_n != 0)
            {
                // Both single-bucket cases mix act_avg half and half with the centroid. When no
                // id-14-or-above character was seen, act_avg is the saved backup.
                focus_center = (act_avg * 0.5f) + (focus_center* 0.5f);
            }
            else if(ln != 0)
            {
                focus_center = (act_avg * 0.5f)     + (focus_center * 0.5f);
            }
        }
        

        // Every type lifts focus_center and the down position s_v. A forced self view in eye mode
        // uses a fixed 1 instead of the TagertUp option.
        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE)
        {
            if(force_seeauto)
            {
                focus_center.y += 1;
                s_v.y+=1;
            }
            else
            {
                focus_center.y += cam_sys.cam_opt.TagertUp;
                s_v.y += cam_sys.cam_opt.TagertUp;
            }
        }
        else if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_POINT)
        {
            focus_center.y += cam_sys.cam_opt.TagertUp;
            s_v.y += cam_sys.cam_opt.TagertUp;
        }
        else
        {
            focus_center.y += cam_sys.cam_opt.TagertUp;
            s_v.y += cam_sys.cam_opt.TagertUp;
        }

        
        // In eye mode during a turn with no effect, the camera looks 10 units to the group's side
        // of the lead's position and 3 units up. Group 0 uses -x, group 1 uses +x.
        if(work == null  && cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE && mact != null && bt_work.turn)
        {
            focus_turn = 1;
            focus_center = tank_pos;

            if(mA_cnt == 0)
            {
                focus_center.x -= 10;
            }
            else
            {
                focus_center.x += 10;
            }

            focus_center.y += 3;
        }

        // In ZSHIFT_PC modes with a down character and several contributors, a PCACT average
        // higher than 10 takes over the focus.
        if(zshift_pcAB(cam_sys.cam_opt.Type)  &&  down_para != null  &&  focus_turn > 1  &&  pc_n != 0  &&  pcact_avg.y > 10)
        {
            focus_turn = 1;
            focus_center = pcact_avg;
        }

        // Recorded before the final type-specific adjustments; bt_cam_center_check compares it
        // with the live look-at point.
        cam_actor.actor_pos = focus_center;



        // While wait is positive, one frame is used up and no new destination is planned.
        if(cam_actor.wait > 0)
        {
            cam_actor.wait--;
        }
        else
        {
            // Within 2 units of move_pos a new destination is chosen. Farther away, pos_mv is
            // accelerated toward it.
            out_v = cam_actor.move_pos - cam_actor.pos;

            if(out_v.magnitude < 2)
            {
                if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE)
                {
                    if(mact != null)
                    {
                        if(force_seeauto)
                        {
                            // The forced self view sits 3 units to the group's side of the lead
                            // and 1.5 units up.
                            cam_actor.move_pos = tank_pos;
                            if(mA_cnt == 0)
                            {
                                cam_actor.move_pos.x -= 3;
                            }
                            else
                            {
                                cam_actor.move_pos.x += 3;
                            }
                            cam_actor.move_pos.y += 1.5f;
                        }
                        else
                        {
                            // Otherwise the camera goes 1 unit from the lead toward the focus
                            // point and 1 unit up. If the focus is exactly at tank_pos, out_v is
                            // zero and the offset is zero.
                            out_v = (focus_center) - (tank_pos);
                            out_v.Normalize();
                            cam_actor.move_pos = tank_pos + (out_v * 1.0f);
                            cam_actor.move_pos.y += 1;
                        }
                    }
                }
                else if(zshift_eneAB(cam_sys.cam_opt.Type))
                {
                    // ZSHIFT_ENE types set x from cam_start_pos.x plus or minus Area ×
                    // zshift_vec.x, with signs chosen by mA_cnt. z comes from the down character,
                    // from init_work outside a turn, or from the current target. ENE2 moves z back
                    // 10 more.
                    if(down_para != null)
                    {
                        cam_actor.move_pos.z = s_v.z;

                        if(mA_cnt == 0)
                        {

                            cam_actor.move_pos.x = cam_sys.cam_start_pos.x - (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        else
                        {
                            cam_actor.move_pos.x = -cam_sys.cam_start_pos.x + (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2)
                        {
                            cam_actor.move_pos.z -= 10;
                        }
                    }
                    else if(!bt_work.turn)
                    {
                        cam_actor.move_pos.x = cam_sys.init_work.x - (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        cam_actor.move_pos.z = cam_sys.init_work.z;
                        if(mA_cnt == 0)
                        {

                            cam_actor.move_pos.x = cam_sys.cam_start_pos.x - (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        else
                        {
                            cam_actor.move_pos.x = -cam_sys.cam_start_pos.x + (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }

                        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2)
                        {
                            cam_actor.move_pos.z -= 10;
                        }
                    }
                    else
                    {
                        cam_actor.move_pos.z = cam_actor.tgt.z;
                        if(mA_cnt == 0)
                        {

                            cam_actor.move_pos.x = cam_sys.cam_start_pos.x - (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        else
                        {
                            cam_actor.move_pos.x = cam_sys.cam_start_pos.x + (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }

                        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2)
                        {
                            cam_actor.move_pos.z -= 10;
                        }
                    }

                }
                else if(zshift_pcAB(cam_sys.cam_opt.Type))
                {
                    // ZSHIFT_PC types place the camera beside a down character, offset by Area
                    // along zshift_vec.x. During a turn with menu_cnt nonzero, only z follows the
                    // target. PC2 adds a further z offset (5 or 7).
                    if(down_para != null)
                    {
                        cam_actor.move_pos.z = s_v.z;

                        if(mA_cnt == 0)
                        {
                            cam_actor.move_pos.x = s_v.x - (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        else
                        {
                            cam_actor.move_pos.x = s_v.x + (cam_sys.cam_opt.Area * cam_actor.zshift_vec.x);
                        }
                        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2)
                        {
                            cam_actor.move_pos.z += 5;
                        }
                    }
                    else if(bt_work.turn)
                    {
                        if(bt_work.menu_cnt != 0)
                        {
                            cam_actor.move_pos.z = cam_actor.tgt.z;
                            if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2)
                            {
                                cam_actor.move_pos.z += 7;
                            }
                        }
                    }
                }
                else
                {
                    // Other types orbit: the horizontal bearing from camera to focus, plus a
                    // quarter turn, gives the base angle. The radius is drawn between 0.8×Area and
                    // Area around the current target, and the height is fixed at the Height
                    // option.
                    out_v = focus_center - cam_actor.pos;
                    out_v.y = 0;

                    float dZ = 0;
                    float dA = 0;
                    float act = 60;

                    // 70% of the time the angle is shifted by sc_v_dist only. Otherwise it is
                    // shifted by π/2 plus up to π/4, then added or subtracted with even odds.
                    // Example: Area 10 gives a radius of 8 to 10.
                    if(randi(100) < 70)
                    {
                        dZ = math.Atan2Rad(-out_v.x, out_v.z) + 1.57f + sc_v_dist;
                        dA = 0;
                        act = randf(cam_sys.cam_opt.Area * 0.8f, cam_sys.cam_opt.Area);
                    }
                    else
                    {
                        if(randi(100) < 20)
                        {
                            sc_v_dist *= (-1);
                        }

                        dZ = math.Atan2Rad(-out_v.x, out_v.z) + 1.57f;
                        dA = 1.57f + randf(0.785f);
                        act = randf(cam_sys.cam_opt.Area * 0.8f, cam_sys.cam_opt.Area);
                    }

                    if(randi(100) < 50)
                    {
                        dZ += dA;
                    }
                    else
                    {
                        dZ-= dA;
                    }

                    cam_actor.move_pos.x = cam_actor.tgt.x + (math.CosRad(dZ) * act);
                    cam_actor.move_pos.z = cam_actor.tgt.z + (math.SinRad(dZ) * act);
                    cam_actor.move_pos.y = cam_sys.cam_opt.Height;
                }
            }
            else
            {
                // Constant-rate acceleration toward move_pos; the length is capped by sc_x_min
                // further down.
                out_v.Normalize();
                cam_actor.pos_mv += out_v * sc_p_spd;
            }
        }

        bool mstop = false;
        // When the watched group changes under a ZSHIFT type, the camera snaps to its new place
        // instead of gliding there.
        if(cam_group_change)
        {
            switch(cam_sys.cam_opt.Type)
            {
                case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC:
                case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE:
                case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2:
                case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2:
                    mstop = true;
                    break;
            }
        }



        if(focus_turn != 0)
        {
            // Turns the accumulated sum into a centroid when focus_turn is still a count; the
            // override paths already set it to 1.
            focus_center /= focus_turn;

            if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2)
            {
                // PC2 during a turn: a menu step keeps last frame's focus, and no menu step uses
                // init_work. Outside a turn, a down character is blended with the PCACT or act
                // average and the camera snaps. Example: pcact_avg (0,0,10) and s_v (0,0,0) give
                // (0,0,8).
                if(bt_work.turn)
                {
                    if(work != null)
                    {
                        //エフェクト
                    }
                    else if(bt_work.menu_cnt != 0)
                    {
                        focus_center = cam_sys.prev_actor_pos;
                    }
                    else
                    {
                        focus_center = cam_sys.init_work;
                    }
                }
                else
                {
                    if(down_para != null)
                    {
                        if(pc_n != 0)
                        {
                            focus_center = pcact_avg*0.8f + s_v*0.2f;
                        }
                        else
                        {
                            focus_center = act_avg*0.4f + s_v*0.6f;
                        }
                    }
                    mstop = true;
                }
            }
            else if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE2)
            {
                // ENE2 during a turn leans 30% toward the effect end point, or reuses last frame's
                // focus. Outside a turn it snaps. In every case the focus drops 5 units.
                if(bt_work.turn)
                {
                    if(work != null)
                    {
                        focus_center = work.eff_ed*0.3f + focus_center*0.7f;
                        focus_center.z-=1.5f;
                    }
                    else
                    {
                        focus_center = cam_sys.prev_actor_pos;
                    }
                }
                else
                {
                    focus_center.z-=1.5f;
                    mstop = true;
                }
                focus_center.y-=5;
            }
            else if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE)
            {
                // Eye mode with a down character and a target: targets with id-1 below 13 use the
                // model position raised 1 or 1.3, and others use Hit1Pos3. Without a down
                // character, the focus is lowered by 1 or 2.
                if(self_n != 0 && down_para != null)
                {
                    BattleChara bc = bt_BattleChara(pc_para);
                    if(bc != null)
                    {
                        if(pc_para.id-1 < 13)
                        {
                            focus_center = bc.GetModel().GetPos();

                            if(force_seeauto)
                            {
                                focus_center.y+=1;
                            }
                            else
                            {
                                focus_center.y+=1.3f;
                            }
                        }
                        else
                        {
                            focus_center = bc.Hit1Pos3;
                        }


                    }
                }
                else if(force_seeauto)
                {
                    focus_center.y-=1;
                }
                else
                {
                    focus_center.y-=2;//2(通常)
                }

                // Eye mode also eases position and target 5% toward their goals before the
                // velocity step below. Both movements therefore apply in the same frame.
                smooth_vector(out cam_actor.pos , cam_actor.pos , cam_actor.move_pos , 0.05f);
                smooth_vector(out cam_actor.tgt , cam_actor.tgt , focus_center , 0.05f);
            }

            int mv_turn = 1;
            if(!bt_work.turn && !mstop)
            {
                mv_turn = 1;
            }
            for(int tn = 0 ; tn < mv_turn ; tn++)
            {
                // The look-at point accelerates by sc_a_spd toward the focus while more than 1
                // unit away; closer in, its velocity decays by 0.8 per frame.
                out_v = focus_center - cam_actor.tgt;

                float len = out_v.magnitude;
                if(len > 1)
                {
                    out_v.Normalize();
                    cam_actor.tgt_mv += (out_v * sc_a_spd);
                }
                else
                {
                    cam_actor.tgt_mv *= 0.8f;
                }

                // Velocities are rescaled to their caps. For example, a tgt_mv of length 0.7 with
                // sc_v_spd 0.5 becomes length 0.5 in the same direction.
                if(cam_actor.tgt_mv.magnitude > sc_v_spd)
                {
                    cam_actor.tgt_mv.Normalize();
                    cam_actor.tgt_mv *= sc_v_spd;
                }

                if(cam_actor.pos_mv.magnitude > sc_x_min)
                {
                    cam_actor.pos_mv.Normalize();
                    cam_actor.pos_mv *= sc_x_min;
                }

                if(mstop)
                {
                    // A snap places the camera exactly on its goals and zeroes both velocities, so
                    // no leftover motion carries into the next frame.
                    cam_actor.pos = cam_actor.move_pos;
                    cam_actor.tgt = focus_center;
                    CurrentCamera.Rotate = cam_actor.move_pos;
                    CurrentCamera.TargetPos     = focus_center;
                    cam_actor.tgt_mv *= 0;
                    cam_actor.pos_mv *= 0;
                }
                else
                {
                    // In the normal path the look-at point moves by tgt_mv. The position moves by
                    // pos_mv only on the first pass.
                    cam_actor.tgt += cam_actor.tgt_mv;
                    CurrentCamera.TargetPos     = cam_actor.tgt;

                    if(tn == 0)
                    {
                        cam_actor.pos += cam_actor.pos_mv;
                        CurrentCamera.Rotate = cam_actor.pos;
                    }

                }

                if(!bt_work.turn && !mstop && tn < (mv_turn - 1))
                {
                    cam_actor.tgt_mv *= 0.95f;
                }
            }
        }

        // Saved for the next frame; the ZSHIFT_PC2 and ZSHIFT_ENE2 turn cases read it back as
        // their focus.
        cam_sys.prev_actor_pos = focus_center;

        // Both velocities lose 7% every frame, so without new acceleration a length of 0.5 decays
        // to 0.465, then about 0.432.
        cam_actor.tgt_mv *= 0.93f;
        cam_actor.pos_mv *= 0.93f;

        // POINT cameras always keep their position at the start position and only the look-at
        // point moves.
        if(cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_POINT)
        {
            CurrentCamera.Rotate = cam_sys.cam_start_pos;
        }
    }

    /// <summary>
    /// Counts entries with a nonzero id and the PCMONS flag, whatever their ACTOR or survival
    /// state.
    /// </summary>
    public static int bt_cam_actor_check()
    {
        int ac_n = 0;
        
        for(int i = 0 ; i < bt_work.act.Length ; i++)
        {
            if(bt_work.act[i].para.id != 0  &&  btst(bt_work.act[i].para.flag, SB_PARA_FLAG.PCMONS))
            {
                ac_n++;
            }
        }

        return ac_n;
    }

    /// <summary>
    /// For PC (id-1 below 13) or monster (id-1 of 13 or more) entries, enabling sets ACTOR only on
    /// survivors (seizon nonzero). Disabling clears ACTOR on all of them. RESET clears ACTOR on
    /// every entry with an id. bt_cam_lookat_update sets ACTOR again on every entry with a model.
    /// </summary>
    public static void bt_cam_actor_group(BT_CAM_GROUP person, bool enable)
    {
        switch(person)
        {
            case BT_CAM_GROUP.BT_CAM_GROUP_PC:
                for(int i = 0 ; i < bt_work.act.Length ; i++)
                {
                    if(bt_work.act[i].para.id != 0  &&  bt_work.act[i].para.id-1 < 13)
                    {
                        if(enable && bt_work.act[i].para.seizon != 0)
                        {
                            bset(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR);
                        }
                        else if(!enable)
                        {
                            bclr(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR);
                        }
                    }
                }
                break;
            case BT_CAM_GROUP.BT_CAM_GROUP_MONS:
                for(int i = 0 ; i < bt_work.act.Length ; i++)
                {
                    if(bt_work.act[i].para.id != 0  &&  bt_work.act[i].para.id-1 >= 13)
                    {
                        if(enable && bt_work.act[i].para.seizon != 0)
                        {
                            bset(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR);
                        }
                        else if(!enable)
                        {
                            bclr(ref bt_work.act[i].para.flag, SB_PARA_FLAG_ACTOR);
                        }
                    }
                }
                break;
            case BT_CAM_GROUP.BT_CAM_GROUP_RESET:
                for(int i = 0 ; i < bt_work.act.Length ; i++)
                {
                    if(bt_work.act[i].para.id != 0)
                    {
                        SB_PARA para = bt_work.act[i].para;
                        bclr(ref para.flag, SB_PARA_FLAG_ACTOR);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// True when the look-at point is within 1 unit of the actor_pos recorded in the last update
    /// (squared distance below 1).
    /// </summary>
    public static bool bt_cam_center_check()
    {
        if(math.DistanceSquare(cam_actor.actor_pos, cam_actor.tgt) < 1) return true;
        return false;

    }

    /// <summary>
    /// Debug hook: copies the table's camera into menu slot 0 and replaces the options. Normal
    /// types convert straight into CurrentCamera. POINT converts into a temporary setting and
    /// copies only its computed position. Other types change nothing further.
    /// </summary>
    public static void bt_cam_debug_write(BT_CAM_TBL tbl)
    {
        cam_sys.menu_cam.setting.cam[0] = tbl.cam; //debug用
        cam_sys.cam_opt = tbl.opt;

        switch(cam_sys.cam_opt.Type)
        {
            case BT_CAM_TYPE.BT_CAM_TYPE_NORMAL:
            case BT_CAM_TYPE.BT_CAM_TYPE_NORMAL_LOCK:
                bt_cam_convert2(CurrentCamera, cam_sys.menu_cam.setting.cam[0]);
                break;
            case BT_CAM_TYPE.BT_CAM_TYPE_POINT:
            {
                CameraSetting camera = new CameraSetting();

                bt_cam_convert2(camera, cam_sys.menu_cam.setting.cam[0]);

                Vector3 pos = camera.CalcCameraPos();

                CurrentCamera.Rotate = pos;
            }
            break;
            case BT_CAM_TYPE.BT_CAM_TYPE_FLY:
                break;
            case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC:
                break;
            case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE:
                break;
            case BT_CAM_TYPE.BT_CAM_TYPE_EYE:
                break;
        }
    }

    /// <summary>
    /// Stores the pause request in cam_sys.pause.
    /// </summary>
    public static void bt_cam_debug_pause(bool pause)
    {
        cam_sys.pause = pause;
    }

    /// <summary>
    /// Casts the integer straight to BT_CAM_TYPE without a range check.
    /// </summary>
    public static void bt_cam_debug_type(int type)
    {
        cam_sys.cam_opt.Type = (BT_CAM_TYPE)type;
    }

    /// <summary>
    /// Reports the current option type as its integer value.
    /// </summary>
    public static int bt_cam_mode()
    {
        return (int)cam_sys.cam_opt.Type;
    }


    /// <summary>
    /// A special camera with bits 0x0001 and 0x0010 set and prio of 2 or more counts as animating
    /// only when check is false. Bit 0x0020 always counts. An action camera counts unless check is
    /// set and cam_print maps to TYPE_31.
    /// </summary>
    public static bool btl_cam_is_anim(bool check=false)
    {
        if(btst(cam_sys.sp_cam.flag, 0x0001)  &&  cam_sys.sp_cam.prio >= 2  &&  btst(cam_sys.sp_cam.flag, 0x0010))
        {
            return !check;
        }

        if(btst(cam_sys.sp_cam.flag, 0x0020))
        {
            return  true;
        }

        if(bt_work.act_cam)
        {
            if(check)
            {
                if(BattleScene.CameraType(bt_work.cam_print) == BT_CAM_TYPE.BT_CAM_TYPE_31)
                {
                    return  false;
                }

                return  true;
            }

            return  true;
        }
        return false;
    }

    /*
    ボーン計算
    */
    public static void banm_cam_calc(out Vector3 out_ratio , out Vector3 out_rot , Vector3 target , Vector3 origin, Vector3 pivot, float angle, bool neg_work)
    {
        // Rotates origin and target about the y axis. With neg_work true, the pivot is removed
        // first and the results stay pivot-relative. Otherwise the points are rotated by -angle
        // about the world origin and the pivot is then added. Example: neg_work true, pivot 0,
        // angle π/2 and origin (1,0,0) give (0,0,1).
        Vector3 out_vr;
        Vector3 out_vi;
        float s, c;

        if(neg_work)
        {
            s = math.SinRad(angle);
            c = math.CosRad(angle);

            origin -= pivot;
            target -= pivot;

            out_vr.x = origin.x * c - origin.z * s;
            out_vr.y = origin.y;
            out_vr.z = origin.x * s + origin.z * c;

            out_vi.x = target.x * c - target.z * s;
            out_vi.y = target.y;
            out_vi.z = target.x * s + target.z * c;


        }
        else
        {
            s = math.SinRad(-angle);
            c = math.CosRad(-angle);

            out_vr.x = origin.x * c - origin.z * s;
            out_vr.y = origin.y;
            out_vr.z = origin.x * s + origin.z * c;

            out_vi.x = target.x * c - target.z * s;
            out_vi.y = target.y;
            out_vi.z = target.x * s + target.z * c;


            out_vr += pivot;
            out_vi += pivot;
        }


        // The rotated origin is returned as out_rot and the rotated target as out_ratio.
        out_rot   = out_vr;
        out_ratio = out_vi;
    }

    public static bool btl_cam_is_lock()
    {
        // Returns bt_work.lock_cam as stored.
        return bt_work.lock_cam;
    }

    static int cam_lottery(int tbl_no , int cur_type)
    {
        // Picks the next camera type after cur_type in the table's cyclic order, skipping zero
        // types. Example: types [5,7,0,9] with cur_type 7 (index 1) skip index 2 and return 9. An
        // unknown cur_type starts the walk after index 0.
        NN_ASSERT((tbl_no < DATA.btlcam.Length));

        SCAMERA_DATA sc_btldata = DATA.btlcam[tbl_no];

        int ret_type  = -1;
        int next_type = cur_type;
        for(int i = 0 ; i < sc_btldata.data.Length ; i++)
        {
            if(sc_btldata.data[i].type == cur_type)
            {
                ret_type = i;
                break;
            }
        }
        if(ret_type == -1)
        {
            ret_type = 0;
        }

        for(int i = 0 ; i < sc_btldata.data.Length ; i++)
        {
            // The walk starts one past the current index and wraps. A lone nonzero entry therefore
            // returns itself. An all-zero table returns cur_type and leaves cam_lot1 and cam_lot2
            // unchanged.
            int rate = ((ret_type+i+1)%sc_btldata.data.Length);
            if(sc_btldata.data[rate].type != 0)
            {
                next_type = sc_btldata.data[rate].type;
                bt_work.cam_lot1 = tbl_no;
                bt_work.cam_lot2 = rate;
                break;
            }
        }
        return next_type;
    }

    /*
    セーブカメラ処理
    */
    public static bool bt_cam_savecam_mode()
    {
        // The saved-camera mode applies when Reserved is 4 or btl_camera is 0.
        if(g_config.Reserved == 4 || g_config.btl_camera == 0)
        {
            return true;
        }
        return false;
    }

    public static uint bt_savecam_get()
    {
        // Reads the saved camera from game flag 21. A stored 0 falls back to 12.
        uint camid = GetGameFlagForceU32(21, 0);
        if(camid == 0)
        {
            camid = 12;
        }
        return camid;
    }

    static void btlcam_reset(int a)
    {
        //なんかグローバルフラグが設定されてるので消す
        switch((BCAM)a)
        {
            case BCAM.BCAM_DEFAULT_1:
            case BCAM.BCAM_DEFAULT_2:
            case BCAM.BCAM_DEFAULT_3:
            case BCAM.BCAM_DEFAULT_4:
            case BCAM.BCAM_DEFAULT_5:
            case BCAM.BCAM_DEFAULT_6:
            case BCAM.BCAM_DEFAULT_7:
            case BCAM.BCAM_DEFAULT_8:
            case BCAM.BCAM_DEFAULT_9:
            case BCAM.BCAM_DEFAULT_10:
            case BCAM.BCAM_DEFAULT_11:
            case BCAM.BCAM_DEFAULT_12:
            case BCAM.BCAM_DEFAULT_13:
            case BCAM.BCAM_DEFAULT_14:
                SetGameFlagForceU32((uint)a, 21, 0);
                break;
        }
    }

    /*
    最初がモードのカメラチェックか
    */
    public static bool bt_cam_change_mode()
    {
        // True when the field's camera table has a nonzero type in slot 1. The table must have at
        // least two entries.
        if(DATA.btlcam[DATA.btlfld[bt_bg].camera].data[1].type == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The starting value of getusr is replaced by the cyclic lottery result before use.
    /// </summary>
    public static int bt_cam_change_cam()
    {
        int getusr = bt_work.cam_mode;

        /* ひきいるをモードから引けるようにしておく */
        getusr = cam_lottery(DATA.btlfld[bt_bg].camera, bt_work.cam_mode);

        /* カメラ結果 */
        cam_keep_flg = false;
        // Switching cameras clears the keep and bind locks and sets a one-frame keep wait before
        // the input reset.
        cam_bind_lock = false;
        cam_keep_wait = 1;

        //モバイルコントローラー(解像度変更、ジョイスティック、タップ操作)の再設定
        InputManager.ResetBattleCamera();

        // The chosen type is also recorded in game flag 21 when it is one of the default types.
        btlcam_reset(getusr);

        return getusr;
    }

    public static byte btlcam_to_kai(byte type)
    {
        // Maps five default camera ids to other raw type numbers and logs each remap (the log
        // shows the new value). Every other type is returned unchanged.
        bool llg = false;
        switch((BCAM)type)
        {
            case BCAM.BCAM_DEFAULT_1:  type = 14; llg = true; break;
            case BCAM.BCAM_DEFAULT_3:  type = 10; llg = true; break;
            case BCAM.BCAM_DEFAULT_5:  type = 13; llg = true; break;
            case BCAM.BCAM_DEFAULT_6:  type = 12; llg = true; break;
            case BCAM.BCAM_DEFAULT_8:  type = 11; llg = true; break;
        }



        if(llg)
        {
            Debug.LogError("改カメラチェンジ "+((BCAM)type));
        }

        return type;
    }

    public static int btlcam_lottery(int tbl_no , int skip_type=-1)
    {
        // Weighted draw over the field's camera table, leaving out skip_type. Rates are summed,
        // randi picks a roll, and the first entry whose running total exceeds the roll wins.
        // Example: rates [30,50,20] and a roll of 45 give 30, then 80 > 45, so index 1.
        NN_ASSERT((tbl_no < DATA.btlcam.Length));

        int ans_cam   = -1;
        int max_num   = 0;
        int maxnum    = 0;
        int lot1      = bt_work.cam_lot1;
        int lot2      = bt_work.cam_lot2;

        SCAMERA_DATA sc_btldata = DATA.btlcam[tbl_no];
        for(int i = 0 ; i < sc_btldata.data.Length ; i++)
        {
            // The remapped type is written back into the table's data array, so later draws see
            // the new values.
            sc_btldata.data[i].type = btlcam_to_kai(sc_btldata.data[i].type);
            if(sc_btldata.data[i].type != skip_type)
            {
                maxnum += sc_btldata.data[i].rate;
            }
        }
        int lot_num = randi(maxnum);

        for(int i = 0 ; i < sc_btldata.data.Length ; i++)
        {
            if(sc_btldata.data[i].type != skip_type)
            {
                max_num += sc_btldata.data[i].rate;
                if(max_num > lot_num)
                {
                    lot1    = tbl_no;
                    lot2    = i;
                    ans_cam = sc_btldata.data[i].type;
                    break;
                }
            }
        }

        NN_ASSERT((ans_cam < 111));
        // In saved-camera mode, a drawn type below 15 is replaced by the saved one, unless the
        // camera is locked or the field's table has no second entry.
        if(bt_cam_savecam_mode() && ans_cam < 15)
        {
            if(!(btl_cam_is_lock()||!bt_cam_change_mode()))
            {
                ans_cam = (int)bt_savecam_get();
            }
        }


        //false対策
        if(ans_cam == -1  &&  skip_type == -1)
        {
            ans_cam = 0;
        }

        //ロックは変更なし
        if(ans_cam != 0  &&  lot2 != bt_work.cam_lot2)
        {
            bt_work.cam_lot1 = lot1;
            bt_work.cam_lot2 = lot2;
        }

        Debug.LogWarning("#btlcam_lottery "+((BCAM)ans_cam));

        /* カメラ */
        return ans_cam;
    }


    public static BT_CAM bt_cam_kihon(int type , BT_EFF eff)
    {

        //ポップアップになった
        if(btst(cam_sys.sp_cam.flag , SP_CAM_WORK_FLAG.USER) && cam_sys.sp_cam.prio >= 2)
        {

        }
        else if(bt_work.cam_push_id == -1)
        {
            CurrentCameraPush.set(CurrentCamera);
            bt_work.cam_push_id = bt_work.cam_print;
            cam_sys_push.set(cam_sys);
            cam_actor_push.set(cam_actor);
        }


        // Switches the scene camera type and leaves menu mode before building the effect camera.
        BattleScene.CameraChange(type);
        cam_sys.menu = false;
        BT_CAM cam;


        /* 演出フラグ処理 */
        BT_CAM_SETTING setting = new BT_CAM_SETTING();
        // The effect camera uses the current table camera at prio 2 in SHOTLOOK mode, with the
        // attacker as user.
        setting.cam[0].set(bt_work.cam_tbl.cam);
        setting.prio = 2;
        setting.type = BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK;
        setting.user_id = eff.atk.id;

        cam = bt_cam_cre(setting, eff);
        cam_sys.ghost = false;
        // Clears ghost mode and points the effect's ts_done at bt_eff_done_hook before the new
        // camera is returned.
        eff.ts_done = BT_EFF_DONE.bt_eff_done_hook;

        return cam;
    }
}
