/*
 * Provides a voice-playback query that always answers false and logs a warning.
 */
using UnityEngine;

public class Sound
{
	public static bool IsPlayingVoice()
	{
		Debug.LogWarning("Sound.IsPlayingVoice() 無い");
		return false;
	}
}
