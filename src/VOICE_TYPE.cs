/// <summary>
/// Which voice set mm4.PC_VOICE_CALL plays from.
/// </summary>
public enum VOICE_TYPE
{
	VOICE_BTL,
}
