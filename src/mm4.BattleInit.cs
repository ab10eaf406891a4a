/*
 * Sets up and maintains per-battle state in mm4's static btl_para table. Btl_Init resets counters
 * and bonus rates, applies the speed settings, and links party slots 0–3 to tank records found in
 * entries 9–12, while PC_Para_Set fills a party member's record from its GDChara data. Lookup
 * helpers scan btl_para by no, id, rider or tank link, and the Redirect methods move trg_idx and
 * atk.trg together between a tank and its rider. Message helpers fill the shared btlmsg_work
 * before PutBattleMessage picks a wait and filters by config mode. hensin_syori, mons_kodo_chg and
 * AfterAttack work on the shared atk_idx, trg_idx and cur_btcnt, so callers must set those indices
 * first.
 */
using System;
using System.Diagnostics;
using System.Linq;
using valnetor;
using UnityEngine;
using Random = System.Random;

public partial class mm4
{
/// <summary>
/// Maps an effect number into an ID range by adding a fixed base; for example, effect 5 becomes
/// 1005 here, and EFH, EFM and EFS below do the same with their own base constants.
/// </summary>
public static int EFG(int effectNo)
{
    int id = effectNo + 1000;
    return id;
}

public static int EFH(int effectNo)
{
    int id = effectNo + BtEffectID_EFH;
    return id;
}

public static int EFM(int effectNo)
{
    int id = effectNo + BtEffectID_EFM;
    return id;
}

public static int EFS(int effectNo)
{
    int id = effectNo + BtEffectID_EFS;
    return id;
}

private void DollInCheck()
{
    Debug.Log("DOLL_IN_CHEK");
}

public static void btl_speed_set()
{
    // Both the wait and the order interval are table lookups indexed by the configured speed, so
    // btl_speed must stay within the bounds of fbi and fbj.
    btl_wait = fbi[(int)mm4.g_config.btl_speed];
    if (mm4.g_config.Reserved == 0)
    {
        // In mode 0 the low bit is forced on, so an even table value such as 4 becomes 5 and an
        // odd value is left unchanged.
        btl_wait |= 1;
    }
    order_interval = fbj[(int)mm4.g_config.btl_speed];
    dprintf("戦闘モード:%d\n", new object[]
    {
        mm4.g_config.Reserved
    });
    dprintf("戦闘ＷＡＩＴ:%d\n", new object[]
    {
        btl_wait
    });
    dprintf("戦闘スピード:%d\n", new object[]
    {
        order_interval
    });
    // Runs last, after btl_wait and order_interval hold their new values.
    BattleMMS.SetCutinMode();
}

public static void Btl_Init()
{
    btl_flg = 0;
    btl_turn_cnt = 0;
    renzoku_atk_flg = 0;
    main_taiki_flg = 0;
    act_wait = 0;
    ezr = 0;
    fas = 0;
    mm4.gekiha_flg = 0;
    ezt = 0;
    ezu = 0;
    ezh = 0;
    faz = 0;
    mm4.btl_speed_set();
    btl_exp_total = 0u;
    btl_gold_total = 0u;
    yuubaku_grp_rate = 100;
    yuubaku_rate = 100;
    fau = 0;
    fay = 0;
    syucyu_target = -1;
    syucyu_mikata_target = -1;
    fax = 0;
    ࢼࡁ[0] = 0;
    ࢼࡁ[1] = 0;
    mm4.kaisin_hosei1 = 0;
    mm4.kaisin_hosei2 = 0;
    // These rates come from UserWork at the start of each battle, so they reflect whatever the
    // player holds at that moment and are not updated mid-battle here.
    mm4.kougeki_hosei = UserWork.GetAttackUpTicketRate();
    mm4.tank_hosei = UserWork.SeibiShisetuKouka();
    mm4.skill_inv_hosei = UserWork.GetSkillUpTicketRate();
    // The gym effect is added on top of the skill-up ticket rate, so the two values sum into one
    // correction.
    mm4.skill_inv_hosei += UserWork.GetGymKouka();
    mm4.exp_get_hosei = 0;
    mm4.gold_get_hosei = 0;
    // Both 12-entry arrays are cleared together, so their lengths must be at least 12.
    for (int i = 0; i < 12; i++)
    {
        fav[i] = 0;
        faw[i] = 0;
    }
    mm4.dprintf("乗り降りインデックスセット\n", new object[0]);
    for (int i = 0; i < 4; i++)
    {
        // Slots in grp 3 or 4 get a tank link even though PC_Para_Set leaves their seizon at 0;
        // any other slot needs seizon 1.
        if (mm4.btl_para[i].seizon == 1 || mm4.btl_para[i].grp == 3 || mm4.btl_para[i].grp == 4)
        {
            mm4.dprintf("ＰＣ:%d生存\n", new object[]
            {
                i
            });
            mm4.dprintf("in_player[].tank:%d\n", new object[]
            {
                DATA.in_player[i].tank
            });
            // The tank is looked up by its number among entries 9–12 only. A negative number or no
            // match gives -1.
            int tankId = mm4.FindTankPara(i, (int)DATA.in_player[i].tank);
            mm4.dprintf("tank_i:%d\n", new object[]
            {
                tankId
            });
            // tank_i is stored even when it is -1. noriori is then left unchanged, so the Redirect
            // helpers only follow tank_i for entries that actually have a link.
            mm4.btl_para[i].tank_i = (sbyte)tankId;
            if (tankId != -1)
            {
                mm4.btl_para[i].noriori = (byte)mm4.GetNorioriType(tankId);
                mm4.dprintf("btl_para[n].noriori:%d\n", new object[]
                {
                    mm4.btl_para[i].noriori
                });
            }
        }
    }
    // tank3 keeps one copy of each tank number in slot order and sets later duplicates to -1. For
    // example, tanks 5, 5, 7, 5 give tank3 = 5, -1, 7, -1.
    mm4.tank3[0] = (sbyte)DATA.in_player[0].tank;
    for (int i = 1; i < 4; i++)
    {
        int found = 0;
        for (int j = 0; j < i; j++)
        {
            // The comparison is against tank3 entries already written, including -1 markers, not
            // against the raw in_player values.
            if (DATA.in_player[i].tank == mm4.tank3[j])
            {
                found = 1;
            }
        }
        if (found == 0)
        {
            mm4.tank3[i] = (sbyte)DATA.in_player[i].tank;
        }
        else
        {
            mm4.tank3[i] = -1;
        }
    }
}

/// <summary>
/// Splits a roll from RANSU_SET(100) into three bands: below 50 gives 0, 50–79 gives 1, and 80 and
/// above gives 2.
/// </summary>
private static int RollWeighted()
{
    int roll = mm4.RANSU_SET(100);
    if (roll < 50)
    {
        return 0;
    }
    if (roll < 80)
    {
        return 1;
    }
    return 2;
}

private static int CheckWeaponIcon(int itemId)
{
    // Item 0 skips the data lookup and returns -1 directly.
    if (itemId != 0)
    {
        GDCItemData itemData = new GDCItemData(itemId);
        // Returns 1 only when the weapon icon is one of the listed values; any other icon falls
        // through to -1.
        switch (itemData.GetSM_BUKI().icon)
        {
        case 9:
        case 10:
        case 11:
        case 12:
        case 78:
        case 81:
        case 35:
        case 37:
        case 89:
        case 90:
        case 91:
        case 31:
        case 41:
            return 1;
        }
    }
    return -1;
}

/// <summary>
/// Returns the first of the character's three weapon slots that passes CheckWeaponIcon, or -1 if
/// none does.
/// </summary>
private static int FindWeaponSlot(int index)
{
    valnetor.GDChara chara = new valnetor.GDChara(mm4.btl_para[index].no);
    for (int i = 0; i < 3; i++)
    {
        int kind = mm4.CheckWeaponIcon((int)chara.Weapon[i]);
        if (kind != -1)
        {
            return i;
        }
    }
    return -1;
}

private static bool IsTankRidden(int index)
{
    int no = mm4.btl_para[index].no;
    for (int i = 0; i < 9; i++)
    {
        // Matches this entry's no against the tank number of each of the first nine entries that
        // has a nonzero noriori.
        if (mm4.btl_para[i].noriori != 0 && no == DATA.in_player[i].tank)
        {
            return true;
        }
    }
    return false;
}

private static int GetTankIndex(int index)
{
    return (int)mm4.btl_para[index].tank_i;
}

internal static int FindRider(int tankIndex)
{
    // Returns the lowest index among entries 0–8 whose seizon is 1 and whose tank_i points at this
    // tank, so only the first rider found is reported.
    for (int i = 0; i < 9; i++)
    {
        if (mm4.btl_para[i].seizon == 1 && mm4.btl_para[i].tank_i == tankIndex)
        {
            return i;
        }
    }
    return -1;
}

private static int GetRiderNoriori(int tankIndex)
{
    for (int i = 0; i < 9; i++)
    {
        if (mm4.btl_para[i].seizon == 1 && mm4.btl_para[i].tank_i == tankIndex && mm4.btl_para[i].noriori != 0)
        {
            return (int)mm4.btl_para[i].noriori;
        }
    }
    return 0;
}

internal static int GetActingIndex(int index)
{
    // A rider acts through its tank record; an entry without noriori or with a negative tank_i
    // acts as itself.
    if (mm4.btl_para[index].noriori != 0 && mm4.btl_para[index].tank_i >= 0)
    {
        return (int)mm4.btl_para[index].tank_i;
    }
    return index;
}

private static int FindParaByNo(int no, int start, int end)
{
    // The range is half-open: start is included and end is excluded, so (9, 13) covers entries 9
    // to 12.
    for (int i = start; i < end; i++)
    {
        if ((int)mm4.btl_para[i].no == no)
        {
            return i;
        }
    }
    return -1;
}

private static int FindTankPara(int player, int tankNo)
{
    if (tankNo >= 0)
    {
        return mm4.FindParaByNo(tankNo, 9, 13);
    }
    return -1;
}

private static int GetNorioriType(int tankIndex)
{
    // Type 2 tanks give noriori 2 and every other type gives 1. RedirectToTankIfFull only reacts
    // to 2, while RedirectToTank reacts to either.
    if ((int)mm4.btl_para[tankIndex].type == 2)
    {
        return 2;
    }
    return 1;
}

private static int FindParaById(int id)
{
    for (int i = 0; i < 23; i++)
    {
        if (mm4.btl_para[i].id == id)
        {
            return i;
        }
    }
    return -1;
}

private static void DebugText(string text)
{
}

private static void WaitFrames(int frames = 100)
{
}

private static void PutBattleMessage(int kind, string message)
{
    // Kinds 0–4 are timed, filtered messages. Any larger kind is passed straight to btlmsg_puts as
    // its first argument, with no filtering.
    if (kind <= 4)
    {
        int wait = mm4.fbg[(int)mm4.g_config.btl_speed];
        // Kinds 3 and 4 always get half the wait. Kinds 0–2 get the full wait only when btl_step
        // is 8, btl_sub_step is 1 and turn_phase is 0.
        if (kind >= 3)
        {
            wait /= 2;
        }
        else if (mm4.btl_step != 8 || mm4.btl_sub_step != 1 || mm4.turn_phase != 0)
        {
            wait /= 2;
        }
        cmsg.btlmsg_init(0, 0);
        // fbh sets a floor after halving. For example, with fbg 40 and fbh 30, a kind 3 message
        // halves to 20 and is then raised back to 30.
        if (wait < mm4.fbh[(int)mm4.g_config.btl_speed])
        {
            wait = mm4.fbh[(int)mm4.g_config.btl_speed];
        }
        // Message mode Reserved filters output. Mode 0 shows all kinds, mode 1 only kinds 0, 1 and 3,
        // mode 2 only kind 0, and modes 3 and 4 show none.
        switch (mm4.g_config.Reserved)
        {
        case 0:
            cmsg.btlmsg_puts(wait, mm4.btlmsg_work, message);
            break;
        case 1:
            if (kind <= 1 || kind == 3)
            {
                cmsg.btlmsg_puts(wait, mm4.btlmsg_work, message);
            }
            break;
        case 2:
            if (kind == 0)
            {
                cmsg.btlmsg_puts(wait, mm4.btlmsg_work, message);
            }
            break;
        case 3:
        case 4:
            break;
        }
    }
    else
    {
        cmsg.btlmsg_puts(kind, mm4.btlmsg_work, message);
    }
}

private static void ShowBattleMessage(int index, int kind, int msgNo)
{
    // btlmsg_work must be filled before PutBattleMessage, because btlmsg_puts reads it while
    // formatting the text; the damage shown here is the shared atk_dmg.
    mm4.btlmsg_work.btl_para_idx = (byte)index;
    mm4.btlmsg_work.type = mm4.btl_para[index].type;
    mm4.btlmsg_work.dmg = (uint)mm4.atk_dmg;
    mm4.PutBattleMessage(kind, mm4.BTL_MSG_DATA[msgNo].message);
}

private static void ShowDamageMessage(int index, int kind, int msgNo, int damage)
{
    // Same as ShowBattleMessage, but the damage comes from the argument instead of atk_dmg.
    mm4.btlmsg_work.btl_para_idx = (byte)index;
    mm4.btlmsg_work.type = mm4.btl_para[index].type;
    mm4.btlmsg_work.dmg = (uint)damage;
    mm4.PutBattleMessage(kind, mm4.BTL_MSG_DATA[msgNo].message);
}

private static void ShowItemMessage(int index, int kind, int msgNo, int itemId)
{
    // itemId is set before ShowBattleMessage, which does not touch itemId, so the value survives
    // into the message.
    mm4.btlmsg_work.itemId = (ushort)itemId;
    mm4.ShowBattleMessage(index, kind, msgNo);
}

private static void ShowActMessage(ushort actNo)
{
    // Action messages use kind 0, so they are shown in modes 0, 1 and 2 and hidden only in modes 3
    // and 4.
    mm4.PutBattleMessage(0, mm4.BTL_ACT_DATA[(int)actNo].ActMsg());
}

private static int GetNoIndex(int first, int second)
{
    return -1;
}

private static void DismountRiders(int tankIndex, int msgNo)
{
    // Scans all 23 entries for members of the tank's group whose tank_i points at it. Each one
    // loses its noriori, gets act -2 and shows the message; tank_i itself is left set.
    for (int i = 0; i < 23; i++)
    {
        if ((int)mm4.btl_para[i].grp == (int)mm4.btl_para[tankIndex].grp && (int)mm4.btl_para[i].tank_i == tankIndex)
        {
            mm4.btl_para[i].noriori = 0;
            mm4.btl_para[i].act = -2;
            mm4.ShowBattleMessage(i, 0, msgNo);
        }
    }
}

private static void UpdateDamageFlags(int index)
{
    // Integer division: with hp_max 10 the threshold is 2, so hp 0 or 1 sets J_HINSI_FLG. Any
    // other hp clears the highest bit of jyotai.
    if (mm4.btl_para[index].hp < mm4.btl_para[index].hp_max / 4u)
    {
        mm4.btl_para[index].jyotai |= J_HINSI_FLG;
    }
    else
    {
        mm4.btl_para[index].jyotai &= 2147483647u;
    }
    switch ((int)mm4.btl_para[index].type)
    {
    case 1:
    case 2:
    {
        // All tier bits are cleared first, so at most one of the four tiers is set after this
        // block.
        int mask = J_PTDMG_FLG_ALL;
        mm4.btl_para[index].flg1 &= (ushort)~mask;
        valnetor.GDTank tank = new valnetor.GDTank((int)mm4.btl_para[index].no);
        // Tiers are checked from most severe to least. For example, with hp_max 900, hp 80 is
        // below 90 and below 100 and gets J_PTDMG_FLG4, while hp 150 is below 180 and gets 1024.
        if (mm4.btl_para[index].hp < mm4.btl_para[index].hp_max / 10u && mm4.btl_para[index].hp < 100u)
        {
            mm4.btl_para[index].flg1 |= J_PTDMG_FLG4;
        }
        else if (mm4.btl_para[index].hp < mm4.btl_para[index].hp_max / 5u)
        {
            mm4.btl_para[index].flg1 |= 1024;
        }
        else if (mm4.btl_para[index].hp < mm4.btl_para[index].hp_max / 4u)
        {
            mm4.btl_para[index].flg1 |= 512;
        }
        else if (mm4.btl_para[index].hp < mm4.btl_para[index].hp_max / 3u)
        {
            mm4.btl_para[index].flg1 |= 256;
        }
        break;
    }
    }
}

private static void RefreshDamageFlags(int index)
{
    mm4.UpdateDamageFlags(index);
}

private static void ApplyTokusei(SB_ATK atk)
{
}

private static int GetItemKouka(SB_ATK atk, byte which)
{
    // A level of 1 or below counts as level 0. For example, with data1 10, add1 3 and lv_d 4, the
    // result is 10 + 3 × 3 = 19.
    int level = (int)(atk.lv_d - 1);
    int result = 0;
    if (level < 0)
    {
        level = 0;
    }
    // which 0 selects the data1/add1 pair; any other value selects data2/add2.
    if (which == 0)
    {
        result = DATA.ITEM_KOUKA[(int)atk.sub_act1].data1 + DATA.ITEM_KOUKA[(int)atk.sub_act1].add1 * level;
    }
    else
    {
        result = DATA.ITEM_KOUKA[(int)atk.sub_act1].data2 + DATA.ITEM_KOUKA[(int)atk.sub_act1].add2 * level;
    }
    return result;
}

private static int GetBonus1(int index)
{
    return 0;
}

private int GetBonus2(int index)
{
    return 0;
}

private int GetBonus3(int index)
{
    return 0;
}

private int GetBonus4(int index)
{
    return 0;
}

private static void ResetState()
{
}

public static void pc_sini_set(int index)
{
    // Sets bit 0 and then clears the bits that are zero in the mask (bits 1, 3 and 8). Bit 3 is
    // the one PC_Para_Set sets for event 30.
    mm4.btl_para[index].jyotai |= 1u;
    mm4.btl_para[index].jyotai &= 4294967029u;
    // Clearing noriori stops the Redirect helpers from sending hits to the tank, but tank_i is
    // kept.
    if (mm4.btl_para[index].noriori != 0)
    {
        mm4.btl_para[index].noriori = 0;
    }
}

public static void mons_sini_set(int index)
{
    mm4.dprintf("mons_sini_set %d\n", new object[]
    {
        index
    });
    mm4.btl_para[index].seizon = 0;
    // An act_zokusei of 8 is cleared when the monster falls.
    if ((int)mm4.btl_para[index].act_zokusei == 8)
    {
        mm4.btl_para[index].act_zokusei = 0;
        mm4.dprintf("！！！！！！！！！！！！！死亡行動消去1= %d\n", new object[]
        {
            index
        });
    }
    mm4.btl_para[index].jyotai |= 1u;
    BattleScene.ChildDie(mm4.btl_para[index]);
    int parent = (int)mm4.btl_para[index].oyamochi;
    int child = (int)mm4.btl_para[index].komochi;
    // Index 0 means no link. A monster with no parent but with a child heads a chain, so every
    // entry down its komochi chain is unlinked and run through sibou_kouka_syori with sibou[0]
    // forced to 18.
    if (parent == 0 && child != 0)
    {
        do
        {
            mm4.dprintf("kodomo sibou %d\n", new object[]
            {
                child
            });
            // The next link is read before komochi is cleared, otherwise the walk would stop after
            // the first child.
            byte next = mm4.btl_para[child].komochi;
            mm4.btl_para[child].komochi = 0;
            mm4.btl_para[child].oyamochi = 0;
            mm4.btl_para[child].sibou[0] = 18;
            mm4.sibou_kouka_syori(child, (int)mm4.btl_para[child].sibou[0], (int)mm4.btl_para[child].sibou[2]);
            child = (int)next;
        }
        while (child != 0);
    }
    else
    {
        // A monster in the middle of a chain is spliced out. For example, with 14→15→16, removing
        // 15 sets 14.komochi to 16 and 16.oyamochi to 14.
        if (parent != 0)
        {
            mm4.dprintf("oya no kodomo set %d, %d\n", new object[]
            {
                parent,
                child
            });
            mm4.btl_para[parent].komochi = (byte)child;
        }
        if (child != 0)
        {
            mm4.dprintf("kodomo no oya set %d, %d\n", new object[]
            {
                child,
                parent
            });
            mm4.btl_para[child].oyamochi = (byte)parent;
        }
    }
    // The former parent index is kept in flg3 before both links are cleared.
    mm4.btl_para[index].flg3 = mm4.btl_para[index].oyamochi;
    mm4.btl_para[index].oyamochi = 0;
    mm4.btl_para[index].komochi = 0;
}

public static void mons_kodo_chg(int monsId)
{
    mm4.dprintf("！！！！！！！！！！！！行動変化= %d,行動変化用モンスターID:%d\n", new object[]
    {
        mm4.trg_idx,
        monsId
    });
    // Works on trg_idx, not on an argument, so callers such as AfterAttack point trg_idx at the
    // intended entry first.
    int index = mm4.trg_idx;
    GDCMonData monData = new GDCMonData(monsId);
    mm4.btl_para[index].chinou = (sbyte)monData.Chinou;
    mm4.btl_para[index].kodo_ptn = monData.Kodo_ptn;
    mm4.btl_para[index].renzoku = monData.Renzoku;
    mm4.btl_para[index].fukusuu = monData.Fukusuu;
    // Only behavior fields are replaced and no is not changed. act -1 and turn 0 restart the
    // pattern, and all six kodo_jyotai entries are cleared.
    mm4.btl_para[index].turn = 0;
    mm4.btl_para[index].act = -1;
    for (int i = 0; i < 6; i++)
    {
        mm4.btl_para[index].kodo[i].kodo_no = monData.Kodo[i].kodo_no;
        mm4.btl_para[index].kodo[i].tamakazu = monData.Kodo[i].tamakazu;
        mm4.btl_para[index].kodo[i].chino_no = monData.Kodo[i].chino_no;
        mm4.btl_para[index].kodo[i].act = monData.Kodo[i].act;
        mm4.btl_para[index].kodo_jyotai[i] = 0;
    }
}

public static void hensin_syori(SB_ATK atk, uint monsNo, int mode)
{
    mm4.dprintf("変身:%d,%d,%d\n", new object[]
    {
        mm4.atk_idx,
        monsNo,
        mode
    });
    int no;
    // A monsNo of 0 means transform into the attacker's current no.
    if (monsNo == 0u)
    {
        no = (int)mm4.btl_para[mm4.atk_idx].no;
    }
    else
    {
        no = (int)monsNo;
    }
    byte[] zokuseiTable = new byte[]
    {
        0,
        0,
        0,
        2,
        4,
        0,
        3,
        3,
        0,
        0,
        0,
        0,
        0,
        0
    };
    atk.data2 = (short)no;
    // The table has 14 entries, so mode must be 0–13; the value is stored in data4 before the
    // switch runs.
    atk.data4 = zokuseiTable[mode];
    // Modes 9 and 10 call taosita_count before the transformation, on the attacker and the target
    // respectively.
    if (mode == 9)
    {
        mm4.taosita_count(atk, mm4.atk_idx);
    }
    else if (mode == 10)
    {
        mm4.taosita_count(atk, mm4.trg_idx);
    }
    switch (mode)
    {
    case 0:
    case 9:
        mm4.btl_para[mm4.atk_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.atk_idx);
        mm4.SetAtkResult(atk, 8, 1);
        break;
    // Like mode 0, but jyotai and hp are saved before Mons_Para_Set_sub and restored after it, so
    // only the other fields change.
    case 1:
    {
        uint jyotai = mm4.btl_para[mm4.atk_idx].jyotai;
        uint hp = mm4.btl_para[mm4.atk_idx].hp;
        mm4.btl_para[mm4.atk_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.atk_idx);
        mm4.btl_para[mm4.atk_idx].jyotai = jyotai;
        mm4.btl_para[mm4.atk_idx].hp = hp;
        mm4.SetAtkResult(atk, 8, 1);
        break;
    }
    case 2:
        mm4.btl_para[mm4.trg_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.trg_idx);
        mm4.SetAtkResult(atk, 8, 1);
        // The message is for the target, which is the entry that changed.
        mm4.ShowBattleMessage(mm4.trg_idx, 1, LFLAG_16);
        break;
    case 3:
        mm4.btl_para[mm4.atk_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.atk_idx);
        mm4.SetAtkResult(atk, 8, 1);
        mm4.ShowBattleMessage(mm4.atk_idx, 1, 128);
        break;
    case 4:
        mm4.btl_para[mm4.atk_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.atk_idx);
        mm4.SetAtkResult(atk, 8, 1);
        // The attacker changes here, but the message is shown for the target.
        mm4.ShowBattleMessage(mm4.trg_idx, 1, LFLAG_16);
        break;
    // Modes 5, 10 and 8 change only the target's behavior. data2 is overwritten with the target's
    // unchanged no, and the new no is passed to mons_kodo_chg.
    case 5:
    case 10:
        atk.data2 = (short)mm4.btl_para[mm4.trg_idx].no;
        mm4.mons_kodo_chg(no);
        mm4.SetAtkResult(atk, 8, 1);
        break;
    case 6:
        // The target is rebuilt from its own current no, which is not changed here; no is only
        // used for the data2 value set earlier.
        atk.data2 = (short)mm4.btl_para[mm4.trg_idx].no;
        mm4.Mons_Para_Set_sub(mm4.trg_idx);
        mm4.SetAtkResult(atk, 8, 1);
        mm4.ShowBattleMessage(mm4.trg_idx, 1, 131);
        break;
    case 8:
        atk.data2 = (short)mm4.btl_para[mm4.trg_idx].no;
        mm4.mons_kodo_chg(no);
        mm4.SetAtkResult(atk, 8, 1);
        mm4.btl_para[mm4.trg_idx].act = -2;
        // After the behavior swap the target's turn is ended: act -2, bit 4 of jyotai cleared,
        // btcnt 0 and task_no 7.
        mm4.btl_para[mm4.trg_idx].jyotai &= 4294967279u;
        mm4.btl_para[mm4.trg_idx].btcnt = 0;
        mm4.btl_para[mm4.trg_idx].task_no = 7;
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!変身行動処理8=:" + mm4.trg_idx);
        break;
    case 11:
        // The game flag is set for the attacker's no before the transformation, so it is recorded
        // against the old form.
        mm4.SetGameFlagU1(1, 2, (int)mm4.btl_para[mm4.atk_idx].no);
        mm4.dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!図鑑フラグＯＮ:%d[%d][%d]\n", new object[]
        {
            mm4.atk_idx,
            mm4.btl_para[mm4.atk_idx].no,
            mm4.GetGameFlagU1(2, (int)mm4.btl_para[mm4.atk_idx].no)
        });
        mm4.btl_para[mm4.atk_idx].no = (short)no;
        mm4.Mons_Para_Set_sub(mm4.atk_idx);
        mm4.SetAtkResult(atk, 8, 1);
        break;
    case 12:
        // A self-target makes mode 12 fail with result (12, 0); otherwise the target gets the new
        // no and behavior, but Mons_Para_Set_sub is not called.
        if (mm4.atk_idx == mm4.trg_idx)
        {
            mm4.SetAtkResult(atk, 12, 0);
        }
        else
        {
            mm4.btl_para[mm4.trg_idx].no = (short)no;
            mm4.mons_kodo_chg(no);
            mm4.SetAtkResult(atk, 8, 1);
        }
        break;
    case 13:
        // Mode 13 transforms only when CheckProcessAlive(3) returns -1; otherwise the attack is marked as
        // failed.
        if (BattleAi.CheckProcessAlive(3) == -1)
        {
            mm4.btl_para[mm4.atk_idx].no = (short)no;
            mm4.Mons_Para_Set_sub(mm4.atk_idx);
            mm4.SetAtkResult(atk, 8, 1);
        }
        else
        {
            mm4.SetAtkResult(atk, 12, 0);
        }
        break;
    }
}

private static void AfterAttack(int index)
{
    int atk_no = mm4.btl_para[index].atk_no;
    // A negative atk_no skips the type dispatch, but the cur_btcnt handling below still runs.
    if (atk_no >= 0)
    {
        mm4.atk_kouka_type = (int)mm4.BTL_ATK_DATA[atk_no].atk_type;
        switch (mm4.atk_kouka_type)
        {
        case 139:
            mm4.dprintf("おたけびのあと、通常攻撃 atk:%d, btl_cnt=%d\n", new object[]
            {
                mm4.atk_idx,
                mm4.cur_btcnt
            });
            switch ((int)mm4.btl_para[index].type)
            {
            // Only actor type 3 queues a follow-up after type 139; type 0 and any other type leave
            // next_act and cur_btcnt unchanged.
            case 0:
                break;
            case 3:
                mm4.btl_para[index].next_act = 5;
                mm4.cur_btcnt++;
                break;
            }
            break;
        case 202:
            mm4.btl_para[index].act = 13;
            mm4.btl_para[index].sub_act1 = F_BOY_LIFE_PRICE;
            mm4.btl_para[index].trg_id = 0;
            mm4.cur_btcnt++;
            break;
        case 116:
        case 123:
            mm4.btl_para[index].next_act = 5;
            mm4.cur_btcnt++;
            break;
        // With cur_btcnt at 0, this case raises it to 1; the tail below then drops it back to 0,
        // increments cur_kodo_cnt and ends the turn, leaving next_act at 1.
        case 102:
            mm4.btl_para[index].next_act = 1;
            mm4.cur_btcnt++;
            break;
        case 210:
            Debug.Log(string.Concat(new string[]
            {
                "全門発射！！！！！！！！！!!!!!!!!!!!!!!!!!!!!!!!！！！！！！！！！！！:%d\n",
                index.ToString()
            }));
            // This attack sets the follow-up count straight from data2, and may also swap the
            // actor's behavior set to monster data1. trg_idx is pointed at the actor because
            // mons_kodo_chg works on trg_idx.
            mm4.cur_btcnt = (int)mm4.BTL_ATK_DATA[atk_no].data2;
            if (mm4.BTL_ATK_DATA[atk_no].data1 != 0u)
            {
                mm4.trg_idx = index;
                int id = (int)(uint)mm4.BTL_ATK_DATA[atk_no].data1;
                mm4.mons_kodo_chg(id);
            }
            break;
        // Types 100 and 50 end the actor's turn at once; zeroing cur_btcnt means the tail below
        // adds nothing.
        case 100:
        case 50:
            mm4.btl_para[index].act = -2;
            mm4.cur_btcnt = 0;
            break;
        case 114:
            // Type 114 ends the turn only when its data2 is 8; any other value leaves the count
            // running.
            if ((int)mm4.BTL_ATK_DATA[atk_no].data2 == 8)
            {
                Debug.Log("全門発射終了！！！！！！！！！!!!!!!!!!!!!!!!!!!!!!!!！！！！！！！！！！！:%d\n" + index);
                mm4.btl_para[index].act = -2;
                mm4.cur_btcnt = 0;
            }
            break;
        }
    }
    // cur_btcnt counts follow-up actions still owed. Each call uses one; when it reaches 0 the actor's
    // turn ends (act -2, task 7). If no follow-up is owed, a negative value is forced back to 0.
    if (mm4.cur_btcnt > 0)
    {
        mm4.cur_kodo_cnt++;
        mm4.cur_btcnt--;
        if (mm4.cur_btcnt == 0)
        {
            mm4.btl_para[index].act = -2;
            mm4.btl_para[index].task_no = 7;
        }
    }
    else
    {
        mm4.cur_btcnt = 0;
    }
}

public static int PC_taisyo_henkou(int index)
{
    // For tank types 1 and 2, the target becomes the first living rider found, if any; every other
    // case returns the index unchanged.
    switch ((int)mm4.btl_para[index].type)
    {
    case 1:
    case 2:
    {
        int rider = mm4.FindRider(index);
        if (rider >= 0)
        {
            return rider;
        }
        break;
    }
    }
    return index;
}

private static int GetTankOrSelf(int index)
{
    // Only type 0 entries with a tank link map to their tank; everything else maps to itself.
    if ((int)mm4.btl_para[index].type == 0)
    {
        int tankIndex = (int)mm4.btl_para[index].tank_i;
        if (tankIndex >= 0)
        {
            return tankIndex;
        }
    }
    return index;
}

private static void RedirectToRider(SB_ATK atk)
{
    // Only type 1 is redirected here. trg_idx and atk.trg are updated together so the index and
    // the id stay in step.
    if ((int)mm4.btl_para[mm4.trg_idx].type == 1)
    {
        int rider = mm4.FindRider(mm4.trg_idx);
        if (rider >= 0)
        {
            mm4.trg_idx = rider;
            atk.trg = mm4.btl_para[mm4.trg_idx].id;
        }
    }
}

private static void RedirectToTankIfFull(SB_ATK atk)
{
    // Only noriori 2 redirects, unlike RedirectToTank, which reacts to any nonzero noriori. Both
    // rely on tank_i being valid whenever noriori is nonzero.
    if ((int)mm4.btl_para[mm4.trg_idx].noriori == 2)
    {
        mm4.trg_idx = mm4.GetTankIndex(mm4.trg_idx);
        atk.trg = mm4.btl_para[mm4.trg_idx].id;
    }
}

private static void RedirectToTank(SB_ATK atk)
{
    if (mm4.btl_para[mm4.trg_idx].noriori != 0)
    {
        mm4.trg_idx = mm4.GetTankIndex(mm4.trg_idx);
        atk.trg = mm4.btl_para[mm4.trg_idx].id;
    }
}

internal static void LoadTokusei(_SM_TOKUSEI tokuseiData, int index)
{
    // act must be a valid kodo index (0–5). Values such as -1 or -2, set elsewhere to mark a reset
    // or finished turn, cannot be used here.
    int act = mm4.btl_para[index].act;
    int no = (int)mm4.btl_para[index].kodo[act].kodo_no;
    // The chain goes from kodo_no to BTL_ACT_DATA, whose tokusei then indexes BTL_ATK_DATA; five
    // fields are copied from that entry.
    int tokusei = (int)mm4.BTL_ACT_DATA[no].tokusei;
    tokuseiData.tama_type = mm4.BTL_ATK_DATA[tokusei].tama_type;
    tokuseiData.atk_type = mm4.BTL_ATK_DATA[tokusei].atk_type;
    tokuseiData.zokusei = mm4.BTL_ATK_DATA[tokusei].zokusei;
    tokuseiData.data1 = mm4.BTL_ATK_DATA[tokusei].data1;
    tokuseiData.data2 = mm4.BTL_ATK_DATA[tokusei].data2;
}

private static void SetAtkResult(SB_ATK atk, byte zokusei, short data1)
{
    // In this file, result (8, 1) marks a successful transformation and (12, 0) a failed one.
    atk.zokusei = zokusei;
    atk.data1 = data1;
}

private static void ApplySkillBonus(int index, int skillId, int skillLv)
{
    // Skill 52 adds to kaisin1, while 53 and 54 overwrite up_ritu[3] and [4] instead of adding.
    // Unlisted skill ids change nothing.
    switch (skillId)
    {
    case 52:
        mm4.btl_para[index].kaisin1 += (byte)mm4.lvdata_set(skillId, skillLv, 0);
        return;
    case 53:
        mm4.btl_para[index].up_ritu[3] = (ushort)mm4.lvdata_set(skillId, skillLv, 0);
        return;
    case 54:
        mm4.btl_para[index].up_ritu[4] = (ushort)mm4.lvdata_set(skillId, skillLv, 0);
        return;
    default:
        switch (skillId)
        {
        // Skill 59 adds the same level value to both meicyu and kaihi. The casts truncate, so a
        // large value could wrap around.
        case 59:
            mm4.btl_para[index].meicyu += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
            mm4.btl_para[index].kaihi += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
            return;
        case 61:
            mm4.btl_para[index].subayasa += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
            return;
        case 62:
            mm4.btl_para[index].kougeki += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
            return;
        }
        return;
    }
}

private static void ApplyHitSkillBonus(int index, int skillId, int skillLv)
{
    // Skill 60 has the same effect as skill 59 in ApplySkillBonus.
    if (skillId == 60)
    {
        mm4.btl_para[index].meicyu += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
        mm4.btl_para[index].kaihi += (ushort)mm4.lvdata_set(skillId, skillLv, 0);
    }
}

public static void PC_Para_Set(int index)
{
    int charaNo = (int)mm4.btl_para[index].no;
    // An entry whose no is -1 returns early with every field left as it was.
    if (mm4.btl_para[index].no == -1)
    {
        return;
    }
    valnetor.GDChara chara = new valnetor.GDChara(charaNo);
    // Entries in grp 3 or 4 start with seizon 0; Btl_Init still gives them tank links.
    if (mm4.btl_para[index].grp != 3 && mm4.btl_para[index].grp != 4)
    {
        mm4.btl_para[index].seizon = 1;
    }
    else
    {
        mm4.btl_para[index].seizon = 0;
    }
    mm4.btl_para[index].type = 0;
    mm4.btl_para[index].jyotai = 0u;
    if (mm4.btl_event_no == 30)
    {
        mm4.btl_para[index].jyotai |= 8u;
    }
    mm4.jyotai_msg_mask[index] = 0u;
    mm4.btl_para[index].job = (byte)chara.Job;
    mm4.btl_para[index].turn = 0;
    mm4.btl_para[index].syubi_turn = 0;
    mm4.btl_para[index].guard_time = 0;
    mm4.btl_para[index].flg1 = 0;
    mm4.btl_para[index].flg2 = 0;
    mm4.btl_para[index].flg3 = 0;
    mm4.btl_para[index].dmg_f = -1;
    mm4.btl_para[index].dmg_i = -1;
    mm4.btl_para[index].baria = 0;
    mm4.btl_para[index].kaisin1 = 0;
    mm4.btl_para[index].kaisin2 = 0;
    mm4.btl_para[index].kaisin3 = 0;
    for (int i = 0; i < 4; i++)
    {
        mm4.btl_para[index].up_hosei[i] = 0;
    }
    for (int i = 0; i < 3; i++)
    {
        mm4.btl_para[index].up_ritu[i] = 0;
        mm4.btl_para[index].up_turn[i] = 0;
    }
    mm4.btl_para[index].up_ritu[3] = 0;
    mm4.btl_para[index].up_ritu[4] = 0;
    mm4.btl_para[index].lv = (ushort)chara.Level;
    mm4.btl_para[index].syuzoku = 0;
    // All four hp fields start at a fixed 100, whatever the character's level.
    mm4.btl_para[index].hp = 100u;
    mm4.btl_para[index].hp_max = 100u;
    mm4.btl_para[index].hp2 = 100u;
    mm4.btl_para[index].hp_max2 = 100u;
    mm4.btl_para[index].kougeki = (ushort)chara.CalcAttack();
    mm4.btl_para[index].syubi = 100;
    // meicyu and kaihi both start from CalcBattleLv, so they are equal until skill bonuses change
    // them.
    mm4.btl_para[index].meicyu = (ushort)chara.CalcBattleLv();
    mm4.btl_para[index].meicyu2 = 0;
    mm4.btl_para[index].kaihi = (ushort)chara.CalcBattleLv();
    mm4.btl_para[index].part_hakai = 0;
    mm4.btl_para[index].subayasa = (ushort)chara.CalcAgility();
    mm4.btl_para[index].ido = 80;
    mm4.btl_para[index].exp = 0u;
    mm4.btl_para[index].kira = 0;
    mm4.btl_para[index].teisu_dmg_hosei = 0;
    for (int i = 0; i < 7; i++)
    {
        mm4.btl_para[index].zokusei[i] = 100;
    }
    mm4.btl_para[index].zokusei[7] = 100;
    mm4.btl_para[index].zokusei[8] = 100;
    mm4.btl_para[index].dmg_ritu = 100;
    int job = mm4.btl_para[index].job;
    // Job 108 gets chinou 1 and syubi_type 4, job 109 gets chinou 2, and every other job gets
    // chinou -1 with syubi_type 0.
    if (job != 108)
    {
        if (job != 109)
        {
            mm4.btl_para[index].chinou = -1;
            mm4.btl_para[index].syubi_type = 0;
        }
        else
        {
            mm4.btl_para[index].chinou = 2;
            mm4.btl_para[index].syubi_type = 0;
        }
    }
    else
    {
        mm4.btl_para[index].chinou = 1;
        mm4.btl_para[index].syubi_type = 4;
    }
    mm4.btl_para[index].miss_ritu = 0;
    mm4.btl_para[index].enmaku_hosei1 = 0;
    mm4.btl_para[index].enmaku_hosei2 = 0;
    mm4.btl_para[index].geigeki_down = 0;
    mm4.btl_para[index].mikawasi_hosei = 0;
    mm4.btl_para[index].kodo_ptn = 0;
    mm4.btl_para[index].renzoku = 0;
    mm4.btl_para[index].fukusuu = 0;
    mm4.btl_para[index].syucyu = 0;
    mm4.btl_para[index].kaifuku = 0;
    mm4.btl_para[index].syuuri = 0;
    mm4.btl_para[index].bunretu = 0;
    mm4.btl_para[index].sibou[0] = 0;
    mm4.btl_para[index].sibou[1] = 0;
    mm4.btl_para[index].sibou[2] = 0;
    mm4.btl_para[index].geigeki = 0;
    mm4.btl_para[index].next_trg = -1;
    mm4.btl_para[index].sini_cnt = 0;
    mm4.btl_para[index].kabau_i = -1;
    mm4.btl_para[index].syori_no = 0;
    mm4.btl_para[index].hatudo_off = 0;
    // All eight skill slots are cleared, but only the first three are filled from the character.
    for (int i = 0; i < 8; i++)
    {
        mm4.btl_para[index].skill_id[i] = 0;
        mm4.btl_para[index].skill_lv[i] = 0;
    }
    for (int i = 0; i < 3; i++)
    {
        mm4.btl_para[index].skill_id[i] = (ushort)chara.Skills[i].id;
        mm4.btl_para[index].skill_lv[i] = (byte)chara.Skills[i].lv;
    }
    // Bonuses are applied after the base stats and up_ritu entries above are set, because they add
    // to or overwrite those same fields.
    for (int i = 0; i < 3; i++)
    {
        mm4.ApplySkillBonus(index, (int)chara.Skills[i].id, (int)chara.Skills[i].lv);
    }
    // With hp 100 of 100 this clears the highest bit of jyotai; type 0 entries get no tier flags.
    mm4.RefreshDamageFlags(index);
    // The tank link is cleared here, and Btl_Init's link pass fills it for qualifying party slots.
    mm4.btl_para[index].noriori = 0;
    mm4.btl_para[index].tank_i = -1;
}

public static int kodomo_check(int index)
{
    switch (mm4.btl_para[index].syori_no)
    {
    // These syori_no values return 1 straight away, without loading monster data.
    case 0:
    case 35:
    case 39:
    case 43:
    case 44:
        return 1;
    }
    // A monster record with Zukan set also counts, whatever its syori_no.
    if (new GDCMonData((int)mm4.btl_para[index].no).Zukan != 0)
    {
        return 1;
    }
    return 0;
}

public static void syutugen_cunt(int index)
{
    mm4.dprintf("モンスター出現カウント０[%d]\n", new object[]
    {
        index
    });
    int no = (int)mm4.btl_para[index].no;
    int slot;
    // Scans the 12 in_mons slots for one with the same Zukan as this monster, and stops at the
    // first empty slot (no 0), which it claims for this monster.
    for (slot = 0; slot < 12; slot++)
    {
        if (DATA.in_mons[slot].no != 0)
        {
            if (new GDCMonData((int)DATA.in_mons[slot].no).Zukan == new GDCMonData(no).Zukan)
            {
                mm4.dprintf("モンスター出現カウント１＝同名モンスター発見[%d]=[%d]\n", new object[]
                {
                    slot,
                    index
                });
                break;
            }
        }
        else
        {
            mm4.dprintf("モンスター出現カウント１＝新登録イニシャル[%d]=[%d]\n", new object[]
            {
                slot,
                index
            });
            DATA.in_mons[slot].no = (ushort)no;
            DATA.in_mons[slot].zokusei = 0;
            DATA.in_mons[slot].cnt = 0;
            // A new slot starts with cnt 0, and hikisu is set to 1 or 0 depending on kodomo_check.
            if (mm4.kodomo_check(index) == 1)
            {
                mm4.dprintf("モンスター出現カウント１＝子供じゃない[%d]=[%d]\n", new object[]
                {
                    slot,
                    index
                });
                DATA.in_mons[slot].hikisu = 1;
            }
            else
            {
                mm4.dprintf("モンスター出現カウント１＝子供[%d]=[%d]\n", new object[]
                {
                    slot,
                    index
                });
                DATA.in_mons[slot].hikisu = 0;
            }
            break;
        }
    }
    if (slot < 12)
    {
        // Looks for other living entries 13–22 in the same slot whose syubetu_id equals cnt % 26.
        // Each match increments cnt, and hikisu when kodomo_check passes, so the new monster gets
        // an unused index.
        for (int i = 13; i < 23; i++)
        {
            if (i != index && mm4.btl_para[i].seizon == 1 && (int)mm4.btl_para[i].syubetu_grp == slot)
            {
                int letter = (int)(DATA.in_mons[slot].cnt % 26);
                if ((int)mm4.btl_para[i].syubetu_id == letter)
                {
                    if (mm4.kodomo_check(index) == 1)
                    {
                        DATA.in_mons[slot].hikisu += 1;
                    }
                    DATA.in_mons[slot].cnt += 1;
                    // cnt wraps from 255 back to 1, not to 0.
                    if ((int)DATA.in_mons[slot].cnt >= 255)
                    {
                        DATA.in_mons[slot].cnt = 1;
                    }
                    letter = (int)(DATA.in_mons[slot].cnt % 26);
                    if (letter == 0)
                    {
                        // When the index wraps to 0, i is set to 13 so that, after the loop
                        // increment, the scan resumes at entry 14 and checks earlier entries
                        // again.
                        i = 13;
                    }
                }
            }
        }
        // For example, with cnt 0 and one living entry in the slot already at index 0, cnt becomes
        // 1 and this monster gets syubetu_id 1.
        mm4.btl_para[index].syubetu_id = (sbyte)(DATA.in_mons[slot].cnt % 26);
        mm4.btl_para[index].syubetu_grp = (sbyte)slot;
        return;
    }
    // When all 12 slots hold other Zukan groups, the monster gets group 0 and index 0.
    mm4.btl_para[index].syubetu_id = 0;
    mm4.btl_para[index].syubetu_grp = 0;
}
}
