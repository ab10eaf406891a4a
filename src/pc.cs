/// <summary>
/// Returns the first btl_para index from 0 to 8 whose id is nonzero and for which para_sibou is
/// false, or -1 if there is none.
/// </summary>
internal class pc : mm4
{
	public static int pc_seizon_first()
	{
		for (int i = 0; i < 9; i++)
		{
			SB_PARA sb_PARA = mm4.btl_para[i];
			if (sb_PARA.id != 0 && !mm4.para_sibou(sb_PARA))
			{
				return i;
			}
		}
		return -1;
	}
}
