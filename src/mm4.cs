/*
 * Holds the constants and static state shared by every file of the partial class mm4. Most
 * constants work as enumerations (runs 0, 1, 2 …), as single-bit flags that combine with |, or as
 * index numbers for flags, quests, items and monsters; every one is a literal, so changing one
 * never shifts another. A few readonly tables turn one set into another: a status number J_*_NO
 * indexes fbe or fbf to give J_*_FLG bits, a speed 0 to 4 indexes the wait tables, a group number
 * indexes the side-bit tables, and tt_tbl maps a shot number to a row of fbw. The fields after
 * them are static, so each exists once, is shared by all callers, and keeps its value across calls
 * until some code writes it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public partial class mm4
{
    /// <summary>
    /// Effect id bases spaced 1000 apart: 0, 1000, 2000, 3000 and 4000. The blocks stay apart only
    /// while an offset added to a base stays below 1000; an offset of 1000 on BtEffectID_EFG gives
    /// 2000, the value of BtEffectID_EFH.
    /// </summary>
    public const int BtEffectID_NORMAL = 0;
    public const int BtEffectID_EFG = 1000;
    public const int BtEffectID_EFH = 2000;
    public const int BtEffectID_EFM = 3000;
    public const int BtEffectID_EFS = 4000;
    /// <summary>
    /// Negative, so it cannot equal an array index of 0 or above. Its value -2 is also the value of
    /// PASS_F and KODO_END, so a stored -2 alone cannot tell these three apart.
    /// </summary>
    public const int DOLL_SB_PARA_NO = -2;
    /// <summary>
    /// BOGYO_ANIME and KABAU_ANIME are both 106. A switch with one case label for each would not
    /// compile (duplicate case value), and an equality test cannot tell the two apart.
    /// </summary>
    public const int BOGYO_ANIME = 106;
    public const int KABAU_ANIME = 106;
    public const float BT_KURUMA_SHOT_POW = 1f;
    /// <summary>
    /// Both counts are 40, the same number as HOKUTO_FRAME below. They are separate constants, so
    /// editing one leaves the others at 40.
    /// </summary>
    public const int TAMA_SMOKE_OFF_CNT = 40;
    public const int TAMA_WAIT_LOCK_CNT = 40;
    public const float AIR_MIN = 2f;
    public const int HOKUTO_FRAME = 40;
    public const int KODOMO_FRAME = 26;
    public const int TAKASA_TENKUU = 15;
    public const float MONS_CALL_X = 100f;
    public const int MONS_CALL_TIME = 60;
    public const float UNIT_WIDTH_X = 2.4f;
    public const float UNIT_WIDTH_Z = 3.4f;
    /// <summary>
    /// Used for every component of NULL_Vector3 and NULL_Vector4 further down. As a const it is
    /// folded into those initializers at compile time, so where it is declared relative to them
    /// does not matter.
    /// </summary>
    public const float INIT_VAL = 99999f;
    /// <summary>
    /// Three states 0, 1 and 2 in a byte. ACT_NORMAL, ACT_GAIGEKI and ACT_HANSYA further down reuse
    /// the numbers 0 to 2 in a separate set, so the value alone does not show which set a byte
    /// belongs to.
    /// </summary>
    public const byte ACT_STAY = 0;
    public const byte ACT_ON = 1;
    public const byte ACT_END = 2;
    /// <summary>
    /// HANI_MDL_MAX is one past the last kind (HANI_MDL_KANTU is 4), so it can size an array of 5
    /// or bound a loop over 0 to 4. A new kind would take 5, and HANI_MDL_MAX would have to be
    /// raised to 6 by hand.
    /// </summary>
    public const byte HANI_MDL_NONE = 0;
    public const byte HANI_MDL_ONE = 1;
    public const byte HANI_MDL_OGI = 2;
    public const byte HANI_MDL_EN = 3;
    public const byte HANI_MDL_KANTU = 4;
    public const byte HANI_MDL_MAX = 5;
    public const int MONS_ENTRY_MAX = 64;
    public const float DOLL_HEIGHT = 2.5f;
    /// <summary>
    /// Command numbers 0 to 13 in a byte. BTLCMD_END (10) is not the last value: BTLCMD_ATK_TANK,
    /// BTLCMD_TILE and BTLCMD_MENU_RESET take 11 to 13 after it, so a loop that stops at BTLCMD_END
    /// leaves those three out.
    /// </summary>
    public const byte BTLCMD_ATK = 0;
    public const byte BTLCMD_RIDE = 1;
    public const byte BTLCMD_SKILL = 2;
    public const byte BTLCMD_ITEM = 3;
    public const byte BTLCMD_TOUSOU = 4;
    public const byte BTLCMD_SONOTA = 5;
    public const byte BTLCMD_BOUGYO = 6;
    public const byte BTLCMD_KABAU = 7;
    public const byte BTLCMD_POCHI = 8;
    public const byte BTLCMD_SETTING = 9;
    public const byte BTLCMD_END = 10;
    public const byte BTLCMD_ATK_TANK = 11;
    public const byte BTLCMD_TILE = 12;
    public const byte BTLCMD_MENU_RESET = 13;
    /// <summary>
    /// Three kinds 0 to 2. They are int, while the SB_PARA flag words further down are uint, so
    /// these are numbers to compare with ==, not bits.
    /// </summary>
    public const int SB_PARA_TYPE_PC = 0;
    public const int SB_PARA_TYPE_TANK = 1;
    public const int SB_PARA_TYPE_MONS = 2;
    /// <summary>
    /// 9999 is one below ECAM_ID_START (10000), so it never equals an id counted up from that
    /// start.
    /// </summary>
    public const int BANM_CAM_NEXT = 9999;
    public const int BTLMSG_QUEUE_SIZE = 30;
    public const int BTLMSG_BUFLEN = 402;
    public const int LOOKAT_SECRET_DISTANCE = 12345;
    public const int CAMERA_PRIO_DEFAULT = 0;
    public const int CAMERA_PRIO_SP = 1;
    public const int CAMERA_PRIO_ANIM = 2;
    /// <summary>
    /// Camera flag bits that combine with | in one int: the bits taken are 0 to 5, 7, 10 and 30
    /// (1073741824 is 1 &lt;&lt; 30). Bit 31, the sign bit of an int, is not assigned, so none of
    /// these flags makes an int negative.
    /// </summary>
    public const int BT_CAM_FLAG_USE = 1;
    public const int BT_CAM_FLAG_EFF_DONE = 2;
    public const int BT_CAM_FLAG_SHOTLOOK = 4;
    public const int BT_CAM_FLAG_VS = 8;
    public const int BT_CAM_FLAG_ANIM_LAST = 16;
    public const int BT_CAM_FLAG_ANIM_LAST_SKIP = 32;
    public const int BT_CAM_FLAG_POP = 128;
    public const int BT_CAM_FLAG_SHOTLOOK_SP = 1024;
    public const int BT_CAM_FLAG_FORCE_END = 1073741824;
    /// <summary>
    /// 10000, one above BANM_CAM_NEXT (9999). Ids counted up from here stay clear of that value.
    /// </summary>
    public const int ECAM_ID_START = 10000;
    public const float PC_EYE_HEIGHT = 1f;
    public const int BOSS_VOICE_MIN = 20;
    /// <summary>
    /// Four uint bits 0 to 3 (1, 2, 4, 8). ScreenInForceC further down is int, so an &amp; between
    /// it and one of these yields a long.
    /// </summary>
    public const uint SCREEN_IN_FORCE_ALL = 1u;
    public const uint SCREEN_IN_FORCE_USER = 2u;
    public const uint SCREEN_IN_FORCE_TARGET = 4u;
    public const uint SCREEN_IN_FORCE_TARGETS = 8u;
    /// <summary>
    /// Nine separate bits 0 to 8 (1 to 256). Each *2 flag is its own bit, so a test for
    /// CAM_FLAG_OUT_U (2) is false when only CAM_FLAG_OUT_U2 (32) is set.
    /// </summary>
    public const uint CAM_FLAG_BACK_Z = 1u;
    public const uint CAM_FLAG_OUT_U = 2u;
    public const uint CAM_FLAG_OUT_D = 4u;
    public const uint CAM_FLAG_OUT_L = 8u;
    public const uint CAM_FLAG_OUT_R = 16u;
    public const uint CAM_FLAG_OUT_U2 = 32u;
    public const uint CAM_FLAG_OUT_D2 = 64u;
    public const uint CAM_FLAG_OUT_L2 = 128u;
    public const uint CAM_FLAG_OUT_R2 = 256u;
    public const int GEIGEKI_MOT_MAX = 10;
    /// <summary>
    /// Progress numbers 01 to 13 are stored one lower, 0 to 12, so BT_EFF_PROG_01 is 0, not 1.
    /// BT_EFF_PROG_ROOT follows at 13, and BT_EFF_PROG_MAX (14) counts all fourteen values from 0
    /// to 13.
    /// </summary>
    public const sbyte BT_EFF_PROG_01 = 0;
    public const sbyte BT_EFF_PROG_02 = 1;
    public const sbyte BT_EFF_PROG_03 = 2;
    public const sbyte BT_EFF_PROG_04 = 3;
    public const sbyte BT_EFF_PROG_05 = 4;
    public const sbyte BT_EFF_PROG_06 = 5;
    public const sbyte BT_EFF_PROG_07 = 6;
    public const sbyte BT_EFF_PROG_08 = 7;
    public const sbyte BT_EFF_PROG_09 = 8;
    public const sbyte BT_EFF_PROG_10 = 9;
    public const sbyte BT_EFF_PROG_11 = 10;
    public const sbyte BT_EFF_PROG_12 = 11;
    public const sbyte BT_EFF_PROG_13 = 12;
    public const sbyte BT_EFF_PROG_ROOT = 13;
    public const sbyte BT_EFF_PROG_MAX = 14;
    /// <summary>
    /// HIT_SHIFT_MAX (2) counts the two values 0 and 1 and can size an array of two.
    /// </summary>
    public const byte HIT_SHIFT_SIDE = 0;
    public const byte HIT_SHIFT_UP = 1;
    public const byte HIT_SHIFT_MAX = 2;
    /// <summary>
    /// First effect flag word: 31 single bits, 0 to 30, in a uint, from BT_EFF_SHOT_TYPE (1) to
    /// BT_EFF_EFG_DONE_OFF (1073741824 is 1 &lt;&lt; 30). Only bit 31 (2147483648u) is left for a
    /// new flag in this word.
    /// </summary>
    public const uint BT_EFF_SHOT_TYPE = 1u;
    public const uint BT_EFF_TIME_TYPE = 2u;
    public const uint BT_EFF_SHOT_ACTIVE = 4u;
    public const uint BT_EFF_SHOT_TYPE_HIT_XZ = 8u;
    public const uint BT_EFF_SHOT_DRILL = 16u;
    public const uint BT_EFF_BEAM_CTRL = 32u;
    public const uint BT_EFF_BEAM_CTRL2 = 64u;
    public const uint BT_EFF_BEAM_END = 128u;
    public const uint BT_EFF_ROOT = 256u;
    public const uint BT_EFF_MOT_OUT = 512u;
    public const uint BT_EFF_HIT_END = 1024u;
    public const uint BT_EFF_MISS_END = 2048u;
    public const uint BT_EFF_HANSYA_END = 4096u;
    public const uint BT_EFF_END = 8192u;
    public const uint BT_EFF_SMOKE_END = 16384u;
    public const uint BT_EFF_GAIGEKI_SHOT = 32768u;
    public const uint BT_EFF_GAIGEKI_MISS = 65536u;
    public const uint BT_EFF_GAIGEKI_SUCC = 131072u;
    public const uint BT_EFF_ENSYUTU = 262144u;
    public const uint BT_EFF_INIT_END = 524288u;
    public const uint BT_EFF_MISS_BOMB = 1048576u;
    public const uint BT_EFF_FIDLE = 2097152u;
    public const uint BT_EFF_EFG_REMOVE = 4194304u;
    public const uint BT_EFF_HENSIN_SUCC = 8388608u;
    public const uint BT_EFF_EFG_UPDATE_OFF = 16777216u;
    public const uint BT_EFF_START = 33554432u;
    public const uint BT_EFF_WEAPON = 67108864u;
    public const uint BT_EFF_WEAPON_WAITOFF = 134217728u;
    public const uint BT_EFF_WEAPON_WAIT_END = 268435456u;
    public const uint BT_EFF_QUICK_SHOT = 536870912u;
    public const uint BT_EFF_EFG_DONE_OFF = 1073741824u;
    /// <summary>
    /// Second effect flag word. Its bits start again at 1, so BT_EFF2_SHOT_VIB_OFF equals
    /// BT_EFF_SHOT_TYPE and BT_EFF2_SHOT_BLOCK equals BT_EFF_TIME_TYPE. A BT_EFF2_* value has
    /// meaning only in a word separate from the BT_EFF_* one; putting both sets into one uint would
    /// make unrelated flags test as the same bit.
    /// </summary>
    public const uint BT_EFF2_SHOT_VIB_OFF = 1u;
    public const uint BT_EFF2_SHOT_BLOCK = 2u;
    public const uint BT_EFF2_SHOT_SMP = 4u;
    public const uint BT_EFF2_GAIGEKI_MISS2 = 8u;
    /// <summary>
    /// 8192 is BT_EFF_END alone (1 &lt;&lt; 13), not a union of the other *_END bits such as
    /// BT_EFF_HIT_END or BT_EFF_BEAM_END. A test against this mask therefore matches that single
    /// bit only.
    /// </summary>
    public const uint BT_EFF_ENDFLAGS = 8192u;
    /// <summary>
    /// Position kinds 0 to 7 in a byte. There is no *_MAX or count constant for this set.
    /// </summary>
    public const byte POS_TYPE_NORMAL = 0;
    public const byte POS_TYPE_ED = 1;
    public const byte POS_TYPE_HIT_ASHIMOTO = 2;
    public const byte POS_TYPE_ASHIMOTO = 3;
    public const byte POS_TYPE_GROUND = 4;
    public const byte POS_TYPE_BARIA = 5;
    public const byte POS_TYPE_AXIS = 6;
    public const byte POS_TYPE_CENTER = 7;
    /// <summary>
    /// CAM_EFF_NONE is 0 and the three shock levels are 1 to 3, so a byte left at its default 0
    /// reads as CAM_EFF_NONE.
    /// </summary>
    public const byte CAM_EFF_NONE = 0;
    public const byte CAM_EFF_SHOCK_1 = 1;
    public const byte CAM_EFF_SHOCK_2 = 2;
    public const byte CAM_EFF_SHOCK_3 = 3;
    /// <summary>
    /// 3.1415927f is π rounded to float, the same value as Unity's Mathf.PI.
    /// </summary>
    public const float M_PI_F = 3.1415927f;
    public const float NEAR_CLIP_DEFAULT = 0.1f;
    public const float FAR_CLIP_DEFAULT = 2000f;
    /// <summary>
    /// Indexes 0 to 13 for buf and btTempValue, both created with TEMP_NUM (14) entries. The digits
    /// take 0 to 9, TEMP_I, TEMP_K, TEMP_M and TEMP_N continue at 10 to 13, so TEMP_N is the last
    /// valid slot and TEMP_NUM itself is out of range.
    /// </summary>
    public const int TEMP_0 = 0;
    public const int TEMP_1 = 1;
    public const int TEMP_2 = 2;
    public const int TEMP_3 = 3;
    public const int TEMP_4 = 4;
    public const int TEMP_5 = 5;
    public const int TEMP_6 = 6;
    public const int TEMP_7 = 7;
    public const int TEMP_8 = 8;
    public const int TEMP_9 = 9;
    public const int TEMP_I = 10;
    public const int TEMP_K = 11;
    public const int TEMP_M = 12;
    public const int TEMP_N = 13;
    public const int TEMP_NUM = 14;
    /// <summary>
    /// internal, so visible only inside this assembly. From SYS_EVENT_NPC_MSG1 to
    /// SYS_BTL_TABARARETA the values run without a gap from 190 to 200, while SYS_BT_MSG_KYORI_NOT
    /// (7) and SYS_BTL_KABAU_M (96) stand apart.
    /// </summary>
    internal const int SYS_BT_MSG_KYORI_NOT = 7;
    internal const int SYS_BTL_KABAU_M = 96;
    internal const int SYS_EVENT_NPC_MSG1 = 190;
    internal const int SYS_EVENT_NPC_MSG2 = 191;
    internal const int SYS_EVENT_NPC_MSG3 = 192;
    internal const int SYS_EVENT_NPC_MSG4 = 193;
    internal const int SYS_BTL_DMG_KYUSYU = 194;
    internal const int SYS_BTL_MOTO_MODORU = 195;
    internal const int SYS_BTL_MSG_JIMETU = 196;
    internal const int SYS_BTL_BARIA = 197;
    internal const int SYS_BTL_IKIKAERI = 198;
    internal const int SYS_BTL_GOLDANT_BUNRETU = 199;
    internal const int SYS_BTL_TABARARETA = 200;
    /// <summary>
    /// Each constant marked [Obsolete] still compiles to its value, but every use outside its own
    /// declaration raises compiler warning CS0612. The attribute has no message and no error flag,
    /// so such a use never stops a build.
    /// </summary>
    [Obsolete]
    internal const int ITEM_NO_MEISAI_MAN = 138;
    [Obsolete]
    internal const int ITEM_NO_MAMONO_YOKE = 188;
    [Obsolete]
    internal const int ITEM_NO_MAMONO_YOSE = 189;
    [Obsolete]
    internal const int ITEM_NO_LION_HEAD = 472;
    [Obsolete]
    internal const int ITEM_NO_BAO_SHIELD = 837;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK1 = 1155;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK2 = 1156;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK3 = 1157;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK4 = 1158;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK5 = 1159;
    [Obsolete]
    internal const int ITEM_NO_TILEPACK6 = 1160;
    [Obsolete]
    internal const int ITEM_NO_KANKI_SOUCHI = 1162;
    [Obsolete]
    internal const int ITEM_NO_COAT_1 = 1167;
    [Obsolete]
    internal const int ITEM_NO_COAT_2 = 1168;
    [Obsolete]
    internal const int ITEM_NO_COAT_3 = 1169;
    [Obsolete]
    internal const int ITEM_NO_COAT_4 = 1170;
    [Obsolete]
    internal const int ITEM_NO_COAT_5 = 1171;
    [Obsolete]
    internal const int ITEM_NO_ASUCHEIN = 1172;
    [Obsolete]
    internal const int ITEM_NO_ASUCHEIN2 = 1173;
    [Obsolete]
    internal const int ITEM_NO_ASUCHEIN3 = 1174;
    [Obsolete]
    internal const int ITEM_NO_USAGI = 1175;
    [Obsolete]
    internal const int ITEM_NO_ANZEN = 1176;
    [Obsolete]
    internal const int ITEM_NO_TORI_FUN = 1223;
    /// <summary>
    /// 2572 is above ITEM_NO_LAST (1589), so it falls outside the item number range declared
    /// further down.
    /// </summary>
    [Obsolete]
    internal const int SHASI_BIO_MANMOSU = 2572;
    /// <summary>
    /// ushort monster numbers from 10104 to 10760. They lie above the int MON_* numbers 0 to 315
    /// declared near the end, so the two sets never share a value. They widen to int implicitly,
    /// but storing an int into a ushort needs a cast.
    /// </summary>
    public const ushort MON_NINGENTYPE_W = 10104;
    public const ushort MON_SPACE_ZONBI_E = 10193;
    public const ushort MON_GESURA_1 = 10241;
    public const ushort MON_GESURA_2 = 10242;
    public const ushort MON_MINISCRAP_H3 = 10370;
    public const ushort MON_MINISCRAP_R3 = 10371;
    public const ushort MON_MINISCRAP_L3 = 10372;
    public const ushort MON_TRANS_3 = 10417;
    public const ushort MON_GOGON_1 = 10462;
    public const ushort MON_GOGON_2 = 10463;
    public const ushort MON_GOGON_3 = 10464;
    public const ushort MON_SATUJIN_KI = 10551;
    public const ushort MON_KIGAN = 10576;
    public const ushort MON_BENISIO_BIKE_B = 10606;
    public const ushort MON_WANIGEBA1 = 10612;
    public const ushort MON_WANIGEBA2 = 10613;
    public const ushort MON_CLOUDON = 10638;
    public const ushort MON_CLOUDON_B = 10639;
    public const ushort MON_BONIA_C = 10644;
    public const ushort MON_KURAIA_C = 10648;
    public const ushort MON_TAMAGON_A = 10652;
    public const ushort MON_WARUBARACAR = 10667;
    public const ushort MON_SASO_ROLAR = 10670;
    public const ushort MON_TARANTIGAER_A = 10674;
    public const ushort MON_TARANTIGAER_B = 10675;
    public const ushort MON_GOMODOCOP_A = 10678;
    public const ushort MON_GOMODOCOP_B = 10679;
    public const ushort MON_KUROMOGURA_A2 = 10682;
    public const ushort MON_KUROMOGURA_B = 10683;
    public const ushort MON_KUROMOGURA_C = 10684;
    public const ushort MON_LAST_BOSS_Z = 10687;
    public const ushort MON_LAST_BOSS = 10688;
    public const ushort MON_MUKAGOU = 10733;
    public const ushort MON_DESFINKS_A = 10756;
    public const ushort MON_DESFINKS_B = 10760;
    /// <summary>
    /// BTL_PARA_MAX is 23. turn_order, turn_order_time and trg_list further down are created with
    /// 24 entries, one more than this.
    /// </summary>
    public const int BTL_PARA_MAX = 23;
    public const int BTL_PARA_DOLL = 8;
    public const int BTL_PARA_TANK = 9;
    public const int BTL_PARA_MON = 13;
    /// <summary>
    /// BTL_WIN, BTL_LOSE and BTL_DRAW are plain values 1 to 3; BTL_RIDATU to BTL_TIMEUP are single
    /// bits from 4 to 64. Because 3 is 1 | 2, BTL_DRAW &amp; BTL_WIN is nonzero: a bit test for
    /// BTL_WIN also passes for BTL_DRAW, and only an equality test separates them.
    /// </summary>
    public const int BTL_WIN = 1;
    public const int BTL_LOSE = 2;
    public const int BTL_DRAW = 3;
    public const int BTL_RIDATU = 4;
    public const int BTL_NIGETA = 8;
    public const int BTL_NO_HUNT = 16;
    public const int BTL_NOT = 32;
    public const int BTL_TIMEUP = 64;
    /// <summary>
    /// Group numbers 0 to 4, the indexes of the five-entry tables fbk, fbl and fbm. A sixth group
    /// would have to add an entry to all three tables.
    /// </summary>
    public const int GRP_A = 0;
    public const int GRP_B = 1;
    public const int GRP_C = 2;
    public const int GRP_X = 3;
    public const int GRP_X2 = 4;
    public const int SP_DMG_HOSEI = 20;
    public const int SP_DMG_HOSEI2 = 13;
    public const int KAISIN_RITU = 4;
    public const int SYUBI_HOSEI = 3;
    public const int TAMA_MUGEN_NO = 254;
    public const int RENTA_ID_NO = 14;
    /// <summary>
    /// Race and kind bits in a ushort: bits 0 to 4 (1 to 16), then GRAP_F at bit 14 and BOSS_F at
    /// bit 15. BOSS_F is 32768, the same number as NAKIGOTO_FLG, which MON_TYPE_DATA stores for
    /// race 12 (UMA_A), so a BOSS_F test against that table matches that entry.
    /// </summary>
    public const ushort SEIBUTU_F = 1;
    public const ushort KIKAI_F = 2;
    public const ushort MUKIBUTU_F = 4;
    public const ushort DENKI_F = 8;
    public const ushort TANK_F = 16;
    public const ushort BOSS_F = 32768;
    public const ushort GRAP_F = 16384;
    /// <summary>
    /// Negative markers that cannot be a valid index. PASS_F and KODO_END are both -2, so a
    /// returned -2 reads as either one.
    /// </summary>
    public const int PASS_F = -2;
    public const int OK_F = -1;
    public const int KODO_END = -2;
    /// <summary>
    /// One int flag word over bits 0 to 15: TOJIKOMORI_F to GEIGEKI_KAIHI_F take bits 0 to 7,
    /// J_PTDMG_FLG1 to J_PTDMG_FLG4 bits 8 to 11, and RIDATU_FLG to NAKIGOTO_FLG bits 12 to 15.
    /// Clearing with &amp; ~J_PTDMG_FLG_ALL removes the four J_PTDMG bits and leaves the other
    /// twelve.
    /// </summary>
    public const int TOJIKOMORI_F = 1;
    public const int TAIKU_F = 2;
    public const int SYANAI_KANKI_F = 4;
    public const int ZOKUSEI_UP1_F = 8;
    public const int ZOKUSEI_UP2_F = 16;
    public const int ZOKUSEI_UP3_F = 32;
    public const int YUWAKU_DEF_F = 64;
    public const int GEIGEKI_KAIHI_F = 128;
    public const int J_PTDMG_FLG1 = 256;
    public const int J_PTDMG_FLG2 = 512;
    public const int J_PTDMG_FLG3 = 1024;
    public const int J_PTDMG_FLG4 = 2048;
    /// <summary>
    /// 3840 = 256 + 512 + 1024 + 2048, exactly J_PTDMG_FLG1 to J_PTDMG_FLG4. The sum is written as
    /// a literal, so a fifth flag of this kind would not join the mask unless this value is changed
    /// too.
    /// </summary>
    public const int J_PTDMG_FLG_ALL = 3840;
    public const int RIDATU_FLG = 4096;
    public const int BOGYO_FLG = 8192;
    public const int HARITUKE_FLG = 16384;
    public const int NAKIGOTO_FLG = 32768;
    /// <summary>
    /// A second set starting again at bit 0: BOGYO_F (1) has the value of TOJIKOMORI_F and NERAI_F
    /// (2) that of TAIKU_F, so these five bits only mean something in a word separate from the one
    /// above. BOGYO_F (1) and BOGYO_FLG (8192) are different numbers.
    /// </summary>
    public const int BOGYO_F = 1;
    public const int NERAI_F = 2;
    public const int KAISIN_IPPATU_F = 4;
    public const int NINJA_F = 8;
    public const int TEPPEKI_F = 16;
    /// <summary>
    /// Three limits: 32 and 24 are positive, while BTL_ENC_STEP2_MAX is negative (-6).
    /// </summary>
    public const int BTL_ENC_STEP_MAX = 32;
    public const int BTL_ENC_STEP1_MAX = 24;
    public const int BTL_ENC_STEP2_MAX = -6;
    /// <summary>
    /// First per-slot flag word as uint: single bits 0 to 30, with bit 18 taken by SB_PARA_FLAG_a3
    /// below. Bit 31 (2147483648u) is the only bit of this word not assigned.
    /// </summary>
    public const uint SB_PARA_FLAG_ACTOR = 1u;
    public const uint SB_PARA_FLAG_ACTOR_SP = 2u;
    public const uint SB_PARA_FLAG_TARGET = 4u;
    public const uint SB_PARA_FLAG_MENU_PC = 8u;
    public const uint SB_PARA_FLAG_COLOR_1 = 16u;
    public const uint SB_PARA_FLAG_CURSOR_OK = 32u;
    public const uint SB_PARA_FLAG_AREA_B = 64u;
    public const uint SB_PARA_FLAG_HIDE = 128u;
    public const uint SB_PARA_FLAG_MOVE = 256u;
    public const uint SB_PARA_FLAG_CHK = 512u;
    public const uint SB_PARA_FLAG_CHK2 = 1024u;
    public const uint SB_PARA_FLAG_DIE_FLASH_OFF = 2048u;
    public const uint SB_PARA_FLAG_HM_START = 4096u;
    public const uint SB_PARA_FLAG_MOVE2 = 8192u;
    public const uint SB_PARA_FLAG_SCL = 16384u;
    public const uint SB_PARA_FLAG_MOVE3 = 32768u;
    public const uint SB_PARA_FLAG_TENJO = 65536u;
    public const uint SB_PARA_FLAG_MOVEEND_HIDE = 131072u;
    public const uint SB_PARA_FLAG_MOVE4 = 524288u;
    public const uint SB_PARA_FLAG_MOVE5 = 1048576u;
    public const uint SB_PARA_FLAG_MOVE_WAIT_OFF = 2097152u;
    public const uint SB_PARA_FLAG_MOVE_WAIT_VISI_ON = 4194304u;
    public const uint SB_PARA_FLAG_ORIRU_ACT = 8388608u;
    public const uint SB_PARA_FLAG_SINDAFURI = 16777216u;
    public const uint SB_PARA_FLAG_CHK3 = 33554432u;
    public const uint SB_PARA_FLAG_CHK4 = 67108864u;
    public const uint SB_PARA_FLAG_KYODAI = 134217728u;
    public const uint SB_PARA_FLAG_RUN = 268435456u;
    public const uint SB_PARA_FLAG_FLASH = 536870912u;
    public const uint SB_PARA_FLAG_CHILD = 1073741824u;
    /// <summary>
    /// Bit 18, left free by the flags above: holds the party's idle pose.
    /// </summary>
    public const uint SB_PARA_FLAG_a3 = 262144u;
    /// <summary>
    /// Second per-slot flag word, bits 0 to 18 (1 to 262144). Its values repeat the first word's,
    /// so SB_PARA_FLAG2_FIDLE equals SB_PARA_FLAG_ACTOR and SB_PARA_FLAG2_SIBOU_CHILD equals
    /// SB_PARA_FLAG_a3; a FLAG2 bit only means something when tested in the FLAG2 word.
    /// </summary>
    public const uint SB_PARA_FLAG2_FIDLE = 1u;
    public const uint SB_PARA_FLAG2_NIGERU = 2u;
    public const uint SB_PARA_FLAG2_ATKS = 4u;
    public const uint SB_PARA_FLAG2_HM_BIKE = 8u;
    public const uint SB_PARA_FLAG2_HM_BIKE2 = 16u;
    public const uint SB_PARA_FLAG2_MOVEEND_STAY = 32u;
    public const uint SB_PARA_FLAG2_GUARD_MOT = 64u;
    public const uint SB_PARA_FLAG2_YUWAKU = 128u;
    public const uint SB_PARA_FLAG2_BOSS_DIE = 256u;
    public const uint SB_PARA_FLAG2_SHOT_VIB_OFF = 512u;
    public const uint SB_PARA_FLAG2_SIBOU_ACT = 1024u;
    public const uint SB_PARA_FLAG2_MOVE_KORO = 2048u;
    public const uint SB_PARA_FLAG2_TARGET_OFF = 4096u;
    public const uint SB_PARA_FLAG2_BOSS_DIE_MOT = 8192u;
    public const uint SB_PARA_FLAG2_BOSS_DIE_VOICE = 16384u;
    public const uint SB_PARA_FLAG2_OVERKILL_OFF = 32768u;
    public const uint SB_PARA_FLAG2_TEKIRAND_ROT = 65536u;
    public const uint SB_PARA_FLAG2_SP0_STRAT = 131072u;
    public const uint SB_PARA_FLAG2_SIBOU_CHILD = 262144u;
    /// <summary>
    /// Two byte values, 3 and 4. They are plain numbers, not bits.
    /// </summary>
    public const byte SB_PARA_UP_RITU_NIRIN = 3;
    public const byte SB_PARA_UP_RITU_HAGAKUR = 4;
    /// <summary>
    /// Stat numbers 0 to 7. ST_ALL_NO (4) sits between the single stats 0 to 3 and the three values
    /// ST_DOG_NO to ST_BOY_NO at 5 to 7.
    /// </summary>
    public const byte ST_HP_NO = 0;
    public const byte ST_ATK_NO = 1;
    public const byte ST_DEF_NO = 2;
    public const byte ST_SPD_NO = 3;
    public const byte ST_ALL_NO = 4;
    public const byte ST_DOG_NO = 5;
    public const byte ST_GIRL_NO = 6;
    public const byte ST_BOY_NO = 7;
    /// <summary>
    /// ushort attack flags on bits 1 to 5 (2 to 32). Bit 0 (value 1) is not assigned in this set.
    /// </summary>
    public const ushort SB_ATK_FLAG_GAIGEKI = 2;
    public const ushort SB_ATK_FLAG_MISS = 4;
    public const ushort SB_ATK_FLAG_HANSYA = 8;
    public const ushort SB_ATK_FLAG_BSL = 16;
    public const ushort SB_ATK_FLAG_CAM_DISABLE = 32;
    /// <summary>
    /// Step numbers 0 to 12 in declaration order. BTL_END is 9 and BTL_END0 to BTL_END2 follow at
    /// 10 to 12, so a test such as step &gt;= BTL_END is true for all four of them.
    /// </summary>
    public const byte BTL_INIT = 0;
    public const byte BTL_MON_CALL = 1;
    public const byte BTL_MON_CALL1B = 2;
    public const byte BTL_MON_CALL2 = 3;
    public const byte BTL_CAR_OUT = 4;
    public const byte BTL_ENC1 = 5;
    public const byte BTL_ENC2 = 6;
    public const byte BTL_COMM = 7;
    public const byte BTL_ACT = 8;
    public const byte BTL_END = 9;
    public const byte BTL_END0 = 10;
    public const byte BTL_END1 = 11;
    public const byte BTL_END2 = 12;
    /// <summary>
    /// Six phase numbers 0 to 5; ACT_PHASE is 0, so a byte left at its default reads as ACT_PHASE.
    /// </summary>
    public const byte ACT_PHASE = 0;
    public const byte KODO_PHASE = 1;
    public const byte KEIZOKU_PHASE = 2;
    public const byte CLER_PHASE = 3;
    public const byte FUKKI_PHASE = 4;
    public const byte DMG_PHASE = 5;
    /// <summary>
    /// Action codes 0 to 16. They do not map onto the BTLCMD_* numbers by one offset: BTLCMD_ATK is
    /// 0 while ATK_CODE is 1, yet BOUGYO_CODE and KABAU_CODE equal BTLCMD_BOUGYO and BTLCMD_KABAU
    /// (6 and 7).
    /// </summary>
    public const byte NOP_CODE = 0;
    public const byte ATK_CODE = 1;
    public const byte NORIORI_CODE = 2;
    public const byte TOKUGI_CODE = 3;
    public const byte DOUGU_CODE = 4;
    public const byte NIGE_CODE = 5;
    public const byte BOUGYO_CODE = 6;
    public const byte KABAU_CODE = 7;
    public const byte ETC_CODE = 8;
    public const byte POCHI_CODE = 9;
    public const byte MODE_CODE = 10;
    public const byte SP_CODE = 11;
    public const byte SP_CODE2 = 12;
    public const byte SP_CODE3 = 13;
    public const byte SP_CODE4 = 14;
    public const byte SP_CODE5 = 15;
    public const byte SP_CODE6 = 16;
    /// <summary>
    /// Eighteen kinds 0 to 17. KD_ATK_CAR2 and KD_DOLL come after KD_FUKKI (15), so they do not sit
    /// next to the other KD_ATK_* values.
    /// </summary>
    public const byte KD_ATK_MAN = 0;
    public const byte KD_ATK_CAR = 1;
    public const byte KD_ATK_BIKE = 2;
    public const byte KD_ATK_MON = 3;
    public const byte KD_ATK_SPS = 4;
    public const byte KD_TOKUGI = 5;
    public const byte KD_ITEM = 6;
    public const byte KD_NIGERU = 7;
    public const byte KD_SIBOU = 8;
    public const byte KD_GEIGEKI = 9;
    public const byte KD_SYUTUGEN = 10;
    public const byte KD_KEIZOKU = 11;
    public const byte KD_SPC = 12;
    public const byte KD_BOGYO = 13;
    public const byte KD_KABAU = 14;
    public const byte KD_FUKKI = 15;
    public const byte KD_ATK_CAR2 = 16;
    public const byte KD_DOLL = 17;
    /// <summary>
    /// Values 0 to 3, a separate set from ACT_STAY, ACT_ON and ACT_END even though the numbers 0 to
    /// 2 appear in both.
    /// </summary>
    public const byte ACT_NORMAL = 0;
    public const byte ACT_GAIGEKI = 1;
    public const byte ACT_HANSYA = 2;
    public const byte ACT_HASON_SYORI = 3;
    /// <summary>
    /// Fifteen values 0 to 14. R_JIBAKU2 (11) is not next to R_JIBAKU (2); the numbers follow
    /// declaration order, not name.
    /// </summary>
    public const byte R_ATK = 0;
    public const byte R_KYUKETU = 1;
    public const byte R_JIBAKU = 2;
    public const byte R_KAIFUKU = 3;
    public const byte R_HANSYA = 4;
    public const byte R_GEIGEKI = 5;
    public const byte R_YOBU1 = 6;
    public const byte R_YOBU2 = 7;
    public const byte R_HENSIN = 8;
    public const byte R_HENSIN2 = 9;
    public const byte R_HENSIN3 = 10;
    public const byte R_JIBAKU2 = 11;
    public const byte R_ETC = 12;
    public const byte R_KYODAIKA = 13;
    public const byte R_ATENIGE = 14;
    /// <summary>
    /// Four values 0 to 3; DMG_NURMAL is 0, so a default byte reads as that value.
    /// </summary>
    public const byte DMG_NURMAL = 0;
    public const byte DMG_KAISIN = 1;
    public const byte DMG_KAWASI = 2;
    public const byte DMG_KAISIN_SP = 3;
    public const byte KEKKA_NG = 0;
    public const byte KEKKA_OK = 1;
    public const byte N_NOTTENAI = 0;
    public const byte N_BIKE = 1;
    public const byte N_TANK = 2;
    /// <summary>
    /// TYPE_MAX (7) counts the values 0 to 6 and can size an array with one entry for each.
    /// </summary>
    public const byte TYPE_H = 0;
    public const byte TYPE_B = 1;
    public const byte TYPE_T = 2;
    public const byte TYPE_M = 3;
    public const byte TYPE_C = 4;
    public const byte TYPE_D = 5;
    public const byte TYPE_S = 6;
    public const byte TYPE_MAX = 7;
    /// <summary>
    /// Race numbers 0 to 16, the indexes of MON_TYPE_DATA's 17 entries. For example TANK_A (6)
    /// reads KIKAI_F, SAIB_A (2) reads SEIBUTU_F | KIKAI_F = 3, SAIB_BG (14) reads SEIBUTU_F alone,
    /// and UMA_A (12) reads NAKIGOTO_FLG. A race of 17 or more would index past that table.
    /// </summary>
    public const byte BAIO_A = 0;
    public const byte BAIO_B = 1;
    public const byte SAIB_A = 2;
    public const byte SAIB_B = 3;
    public const byte MASIN_A = 4;
    public const byte MASIN_B = 5;
    public const byte TANK_A = 6;
    public const byte TANK_B = 7;
    public const byte BIKE_A = 8;
    public const byte BIKE_B = 9;
    public const byte INSECT = 10;
    public const byte PLANT = 11;
    public const byte UMA_A = 12;
    public const byte BAIO_AG = 13;
    public const byte SAIB_BG = 14;
    public const byte TANK_AG = 15;
    public const byte TANK_BG = 16;
    /// <summary>
    /// Four values 0 to 3.
    /// </summary>
    public const byte HITO_TYPE = 0;
    public const byte CAR_TYPE = 1;
    public const byte SPS_TYPE = 2;
    public const byte SKIL_TYPE = 3;
    /// <summary>
    /// Eight values 0 to 7. KANZEN_K2 (6) and KAHEN_R (7) come after NIJYU_K (5) rather than next
    /// to the names they resemble.
    /// </summary>
    public const byte KANZEN_R = 0;
    public const byte SAKA_R = 1;
    public const byte GAKE_R = 2;
    public const byte HIMO_R = 3;
    public const byte KANZEN_K = 4;
    public const byte NIJYU_K = 5;
    public const byte KANZEN_K2 = 6;
    public const byte KAHEN_R = 7;
    /// <summary>
    /// Twenty-two values 0 to 21 in a byte, with no count constant; HIKOU_TYPE2 (18) and
    /// CHIJYO_TYPE2 (19) sit far from HIKOU_TYPE (1) and CHIJYO_TYPE (0).
    /// </summary>
    public const byte CHIJYO_TYPE = 0;
    public const byte HIKOU_TYPE = 1;
    public const byte FUYUUHIKOU_TYPE = 2;
    public const byte FUYUU_TYPE = 3;
    public const byte SYUNBIN_TYPE = 4;
    public const byte GOKUSYOU_TYPE = 5;
    public const byte GOKUSYOU_TYPE2 = 6;
    public const byte KOTEI_TYPE = 7;
    public const byte SUICYUU_TYPE = 8;
    public const byte CHICYUU_TYPE = 9;
    public const byte TENKUU_TYPE = 10;
    public const byte STEALTH_TYPE = 11;
    public const byte WALL_TYPE = 12;
    public const byte TANK_TYPE = 13;
    public const byte MIKAWASI_TYPE1 = 14;
    public const byte MIKAWASI_TYPE2 = 15;
    public const byte GHOST_TYPE = 16;
    public const byte KINPUN_TYPE = 17;
    public const byte HIKOU_TYPE2 = 18;
    public const byte CHIJYO_TYPE2 = 19;
    public const byte MOTO_TYPE = 20;
    public const byte KIRIKAE_TYPE = 21;
    /// <summary>
    /// Fourteen values 0 to 13 in a byte.
    /// </summary>
    public const byte ATT_CYOKUSETU = 0;
    public const byte ATT_HOUDAN = 1;
    public const byte ATT_KIJYU = 2;
    public const byte ATT_NOT_HOUDAN = 3;
    public const byte ATT_GAS = 4;
    public const byte ATT_ROCET = 5;
    public const byte ATT_TAIKU = 6;
    public const byte ATT_SUICTYU = 7;
    public const byte ATT_CHICYU = 8;
    public const byte ATT_NOT_GEIGEKI = 9;
    public const byte ATT_CANON = 10;
    public const byte ATT_LONGT = 11;
    public const byte ATT_SUPA = 12;
    public const byte ATT_MISA = 13;
    /// <summary>
    /// Nine element numbers 0 to 8 in a byte; Z_TUUJYOU is 0.
    /// </summary>
    public const byte Z_TUUJYOU = 0;
    public const byte Z_KAEN = 1;
    public const byte Z_BEEM = 2;
    public const byte Z_DENKI = 3;
    public const byte Z_ONPA = 4;
    public const byte Z_GAS = 5;
    public const byte Z_REIKI = 6;
    public const byte Z_SOKUSI = 7;
    public const byte Z_SAN = 8;
    /// <summary>
    /// SR_NOP is 0 and the three ranges follow at 1 to 3.
    /// </summary>
    public const byte SR_NOP = 0;
    public const byte SR_SHORT = 1;
    public const byte SR_MIDDLE = 2;
    public const byte SR_LONG = 3;
    /// <summary>
    /// Status numbers 0 to 40. Numbers 0 to 30 index fbe and fbf, 31 entries each: J_MOE2_NO (14)
    /// gives J_MOE2_FLG from fbe but the whole J_MOE_FLG from fbf. J_DENGEKI_NO (31) and every
    /// later number fall past both tables, so only 0 to 30 may index them.
    /// </summary>
    public const byte J_SINI_NO = 0;
    public const byte J_HARITUKE_NO = 1;
    public const byte J_MAHI_NO = 2;
    public const byte J_NERU_NO = 3;
    public const byte J_KIZETU_NO = 4;
    public const byte J_HASAMI_NO = 5;
    public const byte J_YUWAKU_NO = 6;
    public const byte J_BASAKU_NO = 7;
    public const byte J_BLADE_NO = 8;
    public const byte J_PANDA_NO = 9;
    public const byte J_RAN_NO = 10;
    public const byte J_MOE3_NO = 11;
    public const byte J_HIE3_NO = 12;
    public const byte J_DOKU3_NO = 13;
    public const byte J_MOE2_NO = 14;
    public const byte J_HIE2_NO = 15;
    public const byte J_DOKU2_NO = 16;
    public const byte J_MOE1_NO = 17;
    public const byte J_HIE1_NO = 18;
    public const byte J_DOKU1_NO = 19;
    public const byte J_SAN_NO = 20;
    public const byte J_SEME_NO = 21;
    public const byte J_METUBUSI_NO = 22;
    public const byte J_KEMU1_NO = 23;
    public const byte J_KEMU2_NO = 24;
    public const byte J_KEMU3_NO = 25;
    public const byte J_KEMU4_NO = 26;
    public const byte J_KEMU5_NO = 27;
    public const byte J_GASO_NO = 28;
    public const byte J_BANNO_NO = 29;
    public const byte J_MOEHIE_NO = 30;
    public const byte J_DENGEKI_NO = 31;
    public const byte J_RANDOM_NO = 32;
    public const byte J_ATK_UP_NO = 33;
    public const byte J_ATK_DOWN_NO = 34;
    public const byte J_DEF_UP_NO = 35;
    public const byte J_DEF_DOWN_NO = 36;
    public const byte J_SPD_UP_NO = 37;
    public const byte J_SPD_DOWN_NO = 38;
    public const byte J_ALL_UP_NO = 39;
    public const byte J_HATUDO_UP_NO = 40;
    /// <summary>
    /// Four values 0 to 3.
    /// </summary>
    public const byte KT_METUBUSI = 0;
    public const byte KT_MOE = 1;
    public const byte KT_HIE = 2;
    public const byte KT_GASS = 3;
    /// <summary>
    /// Eleven values 0 to 10; SZ_KISYU_BACK (10) comes after SZ_KISYU6 (9), apart from SZ_BACK (3).
    /// </summary>
    public const byte SZ_TANTAI = 0;
    public const byte SZ_GRP = 1;
    public const byte SZ_TOKUSYU = 2;
    public const byte SZ_BACK = 3;
    public const byte SZ_KISYU1 = 4;
    public const byte SZ_KISYU2 = 5;
    public const byte SZ_KISYU3 = 6;
    public const byte SZ_KISYU4 = 7;
    public const byte SZ_KISYU5 = 8;
    public const byte SZ_KISYU6 = 9;
    public const byte SZ_KISYU_BACK = 10;
    /// <summary>
    /// sbyte values 1 to 18. No constant in this set has the value 0.
    /// </summary>
    public const sbyte AI_POCHI = 1;
    public const sbyte AI_KUMA = 2;
    public const sbyte AI_BLADE = 3;
    public const sbyte AI_PANDA = 4;
    public const sbyte AI_BASAKU_PC = 5;
    public const sbyte AI_YUWAKU_PC = 6;
    public const sbyte AI_RAN_PC = 7;
    public const sbyte AI_RAN_MON = 8;
    public const sbyte AI_COPY_MON = 9;
    public const sbyte AI_COPY_CAR = 10;
    public const sbyte AI_NPC_A = 11;
    public const sbyte AI_NPC_B = 12;
    public const sbyte AI_NPC_C = 13;
    public const sbyte AI_NPC_MERON = 14;
    public const sbyte AI_NPC_MARUCO = 15;
    public const sbyte AI_DOLL = 16;
    public const sbyte AI_NPC_MISAKI = 17;
    public const sbyte AI_NPC_KARIN = 18;
    /// <summary>
    /// Values 0 to 46 in a byte. The *_OLD values 13 to 15 are separate from SYORI_SGON_HEAD to
    /// SYORI_SGON_LHAND (4 to 6), so the two groups are different numbers.
    /// </summary>
    public const byte SYORI_NONE = 0;
    public const byte SYORI_HP_RAND = 1;
    public const byte SYORI_KYODAI = 2;
    public const byte SYORI_SGON = 3;
    public const byte SYORI_SGON_HEAD = 4;
    public const byte SYORI_SGON_RHAND = 5;
    public const byte SYORI_SGON_LHAND = 6;
    public const byte SYORI_TETU_TAMA = 7;
    public const byte SYORI_DARUMA_1 = 8;
    public const byte SYORI_DARUMA_2 = 9;
    public const byte SYORI_DARUMA_3 = 10;
    public const byte SYORI_DARUMA_4 = 11;
    public const byte SYORI_DARUMA_END = 12;
    public const byte SYORI_SGON_HEAD_OLD = 13;
    public const byte SYORI_SGON_RHAND_OLD = 14;
    public const byte SYORI_SGON_LHAND_OLD = 15;
    public const byte SYORI_SENJYU = 16;
    public const byte SYORI_SENJYU_1 = 17;
    public const byte SYORI_SENJYU_2 = 18;
    public const byte SYORI_SENJYU_3 = 19;
    public const byte SYORI_SENJYU_4 = 20;
    public const byte SYORI_SENJYU_5 = 21;
    public const byte SYORI_SENJYU_6 = 22;
    public const byte SYORI_BOGYO = 23;
    public const byte SYORI_TENJYOU_IDOU = 24;
    public const byte SYORI_HP_BAI = 25;
    public const byte SYORI_TENTOU_TAIHOU = 26;
    public const byte SYORI_TENTOU_KAEN = 27;
    public const byte SYORI_TENTOU_BEAM = 28;
    public const byte SYORI_TENTOU_ONPA = 29;
    public const byte SYORI_TENTOU_HEAD = 30;
    public const byte SYORI_TENTOU = 31;
    public const byte SYORI_KEN_ANIME_MULTI = 32;
    public const byte SYORI_TENJYOU = 33;
    public const byte SYORI_YADOKARI_KARA = 34;
    public const byte SYORI_BOSS_SIBOU = 35;
    public const byte SYORI_BURUDO_DRILL = 36;
    public const byte SYORI_GOLDANT_BUNRETU = 37;
    public const byte SYORI_TETU_KOROGASI = 38;
    public const byte SYORI_HP_BAIZO = 39;
    public const byte SYORI_SGON_BOSS = 40;
    public const byte SYORI_GURD = 41;
    public const byte SYORI_TENKU = 42;
    public const byte SYORI_GRP_C = 43;
    public const byte SYORI_KIENAI = 44;
    public const byte SYORI_KODOMO = 45;
    public const byte SYORI_BOSS_SIBOU_TS = 46;
    /// <summary>
    /// Three values 0 to 2.
    /// </summary>
    public const byte STSP_NOP = 0;
    public const byte STSP_PAWER_SHOT = 1;
    public const byte STSP_HASON_SHOT = 2;
    /// <summary>
    /// Values 0 to 70 in a byte, each one above the last; BE_NOP is 0.
    /// </summary>
    public const byte BE_NOP = 0;
    public const byte BE_WANTED = 1;
    public const byte BE_WANTED_SEARI = 2;
    public const byte BE_WANTED_SP_A = 3;
    public const byte BE_WANTED_SP_B = 4;
    public const byte BE_BOSS_1 = 5;
    public const byte BE_SITENO1 = 6;
    public const byte BE_BOSS_2 = 7;
    public const byte BE_SENSEI = 8;
    public const byte BE_SINANAI = 9;
    public const byte BE_KARIN_1 = 10;
    public const byte BE_KARIN_1b = 11;
    public const byte BE_KARIN_2 = 12;
    public const byte BE_MARUDE_A = 13;
    public const byte BE_MARUDE_B = 14;
    public const byte BE_SINNJITU = 15;
    public const byte BE_KANSEN_A = 16;
    public const byte BE_POLE = 17;
    public const byte BE_JINGI = 18;
    public const byte BE_SIRO = 19;
    public const byte BE_OTORI_MASA = 20;
    public const byte BE_OTORI_TARO = 21;
    public const byte BE_HENRI = 22;
    public const byte BE_BORO = 23;
    public const byte BE_EMURI = 24;
    public const byte BE_BEE_MUGEN = 25;
    public const byte BE_SORUO_1 = 26;
    public const byte BE_SORUO_2 = 27;
    public const byte BE_RESUKO_1 = 28;
    public const byte BE_RESUKO_2 = 29;
    public const byte BE_SAIMIN = 30;
    public const byte BE_ERIKA_A = 31;
    public const byte BE_ERIKA_B = 32;
    public const byte BE_NINJIN = 33;
    public const byte BE_JOUSI = 34;
    public const byte BE_AERNORUD = 35;
    public const byte BE_CAP = 36;
    public const byte BE_RUBI = 37;
    public const byte BE_ERU = 38;
    public const byte BE_JIBAKU = 39;
    public const byte BE_TARAN = 40;
    public const byte BE_NINGEN_SEN = 41;
    public const byte BE_KIGAN = 42;
    public const byte BE_JONIY_KANSEN = 43;
    public const byte BE_ZUKIYA = 44;
    public const byte BE_KABE_SEN = 45;
    public const byte BE_SATUJIN = 46;
    public const byte BE_VS_NPC = 47;
    public const byte BE_RORIPOP = 48;
    public const byte BE_SYOGOTENSI = 49;
    public const byte BE_SINANAI_B = 50;
    public const byte BE_BIGCANON_A = 51;
    public const byte BE_BIGCANON_B = 52;
    public const byte BE_RORIPOP2 = 53;
    public const byte BE_MARUDE_C = 54;
    public const byte BE_NINJIN2 = 55;
    public const byte BE_NARAZU = 56;
    public const byte BE_SASORI = 57;
    public const byte BE_ROCKWELL1 = 58;
    public const byte BE_KIKAIHEI1 = 59;
    public const byte BE_WANTED_CL = 60;
    public const byte BE_WANTED_GR = 61;
    public const byte BE_WANTED_TED = 62;
    public const byte BE_TAMAGON = 63;
    public const byte BE_TAMAGON2 = 64;
    public const byte BE_WARUBARA = 65;
    public const byte BE_JONIY_SANSEN = 66;
    public const byte BE_VS_NPC2 = 67;
    public const byte BE_LASBOSS = 68;
    public const byte BE_WANTED_CL2 = 69;
    public const byte BE_KABE = 70;
    /// <summary>
    /// Five values 0 to 4; HEZ_NOP is 0.
    /// </summary>
    public const byte HEZ_NOP = 0;
    public const byte HEZ_SIRO_MARU = 1;
    public const byte HEZ_KURO_MARU = 2;
    public const byte HEZ_SANKAKU = 3;
    public const byte HEZ_BATU = 4;
    /// <summary>
    /// The letters do not follow the values: A is 2, B is 1, C is 0, D is 3, and HEL_LV_0 shares 0
    /// with HEL_LV_C. Sorting by value puts C first and D last.
    /// </summary>
    public const byte HEL_LV_A = 2;
    public const byte HEL_LV_B = 1;
    public const byte HEL_LV_C = 0;
    public const byte HEL_LV_D = 3;
    public const byte HEL_LV_0 = 0;
    /// <summary>
    /// Three rising values, 20, 60 and 100.
    /// </summary>
    public const int TANK_HASON1 = 20;
    public const int TANK_HASON2 = 60;
    public const int TANK_TAIHA = 100;
    /// <summary>
    /// Flag indexes begin here at 0 and rise by one per line up to F_WISH_FUTURE_WING_BUY (836).
    /// Being literals, none of them moves when a line is added or removed.
    /// </summary>
    public const int FLAG_USERS_TYPE = 0;
    public const int FLAG_TOORINA_LIST = 1;
    public const int FLAG_MONS_LIST = 2;
    public const int FLAG_MAN_SOUBI_LIST = 3;
    public const int FLAG_TANK_HEIKI_LIST = 4;
    public const int FLAG_GEKIHA_SU = 5;
    public const int FLAG_GEKIHA_BONUS = 6;
    public const int FLAG_MCOMP_BONUS = 7;
    public const int FLAG_CURSOR_KIOKU = 8;
    public const int FLAG_GUIDE_SEITON = 9;
    public const int FLAG_LOVE_MACHINE = 10;
    public const int FLAG_KUNSHO = 11;
    public const int FLAG_HORI_KOUKANDO = 12;
    public const int FLAG_GOLDCHIME = 13;
    public const int FLAG_RENTAL_MEMBER = 14;
    public const int FLAG_RENTAL_GOLD = 15;
    public const int F_RENTAL_TANK_BUY = 16;
    public const int FLAG_RUISEKI_TANTI = 17;
    public const int FLAG_RUISEKI_INTEL = 18;
    public const int FLAG_RUISEKI_KIRA = 19;
    public const int F_DRUMCAN_ITEM = 20;
    public const int FLAG_BATTLE_CAMERA_SAVE = 21;
    public const int FF_POCHI_MAKE = 22;
    public const int FLAG_BIO_TANK = 23;
    public const int FLAG_TETUKUZU = 24;
    public const int FLAG_NUMENUME = 25;
    public const int FLAG_RARE_METAL = 26;
    public const int FLAG_RARE_METAL_GET = 27;
    public const int FLAG_AZUKETA_YAKITORI_PARTS = 28;
    public const int FLAG_BSMAP_ZOOM = 29;
    public const int FLAG_BSMAP_CAMERA = 30;
    public const int FLAG_2ND_GAME = 31;
    public const int FLAG_GAME_CLEAR = 32;
    public const int FLAG_GAME_CLEAR_COUNT = 33;
    public const int FINTE_AVVI = 34;
    public const int FINTE_SARA = 35;
    public const int FINTE_RUCKYNA = 36;
    public const int F_D14_COURSES_CLEAR = 37;
    public const int F_KOUKAN_TANK = 38;
    public const int F_HUNTING_CLEAR = 39;
    public const int FLAG_MARKET_BUY = 40;
    public const int FLAG_BIO_TANK_COL = 41;
    public const int FLAG_HIKITUGI_YOBI = 42;
    public const int FLAG_CLR_START = 43;
    public const int FLAG_TBOX_OPEN = 44;
    public const int FLAG_GET_SYOKIN = 45;
    public const int FLAG_YUMEIDO = 46;
    public const int FLAG_WANTED_LIST = 47;
    public const int FLAG_GEKIHA_LV = 48;
    public const int FLAG_GEKIHA_DATE = 49;
    public const int FLAG_SENREKI_DISP_NUMBER = 50;
    public const int FLAG_SENSOR_LIST = 51;
    public const int FLAG_SENSOR_SW = 52;
    public const int FLAG_BS_MAP_LIST = 53;
    public const int FLAG_TENSOU_LIST = 54;
    public const int FLAG_DOCK_LIST = 55;
    public const int FLAG_DOCK_DUNGEON = 56;
    public const int FLAG_RENTAL_TANK_LIST = 57;
    public const int FLAG_TENSOU_JIKO = 58;
    public const int FLAG_WANTED_CNT = 59;
    public const int FLAG_GUIDE = 60;
    public const int F_SUBQUEST = 61;
    public const int FLAG_ENC_HOSEI1 = 62;
    public const int FLAG_ENC_HOSEI2 = 63;
    public const int FLAG_YAKITORI_RADAR = 64;
    public const int FLAG_TEIKI_USED = 65;
    public const int FLAG_TEGAMI = 66;
    public const int FLAG_WINEPOINT_AZUKARI = 67;
    public const int FLAG_WINEPOINT_STATE = 68;
    public const int FLAG_WINEPOINT_NUM = 69;
    /// <summary>
    /// Spelled FLAF, not FLAG; it is still index 70 in the same run, and a search for FLAG_TAIRETU
    /// finds nothing.
    /// </summary>
    public const int FLAF_TAIRETU = 70;
    public const int FLAG_HINATA_2ND = 71;
    /// <summary>
    /// Index 72, a separate number from FLAG_MARKET_BUY (40), so the two names do not refer to the
    /// same index.
    /// </summary>
    public const int OLD_FLAG_MARKET_BUY = 72;
    public const int FLAG_MARKET_TANK_IDX = 73;
    public const int F_JIHANKI_COUNT = 74;
    public const int FLAG_SYS_YOBI07 = 75;
    public const int FLAG_NANORI = 76;
    public const int FLAG_HOTSEED = 77;
    public const int FLAG_EVENT_BATTLE_CHARA = 78;
    public const int FLAG_MOVIE_DATETIME = 79;
    public const int FLAG_YAKITORI_PASS_COUNT = 80;
    public const int FLAG_LOVE_GET = 81;
    public const int FLAG_PROTECTAKUZU = 82;
    public const int FLAG_PROTECTAKUZUYA_ITEM = 83;
    public const int FLAG_YAKITORIHO_COMP = 84;
    public const int FLAG_YAKITORIHO_KUMIAWASE = 85;
    public const int FLAG_YOBI = 86;
    public const int F_INTSTART_AVVI = 87;
    public const int F_INTSTART_SARA = 88;
    public const int F_INTSTART_RUCKYNA = 89;
    public const int FINTE_AVVI_LAST = 90;
    public const int FINTE_SARA_LAST = 91;
    public const int FINTE_RUCKYNA_LAST = 92;
    public const int FINTE_SARA_BUY_LIST = 93;
    public const int FINTE_RUCKYNA_BUY_LIST = 94;
    public const int FS_SAKABAOYAJI = 95;
    public const int FS_OTUMAMIONNA = 96;
    public const int FF_SHOW_ENDING = 97;
    public const int FF_ZENMETU_COUNT = 98;
    /// <summary>
    /// AFLAG_00 to AFLAG_12 take 99 to 111, FS_HORIDASIMONO takes 112 and AFLAG_END is 113. A range
    /// from AFLAG_00 up to but not including AFLAG_END therefore covers 14 indexes, FS_HORIDASIMONO
    /// among them.
    /// </summary>
    public const int AFLAG_00 = 99;
    public const int AFLAG_01 = 100;
    public const int AFLAG_02 = 101;
    public const int AFLAG_03 = 102;
    public const int AFLAG_04 = 103;
    public const int AFLAG_05 = 104;
    public const int AFLAG_06 = 105;
    public const int AFLAG_07 = 106;
    public const int AFLAG_08 = 107;
    public const int AFLAG_09 = 108;
    public const int AFLAG_10 = 109;
    public const int AFLAG_11 = 110;
    public const int AFLAG_12 = 111;
    public const int FS_HORIDASIMONO = 112;
    public const int AFLAG_END = 113;
    /// <summary>
    /// LFLAG_00 to LFLAG_25 take 114 to 139, and FSAKABA_ODAIJIN, FLAG_DOCK_DISABLE,
    /// F_HO_TARGET_HASSEI and FS_HORIDASIMONO_MAPIN take 140 to 143 before LFLAG_END (144). A range
    /// from LFLAG_00 up to but not including LFLAG_END covers 30 indexes, those four among them.
    /// </summary>
    public const int LFLAG_00 = 114;
    public const int LFLAG_01 = 115;
    public const int LFLAG_02 = 116;
    public const int LFLAG_03 = 117;
    public const int LFLAG_04 = 118;
    public const int LFLAG_05 = 119;
    public const int LFLAG_06 = 120;
    public const int LFLAG_07 = 121;
    public const int LFLAG_08 = 122;
    public const int LFLAG_09 = 123;
    public const int LFLAG_10 = 124;
    public const int LFLAG_11 = 125;
    public const int LFLAG_12 = 126;
    public const int LFLAG_13 = 127;
    public const int LFLAG_14 = 128;
    public const int LFLAG_15 = 129;
    public const int LFLAG_16 = 130;
    public const int LFLAG_17 = 131;
    public const int LFLAG_18 = 132;
    public const int LFLAG_19 = 133;
    public const int LFLAG_20 = 134;
    public const int LFLAG_21 = 135;
    public const int LFLAG_22 = 136;
    public const int LFLAG_23 = 137;
    public const int LFLAG_24 = 138;
    public const int LFLAG_25 = 139;
    public const int FSAKABA_ODAIJIN = 140;
    public const int FLAG_DOCK_DISABLE = 141;
    public const int F_HO_TARGET_HASSEI = 142;
    public const int FS_HORIDASIMONO_MAPIN = 143;
    public const int LFLAG_END = 144;
    /// <summary>
    /// FLAG_IREKAE_DISABLE (145) comes after LFLAG_END, and PG_FLAG_END is 146; F_BELL_SOUND
    /// continues the numbering at 147.
    /// </summary>
    public const int FLAG_IREKAE_DISABLE = 145;
    public const int PG_FLAG_END = 146;
    public const int F_BELL_SOUND = 147;
    public const int F_BELL_SOUND_FIELDOUT = 148;
    public const int F_BELL_SOUND_ROCK = 149;
    public const int F_RYU_TORA_MEETS = 150;
    public const int F_BERUEPO_HONOR = 151;
    public const int F_BERUEPO_FIRST = 152;
    public const int F_TRUTH_MOUTH = 153;
    public const int F_TRUTH_MOUTH_MAN_DEAD = 154;
    public const int F_DOZO_DENSETU = 155;
    public const int F_DOZO_DENSETU_SIZE = 156;
    public const int F_DOZO_DENSETU_STAY = 157;
    public const int F_DOZO_DENSETU_ZOOMIN = 158;
    public const int F_DOZO_DENSETU_IRON_SCRAP = 159;
    public const int F_DOZO_STEAL = 160;
    public const int F_TWO_BUKIYA = 161;
    public const int F_TWO_BUKIYA_TALK = 162;
    public const int F_TWO_BUKIYA_NEGOTIATE = 163;
    public const int F_KOTETU_NINJIN = 164;
    public const int F_KOTETU_NINJIN_EVENTA = 165;
    public const int F_KOTETU_NINJIN_AFTER = 166;
    public const int F_ESCORT_PAST = 167;
    public const int F_ESCORT_TO_U = 168;
    public const int F_ESCORT_TO_U_STAY = 169;
    public const int F_ESCORT_TO_U_ANEMONE = 170;
    public const int F_LOST_NO2 = 171;
    public const int F_DELIVERY_BENTO = 172;
    public const int F_DELIVERY_BENTO_GIVE = 173;
    public const int F_DELIVERY_BENTO_COUNT = 174;
    public const int F_DELIVERY_BENTO_BATTLE_WIN = 175;
    public const int F_DELIVERY_BENTO_BATTLE_IN = 176;
    public const int F_TOWN_GUARD = 177;
    public const int F_TOWN_GUARD_EAT = 178;
    public const int F_WANTED_BUILDER = 179;
    public const int F_WANTED_BUILDER_RUBBLE_STATE = 180;
    public const int F_WANTED_BUILDER_RUBBLE = 181;
    public const int F_WANTED_BUILDER_RUBBLE_GIVE = 182;
    public const int F_WANTED_BUILDER_STAY = 183;
    public const int F_MECHANIC = 184;
    public const int F_RARO = 185;
    public const int F_RARO_SECRET_MEETING = 186;
    public const int F_GOODMAN = 187;
    public const int F_GOODMAN_CLEAR = 188;
    public const int F_SEEK_RADY = 189;
    public const int F_BIO_PALACE = 190;
    public const int F_BIO_PALACE_REDY_CLOTH = 191;
    public const int F_BIO_TANK = 192;
    public const int F_BIO_PALACE_WISH_FUTURE = 193;
    public const int F_SECOND_DOG = 194;
    public const int F_SECOND_DOG_STAY = 195;
    public const int F_WHITE_GOWN_WOMAN = 196;
    public const int F_WHITE_GOWN_WOMAN_CLOTH = 197;
    public const int F_REVENGE_HEART = 198;
    public const int F_REVENGE_HEART_DEFEAT = 199;
    public const int F_LAST_DUEL = 200;
    public const int F_LAST_DUEL_CHARA = 201;
    public const int F_SPACE_IN_SAND = 202;
    public const int F_YAKITORI_PARTS = 203;
    public const int F_H06_OLDSONG_ARRIVAL = 204;
    public const int F_LOW_BATTERY = 205;
    public const int F_LOW_BATTERY_GIVE = 206;
    public const int F_LOW_BATTERY_DOLL = 207;
    public const int F_FROM_TEMPEST = 208;
    public const int F_HUNT_BROS = 209;
    public const int F_HUNT_BROS_CLEAR_ITEM = 210;
    public const int F_LIGHT_CUNIT = 211;
    public const int F_STRANGE_LUGGAGE = 212;
    public const int F_RAT_MEAT = 213;
    public const int F_RINKA = 214;
    public const int F_ON_POLI_ME = 215;
    public const int F_SARA_INVENTION = 216;
    public const int F_SARA_INVENTION_EVENT = 217;
    public const int F_SARA_INVENTION_MONEY = 218;
    public const int F_SUCCESSOR = 219;
    public const int F_HUNTER_MULE = 220;
    public const int F_NOT_EASY_MULE = 221;
    public const int F_WILL_MELOS = 222;
    public const int F_LOST_TOWN = 223;
    public const int F_LOST_TOWN_ATTACK = 224;
    public const int F_LOST_TOWN_CLEAR_ITEM = 225;
    public const int F_HEAVENS_JIHANKI = 226;
    public const int F_HEAVENS_JIHANKI_DESTROY = 227;
    public const int F_HEAVENS_JIHANKI_JONES_DIED = 228;
    public const int F_LOVERS = 229;
    public const int F_HIDETO_RESCUED = 230;
    public const int F_T07_ERIZA_TALK = 231;
    public const int F_SUPPLY_REPAIR_1 = 232;
    public const int F_SUPPLY_REPAIR_2 = 233;
    public const int F_DAMASU = 234;
    public const int F_DAMASU_POINT = 235;
    public const int F_DAMASU_BUY_SET = 236;
    public const int F_COLLECT_SPOON = 237;
    public const int F_DAMASU_RECIPE = 238;
    public const int F_DAMASU_RECIPE_ITEM_A = 239;
    public const int F_DAMASU_RECIPE_ITEM_B = 240;
    public const int F_DAMASU_RECIPE_ITEM_C = 241;
    public const int F_DAMASU_RECIPE_ITEM_D = 242;
    public const int F_CURVE_SPOON = 243;
    public const int F_CURVE_SPOON_COUNT = 244;
    public const int F_DAMASU_DOZO = 245;
    public const int F_MISSING_HUNTER = 246;
    public const int F_ANDROID_MARRY = 247;
    public const int F_EXCHANGE_E_B = 248;
    public const int F_ANDROID_MARRY_STAY = 249;
    public const int F_BTACK = 250;
    public const int F_TATTOO_PASS = 251;
    public const int F_T07_B1F_LEVER = 252;
    public const int F_T07_DOOR = 253;
    public const int F_LOST_TREASURE = 254;
    public const int F_LOST_TREASURE_STAY = 255;
    public const int F_TAKRASAGASHI_COURSE = 256;
    public const int F_RUBBLE_MAN = 257;
    public const int F_D08_IRON_CNT = 258;
    public const int F_BURIED_MEMORY = 259;
    public const int F_BEFORE_PRISMA = 260;
    public const int F_RYU_BEN = 261;
    public const int F_D08_BEN_TANSU_4 = 262;
    public const int F_D08_BEN_TANSU_5 = 263;
    public const int F_D08_SEC_WALL = 264;
    public const int F_D08_R_POLICE = 265;
    public const int F_D08_LOCK_DOOR = 266;
    public const int F_SMALL_DIARY = 267;
    public const int F_SOS = 268;
    public const int F_GIKKURI = 269;
    public const int F_JUKEBOX = 270;
    public const int F_REASON = 271;
    public const int F_SPACE_WEED = 272;
    public const int F_SPACE_WEED_MOWED = 273;
    public const int F_NINJIN_QUEEN = 274;
    public const int F_NINJIN_QUEEN_STAY = 275;
    public const int F_NINJIN_HUNT = 276;
    public const int F_NINJIN_HUNT_PLACE = 277;
    public const int F_NINJIN_HUNT_COUNT = 278;
    public const int F_D09_UNLOCK_PASSWORD = 279;
    public const int F_D09_SECURITY_OFF = 280;
    public const int F_D09_TENSO_LIFT_ON = 281;
    public const int F_SPACE_BEE = 282;
    public const int F_SPACE_BEE_CAP_IS_ACCOMPANIED = 283;
    public const int F_SPACE_BEE_GIPSY_IS_ACCOMPANIED = 284;
    public const int F_SPACE_BEE_DESTROYED_COUNT = 285;
    public const int F_SPACE_BEE_DESTROYED_LAST = 286;
    public const int F_ORBIT_ELEVETOR_ONOFF = 287;
    public const int F_ORBIT_ELEVETOR_DESTROY_WALL = 288;
    public const int F_ESPER_LOCK = 289;
    public const int F_ESPER_LOCK_BREAK = 290;
    public const int F_ESPER_LOCK_BREAK_NUM = 291;
    public const int F_ESPER_LOCK_STAY = 292;
    public const int F_BOY_LIFE_PRICE = 293;
    public const int F_VANISH_BOYS = 294;
    public const int F_AGAIN_DAYS = 295;
    public const int F_AGAIN_DAYS_COUNT = 296;
    public const int F_UNLUCKY_GIRL = 297;
    public const int F_UNLUCKY_GIRL_BUY = 298;
    public const int F_UNLUCKY_GIRL_STAY = 299;
    public const int F_AMIDARAMA_HOUSE_BUY = 300;
    public const int F_VISIT_MAMA1 = 301;
    public const int F_VISIT_MAMA1_STAY_COUNT = 302;
    public const int F_VISIT_MAMA1_VILLAGEA_WINERY = 303;
    public const int F_VISIT_MAMA2 = 304;
    public const int F_VISIT_MAMA2_STAY_COUNT = 305;
    public const int F_D14_ANDOROID06_BATTERY = 306;
    public const int F_D14_ANDOROID07 = 307;
    public const int F_D14_ANDOROID07_BIKINI = 308;
    public const int F_D14_ANDOROID09_BATTERY = 309;
    public const int F_HELP = 310;
    public const int F_TEMPTED_GIRL = 311;
    public const int F_D14_SILVER_LOCKET = 312;
    public const int F_MEMBER_SOLWO = 313;
    public const int F_MEMBER_WRESKO = 314;
    public const int F_TAKARASAGASHI_GIVEUP = 315;
    public const int F_D14_NANG_NPC1 = 316;
    public const int F_D14_NANG_NPC2 = 317;
    public const int F_TAKRASAGASHI_ITEM = 318;
    public const int F_DEATH_SUMMER_CAMP = 319;
    public const int F_D14_DEATH_SUMMER_CAMP_ANZY = 320;
    public const int F_HUNTER_CHILD_ARE = 321;
    public const int F_HUNTER_CHILD_ARE_STAY = 322;
    public const int F_HUNTER_CHILD_ARE_REWARD = 323;
    public const int F_HUNTER_CHILD_ARE_HO = 324;
    public const int F_LORD_TO_RING_REWARD = 325;
    public const int F_LORD_TO_RING_RAT_POP = 326;
    public const int F_D14_MATU_INN = 327;
    public const int F_RECKLESS_GIRL = 328;
    public const int F_RECKLESS_GIRL_MISAKI_IS_ACCOMPANIED = 329;
    public const int F_RECKLESS_GIRL_1000G = 330;
    public const int F_RECKLESS_GIRL_INFO = 331;
    public const int F_RECKLESS_GIRL_DOG = 332;
    public const int F_RECKLESS_GIRL_GET = 333;
    public const int F_RECKLESS_GIRL_PUPIL = 334;
    public const int F_JAGA_AI_CHIP = 335;
    public const int F_AI_CHIP_ADD = 336;
    public const int F_RG_ZOMBIEROID = 337;
    public const int F_RECKLESS_GIRL_REWARD = 338;
    public const int F_RECKLESS_GIRL_STAY = 339;
    public const int F_DREAM_FRAGMENT = 340;
    public const int F_DREAM_FRAGMENT_REWARD = 341;
    public const int F_THINK_DELI = 342;
    public const int F_EXCEED_RACE = 343;
    public const int F_THINK_DELI_STAY = 344;
    public const int F_SYMBOL_VANISH = 345;
    public const int F_SYMBOL_VANISH_ENCOUNTER = 346;
    public const int F_NUMBER4 = 347;
    public const int F_BONFIRE_THROW = 348;
    public const int F_BEE_WALL = 349;
    public const int F_TANKER_OPEN = 350;
    public const int F_UNKA_BEE = 351;
    public const int F_MINTI_MEETS = 352;
    public const int F_LIFESAVER = 353;
    public const int F_CHINA_GIRL = 354;
    public const int F_RED_FLOWER = 355;
    public const int F_GET_RED_FLOWER = 356;
    public const int F_TRAKING = 357;
    public const int F_RESCUE_KIRARA_A = 358;
    public const int F_RESCUE_KIRARA_B = 359;
    public const int F_RESCUE_KIRARA_KIDNAP = 360;
    public const int F_RESCUE_KIRARA_INFO = 361;
    public const int F_GET_SILVER_KEY = 362;
    public const int F_REVENGE_OVER = 363;
    public const int F_REVENGE_OVER_KINKO = 364;
    public const int F_REVENGE_OVER_KISEKI = 365;
    public const int F_BEAUTY_BEAST = 366;
    public const int F_BEAUTY_BEAST_SHITAI_BATTLE = 367;
    public const int F_BEAUTY_BEAST_POS = 368;
    public const int F_BEAUTY_BEAST_T05_A = 369;
    public const int F_BEAUTY_BEAST_T05_B = 370;
    public const int F_BEAUTY_BEAST_D11_A = 371;
    public const int F_BEAUTY_BEAST_D11_B = 372;
    public const int F_BEAUTY_BEAST_3A = 373;
    public const int F_BEAUTY_BEAST_3B = 374;
    public const int F_PANDADA2GO = 375;
    public const int F_PANDADA2GO_AFTER = 376;
    public const int F_TOWER_MAN = 377;
    public const int F_BIRD_UNKO = 378;
    public const int F_HINADORI_DEATH = 379;
    public const int F_BIRD_UNKO_DEATH = 380;
    public const int F_BIRD_UNKO_STAY = 381;
    public const int F_BIRD_UNKO_CLEAN = 382;
    public const int F_BIRD_UNKO_CLEAN_NUM = 383;
    public const int F_END_OF_SOLITUDE = 384;
    public const int F_WISH_FUTURE = 385;
    public const int F_WISH_FUTURE_EVENT_D_FOUND = 386;
    public const int F_SARA_REQUEST = 387;
    public const int F_KNOCK_OUT_DINO = 388;
    public const int F_KNOCK_OUT_DINO_KIRA = 389;
    public const int F_LAST_LESSON = 390;
    public const int F_LAST_LESSON_BOOK = 391;
    public const int F_SAID_DISH = 392;
    public const int F_H01_TETOU_ROPE_T2K = 393;
    public const int F_RESCUE_GIBSON = 394;
    public const int F_INJURED = 395;
    public const int F_CHORO_PRESENT = 396;
    public const int F_CHORO_PRESENT_REPORT = 397;
    public const int F_CHORO_PRESENT_STAY = 398;
    public const int F_BODY_GUARD = 399;
    public const int F_WARP_PRO = 400;
    public const int F_WARP_PRO_STARTING_STATE = 401;
    public const int F_PASS = 402;
    public const int F_PASS_STAY_COUNT = 403;
    public const int F_PASS_RIKI_NEGOTIATES = 404;
    public const int F_PASS_CLEAR_STAY_COUNT = 405;
    public const int F_CHECKED_CONTAINER_LOCATION_ON_MAP = 406;
    public const int F_WINERY = 407;
    public const int F_WINERY_INN = 408;
    public const int F_WINERY_TOMARI = 409;
    public const int F_WINERY_SYOSAI_TANA = 410;
    public const int F_MAKE_WINE = 411;
    /// <summary>
    /// Note the double underscore after F; the name must be written that way, and it holds index
    /// 412 between F_MAKE_WINE and F_MAKE_WINE_IS_CLEAR.
    /// </summary>
    public const int F__MAKE_WINE_CONTINUE = 412;
    public const int F_MAKE_WINE_IS_CLEAR = 413;
    public const int F_MAKE_WINE_POINT = 414;
    public const int F_MAKE_WINE_ADD_POINT = 415;
    public const int F_MAKE_WINE_SEED_COUNT = 416;
    public const int F_MAKE_WINE_SORVINI_TREE = 417;
    public const int F_MAKE_WINE_TREE_STATE = 418;
    public const int F_MAKE_WINE_TREE_FIX = 419;
    public const int F_MAKE_WINE_TREE_DAY = 420;
    public const int F_MAKE_WINE_GUARD_STATE = 421;
    public const int F_MAKE_WINE_GUARD_TARGET = 422;
    public const int F_MAKE_WINE_GUARD_COUNT = 423;
    public const int F_MAKE_WINE_HARVEST_A = 424;
    public const int F_MAKE_WINE_HARVEST_B = 425;
    public const int F_MAKE_WINE_HARVEST_C = 426;
    public const int F_MAKE_WINE_STEP_STATE = 427;
    public const int F_MAKE_WINE_BARREL_POINT = 428;
    public const int F_CALL_ERIZA = 429;
    public const int F_CALL_ERIZA_PARTY_IN = 430;
    public const int F_MISSION = 431;
    public const int F_MISSION_WEPON_ID = 432;
    public const int F_SUSHI = 433;
    public const int F_SUSHI_KING = 434;
    public const int F_FIREWORKS = 435;
    public const int F_V05_GHOST = 436;
    public const int F_V05_GUARD_REWARD = 437;
    public const int F_V05_GUARD = 438;
    public const int F_V05_GOMIOSHI = 439;
    public const int F_IN_SUSIBAR = 440;
    public const int F_DOWN_BRIDGE = 441;
    public const int F_GET_DANZIRI = 442;
    public const int F_MIFUNE_WON = 443;
    public const int F_SEIRA = 444;
    public const int F_SEIRA_BUY_KATORU = 445;
    public const int F_SEIRA_BUY_GOLD = 446;
    public const int F_SEIRA_BATTLE_COUNT = 447;
    public const int F_SEIRA_INTERIOR_COUNT = 448;
    public const int F_SEIRA_ADD_INTERIOR_ID = 449;
    public const int F_SEIRA_ADD_INTERIOR_PLACE = 450;
    public const int F_SEIRA_PATTERN_F_H12 = 451;
    public const int F_SEIRA_SHOP_OPEN = 452;
    public const int F_SEIRA_SHOP_FIRST = 453;
    public const int F_SEIRA_BIRUGE_COUNT = 454;
    public const int F_INFORMANT_BODY = 455;
    public const int F_INFORMANT_BODY_STAY = 456;
    public const int F_MONOLITH = 457;
    public const int F_MONOLITH_LASER = 458;
    public const int F_BUIL_DOWN = 459;
    public const int F_M_HANT01 = 460;
    public const int F_D04_DOOR = 461;
    public const int F_D04_BOX = 462;
    public const int F_D04_RYUKO = 463;
    public const int F_D04_PANSA = 464;
    public const int F_LETTER_TO_FATHER = 465;
    public const int F_ESCORT_PAST_III = 466;
    public const int F_ESCORT_PAST_ARU = 467;
    public const int F_ESCORT_PAST_SAN = 468;
    public const int F_D05_FIRST = 469;
    public const int F_D05_SECRET_OPENED = 470;
    public const int F_D05_KUMA_IS_FRIEND = 471;
    public const int F_D05_FIGURE_DIRECTION = 472;
    public const int F_D05_KIRARI01 = 473;
    public const int F_STRANGE_LUGGAGE_ABORT = 474;
    public const int F_SOS_SAND1_COUNT = 475;
    public const int F_SOS_SAND2_COUNT = 476;
    public const int F_SOS_DESTROY_CRACK = 477;
    public const int F_FOOD = 478;
    public const int F_FOOD_STAY = 479;
    public const int F_REASON_LISTENED = 480;
    public const int F_H13_POWER_OFF = 481;
    public const int F_4GO_SING = 482;
    public const int F_ZOMBIE_BOX_OUT = 483;
    public const int F_BOX_ZOMBIE = 484;
    public const int F_DREAM_OVER = 485;
    public const int F_SCRAP_GUITAR = 486;
    public const int F_DREAM_OVER_STAY = 487;
    public const int F_HELP_NAUMAN = 488;
    public const int F_DATE_TODAY = 489;
    public const int F_DATE_PATTERN_C = 490;
    public const int F_EXCEED_RACE_STAY = 491;
    public const int F_OMARI_AND_INN_TALK = 492;
    public const int F_NEW_HOUSE_TALK = 493;
    public const int F_AMI_STAY_COUNT = 494;
    public const int F_SURI_GAKI = 495;
    public const int F_SURI_GAKI_TAKE_HIM = 496;
    public const int F_REPAIR_DAM_POWER_1 = 497;
    public const int F_REPAIR_DAM_POWER_1_MONEY = 498;
    public const int F_REPAIR_DAM_POWER_1_ABORTED = 499;
    public const int F_REPAIR_DAM_POWER_2 = 500;
    public const int F_REPAIR_DAM_POWER_2_DESERTMERLIN = 501;
    public const int F_REPAIR_DAM_POWER_2_MONEY = 502;
    public const int F_REPAIR_DAM_POWER_2_ABORTED = 503;
    public const int F_STRANGE_LUGGAGE_ACCOMPLISHED = 504;
    public const int F_ORPHANAGE = 505;
    public const int F_ORPHANAGE_DOG_HOUSE = 506;
    public const int F_ORPHANAGE_GOLD_KEY_KIRA = 507;
    public const int F_ORPHANAGE_GOLD_KEY_GET = 508;
    public const int F_ORPHANAGE_STAY = 509;
    public const int F_ORPHANAGE_HUNT = 510;
    public const int F_ORPHANAGE_HUNT_TYPE = 511;
    public const int F_ORPHANAGE_HUNT_CLEAR = 512;
    public const int F_ORPHANAGE_HUNT_CLEAR_STAY = 513;
    public const int F_LOST_CHILD = 514;
    public const int F_ORPHANAGE_TARO = 515;
    public const int F_ORPHANAGE_DEAD = 516;
    public const int F_AMIDARAMA_ORPHANAGE = 517;
    public const int F_AMIDARAMA_ORPHANAGE2 = 518;
    public const int F_AMIDARAMA_ORPHANAGE2_STAY = 519;
    public const int F_SPYTREE_TENBO2_NPC = 520;
    public const int F_SPYTREE_LOBBY_DOOR_OPENED = 521;
    public const int F_D12_PANSA = 522;
    public const int F_METAL_BLOB = 523;
    public const int F_D12_ERIKA = 524;
    public const int F_LUCKYNA_TALK_END = 525;
    public const int F_LUCKYNA_STATE = 526;
    public const int F_LUCKYNA_CONSECUTIVE_STAY = 527;
    public const int F_LUCKYNA_FROM_LAST_TIME = 528;
    public const int F_LUCKYNA_RECIPE_BOOK = 529;
    public const int F_LUCKYNA_RECIPE_BOOK_STAY = 530;
    public const int F_LUCKYNA_STAY = 531;
    public const int F_LUCKYNA_MODEL = 532;
    public const int F_THIRD_DOG = 533;
    public const int F_THIRD_DOG_POS = 534;
    public const int F_H27_MAPIN = 535;
    public const int F_ZAGI_FIRST_MEET = 536;
    public const int F_LEVER_A = 537;
    public const int F_H27_DOOR = 538;
    public const int F_H16_ATTACK = 539;
    public const int F_H20_JYONY_TALK = 540;
    public const int F_H20_JYONY_RENTAL28 = 541;
    public const int F_H20_ESUTE = 542;
    public const int F_RELEASE_HIDETO = 543;
    public const int F_H20_VIP_OTOKO = 544;
    public const int F_H20_VIP_PRESENT = 545;
    public const int F_H20_PARTY_AWAY = 546;
    public const int F_FITNESS_CLUB = 547;
    public const int F_FITNESS_CLUB_KIRA = 548;
    public const int F_D16_BATTLE = 549;
    public const int F_D16_BOMB_ANNIHILATION = 550;
    public const int F_D16_PC_FALL = 551;
    public const int F_D16_YOSHIO_FALL = 552;
    public const int F_D16_GET_KIRARI1 = 553;
    public const int F_D16_GET_KIRARI2 = 554;
    public const int F_D16_BIG_BIRD = 555;
    public const int F_D16_BOSS_COME = 556;
    public const int F_D16_BRIDGE_AUTHENTICATION = 557;
    public const int F_D16_NORTH_BRIDGE_CONTROL = 558;
    public const int F_D16_SOUTH_BRIDGE_CONTROL = 559;
    public const int F_D16_BRIDGE_CONTROL = 560;
    public const int F_D16_DRY_GRASS = 561;
    public const int F_II_ARU_SAN_TRANSPORTED = 562;
    public const int F_H22_FIRST = 563;
    public const int F_H22_ANNOUNCE = 564;
    public const int F_H22_BLACK_NOTE = 565;
    public const int F_H22_BLUE_ID_CARD = 566;
    public const int F_H22_BLUE_ID_CARD_CHECK = 567;
    public const int F_H28_LV9_KAIZOUYA = 568;
    public const int F_H07_NPC_DUEL = 569;
    public const int F_H07_DUEL_NPC_CHARA = 570;
    public const int F_H07_DUEL_NPC_COUNT = 571;
    public const int F_H07_MAPIN = 572;
    public const int F_H01_PROLOGUE = 573;
    public const int F_H01_OYOGIIMO_COUNT = 574;
    public const int F_C09_MAPIN = 575;
    public const int F_C09_DEV_LEVEL = 576;
    public const int F_C09_TOTAL_SHOPPING_AMOUNT = 577;
    public const int F_C09_MYYNA_TALK = 578;
    public const int F_C09_COM_RANK = 579;
    public const int F_C09_STAFFING_EVENT = 580;
    public const int F_C09_STAFF_MODEL = 581;
    public const int F_C09_SHOP_MENU_STATE = 582;
    public const int F_C09_SHOP_MENU_POST = 583;
    public const int F_C09_WORK_MEMBER = 584;
    public const int F_C09_STAFF_JOIN = 585;
    public const int F_D02_ELEVATOR_POWER = 586;
    public const int F_D02_LIFT_POS = 587;
    public const int F_D02_PANSA = 588;
    public const int F_D02_WANTED = 589;
    public const int F_V01_FALLEN_MAN_1 = 590;
    public const int F_V01_FALLEN_MAN_2 = 591;
    public const int F_V01_GET_KIRARI = 592;
    public const int F_D01_MAPIN = 593;
    public const int F_H01_SAVE_MACHINE = 594;
    public const int F_H09_ELEKIDEL_FIRST = 595;
    public const int F_V02_MAPIN = 596;
    public const int F_V02_F_BINBO_TALK_COUNT = 597;
    public const int F_V02_NUCKA_TALK = 598;
    public const int F_V02_WAKA_DRINK = 599;
    public const int F_V02_AVVI_GF = 600;
    public const int F_V02_SPA_EVENT = 601;
    public const int F_V02_AVVI_HOUKOKU = 602;
    public const int F_V02_MEETING_EVENT = 603;
    public const int F_V02_ZUKKIYA_SPA_EVENT = 604;
    public const int F_V02_AVVI_GF_EVENT_PTN = 605;
    public const int F_V02_AVVI_GF_PAT = 606;
    public const int F_V02_ORIVIA_GILBERT = 607;
    public const int F_WSP_T03_9_FIRST_WITHOUT_ZUKIYA = 608;
    public const int F_H03_MAPIN = 609;
    public const int F_GET_SHOCKING_PARTS = 610;
    public const int F_GSP_NANIKA_CNT = 611;
    public const int F_MINCHI_QUEST_STAY = 612;
    public const int F_CLOSED_COOLER = 613;
    public const int F_T05_MAPIN = 614;
    public const int F_T06_MAPIN = 615;
    public const int F_SHOCKING_TOO_SHOCKING = 616;
    public const int F_T03_ZENMETSU_WITH_ZUKIYA = 617;
    public const int F_T03_ZENMETSU_WITHOUT_ZUKIYA = 618;
    public const int F_W06_LATOUR_FIRST = 619;
    public const int F_CHINA_GIRL_ENTER_BATTLE = 620;
    public const int F_CHINA_GIRL_ENTER_BATTLE_COUNT = 621;
    public const int F_CHINA_GIRL_STAY_OUT_BATTLE_COUNT = 622;
    public const int F_KARIN_PARTY_IN = 623;
    public const int F_MEIMEI_MOVE_CHUKA = 624;
    public const int F_H01_SCUBE_EXPLAINED_TRAIN = 625;
    public const int F_H08_CHIKA_DOOR_LEVER_IS_LEFT = 626;
    public const int F_H08_LIFTED_BLOCKADE_OF_SHUTTER = 627;
    public const int F_D03_FIRST = 628;
    public const int F_D03_MAP = 629;
    public const int F_D03_MARUDE = 630;
    public const int F_D03_OUTSI_GANG_BATTLE = 631;
    public const int F_D03_INNCT_GANG_BATTLE = 632;
    public const int F_D03_INNUD_SHUTTAER = 633;
    public const int F_D03_INNUD_GANG_01 = 634;
    public const int F_D03_INNUD_GANG_02 = 635;
    public const int F_D03_DAKOTA = 636;
    public const int F_D03_INNUD_LEVER = 637;
    public const int F_D03_MARUDE_SURVIVE = 638;
    public const int F_T01_DONATION_BOY = 639;
    public const int F_T01_DONATION_BOY_STATE = 640;
    public const int F_T01_DONATION_BOY_STAY = 641;
    public const int F_T01_DONATION_BOY_KIRARI = 642;
    public const int F_AKU_NO_SYOTARO = 643;
    public const int F_H15_FIRST_MAPIN = 644;
    public const int F_WON_MUSCLE = 645;
    public const int F_ZENMETU_RETURN_POINT = 646;
    public const int F_D11_FIRST_MAPIN = 647;
    public const int F_T06_FIRST_MAPIN = 648;
    public const int F_D14_FIRST_MAPIN = 649;
    public const int F_BINTORO_DEAD_STAY = 650;
    public const int F_T03_BINBO_DEAD = 651;
    public const int F_COLLECTER = 652;
    public const int F_DANTIC_INN = 653;
    public const int F_KOJIKI_GIVE_10G = 654;
    public const int F_KOJIKI_GIVE_100G = 655;
    public const int F_BTACK_OPE = 656;
    public const int F_BTACK_OPE_CHAGE = 657;
    public const int F_GIBU_SPOT_MOVED_TO_WANA = 658;
    public const int F_GIBU_SPOT_MOVED_TO_SEA = 659;
    public const int F_GIBU_SPOT_MOVED_TO_GOMODO = 660;
    public const int F_TALK_ABOUT_ONIBABA_IS = 661;
    public const int F_WANA_EXPLODED_STAY = 662;
    public const int F_WANA_EXPLODED_MAP = 663;
    public const int F_GIBSON_MOVED_TO_SEA_2_STAY = 664;
    public const int F_GIBSON_MOVED_TO_SEA_2_MAP = 665;
    public const int F_MIMIZUKU_NO_MIMI = 666;
    public const int F_MIMIZUKU_NO_MIMI_INFO = 667;
    public const int F_JYURI_ROMI = 668;
    public const int F_SASORISTAN = 669;
    public const int F_JAGUAR_POS = 670;
    public const int F_WANI_POS = 671;
    public const int F_KEEPSAKE_BIKE = 672;
    public const int F_TARANTINA = 673;
    public const int F_TARANTINA_DESTROY_REGION_TANK = 674;
    public const int F_SHOULD_BE_CONDEMNED = 675;
    public const int F_PEREIRA_SONOGO_STAY_COUNT = 676;
    public const int F_GO_TO_AMIDARAMA = 677;
    public const int F_DANCHI_ONNA = 678;
    public const int F_DANTI_C_RAT_1 = 679;
    public const int F_DANTI_C_RAT_2 = 680;
    public const int F_GET_SILVER_ID_CARD = 681;
    public const int F_POWER_COMPUTER_SWITCH = 682;
    public const int F_DANCHI_ONNA_STAY = 683;
    public const int F_ENDING_BEFORE_DANTI_C_CLEAR = 684;
    public const int F_D18_DELE2_KOWARUSKI_LETGO = 685;
    public const int F_D18_DELE2_KOWARUSKI_KNOCKOUT = 686;
    public const int F_D18_HICKA_KIKAIHEI = 687;
    public const int F_D18_LOBBY_KIKAIHEI = 688;
    public const int F_D18_LOBBY_ROBOPOLICE = 689;
    public const int F_D18_SOKO1_KIKAIHEI = 690;
    public const int F_D18_SOKO1_ROBOPOLICE = 691;
    public const int F_D18_SOKO2_KIKAIHEI = 692;
    public const int F_D18_SOKO2_ROBOPOLICE = 693;
    public const int F_D18_HEIS1_KIKAIHEI = 694;
    public const int F_D18_HEIS1_ROBOPOLICE = 695;
    public const int F_D18_HEIS2_KIKAIHEI = 696;
    public const int F_D18_SOKO3_KIKAIHEI = 697;
    public const int F_D18_SOKO4_KIKAIHEI = 698;
    public const int F_D18_UGSK2_KIKAIHEI = 699;
    public const int F_D18_UGSK1_RUNAWAY_01 = 700;
    public const int F_D18_UGSK1_RUNAWAY_14 = 701;
    public const int F_D18_UGSK1_CHILDREN = 702;
    public const int F_D18_UGSK1_DR_LEE = 703;
    public const int F_D18_SOKO2_SHUTTER = 704;
    public const int F_D18_DELE5_DESTROYED_ESERU = 705;
    public const int F_D18_BIGCR_DESTROYED_ENEMY = 706;
    public const int F_DR_BATO_TALKED = 707;
    public const int F_D18_DOOR_Z = 708;
    public const int F_D18_ELEC_LOCK_DOOR = 709;
    public const int F_ZENMETU_BY_BERGMAN = 710;
    public const int F_TANSUGON_NUME2_COUNT = 711;
    public const int F_TANSUGON_BATTLE = 712;
    public const int F_TANSUGON_DRESS = 713;
    public const int F_LEVEL_GIVE = 714;
    public const int F_LOCK_HACKER = 715;
    public const int F_GEKKOU_GATE_PASS = 716;
    public const int F_KEN_BATTLE_COUNT = 717;
    public const int F_MINTI_FIRST_CONTACT_ZENMETU = 718;
    public const int F_D06_FALL_GIRL = 719;
    public const int F_D06_PANSA = 720;
    public const int F_D06_JONY = 721;
    public const int F_D06_BOB = 722;
    public const int F_ROLLING_ROCK = 723;
    public const int F_HAVE_BEEN_TO_D19 = 724;
    public const int F_COUNT_MAPCHANGE_AFTER_KOWARUSKI = 725;
    public const int F_SIMBOL_ENEMY_LOBBY = 726;
    public const int F_SIMBOL_ENEMY_KYOJ2 = 727;
    public const int F_SIMBOL_ENEMY_KYOJ1 = 728;
    public const int F_SIMBOL_ENEMY_HEIS1 = 729;
    public const int F_SIMBOL_ENEMY_DELE7 = 730;
    public const int F_SIMBOL_ENEMY_DELE6 = 731;
    public const int F_SIMBOL_ENEMY_DELE5 = 732;
    public const int F_SIMBOL_ENEMY_DELE4 = 733;
    public const int F_SIMBOL_ENEMY_DELE3 = 734;
    public const int F_SIMBOL_ENEMY_DELE2 = 735;
    public const int F_SIMBOL_ENEMY_DELE1 = 736;
    public const int F_SASHA_DENCHI = 737;
    public const int F_GIBU_CONFESSION = 738;
    public const int F_BERGMAN_HUTATABI_BOOK = 739;
    public const int F_D10_MAPIN_CAMERA = 740;
    public const int F_LOOK_NANGOKU_MAP = 741;
    public const int F_ABARE_BULL_POP = 742;
    public const int F_D02_BUIL4_ROOF_CAMERA = 743;
    public const int F_LIGHTNING_ROD_POS_SET = 744;
    public const int F_LIGHTNING_ROD_POS = 745;
    public const int F_D17_BIGFU_ELEVATOR = 746;
    public const int F_D17_BIGFU_DOOR = 747;
    public const int F_TARANTINA_OVER_10 = 748;
    public const int F_D18_HICKA_SW = 749;
    public const int F_D18_BIOMETRIC_AUTH = 750;
    public const int F_RARO_D18_IRAIZA = 751;
    public const int F_KIMI_KAWAIINE = 752;
    public const int F_TITLE_CALL = 753;
    public const int F_D15_MAPIN = 754;
    public const int F_D10_MAPIN = 755;
    public const int F_AHO_GEORG_TRADER = 756;
    public const int F_C16_ZENMETU = 757;
    public const int F_GET_MELON_LUNCH = 758;
    public const int F_HUNTER_TORANOMAKI = 759;
    public const int F_AI_CHIP_PUPIL_GET = 760;
    public const int F_GET_BOROBORO_DIARY = 761;
    public const int F_KARYOSUTORO = 762;
    public const int F_KARYOSUTORO_POS = 763;
    public const int F_D07_POWER_LEVER = 764;
    public const int F_D07_BULLET_TRAIN = 765;
    public const int F_D07_BULLET_TRAIN_START = 766;
    public const int F_D07_RUBBLE = 767;
    public const int F_D14_RESUKO_DEAD = 768;
    public const int F_D14_SORUO_DEAD = 769;
    public const int F_D14_MERISSA_DEAD = 770;
    public const int F_D14_JOHN_DEAD = 771;
    public const int F_D04_ATACK_WALL = 772;
    public const int F_STAND_BY_BATTLE_MEMBER = 773;
    public const int F_D14_NANGOKU_AREA_MAP_IN = 774;
    public const int F_D14_KILL_KILLER = 775;
    public const int F_D14_KILL_GUNKAN_MOTHER = 776;
    public const int F_TALKED_WITH_REGION_SOLDIER_AFTER_WANA = 777;
    public const int F_GONDOLA_POS = 778;
    public const int F_RED_FLOWER_POP = 779;
    public const int F_D18_MAPIN = 780;
    public const int F_T07_MOVE_BOOKSHELF = 781;
    public const int F_D14_SPECIAL_TBOX = 782;
    public const int F_D17_OBAKE_LEV = 783;
    public const int F_T03_DUNGEON_DANTI_A = 784;
    public const int F_H05_VIP_PASS = 785;
    public const int F_T07_MOVE_JUKEBOX = 786;
    public const int F_H19_FALL_ARAKURE = 787;
    public const int F_SHOW_D03_INNUG_SYMBOL = 788;
    /// <summary>
    /// 789, far from F_HEAVENS_JIHANKI (226): indexes with the same name prefix are not always next
    /// to each other, so a range over one prefix cannot be taken from its first and last names.
    /// </summary>
    public const int F_HEAVENS_JIHANKI_POS = 789;
    public const int F_HEAVENS_JIHANKI_JONES_DEAD_FRONT = 790;
    public const int F_SURI_GAKI_LEAVE_A_MARUKO_IN = 791;
    public const int F_H12_FIRST = 792;
    public const int F_NICKNAME = 793;
    public const int F_MANPUKU_MAPIN = 794;
    public const int F_ON_THE_ALERT_T03 = 795;
    public const int F_SPYTREE_ROBI_MAPOUT = 796;
    public const int F_IRIS_TALKED = 797;
    public const int F_DECISION_NANGOKU_MEMBER = 798;
    public const int F_D18_SOKO_LIFT = 799;
    public const int F_DONT_COLLECT_TANK = 800;
    public const int F_H08_KARIN_TALK = 801;
    public const int F_H14_FIRST = 802;
    public const int F_V04_TRASH_BOX = 803;
    public const int F_T06_CHASSIS_ADVICE = 804;
    public const int F_D14_KILL_KILLER_ROBOT = 805;
    public const int F_D19_DESTROYED_ROCK = 806;
    public const int F_D07_TRAIN_GIMMICK = 807;
    public const int F_D14_SHOW_JUNGLE = 808;
    public const int F_GIBSON_MOVED_TO_SEA_2_MAP2 = 809;
    public const int F_D02_HANT01 = 810;
    public const int F_T07_MAPIN = 811;
    public const int F_D12_MAPIN = 812;
    public const int F_V05_MAPIN = 813;
    public const int F_H11_MAPIN = 814;
    public const int F_OLD_HERO_TENSOU_CNT = 815;
    public const int F_GATE_TO_GATE = 816;
    public const int F_H08_M_TORE = 817;
    public const int F_H27_KILL_ZAGI = 818;
    public const int F_H08_F_TORE02 = 819;
    public const int F_D02_MAPIN = 820;
    public const int F_SPACE_BEE_AREA_CLEARED = 821;
    public const int F_AHO_GEORG_MOP = 822;
    public const int F_V01_HINT_HUNTER = 823;
    public const int F_WARP_PRO_USE_COUNT = 824;
    public const int F_WARP_PRO_USING_STATE = 825;
    public const int F_UNLUCKY_GIRL_KENKA_STATE = 826;
    public const int F_WARUBARA_OVER_10 = 827;
    public const int F_H20_MAPIN = 828;
    public const int F_D16_MAPIN = 829;
    public const int F_SHOULD_BE_CONDEMNED_QUEST_IS_CANCELED = 830;
    public const int F_THIRD_DOG_NEW = 831;
    public const int F_REGION_TANKS = 832;
    public const int F_REGION_TANKS_POS = 833;
    public const int F_ORIVIA_TRUST = 834;
    public const int F_ORIVIA_TALK_PEREIRA_AFTER_PARTYIN = 835;
    public const int F_WISH_FUTURE_WING_BUY = 836;
    /// <summary>
    /// 837, one more than F_WISH_FUTURE_WING_BUY (836), so it equals the count of indexes 0 to 836.
    /// A new flag would take 837, and F_NUM would have to be raised to 838 by hand.
    /// </summary>
    public const int F_NUM = 837;
    /// <summary>
    /// Values rise with gaps: 3, 6, 7, 8 and 10 have no constant. IDO_TOORINA_GEKIHA1 to 6 use the
    /// prefix IDO but continue the same numbering at 41 to 46.
    /// </summary>
    public const int ID_TOORINA_001 = 1;
    public const int ID_TOORINA_HINATA_2ND = 2;
    public const int ID_TOORINA_SASHA_2ND = 4;
    public const int ID_TOORINA_ZUKIYA = 5;
    public const int ID_TOORINA_KARIN = 9;
    public const int ID_TOORINA_CREATE_CHARA = 11;
    public const int ID_TOORINA_GF_ABY = 12;
    public const int ID_TOORINA_GF_RUKYNA = 13;
    public const int ID_TOORINA_GF_SEIRA = 14;
    public const int ID_TOORINA_GEKKO_HUNTER = 15;
    public const int ID_TOORINA_AGENT = 16;
    public const int ID_TOORINA_DUEL_MANIA = 17;
    public const int ID_TOORINA_TRANSFER_ACCIDENT = 18;
    public const int ID_TOORINA_SINK_BILL = 19;
    public const int ID_TOORINA_GET_BIO_TANK = 20;
    public const int ID_TOORINA_BERUEPO_HONOR = 21;
    public const int ID_TOORINA_KARAOKE_MASTER = 22;
    public const int ID_TOORINA_MAGICIAN_PUPIL = 23;
    public const int ID_TOORINA_MAGICIAN = 24;
    public const int ID_TOORINA_MAGICIAN_S = 25;
    public const int ID_TOORINA_MAGICIAN_M = 26;
    public const int ID_TOORINA_MAGICIAN_L = 27;
    public const int ID_TOORINA_NO4 = 28;
    public const int ID_TOORINA_TANPOPO_NO13 = 29;
    public const int ID_TOORINA_SAVIOR_ORPHANAGE = 30;
    public const int ID_TOORINA_GOURMET_HUNTER = 31;
    public const int ID_TOORINA_SPY_TRIGGER = 32;
    public const int ID_TOORINA_77TH_PUPIL = 33;
    public const int ID_TOORINA_MULE_HUNTER = 34;
    public const int ID_TOORINA_WANDERING_HUNTER = 35;
    public const int ID_TOORINA_HUNTER_CHILD_ARE = 36;
    public const int ID_TOORINA_ZENIGEBA = 37;
    public const int ID_TOORINA_YAKITORI_COMPLETE = 38;
    public const int ID_TOORINA_ANGEL = 39;
    public const int ID_TOORINA_D18_VIP = 40;
    public const int IDO_TOORINA_GEKIHA1 = 41;
    public const int IDO_TOORINA_GEKIHA2 = 42;
    public const int IDO_TOORINA_GEKIHA3 = 43;
    public const int IDO_TOORINA_GEKIHA4 = 44;
    public const int IDO_TOORINA_GEKIHA5 = 45;
    public const int IDO_TOORINA_GEKIHA6 = 46;
    public const int ID_TOORINA_MALDE_HUNTER = 47;
    public const int ID_TOORINA_WORLD_CHANP = 48;
    public const int ID_TOORINA_REGION_KILLER = 49;
    public const int ID_TOORINA_GOD = 50;
    public const int ID_TOORINA_URIDASHI = 51;
    public const int ID_TOORINA_INOCHI_SIRAZU = 52;
    public const int ID_TOORINA_YUUSHA = 53;
    public const int ID_TOORINA_SHOUKINOU = 54;
    public const int ID_TOORINA_KIRAKIRA = 55;
    public const int ID_TOORINA_KIRAKIRAKIRA = 56;
    public const int ID_TOORINA_CHALLENGE = 57;
    public const int ID_TOORINA_ART_ONI = 58;
    public const int ID_TOORINA_KAIZOU_ONI = 59;
    public const int ID_TOORINA_TETU = 60;
    public const int ID_TOORINA_INUZUKI = 61;
    public const int ID_TOORINA_WORLD = 62;
    public const int ID_TOORINA_TANCHI = 63;
    public const int ID_TOORINA_SPACE_LV_MAX = 64;
    public const int ID_TOORINA_WINE_MASTER = 65;
    public const int ID_TOORINA_NINGEN_SENSYA = 66;
    public const int ID_TOORINA_TECHNICIAN = 67;
    public const int ID_TOORINA_GOD_HAND = 68;
    public const int ID_TOORINA_CLEAR_ALL_COURSES = 69;
    public const int ID_TOORINA_DONT_COLLECT = 70;
    public const int ID_TOORINA_KOUYA_OTOKUI = 71;
    public const int ID_TOORINA_R_KING = 72;
    public const int ID_TOORINA_ODAIJIN = 73;
    public const int ID_TOORINA_ROUHI_KARESI = 74;
    public const int ID_TOORINA_OKANEMOCHI = 75;
    public const int ID_TOORINA_OKUMAN_CHOUJA = 76;
    public const int ID_TOORINA_DLC1 = 77;
    public const int ID_TOORINA_DLC2 = 78;
    public const int ID_TOORINA_DLC3 = 79;
    public const int ID_TOORINA_DLC4 = 80;
    /// <summary>
    /// ID_TOORINA_END (84) is four above ID_TOORINA_DLC4 (80), and ID_TOORINA_COMP_MAX (77) equals
    /// ID_TOORINA_DLC1; neither one is simply the highest id plus one.
    /// </summary>
    public const int ID_TOORINA_END = 84;
    public const int ID_TOORINA_COMP_MAX = 77;
    /// <summary>
    /// Four values 0 to 3.
    /// </summary>
    public const int ID_HORIDASI_MADO = 0;
    public const int ID_HORIDASI_ERU = 1;
    public const int ID_HORIDASI_AZU = 2;
    public const int ID_HORIDASI_TAI = 3;
    /// <summary>
    /// ID_WANTED_DUMMY takes 0, the named ids run from 1 to 65, and ID_WANTED_MAX (66) counts 0 to
    /// 65, so an array of that size has a slot for every id, the dummy included.
    /// </summary>
    public const int ID_WANTED_DUMMY = 0;
    public const int ID_WANTED_MADDONNA = 1;
    public const int ID_WANTED_GEIRY = 2;
    public const int ID_WANTED_BENISHIO = 3;
    public const int ID_WANTED_SUEGO = 4;
    public const int ID_WANTED_PANDADA = 5;
    public const int ID_WANTED_BEET_LUDER = 6;
    public const int ID_WANTED_MABOROSHI_MACH = 7;
    public const int ID_WANTED_WANIGEBA = 8;
    public const int ID_WANTED_HANTARO = 9;
    public const int ID_WANTED_POWERED_SUIT = 10;
    public const int ID_WANTED_SEA_ANEMONE = 11;
    public const int ID_WANTED_ABUSTRO = 12;
    public const int ID_WANTED_SYOBERU = 13;
    public const int ID_WANTED_MIGHTY_MUSCLE = 14;
    public const int ID_WANTED_SAIGON = 15;
    public const int ID_WANTED_URURIHHI = 16;
    public const int ID_WANTED_GIGANT_TANK = 17;
    public const int ID_WANTED_PRISMA = 18;
    public const int ID_WANTED_AHO_GEORG = 19;
    public const int ID_WANTED_QUEEN_BEE = 20;
    public const int ID_WANTED_BAOBA = 21;
    public const int ID_WANTED_CLOUDGON = 22;
    public const int ID_WANTED_KAMIKAZE = 23;
    public const int ID_WANTED_LOLLIPOP_SISTER = 24;
    public const int ID_WANTED_SUPER_GIGANT = 25;
    public const int ID_WANTED_METAL_BUROB = 26;
    public const int ID_WANTED_BOKAN_SAURUS = 27;
    public const int ID_WANTED_GUSTAHU_BRO = 28;
    public const int ID_WANTED_SKY_KRAKEN = 29;
    public const int ID_WANTED_JELLYFISH = 30;
    public const int ID_WANTED_AHO_GEORG_2 = 31;
    public const int ID_WANTED_SUPER_GIGANT_2 = 32;
    public const int ID_WANTED_JUMBO = 33;
    public const int ID_WANTED_FIGHTER_BIRD_2 = 34;
    public const int ID_WANTED_SUPER_GIGANT_3 = 35;
    public const int ID_WANTED_TEDBROILER = 36;
    public const int ID_WANTED_MECHA_DRAGON = 37;
    public const int ID_WANTED_DEKA_PURIN = 38;
    public const int ID_WANTED_YOUJINBORG = 39;
    public const int ID_WANTED_SPEED_KING = 40;
    public const int ID_WANTED_ROMMEL_GHOST = 41;
    public const int ID_WANTED_RAFFLESIA = 42;
    public const int ID_WANTED_SCANKS = 43;
    public const int ID_WANTED_MUGADESU = 44;
    public const int ID_WANTED_COLA = 45;
    public const int ID_WANTED_GIGANTERION = 46;
    public const int ID_WANTED_BRASBANSY = 47;
    public const int ID_WANTED_CALYO = 48;
    public const int ID_WANTED_OROCK = 49;
    public const int ID_WANTED_EXPRESS = 50;
    public const int ID_WANTED_DAIDA = 51;
    public const int ID_WANTED_DAI_DALLOS = 52;
    public const int ID_WANTED_HOVERING_NORA = 53;
    public const int ID_WANTED_BULLFROG = 54;
    public const int ID_WANTED_DICONDEROGA = 55;
    public const int ID_WANTED_OLGA_MODE = 56;
    public const int ID_WANTED_EXDAI_DALLOS = 57;
    public const int ID_WANTED_ARAMO_JACK = 58;
    public const int ID_WANTED_DETHPHINX = 59;
    public const int ID_WANTED_DOSEI_KURAGE = 60;
    public const int ID_WANTED_BAD_BARDETH = 61;
    public const int ID_WANTED_GUNKAN_KING2 = 62;
    public const int ID_WANTED_HOUOU = 63;
    public const int ID_WANTED_GIGANTIGER = 64;
    public const int ID_WANTED_NOA = 65;
    public const int ID_WANTED_MAX = 66;
    /// <summary>
    /// Quest ids 1 to 112, each one above the last. No QID constant is 0.
    /// </summary>
    public const int QID_GOODMAN = 1;
    public const int QID_SEEK_RADY = 2;
    public const int QID_LETTER_TO_PAPA = 3;
    public const int QID_REVENGE_HEART = 4;
    public const int QID_LAST_DUEL = 5;
    public const int QID_SPACE_IN_SAND = 6;
    public const int QID_YAKITORI_PARTS = 7;
    public const int QID_LOW_BATTERY = 8;
    public const int QID_FROM_TEMPEST = 9;
    public const int QID_HUNT_BROS = 10;
    public const int QID_ESCORT_PAST = 11;
    public const int QID_LOST_NO2 = 12;
    public const int QID_TWO_BUKIYA = 13;
    public const int QID_KOTETU_NINJIN = 14;
    public const int QID_BELL_SOUND = 15;
    public const int QID_DELIVERY_BENTO = 16;
    public const int QID_TOWN_GUARD = 17;
    public const int QID_DOZO_DENSETU = 18;
    public const int QID_LIGHT_CUNIT = 19;
    public const int QID_ESCORT_TO_U = 20;
    public const int QID_LUGGAGE = 21;
    public const int QID_RAT_MEAT = 22;
    public const int QID_RINKA = 23;
    public const int QID_ON_POLI_ME = 24;
    public const int QID_SARA_INVENTION = 25;
    public const int QID_SUCCESSOR = 26;
    public const int QID_HUNTER_MULE = 27;
    public const int QID_NOT_EASY_MULE = 28;
    public const int QID_WILL_MELOS = 29;
    public const int QID_LOST_TOWN = 30;
    public const int QID_HEAVENS_JIHANKI = 31;
    public const int QID_LOVERS = 32;
    public const int QID_SUPPLY_REPAIR_1 = 33;
    public const int QID_SUPPLY_REPAIR_2 = 34;
    public const int QID_COLLECT_SPOON = 35;
    public const int QID_DAMASU_RECIPE = 36;
    public const int QID_CURVE_SPOON = 37;
    public const int QID_MISSING_HUNTER = 38;
    public const int QID_ANDROID_MARRY = 39;
    public const int QID_LOST_TREASURE = 40;
    public const int QID_RUBBLE_MAN = 41;
    public const int QID_BURIED_MEMORY = 42;
    public const int QID_RYU_OBSESSION = 43;
    public const int QID_SOS = 44;
    public const int QID_GIKKURI = 45;
    public const int QID_JUKEBOX = 46;
    public const int QID_REASON = 47;
    public const int QID_SPACE_WEED = 48;
    public const int QID_NINJIN_QUEEN = 49;
    public const int QID_NINJIN_HUNT = 50;
    public const int QID_SPACE_BEE = 51;
    public const int QID_ESPER_LOCK = 52;
    public const int QID_BOY_LIFE_PRICE = 53;
    public const int QID_VANISH_BOYS = 54;
    public const int QID_AGAIN_DAYS = 55;
    public const int QID_UNLUCKY_GIRL = 56;
    public const int QID_VISIT_MAMA1 = 57;
    public const int QID_VISIT_MAMA2 = 58;
    public const int QID_HELP = 59;
    public const int QID_MEMBER_SOLWO = 60;
    public const int QID_MEMBER_WRESKO = 61;
    public const int QID_HUNTER_CHILD_ARE = 62;
    public const int QID_RECKLESS_GIRL = 63;
    public const int QID_DREAM_FRAGMENT = 64;
    public const int QID_THINK_DELI = 65;
    public const int QID_EXCEED_RACE = 66;
    public const int QID_SYMBOL_VANISH = 67;
    public const int QID_NUMBER4 = 68;
    public const int QID_LIFESAVER = 69;
    public const int QID_RED_FLOWER = 70;
    public const int QID_TRAKING = 71;
    public const int QID_RESCUE_KIRARA_A = 72;
    public const int QID_RESCUE_KIRARA_B = 73;
    public const int QID_REVENGE_OVER = 74;
    public const int QID_BEAUTY_BEAST_3A = 75;
    public const int QID_BEAUTY_BEAST_3B = 76;
    public const int QID_PANDADA2GO = 77;
    public const int QID_TOWER_MAN = 78;
    public const int QID_BIRD_UNKO = 79;
    public const int QID_END_OF_SOLITUDE = 80;
    public const int QID_WISH_FUTURE = 81;
    public const int QID_SARA_REQUEST = 82;
    public const int QID_KNOCK_OUT_DINO = 83;
    public const int QID_LAST_LESSON = 84;
    public const int QID_SAID_DISH = 85;
    public const int QID_RESCUE_GIBSON = 86;
    public const int QID_INJURED = 87;
    public const int QID_CHORO_PRESENT = 88;
    public const int QID_BODY_GUARD = 89;
    public const int QID_WARP_PRO = 90;
    public const int QID_PASS = 91;
    public const int QID_MAKE_WINE = 92;
    public const int QID_MECHANIC = 93;
    public const int QID_CALL_ERIZA = 94;
    public const int QID_MISSION = 95;
    public const int QID_SUSHI = 96;
    public const int QID_FIREWORKS = 97;
    public const int QID_DREAM_OVER = 98;
    public const int QID_LORD_TO_RING = 99;
    public const int QID_GET_SHOCKING_PARTS = 100;
    public const int QID_CLOSED_COOLER = 101;
    public const int QID_SHOCKING_TOO_SHOCKING = 102;
    public const int QID_DANCHI_ONNA = 103;
    public const int QID_COLLECTER = 104;
    public const int QID_DENGER_MISSION = 105;
    public const int QID_GO_TO_AMIDARAMA = 106;
    public const int QID_SHOULD_BE_CONDEMNED = 107;
    public const int QID_THE_LADY_FROM_LATOUR = 108;
    public const int QID_WANTED_BUILDER = 109;
    public const int QID_HACK_THE_WORLD = 110;
    public const int QID_LATOUR_GUIDE = 111;
    public const int QID_GATE_TO_GATE = 112;
    /// <summary>
    /// Six values 0 to 5.
    /// </summary>
    public const int ID_SENSOR_ENEMY = 0;
    public const int ID_SENSOR_BS = 1;
    public const int ID_SENSOR_SIGNAL = 2;
    public const int ID_SENSOR_HEAT = 3;
    public const int ID_SENSOR_FRIEND = 4;
    public const int ID_SENSOR_GOLD = 5;
    /// <summary>
    /// Values repeat: FID_LOST_TREASURE, FID_ERIKA_EVENT1 and FID_BOSS_COMMING are all 4500, and
    /// FID_ESCORT_PAST, FID_BELL_SOUND, FID_LOW_BATTERY, FID_YADO_OTOKO and FID_MANTAN_OTOKO are
    /// all 300. Case labels that use two of them in one switch would not compile.
    /// </summary>
    public const int FID_HUNTER_MULE = 1500;
    public const int FID_LOST_TREASURE = 4500;
    public const int FID_ERIKA_EVENT1 = 4500;
    public const int FID_DREAM_FRAGMENT = 3500;
    public const int FID_TATTOO_SHOP_GK = 250;
    public const int FID_IGOL_GK = 100;
    public const int FID_CHALLENGE_MAD_MUSCLE = 1100;
    public const int FID_ESCORT_PAST = 300;
    public const int FID_BELL_SOUND = 300;
    public const int FID_D02_PANSAA = 800;
    public const int FID_LOW_BATTERY = 300;
    public const int FID_BOSS_COMMING = 4500;
    public const int FID_V01_OTOKO = 800;
    /// <summary>
    /// These three and FID_BIHADA_OTOKO are negative: -200, -70, -300 and -10.
    /// </summary>
    public const int FID_KIREIA_OTOKO1 = -200;
    public const int FID_KIREIA_OTOKO2 = -70;
    public const int FID_KIREIA_OTOKO3 = -300;
    public const int FID_YADO_OTOKO = 300;
    public const int FID_HIYAKE_OTOKO = 10;
    public const int FID_BIHADA_OTOKO = -10;
    public const int FID_MANTAN_OTOKO = 300;
    /// <summary>
    /// 100000 fits in an int many times over; int.MaxValue is 2147483647.
    /// </summary>
    public const int FID_OPE_PRICE = 100000;
    public const int FID_AHO_GEORG_TIME_LIMIT = 30;
    public const int FID_TETSU_KANE = 20;
    public const int FID_TETSU_DOZO_S = 10;
    public const int FID_TETSU_DOZO_M = 30;
    public const int FID_TETSU_DOZO_L = 100;
    /// <summary>
    /// Five values rising with the level number: 1000, 10000, 50000, 100000 and 200000.
    /// </summary>
    public const int FID_DEV_LEVEL_1 = 1000;
    public const int FID_DEV_LEVEL_3 = 10000;
    public const int FID_DEV_LEVEL_4 = 50000;
    public const int FID_DEV_LEVEL_5 = 100000;
    public const int FID_DEV_LEVEL_6 = 200000;
    /// <summary>
    /// Ten values 0 to 9; ID_TEGAMI_NUM (10) counts them and can size an array of ten.
    /// </summary>
    public const int ID_TEGAMI_MARIA = 0;
    public const int ID_TEGAMI_HATASIJO = 1;
    public const int ID_TEGAMI_DEAR_TED = 2;
    public const int ID_TEGAMI_BATO = 3;
    public const int ID_TEGAMI_BATO2 = 4;
    public const int ID_TEGAMI_SALE = 5;
    public const int ID_TEGAMI_LOVE = 6;
    public const int ID_TEGAMI_LENTALKING = 7;
    public const int ID_TEGAMI_MADAM = 8;
    public const int ID_TEGAMI_BATO3 = 9;
    public const int ID_TEGAMI_NUM = 10;
    /// <summary>
    /// Sparse numbers 0, 8, 9, 23 and 27; the values between them have no constant.
    /// </summary>
    public const int ID_HUNTER_JAGUAR = 0;
    public const int ID_HUNTER_ORYU = 8;
    public const int ID_HUNTER_OTORA = 9;
    public const int ID_HUNTER_POLE = 23;
    public const int ID_RENTAL_TANK28 = 27;
    /// <summary>
    /// Five modes 0 to 4; ID_GAME_MODE_NORMAL is 0.
    /// </summary>
    public const int ID_GAME_MODE_NORMAL = 0;
    public const int ID_GAME_MODE_HARD = 1;
    public const int ID_GAME_MODE_SURPER = 2;
    public const int ID_GAME_MODE_GOD = 3;
    public const int ID_GAME_MODE_HEAVEN = 4;
    /// <summary>
    /// Four values 0 to 3.
    /// </summary>
    public const int ID_KUNSHO_HEIKI_COMP = 0;
    public const int ID_KUNSHO_MONS_COMP = 1;
    public const int ID_KUNSHO_LV999 = 2;
    public const int ID_KUNSHO_HUNTING = 3;
    /// <summary>
    /// Thirty-seven values 0 to 36, one above the last per line, with no count constant.
    /// </summary>
    public const int ID_DOCK_W00 = 0;
    public const int ID_DOCK_V02 = 1;
    public const int ID_DOCK_T01 = 2;
    public const int ID_DOCK_V01 = 3;
    public const int ID_DOCK_H03 = 4;
    public const int ID_DOCK_T05 = 5;
    public const int ID_DOCK_T06 = 6;
    public const int ID_DOCK_H25 = 7;
    public const int ID_DOCK_H12 = 8;
    public const int ID_DOCK_H06 = 9;
    public const int ID_DOCK_C09 = 10;
    public const int ID_DOCK_H11 = 11;
    public const int ID_DOCK_D08 = 12;
    public const int ID_DOCK_V05 = 13;
    public const int ID_DOCK_D11 = 14;
    public const int ID_DOCK_D14 = 15;
    public const int ID_DOCK_T07 = 16;
    public const int ID_DOCK_H21 = 17;
    public const int ID_DOCK_H20 = 18;
    public const int ID_DOCK_C03 = 19;
    public const int ID_DOCK_H07 = 20;
    public const int ID_DOCK_H08_UG = 21;
    public const int ID_DOCK_H08 = 22;
    public const int ID_DOCK_C19 = 23;
    public const int ID_DOCK_H15 = 24;
    public const int ID_DOCK_H14 = 25;
    public const int ID_DOCK_D07 = 26;
    public const int ID_DOCK_D07_2 = 27;
    public const int ID_DOCK_C07 = 28;
    public const int ID_DOCK_H19 = 29;
    public const int ID_DOCK_H18 = 30;
    public const int ID_DOCK_H28 = 31;
    public const int ID_DOCK_H24 = 32;
    public const int ID_DOCK_D15 = 33;
    public const int ID_DOCK_D16 = 34;
    public const int ID_DOCK_D17 = 35;
    public const int ID_DOCK_D18 = 36;
    /// <summary>
    /// Twenty-two values 0 to 21; the three *_GF ids take the last numbers, 19 to 21.
    /// </summary>
    public const int ID_TENSOU_V01 = 0;
    public const int ID_TENSOU_H03 = 1;
    public const int ID_TENSOU_V02 = 2;
    public const int ID_TENSOU_T01 = 3;
    public const int ID_TENSOU_T05 = 4;
    public const int ID_TENSOU_H09 = 5;
    public const int ID_TENSOU_H12 = 6;
    public const int ID_TENSOU_T03 = 7;
    public const int ID_TENSOU_H14 = 8;
    public const int ID_TENSOU_T06 = 9;
    public const int ID_TENSOU_H19 = 10;
    public const int ID_TENSOU_D09 = 11;
    public const int ID_TENSOU_D11 = 12;
    public const int ID_TENSOU_D14 = 13;
    public const int ID_TENSOU_H20 = 14;
    public const int ID_TENSOU_T07 = 15;
    public const int ID_TENSOU_H22 = 16;
    public const int ID_TENSOU_D17 = 17;
    public const int ID_TENSOU_D18 = 18;
    public const int ID_TENSOU_V02_GF = 19;
    public const int ID_TENSOU_H25_GF = 20;
    public const int ID_TENSOU_T06_GF = 21;
    /// <summary>
    /// _EVENT_MEMBER_STA and _MEMB_MAX are both 4, one less than _PATY_MAX (5).
    /// </summary>
    public const int _EVENT_MEMBER_STA = 4;
    public const int _PATY_MAX = 5;
    public const int _MEMB_MAX = 4;
    /// <summary>
    /// 100 and 200, one hundred apart.
    /// </summary>
    public const int RENTAL_TANK_ID = 100;
    public const int _EVENT_TANK_STA = 200;
    /// <summary>
    /// Icon numbers do not follow the letters (A is 11, B 12, C 10, D 9, G 89), so nothing can be
    /// worked out from a letter's place; each value has to be read by name.
    /// </summary>
    public const byte BUKI_ICON_SWORD_A = 11;
    public const byte BUKI_ICON_SWORD_B = 12;
    public const byte BUKI_ICON_SWORD_C = 10;
    public const byte BUKI_ICON_SWORD_D = 9;
    public const byte BUKI_ICON_SWORD_E = 41;
    public const byte BUKI_ICON_SWORD_F = 37;
    public const byte BUKI_ICON_SWORD_G = 89;
    public const byte BUKI_ICON_SWORD_H = 91;
    public const byte BUKI_ICON_SWORD_I = 90;
    public const byte BUKI_ICON_SWORD_J = 81;
    public const byte BUKI_ICON_SWORD_K = 31;
    public const byte BUKI_ICON_SWORD_L = 35;
    public const byte BUKI_ICON_SWORD_M = 78;
    /// <summary>
    /// Status bits in one uint. Their order is not the J_*_NO order: J_HARITUKE_FLG is bit 28
    /// though J_HARITUKE_NO is 1, and J_SAN_FLG is bit 2 though J_SAN_NO is 20, which is why fbe
    /// and fbf are needed to turn a number into its bit. All 32 bits of the word are taken.
    /// </summary>
    public const uint J_SINI_FLG = 1u;
    public const uint J_MAHI_FLG = 2u;
    public const uint J_HARITUKE_FLG = 268435456u;
    public const uint J_NERU_FLG = 8u;
    public const uint J_YUWAKU_FLG = 64u;
    public const uint J_KIZETU_FLG = 16u;
    public const uint J_HASAMI_FLG = 32u;
    public const uint J_BASAKU_FLG = 128u;
    public const uint J_RAN_FLG = 256u;
    public const uint J_MOE3_FLG = 16777216u;
    public const uint J_HIE3_FLG = 33554432u;
    public const uint J_DOKU3_FLG = 67108864u;
    public const uint J_MOE2_FLG = 512u;
    public const uint J_HIE2_FLG = 1024u;
    public const uint J_DOKU2_FLG = 2048u;
    public const uint J_MOE1_FLG = 4096u;
    public const uint J_HIE1_FLG = 8192u;
    public const uint J_DOKU1_FLG = 16384u;
    public const uint J_SAN_FLG = 4u;
    public const uint J_SEME_FLG = 32768u;
    public const uint J_METUBUSI_FLG = 65536u;
    public const uint J_KEMU1_FLG = 131072u;
    public const uint J_KEMU2_FLG = 262144u;
    public const uint J_KEMU3_FLG = 524288u;
    public const uint J_KEMU4_FLG = 1048576u;
    public const uint J_KEMU5_FLG = 2097152u;
    public const uint J_SINDAFURI_FLG = 4194304u;
    public const uint J_SAISEI_FLG = 8388608u;
    public const uint J_PANDA_FLG = 134217728u;
    public const uint J_GASO_FLG = 536870912u;
    public const uint J_BLADE_FLG = 1073741824u;
    /// <summary>
    /// Bit 31. As a uint it is positive, but cast to int it becomes int.MinValue, -2147483648.
    /// </summary>
    public const uint J_HINSI_FLG = 2147483648u;
    /// <summary>
    /// 272629819 = 268435456 + 4194304 + 32 + 16 + 8 + 2 + 1, that is J_HARITUKE_FLG,
    /// J_SINDAFURI_FLG, J_HASAMI_FLG, J_KIZETU_FLG, J_NERU_FLG, J_MAHI_FLG and J_SINI_FLG. A change
    /// to any of those single bits leaves this literal out of step.
    /// </summary>
    public const uint J_KODOFUNO_FLG = 272629819u;
    /// <summary>
    /// 3 = J_SINI_FLG | J_MAHI_FLG (1 + 2).
    /// </summary>
    public const uint J_KODOFUNO_FLG2 = 3u;
    /// <summary>
    /// 12582913 = 8388608 + 4194304 + 1, that is J_SAISEI_FLG | J_SINDAFURI_FLG | J_SINI_FLG.
    /// </summary>
    public const uint J_SINI_FLG2 = 12582913u;
    /// <summary>
    /// 7 = J_SINI_FLG | J_MAHI_FLG | J_SAN_FLG (1 + 2 + 4).
    /// </summary>
    public const uint J_IDO_KEIZOKU_FLG = 7u;
    /// <summary>
    /// 117571076 is all three levels of J_MOE, J_HIE and J_DOKU (bits 9 to 14 and 24 to 26) plus
    /// J_SEME_FLG, J_METUBUSI_FLG and J_SAN_FLG: 117440512 + 130560 from the nine levels, + 4 from
    /// J_SAN_FLG = 117571076.
    /// </summary>
    public const uint J_JIMENKEI_FLG = 117571076u;
    /// <summary>
    /// 16781824 = 16777216 + 4096 + 512, the three levels J_MOE3_FLG, J_MOE1_FLG and J_MOE2_FLG
    /// together.
    /// </summary>
    public const uint J_MOE_FLG = 16781824u;
    /// <summary>
    /// 33563648 = 33554432 + 8192 + 1024, the three levels J_HIE3_FLG, J_HIE1_FLG and J_HIE2_FLG
    /// together.
    /// </summary>
    public const uint J_HIE_FLG = 33563648u;
    /// <summary>
    /// 121634766 sets J_MAHI, J_SAN, J_NERU, J_YUWAKU, J_BASAKU, J_RAN, all three levels of MOE,
    /// HIE and DOKU, J_SEME, J_METUBUSI and J_KEMU1 to J_KEMU5. It leaves out J_SINI, J_KIZETU,
    /// J_HASAMI, J_SINDAFURI, J_SAISEI, J_PANDA, J_HARITUKE, J_GASO, J_BLADE and J_HINSI. fbe
    /// returns this mask for J_BANNO_NO (29).
    /// </summary>
    public const uint J_EFS_FLG = 121634766u;
    [Obsolete]
    public const int TOKUGI_MAX = 9;
    public const int ZOKUSEI_MAX = 7;
    /// <summary>
    /// EXP_MAX has eight nines and EXP_MAX_SUB seven; _GEKIHA_MAX equals EXP_MAX_SUB. The sum of
    /// two EXP_MAX values, 199999998, is still well below int.MaxValue.
    /// </summary>
    public const int EXP_MAX = 99999999;
    public const int EXP_MAX_SUB = 9999999;
    public const int _GEKIHA_MAX = 9999999;
    /// <summary>
    /// 2, 6 and 26 as plain numbers; KIRA_WANTED_CODE_MAX (6) is above KIRA_WANTED_CODE (2).
    /// </summary>
    public const int KIRA_WANTED_CODE = 2;
    public const int KIRA_WANTED_CODE_MAX = 6;
    public const int KIRA_BOSS_CODE = 26;
    /// <summary>
    /// Values 0 to 7 in a byte, with EMC_POCHI and EMC_KUMA far above at 108 and 109 and the
    /// obsolete EMC_SASHA at 10.
    /// </summary>
    public const byte EMC_HUN = 0;
    public const byte EMC_MEC = 1;
    public const byte EMC_SOL = 2;
    public const byte EMC_NUR = 3;
    public const byte EMC_WRE = 4;
    public const byte EMC_ART = 5;
    public const byte EMC_RID = 6;
    public const byte EMC_BUT = 7;
    [Obsolete]
    public const byte EMC_SASHA = 10;
    public const byte EMC_POCHI = 108;
    public const byte EMC_KUMA = 109;
    public const int SMOKE_EFG_ID = 147;
    /// <summary>
    /// 255 is byte.MaxValue, so it fits in a byte field and lies above any smaller value stored
    /// there.
    /// </summary>
    public const int NULL_IsSpanMonster_rid = 255;
    /// <summary>
    /// internal numbers with gaps; 12 has no constant between ATK_TAIKU_2 (11) and ATK_GEIGEKI_0
    /// (13). ACT_HITORI_NIGE (81) and ACT_BL_HENSIN (89) belong to this numbering, not to the byte
    /// ACT_NORMAL set at 0 to 3.
    /// </summary>
    internal const int ATK_JYU_1 = 1;
    internal const int ATK_JYU_2 = 2;
    internal const int ATK_JYU_3 = 3;
    internal const int ATK_JYU_4 = 4;
    internal const int ATK_BEEM_1 = 5;
    internal const int ATK_BEEM_2 = 6;
    internal const int ATK_BEEM_3 = 7;
    internal const int ATK_BEEM_4 = 8;
    internal const int ATK_GENKI_1 = 9;
    internal const int ATK_TAIKU_1 = 10;
    internal const int ATK_TAIKU_2 = 11;
    internal const int ATK_GEIGEKI_0 = 13;
    internal const int ATK_GEIGEKI_1 = 14;
    internal const int ATK_GEIGEKI_2 = 15;
    internal const int ATK_GEIGEKI_3 = 16;
    internal const int ATK_GEIGEKI_4 = 17;
    internal const int ATK_GEIGEKI_5 = 18;
    internal const int ATK_GEIGEKI_6 = 19;
    internal const int ATK_GEIGEKI_7 = 20;
    internal const int ATK_GEIGEKI_8 = 21;
    internal const int ATK_FUHARU_DAN_1 = 58;
    internal const int ACT_HITORI_NIGE = 81;
    internal const int ATK_SAIMIN_GASU = 82;
    internal const int ATK_KONRAN_GASU = 83;
    internal const int ATK_DOKU_GASU = 84;
    internal const int ATK_MOUDOKU_GASU = 85;
    internal const int ATK_MAHI_GASU = 86;
    internal const int ATK_ASIDDO_ATTACK = 88;
    internal const int ACT_BL_HENSIN = 89;
    internal const int ATK_POCHI_TOSSIN = 90;
    internal const int ATK_KODOMO_JIBAKU = 91;
    internal const int ATK_YUUBAKU_1 = 164;
    internal const int ATK_YUUBAKU_2 = 165;
    internal const int ATK_YUUBAKU_3 = 166;
    internal const int ATK_YUUBAKU_4 = 167;
    internal const int ATK_MOE_2 = 235;
    /// <summary>
    /// BTL_NO_NONE is 0 and BTL_NO_TED is 247; no value between them has a constant.
    /// </summary>
    public const int BTL_NO_NONE = 0;
    public const int BTL_NO_TED = 247;
    /// <summary>
    /// Item numbers from ITEM_NO_NOP (0) up to ITEM_NO_LAST (1589). ITEM_TETUKUZU,
    /// ITEM_HIGHTECHSCRAP01 and the other names without NO_ share the same numbering.
    /// </summary>
    public const int ITEM_NO_NOP = 0;
    public const int ITEM_NO_GOLD = 1;
    public const int ITEM_NO_PCOIN = 2;
    public const int ITEM_NO_TILEPACK = 3;
    public const int ITEM_NO_TILE_PACK_BIG = 4;
    public const int ITEM_NO_CURE_ALL = 5;
    public const int ITEM_NO_KINZOKUTANCHI = 7;
    public const int ITEM_NO_LV_METAPHIN = 8;
    public const int ITEM_TETUKUZU = 10;
    public const int ITEM_HIGHTECHSCRAP01 = 11;
    public const int ITEM_NO_WOOD = 12;
    public const int ITEM_R_METAL = 13;
    public const int ITEM_NO_META = 14;
    public const int ITEM_NO_WANWANGURUME = 15;
    public const int ITEM_NUME2_SAIBOU = 16;
    public const int ITEM_KYODAI_NUME2_SAIBOU = 17;
    public const int ITEM_KYODAI_NUME2_SAIBOU_L = 18;
    public const int ITEM_NO_JIN_01 = 19;
    public const int ITEM_NO_KAIJYI_5 = 20;
    public const int ITEM_NO_NANIKA_DENSHI = 21;
    public const int ITEM_NO_PLA_NOBEBO = 22;
    public const int ITEM_NO_KIN_NOBEBO = 23;
    public const int ITEM_NO_GIN_NOBEBO = 24;
    public const int ITEM_NO_DOU_NOBEBO = 25;
    public const int ITEM_NO_IRON_HUKAHIRE = 26;
    public const int ITEM_NO_ATK_UP_CARD = 49;
    public const int ITEM_NO_EXP_UP_TICKET = 56;
    public const int ITEM_NO_ATK_UP_TICKET = 57;
    public const int ITEM_NO_SKILL_UP_TICKET = 58;
    public const int ITEM_NO_PLATINUM_TICKET = 59;
    public const int ITEM_NO_SPECIAL_TICKET = 60;
    public const int ITEM_NO_OYOGI = 62;
    public const int ITEM_NO_105ZANGAI = 63;
    public const int ITEM_NO_SUDE = 64;
    public const int ITEM_NO_SPOON = 65;
    public const int ITEM_NO_SWORD = 74;
    public const int ITEM_NO_ENGINE_TOP = 81;
    public const int ITEM_NO_CHIYO_2T = 100;
    public const int ITEM_NO_IMPULSE = 125;
    public const int ITEM_NO_BATO_E2 = 131;
    public const int ITEM_NO_SILPHEED_ALPHA = 154;
    public const int ITEM_NO_SHISHIN_S = 183;
    public const int ITEM_NO_SHISHIN_E = 192;
    public const int ITEM_NO_CONG_S = 194;
    public const int ITEM_NO_CONG_E = 202;
    public const int ITEM_NO_SAURUS_ENGINE = 207;
    public const int ITEM_NO_BB_ENGINE = 225;
    public const int ITEM_NO_BP_ENGINE = 238;
    public const int ITEM_NO_BIO_END = 260;
    /// <summary>
    /// ITEM_NO_SABITA_CUNIT (266) to ITEM_NO_CUNIT_LAST (381) bracket the unit numbers shown, 268
    /// to 379; ITEM_NO_BIO_END (260) lies below that run.
    /// </summary>
    public const int ITEM_NO_SABITA_CUNIT = 266;
    public const int ITEM_NO_HAL800 = 268;
    public const int ITEM_NO_WOZNIAK2 = 269;
    public const int ITEM_NO_THE_ONE = 274;
    public const int ITEM_NO_SYMPHONY = 284;
    public const int ITEM_NO_WOZNIAK_SI = 290;
    public const int ITEM_NO_JACK_CUNIT = 322;
    public const int ITEM_NO_BIO_UNIT = 352;
    public const int ITEM_NO_BP_CUNIT = 359;
    public const int ITEM_NO_GENIUS_777 = 373;
    public const int ITEM_NO_BB_CUNIT = 375;
    public const int ITEM_NO_CUNIT_RENTAL = 379;
    public const int ITEM_NO_CUNIT_LAST = 381;
    public const int ITEM_NO_ANA_NASI = 382;
    /// <summary>
    /// ITEM_NO_TAIHO_TYPE (383) to ITEM_NO_TAIHO_LAST (527) bracket every cannon number shown, 384
    /// to 512.
    /// </summary>
    public const int ITEM_NO_TAIHO_TYPE = 383;
    public const int ITEM_NO_SABITA_TAIHO = 384;
    public const int ITEM_NO_48_CANON = 387;
    public const int ITEM_NO_BATOH_CANON = 399;
    public const int ITEM_NO_120_CANON = 404;
    public const int ITEM_NO_SPACE_HO = 418;
    public const int ITEM_NO_DEATH_CANON = 440;
    public const int ITEM_NO_RAILGAN = 449;
    public const int ITEM_NO_SAURUS_CANON = 492;
    public const int ITEM_NO_BIO_CANON_OMEGA = 498;
    public const int ITEM_NO_BB_CANON = 499;
    public const int ITEM_NO_BP_CANON = 512;
    public const int ITEM_NO_TAIHO_LAST = 527;
    /// <summary>
    /// ITEM_NO_KIJYU_TYPE (528) is one past ITEM_NO_TAIHO_LAST, and ITEM_NO_KIJYU_LAST (605) closes
    /// the run that holds 529 to 602.
    /// </summary>
    public const int ITEM_NO_KIJYU_TYPE = 528;
    public const int ITEM_NO_SABITA_KIJYU = 529;
    public const int ITEM_NO_CHOPPER_KIJYU = 530;
    public const int ITEM_NO_9MIRI_KIJYU = 539;
    public const int ITEM_NO_BATOH_KIJYU = 542;
    public const int ITEM_NO_BB_KIJYU = 602;
    public const int ITEM_NO_KIJYU_LAST = 605;
    /// <summary>
    /// ITEM_NO_SE_TYPE (606) is one past ITEM_NO_KIJYU_LAST, and ITEM_NO_SE_LAST (752) closes the
    /// run that holds 607 to 746.
    /// </summary>
    public const int ITEM_NO_SE_TYPE = 606;
    public const int ITEM_NO_SABITA_SE = 607;
    public const int ITEM_NO_ATM_SE = 610;
    public const int ITEM_NO_BATOH_SE = 617;
    public const int ITEM_NO_HEAVY_BOMB = 619;
    public const int ITEM_NO_BB_SE = 656;
    public const int ITEM_NO_SAURUS_SE = 697;
    public const int ITEM_NO_BP_SE = 722;
    public const int ITEM_NO_SAURUS_POD = 724;
    public const int ITEM_NO_PARABORA = 728;
    public const int ITEM_NO_OUT_HARUKU = 729;
    public const int ITEM_NO_BIO_MISSILE_EX = 746;
    public const int ITEM_NO_SE_LAST = 752;
    /// <summary>
    /// 925, 926, 1079 and 1080 lie between ITEM_NO_SE_LAST (752) and ITEM_NO_HEIKI_LAST (1105).
    /// </summary>
    public const int ITEM_NO_TAIATARI_1 = 925;
    public const int ITEM_NO_TAIATARI_2 = 926;
    public const int ITEM_NO_SIPPO_1 = 1079;
    public const int ITEM_NO_SIPPO_2 = 1080;
    /// <summary>
    /// ITEM_NO_HEIKI_LAST (1105) and ITEM_NO_SYASI_0 (1106) are next to each other, so the two runs
    /// meet without a gap.
    /// </summary>
    public const int ITEM_NO_HEIKI_LAST = 1105;
    public const int ITEM_NO_SYASI_0 = 1106;
    public const int ITEM_NO_LAST = 1589;
    /// <summary>
    /// int monster numbers 0 to 315, each one above the last. MONS_NO_FUANTEI (84) uses another
    /// prefix but the same numbering, and none of these reaches the ushort MON_* values above
    /// 10000.
    /// </summary>
    public const int MON_DEBAGU = 0;
    public const int MON_UROTUKI_A = 1;
    public const int MON_UROTUKI_B = 2;
    public const int MON_KARAPORITAN = 3;
    public const int MON_AMEBA = 4;
    public const int MON_KYODAI_ANT = 6;
    public const int MON_HEITAI_ARI = 9;
    public const int MON_GYANG = 10;
    public const int MON_GOLD_ANT = 12;
    public const int MON_BV_DEFAULT = 16;
    public const int MON_ROBO_POLIS = 18;
    public const int MON_POLIS_YOBU = 19;
    public const int MON_IMOBARUKAN = 23;
    public const int MON_HAKEN_ZONBI = 34;
    public const int MON_METAL_E = 39;
    public const int MON_UFO = 40;
    public const int MON_LACYMAUS = 42;
    public const int MON_KEIBIHOPER = 45;
    public const int MON_KYUU_PORI = 49;
    public const int MON_SINIKUARI = 51;
    public const int MON_ROBOTAKU_B = 53;
    public const int MON_NINGENTYPE_M = 54;
    public const int MON_KAME_YOBU = 58;
    public const int MON_AHODORI2 = 62;
    public const int MON_KAMIKAZE = 68;
    public const int MON_G_MANTA = 70;
    public const int MON_BOMEPOPOBABY = 72;
    public const int MON_REFURAT = 75;
    public const int MON_BEE_3 = 76;
    public const int MON_ROBO_POLIS2 = 77;
    public const int MON_POLIS_YOBU2 = 78;
    public const int MON_KARIUDO_ARI = 83;
    public const int MONS_NO_FUANTEI = 84;
    public const int MON_NAICHIN = 85;
    public const int MON_DOKUIMO = 86;
    public const int MON_BEE_1 = 87;
    public const int MON_BEE_1B = 88;
    public const int MON_KABAGAN = 92;
    public const int MON_OKAMANTA = 97;
    public const int MON_SUNAZURI_A = 101;
    public const int MON_SUNAZURI_B = 102;
    public const int MON_HAGURE_ANT = 103;
    public const int MON_HERURESU = 108;
    public const int MON_HERURESU_YOBU = 109;
    public const int MON_RENDUTU = 110;
    public const int MON_BEE_2 = 115;
    public const int MON_KURAGE2_A = 119;
    public const int MON_KURAGE2_B = 120;
    public const int MON_KURAGE2_C = 121;
    public const int MON_KURAGE2_D = 122;
    public const int MON_GOLD_ANT_BIG = 124;
    public const int MON_NINNGEN_TAIHO = 128;
    public const int MON_MANBOM = 129;
    public const int MON_AMEBA_B = 135;
    public const int MON_BONBE_FORGEL = 142;
    public const int MON_BIGTEISATUUFO = 145;
    public const int MON_HADO_1 = 148;
    public const int MON_HADO_2 = 149;
    public const int MON_HADO_3 = 150;
    public const int MON_ATGURI = 152;
    public const int MON_YUNBO_A2 = 153;
    public const int MON_SEKYO = 154;
    public const int MON_POLIS_3 = 158;
    public const int MON_KURAGE_A3 = 173;
    public const int MON_KURAGE_B3 = 174;
    public const int MON_KURAGE_C3 = 175;
    public const int MON_KURAGE_D3 = 176;
    public const int MON_MADONNA_A = 184;
    public const int MON_GEIRI_A = 185;
    public const int MON_GAIKONYASYA = 201;
    public const int MON_KIRA_JIHANKI = 213;
    public const int MON_SUNAZAME = 254;
    public const int MON_SUNAZAME_B = 255;
    public const int MON_GUNKAN_SAURUSU = 256;
    public const int MON_SUKANKUSU = 257;
    public const int MON_YUMUBOM = 258;
    public const int MON_ABUST = 263;
    public const int MON_ABUST_BUROB = 264;
    public const int MON_SAIGON_B = 266;
    public const int MON_KURAGE_A = 267;
    public const int MON_KURAGE_B = 268;
    public const int MON_KURAGE_C = 269;
    public const int MON_KURAGE_D = 270;
    public const int MON_DAIDAROSU = 271;
    public const int MON_DAIDAROSU_B = 272;
    public const int MON_SCRAPGON_B_0 = 275;
    public const int MON_SCRAPGON_H_0 = 276;
    public const int MON_SCRAPGON_R_0 = 277;
    public const int MON_SCRAPGON_L_0 = 278;
    public const int MON_MINISCRAP_H0 = 279;
    public const int MON_MINISCRAP_R0 = 280;
    public const int MON_MINISCRAP_L0 = 281;
    public const int MON_KARYO = 287;
    public const int MON_KARYOBATO = 289;
    public const int MON_KYODAISENSYA_A = 291;
    public const int MON_KYODAISENSYA_B = 292;
    public const int MON_URURIHHI_B = 295;
    public const int MON_BURU = 297;
    public const int MON_BURUKURU = 298;
    public const int MON_BURU_GYANG = 299;
    public const int MON_GAIKONDEROGA = 300;
    public const int MON_GAIKONDEROGA_2 = 302;
    public const int MON_RONMERU_B = 305;
    public const int MON_BGICANON_B = 309;
    public const int MON_HAINDO_DOG = 310;
    public const int MON_DEDO_BUROIRA = 311;
    public const int MON_MASSLE_B = 313;
    public const int MON_AHOKUBO_B = 315;
    /// <summary>
    /// The fields from here on hold mutable state. Each is static, so one copy serves all callers
    /// and keeps its value across battles until code writes it again. Number and bool fields
    /// without an initializer start at zero or false.
    /// </summary>
    public static sbyte btl_haichi_no;
    /// <summary>
    /// An array reference with no initializer, so it is null until assigned; indexing it before
    /// then throws NullReferenceException.
    /// </summary>
    public static SB_PARA[] btl_para;
    public static int btl_event_no;
    public static int btl_flg;
    /// <summary>
    /// A List reference with no initializer: null until assigned, so Add or Count on it before then
    /// throws.
    /// </summary>
    public static List<NodeCallBackSignalSlot> m_signal_slot;
    public static byte btl_enc_no;
    /// <summary>
    /// Private static values that every file of the partial class can reach. A value stored in one
    /// survives until any mm4 method writes it again, so keeping a value in one across a call to
    /// another mm4 method holds only if that method does not write the same field.
    /// </summary>
    private static int s_intWork0;
    private static int s_intWork1;
    private static int s_intWork2;
    private static int s_intWork3;
    private static byte s_byteWork0;
    private static int s_intWork4;
    private static int s_intWork5;
    private static int s_intWork6;
    private static int s_intWork7;
    private static int s_intWork8;
    private static int s_intWork9;
    private static int s_intWork10;
    private static byte s_byteWork1;
    private static byte s_byteWork2;
    private static byte s_byteWork3;
    private static int s_intWork11;
    private static int s_intWork12;
    private static int s_intWork13;
    private static int s_intWork14;
    private static int s_intWork15;
    private static int s_intWork16;
    private static int s_intWork17;
    private static int s_intWork18;
    private static int s_intWork19;
    private static ushort s_ushortWork0;
    private static byte s_byteWork4;
    private static uint s_uintWork0;
    private static int s_intWork20;
    private static int s_intWork21;
    private static int s_intWork22;
    private static uint s_uintWork1;
    private static uint s_uintWork2;
    private static sbyte s_sbyteWork0;
    private static sbyte s_sbyteWork1;
    private static ushort s_ushortWork1;
    private static ushort s_ushortWork2;
    private static byte s_byteWork5;
    private static int s_intWork23;
    private static byte s_byteWork6;
    private static byte s_byteWork7;
    private static int s_intWork24;
    private static byte s_byteWork8;
    public static byte gekiha_flg;
    private static byte s_byteWork9;
    private static byte s_byteWork10;
    private static byte s_byteWork11;
    private static int s_intWork25;
    private static int s_intWork26;
    /// <summary>
    /// Both array references have no initializer and stay null until assigned.
    /// </summary>
    private static Vector3[] s_vectorWork;
    private static int[] s_intTable;
    private static CUiBattleCutin s_battleCutin;
    /// <summary>
    /// Camera is a UnityEngine.Object type, so this field is null until assigned. If the camera it
    /// holds is destroyed, Unity's overloaded == reports it equal to null while the reference
    /// itself is still set.
    /// </summary>
    private static Camera s_savedCamera;
    private static float s_savedCameraValue;
    private static CameraClearFlags s_savedClearFlags;
    public static BT_WORK bt_work;
    public static int cam_lot1_push;
    public static int cam_lot2_push;
    /// <summary>
    /// Quaternion fields with no initializer hold default(Quaternion), all four parts 0, which is
    /// not Unity's identity (0, 0, 0, 1). Reading s_savedRot0 or s_savedRot1 before anything is
    /// stored gives that zero value.
    /// </summary>
    private static Vector3 s_savedPos0;
    private static Quaternion s_savedRot0;
    private static Vector3 s_savedPos1;
    private static Quaternion s_savedRot1;
    public static byte sniper_flg;
    public static byte game_lv;
    /// <summary>
    /// Static bools start false, so every Log* switch is off until some code sets it.
    /// </summary>
    public static bool LogSetRotAxis;
    public static bool LogMonsSound;
    public static bool LogPcBukinasi;
    public static bool LogPC_VOICE_CALL;
    public static bool LogSetFlashColor;
    public static bool Logattack5check;
    public static bool Logbt_cam_lookat_update;
    public static bool LogEFH59;
    /// <summary>
    /// Turn state: btl_step is the battle step (6 command input, 7 first strike of the party, 8 the
    /// turn's actions), btl_sub_step the sub-step inside it, turn_phase the phase of the turn (0 actions, 1 to 5
    /// the after-action phases), btl_turn_cnt the turn count.
    /// </summary>
    public static int btl_step;
    public static int btl_sub_step;
    public static int turn_phase;
    public static int phase_step;
    public static int ezh;
    public static int cur_pno;
    /// <summary>
    /// Created with 24 zeros when the class initializes, one more than BTL_PARA_MAX (23).
    /// </summary>
    public static int[] turn_order = new int[24];
    /// <summary>
    /// turn_order, turn_order_time and trg_list all have 24 entries, so any index valid for one is
    /// valid for the other two.
    /// </summary>
    public static int[] turn_order_time = new int[24];
    public static int[] trg_list = new int[24];
    public static int turn_wait_flg;
    public static int turn_order_timer;
    public static int cur_btcnt;
    public static int cur_kodo_cnt;
    public static int ezr;
    public static int ezt;
    public static int ezu;
    public static int btl_turn_cnt;
    public static int order_interval;
    public static int btl_wait;
    public static int turn_order_idx;
    public static int act_wait;
    public static int nakama_kisu_count;
    public static btlmsg_para btlmsg_work = new btlmsg_para();
    /// <summary>
    /// Attacker slot (atk_idx), target slot (trg_idx) and the damage worked out for them (atk_dmg).
    /// </summary>
    public static int atk_idx;
    public static int trg_idx;
    public static int atk_dmg;
    public static int kaisin_kind;
    public static int atk_kouka_type;
    public static int atk_zokusei;
    public static int atk_tama_type;
    /// <summary>
    /// ushort and byte: assigning an int here needs a cast, and an unchecked cast keeps only the
    /// low 16 or 8 bits. For example 70000 stored into atk_power becomes 70000 - 65536 = 4464, and
    /// 300 stored into atk_kaisin becomes 44.
    /// </summary>
    public static ushort atk_power;
    public static byte atk_kaisin;
    public static uint atk_data1;
    public static int atk_data2;
    public static int syucyu_mikata_target;
    /// <summary>
    /// uint totals. In unchecked code a subtraction past zero wraps, so 0u - 1 gives 4294967295
    /// rather than -1.
    /// </summary>
    public static uint btl_gold_total;
    public static int konran_act_mode;
    /// <summary>
    /// sbyte, so it holds only -128 to 127.
    /// </summary>
    public static sbyte max_dmg_trg;
    public static ushort yuubaku_grp_rate;
    public static int fas;
    public static int naibu_syori_end;
    public static int fau;
    /// <summary>
    /// fav and faw are both created with 12 zeros.
    /// </summary>
    public static int[] fav = new int[12];
    public static int[] faw = new int[12];
    public static int fax;
    public static int fay;
    public static int faz;
    public static int start_msg_wait;
    public static int lethal_hit_flg;
    public static int pc_rush_flg;
    public static int renzoku_atk_flg;
    public static int main_taiki_flg;
    public static int syucyu_target;
    public static ushort yuubaku_rate;
    public static uint btl_exp_total;
    /// <summary>
    /// A byte, so it holds 0 to 255; a larger int needs a cast and keeps only its low 8 bits.
    /// </summary>
    public static byte geigeki_rate;
    public static byte[] ࢼࡁ = new byte[2];
    public static int command_menu_member;
    public static int ࢬ;
    /// <summary>
    /// 23 uint entries, all zero at start, the same count as BTL_PARA_MAX.
    /// </summary>
    public static uint[] jyotai_msg_mask = new uint[23];
    /// <summary>
    /// Four sbyte entries, each limited to -128 to 127.
    /// </summary>
    public static sbyte[] tank3 = new sbyte[4];
    public static int tank_hosei;
    public static int kougeki_hosei;
    public static int skill_inv_hosei;
    public static int exp_get_hosei;
    public static int gold_get_hosei;
    public static int kaisin_hosei1;
    public static int kaisin_hosei2;
    public static int bt_turn;
    public static int btc_btl_mode_flg;
    public static int btc_turn;
    public static int btl_count;
    public static int pc_btl_count;
    public static int tick_time;
    public static int vs_BtlEscape;
    public static int cheat_cancel;
    public static int event_msg_flg;
    public static uint bt_bg;
    public static uint bt_bg2;
    /// <summary>
    /// An int, while the SCREEN_IN_FORCE_* bits are uint. An expression such as ScreenInForceC
    /// &amp; SCREEN_IN_FORCE_USER is worked out as long, so storing its result back in this field
    /// needs a cast.
    /// </summary>
    public static int ScreenInForceC;
    /// <summary>
    /// Camera kept between frames: cam_keep_pos/cam_keep_rot the menu view, cam_user_pos/cam_user_rot the player's view while the
    /// battle runs; cam_keep_flg marks them kept, cam_bind_lock reuses the player's view, cam_keep_wait skips that many stores.
    /// </summary>
    public static bool cam_keep_flg;
    public static bool cam_bind_lock;
    public static int cam_keep_wait;
    public static Vector3 cam_keep_pos;
    /// <summary>
    /// Like the other Quaternion fields, cam_keep_rot and cam_user_rot start as all zeros, not the
    /// identity rotation, until something is stored in them.
    /// </summary>
    public static Quaternion cam_keep_rot;
    public static Vector3 cam_user_pos;
    public static Quaternion cam_user_rot;
    /// <summary>
    /// Created once when the class initializes. If code replaces it with a new object, any caller
    /// still holding the old reference keeps reading the old settings.
    /// </summary>
    public static GameConfig g_config = new GameConfig();
    /// <summary>
    /// Private, so only mm4 code reaches it; the object is created when the class initializes.
    /// </summary>
    private static FlagData game_flag_data = new FlagData();
    /// <summary>
    /// Starts as an empty list, not null, so Count is 0 until something is added.
    /// </summary>
    private static List<SFunc> sfunc_list = new List<SFunc>();
    /// <summary>
    /// Both arrays have TEMP_NUM (14) entries. Each string starts as null, not as an empty string,
    /// so reading Length of an entry never written throws.
    /// </summary>
    public static string[] buf = new string[14];
    public static string[] btTempValue = new string[14];
    /// <summary>
    /// Array references with no initializer; both are null until assigned.
    /// </summary>
    public static SBTL_MSG_DATA[] BTL_MSG_DATA;
    public static MonsAnimeSeData[] MONS_ANIM_SE_DATA;
    public static SM_JOB_WRAPPER JOB_DATA = new SM_JOB_WRAPPER();
    /// <summary>
    /// readonly, so neither field can be reassigned. Vector3 and Vector4 are structs, so a copy
    /// taken from one is independent of it. Unity's == on these types treats vectors closer than a
    /// tiny distance as equal, so a value that is only near 99999 in every part also compares equal
    /// to NULL_Vector3.
    /// </summary>
    public static readonly Vector3 NULL_Vector3 = new Vector3(INIT_VAL, INIT_VAL, INIT_VAL);
    public static readonly Vector4 NULL_Vector4 = new Vector4(INIT_VAL, INIT_VAL, INIT_VAL, INIT_VAL);
    /// <summary>
    /// cam_sys and cam_sys_push are each created separately, as are cam_actor and cam_actor_push
    /// below, so at start each *_push field is its own instance.
    /// </summary>
    public static BT_CAM_SYS cam_sys = new BT_CAM_SYS();
    public static BT_CAM_SYS cam_sys_push = new BT_CAM_SYS();
    public static BT_CAM_ACTOR cam_actor = new BT_CAM_ACTOR();
    public static BT_CAM_ACTOR cam_actor_push = new BT_CAM_ACTOR();
    /// <summary>
    /// CurrentCamera and CurrentCameraPush are two separately created CameraSetting instances.
    /// </summary>
    public static CameraSetting CurrentCamera = new CameraSetting();
    public static CameraSetting CurrentCameraPush = new CameraSetting();
    /// <summary>
    /// Two separately created entries, so only indexes 0 and 1 are valid.
    /// </summary>
    public static CameraSetting[] bt_banm_camera_work = new CameraSetting[] { new CameraSetting(), new CameraSetting() };
    public static CameraSettingData _CameraSettingData = new CameraSettingData();
    public static CamOptionParam _CamOptionParam = new CamOptionParam();
    /// <summary>
    /// The same type as the rows of bt_area_param_tbl below. Those four rows differ only in their
    /// two Vector4 values: rows 0 and 1 are identical with x of ±8, z of 6 and w of 12, row 2 uses
    /// ±10, 8 and 16, and row 3 uses ±12, 10 and 20.
    /// </summary>
    public static BATTLE_AREA_PARAM bt_area_param;
    /// <summary>
    /// Camera camera-work table searched by animation number; no entry is fixed by the code.
    /// </summary>
    public static BANM_CAM_DATA[] banm_camera_tbl = new BANM_CAM_DATA[0];
    /// <summary>
    /// SBTLANIME.proc values of the animations that move the target.
    /// </summary>
    public enum BPROC
    {
        /// <summary>
        /// Only the first member has an explicit value; the next three count on from it, so
        /// BPROC_TGT_HEAD_MOVE is 9, BPROC_TGT_SIDE_MOVE 10 and BPROC_TGT_MOVE_NIGE 11. Putting a
        /// new member between them would shift every later value.
        /// </summary>
        BPROC_TGT_MOVE = 8,
        BPROC_TGT_HEAD_MOVE,
        BPROC_TGT_SIDE_MOVE,
        BPROC_TGT_MOVE_NIGE
    }
    /// <summary>
    /// Status mask by status number (J_*_NO gives the index, J_*_FLG the bit).
    /// </summary>
    public static readonly uint[] fbe = new uint[]
    {
        J_SINI_FLG, J_HARITUKE_FLG, J_MAHI_FLG, J_NERU_FLG, J_KIZETU_FLG, J_HASAMI_FLG, J_YUWAKU_FLG,
        J_BASAKU_FLG, J_BLADE_FLG, J_PANDA_FLG, J_RAN_FLG, J_MOE3_FLG, J_HIE3_FLG, J_DOKU3_FLG,
        J_MOE2_FLG, J_HIE2_FLG, J_DOKU2_FLG, J_MOE1_FLG, J_HIE1_FLG, J_DOKU1_FLG, J_SAN_FLG,
        J_SEME_FLG, J_METUBUSI_FLG, J_KEMU1_FLG, J_KEMU2_FLG, J_KEMU3_FLG, J_KEMU4_FLG, J_KEMU5_FLG,
        J_GASO_FLG, J_EFS_FLG, J_MOE_FLG | J_HIE_FLG
    };
    /// <summary>
    /// Like fbe, but every level of burn, freeze, poison and smoke gives the mask of all its
    /// levels, so a cure or a wearing-off clears the whole status.
    /// </summary>
    public static readonly uint[] fbf = new uint[]
    {
        J_SINI_FLG, J_HARITUKE_FLG, J_MAHI_FLG, J_NERU_FLG, J_KIZETU_FLG, J_HASAMI_FLG, J_YUWAKU_FLG,
        J_BASAKU_FLG, J_BLADE_FLG, J_PANDA_FLG, J_RAN_FLG, J_MOE_FLG, J_HIE_FLG, J_DOKU_ALL, J_MOE_FLG,
        J_HIE_FLG, J_DOKU_ALL, J_MOE_FLG, J_HIE_FLG, J_DOKU_ALL, J_SAN_FLG, J_SEME_FLG, J_METUBUSI_FLG,
        J_KEMU_ALL, J_KEMU_ALL, J_KEMU_ALL, J_KEMU_ALL, J_KEMU_ALL, J_GASO_FLG, J_EFS_FLG,
        J_MOE_FLG | J_HIE_FLG
    };
    /// <summary>
    /// J_DOKU_ALL is 16384 + 2048 + 67108864 = 67127296, and J_KEMU_ALL is bits 17 to 21, 131072 to
    /// 2097152, adding up to 4063232. fbf uses both above their declaration, which works only
    /// because they are const and folded at compile time; as static readonly fields they would
    /// still be 0 when fbf is built.
    /// </summary>
    private const uint J_DOKU_ALL = J_DOKU1_FLG | J_DOKU2_FLG | J_DOKU3_FLG;
    private const uint J_KEMU_ALL = J_KEMU1_FLG | J_KEMU2_FLG | J_KEMU3_FLG | J_KEMU4_FLG | J_KEMU5_FLG;
    /// <summary>
    /// Per battle speed (g_config.btl_speed 0 slowest to 4 fastest): message wait (fbg) and its
    /// floor (fbh), the battle wait btl_wait (fbi), the queue spacing order_interval (fbj) and the wait after each
    /// action act_wait (btl_speed_act_wait).
    /// </summary>
    public static readonly int[] fbg = new int[] { 60, 45, 30, 20, 10 };
    public static readonly int[] fbh = new int[] { 20, 15, 10, 8, 4 };
    public static readonly int[] fbi = new int[] { 8, 6, 4, 2, 0 };
    public static readonly int[] fbj = new int[] { 20000, 15000, 10000, 7500, 5000 };
    public static readonly int[] btl_speed_act_wait = new int[] { 30, 24, 18, 12, 6 };
    /// <summary>
    /// Side bits by group (fbk, fbl) and the sides a group attacks (fbm). Groups 3 and 4 fight
    /// with the party.
    /// </summary>
    public static readonly byte[] fbk = new byte[] { 1, 2, 4, 1, 1 };
    public static readonly byte[] fbl = new byte[] { 1, 2, 4, 1, 1 };
    public static readonly byte[] fbm = new byte[] { 2, 1, 0, 2, 2 };
    /// <summary>
    /// Race bits by syuzoku, after the five race groups of the damage table (bio, cybernetic,
    /// machine, tank, boss): SEIBUTU_F living, KIKAI_F machine, NAKIGOTO_FLG the boss race.
    /// </summary>
    public static readonly ushort[] MON_TYPE_DATA = new ushort[]
    {
        SEIBUTU_F, SEIBUTU_F, SEIBUTU_F | KIKAI_F, SEIBUTU_F | KIKAI_F, KIKAI_F, KIKAI_F, KIKAI_F, KIKAI_F, KIKAI_F,
        KIKAI_F, SEIBUTU_F, SEIBUTU_F, NAKIGOTO_FLG, SEIBUTU_F, SEIBUTU_F, KIKAI_F, KIKAI_F
    };
    /// <summary>
    /// Shot style by SBTLANIME.tt, and the flight time, spread and camera of each style.
    /// </summary>
    public static readonly sbyte[] tt_tbl = new sbyte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2, 3, 4, 5, 6, 7, 13, 1 };
    /// <summary>
    /// Rows 0 and 13 are both (0, 0f, WIDE). Rows 1 to 6 raise the first value from 12 to 22 in
    /// steps of 2 with 0.5f and SHOTLOOK, rows 7 to 11 continue from 24 to 32 with 0.5f and VS, and
    /// row 12 goes back to 20 with 0f and VS.
    /// </summary>
    private static readonly SHOT_DEF[] fbw = new SHOT_DEF[]
    {
        new SHOT_DEF(0, 0f, BT_CAM_PROG.BT_CAM_PROG_WIDE),
        new SHOT_DEF(12, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK), new SHOT_DEF(14, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK),
        new SHOT_DEF(16, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK), new SHOT_DEF(18, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK),
        new SHOT_DEF(20, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK), new SHOT_DEF(22, 0.5f, BT_CAM_PROG.BT_CAM_PROG_SHOTLOOK),
        new SHOT_DEF(24, 0.5f, BT_CAM_PROG.BT_CAM_PROG_VS), new SHOT_DEF(26, 0.5f, BT_CAM_PROG.BT_CAM_PROG_VS),
        new SHOT_DEF(28, 0.5f, BT_CAM_PROG.BT_CAM_PROG_VS), new SHOT_DEF(30, 0.5f, BT_CAM_PROG.BT_CAM_PROG_VS),
        new SHOT_DEF(32, 0.5f, BT_CAM_PROG.BT_CAM_PROG_VS), new SHOT_DEF(20, 0f, BT_CAM_PROG.BT_CAM_PROG_VS),
        new SHOT_DEF(0, 0f, BT_CAM_PROG.BT_CAM_PROG_WIDE)
    };
    /// <summary>
    /// Status effect by status, one block of 29 for people and monsters and one for cars; the
    /// code fixes no effect for any status, so every entry is -1.
    /// </summary>
    public static readonly short[] efs_tbl = CreateNoEffect(58);
    /// <summary>
    /// Returns a new array of n entries, all -1. An n of 0 gives an empty array, and a negative n
    /// makes the array creation throw OverflowException.
    /// </summary>
    private static short[] CreateNoEffect(int n)
    {
        // A new short array starts with every entry 0; the loop below is what turns each one into
        // -1.
        short[] t = new short[n];
        for (int i = 0; i < n; i++) t[i] = -1;
        return t;
    }
    /// <summary>
    /// Counter pairs (weapon trait, GEIGEKI_DATA id) tried for a tank of trait 22. The pairs are
    /// game data this source does not fix, so no weapon trait (0xFFFF) matches any row.
    /// </summary>
    public static readonly ushort[][] fbn = new ushort[][]
    {
        new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 },
        new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 }, new ushort[] { 0xFFFF, 0 }
    };
    /// <summary>
    /// Two rows built with the same four arguments, so entry 0 and entry 1 start equal.
    /// </summary>
    public static readonly BT_EFH_TBL[] bt_efh_tbl = new BT_EFH_TBL[] { new BT_EFH_TBL(0, 0, 0, 10), new BT_EFH_TBL(0, 0, 0, 10) };
    /// <summary>
    /// Holds 108 CamOptionParam values from UT.CreateArray, created when the class initializes;
    /// valid indexes are 0 to 107.
    /// </summary>
    public static CamOptionParam[] cam_option = UT.CreateArray<CamOptionParam>(108);
    /// <summary>
    /// Party and enemy areas by battle field type (DATA.btlfld[].syori): the party stands on the
    /// +x side and the enemies spread over the -x side.
    /// </summary>
    public static BATTLE_AREA_PARAM[] bt_area_param_tbl = new BATTLE_AREA_PARAM[]
    {
        new BATTLE_AREA_PARAM(new Vector3(4f, 0f, -6f), new Vector3(8f, 0f, 6f), new Vector4(-8f, 0f, 6f, 12f), new Vector4(8f, 0f, 6f, 12f), new Vector3(0f, 0f, 0f)),
        new BATTLE_AREA_PARAM(new Vector3(4f, 0f, -6f), new Vector3(8f, 0f, 6f), new Vector4(-8f, 0f, 6f, 12f), new Vector4(8f, 0f, 6f, 12f), new Vector3(0f, 0f, 0f)),
        new BATTLE_AREA_PARAM(new Vector3(4f, 0f, -6f), new Vector3(8f, 0f, 6f), new Vector4(-10f, 0f, 8f, 16f), new Vector4(10f, 0f, 8f, 16f), new Vector3(0f, 0f, 0f)),
        new BATTLE_AREA_PARAM(new Vector3(4f, 0f, -6f), new Vector3(8f, 0f, 6f), new Vector4(-12f, 0f, 10f, 20f), new Vector4(12f, 0f, 10f, 20f), new Vector3(0f, 0f, 0f))
    };
}
