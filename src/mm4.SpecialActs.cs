using System.Collections.Generic;
using static SB_PARA;
public partial class mm4
{
	public static void nakama_yobu(
		SB_ATK a,
		int b,
		uint c,
		int d)
	{
		byte[][] e = new byte[][]
		{
			new byte[]{(byte)0, (byte)1},
			new byte[]{(byte)128, (byte)2},
			new byte[]{(byte)129, (byte)4},
			new byte[]{(byte)0, (byte)3},
			new byte[]{(byte)0, (byte)1},
			new byte[2],
			new byte[]{(byte)10, (byte)1},
			new byte[]{(byte)10, (byte)6},
			new byte[]{(byte)0, (byte)5},
			new byte[]{(byte)0, (byte)1}
		};
		if (btl_flg != 0)
		{
			SetAtkResult(a, (int)12, 0);
			return;
		}
		// b indexes e directly and must be 0..9; column 1 is stored in data4 and column 0 selects
		// the arrival message.
		a.data4 = e[b][1];
		switch (b)
		{
		case 4:
			// Case 4 fails outright off the field map, setting data1 to 0 without summoning.
			if (!is_fieldmap())
			{
				ShowBattleMessage(atk_idx, 1, 18);
				a.zokusei = 6;
				a.data1 = 0;
				return;
			}
			a.zokusei = 6;
			break;
		case 9:
			a.zokusei = 7;
			break;
		default:
			a.zokusei = 6;
			break;
		}
		int f;
		// A zero c means the caller's own species is summoned.
		if (c == 0U)
		{
			f = btl_para[atk_idx].no;
		}
		else
		{
			f = (int)c;
		}
		int g = 0;
		for (int i = 0; i < d; i++)
		{
			dprintf("スペースチェック\n");
			// SERIES_GENERATE returns the free slot count; zero means no room, and the attempt is
			// skipped.
			byte m = (byte)SERIES_GENERATE(f, (int)1);
			if ((int)m >= (int)1)
			{
				g++;
				dprintf("成功=%d,%d,%d\n", (int)m, (int)(uint)i, (int)(uint)g);
				byte r = (byte)0;
				IsSpanMonster((ushort)f, m, (byte)0, ref r, a, -1, null, false);
				trg_idx = (int)r;
				// Kind 6 pushes each new arrival into the turn order straight away.
				if (b == 6)
				{
					jyunban_warikomi((int)trg_idx);
				}
				// Zero in column 0 picks message 116 or 117 by whether the species is a leader.
				if ((int)e[b][0] == 0)
				{
					if ((int)new GDCMonData(f).Toujyou_type == 1)
					{
						ShowBattleMessage((int)trg_idx, 0, (int)(uint)116);
					}
					else
					{
						ShowBattleMessage((int)trg_idx, 0, (int)(uint)117);
					}
				}
				else
				{
					ShowBattleMessage((int)trg_idx, 0, (int)e[b][0]);
				}
			}
		}
		// data2 and data3 record species and count only on success; on failure just data1 is
		// cleared.
		if (g >= (int)1)
		{
			a.data1 = (int)1;
			a.data2 = (short)f;
			a.data3 = (short)g;
		}
		else
		{
			dprintf("失敗=%d,%d,%d\n", (int)d, (int)(uint)atk_idx, (int)e[b][0]);
			if ((int)e[b][0] == 0)
			{
				dprintf("失敗メッセージ表示=%d\n", (int)e[b][0]);
				ShowBattleMessage(atk_idx, 1, (int)(uint)118);
			}
			a.data1 = (int)0;
		}
	}
	public static List<int> nakama_yobu_x_list(uint a)
	{
		List<int> b = new List<int>();
		uint c = a;
		if (c != 0U)
		{
		}
		else
		{
			b.Add((int)184);
			b.Add((int)185);
		}
		return b;
	}
	public static void nakama_yobu_x(
		SB_ATK atk,
		uint a,
		uint b)
	{
		List<int> c;
		int d, e;
		uint f = a;
		if (f != 0U)
		{
		}
		else
		{
			c = nakama_yobu_x_list(a);
			if (c != null)
			{
				for (d = 0, e = c.Count; d < e; d++)
				{
					mons_in((ushort)c[d], (byte)1);
				}
				ShowBattleMessage(trg_idx, 0, (int)(uint)181);
			}
		}
		SetAtkResult(atk, (int)12, (int)1);
	}
	public static void kisyu_tuika(
		SB_ATK atk,
		uint a,
		byte kind)
	{
		int b;
		byte[][] c = new byte[][]
		{
			new byte[]{(byte)5, (byte)3},
			new byte[]{(byte)4, (byte)1},
			new byte[]{(byte)4, (byte)10},
			new byte[]{(byte)10, (byte)1}
		};
		dprintf(
			"！！！！！！！！！！！！！！！奇襲追加:%d,%d,%d\n",
			(int)atk_idx,
			(int)a,
			(int)kind);
		if (a == 0U)
		{
			b = btl_para[atk_idx].no;
		}
		else
		{
			b = (int)a;
		}
		byte d = c[(int)kind][0];
		byte e = c[(int)kind][1];
		// Scans the 12 encounter slots. A slot with the same species and zokusei has its count
		// raised, an empty slot (no 0) is filled, and if none qualify nothing is added.
		for (int f = 0; f < 12; f++)
		{
			if (DATA.mons[f].no == b)
			{
				if (DATA.mons[f].zokusei == d)
				{
					// hikisu is a byte, so repeated additions wrap past 255.
					DATA.mons[f].hikisu += (byte)((int)e);
					dprintf("奇襲追加セット:%d,%d,%d\n", (int)atk_idx, (int)a, (int)kind);
					break;
				}
			}
			else if (DATA.mons[f].no == 0)
			{
				DATA.mons[f].no = (ushort)b;
				DATA.mons[f].hikisu = (byte)((int)e);
				DATA.mons[f].zokusei = (byte)((int)d);
				dprintf("奇襲追加セット:%d,%d,%d\n", (int)atk_idx, (int)a, (int)kind);
				break;
			}
		}
		SetAtkResult(atk, (int)12, (int)1);
	}
	public static void neraituke_syori(SB_ATK atk)
	{
		MOVE_TURN_SET_RATIO(atk_idx, (int)54);
		// Every valid entry (0..22) of trg_list is pointed at trg_idx as its next target.
		for (int a = 0; a < 23; a++)
		{
			int b = trg_list[a];
			if (b >= 0)
			{
				if (b < 23)
				{
					btl_para[b].next_trg = (sbyte)trg_idx;
				}
			}
		}
		SetAtkResult(atk, (int)12, (int)1);
	}
	public static void gurd_syori(SB_ATK a)
	{
		btl_para[atk_idx].flg2 |= (byte)1;
		SetAtkResult(a, (int)12, (int)1);
	}
	public static void act_msg_syori(int a)
	{
		ShowBattleMessage(atk_idx, 1, (int)((uint)a));
	}
	public static void jyunban_henkou(
		SB_ATK a,
		uint mode,
		sbyte b)
	{
		int c, d, e, f;
		int g = 0;
		int i;
		int[] m = new int[]{(int)145, (int)146};
		switch (mode)
		{
		case 0U:
			g = btl_para[atk_idx].no;
			i = 0;
			break;
		case 1U:
			i = 1;
			break;
		case 2U:
			g = btl_para[atk_idx].no;
			i = 2;
			break;
		case 3U:
			i = 1;
			break;
		default:
			g = (int)mode;
			i = 0;
			break;
		}
		c = 0;
		for (; c < 23; c++)
		{
			if (turn_order[c] != -1)
			{
				f = turn_order[c];
				if (btl_para[f].seizon != 0)
				{
					if ((btl_para[f].jyotai & (uint)272629819) == 0U)
					{
						if (btl_para[f].type == 3 || btl_para[f].type == 4)
						{
							// Mode 1 (and 3) takes the species from each candidate itself, so
							// every living, unblocked type 3 or 4 ally qualifies.
							if (i == 1)
							{
								g = btl_para[f].no;
							}
							if (btl_para[f].no == g)
							{
								if (btl_para[f].kodo[(int)b].kodo_no != 0)
								{
									// Only allies whose chosen action slot b has a nonzero kodo_no
									// are moved; others keep their place in the queue.
									turn_order_time[c] = -1;
									btl_para[f].act = -1;
									btl_para[f].next_act = b;
									if (i == 2)
									{
										btl_para[f].next_trg = (sbyte)atk_idx;
									}
								}
							}
						}
					}
				}
			}
		}
		// Exchange sort ascending on turn_order_time, swapping turn_order in step so each slot keeps its pair; allies
		// whose turn_order_time was set to -1 above sort to the front and act next.
		c = 0;
		for (; c < 22; c++)
		{
			for (d = c + 1; d < 23; d++)
			{
				if (turn_order_time[c] > turn_order_time[d])
				{
					e = turn_order_time[d];
					turn_order_time[d] = turn_order_time[c];
					turn_order_time[c] = e;
					e = turn_order[d];
					turn_order[d] = turn_order[c];
					turn_order[c] = e;
				}
			}
		}
		// Queue position counters are reset after the reorder so the turn order is walked again
		// from the start.
		turn_order_timer = 0;
		turn_order_idx = 0;
		cur_btcnt = 0;
		switch (mode)
		{
		case 0U:
		case 3U:
			break;
		case 2U:
			btl_para[atk_idx].next_trg = -1;
			btl_para[atk_idx].act = -2;
			break;
		default:
			btl_para[atk_idx].act = -2;
			break;
		}
		// Only modes 0 and 1 have a message; m holds exactly two entries, so larger modes must not
		// index it.
		if (mode <= 1U)
		{
			act_msg_syori(m[(int)mode]);
		}
		SetAtkResult(a, (int)12, (int)1);
	}
	public static void car_dasi_syori(
		SB_ATK atk,
		int arg1,
		int arg2)
	{
		SetAtkResult(atk, (int)12, (int)0);
	}
	public static void kyuketu_syori(SB_ATK atk)
	{
		// When data2 is 2, nothing is drained or healed.
		if ((int)atk.data2 != 2)
		{
			trg_idx = atk_idx;
			HP_kaifuku(
				atk,
				atk_dmg,
				(int)MON_TYPE_DATA[(int)btl_para[trg_idx].syuzoku],
				(int)0);
			atk.zokusei = (byte)1;
		}
	}
	public static void mons_item_in(
		SB_ATK a,
		int item)
	{
		SetAtkResult(a, (int)12, (int)0);
	}
	public static void copy_syori()
	{
		SB_PARA a = btl_para[trg_idx];
		// Only a target of type 0 is copied; any other type leaves the attacker unchanged.
		if (a.type == 0)
		{
			btl_para[atk_idx].type = (byte)4;
			// The attacker's own number is kept in pic1 before no is overwritten with the
			// target's.
			btl_para[atk_idx].pic1 = (ushort)btl_para[atk_idx].no;
			btl_para[atk_idx].no = a.no;
			btl_para[atk_idx].job = a.job;
			btl_para[atk_idx].turn = (byte)0;
			btl_para[atk_idx].syubi_type = (byte)0;
			btl_para[atk_idx].lv = a.lv;
			// HP is raised only when below a fifth of the target's HP plus one, and hp_max is
			// copied only in that case; e.g. target hp 250 gives a floor of 51.
			if (btl_para[atk_idx].hp < a.hp / 5U + 1U)
			{
				btl_para[atk_idx].hp = a.hp / 5U + 1U;
				btl_para[atk_idx].hp_max = a.hp_max;
			}
			// Attack is doubled in a ushort cast, so a source value above 32767 wraps around.
			btl_para[atk_idx].kougeki = (ushort)
				((int)a.kougeki * 2);
			btl_para[atk_idx].syubi = a.syubi;
			btl_para[atk_idx].meicyu = a.meicyu;
			btl_para[atk_idx].kaihi = a.kaihi;
			btl_para[atk_idx].subayasa = a.subayasa;
			btl_para[atk_idx].dmg_ritu = (byte)100;
			btl_para[atk_idx].chinou = (sbyte)1;
			btl_para[atk_idx].kodo_ptn = (byte)0;
			btl_para[atk_idx].syuuri = (byte)0;
			btl_para[atk_idx].geigeki = (byte)0;
			btl_para[atk_idx].syori_no = (byte)((int)a.syori_no);
			btl_para[atk_idx].next_trg = (sbyte)-1;
		}
	}
	public static void pc_hensin_syori(
		SB_ATK atk,
		int a)
	{
		SB_CENTER_SET(atk);
		SB_ANIME_SET(atk);
		btl_para[trg_idx].up_ritu[0] = (ushort)atk_data1;
		int b = atk_data2;
		// Turn count is atk_data2 plus a random amount scaled by level/8+1, capped at 99 to fit the
		// sbyte.
		b += (int)RANSU_SET2((int)((int)btl_para[trg_idx].lv / 8 + 1));
		if (b > 99)
		{
			b = 99;
		}
		btl_para[trg_idx].up_turn[0] = (sbyte)((int)b);
		if (a == 8)
		{
			btl_para[trg_idx].geigeki = (byte)27;
		}
		else
		{
			btl_para[trg_idx].geigeki = (byte)33;
		}
		// A count of 255 is stored in geigeki_cnt.
		btl_para[trg_idx].geigeki_cnt = (byte)255;
		HP_kaifuku(atk, (int)btl_para[trg_idx].hp_max, (int)1, (int)0);
		jyoutai_henka(atk, a, (int)100, (int)1);
	}
	public static void nugu_syori(
		SB_ATK a,
		int b,
		int c)
	{
		SetAtkResult(a, (int)12, (int)0);
	}
	/// <summary>
	/// True when the battle was met on the open map, not set up by an event.
	/// </summary>
	public static bool is_fieldmap()
	{
		return btl_event_no == 0;
	}
	/// <summary>
	/// How many more monsters of number no (up to count) the enemy side has room for: the free
	/// enemy slots 13..22. 0 means none can come in.
	/// </summary>
	public static int SERIES_GENERATE(int no, int count)
	{
		int free = 0;
		for (int i = 13; i < 23; i++)
		{
			if (btl_para[i].seizon == 0 && (btl_para[i].jyotai & J_SAISEI_FLG) == 0U)
			{
				free++;
			}
		}
		return free < count ? free : count;
	}
	/// <summary>
	/// Puts slot a into this turn's order right after the one acting now (turn_order_idx), with the same
	/// start delay.
	/// </summary>
	public static void jyunban_warikomi(int a)
	{
		for (int i = 22; i > turn_order_idx + 1; i--)
		{
			turn_order[i] = turn_order[i - 1];
			turn_order_time[i] = turn_order_time[i - 1];
		}
		if (turn_order_idx + 1 < 23)
		{
			turn_order[turn_order_idx + 1] = a;
			turn_order_time[turn_order_idx + 1] = turn_order_time[turn_order_idx];
		}
	}
	/// <summary>
	/// Adds count monsters of number no to the ones that may come in later (DATA.mons), in the
	/// entry of that monster or the first free one.
	/// </summary>
	public static void mons_in(ushort no, byte count)
	{
		int free = -1;
		for (int i = 0; i < DATA.mons.Length; i++)
		{
			if (DATA.mons[i].no == no)
			{
				DATA.mons[i].hikisu = (byte)(DATA.mons[i].hikisu + count);
				return;
			}
			if (free == -1 && DATA.mons[i].no == 0)
			{
				free = i;
			}
		}
		if (free != -1)
		{
			DATA.mons[free].no = no;
			DATA.mons[free].hikisu = count;
		}
	}
	/// <summary>
	/// Moves slot a later in this turn's order: its start delay becomes ratio percent of what it
	/// was, counted from the end (so 54 puts it about half way back).
	/// </summary>
	public static void MOVE_TURN_SET_RATIO(int a, int ratio)
	{
		for (int i = 0; i < 23; i++)
		{
			if (turn_order[i] == a)
			{
				turn_order_time[i] = turn_order_time[i] * (100 - ratio) / 100;
			}
		}
	}
	/// <summary>
	/// The transformation is shown on the user itself: the target becomes the attacker.
	/// </summary>
	public static void SB_CENTER_SET(SB_ATK atk)
	{
		trg_idx = atk_idx;
		atk.trg = btl_para[atk_idx].id;
	}
	/// <summary>
	/// The animation of the attack is the one the user was given for this action.
	/// </summary>
	public static void SB_ANIME_SET(SB_ATK atk)
	{
		atk.sub_act2 = btl_para[atk_idx].sub_act2;
		SetAtkResult(atk, 12, 1);
	}
}
