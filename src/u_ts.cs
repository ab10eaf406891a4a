/*
 * Keeps static lists of active shot tasks and battle effects and steps each of them once per
 * update call.
 */
using System.Collections.Generic;

public class u_ts : mm4
{
	private static List<ATK_SHOT> __ts_shot = new List<ATK_SHOT>();

	private static List<BT_EFF> __ts_eff = new List<BT_EFF>();

	public static void update()
	{
		int i = 0;
		// i advances only when ctrl returns false, because a true result means the shot removed
		// itself and the next item has shifted into slot i.
		while (i < __ts_shot.Count)
		{
			if (!__ts_shot[i].ctrl())
			{
				i++;
			}
		}
		int j = 0;
		while (j < __ts_eff.Count)
		{
			// An effect first counts its ts_ctrl_wait down to zero, one per update. A true ctrl
			// result is then handled like a removal.
			if (__ts_eff[j].ts_ctrl_wait > 0)
			{
				__ts_eff[j].ts_ctrl_wait--;
			}
			else if (__ts_eff[j].ctrl())
			{
				continue;
			}
			j++;
		}
	}

	public static ATK_SHOT ts_cre_shot()
	{
		ATK_SHOT aTK_SHOT = new ATK_SHOT();
		u_ts.__ts_shot.Add(aTK_SHOT);
		return aTK_SHOT;
	}

	public static void ts_remove_shot(ATK_SHOT ats)
	{
		u_ts.__ts_shot.Remove(ats);
	}

	public static void ts_add_eff(BT_EFF be)
	{
		u_ts.__ts_eff.Add(be);
	}

	public static void ts_remove_eff(BT_EFF be)
	{
		u_ts.__ts_eff.Remove(be);
	}
}
