/*
 * Builds the challenge-center menu: three buttons made from CUiGarageShopButton on the shop_top
 * layout, plus a navigation character. update watches touch ids 1000 to 1002, one per button in
 * button_text order. On release it records the choice in tapIndex and sets mode to END, and the
 * owner then reads the choice through get_cursor.
 */
using UnityEngine;

public class CUiGarageChallengeMenu : CUiPrefab {
	// オブジェクトＩＤ
	private enum eOBJECT_ID {
		SHOP=0,
		MAX,
	}
	private CUiGarageShopButton [] uiGarageShopButton;
	private CUiGarageNavi uiGarageNavi;

	// タッチで選んだメニュー
	private int tapIndex;

	// ボタン数
	private int max = 3;

	// ボタンの画像名
	private string [] button_text = new string[]{
		// チャレンジハント
		"btn_withicon10",

		// チャレンジセンター
		"btn_withicon11",

		// チャレンジ図鑑
		"btn_withicon12",
	};

	// ボタンのテクスチャ
	private string button_tex = "ui_tex/tex_btn_withicon";


	public CUiGarageChallengeMenu () {
	}

	// 初期化
	public override void initialize() {
		CUiManager.add_prefab (this);

		/* ボタン作成 */
		uiGarageShopButton = new CUiGarageShopButton[max];
		for (int i = 0; i < max; i++) {
			uiGarageShopButton [i] = new CUiGarageShopButton ();
			uiGarageShopButton [i].initialize ();
			// set_type gets the button count and the index, so each button gets its slot and image
			// name; button_text needs at least max entries.
			uiGarageShopButton [i].set_type (max, i, button_text [i], button_tex);
		}
		// Only the first button gets a new mark, and it shows only when the top menu's
		// challenge-hunt check is true.
		uiGarageShopButton [0].set_visible_mark(CUiGarageTopMenu.ChallengeHuntNewIconCheck ());


		/* ナビ用のキャラクター作成 */
		uiGarageNavi = new CUiGarageNavi ();
		uiGarageNavi.initialize (700);

		// システムメッセージを非表示
		CUiGarage.reset_system_message ();

		/* モード初期化 */
		tapIndex = 0;
	}

	// ロード
	public override void load() {
		CUiManager.load_file("shop_top",null);

		CUiManager.load_file_tex_pack(button_tex);
	}

	// 作成
	public override void create() {
		menu_prefab = CUiManager.create_object ("shop_top");

		// 吹出し文字差し替え（ポップアップテンプレートを流用してるので。。）
		menu_prefab.FindText("text_shoptop01").SetText("チャレンジセンターでは、チャレンジハントの一覧や\r\n戦績、図鑑などが確認できます。");

		menu_object = new GameObject2[1];
		menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2(menu_prefab.FindObject("navi_fukidashi"));
	}

	// 破棄（アフター）
	public override void release_after() {
		CUiManager.remove_prefab(this);

		CUiManager.release_file("shop_top");

		menu_prefab.Delete();

		for (int i = 0; i < max; i++) {
			// The buttons are released here with release_after, along with the texture pack they
			// share.
			uiGarageShopButton [i].release_after ();
		}
		CUiManager.release_file_tex_pack (button_tex);

		uiGarageNavi.release ();
	}

	/* 更新 */
	public override void update() {

		int touchId = InputManager.GetTouchBtnId();
		switch (touchId) {
		case 0:
			break;

			/* チャレンジハント */
		case 1000:
			if(InputManager.IsRelease ()){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				tapIndex = 0;
				mode = (int)CUiPrefab.MODE.END;
			}
			break;

			/* チャレンジセンター */
		case 1001:
			if(InputManager.IsRelease ()){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				tapIndex = 1;
				mode = (int)CUiPrefab.MODE.END;
			}
			break;

			/* チャレンジ図鑑 */
		case 1002:
			if(InputManager.IsRelease ()){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				tapIndex = 2;
				mode = (int)CUiPrefab.MODE.END;
			}
			break;
		}
	}

	/* タップを操作したものを取得 */
	public int get_cursor() {
		// Returns 0 until a button is chosen, so reading it before END gives the first entry.
		return tapIndex;
	}
}
