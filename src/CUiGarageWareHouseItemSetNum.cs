/*
 * Shows a modal dialog where the player picks how many of one item to buy or sell. The count is
 * changed by a slider, by +/- buttons, or by a drag anywhere on the dialog. initialize must run
 * first: it registers the dialog with CUiManager and seeds the count, bounds and flags. CUiManager
 * then calls load, create and the start/end hooks. Every count change passes through
 * set_num_in_range, which clamps the count, updates the total price and moves the slider. The
 * slider's frozen animation time serves as the knob position. Pressing decide or cancel sets mode
 * END, and the caller then reads get_buy_num.
 */
using UnityEngine;

/**
* @brief アイテム所持数設定画面
*/
public class CUiGarageWareHouseItemSetNum : CUiPrefab
{
	enum eOBJECT_ID : int
	{
		WINDOW = 0,
		SLIDER,
		ITEM,
		CARD,
		MAX
	}

	enum eTEXT_ID : int
	{
		TEXT_COMMENT,
		TEXT_MIN,
		TEXT_MAX,
		TEXT_NAME,
		TEXT_CURRENT,
		TEXT_SUM_GOLD,
		MAX
	}

	enum eNUM_ID : int
	{
		NUM_COUNT,
		MAX
	}

	private int m_item_id;
	private int m_item_price;
	/// <summary>
	/// Holds the chosen count. After set_num_in_range it stays within m_min_buy..m_max_buy; cancel
	/// sets it to 0. get_buy_num returns this value.
	/// </summary>
	private int m_buy_pcs;
	private int m_min_buy;
	private int m_max_buy;
	/// <summary>
	/// Holds unit price times m_buy_pcs. It starts equal to the unit price because the count starts
	/// at 1.
	/// </summary>
	private int m_sum_gold;
	// 売却モードフラグ
	private bool m_flag_sell;
	// パックテクスチャフラグ
	private bool m_flag_load_pack;

	// アニメ制御してないがアニメが外れるとやばい
	private bool m_slide_enable;

	TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];
	Text[] m_text = new Text[(int)eTEXT_ID.MAX];
	private Camera m_cam;

	public CUiGarageWareHouseItemSetNum()
	{
	}

	/**
	* 初期化処理
	* @param item_id	個数を設定するアイテムのid
	* @param item_gold	アイテム１つあたりの値段 or 価値
	* @param min_buy	下限個数
	* @param max_buy	上限個数
	* @param flag_sell	売却モードなら true, 購入モードなら false
	*/
	public void initialize(int item_id, int item_gold, int min_buy, int max_buy, bool flag_sell = false)
	{
		// Registering with CUiManager is what drives load, create and the hooks. This also resets
		// m_flag_load_pack to false, so set_load_pack has to be called after initialize.
		CUiManager.add_prefab(this);
		set_layer(LAYER.USER_2);
		m_item_id = item_id;
		m_item_price = item_gold;
		m_sum_gold = item_gold;
		m_buy_pcs = 1;
		m_min_buy = min_buy;
		m_max_buy = max_buy;
		m_flag_load_pack = false;
		m_slide_enable = false;
		m_flag_sell = flag_sell;
	}

	public override void load()
	{
		CUiManager.load_file("shop_item_buy_kakunin", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_item_buy_kakunin");

		GDCItemData item_data = new GDCItemData(m_item_id);

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW, "list_listarea"),
			new FindList((int)eOBJECT_ID.SLIDER, "shop_item_buy_slidebar"),
			new FindList((int)eOBJECT_ID.ITEM, "5kirihuda01_obj"),
			new FindList((int)eOBJECT_ID.CARD, "kirihuda"),
		});

		// Setting speed to 0 freezes the slider animation, so its time acts only as the knob
		// position that SetSliderPow writes.
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimTime(0f);
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimSpeed(0f);
		visible_object = new GameObject2[1];
		visible_object[0] = menu_object[(int)eOBJECT_ID.SLIDER];

		m_num[(int)eNUM_ID.NUM_COUNT] = menu_prefab.FindTextureNum("num_item_pcs");

		FindList.Text(menu_prefab, ref m_text, new FindList[]{
			new FindList((int)eTEXT_ID.TEXT_COMMENT, "text_item_setsumei"),
			new FindList((int)eTEXT_ID.TEXT_MIN, "num_item_slide01"),
			new FindList((int)eTEXT_ID.TEXT_MAX, "num_item_slide02"),
			new FindList((int)eTEXT_ID.TEXT_NAME, "text_item_name"),
			new FindList((int)eTEXT_ID.TEXT_CURRENT, "num_item_held"),
			new FindList((int)eTEXT_ID.TEXT_SUM_GOLD, "num_item_total"),
			});

		// This camera is on the same USER_2 layer that initialize set, and release_after deletes
		// it.
		m_cam = GL.AddCameraUiEx(" for WareHouseItemSetNum", LAYER.USER_2);

		// 購入数の初期化
		m_num[(int)eNUM_ID.NUM_COUNT].SetNum(1, null);

		// 個数テキストの設定
		m_text[(int)eTEXT_ID.TEXT_MIN].SetText(m_min_buy.ToString());
		m_text[(int)eTEXT_ID.TEXT_MAX].SetText(m_max_buy.ToString());
		m_text[(int)eTEXT_ID.TEXT_NAME].SetText(item_data.Name());
		// During the tutorial the held-count label shows 1 instead of the player's real stock.
		if (Menu.IsTutorial() == false)
			m_text[(int)eTEXT_ID.TEXT_CURRENT].SetText(UserWork.GetItemNum(m_item_id));
		else
			m_text[(int)eTEXT_ID.TEXT_CURRENT].SetText(1);

		m_text[(int)eTEXT_ID.TEXT_SUM_GOLD].SetText(m_item_price.ToString());

		if (m_flag_sell == true) {
			// 売却確認文章
			m_text[(int)eTEXT_ID.TEXT_COMMENT].SetText("選択したアイテムを売却します。\r\n売却する個数を選択してください。");
		} else {
			// 購入確認文章
			m_text[(int)eTEXT_ID.TEXT_COMMENT].SetText("選択したアイテムを購入します。\r\n購入する個数を選択してください。");
		}

		// 切り札画像の設定
		if (m_flag_load_pack == true)
		{
			// In pack mode the card image comes from the ui_tex/tex_card pack. Otherwise a
			// standalone texture is created from the plain big-card path.
			string card_path = UT.GetCardBigPath4(m_item_id);
			UT.SetTexture(menu_object[(int)eOBJECT_ID.CARD].FindObject("kirihuda_obj"), CUiManager.create_texture_pack(card_path, "ui_tex/tex_card"));
		}
		else
		{
			UT.SetTexture(menu_object[(int)eOBJECT_ID.CARD].FindObject("kirihuda_obj"), CUiManager.create_texture(UT.GetCardBigPath(m_item_id)));
		}

	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("shop_item_buy_kakunin");
		menu_prefab.Delete();
		GL.DeleteCameraEx(m_cam);
	}

	public override void start_in_before()
	{
		menu_object[(int)eOBJECT_ID.SLIDER].StopAnim(false);
		menu_object[(int)eOBJECT_ID.CARD].SetAnimClip("002", false);
		menu_object[(int)eOBJECT_ID.CARD].SetVisible(false, false);
	}

	public override void start_in_after()
	{
		// Once the intro animation ends, the slider is reset to time 0 and speed 0. From then on
		// only SetSliderPow moves it.
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimClip(null, false);
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimTime(0f);
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimSpeed(0f);
		
		menu_object[(int)eOBJECT_ID.CARD].SetVisible(true, false);
		menu_object[(int)eOBJECT_ID.CARD].SetPos(-310f, -38f);
		// The level object inside the card is hidden every time the dialog appears.
		new GameObject2(menu_object[(int)eOBJECT_ID.CARD].FindObject("kirihuda03_level")).SetVisible(false, false);
	}

	public override void end_out_before()
	{
		menu_object[(int)eOBJECT_ID.SLIDER].StopAnim(false);
		menu_object[(int)eOBJECT_ID.CARD].SetVisible(false, false);
	}

	public override void update()
	{
		// At this tutorial step, the decide button is handed to Menu as the button to highlight.
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.ITEM_BUY_OK2)
		{
			GameObject Btn = menu_prefab.FindObject("btn_shop_item_buy_decide");
			Menu.SetTutorialButton(Btn);
		}

		// スライドバーの処理(コードで処理、表示はアニメのタイムで処理)
		if(InputManager.IsTouch())
		{
			// A touch counts only if it lands on the dialog root clone, not on a child button.
			// Such a touch arms dragging, so the knob follows the finger from anywhere on the
			// dialog.
			GameObject touch_obj = InputManager.GetTouchObj();
			// スライドバー上じゃなくても、ダイアログの何処を押してもとりあえずスライドできるように 
			if(touch_obj != null && touch_obj.name == "shop_item_buy_kakunin(Clone)")
			{
				// まずはSEを再生する
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// スライド可能に設定
				m_slide_enable = true;
			}

		}

		// A release disarms dragging. This check runs before the drag block, so the frame of the
		// release itself does not move the knob.
		if(InputManager.IsRelease() == true && m_slide_enable == true)
		{
			// スライド不可に設定
			m_slide_enable = false;
		}


		if(m_slide_enable == true)
		{
			float point_x = 0f;
			float point_y = 0f;
			InputManager.GetKeepPos(ref point_x, ref point_y, InputManager.POS_MODE.LU_TO_RD);
			// 右に530
			float length = 530f;
			// ボタンの原点に合わせて　|=|---------------530------------|=|　のように併せる
			point_x -= 387f;
			// まずは桁上がりしてもどうにかして...
			float interpole = point_x / length;

			// For example, a held x of 652 gives (652 - 387) / 530 = 0.5. Any x left of 387 clamps
			// to 0, and any x right of 917 clamps to 1.
			if(interpole < 0f)
				interpole = 0f;
			if(1f < interpole)
				interpole = 1f;
		
			ch_slide_point_to_num(interpole);
		}

		// ボタンタッチ処理
		int btn_id = InputManager.GetTouchBtnId();	// -1はタッチしたボタンが無い 0はNULLボタンに触れた
		switch(btn_id)
		{
		//	入力待ち
		case 0:
			break;

		// 減らすボタン
		case 311:
			// Each button acts on release, not on press, so one tap changes the count by exactly
			// one step.
			if(InputManager.IsRelease() == true)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				// If the decrement goes below the minimum, set_num_in_range clamps it back to the
				// minimum.
				m_buy_pcs--;
				set_num_in_range(m_buy_pcs);
			}
			break;

		// 増やすボタン
		case 310:
			if(InputManager.IsRelease() == true)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				m_buy_pcs++;
				set_num_in_range(m_buy_pcs);
			}
			break;

		// 決定ボタン
		case 312:
			if(InputManager.IsRelease() == true)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				mode = (int)MODE.END;
			}
			break;

		// やめるボタン
		case 313:
			if(InputManager.IsRelease() == true)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				// Cancel leaves 0 for get_buy_num, whereas decide leaves the clamped count in
				// place.
				m_buy_pcs = 0;
				mode = (int)MODE.END;
			}
			break;
		}
	}

	void ch_slide_point_to_num(float interpole)
	{
		// スライド値が切り捨てだと9個あたりまで範囲外になると思うので、四捨五入するように変更
		double num = (m_max_buy - m_min_buy) * interpole;
		// Math.Round rounds halves to even. For example, with min 1 and max 10, a fraction of 0.5
		// gives 9 * 0.5 = 4.5, which rounds to 4, so the count is 5. Truncating would drop the
		// same fraction to the lower value.
		num = System.Math.Round(num);

		set_num_in_range(m_min_buy + (int)num);
	}

	// 最低最高を確認して入力
	void set_num_in_range(int num)
	{
		// The count is clamped, stored with its total, and drawn. Then the knob is placed at the
		// clamped count's share of the range. For example, with min 1, max 10 and count 8, the
		// knob goes to 7 / 9 ≈ 0.78. When min equals max, the method returns before moving the
		// knob.
		if(num < m_min_buy)
			num = m_min_buy;
		if(m_max_buy < num)
			num = m_max_buy;

		m_buy_pcs = num;
		m_sum_gold = m_item_price * m_buy_pcs;

		m_num[(int)eNUM_ID.NUM_COUNT].SetNum(num);
		m_text[(int)eTEXT_ID.TEXT_SUM_GOLD].SetText(m_sum_gold.ToString());

		// 0で割るのを避ける
		if(m_min_buy == m_max_buy) return;

		int tmp_sub = num - m_min_buy;
		int tmp_div = m_max_buy - m_min_buy;
		
		float interpole = (float)tmp_sub / (float)tmp_div;
		SetSliderPow(interpole);
	}

	public void set_min_buy(int min)
	{
		// Only the bound and its label change here. The current count is not re-clamped until
		// set_num_in_range next runs.
		m_min_buy = min;
		m_text[(int)eTEXT_ID.TEXT_MIN].SetText(min);
	}

	public void set_max_buy(int max)
	{
		m_max_buy = max;
		m_text[(int)eTEXT_ID.TEXT_MAX].SetText(max);	
	}

	public void set_max_money(int gold)
	{
	}

	public void set_item_name(string item_name)
	{
		m_text[(int)eTEXT_ID.TEXT_NAME].SetText(item_name);
	}

	public void set_item_icon(int uv)
	{
		menu_object[(int)eOBJECT_ID.ITEM].SetUV(uv, 2.0f);
	}

	public void set_current_num(int pcs)
	{
		m_text[(int)eTEXT_ID.TEXT_CURRENT].SetText(pcs);
	}

	public int get_buy_num()
	{
		return m_buy_pcs;
	}

	public void set_load_pack()
	{
		// Call this after initialize and before create, because create reads the flag once to
		// choose the texture source.
		m_flag_load_pack = true;
	}

	// スライドバーのアニメーションを決める(0.0<f<1.0)
	void SetSliderPow(float f)
	{
		// Maps 0..1 onto the slider clip length. For example, f = 0.5 with a last time of 2 sets
		// the time to 1.
		float last_time = menu_object[(int)eOBJECT_ID.SLIDER].GetAnimLastTime();
		float time = last_time * f;
		
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimTime(time);
	}
}
