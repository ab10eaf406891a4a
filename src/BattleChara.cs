/// <summary>
/// Wraps one battle model with its animation controller, hit volumes, attached effects and eight
/// link-graphic effect slots. The constructor picks the model source from the name and flags, reads
/// the "Assign" mesh box for non-race models, and derives AssignSizeMax and AssignRadiusXZ from
/// that box. SetAnim, SetAnimNo and SetIdleAnim hand PCs to BattlePc and otherwise play clips named
/// by a three-digit number. Update sends a finished one-shot clip back to idle or hides the model.
/// ScreenPosUpdate moves efs and baria with the model and refreshes Hit1Pos2, Hit1Pos3 and
/// ScreenPos, while NodeCallBackSignalSlot.Invoke fills Hit1Pos2 from Hit1BoneIdx and rebuilds
/// Attack1Mtx.
/// </summary>
public class BattleChara : mm4
{
    /// <summary>
    /// Stays null for a race player created with a null name; GetModel returns it as it is, and the
    /// constructor skips the model-dependent setup in that case.
    /// </summary>
    protected GameObject2 m_Model;	// モデル参照     

    /// <summary>
    /// Added to the model by the constructor only when a model exists; IsAttackEnabled and
    /// IsAttackHold read the attack state from it.
    /// </summary>
    public ControlAnimation m_ctrl_anim;
    private GameObject2 m_extraModel;
    /// <summary>
    /// When set, a finished one-shot animation hides the model in Update instead of returning it to
    /// the idle motion.
    /// </summary>
    public bool MotEndHide;     // 演出終了時非表示
    public bool dFree;			// 自由に動く

    // タイプ             
    public TYPE type;

	// リンクグラフィック（エフェクト）                 
	public NodeCallBackSignalSlot LinkGra;		// リンクグラ用エフェクトスロット        
	public GameObject2 LinkGraForce;	// クリティカル用
	public bool _LinkGraForce;
	public bool LinkGraForceOff;

	// エフェクト参照
	public int efs_id;
	/// <summary>
	/// Created by EfsChange for efs_id; ScreenPosUpdate keeps it at the model's position.
	/// </summary>
	public BattleEffect efs;
	/// <summary>
	/// Created once by KiraSet and parented to the model; while it is non-null, KiraSet does
	/// nothing.
	/// </summary>
	public BattleEffect kira;		// キラ
	/// <summary>
	/// Update adds 1 each time it handles a finished one-shot animation.
	/// </summary>
	public int toujyou_f;		// 登場フラグ

	// バリア
	public BattleEffect baria;

    // モーション関連
    public int mot;				// モーション
    /// <summary>
    /// Update only reacts to a finished animation whose mode is ANIM_MODE_ONETIME.
    /// </summary>
    public AnimMode mot_mode;    // 再生モード
    /// <summary>
    /// When set, Invoke copies this bone's world position into Hit1Pos2; when null, ScreenPosUpdate
    /// derives Hit1Pos2 from the model position instead.
    /// </summary>
    public UnityEngine.GameObject Hit1BoneIdx;
    /// <summary>
    /// Set or cleared on every Invoke from IsAttackEnabled, and cleared by SetAnim and SetAnimNo.
    /// </summary>
    public bool Attack1Trig;
    public float Attack1Shift;		// Attack1 フレーム値
    public float Attack1Frame;		// Attack1 フレーム値
    /// <summary>
    /// The model's "Attack1" node, looked up in the constructor; Invoke uses its position as the
    /// origin of Attack1Mtx and falls back to the model position when it is null.
    /// </summary>
    public UnityEngine.GameObject Attack1BoneIdx;
    /// <summary>
    /// Position, rotation and scale of the attack origin, rebuilt by Invoke only while an attack is
    /// enabled or held.
    /// </summary>
    public UnityEngine.Matrix4x4 Attack1Mtx;

    // トランス
    public UnityEngine.Vector3 Scale;    // スケール値      
    /// <summary>
    /// Component-wise reciprocal of Scale, kept in step by SetScale; for example, Scale (2, 4, 0.5)
    /// gives (0.5, 0.25, 2).
    /// </summary>
    public UnityEngine.Vector3 nScale;   // スケールの反転値              
    /// <summary>
    /// Holds the values exactly as passed to SetRot, before UT.RAD_DEG is applied; ScreenPosUpdate
    /// reuses it for baria, and BikeDetach gives it to the rider.
    /// </summary>
    public UnityEngine.Vector3 Rot;    // 回転値      
    /// <summary>
    /// Starts at the origin with size (1, 2, 1); for non-race models with a model, both are
    /// overwritten from the "Assign" mesh box.
    /// </summary>
    public UnityEngine.Vector3 AssignPos;            // 当たり判定     
    public UnityEngine.Vector3 AssignSize;           // 当たり判定     
    /// <summary>
    /// Largest component of AssignSize; the default (1, 2, 1) gives 2.
    /// </summary>
    public float AssignSizeMax;

    /// <summary>
    /// Length of AssignSize with Y dropped; the default (1, 2, 1) gives sqrt(2), about 1.414.
    /// </summary>
    private float AssignRadiusXZ;

    // 当たり判定          
    public UnityEngine.Vector3 Hit1Pos;       // Hit1用ボーンポジション  
    /// <summary>
    /// The upper hit point, taken from Hit1BoneIdx in Invoke, or set to the model position plus
    /// Hit1Size.y in ScreenPosUpdate when there is no bone.
    /// </summary>
    public UnityEngine.Vector3 Hit1Pos2;      // Hit1用ボーンポジション 
    /// <summary>
    /// Equals Hit1Pos2 when there is no hit bone; otherwise it is Hit1Pos2 raised by half of
    /// Hit1Size.y.
    /// </summary>
    public UnityEngine.Vector3 Hit1Pos3;      // Hit1用ボーンポジション
    public UnityEngine.Vector3 Hit1Size;             // Hit1用ボーンサイズ   
    public float Hit1Radius;        // Hit1用半径          
    public float Hit1RadiusSquare;  // Hit1用半径２乗      
    /// <summary>
    /// KiraSet picks its effect and its size from this value.
    /// </summary>
    public float Hit1RadiusXZ;      // Hit1用半径          
    public float Hit1RadiusSquareXZ;// Hit1用半径２乗      

    // ダメージサウンド		
    public int se_id;

	/// <summary>
	/// BikeAttach copies this onto the rider, and BikeDetach clears it on the rider.
	/// </summary>
	public bool m_racerType;

	/// <summary>
	/// Guards BikeAttach and BikeDetach so that each runs once per attach; on a PC rider it also
	/// sends efs and baria out of view in ScreenPosUpdate.
	/// </summary>
	public bool BikeAttachCheck; //バイク用がデタッチかアタッチかのフラグ

    // ノードを表示する情報
    public byte node_visi_c;            // ビットカウント
    /// <summary>
    /// Bit i controls node i+1; NodeVisiUpdate applies only the low node_visi_c bits.
    /// </summary>
    public uint node_visi;              // [jutan_a01] - [jutan_a08]

	// アイドル状態モーション関連           
	public int IdleAnimNo;
	/// <summary>
	/// Starts at -1 and takes IdleAnimNo on every SetIdleAnim call.
	/// </summary>
	public int PrevIdleAnimNo;

    // ロックオン用画面位置情報
    public UnityEngine.Vector4 ScreenPos;  // ］や■のスクリーン座標

	// 戦車に乗る
	private enum CHARA_MOUNT {
		/// <summary>
		/// The members that follow continue from 4, so CHARA_MOUNT_EFS is 5, CHARA_MOUNT_PTANK is 6
		/// and PC_MOUNT_MAX is 7.
		/// </summary>
		CHARA_MOUNT_START = 4,
		CHARA_MOUNT_EFS,
		CHARA_MOUNT_PTANK,
		PC_MOUNT_MAX,
	}
	public BattleChara PTankChara;	// Parasite Tank
	public float PTankHeight;		// Parasite Tank Height Correction

	/// <summary>
	/// Decides which subclass the casts in this class expect: BattlePc for TYPE_PC, BattleTank for
	/// tanks and bikes, and BattleEnemy or BattleEffect otherwise. The constructor never assigns
	/// type, and TYPE_PC is 0, so an unset type reads as TYPE_PC.
	/// </summary>
	public enum TYPE {
    	TYPE_PC = 0,
    	TYPE_TANK = 1,
    	TYPE_BIKE = 2,
    	TYPE_ENEMY = 3,
    	TYPE_EFFECT = 4,
    	TYPE_NONE = 5,
	}

	/// <summary>
	/// Chooses the model source: a race player with a null name gets no model, names starting with
	/// "w" load from chara/weapon, effects load from eff, race models pass the file part of the
	/// path and then the full path, and other models pass null. A null name is only accepted when
	/// is_type_race is true; otherwise StartsWith throws.
	/// </summary>
	public BattleChara(string model_name, bool is_type_race, bool is_type_effect, bool unknown_flag) {
		m_extraModel = null;

		m_racerType = false;

		BikeAttachCheck = false;

		// For another player with a null model name no model is created, and the
		// model-dependent setup below is skipped.
		if (is_type_race && model_name == null) { // 他プレイヤー
		}
		else if (model_name.StartsWith("w")) {	// weapon
			m_Model = new GameObject2(model_name, "chara/weapon");
		}
		else {
			if (is_type_effect) {
				m_Model = new GameObject2(model_name, "eff");
			}
			else {
				if (is_type_race) {	// PC or RACE
					m_Model = new GameObject2(System.IO.Path.GetFileName(model_name), model_name);
				}
				else { // Other
					m_Model = new GameObject2(model_name, null);
				}
			}
		}

		// Logs the arguments of every construction as a warning.
		UnityEngine.Debug.LogWarning("##### : " + model_name + " " + is_type_race + " " + is_type_effect + " " + unknown_flag);

		if (m_Model != null) {
			m_ctrl_anim = m_Model.AddComponentControlAnimation();
		}
		// Default hit box: origin position, 1 wide, 2 high and 1 deep.
		AssignPos.x = 0;
		AssignPos.y = 0;
		AssignPos.z = 0;
		AssignSize.y = 2;
		AssignSize.x = AssignSize.z = 1;

		if (!is_type_race && m_Model != null) {
			m_Model.GetMeshBox("Assign", ref AssignPos, ref AssignSize);
		}

		Scale = new UnityEngine.Vector3(1, 1, 1);

		nScale = new UnityEngine.Vector3(1, 1, 1);

		AssignSizeMax = UnityEngine.Mathf.Max(UnityEngine.Mathf.Max(AssignSize.x, AssignSize.y), AssignSize.z);

		// Y is zeroed so that only the horizontal extent counts toward the radius.
		UnityEngine.Vector3 tmp = new UnityEngine.Vector3(AssignSize.x, 0, AssignSize.z);
		AssignRadiusXZ = tmp.magnitude;

		// リンクグラフィック（エフェクト）
		LinkGraForce = null;
		_LinkGraForce = false;
		LinkGraForceOff = false;

		// -1 means no sound or effect; EfsChange compares against efs_id, so its first call with
		// any other id acts.
		se_id = -1;				
		efs_id = -1;
		efs = null;
		baria = null;
		dFree = false;
		kira = null;
		toujyou_f = 0;

		// 当たり判定          
		Hit1Pos2 = Hit1Pos3 = UnityEngine.Vector3.zero;

		// モーション関連
		Attack1BoneIdx = (m_Model != null) ? m_Model.FindObject("Attack1") : null;
		Attack1Trig = false;
		Attack1Frame = -1;			
		Attack1Shift = -1;			

        node_visi_c = 0;
        node_visi = 0;

		// アイドル状態モーション関連           
		IdleAnimNo = 0;
		PrevIdleAnimNo = -1;

        // 乗っている敵
        PTankChara = null;
        PTankHeight = 0;

		//ロックオン用画面位置初期化
		ScreenPos = UnityEngine.Vector4.zero;
	}

	public static void Destroy(BattleChara chara) {
	}

	// ---------------------------------------------------
	// ノード表示切替
	// ---------------------------------------------------
	public void NodeVisiUpdate()
	{
		// Does nothing unless node_visi_c is positive and the model is visible, and it needs a
		// model whenever the count is non-zero. Names get a leading zero up to 9: i=2 gives
		// jutan_a03, i=9 gives jutan_a10, and bit 1<<i of node_visi sets that node's visibility.
		if(node_visi_c > 0) {
			GameObject2 go = GetModel();
			if(go.GetVisible() == true) {
				for(int i=0; i<node_visi_c; i++) {
					go.SetNodeVisible(
                        sprintf((i>=9)?"jutan_a%d":"jutan_a0%d", i+1)
                        , btst(node_visi, 1<<i)==true );
				}
			}
		}
	}

	// ---------------------------------------------------
	// モデル返却
	// ---------------------------------------------------
	public GameObject2 GetModel()
	{				
	    return m_Model;
	}
   
	public virtual void Remove() { }

	// ---------------------------------------------------
	// モーション設定
	// ---------------------------------------------------
	public virtual void SetAnim(int a, AnimMode mode = AnimMode.ANIM_MODE_DEFAULT)	{
	    // モーション指定					
		mot = a;
		mot_mode = mode;
		Attack1Trig = false;
		// mot and mot_mode are stored even for a PC, which is then passed on as BattlePc; other
		// types play the clip named by the number padded to three digits, so 5 plays "005" and 101
		// plays "101".
		if (type == TYPE.TYPE_PC) {
			((BattlePc)this).SetAnim(a, mode);
		}
		else {
			m_Model.SetAnimClip(string.Format("{0:D3}", a), false);
		}
	}
	/// <summary>
	/// For a PC, this forwards to SetAnim through the BattlePc cast and returns before mot,
	/// mot_mode or node visibility are touched.
	/// </summary>
	public virtual void SetAnimNo(int a, AnimMode mode = AnimMode.ANIM_MODE_DEFAULT)	{
		if (type == TYPE.TYPE_PC) {
			((BattlePc)this).SetAnim(a, mode);
			return;
		}
	    
		// モーション指定					
		mot = a;
		mot_mode = mode;
		Attack1Trig = false;
		// Number 0 passes a null clip name rather than playing "000".
		if (a == 0) {
			m_Model.SetAnimClip(null, false);	// NULLを入れないと挙動が正しくない			
		}
		else {
			m_Model.SetAnimClip(string.Format("{0:D3}", a), false);
		}

		// The current visibility is reapplied after the clip change, and then the per-node bits
		// from node_visi are laid over it.
		bool Visible = m_Model.GetVisible();
		m_Model.SetVisible(Visible, false); // ノード表示切替ができるのがいいな

		NodeVisiUpdate();

		// Enemy 287 also hides its ez805_tuxedo node after the node update.
		if (type == TYPE.TYPE_ENEMY) {
            if(((BattleEnemy)this).GetMonId() == 287) { // 方天画戟
                // モデル内１個１個にビジビリティ切替コードがありました。
                m_Model.SetVisible(false, "ez805_tuxedo");
            }
        }
	}

	// ---------------------------------------------------
	// モーション更新  
	// ---------------------------------------------------
	public void Update() {
		// Acts only when mot is non-negative and a model exists. A ONETIME clip on its last frame
		// or ended either hides the model (MotEndHide) or goes back to idle in loop mode; then
		// toujyou_f counts up and a PC leaves its weapon mount. Clips in other modes are left
		// running.
		if(mot >= 0) {
			GameObject2 go = GetModel();

			if (go != null) {
		        if(go.IsLastFrameAnim() || go.IsEndAnim()) {
		            if(mot_mode == AnimMode.ANIM_MODE_ONETIME) {
		                if(MotEndHide) {
                    		go.SetVisible(false, false);
                        }
						else {
							SetIdleAnim(AnimMode.ANIM_MODE_LOOP);
						}
		                toujyou_f += 1;

						// 乗っている Tank にもどる
						if (type == TYPE.TYPE_PC) {
							((BattlePc)this).WeaponMountRemove();
						}
		            }	
				}
			}
		}
    }
   
	// ---------------------------------------------------
	// アイドル状態保存モーション設定
	// ---------------------------------------------------
	public virtual void SetIdleAnim(AnimMode a = AnimMode.ANIM_MODE_DEFAULT) {
		// Idle number 103 always plays in default mode, whatever mode is passed in.
		if (IdleAnimNo == 103) {
			a = AnimMode.ANIM_MODE_DEFAULT;
		}

		// Does not restart when the current motion already equals the idle number; PrevIdleAnimNo
		// is updated in either case.
		if (mot != IdleAnimNo) {
			if (type == TYPE.TYPE_PC) {
				((BattlePc)this).SetAnim(IdleAnimNo, a);
		    }
			else {
		    	SetAnimNo(IdleAnimNo, a);
		    }
		}
		PrevIdleAnimNo = IdleAnimNo;
	}

	public virtual void SetIdleAnimNo(int setIdleAnimNo) {
	    IdleAnimNo = setIdleAnimNo;
	}

	public void KiraSet() {
	    if (kira == null) {
	        UnityEngine.Vector3 tra = UnityEngine.Vector3.zero;

	        int mat_no;
	        // Characters with an XZ radius above 5 use effect 16, and all others use effect 15.
	        if (Hit1RadiusXZ > 5) {
	            mat_no = 16; //キラ専用エフェクト
	        }
	        else {
	            mat_no = 15; //キラ専用エフェクト
	        }

	        // 作成
	        kira = BattleScene.CreateEffect(EFS(mat_no), tra, AnimMode.ANIM_MODE_DEFAULT);

	        // The effect is a child of the model, so the size below is divided by Scale.x to
	        // offset the parent's scale.
	        GetModel().SetChild(kira.GetModel());
	        // For example, Hit1RadiusXZ 6 with Scale.x 2 gives 6/2 × 1.2 / 2 = 1.8; a zero Scale.x
	        // gives size 0 instead of a division by zero.
	        float w = Hit1RadiusXZ / 2;
            
			w *= 1.2f;

	        if (Scale.x != 0) {
	            w = w / Scale.x;
	        }
	        else {
	            w = 0;
	        }

	        kira.SetScale(w, w, w);						
	        kira.GetModel().trans.localPosition = tra;
	    }
	}

	// ---------------------------------------------------
	// トランスフォーム設定
	// ---------------------------------------------------
	public void SetPos(float x, float y, float z) {
		m_Model.SetPos(x, y, z);	// モデル
	}
	public void SetPos(UnityEngine.Vector3 pos) {
		m_Model.SetPos(pos);	// モデル
	}
	public void SetScale(float x, float y, float z)	{
		Scale = new UnityEngine.Vector3(x, y, z);
		// A zero component makes the matching nScale component infinite.
		nScale = new UnityEngine.Vector3(1.0f/x, 1.0f/y, 1.0f/z);
		m_Model.SetScl(x, y, z);
	}
	public void SetRot(float x, float y, float z) {
		// The model receives the values through UT.RAD_DEG, while Rot keeps them as passed.
		m_Model.SetRot(UT.RAD_DEG(x), UT.RAD_DEG(y), UT.RAD_DEG(z));
		Rot = new UnityEngine.Vector3(x, y, z);
	}

	// ---------------------------------------------------
	// バイクアタッチ、デタッチ処理
	// ---------------------------------------------------
	public void BikeAttach(int idx, BattleChara model) { //モデルと戦車のインデックス
		// Runs only on a bike that has no rider attached, and this object must be a BattleTank.
		if (type == TYPE.TYPE_BIKE && !BikeAttachCheck) {
			BattleTank tank = (BattleTank)this;

			BikeAttachCheck = true;

			// Scale is (1 + tank entry BattleScale/100) × rider entry BattleScale/100; values 20
			// and 100 give 1.2 × 1.0 = 1.2.
			float fScl = 1 + CharaModelDefine.FromId(tank.tankModelId + BtEffectID_EFH).BattleScale * 0.01f;
			fScl *= CharaModelDefine.FromId(idx + FID_HUNTER_MULE).BattleScale * 0.01f;

			model.SetScale (fScl, fScl, fScl);

			// 親子の関係
			UnityEngine.GameObject obj = tank.GetModel().FindObject("seat");

			// The rider is placed at the seat node in world space and then parented to the tank,
			// so it follows the tank from then on.
			model.SetPos(obj.transform.position);
			model.GetModel().trans.parent = tank.GetModel().m_obj.transform;
			model.GetModel().trans.localRotation = new UnityEngine.Quaternion(0,0,0,0);	// 自動で正しい向きになるという予想だったが
																						// 1度向きを保存しないといかんかった模様
			model.m_racerType = m_racerType;
			model.BikeAttachCheck = true;
			// Both objects are marked as attached, and the rider plays motion 101.
			model.SetAnim(101, AnimMode.ANIM_MODE_DEFAULT);
        }
	}

	public void BikeDetach (int idx, BattleChara model) {
		// Undoes BikeAttach. It unparents the rider and resets its scale from entry idx + 1000
		// (BattleScale 100 gives 1.0) through SetScl on the model, so the rider's Scale and nScale
		// keep the values set at attach. It then gives the rider the bike's Rot and clears both
		// flags and the rider's m_racerType.
		if (type == TYPE.TYPE_BIKE && BikeAttachCheck) {
			model.GetModel().trans.parent = null;

			int id = idx;
		
			float fScl = CharaModelDefine.FromId(id + 1000).BattleScale * 0.01f;

			model.GetModel().SetScl(fScl, fScl, fScl);
			model.SetRot(Rot.x, Rot.y, Rot.z);

			BikeAttachCheck = false;
			model.BikeAttachCheck = false;
			model.m_racerType = false;
        }
	}

	public UnityEngine.Vector3 GetAttackNode(int a, int att_bone_index = -1) {
	    return GetModel().GetPos();
	}

	// ======================================================
	// トランスフォーム設定						 
	// ======================================================
	public void SetRotAxis(UnityEngine.Vector3 a, int b = 0, float rad = 0)	{
	   	m_Model.SetRotAxis(a, b, rad);
	}

	// ===================================================
	// リンクグラ用エフェクト管理			
	// ===================================================
	public BattleChara LinkGraAdd(int mode, UnityEngine.GameObject bone,  string effect_name = null, int posMode = 0) {
	    // The slot container is created on first use and registered with m_signal_slot if that
	    // exists, even when the call then returns null.
	    if(LinkGra == null) {
	        LinkGra = new NodeCallBackSignalSlot(this);
	        if(m_signal_slot != null) 
	           m_signal_slot.Add(LinkGra);
	    }

	    // With neither a bone nor an effect name, nothing is created.
	    if (bone == null && effect_name == null) 
	        return null;

	    // 既存エフェクトスロットを消去
	    LinkGraRemove(mode);

		// The slot was cleared just before, so adding to an occupied mode replaces its effect;
		// mode must lie in 0 to 7.
		NodeCallBackSignalSlot.SLOT slt = LinkGra.slot[mode];				
		slt.eff  = BattleScene.CreateEffect(0, UnityEngine.Vector3.zero, AnimMode.ANIM_MODE_LOOP, name : effect_name);
		slt.node_id = bone;
		slt.PosMode = posMode;
	    slt.visi = true; 
	    slt.visi_tmp = true; 

	    // With a bone, the effect is parented to it at zero offset and identity rotation so it
	    // follows the bone; without one, it stays where CreateEffect placed it.
	    if (bone != null) {
	        slt.eff.GetModel().trans.parent = bone.transform;
	        slt.eff.GetModel().trans.localPosition = UnityEngine.Vector3.zero;
	        slt.eff.GetModel().trans.localRotation = UnityEngine.Quaternion.identity;
	    }

	    return slt.eff;
	}

	// エフェクトスロットを削除
	public void LinkGraRemove(int mode) {
	    int i, start, end;
	    // Mode -1 clears all eight slots and then unregisters and drops the container, so the next
	    // LinkGraAdd builds a new one; any other mode clears just that slot and keeps the
	    // container.
	    if (mode == -1) {
	        start = 0;
	        end   = (int)NodeCallBackSignalSlot.LinkGraMAX;
	    }
	    else {
	        start = mode;
	        end   = mode + 1;
	    }

	    if(LinkGra != null) {
	        for(i=start; i<end; i++) {
                NodeCallBackSignalSlot.SLOT s = LinkGra.slot[i];
                if (s != null && s.eff != null) {
                    BattleScene.RemoveEffectModel(s.eff);
                    s.eff = null;
                    s.node_id = null;
                }
	        }

	        if(mode == -1) {
				if(m_signal_slot != null)
	            	m_signal_slot.Remove(LinkGra);
	            LinkGra = null;
	        }
	    }
	}

	// エフェクトを表示、非表示
	public void LinkGraVisible(int mode, bool visible) 
	{
	    int i, start, end;
	    if (mode == -1) {
	        start = 0;
	        end   = (int)NodeCallBackSignalSlot.LinkGraMAX;
	    }
	    else {
	        start = mode;
	        end   = mode + 1;
	    }

	    if(LinkGra != null) {
	        for(i=start; i<end; i++) {
			    NodeCallBackSignalSlot.SLOT s = LinkGra.slot[i];
	            // The test is on mode, not on the slot, so mode 0 changes nothing while -1 toggles
	            // every slot, slot 0 included. Only the model's visibility changes; visi and
	            // visi_tmp are left as they are.
	            if (mode != 0 && s.eff != null) {
	                s.eff.GetModel().SetVisible(visible, false);
	            }
	        }
	    }
	}

	// 指定エフェクトスロットを返却
	public BattleEffect LinkGraChara(int chara) {
	    // Returns null when no container exists or the slot holds no effect.
	    if(LinkGra != null && LinkGra.slot[chara] != null)
	        return LinkGra.slot[chara].eff;
	    else
	        return null;
	}

	// 指定エフェクトスロットのトランスフォームを返却
	public UnityEngine.Transform LinkGraTra(int chara) {
	    if(LinkGra != null && LinkGra.slot[chara] != null && LinkGra.slot[chara].eff != null)
	        return LinkGra.slot[chara].eff.GetModel().trans;
	    else
	        return null;
	}

	// ===================================================
	// 戦車専用エフェクト関連                    
	// ===================================================
	public void EfsChange(int no) {
	    // Acts only when the id changes. The old effect is removed first, and a new one is created
	    // at the model position only for ids above 0, so 0 or a negative id just clears it.
	    if (efs_id != no) {
	        if (efs != null) {
	            BattleScene.RemoveEffectModel(efs);
	            efs = null;
	        }
	        efs_id = no;
	        if (efs_id > 0) {
	            // 設定
	            UnityEngine.Vector3 pos = GetModel().GetPos();
	            efs = BattleScene.CreateEffect(no, pos, AnimMode.ANIM_MODE_DEFAULT);
	        }
	    }
	}

	// ===================================================
	// 攻撃侍モーションかどうか            
	// ===================================================
	public bool IsAttackHold() {
		return m_ctrl_anim.m_attack_hold;
    }

	/// <summary>
	/// An attack counts as enabled while m_attack_enabled is positive; without a controller the
	/// result is false.
	/// </summary>
	public bool IsAttackEnabled() {
		if(m_ctrl_anim != null)
		        return (m_ctrl_anim.m_attack_enabled > 0);
		return false;
	}

	// ------------------------------
	// 対象のタイプ毎の名前を返却
	// ------------------------------
	internal string GetName() {
	    // Each type asks its own subclass, and tanks and bikes look up their name by tank id;
	    // TYPE_NONE returns an empty string.
	    string name = string.Empty;

	    switch (type) {
	        case TYPE.TYPE_PC: {
	            BattlePc bit = (BattlePc)this;
	            name = bit.GetName();
	            break;
	        }
	        case TYPE.TYPE_TANK:
			case TYPE.TYPE_BIKE: {
	            BattleTank bit = (BattleTank)this;
	            name = BattleTank.GetTankName(bit.GetTankId());
	            break;
	        }
	        case TYPE.TYPE_ENEMY: {
	            BattleEnemy bit = (BattleEnemy)this;
	            name = bit.GetName();
	            break;
	        }
	        case TYPE.TYPE_EFFECT: {
	            BattleEffect bit = (BattleEffect)this;
	            name = bit.GetName();
	            break;
	        }
	    }
	    return name;
	}

	// ---------------------------------------------------
	// スクリープ座標を更新
	// ---------------------------------------------------
	public void ScreenPosUpdate() {
		// Nothing is updated when there is no model.
		if(m_Model == null) {
			return;
		}
	    // efs and baria follow the model; when the model is hidden, or a PC is riding a bike, they
	    // are moved 99999.9 units down instead of being hidden, so y 3 becomes -99996.9.
	    if(efs != null || baria != null) {
	        UnityEngine.Vector3 efs_pos;

			bool visi = m_Model.GetVisible();
			efs_pos = GetModel().GetPos();

		    if (BikeAttachCheck && type == TYPE.TYPE_PC) {
				visi = false;
			}

		    if(!visi) {
				efs_pos.y -= 99999.9f;
		    }

	        if(efs != null) {
	            efs.SetPos(efs_pos);
	        }
	        if(baria != null) {
	            baria.SetPos(efs_pos);		
	            baria.SetRot(Rot.x, Rot.y, Rot.z);
	        }
	    }

	    UnityEngine.Vector3 pos = m_Model.GetPos();

	    // Without a hit bone, Hit1Pos2 is the model position raised by Hit1Size.y and Hit1Pos3
	    // matches it; with a bone, Hit1Pos2 comes from Invoke and Hit1Pos3 sits half a hit height
	    // above it.
	    if(Hit1BoneIdx == null) {
	        Hit1Pos2 = pos;
	        Hit1Pos2.y += Hit1Size.y;
			Hit1Pos3 = Hit1Pos2;
	    }
	    else {
	        Hit1Pos3 = Hit1Pos2;
	        Hit1Pos3.y += Hit1Size.y * 0.5f;
	    }

		// Lock-on height: PCs, tanks and bikes add 1.2, enemies add their Hit1Size.y, and effects
		// use the bare model position. Tanks and bikes also update their mount effects here.
		switch (type) {
	        case TYPE.TYPE_PC: {
				pos.y += 1.2f; break;
			}
	        case TYPE.TYPE_TANK:
			case TYPE.TYPE_BIKE: { 
				pos.y += 1.2f;
	            BattleTank bit = (BattleTank)this;
	            bit.EfMountUpdate();
	            break;
	        }
	        case TYPE.TYPE_ENEMY: {
	            BattleEnemy bit = (BattleEnemy)this;
	            pos.y += bit.Hit1Size.y;
	            break;
	        }
		}

		// ロックオンの画面座標を求める
		CalcScreenPos(ref ScreenPos, pos);
	}
}
