/*
 * Runs the one-time startup of game data as a coroutine and keeps a flag so that later calls skip
 * all but an optional DATA reload; it also offers random-number helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GameMain : mm4
{
	static public bool s_needJsonDownload = false;

	static private bool s_isInitializeGameData = false;

	public static int sys_msgU (int i)
	{
		return 0;
	}

	public static bool IsInitializeGameData { get { return s_isInitializeGameData; } }

	/// <summary>
	/// The first run loads the UI, shows loading, then initialises push notices, AGAPI, user work,
	/// game data and DATA in that order; later runs only repeat DATA.StartInitialize when
	/// s_needJsonDownload is set.
	/// </summary>
	public static IEnumerator Init()
	{
		
		if (s_isInitializeGameData)
		{
			//途中からプロセスが再開するため、主に whenComplete の呼び出し位置の調整で使用している。
			if (s_needJsonDownload)
			{
				yield return GL.StartCoroutine(DATA.StartInitialize ());
			}
			yield break;
		}

        yield return GL.StartCoroutine(GL.LoadUI());
        GL.Loading(true);

        PushNotification.Initialize(g_config.push_notice);
        AGAPI.StartInitialize ();
		yield return GL.StartCoroutine (AGAPI.WaitForInitialize ());

        UserWork.Initialize();

		yield return GL.StartCoroutine (GameData.LoadGameData()); 
        yield return GL.StartCoroutine(DATA.StartInitialize ());
		
		GL.Loading( false );

		// The flag is set only once every load has finished, so an interrupted first run starts
		// again from the beginning.
		s_isInitializeGameData = true;

        if (UnityEngine.Application.loadedLevelName != "Title")
        {
       
            UT.ChangeScene("Title", false);
            // Once the Title scene change is requested, this loop yields forever, so the coroutine
            // never completes; leaving the scene is what ends it.
            while (true)
            {
                yield return null;
            }

        }
	}

    public static int RANSU_SET(int input)
    {
        // Range with int arguments excludes the upper bound, giving 0 to input-1; the three
        // helpers behave identically.
        int ret = UnityEngine.Random.Range(0, input);
        return ret;
    }

    public static int RANSU_SET2(int input)
    {
        int ret = UnityEngine.Random.Range(0, input);
        return ret;
    }

    public static int RANSU_SET3(int input)
    {
        int ret = UnityEngine.Random.Range(0, input);
        return ret;
    }
};
