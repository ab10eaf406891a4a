/// <summary>
/// Bottom-left panel of the fusion screen showing the exp total and the fusion button. initialize
/// registers it with CUiManager and stores the wanted button state; load and create build the
/// prefab, and create grays the button out. start_in_after then applies the stored state. set_exp
/// stores its value, so a total set before create is shown once create runs.
/// </summary>
public class CUiGarageCharaLvupD1 : CUiPrefab
{	// private,protectedはここに記述
	/// <summary>
	/// Button state from initialize, applied in start_in_after after create has disabled the
	/// button.
	/// </summary>
	private bool state;
	/// <summary>
	/// Last exp total, kept so a set_exp call made before the prefab exists still shows once create
	/// runs.
	/// </summary>
	private int scroll_cost_num;
	// const, enum
	private enum eOBJECT_ID
	{
		WINDOW= 0,	//!< 窓
		KYOUKA_BTN,	//!< 強化ボタン
		MAX,		//!< 最大数
	}
	
	private enum eTEXT_ID
	{
		TEXT_EXP,
		TEXT_EXP_NUM,
		TEX_PERCENT,
		MAX,
	}
	
	// Text
	private Text[] text = new Text[(int)eTEXT_ID.MAX];
	
	//============================================================
	/*!
	 *  @brief  override, プレハブの作成
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public void initialize(bool is_state=false)
	{
		CUiManager.add_prefab(this);
		state = is_state;
		scroll_cost_num = 0;
	}
	
	//============================================================
	/*!
	 *  @brief  override, プレハブの作成
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public override void load()
	{
		CUiManager.load_file("left_under02_kyouka", "textmesh");
	}
	
	//============================================================
	/*!
	 *  @brief  override, プレハブの作成
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public override void create()
	{
		menu_prefab = CUiManager.create_object("left_under02_kyouka");
		
		
		// グループ化
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] =	new GameObject2(menu_prefab.FindObject("bg_left_top_under08"));
		menu_object[(int)eOBJECT_ID.KYOUKA_BTN] = new GameObject2(menu_prefab.FindObject("btn_charakyouka_kyoukagousei"));
		
		// テキスト作成
		text[(int)eTEXT_ID.TEXT_EXP] =			Text.Find(menu_prefab, "charapage_success");
		text[(int)eTEXT_ID.TEXT_EXP_NUM] =		Text.Find(menu_prefab, "charapage_successnum");
		text[(int)eTEXT_ID.TEX_PERCENT] =  		Text.Find(menu_prefab, "charapage_successparsent");

		text[(int)eTEXT_ID.TEXT_EXP].SetText("経験値：");
		// Placeholder, overwritten by set_exp a few lines below.
		text[(int)eTEXT_ID.TEXT_EXP_NUM].SetText("123");
		text[(int)eTEXT_ID.TEX_PERCENT].SetText("");
		set_enable_gouse_btn(false);
		set_exp(scroll_cost_num);
	}
	
	public override void start_in_after()
	{
		set_enable_gouse_btn(state);
	}
	
	//============================================================
	/*!
	 *  @brief  override, 自動で選択されたデータの解放を行う(擬似デストラクタ)
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public override void release_after()
	{
		// 破棄情報には登録しない
		CUiManager.remove_prefab(this);
		CUiManager.release_file("left_under02_kyouka");
		menu_prefab.Delete();
	}
	
	//============================================================
	/*!
	 *  @brief  強化ボタン
	 *  @param  none
	 *  @retval none
	 */
	//============================================================
	public void set_enable_gouse_btn(bool is_flag)
	{
		if(is_flag == false)
		{
			// Disabled means a gray tint plus the BoxCollider turned off, so taps no longer reach
			// the button; enabled restores white and the collider.
			menu_object[(int)eOBJECT_ID.KYOUKA_BTN].SetColorRGB(new UnityEngine.Color(0.5f,0.5f,0.5f,1.0f));
			((UnityEngine.Collider)menu_object[(int)eOBJECT_ID.KYOUKA_BTN].FindObject("T_btn_kyoukagousei").GetComponent<UnityEngine.BoxCollider>()).enabled = false;
		}
		if(is_flag ==true)
		{
			menu_object[(int)eOBJECT_ID.KYOUKA_BTN].SetColorRGB(new UnityEngine.Color(1.0f,1.0f,1.0f,1.0f));
			((UnityEngine.Collider)menu_object[(int)eOBJECT_ID.KYOUKA_BTN].FindObject("T_btn_kyoukagousei").GetComponent<UnityEngine.BoxCollider>()).enabled = true;
		}
	}

	//============================================================
	/*!
	 *  @brief  経験値の加算
	 *  @param  value	ポイント
	 *  @retval none
	 */
	//============================================================
	public void set_exp(int value)
	{
		scroll_cost_num = value;
		// Before create there are no texts, so the value is only stored; create displays it.
		if(menu_prefab == null) return;
		    
		text[(int)eTEXT_ID.TEXT_EXP_NUM].SetText(scroll_cost_num);
	}
}
