/*
 * Builds the right-hand scroll list of obtained items, with its sell and add-all buttons. It is a
 * CUiPrefab registered in initialize(). create() finds the buttons and calls set_scroll(), which
 * makes one cell per id with the item's name, rarity background, thumbnail and new marker. The
 * sale screen reads taps through get_select_scroll_id, marks cells with their slot number through
 * set_select_item_icon, and toggles the buttons. The sell state is cached so it can be set before
 * the prefab exists.
 */
using UnityEngine;

/// <summary>
/// ガレージガチャ売却画面　スクロールリスト
/// </summary>
public class	CUiGarageGachaSellR : CUiPrefab
{
	private enum eOBJECT_ID : int
	{
		WINDOW = 0,		// ウィンドウ本体
		BTN_SELL,		// 売却ボタン(２つ押し可能)
		BTN_ALL_ON,		// 全選択ボタン(２つ押し可能)
		MAX
	};

	// リストのセル内オブジェクト
	private enum eCellOBJECT : int
	{
		BG_UI = 0,
		THUMB,
		NEW,
		SELECT,
		FAV_KEY,
		MAX
	};

	// リストのセル内テキスト
	private enum eCellTEXT : int
	{
		PARTS_NAME = 0,
		MAX
	};

	/// <summary>
	/// Ids the cells are built from; create() passes it to set_scroll.
	/// </summary>
	int[]				m_answer_info;
	/// <summary>
	/// Cached sell state, applied again when the prefab starts in.
	/// </summary>
	bool				m_btn_sell_enable	= true;

	public void initialize( int[] data )
	{
		CUiManager.add_prefab(this);
		m_answer_info = data;
		m_btn_sell_enable	= true;
	}
	// prefabファイル等読み込み
	public override void load()
	{
		CUiManager.load_file("list_gatyakekka_area",null);
		CUiManager.load_file("list_cursor02",null);
		CUiManager.load_file("list_kuruma02_list",null);


	}
	// ウィジェット等作成
	public override void create()
	{
		// プレハブ生成
		menu_prefab = CUiManager.create_object("list_gatyakekka_area");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		// Maps each eOBJECT_ID slot of menu_object to its widget by name.
		FindList.Set( menu_prefab,ref menu_object,new FindList[] {
			new FindList((int)eOBJECT_ID.WINDOW	,"list_listarea"		),
			new FindList((int)eOBJECT_ID.BTN_SELL,"btn_3R_baikyaku"		),
			new FindList((int)eOBJECT_ID.BTN_ALL_ON,"btn_3C_hazusu"		)});

		set_scroll(m_answer_info);
	}
	// 解放
	public override void release_after()
	{
		CUiManager.release_file("list_gatyakekka_area");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_kuruma02_list");
		CUiManager.remove_prefab(this);
		menu_prefab.Delete();

		// Frees the scroll built by the last set_scroll call.
		scroll.release();
	}

	public override void start_in_before()
	{
		set_enable_btn_sell(m_btn_sell_enable);
	}

	public override void start_in_after()
	{
		set_enable_btn_sell(m_btn_sell_enable);
	}
	
	/// <summary>
	/// Returns -1 until the prefab is created.
	/// </summary>
	public int get_select_scroll_id()
	{
		if( is_create() )
		{
			return scroll.get_select_id();
		}
		return -1;
	}
	
	// 売却リストでの位置を示すアイコンを表示する(itemID = -1 で非表示)
	public void set_select_item_icon(int itemID, int answerID)
	{
		// itemID -1 hides the marker on cell answerID. Otherwise the marker is shown with UV from
		// the slot number; for example, slot 5 gives (1, 3). A negative answerID does nothing.
		if(itemID == -1)
		{
			if(answerID >= 0)
			{
				GameObject2 garage_kuruma_A = new GameObject2(scroll.get_list_object(answerID).FindObject("list_select"));
				garage_kuruma_A.SetVisible(false,false);
			}
		}
		else
		{
			if(answerID >= 0)
			{
				GameObject2 garage_kuruma_A = new GameObject2(scroll.get_list_object(answerID).FindObject("list_select"));
				garage_kuruma_A.SetVisible(true,false);
				garage_kuruma_A.SetUV(itemID%4,2+itemID/4);
			}
		}
	}

	public void set_enable_btn_sell(bool en)
	{
		m_btn_sell_enable	= en;

		// Before create() the value is only cached, and the start_in hooks apply it.
		if( menu_prefab == null )
		{
			return;
		}

		if(!en)
		{
			// A disabled button is drawn at half brightness and ignores touch.
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(false);
		}
		if(en)
		{
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetColorRGB(new Color(1.0f,1.0f,1.0f,1.0f));
			menu_object[(int)eOBJECT_ID.BTN_SELL].SetTouchEnabled(true);
		}
	}

	/// <summary>
	/// Indexes menu_object directly, so it needs create() to have run.
	/// </summary>
	public void set_enable_btn_all_on(bool en)
	{
		if(!en)
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_ON].SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
			menu_object[(int)eOBJECT_ID.BTN_ALL_ON].SetTouchEnabled(false);
		}
		if(en)
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_ON].SetColorRGB(new Color(1.0f,1.0f,1.0f,1.0f));
			menu_object[(int)eOBJECT_ID.BTN_ALL_ON].SetTouchEnabled(true);
		}
	}

	// スクロールビュー初期化(データ差し替え用にもたせて置く)
	public void set_scroll( int[] data )
	{
		// Any previous scroll is released first, so replacing the data rebuilds every cell.
		if(scroll != null)
		{
			scroll.release();
			scroll = null;
		}
		scroll = new CUiScroll();
		// タップ型ではカーソルを必ず入れてください！
		scroll.initialize(0,SCROLL_TYPE.CURSOR,data.Length,100,menu_prefab,"list_kuruma02_list");
		for(int i = 0, max = scroll.get_max_list(); i < max; i++)
		{
			GameObject2 garage_kuruma_A = scroll.get_list_object(i);

			// データ二度読みしないように気をつけよう。
			_ST_ITEM item 			= UserWork.GetParts(data[i]);
			GDCItemData item_data	= new GDCItemData(item.no);
			// An item counts as new unless its item id appears in OldItemZukan, or in ItemZukan
			// when OldItemZukan is null; the new marker is hidden only for items that are not new.
			bool newItemFlag = true;
            if (UserWork.OldItemZukan == null)
            {
                foreach (int Id in UserWork.ItemZukan)
                {
                    if (Id == item_data.GetItemId())
                    {
                        newItemFlag = false;
                        break;
                    }
                }
            }
            else
            {
                foreach (int Id in UserWork.OldItemZukan)
                {
                    if (Id == item_data.GetItemId())
                    {
				        newItemFlag = false;
				        break;
			        }
                }
            }

			GameObject2[] cell_object = new GameObject2[(int)eCellOBJECT.MAX];
			FindList.Set(garage_kuruma_A,ref cell_object,new FindList[] {
				new FindList((int)eCellOBJECT.BG_UI	,"btn_list_main"			),
				new FindList((int)eCellOBJECT.THUMB	,"icon_list03_parts00"		),
				new FindList((int)eCellOBJECT.NEW	,"icon_challecenter_new"	),
				new FindList((int)eCellOBJECT.SELECT,"list_select"				),
				new FindList((int)eCellOBJECT.FAV_KEY,"list_favkey"				)});

			// ウィジェット取得
			Text[] cell_text = new Text[(int)eCellTEXT.MAX];
			FindList.Text(garage_kuruma_A,ref cell_text,new FindList[] {
				new FindList((int)eCellTEXT.PARTS_NAME	,"list03_soubihenkouparts"		)});

			// ウィジェット反映
			if(cell_text[(int)eCellTEXT.PARTS_NAME] != null) cell_text[(int)eCellTEXT.PARTS_NAME].SetText(item_data.Name());
			
			// レアUV
			if( cell_object[(int)eCellOBJECT.BG_UI] != null) cell_object[(int)eCellOBJECT.BG_UI].SetUV(0,item_data.RareLevel);

			// サムネイル
			if( cell_object[(int)eCellOBJECT.THUMB] != null ) cell_object[(int)eCellOBJECT.THUMB].SetTexture( get_thumbnail_data(item_data) );

			// 新規
			if( cell_object[(int)eCellOBJECT.NEW] != null && newItemFlag == false) cell_object[(int)eCellOBJECT.NEW].SetVisible(false,false);

			// 赤選択
			if( cell_object[(int)eCellOBJECT.SELECT] != null ) cell_object[(int)eCellOBJECT.SELECT].SetVisible(false,false);

			// お気に入り
			if( cell_object[(int)eCellOBJECT.FAV_KEY] != null ) cell_object[(int)eCellOBJECT.FAV_KEY].SetVisible(false,false);
		}
		scroll.set_scroll_rest(579,173,1124,576);
	}

	// 車種、兵器、キャラのサムネイルを返します。
	private Texture2D get_thumbnail_data(GDCItemData data)
	{
		// Checks the kinds in order: chassis, arm unit, engine, weapon, character; returns null
		// for an item of none of these kinds.
		if(data.IsST_SYASI())
		{
			return CUiManager.create_texture(UT.GetSyasiPath2(data.GetST_SYASI().Model()));
		}
		if(data.IsST_CUNIT()	 )
		{
			return CUiManager.create_texture(UT.GetCUnitPath2(data.GetST_CUNIT().model));
		}
		if(data.IsST_ENGINE()   )
		{
			return CUiManager.create_texture(UT.GetEnginePath2(data.GetST_ENGINE().model));
		}
		if(data.IsST_HEIKI()    )
		{
			return CUiManager.create_texture(UT.GetPartsPath2(data.GetST_HEIKI().model));
		}
		if(data.IsCHARA()		)
		{
			return CUiManager.create_texture(UT.GetCharaListPath2(data.GetCHARACTER().pic));
		}
		return null;
	}
}
