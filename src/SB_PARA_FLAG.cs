/// <summary>
/// Camera bits of SB_PARA.flag. ACTOR and F_TARGET are the actor and target bits of the
/// SB_PARA_FLAG_* set; the side and state bits take bit 31, which that set leaves free; nothing sets them.
/// </summary>
public static class SB_PARA_FLAG
{
	public const uint ACTOR = mm4.SB_PARA_FLAG_ACTOR;
	public const uint F_TARGET = mm4.SB_PARA_FLAG_TARGET;
	public const uint PCMONS = 2147483648u;
	public const uint ENEMY = 2147483648u;
	public const uint PCACT = 2147483648u;
	public const uint DOWN = 2147483648u;
}
