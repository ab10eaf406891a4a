/**
	マップ出撃メニュー
 9900 - 9999
 */
public class CUiGarageSallyTop : CUiPrefab
{
	const string VERSION = "syutsuselect";
	
	/// <summary>
	/// Number of buttons laid out so far, which is also the next free slot in _tab.
	/// </summary>
	int		_index;
	/// <summary>
	/// Button ids in layout order, with -1 for slots that are unused.
	/// </summary>
	int[]	_tab;
	int     _index_max = 5; //有効になりえるボタンの最大数.
	
	// メニューボタンの配置座標
	float[,] _arrange = new float[,] {
		{       0f,        0f,        0f,        0f,        0f },
		{       0f,        0f,        0f,        0f,        0f },
		{       0f,        0f,        0f,        0f,        0f },
		{ 110f,        0f, -110f,        0f,        0f },
		{ 165f,    55f,   -55f, -165f,        0f },
		{ 220f,   110f,        0f, -110f, -220f },
	};
	
	
	//メニュー一覧
	enum eOBJECT_ID
	{
		BTN_STORY,
		BTN_SEARCH,
		BTN_WANTED,
		BTN_EVENT,		//ゲリライベント
		BTN_DANGER,		//非常事態

		MAX
	};


	public CUiGarageSallyTop()
	{
	}
	
	public override void initialize()
	{

		//リストに自分を追加、 this と一対一対応のクラス。
		CUiManager.add_prefab( this );

		_index = 0;
		_tab = new int[_index_max];
		for( int i = 0; i < _index_max; i++ )
		{
			_tab[ i ] = -1;
		}
		
		return;
	}
	
	
	public override void load()
	{
		CUiManager.load_file( VERSION, null );
		return;
	}

	public override void create()
	{
		
		menu_prefab = CUiManager.create_object( VERSION );


		//オブジェクトリストの取得
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab,
		              ref this.menu_object,
		              new FindList[] {
			new FindList( (int)eOBJECT_ID.BTN_STORY, "btn_syutsuselect_story" ),
			new FindList( (int)eOBJECT_ID.BTN_SEARCH, "btn_syutsuselect_tansaku" ),
			new FindList( (int)eOBJECT_ID.BTN_WANTED, "btn_syutsuselect_wanted" ),
			new FindList( (int)eOBJECT_ID.BTN_EVENT, "btn_syutsuselect_geriraevent" ),
			new FindList( (int)eOBJECT_ID.BTN_DANGER, "btn_syutsuselect_dzone" ),

		} );

		// Story, search and wanted are always laid out, so _index is at least 3 and at most 5.
		CreateBtn((int)eOBJECT_ID.BTN_STORY);
		CreateBtn((int)eOBJECT_ID.BTN_SEARCH);
		CreateBtn((int)eOBJECT_ID.BTN_WANTED);
		// Event and emergency buttons are only laid out while a quest of that category has started
		// in UserWork.MapQuests.
		if(is_enable_guerrilla_event())
			CreateBtn((int)eOBJECT_ID.BTN_EVENT);
		if(is_enable_danger_zone())
			CreateBtn((int)eOBJECT_ID.BTN_DANGER);
		
		for( int i = 0; i < _index; i++ )
		{
			int obj_id = _tab [ i ]; //ボタンID.
			float x = 0.0f;
			// The row of _arrange is the button count and the column is the slot; with four
			// buttons the y positions are 165, 55, -55 and -165, and x is always 0.
			float y = _arrange[_index, i];
			menu_object[obj_id].SetPos( x, y );
		}
		// Colours are applied again in create_after and start_in_after from the same checks.
		set_enable_btn_color((int)eOBJECT_ID.BTN_STORY, is_enable_story());
		set_enable_btn_color((int)eOBJECT_ID.BTN_SEARCH, is_enable_search());
		set_enable_btn_color((int)eOBJECT_ID.BTN_WANTED, is_enable_wanted());
		set_enable_btn_color((int)eOBJECT_ID.BTN_EVENT, is_enable_guerrilla_event());
		set_enable_btn_color((int)eOBJECT_ID.BTN_DANGER, is_enable_danger_zone());

		// A button that was not laid out is moved to x 1000, away from the stacked column.
		if(!is_enable_guerrilla_event()){
			menu_object[(int)eOBJECT_ID.BTN_EVENT].SetPos(1000f, 0f);
		}
		
		if(!is_enable_danger_zone()){
			menu_object[(int)eOBJECT_ID.BTN_DANGER].SetPos(1000f, 0f);
		}

		return;
	}

	public override void release_after()
	{
		CUiManager.release_file( VERSION );
		
		
		menu_prefab.Delete();
		
		CUiManager.remove_prefab( this );


		return;
	}

	
	public override void create_after()
	{
		set_enable_btn_color((int)eOBJECT_ID.BTN_STORY, is_enable_story());
		set_enable_btn_color((int)eOBJECT_ID.BTN_SEARCH, is_enable_search());
		set_enable_btn_color((int)eOBJECT_ID.BTN_WANTED, is_enable_wanted());
		set_enable_btn_color((int)eOBJECT_ID.BTN_EVENT, is_enable_guerrilla_event());
		set_enable_btn_color((int)eOBJECT_ID.BTN_DANGER, is_enable_danger_zone());


	}
	
	
	public override void start_in_after()
	{


		set_enable_btn_color((int)eOBJECT_ID.BTN_STORY, is_enable_story());
		set_enable_btn_color((int)eOBJECT_ID.BTN_SEARCH, is_enable_search());
		set_enable_btn_color((int)eOBJECT_ID.BTN_WANTED, is_enable_wanted());
		set_enable_btn_color((int)eOBJECT_ID.BTN_EVENT, is_enable_guerrilla_event());
		set_enable_btn_color((int)eOBJECT_ID.BTN_DANGER, is_enable_danger_zone());

		
		return;
	}

	
	public override void update()
	{
		// The first matching tutorial step wins; each step hands different objects to the
		// tutorial.
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.STORY )
		{
			Menu.SetTutorialButton( menu_object[ (int)eOBJECT_ID.BTN_STORY ].m_obj, null );
		}
		else if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_SEL_LEFT )
		{
			//中央のマップを大きく表示する
			Menu.SetTutorialObj( menu_prefab.FindObject( "syutsuselect_map" ) );
		}
		else if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_SEL_RIGHT )
		{
			//ターゲットにマップを表示（表示非表示の問題で名前は固定にいてます。）
			Menu.SetTutorialObj( menu_object[ (int)eOBJECT_ID.BTN_STORY ].m_obj );
			// All five buttons are handed over, including event and danger buttons that were moved
			// aside.
			Menu.SetTutorialObj( menu_object[ (int)eOBJECT_ID.BTN_SEARCH ].m_obj );
			Menu.SetTutorialObj( menu_object[ (int)eOBJECT_ID.BTN_WANTED ].m_obj );
			Menu.SetTutorialObj( menu_object[ (int)eOBJECT_ID.BTN_EVENT ].m_obj );
			Menu.SetTutorialObj( menu_object[ (int)eOBJECT_ID.BTN_DANGER ].m_obj );
		}

		return;	
	}




	//==============================================================
	// メニュー内部操作
	//--------------------------------------------------------------
	private void CreateBtn( int a_id )
	{
		// _tab has _index_max (5) slots, one for each button, so each button may be added once.
		_tab[_index] = a_id;
		_index++;
		return;
	}


	/// <summary>
	/// 指定のボタンを有効または無効化する.
	/// </summary>
	/// <param name="btn_id">ボタンID.</param>
	/// <param name="b">タッチの有効無効設定.</param>
	public void set_enable_btn_touch( int btn_id, bool b )
	{
		// Touch is set apart from colour; set_enable_btn_color changes only the tint.
		menu_object[ btn_id ].SetTouchEnabled(b);
		return;
	}
	public void set_enable_btn_color(int btn_id, bool b)
	{
		// Enabled buttons get a white tint and disabled ones grey at half brightness.
		if(b)
			menu_object[ btn_id ].SetColorRGB( new UnityEngine.Color( 1,1,1,1 ) );
		if(!b)
			menu_object[ btn_id ].SetColorRGB( new UnityEngine.Color( 0.5f,0.5f,0.5f,1 ) );
	}

	/// <summary>
	/// その探索メニューが有効か
	/// </summary>
	public bool is_enable_story()
	{
		//ストーリー探索は常に有効.
		return true;
	}
	
	public bool is_enable_search()
	{
		// 探索が有効化どうか
		bool ret = Menu.IsEnableSearch();//クエストが進んでいない
		
		// Passes on Menu's answer unchanged, as is_enable_wanted does.
		return ret;
	}
	
	public bool is_enable_wanted( )
	{
		//賞金首探索
		bool ret = Menu.IsEnableWanted();//クエストが進んでいない
		return ret;
	}
	

	/// <summary>
	/// ゲリライベント有効
	/// </summary>
	/// <returns></returns>
	public bool is_enable_guerrilla_event()
	{
		//開始中のクエストをチェック
		if(UserWork.MapQuests != null){
			// Returns true at the first started quest whose category is GUERRILLA; a null
			// MapQuests gives false.
			for(int i=0 ; i<UserWork.MapQuests.Length ; i++)
			{
				QUEST_DATA temp = DATA.QUEST_DATA[UserWork.MapQuests[i].id];
				if( temp.category == (int)QUEST_CATEGO.GUERRILLA ){
					return true;
				}
			}

		}
		return false;
	}
	
	/// <summary>
	/// 非常事態イベントが有効
	/// </summary>
	/// <returns></returns>
	public bool is_enable_danger_zone()
	{
		//開始中のクエストをチェック
		if(UserWork.MapQuests != null){
			// Same scan as is_enable_guerrilla_event, but it matches the DANGEROUS category.
			for(int i=0 ; i<UserWork.MapQuests.Length ; i++)
			{
				QUEST_DATA temp = DATA.QUEST_DATA[UserWork.MapQuests[i].id];
				if( temp.category == (int)QUEST_CATEGO.DANGEROUS ){
					return true;
				}
			}
			
		}
		return false;
		

	}


}
