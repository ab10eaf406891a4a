/*
 * Three small CUiPrefab panels that use the same lifecycle: initialize registers the panel with
 * CUiManager, load requests its files, create builds the prefab and binds named children, the
 * start_in_* methods refresh the display, and release_after unregisters the panel and frees its
 * files. CUiGarageKurumaEquipR3 lists a tank's equipment slots and draws in red the slot names
 * that differ from a base tank. CUiGarageKurumaStateIcon shows up to three condition icons and a
 * team icon for one tank. CUiGarageKurumaTab enables either the equip tab or the compose tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valnetor;


public class CUiGarageKurumaEquipR3 : CUiPrefab
{
    // ローカルでのオブジェクト管理用ＩＤ
    private enum eOBJECT_ID
    {
        WINDOW,

        MAX,
    }

	/// <summary>
	/// Stored so that create can replay set_tank_id once the prefab exists; -1 means unset.
	/// </summary>
	int						m_now_tank_id = -1;
	int						m_base_tank_id = -1;

	//--------------------
	// 初期化
	//--------------------
	public override void	initialize()
	{
		CUiManager.add_prefab( this );
	}

	//--------------------
	// 内部モデル作成（非同期）
	//--------------------
	public override void	load()
	{
		CUiManager.load_file( "list_kurumasouhen01_area", null );
		CUiManager.load_file( "list_cursor01", null );
        CUiManager.load_file("list_kuruma01_list", null);
	}

	//--------------------
	// オブジェクト生成
	//--------------------
	public override void	create()
	{
		menu_prefab = CUiManager.create_object( "list_kurumasouhen01_area" );

        // オブジェクトテーブルの作成
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));

		// Calls made before create only stored the IDs, so the list is built here with them.
		set_tank_id( m_now_tank_id, m_base_tank_id );
	}

	//--------------------
	// 開始（表示）
	//--------------------
	public	override void	start_in_after()
	{
		set_tab( 0 );
	}

	//--------------------
	// データ破棄
	//--------------------
	public override void	release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "list_kurumasouhen01_area" );
        
		menu_prefab.Delete();
        scroll.release();
	}

	// 車体装備を補正表示させる
	public void	set_tank_id( int now_tank, int base_tank )
	{
		m_now_tank_id = now_tank;
		m_base_tank_id = base_tank;

		// まだ未作成（作成后の処理でもう一度よばれる）
		if( menu_prefab != null )
		{
			int	item_no = 0;
			if( scroll != null )
			{
				item_no = scroll.get_select_item();
				scroll.release();
			}
			scroll = new CUiScroll();
			scroll.initialize( eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, m_now_tank_id );
			scroll.set_list_touch_enable( get_enable_scroll_button() );
			scroll.set_scroll_rest( 579, 173, 1122, 581 );
			scroll.set_cursor( item_no );

			valnetor.GDTank	target = new valnetor.GDTank( m_now_tank_id );
            
            int index = 0;
			// Goes through the 11 equipment slots, skipping those this tank lacks, so index
			// follows the scroll's row order. Slot 2 appears only when CUnitFlag is nonzero, slot
			// 4 only when EngineFlag is nonzero, and slots 5 and up only while i - 5 < para3[0];
			// for example, para3[0] of 2 keeps slots 5 and 6.
			for( int i=0; i<11; i++ )
			{
				switch( i )
				{
				case 0:					// フレーム
					break;
				case 1:					// エンジン
					break;
				case 2:					// 砲制御ユニット
					if( target.soubi_parts[0].CUnitFlag == 0 )
					{
						continue;
					}
					break;
				case 3:					// 副発電機
					break;
				case 4:					// 補助燃料
					if( target.soubi_parts[0].EngineFlag == 0 )
					{
						continue;
					}
					break;
				default:
					if( i - 5 >= target.soubi_parts[0].para3[0] )
					{
						continue;
					}
					break;
				}

				// A slot whose equipment differs between the two tanks gets its part name drawn in
				// red.
				if( UserWork.GetTank( m_now_tank_id ).soubi[i] != UserWork.GetTank( m_base_tank_id ).soubi[i] )
				{
					if( index >= scroll.get_max_list() )
					{
						// This break leaves the slot loop, not the switch, so no slot is colored
						// past the last row of the scroll.
						break;
					}
					// 色をかえる
					GameObject2		item = scroll.get_list_object( index );
					Text.Find( item, "list04_sobinowpartsname" ).SetColor( Color.red, -1 );
				}
				index ++;
			}
		}
	}

	// タブの変更
	public void	set_tab( int page )
	{
		// The tab at index page gets animation clip "003" and the others "002"; if any tab object
		// is missing, the method stops at that point.
		string[]	page_text =
		{
			"btn_list_tab01",
			"btn_list_tab02",
		};

		for( int i=0; i<page_text.Length; i++ )
		{
			GameObject	ore_tab = menu_prefab.FindObject( page_text[i] );
			if( ore_tab == null )
			{
				return;
			}

			GameObject2	tab = new GameObject2( ore_tab );
			if( i == page )
			{
				tab.SetAnimClip( "003", true );
			}
			else
			{
				tab.SetAnimClip( "002", true );
			}
		}
	}

	// スクロールで選ばれたIDを返す
	public int	get_select_id()
	{
		// Gives the scroll's selection only after create; before that it returns -1.
		if( is_create() )
		{
			return	scroll.get_select_id();
		}
		return	-1;
	}

	/// <summary>
	/// スクロール上の番号から、装着パーツを返す
	/// </summary>
	/// <param name="no">スクロール番号（0～）</param>
	/// <returns>装着パーツ</returns>
	public int get_select_parts( int no )
	{
        // The value returned is the m_sub_id stored on row no's main button, not the row index
        // itself.
        GameObject2 go = (get_scroll()).get_list_object(no);
        int c = go.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
        
		return	c;
	}
}

/// <summary>
/// 戦車の状態を表示するアイコンのクラス。
/// </summary>
class CUiGarageKurumaStateIcon : CUiPrefab
{
    // ローカルでのオブジェクト管理用ＩＤ
    private enum eOBJECT_ID
    {
        /// <summary>
        /// The three status slots come first, so set_icon can use TEAM_ICON (3) as the number of
        /// status slots it fills.
        /// </summary>
        HUNOU_ICON01,
        HUNOU_ICON02,
        HUNOU_ICON03,
        TEAM_ICON,

        MAX,
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }

    /// <summary>
    /// 読み込み
    /// </summary>
    public override void load()
    {
        CUiManager.load_file("kuruma_icon", null);
    }

    /// <summary>
    /// 生成
    /// </summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("kuruma_icon");

        // オブジェクトテーブルの作成
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // オブジェクトID/オブジェクト名　の対応表
        FindList[] _table = 
        {
            // アイコン・不調状態1
            new FindList( (int)eOBJECT_ID.HUNOU_ICON01 ,  "btn_teamselect_funouriyuu02"),
            // アイコン・不調状態2
            new FindList( (int)eOBJECT_ID.HUNOU_ICON02 , "btn_teamselect_funouriyuu"),
            // アイコン・不調状態3
            new FindList( (int)eOBJECT_ID.HUNOU_ICON03 , "btn_teamselect_funouriyuu01"),
            // チームアイコン
            new FindList( (int)eOBJECT_ID.TEAM_ICON , "icon_kurumateam"),
        };

        FindList.Set(menu_prefab, ref menu_object, _table);
        // The whole icon set starts hidden and untouchable.
        menu_prefab.SetVisible(false, false);
        menu_prefab.SetTouchEnabled(false);
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("kuruma_icon");

        if (menu_prefab != null)
        {
            menu_prefab.Delete();
            menu_prefab = null;
        }
    }

    /// <summary>
    /// 開始関数（前）
    /// </summary>
    public override void start_in_before()
    {
        // Slots 0 to 2 are the three status icons.
        menu_object[0].SetAnimClip("Take 001", false);
        menu_object[1].SetAnimClip("Take 001", false);
        menu_object[2].SetAnimClip("Take 001", false);
    }
    /// <summary>
    /// 開始関数（後）
    /// </summary>
    public override void start_in_after()
    {
    }
    /// <summary>
    /// 毎フレーム
    /// </summary>
    public override void update()
    {
    }

    /// <summary>
    /// 戦車のシリアルを渡して、戦車の状態に応じたアイコンを表示する
    /// </summary>
    /// <param name="tankSerial"></param>
    public void set_icon( int tankSerial )
    {
        // Does nothing until create has built the prefab.
        if (this.menu_prefab == null)
        {
            return;
        }

        //--------------------

        menu_prefab.SetVisible(false, false);
        menu_prefab.SetTouchEnabled(false);

        //--------------------

        System.Collections.Generic.Stack<int> u = new System.Collections.Generic.Stack<int>();
        int c = 0;

        GDTank target = new GDTank(tankSerial);

        S_TEAM teamInfo = null;
        int team_tank_id = -1;
        var ite = UserWork.GetTeamList();

        // Looks for the team that holds this tank by comparing tankSerial % 100 with each team's
        // tank entries. team_tank_id is the tank's position in that team; for example, serial 1203
        // matched at the third entry gives 2. The first match ends the search.
        foreach (int teamSerial in ite)
        {
            S_TEAM v_team = UserWork.GetTeam(teamSerial);
            int v_tank_id = 0;

            foreach (sbyte v_tank in v_team.tank)
            {
                if ((tankSerial % 100) == v_tank)
                {
                    team_tank_id = v_tank_id;
                    break;
                }
                ++v_tank_id;
            }
            
            if (team_tank_id >= 0)
            {
                teamInfo = v_team;
                break;
            }
        }

        //--------------------
        if (UserWork.IsTankBelongToTeam( tankSerial % 100 ) )
        {
            menu_object[(int)eOBJECT_ID.TEAM_ICON].SetVisible(true, false);
        }
        
        //--------------------
        if (teamInfo != null)
        {
            // Status codes pushed: 0 when the team member at this tank's position is ≤ 0; 2 when
            // parts 1 and 2 are both empty; 3 when parts 3 and 4 are both empty, or else 1 when
            // the tank is over weight; 4 when part 0 is empty. Tanks without a team skip the
            // member check and code 4.
            if (teamInfo.member[team_tank_id] <= 0)
            {
                u.Push(0);
                ++c;
            }

            if (target.soubi_parts[0].no > 0)
            {
                if (target.soubi_parts[1].no == 0 && target.soubi_parts[2].no == 0)
                {
                    u.Push(2);
                    ++c;
                }
                if (target.soubi_parts[3].no == 0 && target.soubi_parts[4].no == 0)
                {
                    u.Push(3);
                    ++c;
                }
                else if (target.IsWeightOver())
                {		// 重量オーバーなら
                    u.Push(1);
                    ++c;
                }
            }
            else
            {
                u.Push(4);
                ++c;
            }
        }
        else
        {
            if (target.soubi_parts[0].no > 0)
            {
                if (target.soubi_parts[1].no == 0 && target.soubi_parts[2].no == 0)
                {
                    u.Push(2);
                    ++c;
                }
                if (target.soubi_parts[3].no == 0 && target.soubi_parts[4].no == 0)
                {
                    u.Push(3);
                    ++c;
                }
                else if (target.IsWeightOver())
                {		// 重量オーバーなら
                    u.Push(1);
                    ++c;
                }
            }
        }

        //--------------------

        for (int i = 0; i < (int)eOBJECT_ID.TEAM_ICON; ++i)
        {
            if (u.Count == 0)
            {
                break;
            }
            int uvNo = u.Pop();
            menu_object[0 + i].SetVisible(true, false);
            menu_object[0 + i].SetTouchEnabled(true);
            menu_object[0 + i].SetUV(0, uvNo);
        }

        return;
    }
}

/// <summary>
/// 車体並びメニューにある「装備」「合成」タブのプレファブ
/// </summary>
public class CUiGarageKurumaTab : CUiPrefab
{
    // ローカルでのオブジェクト管理用ＩＤ
    private enum eOBJECT_ID
    {
        BTN_EQUIP,
        EQUIP_OBJ,
        BTN_GOUSEi,
        GOUSEI_OBJ,

        MAX,
    }

	/// <summary>
	/// 0 disables the equip tab and enables the compose tab; any other value does the reverse.
	/// create and start_in_after reapply it.
	/// </summary>
	int	m_type;

	//--------------------
	// 初期化
	//--------------------
	public	void			initialize( int d = 0 )
	{
		CUiManager.add_prefab( this );
		m_type = d;
	}

	//--------------------
	// 内部モデル作成（非同期）
	//--------------------
	public override void	load()
	{
		CUiManager.load_file( "kuruma_tab", null );
	}

	//--------------------
	// 生成
	//--------------------
	public override void	create()
	{
		menu_prefab = CUiManager.create_object( "kuruma_tab" );

        // オブジェクトテーブルの作成
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // オブジェクトID/オブジェクト名　の対応表
        FindList[] _table = 
        {
            // 装備タブ
            new FindList( (int)eOBJECT_ID.BTN_EQUIP ,  "btn_kuruma_soubitab"),
            // 装備オブジェクト
            new FindList( (int)eOBJECT_ID.EQUIP_OBJ , "btn_soubitab"),
            // 合成タブ
            new FindList( (int)eOBJECT_ID.BTN_GOUSEi , "btn_kuruma_gouseitab"),
            // 合成オブジェクト
            new FindList( (int)eOBJECT_ID.GOUSEI_OBJ , "btn_gouseitab"),
        };

        FindList.Set(menu_prefab, ref menu_object, _table);

		set_type( m_type );
	}

	//--------------------
	// データ破棄
	//--------------------
	public override void	release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "kuruma_tab" );

		menu_prefab.Delete();
	}


	//--------------------
	// 開始（表示）
	//--------------------
	public	override void	start_in_after()
	{
		set_type( m_type );
	}

	// 表示タイプの設定
	public void set_type( int type )
	{
		// The two tabs are always set to opposite states, so exactly one of them can be touched.
		if( type == 0 )
		{
			set_tab(false);
            set_new_tab(true);
            
		}
		else
		{
			set_tab(true);
            set_new_tab(false);
		}
	}
    
    // 装備タブの処理
    private void set_tab(bool b)
    {
        // Returns early before create, since menu_object is not filled until then.
        if (menu_prefab == null)
        {
            return;
        }
        
        if (b)
        {
            menu_object[(int)eOBJECT_ID.BTN_EQUIP].SetTouchEnabled(true);
            menu_object[(int)eOBJECT_ID.EQUIP_OBJ].SetColor(UnityEngine.Color.white);
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_EQUIP].SetTouchEnabled(false);
            menu_object[(int)eOBJECT_ID.EQUIP_OBJ].SetColor(UnityEngine.Color.gray);
        }
    }

    // 合成タブの処理
    private void set_new_tab(bool b)
    {
        if (menu_prefab == null)
        {
            return;
        }
        
        if (b)
        {
            menu_object[(int)eOBJECT_ID.BTN_GOUSEi].SetTouchEnabled(true);
            menu_object[(int)eOBJECT_ID.GOUSEI_OBJ].SetColor(UnityEngine.Color.white);
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_GOUSEi].SetTouchEnabled(false);
            menu_object[(int)eOBJECT_ID.GOUSEI_OBJ].SetColor(UnityEngine.Color.gray);
        }
    }
    
    // アイテムボタンの処理
    private void set_item_button( GameObject2 button, bool b )
    {
        // Same touch and color toggle as the tab helpers, for any button passed in; white means it
        // can be pressed, gray means it cannot.
        if (menu_prefab == null)
        {
            return;
        }
        
        if (b)
        {
            button.SetTouchEnabled(true);
            button.SetColor(UnityEngine.Color.white);
        }
        else
        {
            button.SetTouchEnabled(false);
            button.SetColor(UnityEngine.Color.gray);
        }
    }
}
