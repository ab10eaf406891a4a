/*
 * Runs the friend top menu on the shop_top prefab, with four icon buttons and a navi. update
 * dispatches on m_Mode. In MENU mode a released button either sets m_Cursor and mode 9 at once or,
 * for ids 1000 and 1003, starts a friend list fetch and waits in WAIT_API while the coroutine
 * decides. If the fetched list has no matching entries, a message window opens, and the matching
 * dialog mode returns to MENU once that window ends; otherwise the cursor is set and mode becomes
 * 9. Callers read the choice through get_cursor.
 */
using System.Collections;
using System.Collections.Generic;

public class CUiGarageFriendMenu : CUiPrefab
{
	/// <summary>
	/// 表示項目
	/// </summary>
	private enum eOBJECT_ID
	{
        /// <summary>
        /// Indexes menu_object, and MAX sizes that array in create.
        /// </summary>
        SHOP = 0,	    //ショップ

        MAX,			//項目の最大数
	};

    /// <summary>
    /// 表示モード
    /// </summary>
    enum eMENU_MODE
    {
        MENU,		        //通常メニュー
        DIALOG_01,          //ダイアログ01
        DIALOG_02,          //ダイアログ02
        WAIT_API,           // データ取得待ちモード
        MAX,
    };

    // ボタン
    CUiGarageShopButton[] m_Button;

    // ナビ
    CUiGarageNavi m_Navi;

    // メッセージウィンドウ
    CUiMessageWindow m_MessageWindow;
    
    /// <summary>
    /// The chosen entry equals the button id minus 1000: 1000 gives 0, 1001 gives 1, 1002 gives 2
    /// and 1003 gives 3.
    /// </summary>
    int m_Cursor;
    int m_Mode;
    /// <summary>
    /// Button id saved when a fetch starts, so All_AGAPI knows which check to run once the API
    /// returns.
    /// </summary>
    int m_btn;
    /// <summary>
    /// Loop bound for creating and releasing the buttons; it must not exceed the four names in
    /// m_btn_name_list.
    /// </summary>
    int m_num_btn = 4; // ボタン本数

    string[] m_btn_name_list = new string[]
    {
        "btn_withicon18",
        "btn_withicon19",
        "btn_withicon17",
        "btn_withicon16",
    };

    string m_tex_path = "ui_tex/tex_btn_withicon";

    #region // メソッド


    /// <summary>
    /// start_index seeds m_Cursor, which changes only when a button is chosen.
    /// </summary>
    public void initialize(int start_index = 0)
    {
        CUiManager.add_prefab(this);

        // ボタンの作成
        this.m_Button = new CUiGarageShopButton[m_num_btn];
        for( int btn = 0; btn < m_num_btn; btn++ )
        {
            this.m_Button[ btn ]  = new CUiGarageShopButton();
            this.m_Button[ btn ].initialize();
            // Each button gets the total count, its own index, its texture name and the pack path
            // that load loads.
            this.m_Button[ btn ].set_type( m_num_btn, btn, this.m_btn_name_list[btn], this.m_tex_path );
        }

        this.m_Navi = new CUiGarageNavi();
        this.m_Navi.initialize( 700 );
        this.m_Cursor = start_index;
        this.m_Mode = 0;
    }

    public override void load()
    {
        CUiManager.load_file( "shop_top" );
        CUiManager.load_file_tex_pack( this.m_tex_path );
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("shop_top");
        this.menu_prefab.FindText("text_shoptop01").SetText("ここでは、フレンド申請や確認、\r\nそして、現在のフレンドの管理などが行えます。");

	  //オブジェクト
	  this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        this.menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2( this.menu_prefab.FindObject("navi_fukidashi") );

        // フレンドの申請がない場合、申請が来ているかのボタンを押せないようにする
        if (UserWork.RentalInfo == null)
        {
            // Button 2 is disabled here at create and again in start_in_after whenever
            // UserWork.RentalInfo is null.
            this.m_Button[2].set_enable_btn_touch(false);
            this.m_Button[2].set_enable_btn_color(false);
        }
    }



    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("shop_top");
        this.menu_prefab.Delete();

        // The buttons are released before the texture pack they were given in set_type.
        for (int btn = 0; btn < m_num_btn; btn++)
        {
            this.m_Button[btn].release_after();
        }
        CUiManager.release_file_tex_pack(m_tex_path);

        this.m_Navi.release();
    }

    /// <summary>
    /// 演出開始時の処理
    /// </summary>
    public override void start_in_after()
    {
        // フレンドの申請がない場合、申請が来ているかのボタンを押せないようにする
        if (UserWork.RentalInfo == null)
        {
            this.m_Button[2].set_enable_btn_touch(false);
            this.m_Button[2].set_enable_btn_color(false);
        }
    }

    public override void update()
    {
        // WAIT_API does no work here; All_AGAPI moves the mode on when its request ends.
        switch ( this.m_Mode )
        {
            case (int)eMENU_MODE.MENU:
                this.update_menu();
                break;

            case (int)eMENU_MODE.DIALOG_01:
                this.update_dialog_01();
                break;
                
            case (int)eMENU_MODE.DIALOG_02:
                this.update_dialog_02();
                break;
                
            case (int)eMENU_MODE.WAIT_API:
                // api待ち
                break;

        }
                
    }

	public void update_menu(){

		// 0 means no button is touched, and each case acts only on release, not on press.
		switch( InputManager.GetTouchBtnId() )
		{
            case 0:
                break;
            case 1000:
                if (InputManager.IsRelease())
                {
                    // Ids 1000 and 1003 need a fresh friend list before choosing, so the request
                    // runs as a coroutine and update_menu stops running while the mode is
                    // WAIT_API.
                    GL.StartCoroutine(All_AGAPI());
                    this.m_Mode = (int)eMENU_MODE.WAIT_API;
                    this.m_btn = 1000;
                }
                
                break;
            case 1001: //  フレンド一覧
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    this.m_Cursor = 1;
                    this.mode = 9;
                }
                break;
            case 1002:
                if( InputManager.IsRelease() )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                    // The FRIEND_START sound plays right after OK, so both are triggered.
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.FRIEND_START);
                    this.m_Cursor = 2;
                    this.mode = 9;
                }
                break;
            case 1003:
                if (InputManager.IsRelease())
                {
                    GL.StartCoroutine(All_AGAPI());
                    this.m_Mode = (int)eMENU_MODE.WAIT_API;
                    this.m_btn = 1003;
                }
                break;

        }

	}

    /// <summary>
    /// フレンドがいませんウィンドウ表示更新
    /// </summary>
    public void update_dialog_01()
    {
		// m_MessageWindow is created in All_AGAPI just before this mode is entered; here it is
		// released and cleared before the return to MENU.
		if( this.m_MessageWindow.is_end() )
        {
            this.m_MessageWindow.release();
            this.m_MessageWindow = null;
            this.m_Mode = (int)eMENU_MODE.MENU;
        }
    }

    /// <summary>
    /// フレンド申請が届いていませんウィンドウ表示更新
    /// </summary>
    public void update_dialog_02()
    {
		if( this.m_MessageWindow.is_end() )
        {
            this.m_MessageWindow.release();
            this.m_MessageWindow = null;
            this.m_Mode = (int)eMENU_MODE.MENU;
        }
    }

    /// <summary>
    /// Counts UserWork.Friends entries with status 1, and an empty array gives 0; the friend
    /// release check on button 1003 uses it.
    /// </summary>
    int GET_FRIEND_NUM()
    {
        int num = 0;

        for (int friend_num = 0; friend_num < UserWork.Friends.Length; friend_num++ )
        {
            if( UserWork.Friends[friend_num].status == 1 )
            {
               num++; 
            }
        }

        return num;
    }

    /// <summary>
    /// The same count for status 3, used by the incoming request check on button 1000.
    /// </summary>
    int GET_FRIEND_REQUEST_NUM()
    {
        int num = 0;

        for (int friend_num = 0; friend_num < UserWork.Friends.Length; friend_num++)
        {
            if (UserWork.Friends[friend_num].status == 3)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// カーソルの取得
    /// </summary>
    /// <returns></returns>
    public int get_cursor()
    {
        return this.m_Cursor;
    }

    /// <summary>
    /// フレンドの一覧を取得（BaseBlock）
    /// </summary>
    /// <returns></returns>
    IEnumerator All_AGAPI()
    {
        var ctx = AGAPI.Friend.GetList();
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        // A failed request drops back to MENU with no message and no change to the cursor.
        if (ctx.result != AGAPI.APIResult.Success)
        {
            // ゲームオーバーにはならないが一旦処理中断
            m_Mode = (int)eMENU_MODE.MENU;
            yield break;
        }

        switch (m_btn)
        {
            case 1000: // フレンド登録を許可する
                // With no status 3 entries it plays the NG sound and opens a message window;
                // otherwise it plays OK, sets cursor 0 and sets mode 9.
                if (GET_FRIEND_REQUEST_NUM() == 0)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                    this.m_MessageWindow = new CUiMessageWindow();
                    this.m_MessageWindow.initialize(2, 1);
                    this.m_MessageWindow.set_text("現在、フレンド申請は届いていません。");
                    this.m_Mode = (int)eMENU_MODE.DIALOG_02;
                }
                else
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    this.m_Cursor = 0;
                    this.mode = 9;
                }
                break;
            case 1003: // フレンド解除
                // The same pattern for release: with no status 1 entries a window opens, otherwise
                // cursor 3 and mode 9 are set.
                if (GET_FRIEND_NUM() == 0)
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NG);
                    this.m_MessageWindow = new CUiMessageWindow();
                    this.m_MessageWindow.initialize(2, 1);
                    this.m_MessageWindow.set_text("現在、フレンドはいません。");
                    this.m_Mode = (int)eMENU_MODE.DIALOG_01;
                }
                else
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    this.m_Cursor = 3;
                    this.mode = 9;
                }
                break;
            // Any other saved id returns to MENU.
            default:
                this.m_Mode = (int)eMENU_MODE.MENU;
                break;
        }
    }

    #endregion
}
