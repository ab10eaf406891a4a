 /// <summary>
 /// Plain initial record: syori_no, nine equipment numbers and six colour bytes.
 /// </summary>
 public class _ST_INIT
{
  public byte    syori_no;
  public ushort[] soubi = new ushort[9];			//装備
  public byte[] color = new byte[6];				//色
}
