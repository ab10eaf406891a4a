/*
==============================================================================
名前：GL.cs
機能：GL(Global) クラスの定義
Ver.：Unity 4.3
作成：2012.11.02
==============================================================================
*/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using static mm4;


/*
==============================================================================

GL(Global) クラス

==============================================================================
*/
public static class GL
{
	/*
	 * 定数
	 */
	 public static string BUNDLE_VERSION = "1.0.3";
	 public static string SHORT_BUNDLE_VERSION = "1.0.3";
	public const int APP_VERSION = 3;
	public const int VERSION_CODE = 5165;
	public const string IDENTIFIER = "jp.co.sollazo.valnetor";
	public const string FILE_ACCOUNT = "account";
	public const string FILE_ACCOUNT_R = "account_r";
	public const string FILE_UNLOCK = "unlock";
	public const string FILE_MAP = "map";
	public const string FILE_INFO = "information";
	public const string FILE_CONFIG = "config";
	public const string FILE_CATALOG = "catalog";
	public const string FILE_CATALOG_WEBP = "catalog_webp";
	public const string FILE_PARTYTRACK = "partytrack";
	public const float SCR_W	= 1136f;
	public const float SCR_H	= 640f;
	//フレーム
	public const int FRAME		= 30;
	public const int DL_FRAME	= 60;

	//ローカル保存データの暗号キー
	private const string LOCAL_KEY	= "YOUR_LOCAL_DATA_KEY";

	/*
	 * 宣言
	 */
	public delegate void CALLBACK();
	/******
	 * Scripts
	 *************************************/
	//ゲーム管理
	private static GlobalManager		m_global;
	public static SoundManager			m_sound;
	private static FadeManager			m_fade;
	public static InputManager			m_input;
	public static CScreenEffect			m_screen_effect;
	public static CUiManager			m_ui_manager;
	public static MonoBehaviour			m_instance;

	private static bool	m_init	= false;

	/******
	 * Camera
	 *************************************/
	public static GameObject	m_camera_b;		//背景カメラ
	public static GameObject	m_camera;		//シェーダ3D描画デフォルトカメラ
	public static GameObject	m_camera_o;		//正射影3Dカメラ
	public static GameObject	m_camera_f;		//フェード用カメラ
	//3D用追加カメラ
	public static List<Camera>	m_camera_ex;

	//基本情報
	public static Font			m_base_font;
	public static Texture2D		m_base_num;
	public static Texture2D		m_base_btl_num;

	//サーバー
	public static Server	m_server;
	//Memo用
	public static string[]	m_textmesh_list;
	//乱数
	public static System.Random	m_rand;
	public static PhpMtRand		m_mt_rand;

	//読み込まれているShader一覧(Editor用)
	public static List<Shader>	m_shader_list;

	public static bool			m_tex_unload	= false;	//UnloadUnusedAssets
	public static int			m_tex_unload_cnt;

	public static GoogleAnalyticsV3	m_google_analytics;

	/******
	 * Tutorial
	 *************************************/
	public enum TUTORIAL_PROC
	{
		START_1 = 0,
		FIRST_1,
		BTL_CMD_1,
		BTL_START_1,
		BTL_END_1,
		CLEAR_1,

		START_2,
		FIRST_2,
		BTL_CMD_2,
		BTL_END_2,
		BTL_CMD_2a,
		BTL_END_2a,

		START_3,
		FIRST_3,
		NEXT_3,
		NEXT_3a,
		BTL_KIRI_3,
		BTL_END_3,
	};

	public static TUTORIAL_PROC	m_tutorial_proc;
	public static UnlockTutorial	m_unlock_tutorial;

	/******
	 * Map
	 *************************************/
	public enum MAP_BGM_TYPE
	{
		NORMAL		= 0,
		BOSS		= 1,
		FENEMY		= 2,
		WANTED		= 3,
		BOSS_DUNGEON= 4,
		EX_DUNGEON	= 5,
	};
	public class GUERRILLA_BONUS_MAP
	{
		public int	m_type;		// => GUERRILLA_TYPE 
		public int	m_data1;

		public GUERRILLA_BONUS_MAP()
		{
		}
	};
	public class MapData
	{
		//--
		public bool				m_init;
		public float[]			m_player_rot;
		public bool[]			m_track;
		public bool[]			m_gray;
		public bool[]			m_metal_use;
		public int				m_quest_id;
		public int				m_select;
		public short			m_select_old;
		public float			m_camera_z;
		public int				m_btl_back_id;
		public int				m_sp_party_id;
		public int				m_encount_id;
		public short			m_continue_fuel;
		public QUEST_CATEGO		m_category;
		public MAP_BGM_TYPE		m_bgm_type;
		public short			m_btl_cnt;				// enemy配置開始からのバトル回数
		public bool				m_btl_result_win;		// バトル結果 true: 勝ち, false: 負け
		//
		//##################################################
		//
		public int[]							m_tank_sp;
		public int[]							m_scp_val;
		public AGMapDetail						m_api;
		public List<AGPassingMass>				m_pass_mass;
		public List<AGBattleResult>				m_btl_result;
		public List<AGEnemyDestroy>				m_enemy_destroy;	// enemy 配置ID, 000068
		public List<AGEnemyDropResult>			m_enemy_drop_result;
		public List<AGTrumpCardGet>				m_card_get;
		public List<AGTrumpCardMix>				m_card_mix;
		public List<AGTrumpCardUse>				m_card_use;
		public List<AGItemUse>					m_item_use;
		public List<AGSpMax>					m_sp_max;
		public List<AGContinue>					m_continue;
		public List<AGStoryDrop>				m_story_drop;
		public List<AGEnemyDropRoll>			m_enemy_drop_roll;
		//
		//##################################################
		//
		public int			m_skill_cnt;
		public float		m_bgm_time;

		public AGUserAdministration		m_map_user_admin;
		public AGFuel					m_map_fuel;
		public List<AGParts>			m_map_parts;
		public List<AGItem>				m_map_item;
		public AGCard[]					m_map_card;
		public bool						m_dungeon_last;

		public GUERRILLA_BONUS_MAP[]	m_guerrilla;

		public AGMapQuest				m_quest;
		// 街扉開通後にパーティアウトメニュー→ゲーム終了で、飛空艇発射シーンで止まるので直す
		public bool						m_pass_off;		// true: すでに飛空艇パス通過済み

		//--
		public MapData()
		{
			Clear();
		}
		public void Clear()
		{
			m_player_rot	= new float[] {0, 270, 0};
			m_track			= new bool[256];
			m_gray			= new bool[256];
			m_metal_use		= new bool[256];
			m_btl_cnt		= 0;
			m_tank_sp		= new int[4];
			m_scp_val		= new int[(int)SCP_VAL.MAX];
			m_dungeon_last	= false;
		}

		/*
		 * GUERRILLA_BONUS
		 */
		private int SetVal(GUERRILLA_TYPE type, int val)
		{
			if(m_guerrilla != null)
			{
				int len = m_guerrilla.Length;
				for(int i = 0; i < len; i ++)
				{
					GUERRILLA_BONUS_MAP g = m_guerrilla[i];
					if(g.m_type == (int)type)
					{
						float new_val = val;
						new_val *= (float)g.m_data1 / 100;
						Debug.Log(type + " " + val + " → " + (int)new_val);
						return (int)new_val;
					}
				}
			}
			Debug.Log(type + " " + val);
			return val;
		}
		public int GetExp(int val)
		{
			return SetVal(GUERRILLA_TYPE.EXP, val);
		}
		public int GetGold(int val)
		{
			return SetVal(GUERRILLA_TYPE.GOLD, val);
		}
		public int GetAtk(int val)
		{
			return SetVal(GUERRILLA_TYPE.ATK, val);
		}
		public int GetSkill(int val)
		{
			return SetVal(GUERRILLA_TYPE.SKILL, val);
		}
		public int GetJukuren(int val)
		{
			return SetVal(GUERRILLA_TYPE.JUKUREN, val);
		}
	};
	public enum SCP_VAL
	{
		A = 0,
		B,
		C,
		D,
		E,
		MAX
	};

	//インスタンス
	public static MapData	m_map;

	/******
	 * Party Track
	 *************************************/
	public enum PARTYTRACK_TYPE
	{
		LOGIN = 0,
		TUTORIAL,
		SHARE,
		INVITE,
		DATA_DL_COMP,
		MAP0_1_START,
		MAP0_1_CLEAR,
		MAP0_2_START,
		MAP0_2_CLEAR,
		MAP0_3_START,
		MAP0_3_CLEAR,
		TUTORIAL_GACHA,
		TUTORIAL_GACHA_PGACHA,
		MAP1_1_CLEAR,
		MAP1_1_CLEAR_PGACHA,
		MAP1_2_CLEAR,
		MAP1_3_CLEAR,
		MAP1_4_CLEAR,
		MAP1_5_CLEAR,
		MAP1_5_CLEAR_PGACHA,
		FIRST_WANTED,
		WANTED_DONE_PGACHA,
		//-金コイン12日連続導入-
		WANTED_COIN_12,
		//-金コイン12日連続導入後-
		WANTED_AFTER_60,				//1:00
		WANTED_AFTER_120,				//2:00
		WANTED_AFTER_300,				//5:00
		WANTED_AFTER_600,				//10:00
		WANTED_AFTER_850,				//13:50
		WANTED_AFTER_1800,				//30:00
			//---
			MAX,
	};
	public static int	m_partytrack_wanted;

	static int		s_partytrack_proc = 0;
	static byte[]	s_partytrack_buf;


	/*
	 * URL
	 */
	public static string URL_API()
	{
		if(UserWork.m_api_gamemaintenance == false)
		{
			return "https://fw-api.example/";
		}
		return URL_API_R();
	}

	/*
	 * URL_API_R
	 */
	public static string URL_API_R()
	{
		return "http://fw-rev.example/api/";
	}

	/*
	 * URL_RES
	 */
	public static string URL_RES()
	{
		if(UserWork.m_api_gamemaintenance == false)
		{
			return "http://fw-res.example/";
		}
		return "http://fw-rev.example/res/";
	}

	/*
	==============================================================================
	機能：初期化処理
	引数：-
	戻値：-
	==============================================================================
	*/
	public static void Init()
	{
		//背景カメラ（オートキャンセル有効）
		Camera bg_cam;
		GameObject	temp	= GameObject.Find("BackCamera");
		if(temp != null)
		{
			m_camera_b	= temp;
			bg_cam	= m_camera_b.GetComponent<Camera>();
		}
		else
		{
			m_camera_b	= new GameObject();
			m_camera_b.name	= "BackCamera";
			bg_cam	= m_camera_b.AddComponent<Camera>();
		}
		bg_cam.transform.position	= new Vector3(0, 0, -2000);
		bg_cam.orthographic			= true;
		bg_cam.orthographicSize		= SCR_H/2;
		bg_cam.nearClipPlane		= 0.3f;
		bg_cam.farClipPlane			= 10000f;
		bg_cam.depth				= -1;
		bg_cam.cullingMask			= 0;
		bg_cam.clearFlags			= CameraClearFlags.Color;
		bg_cam.backgroundColor		= Color.black;

		//シェーダ用3Dカメラ（オートキャンセル無効）
		Camera cam;
		temp	= GameObject.Find("Main Camera");
		if(temp != null)
		{
			m_camera	= temp;
			cam		= m_camera.GetComponent<Camera>();
		}
		else
		{
			m_camera	= new GameObject();
			m_camera.name	= "Main Camera";
			cam			= m_camera.AddComponent<Camera>();
		}

		cam.orthographic		= false;
		cam.nearClipPlane		= 0.3f;
		cam.fieldOfView			= 30f;
		cam.farClipPlane		= 300f;
		cam.depth				= 0;
		cam.cullingMask			= 0;

		//############
		//マップ映像
		cam.cullingMask	|= (1<<(int)LAYER.MAP);	
		//キャラ映像
		cam.cullingMask	|= (1<<(int)LAYER.MAP_GIRL);
		//エンカウント映像
		cam.cullingMask	|= (1<<(int)LAYER.MAP_GIRL);
		//戦闘映像
		cam.cullingMask	|= (1<<(int)LAYER.BATTLE);	
		//############

		cam.clearFlags			= CameraClearFlags.Color;
		cam.backgroundColor		= Color.black;

		UT.SetCameraAspect(cam);

		//修正３Dカメラ（オートキャンセル有効・戦闘背景表示時用に使用？）
		Camera ocam;
		temp	= GameObject.Find("OrthoCamera");
		if(temp != null)
		{
			m_camera_o	= temp;
			ocam	= m_camera_o.GetComponent<Camera>();
		}
		else
		{
			m_camera_o	= new GameObject();
			m_camera_o.name	= "OrthoCamera";
			ocam			= m_camera_o.AddComponent<Camera>();
		}
		ocam.transform.position		= new Vector3(0, 0, -2000);
		ocam.orthographic			= true;
		ocam.orthographicSize		= SCR_H/2;
		ocam.nearClipPlane			= 0.3f;
		ocam.farClipPlane			= 10000f;
		ocam.depth					= 1;
		ocam.cullingMask			= 0;
		ocam.cullingMask			|= (1<<(int)LAYER.BATTLE_IMG);
		ocam.clearFlags				= CameraClearFlags.Depth;

		UT.SetCameraAspect(ocam);

		//ScriptsのActive false時はスルー
		m_camera_f		= new GameObject();
		m_camera_f.name	= "FadeCamera";
		Camera fcam		= m_camera_f.AddComponent<Camera>();

		fcam.transform.position		= new Vector3(0, 0, -2000);
		fcam.orthographic			= true;
		fcam.orthographicSize		= SCR_H/2;
		fcam.nearClipPlane			= 0.3f;
		fcam.farClipPlane			= 10000f;
		fcam.depth					= 15;
		fcam.cullingMask			= 0;
		fcam.cullingMask			|= 1<<(int)LAYER.FADE;
		fcam.cullingMask			|= 1<<(int)LAYER.ERROR;
		fcam.cullingMask			|= 1<<(int)LAYER.DL;
		fcam.clearFlags				= CameraClearFlags.Depth;

		UT.SetCameraAspect(fcam);

		if(m_init == false)
		{
			m_init	= true;
			Application.targetFrameRate = FRAME;
			InitPartyTrack();

			Application.backgroundLoadingPriority = ThreadPriority.High;

			/*
			 * Scripts
			 */
			m_global			= Singleton<GlobalManager>.GetInstance("GlobalManager");
			m_sound				= Singleton<SoundManager>.GetInstance("SoundManager");
			m_fade				= Singleton<FadeManager>.GetInstance("FadeManager");
			m_input				= Singleton<InputManager>.GetInstance("InputManager");

			m_screen_effect		= Singleton<CScreenEffect>.GetInstance("ScreenEffect");
			m_ui_manager		= Singleton<CUiManager>.GetInstance("UIManager");

			/*
			 * その他
			 */
			m_camera_ex	= new List<Camera>();

			//フォント
			m_base_font	= UT.Load<Font>("font/FOT-NewRodinProN-DB", null);
			m_base_num	= UT.LoadTexture("ui/ui_number");
			m_base_btl_num	= UT.LoadTexture("ui/ui_number_battle");
			//サーバー
			m_server	= new Server();

			//乱数
			m_rand	= new System.Random();
			m_mt_rand	= new PhpMtRand();

			/*
			 * Shader
			 */
			string[] shk	= new string[]{ "Custom/Texture",
										"Custom/TextureAdd",
										"Custom/Color",
										"Custom/Battle",
										"Custom/BattleEff",
										"Custom/TextureVertex",
										"Custom/MapEffSmoke"};
			m_shader_list	= new List<Shader>();

			for(int i = 0, max = shk.Length; i < max; i ++)
			{
				Shader shader	= Shader.Find(shk[i]);
				if(shader != null)
				{
					m_shader_list.Add(shader);
				}
			}

			/******
			 * Google Analytics V3
			 *************************************/
			GameObject2	go2	= new GameObject2("GAv3");
			if(go2 != null)
			{
				m_google_analytics	= go2.GetComponent<GoogleAnalyticsV3>();
				if(m_google_analytics != null)
				{
					m_google_analytics.bundleIdentifier	= IDENTIFIER;
					m_google_analytics.bundleVersion	= APP_VERSION.ToString();

					SendGoogleAnalytics("Launch");
				}
			}

			/******
			 * Tutorial
			 *************************************/
			m_unlock_tutorial	= new UnlockTutorial();

			//--
			m_map	= new MapData();

			GameObject	obj	= m_global.gameObject;

			Parent(obj, m_sound.gameObject);
			Parent(obj, m_fade.gameObject);
			Parent(obj, m_input.gameObject);
			Parent(obj, m_screen_effect.gameObject);
			Parent(obj, m_ui_manager.gameObject);

			//GameConfigロード
			mm4.GameConfig.Load();
		}
		else
		{
			if(m_input != null)
			{
				m_input.Init();
			}
		}
	}

	//
	public static void Final()
	{
	}

	private static void Parent(GameObject parent, GameObject obj)
	{
		obj.transform.parent	= parent.transform;
	}

	/*
	 * RenderSetting 背景色変更
	 */
	public static void SetBackColor(Color col)
	{
		m_camera.GetComponent<Camera>().backgroundColor	= col;
	}

	/*
	 * シャドウ設定（描画のみ）
	 */
	public static void SetShadowRender()
	{
		new GameObject2("etc/shadow_render");
	}

	/*
	 * １カメラ追加
	 */
	public static Camera AddCameraEx()
	{
		int num	= m_camera_ex.Count;

		Debug.LogWarning("カメラ数：" + num + " / " + (int)LAYER.MAX_CAMERA);

		if(num >= (int)LAYER.MAX_CAMERA)
		{
			//上限
			return null;
		}

		GameObject	obj		= new GameObject();
		obj.name	= "ExCamera" + num;

		Camera cam	= obj.AddComponent<Camera>();
		m_camera_ex.Add(cam);

		cam.transform.position		= Vector3.zero;
		cam.orthographic			= false;
		cam.orthographicSize		= SCR_H/2;
		cam.nearClipPlane			= 0.3f;
		cam.fieldOfView				= 30f;
		cam.farClipPlane			= 300f;
		cam.depth					= 2+num;
		cam.cullingMask				= 0;
		cam.clearFlags				= CameraClearFlags.Depth;

		UT.SetCameraAspect(cam);

		return cam;
	}

	/*
	 * ３Dカメラ、UI用(例：Dialog Error)
	 */
	public static Camera AddCameraUiEx(string name, LAYER layer)
	{
		Camera cam	= AddCameraEx();

		if(cam != null)
		{
			cam.transform.position		= new Vector3(0, 0, -2000);
			cam.orthographic			= true;
			cam.farClipPlane			= 10000f;
			cam.name					+= name;

			cam.cullingMask				|= 1<<(int)layer;
		}
		return cam;
	}

	/*
	 * １カメラ削除
	 * カメラを指定しない場合はすべて削除
	 */
	public static void DeleteCameraEx(Camera cam = null)
	{
		if(cam == null)
		{
			int	max				= m_camera_ex.Count;
			for(int i = 0; i < max; i ++)
			{
				Camera _cam		= m_camera_ex[i];
				if(_cam != null)
				{
					Object.Destroy(_cam.gameObject);
				}
			}
			m_camera_ex.Clear();
		}
		else
		{
			int	max				= m_camera_ex.Count;
			for(int i = 0; i < max; i ++)
			{
				Camera _cam		= m_camera_ex[i];
				if(_cam != null)
				{
					if(_cam == cam)
					{
						Object.Destroy(_cam.gameObject);
						m_camera_ex.RemoveAt(i);
						break;
					}
				}
			}
		}
	}
	//########################################################################

	static IEnumerator LoadMemo()
	{
		string fname	= "textmesh";

		string dir	= "asset_bundle/";

		#if UNITY_EDITOR
			dir += "editor/";
		#elif UNITY_ANDROID
			dir += "android/";
		#elif UNITY_IPHONE
			dir += "ios/";
		#endif

		yield return StartCoroutine(m_server.DownloadBytes(dir + fname));

		byte[] temp	= m_server.GetBytes();
		if(temp != null)
		{
			m_textmesh_list	= System.Text.Encoding.UTF8.GetString(temp).Split('\n');
		}
	}

	/*
	 * 全UIプレハブ
	 */
	public static IEnumerator LoadUI()
	{
		if(m_textmesh_list == null)
		{
			yield return StartCoroutine(LoadMemo());
		}

		if(m_global.m_loading == null)
		{
			/*
			 * ここを読み込んでロード中に表示するもの
			 */
			yield	return StartCoroutine(m_global.ReadyLoading());
		}
	}

	//########################################################################

	/*
	 * Coroutine
	 */
	/*
	 * 本来は呼び先が行うものだが割愛(将来的には開始/停止処理カウント)
	 */
	public static Coroutine StartCoroutine(IEnumerator iter)
	{
		return m_instance.StartCoroutine(iter);
	}
	public static void StopCoroutine(IEnumerator iter)
	{
		m_instance.StopCoroutine(iter);
	}
	public static void StopCoroutine(Coroutine iter)
	{
		m_instance.StopCoroutine(iter);
	}

	/*
	 * Loading 中央円出す
	 * 消去は外部でやって下さい 
	 */
	public static void Loading(bool on)
	{
		m_global.LoadingVisible(on);
	}

	/*
	 * Cache Clear
	 */
	public static void ClearCache()
	{
		m_server.DeleteCatalog();

		Caching.CleanCache();
		m_server.DeleteWebp();
	}

	/******
	 * Map
	 *************************************/
	/*
	 * Save
	 */
	public static void SaveMap(bool init)
	{
		GL.m_map.m_init	= init;

		if(Menu.IsTutorial() == false)
		{
			if(init == false)
			{
				GL.m_map	= new MapData();
			}
			UserIO.SaveJson(GL.FILE_MAP, GL.m_map, LOCAL_KEY);
		}
	}

	/*
	 * Load
	 */
	public static void LoadMap()
	{
		if(Menu.IsTutorial() == false)
		{
			try
			{
				GL.m_map	= UserIO.LoadJson<GL.MapData>(GL.FILE_MAP, LOCAL_KEY);

				UnityEngine.Random.seed	= GL.m_map.m_api.se;
			}
			catch(System.Exception)
			{
			}
		}

		if(GL.m_map == null)
		{
			GL.m_map	= new MapData();
		}
	}

	//#pragma mark - PARTY TRACK -
	/*
	 * PartyTrack初期化
	 */
	public static void InitPartyTrack()
	{
		if(s_partytrack_proc != 0)
		{
			return;
		}
		s_partytrack_proc	= 1;

		Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
		Debug.Log("PartyTrack 初期化");
	}

	/*
	 * PartyTrack初期設定
	 */
	public static void SetPartyTrack()
	{
		if(s_partytrack_proc != 1)
		{
			return;
		}
		s_partytrack_proc	= 2;

		Partytrack.setConfigure(Partytrack.ClientID, UserWork.UserId.ToString());

		try
		{
			s_partytrack_buf	= UserIO.LoadSimple(FILE_PARTYTRACK, LOCAL_KEY);
		}
		catch(System.Exception)
		{
		}

		if(s_partytrack_buf == null)
		{
			s_partytrack_buf	= new byte[29];
		}

		Debug.Log("PartyTrack 設定");
	}
	/*
	 * PartyTrack送信済み判定
	 */
	public static bool IsSendPartyTrack(PARTYTRACK_TYPE type)
	{
		if(s_partytrack_buf != null)
		{
			int idx	= (int)type;
			if(0 <= idx && idx < s_partytrack_buf.Length)
			{
				if(s_partytrack_buf[idx] != 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/*
	 * PartyTrack送信
	 */
	public static void SendPartyTrack(PARTYTRACK_TYPE type)
	{
		if(s_partytrack_proc != 2)
		{
			return;
		}

		int idx	= (int)type;
		if(s_partytrack_buf != null && 0 <= idx && idx < s_partytrack_buf.Length && s_partytrack_buf[idx] == 0)
		{
			//-----
			switch(type)
			{
			//-金コイン12日連続導入後-----------
			case PARTYTRACK_TYPE.WANTED_COIN_12:
			case PARTYTRACK_TYPE.WANTED_AFTER_60:
			case PARTYTRACK_TYPE.WANTED_AFTER_120:
			case PARTYTRACK_TYPE.WANTED_AFTER_300:
			case PARTYTRACK_TYPE.WANTED_AFTER_600:
			case PARTYTRACK_TYPE.WANTED_AFTER_850:
			case PARTYTRACK_TYPE.WANTED_AFTER_1800:
				break;
			//-----
			default:
				s_partytrack_buf[idx]	= 1;

				UserIO.SaveSimple(FILE_PARTYTRACK, s_partytrack_buf, LOCAL_KEY);
				break;
			}

			//----
			int[] eventName	= new int[(int)PARTYTRACK_TYPE.MAX]{
				34534,
				34535,
				34536,
				34537,
				43606,
				43607,
				43608,
				43609,
				43610,
				43611,
				43612,
				43613,
				43614,
				43615,
				43616,
				43617,
				43618,
				43619,
				43620,
				43621,
				43622,
				43623,
				45827,
				45828,
				45829,
				45830,
				45831,
				45832,
				45833,
			};

			if(0 <= idx && idx < eventName.Length)
			{
				Partytrack.sendEvent(eventName[idx]);
			}

			Debug.Log("PartyTrack 送信 " + type);
		}
		else
		{
			Debug.Log("PartyTrack 送信済み " + type);
		}
	}

	public static void SendPartyTrackPayment(double price)
	{
		if(s_partytrack_proc != 2)
		{
			return;
		}

		Partytrack.sendPayment("プラチナコイン", 1, "JPY", price);

		Debug.Log("PartyTrackPayment 送信 " + price);
	}

	//#pragma mark - Google Analytics -
	public static void SendGoogleAnalytics(string name)
	{
		if(m_google_analytics != null)
		{
			m_google_analytics.LogScreen(name);
		}
	}
}
