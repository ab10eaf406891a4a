 /// <summary>
 /// Initial character record of public fields only; name and name2 are fixed ushort arrays of 9 and
 /// 12, skil is a 3 by 3 byte grid and soubi holds three equipment numbers.
 /// </summary>
 public class _SM_INIT
{
  public byte   rare;      	//レア度 
  public byte   job;    //システム固有 ：初期職業
  public byte   sex;    //システム固有；初期性別
  public byte   kihon;    //性格
  public sbyte keduya; //計都耶－－＞未使用
  public byte   pic;  //画像 
  public byte   model;      //姿
  public ushort[] name = new ushort[9];				//名前
  public ushort[] name2 = new ushort[12];				//恐らく表示用こだわりなし
  public byte[,] skil =  new byte[3, 3];
  public ushort[] soubi = new ushort[3];			//装備
}
