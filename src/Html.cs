/*
 * Opens a WebViewObject on a new GameObject and loads a page into it. Margins given in 1136×640
 * design units are scaled to the device screen, with a black-bar offset added when the aspect
 * ratios differ. Delete destroys that GameObject.
 */
using UnityEngine;

public class Html
{
	GameObject		m_obj;

	/*
	 * 画面ポジションはWebViewPluginを参考にしてます
	 * フルスクリーン表示なので
	 * (左上、Html) (サイズ更新、iOSはOK)
	 * 0, 0 / 0, 0 / 4, 3以外は適当なんで
	 * pファイルを修正する必要があるのかも
	 */
	public Html(string url, int left, int top, int right, int bottom)
	{
		GameObject	obj	= new GameObject("Html");

		try
		{
			WebViewObject	webViewObject	= obj.AddComponent<WebViewObject>();
			webViewObject.Init(null);
			if(url.StartsWith("http://") == false && url.StartsWith("https://") == false)
			{
				// A bare name becomes a page on the API server, so "help" becomes URL_API() +
				// "html/help.html".
				url	= GL.URL_API() + "html/" + url + ".html";
			}
			webViewObject.LoadURL(url);

			webViewObject.SetVisibility(true);
			Debug.Log(string.Format("Screen {0}. {1}", Screen.width, Screen.height));

			float	sca		= (0.0f
							+ (((float)GL.SCR_W)/((float)GL.SCR_H))
							);

			float	scr		= (0.0f
							+ (((float)Screen.width)/((float)Screen.height))
							);

			// Scaling fits by width unless the screen is wider than 1136:640, in which case it
			// fits by height. For example, a 2048×1536 screen gives bf = 2048/1136 ≈ 1.80 and a
			// top offset of about 191 pixels.
			float	bf		= ((float)Screen.width)/((float)GL.SCR_W);
			if(sca < scr)
			{
				bf	= ((float)Screen.height)/((float)GL.SCR_H);
			}

			left	= (int)((int)left*bf);
			top		= (int)((int)top*bf);

			right	= (int)((int)right*bf);
			bottom	= (int)((int)bottom*bf);

			//黒帯
			if(sca > scr)
			{
				int	_top	= (int)((float)(Screen.height - ((float)Screen.width / (float)sca))/2.0f);
				top		+= _top;
				bottom	+= _top;
			}
			else if(sca < scr)
			{
				int	_left	= (int)((float)(Screen.width - ((float)Screen.height * (float)sca))/2.0f);
				left	+= _left;
				right	+= _left;
			}

			webViewObject.SetMargins(left, top, right, bottom);
		}
		catch (System.DllNotFoundException e)
		{
			Debug.Log(e);
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}

		// m_obj is set even if setup throws, so Delete still removes the GameObject.
		m_obj		= obj;
	}
	 
	public void Update()
	{
	}

	public void Delete()
	{
		Object.Destroy(m_obj);
	}
}
