/// <summary>
/// Plays a full-screen synthesis effect, one step per update() call, through the eMODE state
/// machine held in m_SubMode. It starts a set of material prefabs moving in turn and bursts a
/// particle as each one finishes. A white fade then leads into one of three result animations
/// chosen by the id given to initialize. The caller must call initialize(id) first, then
/// set_main_texture and set_material_texture, and only then load and create, because initialize
/// resets m_Count and m_Material and create reads them. The sequence runs INITIALIZE, IN, MOVE,
/// WHITE_OUT, a RESULT state, NORMAL and BLACK_OUT, until RELEASE makes is_end() true. release
/// frees the prefab, the material prefabs and the private camera.
/// </summary>
public class CUiCharaGouseiTypeA : CUiPrefab
{
    private enum eMODE
    {
        INITIALIZE = 0,
        IN = 1,
        MOVE = 2,
        WHITE_OUT = 3,
        RESULT_01 = 4,
        RESULT_02 = 5,
        RESULT_03 = 6,
        NORMAL = 7,
        BLACK_OUT = 8,
        RELEASE = 9
    }

    private enum eOBJECT_ID
    {
        BG = 0,
        BASE1 = 1,
        BASE2 = 2,
        ICON = 3,
        FLASH = 4,
        GAIN = 5,
        FADE = 6,
        RESULT_01 = 7,
        RESULT_02 = 8,
        RESULT_03 = 9,
        EFFECT_01 = 10,
        EFFECT_02 = 11,
        PARTICLE_01 = 12,
        PARTICLE_02 = 13,
        PARTICLE_03 = 14,
        MAX = 15
    }

    private int m_Count;

    private CUiGarageCharaGouseiMaterialTypeA[] m_Material;

    private UnityEngine.Camera m_3DCamera;

    private int m_SECounter;

    private eMODE m_SubMode;

    /// <summary>
    /// Zero-based result branch. initialize stores id - 1, so id 1, 2 and 3 select RESULT_01,
    /// RESULT_02 and RESULT_03 in update___WHITE_OUT, and no branch there matches any other value.
    /// </summary>
    private int m_ID = 2;

    /// <summary>
    /// One flag per material slot, so the gain particle restarts only once when that material's
    /// move ends. There are five entries, matching the five angle slots.
    /// </summary>
    private bool[] m_PartcileFlg = new bool[5];

    /// <summary>
    /// Five angles spaced 72 apart, one fifth of a full turn each, handed to the materials through
    /// set_rot.
    /// </summary>
    private float[] m_TexcoordRate = new float[5] { 0f, 72f, 144f, 216f, 288f };

    /// <summary>
    /// Row m_Count lists the angle slots the materials use in order. For example, three materials
    /// take row 3 = {0, 2, 3}, which gives angles 0, 144 and 216. Only rows 0 to 5 exist, so create
    /// needs m_Count to be at most five.
    /// </summary>
    private int[,] m_ElementPriority = new int[6, 5]
    {
        { -1, -1, -1, -1, -1 },
        { 0, -1, -1, -1, -1 },
        { 1, 4, -1, -1, -1 },
        { 0, 2, 3, -1, -1 },
        { 1, 2, 3, 4, -1 },
        { 0, 1, 2, 3, 4 }
    };

    private string m_MainTexName = "";

    private int m_MainUV;

    public CUiCharaGouseiTypeA()
    {
    }

    public void initialize(int id)
    {
        CUiManager.add_prefab(this);
        m_Count = 0;
        set_layer(LAYER.USER_1);
        m_Material = null;
        // The private UI camera on LAYER.USER_1 is marked touch-disabled for the effect's
        // lifetime, and release undoes both steps.
        m_3DCamera = GL.AddCameraUiEx(" for GouseiTypeA", LAYER.USER_1);
        InputManager.SetTouchDisableEx(m_3DCamera, true);
        m_ID = id - 1;
    }

    public override void load()
    {
        CUiManager.load_file("gousei_ensyutu_A", null);
        CUiManager.load_file_tex(m_MainTexName);
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object("gousei_ensyutu_A");
        menu_prefab.SetVisible(false);
        menu_object = new GameObject2[15];
        FindList.Set(menu_prefab, ref menu_object, new FindList[15]
        {
            new FindList(0, "BG_gousei_ensyutu"),
            new FindList(1, "gouseiA_chara_center"),
            new FindList(2, "icon_selectchara_center_obj"),
            new FindList(3, "icon_selectchara_center"),
            new FindList(4, "gouseiA_chara_flash"),
            new FindList(5, "gouseiA_particle_gain"),
            new FindList(6, "gouseiA_white_black_out"),
            new FindList(7, "gouseiA_result02"),
            new FindList(8, "gouseiA_result03"),
            new FindList(9, "gouseiA_result04"),
            new FindList(10, "gouseiA_chara_kira"),
            new FindList(11, "gouseiA_housya"),
            new FindList(12, "gouseiA_particle_result03"),
            new FindList(13, "gouseiA_particle_result04_01"),
            new FindList(14, "gouseiA_particle_result04_02")
        });

        // Gives each material its angle from the priority row and clears its particle flag.
        // m_Material must already have been filled by set_material_texture.
        for (int i = 0; i < m_Count; i++) {
            int num = m_ElementPriority[m_Count, i];
            float num2 = m_TexcoordRate[num];
            m_Material[i].set_rot(num2);
            m_PartcileFlg[i] = false;
        }

        // With an empty main texture name, object 3's texture and object 1's UV are left as they
        // are in the prefab.
        if (m_MainTexName.Length > 0) {
            var texture = CUiManager.create_texture(m_MainTexName);
            menu_object[3].SetTexture(texture);
            menu_object[1].SetUV(m_MainUV, 0f);
        }

        m_SubMode = 0;
    }

    public override void release()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("gousei_ensyutu_A");
        CUiManager.release_file_tex(m_MainTexName);
        menu_prefab.Delete();
        for (int i = 0; i < m_Count; i++) {
            m_Material[i].release();
        }

        InputManager.SetTouchDisableEx(m_3DCamera, false);
        GL.DeleteCameraEx(m_3DCamera);
    }

    public override void start_in_before()
    {
        mode = 6;
    }

    public override void update()
    {
        switch (m_SubMode) {
            case eMODE.INITIALIZE:
                update___INITIALIZE();
                break;
            case eMODE.IN:
                update___IN();
                break;
            case eMODE.MOVE:
                update___MOVE();
                break;
            case eMODE.WHITE_OUT:
                update___WHITE_OUT();
                break;
            case eMODE.RESULT_01:
                update___RESULT_01();
                break;
            case eMODE.RESULT_02:
                update___RESULT_02();
                break;
            case eMODE.RESULT_03:
                update___RESULT_03();
                break;
            case eMODE.NORMAL:
                update___NORMAL();
                break;
            case eMODE.BLACK_OUT:
                update___BLACK_OUT();
                break;
        }

        // Tap skip. A release during IN or MOVE starts the white fade at once and abandons the
        // remaining movement. It is checked after the switch, so a state that has just become
        // WHITE_OUT this frame is not restarted.
        if (eMODE.IN <= m_SubMode &&
            m_SubMode <= eMODE.MOVE &&
            InputManager.IsRelease()) {
            menu_object[6].SetVisible(true);
            menu_object[6].SetAnimClip("Take 001");
            m_SubMode = eMODE.WHITE_OUT;
        }
    }

    /// <summary>
    /// Runs for a single frame. It shows the background, centre objects and flash on their first
    /// clip, plays the start sound and moves on to IN.
    /// </summary>
    private void update___INITIALIZE() {
        menu_object[0].SetVisible(true);
        menu_object[0].SetAnimClip("Take 001");
        menu_object[1].SetVisible(true);
        menu_object[2].SetVisible(true);
        menu_object[1].SetAnimClip("Take 001");
        menu_object[2].SetAnimClip("Take 001");
        menu_object[4].SetVisible(true);
        menu_object[4].SetAnimClip("Take 001");
        SoundManager.RawPlaySE(SPKG_L.GAROP_067);
        m_SubMode = eMODE.IN;
    }

    /// <summary>
    /// Waits until every material reports its entrance done, then starts them moving with a stagger
    /// of 5 frames per index (0, 5, 10, ...).
    /// </summary>
    private void update___IN() {
        if (is_in_end()) {
            for (int i = 0; i < m_Count; i++) {
                m_Material[i].start_move(5f * (float)i);
            }

            m_SubMode = eMODE.MOVE;
        }
    }

    /// <summary>
    /// Restarts the gain particle each time another material finishes moving, once per material
    /// because of m_PartcileFlg. When all have finished, it starts the white fade.
    /// </summary>
    private void update___MOVE() {
        for (int i = 0; i < m_Count; i++) {
            if (m_Material[i].is_move_end() && !m_PartcileFlg[i]) {
                menu_object[5].SetVisible(true);
                menu_object[5].GetParticleSystem().Clear();
                menu_object[5].GetParticleSystem().Play();
                m_PartcileFlg[i] = true;
            }
        }

        if (is_move_end()) {
            menu_object[6].SetVisible(true);
            menu_object[6].SetAnimClip("Take 001");
            m_SubMode = eMODE.WHITE_OUT;
        }
    }

    /// <summary>
    /// m_SECounter counts WHITE_OUT frames, so the sound plays on the tenth. It is reset when the
    /// fade clip ends, so each RESULT state counts from zero again and plays its sound on its
    /// fifteenth frame.
    /// </summary>
    private void update___WHITE_OUT() {
        m_SECounter++;
        if (m_SECounter == 10) {
            SoundManager.RawPlaySE(SPKG_L.gatya_002);
        }

        if (menu_object[6].IsAnimEnd()) {
            m_SECounter = 0;
            // Once the fade has covered the screen, the materials are hidden and the fade and
            // centre objects switch to their "001" clip before the result starts.
            for (int i = 0; i < m_Count; i++) {
                m_Material[i].set_visible(false);
            }

            menu_object[6].SetAnimClip("001");
            menu_object[1].SetAnimClip("001");
            menu_object[2].SetAnimClip("001");
            menu_object[4].SetAnimClip("001");
            if (m_ID == 0) {
                menu_object[7].SetVisible(true);
                menu_object[7].SetAnimClip("Take 001");
                m_SubMode = eMODE.RESULT_01;
            }

            if (m_ID == 1) {
                menu_object[8].SetVisible(true);
                menu_object[8].SetAnimClip("Take 001");
                menu_object[10].SetVisible(true);
                menu_object[10].SetAnimClip("Take 001");
                menu_object[12].SetVisible(true);
                menu_object[12].GetParticleSystem().Clear();
                menu_object[12].GetParticleSystem().Play();
                m_SubMode = eMODE.RESULT_02;
            }

            if (m_ID == 2) {
                menu_object[9].SetVisible(true);
                menu_object[9].SetAnimClip("Take 001");
                menu_object[10].SetVisible(true);
                menu_object[10].SetAnimClip("Take 001");
                menu_object[11].SetVisible(true);
                menu_object[11].SetAnimClip("Take 001");
                menu_object[13].SetVisible(true);
                menu_object[13].GetParticleSystem().Clear();
                menu_object[13].GetParticleSystem().Play();
                menu_object[14].SetVisible(true);
                menu_object[14].GetParticleSystem().Clear();
                menu_object[14].GetParticleSystem().Play();
                m_SubMode = eMODE.RESULT_03;
            }
        }
    }

    private void update___RESULT_01() {
        m_SECounter++;
        if (m_SECounter == 15) {
            SoundManager.RawPlaySE(SPKG_L.GAROP_006);
        }

        if (menu_object[7].IsAnimEnd()) {
            menu_object[7].SetAnimClip("001");
            m_SubMode = eMODE.NORMAL;
        }
    }

    private void update___RESULT_02() {
        m_SECounter++;
        if (m_SECounter == 15) {
            SoundManager.RawPlaySE(SPKG_L.result_skill_get_1);
        }

        if (menu_object[8].IsAnimEnd()) {
            menu_object[8].SetAnimClip("001");
            m_SubMode = eMODE.NORMAL;
        }
    }

    private void update___RESULT_03() {
        m_SECounter++;
        if (m_SECounter == 15) {
            SoundManager.RawPlaySE(SPKG_L.result_skill_get_2);
        }

        // Object 11 switches to "001" when its own clip ends, but the state advances only when
        // result object 9 ends.
        if (menu_object[11].IsAnimEnd()) {
            menu_object[11].SetAnimClip("001");
        }

        if (menu_object[9].IsAnimEnd()) {
            menu_object[9].SetAnimClip("001");
            m_SubMode = eMODE.NORMAL;
        }
    }

    private void update___NORMAL() {
        // Waits for a tap release, then plays fade clip "002". BLACK_OUT waits for that clip to
        // end before setting RELEASE.
        if (InputManager.IsRelease()) {
            menu_object[6].SetAnimClip("002");
            m_SubMode = eMODE.BLACK_OUT;
        }
    }

    private void update___BLACK_OUT() {
        if (menu_object[6].IsAnimEnd()) {
            m_SubMode = eMODE.RELEASE;
        }
    }

    /// <summary>
    /// True when every material's entrance is done. With no materials, the loop is empty and it
    /// returns true at once, so the effect passes straight through IN and MOVE.
    /// </summary>
    private bool is_in_end() {
        for (int i = 0; i < m_Count; i++) {
            if (!m_Material[i].is_in_end()) {
                return false;
            }
        }

        return true;
    }

    private bool is_move_end() {
        for (int i = 0; i < m_Count; i++) {
            if (!m_Material[i].is_move_end()) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Must be called before load and create, which load and apply this texture and UV.
    /// </summary>
    public void set_main_texture(string tex_name, int UV)
    {
        m_MainTexName = tex_name;
        m_MainUV = UV;
    }

    /// <summary>
    /// Must follow initialize, which clears m_Count and m_Material, and precede create, which reads
    /// them. UV needs at least as many entries as tex_name. Each material gets a start frame of 5 *
    /// i, so material 2 starts 10 frames after material 0.
    /// </summary>
    public void set_material_texture(string[] tex_name, int[] UV)
    {
        m_Count = tex_name.Length;
        m_Material = new CUiGarageCharaGouseiMaterialTypeA[m_Count];
        for (int i = 0; i < m_Count; i++) {
            m_Material[i] = new CUiGarageCharaGouseiMaterialTypeA();
            m_Material[i].initialize(tex_name[i], UV[i], 5f * (float)i);
            m_Material[i].set_layer(LAYER.USER_1);
        }
    }

    /// <summary>
    /// Becomes true once the black-out clip has ended, and stays true because no state follows
    /// RELEASE.
    /// </summary>
    public bool is_end()
    {
        return m_SubMode == eMODE.RELEASE;
    }
}
