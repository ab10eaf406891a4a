/*
 * Wraps one WWW request for a world's map JSON. StartDownload must come first, then the caller
 * yields WaitForDownload until the request ends, then reads GetError and, on no error, GetResult;
 * the last two throw InvalidOperationException while the request is still running.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

public partial class DATA
{
	public class MapDownlodContext
	{
		private WWW www;

		private string uri;

		public void StartDownload(string uri)
		{
			this.uri = uri;
			www = new WWW(uri);
		}

		public IEnumerator WaitForDownload()
		{
			if (www == null || www.isDone)
			{
				throw new InvalidOperationException();
			}
			yield return www;
		}

		public string GetError()
		{
			if (www == null || !www.isDone)
			{
				throw new InvalidOperationException();
			}
			string result = www.error;
			if (www.error != null)
			{
				Debug.LogError((object)www.url);
			}
			return result;
		}

		public QUEST_MAP_DATA[] GetResult()
		{
			if (www == null || !www.isDone)
			{
				throw new InvalidOperationException();
			}
			byte[] bytes = www.bytes;
			string fileName = Path.GetFileName(uri);
			// The downloaded file's own name is the Crypt password, so a URI ending in map/w1.json
			// is decoded with the key from "w1.json".
			byte[] data = ObfuscatedTarBall.Crypt(bytes, 0, bytes.Length, fileName);
			return JsonDataBinding.GetArrayFromAssetText<QUEST_MAP_DATA>(Encoding.UTF8.GetString(data));
		}
	}
}
