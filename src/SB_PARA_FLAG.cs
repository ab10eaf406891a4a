/// <summary>
/// Side and state bits of SB_PARA.flag that the camera tests. Nothing sets them, so they take
/// bit 31, which the SB_PARA_FLAG_* set leaves free.
/// </summary>
public static class SB_PARA_FLAG
{
	public const uint PCMONS = 2147483648u;
	public const uint PCACT = 2147483648u;
	public const uint DOWN = 2147483648u;
}
