// Stand-in for the unity-webp plug-in (WebP.Texture2DExt, WebP.Error): the art is missing, so it
// reads only the picture's size from the WebP header and gives a blank Texture2D of that size.
using UnityEngine;

namespace WebP
{
	public enum Error
	{
		Success,
		InvalidHeader,
	}

	public static class Texture2DExt
	{
		public static Texture2D CreateTexture2DFromWebP (byte[] data, bool mipmap, bool linear, out Error error)
		{
			error = Error.InvalidHeader;
			if (data == null || data.Length < 30 || Tag (data, 0) != "RIFF" || Tag (data, 8) != "WEBP") {
				return null;
			}
			int width, height;
			switch (Tag (data, 12)) {
			case "VP8 ":	// lossy: 14-bit sizes after the frame tag and start code
				width = (data [26] | data [27] << 8) & 0x3fff;
				height = (data [28] | data [29] << 8) & 0x3fff;
				break;
			case "VP8L":	// lossless: 14-bit sizes less one after the signature byte
				int bits = data [21] | data [22] << 8 | data [23] << 16 | data [24] << 24;
				width = (bits & 0x3fff) + 1;
				height = (bits >> 14 & 0x3fff) + 1;
				break;
			case "VP8X":	// extended: 24-bit canvas sizes less one
				width = (data [24] | data [25] << 8 | data [26] << 16) + 1;
				height = (data [27] | data [28] << 8 | data [29] << 16) + 1;
				break;
			default:
				return null;
			}
			error = Error.Success;
			return new Texture2D (width, height);
		}

		static string Tag (byte[] data, int offset)
		{
			return System.Text.Encoding.ASCII.GetString (data, offset, 4);
		}
	}
}
