/*
 * Manages up to three story character portraits, each in a slot that holds its object, its name
 * and its running animations. Create picks the first empty slot, turns the name into an image path
 * and starts the prefab and texture loads. Update polls GL.m_server until both exist, then
 * Create_Chara builds the portrait in that slot. Later commands find a slot by the name registered
 * there and only set per-slot steps and counters, which Update advances once per frame; Update
 * returns true while a load or any fade, brightness change, move or shake is still running.
 */
using UnityEngine;

/// <summary>
/// ストーリー用キャラクタークラス
/// </summary>
public class ScpChara
{
	//--------------------------      
	// 定数..
	//--------------------------      
	private const int CHARA_MAX = 3;                    // キャラクター数
	private const float ALPHA_STEP = 0.1f;				// 透明度変化量
	private const float SHITA = -10f;					// 下にさげる

	//--------------------------      
	// メンバ..
	//--------------------------      
	private bool m_wait_load;								// ロード待ちフラグ
	private string m_name;									// セット名
	private int m_clip;										// 表示位置
	private int m_fade;										// フェードイン、アウト
	/// <summary>
	/// Slot chosen by Create and filled by Create_Chara; it stays 0 when no slot is empty, so slot
	/// 0 is then the one replaced.
	/// </summary>
	private int m_num;
	/// <summary>
	/// Becomes true once Create_Chara has run, and is read through IsLoadEnd.
	/// </summary>
	private bool m_end_read;
	private GameObjectUI[] m_obj = new GameObjectUI[CHARA_MAX];			// オブジェ
	/// <summary>
	/// Holds the slot's index into Scp.m_chara_name, or -1 when the name came from the second
	/// table; m_char2_id holds the second-table index. SetZoom uses them to pick its Y table.
	/// </summary>
	private int[] m_char_id = new int[CHARA_MAX];							// 表示しているキャラクター情報
	private int[] m_char2_id = new int[CHARA_MAX];							// 表示しているキャラクター２情報
	/// <summary>
	/// Marks a slot whose fade-out, started by Delete(string), should free the slot when the alpha
	/// reaches its target.
	/// </summary>
	private bool[] m_delete = new bool[CHARA_MAX];							// 削除フラグ
	/// <summary>
	/// Per-frame alpha step: positive fades in, negative fades out, 0 is idle. Update resets it to
	/// 0 once m_alpha_dest is reached.
	/// </summary>
	private float[] m_alpha = new float[CHARA_MAX];
	private float[] m_alpha_dest = new float[CHARA_MAX];
	private string[] m_obj_name = new string[CHARA_MAX];					// オブジェ名

	/// <summary>
	/// Added to r, g and b every frame until r passes m_br_dest; 0 means no brightness change is
	/// running.
	/// </summary>
	private float[] m_br_dip = new float[CHARA_MAX];						// 暗幕用　変化量
	private float[] m_br_dest = new float[CHARA_MAX];						// 暗幕　目標値

	float[] m_move_speed = new float[CHARA_MAX];							// 移動速度
	float[] m_move_dest = new float[CHARA_MAX];							// 移動目標
	/// <summary>
	/// Frames left in a sideways move started by SetMove.
	/// </summary>
	int[] m_move_cnt = new int[CHARA_MAX];									// 時間
	int[] m_pos_y_cnt = new int[CHARA_MAX];									// 縦移動時間
	float[] m_pos_y = new float[CHARA_MAX];									// 縦移動目標
	float[] m_pos_start = new float[CHARA_MAX];								// 開始時のY座標
	float[] m_pos_y_speed = new float[CHARA_MAX];							// 縦移動速度

	/// <summary>
	/// Frames left in a shake; each frame's offset is sin(count) * m_shake[i], with the count used
	/// as radians.
	/// </summary>
	int[] m_shake_cnt = new int[CHARA_MAX];									// 揺れ時間
	int[] m_shake = new int[CHARA_MAX];										// 揺らす幅
	/// <summary>
	/// Position saved by SetShake and restored when the shake ends or EndShake is called.
	/// </summary>
	Vector3[] m_pos = new Vector3[ CHARA_MAX ];								// 元の場所
	/// <summary>
	/// Shake mode from SetShake: 0 shakes X and Y together, any other value only Y.
	/// </summary>
	int[] m_same_pos = new int[ CHARA_MAX ];
	/// <summary>
	/// A register from -3 to 3 selects entry register + 3, so 0 is X 0 and each step is 284 units.
	/// </summary>
	private float[] m_register = new float[]{ -852.0f, -568.0f, -284.0f, 0f, 284.0f, 568.0f, 852.0f};							// x座標登録場所

	/// <summary>
	/// Entrance mode passed to Create_Chara for each slot.
	/// </summary>
	int[] m_single_shake = new int[ CHARA_MAX ];
	public ScpChara(){
	}

	/// <summary>
	/// キャラクター作成
	/// </summary>
	public void Create( string name, int clip, int move ){
		bool nami = false;
		string strPath = null;
		// Loads are only requested here; the name is registered to a slot in Create_Chara, so
		// commands naming this character find nothing until IsLoadEnd is true.
		GL.StartCoroutine( GL.m_server.LoadCacheObjNotIns( "ui/FIX/ui_story_chara", null ) );
		m_wait_load = true;
		m_name = name;
		m_clip = clip;
		m_fade = move;
		m_num = 0;
		m_end_read = false;

		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			// Only the first empty slot is used; the loop breaks after it.
			if ( m_obj[i] == null )
			{
				// The first name table is searched first; a match at j gives path number 600 + j.
				for ( int j = 0, jmax = Scp.m_chara_name.Length; j < jmax; j++ )
				{
					if ( name == Scp.m_chara_name[j] )
					{
						string path = UT.GetChara2DPath( 600 + j );
						strPath = path;
						nami = true;
						m_char_id[i] = j;
						m_char2_id[i] = -1;
						break;
					}
				}
				if ( !nami )
				{
					// Only tried when the first table had no match; a match at j gives path number
					// 700 + j.
					for ( int j = 0, jmax = Scp.m_chara_name2.Length; j < jmax; j++ )
					{
						if ( name == Scp.m_chara_name2[j] )
						{
							string path = UT.GetChara2DPath( 700 + j );
							strPath = path;
							nami = true;
							m_char_id[i] = -1;
							m_char2_id[i] = j;
							break;
						}
					}
				}
				if ( !nami )
				{
					// An unknown name falls back to path number 700, the same as the second
					// table's first entry, and leaves that slot's two id fields unchanged.
					strPath = UT.GetChara2DPath( 700 );
				}

				m_num = i;
				break;
			}
		}

		// 画像をロード
		if ( strPath != null )
		{
			// strPath stays null only when every slot is occupied, and then no texture load is
			// started.
			GL.StartCoroutine( GL.m_server.LoadCacheTexWebp( strPath, null ) );
		}
	}

	/// <summary>
	/// Called from Update with m_name, m_clip and m_fade once both loads are ready; it takes
	/// whatever GL.m_server.GetObj and GetTex return then and fills slot m_num.
	/// </summary>
	private void Create_Chara( string str, int register, int num )
	{
		GameObject csvPrefab = GL.m_server.GetObj();
		Texture2D tex = GL.m_server.GetTex();

		int i = m_num;

		float register_point = 0;														//立ち絵表示位置調整

		GameObjectUI obj2 = new GameObjectUI( (GameObject)Object.Instantiate( (GameObject)csvPrefab ) );
		obj2.SetTexture( tex );

		// A register outside -3..3 leaves register_point at 0, the centre.
		switch( register ){
		case -3:	register_point = m_register[0]; break;
		case -2:	register_point = m_register[1]; break;
		case -1:	register_point = m_register[2]; break;
		case 0:		register_point = m_register[3]; break;					// 中央
		case 1:		register_point = m_register[4]; break;
		case 2:		register_point = m_register[5]; break;
		case 3:		register_point = m_register[6]; break;
		}

		obj2.SetPosX( register_point );
		obj2.SetPosZ( SHITA );
		// New portraits start at half brightness, the same grey SetTalk gives to characters who
		// are not speaking.
		obj2.SetColor( new Color( 0.5f, 0.5f, 0.5f, 1f ) );

		obj2.SetLayer( LAYER.USER_10 );

		m_single_shake[i] = num;
		m_obj_name[i] = str;
		// Saved before the upward entrance moves the portrait down, so SetZoomEnd returns to the
		// prefab's own Y.
		m_pos_start[i] = obj2.GetPosY();											//座標保存
		// An object still in the slot is deleted before it is replaced.
		if ( m_obj[i] != null )
		{
			m_obj[i].Delete();
		}
		m_obj[i] = obj2;

		// Mode 0: alpha starts at 0 and rises 0.1 per Update, reaching 1 after 10 frames. Any mode
		// other than 0 or 1 shows the portrait at once with no animation.
		if ( num == 0 ){ 														// フェードイン
			obj2.SetAlpha( 0 );
			m_alpha_dest[i] = 1;
			m_alpha[i] = ALPHA_STEP;
		}else if ( num == 1 ){													// 下から登場
			// Mode 1 rises from -960 to -168 over 70 frames: (-168 + 960) / 70 ≈ 11.3 per frame.
			// m_move_dest keeps the X so Update can undo the sideways wobble at the end.
			obj2.SetPosY( -960f );
			m_pos_y_cnt[i] = 70;
			m_pos_y[i] = -168f;
			m_pos_y_speed[i] = ( m_pos_y[i] - obj2.GetPosY() ) / m_pos_y_cnt[i];
			m_move_dest[i] = register_point;
		}
	}

	/// <summary>
	/// Destroys every portrait at once without fading; names stay in m_obj_name, but the commands
	/// skip slots whose object is null.
	/// </summary>
	public void Delete()
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( m_obj[i] != null )
			{
				m_obj[i].Delete();
				m_obj[i] = null;
			}
		}
	}

	/// <summary>
	/// Starts a 0.1-per-frame fade-out that Update ends by deleting the object and freeing the
	/// slot; only the first slot carrying the name is checked.
	/// </summary>
	public void Delete( string str )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				if ( m_obj[i] != null )
				{
					m_alpha[i] = -ALPHA_STEP;
					m_alpha_dest[i] = 0;
					m_delete[i] = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Sets the speaker's r, g and b to 1 and every other portrait's to 0.5 at once; alpha is kept,
	/// and a running brightness change continues from the new value.
	/// </summary>
	public void SetTalk( string name )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( m_obj[i] != null ){
				Color getcolor = m_obj[i].GetColor();
				float value;
				if ( name == m_obj_name[i] )
				{
					getcolor.b = value = getcolor.g = value = getcolor.r = value = 1f;
				}else
				{
					getcolor.b = value = getcolor.g = value = getcolor.r = value = 0.5f;
				}
				m_obj[i].SetColor( getcolor );
			}
		}
	}

	public void SetBrightness( string str, float brightness, int count )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				if ( m_obj[i] != null )
				{
					// Example: going from 0.5 to 1 over 10 frames gives a step of 0.05. Update
					// adds it until r reaches the target, without clamping, so the last step can
					// pass it.
					m_br_dip[i] = ( brightness - m_obj[i].GetColor().r ) / count;						// 目標までのカウントセット
					m_br_dest[i] = brightness;
				}
				break;
			}
		}
	}

	public void SetAlpha( string str, float alpha, int count )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				if ( m_obj[i] != null )
				{
					// The sign of the step tells Update which way to compare with the target.
					// m_delete is not set here, so fading to 0 keeps the object.
					m_alpha[i] = ( alpha - m_obj[i].GetAlpha() ) / count;						// 目標までのカウントセット
					m_alpha_dest[i] = alpha;
				}
				break;
			}
		}
	}

	public void SetMove( string str, int count, int register )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				GameObjectUI obj = m_obj[i];

				if ( obj != null ){
					m_move_cnt[i] = count;								// 移動カウント。
					float register_point = 0;

					switch( register ){
					case -3:	register_point = m_register[0]; break;
					case -2:	register_point = m_register[1]; break;
					case -1:	register_point = m_register[2]; break;
					case 0:		register_point = m_register[3]; break;					// 中央
					case 1:		register_point = m_register[4]; break;
					case 2:		register_point = m_register[5]; break;
					case 3:		register_point = m_register[6]; break;
					}

					m_move_dest[i] = register_point;						// 移動先保存
					// Example: from X 0 to register 2 (568) over 20 frames gives 28.4 per frame;
					// Update sets X to m_move_dest on the last frame so rounding cannot leave it
					// off target.
					m_move_speed[i] = ( register_point - obj.GetPosX() ) / count;	// 移動量計算
				}
				break;
			}
		}
	}

	public void SetShake( string str, int num, int shake, int type = 0 )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				GameObjectUI obj = m_obj[i];
				if ( obj != null )
				{
					m_shake_cnt[i] = num;
					m_shake[i] = shake;
					// The position saved here is the one restored when the shake ends.
					m_pos[i] = obj.GetPos();
					m_same_pos[i] = type;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Stops a shake at once and puts the portrait back where SetShake found it.
	/// </summary>
	public void EndShake( string str )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				GameObjectUI obj = m_obj[i];
				if ( obj != null)
				{
					m_shake_cnt[i] = 0;
					m_shake[i] = 0;
					obj.SetPos( m_pos[i] );
					m_same_pos[i] = 0;
				}
				break;
			}
		}
	}

	/// <summary>
	/// ズームセット。
	/// </summary>
	public void SetZoom( string str, string name )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				GameObjectUI obj = m_obj[i];
				if ( obj != null)
				{
					// Y per first-table id; m_char_id[i] is used directly as the index.
					float[] y_ue = new float[]{ -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -520f, -600f, -670f, -600f, -600f, -600f,
															  -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f,
															  -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f, -600f};		//46

					// Y per second-table id, indexed by m_char2_id[i].
					float[] y_shita = new float[]{ -600f, -600f, -600f, -600f };

					// When both ids are -1, the base Y stays 0.
					float y = 0;
					if ( m_char_id[i] != -1 )
					{
						y = y_ue[m_char_id[i]];
					}else if ( m_char2_id[i] != -1 )
					{
						y = y_shita[m_char2_id[i]];
					}
					obj.SetPosY( y );
					// The part name adds a Y offset: none for 顔, 200 for 胸, 450 for 腹, 800 for 足;
					// any other name keeps the base Y.
					if ( name == "顔" ){
					}else if ( name == "胸" ){
						obj.AddPosY( 200.0f );
					}else if ( name == "腹" ){
						obj.AddPosY( 450.0f );
					}else if ( name == "足" ){
						obj.AddPosY( 800.0f );
					}
					// Z -20 and scale 2 are what SetZoomEnd undoes.
					obj.SetPosZ( -20f );
					obj.SetScl( 2f );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Restores scale 1, the Y saved at creation and Z -10, the same value as SHITA; X is left
	/// unchanged.
	/// </summary>
	public void SetZoomEnd( string str )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( str == m_obj_name[i] )
			{
				GameObjectUI obj = m_obj[i];
				if ( obj != null)
				{
					obj.SetScl( 1f );
					obj.SetPosY( m_pos_start[i] );
					obj.SetPosZ( -10f );
				}
				break;
			}
		}
	}

	public void SetLayer( LAYER layer )
	{
		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			if ( m_obj[i] != null ){
				m_obj[i].SetLayer( layer );
			}
		}
	}

	public bool IsLoadEnd()
	{
		return m_end_read;
	}

	/// <summary>
	/// Call once per frame; every effect below is handled on its own, so one slot can fade, change
	/// brightness, move and shake in the same frame.
	/// </summary>
	public bool Update()
	{
		bool ret = false;
		// While loading, Update returns true each frame; the (bool) casts are false for a null or
		// destroyed Unity object.
		if ( m_wait_load )
		{
			if ( (bool)GL.m_server.GetObj() && (bool)GL.m_server.GetTex() )
			{
				Create_Chara( m_name, m_clip, m_fade );
				m_wait_load = false;
				m_end_read = true;
			}
			return true;
		}

		for ( int i = 0; i < CHARA_MAX; i++ )
		{
			GameObjectUI obj = m_obj[i];
			if ( obj != null )
			{
				// ret becomes true while any effect on any slot is unfinished.
				if ( m_alpha[i] > 0 ){					//透明状態から上げる
					obj.AddAlpha( m_alpha[i] );
					if ( obj.GetAlpha() >= m_alpha_dest[i] ){
						m_alpha[i] = 0f;
					}else{
						ret = true;
					}
				}else if ( m_alpha[i] < 0 ){			//消える処理...
					obj.AddAlpha( m_alpha[i] );
					if ( obj.GetAlpha() <= m_alpha_dest[i] ){
						// After a fade-out, a slot marked by Delete(string) is destroyed and set
						// to null, which frees it for the next Create.
						m_alpha[i] = 0f;

						//当分安全策
						if ( m_delete[i] )				// 消すことも追加
						{
							m_delete[i] = false;
							m_obj[i].Delete();
							m_obj[i] = null;
						}
					}else{
						ret = true;
					}
				}

				if ( m_br_dip[i] > 0 ){					// 明るくする
					Color sumsum = obj.GetColor();
					// The added colour carries the step in r, g and b and 0 in alpha, so
					// brightness changes while transparency does not.
					sumsum.r = sumsum.g = sumsum.b = m_br_dip[i];
					sumsum.a = 0f;
					obj.AddColor( sumsum );
					Color getcolor = obj.GetColor();
					if ( getcolor.r >= m_br_dest[i] )
					{
						m_br_dip[i] = 0f;
					}else
					{
						ret = true;
					}
				}else if ( m_br_dip[i] < 0 ){			// 暗くする
					Color sumsum = obj.GetColor();
					sumsum.r = sumsum.g = sumsum.b = m_br_dip[i];
					sumsum.a = 0f;
					obj.AddColor( sumsum );
					Color getcolor = obj.GetColor();
					if ( getcolor.r <= m_br_dest[i] )
					{
						m_br_dip[i] = 0f;
					}else
					{
						ret = true;
					}
				}

				// The move stops on the frame its counter reaches 0, and X is set exactly to the
				// target.
				if ( m_move_cnt[i] > 0 ){				// 横移動
					obj.AddPosX( m_move_speed[i] );
					if ( --m_move_cnt[i] <= 0 ){
						obj.SetPosX( m_move_dest[i] );
					}else{
						ret = true;
					}
				}

				if ( m_pos_y_cnt[i] > 0 ){			// 横縦移動
					obj.AddPosY( m_pos_y_speed[i] );
					// Sideways wobble of sin(count) * 3 during the entrance; X is set back to
					// m_move_dest when it ends.
					float vector = (float)System.Math.Sin( System.Math.Abs( m_pos_y_cnt[i] ) ) * 3;
					obj.AddPosX( vector );
					if ( --m_pos_y_cnt[i] <= 0 ){
						obj.SetPosY( m_pos_y[i] );
						obj.SetPosX( m_move_dest[i] );
					}else
					{
						ret = true;
					}
				}

				if ( m_shake_cnt[i] > 0 ){				// 振動
					// Offsets are added every frame rather than set, so the portrait drifts by the
					// running sum of the sines until m_pos is restored.
					float vector = (float)System.Math.Sin( System.Math.Abs( m_shake_cnt[i] ) ) * m_shake[i];
					if ( m_same_pos[i] == 0 ){
						obj.AddPosX( vector);
						obj.AddPosY( vector);
					}else{
						obj.AddPosY( vector);
					}
					if ( --m_shake_cnt[i] <= 0 ){
						obj.SetPos( m_pos[i] );
					}else{
						ret = true;
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Counts occupied slots; a portrait that is still fading out counts until Update frees it.
	/// </summary>
	public int GetCharaNum()
	{
		int ret = 0;
		for( int i=0; i<CHARA_MAX; i++ ){
			if ( m_obj[i] != null ){
				ret++;
			}
		}
		return ret;
	}
}
