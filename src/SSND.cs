/// <summary>
/// Routes sound-effect IDs to SoundManager.PlaySE, casting unsigned IDs to int.
/// </summary>
public class SSND
{
	public static void PLAY_SE(int seID)
	{
		SoundManager.PlaySE(seID);
	}

	public static void PLAY_SE(uint seID)
	{
		SoundManager.PlaySE((int)seID);
	}
}
