/// <summary>
/// Selection-list panel that shows the exp of the material under the cursor.
/// </summary>
class CUiGarageCharaLvupD2 : CUiPrefab 
{	// private,protectedはここに記述
	// const, enum
	private enum eOBJECT_ID
	{
		WINDOW= 0,	//!< 窓
		MAX,		//!< 最大数
	}
	
	private enum eTEXT_ID
	{
		TEXT_KEIKENTI,
		TEXT_KEIKENTI_NUM,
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
	public override void initialize()
	{
		CUiManager.add_prefab(this);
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
		CUiManager.load_file("left_under08", null);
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
		menu_prefab = CUiManager.create_object("left_under08");
		
		
		// グループ化
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] =	new GameObject2(menu_prefab.FindObject("bg_left_top_under02"));
		
		// テキスト作成
		text[(int)eTEXT_ID.TEXT_KEIKENTI] =		Text.Find(menu_prefab, "text_urine");
		text[(int)eTEXT_ID.TEXT_KEIKENTI_NUM] =	Text.Find(menu_prefab, "text_urinenum");

		text[(int)eTEXT_ID.TEXT_KEIKENTI].SetText("経験値");
		text[(int)eTEXT_ID.TEXT_KEIKENTI_NUM].SetText("0");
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
		CUiManager.release_file("left_under08");
		menu_prefab.Delete();
	}
	//============================================================
	/*!
	 *  @brief  経験値の表示
	 *  @param  idx	経験値
	 *  @retval none
	 */
	//============================================================
	public void set_exp_num(int idx)
	{
		// Unlike the D1 panel, this writes straight to the text, so it must not be called before
		// create().
		text[(int)eTEXT_ID.TEXT_KEIKENTI_NUM].SetText(idx);
	}
}
