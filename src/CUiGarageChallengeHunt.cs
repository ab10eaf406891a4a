/*
 * Runs the challenge-hunt screen as a state machine that the caller drives through initialize,
 * update each frame, is_end and release. initialize creates the list prefab and starts a coroutine
 * that fills huntData, and LOAD waits until that data exists and the list is ready before it
 * builds the scroll and seeds one claim flag per entry. In NORMAL, tapping a row flips its flag,
 * and the bulk button sends every flagged hunt id in one reward request. The reward coroutine
 * replaces huntData with the server reply and opens a message window listing the rewards. When
 * that window closes, REWORD_ALL returns to LOAD, so the scroll is rebuilt from the new data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Not a prefab itself: it owns one CUiGarageChallengeHuntList and, while rewards are shown, one
/// CUiMessageWindow, and release frees both.
/// </summary>
public class CUiGarageChallengeHunt {
	// チャレンジハントのリスト
	private CUiGarageChallengeHuntList challengeHuntList;

	// メッセージウィンドウ
	private CUiMessageWindow  messageWindow = null;

	// モード
	private eMODE msModeSeq;
	private enum eMODE {
		LOAD,			// ロード中
		NORMAL,			// 通常
		WAIT_API,		// APIコール待ち
		REWORD_ALL,		// 報酬獲得表示
		RELEASE,		// 終了
	}

	// チャレンジハントのデータ
	private AGCHuntData[]	huntData;
	/// <summary>
	/// Holds one flag per huntData element at the same index, and is rebuilt in LOAD so its length
	/// matches the array the scroll was built from.
	/// </summary>
	private bool []			aboRewardFlag;	// 一括報酬獲得フラグ

	// コンストラクタ
	public CUiGarageChallengeHunt () {
	}

	/** 初期化処理
	 */
	public void initialize () {
		// チャレンジハントのリスト
		challengeHuntList = new CUiGarageChallengeHuntList ();
		// The list only registers with CUiManager here and is created later, which is why LOAD
		// also waits for its is_normal before touching the scroll.
		challengeHuntList.initialize ();

		// チャレンジハントのデータ
		huntData = null;

		// 疑似コネクト処理
		GL.StartCoroutine(LoadWebData());

		// システムメッセージ表示
		CUiGarage.set_system_message ("チャレンジハントの内容を閲覧でき、達成済みのチャレンジハントをタップすると報酬を受け取ることができます。");


		// モード
		msModeSeq = eMODE.LOAD;
	}

	/** 終了処理
	 */
	public void release () {
		if (challengeHuntList != null) {
			challengeHuntList.release ();
			challengeHuntList = null;
		}
		if (messageWindow != null) {
			messageWindow.release ();
			messageWindow = null;
		}
	}

	private IEnumerator LoadWebData() {

		// データ準備
		AGAPI.Context_ArrayT<AGCHuntData> ctx = AGAPI.CHunt.GetList (1);
		// The context's value is not read; after the wait, the entries come from
		// UserWork.ChallengeHunts.
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		huntData = UserWork.ChallengeHunts;
		// An empty array keeps huntData non-null, and a non-null huntData is what ends the LOAD
		// wait, so a missing list gives an empty scroll.
		if (huntData == null) {
			huntData = new AGCHuntData[0];
		}

	}

	/** 更新処理
	 */
	public void update () {
		switch (msModeSeq) {
		case eMODE.LOAD:
			// Both conditions are needed: huntData is set by a coroutine, and the list prefab
			// finishes creating on its own schedule. After a reward claim this branch runs again
			// with the reply's data.
			if (huntData != null && challengeHuntList != null && challengeHuntList.is_normal ()) {
				// スクロールの作成
				challengeHuntList.CreateScroll(huntData);
				aboRewardFlag = new bool[huntData.Length];
				for (int i = 0; i < huntData.Length; i++) {
					// Completed hunts start checked, so the bulk button claims all of them unless
					// the player unticks some.
					aboRewardFlag[i] = huntData [i].complete_flag == 1;
					challengeHuntList.CheckItem (i, aboRewardFlag [i]);
				}
				// ボタンの状態を更新
				modeUpdateRewardButtonEnable ();

				// 通常モードへ
				msModeSeq = eMODE.NORMAL;
			}
			break;

		case eMODE.NORMAL:
			modeNORMAL ();
			break;

		case eMODE.REWORD_ALL:
			modeREWORD_ALL ();
			break;
		}
	}

	// モード：通常
	private void modeNORMAL () {
		if (challengeHuntList.is_normal () == false) {
			return;
		}

		challengeHuntList.update ();

		int pressButtonId = challengeHuntList.get_scroll_press_button ();
		// Scroll row buttons report 1000 plus the row index, so 1003 toggles row 3; values below
		// 1000 are not row presses.
		if (1000 <= pressButtonId) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			int index = pressButtonId - 1000;
			// The bound check skips ids past the flag array, but the button state is refreshed
			// either way.
			if (index < aboRewardFlag.Length) {
				aboRewardFlag [index] = !aboRewardFlag [index];
				// チェック反映
				challengeHuntList.CheckItem (index, aboRewardFlag [index]);
			}
			modeUpdateRewardButtonEnable ();
		}

		int touchId = InputManager.GetTouchBtnId();
		switch (touchId) {
		case 0:
			break;

		// 一括報酬獲得
		case 478:
			// Acts on release. List touch is turned off and the mode becomes WAIT_API, which
			// update does not handle, so no input is read until the coroutine picks the next mode.
			if (InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				challengeHuntList.set_enable_touch (false);
				GL.StartCoroutine(RequestHuntRewardHoldAPI());

				msModeSeq = eMODE.WAIT_API;
			}
			break;
		}

		// リターンボタン
		if (CUiGarage.is_press_return ()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			msModeSeq = eMODE.RELEASE;
		}

	}

	// APIリクエスト
	private IEnumerator RequestHuntRewardHoldAPI() {
		// 報酬受け取るIDを集める
		List<int> huntIdlist = new List<int> ();
		for (int i = 0; i < huntData.Length; i++) {
			if (aboRewardFlag [i]) {
				huntIdlist.Add(huntData [i].hunt_id);
			}
		}
		// With nothing flagged, the screen closes without calling the API.
		if (huntIdlist.Count == 0) {
			msModeSeq = eMODE.RELEASE;
			yield break;
		}

		// 報酬を取得
		AGAPI.Context<AGCHuntReward> ctx = AGAPI.CHunt.GetReward (huntIdlist);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		// A Back result ends the screen. Any other non-OK result returns to NORMAL with the flags
		// and huntData unchanged.
		if (ctx.errorLevel == AGAPI.APIErrorLevel.Back) {
			// 外部通信
			msModeSeq = eMODE.RELEASE;
			yield break;
		} else if (ctx.errorLevel != AGAPI.APIErrorLevel.SuccessOK) {
			// エラーなら戻る
			msModeSeq = eMODE.NORMAL;
			yield break;
		}


		// リスト更新
		huntData = ctx.value.hunt_data;
		if (huntData == null) {
			huntData = new AGCHuntData[0];
		}

		messageWindow = new CUiMessageWindow ();
		messageWindow.initialize ((int)BTN.SCROLL, 1, LAYER.DIALOG);

		StringBuilder sb = new StringBuilder ();
		sb.Append ("\r\n");
		// The scroll text starts with one line break, or two when a single reward is listed: one
		// reward gives "\r\n\r\n" followed by its item line.
		if (huntIdlist.Count <= 1) {
			sb.Insert (0, "\r\n");
		}
		for (int i = 0; i < huntIdlist.Count; i++) {
			// Each reward line comes from the local master data keyed by hunt id, not from the
			// server reply.
			_ST_HUNT_DATA data = DATA.HUNT_DATA [huntIdlist[i]];
			sb.AppendLine (DATA.GetItemText (data.reward_id, data.reward_num));
		}

		messageWindow.set_text ("チャレンジハント報酬として以下のものが\r\nプレゼントボックスへ送られました。");
		// The scroll height grows with the reward count: three ids give (3 + 3) * 51 = 306.
		messageWindow.set_scroll_text (sb.ToString (), (huntIdlist.Count + 3) * 51);

		msModeSeq = eMODE.REWORD_ALL;
	}

	// モード：一括報酬獲得
	private void modeREWORD_ALL () {
		// ウィンドウ終了待ち
		if (messageWindow.is_end ()) {
			// 破棄
			messageWindow.release ();
			messageWindow = null;

			// モード戻す
			challengeHuntList.set_enable_touch (true);
			// Going back to LOAD rebuilds the scroll and re-seeds the flags from the new huntData
			// on the next update.
			msModeSeq = eMODE.LOAD;
			return;
		}
	}

	/** リースフラグ
	 */
	public bool is_end () {
		if (msModeSeq == eMODE.RELEASE) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Enables the bulk button only if at least one flag is set; an empty flag array leaves it
	/// disabled.
	/// </summary>
	private void modeUpdateRewardButtonEnable() {
		bool flag = false;
		foreach (var v in aboRewardFlag) {
			if (v) {
				flag = true;
				break;
			}
		}
		challengeHuntList.SetRewardButtonEnable (flag);
	}
}
