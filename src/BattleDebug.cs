/*
 * Holds battle debug settings edited in the Inspector, plus a static backup of them that outlives
 * any single instance. Start restores the fields from that backup when saved is set; otherwise it
 * clears Restart and writes the current fields into the backup. UpSaveParam and DownSaveParam
 * mirror each other field by field, and monster entries also get names looked up from game data.
 */
using UnityEngine;

public class BattleDebug : MonoBehaviour {
	
	public bool Restart;					//デバッグ設定をやり直すか？

	[System.Serializable]
	public class S_PLAYER_DBG {
		[SerializeField]
		public int	no;
		[SerializeField]
		public int	tank;
		[SerializeField]
		public int	grp;
		[SerializeField]
		public int	tairetu;

		public S_PLAYER_DBG( short _no, sbyte _tank, byte _grp, byte _tairetu ) {
			no		= _no;
			tank	= _tank;
			grp		= _grp;
			tairetu	= _tairetu;
		}

		/// <summary>
		/// Copy constructor: values are copied field by field, so the new object shares nothing
		/// with val.
		/// </summary>
		public S_PLAYER_DBG(S_PLAYER_DBG val) {
			set(val);
		}

		public void set(S_PLAYER_DBG src) {
			no		= src.no;
			tank	= src.tank;
			grp		= src.grp ;
			tairetu	= src.tairetu;
		}
	}

	[System.Serializable]
	public class S_MONS_DBG {
		public string	Name;				//名称
		[SerializeField]
		public int		no;					//モンスター番号
		[SerializeField]
		public byte		hikisu;				//召還数
		[SerializeField]
		public byte		zokusei;			//0:土 1:灯 2:闇 3:水 4:風
		[SerializeField]
		public byte		cnt;				//モンスターコマンド回数

		public S_MONS_DBG() {
			no		= 0;
			hikisu	= 0;
			zokusei	= 0;
			cnt		= 0;
		}

		public S_MONS_DBG( ushort _no, byte _hikisu, byte _zokusei, byte _cnt ){
			no		= _no;
			hikisu	= _hikisu;
			zokusei	= _zokusei;
			cnt		= _cnt;
		}
	}

	[System.Serializable]
	public class SKILL_DBG {
		public string	Name;				//スキル名
		[SerializeField]
		public int		Id;					//スキルID
	}
	
	/// <summary>
	/// These statics are shared by every BattleDebug instance and keep their values after a
	/// component is destroyed, so a later instance can read them in Start.
	/// </summary>
	static private bool          		saved      = false;		//Saveしてあるか
	static private bool      			save_DebugOn;			//デバッグパラメータを反映するか 
	static private int          		save_EncountNo;			//戦闘No(-1:指定しない)
	static private int          		save_SpParty;			//スペシャルパーティNo(-1:指定しない)
	static private int 					save_QuestId;			//クエストId(-1:指定しない)
	static private bool					save_PcAction;			//PCの行動を指定する
	static private int          		save_MonsActionNo;      //モンスターコマンド設定番号
	static private bool					save_EnemyMuteki;		//敵無敵
	static private bool					save_EnemyHinsi;		//敵瀕死
	static private bool					save_PcHinsi;			//PC瀕死
	static private bool					save_PcMuteki;			//PC無敵

	public bool					DebugOn   = false;				//デバッグパラメータを反映するか 
	public bool					CameraOff = false;				//カメラを動かさない
	public int          		EncountNo      = -1;			//戦闘No(-1:指定しない)
	public int          		SpParty        = -1;			//スペシャルパーティNo(-1:指定しない)
	public int 					QuestId		   = -1;			//クエストId(-1:指定しない)
	public bool					PcAction  = false;				//PCの行動を指定する
	public int          		MonsActionNo   = -1;            //モンスターコマンド設定番号
	public bool					MonsAction     = true;      	//モンスター行動ON
	public bool					EnemyMuteki    = false;			//敵無敵
	public bool					EnemyHinsi     = false;			//敵瀕死
	public bool					PcHinsi   = false;				//PC瀕死
	public bool					PcMuteki  = false;				//PC無敵

	public SKILL_DBG[]			Skill = new SKILL_DBG[4];		//使用スキル
	/// <summary>
	/// The defaults are four players numbered 0 to 3, each with tank equal to its no, and grp and
	/// tairetu zero.
	/// </summary>
	public S_PLAYER_DBG[]		in_player = { new S_PLAYER_DBG( (short)0,(sbyte)0,(byte)0,(byte)0 ),
											  new S_PLAYER_DBG( (short)1,(sbyte)1,(byte)0,(byte)0 ),
											  new S_PLAYER_DBG( (short)2,(sbyte)2,(byte)0,(byte)0 ),
											  new S_PLAYER_DBG( (short)3,(sbyte)3,(byte)0,(byte)0 ) };
	/// <summary>
	/// Only the first slot starts with a monster, number 3 with hikisu 1; the other slots are zero.
	/// </summary>
	public S_MONS_DBG[]  		mons = new S_MONS_DBG[]{ new S_MONS_DBG((byte)3,(byte)1,(byte)0,(byte)0),
														 new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0),
														 new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0),
														 new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0) };		//モンスター情報

	//バックアップデータ
	static private S_PLAYER_DBG[]	save_in_player = new S_PLAYER_DBG[4];
	static private S_MONS_DBG[]  	save_mons = new S_MONS_DBG[]{ new S_MONS_DBG((byte)3,(byte)1,(byte)0,(byte)0),
													 			  new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0),
																  new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0),
																  new S_MONS_DBG((byte)0,(byte)0,(byte)0,(byte)0) };
	
	//デバッグデータをセーブへ退避
	private void UpSaveParam( bool flg = false )
	{
		// Because saved takes the value of flg, a call with the default false leaves saved
		// cleared.
		saved = flg;

		save_DebugOn   = DebugOn;
		save_EncountNo = EncountNo;
		save_SpParty   = SpParty;
		save_QuestId   = QuestId;
		save_PcAction  = PcAction;
		save_MonsActionNo = MonsActionNo;
		save_EnemyMuteki = EnemyMuteki;
		save_EnemyHinsi  = EnemyHinsi;
		save_PcHinsi = PcHinsi;
		save_PcMuteki = PcMuteki;

		//キャラデータの退避
		for( int i=0; i<in_player.Length; i++ ) {
			// Players are saved through the copy constructor, so later edits to in_player do not
			// reach the backup; save_in_player has four slots.
			save_in_player[i] = new S_PLAYER_DBG( in_player[i] );
		}
		//モンスターデータの退避
		for( int i=0; i<mons.Length; i++ ) {
			// With flg false, every entry is refreshed. With flg true, only entries whose monster
			// number changed are refreshed; for example, save_mons[1].no 0 against mons[1].no 5
			// reloads slot 1.
			if( !flg || (save_mons[i].no != mons[i].no) ) {
				//裏読み用データ取得
				if( GameMain.IsInitializeGameData ) {
					GDCMonData monsData = new GDCMonData(mons[i].no);
					if( monsData != null ) {
						mons[i].Name = monsData.Name();
						// This stores the same object, not a copy, so from here on the backup and
						// mons share that entry.
						save_mons[i] = mons[i];
					}
				}
			} else {
				save_mons[i] = mons[i];
			}
		}
	}

	private void DownSaveParam()
	{
		DebugOn   = save_DebugOn;
		EncountNo = save_EncountNo;
		SpParty   = save_SpParty;
		QuestId   = save_QuestId;
		PcAction  = save_PcAction;
		MonsActionNo = save_MonsActionNo;
		EnemyMuteki = save_EnemyMuteki;
		EnemyHinsi  = save_EnemyHinsi;
		PcHinsi     = save_PcHinsi;
		PcMuteki    = save_PcMuteki; 

		//キャラデータの復帰
		for( int i=0; i<in_player.Length; i++ ) {
			// Each save_in_player slot must already be filled by UpSaveParam; set copies values
			// into the existing player objects.
			in_player[i].set( save_in_player[i] );
		}
		//モンスターデータの復帰
		for( int i=0; i<mons.Length; i++ ) {
			// Monsters are restored by reference, unlike players.
			mons[i] = save_mons[i];
		}
	}
	
	// Use this for initialization
	void Start () {
		// A restore needs an earlier snapshot; otherwise the current Inspector values become the
		// snapshot.
		if( saved ) {
			DownSaveParam();
		} else {
			Restart = false;
			UpSaveParam();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void Init(int MapNo)
	{}
}
