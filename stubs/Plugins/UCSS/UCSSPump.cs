// Part of the UCSS remoting plug-in stand-in: a behaviour kept across scenes whose Update runs the
// queued UCSS callbacks on the game's thread, once a frame.
using UnityEngine;

public class UCSSPump : MonoBehaviour
{
	static UCSSPump pump;

	internal static void Ensure ()
	{
		if (pump == null) {
			var go = new GameObject ("UCSS");
			Object.DontDestroyOnLoad (go);
			pump = go.AddComponent<UCSSPump> ();
		}
	}

	void Update ()
	{
		UCSS.RunCallbacks ();
	}
}
