/// <summary>
/// SB_PARA.act_zokusei: what an action is made with.
/// </summary>
public enum ZOKUSEI
{
	SYU = 1,
	MICHI = 2,
	MON = 3,
	DOUGU = 7,
	HANE = 16
}
