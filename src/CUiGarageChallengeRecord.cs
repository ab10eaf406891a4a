/*
 * Fills the record window from an AGGloryHistory that reaches it in one of two ways. It either
 * arrives from the request coroutine started in initialize, or is read from UserWork.Friends in
 * create. Both paths set history and first together, and on the next update in the normal state
 * the stats, portrait and icon are copied into the text slots once, after which first is cleared.
 * The last-login line is rewritten on every frame while history is present. The return button ends
 * the screen at any time, including while the request is still pending.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Battle record window. With mIndex -1 it fetches the player's own history from the server.
/// Otherwise it reads a history already loaded in UserWork.Friends.
/// </summary>
public class CUiGarageChallengeRecord : CUiPrefab {
	// オブジェクトＩＤ
	private enum eOBJECT_ID {
		WINDOW=0,
		MAX,
	}

	// テキストＩＤ
	private enum eTEXT_ID {
		TEXT_USER_NAME = 0,
		TEXT_CLASS,
		TEXT_SYOUGOU,
		TEXT_SAISYUU_LOGIN,
		TEXT_SOU_KIN,
		TEXT_MAP_CLEAR_NUM,
		TEXT_PARTS_GOUSEI_NUM,
		TEXT_TYOU_KAIZOU_NUM,
		TEXT_WANTED_TOUBATU_NUM,
		TEXT_SOU_GEKIHA_NUM,
		TEXT_WAZA_HATUDOU_NUM,
		TEXT_USE_KIRIHUDA_NUM,
		TEXT_KIRIHUDA_GOUSEI_NUM,

		MAX
	}

	/// <summary>
	/// Indexed by eTEXT_ID and filled by FindList.Text in create.
	/// </summary>
	private Text [] menu_text = new Text[(int)eTEXT_ID.MAX];

	int	mIndex;		// ユーザーインデックス（-1:指定なし）
	private string	texture_path;
	/// <summary>
	/// Set when history arrives by either path, and cleared after the one-time fill in update.
	/// </summary>
	private bool first;

	AGGloryHistory history;	// 戦歴

	public CUiGarageChallengeRecord () {
	}

	// mIndex：ユーザーインデックス
	public void initialize(int mIndex = -1) {
		texture_path = "ui_tex/tex_icon_chara";

		CUiManager.add_prefab (this);

		this.mIndex = mIndex;

		// With a friend index no request is made, and create reads the history instead, so
		// UserWork.Friends must already hold that entry.
		if (mIndex == -1) {
			GL.StartCoroutine(RequestListAPI());
		}
	}

	// APIリクエスト
	private IEnumerator RequestListAPI() {
		AGAPI.Context<AGGloryHistory> ctx = AGAPI.GetGloryHistory();
		// If the request fails, the prefab ends itself and history stays null, so update fills
		// nothing.
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		// エラーだったら終了
		if (ctx.errorLevel != AGAPI.APIErrorLevel.SuccessOK) {
			// 終了
			mode = (int)CUiPrefab.MODE.END;
		}
		else {
			// OK
			first = true;
			// The coroutine may finish before or after create; because update waits for is_normal,
			// both orders work.
			history = ctx.value;
		}
	}

	// ロード
	public override void load() {
		CUiManager.load_file("challenge_senseki","textmesh");
		CUiManager.load_file_tex_pack(texture_path);
	}

	// 作成
	public override void create() {
		menu_prefab = CUiManager.create_object("challenge_senseki");

		// オブジェクト格納
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("win_senseki") );

		// テキスト格納
		FindList.Text(menu_prefab,ref menu_text,new FindList[]{
				new FindList((int)eTEXT_ID.TEXT_USER_NAME,"text_username"), //名前
				new FindList((int)eTEXT_ID.TEXT_CLASS,"text_num01"), //クラス
				new FindList((int)eTEXT_ID.TEXT_SYOUGOU,"text_num02"), //称号
				new FindList((int)eTEXT_ID.TEXT_SAISYUU_LOGIN,"text_num03"), //最終ログイン
				new FindList((int)eTEXT_ID.TEXT_SOU_KIN,"text_num04"), //総獲得金額
				new FindList((int)eTEXT_ID.TEXT_MAP_CLEAR_NUM,"text_num05"), //マッピング成功
				new FindList((int)eTEXT_ID.TEXT_PARTS_GOUSEI_NUM,"text_num06"), //カスタムメイク回数
				new FindList((int)eTEXT_ID.TEXT_TYOU_KAIZOU_NUM,"text_num07"), //超カスタムメイク回数
				new FindList((int)eTEXT_ID.TEXT_WANTED_TOUBATU_NUM,"text_num08"), //ワンテッド討伐数
				new FindList((int)eTEXT_ID.TEXT_SOU_GEKIHA_NUM,"text_num09"), //総撃破数
				new FindList((int)eTEXT_ID.TEXT_WAZA_HATUDOU_NUM,"text_num10"), //技発動数
				new FindList((int)eTEXT_ID.TEXT_USE_KIRIHUDA_NUM,"text_num11"), //使用切符枚数
				new FindList((int)eTEXT_ID.TEXT_KIRIHUDA_GOUSEI_NUM,"text_num12"), //切符合成回数
		});

		// Blanks every slot so that template text does not show before data arrives.
		menu_text [(int)eTEXT_ID.TEXT_USER_NAME].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_CLASS].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_SYOUGOU].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_SAISYUU_LOGIN].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_SOU_KIN].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_MAP_CLEAR_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_PARTS_GOUSEI_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_TYOU_KAIZOU_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_WANTED_TOUBATU_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_SOU_GEKIHA_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_WAZA_HATUDOU_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_USE_KIRIHUDA_NUM].SetText(string.Empty); 
		menu_text [(int)eTEXT_ID.TEXT_KIRIHUDA_GOUSEI_NUM].SetText(string.Empty); 

		// データがセットされていたら使う
		if (mIndex >= 0) {
			// mIndex must be a valid index into UserWork.Friends, or this line fails.
			history = UserWork.Friends[mIndex].glory_history;
			first = true;
		}

		// ユーザー情報
		if (history != null) {
			// The icon UV is set here when history is already present at create time. On the
			// request path, history may arrive later, so update sets it as well.
			GameObject obj = menu_prefab.FindObject ("icon_challenge_senseki_charaicon");
			// The UV column is the RareLevel of the icon item.
			new GameObject2 (obj).SetUV (new GDCItemData (history.user_icon).RareLevel, 0f);
		}


	}

	// 破棄（アフター）
	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("challenge_senseki");

		CUiManager.release_file_tex_pack(texture_path);

		if (menu_prefab != null) {
			menu_prefab.Delete();
		}
	}

	// 更新
	public override void update() {

		// is_normal keeps the writes from running before create has filled menu_text.
		if (is_normal () && history != null) {
			if (first) {
	
				menu_text [(int)eTEXT_ID.TEXT_USER_NAME].SetText(history.user_name); 
				// user_level is shown as the number and also as the name that GetClassName maps it
				// to.
				menu_text [(int)eTEXT_ID.TEXT_CLASS].SetText(history.user_level); 
				menu_text [(int)eTEXT_ID.TEXT_SYOUGOU].SetText(UserWork.GetClassName(history.user_level)); 
				menu_text [(int)eTEXT_ID.TEXT_SOU_GEKIHA_NUM].SetText(history.destroy); 
				menu_text [(int)eTEXT_ID.TEXT_WANTED_TOUBATU_NUM].SetText(history.wanted_clear); 
				menu_text [(int)eTEXT_ID.TEXT_MAP_CLEAR_NUM].SetText(history.quest_clear); 
				menu_text [(int)eTEXT_ID.TEXT_WAZA_HATUDOU_NUM].SetText(history.skill_invocation); 
				menu_text [(int)eTEXT_ID.TEXT_SOU_KIN].SetText(history.gold); 
				menu_text [(int)eTEXT_ID.TEXT_PARTS_GOUSEI_NUM].SetText(history.custom_count); 
				menu_text [(int)eTEXT_ID.TEXT_TYOU_KAIZOU_NUM].SetText(history.super_count); 
				menu_text [(int)eTEXT_ID.TEXT_USE_KIRIHUDA_NUM].SetText(history.trump_card_use); 
				menu_text [(int)eTEXT_ID.TEXT_KIRIHUDA_GOUSEI_NUM].SetText(history.trump_card_synthesis); 

				// 画像
				GameObject obj2 = menu_prefab.FindObject ("icon_charabig");
				// The large portrait path comes from the icon item's character pic, and the
				// texture is built from the pack opened in load.
				string path=UT.GetCharaBigPath3(new GDCItemData(history.user_icon).GetCHARACTER().pic);
				UT.SetTexture (obj2, LoadTexture(path));

				GameObject obj = menu_prefab.FindObject ("icon_challenge_senseki_charaicon");
				new GameObject2 (obj).SetUV (new GDCItemData (history.user_icon).RareLevel, 0f);

				// Clearing first makes the stats and the texture load happen once; the login line
				// below runs on every frame.
				first = false;
			}

			// 最終ログイン時間の設定
			menu_text [(int)eTEXT_ID.TEXT_SAISYUU_LOGIN].SetText(UserWork.GetLastLoginTimeString(history.last_login_time));
		}

		// Checked in every state, so the player can leave before the request finishes.
		if (CUiGarage.is_press_return ()) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			mode = (int)CUiPrefab.MODE.END;
		}

	}

	private Texture2D LoadTexture(string path) {
		// Textures come from the pack that load opens and release_after frees.
		return CUiManager.create_texture_pack(path, texture_path);
	}
}
