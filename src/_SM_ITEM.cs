 /// <summary>
 /// Pairs an item number with a count; both fields start at zero.
 /// </summary>
 public class _SM_ITEM
{
  public ushort  no;      //アイテム番号
  public ushort  kazu;    //個数

  //コンストラクタ----------------------------
  public _SM_ITEM()
  {
  }
}
