/*
 * Drives the garage screen as a per-frame state machine: update switches on m_eMode to a proc_
 * method, and each sub-screen is built by an *_in method and freed by an *_out method. Screen
 * changes go through start_fadeout, which frees what the current mode owns, builds what
 * m_eModeNext names and then copies m_eModeNext into m_eMode. The static widgets (background, user
 * status, return button, system message, garage menu) are created in initialize, reached from
 * other code through static getters and freed in release. initialize must run before update,
 * because it starts the garage API coroutine whose success clears m_bWait and lets LOAD proceed.
 * Dialog modes hold m_uiMessageWindow until it ends, then go back to GARAGE or to the mode saved
 * in m_eModeNext.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valnetor;

/// <summary>
/// ガレージ画面
/// </summary>
public class CUiGarage {
	// 共通ボタンID
	public const int eSORT_BUTTON_ID = (int)BTN_ID.LIST12;					// ソート
	public const int TOUCH_DEK_SLOT_5 = 120;				// 素材リストの決定
	public enum eFOOT_BTN {
		BACK = (int)BTN_ID.ALL01,								// 戻る
	}

	#region variable
	// メニュー用変数
	private CUiGarageTop m_uiTop;							// トップ画面
	/// <summary>
	/// Created in proc_garage when the login bonus queue has entries and set back to null when its
	/// popup ends; release checks it for null.
	/// </summary>
	private CUiGarageLoginBonus m_uiLoginBonus = null;		// ログインボーナス
	private CUiGarageRentalReward m_uiRentalReward;			// レンタル報酬
	private CUiGarageTopRentalEnd m_uiTopRentalEnd;			// レンタル終了
	private CUiGarageTeam m_uiTeam;							// チーム編成
	private CUiGarageKuruma m_uiKuruma;						// クルマ
	private CUiGarageChara m_uiChara;						// キャラクター
	private CUiGarageWareHouse m_uiWareHouse;				// なんでも倉庫
	private CUiGarageGacha m_uiGacha;						// 異次元ガチャ
	private CUiGarageTown m_uiTown;							// 魔法屋前
	private CUiGarageNews m_uiNews;							// ニュース
	private CUiGarageFriend m_uiFriend;						// フレンド
	private CUiGarageSet m_uiSet;							// おまけ
	private CUiGaragePresent m_uiPresent;					// プレゼント
	private CUiGarageTeamSelect m_uiTeamSelect;				// チーム選択
	private CUiGarageSally m_uiHassin;						// 出撃
	/// <summary>
	/// Static so the static getters and set_system_message can reach them; a later call to
	/// initialize on any instance replaces them.
	/// </summary>
	private static CUiGarageBG m_uiBG;							// 背景管理
	private static CUiUserStatus m_uiUserStatus;				// ユーザーステータス
	private static CUiReturn m_uiReturn;						// 戻るボタン
	private static CUiSystemMessageWindow m_uiSystemMessage;	// システムメッセージ
	private static CUiGarageMenu m_uiGarageMenu;				// ガレージメニュー
	/// <summary>
	/// Tank shown during the tutorial intro, created in proc_tutorial_bg and released in
	/// proc_tutorial_ui.
	/// </summary>
	private CUiTank m_uiTutorial_tank;
	/// <summary>
	/// Shared by GACHA_FULL, DIALOG_01 and DIALOG_02, so one dialog at a time; the dialog proc
	/// releases and nulls it when it ends.
	/// </summary>
	private CUiMessageWindow m_uiMessageWindow;
	/// <summary>
	/// While true, proc_garage polls the on-screen keyboard and skips the top screen.
	/// </summary>
	private bool m_bInputKeyboard;
	private int m_iSelectQuest;								// 移動したクエスト番号
	private int m_eMode;
	/// <summary>
	/// Target read by start_fadeout; GACHA_FULL also uses it to hold the mode to return to.
	/// </summary>
	private int m_eModeNext;
	/// <summary>
	/// Set in initialize and cleared by request_garage on success; proc_load and proc_garage do
	/// nothing while it is set.
	/// </summary>
	private bool m_bWait;
	/// <summary>
	/// Result of the map list request for SALLY; None means the call has not finished.
	/// </summary>
	private AGAPI.APIResult m_apiResult;

	/// <summary>
	/// Stored in m_eMode as an int; INITIALIZE, WAIT_API and RELEASE have no case in update, so the
	/// screen sits idle in them.
	/// </summary>
	private enum eMODE : int {
		INITIALIZE,
		LOAD,
		TUTORIAL_BG,
		TUTORIAL_TANK_IN,
		TUTORIAL_TANK,
		TUTORIAL_UI,
		GARAGE,
		LOGIN_BONUS,
		RENTAL_REWARD,
		RENTAL_END,
		TEAM_CREATE,
		KURUMA,
		CHARA,
		WARE_HOUSE,
		GACHA,
		GACHA_FULL,
		TOWN,
		NEWS,
		EVENT,
		FRIEND,
		SET,
		PRESENT,
		TEAM_SELECT,
		SALLY,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,
		RELEASE,
	}
	#endregion

	#region private method
	//==================================================
	// private method
	//==================================================
	/// <summary>
	/// モード:読み込み
	/// </summary>
	private void proc_load() {
		// Waits for both the cache loader and the garage API. At tutorial step 1 only the
		// background is built; the rest of the UI is built later in proc_tutorial_tank.
		if (CUiCacheLoader.is_load_end() && !m_bWait) {
			if (Menu.IsTutorial() && Menu.m_tutorial_garage == 1) {
				m_uiBG.create();
				// The file for the team's first tank is loaded here; proc_tutorial_bg shows that
				// same tank.
				CUiManager.load_file_tank(UserWork.CurrentTeam.tank[0]);
				m_eMode = (int)eMODE.TUTORIAL_BG;
			}
			else {
				m_uiBG.create();
				m_uiUserStatus.create();
				m_uiUserStatus.set_visible(false);
				m_uiReturn.create();
				m_uiReturn.set_visible(false);
				m_uiGarageMenu.create();
				m_uiGarageMenu.reset_menu();
				// garage_create sets m_eMode to GARAGE, which is how the non-tutorial path leaves
				// LOAD.
				garage_create();
				m_uiTop.refresh_new_icon();
			}
		}
	}

	/// <summary>
	/// モード:チュートリアル背景
	/// </summary>
	private void proc_tutorial_bg() {
		// Waits until the tutorial step counter reaches 2, then slides the first team tank in from
		// the right.
		if (Menu.IsTutorial() && Menu.m_tutorial_garage == 2) {
			m_uiTutorial_tank = new CUiTank();
			m_uiTutorial_tank.initialize(LAYER.USER_1, true, true, 0.0f);
			m_uiTutorial_tank.add_tank((int)UserWork.CurrentTeam.tank[0], 0.0f, -100.0f, 0.0f, 1.0f);
			m_uiTutorial_tank.move_right_to_center();
			m_eMode = (int)eMODE.TUTORIAL_TANK_IN;
		}
	}

	/// <summary>
	/// モード:チュートリアルクルマ
	/// </summary>
	private void proc_tutorial_tank_in() {
		m_uiTutorial_tank.update();
		// Once the slide-in ends, step 3 is recorded and the tank keeps updating in TUTORIAL_TANK
		// until the step counter reaches 4.
		if (m_uiTutorial_tank.is_end_auto_pos()) {
			if (Menu.IsTutorial()) {
				Menu.m_tutorial_garage = 3;
			}
			m_eMode = (int)eMODE.TUTORIAL_TANK;
		}
	}

	/// <summary>
	/// モード:チュートリアルクルマ
	/// </summary>
	private void proc_tutorial_tank() {
		m_uiTutorial_tank.update();
		// Builds the same UI as the non-tutorial branch of proc_load, then puts the top screen
		// into tutorial mode.
		if (Menu.IsTutorial() && Menu.m_tutorial_garage == 4) {
			m_uiUserStatus.create();
			m_uiUserStatus.set_visible(false);
			m_uiReturn.create();
			m_uiReturn.set_visible(false);
			m_uiGarageMenu.create();
			m_uiGarageMenu.reset_menu();
			garage_create();
			m_uiTop.refresh_new_icon();
			m_uiTop.get_ui_main().set_tutorial_mode();
			// garage_create has already set GARAGE; this overrides it so proc_tutorial_ui runs for
			// one frame to release the tank.
			m_eMode = (int)eMODE.TUTORIAL_UI;
		}
	}

	/// <summary>
	/// Runs for one frame: frees the tutorial tank, records step 5 and hands over to GARAGE.
	/// </summary>
	private void proc_tutorial_ui() {
		if (m_uiTutorial_tank != null) {
			m_uiTutorial_tank.release();
			m_uiTutorial_tank = null;
		}

		if (Menu.IsTutorial()) {
			Menu.m_tutorial_garage = 5;
		}

		m_eMode = (int)eMODE.GARAGE;
	}

	private void proc_login_bonus() {
		// When the popup ends, UserWork.PopLoginBonus is called and GARAGE checks the queue count
		// again on its next idle frame.
		m_uiLoginBonus.update();
		if (m_uiLoginBonus.is_end()) {
			m_uiLoginBonus.release();
			m_uiLoginBonus = null;

			Debug.Log("PopLoginBonus");
			UserWork.PopLoginBonus();

			m_eMode = (int)eMODE.GARAGE;
		}
	}

	private void proc_rental_reward() {
		m_uiRentalReward.update();
		if (m_uiRentalReward.is_end()) {
			m_uiRentalReward.release();
			m_uiRentalReward = null;
			// proc_garage reopens this popup whenever UserWork.RentalReward is non-null.
			UserWork.OnRentalReward(null);

			m_eMode = (int)eMODE.GARAGE;
		}
	}

	private void proc_top_rental_end() {
		m_uiTopRentalEnd.update();
		if (m_uiTopRentalEnd.is_end()) {
			m_uiTopRentalEnd.release();
			m_uiTopRentalEnd = null;

			// The rental release runs as a coroutine; WAIT_API has no case in update, so the
			// screen stays idle until request_release sets GARAGE.
			GL.StartCoroutine(request_release());
			m_eMode = (int)eMODE.WAIT_API;
		}
	}

	#region api
	/// <summary>
	/// Started once from initialize. On failure it fades out, switches to the Title scene and then
	/// yields forever, so m_bWait stays set and the garage never leaves LOAD; on success it clears
	/// m_bWait.
	/// </summary>
	private IEnumerator request_garage() {
		AGAPI.Context<AGGarage> ctx = AGAPI.Garage();
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		if(ctx.result != AGAPI.APIResult.Success) {
			FadeManager.FadeOut(7.5f);
			while(!FadeManager.IsPlayEnd()) {
				yield return null;
			}
			UT.ChangeScene("Title", false);
			while(true) {
				yield return null;
			}
		}

		m_bWait = false;
	}

	private IEnumerator request_release() {
		AGAPI.Context<object> ctx = AGAPI.Rental.Release();
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		// GARAGE is set after the call whatever its result.
		m_eMode = (int)eMODE.GARAGE;
	}
	#endregion

	/// <summary>
	/// モード:ガレージ
	/// </summary>
	private void proc_garage() {
		// Nothing on the top screen reacts until the garage API has returned.
		if (m_bWait) return;

		if (m_bInputKeyboard) {
			// A non-null string means input has finished. An empty entry becomes the placeholder
			// text and longer text is cut to 15 characters; e.g. a 20-character entry keeps its
			// first 15.
			string word = InputManager.UpdateKeyboard(14);
			if (word != null) {
				if (word == string.Empty) {
					word = "未設定";
				}
				if (15 < word.Length) {
					word = word.Substring(0, 15);
				}

				InputManager.EndKeyboard();
				m_bInputKeyboard = false;
			}

			// Returning here keeps the top screen from updating while the keyboard is open.
			return;
		}

		m_uiTop.update();

		// Each branch maps a top-screen button id to a target mode and calls start_fadeout, which
		// frees m_uiTop because the current mode is GARAGE.
		if (m_uiTop.get_press_button() == 611) {
			m_eModeNext = (int)eMODE.TEAM_CREATE;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 36) {
			m_eModeNext = (int)eMODE.KURUMA;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 37) {
			m_eModeNext = (int)eMODE.CHARA;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 38) {
			m_eModeNext = (int)eMODE.WARE_HOUSE;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 39) {
			// check_warehouse_over returns false only when the parts count is above the warehouse
			// maximum; the gacha is then refused with a dialog, and m_eModeNext keeps GARAGE so
			// proc_gacha_full comes back here without a fade.
			if (!check_warehouse_over()) {
				m_uiMessageWindow = new CUiMessageWindow();
				m_uiMessageWindow.initialize((byte)BTN.CLOSE, 1, LAYER.DIALOG);
				m_uiMessageWindow.set_text("何でも倉庫に入る上限を超えているため\r\n異次元ガチャを回すことができません。\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。");
				m_eModeNext = m_eMode;
				m_eMode = (int)eMODE.GACHA_FULL;
				return;
			}
			else {
				m_eModeNext = (int)eMODE.GACHA;
				start_fadeout();
			}
		}
		else if (m_uiTop.get_press_button() == 40) {
			m_eModeNext = (int)eMODE.TOWN;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 9) {	// 出撃
			//移動指定
			int team_status = check_team_status();
			// Status 1 means an unusable vehicle or a member without a vehicle, 2 an empty first
			// slot; each shows a close-only dialog that returns to GARAGE through DIALOG_01.
			if (team_status == 1) {
				m_uiMessageWindow = new CUiMessageWindow();
				m_uiMessageWindow.initialize((byte)BTN.CLOSE, 1, LAYER.DIALOG);
				m_uiMessageWindow.set_text("チーム内に自走不能なクルマが含まれています。\r\nチーム編成画面かクルマ画面にて、\r\nクルマの状態を確認してください。");
				m_eMode = (int)eMODE.DIALOG_01;
				return;
			}
			else if (team_status == 2) {
				m_uiMessageWindow = new CUiMessageWindow();
				m_uiMessageWindow.initialize((byte)BTN.CLOSE, 1, LAYER.DIALOG);
				m_uiMessageWindow.set_text("チーム内にリーダーが設定されていません。\r\n出撃するにはチームのリーダーを設定してください。");
				m_eMode = (int)eMODE.DIALOG_01;
				return;
			}
			else {
				// With a valid team a full warehouse only warns: the OK/cancel dialog in DIALOG_02
				// still allows the sortie.
				if (!check_warehouse_over()) {
					m_uiMessageWindow = new CUiMessageWindow();
					m_uiMessageWindow.initialize((byte)BTN.OK_CANCEL, 1, LAYER.DIALOG);
					m_uiMessageWindow.set_text("何でも倉庫に入る上限を超えているため\r\n戦闘でのドロップでパーツを取得できません。\r\n<color=red>※出撃は可能です。</color>\r\n\r\n戦闘でのドロップでパーツを取得するには、\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。");
					m_eMode = (int)eMODE.DIALOG_02;
					return;
				}

				// Reached only with status 0, since 1 and 2 return above.
				if (team_status == 0) {
					m_eModeNext = (int)eMODE.TEAM_SELECT;
					start_fadeout();
					Menu.m_tutorial_break = true;
					return;
				}
			}
		}
		else if (m_uiTop.get_press_button() == 11) {
			m_eModeNext = (int)eMODE.NEWS;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 13) {
			m_eModeNext = (int)eMODE.EVENT;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 14) {
			m_eModeNext = (int)eMODE.FRIEND;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 12) {
			m_eModeNext = (int)eMODE.SET;
			start_fadeout();
		}
		else if (m_uiTop.get_press_button() == 10) {
			// In the tutorial the present screen opens even with no presents.
			if (!Menu.IsTutorial() && UserWork.Presents.Length == 0) {
				m_uiMessageWindow = new CUiMessageWindow();
				m_uiMessageWindow.initialize((byte)BTN.CLOSE, 1, LAYER.DIALOG);
				m_uiMessageWindow.set_text("現在、受け取れるプレゼントはありません。");
				m_eMode = (int)eMODE.DIALOG_01;
			}
			else {
				m_eModeNext = (int)eMODE.PRESENT;
				start_fadeout();
			}
		}
		else {
			// ログインボーナスチェック
			if (!Menu.IsTutorial() && UserWork.LoginBonusQueue.Count > 0) {
				// Login bonuses are checked first, so a rental reward or an expired rental waits
				// until the queue is empty; these checks run on every idle frame.
				m_uiLoginBonus = new CUiGarageLoginBonus();
				m_uiLoginBonus.initialize();
				m_eMode = (int)eMODE.LOGIN_BONUS;
				return;
			}
			// ローン完済
			if (UserWork.RentalReward != null && !Menu.IsTutorial()) {
				m_uiRentalReward = new CUiGarageRentalReward();
				m_uiRentalReward.initialize();
				m_eMode = (int)eMODE.RENTAL_REWARD;
				return;
			}
			// レンタル終了
			if (UserWork.RentalInfo != null && UserWork.RentalInfo.expire < UserWork.GetGameTime() && !Menu.IsTutorial()) {
				// Opens when the rental's expire is earlier than the current game time; the
				// popup's end triggers the rental release call.
				m_uiTopRentalEnd = new CUiGarageTopRentalEnd();
				m_uiTopRentalEnd.initialize();
				m_eMode = (int)eMODE.RENTAL_END;
				return;
			}
			// Checked only when no popup applied. The keyboard starts from an empty string, and
			// m_bInputKeyboard routes later frames to the keyboard branch above.
			if (m_uiTop.get_press_button() == 33) {
				string word = string.Empty;
				if (word == "未設定") {
					word = string.Empty;
				}
				InputManager.StartKeyboard(word, TouchScreenKeyboardType.Default);
				m_bInputKeyboard = true;
			}
		}
	}

	private void proc_gacha_full() {
		// Returns to the saved mode without start_fadeout, so the screen that raised the dialog
		// stays alive.
		if (m_uiMessageWindow.is_end()) {
			m_uiMessageWindow.release();
			m_uiMessageWindow = null;
			m_eMode = m_eModeNext;
		}
	}

	private void proc_team() {
		// Sub-screen procs share one pattern: update the screen, fade back to GARAGE when it ends,
		// otherwise let recv_buttons switch screens through the shared menu.
		m_uiTeam.update();
		if (m_uiTeam.is_return()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_kuruma() {
		m_uiKuruma.update();
		// In the tutorial the return button also gets its tutorial update.
		if (Menu.IsTutorial()) {
			m_uiReturn.update_tutorial();
		}
		if (m_uiKuruma.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_chara() {
		m_uiChara.update();
		if (m_uiChara.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_warehouse() {
		m_uiWareHouse.update();
		if (Menu.IsTutorial()) {
			m_uiReturn.update_tutorial();
		}
		if (m_uiWareHouse.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_gacha() {
		m_uiGacha.update();
		if (m_uiGacha.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_town() {
		m_uiTown.update();
		if (m_uiTown.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_news() {
		m_uiNews.update();
		if (m_uiNews.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_friend() {
		m_uiFriend.update();
		if (m_uiFriend.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_set() {
		m_uiSet.update();
		if (m_uiSet.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_present() {
		m_uiPresent.update();
		if (m_uiPresent.is_end()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_team_select() {
		m_uiTeamSelect.update();
		if (m_uiTeamSelect.is_end()) {
			// Finishing team select goes on to SALLY; returning goes back to GARAGE.
			m_eModeNext = (int)eMODE.SALLY;
			start_fadeout();
			return;
		}
		if (m_uiTeamSelect.is_return()) {
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_sally() {
		m_uiHassin.update();
		if (m_uiHassin.is_end()) {
			// RELEASE has no case in update and is what is_finish reports as done; the sortie
			// screen itself is freed later by release.
			m_eMode = (int)eMODE.RELEASE;
			return;
		}
		if (m_uiHassin.is_return()) {
			// Going back from the sortie screen reopens team select.
			m_eModeNext = (int)eMODE.TEAM_SELECT;
			start_fadeout();
			return;
		}
		recv_buttons();
	}

	private void proc_dialog_01() {
		// Close-only dialogs return to GARAGE; m_uiTop was not freed on the way in, so nothing
		// needs rebuilding.
		if (m_uiMessageWindow.is_end()) {
			m_uiMessageWindow.release();
			m_uiMessageWindow = null;
			m_eMode = (int)eMODE.GARAGE;
		}
	}

	private void proc_dialog_02() {
		if (m_uiMessageWindow.is_end()) {
			// 出撃する
			if (m_uiMessageWindow.get_press_button() == 63) {
				m_uiMessageWindow.release();
				m_uiMessageWindow = null;
				m_eModeNext = (int)eMODE.TEAM_SELECT;
				start_fadeout();
				return;
			}
			// やめる
			if (m_uiMessageWindow.get_press_button() == 62) {
				m_uiMessageWindow.release();
				m_uiMessageWindow = null;
				m_eMode = (int)eMODE.GARAGE;
				return;
			}
		}
	}

	#region CCGarage
	/// <summary>
	/// Builds the top screen and hides the menu, return button and system message. It sets m_eMode
	/// to GARAGE itself and runs the unlock tutorial check for entering the garage.
	/// </summary>
	private void garage_create() {
		m_uiTop = new CUiGarageTop();
		m_uiTop.initialize();
		m_uiBG.set_garage();
		m_uiUserStatus.menu_out();
		m_uiReturn.set_visible(false);
		//インフォーメーション初期化
		reset_system_message();
		m_uiGarageMenu.set_visible(false);
		m_eMode = (int)eMODE.GARAGE;

		GL.m_unlock_tutorial.Check(UnlockTutorial.SCENE.GARAGE_IN);

		// チュートリアルブレイク
		Menu.m_tutorial_break = true;
	}

	private void garage_release() {
		m_uiTop.release();
		m_uiTop = null;
	}
	#endregion

	/// <summary>
	/// モード:ガレージ移動 共通処理
	/// </summary>
	private void garage_common(float title) {
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(title);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
	}

	#region CUiGarageTeam
	/// <summary>
	/// Each *_in method creates its screen, shows it, highlights its menu entry where it has one
	/// and sets m_eMode; start_fadeout then writes the same value again.
	/// </summary>
	private void proc_team_in() {
		// CUiGarageTeam 生成
		m_uiTeam = new CUiGarageTeam();
		m_uiTeam.initialize();

		// 描画
		garage_common(3);
		m_uiGarageMenu.set_active_team();
		m_eMode = (int)eMODE.TEAM_CREATE;
	}

	private void proc_team_out() {
		// CUiGarageTeam 破棄
		m_uiTeam.release();
		m_uiTeam = null;
	}
	#endregion

	#region CUiGarageKuruma
	private void proc_kuruma_in() {
		// CUiGarageKuruma 生成
		m_uiKuruma = new CUiGarageKuruma();
		m_uiKuruma.initialize();

		// 描画
		garage_common(5);
		m_uiGarageMenu.set_active_kuruma();
		m_eMode = (int)eMODE.KURUMA;
	}

	private void proc_kuruma_out() {
		// CUiGarageKuruma 破棄
		m_uiKuruma.release();
		m_uiKuruma = null;
	}
	#endregion

	#region CUiGarageChara
	private void proc_chara_in() {
		// CUiGarageChara 生成
		m_uiChara = new CUiGarageChara();
		m_uiChara.initialize();

		// 描画
		garage_common(6);
		m_uiGarageMenu.set_active_chara();
		m_eMode = (int)eMODE.CHARA;
	}

	private void proc_chara_out() {
		// CUiGarageChara 破棄
		m_uiChara.release();
		m_uiChara = null;
	}
	#endregion

	#region CUiGarageWareHouse
	private void proc_warehouse_in() {
		// CUiGarageWareHouse 生成
		m_uiWareHouse = new CUiGarageWareHouse();
		m_uiWareHouse.initialize();

		// 描画
		garage_common(7);
		m_uiGarageMenu.set_active_soko();
		m_eMode = (int)eMODE.WARE_HOUSE;
	}

	private void proc_warehouse_out() {
		// CUiGarageWareHouse 破棄
		m_uiWareHouse.release();
		m_uiWareHouse = null;
	}
	#endregion

	#region CUiGarageGacha
	private void garage_gacha_in() {
		// CUiGarageGacha 生成
		m_uiGacha = new CUiGarageGacha();
		m_uiGacha.initialize();

		m_uiBG.set_town();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(11);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_uiGarageMenu.set_active_gacha();
		m_eMode = (int)eMODE.GACHA;
	}

	private void garage_gacha_out() {
		// CUiGarageGacha 破棄
		m_uiGacha.release();
		m_uiGacha = null;
	}
	#endregion

	private void proc_town_in() {
		// CUiGarageTown 生成
		m_uiTown = new CUiGarageTown();
		m_uiTown.initialize();

		// 描画
		m_uiBG.set_town();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(11);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_uiGarageMenu.set_active_town();
		m_eMode = (int)eMODE.TOWN;

		// チュートリアルブレイク
		Menu.m_tutorial_break = true;
	}

	private void proc_town_out() {
		// CUiGarageTown 破棄
		m_uiTown.release();
		m_uiTown = null;
	}

	#region CCGarage
	/// <summary>
	/// NEWS and EVENT share CUiGarageNews; the flag picks the type it shows, and both modes free it
	/// with proc_news_out.
	/// </summary>
	private void proc_news_in(bool bNews) {
		m_uiNews = new CUiGarageNews();
		m_uiNews.initialize();

		if (bNews) {
			m_uiNews.set_type_news();
		}
		else {
			m_uiNews.set_type_event();
		}

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(14);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_eMode = (int)eMODE.NEWS;
	}

	private void proc_news_out() {
		// CUiGarageNews 破棄
		m_uiNews.release();
		m_uiNews = null;
	}
	#endregion

	#region CUiGarageFriend
	private void proc_friend_in() {
		// CUiGarageFriend 生成
		m_uiFriend = new CUiGarageFriend();
		m_uiFriend.initialize();

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(13);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_eMode = (int)eMODE.FRIEND;
	}

	private void proc_friend_out() {
		// CUiGarageFriend 破棄
		m_uiFriend.release();
		m_uiFriend = null;
	}
	#endregion

	#region CUiGarageSet
	private void proc_set_in() {
		// CUiGarageSet 生成
		m_uiSet = new CUiGarageSet();
		m_uiSet.initialize();

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(15);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_eMode = (int)eMODE.SET;
	}

	private void proc_set_out() {
		// CUiGarageSet 破棄
		m_uiSet.release();
		m_uiSet = null;
	}
	#endregion

	#region CUiGaragePresent
	private void proc_present_in() {
		// CUiGaragePresent 生成
		m_uiPresent = new CUiGaragePresent();
		m_uiPresent.initialize(LAYER.UI);

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(15);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_eMode = (int)eMODE.PRESENT;

		// チュートリアルブレイク
		Menu.m_tutorial_break = true;
	}

	private void proc_present_out() {
		// CUiGaragePresent 破棄
		m_uiPresent.release();
		m_uiPresent = null;
	}
	#endregion

	private void proc_team_select_in() {
		// CUiGarageTeamSelect 生成
		m_uiTeamSelect = new CUiGarageTeamSelect();
		m_uiTeamSelect.initialize(true);

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(18);
		m_uiReturn.set_visible(true);
		m_uiGarageMenu.set_visible(true);
		m_uiGarageMenu.reset_menu();
		m_eMode = (int)eMODE.TEAM_SELECT;
	}

	private void proc_team_select_out() {
		// CUiGarageTeamSelect 破棄
		m_uiTeamSelect.release();
		m_uiTeamSelect = null;
	}

	/// <summary>
	/// Stores the map list result in m_apiResult, which the SALLY case of update polls; the
	/// tutorial uses a separate list call.
	/// </summary>
	private IEnumerator request_quest_play_map_battle(bool tutorial) {
		if(!tutorial) {
			AGAPI.Context_ArrayT<AGMapQuest> ctx = AGAPI.Map.GetList();
			yield return GL.StartCoroutine(ctx.WaitForAPI());
			m_apiResult = ctx.result;
		}
		else {
			AGAPI.Context_ArrayT<AGMapQuest> ctx = AGAPI.Tutorial.GetMapList();
			yield return GL.StartCoroutine(ctx.WaitForAPI());
			m_apiResult = ctx.result;
			Menu.m_tutorial_break = true;
		}
	}

	/// <summary>
	/// Unlike the other screens, the garage menu is not shown or reset here.
	/// </summary>
	private void proc_sally_in() {
		// CUiGarageSally 生成
		m_uiHassin = new CUiGarageSally();
		m_uiHassin.initialize();

		// 描画
		m_uiBG.set_garage();
		m_uiUserStatus.menu_in();
		m_uiUserStatus.set_title(0.0f);
		m_uiReturn.set_visible(true);
		m_eMode = (int)eMODE.SALLY;

		// Reset before the coroutine starts so the SALLY case waits instead of reading an earlier
		// result.
		m_apiResult = AGAPI.APIResult.None;
		// SALLY is held in update until this call returns AG_SUCCESS; on any other result update
		// goes back to the team select, as the sortie screen's return does.
		GL.StartCoroutine(request_quest_play_map_battle(Menu.IsTutorial()));
	}

	private void proc_sally_out() {
		// CUiGarageSally 破棄
		m_uiHassin.release();
		m_uiHassin = null;
	}

	/// <summary>
	/// 編成チーム状態チェック.
	/// </summary>
	/// <returns>The team status.</returns>
	private int check_team_status() {
		// Returns 2 when both the first tank and the first member are negative, 1 for the first
		// failing slot, else 0.
		S_TEAM team = UserWork.CurrentTeam;

		// 何も編成されていない
		if(team.tank[0] < 0 && team.member[0] < 0) {
			return 2;
		}

		// For each slot with a tank, returns 1 if its member is 0 or less, the UNIT part is
		// missing, both weapons are missing, both supports are missing or the tank is over weight.
		// A slot without a tank but with a positive member also gives 1; e.g. tank {5, -1} and
		// member {2, 3} give 1 at slot 1 if slot 0 passes.
		for(int team_num = 0; team_num < team.tank.Length; ++team_num) {
			if(0 <= team.tank[team_num]) {
				GDTank DeckTank = new GDTank((int)team.tank[team_num]);

				if(team.member[team_num] <= 0) {
					return 1;
				}

				if(DeckTank.GetParts(HardParts.HARD_PARTS_NO.UNIT) == null) {
					return 1;
				}

				if(DeckTank.GetParts(HardParts.HARD_PARTS_NO.MAIN_WEAPON) == null && DeckTank.GetParts(HardParts.HARD_PARTS_NO.SUB_WEAPON) == null) {
					return 1;
				}

				if(DeckTank.GetParts(HardParts.HARD_PARTS_NO.SUPPORT1) == null && DeckTank.GetParts(HardParts.HARD_PARTS_NO.SUPPORT2) == null) {
					return 1;
				}

				if(DeckTank.IsWeightOver()) {
					return 1;
				}
			}
			//パーツなしでリーダーが乗車している
			else if(0 < team.member[team_num]) {
				return 1;
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns true while the parts count fits, false only when it exceeds the maximum: a maximum
	/// of 100 with 100 parts gives remain 0 and true, 101 parts gives -1 and false. Character items
	/// count too.
	/// </summary>
	private bool check_warehouse_over() {
		int maxWarehouse = UserWork.GetWarehouseMax();
		int partsNum = UserWork.GetPartsNum(new ITEM_CATEGO[] {
															ITEM_CATEGO.CATEGO_T_SYASI
															, ITEM_CATEGO.CATEGO_T_ENGINE
															, ITEM_CATEGO.CATEGO_T_CUNIT
															, ITEM_CATEGO.CATEGO_T_KIJUU
															, ITEM_CATEGO.CATEGO_T_SE
															, ITEM_CATEGO.CATEGO_T_TAIHOU
															, ITEM_CATEGO.CATEGO_CHARA
        });
		int remain = maxWarehouse - partsNum;

		if(0 <= remain) {
			return true;
		}
		else {
			return false;
		}
	}
	#endregion

	#region public method
	//==================================================
	// public method
	//==================================================
	/// <summary>
	/// 初期化. 
	/// </summary>
	public void initialize() {
		// 背景を作成
		m_uiBG = new CUiGarageBG();
		// The load calls here run before proc_load, which waits on CUiCacheLoader.is_load_end
		// before it creates these widgets.
		m_uiBG.initialize();
		// ステータスを作成
		m_uiUserStatus = new CUiUserStatus();
		m_uiUserStatus.initialize();
		m_uiUserStatus.load();
		// 戻るボタンを作成
		m_uiReturn = new CUiReturn();
		m_uiReturn.initialize();
		m_uiReturn.load();
		// インフォメーションを作成
		m_uiSystemMessage = new CUiSystemMessageWindow();
		m_uiSystemMessage.initialize();
		m_uiSystemMessage.set_default_visible(false);
		//メニューを作成
		m_uiGarageMenu = new CUiGarageMenu();
		m_uiGarageMenu.initialize();
		m_uiGarageMenu.load();

		CUiGuerrillaManager.initialize();

    	m_iSelectQuest = 0;

		// 読み込みモード
		m_bWait = true;

    	// m_bWait is set before the coroutine starts so proc_load cannot run ahead of the garage
    	// response.
    	GL.StartCoroutine(request_garage());

		// 初期モード指定
		m_eMode = (int)eMODE.LOAD;
	}

	/// <summary>
	/// 解放. 
	/// </summary>
	public void release() {
		// Frees each sub-screen that is still alive whatever the current mode, then the static
		// widgets and the guerrilla manager.
		if (m_uiTop != null) {
			m_uiTop.release();
			m_uiTop = null;
		}
		if (m_uiLoginBonus != null) {
			m_uiLoginBonus.release();
			m_uiLoginBonus = null;
		}
		if (m_uiRentalReward != null) {
			m_uiRentalReward.release();
			m_uiRentalReward = null;
		}
		if (m_uiTopRentalEnd != null) {
			m_uiTopRentalEnd.release();
			m_uiTopRentalEnd = null;
		}
		if (m_uiKuruma != null) {
			m_uiKuruma.release();
			m_uiKuruma = null;
		}
		if (m_uiChara != null) {
			m_uiChara.release();
			m_uiChara = null;
		}
		if (m_uiWareHouse != null) {
			m_uiWareHouse.release();
			m_uiWareHouse = null;
		}
		if (m_uiGacha != null) {
			m_uiGacha.release();
			m_uiGacha = null;
		}
		if (m_uiTown != null) {
			m_uiTown.release();
			m_uiTown = null;
		}
		if (m_uiNews != null) {
			m_uiNews.release();
			m_uiNews = null;
		}
		if (m_uiFriend != null) {
			m_uiFriend.release();
			m_uiFriend = null;
		}
		if (m_uiSet != null) {
			m_uiSet.release();
			m_uiSet = null;
		}
		if (m_uiPresent != null) {
			m_uiPresent.release();
			m_uiPresent = null;
		}
		if (m_uiTeamSelect != null) {
			m_uiTeamSelect.release();
			m_uiTeamSelect = null;
		}
		if (m_uiHassin != null) {
			m_uiHassin.release();
			m_uiHassin = null;
		}
		if (m_uiMessageWindow != null) {
			m_uiMessageWindow.release();
			m_uiMessageWindow = null;
		}
		m_uiBG.release();
		m_uiUserStatus.release();
		m_uiReturn.release();
		m_uiSystemMessage.release();
		m_uiGarageMenu.release();

		CUiGuerrillaManager.release();
	}

	/// <summary>
	/// 更新. 
	/// </summary>
	public void update() {
		// The user status widget updates every frame in every mode, before the mode's proc.
		if(m_uiUserStatus != null) m_uiUserStatus.update();
		switch(m_eMode) {
		case (int)eMODE.LOAD: proc_load(); break;
		case (int)eMODE.TUTORIAL_BG: proc_tutorial_bg(); break;
		case (int)eMODE.TUTORIAL_TANK_IN: proc_tutorial_tank_in(); break;
		case (int)eMODE.TUTORIAL_TANK: proc_tutorial_tank(); break;
		case (int)eMODE.TUTORIAL_UI: proc_tutorial_ui(); break;
		case (int)eMODE.GARAGE: proc_garage(); break;
		case (int)eMODE.LOGIN_BONUS: proc_login_bonus(); break;
		case (int)eMODE.RENTAL_REWARD: proc_rental_reward(); break;
		case (int)eMODE.RENTAL_END: proc_top_rental_end(); break;
		case (int)eMODE.TEAM_CREATE: proc_team(); break;
		case (int)eMODE.KURUMA: proc_kuruma(); break;
		case (int)eMODE.CHARA: proc_chara(); break;
		case (int)eMODE.WARE_HOUSE: proc_warehouse(); break;
		case (int)eMODE.GACHA: proc_gacha(); break;
		case (int)eMODE.GACHA_FULL: proc_gacha_full(); break;
		case (int)eMODE.TOWN: proc_town(); break;
		case (int)eMODE.NEWS: proc_news(); break;
		// EVENT runs the same proc as NEWS.
		case (int)eMODE.EVENT: proc_news(); break;
		case (int)eMODE.FRIEND: proc_friend(); break;
		case (int)eMODE.SET: proc_set(); break;
		case (int)eMODE.PRESENT: proc_present(); break;
		case (int)eMODE.TEAM_SELECT: proc_team_select(); break;
		// The sortie screen waits here until the map list call started in proc_sally_in has
		// succeeded; a failed call leaves for the team select.
		case (int)eMODE.SALLY: if(m_apiResult == AGAPI.APIResult.Success) { proc_sally(); } else if(m_apiResult != AGAPI.APIResult.None) { m_eModeNext = (int)eMODE.TEAM_SELECT; start_fadeout(); } break;
		case (int)eMODE.DIALOG_01: proc_dialog_01(); break;
		case (int)eMODE.DIALOG_02: proc_dialog_02(); break;
		}
	}

	private void start_fadeout() {
		// The release switch must run first because the *_in methods below overwrite m_eMode. E.g.
		// from KURUMA to GARAGE: proc_kuruma_out frees the vehicle screen, garage_create rebuilds
		// m_uiTop and m_eMode becomes GARAGE. Dialog and popup modes have no release case.
		switch(m_eMode) {
		case (int)eMODE.GARAGE: garage_release(); break;
		// DIALOG_02 is raised from GARAGE with m_uiTop still alive, so leaving it frees the top
		// screen.
		case (int)eMODE.DIALOG_02: garage_release(); break;
		case (int)eMODE.TEAM_CREATE: proc_team_out(); break;
		case (int)eMODE.KURUMA: proc_kuruma_out(); break;
		case (int)eMODE.CHARA: proc_chara_out(); break;
		case (int)eMODE.WARE_HOUSE: proc_warehouse_out(); break;
		case (int)eMODE.GACHA: garage_gacha_out(); break;
		case (int)eMODE.TOWN: proc_town_out(); break;
		case (int)eMODE.NEWS: proc_news_out(); break;
		case (int)eMODE.EVENT: proc_news_out(); break;
		case (int)eMODE.FRIEND: proc_friend_out(); break;
		case (int)eMODE.SET: proc_set_out(); break;
		case (int)eMODE.PRESENT: proc_present_out(); break;
		case (int)eMODE.TEAM_SELECT: proc_team_select_out(); break;
		case (int)eMODE.SALLY: proc_sally_out(); break;
		}

		switch(m_eModeNext) {
		case (int)eMODE.GARAGE: garage_create(); break;
		case (int)eMODE.TEAM_CREATE: proc_team_in(); break;
		case (int)eMODE.KURUMA: proc_kuruma_in(); break;
		case (int)eMODE.CHARA: proc_chara_in(); break;
		case (int)eMODE.WARE_HOUSE: proc_warehouse_in(); break;
		case (int)eMODE.GACHA: garage_gacha_in(); break;
		case (int)eMODE.TOWN: proc_town_in(); break;
		case (int)eMODE.NEWS: proc_news_in(true); break;
		case (int)eMODE.EVENT: proc_news_in(false); break;
		case (int)eMODE.FRIEND: proc_friend_in(); break;
		case (int)eMODE.SET: proc_set_in(); break;
		case (int)eMODE.PRESENT: proc_present_in(); break;
		case (int)eMODE.TEAM_SELECT: proc_team_select_in(); break;
		case (int)eMODE.SALLY: proc_sally_in(); break;
		}

		FadeManager.EndGray();
		m_eMode = m_eModeNext;
	}

	/// <summary>
	/// ボタン選択.
	/// </summary>
	private void recv_buttons() {
		// 戻る
		if(m_uiGarageMenu.get_press_button() == 3) {
			// Each menu entry resets the menu and switches screen through start_fadeout; button 3
			// goes back to the top screen.
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.GARAGE;
			start_fadeout();
		}
		// チーム編成
		else if(m_uiGarageMenu.get_press_button() == 604) {
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.TEAM_CREATE;
			start_fadeout();
		}
		// くるま
		else if(m_uiGarageMenu.get_press_button() == 4) {
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.KURUMA;
			start_fadeout();
		}
		// キャラクター
		else if(m_uiGarageMenu.get_press_button() == 5) {
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.CHARA;
			start_fadeout();
		}
		// なんでも倉庫
		else if(m_uiGarageMenu.get_press_button() == 6) {
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.WARE_HOUSE;
			start_fadeout();
		}
		// 異次元ガチャ
		else if(m_uiGarageMenu.get_press_button() == 7) {
			m_uiGarageMenu.reset_menu();
			// Same warehouse check as the top screen; m_eModeNext saves the current sub-screen,
			// which stays alive while the dialog is open.
			if (!check_warehouse_over()) {
				m_uiMessageWindow = new CUiMessageWindow();
				m_uiMessageWindow.initialize((byte)BTN.CLOSE, 1, LAYER.DIALOG);
				m_uiMessageWindow.set_text("何でも倉庫に入る上限を超えているため\r\n異次元ガチャを回すことができません。\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。");
				m_eModeNext = m_eMode;
				m_eMode = (int)eMODE.GACHA_FULL;
				return;
			}
			else {
				m_eModeNext = (int)eMODE.GACHA;
				start_fadeout();
			}
		}
		// 魔法屋前
		else if(m_uiGarageMenu.get_press_button() == 8) {
			m_uiGarageMenu.reset_menu();
			m_eModeNext = (int)eMODE.TOWN;
			start_fadeout();
		}
	}

	/// <summary>
	/// ロードが終わったかどうか、Mainで見る用
	/// </summary>
	/// <returns>true=終了</returns>
	public bool is_load_end() {
		// False only in LOAD; after a failed garage request LOAD never ends.
		if(m_eMode == (int)eMODE.LOAD) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// 終了したかどうか.
	/// </summary>
	/// <returns>true=終了</returns>
	public bool is_finish() {
		if(m_eMode == (int)eMODE.RELEASE) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// モードがガレージかどうか.
	/// </summary>
	/// <returns>true=ガレージ</returns>
	public bool is_mode_garage() {
		if(m_eMode == (int)eMODE.GARAGE) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 選択クエスト番号を返す.
	/// </summary>
	/// <returns>選択クエスト番号</returns>
	public int get_select_quest() {
		return m_iSelectQuest;
	}

	/// <summary>
	/// The static getters return null until initialize has run.
	/// </summary>
	public static CUiGarageBG get_garage_bg() {
		return m_uiBG;
	}

	public static CUiUserStatus get_user_status() {
		return m_uiUserStatus;
	}

	public static CUiReturn get_return() {
		return m_uiReturn;
	}

	public static bool is_press_return() {
		// True when the touched button id is 24 and a release is reported.
		if(InputManager.GetTouchBtnId(false) == 24 && InputManager.IsRelease(true)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// インフォメーションセット.
	/// </summary>
	/// <param name="mes">メッセージ</param>
	public static void set_system_message(string mes) {
        // garage_create hides this window again through reset_system_message whenever the top
        // screen is rebuilt.
        m_uiSystemMessage.set_visible(true);
        m_uiSystemMessage.set_in();
        m_uiSystemMessage.set_text(mes);
	}

	public static void reset_system_message() {
        m_uiSystemMessage.set_visible(false);
	}

	public static CUiGarageMenu get_garage_menu() {
		return m_uiGarageMenu;
	}
    #endregion
}
