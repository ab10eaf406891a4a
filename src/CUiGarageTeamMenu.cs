/*
 * Shows the garage team menu as four icon buttons and reports which one the player picked.
 * initialize builds the slot list and the buttons; load and create bring in the shop_top layout
 * and the button textures. create_after and start_in_after tint the three rental buttons by
 * whether rental is enabled. update runs a small state machine: a tap either records a choice and
 * sets the inherited mode, or raises a message dialog that must close before menu input resumes.
 * The owner reads the choice through get_cursor.
 */
using UnityEngine;

// ガレージ チームメニュー
public class CUiGarageTeamMenu : CUiPrefab
{
	private enum eMENU_MODE
	{
		MENU,
		CHECK,
		DIALOG_01,
		DIALOG_02,

		MAX,
	}
	private enum eOBJECT_ID
	{
		SHOP = 0,	// チームの編成

		MAX,
	}

	// PRIVATE
	private CUiGarageShopButton[] m_button;
	
	private CUiGarageNavi m_navi;
	
	private CUiMessageWindow m_dialog;

	private int m_cursor;
	private int m_num;
	/// <summary>
	/// Maps a button slot to a function index. AddVisible fills it, and entries it never reaches
	/// stay at -1.
	/// </summary>
	private int[] m_visible;
	/// <summary>
	/// Indexed by function index rather than slot, so the entry in m_visible picks both a button's
	/// face and its meaning.
	/// </summary>
	private string[] m_tex_name = new string[]{
													"btn_withicon28",
													"btn_withicon15",
													"btn_withicon13",
													"btn_withicon14",
	};
	private int m_TenctureCount = 8;
	private string m_btn_tex_name = "ui_tex/tex_btn_withicon";

	/// <summary>
	/// Holds an eMENU_MODE value as an int, which selects the handler that update runs.
	/// </summary>
	private int m_state;

	// Use this for initialization
	public override void initialize ()
	{
		CUiManager.add_prefab(this);

		m_cursor = 0;
		m_num = 0;
		m_visible = new int[m_TenctureCount];
		for(int ii=0; ii<m_TenctureCount; ii++)
		{
			m_visible[ii] = -1;
		}
		AddVisible(0);		// チームの編成
		AddVisible(1);		// レンタルチーム
		AddVisible(2);		// レンタル状態確認
		AddVisible(3);		// レンタル解約

		// ボタン配置情報
		m_button = new CUiGarageShopButton[m_num];
		// Each button is given the total count and its own slot. With four entries, slots 0 to 3
		// take the four textures in AddVisible order.
		for(int jj=0; jj<m_num; jj++)
		{
			int kk = m_visible[jj];

			m_button[jj] = new CUiGarageShopButton();
			m_button[jj].initialize();
			m_button[jj].set_type(m_num, jj, m_tex_name[kk], m_btn_tex_name);
		}

		// 見栄え
		m_navi = new CUiGarageNavi();
		m_navi.initialize(700);

		CUiGarage.reset_system_message();

		m_state = 0;
}
	
	public override void load()
	{
		CUiManager.load_file("shop_top", null);
		CUiManager.load_file_tex_pack(m_btn_tex_name);
	}

	public override void create()
	{
		// メニュー:
		{
			this.menu_prefab = CUiManager.create_object("shop_top");
			this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
			this.menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2(this.menu_prefab.FindObject("navi_fukidashi"));
			(this.menu_prefab.FindText("text_shoptop01")).SetText("ここでは、チームの編成やレンタルタンク関連など\r\nチームに関する設定を行うことが出来ます。");
		}
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("shop_top");
		CUiManager.release_file_tex_pack(m_btn_tex_name);
		
		this.menu_prefab.Delete();
		
		for(int ii=0; ii<m_num; ii++)
		{
			m_button[ii].release_after();
		}
		m_navi.release();


		// アンロード
		if(m_dialog != null)
		{
			m_dialog.release();
			m_dialog = null;
		}
	}

	public override void create_after()
	{
		// ボタン使用可能化
		m_button[1].set_enable_btn_color(IsEnableFunction());
		m_button[2].set_enable_btn_color(IsEnableFunction());
		m_button[3].set_enable_btn_color(IsEnableFunction());
	}
	
	public override void start_in_after()
	{
		// ボタン使用可能化
		m_button[1].set_enable_btn_color(IsEnableFunction());
		m_button[2].set_enable_btn_color(IsEnableFunction());
		m_button[3].set_enable_btn_color(IsEnableFunction());
	}

	private void AddVisible(int vi)
	{
		// Entries fill from slot 0 in call order, and m_num ends as the button count. At most
		// m_TenctureCount calls fit in m_visible.
		m_visible[m_num] = vi;
		m_num++;
	}

	public override void update()
	{
		switch(m_state)
		{
		case (int)eMENU_MODE.MENU:
			update_menu();
			break;
		case (int)eMENU_MODE.CHECK:
			update_check();
			break;
		case (int)eMENU_MODE.DIALOG_01:
			update_dialog_no_tank();
			break;
		case (int)eMENU_MODE.DIALOG_02:
			update_dialog_disable_rental();
			break;
		}
	}

	public void update_menu()
	{
		int btnobj = InputManager.GetTouchBtnId(false);
		
		switch(btnobj)
		{
		// (未入力)
		case 0:
			break;
		case 1000:		// チームの編成
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// Team formation skips the rental flag. It records slot 0 and sets the inherited
				// mode to 9 instead of changing m_state.
				m_cursor = 0;
				mode = 9;
			}
			break;
			
		case 1001:		// レンタルチーム
			if(InputManager.IsRelease(true))
			{
				if(IsEnableFunction() != false)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_cursor = 1;
					// Only the rental team entry goes through CHECK, which needs a registered
					// vehicle. The other two rental entries finish at once.
					m_state = (int)eMENU_MODE.CHECK;
				}
				else
				{
					// ダイログ: 表示・準備
					{
						// The same class-requirement dialog is built in three branches. Moving to
						// DIALOG_02 stops menu taps from being read until the dialog ends.
						m_dialog = new CUiMessageWindow();
						m_dialog.initialize(
							2,
							1,
							LAYER.DIALOG
						);
						m_dialog.set_text("ユーザークラス「８」になると\r\n使用可能になります。");
					}
					m_state = (int)eMENU_MODE.DIALOG_02;
				}
			}
			break;
			
		case 1002:		// レンタル状態確認
			if(InputManager.IsRelease(true))
			{
				if(IsEnableFunction() != false)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_cursor = 2;
					mode = 9;
				}
				else
				{
					// ダイログ: 表示・準備
					{
						m_dialog = new CUiMessageWindow();
						m_dialog.initialize(
							2,
							1,
							LAYER.DIALOG
						);
						m_dialog.set_text("ユーザークラス「８」になると\r\n使用可能になります。");
					}
					m_state = (int)eMENU_MODE.DIALOG_02;
				}
			}
			break;
			
		case 1003:		// レンタル解約
			if(InputManager.IsRelease(true))
			{
				if(IsEnableFunction() != false)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_cursor = 3;
					mode = 9;
				}
				else
				{
					// ダイログ: 表示・準備
					{
						m_dialog = new CUiMessageWindow();
						m_dialog.initialize(
							2,
							1,
							LAYER.DIALOG
						);
						m_dialog.set_text("ユーザークラス「８」になると\r\n使用可能になります。");
					}
					m_state = (int)eMENU_MODE.DIALOG_02;
				}
			}
			break;
		}
	}

	public void update_check()
	{
		// A result of 0 or more counts as having a registered vehicle, and the choice finishes. A
		// negative result shows the no-vehicle dialog instead.
		if(CUiGarageCustomKurumaSelect.get_next_tank_number(0) >= 0)
		{
			mode = 9;
		}
		else
		{
			// ダイログ: 表示・準備
			{
				m_dialog = new CUiMessageWindow();
				m_dialog.initialize(
					2,
					1,
					LAYER.DIALOG
				);
				m_dialog.set_text("現在、すべてのクルマが未登録であるため、\r\n改造が行えません。\r\nクルマ画面にて、１台以上のクルマを登録してから\r\n項目を選択してください。");
			}
			m_state = (int)eMENU_MODE.DIALOG_01;
		}
	}

	public void update_dialog_no_tank()
	{
		// Both dialog handlers work the same way: wait for the dialog to end, free it, then resume
		// reading menu input.
		if(m_dialog.is_end() != false)
		{
			m_dialog.release();
			m_dialog = null;
			m_state = (int)eMENU_MODE.MENU;
		}
	}
	public void update_dialog_disable_rental()
	{
		if(m_dialog.is_end() != false)
		{
			m_dialog.release();
			m_dialog = null;
			m_state = (int)eMENU_MODE.MENU;
		}
	}

	private bool IsEnableFunction()
	{
		return Menu.IsEnableRental();
	}

	public int get_cursor()
	{
		// Converts the stored slot to its function index. For example, m_cursor 3 returns
		// m_visible[3], which is 3 with the current AddVisible order.
		return m_visible[m_cursor];
	}
}
