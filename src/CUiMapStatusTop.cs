/// <summary>
/// Shows the current team as a horizontal carousel of formation frames with team name, combat power
/// and number. initialize sizes the frames from UserWork.GetMemberNum and gives each the next
/// filled member index, reserving the last frame for the rental character when RentalInfo exists,
/// then registers with CUiManager. create binds the header objects, writes the texts and places the
/// frames. update moves the selection with arrow buttons 392 and 391 or with flicks, clamped to the
/// frame range, and update_cursor places and scales the frames. start_in_after adds two UI cameras,
/// which release_after deletes.
/// </summary>
public class CUiMapStatusTop : CUiPrefab
{
    enum eNUM_ID
    {
        TEAM = 0,

        MAX,
    }

    /// <summary>
    /// Only the team number uses a texture number.
    /// </summary>
    TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];

    enum eOBJECT_ID
    {
        /// <summary>ウィンドウ</summary>
        WINDOW_U = 0,
        WINDOW_D,

        /// <summary>左矢印</summary>
        ARROW_L,
        /// <summary>右矢印</summary>
        ARROW_R,
        /// <summary>チーム名</summary>
        TEAM_NAME,

        MAX
    }

    enum eTEXT_ID
    {
        TEXT_TEAM_NAME = 0,
        TEXT_TEAM_POWER = 1,

        MAX
    }


    /// <summary>
    /// One frame per member counted by GetMemberNum; m_team_num is its length.
    /// </summary>
    CUiGarageTeamSelectFormationFrame[] m_frame;

    /// <summary>選択チーム</summary>
    int m_seleced_team;

    /// <summary>チーム数</summary>
    int m_team_num = 4;

    Text[] m_text = new Text[(int)eTEXT_ID.MAX];

    /// <summary>3Dカメラ</summary>
    UnityEngine.Camera m_camera_team;
    /// <summary>
    /// Both cameras are created in start_in_after and deleted in release_after.
    /// </summary>
    UnityEngine.Camera m_camera_status;

    public CUiMapStatusTop()
    {
    }

    /// <summary>初期化</summary>
    /// <param name="seleced_team">選択中のチーム</param>
    /// <param name="lay">レイヤー</param>
    public void initialize(int seleced_team,LAYER lay)
    {
        m_seleced_team = seleced_team;
        m_team_num = UserWork.GetMemberNum();
        S_TEAM team = UserWork.CurrentTeam;

        m_frame = new CUiGarageTeamSelectFormationFrame[m_team_num];
        // num is the next member index to try. It advances after every frame, so no member is used
        // twice; members {2, -1, 6} over two frames give frame 0 → 0 and frame 1 → 2.
        int num = 0;
        for (int i = 0; i < m_team_num; i++)
        {
            m_frame[i] = new CUiGarageTeamSelectFormationFrame();

            if (UserWork.RentalInfo != null && i == m_team_num - 1)
            {
                // The rental frame takes 100 instead of a member index.
                m_frame[i].initialize(true, 100);//レンタル
            }
            else
            {
                // A frame skips every negative slot, so consecutive empty slots are passed over
                // until a filled member index is found.
                while (num < team.member.Length && team.member[num] < 0)
                {
                    num++;
                }
                m_frame[i].initialize(true, num);
            }
            m_frame[i].set_layer(lay);

            num++;
        }

        // Registered only after every frame exists, because create loops over m_frame.
        CUiManager.add_prefab(this);
    }

    /// <summary>ロード</summary>
    public override void load()
    {
        CUiManager.load_file("teamformation_power", "textmesh");
    }

    /// <summary>生成</summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("teamformation_power");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        // CUiMapStatus.Normal finds these two window objects by these exact names, so renaming
        // them breaks its touch detection.
        menu_object[(int)eOBJECT_ID.WINDOW_U] = new GameObject2(menu_prefab.FindObject("cursor_ue"));
        menu_object[(int)eOBJECT_ID.WINDOW_D] = new GameObject2(menu_prefab.FindObject("cursor_shita"));
        menu_object[(int)eOBJECT_ID.ARROW_L] = new GameObject2(menu_prefab.FindObject("btn_teamselect_yazirusiL"));
        menu_object[(int)eOBJECT_ID.ARROW_R] = new GameObject2(menu_prefab.FindObject("btn_teamselect_yazirusiR"));
        menu_object[(int)eOBJECT_ID.TEAM_NAME] = new GameObject2(menu_prefab.FindObject("teamname"));

        m_num[(int)eNUM_ID.TEAM] = TextureNum.Find(menu_prefab, "teamnum");

        m_text[(int)eTEXT_ID.TEXT_TEAM_NAME] = Text.Find(menu_prefab, "text_teamname");
        m_text[(int)eTEXT_ID.TEXT_TEAM_POWER] = Text.Find(menu_prefab, "text_teamsentounum");
        m_text[(int)eTEXT_ID.TEXT_TEAM_POWER].SetText(UserWork.calcTeamCombatPower());
        m_text[(int)eTEXT_ID.TEXT_TEAM_NAME].SetText(UserWork.CurrentTeam.name);

        // The team number is shown one-based.
        m_num[(int)eNUM_ID.TEAM].SetNum(UserWork.CurrentTeamId + 1);

        // Places every frame with force set, then updates each frame once.
        update_cursor(true);
        for (int i = 0; i < m_team_num; i++)
        {
            m_frame[i].update();
        }
    }

    /// <summary>解放</summary>
    public override void release()
    {
        // Frames are released first, then the header animations are stopped and hidden before the
        // base release.
        for (int i = 0; i < m_team_num; i++)
        {
            m_frame[i].release();
        }

        menu_object[(int)eOBJECT_ID.WINDOW_U].StopAnim();
        menu_object[(int)eOBJECT_ID.WINDOW_D].StopAnim();
        menu_object[(int)eOBJECT_ID.ARROW_L].StopAnim();
        menu_object[(int)eOBJECT_ID.ARROW_R].StopAnim();

        menu_object[(int)eOBJECT_ID.WINDOW_U].SetVisible(false);
        menu_object[(int)eOBJECT_ID.WINDOW_D].SetVisible(false);
        menu_object[(int)eOBJECT_ID.ARROW_L ].SetVisible(false);
        menu_object[(int)eOBJECT_ID.ARROW_R ].SetVisible(false);

        base.release();
    }

    /// <summary>後始末</summary>
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("teamformation_power");//フォルダ名
        menu_prefab.Delete();
        GL.DeleteCameraEx(m_camera_team);
        GL.DeleteCameraEx(m_camera_status);
    }

    public override void create_after()
    {
    }

    public override void start_in_before()
    {
        menu_object[(int)eOBJECT_ID.WINDOW_U].StopAnim();
        menu_object[(int)eOBJECT_ID.WINDOW_D].StopAnim();
        menu_object[(int)eOBJECT_ID.ARROW_L ].StopAnim();
        menu_object[(int)eOBJECT_ID.ARROW_R ].StopAnim();
    }

    public override void start_in_after()
    {
        menu_object[(int)eOBJECT_ID.WINDOW_U].SetAnimClip("Take 001");
        menu_object[(int)eOBJECT_ID.WINDOW_D].SetAnimClip("Take 001");
        menu_object[(int)eOBJECT_ID.ARROW_L ].SetAnimClip(null);
        menu_object[(int)eOBJECT_ID.ARROW_R ].SetAnimClip(null);

        // Same placement as the screen camera in CUiMapStatus, but on USER_4 and USER_5.
        m_camera_team = GL.AddCameraUiEx(" for Formation Tank", LAYER.USER_4);
        m_camera_team.transform.position = new UnityEngine.Vector3(0, 0, -1200f);
        m_camera_team.farClipPlane = 2000;

        m_camera_status = GL.AddCameraUiEx(" for Tank Status", LAYER.USER_5);
        m_camera_status.transform.position = new UnityEngine.Vector3(0, 0, -1200f);
        m_camera_status.farClipPlane = 2000;
    }

    /// <summary>更新</summary>
    public override void update()
    {
        int touchBtnId = InputManager.GetTouchBtnId();
        switch (touchBtnId)
        {
            case 0: break;

            case 392://左矢印
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);

                    // Clamped at 0, yet the cursor sound and update_cursor still run when nothing
                    // moves.
                    if (0 < m_seleced_team)
                    {
                        m_seleced_team--;
                    }
                    update_cursor();
                }
                break;

            case 391://右矢印
                if (InputManager.IsRelease())
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);

                    if (m_seleced_team < m_team_num - 1)
                    {
                        m_seleced_team++;
                    }
                    update_cursor();
                }
                break;
        }

        //チームが2以上ならフリック可能
        if (UserWork.GetMemberNum() > 1)
        {
            InputManager.FLICK_INPUT flick = InputManager.GetFlick();

            //右
            if (flick == InputManager.FLICK_INPUT.RIGHT)
            {
                SoundManager.RawPlaySE(SPKG_L.MOVE_OR_CURSOR);

                if (0 < m_seleced_team)
                {
                    m_seleced_team--;
                }
                update_cursor();
            }
            //左
            if (flick == InputManager.FLICK_INPUT.LEFT)
            {
                SoundManager.RawPlaySE(SPKG_L.MOVE_OR_CURSOR);

                if (m_seleced_team < m_team_num - 1)
                {
                    m_seleced_team++;
                }
                update_cursor();
            }
        }
    }

    /// <summary>
    /// カーソルを動かします
    /// </summary>
    public void update_cursor(bool force = false)
    {
        for (int i = 0; i < m_team_num; i++)
        {
            // Offset is (i - selected) × 400; with selected = 1, frames 0, 1 and 2 sit at -400, 0
            // and 400. The selected frame gets scale 1.0 and the others 0.8.
            float wide = i * 400;

            //表示位置
            wide -= (m_seleced_team) * 400;

            m_frame[i].set_move_pos(wide,force);

            //大きさ
            if (i == m_seleced_team)
            {
                m_frame[i].set_scale(1.0f,force);
            }
            else
            {
                m_frame[i].set_scale(0.8f,force);
            }
        }
    }

    /// <summary>
    /// レンタルのカーソルの時はtrueを返す
    /// </summary>
    public bool is_rental()
    {
        // The rental slot is the last frame, present only when a rental character exists.
        if (UserWork.RentalInfo != null && m_seleced_team == m_team_num - 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// カーソルの場所を返す
    /// </summary>
    public int get_curosr()
    {
        // CUiMapStatus saves this index and uses it as the first member or tank index to search
        // from.
        return m_seleced_team;
    }
}
