/*
 * Battle helpers for the mm4 partial class: ride and dismount commands, camera switching on double
 * tap, skill trigger rolls, skill cutins, weapon shot counts, the party status display, enemy
 * drops and party revival. The cutin methods share static state: PlayCutin creates s_battleCutin
 * and saves the main camera's depth and clear flags, IsCutin polls it, and EndCutin releases it
 * and restores the camera. For drops, drop_check repeats drop_check_sub, which picks a table by
 * enemy type and state and records progress in drop_cnt. GetEnemyDrop then rolls that table from
 * GL.m_map.m_api with GL.m_mt_rand and logs every result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class mm4
{
    /// <summary>
    /// paraId is 1-based, so it is mapped to btl_para[paraId - 1]. The kill and flee commands are
    /// accepted but do nothing here.
    /// </summary>
    public static void PLCommand(EPLCMD cmd, byte paraId, int arg1 = -1, int arg2 = -1)
    {
        switch (cmd)
        {
            case EPLCMD.EPLC_KILL:
                break;
            case EPLCMD.EPLC_NIGERU:
                break;
            case EPLCMD.EPLC_NORU:
            case EPLCMD.EPLC_NORU2:
            case EPLCMD.EPLC_ORIRU:
            case EPLCMD.EPLC_ORIRU2:
            case EPLCMD.EPLC_ORIRU3:
            case EPLCMD.EPLC_ORIRU4:
                // Both branches make the same call, except that the fourth argument is true when
                // bt_work.turn is false and false when it is set.
                if (!bt_work.turn)
                {
                    bt_raid_change(cmd, btl_para[paraId - 1], true, true, 0);
                }
                else
                {
                    bt_raid_change(cmd, btl_para[paraId - 1], true, false, 0);
                }
                break;
        }
    }
    
    public static void CameraChangeButton()
    {
        // Acts only when camera changes are allowed, no touchable object is under the finger, and
        // the gesture is a double tap.
        if (bt_cam_change_mode() && InputManager.GetTouchObj() == null && InputManager.IsDoubleTap())
        {
            float x = 0f;
            float y = 0f;
            // The start position uses the LU_TO_RD mode, and only taps with y strictly between 0
            // and 420 in that space switch the camera.
            InputManager.GetTouchStartPos(ref x, ref y, InputManager.POS_MODE.LU_TO_RD);
            if (0f < y && y < 420f)
            {
                int cam = bt_cam_change_cam();
                if (cam != bt_work.cam_mode)
                {
                    BattleScene.CameraChange(cam);
                    // Records the current cam_lot1 and cam_lot2 right after the camera change, so
                    // the new mode's angles are kept in the push fields.
                    cam_lot1_push = bt_work.cam_lot1;
                    cam_lot2_push = bt_work.cam_lot2;
                    // For camera ids below 15, bt_cam_update(false) is run 300 times in one frame,
                    // so the camera settles straight away instead of moving there over later
                    // frames.
                    if (cam < 15)
                    {
                        for (int i = 0; i < 300; i++)
                        {
                            bt_cam_update(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the skill id in the given slot when its trigger roll succeeds, otherwise 0. Any
    /// jyotai bit in the mask makes it fail without rolling.
    /// </summary>
    public static int skil_inv_check(int index, int slot)
    {
        if ((btl_para[index].jyotai & 272629819u) != 0)
        {
            return 0;
        }
        int val = DATA.get_skill_rate(btl_para[index].skill_id[slot], btl_para[index].skill_lv[slot]);
        // The bonus hatudo_off comes from btl_para[cur_pno], the current actor, not from
        // btl_para[index]. The global skill_inv_hosei is added as well.
        val += btl_para[cur_pno].hatudo_off + skill_inv_hosei;
        val = GL.m_map.GetSkill(val);
        // The chance is a percentage against RANSU_SET(100). For example, a final val of 30
        // succeeds when the roll is below 30.
        int num = RANSU_SET(100);
        if (num < val)
        {
            return btl_para[index].skill_id[slot];
        }
        return 0;
    }

    public static int cutin_id_set(int id)
    {
        return id;
    }
    
    /// <summary>
    /// Picks the cutin image of the character who uses the skill. For a para of type 0 its own no
    /// is used. Otherwise FindRider(para.id - 1) gives the btl_para entry of the rider.
    /// </summary>
    public static int GetCutinChara(int skillId, SB_PARA para)
    {
        if (skillId == 0)
        {
            Debug.LogWarning("ダミーのスキルを呼び出した？");
            return 0;
        }
        valnetor.GDChara gDChara = null;
        if (para.type == 0)
        {
            gDChara = new valnetor.GDChara(para.no);
        }
        else
        {
            gDChara = new valnetor.GDChara(btl_para[FindRider(para.id - 1)].no);
        }
        if (gDChara == null)
        {
            return 0;
        }
        // Skills whose siyou_jyoken is 6–10, 28 or 29 use the character's second cutin image.
        // Every other condition uses the first.
        switch (DATA.SKIL_DATA[skillId].siyou_jyoken)
        {
            default:
                return gDChara.CutinImages[0];
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 28:
            case 29:
                return gDChara.CutinImages[1];
        }
    }

    /// <summary>
    /// Only cutin ids from 1 to 50 are played. Other ids return before anything changes.
    /// </summary>
    public static void PlayCutin(int id, int chara)
    {
        if (id <= 0 || 51 <= id)
        {
            return;
        }
        LAYER cutinLayer;
        if (BattleMMS.m_cutin_mode == 0)
        {
            cutinLayer = LAYER.TOP;
        }
        else
        {
            cutinLayer = LAYER.MAIN;
        }
        LAYER layer = cutinLayer;
        // Ends any running cutin first, so only one exists at a time. This also restores the main
        // camera before its values are saved again; without it the saved clear flags would already
        // be Depth and could not be restored.
        EndCutin();
        s_battleCutin = new CUiBattleCutin();
        s_battleCutin.initialize(chara, id, layer);
        // In mode 0 the cutin is drawn on the TOP layer. The battle background is hidden and a
        // back camera at depth -1 is placed at GL.m_camera_o's position. The main camera is
        // switched to clear only depth, so it draws over that back camera.
        if (BattleMMS.m_cutin_mode == 0)
        {
            BattleScene.SetBattleBGVisible(visible: false);
            Camera component = GL.AddCameraUiEx("CutinBackCamera", layer);
            component.transform.position = GL.m_camera_o.transform.position;
            component.depth = -1f;
            s_savedCamera = component;
            component = GL.m_camera.GetComponent<Camera>();
            s_savedCameraValue = component.depth;
            s_savedClearFlags = component.clearFlags;
            component.clearFlags = CameraClearFlags.Depth;
        }
        // Counts every cutin that is actually played on the map's m_skill_cnt.
        GL.m_map.m_skill_cnt++;
    }

    /// <summary>
    /// In mode 1 each call also advances the cutin by one update, so the caller must poll it every
    /// frame. The cutin stays allocated after it finishes, until EndCutin is called.
    /// </summary>
    public static bool IsCutin(bool flag = false)
    {
        if (s_battleCutin != null)
        {
            if (BattleMMS.m_cutin_mode == 1)
            {
                s_battleCutin.update();
            }
            if (!s_battleCutin.is_end())
            {
                return true;
            }
        }
        return false;
    }

    public static void EndCutin()
    {
        if (s_battleCutin != null)
        {
            s_battleCutin.release();
            s_battleCutin = null;
            // Undoes the mode 0 setup from PlayCutin. It shows the background again, deletes the
            // back camera, and puts back the saved depth and clear flags.
            if (BattleMMS.m_cutin_mode == 0)
            {
                BattleScene.SetBattleBGVisible(visible: true);
                GL.DeleteCameraEx(s_savedCamera);
                Camera component = GL.m_camera.GetComponent<Camera>();
                component.depth = s_savedCameraValue;
                component.clearFlags = s_savedClearFlags;
            }
        }
    }

    /// <summary>
    /// Sets atk_cnt and atk_speed for one attack with the given equipment slot. The weapon is read
    /// from the tank given by GetTankOrSelf(index).
    /// </summary>
    public static void rensya_data_set(int index, int weapon)
    {
        Debug.Log("武器の連射回数＆連射間隔を取り出し:引数１： " + index);
        Debug.Log("武器の連射回数＆連射間隔を取り出し:引数２： " + weapon);
        valnetor.GDTank gDTank = new valnetor.GDTank(btl_para[GetTankOrSelf(index)].no);
        Debug.Log("武器の連射回数＆連射間隔を取り出し:処理１：" + index);
        // CalcRensya packs the shot count in the hundreds and a percent chance of one more shot in
        // the remainder. For example, 250 gives 2 shots, and a third one when RANSU_SET(100) rolls
        // below 50.
        int val = gDTank.soubi_parts[weapon].CalcRensya();
        int num = val / 100;
        int val2 = val % 100;
        int num2 = RANSU_SET(100);
        if (num2 < val2)
        {
            num++;
        }
        btl_para[index].atk_cnt = (byte)num;
        Debug.Log("武器の連射回数＆連射間隔を取り出し:連射回数：" + btl_para[index].atk_cnt);
        Debug.Log("武器の連射回数＆連射間隔を取り出し:処理２：" + index);
        GDCItemData gDCItemData = new GDCItemData(gDTank.soubi_parts[weapon].no);
        // The interval between shots comes from the weapon item's kankaku field, not from the tank
        // part.
        btl_para[index].atk_speed = gDCItemData.GetST_HEIKI().kankaku;
        Debug.Log("武器の連射回数＆連射間隔を取り出し:処理２：" + gDCItemData.GetST_HEIKI().kankaku);
    }

    public static void kaisin_data_set(int index, int weapon)
    {
        Debug.Log("武器の連射回数＆連射間隔を取り出し:引数１： " + index);
        Debug.Log("武器の連射回数＆連射間隔を取り出し:引数２： " + weapon);
        valnetor.GDTank gDTank = new valnetor.GDTank(btl_para[GetTankOrSelf(index)].no);
        Debug.Log("武器の連射回数＆連射間隔を取り出し:処理１：" + index);
        int num = UserWork.SeibiShisetuKouka();
        // The result is the part's CalcKaisin value plus the bonus from
        // UserWork.SeibiShisetuKouka, stored as a byte in kaisin0.
        btl_para[index].kaisin0 = (byte)(gDTank.soubi_parts[weapon].CalcKaisin() + num);
        Debug.Log("会心率：" + btl_para[index].kaisin0);
    }

    public static ushort heiki_anime_set(int itemId, int level)
    {
        GDCItemData gDCItemData = new GDCItemData(itemId);
        int num = 0;
        // Levels below 10 choose animation index 0, levels 10–24 index 1, and 25 or more index 2.
        // For example, level 12 gives _anime[1].
        num = ((level < 25) ? ((level >= 10) ? 1 : 0) : 2);
        return gDCItemData.GetST_HEIKI()._anime[num];
    }

    /// <summary>
    /// Builds the status panel data for each of the 4 party slots whose party_member is not -1.
    /// </summary>
    public static void status_disp_set()
    {
        for (int i = 0; i < 4; i++)
        {
            if (party_member[i] != -1)
            {
                valnetor.GDChara gDChara = new valnetor.GDChara(DATA.in_player[i].no);
                int num = DATA.in_player[i].tank;
                valnetor.GDTank gDTank = new valnetor.GDTank(DATA.TANK_T[num]);
                // The tank's battle index comes from bt_work.act[i].para.tank_i. HP and tank
                // states are read from that entry, while character states are read from
                // btl_para[i].
                int num2 = bt_work.act[i].para.tank_i;
                int hp = (int)btl_para[num2].hp;
                int hp_max = (int)btl_para[num2].hp_max;
                int chara_picture = gDChara.Picture;
                int body_color = gDTank.GetSoubi(0).BodyColor;
                BattleMMS.BTL_STATUS chara_jyotai = BattleMMS.BTL_STATUS.NON;
                BattleMMS.BTL_STATUS tank_jyotai = BattleMMS.BTL_STATUS.NON;
                // The checks are in priority order and the first mask that matches wins, so only
                // one character state and one tank state are shown.
                if (btst(btl_para[i].jyotai, 524290u))
                {
                    chara_jyotai = BattleMMS.BTL_STATUS.MAHI;
                }
                else if (btst(btl_para[i].jyotai, 1048584u))
                {
                    chara_jyotai = BattleMMS.BTL_STATUS.NERU;
                }
                else if (btst(btl_para[i].jyotai, 2097408u))
                {
                    chara_jyotai = BattleMMS.BTL_STATUS.RAN;
                }
                // Zero HP shows DEATH before any tank status bits are checked.
                if (btl_para[num2].hp == 0)
                {
                    tank_jyotai = BattleMMS.BTL_STATUS.DEATH;
                }
                else if (btst(btl_para[num2].jyotai, 4u))
                {
                    tank_jyotai = BattleMMS.BTL_STATUS.SAN;
                }
                else if (btst(btl_para[num2].jyotai, 16781824u))
                {
                    tank_jyotai = BattleMMS.BTL_STATUS.MOE;
                }
                else if (btst(btl_para[num2].jyotai, 33563648u))
                {
                    tank_jyotai = BattleMMS.BTL_STATUS.HIE;
                }
                else if (btst(btl_para[num2].jyotai, 32768u))
                {
                    tank_jyotai = BattleMMS.BTL_STATUS.SEME;
                }
                bt_work.act[i].stat_work.Set(i, new BT_STATUS_WORK(gDTank.Model(), num2, hp, hp_max, chara_picture, body_color, chara_jyotai, tank_jyotai));
            }
        }
    }

    /// <summary>
    /// kind 0 reads the skill's data row and kind 1 its data2 row, indexed by lv. Any other kind
    /// returns 0.
    /// </summary>
    public static int lvdata_set(int skillId, int lv, int kind)
    {
        switch (kind)
        {
            case 0:
                return DATA.SKIL_LVDATA[DATA.SKIL_DATA[skillId].data].data[lv];
            case 1:
                return DATA.SKIL_LVDATA[DATA.SKIL_DATA[skillId].data2].data[lv];
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns 0 only after a boss HP-threshold drop, so that drop_check calls again and the next
    /// threshold is checked. Types other than 3–5 return 1 at once.
    /// </summary>
    public static int drop_check_sub(int index)
    {
        Debug.Log("スマホ版ドロップ処理：" + index);
        switch (btl_para[index].type)
        {
            case 3:
            case 4:
            case 5:
                // With FENEMY music, only one STRONG drop is rolled, once bit 1 of jyotai is set
                // and drop_cnt is 0. The break skips the boss and normal checks below.
                if (GL.m_map.m_bgm_type == GL.MAP_BGM_TYPE.FENEMY)
                {
                    if (btl_para[index].drop_cnt == 0 && (btl_para[index].jyotai & 1) != 0)
                    {
                        Debug.Log("スマホ版ドロップ強エンカウント処理：" + index);
                        GetEnemyDrop(ENEMY_DROP.STRONG, btl_para[index].id);
                        btl_para[index].drop_cnt = 1;
                        return 1;
                    }
                    break;
                }
                GDCMonData gDCMonData = new GDCMonData(btl_para[index].no);
                // Monsters with Kira 2–6 or 26 drop in stages: below 75%, 50% and 25% of hp_max,
                // and then when bit 1 of jyotai is set. drop_cnt records the stage reached. With
                // hp_max 1000 the thresholds are hp below 750, 500 and 250.
                if ((gDCMonData.Kira >= 2 && gDCMonData.Kira <= 6) || gDCMonData.Kira == 26)
                {
                    switch (btl_para[index].drop_cnt)
                    {
                        case 0:
                            if (btl_para[index].hp < btl_para[index].hp_max * 75 / 100)
                            {
                                Debug.Log("スマホ版ドロップボス75%処理：" + index);
                                GetEnemyDrop(ENEMY_DROP.BOSS, btl_para[index].id);
                                btl_para[index].drop_cnt = 1;
                                return 0;
                            }
                            break;
                        case 1:
                            if (btl_para[index].hp < btl_para[index].hp_max * 50 / 100)
                            {
                                Debug.Log("スマホ版ドロップボス50%処理：" + index);
                                GetEnemyDrop(ENEMY_DROP.BOSS, btl_para[index].id);
                                btl_para[index].drop_cnt = 2;
                                return 0;
                            }
                            break;
                        case 2:
                            if (btl_para[index].hp < btl_para[index].hp_max * 25 / 100)
                            {
                                Debug.Log("スマホ版ドロップボス25%処理：" + index);
                                GetEnemyDrop(ENEMY_DROP.BOSS, btl_para[index].id);
                                btl_para[index].drop_cnt = 3;
                                return 0;
                            }
                            break;
                        case 3:
                            if ((btl_para[index].jyotai & 1) != 0)
                            {
                                Debug.Log("スマホ版ドロップボス死亡処理：" + index);
                                GetEnemyDrop(ENEMY_DROP.BOSS, btl_para[index].id);
                                btl_para[index].drop_cnt = 4;
                                return 1;
                            }
                            break;
                    }
                }
                else if (btl_para[index].drop_cnt == 0 && (btl_para[index].jyotai & 1) != 0)
                {
                    Debug.Log("スマホ版ドロップ処理：" + index);
                    switch (btl_para[index].syuzoku)
                    {
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            GetEnemyDrop(ENEMY_DROP.ABIOTIC, btl_para[index].id);
                            break;
                        default:
                            GetEnemyDrop(ENEMY_DROP.NORMAL, btl_para[index].id);
                            break;
                    }
                    btl_para[index].drop_cnt = 1;
                    return 1;
                }
                break;
        }
        return 1;
    }

    /// <summary>
    /// Calls drop_check_sub until it returns non-zero. For example, a boss at full HP hit down to
    /// 10% gets the 75%, 50% and 25% drops in one call, while the final stage still waits for bit 1
    /// of jyotai.
    /// </summary>
    public static void drop_check(int index)
    {
        for (int num = 0; num == 0; num = drop_check_sub(index))
        {
        }
    }

    public static int GetExp()
    {
        float num = btl_exp_total;
        // The ticket and LoveMachineKouka percents are added to exp_get_hosei. For example, a
        // total of 1000 with 10 + 20 + 0 becomes 1300 before GL.m_map.GetExp. The cast to int
        // truncates.
        float num2 = (float)exp_get_hosei + (float)UserWork.GetExpUpTicketRate() + (float)UserWork.LoveMachineKouka();
        num *= (100f + num2) / 100f;
        return GL.m_map.GetExp((int)num);
    }

    public static int GetGold()
    {
        float num = btl_gold_total;
        // Same as GetExp, but the ticket rate is left out. For example, 500 gold with 10 + 10
        // percent becomes 600.
        float num2 = (float)gold_get_hosei + (float)UserWork.LoveMachineKouka();
        num *= (100f + num2) / 100f;
        return GL.m_map.GetGold((int)num);
    }

    public static int GetEnemyDropRandom(int min, int max)
    {
        return GL.m_mt_rand.Range(min, max);
    }

    /// <summary>
    /// Returns false when the battle has no map API data, when the chosen table is missing, or when
    /// its item total is 0. Otherwise it rolls drops and returns true, even if nothing dropped.
    /// </summary>
    public static bool GetEnemyDrop(ENEMY_DROP kind, int id)
    {
        AGMapDetail aGMapDetail = null;
        if (GL.m_map.m_api != null)
        {
            aGMapDetail = GL.m_map.m_api;
        }
        if (aGMapDetail == null)
        {
            Debug.LogError("マップからの戦闘でない");
            return false;
        }
        AGEnemyDrop aGEnemyDrop = null;
        switch (kind)
        {
            case ENEMY_DROP.NORMAL:
                aGEnemyDrop = aGMapDetail.enemy_drop;
                break;
            case ENEMY_DROP.ABIOTIC:
                aGEnemyDrop = aGMapDetail.enemy_abiotic_drop;
                break;
            case ENEMY_DROP.BOSS:
                aGEnemyDrop = aGMapDetail.boss_drop;
                break;
            case ENEMY_DROP.STRONG:
                // A STRONG drop uses the first enemy_mass_drop entry whose quest_map_mass_id
                // equals GL.m_map.m_select. If none matches, the table stays null and the method
                // returns false.
                if (aGMapDetail.enemy_mass_drop != null)
                {
                    int num = 0;
                    int num2 = aGMapDetail.enemy_mass_drop.Length;
                    while (num < num2)
                    {
                        AGEnemyMassDrop aGEnemyMassDrop = aGMapDetail.enemy_mass_drop[num];
                        if (aGEnemyMassDrop.quest_map_mass_id == GL.m_map.m_select)
                        {
                            aGEnemyDrop = aGEnemyMassDrop.drop;
                            break;
                        }
                        num++;
                    }
                }
                break;
        }
        if (aGEnemyDrop == null)
        {
            return false;
        }
        int all_item_expected_val = aGEnemyDrop.all_item_expected_val;
        int all_parts_expected_val = aGEnemyDrop.all_parts_expected_val;
        if (all_item_expected_val == 0)
        {
            Debug.LogError("アイテム合計期待値が０？");
            return false;
        }
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        List<int> list3 = new List<int>();
        // Logs the kind together with the random generator's index before any roll, so the
        // sequence can be matched to the log.
        Map.AddEnemyDropRollLog((int)kind, GL.m_mt_rand.GetIndex());
        // The number of drop checks is check_min, plus a random amount chosen by proc_id. Other
        // proc_id values add nothing.
        int num3 = aGEnemyDrop.check_min;
        switch (aGEnemyDrop.proc_id)
        {
            case 1:
                num3 += GetEnemyDropRandom(0, 4);
                break;
            case 2:
                num3 += GetEnemyDropRandom(1, 6);
                break;
            case 3:
                num3 += GetEnemyDropRandom(2, 7);
                break;
            case 4:
                num3 += GetEnemyDropRandom(2, 9);
                break;
        }
        // The per-check drop chance is drop, doubled when m_drop_up is set. A wanted level adds
        // m_quest.wanted_lv / 2, with a cap of 80 that applies only in that branch. Every case is
        // then capped at 100. For example, 50 doubled with wanted_lv 20 becomes 110, then 80.
        int i = aGEnemyDrop.drop;
        if (BattleMMS.m_drop_up)
        {
            i *= 2;
        }
        if (BattleMMS.m_wanted_lv > 0)
        {
            AGMapQuest m_quest = GL.m_map.m_quest;
            if (m_quest != null)
            {
                i += m_quest.wanted_lv / 2;
                if (i > 80)
                {
                    i = 80;
                }
            }
        }
        if (i > 100)
        {
            i = 100;
        }
        for (int j = 0; j < num3; j++)
        {
            if (GetEnemyDropRandom(1, 101) <= i)
            {
                AGItemData aGItemData = null;
                int num4 = 0;
                int num5 = 1000;
                // Walks item_list in a cycle for up to 999 attempts. An entry is taken when a roll
                // from 0 to the item total is at most its expected_val. If no entry is taken
                // within the limit, that check drops nothing.
                while (--num5 > 0)
                {
                    aGItemData = aGEnemyDrop.item_list[num4];
                    int expected_val = aGItemData.expected_val;
                    if (GetEnemyDropRandom(0, all_item_expected_val) <= expected_val)
                    {
                        // An entry with item_id 0 stands for a part, which is chosen from
                        // parts_list in the same cyclic way for up to 9999 attempts.
                        if (aGItemData.item_id != 0)
                        {
                            list.Add(aGItemData.item_id);
                            list2.Add(aGItemData.num);
                            list3.Add(0);
                        }
                        else
                        {
                            if (all_parts_expected_val == 0)
                            {
                                Debug.LogError("パーツ合計期待値が０？");
                                // With a parts total of 0 this break leaves the item loop as well,
                                // so the check drops nothing.
                                break;
                            }
                            int num6 = 0;
                            int num7 = 10000;
                            while (--num7 > 0)
                            {
                                AGPartsData aGPartsData = aGEnemyDrop.parts_list[num6];
                                int expected_val2 = aGPartsData.expected_val;
                                if (GetEnemyDropRandom(0, all_parts_expected_val) <= expected_val2)
                                {
                                    list.Add(aGPartsData.item_id);
                                    list2.Add(1);
                                    int num8 = 0;
                                    // The extra value stored for a part is chosen by the item
                                    // entry's proc_id, not the part's. Plain items store 0.
                                    switch (aGItemData.proc_id)
                                    {
                                        case 1:
                                            num8 += GetEnemyDropRandom(1, 4);
                                            break;
                                        case 2:
                                            num8 += GetEnemyDropRandom(3, 6);
                                            break;
                                        case 3:
                                            num8 += GetEnemyDropRandom(5, 8);
                                            break;
                                        case 4:
                                            num8 += GetEnemyDropRandom(7, 10);
                                            break;
                                    }
                                    list3.Add(num8);
                                    break;
                                }
                                if (++num6 >= aGEnemyDrop.parts_list.Length)
                                {
                                    num6 = 0;
                                }
                            }
                        }
                        // One successful pick ends this check, so each successful check adds at
                        // most one entry.
                        break;
                    }
                    if (++num4 >= aGEnemyDrop.item_list.Length)
                    {
                        num4 = 0;
                    }
                }
            }
        }
        // The three lists run in parallel: id, count and extra value. Each entry is logged, added
        // to the battle drops for the enemy id, and item id 1 also adds its count through
        // Map.AddMapGold.
        for (int k = 0; k < list.Count; k++)
        {
            int num9 = list[k];
            Debug.LogWarning("敵撃破ドロップ " + k + " " + num9 + " " + list2[k] + " " + list3[k]);
            Map.AddEnemyDropLog(num9, list2[k], list3[k]);
            BattleMMS.AddDrop(id, num9);
            if (num9 == 1)
            {
                Map.AddMapGold(list2[k]);
            }
        }
        return true;
    }

    /// <summary>
    /// For each of the first 9 entries that are alive and have a tank, revives the pair: the tank
    /// is shown at full HP with its states cleared, and the rider is reset and hidden.
    /// </summary>
    public static void ZenmetuRetry()
    {
        for (int i = 0; i < 9; i++)
        {
            if (btl_para[i].seizon == 1 && btl_para[i].tank_i >= 0)
            {
                int tank_i = btl_para[i].tank_i;
                BT_ACT bT_ACT = bt_work.act[tank_i];
                // The rider is looked up from the tank index. For example, tank_i 9 gives
                // bt_find_para(1).
                SB_PARA sB_PARA = bt_find_para(tank_i - 9 + 1);
                // noriori is 1 for a bike and 2 for any other vehicle.
                byte noriori = (byte)((bT_ACT.chara.type != BattleChara.TYPE.TYPE_BIKE) ? 2u : 1u);
                sB_PARA.noriori = noriori;
                bT_ACT.para.flg1 = 0;
                bT_ACT.para.hp = bT_ACT.para.hp_max;
                bT_ACT.para.jyotai = 0u;
                sB_PARA.flg1 = 0;
                sB_PARA.hp = sB_PARA.hp_max;
                sB_PARA.jyotai = 0u;
                bt_chara_visible(sB_PARA, false);
                bclr(ref sB_PARA.flag, 128u);
                bclr(ref btl_para[tank_i].flag, 128u);
                bt_chara_visible(btl_para[tank_i], true);
                bt_work.act[sB_PARA.id - 1].chara.mot = -1;
                bt_paty_stay_set(sB_PARA, true, false);
                Vector3 pos = bT_ACT.chara.GetModel().GetPos();
                // The effect is placed half the hit height above the tank model's position.
                pos.y += bT_ACT.chara.Hit1Size.y * 0.5f;
                BattleScene.CreateEffect(EFH(F_TWO_BUKIYA), pos, AnimMode.ANIM_MODE_ONETIME, null, null);
            }
        }
        // Positions and tank smoke are refreshed once, after every pair has been reset.
        bt_pc_pos_update();
        bt_tank_smoke_update(false);
    }

    public static void TrunAdd()
    {
        for (int i = 0; i < 9; i++)
        {
            if (btl_para[i].seizon == 1 && btl_para[i].tank_i >= 0)
            {
                int tank_i = btl_para[i].tank_i;
                BT_ACT bT_ACT = bt_work.act[tank_i];
                SB_PARA sB_PARA = bt_find_para(tank_i - 9 + 1);
                // uint.MaxValue - 1 has every bit set except bit 0, so all states but that bit are
                // cleared on both the tank and the rider.
                bclr(ref bT_ACT.para.jyotai, uint.MaxValue - 1);
                bclr(ref sB_PARA.jyotai, uint.MaxValue - 1);
            }
        }
        bt_tank_smoke_update(false);
    }

    public static bool IsRentalTank(int a)
    {
        // Only a tank value of exactly 100 counts as rental.
        if (DATA.in_player[a].tank == 100)
        {
            return true;
        }
        return false;
    }

    public static SB_PARA atk_seizon_tgt(SB_ATK atk)
    {
        // Returns the battle entry that bt_find_para gives for the attack's trg value.
        return bt_find_para(atk.trg);
    }
}
