/*
 * Chooses which action slot each battle entry uses, checks each slot's condition code, builds the
 * per-round action order, resolves attack targets, and sets hit counts and weapon slots for skill
 * and vehicle actions. Condition checks answer -1 for met or -2 for not met, and some return a
 * trg_list entry instead. kodo_kanou_check is the hub: it sets act's range with CollectTargetsFor,
 * runs CheckActCondition, and passes the answer to DecideTarget. DecideMonsterAct first probes the
 * slots in order and only then hands off to one of the kodo_ptn selectors. Those selectors retry
 * through kodo_kanou_check until it stops returning -2, keeping their position in the shared turn
 * field of btl_para.
 */
using UnityEngine;

public partial class mm4
{
	/// <summary>
	/// Returns -1 (condition met) or -2 (not met), the same pair every condition check here uses.
	/// Level 0 always passes; levels 1 to 3 fail once btl_turn_cnt passes 10, 4 and 5 respectively, and any
	/// other level fails.
	/// </summary>
	private static int CheckTurnCountAbove(int level)
	{
		switch (level)
		{
			case 0:
				return -1;
			case 1:
				if (btl_turn_cnt > 10)
				{
					return -1;
				}
				break;
			case 2:
				if (btl_turn_cnt > 4)
				{
					return -1;
				}
				break;
			case 3:
				if (btl_turn_cnt > 5)
				{
					return -1;
				}
				break;
		}
		return -2;
	}

	private static int ࣅ()
	{
		return -2;
	}

	/// <summary>
	/// Passes when flg1 of entry index shares any bit with flag; conditions 86 and 89 use it with
	/// 16384 and 32768.
	/// </summary>
	private static int CheckFlg1Bit(int index, int flag)
	{
		if ((btl_para[index].flg1 & flag) != 0)
		{
			return -1;
		}
		return -2;
	}

	/// <summary>
	/// Passes when bit 0 of the shared ezr value is set; no per-entry data is read.
	/// </summary>
	private static int ffi()
	{
		if ((ezr & 1) != 0)
		{
			return -1;
		}
		return -2;
	}

	/// <summary>
	/// Returns the first entry of trg_list whose flg1 has any bit of flag set, or -2 when none does.
	/// Slots holding -1 are skipped, not treated as the end of the list.
	/// </summary>
	private static int FindTargetWithFlg1(int flag)
	{
		for (int i = 0; i < 23; i++)
		{
			if (trg_list[i] != -1 && (btl_para[trg_list[i]].flg1 & flag) != 0)
			{
				return trg_list[i];
			}
		}
		return -2;
	}

	/// <summary>
	/// Picks the trg_list entry with the highest lv. The comparison is strict, so on a tie the earliest
	/// entry wins, and if every lv is 0 the result stays -2.
	/// </summary>
	private static int FindHighestLvTarget()
	{
		int maxLevel = 0;
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (trg_list[i] != -1 && maxLevel < btl_para[trg_list[i]].lv)
			{
				maxLevel = btl_para[trg_list[i]].lv;
				found = trg_list[i];
			}
		}
		return found;
	}

	/// <summary>
	/// Inverts CheckFlg1Bit: a set 32768 flag fails the check outright. With the flag clear, it passes only
	/// when btl_turn_cnt is above 4 and entry 13 is alive; otherwise the -2 from CheckFlg1Bit is returned.
	/// </summary>
	private static int ffj(int index)
	{
		int result = CheckFlg1Bit(index, 32768);
		if (result == -2)
		{
			if (btl_turn_cnt > 4 && btl_para[13].seizon == 1)
			{
				return -1;
			}
		}
		else
		{
			return -2;
		}
		return result;
	}

	/// <summary>
	/// Returns the first trg_list entry whose zokusei value for this attribute is 50 or lower, or -2
	/// when there is none.
	/// </summary>
	private static int FindLowZokuseiTarget(int attribute)
	{
		for (int i = 0; i < 23; i++)
		{
			if (trg_list[i] != -1 && btl_para[trg_list[i]].zokusei[attribute] <= 50)
			{
				return trg_list[i];
			}
		}
		return -2;
	}

	/// <summary>
	/// komochi holds the index of another entry, and 0 means none, so entry 0 can never be named
	/// here; the check passes when the named entry's act is -2.
	/// </summary>
	private static int CheckChildNoAct(int index)
	{
		if (btl_para[index].komochi != 0 && btl_para[(int)btl_para[index].komochi].act == -2)
		{
			return -1;
		}
		return -2;
	}

	/// <summary>
	/// Same scheme through oyamochi, passing when the named entry has the 8388608 bit of jyotai
	/// set; PC_anime_set skips entries carrying that same bit when it matches trg_id.
	/// </summary>
	private static int CheckParentSaiseiWait(int index)
	{
		if (btl_para[index].oyamochi != 0 && (btl_para[(int)btl_para[index].oyamochi].jyotai & 8388608u) != 0u)
		{
			return -1;
		}
		return -2;
	}

	/// <summary>
	/// Scans all 23 entries rather than trg_list, so it does not depend on the range set by
	/// CollectTargetsFor.
	/// </summary>
	private static int CheckAnyoneRiding()
	{
		for (int i = 0; i < 23; i++)
		{
			if (btl_para[i].seizon == 1 && btl_para[i].noriori != 0)
			{
				return -1;
			}
		}
		return -2;
	}

	/// <summary>
	/// Passes only when all four tank3 slots hold -1; the first slot with any other value fails the
	/// check at once.
	/// </summary>
	private static int CheckTank3Empty()
	{
		for (int i = 0; i < 4; i++)
		{
			if (tank3[i] != -1)
			{
				return -2;
			}
		}
		return -1;
	}

	private static int ffk()
	{
		return -2;
	}

	/// <summary>
	/// Entry 0 is skipped explicitly. Multiplying before dividing keeps the 60% threshold exact up
	/// to the final integer drop: hp_max 250 needs hp 150, and hp_max 7 gives 420/100 = 4.
	/// </summary>
	private static int FindHighHpTarget()
	{
		for (int i = 0; i < 23; i++)
		{
			int target = trg_list[i];
			if (target != -1 && target != 0 && btl_para[target].hp >= btl_para[target].hp_max * 60u / 100u)
			{
				return target;
			}
		}
		return -2;
	}

	private static int ffm()
	{
		return -2;
	}

	/// <summary>
	/// kind is not read, so conditions 107 and 108 get the same -2.
	/// </summary>
	private static int ffn(int kind)
	{
		return -2;
	}

	/// <summary>
	/// Looks only at entries 0 to 7 and passes on the first living one whose jyotai lacks bit 8.
	/// </summary>
	private static int CheckAnyPlayerAwake()
	{
		for (int i = 0; i < 8; i++)
		{
			if (btl_para[i].seizon == 1 && (btl_para[i].jyotai & 8u) == 0u)
			{
				return -1;
			}
		}
		return -2;
	}

	private static int CheckActCondition(int index, int condition)
	{
		int result;
		// Every table is indexed by chinou, so chinou must be 0 to 3. For example, chinou 2 with
		// condition 8 calls CheckHpBelow with 33. Through kodo_kanou_check, chinou 0 forces
		// condition 0, so entry 0 of these tables is not reached from there.
		int[] feeRate = new int[]
		{
			0,
			50,
			60,
			75
		};
		int[] ratioLow = new int[]
		{
			0,
			25,
			33,
			50
		};
		int[] ratioMid = new int[]
		{
			0,
			50,
			60,
			75
		};
		int[] ratioThird = new int[]
		{
			0,
			33,
			66,
			100
		};
		int[] feeRateHigh = new int[]
		{
			0,
			100,
			150,
			200
		};
		int[] ratioMin = new int[]
		{
			0,
			12,
			12,
			12
		};
		int[] chanceRise = new int[]
		{
			0,
			20,
			50,
			65
		};
		int[] chanceFall = new int[]
		{
			0,
			30,
			15,
			5
		};
		int[] countByWit = new int[]
		{
			0,
			2,
			3,
			4
		};
		// Conditions 81 and 91 leave this -2 in place and so always fail, while unlisted codes
		// such as 53 to 56, 68 and 112 to 114 fall to default and always pass.
		result = -2;
		switch (condition)
		{
			case 0:
				result = -1;
				break;
			case 1:
				result = BattleAi.CheckRetreat(index);
				break;
			case 2:
				result = BattleAi.CheckSkillMonster(index);
				break;
			case 3:
				result = BattleAi.FindGroundedTarget(index);
				break;
			case 4:
				result = BattleAi.GetAttacker(index);
				// Passes the result of GetAttacker on to SelectByIntelligence as both of the last two arguments.
				result = BattleAi.SelectByIntelligence(index, -1, result, result);
				break;
			case 5:
				result = BattleAi.FindTargetByType(index, 2);
				break;
			case 6:
				result = BattleAi.FindTargetByType(index, 1);
				break;
			case 7:
				result = BattleAi.CheckHpNotBelow(index, feeRate[(int)btl_para[index].chinou]);
				break;
			case 8:
				result = BattleAi.CheckHpBelow(index, ratioLow[(int)btl_para[index].chinou]);
				break;
			case 9:
				result = BattleAi.CheckHpBelow(index, ratioMid[(int)btl_para[index].chinou]);
				break;
			case 10:
				result = BattleAi.FindWeakTargetByType(index, 1);
				break;
			case 11:
				result = BattleAi.CheckOnlySameKindLeft(index);
				break;
			case 12:
				result = BattleAi.CheckOnlySameKindVisible(index);
				break;
			case 13:
				result = -1;
				break;
			case 14:
				result = BattleAi.FindSupplyTarget(index);
				break;
			case 15:
				result = BattleAi.FindTargetWithoutBarrier(index);
				break;
			case 16:
				result = -1;
				break;
			case 17:
				result = BattleAi.FindTargetWithoutSkillState(index);
				break;
			case 18:
				result = BattleAi.FindTargetWithoutSkillState(index);
				// Inverted test: only -1 becomes -2, and any other answer, -2 or a target index,
				// becomes -1.
				if (result == -1)
				{
					result = -2;
				}
				else
				{
					result = -1;
				}
				break;
			case 19:
				result = BattleAi.FindTargetWithoutAbilityState(index);
				break;
			case 20:
				result = BattleAi.FindTargetAccuracyNotMax(index);
				break;
			case 21:
				result = BattleAi.CheckAllTargetsStronger(index);
				break;
			case 22:
				result = -1;
				break;
			case 23:
				result = BattleAi.CheckNotBurrowed(index);
				break;
			case 24:
				result = BattleAi.FindTargetOfType(index, 1);
				break;
			case 25:
				result = BattleAi.FindTargetWithAccuracy(index);
				break;
			case 26:
				result = BattleAi.FindTargetEvasionNotMax(index);
				break;
			case 27:
				result = BattleAi.CheckBurrowed(index);
				break;
			case 28:
				result = BattleAi.FindRepairTarget(index);
				break;
			case 29:
				result = BattleAi.CheckTackle(index);
				break;
			case 30:
				result = BattleAi.CheckFlaggedHpLow(index);
				break;
			case 31:
				result = BattleAi.CheckAllTargetsWeaker(index);
				break;
			case 32:
				result = -1;
				break;
			case 33:
				// countByWit scales the count by chinou, for example chinou 3 passes 4.
				result = BattleAi.FindNthMonsterTarget(btl_para[index].no, countByWit[(int)btl_para[index].chinou]);
				break;
			case 34:
				result = BattleAi.CheckMonsterCountReached(btl_para[index].no, countByWit[(int)btl_para[index].chinou]);
				// If CheckMonsterCountReached finds nothing, the -2 stands; otherwise the result is replaced by the
				// check from GetAttacker.
				if (result != -2)
				{
					result = BattleAi.GetAttacker(index);
				}
				break;
			case 35:
				result = BattleAi.CheckChildAlive(index);
				break;
			case 36:
				result = BattleAi.CheckMonsterPresent(3);
				break;
			case 37:
				result = BattleAi.CheckRandomFail(chanceRise[(int)btl_para[index].chinou]);
				break;
			case 38:
				{
					int inverted;
					// The inverse of condition 35: it passes exactly when CheckChildAlive reports
					// -2.
					if (BattleAi.CheckChildAlive(index) == -2)
					{
						inverted = -1;
					}
					else
					{
						inverted = -2;
					}
					result = inverted;
					break;
				}
			case 39:
				result = BattleAi.FindWeakToElementTarget();
				break;
			case 40:
				result = BattleAi.CheckRandomFail(chanceFall[(int)btl_para[index].chinou]);
				break;
			case 41:
				result = BattleAi.CheckNoneBurning();
				break;
			case 42:
				result = BattleAi.CheckHpBelow(index, ratioThird[(int)btl_para[index].chinou]);
				break;
			case 43:
				result = BattleAi.FindTargetOfType(index, 2);
				break;
			case 44:
				result = BattleAi.CheckDefenseType(index, 11);
				break;
			case 45:
				result = BattleAi.CheckNotDefenseType(index, 11);
				break;
			case 46:
				result = BattleAi.FindTargetInState(index, 17);
				if (result == -2)
				{
					result = BattleAi.FindTargetInState(index, 14);
				}
				break;
			case 47:
				result = BattleAi.CheckHpNotBelow(index, feeRateHigh[(int)btl_para[index].chinou]);
				break;
			case 48:
				result = BattleAi.FindMountTarget(index, 0);
				break;
			case 49:
				result = BattleAi.CheckNoMountTarget(index, 0);
				break;
			case 50:
				result = BattleAi.CheckFlaggedHpHigh(index);
				break;
			case 51:
				result = BattleAi.FindWeakTargetByType(index, 2);
				break;
			case 52:
				result = BattleAi.CheckBurnByIntelligence(index);
				break;
			case 57:
				result = BattleAi.CheckProcessAlive(4);
				break;
			case 58:
				result = BattleAi.CheckProcessAlive(5);
				break;
			case 59:
				result = BattleAi.CheckProcessAlive(3);
				break;
			case 60:
				result = BattleAi.CheckMonsterPresent(12);
				break;
			case 61:
				result = BattleAi.CheckMonsterPresent(54);
				// Bitwise OR works as a logical OR on this pair: -1 | -2 is -1, while -2 | -2
				// stays -2, so the check passes if either monster number is present, as long as
				// both calls answer -1 or -2.
				result |= BattleAi.CheckMonsterPresent(10104);
				break;
			case 62:
				result = BattleAi.FindSpecialStateTarget();
				break;
			case 63:
				result = BattleAi.FindTargetByMonsterNo(10644);
				break;
			case 64:
				// result stays at -2 unless FindTargetByMonsterNo passes, and then it takes FindTargetByType's answer.
				if (BattleAi.FindTargetByMonsterNo(10644) == -1)
				{
					result = BattleAi.FindTargetByType(index, 2);
				}
				break;
			case 65:
				result = BattleAi.CheckFlagOff(index);
				break;
			case 66:
				result = BattleAi.GetAttackerUnlessGuarded(index);
				break;
			case 67:
				result = -2;
				// Passes only when both CheckChildAlive and CheckEnemyCount(2) fail.
				if (BattleAi.CheckChildAlive(index) == -2 && BattleAi.CheckEnemyCount(2) == -2)
				{
					result = -1;
				}
				break;
			case 69:
				result = BattleAi.FindWeakTargetByType(index, 16);
				break;
			case 70:
				result = BattleAi.AlwaysFalse();
				break;
			case 71:
				result = CheckParentSaiseiWait(index);
				break;
			case 72:
				result = BattleAi.CheckSpecialState(index);
				break;
			case 73:
				result = BattleAi.CheckEnemyCount(6);
				break;
			case 74:
				result = BattleAi.FindOtherEnemy(index);
				break;
			case 75:
				result = BattleAi.CheckPreemptive();
				break;
			case 76:
				result = BattleAi.CheckHpBelow(index, ratioMid[(int)btl_para[index].chinou]);
				// A chained AND: the count test replaces the answer only when the HP test has
				// passed.
				if (result == -1)
				{
					result = BattleAi.CheckMonsterCountBelow(btl_para[index].no, 2);
				}
				break;
			case 77:
				result = BattleAi.CheckMonsterPresent(128);
				break;
			case 78:
				result = BattleAi.CheckNotPreemptive();
				break;
			case 79:
				result = CheckAnyoneRiding();
				break;
			case 80:
				result = BattleAi.CheckTurnCount((int)btl_para[index].chinou);
				break;
			case 81:
				break;
			case 82:
				result = ࣅ();
				break;
			case 83:
				result = ࣅ();
				// Returning -1 here leaves DecideTarget uncalled, because kodo_kanou_check receives the value as it is.
				// Today ࣅ always returns -2, so this return is always taken.
				if (result == -2)
				{
					return -1;
				}
				result = BattleAi.CheckHpBelow(index, ratioMin[(int)btl_para[index].chinou]);
				break;
			case 84:
				result = BattleAi.FindTargetWithState(2);
				break;
			case 85:
				result = BattleAi.CheckMonsterPresent(110);
				break;
			case 86:
				result = CheckFlg1Bit(index, 16384);
				break;
			case 87:
				result = ffi();
				break;
			case 88:
				result = FindTargetWithFlg1(32768);
				break;
			case 89:
				result = ffj(index);
				break;
			case 90:
				result = FindLowZokuseiTarget(1);
				break;
			case 91:
				break;
			case 92:
				result = CheckChildNoAct(index);
				break;
			case 93:
				result = CheckTank3Empty();
				break;
			case 94:
				result = BattleAi.FindGuardingTarget(index);
				break;
			case 95:
				result = BattleAi.FindMountTarget(index, 4);
				break;
			case 96:
				result = FindHighestLvTarget();
				break;
			case 97:
				result = BattleAi.CheckNoOtherEnemy(index);
				break;
			case 98:
				result = BattleAi.CheckFlagSet();
				break;
			case 99:
				result = ffk();
				break;
			case 100:
				result = BattleAi.CheckCounterAction(index);
				break;
			case 101:
				result = FindHighHpTarget();
				break;
			case 102:
				result = BattleAi.CheckBurrowed(index);
				// Same chaining as condition 76: CheckShiny decides only once CheckBurrowed has
				// passed.
				if (result == -1)
				{
					result = BattleAi.CheckShiny(index);
				}
				break;
			case 103:
				result = BattleAi.CheckDamaged(index);
				break;
			case 104:
				result = BattleAi.CheckMissed(index);
				break;
			case 105:
				// Takes the level from chinou, so chinou 2 passes once btl_turn_cnt reaches 5, and
				// chinou 0 always passes.
				result = CheckTurnCountAbove(btl_para[index].chinou);
				break;
			case 106:
				result = ffm();
				break;
			case 107:
				result = ffn(0);
				break;
			case 108:
				result = ffn(1);
				break;
			case 109:
				result = BattleAi.CheckMonsterPresent(10193);
				break;
			case 110:
				result = BattleAi.CheckMonsterPresent(124);
				break;
			case 111:
				result = BattleAi.AlwaysFalseFor(index);
				break;
			case 115:
				result = BattleAi.FindDownedAlly();
				break;
			case 116:
				result = BattleAi.FindLowestHpTarget();
				break;
			case 117:
				result = CheckAnyPlayerAwake();
				break;
			default:
				// Unknown condition codes count as met.
				result = -1;
				break;
		}
		return result;
	}

	/// <summary>
	/// Checks whether the action in slot act can be used, and sets the range as a side effect
	/// through CollectTargetsFor before any check is made. When chinou is 0, the condition is forced to 0, so only
	/// the range and DecideTarget matter. Otherwise, an action whose tamakazu is 0 or whose kodo_jyotai is
	/// nonzero is rejected at once.
	/// </summary>
	private static int kodo_kanou_check(int index)
	{
		int condition;
		// act selects the slot in both kodo and kodo_jyotai, so every caller sets act before
		// calling; each selector below does exactly that.
		int actIndex = (int)btl_para[index].act;
		int kodoNo = (int)btl_para[index].kodo[actIndex].kodo_no;
		condition = (int)btl_para[index].kodo[actIndex].chino_no;
		int hani = BTL_ACT_DATA[kodoNo].hani;
		// This runs before any early return, because condition helpers such as FindTargetWithFlg1
		// and FindHighestLvTarget read the trg_list it fills.
		BattleAi.CollectTargetsFor(index, hani);
		if (btl_para[index].chinou == 0)
		{
			condition = 0;
		}
		else
		{
			if (btl_para[index].kodo[actIndex].tamakazu == 0)
			{
				return -2;
			}
			if (btl_para[index].kodo_jyotai[actIndex] != 0)
			{
				return -2;
			}
		}
		// The answer may be -1, -2 or a trg_list entry, and DecideTarget's value is what every
		// selector loop tests against -2.
		int result = CheckActCondition(index, condition);
		return BattleAi.DecideTarget(index, result);
	}

	/// <summary>
	/// Picks a uniformly random filled slot until one passes kodo_kanou_check. Slots are taken to be filled from 0
	/// with no gaps, ending at the first kodo_no of 0. If no slot can ever pass, this loops
	/// forever.
	/// </summary>
	private static void kodo_select_rand(int index)
	{
		int result = -2;
		while (result == -2)
		{
			int count = 0;
			// Counts filled slots up to the first kodo_no of 0, so a filled slot after an empty
			// one is never chosen.
			while (btl_para[index].kodo[count].kodo_no != 0)
			{
				count++;
			}
			btl_para[index].act = (sbyte)RANSU_SET(count);
			result = kodo_kanou_check(index);
		}
	}

	/// <summary>
	/// Weighted pick over the filled slots, with earlier slots more likely. For example, with three
	/// slots the total is 96+72+48 = 216; the roll is compared against the running sums 96, 168 and
	/// 216. It retries until kodo_kanou_check passes. At most six slots are used, because weights has six entries.
	/// </summary>
	private static void PickActWeighted(int index)
	{
		int[] weights = new int[]{96, 72, 48, 24, 12, 4};
		int total;
		int slot;
		int roll;
		int sum;
		int result = -2;
		while (result == -2)
		{
			total = 0;
			for (slot = 0; btl_para[index].kodo[slot].kodo_no != 0; slot++)
			{
				total += weights[slot];
			}
			roll = RANSU_SET(total);
			sum = 0;
			// A roll equal to a running sum goes to the earlier slot, so 96 picks slot 0 and 97
			// picks slot 1. A roll beyond all six sums picks nothing, and the outer loop rolls
			// again.
			for (slot = 0; slot < 6; slot++)
			{
				sum += weights[slot];
				if (roll <= sum)
				{
					btl_para[index].act = (sbyte)slot;
					result = kodo_kanou_check(index);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same weighted pick as PickActWeighted, with weights leaning more strongly toward slot 0.
	/// </summary>
	private static void kodo_select_front_heavy(int index)
	{
		// With two filled slots the total is 192, and slot 0 takes rolls up to 128, twice slot 1's
		// share.
		int[] weights = new int[]{128, 64, 32, 20, 10, 2};
		int total;
		int slot;
		int roll;
		int sum;
		int result = -2;
		while (result == -2)
		{
			total = 0;
			for (slot = 0; btl_para[index].kodo[slot].kodo_no != 0; slot++)
			{
				total += weights[slot];
			}
			roll = RANSU_SET(total);
			sum = 0;
			for (slot = 0; slot < 6; slot++)
			{
				sum += weights[slot];
				if (roll <= sum)
				{
					btl_para[index].act = (sbyte)slot;
					result = kodo_kanou_check(index);
					break;
				}
			}
		}
	}

	private static void PickActSlot0First(int index)
	{
		// Slot 0 is tried directly first, so its weight of -1 only matters in the retry, where it
		// shifts the running sums. With three slots the total is 191 and the sums are -1, 127 and
		// 191, so a roll of 0 to 127 picks slot 1.
		int[] weights = new int[]{-1, 128, 64, 32, 20, 12};
		int total;
		int slot;
		int roll;
		int sum;
		int result = -2;
		btl_para[index].act = 0;
		result = kodo_kanou_check(index);
		if (result == -2)
		{
			while (result == -2)
			{
				total = 0;
				for (slot = 0; btl_para[index].kodo[slot].kodo_no != 0; slot++)
				{
					total += weights[slot];
				}
				roll = RANSU_SET(total);
				sum = 0;
				for (slot = 0; slot < 6; slot++)
				{
					sum += weights[slot];
					if (roll <= sum)
					{
						btl_para[index].act = (sbyte)slot;
						result = kodo_kanou_check(index);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// turn lives in btl_para, so successive rounds walk the slots in order. For example, with
	/// slots 0 to 2 filled, passing on slot 2 leaves turn at 3, and the next call sees slot 3 empty
	/// and restarts at 0.
	/// </summary>
	private static void kodo_select_jyunban(int index)
	{
		int result = -2;
		while (result == -2)
		{
			if (btl_para[index].kodo[(int)btl_para[index].turn].kodo_no == 0)
			{
				btl_para[index].turn = 0;
			}
			btl_para[index].act = (sbyte)btl_para[index].turn;
			result = kodo_kanou_check(index);
			// turn advances even when the check fails, so the retry moves to the next slot instead
			// of retesting the same one.
			btl_para[index].turn += 1;
			if (btl_para[index].turn >= 6)
			{
				btl_para[index].turn = 0;
			}
		}
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!モンスター行動:" + (int)btl_para[index].act);
	}

	/// <summary>
	/// Treats slots as pairs starting at turn 0, 2 and 4; a roll of 176 or less takes the first of
	/// the pair, otherwise the second, out of a total of 256.
	/// </summary>
	private static void PickActInPairs(int index)
	{
		int total;
		int roll;
		int threshold;
		int result = -2;
		while (result == -2)
		{
			if (btl_para[index].kodo[(int)btl_para[index].turn].kodo_no == 0)
			{
				btl_para[index].turn = 0;
			}
			threshold = 176;
			total = threshold + 80;
			roll = RANSU_SET(total);
			if (roll <= threshold)
			{
				btl_para[index].act = (sbyte)btl_para[index].turn;
			}
			else
			{
				btl_para[index].act = (sbyte)(btl_para[index].turn + 1);
			}
			result = kodo_kanou_check(index);
			btl_para[index].turn += 2;
			if (btl_para[index].turn >= 6)
			{
				btl_para[index].turn = 0;
			}
		}
	}

	/// <summary>
	/// Walks the slots from 0 and stops at the first pass or before the first empty slot. Unlike
	/// the other selectors it can leave with result -2, with act on the last slot tried.
	/// </summary>
	private static void kodo_select_first(int index)
	{
		int slot = 0;
		int result = -2;
		while (result == -2)
		{
			btl_para[index].act = (sbyte)slot;
			result = kodo_kanou_check(index);
			slot++;
			if (btl_para[index].kodo[slot].kodo_no == 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// turn cycles 0 to 5. Turns 0 and 1 use the kodo_select_front_heavy weights, turns 2 and 3 use the PickActWeighted weights, and
	/// turns 4 and 5 use a uniform pick.
	/// </summary>
	private static void PickActByPhase(int index)
	{
		// Two rounds per phase, for example turn 3 gives phase 1 and the PickActWeighted weights.
		// turn is advanced here after the pick and is shared with the sequential and paired
		// selectors.
		int phase = (int)btl_para[index].turn / 2;
		if (phase != 0)
		{
			if (phase != 1)
			{
				kodo_select_rand(index);
			}
			else
			{
				PickActWeighted(index);
			}
		}
		else
		{
			kodo_select_front_heavy(index);
		}
		btl_para[index].turn += 1;
		if (btl_para[index].turn >= 6)
		{
			btl_para[index].turn = 0;
		}
	}

	private static void DecideMonsterAct(int index)
	{
		// SetTurnOrder clears act to -1 just before calling this, so either flag leaves the entry
		// with no chosen action.
		if (BattleMMS.m_btl_item)
		{
			return;
		}
		if (BattleMMS.m_btl_kiri)
		{
			return;
		}
		int result = -2;
		// Probe pass: it records whether any filled slot passes at all, and the selectors below
		// run only after one has.
		for (int slot = 0; slot < 6; slot++)
		{
			if (btl_para[index].kodo[slot].kodo_no != 0)
			{
				btl_para[index].act = (sbyte)slot;
				result = kodo_kanou_check(index);
				if (result != -2)
				{
					break;
				}
			}
		}
		if (result != -2)
		{
			// The selector overwrites the probe's act. A kodo_ptn outside 0 to 7 keeps the first
			// slot that passed in the probe.
			switch (btl_para[index].kodo_ptn)
			{
				case 0:
					kodo_select_rand(index);
					break;
				case 1:
					PickActWeighted(index);
					break;
				case 2:
					kodo_select_front_heavy(index);
					break;
				case 3:
					PickActSlot0First(index);
					break;
				case 4:
					kodo_select_jyunban(index);
					break;
				case 5:
					PickActInPairs(index);
					break;
				case 6:
					kodo_select_first(index);
					break;
				case 7:
					PickActByPhase(index);
					break;
			}
		}
		else
		{
			// -1 marks that no slot passed.
			btl_para[index].act = -1;
		}
	}

	/// <summary>
	/// Resets the action order. turn_order and turn_order_time hold the index and the speed roll of each entry that
	/// acts, and -1 in unused slots. They are then sorted by descending roll, with turn_order swapped
	/// alongside turn_order_time.
	/// </summary>
	private static void SetTurnOrder()
	{
		int i = 0;
		// All 24 slots are cleared, but only indices 0 to 22 are filled and sorted, so slot 23
		// stays -1.
		while (i < 24)
		{
			turn_order[i] = -1;
			turn_order_time[i] = -1;
			i++;
		}
		for (int j = 0; j < 23; j++)
		{
			int index = j;
			if (btl_para[index].seizon != 0)
			{
				// Per-round counters are reset only for entries with nonzero seizon; the others
				// keep their old values.
				btl_para[index].task_no = 0;
				btl_para[index].btcnt = 0;
				btl_para[index].kodo_cnt = 0;
				ushort bonus = 0;
				// Types 3 to 5 lose their kabau_i guard link at the start of every round.
				switch (btl_para[index].type)
				{
					case 3:
					case 4:
					case 5:
						btl_para[index].kabau_i = -1;
						break;
				}
				// chinou -1 keeps the act already set. Only chinou 0 picks an action here through
				// DecideMonsterAct, and every other value leaves act and next_act at -1.
				switch ((int)btl_para[index].chinou)
				{
					case -1:
						break;
					case 0:
						btl_para[index].act = -1;
						btl_para[index].next_act = -1;
						DecideMonsterAct(index);
						break;
					default:
						btl_para[index].act = -1;
						btl_para[index].next_act = -1;
						break;
				}
				switch (btl_para[index].type)
				{
					case 0:
					case 3:
					case 4:
					case 5:
						{
							// A type 3 entry is left out of the order on turn 1 when sensei_flg is
							// 2, so its turn_order slot stays -1.
							if (btl_para[index].type == 3 && Encount.sensei_flg == 2 && btl_turn_cnt == 1)
							{
								break;
							}
							turn_order[index] = index;
							// The roll is evenly spread over half to 2*half of CalcUpParam(index, 3)
							// (assuming RANSU_SET3(n) returns 0 to n-1). For example, a value of
							// 41 gives half 20 and a roll from 20 to 40. bonus is always 0.
							int half = (int)CalcUpParam(index, 3) / 2;
							turn_order_time[index] = RANSU_SET3(half + 1) + bonus + half;
							break;
						}
					case 6:
						{
							// A type 6 entry joins the order only when entry 8 has chinou 16;
							// otherwise it stays out with -1.
							if (btl_para[8].chinou == 16)
							{
								turn_order[index] = index;
								int half = (int)CalcUpParam(index, 3) / 2;
								turn_order_time[index] = RANSU_SET3(half + 1) + bonus + half;
							}
							break;
						}
				}
			}
		}
		// Exchange sort by descending turn_order_time. Entries left at -1 sink behind rolls of 0
		// or more, and turn_order moves in step so each index stays beside its roll.
		for (int k = 0; k < 22; k++)
		{
			for (int l = k + 1; l < 23; l++)
			{
				if (turn_order_time[k] < turn_order_time[l])
				{
					int swap = turn_order_time[l];
					turn_order_time[l] = turn_order_time[k];
					turn_order_time[k] = swap;
					swap = turn_order[l];
					turn_order[l] = turn_order[k];
					turn_order[k] = swap;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the target. An enemy-side target (grp nonzero) hit by a group-0 attacker is swapped
	/// for its living kabau_i guard. Otherwise a fresh target is searched from trg_list, where trg_list[0] is
	/// the first candidate.
	/// </summary>
	public static void PC_anime_set(int index)
	{
		sbyte target = -1;
		// A trg_id of 0 means no target, and that skips the match search.
		if (btl_para[index].trg_id != 0)
		{
			for (int i = 0; i < 23; i++)
			{
				// Matches by id rather than by index, skipping entries with the 8388608 jyotai
				// bit; the first match ends the search whether or not a guard steps in.
				if (btl_para[i].seizon != 0 && (btl_para[i].jyotai & 8388608u) == 0u && btl_para[i].id == btl_para[index].trg_id)
				{
					target = (sbyte)i;
					dprintf("かばうチェック:%d\n", new object[]
					{
						target
					});
					if (btl_para[(int)target].kabau_i != -1)
					{
						int cover = (int)btl_para[(int)target].kabau_i;
						if (btl_para[cover].seizon == 1 && btl_para[(int)target].grp != 0 && btl_para[index].grp == 0)
						{
							target = (sbyte)cover;
							// trg_id is rewritten to the guard, so later steps aim at the guard;
							// message 96 is shown for it.
							btl_para[index].trg_id = btl_para[(int)target].id;
							ShowBattleMessage((int)target, 1, 96);
						}
					}
					break;
				}
			}
		}
		if (target == -1)
		{
			dprintf("ターゲットがいないのでさがす\n", new object[0]);
			// Fills trg_list from the attack's range and the kyori of atk_no, and the first entry
			// becomes the new target.
			BattleAi.CollectTargets(index, btl_para[index].atk_hani, BTL_ATK_DATA[(int)btl_para[index].atk_no].kyori);
			if (trg_list[0] != -1)
			{
				btl_para[index].trg_id = btl_para[trg_list[0]].id;
				dprintf("ターゲット= %d\n", new object[]
				{
					btl_para[index].trg_id
				});
			}
			else
			{
				btl_para[index].trg_id = 0;
				dprintf("ターゲットがいない！\n", new object[0]);
			}
		}
		// anime_set runs only with a target; otherwise message 7 is shown, except during event 25.
		if (btl_para[index].trg_id != 0)
		{
			anime_set(index, 0, pc_rush_flg);
			return;
		}
		if (btl_event_no != 25)
		{
			ShowBattleMessage(index, 0, 7);
			dprintf("すでに敵がいない！\n", new object[0]);
		}
	}

	private static int ffv(int index, int value)
	{
		return 0;
	}

	private static int skil_siyou_check(int skill, int index)
	{
		return 1;
	}

	/// <summary>
	/// Sets up player skills. Its main output is cur_btcnt, the number of hits, which is set per kodo_f.
	/// Case 1 becomes a normal attack and gets no cut-in. Case 8 and case 14 may return early with
	/// act -2 and no cut-in.
	/// </summary>
	private static void pc_skil_act_set(int index)
	{
		// cutin is cleared before the type switch, so entries of type 3 and up end with no cut-in
		// and no other change.
		btl_para[index].cutin = 0;
		switch (btl_para[index].type)
		{
			case 0:
			case 1:
			case 2:
				{
					int skill = (int)btl_para[index].sub_act1;
					dprintf("処理０：sub_act1:%d\n", new object[]
					{
						btl_para[index].sub_act1
					});
					dprintf("処理０：sub_act3:%d\n", new object[]
					{
						btl_para[index].sub_act3
					});
					dprintf("処理１：プレイヤーインデックス:%d,特技№:%d\n", new object[]
					{
						index,
						btl_para[index].sub_act1
					});
					// act is captured here, so the default branch tests the original action even
					// after a case rewrites btl_para act to 1 or 11.
					int act = (int)btl_para[index].act;
					int level = (int)btl_para[index].lv_d;
					btl_para[index].kaisin0 = 4;
					switch (act)
					{
						// A normal attack: it forces two hits and lv_d 0, then jumps to default,
						// where act 1 skips the cut-in.
						case 1:
							{
								cur_btcnt = 2;
								btl_para[index].sub_act1 = 4;
								btl_para[index].sub_act2 = 0;
								btl_para[index].sub_act3 = 6;
								btl_para[index].noriori_f = 0;
								valnetor.GDChara chara = new valnetor.GDChara((int)btl_para[index].no);
								level = 0;
								btl_para[index].lv_d = (byte)level;
								Debug.LogWarning("通常攻撃する！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！初期処理:" + (int)btl_para[index].sub_act1);
								goto default;
							}
						case 11:
						case 14:
							// Cases 11 and 14 read the skill from sub_act3 instead of sub_act1,
							// then share case 15's path.
							skill = (int)btl_para[index].sub_act3;
							if (skil_siyou_check(skill, index) == 0)
							{
								btl_para[index].act = -2;
							}
							goto case 15;
						case 15:
						case 3:
							// Use conditions 6 to 10 require the entry to be riding. act becomes
							// -2, but the steps below still run.
							switch (DATA.SKIL_DATA[skill].siyou_jyoken)
							{
								case 6:
								case 7:
								case 8:
								case 9:
								case 10:
									if (btl_para[index].noriori == 0)
									{
										btl_para[index].act = -2;
									}
									break;
							}
							dprintf("処理２：プレイヤーインデックス:%d,特技№:%d\n", new object[]
							{
								index,
								btl_para[index].sub_act1
							});
							switch (DATA.SKIL_DATA[skill].kodo_f)
							{
								case 1:
								case 2:
								case 3:
								case 4:
								case 5:
									{
										// The base hit count is kodo_f, and a nonzero level value
										// replaces it with a percentage roll for one more hit. For
										// example, kodo_f 3 with a level count of 0 stays at 3,
										// while a count of 4 with a lucky roll gives 5.
										cur_btcnt = (int)DATA.SKIL_DATA[skill].kodo_f;
										int count = lvdata_set(skill, level, 0);
										if (count != 0)
										{
											cur_btcnt = count;
											int roll = RANSU_SET(100);
											if (roll < lvdata_set(skill, level, 1))
											{
												cur_btcnt++;
											}
										}
										Debug.Log(string.Concat(new object[]
										{
											"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!特技初期行動回数セット no:",
											index
										}));
										Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!特技初期行動回数セット btl_cnt:" + cur_btcnt);
										break;
									}
								case 6:
									cur_btcnt = 2;
									btl_para[index].sub_act1 = 4;
									btl_para[index].act = 11;
									dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!全門発射用ボイスセット:%d,%d\n", new object[]
									{
										index,
										skill
									});
									break;
								case 7:
									{
										// Each row sums to 100 and is chosen by the level value.
										// Row 2 gives two hits for rolls up to 20, three up to 70
										// and four up to 100.
										byte[][] chanceTable = new byte[][]
										{
											new byte[]
											{
												35,
												55,
												10
											},
											new byte[]
											{
												25,
												60,
												15
											},
											new byte[]
											{
												20,
												50,
												30
											},
											new byte[]
											{
												15,
												40,
												45
											},
											new byte[]
											{
												5,
												30,
												65
											}
										};
										byte[] counts = new byte[]
										{
											2,
											3,
											4
										};
										int roll = RANSU_SET2(100);
										int sum = 0;
										int row = lvdata_set(skill, level, 1);
										int i = 0;
										while (i < 3)
										{
											sum += (int)chanceTable[row][i];
											if (roll <= sum)
											{
												cur_btcnt = (int)counts[i];
												break;
											}
											i++;
										}
										break;
									}
								case 8:
									if (skil_siyou_check(skill, index) == 0)
									{
										btl_para[index].act = -2;
										return;
									}
									btl_para[index].act = 11;
									// sub_act1 is copied into sub_act3 before sub_act1 is
									// overwritten with -1, so this order matters.
									btl_para[index].sub_act3 = (ushort)btl_para[index].sub_act1;
									cur_btcnt = 2;
									btl_para[index].sub_act1 = -1;
									break;
								case 9:
									btl_para[index].act = 12;
									btl_para[index].act_cnt = 0;
									cur_btcnt = (int)btl_para[index].sub_act2;
									break;
								case 10:
									cur_btcnt = RANSU_SET(3) + 2;
									break;
								case 11:
									cur_btcnt = 2;
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 1;
									break;
								case 12:
									cur_btcnt = 3;
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 1;
									break;
								case 13:
									{
										btl_para[index].act = 11;
										btl_para[index].sub_act3 = (byte)btl_para[index].sub_act1;
										cur_btcnt = 2;
										btl_para[index].sub_act1 = -1;
										int roll = RANSU_SET(100);
										// Starts from two hits, and a roll under the level value
										// adds a third.
										if (roll < lvdata_set(skill, level, 0))
										{
											cur_btcnt++;
										}
										break;
									}
								case 14:
									if (skil_siyou_check(skill, index) == 0)
									{
										btl_para[index].act = -2;
										return;
									}
									btl_para[index].act = 11;
									btl_para[index].sub_act3 = (byte)btl_para[index].sub_act1;
									cur_btcnt = 3;
									btl_para[index].sub_act1 = 0;
									break;
								case 16:
									cur_btcnt = 4;
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 1;
									btl_para[index].sub_act2 = 2;
									break;
								case 17:
									cur_btcnt = 5;
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 1;
									btl_para[index].sub_act2 = 2;
									break;
								case 18:
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 1;
									btl_para[index].sub_act2 = 1;
									break;
								case 19:
									btl_para[index].sub_act1 = 5;
									btl_para[index].act = 11;
									btl_para[index].sub_act2 = 2;
									break;
							}
							// Every case except the early returns reaches default, so the cut-in
							// comes from the skill read at the start unless the original act was
							// 1.
							goto default;
						default:
							if (act != 1)
							{
								btl_para[index].cutin = (ushort)cutin_id_set(skill);
							}
							break;
					}
					break;
				}
		}
	}

	private static int FindNextUsableWeapon(int index, int directionMask, int limit = 11)
	{
		// Indexed by the weapon's housin, and each entry is a bit set matched against
		// directionMask. For example, housin 4 gives 3, which matches masks 1 and 2 but not 4.
		byte[] directionBits = new byte[]
		{
			0,
			1,
			1,
			1,
			3,
			5,
			2,
			3,
			6,
			7,
			4,
			4,
			4,
			4,
			4,
			4,
			6,
			5,
			4
		};
		int vehicle = GetTankOrSelf(index);
		int no = btl_para[GetTankOrSelf(index)].no;
		// The search begins after the current slot in sub_act1 and stops below limit, so sub_act1
		// 6 with limit 11 checks slots 7 to 10.
		int slot = (int)btl_para[index].sub_act1;
		int found = -1;
		valnetor.GDTank tank = new valnetor.GDTank(no);
		for (slot++; slot < limit; slot++)
		{
			if (tank.soubi_parts[slot].no != 0)
			{
				GDCItemData item = new GDCItemData((int)tank.soubi_parts[slot].no);
				if (item.IsST_HEIKI() && ((int)directionBits[(int)item.GetST_HEIKI().housin] & directionMask) != 0 && tank.soubi_parts[slot].DummyByte < 100)
				{
					int tokusei = (int)item.GetST_HEIKI().tokusei;
					int fieldRange = (int)DATA.btlfld[bt_bg].range;
					int distance = BTL_ATK_DATA[tokusei].kyori;
					if (GetNoTarget(fieldRange, distance) == -1)
					{
						found = slot;
						break;
					}
				}
			}
		}
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!使用可能武器=sw:" + found);
		return found;
	}

	private static int doji_hassya_check(int weaponType, int index)
	{
		int result = -1;
		// Maps each weapon type to a direction mask and slot limit; unlisted types return -1
		// without searching.
		switch (weaponType)
		{
			case 69:
			case 5:
			case 6:
				result = FindNextUsableWeapon(index, 7, 11);
				break;
			case 64:
				result = FindNextUsableWeapon(index, 1, 11);
				break;
			case 65:
				result = FindNextUsableWeapon(index, 2, 11);
				break;
			case 66:
				result = FindNextUsableWeapon(index, 4, 11);
				break;
			case 16:
			case 67:
			case 68:
			case 78:
			case 79:
			case 80:
			case 81:
				result = FindNextUsableWeapon(index, 7, 6);
				break;
			case 70:
			case 75:
				result = FindNextUsableWeapon(index, 7, 7);
				break;
			case 71:
				result = FindNextUsableWeapon(index, 7, 8);
				break;
			case 76:
				result = FindNextUsableWeapon(index, 7, 9);
				break;
			case 77:
				result = FindNextUsableWeapon(index, 7, 10);
				break;
		}
		return result;
	}

	private static int FindRandomUsableWeapon(int index)
	{
		int no = btl_para[GetTankOrSelf(index)].no;
		// Tries at most six slots from a random start, wrapping from 10 back to 5, so a start of 9
		// checks 9, 10, 5, 6, 7 and 8.
		int slot = (int)(RANSU_SET(6) + 5);
		valnetor.GDTank tank = new valnetor.GDTank(no);
		int tries = 0;
		while (tries < 6)
		{
			if (tank.soubi_parts[slot].no != 0)
			{
				GDCItemData item = new GDCItemData((int)tank.soubi_parts[slot].no);
				// Any nonzero housin counts here, with no direction mask.
				if (item.IsST_HEIKI() && item.GetST_HEIKI().housin != 0 && tank.soubi_parts[slot].DummyByte < 100)
				{
					int tokusei = (int)item.GetST_HEIKI().tokusei;
					int fieldRange = (int)DATA.btlfld[bt_bg].range;
					int distance = BTL_ATK_DATA[tokusei].kyori;
					if (GetNoTarget(fieldRange, distance) == -1)
					{
						return slot;
					}
				}
			}
			if (++slot >= 11)
			{
				slot = 5;
			}
			tries++;
		}
		return -1;
	}

	public static int buki_check(int a)
	{
		// 0 becomes 64, which doji_hassya_check handles with direction mask 1.
		if (a == 0)
		{
			a = 64;
		}
		return a;
	}

	private static int ToggleRiding(int index)
	{
		// Indices 9 and up are mapped through FindRider before anything is changed.
		if (index >= 9)
		{
			index = FindRider(index);
		}
		int vehicle = GetTankOrSelf(index);
		// Getting off returns 0 only when the vehicle is alive. Getting on sets noriori to 2 for a
		// type 2 vehicle and 1 otherwise, and returns -1. With a dead vehicle nothing changes and
		// the answer is -1.
		if (btl_para[index].noriori != 0)
		{
			if (btl_para[vehicle].seizon != 0)
			{
				btl_para[index].noriori = 0;
				return 0;
			}
		}
		else if (btl_para[vehicle].seizon != 0)
		{
			if (btl_para[vehicle].type == 2)
			{
				btl_para[index].noriori = 2;
			}
			else
			{
				btl_para[index].noriori = 1;
			}
			return -1;
		}
		return -1;
	}

	private static void jibun_taisyo_act_set(int index, int command, byte attribute)
	{
		btlmsg_work.btl_para_idx = (byte)index;
		btlmsg_work.type = btl_para[index].type;
		ShowActMessage((ushort)command);
		// When riding, command 59 with attribute 15 first targets the rider itself; then sub_act1
		// is copied to the vehicle, and the self-targeted setup below is applied to the vehicle's
		// entry.
		if (btl_para[index].noriori != 0)
		{
			if (command == 59 && attribute == 15)
			{
				btl_para[index].trg_id = btl_para[index].id;
				btl_para[index].atk_no = BTL_ACT_DATA[command].tokusei;
				btl_para[index].atk_hani = BTL_ACT_DATA[command].hani;
				btl_para[index].sub_act2 = BTL_ACT_DATA[command].anime;
				btl_para[index].act_zokusei = attribute;
				PC_anime_set(index);
			}
			btl_para[GetTankOrSelf(index)].sub_act1 = btl_para[index].sub_act1;
			index = GetTankOrSelf(index);
		}
		btl_para[index].trg_id = btl_para[index].id;
		btl_para[index].atk_no = BTL_ACT_DATA[command].tokusei;
		btl_para[index].atk_hani = BTL_ACT_DATA[command].hani;
		btl_para[index].sub_act2 = BTL_ACT_DATA[command].anime;
		btl_para[index].act_zokusei = attribute;
		PC_anime_set(index);
	}
}
