/*
 * Builds and runs battle actions for the combatants held in btl_para, and steps through the turn
 * phases that queue them. command_set stores a chosen command on entry cur_pno; Btl_Act_Set later
 * turns its act, sub_act and lv_d fields into atk_no, atk_hani, atk_data0, act_zokusei and an
 * animation, moving a rider's tank attack onto the GetTankOrSelf entry. phase_init fills
 * turn_order and turn_order_time for the current turn_phase and resets turn_order_idx, phase_step
 * and cur_btcnt. jyotai_damage_set and turn_end_proc then handle one step per call, using
 * phase_step as their step counter and moving turn_order_idx on when done, with jyotai_act_set
 * playing each status act. The helpers compute percent bonuses from skill slots, roll random
 * weapon traits and call monster reinforcements driven by nakama_kisu_count.
 */
using valnetor;
using UnityEngine;

public partial class mm4
{
    /// <summary>
    /// Returns a percent bonus for tank weapons: tank_hosei plus the column-0 level value of every
    /// skill slot whose id is 55 to 58. Btl_Act_Set adds it to 100 for tank shots that are not type
    /// 5. For example, tank_hosei 10 and one skill 56 worth 15 give 25, so a weapon attack of 80
    /// becomes (100 + 25) * 80 / 100 = 100.
    /// </summary>
    private static int gokui_hosei_get(int idx)
    {
        int num = mm4.tank_hosei;
        for (int i = 0; i < 3; i++)
        {
            // The range is inclusive and each of the three slots is checked on its own, so two
            // matching slots both add; an id outside 55-58 adds nothing.
            if (mm4.btl_para[idx].skill_id[i] >= 55 && mm4.btl_para[idx].skill_id[i] <= 58)
            {
                num += mm4.lvdata_set(mm4.btl_para[idx].skill_id[i], (int)mm4.btl_para[idx].skill_lv[i], 0);
            }
        }
        // The total is only logged here; nothing in btl_para changes.
        mm4.dprintf("極意系の補正値=%d\n", new object[]
        {
            num
        });
        return num;
    }

    /// <summary>
    /// Returns a weapon-knowledge rate in percent, based at 100. Skill 51 always adds its level
    /// value. Skill 54 adds only when CheckWeaponIcon(b) is not -1 for weapon b. For example, one skill 51 worth
    /// 20 gives 120.
    /// </summary>
    private static int buki_chishiki_hosei_get(int a, int b)
    {
        // The base of 100 keeps the rate neutral when no skill matches, because Btl_Act_Set
        // multiplies by it and then divides by 100.
        int num = 100;
        for (int i = 0; i < 3; i++)
        {
            if (mm4.btl_para[a].skill_id[i] == 51)
            {
                num += mm4.lvdata_set(mm4.btl_para[a].skill_id[i], (int)mm4.btl_para[a].skill_lv[i], 0);
            }
            else if (mm4.btl_para[a].skill_id[i] == 54)
            {
                // b is the item id returned by buki_check, not the slot number, so this test
                // follows the weapon actually used, including item 74 for slot -1.
                if (mm4.CheckWeaponIcon(b) != -1)
                {
                    num += mm4.lvdata_set(mm4.btl_para[a].skill_id[i], (int)mm4.btl_para[a].skill_lv[i], 0);
                }
            }
        }
        mm4.dprintf("武器の知識の補正値=%d\n", new object[]
        {
            num
        });
        return num;
    }

    /// <summary>
    /// Only trait 58 is randomised. When num is below 25 out of RANSU_SET(100), the attack is
    /// replaced by a random BTL_ACT_DATA entry taken from the first 14 indices. The method returns 1 so the
    /// caller keeps these values and skips its own weapon setup. Any other trait, or a failed roll,
    /// returns 0 and leaves btl_para untouched.
    /// </summary>
    private static int heiki_tokusei_random_set(int tokusei, int idx)
    {
        if (tokusei == 58)
        {
            int num = mm4.RANSU_SET(100);
            if (num < 25)
            {
                int num2 = mm4.RANSU_SET(14);
                // Only atk_no, atk_hani and sub_act2 are replaced here; the caller still writes
                // atk_data0 and act_zokusei afterwards, so the damage still comes from the tank
                // weapon.
                mm4.btl_para[idx].atk_no = mm4.BTL_ACT_DATA[num2].tokusei;
                mm4.btl_para[idx].atk_hani = mm4.BTL_ACT_DATA[num2].hani;
                mm4.btl_para[idx].sub_act2 = mm4.BTL_ACT_DATA[num2].anime;
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds the action for combatant a for this turn from act and the sub_act fields. Types 0-2
    /// and 4-6 take the player, tank and skill path; type 3 takes the monster path. Setting cur_btcnt to
    /// 1 and returning early ends the action with nothing prepared. cur_btcnt 2 together with pc_rush_flg 1 marks
    /// a weapon choice that was redirected to another slot.
    /// </summary>
    private static void Btl_Act_Set(int a, int mode = 0)
    {
        // num holds the tank part's item number; it is only set and read in the tank-attack
        // branch.
        int num = 0;
        valnetor.GDChara chara = null;
        // chara is built only for indices below 8 and stays null otherwise. The weapon-slot cases
        // below read chara.Weapon.
        if (a < 8)
        {
            chara = new valnetor.GDChara(mm4.btl_para[a].no);
        }
        // pc_rush_flg and the per-turn result fields start at zero. The cases below only set them when
        // something applies.
        mm4.pc_rush_flg = 0;
        mm4.btl_para[a].flg2 = 0;
        mm4.btl_para[a].kaisin2 = 0;
        mm4.btl_para[a].meicyu2 = 0;
        mm4.btl_para[a].part_hakai = 0;
        int sub_act = (int)mm4.btl_para[a].sub_act1;
        // num2 is the level stored through command_set's c argument; the sub_act3 skills below
        // read their bonuses from lvdata_set at that level.
        int num2 = (int)mm4.btl_para[a].lv_d;
        // A riding character (type 0 with noriori set) also resets the entry returned by GetTankOrSelf(a),
        // because the tank path later writes its attack into that entry.
        if (mm4.btl_para[a].type == 0 && mm4.btl_para[a].noriori != 0)
        {
            mm4.btl_para[mm4.GetTankOrSelf(a)].flg2 = 0;
            mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin2 = 0;
            mm4.btl_para[mm4.GetTankOrSelf(a)].meicyu2 = 0;
            mm4.btl_para[mm4.GetTankOrSelf(a)].part_hakai = 0;
        }
        Debug.Log("Btl_Act_Set："+ "行動セット "+a);
        // A type outside 0-6 matches no case, so only the resets above happen and no action data
        // is written.
        switch (mm4.btl_para[a].type)
        {
            case 0:
            case 1:
            case 2:
            case 4:
            case 5:
            case 6:
                {
                    // act picks the kind of command: -2 waits, 1, 11 and 14 attack with a weapon
                    // slot, 3 and 15 use a skill, 13 is a special act, 4 does nothing, and any
                    // other value shows battle message 25.
                    int act = (int)mm4.btl_para[a].act;
                    switch (act)
                    {
                        case -2:
                            // act -2 only logs; atk_no and the other attack fields are not written
                            // and keep their previous values.
                            Debug.Log("何もしない！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！" + a);
                            break;
                        case 1:
                        case 11:
                        case 14:
                            {
                                // From here the inner switch reads sub_act3 as a modifier skill; a
                                // value with no case leaves sub_act1 as chosen and goes straight
                                // to the weapon lookup.
                                sub_act = (int)mm4.btl_para[a].sub_act3;
                                switch (sub_act)
                                {
                                    case 81:
                                        // The critical and accuracy bonuses go to the GetTankOrSelf(a) entry,
                                        // not to a, because that entry performs the tank attack.
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin2 = 80;
                                        break;
                                    case 1:
                                        // lvdata_set column 0 gives the critical bonus and column
                                        // 1 the accuracy bonus; the casts to byte and ushort wrap
                                        // anything out of range.
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin2 = (byte)mm4.lvdata_set(sub_act, num2, 0);
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].meicyu2 = (ushort)mm4.lvdata_set(sub_act, num2, 1);
                                        break;
                                    case 16:
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin2 = (byte)mm4.lvdata_set(sub_act, num2, 0);
                                        // Here column 1 goes to part_hakai instead of meicyu2,
                                        // cast to a signed byte.
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].part_hakai = (sbyte)mm4.lvdata_set(sub_act, num2, 1);
                                        break;
                                    case 6:
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin2 = (byte)mm4.lvdata_set(sub_act, num2, 0);
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].meicyu2 = (ushort)mm4.lvdata_set(sub_act, num2, 1);
                                        // Skill 6 gets both level bonuses and then runs the same
                                        // simultaneous-fire redirect as 64-76.
                                        goto case 64;
                                    case 64:
                                    case 65:
                                    case 66:
                                    case 70:
                                    case 71:
                                    case 75:
                                    case 76:
                                        {
                                            Debug.Log("同時発射チェック=" + mm4.btl_para[a].sub_act1);
                                            // If doji_hassya_check finds no other slot to fire, the action is
                                            // dropped: cur_btcnt becomes 1 and the method returns before
                                            // any attack data is written.
                                            int num3 = mm4.doji_hassya_check(mm4.btl_para[a].sub_act3, a);
                                            // A found slot replaces sub_act1, so the weapon lookup
                                            // after this switch fires that slot instead of the one
                                            // the command picked.
                                            if (num3 != -1)
                                            {
                                                Debug.Log("同時発射=" + num3);
                                                mm4.btl_para[a].sub_act1 = (short)num3;
                                                // Clearing sub_act2 matters later: the tank path
                                                // reads it as num15, so 0 means neither the doubled
                                                // damage nor act_zokusei 16 applies to a redirected
                                                // shot.
                                                mm4.btl_para[a].sub_act2 = 0;
                                                mm4.cur_btcnt = 2;
                                                mm4.pc_rush_flg = 1;
                                            }
                                            else
                                            {
                                                mm4.cur_btcnt = 1;
                                                return;
                                            }
                                            break;
                                        }
                                    case 77:
                                        {
                                            // Same redirect as 64-76, without the log lines.
                                            int num3 = mm4.doji_hassya_check(mm4.btl_para[a].sub_act3, a);
                                            if (num3 != -1)
                                            {
                                                mm4.btl_para[a].sub_act1 = (short)num3;
                                                mm4.btl_para[a].sub_act2 = 0;
                                                mm4.cur_btcnt = 2;
                                                mm4.pc_rush_flg = 1;
                                            }
                                            else
                                            {
                                                mm4.cur_btcnt = 1;
                                                return;
                                            }
                                            break;
                                        }
                                    case 69:
                                    case 5:
                                        {
                                            // Unlike 64-77, a successful redirect here leaves cur_btcnt
                                            // unchanged.
                                            int num3 = mm4.FindRandomUsableWeapon(a);
                                            // FindRandomUsableWeapon picks the slot on its own; -1
                                            // drops the action like the other redirects.
                                            if (num3 != -1)
                                            {
                                                mm4.btl_para[a].sub_act1 = (short)num3;
                                                mm4.btl_para[a].sub_act2 = 0;
                                                mm4.pc_rush_flg = 1;
                                            }
                                            else
                                            {
                                                mm4.cur_btcnt = 1;
                                                return;
                                            }
                                            break;
                                        }
                                    case 11:
                                        {
                                            // Case 11 looks only forward from the current slot and
                                            // never wraps. For example, sub_act1 0 with Weapon {5,
                                            // 0, 9} skips slot 1 and picks 2; with sub_act1 2 the
                                            // loop never runs and the action is dropped.
                                            int num3 = 0;
                                            int i;
                                            for (i = (int)(mm4.btl_para[a].sub_act1 + 1); i < 3; i++)
                                            {
                                                if (chara.Weapon[i] != 0)
                                                {
                                                    num3 = 1;
                                                    break;
                                                }
                                            }
                                            if (num3 == 1)
                                            {
                                                mm4.btl_para[a].sub_act1 = (short)i;
                                                mm4.btl_para[a].sub_act2 = 0;
                                                mm4.cur_btcnt = 2;
                                                mm4.pc_rush_flg = 1;
                                            }
                                            else
                                            {
                                                mm4.cur_btcnt = 1;
                                                return;
                                            }
                                            break;
                                        }
                                    case 46:
                                        {
                                            int num3 = 0;
                                            // Starts after the current slot and wraps to 0,
                                            // checking at most three slots. If no slot passes CheckWeaponIcon,
                                            // sub_act1 becomes -1, which 282-284 turn into item 74
                                            // instead of dropping the action.
                                            int i = (int)(mm4.btl_para[a].sub_act1 + 1);
                                            // Example: sub_act1 2 starts i at 3, which wraps to 0,
                                            // then slots 0, 1 and 2 are checked; j counts the
                                            // checks so the loop stops after three.
                                            int j = 0;
                                            while (j < 3)
                                            {
                                                if (i >= 3)
                                                {
                                                    i = 0;
                                                }
                                                if (mm4.CheckWeaponIcon(chara.Weapon[i]) != -1)
                                                {
                                                    num3 = 1;
                                                    break;
                                                }
                                                i++;
                                                j++;
                                            }
                                            if (num3 == 1)
                                            {
                                                // On success i is still the matching slot, because
                                                // the loop breaks before incrementing it.
                                                mm4.btl_para[a].sub_act1 = (short)i;
                                            }
                                            else
                                            {
                                                mm4.btl_para[a].sub_act1 = -1;
                                            }
                                            // Unlike the other redirects, this case never sets
                                            // cur_btcnt or returns, so the attack goes ahead even
                                            // when no slot matched.
                                            mm4.btl_para[a].sub_act2 = 0;
                                            mm4.pc_rush_flg = 1;
                                            break;
                                        }
                                    case 10:
                                        {
                                            int num3 = 0;
                                            // Starts at a random slot and wraps, so any non-empty
                                            // slot can be picked. After that the target is forced
                                            // through CollectTargetsFor(a, 33) and taken from trg_list[0].
                                            int i = mm4.RANSU_SET(3);
                                            // Example: RANSU_SET(3) gives 1 and Weapon is {0, 0,
                                            // 7}; slot 1 is empty, i moves to 2, and slot 2 is
                                            // used. With all three slots empty the loop ends after
                                            // three checks and the action is dropped.
                                            for (int j = 0; j < 3; j++)
                                            {
                                                if (chara.Weapon[i] != 0)
                                                {
                                                    num3 = 1;
                                                    break;
                                                }
                                                i++;
                                                if (i >= 3)
                                                {
                                                    i = 0;
                                                }
                                            }
                                            if (num3 == 1)
                                            {
                                                mm4.btl_para[a].sub_act1 = (short)i;
                                                mm4.btl_para[a].sub_act2 = 0;
                                                // The target becomes whatever CollectTargetsFor(a,
                                                // 33) leaves in trg_list[0], cast to byte, replacing
                                                // the command's own target.
                                                BattleAi.CollectTargetsFor(a, 33);
                                                mm4.btl_para[a].trg_id = (byte)mm4.trg_list[0];
                                                mm4.pc_rush_flg = 1;
                                            }
                                            else
                                            {
                                                mm4.cur_btcnt = 1;
                                                return;
                                            }
                                            break;
                                        }
                                }
                                // sub_act1 is read again because the cases above may have replaced
                                // it with a redirected slot or -1.
                                sub_act = (int)mm4.btl_para[a].sub_act1;
                                // Values 0-4 are hand-weapon slots (or -1); 5 and above index the
                                // tank's weapon list soubi_parts.
                                if (sub_act < 5)
                                {
                                    Debug.LogWarning("人間攻撃！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！:" + sub_act);
                                    int num4 = 0;
                                    if (sub_act == -1)
                                    {
                                        // Slot -1 has no weapon in chara, so item 74 is used in
                                        // its place.
                                        num4 = 74;
                                    }
                                    else
                                    {
                                        num4 = (int)chara.Weapon[sub_act];
                                    }
                                    // buki_check maps the weapon number to the item id used for
                                    // the item data, item_id and the knowledge rate.
                                    int num5 = mm4.buki_check(num4);
                                    GDCItemData itemData = new GDCItemData(num5);
                                    mm4.btl_para[a].item_id = (ushort)num5;
                                    // Attack is the base value from CalcUpParam plus weapon attack scaled by
                                    // weapon level in percent. For example, level 150 with kougeki
                                    // 40 adds 60. The ushort cast wraps any sum above 65535.
                                    int num6 = (int)mm4.CalcUpParam(a, 1);
                                    int num7 = chara.CalcWeaponLv() * (int)itemData.GetSM_BUKI().kougeki / 100;
                                    // Continuing the example, 60 at a knowledge rate of 120
                                    // becomes 72; each integer division truncates.
                                    num7 = num7 * mm4.buki_chishiki_hosei_get(a, num5) / 100;
                                    mm4.btl_para[a].atk_data0 = (ushort)(num6 + num7);
                                    // The trait, range and animation come straight from the item's
                                    // SM_BUKI data; the random trait roll only exists on the tank
                                    // path.
                                    mm4.btl_para[a].atk_no = itemData.GetSM_BUKI().tokusei;
                                    mm4.btl_para[a].atk_hani = itemData.GetSM_BUKI().hani;
                                    mm4.btl_para[a].sub_act2 = itemData.GetSM_BUKI().anime;
                                    // act_zokusei records whether the hand attack was made on foot
                                    // (0) or while riding (2).
                                    if (mm4.btl_para[a].noriori == 0)
                                    {
                                        mm4.btl_para[a].act_zokusei = 0;
                                    }
                                    else
                                    {
                                        mm4.btl_para[a].act_zokusei = 2;
                                    }
                                    mm4.ShowBattleMessage(a, 0, 1);
                                    mm4.PC_anime_set(a);
                                }
                                else
                                {
                                    Debug.LogWarning("戦車攻撃！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！:" + sub_act);
                                    int no;
                                    // Type 5 fires its own tank number. Otherwise the tank is the
                                    // one on the GetTankOrSelf(a) entry.
                                    if (mm4.btl_para[a].type == 5)
                                    {
                                        // Type 5 is its own tank, so its own atk_no is cleared and
                                        // no copying to another entry follows.
                                        no = mm4.btl_para[a].no;
                                        mm4.btl_para[a].atk_no = 0;
                                    }
                                    else
                                    {
                                        no = mm4.btl_para[mm4.GetTankOrSelf(a)].no;
                                        mm4.btl_para[mm4.GetTankOrSelf(a)].atk_no = 0;
                                    }
                                    // num9 keeps the slot index for the part data,
                                    // rensya_data_set, kaisin_data_set and the level read for the
                                    // animation.
                                    int num9 = sub_act;
                                    valnetor.GDTank tnk = new valnetor.GDTank(no);
                                    num = (int)tnk.soubi_parts[num9].no;
                                    if (num != 0)
                                    {
                                        GDCItemData heiki = new GDCItemData(num);
                                        // The weapon fires only while fzy is below 100. At 100 or
                                        // above, ShowBattleMessage(a, 1, 4) runs instead. An empty slot (no 0)
                                        // takes ShowBattleMessage(a, 1, 5).
                                        if (tnk.soubi_parts[num9].DummyByte < 100)
                                        {
                                            int num12 = tnk.soubi_parts[num9].CalcWeaponAttack();
                                            // num13 is a percent bonus on top of 100: type 5 gets
                                            // a fixed 100, which doubles the attack, and other
                                            // types get gokui_hosei_get. Example: num12 80 with a
                                            // bonus of 25 gives 125 * 80 / 100 = 100; for type 5
                                            // it gives 200 * 80 / 100 = 160.
                                            int num13 = 0;
                                            if (mm4.btl_para[a].type == 5)
                                            {
                                                num13 += 100;
                                            }
                                            else
                                            {
                                                num13 += mm4.gokui_hosei_get(a);
                                            }
                                            int num14 = (100 + num13) * num12 / 100;
                                            // Both calls run while a is still the rider's index;
                                            // the fields copied below are read from the rider's
                                            // entry after they return.
                                            mm4.rensya_data_set(a, num9);
                                            mm4.kaisin_data_set(a, num9);
                                            if (mm4.btl_para[a].type != 5)
                                            {
                                                // The command state is copied to the GetTankOrSelf(a) entry and
                                                // a is then switched to it. Everything written after
                                                // 359 goes to that entry, not to the rider.
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].sub_act1 = mm4.btl_para[a].sub_act1;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].sub_act2 = mm4.btl_para[a].sub_act2;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].sub_act3 = mm4.btl_para[a].sub_act3;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].atk_cnt = mm4.btl_para[a].atk_cnt;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].atk_speed = mm4.btl_para[a].atk_speed;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].kaisin0 = mm4.btl_para[a].kaisin0;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].noriori_f = mm4.btl_para[a].noriori_f;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].voice = mm4.btl_para[a].voice;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].pid = mm4.btl_para[a].pid;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].cutin = mm4.btl_para[a].cutin;
                                                mm4.btl_para[mm4.GetTankOrSelf(a)].trg_id = mm4.btl_para[a].trg_id;
                                                // From here on a is the tank entry, so num15, the
                                                // trait, the animation, the damage and PC_anime_set
                                                // all apply to it.
                                                a = mm4.GetTankOrSelf(a);
                                            }
                                            // num15 is taken before heiki_tokusei_random_set or
                                            // heiki_anime_set can overwrite sub_act2; it holds the
                                            // value copied from the rider, or 0 after a redirect.
                                            int num15 = mm4.btl_para[a].sub_act2;
                                            // Only slot 5 adds renzoku to atk_cnt and, when
                                            // kaisin3 is nonzero, ORs 4 into flg2.
                                            if (sub_act == 5)
                                            {
                                                mm4.btl_para[a].atk_cnt += mm4.btl_para[a].renzoku;
                                                if (mm4.btl_para[a].kaisin3 != 0)
                                                {
                                                    mm4.btl_para[a].flg2 |= 4;
                                                }
                                            }
                                            // A return of 1 means the random trait already set
                                            // atk_no, atk_hani and sub_act2, so the weapon's own
                                            // values and animation are skipped.
                                            if (mm4.heiki_tokusei_random_set((int)heiki.GetST_HEIKI().tokusei, a) == 0)
                                            {
                                                mm4.btl_para[a].atk_no = heiki.GetST_HEIKI().tokusei;
                                                mm4.btl_para[a].atk_hani = heiki.GetST_HEIKI().hani;
                                                // The part's para1[0] is passed to heiki_anime_set
                                                // as its level argument.
                                                int lv = tnk.soubi_parts[num9].para1[0];
                                                mm4.btl_para[a].sub_act2 = mm4.heiki_anime_set(num, lv);
                                            }
                                            // num14 is cast to ushort here, so a value above 65535
                                            // wraps.
                                            mm4.btl_para[a].atk_data0 = (ushort)num14;
                                            // act_zokusei 1 is the tank-shot value, replaced by 16
                                            // when num15 is 1 or 2.
                                            mm4.btl_para[a].act_zokusei = 1;
                                            // num15 1 doubles the stored damage, for example 100
                                            // to 200, while 2 keeps it; both set act_zokusei 16.
                                            // The doubling is done in int and cast back, so a
                                            // result above 65535 wraps.
                                            if (num15 == 1)
                                            {
                                                mm4.btl_para[a].atk_data0 = (ushort)((int)mm4.btl_para[a].atk_data0 * 2);
                                                mm4.btl_para[a].act_zokusei = 16;
                                            }
                                            else if (num15 == 2)
                                            {
                                                mm4.btl_para[a].act_zokusei = 16;
                                            }
                                            mm4.PC_anime_set(a);
                                        }
                                        else
                                        {
                                            mm4.ShowBattleMessage(a, 1, 4);
                                        }
                                    }
                                    else
                                    {
                                        mm4.ShowBattleMessage(a, 1, 5);
                                    }
                                }
                                break;
                            }
                        case 3:
                        case 15:
                            {
                                // num3 is the skill id; skil_siyou_check decides whether it can be
                                // used, and a result below 1 writes nothing for this action.
                                int num3 = (int)mm4.btl_para[a].sub_act1;
                                int num4 = mm4.skil_siyou_check(num3, a);
                                // In konran_act_mode phases 3 and 4 the skil_siyou_check check is overridden, so the skill
                                // always proceeds.
                                if (mm4.konran_act_mode == 4 || mm4.konran_act_mode == 3)
                                {
                                    num4 = 1;
                                }
                                if (num4 >= 1)
                                {
                                    int act_no = DATA.SKIL_DATA[num3].act_no;
                                    // Skill 31 replaces its act with one of four acts drawn from
                                    // weights 25, 50, 75 and 100, whose running sums are 25, 75,
                                    // 150 and 250. For example, a roll of 100 passes 25 and 75 and
                                    // stops at 150, choosing F_BURIED_MEMORY. A roll above 250
                                    // matches nothing and keeps the SKIL_DATA act.
                                    if (num3 == 31)
                                    {
                                        int[] rates = new int[] { 25, 50, 75, 100 };
                                        ushort[] acts = new ushort[] { 258, F_RYU_BEN, F_BURIED_MEMORY, 260 };
                                        int rnd = mm4.RANSU_SET2(250);
                                        int sum = 0;
                                        for (int k = 0; k < 4; k++)
                                        {
                                            sum += rates[k];
                                            if (rnd <= sum)
                                            {
                                                act_no = acts[k];
                                                break;
                                            }
                                        }
                                    }
                                    // Skill damage starts from CalcUpParam(a, 1) alone, without
                                    // any weapon value.
                                    mm4.btl_para[a].atk_data0 = (ushort)mm4.CalcUpParam(a, 1);
                                    mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[act_no].tokusei;
                                    mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[act_no].hani;
                                    mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[act_no].anime;
                                    mm4.btl_para[a].act_zokusei = 5;
                                    // Acts 0 and 1 skip both the message and the animation setup.
                                    if (act_no > 1)
                                    {
                                        if (mm4.BTL_ACT_DATA[act_no].ActMsg() != null)
                                        {
                                            // The speaker's index and type go into btlmsg_work
                                            // before ShowActMessage; every ShowActMessage call in
                                            // this file keeps that order.
                                            mm4.btlmsg_work.btl_para_idx = (byte)a;
                                            mm4.btlmsg_work.type = mm4.btl_para[a].type;
                                            mm4.ShowActMessage((ushort)act_no);
                                        }
                                        // PC_anime_set runs even when the act has no message text.
                                        mm4.PC_anime_set(a);
                                    }
                                }
                                break;
                            }
                        case 13:
                            {
                                mm4.dprintf("特別行動処理:%d\n", new object[]
                                {
                                    a
                                });
                                // For the special action, sub_act1 holds the BTL_ACT_DATA act number
                                // directly.
                                int act_no = (int)mm4.btl_para[a].sub_act1;
                                mm4.btl_para[a].atk_data0 = (ushort)mm4.CalcUpParam(a, 1);
                                mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[act_no].tokusei;
                                mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[act_no].hani;
                                mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[act_no].anime;
                                // act_zokusei 12 sets the special act apart from skills, which use
                                // 5.
                                mm4.btl_para[a].act_zokusei = 12;
                                if (act_no > 1)
                                {
                                    if (mm4.BTL_ACT_DATA[act_no].ActMsg() != null)
                                    {
                                        mm4.btlmsg_work.btl_para_idx = (byte)a;
                                        mm4.btlmsg_work.type = mm4.btl_para[a].type;
                                        mm4.ShowActMessage((ushort)act_no);
                                    }
                                    mm4.PC_anime_set(a);
                                }
                                break;
                            }
                        case 4:
                            break;
                        default:
                            // Any act value without a case shows battle message 25 and writes no
                            // attack data.
                            mm4.ShowBattleMessage(a, 0, 25);
                            break;
                    }
                    break;
                }
            case 3:
                // A monster whose act is 13 takes the special path below; any other act is checked
                // and, if needed, chosen again.
                if (mm4.btl_para[a].act != 13)
                {
                    // A multi-action monster has its act reset to -1 and rechosen through DecideMonsterAct.
                    if (mm4.btl_para[a].fukusuu != 0)
                    {
                        mm4.btl_para[a].act = -1;
                        mm4.DecideMonsterAct(a);
                    }
                    // A queued next_act takes priority and is consumed once. If kodo_kanou_check returns -2, act
                    // falls back to -1 and DecideMonsterAct chooses again.
                    if (mm4.btl_para[a].next_act != -1)
                    {
                        // The queued act is tried through kodo_kanou_check, and next_act is
                        // cleared whatever the result.
                        mm4.btl_para[a].act = mm4.btl_para[a].next_act;
                        int num16 = mm4.kodo_kanou_check(a);
                        if (num16 == -2)
                        {
                            mm4.btl_para[a].act = -1;
                        }
                        mm4.btl_para[a].next_act = -1;
                    }
                    if (mm4.btl_para[a].act == -1)
                    {
                        mm4.DecideMonsterAct(a);
                    }
                    Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!"+ "モンスター行動:"+ (int)mm4.btl_para[a].act);
                    // If DecideMonsterAct still leaves act at -1, the monster writes no attack
                    // this turn.
                    if (mm4.btl_para[a].act != -1)
                    {
                        int num7 = (int)mm4.btl_para[a].act;
                        // The chosen behaviour slot runs only when its kodo_jyotai is 0 and it has
                        // tamakazu left; otherwise nothing is written.
                        if (mm4.btl_para[a].kodo_jyotai[num7] == 0 && mm4.btl_para[a].kodo[num7].tamakazu > 0)
                        {
                            // Values of 254 or more are never decremented, so such a slot does not
                            // run out; for example 3 becomes 2, while 254 stays 254.
                            if (mm4.btl_para[a].kodo[num7].tamakazu < 254)
                            {
                                mm4.btl_para[a].kodo[num7].tamakazu--;
                            }
                            mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[(int)mm4.btl_para[a].kodo[num7].kodo_no].tokusei;
                            // When the act's attack type is LFLAG_19, the stored geigeki_act and
                            // geigeki_anime are used instead and geigeki_act is zeroed, so it is
                            // used once; atk_data0 is not recomputed on this path.
                            if (mm4.BTL_ATK_DATA[(int)mm4.btl_para[a].atk_no].atk_type == LFLAG_19)
                            {
                                mm4.btl_para[a].atk_no = mm4.btl_para[a].geigeki_act;
                                mm4.btl_para[a].sub_act2 = mm4.btl_para[a].geigeki_anime;
                                mm4.btl_para[a].geigeki_act = 0;
                            }
                            else
                            {
                                mm4.btl_para[a].atk_data0 = (ushort)mm4.CalcUpParam(a, 1);
                                mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[(int)mm4.btl_para[a].kodo[num7].kodo_no].anime;
                            }
                            mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[(int)mm4.btl_para[a].kodo[num7].kodo_no].hani;
                            // sub_act1 takes the behaviour's act value before the message and
                            // animation are set.
                            mm4.btl_para[a].sub_act1 = (short)mm4.btl_para[a].kodo[num7].act;
                            mm4.btl_para[a].act_zokusei = 3;
                            if (mm4.btl_para[a].kodo[num7].kodo_no > 1)
                            {
                                if (mm4.BTL_ACT_DATA[(int)mm4.btl_para[a].kodo[num7].kodo_no].ActMsg() != null)
                                {
                                    mm4.btlmsg_work.btl_para_idx = (byte)a;
                                    mm4.btlmsg_work.type = mm4.btl_para[a].type;
                                    mm4.ShowActMessage(mm4.btl_para[a].kodo[num7].kodo_no);
                                }
                                mm4.PC_anime_set(a);
                            }
                        }
                    }
                }
                else
                {
                    // For act 13, sub_act1 holds the act number, and sub_act2 holds a value that
                    // moves into sub_act1; that move has to happen before sub_act2 is overwritten
                    // with the animation.
                    int act_no = (int)mm4.btl_para[a].sub_act1;
                    mm4.btl_para[a].atk_data0 = (ushort)mm4.CalcUpParam(a, 1);
                    mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[act_no].tokusei;
                    mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[act_no].hani;
                    mm4.btl_para[a].sub_act1 = (short)mm4.btl_para[a].sub_act2;
                    mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[act_no].anime;
                    mm4.btl_para[a].act_zokusei = 3;
                    if (act_no > 1)
                    {
                        if (mm4.BTL_ACT_DATA[act_no].ActMsg() != null)
                        {
                            mm4.btlmsg_work.btl_para_idx = (byte)a;
                            mm4.btlmsg_work.type = mm4.btl_para[a].type;
                            mm4.ShowActMessage((ushort)act_no);
                        }
                        mm4.PC_anime_set(a);
                    }
                    // act is reset to -1, so a later call takes the normal path unless act is set
                    // to 13 again.
                    mm4.btl_para[a].act = -1;
                }
                break;
        }
    }

    /// <summary>
    /// Fills the phase queue: turn_order lists the btl_para indices to process and turn_order_time their start delays,
    /// with -1 marking unused slots among the 23. Which indices are queued depends on phase turn_phase.
    /// </summary>
    private static void phase_init()
    {
        // All 23 slots are cleared first, so every position past the last queued entry stays -1.
        for (int num = 0; num < 23; num++)
        {
            mm4.turn_order[num] = -1;
            mm4.turn_order_time[num] = -1;
        }
        // num2 is the next free queue position and also the multiplier for each entry's start
        // delay.
        int num2 = 0;
        switch (mm4.turn_phase)
        {
            case 1:
                // Phase 1 queues only entry 0, with no delay.
                mm4.turn_order[0] = 0;
                mm4.turn_order_time[0] = 0;
                break;
            case 2:
                {
                    mm4.dprintf("継続ダメージフェイズイニシャル！！！！！！！！！！！\n", new object[0]);
                    for (int num3 = 0; num3 < 9; num3++)
                    {
                        // Indices 0-8 are queued when alive (seizon nonzero), the jyotai mask test
                        // is clear and noriori is 0; riders are handled by the next loop through
                        // their tank entry.
                        if (mm4.btl_para[num3].seizon != 0 && (mm4.btl_para[num3].jyotai & 8388608U) == 0U && mm4.btl_para[num3].noriori == 0)
                        {
                            mm4.turn_order[num2] = num3;
                            // Each queued entry starts a little later than the one before. For
                            // example, with order_interval 20000 the third entry (num2 2) gets 2 * 20000 /
                            // 100 / 200 = 2. The chained integer division truncates small values
                            // to 0.
                            mm4.turn_order_time[num2] = num2 * mm4.order_interval / 100 / 200;
                            num2++;
                        }
                    }
                    // Riders queue the GetTankOrSelf entry instead of themselves. When an earlier rider has
                    // the same tank number, the entry is skipped, so a shared tank is queued only
                    // once. A negative tank number skips this check.
                    for (int num3 = 0; num3 < 9; num3++)
                    {
                        int num4 = -1;
                        if (mm4.btl_para[num3].noriori != 0)
                        {
                            // Example: if riders 1 and 3 both have tank 2, rider 1 queues
                            // GetTankOrSelf(1), while rider 3 finds rider 1 earlier with the same
                            // tank, so num4 becomes -1 and nothing more is added.
                            num4 = mm4.GetTankOrSelf(num3);
                            int tank = DATA.in_player[num3].tank;
                            if (tank >= 0)
                            {
                                for (int num5 = 0; num5 < num3; num5++)
                                {
                                    if (tank == DATA.in_player[num5].tank && mm4.btl_para[num5].noriori != 0)
                                    {
                                        num4 = -1;
                                        break;
                                    }
                                }
                            }
                        }
                        if (num4 >= 0)
                        {
                            mm4.turn_order[num2] = num4;
                            mm4.turn_order_time[num2] = num2 * mm4.order_interval / 100 / 200;
                            num2++;
                        }
                    }
                    // Indices 13-22 are queued by the same alive and status test, without the
                    // riding check.
                    for (int num3 = 13; num3 < 23; num3++)
                    {
                        if (mm4.btl_para[num3].seizon != 0 && (mm4.btl_para[num3].jyotai & 8388608U) == 0U)
                        {
                            mm4.turn_order[num2] = num3;
                            mm4.turn_order_time[num2] = num2 * mm4.order_interval / 100 / 200;
                            num2++;
                        }
                    }
                    break;
                }
            case 3:
                {
                    mm4.dprintf("クリンナップフェイズイニシャル！！！！！！！！！！！\n", new object[0]);
                    // The cleanup phase queues every living index 0-22 that passes the status
                    // test, riders included.
                    for (int num3 = 0; num3 < 23; num3++)
                    {
                        if (mm4.btl_para[num3].seizon != 0 && (mm4.btl_para[num3].jyotai & 8388608U) == 0U)
                        {
                            mm4.turn_order[num2] = num3;
                            mm4.turn_order_time[num2] = num2 * mm4.order_interval / 100 / 200;
                            num2++;
                        }
                    }
                    break;
                }
            case 4:
                {
                    mm4.dprintf("戦闘離脱者の復帰フェイズイニシャル！！！！！！！！！！！\n", new object[0]);
                    // Nothing is queued unless ezt & 4 is nonzero; the queue then stays empty.
                    if ((mm4.ezt & 4) != 0)
                    {
                        mm4.dprintf("戦闘離脱者の復帰フェイズ処理有り！！！！！！！！！！！\n", new object[0]);
                        for (int num3 = 0; num3 < 23; num3++)
                        {
                            // Candidates are type-0 entries that are not alive, have a no other
                            // than -1, a nonzero id, RIDATU_FLG in flg1 and at least one turn
                            // left.
                            if (mm4.btl_para[num3].seizon == 0 && mm4.btl_para[num3].type == 0 && mm4.btl_para[num3].no != -1 && mm4.btl_para[num3].id != 0 && (mm4.btl_para[num3].flg1 & RIDATU_FLG) != 0 && mm4.btl_para[num3].turn >= 1)
                            {
                                // Each phase-4 pass lowers turn by one, and the entry is queued
                                // only on the pass where it reaches 0; for example, turn 2 is
                                // queued on the second pass.
                                mm4.btl_para[num3].turn--;
                                if (mm4.btl_para[num3].turn == 0)
                                {
                                    mm4.turn_order[num2] = num3;
                                    // This phase divides by 2 instead of 200, so the spacing is
                                    // 100 times wider: with order_interval 20000 the second entry
                                    // (num2 1) starts at 100.
                                    mm4.turn_order_time[num2] = num2 * mm4.order_interval / 100 / 2;
                                    mm4.dprintf("戦闘離脱者の復帰フェイズ処理セット[%d]！！！！！！！！！！！\n", new object[]
                                    {
                                        num2
                                    });
                                    num2++;
                                }
                            }
                        }
                    }
                    break;
                }
            case 5:
                // If the actor is riding and GetTankOrSelf gives a valid entry, that entry acts in its place.
                if (mm4.btl_para[mm4.trg_idx].noriori != 0 && mm4.GetTankOrSelf(mm4.trg_idx) != -1)
                {
                    mm4.trg_idx = mm4.GetTankOrSelf(mm4.trg_idx);
                }
                mm4.turn_order[0] = mm4.trg_idx;
                mm4.turn_order_time[0] = 0;
                break;
        }
        // Resetting the timer, queue index, cur_btcnt and phase_step makes the step functions
        // start from the first queued entry at step 0.
        mm4.turn_order_timer = 0;
        mm4.turn_order_idx = 0;
        mm4.cur_btcnt = 0;
        mm4.phase_step = 0;
    }

    /// <summary>
    /// Handles one status per call, with phase_step as the step 0-14. When the status bit from fbe is set,
    /// the matching BTL_ACT_DATA act from array2 is played. After step 14, or when the action is skipped,
    /// phase_step resets and turn_order_idx moves to the next queued combatant.
    /// </summary>
    private static void jyotai_damage_set(int a)
    {
        // array lists fbe indices and array2 the act played for each; both are indexed by
        // phase_step, so step 0 tests fbe[11] and plays act 33, and step 9 tests fbe[20] and plays
        // act 32.
        int[] array = new int[]
        {
            11,
            12,
            13,
            14,
            15,
            16,
            17,
            18,
            19,
            20,
            23,
            24,
            25,
            26,
            27
        };
        ushort[] array2 = new ushort[]
        {
            33,
            34,
            35,
            36,
            37,
            38,
            39,
            40,
            41,
            32,
            42,
            43,
            44,
            45,
            46
        };
        if (mm4.phase_step <= 14)
        {
            bool flag = false;
            // A clear bit plays nothing on this step, but phase_step still advances, so each step
            // costs one call.
            if ((mm4.btl_para[a].jyotai & mm4.fbe[array[mm4.phase_step]]) != 0U)
            {
                int num = (int)array2[mm4.phase_step];
                // num2 is a itself, so the act is shown as coming from and aimed at the same
                // combatant.
                int num2 = a;
                byte hani = mm4.BTL_ACT_DATA[num].hani;
                // Range 52 is skipped for ids 10-13 (index 9-12) when IsTankRidden is false. That also ends
                // the rest of the status steps for this combatant.
                if (hani == 52)
                {
                    // id - 1 turns the id into an index; only ids 10 to 13 can cause the skip.
                    int num3 = (int)(mm4.btl_para[num2].id - 1);
                    if (num3 >= 9 && num3 < 13 && !mm4.IsTankRidden(num3))
                    {
                        flag = true;
                    }
                }
                if (!flag)
                {
                    mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[num].tokusei;
                    mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[num].hani;
                    mm4.btl_para[a].sub_act1 = 0;
                    mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[num].anime;
                    // The target is the combatant's own id.
                    mm4.btl_para[a].trg_id = mm4.btl_para[num2].id;
                    mm4.btl_para[a].act_zokusei = 11;
                    mm4.btl_para[a].voice = 0;
                    mm4.btlmsg_work.btl_para_idx = (byte)num2;
                    mm4.btlmsg_work.type = mm4.btl_para[num2].type;
                    mm4.ShowActMessage((ushort)num);
                    mm4.anime_set(a, 0, 0);
                    mm4.SetBattleSpeed();
                    // The wait act_wait is cut to a fifteenth for status effects.
                    mm4.act_wait /= 15;
                    // turn_wait_flg is set to 1 only when an act was played.
                    mm4.turn_wait_flg = 1;
                }
            }
            if (flag)
            {
                mm4.phase_step = 0;
                mm4.turn_order_idx++;
                mm4.cur_btcnt = 0;
            }
            else
            {
                // After step 14 the next call reaches the else branch, so a combatant takes 16
                // calls in all when no skip happens.
                mm4.phase_step++;
            }
        }
        else
        {
            mm4.phase_step = 0;
            mm4.turn_order_idx++;
            mm4.cur_btcnt = 0;
        }
    }

    /// <summary>
    /// Makes combatant a perform BTL_ACT_DATA act b on itself as a single, non-rider hit. When msg is
    /// nonzero, it is shown through fdg together with the act's message text.
    /// </summary>
    private static void jyotai_act_set(int a, ushort b, int msg = 0)
    {
        int reg = (int)b;
        // The combatant targets itself by its own id.
        mm4.btl_para[a].trg_id = mm4.btl_para[a].id;
        mm4.btl_para[a].atk_no = mm4.BTL_ACT_DATA[reg].tokusei;
        mm4.btl_para[a].atk_hani = mm4.BTL_ACT_DATA[reg].hani;
        mm4.btl_para[a].sub_act1 = 0;
        mm4.btl_para[a].sub_act2 = mm4.BTL_ACT_DATA[reg].anime;
        mm4.btl_para[a].act_zokusei = 11;
        mm4.btl_para[a].voice = 0;
        // One hit at speed 0, whatever atk_cnt and atk_speed held before.
        mm4.btl_para[a].atk_cnt = 1;
        mm4.btl_para[a].atk_speed = 0;
        if (msg != 0)
        {
            mm4.btlmsg_work.btl_para_idx = (byte)a;
            mm4.btlmsg_work.type = mm4.btl_para[a].type;
            // The message number msg is paired with the act's own text from ActMsg.
            mm4.PutBattleMessage(msg, mm4.BTL_ACT_DATA[reg].ActMsg());
        }
        // noriori_f is cleared here, while Btl_Act_Set's tank path copies it to the tank entry.
        mm4.btl_para[a].noriori_f = 0;
        mm4.anime_set(a, 0, 0);
        mm4.SetBattleSpeed();
        // This method does not touch phase_step or turn_order_idx; each caller advances the queue
        // itself.
        mm4.act_wait /= 15;
        mm4.turn_wait_flg = 1;
    }

    /// <summary>
    /// End-of-turn steps keyed by phase_step. 0 handles regeneration and 1 repair. 2-10 handle statuses
    /// from fbf through array[phase_step - 2], with the acts in array2[phase_step - 2]. The default step ticks
    /// timers and moves on to the next combatant.
    /// </summary>
    private static void turn_end_proc(int a)
    {
        // array holds fbf indices for steps 2-10 and array2 the matching acts: step 2 tests fbf[3]
        // with act 47, step 7 tests fbf[23] with act 54, and step 10 tests fbf[2] with act 862.
        int[] array = new int[]
        {
            3,
            6,
            10,
            7,
            22,
            23,
            8,
            9,
            2
        };
        ushort[] array2 = new ushort[]
        {
            47,
            48,
            49,
            50,
            51,
            54,
            52,
            53,
            862
        };
        // array3 is indexed by kaifuku - 1 and array4 by syuuri - 1, so kaifuku runs 1-7 and
        // syuuri 1-4; for example kaifuku 2 plays act 61.
        ushort[] array3 = new ushort[]
        {
            60,
            61,
            62,
            63,
            64,
            65,
            66
        };
        ushort[] array4 = new ushort[]
        {
            67,
            68,
            69,
            70
        };
        switch (mm4.phase_step)
        {
            case 0:
                if (mm4.btl_para[a].kaifuku != 0)
                {
                    if (mm4.btl_para[a].hp < mm4.btl_para[a].hp_max || mm4.btl_para[a].kyodaika != 0)
                    {
                        // Regeneration runs only when hp is below hp_max or kyodaika is set,
                        // neither J_HIE_FLG nor J_MOE_FLG is present, and zokusei[6] and
                        // zokusei[1] are both above 100.
                        if ((mm4.btl_para[a].jyotai & J_HIE_FLG) == 0U && mm4.btl_para[a].zokusei[6] > 100 && (mm4.btl_para[a].jyotai & J_MOE_FLG) == 0U && mm4.btl_para[a].zokusei[1] > 100)
                        {
                            mm4.jyotai_act_set(a, array3[(int)(mm4.btl_para[a].kaifuku - 1)], 0);
                        }
                    }
                }
                // Each step advances phase_step whether or not an act was played, so one call
                // handles one step.
                mm4.phase_step++;
                break;
            case 1:
                if (mm4.btl_para[a].syuuri != 0 && mm4.btl_para[a].type == 3)
                {
                    int num = 0;
                    // Repair needs at least one of the six kodo_jyotai entries to be nonzero; the
                    // count is only tested against 0.
                    for (int i = 0; i < 6; i++)
                    {
                        if (mm4.btl_para[a].kodo_jyotai[i] != 0)
                        {
                            num++;
                        }
                    }
                    if (num != 0)
                    {
                        mm4.jyotai_act_set(a, array4[(int)(mm4.btl_para[a].syuuri - 1)], 0);
                    }
                }
                mm4.phase_step++;
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                if ((mm4.btl_para[a].jyotai & mm4.fbf[array[mm4.phase_step - 2]]) != 0U)
                {
                    // The chance depends on the combatant: 62 in 100 for a species with
                    // NAKIGOTO_FLG, 75 for type 0 and 37 for the rest. The species test comes
                    // first, so a type-0 entry whose syuzoku has that flag uses 62.
                    int num2 = mm4.RANSU_SET(100);
                    if ((mm4.MON_TYPE_DATA[(int)mm4.btl_para[a].syuzoku] & NAKIGOTO_FLG) != 0)
                    {
                        if (num2 < 62)
                        {
                            mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                        }
                    }
                    else if (mm4.btl_para[a].type == 0)
                    {
                        if (num2 < 75)
                        {
                            mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                        }
                    }
                    else if (num2 < 37)
                    {
                        mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                    }
                }
                mm4.phase_step++;
                break;
            case 7:
                // Step 7 has no roll: the status bit must be present and flg1 must include 4.
                if ((mm4.btl_para[a].jyotai & mm4.fbf[array[mm4.phase_step - 2]]) != 0U && (mm4.btl_para[a].flg1 & 4) != 0)
                {
                    mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                }
                mm4.phase_step++;
                break;
            case 8:
            case 9:
                // Steps 8 and 9 play only when up_turn[0] is 1 or less.
                if ((mm4.btl_para[a].jyotai & mm4.fbf[array[mm4.phase_step - 2]]) != 0U && mm4.btl_para[a].up_turn[0] <= 1)
                {
                    mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                }
                mm4.phase_step++;
                break;
            case 10:
                // Step 10 applies only to types 3 and 4, with a 33 in 100 roll.
                if (mm4.btl_para[a].type == 3 || mm4.btl_para[a].type == 4)
                {
                    if ((mm4.btl_para[a].jyotai & mm4.fbf[array[mm4.phase_step - 2]]) != 0U)
                    {
                        int num3 = mm4.RANSU_SET(100);
                        if (num3 < 33)
                        {
                            mm4.jyotai_act_set(a, array2[mm4.phase_step - 2], 0);
                        }
                    }
                }
                mm4.phase_step++;
                break;
            default:
                // Step 11, reached after step 10, falls into the default, which ticks counters and
                // then moves on to the next combatant.
                if (mm4.btl_para[a].syubi_turn > 0)
                {
                    mm4.btl_para[a].syubi_turn--;
                    // When syubi_turn reaches 0, syubi_type is set by type: 0 for type 0 (4 for
                    // job 108), 13 for types 1 and 2, and the monster data's Syubi_type for types
                    // 3 and 4.
                    if (mm4.btl_para[a].syubi_turn == 0)
                    {
                        switch (mm4.btl_para[a].type)
                        {
                            case 0:
                                if (mm4.btl_para[a].job != 108)
                                {
                                    // Message F_TWO_BUKIYA is shown only when the expiring
                                    // syubi_type was 17.
                                    if (mm4.btl_para[a].syubi_type == 17)
                                    {
                                        mm4.ShowBattleMessage(a, 0, F_TWO_BUKIYA);
                                    }
                                    mm4.btl_para[a].syubi_type = 0;
                                }
                                else
                                {
                                    mm4.btl_para[a].syubi_type = 4;
                                }
                                break;
                            case 1:
                            case 2:
                                mm4.btl_para[a].syubi_type = 13;
                                break;
                            case 3:
                            case 4:
                                mm4.btl_para[a].syubi_type = new GDCMonData(mm4.btl_para[a].no).Syubi_type;
                                break;
                        }
                    }
                }
                for (int num5 = 0; num5 < 4; num5++)
                {
                    // up_hosei entries count down by one per turn and stop at 0.
                    if (mm4.btl_para[a].up_hosei[num5] > 0)
                    {
                        mm4.btl_para[a].up_hosei[num5]--;
                    }
                }
                for (int num7 = 0; num7 < 3; num7++)
                {
                    // Only entries with a nonzero up_ritu tick; when up_turn falls to 0 or less,
                    // both values are cleared. For example, up_turn 1 becomes 0 and the rate is
                    // dropped this turn.
                    if (mm4.btl_para[a].up_ritu[num7] != 0)
                    {
                        mm4.btl_para[a].up_turn[num7]--;
                        if (mm4.btl_para[a].up_turn[num7] <= 0)
                        {
                            mm4.btl_para[a].up_ritu[num7] = 0;
                            mm4.btl_para[a].up_turn[num7] = 0;
                        }
                    }
                }
                // The mask clears the jyotai bits that are zero in it and keeps the rest.
                mm4.btl_para[a].jyotai = (mm4.btl_para[a].jyotai & 4290772991U);
                // kabau_i is set back to -1 at every turn end.
                mm4.btl_para[a].kabau_i = -1;
                // Act 51 can still be played here, and the queue moves on in the same call.
                if (mm4.btl_para[a].miss_ritu > 55 && (mm4.btl_para[a].jyotai & 65536U) != 0U)
                {
                    mm4.jyotai_act_set(a, 51, 0);
                }
                mm4.phase_step = 0;
                mm4.turn_order_idx++;
                mm4.cur_btcnt = 0;
                break;
        }
    }

    /// <summary>
    /// Starts the return of an entry queued by phase 4 by calling jibun_taisyo_act_set with 59 and
    /// 15.
    /// </summary>
    private static void ridatu_fukki_start(int a)
    {
        mm4.jibun_taisyo_act_set(a, 59, 15);
        mm4.dprintf("戦闘離脱者の復帰処理開始！！！！！！！！！！！\n", new object[0]);
    }

    /// <summary>
    /// Plays a summon act chosen from the total hikisu of the in_mons entries whose no is nonzero,
    /// then moves straight on to the next queued combatant. Totals up to 2 give act 55, up to 4 act
    /// 56, up to 6 act 57, and anything more act 58; for example hikisu 3 and 2 sum to 5 and give
    /// 57. The act is shown with message 60.
    /// </summary>
    private static void nakama_act_set(int a)
    {
        int num = 0;
        for (int i = 0; i < 12; i++)
        {
            if (DATA.in_mons[i].no != 0)
            {
                num += (int)DATA.in_mons[i].hikisu;
            }
        }
        int d = 58;
        if (num <= 2)
        {
            d = 55;
        }
        else if (num <= 4)
        {
            d = 56;
        }
        else if (num <= 6)
        {
            d = 57;
        }
        mm4.jyotai_act_set(a, (ushort)d, 60);
        // Unlike the step functions, the queue advances in the same call that plays the act.
        mm4.phase_step = 0;
        mm4.turn_order_idx++;
        mm4.cur_btcnt = 0;
    }

    /// <summary>
    /// Calls monster reinforcements when nakama_kisu_count counts down to 0. Only monsters with hikisu left and
    /// zokusei 4 to 10 can be called, indexed into array as zokusei - 4. The check does nothing
    /// while m_btl_item or m_btl_kiri is set.
    /// </summary>
    private static void nakama_kisu_check()
    {
        if (BattleMMS.m_btl_item || BattleMMS.m_btl_kiri)
        {
            return;
        }
        // Call chances in percent by zokusei: 4 gives 100, 5 gives 90, 6 gives 70, 7 gives 50, 8
        // gives 30, 9 gives 10 and 10 gives 60.
        int[] array = new int[]
        {
            100,
            90,
            70,
            50,
            30,
            10,
            60
        };
        // The counter is lowered only while it is positive, so the call happens on the tick where
        // it reaches 0 and not again until it is set above 0.
        if (mm4.nakama_kisu_count > 0)
        {
            mm4.nakama_kisu_count--;
            if (mm4.nakama_kisu_count <= 0)
            {
                mm4.RollRandom200();
                for (int num = 0; num < 12; num++)
                {
                    if (DATA.mons[num].no != 0 && DATA.mons[num].hikisu > 0 && DATA.mons[num].zokusei >= 4)
                    {
                        // Each eligible monster rolls on its own, so several can be called on the
                        // same tick.
                        int num2 = mm4.RANSU_SET(100);
                        if (num2 < array[(int)(DATA.mons[num].zokusei - 4)])
                        {
                            mm4.dprintf("kisu_check mons[%d].no %d, hikisu %d, zokusei %d\n", new object[]
                            {
                                num,
                                DATA.mons[num].no,
                                DATA.mons[num].hikisu,
                                DATA.mons[num].zokusei
                            });
                            // A SERIES_GENERATE result of 0 calls nobody and leaves hikisu
                            // unchanged.
                            int num3 = mm4.SERIES_GENERATE(DATA.mons[num].no, 1);
                            if (num3 != 0)
                            {
                                SB_ATK sb_ATK = new SB_ATK();
                                // zokusei 10 passes 7 to nakama_yobu, and the others pass 6.
                                if (DATA.mons[num].zokusei == 10)
                                {
                                    mm4.nakama_yobu(sb_ATK, 7, DATA.mons[num].no, 1);
                                }
                                else
                                {
                                    mm4.nakama_yobu(sb_ATK, 6, DATA.mons[num].no, 1);
                                }
                                // hikisu 99 is never lowered, so such an entry can be called
                                // again.
                                if (DATA.mons[num].hikisu != 99)
                                {
                                    DATA.mons[num].hikisu--;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for any a.
    /// </summary>
    private static int extra_act_check(int a)
    {
        return 0;
    }

    /// <summary>
    /// Writes the chosen command into entry cur_pno. The values are narrowed to the field types, so
    /// out-of-range numbers wrap.
    /// </summary>
    private static void command_set(int a, int sub1, int b, int sub3, int c = 0, int noriori = 0)
    {
        // act chooses Btl_Act_Set's branch, sub1 the slot or skill, sub3 the modifier skill and c
        // the level for it. For example, c 300 is stored as 44 in lv_d, and an act of 200 becomes
        // -56.
        mm4.btl_para[mm4.cur_pno].act = (sbyte)a;
        mm4.btl_para[mm4.cur_pno].sub_act1 = (short)sub1;
        mm4.btl_para[mm4.cur_pno].sub_act2 = (ushort)b;
        mm4.btl_para[mm4.cur_pno].sub_act3 = (ushort)sub3;
        mm4.btl_para[mm4.cur_pno].lv_d = (byte)c;
        mm4.btl_para[mm4.cur_pno].noriori_f = (byte)noriori;
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!コマンドセット "+ "pno:"+mm4.cur_pno);
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!コマンドセット "+"act:"+ (int)mm4.btl_para[mm4.cur_pno].act);
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!コマンドセット "+"sub1:"+(int)mm4.btl_para[mm4.cur_pno].sub_act1);
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!コマンドセット "+"sub2:"+ (int)mm4.btl_para[mm4.cur_pno].sub_act2);
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!コマンドセット "+"sub3:"+ (int)mm4.btl_para[mm4.cur_pno].sub_act3);
    }
}
