/*
 * Holds the helper types and functions of a battle routine, plus the state machine that opens,
 * runs and closes a battle. FlagData stores 837 lazily grown rows of uint, and the typed static
 * getters and setters read and write game_flag_data[flag][idx], widening values to uint or
 * narrowing them back. GameConfig loads, applies and saves settings as JSON, and the random,
 * assert and sprintf helpers wrap System.Random, UnityEngine.Random, Debug logging and
 * string.Format. command_initialize drives the battle through the shared static bt_turn, one state
 * per WaitFrame: it awaits BattleRenderBegin, which readies cached resources before bt_init and
 * unloads them after, then hands frames to BattleCommandStart or bt_pause_mode_link, which advance
 * btl_step and btl_sub_step. BattleModeSelect runs alongside and counts frames until bt_turn
 * reaches 12.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using valnetor;
using UnityEngine;

public partial class mm4
{
	private struct SHOT_DEF
	{
		public int time_arg;

		public float hit_rand;

		public BT_CAM_PROG cam;

		public SHOT_DEF(int _time_arg, float _hit_rand, BT_CAM_PROG _cam)
		{
			time_arg = _time_arg;
			hit_rand = _hit_rand;
			cam = _cam;
		}
	}


	/// <summary>
	/// Each field is a byte, so every value is limited to 0 to 255.
	/// </summary>
	public struct BT_EFH_TBL
	{
		public byte efh_pos_type;

		public byte data2;

		public byte cam_eff;

		public byte time;

		public BT_EFH_TBL(byte _efh_pos_type, byte _data2, byte _cam_eff, byte _time)
		{
			efh_pos_type = _efh_pos_type;
			data2 = _data2;
			cam_eff = _cam_eff;
			time = _time;
		}
	}

	/// <summary>
	/// Lightweight view over one flag row, so callers can write game_flag_data[flag][idx]. A new instance is
	/// created on every row lookup and holds no state of its own.
	/// </summary>
	private class FlagLine
	{
		private FlagData m_data;

		private int m_flagname;

		internal FlagLine(FlagData data, int flagname)
		{
			m_data = data;
			m_flagname = flagname;
		}


		/// <summary>
		/// Reads and writes go straight to the owning FlagData, so a write made through one
		/// FlagLine is seen by any other FlagLine for the same row.
		/// </summary>
		public uint this[int idx]
		{
			get
			{
				return m_data.Get(m_flagname, idx);
			}
			set
			{
				m_data.Set(m_flagname, idx, value);
			}
		}
	}

	/// <summary>
	/// Rows are allocated on their first write and grow to fit. Reads past what was written return
	/// 0 instead of throwing. A row number outside 0 to 836 throws, and so does a negative idx on
	/// any write or on a read of an allocated row.
	/// </summary>
	private class FlagData
	{
		private uint[][] m_flag = new uint[837][];

		public FlagData()
		{
		}

		public FlagLine this[int flagname]
		{
			get
			{
				return new FlagLine(this, flagname);
			}
		}


		internal void Set(int flag, int idx, uint val)
		{
			// The first write sizes the row to exactly idx + 1. Example: Set(5, 3, v) on an empty
			// row makes a 4-element row whose slots 0 to 2 stay 0.
			if (m_flag[flag] == null)
			{
				m_flag[flag] = new uint[idx + 1];
			}
			else
			{
				// Growth copies the old values and leaves the new slots at 0. It grows to exactly
				// idx + 1, so writing idx 2, then 5, then 9 reallocates the row each time.
				if (m_flag[flag].Length <= idx)
				{
					uint[] array = new uint[idx + 1];
					Array.Copy(m_flag[flag], array, m_flag[flag].Length);
					m_flag[flag] = array;
				}
			}
			m_flag[flag][idx] = val;
		}

		internal uint Get(int flag, int idx)
		{
			// An unwritten row or an index past the end reads as 0, so an unset flag cannot be
			// told apart from one set to 0.
			if (m_flag[flag] == null)
			{
				return 0U;
			}
			if (m_flag[flag].Length <= idx)
			{
				return 0U;
			}
			return m_flag[flag][idx];
		}
	}

	public class GameConfig
	{
		public byte btl_speed;

		public byte btl_camera;

		public float bgm_volume;

		public float se_volume;

		/// <summary>
		/// SetDefault assigns all six fields again after these initializers, so a new instance
		/// starts at speed 4, camera 2, both volumes 1 and both switches on.
		/// </summary>
		public bool push_notice = true;

		public bool show_effect = true;

		public GameConfig()
		{
			SetDefault();
		}

		public byte Reserved
		{
			get
			{
				return 0;
			}
		}

		private void SetDefault()
		{
			btl_speed = 4;
			btl_camera = 2;
			bgm_volume = 1f;
			se_volume = 1f;
			push_notice = true;
			show_effect = true;
		}

		/// <summary>
		/// Only the two volumes and push_notice are passed on here; btl_speed, btl_camera and
		/// show_effect are not applied by this method.
		/// </summary>
		internal void Apply()
		{
			SoundManager.SetVolumeBGM(bgm_volume);
			SoundManager.SetVolumeSE(se_volume);
			PushNotification.SetEnabled(push_notice);
		}

		/// <summary>
		/// Load reads the same cache name and key argument, so a change to one must be matched in
		/// the other.
		/// </summary>
		internal void Save()
		{
			UserIO.SaveJsonCache<GameConfig>("config", this, "CONFIG_KEY_PLACEHOLDER", null);
		}

		/// <summary>
		/// Any exception during reading is logged and treated as a missing file, and a null result
		/// also falls back to defaults, so this method never leaves g_config null. Apply runs on
		/// whichever instance is chosen.
		/// </summary>
		internal static void Load()
		{
			GameConfig config = null;
			try
			{
				config = UserIO.LoadJsonCache<GameConfig>("config", "CONFIG_KEY_PLACEHOLDER");
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.ToString());
			}
			if (config == null)
			{
				config = new GameConfig();
			}
			g_config = config;
			g_config.Apply();
		}

		/// <summary>
		/// This is a shallow copy, but every field is a value type, so the copy is fully
		/// independent of the original.
		/// </summary>
		internal GameConfig Clone()
		{
			return (GameConfig)MemberwiseClone();
		}
	}


	public delegate bool ExpandFunc(ExpandContext _p);



	/// <summary>
	/// Works as a cursor-based rewrite buffer: s reads through src and d writes into dst. dst can
	/// hold more than d characters when its slots are reused, so Add overwrites before it appends
	/// and GetResult trims the rest.
	/// </summary>
	public class ExpandContext
	{
		public ExpandTag tag;

		public List<char> dst = new List<char>();

		public int s;

		public string src;

		public int d;

		public object para;

		public ExpandContext(ExpandTag _tag, string _src, object _para)
		{
			tag = _tag;
			src = _src;
			para = _para;
		}

		public bool IsEnd
		{
			get
			{
				// Peek and Dequeue do no bounds check, so call them only while IsEnd is false.
				return s >= src.Length;
			}
		}

		public char Peek()
		{
			return src[s];
		}

		public char Dequeue()
		{
			return src[s++];
		}

		/// <summary>
		/// Add overwrites when d is inside dst and appends when d equals its count. It throws when
		/// d has been moved past the end, because that would leave a gap. Example: dst holds 5
		/// chars and d is 2, so dst[2] is replaced and d becomes 3.
		/// </summary>
		public void Add(char c)
		{
			if (d < dst.Count)
			{
				dst[d] = c;
			}
			else if (d == dst.Count)
			{
				dst.Add(c);
			}
			else
			{
				throw new Exception();
			}
			d++;
		}

		internal string GetResult()
		{
			// Shortens dst in place to d characters. Example: 5 stored chars with d of 3 return
			// the first 3.
			if (dst.Count > d)
			{
				dst.RemoveRange(d, dst.Count - d);
			}
			return new string(dst.ToArray());
		}
	}

	private class SFunc
	{
		public char c;

		public ExpandFunc func;

		public SFunc(char _c, ExpandFunc _func)
		{
			c = _c;
			func = _func;
		}
	}


	public enum ATK_IMPACT
	{
		ATK_IMPACT_HIT,
		ATK_IMPACT_MISS,
		ATK_IMPACT_GAIGEKI,
		ATK_IMPACT_HANSYA,
		/// <summary>
		/// Its value is 4, the number of members before it.
		/// </summary>
		ATK_IMPACT_MAX
	}

	public enum BT_EFF_DONE
	{
		bt_eff_done,
		bt_eff_done_hook,
		bt_eff_done_hookKihon,
		bt_eff_done_cam
	}

	public enum DEBUG_ACT_CAM
	{
		DEBUG_ACT_CAM_OFF,
		DEBUG_ACT_CAM_CANCEL,
		DEBUG_ACT_CAM_ON
	}

	public enum ENEMY_DROP
	{

		NORMAL,

		ABIOTIC,

		BOSS,

		STRONG
	}


	private enum AI_TYPE_NO
	{

		AI_RAN_MAN,

		AI_RAN_TANK,

		AI_RAN_MON_BAIO,

		AI_RAN_MON_MACHINE,

		AI_RAN_MON_BOSS,

		AI_RAN_POCHI,

		AI_PANDA_NO,

		AI_BLADE_NO,

		AI_MERON_NO,

		AI_MARUCO_NO
	}

	private enum CLER_TYPE
	{

		CL_KAIFUKU,

		CL_SYURI,

		CL_NEMURI,

		CL_YUWAKU,

		CL_RAN,

		CL_BASAKU,

		CL_METUBUSI,

		CL_KANKI,

		CL_BLADE,

		CL_PANDA,

		CL_MAHI
	}

	private enum BTL_MODE_CODE
	{

		A_MODE,

		B_MODE,

		C_MODE,

		D_MODE,

		E_MODE
	}

	private enum BTL_TASK_CODE
	{

		BTC_TURN_INIT,

		BTC_BTL_MAIN,

		BTC_ANIME_TAIKI_INIT,

		BTC_ANIME_TAIKI_MAIN,

		BTC_END_TASK,

		BTC_LVUP_TASK,

		BTC_EVENT_TASK1,

		BTC_EVENT_TASK2,

		BTC_EVENT_TASK3
	}

	/// <summary>
	/// Every setter stores its value widened to uint. The signed variants cast, so -1 is stored as
	/// 0xFFFFFFFF. The U1 to U8 and S1 to S8 variants all take a whole byte and store it without
	/// masking.
	/// </summary>
	public static void SetGameFlagForceS32(int val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagU1(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU2(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU3(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU4(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU5(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU6(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU7(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU8(byte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU16(ushort val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagU32(uint val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = val;
	}

	public static void SetGameFlagS1(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS2(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS3(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS4(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS5(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS6(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS7(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS8(sbyte val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS16(short val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static void SetGameFlagS32(int val, int flag, int idx = 0)
	{
		game_flag_data[flag][idx] = (uint)val;
	}

	public static uint GetGameFlagForceU32(int flag, int idx1 = 0)
	{
		return game_flag_data[flag][idx1];
	}

	/// <summary>
	/// Reads the stored bits back as signed, so a value written with SetGameFlagS32(-5) returns -5.
	/// </summary>
	public static int GetGameFlagForceS32(int flag, int idx1 = 0)
	{
		return (int)game_flag_data[flag][idx1];
	}

	/// <summary>
	/// The getters narrow the stored uint by cast and keep only the low bits. Example: a stored
	/// 0x1FF reads as 0xFF through GetGameFlagU8 and as -1 through GetGameFlagS8.
	/// </summary>
	public static byte GetGameFlagU1(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU2(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU3(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU4(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU5(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU6(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU7(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static byte GetGameFlagU8(int flag, int idx = 0)
	{
		return (byte)game_flag_data[flag][idx];
	}

	public static ushort GetGameFlagU16(int flag, int idx = 0)
	{
		return (ushort)game_flag_data[flag][idx];
	}

	public static ushort GetGameFlagU32(int flag, int idx = 0)
	{
		return (ushort)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS1(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS2(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS3(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS4(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS5(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS6(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS7(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static sbyte GetGameFlagS8(int flag, int idx = 0)
	{
		return (sbyte)game_flag_data[flag][idx];
	}

	public static short GetGameFlagS16(int flag, int idx = 0)
	{
		return (short)game_flag_data[flag][idx];
	}

	public static short GetGameFlagS32(int flag, int idx = 0)
	{
		return (short)game_flag_data[flag][idx];
	}

	public static int RANSU_SET(int _rand_value)
	{
		return GameMain.RANSU_SET(_rand_value);
	}

	public static int RANSU_SET2(int _rand_value)
	{
		return GameMain.RANSU_SET2(_rand_value);
	}

	public static int RANSU_SET3(int _rand_value)
	{
		return GameMain.RANSU_SET3(_rand_value);
	}

	public static int[] party_member
	{
		get
		{
			return UserWork.CurrentTeam.member;
		}
	}

	public static sbyte[] party_tank
	{
		get
		{
			return UserWork.CurrentTeam.tank;
		}
	}

	public static int sys_msgU(int a)
	{
		return GameMain.sys_msgU(a);
	}

	/// <summary>
	/// Picks an index at random, weighted by the elements. It sums them, draws r =
	/// RANSU_SET(total), and returns the first index whose running sum exceeds r. Example: weights
	/// {10, 30, 60} give 100, and r = 25 passes sums 10, then 40, so the result is 1. The result is
	/// 0 when no running sum exceeds r. Elements must be boxed ints, or the foreach cast throws.
	/// </summary>
	public static int K_check(Array _arg)
	{
		int num = 0;
		foreach (int num2 in _arg)
		{
			num += num2;
		}
		int num3 = RANSU_SET(num);
		int num4 = 0;
		int num5 = 0;
		foreach (int num6 in _arg)
		{
			num4 += num6;
			if (num3 < num4)
			{
				return num5;
			}
			num5++;
		}
		return 0;
	}

	/// <summary>
	/// The comparison is exact, so a tiny component such as 1e-7 counts as non-zero.
	/// </summary>
	public static bool IsZero(Vector3 self)
	{
		if (self.x == 0f && self.y == 0f && self.z == 0f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Vector3 is a struct, so self is a copy and the caller's vector is left unchanged.
	/// </summary>
	public static Vector3 Normalize(Vector3 self)
	{
		self.Normalize();
		return self;
	}

	/// <summary>
	/// These checks only log, and execution goes on after a failed check.
	/// </summary>
	public static void NN_ASSERTMSG(bool expr, string str)
	{
		if (!expr)
		{
			Debug.LogError("ASSERT()" + str);
		}
	}

	public static void NN_ASSERT(bool expr)
	{
		if (!expr)
		{
			Debug.LogError("ASSERT()");
		}
	}

	public static void NW_NULL_ASSERT(bool expr)
	{
		if (!expr)
		{
			Debug.LogError("ASSERT()");
		}
	}

	public static void NN_WARNING(bool expr, string str)
	{
		if (!expr)
		{
			Debug.LogWarning("WARNING()" + str);
		}
	}

	public static int rand()
	{
		return GL.m_rand.Next(0, int.MaxValue);
	}

	/// <summary>
	/// Uses only the low 16 bits, giving multiples of 1/65536 in [0, 1). Example: rand() of 65537
	/// gives 1/65536.
	/// </summary>
	public static float randf()
	{
		return (rand() & 65535) / 65536f;
	}

	public static float randf(float max)
	{
		return randf() * max;
	}

	/// <summary>
	/// The second argument is a range added to min, unlike the single-argument form's max, so
	/// randf(2, 3) yields values in [2, 5).
	/// </summary>
	public static float randf(float min, float range)
	{
		return min + (float)GL.m_rand.NextDouble() * range;
	}

	public static int randi()
	{
		return rand();
	}

	/// <summary>
	/// The upper bound is exclusive, as with System.Random.Next.
	/// </summary>
	public static int randi(int max)
	{
		return GL.m_rand.Next(0, max);
	}

	public static int randi(int min, int max)
	{
		return GL.m_rand.Next(min, max);
	}

	public static int unity_rand()
	{
		return UnityEngine.Random.Range(0, int.MaxValue);
	}

	public static float unity_randf()
	{
		return (unity_rand() & 65535) / 65536f;
	}

	public static float unity_randf(float max)
	{
		return unity_randf() * max;
	}

	/// <summary>
	/// Here the second argument is an upper bound, not a range as in randf(min, range), and Unity's
	/// float Range can return max itself.
	/// </summary>
	public static float unity_randf(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static int unity_randi()
	{
		return unity_rand();
	}

	public static int unity_randi(int max)
	{
		return UnityEngine.Random.Range(0, max);
	}

	public static int unity_randi(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static void dprintf(string format, params object[] args)
	{
	}

	public static string sprintf(string format, params object[] args)
	{
		// The groups are flags, width, precision and conversion letter. The h, l and L length
		// modifiers are matched and dropped.
		Regex regex = new Regex("%([-+ #0]*)(\\d*)(?:\\.(\\d+))?[hlL]*([a-zA-Z])");
		// Rewrites "%..." specifiers one at a time into numbered {0},{1},... placeholders, left to
		// right, stopping when nothing changes. At most 100 specifiers are converted; any beyond
		// that stay as literal text. Example: "%d of %s" becomes "{0} of {1}". Width, zero padding
		// and float precision are carried into the placeholder, and a literal brace in the format
		// will make string.Format throw.
		for (int i = 0; i < 100; i++)
		{
			// A count of 1 replaces only the first match, and i gives it the next argument number.
			// A converted {n} no longer matches, so the next pass finds the following specifier.
			string replaced = regex.Replace(format, m => SprintfSpec(m, i), 1);
			if (replaced == format)
			{
				break;
			}
			format = replaced;
		}
		return string.Format(format, args);
	}

	/// <summary>
	/// Turns one printf specifier into a composite format item. Examples: "%05d" becomes "{i:D5}",
	/// "%-8s" becomes "{i,-8}", "%.2f" becomes "{i:F2}", and "%4x" becomes "{i,4:x}". The flags
	/// '+', ' ' and '#' are ignored.
	/// </summary>
	private static string SprintfSpec(Match m, int i)
	{
		string flags = m.Groups[1].Value;
		string width = m.Groups[2].Value;
		string prec = m.Groups[3].Value;
		char conv = m.Groups[4].Value[0];
		bool left = flags.IndexOf('-') >= 0;
		// Zero padding applies only when a width is given and '-' is absent, as in printf.
		bool zero = flags.IndexOf('0') >= 0 && !left && width.Length > 0;
		bool padded = false;
		string fmt = "";
		if (conv == 'd' || conv == 'i' || conv == 'u')
		{
			if (zero)
			{
				fmt = ":D" + width;
				padded = true;
			}
		}
		else if (conv == 'x' || conv == 'X')
		{
			fmt = ":" + conv + (zero ? width : "");
			padded = zero;
		}
		else if ((conv == 'f' || conv == 'F') && prec.Length > 0)
		{
			fmt = ":F" + prec;
		}
		// The width becomes an alignment only when zero padding did not already use it, and '-'
		// makes that alignment left-justified.
		string align = (width.Length > 0 && !padded) ? "," + (left ? "-" : "") + width : "";
		return "{" + i + align + fmt + "}";
	}

	public static void WS_MessageClose()
	{
		WS.WS_MessageClose();
	}

	public static void WS_Challenge(bool a)
	{
		WS.WS_Challenge(a);
	}

	/// <summary>
	/// Runs for the whole battle: counts the frames (tick_time) while the battle runs by itself
	/// (btc_btl_mode_flg 1) and stops when the opening state machine ends.
	/// </summary>
	public static IEnumerator BattleModeSelect()
	{
		while (bt_turn != 12)
		{
			// tick_time is reset to 0 when state 1 of command_initialize switches this mode on.
			if (btc_btl_mode_flg != 0)
			{
				tick_time++;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Clears what a battle leaves on the units and sets up the opening: the start message waits
	/// start_msg_wait frames, the turn count btl_turn_cnt starts at 0.
	/// </summary>
	public static void bt_status_clear()
	{
		// Resets the first 23 btl_para slots, with -1 rather than 0 in both damage fields.
		for (int i = 0; i < 23; i++)
		{
			btl_para[i].dmg_f = -1;
			btl_para[i].dmg_i = -1;
			btl_para[i].task_no = 0;
			btl_para[i].guard_time = 0;
		}
		btl_step = 0;
		btl_sub_step = 0;
		btl_turn_cnt = 0;
		start_msg_wait = 30;
		btl_count = 0;
		event_msg_flg = 0;
	}

	/// <summary>
	/// State 5 of the opening: shows the start message (which picks command input, the party's
	/// first strike or the enemy's in btl_step), then allows escaping and goes on to state 6.
	/// </summary>
	public static void BattleEscapeStart()
	{
		BattleStartMessage();
		// BattleStartMessage is called on every pass until start_msg_wait reads -999, and only
		// then does the state advance.
		if (start_msg_wait == -999)
		{
			vs_BtlEscape = 32;
			bt_turn = 6;
		}
	}

	/// <summary>
	/// State 7, once a frame: command input (btl_step 6, or 7 for the party's first strike), or a
	/// frame of the turn (btl_step 8).
	/// </summary>
	public static IEnumerator BattleCommandStart()
	{
		// Any other btl_step does nothing on this frame.
		switch (btl_step)
		{
		case 6:
		case 7:
			yield return GL.StartCoroutine(CommandInput());
			break;
		case 8:
			BattleTurnProc();
			yield return GL.StartCoroutine(bt_update());
			break;
		}
	}

	/// <summary>
	/// One frame of the turn (btl_step 8). btl_sub_step 0 starts it: the turn count btl_turn_cnt goes up and SetTurnOrder orders
	/// every unit by a speed roll. btl_sub_step 1 runs the actions and the phases after them;
	/// TurnActionProc moves on to 2 after the win check. btl_sub_step 2 ends the turn and goes back to
	/// command input, where a finished battle (btl_flg) is shown.
	/// </summary>
	public static void BattleTurnProc()
	{
		switch (btl_sub_step)
		{
		case 0:
			// bt_status_clear resets both counters, while bt_spc_init resets only btl_turn_cnt.
			// State 7 with event 25 tests btl_count >= 3.
			btl_turn_cnt++;
			btl_count++;
			BattleTurnStart();
			SetTurnOrder();
			// The cursors that TurnActionProc uses are zeroed here, once per turn, before sub_step
			// 1 starts calling it.
			turn_phase = 0;
			turn_order_timer = 0;
			turn_order_idx = 0;
			cur_btcnt = 0;
			phase_step = 0;
			btl_sub_step = 1;
			break;
		case 1:
			TurnActionProc();
			break;
		// Handles 2 and any higher value. After BattleTurnEnd the next frame returns to command
		// input with sub_step 0, so the following turn restarts at case 0.
		default:
			BattleTurnEnd();
			btl_step = 6;
			btl_sub_step = 0;
			break;
		}
	}

	/// <summary>
	/// Start of the battle that runs by itself (state 1 to 8): no command input, the turn starts
	/// at once.
	/// </summary>
	public static void bt_spc_init()
	{
		btl_step = 8;
		btl_sub_step = 0;
		btl_turn_cnt = 0;
	}

	/// <summary>
	/// State 8, when not paused: a frame of the battle that runs by itself. When its turn is over
	/// the opening goes on through state 2.
	/// </summary>
	public static void bt_pause_mode_link()
	{
		BattleTurnProc();
		// BattleTurnProc leaves btl_step at 8 until the turn ends, and the change to 6 is the cue
		// to hand over to state 2.
		if (btl_step != 8)
		{
			btc_btl_mode_flg = 0;
			bt_turn = 2;
		}
	}

	/// <summary>
	/// The slot paired with l: a person's car, or the person itself when it has none.
	/// </summary>
	public static int bt_pair_no(int l)
	{
		if (btl_para[l].tank_i >= 0)
		{
			return btl_para[l].tank_i;
		}
		return l;
	}

	/// <summary>
	/// Runs the battle as a state machine on bt_turn, with one state step per WaitFrame. With
	/// otori_flg the path is 0, 4, 1, 8 (the battle runs by itself), 2, 3, 5; without it the path
	/// is 0, 4, 5. Then 5 leads to 6 and 7, and 7 repeats command input and turns. States 9, 11 and
	/// 12 finish, and 12 fades out and ends the loop.
	/// </summary>
	public static IEnumerator command_initialize(bool viewer)
	{
		bool command_first = true;
		bt_turn = 0;
		cheat_cancel = 0;
		ࢬ = 0;
		// Started but not awaited: it runs alongside and stops when bt_turn reaches 12.
		GL.StartCoroutine(BattleModeSelect());
		while (command_first)
		{
			switch (bt_turn)
			{
			case 0:
				// The counter stops at 65530 instead of growing further.
				if (pc_btl_count < 65530)
				{
					pc_btl_count++;
				}
				vs_BtlEscape = 999;
				yield return GL.StartCoroutine(BattleRenderBegin(viewer));
				// bt_status_clear is not called on this path; bt_spc_init in state 1 resets only
				// the step and turn counters.
				if (Encount.otori_flg != 0)
				{
					btc_btl_mode_flg = 0;
					bt_turn = 4;
					vs_BtlEscape = -999;
					SetTempValue(13, new valnetor.GDChara(btl_para[0].no).Name);
					SetTempValue(0, new GDCMonData(0).Name());
				}
				else if (sniper_flg <= 0)
				{
					cmsg.btlmsg_init(12, 18);
					bt_turn = 4;
					btc_btl_mode_flg = 0;
					bt_status_clear();
					vs_BtlEscape = -999;
				}
				break;
			case 4:
				// IsIdleBTLMAll gates each of these transitions, so a state is held until it
				// returns true.
				if (IsIdleBTLMAll())
				{
					btc_btl_mode_flg = 0;
					vs_BtlEscape = -999;
					if (Encount.otori_flg != 0)
					{
						bt_turn = 1;
					}
					else
					{
						bt_turn = 5;
					}
				}
				break;
			case 1:
				if (IsIdleBTLMAll())
				{
					bt_turn = 8;
					btc_btl_mode_flg = 1;
					btc_turn = 5;
					tick_time = 0;
					vs_BtlEscape = 32;
					bt_spc_init();
				}
				break;
			case 2:
				if (IsIdleBTLMAll())
				{
					bt_turn = 3;
				}
				break;
			case 3:
				Encount.otori_flg = 0;
				if (IsIdleBTLMAll())
				{
					bt_turn = 5;
					btc_btl_mode_flg = 0;
					vs_BtlEscape = 32;
					// Turns unit 0 to its default rotation before command input begins.
					bt_chara_rot(btl_para[0], bt_default_rot(btl_para[0], false));
				}
				break;
			case 5:
				BattleEscapeStart();
				break;
			case 6:
				if (IsMotionIdleBTLMAll())
				{
					bt_turn = 7;
				}
				break;
			case 7:
				BattleMMS.m_command_start = true;
				switch (btl_event_no)
				{
				case 10:
				case 11:
				case 16:
				case 43:
					// event_msg_flg, which bt_status_clear clears, makes this message run once.
					// After that the state behaves like the default case.
					if (event_msg_flg == 0)
					{
						msg_man_set(btl_para[4].no);
						int num2 = sys_msgU(F_TATTOO_PASS);
						// A non-zero result skips the group scan, jumps straight to state 8 and
						// closes the message.
						if (num2 == 0)
						{
							int num3 = 0;
							// Scans slots 0 to 8 for group 3 and sets each match and its pair slot
							// to group 0, naming only the first match. The count picks the
							// follow-up message: one for 0 or 1 found, another for more.
							for (int l = 0; l < 9; l++)
							{
								if (btl_para[l].grp == 3)
								{
									if (num3 == 0)
									{
										msg_man_set(btl_para[l].no);
									}
									btl_para[l].grp = 0;
									btl_para[bt_pair_no(l)].grp = 0;
									num3++;
								}
							}
							if (num3 <= 1)
							{
								sys_msgU(F_T07_B1F_LEVER);
							}
							else
							{
								sys_msgU(F_T07_DOOR);
							}
							event_msg_flg = 1;
						}
						else
						{
							bt_turn = 8;
							WS_MessageClose();
						}
					}
					else
					{
						yield return GL.StartCoroutine(BattleCommandStart());
					}
					break;
				case 25:
					// Message 257 is issued on every pass through this state while the condition
					// holds.
					if (btc_btl_mode_flg == 0 && btl_count >= 3)
					{
						sys_msgU(257);
					}
					yield return GL.StartCoroutine(BattleCommandStart());
					break;
				default:
					yield return GL.StartCoroutine(BattleCommandStart());
					break;
				}
				break;
			case 8:
				if (!BattlePauseCheck())
				{
					bt_pause_mode_link();
				}
				break;
			case 9:
				bt_turn = 11;
				break;
			case 11:
				bt_turn = 12;
				break;
			case 12:
				// The loop yields each frame until the fade stops playing, so the battle ends only
				// after the fade-out.
				gekihasisu_check();
				FadeManager.FadeOut(7.5f);
				while (FadeManager.IsPlay())
				{
					yield return 0;
				}
				command_first = false;
				break;
			}
			// Cleared at the end of every iteration, so a set value lasts at most until the
			// current state step has run.
			if (cheat_cancel != 0)
			{
				cheat_cancel = 0;
			}
			yield return GL.StartCoroutine(WaitFrame());
		}
	}

	/// <summary>
	/// Readies every resource the battle needs before bt_init, then unloads only the files recorded
	/// in needOfFiles. eff, the monster pictures, the kodo resources and chara/weapon stay ready,
	/// followed by camera setup and render updates until the fade-in ends.
	/// </summary>
	public static IEnumerator BattleRenderBegin(bool viewer)
	{
		yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory("eff"));
		List<string> needOfFiles = new List<string>();
		// Only player slots with no >= 0 are loaded, and a tank index >= 0 adds that tank's model
		// file.
		for (int i = 0; i < 4; i++)
		{
			if (DATA.in_player[i].no >= 0)
			{
				string fileName = Player.GetFileName(BattlePc.GetPcFileID(DATA.in_player[i].no));
				yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName));
				needOfFiles.Add(fileName);
				if (DATA.in_player[i].tank >= 0)
				{
					int t2 = new valnetor.GDTank((int)DATA.in_player[i].tank).Model();
					string fileName2 = Tank.GetFileName(t2);
					yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName2));
					needOfFiles.Add(fileName2);
				}
			}
		}
		for (int k = 0; k < DATA.mons.Length; k++)
		{
			if (DATA.mons[k].no != 0)
			{
				int num = (int)DATA.mons[k].no;
				GDCMonData gDCMonData = new GDCMonData(num);
				string fileName3 = Enemy.GetFileName(gDCMonData.Pic1);
				yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName3));
				int change_no = gDCMonData.komochi;
				// Follows the komochi chain: each monster's komochi names another monster whose
				// picture is also readied, until 0. After the loop gDCMonData is the last monster
				// of the chain, so its Kodo list is the one used below.
				while (change_no != 0)
				{
					gDCMonData = new GDCMonData(change_no);
					fileName3 = Enemy.GetFileName(gDCMonData.Pic1);
					yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName3));
					change_no = gDCMonData.komochi;
				}
				for (int a = 0; a < gDCMonData.Kodo.Length; a++)
				{
					yield return GL.StartCoroutine(bt_kodo_ready(gDCMonData.Kodo[a].kodo_no));
				}
				// Kodo[0] is readied a second time, and this access throws if Kodo is empty.
				yield return GL.StartCoroutine(bt_kodo_ready(gDCMonData.Kodo[0].kodo_no));
			}
		}
		string fileName4 = "chara/tweapon";
		yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName4));
		needOfFiles.Add(fileName4);
		int num3;
		// A bt_bg of 0 falls back to field 1, and a field whose id is 0 falls back to field 1's
		// id. Example: an id of 42 gives the name built from "BGB042".
		if (bt_bg == 0U)
		{
			num3 = 1;
		}
		else
		{
			num3 = (int)bt_bg;
		}
		int num4 = DATA.btlfld[num3].id;
		if (num4 == 0)
		{
			num4 = DATA.btlfld[1].id;
		}
		string fileName5 = UT.SFN("BGB/" + string.Format("BGB{0:D3}", num4));
		yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName5));
		needOfFiles.Add(fileName5);
		// bt_init runs while these files are ready, and they are unloaded only after it returns.
		bt_init(viewer);
		int j = 0;
		int count = needOfFiles.Count;
		while (j < count)
		{
			GL.m_server.UnloadCacheMemory(needOfFiles[j], false);
			j++;
		}
		yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory("chara/weapon"));
		bt_cam_init();
		// Two BattleRenderUpdate passes surround BattleCameraBegin, then updates run every frame
		// until the fade-in ends.
		bt_cam_menu(true, true);
		yield return GL.StartCoroutine(BattleRenderUpdate());
		BattleCameraBegin();
		yield return GL.StartCoroutine(BattleRenderUpdate());
		bt_cam_menu(true, true);
		FadeManager.FadeIn(7.5f);
		while (!FadeManager.IsPlayEnd())
		{
			yield return GL.StartCoroutine(BattleRenderUpdate());
		}
		yield break;
	}

	/// <summary>
	/// For the first group of attack types, data1 names one monster whose picture is readied, and 0
	/// means none. For type 110, data1 goes to nakama_yobu_x_list and every listed monster's
	/// picture is readied, with a null list skipped. Other types ready nothing.
	/// </summary>
	public static IEnumerator bt_kodo_ready(int kodo_no)
	{
		int num = BTL_ACT_DATA[kodo_no].tokusei;
		_SM_TOKUSEI ost = BTL_ATK_DATA[num];
		switch (ost.atk_type)
		{
		case 105:
		case 106:
		case 107:
		case 108:
		case 109:
		case 111:
		case 112:
		case 113:
		case 114:
		case 115:
		case 116:
		case 117:
		case 118:
		case 123:
		case 125:
		case 127:
		case 186:
		case 210:
		{
			uint data1 = (uint)ost.data1;
			if (data1 != 0U)
			{
				GDCMonData gDCMonData = new GDCMonData((int)data1);
				string fileName = Enemy.GetFileName(gDCMonData.Pic1);
				yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName));
			}
			break;
		}
		case 110:
		{
			uint nakama_type = (uint)ost.data1;
			List<int> list = nakama_yobu_x_list(nakama_type);
			if (list != null)
			{
				int num2 = 0;
				int count = list.Count;
				while (num2 < count)
				{
					GDCMonData gDCMonData2 = new GDCMonData(list[num2]);
					string fileName2 = Enemy.GetFileName(gDCMonData2.Pic1);
					yield return GL.StartCoroutine(GL.m_server.ReadyCacheMemory(fileName2));
					num2++;
				}
			}
			break;
		}
		}
		yield break;
	}
}
