/*
 * Shows the platinum-style gacha panel for one gacha level, with the same rotating banner logic as
 * the gold panel. It also shows the player's ticket count and offers a choice between a ticket
 * draw and a coin draw. initialize(int) must run before create, because create picks textures and
 * the ticket item from the stored level. A draw tap sets m_is_ticket or m_is_coin and mode 9, and
 * the owner reads the choice through is_ticket and is_coin. reset clears both flags and sets mode
 * 6.
 */
using UnityEngine;


public class CUiGarageGachaSelectTypePlatina : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,	// 横バー

		MAX,
	};
	private enum eNUM_ID {
		NUM_GACHA_NUM,
		MAX,
	};

	// 個数の表示
	private TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];


	private enum eTEXT_ID {
		TEXT_01,
		TEXT_TICKET,
		TEXT_TICKET_NUM,

		TEXT_ONE_PLATINA_NUM,
		TEXT_RENZOKU_PLATINA_NUM,

		MAX,
	}


	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];	// テキスト

	private int m_gacha_level;                               // どのガチャ情報の表示
	private bool m_is_ticket;							// ロボトリガー
	private bool m_is_coin;								// コインリガー
	private string m_strPath;							// ファイルパス
	private int[] m_bannerIdArray;                          // バナーのIDいくつある
	private int m_imageCurrentIndex;


	private int m_countUp;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	internal CUiGarageGachaSelectTypePlatina(int[] bannarIdArray) {
		m_bannerIdArray = bannarIdArray;
	}


	/// <summary>
	/// Registers the panel and stores the level; both draw flags start false so that no draw is
	/// reported before a tap.
	/// </summary>
	public void initialize(int t) {
		m_strPath = "ui_tex/gacha_menu";
		CUiManager.add_prefab(this);
		m_gacha_level = t;
		m_is_ticket = false;
		m_is_coin = false;
	}

	public override void load() {
		CUiManager.load_file("gacha");
	}
	public override void create() {
		this.menu_prefab = CUiManager.create_object("gacha");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(this.menu_prefab.FindObject("gacha_frame"));

		// 画像設定(ガチャ番号決め打ち)
		Texture2D set_texture = this._create_texture("gacha0" + (m_gacha_level + 1));
		// 画像の設定
		FindList.SetTexture(this.menu_prefab, set_texture, new FindList[] {
			new FindList("gacha_frame01"),

			new FindList("icon_gacha_frame01"),
			new FindList("on_gacha_frame01"),

			new FindList("btn_gacha_syosai0100"),
			new FindList("btn_gacha_syosai01_g"),
		
			new FindList("btn_ticket_draw01_g"),
			new FindList("btn_ticket_draw0100"),

			new FindList("btn_coin_draw01_g"),
			new FindList("btn_coin_draw0100"),
		});

		//個数の表示
		FindList.Text(this.menu_prefab, ref  m_text, new FindList[] {
			new FindList((int)eTEXT_ID.TEXT_01, "text_gacha_ticket01"),
			new FindList((int)eTEXT_ID.TEXT_TICKET, "text_gacha_ticket02"),

			new FindList((int)eTEXT_ID.TEXT_TICKET_NUM, "num_gacha_ticket"),
			new FindList((int)eTEXT_ID.TEXT_ONE_PLATINA_NUM, "num_gacha_coin01"),
			new FindList((int)eTEXT_ID.TEXT_RENZOKU_PLATINA_NUM, "num_gacha_ticket02"),
		});

		//ガチャボタンの回数設定　今回は専用になっているので固定
		m_num[(int)eNUM_ID.NUM_GACHA_NUM] = TextureNum.Find(this.menu_prefab, "num_gacha_draw");

		// Defaults to 1 so the tutorial always shows one ticket; outside the tutorial, level 0
		// reads item 60 and every other level reads item 59, and the label text changes with it.
		int user_ticket = 1;
		Text ticket_name = m_text[(int)eTEXT_ID.TEXT_01];

		if (!Menu.IsTutorial()) {
			if (m_gacha_level == 0) {
				user_ticket = UserWork.GetItemNum(60);
				ticket_name.SetText("所持スペシャルチケット");
			} else {
				user_ticket = UserWork.GetItemNum(59);
				ticket_name.SetText("所持プラチナチケット");
			}
		}
		m_text[(int)eTEXT_ID.TEXT_TICKET_NUM].SetText(user_ticket);

		// Forces the first banner load, as in the gold panel.
		m_imageCurrentIndex = -1;
		updateBannerImage(0);
	}
	/// <summary>
	/// Loads a named texture from the pack under m_strPath; create passes "gacha0" plus level + 1,
	/// so level 1 gives gacha02, applied to the frame and every listed button sprite.
	/// </summary>
	private Texture2D _create_texture(string file_name) {
		return CUiManager.create_texture_pack(file_name, m_strPath);
	}

	// 画像更新
	private void updateBannerImage(int index) {
		if (m_imageCurrentIndex == index) {
			return;
		}
		m_imageCurrentIndex = index;
		m_countUp = 0;
		// Builds bannar plus the id padded to two digits; for example, id 12 gives bannar12.
		string path = string.Format("ui_tex/gacha_menu/bannar{0:D2}", m_bannerIdArray[index]);
		GL.m_server.LoadCacheTexQueue(path, null, (result) => {
			if (this.menu_prefab == null) {
				return;
			}
			UT.SetTexture(this.menu_prefab.FindObject("bannar01"), result);
		});
	}

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("gacha");
		this.menu_prefab.Delete();
	}

	public override void update() {
		// チュートリアル中
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_TICKET) {
			Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_ticket_draw01"), null);
		}

		// クリック取得
		if(InputManager.IsRelease()) {
			switch (InputManager.GetTouchBtnId()) {
			case ButtonObject.NONE:
				break;
			// Marks a ticket draw; the caller reads is_ticket once mode changes to 9.
			case ButtonObject.GACHA_PLATINA_DRAW:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_is_ticket = true;
				mode = 9;
				Menu.m_tutorial_break = true;
				break;
			case ButtonObject.GACHA_COIN_DRAW:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_is_coin = true;

				//6.5ガチャ回数選択のメッセージ表示を抹消　の為に
				mode = 9;
				break;
			case ButtonObject.GACHA_IMAGE_LEFT:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(0);
				break;
			case ButtonObject.GACHA_IMAGE_CENTER:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(1);
				break;
			case ButtonObject.GACHA_IMAGE_RIGHT:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(2);
				break;
			}
		}
		if (!Menu.IsTutorial()) {
			// 単純連打するとバグる
			if (m_countUp++ > 240) {
				// m_countUp is post-incremented, so with the timer reset to 0 this rotation fires
				// on the 242nd update after a banner change; the modulo wraps index 2 back to 0.
				updateBannerImage((m_imageCurrentIndex + 1) % 3);
			}
		}
	}

	/// <summary>
	/// リセット処理
	/// </summary>
	public void reset() {
		m_is_ticket = false;
		m_is_coin = false;
		mode = 6;
	}

	public bool is_ticket() {
		return m_is_ticket;
	}
	public bool is_coin() {
		return m_is_coin;
	}
}
