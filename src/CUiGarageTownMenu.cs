
/// <summary>
/// ショップＵＩ(トップメニュー).
/// </summary>
public class CUiGarageTownMenu : CUiPrefab
{
	/// <summary>
	/// Values are indexes into m_button_name and also the codes stored in m_color and returned by
	/// get_cursor, which CUiGarageTown compares against.
	/// </summary>
	internal enum eFILE_NAME
	{
		SHOP,
		KAIZO,
		HUNT,
		FACILITY,
	};
	/// <summary>
	/// MENU takes touch input; DIALOG only waits for a message window to close.
	/// </summary>
	private enum eMENU_MODE
	{
		MENU,
		DIALOG,
		MAX,
	};

	private enum eOBJECT_ID
	{
		SHOP,
		MAX,
	};

    private CUiGarageShopButton[] m_button;		//!< ボタン.
    private CUiGarageNavi m_navi;
	private CUiMessageWindow m_message;
	private int m_cursor;
    /// <summary>
    /// Counts buttons added by set_button; it sizes m_button and bounds the setup and release
    /// loops.
    /// </summary>
    private int m_count;    // ボタン数を決める
    /// <summary>
    /// Maps a button slot to its eFILE_NAME value. Unused slots stay -1, and there is room for
    /// m_max (8) entries.
    /// </summary>
    private int[] m_color;
    private int m_state;
    private int m_max = 8;
    /// <summary>
    /// Indexed by eFILE_NAME; for example, HUNT (2) selects btn_withicon27.
    /// </summary>
    private string[] m_button_name = new string[] { "btn_withicon24", "btn_withicon25", "btn_withicon27", "btn_withicon26" };
    private string m_button_name2 = "ui_tex/tex_btn_withicon";

	public override void initialize()
	{
		CUiManager.add_prefab(this);
        
        m_count = 0;
        m_color = new int[ m_max ];
        for( int i = 0; i < m_max; ++i )
        {
            m_color[ i ] = -1;
        }
		// Call order fixes slot order, so slots 0 to 3 become SHOP, KAIZO, HUNT and FACILITY.
		// create_after, start_in_after and state_menu index buttons by these slot numbers.
		set_button( (int)eFILE_NAME.SHOP );
		set_button( (int)eFILE_NAME.KAIZO );
		set_button( (int)eFILE_NAME.HUNT );
		set_button( (int)eFILE_NAME.FACILITY );

		// ボタン設定.
		m_button = new CUiGarageShopButton[ m_count ];
		for( int i = 0; i < m_count; ++i )
		{
			int a_name_no = m_color[i];
			m_button[i] = new CUiGarageShopButton();
			m_button[i].initialize();
			// Each button gets the total count and its slot index, along with its image name and
			// the shared texture pack path.
			m_button[i].set_type( m_count, i,
				m_button_name[a_name_no], m_button_name2 );
		}
        // Slot 2 is the hunt button, so it carries the new-hunt mark computed by CUiGarageTopMenu.
        m_button[ 2 ].set_visible_mark( CUiGarageTopMenu.ChallengeHuntNewIconCheck() );
        // ナビキャラ初期化.
        m_navi = new CUiGarageNavi();
        m_navi.initialize( 701 );
    
		m_cursor = 0;
		m_state = (int)eMENU_MODE.MENU;
	}

	public override void load()
	{
		CUiManager.load_file("shop_top", null);
        // The button texture pack is loaded with the layout and released in release_after.
        CUiManager.load_file_tex_pack( m_button_name2 );
	}

	public override void create()
	{
        menu_prefab = CUiManager.create_object( "shop_top" );

		// オブジェクト.
        menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];

        menu_object[ (int)eOBJECT_ID.SHOP ] = new GameObject2( menu_prefab.FindObject( "navi_fukidashi" ) );
        Text navi_text = menu_prefab.FindText( "text_shoptop01" );
        navi_text.SetText( "ここはドゥームストーンの町です。\r\n今日は何をしますか？" );
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file( "shop_top" );

		menu_prefab.Delete();

		// ボタン
		for( int i = 0; i < m_count; ++i )
		{
			m_button[ i ].release_after();
		}
        CUiManager.release_file_tex_pack( m_button_name2 );
        m_navi.release();
	}

	public override void create_after()
	{
        // Enable colours are applied after creation and again on every in-event, so a feature
        // unlocked in between changes its button's look.
        m_button[0].set_enable_btn_color( is_enable_shop() );
        m_button[ 1 ].set_enable_btn_color( is_enable_custom() );
        m_button[ 2 ].set_enable_btn_color( is_enable_challenge() );
        m_button[ 3 ].set_enable_btn_color( is_enable_extend() );
	}

	public override void start_in_after()
	{
        m_button[ 0 ].set_enable_btn_color( is_enable_shop() );
        m_button[ 1 ].set_enable_btn_color( is_enable_custom() );
        m_button[ 2 ].set_enable_btn_color( is_enable_challenge() );
        m_button[ 3 ].set_enable_btn_color( is_enable_extend() );
	}

	public override void update()
	{
		switch( m_state )
		{
		case (int)eMENU_MODE.MENU:		state_menu();	break;
		case (int)eMENU_MODE.DIALOG:	state_dialog();	break;
		}
	}
	private void state_menu()
	{
		// チュートリアル.
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.TOWN_SHOP )
		{
			// While a town tutorial step is active, the matching slot's update_tutorial runs, and
			// a true result clears the step to NONE. There is no branch for the hunt button.
			if( m_button[0].update_tutorial() )
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			}
		}
		else if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.TOWN_KAIZO )
		{
			if( m_button[1].update_tutorial() )
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			}
		}
		else if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.TOWN_FACILITY )
		{
			if( m_button[3].update_tutorial() )
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			}
		}
        // 決定処理.
        int btn = InputManager.GetTouchBtnId(false);
        // Touch ids 1000 to 1003 stand for slots 0 to 3, and each acts only on release. m_cursor
        // records the slot that CUiGarageTown later reads through get_cursor.
        switch (btn)
        {
			case 0:	// そのままでOK
				break;
            
            // ショップ.
            case 1000:
                if (InputManager.IsRelease())
                {
					// Shop is always enabled, so this branch has no refusal dialog.
					if( is_enable_shop() )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						m_cursor = 0;
						mode = (int)MODE.END;
					}
			    }
                break;
                
            // カスタム.
            case 1001:
                if (InputManager.IsRelease())
                {
					if( is_enable_custom() )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						m_cursor = 1;
						mode = (int)MODE.END;
					}
					else
					{
						// A disabled feature plays the NG sound and opens a message. DIALOG state
						// then stops touch handling until the window closes.
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
						m_message = new CUiMessageWindow();
						m_message.initialize( 2, 1, LAYER.DIALOG );
						m_message.set_text( "改造屋利用不可" );
						m_state = (int)eMENU_MODE.DIALOG;
					}
                }
                break;
        
            // ミッション.
            case 1002:
                if ( InputManager.IsRelease() )
                {
					if( is_enable_challenge() )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						m_cursor = 2;
						mode = (int)MODE.END;
					}
					else
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
						m_message = new CUiMessageWindow();
						m_message.initialize( 2, 1, LAYER.DIALOG );
						m_message.set_text( "ユーザークラス「６」になると\r\n使用可能になります。" );
						m_state = (int)eMENU_MODE.DIALOG;
					}
				}
                break;

            // 施設.
            case 1003:
                if (InputManager.IsRelease())
                {
					if( is_enable_extend() )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						m_cursor = 3;
						mode = (int)MODE.END;
					}
					else
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
						m_message = new CUiMessageWindow();
						m_message.initialize( 2, 1, LAYER.DIALOG );
						m_message.set_text( "ユーザークラス「１０」になると\r\n使用可能になります。" );
						m_state = (int)eMENU_MODE.DIALOG;
					}
                }
                break;
		}
	}

	private void state_dialog()
	{
		// The window is released and nulled before returning to MENU, so the next refusal creates
		// a new one.
		if( m_message.is_end() )
		{
			m_message.release();
			m_message = null;
			m_state = (int)eMENU_MODE.MENU;
		}
	}


    private void set_button(int a_color )
    {
        // Appends at m_count, so slot order follows call order.
        m_color[m_count] = a_color;
        ++m_count;
    }
    
    bool is_enable_shop()
    {
        return true;
    }
    
    bool is_enable_custom()
    {
        // Availability of custom, challenge and extend comes from Menu; shop has no such check.
        return Menu.IsEnableCustom();
    }
    
    bool is_enable_challenge()
    {
        return Menu.IsEnableChallenge();
    }

	bool is_enable_extend()
	{
		return Menu.IsEnableExtend();
	}

	// 選択されたボタンの種類
	public int get_cursor()
	{
		// Translates the chosen slot to its eFILE_NAME value; for example, m_cursor 3 gives
		// m_color[3], which is FACILITY (3).
		return m_color[m_cursor];
	}
}
