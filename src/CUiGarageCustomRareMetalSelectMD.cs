/// <summary>
/// UIの見た目などを扱います（左スティック押し下げ：データ説明C）.
/// </summary>
public class CUiGarageCustomRareMetalSelectMD : CUiPrefab {
	private enum eOBJECT_ID {
		WINDOW,
		MAX,
	}
	
	private enum eTEXT_ID {
		TEXT_01,
		MONEY,
		MAX,
	}
	
	private const int getMoneyConsumption = 1000;
	private int consumption;
	
	private Text[] text = new Text[(int)eTEXT_ID.MAX];
	
	public CUiGarageCustomRareMetalSelectMD () {}

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void initialize() {
		CUiManager.add_prefab (this);
		// Starts at zero, so create shows 0 as the cost until set_hiyou_num supplies another
		// value.
		consumption = 0;
	}

	/// <summary>
	/// いわゆるload.
	/// </summary>
	public override void load() {
		CUiManager.load_file ("left_under08", null);
	}

	/// <summary>
	/// いわゆるcreate.
	/// </summary>
	public override void create() {
		menu_prefab = CUiManager.create_object ("left_under08");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object [(int)eOBJECT_ID.WINDOW] = new GameObject2 (menu_prefab.FindObject ("bg_left_top_under08"));
		
		FindList.Text (menu_prefab, ref text, new FindList ((int)eTEXT_ID.TEXT_01, "text_urine")
									   , new FindList ((int)eTEXT_ID.MONEY, "text_urinenum")
						   );
		text [(int)eTEXT_ID.TEXT_01].SetText ("費用");
		// Reapplies the stored cost, so a value given to set_hiyou_num before create appears once
		// the texts exist.
		set_hiyou_num (this.consumption);
	}
	
	/// <summary>
	/// have_to_updateの後に呼ばれる.
	/// </summary>
	public override void release_after() {
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("left_under08");
		menu_prefab.Delete ();
	}
	
	/// <summary>
	/// アップデート.
	/// </summary>
	public override void update() {
	}
	
	/// <summary>
	/// 費用設定.
	/// </summary>
	public void set_hiyou_num(int num) {
		consumption = num;
		
		// Before create there are no text objects, so the cost is only kept here and create draws
		// it later.
		if (menu_prefab == null) {
			return;
		}
		
		// A cost above the player's gold is wrapped in a red color tag. For example, a cost of
		// 1500 with 1000 gold shows a red 1500, while a cost equal to the gold shows plain.
		if (this.consumption > UserWork.Gold) {
			text [(int)eTEXT_ID.MONEY].SetText ("<color=\"red\">" + this.consumption + "</color>");
		} else {
			text [(int)eTEXT_ID.MONEY].SetText (this.consumption);
		}
	}
}
