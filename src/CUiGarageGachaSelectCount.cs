/*
 * Shows a modal window where the player picks a single pull or a multi pull for one gacha level
 * and currency. The caller calls initialize with the level, then one of set_ticket, set_coin or
 * set_gold before create, since create, start_in_before and start_in_after read those flags.
 * create fills prices, balances and the multi-pull count, and greys out and disables buttons the
 * balance cannot cover; start_in_after reapplies those touch limits after the intro animation. A
 * decision sets mode 9, with get_count giving 1 or m_connect_count, and closing sets mode 10.
 */
using UnityEngine;

public class CUiGarageGachaSelectCount : CUiPrefab {

	/// <summary>
	/// The coin price per pull used for level 0 coin draws; level 1 coin draws use GACHA_COIN_COST.
	/// </summary>
	private const int GACHA_TICKET_COST = 80;
	private const int GACHA_COIN_COST = 30;
	private const int GACHA_GOLD_COST = 1000;

	/// <summary>
	/// Cap on the multi-pull count, and the number shown when the player cannot afford a multi
	/// pull.
	/// </summary>
	private const int GACHA_MAX_CONNECT = 10;

	private enum eNUM_ID {
		NUM_OLANGE,
		NUM_BLUE,

		MAX
	}
	private TextureNum[] m_numGacha = new TextureNum[(int)eNUM_ID.MAX];

	private enum eOBJECT_ID {
		WINDOW,

		BTN_TICKET_L,
		BTN_TICKET_R,
		BTN_COIN_L,
		BTN_COIN_R,

		BTN_CLOSE,

		MAX
	}

	private enum eTEXT_ID {
		TEXT_COMMENT01,
		TEXT_COMMENT02,

		TEXT_SYOZI_NAME,
		TEXT_SYOZI_NUM,

		TEXT_NUM_LC,
		TEXT_NUM_RC,

		TEXT_NUM_LT,
		TEXT_NUM_RT,

		MAX
	}
	private Text[] m_text_list = new Text[(int)eTEXT_ID.MAX];

	private Camera m_camera2ex;

	/// <summary>
	/// Pulls the multi-pull button requests: the affordable count capped at 10, or 0 when only one
	/// or none is affordable.
	/// </summary>
	private int m_connect_count;
	/// <summary>
	/// At most one of these three is true after a set_ call; initialize clears all three.
	/// </summary>
	private bool m_type_ticket;
	private bool m_type_coin;
	private bool m_type_gold;
	/// <summary>
	/// Pull count returned by get_count; it stays 1 until the right button copies m_connect_count.
	/// </summary>
	private int m_add_num;

	private int m_serverGachaNo;

	/// <summary>
	/// ガチャ回数を決める
	/// </summary>
	public CUiGarageGachaSelectCount() {
	}


	/// <summary>
	/// The level selects the branch in create: 0 and 1 allow ticket or coin, and any other value
	/// uses gold.
	/// </summary>
	public void initialize(int level ) {
		CUiManager.add_prefab(this);
		set_layer(LAYER.USER_2);
		m_type_ticket = false;
		m_type_coin = false;
		m_type_gold = false;
		m_serverGachaNo = level;
		// Defaults that create overwrites once it knows the balance.
		m_connect_count = GACHA_MAX_CONNECT;
		m_add_num = 1;
	}

	public override void load() {
		CUiManager.load_file("gacha_window");
		// All three button textures are loaded so create can pick gacha0N_btn for any level;
		// release_after frees the same three.
		CUiManager.load_file_tex("ui_tex/gacha_menu/gacha01_btn");
		CUiManager.load_file_tex("ui_tex/gacha_menu/gacha02_btn");
		CUiManager.load_file_tex("ui_tex/gacha_menu/gacha03_btn");
	}
	public override void create() {
		// ウィンドウ表示
		this.menu_prefab = CUiManager.create_object("gacha_window");

		// The FindList entries fill menu_object by eOBJECT_ID index, and only the close button is
		// placed in visible_object.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(this.menu_prefab, ref menu_object, new FindList[]{
				new FindList((int)eOBJECT_ID.WINDOW,"win_drowkakunin"),
				new FindList((int)eOBJECT_ID.BTN_TICKET_L,"btn_1time_draw_b"),
				new FindList((int)eOBJECT_ID.BTN_TICKET_R,"btn_many_draw_b"),
				new FindList((int)eOBJECT_ID.BTN_COIN_L,"btn_1time_draw_o"),
				new FindList((int)eOBJECT_ID.BTN_COIN_R,"btn_many_draw_o"),

				new FindList((int)eOBJECT_ID.BTN_CLOSE,"btn_close"),
		});

		visible_object = new GameObject2[1];
		this.visible_object[0] = this.menu_object[(int)eOBJECT_ID.BTN_CLOSE];


		// テクスチャ張り替え
		Texture2D set_texture = CUiManager.create_texture("ui_tex/gacha_menu/gacha0" + (m_serverGachaNo + 1) + "_btn");
		// Level plus one names the texture, so level 2 uses gacha03_btn, applied to both button
		// pairs.
		FindList.SetTexture(this.menu_prefab, set_texture, new FindList[] {
				new FindList("btn_1time_draw_o01"),
				new FindList("btn_1time_draw_o_g"),
				new FindList("btn_many_draw_o01"),
				new FindList("btn_many_draw_o_g"),

				new FindList("btn_1time_draw_b00"),
				new FindList("btn_1time_draw_b_g"),
				new FindList("btn_many_draw_b00"),
				new FindList("btn_many_draw_b_g"),
		});

		// 数の表示
		FindList.TextureNum(this.menu_prefab, ref  m_numGacha, new FindList[] {
			new FindList((int)eNUM_ID.NUM_OLANGE, "num_gacha_draw_o"),
			new FindList((int)eNUM_ID.NUM_BLUE, "num_gacha_draw_b"),
		});

		// テキスト表示
		FindList.Text(this.menu_prefab, ref  m_text_list, new FindList[] {
			new FindList((int)eTEXT_ID.TEXT_COMMENT01, "text_gacha_win01"),
			new FindList((int)eTEXT_ID.TEXT_COMMENT02, "text_gacha_win02"),

			new FindList((int)eTEXT_ID.TEXT_SYOZI_NAME, "text_gacha_ticket01"),
			new FindList((int)eTEXT_ID.TEXT_SYOZI_NUM, "num_gacha_ticket"),

			new FindList((int)eTEXT_ID.TEXT_NUM_LC, "num_gacha_coin_gold01"),
			new FindList((int)eTEXT_ID.TEXT_NUM_RC, "num_gacha_coin_gold02"),

			new FindList((int)eTEXT_ID.TEXT_NUM_LT, "num_gacha_coin_gold03"),
			new FindList((int)eTEXT_ID.TEXT_NUM_RT, "num_gacha_coin_gold04"),
		});
		// Read once for both coin branches; level 0 and level 1 coin draws spend from the same
		// total.
		int user_platina = UserWork.PCoinTotal;

		//連戦回数表示
		m_text_list[(int)eTEXT_ID.TEXT_COMMENT02].SetText(string.Empty);

		// 初期値は1回
		if (m_serverGachaNo == 0) {
			if (m_type_coin) {
				m_text_list[(int)eTEXT_ID.TEXT_COMMENT01].SetText("プラチナコインを消費して高級ガチャを引こう！\r\n10回連続で引くとボーナスアイテムをプレゼント！");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NAME].SetText("所持プラチナコイン");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NUM].SetText(user_platina);

				// With 500 coins this gives 6 pulls and a right price of 480; with 150 it gives 1,
				// which becomes 0, so the 800 fallback price shows instead.
				m_connect_count = user_platina / GACHA_TICKET_COST;
				if (GACHA_MAX_CONNECT < m_connect_count) {
					m_connect_count = GACHA_MAX_CONNECT;
				} else if (m_connect_count <= 1) {
					m_connect_count = 0;
				}

				// 回転数で割る一個目
				m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetText(GACHA_TICKET_COST);
				if (m_connect_count > 0) {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(GACHA_TICKET_COST * m_connect_count);
				} else {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(800);
				}
			} else {
				m_text_list[(int)eTEXT_ID.TEXT_COMMENT01].SetText("スペシャルチケットを消費して高級ガチャを引こう！\r\n<color=red>（10回連続でのボーナスはチケットでは発生しません。）</color>");
				int user_ticket = UserWork.GetItemNum(60);
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NAME].SetText("所持スペシャルチケット");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NUM].SetText(user_ticket);

				// Ticket draws cost one ticket each, so the count is the ticket total: 3 tickets
				// give 3, 25 give 10, and 1 gives 0.
				m_connect_count = user_ticket;
				if (GACHA_MAX_CONNECT < m_connect_count) {
					m_connect_count = GACHA_MAX_CONNECT;
				} else if (user_ticket <= 1) {
					m_connect_count = 0;
				}

				// 回転数で割る一個目
				m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetText(1);
				if (m_connect_count > 0) {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetText(m_connect_count);
				} else {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetText(10);
				}


				// ボタンの押せない制御
				if (user_ticket == 0) {
					// With no tickets both ticket buttons end up greyed and disabled; with exactly
					// one ticket only the multi-pull button is.
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(false);
				}
				if (m_connect_count == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(false);
				}

			}

		} else if (m_serverGachaNo == 1) {
			if (m_type_coin) {
				m_text_list[(int)eTEXT_ID.TEXT_COMMENT01].SetText("プラチナコインを消費して、強力なパーツやキャラクターを手に入れよう！");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NAME].SetText("所持プラチナコイン");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NUM].SetText(user_platina);

				m_connect_count = user_platina / GACHA_COIN_COST;
				if (GACHA_MAX_CONNECT < m_connect_count) {
					m_connect_count = GACHA_MAX_CONNECT;
				} else if (m_connect_count <= 1) {
					m_connect_count = 0;
				}

				// 回転数で割る一個目
				m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetText(GACHA_COIN_COST);
				if (m_connect_count > 0) {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(GACHA_COIN_COST * m_connect_count);
				} else {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(300);
				}
			} else {
				// チュートリアルチケット0枚対応
				m_text_list[(int)eTEXT_ID.TEXT_COMMENT01].SetText("プラチナチケットを消費して、強力なパーツやキャラクターを手に入れよう！");
				int user_ticket;
				if (!Menu.IsTutorial()) {
					user_ticket = UserWork.GetItemNum(59);
				} else {
					// In the tutorial one ticket is assumed, so the single-pull button stays
					// usable and the multi-pull button is disabled.
					user_ticket = 1;
				}
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NAME].SetText("所持プラチナチケット");
				m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NUM].SetText(user_ticket);

				m_connect_count = user_ticket;
				if (GACHA_MAX_CONNECT < m_connect_count) {
					m_connect_count = GACHA_MAX_CONNECT;
				} else if (user_ticket <= 1) {
					m_connect_count = 0;
				}

				// 回転数で割る一個目
				m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetText(1);
				if (m_connect_count > 0) {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetText(m_connect_count);
				} else {
					m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetText(10);
				}

								// ボタンの押せない制御
				if (user_ticket == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(false);
				}
				if (m_connect_count == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(false);
				}

			}
		} else {
			// Any level other than 0 and 1 uses gold, whatever type flag was set.
			m_text_list[(int)eTEXT_ID.TEXT_COMMENT01].SetText("ゴールドを消費して、強力なパーツやキャラクターを手に入れよう！");
			int user_gold = UserWork.Gold;
			m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NAME].SetText("所持ゴールド");
			m_text_list[(int)eTEXT_ID.TEXT_SYOZI_NUM].SetText(user_gold);

			// 5500 gold gives 5 pulls for 5000; 1999 gives 1, which becomes 0, disabling the multi
			// pull while the single pull stays enabled.
			m_connect_count = user_gold / GACHA_GOLD_COST;
			if (GACHA_MAX_CONNECT < m_connect_count) {
				m_connect_count = GACHA_MAX_CONNECT;
			} else if (m_connect_count <= 1) {
				m_connect_count = 0;
			}

			// 回転数で割る一個目
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetText(GACHA_GOLD_COST);
			if (m_connect_count > 0) {
				m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(GACHA_GOLD_COST * m_connect_count);
			} else {
				m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetText(1000 * 10);
			}
			if(user_gold < 1000) {
				menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
				menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetTouchEnabled(false);
			}
			if (m_connect_count == 0) {
				menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetColorRGB(new Color(0.5f, 0.5f, 0.5f));
				menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetTouchEnabled(false);
			}

		}
		// Ticket draws show the LT/RT counts and hide the LC/RC prices; coin and gold do the
		// reverse.
		if (m_type_ticket) {
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetVisible(true);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetVisible(true);

			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetVisible(false);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetVisible(false);


		}
		if (m_type_coin || m_type_gold) {
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetVisible(true);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetVisible(true);

			m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetVisible(false);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetVisible(false);
		}


		// The orange counter serves coin and gold, and the blue one serves tickets; each shows 10
		// when no multi pull is affordable.
		if (m_type_coin || m_type_gold) {
			if(m_connect_count > 0) {
				m_numGacha[(int)eNUM_ID.NUM_OLANGE].SetNum(m_connect_count);
			} else {
				m_numGacha[(int)eNUM_ID.NUM_OLANGE].SetNum(GACHA_MAX_CONNECT);
			}
			m_numGacha[(int)eNUM_ID.NUM_BLUE].SetVisible(false);
		} else {
			if (m_connect_count > 0) {
				m_numGacha[(int)eNUM_ID.NUM_BLUE].SetNum(m_connect_count);
			} else {
				m_numGacha[(int)eNUM_ID.NUM_BLUE].SetNum(GACHA_MAX_CONNECT);
			}
			m_numGacha[(int)eNUM_ID.NUM_OLANGE].SetVisible(false);
		}
		// Adds an extra UI camera on the USER_2 layer set in initialize; outside the tutorial the
		// screen is greyed and touch is limited through this camera.
		m_camera2ex = GL.AddCameraUiEx(" for GachaSelectCount", LAYER.USER_2);

		if (!Menu.IsTutorial()) {
			// グレーアウト
			FadeManager.PlayGray(1f, LAYER.USER_2);
			// クリック無効化
			InputManager.SetTouchDisableEx(m_camera2ex,true);
		}
	}

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("gacha_window");
		CUiManager.release_file_tex("ui_tex/gacha_menu/gacha01_btn");
		CUiManager.release_file_tex("ui_tex/gacha_menu/gacha02_btn");
		CUiManager.release_file_tex("ui_tex/gacha_menu/gacha03_btn");
		menu_prefab.Delete();
		// Mirrors the tutorial check in create, so the grey fade and touch limit are undone only
		// when they were applied; the camera is deleted either way.
		if (!Menu.IsTutorial()) {
			//グレーアウト解除
			FadeManager.EndGray();
			//クリック無効化解除
			InputManager.SetTouchDisableEx(m_camera2ex, false);
		}
		GL.DeleteCameraEx(this.m_camera2ex);
	}


	//　開始時の処理（テキストボックスの開く時にボタンの回転が一瞬でるのの対応）
	public override void start_in_before() {
		// Sets which button pair is visible before the open animation starts.
		if (m_type_ticket) {
			menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetVisible(true, false);
			menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetVisible(true, false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetVisible(false, false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetVisible(false, false);
		}
		if (m_type_coin || m_type_gold) {
			menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetVisible(false, false);
			menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetVisible(false, false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetVisible(true, false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetVisible(true, false);
		}

		menu_object[(int)eOBJECT_ID.BTN_CLOSE].StopAnim(false);
	}

	// アニメーション終了時の処理
	public override void start_in_after() {
		// Touch is enabled per type here, which would re-enable buttons that create disabled, so
		// the balance checks below repeat those limits.
		if (m_type_ticket) {
			menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetTouchEnabled(false);
		}
		if (m_type_coin || m_type_gold) {
			menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetTouchEnabled(true);
		}

		// アニメ後にテキスト表示下
		if (m_type_ticket) {
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetVisible(true);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetVisible(true);

			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetVisible(false);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetVisible(false);

			// The counter that does not belong to this type is hidden again after the animation.
			m_numGacha[(int)eNUM_ID.NUM_OLANGE].SetVisible(false);
		}
		if (m_type_coin || m_type_gold) {
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetVisible(true);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RC].SetVisible(true);

			m_text_list[(int)eTEXT_ID.TEXT_NUM_LT].SetVisible(false);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_RT].SetVisible(false);

			m_numGacha[(int)eNUM_ID.NUM_BLUE].SetVisible(false);
		}

		// チュートリアルチケット0枚対応
		if (m_serverGachaNo == 0) {
			if (m_type_ticket) {
				int user_ticket = UserWork.GetItemNum(60);
				// ボタンの押せない制御
				if (user_ticket == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(false);
				}
				if (m_connect_count == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(false);
				}

			}
		} else if(m_serverGachaNo == 1) {
			// Skipped in the tutorial because create treats the tutorial as holding one ticket.
			if (m_type_ticket && !Menu.IsTutorial()) {
				int user_ticket = UserWork.GetItemNum(59);
				// ボタンの押せない制御
				if (user_ticket == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_L].SetTouchEnabled(false);
				}
				if (m_connect_count == 0) {
					menu_object[(int)eOBJECT_ID.BTN_TICKET_R].SetTouchEnabled(false);
				}

			}
		} else {
			// Runs for any level other than 0 and 1 regardless of type, matching the gold branch
			// in create.
			int user_gold = UserWork.Gold;
			if (user_gold < 1000) {
				menu_object[(int)eOBJECT_ID.BTN_COIN_L].SetTouchEnabled(false);
			}
			if (m_connect_count == 0) {
				menu_object[(int)eOBJECT_ID.BTN_COIN_R].SetTouchEnabled(false);
			}

		}
	}


	public override void update() {
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_T_COUNT) {
			GameObject2 btn = menu_object[(int)eOBJECT_ID.BTN_TICKET_L];
			Menu.SetTutorialButton(btn.m_obj, menu_prefab);
			// Brings the highlighted tutorial button forward on Z; the ticket case also pulls the
			// LC price text further forward.
			btn.SetPosZ(-300f);
			m_text_list[(int)eTEXT_ID.TEXT_NUM_LC].SetPosZ2(-600f);
		} else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GACHA_G_COUNT) {
			GameObject2 btn = menu_object[(int)eOBJECT_ID.BTN_COIN_L];
			Menu.SetTutorialButton(btn.m_obj, menu_prefab);
			btn.SetPosZ(-300f);
		}

		// The button id comes from the touched object, and each case acts only on release.
		int btn_id = InputManager.GetTouchBtnId();

		switch (btn_id) {
		case ButtonObject.NONE:
			break;
		case ButtonObject.GACHA_COUNT_LEFT:
			if(InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The left button always requests one pull.
				m_add_num = 1;
				mode = 9;
				Menu.m_tutorial_break = true;
			}
			break;
		case ButtonObject.GACHA_COUNT_RIGHT:
			if (InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// Requests m_connect_count pulls, which create leaves at either 0 or a value from
				// 2 to 10.
				m_add_num = m_connect_count;
				mode = 9;
			}
			break;

		case ButtonObject.GACHA_COUNT_CLOSE:
			if (InputManager.IsRelease()) {
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				// モード切替
				mode = 10;
			}
			break;
		}
	}

	/// <summary>
	/// Call before create; each setter makes its own type the only one set.
	/// </summary>
	public void set_ticket() {
		m_type_ticket = true;
		m_type_coin = false;
		m_type_gold = false;
	}
	public void set_coin() {
		m_type_ticket = false;
		m_type_coin = true;
		m_type_gold = false;
	}
	public void set_gold() {
		m_type_ticket = false;
		m_type_coin = false;
		m_type_gold = true;
	}

	/// <summary>
	/// Meaningful once mode becomes 9: it is 1 for the left button and m_connect_count for the
	/// right.
	/// </summary>
	public int get_count() {
		return m_add_num;
	}

}
