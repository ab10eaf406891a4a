/*
 * Runs one battle scene as a single Unity coroutine. Start resets the shared BattleAi and DATA
 * work areas, builds the party and enemies through SetupBattle, loads the UI prefabs, then loops
 * once per frame over the integer mode, driving CUiBattle through the intro, turns, item and
 * kirifuda use, win, loss, turn-over and result. Other classes talk to it through public static
 * flags such as m_btl_go, m_btl_item, m_btl_kiri and m_btl_disp, which the loop reads and clears,
 * and through static setters that forward to the UI only while uiBattle exists. Drops noted
 * through AddDrop become animated DropBox objects that each frame steps through their own small
 * state machine. Continues poll AGAPI requests, and the battle ends by adding an AGBattleResult to
 * the map's list and either changing to the Map scene or giving up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 戦闘
/// </summary>
public class BattleMMS : GlobalMonoBehaviour
{
	//UI制御
	//プレイヤーから
	public static bool		m_btl_go;				//ステータスの格納終わったからシーンおくっていいよ
	/// <summary>
	/// Set in mode 8 when an item is chosen. Mode 9 waits for it to become false again, and touch
	/// on the UI layer stays blocked while it is true.
	/// </summary>
	public static bool		m_btl_item;				//アイテム使ったからステータスの格納
	/// <summary>
	/// Set in mode 10 when a kirifuda animation starts. Mode 11 waits for it to become false, and
	/// UI touch stays blocked while it is true.
	/// </summary>
	public static bool		m_btl_kiri;				//切り札使ったからステータスの格納
	/// <summary>
	/// Written by the main loop from its touch-block decision, but only on passes where menu_set
	/// holds, so in most tutorial steps it keeps its last value.
	/// </summary>
	public static bool		m_menu_open;			//メニューを開いてるか判別するフラグ
	public static bool		m_command_start;		//コマンド開始
	/// <summary>
	/// SetCutinMode writes 0 when the configured battle speed is 4 and 1 otherwise. These values
	/// match SKIP and NORMAL in eCUTIN_MODE.
	/// </summary>
	public static int		m_cutin_mode;			//カットインを見せないから表示するかどうか
	public enum eCUTIN_MODE { SKIP, NORMAL }

	//敵から
	public static bool		m_camera_ok;			//カメラが演出できる状態かどうか
	public static int		m_wanted_lv;			//手配モンスターレベル
	public static int[]		m_wanted_id;			//手配モンスターID

	public enum BTL_DISP
	{
		NONE = 0,
		OUT,
		IN,
		WIN,
		LOSE,
		TURN_OVER,
	}
	/// <summary>
	/// Pending display request. Mode 8 acts on it only once no cut-in is playing, then resets it to
	/// NONE. Start resets it because the field is static and would otherwise keep the last battle's
	/// value.
	/// </summary>
	public static BTL_DISP m_btl_disp = BTL_DISP.NONE;
	
	//ドロップ演出
	public static bool		m_drop_up;						//ターン伸ばし時に宝箱を機能させる

	//ステータス変化
	public enum BTL_STATUS{
		/// <summary>
		/// The setters cast this enum to int for the icon index, so NON passes -1 and the other
		/// members count up from 0.
		/// </summary>
		NON = -1,
		MAHI = 0,
		NERU,
		RAN,
		SAN,
		MOE,
		HIE,
		SEME,
		NORMAL,
		DENKI,
		ONPA,
		DOKU,
		BEAM,
		DEATH,
	}

	public enum UI_MODE
	{
		INIT = 0,
		LIMIT,
		FIRST,
		IN,
		IN_WAIT,
		TURN,
		TURN_WAIT,
		BTN_BATTLE,
		COMMAND,
		ITEM,
		KIRI,
		KIRI_END,
		KIRI_AFTER,
		WIN,
		LOSE,
		LOSE_API_READY,
		LOSE_API,
		LOSE_WIN,
		TURN_OVER,
		TURN_OVER_API_READY,
		TURN_OVER_API,
		TURN_OVER_RUN,
		RESULT,
		END,
		END_GARAGE,
	}
	
	/// <summary>
	/// Forwards to the status display. Calls made before Start creates uiBattle, or after
	/// _OnDestroy clears it, are dropped without effect.
	/// </summary>
	public static void SetSp(int player,int param,int now_sp)
	{
		if(uiBattle != null)
		{
			uiBattle.get_status().set_hp(player,param,now_sp);
		}
	}
	
	public static void SetChara(int player,int chara)
	{
		if(uiBattle != null)
		{
			uiBattle.get_status().set_chara(player,chara);
		}
	}
	
	public static void SetTank(int player,int chara,int kuruma)
	{
		if(uiBattle != null)
		{
			uiBattle.get_status().set_kuruma(player,chara,kuruma);
		}
	}
	
	/// <summary>
	/// The status goes to the icon setter as its integer value, so NON arrives as -1.
	/// </summary>
	public static void SetCharaStatus(int player,BTL_STATUS flg)
	{
		if(uiBattle != null)
		{
			uiBattle.get_status().set_chara_icon(player,(int)flg);
		}
	}
	
	public static void SetTankStatus(int player,BTL_STATUS flg)
	{
		if(uiBattle != null)
		{
			uiBattle.get_status().set_kuruma_icon(player,(int)flg);
		}
	}

	/// <summary>
	/// Reads BattleAi.g_config, so that config must already be set when this is called.
	/// </summary>
	public static void SetCutinMode()
	{
		if(BattleAi.g_config.btl_speed == 4)
		{
			m_cutin_mode = 0;
		}
		else
		{
			m_cutin_mode = 1;
		}
	}

	/// <summary>
	/// Taken from GL.m_camera in Start. Used to project enemy positions to the screen for drop
	/// boxes, and as the script origin in PlayScript.
	/// </summary>
	private static UnityEngine.Camera	battleCamera;
	/// <summary>
	/// Static so the static setters can reach the live battle UI. It is null before Start creates
	/// it and after _OnDestroy releases it.
	/// </summary>
	private static CUiBattle			uiBattle;
	
	/// <summary>
	/// Current step of the state machine in Start. It starts at the default 0, and each case picks
	/// the next step.
	/// </summary>
	private int							mode;						// 戦闘モード
	private int							turn;						// 現在のターン数
	/// <summary>
	/// Start sets 3, and SetupBattle may replace it with the special party's or the encounter's
	/// turn count. A value of 0 means no limit, and each continue adds 3 only when it is not 0.
	/// </summary>
	private int							limitTurn;					// 制限ターン
	/// <summary>
	/// Remembers whether the loop has disabled the UI layer, so SetTouchDisable is called only when
	/// the decision changes.
	/// </summary>
	private bool						touchDisabled;
	/// <summary>
	/// Chosen in mode 8 and read again in modes 10 and 11. It is set to -1 once the map card has
	/// been removed.
	/// </summary>
	private int							kirifudaId;
	/// <summary>
	/// Music that was playing before the lose theme, restored by mode 16 or 21 when the player
	/// continues.
	/// </summary>
	private SoundManager.BGM_LABEL		prevBgm;
	private BattleResult				battleResult;
	/// <summary>
	/// Set to None before each request and written by the request coroutine. The waiting modes poll
	/// it to move on.
	/// </summary>
	private AGAPI.APIResult				continueResult;
	private AGAPI.APIResult				turnContinueResult;

	/// <summary>
	/// Shows the arrow at the given position for two seconds, then hides it. Callers yield on it to
	/// wait. It needs tutorialArrow, which Start loads only in the tutorial.
	/// </summary>
	private IEnumerator ShowTutorialArrow( float x , float y )
	{
		tutorialArrow.SetPos(x,y );
		tutorialArrow.SetVisible(true,false);
		yield return new WaitForSeconds( 2.0f );
		tutorialArrow.SetVisible(false,false);
	}
	
	/// <summary>
	/// Same as the two-value overload, with a third coordinate for the arrow.
	/// </summary>
	private IEnumerator ShowTutorialArrow( float x , float y , float z )
	{
		tutorialArrow.SetPos(x,y,z );
		tutorialArrow.SetVisible(true,false);
		yield return new WaitForSeconds( 2.0f );
		tutorialArrow.SetVisible(false,false);
	}

	/// <summary>
	/// Per-battle totals that StoreBattleResult copies into an AGBattleResult. result is 1 on a
	/// win, 0 on giving up after a loss and 2 after a turn-over. turn_continue counts turn
	/// extensions, and bonus collects the levels of TICKET kirifuda used.
	/// </summary>
	private class BattleResult
	{
		public int result;
		public int turn_continue;
		public List<int>	bonus;
		/// <summary>
		/// 1 when the exp-up ticket rate was positive at battle start, otherwise 0.
		/// </summary>
		public int			ticket_bonus;

		public BattleResult()
		{
			bonus			= new List<int>();
		}
	}

	// アルティメット
	public static GameObject		m_ui_ezstatus;				// ステータス
	public static GameObject		m_ui_btl_param;				// ステータス
	private GameObject2				tutorialArrow;

	/// <summary>
	/// One drop noted by AddDrop. m_para_id is a 1-based index into BattleAi.bt_work.act, and
	/// entries with 0 or less are skipped when boxes are spawned.
	/// </summary>
	public class DropList
	{
		public int		m_para_id	= 0;
		public int		m_item_id	= 0;
		
		public DropList(int para_id,int item_id)
		{
			m_para_id			= para_id;
			m_item_id			= item_id;
		}
	}
	/// <summary>
	/// AddDrop needs this list, so drops can be noted only after Start creates it and before
	/// _OnDestroy sets it to null.
	/// </summary>
	private static List<DropList>	dropList = null;
	/// <summary>
	/// Template that the spawn loop passes to Instantiate once per new drop box.
	/// </summary>
	private GameObject				dropBoxPrefab = null;
	
	/// <summary>
	/// Animated box for one drop. m_state moves through 0, 10, 20, 30, 90, 100, 110 and 120 in the
	/// main loop. m_tgt_* and m_add_* hold the current target and the per-frame step, and m_old_pos
	/// holds the rest position for the bounce.
	/// </summary>
	public class DropBox
	{
		public GameObjectUI			m_obj;
		public int					m_item_id;
		public int					m_state;
		public Vector3				m_tgt_pos;
		public Vector3				m_tgt_scl;
		public Vector3				m_add_pos;
		public Vector3				m_add_scl;
		public int					m_frame;
		public Vector3				m_old_pos;
		
		public DropBox(GameObjectUI obj,int item_id)
		{
			m_obj					= obj;
			m_item_id				= item_id;
			m_state					= 0;
			m_tgt_pos				= Vector3.zero;
			m_tgt_scl				= Vector3.zero;
			m_add_pos				= Vector3.zero;
			m_add_scl				= Vector3.one;
			m_frame					= 0;
			m_old_pos				= Vector3.zero;
		}
		
		/// <summary>
		/// Deletes the UI object once and nulls the reference, so repeated calls do nothing and the
		/// main loop skips this box afterwards.
		/// </summary>
		public void Delete()
		{
			if(m_obj != null)
			{
				m_obj.Delete();
				m_obj				= null;
			}
		}
	}
	private static List<DropBox>	dropBoxes = null;
	/// <summary>
	/// Deletes every box's object but keeps the entries in dropBoxes. The spawn loop still counts
	/// them, so those drops are not spawned again. dropBoxes must already exist.
	/// </summary>
	public static void OutDropBox()
	{
		for(int  i = 0;i < dropBoxes.Count;i++)
		{
			dropBoxes[i].Delete();
		}
	}
	private GameObject2				dropBoxHeader;
	private GameObject2				dropBoxWindow;
	/// <summary>
	/// Counts gray-fade frames in mode 17.
	/// </summary>
	private int						winWaitFrame;
	
	/// <summary>
	/// マーキングを付ける
	/// </summary>
	public static void AddDrop(int para_id,int item_id)
	{
		// Extra drops past the eighth are ignored. Box slots are later found by names built from
		// index+1, which gives 01 to 08 for these eight.
		if(dropList.Count < 8)
			dropList.Add(new DropList(para_id,item_id));
	}
	
	/// <summary>
	/// Copies the hp of btl_para slots 9 to 12 into m_tank_sp[0..3]; for example, slot 11 goes to
	/// index 2. It runs after each command phase and before leaving the scene.
	/// </summary>
	private void SaveTankSp()
	{
		if(GL.m_map.m_tank_sp != null)
		{
			for( int i = 9; i < 13; ++i )
			{
				GL.m_map.m_tank_sp[i-9] = (int)(BattleAi.btl_para[i].hp);
			}
		}
	}

	/// <summary>
	/// True for the BOSS, WANTED, BOSS_DUNGEON and EX_DUNGEON music types. After a turn-over, a
	/// true result sends the battle to giving up (mode 24) rather than to the result screen. It is
	/// also passed to start_turn_over.
	/// </summary>
	private bool IsBossBattle()
	{
		switch(GL.m_map.m_bgm_type)
		{
		case GL.MAP_BGM_TYPE.BOSS:
		case GL.MAP_BGM_TYPE.WANTED:
		case GL.MAP_BGM_TYPE.BOSS_DUNGEON:
		case GL.MAP_BGM_TYPE.EX_DUNGEON:
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sends the quest, selected mass, encounter and special-party ids, waits on a coroutine
	/// started through GL, and stores the outcome for mode 16 to poll.
	/// </summary>
	private IEnumerator RequestQuestContinue()
	{
		AGAPI.Context<AGUserAdministration>	ctx;
		AGContinueInfo						info = new AGContinueInfo();
		info.quest_id			= GL.m_map.m_quest_id;
		info.quest_map_mass_id	= GL.m_map.m_select;
		info.encount_id			= GL.m_map.m_encount_id;
		info.sp_party			= GL.m_map.m_sp_party_id;

		ctx = AGAPI.Map.QuestContinue(info);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		continueResult		= ctx.result;
	}

	/// <summary>
	/// Same request shape as RequestQuestContinue, but through QuestContinueTurn. The outcome goes
	/// to turnContinueResult for mode 20.
	/// </summary>
	private IEnumerator RequestTurnContinue()
	{
		AGAPI.Context<AGFuel>	ctx;
		AGContinueInfo		info = new AGContinueInfo();
		info.quest_id			= GL.m_map.m_quest_id;
		info.quest_map_mass_id	= GL.m_map.m_select;
		info.encount_id			= GL.m_map.m_encount_id;
		info.sp_party			= GL.m_map.m_sp_party_id;

		ctx = AGAPI.Map.QuestContinueTurn(info);
		yield return GL.StartCoroutine(ctx.WaitForAPI());
		turnContinueResult		= ctx.result;
	}
	
	/// <summary>
	/// 戦闘開始
	/// </summary>
	private IEnumerator Start()
	{
		Crittercism.LeaveBreadcrumb("BattleMMS.Start()");

		// Unity then advances game time by a fixed 1/30 second per rendered frame. _OnDestroy sets
		// this back to 0.
		Time.captureFramerate = 30;

		// Starts an instant fade-out only when GetFadeOut reports 0.
		if(FadeManager.GetFadeOut() == 0)
		{
			FadeManager.FadeOut(0);
		}
		
		GL.SetShadowRender();
		// Cleared here and set true only in mode 17, when a continue finds every enemy slot
		// already down.
		GL.m_map.m_btl_result_win = false;

		// UI遷移フラグ初期化
		m_btl_disp = BTL_DISP.NONE;

		battleCamera		= GL.m_camera.GetComponent<Camera>();
		// Extends the far plane and adds layer 13 to the culling mask without removing any layer
		// already in it.
		battleCamera.farClipPlane = 700;
		battleCamera.cullingMask |= 1 << 13;

		InputManager.InitBattleCamera(battleCamera , 20f , 40f );

		// turn holds the number of the next turn to start, so after n turns it is n+1.
		// StoreBattleResult corrects for this.
		turn			= 1;			// 現在のターン数
		limitTurn		= 3;			// 制限ターン

		// 結果
		battleResult				= new BattleResult();
		battleResult.ticket_bonus	= UserWork.GetExpUpTicketRate() > 0 ? 1 : 0;

		BattleAi.bt_work		= new BT_WORK();
		
		// 23 slots (7 * 2 + 9). SaveTankSp reads slots 9 to 12, and the continue win check reads
		// slots 13 to 22.
		BattleAi.btl_para	= new SB_PARA[7 * 2 + 9];
		BattleAi.IsSpanMonsterInit();
		
		// Every entry in both arrays is replaced with a new object, so no slot from an earlier
		// battle carries over.
		for (int i = 0; i < DATA.in_mons.Length; ++i)
		{
			DATA.in_mons[i] = new _S_MONS();
		}

		for(int i = 0;i < BattleAi.btl_para.Length;i++)
		{
			BattleAi.btl_para[i] = new SB_PARA();
		}

		// 共通初期化
		yield return StartCoroutine(GameMain.Init());

		// Runs after the common initialisation and before the music choice. It fixes the enemies
		// and limitTurn.
		SetupBattle();

		// Only WANTED and BOSS get their own tracks. FENEMY and every other type play
		// BATTLE_STRONG.
		switch( GL.m_map.m_bgm_type )
		{
		case GL.MAP_BGM_TYPE.WANTED:		SoundManager.PlayBGM( SoundManager.BGM_LABEL.BATTLE_WANTED , true , 0 );		break;
		case GL.MAP_BGM_TYPE.BOSS:			SoundManager.PlayBGM( SoundManager.BGM_LABEL.BATTLE_BOSS , true , 0 );		break;
		case GL.MAP_BGM_TYPE.FENEMY:		SoundManager.PlayBGM( SoundManager.BGM_LABEL.BATTLE_STRONG , true , 0 );		break;
		default:							SoundManager.PlayBGM( SoundManager.BGM_LABEL.BATTLE_STRONG , true , 0 );		break;
		}

		yield return StartCoroutine(GL.m_server.LoadCacheObjNotIns("ezstatus","ui/FIX/textmesh"));
		m_ui_ezstatus		= GL.m_server.GetObj();

		yield return StartCoroutine(GL.m_server.LoadCacheObjNotIns("ui/FIX/battle_parameter",null));
		m_ui_btl_param		= GL.m_server.GetObj();
		
		yield return StartCoroutine(GL.m_server.LoadCacheObjNotIns("ui/FIX/battle_dropbox",null));
		// Kept as a template for Instantiate. The header and window objects loaded next are
		// searched by name for per-slot marker objects.
		dropBoxPrefab		= GL.m_server.GetObj();
		
		yield return StartCoroutine(GL.m_server.LoadCacheObj("ui/FIX/battle_dropbox_header",null));
		dropBoxHeader = new GameObject2(GL.m_server.GetObj());
		
		yield return StartCoroutine(GL.m_server.LoadCacheObj("ui/FIX/battle_dropbox_window",null));
		dropBoxWindow = new GameObject2(GL.m_server.GetObj());
		
		// チュートリアルの場合
		if(Menu.IsTutorial())
		{
			// Tutorial only: the arrow starts hidden, and touch on USER_9 and USER_10 plus
			// flicking are disabled. Later tutorial steps turn them back on.
			yield return StartCoroutine(GL.m_server.LoadCacheObj("ui/FIX/tutorial",null));
			tutorialArrow = new GameObject2( GL.m_server.GetObj() );

			tutorialArrow.SetVisible(false, false );

			InputManager.SetTouchDisableEx(new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, true);
			InputManager.FlickEnable(false);
		}

		
		// UIマネージャーの生成
		uiBattle		= new CUiBattle();
		if (uiBattle != null)
		{
			uiBattle.initialize();
		}
		
		// ロード待ち
		while( !CUiManager.is_create_end() )
		{
			// Yields one frame at a time until the UI manager reports that creation has finished,
			// before the touch camera is set and commands start.
			yield return 0;
		}

		InputManager.SetTouchCamera(battleCamera, true);
		
		// 戦闘開始
		StartCoroutine( BattleAi.command_initialize( false ) );
		
		// Mode 0 waits for this to become true.
		m_command_start = false;
		m_drop_up		= false;
		
		// Both drop lists are created here, after the UI is ready.
		dropList	= new List<DropList>();
		dropBoxes	= new List<DropBox>();

		// 戦闘モード
		while( true )
		{
			m_camera_ok = false;

			if( this.mode == 8 )
			{
				m_camera_ok = true;
			}
			
			switch( this.mode )
			{
			// --------------------------------------------
			case 0:		// 戦闘開始待ち
				if( !m_command_start )
				{}
				else
				{
					// Once commands have started and the UI can show the limit-turn banner, the
					// message is chosen from in_mons_check. Cases 1 and 2 put the name held in
					// BattleAi.buf[13] in front, case 3 uses a fixed text, and any other value a
					// debug text.
					if( uiBattle.is_start_limit_turn() )
					{
						string msg	= string.Empty;
						switch( BattleAi.in_mons_check() )
						{
						case 1:		msg = BattleAi.buf[13] +"があらわれた！";			break;
						case 2:		msg = BattleAi.buf[13] +"の群れがあらわれた！";	break;
						case 3:		msg =	"モンスターの群れがあらわれた！";		break;
						default:	msg = "in_mons_check()で出現なし";				break;
						}

						uiBattle.start_limit_turn(limitTurn , msg );
						this.mode = 1;
					}
				}
				break;

			// --------------------------------------------
			case 1:		// パーティIN
				// sensei_flg 2 shows the player's first strike and 1 the enemy's. Both pass
				// through mode 2 before the party comes in. Any other value calls start_in and
				// goes straight to mode 8.
				if( uiBattle.is_normal() )
				{
					if (Encount.sensei_flg == 2)
					{
						uiBattle.first_attack_player();
						this.mode = 2;
					}
					else if (Encount.sensei_flg == 1)
					{
						uiBattle.first_attack_enemy();
						this.mode = 2;
					}
					else
					{
						uiBattle.start_in();
						this.mode =8;
					}
				}
				break;

			// --------------------------------------------
			case 2:		// OPキャンペーン先制用
				if( uiBattle.is_normal() )
				{
					uiBattle.start_in();
					this.mode = 8;
				}
				break;

			// --------------------------------------------
			case 3:
				// Entered after a successful continue. It brings the party back in and drops any
				// pending display request before waiting in mode 4.
				uiBattle.start_in();
				m_btl_disp = BTL_DISP.NONE;
				this.mode = 4;
				break;

			// --------------------------------------------
			case 4:		// パーティIN待ち
				if( uiBattle.is_normal() )
				{
					this.mode = 5;
				}
				break;

			// --------------------------------------------
			case 5:		// ターン進行
				// With limitTurn 0, turns run without end. Otherwise a turn starts while turn <=
				// limitTurn. Example: with limitTurn 3, turns 1, 2 and 3 start, and on the pass
				// where turn is 4 the turn-over screen opens instead.
				if(limitTurn == 0)	// 続行可能な場合はlimitTurn(制限ターン)が0
				{
					uiBattle.start_progress_turn(turn , limitTurn );
					turn += 1;
					mode = 6;
				}
				else
				{
					if(turn < limitTurn + 1)
					{
						uiBattle.start_progress_turn(turn , limitTurn );
						turn += 1;
						mode = 6;
					}
					else	// 制限ターンを超えたら強制終了
					{
						// 「おしつぶし」のチェック
						BattleAi.gekihasisu_check();
						// gekihasisu_check is called before gekiha_flg is read, the same order
						// used in the LOSE branch.
						uiBattle.start_turn_over(BattleAi.gekiha_flg,GL.m_map.m_continue_fuel , IsBossBattle() );
						mode = 18;
						// The current track is remembered so that mode 16 or 21 can resume it
						// after a continue.
						prevBgm = SoundManager.GetPlayBGM();
						SoundManager.PlayBGM( SoundManager.BGM_LABEL.LOSE , true , 0 );
					}
				}
				break;

			// --------------------------------------------
			case 6:		// ターン進行待ち
				if( uiBattle.is_normal() )
				{
					uiBattle.start_btn_battle();
					mode = 7;
				}
				break;

			// --------------------------------------------
			case 7:		// バトルボタン表示
				if( uiBattle.is_normal() )
				{
					// Reached on every return to the command phase, including from items and
					// kirifuda, so touch is enabled again and tank SP is saved each time.
					uiBattle.get_battle_main().set_enable_touch(true);
					SaveTankSp();
					if(Menu.IsTutorial())
					{
						// Each tutorial step arms the attack button, and some also advance
						// m_tutorial_proc so that the next visit takes another branch.
						switch(GL.m_tutorial_proc)
						{
						case GL.TUTORIAL_PROC.BTL_CMD_1:
							{
								//「つまりこの戦闘はダメージを受けて負けることはない」
								yield return StartCoroutine(PlayScript("scptutorial02T017"));
								// Grays the UI and points the arrow for two seconds, then plays a
								// second script and leaves the arrow over the battle button.
								FadeManager.PlayGray( 3.0f, LAYER.UI , -200 );
								tutorialArrow.SetRotZ(180);

								yield return StartCoroutine( this.ShowTutorialArrow( 480f , 220f  ) );
								FadeManager.EndGray( );

								//バトルボタンの説明
								yield return StartCoroutine(PlayScript("scptutorial02T018"));
								FadeManager.PlayGray( 3.0f, LAYER.UI , -1200 );
								tutorialArrow.SetRotZ(0);
								tutorialArrow.SetPos(458 , -55 , -1300 );
								// Left visible until mode 8 hides it when the battle button is
								// pressed in BTL_START_1.
								tutorialArrow.SetVisible(true,false);

								Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;

								GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_START_1;
							} break;
						case GL.TUTORIAL_PROC.CLEAR_1:
							{
								Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;
							}
							break;
						case GL.TUTORIAL_PROC.BTL_CMD_2:
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;
							GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_END_2;
							break;
						case GL.TUTORIAL_PROC.BTL_CMD_2a:
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;
							GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_END_2a;
							break;
						case GL.TUTORIAL_PROC.NEXT_3a:
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;
							break;
						case GL.TUTORIAL_PROC.BTL_KIRI_3:
						case GL.TUTORIAL_PROC.BTL_END_3:
							{
								// Outside the boss fight the step only arms the attack button. In
								// the boss fight the BTL_KIRI_3 script plays, touch and flicking
								// are restored, and the step becomes BTL_END_3 so the script does
								// not replay.
								if(GL.m_map.m_bgm_type != GL.MAP_BGM_TYPE.BOSS)
								{
									Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.BTL_ATK;
								}
								else
								{
									if(GL.m_tutorial_proc == GL.TUTORIAL_PROC.BTL_KIRI_3)
									{
										yield return StartCoroutine(PlayScript("scptutorial06T064"));
									}
	
									InputManager.SetTouchDisableEx(new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, false);
									InputManager.FlickEnable(true);
									InputManager.ResetTouchObjChk();

									GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_END_3;
								}
							} break;
						}
					}

					mode = 8;
				}
				break;

			// --------------------------------------------
			case 8:		// メニュー開くのを待つ
				// Pressing the battle button requests BTL_DISP.OUT. In step BTL_START_1, m_btl_go
				// is set only after the script in the OUT handling below has played.
				if( uiBattle.is_press_battle_go() == true  )
				{
					if(Menu.IsTutorial())
					{
						switch(GL.m_tutorial_proc)
						{
						case GL.TUTORIAL_PROC.BTL_START_1:
							{
								tutorialArrow.SetVisible(false,false);
								FadeManager.EndGray( );
							}
							break;

							default:
							{
								m_btl_go				= true;
							}
							break;
						}
					}
					else
					{
						m_btl_go				= true;
					}

					m_btl_disp				= BTL_DISP.OUT;
				}
				else if( !m_btl_go )	// m_btl_goが立つまではカードを使う処理を通さない
				{
					// Items are checked before kirifuda, so at most one of them starts per frame.
					// A value of -1 means nothing was chosen.
					int	select_id	= -1;
					
					select_id		= uiBattle.get_use_item_id();
					if(select_id != -1)
					{
						GDCItemData		item_data	= new GDCItemData(select_id);

						// Items reuse the kirifuda animation with level 0 and the chosen
						// character. Mode 10 passes the card's level and character 0 instead.
						BattleAi.kirifuda_anime_set(item_data.GetSM_DOUGU().kouka , 0 , uiBattle.get_use_item_chara() );

						m_btl_item = true;
						uiBattle.reset_use_item_id();
						uiBattle.BattleCommandOut();
						this.mode = 9;
					}
					else
					{
						select_id	= uiBattle.get_use_kirihuda_id();
						
						if(select_id != -1)
						{
							KIRIFUDA_T	kirifuda = UserWork.GetKirifuda(select_id);
							
							// A TICKET card's level goes into the bonus list as soon as the card
							// is chosen.
							if(kirifuda.ItemData.GetSM_DOUGU().kouka == (int)_ITEM_KOUKA.TICKET)
							{
								battleResult.bonus.Add(kirifuda.lv);
							}
							
							uiBattle.start_kirihuda_effect_card( kirifuda.ItemData.GetSM_DOUGU().icon , kirifuda.lv );
							kirifudaId	= select_id;
							uiBattle.reset_use_kirihuda_id();
							uiBattle.BattleCommandOut();
							this.mode = 10;
						}
					}
				}
				
				// カットイン終了待ち
				if( !BattleAi.IsCutin(false) )
				{
					// No cut-in is playing here, and display requests are handled only at this
					// point.
					BattleAi.EndCutin();

					switch( m_btl_disp )
					{
					case BTL_DISP.OUT:
						uiBattle.BattleCommandOut();
						m_btl_disp		= BTL_DISP.NONE;
						
						if(Menu.IsTutorial())
						{
							switch(GL.m_tutorial_proc)
							{
							case GL.TUTORIAL_PROC.BTL_START_1:
								{
									// The script plays before m_btl_go is set, and the step
									// becomes BTL_END_1.
									yield return StartCoroutine(PlayScript("scptutorial02T019"));
									m_btl_go = true;
									GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_END_1;
								}
								break;
							}
						}
						break;

					case BTL_DISP.IN:
						uiBattle.BattleCommandIn();
						
						if( Menu.IsTutorial() )
						{
							// Unless this is the boss fight of the BTL_KIRI_3/BTL_END_3 steps, the
							// buttons, item list and kirifuda icons are hidden when commands come
							// back in.
							bool			set_skip	= false;
							
							switch( GL.m_tutorial_proc )
							{
							case GL.TUTORIAL_PROC.BTL_KIRI_3:
							case GL.TUTORIAL_PROC.BTL_END_3:
								{
									if(GL.m_map.m_bgm_type == GL.MAP_BGM_TYPE.BOSS)
									{
										set_skip	= true;
									}

								} break;
							}
							
							if(!set_skip)
							{
								uiBattle.get_battle_main().set_visible_button_set( false );
								uiBattle.get_battle_main().set_visible_item(false);
								uiBattle.get_kirihuda_icon().set_invisible_kirihuda();
							}
						}
						// Goes back through mode 4 to mode 5, which starts the next turn.
						this.mode		= 4;
						m_btl_disp	= BTL_DISP.NONE;
						break;

					case BTL_DISP.WIN:
						if(Menu.IsTutorial())
						{
							// A tutorial win restores touch and flicking and clears the forced
							// button.
							InputManager.SetTouchDisableEx(new LAYER[] { LAYER.USER_9, LAYER.USER_10 }, false);
							InputManager.FlickEnable(true);
							InputManager.ResetTouchObjChk();
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
						}

						uiBattle.start_win();
						this.mode		= 13;
						m_btl_disp	= BTL_DISP.NONE;
						break;

					case BTL_DISP.LOSE:
						BattleAi.gekihasisu_check();
						// The current track is kept so a continue can restore it.
						uiBattle.start_lose(BattleAi.gekiha_flg , 10 );
						this.mode		= 14;
						m_btl_disp	= BTL_DISP.NONE;
						prevBgm = SoundManager.GetPlayBGM();
						SoundManager.PlayBGM( SoundManager.BGM_LABEL.LOSE , true , 0 );
						break;
					}
				}
				break;

			// --------------------------------------------
			case 9:		// アイテムstart
				// Waits until m_btl_item is cleared, then brings commands back and returns to mode
				// 7.
				if( !m_btl_item )	// kirihuda_controll内でfalseにされる
				{
					uiBattle.BattleCommandIn2();

					uiBattle.start_btn_battle();
					SaveTankSp();
					
					this.mode = 7;
				}
				break;

			// --------------------------------------------
			case 10:	// 切り札開始
				if( uiBattle.is_normal() )
				{
					// 物神呼び出しと同じ演出
					KIRIFUDA_T kirifuda=UserWork.GetKirifuda(kirifudaId);
					// Starts the same animation as item use, with the card's level. m_btl_kiri
					// holds mode 11 until it is cleared.
					BattleAi.kirifuda_anime_set( kirifuda.ItemData.GetSM_DOUGU().kouka , kirifuda.lv , 0 );
					m_btl_kiri	= true;

					// 切り札カードをつける演出
					if(kirifuda.ItemData.GetSM_DOUGU().kouka == (int)_ITEM_KOUKA.TICKET)
					{
						// TICKET cards get effect 1 here. Other effects start in mode 11.
						uiBattle.start_kirihuda_effect(1);
					}
					
					this.mode = 11;
				}
				break;

			// --------------------------------------------
			case 11:	// 切り札effect
				if( !m_btl_kiri )	// kirihuda_controll内でfalseにされる
				{
					// 切り札エフェクト開始
					KIRIFUDA_T	kirifuda=UserWork.GetKirifuda(kirifudaId);
					
					// Only KAISIN_UP, KOUGEKI_UP, TOKUGI_UP and EXP_GOLD_UP start an effect here
					// (2 to 5). Other kouka values go on to mode 12 without one.
					switch((_ITEM_KOUKA)kirifuda.ItemData.GetSM_DOUGU().kouka)
					{
					case _ITEM_KOUKA.KAISIN_UP:			uiBattle.start_kirihuda_effect(2);	break;
					case _ITEM_KOUKA.KOUGEKI_UP:		uiBattle.start_kirihuda_effect(3);	break;
					case _ITEM_KOUKA.TOKUGI_UP:			uiBattle.start_kirihuda_effect(4);	break;
					case _ITEM_KOUKA.EXP_GOLD_UP:		uiBattle.start_kirihuda_effect(5);	break;
					}

					// マップのカードを減らす
					Map.SubMapCard(kirifudaId);

					kirifudaId	= -1;
					this.mode = 12;
				}
				break;

			// --------------------------------------------
			case 12:	// 切り札end
				if( uiBattle.is_normal() )
				{
					// au復旧対応（もんすたー出現待ちは通さない）
					if(!BattleAi.btst((uint)BattleAi.btl_flg,3))
					{
						// Buttons come back only when bit 3 of btl_flg is clear. Tank SP is saved
						// either way.
						uiBattle.BattleCommandIn2();
						uiBattle.start_btn_battle();
					}
					SaveTankSp();
					
					this.mode = 7;
				}
				break;

			// --------------------------------------------
			case 13:	// 勝利
				if( uiBattle.is_normal() )
				{
					// AddMemberExp fills both arrays. A member without a level-up keeps next_lv 0
					// or gets -1 in both, so only raised members animate. Example: prev 5 and next
					// 6 animates, while prev 5 and next 0 does not.
					int		member_num	= UserWork.CurrentTeam.member.Length;
					int[]	prev_lv	= new int[member_num];
					int[]	next_lv	= new int[member_num];
					bool	lvup	= AddMemberExp(ref prev_lv,ref next_lv);
					
					if(lvup)
					{
						SoundManager.RawPlaySE( SPKG_L.SE_BATTLE_LEVELUP );
						for(int i = 0;i < member_num;i++)
						{
							if(prev_lv[i] < next_lv[i])
							{
								uiBattle.get_status().start_level_up(i,prev_lv[i],next_lv[i]);
							}
						}
					}
					

					if(GL.m_map.m_bgm_type == GL.MAP_BGM_TYPE.WANTED)
					{
						SoundManager.PlayBGM( SoundManager.BGM_LABEL.WANTED_WIN , false , 0 );
					}else{
						SoundManager.PlayBGM( SoundManager.BGM_LABEL.WIN , false , 0 );
					}

					// Gold is added to the map only on this win path.
					Map.AddMapGold(BattleAi.GetGold());

					battleResult.result = 1;
					// The first flag is true only after a turn-over (mode 18). The second tells
					// the screen whether any drop was noted.
					uiBattle.start_result(false,dropList.Count > 0 );
					BattleScene.SetEnemyHitEnable(false);
					mode = 22;
				}
				break;

			// --------------------------------------------
			case 14:	// 負け続行判定開始
				if( uiBattle.is_normal() )
				{
					// Declining the continue records result 0 and gives up in mode 24.
					if( uiBattle.is_continue() )
					{
						mode = 15;
					}
					else
					{
						battleResult.result = 0;
						mode = 24;
					}
				}
				break;

			case 15:	// NET通信から
				// Reset to None, then polled by mode 16. A failed request returns to mode 15 and
				// sends again.
				continueResult = AGAPI.APIResult.None;
				GL.StartCoroutine(RequestQuestContinue());
				this.mode = 16;
				break;
				
			case 16:	// 返事待ち
				if(continueResult != AGAPI.APIResult.None)
				{
					if(continueResult == AGAPI.APIResult.Success)
					{
						SoundManager.RawPlaySE(SPKG_L.SE_FUEL);
						Map.AddContinueLog(1,1,10);
						// A continue adds three turns unless the battle has no limit.
						if( limitTurn != 0 )
						{
							limitTurn += 3;
						}
						m_drop_up = true;
						m_btl_go = false;
		
						BattleAi.ZenmetuRetry();
						
						// 負け続けて、全パーティの状態が勝利状態になるかをチェック
						bool win_chk = true;
						// If no slot from 13 to 22 has seizon 1, the continue ends in a win
						// through mode 17 instead of re-entering at mode 3.
						for(int i = 13;i < 23;i++)
						{
							if(BattleAi.btl_para[i].seizon == 1)
							{
								win_chk = false;
								break;
							}
						}
						
						if(win_chk)
						{
							SaveTankSp();
							winWaitFrame = 0;
							this.mode = 17;
						}
						else
						{
							SoundManager.PlayBGM( prevBgm , true , 0 );
							// Bit 1 of btl_flg is cleared before the party comes back in.
							BattleAi.btl_flg &= ~(1 << 1);
							this.mode = 3;
						}
					}
					else
					{
						mode = 15;
					}
				}
				break;
			
			// --------------------------------------------
			case 17:	// 負け続けて勝利判定1
				if( uiBattle.is_normal() )
				{
					// Waits for the gray fade to end, or until the 31st frame of gray, since the
					// counter is pre-incremented and only counts while gray.
					if( !FadeManager.IsGray() || ++winWaitFrame > 30 )
					{
						winWaitFrame = 0;
						// Clears bit 1 and sets bit 0 of btl_flg, then hands a WIN request to mode
						// 8, which acts on it once no cut-in is playing.
						BattleAi.btl_flg &= ~(1 << 1);
						BattleAi.btl_flg |= (1 << 0);
						m_btl_disp		= BTL_DISP.WIN;
						GL.m_map.m_btl_result_win = true;

						mode	= 8;
					}
				}
				break;
				
			// --------------------------------------------
			case 18:	// ターンオーバー時
				if( uiBattle.is_normal() )
				{
					if( !uiBattle.is_continue() )
					{
							// A declined turn-over records result 2. A boss battle then gives up,
							// and any other battle goes to the result screen.
							battleResult.result = 2;
						if(IsBossBattle())
						{
							mode = 24;
						}
						else
						{
							SoundManager.PlayBGM( SoundManager.BGM_LABEL.WIN , false , 0 );
							uiBattle.start_result(true,dropList.Count > 0 );
							BattleScene.SetEnemyHitEnable(false);
							mode = 22;
						}
					}
					else
					{
						// When is_refuel reports true, the extension skips the turn-continue
						// request and goes straight to mode 21.
						if( !uiBattle.is_refuel() )
						{
							mode = 19;
						}
						else
						{
							mode = 21;
						}
					}
				}
				break;
				
			case 19:	// NET通信から
				// Same pattern as modes 15 and 16: reset, request, then poll in mode 20. A failure
				// requests again.
				turnContinueResult = AGAPI.APIResult.None;
				GL.StartCoroutine(RequestTurnContinue());
				this.mode = 20;
				break;
				
			case 20:	// 返事待ち
				if(turnContinueResult != AGAPI.APIResult.None)
				{
					if(turnContinueResult == AGAPI.APIResult.Success)
					{
						mode = 21;
					}
					else
					{
						mode = 19;
					}
				}
				break;

			case 21:	// ターン延長開始の準備
				SoundManager.PlayBGM( prevBgm , true , 0 );
				// Restores the music, extends the battle and logs the fuel cost from the quest's
				// continue_fuel before resuming at mode 5.
				BattleAi.TrunAdd();
				
				SoundManager.RawPlaySE(SPKG_L.SE_FUEL);
				Map.AddContinueLog(2,2,DATA.QUEST_DATA[GL.m_map.m_quest_id].continue_fuel);
				
				if( limitTurn != 0 )
				{
					limitTurn += 3;
				}
				m_drop_up = true;
				// Counted for StoreBattleResult.
				battleResult.turn_continue++;
				mode = 5;
				break;
			
			// --------------------------------------------
			case 22:	// 勝敗結果待ち
				if( uiBattle.is_end_result())
				{
					FadeManager.FadeOut(7.5f);
					this.mode = 23;
				}
				break;

			case 23:	// フェードアウト終了待ち
				if(FadeManager.IsPlayEnd() )
				{
					// Counts the battle, stores its result and saves SP before changing scene. The
					// endless wait keeps this coroutine from running another mode while the scene
					// changes.
					GL.m_map.m_btl_cnt++;

					StoreBattleResult();
					
					SaveTankSp();
					
					GL.m_partytrack_wanted = 0;
					UT.ChangeScene("Map",false);
					
					while( true )
					{
						yield return 0;
					}
				}
				break;

			case 24:	// ギブアップ
				// The result is stored before MapGiveUp. A m_partytrack_wanted of 1 becomes 2, and
				// any other value becomes 0.
				StoreBattleResult();
				if(GL.m_partytrack_wanted == 1)
				{
					GL.m_partytrack_wanted = 2;
				}
				else
				{
					GL.m_partytrack_wanted = 0;
				}

				yield return GL.StartCoroutine(Map.MapGiveUp());
				break;
			}
			
			// UI touch is blocked while an item or kirifuda plays and in modes 14 and 18. In any
			// other mode except 22, it is blocked whenever the battle menu is open.
			bool	touch_disable = false;
			
			// 演出中の"行動"をブロックする
			if( m_btl_item || m_btl_kiri)
			{
				touch_disable = true;
			}
			else
			{
				switch (this.mode)
				{
					case 14:
					case 18:
						touch_disable = true;
						break;
					case 22:
						break;
					default:
						if(uiBattle.is_menu_open())
						{
							touch_disable = true;
						}
						break;
				}
			}

			// In the tutorial this block is skipped, except in the boss fight of the
			// BTL_KIRI_3/BTL_END_3 steps, so touch and m_menu_open keep what the tutorial set.
			bool			menu_set	= true;

			if( Menu.IsTutorial() )
			{
				menu_set			= false;

				switch( GL.m_tutorial_proc )
				{
				case GL.TUTORIAL_PROC.BTL_KIRI_3:
				case GL.TUTORIAL_PROC.BTL_END_3:
					{
						if(GL.m_map.m_bgm_type == GL.MAP_BGM_TYPE.BOSS)
						{
							menu_set	= true;
						}
					} break;
				}
			}

			if( menu_set == true )
			{
				//　タッチブロック
				if(touch_disable)
				{
					if(!touchDisabled)
					{
						touchDisabled = true;
						InputManager.SetTouchDisable(LAYER.UI, true);
					}
					m_menu_open = true;
				}
				else
				{
					if(touchDisabled)
					{
						touchDisabled = false;
						InputManager.SetTouchDisable(LAYER.UI, false);
					}
					m_menu_open = false;
				}
			}

			// Updated once per pass, after the mode step and the touch decision.
			uiBattle.update();
			
			// ドロップボックスの状態を更新
			int		drop_box_count		= dropBoxes.Count;
			
			// Box states: 0 records the rest position. 10 rises for 5 frames by 3.5 times the
			// frame count (0+3.5+7+10.5+14 = 35). 20 falls by the same amounts and snaps back. 30
			// waits 10 frames.
			for(int  i = 0;i < drop_box_count;i++)
			{
				DropBox	drop_box	= dropBoxes[i];
				GameObjectUI obj		= drop_box.m_obj;

				if(obj == null)
				{
					continue;
				}

				switch(drop_box.m_state)
				{
				case 0:
					drop_box.m_old_pos	= obj.GetPos();
					drop_box.m_frame	= 0;
					drop_box.m_state	= 10;
					break;
				case 10:
					obj.AddPosY(3.5f * drop_box.m_frame);
					
					if(++drop_box.m_frame >= 5)
					{
						drop_box.m_frame	= 0;
						drop_box.m_state	= 20;
					}
					break;
				case 20:
					obj.AddPosY(-3.5f * drop_box.m_frame);
					
					if(++drop_box.m_frame >= 5)
					{
						obj.SetPos(drop_box.m_old_pos);

						drop_box.m_frame	= 0;
						drop_box.m_state	= 30;
					}
					break;
				case 30:
					if(++drop_box.m_frame >= 10)
					{
						// The target comes from the header marker for slot i+1. Each step is one
						// fifth of the distance, so state 90 arrives after 5 frames and then snaps
						// exactly.
						GameObjectUI tgt_obj = new GameObjectUI(dropBoxHeader.FindObject("dummy_dropbox_header0"+(i+1)));
						if(tgt_obj != null)
						{
							drop_box.m_tgt_pos = tgt_obj.GetPos();
							drop_box.m_tgt_scl = tgt_obj.GetScl();
							tgt_obj.Delete();
							tgt_obj = null;
						}

						drop_box.m_add_pos = (drop_box.m_tgt_pos - obj.GetPos()) / 5;
						drop_box.m_add_scl = (drop_box.m_tgt_scl - obj.GetScl()) / 5;
						
						drop_box.m_frame	= 0;
						drop_box.m_state	= 90;
					}
					break;
				case 90:
					obj.AddPos(drop_box.m_add_pos);
					obj.AddScl(drop_box.m_add_scl);
					
					if(++drop_box.m_frame >= 5)
					{
						obj.SetPos(drop_box.m_tgt_pos);
						obj.SetScl(drop_box.m_tgt_scl);

						drop_box.m_state	= 100;
					}
					break;
				case 100:
					// Waits in the header until the result screen of a win is playing, then moves
					// to the matching window marker in 10 steps.
					if(mode == 22 && battleResult.result == 1 && uiBattle.is_result_play())
					{
						obj.SetLayer(uiBattle.get_result_layer());
						GameObjectUI tgt_obj = new GameObjectUI(dropBoxWindow.FindObject("dummy_dropbox_window0"+(i+1)));
						
						if(tgt_obj != null)
						{
							drop_box.m_tgt_pos = tgt_obj.GetPos();
							drop_box.m_tgt_scl = tgt_obj.GetScl();
							tgt_obj.Delete();
							tgt_obj = null;
						}

						drop_box.m_add_pos = (drop_box.m_tgt_pos - obj.GetPos()) / 10;
						drop_box.m_add_scl = (drop_box.m_tgt_scl - obj.GetScl()) / 10;
						
						drop_box.m_frame	= 0;
						drop_box.m_state	= 110;
					}
					break;
				case 110:
					obj.AddPos(drop_box.m_add_pos);
					obj.AddScl(drop_box.m_add_scl);
					
					if(++drop_box.m_frame >= 10)
					{
						obj.SetPos(drop_box.m_tgt_pos);
						obj.SetScl(drop_box.m_tgt_scl);
						
						// On arrival the box moves to layer USER_1 and its display name is sent to
						// result slot i.
						obj.SetLayer(LAYER.USER_1);
						GDCItemData	item_data	= new GDCItemData(drop_box.m_item_id);

						string	item_name	= "木箱";

						// Parts and characters show a safe name chosen by RareLevel (2, 3 or 4, or any
						// other value). Other items show their own name.
						if(item_data.IsParts() || item_data.IsCHARA())
						{
							switch(item_data.RareLevel)
							{
							default:
								item_name	= "鉄の金庫";
								break;
							case 2:
								item_name	= "金の金庫";
								break;
							case 3:
							case 4:
								item_name	= "プラチナの金庫";
								break;
							}
						}
						else
						{
							item_name		= item_data.Name();
						}

						uiBattle.set_result_item(i,item_name);

						drop_box.m_state	= 120;
					}
					break;
				case 120:
					break;
				}
			}
			
			// Entries whose index is below the box count already have boxes. Each newer entry with
			// a positive para_id whose acting character is an enemy gets a box at that enemy's
			// position.
			for(int  i = 0,max = dropList.Count;i < max;i++)
			{
				if( i < drop_box_count )
				{
					continue;
				}

				int		para_id	= dropList[i].m_para_id;

				if(para_id <= 0)
				{
					continue;
				}
				
				BattleChara	chara	= BattleAi.bt_work.act[para_id-1].chara;

				// 敵から
				if(chara != null && chara.type == BattleChara.TYPE.TYPE_ENEMY)
				{
					GameObjectUI ui_obj = new GameObjectUI(Instantiate(dropBoxPrefab) as GameObject);

					Vector3			pos		= chara.GetModel().GetPos();
					// Converts the world position to screen pixels, then ChangePosMode converts it
					// to the UI's coordinates.
					pos				= battleCamera.WorldToScreenPoint(pos);
					
					ui_obj.SetPos(InputManager.ChangePosMode(new Vector2(pos.x,pos.y), InputManager.POS_MODE.C_TO_RU));
					
					dropBoxes.Add(new DropBox(ui_obj,dropList[i].m_item_id));

					GDCItemData		item_data	= new GDCItemData(dropList[i].m_item_id);
					
					bool kira = false;

					// Parts and characters pick UV column 1 to 3 by RareLevel: 2 gives 2, 3 or 4
					// give 3 with the sparkle, and any other value gives 1. Other items keep the
					// prefab's look without the sparkle.
					if(item_data.IsParts() || item_data.IsCHARA())
					{
						int		u		= 0;

						switch(item_data.RareLevel)
						{
						default:
							u				= 1;
							break;
						case 2:
							u				= 2;
							break;
						case 3:
						case 4:
							u				= 3;
							kira			= true;
							break;
						}
						
						new GameObject2(ui_obj.FindObject("battle_dropbox")).SetUV(u,0);
					}
					
					if(!kira)
					{
						UT.SetVisible(ui_obj.FindObject("kira"),false);
					}
				}
			}
			
			// Yields once per frame, after the mode step, touch update, UI update and drop-box
			// update.
			yield return 0;
		}
	}
	
	/// <summary>
	/// キャラクターの経験値計算
	/// </summary>
	private bool AddMemberExp( ref int[] prev_lv , ref int[] next_lv )
	{
		// Every member gets the same exp. Empty slots (serial below 0) and the rental character
		// get -1 in both arrays, and next_lv is written only when AddExp returns true.
		bool	lvup	= false;
		int		exp		= BattleAi.GetExp();
		
		for(int  i = 0,max = UserWork.CurrentTeam.member.Length;i < max;i++)
		{
			int serial = UserWork.CurrentTeam.member[i];

			if(serial >= 0 && serial != UserWork.RentalCharaSerial)
			{
				valnetor.GDChara	chara	= new valnetor.GDChara(serial);

				prev_lv[i]			= chara.Level;
				if(chara.AddExp(exp))
				{
					lvup			= true;
					next_lv[i]		= chara.Level;
				}
			}
			else
			{
				prev_lv[i]			= -1;
				next_lv[i]			= -1;
			}
		}

		// 装備して装置のPWを変更する
		Map.UpdateChara();

		// True if any member levelled up. Map.UpdateChara has already run for all members.
		return lvup;
	}
	
	/// <summary>
	/// 戦闘結果の格納
	/// </summary>
	private void StoreBattleResult()
	{
		// Outside a map battle the list is null, so the error is logged and nothing is stored.
		if(GL.m_map.m_btl_result == null)
		{
			Debug.LogError("マップからの戦闘でない");
			return;
		}
		
		AGBattleResult	mapBattleResult = new AGBattleResult();
		
		mapBattleResult.quest_map_mass_id	= GL.m_map.m_select;
		mapBattleResult.result				= battleResult.result;
		mapBattleResult.turn_continue		= battleResult.turn_continue;
		
		// turn is one past the last started turn, so one is subtracted. For example, a win in turn
		// 2 leaves turn at 3 and stores 2, and a battle that started no turn keeps 1.
		if( turn > 1 )
		{
			mapBattleResult.turn			= turn-1;
		}
		else
		{
			mapBattleResult.turn			= turn;
		}
		
		mapBattleResult.bonus				= battleResult.bonus.ToArray();
		mapBattleResult.ticket_bonus		= battleResult.ticket_bonus;

		GL.m_map.m_btl_result.Add(mapBattleResult);
	}
	
	/// <summary>
	/// シナリオ見せる
	/// </summary>
	private IEnumerator PlayScript( string scp_name )
	{
		// Downloads the .bytes under script/ first, then updates the Scp once per frame until
		// Update returns false, and deletes it.
		scp_name	= "script/" + scp_name;
		yield return StartCoroutine( GL.m_server.DownloadBytes( scp_name + ".bytes" ) );
		
		Scp		scp	= new Scp( scp_name , false , battleCamera.transform.position );
		
		while(true)
		{
			// シナリオを読むぞ
			if( scp.Update() )
			{
				// 表示するぞ
				yield return 0;
				continue;
			}
			else
			{
				scp.Delete();
				break;
			}
		}
	}

	public override void _OnDestroy()
	{
		// Undoes Start's settings: frame capture off, touch camera cleared, and the UI released
		// and nulled so the static setters do nothing afterwards.
		Time.captureFramerate = 0;
		InputManager.SetTouchCamera(null, true);

		if( uiBattle != null )
		{
			uiBattle.release();
			uiBattle		= null;
		}
		
		m_ui_ezstatus		= null;
		m_ui_btl_param		= null;
		
		if(dropList != null)
		{
			dropList.Clear();
			dropList				= null;
		}
		
		if(dropBoxes != null)
		{
			// Each box's object is deleted before the list is cleared and dropped.
			for(int  i = 0,max = dropBoxes.Count;i < max;i++)
			{
				dropBoxes[i].Delete();
			}
			dropBoxes.Clear();
			dropBoxes				= null;
		}
	}

	/// <summary>
	/// 戦闘仕掛け
	/// </summary>
	private void SetupBattle()
	{
		// Sets the background and the party, then either a special party, which may replace the
		// background and sets limitTurn, or an encounter, which sets limitTurn from its data. With
		// both ids 0, limitTurn keeps the 3 from Start.
		Debug.Log("戦闘背景："+GL.m_map.m_btl_back_id);
		Debug.Log("特殊パーティ："+GL.m_map.m_sp_party_id);
		Debug.Log("エンカウント設定："+GL.m_map.m_encount_id);
		
		Encount.SetBattleBG(GL.m_map.m_btl_back_id , -1 );

		// The party: the current team's members, each with the tank of its slot, in the team's order.
		for(int i = 0; i < DATA.in_player.Length; i++)
		{
			DATA.in_player[i] = new _S_PLAYER((short)mm4.party_member[i], mm4.party_tank[i], 0, (byte)i);
		}

		// A special party takes priority over the encounter id.
		if( GL.m_map.m_sp_party_id != 0 )
		{
			int				id		= GL.m_map.m_sp_party_id;
			Encount.event_mons_set(id);

			_MD_PARTY		party	= DATA.MON_PARTY_DATA[id];
			
			if( party.bg != 0 )
			{
				Encount.SetBattleBG( party.bg , -1 );
				Debug.Log("特殊戦闘背景："+party.bg);
			}
			
			limitTurn = party.limit_turn;
		}
		else if(GL.m_map.m_encount_id != 0)
		{
			Encount.encount_init(GL.m_map.m_encount_id);
			Encount.in_monster_set(GL.m_map.m_encount_id);
			limitTurn = DATA.ENC_DATA[GL.m_map.m_encount_id].turn;
		}
	}
}
