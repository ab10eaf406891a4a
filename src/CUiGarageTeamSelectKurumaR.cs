/*
 * Drives the right panel of team car selection: a scroll list of info rows for the shown car plus
 * OK, hikaku and off buttons. initialize stores the slot's car (tank_id) and the shown car
 * (modelNo). create builds the buttons and scroll and enables hikaku or off by comparing the two,
 * and change_scroll rebuilds the scroll whenever the owner switches car. The hikaku and off flags
 * are cached, so values set before the prefab exists take effect in start_in_after. get_select_id
 * and get_select_parts let the owner read the chosen row and its slot index.
 */
using UnityEngine;

public class CUiGarageTeamSelectKurumaR : CUiPrefab
{
	//ID

	enum eOBJECT_ID
	{
		WINDOW,
		BTN_OK,
		BTN_HIKAKU,
		BTN_OFF,

		MAX,
	}
	/// <summary>
	/// Car the list was first built for; -1 is mapped to row 0 in create.
	/// </summary>
	int			modelNo;

	/// <summary>
	/// Car already in the team slot, or -1 for an empty slot.
	/// </summary>
	int			tank_id;
	/// <summary>
	/// Cached states that set_enable_btn_hikaku and set_enable_btn_off keep even without a prefab.
	/// </summary>
	bool		enable_btn_hikaku;
	bool		enable_btn_off;
	

	public void initialize(int p_tank_id,int pKurumaNo)
	{
		CUiManager.add_prefab(this);
		tank_id = p_tank_id;
		modelNo = pKurumaNo;

		enable_btn_hikaku	= true;
		enable_btn_off		= true;
	}

	//==========================================
	//外部Prefab読み込みの記述
	public override void load()
	{
		//TABLE_ID 読み込み
		CUiManager.load_file("list_teamkuruma_area");

		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list");
	}


	//外部Prefabの生成・破棄の記述
	public override void create()
	{
		menu_prefab = CUiManager.create_object("list_teamkuruma_area");		//生成
		//ゲームオブジェクトに動く命を
		menu_object = new GameObject2[4];
		menu_object[(int)(eOBJECT_ID.WINDOW)] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)(eOBJECT_ID.BTN_OK)] = new GameObject2(menu_prefab.FindObject("btn_3R_ok"));
		menu_object[(int)(eOBJECT_ID.BTN_HIKAKU)] = new GameObject2(menu_prefab.FindObject("btn_3C_kurumahikaku"));
		menu_object[(int)(eOBJECT_ID.BTN_OFF)] = new GameObject2(menu_prefab.FindObject("btn_3L_hazusu"));

		scroll = new CUiScroll();
		int scroll_no = modelNo;
		if ( scroll_no == -1 )
		{
			scroll_no = 0;
		}
		// The list starts at the shown car, with -1 mapped to car 0.
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO,menu_prefab,0,100,scroll_no);
		scroll.set_scroll_rest(579,174,1122,581);

		// When the slot holds the shown car, hikaku is disabled and off stays enabled; when it
		// holds another car, off is disabled instead. An empty slot (tank_id -1) disables both.
		if (tank_id >= 0){
			if (tank_id == modelNo) 
			{
				set_enable_btn_hikaku(false);
			}
			else 
			{
				set_enable_btn_off(false);
			}
		}else{
			set_enable_btn_hikaku(false);
			set_enable_btn_off(false);
		}


	}
	public override void start_in_after()
	{
		// Reapplies the cached flags once the panel has appeared.
		set_enable_btn_hikaku(enable_btn_hikaku);
		set_enable_btn_off(enable_btn_off);
	}

	//==========================================
	//
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		//prefab消すよ
		CUiManager.release_file("list_teamkuruma_area");

		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");

		//スクロール解放
		menu_prefab.Delete();																	//破棄
		scroll.release();

	}

	//==========================================
	//クルマ変更する時のスクロールチェンジャー
	public void change_scroll(int pKurumaNo)
	{
		// The old scroll is freed before a new one is built on the same prefab, and the new one
		// takes its touch state from get_enable_scroll_button.
		scroll.release();

		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO,menu_prefab,0,100,pKurumaNo);
		scroll.set_list_touch_enable(get_enable_scroll_button());
		scroll.set_scroll_rest(579,174,1122,581);

			// The same rule as in create, but both buttons are set explicitly; with an empty slot
			// the flags stay as create left them, both off.
			if (tank_id >= 0){
				if (tank_id == pKurumaNo) 
				{
					set_enable_btn_hikaku(false);
					set_enable_btn_off(true);
				}else 
				{
					set_enable_btn_hikaku(true);
					set_enable_btn_off(false);
				}
			}

	}
	//
	//==============================================
	//OKボタンの変更メソッド
	public void set_enable_btn_ok(bool key)
	{
		// Unlike the other two buttons, this state is not cached and needs menu_object to exist.
		if (key) 
		{
			//ボタンの有効化
			menu_object[(int)(eOBJECT_ID.BTN_OK)].SetTouchEnabled(true);
			//元に戻して
			menu_object[(int)(eOBJECT_ID.BTN_OK)].SetColorRGB(new Color(1f,1f,1f,1f));
		}else{
			//ボタンの無効化
			menu_object[(int)(eOBJECT_ID.BTN_OK)].SetTouchEnabled(false);
			//灰色にして
			menu_object[(int)(eOBJECT_ID.BTN_OK)].SetColorRGB(new Color(0.5f,0.5f,0.5f,1f));
		}
	}
	public void set_enable_btn_hikaku(bool key)
	{

		// The flag is stored before the prefab check so start_in_after can apply it later.
		enable_btn_hikaku = key;
		if ( menu_prefab == null) return;
		if (enable_btn_hikaku) 
		{
			//ボタンの有効化
			menu_object[(int)(eOBJECT_ID.BTN_HIKAKU)].SetTouchEnabled(true);
			//元に戻して
			menu_object[(int)(eOBJECT_ID.BTN_HIKAKU)].SetColorRGB(new Color(1f,1f,1f,1f));
		}else{
			//ボタンの無効化
			menu_object[(int)(eOBJECT_ID.BTN_HIKAKU)].SetTouchEnabled(false);
			//灰色にして
			menu_object[(int)(eOBJECT_ID.BTN_HIKAKU)].SetColorRGB(new Color(0.5f,0.5f,0.5f,1f));
		}
	}
	public void set_enable_btn_off(bool key)
	{
		enable_btn_off = key;
		if ( menu_prefab == null) return;
		if (key) 
		{
			//ボタンの有効化
			menu_object[(int)(eOBJECT_ID.BTN_OFF)].SetTouchEnabled(true);
			//元に戻して
			menu_object[(int)(eOBJECT_ID.BTN_OFF)].SetColorRGB(new Color(1f,1f,1f,1f));
		}else{
			//ボタンの無効化
			menu_object[(int)(eOBJECT_ID.BTN_OFF)].SetTouchEnabled(false);
			//灰色にして
			menu_object[(int)(eOBJECT_ID.BTN_OFF)].SetColorRGB(new Color(0.5f,0.5f,0.5f,1f));
		}
	}
	public bool is_member_tank(int test_tank)
	{
		// Checks every team in the team list, while the owner's own check looks only at the
		// current team.
		foreach ( int teamId in UserWork.GetTeamList() )
		{
	S_TEAM team = UserWork.GetTeam(teamId);
			for (int i = 0; i < team.tank.Length; i++) {
				if (team.tank[i] == test_tank) {
					return true;
				}
			}
		}
		return false;
	}
	public int get_select_parts(int scroll_id)
	{
		// Reads m_sub_id from the row's btn_list_main button; the owner uses it as an index into
		// soubi.
		GameObject2	cObj		= get_scroll().get_list_object(scroll_id);
		ControlButton	ctrlBtn		= cObj.FindObject("btn_list_main").GetComponent<ControlButton>();
		int	retObj = ctrlBtn.m_sub_id;

		return	retObj;
	}
	public int get_select_id()
	{
		// Returns -1 until the prefab has been created.
		if (is_create() == true) {
			return scroll.get_select_id();
		}
		return -1;
	}
}
