using UnityEngine;


public class Tank: GameObject2 {
  private int m_id;
  private ControlTank m_control;

  //! コンストラクタ
  //	@param id		ID
  public Tank(int id): base(GetFileName(id)) {
    Init(id);
  } //Tank()

  //! コンストラクタ
  //	@param id		ID
  //	@param go		GameObject
  public Tank(int id, GameObject go): base(go) {
    Init(id);
  } //Tank()

  //! ファイル名を取得
  //	@param id	ID
  //	@return		ファイル名
  static public string GetFileName(int id) {
    // Ids are padded to two digits, e.g. id 5 gives chara/tank/tank05.
    return "chara/tank/tank" + string.Format("{0:D2}", id);
  } //GetFileName()

  //! オブジェクトを取得
  //	@param id		ID
  //	@return			オブジェクト
  static public GameObject GetObj(int id) {
    Debug.Log(string.Format("Tank.GetObj({0})", id));
    return GL.m_server.LoadCacheMemoryObj("tank" + string.Format("{0:D2}", id), Tank.GetFileName(id));
  } //GetObj()

  //! オブジェクの初期化
  //	@param id		ID
  private void Init(int id) {
    m_id = id;
    m_control = AddComponent<ControlTank>();
    m_control.Init(this, m_id);
  } //Init()

  //! 消去
  public override void Delete() {
    // The control component is destroyed before the base object so it never outlives it.
    Object.Destroy(m_control);
    base.Delete();
  } //Delete

  //! 色設定
  //  @param[in] n		色(0～6)
  public void SetColor(int n) {
    m_control.SetColor(n);
  } //SetColor()

  //スケール設定
  public void SetScl(float n) {
    m_control.SetScl(n);
  }

  //! ID取得
  //	@return			ID
  public int GetId() {
    return m_id;
  } //GetId()

  //! 影の表示
  public void SetShadow(bool flag) {
    m_control.SetShadow(flag);
  }
  public ControlTank Control {
    get {
      return m_control;
    }
  } //Control
} //Tank
