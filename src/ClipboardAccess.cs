/*
 * Reads and writes the system clipboard through GUIUtility's non-public static systemCopyBuffer,
 * which is located by reflection on first use and cached in _pi.
 */
using System;
using UnityEngine;
using System.Reflection;

public class ClipboardAccess
{
	static PropertyInfo _pi;

	static PropertyInfo _GetGuiUtilityInfo()
	{
		if (_pi == null)
		{
			Type entityEngineType = typeof(GUIUtility);

			// PropertyInfo
			_pi = entityEngineType.GetProperty("systemCopyBuffer", BindingFlags.NonPublic | BindingFlags.Static);

			// Throwing leaves _pi null, so each later call retries the lookup.
			if (_pi == null)
			{
				throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
			}
		}

		return _pi;
	}

	public static string SystemCopyBuffer
	{
		get
		{
			PropertyInfo pinfo = _GetGuiUtilityInfo();
			return (string)pinfo.GetValue(null, null);
		}
		set
		{
			PropertyInfo pinfo = _GetGuiUtilityInfo();
			pinfo.SetValue(null, value, null);
		}
	}
}
