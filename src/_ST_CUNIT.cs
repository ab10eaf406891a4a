 /// <summary>
 /// Unit record: tokui and tokui_initial_lv are parallel three-entry arrays, and _ST_ITEM copies
 /// the initial levels into para3 and reads kaizo_max, meicyu and kaihi for its calculations.
 /// </summary>
 public class _ST_CUNIT
{
  #region フィールド
  
  public byte    kaizo_max;  //改造可能最大回数
  public byte    meicyu;     //ユニット命中力 
  public byte    kaihi;      //ユニット回避力 
  public byte    shoki_tokuseisu;   //ユニット初期獲得特性数
  public byte    model;      //ユニットで描くボデー番号
  public byte[] tokui = new byte[3];				//ユニット指定得意分野１、２、３
  public byte[] tokui_initial_lv = new byte[3];	//ユニット初期得意分野レベル１、２、３
  public ushort[] kaizo_gauge = new ushort[3];
  #endregion

  //コンストラクタ---------------------------
  public _ST_CUNIT()
  {}
}
