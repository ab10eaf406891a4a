/*
 * Builds the options window: BGM and SE volume sliders, plus button groups for battle speed,
 * battle camera, push notices and effect detail, all inside the first item of a scroll list.
 * initialize() clones the global mm4.g_config into gg_config, and every control edits only that
 * copy; the volume setters also call Apply() so a change is heard at once. start_in_after() pushes
 * the copy's values back onto the controls, and update() turns touches into drags or button
 * choices each frame. set_ok() makes the copy the global config and saves it, while set_cancel()
 * only applies the global config, which stays unreplaced.
 */
using UnityEngine;

public class CUiGarageSetOptionWindow : CUiPrefab
{
	/// <summary>
	/// Indexes into menu_object; the five speed entries and the five camera entries must stay
	/// consecutive, because set_battle_speed and set_battle_camera address them as a base plus an
	/// offset.
	/// </summary>
	private enum eOBJECT_ID
	{
		WINDOW = 0,			// 0: ウインドウ
		BTN_OK,				// 1:【お知らせする】
		BTN_CANCEL,			// 2:【お知らせしない】
		BGM_SLIDER,			// 3:BGM SLIDER
		SE_SLIDER,			// 4:SE SLIDER
		BTN_SPD_01,			// 5:1倍
		BTN_SPD_02,			// 6:1.25倍	
		BTN_SPD_03,			// 7:1.5倍	
		BTN_SPD_04,			// 8:1.75倍	
		BTN_SPD_05,			// 9:2倍
		BTN_CMR_01,			// 10:常に補正
		BTN_CMR_02,			// 11:補正なし
		BTN_CMR_03,			// 12:補正(ビューア位置)
		BTN_CMR_04,			// 13:補正(ビューア+ロックオン位置)
		BTN_CMR_05,			// 14:チーム位置
		BTN_PUSH_ON,		// 15:する	
		BTN_PUSH_OFF,		// 16:しない	
		BTN_EFF_SMP,		// 17:シンプルモード
		BTN_EFF_ALL,		// 18:フルスペックモード
		
		MAX,
	};

	UnityEngine.Camera ui_camera;
	GameObject2 obj_config;
	
	/// <summary>
	/// Set while a drag that began on the matching slider's touch area is in progress; both flags
	/// are cleared on release.
	/// </summary>
	bool is_bgm_tap;
	bool is_se_tap;
	/// <summary>
	/// Working copy edited by the controls; nothing reaches mm4.g_config until set_ok.
	/// </summary>
	mm4.GameConfig gg_config;

//--------------------------------------------------------------------------------
	public CUiGarageSetOptionWindow()
	{

	}
	/// <summary>
	/// Exposes the working copy, including unsaved edits.
	/// </summary>
	public mm4.GameConfig config { get { return gg_config; } }
//--------------------------------------------------------------------------------
	// 初期化
	public void initialize( LAYER layer = LAYER.UI )
	{
		set_layer( layer );
		
		// A dedicated UI camera for the given layer, deleted again in release_after.
		ui_camera = GL.AddCameraUiEx( " for Option", layer );
		
		is_bgm_tap = false;
		is_se_tap  = false;
		
		gg_config = mm4.g_config.Clone();
		
		CUiManager.add_prefab( this );
	}
//--------------------------------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "option_window", "textmesh" );
		CUiManager.load_file( "dummy" );
		CUiManager.load_file( "option_list" );
	}
//--------------------------------------------------------------------------------
	public override void create()
	{
		// Top-level objects (window, OK, cancel) come from the window prefab; all the settings
		// controls come from the scroll's first list object below.
		menu_prefab = CUiManager.create_object( "option_window" );
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]  = new GameObject2( menu_prefab.FindObject( "list_listarea" ) );
		menu_object[(int)eOBJECT_ID.BTN_OK ] = new GameObject2( menu_prefab.FindObject( "btn_dialog_ok" ) );
		menu_object[(int)eOBJECT_ID.BTN_CANCEL] = new GameObject2( menu_prefab.FindObject( "btn_dialog_cancel" ) );
		
		visible_object    = new GameObject2[2];
		visible_object[0] = new GameObject2( menu_prefab.FindObject( "btn_dialog_ok" ) );
		visible_object[1] = new GameObject2( menu_prefab.FindObject( "btn_dialog_cancel" ) );
	
		scroll = new CUiScroll();
		scroll.initialize( 0, SCROLL_TYPE.NORMAL, 1, 800, menu_prefab, "option_list" );
		//スクロールのサイズを変更しています
		scroll.set_scroll_rest( 149, 68,987, 560 );

		// Every slider and setting button lives in list item 0, so the scroll must be initialized
		// before these lookups.
		obj_config = scroll.get_list_object( 0 );
		menu_object[(int)eOBJECT_ID.BGM_SLIDER]  = new GameObject2( obj_config.FindObject( "slide_config_bar01" ) );
		menu_object[(int)eOBJECT_ID.SE_SLIDER]   = new GameObject2( obj_config.FindObject( "slide_config_bar02" ) );
		menu_object[(int)eOBJECT_ID.BTN_SPD_01]  = new GameObject2( obj_config.FindObject( "btn_config_speed1" ) );
		menu_object[(int)eOBJECT_ID.BTN_SPD_02]  = new GameObject2( obj_config.FindObject( "btn_config_speed2" ) );
		menu_object[(int)eOBJECT_ID.BTN_SPD_03]  = new GameObject2( obj_config.FindObject( "btn_config_speed3" ) );
		menu_object[(int)eOBJECT_ID.BTN_SPD_04]  = new GameObject2( obj_config.FindObject( "btn_config_speed4" ) );
		menu_object[(int)eOBJECT_ID.BTN_SPD_05]  = new GameObject2( obj_config.FindObject( "btn_config_speed5" ) );
		menu_object[(int)eOBJECT_ID.BTN_CMR_01]  = new GameObject2( obj_config.FindObject( "btn_config_camera1" ) );
		menu_object[(int)eOBJECT_ID.BTN_CMR_02]  = new GameObject2( obj_config.FindObject( "btn_config_camera2" ) );
		menu_object[(int)eOBJECT_ID.BTN_CMR_03]  = new GameObject2( obj_config.FindObject( "btn_config_camera3" ) );
		menu_object[(int)eOBJECT_ID.BTN_CMR_04]  = new GameObject2( obj_config.FindObject( "btn_config_camera4" ) );
		menu_object[(int)eOBJECT_ID.BTN_CMR_05]  = new GameObject2( obj_config.FindObject( "btn_config_camera5" ) );
		menu_object[(int)eOBJECT_ID.BTN_PUSH_ON] = new GameObject2( obj_config.FindObject( "btn_config_on" ) );
		menu_object[(int)eOBJECT_ID.BTN_PUSH_OFF] = new GameObject2( obj_config.FindObject( "btn_config_off" ) );
		menu_object[(int)eOBJECT_ID.BTN_EFF_SMP] = new GameObject2( obj_config.FindObject( "btn_config_simple" ) );
		menu_object[(int)eOBJECT_ID.BTN_EFF_ALL] = new GameObject2( obj_config.FindObject( "btn_config_all" ) );
	}
//--------------------------------------------------------------------------------
	public override void release_after() 
	{
		// Unregisters, frees the three files loaded in load, then deletes the prefab, the camera
		// made in initialize and the scroll.
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "option_window" );
		CUiManager.release_file( "dummy" );
		CUiManager.release_file( "option_list" );
		menu_prefab.Delete();
		menu_prefab = null;
		
		GL.DeleteCameraEx( ui_camera );
		
		scroll.release();
	}
	
	public override void start_in_before()
	{
		// Stops the button and slider animations before the window's entry transition.
		menu_object[(int)eOBJECT_ID.BTN_OK    ].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim( false );
		
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].StopAnim( false );
		menu_object[(int)eOBJECT_ID.SE_SLIDER ].StopAnim( false );
	}
	
	public override void start_in_after()
	{
		// With no clip and a speed of 0 the slider animation stands still, so set_bgm_slider and
		// set_se_slider can use SetAnimTime as a position along the track.
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].SetAnimClip( null, false );
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].SetAnimTime( 0.0f );
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].SetAnimSpeed( 0.0f );
		menu_object[(int)eOBJECT_ID.SE_SLIDER ].SetAnimClip( null, false );
		menu_object[(int)eOBJECT_ID.SE_SLIDER ].SetAnimTime( 0.0f );
		menu_object[(int)eOBJECT_ID.SE_SLIDER ].SetAnimSpeed( 0.0f );
	
		// Syncs each control with the values cloned into gg_config, so the window opens showing
		// the current settings.
		set_bgm_slider( gg_config.bgm_volume );
		set_se_slider ( gg_config.se_volume );
		set_battle_speed( gg_config.btl_speed );
		set_battle_camera( gg_config.btl_camera );
		set_push( gg_config.push_notice );
		set_effect(gg_config.show_effect );
	}

	public override void end_out_before()
	{
		menu_object[(int)eOBJECT_ID.BTN_OK    ].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].StopAnim( false );
		menu_object[(int)eOBJECT_ID.SE_SLIDER ].StopAnim( false );
	}
	
	public override void update()
	{
		// A touch on the object named T_bgm or T_se starts a drag for that slider; other objects
		// are ignored here.
		if ( InputManager.IsTouch() )
		{
			GameObject obj = InputManager.GetTouchObj();
			if ( obj != null )
			{
				if ( obj.name == "T_bgm" )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					is_bgm_tap = true;
				}
				if ( obj.name == "T_se" )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					is_se_tap = true;
				}
			}
		}
		
		// Release is checked before the drag update, so the slider no longer moves on the frame
		// the finger lifts.
		if ( InputManager.IsRelease( true ) )
		{
			// スライドフラグ解除処理.
			if ( is_bgm_tap || is_se_tap )
			{
				is_bgm_tap = false;
				is_se_tap  = false;
			}
		}
		
		if ( is_bgm_tap || is_se_tap )
		{
			float x = 0.0f;
			float y = 0.0f;
			
			// Example: a held x of 555 gives (555 - 290) / 530 = 0.5; an x below 290 clamps to 0
			// and an x above 820 clamps to 1.
			InputManager.GetKeepPos( ref x, ref y, InputManager.POS_MODE.LU_TO_RD );
			float SLIDE_L = 530;
			x -= 290.0f;
			float ratio = x / SLIDE_L;
			if ( ratio < 0.0f )
			{
				ratio = 0.0f;
			}
			if ( 1.0f < ratio )
			{
				ratio = 1.0f;
			}
			
			if ( is_bgm_tap )
			{
				set_bgm_slider( ratio );
			}
			
			if ( is_se_tap )
			{
				set_se_slider( ratio );
			}
		}

		// Each setting button acts only on the frame the touch is released over it, playing the OK
		// sound and passing its index or flag to the matching setter.
		switch ( (BTN_ID)InputManager.GetTouchBtnId() )
		{
		case BTN_ID.NONE:
			break;

		case BTN_ID.OPT_SPD_01:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_speed( 0 );
			}
			break;

		case BTN_ID.OPT_SPD_02:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_speed( 1 );
			}
			break;

		case BTN_ID.OPT_SPD_03:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_speed( 2 );
			}
			break;

		case BTN_ID.OPT_SPD_04:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_speed( 3 );
			}
			break;

		case BTN_ID.OPT_SPD_05:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_speed( 4 );
			}
			break;

		case BTN_ID.OPT_CMR_01:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_camera( 0 );
			}
			break;

		case BTN_ID.OPT_CMR_02:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_camera( 1 );
			}
			break;

		case BTN_ID.OPT_CMR_03:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_camera( 2 );
			}
			break;

		case BTN_ID.OPT_CMR_04:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_camera( 3 );
			}
			break;

		case BTN_ID.OPT_CMR_05:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_battle_camera( 4 );
			}
			break;


		case BTN_ID.OPT_PUSH_ON:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_push( true );
			}
			break;

		case BTN_ID.OPT_PUSH_OFF:
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_push( false );
			}
			break;
			
		case BTN_ID.OPT_EFF_SMP:	// シンプル
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_effect( false );
			}
			break;

		case BTN_ID.OPT_EFF_ALL:	// フルスペック
			if ( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				set_effect( true );
			}
			break;
		}
	}

	public void set_bgm_slider( float ratio  )
	{
		// Scrubs the slider animation to the same fraction of its length as the volume, e.g. a 2.0
		// s clip at ratio 0.25 sits at 0.5 s; Apply makes the new volume live at once while the
		// value is still unsaved.
		float slide_time = menu_object[(int)eOBJECT_ID.BGM_SLIDER].GetAnimLastTime();
		float all_rapse_time = slide_time * ratio;
		menu_object[(int)eOBJECT_ID.BGM_SLIDER].SetAnimTime( all_rapse_time );

		gg_config.bgm_volume = ratio;
		gg_config.Apply();
	}

	public void set_se_slider( float ratio )
	{
		// Same scrub-and-apply as set_bgm_slider, for the SE volume.
		float slide_time = menu_object[(int)eOBJECT_ID.SE_SLIDER].GetAnimLastTime();
		float all_rapse_time = slide_time * ratio;
		menu_object[(int)eOBJECT_ID.SE_SLIDER].SetAnimTime( all_rapse_time );

		gg_config.se_volume = ratio;
		gg_config.Apply();
	}

	public void set_battle_speed( int select_id )
	{
		// select_id must be 0 to 4; all five buttons are first reset to UV (0,0) and clip Take
		// 001, then only the chosen one gets UV (0,1) and clip 002, so exactly one shows as
		// selected.
		const int BTN_BASE = (int)eOBJECT_ID.BTN_SPD_01;
		menu_object[BTN_BASE+0].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+1].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+2].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+3].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+4].SetUV( 0.0f, 0.0f );
		
		menu_object[BTN_BASE+0].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+1].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+2].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+3].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+4].SetAnimClip( "Take 001", false );

		menu_object[BTN_BASE+select_id].SetUV( 0.0f, 1.0f );
		menu_object[BTN_BASE+select_id].SetAnimClip( "002", false );
		// Stored as a byte, so the chosen index is itself the saved battle speed value.
		gg_config.btl_speed = (byte)select_id;
	}

	public void set_battle_camera( int select_id )
	{
		// Stores the camera index first, then highlights its button the same way as
		// set_battle_speed; select_id must be 0 to 4.
		gg_config.btl_camera = (byte)select_id;
	
		const int BTN_BASE = (int)eOBJECT_ID.BTN_CMR_01;
		menu_object[BTN_BASE+0].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+1].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+2].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+3].SetUV( 0.0f, 0.0f );
		menu_object[BTN_BASE+4].SetUV( 0.0f, 0.0f );
		
		menu_object[BTN_BASE+0].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+1].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+2].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+3].SetAnimClip( "Take 001", false );
		menu_object[BTN_BASE+4].SetAnimClip( "Take 001", false );

		menu_object[BTN_BASE+select_id].SetUV( 0.0f, 1.0f );
		menu_object[BTN_BASE+select_id].SetAnimClip( "002", false );
	}
	
	public void set_push( bool is_yes )
	{
		gg_config.push_notice = is_yes;
	
		// Exactly one of the on/off pair gets UV (0,1): ON when is_yes is true, OFF otherwise.
		menu_object[(int)eOBJECT_ID.BTN_PUSH_ON ].SetUV( 0.0f, 0.0f );
		menu_object[(int)eOBJECT_ID.BTN_PUSH_OFF].SetUV( 0.0f, 0.0f );
		if (  is_yes )
		{
			menu_object[(int)eOBJECT_ID.BTN_PUSH_ON ].SetUV( 0.0f, 1.0f );
		}
		if ( !is_yes )
		{
			menu_object[(int)eOBJECT_ID.BTN_PUSH_OFF].SetUV( 0.0f, 1.0f );
		}
	}
	
	public void set_effect( bool is_yes )
	{
		// false highlights the simple mode button and true the full mode button.
		gg_config.show_effect = is_yes;
	
		menu_object[(int)eOBJECT_ID.BTN_EFF_SMP].SetUV( 0.0f, 0.0f );
		menu_object[(int)eOBJECT_ID.BTN_EFF_ALL].SetUV( 0.0f, 0.0f );
		if ( !is_yes )
		{
			menu_object[(int)eOBJECT_ID.BTN_EFF_SMP].SetUV( 0.0f, 1.0f );
		}

		if (is_yes )
		{
			menu_object[(int)eOBJECT_ID.BTN_EFF_ALL].SetUV( 0.0f, 1.0f );
		}
	}
	
	
	// 実際に設定を保存する
	public void set_ok()
	{
		// This is the only place here that calls Save, so edits made through the controls persist
		// only after this call.
		mm4.g_config = gg_config;
		mm4.g_config.Apply();
		mm4.g_config.Save();
	}
	
	/// <summary>
	/// mm4.g_config has not been replaced at this point, since only set_ok assigns it.
	/// </summary>
	public void set_cancel()
	{
		//コンフィグをキャンセルボタンを押したときは保存しないで、適用だけにしてみる
		mm4.g_config.Apply();
		
	}

	
}
