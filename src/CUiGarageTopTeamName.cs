/*
 * Shows the current team's number, name, combat power and three character icons in a panel that
 * can slide horizontally with easing. load_texture swaps icon textures by releasing old ones,
 * requesting new ones and switching to LOAD mode. update then waits for CUiManager to finish
 * loading before refresh_texture applies them, and from then on runs update_normal each step. The
 * move_* methods place the panel and request a move; update_normal waits out a delay, advances
 * progress on each call, eases it, and snaps to the target at the end. update_team and
 * load_texture are separate public calls, so the caller decides when text and icons refresh.
 */
using valnetor;

public class CUiGarageTopTeamName : CUiPrefab
{
    private enum MOVE_DIR
    {
        LEFT,
        RIGHT,
    };

    private enum SPEED_TYPE
    {
        NORMAL,     // イーズなし
        ADD,        // 右肩上がり
        SUB,        // 右肩下がり
    };

	/// <summary>
	/// Stored as an int in m_team_mode; LOAD is left only once loading has ended.
	/// </summary>
	private enum TEAM_MODE
	{
		LOAD,
		NORMAL,
	};

	private enum eOBJECT_ID
	{
		WINDOW,
		ICON_01,
		ICON_02,
		ICON_03,
		
		MAX,
	};

	// キャラアイコンのテクスチャパス.
	// 読み込んでいない時は空文字
	private string[] m_char_icon_tex_path;

	// 読み込んでいないテクスチャ
	private UnityEngine.Texture2D m_no_load_texture;

	// 移動先
	private float m_move_to;

	// 移動元
	private float m_move_from;

	// 移動中かどうかのフラグ.
	private bool m_is_move;

    /// <summary>
    /// update_normal adds 1 / m_move_all_time to m_move_elapsed_time on every call. The move length
    /// therefore counts update calls, and the elapsed value is a 0-to-1 progress ratio.
    /// </summary>
    private float m_move_all_time;                // 動いている時間（秒）
    private float m_move_elapsed_time;            // 動いている時間（秒）

    // 移動待ち時間
    private float m_move_wait_time;
    
    // 移動の種類
    private SPEED_TYPE m_speed_type;

	/// <summary>
	/// Holds a TEAM_MODE value; it starts as NORMAL, so no load is awaited until load_texture is
	/// called.
	/// </summary>
	private int m_team_mode;

	/// <summary>
	/// Matches the icon slots ICON_01 to ICON_03, which sit at menu_object indexes 1 to 3.
	/// </summary>
	private int m_character_num = 3;

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		// An empty string marks a slot with no loaded texture; load_texture and refresh_texture
		// test for it.
		m_char_icon_tex_path = new string[ m_character_num ];
		for( int i = 0; i < m_character_num; ++i )
		{
			m_char_icon_tex_path[i] = string.Empty;
		}

		m_move_to = 0.0f;
        m_move_from = 0.0f;
        m_is_move = false;

        m_move_all_time = 0.0f;
        m_move_elapsed_time = 0.0f;

        m_move_wait_time = 0.0f;

        m_speed_type = SPEED_TYPE.NORMAL;

		m_team_mode = (int)TEAM_MODE.NORMAL;
	}

	/// <summary>
	/// UIロード(ファイル）.
	/// </summary>
	public override void load()
	{
		CUiManager.load_file( "teamname", null );
	}

	/// <summary>
	/// UI生成(ファイル）.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "teamname" );
		
		// オブジェクト.
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		
		menu_object[ (int)eOBJECT_ID.WINDOW ]  = new GameObject2( menu_prefab.FindObject("garage_teamname") );
		menu_object[ (int)eOBJECT_ID.ICON_01 ] = new GameObject2( menu_prefab.FindObject("icon_chara01") );
		menu_object[ (int)eOBJECT_ID.ICON_02 ] = new GameObject2( menu_prefab.FindObject("icon_chara02") );
		menu_object[ (int)eOBJECT_ID.ICON_03 ] = new GameObject2( menu_prefab.FindObject("icon_chara03") );

		// The icon image as built from the layout is captured before any character texture
		// replaces it, and is kept as the placeholder for empty team slots.
		m_no_load_texture = (UnityEngine.Texture2D)((menu_object[1]).GetTexture());
	}

	/// <summary>
	/// 開放(ファイル）.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file( "teamname" );

		menu_prefab.Delete();

		// Per-slot icon textures are released on teardown along with the layout.
		for( int i = 0; i < m_character_num; ++i )
		{
			CUiManager.release_file_tex( m_char_icon_tex_path[i] );
		}
	}

	/// <summary>
	/// インイベント前処理.
	/// </summary>
	public override void start_in_before()
	{
		// 出方を固定.
		menu_object[(int)eOBJECT_ID.WINDOW].StopAnim( false );
	}

	/// <summary>
	/// アウトイベント前処理.
	/// </summary>
	public override void end_out_before()
	{
		menu_prefab.SetVisible( false, false );
	}

	/// <summary>
	/// ステップ
	/// </summary>
	public override void update()
	{
		switch( m_team_mode )
		{
		// 読み込み状態.
		case (int)TEAM_MODE.LOAD:
			// Textures are created only after CUiManager reports the requested files loaded.
			if( CUiManager.is_file_load_end() )
			{
				refresh_texture();
				m_team_mode = (int)TEAM_MODE.NORMAL;
			}
			break;
		case (int)TEAM_MODE.NORMAL:
			update_normal();
			break;
		}
	}

	public void update_normal()
    {
        // 待ち時間
        if( 0.0f < m_move_wait_time )
        {
            // The delay counts down by one per call, so a wait of 6 skips six calls before the
            // move starts.
            --m_move_wait_time;
            return;
        }
        
        if( m_is_move )
        {
            // Example with m_move_all_time 5: progress goes 0.2, 0.4, 0.6, 0.8, 1.0, and the end
            // check fires once it passes 1.
            m_move_elapsed_time += ( 1.0f / m_move_all_time );
            float rateSpeed = 0.0f;
            // NORMAL is linear, ADD is t³ (slow start) and SUB is 1 − (1 − t)³ (slow finish). At t
            // = 0.5 they give 0.5, 0.125 and 0.875.
            if( m_speed_type == SPEED_TYPE.NORMAL )
            {
                rateSpeed = m_move_elapsed_time;
            }
            if( m_speed_type == SPEED_TYPE.ADD )
            {
                float a = m_move_elapsed_time;
                rateSpeed =  a * a * a;
            }
            if( m_speed_type == SPEED_TYPE.SUB )
            {
                float a = 1.0f - m_move_elapsed_time;
                rateSpeed = 1.0f - ( a * a * a );
            }

            // 距離計算
            float addpos = ( m_move_to - m_move_from ) * rateSpeed;
            // Example for move_center_to_left at t = 0.4 with ADD: rate 0.064, so the position is
            // 0 + (−1200 × 0.064) = −76.8.
            float pos = m_move_from + addpos;
        
            // 移動
            set_pos( pos, 0.0f, 200.0f );
			
            // 終了判定.
            if( 1.0f < m_move_elapsed_time )
            {
                // Once progress passes 1, the position is forced to the exact target, discarding
                // easing overshoot and rounding, and the move stops.
                set_pos(
                    m_move_to, 0.0f );
                m_is_move = false;
            }
        }
    }
    
	// チームの中身を更新
	public void update_team()
	{
		// 現在のチームを更新
		TextureNum a_team_no = menu_prefab.FindTextureNum( "garage_teamnum" );
		// CurrentTeamId is zero-based, so team 0 is shown as 1.
		a_team_no.SetNum( UserWork.CurrentTeamId + 1 );
		// チーム名を更新
		Text a_team_name_text = menu_prefab.FindText( "text_garage_teanname" );
		a_team_name_text.SetText( UserWork.CurrentTeam.name );
		// チーム戦闘力を更新
		Text a_team_sente_text = menu_prefab.FindText( "text_sentoryoku_num" );
		a_team_sente_text.SetText( UserWork.calcTeamCombatPower() );
	}

	// テクスチャを読み込む
	public void load_texture()
	{
		// 前に読み込んだファイルを開放
		for( int i = 0; i < m_character_num; ++i )
		{
			// Previously loaded icon textures are released first, so each call replaces them
			// rather than piling them up.
			if( m_char_icon_tex_path[i] != string.Empty )
			{
				CUiManager.release_file_tex( m_char_icon_tex_path[i] );
				m_char_icon_tex_path[i] = string.Empty;
			}
		}

		for( int i = 0; i < m_character_num; ++i )
		{
			// Only a value above 0 counts as a member, as in the release scan in
			// CUiGarageTopRentalEnd.
			if( 0 < UserWork.CurrentTeam.member[i] )
			{
				// The path uses the picture number padded to three digits; for example, picture 7
				// gives icon_charabig007.
				int char_no = new valnetor.GDChara( UserWork.CurrentTeam.member[i] ).Picture;
				// 読み込みテクスチャのパス更新
				m_char_icon_tex_path[i] = "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0,0:D3}", char_no);
				// テクスチャ読み込み
				CUiManager.load_file_tex( m_char_icon_tex_path[i] );
			}
		}

		// Switching to LOAD makes update wait and then call refresh_texture, even when no slot
		// needed a load.
		m_team_mode = (int)TEAM_MODE.LOAD;
	}
	
	// テクスチャを更新
	private void refresh_texture()
	{
		for( int i = 0; i < m_character_num; ++i )
		{
			if( m_char_icon_tex_path[i] != string.Empty )
			{
				UnityEngine.Texture2D a_tex;
				a_tex = CUiManager.create_texture( m_char_icon_tex_path[i] );
				// Slot i maps to menu_object[1 + i]. A slot with no path gets the placeholder, so
				// a removed member's old icon does not stay.
				menu_object[1+i].SetTexture( a_tex );
			}
			else
			{
                menu_object[1+i].SetTexture( m_no_load_texture );
            }
		}
	}

    private void set_now_pos( float x )
    {
        set_pos( x, 0.0f );
    }
    // 移動命令
    private void request_move( float move_to, float time, float wait_time )
    {
        // The start is read from the current position, so callers must place the panel first, as
        // the move_* methods do with set_now_pos.
        m_move_from = get_pos_x();
        m_move_to = move_to;
        m_is_move = true;
        m_move_all_time = time;
        m_move_elapsed_time = 0.0f;
        m_move_wait_time = wait_time;
    }
    
    // 右から中央へ来る
    public void move_right_to_center()
    {
        // Every move covers 1200 units, with a length of 5 and a delay of 6 update calls. Moves
        // into the centre use SUB easing and moves out use ADD.
        set_now_pos( 1200.0f );
        request_move( 0.0f, 5.0f, 6.0f );
        m_speed_type = SPEED_TYPE.SUB;
    }

    // 左から中央へ来る
    public void move_left_to_center()
    {
        set_now_pos( -1200.0f );
        request_move( 0.0f, 5.0f, 6.0f );
        m_speed_type = SPEED_TYPE.SUB;
    }

    // 中央から左へ
    public void move_center_to_left()
    {
        set_now_pos( 0.0f );
        request_move( -1200.0f, 5.0f, 6.0f );
        m_speed_type = SPEED_TYPE.ADD;
    }

    // 中央から右へ
    public void move_center_to_right()
    {
        set_now_pos( 0.0f );
        request_move( 1200.0f, 5.0f, 6.0f );
        m_speed_type = SPEED_TYPE.ADD;
    }
    
    // 動いているかどうか
    public bool is_move()
    {
        // Stays true through both the delay and the move, until the end snap.
        return m_is_move;
    }
    
}
