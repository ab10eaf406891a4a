/*
 * Builds battle shot settings and starts attack effects, then keeps per-character battle state
 * such as rotation, visibility, vibration, transformation, fleeing, defeat, barriers and status
 * icons. atk_shotset_set fills a SHOT_SET from a btlanm entry and the attack's hani. atk_start_one
 * turns an SB_ATK plus that shot set into one or more bt_eff_start calls. Multi-target choice
 * works through bit 4u of btl_para[].flag: the bt_hani_flag_* routines set it, atk_target_sort
 * reads it, and bt_hani_flag_Reset runs after use. Shared state is the static btl_para array (23
 * slots) and bt_work.act, which is indexed by id-1; bt_SBpara_type maps ids up to 9 to type 0,
 * 10–13 to type 1 and higher ids to type 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class mm4
{
    public static void atk_shotset_set( SHOT_SET shotset, int banm, SB_ATK atk )
    {
	    // banm values at or past btlanm_vsize leave shotset untouched. prog comes from tt_tbl and
	    // is later used to index fbw, so every override below must stay inside fbw's range.
	    if(banm < btlanm_vsize){
		    SBTLANIME sbt = btlanm[banm];
		    sbyte prog = tt_tbl[sbt.tt];
		    switch(sbt.proc){
		    case((int)BPROC.BPROC_TGT_MOVE):	prog = 12;	break;
		    case((int)BPROC.BPROC_TGT_HEAD_MOVE):	prog = 12;	break;
		    case((int)BPROC.BPROC_TGT_SIDE_MOVE):	prog = 12;	break;
		    case((int)BPROC.BPROC_TGT_MOVE_NIGE):	prog = 12;	break;
		    }
            // Each prog rule overrides the one before it, so the self-target check runs last and
            // wins. A negative table value is mirrored, for example -3 becomes 3.
            if (atk != null && atk.act_zokusei == 17 && atk.sub_act2 == F_BEAUTY_BEAST_T05_A) prog = 0;
            if (prog < 0) prog = (sbyte)-prog;
            if (atk != null && atk.id == atk.trg && prog != 0 && atk.sub_act2 != 384)
            {
                Debug.LogWarning("自分に弾を飛ばす指定？ user:" + atk.id + " banm:" + banm + " hani:" + atk.hani + " prog:" + prog);
                prog = 0;
            }
		    // efg is overwritten from sbt.tm a few lines down. efg2 and efg3 start at 0 so the
		    // efg2 lookup and the prog==2 block below can fill them.
		    shotset.efg = 0;
		    shotset.prog = prog;
		    shotset.banm = banm;
		    shotset.efm = sbt.mz;
		    shotset.efg = sbt.tm;
		    shotset.efg2 = 0;
		    shotset.efg3 = 0;
		    shotset.efh = sbt.ht;
		    shotset.name = "aaa";

	        shotset.pcm = sbt.pcm;
	        if (atk != null) Debug.LogWarning(atk.id +" #MOT CHK  mot:"+sbt.pcm+" banm:"+banm);
	        // This only replaces pcm after the debug log has printed the table value.
	        if (atk != null && atk.act_zokusei == 17) shotset.pcm = 12;
    

            shotset.multi_shot_eff = false;
		    shotset.multi_hit_eff = false;

			// The low two bits of sbt.type choose the multi flags. 1 sets both, 2 sets only hit,
			// and 0 or 3 set neither. For example, type 6 gives 6&3=2, so only multi_hit_eff is
			// set.
			switch(sbt.type&3)
			{
			case 0: break;
			case 1: shotset.multi_shot_eff = true; shotset.multi_hit_eff = true;	break;
			case 2: shotset.multi_hit_eff = true;	break;
			}
			// The range checks can only turn the flags on, so a type bit already set above is
			// never cleared here.
			if( atk!=null ){
			switch( atk.hani ){
			case EMC_HANI.RNG_OGI_S2: 
			case EMC_HANI.RNG_OGI_L2: 
				case EMC_HANI.RNG_ENEMY_ALL: 
				case( EMC_HANI.RNG_ENEMY_ALL_R ): 
			case EMC_HANI.RNG_ENEMY_ALL_A: 
			case EMC_HANI.RNG_ENEMY_ALL_M: 
                case( EMC_HANI.RNG_MMS_LVUP_SE ):
					shotset.multi_shot_eff = true;	shotset.multi_hit_eff = true;	break;
			case EMC_HANI.RNG_SIDE_ALL:
				shotset.multi_hit_eff = true;	break;
			}}

		    // cam, time_arg and hit_rand are looked up in fbw using the prog that was settled
		    // above.
		    shotset.cam = (int)(fbw[shotset.prog].cam);
		    shotset.time_arg = fbw[shotset.prog].time_arg;
		    shotset.hit_rand = fbw[shotset.prog].hit_rand;
		    switch((sbt.type>>2)&3){
		    case 0://殴る:
			    break;
		    case 1://弾発射:
			    break;
		    case 2://魔法:
			    break;
		    }

		    // These per-banm changes use integer arithmetic. For banm 47, time_arg 7 becomes
		    // 7*150/100 = 10. For banm 284, time_arg 7 becomes 7/4 = 1.
		    switch(banm){
		    case 1067:
		    case 1068:
		    case 1070:
			    shotset.time_arg = shotset.time_arg * 3;
			    break;
		    case 284:
			    shotset.time_arg = shotset.time_arg / 4;
			    break;
		    case 47://蹴る
			    shotset.time_arg = shotset.time_arg * 150/100;
			    break;
		    case 130:
		    case 131:
				    shotset.time_arg = 6;
			    break;
		    case 539:
			    shotset.time_arg = 7;
			    break;
		    case 444:
		    case 445:
			    shotset.time_arg = 45 + randi(5);
			    break;
		    case 449:	//龍のブレス
			    shotset.time_arg = 45 + randi(5);
			    shotset.time_arg *= 2;
			    break;
            case 485: shotset.time_arg = 4; break;	//ギロチン複数化で修正
            case 1083: shotset.time_arg = 50; break;	//ギロチン複数化で修正
		    }
		    // This runs after the banm table, so for efg 26 it replaces any banm timing and also
		    // cancels a multi_shot_eff that was set from type or hani.
		    if(shotset.efg == 26)
		    {
			    /* ドア開け */
			    shotset.time_arg = 35;
			    shotset.multi_shot_eff = false;
		    }
		    // The cast truncates the result, so time_arg 30 becomes 24 and time_arg 7 becomes 5.
		    if( atk != null && OnpaCheckVib(atk) && shotset.prog == 1 ){
			    shotset.time_arg = (int)( shotset.time_arg * 0.8f );
		    }

		    // For RNG_GEIGEKI this is the last timing override and replaces every earlier value
		    // for prog 0, 1 and 3.
		    if(atk!=null){
		    if(atk.hani==EMC_HANI.RNG_GEIGEKI){
			    switch(shotset.prog){
				    case 0: shotset.time_arg=4; break;
				    case 1: 
				    case 3: shotset.time_arg =3; break;
			    }
		    }
		    }

		    // efg2 was reset to 0 above, so this lookup always runs. It derives efg2 from efg, and
		    // efg values not listed leave efg2 at 0.
		    if (shotset.efg2 == 0) {
		    	switch(shotset.efg){
		    	case 35:
		    	case 36:
		    	case 41:
		    	case 42:
		    	case 43:
		    	case 44:
		    	case 128:
		    	case 244:
		    	case 245:
		    	case 247:
		    	case 248:
		    	case 249:
		    	case 328:
		    	case 329:
		    	case 333:
		    	case 336:
		    	case 337:
		    	case 24:
		    	case 56:
		    	case 100:
		    	case 262:
		    	case 263:
		    	case 282:
		    	case 283:
		    	case 18:
		    	case 80:
		    	case 132:
		    	case 168:
		    	case 312:
		    	    shotset.efg2 = 147;	break;
                case 137:
    		            shotset.efg2 = F_HIDETO_RESCUED;
    		        break;
		    	case 341:
		    	case 73:
	                shotset.efg2 = F_MAKE_WINE_HARVEST_A;    break;
		    	case 6:
		    		shotset.efg2 = FLAG_DOCK_DISABLE;	break;
		    	case 7:
		    		shotset.efg2 = 225;	break;
		    	case 8:
		    		shotset.efg2 = F_HEAVENS_JIHANKI_DESTROY;	break;
		    	case 27:
		    		shotset.efg2= 148;	break;
            	case 31:
		    		shotset.efg2= 149;	break;
		    	case 53:
		    		shotset.efg2 = 150;	break;
		    	case 67:
		    		shotset.efg2 = 153;	break;
		    	case 98:
		    		shotset.efg2 = 154;	break;
		    	case 107:
		    		shotset.efg2 = F_DOZO_DENSETU;	break;
		    	case 112:
		    		shotset.efg2 = F_DOZO_DENSETU_SIZE;	break;
		    	case 118:
		    		shotset.efg2 = F_DOZO_DENSETU_STAY;	break;
		    	case 119:
		    		shotset.efg2 = 158;	break;
		    	case 120:
		    		shotset.efg2 = F_DOZO_DENSETU_IRON_SCRAP;	break;
		    	case 121:
		    		shotset.efg2 = F_DOZO_STEAL;	break;
		    	case 123:
		    		shotset.efg2 = F_D14_MATU_INN;	break;
		    	case 161:
		    		shotset.efg2 = F_DAMASU_RECIPE_ITEM_A;	break;
		    	case 186:
		    		shotset.efg2 = F_HUNTER_CHILD_ARE_REWARD;	break;
		    	case 187:
		    		shotset.efg2 = F_HUNTER_CHILD_ARE_HO;	break;
		    	case 188:
		    		shotset.efg2 = F_LORD_TO_RING_REWARD;	break;
	            case 228:
		    		shotset.efg2= F_LOVERS;	break;
		    	case 251:
		    		shotset.efg2= F_DAMASU_RECIPE_ITEM_A;	break;
                case 300:
		    		shotset.efg2 = F_HUNTER_CHILD_ARE;	break;
		    	case 351:
		    		shotset.efg2 = 352;	break;
	            case 353:
		    		shotset.efg2= F_CHINA_GIRL;	break;
	            case 413:
	                shotset.efg2 = F_MAKE_WINE_POINT;    break;
		    	case 425:
	                shotset.efg2 = F_MAKE_WINE_HARVEST_C;    break;
		    	case 180:
		    		shotset.efg2 = F_DAMASU_RECIPE_ITEM_B;	break;
		    	case 175:
		    		shotset.efg2= F_D14_DEATH_SUMMER_CAMP_ANZY;	break;		
		    	}
		    }

		    // efg3 is still 0 at this point, so the test reduces to prog == 2. The tt-specific efg
		    // replaces the current one and the previous efg is kept in efg3.
		    if(shotset.efg3 == 0 && prog == 2){
			    int src_efg = shotset.efg;
			    switch(sbt.tt){
			    case 17:	shotset.efg = 152; break;
			    case 52:	shotset.efg = F_REVENGE_OVER; break;
			    case 53:	shotset.efg = F_REVENGE_OVER_KINKO; break;
			    case 54:	shotset.efg = F_REVENGE_OVER_KISEKI; break;
			    case 55:	shotset.efg = F_BEAUTY_BEAST; break;
			    case 56:	shotset.efg = F_BEAUTY_BEAST_SHITAI_BATTLE; break;
			    case 57:	shotset.efg = F_BEAUTY_BEAST_D11_B; break;
			    case 58:	shotset.efg = 373; break;
			    // The cast truncates, so time_arg 30 becomes 9 (30*0.33 = 9.9).
			    case 59:	shotset.efg = 418; shotset.time_arg = (int)(shotset.time_arg * 0.33f); break;
			    default: shotset.efg = F_BERUEPO_HONOR; break;
			    }
			    shotset.efg3 = src_efg;
		    }
        }
    }

    /// <summary>
    /// Returns the effect from the last bt_eff_start call, or null if none was made. src_atk is
    /// only changed through atk_group; the effects receive the copy atk00.
    /// </summary>
    public static BT_EFF atk_start_one(SB_PARA cp, SB_ATK src_atk, SHOT_SET src_shotset, int delay, Vector3 src_attck_pos, Vector3 src_hit_pos, bool by_deru = false)
    {
		BT_EFF exec_eff = null;
		Vector3	attck_pos;
		Vector3	hit_pos;

        // NULL_Vector3 marks a position the caller did not give, and such positions are computed
        // from cp and the target instead.
        if(src_attck_pos != NULL_Vector3)	attck_pos = src_attck_pos;
		else{
			atk_attck_pos(cp,1,out attck_pos,src_atk);
		}
        
        if(src_hit_pos != NULL_Vector3)	hit_pos = src_hit_pos;
		else{
			atk_hit_pos(src_atk.trg,out hit_pos,src_atk.sub_act2 ,src_atk.hani );
		}

		//複数効果のみ
		bool F_MULTI_2 = bt_hani_ren(src_atk.hani);
		bool F_CAR_SYUZEN2 = (src_atk.act_zokusei == 11 && src_atk.hani == EMC_HANI.RNG_CAR_SELF && true);
		if(src_atk.sub_act2 == F_THIRD_DOG){
			F_MULTI_2 = true;
			delay += 20;
		}

		// atk00 is a working copy, so rewriting hani and trg for each target leaves src_atk's
		// range intact for the checks that follow.
		SB_ATK atk00 = new SB_ATK();
		atk00.set(src_atk);
		if(atk00.hani == EMC_HANI.RNG_SIDE_SELF) atk00.trg = atk00.id;
		//複数効果弾
		if( by_deru && ( F_CAR_SYUZEN2 || F_MULTI_2 || src_shotset.multi_shot_eff || bt_hani_rand( src_atk.hani ) ) ){
			SHOT_SET	shotset = new SHOT_SET();
			// This copy lets efm be zeroed for later targets without touching the caller's
			// SHOT_SET.
			shotset.set(src_shotset);
			if(src_atk.act_zokusei == 11)
            {
		    }
            else if(src_atk.hani == EMC_HANI.RNG_HEN_NA)
            {
		    }
            else if (src_atk.hani == EMC_HANI.RNG_JIBUN_IGAI) atk00.hani = EMC_HANI.RNG_JIBUN_IGAI_1;
			else	atk00.hani = EMC_HANI.RNG_ENEMY_1;
			int max_aite = bt_hani_taisu(src_atk.hani);

			SB_PARA[] aite_p = new SB_PARA[23];
			int taisu = 0;
			Vector3	src_vec = bt_BattleChara(cp).GetModel().GetPos();
			// For vehicle repair, the targets are the first 9 btl_para slots that are alive, have
			// noriori set and have tank_i equal to trg-1. bt_hani_flag_SET is not used on this
			// path.
			if(F_CAR_SYUZEN2)
			{
				for(int i = 0; i < 9; i++)
				{
					if( !(para_sibou(btl_para[i])) && btl_para[i].noriori != 0 && btl_para[i].tank_i == (src_atk.trg - 1) )
					{
						aite_p[taisu] = btl_para[i];
						atk00.trg = aite_p[taisu].id;
						taisu++;
					}
				}
			}
		   else
		   {
                SB_PARA aite = bt_find_para(atk00.trg);
                // bt_hani_flag_SET marks the candidates with bit 4u and returns their count.
                // atk_target_sort then draws up to max_aite of them, forcing aite first when
                // F_MULTI_2 is set.
                int tmp_taisyou = bt_hani_flag_SET(src_vec, cp, aite, src_atk.hani, src_atk.rhani, src_atk.kyori, null);
         		taisu = atk_target_sort(aite_p, tmp_taisyou, max_aite, aite, F_MULTI_2);	//対象選択
         	}
			for(int i = 0; i < taisu; i++)
            {
				atk00.trg = aite_p[i].id;
				if(src_hit_pos != NULL_Vector3)			hit_pos = src_hit_pos;
				else{
					atk_hit_pos(atk00.trg,out hit_pos,atk00.sub_act2 ,atk00.hani );
				}
				// Every target receives the current atk_group as atk_group_sub. The group only
				// advances per target for random ranges, so otherwise all targets share one group.
				atk00.atk_group_sub = src_atk.atk_group;
				if(bt_hani_rand( src_atk.hani ))	src_atk.atk_group++;
				// Multi effects start 10 frames apart: with delay 5, targets 0, 1 and 2 start at
				// 5, 15 and 25. Bonfire throws start at delay+10 and then step by 5.
				if(F_MULTI_2){
					if(i>0){	//[0]のときだけen_start時の敵選択回避用,後は上書き,アニメ0で進んで待つ
						shotset.efm = 0;
					}
					exec_eff = bt_eff_start(atk00,delay+i*10,attck_pos,hit_pos,shotset,by_deru);
				}else{
					if(atk00.sub_act2 == F_BONFIRE_THROW){
						exec_eff = bt_eff_start(atk00,delay+10+i*5,attck_pos,hit_pos,shotset,by_deru);
					}else{
						exec_eff = bt_eff_start(atk00,delay,attck_pos,hit_pos,shotset,by_deru);
					}
				}
			}
			// This clears the candidate bits left by bt_hani_flag_SET so later range checks start
			// clean.
			bt_hani_flag_Reset();
			// With no target found, one effect is still started from a fresh copy of src_atk with
			// the unmodified shot set.
			if(taisu==0){
				//攻撃対象が0の場合も実施
				atk00.set(src_atk);
				if(atk00.hani == EMC_HANI.RNG_SIDE_SELF) atk00.trg = atk00.id;
				atk00.atk_group_sub = src_atk.atk_group;
				src_atk.atk_group++;
				// act_max stores the advanced group count, truncated to a byte.
				cp.act_max = (byte)src_atk.atk_group;
				exec_eff = bt_eff_start(atk00,delay,attck_pos,hit_pos,src_shotset,by_deru);
			}
		}else{
			//基本処理
			atk00.atk_group_sub = src_atk.atk_group;
			src_atk.atk_group++;
			cp.act_max = (byte)src_atk.atk_group;
			exec_eff = bt_eff_start(atk00,delay,attck_pos,hit_pos,src_shotset,by_deru);
		}
        return( exec_eff);
    }

    //選択した敵の攻撃位置
    public static void atk_attck_pos(SB_PARA cp, int mode, out Vector3 pos, SB_ATK atk2)
    {
		// Stays Vector3.zero when the chosen character has no BattleChara.
		pos=Vector3.zero;
			// For act_zokusei 17, while slot 8 is alive, the shot leaves from slot 8's model
			// position raised by DOLL_HEIGHT instead of from cp.
			if(atk2!=null && atk2.act_zokusei == 17 && btl_para[8].seizon != 0)
			{
			    Vector3	poss;
				BattleChara bp = bt_BattleChara(btl_para[8]);
				poss	= bp.GetModel().GetPos();
				poss.y	+= DOLL_HEIGHT;
                pos     = poss;
			}
			else
			{
			BattleChara bp = bt_BattleChara(cp);
			if(bp != null){
				// The attack node is read with mode and -1.
				pos = bp.GetAttackNode(mode,-1);
			}}
    }

    //複数対象の撹乱
    public static int atk_target_sort(SB_PARA[] aite, int src_taisu, int max_aite, SB_PARA aite_p=null, bool F_PARA_1ST=false)
    {
		// Fills aite with up to max_aite distinct picks and returns how many were written. If
		// max_aite exceeds src_taisu, the extra rounds find nothing and the count stops at
		// src_taisu.
		int	cnt = 0;
		SB_PARA[] aite_p_wk = new SB_PARA[23];
		int i;
		// This pass compacts every btl_para entry that carries bit 4u into aite_p_wk in slot
		// order, so its first src_taisu entries are the candidates.
		for(i=0;i<23;i++)
        {
			SB_PARA cp = btl_para[i];		//巻き込み対象は出てるキャラだけ
			if( btst( cp.flag,4u ) ){
				aite_p_wk[cnt] = cp;
				cnt++;
			}
		}
		cnt = 0;
		for(i=0;i<max_aite;i++)	{
			// A new random start is drawn on every round, including the first round, where it goes
			// unused when the forced first target applies.
			int rnd = randi(src_taisu);
			//通常攻撃の対象は1発めは必ず同じになる。
			if(i==0 && F_PARA_1ST && aite_p!=null)
			{
				for(int j=0;j<src_taisu;j++)
				{
					if(aite_p_wk[j] == aite_p){
						aite[cnt] = aite_p_wk[j];
						aite_p_wk[j] = null;
						cnt++;
						break;
					}
				}
			}else{
				for(int j=0;j<src_taisu;j++)
				{
					// Each search probes from rnd and wraps around, and taken slots are nulled so
					// no target is picked twice. With candidates A,B,C, rnd=2 picks C; if the next
					// rnd is also 2, C is empty and (2+1)%3=0 picks A.
					int src = (rnd+j)%src_taisu;
					if(aite_p_wk[src] != null){
						aite[cnt] = aite_p_wk[src];
						aite_p_wk[src] = null;
						cnt++;
						break;
					}
				}
			}
		}
		return cnt;
    }

    /// <summary>
    /// Lists the efg numbers whose shots get the random scatter in Cyoudan.
    /// </summary>
    private static bool is_scatter_efg(int efg)
    {
	    switch(efg){
	    case 50:
        case 51:
        case 52:
	    case 55:
	    case 58:
        case 19:
        case 22:
	    case 23:
	    case 88:
	    case 91:
	    case 313:
	    case 314:
	    case 374:
	    case 375:
	    case 35:
	    case 75:
        case 81:
	    case 176:
        case 235:
        case 277:
        case 288:
        case 322:
        case 356:
        case 361:
		    return true;
		}
	    return false;
    }

    /// <summary>
    /// Runs per effect. rf is never set, so the result is always false.
    /// </summary>
    public static bool Cyoudan(BT_EFF bt_eff)
    {
	    bool rf = false;
	    int prog = bt_eff.shot.prog;
	    Vector3 r_vec,up_vec,frt_vec;
	    float velocity;
	    Vector3 mv_result;

	    switch(prog){
	    case 1:	//ランダム向き変化(キラキラ向け)

		    // The direction is only changed when EFG_SAFE passes and the efg is one of the scatter
		    // set.
		    if(EFG_SAFE(bt_eff) && is_scatter_efg(bt_eff.shot.efg)){
		    r_vec = bt_eff.p_efg.GetModel().left();
		    up_vec = bt_eff.p_efg.GetModel().up();
		    frt_vec = bt_eff.p_efg.GetModel().front();
		    velocity = bt_eff.mv.magnitude;
		    // Each local axis receives a random weight from -1 to 1, then one extra front vector
		    // biases the result forward. Normalizing and scaling by the old magnitude keeps the
		    // speed and changes only the heading; Unity's Normalize returns zero for a near-zero
		    // vector.
		    mv_result = r_vec * randf(-1,1) + up_vec * randf(-1,1) + frt_vec * randf(-1,1);
		    mv_result += frt_vec;	//進行方向変更だとバラけ具合が目立たないのでミックス調整
		    mv_result = Vector3.Normalize(mv_result) * velocity;
		    bt_eff.mv = bt_eff.mv2 = mv_result;
		    bt_eff.p_efg.SetRotAxis(bt_eff.mv,0,0);
		    }
		    break;
	    }
	    return rf;
    }

    public static bool kiiro_check(SB_ATK atk_p)
    {
	    // True for a self-targeted action unless act_zokusei is 11.
	    if( atk_p.id == atk_p.trg && atk_p.act_zokusei != 11){
		    return true;
	    }else{
		    return false;
	    }
    }

    /* モンスデーターユーティリティー */
    public static int MONS_MOT(int n)
    {
       // Keeps the last two decimal digits, so 1234 gives 34.
       return ( n) % 100;
    }

    public static int MONS_NEXT_IDEL(int a)
    {
       // Integer division drops the last two digits and then scales by 10, so 1234 gives 12*10 =
       // 120.
       return ((a)/100*10);
    }

    /* ぱら　定義 */
    public static bool para_sibou(SB_PARA cp)
    {
	    // A character counts as downed when bit 1u of jyotai is set.
	    return btst(cp.jyotai, 1u);
    }

    public static int bt_SBpara_type(SB_PARA cp)
    {
	    int type;

	    // With act slots at id-1, type 1 covers act indices 9–12. These are the slots
	    // bt_tank_smoke_update casts to BattleTank.
	    if( cp.id <= 9 ){
		    type = 0;
	    }
	    else if(cp.id <= 13){
		    type = 1;
	    }
	    else{
		    type = 2;
	    }
	    return type;
    }

    /* 車か ？ */
    public static bool isKuruma(SB_PARA cp)
    {
	    return bt_SBpara_type(cp) == 1 && true;
    }

    //--------------------------
    //ベクトルの平滑化（引き継ぎ）
    //--------------------------
    public static void smooth_vector(out Vector3 dest, Vector3 vec1, Vector3 vec2, float t)
    {
	    float t2;

	    t2 = 1 - t;

	    // Linear blend with no clamping. t=0 gives vec1, t=1 gives vec2, and t=0.25 gives
	    // 0.75*vec1 + 0.25*vec2.
	    dest.x = vec1.x * t2 + vec2.x * t;
	    dest.y = vec1.y * t2 + vec2.y * t;
	    dest.z = vec1.z * t2 + vec2.z * t;
    }

	//カメラの振動
    public static void bt_cam_shock( int no, int src_time)
    {
	    // Indexes past the array are ignored. An existing longer shake is never shortened, so the
	    // new time only wins when it is larger.
	    if(no< bt_work.CamShock.Length){
		    bt_work.CamShock[no] = Math.Max(src_time,bt_work.CamShock[no]);
	    }
    }
    public static void bt_cam_shock2( int no, int src_time2)
    {
	    if(no < bt_work.CamShock2.Length){
		    bt_work.CamShock2[no] = Math.Max(src_time2,bt_work.CamShock2[no]);
	    }
    }

    //カウント用
    public static int bt_hani_atk01_cnt(EMC_HANI hani)
    {
        // Ranges not listed count as one target. The two all-enemy ranges use 999 so they are
        // never limited by this count.
        int aite_cnt;
        aite_cnt = 1;
        switch(hani){
        case EMC_HANI.RNG_ENEMY_2: aite_cnt = 2; break;
        case EMC_HANI.RNG_ENEMY_3: aite_cnt = 3; break;
        case EMC_HANI.RNG_ENEMY_4: aite_cnt = 4; break;
        case EMC_HANI.RNG_ENEMY_8: aite_cnt = 8; break;
        case EMC_HANI.RNG_ENEMY_12: aite_cnt = 12; break;
        case EMC_HANI.RNG_EN_3: aite_cnt = 3; break;
        case EMC_HANI.RNG_EN_4: aite_cnt = 4; break;
        case EMC_HANI.RNG_EN_5: aite_cnt = 5; break;
        case EMC_HANI.RNG_EN_6: aite_cnt = 6; break;
        case EMC_HANI.RNG_EN_8: aite_cnt = 8; break;
        case EMC_HANI.RNG_EN_10: aite_cnt = 10; break;
        case EMC_HANI.RNG_KANTU_S2: aite_cnt = 2; break;
        case EMC_HANI.RNG_ENEMY_ALL_RAND:
        case EMC_HANI.RNG_ENEMY_ALL_M: aite_cnt = 999; break;
        }
        return aite_cnt;
    }

    //キャラの向き
    public static void bt_chara_rot(SB_PARA cp, float fd)
    {
        BattleChara bd = bt_BattleChara(cp);

        if( bd == null )
        {
            return;
        }
        // syubi_type 7 is never rotated. A character with noriori == 1 turns the act at tank_i
        // instead of its own body.
        if( cp.syubi_type != 7 ){
	    if( cp.noriori_f != 0 ){	/* バイク――必ず向きはBODYの制御 */
		    bd.SetRot( 0, fd, 0);
	    }
	    else if( cp.noriori == 1){	/* のっている生物 */
		    bt_work.act[cp.tank_i].chara.SetRot( 0, fd, 0);
	    }else{			/* 通常のキャラクタ */
		    bd.SetRot( 0, fd, 0);
	    }
	    }
    }

    public static float bt_default_rot(SB_PARA cp, bool reverse)
    {
	    float rot_y = 0;

	    // Types 0, 1, 2, 4 and 5 face -π/2, type 3 faces +π/2, and any other type gets 0. reverse
	    // mirrors the result.
	    switch(cp.type){
	    case 0:
	    case 4:
		    rot_y = - Mathf.PI/2;	break;
	    case 1:
	    case 2:
	    case 5:
		    rot_y = - Mathf.PI/2;	break;
	    case 3:
		    rot_y = + Mathf.PI/2;	break;
	    }
	    if(reverse){
		    rot_y = -rot_y;
	    }
	    return rot_y;
    }

    public static void bt_chara_remove(SB_PARA cp)
    {
        BattleChara bd = bt_BattleChara(cp);
	    // The act slot at id-1 is only cleared when a BattleChara existed, but cp.clr() runs in
	    // every case.
	    if(bd != null){
			bd.EfsChange(-1);
	    	bd.Remove();
		    bt_work.act[cp.id-1].chara = null;
	    }
	    /* SB_PARA の構造体側の初期化 */
	    cp.clr();
    }

    public static void bt_chara_vib(SB_PARA cp, int src_time)
    {
        BattleChara bd = bt_BattleChara(cp);
	    // The first vibration records the resting position. Restarting while a vibration or
	    // knockback is still active snaps back to that position first, so the offsets do not pile
	    // up.
	    if(cp.vib_time==0 && cp.shot_mv==Vector3.zero){	/* もしノックバック成分が残ったまま vib が再開すると、座標が壊れるのでその対策 */
		    cp.pos_tmp = bd.GetModel().GetPos();
	    }else{
		    bd.SetPos( cp.pos_tmp);
	    }
	    // The cast wraps times above 255, so 300 becomes 44.
	    cp.vib_time = (byte)src_time;
    }

	/* 箱車進路変更 */
    public static void bt_kuruma_shot(SB_PARA cp)
    {
        BattleChara bd = bt_BattleChara(cp);
	    // The resting position is only recorded when neither a vibration nor a knockback is
	    // running, which matches bt_chara_vib.
	    if( cp.vib_time == 0 && cp.shot_mv == Vector3.zero ){	/* もしノックバック成分が残ったまま vib が再開すると、座標が壊れるのでその対策 */
	    	cp.pos_tmp = bd.GetModel().GetPos();
	    }
	    int score_no = cp.id -1;
	    // The knockback copies the act's shot_mv with X and Z negated and leaves Y as it was.
	    // shot_proc is reset so the move restarts.
	    cp.shot_mv.x = bt_work.act[score_no].shot_mv.x * -1;
	    cp.shot_mv.z = bt_work.act[score_no].shot_mv.z * -1;
	    cp.shot_proc = 0;
    }

	/* 味方/敵/車 非表示 */
    public static void bt_chara_visible(SB_PARA cp, bool bFlag)
    {
        BattleChara bp = bt_BattleChara(cp);
	    if(bp != null){
		    
		    // A rider, or a tank with a bike attached, is shown or hidden by attaching to or
		    // detaching from the act at _tank_i. If that act has no chara yet, the rider's own
		    // model is toggled instead.
		    if( cp.noriori == 1 || ( bp.BikeAttachCheck && bp.type == BattleChara.TYPE.TYPE_TANK ) ){
			    /* エネミーキャラが車にのっている */
			    BT_ACT ba = bt_work.act[cp._tank_i];
			    if(ba.chara == null){
				    bp.GetModel().SetVisible( bFlag,false );		//戦闘道具展開前のバイクが存在しない状態向け
			    }
			    else if(bFlag){
				    ba.chara.BikeDetach( BattlePc.GetPcFileID(cp.no) ,bp );
			    }else{
				    ba.chara.BikeAttach( BattlePc.GetPcFileID(cp.no) ,bp );
			    }
			    // The efs and baria models are toggled as well, so they follow the rider.
			    if(bp.efs != null)
            {
                BattleChara efs_bc = bp.efs;
                efs_bc.GetModel().SetVisible( bFlag,false );
			    }
			    if(bp.baria != null)
            {
                BattleChara baria_bc = bp.baria;
                baria_bc.GetModel().SetVisible( bFlag,false );
			    }
		    }else{
			    bp.GetModel().SetVisible( bFlag,false );
		    }

	    // Runs for every character with a BattleChara, riders included.
	    bp.NodeVisiUpdate();

	    switch(bp.type){
	    case BattleChara.TYPE.TYPE_TANK:
	    case BattleChara.TYPE.TYPE_BIKE:{
	    	    // The cast relies on TANK and BIKE characters being BattleTank instances.
	    	    BattleTank tank = (BattleTank)bp;
	    	    tank.SmokeVisible( bFlag );
	    		}
		    break;
	    }
	    }
    }

    //変身する
    public static void bt_hensin_eff(BattleChara bc)
    {
	    if( bc != null ){
		    Vector3  pos = bc.GetModel().GetPos();
		    // The effect is placed at half the hit box height above the model position.
		    pos.y += bc.Hit1Size.y * 0.5f;
		    BattleScene.CreateEffect(EFM(102),pos,AnimMode.ANIM_MODE_ONETIME,null,null);
	    }
    }

    public static void bt_chara_hensin(SB_PARA para1, SB_PARA para2)
    {
        Debug.LogWarning("bt_chara_hensin() 未作成");
    }

    //変身する
    public static void bt_mons_hensin(SB_PARA cp, int sh_no, bool F_EFFECT)
    {
	    if( cp == null ){
		    return;
	    }
        // Effect state is cleared before the same-number check, so it is reset even when no
        // transformation follows.
        bt_work.act[cp.id - 1].chara.EfsChange(-1);
	    if( bt_work.act[cp.id-1].no == sh_no){
		    return;
	    }
        GDCMonData dat = new GDCMonData(sh_no);	/* 変身先 */
	    GDCMonData dat2 = new GDCMonData(bt_work.act[cp.id-1].no);	/* 現在のモンス番号 */

	    // When both monsters share Pic1, the model is kept and only the appearance animation from
	    // Toujyou_type plays, unless its two motions are equal.
	    if(dat.Pic1 == dat2.Pic1){
            {
			    BattleChara bc = bt_BattleChara(cp);
			    BTL_TOUJOUANIM mot = bt_toujouanim(dat.Toujyou_type);
    			
                if( mot.mot1 == mot.mot2 ){
			    }
			    else{
				    bc.SetAnimNo( mot.mot1, AnimMode.ANIM_MODE_ONETIME);
				    bc.SetIdleAnimNo( mot.mot2);
			    }
		    }
		    return;
	    }

	    BattleChara bc2 = bt_BattleChara(cp);
	    if(bc2 != null){
		    Vector3 rot;
		    Vector3 pos;
		    Vector3 hi_pos;	//当たり判定がHANI_SELF前提だったので
		    // Position, rotation and Hit1Pos2 must be read before Remove, because the new model
		    // replaces the act's chara.
		    pos = bc2.GetModel().GetPos();
		    rot = bc2.Rot;
		    hi_pos =  bt_work.act[cp.id-1].chara.Hit1Pos2;
		    bc2.GetModel().SetVisible(false,false);//orgマーカー表示Warning対処
		    bc2.Remove();
		    {
			    // bt_mons_create rebuilds the act in the same slot. The new chara is then set to
			    // the saved pose and hit position.
			    int bc_no = cp.id -1;
			    //	モンスを作る
			    bt_mons_create( bc_no, sh_no ,cp.ent_zokusei, pos);
			    //	向きと場所とマーカー
			    BattleChara bc_dst = bt_work.act[cp.id -1].chara;
			    bc_dst.SetRot(rot.x, rot.y, rot.z);
			    bc_dst.SetPos( pos );
// Hit1================== 幅や高さ・位置コピー
			    bc_dst.Hit1Pos2 = hi_pos;
			    if(F_EFFECT){
				    bt_hensin_eff(bc_dst);
			    }
		    }
	    }
    }

    public static void bt_chara_hensin3(SB_PARA para2)
    {
        Debug.LogWarning("bt_mons_hensin() 未作成");
    }

	//状態異常チェック
    public static int GetStatusEffectNo(SB_PARA pp)
    {
        uint jyoutai;
        byte iArray;
        // Both branches read jyotai. Vehicles only differ in iArray, which selects the second
        // block of 29 efs_tbl entries.
        if(isKuruma(pp))
        {
            iArray    = 1;
            jyoutai   = pp.jyotai;
        }
        else
        {
            iArray    = 0;
            jyoutai   = pp.jyotai;
        }
        if( jyoutai!=0 ){
            if( btst(jyoutai, 1) ){
                //死亡
                return -1;
            }
            iArray   *= 29;
            // fbe's order sets the priority: the first set bit with an entry other than -1 wins.
            // For a vehicle with only fbe[3] set, efs_tbl[29+3] = efs_tbl[32] is used.
            for(byte i = 0; i < 29; i++){
                if(btst(jyoutai, fbe[i])){
                    if(efs_tbl[(iArray + i)] != -1){
                        return( EFS(efs_tbl[(iArray + i)]));
                    }
                }
            }
        }
        return -1;
    }

    //逃走
    public static void bt_act_nigeru( SB_PARA cp)
    {
	    BT_ACT	ba	= bt_work.act[cp.id-1];
	    // The direction is read from flag bit 64u before the bset below changes flag.
	    int type	= btst(cp.flag, 64u) ? 1 : 0;	//逃走開始時、どの方向へ逃げるか

	    bset(ref cp.flag, 141568u); cp.move_frame = 0;

	    Vector3 pos	= ba.chara.GetModel().GetPos();
	    // pos2 and draw_pos start at the current position and ba.pos holds the end point.
	    // move_frame_end sets the number of frames for the move.
	    ba.pos2 		= pos;
	    ba.draw_pos	= ba.pos2;
	    // syubi_type 1 and 18 rise 14 units over 30 frames. Others move 15 units along X over 15
	    // frames, turning to face the direction of travel.
	    if(cp.syubi_type == 1 || cp.syubi_type == 18)
        {
		    pos.y		+= 14.0f;
		    cp.move_frame_end = 30;
	    }else{
		    if(type == 1)
            {
			    pos.x += 15.0f*1;
			    bt_chara_rot(ba.para, Mathf.PI/2);
		    }else{
			    pos.x -= 15.0f*1;
			    bt_chara_rot(ba.para, -Mathf.PI/2);
		    }
		    cp.move_frame_end = 15;
	    }
	    ba.pos = pos;
	    // force=true skips the voice and the flag2 bit in bt_die_add.
	    bt_die_add( cp,true );
    }

    //タンクそれぞれのスモークの更新
    public static void bt_tank_smoke_update( bool force = false ){
	    // Act slots 9–12 are the type-1 ids 10–13. Each slot with a chara is cast to BattleTank
	    // and its smoke follows para.flg1.
	    for( int i = 9; i < 13; i++ ){				//タンクを一体ごとチェック
		    if( bt_work.act[i].chara != null ){			//存在してるか
			    BattleTank tank = (BattleTank)bt_work.act[i].chara;
			    tank.SmokeSet( bt_work.act[i].para.flg1, force );//煙がでてるか更新
		    }
	    }
    }

    //パーティの立ちモーション
    public static void bt_paty_stay_set(SB_PARA src_cp, bool mot, bool first_frame = false )
    {
	    CA	ca = CA.CA_BTAIKI;

	    // Downed takes priority over guard, and guard over dying. Any condition met in the next
	    // test replaces all three.
	    if(para_sibou(src_cp))							ca = CA.CA_BDEAD;	/* 倒れ */
	    else if(btst(src_cp.flag2, SB_PARA_FLAG2_GUARD_MOT))		ca = CA.CA_GARD;	/* 防御 */
	    else if(btst(src_cp.jyotai, J_HINSI_FLG))		ca = CA.CA_DYING;	/* 瀕死 */

	    BattlePc pc = (BattlePc)bt_BattleChara(src_cp);
	    if(btst(src_cp.jyotai, J_METUBUSI_FLG) || btst(src_cp.flag, SB_PARA_FLAG_a3))
        {
		    SBTLANIME sbt;
		    sbt = btlanm[F_RECKLESS_GIRL_PUPIL];
		    // The animation number is 100 plus the pcm of the F_RECKLESS_GIRL_PUPIL entry.
		    ca = (CA)(100 + sbt.pcm);
	    }
	    pc.SetIdleAnimNo( (short)ca );
	    if(mot)	
        {
		    pc.SetIdleAnim();
	    }
	    // 死亡モーションを最終フレームに強制設定
	    if(first_frame && ca == CA.CA_BDEAD) pc.GetModel().SetFrame( pc.GetModel().GetEndFrame() );
    }

    //撃破エフェクト宣言
    public static void bt_die_add(SB_PARA cp, bool force=false)
    {
	    // Runs for fleeing as well as defeat, so only the force flag separates the two.
	    cp.act_zokusei	= 0;
        Debug.LogWarning("### bt_die_add: " + cp.id);
	    cp.proc = 2;//死亡

	    // The id ranges match bt_SBpara_type: type 0 plays the downed idle, type 1 sends
	    // EPLC_ORIRU2, and higher ids go through the remaining path.
	    if(cp.id <= 9)
	    {
		    //味方向けモーション有効化
            BattlePc pc = (BattlePc)bt_BattleChara(cp);
            pc.SetIdleAnimNo((short)(CA.CA_BDEAD));
            pc.SetIdleAnim();
	    }
	    else if(cp.id <= 13)
	    {
		    PLCommand(EPLCMD.EPLC_ORIRU2,cp.id,cp.id-1,-1);
	    }
	    else/* モンス専用 */
	    {
		    if(force){
            }else{
                MONS_VOICE_CALL((ushort)cp.no, 6);
			    bset(ref cp.flag2,16384u);
		    }
		    // die_frame 12 and over_kill_time 30 are only set when neither flag bit applies.
		    // die_frame then decides below whether the boss timing is extended.
		    if(btst(cp.flag, 2048u))
            {
		    }
            else if(btst(cp.flag2, 262144u))
            {
                Debug.LogWarning("### SB_PARA_FLAG2_SIBOU_CHILD: 二度フラッシュ回避 ");
		    }
            else
            {
			    cp.die_frame = 12;
                cp.over_kill_time = 30;
		    }
	    }

	    // The boss branch only runs when jyotai's downed bit is set. A zero die_frame is left at
	    // zero, so the vibration call then passes 0.
	    if(para_sibou(cp) && IsBoss(cp))
	    {
		    //撃破かつボス
		    Vector3	Pos;

		    Pos=bt_work.act[cp.id-1].chara.GetModel().GetPos();
		    bt_work.boss_die=true;
		    if( btst( MON_TYPE_DATA[cp.syuzoku], 18 )){
		    	if ( cp.no == 10688 ) {
	    		}else{
		    		BattleScene.CreateEffect(EFH(69), Pos, AnimMode.ANIM_MODE_ONETIME, null, null);
		    		BattleScene.CreateEffect(EFH(96), Pos, AnimMode.ANIM_MODE_ONETIME, null, null);
		    	}
		    	if ( cp.die_frame != 0 ) cp.die_frame = 60;
		    }else{
                if ( cp.no == 10687 ) {
	    		}else{
		    		BattleScene.CreateEffect(EFH(154), Pos, AnimMode.ANIM_MODE_ONETIME, null, null);
		    	}
		    	if ( cp.die_frame != 0 ) cp.die_frame = 85;
		    }
		    bt_chara_vib( cp, cp.die_frame);

		    // When sibou[2] is 0 the model restarts at frame 0 and flag2 bit 256u is set.
		    // Otherwise die_frame is cut to 1 and flag2 bit 8192u is set.
		    if(cp.sibou[2] == 0)
		    {
			    BattleChara bc = bt_BattleChara(cp);
			    bc.GetModel().SetFrame(0);
			    bset(ref cp.flag2, 256u);		//カウントを開始できるように
		    }
		    else
		    {
			    bset(ref cp.flag2, 8192u);	//テキスト送られ待ち
			    cp.die_frame	= 1;
		    }
		    bt_cam_anim_start(-1,null);
	    }
	    /* 離れる予約があったら、解放してあげる */
	    if(btst(cp.flg1, HARITUKE_FLG)){
            int i;
		    int score_no = cp.id - 1;
		    for(i = 0; i < 23; i++){
			    SB_PARA ap = btl_para[i];
			    if(!para_sibou(ap) && btst(ap.jyotai, 268435456u) && ap.flg3 == score_no)
			    {
				    harituke_kaihou_syori(i);
				    bclr(ref ap.jyotai, 268435456u);
			    }
		    }
	    }
    }

    public static bool IsBoss(SB_PARA cp)
    {
	    bool	f_boss = false;

	    // Only syori_no 35, 39 and 46 count as a boss.
	    switch(cp.syori_no){
	    case 35:
	    case 39:
	    case 46:
		    f_boss = true;
		    break;
	    }
	    return( f_boss);
    }

    /// <summary>
    /// Returns 0, 1 or 2. For a character that is not a vehicle, 1 means a barrier value with no
    /// barrier model, 2 means a model with a zero value, and 0 covers everything else.
    /// </summary>
    public static int bt_baria_check(SB_PARA cp)
    {
	
	    int r;

	    BattleChara bc = bt_work.act[cp.id-1].chara;
	    r = 0;
	    // A vehicle that has a model and a nonzero value returns 0. With a zero value it returns 1
	    // if any living rider of that vehicle still has baria and lacks flag bit 256u, otherwise
	    // 2.
	    if(isKuruma(cp)){/* 対象が車だったら */
		    if( bc.baria == null && cp.baria != 0){	/* 未防壁と防壁ばらまき */
			    r = 1;
		    }
		    else if( bc.baria != null && cp.baria != 0){	/* 防壁と防壁ばらまき */
		    }
		    else if(cp.baria == 0){	/* 被防壁と防壁解除 */
			    int a = cp.id - 1;
			    for(int i=0; i<23; i++){
				    SB_PARA dp = btl_para[i];
				    if( dp.id != 0 && dp.seizon != 0 &&
					    !para_sibou(dp) && dp.noriori != 0 && dp.tank_i == a && dp.baria != 0  && !btst(dp.flag, 256u)
				    ){
					    return 1;	/* 防壁ばらまきの壁揃え */
				    }
			    }
			    return 2;	/*　誰も壁を張ってないのなら、やめる */
		    }
	    }else{
		    if( bc.baria == null &&  cp.baria != 0){	/* 未防壁と防壁ばらまき */
			    r = 1;
		    }
		    else if( bc.baria != null &&  cp.baria == 0){	/* 防壁と防壁解除 */
			    r = 2;
		    }
	    }
	    return r;
    }
    /* @1 の範囲を作成 */
    public static int bt_hani_flag_ONE(SB_PARA src_cp, SB_PARA src_cp_2, EMC_HANI hani, int rhani)
    {
	    SB_PARA		cp;
	    int			aite_cnt;

	    aite_cnt = 0;
	    /* すべてをリセット */
	    for(int i = 0; i < 23; i++){
		    cp  = btl_para[i];
		    bclr( ref cp.flag, 4u);
	    }
	    if( src_cp_2!=null && bt_hani_target_Check(src_cp, src_cp_2, hani, rhani) )
	    {
		    bset(ref src_cp_2.flag, 4u);
		    aite_cnt ++;
	    }
	    return aite_cnt;
    }

    //判定と命中を実施する範囲選択
    public static int bt_hani_flag_EN(Vector3 src_vec, SB_PARA src_cp_2, EMC_HANI src_hani, int src_rhani, float kyori)
    {
	    SB_PARA		cp;
	    int			aite_cnt;
	    float		t;

	    aite_cnt = 0;
        BattleChara tmp_bchara;
        Vector3 tmp_vec;
        // Distances are compared squared on the XZ plane. A target is inside when its squared
        // distance is at most kyori² + 2*Hit1RadiusSquareXZ; kyori 10 with a radius-squared of 4
        // allows up to 108.
        float t2 = kyori * kyori;
        src_vec.y = 0;
        for(int i = 0; i < 23; i++){
            cp  = btl_para[i];
            // The bit is cleared on all 23 slots and only set again for characters that pass both
            // the range and distance checks.
            bclr( ref cp.flag, 4u);
            if( bt_hani_target_Check(src_cp_2, cp, src_hani, src_rhani) ){
                tmp_bchara = bt_BattleChara(cp);
                tmp_vec = tmp_bchara.GetModel().GetPos();
                tmp_vec.y = 0;
                t = Vector3.SqrMagnitude(src_vec - tmp_vec);
                if(t <= t2 + tmp_bchara.Hit1RadiusSquareXZ * 2){
                    bset(ref cp.flag, 4u);
                    aite_cnt ++;
                }
            }
        }
	    return aite_cnt;
    }
}
