// Stand-in for the Google Analytics V3 plug-in component: keeps the app's ids and the screens logged
// and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public string bundleIdentifier;
	public string bundleVersion;
	public readonly List<string> screens = new List<string> ();

	public void LogScreen (string title)
	{
		screens.Add (title);
	}
}
