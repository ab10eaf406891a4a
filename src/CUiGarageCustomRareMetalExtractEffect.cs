/// <summary>
/// Plays the rare-metal extraction result effect. initialize registers the prefab and stores a
/// texture name, an icon number and a result. load brings in the "raremetal_ensyutsu" layout and
/// that texture, and create builds the success and failure objects and pastes the material icon
/// into one of them. The caller then starts playback with set_ok or set_ng and polls is_end;
/// release_after frees the texture, the layout and the prefab. set_ok and set_ng index menu_object,
/// so they must run after create.
/// </summary>
public class CUiGarageCustomRareMetalExtractEffect : CUiPrefab {
	private enum eOBJECT_ID {
		OK,
		NG,
		MAX,
	}
	private enum eICON_SELECT_TILE_ID {
		ICON,
		FRAME_BACK,
		FRAME,
		MAX,
	}
	
	/// <summary>
	/// False from create until set_ok or set_ng runs; while it is false, is_end reports false.
	/// </summary>
	bool start_flag;
	
	string tex_name;
	int icon_no;
	int result;

	public CUiGarageCustomRareMetalExtractEffect () {}
	
	public void initialize(string tex, int icon, int r) {
		CUiManager.add_prefab (this);
		tex_name = tex;
		icon_no = icon;
		result = r;
	}

	public override void load() {
		CUiManager.load_file ("raremetal_ensyutsu", null);
		CUiManager.load_file_tex (tex_name);
	}

	public override void create() {
		menu_prefab = CUiManager.create_object ("raremetal_ensyutsu");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object [(int)eOBJECT_ID.OK] = new GameObject2 (menu_prefab.FindObject ("raremetal_seikou"));
		menu_object [(int)eOBJECT_ID.NG] = new GameObject2 (menu_prefab.FindObject ("raremetal_shippai"));

		GameObject2 obj = null;
		// Any result above zero pastes the icon into the success object, and zero or a negative
		// value uses the failure object. This choice is separate from whether set_ok or set_ng is
		// called later.
		if (result > 0) {
			obj = menu_object[(int)eOBJECT_ID.OK];
		} else {
			obj = menu_object[(int)eOBJECT_ID.NG];
		}
		
		// 素材アイコンを貼る
		GameObject2[] paste_icon = new GameObject2[(int)eICON_SELECT_TILE_ID.MAX];
		
		FindList.Set(obj, ref paste_icon, new FindList((int)eICON_SELECT_TILE_ID.ICON, "icon_parts")
									  , new FindList((int)eICON_SELECT_TILE_ID.FRAME_BACK, "icon_parts_frame_back")
									  , new FindList((int)eICON_SELECT_TILE_ID.FRAME, "icon_parts_frame")
									  );
		
		paste_icon[(int)eICON_SELECT_TILE_ID.ICON].SetTexture(CUiManager.create_texture (tex_name));
		paste_icon[(int)eICON_SELECT_TILE_ID.FRAME_BACK].SetUV(icon_no, 0);
		paste_icon[(int)eICON_SELECT_TILE_ID.FRAME].SetUV(icon_no, 0);
		
		
		start_flag = false;
	}

	public override void release_after() {
		CUiManager.release_file_tex (tex_name);
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("raremetal_ensyutsu");
		menu_prefab.Delete ();
	}
	
	public override void update() {
	}

	/// <summary>
	/// 表示開始.
	/// 成功
	/// </summary>
	public void set_ok() {
		menu_object [(int)eOBJECT_ID.OK].SetVisible (true);
		menu_object [(int)eOBJECT_ID.NG].SetVisible (false);
		
		SoundManager.RawPlaySE (SPKG_L._63_FUIN_KIN_HASSEY_FG);

		menu_object [(int)eOBJECT_ID.OK].SetAnimClip ("001", false);
		start_flag = true;
	}
	
	/// <summary>
	/// 表示開始.
	/// 失敗
	/// </summary>
	public void set_ng() {
		menu_object [(int)eOBJECT_ID.NG].SetVisible (true);
		menu_object [(int)eOBJECT_ID.OK].SetVisible (false);
		
		SoundManager.RawPlaySE (SPKG_L._63_FUIN_KIN_HASSEY_FG);
		
		menu_object [(int)eOBJECT_ID.NG].SetAnimClip ("001", false);
		start_flag = true;
	}
	
	public bool is_start() {
		return start_flag;
	}
	
	/// <summary>
	/// Returns true only once playback has started and both the success and failure objects report
	/// their clip ended, including the one that was hidden.
	/// </summary>
	public override bool is_end() {
		if (start_flag == false) {
			return false;
		}
		
		if (menu_object [(int)eOBJECT_ID.OK].IsAnimEnd (false) == false) {
			return false;
		}
		if (menu_object [(int)eOBJECT_ID.NG].IsAnimEnd (false) == false) {
			return false;
		}
		
		return true;
	}
}
