 /// <summary>
 /// Trait record of public fields whose data1 and data2 are held as ConstValuePaser wrappers over
 /// uint and int.
 /// </summary>
 public class _SM_TOKUSEI
{
  public string  name;         //名前
  public byte    tama_type;
  public byte    zokusei;      //属性
  public byte    kyori;
  public byte    atk_type;
  public ConstValuePaser<uint> data1;
  public ConstValuePaser<int> data2;

  //コンストラクタ----------------------------
  public _SM_TOKUSEI()
  {
  }
}
