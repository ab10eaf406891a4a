/*
 * Runs a modal dialog in which the user types an ID and a code, each through the on-screen
 * keyboard, and submits them to take over an account. create starts the _wait coroutine, which
 * waits for is_normal and then polls touches each frame. It keeps the OK button grey and
 * untouchable until both fields hold text. On OK it parses the ID, then calls InheritingAccount,
 * Login and InheritingUse in turn, and stores the button once they have run. GENE02 stores a
 * cancel. Storing a result ends the loop and sets the base mode to END; the owner then reads
 * is_canceled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引き継ぎコード
/// </summary>
public class CUiTitleHikitugi : CUiPrefab
{
	/// <summary>
	/// 結果
	/// </summary>
	private BTN_ID			m_result;


	public CUiTitleHikitugi()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	/// <summary>
	/// ロード
	/// </summary>
	public override void load()
	{
		CUiManager.load_file("opening_hikitugi", "textmesh");
	}

	/// <summary>
	/// 生成
	/// </summary>
	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("opening_hikitugi");
		this.menu_prefab.SetSclZ(0.01f);
		this.set_pos_z(-1900);

		this.menu_object = new GameObject2[]
		{
			new GameObject2(this.menu_prefab.FindObject("window_option_dialog")),
		};

		// Indexes 3 and 4 must stay the cancel and OK buttons, because start_in_before stops their
		// animations by position.
		this.visible_object = new GameObject2[]
		{
			new GameObject2(this.menu_prefab.FindObject("text_mozi")),
			new GameObject2(this.menu_prefab.FindObject("waku_dialog_id")),
			new GameObject2(this.menu_prefab.FindObject("waku_dialog_code")),
			new GameObject2(this.menu_prefab.FindObject("btn_dialog_cancel")),
			new GameObject2(this.menu_prefab.FindObject("btn_dialog_ok")),
		};

		// Both fields start empty, matching the empty id and code strings in _wait.
		Text.Find(this.menu_prefab, "textarea_mess01").SetText(string.Empty);
		Text.Find(this.menu_prefab, "textarea_mess02").SetText(string.Empty);

		GL.StartCoroutine(_wait());
	}

	/// <summary>
	/// 解放
	/// </summary>
	public override void release_after()
	{
		if (this.menu_prefab != null)
		{
			this.menu_prefab.Delete();
			this.menu_prefab = null;
		}

		CUiManager.remove_prefab(this);
	}

	/// <summary>
	/// インA
	/// </summary>
	public override void start_in_before()
	{
		this.visible_object[3].StopAnim();
		this.visible_object[4].StopAnim();
	}

	/// <summary>
	/// メイン
	/// </summary>
	/// <returns></returns>
	private IEnumerator _wait()
	{
		while (is_normal() == false) yield return null;

		var id = string.Empty;
		var code = string.Empty;

		// The loop makes one pass per frame until a button result is stored.
		while (this.m_result == BTN_ID.NONE)
		{
			// ID or code を入力
			if (InputManager.GetTouchObjDirect() != null)
			{
				switch (InputManager.GetTouchObjDirect().name)
				{
				// T_code01 edits the ID with a number pad and T_code02 edits the code with an
				// ASCII keyboard. Touch stays disabled until UpdateKeyboard returns non-null text,
				// which is written into the matching field.
				case "T_code01":
					InputManager.SetTouchDisable(true);
					InputManager.StartKeyboard(id, TouchScreenKeyboardType.NumberPad);
					while ((id = InputManager.UpdateKeyboard()) == null) yield return null;
					InputManager.EndKeyboard();
					InputManager.SetTouchDisable(false);
					Text.Find(this.menu_prefab, "textarea_mess01").SetText(id);
					break;

				case "T_code02":
					InputManager.SetTouchDisable(true);
					InputManager.StartKeyboard(code, TouchScreenKeyboardType.ASCIICapable);
					while ((code = InputManager.UpdateKeyboard()) == null) yield return null;
					InputManager.EndKeyboard();
					InputManager.SetTouchDisable(false);
					Text.Find(this.menu_prefab, "textarea_mess02").SetText(code);
					break;
				}
			}

			// The OK button state is worked out again every frame from the current id and code.
			var yesbtn = new GameObject2(this.menu_prefab.FindObject("btn_dialog_ok"));

			if (id == string.Empty
			||  code == string.Empty)
			{
				yesbtn.SetColorRGB(Color.gray);
				yesbtn.SetTouchEnabled(false);
			}
			else
			{
				yesbtn.SetColorRGB(Color.white);
				yesbtn.SetTouchEnabled(true);
			}

			if (InputManager.IsRelease())
			{
			var btn = (BTN_ID)InputManager.GetTouchBtnId();
			switch (btn)
			{
			case BTN_ID.NONE:
				break;

			case BTN_ID.GENE03:
				if (id == string.Empty)
				{
					continue;
				}
				if (code == string.Empty)
				{
					continue;
				}

				int nId;
				// If ParseUserId rejects the ID, an error dialog is shown and no API call is made.
				if (UserWork.ParseUserId(id, out nId) == false)
				{
					yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(
						"入力情報に誤りがあります。\r\n" +
						"ご確認のうえ、再度ご入力をお願いします。",
						BTN.CLOSE
					));
					continue;
				}

				// Touch stays blocked from here until the API sequence ends, whatever its outcome.
				InputManager.SetTouchDisable(true);

				yield return GL.StartCoroutine(PushNotification.WaitForIdle());
				yield return GL.StartCoroutine(GameMain.Init());

				{
					var ctx = AGAPI.Support.InheritingAccount(nId, code);
					yield return GL.StartCoroutine(ctx.WaitForAPI());

					// If InheritingAccount or Login fails, m_result stays unset and the dialog
					// remains open for another try.
					if (ctx.result == AGAPI.APIResult.Success)
					{
						// ログイン
						var ctx_login = AGAPI.Login();
						yield return GL.StartCoroutine(ctx_login.WaitForAPI());

						// 引き継ぎ使用
						if (ctx_login.result == AGAPI.APIResult.Success)
						{
							var ctx_reset = AGAPI.Support.InheritingUse();
							yield return GL.StartCoroutine(ctx_reset.WaitForAPI());

							yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(
								"<color=red>データ引継ぎ完了！！</color>\r\n" +
								"\r\n" +
								"データの引継ぎが完了いたしました。\r\n" +
								"「閉じる」をタップしてゲームを再開してください。\r\n" +
								"\r\n" +
								"一度使用した引継ぎコードは、再度\r\n" +
								"お使いいただくことはできません。\r\n" +
								"ゲーム再開後、新たに引継ぎコードを確認してください。",
								BTN.CLOSE
							));

							// Only this path stores GENE03, the result the owner treats as a
							// completed takeover.
							this.m_result = btn;
						}
					}
				}

				InputManager.SetTouchDisable(false);
				break;

			case BTN_ID.GENE02:
				this.m_result = btn;
				break;
			}
			}

			yield return null;
		}

		// 戻る
		this.mode = (int)MODE.END;
	}

	/// <summary>
	/// 結果
	/// </summary>
	/// <returns></returns>
	internal bool is_canceled()
	{
		// GENE02 is the cancel button; GENE03 is the only other result _wait stores.
		return this.m_result == BTN_ID.GENE02;
	}
}
