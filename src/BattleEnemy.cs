/*
 * Builds and runs a monster's battle model together with its floating status board. The
 * constructor reads the monster table, scales the hit box and the assign box, and picks a small,
 * middle or large HP gauge. UpdateStatus is called repeatedly: it toggles the hit collider, drains
 * queued damage into the displayed HP and places the board on screen. SetDmg feeds damage into
 * that queue. SetParaIdx picks the btl_para entry that UpdateStatus reads and fills the displayed
 * HP to maximum, so it has to run before damage is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using valnetor;

class BattleEnemy : BattleChara {
    private const float DMG_STEP_DIV = 5f;
    private ControlEnemy ControlEnemy_obj;

    private GameObjectUI hpTextBoard;
    private GameObject2 hplabel;
    private GameObject2 goIconAp;
    private GameObject2 playerIcon;
    private Text name_hpLabel;
    /// <summary>
    /// HP value shown by the gauge. It is drained step by step by UpdateStatus and kept between the
    /// real HP and the maximum by SetDamage.
    /// </summary>
    private float _hp;
    /// <summary>
    /// Pending damage entries. Only the front entry is drained, one step per UpdateStatus call.
    /// </summary>
    private List<UI_DMG> dmg_que;
    private int partyIdx;
    private BoxCollider hitCollider;
    private int monId;
    private int sizeType1_2_3;

	public BattleEnemy(int monId, string assetPath) : base(assetPath, false, false, false)
    {
        ControlEnemy_obj = GetModel().AddComponent<ControlEnemy>();
        ControlEnemy_obj.Init(GetModel());
        this.monId = monId;
        mot = -1;
        type = TYPE.TYPE_ENEMY;
        var data = new GDCMonData(monId);
        var ma = bt_toujouanim(data.Toujyou_type);
        // When the entry and idle motions are the same, the enemy loops that motion from the
        // start, beginning at a frame chosen by randi from the clip's end frame. Otherwise it
        // plays the entry motion once and then uses mot2 as its idle.
        if(ma.mot1 == ma.mot2) {
            SetAnimNo(ma.mot1, AnimMode.ANIM_MODE_LOOP);
            SetIdleAnimNo(ma.mot1);
            GetModel().SetFrame(randi(GetModel().GetEndFrame()));
			toujyou_f++;
		}
        else {
            SetAnimNo(ma.mot1, AnimMode.ANIM_MODE_ONETIME);
            SetIdleAnimNo(ma.mot2);
        }
        // The table size is a percentage, so a Size of 150 passes 1.5 to KyodaikaSet. The returned
        // factor scales the hit box, the assign box and the model.
        var size = KyodaikaSet(data.Kyodaika, data.Size * 0.01f);
        var apSize = size * CalcApRatio(data.Size);
        //アサインの当たり座標
        Hit1BoneIdx = GetModel().FindObject("Hit1");
        GetModel().GetMeshBox("Hit1", ref Hit1Pos, ref Hit1Size);
        Hit1Pos *= size;
        Hit1Size *= size;
        // Minimums keep the hit box at least 1 tall and centred at least 0.5 up, even for very
        // small monsters.
        if (Hit1Size.y < 1f) { Hit1Size.y = 1f; }
        if (Hit1Pos.y < 0.5f) { Hit1Pos.y = 0.5f; }
        // The radius is the length of the size vector, so a size of (1,2,1) gives sqrt(6), about
        // 2.45. The XZ radius drops y and gives sqrt(2), about 1.41.
        Hit1Radius = Hit1Size.magnitude;
        Hit1RadiusSquare = Hit1Radius * Hit1Radius;
		Vector3 s = Hit1Size;
		s.y = 0;
        Hit1RadiusXZ = s.magnitude;
        Hit1RadiusSquareXZ = Hit1RadiusXZ * Hit1RadiusXZ;
        // The sum is taken before the assign box is scaled, so the gauge size depends on the
        // unscaled table box.
        float sizeAdd = AssignSize.x + AssignSize.y + AssignSize.z;
        AssignSizeMax *= apSize;
        AssignSize *= apSize;

        // Logs which of the Hit1 and Attack1 bones is missing, shown as a mark next to each name.
        if(Hit1BoneIdx == null || Attack1BoneIdx == null) {
            NN_ASSERTMSG(false, "mons err (Assign/Hit1/Attack1): " + assetPath);
            Debug.LogError("mons err /Hit1(" + (Hit1BoneIdx ? "◯" : "✕") + ")/Attack1("
                + (Attack1BoneIdx ? "◯" : "✕") + "):" + assetPath);
        }

        SetScale(size, size, size);
        // Without a Hit1 bone, the model is stretched four times in height.
        if (Hit1BoneIdx == null) {
            SetScale(size, size * 4f, size);
        }
        if (Hit1BoneIdx != null) {
            hitCollider = Hit1BoneIdx.AddComponent<BoxCollider>();
        }

        hpTextBoard = new GameObjectUI((GameObject)Object.Instantiate(BattleMMS.m_ui_ezstatus));
        if (hpTextBoard != null) {
            name_hpLabel = Text.Find(hpTextBoard, "pop_ezname");
            if (name_hpLabel != null)
				name_hpLabel.SetText(data.Name());

            GameObject go = hpTextBoard.FindObject("ez_status");
            if (go != null) {
                playerIcon = new GameObject2(go);
            }
			go = hpTextBoard.FindObject("sp_status_iconkuruma");
            if (go != null) {
                goIconAp = new GameObject2(go);
            }
            GameObject2 gaugeSizeSmall = null, gaugeSizeMiddle = null, gaugeSizeLarge = null;

            // All three gauges are hidden first. Only the one chosen from sizeAdd below is shown.
            go = hpTextBoard.FindObject("gauge_ezhpS");
            if (go != null) {
                gaugeSizeSmall = new GameObject2(go);
                if(gaugeSizeSmall != null)
					gaugeSizeSmall.SetVisible(false);
            }
			go = hpTextBoard.FindObject("gauge_ezhpM");
            if (go != null) {
                gaugeSizeMiddle = new GameObject2(go);
                if(gaugeSizeMiddle != null)
					gaugeSizeMiddle.SetVisible(false);
            }
			go = hpTextBoard.FindObject("gauge_ezhpL");
            if (go != null) {
                gaugeSizeLarge = new GameObject2(go);
                if(gaugeSizeLarge != null)
					gaugeSizeLarge.SetVisible(false);
            }

            var apInt = sizeAdd;
            // Example: an assign box of (2,3,2) sums to 7 and takes the small gauge. A sum of 10
            // takes the middle gauge, and anything above 17.84 takes the large one. hplabel
            // becomes the main bar inside the chosen gauge.
            if(apInt <= 7.91f) {
                if(gaugeSizeSmall != null) {
                    gaugeSizeSmall.SetVisible(true);
					go = gaugeSizeSmall.FindObject("gauge_ezhp_main_S");
                    if (go != null) {
                        hplabel = new GameObject2(go);
                    }
                }
            }
            else if(apInt <= 17.84f) {
                if(gaugeSizeMiddle != null) {
                    gaugeSizeMiddle.SetVisible(true);
					go = gaugeSizeMiddle.FindObject("gauge_ezhp_main_M");
                    if (go != null) {
                        hplabel = new GameObject2(go);
                    }
                }
            }
            else {
                if (gaugeSizeLarge != null) {
                    gaugeSizeLarge.SetVisible(true);
					go = gaugeSizeLarge.FindObject("gauge_ezhp_main_L");
                    if (go != null) { 
						hplabel = new GameObject2(go);
					}
                }
            }
            hpTextBoard.SetAnimClip("002", true);
            // The board starts hidden and is shown only when UpdateStatus finds a reason to show
            // it.
            hpTextBoard.SetVisible(false);
        }
        _hp = 0;
        dmg_que = new List<UI_DMG>();
        if (monId == 287) {
            GetModel().SetVisible(false, "ez805_tuxedo");
        }
    }

    private float CalcApRatio(int ap) {
        return 1.0f;
    }
    
    /// <summary>
    /// The model file comes from the monster's Pic1 entry. The enemy is turned a quarter turn about
    /// Y, the opposite way from BattlePc.Create.
    /// </summary>
    public static BattleEnemy Create(int sa_monId) {
        var data = new GDCMonData(sa_monId);
        var path = Enemy.GetFileName(data.Pic1);
        var spEnemy = new BattleEnemy(sa_monId, path);
        BattleScene.AddEnemyModel(spEnemy);
        spEnemy.SetRot(0, Mathf.PI * 0.5f, 0);
        spEnemy.LinkGraAdd(0, null, null, 0);
        var whiteFlag = false;
        if (whiteFlag) {
            spEnemy.GetModel().SetColorRGB(new Color(0f, 0f, 0f, 1.0f));
        }
        return spEnemy;
    }

    public static void Destroy(BattleEnemy spEnemy) {
        spEnemy.GetModel().Delete();
        if (spEnemy.hpTextBoard != null) {
            spEnemy.hpTextBoard.Delete();
           
        }
    }

    public override void Remove() {
        BattleScene.RemoveEnemyModel(this);
    }

    public int GetMonId() {
		return monId;
	}

	int GetSizeType() {
        return sizeType1_2_3;
    }

    static string GetName(int monId) {
        if (monId >= 0 && monId < DATA.MON_DATA.Length)
            return new GDCMonData(monId).Name();
        else {
            // Fallback name for ids outside the monster table.
            return "不明";
        }
    }

    public string GetName() {
        return GetName(GetMonId());
    }

    private Vector3 GetAttackNode(int idx, int sendbyte = 0) {
        // Default position, replaced by the world position of the Attack1 object when the model
        // has one.
        Vector3 node = new Vector3(0f, 0.7f, 1.3f);

        
        var model = GetModel();
        if (model != null) {
            var attack1 = model.FindObject("Attack1");
            if(attack1 != null) {
                node = attack1.transform.position;
            }
        }
        return node;
    }

    /// <summary>
    /// Raises the displayed HP to the real HP if it has fallen below it, and lowers it to the
    /// maximum if it has risen above it. It then sets the bar's X scale to the ratio of the two.
    /// With a maximum of 200 and a displayed 150, the bar is scaled to 0.75. A maximum of 0 leaves
    /// the bar untouched.
    /// </summary>
    void SetDamage(SB_PARA SBP) {
        uint MaxHp = SBP.hp_max2;

        if (_hp < SBP.hp)
            _hp = SBP.hp;
        else if (_hp > MaxHp) {
            _hp = MaxHp;
        }
        if (hplabel != null) {
            if (MaxHp > 0)
                hplabel.SetSclX(_hp / MaxHp);
        }
    }
    public void UpdateStatus() {
        var me = btl_para[partyIdx];
        // The collider is only ever turned off here: when the entry is not alive, or when bit 1 of
        // btl_flg is set. Turning it back on is left to SetHitEnable.
        if (me.seizon == 1) {
            bool flag = btst((uint)btl_flg, 1);
            if (flag && hitCollider != null)
                hitCollider.enabled = false;
        }
        else if (hitCollider != null)
			hitCollider.enabled = false;
        if(hpTextBoard != null) {
            // 0 keeps the board hidden, 1 means the player is touching this enemy's model, and 2
            // means damage is still draining.
            var statusFrame = 0; //STATUS_FRAME.SLEEP;
            var r = InputManager.GetTouchObj();
            var model = GetModel();
            if ((r != null) && (r == model.m_obj)) statusFrame = 1; //STATUS_FRAME.ENEMY_TARGET

            var dmgList = dmg_que.Count;
            // Each UI_DMG drains a fifth of its damage per call across five calls. For 100 damage,
            // the displayed HP drops by 20 five times. When more entries are waiting, the front
            // entry's remaining steps are applied at once and it is removed, so a backlog never
            // delays the next hit.
            if(dmgList > 0) {
                if(dmgList > 1) {
                    _hp -= dmg_que[0].m_dmg / 5.0f * dmg_que[0].m_cnt;
                    dmg_que[0].m_cnt = 1;
                }
                else {
                    _hp -= (dmg_que[0].m_dmg / 5.0f);
                }
                SetDamage(me);
                if(_hp > 0) {
                    if(--dmg_que[0].m_cnt <= 0)
                        dmg_que.RemoveAt(0);
                    statusFrame = 2; //STATUS_FRAME.ENEMY_DAMAGE_COUNT
                }
                else {
                    dmg_que.RemoveAt(0);
                }
            }
            if(statusFrame > 0) {
                if(!hpTextBoard.GetVisible()) {
                    var p2 = btl_para[partyIdx];
                    // When the board appears only because damage is draining, the icon and name
                    // stay hidden and only the gauge shows.
                    bool visible = statusFrame != 2 || false; //STATUS_FRAME.ENEMY_DAMAGE_COUNT
                    hpTextBoard.SetVisible(true);
                    playerIcon.SetVisible(visible);
                    name_hpLabel.SetVisible(visible);
                    if(visible) {
                        var status = BattleMMS.BTL_STATUS.NON;
                        var jyotai = p2.jyotai;
                        // The first matching condition group wins, and its enum value selects the
                        // icon's UV column.
                        if (btst(jyotai, 524290u))
                            status = BattleMMS.BTL_STATUS.MAHI;
                        else if (btst(jyotai, 1048584u))
							status = BattleMMS.BTL_STATUS.NERU;
						else if (btst(jyotai, 2097408u))
							status = BattleMMS.BTL_STATUS.RAN;
						else if (btst(jyotai, J_MOE_FLG))
							status = BattleMMS.BTL_STATUS.MOE;
						else if (btst(jyotai, J_HIE_FLG))
							status = BattleMMS.BTL_STATUS.HIE;
						else if (btst(jyotai, 67520512u)) status = BattleMMS.BTL_STATUS.DOKU;
                        goIconAp.SetUV((int)status, 0);
                    }
                    goIconAp.SetVisible(visible);
                    SetDamage(p2);
                }

                //HP UI
				var pos = GetModel().GetPos();
                pos.y += AssignSize.y; //新キャラは足元にあたり判定Nodeを0.1時点ではとってないので追加

                // The raised model position is turned into screen coordinates, converted to UI
                // position mode and lifted 60 units. Its height is then capped at 280 so the board
                // stays below that line.
                pos = GL.m_camera.camera.WorldToScreenPoint(pos);
                var testVec2 = InputManager.ChangePosMode(new Vector2(pos.x, pos.y), InputManager.POS_MODE.C_TO_RU);
                testVec2.y += 60;

                float XV_MAX = 280f;

                if (testVec2.y > XV_MAX)
                    testVec2.y = XV_MAX;
                hpTextBoard.SetPos(testVec2);
            }
            else if(hpTextBoard.GetVisible()) {
                hpTextBoard.SetVisible(false);
            }
        }
    }

    public void SetDmg(int dmg) {
        // Each hit starts a new five-step entry at the back of the queue.
        dmg_que.Add(new UI_DMG(dmg));
    }
    public void SetParaIdx(int idx) {
        partyIdx = idx;
        _hp = btl_para[partyIdx].hp_max2;
    }
    public void SetHitEnable(bool enable) {
        if (hitCollider != null)
			hitCollider.enabled = enable;
    }
    class UI_DMG {
        public int m_dmg;
        public int m_cnt;
        public UI_DMG(int dmg) {
            m_dmg = dmg;
            m_cnt = 5;
        }
    }
}
