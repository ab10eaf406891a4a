/// <summary>
/// 売却画面・下（選択中のパーツの売値）.
/// </summary>
public class CUiGarageWareHousePartsSellD : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,
		MAX,
	}

	private enum eTEXT_ID {
		TEXT_01,
		MONEY,
		MAX,
	}

	/// <summary>
	/// Serial of the part whose price is shown, -1 for none; it is kept so that a serial given
	/// before create is applied once the texts exist.
	/// </summary>
	private int serial_id;

	private Text[] text = new Text[(int)eTEXT_ID.MAX];

	public CUiGarageWareHousePartsSellD () {}

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void initialize() {
		CUiManager.add_prefab (this);
		// Starting at -1 means create shows an empty price until a part is chosen.
		serial_id = -1;
	}

	public override void load() {
		CUiManager.load_file ("left_under08", null);
	}

	public override void create() {
		// This uses the file that load loaded under the same name, which release_after releases.
		menu_prefab = CUiManager.create_object ("left_under08");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object [(int)eOBJECT_ID.WINDOW] = new GameObject2 (menu_prefab.FindObject ("bg_left_top_under08"));

		FindList.Text (menu_prefab, ref text, new FindList ((int)eTEXT_ID.TEXT_01, "text_urine")
									   , new FindList ((int)eTEXT_ID.MONEY, "text_urinenum")
						   );
		text [(int)eTEXT_ID.TEXT_01].SetText ("売値");
		// A part chosen before create is shown now.
		set_urine (this.serial_id);
	}

	public override void release_after() {
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("left_under08");
		menu_prefab.Delete ();
	}

	/// <summary>
	/// 売値設定（パーツのシリアル、-1 は未選択）.
	/// </summary>
	public void set_urine(int serial) {
		serial_id = serial;

		// Before create there are no texts yet, so only the serial is stored.
		if (menu_prefab == null) {
			return;
		}

		if (serial_id < 0) {
			text [(int)eTEXT_ID.MONEY].SetText (string.Empty);
			return;
		}
		// The price comes from the item data for the part's no, which is looked up through its
		// serial.
		text [(int)eTEXT_ID.MONEY].SetText (new GDCItemData ((int)UserWork.GetParts (serial_id).no).GetUrine ());
	}
}
