using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using valnetor;
using UnityEngine;

public partial class DATA
{
	public const int TANK_NIMOTU_MAX = 18;

	/// <summary>
	/// Matches the slot count that omosa_keisan_sub walks (slots 0 to 10).
	/// </summary>
	public const int TANK_SOUBI_MAX = 11;

	public const int TANK_HOUDAN_MAX = 15;

	/// <summary>
	/// The load formulas below read slot 0 as the chassis, slots 1 and 2 as C-units, slots 3 and 4
	/// as engines, and slots 5 to 10 as the extra item slots.
	/// </summary>
	public const int TANK_SYASI_I = 0;

	public const int TANK_CUNIT_I = 1;

	public const int TANK_CUNIT2_I = 2;

	public const int TANK_ENGINE_I = 3;

	public const int TANK_ENGINE2_I = 4;

	public const int TANK_ANA_I = 5;

	public const int TANK_ANA_6 = 10;

	public const int TANK_ANA_MAX = 6;

	/// <summary>
	/// sekisai_bonus_set writes these percentages as literals (80, 70, 35, 15), so editing a
	/// constant here does not change that formula.
	/// </summary>
	public const int ET_AISYO_BONUS = 80;

	public const int ET_ASSIST_BONUS = 70;

	public const int ET_TWIM_BONUS = 35;

	public const int ET_SUB_BONUS = 70;

	public const int ET_HEAVY_BONUS = 15;

	public const int ET_GOD_BONUS = 80;

	public const int ET_CONG_BONUS = 35;

	public const int CUNIT_TOKUGI_MAX = 3;

	public const int TNK_MODEL_KABU = 2;

	public const int TNK_MODEL_SUPER = 4;

	public const int TNK_MODEL_AATANK = 7;

	public const int TNK_MODEL_THIRANO = 11;

	public const int TNK_MODEL_TYPE10 = 12;

	public const int TNK_MODEL_BUS = 17;

	public const int TNK_MODEL_OMIKOSI = 21;

	public const int TNK_MODEL_ABRAMS = 22;

	public const int TNK_MODEL_TIGER_I = 26;

	public const int TNK_MODEL_RATTE = 27;

	public const int TNK_MODEL_TYPE90 = 28;

	public const int TNK_MODEL_MAMMUT = 29;

	public const int KAIZO_SP_UP_CHI = 50;

	public const int KAIZO_SP_MAX = 9999;

	public const int KAIZO_SYUBI_UP_CHI = 1;

	public const int KAIZO_SYUBI_MAX = 255;

	public const int KAIZO_MEICYU_UP_CHI = 1;

	public const int KAIZO_KAIHI_UP_CHI = 1;

	public const int KAIZO_KAIHI_MAX = 99;

	public const int KAIZO_MEICYU_MAX = 99;

	public const int KAIZO_SEKISAI_UP_CHI = 25;

	public const int KAIZO_SEKISAI_MAX = 999999;

	public const int KAIZO_KOUGEKI_UP_CHI = 50;

	public const int KAIZO_KOUGEKI_MAX = 9999;

	public const int KAIZO_RENSYA_UP_CHI = 5;

	public const int KAIZO_RENSYA_MAX = 900;

	public const int KAIZO_KAISIN_UP_CHI = 1;

	public const int KAIZO_KAISIN_MAX = 85;

	public const int TEAM_MAX = 5;

	public const int RENTAL_TANK_I = 100;

	public const int RENTAL_TOUROKU_I = 110;

	public const int PREVIEW_TANK_I = 200;

	public const int KIRIFUDA_MAX = 5;

	public const int ITEM_MAX = 999;

	public const int GOLD_MAX = 9999999;

	/// <summary>
	/// GetWantedLvFuel and GetWantedLvGold write 30 and 200 as literals, so these constants do not
	/// drive them.
	/// </summary>
	public const int WANTED_LV_FUEL = 30;

	public const int WANTED_LV_GOLD = 200;

	public const int PLAY_MAX = 4;

	public const int MONS_MAX = 12;

	public const int TOKUGI_MAX = 3;

	public const int BUKI_MAX = 3;

	public const int ZOKUSEI_MAX = 7;

	public const int RENTAL_SERACH_MAX = 20;

	public const int CONTINUE_PCOIN = 10;

	public const int GACHA_SP_COIN = 80;

	public const int GACHA_CHARGE_COIN = 30;

	public const int GACHA_FREE_GOLD = 1000;

	public static ITEM_CATEGO[] FILTER_PARTS = new ITEM_CATEGO[6]
	{
		ITEM_CATEGO.CATEGO_T_SYASI,
		ITEM_CATEGO.CATEGO_T_ENGINE,
		ITEM_CATEGO.CATEGO_T_CUNIT,
		ITEM_CATEGO.CATEGO_T_KIJUU,
		ITEM_CATEGO.CATEGO_T_SE,
		ITEM_CATEGO.CATEGO_T_TAIHOU
	};

	/// <summary>
	/// The sizes 4 and 12 agree with PLAY_MAX and MONS_MAX.
	/// </summary>
	public static _SM_ITEM[] item_t = UT.CreateArray<_SM_ITEM>(100);

	public static _S_PLAYER[] in_player = UT.CreateArray<_S_PLAYER>(4);

	public static _S_MONS[] mons = UT.CreateArray<_S_MONS>(12);

	public static _S_MONS[] in_mons = UT.CreateArray<_S_MONS>(12);

	/// <summary>
	/// Every table field from here on starts null and is assigned by a StartInitialize callback;
	/// reading one before that finishes yields null.
	/// </summary>
	public static CHARACTER_EXP[] CHARACTER_EXP = null;

	public static _SS_SKIL[] SKIL_DATA = null;

	public static _SS_SKIL_LVDATA[] SKIL_LVDATA = null;

	public static _CHARACTER_T[] CHARA_DATA = null;

	public static _CHARACTER_BASE_PARA[] CHARA_BASE_DATA = null;

	public static _SITEM[] ITEM_DATA = null;

	public static _ST_ENGINE[] ST_ENGINE = null;

	public static _ST_CUNIT[] ST_CUNIT = null;

	public static _ST_HEIKI[] ST_TAIHO = null;

	public static _ST_HEIKI[] ST_SE = null;

	public static _ST_HEIKI[] ST_MG = null;

	public static _ST_HEIKI[] ST_KOTEI = null;

	public static _SM_BUKI[] SM_BUKI = null;

	public static _SM_DOUGU[] SM_DOUGU = null;

	public static _ST_SYASI[] ST_SYASI = null;

	public static _ST_KIHON_SYASI[] ST_KIHON_SYASI = null;

	public static ST_ANA_DATA[] ST_ANA_DATA = null;

	public static ST_KAIZOU_DATA[] ST_KAIZOU_DATA = null;

	public static _SM_DATA[] MON_DATA = null;

	public static _ST_ANA_KAIZO_ANA[] ANA_KAIZO = null;

	public static MD_HAITI[] HAITI_DATA = null;

	public static MD_HAITI_IDX[] HAITI_IDX_DATA = null;

	public static _MD_ENC[] ENC_DATA = null;

	public static _MD_PARTY[] MON_PARTY_DATA = null;

	public static SF_BTFLD[] btlfld = null;

	/// <summary>
	/// Read only through GetDmgKeisu.
	/// </summary>
	private static _SB_SHUBI_TYPE[] _TIKARA_RATE = null;

	/// <summary>
	/// Read only through GetTaiShuzoku.
	/// </summary>
	private static _TAI_SHUZOKU_DATA[] _TAI_SHUZOKU_RATE = null;

	/// <summary>
	/// Filled lazily on the first GetTaiShuzoku call; the names are compared with the target field
	/// of the receive_type rows.
	/// </summary>
	private static string[] _BTL_CHR_NAMES = null;

	public static _CLASS_NAME[] CLASS_NAME = null;

	public static _CHARA_GOUSEI_EXP[] GOUSEI_EXP = null;

	public static _USER_LEVEL[] USER_LEVEL = null;

	public static _FACILITIES_EXTEND[] FACILITIES_EXTEND = null;

	public static _SM_ITEM_KOUKA[] ITEM_KOUKA = null;

	public static _SM_ACT[] BTL_ACT_DATA = null;

	public static _SM_TOKUSEI[] BTL_ATK_DATA = null;

	public static SBTLANIME[] btlanm = null;

	public static SB_KIRA[] KIRA_DATA = null;

	public static SB_GEIGEKI[] GEIGEKI_DATA = null;

	public static SCAMERA_DATA[] btlcam = null;

	public static BTL_TOUJOUANIM[] btl_toujouanim = null;

	public static _ST_HUNT_DATA[] HUNT_DATA = null;

	public static _CHARA_MODEL_T[] _CHARA_MODEL = null;

	public static _CHARA_SCALE_T[] _CHARA_SCALE = null;

	private static _MOUNT_MODEL[] _ADD_CHARA_MODEL = null;

	public static QUEST_DATA[] QUEST_DATA = null;

	public static QUEST_AREA_DATA[] _AREA_DATA = null;

	public static QUEST_SKILL_LEVEL[] QUEST_SKILL_LEVEL = null;

	public static GUERRILLA_BONUS[] GUERRILLA_BONUS = null;

	public static TIPS_T[] TIPS_DATA = null;

	public static ERROR_MESSAGE[] ERROR_MESSAGE = null;

	public static LOGIN_BONUS[] LOGIN_BONUS = null;

	public static LOGIN_BONUS_REWARD[] LOGIN_BONUS_REWARD = null;

	public static CUSTOMIZE_GAUGE[] CUSTOMIZE_GAUGE = null;

	private static HELP_SECTION[] _HELP_SECTION_DATA = null;

	private static HELP_DATA[] _HELP_DATA = null;

	/// <summary>
	/// Returns 0 when the player has no map quest for the id. QUEST_DATA is indexed by quest_id, so
	/// ids must equal row positions.
	/// </summary>
	public static int GetWantedLvFuel(int quest_id)
	{
		AGMapQuest mapQuest = UserWork.GetMapQuest(quest_id);
		if (mapQuest != null)
		{
			GUERRILLA_BONUS[] result = UserWork.GuerrillaBonusCheck(quest_id, new GUERRILLA_TYPE[1]
			{
				GUERRILLA_TYPE.FUEL
			});
			// An active FUEL bonus scales use_fuel by its data1 percent and ignores wanted level:
			// use_fuel 20 with data1 50 gives 10. Only the first returned bonus is used.
			if (result.Length > 0)
			{
				float fuel = QUEST_DATA[quest_id].use_fuel;
				fuel *= (float)result[0].data1 / 100f;
				return (int)fuel;
			}
			// Integer division adds one per 30 levels: use_fuel 20 and wanted_lv 65 give 22.
			int wantedFuel = QUEST_DATA[quest_id].use_fuel + mapQuest.wanted_lv / 30;
			return wantedFuel;
		}
		return 0;
	}

	/// <summary>
	/// Gold is get_gold plus 200 per wanted level, e.g. 500 + 3 * 200 = 1100; 0 when the player has
	/// no map quest.
	/// </summary>
	public static int GetWantedLvGold(int quest_id)
	{
		AGMapQuest mapQuest = UserWork.GetMapQuest(quest_id);
		if (mapQuest != null)
		{
			return QUEST_DATA[quest_id].get_gold + mapQuest.wanted_lv * 200;
		}
		return 0;
	}

	/// <summary>
	/// Same formula, but the quest's id indexes QUEST_DATA directly, with no UserWork lookup.
	/// </summary>
	public static int GetWantedLvGold(AGMapQuest mapQuest)
	{
		if (mapQuest != null)
		{
			return QUEST_DATA[mapQuest.id].get_gold + mapQuest.wanted_lv * 200;
		}
		return 0;
	}

	/// <summary>
	/// Each access builds a new, stateless accessor, so TANK_T[i] always reads the current UserWork
	/// tank.
	/// </summary>
	public static _TANK_T_ACCESSOR TANK_T
	{
		get
		{
			return new _TANK_T_ACCESSOR();
		}
	}

	/// <summary>
	/// pow picks the row and ct the column; neither is range-checked, so a bad value throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int GetDmgKeisu(int ct, int pow)
	{
		return _TIKARA_RATE[pow].shubi[ct];
	}

	/// <summary>
	/// szk 0 to 4 selects a name, and the first receive_type row with that name and the same is_def
	/// and job gives the rate; with no match the neutral rate is 100. szk outside 0 to 4 throws.
	/// </summary>
	public static byte GetTaiShuzoku(int szk, int job, int is_def)
	{
		if (_BTL_CHR_NAMES == null)
		{
			_BTL_CHR_NAMES = new string[]
			{
				"バイオ",
				"サイバネティック",
				"マシン",
				"タンク",
				"？（ボスキャラ用）"
			};
		}
		string target = _BTL_CHR_NAMES[szk];
		_TAI_SHUZOKU_DATA[] rates = _TAI_SHUZOKU_RATE;
		foreach (_TAI_SHUZOKU_DATA data in rates)
		{
			if (data.target == target && data.is_def == is_def && data.job == job)
			{
				return data.rate;
			}
		}
		return 100;
	}

	/// <summary>
	/// Binary search that needs _CHARA_MODEL sorted ascending by chara_id, then by act_id. For rows
	/// (1,0), (1,2), (2,0), searching (1,2) checks mid 1 first and matches. A miss logs an error
	/// and returns null.
	/// </summary>
	public static _CHARA_MODEL_T GetCharaModel(int chara_id, int act_id)
	{
		int low = 0;
		int high = DATA._CHARA_MODEL.Length - 1;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			_CHARA_MODEL_T model = DATA._CHARA_MODEL[mid];
			if (chara_id > model.chara_id)
			{
				low = mid + 1;
				continue;
			}
			if (chara_id < model.chara_id)
			{
				high = mid - 1;
				continue;
			}
			if (act_id > model.act_id)
			{
				low = mid + 1;
				continue;
			}
			if (act_id < model.act_id)
			{
				high = mid - 1;
				continue;
			}
			return model;
		}
		Debug.LogError((object)string.Format("chara_id:{0}が見つかりません", chara_id));
		return null;
	}

	/// <summary>
	/// Linear scan that returns the first row with the id, or logs and returns null.
	/// </summary>
	public static _CHARA_SCALE_T GetCharaScale(int chara_id)
	{
		_CHARA_SCALE_T[] scales = DATA._CHARA_SCALE;
		foreach (_CHARA_SCALE_T scale in scales)
		{
			if (scale.chara_id == chara_id)
			{
				return scale;
			}
		}
		Debug.LogError((object)string.Format("chara_id:{0}が見つかりません", chara_id));
		return null;
	}

	/// <summary>
	/// The short cast keeps only the low 16 bits of the value and sign-extends them before the int
	/// lookup.
	/// </summary>
	internal static _MOUNT_MODEL GetMountModel(CA act_id)
	{
		return GetMountModel((int)(short)act_id);
	}

	/// <summary>
	/// Linear scan over the mount model table; the first act_id match wins, and a miss logs and
	/// returns null.
	/// </summary>
	public static _MOUNT_MODEL GetMountModel(int act_id)
	{
		_MOUNT_MODEL[] models = DATA._ADD_CHARA_MODEL;
		foreach (_MOUNT_MODEL model in models)
		{
			if (model.act_id == act_id)
			{
				return model;
			}
		}
		Debug.LogError((object)string.Format("act_id:{0}が見つかりません", act_id));
		return null;
	}

	/// <summary>
	/// Returns null when no area has the id.
	/// </summary>
	public static QUEST_AREA_DATA GetAreaData(int area_id)
	{
		int id = area_id;
		return Enumerable.FirstOrDefault(DATA._AREA_DATA, (QUEST_AREA_DATA a) => a.id == id);
	}

	/// <summary>
	/// Ids 100 and 200 get letter labels; any other id is appended as a number, so 3 gives "エリア3".
	/// </summary>
	public static string GetAreaNum(int area_id)
	{
		if (area_id == 100)
		{
			return "エリアD";
		}
		if (area_id == 200)
		{
			return "エリアG";
		}
		return "エリア" + area_id;
	}

	/// <summary>
	/// Condition codes for tips and help: 0 always passes, 99 and unknown codes never pass, and the
	/// rest ask UserWork whether a feature is unlocked. Code 99 entries are therefore left out of
	/// random tips and help, and are reached only through GetOPNarration.
	/// </summary>
	public static bool TipsJyoukenCheck(int jyouken)
	{
		switch (jyouken)
		{
		default:
			return false;
		case 0:
			return true;
		case 1:
			return UserWork.IsUnlockGenkaiToppa();
		case 10:
			return UserWork.IsUnlockAnaKaizou();
		case 20:
			return UserWork.IsUnlockWEngine();
		case 30:
			return UserWork.IsUnlockWCUnit();
		case 99:
			return false;
		}
	}

	/// <summary>
	/// Draws random indices until cnt distinct messages have passed their condition check,
	/// rejecting repeats by message text. It returns only once TIPS_DATA holds at least cnt
	/// distinct eligible messages; cnt 0 returns an empty array at once.
	/// </summary>
	public static string[] GetRandomTips(int cnt)
	{
		string[] tips = new string[cnt];
		int count = 0;
		while (count < cnt)
		{
			int index = mm4.unity_randi(TIPS_DATA.Length);
			TIPS_T tip = TIPS_DATA[index];
			if (tips.Contains(tip.message))
			{
				continue;
			}
			if (TipsJyoukenCheck(tip.jyouken))
			{
				tips[count++] = tip.message;
			}
		}
		return tips;
	}

	/// <summary>
	/// Gathers, in table order, every message whose condition code equals jyouken exactly, with no
	/// unlock check; the default of 99 picks the entries that random tips never show.
	/// </summary>
	public static string[] GetOPNarration(int jyouken = 99)
	{
		List<string> list = new List<string>();
		TIPS_T[] tips = TIPS_DATA;
		foreach (TIPS_T tip in tips)
		{
			if (tip.jyouken == jyouken)
			{
				list.Add(tip.message);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Keeps only the sections whose condition passes right now, so the result changes as the
	/// player unlocks features.
	/// </summary>
	public static HELP_SECTION[] GetHelpSection()
	{
		HELP_SECTION[] array = _HELP_SECTION_DATA;
		return Enumerable.ToArray(Enumerable.Where(array, (HELP_SECTION sec) => TipsJyoukenCheck(sec.jyouken)));
	}

	/// <summary>
	/// Filters first by section id, then by condition, so a section can come back empty.
	/// </summary>
	public static HELP_DATA[] GetHelpData(int section)
	{
		int target_section = section;
		IEnumerable<HELP_DATA> enumerable = Enumerable.Where(_HELP_DATA, (HELP_DATA a) => a.section_id == target_section);
		HELP_DATA[] array = Enumerable.ToArray(Enumerable.Where(enumerable, (HELP_DATA a) => TipsJyoukenCheck(a.jyouken)));
		return array;
	}

	/// <summary>
	/// Fixed id-to-name table for special abilities; 0 and anything above 49 give the default. Id
	/// 31 is the one _KIGEN_KILO_setup looks for on C-units.
	/// </summary>
	internal static string GetTokuiName(byte tid)
	{
		switch (tid)
		{
		case 1:
			return "身かわし走行";
		case 2:
			return "身かわし歩行";
		case 3:
			return "耐熱仕様";
		case 4:
			return "耐冷仕様";
		case 5:
			return "防音仕様";
		case 6:
			return "対ビーム仕様";
		case 7:
			return "耐電仕様";
		case 8:
			return "アース装着";
		case 9:
			return "特殊装甲";
		case 10:
			return "会心の一発";
		case 11:
			return "ダブルストライク";
		case 12:
			return "トリプルストライク";
		case 13:
			return "キャノンラッシュ";
		case 14:
			return "バルカンラッシュ";
		case 15:
			return "ＳーＥラッシュ";
		case 16:
			return "ダーティラッシュ";
		case 17:
			return "ツインラッシュ";
		case 18:
			return "トリプルラッシュ";
		case 19:
			return "ダブルショット";
		case 20:
			return "トリプルショット";
		case 21:
			return "対空能力";
		case 22:
			return "迎撃能力";
		case 23:
			return "迎撃補助";
		case 24:
			return "迎撃回避能力";
		case 25:
			return "野生の怒り";
		case 26:
			return "特性可変";
		case 27:
			return "神の怒り";
		case 28:
			return "キャノンサポート";
		case 29:
			return "バルカンサポート";
		case 30:
			return "ＳーＥサポート";
		case 31:
			return "エンジン補助";
		case 32:
			return "バイオサポート";
		case 33:
			return "会心続発";
		case 34:
			return "グランドストライク";
		case 35:
			return "ダブルラッシュ";
		case 36:
			return "フォースラッシュ";
		case 37:
			return "グランドラッシュ";
		case 38:
			return "フォースショット";
		case 39:
			return "ファイブショット";
		case 40:
			return "パワーショット";
		case 41:
			return "オーバーショット";
		case 42:
			return "ブレイクショット";
		case 43:
			return "シックスセンス";
		case 44:
			return "ウイリー走行";
		case 45:
			return "天井乗り";
		case 46:
			return "破壊不能";
		case 47:
			return "限界突破";
		case 48:
			return "変形能力";
		case 49:
			return "ドリルロケット";
		default:
			return "なし";
		}
	}

	/// <summary>
	/// True when any party slot with a nonzero num holds a monster whose Zukan equals monster_id;
	/// slots with num 0 are skipped.
	/// </summary>
	private static bool GetShutugenQuestStr_SubMonsterID__ConstMonsterParty(int tbl_idx, int monster_id)
	{
		_MD_PARTY.Elem[] party = DATA.MON_PARTY_DATA[tbl_idx].party;
		foreach (_MD_PARTY.Elem elem in party)
		{
			if (elem.num != 0 && new GDCMonData(elem.monNo).Zukan == monster_id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each in_tbl entry is read by the zokusei value at the same position of the encounter's tile:
	/// 2 means the entry is a party table index, and anything else means it is a monster number.
	/// The tile's zokusei array must be at least as long as in_tbl.
	/// </summary>
	private static bool GetShutugenQuestStr_SubMonsterID__RandomEncount(_MD_ENC enc_data, int monster_id)
	{
		for (int i = 0; i < enc_data.in_tbl.Length; i++)
		{
			if (Encount.TILE_DATA[enc_data.tile_no].zokusei[i] == 2)
			{
				if (GetShutugenQuestStr_SubMonsterID__ConstMonsterParty(enc_data.in_tbl[i], monster_id))
				{
					return true;
				}
				continue;
			}
			if (new GDCMonData(enc_data.in_tbl[i]).Zukan == monster_id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a short text naming where a monster appears. The id is first normalised to its Zukan
	/// number, and a Zukan of 0 gives an empty string.
	/// </summary>
	public static string GetShutugenQuestStr(int monster_id)
	{
		GDCMonData monData = new GDCMonData(monster_id);
		if (monData.Zukan != monster_id)
		{
			monster_id = monData.Zukan;
			if (monster_id == 0)
			{
				return string.Empty;
			}
			monData = new GDCMonData(monster_id);
		}
		bool isStory = false;
		bool hasOther = false;
		List<int> list = new List<int>();
		for (int i = 0; i < QUEST_DATA.Length; i++)
		{
			QUEST_DATA quest = QUEST_DATA[i];
			// A quest counts when the monster is in its usual or lucky encounter table or in its
			// boss party.
			if (GetShutugenQuestStr_SubMonsterID__RandomEncount(ENC_DATA[quest.encount_table_usually_id], monster_id) || GetShutugenQuestStr_SubMonsterID__RandomEncount(ENC_DATA[quest.encount_table_lucky_id], monster_id) || GetShutugenQuestStr_SubMonsterID__ConstMonsterParty((int)quest.boss_id, monster_id))
			{
				// Category 2 quests are listed by index; category 1 marks story; every non-2 match
				// sets hasOther.
				if (quest.category == 2)
				{
					list.Add(i);
				}
				else if (quest.category == 1)
				{
					isStory = true;
					hasOther = true;
				}
				else
				{
					hasOther = true;
				}
			}
		}
		// Up to three category 2 quests are shown as area-sub pairs, and "など" is added when more
		// exist or other categories matched. Matches at 3-1 and 3-2 plus a story quest give
		// "【3-1】【3-2】など".
		if (list.Count > 0)
		{
			string text = string.Empty;
			for (int j = 0; j < 3 && j < list.Count; j++)
			{
				text += string.Format("【{0}-{1}】", DATA.QUEST_DATA[list[j]].area_id, DATA.QUEST_DATA[list[j]].sub_id);
			}
			if (hasOther || list.Count > 3)
			{
				text += "など";
			}
			return text;
		}
		if (isStory)
		{
			return "ストーリー";
		}
		// Also returned when no quest matched at all.
		return "特殊クエスト用";
	}

	private static string GetAssetBundleURL()
	{
		return GL.URL_RES() + "json/";
	}

	/// <summary>
	/// Coroutine run once at startup. Load is synchronous, so every callback has run and set or
	/// left the captured error before the check after the last load.
	/// </summary>
	public static IEnumerator StartInitialize()
	{
		WWW www = new WWW(GetAssetBundleURL() + "game_data");
		yield return www;
		string error = null;
		JsonLoader loader = new JsonLoader();
		if (www.error == null)
		{
			// The archive is decoded with the fixed password "game_data".
			loader.tarball = new ObfuscatedTarBall(www.bytes, "game_data");
		}
		else
		{
			error = www.error;
		}
		// Download failure: after the dialog it switches to Title and then yields forever, so this
		// coroutine never goes on to the loads.
		if (error != null)
		{
			Debug.LogError((object)(www.url + System.Environment.NewLine + error));
			yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog("通信エラーが発生しました。\r\nWi-Fi環境など、通信しやすい場所で再度お試しいただくか、\r\nお時間をおいてのプレイをお願い致します。", BTN.CLOSE));
			UT.ChangeScene("Title", false);
			while (true)
			{
				yield return null;
			}
		}
		// The tarball constructor already made its own decoded copy, so the request can be
		// released here.
		www.Dispose();
		www = null;
		// version.txt is read raw, with no per-entry decode, and parsed as ASCII; non-numeric text
		// leaves DataVersion at 0.
		int.TryParse(System.Text.Encoding.ASCII.GetString(loader.tarball.TryGetContent("version.txt", false)), out UserWork.DataVersion);
		Debug.Log((object)("DataVersion: " + UserWork.DataVersion));
		// Every load is tried even after one fails, and each failure overwrites error, so only the
		// last failing entry's message is reported.
		loader.Load<CHARACTER_EXP>("character_exp.json", delegate(JsonLoader.CallBackParam<CHARACTER_EXP> param)
		{
			if (param.Error == null)
			{
				CHARACTER_EXP = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SS_SKIL>("character_skill.json", delegate(JsonLoader.CallBackParam<_SS_SKIL> param)
		{
			if (param.Error == null)
			{
				SKIL_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SS_SKIL_LVDATA>("character_skill_lvdata.json", delegate(JsonLoader.CallBackParam<_SS_SKIL_LVDATA> param)
		{
			if (param.Error == null)
			{
				SKIL_LVDATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CHARACTER_T>("character.json", delegate(JsonLoader.CallBackParam<_CHARACTER_T> param)
		{
			if (param.Error == null)
			{
				CHARA_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CHARACTER_BASE_PARA>("character_basepara.json", delegate(JsonLoader.CallBackParam<_CHARACTER_BASE_PARA> param)
		{
			if (param.Error == null)
			{
				CHARA_BASE_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_ENGINE>("item_engine.json", delegate(JsonLoader.CallBackParam<_ST_ENGINE> param)
		{
			if (param.Error == null)
			{
				ST_ENGINE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_CUNIT>("item_cunit.json", delegate(JsonLoader.CallBackParam<_ST_CUNIT> param)
		{
			if (param.Error == null)
			{
				ST_CUNIT = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_HEIKI>("item_cannon.json", delegate(JsonLoader.CallBackParam<_ST_HEIKI> param)
		{
			if (param.Error == null)
			{
				ST_TAIHO = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_HEIKI>("item_se.json", delegate(JsonLoader.CallBackParam<_ST_HEIKI> param)
		{
			if (param.Error == null)
			{
				ST_SE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_HEIKI>("item_mg.json", delegate(JsonLoader.CallBackParam<_ST_HEIKI> param)
		{
			if (param.Error == null)
			{
				ST_MG = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_HEIKI>("item_kotei.json", delegate(JsonLoader.CallBackParam<_ST_HEIKI> param)
		{
			if (param.Error == null)
			{
				ST_KOTEI = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_BUKI>("item_smbuki.json", delegate(JsonLoader.CallBackParam<_SM_BUKI> param)
		{
			if (param.Error == null)
			{
				SM_BUKI = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_DOUGU>("item_dougu.json", delegate(JsonLoader.CallBackParam<_SM_DOUGU> param)
		{
			if (param.Error == null)
			{
				SM_DOUGU = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_SYASI>("item_chassis.json", delegate(JsonLoader.CallBackParam<_ST_SYASI> param)
		{
			if (param.Error == null)
			{
				ST_SYASI = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SITEM>("itemlist.json", delegate(JsonLoader.CallBackParam<_SITEM> param)
		{
			if (param.Error == null)
			{
				ITEM_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_KIHON_SYASI>("chassis_base_type.json", delegate(JsonLoader.CallBackParam<_ST_KIHON_SYASI> param)
		{
			if (param.Error == null)
			{
				ST_KIHON_SYASI = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<ST_ANA_DATA>("chassis_ana.json", delegate(JsonLoader.CallBackParam<ST_ANA_DATA> param)
		{
			if (param.Error == null)
			{
				ST_ANA_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<ST_KAIZOU_DATA>("chassis_kaizou.json", delegate(JsonLoader.CallBackParam<ST_KAIZOU_DATA> param)
		{
			if (param.Error == null)
			{
				ST_KAIZOU_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_DATA>("monster.json", delegate(JsonLoader.CallBackParam<_SM_DATA> param)
		{
			if (param.Error == null)
			{
				MON_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_ANA_KAIZO_ANA>("chassis_anakaizou.json", delegate(JsonLoader.CallBackParam<_ST_ANA_KAIZO_ANA> param)
		{
			if (param.Error == null)
			{
				ANA_KAIZO = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<MD_HAITI>("encount_haiti.json", delegate(JsonLoader.CallBackParam<MD_HAITI> param)
		{
			if (param.Error == null)
			{
				HAITI_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<MD_HAITI_IDX>("encount_haiti_idx.json", delegate(JsonLoader.CallBackParam<MD_HAITI_IDX> param)
		{
			if (param.Error == null)
			{
				HAITI_IDX_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_MD_ENC>("encount_data.json", delegate(JsonLoader.CallBackParam<_MD_ENC> param)
		{
			if (param.Error == null)
			{
				ENC_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_MD_PARTY>("encount_spparty.json", delegate(JsonLoader.CallBackParam<_MD_PARTY> param)
		{
			if (param.Error == null)
			{
				MON_PARTY_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<SF_BTFLD>("encount_bg.json", delegate(JsonLoader.CallBackParam<SF_BTFLD> param)
		{
			if (param.Error == null)
			{
				btlfld = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SB_SHUBI_TYPE>("shubi_type.json", delegate(JsonLoader.CallBackParam<_SB_SHUBI_TYPE> param)
		{
			if (param.Error == null)
			{
				_TIKARA_RATE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_TAI_SHUZOKU_DATA>("receive_type.json", delegate(JsonLoader.CallBackParam<_TAI_SHUZOKU_DATA> param)
		{
			if (param.Error == null)
			{
				_TAI_SHUZOKU_RATE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CLASS_NAME>("class_name.json", delegate(JsonLoader.CallBackParam<_CLASS_NAME> param)
		{
			if (param.Error == null)
			{
				CLASS_NAME = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CHARA_GOUSEI_EXP>("character_gousei_exp.json", delegate(JsonLoader.CallBackParam<_CHARA_GOUSEI_EXP> param)
		{
			if (param.Error == null)
			{
				GOUSEI_EXP = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_USER_LEVEL>("user_level.json", delegate(JsonLoader.CallBackParam<_USER_LEVEL> param)
		{
			if (param.Error == null)
			{
				USER_LEVEL = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_FACILITIES_EXTEND>("facilities_extend.json", delegate(JsonLoader.CallBackParam<_FACILITIES_EXTEND> param)
		{
			if (param.Error == null)
			{
				FACILITIES_EXTEND = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_ITEM_KOUKA>("item_effect.json", delegate(JsonLoader.CallBackParam<_SM_ITEM_KOUKA> param)
		{
			if (param.Error == null)
			{
				ITEM_KOUKA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_ACT>("btl_actdata.json", delegate(JsonLoader.CallBackParam<_SM_ACT> param)
		{
			if (param.Error == null)
			{
				BTL_ACT_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_SM_TOKUSEI>("btl_attack.json", delegate(JsonLoader.CallBackParam<_SM_TOKUSEI> param)
		{
			if (param.Error == null)
			{
				BTL_ATK_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<SBTLANIME>("btl_animlist.json", delegate(JsonLoader.CallBackParam<SBTLANIME> param)
		{
			if (param.Error == null)
			{
				btlanm = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<SB_KIRA>("kira_kiradata.json", delegate(JsonLoader.CallBackParam<SB_KIRA> param)
		{
			if (param.Error == null)
			{
				KIRA_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<SB_GEIGEKI>("btl_geigeki.json", delegate(JsonLoader.CallBackParam<SB_GEIGEKI> param)
		{
			if (param.Error == null)
			{
				GEIGEKI_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<SCAMERA_DATA>("btl_camera.json", delegate(JsonLoader.CallBackParam<SCAMERA_DATA> param)
		{
			if (param.Error == null)
			{
				btlcam = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<BTL_TOUJOUANIM>("btl_toujouanim.json", delegate(JsonLoader.CallBackParam<BTL_TOUJOUANIM> param)
		{
			if (param.Error == null)
			{
				btl_toujouanim = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_ST_HUNT_DATA>("challenge_hunt.json", delegate(JsonLoader.CallBackParam<_ST_HUNT_DATA> param)
		{
			if (param.Error == null)
			{
				HUNT_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CHARA_MODEL_T>("chara_model.json", delegate(JsonLoader.CallBackParam<_CHARA_MODEL_T> param)
		{
			if (param.Error == null)
			{
				_CHARA_MODEL = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_CHARA_SCALE_T>("chara_scale.json", delegate(JsonLoader.CallBackParam<_CHARA_SCALE_T> param)
		{
			if (param.Error == null)
			{
				_CHARA_SCALE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<_MOUNT_MODEL>("chara_add_model.json", delegate(JsonLoader.CallBackParam<_MOUNT_MODEL> param)
		{
			if (param.Error == null)
			{
				_ADD_CHARA_MODEL = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<QUEST_DATA>("quest_map.json", delegate(JsonLoader.CallBackParam<QUEST_DATA> param)
		{
			if (param.Error == null)
			{
				QUEST_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<QUEST_AREA_DATA>("quest_area.json", delegate(JsonLoader.CallBackParam<QUEST_AREA_DATA> param)
		{
			if (param.Error == null)
			{
				_AREA_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<QUEST_SKILL_LEVEL>("quest_skill_level.json", delegate(JsonLoader.CallBackParam<QUEST_SKILL_LEVEL> param)
		{
			if (param.Error == null)
			{
				QUEST_SKILL_LEVEL = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		// Built in code, not loaded from the archive.
		GUERRILLA_BONUS = new GUERRILLA_BONUS[19]
		{
			new GUERRILLA_BONUS(GUERRILLA_TYPE.NOP, GUERRILLA_ICON.KARI, 0, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.EXP, GUERRILLA_ICON.EXP_UP, 300, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.GOLD, GUERRILLA_ICON.GOLD_UP, 300, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.ATK, GUERRILLA_ICON.ATK_UP, 200, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.SKILL, GUERRILLA_ICON.SKILL_UP, 200, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.FEVER_ALL, GUERRILLA_ICON.FEVER_ALL, 0, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.FEVER, GUERRILLA_ICON.FEVER_UP, 200, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.JUKUREN, GUERRILLA_ICON.JUKUREN_UP, 200, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.FUEL, GUERRILLA_ICON.FUEL_DOWN, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.TANK_DAISEIKOU, GUERRILLA_ICON.DAISEIKOU_UP, 0, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.TANK_SYNTHESIZE_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.CHARA_DAISEIKOU, GUERRILLA_ICON.DAISEIKOU_UP, 0, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.CHARA_SYNTHESIZE_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.RAREMETAL, GUERRILLA_ICON.RAREMETAL_UP, 150, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.RAREMETAL_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.PAINT_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.ANA_CUSTOMIZE_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.DOUBLE_ENGINE_COST, GUERRILLA_ICON.COST_HALF, 50, 0),
			new GUERRILLA_BONUS(GUERRILLA_TYPE.DOUBLE_CUNIT_COST, GUERRILLA_ICON.COST_HALF, 50, 0)
		};
		// The loaded text holds literal backslash-n pairs; each message is rewritten in place to
		// the platform newline.
		loader.Load<TIPS_T>("tips.json", delegate(JsonLoader.CallBackParam<TIPS_T> param)
		{
			if (param.Error == null)
			{
				TIPS_DATA = param.Data;
				TIPS_T[] tips = TIPS_DATA;
				foreach (TIPS_T tip in tips)
				{
					tip.message = tip.message.Replace("\\n", System.Environment.NewLine);
				}
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<ERROR_MESSAGE>("error_message.json", delegate(JsonLoader.CallBackParam<ERROR_MESSAGE> param)
		{
			if (param.Error == null)
			{
				ERROR_MESSAGE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<LOGIN_BONUS>("login_bonus.json", delegate(JsonLoader.CallBackParam<LOGIN_BONUS> param)
		{
			if (param.Error == null)
			{
				LOGIN_BONUS = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<LOGIN_BONUS_REWARD>("login_bonus_reward.json", delegate(JsonLoader.CallBackParam<LOGIN_BONUS_REWARD> param)
		{
			if (param.Error == null)
			{
				LOGIN_BONUS_REWARD = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<CUSTOMIZE_GAUGE>("customize_gauge.json", delegate(JsonLoader.CallBackParam<CUSTOMIZE_GAUGE> param)
		{
			if (param.Error == null)
			{
				CUSTOMIZE_GAUGE = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<HELP_SECTION>("help_section.json", delegate(JsonLoader.CallBackParam<HELP_SECTION> param)
		{
			if (param.Error == null)
			{
				_HELP_SECTION_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		loader.Load<HELP_DATA>("help_data.json", delegate(JsonLoader.CallBackParam<HELP_DATA> param)
		{
			if (param.Error == null)
			{
				_HELP_DATA = param.Data;
			}
			else
			{
				error = param.Error;
			}
		});
		// A single check covers all the loads above and uses the same dialog, Title switch and
		// endless yield as a download failure.
		if (error != null)
		{
			Debug.LogError((object)error);
			yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog("通信エラーが発生しました。\r\nWi-Fi環境など、通信しやすい場所で再度お試しいただくか、\r\nお時間をおいてのプレイをお願い致します。", BTN.CLOSE));
			UT.ChangeScene("Title", false);
			while (true)
			{
				yield return null;
			}
		}
		// Cleared only when every table loaded without error.
		GameMain.s_needJsonDownload = false;
	}

	/// <summary>
	/// Diagnostic dump for item 1117: for each of its first five chassis holes it logs whether the
	/// hole is the general kind (value 1) or names its fixed weapon, and for general holes it logs
	/// which of the first three kaizo flags are 0.
	/// </summary>
	public static void Test()
	{
		GDCItemData item = new GDCItemData(1117);
		Debug.Log((object)item.Name());
		for (int i = 0; i < 5; i++)
		{
			Debug.Log((object)("穴" + i));
			if (item.GetST_SYASI().Ana[i] == 1)
			{
				Debug.Log("汎用穴");
			}
			else
			{
				Debug.Log((object)("固定武器" + new GDCItemData(ST_ANA_DATA[item.GetST_SYASI().Ana[i]].kotei).Name()));
				continue;
			}
			_ST_ANA_KAIZO_ANA kaizo = item.GetST_SYASI().Kihon().AnaKaizo.Get(i);
			if (kaizo.kaizo[0] == 0)
			{
				Debug.Log("大砲装備不可");
			}
			if (kaizo.kaizo[1] == 0)
			{
				Debug.Log("機銃装備不可");
			}
			if (kaizo.kaizo[2] == 0)
			{
				Debug.Log("SE装備不可");
			}
		}
	}

	/// <summary>
	/// Returns a context whose download has already started; the caller yields WaitForDownload,
	/// then checks GetError before GetResult.
	/// </summary>
	internal static MapDownlodContext DownloadMapData(string world_id)
	{
		MapDownlodContext mapDownlodContext = new MapDownlodContext();
		mapDownlodContext.StartDownload(GetAssetBundleURL() + "map/" + world_id + ".json");
		return mapDownlodContext;
	}

	/// <summary>
	/// Item 1 is shown as a gold amount, e.g. "500G"; a count of 1 shows just the name, and other
	/// counts append it, as in "Namex3".
	/// </summary>
	internal static string GetItemText(ushort item_id, uint num)
	{
		if (item_id == 1)
		{
			return num + "G";
		}
		GDCItemData item = new GDCItemData(item_id);
		if (num == 1)
		{
			return item.Name();
		}
		return item.Name() + "x" + num;
	}

	internal void dprintf(string fmt, params object[] args)
	{
		mm4.dprintf(fmt, args);
	}

	/// <summary>
	/// Maps an item category to the data table family that describes it. The scrap-like, ticket,
	/// event and kirifuda categories share the dougu family; INVALID, TOKUI and unlisted categories
	/// map to none.
	/// </summary>
	internal static ITEM_CATEGO_STRUCT_TYPE ToStructType(ITEM_CATEGO syurui)
	{
		switch (syurui)
		{
		case ITEM_CATEGO.CATEGO_INVALID:
			return ITEM_CATEGO_STRUCT_TYPE.CS_NONE;
		case ITEM_CATEGO.CATEGO_M_BUKI:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_BUKI;
		case ITEM_CATEGO.CATEGO_M_DOUGU:
		case ITEM_CATEGO.CATEGO_M_KAIHUKU:
		case ITEM_CATEGO.CATEGO_M_SENTOU:
		case ITEM_CATEGO._CATEGO_T_SCRAP:
		case ITEM_CATEGO._CATEGO_T_TETUKUZU:
		case ITEM_CATEGO._CATEGO_T_LUMBER:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
		case ITEM_CATEGO.CATEGO_T_SYASI:
			return ITEM_CATEGO_STRUCT_TYPE.CS_ST_SYASI;
		case ITEM_CATEGO.CATEGO_T_ENGINE:
			return ITEM_CATEGO_STRUCT_TYPE.CS_ST_ENGINE;
		case ITEM_CATEGO.CATEGO_T_CUNIT:
			return ITEM_CATEGO_STRUCT_TYPE.CS_ST_CUNIT;
		case ITEM_CATEGO.CATEGO_T_TAIHOU:
		case ITEM_CATEGO.CATEGO_T_KIJUU:
		case ITEM_CATEGO.CATEGO_T_SE:
		case ITEM_CATEGO.CATEGO_T_K_TAIHOU:
		case ITEM_CATEGO.CATEGO_T_K_KIJUU:
		case ITEM_CATEGO.CATEGO_T_K_SE:
			return ITEM_CATEGO_STRUCT_TYPE.CS_ST_HEIKI;
		case ITEM_CATEGO.CATEGO_T_DOUGU:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
		case ITEM_CATEGO.CATEGO_TICKET:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
		case ITEM_CATEGO.CATEGO_TOKUI:
			return ITEM_CATEGO_STRUCT_TYPE.CS_NONE;
		case ITEM_CATEGO.CATEGO_EVENT:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
		case ITEM_CATEGO.CATEGO_KIRIFUDA:
			return ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
		case ITEM_CATEGO.CATEGO_CHARA:
			return ITEM_CATEGO_STRUCT_TYPE.CS_CHARA;
		default:
			return ITEM_CATEGO_STRUCT_TYPE.CS_NONE;
		}
	}

	/// <summary>
	/// Percentage multiplier by rarity, from 100 for common up to 200 for the top tier; unknown
	/// values get 100.
	/// </summary>
	internal static int getRareHosei(byte item_rare)
	{
		switch ((ITEM_REA_TYPE)item_rare)
		{
		case ITEM_REA_TYPE.IRT_COMON:
			return 100;
		case ITEM_REA_TYPE.IRT_REA1:
			return 115;
		case ITEM_REA_TYPE.IRT_REA2:
			return 130;
		case ITEM_REA_TYPE.IRT_REA3:
			return 150;
		case ITEM_REA_TYPE.IRT_REA4:
			return 200;
		default:
			return 100;
		}
	}

	/// <summary>
	/// If slot shiam holds a C-unit, adds 25% of dmg for each tokui entry equal to 31, with integer
	/// division: dmg 400 with 31 listed twice gives 200. An empty slot or another item type gives
	/// 0.
	/// </summary>
	private static int _KIGEN_KILO_setup(GDTank t, int shiam, int dmg)
	{
		int bonus = 0;
		if (t.soubi_parts[shiam].no != 0)
		{
			GDCItemData item = new GDCItemData(t.soubi_parts[shiam].no);
			if (item.ItemType == ITEM_CATEGO.CATEGO_T_CUNIT)
			{
				_ST_CUNIT cunit = item.GetST_CUNIT();
				for (int i = 0; i < cunit.tokui.Length; i++)
				{
					if (cunit.tokui[i] == 31)
					{
						bonus += dmg * 25 / 100;
					}
				}
			}
		}
		return bonus;
	}

	/// <summary>
	/// Extra load capacity from the engine in slot shiam, chosen by its etype; 0 for an empty slot
	/// or a non-engine. The chassis is always read from slot 0.
	/// </summary>
	public static int sekisai_bonus_set(GDTank t, int shiam)
	{
		int bonus = 0;
		if (t.GetSoubi(shiam).no != 0)
		{
			GDCItemData item = new GDCItemData(t.GetSoubi(shiam).no);
			GDCItemData syasiItem = new GDCItemData(t.GetSoubi(0).no);
			GDCTSyasiData body = syasiItem.GetST_SYASI();
			GDCTSyasiKihonData kihon = body.Kihon();
			int power = 0;
			if (t.GetSoubi(shiam).no != 0)
			{
				power = t.GetSoubi(shiam).CalcEnginePower();
			}
			if (item.ItemType == ITEM_CATEGO.CATEGO_T_ENGINE)
			{
				switch ((ENGINE_TYPE)item.GetST_ENGINE().etype)
				{
				// Car, tank, untank and bike engines give 80% of their own power when the chassis
				// type fits: a tank engine of power 500 on a tank chassis adds 400.
				case ENGINE_TYPE.ET_CAR:
					if (kihon.Type == ST_SYASI_TYPE.ST_CAR_TYPE)
					{
						bonus = power * 80 / 100;
					}
					break;
				case ENGINE_TYPE.ET_TANK:
					if (kihon.Type == ST_SYASI_TYPE.ST_TANK_TYPE)
					{
						bonus = power * 80 / 100;
					}
					break;
				case ENGINE_TYPE.ET_UNTANK:
					if (kihon.Type != ST_SYASI_TYPE.ST_TANK_TYPE)
					{
						bonus = power * 80 / 100;
					}
					break;
				case ENGINE_TYPE.ET_BIKE:
					if (kihon.Type == ST_SYASI_TYPE.ST_BIKE_TYPE)
					{
						bonus = power * 80 / 100;
					}
					break;
				// A single engine gets its 80% only when the chassis EngineFlag is 0.
				case ENGINE_TYPE.ET_SINGLE:
					if (t.GetSoubi(0).EngineFlag == 0)
					{
						bonus = power * 80 / 100;
					}
					break;
				// An assist engine in slot 4 adds 70% of the slot 3 engine's power.
				case ENGINE_TYPE.ET_ASSIST:
					if (shiam == 4 && t.GetSoubi(3).no != 0)
					{
						bonus += t.GetSoubi(3).CalcEnginePower() * 70 / 100;
					}
					break;
				// A twin engine in slot 4 adds 35% of slot 3's power only when both slots hold the
				// same item number.
				case ENGINE_TYPE.ET_TWIN:
					if (shiam == 4 && t.GetSoubi(3).no == t.GetSoubi(4).no)
					{
						bonus += t.GetSoubi(3).CalcEnginePower() * 35 / 100;
					}
					break;
				// A sub engine in slot 3 adds 70% of the slot 4 engine's power.
				case ENGINE_TYPE.ET_SUB:
					if (shiam == 3 && t.GetSoubi(4).no != 0)
					{
						bonus += t.GetSoubi(4).CalcEnginePower() * 70 / 100;
					}
					break;
				// A heavy engine adds 15% of its own power when the chassis weight is at least
				// 1500.
				case ENGINE_TYPE.ET_HEAVY:
					if (t.GetSoubi(0).Weight >= 1500)
					{
						bonus = t.GetSoubi(shiam).CalcEnginePower() * 15 / 100;
					}
					break;
				case ENGINE_TYPE.ET_BIO:
					Debug.LogWarning("バイオボーナス未実装");
					break;
				// In slot 4, this tops its power up to slot 3's: power3 600 and power4 450 give
				// 150, and no bonus when slot 4 is already as strong.
				case ENGINE_TYPE.ET_SYBCHRO:
					if (shiam == 4 && t.GetSoubi(3).no != 0)
					{
						int power3 = t.GetSoubi(3).CalcEnginePower();
						int power4 = t.GetSoubi(4).CalcEnginePower();
						if (power4 < power3)
						{
							bonus = power3 - power4;
						}
					}
					break;
				// Adds 80% of slot 4's power only when slot 4 holds an item numbered 183 to 192.
				case ENGINE_TYPE.ET_SHISHIN:
					if (shiam == 3 && t.soubi_parts[4].no >= 183 && t.soubi_parts[4].no <= 192)
					{
						bonus += t.soubi_parts[4].CalcEnginePower() * 80 / 100;
					}
					break;
				// Adds 35% of slot 4's power only when slot 4 holds an item numbered 194 to 202.
				case ENGINE_TYPE.ET_CONG:
					if (shiam == 3 && t.soubi_parts[4].no >= 194 && t.soubi_parts[4].no <= 202)
					{
						bonus += t.soubi_parts[4].CalcEnginePower() * 35 / 100;
					}
					break;
				case ENGINE_TYPE.ET_NORMAL:
				case ENGINE_TYPE.ET_MUSO:
					break;
				}
			}
		}
		return bonus;
	}

	/// <summary>
	/// Total load capacity. shiam 1 skips both engines, shiam 2 skips slot 3, shiam 3 skips slot 4,
	/// and 0 or 4 count both. A nonzero kiseki counts raw engine power only, with no engine
	/// bonuses, no C-unit bonus and no slot-item extras.
	/// </summary>
	public static int sekisai_max_set_sub(GDTank t, int shiam, int kiseki = 0)
	{
		int total = 0;
		if (shiam != 1)
		{
			if (shiam != 2 && t.GetSoubi(3).no != 0)
			{
				total += t.GetSoubi(3).CalcEnginePower();
				if (kiseki == 0)
				{
					total += sekisai_bonus_set(t, 3);
				}
			}
			if (shiam != 3 && t.GetSoubi(4).no != 0)
			{
				total += t.GetSoubi(4).CalcEnginePower();
				if (kiseki == 0)
				{
					total += sekisai_bonus_set(t, 4);
				}
			}
		}
		if (kiseki == 0)
		{
			// The C-unit bonus in slots 1 and 2 is based on the slot 3 engine's power and is added
			// only for shiam 0 or 3.
			if (shiam == 0 || shiam == 3)
			{
				int pow = t.GetSoubi(3).CalcEnginePower();
				total += _KIGEN_KILO_setup(t, 1, pow);
				total += _KIGEN_KILO_setup(t, 2, pow);
			}
			// Each item 729 in slots 5 to 10 adds 1000 plus 100 per kaizo level, so level 2 adds
			// 1200.
			for (int i = 5; i < 11; i++)
			{
				if (t.soubi_parts[i].no == 729)
				{
					total += 1000 + t.soubi_parts[i].kaizo_lv * 100;
				}
			}
		}
		return total;
	}

	/// <summary>
	/// Full capacity with both engines and all bonuses for the tank built from mno.
	/// </summary>
	public static int sekisai_max_set(int mno)
	{
		GDTank t = new GDTank(mno);
		return sekisai_max_set_sub(t, 0);
	}

	/// <summary>
	/// Sums the item weight of all 11 slots, then applies mode: 1 adds w_syam, 2 gives capacity
	/// minus items, 3 also subtracts w_syam, and any other mode returns the item weight alone.
	/// Capacity 1000, items 700 and w_syam 100 give 200 in mode 3.
	/// </summary>
	public static int omosa_keisan_sub(_STANK t, int mode)
	{
		GDTank tank = new GDTank(t);
		int weight = 0;
		for (int i = 0; i < 11; i++)
		{
			_ST_ITEM soubi = tank.GetSoubi(i);
			if (soubi.no != 0)
			{
				GDCItemData item = new GDCItemData(soubi.no);
				weight += item.GetWeight();
			}
		}
		int maxLoad = sekisai_max_set_sub(tank, 0);
		switch (mode)
		{
		case 1:
			weight += tank.w_syam;
			break;
		case 2:
			weight = maxLoad - weight;
			break;
		case 3:
			weight = maxLoad - weight - tank.w_syam;
			break;
		}
		return weight;
	}

	public static int omosa_keisan(int idx, int mode)
	{
		_STANK t = TANK_T[idx];
		return omosa_keisan_sub(t, mode);
	}

	private static byte _get_st_ana_type_from_anaid(int ana_id)
	{
		return new GDCTSyasiAnaData(ana_id).Type;
	}

	/// <summary>
	/// Two-step lookup: the hole id gives a kaizou type byte, and that kaizou row gives the hole
	/// type.
	/// </summary>
	internal static ST_ANA_TYPE getAnaType(int ana_id)
	{
		byte kaizouType = _get_st_ana_type_from_anaid(ana_id);
		return new GDCTSyasiKaizouData((int)kaizouType).AnaType;
	}

	/// <summary>
	/// Weighted random pick: the roll from mm4.RANSU_SET(sum) is compared with running totals, and
	/// index i is returned at the first total above it. With weights {10, 25, 10}, a roll of 20
	/// passes 10 and stops at 35, giving index 1; zero weights add nothing to the total. A roll at
	/// or above the sum falls back to index 0.
	/// </summary>
	public static int K_check(System.Array nn)
	{
		int sum = 0;
		foreach (int value in nn)
		{
			sum += value;
		}
		int roll = mm4.RANSU_SET(sum);
		int acc = 0;
		int index = 0;
		foreach (int value in nn)
		{
			acc += value;
			if (roll < acc)
			{
				return index;
			}
			index++;
		}
		return 0;
	}

	/// <summary>
	/// The four tables widen the spread in steps; only the ICT_RANDOM types are re-rolled, and any
	/// other value is returned unchanged.
	/// </summary>
	private static byte _item_shuriyou_to_koushin(byte koushin, byte item_shuruyou)
	{
		ushort[] nn = new ushort[7]
		{
			0,
			25,
			0,
			25,
			25,
			0,
			0
		};
		ushort[] nn2 = new ushort[7]
		{
			5,
			25,
			5,
			25,
			25,
			5,
			0
		};
		ushort[] nn3 = new ushort[7]
		{
			10,
			25,
			10,
			25,
			25,
			10,
			0
		};
		ushort[] nn4 = new ushort[7]
		{
			20,
			20,
			20,
			20,
			20,
			20,
			0
		};
		switch ((ITEM_COL_TYPE)koushin)
		{
		case ITEM_COL_TYPE.ICT_RANDOM1:
			koushin = (byte)K_check(nn);
			break;
		case ITEM_COL_TYPE.ICT_RANDOM2:
			koushin = (byte)K_check(nn2);
			break;
		case ITEM_COL_TYPE.ICT_RANDOM3:
			koushin = (byte)K_check(nn3);
			break;
		case ITEM_COL_TYPE.ICT_RANDOM4:
			koushin = (byte)K_check(nn4);
			break;
		}
		return koushin;
	}

	/// <summary>
	/// Values 8 and above collapse to 1, so 9 gives 1; 0 to 7 pass through.
	/// </summary>
	private static byte _purinto(byte item_shurui)
	{
		if (item_shurui >= 8)
		{
			item_shurui = 1;
		}
		return item_shurui;
	}

	/// <summary>
	/// Rarity roll: fixed special rarities map to set tiers, and random types roll their table,
	/// with later tables weighted toward higher tiers. A quest_rank of 0 always gives common.
	/// </summary>
	[Obsolete]
	private static ITEM_REA_TYPE _item_rare_to_koushin(ITEM_REA_TYPE koushin, int quest_rank)
	{
		ushort[] nn = new ushort[5]
		{
			65,
			20,
			10,
			5,
			0
		};
		ushort[] nn2 = new ushort[5]
		{
			50,
			25,
			15,
			10,
			0
		};
		ushort[] nn3 = new ushort[5]
		{
			35,
			30,
			20,
			15,
			0
		};
		ushort[] nn4 = new ushort[5]
		{
			20,
			35,
			25,
			20,
			0
		};
		ushort[] nn5 = new ushort[5]
		{
			0,
			40,
			30,
			25,
			5
		};
		switch (koushin)
		{
		case ITEM_REA_TYPE.IRT_DOLL:
			koushin = ITEM_REA_TYPE.IRT_REA2;
			break;
		case ITEM_REA_TYPE.IRT_EVENT:
			koushin = ITEM_REA_TYPE.IRT_COMON;
			break;
		case ITEM_REA_TYPE.IRT_NOSAVE:
			koushin = ITEM_REA_TYPE.IRT_COMON;
			break;
		case ITEM_REA_TYPE.IRT_RANDOM1:
			if (quest_rank == 0)
			{
				koushin = ITEM_REA_TYPE.IRT_COMON;
			}
			else
			{
				koushin = (ITEM_REA_TYPE)K_check(nn);
			}
			break;
		case ITEM_REA_TYPE.IRT_RANDOM2:
			if (quest_rank == 0)
			{
				koushin = ITEM_REA_TYPE.IRT_COMON;
			}
			else
			{
				koushin = (ITEM_REA_TYPE)K_check(nn2);
			}
			break;
		case ITEM_REA_TYPE.IRT_RANDOM3:
			if (quest_rank == 0)
			{
				koushin = ITEM_REA_TYPE.IRT_COMON;
			}
			else
			{
				koushin = (ITEM_REA_TYPE)K_check(nn3);
			}
			break;
		case ITEM_REA_TYPE.IRT_RANDOM4:
			if (quest_rank == 0)
			{
				koushin = ITEM_REA_TYPE.IRT_COMON;
			}
			else
			{
				koushin = (ITEM_REA_TYPE)K_check(nn4);
			}
			break;
		case ITEM_REA_TYPE.IRT_RANDOM5:
			if (quest_rank == 0)
			{
				koushin = ITEM_REA_TYPE.IRT_COMON;
			}
			else
			{
				koushin = (ITEM_REA_TYPE)K_check(nn5);
			}
			break;
		}
		return koushin;
	}

	/// <summary>
	/// Looks up the skill by index in SKIL_DATA and defers to the overload below.
	/// </summary>
	public static int get_skill_rate(int skil_no, int lv)
	{
		return get_skill_rate(SKIL_DATA[skil_no], lv);
	}

	/// <summary>
	/// The skill's hatudo picks a per-level rate table. lv below 1 throws, so entry 0 is never
	/// read, and levels past the end use the last entry: with 10 entries, lv 15 reads data[9]. The
	/// rate is then clamped to 0 to 100.
	/// </summary>
	public static int get_skill_rate(_SS_SKIL seki, int lv)
	{
		if (lv < 1)
		{
			throw new Exception();
		}
		if (lv >= SKIL_LVDATA[(int)seki.hatudo].data.Length)
		{
			lv = SKIL_LVDATA[(int)seki.hatudo].data.Length - 1;
		}
		int rate = SKIL_LVDATA[(int)seki.hatudo].data[lv];
		if (rate < 0)
		{
			rate = 0;
		}
		if (rate > 100)
		{
			rate = 100;
		}
		return rate;
	}
}
