/// <summary>
/// Holds eight effect slots for one BattleChara; BattleChara creates and registers it on demand.
/// Invoke refreshes that character's hit point and attack data.
/// </summary>
public class NodeCallBackSignalSlot
{
	public const int LinkGraMAX = 8;

    public SLOT[] slot = new SLOT[LinkGraMAX];		// リンクグラフィック用 
    private BattleChara m_chara;

    public NodeCallBackSignalSlot(BattleChara chara)
	{
		m_chara = chara;

		for (int i = 0; i < LinkGraMAX; ++i)
			slot[i] = new SLOT();
    }

    public void Invoke()
	{
		// Returns before any update while LinkGraForceOff is set, so Hit1Pos2, Attack1Trig and
		// Attack1Mtx keep their last values.
		if (m_chara.LinkGraForceOff)
		{
			return;
		}

		if (m_chara.Hit1BoneIdx != null) {
			m_chara.Hit1Pos2 = m_chara.Hit1BoneIdx.transform.position;
		}

		bool attack1trig = false;
		if(m_chara.IsAttackEnabled()) {
			attack1trig = true;
			m_chara.Attack1Trig = true;
		}
		else {
			m_chara.Attack1Trig = false;
        }

		if(attack1trig || m_chara.IsAttackHold()) {
			GameObject2 go = m_chara.GetModel();
			if(go != null && go.m_trans != null) {
				UnityEngine.Vector3 base_pos = go.GetPos();
				UnityEngine.GameObject bi = m_chara.Attack1BoneIdx;
				if (bi != null) {
					base_pos = bi.transform.position; 
				}
				m_chara.Attack1Mtx = UnityEngine.Matrix4x4.TRS(base_pos, go.GetRot(), go.GetScl());
			}
		}
    }

	public class SLOT
	{
	    public BattleEffect eff;
	    public UnityEngine.GameObject node_id;
	    public int PosMode;
	    public bool visi = true, visi_tmp = true;
	}
}
