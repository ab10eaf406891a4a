/*
 * Drives the battle camera one frame at a time by writing the look point (CurrentCamera.TargetPos)
 * and the camera point (CurrentCamera.Rotate, measured by distance from eff_pos like any point)
 * for menus, wide views and scripted attack shots. Most numbered shots start with
 * DEFAULT_VARIABLE, which pulls actors, positions and angles out of the lw work and may end the
 * frame early. They then run a step machine keyed on lw.proc and finish with mm4.work_end_update.
 * lw.frame times a step, and lw.work and lw.work2 carry per-shot values between frames. With
 * banm_cam_idx at -1 the shot places the camera itself; otherwise several shots only time their
 * steps and leave placement to the camera animation.
 */
using System;
using UnityEngine;

/*
 * 
 * アニメーションしない単純なカメラ制御。
 * 
*/

public class BT_CAM : mm4
{
    /// <summary>
    /// clr and set never replace this object; they hand a source to its own set method, so any
    /// other holder of this reference sees the new contents.
    /// </summary>
    public BT_CAM_SETTING setting = new BT_CAM_SETTING();
    /// <summary>
    /// The per-shot work: proc is the step each shot switches on, with -1 and lower used as end
    /// steps, and frame is a step timer that shots reset to 0 when they change step. work and work2
    /// are scratch vectors whose meaning differs per shot: a distance in type 05, an orbit angle in
    /// types 12 and 23, a view point in types 13 and 15, and the last user position in type 21.
    /// </summary>
    public BCAM_ANIM_WORK lw = new BCAM_ANIM_WORK();        // ローカルワーク

    public BT_EFF eff;                        // 演出実行ロジック

    public BT_ACT user;                       // 使用者
    public BT_ACT tgt;                        // 対象者
    public int user_id;                       // 使用者ID
    public int tgt_id;            // 対象者ID
    public UnityEngine.Vector3 eff_pos = Vector3.zero;  // 演出座標
    public UnityEngine.Vector3 eff_st = Vector3.zero;    // 演出始点
    public UnityEngine.Vector3 eff_ed = Vector3.zero;    // 演出終点
    /// <summary>
    /// Filled only by DEFAULT_VARIABLE from lw, so shots that do not call it (menu, wide, shotlook,
    /// vs, zoom, 31) never refresh these angles.
    /// </summary>
    float user_rot;                            // 使用者角度
    float tgt_rot;                         // 対象者角度

    public bool rush;                      // 突進フラグ
    /// <summary>
    /// Refreshed from lw on every DEFAULT_VARIABLE call, before the shot's switch reads them.
    /// </summary>
    public Vector3 user_pos;               // 使用者座標
    public Vector3 tgt_pos;                // 対象者座標
    /// <summary>
    /// Bits used here: 4 is set by shotlook, 8 by vs, 32 is held by types 13 and 15 through their
    /// long middle steps, and 128 is tested by DEFAULT_VARIABLE to skip the whole frame.
    /// </summary>
    public uint flag;                      // 制御フラグ
    public int frame;                      // 経過フレーム
    public int prio;                        // カメラ優先度
    public int eff_done_frame;               // 演出終了フレーム
    /// <summary>
    /// -1 means no camera animation in types 16 to 20 and 25 to 30. Type 17 passes this value to
    /// bt_banm_camera_next and uses value + 1 as the index of the next segment it blends toward.
    /// </summary>
    public int banm_cam_idx;                 // カメラアニメの番号

    public BT_CAM()
    {

    }

    /// <summary>
    /// Resets only eff, setting and lw. The ids, positions, flag, frame, prio, eff_done_frame and
    /// banm_cam_idx keep their old values, so a full restart must set those separately.
    /// </summary>
    public void clr()
    {
        eff = null;              // 演出実行ロジック
        setting.set(new BT_CAM_SETTING());           // カメラ制御設定
        lw.set(new BCAM_ANIM_WORK());                // ローカルワーク
    }

    /// <summary>
    /// The copy shares the same eff reference. user, tgt, the two positions and the two angles are
    /// not copied; the copy picks them up from its lw on its next DEFAULT_VARIABLE call.
    /// </summary>
    public void set(BT_CAM a)
    {
        this.eff = a.eff;                // 演出実行ロジック
        this.setting.set(a.setting);           // カメラ制御設定
        this.lw.set(a.lw);                // ローカルワーク

        this.user_id = a.user_id;                // 使用者ID
        this.tgt_id = a.tgt_id;                // 対象者ID
        this.eff_pos = a.eff_pos;              // 演出座標
        this.eff_st = a.eff_st;                // 演出始点
        this.eff_ed = a.eff_ed;                // 演出終点
        this.rush = a.rush;                // 突進フラグ
        this.flag = a.flag;                // 制御フラグ
        this.frame = a.frame;                // 経過フレーム
        this.prio = a.prio;                // カメラ優先度
        this.eff_done_frame = a.eff_done_frame;     // 演出終了フレーム
        this.banm_cam_idx = a.banm_cam_idx;     // カメラアニメの番号
    }

    /// <summary>
    /// Shared start for the numbered shots. It returns true when the shot must return at once,
    /// either because flag bit 128 is set or because last_end reports the end after the parameter
    /// and animation updates. It returns false when the shot should run its switch and then call
    /// work_end_update.
    /// </summary>
    public bool DEFAULT_VARIABLE()
    {
        // cm is only another name for this, so writes through cm and through this reach the same
        // fields.
        BT_CAM cm = this;
        // Flag bit 128 stops the per-frame update entirely; every scripted shot that calls this
        // returns straight away while it is set.
        if (mm4.btst(cm.flag, 128))
        {
            return true;
        }

        mm4.work_update(cm, cm.lw);

        // The positions and actors are copied from the work after work_update, so the shots below
        // must read these fields and never read lw directly before this call.
        this.eff = cm.lw.eff;
        this.user = cm.lw.user;
        this.tgt = cm.lw.tgt;
        this.user_pos = cm.lw.user_pos;
        this.tgt_pos = cm.lw.tgt_pos;
        this.user_rot = cm.lw.user_rot;
        this.tgt_rot = cm.lw.tgt_rot;

        // Both updates run before the shot's switch, so anything the shot writes to CurrentCamera
        // is written after them within the same frame.
        mm4.bt_cam_param_update(cm);
        mm4.banim_update(cm);

        // When last_end reports the end, the caller returns before its own switch and skips
        // work_end_update for that frame.
        if (mm4.last_end(cm))
        {
            return true;
        }

        return false;
    }

    //通常メニュー
    public void bt_cam_type_menu()
    {
        // Does not call DEFAULT_VARIABLE, so no positions or angles are refreshed. Nothing here
        // advances cm.frame, so the frame-0 parameter update depends on whoever changes frame.
        BT_CAM cm = this;

        if (cm.frame == 0)
        {
            mm4.bt_cam_param_update(cm);
        }
        // Passes null, as wide and zoom do; shotlook and vs pass cm.
        mm4.bt_cam_lookat_update(null);
    }

    // 広く表示
    public void bt_cam_type_wide()
    {
        // A three-way timer on cm.frame. A restart (frame 0 or wide_chage_on) picks a new hold
        // length and a new framing. The hold ends once frame reaches wide_change, and in between
        // only the parameter update runs. The lookat update at the end runs on every path,
        // including the branch that does nothing.
        BT_CAM cm = this;

        // With a subjective PC or enemy camera type during a turn the wide view is left alone,
        // because resetting it would show the player far away.
        if ((mm4.zshift_pcAB(mm4.cam_sys.cam_opt.Type)
                || mm4.zshift_eneAB(mm4.cam_sys.cam_opt.Type)) && mm4.bt_work.turn)
        {
            // なにもしない
            //プレイヤーを主観カメラでなにもしないと遠くに表示される
        }
        else if (cm.frame == 0 || mm4.cam_actor.wide_chage_on)
        {
            // The restart forces frame back to 0 and clears the request. The new wide_change is
            // the frame at which the next restart is asked for. For example, if randi(30) returns
            // 12, the hold ends at frame 192.
            cm.frame = 0;
            mm4.cam_actor.wide_chage_on = false;
            // The default FOV is read before the groups are chosen and written to FovMove
            // afterwards, so every restart eases the FOV back to its default.
            var wk = mm4.cam_actor.FovDefault;
            if (mm4.cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE && mm4.bt_work.turn)
            {
                // 主観かつターンならPCのモデルを中央近づける
                mm4.cam_actor.wide_change = 120 + mm4.randi(90);
                // In the subjective view the PC group is excluded from the framing so the monsters
                // fill the screen.
                mm4.bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_PC, false);
                mm4.bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_MONS, true);
            }
            else
            {
                mm4.cam_actor.wide_change = 180 + mm4.randi(30);
                mm4.bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_PC, true);
                mm4.bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_MONS, true);
            }
            mm4.cam_actor.FovMove = wk;
        }
        else if (cm.frame >= mm4.cam_actor.wide_change)
        {
            // Only raises the request; the next call then takes the restart branch, rolls a new
            // length and re-picks the groups.
            mm4.cam_actor.wide_chage_on = true;
        }
        else
        {
            // Between restarts the framing groups stay as the last restart set them.
            mm4.bt_cam_param_update(cm);
        }
        mm4.bt_cam_lookat_update(null);
    }

    //処理なし：ターン終わったらこれがつく
    // ターン時：カメラが変わって対象を見つめるカメラ
    public void bt_cam_type_shotlook()
    {
        BT_CAM cm = this;


        // エフェクト情報クリア
        mm4.bset(ref cm.flag, 4);
        // Every call sets the FOV target to 70% of the default. For example, 60 becomes 42.
        // Nothing here clears flag bit 4, which is set again on each call.
        mm4.cam_actor.FovMove = mm4.cam_actor.FovDefault * 0.7f;
        mm4.bt_cam_param_update(cm);
        mm4.bt_cam_lookat_update(cm);
        // The return value changes nothing in this method.
        if (mm4.last_end(cm))
        {
        }
    }

    // VS表示
    public void bt_cam_type_vs()
    {
        BT_CAM cm = this;

        // Same pattern as shotlook but with flag bit 8 and 80% of the default FOV, e.g. 60 becomes
        // 48, and without the last_end call.
        mm4.bset(ref cm.flag, 8);
        mm4.cam_actor.FovMove = mm4.cam_actor.FovDefault * 0.8f;
        mm4.bt_cam_param_update(cm);
        mm4.bt_cam_lookat_update(cm);
    }

    // 追い込み
    public void bt_cam_type_zoom()
    {
        BT_CAM cm = this;

        // Identical in behaviour to the menu shot: one parameter update at frame 0, then lookat
        // with null every frame.
        if (cm.frame == 0)
        {
            mm4.bt_cam_param_update(cm);
        }
        mm4.bt_cam_lookat_update(null);
    }

    /* ------------------------------------------------------------------------ *
     * 
     *  物理系演出用のカメラ
     * 
     * ------------------------------------------------------------------------ */


    public void bt_cam_type_01()
    {
        // Steps: 0 places the camera behind the user, 1 waits for the effect to start, 2 eases the
        // look point onto the effect over four frames, and 3 pins the look point to the effect.
        // The hit kick after the switch runs on every step.
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // This method never assigns -1 to proc; when proc arrives at -1 from elsewhere, only the
        // look point keeps following the effect.
        switch (lw.proc)
        {
            case 0:
                {
                    // The camera side is picked at random, 200 or 160 degrees, either side of
                    // straight behind the user relative to its facing.
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(200) : mm4.ANG_ROT(160);
                    lw.rot = rot;
                    mm4.CurrentCamera.TargetPos = user_pos;
                    // A negative distance puts the camera on the opposite side of the rotation;
                    // the offset grows with the user's hit radius, e.g. radius 2 gives -(2.8+3) =
                    // -5.8.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, -user.chara.Hit1Radius * 1.4f - 3);
                    // The heights scale with the user's hit height: with Hit1Size.y of 4 the two
                    // offsets are -1.0 and -0.8.
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * 0.25f, user_pos, -user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                }
                break;
            case 1:
                // The shot waits here until the effect has started counting frames; if eff is null
                // it stays in this step.
                if (eff != null && eff.frame != 0)
                {
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case 2:
                {
                    // The target eases in over four frames: r is 0, 0.25, 0.5, 0.75, 1 as lw.frame
                    // runs 0 to 4.
                    float r = mm4.EZ_CLAMP(0.25f * lw.frame, 0, 1);
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, r);
                    // NEAR_CLIP_DEFAULT is reused here as the blend factor for moving the camera
                    // point toward the effect.
                    mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, eff_pos, mm4.NEAR_CLIP_DEFAULT);

                    // lw.frame was reset to 0 on entering this step, so the step lasts until the
                    // frame count reaches 4, the frame on which r reaches 1.
                    if (lw.frame >= 4)
                    {
                        lw.proc = 3;
                        lw.frame = 0;
                    }
                }
                break;
            case 3:
                // Because step 2 ended with r at 1, snapping the look point straight to eff_pos
                // here does not jump.
                mm4.CurrentCamera.TargetPos = eff_pos;

                // Until the hit, step 3 leaves the camera point where step 2 left it; after the
                // hit it chases the effect at 20% a frame, held outside the 3-unit radius.
                if (lw.hit_init)
                {
                    mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, eff_pos, 0.2f);
                    // Keeps the camera at least 3 units from the effect so it never passes through
                    // it; a camera inside the radius is pushed out along the same direction.
                    if (math.DistanceSquare(mm4.CurrentCamera.Rotate, eff_pos) < 3 * 3)
                    {
                        mm4.CurrentCamera.Rotate = eff_pos + mm4.Normalize(mm4.CurrentCamera.Rotate - eff_pos) * 3;
                    }
                }
                break;

            case -1:
                mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, 0.2f);
                break;
        }
        // Runs once, on the first frame the effect reports bit 1024: it stores a unit kick away
        // from the effect, which then decays by 0.7 each frame (1, 0.7, 0.49 …).
        if (!lw.hit_init && eff != null && mm4.btst(eff.flag, 1024u))
        {
            // ヒットにあわせて視線を動かす
            lw.mv = mm4.Normalize(mm4.CurrentCamera.Rotate - eff_pos);
            // hit_init stays true until lw is reset, so the kick direction is taken once per shot.
            lw.hit_init = true;
        }
        // mv is zero until the hit, so this adds nothing before it. After it, the added offsets 1,
        // 0.7, 0.49 … sum to at most about 3.33 units, since 1 / (1 - 0.7) ≈ 3.33.
        mm4.CurrentCamera.Rotate += lw.mv;
        lw.mv *= 0.7f;
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_02()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(200) : mm4.ANG_ROT(160);
                    lw.rot = rot;
                    mm4.CurrentCamera.TargetPos = user_pos;
                    // Closer than type 01: with Hit1Radius of 2 the distance is -(2.4 + 2) = -4.4,
                    // against -5.8 there.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, -user.chara.Hit1Radius * 1.2f - 2);
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * 0.25f, user_pos, -user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                }
                break;
            case 1:
                if (eff != null && eff.frame != 0)
                {
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case 2:
                {
                    // A slow 5% pan over 15 frames before the faster follow in step 3.
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, 0.05f);
                    // lw.frame was reset when the effect started, so the slow pan lasts until 15
                    // frames after that.
                    if (lw.frame >= 15)
                    {
                        lw.proc = 3;
                        lw.frame = 0;
                    }
                }
                break;
            case 3:
                {
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, 0.2f);
                    // After the hit the camera point is no longer eased here and moves only by the
                    // decaying mv kick below, while the look point keeps its 20% follow.
                    if (!lw.hit_init)
                    {
                        // ヒット前は止まった時の視線
                        mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, eff_pos, 0.2f);
                        // The same minimum-distance rule as type 01, but with a radius of 6, and
                        // applied only until the hit arrives.
                        if (math.DistanceSquare(mm4.CurrentCamera.Rotate, eff_pos) < 6 * 6)
                        {
                            mm4.CurrentCamera.Rotate = eff_pos + mm4.Normalize(mm4.CurrentCamera.Rotate - eff_pos) * 6;
                        }
                    }
                }
                break;

            case -1:
                mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, 0.2f);
                break;
        }

        if (!lw.hit_init && eff != null && mm4.btst(eff.flag, 1024u))
        {
            // ヒットにあわせて視線を動かす
            lw.mv = mm4.Normalize(mm4.CurrentCamera.Rotate - eff_pos);
            lw.hit_init = true;
        }
        mm4.CurrentCamera.Rotate += lw.mv;
        lw.mv *= 0.7f;
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_03()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    // The camera angle is measured from the user-to-target side, so the shot stays
                    // side-on to the pair whichever way they face.
                    var rot = -(mm4.side_rot(user_pos, tgt_pos));
                    lw.rot = rot;
                    mm4.CurrentCamera.TargetPos = user_pos;
                    // The look point is moved sideways by the user's XZ radius, 90 degrees from
                    // the camera angle.
                    mm4.rot_pos(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, user_rot + rot + mm4.ANG_ROT(90), user.chara.Hit1RadiusXZ);
                    // The camera point is taken from the shifted look point and not from user_pos,
                    // so both sit offset sideways by the same amount.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.TargetPos, this.user_rot + rot, -user.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(mm4.CurrentCamera.TargetPos, -user.chara.Hit1Size.y * 0.25f, mm4.CurrentCamera.TargetPos, -user.chara.Hit1Size.y * 0.20f);

                    lw.proc++;
                }
                break;
            case 1:
                if (eff != null && eff.frame != 0)
                {
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            // Case -1 shares the follow with step 2, so the shot keeps tracking the user after it
            // has been marked as ended.
            case -1:
            case 2:
                {
                    // The angle fixed in step 0 is reused, so the camera stays on the same side
                    // while it follows.
                    float rot = lw.rot;
                    Vector3 p1 = user_pos;
                    Vector3 p2;
                    // This recomputes the step-0 framing every frame and eases toward it at 30%,
                    // so the shot follows a user who is moving.
                    mm4.rot_pos(out p1, p1, user_rot + rot + mm4.ANG_ROT(90), user.chara.Hit1RadiusXZ);
                    mm4.rot_pos(out p2, p1, this.user_rot + rot, -user.chara.Hit1Radius * 1.4f - 3);

                    // These two lines do by hand what cam_hei was given in step 0: with Hit1Size.y
                    // of 4, p1 drops 1.0 and p2 sits 0.8 below p1, 1.8 below the user's height.
                    p1.y += -user.chara.Hit1Size.y * 0.25f;
                    p2.y = p1.y + -user.chara.Hit1Size.y * 0.20f;
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, p1, 0.3f);
                    mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, p2, 0.3f);
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_04()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(200) : mm4.ANG_ROT(160);
                    lw.rot = rot;
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, -user.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * 0.25f, user_pos, -user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                }
                break;
            case 1:
                if (eff != null && eff.frame != 0)
                {
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case -1:
            case 2:
                {
                    float rot = lw.rot;
                    Vector3 p1 = user_pos;
                    Vector3 p2;
                    // There is no sideways shift as in type 03: p2 comes straight from user_pos,
                    // and p1 keeps the user's x and z.
                    mm4.rot_pos(out p2, user_pos, this.user_rot + rot, -user.chara.Hit1Radius * 1.4f - 3);

                    p1.y += -user.chara.Hit1Size.y * 0.25f;
                    // Unlike type 03, the camera height here is measured from user_pos and not
                    // from the shifted look point.
                    p2.y = user_pos.y + -user.chara.Hit1Size.y * 0.20f;
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, p1, 0.3f);
                    mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, p2, 0.3f);
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_05()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                // The camera starts on the user at angle 0 with the usual negative distance; with
                // Hit1Radius of 2 that is -5.8.
                mm4.CurrentCamera.TargetPos = user_pos;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                // The distance used once firing ends: 3 units plus the target's hit radius.
                lw.work.x = 3 + tgt.chara.Hit1Radius;
                lw.proc++;
                break;
            case 1:
            case -1:
                // Step 1 waits for hassya_end_check; once it passes, proc goes to -1 and the
                // target framing is applied.
                if (lw.proc == 1)
                {
                    // While hassya_end_check(eff) is false, proc stays 1, the step-0 placement
                    // holds, and the code below the check does not run.
                    if (!mm4.hassya_end_check(eff))
                    {
                        break;
                    }
                    lw.proc = -1;
                }

                mm4.CurrentCamera.TargetPos = tgt_pos;
                // The camera faces the target from tgt_rot + 180 at the distance saved in step 0:
                // a target radius of 1.5 gives 4.5.
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.tgt_rot + mm4.ANG_ROT(180), lw.work.x);
                // The look point is 0.5 below the target and the camera offset is 0, using the
                // same height pairing as the other shots.
                mm4.cam_hei(tgt_pos, -0.5f, tgt_pos, 0);

                // proc keeps decreasing (-2, -3 …) after the first target frame, so the framing
                // and the shake happen on exactly one frame.
                lw.proc--;

                // With no effect attached the framing still changes but no shake is started.
                if (cm.eff != null)
                {
                    // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                    mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_06()
    {
        BT_CAM cm = this;
        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    // The side is picked at random, 30 degrees either way, once in step 0; after
                    // that the shot holds still.
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                    // The look point is the midpoint of the two actors: user at (0,0,0) and target
                    // at (4,0,2) gives (2,0,1).
                    Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                    mm4.CurrentCamera.TargetPos = look_pos;
                    // A positive distance from the user at ±30 degrees: with Hit1RadiusXZ of 2 it
                    // is 2.4 + 1 = 3.4.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 1);

                    if (cm.eff != null)
                    {
                        // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                        mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                    }
                    // proc becomes 1 and no case handles it, so later frames only run the shared
                    // update and end call, and the camera stays where it was put.
                    lw.proc++;
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_07()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                    Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                    mm4.CurrentCamera.TargetPos = look_pos;
                    // Mirror of type 06 from the target's side: the angle gains 180 degrees and
                    // the distance grows with the target, e.g. XZ radius 2 gives 2.6 + 3 = 5.6.
                    // proc is raised before the shake, which changes nothing since both run on the
                    // same frame.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.user_rot + rot + mm4.ANG_ROT(180), tgt.chara.Hit1RadiusXZ * 1.3f + 3);
                    lw.proc++;

                    if (cm.eff != null)
                    {
                        // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                        mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                    }
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_08()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    float rot = mm4.ANG_ROT(-125);
                    // A fixed world position and angle, not taken from either actor; only the
                    // height follows user and target.
                    Vector3 p = new Vector3(-7 * 1f, 0, 0);
                    mm4.CurrentCamera.TargetPos = p;
                    // The camera point is 20 units from the fixed point at -125 degrees.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, rot, 20 * 1f);

                    // Because the user's and target's heights enter only here, a change in their x
                    // or z never moves this shot.
                    mm4.cam_hei(user_pos, 0, tgt_pos, mm4.DOLL_HEIGHT);

                    if (cm.eff != null)
                    {
                        // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                        mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                    }
                    lw.proc++;
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_09()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = tgt_pos;
                // When the user targets itself the camera sits behind and below it; otherwise it
                // uses the plain hit radius and a height scaled by NEAR_CLIP_DEFAULT.
                if (user == tgt)
                {
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.3f - 2);
                    mm4.cam_hei(tgt_pos, -user.chara.Hit1Size.y * 0.25f, user_pos, -user.chara.Hit1Size.y * 0.20f);
                }
                else
                {
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius);
                    mm4.cam_hei(tgt_pos, -1, user_pos, -user.chara.Hit1Size.y * mm4.NEAR_CLIP_DEFAULT);
                }
                // A single placement; from proc 1 onward nothing in this switch moves the camera.
                lw.proc++;
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_10()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                Vector3 p = (user_pos + tgt_pos) * 0.5f;
                Vector3 vv = user_pos - tgt_pos;
                // The camera pulls back further as the actors move apart: at 10 units apart dd = 4
                // + 12 = 16, and it rises dd * 0.2 = 3.2.
                float dd = 4 + vv.magnitude * 1.2f;
                // The angle adds side_rot of the pair to user_rot, and the distance is positive,
                // so the camera sits off to the side of the midpoint.
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), dd);

                mm4.CurrentCamera.Rotate.y += dd * 0.2f;
                mm4.CurrentCamera.TargetPos = p;

                lw.proc++;
                // The shake starts on the same frame as the placement, and only once, because proc
                // leaves 0.
                if (cm.eff != null)
                {
                    // 揺れを発生
                    mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_11()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    Vector3 p = (user_pos + tgt_pos) * 0.5f;
                    Vector3 vv = user_pos - tgt_pos;
                    float dd = 4 + vv.magnitude * 1.2f;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), dd);


                    mm4.CurrentCamera.Rotate.y += dd * 0.2f;
                    mm4.CurrentCamera.TargetPos = p;
                    // The minimum camera distance from the effect, 3 units plus the target's XZ
                    // radius, used in the follow below.
                    lw.work.x = tgt.chara.Hit1RadiusXZ + 3;
                    lw.proc++;
                }
                break;
            case 1:
                // Same gate as types 01 to 04: the follow in step 2 starts on the first frame the
                // effect reports a nonzero frame.
                if (eff != null && eff.frame != 0)
                {
                    // 演出開始
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case -1:
            case 2:
                // 長めのエフェクトであれば、画面をターゲットへ移動させる
                mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, eff_pos, 0.5f);
                // The look point chases the effect at 50% and the camera at 30%, so the view turns
                // toward the effect faster than the camera travels. With a target XZ radius of 1
                // the camera stops 4 units out.
                mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, eff_pos, 0.3f);
                // This clamp stops the 30% follow from carrying the camera into the effect.
                if ((mm4.CurrentCamera.Rotate - eff_pos).magnitude < lw.work.x)
                {
                    mm4.CurrentCamera.Rotate = eff_pos + mm4.Normalize(mm4.CurrentCamera.Rotate - eff_pos) * lw.work.x;
                }
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_12()
    {
        BT_CAM cm = this;
        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = user_pos;
                lw.work.y = user.chara.Hit1Size.y * 0.3f;
                lw.work.z = user.chara.Hit1Radius * 1.4f + 3;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot, lw.work.z);

                // work.x is the orbit angle, reset to 0 so each use of this shot starts from
                // user_rot.
                lw.work.x = 0;

                lw.work2.x = tgt.chara.Hit1Radius * 1.4f + 3;
                lw.proc++;
                break;
            case 1:
                mm4.CurrentCamera.TargetPos = user_pos;
                // Adds 0.6283032 each frame, about a tenth of pi, which is passed to ANG_ROT, so
                // the camera orbits the user until the effect starts.
                lw.work.x += 0.6283032f;
                // The angle grows without wrapping: after 10 frames work.x is about 6.28, and it
                // is passed to ANG_ROT on every frame.
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(lw.work.x), lw.work.z);
                if (eff != null && eff.frame != 0)
                {
                    // 演出開始
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case 2:
                // The screen shake is started once, on the first frame after the effect begins,
                // and then proc moves past every case.
                mm4.ScreenInForce(11, 0, 1u, null);
                // proc goes to 3, which no case handles, so the screen shake is requested once and
                // the camera keeps its last orbit position.
                lw.proc++;
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_13()
    {
        BT_CAM cm = this;
        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // lw.work carries view_pos between frames; it is read here and written back at the end, so
        // every path has to leave view_pos valid.
        Vector3 view_pos = lw.work;

        switch (lw.proc)
        {
            case 0:
                {
                    // The 140-degree side is shared by both placements below; only tanks whose
                    // attack has sub_act1 of 5 or more take the shot-point branch.
                    var rot = mm4.ANG_ROT(140);
                    //上下方向の場合は斜め上から撮影する
                    if ((user.chara.type == BattleChara.TYPE.TYPE_TANK) &&
                            cm.eff != null && cm.eff.atk.sub_act1 >= 5)
                    {

                        BattleTank user = (BattleTank)this.user.chara;
                        Debug.LogWarning("bt_cam_type_13() 未確認");
                        int idx = cm.eff.atk.sub_act1;		// 追加行動必殺開始TBLの
                        // sub_act1 is offset by 5 to index the shot point, e.g. sub_act1 5 asks
                        // for GetShotMatrix(0) and 7 for GetShotMatrix(2).
                        TransformInfo shoot_mat = user.tankControl.GetShotMatrix(idx - 5, 0, false);
                        view_pos = shoot_mat.position;

                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, view_pos, this.user_rot + rot, 3 + this.user.chara.Hit1RadiusXZ);
                        mm4.CurrentCamera.TargetPos = view_pos;
                        mm4.cam_hei(view_pos, -1.3f, view_pos, -1.0f);
                    }
                    else
                    {
                        mm4.CurrentCamera.TargetPos = user_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1Radius * 1.4f + 3);
                        mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * 0.25f, user_pos, -user.chara.Hit1Size.y * 0.20f);
                    }
                    lw.proc++;
                    // Flag bit 32 is held from the opening shot until the physical actions finish
                    // in step 2.
                    mm4.bset(ref cm.flag, 32);
                }
                break;
            case 1:
                if (user.chara.type == BattleChara.TYPE.TYPE_TANK && cm.eff != null && cm.eff.atk.sub_act1 >= 5)
                {
                    // The same tank test as step 0, so only the tank branch keeps easing toward
                    // the shot point; other users hold the step-0 camera for the four frames.
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, view_pos, 0.3f);
                    mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, view_pos, 0.2f);
                }

                if (lw.frame >= 4)
                {
                    lw.proc++;
                    lw.frame = 0;
                }
                break;
            case 2:
                // 物理行動数が終了したら、終わりとする
                if (user.para.act_sub >= user.para.act_max
                || mm4.bt_work.eff_smp == 0 // エフェクトのサンプルモードがOFF
                        )
                {
                    // With eff_smp at 0 this is reached on the first frame of step 2, so the
                    // physical-action wait is skipped entirely.
                    lw.proc++;
                    lw.frame = 0;
                    mm4.bclr(ref cm.flag, 32u);
                }
                break;
            case -1:
            case 3:
                mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, tgt_pos, 0.2f);
                // After the smoothing, the height is snapped to the target so only the horizontal
                // part is eased.
                mm4.CurrentCamera.TargetPos.y = tgt_pos.y;
                break;
        }

        mm4.work_end_update(cm);
        // On the non-tank path view_pos is never assigned, so lw.work is written back with the
        // value it came in with.
        lw.work = view_pos;		// 視点確定保持用
    }

    public void bt_cam_type_14()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = user_pos;
                // A self-target puts the camera behind the target at a fixed extra distance;
                // otherwise it sits at the target's XZ radius, with a height scaled by
                // NEAR_CLIP_DEFAULT.
                if (user == tgt)
                {
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.tgt_rot + mm4.ANG_ROT(0), -tgt.chara.Hit1Radius * 1.3f - 2);
                    mm4.cam_hei(user_pos,
                                tgt.chara.Hit1Size.y * 0.15f - 1.5f, tgt_pos,
                                tgt.chara.Hit1Size.y * 0.3f - 1.5f);
                }
                else
                {
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.tgt_rot + mm4.ANG_ROT(0), -tgt.chara.Hit1RadiusXZ);
                    mm4.cam_hei(user_pos, -1, tgt_pos, tgt.chara.Hit1Size.y * mm4.NEAR_CLIP_DEFAULT);
                }
                // Saved for the final framing: a target radius of 2 puts the camera 5 units from
                // it.
                lw.work.x = 3 + tgt.chara.Hit1Radius;
                lw.proc++;
                break;
            case 1:
                // Unlike type 05, the switch to -1 happens in one frame and the target framing
                // runs in case -1 on the next frame.
                if (mm4.hassya_end_check(eff))
                {
                    lw.proc = -1;
                }
                break;
            case -1:
                mm4.CurrentCamera.TargetPos = tgt_pos;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.tgt_rot + mm4.ANG_ROT(180), lw.work.x);
                mm4.cam_hei(tgt_pos, -0.5f, tgt_pos, 0);
                // proc moves to -2, which no case handles, so the target framing is written
                // exactly once.
                lw.proc--;
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_15()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // These three locals are loaded from lw at the start and saved back at the end, so every
        // step works on the values left by the previous frame.
        Vector3 view_pos = lw.work;
        float near_clip = lw.work2.x;
        float near_scr = lw.work2.y;

        switch (lw.proc)
        {
            case 0:
                {
                    var rot = mm4.ANG_ROT(140);

                    // This cast assumes the user's chara is a BattleTank and that cm.eff is set;
                    // nothing here checks either.
                    BattleTank user = (BattleTank)this.user.chara;
                    int idx = cm.eff.atk.sub_act1;		// 追加行動必殺開始TBLの
                    TransformInfo shoot_mat = user.tankControl.GetShotMatrix(idx - 5, 0, false);
                    view_pos = shoot_mat.position;

                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, view_pos, this.user_rot + rot, 5 + this.user.chara.Hit1RadiusXZ);
                    mm4.CurrentCamera.TargetPos = view_pos;
                    mm4.cam_hei(view_pos, -1.3f, view_pos, -1.0f);

                    lw.work2.x = this.user.chara.Hit1RadiusXZ;
                    lw.proc++;
                    mm4.bset(ref cm.flag, 32);
                }
                break;
            case 1:
                // The follow timer stays at 0 until the effect starts, then tracks the effect only
                // after more than 10 frames have passed.
                if (lw.eff.frame == 0)
                {
                    lw.frame = 0;
                }
                else
                {
                    // Once the effect is running the timer is no longer reset, so the follow
                    // starts on the frame lw.frame first exceeds 10.
                    if (lw.frame > 10)
                    {
                        Vector3 v;

                        // With no effect graphic the effect's start point stands in for the hit
                        // position.
                        if (lw.eff.p_efg != null)
                        {
                            v = lw.eff.p_efg.Hit1Pos2;
                        }
                        else
                        {
                            v = lw.eff.st;
                        }
                        view_pos = v;

                        mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, view_pos, 0.15f);
                        mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, view_pos, mm4.NEAR_CLIP_DEFAULT);
                    }
                }
                // Effect proc 40 marks the charge arriving; from here the follow speeds start at
                // NEAR_CLIP_DEFAULT and 0.15.
                if (lw.eff.proc == 40)
                {        // 突撃終了位置に到着
                    lw.proc++;
                    lw.frame = 0;
                    // These reset values are what step 2 starts from, replacing whatever step 1
                    // held in work2.
                    near_clip = mm4.NEAR_CLIP_DEFAULT;
                    near_scr = 0.15f;
                }
                break;
            case 2:
                {
                    // On effect proc 50 the hit bone of p_efg is re-looked-up on its model, so
                    // Hit1Pos2, read below, follows that bone from then on.
                    if (lw.eff.proc == 50)        // 銃を放つ時の動きに変更する
                    {
                        if (lw.eff.p_efg != null)
                        {
                            lw.eff.p_efg.Hit1BoneIdx = lw.eff.p_efg.GetModel().FindObject("efg265_mB00");
                        }
                    }

                    // 衝撃波エフェクトが終わっていなかったら、続けてカメラワーク
                    if (!mm4.btst(lw.eff.flag, 8192u))
                    {

                        Vector3 v;
                        if (lw.eff.p_efg != null)
                        {
                            v = lw.eff.p_efg.Hit1Pos2;
                        }
                        else
                        {
                            v = lw.eff.st;
                        }
                        view_pos = v;
                        mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, view_pos, near_scr);
                        mm4.smooth_vector(out mm4.CurrentCamera.Rotate, mm4.CurrentCamera.Rotate, view_pos, near_clip);

                        // Each frame the camera-position factor shrinks by 0.8 while the look
                        // factor climbs by 0.03 up to 0.30, so the view tightens as the camera
                        // settles.
                        near_clip *= 0.8f;
                        // Starting from 0.15, near_scr runs 0.18, 0.21, 0.24, 0.27 and reaches
                        // 0.30 on the fifth eased frame; near_clip goes NEAR_CLIP_DEFAULT, × 0.8,
                        // × 0.64 and so on.
                        near_scr = mm4.EZ_CLAMP(near_scr + 0.03f, 0.15f, 0.30f);
                    }

                    // Bit 8192 marks the shockwave effect as done; the view then switches to the
                    // effect's end point.
                    if (mm4.btst(lw.eff.flag, 8192u))
                    {        // 終了時に次へ進む
                        // Step 3 eases toward this end point only on frames when bit 8192 reads
                        // clear.
                        view_pos = lw.eff.ed;
                        lw.proc++;
                        lw.frame = 0;
                    }
                }
                break;
            case 3:
                if (!mm4.btst(lw.eff.flag, 8192u))
                {            // 一応スムーズ止めておく。
                    // The timer for the 30-frame hold was reset when step 2 ended, so the hold
                    // counts from the shockwave's end.
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, view_pos, near_scr);
                }

                // Holds for 30 frames after the shockwave, then clears flag bit 32 and leaves the
                // cases.
                if (lw.frame >= 30)
                {
                    mm4.bclr(ref cm.flag, 32u);
                    lw.proc++;
                }
                break;
        }

        // work_end_update runs before the three carried values are written back to lw.
        mm4.work_end_update(cm);
        lw.work = view_pos;		// 視点確定保持用
        // near_clip and near_scr persist in work2 between frames; step 0 writes work2.x but it is
        // overwritten here by the local value.
        lw.work2.x = near_clip;	// near_clip保持用
        lw.work2.y = near_scr;	// near_scr保持用
    }

    public void bt_cam_type_16()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    // A close shot from behind the user: with Hit1Radius of 2 the distance is -3,
                    // and both heights are raised by a fifth of the hit height.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.0f - 1);
                    mm4.cam_hei(user_pos, user.chara.Hit1Size.y * 0.20f, user_pos, user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                    break;
                case 1:
                    // 攻撃1が来たら、終わりとする
                    if (user.chara.Attack1Trig)
                    {
                        lw.proc++;
                    }
                    break;
                case 2:
                    // After Attack1Trig only the look point moves: it eases horizontally toward
                    // the target, and its height is snapped. The camera point keeps its step-0
                    // place.
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, tgt_pos, 0.2f);
                    mm4.CurrentCamera.TargetPos.y = tgt_pos.y;
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            // With a camera animation, the animation places the camera; this branch only waits for
            // Attack1Trig and then eases the look toward the target.
            switch (lw.proc)
            {
                // Step 0 places nothing here and only advances, so any camera placement comes from
                // outside this method.
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    break;
                case 1:
                    // 攻撃1が来たら、終わりとする
                    if (user.chara.Attack1Trig)
                    {
                        lw.proc++;
                    }
                    break;
                case 2:
                    // 攻撃１ポーズが来たら、カメラアニメしつつターゲットを見つめる
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, tgt_pos, 0.2f);
                    mm4.CurrentCamera.TargetPos.y = tgt_pos.y;
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_17()
    {
        BT_CAM cm = this;

        // With no animation this just runs type 06, which performs its own update and end
        // handling.
        if (cm.banm_cam_idx == -1)
        {
            bt_cam_type_06();                               // カメラアニメーションがない時は、06と同じとする
        }
        else
        {
            if (DEFAULT_VARIABLE())
            {
                return;
            }

            switch (lw.proc)
            {
                case 0:
                    if (user.chara.Attack1Trig)
                    {    // エモーションが来たら
                        // When the animation has a next segment, the current camera and the next
                        // segment are both stored so they can be blended; otherwise the blend is
                        // skipped.
                        if (mm4.bt_banm_camera_next(this.banm_cam_idx, 1))    // アニメ内で次があれば
                        {
                            // ２つのカメラアニメーションを用意し
                            mm4.bt_banm_camera_work[0] = mm4.CurrentCamera;
                            // work[0] holds the camera as it was when the emotion came, and
                            // work[1] is filled from the next segment for the user's para. Both
                            // must be set before step 1 reads them.
                            mm4.bt_banm_camera_calc(mm4.bt_banm_camera_work[1], this.banm_cam_idx + 1, user.para);

                            lw.proc = 1;
                            lw.frame = 0;
                        }
                        else
                        {
                            lw.proc = 2;
                        }
                    }
                    break;
                // The blend is lw.frame / 15, so it reaches 1 when lw.frame reaches 15; for
                // example, frame 6 gives 0.4. lw.frame is reset to 0 when this step is entered.
                case 1:
                    // ブレンド比計算
                    var blend = lw.frame / 15.0f;
                    // 補間
                    mm4.bt_banm_camera_smooth(mm4.CurrentCamera, mm4.bt_banm_camera_work[0], mm4.bt_banm_camera_work[1], blend, 0);
                    // 補間完了
                    if (blend >= 1.0f)
                    {
                        // proc 2 has no case, so once the blend completes the shot only runs the
                        // shared update and end call.
                        lw.proc = 2;
                    }
                    break;
            }
            mm4.work_end_update(cm);
        }
    }

    public void bt_cam_type_18()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.0f - 1);
                    mm4.cam_hei(user_pos, user.chara.Hit1Size.y * 0.20f, user_pos, user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // 挟む到達なら、横から撮影
                    if (mm4.hassya_end_check(eff))
                    {
                        lw.proc++;
                        // The same side framing as type 10, but without raising the camera by dd ×
                        // 0.2. With the actors 10 apart the distance is 16 and the camera keeps
                        // the midpoint's height.
                        Vector3 p = (user_pos + tgt_pos) * 0.5f;
                        Vector3 vv = user_pos - tgt_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), 4 + vv.magnitude * 1.2f);
                        mm4.CurrentCamera.TargetPos = p;

                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            // With an animation, the steps and the side framing match the no-animation path; only
            // step 0 skips placing the camera.
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // 挟む到達なら、横から撮影
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        lw.proc++;
                        Vector3 p = (user_pos + tgt_pos) * 0.5f;
                        Vector3 vv = user_pos - tgt_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), 4 + vv.magnitude * 1.2f);
                        mm4.CurrentCamera.TargetPos = p;

                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_19()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.0f - 1);
                    mm4.cam_hei(user_pos, user.chara.Hit1Size.y * 0.20f, user_pos, user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // シャドー系は表示されません
                    if (mm4.hassya_end_check(eff))
                    {
                        // On the frame the check passes, the side is picked at random and the
                        // camera is put on the target's side as in type 07; the shake follows only
                        // when an effect is attached.
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.user_rot + rot + mm4.ANG_ROT(180), tgt.chara.Hit1RadiusXZ * 1.3f + 3);

                        if (cm.eff != null)
                        {
                            // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                            mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                        }
                        lw.proc++;
                        // This early return skips work_end_update on the frame the shot switches
                        // to the side view.
                        return;
                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // シャドー系は表示されません
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.user_rot + rot + mm4.ANG_ROT(180), tgt.chara.Hit1RadiusXZ * 1.3f + 3);

                        if (cm.eff != null)
                        {
                            // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                            mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                        }
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_20()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.0f - 1);
                    mm4.cam_hei(user_pos, user.chara.Hit1Size.y * 0.20f, user_pos, user.chara.Hit1Size.y * 0.20f);
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // シャドー系は表示されませんので、攻撃１ポーズのみで攻撃----
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        // Unlike type 19, the camera is taken from the user's side, as in type 06:
                        // with Hit1RadiusXZ of 2 the distance is 3.4.
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 1);

                        if (cm.eff != null)
                        {
                            // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                            mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                        }
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // シャドー系は表示されませんので、攻撃１ポーズのみで攻撃----
                    // カメラアニメは、mm4.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 1);

                        if (cm.eff != null)
                        {
                            // 揺れを発生(cm.tgt) 中心から3.0fの範囲 距離換算のない
                            mm4.ScreenInForce(-1, 1, 8u, cm.eff);
                        }
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_21()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = user_pos;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.2f - 2);
                // The camera rises by the full hit height, not by a fraction as in the other
                // shots; a hit height of 4 lifts it 4 units.
                mm4.CurrentCamera.Rotate.y += user.chara.Hit1Size.y;

                // Storing the position here makes the first follow frame move the camera by zero.
                lw.work = user_pos;
                lw.proc++;
                break;
            case -1:
            case 1:
                // The camera moves by the user's movement since the last frame, keeping its offset
                // fixed while the user travels.
                Vector3 ddd = user_pos - lw.work;
                mm4.CurrentCamera.TargetPos += ddd;
                mm4.CurrentCamera.Rotate += ddd;

                lw.work = user_pos;
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_22()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                // A single placement from behind the user; proc then moves past every case and the
                // camera stays put.
                mm4.CurrentCamera.TargetPos = user_pos;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                lw.work.x = 3 + tgt.chara.Hit1Radius;
                lw.proc++;
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_23()
    {
        BT_CAM cm = this;
        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = user_pos;
                lw.work.y = user.chara.Hit1Size.y * 0.3f;
                lw.work.z = user.chara.Hit1Radius * 1.4f + 3;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot, lw.work.z);

                lw.work.x = 0;
                lw.proc++;
                break;
            case 1:
                mm4.CurrentCamera.TargetPos = user_pos;
                // The same orbit as type 12, but this step has no exit, so the camera circles the
                // user for as long as this shot runs.
                lw.work.x += 0.6283032f;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(lw.work.x), lw.work.z);
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_24()
    {
        // 勇気11067
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                mm4.CurrentCamera.TargetPos = user_pos;
                mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.2f - 2);

                lw.work = user_pos;
                lw.proc++;
                break;
            case -1:
            case 1:
                // Only the look point follows the user at 30%; the camera point stays where step 0
                // put it.
                mm4.smooth_vector(out mm4.CurrentCamera.TargetPos, mm4.CurrentCamera.TargetPos, user_pos, 0.3f);
                break;
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_25()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    // The usual close distance scaled by 0.7: with Hit1Radius of 2 it is (-2 - 1)
                    // × 0.7 = -2.1.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), (-user.chara.Hit1Radius * 1.0f - 1) * 0.7f);
                    mm4.cam_hei(user_pos, user.chara.Hit1Size.y * 0.15f, user_pos, user.chara.Hit1Size.y * 0.15f);
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // lw.frame is counted here as well as wherever else it advances, and the shot
                    // ends only after more than 20 frames once no voice is playing.
                    if (++lw.frame > 20 && !Sound.IsPlayingVoice())
                    {
                        lw.proc++;
                    }
                    break;
            }
        }
        else
        {
            switch (lw.proc)
            {
                case 0:
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    // The animation path waits on the same 20-frame and voice rule but never
                    // places the camera itself.
                    if (++lw.frame > 20 && !Sound.IsPlayingVoice())
                    {
                        lw.proc++;
                    }
                    break;
            }
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_26()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                    // NEAR_CLIP_DEFAULT is reached unqualified through the mm4 base class, the
                    // same member other shots reach as mm4.NEAR_CLIP_DEFAULT.
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT, user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT);
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    if (++lw.frame > 20 && !Sound.IsPlayingVoice())
                    {
                        lw.proc++;
                    }
                    break;
            }
        }
        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    lw.frame = 0;
                    break;
                case 1:
                    if (++lw.frame > 20 && !Sound.IsPlayingVoice())
                    {
                        lw.proc++;
                    }
                    break;
            }
        }
        mm4.work_end_update(cm);
    }

    public void bt_cam_type_27()
    {
        BT_CAM cm = this;

        // DEFAULT_VARIABLE runs only on the animation path, because type 06 calls it itself;
        // calling it here as well would run the shared update twice in one frame.
        if (cm.banm_cam_idx == -1)
        {
            bt_cam_type_06();                               // カメラアニメーションがない時は、06と同じとする
        }
        else
        {
            if (DEFAULT_VARIABLE())
            {
                return;
            }

            switch (lw.proc)
            {
                case 0:
                    // モーション関数内で、カメラアニメーション情報を初期化している ----
                    // カメラアニメーション終了時間を記録し、
                    // bt_cam_type_mm4.bt_banim()は、bt_cam_type_16と同じ
                    lw.proc++;
                    break;
            }
            mm4.work_end_update(cm);
        }
    }

    public void bt_cam_type_28()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT, user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT);
                    lw.proc++;
                    break;
                case 1:
                    // 挟む到達なら、横から撮影
                    if (mm4.hassya_end_check(eff))
                    {
                        // The same side framing as type 18, but the early return below skips
                        // work_end_update on the frame the view switches.
                        Vector3 p = (user_pos + tgt_pos) * 0.5f;
                        Vector3 vv = user_pos - tgt_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), 4 + vv.magnitude * 1.2f);
                        mm4.CurrentCamera.TargetPos = p;
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    lw.proc++;
                    break;
                case 1:
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        // 挟む到達なら、横から撮影
                        Vector3 p = (user_pos + tgt_pos) * 0.5f;
                        Vector3 vv = user_pos - tgt_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, p, this.user_rot + mm4.side_rot(user_pos, tgt_pos), 4 + vv.magnitude * 1.2f);
                        mm4.CurrentCamera.TargetPos = p;
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_29()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT, user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT);
                    lw.proc++;
                    break;
                case 1:
                    // シャドー系は表示されません
                    if (mm4.hassya_end_check(eff))
                    {
                        // On passing the check, the camera is placed on the target's side as in
                        // type 19, but no screen shake is requested.
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.user_rot + rot + mm4.ANG_ROT(180), tgt.chara.Hit1RadiusXZ * 1.3f + 3);
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    break;
                case 1:
                    // シャドー系は表示されません
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, tgt_pos, this.user_rot + rot + mm4.ANG_ROT(180), tgt.chara.Hit1RadiusXZ * 1.3f + 3);
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }

    public void bt_cam_type_30()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        // カメラアニメがない時→今まで通りの処理
        if (cm.banm_cam_idx == -1)
        {
            switch (lw.proc)
            {
                case 0:
                    mm4.CurrentCamera.TargetPos = user_pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + mm4.ANG_ROT(0), -user.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT, user_pos, -user.chara.Hit1Size.y * NEAR_CLIP_DEFAULT);
                    lw.proc++;
                    break;
                case 1:
                    // シャドー系は表示されませんので、攻撃１ポーズのみで攻撃----
                    // 各変数をリセットして、エフェクトを最後まで魔法攻撃の時と同じタイミングで表示させる。
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        // Matches type 20's user-side framing at the check, also without a screen
                        // shake.
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 1);
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        // カメラアニメがある時
        else
        {
            switch (lw.proc)
            {
                case 0:
                    // 攻撃１ポーズが来るまでは今まで通り
                    lw.proc++;
                    break;
                case 1:
                    // カメラアニメは、allmm.bt_request_command()内のKIHON処理の最後に入る
                    if (mm4.hassya_end_check(eff))
                    {
                        var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(30) : mm4.ANG_ROT(-30);

                        Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                        mm4.CurrentCamera.TargetPos = look_pos;
                        mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 1);
                        lw.proc++;
                        return;
                    }
                    break;
            }
        }

        mm4.work_end_update(cm);
    }
    /// <summary>
    /// Runs the event camera on its own path: it never calls DEFAULT_VARIABLE or work_end_update,
    /// and reads cam_sys in place of lw. A fixed event id places the camera around the event
    /// target's model position and facing; any other id is looked up as a recorded camera. A
    /// running smooth blend then eases from smooth_cam toward the newly placed camera. The local
    /// tgt hides the tgt field for the whole method.
    /// </summary>
    public void bt_cam_type_31()
    {
        //モンスターナレなら対象にカメラをあわせる
        BT_CAM cm = this;

        // eve_trg is used as a 1-based index into bt_work.act, so it must be at least 1 whenever
        // this shot runs; 0 would index -1 and throw.
        var tgt = mm4.bt_work.act[mm4.cam_sys.eve_trg - 1];
        // The shot is rebuilt only when the event camera or its target changed since the last
        // frame, or while a smooth blend is still running; otherwise the previously placed camera
        // is left as it is.
        if (mm4.cam_sys.eve_cam != mm4.cam_sys._eve_cam || mm4.cam_sys.eve_trg != mm4.cam_sys._eve_trg || mm4.cam_sys.smooth_frame != 0)
        {
            // The underscored copies are updated only when the camera id changed, so a change of
            // target alone keeps rebuilding the shot on later frames.
            if (mm4.cam_sys.eve_cam != mm4.cam_sys._eve_cam)
            {
                // An event camera of 0 ends the event: event_on is cleared and the saved camera is
                // popped, so nothing below runs on that frame.
                if (mm4.cam_sys.eve_cam == 0)
                {
                    mm4.cam_sys.event_on = false;
                    mm4.bt_cam_pop(cm);
                    return;
                }
                // Storing the current values in the underscored copies is what keeps this block
                // from re-running on the next frame when nothing has changed.
                mm4.cam_sys._eve_cam = mm4.cam_sys.eve_cam;
                mm4.cam_sys._eve_trg = mm4.cam_sys.eve_trg;
            }


            // pos comes from the model position, while rot comes from the chara rotation of the
            // same actor.
            Vector3 pos = mm4.bt_work.act[mm4.cam_sys.eve_trg - 1].chara.GetModel().GetPos();
            float rot = tgt.chara.Rot.y;
            // Each fixed case is rebuilt from the current model position while the block runs, so
            // during a blend the camera follows a moving target.
            switch (mm4.cam_sys.eve_cam)
            {
                case (int)ECAM.ECAM_ZENSIN:
                    mm4.CurrentCamera.TargetPos = pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, pos, rot + mm4.ANG_ROT(0), -tgt.chara.Hit1Radius * 1.4f - 3);
                    mm4.cam_hei(pos, tgt.chara.Hit1Size.y * 0.5f, pos, tgt.chara.Hit1Size.y * 0.5f);
                    // Every fixed event shot writes the same TargetDistance value, so each of
                    // these cases must keep setting it for the shots to behave alike.
                    mm4.CurrentCamera.TargetDistance = 12345f;
                    break;
                case (int)ECAM.ECAM_BASUTO:
                    mm4.CurrentCamera.TargetPos = pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, pos, rot + mm4.ANG_ROT(0), -tgt.chara.Hit1Radius * 1.0f - 1);
                    mm4.cam_hei(pos, tgt.chara.Hit1Size.y * 0.65f, pos, tgt.chara.Hit1Size.y * 0.65f);
                    mm4.CurrentCamera.TargetDistance = 12345f;
                    break;
                case (int)ECAM.ECAM_LVUP:
                    float zoom = 1.2f;
                    mm4.CurrentCamera.TargetPos = pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, pos, rot + mm4.ANG_ROT(0), (-tgt.chara.Hit1Radius * 1.4f - 3) * zoom);
                    mm4.cam_hei(pos, tgt.chara.Hit1Size.y * 0.5f, pos, tgt.chara.Hit1Size.y * 0.5f);
                    mm4.CurrentCamera.TargetDistance = 12345f;
                    break;
                case (int)ECAM.ECAM_CAR:
                    float zoom2 = 1.0f;
                    mm4.CurrentCamera.TargetPos = pos;
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, pos, rot + mm4.ANG_ROT(10), (-tgt.chara.Hit1Radius * 1.4f - 3) * zoom2);
                    mm4.cam_hei(pos, tgt.chara.Hit1Size.y * 0.5f, pos, tgt.chara.Hit1Size.y * 2.0f);
                    mm4.CurrentCamera.TargetDistance = 12345f;
                    break;
                default:							// 特殊カメラ＋αはこっちでやってしまう
                    // A fresh CameraSetting is filled by the lookup each time, so nothing from an
                    // earlier recorded camera carries over.
                    CameraSetting cs = new CameraSetting();
                    // Any event camera id without a fixed case is looked up as a recorded camera;
                    // a negative result leaves the camera untouched and only calls mark().
                    int errcode = mm4.bt_banm_camera_find(cs, (ushort)mm4.cam_sys.eve_cam, tgt.para);
                    if (errcode >= 0)
                    {
                        // The found setting is passed to BattleScene.CameraSet and then copied
                        // into CurrentCamera.
                        BattleScene.CameraSet(cs, 108);
                        mm4.CurrentCamera.set(cs);
                    }
                    else
                    {
                        mm4.mark();
                    }
                    break;
            }
        }

        // スムーズカメラの補間ブレンド係数インクリメント
        if (mm4.cam_sys.smooth_frame != 0)
        {
            // 補間ブレンド計算
            float blend = (float)(mm4.cam_sys.smooth_n + 1) / (float)mm4.cam_sys.smooth_frame;
            // With smooth_frame 4 the blends are 0.25, 0.5 and 0.75 on the first three frames; the
            // fourth reaches 1.0 and resets both counters.
            mm4.cam_sys.smooth_n++;
            // On the final step both counters go back to 0 and no blend is applied, so the fully
            // placed camera stands as it is and later frames skip this block.
            if (blend >= 1.0f)
            {
                blend = 1.0f;
                // 補間処理完了
                mm4.cam_sys.smooth_n = mm4.cam_sys.smooth_frame = 0;
            }
            else
            {
                // 補間モード＆進捗度をセットしてスムージング
                mm4.bt_banm_camera_smooth(mm4.CurrentCamera, mm4.cam_sys.smooth_cam, mm4.CurrentCamera, blend, 0);
            }
        }
    }

    public void bt_cam_type_32()
    {
        BT_CAM cm = this;

        if (DEFAULT_VARIABLE())
        {
            return;
        }

        switch (lw.proc)
        {
            case 0:
                {
                    // A wider side angle than type 06's ±30 degrees, picked once in step 0.
                    var rot = mm4.randf() < 0.5f ? mm4.ANG_ROT(40) : mm4.ANG_ROT(-40);

                    Vector3 look_pos = (tgt_pos + user_pos) * 0.5f;
                    mm4.CurrentCamera.TargetPos = look_pos;
                    // Further out than type 06: with Hit1RadiusXZ of 2 the distance is 2.4 + 3.3 =
                    // 5.7. The camera is placed once and stays there.
                    mm4.rot_pos(out mm4.CurrentCamera.Rotate, user_pos, this.user_rot + rot, user.chara.Hit1RadiusXZ * 1.2f + 3.3f);
                    lw.proc++;
                }
                break;
        }
        mm4.work_end_update(cm);
    }
}
