/*
 * Shows a cost panel with one confirm button, greying out the button and blocking touch while the
 * stored enable flag is false or the cost exceeds UserWork.Gold. initialize registers the panel
 * with CUiManager and zeroes the cost, load loads its file, create builds the objects and shows
 * the stored cost, and release_after unregisters and deletes it. The flag from
 * init_enable_kaizou_ok is applied again before and after start_in. set_hiyou_num and
 * set_enable_kaizou_ok skip UI work until create has set menu_prefab.
 */
using UnityEngine;

public class CUiGarageKurumaCustomD : CUiPrefab
{
	// 有効フラグ.
	private bool m_enable_kaizou_ok = false;
	// 費用.
	private int m_hiyou_num;
	// テキスト参照用.
	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

	// GameObject2人ID.
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_OK,
		MAX,
	}
	// Text人ID.
	private enum eTEXT_ID
	{
		TEXT_HIYOU_NUM = 0,
		MAX,
	}
	
	/// <summary>
	/// プレハブ内のコンポーネントを初期化時に呼ぶ.
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_hiyou_num = 0;
	}

	/// <summary>
	/// プレハブ読み込み時処理.
	/// </summary>
	public override void load()
	{
		CUiManager.load_file("left_under06_kaizouzikkou", "textmesh");
	}
	
	/// <summary>
	/// 生成時処理.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object("left_under06_kaizouzikkou");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_left_top_under06"));

		//改造実行
		menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(menu_prefab.FindObject("btn_kuruma_kaizou_kaizouzikkou"));

		m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find (menu_prefab, "kuruma_hiyou_num");
		// The cost may be set before create; set_hiyou_num stores it but returns early while
		// menu_prefab is null, so this call puts it on screen.
		set_hiyou_num (m_hiyou_num);
	}
	
	/// <summary>
	/// 終了時処理.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("left_under06_kaizouzikkou");

		menu_prefab.Delete ();
	}
	
	/// <summary>
	/// start_inを呼ぶ前に行う処理.
	/// </summary>
	public override void start_in_before()
	{
		// Both branches pass m_enable_kaizou_ok through unchanged, so the button is checked again
		// against the current gold at each start_in step.
		if (!m_enable_kaizou_ok) {
			set_enable_kaizou_ok (false);
		}else{
			set_enable_kaizou_ok (true);
		}
	}

	/// <summary>
	/// start_inを呼んだ後に行う処理.
	/// </summary>
	public override void start_in_after()
	{
		if (!m_enable_kaizou_ok) {
			set_enable_kaizou_ok (false);
		}else{
			set_enable_kaizou_ok (true);
		}
	}
	
	/// <summary>
	/// 更新処理.
	/// </summary>
	public override void update()
	{
		
	}

	/// <summary>
	/// 改造OKボタンのアクティブ切り替え
	/// </summary>
	public void set_enable_kaizou_ok(bool enable)
	{
		if (menu_prefab == null) return;

		// The two conditions are exact opposites, so exactly one style is applied; for example,
		// enable true with cost 500 and 300 gold gives a grey button that cannot be touched.
		if (enable == false || m_hiyou_num > UserWork.Gold) 
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(false);
		}
		if (enable == true && m_hiyou_num <= UserWork.Gold)
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(true);
		}
	}

	/// <summary>
	/// 初期化時だけ知っておきたいよー
	/// </summary>
	public void init_enable_kaizou_ok(bool enable){

		// Only stores the flag; the button changes when start_in_before or start_in_after applies
		// it.
		m_enable_kaizou_ok = enable;
	}

	/// <summary>
	/// 費用設定
	/// </summary>
	public void set_hiyou_num(int hiyou){
		
		m_hiyou_num = hiyou;
		if (menu_prefab == null) return;
		
		// With cost 1200 and 1000 gold the number shows in red; a cost equal to the gold shows
		// plain.
		if (m_hiyou_num > UserWork.Gold)
		{
			m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText ("<color=\"red\">" + m_hiyou_num + "</color>");
		}else{
			m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText (m_hiyou_num);
		}
	}
}
