public partial class mm4 {
    /// <summary>
    /// Resolves one queued attack: looks up the skill row for atk.atk_no, finds attacker and target
    /// slots, runs the effect for the skill's atk_type, then clears a pending death-action flag on
    /// the attacker. Ends by setting naibu_syori_end to 1.
    /// </summary>
    public static void Btl_Naibu_Syori(SB_ATK atk) {
        dprintf("Btl_Naibu_Syori: atk_no %d, type %d, zoku %d, id %d, trg %d\n", new object[] { atk.atk_no, BTL_ATK_DATA[atk.atk_no].atk_type, BTL_ATK_DATA[atk.atk_no].zokusei, atk.id, atk.trg });
        // The result fields are reset first, because several branches only write some of them and
        // later checks such as "atk.data2 != 2" read whatever is left here.
        atk.zokusei = 0;
        atk.data1 = 0;
        atk.data2 = 0;
        atk.data3 = 0;
        atk.data4 = 0;
        atk.data5 = 0;
        atk.data6 = 0;
        // atk_idx is the attacker's slot and trg_idx the target's slot. A branch may later overwrite atk_idx,
        // so the original attacker slot is kept in selfIdx for the death-flag check at the end.
        atk_idx = FindParaById(atk.id);
        int selfIdx = atk_idx;

        trg_idx = FindParaById(atk.trg);
        // If either side can't be resolved to a slot (-1), the attack is posted as result type 12
        // with a 0 flag and nothing else runs, not even the final death-flag handling or setting
        // naibu_syori_end.
        if (atk_idx == -1 || trg_idx == -1) {
            SetAtkResult(atk, 12, 0);
            return;
        }
        // A target of type 0 who is riding is redirected to the slot returned by GetTankOrSelf before any
        // effect applies, as the other callers of GetTankOrSelf do. Every branch below therefore sees that
        // slot; a member on foot (his car broken) is hit himself.
        if (btl_para[trg_idx].type == 0 && btl_para[trg_idx].noriori != 0) {
            trg_idx = GetTankOrSelf(trg_idx);
            Debug.Log((object) ("対象が人間だったのでクルマに変更:%d" + trg_idx));
        }
        // data6 starts at -1 for every resolved attack. Only a few branches (buff grants and the
        // instant kill) set it to a specific value.
        atk.data6 = -1;
        kaisin_kind = 0;
        int atkNo;
        int rnd;
        int work;
        int lvVal;
        int bunkaiRate;
        int cancelRate;
        int savedTrg;
        int failed;
        int failed2;
        int barrierVal;
        int loopIdx;
        int loopIdx2;
        int done;
        byte[] carRates;
        int gexVal, lvRate, power;
        int gexVal2, lvRate2, power2;
        int defChange;
        int weaponAtk;
        int healRate;
        int deathRate;
        int weaponAtk2, rate;
        int weaponAtk3, rate2, hitParam;
        int weaponAtk4, rate4;
        int partIdx;
        int value;
        int minRate, maxRate;
        byte[] flagBits;
        byte[] messages;
        int giantVal;
        int giantVal2;
        int[] kodoIdx;
        int kodoNo;
        int tamaCount;
        int skillRate;
        int carIdx;
        int carIdx2;
        uint mode;

        atkNo = atk.atk_no;
        // The skill row supplies four shared working values: atk_kouka_type (effect type), atk_zokusei (element), atk_data1
        // (data1, unsigned) and atk_data2 (data2, signed). Many branches rescale or replace atk_data1 and atk_data2
        // in place before using them.
        atk_kouka_type = BTL_ATK_DATA[atkNo].atk_type;
        atk_zokusei = BTL_ATK_DATA[atkNo].zokusei;
        dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!atk_zokuseiセット！！！！！！！！！！！！！！！%d,%d\n", new object[] { atk_zokusei, atk_idx });
        // atk_power holds the attack power taken from the queued attack. Several branches replace it
        // with a derived power before calling AttackDamageCalc with a rate of 100.
        atk_tama_type = atk.tama_type;
        atk_power = atk.atk_data0;
        atk_kaisin = atk.kaisin;
        atk_data1 = (uint) BTL_ATK_DATA[atkNo].data1;
        atk_data2 = (int) BTL_ATK_DATA[atkNo].data2;
        switch (atk_kouka_type) {
        case 0:
            atk.zokusei = 12;
            dprintf("まったくなにもしない:%d,%d\n", new object[] { atk_idx, trg_idx });
            break;
        case 1:
        case 56:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 2:
            atk_power = (ushort) atk_data1;

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 199:
            // Power grows linearly with the attacker's level: with atk_data1 = 3, lv = 20 and atk_data2 = 10,
            // atk_power is 3*20+10 = 70. The ushort casts wrap results above 65535.
            atk_power = (ushort) ((ushort) ((ushort) (btl_para[atk_idx].lv * atk_data1) + atk_data2));

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 165:
            // This type is skipped without any damage when BattleAi.CheckChildAlive finds a match for the attacker.
            // Otherwise the unit in btl_para[atk_idx].komochi is marked dead before the hit is dealt.
            if (BattleAi.CheckChildAlive(atk_idx) != -1) {
                dprintf("kodomo skip %d\n", new object[] { atk_idx });
                break;
            }
            dprintf("ACT_KODOMO_NAGE %d %d\n", new object[] { atk_idx, btl_para[atk_idx].komochi });
            mons_sini_set(btl_para[atk_idx].komochi);
    
            AttackDamageCalc((int) atk_data1, atk_data2, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 3:

            AttackDamageCalc((int) atk_data1, atk_data2, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 179:
            // The two lvdata_set columns give the rate and second parameter for this skill at the
            // attack's level, in place of atk_data1 and atk_data2 from the skill row.
            lvVal = lvdata_set(atk.sub_act1, atk.lv_d, 0);
            work = lvdata_set(atk.sub_act1, atk.lv_d, 1);

            AttackDamageCalc(lvVal, work, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 187:
            // The skill-row rate and parameter apply only when the target carries J_KODOFUNO_FLG.
            // Otherwise the hit is a plain 100-rate attack.
            if ((btl_para[trg_idx].jyotai & J_KODOFUNO_FLG) != 0) {
                AttackDamageCalc((int) atk_data1, atk_data2, 0);
            } else {
    
                AttackDamageCalc(100, -1, 0);
            }
            HP_genzan(atk, 1, 0, 0);
            break;
        case 4:
            // With atk_data2 == 1, the rate scales with the attacker's remaining HP but never falls
            // below 50. For example, atk_data1 = 150 at 40/100 HP gives 60, and at 10/100 HP it gives
            // 15, which is raised to 50. A atk_data2 of 0 or 1 ends up as -1 before AttackDamageCalc runs.
            if (atk_data2 == 1) {
                // hp_max is the divisor here, so a unit whose hp_max is 0 would throw.
                atk_data1 = (uint) ((int) btl_para[atk_idx].hp * atk_data1 / (int) btl_para[atk_idx].hp_max);
                if (atk_data1 < 50) {
                    atk_data1 = 50;
                }
                atk_data2 = -1;
            }
            if (atk_data2 == 0) {
                atk_data2 = -1;
            }

            AttackDamageCalc((int) atk_data1, atk_data2, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 5:
        case 55:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 6:
            // Fixed damage from the atk_data1..atk_data2 range plus the attacker's teisu_dmg_hosei. The
            // (0,1,0) flags on HP_genzan select the fixed-damage path instead of the weapon-hit
            // path.
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            HP_genzan(atk, 0, 1, 0);
            break;
        case 7:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            HP_genzan(atk, 0, 1, 0);
            // After the fixed hit, the attacker becomes the target so that tamakazu_up_syori
            // refills the attacker's own ammo by 1.
            trg_idx = atk_idx;
            tamakazu_up_syori(atk, 1, 1);
            break;
        case 8:
            // The target is remapped through PC_taisyo_henkou, and atk.trg is rewritten to match,
            // so the result reflects the unit that was really hit.
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 0, 0, 0);
            break;
        case 212:
            dprintf("ＮＰＣダメージ:%d,%d\n", new object[] { trg_idx, btl_para[trg_idx].no });
            // Units whose no is below 4 take normal range damage. Any other unit takes 100–199% of
            // its own max HP, and type 2 units also get hakai_syori at 100/100.
            if (btl_para[trg_idx].no < (int) (4)) {

                FixedDamageCalc((int) atk_data1, atk_data2);
                HP_genzan(atk, 0, 0, 0);
                dprintf("ＰＣダメージ:%d,%d\n", new object[] { trg_idx, btl_para[trg_idx].no });
            } else {
                dprintf("ＮＰＣダメージ:%d,%d\n", new object[] { trg_idx, btl_para[trg_idx].no });
                rnd = (int) RANSU_SET(100);
                // RANSU_SET(100) adds 0..99 percent, so hp_max = 500 gives between 500 and 995
                // damage.
                atk_dmg = (int) btl_para[trg_idx].hp_max * (int) (100 + rnd) / (int) (100);

                HP_genzan(atk, 0, 0, 0);
                if (btl_para[trg_idx].type == (int) (2)) {
                    hakai_syori(atk, 100, 100);
                }
            }
            break;
        case 9:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            // Follow-up effects in the branches below run only when the hit landed. atk.zokusei 4
            // and atk.data2 2 are the results HP_genzan leaves when it did not, so this guard
            // recurs throughout.
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // The shock follow-up only fires when the hit did at least 5 damage.
                if (atk_dmg >= 5) {
                    syogeki_atk(atk, atk_data2);
                }
                to_R_ATK_set(atk);
            }
            break;
        case 10:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // Targets whose race has bit 2 in MON_TYPE_DATA get a different status index from
                // all other targets.
                if (((int) MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku] & (int) (2)) != 0) {
                    jyoutai_henka(atk, 24, atk_data2, 0);
                } else {
                    jyoutai_henka(atk, 19, atk_data2, 0);
                }
                to_R_ATK_set(atk);
            }
            break;
        case 11:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                if (((int) MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku] & (int) (2)) != 0) {
                    jyoutai_henka(atk, 25, atk_data2, 0);
                } else {
                    // For targets without bit 2, the element is forced to 5 before the status
                    // roll, so that roll resists as element 5, not as the skill's own element.
                    atk_zokusei = (int) (5);
                    jyoutai_henka(atk, 2, atk_data2, 0);
                }
                to_R_ATK_set(atk);
            }
            break;
        case 12:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                if (((int) MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku] & (int) (2)) != 0) {
                    jyoutai_henka(atk, 26, atk_data2, 0);
                } else {
                    atk_zokusei = (int) (5);
                    jyoutai_henka(atk, 3, atk_data2, 0);
                }
                to_R_ATK_set(atk);
            }
            break;
        case 13:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                if (((int) MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku] & (int) (2)) != 0) {
                    jyoutai_henka(atk, 27, atk_data2, 0);
                } else {
                    atk_zokusei = (int) (5);
                    jyoutai_henka(atk, 10, atk_data2, 0);
                }
                to_R_ATK_set(atk);
            }
            break;
        case 19:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 10, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 14:
            tekkou_dan(atk, (int) atk_data1, atk_data2, 0, 0);
            break;
        case 15:

            // Attacker types 3–5 attack with second parameter 37 and other types with -1. kaisin_kind then
            // decides the follow-up: if it is 0, tekkou_dan runs; otherwise damage is applied
            // normally.
            switch (btl_para[atk_idx].type) {
            case 3:
            case 4:
            case 5:
    
                AttackDamageCalc(100, 37, 0);
                break;
            default:
    
                AttackDamageCalc(100, -1, 0);
                break;
            }
            if (kaisin_kind == 0) {
                tekkou_dan(atk, (int) atk_data1, atk_data2, 0, 0);
            } else {
    
                HP_genzan(atk, 1, 0, 0);
            }
            break;
        case 16:

            switch (btl_para[atk_idx].type) {
            case 3:
            case 4:
            case 5:
    
                AttackDamageCalc(100, 62, 0);
                break;
            default:
    
                AttackDamageCalc(100, -1, 0);
                break;
            }
            if (kaisin_kind == 0) {
                tekkou_dan(atk, (int) atk_data1, atk_data2, 31, 0);
            } else {
    
                HP_genzan(atk, 1, 0, 0);
            }
            break;
        case 17:

            switch (btl_para[atk_idx].type) {
            case 3:
            case 4:
            case 5:
    
                // atk_data1 is passed as AttackDamageCalc's third argument here, not as the rate, which stays fixed at
                // 100.
                AttackDamageCalc(100, atk_data2, (int) atk_data1);
                break;
            default:
    
                AttackDamageCalc(100, -1, (int) atk_data1);
                break;
            }

            HP_genzan(atk, 1, 0, 0);
            break;
        case 18:
            // A rate of 0 in the skill data means the rate follows the attacker's current HP
            // percent: 300/400 HP gives 75.
            if (atk_data1 == 0) {
                atk_data1 = btl_para[atk_idx].hp * 100 / btl_para[atk_idx].hp_max;
            }

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 21, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 20:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 17, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 21:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 14, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 22:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 17, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 23:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 14, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 24:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 11, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 25:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 18, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 26:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 15, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 27:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 18, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 28:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 15, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 29:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 12, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 31:
            // This type first clears both sibou entries on the attacker, then behaves like type
            // 30.
            btl_para[atk_idx].sibou[0] = 0;
            btl_para[atk_idx].sibou[1] = 0;

            // Damage range runs from a third of atk_data1 up to atk_data1: atk_data1 = 90 gives 30..90. atk_data2 is used
            // only as the shock parameter.
            FixedDamageCalc((int) atk_data1 / 3, (int) atk_data1);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                denki_shock(atk, atk_data2);
                to_R_ATK_set(atk);
            }
            break;
        case 30:

            FixedDamageCalc((int) atk_data1 / 3, (int) atk_data1);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                denki_shock(atk, atk_data2);
                to_R_ATK_set(atk);
            }
            break;
        case 32:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                denki_shock(atk, 18);
                to_R_ATK_set(atk);
            }
            break;
        case 33:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // The second hit uses element 3 and the skill's own range, applied with
                // HP_genzan's third flag.
                atk_zokusei = (int) (3);
                FixedDamageCalc((int) atk_data1, atk_data2);
                HP_genzan(atk, 0, 0, 1);
            }
            break;
        case 34:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // The extra hit is atk_data1 percent of the first hit's damage: atk_dmg 200 with atk_data1 30
                // gives 60.
                atk_dmg = (int) (atk_dmg * atk_data1 / (uint) (100));
                HP_genzan(atk, 0, 0, 1);
            }
            break;
        case 35:
            dprintf(
                "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!分解アタック:%d\n",
                new object[] { atk_idx }
            );

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                bunkaiRate = (int) atk_data1;
                dprintf(
                    "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!分解アタック0:%d\n",
                    new object[] { bunkaiRate }
                );
                if (bunkaiRate == 0) {
                    // With no rate in the data, the chance is the level ratio ×10: attacker lv 50
                    // against target lv 20 gives 100*50/10/20 = 25, capped at 55. A target level
                    // of 0 would divide by zero.
                    bunkaiRate = (int) (100 * btl_para[atk_idx].lv / 10 / btl_para[trg_idx].lv);
                    dprintf(
                        "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!分解アタック1:%d\n",
                        new object[] { bunkaiRate }
                    );
                    if (bunkaiRate > 55) {
                        bunkaiRate = (int) (55);
                    }
                }
                dprintf(
                    "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!分解アタック2:%d\n",
                    new object[] { bunkaiRate }
                );
                bunkai_syori(atk, bunkaiRate, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 36:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                hakai_syori(atk, (int) atk_data1, atk_data2);
            }
            break;
        case 211:
            dprintf(
                "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!モヒカンスラッガー:%d\n",
                new object[] { trg_idx }
            );

            AttackDamageCalc((int) atk_data1, atk_data2, 0);
            HP_genzan(atk, 1, 0, 0);
            // The breaking follow-up applies only to targets of type 1 or 2.
            if (btl_para[trg_idx].type == 1 || btl_para[trg_idx].type == 2) {
                if (atk.zokusei != 4 && atk.data2 != 2) {
                    hakai_syori(atk, (int) atk_data1, atk_data2);
                }
            }
            break;
        case 37:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 4, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 38:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 2, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 39:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 10, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 40:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 3, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 41:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 32, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 42:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 20, atk_data2, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 43:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // Knockback happens with a atk_data2-percent chance, using the RANSU_SET2 stream.
                rnd = (int) RANSU_SET2(100);
                if (rnd < atk_data2) {
                    fukitobasi_syori(atk, LFLAG_09);
                }
            }
            break;
        case 71:
            nigeru_check4(atk, (ushort) atk_data1);
            break;
        case 183:
            btl_fukki_syori(atk);
            break;
        case 44:

            AttackDamageCalc(100, -1, 0);
            // RaceDamageBonus runs between the damage roll and its application.
            RaceDamageBonus();
            HP_genzan(atk, 1, 0, 0);
            break;
        case 45:

            FixedDamageCalc((int) atk_data1, atk_data2);
            RaceDamageBonus();
            HP_genzan(atk, 1, 0, 0);
            break;
        case 46:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 20, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 47:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 3, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 48:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 16, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 49:
            cancelRate = (int) atk_data1;
            if (cancelRate == 0) {
                // A rate of 0 falls back to the skill's own data value.
                cancelRate = (int) DATA.SKIL_DATA[atk.sub_act1].data;
            }

            kodo_cancel(atk, (int) cancelRate, atk_data2);
            break;
        case 51:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            HP_genzan(atk, 2, 0, 0);
            kyuketu_syori(atk);
            break;
        case 52:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            // When the target already has bit 1 set in jyotai, the drain amount is written
            // straight into data1 and HP_genzan is skipped, but kyuketu_syori still runs.
            if (((uint) btl_para[trg_idx].jyotai & 1) != 0) {
                atk.data1 = (int) atk_dmg;
                atk.data2 = (int) (0);
                atk.data3 = (int) (0);
                atk.data5 = (int) (0);
            } else {
                HP_genzan(atk, 0, 0, 0);
            }
            kyuketu_syori(atk);
            break;
        case 53:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (((int) MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku] & (int) (1)) != 0) {
                // Drain takes atk_data2 percent of the damage done, and only from targets with bit 1 in
                // their race type.
                atk_dmg = (int) atk_dmg * atk_data2 / (int) (100);
                kyuketu_syori(atk);
            }
            break;
        case 206:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 0, 0, 0);
            atk_dmg = (int) atk_dmg * atk_data2 / (int) (100);
            kyuketu_syori(atk);
            break;
        case 54:
            rnd = (int) RANSU_SET2(100);
            // Half the time the hit is a weapon attack cut to a tenth of its damage. Otherwise it
            // uses the fixed range.
            if (rnd < 50) {

                AttackDamageCalc(100, -1, 0);
                atk_dmg = (int) atk_dmg / (10);
            } else {
                FixedDamageCalc((int) atk_data1, atk_data2);
            }
            HP_genzan(atk, 1, 0, 0);
            break;
        case 57:
            taiatari_dmg(atk, atk_data1);
            break;
        case 58:
            // Power comes from the attacker's defence: syubi 200 with atk_data1 50 and atk_data2 10 gives 110.
            atk_power = (ushort) (((uint) (btl_para[atk_idx].syubi * atk_data1 / 100)
            + atk_data2));

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 59:
            // The target slot is swapped to the attacker only for the self-buff. It is restored so
            // that the attack that follows hits the real target, with the attacker's buffed stat 3
            // as its power.
            savedTrg = (int) trg_idx;
            trg_idx = (int) atk_idx;
            status_up_syori(atk, 3, atk_data2, 0);
            atk_power = (ushort) CalcUpParam(atk_idx, 3);
            trg_idx = (int) savedTrg;

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 60:
            speed_chg_syori(atk, atk_data2, trg_idx, 1);
            break;
        case 189:
            btl_para[trg_idx].flg1 |= (ushort) atk_data1;
            SetAtkResult(atk, 12, 1);
            break;
        case 190:
            // Clears the atk_data1 bits in flg1. The byte cast drops any bits above 8.
            btl_para[trg_idx].flg1 = (byte) (btl_para[trg_idx].flg1 & ~atk_data1);
            SetAtkResult(atk, 12, 1);
            break;
        case 188:
            btl_para[trg_idx].flg1 = (byte) (btl_para[trg_idx].flg1 & ~atk_data1);
            // After clearing the flags, this type runs the same attack-change logic as type 61.
            goto case 61;

        case 61:
            failed = (int) (0);
            // Type 1 targets are first routed through fdq. Type 2 targets always fail, with
            // message 122.
            switch (btl_para[trg_idx].type) {
            case 1:
                RedirectToRider(atk);
                break;
            case 2:
                failed = (int) (1);
                break;
            }
            if (failed == 0) {
                kougeki_chg_syori(atk, atk_data2, trg_idx);
            } else {
                ShowBattleMessage(trg_idx, 1, 122);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 62:
            failed2 = (int) (0);
            switch (btl_para[trg_idx].type) {
            case 1:
                RedirectToRider(atk);
                break;
            case 2:
                failed2 = (int) (1);
                break;
            }

            if (failed2 == 0) {
                switch (atk_data1) {
                case 4:
                    status_up_syori_all(atk, atk_data2);
                    break;
                case 5:
                    // Subtypes 5–7 restrict the all-stats buff: 5 excludes units that pass
                    // man_check, 6 needs gex < 0 and 7 needs gex > 0.
                    if (!_CHARACTER_T.man_check(btl_para[trg_idx].job)) {
                        status_up_syori_all(atk, atk_data2);
                    } else {
                        ShowBattleMessage(trg_idx, 1, 122);
                        SetAtkResult(atk, 12, 0);
                    }
                    break;
                case 6:
                    if (new valnetor.GDChara(btl_para[trg_idx].no).Manliness < 0) {
                        status_up_syori_all(atk, atk_data2);
                    } else {
                        ShowBattleMessage(trg_idx, 1, 122);
                        SetAtkResult(atk, 12, 0);
                    }
                    break;
                case 7:
                    if (new valnetor.GDChara(btl_para[trg_idx].no).Manliness > 0) {
                        status_up_syori_all(atk, atk_data2);
                    } else {
                        ShowBattleMessage(trg_idx, 1, 122);
                        SetAtkResult(atk, 12, 0);
                    }
                    break;
                default:
    
                    status_up_syori(atk, (int) atk_data1, atk_data2, 1);
                    break;
                }
            } else {
                ShowBattleMessage(trg_idx, 1, 122);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 156:
            zokusei_chg_syori(atk, (int) atk_data1, atk_data2);
            break;
        case 157:
            zokusei_chg_syoriB(atk, (int) atk_data1, atk_data2);
            break;
        case 63:
            meicyu_henka(atk, atk_data2);
            break;
        case 185:
            meicyu_henka(atk, atk_data2);

            // Damage range is atk_data1 to atk_data1×1.2: atk_data1 = 50 gives 50..60.
            FixedDamageCalc((int) atk_data1, (int) (atk_data1 * 120 / 100));
            HP_genzan(atk, 1, 0, 0);
            break;
        case 64:
            kaihi_henka(atk, atk_data2);
            break;
        case 65:
            jyoutai_henka(atk, (int) atk_data1, atk_data2, 1);
            break;
        case 66:
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;
            jyoutai_henka(atk, (int) atk_data1, atk_data2, 1);
            break;
        case 67:
            jyoutai_henka(atk, 22, 100, 1);
            // Unit no 10551 always receives a miss rate of 100, whatever the skill data says.
            if (btl_para[trg_idx].no == 10551) {
                atk_data1 = (uint) (100);
            }
            btl_para[trg_idx].miss_ritu = (byte) atk_data1;
            break;
        case 68:
            nigeru_check1(atk);
            break;
        case 69:
            nigeru_check2(atk, (int) atk_data1, atk_data2);
            break;
        case 70:
            nigeru_check3(atk);
            break;
        case 72:
            // fax is bumped before the forced escape check at rate 200.
            fax++;
            nigeru_check2(atk, 200, 1);
            break;
        case 73:

            AttackDamageCalc((int) atk_data1, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            // After the hit, the attacker becomes the escaping unit.
            trg_idx = atk_idx;
            nigeru_check2(atk, 200, atk_data2);
            break;
        case 74:

            AttackDamageCalc(100, (int) atk_data1, 0);
            HP_genzan(atk, 1, 0, 0);
            jibaku_syori(atk, atk_data2);
            break;
        case 75:
            tamakazu_up_syori(atk, (int) atk_data1, atk_data2);
            break;
        case 172:
            tamakazu_up_syori(atk, (int) atk_data1, atk_data2);
            jibaku_syori(atk, 2);
            break;
        case 76:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2);
            // Repair runs only for a positive amount. A fixed roll of 0 or less does nothing.
            if (atk_dmg > 0) {
                syuuri_syori(atk, (int) atk_dmg, 0);
            }
            break;
        case 168:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2);
            if (atk_dmg > 0) {
                syuuri_syori(atk, (int) atk_dmg, 1);
            }
            break;
        case 77:
            jyotai_cler(atk, (int) atk_data1, atk_data2, 1);
            break;
        case 78:
            dprintf(
                "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!再生カプセル:%d[%d]\n",
                new object[] { trg_idx, atk_data2 }
            );
            jyotai_cler(atk, 0, atk_data2, 1);
            // Healing follows only if jyotai_cler reported success in data1. atk_data1 == 1 restores
            // exactly 1 HP; any other value restores atk_data1 percent of max HP, scaled by
            // kaifuku_baika_syori.
            if (atk.data1 == 1) {
                dprintf(
                    "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!再生カプセル成功！！:%d[%d]\n",
                    new object[] { trg_idx, atk_data2 }
                );
                if (atk_data1 != 1) {
                    atk_dmg = (int) (btl_para[trg_idx].hp_max * atk_data1 / (uint) (100));
                    kaifuku_baika_syori();
                } else {
                    atk_dmg = (int) (1);
                }
                HP_kaifuku(atk, (int) atk_dmg, 1, 2);
                SetAtkResult(atk, 12, 1);
            }
            break;
        case 79:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;

            kaifuku_baika_syori();
            HP_kaifuku(atk, (int) atk_dmg, 1, 1);
            break;
        case 80:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            kaifuku_baika_syori();
            HP_kaifuku(atk, (int) atk_dmg, 1, 1);
            jyotai_cler(atk, 29, 100, 0);
            break;
        case 81:
            RedirectToRider(atk);
            RedirectToTankIfFull(atk);
            atk_dmg = (int) btl_para[trg_idx].hp_max;
            HP_kaifuku(atk, (int) atk_dmg, 1, 1);
            break;
        case 82:
            RedirectToTank(atk);
            atk_dmg = (int) btl_para[trg_idx].hp_max;
            HP_kaifuku(atk, (int) atk_dmg, 2, 1);
            break;
        case 83:
            RedirectToRider(atk);
            RedirectToTankIfFull(atk);
            atk_dmg = (int) btl_para[trg_idx].hp_max;

            HP_kaifuku(atk, (int) atk_dmg, 1, 1);
            jyoutai_henka(atk, 2, 100, 1);
            break;
        case 84:
            // The attacker gives up atk_data1 percent of its current HP and the target is healed by that
            // amount: 300 HP at 40 moves 120.
            atk_dmg = (int) (btl_para[atk_idx].hp * atk_data1 / 100);
            btl_para[atk_idx].hp -= (uint) atk_dmg;
            HP_kaifuku(atk, (int) atk_dmg,
                MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku], 1);
            break;
        case 85:
            // atk_data2 == 0 means a full heal to max HP.
            if (atk_data2 == 0) {
                atk_dmg = (int) btl_para[trg_idx].hp_max;
            } else {
                atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            }

            HP_kaifuku(atk, atk_dmg, MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku], 0);
            break;
        case 86:
            // Heal range is a percentage of the target's own max HP: 1000 max with 20..30 gives
            // 200..300 plus the attacker's bonus.
            atk_dmg = teisu_keisan((int) (btl_para[trg_idx].hp_max * atk_data1 /
                        100), (int) (btl_para[trg_idx].hp_max * atk_data2 / 100)) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            HP_kaifuku(atk, atk_dmg, MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku], 0);
            break;
        case 87:
            atk_dmg = teisu_keisan((int) atk_data1, atk_data2) + (int) btl_para[atk_idx].teisu_dmg_hosei;
            SP_kaifuku(atk, atk_dmg, 2);
            break;
        case 88:
            atk_dmg = (int) (btl_para[atk_idx].hp);
            // The HP passed on from the self-destructing attacker is capped at BANM_CAM_NEXT.
            if (atk_dmg > BANM_CAM_NEXT) {
                atk_dmg = (int) (BANM_CAM_NEXT);
            }

            HP_kaifuku(atk, (int) atk_dmg, MON_TYPE_DATA[(int) btl_para[trg_idx].syuzoku], 3);
            jibaku_syori(atk, 2);
            break;
        case 89:
            jyoutai_henka(atk, (int) atk_data1, atk_data2, 1);
            jibaku_syori(atk, 1);
            break;
        case 90:
            syuzoku_henka(atk, (byte) atk_data1, (byte) atk_data2);
            break;
        case 91:
            yuubaku_henka(atk_data1, (ushort) atk_data2);
            SetAtkResult(atk, 12, 1);
            break;
        case 92:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            trg_idx = atk_idx;
            yuubaku_henka(atk_data1, (ushort) atk_data2);
            break;
        case 93:
            sizen_kaifuku_henka(atk, (byte) atk_data1, (byte) atk_data2);
            kaigomori_syori();
            break;
        case 94:
            btl_para[atk_idx].flg1 = (byte) atk_data1;
            zokusei_henka(atk, 2, (short) atk_data2);
            kaigomori_syori();
            break;
        case 95:
            sizen_kaifuku_henka(atk, (byte) atk_data1, (byte) atk_data2);
            kaigomori_syori();

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 96:
            sizen_kaifuku_henka(atk, (byte) atk_data1, (byte) atk_data2);
            kaigomori_syori();
            jyoutai_henka(atk, 5, 100, 1);
            break;
        case 97:
            sizen_kaifuku_henka(atk, (byte) atk_data1, (byte) atk_data2);
            kaigomori_syori();
            taiatari_dmg(atk, (uint) (100));
            break;
        case 103:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            trg_idx = atk_idx;
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            to_R_ATK_set(atk);
            break;
        case 98:
        case 102:
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            break;
        case 99:
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            zokusei_henka2();
            break;
        case 100:
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            // After the defence change, this type falls into type 50, which sets act to -2 for the
            // attacker.
            goto case 50;

        case 50:
            btl_para[atk_idx].act = (int) (-2);
            SetAtkResult(atk, 12, 1);
            break;
        case 169:
            dprintf(
                "!!!!!!!!!!!!!!!!!!!!!!!!ゴーストドリフト:%d\n",
                new object[] { trg_idx }
            );
            trg_idx = same_grp_rnd_select(trg_idx);
            dprintf(
                "!!!!!!!!!!!!!!!!!!!!!!!!ゴーストドリフトターゲットチェンジ:%d\n",
                new object[] { trg_idx }
            );
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            break;
        case 200:
            btl_para[trg_idx].flg2 |= 16;
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            dprintf(
                "鉄壁モード発動\n",
                new object[] {}
            );
            break;
        case 170:
            btl_para[trg_idx].flg2 |= 8;
            syubi_type_chg(atk, (int) atk_data1, atk_data2);
            break;
        case 101:
            syubi_type_chg(atk, (int) atk_data1, -1);
            btl_para[trg_idx].baria += (ushort) atk_data2;
            SetAtkResult(atk, 12, 1);
            break;
        case 181:
            // The barrier value is random in atk_data1..atk_data2-1. RANSU_SET is given atk_data2 minus atk_data1, so atk_data2
            // should be greater than atk_data1.
            barrierVal = (int) (RANSU_SET((int) (atk_data2 - atk_data1)) + atk_data1);
            syubi_type_chg(atk, 17, (int) barrierVal);
            break;
        case 104:
            atk.zokusei = 12;
            atk.data1 = (int) (1);
            break;
        case 105:
            nakama_yobu(atk, 0, atk_data1, atk_data2);
            break;
        case 106:
            nakama_yobu(atk, 1, atk_data1, atk_data2);
            break;
        case 107:
            nakama_yobu(atk, 2, atk_data1, atk_data2);
            break;
        case 108:
            nakama_yobu(atk, 3, atk_data1, atk_data2);
            break;
        case 109:
            nakama_yobu(atk, 8, atk_data1, atk_data2);
            break;
        case 110:
            nakama_yobu_x(atk, atk_data1, (uint) (atk_data2));
            break;
        case 111:
            nakama_yobu(atk, 4, atk_data1, atk_data2);
            break;
        case 112:
            syubi_type_chg(atk, 20, -1);
            nakama_yobu(atk, 0, atk_data1, atk_data2);
            break;
        case 119:
            sizen_kaifuku_henka(atk, 0, (byte) atk_data2);
            kaigomori_syori();
            nakama_yobu(atk, 0, atk_data1, 1);
            break;
        case 120:
            nakama_yobu(atk, 9, atk_data1, atk_data2);
            jibaku_syori(atk, 3);
            break;
        case 115:
            hensin_syori(atk, (uint) atk_data1, (int) atk_data2);
            nakama_yobu(atk, 0, atk_data1, 1);
            break;
        case 114:
        case 116:
            hensin_syori(atk, (uint) atk_data1, (int) atk_data2);
            break;
        case 123:

            FixedDamageCalc(atk_data2, (int) (atk_data2 * 120 / 100));
            HP_genzan(atk, 1, 0, 0);
            break;
        case 118:
            jibaku_syori(atk, 1);
            // After self-destructing, the attacker slot is set to the target so that hensin_syori
            // transforms that unit.
            atk_idx = (int) trg_idx;

            hensin_syori(atk, (uint) atk_data1, (int) atk_data2);
            break;
        case 122:
            pc_hensin_syori(atk, 9);
            break;
        case 121:
            pc_hensin_syori(atk, 8);
            break;
        case 184:
            // Slots 13..22 lose all status if they hold the 8388608 bit, which is the same bit
            // type 117 sets.
            for (loopIdx = (int) (13); loopIdx < (int) (23); loopIdx++) {
                if (((uint) btl_para[loopIdx].jyotai & (8388608)) != 0) {
                    btl_para[loopIdx].jyotai = (uint) (0);
                }
            }
            jyunban_henkou(atk, (uint) atk_data1, (sbyte) atk_data2);

            break;
        case 117:
            dprintf(
                "！！！！！！！！！！！！再生待機へ！= %d\n",
                new object[] { trg_idx }
            );
            hensin_syori(atk, (uint) atk_data1, (int) atk_data2);
            // After transforming, the target's status is replaced entirely by 8388608, not
            // combined with it, and its death-action flag is cleared.
            btl_para[trg_idx].jyotai = (uint) (8388608);
            btl_para[trg_idx].act_zokusei = 0;
            btl_win_check();
            // If the win check set bit 1 of btl_flg, every slot 0..22 whose syori_no is neither 44
            // nor 37 goes through sibou_kakutei_syori.
            if ((btl_flg & 1) != 0) {
                for (loopIdx2 = (int) (0); loopIdx2 < (int) (23); loopIdx2++) {
                    if (btl_para[loopIdx2].syori_no != (int) (44)
                        && btl_para[loopIdx2].syori_no != (int) (37)) {
                        dprintf(
                            "！！！！！！！！！！！！再生待機死亡処理へ！= %d\n",
                            new object[] { trg_idx }
                        );
                        sibou_kakutei_syori(loopIdx2);
                    }
                }
            }
            break;
        case 166:
            btl_para[trg_idx].act_zokusei = 0;
            sibou_syori(atk, 0);
            SetAtkResult(atk, 12, 1);
            break;
        case 195:
            if (btl_para[atk_idx].flg3 != 0) {
                sibou_kakutei_syori(btl_para[atk_idx].flg3);
            }
            SetAtkResult(atk, 12, 1);
            break;
        case 113:
            done = (int) (0);
            // Only type 3 targets of race 0, 10 or 11 that are not wanted targets and whose
            // syori_no is not 35 or 39 are affected. The inner break leaves the switch straight
            // away, so done is only read on the failure path.
            if (btl_para[trg_idx].type == 3) {
                if (btl_para[trg_idx].syuzoku == 0 || (int) btl_para[trg_idx].syuzoku == 10
                || btl_para[trg_idx].syuzoku == 11) {
                    if (Encount.wanted_id_check(btl_para[trg_idx].no) == 0
                        && btl_para[trg_idx].syori_no != (int) (35)
                        && btl_para[trg_idx].syori_no != (int) (39)) {
                        mons_ridatu_set(trg_idx);
                        SetAtkResult(atk, 12, 1);
                        done = (int) (1);
                        break;
                    }
                }
            }
            if (done == 0) {
                ShowBattleMessage(trg_idx, 1, 100);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 124:
            copy_syori();
            SetAtkResult(atk, 9, 1);
            break;
        case 125:
            kisyu_tuika(atk, atk_data1, (byte) atk_data2);
            break;
        case 126:
            neraituke_syori(atk);
            break;
        case 127:
            jyunban_henkou(atk, (uint) atk_data1, (sbyte) atk_data2);
            break;
        case 128:
            gurd_syori(atk);
            break;
        case 129:
            car_dasi_syori(atk, (int) atk_data1, atk_data2);
            break;
        case 130:
            carRates = new byte[] {100, 100, 60, 80, 95};

            FixedDamageCalc(atk_data2 * 80 / 100, atk_data2);
            HP_genzan(atk, 1, 1, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                // atk_data1 indexes the five-entry carRates table, so it must be 0..4.
                car_dasi_syori(atk, (int) atk_data1, carRates[atk_data1]);
                to_R_ATK_set(atk);
            }
            break;
        case 131:
            break;
        case 132:
            syubi_type_chg(atk, 20, -1);
            break;
        case 153:
            SetAtkResult(atk, 12, 0);
            break;
        case 133:
            break;
        case 135:
            btl_para[trg_idx].baria += (ushort) atk_data2;
            ShowBattleMessage(trg_idx, 1, 197);
            SetAtkResult(atk, 12, 1);
            break;
        case 134:
            ShowBattleMessage(atk_idx, 0, 95);
            if (is_fieldmap()) {
                ࢼࡁ[btl_para[atk_idx].grp] |= (byte) atk_data1;
                SetAtkResult(atk, 12, 1);
            } else
            {
                ShowBattleMessage(atk_idx, 0, 17);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 136:
            gexVal = new valnetor.GDChara(btl_para[atk_idx].no).Manliness;
            lvRate = lvdata_set(atk.sub_act1, atk.lv_d, 0);
            // gex times the level rate: a positive gex scales power and a negative gex is clamped
            // to 0.
            power = gexVal * lvRate;
            if (power < 0) {
                power = 0;
            }

            atk_power = (ushort) power;

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 137:
            gexVal2 = new valnetor.GDChara(btl_para[atk_idx].no).Manliness;
            lvRate2 = lvdata_set(atk.sub_act1, atk.lv_d, 0);
            // The mirror of type 136: only a negative gex yields power, its absolute value. gex −3
            // with rate 40 gives 120.
            power2 = gexVal2 * lvRate2;
            if (power2 < 0) {
                power2 = System.Math.Abs(power2);
            } else {
                power2 = 0;
            }

            atk_power = (ushort) power2;

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 138:
            btl_para[trg_idx].next_trg = (sbyte) atk_idx;
            ShowBattleMessage(trg_idx, 1, 77);
            SetAtkResult(atk, 12, 1);
            break;
        case 140:
            if (((int) MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & 2) != (int) (0)) {
                defChange = (int) (atk_data2);
                if (defChange == (int) (0)) {
                    // With atk_data2 0, the defence is lowered by the level table value.
                    defChange = (int) (0 - lvdata_set(atk.sub_act1, atk.lv_d, 0));
                }
                syubi_chg_syori(atk, defChange, trg_idx);
            } else {
                ShowBattleMessage(trg_idx, 1, 122);
            }
            break;
        case 197:

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                syubi_chg_syori(atk, atk_data2, trg_idx);
                to_R_ATK_set(atk);
            }
            break;
        case 141:
            weaponAtk = (int) CalcUpParam(atk_idx, 1);
            atk_power = (ushort) (weaponAtk *
                    lvdata_set(atk.sub_act1, atk.lv_d, 0) / 100);

            AttackDamageCalc(100, -1, 0);
            if (((int) MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & (int) (2)) != 0) {
                atk_dmg = (int) atk_dmg * atk_data2 / 100;
            }
            HP_genzan(atk, 1, 0, 0);
            break;
        case 142:
            bunkai_syori(atk, (int) lvdata_set(atk.sub_act1, atk.lv_d, 0), 1);
            break;
        case 213:
            kino_teishi_syori(atk, (int) atk_data1);
            break;
        case 143:
            healRate = (int) DATA.SKIL_DATA[atk.sub_act1].data;
            // Heals a percentage of missing HP. The long cast keeps the product from overflowing:
            // 800 missing at 25 heals 200.
            atk_dmg = (int) ((long) (btl_para[trg_idx].hp_max -
                    btl_para[trg_idx].hp) * healRate / 100);

            HP_kaifuku(atk, (int) atk_dmg, 1, 1);
            break;
        case 144:
            dprintf(
                "！！！！！！！！！！！！禁断の注射器の処理０= %d\n",
                new object[] { atk_idx }
            );
            if (atk_data1 != 0) {
                // With atk_data1 set, damage is fixed at 1 and applied by the fixed path. Otherwise it
                // is a weapon hit.
                atk_dmg = (int) (1);
            } else {

                AttackDamageCalc(100, -1, 0);
                dprintf(
                    "！！！！！！！！！！！！禁断の注射器の処理＝武器処理１= %d\n",
                    new object[] { atk_idx }
                );
            }

            if (atk_data1 != 0) {
                HP_genzan(atk, 1, 1, 0);
            } else {
                HP_genzan(atk, 1, 0, 0);
            }

            dprintf(
                "！！！！！！！！！！！！禁断の注射器の処理＝ダメージ= %d\n",
                new object[] { atk_dmg }
            );
            if (atk.data2 != 2 && atk_dmg >= 1) {
                dprintf(
                    "！！！！！！！！！！！！禁断の注射器の処理２種族= %d\n",
                    new object[] { btl_para[trg_idx].syuzoku }
                );
                // The death roll applies only to races without any of the 32774 bits in
                // MON_TYPE_DATA and to races other than 2.
                if ((MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & 32774)
                    == (int) (0) && btl_para[trg_idx].syuzoku != (int) (2)) {
                    deathRate = (int) (0);
                    if (btl_para[atk_idx].type == (int) (3)) {
                        // Type 3 attackers use 70 minus twice the target's level above 40, with a
                        // floor of 10: a target of lv 50 gives 50, and lv 70 gives 10.
                        deathRate = (btl_para[trg_idx].lv - 40) * 2;
                        deathRate = 70 - deathRate;
                        if (deathRate < 10) {
                            deathRate = 10;
                        }
                    } else {
                        dprintf(
                            "！！！！！！！！！！！！禁断の注射器の処理３人間用= %d\n",
                            new object[] { btl_para[atk_idx].type }
                        );
                        deathRate = (int) atk_data1;
                        if (deathRate == (int) (0)) {
                            deathRate = (int) (100 * btl_para[atk_idx].lv / 10 / btl_para[trg_idx].lv);
                            if (deathRate > 55) {
                                deathRate = (int) (55);
                            }
                            dprintf(
                                "！！！！！！！！！！！！禁断の注射器の処理４武器用確率= %d\n",
                                new object[] { deathRate }
                            );
                        } else {
                            deathRate = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);
                        }
                    }
                    // The chance is scaled by the target's resistance entry 7 as a percentage: 50
                    // with resistance 60 gives 30.
                    deathRate = deathRate * btl_para[trg_idx].zokusei[7] / 100;
                    dprintf(
                        "！！！！！！！！！！！！禁断の注射器の死亡チェック処理へ！= %dx%d\n",
                        new object[] { deathRate, btl_para[trg_idx].zokusei[7] }
                    );
                    jyoutai_henka(atk, 0, deathRate, 0);
                    to_R_ATK_set(atk);
                }
            }
            break;
        case 180:
            RedirectToRider(atk);
            RedirectToTankIfFull(atk);
            ShowBattleMessage(trg_idx, 0, F_DOZO_STEAL);
            if (((int) MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & (int) (1)) != 0) {
                if (atk_data1 == 0) {
                    atk_data1 = DATA.SKIL_DATA[atk.sub_act1].data;
                }

                btl_para[trg_idx].kaifuku += (byte) atk_data1;
                // The regeneration value stops at 5. byte addition wraps above 255.
                if (btl_para[trg_idx].kaifuku >= 6) {
                    btl_para[trg_idx].kaifuku = (byte) (5);
                }
                SetAtkResult(atk, 12, 1);
            } else {
                ShowBattleMessage(trg_idx, 1, 92);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 139:
        case 202:
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;
            if (atk_data1 == 0) {
                atk_data1 = DATA.SKIL_DATA[atk.sub_act1].data;
            }

            btl_para[trg_idx].up_ritu[1] = (ushort) atk_data1;
            btl_para[trg_idx].up_turn[1] = (sbyte) atk_data2;

            ShowBattleMessage(trg_idx, 1, 125);

            SetAtkResult(atk, 12, 1);
            atk.data6 = 33;
            break;
        case 145:
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;
            btl_para[trg_idx].up_ritu[2] = (ushort) atk_data1;
            btl_para[trg_idx].up_turn[2] = (sbyte) atk_data2;
            btl_para[trg_idx].hatudo_off = (int) (100);

            ShowBattleMessage(trg_idx, 1, 125);

            SetAtkResult(atk, 12, 1);
            atk.data6 = 39;
            break;
        case 146:
            weaponAtk2 = (int) CalcUpParam(atk_idx, 1);
            rate = (int) atk_data1;
            if (rate == 0) {
                rate = (int) DATA.SKIL_DATA[atk.sub_act1].data;
            }
            atk_power = (ushort) (weaponAtk2 * rate / 100);

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.data2 != 2 && (btl_para[trg_idx].jyotai & 1) == (int) (0)) {
                rate = (int) atk_data2;
                // If the first swing connected fully (kaisin_kind 0), a new weapon hit is rolled at atk_data2
                // percent. Otherwise the existing damage is scaled by atk_data2 percent.
                if (kaisin_kind == (int) (0)) {
                    atk_power = (ushort) (weaponAtk2 * rate / 100);

                    AttackDamageCalc(100, 0, 0);
                } else {
                    atk_dmg = (int) atk_dmg * rate / 100;
                }
                HP_genzan(atk, 0, 0, 1);
            }
            break;
        case 147:
            weaponAtk3 = (int) CalcUpParam(atk_idx, 1);
            rate2 = (int) atk_data1;
            hitParam = (int) atk_data2;
            if (rate2 == (int) (0)) {
                rate2 = lvdata_set(atk.sub_act1, atk.lv_d, 0);
            }
            if (hitParam == (int) (0)) {
                hitParam = lvdata_set(atk.sub_act1, atk.lv_d, 1);
            }

            atk_power = (ushort) (weaponAtk3 * rate2 / 100);

            AttackDamageCalc(100, hitParam, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 203:
            dprintf(
            "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!破甲脚[%d]\n",
            new object[] { atk_idx });
            weaponAtk4 = (int) CalcUpParam(atk_idx, 1);
            rate4 = (int) atk_data1;

            atk_power = (ushort) (weaponAtk4 * rate4 / 100);

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            if (atk.data2 != 2) {
                bunkai_syori(atk, atk_data2, 0);
                // Part breaking is tried only when bunkai_syori left data1 at 0, against monster
                // types 3–5 with race bit 2, and only with the level-table chance.
                if (atk.data1 == 0) {
                    if (btl_para[trg_idx].type == 3 || btl_para[trg_idx].type
                        == 4 || btl_para[trg_idx].type == 5) {
                        if (((int) MON_TYPE_DATA[btl_para[trg_idx]
                                        .syuzoku] & 2) != 0) {
                            rnd = (int) RANSU_SET2(100);
                            rate4 = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);
                            dprintf(
                                "破甲脚＝パーツ破壊チェック[%d<%d]\n",
                                new object[] { rnd, rate4 }
                            );
                            if (rnd < rate4) {
                                partIdx = (int) hidan_kayso_check(0);
                                dprintf(
                                    "破甲脚＝パーツ破壊チェック[%d]\n",
                                    new object[] { partIdx }
                                );
                                if (partIdx != -1) {
                                    part_hakai_syori(atk, partIdx, 80);
                                }
                            }
                        }
                    }
                }

                to_R_ATK_set(atk);
            }
            break;
        case 148:
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;
            btl_para[trg_idx].up_ritu[0] = (ushort) atk_data1;
            btl_para[trg_idx].up_turn[0] = (sbyte) atk_data2;
            btl_para[trg_idx].hatudo_off = (int) (100);

            ShowBattleMessage(trg_idx, 1, 125);
            ShowBattleMessage(trg_idx, 1, LFLAG_12);
            ShowBattleMessage(trg_idx, 1, LFLAG_13);

            SetAtkResult(atk, 12, 1);
            atk.data6 = 39;
            break;
        case 149:
            // The marker bit is set on both linked units: type 0 on its GetTankOrSelf partner and types 1–2 on
            // their FindRider partner.
            switch (btl_para[trg_idx].type) {
            case 0:
                btl_para[trg_idx].jyotai |= (uint) (4194304);
                trg_idx = GetTankOrSelf(trg_idx);
                btl_para[trg_idx].jyotai |= (uint) (4194304);
                SetAtkResult(atk, 12, 1);
                break;
            case 1:
            case 2:
                btl_para[trg_idx].jyotai |= (uint) (4194304);
                trg_idx = FindRider(trg_idx);
                btl_para[trg_idx].jyotai |= (uint) (4194304);
                SetAtkResult(atk, 12, 1);
                break;
            default:
    
                btl_para[trg_idx].jyotai |= (uint) (4194304);
                SetAtkResult(atk, 12, 1);
                break;
            }
            break;
        case 150:
            if (atk_data2 != 0) {
                FixedDamageCalc((int) atk_data1, atk_data2);
            } else {
                // With atk_data2 0, damage is the attacker's current HP times dmg_ritu.
                atk_dmg = (int) btl_para[atk_idx].hp * btl_para[atk_idx].dmg_ritu;
            }

            HP_genzan(atk, 1, 0, 0);
            jibaku_syori(atk, 0);
            break;
        case 151:
            jibaku_syori(atk, atk_data2);
            break;
        case 154:
            dprintf(
                "！！！！！！！！！！！！！！！！！！！！！LV定数ダメージ処理開始:%d\n",
                new object[] { atk_idx }
            );
            // Damage scales with level: lv 40 with atk_data1 150 and atk_data2 200 gives 60..80.
            FixedDamageCalc((int) (btl_para[atk_idx].lv * atk_data1 / 100),
                btl_para[atk_idx].lv * (int) (atk_data2) / (int) (100)
            );

            dprintf(
                "！！！！！！！！！！！！！！！！！！！！！LV定数ダメージ:%d\n",
                new object[] { atk_dmg }
            );
            HP_genzan(atk, 1, 0, 0);
            break;
        case 230:
            value = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);
            // ±5% band: a value of 200 gives 190..210 percent of the attacker's level.
            minRate = value * 95 / 100;

            maxRate = value * 105 / 100;

            FixedDamageCalc((int) (btl_para[atk_idx].lv * minRate /
                    (int) (100)), (int) (btl_para[atk_idx].lv * maxRate / (int) (100))
            );

            HP_genzan(atk, 1, 0, 0);
            break;
        case 152:
            if (((int) MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & (int) (1)) != 0
            && btl_para[trg_idx].type == (int) (3)
            && (MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & (int) (NAKIGOTO_FLG))
                == (int) (0) && btl_para[trg_idx].syuzoku != (int) (10)) {
                if (btl_para[trg_idx].syubi != (int) (7)
                    && btl_para[trg_idx].ido != (int) (100)) {
                    value = (int) DATA.SKIL_DATA[atk.sub_act1].data;

                    nigeru_check2(atk, (int) value, (int) (5));
                }
                if (atk.data1 != (int) (1)) {
                    // If the escape did not happen (data1 not 1), an action cancel is tried with
                    // lv ratio ×100 / atk_data1. A atk_data1 or target level of 0 would divide by zero.
                    value = (int) (btl_para[atk_idx].lv * 100 / (long) ((ulong) atk_data1) / btl_para[trg_idx].lv);
                    kodo_cancel(atk, (int) value, (int) (0));
                    SetAtkResult(atk, 12, 0);
                }
            } else {
                ShowBattleMessage(trg_idx, 1, 100);
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 155:
            nugu_syori(atk, (int) atk_data1, atk_data2);
            SetAtkResult(atk, 12, 1);
            break;
        case 158:
            if (atk_data1 == 0) {
                yuubaku_grp_rate = (ushort) atk_data2;

                ShowBattleMessage(atk_idx, 1, 22);
            } else {
                yuubaku_rate = (ushort) atk_data2;

                ShowBattleMessage(atk_idx, 1, 23);
            }
            SetAtkResult(atk, 12, 1);
            break;
        case 164:
            ShowBattleMessage(trg_idx, 1, (int) atk_data1);

            SetAtkResult(atk, 12, 1);
            break;
        case 160:
            SetAtkResult(atk, 12, 1);
            switch (atk_data1) {
            case 0:
                btl_flg |= 1;
                break;
            case 1:
                if (btl_para[atk_idx].no != (int) (10652)) {
                    hensin_syori(atk, (uint) (10652), 0);

                    ShowBattleMessage(atk_idx, 0, 195);
                }
                btl_flg |= 1;
                break;
            }
            break;
        case 161:
            atk_dmg = (int) (btl_para[trg_idx].hp_max * atk_data1 / (uint) (100));
            atk_dmg = (int) teisu_keisan((int) atk_dmg, (int) (atk_dmg * 110 / (int) (100))
                );
            // A full-HP-percent skill that comes out at 200 or less is replaced with 1000..1009
            // damage.
            if (atk_data1 == (uint) (100) && atk_dmg <= (int) (200)) {
                atk_dmg = (int) (1000 + RANSU_SET((int) (10)));
            }

            HP_genzan(atk, 0, 0, 0);
            if (atk_data2 == 1) {
                jyoutai_henka(atk, (int) (14), (int) (100), 0);
                to_R_ATK_set(atk);
            }
            break;
        case 162:
            mode = atk_data1;
            if (mode != 1) {
            } else {
                btl_para[trg_idx].hp = (uint) (0);
                pc_sini_set(trg_idx);
                atk.data6 = (int) (0);
                atk.data3 = (int) (1);
                SetAtkResult(atk, 12, 1);
            }

            break;
        case 163:

            FixedDamageCalc((int) atk_data1, atk_data2);
            HP_genzan(atk, 1, 0, 0);
            if (atk.data2 != 2) {
                jyoutai_henka(atk, 14, 50, 0);
                jyoutai_henka(atk, 15, 100, 0);
                denki_shock(atk, 18);
                to_R_ATK_set(atk);
            }
            break;
        case 167:
            ShowBattleMessage(trg_idx, 1, LFLAG_25);
            fas = (int) (1);
            SetAtkResult(atk, 12, 1);
            break;
        case 171:
            mons_sini_set(trg_idx);
            trg_idx = atk_idx;
            nigeru_check2(atk, (int) atk_data1, atk_data2);
            break;
        case 176:
            if (btl_para[trg_idx].syubi_type == (int) (12)) {
                atk_power = (ushort) ((uint) (atk_power) * atk_data1 / (uint) (100)
                );
            }

            AttackDamageCalc(100, atk_data2, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 194:
            if (btl_para[trg_idx].syuzoku == (int) (11)) {
                atk_power = (ushort) ((uint) (atk_power) * atk_data1 / (uint) (100)
                );
            }

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 177:
            flagBits = (byte[]) new byte[] {8, 16, 32};
            messages = (byte[]) new byte[] {F_DOZO_DENSETU, F_DOZO_DENSETU_SIZE,
                            F_DOZO_DENSETU_STAY};

            // atk_data1 indexes both three-entry tables, so it must be 0..2.
            btl_para[trg_idx].flg1 |= flagBits[atk_data1];
            ShowBattleMessage(trg_idx, 0, messages[atk_data1]);
            SetAtkResult(atk, 12, 1);
            break;
        case 209:
            dprintf("巨大化処理=%d\n", new object[] { trg_idx });
            switch (btl_para[trg_idx].type) {
            case 0:
                giantVal = (int) KyodaikaVal(trg_idx);
                // Only a KyodaikaVal of 100 allows enlargement. Type 0 gets attack and defence at
                // 200; type 3 must also be race 0, 10 or 11.
                if (giantVal == (int) (100)) {
                    ShowBattleMessage(trg_idx, 1, F_TOWN_GUARD);

                    kougeki_chg_syori(atk, 200, trg_idx);
                    syubi_chg_syori(atk, 200, trg_idx);

                    atk.data2 = (int) (200);

                    SetAtkResult(atk, 13, 1);
                    dprintf("巨大化！\n", new object[] { trg_idx });
                } else {
                    ShowBattleMessage(trg_idx, 1, 100);
                    SetAtkResult(atk, 13, 0);
                }
                break;
            case 3:
                giantVal2 = (int) KyodaikaVal(trg_idx);
                if (giantVal2 == (int) (100)) {
                    if (btl_para[trg_idx].syuzoku == (int) (0)
                        || (int) btl_para[trg_idx].syuzoku == 10
                        || btl_para[trg_idx].syuzoku == 11) {
                        ShowBattleMessage(trg_idx, 1, F_TOWN_GUARD);
                        mons_kira_syori(atk);

                        atk.data2 = (int) (200);
                        SetAtkResult(atk, 13, 1);
                        dprintf("巨大化！\n", new object[] { trg_idx });
                        break;
                    }
                }
                ShowBattleMessage(trg_idx, 1, 100);
                SetAtkResult(atk, 13, 0);
                break;
            default:
    
                ShowBattleMessage(trg_idx, 1, 100);
                SetAtkResult(atk, 13, 0);
                break;
            }
            break;
        case 178:
            mons_kira_syori(atk);

            ShowBattleMessage(trg_idx, 0, 158);
            SetAtkResult(atk, 12, 1);
            break;
        case 173:
            btl_para[trg_idx].kabau_i = (sbyte) atk_idx;
            SetAtkResult(atk, 12, 1);
            break;
        case 174:
            kodoIdx = new int[] {0, 1};
            // atk_data2 indexes a two-entry table, so it must be 0 or 1.
            kodoNo = (int) kodoIdx[atk_data2];

            // Damage grows with the chosen action's ammo count plus one: 4 rounds at atk_data1 30 gives
            // 150..180.
            tamaCount = (int) (btl_para[atk_idx].kodo[kodoNo].tamakazu + 1);
            value = (int) ((uint) tamaCount * atk_data1);

            FixedDamageCalc(value, value * 120 / (int) (100));
            HP_genzan(atk, 1, 0, 0);
            if (atk_data2 == 1 && atk.zokusei != 4 && atk.data2 != 2) {
                denki_shock(atk, 18);
                to_R_ATK_set(atk);
            }
            break;
        case 201:
            rnd = (int) RANSU_SET((int) (100));
            if (rnd < atk_data1) {

                AttackDamageCalc(DATA.SKIL_DATA[atk.sub_act1].data, (int) (100), (int) (100));
                HP_genzan(atk, 0, 0, 0);
            } else {
                atk.zokusei = (int) (0);
                atk.data1 = (int) (0);
                atk.data2 = (int) (2);
                ShowBattleMessage(trg_idx, 1, F_ESCORT_TO_U_ANEMONE);
            }
            break;
        case 204:
            if (btl_para[atk_idx].type == (int) (0)) {
            }
            break;
        case 205:
            skillRate = (int) DATA.SKIL_DATA[atk.sub_act1].data;
            value = (int) (btl_para[atk_idx].lv * skillRate);
    
            FixedDamageCalc(value * 9 / 10, value * 11 / 10);
            if (((int) MON_TYPE_DATA[btl_para[trg_idx].syuzoku] & 2) != 0) {
                atk_dmg = (int) ((long) atk_dmg * atk_data1) / 100;
            }
            HP_genzan(atk, 1, 0, 0);
            break;
        case 210:
            SetAtkResult(atk, 12, 1);
            break;
        case 196:
            btl_para[trg_idx].geigeki_down = (byte) atk_data1;
            ShowBattleMessage(trg_idx, 1, 185);
            SetAtkResult(atk, 12, 1);
            break;
        case 214:
            // These bonuses apply only when the target slot is exactly 9 above the attacker slot.
            if (atk_idx == trg_idx - (int) (9)) {
                kaisin_hosei1 += GetItemKouka(atk, 0);
                // Only the part of the second value above 25 is added.
                work = GetItemKouka(atk, 1) - (int) (25);
                if (work > 0) {
                    kaisin_hosei2 += work;
                }
            }
            SetAtkResult(atk, 12, 1);
            break;
        case 215:
            if (atk_idx == trg_idx - (int) (9)) {
                kougeki_hosei += GetItemKouka(atk, 0);
            }
            SetAtkResult(atk, 12, 1);
            break;
        case 216:
            if (((int) btl_para[trg_idx].jyotai & 1) == (int) (0)
            && btl_para[trg_idx].hp != (uint) (0)) {
                atk_dmg = (int) GetItemKouka(atk, 0);
                SP_kaifuku(atk, (int) atk_dmg, 2);
            } else {
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 217:
            btl_para[trg_idx].enmaku_hosei1 += (byte) GetItemKouka(atk, 0);
            btl_para[trg_idx].enmaku_hosei2 += (byte) GetItemKouka(atk, 1);
            SetAtkResult(atk, 12, 1);
            break;
        case 218:
            if (atk_idx == trg_idx - (int) (9)) {
                skill_inv_hosei += GetItemKouka(atk, 0);
            }
            SetAtkResult(atk, 12, 1);
            break;
        case 219:
            atk_power = (ushort) GetItemKouka(atk, 0);

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 220:
            carIdx = (int) trg_idx;
            // Type 0 keeps its target and also repairs its GetTankOrSelf partner. Types 1–2 repair their FindRider
            // partner first and then the original slot.
            switch (btl_para[trg_idx].type) {
            case 0:
                carIdx = (int) GetTankOrSelf(trg_idx);
                break;
            case 1:
            case 2:
                trg_idx = (int) FindRider(trg_idx);
                break;
            }
            if (trg_idx != -1) {
                jyotai_cler(atk, 0, 100, 1);
            }

            Debug.Log(
                (object) (
                    "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!大破修理処理１！！:%d[%d]\n"
                        + trg_idx
                )
            );
            if (carIdx != -1) {
                trg_idx = (int) carIdx;
                Debug.Log(
                    (object) (
                        "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!大破修理処理２！！:%d[%d]\n"
                            + trg_idx
                    )
                );
                jyotai_cler(atk, 0, 100, 1);
                if (atk.data1 == (int) (1)) {
                    atk_dmg = (int) GetItemKouka(atk, 0);

                    Debug.Log(
                        (object) (
                            "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!大破修理成功！！:%d\n"
                                + atk_dmg
                        )
                    );
                    HP_kaifuku(atk, (int) atk_dmg, 2, 1);
                    SetAtkResult(atk, 12, 1);
                }
            }

            break;
        case 221:
            exp_get_hosei += GetItemKouka(atk, 0);
            gold_get_hosei += GetItemKouka(atk, 0);

            SetAtkResult(atk, 12, 1);
            break;
        case 222:
            if (((int) btl_para[trg_idx].jyotai & 1) == (int) (0)
            && btl_para[trg_idx].hp != (uint) (0)) {
                atk_dmg = (int) teisu_keisan(
                        (int) lvdata_set(atk.sub_act1, atk.lv_d, 0),
                        (int) lvdata_set(atk.sub_act1, atk.lv_d, 0)
                    );
                SP_kaifuku(atk, (int) atk_dmg, 2);
            } else {
                SetAtkResult(atk, 12, 0);
            }
            break;
        case 223:
            carIdx2 = (int) trg_idx;
            switch (btl_para[trg_idx].type) {
            case 0:
                carIdx2 = (int) GetTankOrSelf(trg_idx);
                break;
            case 1:
            case 2:
                trg_idx = (int) FindRider(trg_idx);
                break;
            }
            if (trg_idx != -1) {
                jyotai_cler(atk, 0, 100, 1);
            }
            Debug.Log(
                (object) (
                    "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!大破修理処理１！！:%d[%d]\n"
                        + carIdx2
                )
            );
            if (carIdx2 != -1) {
                trg_idx = (int) carIdx2;
                jyotai_cler(atk, 0, 100, 1);
                if (atk.data1 == (int) (1)) {
                    atk_dmg = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);

                    Debug.Log(
                        (object) (
                            "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!大破修理成功！！:%d\n"
                                + atk_dmg
                        )
                    );
                    HP_kaifuku(atk, (int) atk_dmg, 2, 1);
                    SetAtkResult(atk, 12, 1);
                }
            }
            break;
        case 224:

            atk_dmg = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);

            FixedDamageCalc(atk_dmg * 2 / 3, (int) (atk_dmg));
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                jyoutai_henka(atk, 14, 100, 0);
                to_R_ATK_set(atk);
            }
            break;
        case 225:
            jyoutai_henka(atk, (int) atk_data1, (int) lvdata_set(atk.sub_act1, atk.lv_d, 0),
                1);
            break;
        case 226:

            atk_dmg = (int) lvdata_set(atk.sub_act1, atk.lv_d, 0);

            FixedDamageCalc(atk_dmg / 3, (int) (atk_dmg));
            HP_genzan(atk, 1, 0, 0);
            if (atk.zokusei != 4 && atk.data2 != 2) {
                denki_shock(atk, atk_data2);
                to_R_ATK_set(atk);
            }
            break;
        case 227:
            atk_power = (ushort) ((uint) (btl_para[atk_idx].lv) * lvdata_set(atk.sub_act1, atk.lv_d, 0)
            );

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        case 228:
            trg_idx = PC_taisyo_henkou(trg_idx);
            atk.trg = btl_para[trg_idx].id;
            value = (int) ((uint) (btl_para[trg_idx].hatudo_off) + lvdata_set(atk.sub_act1, atk.lv_d,
                        0));

            // Capped at 100 before being stored as a byte.
            if (value 
                > (int) (100)) {
                value = (int) (100);
            }
            btl_para[trg_idx].hatudo_off = (byte) value;

            SetAtkResult(atk, 12, 1);

            atk.data6 = (int) (40);
            break;
        case 229:
            valnetor.GDChara chara = new valnetor.GDChara(btl_para[atk_idx].no);

            atk_power = (ushort) (chara.CalcWeaponLv() * lvdata_set(atk.sub_act1, atk.lv_d,
                        0) / 100);

            AttackDamageCalc(100, -1, 0);
            HP_genzan(atk, 1, 0, 0);
            break;
        default:

            break;
        }
        // A death-action flag on the queued attack clears the original attacker's flag and
        // rechecks both win and loss. selfIdx is used because atk_idx may have been changed.
        if (atk.act_zokusei == 8) {
            dprintf(
                "！！！！！！！！！！！！！死亡行動フラグクリア= %d\n",
                new object[] { selfIdx }
            );
            btl_para[selfIdx].act_zokusei = 0;
            btl_win_check();
            btl_lose_check();
        }
        naibu_syori_end = (int) (1);
    }

    /// <summary>
    /// Applies the damage in atk_dmg to the target trg_idx and posts it in atk: data1 the damage, data2
    /// the hit kind (kaisin_kind: 0 normal, 1 critical, 3 quadruple; 2 a miss), data3 the DMG_KEKKA,
    /// data4 left for a drain. hit 1 or 2 rolls the attacker's miss_ritu first, and hit 1 also
    /// misses a burrowed target (syubi_type 8 or 9). teisu 1 is the fixed-damage path, which
    /// reports no critical. add 1 adds this hit to the damage already posted.
    /// </summary>
    public static void HP_genzan(SB_ATK atk, int hit, int teisu, int add) {
        SB_PARA t = btl_para[trg_idx];
        if (add == 0) {
            atk.zokusei = 0;
            atk.data1 = 0;
            atk.data3 = (short) DMG_KEKKA.DMG_KEKKA_NASI;
        }
        if (hit != 0 && (RANSU_SET(100) < (int) btl_para[atk_idx].miss_ritu
            || (hit == 1 && (t.syubi_type == 8 || t.syubi_type == 9)))) {
            atk.data2 = 2;
            t.dmg_f = -1;
            t.dmg_i = (sbyte) atk_idx;
            return;
        }
        int damage = atk_dmg < 0 ? 0 : atk_dmg;
        // A wall takes the damage first, as far as it holds.
        if (teisu == 0 && t.baria != 0) {
            int wall = damage < (int) t.baria ? damage : (int) t.baria;
            t.baria = (ushort) (t.baria - wall);
            damage -= wall;
        }
        if ((uint) damage > t.hp) {
            damage = (int) t.hp;
        }
        t.hp -= (uint) damage;
        atk_dmg = damage;
        atk.data1 += damage;
        atk.data2 = (short) (teisu == 0 ? kaisin_kind : 0);
        t.dmg_f = 1;
        t.dmg_i = (sbyte) atk_idx;
        UpdateDamageFlags(trg_idx);
        if (t.hp == 0u && (t.jyotai & J_SINI_FLG) == 0u) {
            atk.data3 = (short) sibou_syori(atk, 1);
        }
    }

    /// <summary>
    /// Takes the target trg_idx down. People (type 0) fall with the death status; cars (1, 2) are
    /// destroyed and their riders get off; monsters die and their exp and gold are counted for
    /// the attacker's side. Returns the DMG_KEKKA for the result. mode 0 posts it in atk too.
    /// </summary>
    public static int sibou_syori(SB_ATK atk, int mode) {
        SB_PARA t = btl_para[trg_idx];
        int kekka;
        t.hp = 0u;
        switch (t.type) {
        case 0:
            pc_sini_set(trg_idx);
            kekka = (int) DMG_KEKKA.DMG_KEKKA_SIBOU;
            break;
        case 1:
        case 2:
            t.jyotai |= J_SINI_FLG;
            // The riders of a destroyed car are left on foot and lose this turn's action.
            for (int i = 0; i < 9; i++) {
                if (btl_para[i].tank_i == trg_idx && btl_para[i].noriori != 0) {
                    btl_para[i].noriori = 0;
                    btl_para[i].act = -2;
                }
            }
            kekka = (int) DMG_KEKKA.DMG_KEKKA_SYA_TAIHA;
            break;
        default:
            mons_sini_set(trg_idx);
            taosita_count(atk, trg_idx);
            kekka = (int) DMG_KEKKA.DMG_KEKKA_SIBOU;
            break;
        }
        if (mode == 0) {
            atk.zokusei = 3;
            atk.data3 = (short) kekka;
        }
        return kekka;
    }

    /// <summary>
    /// Counts a defeated enemy for the winners: its exp goes to btl_exp_total and its gold to btl_gold_total, the kill
    /// to the map's log and its drops are drawn.
    /// </summary>
    public static void taosita_count(SB_ATK atk, int index) {
        if (btl_para[index].grp != 0 && btl_para[index].type >= 3) {
            btl_exp_total += btl_para[index].exp;
            btl_gold_total += btl_para[index].gold;
            Map.AddEnemyDestroyLog(btl_para[index].no, btl_para[index].kira);
            drop_check(index);
        }
    }

    /// <summary>
    /// Heals the target trg_idx by amount, up to hp_max. kind gives what the heal works on
    /// (SEIBUTU_F living, KIKAI_F machines): a target of another kind is not healed. post 0
    /// leaves the result of the attack as it is; otherwise the heal is posted as a drain in data4.
    /// </summary>
    public static void HP_kaifuku(SB_ATK atk, int amount, int kind, int post) {
        SB_PARA t = btl_para[trg_idx];
        int tkind;
        switch (t.type) {
        case 0:
            tkind = SEIBUTU_F;
            break;
        case 1:
        case 2:
            tkind = KIKAI_F;
            break;
        default:
            tkind = MON_TYPE_DATA[t.syuzoku];
            break;
        }
        int healed = 0;
        if ((tkind & kind) != 0 && (t.jyotai & J_SINI_FLG) == 0u && amount > 0) {
            healed = amount;
            if ((uint) healed > t.hp_max - t.hp) {
                healed = (int) (t.hp_max - t.hp);
            }
            t.hp += (uint) healed;
            UpdateDamageFlags(trg_idx);
        }
        atk_dmg = healed;
        if (post != 0) {
            SetAtkResult(atk, 3, (short) (healed > 0 ? 1 : 0));
            atk.data4 = healed;
        }
    }

    /// <summary>
    /// Refills the target vehicle's SP (its hp): amount goes to hp, up to hp_max.
    /// </summary>
    public static void SP_kaifuku(SB_ATK atk, int amount, int post) {
        SB_PARA t = btl_para[trg_idx];
        if (amount > 0) {
            if ((uint) amount > t.hp_max - t.hp) {
                amount = (int) (t.hp_max - t.hp);
            }
            t.hp += (uint) amount;
            UpdateDamageFlags(trg_idx);
        }
        SetAtkResult(atk, 12, (short) (amount > 0 ? 1 : 0));
    }

    /// <summary>
    /// Puts status no (an fbe index) on the target trg_idx. The chance is rate percent, scaled by the
    /// target's resistance to the element atk_zokusei; self 1 always succeeds. A dead target, or one that
    /// already has the status, is not changed. data1 is 1 on success.
    /// </summary>
    public static void jyoutai_henka(SB_ATK atk, int no, int rate, int self) {
        SB_PARA t = btl_para[trg_idx];
        uint flag = fbe[no];
        int chance = rate * (int) t.zokusei[atk_zokusei] / 100;
        bool ok = (t.jyotai & J_SINI_FLG) == 0u && (t.jyotai & flag) == 0u
            && (self != 0 || RANSU_SET(100) < chance);
        if (ok) {
            t.jyotai |= flag;
            // A status that stops the unit also cancels the action it still had this turn.
            if ((flag & J_KODOFUNO_FLG) != 0u) {
                t.act = -2;
            }
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
        if (ok) {
            atk.data6 = (short) no;
        }
    }

    /// <summary>
    /// Clears a status from the target trg_idx: no 0 clears every status but death, any other no the
    /// whole family of fbf[no]. The chance is rate percent; data1 is 1 when something was cleared.
    /// self 1 also revives a fallen person (clears death) when no is 0.
    /// </summary>
    public static void jyotai_cler(SB_ATK atk, int no, int rate, int self) {
        SB_PARA t = btl_para[trg_idx];
        uint mask = no == 0 ? ~J_SINI_FLG & ~J_HINSI_FLG : fbf[no];
        if (no == 0 && self != 0 && t.type == 0) {
            mask |= J_SINI_FLG;
        }
        bool ok = (t.jyotai & mask) != 0u && RANSU_SET(100) < rate;
        if (ok) {
            t.jyotai &= ~mask;
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
    }

    /// <summary>
    /// Puts the hit back as the attack's result after a follow-up (a status roll posts result 12
    /// over it): damage kind 0 with the damage HP_genzan left in atk_dmg.
    /// </summary>
    public static void to_R_ATK_set(SB_ATK atk) {
        atk.zokusei = 0;
        atk.data1 = atk_dmg;
    }

    /// <summary>
    /// Ends the battle when one side is gone: BTL_WIN when no enemy in slots 13-22 is up (dead,
    /// feigning death or waiting to regenerate counts as down, J_SINI_FLG2), then the loss check.
    /// </summary>
    public static void btl_win_check() {
        bool enemy = false;
        for (int i = 13; i < 23; i++) {
            if (btl_para[i].seizon != 0 && (btl_para[i].jyotai & J_SINI_FLG2) == 0u && btl_para[i].grp != 0) {
                enemy = true;
            }
        }
        if (!enemy) {
            btl_flg |= BTL_WIN;
        }
        btl_lose_check();
    }

    /// <summary>
    /// BTL_LOSE when no member of the party (slots 0-8, group 0) is still up, on foot or in a car.
    /// </summary>
    public static void btl_lose_check() {
        for (int i = 0; i < 9; i++) {
            SB_PARA p = btl_para[i];
            if (p.seizon != 0 && p.grp == 0 && (p.jyotai & J_SINI_FLG2) == 0u) {
                return;
            }
        }
        btl_flg |= BTL_LOSE;
    }

    /// <summary>
    /// Brings the target trg_idx back into the fight with half its HP.
    /// </summary>
    public static void btl_fukki_syori(SB_ATK atk) {
        SB_PARA t = btl_para[trg_idx];
        bool ok = (t.jyotai & J_SINI_FLG) != 0u || t.seizon == 0;
        if (ok) {
            t.seizon = 1;
            t.jyotai &= ~J_SINI_FLG;
            t.hp = t.hp_max / 2u;
            t.act = -2;
            UpdateDamageFlags(trg_idx);
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
    }

    /// <summary>
    /// A finished escape or knock-out takes the target out of the battle (seizon 0) without
    /// killing it; the result is DMG_KAKKA_RIDATU. A party member leaving sets BTL_NIGETA when
    /// no one of the party is left.
    /// </summary>
    private static void ridatu_set(SB_ATK atk) {
        SB_PARA t = btl_para[trg_idx];
        t.seizon = 0;
        t.act = -2;
        atk.zokusei = 0;
        atk.data1 = 0;
        atk.data3 = (short) DMG_KEKKA.DMG_KAKKA_RIDATU;
        if (t.grp == 0) {
            t.flg1 |= (ushort) RIDATU_FLG;
        }
    }

    /// <summary>
    /// Escape of the whole party: succeeds at the rate from the levels of both sides (at least
    /// 20 percent, the party's average level against the enemies'), and ends the battle with
    /// BTL_NIGETA. data1 is 1 on success.
    /// </summary>
    public static void nigeru_check1(SB_ATK atk) {
        int pl = 0, pn = 0, el = 0, en = 0;
        for (int i = 0; i < 23; i++) {
            if (btl_para[i].seizon == 0) {
                continue;
            }
            if (i < 13) {
                pl += btl_para[i].lv;
                pn++;
            } else {
                el += btl_para[i].lv;
                en++;
            }
        }
        int rate = 50;
        if (pn != 0 && en != 0) {
            rate = 50 + (pl / pn - el / en) * 5;
        }
        if (rate < 20) {
            rate = 20;
        }
        bool ok = RANSU_SET(100) < rate;
        if (ok) {
            btl_flg |= BTL_NIGETA;
            bt_work.nigeru = 1;
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
    }

    /// <summary>
    /// The target trg_idx runs away at rate percent (200 always). The boss of the battle and a
    /// target that cannot move never run. data1 is 1 when it ran.
    /// </summary>
    public static void nigeru_check2(SB_ATK atk, int rate, int mode) {
        SB_PARA t = btl_para[trg_idx];
        bool ok = (t.flg1 & 1) == 0 && (t.jyotai & J_KODOFUNO_FLG) == 0u && RANSU_SET(100) < rate;
        if (ok) {
            ridatu_set(atk);
            atk.data1 = 1;
        } else {
            SetAtkResult(atk, 12, 0);
        }
    }

    /// <summary>
    /// The attacker itself runs away.
    /// </summary>
    public static void nigeru_check3(SB_ATK atk) {
        trg_idx = atk_idx;
        atk.trg = btl_para[trg_idx].id;
        nigeru_check2(atk, 200, 0);
    }

    /// <summary>
    /// Every enemy of monster number no runs away.
    /// </summary>
    public static void nigeru_check4(SB_ATK atk, ushort no) {
        int keep = trg_idx;
        int n = 0;
        for (int i = 13; i < 23; i++) {
            if (btl_para[i].seizon != 0 && btl_para[i].no == no) {
                trg_idx = i;
                ridatu_set(atk);
                n++;
            }
        }
        trg_idx = keep;
        SetAtkResult(atk, 12, (short) (n != 0 ? 1 : 0));
    }

    /// <summary>
    /// Blows the target out of the battle (DMG_KAKKA_FUKITOBASI); the game flag flag is set so
    /// the event knows it happened.
    /// </summary>
    public static void fukitobasi_syori(SB_ATK atk, int flag) {
        SB_PARA t = btl_para[trg_idx];
        t.seizon = 0;
        t.act = -2;
        atk.data3 = (short) DMG_KEKKA.DMG_KAKKA_FUKITOBASI;
        SetGameFlagForceU32(1u, flag, 0);
    }

    /// <summary>
    /// Cancels the target's action this turn at rate percent (0 takes the skill's own rate).
    /// </summary>
    public static void kodo_cancel(SB_ATK atk, int rate, int mode) {
        if (rate == 0) {
            rate = DATA.SKIL_DATA[atk.sub_act1].data;
        }
        bool ok = btl_para[trg_idx].act != -2 && RANSU_SET(100) < rate;
        if (ok) {
            btl_para[trg_idx].act = -2;
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
    }

    /// <summary>
    /// Sets the attack of target no to rate percent of its own (up_ritu[1], the attack rate that
    /// CalcUpParam applies).
    /// </summary>
    public static void kougeki_chg_syori(SB_ATK atk, int rate, int no) {
        btl_para[no].up_ritu[1] = (ushort) rate;
        SetAtkResult(atk, 12, 1);
        atk.data6 = (short) (rate >= 100 ? 33 : 34);
    }

    /// <summary>
    /// Sets the defence of target no to rate percent (up_ritu[0]).
    /// </summary>
    public static void syubi_chg_syori(SB_ATK atk, int rate, int no) {
        btl_para[no].up_ritu[0] = (ushort) rate;
        SetAtkResult(atk, 12, 1);
        atk.data6 = (short) (rate >= 100 ? 35 : 36);
    }

    /// <summary>
    /// Sets the speed of target no to rate percent (up_ritu[2]) for turns turns.
    /// </summary>
    public static void speed_chg_syori(SB_ATK atk, int rate, int no, int turns) {
        btl_para[no].up_ritu[2] = (ushort) rate;
        btl_para[no].up_turn[2] = (sbyte) turns;
        SetAtkResult(atk, 12, 1);
        atk.data6 = (short) (rate >= 100 ? 37 : 38);
    }

    /// <summary>
    /// Raises stat kind (CalcUpParam's 0 HP, 1 attack, 2 defence, 3 speed) of the target by
    /// step up_hosei steps, at most 10.
    /// </summary>
    public static void status_up_syori(SB_ATK atk, int kind, int step, int mode) {
        int v = btl_para[trg_idx].up_hosei[kind] + step;
        if (v > 10) {
            v = 10;
        }
        if (v < 0) {
            v = 0;
        }
        btl_para[trg_idx].up_hosei[kind] = (byte) v;
        SetAtkResult(atk, 12, 1);
        atk.data6 = (short) (33 + kind * 2);
    }

    /// <summary>
    /// status_up_syori for attack, defence and speed together.
    /// </summary>
    public static void status_up_syori_all(SB_ATK atk, int step) {
        for (int kind = 1; kind <= 3; kind++) {
            status_up_syori(atk, kind, step, 0);
        }
        atk.data6 = 39;
    }

    /// <summary>
    /// Accuracy of the target moves by value (meicyu, 0 to 100).
    /// </summary>
    public static void meicyu_henka(SB_ATK atk, int value) {
        int v = btl_para[trg_idx].meicyu + value;
        btl_para[trg_idx].meicyu = (ushort) (v < 0 ? 0 : v > 100 ? 100 : v);
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Evasion of the target moves by value (kaihi, 0 to 100).
    /// </summary>
    public static void kaihi_henka(SB_ATK atk, int value) {
        int v = btl_para[trg_idx].kaihi + value;
        btl_para[trg_idx].kaihi = (ushort) (v < 0 ? 0 : v > 100 ? 100 : v);
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// The target's defence type becomes type; turns -1 keeps it for the battle, otherwise
    /// syubi_turn counts it down.
    /// </summary>
    public static void syubi_type_chg(SB_ATK atk, int type, int turns) {
        btl_para[trg_idx].syubi_type = (byte) type;
        btl_para[trg_idx].syubi_turn = (byte) (turns < 0 ? 0 : turns);
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Element resistance no of the target becomes value.
    /// </summary>
    public static void zokusei_henka(SB_ATK atk, int no, short value) {
        btl_para[trg_idx].zokusei[no] = value;
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Every element resistance of the target goes back to 100.
    /// </summary>
    public static void zokusei_henka2() {
        for (int i = 0; i < btl_para[trg_idx].zokusei.Length; i++) {
            btl_para[trg_idx].zokusei[i] = 100;
        }
    }

    /// <summary>
    /// The element of the target's attack becomes no (act_zokusei stays), for turns turns.
    /// </summary>
    public static void zokusei_chg_syori(SB_ATK atk, int no, int turns) {
        btl_para[trg_idx].ent_zokusei = (byte) no;
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Resistance no of the target becomes value percent.
    /// </summary>
    public static void zokusei_chg_syoriB(SB_ATK atk, int no, int value) {
        btl_para[trg_idx].zokusei[no] = (short) value;
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// The target's race becomes race (syuzoku) and its intelligence chinou.
    /// </summary>
    public static void syuzoku_henka(SB_ATK atk, byte race, byte chinou) {
        btl_para[trg_idx].syuzoku = race;
        if (chinou != 0) {
            btl_para[trg_idx].chinou = (sbyte) chinou;
        }
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Natural regeneration of the target: kaifuku (the regeneration table index) and syuuri
    /// (the repair one).
    /// </summary>
    public static void sizen_kaifuku_henka(SB_ATK atk, byte heal, byte repair) {
        btl_para[trg_idx].kaifuku = heal;
        btl_para[trg_idx].syuuri = repair;
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Heals of this battle count double: the heal in atk_dmg is doubled for a target whose
    /// regeneration is up (kyodaika set).
    /// </summary>
    public static void kaifuku_baika_syori() {
        if (btl_para[trg_idx].kyodaika != 0) {
            atk_dmg *= 2;
        }
    }

    /// <summary>
    /// The target shuts itself in: it stops acting and guards for the turn.
    /// </summary>
    public static void kaigomori_syori() {
        btl_para[trg_idx].act = -2;
        btl_para[trg_idx].guard_time = 70;
    }

    /// <summary>
    /// The luring rates of the battle: yuubaku_grp_rate for the group's and yuubaku_rate for the single call.
    /// </summary>
    public static void yuubaku_henka(uint group, ushort rate) {
        if (group != 0u) {
            yuubaku_grp_rate = rate;
        } else {
            yuubaku_rate = rate;
        }
    }

    /// <summary>
    /// Repairs the car trg_idx by amount (HP of a type 1 or 2 unit); mode 1 also clears its damage
    /// flags and part break.
    /// </summary>
    public static void syuuri_syori(SB_ATK atk, int amount, int mode) {
        HP_kaifuku(atk, amount, KIKAI_F, 1);
        if (mode == 1) {
            btl_para[trg_idx].part_hakai = 0;
        }
    }

    /// <summary>
    /// Refills ammunition: count shots to every action of the target, or all of them when
    /// mode is 1.
    /// </summary>
    public static void tamakazu_up_syori(SB_ATK atk, int count, int mode) {
        SB_PARA t = btl_para[trg_idx];
        for (int i = 0; i < t.kodo.Length; i++) {
            if (t.kodo[i] == null) {
                continue;
            }
            int v = t.kodo[i].tamakazu + count;
            t.kodo[i].tamakazu = (byte) (v > TAMA_MUGEN_NO - 1 ? TAMA_MUGEN_NO - 1 : v);
        }
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// The attacker blows itself up: mode 0 deals its own HP times dmg_ritu percent to the
    /// target, the others only take the attacker down (2 without exp for the enemy side, 3 as
    /// a plain leave).
    /// </summary>
    public static void jibaku_syori(SB_ATK atk, int mode) {
        if (mode == 0) {
            atk_dmg = (int) (btl_para[atk_idx].hp * btl_para[atk_idx].dmg_ritu / 100u);
            HP_genzan(atk, 0, 1, 0);
        }
        int keep = trg_idx;
        trg_idx = atk_idx;
        if (mode == 3) {
            ridatu_set(atk);
        } else {
            btl_para[atk_idx].hp = 0u;
            sibou_syori(atk, 1);
        }
        trg_idx = keep;
        atk.zokusei = 14;
    }

    /// <summary>
    /// Shock of a heavy hit: the target loses its action at rate percent.
    /// </summary>
    public static void syogeki_atk(SB_ATK atk, int rate) {
        if (RANSU_SET(100) < rate) {
            btl_para[trg_idx].act = -2;
        }
    }

    /// <summary>
    /// Electric shock: a machine target (MON_TYPE_DATA bit KIKAI_F, or a car) is stunned at
    /// rate percent.
    /// </summary>
    public static void denki_shock(SB_ATK atk, int rate) {
        SB_PARA t = btl_para[trg_idx];
        bool machine = t.type == 1 || t.type == 2 || (MON_TYPE_DATA[t.syuzoku] & KIKAI_F) != 0;
        if (machine && RANSU_SET(100) < rate) {
            t.jyotai |= J_MAHI_FLG;
            t.act = -2;
        }
    }

    /// <summary>
    /// Armour-piercing shell: the damage atk_data1..atk_data2 ignores the target's wall and defence; status
    /// kind no (31 for fire) is added when given.
    /// </summary>
    public static void tekkou_dan(SB_ATK atk, int min, int max, int no, int mode) {
        atk_dmg = teisu_keisan(min, max) + btl_para[atk_idx].teisu_dmg_hosei;
        HP_genzan(atk, 1, 1, 0);
        if (no != 0 && atk.data2 != 2 && no < fbe.Length) {
            jyoutai_henka(atk, no, 100, 0);
            to_R_ATK_set(atk);
        }
    }

    /// <summary>
    /// Breaks the target car: at rate percent its defence falls to value percent and it takes
    /// the DMG_KEKKA_SYA_HASON result.
    /// </summary>
    public static void hakai_syori(SB_ATK atk, int rate, int value) {
        if (RANSU_SET(100) < rate) {
            btl_para[trg_idx].up_ritu[0] = (ushort) value;
            if (atk.data3 == (short) DMG_KEKKA.DMG_KEKKA_NASI) {
                atk.data3 = (short) DMG_KEKKA.DMG_KEKKA_SYA_HASON;
            }
        }
    }

    /// <summary>
    /// Breaks part part of the target at rate percent (part_hakai), DMG_KEKKA_PTS_HASON.
    /// </summary>
    public static void part_hakai_syori(SB_ATK atk, int part, int rate) {
        if (RANSU_SET(100) < rate) {
            btl_para[trg_idx].part_hakai = (sbyte) (part + 1);
            if (atk.data3 == (short) DMG_KEKKA.DMG_KEKKA_NASI) {
                atk.data3 = (short) DMG_KEKKA.DMG_KEKKA_PTS_HASON;
            }
        }
    }

    /// <summary>
    /// Takes a weapon of the target apart at rate percent: the action in slot mode stops (no
    /// ammunition left).
    /// </summary>
    public static void bunkai_syori(SB_ATK atk, int rate, int mode) {
        SB_PARA t = btl_para[trg_idx];
        bool ok = RANSU_SET(100) < rate;
        if (ok) {
            for (int i = 0; i < t.kodo.Length; i++) {
                if (t.kodo[i] != null && t.kodo[i].tamakazu != 0 && t.kodo[i].tamakazu < TAMA_MUGEN_NO) {
                    t.kodo[i].tamakazu = 0;
                    break;
                }
            }
        }
        SetAtkResult(atk, 12, (short) (ok ? 1 : 0));
    }

    /// <summary>
    /// The target's machines stop for turns turns (stunned like a paralysis).
    /// </summary>
    public static void kino_teishi_syori(SB_ATK atk, int turns) {
        btl_para[trg_idx].jyotai |= J_MAHI_FLG;
        btl_para[trg_idx].up_turn[0] = (sbyte) turns;
        btl_para[trg_idx].act = -2;
        SetAtkResult(atk, 12, 1);
    }

    /// <summary>
    /// Body blow: damage from the attacker's defence and speed at rate percent (taitari_dmg_keisan),
    /// then applied as a weapon hit.
    /// </summary>
    public static void taiatari_dmg(SB_ATK atk, uint rate) {
        taitari_dmg_keisan(rate);
        HP_genzan(atk, 1, 0, 0);
    }

    /// <summary>
    /// Body blow damage of atk_idx against trg_idx into atk_dmg: rate percent of the attacker's defence plus
    /// its speed, less half the target's defence; 0 or less is no damage.
    /// </summary>
    public static void taitari_dmg_keisan(uint rate) {
        int power = (int) ((CalcUpParam(atk_idx, 2) + CalcUpParam(atk_idx, 3)) * rate / 100u);
        int damage = power - (int) (CalcUpParam(trg_idx, 2) / 2u);
        atk_dmg = damage > 0 ? damage : 0;
        kaisin_kind = 0;
    }

    /// <summary>
    /// Another living unit of the same side as index, picked at random; index itself when it is
    /// alone.
    /// </summary>
    public static int same_grp_rnd_select(int index) {
        int n = 0;
        for (int i = 0; i < 23; i++) {
            if (i != index && btl_para[i].seizon != 0 && btl_para[i].grp == btl_para[index].grp
                && (btl_para[i].jyotai & J_SINI_FLG) == 0u) {
                trg_list[n++] = i;
            }
        }
        return n == 0 ? index : trg_list[RANSU_SET2(n)];
    }

    /// <summary>
    /// The monster index is driven off: it leaves the battle without being defeated.
    /// </summary>
    public static void mons_ridatu_set(int index) {
        btl_para[index].seizon = 0;
        btl_para[index].act = -2;
        btl_para[index].flg1 |= (ushort) RIDATU_FLG;
    }

    /// <summary>
    /// Ends a unit for good, for one waiting to come back when the battle is won or one bound to
    /// a unit that fell.
    /// </summary>
    public static void sibou_kakutei_syori(int index) {
        SB_PARA t = btl_para[index];
        if (t.seizon == 0) {
            return;
        }
        t.hp = 0u;
        t.jyotai &= ~J_SAISEI_FLG;
        if (t.type >= 3) {
            mons_sini_set(index);
        } else {
            pc_sini_set(index);
        }
    }

    /// <summary>
    /// Death effect kind of unit index (sibou[0]); 18 is the silent death of a child that goes
    /// with its parent. param is the effect's own value (sibou[2]).
    /// </summary>
    public static void sibou_kouka_syori(int index, int kind, int param) {
        SB_PARA t = btl_para[index];
        t.hp = 0u;
        t.seizon = 0;
        t.jyotai |= J_SINI_FLG;
        t.act = -2;
        if (kind != 18) {
            trg_idx = index;
            taosita_count(new SB_ATK(), index);
        }
    }
}
