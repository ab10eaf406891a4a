/*
 * Picks battle targets and evaluates AI conditions for the units in btl_para, slots 0–22.
 * CollectTargets fills the shared trg_list for an action's range code, and DecideTarget then turns
 * an explicit or random choice into the actor's trg_id. Most Check methods return -1 when their
 * condition holds and -2 when it does not. Most Find methods scan trg_list and return a slot or
 * -2, often passed through SelectByIntelligence so the actor's chinou can change the answer.
 * CheckAllTargetsWeaker, CheckAllTargetsStronger, FindMountTarget and FindGuardingTarget
 * re-collect into trg_list, so anything collected before them is lost. DecideTarget writes
 * syucyu_target and syucyu_mikata_target, and CollectTargets reads them back.
 */
using UnityEngine;

public partial class BattleAi : mm4
{
	private static byte reserveFlag;
	/// <summary>
	/// Fills trg_list with candidate slots for a range code and leaves -1 in unused entries. All 24
	/// entries are cleared first because later scans stop only on -1, not on a count. A unit is
	/// skipped when CheckRange(unit, exclude) is not -1.
	/// </summary>
	internal static void CollectTargets(int actor, int range, int exclude = 0)
	{
		int i;
		int count;
		int roll;
		int found;
		// The actor's group indexes the fbm, fbk and fbl tables in the scans below to decide which
		// units count as the same or the other side.
		byte grp = BattleAi.btl_para[actor].grp;
		for (i = 0; i < 24; i++)
		{
			BattleAi.trg_list[i] = -1;
		}
		switch (range)
		{
		// Range 42 lists every living unit without the status mask, except type 6, including the
		// actor itself and with no group test.
		case 42:
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 12582913u) == 0u && BattleAi.btl_para[i].type != 6 && BattleAi.CheckRange(i, exclude) == -1)
				{
					BattleAi.trg_list[count] = i;
					count++;
				}
			}
			// Only the first count entries are filled when ShuffleOrder(count) runs; the rest stay
			// -1 from the clearing loop.
			BattleAi.ShuffleOrder(count);
			break;
		// Ranges 47 and 48 match range 42 except that the actor itself is left out.
		case 47:
		case 48:
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 12582913u) == 0u && actor != i && BattleAi.btl_para[i].type != 6 && BattleAi.CheckRange(i, exclude) == -1)
				{
					BattleAi.trg_list[count] = i;
					count++;
				}
			}
			BattleAi.ShuffleOrder(count);
			break;
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 37:
		case 38:
		case 39:
		case 50:
		case 51:
		case 53:
		case 55:
		case 56:
		case 60:
			// Range 53 skips both stored-target shortcuts and always scans. A stored next_trg or
			// remembered syucyu_target that is dead or carries the status mask is reset to -1 so it is not
			// retried.
			if (range != 53)
			{
				if (BattleAi.btl_para[actor].next_trg != -1)
				{
					int next = (int)BattleAi.btl_para[actor].next_trg;
					// The stored slot is mapped through GetCoverIndex first, so the dead and
					// status checks and CheckTarget all apply to the mapped slot, not the stored
					// one.
					next = BattleAi.GetCoverIndex(next);
					if (BattleAi.btl_para[next].seizon == 0 || (BattleAi.btl_para[next].jyotai & 12582913u) != 0u)
					{
						BattleAi.btl_para[actor].next_trg = -1;
					}
					else
					{
						// A living next_trg that CheckTarget or CheckRange rejects is kept and the
						// search falls through to the syucyu roll and the full scan.
						found = BattleAi.CheckTarget(next);
						if (found != -1 && BattleAi.CheckRange(found, exclude) == -1)
						{
							BattleAi.trg_list[0] = found;
							return;
						}
					}
				}
				// With syucyu 30, the remembered target is tried only when the roll is below 30;
				// syucyu 0 never tries it.
				roll = BattleAi.RANSU_SET2(100);
				if (roll < (int)BattleAi.btl_para[actor].syucyu && BattleAi.syucyu_target != -1)
				{
					if (BattleAi.btl_para[BattleAi.syucyu_target].seizon == 0 || (BattleAi.btl_para[BattleAi.syucyu_target].jyotai & 12582913u) != 0u)
					{
						BattleAi.syucyu_target = -1;
					}
					else
					{
						found = BattleAi.CheckTarget(BattleAi.syucyu_target);
						if (found != -1 && BattleAi.CheckRange(found, exclude) == -1)
						{
							BattleAi.trg_list[0] = found;
							return;
						}
					}
				}
			}
			// The scan pairs fbm of the actor's group with fbk of each unit's group, unlike the
			// ally ranges, which pair fbk with fbk.
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (actor != i)
				{
					int unit = BattleAi.GetCoverIndex(i);
					// Types 1 and 2 are never listed here. A type 0 unit is listed as GetActingIndex(unit), not
					// as itself.
					if (BattleAi.btl_para[unit].seizon != 0 && (BattleAi.btl_para[unit].jyotai & 12582913u) == 0u && (BattleAi.fbm[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[unit].grp]) != 0 && BattleAi.CheckRange(unit, exclude) == -1)
					{
						switch (BattleAi.btl_para[unit].type)
						{
						case 0:
							BattleAi.trg_list[count] = BattleAi.GetActingIndex(unit);
							count++;
							break;
						case 3:
						case 4:
						case 5:
							BattleAi.trg_list[count] = unit;
							count++;
							break;
						}
					}
				}
			}
			BattleAi.ShuffleOrder(count);
			break;
		// These ranges list units of the actor's own side by fbk: the actor itself may be listed,
		// and no status mask test is made, so living units carrying the mask can still be chosen.
		case 43:
		case 46:
		case 54:
			// Range 54 skips the shortcuts. A living next_trg ends the search even when its type
			// or fdx check then rejects it, so trg_list can come back empty.
			if (range != 54)
			{
				// Here next_trg is used as stored, without GetCoverIndex, and it only has to be
				// alive and of the actor's side to end the search.
				if (BattleAi.btl_para[actor].next_trg != -1 && BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].seizon != 0 && (BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].grp]) != 0)
				{
					if (BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].type != 6 && BattleAi.CheckRange((int)BattleAi.btl_para[actor].next_trg, exclude) == -1)
					{
						BattleAi.trg_list[0] = (int)BattleAi.btl_para[actor].next_trg;
					}
					return;
				}
				roll = BattleAi.RANSU_SET2(100);
				if (roll < (int)BattleAi.btl_para[actor].syucyu && BattleAi.syucyu_mikata_target != -1)
				{
					if (BattleAi.btl_para[BattleAi.syucyu_mikata_target].seizon != 0)
					{
						if ((BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[BattleAi.syucyu_mikata_target].grp]) != 0 && BattleAi.btl_para[BattleAi.syucyu_mikata_target].type != 6 && BattleAi.CheckRange(BattleAi.syucyu_mikata_target, exclude) == -1)
						{
							BattleAi.trg_list[0] = BattleAi.syucyu_mikata_target;
							return;
						}
					}
					else
					{
						// Only a dead remembered ally is cleared; a living one that fails the
						// group, type or range test stays stored for later rolls.
						BattleAi.syucyu_mikata_target = -1;
					}
				}
			}
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[i].grp]) != 0 && BattleAi.CheckRange(i, exclude) == -1)
				{
					switch (BattleAi.btl_para[i].type)
					{
					case 0:
						BattleAi.trg_list[count] = BattleAi.GetActingIndex(i);
						count++;
						break;
					case 3:
					case 4:
					case 5:
						BattleAi.trg_list[count] = i;
						count++;
						break;
					}
				}
			}
			BattleAi.ShuffleOrder(count);
			break;
		// Range 40 is the reverse of the attack ranges: only living units that do carry the status
		// mask are listed, the side test uses the fbl tables, and type 6 units are listed as
		// themselves.
		case 40:
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 12582913u) != 0u && (BattleAi.fbl[(int)grp] & BattleAi.fbl[(int)BattleAi.btl_para[i].grp]) != 0 && BattleAi.CheckRange(i, exclude) == -1)
				{
					switch (BattleAi.btl_para[i].type)
					{
					case 0:
						BattleAi.trg_list[count] = BattleAi.GetActingIndex(i);
						count++;
						break;
					case 3:
					case 4:
					case 5:
					case 6:
						BattleAi.trg_list[count] = i;
						count++;
						break;
					}
				}
			}
			BattleAi.ShuffleOrder(count);
			break;
		// Range 45 is the ally search without the actor: next_trg and the remembered ally must
		// differ from actor, and a rejected next_trg falls through instead of ending the search.
		case 45:
			if (BattleAi.btl_para[actor].next_trg != -1 && BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].seizon != 0 && BattleAi.btl_para[actor].next_trg != actor && (BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].grp]) != 0 && BattleAi.btl_para[(int)BattleAi.btl_para[actor].next_trg].type != 6 && BattleAi.CheckRange((int)BattleAi.btl_para[actor].next_trg, exclude) == -1)
			{
				BattleAi.trg_list[0] = (int)BattleAi.btl_para[actor].next_trg;
				return;
			}
			roll = BattleAi.RANSU_SET2(100);
			if (roll < (int)BattleAi.btl_para[actor].syucyu && BattleAi.syucyu_mikata_target != -1)
			{
				if (BattleAi.btl_para[BattleAi.syucyu_mikata_target].seizon == 0)
				{
					BattleAi.syucyu_mikata_target = -1;
				}
				else if (actor != BattleAi.syucyu_mikata_target && (BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[BattleAi.syucyu_mikata_target].grp]) != 0 && BattleAi.btl_para[BattleAi.syucyu_mikata_target].type != 6 && BattleAi.CheckRange(BattleAi.syucyu_mikata_target, exclude) == -1)
				{
					BattleAi.trg_list[0] = BattleAi.syucyu_mikata_target;
					return;
				}
			}
			count = 0;
			for (i = 0; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon != 0 && actor != i && (BattleAi.fbk[(int)grp] & BattleAi.fbk[(int)BattleAi.btl_para[i].grp]) != 0 && BattleAi.CheckRange(i, exclude) == -1)
				{
					switch (BattleAi.btl_para[i].type)
					{
					case 0:
						BattleAi.trg_list[count] = BattleAi.GetActingIndex(i);
						count++;
						break;
					case 3:
					case 4:
					case 5:
						BattleAi.trg_list[count] = i;
						count++;
						break;
					}
				}
			}
			BattleAi.ShuffleOrder(count);
			break;
		// Unknown range codes leave a single entry, the actor itself.
		default:
			BattleAi.trg_list[0] = actor;
			break;
		}
	}
	/// <summary>
	/// Collects with exclude 0, the form every re-collecting check in this class uses.
	/// </summary>
	internal static void CollectTargetsFor(int actor, int range)
	{
		BattleAi.CollectTargets(actor, range, 0);
	}
	/// <summary>
	/// A negative target leaves trg_id unchanged, so DecideTarget's -2 result writes nothing. For a
	/// type 0 target the id is taken from the GetActingIndex slot, matching how CollectTargets
	/// lists type 0 units.
	/// </summary>
	internal static void SetTargetId(int actor, int target)
	{
		if (target < 0)
		{
			return;
		}
		byte type = BattleAi.btl_para[target].type;
		if (type == 0)
		{
			BattleAi.btl_para[actor].trg_id = BattleAi.btl_para[BattleAi.GetActingIndex(target)].id;
			return;
		}
		BattleAi.btl_para[actor].trg_id = BattleAi.btl_para[target].id;
	}
	/// <summary>
	/// Turns a chosen target into trg_id. Returns -2 untouched; -1 is resolved by a random pick
	/// from trg_list. Range groups: ranges 0–39, 42, 47, 48, 50, 51, 55, 56 and 60 give -2 on an empty
	/// list. Ranges 43, 45 and 46 fall back to the actor itself. Any other range always targets the
	/// actor.
	/// </summary>
	internal static int DecideTarget(int actor, int target)
	{
		if (target == -2)
		{
			return -2;
		}
		// Act 6 reads the action number from sibou[0] instead of from the kodo table.
		int act = (int)BattleAi.btl_para[actor].act;
		int kodoNo;
		if (act != 6)
		{
			kodoNo = BattleAi.btl_para[actor].kodo[act].kodo_no;
		}
		else
		{
			kodoNo = (int)BattleAi.btl_para[actor].sibou[0];
		}
		// The range comes from the action data's hani. Ranges 40, 53 and 54, which CollectTargets
		// handles, are not listed here and fall to the default branch.
		int range = (int)BattleAi.BTL_ACT_DATA[kodoNo].hani;
		switch (range)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 37:
		case 38:
		case 39:
		case 42:
		case 47:
		case 48:
		case 50:
		case 51:
		case 55:
		case 56:
		case 60:
			if (target == -1)
			{
				// Compacts the valid entries of trg_list to the front so RANSU_SET2(count) indexes only
				// real candidates. Entries past count keep stale values but are never picked.
				int count = 0;
				for (int i = 0; i < 23; i++)
				{
					if (BattleAi.trg_list[i] != -1)
					{
						BattleAi.trg_list[count] = BattleAi.trg_list[i];
						count++;
					}
				}
				if (count == 0)
				{
					// With nothing listed the result is -2 and SetTargetId leaves trg_id as it
					// was.
					target = -2;
				}
				else
				{
					// Every compacted entry is not -1, so this loop ends after its first pick.
					while (target == -1)
					{
						int pick = BattleAi.RANSU_SET2(count);
						target = BattleAi.trg_list[pick];
					}
				}
			}
			// A target passed in as a slot skips the list entirely and is used as given.
			BattleAi.SetTargetId(actor, target);
			// The first target picked while syucyu is nonzero is remembered in syucyu_target. CollectTargets
			// then reuses it when a roll under syucyu succeeds.
			if (BattleAi.btl_para[actor].syucyu != 0 && BattleAi.syucyu_target == -1 && target >= 0)
			{
				BattleAi.syucyu_target = target;
			}
			break;
		case 43:
		case 45:
		case 46:
			// Debug trace of the range; it has no effect on the result.
			BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ターゲットセット0 %d\n", new object[]
			{
				range
			});
			if (target == -1)
			{
				int count = 0;
				for (int i = 0; i < 23; i++)
				{
					if (BattleAi.trg_list[i] != -1)
					{
						BattleAi.trg_list[count] = BattleAi.trg_list[i];
						count++;
					}
				}
				if (count != 0)
				{
					while (target == -1)
					{
						int pick = BattleAi.RANSU_SET2(count);
						target = BattleAi.trg_list[pick];
						BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ターゲットセット1 %d\n", new object[]
						{
							target
						});
					}
				}
				else
				{
					// With nothing listed the actor targets itself rather than failing as the
					// attack ranges do.
					target = actor;
					BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!対象がいない場合は、最悪自分を対象にする。 %d\n", new object[]
					{
						target
					});
				}
			}
			BattleAi.SetTargetId(actor, target);
			// Same remembering as above, but in syucyu_mikata_target, which the 43/45/46 ranges of CollectTargets
			// read.
			if (BattleAi.btl_para[actor].syucyu != 0 && BattleAi.syucyu_mikata_target == -1 && target >= 0)
			{
				BattleAi.syucyu_mikata_target = target;
			}
			break;
		default:
			// The default ignores the target argument and any collected list.
			target = actor;
			BattleAi.SetTargetId(actor, target);
			break;
		}
		// The result is -2, the actor, or the chosen or given slot.
		return target;
	}
	/// <summary>
	/// Maps chinou to a choice among three candidate results. Chinou 0 and values above 3 give -1
	/// whatever the candidates are; chinou 1 gives -2 when RANSU_SET(100) is below 50 and low
	/// otherwise; 2 gives middle; 3 gives high. Candidates may themselves be -2 or -1, so callers
	/// can pass -1 as low to stop chinou 1 from ever returning a slot.
	/// </summary>
	internal static int SelectByIntelligence(int actor, int low, int middle, int high)
	{
		switch (BattleAi.btl_para[actor].chinou)
		{
		case 0:
			return -1;
		case 1:
			if (BattleAi.RANSU_SET(100) < 50)
			{
				return -2;
			}
			return low;
		case 2:
			return middle;
		case 3:
			return high;
		default:
			return -1;
		}
	}
	/// <summary>
	/// Returns actor when the retreat test holds, else -2. Chinou 1 compares slot 0's level: actor
	/// lv 10 passes when slot 0 is lv 20 or more. Chinou 2 checks hp below half hp_max with integer
	/// division, so hp_max 45 gives 22 and hp 21 passes. Chinou 3 passes on either test; chinou 0
	/// always passes.
	/// </summary>
	internal static int CheckRetreat(int actor)
	{
		int result = actor;
		switch (BattleAi.btl_para[actor].chinou)
		{
		default:
			return -2;
		case 0:
			return result;
		case 1:
			if ((int)BattleAi.btl_para[0].lv >= (int)BattleAi.btl_para[actor].lv * 2)
			{
				return result;
			}
			return -2;
		case 2:
			if (BattleAi.btl_para[actor].hp < BattleAi.btl_para[actor].hp_max / 2u)
			{
				return result;
			}
			return -2;
		case 3:
			if ((int)BattleAi.btl_para[0].lv >= (int)BattleAi.btl_para[actor].lv * 2)
			{
				return result;
			}
			if (BattleAi.btl_para[actor].hp < BattleAi.btl_para[actor].hp_max / 2u)
			{
				return result;
			}
			return -2;
		}
	}
	/// <summary>
	/// The monster number is tokusei.data1 when it is nonzero, else the actor's own no;
	/// SERIES_GENERATE(no, 1) returning 0 fails the check.
	/// </summary>
	internal static int CheckSkillMonster(int actor)
	{
		_SM_TOKUSEI tokusei = new _SM_TOKUSEI();
		BattleAi.LoadTokusei(tokusei, actor);
		int monsterNo;
		if ((uint)tokusei.data1 == 0u)
		{
			monsterNo = (int)BattleAi.btl_para[actor].no;
		}
		else
		{
			monsterNo = (int)(uint)tokusei.data1;
		}
		if (BattleAi.SERIES_GENERATE(monsterNo, 1) == 0)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// Sorts trg_list in place by ascending hp, so callers that read trg_list afterwards see the new order.
	/// Empty entries use 9999999 so they sort to the end.
	/// </summary>
	internal static int FindLowestHpTarget()
	{
		int[] array = new int[24];
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				array[i] = (int)BattleAi.btl_para[BattleAi.trg_list[i]].hp;
			}
			else
			{
				array[i] = 9999999;
			}
		}
		// For each position i the inner loop swaps in any later smaller hp, so position i ends
		// holding the minimum of positions i to 22. For hp 30, empty, 12 the order becomes 12, 30,
		// empty.
		for (int i = 0; i < 22; i++)
		{
			for (int j = i + 1; j < 23; j++)
			{
				if (array[i] > array[j])
				{
					int swap = array[j];
					array[j] = array[i];
					array[i] = swap;
					swap = BattleAi.trg_list[j];
					BattleAi.trg_list[j] = BattleAi.trg_list[i];
					BattleAi.trg_list[i] = swap;
				}
			}
		}
		// The lowest-hp entry is returned only if it is alive; an empty list or a dead lowest unit
		// gives -2.
		if (BattleAi.trg_list[0] != -1 && BattleAi.btl_para[BattleAi.trg_list[0]].seizon != 0)
		{
			return BattleAi.trg_list[0];
		}
		return -2;
	}
	/// <summary>
	/// Takes the first listed unit whose species type bits in MON_TYPE_DATA meet typeMask. The same
	/// value goes to all three SelectByIntelligence slots, so chinou 0 yields -1 even on a hit and
	/// chinou 1 yields -2 half the time.
	/// </summary>
	internal static int FindTargetByType(int actor, int typeMask)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if ((BattleAi.MON_TYPE_DATA[(int)BattleAi.btl_para[unit].syuzoku] & (ushort)typeMask) != 0)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, found, found, found);
	}
	/// <summary>
	/// Takes the first listed unit whose noriori is not 2, filtered through SelectByIntelligence
	/// like FindTargetByType.
	/// </summary>
	internal static int FindGroundedTarget(int actor)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].noriori != 2)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, found, found, found);
	}
	/// <summary>
	/// The threshold uses integer math: hp_max 80 and percent 25 give 20, and hp 20 passes. This is
	/// the exact complement of CheckHpBelow.
	/// </summary>
	internal static int CheckHpNotBelow(int actor, int percent)
	{
		uint hp_max = BattleAi.btl_para[actor].hp_max;
		int threshold = (int)hp_max * percent / 100;
		if (threshold > (long)BattleAi.btl_para[actor].hp)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// Passes only when hp is strictly below hp_max * percent / 100; with hp_max 80, percent 25 and
	/// hp 19 it passes.
	/// </summary>
	internal static int CheckHpBelow(int actor, int percent)
	{
		uint hp_max = BattleAi.btl_para[actor].hp_max;
		int threshold = (int)hp_max * percent / 100;
		if (threshold <= (long)BattleAi.btl_para[actor].hp)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// The percentage is picked by the actor's chinou from 25, 25, 33, 50. Units with jyotai bit
	/// 8388608 set are skipped. Chinou 3 against hp_max 90 gives 45, so a matching unit with hp 45
	/// or less is returned. The result does not go through SelectByIntelligence.
	/// </summary>
	internal static int FindWeakTargetByType(int actor, int typeMask)
	{
		int[] array = new int[]
		{
			25,
			25,
			33,
			50
		};
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if ((BattleAi.btl_para[unit].jyotai & 8388608u) == 0u)
				{
					if ((BattleAi.MON_TYPE_DATA[(int)BattleAi.btl_para[unit].syuzoku] & (ushort)typeMask) != 0)
					{
						uint hp_max = BattleAi.btl_para[unit].hp_max;
						int threshold = (int)hp_max * array[(int)BattleAi.btl_para[actor].chinou] / 100;
						if (threshold >= (long)BattleAi.btl_para[unit].hp)
						{
							return unit;
						}
					}
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Scans slots 13–22 only. It passes when every living one shares the actor's no, which
	/// includes the actor itself, and also when none are alive.
	/// </summary>
	internal static int CheckOnlySameKindLeft(int actor)
	{
		for (int i = 13; i < 23; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0 && (int)BattleAi.btl_para[actor].no != (int)BattleAi.btl_para[i].no)
			{
				return -2;
			}
		}
		return -1;
	}
	/// <summary>
	/// Same as CheckOnlySameKindLeft except that units with syubi_type 8 or 9, the values
	/// CheckBurrowed accepts, are ignored.
	/// </summary>
	internal static int CheckOnlySameKindVisible(int actor)
	{
		for (int i = 13; i < 23; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0 && BattleAi.btl_para[i].syubi_type != 9 && BattleAi.btl_para[i].syubi_type != 8 && (int)BattleAi.btl_para[actor].no != (int)BattleAi.btl_para[i].no)
			{
				return -2;
			}
		}
		return -1;
	}
	/// <summary>
	/// Returns the first listed unit that hokyuu_basyo_check accepts, filtered by
	/// SelectByIntelligence, so chinou 0 gives -1 even on a hit.
	/// </summary>
	internal static int FindSupplyTarget(int actor)
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.hokyuu_basyo_check(actor, unit) != -2)
				{
					return BattleAi.SelectByIntelligence(actor, unit, unit, unit);
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Low is -1, so chinou 1 gives -2 or -1 but never a slot; chinou 2 and 3 return the first
	/// listed unit with baria 0.
	/// </summary>
	internal static int FindTargetWithoutBarrier(int actor)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].baria == 0)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, found, found);
	}
	internal static int FindTargetWithoutSkillState(int actor)
	{
		// The state bit comes from fbe, indexed by data1 of the attack data named by the tokusei
		// of the actor's current kodo action.
		int act = (int)BattleAi.btl_para[actor].act;
		int kodo_no = BattleAi.btl_para[actor].kodo[act].kodo_no;
		int tokusei = (int)BattleAi.BTL_ACT_DATA[kodo_no].tokusei;
		uint state_flag = BattleAi.fbe[(int)(uint)BattleAi.BTL_ATK_DATA[tokusei].data1];
		int anyTarget = -2;
		int freeTarget = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				// Only type 0 units with noriori other than 2 count. anyTarget holds the last such
				// unit seen, and on the first one without the state bit both results become that
				// unit and the scan stops. Chinou 2 may therefore get a unit that already has the
				// state; chinou 3 gets only a unit without it, or -2.
				if (BattleAi.btl_para[unit].type == 0 && BattleAi.btl_para[unit].noriori != 2)
				{
					anyTarget = unit;
					if ((BattleAi.btl_para[unit].jyotai & state_flag) == 0u)
					{
						freeTarget = unit;
						break;
					}
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, anyTarget, freeTarget);
	}
	/// <summary>
	/// The state bit here comes from the actor's own tokusei data1, and unlike
	/// FindTargetWithoutSkillState any unit type is accepted.
	/// </summary>
	internal static int FindTargetWithoutAbilityState(int actor)
	{
		_SM_TOKUSEI tokusei = new _SM_TOKUSEI();
		BattleAi.LoadTokusei(tokusei, actor);
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			int unit = BattleAi.trg_list[i];
			if (unit != -1 && (BattleAi.btl_para[unit].jyotai & BattleAi.fbe[(int)(uint)tokusei.data1]) == 0u)
			{
				found = unit;
				break;
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, found, found);
	}
	/// <summary>
	/// Returns the first listed unit that carries the fbe[stateIndex] bit, with no chinou
	/// filtering.
	/// </summary>
	internal static int FindTargetWithState(int stateIndex)
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if ((BattleAi.btl_para[unit].jyotai & BattleAi.fbe[stateIndex]) != 0u)
				{
					return unit;
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// First listed unit with meicyu under 100; chinou 1 never returns a slot because low is -1.
	/// </summary>
	internal static int FindTargetAccuracyNotMax(int actor)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].meicyu < 100)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, found, found);
	}
	/// <summary>
	/// First listed unit with meicyu of 1 or more, filtered as in FindTargetAccuracyNotMax.
	/// </summary>
	internal static int FindTargetWithAccuracy(int actor)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].meicyu >= 1)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, found, found);
	}
	/// <summary>
	/// First listed unit with kaihi under 100, filtered the same way.
	/// </summary>
	internal static int FindTargetEvasionNotMax(int actor)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].kaihi < 100)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, -1, found, found);
	}
	/// <summary>
	/// Returns the first listed unit that syuuri_basyo_check accepts, filtered by
	/// SelectByIntelligence with the same value in all three slots.
	/// </summary>
	internal static int FindRepairTarget(int actor)
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.syuuri_basyo_check(actor, unit) != -2)
				{
					return BattleAi.SelectByIntelligence(actor, unit, unit, unit);
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Re-collects with range 33, which overwrites trg_list. Passes only if every candidate's level is
	/// below the actor's, and returns the last candidate. Gives -1 when nothing is listed or chinou
	/// is outside 1–3. Type 1 and 2 units are compared through FindRider, falling back to slot 0.
	/// </summary>
	internal static int CheckAllTargetsWeaker(int actor)
	{
		BattleAi.CollectTargetsFor(actor, 33);
		// result is the last candidate checked so far, so it only becomes a slot after at least
		// one candidate has been compared.
		int result = -1;
		switch (BattleAi.btl_para[actor].chinou)
		{
		default:
			return result;
		case 1:
		case 2:
		case 3:
			for (int i = 0; i < 23; i++)
			{
				if (BattleAi.trg_list[i] != -1)
				{
					int unit = BattleAi.trg_list[i];
					switch (BattleAi.btl_para[unit].type)
					{
					case 1:
					case 2:
						unit = BattleAi.FindRider(unit);
						if (unit < 0)
						{
							unit = 0;
						}
						break;
					}
					if ((int)BattleAi.btl_para[unit].lv >= (int)BattleAi.btl_para[actor].lv)
					{
						return -2;
					}
					result = BattleAi.trg_list[i];
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Mirror of CheckAllTargetsWeaker: it fails as soon as a candidate's level is below the
	/// actor's, so equal levels pass here but fail in CheckAllTargetsWeaker.
	/// </summary>
	internal static int CheckAllTargetsStronger(int actor)
	{
		BattleAi.CollectTargetsFor(actor, 33);
		int result = -1;
		switch (BattleAi.btl_para[actor].chinou)
		{
		default:
			return result;
		case 1:
		case 2:
		case 3:
			for (int i = 0; i < 23; i++)
			{
				if (BattleAi.trg_list[i] != -1)
				{
					int unit = BattleAi.trg_list[i];
					switch (BattleAi.btl_para[unit].type)
					{
					case 1:
					case 2:
						unit = BattleAi.FindRider(unit);
						if (unit < 0)
						{
							unit = 0;
						}
						break;
					}
					if ((int)BattleAi.btl_para[unit].lv < (int)BattleAi.btl_para[actor].lv)
					{
						return -2;
					}
					result = BattleAi.trg_list[i];
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Passes when syubi_type equals defenseType; CheckNotDefenseType is its exact complement.
	/// </summary>
	internal static int CheckDefenseType(int actor, int defenseType)
	{
		if (BattleAi.btl_para[actor].syubi_type == defenseType)
		{
			return -1;
		}
		return -2;
	}
	internal static int CheckNotDefenseType(int actor, int defenseType)
	{
		if (BattleAi.btl_para[actor].syubi_type == defenseType)
		{
			return -2;
		}
		return -1;
	}
	internal static int CheckNotBurrowed(int actor)
	{
		BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっていないチェック:%d,守備:%d\n", new object[]
		{
			actor,
			BattleAi.btl_para[actor].syubi_type
		});
		// syubi_type 8 or 9 fails this check and passes CheckBurrowed; every other value does the
		// reverse.
		switch (BattleAi.btl_para[actor].syubi_type)
		{
		case 8:
		case 9:
			BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっていないチェック:%d=PASS\n", new object[]
			{
				actor
			});
			return -2;
		}
		BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっていないチェック:%d=OK\n", new object[]
		{
			actor
		});
		return -1;
	}
	internal static int CheckBurrowed(int actor)
	{
		BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっているかチェック:%d,守備:%d\n", new object[]
		{
			actor,
			BattleAi.btl_para[actor].syubi_type
		});
		switch (BattleAi.btl_para[actor].syubi_type)
		{
		case 8:
		case 9:
			BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっているかチェック:%d=OK\n", new object[]
			{
				actor
			});
			return -1;
		}
		BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!もぐっているかチェック:%d=PASS\n", new object[]
		{
			actor
		});
		return -2;
	}
	/// <summary>
	/// atk_idx and trg_idx are set before each taitari_dmg_keisan call because that call reads them and
	/// writes the result to atk_dmg. At chinou 3 the first damage is kept, because AttackDamageCalc overwrites atk_dmg
	/// before the comparison. Chinou 0 always fails.
	/// </summary>
	internal static int CheckTackle(int actor)
	{
		_SM_TOKUSEI tokusei = new _SM_TOKUSEI();
		BattleAi.LoadTokusei(tokusei, actor);
		BattleAi.atk_idx = actor;
		switch (BattleAi.btl_para[actor].chinou)
		{
		// Chinou 1 computes no damage: it fails when hp is at most half hp_max, so hp_max 101
		// gives 50 and hp 50 fails.
		case 1:
			if ((long)BattleAi.btl_para[actor].hp <= (int)(BattleAi.btl_para[actor].hp_max * 50u) / 100)
			{
				return -2;
			}
			return -1;
		case 2:
			// Chinou 2 returns the first listed target that taitari_dmg_keisan reports positive
			// damage against.
			for (int i = 0; i < 23; i++)
			{
				if (BattleAi.trg_list[i] != -1)
				{
					BattleAi.trg_idx = BattleAi.trg_list[i];
					BattleAi.taitari_dmg_keisan((uint)tokusei.data1);
					if (BattleAi.atk_dmg > 0)
					{
						return BattleAi.trg_idx;
					}
				}
			}
			return -2;
		// Chinou 3 needs the tackle damage to exceed what AttackDamageCalc(100, -1, 0) then writes
		// to atk_dmg.
		case 3:
			for (int i = 0; i < 23; i++)
			{
				if (BattleAi.trg_list[i] != -1)
				{
					BattleAi.trg_idx = BattleAi.trg_list[i];
					BattleAi.taitari_dmg_keisan((uint)tokusei.data1);
					if (BattleAi.atk_dmg > 0)
					{
						int damage = BattleAi.atk_dmg;
						BattleAi.AttackDamageCalc(100, -1, 0);
						if (damage > BattleAi.atk_dmg)
						{
							return BattleAi.trg_idx;
						}
					}
				}
			}
			return -2;
		}
		return -2;
	}
	internal static int CheckFlaggedHpLow(int actor)
	{
		// Thresholds by chinou: chinou 0 gives 0, which no hp is below, so it never passes. Chinou
		// 1 gives 150%, so with hp_max 100 any hp under 150 passes. The test is made only while
		// flg1 bit 0 is set.
		int[] array = new int[]
		{
			0,
			150,
			50,
			75
		};
		if ((BattleAi.btl_para[actor].flg1 & 1) != 0)
		{
			uint hp_max = BattleAi.btl_para[actor].hp_max;
			int threshold = (int)hp_max * array[(int)BattleAi.btl_para[actor].chinou] / 100;
			if (threshold > (long)BattleAi.btl_para[actor].hp)
			{
				return -1;
			}
		}
		return -2;
	}
	internal static int CheckFlaggedHpHigh(int actor)
	{
		// With flg1 bit 0 set, chinou 0 and 1 give a threshold of 0 and always pass; chinou 2 and
		// 3 need hp at least 50% or 75% of hp_max.
		int[] array = new int[]
		{
			0,
			0,
			50,
			75
		};
		if ((BattleAi.btl_para[actor].flg1 & 1) != 0)
		{
			uint hp_max = BattleAi.btl_para[actor].hp_max;
			int threshold = (int)hp_max * array[(int)BattleAi.btl_para[actor].chinou] / 100;
			if (threshold <= (long)BattleAi.btl_para[actor].hp)
			{
				return -1;
			}
		}
		return -2;
	}
	internal static int CheckFlagOff(int actor)
	{
		if ((BattleAi.btl_para[actor].flg1 & 1) != 0)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// Counts living type 3 units with the given no and passes as soon as the count reaches needed.
	/// Because the test runs only after a match, needed 0 still fails when no such unit exists.
	/// </summary>
	internal static int CheckMonsterCountReached(int monsterNo, int needed)
	{
		int count = 0;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.btl_para[i].type == 3 && BattleAi.btl_para[i].seizon != 0 && (int)BattleAi.btl_para[i].no == monsterNo)
			{
				count++;
				if (count >= needed)
				{
					return -1;
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Passes when fewer than limit living type 3 units have the given no; limit 0 never passes.
	/// </summary>
	internal static int CheckMonsterCountBelow(int monsterNo, int limit)
	{
		int count = 0;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.btl_para[i].type == 3 && BattleAi.btl_para[i].seizon != 0 && (int)BattleAi.btl_para[i].no == monsterNo)
			{
				count++;
			}
		}
		if (count < limit)
		{
			return -1;
		}
		return -2;
	}
	internal static int FindNthMonsterTarget(int monsterNo, int nth)
	{
		int count = 0;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if (BattleAi.btl_para[unit].type == 3 && BattleAi.btl_para[unit].seizon != 0 && (int)BattleAi.btl_para[unit].no == monsterNo)
				{
					count++;
					// nth of 0 or 1 returns the first match in trg_list order.
					if (count >= nth)
					{
						return unit;
					}
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Same selection as FindTargetByType: the first listed unit matching typeMask, filtered by
	/// SelectByIntelligence.
	/// </summary>
	internal static int FindTargetOfType(int actor, int typeMask)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if ((BattleAi.MON_TYPE_DATA[(int)BattleAi.btl_para[unit].syuzoku] & (ushort)typeMask) != 0)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, found, found, found);
	}
	/// <summary>
	/// Fails when RANSU_SET(100) is below percent; percent 100 fails for any roll under 100.
	/// </summary>
	internal static int CheckRandomFail(int percent)
	{
		int roll = BattleAi.RANSU_SET(100);
		if (roll < percent)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// Scans slots 0–8 only and returns the first living unit carrying the status mask.
	/// </summary>
	internal static int FindDownedAlly()
	{
		for (int i = 0; i < 9; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 12582913u) != 0u)
			{
				return i;
			}
		}
		return -2;
	}
	/// <summary>
	/// Like FindTargetWithState, but the hit goes through SelectByIntelligence, so chinou 0 gives
	/// -1.
	/// </summary>
	internal static int FindTargetInState(int actor, int stateIndex)
	{
		int found = -2;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1)
			{
				int unit = BattleAi.trg_list[i];
				if ((BattleAi.btl_para[unit].jyotai & BattleAi.fbe[stateIndex]) != 0u)
				{
					found = unit;
					break;
				}
			}
		}
		return BattleAi.SelectByIntelligence(actor, found, found, found);
	}
	/// <summary>
	/// Passes only when no living unit in slots 0–22 has any bit of the 16781824 mask.
	/// </summary>
	internal static int CheckNoneBurning()
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 16781824u) != 0u)
			{
				return -2;
			}
		}
		return -1;
	}
	/// <summary>
	/// The table is indexed by chinou but only reached for chinou 3, which uses 75: no unit may
	/// carry the mask and hp must be below 75% of hp_max. Chinou 1 and 2 only need
	/// CheckNoneBurning; other values always pass.
	/// </summary>
	internal static int CheckBurnByIntelligence(int actor)
	{
		int[] array = new int[]
		{
			0,
			50,
			60,
			75
		};
		switch (BattleAi.btl_para[actor].chinou)
		{
		case 1:
		case 2:
			return BattleAi.CheckNoneBurning();
		case 3:
		{
			int result = BattleAi.CheckNoneBurning();
			if (result == -2)
			{
				return -2;
			}
			return BattleAi.CheckHpBelow(actor, array[(int)BattleAi.btl_para[actor].chinou]);
		}
		default:
			return -1;
		}
	}
	/// <summary>
	/// dmg_f of -1 or 0 fails; any other value passes. CheckMissed passes only on -1.
	/// </summary>
	internal static int CheckDamaged(int actor)
	{
		if (BattleAi.btl_para[actor].dmg_f == -1)
		{
			return -2;
		}
		if (BattleAi.btl_para[actor].dmg_f != 0)
		{
			return -1;
		}
		return -2;
	}
	internal static int CheckMissed(int actor)
	{
		BattleAi.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!ダメージを受けたか？[%d][$d]！！！！！！！！！！！\n", new object[]
		{
			actor,
			BattleAi.btl_para[actor].dmg_f
		});
		if (BattleAi.btl_para[actor].dmg_f == -1)
		{
			return -1;
		}
		return -2;
	}
	/// <summary>
	/// Returns dmg_i only when it is set and that unit's seizon is exactly 1.
	/// </summary>
	internal static int GetAttacker(int actor)
	{
		if (BattleAi.btl_para[actor].dmg_i != -1 && BattleAi.btl_para[(int)BattleAi.btl_para[actor].dmg_i].seizon == 1)
		{
			return (int)BattleAi.btl_para[actor].dmg_i;
		}
		return -2;
	}
	/// <summary>
	/// When the attacker is not type 0, any living unit with no 200 in slots 13–22 turns the result
	/// into -2.
	/// </summary>
	internal static int GetAttackerUnlessGuarded(int actor)
	{
		int attacker = BattleAi.GetAttacker(actor);
		if (attacker != -2 && BattleAi.btl_para[attacker].type != 0)
		{
			for (int i = 13; i < 23; i++)
			{
				if (BattleAi.btl_para[i].seizon == 1 && (int)BattleAi.btl_para[i].no == 200)
				{
					return -2;
				}
			}
		}
		return attacker;
	}
	/// <summary>
	/// Returns the first listed unit whose zokusei[2] is negative.
	/// </summary>
	internal static int FindWeakToElementTarget()
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1 && BattleAi.btl_para[BattleAi.trg_list[i]].zokusei[2] < 0)
			{
				return BattleAi.trg_list[i];
			}
		}
		return -2;
	}
	/// <summary>
	/// Returns the first listed unit whose no matches; the dprintf calls only trace the search.
	/// </summary>
	internal static int FindTargetByMonsterNo(int monsterNo)
	{
		BattleAi.dprintf("指定モンスターチェックA:%d\n", new object[]
		{
			monsterNo
		});
		int no = monsterNo;
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1 && (int)BattleAi.btl_para[BattleAi.trg_list[i]].no == no)
			{
				BattleAi.dprintf("指定モンスターチェックA＝ヒット:%d→%d\n", new object[]
				{
					monsterNo,
					BattleAi.trg_list[i]
				});
				return BattleAi.trg_list[i];
			}
		}
		BattleAi.dprintf("指定モンスターチェックA＝アウト:%d→\n", new object[]
		{
			monsterNo
		});
		return -2;
	}
	/// <summary>
	/// Passes when a living unit in slots 13–22 has the given syori_no.
	/// </summary>
	internal static int CheckProcessAlive(int processNo)
	{
		for (int i = 13; i < 23; i++)
		{
			if ((int)BattleAi.btl_para[i].syori_no == processNo && BattleAi.btl_para[i].seizon != 0)
			{
				return -1;
			}
		}
		return -2;
	}
	/// <summary>
	/// Passes when a living unit in slots 13–22 has the given no and jyotai bit 1 clear.
	/// </summary>
	internal static int CheckMonsterPresent(int monsterNo)
	{
		int no = monsterNo;
		for (int i = 13; i < 23; i++)
		{
			if ((int)BattleAi.btl_para[i].no == no && BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 1u) == 0u)
			{
				return -1;
			}
		}
		return -2;
	}
	internal static int CheckChildAlive(int actor)
	{
		// komochi 0 means no child, so slot 0 can never be checked as one; the child must be alive
		// and have jyotai bit 8388608 clear.
		if (BattleAi.btl_para[actor].komochi != 0 && BattleAi.btl_para[(int)BattleAi.btl_para[actor].komochi].seizon != 0 && (BattleAi.btl_para[(int)BattleAi.btl_para[actor].komochi].jyotai & 8388608u) == 0u)
		{
			return -1;
		}
		return -2;
	}
	internal static int FindMountTarget(int actor, int defenseType)
	{
		// Re-collects with range 47, which replaces the caller's trg_list contents.
		BattleAi.CollectTargetsFor(actor, 47);
		for (int i = 0; i < 23; i++)
		{
			int unit = BattleAi.trg_list[i];
			if (unit != -1)
			{
				// Type 0 units qualify only with noriori 0; types 1 and 2 never qualify. Types 3
				// and 4 need syubi_type equal to defenseType, a no different from the actor's, and
				// bit 0 of their MON_TYPE_DATA. Other types are skipped.
				switch (BattleAi.btl_para[unit].type)
				{
				case 0:
					if (BattleAi.btl_para[unit].noriori == 0)
					{
						return unit;
					}
					break;
				case 1:
				case 2:
					break;
				case 3:
				case 4:
					if (BattleAi.btl_para[unit].syubi_type == defenseType && (int)BattleAi.btl_para[unit].no != (int)BattleAi.btl_para[actor].no && (BattleAi.MON_TYPE_DATA[(int)BattleAi.btl_para[unit].syuzoku] & 1) != 0)
					{
						return unit;
					}
					break;
				}
			}
		}
		return -2;
	}
	/// <summary>
	/// Passes when FindMountTarget finds nothing; it also re-collects trg_list with range 47.
	/// </summary>
	internal static int CheckNoMountTarget(int actor, int defenseType)
	{
		if (BattleAi.FindMountTarget(actor, defenseType) == -2)
		{
			return -1;
		}
		return -2;
	}
	internal static int CheckCounterAction(int actor)
	{
		if (BattleAi.btl_para[actor].geigeki_act != 0)
		{
			return -1;
		}
		return -2;
	}
	internal static int FindSpecialStateTarget()
	{
		for (int i = 0; i < 23; i++)
		{
			if (BattleAi.trg_list[i] != -1 && (BattleAi.btl_para[BattleAi.trg_list[i]].jyotai & 8388608u) != 0u)
			{
				return BattleAi.trg_list[i];
			}
		}
		return -2;
	}
	internal static int CheckSpecialState(int actor)
	{
		if ((BattleAi.btl_para[actor].jyotai & 8388608u) != 0u)
		{
			return -1;
		}
		return -2;
	}
	internal static int FindOtherEnemy(int actor)
	{
		// Takes the first living unit in slots 13–22 other than the actor with jyotai bit 1 clear.
		int found = -2;
		for (int i = 13; i < 23; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0 && (BattleAi.btl_para[i].jyotai & 1u) == 0u && actor != i)
			{
				found = i;
				break;
			}
		}
		return BattleAi.SelectByIntelligence(actor, found, found, found);
	}
	/// <summary>
	/// Because FindOtherEnemy filters by chinou, chinou 0 always gives -1 and fails this check, and
	/// chinou 1 passes at random half the time even when another enemy exists.
	/// </summary>
	internal static int CheckNoOtherEnemy(int actor)
	{
		if (BattleAi.FindOtherEnemy(actor) == -2)
		{
			return -1;
		}
		return -2;
	}
	internal static int CheckShiny(int actor)
	{
		if (BattleAi.btl_para[actor].kira == 0)
		{
			return -2;
		}
		return -1;
	}
	/// <summary>
	/// Counts living units in slots 13–22 and passes when the count is at least needed.
	/// </summary>
	internal static int CheckEnemyCount(int needed)
	{
		int count = 0;
		for (int i = 13; i < 23; i++)
		{
			if (BattleAi.btl_para[i].seizon != 0)
			{
				count++;
			}
		}
		if (count >= needed)
		{
			return -1;
		}
		return -2;
	}
	/// <summary>
	/// Re-collects with range 47, replacing trg_list, and returns the first listed unit with
	/// syubi_type 5.
	/// </summary>
	internal static int FindGuardingTarget(int actor)
	{
		BattleAi.CollectTargetsFor(actor, 47);
		for (int i = 0; i < 23; i++)
		{
			int unit = BattleAi.trg_list[i];
			if (unit != -1 && (int)BattleAi.btl_para[unit].syubi_type == 5)
			{
				return unit;
			}
		}
		return -2;
	}
	internal static int AlwaysFalse()
	{
		return -2;
	}
	internal static int AlwaysFalseFor(int unused)
	{
		return -2;
	}
	/// <summary>
	/// Passes when Encount.sensei_flg is exactly 1; CheckNotPreemptive is its complement.
	/// </summary>
	internal static int CheckPreemptive()
	{
		if (Encount.sensei_flg == 1)
		{
			return -1;
		}
		return -2;
	}
	internal static int CheckNotPreemptive()
	{
		if (Encount.sensei_flg != 1)
		{
			return -1;
		}
		return -2;
	}
	/// <summary>
	/// Passes when cur_kodo_cnt is nonzero.
	/// </summary>
	internal static int CheckFlagSet()
	{
		if (BattleAi.cur_kodo_cnt == 0)
		{
			return -2;
		}
		return -1;
	}
	internal static int CheckTurnCount(int level)
	{
		// The thresholds are not monotonic: level 1 needs btl_turn_cnt at least 3, level 2 at least 5,
		// level 3 at least 4. Levels outside 0–3 fail.
		switch (level)
		{
		case 0:
			return -1;
		case 1:
			if (BattleAi.btl_turn_cnt >= 3)
			{
				return -1;
			}
			return -2;
		case 2:
			if (BattleAi.btl_turn_cnt >= 5)
			{
				return -1;
			}
			return -2;
		case 3:
			if (BattleAi.btl_turn_cnt >= 4)
			{
				return -1;
			}
			return -2;
		default:
			return -2;
		}
	}
	/// <summary>
	/// Whether actor can resupply unit: a living unit of the actor's side with an action out of
	/// ammunition. Returns unit, or -2.
	/// </summary>
	internal static int hokyuu_basyo_check(int actor, int unit)
	{
		SB_PARA para = BattleAi.btl_para[unit];
		// A missing kodo table fails the check; type is not tested, so any living unit of the
		// actor's side may qualify.
		if (para.seizon == 0 || (BattleAi.fbk[(int)para.grp] & BattleAi.fbk[(int)BattleAi.btl_para[actor].grp]) == 0 || para.kodo == null)
		{
			return -2;
		}
		for (int i = 0; i < para.kodo.Length; i++)
		{
			// Entries with kodo_no 0 are skipped, so only a real action whose tamakazu is 0
			// qualifies.
			if (para.kodo[i] != null && para.kodo[i].kodo_no != 0 && para.kodo[i].tamakazu == 0)
			{
				return unit;
			}
		}
		return -2;
	}
	/// <summary>
	/// Whether actor can repair unit: a living car (type 1 or 2) of the actor's side that is
	/// damaged or has a broken part. Returns unit, or -2.
	/// </summary>
	internal static int syuuri_basyo_check(int actor, int unit)
	{
		SB_PARA para = BattleAi.btl_para[unit];
		if (para.seizon == 0 || (para.type != 1 && para.type != 2) || (BattleAi.fbk[(int)para.grp] & BattleAi.fbk[(int)BattleAi.btl_para[actor].grp]) == 0)
		{
			return -2;
		}
		if (para.hp < para.hp_max || para.part_hakai != 0)
		{
			return unit;
		}
		return -2;
	}
}
