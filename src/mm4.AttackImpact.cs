/*
 * Resolves what happens on screen when an attack lands, and launches the shots of a new attack.
 * atk_impact fills a working SB_ATK from the attack and lets Btl_Act_Syori resolve it, which may
 * change the target. It then branches on the attack attribute to show status or damage numbers,
 * register deaths, push, move or transform characters, relay a new attack, or run escapes and
 * vehicle boarding, and finally refreshes stay state and tank smoke. atk_start checks the attacker
 * and target, lets atk_start_pre relay the attack to a child part, and creates one ATK_SHOT per
 * repeat. All of this works on the static bt_work and btl_para tables, where ids are 1-based and
 * slots are id - 1.
 */
using UnityEngine;

public partial class mm4
{
        /// <summary>
        /// Returns HIT unless the damage branch turns the hit into MISS or case 4 relays a new
        /// attack (HANSYA). hantei is the resolution mode handed to Btl_Act_Syori, unless the
        /// attack carries flag bit 8, which forces mode 2. hantei 3 also skips miss detection and
        /// the main damage number, and hantei 1 skips the final tank smoke update.
        /// </summary>
        public static ATK_IMPACT atk_impact(SB_ATK atk, BT_EFF eff, Vector3 pos, SB_PARA para_s, int hantei = 0)
        {
                // Every SetParamState and SetDamageNum call in this method uses this same slot.
                int eff_slot = 5;

                ATK_IMPACT ret = ATK_IMPACT.ATK_IMPACT_HIT;
                SB_PARA para_b = null;
                SB_PARA para;
                Vector3 hit_pos = pos;

                // A null attack counts as a plain hit and touches no battle state.
                if(atk == null) return ATK_IMPACT.ATK_IMPACT_HIT;

                // All later reads and rewrites, including the retarget check and case 4's id,
                // range and flag changes, go through w_atk rather than the caller's atk.
                SB_ATK w_atk=new SB_ATK();
                w_atk.set( atk );
        
                // An explicit target argument replaces the target stored in the attack.
                if(para_s!=null) w_atk.trg = para_s.id;

                para = bt_find_para( w_atk.trg );

                // Store the attacker and target slots and copy each side's no into its act entry
                // before Btl_Act_Syori runs. An id of 3 maps to slot 2.
                bt_work.Btl_Act_Syori_idx = eff.user_id - 1;
                bt_work.Btl_Act_Syori_idx2 = para.id - 1;
                bt_work.act[eff.user_id - 1].no = btl_para[eff.user_id - 1].no;
                bt_work.act[para.id - 1].no = btl_para[para.id - 1].no;


                // Keep the target before resolution so a change made by Btl_Act_Syori can be
                // detected below.
                int old_trg = w_atk.trg;
                // Flag bit 8 is set by case 4 on a relayed attack, so a relayed attack is resolved
                // in mode 2 whatever hantei was passed.
                if(btst(w_atk.flag, (ushort)8))
                {
                        Btl_Act_Syori( 2, w_atk );
                }
                else
                {
                        Btl_Act_Syori( (byte)hantei, w_atk );
                }

                if(old_trg != w_atk.trg)//ターゲットが変わった
                {
                        // pos was computed for the old target, so both the target record and the
                        // hit position are refreshed for the new one.
                        para = bt_find_para( w_atk.trg );
                        atk_hit_pos( w_atk.trg, out hit_pos, w_atk.sub_act2, w_atk.hani );
                }

                Debug.LogWarning(eff.user_id + "#atk_impact trg:"+w_atk.trg+" zokusei:"+w_atk.zokusei+" banm"+eff.shot.banm);

                //ステータス
                switch(w_atk.zokusei)
                {
                case 0:
                case 12:
                        // For attributes 0 and 12, data6 values 33 to 40 pick ParamState.TYPE
                        // values 0 to 7. For example, data6 35 shows type 2 at the hit position,
                        // and other values show no status.
                        switch(w_atk.data6)
                        {
                        case 33:case 34:case 35:case 36:case 37:case 38:case 39:case 40:
                        {
                                ParamState.TYPE type=(ParamState.TYPE)(w_atk.data6 - 33);
                                SetParamState( eff_slot, bt_work.prmPrint, type, hit_pos );
                                break;
                        }
                        default:break;
                        }
                        break;
                }

                //ダメージ
                switch(w_atk.zokusei)
                {
                case 0:
                case 1:
                case 2:
                case 14:
                {       //ダメージ
                        // For these attributes, data1 is the damage, data2 is a hit class where 2
                        // means a miss, data3 is the DMG_KEKKA outcome, and data4 is a second
                        // amount handled after the outcome.
                        int damage = w_atk.data1;
                        int kakutei = w_atk.data2;
                        DMG_KEKKA kekka = (DMG_KEKKA)w_atk.data3;
                        int hoju = w_atk.data4;

                        if(hantei != 3)
                        {
                                // MISS is returned when the hit class is 2, or when the damage is
                                // 0 and Cyoudan(eff) reports the target cannot be hurt. The number
                                // is still drawn in both cases.
                                if(kakutei == 2)
                                {       //ミス
                                        ret = ATK_IMPACT.ATK_IMPACT_MISS;
                                }
                                else                    if(damage == 0 && Cyoudan(eff))
                                {       //無敵
                                        ret = ATK_IMPACT.ATK_IMPACT_MISS;
                                }

                                // The damage number is hidden when the target's sibou[0] is 18,
                                // but hp_disp is still set so the HP display updates.
                                bool notDraw=false;
                                
                                if(para != null)
                                {
                                        if(para != null && 	para.sibou[0] == 18)
                                        {
                                        		notDraw=true;
                                        }
                                }

                                if(!notDraw)
                                {
                                SetDamageNum( eff_slot, bt_work.dmgPrint, (int)damage, hit_pos, (int)kakutei, para, kiiro_check( w_atk ) );
                                }
                                para.hp_disp = 1;
                        }

                        // SIBOU registers a plain death. SYA_TAIHA registers the death and then
                        // continues into the HASON handling through goto case, which C# needs
                        // instead of a fall-through. RIDATU sets flag 2048 before a death
                        // registered with true, and FUKITOBASI starts the push-away move.
                        switch(kekka)
                        {
                        case DMG_KEKKA.DMG_KEKKA_NASI:
                                break;
                        case DMG_KEKKA.DMG_KEKKA_SIBOU:
                                bt_die_add( para, false );
                                break;
                        case DMG_KEKKA.DMG_KEKKA_SYA_TAIHA:
                                bt_die_add( para, false );
                                goto case DMG_KEKKA.DMG_KEKKA_SYA_HASON;
                        case DMG_KEKKA.DMG_KEKKA_PTS_HASON:
                        case DMG_KEKKA.DMG_KEKKA_PTS_TAIHA:
                        case DMG_KEKKA.DMG_KEKKA_SYA_HASON:     //破損　環境依存エフェクト
                                {       Vector3 pos2;

                                        pos2 = bt_work.act[para.id - 1].chara.GetModel().GetPos();
                                        pos2.y += 1.8f;
                                        if(LogEFH59==false)
                                        {
                                                LogEFH59=true;
                                                Debug.LogWarning("破損・大破エフェクト無しに");
                                        }
                                }
                                break;
                        case DMG_KEKKA.DMG_KAKKA_RIDATU:
                                bset( ref para.flag, 2048u );
                                bt_die_add( para, true );
                                break;
                        case DMG_KEKKA.DMG_KAKKA_FUKITOBASI:
                                fukitobasi( para );
                                break;
                        }

                        // For attribute 1, the second amount is shown negated at the attacker's
                        // hit position: hoju 50 shows -50 over the attacker. Other attributes show
                        // it at the target's hit position with the same hit class as the main
                        // number.
                        if(hoju != 0)
                        {
                                if(w_atk.zokusei == 1)
                                {       //吸収ダメージは別表示
                                        Vector3 pos2;

                                        atk_hit_pos( w_atk.id, out pos2,w_atk.sub_act2, w_atk.hani ); 
                                        SetDamageNum( eff_slot, bt_work.dmgPrint, -(int)hoju, pos2, Vector2.zero, 0, para, kiiro_check( w_atk ), true );
                                        para.hp_disp = 1;
                                }
                                else
                                {
                                        SetDamageNum( eff_slot, bt_work.dmgPrint, (int)hoju, hit_pos, (int)kakutei, para, kiiro_check( w_atk ) );
                                }
                        }

                        // The target vibrates only when some amount was nonzero and OnpaCheckVib
                        // accepts this attack.
                        if(damage != 0 || hoju != 0)
                        {
                                if(OnpaCheckVib( w_atk ) == true)
                                {
                                        bt_chara_vib( para, 0xF );
                                }
                        }

                        // After the damage, the attacker itself may be affected. Attribute 2
                        // registers the attacker's death, passing true when para_sibou returns
                        // false. Attribute 14 sets flag 131072 on the attacker.
                        para_b = btl_para[eff.user_id - 1];
                        switch(w_atk.zokusei)
                        {
                        case 2://吸収
                                bt_die_add( para_b, !para_sibou( para_b ) );
                                break;
                        case 14://自分倒す
                                bset(ref para_b.flag, 131072u );
                                break;
                        }
                } break;
                case 3:         //死亡
                case 11:        //兵器のみ
                {
                        // For attributes 3 and 11, only data4 is shown, and always negated at the
                        // target's hit position.
                        int hoju = w_atk.data4;

                        if(hoju != 0)
                        {//ドレイン
                                SetDamageNum( eff_slot, bt_work.dmgPrint, -(int)hoju, hit_pos, 0, para, kiiro_check( w_atk ) );
                                para.hp_disp = 1;
                        }

                        if(w_atk.zokusei == 11)
                        {
                                //兵器消滅
                                para_b = btl_para[eff.user_id - 1];
                                // With attribute 11, the attacker is removed only when para_sibou
                                // reports it. It is flagged 2048, registered dead, hidden, and
                                // marked to hide when its motion ends.
                                if(para_sibou( para_b ))
                                {
                                        bset( ref para_b.flag, 2048u );
                                        bt_die_add( para_b, false );
                                        bt_chara_visible( para_b, false );

                                        bt_work.act[eff.user_id - 1].chara.MotEndHide = true;
                                }
                        }
                } break;
                case 4:         //他タスク起動
                {
                        // The current target becomes the shooter of a new attack, and data2 names
                        // the new target. If either of them cannot be found, nothing is relayed
                        // and the result stays HIT.
                        SB_PARA irai1 = para;
                        para = bt_find_para( w_atk.data2 );

                        if(para == null || irai1 == null)
                        {
                                Debug.LogWarning("R_HANSYA usr:" + ((irai1 == null) ? "OK" : "NULL") + "tgt:" + ((para == null) ? "OK" : "NULL"));
                                break;
                        }

                        // With eff flag 32, the relay starts at eff.pos offset along mv3 scaled by
                        // scale.x. For example, pos (0,0,0), mv3 (1,0,0) and scale.x 2 start it at
                        // (2,0,0). Otherwise it starts at eff.pos.
                        if(btst(eff.flag, 32u))
                        {
                                hit_pos = eff.pos + eff.mv3 * eff.scale.x;
                        }
                        else
                        {
                                hit_pos = eff.pos;
                        }
                        // The relay is rebuilt as a single-enemy attack from the old target at the
                        // new target, with sub_act1 cleared.
                        w_atk.id = irai1.id;
                        w_atk.trg = para.id;
                        w_atk.hani = EMC_HANI.RNG_ENEMY_1;
                        w_atk.sub_act1 = 0;

               SSND.PLAY_SE( F_BEAUTY_BEAST_SHITAI_BATTLE );//美獣死体撃破
                        // This bit makes the relayed attack's own impact resolve in mode 2 (see
                        // the flag test before Btl_Act_Syori).
                        bset(ref w_atk.flag, 8u );

                        BT_EFF new_eff = atk_start_one( irai1, w_atk, eff.shot, 0, hit_pos, mm4.NULL_Vector3, false );

                        // The new effect keeps eff's user_id, so its impacts use the same attacker
                        // slot, and it takes its timing from eff.time_arg_backup for both the shot
                        // and its own backup.
                        new_eff.user_id = eff.user_id;
                        new_eff.time_arg_backup =new_eff.shot.time_arg = eff.time_arg_backup;
                        ret = ATK_IMPACT.ATK_IMPACT_HANSYA;
                } break;
                case 5:
                {
                }break;
                case 7:         //役立たず
                {
                        Debug.LogWarning("R_YOBU2");
                } break;
                case 8:         //変身
                        // Transformation succeeded when data1 is 1. p is the attacker taken from
                        // w_atk.id, while bt_mons_hensin below receives the target para and data2.
                        // magtek_kaiten starts true and is passed to that call.
                        if(w_atk.data1 == 1)
                        {
                                dprintf( "変身成功 %d %d\n", w_atk.id - 1, w_atk.data2 );

                                SB_PARA p = btl_para[w_atk.id - 1];
                                bool magtek_kaiten = true;

                                {//驚いて戻るパターンがあるので
                                        // sub_act2 381 to 384 always turn magtek_kaiten off.
                                        switch( w_atk.sub_act2 )
                                        {
                                        case 381:case 382:case 383:case 384:
                                                magtek_kaiten = false;
                                                break;
                                        }
                                }
                                // The kodo list is checked only for attackers with ids above 13,
                                // and only while magtek_kaiten is still true.
                                if( magtek_kaiten && p.id > 13 )
                                {//敵
                                        switch( p.kodo[ w_atk.kodo ].kodo_no )
                                        {
                                                //行動毎にflagを設定
                                        case 719: // マグテクPt 出撃中  未変身
                                        case 720: // マグテクPt 出撃中  未変身
                                        case 721: // マグテクPt 出撃中  未変身
                                        case 722: // マグテクPt 出撃中  テクターR変身
                                        case 723: // マグテクPt 出撃中  テクターO変身
                                        case 724: // マグテクPt 出撃中  テクターB変身
                                        case 725: // マグテクPt 出撃中  テクターO変身
                                        case 726: // マグテクPt 出撃中  マグネットG変身
                                        case 727: // マグテクPt 出撃中  テクターU変身
                                        case 728: // マグテクPt 出撃中  テクターY変身
                                        case 729: // マグテクPt 出撃中  テクターR変身
                                        case 730: // マグテクPt 出撃中  テクターB変身
                                        case 731: // マグテクPt 出撃中  マグネットB変身
                                        case 658: // マグテクPt  参加中 通常
                                        case 659: // 紫電シシシ  参加中 通常？
                                        case 660: // 紫電虎丸  参加中 通常？
                                        case 661: // 撃碧械阿羅漢・十夜  参加中 通常？
                                                magtek_kaiten = false;
                                                break;
                                        }
                                }
                                if( magtek_kaiten )
                                {//PC
                                        // The attacker's own no can also turn magtek_kaiten off,
                                        // for either side.
                                        switch( p.no )
                                        {
                                                //マグテク・将棋面子
                                        case 10667: // マグテク：マグネットG 戦闘中（未合体・変身）
                                        case 10670: // マグテク：テクターR 戦闘中（変身）
                                        case 10674: // マグテク：マグネットR 戦闘中（未合体・変身）
                                        case 10675: // マグテク：テクターO 戦闘中（変身）
                                        case 10678: // マグテク：マグネットB 戦闘中（未合体・変身）
                                        case 10679: // マグテク：テクターB 戦闘中（変身）
                                        case 10682: // マグテク：マグネット 戦闘中（未合体・変身）
                                        case 10683: // マグテク：テクター 戦闘中（変身）
                                        case 10684: // マグテク：マグテク 戦闘中（合体・変身）
                                        case 10370: // 将棋面子：香車 戦闘中（未変身）
                                        case 10371: // 将棋面子：銀将 戦闘中（未変身）
                                        case 10372: // 将棋面子：角行 戦闘中（未変身）
                                        case 10462: // 将棋面子：玉自由 戦闘中（変身・自由）  ※飛行
                                        case 10463: // 将棋面子：玉前方 戦闘中（変身・前方向） ※飛行
                                        case 10464: // 将棋面子：玉 戦闘中（変身） ※飛行
                                        case 10241: // 将棋面子：飛車 戦闘中（未変身）
                                        case 10242: // 将棋面子：歩兵 戦闘中（未変身）
                                        case 10612: // マグテク：マグネットU 戦闘中（未合体・変身）
                                        case 10613: // マグテク：テクターU 戦闘中（変身）
                                        case 289:   // R・ウルフセイバー 待機・戦闘中（変身） ※飛行
                                        case 298:   // R・ウルフアサルト 待機・戦闘中（変身） ※飛行
                                        case 10606: // マグテク：テクターY 戦闘中（変身）
                                        case 10733: // マグテク：リクエストDP 参加中（未合体・変身）
                                        case 10756: // マグネットDP 参加中（未合体・変身）
                                        case 10760: // テクターDP 参加中（未合体・変身）
                                                magtek_kaiten = false;
                                                break;
                                        }
                                }

                        bt_mons_hensin(para, w_atk.data2, magtek_kaiten);

                                        //子チェインドミノを連鎖する
                        if( p.no == 10417) //タイラントジャンカー
                        {
                                ushort ctr_mb_no = ( ushort )p.no;
                                byte   oyamochi = ( byte )( p.id - 1 );

                                while( true )
                                {
                                        ctr_mb_no = new GDCMonData( ctr_mb_no ).komochi;

                                        if( ctr_mb_no == 0 )
                                                { break;  }
                                        dprintf( "[CHILD] %d\n",( int )ctr_mb_no );

                                        byte result = 0;

                                        if( IsSpanMonster( ctr_mb_no, 1, 0,
                                                                 ref result, null, -1, null, true ) != 0)
                                        {
                                                dprintf("[CHILD OK] %d -> %d\n",(int)oyamochi, ( int )result );
                                                // Links run both ways: the parent records the child
                                                // slot and the child records the parent slot.
                                                // atk_hit_pos and atk_start_pre read these links.
                                                btl_para[oyamochi].komochi  = result;
                                                btl_para[result].oyamochi = oyamochi;
                                                oyamochi = result; //次は生成した子供に親から連鎖させる

                                                BattleScene.ChildDump();
                                                break;
                                        }
                                }
                        }

                        // SYORI_CHK codes 13, 14 and 15 start a CharaMove from the model's current
                        // position to an offset of x+6, of x+4 and z+4, or of x+4 and z-4. Codes
                        // 4, 5 and 6 relink the attacker to its parent through
                        // BattleScene.ChildLinkParent.
                        switch(SYORI_CHK( p.no))
                        {
                        case 13:        {
                                dprintf("元頭\n");
                                var chara_s = bt_BattleChara( p );

                                hit_pos = chara_s.GetModel().GetPos();
                                var trg_pos = hit_pos;
                                trg_pos.x += 6;
                                
                                CharaMove( 0, chara_s, p, hit_pos, trg_pos );
                                }break;
                        case 14:        {
                                dprintf("元右手\n");
                                var chara_s = bt_BattleChara( p );

                                hit_pos = chara_s.GetModel().GetPos();
                                var trg_pos =hit_pos;
                                trg_pos.x += 4.0f;
                                trg_pos.z += 4.0f;

                                CharaMove( 0, chara_s, p, hit_pos, trg_pos );
                                }break;
                        case 15:        {
                                dprintf("元左手\n");
                                var chara_s = bt_BattleChara( p );
                                
                                hit_pos = chara_s.GetModel().GetPos();
                                var trg_pos =hit_pos;
                                trg_pos.x += 4.0f;
                                trg_pos.z -= 4.0f;

                                CharaMove( 0,chara_s, p, hit_pos, trg_pos );
                            } break;

                        case 4: dprintf("頭\n" ); BattleScene.ChildLinkParent( p ); break;
                        case 5: dprintf("右手\n" ); BattleScene.ChildLinkParent( p ); break;
                        case 6: dprintf("左手\n" ); BattleScene.ChildLinkParent( p ); break;
                        }//End Sw
                }
                break;  //変身終了
                
                case 9: //人格変更開始
                        if(w_atk.data1 == 1)
                        {       //人格変更成功
                                // Only a successful change, with data1 equal to 1, affects the
                                // attacker. Case 9 passes para_s to bt_chara_hensin, and case 10
                                // calls bt_chara_hensin3.
                                para_b = btl_para[eff.user_id - 1];
                                bt_chara_hensin( para_b, para_s );
                        }
                        break;
                case 10://人格変更終了
                        if(w_atk.data1 == 1)
                        {        //人格終了
                                para_b = btl_para[eff.user_id - 1];
                                bt_chara_hensin3( para_b);
                        }
                        break;
                case 12://その他
                {
                        Debug.LogWarning(eff.user_id+"#R_ETC atk_type:"+ BTL_ATK_DATA[w_atk.atk_no].atk_type);

                        // The action is chosen by the atk_type in BTL_ATK_DATA for this attack
                        // number, not by sub_act2.
                        switch( BTL_ATK_DATA[w_atk.atk_no].atk_type )
                        {
                        case 220:       //TBT 十八番別
                        case 223:       //TJ 居合
                        // When para_s has a vehicle, the pilot is found by id tank_i - 9 + 1. For
                        // example, vehicle slot 12 gives pilot id 4, which is slot 3.
                        if(para_s.tank_i >= 0)
                        {
                                int i = para_s.tank_i;
                                var act_tank = bt_work.act[ i ];
                                var para_pil = bt_find_para( i - 9 + 1 );

                                // When the attacker is not also the target, the pilot boards.
                                // noriori becomes 1 for a bike and 2 otherwise, the pilot is
                                // hidden, and flag 128 is cleared on both the pilot and the
                                // vehicle. The vehicle is shown and placed at the pilot's position
                                // with y set to 0.
                                if( eff.user_id != w_atk.trg )
                                {//先制ではない
                                      para_pil.noriori = (byte)((act_tank.chara.type == BattleChara.TYPE.TYPE_BIKE)? 1: 2);

                                      //乗る車非表示;
                                      bt_chara_visible( para_pil, false );

                                      bclr( ref para_pil.flag, 128u);
                                      bclr( ref btl_para[i].flag, 128u);//残留フラグクリア
                                      bt_chara_visible( btl_para[i], true );
                                      //乗り物元位置非表示

                                      bt_work.act[ para_pil.id - 1].chara.mot = -1;

                                      bt_paty_stay_set( para_pil, true, false );
                                      //元の位置に見えているので
                                      {
                                              var pil_pos = bt_work.act[ para_pil.id - 1].chara.GetModel().GetPos();
                                              pil_pos.y = 0;
                                              act_tank.chara.SetPos( pil_pos );
                                      }
                                }

                                int no = w_atk.data4;
                                // A nonzero data4 is shown negated at the hit position. The smoke
                                // update after this block runs whether or not para_s had a
                                // vehicle.
                                if(no != 0)
                                {
                                    SetDamageNum( eff_slot, bt_work.dmgPrint, -(int)w_atk.data4, hit_pos, 0, para, kiiro_check( w_atk ) );
                                }
                        }
                        bt_tank_smoke_update(false);
                        break;
                        case 149:       //ACT
                        {
                                // When target state bit 4194304 is set, the attacker leaves its
                                // vehicle. It is placed at the vehicle's position and yaw, shown,
                                // has noriori cleared and loops anim 103, and the vehicle is
                                // registered dead.
                                if(btst(para.jyotai, 4194304u ))
                                {
                                        int chara = eff.user_id - 1;
                                        int tank = btl_para[chara].tank_i;
                                        BT_ACT act_tank = bt_work.act[tank];
                                        bt_work.act[chara].keep_pos = act_tank.chara.GetModel().GetPos();
                                        bt_work.act[ chara ].chara.SetPos( act_tank.chara.GetModel().GetPos() );
                                        bt_work.act[chara ].chara.SetRot(0, act_tank.chara.Rot.y, 0 );
                                        bt_chara_visible( btl_para[chara], true);
                                        btl_para[chara].noriori = 00; //必ず解除
                                        bt_die_add( btl_para[btl_para[eff.user_id - 1].tank_i], false );
                                        bt_paty_stay_set( btl_para[chara], true, false );
                                        bt_work.act[chara].chara.SetAnim(103, AnimMode.ANIM_MODE_LOOP);
                                }
                        }
                        break;
                        case 166:       //撃破
                                bt_die_add( para, false );
                                break;
                        case 142:       //移動
                                // data1 1 removes para_s with a death registered with true, sets
                                // flash to 8 and sets flag 536870912.
                                if(w_atk.data1 == 1)
                                {
                                        bt_die_add( para_s, true );
                                        para_s.flash = 8;
                                        bset( ref para_s.flag, 536870912u );
                                }
                                break;
                        case 183:       //復活
                        {
                                para_b = btl_para[eff.user_id - 1];
                                bt_chara_visible(para_b, true);
                                fukki( para_b );
                        }
                                break;
                        case 68:        //逃走
                                if(w_atk.data1 == 1)
                                {
                                        // A nonzero bt_work.nigeru makes atk_start return before
                                        // creating any shots.
                                        bt_work.nigeru = 1;
                                }
                                break;
                        case 69:        //撤退１
                        case 70:        //撤退２
                        case 71:        //引退１
                        case 72:        //引退２
                        case 152:       //逃走
                        case 171:       //敗走
                        {
                                para_b = btl_para[eff.user_id - 1];

                                // Nothing happens unless data1 is 1. Ids below 14 run the move
                                // below. A para_s that is also the attacker leaves by motion or by
                                // removal. Any other para_s only gets flag2 bit 2, which atk_start
                                // checks to skip that character's attacks.
                                if(w_atk.data1 == 1)
                                {
                                                BattleChara chara = bt_BattleChara( para_s );

                                                if(para_s.id < 14)
                                                {
                                                        NN_ASSERT((w_atk.act_zokusei == 7) == true);
                                                        // Ids below 10 also play anim 109 once and keep it
                                                        // as the idle anim.
                                                        if(para_s.id < 10)
                                                        {
                                                                chara.SetAnim(109, AnimMode.ANIM_MODE_ONETIME);
                                                                chara.SetIdleAnimNo(109);
                                                        }
                                                        BT_ACT act=bt_work.act[para_s.id-1];
                                                        // The character turns by -def_rot and moves over 30
                                                        // frames from keep_pos to keep_pos + 15 on x,
                                                        // through the same flag 139520 move used by
                                                        // fukitobasi.
                                                        bt_chara_rot( para_s, - para_s.def_rot );
                                                        bset( ref para_s.flag, 139520u);
                                                        para_s.move_start_wait = 0;
                                                        para_s.move_frame = 0;
                                                        Vector3 nige_pos = act.keep_pos;

                                                        act.pos2=act.keep_pos;
                                                        act.draw_pos=act.pos2;
                                                        nige_pos.x = nige_pos.x + 15;
                                                        act.pos = nige_pos;
                                                        para_s.move_frame_end = 30;
                                                }
                                                else if(para_b == para_s)
                                                {
                                                        // When MONS_MOT gives 0 for sub_act1, bt_act_nigeru
                                                        // handles the exit. Otherwise the character hides
                                                        // when its motion ends, or at once if the anim is
                                                        // already on its last frame, and is registered dead
                                                        // with true.
                                                        if(MONS_MOT(w_atk.sub_act1) == 0)
                                                        {
                                                                bt_act_nigeru(para_s );
                                                        }
                                                        else
                                                        {
                                                                chara.MotEndHide = true;
                                                                bset( ref para_s.flag, 2048u );
                                                                if(chara.GetModel().IsLastFrameAnim())
                                                                {
                                                                        bt_chara_visible( para_s, false );
                                                                }
                                                                bt_die_add( para_s, true );
                                                        }
                                                }
                                                else {
                                                        bset(ref para_s.flag2, 2u );
                                                }

                                        }
                                } break;
                        }
                } break;//12
                case 13:        //モンスター増殖
                        int kosu = w_atk.data1;
                        int rensa = w_atk.data2;
                        // A nonzero data1 starts a scale change. scale_st keeps the current scl
                        // times MONS_CALL_X as a byte, and the new scl is data2 divided by
                        // MONS_CALL_X. The counter is reset and flag 134217728 is set.
                        if(kosu != 0)
                        {
                                para.scale_cnt = 0;
                                para.scale_st = (byte)((float)para.scl * MONS_CALL_X);
                                para.scl = ((float)rensa / MONS_CALL_X);
                                bset(ref para.flag, 134217728u);
                        }
                        break;
                }

                // para may by now be case 4's new target. For a type 0 character, stay state is
                // set on or off from IsIdleBTLM.
                if(para != null)
                {
                        BT_ACT act_bs = bt_work.act[para.id - 1];

                        if(act_bs.chara != null && (int)act_bs.chara.type == 0)
                        {
                                if(IsIdleBTLM(para.id, false/*false==味方も見ます*/) == true)
                                {
                                                bt_paty_stay_set( para, true, false );
                                }
                                else
                                {
                                                bt_paty_stay_set( para, false, false );
                                }
                        }
                }

                // Mode 1 skips this update.
                if(hantei != 1) {
                bt_tank_smoke_update(false);
                }

                return ret;
        }

        /// <summary>
        /// Does nothing when eff or its attack is missing, or when eff already has a gaigeki.
        /// Otherwise eff is stored in bt_work.gaigeki before mode 1 resolution, and atk_start later
        /// reads it to aim RNG_GEIGEKI attacks at eff.user_id.
        /// </summary>
        public static void atk_geigeki( BT_EFF eff )
        {//外撃はタスクを起動する時点で反映してます
                if(eff == null || eff.atk == null || eff.gaigeki != null)
                {
                        return;
                }
                SB_ATK w_atk=new SB_ATK();
                w_atk.set( eff.atk );
                bt_work.gaigeki = eff;
                Btl_Act_Syori( 1, w_atk );
        }

        /// <summary>
        /// Starts a push-away move from the model's current position. An enemy on a nonzero layer
        /// rises 7 units over 15 frames. Other enemies move 10 units on x over 10 frames: +x when
        /// flag 0x40 is set and -x otherwise. Non-enemies move the other way, -x with 0x40, also
        /// over 10 frames.
        /// </summary>
        public static void fukitobasi( SB_PARA para )
        {
                BattleChara chara = bt_BattleChara( para );
                BT_ACT act = bt_work.act[para.id - 1];

                // Bit 0x40 picks the push direction, which is reversed between enemies and other
                // characters.
                bool left= btst(para.flag, 0x40u) ? true : false;

                // act.pos2 and act.draw_pos are the move's start and act.pos its end, and
                // move_frame counts toward move_frame_end.
                bset( ref para.flag, 139520u );
                para.move_frame = 0;

                Vector3 move_pos = chara.GetModel().GetPos();

                act.pos2 = move_pos;
                act.draw_pos = act.pos2;

                if(chara.type == BattleChara.TYPE.TYPE_ENEMY)
                {
                        GDCMonData mb = new GDCMonData( para.no );
                        int       i  = bt_getLayer( mb );

                        if(i != 0)
                        {//華撃団
                                move_pos.y += 7;
                                para.move_frame_end = 15;
                        }
                        else
                        {
                                if(left)
                                {
                                        move_pos.x += 10;
                                }
                                else
                                {
                                        move_pos.x -= 10;
                                }
                                para.move_frame_end = 10;
                        }
                }
                else
                {
                        if(left)
                        {
                                move_pos.x -= 10;
                        }
                        else
                        {
                                move_pos.x += 10;
                        }
                        para.move_frame_end = 10;
                }

                act.pos = move_pos;
                return;
        }

        /// <summary>
        /// Moves a character back from its current model position to act.keep_pos, turns it back to
        /// def_rot, and sets flag 8448. An enemy on a nonzero layer takes 15 frames and every other
        /// character 10.
        /// </summary>
        public static void fukki( SB_PARA para )
        {
                BattleChara chara = bt_BattleChara( para );
                BT_ACT act = bt_work.act[para.id - 1];

                bset( ref para.flag, 8448u );
                para.move_frame = 0;

                Vector3 move_pos = chara.GetModel().GetPos();

                act.pos2 = move_pos;
                act.draw_pos = act.pos2;

                if(chara.type == BattleChara.TYPE.TYPE_ENEMY)
                {
                        GDCMonData mb = new GDCMonData( para.no );
                        int       i  = bt_getLayer( mb );

                        if(i != 0)
                        {//華撃団
                                para.move_frame_end = 15;
                        }
                        else
                        {
                                para.move_frame_end = 10;
                        }
                }
                else
                {
                        para.move_frame_end = 10;
                }

                bt_chara_rot( para, para.def_rot );

                act.pos = act.keep_pos;
                return;
        }

        /// <summary>
        /// Starts a 15-frame move from move_pos to trg_pos with flag 41216, and sets move3_size to
        /// 3 plus randf(3.0f). The slot comes from para.id, and flags and frame counts are set on
        /// act.para.
        /// </summary>
        public static void CharaMove( int idx, BattleChara chara, SB_PARA para, Vector3 move_pos, Vector3 trg_pos)
        {
                var act = bt_work.act[ para.id - 1];
                act.move3_size = 3.0f + randf( 3.0f );
                bset( ref act.para.flag, 41216u );

                act.para.move_frame = 0;
                act.para.move_frame_end = 15;
                act.pos = trg_pos;
                act.pos2 =move_pos;
        }


        /// <summary>
        /// A rider with nonzero noriori is aimed at through its vehicle at tank_i. The base point
        /// is half the hit height above a PC, tank or bike. For an enemy it is 1 unit above the
        /// model without a hit bone, or else Hit1Pos2, raised by half the height only when the
        /// enemy has no parent or child link. Random scatter follows, and pos.y is never below 1,
        /// so without a character the result is (0,1,0).
        /// </summary>
        public static void atk_hit_pos( int n, out Vector3 pos, int atk_kind, EMC_HANI hani)
        {
                var para = bt_find_para( n );
                var chara = bt_BattleChara( para );

                pos = Vector3.zero;

                if(para.noriori != 0)
                {
                        para = btl_para[para.tank_i];
                        chara = bt_BattleChara( para );
                }

                if(chara != null)
                {
                        switch(chara.type)
                        {
                        case BattleChara.TYPE.TYPE_PC:
                                pos = chara.GetModel().GetPos();
                                pos.y += chara.Hit1Size.y * 0.5f;
                                break;
                        case BattleChara.TYPE.TYPE_TANK:
                                pos = chara.GetModel().GetPos();
                                pos.y += chara.Hit1Size.y * 0.5f;
                                break;
                        case BattleChara.TYPE.TYPE_BIKE:
                                pos = chara.GetModel().GetPos();
                                pos.y += chara.Hit1Size.y * 0.5f;
                                break;
                        case BattleChara.TYPE.TYPE_ENEMY:
                                        if(chara.Hit1BoneIdx == null)
                                        {
                                                Vector3 chara_pos = chara.GetModel().GetPos();
                                                pos.x = chara_pos.x;
                                                pos.y = chara_pos.y+1.0f;
                                                pos.z = chara_pos.z;
                                        }
                                        else
                                        {
                                                pos = chara.Hit1Pos2;
                                                if( para.oyamochi == 0 && para.komochi == 0)
                                                {
                                                        pos.y += chara.Hit1Size.y * 0.5f;
                                                }
                                        }
                                        break;
                        }

                        // RNG_HEN_NA scatters widely, with y and z up to four sizes. For
                        // IsHakugekiHou kinds it scatters y and z up to one size, and x stays
                        // within 0.3 of the size in every case.
                        if(hani == EMC_HANI.RNG_HEN_NA)
                        { //変な範囲で
                                if(IsHakugekiHou(atk_kind) == true)
                                {       //890飛行機などは機体が狭いので、当て方を工夫
                                        pos.x += randf( -chara.Hit1Size.x * 0.3f, chara.Hit1Size.x * 0.3f );
                                        pos.y += randf( -chara.Hit1Size.y * 1.0f, chara.Hit1Size.y * 1.0f );
                                        pos.z += randf( -chara.Hit1Size.z * 1.0f, chara.Hit1Size.z * 1.0f );
                                }
                                else
                                {       //ちらす
                                        pos.x += randf( -chara.Hit1Size.x * 0.3f, chara.Hit1Size.x * 0.3f );
                                        pos.y += randf( -chara.Hit1Size.y * 4.0f, chara.Hit1Size.y * 4.0f );
                                        pos.z += randf( -chara.Hit1Size.z * 4.0f, chara.Hit1Size.z * 4.0f );
                                }
                        }
                        else
                        {
                                pos.x += randf( -chara.Hit1Size.x * 0.3f, chara.Hit1Size.x * 0.3f );
                                // The default scatter is off-centre on y. For example, Hit1Size.y
                                // 2 gives an offset between -0.6 and +0.36.
                                pos.y += randf( -chara.Hit1Size.y * 0.3f, chara.Hit1Size.y * 0.3f * 0.6f );
                                pos.z += randf( -chara.Hit1Size.z * 0.3f, chara.Hit1Size.z * 0.3f );
                        }

                        // A tt of 18 replaces the scattered point with the model position plus the
                        // full hit height.
                        if(btlanm[atk_kind].tt == 18)
                        {//主人座標で
                                pos = chara.GetModel().GetPos();
                                pos.y += chara.Hit1Size.y * 1.0f;
                        }
                }
                // For example, a computed y of 0.4 becomes 1.0.
                pos.y = (pos.y < 1.0f) ? 1.0f : pos.y;
        }

        /// <summary>
        /// Resets the move waits, then adjusts the attack by sub_act2. 334 sets flag 16777216. For
        /// 406 to 408, an attacker with a child relays the attack. komochi holds the child's slot,
        /// so the child's id is komochi + 1. The id is swapped, atk_no is set to 0 and flag 32 is
        /// set for a recursive atk_start by the child. The id and atk_no are then restored and
        /// sub_act2 is set to 0. A child with its own komochi relays again inside that call.
        /// </summary>
        private static void atk_start_pre( SB_PARA para, SB_ATK atk )
        {
                BattleChara    chara = bt_BattleChara( para );
                if(chara == null)
                {
                        return;
                }
                if(chara.GetModel() == null)
                {
                        return;
                }
                var act = bt_work.act[para.id - 1];

                act.para.move_start_wait = 0;//本来ここじゃない
                act.para.move_end_wait = 0;

                switch(atk.sub_act2)
                {
                case 334://空振り
                        bset( ref para.flag, 16777216u );
                        break;
                case 406:
                case 407:
                case 408:
                        int child_no = para.komochi;
                        if(child_no != 0)
                        {
                                byte id = atk.id;
                                ushort atk_no = atk.atk_no;
                                SB_PARA child = bt_find_para(child_no + 1);

                                atk.id = child.id;
                                atk.atk_no = 0;
                                bset(ref atk.flag, 32u);
                                atk_start(child, atk);
                                bclr(ref atk.flag, 32u);
                                atk.id = id;
                                atk.atk_no = atk_no;
                                atk.sub_act2 = 0;
                        }
                        break;
                }
        }

        /// <summary>
        /// Any call sets idel_cnt to 2, even one that returns early. Attackers whose target cannot
        /// be found, or whose btlanm proc is 5, get proc 2 and fire nothing. While an escape is set
        /// in bt_work.nigeru, or the attacker has flag2 bit 2, no shots are created.
        /// </summary>
        public static void  atk_start( SB_PARA para, SB_ATK atk)
        {
                bt_work.idel_cnt = 2;//何かが行動開始したら有効

                if(para == null)
                {
                        mark();
                        return;
                }

                Debug.LogWarning( bt_work.update_frame+"###### atk_start :"+(para.id-1)+bt_work.act[para.id-1].chara.GetName()+" cut_in:"+atk.cutin+" rensya:" + atk.cnt+" hani:"+atk.hani+" tgt:"+atk.trg+ " neru:"+(para.jyotai & 8));

                if(atk.hani == EMC_HANI.RNG_GEIGEKI)
                {
                       // RNG_GEIGEKI depends on atk_geigeki having stored bt_work.gaigeki first.
                       atk.trg = (byte)bt_work.gaigeki.user_id;
                }

                if(bt_find_para( atk.trg) == null)
                {                     para.proc = 2;//いないなら消す
                        return;
                }


                //ここまで来たら確定
                byte proc=btlanm[atk.sub_act2].proc;
                if(proc == 5) {
                para.proc = 2;//いないなら消す
                return;
                }

                if(bt_work.nigeru != 0 || btst(para.flag2, 2u))
                {
                        return;
                }

                // act_zokusei 13 and 14 set flag2 bit 1, which is cleared again at the end of this
                // method. act_zokusei 8 sets bit 1024, which stays.
                switch(atk.act_zokusei)
                {
                case 13:
                case 14:
            bset(ref para.flag2, 1u);
                        break;
                case 8:
                        bset(ref para.flag2, 1024u);
                        break;
                }

                // Keep sub_act2 now, because atk_start_pre may reset it to 0 for the 406 to 408 actions.
                int sub_act2 = atk.sub_act2;

                atk_start_pre( para, atk );

                // IsHakugekiHou kinds switch to RNG_HEN_NA when randf(1.0f) is below 0.375, which
                // gives them atk_hit_pos's wide scatter.
                if(IsHakugekiHou(atk.sub_act2) == true && randf( 1.0f ) < 0.375f)
                {
                atk.hani = EMC_HANI.RNG_HEN_NA;
                }
                atk.kyori = para_kyori( para );

                SHOT_SET shot = new SHOT_SET();

                atk_shotset_set( shot, atk.sub_act2, atk );

                // Uses the sub_act2 saved before atk_start_pre, because a parent that relayed to
                // its child now has sub_act2 0. Its shot then takes time_arg 26.
                if(para.komochi != 0)
                {
                        switch(sub_act2)
                        {
                        case 406:
                        case 407:
                        case 408:
                                shot.time_arg = 26;
                                break;
                        }
                }

                // A count of 0 or 1 is replaced by the default count that bt_hani_cnt gives for
                // the range.
                if(atk.cnt <= 1)
                {
                        atk.cnt = (byte)bt_hani_cnt( atk.hani );
                }
                
                atk.atk_group = 0;
                para.act_max = 0;
                int max = 0;

                SB_PARA[] sort_para = new SB_PARA[23];

                Vector3 v1 = new Vector3(0,0,0);

                // For RNG_MMS_LVUP_SE, the targets are gathered over all enemies into sort_para,
                // which has room for 23, and max receives their count. Shot i then aims at
                // sort_para[i % max]. For example, 5 shots over 3 targets hit entries 0, 1, 2, 0,
                // 1.
                if(atk.hani == EMC_HANI.RNG_MMS_LVUP_SE)
                {
                        var sb = bt_find_para( atk.trg );
                        int szz = bt_hani_taisu( EMC_HANI.RNG_ENEMY_ALL_A);
                        int flg = bt_hani_flag_SET(v1, para, sb, EMC_HANI.RNG_ENEMY_ALL_A,  100, 0, null);

                        max = atk_target_sort(sort_para, flg, szz, sb, true);
                        bclr( ref para.flag2, 65536u );
                }

                // Each shot fires once, copies the same SHOT_SET and the attack as it stands at
                // that iteration, and takes the next atk_tsk number from para.atk_tsk_g.
                for(int i=0,rensya=(int)atk.cnt;i<rensya;i++)
                {
                        ATK_SHOT st = u_ts.ts_cre_shot();

                        if(atk.hani == EMC_HANI.RNG_MMS_LVUP_SE && max>0)
                        {
                                        atk.trg = sort_para[ (i % max) ].id;
                        }

                        st.para = para;
                        st.rensya = 1;//1回ずつ発射
                        st.wait_max = 0;
                        st.shot.set( shot );
                        st.atk.set( atk );

                        st.min_wait = 0;

                        st.atk_tsk = para.atk_tsk_g;
                        para.atk_tsk_g++;

                        st.cam_set = false;
                        st.cut_in = 0;

                        // Only the first shot carries the cut-in and the camera setup, and only
                        // that shot's ctrl is called here.
                        if(i == 0)//1回目
                        {
                                Debug.LogWarning( para.id+"#atk.cutin : " + atk.cutin + " : " + para.cutin + " rensya:" + rensya);
                                st.cut_in = atk.cutin;
                                st.cut_in_chara = GetCutinChara( st.cut_in, para);
                        }

                        if(i == 0)
                        {
                                st.cam_set = true;
                                st.ctrl();//idleにしない
                        }
                }

                // The mask 5 clears flag2 bits 1 and 4 after all shots are created.
                bclr( ref para.flag2, 5u );
        }
}
