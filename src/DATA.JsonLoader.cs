/*
 * Reads one named entry from the shared tarball, decodes its bytes as UTF-8 JSON into an array of
 * T, and hands the array or an error text to the callback, which always runs before Load returns.
 */
using System;
using System.Text;
using UnityEngine;

public partial class DATA
{
	private class JsonLoader
	{
		public ObfuscatedTarBall tarball;

		public class CallBackParam<T>
		{
			public T[] Data;

			public string Error;
		}

		public void Load<T>(string file, Action<CallBackParam<T>> callback) where T : new()
		{
			CallBackParam<T> callBackParam = new CallBackParam<T>();
			Debug.Log((object)file);
			byte[] content = tarball.TryGetContent(file);
			// A missing entry or a parse exception sets Error and leaves Data null, so callers
			// must test Error first.
			if (content == null)
			{
				callBackParam.Error = file + "がtarから取得できない";
			}
			else
			{
				try
				{
					callBackParam.Data = JsonDataBinding.GetArrayFromAssetText<T>(Encoding.UTF8.GetString(content));
				}
				catch (Exception ex)
				{
					callBackParam.Data = null;
					callBackParam.Error = ex.ToString();
				}
			}
			callback(callBackParam);
		}
	}
}
