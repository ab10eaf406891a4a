/*
 * Thin wrapper whose load_texture returns a fresh screen capture from UT.Capture.
 */
using UnityEngine;

internal class CCaptureScreenShot
{
	public CCaptureScreenShot()
	{
	}

	public void save_texture()
	{
	}

	public Texture2D load_texture()
	{
		return UT.Capture();
	}
}
