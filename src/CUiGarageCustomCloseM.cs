/*
 * Shows the hole layout of one tank for restoring holes. set_tank must run before create, because
 * create uses m_tank for the 3D model, the name and the number. Each of the five hole rows has a
 * button, a UI plate, a weapon-type icon and a close marker, addressed as a group base plus the
 * hole index. start_in_after fills every row from the chassis's initial, current and maximum hole
 * counts. set_cursor_pos moves the frame and pushes the selected hole's serial to the status line
 * and the parts info. update handles the detail-info buttons and refreshes the guerrilla icon.
 */
using System;
using UnityEngine;

public class CUiGarageCustomCloseM : CUiPrefab
{
	// ---------------------------------------------------------
	// 列挙型
	private enum eOBJECT_ID
	{
		/// <summary>
		/// Each five-member group must stay consecutive and in hole order, because code indexes it
		/// as WEAPON_01 + no, WEAPON_01_UI + no, WEAPON_01_ICON + no or CLOSE_01 + no.
		/// </summary>
		WINDOW = 0,
		WEAPON_01,
		WEAPON_02,
		WEAPON_03,
		WEAPON_04,
		WEAPON_05,
		WEAPON_01_UI,
		WEAPON_02_UI,
		WEAPON_03_UI,
		WEAPON_04_UI,
		WEAPON_05_UI,
		WEAPON_01_ICON,
		WEAPON_02_ICON,
		WEAPON_03_ICON,
		WEAPON_04_ICON,
		WEAPON_05_ICON,
		CLOSE_01,
		CLOSE_02,
		CLOSE_03,
		CLOSE_04,
		CLOSE_05,
		CURSOR,
		GUERRILLA,
		SEL_ANA_NAME,
		
		MAX,
	}
	// ---------------------------------------------------------
	// メンバ変数
	private int				m_tank;
	/// <summary>
	/// This 3D model view exists only between create and release.
	/// </summary>
	private CUiTank			m_ui_tank;
	private CUiGarageKurumaEquipInfo m_parts_info;

	/// <summary>
	/// This is the selected hole row, 0 to 4. Its tank slot is soubi[5 + m_cursor_pos].
	/// </summary>
	private int				m_cursor_pos;
	/// <summary>
	/// This is the number of hole rows in the prefab, and it bounds the loop in start_in_after.
	/// </summary>
	private int 			m_ana_max = 5;

	// ---------------------------------------------------------
	// public メソッド
	public CUiGarageCustomCloseM()
	{
	}
	
	// load()を呼ぶ前に呼んでおく必要のある初期化をここで行います
	public override void initialize()
	{
		// The parts info is created here, before the prefab. This is needed because set_cursor_pos
		// and update dereference it.
		m_parts_info = new CUiGarageKurumaEquipInfo();
		m_parts_info.initialize_hole_customize(LAYER.USER_2);
		CUiManager.add_prefab(this);
	}
	
	// prefabのファイルをロードするだけ、ゲームオブジェクトは作らない
	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_hole_undo", null);
	}

	// load()で行ったファイルロードの完了を待って呼び出される
	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_hole_undo");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW, "bg_kuruma_kihon_top"),
			new FindList((int)eOBJECT_ID.WEAPON_01, "btn_weapon_hole01"),
			new FindList((int)eOBJECT_ID.WEAPON_02, "btn_weapon_hole02"),
			new FindList((int)eOBJECT_ID.WEAPON_03, "btn_weapon_hole03"),
			new FindList((int)eOBJECT_ID.WEAPON_04, "btn_weapon_hole04"),
			new FindList((int)eOBJECT_ID.WEAPON_05, "btn_weapon_hole05"),
			new FindList((int)eOBJECT_ID.WEAPON_01_UI, "btn_weapon_hole01_ui"),
			new FindList((int)eOBJECT_ID.WEAPON_02_UI, "btn_weapon_hole02_ui"),
			new FindList((int)eOBJECT_ID.WEAPON_03_UI, "btn_weapon_hole03_ui"),
			new FindList((int)eOBJECT_ID.WEAPON_04_UI, "btn_weapon_hole04_ui"),
			new FindList((int)eOBJECT_ID.WEAPON_05_UI, "btn_weapon_hole05_ui"),
			new FindList((int)eOBJECT_ID.WEAPON_01_ICON, "icon_weapon01"),
			new FindList((int)eOBJECT_ID.WEAPON_02_ICON, "icon_weapon02"),
			new FindList((int)eOBJECT_ID.WEAPON_03_ICON, "icon_weapon03"),
			new FindList((int)eOBJECT_ID.WEAPON_04_ICON, "icon_weapon04"),
			new FindList((int)eOBJECT_ID.WEAPON_05_ICON, "icon_weapon05"),
			new FindList((int)eOBJECT_ID.CLOSE_01, "hole_open_close01"),
			new FindList((int)eOBJECT_ID.CLOSE_02, "hole_open_close02"),
			new FindList((int)eOBJECT_ID.CLOSE_03, "hole_open_close03"),
			new FindList((int)eOBJECT_ID.CLOSE_04, "hole_open_close04"),
			new FindList((int)eOBJECT_ID.CLOSE_05, "hole_open_close05"),
			new FindList((int)eOBJECT_ID.CURSOR, "active_frame_weapon"),
			new FindList((int)eOBJECT_ID.GUERRILLA, "guerrilla"),
			new FindList((int)eOBJECT_ID.SEL_ANA_NAME, "text_kuruma_kihon_top"),
		});

		visible_object = new GameObject2[] {
			menu_object[(int)eOBJECT_ID.WEAPON_01],
			menu_object[(int)eOBJECT_ID.WEAPON_02],
			menu_object[(int)eOBJECT_ID.WEAPON_03],
			menu_object[(int)eOBJECT_ID.WEAPON_04],
			menu_object[(int)eOBJECT_ID.WEAPON_05],
			menu_object[(int)eOBJECT_ID.CLOSE_01],
			menu_object[(int)eOBJECT_ID.CLOSE_02],
			menu_object[(int)eOBJECT_ID.CLOSE_03],
			menu_object[(int)eOBJECT_ID.CLOSE_04],
			menu_object[(int)eOBJECT_ID.CLOSE_05],
		};

		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_01_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_02_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_03_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_04_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_05_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false, false);

		m_ui_tank = new CUiTank();
		m_ui_tank.initialize(LAYER.USER_1, true, true, 2.0f);
		m_ui_tank.set_camera_rect(new Rect(12, 174, 550, 263));
		// Adds tank m_tank to the view, so set_tank has to have been called before create.
		m_ui_tank.add_tank(m_tank, 0, -160, 0, 1.8f);
		m_ui_tank.set_visible(false);
		
		Text.Find(menu_prefab, "kuruma_kurumaname").SetText(UserWork.GetTank(m_tank).name);
		// The on-screen tank number is one-based: m_tank 0 shows 1.
		TextureNum.Find(menu_prefab, "kurumaname_num").SetNum(m_tank + 1);
	}

	// release()が呼ばれた時点に呼び出される
	public override void release()
	{
		// Hides the cursor and icons and drops the tank view before the base release.
		// release_after repeats the null-checked tank release, so a second release there is a
		// no-op.
		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_01_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_02_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_03_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_04_ICON].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.WEAPON_05_ICON].SetVisible(false, false);

		if (m_ui_tank != null) {
			m_ui_tank.release();
			m_ui_tank = null;
		}

		base.release();
	}

	// release()の呼ばれたタイミングの最後に呼び出される
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_hole_undo");

		if (m_ui_tank != null) {
			m_ui_tank.release();
			m_ui_tank = null;
		}

		if (m_parts_info != null) {
			m_parts_info.release();
			m_parts_info = null;
		}

		menu_prefab.Delete();
		menu_prefab = null;
	}

	public override void start_in_before()
	{
		menu_object[(int)eOBJECT_ID.WEAPON_01].StopAnim();
		menu_object[(int)eOBJECT_ID.WEAPON_02].StopAnim();
		menu_object[(int)eOBJECT_ID.WEAPON_03].StopAnim();
		menu_object[(int)eOBJECT_ID.WEAPON_04].StopAnim();
		menu_object[(int)eOBJECT_ID.WEAPON_05].StopAnim();
		menu_object[(int)eOBJECT_ID.CURSOR].StopAnim();
	}

	public override void start_in_after()
	{
		// Hole 0 is selected first, which also fills the status line and parts info for it.
		set_cursor_pos(0);
		m_ui_tank.set_visible(true);

		valnetor.GDTank tank = new valnetor.GDTank(m_tank);
		_ST_ITEM syasi = tank.soubi_parts[0];

		// Hole i's button is bright only when i is in [initial, current), meaning it is an added
		// hole that will be removed. It is touchable while i < current, and its UI plate uses the
		// normal UV while i < initial. Example with 2 initial, 4 current and 5 max: holes 0 and 1
		// are dim but touchable, 2 and 3 are bright, and hole 4 is dim, untouchable and labelled
		// not expanded.
		int ana_kazu = syasi.GetInitAnaKazu();
		int after_ana = syasi.para3[0];
		int max_ana = syasi.GetMaxAnaKazu();
		for (int i = 0; i < m_ana_max; i++) {
			set_hole_and_close_icon(i, (ana_kazu <= i) && (i < after_ana), (i < after_ana));
			set_hole_visible(i, (i < ana_kazu));

			string text;
			if (i < after_ana) {
				// soubi_parts index 5+i is hole i, matching soubi[5+i]. No 0 means the hole is empty.
				if (tank.soubi_parts[5 + i].no != 0) {
					text = new GDCItemData((int)tank.soubi_parts[5 + i].no).Name();
				} else {
					text = "装備無し";
				}
			} else {
				if (i < max_ana) {
					text = "未拡張";
				} else {
					text = "改造不可";
				}
			}
			// The label objects are named partsname01 to partsname05, so i is shifted by one.
			Text.Find(menu_prefab, String.Format("partsname0{0}", i + 1)).SetText(text);
		}

		UT.SetVisible (menu_prefab.FindObject ("text_status"), true);
		UT.SetVisible (menu_prefab.FindObject ("text_kotei"), false);

		set_kuruma_eqip_status();
	}

	public override void update()
	{
		// Button presses are handled only once the parts info prefab exists.
		if (m_parts_info.is_create()) {
			if (InputManager.IsRelease()) {
				switch (InputManager.GetTouchBtnId())
				{
				case (int)BTN_ID.SOKO27:		// 詳細情報
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_parts_info.info_visible(true);
					// Shows details for the serial in the currently selected hole's slot.
					m_parts_info.set_parts_info_serial(UserWork.GetTank(m_tank).soubi[5 + m_cursor_pos]);
					break;

				case (int)BTN_ID.KURUMA29:		// 詳細情報を閉じる
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_parts_info.info_visible(false);
					break;

				case (int)BTN_ID.KURUMA28:		// 性能向上説明
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_parts_info.kaisetu_viible_switch();
					break;
				}
			}
		}

		// The guerrilla icon is refreshed every frame, so it follows bonuses that start or end
		// while the view is open.
		set_guerrilla_icon();
	}

	// ---------------------------------------------------------
	public void set_cursor_pos(int cursor_pos)
	{
		// These are the row y positions for holes 0 to 4. Any cursor_pos outside 0 to 4 throws an
		// IndexOutOfRangeException.
		float[] pos_y_table = new float[]{105.0f, 25.0f, -55.0f, -135.0f, -215.0f};

		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(true, false);
		menu_object[(int)eOBJECT_ID.CURSOR].SetPos(0, pos_y_table[cursor_pos]);
		m_cursor_pos = cursor_pos;

		_STANK	tank = UserWork.GetTank(m_tank);
		// The serial for hole cursor_pos sits at soubi[5 + cursor_pos]. The same serial is pushed
		// to the status line and the parts info panel.
		int serial = tank.soubi[5 + cursor_pos];

		CUiGarageKurumaEquipL.set_status_under(menu_prefab, serial);
		
		m_parts_info.set_parts_info_serial(serial);

		GameObject2 obj = menu_object[(int)eOBJECT_ID.SEL_ANA_NAME];	// 表示オブジェクト
		// The hole-name graphic picks a UV row offset by the cursor.
		obj.SetUV (0, 9 + m_cursor_pos);
	}

	public void set_info_visible(bool visible)
	{
		// Ignored until the parts info prefab has been created.
		if (m_parts_info.is_create()) {
			m_parts_info.info_visible(visible);
		}
	}

	public void toggle_kaisetu_visible()
	{
		if (m_parts_info.is_create()) {
			m_parts_info.kaisetu_viible_switch();
		}
	}

	private void set_hole_visible(int no, bool is_visible)
	{
		// Holes within the initial count use UV 0 for both the UI plate and the close marker.
		// Other holes use the alternate UV rows.
		if (is_visible)
		{
			menu_object[(int)eOBJECT_ID.WEAPON_01_UI + no].SetUV(0, 0);
			menu_object[(int)eOBJECT_ID.CLOSE_01 + no].SetUV(0, 0);
		}
		
		if (!is_visible)
		{
			menu_object[(int)eOBJECT_ID.WEAPON_01_UI + no].SetUV(0, 5);
			menu_object[(int)eOBJECT_ID.CLOSE_01 + no].SetUV(0, 1);
		}
	}

	private void set_hole_and_close_icon(int no, bool is_visivle, bool is_visive_close)
	{
		// --------------------------------------------------
		// ボタン全体の色合いの設定
		if(is_visivle == true)
			menu_object[(int)eOBJECT_ID.WEAPON_01 + no].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		else
			menu_object[(int)eOBJECT_ID.WEAPON_01 + no].SetColorRGB(new Color(0.4f, 0.4f, 0.4f, 1f));

		// --------------------------------------------------
		// ボタンとその説明UIの有効/無効判断
		if( is_visive_close == true ) {
			menu_object[(int)eOBJECT_ID.WEAPON_01 + no].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.CLOSE_01 + no].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		}
		else {
			menu_object[(int)eOBJECT_ID.WEAPON_01 + no].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.CLOSE_01 + no].SetColorRGB(new Color(0.4f, 0.4f, 0.4f, 1f));
		}
	}

	internal void set_tank(int tank)
	{
		m_tank = tank;
	}

	public void set_guerrilla_icon()
	{
		GameObject2 obj = menu_object[(int)eOBJECT_ID.GUERRILLA];

		var types = new GUERRILLA_TYPE[]{GUERRILLA_TYPE.ANA_CUSTOMIZE_COST};
		// Passes only the hole customize cost bonus type, so only that bonus affects the icon.
		CUiGuerrillaManager.set_texture(0, obj, types);
	}

	/**
	 * キューマ装備ステータス下段を設定する
	 */
	private void set_kuruma_eqip_status() {
		valnetor.GDTank tank = new valnetor.GDTank(m_tank);

		// FindList stores the taiho icon at index 2, kiju at 1 and SE at 0. A TAIHO, KIJYU or SE
		// match from GetAnaType hides object_list entry 0, 1 or 2 respectively.
		for (int i = 0; i < 5; i++) {
			GameObject2 weapon_icon_obj = menu_object[(int)eOBJECT_ID.WEAPON_01_ICON + i];
			weapon_icon_obj.SetVisible(true, false);
			GameObject2[] object_list = new GameObject2[3];
			FindList.Set(weapon_icon_obj, ref object_list, new FindList[]{
				new FindList(2, "icon_weapon_taiho0" + (i + 1)),
				new FindList(1, "icon_weapon_kiju0" + (i + 1)),
				new FindList(0, "icon_weapon_SE0" + (i + 1)),
			});

			if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_TAIHOU) == valnetor.ST_ANA_TYPE.ST_ANA_TAIHO) {
				object_list[0].SetVisible(false, false);
			}
			if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_KIJUU) == valnetor.ST_ANA_TYPE.ST_ANA_KIJYU) {
				object_list[1].SetVisible(false, false);
			}
			if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_SE) == valnetor.ST_ANA_TYPE.ST_ANA_SE) {
				object_list[2].SetVisible(false, false);
			}
		}
	}
}
