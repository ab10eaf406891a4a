/*
 * Drives a garage panel for picking one part for a tank: a scrolling parts list with up to four
 * tabs (weapon, chassis, engine or control unit), a marker on the part the tank already holds,
 * numbered icons on chosen rows, and one action button. The caller calls initialize, then the
 * setters (set_type, set_tank_equip_ana, set_base_parts_serial_id, set_init_select_item), and only
 * then lets load and create run, because initialize resets those fields and create reads them.
 * create builds the scroll and fills m_list with the serial IDs of the current tab's rows. update
 * reloads m_list whenever a tab is tapped, so a row index from get_select_id always maps to a
 * serial through get_select_serial_id for the tab on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageKurumaEquipR2 : CUiPrefab
{
	/// <summary>
	/// The order matches the m_type cases used in create and start_in_before (0 weapon, 1 chassis,
	/// 2 engine, 3 control unit), but the code compares m_type against plain ints.
	/// </summary>
	public	enum				TYPE
	{
		WEAPON,
		SHASI,
		ENGINE,
		CUNIT,
	}

	/// <summary>
	/// start_in_before compares m_btn_type against these values to choose which face the action
	/// button shows.
	/// </summary>
	public	enum				BTN_TYPE
	{
		OFF,		// 解除
		SELECT_END,	// 選択完了
		CHECK,		// 装着確認
	}

    // ローカルでのオブジェクト管理用ＩＤ
    private enum eOBJECT_ID
    {
        /// <summary>
        /// Each value is an index into menu_object, so TAB_01 to TAB_04 are slots 6 to 9; the
        /// set_tab_* methods index those slots by number.
        /// </summary>
        WINDOW,
        BTN,
        TAB_TXT01,// パーツの種類のテキスト
        TAB_TXT02,// パーツの種類のテキスト
        TAB_TXT03,// パーツの種類のテキスト
        TAB_TXT04,// パーツの種類のテキスト
        TAB_01,
        TAB_02,
        TAB_03,
        TAB_04,

        MAX,
    }

	/// <summary>
	/// Serial IDs of the parts in the current tab, in row order; it is null until create, or until
	/// set_tab_weapon adds the weapon tabs.
	/// </summary>
	List<int>				m_list;

	int						m_type;				// 戦車装備-ランチャーを開けたタブの種類
	/// <summary>
	/// -1 means no row has been reported yet; it is reset on every tab change and sort, so
	/// get_select_id can report the same row again.
	/// </summary>
	int						m_prev_id;			// 以前リストをを押した位置（前回値）
	int						m_btn_type;			// ボタンの状態

	// 装着確認用
	int						m_serial_tank;
	/// <summary>
	/// Slot number on the tank; the weapon tab code subtracts 5 to get the index it passes to
	/// GetAnaType.
	/// </summary>
	int						m_tank_ana;
	/// <summary>
	/// Frame counter for the blinking marker on the equipped base part; it runs from 0 to 59 and
	/// then wraps.
	/// </summary>
	int						m_equip_check_count;
	/// <summary>
	/// Holds one serial ID per icon number; -1 or any value ≤ 0 marks an empty number. The array
	/// length, set by set_init_select_item, sets how many numbers exist.
	/// </summary>
	int[]					m_select_item;
	/// <summary>
	/// True when set_base_parts_serial_id finds the base part equipped; update blinks its marker
	/// only in that case.
	/// </summary>
	bool					m_equip_base = false;
	bool					m_kurumabuki;

	/// <summary>
	/// -1 means no base part; only values above 0 are looked up in the scroll.
	/// </summary>
	private int				m_base_parts_serial_id;
	/// <summary>
	/// Kept so that a call to set_button_enable made before create still takes effect when create
	/// and start_in_after apply it.
	/// </summary>
	private bool			m_button_enable = true;

	Text					m_list_soto_text;

	//--------------------
	// 初期化
	//--------------------
	public	void			initialize( bool is_kurumabuki = false )
	{
		// Registers with the UI manager and clears all state, so any setter called earlier is
		// lost.
		CUiManager.add_prefab( this );

		m_list = null;
		m_prev_id = -1;
		m_type = 0;
		m_btn_type = 0;

		m_equip_check_count = 0;
        m_base_parts_serial_id = -1;
        m_serial_tank = -1;
        m_tank_ana = -1;
        
        m_kurumabuki = is_kurumabuki;
	}

	//--------------------
	// 内部モデル作成（非同期）
	//--------------------
	public override void	load()
	{
        if (m_kurumabuki)
        {
    		// The red layout is chosen by m_kurumabuki; create and release_after pick the file
    		// name the same way, so the flag has to stay unchanged from load to release.
    		CUiManager.load_file( "list_kurumabuki_area_red", null );
        }
        else 
        {
    		CUiManager.load_file( "list_kurumabuki_area", null );    
        }
		CUiManager.load_file( "list_cursor02", null );
        CUiManager.load_file("list_kuruma02_list", null);

        // アイコン
        load_icon();
        
	}

	//--------------------
	// 生成
	//--------------------
	public override void	create()
	{
        if (m_kurumabuki)
        {
    		menu_prefab = CUiManager.create_object( "list_kurumabuki_area_red" );
        }
        else 
        {
            menu_prefab = CUiManager.create_object("list_kurumabuki_area");
        }


        // オブジェクトテーブルの作成
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // オブジェクトID/オブジェクト名　の対応表
        FindList[] _table = 
        {
            // ウィンドウ
            new FindList( (int)eOBJECT_ID.WINDOW ,  "list_listarea"),            
            // 決定ボタン
            new FindList( (int)eOBJECT_ID.BTN , "btn_1C_souhazu"),
            new FindList( (int)eOBJECT_ID.TAB_TXT01 , "text_partsname01"),
            new FindList( (int)eOBJECT_ID.TAB_TXT02 , "text_partsname02"),
            new FindList( (int)eOBJECT_ID.TAB_TXT03 , "text_partsname03"),
            new FindList( (int)eOBJECT_ID.TAB_TXT04 , "text_partsname04"),
            new FindList( (int)eOBJECT_ID.TAB_01 , "btn_list_tab01"),
            new FindList( (int)eOBJECT_ID.TAB_02 , "btn_list_tab02"),
            new FindList( (int)eOBJECT_ID.TAB_03 , "btn_list_tab03"),
            new FindList( (int)eOBJECT_ID.TAB_04 , "btn_list_tab04"),                        
        };

        // Looks up each named child under the prefab and stores it in the menu_object slot given
        // by its ID.
        FindList.Set(menu_prefab, ref menu_object, _table);

		// スクロールの作成
		scroll = new CUiScroll();
        // The tank serial is passed to the scroll here, so set_tank_equip_ana must already have
        // run.
        scroll.initialize( eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100, m_serial_tank );

        // ソート表示用テキスト
        m_list_soto_text = Text.Find(this.menu_prefab, "text_list_soto");

		// The weapon case's tabs depend on the tank's slot types: set_tab_weapon adds them and
		// fills m_list, here already, as the list reports its row from now on.
		switch( m_type )
		{
		// The three non-weapon types each get a single tab and its parts list.
		case 0:
			set_tab_weapon();
			break;
		case 1:
			m_list = CUiScroll.get_parts_list( eTAB_ID.TAB_CHASSIS );
			scroll.add_tab( eTAB_ID.TAB_CHASSIS );
			break;
		case 2:
			m_list = CUiScroll.get_parts_list( eTAB_ID.TAB_ENGINE );
			scroll.add_tab( eTAB_ID.TAB_ENGINE );
			break;
		case 3:
			m_list = CUiScroll.get_parts_list( eTAB_ID.TAB_CUNIT );
			scroll.add_tab( eTAB_ID.TAB_CUNIT );
			break;
		}

		scroll.set_scroll_rest( 578, 174, 1124, 530 );

		// すでに装着してるアイテムはアクティブにしておく
        if (!m_equip_base)
        {
            // When the base part is not equipped, its row's marker is shown once as a still image
            // at UV (2,0). When it is equipped, update makes the marker blink.
            if (m_base_parts_serial_id > 0)
            {
                UnityEngine.GameObject go = scroll.get_scroll_item_serial(m_base_parts_serial_id).FindObject("list_select");
                if (go != null)
                {
                    GameObject2 hoge = new GameObject2(go);
                    hoge.SetVisible(true, false);
                    hoge.SetUV(2, 0);
                }
            }
        }
        else 
        {
            if (m_base_parts_serial_id > 0)
            {
                GameObject2 go = scroll.get_scroll_item_serial(m_base_parts_serial_id);
                if (go == null)
                {
                    // The equipped base part has no row in this list, so its state is cleared and
                    // update's blink skips it.
                    m_equip_base = false;
                    m_base_parts_serial_id = -1;
                }
            }
        }

        // Applies the stored enable state now that menu_object exists.
        set_button_enable(m_button_enable);
	}

	//--------------------
	// データ破棄
	//--------------------
	public override void	release_after()
	{
		CUiManager.remove_prefab( this );

        if (m_kurumabuki)
        {
    		CUiManager.release_file( "list_kurumabuki_area_red" );
        }
        else 
        {
    		CUiManager.release_file( "list_kurumabuki_area" );    
        }

		CUiManager.release_file( "list_cursor02" );        
        CUiManager.release_file("list_kuruma02_list");

        // アイコン
        release_icon();

		menu_prefab.Delete();
        scroll.release();
	}
    
	//--------------------
	// 初期化後の開始関数
	//--------------------
	public	override void start_in_before()
	{
		// Reapplies the tab labels and enabled tabs; set_tab_weapon adds tabs only when the scroll
		// has none, so calling it again does not add them twice.
		switch( m_type )
		{
		case 0:	set_tab_weapon();	break;
		case 1:	set_tab_syasi();	break;
		case 2:	set_tab_engine();	break;
		case 3:	set_tab_cunit();	break;
		}

        // ボタンのタイプで状態変化
        if (m_btn_type == (int)BTN_TYPE.OFF)
        {
            set_button_equip_off();
        }
        if (m_btn_type == (int)BTN_TYPE.SELECT_END)
        {
            set_button_select_end();
        }
        if (m_btn_type == (int)BTN_TYPE.CHECK)
        {
            set_button_equip_check();
        }
	}

	//--------------------
	// 開始（表示）
	//--------------------
	public	override void start_in_after()
	{
		switch( m_type )
		{
		case 0:	set_tab_weapon();	break;
		case 1:	set_tab_syasi();	break;
		case 2:	set_tab_engine();	break;
		case 3:	set_tab_cunit();	break;
		}

		// アイコンを復帰させます
		re_set_select_item_icon();

		scroll.set_current_tab( 0 );

        set_button_enable(m_button_enable);
	}

	//--------------------
	// 毎フレーム
	//--------------------
	public override void	update()
	{
		// update can be called before create has built the prefab, so it does nothing until then.
		if( menu_prefab == null )
		{
			return;
		}

		// チュートリアル用のスクロール管理
		if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL)
		{
			Menu.SetTutorialScroll(scroll.get_list_area(), scroll.get_camera());
		}

		bool	f = false;

		// 自身のパーツが装着されているとき攻勢更新
		if( m_equip_base )
		{
			if( m_equip_check_count == 0 )
			{
                GameObject2 _go = scroll.get_scroll_item_serial(m_base_parts_serial_id);
                if (_go != null)
                {
                    UnityEngine.GameObject	sel_container = _go.FindObject("list_select");
                    if (sel_container != null)
                    {
                        GameObject2	sel = new GameObject2( sel_container );
                        sel.SetUV( 1, 0 );
                    }
                }
			}
			else if( m_equip_check_count == 30 )
			{
				// Like frame 0, this skips the update when the row is not in the current list.
				GameObject2 _go = scroll.get_scroll_item_serial(m_base_parts_serial_id);
				if (_go != null)
				{
					GameObject2	sel = new GameObject2( _go.FindObject("list_select") );
					sel.SetUV( 2, 0 );
				}
			}
			m_equip_check_count ++;
			if( m_equip_check_count >= 60 )
			{
				m_equip_check_count = 0;
			}
		}

		// タッチボタンを取得する
		switch( InputManager.GetTouchBtnId( false ) )
		{
		// Touch IDs 47 to 50 are the four tab buttons and select tabs 0 to 3. On release, the row
		// selection is cleared and m_list is reloaded, so row indexes refer to the new tab; if
		// push_tab_0N returns true, the icons are redrawn below.
		case 47:
			// タブ1
			if( InputManager.IsRelease( true ) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 0 );
				if( scroll.push_tab_01( false ) )
				{
					f = true;
				}
				m_prev_id = -1;
				re_get_parts_list();
			}
			break;

		case 48:
			// タブ2
			if( InputManager.IsRelease( true ) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 1 );
				if( scroll.push_tab_02( false ) )
				{
					f = true;
				}
				m_prev_id = -1;
				re_get_parts_list();
			}
			break;

		case 49:
			// タブ3
			if( InputManager.IsRelease( true ) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 2 );
				if( scroll.push_tab_03( false ) )
				{
					f = true;
				}
				m_prev_id = -1;
				re_get_parts_list();
			}
			break;

		case 50:
			// タブ4
			if( InputManager.IsRelease( true ) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				scroll.set_current_tab( 3 );
				if( scroll.push_tab_04( false ) )
				{
					f = true;
				}
				m_prev_id = -1;
				re_get_parts_list();
			}
			break;
		}

		// スクロールアイテム装着時はアイコン更新
		if( f )
		{
			re_set_select_item_icon();
		}
	}

	// 表示タイプ
	public void	set_type( int type )
	{
		// Must be set between initialize and create. Values 0 to 3 follow TYPE; any other value
		// adds no tab and leaves m_list null.
		m_type = type;
	}

	// ボタンの表示タイプ
	public void set_btn_type( int type )
	{
		m_btn_type = type;
	}

	// 「解除」ボタンにする
	public void	set_button_equip_off()
	{
		menu_object[(int)eOBJECT_ID.BTN].SetUV( 0, 0 );
	}

	// 「選択完了」ボタンにする
	public void	set_button_select_end()
	{
		menu_object[(int)eOBJECT_ID.BTN].SetUV( 0, -4 );
	}

	// 「装着確認」ボタンにする
	public void	set_button_equip_check()
	{
		menu_object[(int)eOBJECT_ID.BTN].SetUV( 0, -5 );
	}

	// 戦車装備-ランチャーを開けた時のタブ
	public void set_tab_weapon()
	{
		// Tabs are built only once, while the scroll is empty. With a tank set, tabs 2 to 4 get
		// the cannon, machine-gun or SE tab when the slot takes that type, and TAB_DUMMY
		// otherwise, so each tab index keeps the same meaning. With no tank, all three tabs are
		// added.
		if( scroll.GetTabNum == 0 )
		{
			scroll.add_tab( eTAB_ID.TAB_HEIKI );
            if (m_serial_tank >= 0)
            {
                
                valnetor.GDTank tank = new valnetor.GDTank(m_serial_tank);
                // For example, m_tank_ana 7 gives slot index 2.
                int i = m_tank_ana - 5;

                if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_TAIHOU) == valnetor.ST_ANA_TYPE.ST_ANA_TAIHO)
                {
                    Debug.Log("大砲装備化");
                    scroll.add_tab(eTAB_ID.TAB_TAIHOU);
                }
                else
                {
                    scroll.add_tab(eTAB_ID.TAB_DUMMY);
                }
                if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_KIJUU) == valnetor.ST_ANA_TYPE.ST_ANA_KIJYU)
                {
                    Debug.Log("機銃装備化");
                    scroll.add_tab(eTAB_ID.TAB_KIJUU);
                }
                else
                {
                    scroll.add_tab(eTAB_ID.TAB_DUMMY);
                }
                if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_SE) == valnetor.ST_ANA_TYPE.ST_ANA_SE)
                {
                    Debug.Log("SE装備化");
                    scroll.add_tab(eTAB_ID.TAB_SE);
                }
                else
                {
                    scroll.add_tab(eTAB_ID.TAB_DUMMY);
                }

                // On the weapon tab with a tank set, this overload takes the scroll as an
                // argument.
                m_list = CUiScroll.get_parts_list(eTAB_ID.TAB_HEIKI, scroll);
            }
            else
            {
                m_list = CUiScroll.get_parts_list(eTAB_ID.TAB_HEIKI);
			    scroll.add_tab( eTAB_ID.TAB_TAIHOU );
			    scroll.add_tab( eTAB_ID.TAB_KIJUU );
			    scroll.add_tab( eTAB_ID.TAB_SE );
            }
		}
		// Selects the first tab every time the weapon layout is applied.
		scroll.push_tab_01( true );

		menu_object[(int)eOBJECT_ID.TAB_TXT01].SetUV( 0, 0 );
		menu_object[(int)eOBJECT_ID.TAB_TXT02].SetUV( 0, 0 );
		menu_object[(int)eOBJECT_ID.TAB_TXT03].SetUV( 0, 0 );
		menu_object[(int)eOBJECT_ID.TAB_TXT04].SetUV( 0, 0 );
		// Slots 6 to 9 are TAB_01 to TAB_04; every weapon tab is enabled first, and the checks
		// below then disable the ones that don't apply.
		set_enable_button( menu_object[6], true );
		set_enable_button( menu_object[6], true );
		set_enable_button( menu_object[7], true );
		set_enable_button( menu_object[8], true );
		set_enable_button( menu_object[9], true );

        // 選択可能時には通常表示
        if (m_serial_tank >= 0)
        {
            valnetor.GDTank tank = new valnetor.GDTank(m_serial_tank);
            int i = m_tank_ana - 5;

            if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_TAIHOU) != valnetor.ST_ANA_TYPE.ST_ANA_TAIHO)
            {
                menu_object[(int)eOBJECT_ID.TAB_TXT02].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_02].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_02].SetTouchEnabled( false );
            }
            if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_KIJUU) != valnetor.ST_ANA_TYPE.ST_ANA_KIJYU)
            {
                menu_object[(int)eOBJECT_ID.TAB_TXT03].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_03].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_03].SetTouchEnabled( false );
            }
            if (tank.GetAnaType(i, ITEM_CATEGO.CATEGO_T_SE) != valnetor.ST_ANA_TYPE.ST_ANA_SE)
            {
                menu_object[(int)eOBJECT_ID.TAB_TXT04].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_04].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f ) );
                menu_object[(int)eOBJECT_ID.TAB_04].SetTouchEnabled( false );
            }
        }

        // Shows the active sort for the weapon list in the sort label.
        m_list_soto_text.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_HEIKI));
	}

	// シャーシを開けた時のタブ
	public void set_tab_syasi()
	{
		scroll.push_tab_01( true );

		// The label UV row follows the part type (0 weapon, 1 chassis, 2 engine, 3 control unit);
		// only the first tab is usable for non-weapon types.
		menu_object[(int)eOBJECT_ID.TAB_TXT01].SetUV( 0, 1 );
		menu_object[(int)eOBJECT_ID.TAB_TXT02].SetUV( 0, 1 );
		menu_object[(int)eOBJECT_ID.TAB_TXT03].SetUV( 0, 1 );
		menu_object[(int)eOBJECT_ID.TAB_TXT04].SetUV( 0, 1 );
		set_enable_button( menu_object[6], true );
		set_enable_button( menu_object[7], false );
		set_enable_button( menu_object[8], false );
		set_enable_button( menu_object[9], false );

        m_list_soto_text.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CHASSIS));
	}

	// エンジンを開けた時のタブ
	public void set_tab_engine()
	{
		scroll.push_tab_01( true );

		menu_object[(int)eOBJECT_ID.TAB_TXT01].SetUV( 0, 2 );
		menu_object[(int)eOBJECT_ID.TAB_TXT02].SetUV( 0, 2 );
		menu_object[(int)eOBJECT_ID.TAB_TXT03].SetUV( 0, 2 );
		menu_object[(int)eOBJECT_ID.TAB_TXT04].SetUV( 0, 2 );
		set_enable_button( menu_object[6], true );
		set_enable_button( menu_object[7], false );
		set_enable_button( menu_object[8], false );
		set_enable_button( menu_object[9], false );

        m_list_soto_text.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_ENGINE));
	}

	// 制御ユニットを開いた時のタブ
	public void set_tab_cunit()
	{
		scroll.push_tab_01( true );

		menu_object[(int)eOBJECT_ID.TAB_TXT01].SetUV( 0, 3 );
		menu_object[(int)eOBJECT_ID.TAB_TXT02].SetUV( 0, 3 );
		menu_object[(int)eOBJECT_ID.TAB_TXT03].SetUV( 0, 3 );
		menu_object[(int)eOBJECT_ID.TAB_TXT04].SetUV( 0, 3 );
		set_enable_button( menu_object[6], true );
		set_enable_button( menu_object[7], false );
		set_enable_button( menu_object[8], false );
		set_enable_button( menu_object[9], false );

        m_list_soto_text.SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_CUNIT));
	}

    /// <summary>
    /// ソート
    /// </summary>
    /// <param name="options">オプション</param>
    /// <param name="state">状態</param>
    public void sort_scroll_list( int[] options, bool[] state )
    {
        // Sorting changes the row order, so m_list is read again and the remembered row index is
        // dropped.
        scroll.sort_parts(options, state);
		re_get_parts_list();
		m_prev_id = -1;

        // The label shows the sort for whichever tab is current, not for the type this panel
        // opened with.
        m_list_soto_text.SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
    }

    public void set_init_select_item(int[] target)
    {
        // Copies the caller's array, so later changes to it do not affect the icons shown.
        m_select_item = new int[target.Length];

        // シリアルIDを入れる
        for (int i = 0, length = target.Length; i < length; ++i)
        {
            m_select_item[i] = target[i];
        }
    }

	// 装着基準のパーツのIDを入れる（戦車側のパーツ。パーツ入手画面では常に-1）
	public void	set_base_parts_serial_id( int s )
	{
        // For IDs of 0 or below, m_equip_base keeps its previous value; only a positive ID is
        // checked for being equipped.
        m_base_parts_serial_id = s;
        if (m_base_parts_serial_id > 0)
        {
            bool b = UserWork.QueryPartsEqip(s, -1);
            if (b)
            {
                m_equip_base = true;
            }
            else
            {
                m_equip_base = false;
            }
        }
        
	}
    
    public void set_tank_equip_ana(int serial, int ana)
    {
        // A serial below 0 means no tank; this must be set before create, which passes the serial
        // to the scroll and chooses the weapon tabs from it.
        m_serial_tank = serial;
        m_tank_ana = ana;
    }

	// 選択アイテムにアイコンをつける（番号、シリアルId）
	public void	set_select_item_icon( int no, int id )
	{
        // An id below 1 removes icon number no: it hides that row's marker and stores -1.
        // Otherwise the marker on the row with serial id shows icon cell (no % 4, 2 + no / 4); for
        // example, no 5 gives cell (1, 3). Both paths need set_init_select_item to have run.
        if (id < 1)
        {
            if (no >= 0)
            {
                // 削除

                if (m_select_item[no] != -1)
                {
                    GameObject2 icon = new GameObject2(scroll.get_scroll_item_serial(m_select_item[no]).FindObject("list_select"));
                    icon.SetVisible(false, false);
                    m_select_item[no] = -1;
                }
            }
            return;
        }

        // 追加
        {
            GameObject2 icon = new GameObject2(scroll.get_scroll_item_serial(id).FindObject("list_select"));

            if (no >= 0)
            {
                icon.SetVisible(true, false);
                icon.SetUV(no % 4, 2 + no / 4);
                m_select_item[no] = id;
            }
        }
	}

	// すでに選択してるアイテムにアイコンを復帰させる
	public void re_set_select_item_icon()
	{
		// Has nothing to restore until set_init_select_item has run.
		if( m_select_item == null )
		{
			return;
		}

		// First hides every row's marker, then shows them again in order: parts already equipped,
		// the unequipped base part, and then the numbered icons, which are drawn last and so set
		// the final image.
		for( int i=0, j=scroll.get_max_list(); i<j; i++ )
		{
			GameObject2	icon = new GameObject2( scroll.get_list_object( i ).FindObject( "list_select" ) );
			icon.SetVisible( false, false );
		}

		for( int i=0, j=scroll.get_max_list(); i<j; i++ )
		{
			// A negative active ID means the visible row has no list entry.
			int act_no = scroll.get_active_id(i);
			if( act_no < 0 )
			{
				continue;
			}
			int id = get_select_serial_id( act_no );
            bool r = UserWork.QueryPartsEqip(id);
			if( r )
			{
				GameObject2	item = scroll.get_scroll_item_serial( id );
				if( item != null )
				{
					GameObject2	icon = new GameObject2( item.FindObject( "list_select" ) );
					if( icon != null )
					{
						icon.SetVisible( true, false );
					}
				}
			}
		}

        if (!m_equip_base)
        {
            if (m_base_parts_serial_id > 0)
            {
                GameObject2 go = scroll.get_scroll_item_serial(m_base_parts_serial_id);
                // The base part marker is shown only if its row is visible.
                if (go.GetVisible())
                {
                    GameObject2 icon = new GameObject2(go.FindObject("list_select"));
                    icon.SetVisible(true, false);
                }
            }
        }

        // Only positive serials count as chosen; rows that are hidden or absent are skipped.
        for( int i=0, j=m_select_item.Length; i<j; i++ )
		{
            if (m_select_item[i] > 0)
            {
				GameObject2	item = scroll.get_scroll_item_serial( m_select_item[i] );
				if( item != null && item.GetVisible() )
				{
					GameObject2	icon = new GameObject2( item.FindObject( "list_select" ) );
					icon.SetVisible( true, false );
					icon.SetUV( i % 4, 2 + i / 4 );
				}
            }
		}
	}

	// 選択したアイテムのIDを返す
	public int get_select_id()
	{
		// Reports a row index only when the selection changes. While the same row stays selected
		// it returns -1, until another row is picked or m_prev_id is reset.
		if( is_create() )
		{
			int		t = scroll.get_select_id();
			if( t >= 0 && t != m_prev_id )
			{
				m_prev_id = t;
				return	m_prev_id;
			}
		}
		return -1;
	}

	// 最後に選択したIDを返す
	public int get_prev_select_id()
	{
		return	m_prev_id;
	}
    
    public void re_get_parts_list()
    {
        // The tank-specific weapon list is used only on the weapon tab with a tank set; every
        // other case uses the plain list for the current tab.
        if (m_serial_tank >= 0 && scroll.GetCurrentTab == eTAB_ID.TAB_HEIKI)
        {
            m_list = CUiScroll.get_parts_list(eTAB_ID.TAB_HEIKI, scroll);
        }
        else
        {
            m_list = CUiScroll.get_parts_list(scroll.GetCurrentTab);
        }
    }

	// 選択したアイテムの、シリアルIDを返す
	public int get_select_serial_id()
	{
		return get_select_serial_id( m_prev_id );
	}
	// IDを渡し、シリアルIDを返す（エラー時は-1）
	public int	get_select_serial_id( int act_no )
	{
		// Indexes outside m_list give -1; for example, m_prev_id -1 returns -1.
		if( act_no >= 0 && act_no < m_list.Count )
		{
			return m_list[ act_no ];
		}

		return -1;
	}

	/// <summary>
	/// These four texture packs must match the four names in release_icon.
	/// </summary>
	private void load_icon()
	{
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chassis" );
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_cunit" );
		CUiManager.load_file_tex_pack( "ui_tex/tex_icon_engine" );
        CUiManager.load_file_tex_pack("ui_tex/tex_icon_parts");
	}

	private void release_icon()
	{
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chassis" );
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_cunit" );
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_engine" );
		CUiManager.release_file_tex_pack( "ui_tex/tex_icon_parts" );
	}

	/// <summary>
	/// ボタンを押下可能にする（Enable / Disable を外部クラスから行う用）
	/// </summary>
	/// <param name="b">押下可能にする(true) / 押せないようにする(false)</param>
	internal void set_button_enable(bool b)
	{
		// The value is stored before the null check, so a call made before create is kept and
		// applied when create runs; a disabled button is drawn gray.
		m_button_enable = b;

		if (menu_object == null || menu_object[(int)eOBJECT_ID.BTN] == null)
		{
			return;
		}

		menu_object[(int)eOBJECT_ID.BTN].SetTouchEnabled(b);
		menu_object[(int)eOBJECT_ID.BTN].SetColorRGB(b ? Color.white : Color.gray);
	}
}
