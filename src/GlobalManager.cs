/*
==============================================================================
名前：GlobalManager.cs
機能：GlobalManager クラスの定義
Ver.：Unity 4.3
作成：2014.2.6
==============================================================================
*/
using UnityEngine;
using System.Collections;

public class GlobalManager : Singleton<GlobalManager>
{
	/******
	 * Loading
	 ***********************/
	public GameObject2	m_loading;

	GameObject2		m_poti;
	Text			m_now_loading;

	byte			m_loading_frame;
	byte			m_loading_wait;

	/// <summary>
	/// These are frame countdowns. m_loading_on is set to 5 and shows the indicator when it reaches
	/// zero, counting the trigger frame. m_loading_off is set to 7 and hides it the same way.
	/// </summary>
	byte			m_loading_on;
	byte			m_loading_off;

	bool			m_loading_going;

	// Use this for initialization
	IEnumerator Start ()
	{
		yield break;
	}

	/*
	 * 初期化部分必要なし
	 */
	public IEnumerator ReadyLoading()
	{
		// The null check builds the loading UI only once. DontDestroyOnLoad then keeps it across
		// scene loads.
		if(m_loading == null)
		{
			//Prefab,misc,UI
			m_loading	= new GameObject2("ui/FIX/nowloading");
			m_loading.SetLayer(LAYER.FADE);

			m_poti	= new GameObject2(m_loading.FindObject("icon_poti"));

			m_loading.SetVisible(false, false);

			m_now_loading	= m_loading.FindText("now_loading");

			GameObject.DontDestroyOnLoad(m_loading.m_obj);
		}

		yield break;
	}

	//Loading中央円
	public void LoadingVisible(bool on)
	{
		if(on)
		{
			//背景色によって変更
			if(m_now_loading != null)
			{
				Color col;
				// Text is black when GetFadeOut returns 2 and white otherwise, so it stays
				// readable against the fade colour.
				if(FadeManager.GetFadeOut() == 2)
				{
					col	= Color.black;
				}
				else
				{
					col	= Color.white;
				}
				m_now_loading.SetColor((Color32)col);
			}

			m_loading_going	= true;
		}
		else
		{
			m_loading_going	= false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_loading != null)
		{
			// Pending API requests also trigger the indicator, even without a LoadingVisible(true)
			// call.
			if(m_loading_going || AGAPI.m_request_count > 0)
			{
				if(m_loading.GetVisible() == false && m_loading_on == 0)
				{
					m_loading_on	= 5;
					m_loading_off	= 0;
				}
			}
			else
			{
				if(m_loading.GetVisible() && m_loading_off == 0)
				{
					m_loading_on	= 0;
					m_loading_off	= 7;
				}
			}

			if(m_loading.GetVisible())
			{
				// The frame counter resets every 6 Updates. On each reset the icon moves to the
				// next UV cell, cycling 1, 2, 3, 0.
				if(++m_loading_frame > 5)
				{
					m_loading_frame	= 0;
					if(++m_loading_wait > 3)
					{
						m_loading_wait	= 0;
					}

					if(m_poti != null)
					{
						m_poti.SetUV(m_loading_wait, 0);
					}
				}

				if(m_loading_off > 0)
				{
					if(-- m_loading_off <= 0)
					{
						m_loading.SetVisible(false, false);
					}
				}
			}
			else if(m_loading_on > 0)
			{
				if(--m_loading_on <= 0)
				{
					m_loading.SetVisible(true, false);
				}
			}
		}

		if(GL.m_tex_unload)
		{
			GL.m_tex_unload	= false;
			// Requests are only counted here. The counter reaches 11 on every eleventh request,
			// and only then is the cache unloaded.
			if(++GL.m_tex_unload_cnt > 10)
			{
				GL.m_tex_unload_cnt	= 0;
				Resources.UnloadUnusedAssets();
			}
		}
	}
}
