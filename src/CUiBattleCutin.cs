/// <summary>
/// Plays a skill cut-in: the skill id selects a row of m_cutin_table that gives a background type
/// and a word-overlay type. initialize reads that row, builds the file paths, registers the object
/// with CUiManager and adds a camera on USER_2. load requests the files; create instantiates the
/// word and background objects, picks the character sprites by texture width, starts the animations
/// and particles for the chosen type and plays the cut-in sound. update sets the base mode to END
/// once the background animation finishes, and release_after frees the files, objects and camera.
/// </summary>
public class CUiBattleCutin : CUiPrefab
{
    /// <summary>
    /// Slot indexes into menu_object; only the slots for the chosen type are filled, and the others
    /// stay null.
    /// </summary>
    private enum eOBJECT_ID
    {
        BG = 0,
        CHARA,
        SHADOW,
        WARD_01,
        WARD_02,
        WARD_04,

        PAR_01_01,
        PAR_01_02,

        PAR_02_01,
        PAR_02_02,

        PAR_03_01,
        PAR_03_02,
        PAR_03_03,

        PAR_04_01,
        MAX,
    };

    /// <summary>
    /// The word object and the cut-in camera always use this layer; the background uses the
    /// caller's layer only in NORMAL cut-in mode.
    /// </summary>
    private const LAYER LAYER_CUTIN = LAYER.USER_2;
    /// <summary>
    /// Matches the table's 51 rows (0 to 50); a skill id outside that range throws
    /// IndexOutOfRangeException in initialize.
    /// </summary>
    public const int SKILL_MAX = 51;

    private GameObject2 m_word_obj = null;//	カットイン文字
    private GameObject2 m_bg_obj = null;//	カットイン背景オブジェクト
    /// <summary>
    /// Chosen from m_bg_names by cutin type, and the same name is used to load, create and release
    /// the background.
    /// </summary>
    private string m_bg_name = null;//	カットイン背景
    private string m_chara_tex_path = null;//	chara_cutin_k_nnn		//	キャラtex
    private string m_cutin_tex_path = null;//	カットイン攻撃・特殊

    private UnityEngine.Camera m_camera = null;
    private UnityEngine.Texture2D m_chara_tex = null;//	キャラtex
    private UnityEngine.Texture2D m_cutin_tex = null;//	攻撃・特殊

    /// <summary>
    /// Column 0 of the table row, from 0 to 2, used as an index into m_bg_names and
    /// m_bg_stop_names.
    /// </summary>
    private int m_cutin_type = 0;//	カットインの種類
    /// <summary>
    /// Column 1 of the table row, one of 0, 1, 2 or 4; 0 shows no word group.
    /// </summary>
    private int m_word_type = 0;//	攻撃・特殊

    /// <summary>
    /// Layer passed to initialize; it is applied to the background only in NORMAL cut-in mode.
    /// </summary>
    private LAYER m_layer;

    //	技ごとのカットイン情報
    private int[,] m_cutin_table = new int[,]
	{
		/// [n]	type	ward
		{ 0,	0,		},//	0
		{ 0,	1,		},//	1
		{ 0,	4,		},//	2
		{ 0,	2,		},//	3
		{ 1,	2,		},//	4
		{ 0,	4,		},//	5
		{ 0,	4,		},//	6
		{ 0,	1,		},//	7
		{ 0,	1,		},//	8
		{ 0,	1,		},//	9
		{ 0,	1,		},//	10
		{ 0,	1,		},//	11
		{ 0,	1,		},//	12
		{ 1,	1,		},//	13
		{ 0,	1,		},//	14
		{ 2,	1,		},//	15
		{ 0,	2,		},//	16
		{ 2,	4,		},//	17
		{ 1,	1,		},//	18
		{ 2,	1,		},//	19
		{ 1,	1,		},//	20
		{ 0,	1,		},//	21
		{ 1,	1,		},//	22
		{ 0,	1,		},//	23
		{ 1,	1,		},//	24
		{ 1,	1,		},//	25
		{ 0,	1,		},//	26
		{ 0,	1,		},//	27
		{ 0,	1,		},//	28
		{ 0,	1,		},//	29
		{ 1,	1,		},//	30
		{ 0,	1,		},//	31
		{ 2,	1,		},//	32
		{ 0,	1,		},//	33
		{ 0,	4,		},//	34
		{ 0,	4,		},//	35
		{ 1,	1,		},//	36
		{ 1,	1,		},//	37
		{ 0,	1,		},//	38
		{ 0,	4,		},//	39
		{ 0,	1,		},//	40
		{ 0,	1,		},//	41
		{ 1,	1,		},//	42
		{ 0,	4,		},//	43
		{ 0,	1,		},//	44
		{ 0,	1,		},//	45
		{ 0,	1,		},//	46
		{ 0,	2,		},//	47
		{ 1,	1,		},//	48
		{ 0,	1,		},//	49
		{ 0,	1,		},//	50
	};

    /// <summary>
    /// Indexed by cutin type, so the order must match the table's type values. For example, skill 4
    /// has the row {1, 2}, which gives "chara_cutin_BG_unique" and word group 2.
    /// </summary>
    private string[] m_bg_names = new string[] { "chara_cutin_BG_attack", "chara_cutin_BG_unique", "chara_cutin_BG_cure" };
    /// <summary>
    /// Names the child of the loaded background that becomes the BG slot; the end of its animation
    /// ends the cut-in.
    /// </summary>
    private string[] m_bg_stop_names = new string[] { "chara_cutin_bg_01attack_stop", "chara_cutin_bg_02unique_stop", "chara_cutin_bg_03cure_stop" };
    //	====================================================================
    //	public
    //	====================================================================
    public CUiBattleCutin()
    {
    }

    /// <summary>
    /// Only records settings and paths; the objects are built later in create.
    /// </summary>
    public void initialize( int chara_id, int skill_id, LAYER layer )
    {
        this.m_cutin_type = this.m_cutin_table[skill_id, 0];
        this.m_word_type = this.m_cutin_table[skill_id, 1];
        this.m_bg_name = this.m_bg_names[this.m_cutin_type];
        this.m_chara_tex_path = UT.GetChara2DPath( chara_id );
        this.m_cutin_tex_path = UT.GetCharaCutinPath( skill_id );
        CUiManager.add_prefab(this);
        this.m_layer = layer;
        // Kept so release_after can delete this camera.
        this.m_camera = GL.AddCameraUiEx(" for Cutin", CUiBattleCutin.LAYER_CUTIN);
    }

    public override void load()
    {
        // Loads under the same names that release_after releases.
        CUiManager.load_file("chara_cutin_word", null);
        CUiManager.load_file(this.m_bg_name, null);
        CUiManager.load_file_tex(this.m_chara_tex_path);
        CUiManager.load_file_tex(this.m_cutin_tex_path);
        return;
    }

    public override void create()
    {
        this.m_word_obj = CUiManager.create_object("chara_cutin_word");
        // Starts hidden; set_visible toggles this root and the background root together.
        this.m_word_obj.SetVisible(false, false);
        this.m_word_obj.SetPosZ(-250f);
        this.m_word_obj.SetLayer(LAYER_CUTIN);

        // GetComponentsInChildren includes the root itself, so every object in the hierarchy that
        // has an animation or a particle system gets AlwaysAnimation.
        foreach ( UnityEngine.Transform tr in this.m_word_obj.m_obj.GetComponentsInChildren<UnityEngine.Transform>() )
		{
			if ( tr.gameObject.animation != null || tr.gameObject.particleSystem != null )
			{
				tr.gameObject.AddComponent<AlwaysAnimation>() ;
			}
		}

        this.m_bg_obj = CUiManager.create_object(this.m_bg_name);
        this.m_bg_obj.SetVisible(false, false);
        this.m_bg_obj.SetPosZ(-200f);

        // In other cut-in modes the background keeps the layer it was created with.
        if (BattleMMS.m_cutin_mode == (int)BattleMMS.eCUTIN_MODE.NORMAL )
        {
            //	スキルカットインはバトル用のLAYER
            this.m_bg_obj.SetLayer(this.m_layer);
        }

        foreach ( UnityEngine.Transform tr in this.m_bg_obj.m_obj.GetComponentsInChildren< UnityEngine.Transform >() )
        {
        	if ( tr.gameObject.animation != null || tr.gameObject.particleSystem != null )
        	{
        		tr.gameObject.AddComponent<AlwaysAnimation>() ;
        	}
        }

        this.m_chara_tex = CUiManager.create_texture(this.m_chara_tex_path);
        this.m_cutin_tex = CUiManager.create_texture(this.m_cutin_tex_path);

        this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        // BG is the stop-named child for this type; update watches its animation to decide when
        // the cut-in ends.
        this.menu_object[(int)eOBJECT_ID.BG] = new GameObject2(this.m_bg_obj.FindObject(this.m_bg_stop_names[this.m_cutin_type]));
        this.menu_object[(int)eOBJECT_ID.BG].SetAlwaysAnimation();

        // A texture up to 1024 wide uses the _1024 sprites and hides the full-size pair, and wider
        // textures do the reverse. For example, width 2048 makes "chara_cutin" the CHARA slot and
        // hides "chara_cutin_1024".
        if (this.m_chara_tex.width <= 1024) {
            GameObject2[] objs = new GameObject2[4];
            FindList.Set(this.m_word_obj, ref objs, new FindList[] 
            {
                new FindList(0, "chara_cutin_1024"),
                new FindList(1, "chara_cutin_shadow_1024_red"),
                new FindList(2, "chara_cutin"),
                new FindList(3, "chara_cutin_shadow_red"),
            });
            this.menu_object[(int)eOBJECT_ID.CHARA] = objs[0];
            this.menu_object[(int)eOBJECT_ID.SHADOW] = objs[1];
            objs[2].SetVisible(false, false);
            objs[3].SetVisible(false, false);
        } else {
            GameObject2[] objs = new GameObject2[4];
            FindList.Set(this.m_word_obj, ref objs, new FindList[]
            {
                new FindList(0, "chara_cutin"),
                new FindList(1, "chara_cutin_shadow_red"),
                new FindList(2, "chara_cutin_1024"),
                new FindList(3, "chara_cutin_shadow_1024_red"),
            });
            this.menu_object[(int)eOBJECT_ID.CHARA] = objs[0];
            this.menu_object[(int)eOBJECT_ID.SHADOW] = objs[1];
            objs[2].SetVisible(false, false);
            objs[3].SetVisible(false, false);
        }

        // Fills all three word slots regardless of type; only the one matching m_word_type is
        // shown below.
        FindList.Set(this.m_word_obj, ref this.menu_object, new FindList[]
        {
			new FindList((int)eOBJECT_ID.WARD_01, "cutin_skill_word1"),
			new FindList((int)eOBJECT_ID.WARD_02, "cutin_skill_word2"),
            new FindList((int)eOBJECT_ID.WARD_04, "cutin_skill_word4"),
        });

        // Particle slots are filled only for the current type, but each of types 0 to 2 also fills
        // PAR_04_01, so its later use outside any type check has an object.
        if (this.m_cutin_type == 0)
        {
            this.menu_object[(int)eOBJECT_ID.PAR_01_01] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_action_01"));
            this.menu_object[(int)eOBJECT_ID.PAR_01_02] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_action_02"));

            this.menu_object[(int)eOBJECT_ID.PAR_04_01] = new GameObject2(this.m_word_obj.FindObject("particle_lensflare"));
        }

        if (this.m_cutin_type == 1)
        {
            this.menu_object[(int)eOBJECT_ID.PAR_02_01] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_unique_01"));
            this.menu_object[(int)eOBJECT_ID.PAR_02_02] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_unique_02"));

            this.menu_object[(int)eOBJECT_ID.PAR_04_01] = new GameObject2(this.m_word_obj.FindObject("particle_lensflare"));
        }

        if (this.m_cutin_type == 2)
        {
            this.menu_object[(int)eOBJECT_ID.PAR_03_01] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_cure_01"));
            this.menu_object[(int)eOBJECT_ID.PAR_03_02] = new GameObject2(this.m_bg_obj.FindObject("particle_cutin_cure_02"));
            this.menu_object[(int)eOBJECT_ID.PAR_03_03] = new GameObject2(this.m_bg_obj.FindObject("effect_cutin_03cure"));
			
			this.menu_object[(int)eOBJECT_ID.PAR_04_01] = new GameObject2( this.m_word_obj.FindObject("particle_lensflare") ) ;
        }
        // Same width test as above, reused for the texture choices below.
        bool is_large;
        if (this.m_chara_tex.width <= 1024) {
            is_large = false; 
        } else {
            is_large = true; 
        }

        this.menu_object[(int)eOBJECT_ID.CHARA].SetVisible(true, false);
        this.menu_object[(int)eOBJECT_ID.CHARA].SetAnimClip("001", false);

        this.menu_object[(int)eOBJECT_ID.PAR_04_01].SetVisible(true, false);
        this.menu_object[(int)eOBJECT_ID.PAR_04_01].PlayParticle();

        // Applies the character texture to the sprite copies of the matching size.
        if (is_large == false)
        {
            FindList.SetTexture(this.m_word_obj, this.m_chara_tex, new FindList[] 
            {
                new FindList("chara_cutin_1024_85%"),
                new FindList("chara_cutin_1024_cp01"),
                new FindList("chara_cutin_1024_cp02"),
                new FindList("chara_cutin_1024_cp03"),
            });
        }
        else
        {
            FindList.SetTexture(this.m_word_obj, this.m_chara_tex, new FindList[] 
            {
                new FindList("chara_cutin_1024_75%001"),
                new FindList("chara_cutin_copy01"),
                new FindList("chara_cutin_copy02"),
                new FindList("chara_cutin_copy03"),
            });
        }

        // Only type 0 shows the SHADOW slot and textures its copies.
        if (this.m_cutin_type == 0)
        {
            this.menu_object[(int)eOBJECT_ID.BG].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.BG].SetAnimClip("Take 001", false);

            this.menu_object[(int)eOBJECT_ID.SHADOW].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.SHADOW].SetAnimClip("Take 001", false);

            this.menu_object[(int)eOBJECT_ID.PAR_01_01].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_01_01].PlayParticle();

            this.menu_object[(int)eOBJECT_ID.PAR_01_02].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_01_02].SetAnimClip("Take 001", false);

            if (is_large == false)
            {
                FindList.SetTexture(this.m_word_obj, this.m_chara_tex, new FindList[] 
                {
                    new FindList("chara_cutin_shadow_1024_red01"),
                    new FindList("chara_cutin_shadow_1024_red02"),
                    new FindList("chara_cutin_shadow_1024_red03"),
                });
            }
            else
            {
                FindList.SetTexture(this.m_word_obj, this.m_chara_tex, new FindList[] 
                {
                    new FindList("chara_cutin_shadow_red01"),
                    new FindList("chara_cutin_shadow_red02"),
                    new FindList("chara_cutin_shadow_red03"),
                });
            }
        }

        if (this.m_cutin_type == 1)
        {
            this.menu_object[(int)eOBJECT_ID.BG].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.BG].SetAnimClip("Take 001", false);

            this.menu_object[(int)eOBJECT_ID.PAR_02_01].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_02_01].PlayParticle();

            this.menu_object[(int)eOBJECT_ID.PAR_02_02].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_02_02].PlayParticle();
        }

        if (this.m_cutin_type == 2)
        {
            this.menu_object[(int)eOBJECT_ID.BG].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.BG].SetAnimClip("Take 001", false);

            this.menu_object[(int)eOBJECT_ID.PAR_03_01].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_03_01].PlayParticle();

            this.menu_object[(int)eOBJECT_ID.PAR_03_02].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_03_02].PlayParticle();

            this.menu_object[(int)eOBJECT_ID.PAR_03_03].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.PAR_03_03].PlayParticle();
        }

        // Word types 1, 2 and 4 each show their group and apply the skill's cut-in texture to it;
        // type 0 shows none.
        if (this.m_word_type == 1)
        {
            this.menu_object[(int)eOBJECT_ID.WARD_01].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WARD_01].SetAnimClip("Take 001", false);
            FindList.SetTexture(this.m_word_obj, this.m_cutin_tex, new FindList[] 
            {
                new FindList("cutin_skill_word1_a"),
                new FindList("cutin_skill_word1_b"),
            });
        }

        if (this.m_word_type == 2)
        {
            this.menu_object[(int)eOBJECT_ID.WARD_02].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WARD_02].SetAnimClip("Take 001", false);
            FindList.SetTexture(this.m_word_obj, this.m_cutin_tex, new FindList[] 
            {
                new FindList("cutin_skill_word2_1"),
                new FindList("cutin_skill_word2_2"),
            });
        }

        if (this.m_word_type == 4)
        {
            this.menu_object[(int)eOBJECT_ID.WARD_04].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WARD_04].SetAnimClip("Take 001", false);
            FindList.SetTexture(this.m_word_obj, this.m_cutin_tex, new FindList[] 
            {
                new FindList("cutin_skill_word4_a"),
                new FindList("cutin_skill_word4_b"),
                new FindList("cutin_skill_word4_c"),
                new FindList("cutin_skill_word4_d"),
            });
        }
        // The sound starts as soon as create has built everything.
        SoundManager.RawPlaySE( SPKG_L.SE_BTL_CUTIN );
    }

    public override void release_after()
    {
        // Releases files under the same names used in load, then deletes the two roots and the
        // camera from initialize.
        CUiManager.remove_prefab(this);
        CUiManager.release_file("chara_cutin_word");
        CUiManager.release_file(this.m_bg_name);
        CUiManager.release_file_tex(this.m_chara_tex_path);
        CUiManager.release_file_tex(this.m_cutin_tex_path);
        this.m_word_obj.Delete();
        this.m_bg_obj.Delete();
        GL.DeleteCameraEx(this.m_camera);
    }

    public override void update()
    {
        // Skips frames before create has filled menu_object.
        if (this.menu_object == null || this.menu_object[(int)eOBJECT_ID.BG] == null)
        {
            return;
        }
        // The end of the BG animation ends the whole cut-in, whatever the state of the particles
        // or words.
        if (this.menu_object[(int)eOBJECT_ID.BG].IsAnimEnd(false) == true)
        {
            this.mode = (int)MODE.END;
        }
    }

    public override void set_visible(bool visible)
    {
        // Toggles only the two root objects.
        this.m_word_obj.SetVisible(visible, false);
        this.m_bg_obj.SetVisible(visible, false);
    }
}
