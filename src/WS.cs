public class WS : mm4
{
	/// <summary>
	/// Intentionally empty; it does nothing when called.
	/// </summary>
	public static void WS_MessageClose()
	{
	}

	public static void WS_Challenge(bool winning)
	{
	}
}
