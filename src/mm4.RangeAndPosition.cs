/*
 * Keeps battle units in two parallel 23-slot tables that share one index: btl_para for parameters
 * and bt_work.act for actors and positions. A slot is occupied when its id is nonzero, and
 * bt_btl_para sets id to index + 1. The placement and layer helpers scan monster slots 13 to 22,
 * and bit 64 of a unit's flag picks enemy area 0 or 1. bt_hani_type sorts a range into one of five
 * shapes, which bt_hani_flag_SET turns into a target test; hits are marked by bit 4 of the flag.
 * bt_raid_change boards and unboards party units in a state stage and a position stage.
 */
using UnityEngine;

/// <summary>
/// バトル関連。
/// </summary>
public partial class mm4
{
    /// <summary>
    /// Reinitialises slot index for monster monsterNo in group. clr() wipes the entry, and the
    /// fields below then get their starting values. Always returns true.
    /// </summary>
    public static bool bt_btl_para(int index, int monsterNo, byte group)
    {
        SB_PARA para = btl_para[index];
        NN_ASSERTMSG((index < 23), "btl_para[] work over!");
        para.clr();
        para.proc = 2;
        bt_work.act[index].no = (short)monsterNo;
        // id is the slot index plus one, so 0 is left to mean an empty slot, which the scans below
        // test with id != 0.
        para.id = (byte)(index + 1);
        // ori_no keeps the starting monster number. BattleGetName names the unit after ori_no
        // whenever no later differs from it.
        para.ori_no = para.no = monsterNo;
        para.grp = group;
        para.tank_i = -1;
        para.noriori = 0;
        para.flag = 0u;
        para.flag2 = 0u;
        // A syubetu_id of -1 keeps BattleGetName from adding a letter suffix, because the suffix
        // needs syubetu_id of 0 or more.
        para.syubetu_id = -1;
        // The scans below skip units whose seizon is 0, so 1 lets this unit count as present and
        // alive.
        para.seizon = 1;
        para.next_act = -1;
        para.scl = 1f;
        // kyori starts from the range value of the DATA.btlfld entry for bt_bg.
        para.kyori = DATA.btlfld[bt_bg].range;
        return true;
    }

    /// <summary>
    /// True for the units of group B, which stand in the second enemy area (bit 64 of their
    /// flag, SB_PARA_FLAG_AREA_B).
    /// </summary>
    public static bool is_group_B(int group)
    {
        return group == GRP_B;
    }

    /// <summary>
    /// Tests whether a monster box of the given size can enter at pos; the box is centred on pos in
    /// x and z and has pos.y as its base. Returns -1 if the box sticks out of its side's area in x
    /// or z. Returns 0 if it crosses an area wall or floor, or overlaps a live same-side,
    /// same-layer monster on all three axes, and 1 otherwise. result receives the clearances xp/xm,
    /// yp/ym and zp/zm from the last comparison.
    /// </summary>
    public static int MonsterEntryPosiCheck(ref MONS_ENT_RET result, Vector3 pos, Vector3 size, byte group, int monsterNo)
    {
        int start = 13;
        int end = 23;
        Vector3 min;
        Vector3 max;
        Vector3 areaPos;
        MONS_ENT_RET baseRet;
        MONS_ENT_RET ret = new MONS_ENT_RET(INIT_VAL);
        // The y clearances start at 0 instead of INIT_VAL, so __PosiCalc can only lower them below
        // 0. They record penetration, never free space.
        ret.ym = (ret.yp = 0f);
        // Group B uses the second area entry and matches units whose flag has bit 64. Any other
        // group uses entry 0 and matches units without that bit.
        uint side = (uint)(is_group_B(group) ? 1 : 0);
        uint sideFlag = (uint)(is_group_B(group) ? 64 : 0);
        float areaWidth = bt_area_param.ene_area[side].area_x;
        float areaDepth = bt_area_param.ene_area[side].area_z;
        areaPos.x = bt_area_param.ene_area[side].pos_x;
        areaPos.z = bt_area_param.ene_area[side].pos_z;
        areaPos.y = 0f;
        // Example: pos.x 10 and size.x 4 give min.x 8 and max.x 12.
        min.x = pos.x - size.x * 0.5f;
        min.z = pos.z - size.z * 0.5f;
        max.x = pos.x + size.x * 0.5f;
        max.z = pos.z + size.z * 0.5f;
        min.y = pos.y;
        max.y = pos.y + size.y;
        GDCMonData monData = new GDCMonData(monsterNo);
        // layer is compared with each other monster's layer below; only units on the same layer
        // can block this one.
        int layer = bt_getLayer(monData);
        // A box that leaves the area rectangle at all returns -1 at once, before any clearance is
        // computed.
        if (min.x < areaPos.x || max.x > areaPos.x + areaWidth || min.z < areaPos.z || max.z > areaPos.z + areaDepth)
        {
            result = ret;
            return -1;
        }
        // The far walls come first. The area's upper x and z edges and a ceiling at 999999 lie on
        // the plus side of pos, so they fill xp, yp and zp with the gap between the box and the
        // wall.
        __PosiCalc(pos.x, areaPos.x + areaWidth, max.x, min.x, ref ret.xp, ref ret.xm, 0f);
        __PosiCalc(pos.y, 999999f, max.y, min.y, ref ret.yp, ref ret.ym, 0f);
        __PosiCalc(pos.z, areaPos.z + areaDepth, max.z, min.z, ref ret.zp, ref ret.zm, 0f);
        // The near walls at the area origin and at height 0 then fill the minus-side clearances. A
        // wallSize of 0 treats each wall as a plane.
        __PosiCalc(pos.x, areaPos.x, max.x, min.x, ref ret.xp, ref ret.xm, 0f);
        __PosiCalc(pos.y, 0f, max.y, min.y, ref ret.yp, ref ret.ym, 0f);
        __PosiCalc(pos.z, areaPos.z, max.z, min.z, ref ret.zp, ref ret.zm, 0f);
        // A box starting below ground only raises an assertion; the checks go on.
        if (min.y < 0f)
        {
            NN_ASSERTMSG(false, "地面にめり込んだ敵を配置？\n");
        }
        // Any negative clearance here means the box crosses a wall or the floor. That is reported
        // as 0 before other monsters are looked at.
        if (ret.xm < 0f || ret.xp < 0f || ret.zm < 0f || ret.zp < 0f || ret.ym < 0f || ret.yp < 0f)
        {
            result = ret;
            return 0;
        }
        // baseRet keeps the wall-only clearances, so each other monster is measured from them
        // alone and not from the previous monster's results.
        baseRet = ret;
        for (int n = start; n < end; n++)
        {
            // Candidates must be occupied, have a model, be alive, stand on the same side, and
            // lack bit 1073741824 of their flag.
            if (btl_para[n].id != 0 && bt_work.act[n].chara != null && btl_para[n].seizon != 0 && btst2(btl_para[n].flag, 64u) == sideFlag && !btst(btl_para[n].flag, 1073741824u))
            {
                GDCMonData otherData = new GDCMonData(btl_para[n].no);
                int otherLayer = bt_getLayer(otherData);
                BattleChara chara = bt_work.act[n].chara;
                // The stored z is negated to compare with pos.z. y is zeroed so the other unit is
                // treated as standing on the floor.
                Vector3 otherPos = new Vector3(bt_work.act[n].pos.x, bt_work.act[n].pos.y, 0f - bt_work.act[n].pos.z);
                otherPos.y = 0f;
                // Reset for every candidate, so after the loop ret holds only the last monster
                // compared or the one that caused the break.
                ret = new MONS_ENT_RET(baseRet);
                if (layer == otherLayer)
                {
                    // The other unit acts as a wall of its own size. Its AssignSize z feeds the x
                    // axis and its x feeds the z axis, as in the single-target marker of
                    // bt_hani_flag_SET.
                    __PosiCalc(pos.x, otherPos.x, max.x, min.x, ref ret.xp, ref ret.xm, chara.AssignSize.z);
                    __PosiCalc(pos.y, otherPos.y, max.y, min.y, ref ret.yp, ref ret.ym, chara.AssignSize.y);
                    __PosiCalc(pos.z, otherPos.z, max.z, min.z, ref ret.zp, ref ret.zm, chara.AssignSize.x);
                    // Boxes intersect only when some clearance is negative on every one of the
                    // three axes; the first such monster ends the search.
                    if ((ret.xm < 0f || ret.xp < 0f) && (ret.zm < 0f || ret.zp < 0f) && (ret.ym < 0f || ret.yp < 0f))
                    {
                        break;
                    }
                }
            }
        }
        result = ret;
        // This is true exactly when the loop broke on an overlapping monster, because the
        // wall-only clearances had no negatives.
        if ((ret.xm < 0f || ret.xp < 0f) && (ret.zm < 0f || ret.zp < 0f) && (ret.ym < 0f || ret.yp < 0f))
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// True only for RNG_OGI_S2, RNG_OGI_L2 and RNG_ENEMY_ALL_R; every other range gives false.
    /// </summary>
    public static bool bt_hani_ren(EMC_HANI range)
    {
        bool result = false;
        switch (range)
        {
            case EMC_HANI.RNG_OGI_S2:
            case EMC_HANI.RNG_OGI_L2:
            case EMC_HANI.RNG_ENEMY_ALL_R:
                result = true;
                break;
        }
        return result;
    }

    /// <summary>
    /// True for the numbered ranges RNG_EN_3, 4, 5, 6, 8 and 10 (not RNG_EN_7) and for
    /// RNG_ENEMY_ALL_RAND.
    /// </summary>
    public static bool bt_hani_rand(EMC_HANI range)
    {
        bool result = false;
        switch (range)
        {
            case EMC_HANI.RNG_EN_3:
            case EMC_HANI.RNG_EN_4:
            case EMC_HANI.RNG_EN_5:
            case EMC_HANI.RNG_EN_6:
            case EMC_HANI.RNG_EN_8:
            case EMC_HANI.RNG_EN_10:
            case EMC_HANI.RNG_ENEMY_ALL_RAND:
                result = true;
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns how many units a range hits: 1 for the listed ranges and 999 for all others, which
    /// exceeds the 23 battle slots. The list includes the ranges bt_hani_rand reports, even though
    /// bt_hani_type gives them circle or whole-group shapes.
    /// </summary>
    public static int bt_hani_taisu(EMC_HANI range)
    {
        int count = 999;
        switch (range)
        {
            case EMC_HANI.RNG_ENEMY_1:
            case EMC_HANI.RNG_ENEMY_2:
            case EMC_HANI.RNG_ENEMY_3:
            case EMC_HANI.RNG_ENEMY_4:
            case EMC_HANI.RNG_ENEMY_8:
            case EMC_HANI.RNG_ENEMY_12:
            case EMC_HANI.RNG_RENSYA_2:
            case EMC_HANI.RNG_RENSYA_3:
            case EMC_HANI.RNG_RENSYA_4:
            case EMC_HANI.RNG_RENSYA_5:
            case EMC_HANI.RNG_RENSYA_6:
            case EMC_HANI.RNG_EN_3:
            case EMC_HANI.RNG_EN_4:
            case EMC_HANI.RNG_EN_5:
            case EMC_HANI.RNG_EN_6:
            case EMC_HANI.RNG_EN_8:
            case EMC_HANI.RNG_EN_10:
            case EMC_HANI.RNG_GEIGEKI:
            case EMC_HANI.RNG_CAR:
            case EMC_HANI.RNG_SIDE_1:
            case EMC_HANI.RNG_SIDE_SELF:
            case EMC_HANI.RNG_SIDE_OTHER:
            case EMC_HANI.RNG_JIBUN_IGAI_1:
            case EMC_HANI.RNG_ENEMY_ALL_RAND:
            case EMC_HANI.RNG_HEN_NA:
                count = 1;
            break;
        }
        return count;
    }

    /// <summary>
    /// Marks targets for the whole-group ranges and returns how many units were marked. Every other
    /// range marks only target and returns 0.
    /// </summary>
    public static int bt_hani_flag_ALL(SB_PARA actor, SB_PARA target, EMC_HANI range, int option)
    {
        int count = 0;
        // The side to match is read from bit 64 of target's flag; with no target it is side 0.
        bool targetSide = target != null && btst(target.flag, 64u);
        switch (range)
        {
            case EMC_HANI.RNG_ENEMY_ALL:
            case EMC_HANI.RNG_ENEMY_ALL_R:
            case EMC_HANI.RNG_ENEMY_ALL_O:
            case EMC_HANI.RNG_ENEMY_ALL2:
            case EMC_HANI.RNG_ENEMY_ALL3:
            case EMC_HANI.RNG_ENEMY_ALL4:
            case EMC_HANI.RNG_ALL:
            case EMC_HANI.RNG_SIDE_ALL:
            case EMC_HANI.RNG_JIBUN_IGAI:
            case EMC_HANI.RNG_JIBUN_IGAI_1:
            case EMC_HANI.RNG_ALL_SYANAI:
            case EMC_HANI.RNG_ENEMY_ALL_RAND:
            case EMC_HANI.RNG_SIDE_ALL2:
            case EMC_HANI.RNG_ENEMY_ALL_M:
            {
                // Each of the 23 slots has bit 4 cleared. It is set again only if
                // bt_hani_target_Check accepts the slot for actor and the slot is on the same side
                // as target.
                for (int n = 0; n < 23; n++)
                {
                    SB_PARA para = btl_para[n];
                    bclr(ref para.flag, 4u);
                    if (bt_hani_target_Check(actor, para, range, option) && targetSide == btst(para.flag, 64u))
                    {
                        bset(ref para.flag, 4u);
                        count++;
                    }
                }
                break;
            }
            // RNG_ENEMY_ALL_A runs the same check without the side match, so units on both sides
            // can be marked.
            case EMC_HANI.RNG_ENEMY_ALL_A:
            {
                for (int n = 0; n < 23; n++)
                {
                    SB_PARA para = btl_para[n];
                    bclr(ref para.flag, 4u);
                    if (bt_hani_target_Check(actor, para, range, option))
                    {
                        bset(ref para.flag, 4u);
                        count++;
                    }
                }
                break;
            }
            default:
            {
                mark();
                if (target != null)
                {
                    // The marks are reset through bt_hani_flag_Reset, and then bit 4 goes on
                    // target alone. With a null target nothing is reset or marked.
                    bt_hani_flag_Reset();
                    bset(ref target.flag, 4u);
                }
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// Delegates to bt_hani_flag_ONE with no actor, no target and the single range RNG_ENEMY_1. The
    /// default case of bt_hani_flag_ALL calls it just before marking one unit.
    /// </summary>
    public static void bt_hani_flag_Reset()
    {
        bt_hani_flag_ONE(null, null, EMC_HANI.RNG_ENEMY_1, 0);
    }

    /// <summary>
    /// Marks the units caught by range aimed at targetPos from target's model, places the optional
    /// marker to show the shape, and returns the hit count. target must have a BattleChara, because
    /// its model position is read before any shape is chosen.
    /// </summary>
    public static int bt_hani_flag_SET(Vector3 targetPos, SB_PARA actor, SB_PARA target, EMC_HANI range, int rangeLevel, int option, GameObject2 marker)
    {
        int count = 0;
        int type = bt_hani_type(range);
        BattleChara chara = bt_BattleChara(target);
        Vector3 pos = targetPos;
        Vector3 charaPos = chara.GetModel().GetPos();
        // Both points are flattened to y = 0, so the aim direction and the hit shapes lie in the
        // ground plane.
        charaPos.y = 0f;
        pos.y = 0f;
        // rangeLevel is replaced by the value bt_rhani_fill gives for this range before any size
        // is derived.
        rangeLevel = bt_rhani_fill(range, rangeLevel);
        if (type == 0)
        {
            // Type 0 covers whole groups, so no marker is shown.
            count += bt_hani_flag_ALL(actor, target, range, option);
        }
        else if (type == 1)
        {
            if (marker != null)
            {
                marker.SetVisible(true, false);
                marker.SetPos(charaPos);
                // The marker covers the target's model, scaled by its AssignSize with z and x
                // swapped into the x and z slots.
                marker.SetScl(chara.AssignSize.z, chara.AssignSize.y, chara.AssignSize.x);
            }
            count += bt_hani_flag_ONE(actor, target, range, option);
        }
        else if (type == 2)
        {
            // Type 2 is a wedge opening from pos. frame grows by 0.52 per level from 8, so level
            // 100 gives 60. It serves both as the marker's animation frame and as the wedge's full
            // width in degrees.
            float frame = 8f + 0.52f * (float)rangeLevel;
            float rot;
            Vector3 dir = pos - charaPos;
            rot = math.Atan2Rad(dir.x, dir.z) + 1.57f;
            if (marker != null)
            {
                marker.SetVisible(true, false);
                marker.SetPos(pos);
                marker.SetScl(15f, 1f, 15f);
                rot = math.Atan2Rad(dir.x, dir.z) + 1.57f;
                marker.SetRotY(rot);
                marker.SetFrame(frame);
            }
            if (frame > 0f)
            {
                // 0.008722222 is 3.14 / 360, so halfAngle is half of frame degrees in radians.
                // frame 60 gives about 0.523, a 30-degree half width.
                float halfAngle = 0.008722222f * frame;
                // The marker faces atan2 + 1.57. The hit test uses 6.28 minus that value as the
                // angle whose cos and sin give the x and z of the wedge's centre line.
                rot = 6.28f - (math.Atan2Rad(dir.x, dir.z) + 1.57f);
                Vector3 p0;
                Vector3 p1;
                Vector3 p2;
                Vector3 p3;
                // The wedge goes out as four points: apex p0 at pos, p1 and p3 1000 units out
                // along each edge, and p2 10000 units out on the centre line.
                p0 = pos;
                p0.y = (p1.y = (p2.y = (p3.y = 0f)));
                p1.x = pos.x + math.CosRad(rot - halfAngle) * 1000f;
                p1.z = pos.z + math.SinRad(rot - halfAngle) * 1000f;
                p2.x = pos.x + math.CosRad(rot) * 10000f;
                p2.z = pos.z + math.SinRad(rot) * 10000f;
                p3.x = pos.x + math.CosRad(rot + halfAngle) * 1000f;
                p3.z = pos.z + math.SinRad(rot + halfAngle) * 1000f;
                count += bt_hani_flag_4P(actor, range, option, p0, p1, p2, p3, -1);
            }
        }
        else if (type == 3)
        {
            // Type 3 is a circle around the target's ground position. The radius, 0.3 + 0.007 per
            // level, is the marker scale, and five times it is the hit radius; level 100 gives 1.0
            // and a hit radius of 5.
            float radius = 0.3f + 0.0069999998f * (float)rangeLevel;
            count += bt_hani_flag_EN(charaPos, actor, range, option, radius * 5f);
            if (marker != null)
            {
                marker.SetVisible(true, false);
                // The position is read again because charaPos had its y zeroed above; this way the
                // marker sits at the model's real height.
                charaPos = chara.GetModel().GetPos();
                marker.SetPos(charaPos);
                marker.SetScl(radius, 1f, radius);
            }
        }
        else if (type == 4)
        {
            // Type 4 is a straight band starting at pos. width, (0.1 + 0.01 per level) / 2, scales
            // the marker, and five times it is the half-width of the hit band; level 100 gives
            // 0.55 and 2.75.
            float width = (0.1f + 0.01f * (float)rangeLevel) * 0.5f;
            Vector3 dir = pos - charaPos;
            if (marker != null)
            {
                marker.SetVisible(true, false);
                marker.SetPos(pos);
                marker.SetScl(30f, 1f, width);
                marker.SetRotY(math.Atan2Rad(dir.x, dir.z) + 1.57f);
            }
            // Same angle conversion as the wedge, giving forward as the unit direction on the
            // ground.
            float angle = 6.28f - (math.Atan2Rad(dir.x, dir.z) + 1.57f);
            Vector3 forward = default(Vector3);
            forward.x = math.CosRad(angle);
            forward.z = math.SinRad(angle);
            forward.y = 0f;
            // sideVec is forward turned a quarter turn in the x-z plane, then scaled to the band's
            // half-width.
            Vector3 sideVec = default(Vector3);
            sideVec.x = forward.z;
            sideVec.z = 0f - forward.x;
            sideVec.y = 0f;
            sideVec *= width * 5f;
            // The four corners form a rectangle 10000 long from pos, taken in order around its
            // edge: out along one side, across the far end, then back along the other.
            Vector3 p0 = pos + sideVec;
            Vector3 p1 = pos + sideVec + forward * 10000f;
            Vector3 p2 = pos - sideVec + forward * 10000f;
            Vector3 p3 = pos - sideVec;
            count += bt_hani_flag_4P(actor, range, option, p0, p1, p2, p3, -1);
        }
        return count;
    }

    /// <summary>
    /// Measures the gap on one axis from a box (minEdge to maxEdge around center) to a wall of
    /// thickness wallSize centred at wall, and keeps the smaller gap on that side. A wall at or
    /// before center is on the minus side; otherwise it is on the plus side. A negative gap means
    /// overlap, and a stored 99999 counts as unset and is always replaced.
    /// </summary>
    public static void __PosiCalc(float center, float wall, float maxEdge, float minEdge, ref float plusDist, ref float minusDist, float wallSize)
    {
        float dist;
        if (wall <= center)
        {
            // Example: box 4 to 6 around 5, wall at 1 with size 2. The gap is 4 - (1 + 1) = 2, and
            // it goes into minusDist if smaller.
            dist = minEdge - (wall + wallSize * 0.5f);
            if (dist < minusDist || minusDist == 99999f)
            {
                minusDist = dist;
            }
        }
        else
        {
            // Example: the same box with a wall at 10 of size 2. The gap is 10 - 1 - 6 = 3.
            dist = wall - wallSize * 0.5f - maxEdge;
            if (dist < plusDist || plusDist == 99999f)
            {
                plusDist = dist;
            }
        }
    }

    /// <summary>
    /// Starts from the negated z of the side's area origin. It lowers that to each live monster's
    /// edge on that side, pos.z minus half its AssignSize x, and returns the smallest value found.
    /// </summary>
    public static float MonsterZMAX(int side)
    {
        int start = 13;
        int end = 23;
        float zMax = 0f - bt_area_param.ene_area[side].pos_z;
        for (int n = start; n < end; n++)
        {
            if (btl_para[n].id != 0 && bt_work.act[n].chara != null && btl_para[n].seizon != 0)
            {
                // A unit's side is 1 when bit 64 of its flag is set and 0 otherwise, matching the
                // side argument.
                int paraSide = (btst(btl_para[n].flag, 64u) ? 1 : 0);
                if (side == paraSide)
                {
                    float z = bt_work.act[n].pos.z - bt_work.act[n].chara.AssignSize.x * 0.5f;
                    if (z < zMax)
                    {
                        zMax = z;
                    }
                }
            }
        }
        return zMax;
    }

    /// <summary>
    /// Returns the tallest AssignSize y among live monsters on side whose layer is 0, but never
    /// less than 2.
    /// </summary>
    public static float MonsterLayer1Height(int side)
    {
        float height = 2f;
        int start = 13;
        for (int end = 23, n = start; n < end; n++)
        {
            // Slots with monster number -1 are skipped before a GDCMonData is built for them.
            if (btl_para[n].no == -1)
            {
                continue;
            }
            GDCMonData monData = new GDCMonData(btl_para[n].no);
            int layer = bt_getLayer(monData);
            if (layer == 0 && btl_para[n].id != 0 && bt_work.act[n].chara != null && btl_para[n].seizon != 0)
            {
                BattleChara chara = bt_work.act[n].chara;
                int paraSide = (btst(btl_para[n].flag, 64u) ? 1 : 0);
                float charaHeight = chara.AssignSize.y;
                if (side == paraSide && height < charaHeight)
                {
                    height = charaHeight;
                }
            }
        }
        return height;
    }

    /// <summary>
    /// Moves layer-1 monsters and units with syori_no 42 to their height. 42 goes straight to 15;
    /// the rest go toward their side's MonsterLayer1Height. A rate of 1 or more snaps; a smaller
    /// rate blends, so rate 0.25 with height 6 and current y 2 gives 6 x 0.25 + 2 x 0.75 = 3. A
    /// non-negative index updates only that slot; a negative one updates all slots 13 to 22.
    /// </summary>
    public static void MonsterLayer1Move(float rate, int index)
    {
        float[] heights = new float[2] { 2f, 2f };
        float keep = 1f - rate;
        // Side heights are taken once, from layer-0 units only, so the layer-1 units moved here do
        // not change them.
        heights[0] = MonsterLayer1Height(0);
        heights[1] = MonsterLayer1Height(1);
        int start = 13;
        int end = 23;
        if (index >= 0)
        {
            if (btl_para[index].no == -1)
            {
                return;
            }
            GDCMonData monData = new GDCMonData(btl_para[index].no);
            int layer = bt_getLayer(monData);
            // Units that are neither on layer 1 nor have syori_no 42 stay where they are.
            if (layer != 1 && btl_para[index].syori_no != 42)
            {
                return;
            }
            int side = (btst(btl_para[index].flag, 64u) ? 1 : 0);
            BT_ACT act = bt_work.act[index];
            if (act.para.syori_no == 42)
            {
                act.pos.y = 15f;
            }
            else if (rate >= 1f)
            {
                act.pos.y = heights[side];
            }
            else
            {
                act.pos.y = heights[side] * rate + act.pos.y * keep;
            }
            // The new act.pos is passed to the model with SetPos.
            act.chara.SetPos(act.pos);
            return;
        }
        for (int n = start; n < end; n++)
        {
            if (btl_para[n].no == -1)
            {
                continue;
            }
            GDCMonData monData = new GDCMonData(btl_para[n].no);
            int layer = bt_getLayer(monData);
            if (layer != 1 && btl_para[n].syori_no != 42)
            {
                continue;
            }
            int side = (btst(btl_para[n].flag, 64u) ? 1 : 0);
            BT_ACT act = bt_work.act[n];
            if (act.para.syori_no == 42)
            {
                act.pos.y = 15f;
            }
            else if (rate >= 1f)
            {
                act.pos.y = heights[side];
            }
            else
            {
                act.pos.y = heights[side] * rate + act.pos.y * keep;
            }
            act.chara.SetPos(act.pos);
        }
    }

    /// <summary>
    /// Sorts a range into the shape bt_hani_flag_SET uses: 0 for a whole group, 1 for a single
    /// unit, 2 for a wedge, 3 for a circle and 4 for a band. Unlisted ranges fall back to 1, the
    /// same as the explicit single list.
    /// </summary>
    public static int bt_hani_type(EMC_HANI range)
    {
        int type = 1;
        switch (range)
        {
            case EMC_HANI.RNG_OGI_S:
            case EMC_HANI.RNG_OGI_L:
            case EMC_HANI.RNG_OGI_C:
            case EMC_HANI.RNG_OGI_S2:
            case EMC_HANI.RNG_OGI_L2:
            case EMC_HANI.RNG_OGI_L3:
                type = 2;
                break;
            case EMC_HANI.RNG_EN_S:
            case EMC_HANI.RNG_EN_L:
            case EMC_HANI.RNG_EN_C:
            case EMC_HANI.RNG_EN_LL:
            case EMC_HANI.RNG_EN_LL2:
            case EMC_HANI.RNG_EN_3:
            case EMC_HANI.RNG_EN_4:
            case EMC_HANI.RNG_EN_5:
            case EMC_HANI.RNG_EN_6:
            case EMC_HANI.RNG_EN_7:
            case EMC_HANI.RNG_EN_8:
            case EMC_HANI.RNG_EN_10:
            case EMC_HANI.RNG_TONARI:
                type = 3;
                break;
            case EMC_HANI.RNG_KANTU_S:
            case EMC_HANI.RNG_KANTU_L:
            case EMC_HANI.RNG_KANTU_C:
            case EMC_HANI.RNG_KANTU_S2:
                type = 4;
                break;
            case EMC_HANI.RNG_ENEMY_1:
            case EMC_HANI.RNG_ENEMY_2:
            case EMC_HANI.RNG_ENEMY_3:
            case EMC_HANI.RNG_ENEMY_4:
            case EMC_HANI.RNG_ENEMY_8:
            case EMC_HANI.RNG_ENEMY_12:
            case EMC_HANI.RNG_RENSYA_2:
            case EMC_HANI.RNG_RENSYA_3:
            case EMC_HANI.RNG_RENSYA_4:
            case EMC_HANI.RNG_RENSYA_5:
            case EMC_HANI.RNG_RENSYA_6:
            case EMC_HANI.RNG_CAR:
            case EMC_HANI.RNG_SIDE_1:
            case EMC_HANI.RNG_SIDE_SELF:
            case EMC_HANI.RNG_SIDE_OTHER:
            case EMC_HANI.RNG_JIBUN_IGAI_1:
            case EMC_HANI.RNG_HEN_NA:
            case EMC_HANI.RNG_MMS_LVUP_SE:
                type = 1;
                break;
            case EMC_HANI.RNG_ENEMY_ALL:
            case EMC_HANI.RNG_ENEMY_ALL_R:
            case EMC_HANI.RNG_ENEMY_ALL_O:
            case EMC_HANI.RNG_ENEMY_ALL2:
            case EMC_HANI.RNG_ENEMY_ALL3:
            case EMC_HANI.RNG_ENEMY_ALL4:
            case EMC_HANI.RNG_ENEMY_ALL_A:
            case EMC_HANI.RNG_GEIGEKI:
            case EMC_HANI.RNG_ALL:
            case EMC_HANI.RNG_SIDE_ALL:
            case EMC_HANI.RNG_JIBUN_IGAI:
            case EMC_HANI.RNG_ALL_SYANAI:
            case EMC_HANI.RNG_ENEMY_ALL_RAND:
            case EMC_HANI.RNG_CAR_SELF:
            case EMC_HANI.RNG_HANSYA:
            case EMC_HANI.RNG_SIDE_ALL2:
            case EMC_HANI.RNG_ENEMY_ALL_M:
                type = 0;
                break;
        }
        return type;
    }

    /// <summary>
    /// Builds the display name for slot index. Slots below 13 use the character's own name and
    /// never a suffix. Slots 13 to 22 use the monster table name and may add a letter suffix. An
    /// index of 23 or more yields an error text, and a slot without a BattleChara yields an empty
    /// string.
    /// </summary>
    public static string BattleGetName(int index, bool withSuffix, int monsterNo)
    {
        string name = null;
        if (index < 13)
        {
            withSuffix = false;
        }
        if (index >= 23)
        {
            name = string.Format("err BattleGetName({0})", index);
        }
        else
        {
            SB_PARA para = btl_para[index];
            BattleChara chara = bt_BattleChara(para);
            if (chara != null)
            {
                int nameNo;
                // A unit whose no differs from ori_no is named after ori_no. Otherwise a nonzero
                // monsterNo overrides ori_no.
                if (para.ori_no != para.no)
                {
                    nameNo = para.ori_no;
                }
                else
                {
                    int no;
                    if (monsterNo != 0)
                    {
                        no = monsterNo;
                    }
                    else
                    {
                        no = para.ori_no;
                    }
                    nameNo = no;
                }
                // The suffix needs withSuffix, a nonzero count for the unit's syubetu_grp in
                // DATA.in_mons, and syubetu_id of 0 or more.
                if (withSuffix && DATA.in_mons[(int)para.syubetu_grp].cnt > 0 && para.syubetu_id >= 0)
                {
                    // 65313 is U+FF21, the full-width letter A, so syubetu_id 0 gives Ａ, 1 gives Ｂ
                    // and so on.
                    char suffix = (char)(65313 + para.syubetu_id);
                    name = ((index >= 13) ? string.Format("{0}{1}", new GDCMonData(nameNo).Name(), suffix) : string.Format("{0}{1}", chara.GetName(), suffix));
                }
                else
                {
                    name = ((index >= 13) ? new GDCMonData(nameNo).Name() : chara.GetName());
                }
            }
            else
            {
                name = string.Empty;
            }
        }
        return name;
    }

    /// <summary>
    /// Boards or unboards party units and their vehicles for cmd. Phase 0 runs both stages, phase 1
    /// only the state stage (flags, noriori, visibility, move setup) and phase 2 only the position
    /// stage; any other phase only clears the flags below. In the position stage, move animates
    /// units between their own and their vehicle's keep_pos, and wait runs bt_update until those
    /// animations end. Without move, every unit is snapped into place.
    /// </summary>
    public static void bt_raid_change(EPLCMD cmd, SB_PARA para, bool move = false, bool wait = true, int phase = 0)
    {
        Debug.LogWarning((object)"#bt_raid_change");
        bool rideCmd = false;
        bool boarding = false;
        bool alighting = false;
        bool forced = false;
        // NORU and NORU2 board; ORIRU, ORIRU2 and ORIRU4 unboard; ORIRU3 is a forced unboarding.
        // For any other cmd, the current noriori state decides instead.
        switch (cmd)
        {
            case EPLCMD.EPLC_NORU:
            case EPLCMD.EPLC_NORU2:
                rideCmd = (boarding = true);
                break;
            case EPLCMD.EPLC_ORIRU:
            case EPLCMD.EPLC_ORIRU2:
            case EPLCMD.EPLC_ORIRU4:
                rideCmd = (alighting = true);
                break;
            case EPLCMD.EPLC_ORIRU3:
                rideCmd = (alighting = true);
                forced = true;
                // ORIRU3 swaps para for the vehicle entry it is linked to, so the rest of the
                // method works on that vehicle rather than the rider.
                para = btl_para[(int)para._tank_i];
                break;
        }
        // Bits 100664832 are cleared on slots 0 to 12 before anything else, whatever the phase.
        for (int n = 0; n < 13; n++)
        {
            bclr(ref btl_para[n].flag, 100664832u);
        }
        if (phase == 0 || phase == 1)
        {
            // A para in slots 0 to 8 is handled as a rider. Any other slot is handled as a vehicle
            // whose matching players get off.
            if (para.id <= 9)
            {
                int tankIndex = para._tank_i;
                int riders = 0;
                bset(ref para.flag, 512u);
                // The rider is left alone unless it is linked to a vehicle that para_sibou does
                // not report.
                if (tankIndex >= 0 && !para_sibou(btl_para[tankIndex]))
                {
                    // Unboarding happens on an unboard command, or on a non-ride command while the
                    // unit is already riding.
                    if (alighting || (!rideCmd && para.noriori != 0))
                    {
                        SB_PARA tank = btl_para[tankIndex];
                        // noriori is cleared before the count, so the unboarding unit is not
                        // counted among the riders left.
                        para.noriori = 0;
                        // Counts the present players in slots 0 to 3 who still ride this vehicle.
                        for (int pl = 0; pl < 4; pl++)
                        {
                            if (DATA.in_player[pl].no >= 0 && btl_para[pl]._tank_i == tankIndex && btl_para[pl].noriori != 0)
                            {
                                riders++;
                            }
                        }
                        bt_chara_visible(para, true);
                        // With no rider left, the vehicle gets bit 128 and a 10-frame move after a
                        // 6-frame wait. pos2 and draw_pos are set to keep_pos, and pos is 5 units
                        // further along x.
                        if (riders < 1)
                        {
                            bset(ref tank.flag, 128u);
                            BT_ACT tankAct = bt_work.act[tank.id - 1];
                            bset(ref tank.flag, 139520u);
                            tank.move_start_wait = 6;
                            tank.move_frame = 0;
                            Vector3 startPos = tankAct.keep_pos;
                            tankAct.pos2 = tankAct.keep_pos;
                            tankAct.draw_pos = tankAct.pos2;
                            startPos.x += 5f;
                            tankAct.pos = startPos;
                            tank.move_frame_end = 10;
                        }
                    }
                    else if (boarding || (!rideCmd && tankIndex >= 0 && !para_sibou(para)))
                    {
                        // Boarding happens on a board command, or on a non-ride command while
                        // para_sibou does not report the rider. The rider is hidden here unless
                        // both move and wait are set.
                        if (!move || !wait)
                        {
                            bt_chara_visible(para, false);
                        }
                        SB_PARA tank = btl_para[tankIndex];
                        SB_PARA rider = para;
                        byte rideType;
                        // noriori records the riding mode: 2 for a vehicle of type 2, otherwise 1.
                        if (tank.type == 2)
                        {
                            rideType = 2;
                        }
                        else
                        {
                            rideType = 1;
                        }
                        rider.noriori = rideType;
                        // The wait loop below clears bit 33554432 on the vehicle again.
                        bset(ref tank.flag, 33554432u);
                        // A vehicle carrying bit 128 is brought back. Its model is placed 10 units
                        // along x from keep_pos, pos and draw_pos are set to keep_pos, and a
                        // 10-frame move is set up.
                        if (btst(tank.flag, 128u))
                        {
                            BT_ACT tankAct = bt_work.act[tank.id - 1];
                            bset(ref tank.flag, 8448u);
                            tank.move_start_wait = 0;
                            tank.move_frame = 0;
                            tankAct.pos = tankAct.keep_pos;
                            tankAct.draw_pos = tankAct.pos;
                            Vector3 startPos = tankAct.keep_pos;
                            startPos.x += 10f;
                            tankAct.pos2 = startPos;
                            tank.move_frame_end = 10;
                            tankAct.chara.SetPos(tankAct.pos2);
                        }
                        // Either way, the vehicle ends up visible and without bit 128.
                        bt_chara_visible(tank, true);
                        bclr(ref tank.flag, 128u);
                    }
                }
            }
            else
            {
                // Every present player whose DATA.in_player tank matches this vehicle's monster
                // number gets off. On a forced unboarding, only those currently riding get off.
                Debug.Log((object)"#KURUMA TAIHA");
                int tankActIndex = para.id - 1;
                int tankNo = para.no;
                for (int pl = 0; pl < 4; pl++)
                {
                    if (DATA.in_player[pl].no < 0)
                    {
                        continue;
                    }
                    bool getOff = false;
                    if (forced)
                    {
                        if (DATA.in_player[pl].tank == tankNo && btl_para[pl].noriori != 0)
                        {
                            getOff = true;
                        }
                    }
                    else if (DATA.in_player[pl].tank == tankNo)
                    {
                        getOff = true;
                    }
                    if (getOff)
                    {
                        BattleChara chara = bt_BattleChara(btl_para[pl]);
                        if (chara != null)
                        {
                            Debug.Log((object)("#KURUMA ORIRU :" + pl));
                            BT_ACT tankAct = bt_work.act[tankActIndex];
                            // The player takes the vehicle model's position, saved as its
                            // keep_pos, and the vehicle's y rotation, then plays animation 103
                            // once.
                            bt_work.act[pl].keep_pos = tankAct.chara.GetModel().GetPos();
                            chara.SetPos(tankAct.chara.GetModel().GetPos());
                            chara.SetRot(0f, tankAct.chara.Rot.y, 0f);
                            bt_paty_stay_set(btl_para[pl], true, false);
                            chara.SetAnim(103, AnimMode.ANIM_MODE_ONETIME);
                            bt_chara_visible(btl_para[pl], true);
                            // With bit 0x20000 of the vehicle's flag2 set, the animation jumps
                            // straight to its last frame.
                            if ((tankAct.para.flag2 & 0x20000) != 0)
                            {
                                int endFrame = chara.GetModel().GetEndFrame();
                                chara.GetModel().SetFrame(endFrame);
                            }
                            btl_para[pl].noriori = 0;
                        }
                    }
                }
                BattleChara tankChara = bt_BattleChara(btl_para[tankActIndex]);
                // On a forced unboarding the vehicle stays. It is flagged and set to move 5 units
                // along x after 6 frames, with a random spin of up to 0.3 on each axis; its
                // current y rotation is kept in shot_rot.
                if (forced)
                {
                    SB_PARA tank = btl_para[tankActIndex];
                    BT_ACT act = bt_work.act[tank.id - 1];
                    bset(ref tank.flag, 172416u);
                    bset(ref tank.flag2, 2048u);
                    tank.move_start_wait = 6;
                    tank.move_frame = 0;
                    Vector3 startPos = act.keep_pos;
                    act.move3_size = 2f;
                    act.pos2 = act.keep_pos;
                    act.draw_pos = act.pos2;
                    startPos.x += 5f;
                    act.pos = startPos;
                    act.rot_mv.x = randf(-0.3f, 0.3f);
                    act.rot_mv.y = randf(-0.3f, 0.3f);
                    act.rot_mv.z = randf(-0.3f, 0.3f);
                    tank.move_frame_end = 10;
                    act.shot_rot = act.chara.Rot.y;
                }
                else
                {
                    // Otherwise the vehicle is hidden and given bit 128. Effect EFH(17) is spawned
                    // at half its Hit1Size height unless flag2 has bit 0x20000.
                    if ((btl_para[tankActIndex].flag2 & 0x20000) == 0)
                    {
                        Vector3 effectPos = tankChara.GetModel().GetPos();
                        effectPos.y += tankChara.Hit1Size.y * 0.5f;
                        BattleScene.CreateEffect(EFH(17), effectPos, AnimMode.ANIM_MODE_ONETIME, null, null);
                    }
                    bt_chara_visible(btl_para[tankActIndex], false);
                    bset(ref btl_para[tankActIndex].flag, 128u);
                }
            }
        }
        // The position stage runs only for phase 0 or 2.
        if (phase != 0 && phase != 2)
        {
            return;
        }
        // Every occupied slot 0 to 8 is first reset to its keep_pos.
        for (int n = 0; n < 9; n++)
        {
            if (btl_para[n].id != 0)
            {
                BT_ACT act = bt_work.act[n];
                act.pos = act.keep_pos;
            }
        }
        if (move)
        {
            for (int n = 0; n < 9; n++)
            {
                if (btl_para[n].id == 0)
                {
                    continue;
                }
                BattleChara chara = bt_BattleChara(btl_para[n]);
                BT_ACT act = bt_work.act[n];
                // Only units carrying bit 512 or 1024 are animated; the state stage sets 512 on
                // the rider it handled.
                if (!btst(btl_para[n].flag, 1536u))
                {
                    continue;
                }
                if (btl_para[n]._tank_i >= 0 || btst(btl_para[n].flag, 1536u))
                {
                    // A rider moves from its own slot to its vehicle (start n, end the vehicle
                    // slot). A unit that is not riding moves from the vehicle's keep_pos to its
                    // own slot.
                    if (btl_para[n].noriori != 0)
                    {
                        act.draw_pos = bt_work.act[n].pos;
                        act.start = n;
                        act.end = btl_para[n]._tank_i;
                    }
                    else
                    {
                        valnetor.GDTank tankData = new valnetor.GDTank((int)DATA.in_player[n].tank);
                        if (tankData.soubi_parts[0].DummyByte >= 100 && btst(btl_para[n].flag, 1024u))
                        {
                            act.start = btl_para[n]._tank_i;
                            act.end = n;
                            act.draw_pos = bt_work.act[act.start].keep_pos;
                        }
                        else
                        {
                            act.start = btl_para[n]._tank_i;
                            act.end = n;
                            act.draw_pos = bt_work.act[act.start].keep_pos;
                        }
                    }
                    // Nothing is animated when draw_pos and the end position already share x and
                    // z.
                    Vector3 endPos = bt_work.act[act.end].pos;
                    if (act.draw_pos.x != endPos.x || act.draw_pos.z != endPos.z)
                    {
                        if (n < 9)
                        {
                            // A unit that para_sibou reports is turned and left with idle
                            // animation 103; others play animation 104 once.
                            if (para_sibou(act.para))
                            {
                                bt_chara_rot(act.para, 1.57075f);
                                chara.SetIdleAnimNo(103);
                                chara.SetIdleAnim(AnimMode.ANIM_MODE_DEFAULT);
                            }
                            else
                            {
                                chara.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
                            }
                            // The move runs from frame 0 to the animation's end frame, stored as a
                            // byte. Bit 256 marks the unit as moving, and the model starts at the
                            // start slot's keep_pos.
                            act.para.move_frame = 0;
                            act.para.move_frame_end = (byte)chara.GetModel().GetEndFrame();
                            bset(ref act.para.flag, 256u);
                            chara.SetPos(bt_work.act[act.start].keep_pos);
                        }
                    }
                }
            }
            // Blocks here, calling bt_update until none of the first 13 actors has bit 256, then
            // calls it once more. While scanning, it clears bit 33554432 on slots before the first
            // moving one.
            if (wait)
            {
                bool moving = true;
                while (moving)
                {
                    moving = false;
                    for (int n = 0; n < 13; n++)
                    {
                        BT_ACT act = bt_work.act[n];
                        if (btst(act.para.flag, 256u))
                        {
                            moving = true;
                            break;
                        }
                        if (btst(btl_para[n].flag, 33554432u))
                        {
                            bclr(ref btl_para[n].flag, 33554432u);
                        }
                    }
                    if (moving)
                    {
                        bt_update();
                    }
                }
                bt_update();
            }
            bt_tank_smoke_update(true);
            return;
        }
        // Without move, each occupied slot 0 to 12 is snapped into place: a rider to its vehicle's
        // keep_pos, any other unit to its own.
        for (int n = 0; n < 13; n++)
        {
            if (btl_para[n].id != 0)
            {
                BattleChara chara = bt_BattleChara(btl_para[n]);
                if (btl_para[n].noriori != 0)
                {
                    chara.SetPos(bt_work.act[btl_para[n]._tank_i].keep_pos);
                }
                else
                {
                    chara.SetPos(bt_work.act[n].keep_pos);
                }
            }
        }
        bt_tank_smoke_update(true);
    }
}
