/*
 * Shows a 3D preview of one owned part in the "raremetal_select" layout, with a lock-key mark and
 * an info button that can be dimmed. load also loads the model of each chassis in the owned
 * chassis list, sorted by rarity, plus the "parts" pack, and release_after releases the same set
 * through a matching list. set_parts builds a CUiTank for a chassis, or a CUiParts for a weapon, C
 * unit or engine. start_in_after makes an existing preview visible, and release frees it before
 * the base release.
 */
using System.Collections.Generic;

/// <summary>
/// レアメタル選択画面左スティック押し下げの見た目.
/// </summary>
public class CUiGarageCustomRareMetalSelectML : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,		// 選択画面ML
		LOCK_KEY,
		BTN_INFO,
		NASI,
		MAX,
	};
	
	/// <summary>
	/// Both set_parts and release release each preview and set it to null before it is replaced or
	/// cleared, so after set_parts at most one of tank and parts exists.
	/// </summary>
	private CUiTank tank;
	private CUiParts parts;
	
	public CUiGarageCustomRareMetalSelectML () {}

	/// <summary>
	/// いわゆるinit.
	/// </summary>
	public override void initialize() {
		CUiManager.add_prefab (this);
	}

	/// <summary>
	/// いわゆるload.
	/// </summary>
	public override void load() {
		CUiManager.load_file ("raremetal_select", null);
		set_recycle_load ();
	}

	/// <summary>
	/// いわゆるcreate.
	/// </summary>
	public override void create() {
		menu_prefab = CUiManager.create_object ("raremetal_select");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set (menu_prefab,
					  ref menu_object,
					  new FindList((int)eOBJECT_ID.WINDOW, "bg_charagamen_top")
					, new FindList((int)eOBJECT_ID.BTN_INFO, "btn_kuruma_kihon_partssyousaion")
					, new FindList((int)eOBJECT_ID.LOCK_KEY, "keyL_big")
					, new FindList((int)eOBJECT_ID.NASI, "text_item_none")
		);
		
		// The empty-state text starts hidden, and a negative serial passed to set_parts shows it.
		menu_object[(int)eOBJECT_ID.NASI].SetVisible (false);
	}

	/// <summary>
	/// 描画フェードに比べて、一番最後にレイヤー設定.
	/// </summary>
	protected override void update_layer_after() {
		if (menu_prefab != null) {
			// Looks the background object up by name each time and puts it on the background
			// layer; this is skipped while menu_prefab is null.
			UT.SetLayer (menu_prefab.FindObject ("bg_charagamen_top"), LAYER.UI_BACKGROUND);
		}
	}

	/// <summary>
	/// 起動処理、入り開始直後に通る.
	/// </summary>
	public override void start_in_after() {
		// Stays true when neither preview exists, and then the empty-state text keeps whatever
		// visibility set_parts gave it.
		bool nasi_flag = true;
		
		if (tank != null) {
			tank.set_visible(true);
			nasi_flag = false;
		}
		if (parts != null) {
			parts.set_visible(true);
			nasi_flag = false;
		}
		
		if (nasi_flag == false) {
			menu_object[(int)eOBJECT_ID.NASI].SetVisible (false);
		}
	}

	public override void release() {
		if (tank != null) {
			tank.release();
			tank = null;
		}
		
		if (parts != null) {
			parts.release();
			parts = null;
		}
		
		base.release();
	}
	
	/// <summary>
	/// have_to_updateの後に呼ばれる.
	/// </summary>
	public override void release_after() {
		CUiManager.remove_prefab (this);
		CUiManager.release_file("raremetal_select");
		menu_prefab.Delete ();

		release_recycle_load();
	}
	
	/// <summary>
	/// アップデート.
	/// </summary>
	public override void update() {
	}
	
	/// <summary>
	/// 部品選択
	/// </summary>
	public void set_parts(int serial) {
		_ST_ITEM st_item = UserWork.GetParts(serial);
		GDCItemData item = new GDCItemData((int)st_item.no);
		
		// Old previews are dropped first, so switching items or passing a negative serial never
		// leaves the previous model on screen.
		if (tank != null) {
			tank.release();
			tank = null;
		}

		if (parts != null) {
			parts.release();
			parts = null;
		}
		
		if (serial < 0) {
			// A negative serial means nothing is selected. The empty-state text is shown only
			// while is_normal holds, and no preview is built.
			if (is_normal()) {
				menu_object[(int)eOBJECT_ID.NASI].SetVisible(true);
			}
			return;
		} else {
			menu_object[(int)eOBJECT_ID.NASI].SetVisible(false);
		}
		
		// Picks the preview by item type. An item that matches none of these four checks leaves
		// both tank and parts null.
		if (item.IsST_SYASI()) {
			tank = new CUiTank();
			tank.initialize (LAYER.USER_1, true, true);
			tank.add_tank_serial (serial, 0f, -160f, 0f, 1.8f);
			tank.set_camera_rect (12, 174, 550, 263);
		} else if (item.IsST_HEIKI()) {
			parts = new CUiParts();
			parts.initialize (LAYER.USER_1, true, true, 2);
			// Weapons in the T_TAIHOU category are placed with the longer add_parts overload, and
			// other weapons use the shorter one.
			if (item.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU) {
				// 両肩武器
				parts.add_parts((int)item.GetST_HEIKI().model, -6, 5, 0f, 0f, 215f, 0f, 1f);
			} else {
				parts.add_parts((int)item.GetST_HEIKI().model, -12, 3, 0f, 1f);
			}
			parts.set_color (st_item.HeikiColor);
			
		} else if (item.IsST_CUNIT()) {
			parts = new CUiParts();
			parts.initialize (LAYER.USER_1, true, true, 2);
			parts.add_cunit (item.GetST_CUNIT().model, -12, 3, 0f, 1f);
		} else if (item.IsST_ENGINE()) {
			parts = new CUiParts();
			parts.initialize (LAYER.USER_1, true, true, 2);
			parts.add_engine (item.GetST_ENGINE().model, -12, 3, 0f, 1f);
		}


		if (st_item.HasPossessFlag2) {
			menu_object [(int)eOBJECT_ID.LOCK_KEY].SetUV (0, 0);
		} else {
			menu_object [(int)eOBJECT_ID.LOCK_KEY].SetUV (0, 1);
		}
		
		// While the screen animation has not ended, the new preview is hidden. It stays hidden
		// until set_visible(true) is called, as start_in_after does.
		if (is_anim_end () == false) {
			if (tank != null) {
				tank.set_visible (false);
			}
			if (parts != null) {
				parts.set_visible (false);
			}
		}
	}
	
	public void set_enable_btn_on(bool enable) {
		// When enabled, the info button is drawn at full color and accepts touches; when disabled,
		// it is tinted half gray and ignores touches.
		if (enable) {
			this.menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(true);
			this.menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new UnityEngine.Color(1f, 1f, 1f, 1f));
		} else {
			this.menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}

	/// <summary>
	/// 回収ロード.
	/// </summary>
	void set_recycle_load() {
		// release_recycle_load rebuilds this list in the same way, so each model loaded here is
		// released only if the owned chassis list is the same at both times.
		UserWork.SortConfig config = new UserWork.SortConfig();
		ITEM_CATEGO[] category = {
			ITEM_CATEGO.CATEGO_T_SYASI
		};
		config.SortFunc [0] = UserWork.PartsSorter.Rarity;

		List<int> list = UserWork.GetPartsList (config, category);
		foreach(int serial in list) {
			GDCItemData data = new GDCItemData ((int)UserWork.GetParts (serial).no);
			if (data.IsST_SYASI () == false) {
				continue;
			}
			
			// 戦車のモデル
			CUiManager.load_file_tank_direct (data.GetST_SYASI ().Model ());
		}

		CUiManager.load_file_pack ("parts");
	}

	/// <summary>
	/// 回収ロード.
	/// </summary>
	void release_recycle_load() {
		UserWork.SortConfig config = new UserWork.SortConfig();
		ITEM_CATEGO[] category = {
			ITEM_CATEGO.CATEGO_T_SYASI
		};
		config.SortFunc [0] = UserWork.PartsSorter.Rarity;

		List<int> list = UserWork.GetPartsList (config, category);
		foreach(int serial in list) {
			GDCItemData data = new GDCItemData ((int)UserWork.GetParts (serial).no);
			if (data.IsST_SYASI () == false) {
				continue;
			}
			
			// 戦車のモデル
			CUiManager.release_file_tank_direct (data.GetST_SYASI ().Model ());
		}
		
		CUiManager.release_file_pack ("parts");
	}
}
