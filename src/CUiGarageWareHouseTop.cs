/*
 * Fills the warehouse top screen with storage counts from UserWork and flags overflow. create
 * binds buttons and text fields through FindList, derives the occupied, parts, chara and free
 * counts, and writes them with the set_* helpers. It then picks one of three status labels by the
 * sign of the free count, colouring numbers red when the store is full or over. update only hands
 * the parts button to the tutorial at step SOUKO_PARTS.
 */
using UnityEngine;

public class CUiGarageWareHouseTop : CUiPrefab
{
	//--------------------------------------------------------------------

	enum eOBJECT_ID { WINDOW, BUTTON_PARTS, BUTTON_CHARA, BUTTON_ITEM, BUTTON_KIRIHUDA, SOUKO_IPPAI, MAX }
	/// <summary>
	/// Indexes m_eng; MAX sizes the array, so new fields must be added before it.
	/// </summary>
	enum eTEXT_ID { TEXT_PARTS, TEXT_CHARA, TEXT_ITEM, TEXT_KIRIHUDA, TEXT_OTHER_01, TEXT_OTHER_02, TEXT_OTHER_03,
					TEXT_NUM_A_NUM, TEXT_NUM_A_MAX, TEXT_NUM_P_NUM, TEXT_NUM_C_NUM, TEXT_NUM_S_NUM, TEXT_NUM_I_NUM, TEXT_NUM_K_NUM, TEXT_NUM_K_MAX, MAX }

	//--------------------------------------------------------------------

	Text[] m_eng = new Text[(int)eTEXT_ID.MAX];

	//--------------------------------------------------------------------

	public CUiGarageWareHouseTop() { }

	//--------------------------------------------------------------------

	public override void initialize() {
		CUiManager.add_prefab(this);
		// 倉庫へ入ったら、ガレージシステムメッセージをリセットする
		CUiGarage.reset_system_message();
	}

	//--------------------------------------------------------------------

	public override void load() {
		CUiManager.load_file("sokotop", "textmesh");
	}

	public override void create() {
		menu_prefab = CUiManager.create_object("sokotop");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		// Each FindList pairs an eOBJECT_ID slot with the child object name to bind.
		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
            new FindList((int)eOBJECT_ID.WINDOW,			"win_sokotop"),
            new FindList((int)eOBJECT_ID.BUTTON_PARTS,		"btn_sokotop_parts"),
            new FindList((int)eOBJECT_ID.BUTTON_CHARA,		"btn_sokotop_char"),
            new FindList((int)eOBJECT_ID.BUTTON_ITEM,		"btn_sokotop_item"),
            new FindList((int)eOBJECT_ID.BUTTON_KIRIHUDA,	"btn_sokotop_kirihuda"),
			new FindList((int)eOBJECT_ID.SOUKO_IPPAI,		"soko_item_over"),
		});

		// Same binding for the text and number fields of m_eng.
		FindList.Text(menu_prefab, ref m_eng, new FindList[]
		{
			new FindList((int)eTEXT_ID.TEXT_PARTS,			"text_sokotop_parts"),
			new FindList((int)eTEXT_ID.TEXT_CHARA,			"text_sokotop_char"),
			new FindList((int)eTEXT_ID.TEXT_ITEM,			"text_sokotop_item"),
			new FindList((int)eTEXT_ID.TEXT_KIRIHUDA,		"text_sokotop_kirihuda"),
			new FindList((int)eTEXT_ID.TEXT_OTHER_01,			"text_sokotop_look01"),
			new FindList((int)eTEXT_ID.TEXT_OTHER_02,			"text_sokotop_look02"),
			new FindList((int)eTEXT_ID.TEXT_OTHER_03,			"text_sokotop_look03"),
			new FindList((int)eTEXT_ID.TEXT_OTHER_03,			"text_sokotop_look03"),
			new FindList((int)eTEXT_ID.TEXT_NUM_A_NUM,		"num_sokotop_look01"),
			new FindList((int)eTEXT_ID.TEXT_NUM_A_MAX,		"num_sokotop_look02"),
			new FindList((int)eTEXT_ID.TEXT_NUM_P_NUM,		"num_sokotop_parts"),
			new FindList((int)eTEXT_ID.TEXT_NUM_C_NUM,		"num_sokotop_char"),
			new FindList((int)eTEXT_ID.TEXT_NUM_S_NUM,		"num_sokotop_space"),
			new FindList((int)eTEXT_ID.TEXT_NUM_I_NUM,		"num_sokotop_item"),
			new FindList((int)eTEXT_ID.TEXT_NUM_K_NUM,	"num_sokotop_kirihuda01"),
			new FindList((int)eTEXT_ID.TEXT_NUM_K_MAX,	"num_sokotop_kirihuda02"),
		});

		// Example: max 200, total 180 and parts 150 give chara 180 - 150 = 30 and free 200 - 180 =
		// 20.
		int max_storage = UserWork.GetWarehouseMax();
		// This category set includes CATEGO_CHARA, so the value is the whole occupancy that the
		// free space is measured against.
		int use_parts_num = UserWork.GetPartsNum(new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SYASI, ITEM_CATEGO.CATEGO_T_ENGINE, ITEM_CATEGO.CATEGO_T_CUNIT, ITEM_CATEGO.CATEGO_T_KIJUU, ITEM_CATEGO.CATEGO_T_SE, ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_CHARA });
		int now_parts_num = UserWork.GetPartsNum(DATA.FILTER_PARTS);
		// Chara is the remainder, so it covers anything in the set above that FILTER_PARTS does
		// not count.
		int use_chara_num = use_parts_num - now_parts_num;
		int episode_num = max_storage - use_parts_num;
		set_all_item_num(use_parts_num);
		set_all_item_max(max_storage);
		set_parts_num(now_parts_num);
		set_chara_num(use_chara_num);
		set_space_num(episode_num);
		// Item count comes from enumerating the list with LINQ Count.
		set_item_num(System.Linq.Enumerable.Count(UserWork.GetItemList()));
		set_kirihuda_num(UserWork.GetKirifudaNum());
		// The kirihuda limit shown here is fixed at 5.
		set_kirihuda_max(5);
		// Index 5 is SOUKO_IPPAI; it stays hidden unless the free count is negative.
		menu_object[5].SetVisible(false);

		// The free count picks the label: above 0 is plain, exactly 0 colours the free caption and
		// number red, and below 0 turns every count red.
		if (episode_num > 0) {
			m_eng[(int)eTEXT_ID.TEXT_OTHER_01].SetText("倉庫内状況　　　 /　     （パーツ：　  　　キャラ：　  　　空き：　     ）");
		}
		else if (episode_num == 0) {
			// Wraps the number in colour markup, replacing the plain value set_space_num wrote.
			m_eng[(int)eTEXT_ID.TEXT_OTHER_01].SetText("倉庫内状況　　　 /　     （パーツ：　  　　キャラ：　  　　<color=\"red\">空き：</color>　     ）");
			m_eng[(int)eTEXT_ID.TEXT_NUM_S_NUM].SetText("<color=\"red\">" + episode_num + "</color>");
		}
		else {
			m_eng[(int)eTEXT_ID.TEXT_OTHER_01].SetText("倉庫内状況　　　 <color=\"red\">/</color>　     （<color=\"red\">パーツ：　  　　キャラ：　  　　超過：</color>　     ）");
			m_eng[(int)eTEXT_ID.TEXT_NUM_A_NUM].SetText("<color=\"red\">" + use_parts_num + "</color>");
			m_eng[(int)eTEXT_ID.TEXT_NUM_A_MAX].SetText("<color=\"red\">" + max_storage + "</color>");
			m_eng[(int)eTEXT_ID.TEXT_NUM_P_NUM].SetText("<color=\"red\">" + now_parts_num + "</color>");
			m_eng[(int)eTEXT_ID.TEXT_NUM_C_NUM].SetText("<color=\"red\">" + use_chara_num + "</color>");
			// The overflow is shown as a positive number, so a free count of -7 displays 7.
			m_eng[(int)eTEXT_ID.TEXT_NUM_S_NUM].SetText("<color=\"red\">" + (episode_num*-1) + "</color>");
			menu_object[5].SetVisible(true);
		}
	}
	
	//--------------------------------------------------------------------

	public override void update() {
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SOUKO_PARTS) {
			Menu.SetTutorialButton(this.menu_object[(int)eOBJECT_ID.BUTTON_PARTS].m_obj);
		}
	}

	//--------------------------------------------------------------------

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("sokotop");
		menu_prefab.Delete();
	}

	//--------------------------------------------------------------------

	public void set_all_item_num(int num) {
		// Each set_* helper writes a plain number, so calling one after create drops any red
		// markup on that field.
		m_eng[(int)eTEXT_ID.TEXT_NUM_A_NUM].SetText(num);
	}

	public void set_all_item_max(int max) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_A_MAX].SetText(max);
	}

	public void set_parts_num(int num) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_P_NUM].SetText(num);
	}

	public void set_chara_num(int num) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_C_NUM].SetText(num);
	}

	public void set_space_num(int num) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_S_NUM].SetText(num);
	}

	public void set_item_num(int num) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_I_NUM].SetText(num);
	}

	public void set_kirihuda_num(int num) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_K_NUM].SetText(num);
	}

	public void set_kirihuda_max(int max) {
		m_eng[(int)eTEXT_ID.TEXT_NUM_K_MAX].SetText(max);
	}
}
