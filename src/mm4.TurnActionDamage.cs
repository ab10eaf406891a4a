/*
 * Runs the battle's per-frame turn sequence and the damage arithmetic for attacks. TurnActionProc
 * walks turn_order phase by phase. In phase 0 it gives each ready fighter a task_no, and
 * RunActionTasks drives those numbers through SkillActionTask and NormalActionTask.
 * SkillActionTask picks a skill with CheckSkillCondition and queues it with SetSkillAction.
 * NormalActionTask rolls action and hit counts before Btl_Act_Set. All of it shares static mm4
 * state (btl_para, cur_pno, cur_btcnt, cur_kodo_cnt, turn_order_idx and the wait flags), so every
 * step works on the slot that cur_pno names. AttackDamageCalc and FixedDamageCalc feed
 * CalcHitDamage, which leaves the damage atk_idx deals to trg_idx in atk_dmg.
 */
using UnityEngine;
using valnetor;

public partial class mm4
{
    /// <summary>
    /// Queues the skill action through command_set. The command number and the last argument depend on the
    /// skill's use condition. Conditions 6 and 9 also rely on sub_act1 being set earlier in
    /// CheckSkillCondition.
    /// </summary>
    private static void SetSkillAction(int skillId, int skillLv)
    {
        // The first command_set argument is the command kind: 11 for conditions 6 and 9, 14 for 5,
        // 24, 28 and 32, 16 for 18, and 3 for every other condition.
        switch (DATA.SKIL_DATA[skillId].siyou_jyoken)
        {
            case 6:
                // sub_act1 holds the index that FindNextUsableWeapon returned in
                // CheckSkillCondition, so this call is only meaningful right after that check
                // returned 1 for the same cur_pno.
                command_set(11, btl_para[cur_pno].sub_act1, 0, skillId, skillLv, 0);
                break;
            case 9:
                // Condition 9 passes the fixed value 4 in the place where condition 6 passes
                // sub_act1.
                command_set(11, 4, 0, skillId, skillLv, 0);
                break;
            case 5:
            case 24:
            case 28:
            case 32:
                // The last argument is 0 when noriori is 1 and 1 otherwise. Condition 30 below
                // makes the same split.
                if (btl_para[cur_pno].noriori == 1)
                {
                    // RollWeighted fills the second argument, so two queued uses of the same skill
                    // can carry different values.
                    command_set(14, RollWeighted(), 0, skillId, skillLv, 0);
                }
                else
                {
                    command_set(14, RollWeighted(), 0, skillId, skillLv, 1);
                }
                break;
            case 18:
                command_set(16, 0, 0, skillId, skillLv, 1);
                break;
            case 30:
                if (btl_para[cur_pno].noriori == 1)
                {
                    // Condition 30 passes skillId as both the second and fourth arguments, where
                    // the other kind-3 cases put 0 in the fourth place.
                    command_set(3, skillId, 0, skillId, skillLv, 0);
                }
                else
                {
                    command_set(3, skillId, 0, skillId, skillLv, 1);
                }
                break;
            case 7:
            case 8:
            case 10:
            case 29:
                // Conditions 7, 8, 10 and 29 end with 0, while the default case ends with 1. Apart
                // from that last argument the two calls are the same.
                command_set(3, skillId, 0, 0, skillLv, 0);
                break;
            default:
                command_set(3, skillId, 0, 0, skillLv, 1);
                break;
        }
    }

    /// <summary>
    /// Returns 1 when the skill's siyou_jyoken condition holds for cur_pno, and 0 otherwise.
    /// Conditions that choose a target store that target's id in trg_id, and conditions 6 and 9
    /// store a slot index in sub_act1. SetSkillAction and the action it queues read these fields,
    /// so that call follows a 1 result directly. Conditions 0 and 23 fail in every case, while 30
    /// and any unlisted condition pass in every case.
    /// </summary>
    private static int CheckSkillCondition( int skillId )
    {
		// trg_id is cleared first, so a failed check, or a condition that picks no target, leaves
		// no id behind from an earlier skill.
		btl_para[ cur_pno ].trg_id = 0;

		switch( DATA.SKIL_DATA[ skillId ].siyou_jyoken )
		{
		case 6:
		case 9:

			// A result of -1 means nothing was found and the skill is rejected. Any other result
			// is kept in sub_act1.
			int up = FindNextUsableWeapon( cur_pno, 7, 11 );

			if( up != -1 )
			{
				btl_para[ cur_pno ].sub_act1 = (short) up;
				return (1);
			}
			else
			{
				return (0);
			}

		case 7:

			// A -1 from GetTankOrSelf fails the condition. Otherwise the test is hp below 100 on
			// that slot: hp 99 passes and hp 100 fails.
			int pno = GetTankOrSelf( cur_pno );
			if( pno != -1 )
			{
				if( btl_para[ pno ].hp < 100 )
				{
					return (1);
				}
				else
				{
					return (0);
				}
			}
			else
			{
				return (0);
			}

        case 16:
        case 18:

            // CollectTargetsFor fills trg_list with up to 23 slot indices, where -1 marks an unused entry. The first
            // match in that order becomes the target.
            BattleAi.CollectTargetsFor(cur_pno, 46);

            for (int j = 0; j < 23; j++)
            {
                if (trg_list[j] != -1)
                {
                    // A target qualifies when jyotai bit 1 is clear and hp is below hp_max. For
                    // example, hp 40 of 50 qualifies and hp 50 of 50 does not.
                    if ((btl_para[trg_list[j]].jyotai & 1U) == 0U && btl_para[trg_list[j]].hp < btl_para[trg_list[j]].hp_max)
                    {
                        btl_para[cur_pno].trg_id = btl_para[trg_list[j]].id;
                        return 1;
                    }
                }
            }
            return 0;

        case 12:

            // The targets are gathered with the same 46 argument as cases 16, 18 and 14. The test
            // below differs: it looks for any bit of mask 474 in jyotai.
            BattleAi.CollectTargetsFor(cur_pno, 46);

            for (int k = 0; k < 23; k++)
            {
                if (trg_list[k] != -1)
                {
                    int target;
                    // Types 1 and 2 are resolved to another slot through FindRider before their status is
                    // checked.
                    switch (btl_para[trg_list[k]].type)
                    {
                        case 0:
                            target = trg_list[k];
                            break;
                        case 1:
                        case 2:
                            target = FindRider(trg_list[k]);
                            break;
                        default:
                            target = -1;
                            break;
                    }
                    // An entry whose type is not 0, 1 or 2, or whose FindRider result is -1, is
                    // passed over and the scan continues.
                    if (target != -1 && (btl_para[target].jyotai & 474U) != 0U)
                    {
                        btl_para[cur_pno].trg_id = btl_para[target].id;
                        return 1;
                    }
                }
            }
            return 0;

        case 14:

            BattleAi.CollectTargetsFor(cur_pno, 46);

            for (int k = 0; k < 23; k++)
            {
                // This is the reverse of cases 16 and 18: the first target with jyotai bit 1 set
                // is picked, and hp is not checked.
                if (trg_list[k] != -1 && (btl_para[trg_list[k]].jyotai & 1U) != 0U)
                {
                    btl_para[cur_pno].trg_id = btl_para[trg_list[k]].id;
                    return 1;
                }
            }
            return 0;

        case 28:
        case 29:

            // Conditions 28 and 29 pass only when noriori is 1. For 28, SetSkillAction then uses 0
            // as its last argument.
            if (btl_para[cur_pno].noriori == 1 )
			{
				return(1);
			}
			else
			{
				return(0);
			}

		case 30:
			
			return(1);
			
		case 23:
		case 0:

			return(0);

		default:

			return(1);
		}
	}

    /// <summary>
    /// Runs a fighter's skill phase. mode 0 uses the fighter's own skills, and any other mode uses
    /// those of the slot returned by GetTankOrSelf. sk_cnt is the next skill slot to try, so the scan carries
    /// on from where it stopped on a later call. btcnt counts the uses left for the chosen skill.
    /// </summary>
    private static void SkillActionTask(int mode)
    {
        // charaId and partnerId remain 0 for types 1 and 2, so for those types the idle checks
        // below test id 0.
        int skillOwner = 0;
        int charaId = 0;
        int partnerId = 0;
        // This eligibility test also appears in NormalActionTask, IsAnyTaskRunning and
        // TurnActionProc. The slot must be alive (seizon nonzero), have none of the masked jyotai
        // bits set, and have act other than -2. A slot that fails gets task_no 7, which
        // RunActionTasks ignores and IsAnyTaskRunning treats as finished.
        if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 272629819U) == 0U && btl_para[cur_pno].act != -2)
        {
            switch (btl_para[cur_pno].type)
            {
                case 0:
                    charaId = (int)btl_para[cur_pno].id;
                    // partnerId is the id at the slot GetTankOrSelf returns, so a skill starts
                    // only when the fighter and that slot are both idle.
                    partnerId = (int)btl_para[GetTankOrSelf(cur_pno)].id;
                    break;
                case 1:
                case 2:
                    break;
                default:
                    // Types outside 0 to 2 skip the skill passes and go directly to task 6, the
                    // repeating normal action.
                    btl_para[cur_pno].task_no = 6;
                    return;
            }
            main_taiki_flg = 1;
            if (mode == 0)
            {
                skillOwner = cur_pno;
            }
            else
            {
                skillOwner = GetTankOrSelf(cur_pno);
            }
            // The slot's counters are copied into the globals for this step and written back at
            // the end, so they carry over to the next call for this slot.
            cur_btcnt = (int)btl_para[cur_pno].btcnt;
            cur_kodo_cnt = (int)btl_para[cur_pno].kodo_cnt;
            // A new skill is looked for only when no uses remain. Otherwise control jumps to the
            // action block below and uses the current skill once more.
            if (cur_btcnt == 0)
            {
                // While either side is still animating, turn_wait_flg is set to 1 and the step ends, so the
                // same task runs again later.
                if (IsIdleBTLM((byte)charaId, false) && IsIdleBTLM((byte)partnerId, false))
                {
                    int found = 0;
                    int skillCount = btl_para[skillOwner].skill_id.Length;
                    // The loop starts at the current sk_cnt and ends at the first usable skill or
                    // the end of the array. If sk_cnt already starts past the end, no skill is
                    // tried.
                    while ((int)btl_para[cur_pno].sk_cnt < skillCount)
                    {
                        if (btl_para[skillOwner].skill_id[(int)btl_para[cur_pno].sk_cnt] != 0)
                        {
                            // skil_inv_check turns the slot index into the skill id actually used.
                            // A result of 0 is treated like an empty slot.
                            int skillId = skil_inv_check(skillOwner, (int)btl_para[cur_pno].sk_cnt);
                            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!スキル行動処理3=pno:" + cur_pno);
                            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!スキル行動処理3=skil_id:" + skillId);
                            if (skillId != 0 && CheckSkillCondition(skillId) != 0)
                            {
                                // The level comes from skillOwner's skill_lv at the same index, so
                                // in mode 1 both the skill and its level belong to the
                                // GetTankOrSelf slot.
                                SetSkillAction(skillId, btl_para[skillOwner].skill_lv[(int)btl_para[cur_pno].sk_cnt]);
                                // cur_btcnt of 1 means the chosen skill acts once. The block after
                                // this loop uses that one use and then moves sk_cnt forward.
                                cur_btcnt = 1;
                                pc_skil_act_set((int)((byte)cur_pno));
                                cur_kodo_cnt = 0;
                                btl_para[cur_pno].hatudo_off = 0;
                                found = 1;
                                break;
                            }
                        }
                        // Only empty or failed slots advance sk_cnt here. On success the loop
                        // breaks before this line, and sk_cnt moves on only when the use count
                        // reaches 0.
                        btl_para[cur_pno].sk_cnt += 1;
                        if ((int)btl_para[cur_pno].sk_cnt >= skillCount)
                        {
                            break;
                        }
                    }
                    // When no skill from sk_cnt onward works, task_no goes up by one. From 2 it
                    // becomes 3, which starts the pass over the GetTankOrSelf slot's skills. From
                    // 4 it becomes 5, which starts the normal action.
                    if (found == 0)
                    {
                        int taskNo = btl_para[cur_pno].task_no;
                        btl_para[cur_pno].task_no = (byte)(taskNo + 1);
                        return;
                    }
                }
                else
                {
                    turn_wait_flg = 1;
                    return;
                }
            }
            // A skill use always has an atk_cnt of 1, whereas NormalActionTask rolls atk_cnt.
            btl_para[cur_pno].atk_cnt = 1;
            Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!スキル行動処理4s=pno:" + cur_pno);
            Btl_Act_Set(cur_pno, 0);
            Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!スキル行動処理4e=pno:" + cur_pno);
            // Example: right after a skill is picked, cur_btcnt is 1 and kodo_cnt is 0. This step
            // leaves cur_btcnt at 0 and kodo_cnt at 1, and moves sk_cnt past the used slot, so the
            // next call resumes the scan at the following slot.
            if (cur_btcnt > 0)
            {
                cur_kodo_cnt++;
                cur_btcnt--;
                btl_para[cur_pno].cutin = 0;
                if (cur_btcnt == 0)
                {
                    int skillIndex = (int)btl_para[cur_pno].sk_cnt;
                    btl_para[cur_pno].sk_cnt = (sbyte)(skillIndex + 1);
                    Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!スキル行動処理5=pno:" + cur_pno);
                }
            }
            else
            {
                cur_btcnt = 0;
            }
            // The values are written back as sbyte so the next call for this slot continues with
            // the same counters.
            btl_para[cur_pno].btcnt = (sbyte)cur_btcnt;
            btl_para[cur_pno].kodo_cnt = (sbyte)cur_kodo_cnt;
            return;
        }
        btl_para[cur_pno].task_no = 7;
    }

    /// <summary>
    /// Carries out a normal action for cur_pno once the animation for its charaId is idle. If the
    /// animation is busy it returns and changes nothing, so RunActionTasks retries on a later pass.
    /// The action count is rolled from fukusuu only when none remain, and atk_cnt is rolled from
    /// renzoku on every call. task_no is never changed on the eligible path.
    /// </summary>
    private static void NormalActionTask()
    {
        if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 272629819U) == 0U && btl_para[cur_pno].act != -2)
        {
            // countTable holds min/max pairs at index value*2: 1–1, 1–2, 2–2, 2–3, 3–3, 3–4, 4–4.
            // fukusuu and renzoku therefore have to be between 0 and 6, since index+1 must stay
            // within the 14 entries.
            int[] countTable = new int[]
            {
                1,
                1,
                1,
                2,
                2,
                2,
                2,
                3,
                3,
                3,
                3,
                4,
                4,
                4
            };
            int charaId;
            switch (btl_para[cur_pno].type)
            {
                case 0:
                    {
                        // For type 0 the animation that is waited on belongs to the slot
                        // GetActingIndex returns, not necessarily to cur_pno itself.
                        int owner = GetActingIndex(cur_pno);
                        charaId = (int)btl_para[owner].id;
                        break;
                    }
                default:
                    charaId = (int)btl_para[cur_pno].id;
                    break;
            }
            main_taiki_flg = 1;
            if (IsIdleBTLM((byte)charaId, false))
            {
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理3=pno:" + cur_pno);
                btl_para[cur_pno].voice = 0;
                // DecideConfusedAction runs before the counts are read, on every call for this
                // fighter.
                DecideConfusedAction(cur_pno);
                cur_btcnt = (int)btl_para[cur_pno].btcnt;
                cur_kodo_cnt = (int)btl_para[cur_pno].kodo_cnt;
                if (cur_btcnt == 0)
                {
                    // Example: fukusuu 3 gives index 6, so min is 2 and max is 3. RANSU_SET2 is
                    // called with 3-2+1 = 2, and the count is 2 plus that roll.
                    int index = (int)(btl_para[cur_pno].fukusuu * 2);
                    int add = RANSU_SET2(countTable[index + 1] - countTable[index] + 1);
                    cur_btcnt = countTable[index] + add;
                    pc_skil_act_set((int)((byte)cur_pno));
                    cur_kodo_cnt = 0;
                    Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理4=pno:" + cur_pno);
                }
                // atk_cnt is rolled again on every call, even while actions from an earlier roll
                // are still left.
                int renIndex = (int)(btl_para[cur_pno].renzoku * 2);
                int renAdd = RANSU_SET2(countTable[renIndex + 1] - countTable[renIndex] + 1);
                btl_para[cur_pno].atk_cnt = (byte)(countTable[renIndex] + renAdd);
                // main_taiki_flg is cleared just before Btl_Act_Set, while the busy path above
                // leaves it at 1.
                main_taiki_flg = 0;
                Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理5s=pno:" + cur_pno);
                Btl_Act_Set(cur_pno, 0);
                Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理5e=pno:" + cur_pno);
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理5=pno:" + cur_pno);
                AfterAttack(cur_pno);
                btl_para[cur_pno].btcnt = (sbyte)cur_btcnt;
                btl_para[cur_pno].kodo_cnt = (sbyte)cur_kodo_cnt;
                return;
            }
        }
        else
        {
            btl_para[cur_pno].task_no = 7;
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!行動処理end=pno:" + cur_pno);
        }
    }

    /// <summary>
    /// Returns 1 when any of the 23 slots passes the eligibility test and has a task_no other than
    /// 0 or 7. Phase 1 of TurnActionProc keeps calling RunActionTasks until this returns 0.
    /// </summary>
    private static int IsAnyTaskRunning()
    {
        for (int i = 0; i < 23; i++)
        {
            if (btl_para[i].seizon != 0 && (btl_para[i].jyotai & 272629819U) == 0U && btl_para[i].act != -2 && btl_para[i].task_no != 7 && btl_para[i].task_no != 0)
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// When m_btl_item or m_btl_kiri is set, the current turn_order step is skipped with the same
    /// resets phases 2 to 5 use for a slot they pass over. It then returns true so the caller stops
    /// handling that slot.
    /// </summary>
    private static bool CheckItemOrEscape()
    {
        if (BattleMMS.m_btl_item || BattleMMS.m_btl_kiri)
        {
            phase_step = 0;
            cur_btcnt = 0;
            turn_order_idx++;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Advances every slot's task by one step, setting cur_pno to each slot in turn. Tasks 1 and 3
    /// are entry states: they reset sk_cnt, move to 2 or 4, and start the skill scan at once. Tasks
    /// 1 and 2 use mode 0 (own skills), and 3 and 4 use mode 1 (the GetTankOrSelf slot's skills).
    /// Task 5 sets act to 1 and clears trg_id on every pass, while task 6 just repeats the normal
    /// action. Tasks 0, 7 and any other value do nothing.
    /// </summary>
    private static void RunActionTasks()
    {
        for (int i = 0; i < 23; i++)
        {
            cur_pno = i;
            switch (btl_para[i].task_no)
            {
                case 0:
                    break;
                case 1:
                    btl_para[cur_pno].sk_cnt = 0;
                    btl_para[cur_pno].task_no++;
                    SkillActionTask(0);
                    break;
                case 2:
                    SkillActionTask(0);
                    break;
                case 3:
                    btl_para[cur_pno].sk_cnt = 0;
                    btl_para[cur_pno].task_no = (byte)(btl_para[cur_pno].task_no + 1);
                    SkillActionTask(1);
                    break;
                case 4:
                    SkillActionTask(1);
                    break;
                case 5:
                    btl_para[cur_pno].act = 1;
                    btl_para[cur_pno].trg_id = 0;
                    NormalActionTask();
                    break;
                case 6:
                    NormalActionTask();
                    break;
            }
        }
    }
    
    /// <summary>
    /// The per-frame battle turn loop. turn_order lists the acting slots for each step turn_order_idx, with -1
    /// marking the end of a phase. turn_phase is the phase index, and turn_wait_flg set to 1 ends this call's loop.
    /// </summary>
    private static void TurnActionProc()
    {
        // Both flags are cleared on entry. The loop then repeats until some branch sets
        // turn_wait_flg, so a single call can move through several turn_order steps.
        turn_wait_flg = 0;
        main_taiki_flg = 0;
        if (btl_flg == 0)
        {
            turn_wait_flg = 0;
            while (turn_wait_flg == 0)
            {
                turn_wait_flg = 0;
                // These checks set turn_wait_flg but do not skip the rest of the body. The current
                // iteration still runs in full, and the loop stops after it unless a phase clears
                // the flag again.
                if (!IsIdleBTLMAll() || cmsg.btlmsg_stat() != 0)
                {
                    turn_wait_flg = 1;
                }
                // act_wait goes down by one per loop iteration, not per frame.
                if (act_wait > 0)
                {
                    act_wait--;
                    turn_wait_flg = 1;
                }
                // A -1 in turn_order marks the end of the current phase. The else branch at the
                // bottom handles that case.
                if (turn_order[turn_order_idx] != -1)
                {
                    // turn_order_timer and nakama_kisu_check move forward only while no fighter is
                    // partway through a multi-use action (cur_btcnt of 0).
                    if (cur_btcnt == 0)
                    {
                        turn_order_timer++;
                        nakama_kisu_check();
                    }
                    // Within a phase, a wait runs until turn_order_timer reaches turn_order_time[turn_order_idx]. Once all animations
                    // are idle the wait is cut short.
                    if (turn_order_timer < turn_order_time[turn_order_idx] && turn_phase != 0)
                    {
                        main_taiki_flg = 1;
                        if (IsIdleBTLMAll())
                        {
                            turn_order_timer = turn_order_time[turn_order_idx];
                            act_wait = 0;
                        }
                    }
                    else if (act_wait > 0)
                    {
                        main_taiki_flg = 1;
                        if (IsIdleBTLMAll())
                        {
                            turn_order_timer = turn_order_time[turn_order_idx];
                            act_wait = 0;
                        }
                    }
                    else
                    {
                        // cur_pno is taken from turn_order only here. In phases 0 and 1,
                        // RunActionTasks then reassigns it as it walks through the slots.
                        cur_pno = turn_order[turn_order_idx];
                        switch (turn_phase)
                        {
                            // Phase 0 starts each fighter in turn_order and also runs every task
                            // on each iteration, so fighters started earlier keep acting while
                            // later ones begin. A fighter starts only when its animation is idle
                            // and turn_order_timer has reached this step's time. Otherwise the
                            // timer goes up by one and the same step is tried again.
                            case 0:
                                if (cmsg.btlmsg_stat() == 0 || btl_wait == 0)
                                {
                                    // A nonzero extra_act_check result holds this step and ends
                                    // the loop, while RunActionTasks below still runs.
                                    if (extra_act_check(cur_pno) == 0)
                                    {
                                        if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 272629819U) == 0U && btl_para[cur_pno].act != -2)
                                        {
                                            byte type = btl_para[cur_pno].type;
                                            int charaId;
                                            switch (type)
                                            {
                                                case 0:
                                                    {
                                                        int owner = GetActingIndex(cur_pno);
                                                        charaId = (int)btl_para[owner].id;
                                                        break;
                                                    }
                                                default:
                                                    charaId = (int)btl_para[cur_pno].id;
                                                    break;
                                            }
                                            main_taiki_flg = 1;
                                            if (IsIdleBTLM((byte)charaId, false))
                                            {
                                                if (turn_order_timer >= turn_order_time[turn_order_idx])
                                                {
                                                    // Type 0 begins at task 1, the skill pass. Every
                                                    // other type begins at task 6, which skips task 5's
                                                    // reset of act and trg_id.
                                                    if (btl_para[cur_pno].type == 0)
                                                    {
                                                        btl_para[cur_pno].task_no = 1;
                                                    }
                                                    else
                                                    {
                                                        btl_para[cur_pno].task_no = 6;
                                                    }
                                                    SetBattleSpeed();
                                                    turn_order_idx++;
                                                }
                                                else
                                                {
                                                    turn_order_timer++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An ineligible fighter gets act -2, which makes every
                                            // later eligibility test fail for it. The mask
                                            // 4294967279 clears only the jyotai bit with value 16.
                                            btl_para[cur_pno].act = -2;
                                            btl_para[cur_pno].jyotai &= 4294967279U;
                                            cur_btcnt = 0;
                                            turn_order_idx++;
                                        }
                                    }
                                    else
                                    {
                                        turn_wait_flg = 1;
                                    }
                                }
                                // This runs on each phase-0 iteration whether or not a new fighter
                                // was started.
                                RunActionTasks();
                                break;
                            case 1:
                                // Phase 1 only lets running tasks finish: the step moves on once
                                // IsAnyTaskRunning finds no active task.
                                if (IsAnyTaskRunning() == 1)
                                {
                                    RunActionTasks();
                                }
                                else
                                {
                                    phase_step = 0;
                                    cur_btcnt = 0;
                                    turn_order_idx++;
                                }
                                break;
                            case 2:
                                // Phases 2 to 4 clear turn_wait_flg again, so the busy and
                                // act_wait checks at the top do not end the loop while these
                                // phases run.
                                turn_wait_flg = 0;
                                if (CheckItemOrEscape())
                                {
                                    break;
                                }
                                // jyotai_damage_set is called only for a living slot without
                                // jyotai bit 1. Any other slot's step is skipped. turn_order_idx
                                // is not advanced here after the call.
                                if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 1U) == 0U)
                                {
                                    jyotai_damage_set(cur_pno);
                                }
                                else
                                {
                                    phase_step = 0;
                                    cur_btcnt = 0;
                                    turn_order_idx++;
                                }
                                break;
                            case 3:
                                turn_wait_flg = 0;
                                if (CheckItemOrEscape())
                                {
                                    break;
                                }
                                if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 1U) == 0U)
                                {
                                    // Phase 3 uses the same test as phase 2 but calls
                                    // turn_end_proc.
                                    turn_end_proc(cur_pno);
                                }
                                else
                                {
                                    phase_step = 0;
                                    cur_btcnt = 0;
                                    turn_order_idx++;
                                }
                                break;
                            case 4:
                                turn_wait_flg = 0;
                                if (CheckItemOrEscape())
                                {
                                    break;
                                }
                                // Phase 4 is the reverse case: it acts only on a type-0 slot with
                                // seizon 0 and no other than -1. When act_zokusei is 15 it sets
                                // the wait flag and does not advance.
                                if (btl_para[cur_pno].seizon == 0 && btl_para[cur_pno].type == 0 && btl_para[cur_pno].no != -1)
                                {
                                    if (btl_para[cur_pno].act_zokusei != 15)
                                    {
                                        ridatu_fukki_start(cur_pno);
                                    }
                                    else
                                    {
                                        turn_wait_flg = 1;
                                    }
                                }
                                else
                                {
                                    phase_step = 0;
                                    cur_btcnt = 0;
                                    turn_order_idx++;
                                }
                                break;
                            case 5:
                                if (!CheckItemOrEscape())
                                {
                                    // Phase 5 calls nakama_act_set for a living slot without
                                    // jyotai bit 1, and otherwise skips the step.
                                    if (btl_para[cur_pno].seizon != 0 && (btl_para[cur_pno].jyotai & 1U) == 0U)
                                    {
                                        nakama_act_set(cur_pno);
                                        break;
                                    }
                                    phase_step = 0;
                                    cur_btcnt = 0;
                                    turn_order_idx++;
                                    break;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // At the end of a phase, the next phase begins only when all animations are
                    // idle. When turn_phase is 4 the turn finishes instead: the menu is set,
                    // btl_sub_step is advanced and btl_win_check runs. Otherwise turn_phase goes
                    // up by one and phase_init runs.
                    main_taiki_flg = 1;
                    if (IsIdleBTLMAll())
                    {
                        if (turn_phase == 4)
                        {
                            Btl_Menu_Set(true);
                            btl_sub_step++;
                            btl_win_check();
                            return;
                        }
                        turn_phase++;
                        phase_init();
                    }
                }
            }
            return;
        }
        // When btl_flg is nonzero no turn step runs. The call only sets main_taiki_flg and
        // advances btl_sub_step.
        main_taiki_flg = 1;
        btl_sub_step++;
    }

    public void lvup_syori(int pno, int value, byte kind, int count)
    {
    }

	public static bool item_cate_car_check( ushort itemNo )
	{
        return true;
	}

    public static int takara_nioi_check()
    {
        int result = 0;
        return result;
    }

    public static void baio_tank_lvup_syori(int tankNo, int value)
    {
    }

    /// <summary>
    /// Counts the in_mons entries among the first 11 that have a nonzero no and hikisu of at least
    /// 1. kinds is how many entries qualify, and total is the sum of their hikisu. Each match
    /// overwrites temp value 13 with that monster's name, so the name of the last counted entry is
    /// what remains.
    /// </summary>
    public static int in_mons_check()
    {
        int kinds = 0;
        int total = 0;
        for (int i = 0; i < 11; i++)
        {
            if (DATA.in_mons[i].hikisu >= 1 && DATA.in_mons[i].no != 0)
            {
                kinds++;
                total += DATA.in_mons[i].hikisu;
                SetTempValue(13, new GDCMonData((int)DATA.in_mons[i].no).Name());
            }
        }
        // total is tested first, so a single kind with one member returns 1, not 2. Example: one
        // entry with hikisu 3 gives total 3 and kinds 1, so the result is 2. No qualifying entries
        // give 0.
        if (total == 1)
        {
            return 1;
        }
        if (kinds == 1)
        {
            return 2;
        }
        if (kinds >= 2)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Shows the opening message once the delay in start_msg_wait runs out. Setting start_msg_wait to -999 marks it as
    /// done. sensei_flg 1 and 2 set btl_step to 8 and 7 respectively instead of 6, and flag 2 waits
    /// until start_msg_wait reaches -6.
    /// </summary>
    private static void BattleStartMessage()
    {
        // While start_msg_wait is positive, each call just counts it down. -999 marks the message
        // as shown.
        if (start_msg_wait > 0)
        {
            start_msg_wait--;
            return;
        }
        if (Encount.sensei_flg == 1)
        {
            if (btl_event_no == 48)
            {
                sys_msgU(448);
            }
            else
            {
                switch (in_mons_check())
                {
                    case 1:
                        sys_msgU(104);
                        break;
                    case 2:
                        sys_msgU(105);
                        break;
                    case 3:
                        sys_msgU(106);
                        break;
                }
            }
            // With sensei_flg 1, slots 0 to 12 get act -2, which makes them fail the eligibility
            // test used by the turn loop.
            btl_step = 8;
            start_msg_wait = -999;
            for (int i = 0; i < 13; i++)
            {
                btl_para[i].act = -2;
            }
            return;
        }
        if (Encount.sensei_flg == 2)
        {
            // Example: arriving with start_msg_wait at 0, the calls at 0 through -5 only decrement
            // it, and the seventh call shows the message.
            if (start_msg_wait <= -6)
            {
                switch (in_mons_check())
                {
                    case 1:
                        sys_msgU(107);
                        break;
                    case 2:
                        sys_msgU(108);
                        break;
                    case 3:
                        sys_msgU(109);
                        break;
                }
                btl_step = 7;
                start_msg_wait = -999;
                return;
            }
            start_msg_wait--;
            return;
        }
        else
        {
            // Listed event numbers choose a fixed message. Any other event chooses one from
            // MonsHaichi_Check and then from in_mons_check.
            switch (btl_event_no)
            {
                case 12:
                case 41:
                    {
                        int monsCheck = in_mons_check();
                        if (monsCheck == 1)
                        {
                            sys_msgU(101);
                        }
                        else
                        {
                            sys_msgU(423);
                        }
                        break;
                    }
                case 11:
                    sys_msgU(450);
                    break;
                case 13:
                case 14:
                case 54:
                    sys_msgU(459);
                    break;
                case 15:
                    // Event 15 sets temp value 13 directly from in_mons[0] instead of taking it
                    // from in_mons_check.
                    SetTempValue(13, new GDCMonData((int)DATA.in_mons[0].no).Name());
                    sys_msgU(101);
                    break;
                case 18:
                    sys_msgU(456);
                    break;
                case 30:
                    sys_msgU(448);
                    break;
                case 44:
                    sys_msgU(455);
                    break;
                case 48:
                    sys_msgU(449);
                    break;
                case 51:
                case 52:
                    {
                        // in_mons_check is called here only for its effect on temp value 13, and
                        // its result is discarded.
                        in_mons_check();
                        sys_msgU(101);
                        break;
                    }
                case 56:
                    sys_msgU(444);
                    break;
                default:
                    switch (MonsHaichi_Check())
                    {
                        case 1:
                            sys_msgU(118);
                            // This call has already passed the sensei_flg checks, so setting the
                            // flag here only affects code that reads it afterwards.
                            Encount.sensei_flg = 1;
                            break;
                        case 2:
                            sys_msgU(117);
                            break;
                        default:
                            switch (in_mons_check())
                            {
                                case 1:
                                    sys_msgU(101);
                                    break;
                                case 2:
                                    sys_msgU(102);
                                    break;
                                case 3:
                                    sys_msgU(103);
                                    break;
                            }
                            break;
                    }
                    break;
            }
            // This second switch adds a follow-up message for events 3, 47 and 67 on top of the
            // one chosen above.
            switch (btl_event_no)
            {
                case 3:
                    // Event 3 moves the camera to slot 1 before message 262 and sets the close
                    // camera after it.
                    Camera_Para_Set(ECAM.ECAM_ZENSIN, btl_para[1].id, 0);
                    msg_man_set(btl_para[1].no);
                    sys_msgU(262);
                    Camera_Para_Set(ECAM.ECAM_CLOSE, 0, 0);
                    break;
                case 47:
                case 67:
                    SetTempValue(13, new GDChara((int)btl_para[0].no).Name);
                    SetTempValue(0, new GDChara((int)btl_para[1].no).Name);
                    sys_msgU(274);
                    break;
            }
            btl_step = 6;
            start_msg_wait = -999;
            return;
        }
    }

    /// <summary>
    /// For a target with syuzoku 10, atk_dmg is raised to 250% with integer truncation: 40 becomes
    /// 100 and 41 becomes 102. Zero or negative damage is set to a flat 2 instead.
    /// </summary>
    private static void RaceDamageBonus()
    {
        if (btl_para[trg_idx].syuzoku == 10)
        {
            if (atk_dmg <= 0)
            {
                atk_dmg = 2;
                return;
            }
            atk_dmg = atk_dmg * 250 / 100;
        }
    }

    /// <summary>
    /// Final hit and damage step. atk_zokusei selects the element and indexes zokuseiFlag, so it must be 0
    /// to 8. The result goes to atk_dmg.
    /// </summary>
    private static void CalcHitDamage(int damage, int hit, int evade)
    {
        // zokuseiFlag gives, for each element, the attacker flg1 bit that doubles damage. Elements
        // 0, 7 and 8 map to 0, so those elements are never doubled by this check.
        byte[] zokuseiFlag = new byte[]
        {
            0,
            8,
            32,
            16,
            32,
            16,
            8,
            0,
            0
        };
        // Attacker jyotai bit 65536 halves hit, rounding down.
        if ((btl_para[atk_idx].jyotai & 65536U) != 0U)
        {
            hit /= 2;
        }
        switch (btl_para[atk_idx].type)
        {
            case 3:
            case 4:
            case 5:
                // Types 3 to 5 lose enmaku_hosei2 from hit, with a floor of 0.
                hit -= (int)btl_para[atk_idx].enmaku_hosei2;
                if (hit < 0)
                {
                    hit = 0;
                }
                break;
        }
        // Example: hit 50 and evade 30 give (50-30)*2 = 40. The clamp below keeps this value
        // within -75 to 75.
        int hitDiff = (hit - evade) * 2;
        dprintf("命中回避計算1:(%d-%d)*2=%d\n", new object[]
        {
            hit,
            evade,
            hitDiff
        });
        if (hitDiff >= 75)
        {
            hitDiff = 75;
        }
        else if (hitDiff <= -75)
        {
            hitDiff = -75;
        }
        dprintf("命中回避計算2:%d\n", new object[]
        {
            hitDiff
        });
        int rand = RANSU_SET2(40);
        rand += 80;
        dprintf("乱数:%d\n", new object[]
        {
            rand
        });
        // rate is the roll plus 80 plus hitDiff. With the example's 40 and a roll of 20, rate is
        // 140, so damage 100 becomes 140.
        int rate = rand + hitDiff;
        damage = damage * rate / 100;
        dprintf("ダメージ:%d\n", new object[]
        {
            damage
        });
        // When atk_zokusei is 1 and a status bit is set on the defender, damage is doubled.
        if (atk_zokusei == 1 && (btl_para[trg_idx].jyotai & 536870912U) != 0U)
        {
            damage *= 2;
            dprintf("ガソリン補正:%d\n", new object[]
            {
                damage
            });
        }
        // This doubling stacks with the one above, so both together multiply damage by 4.
        if ((btl_para[atk_idx].flg1 & zokuseiFlag[atk_zokusei]) != 0)
        {
            damage *= 2;
            dprintf("属性倍増補正:%d\n", new object[]
            {
                damage
            });
        }
        // Only positive damage is scaled by the defender's zokusei percentage for the element. For
        // example, 140 at 50 gives atk_dmg 70.
        if (damage <= 0)
        {
            atk_dmg = 0;
        }
        else
        {
            int resist = (int)btl_para[trg_idx].zokusei[atk_zokusei];
            atk_dmg = damage * resist / 100;
            dprintf("属性計算: (%d*%d)/100=%d\n", new object[]
            {
                damage,
                resist,
                atk_dmg
            });
        }
        // A nonzero guard_time sets atk_dmg to 0 no matter what was computed above.
        if (btl_para[trg_idx].guard_time != 0)
        {
            atk_dmg = 0;
            dprintf("ガード補正:%d\n", new object[]
            {
                damage
            });
        }
    }

    /// <summary>
    /// Returns min plus a random offset from RANSU_SET2(max-min+1). For example, min 10 and max 20
    /// call RANSU_SET2(11). When max is below min, the offset is 0 and min is returned.
    /// </summary>
    public static int teisu_keisan(int min, int max)
    {
        int rand;
        int value = max - min + 1;
        if (value >= 1)
        {
            rand = RANSU_SET2(value);
        }
        else
        {
            rand = 0;
        }
        value = min + rand;
        dprintf("定数ダメージ:%d～%d→%d\n", new object[]
        {
            min,
            max,
            value
        });
        return value;
    }

    /// <summary>
    /// Returns the slot's kaihi, halved with rounding down when jyotai bit 32768 is set, so 25
    /// becomes 12.
    /// </summary>
    public static int kaihi_set(int pno)
    {
        int result;
        if ((btl_para[pno].jyotai & 32768U) != 0U)
        {
            result = (int)(btl_para[pno].kaihi / 2);
        }
        else
        {
            result = (int)btl_para[pno].kaihi;
        }
        return result;
    }

    /// <summary>
    /// Damage from a fixed range: the rolled base plus teisu_dmg_hosei goes straight into
    /// CalcHitDamage. It skips the critical roll, the defense subtraction and the JOB_DATA scaling
    /// that AttackDamageCalc applies.
    /// </summary>
    private static void FixedDamageCalc(int min, int max)
    {
        int damage = mm4.teisu_keisan(min, max) + (int)btl_para[atk_idx].teisu_dmg_hosei;
        CalcHitDamage(damage, (int)(btl_para[atk_idx].meicyu + btl_para[atk_idx].meicyu2), mm4.kaihi_set(trg_idx));
    }

    /// <summary>
    /// Normal attack damage. rate is a percentage scale on the final damage. critical is the
    /// critical chance out of 100, where -1 means take the attacker's default. A nonzero evadeRate
    /// scales the defender's evasion as a percentage. The result is left in atk_dmg through
    /// CalcHitDamage.
    /// </summary>
    internal static void AttackDamageCalc(int rate, int critical, int evadeRate)
    {
        // raceGroup maps a syuzoku from 0 to 16 onto a JOB_DATA Value row from 0 to 4, so syuzoku
        // has to stay within 0 to 16.
        int[] raceGroup = new int[]
        {
            0,
            0,
            1,
            1,
            2,
            2,
            3,
            3,
            3,
            3,
            0,
            0,
            4,
            0,
            0,
            3,
            3
        };
        int hitRate = (int)(btl_para[atk_idx].meicyu + btl_para[atk_idx].meicyu2);
        int damage;
        switch (btl_para[atk_idx].type)
        {
            case 3:
            case 4:
            case 5:
                // Types 3 to 5 use attack power as it stands, and all other types get 125%. For
                // example, with atk_power = 80 a non-monster gets 80*125/100 = 100. This value is used
                // only when the hit is critical, because the non-critical path recomputes damage
                // further down.
                damage = atk_power;
                dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!会心攻撃力M:%d[%d]\n", new object[]
                {
                    atk_idx,
                    damage
                });
                break;
            default:
                damage = atk_power * 125 / 100;
                dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!会心攻撃力P:%d[%d]\n", new object[]
                {
                    atk_idx,
                    damage
                });
                break;
        }
        // -1 resolves to 0 for types 3 to 5 and to atk_kaisin for every other type.
        if (critical == -1)
        {
            switch (btl_para[atk_idx].type)
            {
                case 3:
                case 4:
                case 5:
                    critical = 0;
                    break;
                default:
                    critical = (int)atk_kaisin;
                    break;
            }
        }
        // baseCritical keeps the chance as it was before bonuses and acts as a floor after the
        // cap. For example, a critical of 90 passed in stays 90 even though the cap is 85.
        int baseCritical = critical;
        // flg2 bit 4 multiplies the chance by kaisin3 before the flat bonuses are added.
        if ((btl_para[atk_idx].flg2 & 4) != 0)
        {
            critical *= (int)btl_para[atk_idx].kaisin3;
        }
        if (btl_para[atk_idx].part_hakai != 0)
        {
            dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ウィークショット:%d[%d]\n", new object[]
            {
                atk_idx,
                (int)btl_para[atk_idx].part_hakai
            });
            // With part_hakai set, kaisin2 is added only when the target's MON_TYPE_DATA entry has
            // bit 2. Without part_hakai, kaisin1 and kaisin2 are both added.
            if ((MON_TYPE_DATA[(int)btl_para[trg_idx].syuzoku] & 2) != 0)
            {
                critical = critical + (int)btl_para[atk_idx].kaisin1 + (int)btl_para[atk_idx].kaisin2;
                dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ウィークショット対象機械:%d[%d]\n", new object[]
                {
                    atk_idx,
                    critical
                });
            }
            else
            {
                critical += (int)btl_para[atk_idx].kaisin1;
                dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ウィークショット対象機械でない:%d[%d]\n", new object[]
                {
                    atk_idx,
                    critical
                });
            }
        }
        else
        {
            critical = critical + (int)btl_para[atk_idx].kaisin1 + (int)btl_para[atk_idx].kaisin2;
            dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ノーマルショット:%d[%d]会心[%d]\n", new object[]
            {
                atk_idx,
                (int)btl_para[atk_idx].part_hakai,
                critical
            });
        }
        switch (btl_para[atk_idx].type)
        {
            case 3:
            case 4:
            case 5:
                break;
            default:
                // Types other than 3 to 5 also get the shared kaisin_hosei1 chance bonus.
                critical += mm4.kaisin_hosei1;
                // The global attack bonus changes atk_power itself, so it carries into the non-critical
                // subtraction below. It also stays in atk_power after this call returns.
                atk_power = (ushort)((int)atk_power * (mm4.kougeki_hosei + 100) / 100);
                break;
        }
        if (critical > 85)
        {
            critical = 85;
        }
        if (baseCritical > critical)
        {
            critical = baseCritical;
        }
        // syubi_type 12 on the target blocks critical hits entirely, overriding the baseCritical
        // floor as well.
        if (btl_para[trg_idx].syubi_type == 12)
        {
            critical = 0;
        }
        int rand = RANSU_SET2(100);
        kaisin_kind = 0;
        dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!会心チェック:%d<%d\n", new object[]
        {
            rand,
            critical
        });
        int evade;
        if (rand < critical)
        {
            // A critical hit ignores evasion and keeps the boosted damage worked out above,
            // without the defense subtraction. kaisin_kind is 1 for a critical hit and 3 for the
            // quadruple-damage variant, which only grp 1 defenders can take. Its chance is 10 plus
            // kaisin_hosei2 out of 100.
            evade = 0;
            kaisin_kind = 1;
            // Only a grp 1 defender gets the second roll. The factor of 4 applies to the boosted
            // damage computed at the top.
            if (btl_para[trg_idx].grp == 1)
            {
                rand = RANSU_SET2(100);
                if (rand < 10 + mm4.kaisin_hosei2)
                {
                    kaisin_kind = 3;
                    damage *= 4;
                }
            }
        }
        else
        {
            evade = mm4.kaihi_set(trg_idx);
            // evadeRate scales evasion as a percentage. For example, evade 40 with evadeRate 50
            // becomes 20.
            if (evadeRate != 0)
            {
                evade = evade * evadeRate / 100;
            }
            // Non-critical damage is attack minus half of defense, so it can go to zero or below.
            // For example, 100 - 150/2 = 25. CalcHitDamage then maps zero or less to atk_dmg = 0.
            damage = (int)atk_power - (int)(btl_para[trg_idx].syubi / 2);
            dprintf("ダメージ計算１:%d-(%d/2)=%d\n", new object[]
            {
                (int)atk_power,
                (int)btl_para[trg_idx].syubi,
                damage
            });
        }
        // An attacker of type 0 to 2 applies column 0 of its job's row for the target's race
        // group. For example, 50 at 120 becomes 60.
        if (btl_para[atk_idx].type == 0 || btl_para[atk_idx].type == 2 || btl_para[atk_idx].type == 1)
        {
            damage = damage * mm4.JOB_DATA[(int)btl_para[atk_idx].job].Value[(int)raceGroup[(int)btl_para[trg_idx].syuzoku]][0] / 100;
            dprintf("対種族補正0:d*%d/100)=%d\n", new object[]
            {
                mm4.JOB_DATA[(int)btl_para[atk_idx].job].Value[(int)raceGroup[(int)btl_para[trg_idx].syuzoku]][0],
                damage
            });
        }
        // A defender of type 0 to 2 applies column 1 of its own job's row for the attacker's race
        // group.
        if (btl_para[trg_idx].type == 0 || btl_para[trg_idx].type == 2 || btl_para[trg_idx].type == 1)
        {
            damage = damage * mm4.JOB_DATA[(int)btl_para[trg_idx].job].Value[(int)raceGroup[(int)btl_para[atk_idx].syuzoku]][1] / 100;
            dprintf("対種族補正1:d*%d/100)=%d\n", new object[]
            {
                mm4.JOB_DATA[(int)btl_para[atk_idx].job].Value[(int)raceGroup[(int)btl_para[trg_idx].syuzoku]][1],
                damage
            });
        }
        // rate scales the result as a percentage before the hit step. For example, 60 at 150
        // becomes 90.
        damage = damage * rate / 100;
        dprintf("倍率変換d*%d=%d\n", new object[]
        {
            rate,
            damage
        });
        CalcHitDamage(damage, hitRate, evade);
    }

    public static int hason_jyotai_check(int pno)
    {
        return 0;
    }

	/// <summary>
	/// Picks which part of trg_idx takes the hit. For types 5, 1 and 2, it builds a running weight
	/// over the 11 soubi_parts: CATEGO_T_SYASI adds 1 unless excludeChassis is 1, the TAIHOU
	/// categories add 2, the SE categories add 3, ENGINE, CUNIT and the KIJUU categories add 1, and
	/// other items add 0. It then returns the first part whose running total reaches the roll.
	/// Types 3 and 4 roll over the count of kodo entries instead. Any other type returns -1.
	/// </summary>
	public static int hidan_kayso_check( int excludeChassis )
	{
		int idx;
		int count;
		int weight;
		int tankNo;
        int[] partIdx = new int[11];
        int[] weightTbl = new int[11];
		GDCItemData item;
		GDTank tank;

		tank = null;

		switch( btl_para[ trg_idx ].type )
		{
		case 5:
		case 1:
		case 2:

			// A type 5 target never has its CATEGO_T_SYASI part weighted, whatever value is passed
			// in.
			if( btl_para[ trg_idx ].type == 5 )
			{
				excludeChassis = 1;
			}

			tankNo = (int) btl_para[ trg_idx ].no;
			tank = new GDTank( tankNo );
			
			// When part 0 has a DummyByte of 100 or more, the function returns 0 at once without
			// rolling.
			if( tank.soubi_parts[ 0 ].DummyByte >= 100 )
			{
				return(0);
			}
			
			count = 0;
			weight = 0;
			
			for( idx = 0; idx < 11; idx++ )
			{
				// Empty parts and parts with a DummyByte of 100 or more are left out, so partIdx
				// maps list positions back to soubi_parts indices.
				if( tank.soubi_parts[ idx ].no != 0 && tank.soubi_parts[ idx ].DummyByte < 100 )
				{
					item = new GDCItemData( (int) tank.soubi_parts[ idx ].no );
					
					switch( item.ItemType )
					{
					case ITEM_CATEGO.CATEGO_T_SYASI:
						
						if( excludeChassis != 1 )
						{
							weight = weight + 1;
						}
						break;
						
					case ITEM_CATEGO.CATEGO_T_TAIHOU:
					case ITEM_CATEGO.CATEGO_T_K_TAIHOU:
						
						weight = weight + 2;
						break;
						
					case ITEM_CATEGO.CATEGO_T_SE:
					case ITEM_CATEGO.CATEGO_T_K_SE:
						
						weight = weight + 3;
						break;
						
					case ITEM_CATEGO.CATEGO_T_ENGINE:
					case ITEM_CATEGO.CATEGO_T_CUNIT:
					case ITEM_CATEGO.CATEGO_T_KIJUU:
					case ITEM_CATEGO.CATEGO_T_K_KIJUU:
						
						weight = weight + 1;
						break;
					}

					// weightTbl holds running totals. Example: SYASI, TAIHOU and SE give 1, 3 and
					// 6, so a roll of 2 or 3 picks the TAIHOU part. A part that adds 0 shares the
					// previous total, and the earlier part wins because the scan stops at the
					// first total not below the roll.
					weightTbl[ count ] = weight;
					partIdx[ count ] = idx;
					
					count = count + 1;
				}
			}
			
			if( count != 0 )
			{
				weight = RANSU_SET2( weight + 1 );
				
				for( idx = 0; idx < count; idx++ )
				{
					if( weight <= weightTbl[ idx ] )
					{
						return(partIdx[ idx ]);
					}
				}
			}
			// When count is 0, or no total reaches the roll, control falls out of the switch and
			// the result is -1.
			break;
			
		case 3:
		case 4:
			
			count = 0;
			
			for( idx = 0; idx < 6; idx++ )
			{
				if( btl_para[ trg_idx ].kodo[ idx ].kodo_no != 0 )
				{
					count = count + 1;
				}
			}
			
			// The RANSU_SET2(count) roll itself is returned, not a kodo index found by looking it
			// up among the nonzero entries.
			idx = RANSU_SET2( count );
			
			return(idx);
		}
		
		return(-1);
	}
}
