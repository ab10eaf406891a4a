/*
 * Builds and drives the screen where a tank's weapon hole count is raised or lowered before
 * modification. create reads the tank's current hole count (before_hole) and its maximum
 * (max_hole), fills the per-hole name labels and paints the five slots. after_hole then moves
 * between those two bounds through click_add_ana, click_remove_ana and reset_weapon, each of which
 * repaints slots through Set_post_hole and the bottom buttons through Set_under_btn.
 * set_cursor_pos and update pass the selected hole's equipment serial to the
 * CUiGarageKurumaEquipInfo panel. set_tank must be called before create, since create and every
 * later tank lookup use tank_no.
 */
using UnityEngine;
using valnetor;

public class CUiGarageCustomWeaponHole : CUiPrefab
{
	/// <summary>
	/// Members double as menu_object indexes, so their order matters: WEAPON_01–05 are 1–5, the _UI
	/// entries 6–10, the icons 11–15 and CLOSE_01–05 16–20. Set_post_hole and Set_max_hole address
	/// these by raw offsets such as 1 + i, 6 + i and 16 + i, so adding or reordering members shifts
	/// what those offsets hit.
	/// </summary>
	private enum eOBJECT_ID
	{
		WINDOW, 

		//穴の場所
		WEAPON_01,
		WEAPON_02,
		WEAPON_03, 
		WEAPON_04, 
		WEAPON_05, 
		
		//UI
		WEAPON_01_UI,		
		WEAPON_02_UI,
		WEAPON_03_UI, 
		WEAPON_04_UI, 
		WEAPON_05_UI, 		
		
		//装備アイコン
		WEAPON_01_ICON,		
		WEAPON_02_ICON,
		WEAPON_03_ICON, 
		WEAPON_04_ICON, 
		WEAPON_05_ICON, 
		
		//グレー
		CLOSE_01,
		CLOSE_02, 
		CLOSE_03, 
		CLOSE_04, 
		CLOSE_05,
		
		//カーソル
		CURSOR, 
		
		//ボタン
		BTN_ADD,
		BTN_REMOVE,
		BTN_RESET,
		
		//選択武器名
		SEL_ANA_NAME,

		//幸運の女神（ゲリラ）
		GUERRILLA,

		MAX, 
	}
	
	/// <summary>
	/// Indexes into text, whose three entries match the three members before MAX.
	/// </summary>
	private enum eTEXT_ID
	{
		TEXT_KURUMA,
		TEXT_PARTS_TYPE, 
		TEXT_PARTS_NAME, 
		
		MAX,
	}

	/// <summary>
	/// Selected hole, 0–4; set_cursor_pos uses it to pick one of five cursor heights and the soubi
	/// entry 5 + cur_pos.
	/// </summary>
	private int	cur_pos;				//カーソルの位置

	private CUiTank cuiTank;
	/// <summary>
	/// Filled in create with one entry per Ana of the chassis data; set_cursor_pos reads it as an
	/// index into DATA.ST_ANA_DATA for holes at or above before_hole.
	/// </summary>
	private int[]	st_ana_data_idx;	//穴のインデックス値

	private CUiGarageKurumaEquipInfo ui_kei;

	private Text[] text = new Text[3];

	/// <summary>
	/// Stays -1 until set_tank runs; create passes it to GDTank, so set_tank must come first.
	/// </summary>
	private int		tank_no		= -1;	//戦車の番号
	/// <summary>
	/// before_hole is the count the tank has now and the lower bound for after_hole, after_hole is
	/// the count being edited, and max_hole is the upper bound; all three stay -1 until create
	/// reads the tank.
	/// </summary>
	private int		before_hole	= -1;	//穴の数・作成前
	private int		after_hole	= -1;	//穴の数・作成後
	private int		max_hole	= -1;	//穴の数・最大

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		// The equip info panel draws on LAYER.USER_2, apart from the tank preview that create puts
		// on LAYER.USER_1.
		ui_kei = new CUiGarageKurumaEquipInfo();
		ui_kei.initialize_hole_customize(LAYER.USER_2);

		CUiManager.add_prefab(this);
		cur_pos			= 0;
	}

	/// <summary>
	/// 戦車の番号を設定
	/// </summary>
	/// <param name="a"></param>
	public void set_tank(int a)
	{
		tank_no		= a;
	}

	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_hole");
	}

	/// <summary>
	/// Loads the prefab objects, reads the tank's hole counts, paints the slots and buttons, writes
	/// one name label per hole and builds a hidden tank preview.
	/// </summary>
	public override void create()
	{
		menu_prefab	= CUiManager.create_object("kuruma_kaizou_hole");

		// Sized by eOBJECT_ID.MAX so each enum value names one slot; FindList.Set fills each slot
		// from the prefab child with the paired name.
		menu_object	= new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW,		"bg_kuruma_kihon_top"),	
			new FindList((int)eOBJECT_ID.WEAPON_01,		"btn_weapon_hole01"),	
			new FindList((int)eOBJECT_ID.WEAPON_02,		"btn_weapon_hole02"),	
			new FindList((int)eOBJECT_ID.WEAPON_03,		"btn_weapon_hole03"),	
			new FindList((int)eOBJECT_ID.WEAPON_04,		"btn_weapon_hole04"),	
			new FindList((int)eOBJECT_ID.WEAPON_05,		"btn_weapon_hole05"),	
			
			new FindList((int)eOBJECT_ID.WEAPON_01_UI,	"btn_weapon_hole01_ui"),	
			new FindList((int)eOBJECT_ID.WEAPON_02_UI,	"btn_weapon_hole02_ui"),	
			new FindList((int)eOBJECT_ID.WEAPON_03_UI,	"btn_weapon_hole03_ui"),	
			new FindList((int)eOBJECT_ID.WEAPON_04_UI,	"btn_weapon_hole04_ui"),	
			new FindList((int)eOBJECT_ID.WEAPON_05_UI,	"btn_weapon_hole05_ui"),	
			
			new FindList((int)eOBJECT_ID.WEAPON_01_ICON,	"icon_weapon01"),					
			new FindList((int)eOBJECT_ID.WEAPON_02_ICON,	"icon_weapon02"),	
			new FindList((int)eOBJECT_ID.WEAPON_03_ICON,	"icon_weapon03"),		
			new FindList((int)eOBJECT_ID.WEAPON_04_ICON,	"icon_weapon04"),	
			new FindList((int)eOBJECT_ID.WEAPON_05_ICON,	"icon_weapon05"),	
			
			new FindList((int)eOBJECT_ID.CLOSE_01,			"hole_open_close01"),	
			new FindList((int)eOBJECT_ID.CLOSE_02,			"hole_open_close02"),	
			new FindList((int)eOBJECT_ID.CLOSE_03,			"hole_open_close03"),	
			new FindList((int)eOBJECT_ID.CLOSE_04,			"hole_open_close04"),	
			new FindList((int)eOBJECT_ID.CLOSE_05,			"hole_open_close05"),	
			
			new FindList((int)eOBJECT_ID.CURSOR,			"active_frame_weapon"),	
			
			new FindList((int)eOBJECT_ID.BTN_ADD,			"btn_3R_anatuika"),
			new FindList((int)eOBJECT_ID.BTN_REMOVE,		"btn_3L_anasakujo"),
			new FindList((int)eOBJECT_ID.BTN_RESET,			"btn_3C_reset"),

			new FindList((int)eOBJECT_ID.SEL_ANA_NAME,		"text_kuruma_kihon_top"),
			new FindList((int)eOBJECT_ID.GUERRILLA,			"guerrilla"),
		});

		// Holds the five hole buttons followed by the five CLOSE overlays in the inherited
		// visible_object field.
		visible_object = new GameObject2[10];
		visible_object[0] = menu_object[(int)eOBJECT_ID.WEAPON_01];
		visible_object[1] = menu_object[(int)eOBJECT_ID.WEAPON_02];
		visible_object[2] = menu_object[(int)eOBJECT_ID.WEAPON_03];
		visible_object[3] = menu_object[(int)eOBJECT_ID.WEAPON_04];
		visible_object[4] = menu_object[(int)eOBJECT_ID.WEAPON_05];
		visible_object[5] = menu_object[(int)eOBJECT_ID.CLOSE_01];
		visible_object[6] = menu_object[(int)eOBJECT_ID.CLOSE_02];
		visible_object[7] = menu_object[(int)eOBJECT_ID.CLOSE_03];
		visible_object[8] = menu_object[(int)eOBJECT_ID.CLOSE_04];
		visible_object[9] = menu_object[(int)eOBJECT_ID.CLOSE_05];

		//ゲリラアイコン非表示
		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible( false );

		//アイコン非表示
		menu_object[(int)eOBJECT_ID.WEAPON_01_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_02_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_03_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_04_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_05_ICON].SetVisible( false );
		
		FindList.Text (menu_prefab, ref text, new FindList[]{
			new FindList((int)eTEXT_ID.TEXT_KURUMA,					"kuruma_kurumaname"),	
			new FindList((int)eTEXT_ID.TEXT_PARTS_TYPE,				"kuruma_parts_type"),	
			new FindList((int)eTEXT_ID.TEXT_PARTS_NAME,				"kuruma_partsname"),	
		});

		// The cursor stays hidden until set_cursor_pos shows it.
		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false);

		// The first soubi_parts entry supplies both counts: para3[0] is the current count and
		// GetMaxAnaKazu the maximum.
		valnetor.GDTank tank = new valnetor.GDTank(tank_no);

		//改造前の穴の数
		before_hole = tank.soubi_parts[0].para3[0];
		// Starting equal means no change is pending on entry, so of the bottom buttons only add
		// can be enabled.
		after_hole	= before_hole;
		
		//改造できる穴の数
		max_hole	= tank.soubi_parts[0].GetMaxAnaKazu();
		Debug.Log( string.Format( "穴の数：現在{0} （初期{1}～最大{2}）", before_hole, tank.soubi_parts[0].GetInitAnaKazu(), max_hole ) );

		// Set_max_hole must run after before_hole is set, because it reads before_hole to decide
		// which slots are standard.
		Set_max_hole(max_hole);
		Set_post_hole(after_hole);
		Set_under_btn();

		//戦車の名前
		text[(int)eTEXT_ID.TEXT_KURUMA].SetText ( tank.Name );
		//戦車の番号
		TextureNum.Find(menu_prefab,("kurumaname_num")).SetNum((tank_no + 1), null);

		//武器の穴のインデックス
		var dataST_SYA_LIST = new GDCItemData(tank.soubi_parts[0].no).GetST_SYASI();

		st_ana_data_idx = new int[dataST_SYA_LIST.Ana.Length];
		// Each pass resolves the ST_ANA_DATA index for hole idx, stores it, then writes the label
		// partsname0N with N = idx + 1, so idx 0 writes partsname01.
		for(var idx = 0; idx < dataST_SYA_LIST.Ana.Length; idx++)
		{
			//穴のインデックス値を戦車データから取得
			var n = dataST_SYA_LIST.Ana[idx];

			//取得できなかったら戦車データの数字から判定する
			{
				// A zero Ana entry is replaced by the first nonzero of the three kaizo values,
				// tried in order 0, 1, 2; if all three are zero, n stays 0.
				if(n == 0)
				{
					var arr = dataST_SYA_LIST.Kihon().AnaKaizo.Get(cur_pos).kaizo;
					if(arr[0] != 0){
						n = arr[0];
					}else
					if (arr[1] != 0){
						n = arr[1];
					}else
					if (arr[2] != 0){
						n = arr[2];
					}
				}
			}

			st_ana_data_idx[idx] = n;

			//穴に装備が付いているかどうか
			{
				string itemName;
				// Equipment for hole idx sits at soubi_parts[5 + idx], so the first five soubi_parts entries are
				// not holes. Holes below before_hole show what is fitted, holes below max_hole
				// show whether they are unopened or carry a fixed weapon, and the rest show that
				// they cannot be modified.
				if(idx < before_hole){
					// With before_hole 2 and max_hole 4, idx 0 and 1 take this branch, 2 and 3 the
					// next, and 4 the last.
					if(tank.soubi_parts[5 + idx].no != 0)
					{
						var nn = new GDCItemData((int)tank.soubi_parts[5 + idx].no).Name();
						itemName = nn;
					}else{
						itemName = "装備無し";
					}
				}else if (idx < max_hole) {
					// n is the index resolved above, so the kotei value read here comes from the
					// same ST_ANA_DATA row that set_cursor_pos later shows.
					if (DATA.ST_ANA_DATA[n].kotei == 0) {
						itemName = "未拡張";
					} else {
						itemName = "固定武器あり";
					}
				}else{
					itemName = "改造不可";
				}
				Text.Find(menu_prefab, string.Format("partsname0{0}", idx + 1)).SetText(itemName);
			}
		}
		
		cuiTank = new CUiTank ();
		// The preview is built hidden; start_in_after is what makes it visible.
		cuiTank.initialize (LAYER.USER_1, true, true, 2f);
		cuiTank.set_camera_rect (new Rect (12f, 174f, 550f, (263f)));
		cuiTank.add_tank (tank_no, 0f, -160f, 0f, 1.8f);
		cuiTank.set_visible(false);

	}

	/// <summary>
	/// Hides the icons and cursor and frees the preview; release_after checks cuiTank again, and
	/// since it is nulled here, that second release is skipped.
	/// </summary>
	public override void release()
	{
		menu_object[(int)eOBJECT_ID.WEAPON_01_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_02_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_03_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_04_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.WEAPON_05_ICON].SetVisible( false );
		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false);

		if(cuiTank != null){
			cuiTank.release();
			cuiTank = null;
		}
		
		base.release();
	}
	
	/// <summary>
	/// Undoes initialize and create: unregisters from CUiManager, unloads the prefab file and frees
	/// the info panel. menu_prefab is deleted without a null check, so create must have run.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_hole");
		if(ui_kei != null){
			ui_kei.release();
			ui_kei = null;
		}
		if(cuiTank != null)
		{
			cuiTank.release();
			cuiTank = null;
		}
		menu_prefab.Delete();
		menu_prefab = null;
	}

	public override void start_in_before ()
	{
		menu_object[(int)eOBJECT_ID.WEAPON_01].StopAnim( false );
		menu_object[(int)eOBJECT_ID.WEAPON_02].StopAnim( false );
		menu_object[(int)eOBJECT_ID.WEAPON_03].StopAnim( false );
		menu_object[(int)eOBJECT_ID.WEAPON_04].StopAnim( false );
		menu_object[(int)eOBJECT_ID.WEAPON_05].StopAnim( false );
	}

	/// <summary>
	/// Each entry puts after_hole back to before_hole, dropping any added holes from an earlier
	/// visit, then moves the cursor to hole 0, shows the tank and builds the weapon icons.
	/// </summary>
	public override void start_in_after()
	{
		//穴をリセット
		Set_post_hole(before_hole);			//次に作成できる穴
		Set_max_hole(max_hole);				//作成できる穴の最大数
		
		//カーソル初期位置（1番目の～）
		set_cursor_pos(0);

		//描画
		cuiTank.set_visible(true);

		//現在の装備
		render_current();
	}

	public override void update()
	{
		// Input is read only once the info panel reports it has been created and IsRelease(true)
		// holds; the touched button id then picks the action.
		if( ui_kei.is_create() && InputManager.IsRelease(true ))
		{
			BTN_ID	btn_id	= (BTN_ID)InputManager.GetTouchBtnId( false );

			switch( btn_id ){
			// 装備情報：表示
			case BTN_ID.SOKO27:
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The panel shows the hole under the cursor, so it follows whatever set_cursor_pos
				// last stored in cur_pos.
				ui_kei.info_visible(true);
				// Equipment for hole cur_pos is soubi[5 + cur_pos], the same offset used for soubi_parts.
				ui_kei.set_parts_info_serial(UserWork.GetTank(tank_no).soubi[5 + cur_pos]);
				break;
			// ×ボタン押下：装備情報：非表示
			case BTN_ID.KURUMA29:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				ui_kei.info_visible(false);
				break;
			// 解説：表示切替
			case BTN_ID.KURUMA28:
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				ui_kei.kaisetu_viible_switch();
				break;
			}
		}
	}

	//カーソルの位置を設定
	public void set_cursor_pos(int a)
	{
		// a must be 0–4, because it indexes the five-entry height table and soubi[5 + a]. Holes
		// below before_hole show the fitted weapon's status; the others show the fixed weapon from
		// ST_ANA_DATA, or 無し when kotei is 0. The name sprite row is 9 + cur_pos, so hole 0 uses
		// row 9 and hole 4 row 13.
		cur_pos			= a;

		//装備情報
		if(ui_kei.is_create()){
			ui_kei.set_parts_info_serial(UserWork.GetTank(tank_no).soubi[5 + a]);
		}

		//カーソル移動
		float[] n = new float[]{105f, 25f, -55f, -135f, -215f};
		menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(true);
		// Heights step down by 80 per hole: hole 0 sits at 105, hole 2 at -55 and hole 4 at -215.
		menu_object[(int)eOBJECT_ID.CURSOR].SetPos(0, n[a]);

		//ステータス
		if(cur_pos < before_hole) {
			//武器：ステータス表示
			new GameObject2(menu_prefab.FindObject("text_status")).SetVisible(true);
			new GameObject2(menu_prefab.FindObject("text_kotei")).SetVisible(false);
			int serial = UserWork.GetTank( tank_no ).soubi[ 5 + a ];	//武器
			ui_kei.set_parts_info_serial(serial);
			CUiGarageKurumaEquipL.set_status_under( menu_prefab, serial );
		}else{
			//武器：固定武器表示
			new GameObject2(menu_prefab.FindObject("text_status")).SetVisible(false);
			new GameObject2(menu_prefab.FindObject("text_kotei")).SetVisible(true);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("固定武器");

			// cur_pos must be below the length of st_ana_data_idx, which create sized from the
			// chassis Ana list.
			var data = DATA.ST_ANA_DATA[st_ana_data_idx[cur_pos]];
			if (data.kotei == 0) {
				text[(int)eTEXT_ID.TEXT_PARTS_NAME].SetText("無し");
			} else {
				text[(int)eTEXT_ID.TEXT_PARTS_NAME].SetText(new GDCItemData((int)data.kotei).Name());
			}
			text[(int)eTEXT_ID.TEXT_PARTS_NAME].SetVisible(true);
			text[(int)eTEXT_ID.TEXT_PARTS_TYPE].SetText(sb.ToString());
		}

		//改造前後の武器名を取得
		menu_object[(int)eOBJECT_ID.SEL_ANA_NAME].SetUV(0, 9 + cur_pos);
	}

	//enable / disable設定
	private void Set_under_btn()
	{
		// Before create there are no buttons to paint. Example with before_hole 2 and max_hole 4:
		// at after_hole 3, add (3 < 4), remove (3 > 2) and reset (3 ≠ 2) are all on, while at
		// after_hole 2 only add is on.
		if( menu_prefab == null ){
			return;
		}

		// 追加ボタン
		_Set_under_btn(
			(int)eOBJECT_ID.BTN_ADD, 
			( after_hole < max_hole )
		);

		// 削除ボタン
		_Set_under_btn(
			(int)eOBJECT_ID.BTN_REMOVE,
			( after_hole > before_hole )
		);

		// リセットボタン
		_Set_under_btn(
			(int)eOBJECT_ID.BTN_RESET,
			( before_hole != after_hole )
		);
	}

	//（内部処理）enable / disable設定
	private void _Set_under_btn(int obj_idx, bool canClick)
	{
		// The two conditions are exclusive: enabled buttons draw at full colour and disabled ones
		// at half grey, so touch state and look change together.
		if( canClick ){
			menu_object[obj_idx].SetTouchEnabled(true);
			menu_object[obj_idx].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		}
		if( !canClick ){
			menu_object[obj_idx].SetTouchEnabled(false);
			menu_object[obj_idx].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}

	//穴数のリセット
	public void reset_weapon()
	{
		// After this, remove and reset are off, and add is on only when before_hole is below
		// max_hole.
		after_hole = before_hole;
		Set_post_hole(after_hole);
		Set_under_btn();
	}

	//穴数プラス
	public void click_add_ana()
	{
		// Keeps after_hole at or below max_hole; for example, 3 of a maximum of 4 becomes 4, and
		// Set_under_btn then turns add off.
		if(after_hole >= max_hole){ return; }
		Set_post_hole(after_hole + 1);
		Set_under_btn();
	}

	//穴数マイナス
	public void click_remove_ana()
	{
		// Keeps after_hole at or above before_hole, so holes the tank already has cannot be
		// removed here.
		if(after_hole <= before_hole){ return; }
		Set_post_hole(after_hole - 1);
		Set_under_btn();
	}

	/// <summary>
	/// （内部処理）改造後の穴数を設定
	/// </summary>
	/// <param name="afterHole"></param>
	private void Set_post_hole(int afterHole)
	{
		// The count is stored before the null check, so a call made before create still records
		// it.
		after_hole = afterHole;

		if( menu_prefab == null ){
			return;
		}
		
		// Holes below after_hole use UV row 0 on both the _UI object and the CLOSE overlay; the
		// rest use rows 5 and 1. With after_hole 3, holes 0–2 are open and holes 3–4 are closed.
		for(int i=0; i<5; i++)
		{
			//開き
			if(i < after_hole)
			{
				menu_object[6 + i].SetUV(0, 0);
				menu_object[16 + i].SetUV(0, 0);
			}
			//閉じ
			else
			{
				menu_object[6 + i].SetUV(0, 5);
				menu_object[16 + i].SetUV(0, 1);
			}
		}
	}

	/// <summary>
	/// （内部処理）最大穴数を設定
	/// </summary>
	/// <param name="a"></param>
	private void Set_max_hole(int a)
	{
		// Three bands: below before_hole the overlay is white and the button dimmed to 0.4 but
		// still touchable; from before_hole up to a both are white and touchable; from a upward
		// both are grey and the button cannot be touched. With before_hole 2 and a 4, only slot 4
		// falls in the last band.
		max_hole = a;

		if( menu_prefab == null ){
			return;
		}
		
		for(int i=0; i<5; i++)
		{
			//「戦車が持っている武器スロット」
			if(i < before_hole)
			{
				//標準で開いている
				menu_object[16 + i].SetColorRGB(new Color(1f, 1f, 1f, 1f));
				menu_object[1 + i].SetColorRGB(new Color(0.4f, 0.4f, 0.4f, 1f));
				menu_object[1 + i].SetTouchEnabled(true);
			}
			
			//「まだ改造できる武器スロット」
			else if(i < a)
			{
				//追加で開いている
				menu_object[16 + i].SetColorRGB(new Color(1f, 1f, 1f, 1f));
				menu_object[1 + i].SetColorRGB(new Color(1f, 1f, 1f, 1f));
				menu_object[1 + i].SetTouchEnabled(true);
			}
			else
			{
				//閉じている
				menu_object[16 + i].SetColorRGB(new Color(0.4f, 0.4f, 0.4f, 1f));
				menu_object[1 + i].SetColorRGB(new Color(0.4f, 0.4f, 0.4f, 1f));
				menu_object[1 + i].SetTouchEnabled(false);
			}
		}
	}

	//ゲリラアイコンを変更
	public void set_guerrilla_icon2()
	{
		if(menu_prefab != null)
		{
			// create hid this object; this only sets its texture, finding it by name rather than
			// through menu_object, and leaves its visibility as is.
			GameObject2 obj = new GameObject2(menu_prefab.FindObject("guerrilla"));
			GUERRILLA_TYPE type = GUERRILLA_TYPE.ANA_CUSTOMIZE_COST;
			CUiGuerrillaManager.set_texture (0, obj, new GUERRILLA_TYPE[]{type});
		}

	}

	/// <summary>
	/// after_hole minus before_hole gives the number of holes added on this screen, for example 4 -
	/// 2 = 2.
	/// </summary>
	internal int GetBeforeAna(){
		return before_hole;
	}

	internal int GetAfterAna(){
		return after_hole;
	}

	//改造前の武器のアイコンを作成
	private void render_current()
	{
		// Tank data is read again by tank_no rather than reusing the GDTank from create.
		valnetor.GDTank	tankdata	= new valnetor.GDTank( tank_no );
		
		for(int x = 0; x < 5; x ++)
		{
			GameObject2 icon = menu_object[(int)eOBJECT_ID.WEAPON_01_ICON + x];
			icon.SetVisible(true);
			
			//3種類のアイコンの用意
			GameObject2[] ary_icon = new GameObject2[3];
			// The FindList indices put taiho in slot 2, kiju in slot 1 and SE in slot 0 of
			// ary_icon.
			FindList.Set(icon, ref ary_icon, new FindList[]{
				new FindList(2, string.Format("icon_weapon_taiho0{0}", x + 1)),
				new FindList(1, string.Format("icon_weapon_kiju0{0}", x + 1)),
				new FindList(0, string.Format("icon_weapon_SE0{0}", x + 1)),
			});

			//アイコン判定
			if(tankdata.GetAnaType( x, ITEM_CATEGO.CATEGO_T_TAIHOU ) == ST_ANA_TYPE.ST_ANA_TAIHO){
				// Each check asks GetAnaType about hole x for one item category and hides one
				// sub-icon when the answer matches.
				ary_icon[0].SetVisible(false);
			}
			if(tankdata.GetAnaType( x, ITEM_CATEGO.CATEGO_T_KIJUU ) == ST_ANA_TYPE.ST_ANA_KIJYU){
				ary_icon[1].SetVisible(false);
			}
			if(tankdata.GetAnaType( x, ITEM_CATEGO.CATEGO_T_SE ) == ST_ANA_TYPE.ST_ANA_SE){
				ary_icon[2].SetVisible(false);
			}
		}
	}		
}
