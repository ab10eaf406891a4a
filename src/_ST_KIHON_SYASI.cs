 /// <summary>
 /// Basic chassis type record holding ton, type, model and ana_kaizo as plain public fields.
 /// </summary>
 public class _ST_KIHON_SYASI
{
  #region フィールド

  public ushort ton;  //積載量
  public byte   type; //種類 
  public byte   model;    //車体形
  public byte   ana_kaizo;    //穴改造特性？
  #endregion

  //コンストラクタ-------------------------
  public _ST_KIHON_SYASI()
  {}
}
