 /// <summary>
 /// Holds only tai_syuzoku, a byte table of 5 rows by 2 columns.
 /// </summary>
 public class _SM_VSM
{
  public byte[ , ] tai_syuzoku = new byte[5, 2];
  public _SM_VSM()
  {}
}
