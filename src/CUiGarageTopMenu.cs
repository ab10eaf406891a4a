/*
 * Builds the garage top menu bar from the "garagemenu" layout and keeps its buttons and new-mark
 * icon in step with game state. The CUiPrefab hooks do the work: initialize registers with
 * CUiManager, load requests the layout, create instantiates it and wraps each button in
 * menu_object indexed by eOBJECT_ID, and release_after undoes all three. Each in-event re-reads
 * the challenge hunt list to show or hide the new mark and then re-applies button enabling. Each
 * step, update points the tutorial highlight at whichever button Menu.m_tutorial_btn names.
 */
using valnetor;


public class CUiGarageTopMenu : CUiPrefab
{
	/// <summary>
	/// Slots of menu_object, with MAX as the array length; ICON is the new-mark image, not a
	/// button.
	/// </summary>
	private enum eOBJECT_ID
	{
		GARAGE,			//!< ガレージボタンオブジェクト.
		TEAM,			//!< チームボタンオブジェクト.
		KURUMA,			//!< クルマボタンオブジェクト.
		CHARA,			//!< キャラボタンオブジェクト.
		SOKO,			//!< 倉庫ボタンオブジェクト.
		GACHA,			//!< ADVスカウトボタンオブジェクト.
		TOWN,			//!< 街へボタンオブジェクト.
		ICON,
		
		MAX,			//!< 最大数.
	};

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		// This registration is undone by remove_prefab in release_after, so the two calls must
		// stay paired.
		CUiManager.add_prefab(this);
	}

	/// <summary>
	/// UIロード(ファイル）.
	/// </summary>
	public override void load()
	{
		CUiManager.load_file( "garagemenu", null );
	}

	/// <summary>
	/// UI生成(ファイル）.
	/// </summary>
	public override void create()
	{
		// The same "garagemenu" name must match in load_file, create_object and release_file.
		menu_prefab = CUiManager.create_object( "garagemenu" );

		// オブジェクト.
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];

		// Objects are found by name in the layout, and update looks several of the same names up
		// again for tutorial targets, so a rename must change both places.
		menu_object[ (int)eOBJECT_ID.GARAGE ] = new GameObject2( menu_prefab.FindObject("btn_gmenu_garage") );
		menu_object[ (int)eOBJECT_ID.TEAM ]   = new GameObject2( menu_prefab.FindObject("btn_gmenu_team") );
		menu_object[ (int)eOBJECT_ID.KURUMA ] = new GameObject2( menu_prefab.FindObject("btn_gmenu_kuruma") );
		menu_object[ (int)eOBJECT_ID.CHARA ]  = new GameObject2( menu_prefab.FindObject("btn_gmenu_chara") );
		menu_object[ (int)eOBJECT_ID.SOKO ]   = new GameObject2( menu_prefab.FindObject("btn_gmenu_soko") );
		menu_object[ (int)eOBJECT_ID.GACHA ]  = new GameObject2( menu_prefab.FindObject("btn_gmenu_gacha") );
		menu_object[ (int)eOBJECT_ID.TOWN ]   = new GameObject2( menu_prefab.FindObject("btn_gmenu_map") );
		menu_object[ (int)eOBJECT_ID.ICON ]   = new GameObject2( menu_prefab.FindObject( "icon_newmark_garage_ui" ) );
		// The new mark starts hidden, and only refresh_new_icon can show it.
		menu_object[ (int)eOBJECT_ID.ICON ].SetVisible( false, false );
	}

	/// <summary>
	/// 開放(ファイル）.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file( "garagemenu" );

		menu_prefab.Delete();
	}

	/// <summary>
	/// 生成後処理.
	/// </summary>
	public override void create_after()
	{
		init_button();
	}

	/// <summary>
	/// インイベント後処理.
	/// </summary>
	public override void start_in_after()
	{
		// The mark is re-evaluated on each in-event, so a hunt that became new or complete while
		// another screen was open shows up on return.
		refresh_new_icon();
		init_button();
	}

	/// <summary>
	/// アウトイベント前処理.
	/// </summary>
	public override void end_out_before()
	{
		// The mark is hidden when leaving, and start_in_after decides its state again on return.
		menu_object[ (int)eOBJECT_ID.ICON ].SetVisible( false, false );
	}

	/// <summary>
	/// ステップ
	/// </summary>
	public override void update()
	{
		// Runs every step. GARAGE_MENU targets the whole prefab object, while a value with no case
		// here leaves the tutorial target as it was.
		switch( Menu.m_tutorial_btn )
		{
		case Menu.TUTORIAL_BTN.GARAGE_KURUMA:
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_gmenu_kuruma") );
			break;
		case Menu.TUTORIAL_BTN.GARAGE_TEAM:
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_gmenu_team") );
			break;
		case Menu.TUTORIAL_BTN.GARAGE_SOUKO:
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_gmenu_soko") );
			break;
		case Menu.TUTORIAL_BTN.GARAGE_GACHA:
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_gmenu_gacha") );
			break;
		case Menu.TUTORIAL_BTN.GARAGE_TOWN:
			Menu.SetTutorialButton( menu_prefab.FindObject("btn_gmenu_map") );
			break;
		case Menu.TUTORIAL_BTN.GARAGE_MENU:
			Menu.SetTutorialObj( menu_prefab.m_obj );
			break;
		}
	}

	private void init_button()
	{
		// All seven flags are fixed true, so each call sets every button to full colour and
		// touchable.
		bool a_is_garage = true;
		bool a_is_team = true;
		bool a_is_kuruma = true;
		bool a_is_chara = true;
		bool a_is_soko = true;
		bool a_is_gacha = true;
		bool a_is_town = true;

		set_button_enable( (int)eOBJECT_ID.GARAGE,	a_is_garage );
		set_button_enable( (int)eOBJECT_ID.TEAM,	a_is_team );
		set_button_enable( (int)eOBJECT_ID.KURUMA,	a_is_kuruma );
		set_button_enable( (int)eOBJECT_ID.CHARA,	a_is_chara );
		set_button_enable( (int)eOBJECT_ID.SOKO,	a_is_soko );
		set_button_enable( (int)eOBJECT_ID.GACHA,	a_is_gacha );
		set_button_enable( (int)eOBJECT_ID.TOWN,	a_is_town );
	}

	/// <summary>
	/// Enabled means a white tint and touchable. Disabled means a half-grey tint (0.5 per colour
	/// channel, alpha 1) and no touch, so look and input always change together.
	/// </summary>
	private void set_button_enable( int idx, bool b )
	{
		if( b )
		{
			menu_object[ idx ].SetColorRGB( new UnityEngine.Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
			menu_object[ idx ].SetTouchEnabled( true );
		}
		if( !b )
		{
			menu_object[ idx ].SetColorRGB( new UnityEngine.Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			menu_object[ idx ].SetTouchEnabled( false );
		}
	}

	/// <summary>
	/// 依頼で新規依頼があるかどうか
	/// </summary>
	public static bool ChallengeHuntNewIconCheck()
	{
		// 依頼判定.
	    if( UserWork.ChallengeHunts != null )
	    {
		    // Returns true at the first hunt whose is_new or complete_flag equals 1. A null list,
		    // or one with no such hunt, gives false. CUiGarageTownMenu uses this result for the
		    // mark on its hunt button.
		    foreach( AGCHuntData data in UserWork.ChallengeHunts )
		    {
			    if( ( data.is_new == 1 ) || ( data.complete_flag == 1 ) )
			    {
				    return (true);
			    }
		    }
	    }
	    return (false);
   	}

	internal void refresh_new_icon()
	{
		// Guards against calls made before create has built menu_prefab and menu_object.
		if ( menu_prefab != null )
		{
			menu_object[( ( int )eOBJECT_ID.ICON )].SetVisible( ChallengeHuntNewIconCheck(), false );
		}
	}
   	
}
