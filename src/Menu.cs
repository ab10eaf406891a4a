/*
 * Drives the garage scene and its first-run tutorial. Start sets up the camera and loads the
 * garage, then, while the tutorial point is not 999, keeps calling UpdateTutorial, which chains
 * downloaded scripts, guided button presses and server progress updates before changing to the Map
 * scene. Guided presses work through shared static state: UpdateGarage or SetTutorialArrow
 * publishes the wanted button in m_tutorial_btn, and a call to SetTutorialButton or
 * SetTutorialScroll clears it and lifts the target onto the tutorial layer. The coroutine then
 * shows the arrow and later restores every saved layer and camera depth. After the tutorial, Start
 * runs the normal garage loop while StartDay watches for the day boundary, and the two coordinate
 * through s_day_update and s_day_quit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Menu : GlobalMonoBehaviour
{
	// チュートリアル中に止まるポイント
	public const int TUTORIAL_LAST = 15;
	// チュートリアルメニュー中に表示するレイヤー
	public const LAYER TUTORIAL_LAYER = LAYER.USER_8;

	// チュートリアルウィンドウの待機時間
	public const float TUTORIAL_WAIT = 2.0f;

	// チュートリアル中のグレー表示の時間
	public const float TUTORIAL_GRAY = 3.0f;

	// ウィンドウ内の必要なボタンのID
	public enum TUTORIAL_BTN
	{
		// 無し
		NONE = 0,
		// ガレージ系
		GARAGE_SORTITE,
		/// <summary>
		/// Members after NONE take consecutive implicit values (GARAGE_SORTITE is 1, GARAGE_KURUMA
		/// is 2, and so on), so inserting or reordering a member changes the number of every member
		/// after it.
		/// </summary>
		GARAGE_KURUMA,
		GARAGE_TEAM,
		GARAGE_SOUKO,
		GARAGE_GACHA,
		GARAGE_TOWN,
		LIST_0_1,
		LIST_0_2,
		LIST_0_3,
		LIST_CHASSIS,
		LIST_HOLE_2,
		LIST_EQ_CHASSIS,
		LIST_EQ_KIJYU,
		TEAM_OK,
		STORY,
		SORTITE_START,
		GACHA_RIGHT,
		GACHA_SP,
		GACHA_PL,
		GACHA_GOLD,
		GACHA_TICKET,
		GACHA_COIN,
		GACHA_T_COUNT,
		GACHA_G_COUNT,
		MENU,
		MENU_GARAGE,
		MENU_KURUMA,
		MENU_SOUKO,
		MENU_TOWN,
		TOWN_SHOP,
		TOWN_KAIZO,
		TOWN_FACILITY,
		KAIZO_ANA,
		SOUKO_PARTS,
		SOUKO_BACK,
		SCROLL,
		SCROLL_TKIJYU,
		SCROLL_HOLE_2,
		SCROLL_CURSOR,
		KURUMA_BACK,
		PARTS_BACK,
		GEAR,
		PRESENT,
		PRESENT_GET,
		ITEM_BUY,
		ITEM_BUY_OK,
		ITEM_BUY_OK2,
		CLOSE,
		FACILITY_N,
		FACILITY_L,
		FACILITY_P,
		FACILITY_W,
		FACILITY_A,
		FACILITY_S,
		KURUMA_SELECT,
		PARTS_BUY_GOU,
		PARTS_GOU,
		PARTS_GOU_SEL,
		// バトル系
		BTL_ATK,
		BTL_KIRIFUDA,
		// マップ中
		MAP_MENU,
		MAP_MENU2,
		MAP_MENU3,
		MAP_ITEM,
		MAP_TILEPACK,
		MAP_TANK,
		MAP_TANK_RECOV,
		MAP_KIRIFUDA,
		MAP_KIRIFUDA2,
		MAP_KIRIFUDA_B,
		MAP_GOUSEI_A,
		MAP_GOUSEI_A2,
		MAP_GOUSEI_B,
		MAP_GOUSEI_B2,
		MAP_GOUSEI_OK,
		QUEST_SEL_LEFT,
		QUEST_SEL_RIGHT,
		QUEST_GO_LEFT,
		QUEST_GO_LEFT_SCROLL,
		QUEST_GO_RIGHT,
		QUEST_GO_RIGHT_SCROLL,

		MAP_CLEAR_LEFT,

		GARAGE_MENU,
		PARTS_TAB_ENG,
	};

	// チュートリアルのループを抜ける
	public static bool m_tutorial_break = false;
	// チュートリアルで押させるボタン（NONEで押下済み）
	public static TUTORIAL_BTN m_tutorial_btn = TUTORIAL_BTN.NONE;
	// チュートリアルの矢印を外部で出したい場合の座標指定
	public static Vector3 m_tutorial_pos = new Vector3();

	///-----------------------------------------------------------
	///   放置期間中にクリアしてた場合に、チュートリアルを戻すために使う。
	///-----------------------------------------------------------
	public static bool m_unlock_tutorial = false;				//チュートリアル放置期間中判定用
	public static bool m_unlock_tutorial_break = false;			//放置期間チュートリアル中断判定用

	// チュートリアル用カメラ
	private static Camera m_tutorial_camera = null;

	// チュートリアル中にガチャ購入数を置き換える量
	public static int m_tutorial_item_num = 0;
	public static bool m_tutorial_arrow_ex = false;
	/// <summary>
	/// Handshake value with the garage. UpdateTutorial sets it to 2 or 4 and pumps the garage until
	/// something else changes it. Start sets it to 0 and then to 1 for tutorial steps 0 and 1.
	/// </summary>
	public static int m_tutorial_garage = 0;
	// 終了時にリストに戻したいオブジェクト
	public static List<GameObject> m_tutorial_obj = null;
	/// <summary>
	/// Holds the layer each entry of m_tutorial_obj had before SetTutorialObj moved it to
	/// TUTORIAL_LAYER. Both lists are appended together and must stay index-aligned, because the
	/// restore loops read m_tutorial_obj_layer[i] for m_tutorial_obj[i].
	/// </summary>
	public static List<LAYER> m_tutorial_obj_layer = null;
	// 終了時にリストに戻したいスクロールバー
	public static List<Camera> m_tutorial_scroll = null;
	/// <summary>
	/// Original depth of each camera in m_tutorial_scroll, appended in the same call and restored
	/// by index when a guided step ends.
	/// </summary>
	public static List<float> m_tutorial_scroll_depth = null;

	// チーム編成画面のボタンのID
	public class TOUCH
	{
		public const int BACK				= 378;	// 戻る(比較)
		public const int TEAM_DECIDE		= 377;	// 決定(比較)
		public const int TEAM_FOMATION		= 133;	// クルマを外す
		public const int KURUMA_COMPARE		= 134;	// クルマ比較
		public const int KURUMA_DECIDE		= 135;	// クルマを決定
		public const int KURUMA_VIEW		= 240;	// パーツ情報
		public const int KURUMA_INFO_DETAIL	= 320;	// 解説
		public const int KURUMA_INFO_BACK	= 321;	// パーツ情報閉じる
		public const int TEAM_NEXT			= 391;	// 右移動
		public const int TEAM_PREV			= 392;	// 左移動
	}

	// ゲームのモード
	private enum MODE_ID
	{
		GARAGE,					// 格納庫モード
	};

	// チュートリアルのステータス
	string m_tutorial_callname = null;																		// 入力された名前
	/// <summary>
	/// Set to 1 or 2 by ShowCharaSelect depending on which of the two choices is picked (1 by
	/// default). It is then sent unchanged to the server as the gender value.
	/// </summary>
	int m_tutorial_mode = 0;																				// 選択したキャラ
	/// <summary>
	/// Created in Start only when the tutorial branch runs. Every arrow method dereferences it, so
	/// they depend on that load having happened first.
	/// </summary>
	public GameObject2 m_tutorial_arrow = null;

	//------------------------
	//   チュートリアルの分岐
	//------------------------
	byte m_tutorial_step = 0;

	//-------------------
	//   ガレージ処理
	//-------------------
	public CUiGarage m_garage = null;
	// ゲームループに戻った時の状態
	private int m_map_return_proc = 0;

	// 日付変更処理中
	private static bool s_day_update = false;
	// ガレージ終了中
	private static bool s_day_quit = false;

    /// <summary>
    /// チュートリアル中か判定します
    /// </summary>
    /// <returns>True = チュートリアルです</returns>
	public static bool IsTutorial()
	{
		// 999 is the point written by the final SetProgress call, so any other value counts as an
		// unfinished tutorial. A finished player can still be put back into tutorial mode through
		// m_unlock_tutorial.
		if( UserWork.TutorialPoint != 999 )
		{
			return true;
		}

        if (m_unlock_tutorial == true)
        {
            return true;
        }

		return false;
	}

    /// <summary>
    /// チュートリアルのボタンをあがるすると、TouchMの持っているオブジェクトに登録
    /// </summary>
    /// <param name="a">タッチを確認するオブジェクト</param>
    /// <param name="b">画面上に出すGameObject2</param>
    public static void SetTutorialButton(GameObject a, GameObject2 b=null)
    {
        // The object is registered for touch checking, then its layer is saved and switched to the
        // tutorial layer. b, when given, is only moved to the tutorial layer; its old layer is not
        // recorded, so the restore loops do not touch it.
        InputManager.SetTouchObjChk(a);
        SetTutorialObj(a);
        if(b != null)
        {
            UT.SetLayer(b.m_obj,Menu.TUTORIAL_LAYER);
        }
    }

    /// <summary>
    /// スクロールバーを変更する
    /// </summary>
    public static void SetTutorialScroll(GameObject a, Camera b)
    {
        // Registers a for touch checking and raises camera b above the tutorial camera. Unlike
        // SetTutorialButton, the object's own layer is left unchanged.
        InputManager.SetTouchObjChk(a);
        SetTutorialObjScroll(b);
    }

    //リストのObjにタッチボタンを戻す
    public static void SetTutorialObj(GameObject a)
	{
		// Clearing the wanted button is the signal that the waiting loops in UpdateGarage,
		// SetTutorialArrow and UpdateTutorial poll for, so registering an object is what lets a
		// guided step move on.
		m_tutorial_btn = TUTORIAL_BTN.NONE;

		// The lists are created lazily. The restore code at the end of each guided step sets them
		// back to null, so each step starts with empty lists.
		if (m_tutorial_obj == null)
		{
			m_tutorial_obj = new List<GameObject>();
		}
		m_tutorial_obj.Add( a );

		if (m_tutorial_obj_layer == null)
		{
			m_tutorial_obj_layer = new List<LAYER>();
		}
		// The current layer is captured before the next line overwrites it. Swapping these two
		// steps would record TUTORIAL_LAYER, and the restore would leave the object on it.
		m_tutorial_obj_layer.Add((LAYER)a.layer);
		UT.SetLayer(a, TUTORIAL_LAYER);
	}

    /// <summary>
    /// スクロールバーが戻したら表示順も戻して照会
    /// </summary>
    public static void SetTutorialObjScroll(Camera a)
    {
        // Same release signal as in SetTutorialObj: any loop waiting for a registration sees NONE
        // and moves on.
        m_tutorial_btn = TUTORIAL_BTN.NONE; 
        if (m_tutorial_scroll == null)
        {
            m_tutorial_scroll = new List<Camera>();
        }
        m_tutorial_scroll.Add(a);

        if (m_tutorial_scroll_depth == null)
        {
            m_tutorial_scroll_depth = new List<float>();
        }
        // The depth is saved before it is changed, so the end of the step can put the camera back
        // where it was.
        m_tutorial_scroll_depth.Add(a.depth);

        // Places the camera one above the tutorial camera; with the usual tutorial camera depth of
        // 13, the scroll camera gets 14. If no tutorial camera exists yet, the depth is still
        // recorded but left as it is.
        if (m_tutorial_camera != null)
        {
            a.depth = m_tutorial_camera.depth + 1;
        }
    }

	/// <summary>
	/// Releases the garage UI when this component is destroyed. The tutorial and scene-change paths
	/// release it and null it themselves, so the null check keeps it from being released twice.
	/// </summary>
	public override void _OnDestroy()
	{
		if( m_garage != null )
		{
			m_garage.release();
			m_garage = null;
		}
	}

	/// <summary>
	/// スクリプトの呼び出し。
	/// </summary>
	public IEnumerator CallScript (string scp_name)
	{
		// Waits for UI creation to finish and the texture cache queue to drain, so the script does
		// not start while assets are still arriving.
		while( CUiManager.is_create_end() == false )
		{
			yield return 0;
		}
		while( GL.m_server.IsLoadCacheTexQueue() == true )
		{
			yield return 0;
		}
		// The name gets the folder prefix, e.g. "scptutorial01T000" becomes
		// "script/scptutorial01T000". The download adds ".bytes", while Scp receives the prefixed
		// name without the extension.
		scp_name = "script/" + scp_name;
		yield return StartCoroutine( GL.m_server.DownloadBytes( scp_name + ".bytes" ) );
		Scp scp = new Scp( scp_name, false, GL.m_camera.transform.position );
		// The garage keeps updating on every frame the script runs, so its UI stays live behind
		// the script. This requires m_garage to be non-null. Scp.Update returning false ends the
		// loop, and the script is deleted.
		while( true )
		{
			if( scp.Update() == false )
			{
				break;
			}
			m_garage.update();
			yield return 0;
		}
		scp.Delete();
	}

	/// <summary>
	/// 入力UI呼び出し
	/// </summary>
	private IEnumerator ShowInputName( string msg )
	{
		// Cleared first so a caller never sees a name left over from an earlier prompt.
		m_tutorial_callname = string.Empty;
		// Dialog-layer touches are enabled only while the prompt is open and disabled again once
		// it closes.
		InputManager.SetTouchDisable( LAYER.DIALOG, false );
		bool is_keyboard = false;
		CUiMessageWindow msgWindow = new CUiMessageWindow();
		msgWindow.initialize(1, 1, LAYER.DIALOG);
		msgWindow.set_text( msg );
		while( true )
		{
			// Two-state loop. While no keyboard is open, the window is polled for a keyboard
			// request, and the OS keyboard opens with the field's current text. Once it is open,
			// UpdateKeyboard is polled until it returns non-null text, which is written back into
			// the field before the keyboard closes.
			if( is_keyboard == false )
			{
				if( msgWindow.is_keyboard() == true )
				{
					InputManager.StartKeyboard( msgWindow.get_find_text(), TouchScreenKeyboardType.Default );
                    is_keyboard = true;
				}
			}
			else
			{
				string tmp = InputManager.UpdateKeyboard( 14 );
				if( tmp != null )
				{
					msgWindow.set_find_text( tmp );
					InputManager.EndKeyboard();
					is_keyboard = false;
				}
			}
			// Yields one frame per pass until the window reports it has ended. Only then is the
			// field text read, the window released and the result stored.
			if( msgWindow.is_end() == false )
			{
				yield return 0;
				continue;
			}
			string msgname = msgWindow.get_find_text();
			msgWindow.release();
			msgWindow = null;
			m_tutorial_callname = msgname;
			InputManager.SetTouchDisable( LAYER.DIALOG, true );
			break;
		}
	}

	/// <summary>
	/// キャラ選択UI呼び出し
	/// </summary>
	private IEnumerator ShowCharaSelect()
	{
		// The extra camera is created only when the chosen layer equals the tutorial layer, and it
		// is deleted at the end only if it was created.
		Camera ui_camera = null;
		LAYER layer = LAYER.DIALOG;
		if( layer == TUTORIAL_LAYER )
		{
			ui_camera = GL.AddCameraUiEx( string.Empty, layer );
		}
		FadeManager.PlayGray( 3.0f, layer, 100.0f );
		InputManager.SetTouchDisable( layer, false );
		// Both layouts are queued together, and the loop waits for loading to finish before either
		// is instantiated.
		CUiManager.load_file( "tutorial_charaselct", null );
		CUiManager.load_file( "tutorial_charaselct_OK", null );
		while( CUiManager.is_file_load_end() == false )
		{
			yield return 0;
		}
		GameObject2 charaselect = CUiManager.create_object( "tutorial_charaselct" );
		charaselect.SetLayer( layer );
		GameObject2 charaselect_ok = CUiManager.create_object( "tutorial_charaselct_OK" );
		charaselect_ok.SetLayer( layer );
		// The numeric indices used later refer to the positions given in these FindList entries.
		// Changing an entry's index changes which object those lines hide, recolor or animate.
		GameObject2[] charaselect_child = new GameObject2[6];
		FindList.Set( charaselect, ref charaselect_child, new FindList[]
		{
			new FindList( 0, "gemma" ),
			new FindList( 1, "nao" ),
			new FindList( 2, "btn_dialog_ok" ),
			new FindList( 3, "btn_gemma" ),
			new FindList( 4, "btn_nao" ),
			new FindList( 5, "text_option_window_title" ),
		} );
		GameObject2[] charaselect_ok_child = new GameObject2[5];
		FindList.Set( charaselect_ok, ref charaselect_ok_child, new FindList[]
		{
			new FindList( 0, "btn_dialog_ok" ),
			new FindList( 1, "btn_dialog_cancel" ),
			new FindList( 2, "gemma" ),
			new FindList( 3, "nao00" ),
			new FindList( 4, "text_option_window_title" ),
		} );
		// Buttons and titles start hidden and both windows have touch disabled. They appear only
		// once each window's intro animation has finished.
		charaselect_ok_child[2].SetVisible( false, false );
		charaselect_ok_child[3].SetVisible( false, false );
		charaselect_child[2].SetVisible( false, false );
		charaselect_child[5].SetVisible( false, false );
		charaselect_ok_child[0].SetVisible( false, false );
		charaselect_ok_child[1].SetVisible( false, false );
		charaselect_ok_child[4].SetVisible( false, false );
		charaselect.SetTouchEnabled( false );
		charaselect_ok.SetTouchEnabled( false );

		// The first choice starts selected: mode 1, with child 0 at full color and child 1 dimmed
		// to half brightness.
		m_tutorial_mode = 1;
		GameObject2 not_enable_obj = charaselect_child[1];
		not_enable_obj.SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		GameObject2 select_obj = charaselect_child[0];
		int main_mode = 0;
		// State machine, one pass per frame. 0 plays the intro; 1 waits for it and enables input;
		// 2 toggles between the two choices on 607 and 608 and confirms on 63; 3 and 4 animate
		// into the confirm window; 5 accepts 63 or 62; 6 waits for the outro and ends; 7 waits for
		// the outro and returns to 0 to choose again.
		while( true )
		{
			bool is_end = false;
			switch( main_mode )
			{
			case 0:
				// 選択画面の表示開始
				charaselect.SetAnimClip( "001", true );
				main_mode = 1;
				break;
			case 1:
				if( charaselect.IsEndAnim() == true )
				{
					charaselect.SetAnimClip( "002", true );
					charaselect_child[2].SetAnimClip( "Take 001", false );
					charaselect_child[2].SetVisible( true, false );
					charaselect_child[5].SetVisible( true, false );
					charaselect.SetTouchEnabled( true );
					main_mode = 2;
				}
				break;
			case 2:
				// キャラ選択
				switch( InputManager.GetTouchBtnId( true ) )
				{
				case 607:
					if( InputManager.IsRelease( true ) == true )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
						m_tutorial_mode = 1;
						select_obj = charaselect_child[0];
						not_enable_obj = charaselect_child[1];
						select_obj.SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
						not_enable_obj.SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
					}
					break;
				case 608:
					if( InputManager.IsRelease( true ) == true )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
						m_tutorial_mode = 2;
						select_obj = charaselect_child[1];
						not_enable_obj = charaselect_child[0];
						select_obj.SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
						not_enable_obj.SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
					}
					break;
				case 63:
					if( InputManager.IsRelease( true ) == true )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						charaselect.SetAnimClip( "003", true );
						charaselect_child[3].SetAnimClip( "004", false );
						charaselect_child[4].SetAnimClip( "004", false );
						charaselect.SetTouchEnabled( false );
						charaselect_child[2].SetVisible( false, false );
						charaselect_child[5].SetVisible( false, false );
						main_mode = 3;
					}
					break;
				}
				break;
			case 3:
				if( charaselect.IsEndAnim() == true )
				{
					charaselect_ok.SetAnimClip( "001", true );
					select_obj.SetAnimClip( "004", false );
					main_mode = 4;
				}
				break;
			case 4:
				if( charaselect_ok.IsEndAnim() == true )
				{
					charaselect_ok.SetAnimClip( "002", true );
					charaselect_ok_child[0].SetAnimClip( "Take 001", false );
					charaselect_ok_child[1].SetAnimClip( "Take 001", false );
					charaselect_ok_child[0].SetVisible( true, false );
					charaselect_ok_child[1].SetVisible( true, false );
					charaselect_ok_child[4].SetVisible( true, false );
					charaselect_ok.SetTouchEnabled( true );
					select_obj.SetAnimClip( "005", false );
					main_mode = 5;
				}
				break;
			case 5:
				// 確認
				switch( InputManager.GetTouchBtnId( true ) )
				{
				case 63:
					if( InputManager.IsRelease( true ) == true )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
						main_mode = 6;
					}
					break;
				case 62:
					if( InputManager.IsRelease( true ) == true )
					{
						SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
						main_mode = 7;
					}
					break;
				}
				// Both answers share the same outro. main_mode is above 5 only if one of the two
				// buttons was released on this frame.
				if( main_mode > 5 )
				{
					charaselect_ok.SetAnimClip( "003", true );
					charaselect_ok_child[0].SetVisible( false, false );
					charaselect_ok_child[1].SetVisible( false, false );
					charaselect_ok_child[4].SetVisible( false, false );
					charaselect_ok.SetTouchEnabled( false );
					select_obj.SetAnimClip( "006", false );
				}
				break;
			case 6:
				if( charaselect_ok.IsEndAnim() == true )
				{
					is_end = true;
				}
				break;
			case 7:
				// 選び直し
				if( charaselect_ok.IsEndAnim() == true )
				{
					main_mode = 0;
				}
				break;
			}
			if( is_end == true )
			{
				break;
			}
			yield return 0;
		}
		// Cleanup runs only after mode 6 finishes. It releases both layouts, deletes the objects,
		// disables dialog touches again and ends the gray overlay started above.
		CUiManager.release_file( "tutorial_charaselct" );
		CUiManager.release_file( "tutorial_charaselct_OK" );
		charaselect.Delete();
		charaselect_ok.Delete();
		InputManager.SetTouchDisable( layer, true );
		if( ui_camera != null )
		{
			GL.DeleteCameraEx( ui_camera );
		}
		FadeManager.EndGray();
	}

	/// <summary>
	/// とある座標をタップさせる
	/// </summary>
	private IEnumerator SetTutorialArrow( TUTORIAL_BTN btn )
	{
		//-----------------------------
		// 初期化
		//-----------------------------
		float posX = 0;
		// Positions not set in the switch below stay at 0,0.
		float posY = 0;

		// The tutorial camera is created once and shared. SetTutorialObjScroll reads its depth of
		// 13 to place scroll cameras above it.
		if( m_tutorial_camera == null )
		{
			m_tutorial_camera = GL.AddCameraUiEx( string.Empty, TUTORIAL_LAYER );
			m_tutorial_camera.depth = 13.0f;
		}

        //グレー表示
        FadeManager.PlayGray(3.0f, LAYER.USER_8, 100.0f);
        
		// Only five buttons have positions here; any other value shows the arrow at the origin.
		switch ( btn )
		{
		case TUTORIAL_BTN.QUEST_SEL_LEFT:
            posX = -280f;
            posY = 225f;
            break;
		case TUTORIAL_BTN.QUEST_SEL_RIGHT:
            posX = 280f;
            posY = 165f;
            break;
		case TUTORIAL_BTN.QUEST_GO_LEFT:
            posX = -280f;
            posY = 180f;
            break;
		case TUTORIAL_BTN.QUEST_GO_RIGHT:
            posX = 280f;
            posY = 180f;
            break;
		case TUTORIAL_BTN.GARAGE_MENU:
            posX = -107.0f;
            posY = -125.0f;
			break;
            //矢印に出す位置そのものはここで指定をしておく。
		}

		// Publishing the button and then waiting for NONE hands control to whatever registers the
		// target object. This wait does not call m_garage.update(), so the registration has to
		// come from other running code.
		m_tutorial_btn = btn;

        while (m_tutorial_btn != TUTORIAL_BTN.NONE)
        {
            yield return 0;
        }

		// The arrow is shown only after registration and stays for TUTORIAL_WAIT, 2 seconds. After
		// that, everything this step changed is undone.
		m_tutorial_arrow.SetPos(posX, posY);
		m_tutorial_arrow.SetVisible(true, false);
		m_tutorial_arrow.SetLayer(TUTORIAL_LAYER);

        //待機
		yield return new WaitForSeconds(TUTORIAL_WAIT);

        //待機終了後、元に戻す
		m_tutorial_arrow.SetVisible(false, false);
		// Restores each registered object to its saved layer by index. Destroyed entries are
		// skipped, but their saved layers still occupy their slots, which keeps the two lists
		// aligned. Both lists are then cleared and nulled.
		if (m_tutorial_obj != null && m_tutorial_obj_layer != null)
		{
			for(int i = 0,imax=m_tutorial_obj.Count;i<imax;++i)
			{
                if(m_tutorial_obj[i] != null)
                {
                    UT.SetLayer(m_tutorial_obj[i], m_tutorial_obj_layer[i]);
                }
			}
			m_tutorial_obj.Clear();
			m_tutorial_obj = null;
			m_tutorial_obj_layer.Clear();
			m_tutorial_obj_layer = null;
		}
		// Same restore for the scroll cameras and their saved depths.
		if (m_tutorial_scroll != null && m_tutorial_scroll_depth != null)
		{
			for(int i = 0,imax=m_tutorial_scroll.Count;i<imax;++i)
			{
                if (m_tutorial_scroll[i] != null)
                {
                    m_tutorial_scroll[i].depth = m_tutorial_scroll_depth[i];
                }
			}
			m_tutorial_scroll.Clear();
			m_tutorial_scroll = null;
			m_tutorial_scroll_depth.Clear();
			m_tutorial_scroll_depth = null;
		}
		// The shared tutorial camera is destroyed here, so the next guided step builds a new one.
		if( m_tutorial_camera != null )
		{
			GL.DeleteCameraEx( m_tutorial_camera );
			m_tutorial_camera = null;
		}

        //グレー表示の終了
        FadeManager.EndGray();

	}

	/// <summary>
	/// 指定座標に矢印を一定時間表示する
	/// </summary>
	private IEnumerator SetTutorialArrow( float x, float y, float z = 0.0f )
	{
		// Unlike the button overload, this neither waits for a registration nor changes layers,
		// cameras or the gray overlay. Callers set the arrow's layer beforehand.
		m_tutorial_arrow.SetPos(x, y);
		m_tutorial_arrow.SetVisible(true, false);
		yield return new WaitForSeconds(TUTORIAL_WAIT);
		m_tutorial_arrow.SetVisible(false, false);
	}

	/// <summary>
	/// 矢印表示
	/// </summary>
	public void SetArrow(LAYER layer, float x, float y, float z=0.0f)
	{
		// Rotation is reset to zero on each call, so a 180 rotation left by an earlier
		// UpdateGarage step does not carry over.
		m_tutorial_arrow.SetLayer( layer );
		m_tutorial_arrow.SetPos( x, y, z );
		m_tutorial_arrow.SetRotZ(0.0f);
		m_tutorial_arrow.SetVisible(true, false);
	}

	/// <summary>
	/// 矢印表示（レイヤーはそのまま）
	/// </summary>
	public void SetArrow(float x, float y, float z=0)
	{
		// Same as the overload above but keeps whatever layer the arrow already has.
		m_tutorial_arrow.SetPos(x, y, z);
		m_tutorial_arrow.SetRotZ(0.0f);
		m_tutorial_arrow.SetVisible(true, false);
	}

	/// <summary>
	/// ガレージの更新処理
	/// </summary>
	public IEnumerator UpdateGarage()
	{
		// Free-running variant. It pumps the garage every frame, with no arrow or gray overlay,
		// until m_tutorial_break or m_unlock_tutorial_break is set from outside. An m_tutorial_btn
		// value set by the caller just before stays in effect, because this overload does not
		// touch it.
		while( CUiManager.is_create_end() == false )
		{
			yield return 0;
		}
		// Flags are cleared before the loop so a break left over from an earlier step does not end
		// this one at once. They are cleared again afterward for the next step.
		m_tutorial_break = false;
		m_unlock_tutorial_break = false;
		
        Debug.LogWarning("TUTORIAL LOOP");
		while( true )
		{
			m_garage.update();
			if( m_tutorial_break || m_unlock_tutorial_break )
			{
				break;
			}
			yield return 0;
		}
        Debug.LogWarning("TUTORIAL LOOP END");
        
        m_tutorial_break = false;
		m_unlock_tutorial_break = false;
		// Touch-object registrations made during the step are dropped so they do not affect the
		// next one.
		InputManager.ResetTouchObjChk();
	}

	/// <summary>
	/// ガレージ更新処理 ボタン指定
	/// </summary>
	public IEnumerator UpdateGarage( TUTORIAL_BTN btn )
	{
		// Guided variant. It picks an arrow position for btn and publishes btn as the wanted
		// button. It then pumps the garage until the garage finishes or a break flag is set,
		// showing the arrow once a registration has cleared m_tutorial_btn.
		while( CUiManager.is_create_end() == false )
		{
			yield return 0;
		}
		//-----------------------------
		// 初期化
		//-----------------------------
		bool is_arrow = false;
		// arrow_z is applied as the arrow's Z rotation, not its depth. The buttons that set it to
		// 180 get the arrow turned half a circle.
		float arrow_x = 0;
		float arrow_y = 0;
		float arrow_z = 0;


		// Buttons missing from this switch leave is_arrow false, so their loop runs without an
		// arrow. Several buttons share coordinates; e.g. the three LIST_0_x entries all start at
		// 280,215, though their arrows are later placed by their own cases.
		switch (btn)
		{
		case TUTORIAL_BTN.GARAGE_SORTITE:is_arrow = true;arrow_x = 485;arrow_y =-140;break;			//出撃ボタン
		case TUTORIAL_BTN.GARAGE_KURUMA:is_arrow = true;arrow_x = -237;arrow_y = -175; break;
		case TUTORIAL_BTN.GARAGE_TEAM:is_arrow = true; arrow_x = -370; arrow_y = -175; break;
		case TUTORIAL_BTN.GARAGE_SOUKO:is_arrow = true; arrow_x = 25; arrow_y = -175; break;
		case TUTORIAL_BTN.GARAGE_GACHA:is_arrow = true; arrow_x = 150; arrow_y = -175; break;
		case TUTORIAL_BTN.GARAGE_TOWN:is_arrow = true;arrow_x = 281;arrow_y = -175; break;
		case TUTORIAL_BTN.LIST_0_1:is_arrow = true;arrow_x = 280;arrow_y =215;break;
		case TUTORIAL_BTN.LIST_0_2:is_arrow = true;arrow_x = 280;arrow_y =215;break;
		case TUTORIAL_BTN.LIST_0_3:is_arrow = true;arrow_x = 280;arrow_y =215;break;
		case TUTORIAL_BTN.LIST_CHASSIS:is_arrow = true;arrow_x = 300;arrow_y =60;break;
		case TUTORIAL_BTN.TEAM_OK:is_arrow = true;arrow_x = 10;arrow_y =-210;break;
		case TUTORIAL_BTN.STORY:is_arrow = true;arrow_x = 280;arrow_y =165;break;
		case TUTORIAL_BTN.SORTITE_START:is_arrow = true;arrow_x =173;arrow_y =-250;arrow_z = 180;break;
		case TUTORIAL_BTN.GACHA_RIGHT:is_arrow = true;arrow_x = 340;arrow_y =65;break;
		case TUTORIAL_BTN.GACHA_SP:is_arrow = true;arrow_x =0;arrow_y =250;break;
		case TUTORIAL_BTN.GACHA_PL:is_arrow = true; arrow_x = 0; arrow_y = 250; break;
		case TUTORIAL_BTN.GACHA_GOLD:is_arrow = true; arrow_x = 0; arrow_y = 250; break;
		case TUTORIAL_BTN.GACHA_TICKET:is_arrow = true;arrow_x =315;arrow_y =140;break;
		case TUTORIAL_BTN.GACHA_COIN:is_arrow = true;arrow_x = 315;arrow_y = 90;break;
		case TUTORIAL_BTN.GACHA_T_COUNT:is_arrow = true; arrow_x = -220; arrow_y = 70; break;
		case TUTORIAL_BTN.GACHA_G_COUNT:is_arrow = true; arrow_x = -220; arrow_y = 70; break;
		case TUTORIAL_BTN.MENU:is_arrow = true;arrow_x = -510;arrow_y =200;arrow_z = 180;break;
		case TUTORIAL_BTN.MENU_GARAGE:is_arrow = true; arrow_x = -406; arrow_y = -170; break;
		case TUTORIAL_BTN.MENU_KURUMA:is_arrow = true; arrow_x = -135; arrow_y = -175; break;
		case TUTORIAL_BTN.MENU_SOUKO:is_arrow = true; arrow_x = 139; arrow_y = -175; break;
		case TUTORIAL_BTN.MENU_TOWN:is_arrow = true;arrow_x = 411;arrow_y = -170;break;
		case TUTORIAL_BTN.TOWN_SHOP:is_arrow = true;arrow_x =-35;arrow_y = 40;break;			//ショップ
		case TUTORIAL_BTN.TOWN_KAIZO:is_arrow = true;arrow_x = 355;arrow_y = 30;break;			//改造屋
		case TUTORIAL_BTN.TOWN_FACILITY: is_arrow = true; arrow_x = 355; arrow_y = -70; break;			//屋外操縦施設
		case TUTORIAL_BTN.KAIZO_ANA:is_arrow = true;arrow_x = -45;arrow_y = 35;break;			//建物
		case TUTORIAL_BTN.SOUKO_PARTS:is_arrow = true; arrow_x = -205; arrow_y = 220; break;
		case TUTORIAL_BTN.SOUKO_BACK:is_arrow = true; arrow_x = 515; arrow_y = 200; arrow_z = 180; break;
		case TUTORIAL_BTN.KURUMA_BACK:is_arrow = true; arrow_x = 515; arrow_y = 200; arrow_z = 180; break;
		case TUTORIAL_BTN.PARTS_BACK:is_arrow = true; arrow_x = 515; arrow_y = 200; arrow_z = 180; break;
		case TUTORIAL_BTN.GEAR:is_arrow = true; arrow_x = -516; arrow_y = 220; break;
		case TUTORIAL_BTN.PRESENT:is_arrow = true; arrow_x = -35; arrow_y = 220; break;
		case TUTORIAL_BTN.PRESENT_GET:is_arrow = true; arrow_x = 4; arrow_y = -165; break;
		case TUTORIAL_BTN.ITEM_BUY:is_arrow = true; arrow_x = 355; arrow_y = 30; break;
		case TUTORIAL_BTN.ITEM_BUY_OK:is_arrow = true; arrow_x = 287; arrow_y = -150; break;
		case TUTORIAL_BTN.ITEM_BUY_OK2:is_arrow = true; arrow_x = 220; arrow_y = -110; break;
		case TUTORIAL_BTN.FACILITY_N:is_arrow = true; arrow_x = 0; arrow_y = 0; break;
		case TUTORIAL_BTN.FACILITY_L:is_arrow = true; arrow_x = 0; arrow_y = 95; break;
		case TUTORIAL_BTN.FACILITY_P:is_arrow = true; arrow_x = 360; arrow_y = 95; break;
		case TUTORIAL_BTN.FACILITY_W:is_arrow = true; arrow_x = -360; arrow_y = -50; break;
		case TUTORIAL_BTN.FACILITY_A:is_arrow = true; arrow_x = 0; arrow_y = -50; break;
		case TUTORIAL_BTN.FACILITY_S:is_arrow = true; arrow_x = 360; arrow_y = -50; break;
		case TUTORIAL_BTN.KURUMA_SELECT:is_arrow = true;arrow_x =-40;arrow_y = 100;break;
		case TUTORIAL_BTN.PARTS_BUY_GOU:is_arrow = true; arrow_x = -180; arrow_y = 280; break;
		case TUTORIAL_BTN.PARTS_GOU:is_arrow = true; arrow_x = -115; arrow_y = 280; break;
		case TUTORIAL_BTN.PARTS_GOU_SEL:is_arrow = true; arrow_x = 300; arrow_y = 185; break;
		case TUTORIAL_BTN.QUEST_GO_LEFT: is_arrow = true; arrow_x = -280; arrow_y = 180; break;
		case TUTORIAL_BTN.PARTS_TAB_ENG: is_arrow = true; arrow_x = 295; arrow_y = 220; break;
		}
		// For SORTITE_START, two scroll steps are walked first. Each is published in turn and the
		// garage is pumped until a registration clears it; only then is the start button itself
		// published.
		if( btn == TUTORIAL_BTN.SORTITE_START )
		{
			if( m_tutorial_camera == null )
			{
				m_tutorial_camera = GL.AddCameraUiEx( string.Empty, TUTORIAL_LAYER );
				m_tutorial_camera.depth = 13.0f;
			}
			TUTORIAL_BTN[] list = new TUTORIAL_BTN[]
			{
				TUTORIAL_BTN.QUEST_GO_LEFT_SCROLL,				// スクロール
                TUTORIAL_BTN.QUEST_GO_RIGHT_SCROLL,				// スクロール
			};
			for( int i = 0, imax = list.Length; i < imax; i++ )
			{
				m_tutorial_btn = list[i];
				while( m_tutorial_btn != TUTORIAL_BTN.NONE )
				{
					m_garage.update();
					yield return 0;
				}
			}
		}
		else
		{
			if( m_tutorial_camera == null )
			{
				m_tutorial_camera = GL.AddCameraUiEx( string.Empty, TUTORIAL_LAYER );
				m_tutorial_camera.depth = 13.0f;
			}
		}

		m_tutorial_break = false;
		m_unlock_tutorial_break = false;
		// Published only after the flags are reset, so the loop below waits for this button's
		// registration.
		m_tutorial_btn = btn;
        Debug.LogWarning("TUTORIAL LOOP");
		// The two count buttons pass -400 instead of 100 as the last PlayGray argument. Their
		// arrow is likewise placed at z -400 below, while other arrows on the tutorial layer use
		// -100.
		if( btn == TUTORIAL_BTN.GACHA_G_COUNT || btn == TUTORIAL_BTN.GACHA_T_COUNT )
		{
			FadeManager.PlayGray( 3.0f, TUTORIAL_LAYER, -400.0f );
		}
		else
		{
			FadeManager.PlayGray( 3.0f, TUTORIAL_LAYER, 100.0f );
		}
		// Ends when the garage reports it has finished or when a break flag is raised from
		// outside. The garage is updated before the checks, so the frame that sets a flag is still
		// processed.
		while( m_garage.is_finish() == false )
		{
			m_garage.update();
			if( is_arrow == true )
			{
				// The arrow is placed only once: is_arrow is cleared as soon as the wanted button
				// reads NONE, so later frames never reposition it.
				if( m_tutorial_btn == TUTORIAL_BTN.NONE )
				{
					is_arrow = false;
					switch (btn)
					{
					case TUTORIAL_BTN.GACHA_T_COUNT:
					case TUTORIAL_BTN.GACHA_G_COUNT:
						SetArrow(LAYER.USER_8, arrow_x, arrow_y, -400.0f);
						break;
					// The LIST_0_x entries override their table coordinates. Their arrows go to x
					// 1500 on LAYER.USER_1, with y 140, 45 or -55 for the first, second or third
					// list entry.
					case TUTORIAL_BTN.LIST_0_1:
						SetArrow(LAYER.USER_1, 1500, 140, -100);
						break;
					case TUTORIAL_BTN.LIST_0_2:
						SetArrow(LAYER.USER_1, 1500, 45, -100);
						break;
					case TUTORIAL_BTN.LIST_0_3:
						SetArrow(LAYER.USER_1, 1500, -55, -100);
						break;
					// KAIZO_ANA uses m_tutorial_pos instead of its table entry, so whatever set
					// m_tutorial_pos before the registration decides where the arrow lands.
					case TUTORIAL_BTN.KAIZO_ANA:
                        SetArrow(LAYER.USER_8, m_tutorial_pos.x, m_tutorial_pos.y, -100.0f);
						break;
					default:
						SetArrow(LAYER.USER_8, arrow_x, arrow_y, -100.0f);
						break;
					}
					// Rotation is applied after SetArrow, because SetArrow resets it to zero.
					m_tutorial_arrow.SetRotZ(arrow_z);
				}
			}
			
			//アップデートの終了条件
			if( ( m_tutorial_break == true ) || ( m_unlock_tutorial_break == true ) )
			{
				break;
			}
			yield return 0;
		}
        Debug.LogWarning("TUTORIAL LOOP END");
		//--------------------
		//解放系
		//--------------------
		FadeManager.EndGray();
		// Cleanup mirrors the button overload of SetTutorialArrow. The camera is deleted, layers
		// and scroll depths are restored by index and the lists nulled, then the flags and touch
		// registrations are reset and the arrow is hidden.
		if( m_tutorial_camera != null )
		{
			GL.DeleteCameraEx( m_tutorial_camera );
			m_tutorial_camera = null;
		}
		if (m_tutorial_obj != null && m_tutorial_obj_layer != null)
		{
			for(int i = 0,imax=m_tutorial_obj.Count;i<imax;++i)
			{
				if(m_tutorial_obj[i] != null)
				{
					UT.SetLayer(m_tutorial_obj[i], m_tutorial_obj_layer[i]);
				}
			}
			m_tutorial_obj.Clear();
			m_tutorial_obj = null;
			m_tutorial_obj_layer.Clear();
			m_tutorial_obj_layer = null;
		}
		if (m_tutorial_scroll != null && m_tutorial_scroll_depth != null)
		{
			for(int i = 0,imax=m_tutorial_scroll.Count;i<imax;++i)
			{
				if (m_tutorial_scroll[i] != null)
				{
					m_tutorial_scroll[i].depth = m_tutorial_scroll_depth[i];
				}
			}
			m_tutorial_scroll.Clear();
			m_tutorial_scroll = null;
			m_tutorial_scroll_depth.Clear();
			m_tutorial_scroll_depth = null;
		}
		m_tutorial_break = false;
		m_unlock_tutorial_break = false;
		m_tutorial_arrow.SetVisible(false, false);
		InputManager.ResetTouchObjChk();
	}

	/// <summary>
	/// チュートリアルのポイント変更
	/// </summary>
	private IEnumerator SetProgress(int point)
	{
		// Progress only moves forward: the request is skipped unless point is above the stored
		// point, except 999, which is always sent. E.g. with a stored point of 8, SetProgress(5)
		// does nothing and SetProgress(9) is sent. A failed request is retried without limit until
		// it succeeds.
		if( UserWork.TutorialPoint < point || point == 999 )
		{
			AGAPI.Context<AGDummyAPI> ctx;
			do
			{
				ctx = AGAPI.Tutorial.SetProgress( point );
				yield return StartCoroutine( ctx.WaitForAPI() );
			}
			while( ctx.result != AGAPI.APIResult.Success );
		}
	}

	/// <summary>
	/// チュートリアル本体
	/// </summary>
	private IEnumerator UpdateTutorial()
	{
		//---------------------
		//まず　何個かNPCのトークシーンを挟みつつ、ユーザーネームを設定。
		//その後、クエスト0-1
		//ガチャの紹介ののち、クエスト0-2
		//プレゼントと買い物ののち、クエスト0-3
		//最後にガチャ
		//---------------------
		switch (m_tutorial_step)
		{
		// Step 0 plays the intro script, repeats the name prompt until the server accepts a name,
		// and records point 1. The case ends with break, so the loop in Start calls this method
		// again and step 1 runs next.
		case 0://一番最初に呼ばれる
            //名前入力
			yield return StartCoroutine( CallScript( "scptutorial01T000" ) );
		    while (true)
			{
				// Each attempt gets its own gray overlay, ended before the request is sent, so a
				// rejected name simply reopens the prompt.
				FadeManager.PlayGray( 3.0f, LAYER.DIALOG, 0.0f );
				yield return StartCoroutine(ShowInputName("名前入力\r\nこの名前は後で変更することが可能です。\r\n<color=red>（１～８文字入力できます。）</color>"));
				FadeManager.EndGray();
				AGAPI.Context<AGLogin> ctx = AGAPI.Support.SetName(  m_tutorial_callname );
				yield return StartCoroutine( ctx.WaitForAPI() );
				if( ctx.result == AGAPI.APIResult.Success )
				{
					break;
				}
			}
			m_tutorial_step = 1;
			yield return StartCoroutine( SetProgress( 1 ) );
			break;
		case 1:
			yield return StartCoroutine( CallScript( "scptutorial01T001" ) );
			// Sets the garage handshake to 2 and pumps the garage until something changes it. It
			// then waits two more seconds before recording point 2.
			m_tutorial_garage = 2;
			while( m_tutorial_garage == 2 )
			{
				m_garage.update();
				yield return 0;
			}
			yield return new WaitForSeconds(2.0f);
			yield return StartCoroutine( SetProgress( 2 ) );
			//戦車の名前
			yield return StartCoroutine( CallScript( "scptutorial01T002" ) );
			// The tank name comes from the first script variable: 0 opens the name prompt and 1 to
			// 4 pick a fixed name. Any other value reuses the previous m_tutorial_callname. The
			// request is retried until it succeeds.
			while( true )
			{
				switch ( GL.m_map.m_scp_val[0] )
				{
				case 0:
					yield return StartCoroutine(ShowInputName("名前入力\r\nこの名前は後で変更することが可能です。\r\n<color=red>（１～８文字入力できます。）</color>"));
					break;
				case 1:
					m_tutorial_callname = "モスキーたん";
					break;
				case 2:
					m_tutorial_callname = "猛好奇異斗";
					break;
				case 3:
					m_tutorial_callname = "モッさん";
					break;
				case 4:
					m_tutorial_callname = "べひーモス";
					break;
                }
				var ctx = AGAPI.Tutorial.SetTankName( m_tutorial_callname );
				yield return StartCoroutine(ctx.WaitForAPI());

                if (ctx.result == AGAPI.APIResult.Success)
				{
					break;
				}
			}

            //-----------------
		    //キャラの選択画面
            //-----------------
            yield return StartCoroutine( CallScript( "scptutorial01T003" ) );
			yield return StartCoroutine(SetProgress(3));

			// ShowCharaSelect leaves the choice in m_tutorial_mode, which is then sent as the
			// gender until the server accepts it.
			yield return StartCoroutine( ShowCharaSelect() );
			while( true )
			{
				AGAPI.Context<AGLogin> ctx = AGAPI.Tutorial.SetGender( m_tutorial_mode );
				yield return StartCoroutine( ctx.WaitForAPI() );
				if( ctx.result == AGAPI.APIResult.Success )
				{
					break;
				}
			}

			yield return StartCoroutine(SetProgress(4));

            //------------
            //ガレージの説明系のスクリプト
            //------------
			yield return StartCoroutine( CallScript( "scptutorial01T005" ) );

			// Same handshake as above with the value 4.
			m_tutorial_garage = 4;
			while ( m_tutorial_garage == 4 )
			{
				m_garage.update();
				yield return 0;
			}


			// From here, each guided press is followed by the script that explains the next one.
			// The order has to match the screens the garage moves through after each press.
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GARAGE_SORTITE ));
			yield return StartCoroutine( CallScript( "scptutorial01T005_1" ) );

            yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.TEAM_OK ));
			yield return StartCoroutine( CallScript( "scptutorial01T006" ) );

			yield return StartCoroutine(SetTutorialArrow( TUTORIAL_BTN.QUEST_SEL_LEFT ));
			yield return StartCoroutine( CallScript( "scptutorial01T007" ) );

			yield return StartCoroutine(SetTutorialArrow( TUTORIAL_BTN.QUEST_SEL_RIGHT ));
			yield return StartCoroutine( CallScript( "scptutorial01T007_1" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.STORY ));

			// The free-running UpdateGarage runs the garage until a break flag is raised before
			// the list step is guided.
			yield return StartCoroutine(UpdateGarage());
			yield return StartCoroutine( CallScript( "scptutorial01T008" ) );

			// フォーカス移動
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.LIST_0_1 ));
			yield return StartCoroutine( CallScript( "scptutorial01T009" ) );
				
			yield return StartCoroutine(SetTutorialArrow( TUTORIAL_BTN.QUEST_GO_LEFT ));
			yield return StartCoroutine( CallScript( "scptutorial01T010" ) );

			yield return StartCoroutine(SetTutorialArrow( TUTORIAL_BTN.QUEST_GO_RIGHT ));
			yield return StartCoroutine( CallScript( "scptutorial01T011" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.SORTITE_START ));

			// Point 5 is recorded before leaving for the map. On a later Start, a stored point of
			// 5 still resumes at step 1, because step 2 needs at least 6.
			yield return StartCoroutine(SetProgress(5));	//クエスト 0-1

			// クエスト 0-1 へ
			FadeManager.FadeOut( 7.5f );
			// Fades out, releases the garage, sets the map's tutorial stage and changes scene. The
			// endless yield parks this coroutine so UpdateTutorial never returns into Start's
			// loop.
			while( FadeManager.IsPlay() )
			{
				yield return 0;
			}
			m_garage.release();
			m_garage = null;
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_1_START );
			GL.m_tutorial_proc = GL.TUTORIAL_PROC.START_1;
			UT.ChangeScene( "Map", false );
			while( true )
			{
				yield return 0;
			}
		case 2:
            //クエスト 0-1 クリア後
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_1_CLEAR );
			// Step 2 runs after returning from quest 0-1 and ends by launching quest 0-2, with
			// progress points 7 to 10 recorded along the way.
			yield return StartCoroutine( CallScript( "scptutorial03T023" ) );
			yield return StartCoroutine(SetTutorialArrow( TUTORIAL_BTN.GARAGE_MENU ));
			yield return StartCoroutine( CallScript( "scptutorial03T024" ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GARAGE_GACHA ));

            yield return StartCoroutine(UpdateGarage(TUTORIAL_BTN.GACHA_RIGHT));	// スクロールバー操作
			// フォーカス移動
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_GOLD ));

			yield return StartCoroutine( SetProgress( 7 ) );
			yield return StartCoroutine( CallScript( "scptutorial03T025" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_COIN ));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_G_COUNT));
			yield return StartCoroutine(UpdateGarage());
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU));       //メニューが開く
			yield return StartCoroutine( CallScript( "scptutorial03T027" ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU_SOUKO ));// 倉庫
			// フォーカス移動
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.SOUKO_PARTS ));

            // 適当に毎フレームコール
            int wait = 75;
			// wait starts at 75 and is pre-decremented, so the garage is pumped for 74 frames
			// before the next script starts.
			while( 0 < ( --wait ) )
			{
				m_garage.update();
				yield return 0;
			}
			yield return StartCoroutine( CallScript( "scptutorial03T028" ) );

            yield return StartCoroutine( SetProgress( 8 ) );
            yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU));//メニューが開く
            yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU_KURUMA));//クルマ
            yield return StartCoroutine(CallScript("scptutorial03T029"));       // クルマ選択

            // The coordinate overload of SetTutorialArrow does not set a layer, so the layer is
            // chosen here first.
            m_tutorial_arrow.SetLayer(LAYER.UI);
			yield return StartCoroutine(SetTutorialArrow( -280.0f, 130.0f ));
			yield return StartCoroutine( CallScript( "scptutorial03T030" ) );

			m_tutorial_arrow.SetLayer(LAYER.UI);
			yield return StartCoroutine(SetTutorialArrow( 280.0f, 60.0f ));

            yield return StartCoroutine( CallScript( "scptutorial03T031" ) );
			// Direct handshakes without UpdateGarage. Each wanted value is published and the
			// garage pumped until a registration clears it, with no arrow and no gray overlay.
			m_tutorial_btn = TUTORIAL_BTN.SCROLL;
			while( m_tutorial_btn != TUTORIAL_BTN.NONE )
			{
				m_garage.update();
				yield return 0;
			}
			m_tutorial_btn = TUTORIAL_BTN.SCROLL_CURSOR;
			while( m_tutorial_btn != TUTORIAL_BTN.NONE )
			{
				m_garage.update();
				yield return 0;
			}
			// The value set just before the free-running UpdateGarage stays in effect while it
			// runs. That loop ends on a break flag, not on the button being cleared.
			m_tutorial_btn = TUTORIAL_BTN.SCROLL_HOLE_2;
			yield return StartCoroutine(UpdateGarage());
			yield return StartCoroutine( CallScript( "scptutorial03T032" ) );
			m_tutorial_btn = TUTORIAL_BTN.LIST_HOLE_2;
			yield return StartCoroutine(UpdateGarage());
			yield return StartCoroutine( CallScript( "scptutorial03T033" ) );
			m_tutorial_btn = TUTORIAL_BTN.SCROLL;
			while( m_tutorial_btn != TUTORIAL_BTN.NONE )
			{
				m_garage.update();
				yield return 0;
			}
			m_tutorial_btn = TUTORIAL_BTN.LIST_EQ_KIJYU;
			yield return StartCoroutine(UpdateGarage());

			yield return StartCoroutine( SetProgress( 9 ) );
			yield return StartCoroutine( CallScript( "scptutorial03T034" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.KURUMA_BACK ));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GARAGE_SORTITE ));//出撃
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.TEAM_OK ));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.STORY ));
			yield return StartCoroutine(UpdateGarage() );
            // フォーカス移動
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.LIST_0_2 ));
			yield return StartCoroutine( CallScript( "scptutorial03T035" ) );


            yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.SORTITE_START ));

			yield return StartCoroutine( SetProgress( 10 ) );

			// クエスト 0-2 へ
			FadeManager.FadeOut( 7.5f );
			while( FadeManager.IsPlay() )
			{
				yield return 0;
			}
			m_garage.release();
			m_garage = null;
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_2_START );
			GL.m_tutorial_proc = GL.TUTORIAL_PROC.START_2;
			UT.ChangeScene( "Map", false );
			while( true )
			{
				yield return 0;
			}
		// Step 3 builds the cleared quest's rewards locally and hands them to UserWork as presents
		// before the present screen is walked through.
		case 3:
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_2_CLEAR );
            //ローカルの報酬情報作る
			List<AGPresent> list = new List<AGPresent>();
			// 報酬
			QUEST_DATA qd = DATA.QUEST_DATA[1];
			AGPresent pre;
			// Each of the two special reward slots becomes a present only if its item id is
			// non-zero. 0 and 1 serve as local present ids, and the item id and count are narrowed
			// to ushort and uint.
			if (0!=qd.special_reward_1_item_id)
			{
				pre = new AGPresent();
				pre.id = 0;
				pre.title = "クエストクリアの報酬";
				pre.created_time = UserWork.GetGameTime().ToString();
				pre.item_id = (ushort)qd.special_reward_1_item_id;
				pre.item_num = (uint)qd.special_reward_1_count;
				list.Add(pre);
			}
			if (0!=qd.special_reward_2_item_id)
			{
				pre = new AGPresent();
				pre.id = 1;
				pre.title = "クエストクリアの報酬";
				pre.created_time = UserWork.GetGameTime().ToString();
				pre.item_id = (ushort)qd.special_reward_2_item_id;
				pre.item_num = (uint)qd.special_reward_2_count;
				list.Add(pre);
				
			}
			UserWork.OnPresent(list.ToArray());

			yield return StartCoroutine( CallScript( "scptutorial05T041" ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GEAR));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.PRESENT));
			yield return StartCoroutine( CallScript( "scptutorial05T042" ) );
			m_tutorial_arrow.SetLayer(LAYER.UI);
            yield return StartCoroutine(SetTutorialArrow( 0.0f, 200.0f ));
            yield return StartCoroutine( CallScript( "scptutorial05T043" ) );


			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.PRESENT_GET ));
			m_tutorial_btn = TUTORIAL_BTN.CLOSE;
			yield return StartCoroutine(UpdateGarage());

			yield return StartCoroutine( CallScript( "scptutorial05T044" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU));       //メニューが開く
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU_TOWN ));     //街

			yield return StartCoroutine( CallScript( "scptutorial05T045" ) );
			yield return StartCoroutine( SetProgress( 12 ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.TOWN_SHOP ));

			yield return StartCoroutine( CallScript( "scptutorial05T046" ) );
			// m_tutorial_item_num is set before each purchase step: 1 for the first purchase and 2
			// for the second.
			m_tutorial_item_num = 1;
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.ITEM_BUY));
			yield return StartCoroutine( CallScript( "scptutorial05T047" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.ITEM_BUY_OK ));

			yield return StartCoroutine( CallScript( "scptutorial05T050" ) );

			// This arrow is shown on LAYER.USER_2 rather than the UI layer used by the earlier
			// coordinate arrows.
			m_tutorial_arrow.SetLayer(LAYER.USER_2);

			yield return StartCoroutine(SetTutorialArrow( 85.0f, 130.0f ));

			m_tutorial_item_num = 2;
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.ITEM_BUY_OK2));
			yield return StartCoroutine( CallScript( "scptutorial05T052" ) );

			yield return StartCoroutine( SetProgress( 13 ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU));       //メニューが開く
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.MENU_GARAGE));   //ガレージ
            yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GARAGE_SORTITE));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.TEAM_OK ));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.STORY));

            // フォーカス移動
            yield return StartCoroutine(UpdateGarage());
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.LIST_0_3 ));
			// Plays the same script used before the quest 0-2 launch.
			yield return StartCoroutine( CallScript( "scptutorial03T035" ) );

			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.SORTITE_START ));

			yield return StartCoroutine( SetProgress( 14 ) );	// クエスト 0-3

			// クエスト 0-3 へ
			FadeManager.FadeOut( 7.5f );
			while( FadeManager.IsPlay() )
			{
				yield return 0;
			}
			m_garage.release();
			m_garage = null;
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_3_START );
			GL.m_tutorial_proc = GL.TUTORIAL_PROC.START_3;
			UT.ChangeScene( "Map", false );
			while( true )
			{
				yield return 0;
			}
		// Step 4 plays the final gacha walkthrough and writes point 999, the value IsTutorial()
		// treats as finished, before sending the completion events.
		case 4:
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.MAP0_3_CLEAR );

			// ガシャ
			yield return StartCoroutine( CallScript( "scptutorial06T065" ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GARAGE_GACHA));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_PL ));
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_TICKET));

			yield return StartCoroutine( CallScript( "scptutorial06T066" ) );
			yield return StartCoroutine(UpdateGarage( TUTORIAL_BTN.GACHA_T_COUNT ));
			yield return StartCoroutine(UpdateGarage());

			yield return StartCoroutine( SetProgress( 999 ) );

			// チュートリアルのガチャを終えた
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.TUTORIAL_GACHA );

			// チュートリアルを終えた
			GL.SendPartyTrack( GL.PARTYTRACK_TYPE.TUTORIAL );

			GL.SendGoogleAnalytics("Tutorial");
			break;
		}

		yield break;
	}

	/// <summary>
	/// Unity runs this coroutine when the component starts. It sets up the camera, initializes the
	/// game, resumes or skips the tutorial, loads the garage, runs the tutorial steps if needed,
	/// then loops over the garage until it finishes and the Map scene is loaded.
	/// </summary>
	private IEnumerator Start()
	{
		Crittercism.LeaveBreadcrumb("Menu.Start()");
		// カメラ調整
		camera.orthographic = true;
		// An orthographic size of 320 shows 640 world units vertically. The camera sits at z -2000
		// with depth -1 and, through mask 1 << 22, renders only layer 22.
		camera.orthographicSize = 320.0f;
		camera.transform.position = new Vector3( 0.0f, 0.0f, -2000.0f );
		camera.nearClipPlane = 0.01f;
		camera.farClipPlane = 10000.0f;
		camera.depth = -1.0f;
		camera.cullingMask = 1 << 22;

		yield return StartCoroutine( GameMain.Init() );
		// キャッシュテーブルにキャッシュされているファイルから　指定したフォルダ以下の　ファイル名を全てメモリに置く
		yield return StartCoroutine( GL.m_server.ReadyCacheMemory( "chara/tweapon" ) );
		// ガレージにいるので仮設定
		UserWork.SetRentalTank( false );

        // Tutorial players first fetch their progress, retrying until success, so the resume step
        // below is based on the server's point.
        if ( IsTutorial()==true)
		{
			//チュートリアル値取得
			m_tutorial_garage = 0;
			while( true )
			{
				var ctx = AGAPI.Tutorial.GetProgress();
				yield return StartCoroutine( ctx.WaitForAPI() );
				// リトライ付き
				if( ctx.result == AGAPI.APIResult.Success )
				{
					break;
				}
			}

            //チュートリアルの状態によって再開位置を決める
			if( UserWork.TutorialPoint >= TUTORIAL_LAST )
			{
				// Points map to steps by threshold: 15 or more gives step 4, 11 to 14 step 3, 6 to
				// 10 step 2, 1 to 5 step 1, and 0 step 0. E.g. a player who quit at point 9
				// restarts step 2 from its beginning.
				m_tutorial_step = 4;
			}
			else if( UserWork.TutorialPoint >= 11 )
			{
				m_tutorial_step = 3;
			}
			else if( UserWork.TutorialPoint >= 6 )
			{
				m_tutorial_step = 2;
			}
			else if( UserWork.TutorialPoint >= 1 )
			{
				m_tutorial_step = 1;
			}
			else
			{
				m_tutorial_step = 0;
			}
			switch ( m_tutorial_step )
			{
			case 0:
			case 1:
				// Steps 0 and 1 start with the garage handshake at 1.
				m_tutorial_garage = 1;
				break;
			case 2:
				{
					// 装備スロット6を外す
					int tank_no = 0;
					// Resuming step 2 clears equipment slot 6 of tank 0 and saves it. The result
					// is not checked, so a failed save does not block the tutorial.
					_STANK new_tank = UserWork.GetTank( tank_no );
					new_tank.soubi[6] = 0;
					AGAPI.Context_ArrayT<AGSetFrame> ctx = AGAPI.SetTank( tank_no, new_tank );
					// 失敗しても進む
					yield return GL.StartCoroutine( ctx.WaitForAPI() );
				}
				break;
			case 3:
				{
					// パーツ610を装備スロット7へ
					int serial_no = -1;
					// Resuming step 3 searches the parts of the listed category for one whose
					// number is 610 and, if found, puts its serial into slot 7 of tank 0. When
					// none is found, nothing is sent.
					List<int> parts_list = UserWork.GetPartsList( new UserWork.SortConfig(), new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SE } );
					foreach( int no in parts_list )
					{
						if( UserWork.GetParts( no ).no == 610 )
						{
							serial_no = no;
							break;
						}
					}
					if( serial_no != -1 )
					{
						int tank_no = 0;
						_STANK new_tank = UserWork.GetTank( tank_no );
						new_tank.soubi[7] = serial_no;
						AGAPI.Context_ArrayT<AGSetFrame> ctx = AGAPI.SetTank( tank_no, new_tank );
						// 失敗しても進む
						yield return GL.StartCoroutine( ctx.WaitForAPI() );
					}
				}
				break;
			}
		}

		// The garage is created only when m_map_return_proc is 0. Whatever garage exists is then
		// updated each frame until it reports that loading has ended.
		if( m_map_return_proc == 0 )
		{
			m_garage = new CUiGarage();
			m_garage.initialize();
		}

		if( m_garage != null )
		{
			while( true )
			{
				m_garage.update();
				if( m_garage.is_load_end() == true )
				{
					break;
				}
				yield return 0;
			}
		}

		// Fades back in only if the screen was left faded out.
		if( FadeManager.GetFadeOut() != 0 )
		{
			// フェード復活
			FadeManager.FadeIn(7.5f);
			while( FadeManager.IsPlay() )
			{
				yield return 0;
			}
		}

		// サウンド復活
		SoundManager.PlayBGM(SoundManager.BGM_LABEL.GARAGE, true);
		// CUIの共通テクスチャを落とす為
		while( CUiManager.is_file_load_end() == false )
		{
			yield return 0;
		}
		//---------
		// チュートリアルへ
        //---------
		if( IsTutorial() == true )
		{
			// During the tutorial, input on USER_9 and USER_10 and flicks are disabled, and the
			// arrow object is loaded and hidden. UpdateTutorial then runs step after step while
			// IsTutorial() holds, and input and flicks are restored afterward.
			InputManager.SetTouchDisableEx( new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, true );		// 入力を止める
			InputManager.FlickEnable( false );					// フリック解除

			// チュートリアルに必要なファイルを
			yield return StartCoroutine( GL.m_server.LoadCacheObj( "ui/FIX/tutorial" ) );
			m_tutorial_arrow = new GameObject2( GL.m_server.GetObj() );
			m_tutorial_arrow.SetVisible( false, false );
			// Each call runs the step in m_tutorial_step. Steps 1 to 3 end in a scene change and
			// never return, so the loop repeats only after step 0 or step 4.
			while (IsTutorial() == true)
			{
				yield return StartCoroutine( UpdateTutorial() );
			}
			InputManager.SetTouchDisableEx( new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, false );       // 入力を戻す
			InputManager.FlickEnable( true );                   // フリックを戻す
			//入力時に使った内容をクリア
			InputManager.ResetTouchObjChk();

		}

        // The map list is fetched before the normal loop; its result is not checked.
        yield return StartCoroutine(AGAPI.Map.GetList().WaitForAPI());

        // The day watcher runs on GL's coroutine runner, separately from this loop, and the two
        // share s_day_update and s_day_quit.
        GL.StartCoroutine(StartDay());

        while ( true )
		{
			// While the day watcher is handling a date change, the garage is not updated at all.
			while( s_day_update == true )
			{
				yield return 0;
			}

			if( m_garage != null )
			{
				if( m_garage.is_mode_garage() == true )
				{
					// In garage mode, an unlock tutorial for entering the garage may play before
					// each update. It is skipped while an expired rental is present or a login
					// bonus is queued.
					UnlockTutorial.SCENE us = UnlockTutorial.SCENE.GARAGE_IN;
					bool err = false;
					// エラー出てたら無しで
					if( UserWork.RentalInfo != null && UserWork.RentalInfo.expire < UserWork.GetGameTime() )
					{
						err = true;
					}
					if( UserWork.LoginBonusQueue.Count > 0 )
					{
						err = true;
					}
					if ( err == false && GL.m_unlock_tutorial.IsPlay( us ) == true )
					{
						yield return StartCoroutine( GL.m_unlock_tutorial.Play( us, this ) );
					}
				}

				m_garage.update();

				// s_day_quit is cleared on every frame and set only once the garage has finished.
				// This tells StartDay to skip its dialog while this loop is leaving for the map.
				s_day_quit = false;
				if( m_garage.is_finish() == true )
				{
					s_day_quit = true;

					FadeManager.FadeOut( 7.5f );

					while( FadeManager.IsPlay() )
					{
						yield return 0;
					}

					m_garage.release();
					m_garage = null;
					UT.ChangeScene( "Map", false );
					// Parks the coroutine until the scene change destroys the component.
					while( true )
					{
						yield return 0;
					}

				}

			}

			yield return 0;
		}
	}

	/// <summary>
	/// クエストがクリアしてるか
	/// </summary>
	/// <param name="a">エリアID</param>
	/// <param name="b">サブID</param>
	public static bool IsClearQuest( int a, int b )
	{
		// Returns true when any quest with progress above 0 has the given area and sub id. A null
		// MapQuests gives false. IsClearQuest(1, 1) is the check IsEnableSearch uses.
		if( UserWork.MapQuests != null )
		{
			for( int i = 0, imax = UserWork.MapQuests.Length; i < imax; i++ )
			{
				AGMapQuest quest = UserWork.MapQuests[i];
				if( quest.progress > 0 )
				{
					QUEST_DATA qd = DATA.QUEST_DATA[quest.id];
					if( qd.area_id == a && qd.sub_id == b )
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// キリ札「探す時の使用可能状態」
	/// </summary>
	public static bool IsEnableSearch()
	{
		return Menu.IsClearQuest(1, 1);
	}
	/// <summary>
	/// 挑戦状(バトル)で使用可能状態
	/// </summary>
	public static bool IsEnableChallenge()
	{
        // Challenges are unavailable during the tutorial, including when m_unlock_tutorial forces
        // tutorial mode.
        if( Menu.IsTutorial() == true )
        {
            return false;
        }
		return true;
	}

	/// <summary>
	/// 指名手配の使用可能状態
	/// </summary>
	public static bool IsEnableWanted()
	{
        // Level gates: wanted needs level 7, rental 8 and extension 10. A level 7 player gets true
        // here but false from IsEnableRental.
        if (UserWork.Lv < 7)
		{
			return false;
		}
        return true;
	}

	/// <summary>
	/// レンタル戦車の使用可能状態
	/// </summary>
	public static bool IsEnableRental()
	{
		if (UserWork.Lv < 8)
		{
			return false;
		}
		return true;
	}
	
    /// <summary>
    /// カスタマイズ戦車の使用可能状態
    /// </summary>
    public static bool IsEnableCustom()
	{
        // Returns true with no condition.
        return true;
    }

    /// <summary>
    /// 戦車（装備）拡張の使用可能状態
    /// </summary>
    public static bool IsEnableExtend()
	{
		if (UserWork.Lv < 10)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 未クリアのストーリーがあるか
	/// </summary>
	public static bool IsNextStory( int id = -1 )
	{
		// Looks for any quest with progress 0 whose quest data category is 1. Returns false when
		// MapQuests is null or nothing matches.
		if( UserWork.MapQuests != null )
		{
			for( int i = 0, imax = UserWork.MapQuests.Length; i < imax; i++ )
			{
				AGMapQuest quest = UserWork.MapQuests[i];
				if( quest.progress == 0 )
				{
					QUEST_DATA qd = DATA.QUEST_DATA[quest.id];
					if( qd.category == 1 )
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Shows a one-button message that the available story has been played, worded by the map flag.
	/// It yields each frame until the window ends and is released.
	/// </summary>
	public static IEnumerator NotStory( bool map )
	{
		// ストーリー配信中
		CUiMessageWindow mw = new CUiMessageWindow();
		mw.initialize( 2, 1, LAYER.DIALOG );
		if( map )
		{
			mw.set_text( "現在配信されているストーリーはここまでです。\r\n" +
						 "新たなストーリー配信をお待ち下さい。" );
		}
		else
		{
			mw.set_text( "現在配信されているストーリーはすべてクリア済みです。\r\n" +
						 "新たなストーリー配信をお待ち下さい。" );
		}
		do
		{
			mw.update();
			if( mw.is_end() == true )
			{
				mw.release();
				mw = null;
				break;
			}
			yield return 0;
		}
		while( true );
	}

	/// <summary>
	/// -1 means no day has been recorded yet. StartDay fills it on first run, and both
	/// ResetStartDay and the date-change path set it back to -1.
	/// </summary>
	private static int m_start_day = -1;

	/// <summary>
	/// Clears the static day state so the next StartDay records a fresh day and no busy or quitting
	/// flag carries over.
	/// </summary>
	public static void ResetStartDay()
	{
		m_start_day = -1;
		s_day_update = false;
		s_day_quit = false;
	}

	// 日付変更の監視
	private IEnumerator StartDay()
	{
		// The day is taken from game time minus 5 hours, so it changes at 05:00 rather than
		// midnight. At 04:30 on the 3rd the value is 2, and at 05:00 it becomes 3.
		if( m_start_day < 0 )
		{
			Debug.LogWarning(UserWork.GetGameTime().ToString());
			Debug.LogWarning((UserWork.GetGameTime() - TimeSpan.FromHours(5)).ToString());
			m_start_day = (UserWork.GetGameTime() - TimeSpan.FromHours(5)).Day;
			Debug.LogWarning(m_start_day.ToString());
		}

		while ( true )
		{
			// Checked once per frame, and s_day_update is cleared on each pass until a change is
			// found.
			yield return null;

			int day = (UserWork.GetGameTime() - TimeSpan.FromHours(5)).Day;
			s_day_update = false;
			// A day change is ignored while the tutorial is running.
			if( m_start_day != day && IsTutorial() == false )
			{
				Debug.Log( m_start_day );

				// UI表示中や通信中は落ち着くまで待機
				int idle_count = 0;
				// Waits for 10 consecutive idle frames. A frame counts only when no object is on
				// layer 20 or 21 and no API request is pending; e.g. 6 idle frames followed by a
				// busy one start the count again from 0.
				while( idle_count < 10 )
				{
					yield return null;
					// Every GameObject in the scene is scanned on each frame of this wait.
					GameObject[] objs = (GameObject[])FindObjectsOfType( typeof( GameObject ) );
					bool busy = false;
					for( int i = 0; i < objs.Length; i++ )
					{
						if( objs[i].layer == 20 ||
							objs[i].layer == 21 )
						{
							busy = true;
							break;
						}
					}

					if( busy == false && AGAPI.m_request_count == 0 )
					{
						idle_count++;
					}
					else
					{
						idle_count = 0;
					}
				}

				// Setting s_day_update stops the garage loop in Start from updating the garage.
				s_day_update = true;

				// If the garage loop is already leaving for the map, no dialog is shown. Otherwise
				// the player is told, the day is reset and the title scene is loaded.
				if( s_day_quit == false )
				{
					yield return GL.StartCoroutine( CUiMessageWindow.ShowDialog(
						"日付が変更されました。\r\n" +
						"正しくデータを読み込むため、一度タイトル画面へ戻ります。",
						BTN.CLOSE ) );

					m_start_day = -1;
					UT.ChangeScene( "Title", false );
				}

				// The watcher ends after handling one change, whichever branch was taken.
				yield break;
			}
		}
	}
}
