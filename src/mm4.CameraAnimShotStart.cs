/*
 * Decides when an attack starts a battle camera shot, restores a saved camera, and gates when a
 * shot effect may start. bt_cam_anim_start is the main path: it ends or keeps the running special
 * camera in cam_sys.sp_cam, draws a camera id from the animation table, turns the shooter with
 * shot_turn, and passes the id to bt_cam_entry_banm or bt_cam_kihon. The methods share static
 * state in bt_work, cam_sys, CurrentCamera and their push copies, and they talk through bits in
 * each flag word. bt_cam_pop copies the push copies back, and only while cam_push_id is not -1. On
 * the effect side, bt_eff_start builds and registers a BT_EFF. shot_start_wait and its wrappers
 * then hold it back until its user may act, and shot_start asks once for the matching camera.
 */
using AnimId = BattleVerConstants.AnimId;
using Priority = BattleCamera.Priority;
using System;

using UnityEngine;


public partial class mm4
{
	/*--[Const]----------------------------------------*/
	/*--[Var]------------------------------------------*/

	/*--[Pro]------------------------------------------*/

	/*-------------------------------------------*/
	/*
	 *	BARM連動演出開始
	 */
	public static BT_CAM bt_cam_anim_start(int mes_no,BT_EFF efp )
	{
		// chk stays null on every early return, so a null result means no camera shot began.
		BT_CAM	chk = null ;

		if( CheckMinimumCameraTime() == false )
		{
			// wait for it
			return chk ;
		}
		// Set when a BARM camera was applied through BattleScene.CameraSet, so cam_change_frame is
		// saved even if no BT_CAM is returned.
		bool isSpUse = false;

		if( efp == null )
		{
			mark() ;
			return chk ;
		}

		// For a real message number, an attack with bit 32 set gets no camera, and the running
		// camera is left as it is.
		if( mes_no != -1 )
		{
			if( efp.atk != null  )
			{
				if( btst( efp.atk.flag , (ushort)32 ) == true )
				{
					return chk ;
				}
			}
		}

		// -1 only asks the special camera to end. A ghost camera whose bit 1 is already clear is
		// popped at once, so the pushed camera comes back now and not at the next request.
		if( mes_no == -1 )
		{
			/*-ｽｰﾊﾟｰｶﾒﾗｴﾝﾄﾞ-*/
			bset( ref cam_sys.sp_cam.flag , BT_CAM_FLAG_FORCE_END ) ;

			if( cam_sys.ghost == true )
			{
				if( btst( cam_sys.sp_cam.flag , 1 ) == false )
				{
					cam_sys.ghost = false ;
					bt_cam_pop( null ) ;
				}
			}
			return chk ;
		}

		// Rush interrupt: a running special camera (bit 1) of priority Player3 or higher that is
		// in rush mode meets a rush attack. During a consecutive attack it is always ended.
		// Otherwise it is kept, and null is returned, when the user and target are the same.
		if( mes_no != -1 && 
			btst( cam_sys.sp_cam.flag , 1 ) == true &&
			cam_sys.sp_cam.prio >= (int)Priority.Player3 && 
			cam_sys.sp_cam.rush == true &&
			efp.atk.rush != 0 )
		{
			/*ﾗｯｼｭﾓｰﾄﾞの場合は割り込む*/
			if( renzoku_atk_flg != 0 )
			{
				bset( ref cam_sys.sp_cam.flag , BT_CAM_FLAG_FORCE_END ) ; /*ｶﾒﾗ強制切り替え*/
			}
			else
			{
				if( cam_sys.sp_cam.user_id == efp.user_id && cam_sys.sp_cam.tgt_id == efp.atk.trg )
				{
					return chk ;
				}
				bset( ref cam_sys.sp_cam.flag , BT_CAM_FLAG_FORCE_END ) ; /*ｶﾒﾗ強制切り替え*/
			}
		}

		// When full_cam is off and the same user still has actions counted, a running
		// high-priority camera is left alone and no new shot starts.
		if (!bt_work.full_cam && bt_action_count(efp.user_id) > 0 && btst(cam_sys.sp_cam.flag, 1) && cam_sys.sp_cam.prio >= (int)Priority.Player3)
		{
			Debug.LogWarning("#複数行動者カメラキャンセルを現在OFFにしている");
			return chk;
		}


		// Any camera still running or ghosted at Player3 priority or above is force-ended here,
		// before the checks below. So a consecutive attack, a camera lock, debug switch 1 or
		// monster-only mode still ends the old camera but starts no new one.
		if( btst( cam_sys.sp_cam.flag , 1 ) == true || cam_sys.ghost == true )
		{
			if( cam_sys.sp_cam.prio >= (int)Priority.Player3 ) // 演出中で強制的に割り込むべき場合
			{
				bset( ref cam_sys.sp_cam.flag , BT_CAM_FLAG_FORCE_END ) ;

				if( cam_sys.ghost == true )
				{
					if( btst( cam_sys.sp_cam.flag , 1 ) == false )
					{
						cam_sys.ghost = false ;
						bt_cam_pop( null ) ;
					}
				}
			}
		}

		if( renzoku_atk_flg != 0 )
		{
			/*
			 *	連続攻撃発動時は、カメラワークしない
			 */
			return chk ;
		}
		if( btl_cam_is_lock() == true )
		{
		    return chk;
		}
		if( bt_work.debug_act_cam_sw == 1 )/*ｶﾒﾗOFFの場合*/
		{
		    return chk;
		}
		// With mons_only_cam, user ids below 14 get no camera.
		if (bt_work.mons_only_cam == true && efp.user_id < 14)
		{
			// userID 14未満：プレイヤー・幻獣を除く
			return chk;
		}

		// A message number at or beyond btlanm_vsize starts nothing; chk stays null and isSpUse
		// stays false.
		if (mes_no < btlanm_vsize)
		{
			SBTLANIME bm = btlanm[ mes_no ] ;

			int temp = bt_work.cam_print;
			// If the draw repeats the camera now shown (cam_print), it is drawn one more time to
			// lower repeats. Example: cam_print 7 and a first draw of 7 lead to a second draw,
			// which may still be 7.
			int info = btlcam_lottery(bm.cam, -1);
			if (temp == info)
			{
				info = btlcam_lottery(bm.cam, -1);
			}

			if( info <= 0 )
			{
				return chk ;
			}

			// The shooter is turned before the camera is picked and set up, so the setup below
			// sees the new facing and shot_rot.
			shot_turn( efp ) ;

			
			/*
			 *	ｶﾒﾗｼｮｯﾄｱﾆﾒ
			 */
			int current_id = -1 ;
			CameraSetting cam = new CameraSetting();

			// For BARM camera types, bt_banm_camera_find fills cam for this message and the user's
			// btl_para entry (user_id is 1-based). A non-negative id is applied at once and
			// becomes current_id for bt_cam_entry_banm; otherwise current_id stays -1.
			if( info != 0 && banm_cam_check( info ) == true )
			{
				current_id = bt_banm_camera_find( cam , (ushort)mes_no ,
												  btl_para[efp.user_id-1] ) ;

				if( current_id >= 0 )
				{
					BattleScene.CameraSet( cam , info );
					isSpUse = true;
				}

			}

			if( info != 0 )
			{
			    // When anim_check rejects the shot, bt_cam_pop(null) brings back any pushed camera
			    // instead of leaving the old one.
			    if (anim_check(info))
			    {
			        // The debug override replaces info only after the BARM lookup, which used the
			        // drawn id.
			        if (bt_work.debug_act_cam_sw == 2)
			        {
			            info = bt_work.debug_act_cam_no;
			        }

			        if (bt_work.main == false && info == 92)
			        {
			            return chk;
			        }

			        {
			            // Camera types 12 and above go to bt_cam_entry_banm and lower types to
			            // bt_cam_kihon. For example, type 11 becomes 0 (kihon) and type 12 becomes
			            // 1 (entry_banm).
			            System.Int32 eval0 = (System.Int32)BattleScene.CameraType(info);
			            eval0 = eval0 < 12 ? 0 : 1;
			            switch (eval0)
			            {
			                case 1:
			                    chk = bt_cam_entry_banm
                                (
			                        info,
			                        current_id,
			                        efp
                                ); break;
			                case 0:
			                    chk = bt_cam_kihon
                                (
			                        info,
			                        efp
                                ); break;
			            }
			        }
			    }
			    else
			    {
			        bt_cam_pop(null);
			    }
			}
		}

		if (chk != null)
		{
			// The rush mark is set only when the attack has rush and the type of the camera now
			// printed passes RushCameraType. Inside this branch the assigned expression is always
			// true.
			if( efp.atk.rush != 0 && ( RushCameraType( BattleScene.CameraType(bt_work.cam_print) ) ) )
			{
				chk.rush = (efp.atk.rush != 0 || (bool)false );
			}
			// Applies the new camera in this same call.
			bt_cam_update( false ) ;
		}
		if (chk != null || isSpUse == true)
		{
			// cam_change_frame 保存
			// 行動時に保存してしまうと、Dice時に無駄にリセットさせてしまう
			// そのため、チャンとカメラ制御が走る状態の時だけ保存する
			bt_work.cam_change_frame = bt_work.update_frame;
		}

		return chk ;
	}

	/*--------------------------------------------------*/
	/*
	 *	カメラ再生チェック	
	 */
	public static bool banm_cam_check(  int mes_no )
	{
		BT_CAM_TYPE camID = BattleScene.CameraType( mes_no );

		return isBanmCamera( camID );
	}

	/*------------------------------------*/
	/*
	 *	
	 */
	public static bool anim_check( int  aID )
	{
		bool	ret = false ;

		// Savecam mode turns shots off, ahead of even the debug switch.
		if( bt_cam_savecam_mode() == true )
		{
			return false;
		}

		if( bt_work.debug_act_cam_sw == 2 ) 
		{
		    /*カメラandマップギミックｶﾒﾗ指定は必ず再生*/
		    return true;
		}

		if ( banm_cam_check( aID ) == false  )
		{
			// Non-BARM cameras play by chance: g_config.btl_camera indexes the table
			// 0,25,50,75,100, and randi(100) is compared with that threshold. For example, setting
			// 2 gives a threshold of 50. An index outside 0..4 throws.
			ret = ( randi(100) < 	 	new byte[]{ 0 , 25 ,50 ,75 , 100 }[ 	
				                 	g_config.btl_camera 	
				 						] && true );
		    ret = ret == (bool)true;
		}
		else
		{
			/*BARM連動カメラは見栄えのため常に100%発動*/
			ret = true;
		}

		return ret ;
	}

	/*------------------------------------*/
	/*
	 *	
	 */
	public static void work_update( BT_CAM cp , BCAM_ANIM_WORK  p )
	{
		BT_ACT	ta , ta2 ;

		// The work is refreshed only while bit 16 is clear; once it is set, positions and angles
		// stay at their last values.
		if( btst( cp.flag , 16 ) == false )
		{
			p.eff = btst( cp.flag , 16 ) ? null : cp.eff ;

			if( p.eff != null )
			{
				// An effect with bit 256 and a watch effect is swapped for the watched one.
				if( btst( p.eff.flag , 256u ) == true &&
					p.eff.watch != null )
				{
					p.eff = p.eff.watch ;
				}
			}



			// user_id and tgt_id are 1-based indexes into bt_work.act.
			p.user = bt_work.act[ cp.user_id-1 ] ;
			p.tgt  = bt_work.act[ cp.tgt_id -1 ] ;

			ta = p.user ;
			ta2 = p.tgt ;

			// For a rider (noriori non-zero), the position is taken from the act entry at tank_i,
			// which is used as a 0-based index.
			if( ta.para.noriori != 0 )
			{
				ta = bt_work.act[ ta.para.tank_i ] ;
			}
			if( ta2.para.noriori != 0 )
			{
				ta2 = bt_work.act[ ta2.para.tank_i ] ;
			}

			// A missing chara keeps the previous position or rotation.
			p.user_pos = ta.chara != null ? ta.chara.Hit1Pos3 : p.user_pos ;
			p.tgt_pos  = ta2.chara != null ? ta2.chara.Hit1Pos3 : p.tgt_pos ;

			// The user yaw comes from shot_rot, which shot_turn writes, and not from the model.
			p.user_rot = ta.shot_rot ;
			p.tgt_rot  = ta2.chara != null ? ta2.chara.Rot.y : p.tgt_rot ;

		}
	}

	/*------------------------------------*/
	/*
	 *	
	 */
	public static void rot_pos( out Vector3 ret , Vector3 src , float rot , float len )
	{
		// The angle is shifted by ANG_ROT(180) before the offset, and the height is copied
		// unchanged. SAFE_SHOT_MOVE passes a negative len.
		rot += ANG_ROT(180.0f);
		ret.x = src.x + math.SinRad( rot ) * len ;
		ret.z = src.z + math.CosRad( rot ) * len ;
		ret.y = src.y ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static void cam_hei( Vector3 pos , float c , Vector3 rot , float rotv )
	{
		// Raises the target height by c and adds rotv to the yaw, measured from the given pos and
		// rot.
		CurrentCamera.TargetPos.y = pos.y + c ;
		CurrentCamera.Rotate.y = rot.y + rotv ;
	}
	/*---------------------------------------------*/
	/*
	 *
	 */
	public static void shot_turn( 	BT_EFF eff )
	{
		// atk.id and atk.trg are 1-based. Both models are read before eff.atk is tested, so a
		// caller must supply an attack and two charas.
		BT_ACT	ta = bt_work.act[ eff.atk.id-1 ] ,
				ta2 =  bt_work.act[ eff.atk.trg - 1] ;
		/*
		 * 原点は頭にしろ
		 */
		Vector3	sp = ta.chara.GetModel().GetPos() ;
		Vector3	cp = ta2.chara.GetModel().GetPos() ;
bool flag=false;
float rot = 0;

		// Attacks with bit 16 leave flag false, so no rotation is applied.
		if( eff.atk != null && btst( eff.atk.flag , (ushort)16 ) == true )
		{
			/*ｶﾒﾗﾌﾗｸﾞ*/
		}
		else
		{
			if( btst( eff.flag , 32768u ) == true )
			{
				return ;
			}


			// There is no turn when the target is the attacker itself or the actor stored in its
			// tank_i.
			if( ta.para.tank_i != ( ta2.para.id - 1 ) && ta != ta2 )
			{
				Vector3	rv = cp - sp ;
				// Yaw is taken from Atan2(x, z) of the vector from attacker to target.
				rot = math.Atan2Rad( rv.x , rv.z ) ;

				if( eff.atk != null && eff.atk.sub_act2 == mm4.F_DREAM_OVER )
				{
					rot += ANG_ROT(180) ;
				}

				flag = true ;
				// shot_rot keeps the yaw before the tank correction below, while bt_chara_rot gets
				// the corrected one.
				ta.shot_rot = rot ;
				if( ta.chara.type == BattleChara.TYPE.TYPE_TANK ||
					ta.chara.type == BattleChara.TYPE.TYPE_BIKE )
				{
					if( eff.atk.act_zokusei == 1 ||
					    eff.atk.act_zokusei == 16 )
					{
						if( eff.atk.sub_act1 >= 5 )	
						{
							// For this range, bit 65536 in flag2 makes the barrel camera happen
							// only once: the first call sets the bit, and later calls find it set
							// and skip the rotation.
							if(eff.atk.hani == EMC_HANI.RNG_MMS_LVUP_SE)
							{
								/*戦車幻獣前砲限定ｶﾒﾗ*/
								if( ( ta.para.flag2 & 65536u ) != 0 )
								{
									flag = false ;
								}
								
								bset( ref  ta.para.flag2 , 65536u ) ;
							}

							if( flag == true )
							{
								Vector3	offset = new Vector3(5 , 0 , 0);
								BattleTank	btk = (BattleTank)ta.chara ;
								Matrix4x4	mtx = Matrix4x4.identity;
								int pos = eff.atk.sub_act1 ;

								// The model yaw is fixed to ANG_ROT(270) before GetShotMatrix, so
								// the barrel matrix always starts from the same base. The gun
								// index is sub_act1 - 5, for example sub_act1 5 gives gun 0.
								btk.GetModel().SetRotY( ANG_ROT(270) ) ;
								btk.tankControl.GetShotMatrix( ref mtx , pos - 5 , 0 , false );

								Vector3	fp = mtx.MultiplyVector( offset );

								// The yaw of the barrel direction (offset (5,0,0) through the
								// matrix) is taken away and ANG_ROT(90) added, so the chosen
								// barrel and not the hull points at the target.
								rot = rot - math.Atan2Rad( fp.x , fp.z ) + ANG_ROT(90) ;
							    
								// Saves the frame and the unit direction to the target for later
								// tank motion.
								ta.tank_rot_frame = bt_work.update_frame;
								ta.shot_mv = rv ;
								ta.shot_mv.Normalize();
							}
						}
					}
				}
			}
		}

		if( flag == true )
		{
			bt_chara_rot( ta.para , rot ) ;
		}
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static void work_end_update( BT_CAM cp )
	{
		// Only cameras not yet popped (bit 128 clear) are adjusted.
		if( btst( cp.flag , 128 ) == false )
		{
			CurrentCamera.Rotate.y    = EZ_CLAMP( CurrentCamera.Rotate.y , 0.5f , CurrentCamera.Rotate.y  	);
			CurrentCamera.TargetPos.y = EZ_CLAMP( CurrentCamera.TargetPos.y , 0.2f , CurrentCamera.TargetPos.y 	);
			/*
			 *	ｶﾒﾗﾎﾟｽ合わせ
			 */
			if( CurrentCamera.Rotate.x == CurrentCamera.TargetPos.x && 
				CurrentCamera.Rotate.y == CurrentCamera.TargetPos.y &&
				CurrentCamera.Rotate.z == CurrentCamera.TargetPos.z )
			{
				CurrentCamera.Rotate.x += NEAR_CLIP_DEFAULT ;
			}
		}
		// The frame counter goes up on every call, popped or not.
		cp.lw.frame++ ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static void bt_cam_pop( BT_CAM cp )
	{
		// With a camera, the pop happens once, because bit 128 blocks a repeat. With null it
		// happens whenever a push is stored. Both need cam_push_id not -1.
		bool do_flag = false ;

		if( cp != null )
		{
			if( btst( cp.flag , 128 ) == false )
			{
				bset( ref cp.flag , 128 ) ;
				do_flag = true ;
			}
		}
		else
		{
			if( bt_work.cam_push_id != -1 )
			{
				do_flag = true ;
			}
		}
		
		if( do_flag == true && bt_work.cam_push_id != -1 )
		{
			/*1lvﾌﾟｯｼｭﾎﾟｯﾌﾟ*/

			bt_work.cam_change_frame = bt_work.update_frame;

			// Brings back the camera id, CurrentCamera, cam_sys, cam_actor and both lottery values
			// from their push copies.
			BattleScene.CameraChange( bt_work.cam_push_id );
            
			CurrentCamera.set( CurrentCameraPush );
			
			bt_work.cam_mode = bt_work.cam_print = bt_work.cam_push_id ;

			/*ｶﾒﾗﾜｰｸ作成*/
			cam_sys_push.sp_cam.eff = null ;
			// Effect links are cleared in the push copy before it is copied back, so the restored
			// state holds no effect.
			cam_sys_push.menu_cam.eff = null ;
			cam_sys.set( cam_sys_push ) ;
			cam_actor.set( cam_actor_push ) ;

			bt_work.cam_lot1			= cam_lot1_push ;
			bt_work.cam_lot2			= cam_lot2_push ;
			if( cp != null )
			{
				cp.eff = null ;
			}
			// -1 marks the push slot empty, so a second pop does nothing.
			bt_work.cam_push_id	= -1 ;

			/*MENUをﾌﾟｯｼｭﾎﾟｯﾌﾟ*/
			bt_cam_menu( false , true ) ;

			if( isKaiCamera( cam_sys.cam_opt.Type ) == true )
			{
				ScreenInForce( -1 ,0, 1 ,null );
			}
		}

	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static bool last_end( BT_CAM cp )
	{
		bool ret = false;

		// Ending starts on force-end, or when bit 16 is set and bit 32 is clear.
		if( btst( cp.flag , BT_CAM_FLAG_FORCE_END ) == true || (
			btst( cp.flag , 16 ) == true &&
			btst( cp.flag , 32 ) == false ) )
		{
			/*終了処理開始*/

			bool	end_f = btst( cp.flag , BT_CAM_FLAG_FORCE_END ) && true ;

			// Rush cameras end when BattleMainTaiki is true. Other cameras end once last_frame
			// passes 20, that is on the 21st counted call. Force-end ends them at once.
			if( cp.rush == true )
			{
				if( BattleMainTaiki() == (bool)true )
				{
					end_f = (bool)true ;
				}
			}
			else
			{
				if( ++cp.lw.last_frame > 20 )
				{
				    /*ワークが終了してしばらく経っている場合*/
					end_f = (bool)true ;
				}
			}

			if( end_f == true )
			{
				/*最終フレームに到達もしくは強制終了*/
				if( btst( cp.flag , BT_CAM_FLAG_FORCE_END ) == true )
				{
					// A forced end pops now. A natural end leaves ghost set, and bt_cam_anim_start
					// pops it later.
					cam_sys.ghost = false ;
					bt_cam_pop( cp ) ;
				}
        		else
				{
					cam_sys.ghost = true ;
				}

				// Clearing force-end, 16 and 1 stops this block from running again, so true is
				// returned once per ending.
				bclr( ref cp.flag , (uint)( BT_CAM_FLAG_FORCE_END | 16 | 1 ) ) ;
				bt_work.act_cam = false;
				ret = true ;
			}
		}

		return ret ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static void banim_update( BT_CAM cp )
	{
		// While waiting (bit 16) with proc non-negative, proc becomes -1 when bit 32 is clear or
		// the user is dead.
		if( btst( cp.flag , 16 ) == true )
		{
			/*ｱﾆﾒﾄﾞ待ちなら*/
			if( cp.lw.proc >= 0 )
			{
				if( btst( cp.flag , 32 ) == false ||
					para_sibou( btl_para[ cp.user_id-1 ] ) == true )
				{
					cp.lw.proc = -1 ;
				}
			}
		}
	}
	/*----------------------------------------*/
	/*
	 *	武器の攻撃#05のタイミング確認
	 */
	static bool atk5_timing_check( BT_EFF	rcp )
	{
		/*
		 *	攻撃#05のタイミング確認
		 */
		if( !Logattack5check )
		{
			// The flag makes the warning log only once.
			Logattack5check = true ;

			Debug.LogWarning("attack5check() 未作成");
		}

		 // Ready from frame 15 on.
		 if( rcp.frame >= 15 )
        {
            return true ;
        }

		return false ;
	}

	/*
	 *	白煙生成終了チェック　
	 *	
	 */
	public static bool hassya_end_check( BT_EFF bep )
	{
		bool	ret = false ;

		// Checks in order: bit 8192 ends at once, and bit 2 ends by time.
		if( btst( bep.flag , 8192u ) == true  )
		{
			ret = true ;
		}
		else if( btst( bep.flag , 2u ) == true  )
		{
			/*
			 * 	01や03っぽいホーミングPROG02の処理　
			 */

			if( bep.shot.time_arg == 0 )
			{
				/*ﾃﾞﾌｫﾙﾄ引数ならば時間で終了*/
				if( atk5_timing_check(bep) == true  )
				{
					ret = true ;
				}
			}
			else
			{
				/*浮遊砲ﾓｰﾄﾞは引数秒で終了*/
				/*
				 *	浮遊砲の時はfpsは関係ないらしい・・・
				 */
				if( bep.frame >= (bep.shot.time_arg/3) )
				{
					ret = true ;
				}
			}
		}
		else if( bep.p_efg != null )
		{
			// With an effect and no feedback, bit 1 ends only when its chara leaves the screen.
			// Without bit 1, or once feedback is set, it ends at once.
			if( bep.p_efg_feedback.val == false )
			{
				if( btst( bep.flag , 1u ) == true )
				{
					BattleChara bc = (BattleChara) bep.p_efg;
					if( CheckScreenPos( bc.ScreenPos ) == false )
					{
						/*ｶﾒﾗ外*/
						ret = true ;
					}
				}
				else
				{
					ret = true ;
				}
			}
			else
			{
				ret = true ;
			}
		}

		// Any effect also ends when its user's chara is off screen.
		if (ret == (bool)false && CheckScreenPos(bt_work.act[bep.user_id - 1].chara.ScreenPos) == (bool)false)
		{
			ret = true;
		}

		return ret ;
	}

	/*-------------------------------------------*/
	/*
	 *	dest=0:指定リセット 
	 *	dest=-1:無指定
	 *	ｶﾒﾗ「無指定」の場合は特殊処理
	 */

	public static void bt_cam_event( int dest , int trg_id , int frame )
	{
		// before holds the earlier event camera, so the first activation (before 0) can be told
		// apart from a change of target.
		int	before = cam_sys.eve_cam ;

		if( dest == 0 )
		{
			cam_sys.eve_cam = dest ;
		}
		else
		{
			if( before == 0 )
			{
				// The first activation enters BARM camera 108 with no effect and clears both saved
				// event values.
				int mes_no = 108 ;

				bt_cam_entry_banm( mes_no , 0 , null ) ;
				cam_sys._eve_cam = -1 ;
				cam_sys._eve_trg = -1 ;
				cam_sys.event_on = true;
			}

			cam_sys.eve_trg = trg_id ;
			cam_sys.eve_cam = dest ;
		}

		if( frame != 0 )
		{
			/*スムース切り替え*/

			if( before == 0 )
			{
				// On the first smooth switch, the camera starts from the pushed one and the
				// rotation of every live slot among the 23 is reset.
				CurrentCamera = CurrentCameraPush ;

				for(int i = 0 ; i < 23 ; i++ )
				{
					if( btl_para[ i ].id != 0 && btl_para[ i ].seizon != 0 )
					{
						BattleChara chr = bt_work.act[ i ].chara ;
						if( chr != null )
						{
							Rotate_set( btl_para[ i ].id , 0 , 0 ) ;
						}
					}
				}
			}

			// 12345.0f marks that Rotate already holds a computed position, so the change from
			// distance to position runs only once.
			if( CurrentCamera.TargetDistance != 12345.0f )
			{
				CurrentCamera.Rotate = cam_calc_position( CurrentCamera.TargetPos ,
														  CurrentCamera.Rotate ,
														  CurrentCamera.TargetDistance 
														  );

				CurrentCamera.TargetDistance  = 12345.0f ;
			}

			cam_sys.smooth_cam = CurrentCamera;
			cam_sys.smooth_frame = frame ;
			// smooth_n 0 restarts the blend over frame steps.
			cam_sys.smooth_n = 0 ;
		}
		bt_cam_update( false ) ;
	}


	public static BT_EFH_TBL efh_fill( int efh )
	{
		// Ids at or past the table length fall back to entry 1.
		if( efh >= bt_efh_tbl.Length )
		{
			/*ﾃﾞｰﾀがないものは赤+ｴﾌｪｸﾄ削除*/
			efh = 1 ;
		}

		return bt_efh_tbl[ efh ] ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static bool isShotType( BT_EFF ep )
	{
		bool	flag = false ;

		// Only progs 0 and 11 count as non-shot.
		switch( ep.shot.prog )
		{
		case  0 :
		case  11 :

			flag = false ;
			break;

		default :
			flag = true ;
			break;
		}

		return flag ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	private static bool 
	isMagicShot( BT_EFF ep )
	{
		bool	flag = false ;

		// Progs 0, 3, 4, 7 and 12 count as magic.
		switch( ep.shot.prog )
		{
		case 	0 :
		case 	3 :
		case 	4 :
		case 	7 :
		case    12 :
			flag = true ;
			break ;
		}

		return flag ;
	}
	/*------------------------------------*/
	/*
	 *	
	 */
	public static float HitShiftVal( BT_EFF p )
	{
		float	r = 0 ;

         // -1 for shot progs and 1 for progs 0 and 11.
         if( isShotType( p ) == true)
         {
         	r = -1.0f ;
         }
         else
         {
         	r = 1.0f ;
        }

		return r ;
	}
	/*------------------------------------*/
	/*
	 *	落下地点高さ補正
	 */
	public static float air_shift( int user_id , int atk_id )
	{
		float	ret = 0 ;
		BT_ACT	act = bt_work.act[ user_id-1 ] ;

		if( act.chara != null )
		{
			// Only enemies with a non-zero layer get a shift: half the attacker's hit height, for
			// example Hit1Size.y 2.0 gives 1.0.
			if( act.chara.type == BattleChara.TYPE.TYPE_ENEMY )
			{
				GDCMonData	enemy1 = new GDCMonData( act.para.no ) ;

				if( bt_getLayer(enemy1) != 0 )
				{
					BT_ACT	ta = bt_work.act[ atk_id-1 ] ;

					if( ta.chara != null )
					{
						ret = ta.chara.Hit1Size.y * 0.5f ;
					}
				}
			}
		}

		return ret ;
	}
	/*------------------------------------*/
	/*
	 *	ｸﾘｴｲﾀｰｽﾀｰﾄ判定
	 */
	public static bool EFG_SAFE( BT_EFF bep )
	{
		// True only when the effect exists, has no feedback and bit 4194304 is clear.
		return bep.p_efg != null && bep.p_efg_feedback.val == false && btst( bep.flag , 4194304u ) == (bool)false ;
	}

	/*------------------------------------*/
	/*
	 *	shot_start_wait の短縮用関数
	 */

	public static bool SHOT_START_WAIT( BT_EFF bep )
	{
	    // -1 marks the effect done and returns true, 0 returns true to keep waiting, and 1 returns
	    // false so the caller goes on.
	    switch (shot_start_wait(bep))
	    {
	        case -1:
                TS_DEL_DELAYOPT(bep); return true;
            case 0: return true;
	    }

	    return false;
	}

	/*------------------------------------*/
	/*
	 *	shot_start とカメラ待ちの短縮用関数
	 */

    public static bool SHOT_START_AND_CAM(BT_EFF bep)
    {
        // Only effects with bit 32768 run shot_start. They stop and are marked done when the user
        // can't act or mot_wait passes 10, and they keep waiting while the camera wait fails.
        if (btst(bep.flag, 32768u) == true)
        {
            shot_start(bep);
            if (user_act_kanou(bep) == false)
            {
                TS_DEL_DELAYOPT(bep);
                return true;
            }

            if (btst(bep.flag, 32768u) == true && bep.mot_wait > 10)
            {
                TS_DEL_DELAYOPT(bep);
                return true;
            }


            if ( shot_start_cam_wait(bep) == false )
            {
                return true;
            }
        }

        BT_EFF.efg_efm(bep);

        return false;
    }

	/*------------------------------------*/
	/*
	 *	エフェクタ用の移動方向が０の時に方向を技から生成
	 */
	 
	public static void SAFE_SHOT_MOVE( BT_EFF bep )
	{
		// Fallbacks for a zero direction: first the target's keep_pos at its hit height, then a
		// point 8 units along the attacker's yaw through rot_pos.
		bep.mv = bep.ed - bep.st ;
		if( IsZero( bep.mv ) )
		{
			bep.ed = bt_work.act[ bep.atk.trg - 1].keep_pos ;
			bep.ed.y = bt_work.act[ bep.atk.trg-1 ].chara.Hit1Pos2.y ;

			bep.mv = bep.ed - bep.st ;
			if( IsZero( bep.mv ) )
			{
				rot_pos( out bep.ed , bep.st , 
						 bt_work.act[ bep.atk.id - 1 ].chara.Rot.y , -8.0f ) ;

				bep.ed.y = bt_work.act[ bep.atk.trg-1 ].chara.Hit1Pos2.y ;
						
				bep.mv = bep.ed - bep.st ;
			}
		}
	}
	
	/*------------------------------------*/
	/*
	 *	falg:PRG_END 終了フラグ
	 */
	public static void TS_DEL_DELAYOPT( BT_EFF	 p )
	{
		p.done_flag = true ;
	}


	/*------------------------------------*/
	/*
	 *	
	 */
	public static void shot_start( BT_EFF eff )
	{
		SB_PARA para = null ;


		// Bit 33554432 makes this run once per effect. It is set at the end even when no camera is
		// made, and shot_start_wait then returns 1.
		if( ( eff.flag & 33554432u )  != 0 )
		{
			return ;
		}


		if( eff.atk != null )
		{
			para = bt_find_para( eff.user_id );

		    // A camera is requested only when the attack lacks bit 8 and no animation camera is
		    // running.
		    bool eval0 = 
		    !btst(eff.atk.flag, (ushort)8) && 
		    btl_cam_is_anim(false) == false;

			if( eval0 )
			{
				BT_CAM_SETTING sp = new BT_CAM_SETTING();

				BT_CAM_PROG type = (BT_CAM_PROG)eff.shot.cam ;
				// Taken with the next test, VsForce turns every non-SP type into SHOTLOOK.
				if( bt_work.cam_tbl.opt.VsForce == true && type != BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK_SP )
				{
				    // バトル設定でADVお注視攻撃演出タイプが「VSに置き換える」設定
				    // かつ　対象の演出が　「注視攻撃（SP演出）」じゃない

				    // バトル中の演出を全てVSに誤魔化す
				    // VS演出は複雑な仕組みなので、ここでは定数をそのままいれる
				    type = BT_CAM_PROG.BT_CAM_PROG_VS;
				}

                if (type == BT_CAM_PROG.BT_CAM_PROG_VS)
				{
				    // ノーマル注視攻撃に変更する。
				    // VSだと、射撃演出終了時にバトルの演出の影響でエフェクトが出なくなる
				    type = BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK ;
				}


				// WIDE never creates a camera here.
				if( type != BT_CAM_PROG.BT_CAM_PROG_WIDE )
				{
					sp.cam[ 0 ].set( bt_work.cam_tbl.cam ) ;
					sp.prio = (int)Priority.Normal1 ;
					sp.type = type ;
					sp.user_id = para.id ;
					bt_cam_cre( sp , eff ) ;
				}
			}
		}

        bset( ref eff.flag , 33554432u ) ;
	}
	/*
	 * １枚目 ｶｰﾄﾞの持っている攻撃手段全てで攻撃出来るか調査
	 * アタリ:(TRUE) ﾊｽﾞﾚ:(FALSE)
	 */
	public static bool user_act_kanou( BT_EFF ep )
	{
		// Starts as true, and each rule can only clear it.
		bool			flag = true ;

		if( ep.atk != null )
		{
			SB_PARA para = bt_find_para( ep.user_id ) ;

			/*１人目は死亡の場合は発動しない*/
			if( para_sibou( para ) && ep.atk.act_zokusei != 8 )
			{
				flag = false ;
			}



			if( isKuruma( para ) == true )
			{
				valnetor.GDTank tank1 = new valnetor.GDTank( para.no ) ;
				// A vehicle whose first part value is 100 or more can only use act_zokusei 7.
				if( tank1.soubi_parts[ 0 ].DummyByte >= 100   )
				{
					if( ep.atk.act_zokusei == 7 )
					{
						/*戦車は修理以外使えない*/
					}
					else
					{
						flag = false ;
					}
				}
			}

			if( flag == true )
			{
			    /*２人目（攻撃対象）が車の場合*/
				SB_PARA para1 = bt_find_para( ep.atk.trg ) ;
                // Target checks apply only when atk.cnt is above 1.
                if( ep.atk.cnt > 1 && isKuruma( para1 ))
				{
					valnetor.GDTank tank = new valnetor.GDTank( para1.no ) ;
					if( tank.soubi_parts[ 0 ].DummyByte >= 100   )
					{
						flag = false ;
					}
				}
				
				if( ep.atk.cnt > 1 && para_sibou( para1 ) == true )
				{
					flag = false ;
				}
			}
		}

		return flag ;
	}

	/*------------------------------------*/
	/*
	 *	エフェクト・エフェクタ再生
	 */
	public static void efg_efh( BT_EFF bep )
	{
		int		efh;
		Vector3 pos ;
		BattleEffect	be ;
		if( bep.gaigeki != null && bep.gaigeki.atk.sub_act2 == mm4.F_CHINA_GIRL )
		{
			/*ﾁｬｲﾅｶﾞｰﾙ*/
			return ;
		}
		efh = bep.shot.efh ;
		if( efh != 0 )
		{
			// pos is worked out once and used for both the main effect and the sub-effect.
			hit_eff_pos( out pos , bep ) ;
			be = BattleScene.CreateEffect( EFH( efh ), pos, AnimMode.ANIM_MODE_ONETIME ,
										   null, null );

			if( be != null )
			{
				int idx = efh_fill( efh ).efh_pos_type ;
				// Position type 5 copies the target yaw. Type 6 copies the effect model's
				// rotation, or for prog 12 faces mv2 plus ANG_ROT(90).
				switch( idx )
				{
				case 5:
					BattleChara	bc =  bt_work.act[ bep.atk.trg -1 ].chara ;
					if( bc != null )
					{
						be.SetRot( 0	,bc.Rot.y ,0 ) ;
					}
					break;
				case 6:
					if( EFG_SAFE( bep ) == true )
					{
						BattleEffect	efg = bep.p_efg ;

						be.GetModel().SetRot( efg.GetModel().GetRot()) ;
					}
					else if( bep.shot.prog == 12 )
					{
						be.SetRot(0 ,math.Atan2Rad( bep.mv2.x , bep.mv2.z )+ANG_ROT(90),0);
					}
					break;
				}
			}

			/*ｻﾌﾞｴﾌｪｸﾄ生成*/
			if( efh_fill( efh ).data2 != 0 )
			{
				Debug.LogError( "EFH PLAY :"+ EFH( efh_fill( efh ).data2 )+pos.x + " " + pos.y + " " + pos.z );
				// The sub-effect is created at the same position and replaces be, which is no
				// longer used.
				be = BattleScene.CreateEffect( EFH( efh_fill( efh ).data2 ), pos, 
											   AnimMode.ANIM_MODE_ONETIME ,
											   null, null );
			}
		}
	}


	/*------------------------------------*/
	/*
	 *	
	 */
	public static BT_EFF bt_eff_start( SB_ATK at, int wait, Vector3 st , Vector3 ed ,
									   SHOT_SET stp , bool flag=false )
	{

		BT_EFF cp = new BT_EFF() ;
		int	 	shot = stp.prog ;

		// Self-side attacks with act_zokusei 6 are retargeted at the user.
		if( at.hani == EMC_HANI.RNG_SIDE_SELF &&
			at.id != at.trg &&
			at.act_zokusei == 6  	)
		{
			at.trg = at.id ;
		}
		// Progs 10 to 12 keep their own control. Other progs keep it only when chained, GEIGEKI or
		// bit 8; the rest get 13.
		switch( shot )
		{
		case 10	:
		case 11	:
		case 12 	:
			/*ｶｰﾄﾞと連動*/
			cp.ts_ctrl = shot ;
			break;
		default :
			if( flag == true || at.hani == EMC_HANI.RNG_GEIGEKI ||
				btst( at.flag , (ushort)8 ) == true )
			{
				/*ｶｰﾄﾞ同時並列発動又は誘爆*/
				cp.ts_ctrl = shot ;
			}
			else
			{
				/*ｶｰﾄﾞと別になるPROG*/
				cp.ts_ctrl = 13 ;
			}
			break;
		}
		cp.ts_ctrl_wait = wait ;
		cp.ts_done = BT_EFF_DONE.bt_eff_done ;
		cp.p_efm = cp.p_efg = cp.p_efg2 = cp.p_efg3 = null ;
		cp.p_efm_feedback.val = false ;
		cp.p_efg_feedback.val = false ;
		cp.watch = null ;
		cp.kuruma_wait = 5 ;

		cp.shot.set( stp ) ;

		// Prog 0 can't carry efg2, so it is logged and set to zero.
		if( shot == 0 )
		{
			if( cp.shot.efg2 != 0 )
			{
				SBTLANIME	bm = btlanm[ stp.banm ] ;
				Debug.LogError("アニメリストのエフェクト指定が間違っている？"+
					           " アニメ： "+ stp.banm + "(グラフィックへ連絡を！) : "+
					           cp.shot.efg2 + " tt:" + bm.tt);

				cp.shot.efg2 = 0 ;
			}
		}

		cp.atk.set( at ) ;

		SB_PARA para = bt_find_para( at.id ) ;
		BattleChara bc = bt_BattleChara( para ) ;

		cp.noriori = para.noriori ;

		BT_EFF.bt_attack_data( ref cp.attack , para , cp.atk , cp.shot ) ;

		Debug.LogWarning( para.id+"#noriori_f:"+para.noriori_f + " para.sub_act3 B : "+para.sub_act3 + "=="+ 3 +
						  " tank_i:"+para.tank_i +
						  " noriori:"+para.noriori+ " tgt:"+at.trg);

		// For attacks without bit 8, act_smp counts effects started for this para, and act_sub is
		// reset unless chained. The detach block below runs only for the first such effect.
		if( btst( at.flag , (ushort)8 )  == false )
		{
			if( flag == false )
			{
				/*誘爆ﾌﾗｸﾞがたっている場合−−特効４用*/
				para.act_sub = 0 ;
			}
			para.act_smp++ ;
		}

		/*誘爆は本体有無に関わらず処理*/
		if( at.hani == EMC_HANI.RNG_GEIGEKI )
		{
			bt_work.gaigeki.gaigeki = cp ;
			cp.gaigeki = bt_work.gaigeki ;
			bset( ref cp.flag , 32768u );
		}

		if( btst( at.flag , (ushort)16 ) == true )
		{
			bset( ref cp.flag , 672137216u );
		}

		if( at.act_zokusei == 17 &&
			bc.GetModel().GetVisible() == (bool)true )
		{
			/*チュートリアルの1月では弾を打たない*/
		}
		else if( para.act_smp == 1 && flag == false)
		{
			int	bv = 0 ;

			// Para bit 8388608 makes the detach happen only once.
			if( btst( para.flag , 8388608u ) == false )
			{
				switch( cp.atk.sub_act2 )
				{
				case 321:/*分離射撃*/
					BT_ACT	p = bt_work.act[ para.id -1 ] ;
					// An attached or hidden bike detaches, and bv is the 1-based tank slot;
					// otherwise bv is the user.
					if( p.chara.BikeAttachCheck == true ||
						p.chara.GetModel().GetVisible() == (bool)false )
					{
						bset( ref  para.flag , 8388608u ) ;

						if( p.chara.BikeAttachCheck == true )
						{
							BT_ACT	q = bt_work.act[ para._tank_i ] ;
							q.chara.BikeDetach( BattlePc.GetPcFileID( para.no ) , bc ) ;
							bset( ref para.flag2 , 8u ) ;
						}

						bv = para.tank_i + 1 ;
					}
					else
					{
						bv = para.id ;
					}
					break;
				case 369:/*ﾌｪﾆｯｸｽﾀｲﾑ*/
					BT_ACT	r = bt_work.act[ para.id -1 ] ;

					// For 369, bv is always the tank slot, and the bit is set whether or not a
					// bike is attached.
					bv = para.tank_i +1 ;
					
					bset( ref  para.flag , 8388608u ) ;
					if( r.chara.BikeAttachCheck == true )
					{
						BT_ACT	s = bt_work.act[ para._tank_i ] ;
						s.chara.BikeDetach( BattlePc.GetPcFileID( para.no ) , bc ) ;
						bset( ref para.flag2 , 8u ) ;
					}
					break;
				}

				if( para.noriori_f == 1 )
				{
					/*特効での分離ものり移り処理*/
					bset( ref  para.flag , 8388608u ) ;
				}

                Debug.LogWarning(para.id + " ## para.sub_act3 : " + para.sub_act3 + "==" + 3);


				if( btst( at.flag , (ushort)16 )  == false &&
					para.sub_act3 == 3 &&
					para.act_smp == 1 )
				{
					bset( ref  para.flag , 8388608u ) ;
				}
				
				if( btst( para.flag , 8388608u ) == true )
				{
					BT_ACT	ta = bt_work.act[ para.id -1 ] ;
					bt_chara_visible( para , true ) ;
					bc.SetAnim( (int)BattleVerConstants.AnimId.SHOT_FLOATING, AnimMode.ANIM_MODE_ONETIME ) ;
					para.move_frame = 0 ;
					para.move_frame_end = (byte)bc.GetModel().GetEndFrame() ;

					// Placement: with bit 65536 the unit appears at the tank raised 1.3. When bv
					// is set it moves from actor bv-1 to a point beside the target, half the
					// summed hit widths away. When bv is 0 the start and end go to tank_i and the
					// user slot.
					if( btst( para.flag , 65536u ) == true )
					{
						bset( ref  para.flag , 8448u ) ;
						/*分離ごに出現するもの*/
						ta.pos2 = ta.pos = bt_work.act[ para.tank_i ].keep_pos ;
						ta.pos.y += 1.3f ;
						
						ta.draw_pos = ta.pos2 ;
						bc.SetPos( ta.draw_pos );
					}
					else if( bv != 0 )
					{
						int idx = bv - 1 ;
						
						BT_ACT	tta = bt_work.act[ at.trg - 1 ] ;
						Vector3	atk1 , atk2 = tta.chara.GetModel().GetPos() ;
						
						
						BT_EFF.width_pos( out atk1 , bt_work.act[ idx ].keep_pos , atk2 ,
								   ( tta.chara.Hit1Size.x + ta.chara.Hit1Size.x) * 0.5f ) ;
						bset( ref ta.para.flag , 1089792u ) ;
						ta.move3_size = 1.0f ;

						ta.pos = atk1 ;
						ta.pos2 = bt_work.act[ idx ].keep_pos ;
						ta.draw_pos = bt_work.act[ idx ].keep_pos ;
						ta.chara.SetPos( bt_work.act[ idx ].keep_pos ) ;
					}
					else
					{
						/*ﾌｪﾆｯｸｽﾀｲﾑ*/
						bset( ref  para.flag , 4352u ) ;
						ta.start = para.tank_i ;
						ta.end = para.id -1 ;
						/*位置を戦車へ*/
						bt_work.act[ ta.start ].pos = bt_work.act[ ta.start ].keep_pos ;
						bt_work.act[ ta.end ].pos = bt_work.act[ ta.end ].keep_pos ;
						
						ta.draw_pos = bt_work.act[ ta.start ].pos;
						bc.SetPos( ta.draw_pos );
						
					}
				}
			}
		}

		/*
		 *	shot_start_wait ｺｰﾙ時のｶｰﾄﾞ起動間隔がﾌﾚｰﾑ依存しているので後で
		 *	広域ｺﾝﾄﾛｰﾙに影響が無いようにバックアップをとる
		 */
		cp.time_arg_backup = cp.shot.time_arg ;


		/*ﾊｯｼｬ*/
		cp.st = st ;
		cp.ed = ed ;

		/*ﾋｯﾄ位置は移動終了位置とする*/
		cp.hit = ed ;

		cp.pos = cp.st ;

		cp.user_id = at.id ;
		{
			Vector3 f = new Vector3(1.0f , 1.0f , 1.0f );
			cp.scale = f ;
		}

		// Effects under control 13 get bit 256, plus bit 2 for time attacks or bit 1 otherwise.
		// These are the bits that hassya_end_check and work_update test.
		if( cp.ts_ctrl == 13 )
		{
			bt_work.eff_root_cnt++ ;
			bset( ref  cp.flag , 256u ) ;

			if( BT_EFF.isTimeAttack( cp ) )
			{
			    bset( ref  cp.flag , 2u ) ;
			}
			else
			{
				bset( ref  cp.flag , 1u ) ;
			}
		}

		bt_work.eff_smp++ ;
		// Counters are indexed by prog, so prog must fit both arrays.
		bt_work.eff_smp2[ cp.shot.prog ]++ ;
		bt_work.eff_dbg[cp.shot.prog] = cp ;

		u_ts.ts_add_eff( cp ) ;
		// A chained effect with no wait is flagged and its ctrl runs at once, in this call.
		if( flag == true && wait == 0  )
		{
			/*
			 *	誘爆は親ﾊﾟﾗﾚﾙでひっかける
			 */
			bset( ref cp.flag , 671088640u );
			cp.ctrl() ;
		}
		return cp ;
	}
	/*------------------------------------*/
	/*
	 *	-1  : 削除して次、　0待ち、 1開始
	 */
	public static int shot_start_wait( BT_EFF bep )
	{
		int		ret = 0 ;

		// GEIGEKI effects wait until their gaigeki entry has bit 524288.
		if( ( bep.flag & 32768u )  != 0 )
		{
			if( ( bep.gaigeki.flag & 524288u ) != 0 )
			{
				return 1 ;
			}
			return 0;
		}

		if( ( bep.flag & 33554432u )  != 0 )
		{
			return 1 ;
		}

		if( bep.atk != null )
		{
			SB_PARA	para = bt_find_para( bep.user_id ) ;

			// An effect whose user can't act, or any non-zero btl_flg, gives -1 (delete).
			int rcx = ( user_act_kanou( bep ) && btl_flg == 0 )?1:2 ;
			switch( rcx )
			{
			case 2:
				ret = -1 ;
				break;

			case 1:
				if( btst( bep.atk.flag , (ushort)8 ) == true )
				{
					/*誘爆なら待たず*/
					ret = 1 ;
				}
				else if( para.act_sub >= bep.atk.atk_group_sub )
				{
					BattleChara	bc = bt_BattleChara( para ) ;
		            switch( bc.type )
		            {
		            case BattleChara.TYPE.TYPE_PC:
		            case BattleChara.TYPE.TYPE_ENEMY:
		            	/*ﾓｰｼｮﾝ*/
				        if( bc.mot_mode != AnimMode.ANIM_MODE_ONETIME )
				        {
				            ret = 1;/*ﾙｰﾌﾟｱﾆﾒは無視*/
				        }
				        else if( bc.mot_mode == AnimMode.ANIM_MODE_ONETIME &&
				        		 bc.GetModel().IsLastFrameAnim() )
				        {
				        	/*シングルｱﾆﾒなら最終ﾌﾚｰﾑまで*/
					        ret = 1;
				        }
		            	break;
		            default :
		            	ret = 1;/*基本ﾍﾟﾝﾃﾞｨﾝｸﾞ*/
		            	break;
		            }
				}
				break;
			}
		}
		else
		{
			ret = 1;
		}

		return ret ;
	}
}
