/*
 * Runs the title scene as a coroutine. It waits for AGAPI initialization, shows the title UI,
 * fades in if the screen is dark, starts the title BGM, polls until the UI ends, then switches to
 * "Game".
 */
using UnityEngine;
using System.Collections;

public class Title : GlobalMonoBehaviour {

	IEnumerator Start() {
		// クラッシャレージ初期化
		Crittercism.Initialize();

		AGAPI.StartInitialize();
		yield return StartCoroutine(AGAPI.WaitForInitialize());

		CUiTitle ui_title = new CUiTitle();
		ui_title.initialize();

		// フェードに黒が設定されていたらフェードインする
		if (FadeManager.GetFadeOut() != 0) {
			FadeManager.FadeIn(7.5f);
			while (FadeManager.IsPlay()) yield return 0;						// フェードインの終了待ち
		}

		SoundManager.PlayBGM(SoundManager.BGM_LABEL.TITLE, true, 0f);
		yield return StartCoroutine(GL.LoadUI());

		bool clear_cache = false;

		while (true) {
			// タイトル画面の終了待ち
			if (ui_title.is_end() == true) {
				// The cache flag is read before release, so it survives the UI being torn down.
				clear_cache = ui_title.IsClearCache();
				ui_title.release();
				ui_title = null;
				break;
			}

			yield return 0;
		}

		Menu.ResetStartDay();

		// 次のシーンに移行する
		UT.ChangeScene("Game", clear_cache);
		while (true) yield return 0;	// 次のシーンの読み込みが終了するまで待つ
	}

}
