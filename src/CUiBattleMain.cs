/*
 * Drives the battle screen's UI: a command panel with battle and set buttons, the turn counter and
 * up to four battle-item slots, a result panel showing experience, gold and drop texts, and one
 * status window per team member. Each panel class follows the inherited lifecycle: initialize
 * registers it with CUiManager, load loads its files and textures, create builds the prefab and
 * caches child objects, and release_after unloads everything. Per-frame update methods run small
 * state machines that move between phases when animation clips end or the player touches the
 * screen. CUiBattleStatus is not a prefab itself; it owns the status windows and maps team slots
 * to window positions.
 */
using UnityEngine;


/*---------------------------------------------------------*/
//
//  出撃画面
//
/*---------------------------------------------------------*/

public class CUiBattleMain : CUiPrefab
{
	/// <summary>
	/// Indexes into m_num, the number displays found by name in create; NUM_ITEM_01 to NUM_ITEM_04
	/// must stay consecutive because update_item_data adds the slot index to NUM_ITEM_01.
	/// </summary>
	enum eNUM_ID
	{
		NUM_TURN_PRO = 0,
		NUM_TURN_NUM,
		NUM_TURN_MAX,
		
		NUM_ITEM_01,
		NUM_ITEM_02,
		NUM_ITEM_03,
		NUM_ITEM_04,

		MAX
	}

	enum eTEXT_ID
	{
		MAX
	}
  
	/// <summary>
	/// Indexes into menu_object; ITEM_01 to ITEM_04 must stay consecutive because update_item_data
	/// adds the slot index to ITEM_01, and start_in and end_out walk the whole array up to MAX.
	/// </summary>
	enum eOBJECT_ID
	{
		TURN_NUM_B = 0,
		TURN_NUM_S,

		BTN_BATTLE,
		BTN_SET,

		ITEM_TAG,
		ITEM_01,
		ITEM_02,
		ITEM_03,
		ITEM_04,

		MAX
	}

	/// <summary>
	/// Phase of the command panel; update dispatches on it, and is_end_progress_turn treats NORMAL
	/// as "turn display finished".
	/// </summary>
	enum BATTLE_MODE
	{
		INITIALIZE = 0,
		START_IN,
		NORMAL,
		PROGRESS_TURN, 
		END_OUT,
		RELEASE,
	}

	/// <summary>
	/// Button ids compared with InputManager.GetTouchBtnId in update_normal; they are also stored
	/// in m_battle_go_flg so the is_press_* queries can tell which button was released.
	/// </summary>
	private const int BTN_ID_BATTLE = 20;
	private const int BTN_ID_SET = 21;

	TextureNum[]	m_num = new TextureNum[(int)eNUM_ID.MAX];
	
	/// <summary>
	/// Set the first time start_progress_turn runs, so the small turn number's intro clip and its
	/// first value are applied only once per create.
	/// </summary>
	private bool	m_turn_small = false;
	private int		m_turn;
	
	private GameObject2 m_gTurnNumber_small;
	private GameObject2 m_gTurnNumber_big;
	private GameObject2 m_gTurnSlash;

	/// <summary>
	/// Local positions captured in create; start_progress_turn always offsets from these, so
	/// repeated turns never accumulate movement.
	/// </summary>
	private Vector3 m_turnNumber_small_pos;
	private Vector3 m_turnNumber_big_pos;
	private Vector3 m_turnSlash_pos;

	private BATTLE_MODE m_batlle_mode;

	/// <summary>
	/// Holds BTN_ID_BATTLE or BTN_ID_SET only during the frame a button is released, because
	/// update_normal clears it at the start of every frame.
	/// </summary>
	private int m_battle_go_flg;

	/// <summary>
	/// True only after set_commnad_mode found at least one battle item; it gates showing the item
	/// counts, hiding the item tag in set_battle_mode, and keeping the item tag touchable in
	/// set_enable_touch.
	/// </summary>
	private bool m_is_frend_battle;

	/// <summary>
	/// Number of item slots; bit_data_no holds each slot's icon number, bit_data_num its owned
	/// count, and item_tex_name the texture path that load loads and release_after releases.
	/// </summary>
	private int						bit_max = 4;
	private int[]					bit_data_no;
	private int[]					bit_data_num;
	private string[]				item_tex_name;

	/// <summary>
	/// Runs before load: every slot starts on the card_small048 texture, and update_item_data fills
	/// the slot data now so load can pick the right textures; its drawing part is skipped because
	/// the prefab does not exist yet.
	/// </summary>
	public override void initialize()
	{
		bit_data_no	= new int [bit_max];
		bit_data_num = new int [bit_max];
		item_tex_name = new string[bit_max];

		for ( int i = 0; i < bit_max; i++ )
		{
			bit_data_no[i] = 0;
			bit_data_num[i] = 0;
			item_tex_name[i] = "ui_tex/tex_card/card_small048";
		}

		update_item_data();
	
		CUiManager.add_prefab( this );
	}
	
	/// <summary>
	/// A slot gets its own card texture only when both its icon number and its count are positive;
	/// icon 7 gives "card_small007" through the D3 format, otherwise the default path is kept and
	/// loaded.
	/// </summary>
	public override void load()
	{
		CUiManager.load_file( "battle", null );

		CUiManager.load_file_tex( "ui_tex/tex_card/card_small048" );

		for ( int i = 0; i < bit_max; i++ )
		{
			if ( 0 < bit_data_no[i] && 0 < bit_data_num[i] )
			{
				item_tex_name[i] = "ui_tex/tex_card/card_small" + string.Format( "{0:D3}", bit_data_no[i] );
			}

			CUiManager.load_file_tex( item_tex_name[i] );
		}
	}
	
	/// <summary>
	/// Builds the panel hidden and untouchable: item counts and the turn fraction are zero and
	/// invisible, the turn objects are hidden, and the mode is INITIALIZE, so update does nothing
	/// until start_in or set_commnad_mode is called.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "battle" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set( menu_prefab, ref menu_object,
			new FindList((int)eOBJECT_ID.TURN_NUM_B,		"gturn_big"),
			new FindList((int)eOBJECT_ID.TURN_NUM_S,		"gturn_small"),
			new FindList((int)eOBJECT_ID.BTN_BATTLE,		"btn_battlego"),
			new FindList((int)eOBJECT_ID.BTN_SET,			"btn_battleset"),
			new FindList((int)eOBJECT_ID.ITEM_TAG,	        "btn_item"),
			new FindList((int)eOBJECT_ID.ITEM_01,	        "btn_item01"),
			new FindList((int)eOBJECT_ID.ITEM_02,	        "btn_item02"),
			new FindList((int)eOBJECT_ID.ITEM_03,	        "btn_item03"),
			new FindList((int)eOBJECT_ID.ITEM_04,	        "btn_item04")
			);
		
		// FindList.TextureNum fills m_num by name; the SetNum and SetVisible calls below need
		// these entries to be found.
		FindList.TextureNum( menu_prefab, ref m_num,
		                    new FindList( (int)eNUM_ID.NUM_TURN_PRO,      "bt_gturnnum" ),
		                    new FindList( (int)eNUM_ID.NUM_TURN_NUM,      "battleturn_bunshi" ),
		                    new FindList( (int)eNUM_ID.NUM_TURN_MAX,      "battleturn_bunbo" ),
		                    new FindList( (int)eNUM_ID.NUM_ITEM_01,      "bt_item01" ),
		                    new FindList( (int)eNUM_ID.NUM_ITEM_02,      "bt_item02" ),
		                    new FindList( (int)eNUM_ID.NUM_ITEM_03,      "bt_item03" ),
		                    new FindList( (int)eNUM_ID.NUM_ITEM_04,      "bt_item04" )
			);

		m_num[(int)eNUM_ID.NUM_ITEM_01].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );

		m_num[(int)eNUM_ID.NUM_ITEM_02].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );

		m_num[(int)eNUM_ID.NUM_ITEM_03].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );

		m_num[(int)eNUM_ID.NUM_ITEM_04].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );
	
		m_num[(int)eNUM_ID.NUM_TURN_NUM].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_TURN_MAX].SetVisible( false );

		// ボタンを押せなくする
		menu_prefab.SetTouchEnabled( false );

		m_turn_small = false;

		m_turn = 1;

		m_gTurnNumber_small = new GameObject2( menu_prefab.FindObject( "turn_small" ) );
		m_gTurnNumber_big = new GameObject2( menu_prefab.FindObject( "gtern_num02" ) );
		m_gTurnSlash = new GameObject2( menu_prefab.FindObject( "slash" ) );

		m_gTurnNumber_small.SetVisible( false, false );
		m_gTurnNumber_big.SetVisible( false, false );
		m_gTurnSlash.SetVisible( false, false );

		m_turnNumber_small_pos = m_gTurnNumber_small.GetLocalPos();
		m_turnNumber_big_pos = m_gTurnNumber_big.GetLocalPos();
		m_turnSlash_pos = m_gTurnSlash.GetLocalPos();

		m_batlle_mode = BATTLE_MODE.INITIALIZE;

		m_battle_go_flg = 0;

		m_is_frend_battle = false;

		// Called again now that the prefab exists, so this pass also applies the slot textures and
		// counts to ITEM_01..ITEM_04.
		update_item_data();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );

		CUiManager.release_file( "battle" );

		// Releases the same paths that load loaded, one per slot.
		for ( int i = 0; i < bit_max; i++ )
		{
			CUiManager.release_file_tex( item_tex_name[i] );
		}

		menu_prefab.Delete();
	}
	
	public override void create_after()
	{
		mode = 6;
	}
	
	/// <summary>
	/// Runs every frame; the tutorial check resets m_tutorial_btn to NONE so the battle button is
	/// registered and moved to Z -1300 only once per request.
	/// </summary>
	public override void update()
	{
		// チュートリアルのためにボタンを光らせる
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.BTL_ATK ) 
		{
            Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			GameObject2 obj = menu_object[(int)eOBJECT_ID.BTN_BATTLE];
			InputManager.SetTouchObjChk( obj.m_obj );
			obj.SetPosZ( -1300.0f );
		}

		switch ( m_batlle_mode ) 
		{
		case BATTLE_MODE.INITIALIZE:
			break;

		case BATTLE_MODE.START_IN:
			update_start_in();
			break;

		case BATTLE_MODE.NORMAL:
			update_normal();
			break;

		case BATTLE_MODE.PROGRESS_TURN:	
			update_progress_turn();
			break;

		case BATTLE_MODE.END_OUT:
			update_end_out();
			break;
		}
		
	}

	/// <summary>
	/// While the intro plays, item counts become visible once the item tag's clip has ended, but
	/// only in a battle with items and only for slots whose count is above zero; the panel goes to
	/// NORMAL once both the item tag and the battle button's "001" clip have ended.
	/// </summary>
	public void update_start_in()  
	{
		if ( menu_object[(int)eOBJECT_ID.ITEM_TAG].IsAnimEnd() && m_is_frend_battle ) 
		{
			if ( 0 < m_num[(int)eNUM_ID.NUM_ITEM_01].GetNum() ) 
			{
				m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( true );
			}
			if ( 0 < m_num[(int)eNUM_ID.NUM_ITEM_02].GetNum() ) 
			{
				m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( true );
			}
			if ( 0 < m_num[(int)eNUM_ID.NUM_ITEM_03].GetNum() ) 
			{
				m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( true );
			}
			if ( 0 < m_num[(int)eNUM_ID.NUM_ITEM_04].GetNum() ) 
			{
				m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( true );
			}
		}

		if ( menu_object[(int)eOBJECT_ID.ITEM_TAG].IsAnimEnd() && menu_object[(int)eOBJECT_ID.BTN_BATTLE].IsAnimEnd( "001" ) ) 
		{
			m_batlle_mode = BATTLE_MODE.NORMAL;
		}
	}

	/// <summary>
	/// Release of the battle button also turns off that button's touch, so it stays unpressable
	/// until start_in_battle2 re-enables it; the set button stays touchable.
	/// </summary>
	public void update_normal() 
	{
		m_battle_go_flg = 0;

		switch( InputManager.GetTouchBtnId() )
		{
		case BTN_ID_BATTLE:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.TATAKAU );

				m_battle_go_flg = BTN_ID_BATTLE;
				menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetTouchEnabled( false ); //戦闘中はボタンを押さないように
			}
			break;

		case BTN_ID_SET:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_battle_go_flg = BTN_ID_SET;
			}
			break;
		}
	}

	/// <summary>
	/// Ends the turn display in one of two ways: a touch anywhere jumps the turn objects to clip
	/// "002" and shows the final number at once, or the big turn object's "001" clip finishing
	/// shows the small number, slash and fraction. Either path returns to NORMAL.
	/// </summary>
	public void update_progress_turn()
	{
		if ( InputManager.IsTouch() ) 
		{
			menu_object[(int)eOBJECT_ID.TURN_NUM_B].SetAnimClip( "002", false );
			menu_object[(int)eOBJECT_ID.TURN_NUM_S].SetAnimClip( "002", false );

			m_num[(int)eNUM_ID.NUM_TURN_MAX].SetVisible( true );

			m_num[(int)eNUM_ID.NUM_TURN_NUM].SetNum( m_turn ); 

			m_batlle_mode = BATTLE_MODE.NORMAL;
		}

		if ( menu_object[(int)eOBJECT_ID.TURN_NUM_B].IsAnimEnd( "001" ) ) 
		{
			m_gTurnNumber_small.SetVisible( true, false );
			m_gTurnNumber_big.SetVisible( true, false );
			m_gTurnSlash.SetVisible( true, false );

			m_num[(int)eNUM_ID.NUM_TURN_NUM].SetVisible( true );
			m_num[(int)eNUM_ID.NUM_TURN_MAX].SetVisible( true );

			m_num[(int)eNUM_ID.NUM_TURN_NUM].SetNum( m_turn ); 

			if ( 10 <= m_turn )
			{
				m_gTurnNumber_small.SetLocalPos( m_turnNumber_small_pos + new Vector3( 0.0f, 0.0f, 0.0f ) );
			}

			m_batlle_mode = BATTLE_MODE.NORMAL;
		}
	}

	public void update_end_out() 
	{
	}

	/// <summary>
	/// Plays the intro clip "001" on every cached object except the battle button, both turn
	/// objects and the item tag; the item tag plays it only when get_item_num finds at least one
	/// item, and its counts stay hidden until update_start_in reveals them.
	/// </summary>
	public void start_in()
	{
		for ( int i = 0; i < menu_object.Length; i++ ) 
		{
			if ( i == (int)eOBJECT_ID.BTN_BATTLE ) 
			{
				continue;
			}

			if ( i == (int)eOBJECT_ID.TURN_NUM_B ) 
			{
				continue;
			}
			
			if ( i == (int)eOBJECT_ID.TURN_NUM_S ) 
			{
				continue;
			}
			
			if ( i == (int)eOBJECT_ID.ITEM_TAG ) 
			{
				continue;
			}

			menu_object[i].SetAnimClip( "001", false );
		}

		if ( 0 < get_item_num() ) 
		{
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetAnimClip( "001", false );
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( true );
			update_item_data();
			m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );
		}	

		m_batlle_mode = BATTLE_MODE.START_IN;
	}

	/// <summary>
	/// Plays each object's last clip except on the two turn objects; the name is built from the
	/// clip count, so an object with 5 clips plays "004".
	/// </summary>
	public void end_out()
	{
		for ( int i = 0; i < menu_object.Length; i++ ) 
		{
			if ( i == (int)eOBJECT_ID.TURN_NUM_B ) 
			{
				continue;
			}
			
			if ( i == (int)eOBJECT_ID.TURN_NUM_S ) 
			{
				continue;
			}


			int cnt = menu_object[i].GetClipCount();
			string str_clip_name = string.Format( "00{0}", cnt - 1);
			menu_object[i].SetAnimClip( str_clip_name, false );
		}

		m_num[(int)eNUM_ID.NUM_TURN_MAX].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_TURN_NUM].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );

		m_batlle_mode = BATTLE_MODE.END_OUT;
	}

	public void set_result_mode()
	{
	}

	/// <summary>
	/// Re-enters the intro phase for a new command turn and decides from the current item list
	/// whether this battle counts as one with items, which the later item-related methods read.
	/// </summary>
	public void set_commnad_mode()
	{
		menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip( "001", false );
		
		if ( 0 < get_item_num() ) 
		{
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetAnimClip( "001", false );
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( true );
			update_item_data();
			m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );
			m_is_frend_battle = true;
		}
		else
		{
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( false );
			m_is_frend_battle = false;
		}

		m_batlle_mode = BATTLE_MODE.START_IN;
	}

	/// <summary>
	/// Same re-entry as set_commnad_mode but always without items: the item tag cannot be touched
	/// and its counts stay hidden whatever the item list holds.
	/// </summary>
	public void set_commnad_mode2()
	{
		menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip( "001", false );
		menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( false );
		m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );
		m_batlle_mode = BATTLE_MODE.START_IN;
		m_is_frend_battle = false;
	}

	/// <summary>
	/// Plays clip "004" on both buttons, and on the item tag only when the battle has items.
	/// </summary>
	public void set_battle_mode()
	{
		menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetAnimClip( "004", false );//消失
		menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip( "004", false );//消失
		if ( m_is_frend_battle ) 
		{
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetAnimClip( "004", false );//消失
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( false );
			m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( false );
			m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( false );
		}
	}
  
	/// <summary>
	/// Does nothing while either "001" or "002" on the battle button is still playing; otherwise
	/// queues "001" followed by "002".
	/// </summary>
	public void start_in_battle()
	{
		if ( menu_object[(int)eOBJECT_ID.BTN_BATTLE].IsAnimEnd( "001" ) == false ) 
		{
			return ;
		}

		if ( menu_object[(int)eOBJECT_ID.BTN_BATTLE].IsAnimEnd( "002" ) == false ) 
		{
			return ;
		}

		menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetAnimClip( "001", false );
		menu_object[(int)eOBJECT_ID.BTN_BATTLE].AddAnimClip( "002", false );	
	}

	public void start_in_battle2()
	{
		menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetAnimClip( "002", false );
		menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetTouchEnabled( true );
	}

	public void end_out_battle()
	{
		menu_object[(int)eOBJECT_ID.BTN_BATTLE].SetAnimClip( "004", false );
	}

	public bool is_end_anime_battle()
	{
		return menu_object[(int)eOBJECT_ID.BTN_BATTLE].IsAnimEnd( "001" );
	}

	// ボタンセットを表示する。
	public void set_visible_button_set( bool visible )
	{
		if ( menu_object == null ) 
		{
			return ;
		}

		menu_object[(int)eOBJECT_ID.BTN_SET].SetVisible( visible, false );  
	}

	/// <summary>
	/// Shows or hides the item tag, the four item buttons and their counts together, and always
	/// resets the four counts to zero, so update_item_data must run again to show real counts.
	/// </summary>
	public void set_visible_item( bool visible )
	{
		if ( menu_object == null ) 
		{
			return ;
		}
				
		menu_object[(int)eOBJECT_ID.ITEM_TAG].SetVisible( visible, false );  
		menu_object[(int)eOBJECT_ID.ITEM_01].SetVisible( visible, false );  //z-fighting対策
		menu_object[(int)eOBJECT_ID.ITEM_02].SetVisible( visible, false );  //z-fighting対策
		menu_object[(int)eOBJECT_ID.ITEM_03].SetVisible( visible, false );  //z-fighting対策
		menu_object[(int)eOBJECT_ID.ITEM_04].SetVisible( visible, false );  //z-fighting対策

		m_num[(int)eNUM_ID.NUM_ITEM_01].SetVisible( visible );
		m_num[(int)eNUM_ID.NUM_ITEM_02].SetVisible( visible );
		m_num[(int)eNUM_ID.NUM_ITEM_03].SetVisible( visible );
		m_num[(int)eNUM_ID.NUM_ITEM_04].SetVisible( visible );

		m_num[(int)eNUM_ID.NUM_ITEM_01].SetNum( 0 ); 
		m_num[(int)eNUM_ID.NUM_ITEM_02].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_03].SetNum( 0 );
		m_num[(int)eNUM_ID.NUM_ITEM_04].SetNum( 0 );
	}

	/// <summary>
	/// The item tag's touch is forced off after the panel-wide setting whenever the battle has no
	/// items, so enabling touch never makes it pressable in that case.
	/// </summary>
	public override void set_enable_touch( bool enable )
	{
		menu_prefab.SetTouchEnabled( enable );

		if ( m_is_frend_battle == false ) 
		{
			menu_object[(int)eOBJECT_ID.ITEM_TAG].SetTouchEnabled( false );
		}
	}

	//ターンを進行
	public void start_progress_turn( int next_turn, int old_rest_time )
	{
		// Stored so update_progress_turn can write the same value when the display finishes or is
		// skipped.
		m_turn = next_turn;
				 
		menu_object[(int)eOBJECT_ID.TURN_NUM_B].SetAnimClip( "001", false );
		if ( !m_turn_small ) 
		{
			menu_object[(int)eOBJECT_ID.TURN_NUM_S].SetAnimClip( "001", false );
			m_num[(int)eNUM_ID.NUM_TURN_NUM].SetNum( next_turn );
			m_turn_small = true;
		}

		m_num[(int)eNUM_ID.NUM_TURN_NUM].SetVisible( true );
		m_num[(int)eNUM_ID.NUM_TURN_PRO].SetNum( next_turn );

		// A remaining time of zero is written as -1 rather than 0.
		if ( old_rest_time == 0 ) 
		{
			m_num[(int)eNUM_ID.NUM_TURN_MAX].SetNum ( -1 );
		}
		else
		{
			m_num[(int)eNUM_ID.NUM_TURN_MAX].SetNum ( old_rest_time );
		}
		// Offsets shrink by 30 when the remaining time has two digits, and the small number
		// shrinks by 30 more from turn 11 on; for remaining time 12 and turn 11 all three end at
		// 0, and for remaining time 5 and turn 3 they stay 60, 30 and 30.
		float move_sml = 60.0f;//数値を動かす量
		float move_big = 30.0f; 
		float move_bunbo = 30.0f;

		if ( 10 <= old_rest_time ) 
		{
			move_sml = move_sml - 30.0f;			
			move_big = move_big - 30.0f;			
			move_bunbo = move_bunbo - 30.0f;			
		}

		//ターンが一桁 or 二桁に移行したときに変更する
		if ( 11 <= next_turn ) 
		{
			move_sml = move_sml - 30.0f;			
		}

		//原点を戻す
		m_gTurnNumber_small.SetLocalPos( m_turnNumber_small_pos + new Vector3( move_sml, 0.0f, 0.0f ) );
		m_gTurnNumber_big.SetLocalPos( m_turnNumber_big_pos + new Vector3( move_big, 0.0f, 0.0f ) );
		m_gTurnSlash.SetLocalPos( m_turnSlash_pos + new Vector3( move_bunbo, 0.0f, 0.0f ) );
		menu_object[(int)eOBJECT_ID.TURN_NUM_B].SetPos( move_sml, 0.0f, 0.0f );
		m_batlle_mode = BATTLE_MODE.PROGRESS_TURN;
	}

	/// <summary>
	/// True once update_progress_turn has returned the panel to NORMAL; callers can poll this after
	/// start_progress_turn.
	/// </summary>
	public bool is_end_progress_turn()
	{
		if ( m_batlle_mode == BATTLE_MODE.NORMAL ) 
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts ids in the battle item list whose item data has a non-null _SM_DOUGU entry; ids
	/// without one are not counted, and an empty list gives 0.
	/// </summary>
	public int get_item_num()
	{
		int item_num = 0;

		var item_array = UserWork.GetBattleItemList();

		foreach( int id in item_array )
		{
			GDCItemData data = new GDCItemData( id );

			_SM_DOUGU sm_dougu = data.GetSM_DOUGU();

			if ( null != sm_dougu ) 
			{
				item_num++;
			}
		}
		return item_num;
	}

	/// <summary>
	/// Clears all slots, then fills them in list order from ids with a non-null _SM_DOUGU entry,
	/// stopping after bit_max slots, so a fifth valid item is ignored. Before create it only
	/// updates the slot arrays; afterwards it also sets each slot's texture, using card_small048
	/// when the icon number is 0, and shows a count only when it is above zero.
	/// </summary>
	public void update_item_data()
	{
		for ( int i = 0; i < bit_max; i++ )
		{
			bit_data_no[i]  = 0;
			bit_data_num[i] = 0;
		}
		
		int count = 0;
		
		var item_array = UserWork.GetBattleItemList();
		
		foreach( int id in item_array )
		{
			GDCItemData data = new GDCItemData( id );
			
			_SM_DOUGU sm_dougu = data.GetSM_DOUGU();
			
			if ( null != sm_dougu ) 
			{
				bit_data_no[count] = sm_dougu.icon;
				bit_data_num[count] = UserWork.GetItemNum( id );
				count++;
		                
			}
			
			// Checked after every id, including skipped ones, so count never indexes past the
			// arrays.
			if ( count == bit_max )
			{
				break;
			}
		}
			
		if ( false == is_create() )
		{
			return;
		}

		for ( int i = 0; i < bit_max; i++ )
		{
			int obj_num = (int)eOBJECT_ID.ITEM_01 + i;
			int char_num = (int)eNUM_ID.NUM_ITEM_01 + i;
			
			if ( 0 < bit_data_no[i] )
			{
				string item_name = ( "ui_tex/tex_card/card_small" + string.Format( "{0:D3}", bit_data_no[i] ) );
			   	
				menu_object[obj_num].SetTexture( CUiManager.create_texture( item_name ) );
			}
			else
			{
				string item_name = ( "ui_tex/tex_card/card_small048" );
				
				menu_object[obj_num].SetTexture( CUiManager.create_texture( item_name ) );
			}

			if ( 0 < bit_data_num[i] ) 
			{
				m_num[char_num].SetNum( bit_data_num[i] );
				m_num[char_num].SetVisible( true );
		    }
			else
			{
				m_num[char_num].SetNum( 0 );
				m_num[char_num].SetVisible( false );
			}
		}
	}
	

	// ご褒美箱のアニメ
	public void set_box_anime( int box_no, int data_no )
	{
	}

	/// <summary>
	/// Always reports the box animation as finished, so callers waiting on it continue at once.
	/// </summary>
	public bool is_end_box_anime( int box_no, int data_no )
	{	
		return true;
	}

	/// <summary>
	/// Only true in the frame the battle button was released, since update_normal clears the flag
	/// every frame.
	/// </summary>
	public bool is_press_battle_go()
	{
		if ( m_battle_go_flg == BTN_ID_BATTLE ) 
		{
			return true;
		}

		return false;
	}
	
	public bool is_press_battle_set()
	{
		if ( m_battle_go_flg == BTN_ID_SET ) 
		{
			return true;
		}

		return false;
	}

}

/*---------------------------------------------------------*/
//
//  結果画面
//
/*---------------------------------------------------------*/

public class CUiBattleResult : CUiPrefab
{
	enum eNUM_ID
	{
		NUM_MEISEI = 0,
		NUM_GOLD,
		
		MAX
	}
	
	enum eTEXT_ID
	{
		TEXT_MEISEI = 0,
		TEXT_GOLD,

		TEXT_BOX_01,
		TEXT_BOX_02,
		TEXT_BOX_03,
		TEXT_BOX_04,
		TEXT_BOX_05,
		TEXT_BOX_06,
		TEXT_BOX_07,
		TEXT_BOX_08,

		MAX
	}
	
	enum eOBJECT_ID
	{
		WINDOW = 0,
		RESULT,
		NEXT,
		
		MAX
	}
	
	TextureNum[]		m_num = new TextureNum[(int)eNUM_ID.MAX];
	Text[]				m_text = new Text[(int)eTEXT_ID.MAX];
	Camera				m_camera;

	/// <summary>
	/// Set through set_mode and read in create, so set_mode has to be called before create for the
	/// drop text and the exp and gold values to reflect the outcome.
	/// </summary>
	private bool		m_is_game_over;
	private bool		m_is_decrement;

	/// <summary>
	/// Adds a dedicated UI camera on LAYER.USER_1 and puts the panel on that layer; release_after
	/// deletes the camera.
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab( this );

		m_camera = GL.AddCameraUiEx( " for BattleItem", LAYER.USER_1 );
		
		set_layer( LAYER.USER_1 );
	}
	
	public override void load()
	{
		CUiManager.load_file( "battleresult", null );
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "battleresult" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set( menu_prefab, ref menu_object,
		             new FindList( (int)eOBJECT_ID.WINDOW,				"win_btlrs"),
		             new FindList( (int)eOBJECT_ID.RESULT,				"battleresult"),
		             new FindList( (int)eOBJECT_ID.NEXT,				"btn_btlrs_next")
		           );
		
		FindList.TextureNum( menu_prefab, ref m_num,
		                    new FindList( (int)eNUM_ID.NUM_MEISEI,    	"num_btl_pt" ),
		                    new FindList( (int)eNUM_ID.NUM_GOLD,      	"num_btl_G" )
			               );
		
		m_num[(int)eNUM_ID.NUM_MEISEI].SetVisible( false );
		m_num[(int)eNUM_ID.NUM_GOLD].SetVisible( false );

		FindList.Text( menu_prefab, ref m_text,
		              new FindList( (int)eTEXT_ID.TEXT_MEISEI,	"btlrs_meisei"),
		              new FindList( (int)eTEXT_ID.TEXT_GOLD,	"bltrs_gold"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_01,	"dropitemname01"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_02,	"dropitemname02"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_03,	"dropitemname03"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_04,	"dropitemname04"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_05,	"dropitemname05"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_06,	"dropitemname06"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_07,	"dropitemname07"),
		              new FindList( (int)eTEXT_ID.TEXT_BOX_08,	"dropitemname08")
		             );

		m_text[(int)eTEXT_ID.TEXT_MEISEI].SetText("獲得経験値");

		// The "none" text is filled when there is no decrement or the game is over, and left empty
		// otherwise; the node is optional, so a missing one is skipped.
		Text drop_Non = menu_prefab.FindText( "dropitemname_none" );

		if ( drop_Non != null ) 
		{
			string setText = string.Empty;

			if ( ( m_is_decrement == false ) || m_is_game_over )
			{
				setText = "戦利品なし";
			}
			drop_Non.SetText( setText );
		}

		// On game over both values stay 0 instead of reading mm4's exp and gold.
		int exp  = 0;
		int gold = 0;

		if ( false == m_is_game_over )
		{
			exp  = mm4.GetExp();
			gold = mm4.GetGold();
		}

		set_meisei( exp );
		set_gold( gold );

		// Clears all eight drop-name texts; the caller fills them later with set_item_text.
		set_item_text( 0, string.Empty );
		set_item_text( 1, string.Empty );
		set_item_text( 2, string.Empty );
		set_item_text( 3, string.Empty );
		set_item_text( 4, string.Empty );
		set_item_text( 5, string.Empty );
		set_item_text( 6, string.Empty );
		set_item_text( 7, string.Empty );
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		
		CUiManager.release_file( "battleresult" );

		// menu_prefab and m_camera are nulled after deletion, so a second call skips both
		// deletions.
		if ( menu_prefab != null )
		{
			menu_prefab.Delete();
			menu_prefab = null;
		}

		if ( m_camera != null )
		{
			GL.DeleteCameraEx( m_camera );
			m_camera = null;
		}
	}
	
	public override void update()
	{
	}
	
	public void set_meisei( int num )
	{
		m_num[(int)eNUM_ID.NUM_MEISEI].SetNum( num );
	}
	
	public void set_gold( int num )
	{
		m_num[(int)eNUM_ID.NUM_GOLD].SetNum( num );
	}

	/// <summary>
	/// no is 0-based and maps onto TEXT_BOX_01..TEXT_BOX_08, so valid values are 0 to 7; no 2
	/// writes TEXT_BOX_03.
	/// </summary>
	public void set_item_text( int no, string str )
	{
		int text_no = (int)eTEXT_ID.TEXT_BOX_01 + no;
		
		m_text[text_no].SetText( str );
	}

	public void set_mode( bool gameover, bool decrement )
	{
		m_is_game_over = gameover;
		m_is_decrement = decrement;
	}

	public void set_visivle_text( int box_no, bool visible )
	{
		int text_no = (int)eTEXT_ID.TEXT_BOX_01 + box_no;

		m_text[text_no].SetVisible( visible );
	}

	/// <summary>
	/// True when the inherited mode field equals 6.
	/// </summary>
	public bool is_end_in_result() 
	{ 
		if ( mode == 6 ) 
		{
			return true;
		}

		return false;
	}
}

/*---------------------------------------------------------*/
//
//  バトルステータス
//
/*---------------------------------------------------------*/

public class CUiBattleStatus
{
	/// <summary>
	/// One window per active team member, sized from UserWork.GetMemberNum in initialize; every
	/// loop here runs to m_active_num.
	/// </summary>
	private CUiBattleStatusWindow[]	m_status_window;
	private int						m_active_num;
	/// <summary>
	/// Row n holds the x positions used when there are n members, so row 2 places two windows at
	/// -70 and 90, and row 0 is never read by the loop; the row index therefore has to stay within
	/// 0 to 4.
	/// </summary>
	private float[,]				m_pos =new float[,]	{	
															{ 0.0f,    0.0f,   0.0f,   0.0f   },
															{ 10.0f,   0.0f,   0.0f,   0.0f   },
															{ -70.0f,  90.0f,  0.0f,   0.0f   },
															{ -140.0f, 10.0f,  160.0f,  0.0f   },
															{ -230.0f, -70.0f, 90.0f,  250.0f },
														};
	private static int MEMBER_MAX = 4;
	/// <summary>
	/// Maps each display window to its team slot: entry i is the team slot of the i-th member whose
	/// id is not negative, or -1 when there are fewer members.
	/// </summary>
	private int[] member_index = new int[MEMBER_MAX];

	/// <summary>
	/// Windows are created and positioned first, then member_index is built, then each window gets
	/// the portrait, rarity, tank texture and color of its team slot; the textures are loaded now,
	/// before the windows' own create uses them.
	/// </summary>
	public void initialize( LAYER layer )
	{		
		m_active_num = UserWork.GetMemberNum();

		m_status_window = new CUiBattleStatusWindow[m_active_num];

		for ( int j = 0; j < m_active_num; j++ )
		{ 
			m_status_window[j] = new CUiBattleStatusWindow() ;
			
			m_status_window[j].initialize( j ) ;
			
			m_status_window[j].set_layer( layer );

			m_status_window[j].set_pos( m_pos[ m_active_num, j ], -238.0f );
		}		

		member_index = new int[ MEMBER_MAX ];

		// メンバーのインデックスを作る
		for ( int i = 0; i < MEMBER_MAX; i++ )
		{
			member_index[i] = member_set_index( i );
		}
		
		for ( int j = 0; j < m_active_num; j++ )
		{	
			// 表示インデックス(UIフレーム[戦闘メニュー]に対して) 0-3 (失敗時-1)
			int disp_wnd_index = member_set_index( j );
			
			valnetor.GDChara gd_chara = new valnetor.GDChara( UserWork.CurrentTeam.member[ disp_wnd_index ] );

			int chara_icon = gd_chara.Picture;

			valnetor.GDTank m_tank = new valnetor.GDTank( (int)UserWork.CurrentTeam.tank[ disp_wnd_index ] );
			int m_model = m_tank.Model();

			load_texture_chara( j, chara_icon ); 

			set_chara_rarrity( j, gd_chara.Rarity );

			load_texture_kuruma( j, m_model );
			
			m_status_window[j].set_kuruma_color( (int)m_tank.Color() );
		}	
	}

	public void load_texture_chara( int no, int icon )
	{
		// The D3 format pads the icon to three digits, so icon 12 becomes "icon_charabig012".
		string icon_name = "ui_tex/tex_icon_chara/icon_charabig" + string.Format( "{0,0:D3}", icon ); 

		m_status_window[no].set_chara_texture( icon_name );
	}

	public void set_chara_rarrity( int no, int rarrity )
	{
		m_status_window[no].set_chara_rarity( rarrity );
	}
	
	public void load_texture_kuruma( int no, int kuruma )
	{
		// The D2 format pads the model to two digits, so model 3 becomes "icon_tank03".
		string kuruma_name = "ui_tex/tex_icon_tank/icon_tank" + string.Format( "{0,0:D2}", kuruma ); 
		
		m_status_window[no].set_kuruma_texture( kuruma_name );
	}

	public void release()
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].release();
			m_status_window[j] = null;
		}
	}
	
	public void update()
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].update() ;
		}	
	}

	public void start_in() 
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].set_mode_in();
		}
	}

	public void end_out() 
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].set_mode_out();
		}
	}
	/// <summary>
	/// Walks the four team slots rather than the windows, skips slots with a negative member id,
	/// and only sets the HP bar when the slot's tank is not -1; each setter translates the team
	/// slot to a window through member_get_index.
	/// </summary>
	public void update_status_info()
	{
		for ( int i = 0; i < MEMBER_MAX; i++ ) 
		{
			int member = UserWork.CurrentTeam.member[i];

			if ( 0 > member ) 
			{
				continue;
			}

			valnetor.GDChara gd_chara = new valnetor.GDChara(member);

			set_chara( i, gd_chara.Picture );

			int tank = UserWork.CurrentTeam.tank[i];

			valnetor.GDTank m_tank = new valnetor.GDTank(tank);

			set_kuruma( i, m_tank.Model(), m_tank.Color() );

			if ( tank != -1 ) 
			{
				set_hp( i, GL.m_map.m_tank_sp[i], m_tank.SpMax() );
			}
		}

	} 

	public void set_command_mode()
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].set_command_mode();
		}	
	}
	
	public void set_battle_mode()
	{
		for ( int j = 0; j < m_active_num; j++ ) 
		{
			m_status_window[j].set_battle_mode();
		}	
	}

	public void set_layer( LAYER layer )
	{		
		for ( int j = 0; j < m_active_num; j++ )
		{ 
			m_status_window[j].set_layer( layer );
		}
	}

	public void set_hp( int no, int hp, int hp_max )
	{
		int index = member_get_index( no );

		m_status_window[index].set_hp( hp, hp_max );
	}

	public void set_chara( int no, int chara )
	{		
		int index = member_get_index( no );
		
		m_status_window[index].set_chara( chara );
	}

	public void set_kuruma( int no, int model, int color )
	{		
		int index = member_get_index( no );
		
		m_status_window[index].set_kuruma( model, color );
	}

	public void set_chara_icon( int no, int icon )
	{		
		int index = member_get_index( no );
		
		m_status_window[index].set_chara_icon( icon );
	}

	public void set_kuruma_icon( int no, int icon )
	{		
		int index = member_get_index( no );
		
		m_status_window[index].set_kuruma_icon( icon );
	}

	/// <summary>
	/// Returns the team slot of the active_num-th member with a non-negative id; with members {5,
	/// -1, 7, -1}, 0 gives slot 0, 1 gives slot 2, and 2 gives -1.
	/// </summary>
	int member_set_index( int active_num )
	{
		int count = 0;
		
		for ( int index = 0; index < MEMBER_MAX; index++ )
		{
			if ( 0 <= UserWork.CurrentTeam.member[index] )
			{	
				if ( active_num == count ) 
				{
					return index;
				}
				
				count++;	
			}	
		}

		return -1;
	}

	/// <summary>
	/// Inverse of member_index: with the example {5, -1, 7, -1}, team slot 2 gives window 1 and
	/// slot 0 gives window 0; a slot without a member gives -1.
	/// </summary>
	int member_get_index( int member_index )
	{
		for ( int i = 0; i < MEMBER_MAX; i++ ) 
		{
			if ( this.member_index[i] == member_index ) 
			{
				return i;
			}
		}

		return - 1;
	}

	public void start_level_up( int no, int prev_lv, int next_lv )
	{
		int index = member_get_index( no );

		m_status_window[index].start_level_up( prev_lv, next_lv );
	}

	public int get_prev_lv( int no )
	{
		int index = member_get_index( no );

		return m_status_window[index].get_prev_lv();
	}

	public int get_next_lv( int no )
	{
		int index = member_get_index( no );

		return m_status_window[index].get_next_lv();
	}

	// 全ウィンドウが待機中か？
	public bool is_wait()
	{
		for ( int i = 0; i < m_active_num; i++ ) 
		{
			if ( false == m_status_window[i].is_status_wait() ) 
			{
				return false;
			}
		}

		return true;
	}
}

public class CUiBattleStatusWindow : CUiPrefab
{
	/// <summary>
	/// WAIT is the state create sets and the one is_status_wait checks; set_mode_in and
	/// set_mode_out start the IN and OUT phases, which update leaves when the window's clip ends.
	/// </summary>
	enum STATUS_MODE
	{
		WAIT = 0,
		IN,
		NORMAL,
		OUT,
	}

	enum eNUM_ID
	{
		NUM_HP = 0,
		
		MAX
	}
	
	enum eOBJECT_ID
	{
		WINDOW = 0,
		LVUP,
		CHARA,
		CHARA_FL,
		CHARA_BG,
		KURUMA,
		ICON_CHARA,
		ICON_KURUMA,
		GAUGE,

		MAX
	}

	/// <summary>
	/// The window's position among the displayed members, passed in by CUiBattleStatus and copied
	/// to the window's ControlButton in create.
	/// </summary>
	int m_no;

	int m_hp;
	int m_hp_max;
	int m_rarity;
	int m_prev_lv;
	int m_next_lv;
	string m_disp_chara;
	int m_model;
	int m_color;
	int m_icon_c;
	int m_icon_k;
	string m_disp_model;
	TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];

	int m_mode;
	
	/// <summary>
	/// Only stores defaults; since every update_* method returns while menu_prefab is null, setters
	/// called before create just record values, and create applies them.
	/// </summary>
	public void initialize( int no ) 
	{
		CUiManager.add_prefab( this );
		
		m_no = no;
		
		m_hp       = 100;
		m_hp_max   = 999;
		m_rarity   = 0;
		m_icon_c   = -1;
		m_icon_k   = -1;
		m_model    = 0;
		m_color    = 0;
		m_disp_chara = "default";
		m_disp_model = "default";
	}

	public override void load()
	{
		CUiManager.load_file( "spstatus", null );
	}
	
	/// <summary>
	/// Creates the window with the level-up text, tank and both icons hidden, and the HP number
	/// hidden until the IN phase ends; the update_* calls then apply whatever values were set
	/// before create.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "spstatus" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		FindList.Set( menu_prefab, ref menu_object,
		             new FindList( (int)eOBJECT_ID.WINDOW,	   	"sp_status_chara"),
					 new FindList( (int)eOBJECT_ID.LVUP,		"text_lvup"),
		             new FindList( (int)eOBJECT_ID.CHARA,	   	"sp_status_chara01"),
		             new FindList( (int)eOBJECT_ID.CHARA_FL,	"sp_status_charawaku03"),
		             new FindList( (int)eOBJECT_ID.CHARA_BG,	"sp_status_charawaku04"),
		             new FindList( (int)eOBJECT_ID.KURUMA,	   	"sp_status_kuruma"),
		             new FindList( (int)eOBJECT_ID.ICON_CHARA,	"sp_status_iconchara"),
		             new FindList( (int)eOBJECT_ID.ICON_KURUMA,	"sp_status_iconkuruma"),
		             new FindList( (int)eOBJECT_ID.GAUGE, 		"gauge_sp")
		           );
		
		menu_object[(int)eOBJECT_ID.LVUP].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.KURUMA].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.ICON_CHARA].SetVisible( false, false );
		menu_object[(int)eOBJECT_ID.ICON_KURUMA].SetVisible( false, false );

		m_num[(int)eNUM_ID.NUM_HP] = TextureNum.Find( menu_prefab,"sp_st01" );
		m_num[(int)eNUM_ID.NUM_HP].SetVisible( false );
		
		ControlButton panel = menu_object[(int)eOBJECT_ID.WINDOW].GetComponent<ControlButton>();
		
		panel.m_sub_id = m_no;

		update_hp();
		
		update_chara();

		update_chara_icon();

		update_kuruma();

		update_kuruma_icon();
		
		m_mode = 0;
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		
		CUiManager.release_file( "spstatus" );
		
		// Releases the portrait and tank textures that set_chara_texture and set_kuruma_texture
		// loaded.
		CUiManager.release_file_tex( m_disp_chara );
		CUiManager.release_file_tex( m_disp_model );
		
		menu_prefab.Delete();
	}
	
	public override void create_after()
	{
		mode = 6;
	}
	
	public override void update()
	{
		switch ( m_mode ) 
		{
		case (int)STATUS_MODE.WAIT:
			update_wait();
			break;

		case (int)STATUS_MODE.IN:
			update_in();
			break;

		case (int)STATUS_MODE.NORMAL:
			update_normal();
			break;
			
		case (int)STATUS_MODE.OUT:
			update_out();
			break;
		}
	}

	
	// 移行待ちフェーズ
	private void update_wait()
	{

	}

	// イン
	private void update_in()
	{
		// The HP number becomes visible only once the window's intro clip has ended, and the
		// window then stays in NORMAL until set_mode_out.
		if ( menu_object[(int)eOBJECT_ID.WINDOW].IsAnimEnd( false ) ) 
		{
			m_num[(int)eNUM_ID.NUM_HP].SetVisible( true );
			
			m_mode = (int)STATUS_MODE.NORMAL;
		}
	}

	// ノーマルフェーズ
	private void update_normal()
	{

	}

	// アウトフェーズ
	private void update_out()
	{
		// Returns to WAIT when the outro clip ends, which is what CUiBattleStatus.is_wait waits
		// for on every window.
		if ( menu_object[(int)eOBJECT_ID.WINDOW].IsAnimEnd( false ) ) 
		{	
			m_mode = (int)STATUS_MODE.WAIT;
		}
	}

	public void set_mode_in()
	{
		set_anim_clip( "001" );
		
		m_mode = (int)STATUS_MODE.IN;
	}

	/// <summary>
	/// The HP number is hidden at once rather than after the outro clip.
	/// </summary>
	public void set_mode_out()
	{
		set_anim_clip( "003" );

		m_num[(int)eNUM_ID.NUM_HP].SetVisible( false );

		m_mode = (int)STATUS_MODE.OUT;
	}

	public void set_command_mode()
	{
		menu_object[(int)eOBJECT_ID.WINDOW].SetAnimClip( "001", false );
	}


	public void set_battle_mode()
	{
		menu_object[(int)eOBJECT_ID.WINDOW].SetAnimClip( "003", false );
	}

	/// <summary>
	/// Stores the path and loads the texture right away, so it is ready when create or update_chara
	/// builds the texture from it.
	/// </summary>
	public void set_chara_texture( string name )
	{
		m_disp_chara = name;

		CUiManager.load_file_tex( m_disp_chara );
	}

	public void set_chara_rarity( int chara_rarrity )
	{
		m_rarity = chara_rarrity;
	}
	
	public void set_kuruma_texture( string name )
	{
		m_disp_model = name;

		CUiManager.load_file_tex( m_disp_model );
	}

	public void set_kuruma_color( int kuurma_color )
	{
		m_color = kuurma_color;
	}
		
	public void set_hp( int hp, int hp_max )
	{
		m_hp     = hp; 
		m_hp_max = hp_max; 
	
		update_hp();
	}
	
	/// <summary>
	/// The gauge's horizontal scale is hp divided by hp_max, so 50 of 200 gives 0.25; a max of zero
	/// or less leaves the gauge unchanged and avoids dividing by zero.
	/// </summary>
	private void update_hp()
	{
		if ( menu_prefab == null )
		{
			return;
		}

		m_num[(int)eNUM_ID.NUM_HP].SetNum( m_hp ); 

		if ( m_hp_max > 0.0f ) 
		{
			float scale = (float)( m_hp ) / (float)( m_hp_max ); 	
			
			menu_object[(int)eOBJECT_ID.GAUGE].SetScl( scale, 1.0f ); 
		}
	}
	
	public void set_chara( int chara )
	{
		update_chara();
	}
	
	/// <summary>
	/// Rarity selects the UV cell of both frame layers before the portrait texture is applied.
	/// </summary>
	private void update_chara()
	{
		if ( menu_prefab == null )
		{
			return;
		}

		menu_object[(int)eOBJECT_ID.CHARA_BG].SetUV( m_rarity, 0 );
		menu_object[(int)eOBJECT_ID.CHARA_FL].SetUV( m_rarity, 0 );

		menu_object[(int)eOBJECT_ID.CHARA].SetTexture( CUiManager.create_texture( m_disp_chara ) );
	}
	
	public void set_chara_icon( int icon )
	{
		m_icon_c = icon; 

		update_chara_icon();
	}
	
	/// <summary>
	/// A negative icon hides the character icon and resets its UV; zero or more shows it with the
	/// icon number as the UV cell.
	/// </summary>
	private void update_chara_icon()
	{
		if ( menu_prefab == null )
		{
			return;
		}

		if ( m_icon_c < 0 )
		{
			menu_object[(int)eOBJECT_ID.ICON_CHARA].SetVisible( false, false );
			menu_object[(int)eOBJECT_ID.ICON_CHARA].SetUV( 0, 0 );
		}
		
		if ( 0 <= m_icon_c )
		{
			menu_object[(int)eOBJECT_ID.ICON_CHARA].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.ICON_CHARA].SetUV( m_icon_c , 0 );
		}
	}
		
	public void set_kuruma( int model, int color )
	{
		m_model  = model;
		m_color  = color;
	
		update_kuruma();
	}
	
	/// <summary>
	/// A negative model hides the tank; otherwise the tank texture is applied and the color selects
	/// the UV row.
	/// </summary>
	private void update_kuruma()
	{ 
		if ( menu_prefab == null )
		{
			return;
		}

		if ( m_model < 0 )
		{
			menu_object[(int)eOBJECT_ID.KURUMA].SetVisible( false, false );
			menu_object[(int)eOBJECT_ID.KURUMA].SetUV( 0, 0 );
		}
		
		if ( 0 <= m_model )
		{
			menu_object[(int)eOBJECT_ID.KURUMA].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.KURUMA].SetTexture( CUiManager.create_texture( m_disp_model ) );
			menu_object[(int)eOBJECT_ID.KURUMA].SetUV( 0, m_color );
		}
	}
	
	public void set_kuruma_icon( int icon )
	{
		m_icon_k = icon; 

		update_kuruma_icon();
	}
	
	/// <summary>
	/// Same rule as the character icon: negative hides it, zero or more shows that UV cell.
	/// </summary>
	private void update_kuruma_icon()
	{ 
		if ( menu_prefab == null )
		{
			return;
		}

		if ( m_icon_k < 0 )
		{
			menu_object[(int)eOBJECT_ID.ICON_KURUMA].SetVisible( false, false );
			menu_object[(int)eOBJECT_ID.ICON_KURUMA].SetUV( 0, 0 );
		}
		
		if ( 0 <= m_icon_k )
		{
			menu_object[(int)eOBJECT_ID.ICON_KURUMA].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.ICON_KURUMA].SetUV( m_icon_k , 0 );
		}
	}

	// レベルアップアニメーション開始
	public void start_level_up( int prev_lv,int next_lv )
	{
		m_prev_lv = prev_lv;
		m_next_lv = next_lv;

		menu_object[(int)eOBJECT_ID.LVUP].SetVisible( true, false );

		menu_object[(int)eOBJECT_ID.LVUP].SetAnimClip( "001", false );
		menu_object[(int)eOBJECT_ID.LVUP].AddAnimClip( "002", false );

		menu_object[(int)eOBJECT_ID.WINDOW].SetTouchEnabled( true );
	}

	public int get_prev_lv()
	{ 
		return m_prev_lv;
	}

	public int get_next_lv()
	{ 
		return m_next_lv;
	}

	// ステータスウィンドウが待機中か
	public bool is_status_wait()
	{
		if ( m_mode == (int)STATUS_MODE.WAIT ) 
		{
			return true;
		}

		return false;
	}

	// ステータスバー通常
	public bool is_status_normal()
	{
		if ( m_mode == (int)STATUS_MODE.NORMAL ) 
		{
			return true;
		}

		return false;
	}
}
