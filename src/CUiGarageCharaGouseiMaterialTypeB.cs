/// <summary>
/// One material icon that appears after a per-instance frame delay, sits on a circle of radius 250
/// around a centre point, and can later spiral inward while shrinking. The parent sets its angle
/// with set_rot, polls is_in_end and is_move_end, and calls start_move. update repositions the two
/// window objects from m_Rot and m_CircleRadius each frame, then runs the step chosen by m_SubMode,
/// which follows the MAT_MODE numbering.
/// </summary>
public class CUiGarageCharaGouseiMaterialTypeB : CUiPrefab
{
    private enum MAT_MODE
    {
        WAIT = 0,
        IN = 1,
        MOVE_WAIT = 2,
        MOVE = 3,
        NORMAL = 4,
        OUT = 5
    }

    private enum eOBJECT_ID
    {
        WINDOW1 = 0,
        WINDOW2 = 1,
        ICON = 2,
        BG = 3,
        MAX = 4
    }

    private float m_Rot;

    private float m_CircleRadius;

    private float m_StartFrame;

    private float m_WaitCounter;

    private int m_MainUV;

    private int m_SubMode;

    private string m_MainTexName = string.Empty;

    public CUiGarageCharaGouseiMaterialTypeB()
    {
    }

    /// <summary>
    /// Overload without a texture. m_MainTexName stays empty, so create leaves the icon texture and
    /// UV as they are in the prefab.
    /// </summary>
    public void initialize(float start_frame)
    {
        CUiManager.add_prefab(this);
        m_Rot = 0f;
        m_CircleRadius = 250f;
        m_StartFrame = start_frame;
        m_WaitCounter = 0f;
    }

    public void initialize(string name, int uv, float start_frame)
    {
        CUiManager.add_prefab(this);
        m_Rot = 0f;
        m_CircleRadius = 250f;
        m_StartFrame = start_frame;
        m_MainTexName = name;
        m_MainUV = uv;
        m_WaitCounter = 0f;
    }

    public override void load()
    {
        CUiManager.load_file("gousei_ensyutu_B_chara_around", null);
        if (m_MainTexName != null) {
            CUiManager.load_file_tex(m_MainTexName);
        }
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object("gousei_ensyutu_B_chara_around");
        menu_prefab.SetVisible(false);
        menu_object = new GameObject2[4];
        menu_object[0] = new GameObject2(menu_prefab.FindObject("gouseiB_chara_around"));
        menu_object[1] = new GameObject2(menu_prefab.FindObject("icon_selectchara_around_B_obj"));
        menu_object[2] = new GameObject2(menu_prefab.FindObject("icon_selectchara_around"));
        menu_object[3] = new GameObject2(menu_prefab.FindObject("gouseiB_chara_around_ui"));
        menu_object[0].SetVisible(false);
        menu_object[1].SetVisible(false);
        if (m_MainTexName.Length > 0) {
            menu_object[2].SetTexture(CUiManager.create_texture(m_MainTexName));
            menu_object[3].SetUV(m_MainUV, 0f);
        }
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("gousei_ensyutu_B_chara_around");
        CUiManager.release_file_tex(m_MainTexName);
        menu_prefab.Delete();
    }

    public override void create_after()
    {
        mode = 6;
    }

    public override void update()
    {
        // m_Rot is in degrees, and 0.017453292 is pi/180. Sine drives x and cosine drives y, so
        // with radius 250, angle 0 gives (185, 230) and angle 90 gives (435, -20).
        float num = (float)System.Math.Sin(m_Rot * 0.017453292f);
        float num2 = (float)System.Math.Cos(m_Rot * 0.017453292f);
        float x = 185f + num * m_CircleRadius;
        float y = -20f + num2 * m_CircleRadius;
        // Position is set before the step runs, so a radius change in update_move shows on the
        // next frame.
        menu_object[0].SetPos(x, y, 0f);
        menu_object[1].SetPos(x, y, 0f);
        switch (m_SubMode) {
            case 0:
                update_wait();
                break;
            case 1:
                update_in();
                break;
            case 2:
                update_move_wait();
                break;
            case 3:
                update_move();
                break;
            case 4:
                update_normal();
                break;
            case 5:
                update_out();
                break;
        }
    }

    public void update_wait()
    {
        // The check comes before the decrement. A start frame of 0 appears on the second call and
        // 5 on the seventh, so material i appears on call 5i + 2.
        if (m_StartFrame < 0f) {
            SoundManager.RawPlaySE(SPKG_L.RESULT_005);
            menu_object[0].SetVisible(true);
            menu_object[1].SetVisible(true);
            menu_object[0].SetAnimClip("Take 001");
            menu_object[1].SetAnimClip("Take 001");
            m_SubMode = 1;
        }

        m_StartFrame -= 1f;
    }

    public void update_in()
    {
        // When the entrance clip ends, m_WaitCounter resets and the mode becomes NORMAL (4).
        // is_in_end then needs ten NORMAL frames.
        if (menu_object[0].IsAnimEnd()) {
            menu_object[0].SetAnimClip("001");
            menu_object[1].SetAnimClip("001");
            m_WaitCounter = 0f;
            m_SubMode = 4;
        }
    }

    public void update_move_wait()
    {
        // The decrement comes before the check here, so a start frame of 0 starts moving on the
        // first call and 5 on the sixth.
        m_StartFrame -= 1f;
        if (m_StartFrame < 0f) {
            menu_object[0].SetAnimClip("002");
            menu_object[1].SetAnimClip("002");
            m_SubMode = 3;
        }
    }

    public void update_move()
    {
        // From 250 at 25 per call, the radius reaches 0 after 10 calls and goes negative on the
        // 11th, which clamps it to 0 and returns to NORMAL. The scale changes by -0.1 on each of
        // those 11 calls.
        m_CircleRadius -= 25f;
        menu_object[0].AddScl(-0.1f);
        menu_object[1].AddScl(-0.1f);
        if (m_CircleRadius < 0f) {
            m_CircleRadius = 0f;
            m_SubMode = 4;
        }
    }

    public void update_normal()
    {
        // Reset only when the entrance ends, so the count carries on through and after a move.
        m_WaitCounter += 1f;
    }

    public void update_out()
    {
    }

    public void set_rot(float rot)
    {
        m_Rot = rot;
    }

    public void start_move(float start_frame)
    {
        m_StartFrame = start_frame;
        m_SubMode = 2;
    }

    public bool is_in_end()
    {
        return m_SubMode == 4 && 10f <= m_WaitCounter;
    }

    public bool is_move_end()
    {
        // True in NORMAL whether that state was reached from the entrance or from a finished move.
        // The parent checks it in MOVE_01, after start_move has set mode 2.
        return m_SubMode == 4;
    }
}
