 /// <summary>
 /// Plain weapon record of five public fields, described by their comments, with no behaviour.
 /// </summary>
 public class _SM_BUKI
{
  public ushort  kougeki;     //攻撃力
  public ushort    tokusei;   //砲弾の持つ特性
  public ushort  anime;    	//専用アニメ
  public byte    hani;   		//攻撃距離
  public byte    icon;    		//アイコン

  //コンストラクタ----------------------------
  public _SM_BUKI()
  {
  }
}
