/*
 * 所有TANK
 */
using System;
using UnityEngine;

/// <summary>
/// 所有TANK
/// </summary>
#region _STANK
public class _STANK : System.ICloneable
{
    public string name;
    public byte jyotai;
    public ushort sp;
    /// <summary>
    /// Eleven equipment part ids, read slot for slot by PreviewTank, where 0 means the slot is
    /// empty.
    /// </summary>
    public int[] soubi = new int[11];

	public _STANK()
	{
	}

	#region ICloneable Members
	public object Clone()
	{
		// MemberwiseClone would share soubi with the source, so the copy gets its own array from
		// Array.Clone.
		_STANK newObj = (_STANK)this.MemberwiseClone();
		newObj.soubi = (int[])soubi.Clone();
		return newObj;
	}
	#endregion
}
#endregion
