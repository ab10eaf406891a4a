// Stand-in for the unity-webview plug-in's WebViewObject: keeps the page, visibility and margins it
// is given and shows nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public Action<string> callback;
	public string url;
	public bool visibility;
	public int left, top, right, bottom;

	public void Init (Action<string> cb)
	{
		callback = cb;
	}

	public void LoadURL (string url)
	{
		this.url = url;
	}

	public void SetVisibility (bool v)
	{
		visibility = v;
	}

	public void SetMargins (int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}
}
