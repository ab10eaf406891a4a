 /// <summary>
 /// Job record of plain public fields, two byte multipliers and five ushort averages, with no
 /// behaviour.
 /// </summary>
 public class _SM_JOB
{
  public byte    wanryoku;   	//腕力ステータスの倍率 
  public byte    souryoku;   	//走力・気張力の倍率
  public ushort   heikin_wan; 	//同じ職業を持つ人たちの平均的な腕力
  public ushort   heikin_sou; 	//同じ職業を持つ人たちの平均的な走力
  public ushort   heikin_sen; 	//同じ職業を持つ人たちの平均的な戦闘力
  public ushort   heikin_un;  	//同じ職業を持つ人たちの平均的な運力
  public ushort   heikin_buki;	//・武器枠での平均能力値(動的に計算する予定なのでもう使用しない)
}
