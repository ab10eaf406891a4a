/// <summary>
/// Plays a two-character synthesis effect with left and right character objects that each have
/// their own texture and UV. Material prefabs sit on a circle around the centre and, once set
/// moving, spiral inward; a white fade follows, then one of four result sequences chosen by the id
/// given to initialize. update advances m_SubMode, an int following the eMODE numbering, one step
/// per call, and is_end() becomes true at 11. The caller must run initialize first, then the
/// texture and text setters, then load and create, because initialize clears the material list and
/// installs a fixed sub texture path. A tap released during IN or MOVE_01 skips to the fade, and
/// release frees the prefab, the material prefabs and the camera.
/// </summary>
public class CUiCharaGouseiTypeB : CUiPrefab
{
    /// <summary>
    /// The outcome branches initialize takes (m_ID): 0 skill get, 1 vehicle, 2 the special skill
    /// banner.
    /// </summary>
    public enum eTYPE
    {
        NORMAL = 0,
        KURUMA = 1,
        PUCHI = 2,
    }

    private enum eMODE
    {
        INITIALIZE = 0,
        IN = 1,
        MOVE_01 = 2,
        MOVE_02 = 3,
        WHITE_OUT = 4,
        RESULT_01 = 5,
        RESULT_02 = 6,
        RESULT_03 = 7,
        RESULT_04 = 8,
        NORMAL = 9,
        BLACK_OUT = 10,
        RELEASE = 11
    }

    private enum eOBJECT_ID
    {
        BG = 0,
        CHARA_L1 = 1,
        CHARA_L2 = 2,
        CHARA_R1 = 3,
        CHARA_R2 = 4,
        CHARA_ICON_L = 5,
        CHARA_ICON_R = 6,
        FLASH = 7,
        GAIN = 8,
        FADE = 9,
        RESULT_02 = 10,
        RESULT_03 = 11,
        RESULT_04 = 12,
        EFFECT_01 = 13,
        EFFECT_02 = 14,
        EFFECT_03 = 15,
        EFFECT_04 = 16,
        PARTICLE_01 = 17,
        PARTICLE_02 = 18,
        PARTICLE_03 = 19,
        PARTICLE_04 = 20,
        PARTICLE_05 = 21,
        PARTICLE_06 = 22,
        PARTICLE_07 = 23,
        PARTICLE_08 = 24,
        PARTICLE_09 = 25,
        FONT_BACK = 26,
        MAX = 27
    }

    private enum eTEXT_ID
    {
        KEKKA,
        MAX
    }

    /// <summary>
    /// Number of materials, set by set_material_texture. It is also the row index into
    /// m_ElementPriority, so create needs it between 0 and 5.
    /// </summary>
    private int m_Count;

    private CUiGarageCharaGouseiMaterialTypeB[] m_Material;

    private UnityEngine.Camera m_3DCamera;

    private float m_WallCounter;

    /// <summary>
    /// Frame counter for timed sounds: the tenth frame of WHITE_OUT and the fifteenth frame of
    /// RESULT_02. create resets it, and so does the end of the fade.
    /// </summary>
    private int m_SECounter;

    private int m_MainUV;

    /// <summary>
    /// UV applied to right-side object 4. It is paired with m_SubTexName, whose texture goes on
    /// icon object 6.
    /// </summary>
    private int m_SubTexUV;

    private int[] m_MoziOffsets;

    /// <summary>
    /// Holds eMODE values as plain ints, 0 INITIALIZE through 11 RELEASE. The switch in update, the
    /// tap-skip range and is_end all compare against these numbers.
    /// </summary>
    private int m_SubMode;

    /// <summary>
    /// One slot, matching eTEXT_ID.KEKKA. create binds it to the "mozi_skill_up" text in the
    /// prefab.
    /// </summary>
    private Text[] m_Text = new Text[1];

    private bool[] m_PartcileFlg = new bool[5];

    private float[] m_TexcoordRate = new float[5] { 0f, 72f, 144f, 216f, 288f };

    /// <summary>
    /// Row m_Count lists the angle slots in m_TexcoordRate. For example, two materials take row 2 =
    /// {1, 4} and sit at 72 and 288.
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

    /// <summary>
    /// Result branch, taken from initialize's id with no offset. Values 0 to 3 select RESULT_01 to
    /// RESULT_04 (sub-modes 5 to 8) in update___WHITE_OUT.
    /// </summary>
    private int m_ID = 1;

    private string m_MainTexName = string.Empty;

    private string m_SubTexName = string.Empty;

    /// <summary>
    /// Text written into m_Text[0] by create. It must be set through set_kekka_mozi before create
    /// runs.
    /// </summary>
    private string m_KekkaMoziStr = string.Empty;

    public CUiCharaGouseiTypeB()
    {
    }

    public void initialize(int id)
    {
        CUiManager.add_prefab(this);
        m_Count = 0;
        set_layer(LAYER.USER_1);
        m_Material = null;
        m_3DCamera = GL.AddCameraUiEx(" for GouseiTypeB", LAYER.USER_1);
        InputManager.SetTouchDisableEx(m_3DCamera, true);
        m_ID = id;
        // Default right-side icon. A set_sub_texture call after initialize replaces it.
        m_SubTexName = "ui_tex/tex_icon_item/icon_item049";
    }

    public override void load()
    {
        CUiManager.load_file("gousei_ensyutu_B", null);
        // Textures are loaded only for non-empty names; create applies the same guards.
        if (m_MainTexName.Length > 0) {
            CUiManager.load_file_tex(m_MainTexName);
        }

        if (m_SubTexName.Length > 0) {
            CUiManager.load_file_tex(m_SubTexName);
        }
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object("gousei_ensyutu_B");
        menu_prefab.SetVisible(false);
        menu_object = new GameObject2[27];
        FindList.Set(menu_prefab, ref menu_object, new FindList[27]
        {
            new FindList(0, "BG_gousei_ensyutu"),
            new FindList(1, "icon_selectchara_left_obj"),
            new FindList(2, "gouseiB_chara_left"),
            new FindList(3, "icon_selectchara_right_obj"),
            new FindList(4, "gouseiB_chara_right"),
            new FindList(5, "icon_selectchara_left"),
            new FindList(6, "icon_selectchara_right"),
            new FindList(7, "gouseiB_chara_flash"),
            new FindList(8, "gouseiB_particle_gain"),
            new FindList(9, "gouseiB_white_black_out"),
            new FindList(10, "gouseiB_result02"),
            new FindList(11, "gouseiB_result_skill_get"),
            new FindList(12, "gouseiB_result_skill_lvup"),
            new FindList(13, "gouseiB_chara_kira"),
            new FindList(14, "gouseiB_effect_damage"),
            new FindList(15, "gouseiB_effect_star"),
            new FindList(16, "gouseiB_effect_shock"),
            new FindList(17, "gouseiB_particle_result02"),
            new FindList(18, "gouseiB_particle_plane01"),
            new FindList(19, "gouseiB_particle_plane02"),
            new FindList(20, "gouseiB_particle_skillget"),
            new FindList(21, "gouseiB_particle_skill_lvup"),
            new FindList(22, "gouseiB_particle_smoke"),
            new FindList(23, "gouseiB_particle_star"),
            new FindList(24, "gouseiB_particle_hit"),
            new FindList(25, "gouseiB_partcile_lensflare"),
            new FindList(26, "gouseiB_systemfont_back")
        });

        // The text receives m_KekkaMoziStr in create but stays hidden until a result state sees
        // the font-back clip (object 26) end.
        m_Text[0] = Text.Find(menu_prefab, "mozi_skill_up");

        // Assigns each material its angle from the priority row and clears its particle flag.
        // set_material_texture must already have filled m_Material.
        for (int j = 0; j < m_Count; j++) {
            int num = m_ElementPriority[m_Count, j];
            float num2 = m_TexcoordRate[num];
            m_Material[j].set_rot(num2);
            m_PartcileFlg[j] = false;
        }

        m_WallCounter = 0f;
        m_SECounter = 0;

        // Main texture goes on left icon object 5 and its UV on left character object 2. The sub
        // texture below does the same for the right side on objects 6 and 4.
        if (m_MainTexName.Length > 0) {
            var texture = CUiManager.create_texture(m_MainTexName);
            menu_object[5].SetTexture(texture);
            menu_object[2].SetUV(m_MainUV, 0f);
        }

        if (m_SubTexName.Length > 0) {
            var texture2 = CUiManager.create_texture(m_SubTexName);
            menu_object[6].SetTexture(texture2);
            menu_object[4].SetUV(m_SubTexUV, 0f);
        }

        m_Text[0].SetText(m_KekkaMoziStr);

        m_SubMode = 0;
    }

    public override void release()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("gousei_ensyutu_B");
        CUiManager.release_file_tex(m_MainTexName);
        CUiManager.release_file_tex(m_SubTexName);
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
            case 0:
                update___INITIALIZE();
                break;
            case 1:
                update___IN();
                break;
            case 2:
                update___MOVE_01();
                break;
            case 3:
                update___MOVE_02();
                break;
            case 4:
                update___WHITE_OUT();
                break;
            case 5:
                update___RESULT_01();
                break;
            case 6:
                update___RESULT_02();
                break;
            case 7:
                update___RESULT_03();
                break;
            case 8:
                update___RESULT_04();
                break;
            case 9:
                update___NORMAL();
                break;
            case 10:
                update___BLACK_OUT();
                break;
        }

        // Only IN (1) and MOVE_01 (2) accept the tap skip. It starts the fade and jumps to
        // WHITE_OUT (4), abandoning the remaining material movement.
        if (1 <= m_SubMode && m_SubMode <= 2 &&
            InputManager.IsRelease()) {
            menu_object[9].SetVisible(true);
            menu_object[9].SetAnimClip("Take 001");
            m_SubMode = 4;
        }
    }
    /// <summary>
    /// Runs for a single frame. It shows the background, both character pairs and the flash on
    /// their first clip, plays the start sound and moves to IN (1).
    /// </summary>
    private void update___INITIALIZE() {
        menu_object[0].SetVisible(true);
        menu_object[0].SetAnimClip("Take 001");
        menu_object[1].SetVisible(true);
        menu_object[2].SetVisible(true);
        menu_object[1].SetAnimClip("Take 001");
        menu_object[2].SetAnimClip("Take 001");
        menu_object[3].SetVisible(true);
        menu_object[4].SetVisible(true);
        menu_object[3].SetAnimClip("Take 001");
        menu_object[4].SetAnimClip("Take 001");
        menu_object[7].SetVisible(true);
        menu_object[7].SetAnimClip("Take 001");
        SoundManager.RawPlaySE(SPKG_L.GAROP_067);
        m_SubMode = 1;
    }

    /// <summary>
    /// Waits until every material's entrance is done, then starts them moving with a 5-frame
    /// stagger per index and moves to MOVE_01 (2).
    /// </summary>
    private void update___IN() {
        if (is_in_end()) {
            for (int i = 0; i < m_Count; i++) {
                m_Material[i].start_move(5f * i);
            }

            m_SubMode = 2;
        }
    }

    /// <summary>
    /// Restarts gain particle object 8 once per material as each finishes moving. When all are
    /// done, it switches the character objects and flash to "001" and starts the fade on object 9.
    /// </summary>
    private void update___MOVE_01() {
        for (int i = 0; i < m_Count; i++) {
            if (m_Material[i].is_move_end() && !m_PartcileFlg[i]) {
                menu_object[8].SetVisible(true);
                menu_object[8].GetParticleSystem().Clear();
                menu_object[8].GetParticleSystem().Play();
                m_PartcileFlg[i] = true;
            }
        }

        if (is_move_end()) {
            menu_object[1].SetAnimClip("001");
            menu_object[2].SetAnimClip("001");
            menu_object[3].SetAnimClip("001");
            menu_object[4].SetAnimClip("001");
            menu_object[7].SetAnimClip("001");
            menu_object[9].SetVisible(true);
            menu_object[9].SetAnimClip("Take 001");
            m_SubMode = 4;
            m_WallCounter = 0f;
        }
    }

    private void update___MOVE_02() {
        m_WallCounter += 1f;
        if (m_WallCounter >= 20) {
            menu_object[9].SetVisible(true);
            menu_object[9].SetAnimClip("Take 001");
            m_SubMode = 4;
            m_WallCounter = 0f;
        }
    }

    /// <summary>
    /// The sound plays on the tenth frame of the fade. When the fade clip ends, the counter resets
    /// so RESULT_02 can time its own sound from zero, and the materials are hidden.
    /// </summary>
    private void update___WHITE_OUT() {
        m_SECounter++;
        if (m_SECounter == 10) {
            SoundManager.RawPlaySE(SPKG_L.gatya_002);
        }

        if (menu_object[9].IsAnimEnd()) {
            m_SECounter = 0;
            for (int i = 0; i < m_Count; i++) {
                m_Material[i].set_visible(false);
            }

            menu_object[9].SetAnimClip("001");
            // Result selection. Case 0 plays its sound at once, gives all four character objects
            // clip "003", hides the flash and starts the effect objects and particles 22 to 25.
            // Cases 1 to 3 switch the left pair and flash to "002", hide the right pair, and show
            // the sparkle and font back. They differ in particles and result object: 17 to 19 with
            // 10, 20 with 11, or 21 with 12.
            switch (m_ID) {
                case 0:
                    SoundManager.RawPlaySE(SPKG_L.result_skill_get_0);
                    menu_object[1].SetAnimClip("003");
                    menu_object[2].SetAnimClip("003");
                    menu_object[3].SetAnimClip("003");
                    menu_object[4].SetAnimClip("003");
                    menu_object[7].SetVisible(false);
                    menu_object[14].SetVisible(true);
                    menu_object[14].SetAnimClip("Take 001");
                    menu_object[15].SetVisible(true);
                    menu_object[15].SetAnimClip("Take 001");
                    menu_object[16].SetVisible(true);
                    menu_object[16].SetAnimClip("Take 001");
                    menu_object[22].SetVisible(true);
                    menu_object[22].PlayParticle();
                    menu_object[23].SetVisible(true);
                    menu_object[23].PlayParticle();
                    menu_object[24].SetVisible(true);
                    menu_object[24].PlayParticle();
                    menu_object[25].SetVisible(true);
                    menu_object[25].PlayParticle();
                    m_SubMode = 5;
                    break;
                case 1:
                    menu_object[1].SetAnimClip("002");
                    menu_object[2].SetAnimClip("002");
                    menu_object[3].SetVisible(false);
                    menu_object[4].SetVisible(false);
                    menu_object[7].SetAnimClip("002");
                    menu_object[13].SetVisible(true);
                    menu_object[13].SetAnimClip("Take 001");
                    menu_object[17].SetVisible(true);
                    menu_object[17].PlayParticle();
                    menu_object[18].SetVisible(true);
                    menu_object[18].PlayParticle();
                    menu_object[19].SetVisible(true);
                    menu_object[19].PlayParticle();
                    menu_object[26].SetVisible(true);
                    menu_object[26].SetAnimClip("Take 001");
                    menu_object[10].SetVisible(true);
                    menu_object[10].SetAnimClip("Take 001");
                    m_SubMode = 6;
                    break;
                case 2:
                    menu_object[1].SetAnimClip("002");
                    menu_object[2].SetAnimClip("002");
                    menu_object[3].SetVisible(false);
                    menu_object[4].SetVisible(false);
                    menu_object[7].SetAnimClip("002");
                    menu_object[13].SetVisible(true);
                    menu_object[13].SetAnimClip("Take 001");
                    menu_object[20].SetVisible(true);
                    menu_object[20].PlayParticle();
                    menu_object[26].SetVisible(true);
                    menu_object[26].SetAnimClip("Take 001");
                    menu_object[11].SetVisible(true);
                    menu_object[11].SetAnimClip("Take 001");
                    m_SubMode = 7;
                    break;
                case 3:
                    menu_object[1].SetAnimClip("002");
                    menu_object[2].SetAnimClip("002");
                    menu_object[3].SetVisible(false);
                    menu_object[4].SetVisible(false);
                    menu_object[7].SetAnimClip("002");
                    menu_object[13].SetVisible(true);
                    menu_object[13].SetAnimClip("Take 001");
                    menu_object[21].SetVisible(true);
                    menu_object[21].PlayParticle();
                    menu_object[26].SetVisible(true);
                    menu_object[26].SetAnimClip("Take 001");
                    menu_object[12].SetVisible(true);
                    menu_object[12].SetAnimClip("Take 001");
                    m_SubMode = 8;
                    break;
            }
        }
    }

    /// <summary>
    /// Waits on left character object 1's clip alone, then gives all four character objects clip
    /// "004" and moves to NORMAL (9).
    /// </summary>
    private void update___RESULT_01() {
        if (menu_object[1].IsAnimEnd()) {
            menu_object[1].SetAnimClip("004");
            menu_object[2].SetAnimClip("004");
            menu_object[3].SetAnimClip("004");
            menu_object[4].SetAnimClip("004");
            m_SubMode = 9;
        }
    }

    /// <summary>
    /// Only this result uses m_SECounter, playing its sound on the fifteenth frame after the fade
    /// ended.
    /// </summary>
    private void update___RESULT_02() {
        m_SECounter++;
        if (m_SECounter == 15) {
            SoundManager.RawPlaySE(SPKG_L.GAROP_006);
        }

        // Independently of the result clip, the font-back object switches to "001" when its clip
        // ends, and the result text is then shown.
        if (menu_object[26].IsAnimEnd()) {
            menu_object[26].SetAnimClip("001");
            m_Text[0].SetVisible(true);
        }

        if (menu_object[10].IsAnimEnd()) {
            menu_object[10].SetAnimClip("001");
            m_SubMode = 9;
        }
    }

    /// <summary>
    /// Same as RESULT_02 without the sound, waiting on result object 11 before NORMAL.
    /// </summary>
    private void update___RESULT_03() {
        if (menu_object[26].IsAnimEnd()) {
            menu_object[26].SetAnimClip("001");
            m_Text[0].SetVisible(true);
        }

        if (menu_object[11].IsAnimEnd()) {
            menu_object[11].SetAnimClip("001");
            m_SubMode = 9;
        }
    }

    /// <summary>
    /// Same as RESULT_03, but waits on result object 12.
    /// </summary>
    private void update___RESULT_04() {
        if (menu_object[26].IsAnimEnd()) {
            menu_object[26].SetAnimClip("001");
            m_Text[0].SetVisible(true);
        }

        if (menu_object[12].IsAnimEnd()) {
            menu_object[12].SetAnimClip("001");
            m_SubMode = 9;
        }
    }

    /// <summary>
    /// Waits for a tap release, then plays fade clip "002" and moves to BLACK_OUT (10).
    /// </summary>
    private void update___NORMAL() {
        if (InputManager.IsRelease()) {
            menu_object[9].SetAnimClip("002");
            m_SubMode = 10;
        }
    }

    /// <summary>
    /// Sets 11 (RELEASE), which is_end reports, once the fade clip ends.
    /// </summary>
    private void update___BLACK_OUT() {
        if (menu_object[9].IsAnimEnd()) {
            m_SubMode = 11;
        }
    }

    /// <summary>
    /// True when every material's entrance is done. With no materials, it returns true at once, as
    /// is_move_end does, so IN and MOVE_01 pass immediately.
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

    public void set_main_texture(string tex_name, int UV)
    {
        m_MainTexName = tex_name;
        m_MainUV = UV;
    }

    /// <summary>
    /// Must follow initialize, which otherwise overwrites m_SubTexName with its default icon, and
    /// precede load and create.
    /// </summary>
    public void set_sub_texture(string tex_name, int UV)
    {
        m_SubTexName = tex_name;
        m_SubTexUV = UV;
    }

    /// <summary>
    /// Must follow initialize and precede create. UV needs at least as many entries as tex_name,
    /// and each material gets start frame 5 * i so they appear in turn.
    /// </summary>
    public void set_material_texture(string[] tex_name, int[] UV)
    {
        m_Count = tex_name.Length;
        m_Material = new CUiGarageCharaGouseiMaterialTypeB[m_Count];
        for (int i = 0; i < m_Count; i++) {
            m_Material[i] = new CUiGarageCharaGouseiMaterialTypeB();
            m_Material[i].initialize(tex_name[i], UV[i], 5f * (float)i);
            m_Material[i].set_layer(LAYER.USER_1);
        }
    }

    /// <summary>
    /// Read only by create, which copies it into the text once, so a later call has no effect on
    /// the shown text.
    /// </summary>
    public void set_kekka_mozi(string moji)
    {
        m_KekkaMoziStr = moji;
    }

    public bool is_end()
    {
        return m_SubMode == 11;
    }
}
