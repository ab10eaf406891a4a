// Stand-in for the sound engine's native binding (cktl*): there is no audio device, so it keeps the
// sounds started and reports nothing as still playing.
using System.Collections.Generic;

public static class Binding
{
	/// <summary>Sound ids started, in order.</summary>
	public static readonly List<int> played = new List<int> ();
	static int sequence;

	public static void cktlInit (int memorySize, int voices, string package, bool debug)
	{
	}

	public static void cktlLoadGroup (int group)
	{
	}

	/// <summary>Returns the sequence number of the started sound.</summary>
	public static int cktlStartSequence (int id, int volume, int pan)
	{
		played.Add (id);
		return sequence++;
	}

	public static void cktlChangeVolume (int sequenceNumber, int volume)
	{
	}

	public static void cktlStopSequence (int sequenceNumber, int fade)
	{
	}

	public static void cktlStopAllSequence ()
	{
	}

	public static void cktlPauseSequence (int sequenceNumber)
	{
	}

	/// <summary>Nothing is still playing.</summary>
	public static int cktlGetPlayerInfo (int kind, int index)
	{
		return 0;
	}
}
