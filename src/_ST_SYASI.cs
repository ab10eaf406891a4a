 /// <summary>
 /// Chassis record of plain public fields with no behaviour; ana holds five entries and kaizo_gauge
 /// three, and every field starts at zero on construction.
 /// </summary>
 public class _ST_SYASI
{
  #region フィールド

  public byte    kaizo_max;     //改造可能最大回数 
  public ushort  sp; //スピード 
  public byte    syubi; //首鰭型式 
  public byte    kihon; //車体の型式を特定するコード 
  public ushort[] ana = new ushort[5];    //アナ種別？アナ個数 [0]>0:アナ 0:1,初期値<0: 2,ダイヤ/[1]<0:+0,1,2,3,4/0:5/>0:6
  public byte    d_engine_f;    //デフォルトエンジンフラグ?
  public byte    d_cunit_f; //デフォルトCUNITフラグ?
  public byte    _tokui;    //車体得意分野 
  public byte    tokui_initial_lv; //得意分野初期開始レベル
  public byte    color;     //ボデーカラー
  public ushort[] kaizo_gauge = new ushort[3];
  #endregion

  //コンストラクタ-------------------------
  public _ST_SYASI()
  {
  }
}
