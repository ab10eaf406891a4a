/*
 * Resolves battle interceptions and supplies helpers for AI action choice, all through static
 * state shared across the partial class (btl_para, trg_idx, atk_idx, trg_list, geigeki_rate,
 * atk_dmg, konran_act_mode). Btl_Act_Syori mode 1 finds the attacked slot and collects candidate
 * interceptors. For each one, geigeki_set tries equipped weapons, then chassis and C-unit traits,
 * through geigeki_set_sub, geigeki_set_sub2 and geigeki_set_sub1; every path ends in the
 * geigeki_last_check roll. A successful interceptor has its action fields overwritten, animated,
 * then restored. The AI helpers estimate damage over trg_list, pick weak or afflicted allies at
 * random and choose confused actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class mm4
{
    #region BattleManager_method

    /* プライベート変数 */
    static int battleWork;

    /* スレッドコア */
    static IEnumerator SignalSlotThread()
    {
        // The list is created again each time the coroutine starts, which replaces any list that
        // was held before; after that, each frame invokes every registered slot in order.
        m_signal_slot = new List<NodeCallBackSignalSlot>();

        while (true)
        {
            if (m_signal_slot != null)
            {
                // Count is read once per frame, so slots appended during an Invoke are first
                // called on the next frame.
                int i = 0, max = m_signal_slot.Count;
                while (i < max)
                {
                    m_signal_slot[i].Invoke();
                    ++i;
                }
            }
            // Under a Unity coroutine this suspends until the next frame, so the loop runs once
            // per frame without blocking.
            yield return 0;
        }
    }

    /// <summary>
    /// Returns a percent bonus for one equipment slot of unit a: 0 if the slot is empty, its
    /// DummyByte is 100 or more, or the item is neither chassis nor C-unit. A chassis with TokuiID
    /// 23 gives 20, and a C-unit gives 20 for each of its first shoki_tokuseisu trait entries that
    /// equals 23. Example: a C-unit with shoki_tokuseisu 3 and tokui {23, 5, 23} returns 40.
    /// </summary>
    public static int geigeki_hojyo_check_sub(int a, int slot)
    {
        valnetor.GDTank s = new valnetor.GDTank(btl_para[a].no);

        if (s.soubi_parts[slot].no != 0)
        {//装備してたら
            if (s.soubi_parts[slot].DummyByte < 100)
            {//壊れてない
                GDCItemData st = new GDCItemData((int)s.soubi_parts[slot].no);
                // Item types other than these two fall out of the switch and reach the final
                // return 0.
                switch (st.ItemType)
                {
                    case ITEM_CATEGO.CATEGO_T_SYASI:
                        if (st.GetST_SYASI().TokuiID == 23)
                        {
                            return 20;
                        }
                        break;
                    case ITEM_CATEGO.CATEGO_T_CUNIT:
                        int max = st.GetST_CUNIT().shoki_tokuseisu;
                        int ret = 0;
                        for (int i = 0; i < max; i++)
                        {
                            if (st.GetST_CUNIT().tokui[i] == 23)
                            {
                                ret += 20;
                            }
                        }
                        return ret;
                }
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Builds a rate that starts at 100; only the two vehicle types add the bonuses of slots 0, 1
    /// and 2, and humans or any other type keep 100. Example: a chassis giving 20 plus one C-unit
    /// giving 20 yields 140.
    /// </summary>
    public static int geigeki_hojyo_check(int no)
    {
        int k = 100;
        switch (btl_para[no].type)
        {
            case (byte)PARA_TYPE.JINKAN:
                break;
            case (byte)PARA_TYPE.CAR_TEN:
            case (byte)PARA_TYPE.CAR_STEP:
                k += geigeki_hojyo_check_sub(no, 0);
                k += geigeki_hojyo_check_sub(no, 1);
                k += geigeki_hojyo_check_sub(no, 2);
                break;
        }
        return k;
    }
    
    public static int geigeki_last_check(int a)
    {
        // Reads atk_idx, trg_idx, atk_tama_type and geigeki_rate from shared state rather than
        // parameters, so callers must set them first; a is only echoed back on success, and -1
        // means no interception.
        dprintf("迎撃最終チェック[%d],%d\n", atk_idx, a);
        if (btl_para[atk_idx].geigeki != 0)
        {
            // A count of 0 blocks interception; geigeki_set_sub1 sets 255, and Btl_Act_Syori never
            // decrements 255.
            if (btl_para[atk_idx].geigeki_cnt >= 1)
            {
                int gid = btl_para[atk_idx].geigeki;
                // Interception is allowed only when the interceptor is itself the attacked unit,
                // or when the interception data's hani equals 1.
                if ((trg_idx == atk_idx) || (byte)(DATA.GEIGEKI_DATA[gid].hani) == 1)
                {
                    // geigeki_down lowers the rate, and the clamp keeps it from going negative, so
                    // a large penalty yields a zero chance rather than a negative one.
                    int jh = geigeki_rate - btl_para[atk_idx].geigeki_down;
                    if (jh < 0)
                    {
                        jh = 0;
                    }
                    int rs = RANSU_SET2(1000);
                    // per is compared against RANSU_SET2(1000), so kakuritu acts on a thousand
                    // scale; with kakuritu 300 and jh 140, per is 300 * 140 / 100 = 420.
                    int per = DATA.GEIGEKI_DATA[gid].kakuritu[atk_tama_type] * jh / 100;

                    if (rs < per)
                    {
                        dprintf("迎撃可[%d],%d\n", atk_idx, a);
                        return a;
                    }
                }
            }
        }
        dprintf("迎撃不可[%d],%d\n", atk_idx, a);
        return -1;
    }
    
    /// <summary>
    /// Scans equipment slots 5 through 10 for the first weapon whose tokusei equals a. On each
    /// match it stores geigekiId with count 255 and rolls; a failed roll keeps scanning, so geigeki
    /// may stay set to the last matched id even when -1 is returned. On success geigeki_rate is
    /// replaced by the support bonus of unit h, and the slot index is returned.
    /// </summary>
    public static int geigeki_set_sub1(int h, ushort a, ushort geigekiId)
    {
        valnetor.GDTank s = new valnetor.GDTank(btl_para[h].no);

        for (int i = 5; i < 11; i++)
        {
            if (s.soubi_parts[i].no != 0)
            {//装備してたら
                GDCItemData st = new GDCItemData((int)s.soubi_parts[i].no);
                if (st.IsST_HEIKI() && st.GetST_HEIKI().tokusei == a)
                {
                    btl_para[h].geigeki = (byte)geigekiId;
                    btl_para[h].geigeki_cnt = 255;
                    int ne = geigeki_last_check(i);
                    if (ne != -1)
                    {
                        geigeki_rate = (byte)geigeki_hojyo_check(h);
                        return i;
                    }
                }
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Only trait 22 does anything: it tries the 8 rows of fbn, each a weapon trait and an
    /// interception id, in order, and returns the first slot found; any other trait returns -1.
    /// </summary>
    public static int geigeki_set_sub2(int no, ushort tokusei)
    {
        int ype = -1;

        if (tokusei == 22)
        {
            for (int i = 0; i < 8; i++)
            {
                ype = geigeki_set_sub1(no, fbn[i][0], fbn[i][1]);
                if (ype != -1)
                {
                    return ype;
                }
            }
        }

        return ype;
    }
    
    /// <summary>
    /// Human interception uses whatever geigeki and count are already on the unit. Success returns
    /// 0 as the slot, and failure returns -1.
    /// </summary>
    public static int man_geigeki_set(int a)
    {
        dprintf("人間用迎撃チェック（人間パトリオット用など）[%d]\n", a);

        int ret = -1;
        dprintf("変身中？[%d]\n", a);
        if (((btl_para[a].jyotai & 1073741824) != 1) ||
             ((btl_para[a].jyotai & 134217728) != 0)){
                 ret = geigeki_last_check(0);
                 if (ret != -1){
                     dprintf("！！！！！！！！！！！！！！！！変身中行動で迎撃[%d]\n", a);
                     return 0;
                 }
        }

        // On failure the rate is reset and the unit's interception id and count are cleared, so
        // later checks for this unit fail at the first test in geigeki_last_check.
        geigeki_rate = 100;

        btl_para[a].geigeki = 0;
        btl_para[a].geigeki_cnt = 0;
        dprintf("迎撃不可[%d]\n", a);
        return (int)(-1);
    }
    
    /// <summary>
    /// Checks one equipment slot (geigeki_set passes 0, 1 and 2) and hands its trait ids to
    /// geigeki_set_sub2. A chassis returns the result of its single TokuiID, while a C-unit tries
    /// each of its first shoki_tokuseisu traits and returns the first slot found. Empty slots,
    /// slots with DummyByte 100 or more, and other item types give -1.
    /// </summary>
    public static int geigeki_set_sub(int no, int slot)
    {
        valnetor.GDTank s = new valnetor.GDTank(btl_para[no].no);

        if (s.soubi_parts[slot].no != 0)
        {//装備してたら
            if (s.soubi_parts[slot].DummyByte < 100)
            {//壊れてない
                GDCItemData st = new GDCItemData((int)s.soubi_parts[slot].no);
                switch (st.ItemType)
                {
                    case ITEM_CATEGO.CATEGO_T_SYASI:
                        return geigeki_set_sub2(no, st.GetST_SYASI().TokuiID);
                    case ITEM_CATEGO.CATEGO_T_CUNIT:
                        int max = st.GetST_CUNIT().shoki_tokuseisu;
                        for (int i = 0; i < max; i++)
                        {
                            int ret = geigeki_set_sub2(no, st.GetST_CUNIT().tokui[i]);
                            if (ret != -1)
                            {
                                return ret;
                            }
                        }
                        break;
                }
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Chooses the interception path by unit type and returns the interceptor's slot index, or -1.
    /// Humans and players go through man_geigeki_set. Vehicles try the 12 weapon rows, then the
    /// traits of slots 0, 1 and 2, stopping at the first success. Monsters roll with their stored
    /// interception data and return 0 on success; any other type returns -1.
    /// </summary>
    public static int geigeki_set(int a)
    {
        int ret = -1;

        // Each row pairs a weapon trait id with an interception data id for geigeki_set_sub1, and
        // the row order sets which equipment wins when several match.
        ushort[][] tblguy = new ushort[][] 
        { 
            new ushort[] { 19, 25 }, 
            new ushort[] { 20, 32}, 
            new ushort[] { 21, 42}, 
            new ushort[] { 16, 17}, 
            new ushort[] { 15, 16}, 
            new ushort[] { 14, 15}, 
            new ushort[] { 18, 20}, 
            new ushort[] { 8, 19}, 
            new ushort[] { 10, 18}, 
            new ushort[] { 11, 15}, 
            new ushort[] { 17, 15}, 
            new ushort[] { 13, 15} 
        };

        dprintf("迎撃チェック[%d]\n", a);
        switch (btl_para[a].type)
        {
            case (byte)PARA_TYPE.JINKAN:
            case (byte)PARA_TYPE.PLAYER:
                dprintf("人間用迎撃チェック[%d]\n", a);
                ret = man_geigeki_set(a);
                if (ret != -1)
                {
                    dprintf("！！！！！！！！！！！！！！！！！！人間用迎撃迎撃発動[%d],%d\n", a, ret);
                    return ret;
                }
                break;
            case (byte)PARA_TYPE.CAR_TEN:
            case (byte)PARA_TYPE.CAR_STEP:
            case (byte)PARA_TYPE.CAR_PLAYER:
                dprintf("クルマ用迎撃チェック[%d]\n", a);
                // Cleared first so that a vehicle whose scans all find no match is left with
                // geigeki 0 instead of an id from an earlier attack.
                btl_para[a].geigeki = 0;
                for (int i = 0; i < 12; i++)
                {
                    // The second element is narrowed to byte and widened back; every value in the
                    // table is below 256, so the id passes through unchanged.
                    ret = geigeki_set_sub1(a, (ushort)tblguy[i][0], (byte)tblguy[i][1]);
                    if (ret != -1)
                    {
                        dprintf("！！！！！！！！！！！！！！！！！！迎撃装備迎撃発動[%d],%d\n", a, ret);
                        return ret;
                    }
                }
                ret = geigeki_set_sub(a, 0);
                if (ret != -1)
                {
                    dprintf("！！！！！！！！！！！！！！！！！！シャシー特性迎撃発動[%d],%d\n", a, ret);
                    return ret;
                }
                ret = geigeki_set_sub(a, 1);
                if (ret != -1)
                {
                    dprintf("！！！！！！！！！！！！！！！！！！Ｃユニット１特性撃発動[%d],%d\n", a, ret);
                    return ret;
                }
                ret = geigeki_set_sub(a, 2);
                if (ret != -1)
                {
                    dprintf("！！！！！！！！！！！！！！！！！！Ｃユニット２特性撃発動[%d],%d\n", a, ret);
                    return ret;
                }
                break;
            case (byte)PARA_TYPE.MONSTER:
                geigeki_rate = 100;
                // Monsters roll with the geigeki and geigeki_cnt already on their slot, and 0 is
                // returned on success instead of a slot index.
                ret = geigeki_last_check(0);
                if (ret != -1)
                {
                    dprintf("！！！！！！！！！！！！！！！！！！モンスター迎撃発動[%d],%d\n", a, ret);
                    return 0;
                }
                break;
        }
        return ret;
    }
    
    public static void buki_hason_syori(SB_ATK atk)
    {
    }
    
    /// <summary>
    /// Mode 0 delegates to Btl_Naibu_Syori. Mode 1 resolves interception of atk, and mode 2 applies
    /// damage to the unit whose id is atk.data2; other mode values do nothing.
    /// </summary>
    public static void Btl_Act_Syori(byte mode, SB_ATK atk)
    {
        switch (mode)
        {
            case 0:
                Btl_Naibu_Syori(atk);
                break;
            case 1:
                // Only the first slot whose id matches atk.trg is used. If none matches, trg_idx keeps
                // its previous value.
                for (int i = 0; i < 23; i++)
                {
                    if (btl_para[i].id == atk.trg)
                    {
                        trg_idx = i;
                        break;
                    }
                }

                dprintf("迎撃判定！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！[%d]\n", trg_idx);

                // Stored in shared state because geigeki_last_check indexes kakuritu by
                // atk_tama_type.
                atk_tama_type = atk.tama_type;
                // Fills the shared trg_list that the candidate loop below reads, so this call must
                // come before it.
                BattleAi.CollectTargets(trg_idx, 40, 0);
                // The result is first recorded with 0 and is overwritten with the interceptor's id
                // only when a candidate acts, so 0 remains when nobody intercepts.
                SetAtkResult(atk, 5, 0);

                // Every candidate in trg_list is scanned, but the scan skips empty entries (-1) rather
                // than stopping at them.
                for (int i = 0; i < 23; i++)
                {
                    if (trg_list[i] != -1)
                    {
                        // atk_idx is reassigned for each candidate, and geigeki_set and
                        // geigeki_last_check read it, so this assignment must come before those
                        // calls.
                        atk_idx = trg_list[i];
                        // Units carrying J_KODOFUNO_FLG and units whose act is 5 are never
                        // considered as interceptors.
                        if ((btl_para[atk_idx].jyotai & J_KODOFUNO_FLG ) == 0)
                        {//行動不能じゃない
                            if (btl_para[atk_idx].act != 5)
                            {
                                // Reset for every candidate so that the bonus left behind by an
                                // earlier candidate's geigeki_set_sub1 does not feed into this
                                // candidate's roll.
                                geigeki_rate = 100;
                                int slot = geigeki_set(atk_idx);
                                if (slot != -1)
                                {
                                    /* 迎撃ＯＫ */
                                    int geigekiId = btl_para[atk_idx].geigeki;
                                    dprintf("タイプ別迎撃判定[%d],%d\n", atk_idx, geigekiId);
                                    // bf records the outcome: 0 means no interception, 1 means an
                                    // already-guarding unit refreshed its guard (result recorded
                                    // without animation), and 2 means a full interception
                                    // animation is set up below.
                                    int bf = 0;
                                    switch (DATA.GEIGEKI_DATA[geigekiId].type)
                                    {
                                        case 0://通常迎撃
                                            dprintf("通常迎撃[%d],%d\n", atk_idx, geigekiId);
                                            if (IsIdleBTLM(btl_para[atk_idx].id, false))
                                            {
                                                bf = 2;
                                                ShowBattleMessage(atk_idx, 0, F_RARO_SECRET_MEETING);
                                                dprintf("通常迎撃ＯＫ[%d],%d\n", atk_idx, geigekiId);
                                            }
                                            break;
                                        case 1://ガード迎撃
                                            dprintf("ガード迎撃[%d],%d\n", atk_idx, geigekiId);
                                            // A unit with no guard time starts guarding only if it
                                            // is idle; a unit already guarding has its guard_time
                                            // refreshed to 70 whether idle or not.
                                            if (btl_para[atk_idx].guard_time == 0)
                                            {
                                                if (IsIdleBTLM(btl_para[atk_idx].id, false))
                                                {
                                                    btl_para[atk_idx].guard_time = 70;
                                                    bf = 2;
                                                    ShowBattleMessage(atk_idx, 0, 188);
                                                    dprintf("ガード迎撃ＯＫ[%d],%d\n", atk_idx, geigekiId);
                                                }
                                            }
                                            else
                                            {
                                                btl_para[atk_idx].guard_time = 70;
                                                bf = 1;
                                                ShowBattleMessage(atk_idx, 0, 188);
                                                dprintf("すでにガード中[%d],%d\n", atk_idx, geigekiId);
                                            }
                                            break;
                                        case 2://吸い込み迎撃
                                            dprintf("吸い込み迎撃[%d],%d\n", atk_idx, geigekiId);
                                            if (IsIdleBTLM(btl_para[atk_idx].id, false))
                                            {
                                                bf = 2;
                                                // Absorb interception copies the incoming attack's
                                                // number, animation and atk_data0 onto the
                                                // interceptor; these fields are not restored
                                                // afterwards.
                                                btl_para[atk_idx].geigeki_act = atk.atk_no;
                                                btl_para[atk_idx].geigeki_anime = atk.sub_act2;
                                                btl_para[atk_idx].atk_data0 = atk.atk_data0;
                                                ShowBattleMessage(atk_idx, 0, F_GOODMAN);
                                                dprintf("吸い込み迎撃ＯＫ[%d],%d\n", atk_idx, geigekiId);
                                            }
                                            break;
                                        case 3://特別なやつ用
                                            dprintf("特別なやつ用迎撃[%d],%d\n", atk_idx, geigekiId);
                                            // Type 3 uses extra_act_check instead of the idle
                                            // test, and a result of 0 lets it proceed.
                                            if (extra_act_check(atk_idx) == 0)
                                            {
                                                bf = 2;
                                                ShowBattleMessage(atk_idx, 0, F_RARO_SECRET_MEETING);
                                                dprintf("特別なやつ用迎撃ＯＫ[%d],%d\n", atk_idx, geigekiId);
                                            }
                                            break;
                                    }

                                    if (bf == 2)
                                    {
                                        // These fields are overwritten only so that anime_set sees
                                        // the interception action, and they are all restored after
                                        // it.
                                        ushort sub_act2 = btl_para[atk_idx].sub_act2;
                                        byte trg_id = btl_para[atk_idx].trg_id;
                                        byte atk_hani = btl_para[atk_idx].atk_hani;
                                        byte act_zokusei = btl_para[atk_idx].act_zokusei;
                                        short sa = btl_para[atk_idx].sub_act1;
                                        byte voice = btl_para[atk_idx].voice;

                                        // The voice is muted while the interception animation is
                                        // set up and put back at the end.
                                        btl_para[atk_idx].voice = 0x00;

                                        btl_para[atk_idx].act_zokusei = (byte)DATA.GEIGEKI_DATA[geigekiId].zokusei;

                                        switch (btl_para[atk_idx].act_zokusei)
                                        {
                                            case (byte)ZOKUSEI.MON:
                                                btl_para[atk_idx].sub_act1 = DATA.GEIGEKI_DATA[geigekiId].act;
                                                // Only this attribute consumes a use, and a count of
                                                // 255 is treated as unlimited.
                                                if (btl_para[atk_idx].geigeki_cnt != 255)
                                                {
                                                    btl_para[atk_idx].geigeki_cnt -= 1;
                                                }
                                                break;
                                            case (byte)ZOKUSEI.SYU:
                                                // For these two attributes sub_act1 becomes the slot
                                                // index returned by geigeki_set, and the weapon
                                                // lookup below indexes Weapon with it; attributes
                                                // not listed keep the unit's own sub_act1.
                                                btl_para[atk_idx].sub_act1 = (short)slot;
                                                break;
                                            case (byte)ZOKUSEI.HANE:
                                                btl_para[atk_idx].sub_act1 = (short)slot;
                                                break;
                                            case (byte)ZOKUSEI.MICHI:
                                                btl_para[atk_idx].sub_act1 = 0;
                                                break;
                                        }

                                        btl_para[atk_idx].sub_act2 = DATA.GEIGEKI_DATA[geigekiId].anime;//迎撃専用アニメ

                                        // For this attribute, animations 366, 367 and 349 are
                                        // resolved through the weapon in the slot held in
                                        // sub_act1.
                                        if (btl_para[atk_idx].act_zokusei == (byte)ZOKUSEI.HANE)
                                        {
                                            switch (btl_para[atk_idx].sub_act2)
                                            {
                                                case 366:
                                                case 367:
                                                case 349:
                                                    // SB_PARA is assigned into a local here; if it is a
                                                    // struct, the write to so.sub_act2 never reaches
                                                    // btl_para[atk_idx], so the weapon animation is not
                                                    // applied through this path.
                                                    SB_PARA so = btl_para[atk_idx];
                                                    valnetor.GDChara bn = new valnetor.GDChara(so.no);
                                                    int bm = bn.Weapon[btl_para[atk_idx].sub_act1];
                                                    GDCItemData weapon = new GDCItemData(buki_check(bm));
                                                    NN_ASSERT(weapon.IsSM_BUKI());
                                                    so.sub_act2 = weapon.GetSM_BUKI().anime;
                                                    break;
                                            }
                                        }
                                        // The target and range are set just before anime_set,
                                        // which reads them.
                                        btl_para[atk_idx].trg_id = (byte)atk.data2;
                                        btl_para[atk_idx].atk_hani = 40;
                                        anime_set(atk_idx, 0, 0);

                                        //全部ここに戻してね
                                        btl_para[atk_idx].act_zokusei = act_zokusei;
                                        btl_para[atk_idx].sub_act1 = sa;
                                        btl_para[atk_idx].sub_act2 = sub_act2;
                                        btl_para[atk_idx].trg_id = trg_id;
                                        btl_para[atk_idx].atk_hani = atk_hani;

                                        btl_para[atk_idx].voice = voice;
                                    }

                                    if (bf != 0)
                                    {
                                        // The first candidate with a nonzero bf ends the scan, so
                                        // at most one unit intercepts each attack.
                                        SetAtkResult(atk, 5, (short)btl_para[atk_idx].id);
                                        dprintf("！！！！！！！！！！！！！！！！迎撃行動発注[%d],%d\n", atk_idx, btl_para[atk_idx].id);
                                        // This break only leaves the scan over trg_list; it does not
                                        // leave the outer switch.
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
                break;
            case 2:
                // Mode 2 matches data2 instead of trg; if no slot matches, trg_idx keeps its
                // previous value.
                for (int i = 0; i < 23; i++)
                {
                    if (btl_para[i].id == atk.data2)
                    {
                        trg_idx = i;
                        break;
                    }
                }
                // Integer percent scaling: data1 200 against zokusei[2] 50 gives atk_dmg 100; a
                // zokusei of 0 gives 0.
                atk_dmg = atk.data1 * btl_para[trg_idx].zokusei[2] / 100;
                HP_genzan(atk, 0, 0, 0);
                break;
        }
    }
    
    /// <summary>
    /// Measures how damaged the living units in slots 13 to 22 are. Both sums start at 1, so the
    /// division never divides by zero; ja is clamped to 1..100, which keeps gekiha_flg in 0..99.
    /// Example: one survivor with hp 49 of 99 gives 50 * 100 / 100 = 50, so gekiha_flg is 50; with
    /// no survivors, ja is 100 and gekiha_flg is 0.
    /// </summary>
    public static void gekihasisu_check()
    {
        gekiha_flg = 0;

        uint hp_t, hpm_t;
        uint ja;

        hp_t = 1;
        hpm_t = 1;
        for (int i = 13; i < 23; i++)
        {
            if (btl_para[i].seizon == 1)
            {
                hp_t += btl_para[i].hp;
                hpm_t += btl_para[i].hp_max;
            }
        }

        ja = hp_t * 100 / hpm_t;
        if (ja > 100)
        {
            ja = 100;
        }

        if (ja == 0)
        {
            ja = 1;
        }

        gekiha_flg = (byte)(100 - ja);

        dprintf("撃破指数：%d\n", gekiha_flg);
    }
    #endregion
    #region alliance method

    /// <summary>
    /// Acts only when jyotai bit 256 is set: a roll below 45 out of RANSU_SET(100) replaces
    /// konran_act_mode with command, and otherwise the current mode is kept.
    /// </summary>
    static void SetCommandByChance(int no, sbyte command)
    {
        if ((btl_para[no].jyotai & 256) != 0)
        {
            int h = RANSU_SET(100);
            if (h < 45)
            {
                konran_act_mode = command;
            }
        }
    }
    
    static void EstimateDamage() 
    {
        // Works on the shared atk_dmg for the current trg_idx, so callers set trg_idx before each
        // call.
        AttackDamageCalc(100, 0, 0);
        // A hit that would be lethal is tripled and flagged in lethal_hit_flg, so AI target selection favours
        // kills.
        if (btl_para[trg_idx].hp < atk_dmg)
        {//確定
            atk_dmg *= 3;
            lethal_hit_flg = 1;
        }
        // Targets with defence type 5 have damage multiplied by ten, and at least atk_power is used
        // (atk_power*10 when atk_zokusei is 0).
        if (btl_para[trg_idx].syubi_type == 5)
        {
            // The lethal tripling above happens first, so a lethal 20 becomes 60 and then 600. If
            // the result is still below atk_power 50, it becomes 500 when atk_zokusei is 0 and 50
            // otherwise.
            atk_dmg *= 10;
            if (atk_dmg < atk_power)
            {
                if (atk_zokusei == 0)
                {
                    atk_dmg = atk_power * 10;
                }
                else
                {
                    atk_dmg = atk_power;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the estimated value of an action code over the targets in trg_list and leaves the
    /// strongest target in max_dmg_trg; that stays -1 when the list is empty or every estimate is
    /// 0. Codes not listed return 0 without reading trg_list. trg_idx is left at the last entry
    /// scanned.
    /// </summary>
    static int EstimateTargetDamage(int target)
    {
        int y = 0, total = 0, max = 0;
        max_dmg_trg = -1;
        switch (target)
        {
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
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 42:
            case 47:
            case 50:
            case 51:
            case 56:
                // These are area-effect actions: damage is summed over all targets, and max_dmg_trg ends
                // up as the target with the highest single damage. The loop stops at the first -1
                // in trg_list.
                for (; trg_list[y] != -1; y++)
                {
                    trg_idx = trg_list[y];
                    EstimateDamage();

                    total += atk_dmg;

                    if (atk_dmg > max)
                    {
                        max = atk_dmg;
                        max_dmg_trg = (sbyte)trg_idx;
                    }
                }
                break;
            /*単体攻撃！*/
            case 0:
            case 48:
            case 53:
            case 55:
            case 60:
                // For single-target codes the total is the best single estimate; estimates 30, 80
                // and 50 give total 80 with max_dmg_trg set to the second entry.
                for (; trg_list[y] != -1; y++)
                {
                    trg_idx = trg_list[y];
                    EstimateDamage();

                    if (atk_dmg > max)
                    {
                        max = atk_dmg;
                        total = max;
                        max_dmg_trg = (sbyte)trg_idx;
                    }
                }
                break;
            default:
                total = 0;
                break;
        }
        return total;
    }
    
    /// <summary>
    /// Picks a random ally in danger: alive, sharing an fbl bit with the attacker's group, of human
    /// type, with jyotai bit 1 clear and noriori not 2. An ally qualifies when hp is below both
    /// hpLimit and 70 percent of hp_max (hp_max 100 gives 70), or when it has J_HINSI_FLG. A start
    /// of 0 scans all 23 slots, while any other start checks only that slot; -1 means none.
    /// </summary>
    static int FindDyingAlly(int start, int hpLimit)
    {
        dprintf("ひんしキャラサーチ[%d]！！！！\n", start);
        int[] abc = new int[23];
        byte index = 0;
        byte grp = btl_para[atk_idx].grp;
        int limit = 23;
        if (start != 0)
        {
            limit = start + 1;
        }
        for (int i = start; i < limit; i++)
        {
            abc[i] = -1;
            if (btl_para[i].seizon != 0 &&
                (fbl[grp] & fbl[btl_para[i].grp]) != 0 &&
                btl_para[i].type == (byte)PARA_TYPE.JINKAN &&
                (btl_para[i].jyotai & 1) == 0 &&
                btl_para[i].noriori != 2)
            {
                if (btl_para[i].hp < hpLimit && btl_para[i].hp < btl_para[i].hp_max * 7 / 10)
                {
                    abc[index] = i;
                    ++index;
                }
                else
                {
                    if ((btl_para[i].jyotai & J_HINSI_FLG) != 0)
                    {//瀕死
                        abc[index] = i;
                        ++index;
                    }
                }
            }
        }

        dprintf("ひんしキャラセットend[%d]！！！！\n", index);

        if (index == 0)
        {
            return -1;
        }
        int pick = RANSU_SET(index);
        return abc[pick];//ひんすキャラをぶっこむ
    }
    
    /// <summary>
    /// Same selection rules as FindDyingAlly but using the fbk masks, qualifying any ally with at
    /// least one bit of state set in jyotai; -1 means none.
    /// </summary>
    static int FindAllyWithState(int start, uint state)
    {
        int[] abd = new int[23];
        byte index = 0;
        byte grp = btl_para[atk_idx].grp;
        int limit = 23;
        if (start != 0)
        {
            limit = start + 1;
        }
        for (int i = start; i < limit; i++)
        {
            abd[i] = -1;
            if (btl_para[i].seizon != 0 &&
                (fbk[grp] & fbk[btl_para[i].grp]) != 0 &&
                btl_para[i].type == (byte)PARA_TYPE.JINKAN &&
                btl_para[i].noriori != 2 &&
                (btl_para[i].jyotai & 1) == 0 &&
                (btl_para[i].jyotai & state) != 0)
            {
                abd[index] = i;
                ++index;
            }
        }

        if (index == 0)
        {
            return -1;
        }
        int pick = RANSU_SET(index);
        return abd[pick];
    }
    
    /// <summary>
    /// Returns the largest atk_data0 among slots whose group shares a bit with fbm of the
    /// attacker's group, or 0 if none do; TrySkillOnDyingAlly uses it as the HP threshold.
    /// </summary>
    static int GetMaxAttackData()
    {
        byte grp = btl_para[atk_idx].grp;

        int fee = 0;
        for (int i = 0; i < 23; i++)
        {
            if ((fbm[grp] & fbl[btl_para[i].grp]) != 0)
            {
                if (fee < btl_para[i].atk_data0)
                {
                    fee = btl_para[i].atk_data0;
                }
            }
        }
        return fee;
    }
    
    /// <summary>
    /// Action 6 also sets bit 0 of flg2; other actions leave flg2 untouched.
    /// </summary>
    static void SetAction(int no, sbyte act, short subAct1, ushort subAct2, byte targetId)
    {
        btl_para[no].act = act;
        btl_para[no].sub_act1 = subAct1;
        btl_para[no].sub_act2 = subAct2;
        /* ターゲットＩＤを指定 */
        btl_para[no].trg_id = targetId;

        if (act == 6)
        {
            btl_para[no].flg2 |= 1;
        }
    }
    
    /// <summary>
    /// The state mask is reached through a chain: the skill's tokusei selects a BTL_ATK_DATA row,
    /// and its data1 indexes fbf. A matching ally gets act 13 aimed at its id and 1 is returned; 0
    /// means no action was set.
    /// </summary>
    static int TrySkillOnAffectedAlly(int no, int skill, int start)
    {
        int tokusei = BTL_ACT_DATA[skill].tokusei;
        uint state = fbf[BTL_ATK_DATA[tokusei].data1];
        int target = FindAllyWithState(start, state);
        if (target != -1)
        {
            SetAction(no, 13, (short)skill, 0, btl_para[target].id);
            return 1;
        }
        return 0;
    }
    
    static int TryNoSkill(int no, int skill, int start)
    {
        return 0;
    }
    
    /// <summary>
    /// Targets an ally whose HP is below the largest atk_data0 from GetMaxAttackData, so the
    /// threshold rises with the strongest attack data in those groups.
    /// </summary>
    static int TrySkillOnDyingAlly(int no, int skill, int start)
    {
        int maxAttack = GetMaxAttackData();
        int target = FindDyingAlly(start, maxAttack);
        if (target != -1)
        {
            SetAction(no, 13, (short)skill, 0, btl_para[target].id);
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Counts living units in the mode-33 list with jyotai bit 1 clear whose MON_TYPE_DATA bits
    /// overlap monsterType; the count is a byte.
    /// </summary>
    static byte CountMonsterType(int monsterType)
    {
        byte my = 0;

        // Mode 33 for CollectTargetsFor is called before reading trg_list, because this function relies on the list it
        // fills.
        BattleAi.CollectTargetsFor(atk_idx, 33);

        for (int i = 0; i < 23; i++)
        {
            int index = trg_list[i];
            if (index != -1)
            {
                SB_PARA target = btl_para[index];

                if (target.seizon != 0 && (target.jyotai & 1) == 0)
                {
                    if ((MON_TYPE_DATA[target.syuzoku] & monsterType) != 0)
                    {
                        my += 1;
                    }
                }
            }
        }

        dprintf("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!バイオサーチ:%d\n", my);

        return my;
    }
    
    /// <summary>
    /// Returns the first valid unit in the mode-33 list at kyori 1, or -2 when there is none, a
    /// value distinct from the -1 used for empty list entries.
    /// </summary>
    static int FindNearTarget()
    {
        BattleAi.CollectTargetsFor(atk_idx, 33);

        for (int i = 0; i < 23; i++)
        {
            int index = trg_list[i];
            if (index != -1)
            {
                SB_PARA target = btl_para[index];
                if (target.seizon != 0 && (target.jyotai & 1) == 0)
                {
                    if (target.kyori == 1)
                    {
                        return index;
                    }
                }
            }
        }
        return -2;
    }
    
    /// <summary>
    /// The range of sub_act1 depends on noriori: 0 gives RANSU_SET(3), 2 gives RANSU_SET(5) + 5,
    /// and 1 gives the upper range on a roll below 40. Any other noriori keeps the previous
    /// sub_act1. The target is the first entry from CollectTargets, or 0 when the list is empty.
    /// </summary>
    static void SetConfusedAttack(int no) 
    {
        btl_para[no].act = 1;
        switch (btl_para[no].noriori)
        {
            case 0:
                btl_para[no].sub_act1 = (short)RANSU_SET(3);
                break;
            case 2:
                btl_para[no].sub_act1 = (short)(RANSU_SET(5) + 5);
                break;
            case 1:
                int Stick = RANSU_SET(100);
                if (Stick < 40)
                {
                    btl_para[no].sub_act1 = (short)(RANSU_SET(5) + 5);
                }
                else
                {
                    btl_para[no].sub_act1 = (short)RANSU_SET(3);
                }
                break;
        }

        btl_para[no].sub_act2 = 0;

        BattleAi.CollectTargets(no, 0, 0);

        if (trg_list[0] != -1)
        {
            btl_para[no].trg_id = btl_para[trg_list[0]].id;
        }
        else
        {
            btl_para[no].trg_id = 0;
        }
    }
    
    static void SetSkillAction(int no, short subAct1, int subAct2, int targetId)
    {
        btl_para[no].act = (sbyte)13;
        btl_para[no].sub_act1 = subAct1;
        btl_para[no].sub_act2 = (ushort)subAct2;
        btl_para[no].trg_id = (byte)targetId;
    }
    
    static void ConfusionReaction(int no, int type) 
    {
    }
    
    /// <summary>
    /// First sets konran_act_mode by unit type. Humans and vehicles start from chinou, may switch
    /// to 7 by chance, and are forced to 5 by jyotai bit 128; monsters get -1 or, by chance, 8;
    /// players get 9. Modes 5 and 6 produce a random attack, modes 7 and 8 pass a reaction type
    /// code to ConfusionReaction, and other modes set nothing here.
    /// </summary>
    static void DecideConfusedAction(int no)
    {
        switch (btl_para[no].type)
        {
            case (byte)PARA_TYPE.JINKAN:
            case (byte)PARA_TYPE.CAR_TEN:
            case (byte)PARA_TYPE.CAR_STEP:
                konran_act_mode = btl_para[no].chinou;/* 能力が設定されていれば */
                SetCommandByChance(no, 7);
                if ((btl_para[no].jyotai & 128) != 0)
                {/* 混乱状態になっていれば */
                    konran_act_mode = 5;
                }
                break;
            case (byte)PARA_TYPE.MONSTER:
                konran_act_mode = -1;
                SetCommandByChance(no, 8);
                break;
            case (byte)PARA_TYPE.PLAYER:
                konran_act_mode = 9;
                break;
        }

        switch (konran_act_mode)
        {
            case 5:
            case 6:
                SetConfusedAttack(no);
                break;
            case 7:
                if (btl_para[no].type == (byte)PARA_TYPE.JINKAN && btl_para[no].noriori == 0)
                {
                    if (_CHARACTER_T.man_check(btl_para[no].job))
                    {
                        ConfusionReaction(no, 0);
                    }
                    else
                    {
                        ConfusionReaction(no, 5);
                    }
                }
                else
                {
                    ConfusionReaction(no, 1);
                }
                break;
            case 8:
                // Any of the three checks selects reaction type 4; failing all of them,
                // MON_TYPE_DATA bit 2 selects type 3, and everything else selects type 2.
                int a = 0;
                if ((MON_TYPE_DATA[btl_para[no].syuzoku] & NAKIGOTO_FLG)!=0)
                {
                    a = 1;
                }
                if (btl_para[no].syori_no == 35 || btl_para[no].syori_no == 39 || btl_para[no].syori_no == 45)
                {
                    a = 1;
                }
                if (Encount.wanted_id_check(btl_para[no].no)!=0)
                {
                    a = 1;
                }
                if (a==1)
                {
                    dprintf("モンスターボス混乱処理へ[%d]！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！\n", no);
                    ConfusionReaction(no, 4);
                }
                else if ((MON_TYPE_DATA[btl_para[no].syuzoku] & 2) != 0)
                {
                    dprintf("モンスター機械混乱処理へ[%d]！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！\n", no);
                    ConfusionReaction(no, 3);
                }
                else
                {
                    dprintf("モンスター生物混乱処理へ[%d]！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！\n", no);
                    ConfusionReaction(no, 2);
                }
                break;
        }
    }

    /// <summary>
    /// The item is used by the first of slots 0 to 3 that has seizon 1 and whose tank_i slot has HP
    /// above 0; if none qualifies, slot 0 is used. rnd 0 aims at the target slot's id, and any
    /// other rnd sets trg_id 0. The attack fields come from the BTL_ACT_DATA row named by the
    /// item's btl_kouka.
    /// </summary>
    public static void kirifuda_anime_set(int itemNo, int rnd, int target)
    {
        int temp = 0;

        pc_rush_flg = 0;
        for (int i = 0; i < 4; i++)
        {
            if (btl_para[i].seizon == 1 && btl_para[btl_para[i].tank_i].hp > 0)
            {
                temp = i;
                break;
            }
        }
        int sentakuAnime = DATA.ITEM_KOUKA[itemNo].btl_kouka;

        btl_para[temp].sub_act1 = (short)itemNo;
        btl_para[temp].lv_d = (byte)rnd;
        if (rnd == 0)
        {
            btl_para[temp].trg_id = btl_para[target].id;
        }
        else
        {
            btl_para[temp].trg_id = 0;
        }

        btl_para[temp].atk_data0 = (ushort)CalcUpParam(temp, 1);
        btl_para[temp].atk_no = BTL_ACT_DATA[sentakuAnime].tokusei;
        btl_para[temp].atk_hani = (byte)BTL_ACT_DATA[sentakuAnime].hani;
        btl_para[temp].sub_act2 = (ushort)BTL_ACT_DATA[sentakuAnime].anime;
        btl_para[temp].act_zokusei = (byte)ZOKUSEI.DOUGU;

        // btlmsg_work is filled before ShowActMessage so the message can refer to this unit and
        // item; actions without a message skip it.
        if (BTL_ACT_DATA[sentakuAnime].ActMsg() != null)
        {
            /* メッセージ */
            btlmsg_work.btl_para_idx = (byte)temp;
            btlmsg_work.type = btl_para[temp].type;
            btlmsg_work.itemId = (ushort)itemNo;
            ShowActMessage((ushort)sentakuAnime);
        }

        PC_anime_set(temp);
    }

    public static bool IsHakugekiHou(int itemid)
    {
        if (itemid == 109 || itemid == 110)
		{
			return true;
		}
		return false;
    }
    
    /// <summary>
    /// Starts at 0, becomes 1 if any of the first 12 mons entries has number 10638 or 10639, and
    /// then bt_bg overrides it: 23 gives 1, while 40, 43, 25 and 50 give 2. Example: a matching
    /// monster on background 40 returns 2.
    /// </summary>
    public static int GetWeather()
    {
        int weaponId = 0;
        for (int i = 0; i < 12; i++)
        {
            if (DATA.mons[i].no == 10638 || DATA.mons[i].no == 10639)
            {
                weaponId = 1;
                break;
            }
        }

        switch (bt_bg)
        {
            case 23:
                weaponId = 1;
                break;
            case 40:
            case 43:
            case 25:
            case 50:
                weaponId = 2;
                break;
        }

        dprintf("天候取得！ %d！\n",weaponId);
        return weaponId;
    }
    public static bool IsAnimCam()
    {
        return btl_cam_is_anim(false) ? true : false;
    }
    public static bool IsRushCam(int cameraId)
    {
        return _IsRushCam(cameraId) ? true : false;
    }    
    /// <summary>
    /// True only for the six listed camera types; every other type returns false.
    /// </summary>
    public static bool RushCameraType(BT_CAM_TYPE camType)
    {
        bool result = false;
        switch (camType)
        {
            case BT_CAM_TYPE.BT_CAM_TYPE_06:
            case BT_CAM_TYPE.BT_CAM_TYPE_08:
            case BT_CAM_TYPE.BT_CAM_TYPE_09:
            case BT_CAM_TYPE.BT_CAM_TYPE_10:
            case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC2:
            case BT_CAM_TYPE.BT_CAM_TYPE_32:
                result = true;
                break;
        }
        return result;
    }
    
    /// <summary>
    /// The distance comes from the attack data selected by the unit's atk_no, not from any field of
    /// the unit itself.
    /// </summary>
    public static byte para_kyori(SB_PARA para)
    {
        return BTL_ATK_DATA[para.atk_no].kyori;
    }
    /// <summary>
    /// Forwards to the full overload with fixed defaults; result starts at 255 and is passed by
    /// reference, but its final value is not returned here.
    /// </summary>
    public static byte IsSpanMonster(ushort monsterNo, byte a, byte b)
    {
        byte result = 255;
        return IsSpanMonster(monsterNo, a, b, ref result, null, -1, null, false);
    }
    #endregion
}
