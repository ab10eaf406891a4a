// Stand-in for the UCSS remoting plug-in's settings.
public static class UCSSconfig
{
	public static int amfDefaultVersion = 3;
	/// <summary>Seconds a request waits for its reply when it names no time-out of its own.</summary>
	public static int requestDefaultTimeOut = 15;
}
