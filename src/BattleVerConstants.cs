public class BattleVerConstants
{
	/// <summary>
	/// Motion numbers of battle characters.
	/// </summary>
	public enum AnimId
	{
		SHOT_FLOATING = 104
	}
}
