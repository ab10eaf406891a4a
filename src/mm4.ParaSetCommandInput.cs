/*
 * Builds and adjusts battle records in the shared static btl_para array, and runs the party's
 * command-input step of a battle. Mons_Para_Set_sub resets a monster slot, loads it from
 * GDCMonData, and may pass it to kira_data_set after a random roll. Tank_Para_Set fills a tank
 * slot from its GDTank and GDChara. It then layers chassis and C-unit tokui effects on top through
 * ApplyTokui and AddTokuiSkill, passing a running skill-slot counter from call to call.
 * CommandInput is a coroutine driven by the shared btl_sub_step and cur_pno: it yields bt_update
 * while it waits on BattleMMS flags, and when no member is left it hands control to btl_step 8.
 * The small helpers at the end compute buffed stats, pick members and resolve target slots.
 */
using System;
using UnityEngine;

public partial class mm4
{
  /// <summary>
  /// Scales the slot's stats by percentages from DATA.KIRA_DATA[kiraNo]: hp_max, kougeki, the first
  /// seven zokusei entries, exp and gold each become value * rate / 100. teisu_dmg_hosei is
  /// replaced, and drop is added to drop_hosei. For example, hp_max 1200 with a rate of 150 becomes
  /// 1800.
  /// </summary>
  public static void kira_data_set(int index, int kiraNo)
  {
    dprintf("最大ＨＰ前 %d\n", new object[] { btl_para[index].hp_max });
    uint num = btl_para[index].hp_max;
    // Below 65000 the code multiplies first to keep precision. At or above it, it divides first so
    // the product stays within uint. For example, 70050 at rate 150 becomes 700 * 150 = 105000,
    // and the lost 50 is dropped.
    if (num < 65000U)
      num = btl_para[index].hp_max * (uint) DATA.KIRA_DATA[kiraNo].hp / 100U;
    else
      num = btl_para[index].hp_max / 100U * (uint) DATA.KIRA_DATA[kiraNo].hp;
    if (num > 134217728U)
      num = 134217728U;
    btl_para[index].hp_max = num;
    // Current HP is refilled to the new maximum, so any earlier damage to this slot is discarded.
    btl_para[index].hp = btl_para[index].hp_max;
    dprintf("最大ＨＰ後 %d\n", new object[] { btl_para[index].hp });
    dprintf("攻撃力前 %d\n", new object[] { btl_para[index].kougeki });
    // The product is computed as int and capped at 65500 before it is narrowed to ushort.
    int num1 = (int) btl_para[index].kougeki * (int) DATA.KIRA_DATA[kiraNo].atk / 100;
    if (num1 > 65500)
      num1 = 65500;
    btl_para[index].kougeki = (ushort) num1;
    dprintf("攻撃力後 %d\n", new object[] { btl_para[index].kougeki });
    // Only indices 0 to 6 are scaled. Entries 7 and 8 keep their values.
    for (int i = 0; i < 7; ++i)
    {
      dprintf("各属性前 %d\n", new object[] { btl_para[index].zokusei[i] });
      // No cap is applied here. The result is truncated straight to short.
      btl_para[index].zokusei[i] = (short) ((int) btl_para[index].zokusei[i] * (int) DATA.KIRA_DATA[kiraNo].zokusei / 100);
      dprintf("各属性後 %d\n", new object[] { btl_para[index].zokusei[i] });
    }
    dprintf("ＥＸＰ前 %d\n", new object[] { btl_para[index].exp });
    uint num2 = btl_para[index].exp * (uint) DATA.KIRA_DATA[kiraNo].exp / 100U;
    if (num2 > 9999999U)
      num2 = 9999999U;
    btl_para[index].exp = num2;
    dprintf("ＥＸＰ後 %d\n", new object[] { btl_para[index].exp });
    dprintf("おカネ前 %d\n", new object[] { btl_para[index].gold });
    uint num3 = btl_para[index].gold * (uint) DATA.KIRA_DATA[kiraNo].gold / 100U;
    if (num3 > 9999999U)
      num3 = 9999999U;
    btl_para[index].gold = num3;
    dprintf("おカネ後 %d\n", new object[] { btl_para[index].gold });
    dprintf("ＤＭ定数前 %d\n", new object[] { btl_para[index].teisu_dmg_hosei });
    btl_para[index].teisu_dmg_hosei = DATA.KIRA_DATA[kiraNo].dmg_hosei;
    dprintf("ＤＭ定数後 %d\n", new object[] { btl_para[index].teisu_dmg_hosei });
    // The bonus is added to the current drop_hosei, so repeated calls accumulate, and the total is
    // then clamped to 100.
    btl_para[index].drop_hosei = (byte) (btl_para[index].drop_hosei + DATA.KIRA_DATA[kiraNo].drop);
    if ((int) btl_para[index].drop_hosei > 100)
      btl_para[index].drop_hosei = 100;
    dprintf("ドロップ率 %d\n", new object[] { btl_para[index].drop_hosei });
    // hp2 and hp_max2 are overwritten with the HP values. Mons_Para_Set_sub had loaded MP into
    // them, so after kira they mirror HP.
    btl_para[index].hp2 = btl_para[index].hp;
    btl_para[index].hp_max2 = btl_para[index].hp_max;
  }

  public static void mons_kira_syori(SB_ATK atk)
  {
    // The kira number is taken from atk_data1 and applied to the trg_idx slot; both must already be set
    // before this runs, and atk is not read.
    btl_para[trg_idx].kira = (byte) atk_data1;
    dprintf("キラ化№ %d\n", new object[] { btl_para[trg_idx].kira });
    mm4.kira_data_set(trg_idx, (int) (ushort) atk_data1);
  }

  /// <summary>
  /// btl_para[monIndex].no must already hold the monster number, because every other field is reset
  /// or loaded from that number's GDCMonData. Kira is decided at the end, so kira_data_set scales
  /// the freshly loaded stats rather than stale ones.
  /// </summary>
  public static void Mons_Para_Set_sub(int monIndex)
  {
    int index1 = monIndex;
    GDCMonData gdcMonData = new GDCMonData(btl_para[index1].no);
    btl_para[index1].seizon = 1;
    btl_para[index1].jyotai = 0U;
    btl_para[index1].type = 3;
    btl_para[index1].grp = 1;
    btl_para[index1].noriori = (byte) 0;
    btl_para[index1].tank_i = -1;
    btl_para[index1].job = 0;
    btl_para[index1].turn = 0;
    btl_para[index1].act = -1;
    btl_para[index1].syubi_turn = 0;
    btl_para[index1].guard_time = 0;
    btl_para[index1].geigeki_act = 0;
    btl_para[index1].geigeki_anime = 0;
    btl_para[index1].flg1 = 0;
    btl_para[index1].flg2 = 0;
    btl_para[index1].flg3 = 0;
    btl_para[index1].dmg_f = -1;
    btl_para[index1].dmg_i = -1;
    btl_para[index1].baria = 0;
    btl_para[index1].kaisin1 = 0;
    btl_para[index1].kaisin2 = 0;
    btl_para[index1].kaisin3 = 0;
    btl_para[index1].miss_ritu = 0;
    btl_para[index1].enmaku_hosei1 = 0;
    btl_para[index1].enmaku_hosei2 = 0;
    btl_para[index1].geigeki_down = (byte) 0;
    btl_para[index1].mikawasi_hosei = (byte) 0;
    // up_hosei has four entries cleared and up_turn three. up_ritu is cleared at indices 0 to 4,
    // because CalcUpParam reads up_ritu[3] and up_ritu[4] as well.
    for (int index2 = 0; index2 < 4; ++index2)
      btl_para[index1].up_hosei[index2] = 0;
    for (int index2 = 0; index2 < 3; ++index2)
    {
      btl_para[index1].up_ritu[index2] = 0;
      btl_para[index1].up_turn[index2] = 0;
    }
    btl_para[index1].up_ritu[3] = 0;
    btl_para[index1].up_ritu[4] = 0;
    btl_para[index1].pic1 = gdcMonData.Pic1;
    btl_para[index1].pic2 = gdcMonData.Pic2;
    btl_para[index1].syubi_type = gdcMonData.Syubi_type;
    btl_para[index1].lv = gdcMonData.Lv;
    btl_para[index1].syuzoku = gdcMonData.Syuzoku;
    btl_para[index1].hp = gdcMonData.HP;
    btl_para[index1].hp_max = gdcMonData.HP;
    // In monster slots hp2 and hp_max2 start out holding MP.
    btl_para[index1].hp2 = gdcMonData.MP;
    btl_para[index1].hp_max2 = gdcMonData.MP;
    btl_para[index1].kougeki = gdcMonData.Kougeki;
    btl_para[index1].syubi = gdcMonData.Def;
    btl_para[index1].meicyu = gdcMonData.Meicyu;
    btl_para[index1].meicyu2 = (ushort) 0;
    btl_para[index1].kaihi = gdcMonData.Kaihi;
    btl_para[index1].part_hakai = (sbyte) 0;
    btl_para[index1].subayasa = gdcMonData.Subayasa;
    btl_para[index1].ido = gdcMonData.Ido;
    btl_para[index1].exp = gdcMonData.Exp;
    btl_para[index1].gold = gdcMonData.Gold;
    btl_para[index1].kira = (byte) gdcMonData.Kira;
    btl_para[index1].teisu_dmg_hosei = 0;
    // Eight zokusei entries are copied from the data. Entry 8 is always forced to 100.
    for (int index2 = 0; index2 < 8; ++index2)
      btl_para[index1].zokusei[index2] = gdcMonData.Zokusei[index2];
    btl_para[index1].zokusei[8] = (short) 100;
    btl_para[index1].chinou = gdcMonData.Chinou;
    btl_para[index1].kodo_ptn = gdcMonData.Kodo_ptn;
    // When the MON_TYPE_DATA entry for this syuzoku has the value-2 bit set, dmg_ritu is 20.
    // Otherwise it is 100.
    btl_para[index1].dmg_ritu = (0 >= ((int) mm4.MON_TYPE_DATA[(int) btl_para[index1].syuzoku] & 2) ? (byte) 100 : (byte) 20);
    for (int index2 = 0; index2 < 6; ++index2)
    {
      btl_para[index1].kodo[index2].kodo_no = gdcMonData.Kodo[index2].kodo_no;
      btl_para[index1].kodo[index2].tamakazu = gdcMonData.Kodo[index2].tamakazu;
      btl_para[index1].kodo[index2].chino_no = gdcMonData.Kodo[index2].chino_no;
      btl_para[index1].kodo[index2].act = gdcMonData.Kodo[index2].act;
      btl_para[index1].kodo_jyotai[index2] = 0;
    }
    btl_para[index1].renzoku = gdcMonData.Renzoku;
    btl_para[index1].fukusuu = gdcMonData.Fukusuu;
    btl_para[index1].kyodaika = gdcMonData.Kyodaika;
    // Size is stored as a percentage, so 150 becomes a scale of 1.5f.
    btl_para[index1].size = (float) gdcMonData.Size * 0.01f;
    btl_para[index1].syucyu = gdcMonData.Syucyu;
    btl_para[index1].kaifuku = gdcMonData.Kaifuku;
    btl_para[index1].syuuri = gdcMonData.Syuuri;
    // For syuzoku with that same bit set, syuuri is raised to at least game_lv.
    if (0 < ((int) mm4.MON_TYPE_DATA[(int) btl_para[index1].syuzoku] & 2) && (int) mm4.game_lv > (int) btl_para[index1].syuuri)
      btl_para[index1].syuuri = mm4.game_lv;
    btl_para[index1].bunretu = gdcMonData.Bunretu;
    btl_para[index1].sibou[0] = gdcMonData.Sibou[0];
    Debug.Log((object) ("モンスター№:" + (object) monIndex));
    Debug.Log((object) ("モンスター死亡データ0:" + (object) btl_para[index1].sibou[0]));
    btl_para[index1].sibou[1] = gdcMonData.Sibou[1];
    btl_para[index1].sibou[2] = gdcMonData.Sibou[2];
    btl_para[index1].geigeki = gdcMonData.Geigeki;
    // geigeki must be a valid index into GEIGEKI_DATA, because its tamakazu seeds geigeki_cnt.
    btl_para[index1].geigeki_cnt = DATA.GEIGEKI_DATA[(int) btl_para[index1].geigeki].tamakazu;
    btl_para[index1].next_trg = -1;
    btl_para[index1].sini_cnt = 0;
    btl_para[index1].drop_hosei = (byte) 0;
    btl_para[index1].drop_cnt = 0;
    btl_para[index1].kabau_i = -1;
    btl_para[index1].syori_no = gdcMonData.SyoriNo;
    btl_para[index1].hatudo_off = 0;
    btl_para[index1].act_zokusei = 3;
    // The roll is compared with the kakuritu value of this slot's kira row. When the roll is
    // lower, the kira is applied. Otherwise kira is cleared to 0, so a failed roll leaves an
    // unscaled monster.
    int num = mm4.RANSU_SET(1000);
    int kira = btl_para[index1].kira;
    if (num < (int) DATA.KIRA_DATA[kira].kakuritu)
      mm4.kira_data_set(index1, kira);
    else
      btl_para[index1].kira = 0;
    // This runs last, so the damage flags see the final values, including any kira scaling.
    mm4.UpdateDamageFlags(index1);
  }

  public static void Mons_Para_Set(int a)
  {
    // The slot is filled first, then syutugen_cunt runs for the same index.
    mm4.Mons_Para_Set_sub(a);
    mm4.syutugen_cunt(a);
  }

  private static void EmptySet(int first, int second)
  {
  }

  /// <summary>
  /// Maps a tokui code to a skill id, with 0 meaning no skill. The ids do not follow code order: 16
  /// maps to 69, 19 to 67, and 49 to 74.
  /// </summary>
  private static int TokuiToSkillId(int tokui)
  {
    switch (tokui)
    {
      case 13:
        return 64;
      case 14:
        return 65;
      case 15:
        return 66;
      case 16:
        return 69;
      case 17:
        return 70;
      case 18:
        return 71;
      case 19:
        return 67;
      case 20:
        return 68;
      case 25:
        return 72;
      case 27:
        return 73;
      case 35:
        return 75;
      case 36:
        return 76;
      case 37:
        return 77;
      case 38:
        return 78;
      case 39:
        return 79;
      case 40:
        return 80;
      case 41:
        return 81;
      case 49:
        return 74;
      default:
        return 0;
    }
  }

  /// <summary>
  /// Writes the skill at position slot and returns slot + 1 only when the tokui maps to a skill.
  /// Otherwise it returns slot unchanged, so callers can chain calls and fill consecutive positions
  /// with no gaps.
  /// </summary>
  private static int AddTokuiSkill(int tokui, int skillLv, int index, int slot)
  {
    int p = mm4.TokuiToSkillId(tokui);
    if (p != 0)
    {
      btl_para[index].skill_id[slot] = (ushort) p;
      btl_para[index].skill_lv[slot] = (byte) skillLv;
      ++slot;
    }
    return slot;
  }

  /// <summary>
  /// Changes the slot's fields directly. Codes not listed here have no stat effect, although some,
  /// such as 13, still yield a skill through TokuiToSkillId.
  /// </summary>
  private static void ApplyTokui(int tokui, int index)
  {
    switch (tokui)
    {
      case 1:
        // Value 15, set by tokui 2 or 44, is never lowered to 14. So 15 wins whichever order the
        // tokui are applied in.
        if (btl_para[index].syubi_type != 15)
        {
          btl_para[index].syubi_type = 14;
          break;
        }
        break;
      case 2:
      case 44:
        btl_para[index].syubi_type = 15;
        break;
      case 3:
        // Cases 3 to 7 each halve one zokusei entry, so 120 becomes 60. Case 8 cuts entry 3 to 5%,
        // so 120 becomes 6.
        btl_para[index].zokusei[1] = (short) ((int) btl_para[index].zokusei[1] * 50 / 100);
        break;
      case 4:
        btl_para[index].zokusei[6] = (short) ((int) btl_para[index].zokusei[6] * 50 / 100);
        break;
      case 5:
        btl_para[index].zokusei[4] = (short) ((int) btl_para[index].zokusei[4] * 50 / 100);
        break;
      case 6:
        btl_para[index].zokusei[2] = (short) ((int) btl_para[index].zokusei[2] * 50 / 100);
        break;
      case 7:
        btl_para[index].zokusei[3] = (short) ((int) btl_para[index].zokusei[3] * 50 / 100);
        break;
      case 8:
        btl_para[index].zokusei[3] = (short) ((int) btl_para[index].zokusei[3] * 5 / 100);
        break;
      case 9:
        btl_para[index].dmg_ritu = (byte) 13;
        break;
      case 10:
        // Cases 10 and 33 add to kaisin3 instead of setting it, so several such tokui stack.
        btl_para[index].kaisin3 += (byte) 2;
        break;
      case 11:
        btl_para[index].renzoku = (byte) ((uint) btl_para[index].renzoku + 1U);
        break;
      case 12:
        btl_para[index].renzoku = (byte) ((uint) btl_para[index].renzoku + 2U);
        break;
      case 21:
        btl_para[index].flg1 |= 2;
        break;
      case 24:
        btl_para[index].flg1 |= 128;
        break;
      case 33:
        btl_para[index].kaisin3 += (byte) 3;
        break;
    }
  }

  /// <summary>
  /// Only acts when part partNo is nonzero and is a C-unit item. For each of its shoki_tokuseisu
  /// tokui, it applies the stat effect and records a skill whose level comes from para3 at the same
  /// index. It returns the advanced slot counter.
  /// </summary>
  private static int ApplyCUnit(valnetor.GDTank tank, int index, int partNo, int slot)
  {
    if ((int) tank.soubi_parts[partNo].no != 0)
    {
      GDCItemData gdcItemData = new GDCItemData((int) tank.soubi_parts[partNo].no);
      if (gdcItemData.ItemType == ITEM_CATEGO.CATEGO_T_CUNIT)
      {
        int num1 = (int) gdcItemData.GetST_CUNIT().shoki_tokuseisu;
        for (int tokui1 = 0; tokui1 < num1; ++tokui1)
        {
          mm4.ApplyTokui((int) gdcItemData.GetST_CUNIT().tokui[tokui1], index);
          int num2 = (int) gdcItemData.GetST_CUNIT().tokui[tokui1];
          int para3 = (int) tank.soubi_parts[partNo].para3[tokui1];
          slot = mm4.AddTokuiSkill(num2, para3, index, slot);
        }
        dprintf("命中加算前:%d\n", new object[] { (object) btl_para[index].meicyu });
        dprintf("回避加算前:%d\n", new object[] { (object) btl_para[index].kaihi });
        // The C-unit bonuses are added on top of the meicyu and kaihi values that Tank_Para_Set
        // took from CalcDriveLv, so this must run after those are assigned.
        btl_para[index].meicyu += (ushort) ((int) tank.soubi_parts[partNo].CalcCUnitMeicyu());
        btl_para[index].kaihi += (ushort) ((int) tank.soubi_parts[partNo].CalcCUnitKaihi());
        dprintf("命中加算後:%d\n", new object[] { (object) btl_para[index].meicyu });
        dprintf("回避加算後:%d\n", new object[] { (object) btl_para[index].kaihi });
      }
    }
    return slot;
  }

  /// <summary>
  /// btl_para[index].no holds the tank number, and when it is -1 the slot is left untouched. Order
  /// matters: base fields are set first, all eight skill entries are cleared, then chassis tokui,
  /// then C-units in parts 1 and 2, then character skill bonuses, and finally the damage flags.
  /// </summary>
  public static void Tank_Para_Set(int index, int charaNo)
  {
    int index1 = (int) btl_para[index].no;
    if (index1 == -1)
      return;
    valnetor.GDTank gdTank = new valnetor.GDTank(index1);
    valnetor.GDChara gdChara = new valnetor.GDChara(charaNo);
    // tank_hosei is shared static state and feeds both the syubi calculation and mikawasi_hosei
    // below.
    mm4.tank_hosei = UserWork.SeibiShisetuKouka();
    // Slots in grp 3 or 4 start with seizon 0.
    if (btl_para[index].grp == (byte) 3 || btl_para[index].grp == (byte) 4)
      btl_para[index].seizon = 0;
    else
      btl_para[index].seizon = 1;
    GDCItemData gdcItemData = new GDCItemData((int) gdTank.soubi_parts[0].no);
    // Part 0 is read as the chassis. A bike chassis gives type 1, and anything else gives 2.
    if (gdcItemData.GetST_SYASI().Type() == ST_SYASI_TYPE.ST_BIKE_TYPE)
      btl_para[index].type = 1;
    else
      btl_para[index].type = 2;
    btl_para[index].noriori = (byte) 0;
    btl_para[index].tank_i = -1;
    btl_para[index].jyotai = gdTank.gd_tank.jyotai;
    btl_para[index].job = (byte) gdChara.Job;
    btl_para[index].turn = (byte) 0;
    btl_para[index].syubi_turn = 0;
    btl_para[index].guard_time = 0;
    btl_para[index].flg1 = 0;
    btl_para[index].flg2 = 0;
    btl_para[index].flg3 = 0;
    btl_para[index].dmg_f = -1;
    btl_para[index].dmg_i = -1;
    btl_para[index].baria = 0;
    btl_para[index].kaisin1 = (byte) 0;
    btl_para[index].kaisin2 = (byte) 0;
    btl_para[index].kaisin3 = (byte) 0;
    btl_para[index].syubi_type = (byte) 13;
    btl_para[index].lv = (ushort) 0;
    btl_para[index].syuzoku = (byte) 6;
    // When the map holds a saved SP array, it is indexed by index - 9, so tank slots start at 9.
    // Otherwise the tank starts at full SpMax.
    btl_para[index].hp = GL.m_map.m_tank_sp != null ? (uint) GL.m_map.m_tank_sp[index - 9] : (uint) gdTank.SpMax();
    btl_para[index].hp_max = (uint) gdTank.SpMax();
    btl_para[index].hp2 = btl_para[index].hp;
    btl_para[index].hp_max2 = btl_para[index].hp_max;
    btl_para[index].kougeki = (ushort) 0;
    // For example, Syubi 200 with tank_hosei 10 gives 200 * 110 / 100 = 220.
    btl_para[index].syubi = (ushort) ((int) gdTank.soubi_parts[0].Syubi * (100 + mm4.tank_hosei) / 100);
    btl_para[index].meicyu = gdChara.CalcDriveLv();
    btl_para[index].meicyu2 = (ushort) 0;
    btl_para[index].kaihi = gdChara.CalcDriveLv();
    btl_para[index].part_hakai = (sbyte) 0;
    btl_para[index].subayasa = (ushort) 0;
    btl_para[index].ido = (byte) 80;
    btl_para[index].exp = 0U;
    btl_para[index].kira = 0;
    btl_para[index].teisu_dmg_hosei = 0;
    // All eight entries are set to 100 first, then entry 5 is overridden to 0 and entry 3 to 150.
    for (int index2 = 0; index2 < 8; ++index2)
      btl_para[index].zokusei[index2] = (short) 100;
    btl_para[index].zokusei[5] = (short) 0;
    btl_para[index].zokusei[3] = (short) 150;
    btl_para[index].dmg_ritu = (byte) 20;
    btl_para[index].miss_ritu = (byte) 0;
    btl_para[index].enmaku_hosei1 = (byte) 0;
    btl_para[index].enmaku_hosei2 = (byte) 0;
    btl_para[index].geigeki_down = (byte) 0;
    btl_para[index].mikawasi_hosei = (byte) mm4.tank_hosei;
    btl_para[index].chinou = 1;
    btl_para[index].kodo_ptn = (byte) 0;
    btl_para[index].renzoku = (byte) 0;
    btl_para[index].fukusuu = (byte) 0;
    btl_para[index].syucyu = (byte) 0;
    btl_para[index].kaifuku = (byte) 0;
    btl_para[index].syuuri = (byte) 0;
    btl_para[index].bunretu = (byte) 0;
    btl_para[index].sibou[0] = (byte) 0;
    btl_para[index].sibou[1] = (byte) 0;
    btl_para[index].sibou[2] = (byte) 0;
    btl_para[index].geigeki = (byte) 0;
    btl_para[index].next_trg = -1;
    btl_para[index].kabau_i = -1;
    btl_para[index].syori_no = (byte) 0;
    for (int index2 = 0; index2 < 8; ++index2)
    {
      btl_para[index].skill_id[index2] = (ushort) 0;
      btl_para[index].skill_lv[index2] = (byte) 0;
    }
    // num1 is the next free skill position. The chassis and both C-units append in turn, so later
    // sources follow earlier ones.
    int num1 = 0;
    mm4.ApplyTokui((int) gdcItemData.GetST_SYASI().TokuiID, index);
    num1 = mm4.AddTokuiSkill((int) gdcItemData.GetST_SYASI().TokuiID, (int) gdTank.soubi_parts[0].TokuiLv, index, num1);
    num1 = mm4.ApplyCUnit(gdTank, index, 1, num1);
    num1 = mm4.ApplyCUnit(gdTank, index, 2, num1);
    // Each of the character's three skills is passed to ApplyHitSkillBonus with its id and level.
    for (int index2 = 0; index2 < 3; ++index2)
    {
      int num2 = (int) gdChara.Skills[index2].id;
      int lv = (int) gdChara.Skills[index2].lv;
      int num3 = index;
      mm4.ApplyHitSkillBonus(num3, (ushort) num2, (byte) lv);
    }
    mm4.UpdateDamageFlags(index);
  }

  /// <summary>
  /// Returns the buffed value of one stat: kind 0 is hp_max at +10% per up_hosei step, and kinds 1
  /// to 3 are kougeki, syubi and subayasa at +5% per step. Any other kind returns 0. For example,
  /// kougeki 200 with up_hosei 2 gives 200 * 110 / 100 = 220.
  /// </summary>
  private static uint CalcUpParam(int index, int kind)
  {
    uint num = 0;
    switch (kind)
    {
      case 0:
        // This branch is computed in long so that a large hp_max times the percentage stays in
        // range before the division.
        num = (uint) ((long) btl_para[index].hp_max * (long) (100 + (int) btl_para[index].up_hosei[kind] * 10) / 100L);
        break;
      case 1:
        num = (uint) ((int) btl_para[index].kougeki * (100 + (int) btl_para[index].up_hosei[kind] * 5) / 100);
        // up_ritu[3] adds its value as a percentage, but only while noriori is 1.
        if (btl_para[index].up_ritu[3] != (byte) 0 && (int) btl_para[index].noriori == 1)
          num = (uint) ((long) num * (100L + (long) btl_para[index].up_ritu[3]) / 100L);
        // For attack, each nonzero entry from up_ritu[0] to up_ritu[2] multiplies as a full
        // percentage, so 150 means times 1.5 and 50 halves the value. Zero entries are skipped.
        for (int i = 0; i < 3; ++i)
        {
          if (btl_para[index].up_ritu[i] != (byte) 0)
            num = num * (uint) btl_para[index].up_ritu[i] / 100U;
        }
        break;
      case 2:
        num = (uint) ((int) btl_para[index].syubi * (100 + (int) btl_para[index].up_hosei[kind] * 5) / 100);
        if (btl_para[index].up_ritu[3] != (byte) 0 && (int) btl_para[index].noriori == 1)
          num = (uint) ((long) num * (100L + (long) btl_para[index].up_ritu[3]) / 100L);
        if (btl_para[index].up_ritu[0] != (byte) 0)
        {
          num = num * (uint) btl_para[index].up_ritu[0] / 100U;
          break;
        }
        break;
      case 3:
        num = (uint) ((int) btl_para[index].subayasa * (100 + (int) btl_para[index].up_hosei[kind] * 5) / 100);
        if (btl_para[index].up_ritu[3] != (byte) 0 && (int) btl_para[index].noriori == 1)
          num = (uint) ((long) num * (100L + (long) btl_para[index].up_ritu[3]) / 100L);
        // up_ritu[4] adds its percentage to speed only when FindWeaponSlot finds a slot.
        if (btl_para[index].up_ritu[4] != (byte) 0 && mm4.FindWeaponSlot(index) != -1)
          num = (uint) ((long) num * (100L + (long) btl_para[index].up_ritu[4]) / 100L);
        if (btl_para[index].up_ritu[0] != (byte) 0)
        {
          num = num * (uint) btl_para[index].up_ritu[0] / 100U;
          break;
        }
        break;
    }
    return num;
  }

  /// <summary>
  /// Scans slots from start up to 3 and returns the first one with nonzero seizon and chinou -1, or
  /// -1 when none remains.
  /// </summary>
  private static int NextCommandMember(int start)
  {
    for (; start < 4; ++start)
    {
      if ((int) btl_para[start].seizon != 0 && btl_para[start].chinou == -1)
        return start;
    }
    return -1;
  }

  /// <summary>
  /// Scans backwards from start with the same test, also requiring that none of the masked jyotai
  /// bits are set. Returns -1 when nothing earlier qualifies.
  /// </summary>
  private static int PrevCommandMember(int start)
  {
    for (; start >= 0; --start)
    {
      if ((int) btl_para[start].seizon != 0 && btl_para[start].chinou == -1 && ((int) btl_para[start].jyotai & 1480589563) == 0)
        return start;
    }
    return -1;
  }

  /// <summary>
  /// Coroutine for one step of party command input. btl_sub_step 0 starts the turn, 1 continues, and 2 moves
  /// past a finished member.
  /// </summary>
  private static System.Collections.IEnumerator CommandInput()
  {
    int i = 0;
    int sw = 0;
    // Message ids indexed by sw, the index of the status found in fbe. Indices 7 to 9 share an id.
    int[] msg_tbl = new int[11]
    {
      190,
      191,
      192,
      193,
      194,
      195,
      196,
      197,
      197,
      197,
      198
    };
    bool ComCheck = false;
    // Case 0 does the turn-start work and bumps btl_sub_step to 1, then falls into the same member
    // handling that case 1 runs on later calls.
    switch (mm4.btl_sub_step)
    {
      case 0:
      case 1:
        if (mm4.btl_sub_step == 0)
        {
          Debug.Log("コマンド入力開始");
          // Clears the chosen action and sub-actions of all 23 slots, so no command survives from
          // the previous turn.
          for (i = 0; i < 23; ++i)
          {
            mm4.btl_para[i].act = -1;
            mm4.btl_para[i].sub_act1 = 0;
            mm4.btl_para[i].sub_act2 = 0;
            mm4.btl_para[i].sub_act3 = 0;
            mm4.btl_para[i].hatudo_off = 0;
          }
          Debug.LogWarning("未対応");
          mm4.cur_pno = 0;
          mm4.command_menu_member = -1;
          // When btl_flg bit 3 is set, the result screen is shown after a wait. temp is
          // pre-decremented, so 60 gives 59 bt_update calls and 90 gives 89.
          if (mm4.btst((uint) mm4.btl_flg, 3))
          {
            int num = 60;
            if (mm4.bt_work.boss_die)
              num = 90;
            int temp = num;
            if (BattleMMS.m_btl_kiri)
              BattleMMS.m_btl_kiri = false;
            else if (BattleMMS.m_btl_item)
              BattleMMS.m_btl_item = false;
            while ((temp = temp - 1) > 0)
              yield return (object) GL.StartCoroutine(bt_update());
            // btl_flg bit 2 selects the lose display, and its absence selects the win display.
            if (mm4.btst((uint) mm4.btl_flg, 2))
            {
              BattleMMS.m_btl_disp = BattleMMS.BTL_DISP.LOSE;
              GL.m_map.m_btl_result_win = false;
            }
            else
            {
              BattleMMS.m_btl_disp = BattleMMS.BTL_DISP.WIN;
              GL.m_map.m_btl_result_win = true;
            }
            if (mm4.btst((uint) mm4.btl_flg, 1))
            {
              while (true)
              {
                yield return (object) GL.StartCoroutine(bt_update());
              }
            }
            else
            {
              while (mm4.btst((uint) mm4.btl_flg, 2))
                yield return (object) GL.StartCoroutine(bt_update());
              if (mm4.btst((uint) mm4.btl_flg, 1))
              {
                while (true)
                {
                  yield return (object) GL.StartCoroutine(bt_update());
                }
              }
            }
          }
          // m_btl_go is cleared before any menu opens, because the waiting loops below treat it as
          // a confirmed command.
          BattleMMS.m_btl_go = false;
          if (BattleMMS.m_btl_kiri)
            BattleMMS.m_btl_kiri = false;
          else if (BattleMMS.m_btl_item)
            BattleMMS.m_btl_item = false;
          else
            BattleMMS.m_btl_disp = BattleMMS.BTL_DISP.IN;
          ++mm4.btl_sub_step;
        }
        // Advances to the next member, starting from the current one, who can still be given a
        // command.
        mm4.cur_pno = mm4.NextCommandMember(mm4.cur_pno);
        if (mm4.cur_pno != -1)
        {
          sw = -1;
          i = 0;
          // Tests the 11 fbe status masks in order, so the lowest set index decides sw. Indices 5
          // and 1 are kept only if flg3 still points at a valid linked slot. Otherwise that status
          // bit is cleared, and for index 1 grp is reset to 0, then the scan goes on.
          while (i < 11)
          {
            if (((int) mm4.btl_para[mm4.cur_pno].jyotai & (int) mm4.fbe[i]) != 0)
            {
              if (i == 5)
              {
                int flg3 = (int) mm4.btl_para[mm4.cur_pno].flg3;
                // flg3 must name a slot from 0 to 22 that is alive and has flg1 bit 1 set, or the
                // status is dropped.
                if (0 <= flg3 && flg3 < 23 && ((int) mm4.btl_para[flg3].seizon != 0 && ((int) mm4.btl_para[flg3].flg1 & 1) != 0))
                {
                  sw = i;
                  break;
                }
                mm4.btl_para[mm4.cur_pno].jyotai &= 4294967263U;
              }
              else if (i == 1)
              {
                int flg3 = (int) mm4.btl_para[mm4.cur_pno].flg3;
                if (flg3 <= 0)
                {
                  mm4.btl_para[mm4.cur_pno].jyotai &= 4026531839U;
                  mm4.btl_para[mm4.cur_pno].grp = (byte) 0;
                }
                else
                {
                  sw = i;
                  break;
                }
              }
              else
              {
                sw = i;
                break;
              }
            }
            ++i;
          }
          if (sw != -1)
          {
            mm4.msg_man_set((int) mm4.btl_para[mm4.cur_pno].no);
            // The status message is shown only if jyotai_msg_mask does not hide that status for
            // this member. fbe[i] here is the mask at which the scan stopped.
            uint jt = mm4.btl_para[mm4.cur_pno].jyotai & ~mm4.jyotai_msg_mask[mm4.cur_pno];
            if (((int) jt & (int) mm4.fbe[i]) != 0)
            {
              // In events 9 and 50, status 0 uses F_SEIRA_SHOP_FIRST instead of the table entry.
              switch (mm4.btl_event_no)
              {
                case 9:
                case 50:
                  if (sw == 0)
                    mm4.sys_msgU(mm4.F_SEIRA_SHOP_FIRST);
                  else
                    mm4.sys_msgU(msg_tbl[sw]);
                  break;
                default:
                  mm4.sys_msgU(msg_tbl[sw]);
                  break;
              }
            }
            // Status 10 still shows its message but is then treated as no status, so the member
            // still gets the command menu.
            if (sw == 10)
              sw = -1;
          }
          if (sw == -1)
          {
            if (mm4.command_menu_member != mm4.cur_pno)
              mm4.command_menu_member = mm4.cur_pno;
            mm4.Btl_Menu_Main(mm4.cur_pno);
            bool update_skip = false;
            ComCheck = true;
            // Yields bt_update until m_btl_go confirms a command, which sets act to 1, or until
            // the item or kiri flag is raised, which sets act to -2.
            while (true)
            {
              if (BattleMMS.m_btl_go)
              {
                update_skip = true;
                mm4.btl_para[mm4.cur_pno].act = 1;
                break;
              }
              if (!BattleMMS.m_btl_item && !BattleMMS.m_btl_kiri)
              {
                if (!update_skip)
                  yield return (object) GL.StartCoroutine(bt_update());
              }
              else
              {
                update_skip = true;
                mm4.btl_para[mm4.cur_pno].act = -2;
                break;
              }
            }
            // A set act moves btl_sub_step on, so the next call runs case 2. With act -1, the
            // sub-actions are cleared and input steps back to the previous eligible member, or
            // stays put if there is none.
            if (mm4.btl_para[mm4.cur_pno].act != -1)
            {
              ++mm4.btl_sub_step;
              Debug.Log((object) ("コマンド入力完了/pno:" + (object) mm4.cur_pno + "/act:" + (object) mm4.btl_para[mm4.cur_pno].act));
            }
            else
            {
              mm4.btl_para[mm4.cur_pno].sub_act1 = 0;
              mm4.btl_para[mm4.cur_pno].sub_act2 = 0;
              mm4.btl_para[mm4.cur_pno].sub_act3 = 0;
              sw = mm4.cur_pno - 1;
              int num = mm4.PrevCommandMember(sw);
              if (num != -1)
                mm4.cur_pno = num;
            }
          }
          else
            ++mm4.cur_pno;
        }
        else
        {
          // With no member left, the menu is opened once more and bt_update is yielded until go,
          // item or kiri is raised.
          if (!ComCheck)
          {
            mm4.Btl_Menu_Main(mm4.cur_pno);
            while (true)
            {
              if (!BattleMMS.m_btl_go)
              {
                if (!BattleMMS.m_btl_item && !BattleMMS.m_btl_kiri)
                  yield return (object) GL.StartCoroutine(bt_update());
                else
                  break;
              }
              else
                break;
            }
          }
          // Hands control to battle step 8 and resets btl_sub_step so the next command round
          // starts at case 0.
          mm4.btl_step = 8;
          mm4.btl_sub_step = 0;
          // For each of the first three slots that chose an action, the target is redirected. A
          // type 0 target with nonzero noriori is swapped for GetTankOrSelf of it. A type 1 or 2
          // target is swapped for its rider when FindRider finds one whose noriori is 0. When the
          // actor's own noriori is nonzero, its GetTankOrSelf slot copies the new target.
          for (i = 0; i < 3; ++i)
          {
            if ((int) mm4.btl_para[i].seizon != 0 && mm4.btl_para[i].act != -1)
            {
              int num1 = mm4.Get_btl_para((int) mm4.btl_para[i].trg_id);
              if (num1 != -1)
              {
                switch ((int) mm4.btl_para[num1].type)
                {
                  case 0:
                    if ((int) mm4.btl_para[num1].noriori != 0)
                    {
                      mm4.btl_para[i].trg_id = mm4.btl_para[mm4.GetTankOrSelf(num1)].id;
                      if ((int) mm4.btl_para[i].noriori != 0)
                        mm4.btl_para[mm4.GetTankOrSelf(i)].trg_id = mm4.btl_para[i].trg_id;
                    }
                    break;
                  case 1:
                  case 2:
                    {
                      int num4 = mm4.FindRider(num1);
                      if (num4 != -1 && (int) mm4.btl_para[num4].noriori == 0)
                      {
                        mm4.btl_para[i].trg_id = mm4.btl_para[num4].id;
                        if ((int) mm4.btl_para[i].noriori != 0)
                          mm4.btl_para[mm4.GetTankOrSelf(i)].trg_id = mm4.btl_para[i].trg_id;
                      }
                    }
                    break;
                }
              }
            }
          }
        }
        break;
      case 2:
        // Moves on to the next member unless act is 2, which keeps the same member, then returns
        // to case 1 on the next call.
        if ((int) mm4.btl_para[mm4.cur_pno].act != 2)
          ++mm4.cur_pno;
        mm4.btl_sub_step = 1;
        break;
    }
  }

  private static void SetBattleSpeed()
  {
    // act_wait comes from btl_speed_act_wait, indexed by the configured battle speed.
    mm4.act_wait = mm4.btl_speed_act_wait[(int) mm4.g_config.btl_speed];
  }

  private static void RollRandom200()
  {
    // Stores one more than RANSU_SET(200), so the value is never the raw roll.
    mm4.nakama_kisu_count = mm4.RANSU_SET(200) + 1;
  }

  /// <summary>
  /// Walks the first count entries of trg_list and swaps each with the entry at index
  /// RANSU_SET2(count).
  /// </summary>
  internal static void ShuffleOrder(int count)
  {
    for (int index1 = 0; index1 < count; ++index1)
    {
      int index2 = mm4.RANSU_SET2(count);
      int num = mm4.trg_list[index1];
      mm4.trg_list[index1] = mm4.trg_list[index2];
      mm4.trg_list[index2] = num;
    }
  }

  /// <summary>
  /// A type 0 slot is returned only when its noriori is 0, and a type 1 or 2 slot only when
  /// GetRiderNoriori is nonzero. Every other case gives -1.
  /// </summary>
  internal static int CheckTarget(int index)
  {
    switch ((int) mm4.btl_para[index].type)
    {
      case 0:
        if ((int) mm4.btl_para[index].noriori == 0)
          return index;
        break;
      case 1:
      case 2:
        if (mm4.GetRiderNoriori(index) != 0)
          return index;
        break;
    }
    return -1;
  }

  /// <summary>
  /// A living slot with kabau_i set is replaced by that slot. Otherwise the index itself is
  /// returned.
  /// </summary>
  internal static int GetCoverIndex(int index)
  {
    if ((int) mm4.btl_para[index].seizon != 0 && mm4.btl_para[index].kabau_i != -1)
      return (int) mm4.btl_para[index].kabau_i;
    return index;
  }

  /// <summary>
  /// Ranges 0 and 3 give -1. Ranges 1 and 2 give -1 only when kyori is at most range: kyori 2 with
  /// range 1 gives -2, and with range 2 gives -1. Any other range gives -2.
  /// </summary>
  internal static int CheckRange(int index, int range)
  {
    switch (range)
    {
      case 0:
      case 3:
        return -1;
      case 1:
      case 2:
        if ((int) mm4.btl_para[index].kyori <= range)
          return -1;
        break;
    }
    return -2;
  }

  /// <summary>
  /// Returns -1 whatever the arguments are.
  /// </summary>
  private static int GetNoTarget(int index, int value)
  {
    return -1;
  }
}
