/// <summary>
/// SBTLANIME.tt, the flight style of a battle animation.
/// </summary>
public enum TT_PROG
{
	TT_PROG_30 = 30
}
