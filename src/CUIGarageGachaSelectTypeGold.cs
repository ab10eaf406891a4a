/*
 * Shows the gold gacha selection panel with a rotating banner. create builds the gacha_gold prefab
 * and loads the first banner, and update handles the draw button, three banner buttons and a timed
 * auto-advance. release_after frees what initialize and load registered. A draw tap sets mode to 9
 * for the owner to act on, and reset sets it to 6.
 */
using UnityEngine;


public class CUiGarageGachaSelectTypeGold : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,	// 横バー

		MAX,
	};

	/// <summary>
	/// Banner ids indexed by slot; updateBannerImage reads slots 0 to 2 and formats the id with two
	/// digits, so id 7 loads bannar07.
	/// </summary>
	private int[] m_bannerIdArray;				// バナーのIDいくつある
	private int m_imageCurrentIndex;
	private int m_countUp;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	internal CUiGarageGachaSelectTypeGold(int[] bannarIdArray) {
		m_bannerIdArray = bannarIdArray;
	}


	public override void initialize() {
		CUiManager.add_prefab(this);
	}

	public override void load() {
		CUiManager.load_file("gacha_gold");
	}
	public override void create() {
		this.menu_prefab = CUiManager.create_object("gacha_gold");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(this.menu_prefab.FindObject("gacha_frame01"));

		// 画像番号
		m_imageCurrentIndex = -1;
		// The index was set to -1 just above so this call is never swallowed by the same-index
		// guard, even on a second create.
		updateBannerImage(0);
	}

	// 画像更新
	private void updateBannerImage(int index) {
		if (m_imageCurrentIndex == index) {
			return;
		}
		m_imageCurrentIndex = index;
		m_countUp = 0;
		string path = string.Format("ui_tex/gacha_menu/bannar{0:D2}", m_bannerIdArray[index]);
		// The texture arrives later through a callback; if menu_prefab is null by then, the result
		// is dropped instead of applied.
		GL.m_server.LoadCacheTexQueue(path, null, (result)=>{
			if (this.menu_prefab == null) {
				return;
			}
			UT.SetTexture(this.menu_prefab.FindObject("bannar01"), result);
		});
	}

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("gacha_gold");
		this.menu_prefab.Delete();
	}

	public override void update() {

		// チュートリアル中
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_COIN) {
			Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_coin_draw01"), null);
		}
		// クリック取得
		if (InputManager.IsRelease()) {
			switch (InputManager.GetTouchBtnId()) {
			case ButtonObject.NONE:
				break;
			case ButtonObject.GACHA_COIN_DRAW:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				mode = 9;
				Menu.m_tutorial_break = true;
				break;
			case ButtonObject.GACHA_GOLD_IMAGE_LEFT:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(0);
				break;
			case ButtonObject.GACHA_GOLD_IMAGE_CENTER:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(1);
				break;
			case ButtonObject.GACHA_GOLD_IMAGE_RIGHT:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				updateBannerImage(2);
				break;
			}
		}
		if (!Menu.IsTutorial()) {
			// 単純連打するとバグる
			if (m_countUp++ > 240) {
				updateBannerImage((m_imageCurrentIndex + 1) % 3);
			}
		}
	}

	public void reset() {
		mode = 6;
	}

}
