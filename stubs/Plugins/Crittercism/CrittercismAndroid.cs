// Stand-in for the Crittercism crash-reporting plug-in: keeps the user name and breadcrumbs and
// reports nothing.
using System.Collections.Generic;

public static class CrittercismAndroid
{
	public static string username;
	public static readonly List<string> breadcrumbs = new List<string> ();

	public static void SetUsername (string name)
	{
		username = name;
	}

	public static void LeaveBreadcrumb (string breadcrumb)
	{
		breadcrumbs.Add (breadcrumb);
	}
}
