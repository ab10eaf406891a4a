/*
 * Runs the garage sortie menu as a mode machine kept in m_mode. In TOP it waits for a choice on
 * CUiGarageSallyTop. An enabled choice releases that top menu and builds a story, search or
 * wanted-list sub-UI, while a disabled choice opens a message window in DIALOG mode and keeps the
 * top menu. Each sub-UI is updated until it ends, which moves to RELEASE, or returns, which frees
 * it and rebuilds the top menu. The owner polls is_end and is_return and calls release, which
 * frees whichever sub-UIs are still held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ************************************************************
// ガレージ 出撃ボタンUI
public class CUiGarageSally {
	private CUiGarageSallyTop			m_ui_sally_top;
	private CUiGarageSallyStory			m_ui_sally_story;
	private CUiGarageSallySearch		m_ui_sally_search;
	private CUiGarageWantedSelect		m_ui_wanted_select;
	private CUiMessageWindow			m_ui_message;

	/// <summary>
	/// Holds an eMODE value cast to int, so every check casts the enum back to int.
	/// </summary>
	private int				m_mode;

	/// <summary>
	/// Set false when the not-story coroutine starts and true once Menu.NotStory finishes;
	/// proc_not_story waits on it.
	/// </summary>
	private bool			m_is_from_story;	// ストーリーにモード変更したか


	private enum eMODE {
		TOP,
		STORY,
		NOT_STORY,
		SEARCH,
		WANTED,

		DIALOG,

		/// <summary>
		/// RELEASE and RETURN have no case in update. They are end states, reported only through
		/// is_end and is_return.
		/// </summary>
		RELEASE,
		RETURN,
	};

	// ==================================================

	// --------------------------------------------------
	public CUiGarageSally() {
	}

	// --------------------------------------------------
	public void initialize() {

		m_ui_sally_top = new CUiGarageSallyTop();
		m_ui_sally_top.initialize();
		// Only the top menu exists at start; the sub-UIs and the message window are created on
		// demand.
		m_mode = (int)eMODE.TOP;
	}

	// --------------------------------------------------
	public void release() {

		if (m_ui_sally_top != null) {
			m_ui_sally_top.release();
			m_ui_sally_top = null;
		}
		if (m_ui_sally_story != null) {
			m_ui_sally_story.release();
			m_ui_sally_story = null;
		}
		if (m_ui_sally_search != null) {
			m_ui_sally_search.release();
			m_ui_sally_search = null;
		}
		if (m_ui_wanted_select != null) {
			m_ui_wanted_select.release();
			m_ui_wanted_select = null;
		}

		if (m_ui_message != null) {
			m_ui_message.release();
			m_ui_message = null;
		}
	}

	// --------------------------------------------------
	public void update() {

		switch (m_mode) {
			// Each case returns right after its handler, so at most one handler runs per frame.
			case (int)eMODE.TOP:		proc_begin();				return;
			case (int)eMODE.STORY:		proc_story();				return;
			case (int)eMODE.NOT_STORY:	proc_not_story();			return;
			case (int)eMODE.SEARCH:		proc_search();				return;
			case (int)eMODE.WANTED:		proc_wanted();				return;
			case (int)eMODE.DIALOG:		proc_dialog();				return;
		}
	}

	// --------------------------------------------------
	private IEnumerator CoNotStory() {

		m_is_from_story = false;

		// Waits for Menu.NotStory(false) to complete before setting the flag back to true.
		yield return GL.StartCoroutine(Menu.NotStory(false));

		m_is_from_story = true;
	}

	// --------------------------------------------------
	// 決定待ち

	private void proc_begin() {

		// Button ids 26, 27, 28, 29 and 578 each act only on touch release, and each checks its
		// own enable flag on the top menu first.
		switch (InputManager.GetTouchBtnId()) {
			case 0:
				break;

			// ストーリー
			case 26:
				if (InputManager.IsRelease()) {

					if (m_ui_sally_top.is_enable_story()) {

						// ストーリーが進んでいるか
						if (Menu.IsNextStory(-1) ||
							Menu.IsTutorial()) {

							SoundManager.PlayMenuSE(SoundManager.MENU_SE.QUEST_STORY);

							// 選択肢をリリース
							m_ui_sally_top.release();
							m_ui_sally_top = null;

							// 作成して、ストーリーUiモードへ変移
							m_ui_sally_story = new CUiGarageSallyStory();
							m_ui_sally_story.initialize();
							m_mode = (int)eMODE.STORY;

							// キャラ作成中にきてしまうと、土台が作りかけでつらいので止める
							Menu.m_tutorial_break = true;
						}
						else {

							GL.StartCoroutine(CoNotStory());

							m_mode = (int)eMODE.NOT_STORY;
						}
					}
					else {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						m_ui_message = new CUiMessageWindow();
						// Every disabled-choice dialog uses the same initialize(2, 1) window; only
						// the text differs.
						m_ui_message.initialize(2, 1);
						m_ui_message.set_text("ストーリー利用不可");
						m_mode = (int)eMODE.DIALOG;
					}
				}
				break;

			// 捜索
			case 27:
				if (InputManager.IsRelease()) {
					if (m_ui_sally_top.is_enable_search()) {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.QUEST_TANSAKU);
						// 選択肢をリリース
						m_ui_sally_top.release();
						m_ui_sally_top = null;
						// 作成して、探索UiモードへHERE!
						m_ui_sally_search = new CUiGarageSallySearch();
						// Search, guerrilla (29) and danger zone (578) all build
						// CUiGarageSallySearch with different QUEST_CATEGO values, and all share
						// SEARCH mode and proc_search.
						m_ui_sally_search.initialize(QUEST_CATEGO.SEARCH);
						m_mode = (int)eMODE.SEARCH;
					}
					else {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						m_ui_message = new CUiMessageWindow();
						m_ui_message.initialize(2, 1);
						m_ui_message.set_text("クエスト「１－１」をクリアすると\r\n使用可能になります。");
						m_mode = (int)eMODE.DIALOG;
					}
				}
				break;

			// お尋ね者LIST
			case 28:
				if (InputManager.IsRelease()) {
					if (m_ui_sally_top.is_enable_wanted()) {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.QUEST_WANTED);
						// 選択肢をリリース
						m_ui_sally_top.release();
						m_ui_sally_top = null;
						// 作成して、お控え者ListUiモードへHERE!
						m_ui_wanted_select = new CUiGarageWantedSelect();
						m_ui_wanted_select.initialize();
						m_mode = (int)eMODE.WANTED;
					}
					else {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						m_ui_message = new CUiMessageWindow();
						m_ui_message.initialize(2, 1);
						m_ui_message.set_text("ユーザークラス「７」になると\r\n使用可能になります。");
						m_mode = (int)eMODE.DIALOG;
					}
				}
				break;

			// ゲリライベント
			case 29:
				if (InputManager.IsRelease()) {
					if (m_ui_sally_top.is_enable_guerrilla_event()) {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.QUEST_TANSAKU);
						// 選択肢をリリース
						m_ui_sally_top.release();
						m_ui_sally_top = null;
						// 作成して、ゲリライベントUiモードへHERE!
						m_ui_sally_search = new CUiGarageSallySearch();
						m_ui_sally_search.initialize(QUEST_CATEGO.GUERRILLA);
						m_mode = (int)eMODE.SEARCH;
					}
					else {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						m_ui_message = new CUiMessageWindow();
						m_ui_message.initialize(2, 1);
						m_ui_message.set_text("ゲリライベント利用不可");
						m_mode = (int)eMODE.DIALOG;
					}
				}
				break;

			// デンジャラスゾーン
			case 578:
				if (InputManager.IsRelease()) {
					if (m_ui_sally_top.is_enable_danger_zone()) {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.QUEST_TANSAKU);
						// 選択肢をリリース
						m_ui_sally_top.release();
						m_ui_sally_top = null;
						// 作成して、デンジャラスゾーンUiモードへHERE!
						m_ui_sally_search = new CUiGarageSallySearch();
						m_ui_sally_search.initialize(QUEST_CATEGO.DANGEROUS);
						m_mode = (int)eMODE.SEARCH;
					}
					else {
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
						m_ui_message = new CUiMessageWindow();
						m_ui_message.initialize(2, 1);
						m_ui_message.set_text("デンジャラスゾーン利用不可");
						m_mode = (int)eMODE.DIALOG;
					}
				}
				break;
		}

		// 戻るボタンが押されたら、遷移する
		if (CUiGarage.is_press_return()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RETURN;
		}
	}

	// --------------------------------------------------
	private void proc_story() {

		m_ui_sally_story.update();

		// それぞれのシステムから戻る操作がされたら、戻ってくる
		if (m_ui_sally_story.is_end()) {
			// On end, the story UI is kept for release() to free; only the return path frees it
			// immediately.
			m_mode = (int)eMODE.RELEASE;
		}
		else if (m_ui_sally_story.is_return()) {
			m_ui_sally_story.release();
			m_ui_sally_story = null;

			// A fresh top menu is built because the old one was released when the sub-UI opened.
			m_ui_sally_top = new CUiGarageSallyTop();
			m_ui_sally_top.initialize();
			m_mode = (int)eMODE.TOP;
		}
	}

	// --------------------------------------------------
	private void proc_not_story() {

		if (m_is_from_story) {
			// The top menu was kept during the not-story coroutine, so this only switches the mode
			// back.
			m_mode = (int)eMODE.TOP;
		}
	}

	// --------------------------------------------------
	private void proc_search() {

		m_ui_sally_search.update();

		// それぞれのシステムから戻る操作がされたら、戻ってくる
		if (m_ui_sally_search.is_end()) {
			m_mode = (int)eMODE.RELEASE;
		}
		else if (m_ui_sally_search.is_return()) {
			m_ui_sally_search.release();
			m_ui_sally_search = null;

			m_ui_sally_top = new CUiGarageSallyTop();
			m_ui_sally_top.initialize();
			m_mode = (int)eMODE.TOP;
			return;
		}
	}

	// --------------------------------------------------
	private void proc_wanted() {

		m_ui_wanted_select.update();

		// それぞれのシステムから戻る操作がされたら、戻ってくる
		if (m_ui_wanted_select.is_end()) {
			m_mode = (int)eMODE.RELEASE;
		}
		else if (m_ui_wanted_select.is_return()) {
			m_ui_wanted_select.release();
			m_ui_wanted_select = null;

			m_ui_sally_top = new CUiGarageSallyTop();
			m_ui_sally_top.initialize();
			m_mode = (int)eMODE.TOP;
			return;
		}
	}

	// --------------------------------------------------
	private void proc_dialog() {

		// The top menu was not released for a dialog, so closing the dialog just goes back to TOP.
		if (m_ui_message.is_end()) {
			m_ui_message.release();
			m_ui_message = null;
			
			m_mode = (int)eMODE.TOP;
		}
	}

	// --------------------------------------------------
	// 終了したか
	public bool is_end() {

		if (m_mode == (int)eMODE.RELEASE) {
			return true;
		}
		else {
			return false;
		}
	}

	// --------------------------------------------------
	// 戻る操作が行われたか
	public bool is_return() {

		if (m_mode == (int)eMODE.RETURN) {
			return true;
		}
		else {
			return false;
		}
	}
}
