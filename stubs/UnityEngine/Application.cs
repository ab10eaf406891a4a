// Stands in for the Unity engine's application-level statics: Application, Time, Screen, SleepTimeout,
// SystemInfo, Caching, Debug and the SerializeField attribute.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum ThreadPriority
	{
		BelowNormal = 1,
		High = 4
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_log;

		public static void RegisterLogCallback(LogCallback handler) { s_log = handler; }

		/// <summary>URLs the game asked the system to open, in order (nothing is opened).</summary>
		public static readonly List<string> openedURLs = new List<string>();

		static string DataDir
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "game-data") : dir;
			}
		}

		static string Dir(string sub)
		{
			string dir = Path.Combine(DataDir, sub);
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Unlike Unity's per-platform folder, this is a files folder under GAME_DATA_DIR, or under
		/// game-data in the system temp folder when that variable is unset or empty; it is created
		/// on every read.
		/// </summary>
		public static string persistentDataPath { get { return Dir("files"); } }
		public static string temporaryCachePath { get { return Dir("cache"); } }
		/// <summary>
		/// Unity gives the game's data folder; this stub gives the program's base directory.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		/// <summary>The level is loaded at the end of the current frame.</summary>
		public static void LoadLevel(string name) { PlayerLoop.s_pendingLevel = name; }

		public static void OpenURL(string url) { openedURLs.Add(url); }
	}

	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();

		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int captureFramerate { get; set; }
		/// <summary>
		/// Counts from when this class's stopwatch starts, not from player start as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = (captureFramerate > 0 ? 1f / captureFramerate : dt) * timeScale;
			time += deltaTime;
		}
	}

	public static class Screen
	{
		/// <summary>The host sets the size; the game lays out for 1136 x 640.</summary>
		public static int width { get; set; } = 1136;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Unity returns the device's model; this stub always returns Player.
		/// </summary>
		public static string deviceModel { get { return "Player"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache()
		{
			string dir = Path.Combine(Application.temporaryCachePath, "bundles");
			if (Directory.Exists(dir))
			{
				Directory.Delete(dir, true);
			}
			return true;
		}
	}

	/// <summary>Writes to stderr and hands each message to the callback registered with Application.</summary>
	public static class Debug
	{
		public static void Log(object message) { Write(message + "", "", LogType.Log); }
		public static void LogWarning(object message) { Write(message + "", "", LogType.Warning); }
		public static void LogError(object message) { Write(message + "", "", LogType.Error); }
		public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception); }

		static void Write(string message, string stackTrace, LogType type)
		{
			Console.Error.WriteLine(type == LogType.Log ? message : type + ": " + message + (stackTrace == "" ? "" : "\n" + stackTrace));
			if (Application.s_log != null)
			{
				Application.s_log(message, stackTrace, type);
			}
		}
	}
}
