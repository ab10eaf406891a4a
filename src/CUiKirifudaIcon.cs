/*
 * Shows a tag button with five card slots and their level numbers, filled from
 * UserWork.GetKirifuda slots 0 to 4. set_in, create_after and set_invisible_kirihuda set
 * base-class mode values, and set_out hides the cards directly. m_bOutTag records whether the tag
 * is out and gates both set_in and the level refresh. update reacts once to each of three tutorial
 * steps, clearing Menu.m_tutorial_btn and adjusting the touch target or depth.
 */
using UnityEngine;

public class CUiKirifudaIcon : CUiPrefab
{
	//--------------------------------------------------------------------

	enum eNUM_ID { NUM_CARD_01, NUM_CARD_02, NUM_CARD_03, NUM_CARD_04, NUM_CARD_05, MAX }
	enum eOBJECT_ID { TAG, CARD_01, CARD_02, CARD_03, CARD_04, CARD_05, MAX }

	//--------------------------------------------------------------------

	bool m_bWaitIn;		// 初期位置待ち
	bool m_bOutTag = true;		// 外に出ているか

	/// <summary>
	/// Card texture pack; it is loaded in load and released in release_after only while m_bWaitIn
	/// is true, which initialize always sets.
	/// </summary>
	string m_strTexPack;
	/// <summary>
	/// Indexed by slot 0 to 4, matching menu_object[1 + slot] for the card images.
	/// </summary>
	TextureNum[] m_eg_num = new TextureNum[(int)eNUM_ID.MAX];

	//--------------------------------------------------------------------

	public CUiKirifudaIcon() {}

	//--------------------------------------------------------------------

	public override void initialize() {
		m_bWaitIn = true;
		m_strTexPack = "ui_tex/tex_card";
		CUiManager.add_prefab(this);
	}

	//--------------------------------------------------------------------

	public override void load() {
		CUiManager.load_file("kirifudaicon", null);
		if (m_bWaitIn ) {
			CUiManager.load_file_tex_pack(m_strTexPack);
		}
	}

	public override void create() {
		menu_prefab = CUiManager.create_object("kirifudaicon");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
			// キリ札ボタン
            new FindList((int)eOBJECT_ID.TAG, "btn_kirihuda"),
			// キリ札
			new FindList((int)eOBJECT_ID.CARD_01, "btn_kirihuda01"),
			new FindList((int)eOBJECT_ID.CARD_02, "btn_kirihuda02"),
			new FindList((int)eOBJECT_ID.CARD_03, "btn_kirihuda03"),
			new FindList((int)eOBJECT_ID.CARD_04, "btn_kirihuda04"),
			new FindList((int)eOBJECT_ID.CARD_05, "btn_kirihuda05"),
		});
		FindList.TextureNum(menu_prefab, ref m_eg_num, new FindList[]
		{
			// キリ札の数字
			new FindList((int)eNUM_ID.NUM_CARD_01, "btl_cardlevel01"),
			new FindList((int)eNUM_ID.NUM_CARD_02, "btl_cardlevel02"),
			new FindList((int)eNUM_ID.NUM_CARD_03, "btl_cardlevel03"),
			new FindList((int)eNUM_ID.NUM_CARD_04, "btl_cardlevel04"),
			new FindList((int)eNUM_ID.NUM_CARD_05, "btl_cardlevel05"),
		});
	}

	//--------------------------------------------------------------------

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kirifudaicon");
		if (m_bWaitIn) {
			CUiManager.release_file_tex_pack(m_strTexPack);
		}
		menu_prefab.Delete();
	}

	//--------------------------------------------------------------------

	public override void create_after() {
		
		// キリ札を表示
		setting_kirihuda_icon();

		// 移動
		mode = 6;
	}

	//--------------------------------------------------------------------

	public override void start_in_before() {
	}

	/// <summary>
	/// Clears m_bOutTag before refreshing, since setting_kirihuda_lv does nothing while it is true.
	/// </summary>
	public override void start_in_after() {
		
		m_bOutTag = false;

		// キリ札のレベルを更新
		setting_kirihuda_lv();
	}

	//--------------------------------------------------------------------

	public override void update() {
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_KIRIFUDA) {
			// Resetting the step makes each tutorial branch run once per time the step is set.
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject2 obj = this.menu_object[(int)eOBJECT_ID.TAG];

			InputManager.SetTouchObjChk(obj.m_obj);
			// The tutorial step brings the tag to z -200 and the first two level numbers to -300;
			// MAP_KIRIFUDA2 puts them back at 0 and -70.
			obj.SetPosZ(-200);
			UT.SetPosZ(m_eg_num[(int)eNUM_ID.NUM_CARD_01].m_obj.m_obj, 	-300);
			UT.SetPosZ(m_eg_num[(int)eNUM_ID.NUM_CARD_02].m_obj.m_obj,	-300);
		} else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_KIRIFUDA2) {
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject2 obj = this.menu_object[(int)eOBJECT_ID.TAG];

			obj.SetPosZ(0);
			UT.SetPosZ(m_eg_num[(int)eNUM_ID.NUM_CARD_01].m_obj.m_obj,	-70      );
			UT.SetPosZ(m_eg_num[(int)eNUM_ID.NUM_CARD_02].m_obj.m_obj,	-70      );
		} else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.BTL_KIRIFUDA) {
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			InputManager.SetTouchObjChk(menu_object[(int)eOBJECT_ID.TAG].m_obj);
		}
	}

	//--------------------------------------------------------------------

	public void set_in() 
	{
		// キリ札が１つも装備されてない場合は in しない
		if (get_kirihuda_num() == 0) {
			// With no card equipped the tag does not come in.
			return;
		}

		// Only acts while the tag is out; m_bOutTag itself is cleared later in start_in_after.
		if (m_bOutTag == false) {
			return;
		}
		
		// キリ札を表示
		setting_kirihuda_icon();
		
		// タグの移動
		mode = 4;
	}

	public void set_out() 
	{
		// Does nothing when already out; otherwise it marks the tag out, plays clip 004, hides all
		// five numbers and disables touch.
		if (m_bOutTag) {
			return;
		}

		m_bOutTag = true;
		
		// タグを消す
		menu_object[(int)eOBJECT_ID.TAG].SetAnimClip("004", false);

		// キリ札を消す
		m_eg_num[(int)eNUM_ID.NUM_CARD_01].SetVisible(false);
		m_eg_num[(int)eNUM_ID.NUM_CARD_02].SetVisible(false);
		m_eg_num[(int)eNUM_ID.NUM_CARD_03].SetVisible(false);
		m_eg_num[(int)eNUM_ID.NUM_CARD_04].SetVisible(false);
		m_eg_num[(int)eNUM_ID.NUM_CARD_05].SetVisible(false);

		set_enable_touch(false);
	}

	//--------------------------------------------------------------------

	public bool is_menu_out()
	{
		return m_bOutTag;
	}

	//--------------------------------------------------------------------

	public void update_kirihuda()
	{
		// キリ札を表示
		setting_kirihuda_icon();

		// キリ札のレベルを更新
		setting_kirihuda_lv();
	}

	//--------------------------------------------------------------------

	void setting_kirihuda_icon()
	{
		// Empty slots (itemId 0) get the fixed card_small047 image, and filled slots get the image
		// path UT.GetCardSmallPath4 builds from the item ID.
		for (int loop = 0; loop < 5; loop++) {
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(loop);
			if (kirifuda.itemId == 0) {
				menu_object[1 + loop].SetTexture(CUiManager.create_texture_pack("card_small047", m_strTexPack));
			}
			if (kirifuda.itemId != 0) {
				menu_object[1 + loop].SetTexture(CUiManager.create_texture_pack(UT.GetCardSmallPath4(kirifuda.itemId), m_strTexPack ));
			}
		}
	}

	void setting_kirihuda_lv()
	{
		// Levels are not refreshed while the tag is out.
		if (m_bOutTag) {
			return;
		}

		for (int loop = 0; loop < 5; loop++) {
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(loop);
			if (kirifuda.itemId == 0) {
				m_eg_num[loop].SetVisible(false);
				// Empty slots still get their level written, but the number stays hidden.
				m_eg_num[loop].SetNum(kirifuda.lv);
			}
			if (kirifuda.itemId != 0) {
				m_eg_num[loop].SetVisible(true);
				m_eg_num[loop].SetNum(kirifuda.lv);
			}
		}
	}

	//--------------------------------------------------------------------

	public int get_kirihuda_num()
	{
		// 装備しているキリ札を取得する
		int num = 0;
		for (int kirihuda = 0; kirihuda < 5; kirihuda++) {
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(kirihuda);
			// Only slots with an item ID above 0 are counted; set_in uses this count to stay
			// hidden when nothing is equipped.
			if (kirifuda.itemId > 0) {
				num ++;
			}
		}
		return num;
	}

	//--------------------------------------------------------------------

	public void set_invisible_kirihuda()
	{
		// Hides the prefab and all five numbers and sets the same mode as create_after, but leaves
		// m_bOutTag as it was.
		set_visible(false);

		for (int loop = 0; loop < 5; loop++) {
			m_eg_num[(int)eNUM_ID.NUM_CARD_01 + loop].SetVisible(false);
		}
		mode = 6;
	}
}
