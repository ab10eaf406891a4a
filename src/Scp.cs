/*
 * Runs a compiled event script of byte records on the game map, one frame at a time. Init loads
 * the bytes, creates the script cameras and saves the camera positions. The caller then calls
 * Update each frame until it returns false, and calls Delete when done. Step reads one record
 * while step is 0, or advances whichever wait state a record started. Block numbers, together with
 * the pending selection, number-branch, gold-check, detector and jump searches, decide which
 * records run and which are skipped. Results go to the game through UserWork, GL.m_map, Map and
 * the public m_ flags, which the caller reads after each update.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class Scp {
	/// <summary>
	/// Layer constants paired with the USER_9 and USER_10 layers that effects and the UI camera are
	/// put on further down.
	/// </summary>
	public const LAYER SCP_REAL_LAYER	= LAYER.USER_9;
	public const LAYER SCP_LAYER		= LAYER.USER_10;

	/// <summary>
	/// Opcodes, read as the first byte of each record and cast straight to this enum, so each
	/// command's value is its position here; reordering or inserting entries changes which byte
	/// selects which command.
	/// </summary>
	private enum SCP_CMD {
		MSG = 0,
		MSG_SEL,
		MSG_SEL_NEXT,
		CHARA,
		CHARA_DEL,
		BGM,
		BGM_STOP,
		SE,
		SE_STOP,
		FADE_OUT,
		FADE_IN,
		WHITE_OUT,
		WHITE_IN,
		CAMERA_SHAKE,
		CHARA_MOVE,
		CHARA_BRIGHTNESS,
		CHARA_ALPHA,
		WAIT,
		LABEL,
		JUMP,
		KEYBOARD,
		NUM_SET,
		NUM_BRANCH,
		NUM_BRANCH_NEXT,
		NUM_MUL,
		GOLD_CHECK,
		TERMS,
		TERMS_NEXT,
		INPUT,
		NUM_DIV,
		NUM_RAND,
		NUM_ADD,
		GOLD_ADD,
		CHARA_SHAKE,
		CHARA_ZOOM,
		CHARA_ZOOM_END,
		ITEM_GET,
		CLEAR_OFF,
		PIECE_PASS_OFF,
		CLEAR_ON,
		PARTY_ADD,
		METAL_DETECTOR,
		TANK_ADD,
		EFFECT,
		PIECE_EFFECT,
		CHARA_SHAKE_NOWAIT,
		CHARA_SHAKE_END,
		MSG_OFF,
		MSG_ON,
		BTL_RESULT,
		CAMERA_SHAKE_NOWAIT,
		CAMERA_SHAKE_END,
		DAMAGE,
		METAL_DETECTOR_BRANCH,
		METAL_DETECTOR_BRANCH_NEXT,
		CLEAR_FAIL,
		CHARA_SHAKE_UD,
		CHARA_SHAKE_UD_NOWAIT,
		RED_OUT,
		RED_IN,
		PINK_OUT,
		PINK_IN,
		METAL_DETECTOR_DES,
		SKILL_POINT_ADD,
		BATTLE,
		ITEM_NUM,
		DUNGEON_CLEAR,
		BOSS_PIECE,
		ITEM_MSG_SKIP
	}

	/// <summary>
	/// Whole script image; the read position walks it record by record and JUMP sends it back to 0.
	/// </summary>
	private byte[] buf;
	private int file_max;
	private int file_pos;
	/// <summary>
	/// Main state: 0 reads the next record, 1 message, 2 character animation, 3 choice menu, 4
	/// fade, 5 camera shake, 6 frame wait, 8 effect, 9 effect then 10 result screen, 11 texture
	/// load then 13 quantity input.
	/// </summary>
	private int step;
	/// <summary>
	/// Secondary state run after the main state every frame: 1 updates character animation, 2
	/// shakes the camera, so the no-wait commands keep going while later records execute.
	/// </summary>
	private int sub_step;
	private int wait_cnt;
	/// <summary>
	/// Label number a JUMP is searching for; non-zero makes CheckBranch skip every record until
	/// LABEL with this number is read.
	/// </summary>
	private int jump_label;

	private ScpMsg msg;
	private ScpChara chara;
	private ScpMsgSel sel;
	/// <summary>
	/// Block number that records must carry to run; branch commands change it when their term
	/// matches.
	/// </summary>
	private int branch;
	/// <summary>
	/// Set when the choice menu returns a term; records are then skipped until a MSG_SEL_NEXT with
	/// that term is found.
	/// </summary>
	private bool sel_branch;
	private string branch_term;

	/// <summary>
	/// Camera positions captured in Init; shakes and Delete put the cameras back to these.
	/// </summary>
	private Vector3 camera_pos;
	private Vector3[] camera_pos_ex;
	private float camera_strength;
	private int camera_cnt;

	/// <summary>
	/// Phase counter fed to the sine of the shake; reset to 0 by each shake command.
	/// </summary>
	private int shake_pos;

	/// <summary>
	/// Script-local variables addressed by the single letters a to e (index = letter minus 'a').
	/// </summary>
	public int[] m_val;

	/// <summary>
	/// Amount stored by GOLD_CHECK and compared by the TERMS 所持金 conditions.
	/// </summary>
	private int num;
	/// <summary>
	/// Compared against METAL_DETECTOR_BRANCH's number; the result screen state sets it to 0.
	/// </summary>
	private int gold;

	/// <summary>
	/// First holds the 3D camera, then is reused for the UI camera; both are released in Delete
	/// through this field and cam.
	/// </summary>
	private Camera my_cam;

	private Camera cam;
	private string script;
	private bool boss_piece;

	/// <summary>
	/// Chooses the byte source: false takes bytes from GL.m_server, true reads the file named by
	/// script.
	/// </summary>
	private bool in_db;

	private Effect eff;	

	/// <summary>
	/// Constructor arguments kept so Restart can call Init with the same values; the pose array
	/// also positions PIECE_EFFECT.
	/// </summary>
	private Vector3 camera_pos_org;
	private Vector3[] camera_pos_ex_org;
	
	/// <summary>
	/// Pending number-branch search and the term NUM_BRANCH_NEXT must match.
	/// </summary>
	private bool num_branch = false;
	private string num_branch_term;

	/// <summary>
	/// Pending TERMS search and the matched term (or the no-match fallback) TERMS_NEXT must match.
	/// </summary>
	private bool gold_check_flg				= false;
	private string gold_check_str;

	private CUiGarageGachaResult m_garage_gatya;

	/// <summary>
	/// Pending detector search; detector holds the number METAL_DETECTOR_BRANCH_NEXT must match.
	/// </summary>
	private bool btn_metal_detector_branch;
	private int detector;

	private CUiGarageWareHouseItemSetNum m_garage_warehouse;
	private string m_input_val;

	/// <summary>
	/// Tracks whether Update has started the grayscale overlay, so it is started and ended only
	/// once per change.
	/// </summary>
	private bool gray;

	/// <summary>
	/// Result flags set by script commands and read by the caller; Restart clears them, except
	/// m_boss_piece, which BOSS_PIECE reads into a variable.
	/// </summary>
	public bool m_clear_off;
	public bool m_pass_off;
	public bool m_clear_on;
	public bool m_clear_fail;

	public bool m_scp_btl;

	public bool m_boss_piece;

	public bool m_item_msg_skip;

	public static string[] m_chara_name = {
		"トレーダー男",
		"トレーダー女",
		"整備工",
		"整備工娘",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	
		"スクルド",
		"オレゴン",
		"ドルファ",
		"オレゴン_やられ１",
		"オレゴン_やられ２",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,

		string.Empty,
		string.Empty,
		string.Empty,
		"マッドンナ",
		"ゲイリー",

		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,

		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,

		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,

		string.Empty,
		string.Empty,
		"ニッキー",
		string.Empty,
		string.Empty,
		"ソル",
	};

	public static string[] m_chara_name2 = {
		"キャティ",
		"キャティ_浴衣",
		"キャティ（別ポーズ）",
		"キャティ_浴衣（別ポーズ）",
	};
	

	/// <summary>
	/// Builds the runner by handing all arguments to Init, which Restart also reuses.
	/// </summary>
	public Scp( string file, bool boss, Vector3 pos, Vector3[] poses = null, bool in_db = false ) {
		Init( file, boss, pos, poses, in_db );
	}
	
	/// <summary>
	/// Loads the script bytes, resets every counter and search flag, creates message and character
	/// helpers, sets up two cameras and records the cameras' current positions for later restore.
	/// </summary>
	public void Init( string file, bool boss, Vector3 pos, Vector3[] poses = null, bool in_db = false ) {
		script			= file;
		boss_piece		= boss;
		camera_pos_org	= pos;
		camera_pos_ex_org = poses;
		this.in_db		= in_db;
		
		// When in_db is false the file argument is kept only for Restart; the bytes come from the
		// server object.
		if( this.in_db == false ) {
			buf = GL.m_server.GetBytes();
		}
		else {
			// A missing file leaves buf null, which makes file_max 0, so the first Update returns
			// false without running anything.
			if( FL.IsFile( file ) == false ) {
				buf = null;
			}
			else {
				FileStream fs = new FileStream( file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
				buf = new byte[ fs.Length ];
				fs.Read( buf, 0, buf.Length );
				fs.Close();
			}
		}

		// file_max bounds every read loop; Update and the search loops stop when the read position
		// reaches it.
		file_max			= ( buf != null ) ? buf.Length : 0;
		file_pos			= 0;
		step				= 0;
		sub_step			= 0;
		wait_cnt			= 0;
		jump_label			= 0;

		msg					= new ScpMsg( this );
		chara				= new ScpChara();
		sel					= null;
		branch				= 0;
		sel_branch			= false;
		branch_term			= null;

		camera_strength		= 0.0f;
		camera_cnt			= 0;
		shake_pos			= 0;

		// Five slots, one per letter a to e used by GetNum and SetNum.
		m_val				= new int[5];

		num					= 0;
		gold				= 0;

		num_branch			= false;
		num_branch_term		= null;
		
		gold_check_flg 				= false;
		gold_check_str		= null;

		btn_metal_detector_branch = false;
		detector			= 0;

		gray				= false;

		// 3D camera at the given position with a narrow field of view and a long far plane; its
		// mask also gets bit 16 in addition to the defaults.
		my_cam = GL.AddCameraEx();
		my_cam.transform.position = pos;
		my_cam.fieldOfView = 15.5f;
		my_cam.nearClipPlane = 5.0f;
		my_cam.farClipPlane = 12000.0f;
		my_cam.cullingMask |= 1 << 16;
		cam = my_cam;

		// UI camera on USER_10, the layer that grayscale and several effects also use; in the
		// tutorial its depth is raised to 13.
		my_cam = GL.AddCameraUiEx( string.Empty, LAYER.USER_10 );
		my_cam.farClipPlane = 12000.0f;

		if( Menu.IsTutorial() == true ) {
			my_cam.depth = 13.0f;
		}

		// Snapshot of the main and extra camera positions, taken after the new cameras exist, so
		// shakes and Delete can restore them; camera_pos_ex has one entry per extra camera at this
		// moment.
		int camera_num = GL.m_camera_ex.Count;

		camera_pos = GL.m_camera_o.transform.position;
		camera_pos_ex = new Vector3[ camera_num ];

		for( int i = 0; i < camera_num; ++i ) {
			camera_pos_ex[i] = GL.m_camera_ex[i].transform.position;
		}
	}

	/// <summary>
	/// Skips the opcode byte; Step already read it from buf[pos] before the switch.
	/// </summary>
	private void NextInt8( byte[] buf, ref int pos ) {
		pos ++;
	}

	/// <summary>
	/// Reads one byte as signed, so values range from -128 to 127; used for block numbers, labels,
	/// counts and cursors.
	/// </summary>
	private void NextInt32( byte[] buf, ref int pos, ref int dat ) {
		dat = (int)(sbyte)buf[pos];
		pos ++;
	}

	private void NextInt( byte[] buf, ref int pos, ref int dat ) {
		UT.GetByteInt( buf, ref pos, ref dat );
	}

	private void NextTerm2( byte[] buf, ref int pos, out string dat ) {
		UT.GetByteStr( buf, ref pos, out dat );
	}

	/// <summary>
	/// Returns true when the record must be skipped: its block number differs from the current
	/// branch, or any selection, jump, number-branch, gold-check or detector search is still
	/// pending. Example: branch 2 and a record with block 3 is skipped; block 2 with no search
	/// pending runs.
	/// </summary>
	private bool CheckBranch( int tmp ) {
		if( ( branch != tmp ) ||
			sel_branch != false ||
			jump_label != 0 ||
			num_branch != false ||
			gold_check_flg != false ||
			btn_metal_detector_branch != false ) {

			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Resolves a variable name to a value: one letter reads m_val, VAL_A to VAL_E read the map's
	/// shared script values, GOLD and OLD_IRON read player data, and any other name gives 0.
	/// </summary>
	private int GetNum( string str ) {

		int num = 0;

		// Single-letter names index m_val by letter minus 'a', so only a to e fall inside the five
		// slots.
		if( str.Length == 1 ) {
			num = m_val[ Convert.ToInt32( str[0] ) - (int)'a' ];
		}

		else if( str == "VAL_A" ) {
			num = GL.m_map.m_scp_val[0];
		}
		else if( str == "VAL_B" ) {
			num = GL.m_map.m_scp_val[1];
		}
		else if( str == "VAL_C" ) {
			num = GL.m_map.m_scp_val[2];
		}
		else if( str == "VAL_D" ) {
			num = GL.m_map.m_scp_val[3];
		}
		else if( str == "VAL_E" ) {
			num = GL.m_map.m_scp_val[4];
		}

		else if( str == "GOLD" ) {
			num = UserWork.Gold;
		}

		else if( str == "OLD_IRON" ) {
			num = UserWork.GetItemNum( 10 );
		}
		return num;
	}

	/// <summary>
	/// Stores into the same names GetNum reads, except GOLD and OLD_IRON; other names are ignored.
	/// </summary>
	private void SetNum( string name, int num ) {

		if( name.Length == 1 ) {
			m_val[ Convert.ToInt32( name[0] ) - (int)'a' ] = num;
		}

		else if( name == "VAL_A" ) {
			GL.m_map.m_scp_val[0] = num;
		}
		else if( name == "VAL_B" ) {
			GL.m_map.m_scp_val[1] = num;
		}
		else if( name == "VAL_C" ) {
			GL.m_map.m_scp_val[2] = num;
		}
		else if( name == "VAL_D" ) {
			GL.m_map.m_scp_val[3] = num;
		}
		else if( name == "VAL_E" ) {
			GL.m_map.m_scp_val[4] = num;
		}
	}

	/// <summary>
	/// Every record starts with the opcode byte and a signed block number, then the arguments. A
	/// record always reads all its arguments before CheckBranch, so skipped records still move the
	/// position past themselves.
	/// </summary>
	private void Step() {

		switch( step ) {
	case 0: {
		bool result = false;

		byte[] buf = this.buf;
		int pos = file_pos;
		// pos is a local copy; it is written back to file_pos after the switch, so commands that
		// start a wait state still leave the position after themselves and the next record is read
		// when the wait ends.
		SCP_CMD cmd = (SCP_CMD)buf[pos];

		switch( cmd ) {
		case SCP_CMD.MSG:
		{
			int dbg = 0;

			string msg_title;
			string msg_str;

			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out msg_title );
			NextTerm2( buf, ref pos, out msg_str );

			// Message records that are skipped still advance the position, which is how searches
			// and other blocks pass over text.
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( msg != null ) {
				string chara_term = msg_title;

				// A title of the form {name}rest splits into the speaker name (for character
				// highlighting) and the displayed title. Example: "{A}Hi" gives chara_term "A" and
				// title "Hi". A title starting "{U" keeps its text and an empty speaker; without a
				// closing brace the title is left as is while chara_term collects every character
				// after the brace.
				if( msg_title != string.Empty && msg_title[0] == '{' ) {
					chara_term = string.Empty;
					if( msg_title[1] != 'U' ) {
						int size = msg_title.Length;
						int i = 0;

						while( ++ i < size ) {
							if( msg_title[i] == '}' ) {
								int rem_pos = i + 1;
								msg_title = msg_title.Remove( 0, rem_pos );
								break;
							}
							chara_term += msg_title[ i ];
						}
					}
				}

				msg.Set( msg_title + msg_str );

				if( chara != null ) {
					chara.SetTalk( chara_term );
				}

				// Waits in state 1 until the message helper reports it is finished.
				step = 1;
			}
		}
		break;

		case SCP_CMD.MSG_SEL:
		{
			int dbg = 0;

			int num = 0;
			string[] terms;
			int cursor = 0;

			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt32( buf, ref pos, ref cursor );
			NextInt32( buf, ref pos, ref num );

			terms = new string[ num ];

			for( int i = 0; i < num; ++i ) {
				NextTerm2( buf, ref pos, out terms[i] );
			}
			// Choices are read before the branch check so a skipped menu still advances the
			// position past its terms.
			if( CheckBranch( dbg ) ) {
				break;
			}
			// State 3 polls the menu; the chosen term then drives the MSG_SEL_NEXT search.
			if( sel == null ) {
				sel = new ScpMsgSel();
				sel.Create( num, terms, cursor );
				step = 3;
			}
		}
		break;

		case SCP_CMD.MSG_SEL_NEXT:
		{
			int dbg = 0;
			int num = 0;

			string[] terms;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt32( buf, ref pos, ref num );
			terms = new string[ num ];
			for( int i = 0; i < num; ++i ) {
				NextTerm2( buf, ref pos, out terms[i] );
			}

			// Runs without CheckBranch because it is what ends a selection search: a record whose
			// term list holds the chosen term and whose block number is at or above the current
			// branch becomes the new branch.
			if( sel_branch == true ) {
				for( int i = 0; i < num; ++i ) {
					if( terms[i] == branch_term &&
						dbg >= branch ) {

						branch = dbg;
						sel_branch = false;
						branch_term = null;
						break;
					}
				}								
			}
		}
		break;

		case SCP_CMD.CHARA:
		{
			int dbg = 0;

			string name;
			int pose = 0;
			int type = 0;

			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref pose );
			NextInt32( buf, ref pos, ref type );

			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				chara.Create( name, pose, type );
				step = 2;
			}
		}
		break;

		case SCP_CMD.CHARA_DEL:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			string name;
			NextTerm2( buf, ref pos, out name );

			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				chara.Delete( name );
				step = 2;
			}
		}
		break;

		case SCP_CMD.BGM:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			
			string bgm_name;
			NextTerm2( buf, ref pos, out bgm_name );

			if( CheckBranch( dbg ) ) {
				break;
			}
			// The list position of a name is cast to SoundManager.BGM_LABEL, so this order must
			// follow that enum; an unmatched name plays nothing.
			string[] bgm_names = {
				"オープニング",
				"ガレージ",
				"マップ１",
				"マップ２",
				"マップ３",
				"マップＷ",
				"マップＧ",
				"マップＤ",
				"バトル強",
				"バトルボス",
				"バトルＷ",
				"勝利イン",
				"勝利ループ",
				"Ｗ撃破",
				"レベルアップ",
				"全滅",
			};

			for( int i = 0, count = bgm_names.Length; i < count; ++i ) {
				if( bgm_name == bgm_names[i] ) {
					SoundManager.PlayBGM( (SoundManager.BGM_LABEL)i, true, 0.0f );
					break;
				}
			}
		}
		break;

		case SCP_CMD.BGM_STOP:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			SoundManager.StopBGM( -1 );
		}
		break;

		case SCP_CMD.SE:
		{
			int dbg = 0;
			int type = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref type );

			if( CheckBranch( dbg ) ) {
				break;
			}
			// The number from the script is cast directly to the sound label enum.
			SoundManager.RawPlaySE( (SPKG_L)type );
		}
		break;

		case SCP_CMD.SE_STOP:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			SoundManager.StopSE( -1 );
		}
		break;

		case SCP_CMD.FADE_OUT:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.FadeOut( time );
			step = 4;
		}
		break;

		case SCP_CMD.FADE_IN:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.FadeIn( time );
			step = 4;
		}
		break;

		case SCP_CMD.WHITE_OUT:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.WhiteOut( time );
			step = 4;
		}
		break;

		case SCP_CMD.WHITE_IN:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.WhiteIn( time );
			step = 4;
		}
		break;

		case SCP_CMD.CAMERA_SHAKE:
		{
			int dbg = 0;
			int cnt = 0;
			int st = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref cnt );
			NextInt( buf, ref pos, ref st );

			if( CheckBranch( dbg ) ) {
				break;
			}
			camera_cnt = cnt;
			// The strength from the script becomes the sine amplitude in state 5; the count is
			// frames.
			camera_strength = st;
			shake_pos = 0;

			step = 5;
		}
		break;

		case SCP_CMD.CHARA_MOVE:
		{
			int dbg = 0;
			string name;
			int x = 0;
			int y = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref x );
			NextInt( buf, ref pos, ref y );

			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				chara.SetMove( name, x, y );
				step = 2;
			}
		}
		break;

		case SCP_CMD.CHARA_BRIGHTNESS:
		{
			int dbg = 0;
			string name;
			int bright = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref time );
			NextInt( buf, ref pos, ref bright );

			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				// Percentages become 0 to 1 scale: 50 gives 0.5. The time argument is read before
				// the brightness value.
				chara.SetBrightness( name, (float)bright / 100.0f, time );
				step = 2;
			}
		}
		break;
		
		case SCP_CMD.CHARA_ALPHA:
		{
			int dbg = 0;
			string name;
			int alpha = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref time );
			NextInt( buf, ref pos, ref alpha );

			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				chara.SetAlpha( name, (float)alpha / 100.0f, time );
				step = 2;
			}
		}
		break;
				
		case SCP_CMD.WAIT:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			wait_cnt = time;
			step = 6;
		}
		break;

		case SCP_CMD.LABEL:
		{
			int dbg = 0;
			int label = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt32( buf, ref pos, ref label );

			// No branch check here so a JUMP search can land; on a match the label's block number
			// becomes the current branch and the search ends.
			if( jump_label == label ) {
				this.branch = dbg;
				jump_label = 0;
			}
		}
		break;

		case SCP_CMD.JUMP:
		{
			int dbg = 0;
			int dest = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt32( buf, ref pos, ref dest );

			if( CheckBranch( dbg ) ) {
				break;
			}

			// Sets the target label and rewinds to the start; Update then keeps calling Step,
			// skipping records, until LABEL with this number is found.
			jump_label = dest;

			pos = 0;
		}
		break;

		case SCP_CMD.KEYBOARD:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
		}
		break;
		
		case SCP_CMD.NUM_SET:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string name;
			NextTerm2( buf, ref pos, out name );
			string term;
			NextTerm2( buf, ref pos, out term );

			if( CheckBranch( dbg ) ) {
				break;
			}

			int num = 0;
			try {
				// A numeric literal is stored as is ("12" gives 12); text that does not parse is
				// treated as a variable name ("GOLD" gives the player's gold).
				num = int.Parse( term );
			}
			catch {
				num = GetNum( term );
			}
			SetNum( name, num );
		}
		break;

		case SCP_CMD.NUM_BRANCH:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string st;
			NextTerm2( buf, ref pos, out st );
			string term;
			NextTerm2( buf, ref pos, out term );
			string no_term;
			NextTerm2( buf, ref pos, out no_term );

			if( CheckBranch( dbg ) ) {
				break;
			}
			int val = GetNum( st );
			// Each term is a number followed by a two-character suffix: "10以上" gives 10 with a >=
			// test, any other suffix gives a <= test.
			int val2 = int.Parse( term.Substring( 0, term.Length - 2 ) );
			
			if( term.Substring( term.Length - 2 ) == "以上" ) {
				if( val >= val2 ) {
					num_branch			= true;
					num_branch_term		= term;
				}
			}
			else {
				if( val <= val2 ) {
					num_branch			= true;
					num_branch_term		= term;
				}
			}

			// The second term is tested the same way and, if it also holds, replaces the first, so
			// NUM_BRANCH_NEXT then needs the second term.
			val2 = int.Parse( no_term.Substring( 0, no_term.Length - 2 ) );
			
			if( no_term.Substring( no_term.Length - 2 ) == "以上" ) {
				if( val >= val2 ) {
					num_branch			= true;
					num_branch_term		= no_term;
				}
			}
			else {
				if( val <= val2 ) {
					num_branch			= true;
					num_branch_term		= no_term;
				}
			}
		}
		break;
		
		case SCP_CMD.NUM_BRANCH_NEXT:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string term;
			NextTerm2( buf, ref pos, out term );

			// Ends the number-branch search at the first record with the matching term whose block
			// number is not below the current branch.
			if( num_branch == true && term == num_branch_term && dbg >= branch ) {
				this.branch = dbg;
				num_branch = false;
				num_branch_term = null;
			}
		}
		break;
		
		case SCP_CMD.NUM_MUL:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string st;
			NextTerm2( buf, ref pos, out st );
			int val = 0;
			NextInt( buf, ref pos, ref val );

			if( CheckBranch( dbg ) ) {
				break;
			}
			// Multiplies the named variable in place, read through GetNum and written back through
			// SetNum.
			SetNum( st, GetNum( st ) * val );
		}
		break;

		case SCP_CMD.GOLD_CHECK:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string term;
			NextTerm2( buf, ref pos, out term );

			if( CheckBranch( dbg ) ) {
				break;
			}

			int num = 0;
			try {
				num = int.Parse( term );
			}
			catch {
				num = GetNum( term );
			}

			this.num = num;
		}
		break;
		
		case SCP_CMD.TERMS:
		{
			int dbg = 0;
			int num = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt32( buf, ref pos, ref num );

			string[] terms = new string[num];
			for( int i = 0; i < num; ++i ) {
				NextTerm2( buf, ref pos, out terms[i] );
			}

			if( CheckBranch( dbg ) ) {
				break;
			}

			// flg is set to 2 here, so of the three fixed terms only 所持金OK can match; the first
			// matching term in list order wins.
			int flg = 2;

			for( int i = 0; i < num; ++i ) {
				bool ret = false;

				if( terms[i] == "持ち物限界" ) {
					if( flg == 0 ) {
						ret = true;
					}
				}
				else if( terms[i] == "所持金NG" ) {
					if( flg == 1 ) {
						ret = true;
					}
				}
				else if( terms[i] == "所持金OK" ) {
					if( flg == 2 ) {
						ret = true;
					}
				}
				else if( terms[i].StartsWith( "所持金" ) ) {
					// Strips the three-character prefix and two-character suffix to get the
					// amount. Example: "所持金500以上" has length 8, Substring(3, 3) gives "500", and
					// the test becomes this.num >= 500.
					int val = int.Parse( terms[i].Substring( 3, terms[i].Length - 2 - 3 ) );
					
					if( terms[i].Substring( terms[i].Length - 2 ) == "以上" ) {
						if( this.num >= val ) {
							ret = true;
						}
					}
					else {
						if( this.num <= val ) {
							ret = true;
						}
					}
				}

				if( ret == true ) {
					gold_check_flg					= true;
					gold_check_str		= terms[i];
					break;
				}
			}
			// When no term matched, a fixed fallback term is stored so a TERMS_NEXT carrying that
			// term can still catch the flow.
			if( gold_check_flg == false ) {
				gold_check_flg					= true;
				gold_check_str		= "一致なし";
			}
		}
		break;

		case SCP_CMD.TERMS_NEXT:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string term;
			NextTerm2( buf, ref pos, out term );

			// Selects the block whose term equals the stored match and clears the search; unlike
			// the other NEXT commands it does not require the block number to be at or above the
			// current branch.
			if( gold_check_flg == true && term == gold_check_str ) {
				this.branch = dbg;
				gold_check_flg = false;
				gold_check_str = null;
			}
		}
		break;

		case SCP_CMD.INPUT:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			string name;
			NextTerm2( buf, ref pos, out name );

			if( CheckBranch( dbg ) ) {
				break;
			}

			int itemno = 7;
			CUiManager.load_file_tex( UT.GetCardBigPath( itemno ) );
			m_input_val = name;
			// State 11 waits for the texture load before opening the quantity dialog; the chosen
			// quantity later goes into the variable named by this command.
			step = 11;
		}
		break;

		case SCP_CMD.NUM_DIV:
		{
			int dbg = 0;
			string name;
			int val = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref val );

			if( CheckBranch( dbg ) ) {
				break;
			}
			SetNum( name, GetNum( name ) / val );
		}
		break;

		case SCP_CMD.NUM_RAND:
		{
			int dbg = 0;
			string name;
			int min = 0;
			int max = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref min );
			NextInt( buf, ref pos, ref max );

			if( CheckBranch( dbg ) ) {
				break;
			}
			// Range for integers excludes the upper bound, so max + 1 makes it inclusive: min 1,
			// max 3 yields 1, 2 or 3.
			SetNum( name, UnityEngine.Random.Range( min, max + 1 ) );
		}
		break;

		case SCP_CMD.NUM_ADD:
		{
			int dbg = 0;
			string name;
			int val = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref val );

			if( CheckBranch( dbg ) ) {
				break;
			}
			SetNum( name, GetNum( name ) + val );
		}
		break;

		case SCP_CMD.GOLD_ADD:
		{
			int dbg = 0;
			int val = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref val );

			if( CheckBranch( dbg ) ) {
				break;
			}
			Map.AddMapGold( val );
		}
		break;

		case SCP_CMD.CHARA_SHAKE:
		{
			int dbg = 0;
			string name;
			int camera_cnt = 0;
			int camera_strength = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref camera_cnt );
			NextInt( buf, ref pos, ref camera_strength );

			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.SetShake( name, camera_cnt, camera_strength, 0 );
				step = 2;
			}

		}
		break;

		case SCP_CMD.CHARA_ZOOM:
		{
			int dbg = 0;
			string name;
			string name2;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextTerm2( buf, ref pos, out name2 );
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.SetZoom( name, name2 );
				step = 2;
			}
		}
		break;

		case SCP_CMD.CHARA_ZOOM_END:
		{
			int dbg = 0;
			string name;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			if( CheckBranch( dbg ) ) {
				break;
			}
			if( chara != null ) {
				chara.SetZoomEnd( name );
				step = 2;
			}
		}
		break;

		case SCP_CMD.ITEM_GET:
		{
			int dbg = 0;
			int item_no = 0;
			
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref item_no );

			if( CheckBranch( dbg ) ) {
				break;
			}
			Map.AddMapItem( item_no, 1 );

			int part;
			// The drop log gets part 2 for a boss piece and part 1 otherwise.
			if( boss_piece == true ) {
				part = 2;
			}
			else {
				part = 1;
			}
			Map.AddStoryDropLog( part, item_no, 1 );
			
		}
		break;

		case SCP_CMD.CLEAR_OFF:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			m_clear_off = true;
		}
		break;

		case SCP_CMD.PIECE_PASS_OFF:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			m_pass_off = true;
		}
		break;

		case SCP_CMD.CLEAR_ON:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			// End moves the position to the end; result keeps the local pos from overwriting that,
			// so Update returns false on the next call.
			End();
			result = true;
			m_clear_on = true;
		}
		break;

		case SCP_CMD.PARTY_ADD:
		{
			int dbg = 0;
			string name;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );

			if( CheckBranch( dbg ) ) {
				break;
			}
		}
		break;

		case SCP_CMD.METAL_DETECTOR:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			eff = new Effect( GL.m_server.LoadCacheMemoryObj("efm103_map", "eff_map"), false );
			if( eff != null ) {
				eff.SetPos( Vector3.zero );
				eff.SetLayer( LAYER.USER_10 );
				// State 9 waits for the effect, then state 10 shows the result screen before
				// reading resumes.
				step = 9;
			}

		}
		break;

		case SCP_CMD.TANK_ADD:
		{			
			int dbg = 0;
			string name;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );

			if( CheckBranch( dbg ) ) {
				break;
			}
		}
		break;
		
		case SCP_CMD.EFFECT:
		{
			int dbg = 0;
			string str;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out str );

			if( CheckBranch( dbg ) ) {
				break;
			}

			string file = null;

			if( str == "金属探知機" ) {
				file = "efm103_map";
			}
			else if( str == "砲撃" ) {
				file = "ef_hougeki_map";
			}

			if( file != null ) {
				eff = new Effect( GL.m_server.LoadCacheMemoryObj(file, "eff_map"), false );
				eff.SetLayer( LAYER.USER_10 );
				// State 8 waits for the effect animation to end, then deletes it; unknown effect
				// names start nothing and reading continues.
				step = 8;
			}

		}
		break;

		case SCP_CMD.PIECE_EFFECT:
		{
			int dbg = 0;
			string str;
			int phase = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out str );
			NextInt( buf, ref pos, ref phase );

			if( CheckBranch( dbg ) ) {
				break;
			}
			string file = null;

			if( str == "金属探知機" ) {
				file = "efm103_map";
			}
			else if( str == "砲撃" ) {
				file = "ef_hougeki_map";
			}

			if( file != null ) {
				eff = new Effect( GL.m_server.LoadCacheMemoryObj(file, "eff_map"), false );
				eff.SetLayer( LAYER.USER_9 );
				// The phase picks one of the poses passed to the constructor; without poses, or
				// with a phase past the end, the effect keeps its default position.
				if( camera_pos_ex_org != null && phase < camera_pos_ex_org.Length ) {
					eff.SetPos( camera_pos_ex_org[phase] );
				}
				step = 8;
			}

		}
		break;

		case SCP_CMD.CHARA_SHAKE_NOWAIT:
		{
			int dbg = 0;
			string name;
			int camera_cnt = 0;
			int camera_strength = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref camera_cnt );
			NextInt( buf, ref pos, ref camera_strength );

			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.SetShake( name, camera_cnt, camera_strength, 0 );
				// Only starts the animation; sub_step 1 keeps it updating while later records run.
				sub_step = 1;
			}

		}
		break;

		case SCP_CMD.CHARA_SHAKE_END:
		{
			int dbg = 0;
			string name;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.EndShake( name );
			}

		}
		break;

		case SCP_CMD.MSG_OFF:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( msg != null ) {
				msg.SetVisible( false );
			}

		}
		break;

		case SCP_CMD.MSG_ON:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( msg != null ) {
				msg.SetVisible( true );
			}

		}
		break;

		case SCP_CMD.BTL_RESULT:
		{
			int dbg = 0;
			string term;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out term );
			if( CheckBranch( dbg ) ) {
				break;
			}
			SetNum( term, GL.m_map.m_btl_result_win == true ? 1 : 0 );
		}
		break;

		case SCP_CMD.CAMERA_SHAKE_NOWAIT:
		{
			int dbg = 0;
			int cnt = 0;
			int st = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref cnt );
			NextInt( buf, ref pos, ref st );

			if( CheckBranch( dbg ) ) {
				break;
			}
			camera_cnt = cnt;
			camera_strength = st;
			shake_pos = 0;

			sub_step = 2;
		}
		break;

		case SCP_CMD.CAMERA_SHAKE_END:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			if( CheckBranch( dbg ) ) {
				break;
			}

			// Stops a no-wait shake by restoring the saved positions and clearing sub_step.
			GL.m_camera_o.transform.position = camera_pos;

			for( int i = 0, count = GL.m_camera_ex.Count; i < count; ++i ) {
				GL.m_camera_ex[i].transform.position = camera_pos_ex[i];
			}
			sub_step = 0;
		}
		break;

		case SCP_CMD.DAMAGE:
		{
			int dbg = 0;
			int val = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref val );
			if( CheckBranch( dbg ) ) {
				break;
			}

			if( GL.m_map.m_tank_sp != null ) {
				for( int i = 0, count = GL.m_map.m_tank_sp.Length; i < count; ++i ) {
					// Subtracts the damage from every tank but keeps each at least 1: 5 minus 10
					// leaves 1.
					GL.m_map.m_tank_sp[i] -= val;
					if( GL.m_map.m_tank_sp[i] < 1 ) {
						GL.m_map.m_tank_sp[i] = 1;
					}
				}
			}

		}
		break;

		case SCP_CMD.METAL_DETECTOR_BRANCH:
		{
			int dbg = 0;
			int num = 0;

			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref num );
			if( CheckBranch( dbg ) ) {
				break;
			}

			btn_metal_detector_branch = true;

			// The detector number is kept only when it equals gold; otherwise 0 is stored, so a
			// NEXT block numbered 0 serves as the fallback.
			if( num == gold ) {
				detector = num;
			}
			else {
				detector = 0;
			}
			
		}
		break;
		
		case SCP_CMD.METAL_DETECTOR_BRANCH_NEXT:
		{
			int dbg = 0;
			int num = 0;

			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref num );

			if( btn_metal_detector_branch == true &&
				num == detector ) {
				branch = dbg;
				btn_metal_detector_branch = false;
				detector = 0;
			}
		}
		break;

		case SCP_CMD.CLEAR_FAIL:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			End();
			result = true;
			m_clear_fail = true;
		}
		break;
		
		case SCP_CMD.CHARA_SHAKE_UD:
		{
			int dbg = 0;
			string name;
			int camera_cnt = 0;
			int camera_strength = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref camera_cnt );
			NextInt( buf, ref pos, ref camera_strength );

			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.SetShake( name, camera_cnt, camera_strength, 1 );
				step = 2;
			}

		}
		break;
		
		case SCP_CMD.CHARA_SHAKE_UD_NOWAIT:
		{
			int dbg = 0;
			string name;
			int camera_cnt = 0;
			int camera_strength = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextTerm2( buf, ref pos, out name );
			NextInt( buf, ref pos, ref camera_cnt );
			NextInt( buf, ref pos, ref camera_strength );

			if( CheckBranch( dbg ) ) {
				break;
			}

			if( chara != null ) {
				chara.SetShake( name, camera_cnt, camera_strength, 1 );
				sub_step = 1;
			}

		}
		break;

		case SCP_CMD.RED_OUT:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.RedOut( time );
			step = 4;
		}
		break;

		case SCP_CMD.RED_IN:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.RedIn( time );
			step = 4;
		}
		break;

		case SCP_CMD.PINK_OUT:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.PinkOut( time );
			step = 4;
		}
		break;

		case SCP_CMD.PINK_IN:
		{
			int dbg = 0;
			int time = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref time );

			if( CheckBranch( dbg ) ) {
				break;
			}
			FadeManager.PinkIn( time );
			step = 4;
		}
		break;

		case SCP_CMD.METAL_DETECTOR_DES:
		{
			int dbg = 0;
			int RowNo = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref RowNo );

			if( CheckBranch( dbg ) ) {
				break;
			}
			eff = new Effect( GL.m_server.LoadCacheMemoryObj("efm103_map", "eff_map"), false );
			if( eff != null ) {
				eff.SetPos( Vector3.zero );
				eff.SetLayer( LAYER.USER_10 );
				step = 9;
			}

		}
		break;

		case SCP_CMD.SKILL_POINT_ADD:
		{
			int dbg = 0;
			int point = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref point );

			if( CheckBranch( dbg ) ) {
				break;
			}
			for( int i = 0, count = UserWork.MapQuests.Length; i < count; ++i ) {
				if( GL.m_map.m_quest_id == UserWork.MapQuests[i].id ) {
					// Adds the points to the first quest whose id matches the current map quest;
					// no match adds nothing.
					UserWork.MapQuests[i].progress += point;
					break;
				}
			}

		}
		break;

		case SCP_CMD.BATTLE:
		{
			int dbg = 0;
			int party_id = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref party_id );

			if( CheckBranch( dbg ) ) {
				break;
			}

			SoundManager.RawPlaySE( (SPKG_L)49 );
			GL.m_map.m_sp_party_id = party_id;

			// The caller reads this flag and the party id stored on the map.
			m_scp_btl = true;

		}
		break;

		case SCP_CMD.ITEM_NUM:
		{
			int dbg = 0;
			int item_no = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );
			NextInt( buf, ref pos, ref item_no );

			string term;
			NextTerm2( buf, ref pos, out term );

			if( CheckBranch( dbg ) ) {
				break;
			}

			int num = UserWork.GetItemNum( item_no );

			SetNum( term, num );
		}
		break;

		case SCP_CMD.DUNGEON_CLEAR:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			string term;
			NextTerm2( buf, ref pos, out term );

			if( CheckBranch( dbg ) ) {
				break;
			}

			SetNum( term, GL.m_map.m_dungeon_last == true ? 1 : 0 );
		}
		break;

		case SCP_CMD.BOSS_PIECE:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			string term;
			NextTerm2( buf, ref pos, out term );

			if( CheckBranch( dbg ) ) {
				break;
			}

			SetNum( term, m_boss_piece == true ? 1 : 0 );
		}
		break;

		case SCP_CMD.ITEM_MSG_SKIP:
		{
			int dbg = 0;
			NextInt8( buf, ref pos );
			NextInt32( buf, ref pos, ref dbg );

			if( CheckBranch( dbg ) ) {
				break;
			}
			m_item_msg_skip = true;
		}
		break;
		}

		
		// When End ran, file_pos must stay at file_max; otherwise the position moves past the
		// record just read.
		if( result == false ) {
			file_pos = pos;
		}
		break;
	}

	// Polls the message helper each frame; false from its Update means it is finished and reading
	// resumes.
	case 1:
		if( msg != null ) {
			if( msg.Update() == false ) {
				step = 0;
			}
		}

	break;

	case 2:
		if( chara != null ) {
			if( chara.Update() == false ) {
				step = 0;
			}
		}

	break;

	// A non-null result from the menu is the chosen term; the menu is freed and the selection
	// search begins.
	case 3:
		if( sel != null ) {
			branch_term = sel.Update();
			if( branch_term != null ) {
				sel.Delete();
				sel = null;
				sel_branch = true;
				step = 0;
			}
		}
	break;

	case 4:
		if( FadeManager.IsPlayEnd() ) {
			step = 0;
		}
	break;

	case 5:
	{
		/***ズレ修正***/
		Vector3 pos = GL.m_camera_o.transform.position;
	
		/***カメラの数***/
		int num = GL.m_camera_ex.Count;
	
		Vector3[] pos2 = new Vector3[num];
	
		/***シェイク値***/
		float wave = 0;
	
		// Shake offset is sin(|phase|) times the strength. Example: strength 4 at phase 1 gives
		// about 3.37, moving x by +1.68 and y by -3.37. Each frame starts from the camera's
		// current position, so offsets add up until the restore.
		wave = (float)Math.Sin( Math.Abs( shake_pos ++ ) ) * this.camera_strength;
	
		/***カメラの位置ずらし***/
		pos.x += wave * 0.5f;
		pos.y -= wave;
		for( int i = 0; i < num; ++i ) {
			pos2[i] = GL.m_camera_ex[i].transform.position;
			pos2[i].x += wave * 0.5f;
			pos2[i].y -= wave;
		}
		// Counts frames down and, at 0 or below, snaps every camera back to the positions saved in
		// Init; a count of 0 still shakes one frame.
		if( -- camera_cnt <= 0 ) {
			pos = camera_pos;
			for( int i = 0; i < num; ++i ) {
				pos2[i] = camera_pos_ex[i];
			}
			step = 0;
		}
		GL.m_camera_o.transform.position = pos;
		for( int i = 0; i < num; ++i ) {
			GL.m_camera_ex[i].transform.position = pos2[i];
		}
		

	}
	break;

	case 6:
		if( -- wait_cnt <= 0 ) {
			step = 0;
		}
	break;

	case 8:
	
		if( eff != null && eff.IsAnimEnd() ) {
			eff.Delete();
			eff = null;
			step = 0;
		}

	break;
	// Like state 8, but after the effect ends the result screen of state 10 follows.
	case 9:
		if( eff != null && eff.IsAnimEnd() ) {
			eff.Delete();
			eff = null;
			step = 10;
		}
	break;
	
	case 10:
	{
		if( m_garage_gatya == null ) {
			m_garage_gatya = new CUiGarageGachaResult();
			m_garage_gatya.initialize_map( true, new int[]{ 1 } );
		}
		if( m_garage_gatya != null ) {
			if( m_garage_gatya.IsCreateEnd() == true ) {
				m_garage_gatya.update();
				if( m_garage_gatya.is_end_get() == true ) {
					m_garage_gatya.release();
					m_garage_gatya = null;
					step = 0;
				}
				// gold is reset on every frame the result screen is ready, including the frame it
				// closes.
				gold = 0;
			}
		}
	}
	break;
	case 11:
	{
		if( CUiManager.is_file_load_end() == true ) {
			int itemno = 7;

			m_garage_warehouse = new CUiGarageWareHouseItemSetNum();
			// The fourth argument is 999 minus the amount of this item already held: holding 250
			// passes 749.
			m_garage_warehouse.initialize( itemno, 100, 1, 999 - UserWork.GetItemNum( itemno ), false );
			step = 13;
		}
	}
		break;
	
	case 13:
	{
		if( m_garage_warehouse.is_end() == true ) {
			int num = m_garage_warehouse.get_buy_num();
			// The quantity chosen in the dialog goes into the variable named by the INPUT record.
			SetNum( m_input_val, num );
			m_garage_warehouse.release();
			m_garage_warehouse = null;
			step = 0;
		}
	}
		break;
	
	}
	// Runs after the main state in the same frame, so a no-wait animation or shake advances while
	// step reads records or waits.
	switch( sub_step ) {
	case 1:
	{
		if( chara != null ) {
			if( chara.Update() == false ) {
				sub_step = 0;
			}
		}
	}
	break;
	case 2:
	{
		/***ズレ修正***/
		Vector3 pos = GL.m_camera_o.transform.position;
	
		/***カメラの数***/
		int num = GL.m_camera_ex.Count;
	
		Vector3[] pos2 = new Vector3[num];
	
		/***シェイク値***/
		float wave = 0;
	
		wave = (float)Math.Sin( Math.Abs( shake_pos ++ ) ) * this.camera_strength;
	
		/***カメラの位置ずらし***/
		pos.x += wave * 0.5f;
		pos.y -= wave;
		for( int i = 0; i < num; ++i ) {
			pos2[i] = GL.m_camera_ex[i].transform.position;
			pos2[i].x += wave * 0.5f;
			pos2[i].y -= wave;
		}
		// A count of 0 or less never ends the shake here; it runs until CAMERA_SHAKE_END restores
		// the cameras.
		if( camera_cnt > 0 ) {
			if( -- camera_cnt <= 0 ) {
				pos = camera_pos;
				for( int i = 0; i < num; ++i ) {
					pos2[i] = camera_pos_ex[i];
				}
				sub_step = 0;
			}
		}
		GL.m_camera_o.transform.position = pos;
		for( int i = 0; i < num; ++i ) {
			GL.m_camera_ex[i].transform.position = pos2[i];
		}
		

	}
	break;
	}
	
	}

	/// <summary>
	/// Advances the script one frame and returns false once it is idle at the end. It also toggles
	/// the grayscale overlay and, when a branch, selection or jump search is pending, runs Step
	/// repeatedly in the same frame until the search lands or the script ends.
	/// </summary>
	public bool Update() {
		// Only when no wait state is active; a command that ended the script with End leaves step
		// at 0, so the next call stops here.
		if( step == 0 && file_pos >= file_max ) {
			return false;
		}

		Step();

		bool chara_ok = false;
		bool msg_ok = false;
		
		// The overlay decision waits until a helper has loaded. It is shown while a character is
		// on screen or the message is visible, and removed when neither holds.
		if( chara != null && chara.IsLoadEnd() == true ) {
			if( chara.GetCharaNum() > 0 ) {
				chara_ok = true;
			}
			msg_ok = true;
		}
		if( msg != null && msg.IsLoadEnd() == true ) {
			if( msg.GetVisible() == true ) {
				chara_ok = true;
			}
			msg_ok = true;
		}

		if( msg_ok == true ) {
			if( chara_ok == true ) {
				if( gray == false ) {
					gray = true;
					FadeManager.PlayGrayScp( 10.0f, LAYER.USER_10, 0.0f );
				}
			}
			else {
				if( gray == true ) {
					gray = false;
					FadeManager.EndGray();
				}
			}
		}

		// Searches finish within one frame: Step skips records until the matching NEXT or LABEL
		// clears the flag. Reaching the end clears the flag so the loop cannot read past the
		// buffer.
		if( sel_branch == true ) {
			while( sel_branch == true ) {
				if( file_pos >= file_max ) {
					sel_branch = false;
					break;
				}
				Step();
			}
		}

		else if( num_branch == true ) {
			while( num_branch == true ) {
				if( file_pos >= file_max ) {
					num_branch = false;
					break;
				}
				Step();
			}
		}
		else if( jump_label != 0 ) {
			while( jump_label != 0 ) {
				if( file_pos >= file_max ) {
					jump_label = 0;
					break;
				}
				Step();
			}
		}
		
		return true;
	}

	/// <summary>
	/// Releases every helper, camera, effect and UI screen this runner created, removes the
	/// grayscale overlay, jumps the fade to fully in, restores camera positions outside the
	/// tutorial and sets the touch lock.
	/// </summary>
	public void Delete() {

		if( msg != null ) {
			msg.Delete();
			msg = null;
		}
		if( chara != null ) {
			chara.Delete();
			chara = null;
		}
		if( sel != null ) {
			sel.Delete();
			sel = null;
		}
		if( cam != null ) {
			GL.DeleteCameraEx( cam );
			cam = null;
		}
		if( my_cam != null ) {
			GL.DeleteCameraEx( my_cam );
			my_cam = null;
		}

		if( eff != null ) {
			eff.Delete();
			eff = null;
		}

		if( m_garage_gatya	!= null ) {
			m_garage_gatya.release();
			m_garage_gatya = null;
		}

		if( m_garage_warehouse	!= null ) {
			m_garage_warehouse.release();
			m_garage_warehouse = null;
		}

		if( gray == true ) {
			FadeManager.EndGray();
		}

		// A zero-time fade in clears any fade a script left on screen.
		FadeManager.FadeIn( 0.0f );

		// Restores the positions saved in Init; this relies on the extra camera count not having
		// grown since then.
		if( !Menu.IsTutorial() ) {
			GL.m_camera_o.transform.position = camera_pos;
			for( int i = 0, count = GL.m_camera_ex.Count; i < count; ++i ) {
				GL.m_camera_ex[i].transform.position = camera_pos_ex[i];
			}
		}
				
		InputManager.SetTouchLock();
	}

	/// <summary>
	/// Frees everything, clears the result flags and reloads the same script with the arguments
	/// saved from the first Init.
	/// </summary>
	public void Restart() {
		Delete();
		m_clear_off = m_pass_off = m_clear_on = m_clear_fail = m_scp_btl = m_item_msg_skip = false;
		Init( script, boss_piece, camera_pos_org, camera_pos_ex_org, in_db );
	}

	/// <summary>
	/// Moves the read position to the end and clears any wait state, so the next Update returns
	/// false; helpers stay alive until Delete.
	/// </summary>
	public void End() {
		file_pos = file_max;
		step = 0;
	}	
}
