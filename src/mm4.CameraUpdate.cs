/*
 * Sets up and drives the battle camera using the shared static state cam_sys, cam_actor,
 * CurrentCamera and bt_work. bt_cam_init must run first: it rebuilds cam_sys from bt_work.cam_tbl,
 * registers a menu-program camera and places CurrentCamera according to the option type.
 * bt_cam_update then runs each frame, picks which BT_CAM to advance and hands it to
 * bt_cam_setting_update, which calls that camera's program routine. The effect-done hooks and
 * bt_cam_done mark cameras finished through flag bits, and bt_eff_done_hookKihon also restores the
 * camera state saved in the *_push fields.
 */
using System;

using UnityEngine;


public partial class mm4
{
	static public void bt_cam_init ()
	{
		// Records the current frame as the moment of the camera change before cam_sys is replaced.
		bt_work.cam_change_frame = bt_work.update_frame;
		cam_sys				  = new BT_CAM_SYS();
		cam_sys.cam_opt.@set(bt_work.cam_tbl.opt);

		BT_CAM_SETTING		 tec_cam = new BT_CAM_SETTING();
		tec_cam.cam[0].@set(bt_work.cam_tbl.cam);
		tec_cam.prio          = 0;
		tec_cam.type          = BT_CAM_PROG.BT_CAM_PROG_MENU;
		// The menu camera is registered with priority 0, and its first setting is copied into
		// CurrentCamera so the scene camera starts from the table values.
		bt_cam_cre(tec_cam, null);
		mm4.bt_cam_convert2(mm4.CurrentCamera,tec_cam.cam[0]);
		BattleScene.CameraSet(mm4.CurrentCamera,-1);

        Vector3 normalized;

		normalized = CurrentCamera.CalcCameraPos();
		// The computed camera position is kept as the start position; the placement code below
		// reads it back, and the point type restores it at the end.
		cam_sys.cam_start_pos = normalized;

		if (isNormalCamera(cam_sys.cam_opt.Type) == false)
			CurrentCamera.TargetDistance = 12345f;

		cam_actor.@set(new BT_CAM_ACTOR());

		if (isBanmCamera(cam_sys.cam_opt.Type) == false)
		{
			if (isNormalCamera(cam_sys.cam_opt.Type) == false)
			{
				// When pc_seizon_first finds no unit (-1), an error is logged and btl_para[0] is
				// used instead.
				int eh = pc_seizon_first();
				SB_PARA w = (eh != -1) ? bt_work.act[eh].para : null;
				SB_PARA t = w;
				if (t == null)
				{
					Debug.LogError("");
					t = btl_para[0];
				}
				// When tank_i is non-negative and noriori is non-zero, the look-at subject becomes
				// btl_para[tank_i].
				if (t.tank_i >= 0 && t.noriori != 0)
					t = btl_para[(int)t.tank_i];

				normalized = bt_work.CamInitPos;
				// Bit 1 is set on the subject only while bt_cam_lookat_update runs and is cleared
				// right after, so it never stays set past this call.
				bset(ref t.flag, 1u);
				bt_cam_lookat_update(null);
				bclr(ref t.flag, 1u);

				if (cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_EYE)
				{
					cam_actor.move_pos = normalized;
					cam_actor.move_pos.y += 1f;
					cam_actor.move_pos.x -= 10f;
					CurrentCamera.Rotate = cam_actor.move_pos;
					CurrentCamera.TargetPos = normalized;
					CurrentCamera.TargetPos.x -= 10f;
					CurrentCamera.TargetPos.y += cam_sys.cam_opt.TagertUp;
					cam_actor.pos = CurrentCamera.Rotate;
					cam_actor.tgt = CurrentCamera.TargetPos;
				}
				else if (zshift_pcAB(cam_sys.cam_opt.Type) || zshift_eneAB(cam_sys.cam_opt.Type))
				{
					Vector3 tv		= CurrentCamera.TargetPos, start = cam_sys.cam_start_pos;
					// zshift_vec is the unit direction from the start position to the current
					// target, taken before TargetPos is overwritten.
					cam_actor.zshift_vec= tv - start;
					cam_actor.zshift_vec.Normalize();

					CurrentCamera.TargetPos = normalized;
					if ( zshift_B(cam_sys.cam_opt.Type) )
					{
						CurrentCamera.TargetPos.y = 1.5f;
						// Subtracting -2.5 raises z by 2.5.
						CurrentCamera.TargetPos.z -= -2.5f;
						cam_sys.init_work = CurrentCamera.TargetPos;
					}

					cam_actor.move_pos.z 		= normalized.z;
					// The camera steps back from the init position by Area along the x part of
					// zshift_vec; for example, x 0, Area 10 and zshift_vec.x 0.6 give -6.
					cam_actor.move_pos.x 		= normalized.x - cam_sys.cam_opt.Area * cam_actor.zshift_vec.x;

					cam_actor.move_pos.y 		= start.y;

					if ( zshift_B(cam_sys.cam_opt.Type) )
						cam_actor.move_pos.z 	-= 7;


					CurrentCamera.Rotate 		= cam_actor.move_pos;
					cam_actor.pos 				= CurrentCamera.Rotate;
					cam_actor.tgt 				= CurrentCamera.TargetPos;
				}
				else
				{
					// The start radius is AreaStartScl × Area × 0.8, so AreaStartScl 1.5 and Area
					// 10 give 12. Rotate is then placed at that distance from the origin on the XZ
					// plane, at a random angle and at Height.
					float area = cam_sys.cam_opt.AreaStartScl * cam_sys.cam_opt.Area * 0.8f;
					float angle = randf(62.8f);
					CurrentCamera.Rotate.x = math.CosRad(angle) * area;
					CurrentCamera.Rotate.y = cam_sys.cam_opt.Height;
					CurrentCamera.Rotate.z = math.SinRad(angle) * area;
					CurrentCamera.TargetPos = cam_actor.actor_pos;
					cam_actor.pos = CurrentCamera.Rotate;
					cam_actor.tgt = CurrentCamera.TargetPos;

					// The move target uses the full Area radius and a second, independent random
					// angle.
					area = cam_sys.cam_opt.Area;
					angle = randf(62.8f);
					cam_actor.move_pos.x = math.CosRad(angle) * area;
					cam_actor.move_pos.y = cam_sys.cam_opt.Height;
					cam_actor.move_pos.z = math.SinRad(angle) * area;
				}

				// Both FOV fields take the current FovY, so zoom logic starts with no FOV offset.
				cam_actor.FovMove = cam_actor.FovDefault = CurrentCamera.FovY;
			}
			else if (isKaiCamera(cam_sys.cam_opt.Type))
			{
				ScreenInForce(-1, 0, 1u, null);
			}
		}

		if (cam_sys.cam_opt.Type == BT_CAM_TYPE.BT_CAM_TYPE_POINT)
			CurrentCamera.Rotate = cam_sys.cam_start_pos;
	}

	/// <summary>
	/// Advances at most one BT_CAM per call, and none when senjyo_cam2_sw or pause is set.
	/// </summary>
	static public void bt_cam_update (bool zoom_ = false)
	{
		BT_CAM pt = null;
		if (bt_work.senjyo_cam2_sw)
			return;
		if(cam_sys.pause)
			return;
		if ( isNormalCamera( cam_sys.cam_opt.Type ) && !(isBanmCamera(cam_sys.cam_opt.Type)))
		{
			if ( bt_work.menu_cnt != 0 && bt_work.cam_print == 5 )
			{
				CameraSetting[] menu_camera = new CameraSetting[]{
					new CameraSetting(new Vector3(-8.55f, -0.06f, 0.03f), new Vector3(-9.75f, -303.3f, 0f), 0.6f, 4f, 24.76f, 0.0f, 0.0f),
					new CameraSetting(new Vector3(4.72f, 1.84f, 2.62f), new Vector3(-9.84f, -208.39f, 0f), 0.6f, 4f, 24.76f, 0.0f, 0.0f),
					new CameraSetting(new Vector3(13.39f, 6.06f, 4.61f), new Vector3(-12.86f, -301.7f, 0f), 0.6f, 4f, 24.76f, 0.0f, 0.0f)	};
				{
					bool pc	= false;
					bool box= false;
					// Only entries with a non-zero id and a loaded BattleChara model count. Flag
					// bit 64 marks a box, otherwise an id above 13 marks pc. Both together select
					// menu_camera[2], box alone [1], and anything else [0].
					for ( int i=0; i<bt_work.act.Length; i++ )
					{
						if ( bt_work.act[i].para.id == 0 )
							continue;
						SB_PARA sbp = bt_work.act[i].para;
						BattleChara bc = bt_BattleChara(sbp);
						if( bc == null || bc.GetModel() == null )
							continue;

						if ( btst(sbp.flag,64u) )
							box	= true;
						else if ( sbp.id > 13 )
							pc	= true;
					}
					CameraSetting to = null;
					if ( pc && box )
						to		= menu_camera[2];
					else if ( box )
						to		= menu_camera[1];
					else
						to		= menu_camera[0];
					bt_banm_camera_smooth(CurrentCamera,CurrentCamera,to,NEAR_CLIP_DEFAULT,0);
				}
			}
			if ( btst(cam_sys.sp_cam.flag,1) )
			{
				pt = cam_sys.sp_cam;

				if ( last_end(pt) )
				{
					/* Empty */
				}

				// pt ends null, so in this mode no BT_CAM is advanced further down.
				pt = null;
			}
		}
		else if (cam_sys.menu)
		{
			pt = get_busy_cam(cam_sys.menu_cam);
		}
		else if ( btst(cam_sys.sp_cam.flag,1) )
		{
			pt = cam_sys.sp_cam;
		}
		else
		{
			pt = get_busy_cam(cam_sys.menu_cam);
		}

		// While ghost is set, nothing is advanced until bt_cam_turn_end clears it.
		if ( cam_sys.ghost == true )
		{
			/* Empty */
		}
		else if ( pt != null )
		{
			bt_cam_setting_update(pt);

			// The frame count moves only after the program has run, so each program sees frame 0
			// on its first call.
			pt.frame += 1;
		}
	}

	/// <summary>
	/// Returns sp_cam only while its flag bit 1 is set, otherwise null.
	/// </summary>
	static public BT_CAM bt_cam_active ()
	{
		if ( btst(cam_sys.sp_cam.flag,1) )
		{
			return cam_sys.sp_cam;
		}
		return null;
	}

	static public void bt_cam_menu(bool on, bool actor_group = true)
	{
		cam_sys.menu = on;
		// Both frame counters are reset so the menu program restarts from frame 0 on every toggle.
		cam_sys.base_frame = 0;
		cam_sys.menu_cam.frame = 0;

		if ( actor_group && on )
		{
			bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_PC,true);
			bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_MONS,true);
		}

		if ( on && isKaiCamera(cam_sys.cam_opt.Type) )
			ScreenInForce(-1, 0, 1u, null);

	}

	static public void bt_eff_done_hookKihon(BT_EFF eff)
	{
		// A cam_push_id other than -1 means state was saved earlier. It is copied back and the id
		// is reset to -1, so the restore happens at most once.
		if(bt_work.cam_push_id != -1)
		{
			BattleScene.CameraChange(bt_work.cam_push_id);
			mm4.CurrentCamera.@set(mm4.CurrentCameraPush);
			bt_work.cam_mode = bt_work.cam_print = bt_work.cam_push_id;
			// The saved effect references are cleared before cam_sys is overwritten from the push
			// copy, so the restored cameras keep no link to an effect.
			mm4.cam_sys_push.sp_cam.eff = mm4.cam_sys_push.menu_cam.eff = null;
			bt_work.cam_lot1 = cam_lot1_push;
			bt_work.cam_lot2 = cam_lot2_push;
			cam_sys.@set(cam_sys_push);
			cam_actor.@set(cam_actor_push);
			bt_work.cam_push_id = -1;
			bt_cam_menu(false, true);

            if (isKaiCamera(cam_sys.cam_opt.Type))
				ScreenInForce(-1, 0, 1u, null);

		}

		// This runs whether or not a restore took place.
		bt_work.act_cam = false;
		eff.bt_eff_done();
	}

	static public void bt_eff_done_hook (BT_EFF eff)
	{
		BT_CAM cam = eff.bt_cam;
		// Priority 2 and above sets bit 16 and drops the effect link. Every camera records the
		// frame and sets bit 2, which stops bt_cam_param_update from tracking the effect.
		if ( cam.prio >= 2 )
		{
			bset(ref cam.flag,16);
			cam.eff = null;
		}
		cam.eff_done_frame = cam.frame;
		bset(ref cam.flag,2);
		eff.bt_eff_done();
	}

	public static void bt_cam_done ( BT_CAM cam )
	{
		// If the camera is still active, has no effect-done bit and still holds an effect, that
		// effect is given bt_eff_done_cam as its done routine.
		if ( btst(cam.flag,1) && !btst(cam.flag,2) && cam.eff != null )
			cam.eff.ts_done = BT_EFF_DONE.bt_eff_done_cam;
		// High-priority cameras set bit 16 and stay active. Lower ones clear bit 1, so
		// bt_cam_active and bt_cam_update stop choosing them.
		if ( cam.prio >= 2 )
		{
			bset(ref cam.flag,16);
		}
		else
		{
			bclr(ref cam.flag,1u);
		}
	}

	public static void bt_cam_param_update(BT_CAM cam)
	{
		// The frame increments even when the checks below return early.
		cam.frame += 1;
		if (btst(cam.flag, 2))
		{
			return;
		}
		if (cam.eff == null)
		{
			return;
		}
		BT_EFF eff = cam.eff;
		// With effect bit 256, a watched object's position is used. With no watched object and
		// watch_nnn set, eff_pos is left unchanged.
		if (btst(eff.flag, 256u))
		{
			if (eff.watch != null)
				cam.eff_pos = eff.watch.pos;
			else
			{
				if (eff.watch_nnn)
				{
					return;
				}
				cam.eff_pos = eff.pos;
			}
		}
		else
			cam.eff_pos = eff.pos;
	}

	/// <summary>
	/// Copies the seven shared fields from a CameraSetting into CameraSettingData; bt_cam_convert2
	/// copies the same fields the other way.
	/// </summary>
	static public void bt_cam_convert ( CameraSettingData data, CameraSetting setting )
	{
		data.TargetPos = setting.TargetPos;
		data.Rotate = setting.Rotate;
		data.FovY = setting.FovY;
		data.DepthLevel = setting.DepthLevel;
		data.TargetDistance = setting.TargetDistance;
		data.NEAR_CLIP = setting.NEAR_CLIP;
		data.FAR_CLIP = setting.FAR_CLIP;
	}

	static public void bt_cam_convert2(CameraSetting cam, CameraSettingData setting)
	{
		cam.TargetPos = setting.TargetPos;
		cam.Rotate = setting.Rotate;
		cam.FovY = setting.FovY;
		cam.DepthLevel = setting.DepthLevel;
		cam.TargetDistance = setting.TargetDistance;
		cam.NEAR_CLIP = setting.NEAR_CLIP;
		cam.FAR_CLIP = setting.FAR_CLIP;
	}

	public static void bt_cam_turn_end()
	{
		// Clearing ghost lets bt_cam_update advance cameras again.
		cam_sys.ghost = false;
	}

	private static void bt_cam_setting_update(BT_CAM cam)
	{
		// SHOTLOOK and SHOTLOOK_SP share one routine; a type not listed does nothing.
		switch (cam.setting.type)
		{
		case BT_CAM_PROG.BT_CAM_PROG_MENU:
			cam.bt_cam_type_menu();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_WIDE:
			cam.bt_cam_type_wide();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK:
			cam.bt_cam_type_shotlook();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK_SP:
			cam.bt_cam_type_shotlook();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_VS:
			cam.bt_cam_type_vs();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_ZOOM:
			cam.bt_cam_type_zoom();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_01:
			cam.bt_cam_type_01();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_02:
			cam.bt_cam_type_02();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_03:
			cam.bt_cam_type_03();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_04:
			cam.bt_cam_type_04();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_05:
			cam.bt_cam_type_05();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_06:
			cam.bt_cam_type_06();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_07:
			cam.bt_cam_type_07();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_08:
			cam.bt_cam_type_08();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_09:
			cam.bt_cam_type_09();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_10:
			cam.bt_cam_type_10();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_11:
			cam.bt_cam_type_11();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_12:
			cam.bt_cam_type_12();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_13:
			cam.bt_cam_type_13();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_14:
			cam.bt_cam_type_14();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_15:
			cam.bt_cam_type_15();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_16:
			cam.bt_cam_type_16();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_17:
			cam.bt_cam_type_17();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_18:
			cam.bt_cam_type_18();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_19:
			cam.bt_cam_type_19();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_20:
			cam.bt_cam_type_20();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_21:
			cam.bt_cam_type_21();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_22:
			cam.bt_cam_type_22();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_23:
			cam.bt_cam_type_23();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_24:
			cam.bt_cam_type_24();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_25:
			cam.bt_cam_type_25();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_26:
			cam.bt_cam_type_26();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_27:
			cam.bt_cam_type_27();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_28:
			cam.bt_cam_type_28();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_29:
			cam.bt_cam_type_29();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_30:
			cam.bt_cam_type_30();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_31:
			cam.bt_cam_type_31();
			return;
		case BT_CAM_PROG.BT_CAM_PROG_32:
			cam.bt_cam_type_32();
			break;
		}
	}
}
