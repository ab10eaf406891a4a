/*
 * Builds player character battle models. Each model gets a fixed hit box, a scale from the
 * character's model definition and four mount points for attached weapon models. Create registers
 * the model with BattleScene and turns it to face the enemies. SetAnim turns a motion number into
 * a clip key, falling back to other definitions when the model lacks that clip.
 */
using valnetor;
using UnityEngine;

class BattlePc : BattleChara {
    
    private ControlPlayer ControlPlayer_obj;
    private int m_SaPcID;
    private GameObject[] nodeObj = new GameObject[4];
    
    public BattlePc(int saPcID, string path) : base(path, false, false, false) {
        ControlPlayer_obj = GetModel().AddComponent<ControlPlayer>();
        ControlPlayer_obj.Init(GetModel());
        this.m_SaPcID = saPcID;
        type = TYPE.TYPE_PC;
        // The hit box is fixed for every character. A size of (1,1.5,1) gives a radius of
        // sqrt(4.25), about 2.06, and an XZ radius of sqrt(2), about 1.41.
        Hit1Pos = new Vector3(0, 1, 0);
        Hit1Size = new Vector3(1, 1.5f, 1);
        Hit1Radius = Hit1Size.magnitude;
        Hit1RadiusSquare = Hit1Radius * Hit1Radius;
        Hit1Pos2 = Hit1Pos;
		Vector3 s = Hit1Size;
		s.y = 0;
        Hit1RadiusXZ = s.magnitude;
        Hit1RadiusSquareXZ = Hit1RadiusXZ * Hit1RadiusXZ;
        toujyou_f = 1;

        for(int i = 0; i < nodeObj.Length; i++) {
            nodeObj[i] = null;
        }
        // Slots 0 and 1 are the weapon bones. Slots 2 and 3 both point at the model root.
        nodeObj[0] = GetModel().FindObject("R_weapon");
        nodeObj[1] = GetModel().FindObject("L_weapon");
        nodeObj[2] = GetModel().m_obj;
        nodeObj[3] = GetModel().m_obj;
        int sa_fileId = GetPcFileID(m_SaPcID);
        // BattleScale is a percentage of the definition at file id plus 1000, so 120 scales the
        // model by 1.2.
        float scale = CharaModelDefine.FromId(sa_fileId + 1000).BattleScale / 100.0f;
        SetScale(scale, scale, scale);
    }

    public static BattlePc Create(int sa_PcID) {
        var path = Player.GetFileName(GetPcFileID(sa_PcID));
        BattlePc n = new BattlePc(sa_PcID, path);
        BattleScene.AddPcModel(n);
        n.SetRot(0f, -Mathf.PI * 0.5f, 0f);
        n.LinkGraAdd(0, null, null, 0);
        return n;
    }
    static void Destroy(BattlePc n) {
        n.GetModel().Delete();
    }

    public static int GetPcFileID(int pcId) {
        // Id -2 has no character record and always uses model file 50.
        if(pcId == -2) {
            return 50;
        }
        return new GDChara(pcId).ModelID;
    }

    int GetPcID() {
        return m_SaPcID;
    }

    static string GetName(int pcId) {
        if(pcId == -1) {
            return "なし";
        }
        if(pcId == -2) {
            return "宇宙ドール";
        }
        return new GDChara(pcId).Name;
    }

    public string GetName() {
        return GetName(GetPcID());
    }

    private Vector3 GetAttackNode(int idx, int sendbyte = 0) {
        Debug.LogWarning("BattlePc::GetAttackNode() 未確認");
        Vector3 node = new Vector3(0, 0.8f, 1);
        var _matrix = Matrix4x4.TRS(node, GetModel().GetRot(), GetModel().GetScl());
        Vector3 worldPos = _matrix.GetColumn(3);
        return worldPos;
    }

    //見た目だけの実装
    public void WeaponMountSet(int mountType, int modelId) {
        if(nodeObj[mountType] != null) {
            // Model id 99 mounts nothing. Other ids load a four-digit asset, so 12 loads "w0012".
            if(modelId == 99) return;
            var path = $"w{modelId:D4}";
            var info = LinkGraAdd(mountType, nodeObj[mountType], path);
            info.LinkGraAdd(mountType, null, null);
        }
        else {
            Debug.LogWarning("WeaponMountSet() マウント先が無い : " + mountType);	
        }
    }
    //見た目だけの実装
    public void WeaponMountRemove() {
        for(int i = 0; i < 4; i++) {
            LinkGraRemove(i);
        }
    }
    //見た目だけの実装
    public void WeaponMountVisible(bool visible) {
        for(int i = 0; i < 4; i++) {
            LinkGraVisible(i, visible);
        }
    }

    public override void SetAnim(int num,AnimMode ang = 0) {
        int anim_id = 0;
        mot_mode = ang;
        mot = num;
        // The definition used is the character's file id plus FID_HUNTER_MULE when BikeAttachCheck
        // is set, and plus 1000 otherwise.
        if(anim_id == 0) {
            anim_id = CharaModelDefine.FromId(GetPcFileID(m_SaPcID) + (BikeAttachCheck ? FID_HUNTER_MULE : 1000)).GetAnim(num);
        }
        // A racer on a bike gets clip 4018 in place of 4001.
        if(BikeAttachCheck && m_racerType && anim_id == 4001) {
            anim_id = 4018;
        }
        string key = string.Format("{0:D5}", anim_id);
        // When the five-digit clip is missing, id -2 and model ids 108 and 109 fall back to the
        // F_WARP_PRO motion. Other characters use the shared base definition for the same motion
        // number. Fallback keys use three digits.
        if(!m_Model.IsAnimClip(key)) {
            if(m_SaPcID == -2) {
                anim_id = CharaModelDefine.FromId(GetPcFileID(GetPcID()) + (BikeAttachCheck ? FID_HUNTER_MULE : 1000)).GetAnim((CA)F_WARP_PRO);
                key = string.Format("{0:D3}", anim_id);
            }
            else {
                switch(new GDChara(m_SaPcID).ModelID) {
                    case 108:
                    case 109:
                        anim_id = CharaModelDefine.FromId(GetPcFileID(GetPcID()) + (BikeAttachCheck ? FID_HUNTER_MULE : 1000)).GetAnim((CA)F_WARP_PRO);
                        key = string.Format("{0:D3}", anim_id);
                        break;
                    default:
                        anim_id = CharaModelDefine.FromId(BikeAttachCheck ? FID_HUNTER_MULE : 1000).GetAnim(num);
                        key = string.Format("{0:D3}", anim_id);
                        break;
                }
            }
        }
        // A zero id leaves the current clip playing, although mot and mot_mode have already been
        // updated.
        if(anim_id == 0) {
            return;
        }
        m_Model.SetAnimClip(key);
        bool visible = m_Model.GetVisible();
        m_Model.SetVisible(visible);
        NodeVisiUpdate();
    }
}
