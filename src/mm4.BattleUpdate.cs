/*
 * Runs the per-frame side of a battle. It covers target selection by area kind, camera-table
 * lookup and blending, battle reset, the per-frame coroutine, the "is anything still busy" check,
 * player and tank placement, and monster slot setup. Everything works on two pieces of static
 * state, mm4.btl_para and bt_work, whose act array bt_init links slot by slot to btl_para, so
 * act[i].para is btl_para[i]. An SB_PARA.id is 1-based: id 0 marks an empty slot, and a filled
 * slot's actor is found at bt_work.act[id - 1]. bt_init replaces bt_work and every btl_para entry,
 * so it has to run before the update and placement methods touch them.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class mm4
{
    /// <summary>
    /// Marks with flag bit 4 every slot among the first 23 that bt_hani_target_Check accepts and
    /// whose ground position, with half its Hit1RadiusXZ, falls inside the square that
    /// math.SquareHitCheck builds from center and the three corner points. It returns how many were
    /// marked. With manual_target_id 5, only slot 5 can be marked, so the result is 0 or 1.
    /// </summary>
    public static int bt_hani_flag_4P(SB_PARA actpara, EMC_HANI hani, int range, Vector3 center, Vector3 org_left, Vector3 org_right, Vector3 otg_left, int manual_target_id = -1)
    {
        int hit_cnt = 0;
        
        for (int i = 0; i < 23; i++)
        {
            SB_PARA par = mm4.btl_para[i];
            // The bit is cleared before the manual_target_id filter, so every slot loses bit 4
            // even when only one slot is being tested. Stale marks from an earlier call never
            // survive.
            mm4.bclr(ref par.flag, 4u);
            if (manual_target_id != -1 && manual_target_id != i)
            {
                continue;
            }
            if (!mm4.bt_hani_target_Check(actpara, par, hani, range))
            {
                continue;
            }
            BattleChara battle_chara = mm4.bt_BattleChara(par);
            UnityEngine.Vector3 pos = battle_chara.GetModel().GetPos();
            // Height is dropped so the test is made on the XZ plane only, and a raised or floating
            // actor is judged by where it stands.
            pos.y = 0.0f;
            if (!math.SquareHitCheck(pos, battle_chara.Hit1RadiusXZ * 0.5f, center, org_left, org_right, otg_left))
            {
                continue;
            }
            bset(ref par.flag, 4u);
            hit_cnt++;
        }
        return hit_cnt;
    }
    
    /// <summary>
    /// Returns a fixed value for the listed area kinds and hands p2 back unchanged for any other
    /// kind, so callers pass their own default in p2. For example, RNG_EN_L gives 100 and
    /// RNG_KANTU_S gives 1.
    /// </summary>
    public static int bt_rhani_fill(EMC_HANI hani, int p2)
    {
        switch (hani)
        {
            case EMC_HANI.RNG_OGI_S:
                p2 = 15;
                break;
            case EMC_HANI.RNG_OGI_L:
                p2 = 40;
                break;
            case EMC_HANI.RNG_OGI_S2:
                p2 = 15;
                break;
            case EMC_HANI.RNG_OGI_L2:
                p2 = 40;
                break;
            case EMC_HANI.RNG_OGI_L3:
                p2 = 40;
                break;
            case EMC_HANI.RNG_EN_S:
                p2 = 35;
                break;
            case EMC_HANI.RNG_EN_L:
                p2 = 100;
                break;
            case EMC_HANI.RNG_EN_LL:
                p2 = 200;
                break;
            case EMC_HANI.RNG_EN_LL2:
                p2 = 200;
                break;
            case EMC_HANI.RNG_EN_3:
            case EMC_HANI.RNG_EN_4:
            case EMC_HANI.RNG_EN_5:
            case EMC_HANI.RNG_EN_6:
            case EMC_HANI.RNG_EN_7:
            case EMC_HANI.RNG_EN_8:
            case EMC_HANI.RNG_EN_10:
                p2 = 100;
                break;
            case EMC_HANI.RNG_KANTU_S:
                p2 = 1;
                break;
            case EMC_HANI.RNG_KANTU_L:
                p2 = 60;
                break;
            case EMC_HANI.RNG_KANTU_S2:
                p2 = 1;
                break;
            case EMC_HANI.RNG_TONARI:
                p2 = 100;
                break;
        }
        return p2;
    }
    
    /// <summary>
    /// Gives the side number used for every same/different-side comparison in bt_hani_target_Check.
    /// At present it is just grp.
    /// </summary>
    public static int hani_gourp(SB_PARA actpara)
    {
        return actpara.grp;
    }
    
    /// <summary>
    /// Decides whether target may be hit by an action of kind hani from actpara. Cheap rejections
    /// come first: an empty slot, flag2 bit 4096 or jyotai bit 8388608, type 6, or a distance
    /// limit. Then come the noriori and vehicle rules, then the alive test. Last, a switch on hani
    /// chooses by side. Any hani not listed in that switch leaves the result false.
    /// </summary>
    public static bool bt_hani_target_Check(SB_PARA actpara, SB_PARA target, EMC_HANI hani, int rhani)
    {
        if (target.id == 0)
        {
            return false;
        }
        if (btst(target.flag2, 4096u) || btst(target.jyotai, 8388608u))
        {
            return false;
        }
        if (target.type == 6)
        {
            return false;
        }
        // An rhani of 0 turns off the distance limit. Otherwise kyori must not exceed it: with
        // rhani 40, a kyori of 40 passes and a kyori of 55 is rejected.
        if (rhani != 0 && rhani < target.kyori)
        {
            return false;
        }
        bool result = false;
        
        bool same_group;
        int p0_group = hani_gourp(actpara);
        int p1_group = hani_gourp(target);
        same_group = (p0_group == p1_group && true);
        
        // A target with nonzero noriori can only be picked by kinds for which bt_hani_type returns
        // 1. RNG_ALL_SYANAI and RNG_SIDE_SELF skip this restriction.
        if (target.noriori != 0 && hani != EMC_HANI.RNG_ALL_SYANAI && hani != EMC_HANI.RNG_SIDE_SELF)
        {
            if (bt_hani_type(hani) != 1)
            {
                return false;
            }
        }
        if (hani == EMC_HANI.RNG_ALL_SYANAI && isKuruma(target))
        {
            return false;
        }
        
        // alive is false when seizon is 0. When para_sibou holds, alive stays true only for the
        // own-side kinds listed below, so those kinds can still reach such a target while all
        // other kinds treat it as not alive.
        bool alive = true;
        if (target.seizon == 0)
        {
            alive = false;
        }
        else if (para_sibou(target))
        {
            switch(hani)
            {
                case EMC_HANI.RNG_SIDE_1:
                case EMC_HANI.RNG_SIDE_SELF:
                case EMC_HANI.RNG_SIDE_OTHER:
                case EMC_HANI.RNG_SIDE_ALL:
                case EMC_HANI.RNG_CAR_SELF:
                case EMC_HANI.RNG_SIDE_ALL2:
                    break;
                default:
                    alive = false;
                    break;
            }
        }
        if (target.id != 0)
        {
            // A target passes this gate when it counts as alive, when it is the actor itself, or
            // when it still has over_kill_time left and the actor lacks flag2 bit 32768. That last
            // case lets a just-defeated target stay selectable for a short window.
            if ((!btst(actpara.flag2, 32768u) && target.over_kill_time != 0) || (alive || actpara == target))
            {
                // Flag bit 128 rejects the target here whatever the kind.
                if (btst(target.flag, 128u))
                {
                    return false;
                }
                
                // RNG_CAR, RNG_TONARI and RNG_ALL accept anyone. The JIBUN_IGAI kinds accept
                // anyone but the actor. The SIDE and CAR_SELF kinds need the same side, and the
                // long enemy list needs a different side.
                switch(hani)
                {
                    case EMC_HANI.RNG_JIBUN_IGAI:
                    case EMC_HANI.RNG_JIBUN_IGAI_1:
                        if (actpara != target)
                        {
                            result = true;
                        }
                        break;
                    case EMC_HANI.RNG_CAR:
                        result = true;
                        break;
                    case EMC_HANI.RNG_TONARI:
                        result = true;
                        break;
                    case EMC_HANI.RNG_ALL:
                        result = true;
                        break;
                    case EMC_HANI.RNG_SIDE_OTHER:
                        if (same_group && actpara != target)
                        {
                            result = true;
                        }
                        break;
                    case EMC_HANI.RNG_SIDE_SELF:
                        // The actor is always on its own side, so in practice this accepts only
                        // the actor itself.
                        if (same_group && actpara == target)
                        {
                            result = true;
                        }
                        break;
                    case EMC_HANI.RNG_SIDE_1:
                    case EMC_HANI.RNG_SIDE_ALL:
                    case EMC_HANI.RNG_CAR_SELF:
                    case EMC_HANI.RNG_SIDE_ALL2:
                        if (same_group)
                        {
                            result = true;
                        }
                        break;
                    case EMC_HANI.RNG_ENEMY_1:
                    case EMC_HANI.RNG_ENEMY_2:
                    case EMC_HANI.RNG_ENEMY_3:
                    case EMC_HANI.RNG_ENEMY_4:
                    case EMC_HANI.RNG_ENEMY_8:
                    case EMC_HANI.RNG_ENEMY_12:
                    case EMC_HANI.RNG_RENSYA_2:
                    case EMC_HANI.RNG_RENSYA_3:
                    case EMC_HANI.RNG_RENSYA_4:
                    case EMC_HANI.RNG_RENSYA_5:
                    case EMC_HANI.RNG_RENSYA_6:
                    case EMC_HANI.RNG_OGI_S:
                    case EMC_HANI.RNG_OGI_L:
                    case EMC_HANI.RNG_OGI_C:
                    case EMC_HANI.RNG_OGI_S2:
                    case EMC_HANI.RNG_OGI_L2:
                    case EMC_HANI.RNG_OGI_L3:
                    case EMC_HANI.RNG_EN_S:
                    case EMC_HANI.RNG_EN_L:
                    case EMC_HANI.RNG_EN_C:
                    case EMC_HANI.RNG_EN_LL:
                    case EMC_HANI.RNG_EN_LL2:
                    case EMC_HANI.RNG_EN_3:
                    case EMC_HANI.RNG_EN_4:
                    case EMC_HANI.RNG_EN_5:
                    case EMC_HANI.RNG_EN_6:
                    case EMC_HANI.RNG_EN_7:
                    case EMC_HANI.RNG_EN_8:
                    case EMC_HANI.RNG_EN_10:
                    case EMC_HANI.RNG_KANTU_S:
                    case EMC_HANI.RNG_KANTU_L:
                    case EMC_HANI.RNG_KANTU_C:
                    case EMC_HANI.RNG_KANTU_S2:
                    case EMC_HANI.RNG_ENEMY_ALL:
                    case EMC_HANI.RNG_ENEMY_ALL_R:
                    case EMC_HANI.RNG_ENEMY_ALL_O:
                    case EMC_HANI.RNG_ENEMY_ALL2:
                    case EMC_HANI.RNG_ENEMY_ALL3:
                    case EMC_HANI.RNG_ENEMY_ALL4:
                    case EMC_HANI.RNG_ENEMY_ALL_A:
                    case EMC_HANI.RNG_GEIGEKI:
                    case EMC_HANI.RNG_ALL_SYANAI:
                    case EMC_HANI.RNG_ENEMY_ALL_RAND:
                    case EMC_HANI.RNG_HANSYA:
                    case EMC_HANI.RNG_HEN_NA:
                    case EMC_HANI.RNG_ENEMY_ALL_M:
                    case EMC_HANI.RNG_MMS_LVUP_SE:
                        if (!same_group)
                        {
                            result = true;
                        }
                        break;
                }
            }
        }
        return result;
    }
    
    /// <summary>
    /// Blends two camera settings by rate. A rate of 1 or more copies aft whole, 0 or less copies
    /// bef whole, and anything between interpolates linearly. For example, with rate 0.25, bef.FovY
    /// 60 and aft.FovY 40, FovY becomes 60*0.75 + 40*0.25 = 55. In the blended case only TargetPos,
    /// Rotate, FovY and DepthLevel are written, and the other fields of cs keep whatever they held.
    /// </summary>
    public static void bt_banm_camera_smooth(CameraSetting cs, CameraSetting bef, CameraSetting aft, float rate, int delay)
    {
        if (rate >= 1)
        {
            cs.set(aft);
        }
        else if (rate <= 0)
        {
            cs.set(bef);
        }
        else
        {
            float rrate = 1.0f - rate;
            smooth_vector(out cs.TargetPos, bef.TargetPos, aft.TargetPos, rate);
            smooth_vector(out cs.Rotate, bef.Rotate, aft.Rotate, rate);
            cs.FovY = bef.FovY * rrate + aft.FovY * rate;
            cs.DepthLevel = bef.DepthLevel * rrate + aft.DepthLevel * rate;
        }
    }
    
    /// <summary>
    /// Fills cs from table entry ix. The entry's TargetPos and Rotate are turned from
    /// entry-relative values into scene values by banm_cam_calc against an origin position and Y
    /// rotation, and the remaining camera fields are copied as they stand. actpara.id must be
    /// nonzero, because act[id - 1] is read before anything else.
    /// </summary>
    public static void bt_banm_camera_calc(CameraSetting cs, int ix, SB_PARA actpara)
    {
        BANM_CAM_DATA bcd = banm_camera_tbl[ix];
        Vector3 trgt_pos = bcd.cam.TargetPos;
        Vector3 rot = bcd.cam.Rotate;
        BattleChara chr = bt_work.act[actpara.id - 1].chara;
        Vector3 chr_pos = chr.GetModel().GetPos();
        
        {
            trgt_pos = bcd.cam.TargetPos;
            rot = bcd.cam.Rotate;
        }
        
        float c_rot;
        // World entries use their own stored origin. Otherwise the origin is the character's
        // position, and the rotation is either the stored ori_rot or, when rot_enable is set, the
        // character's current Y rotation, so the camera turns with the character.
        if (bcd.world)
        {
            chr_pos = bcd.ori_pos;
            c_rot = bcd.ori_rot;
        }
        else
        {
            if (!bcd.rot_enable)
            {
                chr_pos = chr.GetModel().GetPos();
                c_rot = bcd.ori_rot;
            }
            else
            {
                chr_pos = chr.GetModel().GetPos();
                c_rot = chr.Rot.y;
            }
        }
        banm_cam_calc(out trgt_pos, out rot, trgt_pos, rot, chr_pos, c_rot, false);
        
        cs.TargetPos = trgt_pos;
        cs.Rotate = rot;
        cs.FovY = bcd.cam.FovY;
        cs.DepthLevel = bcd.cam.DepthLevel;
        
        cs.TargetDistance = bcd.cam.TargetDistance;
        
        cs.NEAR_CLIP = bcd.cam.NEAR_CLIP;
        cs.FAR_CLIP = bcd.cam.FAR_CLIP;
    }
    
    
    /// <summary>
    /// Reports whether the entry for_id steps after ban_i begins with BANM_CAM_NEXT, meaning the
    /// camera sequence continues there. An index past the end returns false. The sum is only
    /// checked against the upper bound, so it must not be negative.
    /// </summary>
    public static bool bt_banm_camera_next(int ban_i, int for_id)
    {
        int i = ban_i + for_id;
        if (i < banm_camera_tbl.Length)
        {
            BANM_CAM_DATA bcd = banm_camera_tbl[i];
            if (bcd.banm[0] == BANM_CAM_NEXT)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Scans the table from the start and stops at the first entry whose banm list contains banm
    /// and whose character list fits actpara.no. It then fills cs through bt_banm_camera_calc and
    /// returns that index. A banm of 0, or no match, returns -1 and leaves cs untouched. Because
    /// the first match wins, a wildcard entry placed before a character-specific one for the same
    /// banm hides it.
    /// </summary>
    public static int bt_banm_camera_find(CameraSetting cs, ushort banm, SB_PARA actpara)
    {
        if (banm == 0)
        {
            return -1;
        }
        int i = 0;
        BANM_CAM_DATA bcd = null;
        while (i < banm_camera_tbl.Length)
        {
            bcd = banm_camera_tbl[i];
            for (int j = 0; j < bcd.banm.Length; j++)
            {
                if (bcd.banm[j] == banm)
                {
                    bool flag = false;
                    // A 0 in the first chara_no slot makes the entry match any character, and the
                    // list is not searched.
                    if (bcd.chara_no[0] == 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        for (int k = 0; k < bcd.chara_no.Length; k++)
                        {
                            if (bcd.chara_no[k] == actpara.no)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                    if (flag)
                    {
                        bt_banm_camera_calc(cs, i, actpara);
                        return i;
                    }
                }
            }
            
            i++;
        }
        
        return -1;
    }
    
    public static BTL_TOUJOUANIM bt_toujouanim(int N)
    {
        // The assert only checks the upper bound; a negative N is not caught by it.
        NN_ASSERTMSG(N < DATA.btl_toujouanim.Length, "ERR! bt_toujouanim()");
        return DATA.btl_toujouanim[N];
    }
    
    /// <summary>
    /// Gives how many times an area kind repeats its hit, with 1 for every kind not listed. For
    /// example, RNG_RENSYA_3, RNG_OGI_L3 and RNG_ENEMY_ALL3 all give 3.
    /// </summary>
    public static int bt_hani_cnt(EMC_HANI hani)
    {
        int result = 1;
        switch(hani)
        {
            case EMC_HANI.RNG_RENSYA_2:
            case EMC_HANI.RNG_ENEMY_ALL2:
            case EMC_HANI.RNG_EN_LL2:
                result = 2;
                break;
            case EMC_HANI.RNG_RENSYA_3:
            case EMC_HANI.RNG_OGI_L3:
            case EMC_HANI.RNG_ENEMY_ALL3:
                result = 3;
                break;
            case EMC_HANI.RNG_RENSYA_4:
            case EMC_HANI.RNG_ENEMY_ALL4:
                result = 4;
                break;
            case EMC_HANI.RNG_RENSYA_5:
                result = 5;
                break;
            case EMC_HANI.RNG_RENSYA_6:
                result = 6;
                break;
        }
        return result;
    }
    
    public static BattleChara bt_BattleChara(SB_PARA actpara)
    {
        // id is 1-based, so an empty slot (id 0) would index act[-1]; call this only for filled
        // slots.
        return bt_work.act[actpara.id - 1].chara;
    }
    
    private static bool is_back_enemy_type(int p0)
    {
        // bt_mons_create passes its entry type here to decide whether a monster is placed as a
        // back enemy.
        return p0 == 3 || p0 == 10;
    }
    
    
    /// <summary>
    /// Folds a player group into one of two placement areas: groups 0 and 3 go to area 0 and every
    /// other group to area 1. bt_pc_pos_update uses the result to index its two-element counters
    /// and bt_area_param.pc_area.
    /// </summary>
    public static int pc_group_area_type(int grp)
    {
        switch(grp)
        {
            case 0:
            case 3:
                return 0;
            default:
                return 1;
        }
    }
    
    public static void BattleCameraSetting(CameraSettingData camdata, CamOptionParam opt)
    {
        // bt_init later stores these same static objects into bt_work.cam_tbl.
        _CameraSettingData.@set(camdata);
        _CamOptionParam.set(opt);
    }
    
    /// <summary>
    /// Resets all battle state for a new fight. It builds a fresh BT_WORK, recreates every btl_para
    /// entry, clears the first 12 in_mons entries, and links each act slot to the btl_para entry at
    /// the same index. It then picks the stage camera and copies camera options into bt_work flags.
    /// The link loop indexes btl_para by act's length, so btl_para must be at least as long as act.
    /// </summary>
    public static void bt_init(bool viewer)
    {
        NN_ASSERTMSG(true, "キャラ種類タイプが変更になった？");
        // These two modes are saved before the reset and put back afterwards, because the new
        // BT_WORK would otherwise lose them.
        int _bt_mode = bt_work.bt_mode;
        int _msg_mode = bt_work.msg_mode;
        bt_work = new BT_WORK();
        bt_work.bt_mode = _bt_mode;
        bt_work.msg_mode = _msg_mode;
        bt_work.battle = true;
        bt_work.senjyo_cam = false;
        bt_work.senjyo_cam2 = false;
        bt_work.senjyo_cam2_sw = false;
        bt_work.back_enemy = false;
        bt_work.act_cam = false;
        bt_work.full_cam = false;
        bt_work._sys_msgU = false;
        bt_work.cam_push_id = -1;
        for (int i = 0; i < mm4.btl_para.Length; i++)
        {
            mm4.btl_para[i] = new SB_PARA();
            // A no of -1 marks an unused slot; bt_pc_pos_update skips earlier slots with that
            // value.
            mm4.btl_para[i].no = -1;
        }
        for (int i = 0; i < 12; i++)
        {
            DATA.in_mons[i].no = 0;
        }
        bt_work.viewer = viewer;
        for (int i = 0; i < bt_work.act.Length; i++)
        {
            bt_work.act[i].para = mm4.btl_para[i];
            mm4.btl_para[i].proc = 2;
        }
        mm4.btl_flg = 0;
        // The field's camera goes through btlcam_lottery first. If the result is 0, a value of 1 +
        // randi(6) is used instead, so Initialize never receives 0 from this path.
        int stage_camera = DATA.btlfld[bt_bg].camera;
        stage_camera = btlcam_lottery(stage_camera, -1);
        if (stage_camera == 0)
        {
            stage_camera = 1 + randi(6);
        }
        BattleScene.Initialize(stage_camera);
        bt_cam.cam_lot1_push = bt_work.cam_lot1;
        bt_cam.cam_lot2_push = bt_work.cam_lot2;
        bt_work.cam_tbl.cam = mm4._CameraSettingData;
        bt_work.cam_tbl.opt = mm4._CamOptionParam;
        // A nonzero mons_only option and the NORMAL_LOCK camera type each switch on a matching
        // bt_work flag for the rest of the battle.
        if (bt_work.cam_tbl.opt.mons_only != 0)
        {
            bt_work.mons_only_cam = true;
        }
        if (bt_work.cam_tbl.opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_NORMAL_LOCK)
        {
            bt_work.lock_cam = true;
        }
    }
    
    /// <summary>
    /// Per-frame battle coroutine. When paused it yields once and ends. Otherwise, while
    /// bt_work.battle is set, it handles the camera button, the escape state machine, per-actor
    /// timers, charm moves, knockback and shake, tank height, barrier effects and status effects.
    /// The camera, u_ts and BattleScene updates run on every unpaused call, even when battle is
    /// false.
    /// </summary>
    public static IEnumerator bt_update()
    {
        if (BattlePauseCheck())
        {
            yield return null;
            yield break;
        }
        
        // The message update's result is ignored; the empty block only discards it.
        if (!cmsg.btlmsg_update()){}
        if (bt_work.battle)
        {
            if (!BattleMMS.m_btl_go && BattleMMS.m_menu_open == false && !Menu.IsTutorial() && BattleMMS.m_camera_ok)
            {
                CameraChangeButton();
            }
            // bt_work.nigeru steps 1 → 2 → 0. In state 1, living group-0 characters among the
            // first 9 slots turn by -def_rot and play animation 109. Living group-0 slots among
            // the first 13 without noriori then begin a 20-frame move of +15 on x from keep_pos.
            // State 2 waits for those moves to end.
            if (bt_work.nigeru == 1)
            {
                bt_work.nigeru = 2;
                for (int i = 0; i < 9; i++)
                {
                    SB_PARA para = btl_para[i];
                    if (para.id != 0 && para.seizon != 0 && !para_sibou(para) && para.grp == 0)
                    {
                        // The cast assumes every living group-0 slot among the first 9 holds a
                        // BattlePc.
                        BattlePc pc = (BattlePc)bt_work.act[i].chara;
                        pc.SetAnim(109, AnimMode.ANIM_MODE_ONETIME);
                        pc.SetIdleAnimNo(109);
                        bt_chara_rot(para, -para.def_rot);
                    }
                }
                for (int i = 0; i < 13; i++)
                {
                    SB_PARA para = btl_para[i];
                    if (para.id != 0 && para.seizon != 0 && !para_sibou(para) && para.noriori == 0 && para.grp == 0)
                    {
                        // The actor is found through para.id - 1, not the loop index i.
                        BT_ACT act = bt_work.act[para.id - 1];
                        // 139520 is 131072 + 8192 + 256, so this also sets flag bit 256, which
                        // state 2 below waits on.
                        bset(ref para.flag, 139520u);
                        para.move_start_wait = 0;
                        para.move_frame = 0;
                        UnityEngine.Vector3 pos = act.keep_pos;
                        // pos2 and draw_pos start at the resting spot and pos becomes the
                        // destination, so the move runs from keep_pos to keep_pos + 15 on x.
                        act.pos2 = act.keep_pos;
                        act.draw_pos = act.pos2;
                        pos.x += 15f;
                        act.pos = pos;
                        para.move_frame_end = 20;
                    }
                }
            }
            else
            {
                if (bt_work.nigeru == 2)
                {
                    // The escape ends, and nigeru returns to 0, only once no qualifying slot still
                    // has flag bit 256 set.
                    bool flag = true;
                    for (int i = 0; i < 13; i++)
                    {
                        SB_PARA para = btl_para[i];
                        if (para.id != 0 && para.seizon != 0 && !para_sibou(para) && para.noriori == 0 && para.grp == 0 && btst(para.flag, 256u))
                        {
                            flag = false;
                        }
                    }
                    if (flag)
                    {
                        bt_work.nigeru = 0;
                    }
                }
            }
            for (int i = 0; i < bt_work.act.Length; i++)
            {
                SB_PARA para = bt_work.act[i].para;
                BattleChara chara = bt_work.act[i].chara;
                if (para.id != 0 && chara != null)
                {
                    // Both timers count down once per frame for every live actor. over_kill_time
                    // is the window bt_hani_target_Check uses to keep a defeated target
                    // selectable.
                    para.guard_time = (ushort)ZERO_CLAMP(((int)para.guard_time) - 1);
                    para.over_kill_time = (byte)ZERO_CLAMP(((int)para.over_kill_time) - 1);
                    // While jyotai bit 64 is set, an idle actor steps YUWAKU_MOVE along -x from
                    // keep_pos, facing def_rot. flag2 bit 128 is set at the same time, so this
                    // start runs once per spell.
                    if (btst(para.jyotai, 64u))
                    {
                        if (!btst(para.flag2, 128u) && IsIdleBTLM(para.id, false))
                        {
                            bset(ref para.flag2, 128u);
                            BT_ACT act = bt_work.act[para.id - 1];
                            bt_chara_rot(para, para.def_rot);
                            bset(ref para.flag, 8448u);
                            para.move_start_wait = 0;
                            para.move_frame = 0;
                            UnityEngine.Vector3 pos = act.keep_pos;
                            act.pos2 = act.keep_pos;
                            act.draw_pos = act.pos2;
                            pos.x -= BT_WORK.YUWAKU_MOVE;
                            act.pos = pos;
                            para.move_frame_end = 20;
                            act.chara.SetAnim(109, AnimMode.ANIM_MODE_ONETIME);
                            act.chara.SetIdleAnimNo(109);
                            bset(ref act.para.flag2, 32u);
                        }
                    }
                    else
                    {
                        // After jyotai bit 64 clears, an actor still carrying flag2 bit 128 walks
                        // back from the offset spot to keep_pos facing -def_rot. 8448 is 8192 +
                        // 256, so the set bit 256 keeps this from restarting while that move runs.
                        if (btst(para.flag2, 128u) && !btst(para.flag, 256u))
                        {
                            BT_ACT act = bt_work.act[para.id - 1];
                            bt_chara_rot(para, -para.def_rot);
                            bset(ref para.flag, 8448u);
                            para.move_start_wait = 0;
                            para.move_frame = 0;
                            UnityEngine.Vector3 pos = act.keep_pos;
                            pos.x -= BT_WORK.YUWAKU_MOVE;
                            act.pos2 = pos;
                            act.draw_pos = act.pos2;
                            act.pos = act.keep_pos;
                            para.move_frame_end = 20;
                            act.chara.SetAnim(109, AnimMode.ANIM_MODE_ONETIME);
                            act.chara.SetIdleAnimNo(109);
                            bset(ref act.para.flag2, 32u);
                        }
                    }
                    // A pending flag2 bit 2 starts bt_act_nigeru once the actor is idle and is
                    // cleared straight away. On that frame the knockback and shake below are
                    // skipped.
                    if (btst(para.flag2, 2u) && IsIdleBTLM(para.id, false))
                    {
                        bt_act_nigeru(para);
                        bclr(ref para.flag2, 2u);
                    }
                    else
                    {
                        // Knockback takes precedence over shake. Phase 0 applies shot_mv and cuts
                        // it to 10% each frame. For example, a step of length 5 moves 5, then 0.5,
                        // and then drops to 0.05, below 0.2, which switches to phase 1 with a 0.1
                        // step aimed at pos_tmp.
                        if (para.vib_time != 0 || para.shot_mv != UnityEngine.Vector3.zero)
                        {
                            UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
                            UnityEngine.Vector3 zero = UnityEngine.Vector3.zero;
                            UnityEngine.Vector3 delta;
                            if (para.shot_mv != UnityEngine.Vector3.zero)
                            {
                                pos = chara.GetModel().GetPos();
                                if (para.shot_proc == 0)
                                {
                                    pos += para.shot_mv;
                                    para.shot_mv *= 0.1f;
                                    if (para.shot_mv.magnitude < 0.2f)
                                    {
                                        para.shot_proc = 1;
                                        delta = para.pos_tmp - pos;
                                        delta.Normalize();
                                        para.shot_mv = delta * 0.1f;
                                    }
                                }
                                else
                                {
                                    // Phases 1 to 5 hold still for five frames. From phase 6 the
                                    // actor moves toward pos_tmp, gaining 0.1 per frame up to 0.5,
                                    // and stops once the remaining distance is no longer than the
                                    // step.
                                    if (para.shot_proc < 6)
                                    {
                                        para.shot_proc++;
                                    }
                                    else
                                    {
                                        pos += para.shot_mv;
                                        float speed_max = 0.5f;
                                        delta = para.pos_tmp - pos;
                                        if (delta.magnitude <= para.shot_mv.magnitude)
                                        {
                                            para.shot_proc = 0;
                                            para.shot_mv = UnityEngine.Vector3.zero;
                                        }
                                        else
                                        {
                                            delta.Normalize();
                                            para.shot_mv += delta * 0.1f;
                                            if (para.shot_mv.magnitude > speed_max)
                                            {
                                                para.shot_mv = delta * speed_max;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (para.vib_time != 0)
                                {
                                    // With no knockback, shake jitters the actor around pos_tmp
                                    // along a direction taken from its Y rotation, with a random
                                    // signed scale.
                                    rot_pos(out delta, zero, chara.Rot.y, 1f);
                                    pos = para.pos_tmp;
                                    pos += delta * ((randf() - 0.5f) * 0.7f);
                                }
                            }
                            para.vib_time = (byte)ZERO_CLAMP(((int)para.vib_time) - 1);
                            // Once both shake and knockback have finished, the actor snaps exactly
                            // back to pos_tmp, so no jitter offset is left behind.
                            if (para.vib_time == 0 && para.shot_mv == UnityEngine.Vector3.zero)
                            {
                                pos = para.pos_tmp;
                            }
                            chara.SetPos(pos);
                        }
                    }
                    {
                        // This pos is also where a new barrier effect is spawned below. A defeated
                        // tank rider is dropped to y 0 with its tank child at the origin.
                        // Otherwise an actor below PTankHeight is raised to PTankHeight * Scale.y,
                        // and the tank child is offset down by PTankHeight.
                        UnityEngine.Vector3 pos = chara.GetModel().GetPos();
                        if (chara.PTankChara != null && para_sibou(para))
                        {
                            chara.SetPos(pos.x, 0f, pos.z);
                            chara.PTankChara.SetPos(0f, 0f, 0f);
                        }
                        else
                        {
                            if (pos.y < chara.PTankHeight)
                            {
                                pos.y = chara.PTankHeight * chara.Scale.y;
                                chara.SetPos(pos);
                                if (chara.PTankChara != null)
                                {
                                    chara.PTankChara.SetPos(0f, -chara.PTankHeight, 0f);
                                }
                            }
                        }
                        // Result 1 creates the barrier effect once and keeps it in chara.baria,
                        // and 2 removes it. Any other value leaves the current state alone.
                        switch (bt_baria_check(para))
                        {
                            case 1:
                                if (chara.baria == null)
                                {
                                    BattleEffect eff = BattleScene.CreateEffect(EFS(17), pos, AnimMode.ANIM_MODE_DEFAULT, null, null);
                                    chara.baria = eff;
                                    eff.SetRot(0f, chara.Rot.y, 0f);
                                }
                                break;
                            case 2:
                                if (chara.baria != null)
                                {
                                    BattleScene.RemoveEffectModel(chara.baria, true);
                                    chara.baria = null;
                                }
                                break;
                        }
                    }
                    chara.EfsChange(GetStatusEffectNo(para));
                    if (para.kyodaika != 0 || btst(para.flag, 134217728u))
                    {
                        KyodaikaUpdate(i);
                    }
                    // KiraSet runs only once per character: after the first call chara.kira is no
                    // longer null.
                    if (para.kira != 0 && chara.toujyou_f != 0 && chara.kira == null)
                    {
                        chara.KiraSet();
                    }
                }
            }
            UpdateDamageNum(bt_work.dmgPrint);
            UpdateParamState(bt_work.prmPrint);
            bt_work.update_frame++;
        }
        // These run on every unpaused call, even once bt_work.battle is false.
        bt_cam_update(false);
        u_ts.update();
        // Waits for BattleScene.Update to finish before this frame's coroutine ends.
        yield return GL.StartCoroutine(BattleScene.Update());
    }
    
    /// <summary>
    /// Counts act slots whose para has a positive act_smp, leaving out any slot whose id equals the
    /// given id.
    /// </summary>
    public static int bt_action_count(int id)
    {
        int cnt = 0;
        for (int i = 0; i < bt_work.act.Length; i++)
        {
            if (bt_work.act[i].para.id != id && bt_work.act[i].para.act_smp > 0)
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Returns 1 while anything still blocks the next step and 2 when all is settled. It checks in
    /// turn a running kigan, pending effects, camera animation, any non-idle actor and blocking
    /// effects. idelCheckCnt counts consecutive busy calls, adds log output once it passes
    /// F_V02_AVVI_GF, and resets only on a return of 2.
    /// </summary>
    public static int bt_action()
    {
        if (bt_work.kigan != null && bt_work.kigan_proc != -1)
        {
            if (bt_work.idelCheckCnt > F_V02_AVVI_GF)
            {
                Debug.Log("..kigan");
            }
            bt_work.idelCheckCnt += 1;
            return 1;
        }
        // A negative count is reset to 0, and mark is called. The next check then sees 0 and does
        // not block on it.
        if (bt_work.eff_smp < 0)
        {
            bt_work.eff_smp = 0;
            mark();
        }
        if (bt_work.eff_smp != 0)
        {
			if (bt_work.idelCheckCnt > F_V02_AVVI_GF)
            {
                Debug.LogWarning("bt_work.eff_smp : " + bt_work.eff_smp + "(" + bt_work.idelCheckCnt);
            }
            bt_work.idelCheckCnt += 1;
            return 1;
        }
        if (btl_cam_is_anim(true))
        {
			bt_work.idelCheckCnt++;
			if (bt_work.idelCheckCnt > F_V02_AVVI_GF)
			{
				Debug.Log("btl_cam_is_anim : (" + bt_work.idelCheckCnt);
			}
			Debug.LogWarning("btl_cam_is_anim");
			return 1;
        }
        for (int i = 0; i < bt_work.act.Length; i++)
        {
            // IsIdleBTLM takes the 1-based id, so slot i is passed as i + 1.
            if (!IsIdleBTLM((byte)(i + 1), false))
            {
				bt_work.idelCheckCnt++;
				if (bt_work.idelCheckCnt > F_V02_AVVI_GF)
				{
					Debug.Log("IsIdleBTLM id:" + (i + 1));
				}
				
				Debug.LogWarning("IsIdleBTLM:" + i + ":" + bt_work.act[i].chara.GetName());
				return 1;
            }
        }
        if (bt_work.eff_block_smp != 0)
        {
			bt_work.idelCheckCnt++;
			if (bt_work.idelCheckCnt > F_V02_AVVI_GF)
			{
				Debug.LogWarning("bt_work.eff_block_smp : " + bt_work.eff_block_smp + "(" + bt_work.idelCheckCnt);
			}
            return 1;
        }
		
		bt_work.idelCheckCnt = 0;
        return 2;
    }
    /// <summary>
    /// Reduces btl_flg to one value by fixed priority: bit 2, bit 4, the bchk test with mask 3,
    /// then 8, 16, 64, 32 and 1. 64 is checked ahead of 32. For example, with both 2 and 4 set the
    /// result is 2. A nonzero btl_flg matching none of these calls mark, asserts, and then returns
    /// 0 like an empty btl_flg.
    /// </summary>
    private static int btl_flg_priority_get()
    {
        if (btl_flg != 0)
        {
            if (btst((uint)btl_flg, 2))
            {
                return 2;
            }
            if (btst((uint)btl_flg, 4))
            {
                return 4;
            }
            if (bchk((uint)btl_flg, 3u))
            {
                return 3;
            }
            if (btst((uint)btl_flg, 8))
            {
                return 8;
            }
            if (btst((uint)btl_flg, 16))
            {
                return 16;
            }
            if (btst((uint)btl_flg, 64))
            {
                return 64;
            }
            if (btst((uint)btl_flg, 32))
            {
                return 32;
            }
            if (btst((uint)btl_flg, 1))
            {
                return 1;
            }
            mark();
            NN_ASSERTMSG(false, "btl_flg : 未知のフラグ");
        }
        return 0;
    }
    
    /// <summary>
    /// A slot with nonzero noriori acts through the slot at its tank_i, and any other slot acts as
    /// itself.
    /// </summary>
    public static SB_PARA bt_active_para(SB_PARA actpara)
    {
        if (actpara.noriori != 0)
        {
            return mm4.btl_para[actpara.tank_i];
        }
        return actpara;
    }
    
    /// <summary>
    /// Places up to four players and their tanks. The first pass counts players and tanks per area;
    /// the second pass sets the starting z for each area and steps along z for each placement. Each
    /// player always goes to act[i]. Its tank is placed only if it has a tank_i and either rides or
    /// is in group 3 or 4. A tank shared with an earlier riding player is placed only once.
    /// </summary>
    public static void bt_pc_pos_update()
    {
        int[] area_cnt = new int[2];
        int[] tank_cnt = new int[2];
        int[] pc_len = new int[4];
        int[] tank_len = new int[4];
        for (int i = 0; i < 4; i++)
        {
            if (DATA.in_player[i].no >= 0)
            {
                SB_PARA para = mm4.btl_para[i];
                int grp = mm4.pc_group_area_type(DATA.in_player[i].grp);
                bool f = false;
                if (para.tank_i >= 0)
                {
                    if (para.noriori != 0 || DATA.in_player[i].grp == 3 || DATA.in_player[i].grp == 4)
                    {
                        f = true;
                    }
                }
                pc_len[i] = (tank_len[i] = -1);
                if (f)
                {
                    int j;
                    // Stops at the first earlier used slot that rides the same tank; reaching j ==
                    // i means no earlier rider owns it.
                    for (j = 0; j < i; j++)
                    {
                        if (mm4.btl_para[j].no != -1)
                        {
                            if (mm4.btl_para[i].tank_i == mm4.btl_para[j].tank_i && mm4.btl_para[j].noriori != 0)
                            {
                                break;
                            }
                        }
                    }
                    if (j == i)
                    {
                        tank_len[i] = (int)para.tank_i;
                        tank_cnt[grp]++;
                    }
                }
                pc_len[i] = i;
                area_cnt[grp]++;
            }
        }
        float zlen_pc1 = -bt_area_param.pc_area[0].z;
        float zlen_pc2 = -bt_area_param.pc_area[1].z;
        // The start is zlen/2 - count*zlen/2. For example, with zlen 10 and 3 players this gives
        // -10, which becomes -5 after the shift below, so the players land at z -5, 5 and 15.
        float[] bzpc_op = new float[]
        {
            zlen_pc1 / 2f - ((float)((float)area_cnt[0] * zlen_pc1) / 2f),
            zlen_pc2 / 2f - ((float)((float)area_cnt[1] * zlen_pc2) / 2f)
        };
        float[] bztan_op = new float[]
        {
            zlen_pc1 / 2f - ((float)((float)tank_cnt[0] * zlen_pc1) / 2f),
            zlen_pc2 / 2f - ((float)((float)tank_cnt[1] * zlen_pc2) / 2f)
        };
        for (int k = 0; k < 2; k++)
        {
            // When the player and tank counts have the same parity, tanks start half a step lower.
            // For example, with 2 players, 2 tanks and zlen 10, the tank start goes -5 → -10, then
            // -5 after the shift below.
            if ((area_cnt[k] & 1) == (tank_cnt[k] & 1))
            {
                bztan_op[k] -= zlen_pc1 * 0.5f;
            }
        }
        // Both areas shift by half of zlen_pc1, and each placement below advances by zlen_pc1.
        bzpc_op[0] += zlen_pc1 * 0.5f;
        bztan_op[0] += zlen_pc1 * 0.5f;
        bzpc_op[1] += zlen_pc1 * 0.5f;
        bztan_op[1] += zlen_pc1 * 0.5f;
        for (int l = 0; l < 4; l++)
        {
            if (DATA.in_player[l].no >= 0)
            {
                int grp = mm4.pc_group_area_type(DATA.in_player[l].grp);
                int xt;
                // Area 0 stands on +x and area 1 on -x. Tanks sit a further pc_area.y out, at y 0,
                // while players sit at their PTankHeight.
                if (grp == 0)
                {
                    xt = 1;
                }
                else
                {
                    xt = -1;
                }
                int x = xt;
                if (pc_len[l] >= 0)
                {
                    bt_work.act[pc_len[l]].pos = new UnityEngine.Vector3((float)x * bt_area_param.pc_area[grp].x, bt_work.act[pc_len[l]].chara.PTankHeight, bzpc_op[grp]);
                    // keep_pos and draw_pos are set equal to pos, so the actor starts with no
                    // pending move.
                    bt_work.act[pc_len[l]].keep_pos = (bt_work.act[pc_len[l]].draw_pos = bt_work.act[pc_len[l]].pos);
                    bzpc_op[grp] += zlen_pc1;
                }
                if (tank_len[l] >= 0)
                {
                    bt_work.act[tank_len[l]].pos = new UnityEngine.Vector3((float)x * (bt_area_param.pc_area[grp].x + bt_area_param.pc_area[grp].y), 0f, bztan_op[grp]);
                    bt_work.act[tank_len[l]].keep_pos = (bt_work.act[tank_len[l]].draw_pos = bt_work.act[tank_len[l]].pos);
                    bztan_op[grp] += zlen_pc1;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the first empty slot (id 0) among 13 to 22, or -1 when all are taken. Slots below 13
    /// are never returned.
    /// </summary>
    public static int bt_btl_para_mons_id()
    {
        int first_mons = 13;
        int i;
        for (i = first_mons; i < 23; i++)
        {
            if (btl_para[i].id == 0)
            {
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Creates the enemy model for slot i. An empty slot gets fresh parameters through bt_btl_para
    /// and Mons_Para_Set, takes t as ent_zokusei, and gains flag bit 64 when it is a back enemy. A
    /// filled slot keeps its parameters but clears die_frame and over_kill_time, and changes ori_no
    /// only if the new monster's Zukan differs. Either way, rotation, size, position and layer are
    /// set from the new model.
    /// </summary>
    public static void bt_mons_create(int i, int mons_no, byte t, UnityEngine.Vector3 v)
    {
        SB_PARA actpara = btl_para[i];
        BattleEnemy enemy = BattleScene.CreateEnemy(mons_no);
        int back = (is_back_enemy_type(t)) ? 1 : 0;
        bool exists = actpara.id != 0 && true;
        if (back != 0)
        {
            bt_work.back_enemy = true;
        }
        // mons_no is replaced by the id the created model reports, and all later lookups use that
        // value.
        mons_no = enemy.GetMonId();
        GDCMonData mon_data = new GDCMonData(mons_no);
        if (!exists)
        {
            bt_btl_para(i, (int)mons_no, 1);
            if (back != 0)
            {
                bset(ref actpara.flag, 64u);
            }
        }
        bt_work.act[i].chara = enemy;
        if (!exists)
        {
            Mons_Para_Set(i);
            actpara.ent_zokusei = t;
        }
        else
        {
            GDCMonData ori_data = new GDCMonData(actpara.ori_no);
            if (mon_data.Zukan != ori_data.Zukan)
            {
                actpara.ori_no = (short)mons_no;
            }
            actpara.die_frame = 0;
            actpara.over_kill_time = 0;
        }
        BTL_TOUJOUANIM toujou_anim = bt_toujouanim((int)mon_data.Toujyou_type);
        actpara.stay_no = toujou_anim.mot2;
        byte kyodaika = actpara.kyodaika;
        if (kyodaika != 0)
        {
            GameObject2 model = enemy.GetModel();
            switch (kyodaika)
            {
                // For kyodaika 5, kabe_max becomes the number of consecutive animation indices
                // found from 1. For example, if indices 1 to 4 exist and 5 does not, kabe_max is
                // 4.
                case 5:
                    for (int motionIndex = 1; ; motionIndex++)
                    {
                        if (!model.AnimIndexFind(motionIndex))
                        {
                            actpara.kabe_max = (byte)(motionIndex - 1);
                            break;
                        }
                    }
                    break;
            }
        }
        // The default rotation depends on whether this is a back enemy. It is kept as def_rot,
        // which the escape and charm moves in bt_update turn by.
        float y = bt_default_rot(actpara, back != 0);
        bt_chara_rot(actpara, y);
        actpara.def_rot = y;
        actpara.size = enemy.Scale.x;
        enemy.SetPos(v);
        // Position is read back from the model after SetPos, so keep_pos and pos match where the
        // model actually is.
        bt_work.act[i].keep_pos = (bt_work.act[i].pos = enemy.GetModel().GetPos());
        // These two monster numbers switch on bt_work.full_cam.
        switch (mons_no)
        {
            case 10644:
            case 10648:
                bt_work.full_cam = true;
                break;
        }
        MonsterLayer1Move(1f, i);
        enemy.SetParaIdx(i);
    }
    

    /// <summary>
    /// Returns layer 1 for Syuzoku values 1, 2 and 18, and layer 0 for every other value.
    /// </summary>
    internal static int bt_getLayer(GDCMonData mon_data)
    {
        int result = 0;
        switch (mon_data.Syuzoku)
        {
            case 1:
            case 2:
            case 18:
                result = 1;
                break;
        }
        return result;
    }
}
