/*
==============================================================================
名前：Debug
機能：デバック用クラス
Ver.：Unity 4.3
作成：2012.11.12
==============================================================================
*/
using UnityEngine;

/*
==============================================================================

 デバック用クラス

==============================================================================
*/
public class Debug : MonoBehaviour
{
/*
==============================================================================
Log
		コンソールへ出力
==============================================================================
*/
public static void Log(object message)
{
}

/*
==============================================================================
Log
		コンソールへ出力
==============================================================================
*/
public static void Log(object message, Object context)
{
}

/*
==============================================================================
LogWarning
		コンソールへ出力
==============================================================================
*/
public static void LogWarning(object message)
{
}

/*
==============================================================================
LogWarning
		コンソールへ出力
==============================================================================
*/
public static void LogWarning(object message, Object context)
{
}

/*
==============================================================================
LogError
		コンソールへ出力
==============================================================================
*/
public static void LogError(object message)
{
}

/*
==============================================================================
LogError
		コンソールへ出力
==============================================================================
*/
public static void LogError(object message, Object context)
{
}

/*
==============================================================================
Break
		ブレーク
==============================================================================
*/
public static void Break()
{
}

/// <summary>
/// Each overload has an empty body, so nothing is drawn. Because this class sits in the global
/// namespace, an unqualified Debug call in a file that imports UnityEngine binds to these members
/// and not to the engine's logger, so those calls also do nothing.
/// </summary>
public static void DrawLine(Vector3 start, Vector3 end)
{
}
/// <summary>
/// The overloads differ only in how many drawing parameters they accept. None of them uses its
/// arguments or keeps any state between calls.
/// </summary>
public static void DrawLine(Vector3 start, Vector3 end, Color color)
{
}
public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
{
}
/// <summary>
/// Duration and depthTest are taken and ignored like the rest, so callers passing them get the same
/// no-op result.
/// </summary>
public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
{
}
/// <summary>
/// Internal, so only code in the same assembly can call it. A false result neither logs nor halts
/// execution.
/// </summary>
static internal void Assert(bool result)
{
}
}
