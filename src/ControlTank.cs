/*
 * Attaches weapon models to a tank's hole_NN child objects, recolours the tank's materials, and
 * finds the world transform of a weapon's AttackN firing holes. SetTankWeapon must run first: it
 * puts the weapon in m_tankWeapons and stores in m_attackNum how many consecutive Attack1,
 * Attack2… children the weapon has. GetShotMatrix reads that count. When no hole is asked for, it
 * rotates through the holes, using m_attackRnd as a mask of holes already used, so each hole fires
 * once per round. SetAttackVisible shows the holes in a colour for each hole number.
 */
using UnityEngine;

public class ControlTank : MonoBehaviour {
  public const int TANK_WEAPON_ATTACK_MAX = 9;
  public const int PARTS_MAX = 18;
  public const int PARTS_YAKITORI_STAR = 15;  //  マトリョーシカの★を取り外す箇所

  private GameObject2 m_go;
  private int m_id;
  /// <summary>
  /// Two more slots than PARTS_MAX. Slots 18 and 19 can hold weapons, but m_attackNum and
  /// m_attackRnd cover only 0 to 17, so those two slots get no firing-hole count.
  /// </summary>
  private TankWeapon[] m_tankWeapons = new TankWeapon[PARTS_MAX + 2];        //  足の裏等に武器を履いているのでPARCSに数を足す
  private byte[] m_attackNum  = new byte[PARTS_MAX];       //!<	Attack1～9 を格納
  /// <summary>
  /// Bit i is set once Attack(i+1) has fired in the current round; the mask is reset to 0 when
  /// every hole has been used.
  /// </summary>
  private ushort[] m_attackRnd = new ushort[PARTS_MAX];     //!<	Attackローテ回数保存

  //! 初期化
  public void Init(GameObject2 go, int id) {
    m_go = go;
    m_id = id;
  }

  //! サイズ設定
  public void SetScl(float n) {
    m_go.SetScl(n);
  }

  //! 影の設定
  public void SetShadow(bool flag) {
    // Toggles the tankNN_UB part; for example, id 3 gives tank03_UB.
    m_go.SetVisible(flag, "tank" + string.Format("{0:D2}", m_id) + "_UB");
  }

  //! 色設定
  public void SetColor(int i) {
    // Texture sets are numbered from 1, so colour 0 selects tex01.
    int n = i + 1;
    string[] m_matName = { "_A", "_B", "_C", "_D", "_E", "_F", "_G", "_UB" };
    
    string tank_id = string.Format("{0:D2}", m_id);
    string folder = "tank" + string.Format("{0:D2}", m_id);
    string path = "chara/tank/tank" + tank_id;
    string prefix = "tex" + string.Format("{0:D2}", n) + "_" + folder;

    // Handles each material group present on the model. Example: id 3, colour 0, suffix _A loads
    // tex01_tank03_A from chara/tank/tank03 and puts it on every material of tank03_A. A group
    // missing on the model, or a texture that is not found, leaves the old texture in place.
    for (int j = 0, j_max = m_matName.Length; j < j_max; j++) {
      Material[] mat = m_go.GetMaterial(folder + m_matName[j]);
      if (mat != null) {
        Texture tex = GL.m_server.LoadCacheMemoryTex(prefix + m_matName[j], path);
        if (tex != null) {
          for (int k = 0, k_max = mat.Length; k < k_max; k++) {
            mat[k].mainTexture = tex;
          }
          GL.m_tex_unload = true;
        }
      }
    }
  } //SetColor()

  //! 武器の取得
  //  @param[in] n   0:左、1:右
  //  @return        武器オブジェクト
  public TankWeapon GetTankWeapon(int n) {
    return m_tankWeapons[n];
  } //GetTankWeapon()

  //! 武器の装着
  //  @param[in] tankWeaponID 武器ID(ケルビム,ファーストフォーミッド等\)
  //  @param[in] tankWeaponNo 戦車に付く場所(0:左武器,1:右武器,2:左下アームバックル,3:右下アームバックル,4:装飾左下アームバックル,5:装飾右下アームバックル...)
  //  @param[in] holeNo       接続先の穴番号(holeNo:01 , 30)
  //  @param[in] colorNo      武器の色(桁は、あきます。)
  public void SetTankWeapon(int tankWeaponID, int tankWeaponNo, int holeNo, int colorNo) {
    // A slot number outside m_tankWeapons or a negative hole is ignored, and any current weapon
    // stays.
    if( tankWeaponNo < 0 || m_tankWeapons.Length <= tankWeaponNo ) {
      return;
    }
    if (holeNo < 0) {
      return;
    }
    string hole_name = string.Format("hole_{0:D2}", holeNo);

    // 武器を削除
    if (m_tankWeapons[tankWeaponNo] != null) {
      m_tankWeapons[tankWeaponNo].Delete();
      m_tankWeapons[tankWeaponNo] = null;
    }

    // 作成
    if (tankWeaponID <= 0) {
      return;
    }
    // Only the first child whose name starts with hole_NN is used. If none matches, the slot stays
    // empty and no count is stored.
    foreach ( Transform trans in m_go.m_obj.GetComponentsInChildren<Transform>()) {
      GameObject g = trans.gameObject;
      // holeを探す
      if (g.name.StartsWith(hole_name)) {
        m_tankWeapons[tankWeaponNo] =
          new TankWeapon(tankWeaponID, GL.m_server.LoadCacheMemoryObj(TankWeapon.GetFileName(tankWeaponID), "chara/tweapon"));

        m_tankWeapons[tankWeaponNo].SetColor(colorNo);
        m_go.SetChild(m_tankWeapons[tankWeaponNo]);
        m_tankWeapons[tankWeaponNo].m_trans.localScale = Vector3.one;
        m_tankWeapons[tankWeaponNo].SetLayer(m_go.GetLayer());

        // 穴を使って、武器を配置する
        m_tankWeapons[tankWeaponNo].m_trans.localPosition = g.transform.localPosition;
        Vector3 rot = g.transform.localRotation.eulerAngles;
        // The hole's X angle is shifted by 270 degrees, so a hole at 0 degrees gives the weapon
        // -270, which is the same as 90.
        rot.x -= 270.0f;
        m_tankWeapons[tankWeaponNo].m_trans.localRotation = Quaternion.Euler(rot);
        break;
      }
    }
    if ( m_tankWeapons[tankWeaponNo] != null ) {
      // 武器の射出穴を数えて、その数をとっておく。
      // 9になると終了。
      int cnt = 0;
      // Counting stops at the first missing AttackN, so Attack1 and Attack3 without Attack2 counts
      // as 1; the count is at most 9.
      for (int i = 0; i < TANK_WEAPON_ATTACK_MAX; i++) {
        string attack_name = "Attack" + (i + 1);
        GameObject g = m_tankWeapons[tankWeaponNo].TryFindObject(attack_name);
        if (g == null) {
          break;
        }
        cnt++;
      }
      // Fitting a new weapon also clears this slot's rotation mask.
      if (tankWeaponNo < PARTS_MAX) {
        m_attackNum[tankWeaponNo] = (byte)cnt;
        m_attackRnd[tankWeaponNo] = 0;
      }
    }
  } //SetTankWeapon()

  //! 武器射出位置の取得
  //	@param[in]	index		0:左武器,1:右武器,2:左下アームバックル,3:右下アームバックル,4:装飾左下アームバックル,5:装飾右下アームバックル...
  //	@param[in]	n	満遍なくローテするか? (-1:はい,0～:いいえ Attack番号)
  //	@param[in]	is_remake1105i	Remake1105i方式にするか
  //  @retval     射出位置の行列 (attackNumが0の場合もidentityで戻ってくる)
  internal bool GetShotMatrix(ref Matrix4x4 m, int index, int n = -1, bool is_remake1105i = false) {
    // 初期化
    m = Matrix4x4.identity;

    // Fails when the slot has no holes or when the requested hole n is not below the count; m is
    // left as identity.
    if ((index < 0) || (m_attackNum[index] == 0) || (m_attackNum[index] <= n)) {
      return false;
    }

    // ローテーションで射出する
    if (n == -1) {
      // Collects the indexes of holes whose bit is clear. Example: 3 holes with mask 101 gives
      // search = {1} and cnt 1, so Attack2 is chosen. When every bit is set (cnt 0), the mask is
      // cleared and a random hole starts the new round.
      int cnt = 0;
      byte[] search = new byte[TANK_WEAPON_ATTACK_MAX];
      for (byte i = 0; i < m_attackNum[index]; i++) {
        if (false == mm4.btst(m_attackRnd[index], 1 << i)) {
          search[cnt] = i;
          cnt++;
        }
      }
      int attack_no;
      // 見つからない
      if (cnt == 0) {
        attack_no = mm4.randi(m_attackNum[index]);
        m_attackRnd[index] = 0;
      } else {
        attack_no = search[mm4.randi(cnt)];
      }
      // Marks the chosen hole as used and turns n into that hole number.
      mm4.bset(ref m_attackRnd[index], 1u << attack_no);
      n = attack_no;
    }
    TankWeapon tw = m_tankWeapons[index];
    if (tw == null) {
      return false;
    }

    // 射出穴を探す
    string attack_name = "Attack" + (n + 1);
    GameObject attack = tw.TryFindObject(attack_name);
    if (attack == null) {
      return false;
    }

    // coordinate
    if (false == is_remake1105i) {
      m = Matrix4x4.TRS(attack.transform.position, attack.transform.rotation, attack.transform.lossyScale);
    }

    // Divides out the tank's X scale: a tank scaled to 4 gives fInv 0.25.
    float fInv = 1.0f / m_go.GetScl().x;
    // 武器を付けていない時は0.25になるのを修正
    m = m * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, mm4.ANG_RAD(270), 0), (new Vector3(fInv, fInv, fInv)));

    return true;
  } //GetShotMatrix(Matrix& m, int index, int n = -1, bool is_remake1105i = false)

  //! 射出する穴の位置を返す
  //	GameObject　ではなく、TransformInfo
  internal TransformInfo GetShotMatrix(int index, int n = -1, bool is_remake1105i = false) {
    // 指定のindexに武器が装着されていて、かつ、射出穴があるか？
    if ((index < 0) || (m_attackNum[index] == 0) || (m_attackNum[index] <= n)) {
      return null;
    }

    // Uses the same round of unused holes as the matrix overload and shares its m_attackRnd mask,
    // so calls to either overload advance one rotation.
    if (n == -1) {
      int cnt = 0;
      byte[] search = new byte[TANK_WEAPON_ATTACK_MAX];
      for (byte i = 0; i < m_attackNum[index]; i++) {
        if (false == mm4.btst(m_attackRnd[index], 1 << i)) {
          search[cnt] = i;
          cnt++;
        }
      }
      int attack_no;
      // 見つからない
      if (cnt == 0) {
        attack_no = mm4.randi(m_attackNum[index]);
        m_attackRnd[index] = 0;
      }
      else {
        attack_no = search[mm4.randi(cnt)];
      }
      mm4.bset(ref m_attackRnd[index], 1u << attack_no);
      n = attack_no;
    }
    TankWeapon tw = m_tankWeapons[index];
    if (tw == null) {
      return null;
    }

    // 射出穴を取得
    TransformInfo info = new TransformInfo();
    string attack_name = "Attack" + (n + 1);
    GameObject attack = tw.TryFindObject(attack_name);
    if (attack == null) {
      return null;
    }
    // With is_remake1105i, the info keeps its default zero position, identity rotation and unit
    // scale before the adjustments.
    if (is_remake1105i == false) {
      info.SetTransform(attack.transform);
    }

    float fInv = 1.0f / m_go.GetScl().x;
    info.Rotate(0, mm4.ANG_RAD(270), 0);
    info.scale *= fInv;
    return info;
  }//GetShotMatrix()

  //! 弾射出穴表示
  public void SetAttackVisible(bool isVisible) {
    Color color = new Color(0, 0, 0, 0);
    for (int i = 0; i < TANK_WEAPON_ATTACK_MAX; i++) {
      string attack_name = "Attack" + (i + 1);
      for (int w = 0, max = m_tankWeapons.Length; w < max; w++) {
        if (m_tankWeapons[w] == null) {
          continue;
        }

        GameObject g = m_tankWeapons[w].TryFindObject(attack_name);
        if (g == null) {
          continue;
        }

        if (isVisible) {
          // Each hole number from 1 to 9 has a fixed colour (Attack1 red, Attack2 blue, and so
          // on); hiding uses transparent black.
          switch (i) {
          case 0:
            color = Color.red;
            break;
          case 1:
            color = Color.blue;
            break;
          case 2:
            color = Color.yellow;
            break;
          case 3:
            color = Color.cyan;
            break;
          case 4:
            color = Color.grey;
            break;
          case 5:
            color = Color.magenta;
            break;
          case 6:
            color = Color.green;
            break;
          case 7:
            color = Color.black;
            break;
          case 8:
            color = Color.white;
            break;
          }
        } else {
          color = new Color(0, 0, 0, 0);
        }
        foreach (Renderer rend in g.GetComponentsInChildren<Renderer>()) {
          // Each renderer named exactly AttackN is enabled or disabled, and a tw0001 model is
          // parented to it at zero offset and quarter scale, tinted in the hole colour. Every
          // renderer under the hole then gets its _Color set.
          if (rend.name == attack_name) {
            rend.enabled = isVisible;
            GameObject2 att = new GameObject2(UT.SFN("chara/tweapon/tw0001"));
            att.m_obj.transform.parent = rend.transform;
            att.m_trans.localPosition = Vector3.zero;
            att.m_trans.localRotation = Quaternion.identity;
            foreach (Transform t in att.m_obj.GetComponentsInChildren<Transform>()) {
              t.localRotation = Quaternion.identity;
            }
            att.m_trans.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            att.SetColor(color);
          }
          foreach (Material m in rend.materials) {
            m.SetColor("_Color", color);
          }
        }
      }
    }
  } //SetAttackVisible
}
