/*
 * Loads a weapon model named tw plus a four-digit ID (ID 1 gives tw0001), hides its Attack1 to
 * Attack9 firing-hole renderers on creation, and swaps its textures by colour number. When no
 * texture matches, SetColor falls back to the base colour of the colour's block of 20.
 */
using UnityEngine;

// TankWeapon

public class TankWeapon : GameObject2 {
  private int m_id;
  private int m_colorID;

  //! コンストラクタ
  //	@param id		ID
  public TankWeapon(int id) : base(GetFileName(id), "chara/tweapon") {
    Init(id);
  } //TankWeapon(int)

  //! コンストラクタ
  //	@param id		ID
  //	@param go		GameObject
  public TankWeapon(int id, GameObject go) : base(go) {
    Init(id);
  } //TankWeapon()

  //! ファイル名を取得
  //	@param id	ID
  //	@return		ファイル名
  static public string GetFileName(int id) {
    return "tw" + string.Format("{0:D4}", id);
  } //GetFileName()

  private void Init(int id) {
    m_id = id;
    m_colorID = 0;
    //射出穴を消す
    string[] hide_target = new string[ControlTank.TANK_WEAPON_ATTACK_MAX];
    for (int i = 0; i < ControlTank.TANK_WEAPON_ATTACK_MAX; i++) {
      hide_target[i] = "Attack" + (i + 1);
    }
    //武器についてくる穴は消しておく！
    UT.SetRenderEnabled(m_obj, hide_target, false);
  } //Init()

  //! 消去
  public override void Delete() {
    base.Delete();
  } //Delete()

  public int GetId() { return m_id; }//GetId()

  //! 武器色設定
  //	@param n	色(2桁)
  public void SetColor(int n) {
    string tex_prefix = "w" + string.Format("{0:D3}", m_id) + "_";

    //あったか確認
    bool bFind = false;
    foreach (Renderer name in m_obj.GetComponentsInChildren<Renderer>()) {
      for (int j = 0, j_max = name.materials.Length; j < j_max; j++) {
        Material m = name.materials[j];
        string name_org = m.name;
        // A trailing (Instance) tag is cut along with the character before it, so metal_B
        // (Instance) becomes metal_B.
        int c = name_org.IndexOf("(Instance)");
        if (c > 0) {
          name_org = name_org.Substring(0, c - 1);
        }

        if (name_org != "hide") {
          System.Text.StringBuilder sb = new System.Text.StringBuilder();
          int len = name_org.Length - 1;

          sb.Append(tex_prefix);
          // A name ending in A or B picks that letter, and other names use A. Example: weapon 12,
          // colour 3, name ending in B loads w012_B03.
          if (name_org.IndexOf("A") == len) {
            sb.Append("A");
          } else if (name_org.IndexOf("B") == len) {
            sb.Append("B");
          } else {
            sb.Append("A");
          }
          sb.Append(string.Format("{0:D2}", n));
          // Texture name

          Texture2D tex = GL.m_server.LoadCacheMemoryTex(sb.ToString(), "chara/tweapon");
          if (tex != null) {
            m.mainTexture = tex;
            GL.m_tex_unload = true;
            bFind = true;
          }
        }
      }
    }
    m_colorID = n;
    // Falls back only once: colour 47 retries as 40, which is a multiple of 20, so the call does
    // not recurse again.
    if (m_colorID % 20 != 0 && bFind == false) {
      Debug.Log("武器テクスチャ無かったから0番にしてみる (col_id=" + n);
      SetColor(n - n % 20);
    }
  } //SetColor()

  //! 武器色取得
  //	@return	色
  public int GetColor() {
    return m_colorID;
  } //GetColor()

} //TankWeapon
