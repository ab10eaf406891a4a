/*
 * Draws the garage team formation view: a row of three frames, one per member slot, each showing
 * the character, the tank and whether that slot can deploy. CUiGarageTeamSelectFormation owns the
 * frames and two UI cameras. It reads the current team from UserWork for the name, combat power
 * and number, and moves a cursor between slots by giving each frame a target X offset and scale.
 * Each frame eases toward those targets in its own update. Frames build their contents from
 * UserWork.CurrentTeam in load and create, and check_run on the formation is true only when every
 * frame's get_is_run is.
 */
using System;
using UnityEngine;
using valnetor;

/// <summary>
/// ガレージのチーム編成写真
/// </summary>
public class CUiGarageTeamSelectFormation : CUiPrefab
{
    //=========================================================================
    // 定数定義
    //=========================================================================
    /// <summary>
    /// 数
    /// </summary>
    private enum eNUM_ID
    {
        /// <summary>
        /// Index into m_TextureNum.
        /// </summary>
        TEAM = 0,         // チームのNo
        MAX,
    };

    /// <summary>
    /// オブジェクト
    /// </summary>
    private enum eOBJECT_ID
    {
		/// <summary>
		/// Indices into menu_object, filled through FindList in create.
		/// </summary>
		WINDOW = 0,            // ウインドウ
		CURSOR_L,              // 左カーソル
		CURSOR_R,              // 右カーソル	
		CURSOR_U,              // 上カーソル	
		CURSOR_D,              // 下カーソル	
		MAX,                   // 最大
    };

    /// <summary>
    /// テキスト
    /// </summary>
    private enum eTEXT_ID
    {
		TEXT_TEAM_NAME = 0,    // チーム名
		TEXT_TEAM_SENTOURYOKU, // チーム戦闘力
        MAX,
    };

    //=========================================================================
    // 変数定義
    //=========================================================================

    /// <summary>
    /// 戦車
    /// </summary>
    private CUiGarageTeamSelectFormationFrame[] m_Frame;

    /// <summary>
    /// 戦車用のカメラ
    /// </summary>
    private Camera m_FormationCamera;

    /// <summary>
    ///  ステータス画面用に
    /// </summary>
    private Camera m_StCamera;
    
    /// <summary>
    /// 今選択しているチームの位置
    /// </summary>
    private int m_Team;
    
    /// <summary>
    /// チームの数
    /// </summary>
    private const int m_TeamNum = 3;
    
    /// <summary>
    /// テキスト
    /// </summary>
    /// <remarks>
    /// 未初期化だと、Unityでの原因不明のエラーが出る
    /// </remarks>
    private Text[] m_Text = new Text[2];

    /// <summary>
    /// 数用テキスト
    /// </summary>
    /// <remarks>
    /// 未初期化だと、Unityでの原因不明のエラーが出る
    /// </remarks>
    private TextureNum[] m_TextureNum = new TextureNum[1];

    //=========================================================================
    // 初期化
    //=========================================================================
    /// <summary>
    /// 現在選択しているチームのナンバーを指定
    /// </summary>
    public void initialize(int Team = 0)
    {
        // Must run before load and create. Builds three frames with slot numbers 0, 1 and 2 as
        // non-status frames and registers them with CUiManager before this object registers
        // itself.
        m_Frame = new CUiGarageTeamSelectFormationFrame[m_TeamNum];
        for (int i = 0; i < m_TeamNum; i++ )
        {
            m_Frame[i] = new CUiGarageTeamSelectFormationFrame();
            m_Frame[i].initialize( false, i );
        }
        
        // Frames built with se false put their tank model on USER_1 and their deploy messages on
        // USER_2, the layers these two cameras are given. Both sit at z -1200 with far clip 2000.
        m_FormationCamera = GL.AddCameraUiEx(" for Formation Tank", LAYER.USER_1);
        m_FormationCamera.transform.position = new Vector3(0, 0, -1200);
        m_FormationCamera.farClipPlane = 2000;

        m_StCamera = GL.AddCameraUiEx(" for Tank Status", LAYER.USER_2);
        m_StCamera.transform.position = new Vector3(0, 0, -1200);
        m_StCamera.farClipPlane = 2000;
        
        // Starting cursor slot, 0 by default.
        m_Team = Team;

        CUiManager.add_prefab(this);
        CUiGarage.reset_system_message();
    }

    //=========================================================================
    // 場面管理
    //=========================================================================
    /// <summary>
    /// ロード
    /// </summary>
    public override void load()
    {
        CUiManager.load_file("teamformation", null);
    }

    /// <summary>
    /// 作成
    /// </summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("teamformation");

        // オブジェクトの取得
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // オブジェクトの一覧。これは列挙体のインデックスの順になる
        FindList.Set
        (
            menu_prefab, ref menu_object,
            new FindList((int)eOBJECT_ID.WINDOW, "teamname"),
            new FindList((int)eOBJECT_ID.CURSOR_L, "btn_teamselect_yazirusiL"),
            new FindList((int)eOBJECT_ID.CURSOR_R, "btn_teamselect_yazirusiR"),
            new FindList((int)eOBJECT_ID.CURSOR_U, "cursor_ue"),
            new FindList((int)eOBJECT_ID.CURSOR_D, "cursor_shita")

        );

        // テキストの取得
        m_Text[(int)eTEXT_ID.TEXT_TEAM_NAME] = Text.Find(menu_prefab, "text_teamname");
        m_Text[(int)eTEXT_ID.TEXT_TEAM_SENTOURYOKU] = Text.Find(menu_prefab, "text_teamsentounum");

        // Numの取得
        m_TextureNum[(int)eNUM_ID.TEAM] = TextureNum.Find(menu_prefab, "teamnum");

        // テキストの割り当て
        S_TEAM team = UserWork.CurrentTeam;
        m_Text[(int)eTEXT_ID.TEXT_TEAM_NAME].SetText( team.name );
        m_Text[(int)eTEXT_ID.TEXT_TEAM_SENTOURYOKU].SetText( UserWork.calcTeamCombatPower() );
        // The team number is shown one-based from CurrentTeamId.
        m_TextureNum[(int)eNUM_ID.TEAM].SetNum(UserWork.CurrentTeamId + 1);

        // Overwrites the name set above, adding a generated fallback when the name is null.
        re_set_team_name();

        //================
        // ステータス表示用
		update_cursor( true );
        
        // update_cursor(true) above snaps every frame to its target, and one update per frame
        // applies those positions and scales at once instead of sliding in.
        for( int i = 0; i < m_TeamNum; i++ ){
            m_Frame[i].update();
        }
    }

    /// <summary>
    /// 解放
    /// </summary>
    public override void release()
    {
        // Frames are released before base.release, and the four cursor arrows are hidden.
        for (int i = 0; i < m_TeamNum; i++)
        {
            m_Frame[i].release();
        }
        menu_object[(int)eOBJECT_ID.CURSOR_L].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.CURSOR_R].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.CURSOR_U].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.CURSOR_D].SetVisible(false, false);
        
        base.release();
    }

    public override void release_after()
    {
        // Also deletes the two cameras made in initialize.
        CUiManager.release_file("teamformation");
        menu_prefab.Delete();
        
        GL.DeleteCameraEx(m_FormationCamera);
        GL.DeleteCameraEx(m_StCamera);
    }

    /// <summary>
    /// 初期イン直前
    /// </summary>
    public override void start_in_before()
    {
        // Arrow animations are stopped before the entry, and start_in_after clears their clips.
        menu_object[(int)eOBJECT_ID.CURSOR_L].StopAnim(false);
        menu_object[(int)eOBJECT_ID.CURSOR_R].StopAnim(false);
        menu_object[(int)eOBJECT_ID.CURSOR_U].StopAnim(false);
        menu_object[(int)eOBJECT_ID.CURSOR_D].StopAnim(false);
    }

    /// <summary>
    /// 初期イン後
    /// </summary>
    public override void start_in_after()
    {
        menu_object[(int)eOBJECT_ID.CURSOR_L].SetAnimClip(null, false);
        menu_object[(int)eOBJECT_ID.CURSOR_R].SetAnimClip(null, false);
        menu_object[(int)eOBJECT_ID.CURSOR_U].SetAnimClip(null, false);
        menu_object[(int)eOBJECT_ID.CURSOR_D].SetAnimClip(null, false);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void update()
    {
    }
    
    /// <summary>
    /// カーソルを左に動かす
    /// </summary>
    public void move_cursor_left()
    {
        // The cursor clamps between slots 0 and 2 without wrapping; update_cursor runs even when
        // nothing moved.
        if (0 < m_Team)
        {
            m_Team--;
        }
        
        update_cursor();
    }

    /// <summary>
    /// カーソルを右に動かす
    /// </summary>
    public void move_cursor_right()
    {
        if ( m_Team < ( m_TeamNum - 1 ) )
        {
            m_Team++;
        }
        
        update_cursor();
    }

    /// <summary>
    /// カーソル更新
    /// </summary>
	/// <param name="bSlip">すべるかどうか　trueで動かない</param>
    public void update_cursor( bool bSlip = false )
    {
        for (int i = 0; i < m_TeamNum; i++)
        {
            // Each target X is the slot's distance from the selected slot times 400, e.g. m_Team 1
            // gives -400, 0 and 400. The selected frame targets scale 1.0 and the others 0.8. With
            // bSlip the values apply at once, otherwise frames ease toward them in update.
            float set = i * 400f;
			set -= m_Team * 400f;
			
			m_Frame[i].set_move_pos( set, bSlip );
            
            // 選択時とその他で大きさを変える
            if( i == m_Team ){
				m_Frame[i].set_scale( 1.0f, bSlip );
            } else {
				m_Frame[i].set_scale( 0.8f, bSlip );
            }
        }
    }

	/// <summary>
	/// 現在選択しているのがレンタルかどうか
	/// </summary>
	/// <returns>レンタルならtrue</returns>
    public bool is_rental()
    {
        if ( m_Team == 3 )
        {
			// レンタル
            return true;
        }
        return false;
    }

    /// <summary>
    /// 出撃ボタンの表示非表示のセット
    /// </summary>
    /// <param name="is_visible">true 表示 false 消す</param>
    public void set_visible_go_button(bool is_visible)
    {
        // Shows or hides the team name element and switches its touch together.
        menu_object[(int)eOBJECT_ID.WINDOW].SetVisible(is_visible, false);
        menu_object[(int)eOBJECT_ID.WINDOW].SetTouchEnabled(is_visible);
    }
    
    /// <summary>
    /// 位置情報取得
    /// </summary>
    /// <returns>位置情報を返す</returns>
    public int get_cursor()
    {
        return m_Team;
    }

    /// <summary>
    /// チーム名を再設定
    /// </summary>
    public void re_set_team_name()
    {
        // A null name becomes "チーム" plus CurrentTeamId + 1, e.g. id 0 gives チーム1.
        S_TEAM s_team = UserWork.CurrentTeam;
        string tname = s_team.name;
        if (tname == null)
        {
            tname = "チーム" + ( UserWork.CurrentTeamId + 1 );
        }
        m_Text[(int)eTEXT_ID.TEXT_TEAM_NAME].SetText( tname );
    }
    
    /// <summary>
    /// チームのステータスがOKかどうか
    /// </summary>
    /// <returns>セット完了ならtrue</returns>
	public bool check_run()
	{
        // Stops at the first frame whose get_is_run is false.
        for (int i = 0; i < m_TeamNum; i++)
        {
			if (m_Frame[i].get_is_run() == false)
			{
				return false;
			}
        }
		return true;
	}
}

/// <summary>
/// ガレージのチーム編成写真
/// </summary>
public class CUiGarageTeamSelectFormationFrame : CUiPrefab
{
    //=========================================================================
    // 定数定義
    //=========================================================================
    /// <summary>
    /// 数
    /// </summary>
    private enum eNUM_ID
    {
        NUM_LV = 0,         // Lv
        MAX,
    };

    /// <summary>
    /// オブジェクト
    /// </summary>
    private enum eOBJECT_ID
    {
		/// <summary>
		/// HUNOU_ICON01 to HUNOU_ICON03 must stay consecutive, because check_run addresses them as
		/// HUNOU_ICON01 plus a running count.
		/// </summary>
		WINDOW = 0,            // ウインドウ
		KANOU,                 // システムメッセージ（出撃可能）
		HUNOU,                 // システムメッセージ（出撃不能）	
		HUNOU_OBI,			   // 理由の元
		HUNOU_ICON01,		   // 理由のかぶりマーク
		HUNOU_ICON02,          // 足要素がないマーク
		HUNOU_ICON03,          // 缶要素がないマーク
		NOT_SET,               // みえるキャラが未登録
		JOB,				   // 職種
		CHARA,				   // キャラの顔
		ICON_BG,			   // キャラの顔の周りのアルファ
		MEM_STA,			   // メンバーが入っているかどうかの表示
		MAX,                   // 最大
    };

    /// <summary>
    /// テキスト
    /// </summary>
    private enum eTEXT_ID
    {
		TEXT_CHARA_NAME = 0,   // キャラ名
        TEXT_KURUMA,           // 車の名前
		TEXT_SOUGOU_NUM,	   // 総合力の数値
		TEXT_SP_NUM,	       // SPの数値
        MAX,
    };

    //=========================================================================
    // 変数定義
    //=========================================================================
    /// <summary>
    /// 数用テキスト
    /// </summary>
    /// <remarks>
    /// 未初期化だと、Unityでの原因不明のエラーが出る
    /// </remarks>
    private TextureNum[] m_TextureNum = new TextureNum[1];

	/// <summary>
    /// テキスト
    /// </summary>
    /// <remarks>
    /// 未初期化だと、Unityでの原因不明のエラーが出る
    /// </remarks>
    private Text[] m_Text = new Text[4];

    /// <summary>
    /// 編成番号
    /// </summary>
    private int m_ChnumA = 0;

    /// <summary>
    /// キャラのシリアルID
    /// </summary>
    private int m_ChnumB = 0;
    
    /// <summary>
    /// 戦車
    /// </summary>
    protected Tank m_Tank = null;
    
    /// <summary>
    /// 画面のずれ幅
    /// </summary>
    private float m_SetPos = 0f;
    
    /// <summary>
    /// 画面のずれ幅目標
    /// </summary>
    private float m_SetTarget = 0f;

	/// <summary>
	/// 理由アイコンの表示位置
	/// </summary>
	private float[,] m_SetTextXMove = new float[4,3] { { 0, 0, 0 }, { 110, 0, 0 }, { 55, 55, 0 }, { 0, 0, 0 } };
    
	/// <summary>
    /// ずれ幅の変更量
	/// </summary>
    private float m_SetMove = 80f;
    
    /// <summary>
    /// 画面のずれ拡大幅
    /// </summary>
    private float m_SetScale = 1f;
    
    /// <summary>
    /// 画面の拡大幅目標
    /// </summary>
    private float m_SetSTarget = 1f;

	/// <summary>
	/// 戦車そのものの大きさ
	/// </summary>
	private float m_TankDefScl = 1f;

	/// <summary>
	/// 戦車の番号
	/// </summary>
	private int m_SP = 0;

	/// <summary>
	/// 出撃できるか
	/// </summary>
	private bool m_Rundayo;

	/// <summary>
    /// ステータスをだすものかどうか
	/// </summary>
    private bool m_Se;

	/// <summary>
	/// Face texture path chosen in load; it stays null when the slot has no member, and create then
	/// hides the face.
	/// </summary>
	private string m_CharaPath = null;

	//=========================================================================
    // 初期化
    //=========================================================================
    /// <summary>
    /// 現在選択しているチームのナンバーを指定
    /// </summary>
	/// <param name="se">StatusをUiChara1 を使うならtrue</param>
	/// <param name="No">編成番号</param>
    public void initialize( bool se, int No)
    {
		// Registers with CUiManager and records the slot; m_Rundayo starts true and create clears
		// it when the slot cannot deploy.
		CUiManager.add_prefab( this );

		m_ChnumA = No;
		m_Se = se;
		m_Rundayo = true;
	}
	
	//=========================================================================
	// 場面管理
	//=========================================================================
	/// <summary>
	/// ロード
	/// </summary>
	public override void load()
	{
		CUiManager.load_file( "teamfom_nakami", "textmesh" );
		
		S_TEAM team = UserWork.CurrentTeam;
		
    	// Slot number 100 takes the rental path, with the character from RentalCharaSerial and
    	// tank file 100. Other slots read team.member and team.tank at the slot index. A member ID
    	// above 0 loads the face texture, only when m_Se is false, and a tank index of 0 or above
    	// loads that tank file.
    	if( m_ChnumA == 100 ){
        	// レンタル
	    	m_CharaPath = UT.GetCharaBigPath( UserWork.RentalCharaSerial );
	    	if( m_Se == false ) { CUiManager.load_file_tex( m_CharaPath ); }

	    	CUiManager.load_file_tank(100);
	    	
	    } else {
			if( team.member[m_ChnumA] > 0 )
			{
				m_CharaPath = UT.GetCharaBigPath(team.member[m_ChnumA]);
				if( m_Se == false ) { CUiManager.load_file_tex( m_CharaPath ); }
			}
			if( team.tank[m_ChnumA] >= 0 )
			{
				CUiManager.load_file_tank( team.tank[m_ChnumA] );
			}
		}
	}

    /// <summary>
    /// 作成
    /// </summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("teamfom_nakami");

        // オブジェクトの取得
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // オブジェクトの一覧。これは列挙体のインデックスの順になる
        FindList.Set
        (
            menu_prefab, ref menu_object,
            new FindList((int)eOBJECT_ID.WINDOW, "win_teamtop"),
            new FindList((int)eOBJECT_ID.KANOU, "jisoukanou"),
            new FindList((int)eOBJECT_ID.HUNOU, "jisoufunou"),
            new FindList((int)eOBJECT_ID.HUNOU_OBI, "icon_teamselect_zisoufunou"),
            new FindList((int)eOBJECT_ID.HUNOU_ICON01, "btn_teamselect_funouriyuu01"),
            new FindList((int)eOBJECT_ID.HUNOU_ICON02, "btn_teamselect_funouriyuu"),
            new FindList((int)eOBJECT_ID.HUNOU_ICON03, "btn_teamselect_funouriyuu02"),
            new FindList((int)eOBJECT_ID.NOT_SET, "mitouroku"),
            new FindList((int)eOBJECT_ID.JOB, "text_job02"),
            new FindList((int)eOBJECT_ID.CHARA, "chara"),
            new FindList((int)eOBJECT_ID.ICON_BG, "charaBG"),
            new FindList((int)eOBJECT_ID.MEM_STA, "icon_teamselect_menbericon")
        );
        
        // Numの取得
        m_TextureNum[(int)eNUM_ID.NUM_LV] = TextureNum.Find( menu_prefab, "teamfom_charalv_num" );

        // テキストの取得
		FindList.Text
		(
		 	menu_prefab, ref m_Text,
            new FindList((int)eTEXT_ID.TEXT_CHARA_NAME, "charaname"),
            new FindList((int)eTEXT_ID.TEXT_KURUMA, "kurumaname"),
			new FindList((int)eTEXT_ID.TEXT_SOUGOU_NUM, "garege_sougouryoku_num"),
			new FindList((int)eTEXT_ID.TEXT_SP_NUM, "garege_sp_num")
		);
        // Dash placeholders stay when the slot has no tank.
        m_Text[(int)eTEXT_ID.TEXT_KURUMA].SetText("--------");
        m_Text[(int)eTEXT_ID.TEXT_SOUGOU_NUM].SetText("-----");
        m_Text[(int)eTEXT_ID.TEXT_SP_NUM].SetText("-----");
        
        // 表示の初期化
		menu_object[(int)eOBJECT_ID.HUNOU_OBI].SetVisible(false, false);
		// The reason strip, the not-registered mark and all reason icons start hidden; check_run
		// or the no-tank branch turns on what applies.
		menu_object[(int)eOBJECT_ID.NOT_SET].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON01].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON02].SetVisible(false, false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON03].SetVisible(false, false);

        S_TEAM team = UserWork.CurrentTeam;

        // 番号からメンバーの登録や、戦車が表示されているかチェックする
        if (m_ChnumA == 100) {
			// m_ChnumB and m_SP hold the member serial and tank index for this slot, with -1
			// tested below as empty.
			m_ChnumB = UserWork.RentalCharaSerial;
			m_SP = 100;
        } else {
		    m_ChnumB = team.member[m_ChnumA];
		    m_SP = team.tank[m_ChnumA];
		}

        if (m_ChnumB != -1)
        {
            valnetor.GDChara gdChara = new valnetor.GDChara( m_ChnumB );
            if ( m_CharaPath != null )
            {
				menu_object[(int)eOBJECT_ID.CHARA].SetTexture(CUiManager.create_texture(m_CharaPath));
			}
			else
			{
				menu_object[(int)eOBJECT_ID.CHARA].SetVisible(false, false);
			}
            
            m_Text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText( gdChara.Name );
            m_TextureNum[(int)eNUM_ID.NUM_LV].SetNum( gdChara.Level );
			// Rarity picks the U of the face background and job picks the V of the job icon.
			menu_object[(int)eOBJECT_ID.ICON_BG].SetUV( gdChara.Rarity, 0 );
			menu_object[(int)eOBJECT_ID.JOB].SetUV( 0, gdChara.Job );
        }
        else
        {
			// An empty member shows 未登録 and hides the level and job.
			m_Text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText("未登録");
            m_TextureNum[(int)eNUM_ID.NUM_LV].SetVisible(false);
			menu_object[(int)eOBJECT_ID.JOB].SetVisible(false, false);
        }

        if (m_SP != -1)
        {
            valnetor.GDTank gdTank = new valnetor.GDTank(m_SP);
            m_Text[(int)eTEXT_ID.TEXT_KURUMA].SetText(gdTank.Name);
            // The total shows calc_weapon's sum and the SP field shows the tank's SpMax.
            m_Text[(int)eTEXT_ID.TEXT_SOUGOU_NUM].SetText(calc_weapon(m_SP));
			m_Text[(int)eTEXT_ID.TEXT_SP_NUM].SetText(gdTank.SpMax());

            // カバー
            if (gdTank.soubi_parts[0].no != 0)
            {
				// The 3D model is built only when the first equipped part is nonzero. It goes on
				// USER_1 for non-status frames and USER_4 otherwise. Its 0.7 scale is kept in
				// m_TankDefScl so update can multiply it by the animated frame scale.
				LAYER lay;
				if (m_Se == false)
				{
					lay = LAYER.USER_1;
				}
				else
				{
					lay = LAYER.USER_4;
				}
				
                CUiTank kDriver = new CUiTank();
        		kDriver.initialize( lay, false, true, 0f );
        		m_Tank = kDriver.add_tank( m_SP );
        		
        		m_Tank.SetPos( 0, 0, 0 );
				m_Tank.SetScl( 0.7f );
				m_TankDefScl = m_Tank.GetSclX();
				m_Tank.SetRotY( 210f );
            }

			// ダメなら
			if (check_run() == false)
			{
				// On failure the reason strip shows and the deploy-possible message hides;
				// m_Rundayo false is what get_is_run then reports.
				m_Rundayo = false;
                menu_object[(int)eOBJECT_ID.HUNOU_OBI].SetVisible(true, false);
                menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false, false);
            }
        }
        else
        {
			// Without a tank, check_run is skipped, so no reason icons show; the not-registered
			// mark appears instead.
			menu_object[(int)eOBJECT_ID.NOT_SET].SetVisible(true, false);
			menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false, false);
			m_Rundayo = false;
		}
		
		if( m_ChnumA == 0 ){
		} else if ( m_ChnumA == 100 ){
			// MEM_STA V row: slot 0 keeps its default, the rental uses 2 and other slots use 1.
			menu_object[(int)eOBJECT_ID.MEM_STA].SetUV( 0, 2 );
		} else {
			menu_object[(int)eOBJECT_ID.MEM_STA].SetUV( 0, 1 );
		}
    }

    /// <summary>
    /// 作成した後に呼ばれる
    /// </summary>
    public override void create_after()
    {
		LAYER lay;
		if (m_Se == false)
		{
			// Deploy messages go to USER_2 or USER_5, a different layer from the tank model chosen
			// in create.
			lay = LAYER.USER_2;
		}
		else
		{
			lay = LAYER.USER_5;
		}
		menu_object[(int)eOBJECT_ID.HUNOU].SetLayer(lay);
		menu_object[(int)eOBJECT_ID.KANOU].SetLayer(lay);
	}

    /// <summary>
    /// 解放
    /// </summary>
    public override void release()
    {
		// Deletes the tank model, stops every animation and sets mode to OUT1 directly.
		if( m_Tank != null )
		{
			m_Tank.Delete();
			m_Tank = null;
		}
		
		foreach (GameObject2 go in menu_object)
		{
			go.StopAnim(false);
		}
		
        mode = (int)MODE.OUT1;
    }

    public override void release_after()
    {
        CUiManager.remove_prefab( this );

		CUiManager.release_file( "teamfom_nakami" );
		
		// Mirrors load: frees the texture when m_Se is false, tank file 100 for the rental, and
		// otherwise the tank index read again from UserWork at this point.
		if (m_Se == false) { CUiManager.release_file_tex(m_CharaPath); }
		if (m_ChnumA == 100 )
		{
	    	CUiManager.release_file_tank(100);
		}
		else if ( UserWork.CurrentTeam.tank[m_ChnumA] >= 0 )
		{
			CUiManager.release_file_tank( UserWork.CurrentTeam.tank[m_ChnumA] );
		}

        menu_prefab.Delete();
    }

    /// <summary>
    /// 初期イン直前
    /// </summary>
    public override void start_in_before()
    {
		foreach (GameObject2 go in menu_object)
		{
			go.StopAnim(false);
		}
    }
    
    /// <summary>
    /// 初期イン後
    /// </summary>
    public override void start_in_after()
    {
        // Hides the level again for an empty member, and the deploy-possible message when the slot
        // cannot run.
        if (m_ChnumB == -1) { m_TextureNum[(int)eNUM_ID.NUM_LV].SetVisible(false); }
		if (m_Rundayo == false)
		{
			menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false, false);
		}
		
		// Starts the "Take 001" clip on the three reason icons.
		menu_object[(int)eOBJECT_ID.HUNOU_ICON01].SetAnimClip( "Take 001", false );
		menu_object[(int)eOBJECT_ID.HUNOU_ICON02].SetAnimClip( "Take 001", false );
		menu_object[(int)eOBJECT_ID.HUNOU_ICON03].SetAnimClip( "Take 001", false );
    }

    /// <summary>
    /// 更新
    /// </summary>
    public override void update()
    {
		// 固まりを移動
		update_target( ref m_SetPos, m_SetTarget, m_SetMove );
		// Position moves 80 per call by default (set_move_speed changes it) and scale 0.04 per
		// call; the tank follows at a vertical offset of -160 times the scale.
		update_target( ref m_SetScale, m_SetSTarget, 0.04f );
		
		menu_prefab.SetPos( m_SetPos, 0, 0 );
		menu_prefab.SetScl( m_SetScale );
		if( m_Tank != null )
		{
    		m_Tank.SetPos( m_SetPos, -160 * m_SetScale, 0 );
			m_Tank.SetScl( m_TankDefScl * m_SetScale );
		}
    }
    
	/// <summary>
	/// 一定の値をリミットに、値を近づける
	/// </summary>
	/// <param name="set">動かす変数を指定</param>
	/// <param name="target">目標</param>
	/// <param name="move">動く量</param>
	public void update_target( ref float set, float target, float move )
	{
		// Steps by move toward target and snaps once within move. With set 0, target -400 and move
		// 80, calls give -80, -160, -240, -320, then -400. Scale 0.8 to 1.0 at 0.04 settles in
		// about five calls, the last one snapping.
		if (set <= target - move) { set = set + move; }
		if (target + move <= set) { set = set - move; }
		
		//二つの大きさの差が移動スピード以下になったら
		float ss = System.Math.Abs(set - target);
		if (ss < move)
		{
            //位置を目的地に合わせる
			set = target;
		}
	}
	
	/// <summary>
	/// 位置の目標をセットしてそこに近づける
	/// </summary>
	/// <param name="set">目標</param>
	/// <param name="bSlip">trueですぐに目標に合わせる</param>
	public void set_move_pos( float set, bool bSlip )
	{
		// With bSlip the current value jumps to the target, so there is no easing.
		m_SetTarget = set;
		if( bSlip == true ){
			m_SetPos = m_SetTarget;
		}
	}

	public void add_pos( float set )
	{
		// Shifts only the target; the drawn position eases to it in update.
		m_SetTarget += set;
	}

	public void set_move_speed( float set )
	{
		m_SetMove = set;
	}

	public void set_scale( float set, bool bSlip )
	{
		m_SetSTarget = set;
		if( bSlip == true ){
			m_SetScale = m_SetSTarget;
		}
	}
	
	public void add_scale( float set )
	{
		// Shifts only the scale target; update eases toward it.
		m_SetSTarget += set;
	}
	
	/// <summary>
	/// 空いている場合とか、戦車が存在しない場合はダメ
	/// </summary>
	public bool check_run()
	{
        // Each failed rule shows the next free reason icon and increments back_02. The icon's V
        // row is 0 for no character, 2 for no legs, 3 for no can, 1 for overweight and 4 for no
        // tank. Overweight is only tested when a can exists, so at most three reasons show.
        bool b = true;
        
		int back_02 = 0;
		GDTank gdTank = new GDTank(m_SP);

		// キャラがいない場合
		if (m_ChnumB <= 0) {
			b = false;
			menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetVisible( true, false );
			menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetUV( 0, 0 );
			back_02++;
		}

		// 戦車がある場合
        if (gdTank.soubi_parts[0].no > 0)
        {
        	// 足の要素がない場合
        	if (gdTank.soubi_parts[1].no == 0 && gdTank.soubi_parts[2].no == 0)
        	{
				b = false;
				menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetVisible( true, false );
				menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetUV( 0, 2 );
				back_02++;

			}
			// 缶の要素がない場合
			if (gdTank.soubi_parts[3].no == 0 && gdTank.soubi_parts[4].no == 0)
			{
				b = false;
                menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetVisible(true, false);
                menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetUV(0, 3);
				back_02++;
			}
			else if (gdTank.IsWeightOver())
			{
				b = false;
                menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetVisible(true, false);
                menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetUV(0, 1);
				back_02++;
			}
		}
		else
		{
			b = false;
            menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetVisible(true, false);
            menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + back_02].SetUV(0, 4);
			back_02++;
		}
		
		// 表示をこのエラーの数によってずらす
		for (int i = 0; i < 3; i++)
		{
			// Icon X positions come from row back_02 of m_SetTextXMove. One reason moves the first
			// icon to 110, two place both at 55, and zero or three leave all at 0.
			menu_object[(int)eOBJECT_ID.HUNOU_ICON01 + i].SetPosX(m_SetTextXMove[back_02, i]);
		}

		return b;
	}

	/// <summary>
	/// 武器の攻撃力合計
	/// </summary>
    /// <param name="TankNo">戦車の番号</param>
    /// <returns>合計の値</returns>
    private int calc_weapon(int TankNo)
    {
        // Sums CalcWeaponTotalPower for parts in soubi slots 5 to 9 whose ID is above 0, e.g. two
        // mounted parts of 120 and 80 give 200.
        int total = 0;
        valnetor.GDTank gdTank = new valnetor.GDTank( TankNo );
        for ( int i = 0; i < 5; ++i )
        {
            int gun = gdTank.gd_tank.soubi[5 + i];
            if ( gun > 0 )
            {
                _ST_ITEM param = UserWork.GetParts( gun );
                total += param.CalcWeaponTotalPower();
            }
        }

        return total;
    }
	
	/// <summary>
	/// 実行可能かどうか
	/// 作ってないならtrue
	/// </summary>
	/// <returns>trueで実行できる</returns>
	public bool get_is_run()
	{
		S_TEAM team = UserWork.CurrentTeam;

		// 作ってないならtrue
		int c = team.member[m_ChnumA];
		int s = team.tank[m_ChnumA];
		// A slot whose member and tank are both negative counts as runnable, so it does not block
		// the formation's check_run.
		if (c < 0 && s < 0 )
		{
			return true;
		}
		return m_Rundayo;
	}
	
	public void set_enable_button( bool b ){
		// フレーム側
		for( int i = 0; i < menu_object.Length; i++ ) {
			// Switches touch on every object of the frame.
			menu_object[i].SetTouchEnabled( b );	
		}
	}
}
