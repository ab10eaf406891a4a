/*
 * Declares an obsolete BattleAi subclass that holds public numeric fields and one private byte.
 */
using System;

[Obsolete()]
public class SM_JOB : BattleAi
{
	/// <summary>
	/// Each instance starts with nine zeroed entries.
	/// </summary>
	public ushort[] skil = new ushort[9];
	public ushort hp_max;
	public ushort heikin_hp;
	public ushort heikin_wan;
	public ushort heikin_tai;
	public ushort heikin_sou;
	public ushort heikin_sen;
	public ushort heikin_un;
	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public byte[][] tai_syuzoku;
	public byte wanryoku;
	public byte tairyoku;
	public byte	souryoku;
	private byte 防御力;
}
